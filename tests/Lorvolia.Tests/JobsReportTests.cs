using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Lorvolia.Tests.JobsImportTests;
using static Lorvolia.Tests.MainWindowTests;

namespace Lorvolia.Tests
{
    public class JobsReportTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// An answer that clicks the named button, posted with BeginInvoke so the handler returns
        /// before the click runs. The caption must match exactly, ampersand included.
        /// </summary>
        private static (Func<Form, bool>, Action<Form>) Press(Func<Form, bool> match, string button) =>
            (match, f => f.BeginInvoke((Action)(() => All(f).OfType<Button>().First(b => b.Text == button).PerformClick())));

        /// <summary>The Report Manager, once idle and once done is true, generates the type given.</summary>
        private static (Func<Form, bool>, Action<Form>) Generate(Func<bool> done, string type) =>
            (f => f is FrmReportManager && Field<Button>(f, "_cbGenerate").Enabled && done(), f =>
            {
                Field<ComboBox>(f, "_cboxType").Text = type;
                f.BeginInvoke((Action)(() => Field<Button>(f, "_cbGenerate").PerformClick()));
            });

        [Fact]
        public void Reports_PdfHtmlWordAndXmlAreWrittenAndTheCustomAndDetailPagesSaved()
        {
            // Any browser the reports start runs the "true" command instead.
            Environment.SetEnvironmentVariable("BROWSER", "true");
            DataManager.SetContractor("Drains Ltd");
            // Cleared so the recent list checked at the end holds the new job once.
            Properties.Settings.Default.projectHistory = "";
            // Two observations, one in each section, have pictures.
            var demo = new Utils.ProjectDetails { StrName = "Metric Demo Project", StrLocation = Path.Combine(DataFolder.Path, "Metric Demo Project") };
            DataSet ds = null;
            Assert.True(DataManager.GetProjectData(ref ds, demo));
            // Pairs of (observation, section). The PDF later shows them as ImageRef=1_2 and 2_2,
            // section first.
            foreach (var (obs, head) in new[] { (2, 1), (2, 2) })
            {
                ds.Tables["Observations"].Rows.Find(new object[] { obs, head })["Frame"] = 25;
                Assert.True(DataManager.UpdateProjectData(ref ds, demo));
                using (var bmp = new Bitmap(64, 48))
                    Assert.True(DataManager.UpdateObsImage(demo, bmp, obs, head));
            }
            // Closed so that the main window opens the project afresh, with the changes.
            DataManager.CloseProject();
            FrmMain frmMain;
            using (new ModalCloser())
                frmMain = OpenDemoProject();
            // Cleared so that only messages from the reports below are compared.
            Messages.Clear();
            string folder = frmMain.ActiveProject.StrLocation, name = frmMain.ActiveProject.StrName;
            string html = Path.Combine(folder, name + " HTML", "html", "head.htm"), pdf = Path.Combine(folder, name + " -Report.pdf");
            string doc = Path.Combine(folder, name + ".doc");
            Func<bool> xml = () => Directory.GetFiles(folder, "*.xml").Any();
            bool validation = false;

            // The demo sections leave fields empty; the XML export asks for a code for each, and the user takes the one offered.
            var convert = new Timer { Interval = 100 };
            // Polled by a timer because a conversion form may come up once for each empty field.
            // Only visible forms are clicked.
            convert.Tick += (s, e) => Application.OpenForms.OfType<frmXMLConversion>().Where(f => f.Visible).ToList()
                .ForEach(f => All(f).OfType<Button>().First(b => b.Text == "Use Code").PerformClick());
            convert.Start();
            using (convert)
            using (Answer(Generate(() => true, "HTML"), Press(f => f.GetType().Name == "DialogForm", "OK"),
                Generate(() => File.Exists(html), "XML"), (f => f is FrmValidationResults, f =>
                {
                    // Shown by the main window, each issue's columns on its own row.
                    ListView list = Field<ListView>(f, "_lvResults");
                    // Stored and asserted after the run, so a failure is not raised inside the
                    // form's event.
                    validation = !f.InvokeRequired && list.Items.Count > 0 && list.Items.Cast<ListViewItem>().All(i => i.SubItems[3].Bounds.Y == i.Bounds.Y);
                    f.BeginInvoke((Action)(() => All(f).OfType<Button>().First(b => b.Text == "Continue").PerformClick()));
                }), Press(f => f.GetType().Name == "DialogForm", "OK"),
                (f => f is FrmXmlView, f => f.Close()), Generate(xml, "Full Report"), Press(f => f.Text == "Save As", "Save"),
                Generate(() => File.Exists(pdf), "Word Report")))
                Field<ToolStripButton>(frmMain, "_toolBarButtonReport").PerformClick();

            // The custom pages and the detail page: the user adds a line, saves on the ribbon and closes.
            Func<string, (Func<Form, bool>, Action<Form>)> edit = text => (f => f is FrmCustomReportContent || f is FrmReportDetailPage2, f =>
            {
                All(f).OfType<Telerik.WinControls.UI.RadRichTextEditor>().Single().Controls.OfType<RichTextBox>().Single().AppendText(text);
                All(f).OfType<RtfRibbonCustom>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Save").PerformClick();
                f.Close();
            });
            string type = null;
            // Opening the HTML report only preselects its type; the manager is closed without
            // generating.
            using (Answer((f => f is FrmReportManager, f => { type = Field<ComboBox>(f, "_cboxType").Text; f.Close(); })))
                Field<ToolStripMenuItem>(frmMain, "_mnuReportHtml").PerformClick();

            // File > New Project: the user names it, takes the offered folder and the project's details, and no section yet.
            SaveLocation.UpdateSavePath("project", DataFolder.Path);
            bool made = false;
            using (Answer((f => f is FrmNewProject, f =>
                {
                    Field<TextBox>(f, "_tbProjectName").Text = "Gamma Culvert Job";
                    f.BeginInvoke((Action)(() => Field<Button>(f, "_cbCreate").PerformClick()));
                }), Press(f => f.GetType().Name == "DialogForm", "OK"), Press(f => f is FrmProjectManager, "&Ok"),
                (f => f is FrmHeaderDetail, f => { Field<Button>(f, "_cbCancel").PerformClick(); made = true; })))
            {
                Field<ToolStripMenuItem>(frmMain, "_mnuNewProject").PerformClick();
                // The answers click through BeginInvoke, so the work finishes after the menu click
                // returns.
                PumpUntil(() => made);
            }
            string job = Path.Combine(DataFolder.Path, "Gamma Culvert Job");
            using (Answer(edit("Access to MH3 was by rope.")))
                Field<ToolStripMenuItem>(frmMain, "_customPageToolStripMenuItem").PerformClick();
            using (Answer(edit("Surveyed by Drains Ltd.")))
                Field<ToolStripMenuItem>(frmMain, "detailPageToolStripMenuItem").PerformClick();

            Assert.Equal(new[] { "Success: XML export completed successfully." }, Messages);
            Assert.Equal("HTML", type);
            // With "-", pdftotext writes the text to standard output. The output is read to the
            // end before WaitForExit so a full pipe cannot block the process.
            var p = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Contains("ProjectName: Metric Demo Project", text);
            Assert.Contains("ObservationDescription=Fracture longitudinal at 12 o'clock - Severity 3", text);
            Assert.Contains("ImageRef=1_2", text);
            Assert.Contains("ImageRef=2_2", text);
            Assert.True(validation);
            Assert.Contains("<td>MH02 - MH03</td>", File.ReadAllText(html));
            Assert.Contains("<StartNodeRef>MH02</StartNodeRef>", File.ReadAllText(Directory.GetFiles(folder, "*.xml").Single()));
            Assert.Contains("Station Road", File.ReadAllText(doc));
            Assert.Contains("Access to MH3 was by rope.", File.ReadAllText(Path.Combine(job, "customreport.rtf")));
            Assert.True(File.Exists(Path.Combine(job, "customReport", "customreport0.png")));
            Assert.Single(Field<CodeArtEng.Controls.ToolStripMruList>(frmMain, "_toolStripMruList1").RecentFileList, f => f.Contains("Gamma Culvert Job"));
            // The detail page is saved in the data folder, not in the job folder.
            Assert.Contains("Surveyed by Drains Ltd.", File.ReadAllText(Path.Combine(DataFolder.Path, "detail.htm")));
            Assert.True(File.Exists(Path.Combine(DataFolder.Path, "detail.png")));
            using (new ModalCloser())
            {
                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
            }
        }
    }
}
