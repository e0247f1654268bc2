using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinForms.Documents.FormatProviders.Rtf;
using Xunit;

namespace Lorvolia.Tests
{
    public class ReportTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// A project as FrmNewProject and the forms leave it: client, site and contractor, and two coded
        /// sections (a crack with a photo in the first, a fracture in the second).
        /// </summary>
        private static Utils.ProjectDetails SurveyedProject(string name)
        {
            var prj = DataTests.NewProject(name);

            DataSet dsProj = null;
            DataManager.GetProjectSpecifics(prj, ref dsProj);
            // The project stores the value SetContractor returns, as text.
            dsProj.Tables["Project"].Rows[0]["Contractor"] = DataManager.SetContractor("Drains Ltd").ToString();
            dsProj.Tables["Client"].Rows[0]["Name"] = "Acme Housing";
            dsProj.Tables["Client"].Rows[0]["City"] = "York";
            dsProj.Tables["Site"].Rows[0]["Name"] = "Albion Street";
            dsProj.Tables["Site"].Rows[0]["City"] = "Leeds";
            Assert.True(DataManager.UpdateProjectSpecifics(prj, dsProj));

            DataSet ds = null;
            Assert.True(DataManager.GetProjectData(ref ds, prj));
            // Section 1 gets a crack (CC) and section 2 a fracture (FL).
            foreach (var (header, code) in new[] { (1, "CC"), (2, "FL") })
            {
                DataRow h = ds.Tables["Headers"].NewRow();
                h["HeaderIndex"] = header;
                // HeaderOrder equals the index, so reports list section 1 first.
                h["HeaderOrder"] = header;
                h["StartRef"] = "MH" + header;
                h["EndRef"] = "MH" + (header + 1);
                h["Road"] = "Albion Street";
                h["Length"] = 20.0;
                ds.Tables["Headers"].Rows.Add(h);
                // Start nodes 0 (MH) and 1 (WL), the defect at 4.5 m, and the finish node 9999
                // (MHF) at 20 m, the section's length.
                foreach (var (index, obsCode, pos) in new[] { (0, "MH", 0.0), (1, "WL", 0.0), (2, code, 4.5), (9999, "MHF", 20.0) })
                {
                    DataRow o = ds.Tables["Observations"].NewRow();
                    o["ObservationIndex"] = index;
                    o["HeaderIndex"] = header;
                    o["Code"] = obsCode;
                    o["Posistion"] = pos;
                    o["ClockFromAt"] = 3;
                    o["CodeExtension"] = "";
                    // Only the crack in section 1 has a frame, matching the image stored below for
                    // observation 2 of header 1.
                    o["Frame"] = header == 1 && index == 2 ? 25 : 0;
                    ds.Tables["Observations"].Rows.Add(o);
                }
            }
            Assert.True(DataManager.UpdateProjectData(ref ds, prj));
            using (var bmp = new Bitmap(64, 48))
                Assert.True(DataManager.UpdateObsImage(prj, bmp, 2, 1));
            // Closed so that each report builder opens the project itself.
            DataManager.CloseProject();
            return prj;
        }

        [Fact]
        public void HtmlReportWritesAPagePerSectionWithItsObservations()
        {
            var prj = SurveyedProject("Html Report");
            using (var plan = new Bitmap(320, 200))
                Assert.True(DataManager.UpdateProjectPlan(prj, plan, false));
            string folder = Path.Combine(DataFolder.Path, "chosen folder");
            Directory.CreateDirectory(folder);

            // As FrmReportManager, for disk.
            var bh = new BuildHtml(folder, prj, true, new Progress<string>());
            // Work runs on this thread and returns when the report is written.
            bh.Work();

            Assert.True(bh.Success, bh.Error);
            // Destination is "<folder>/<project> HTML/html", with ReportViewer.exe one level up.
            Assert.Equal(Path.Combine(folder, "Html Report HTML", "html"), bh.Destination);
            Assert.True(File.Exists(Path.Combine(folder, "Html Report HTML", "ReportViewer.exe")));
            string head = File.ReadAllText(Path.Combine(bh.Destination, "head.htm"));
            // One row per section, each linking to "<HeaderIndex>_obs.htm".
            Assert.Contains("ClickFire('1_obs.htm',this);\"><th scope=\"row\"></th><td>MH1 - MH2</td><td>Albion Street</td>", head);
            Assert.Contains("ClickFire('2_obs.htm',this);\"><th scope=\"row\"></th><td>MH2 - MH3</td>", head);
            string first = File.ReadAllText(Path.Combine(bh.Destination, "1_obs.htm"));
            Assert.Contains("MH1 - MH2 : Albion Street", first);
            Assert.Contains("<td>4.5m </td><td>CC</td>", first);
            Assert.Contains("<td>Provided</td>", first);
            Assert.DoesNotContain("<td>FL</td>", first);
            Assert.Contains("<td>4.5m </td><td>FL</td>", File.ReadAllText(Path.Combine(bh.Destination, "2_obs.htm")));
            // The observation's page is "<header>_<observation>.htm" and shows its image 240 high.
            Assert.Contains("<img height=\"240\" src=\"images/1_2.jpg\">", File.ReadAllText(Path.Combine(bh.Destination, "1_2.htm")));
            Assert.True(File.Exists(Path.Combine(bh.Destination, "images", "1_2.jpg")));
            string top = File.ReadAllText(Path.Combine(bh.Destination, "top.htm"));
            Assert.Contains("Drains Ltd", top);
            Assert.Contains("<img src=\"siteMap.jpg\"", top);
            // The site map keeps the plan's 320x200 size.
            using (var map = new Bitmap(Path.Combine(bh.Destination, "siteMap.jpg")))
                Assert.Equal(new Size(320, 200), map.Size);
        }

        [Fact]
        public void WordReportHoldsTheProjectDetailsAndObservations()
        {
            var prj = SurveyedProject("Word Report");

            // As FrmReportManager: on an STA thread, from the first to the last section, with the
            // first ordering of each list, grades 0 to 5, logo, address and images.
            BuildDoc bw = null;
            var thread = new Thread(() =>
            {
                bw = new BuildDoc(prj, 0, 1, "Header Order", "Position", 0, 5, true, true, true, new Progress<string>());
                bw.Work();
            });
            // Must be set before Start; the apartment cannot change once the thread runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // bw is assigned on the other thread, so it is read only after Join.
            Assert.True(bw.Success, bw.Error);

            // Word keeps the report open for the user; the stand-in saves it shortly after the last change.
            string doc = Path.Combine(prj.StrLocation, "Word Report.doc"), text = "";
            // Up to 50 reads 100 ms apart, about 5 s. The first read is immediate, since the sleep
            // runs in the increment.
            for (int i = 0; i < 50 && !text.Contains("Section 1"); i++, Thread.Sleep(100))
                text = File.ReadAllText(doc);
            Assert.Contains(@"\qr Drains Ltd\par", text);
            Assert.Contains("Acme Housing,\\par\n\\pard\\ql York.\\par", text);
            Assert.Contains("Albion Street, Leeds", text);
            // Section 1 first, each section from 0 m on, the picture at the start of its observation's line.
            string plain = System.Text.RegularExpressions.Regex.Replace(text, @"\{\\pict[^}]*\}", "[picture]");
            int at = 0;
            foreach (string s in new[] { "Section 1 - ", " 00.00m  - ", "[picture]  04.50m  - Crack", @"\b Section 2 - ", " 00.00m  - ", " 04.50m  - Fracture" })
                Assert.True((at = plain.IndexOf(s, at)) >= 0, s);
            Assert.Contains("MH1 unknown to", text);
            Assert.Contains(" 04.50m  - ", text);
            Assert.Contains("Image Ref 1_2", text);
            Assert.Contains(@"{\pict\jpegblip", text);
            Assert.DoesNotContain("ClientAddress", text);
            Assert.DoesNotContain("Details", text);

            // Grades 3 to 5 only: the crack (grade 1) goes, the sections still name their manholes.
            File.Delete(doc);
            thread = new Thread(() => new BuildDoc(prj, 0, 1, "Header Order", "Position", 3, 5, true, true, true, new Progress<string>()).Work());
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // File.Exists is needed because the old document was deleted and the new one may not
            // be written yet.
            for (int i = 0; i < 50 && !(text = File.Exists(doc) ? File.ReadAllText(doc) : "").Contains("Fracture"); i++, Thread.Sleep(100)) { }
            Assert.Contains("Section 2 - MH MH2", text);
            Assert.DoesNotContain("Crack", text);
        }

        private static string Rtf(Telerik.WinControls.UI.RadRichTextEditor editor)
        {
            var ms = new MemoryStream();
            new RtfFormatProvider().Export(editor.Document, ms);
            // Exported RTF is 7-bit text with escapes, so ASCII decoding keeps it whole.
            return Encoding.ASCII.GetString(ms.ToArray());
        }

        private static void SaveOnTheRibbon(Form form)
        {
            // Single throws if the ribbon has no Save item or more than one.
            form.Controls.OfType<RtfRibbonCustom>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Save").PerformClick();
        }

        [Fact]
        public void SavingCustomPagesWritesTheRtfAndThePageImages()
        {
            string folder = Path.Combine(DataFolder.Path, "Custom Pages");
            Directory.CreateDirectory(folder);
            using (var form = new FrmCustomReportContent(folder))
            {
                form.Show();
                Application.DoEvents();
                // The text goes in through the editor's inner RichTextBox, as typing would.
                form.Controls.OfType<Telerik.WinControls.UI.RadRichTextEditor>().Single().Controls.OfType<RichTextBox>().Single()
                    .AppendText("Access to MH3 was by rope.");
                SaveOnTheRibbon(form);
            }

            Assert.Contains("Access to MH3 was by rope.", File.ReadAllText(Path.Combine(folder, "customreport.rtf")));
            using (var page = Image.FromFile(Path.Combine(folder, "customReport", "customreport0.png")))
                Assert.True(page.Width > 0);
            // One page gives only customreport0.png, since numbering starts at 0.
            Assert.False(File.Exists(Path.Combine(folder, "customReport", "customreport1.png")));
            // A new form reads the saved RTF back.
            using (var form = new FrmCustomReportContent(folder))
                Assert.Contains("Access to MH3 was by rope.", Rtf(form.Controls.OfType<Telerik.WinControls.UI.RadRichTextEditor>().Single()));
        }

        [Fact]
        public void DetailPageEditsTheSharedPageAndWritesItsImage()
        {
            string png = Path.Combine(DataFolder.Path, "detail.png");
            // File.Delete does not throw when the file is missing. Deleting first makes the image
            // check prove that this save wrote it.
            File.Delete(png);
            using (var form = new FrmReportDetailPage2())
            {
                form.Show();
                Application.DoEvents();
                var editor = form.Controls.OfType<Telerik.WinControls.UI.RadRichTextEditor>().Single();
                // The shared page already holds the grade text before any edit.
                Assert.Contains("Grade 5: Defects that will require remedial repair or replacement", Rtf(editor));
                editor.Controls.OfType<RichTextBox>().Single().AppendText("Surveyed by Drains Ltd.");
                SaveOnTheRibbon(form);
            }

            string page = File.ReadAllText(Path.Combine(DataFolder.Path, "detail.htm"));
            Assert.Contains("<p><strong>Observations:</strong></p>", page);
            Assert.Contains("Surveyed by Drains Ltd.", page);
            using (var image = Image.FromFile(png))
                Assert.True(image.Height > 0);
        }
    }
}
