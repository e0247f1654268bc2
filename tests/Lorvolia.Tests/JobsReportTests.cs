using System;
using System.Collections.Generic;
using System.Diagnostics;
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
            Environment.SetEnvironmentVariable("BROWSER", "true");
            DataManager.SetContractor("Drains Ltd");
            FrmMain frmMain;
            using (new ModalCloser())
                frmMain = OpenDemoProject();
            Messages.Clear();
            string folder = frmMain.ActiveProject.StrLocation, name = frmMain.ActiveProject.StrName;
            string html = Path.Combine(folder, name + " HTML", "html", "head.htm"), pdf = Path.Combine(folder, name + " -Report.pdf");
            string doc = Path.Combine(folder, name + ".doc");
            Func<bool> xml = () => Directory.GetFiles(folder, "*.xml").Any();

            // The demo sections leave fields empty; the XML export asks for a code for each, and the user takes the one offered.
            var convert = new Timer { Interval = 100 };
            convert.Tick += (s, e) => Application.OpenForms.OfType<frmXMLConversion>().Where(f => f.Visible).ToList()
                .ForEach(f => All(f).OfType<Button>().First(b => b.Text == "Use Code").PerformClick());
            convert.Start();
            using (convert)
            using (Answer(Generate(() => true, "HTML"), Press(f => f.GetType().Name == "DialogForm", "OK"),
                Generate(() => File.Exists(html), "XML"), Press(f => f is FrmValidationResults, "Continue"), Press(f => f.GetType().Name == "DialogForm", "OK"),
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
            using (Answer(edit("Access to MH3 was by rope.")))
                Field<ToolStripMenuItem>(frmMain, "_customPageToolStripMenuItem").PerformClick();
            using (Answer(edit("Surveyed by Drains Ltd.")))
                Field<ToolStripMenuItem>(frmMain, "detailPageToolStripMenuItem").PerformClick();
            string type = null;
            using (Answer((f => f is FrmReportManager, f => { type = Field<ComboBox>(f, "_cboxType").Text; f.Close(); })))
                Field<ToolStripMenuItem>(frmMain, "_mnuReportHtml").PerformClick();

            Assert.Equal(new[] { "Success: XML export completed successfully." }, Messages);
            Assert.Equal("HTML", type);
            var p = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Contains("ProjectName: Metric Demo Project", text);
            Assert.Contains("ObservationDescription=Fracture longitudinal at 12 o'clock - Severity 3", text);
            Assert.Contains("<td>MH02 - MH03</td>", File.ReadAllText(html));
            Assert.Contains("<StartNodeRef>MH02</StartNodeRef>", File.ReadAllText(Directory.GetFiles(folder, "*.xml").Single()));
            Assert.Contains("Station Road", File.ReadAllText(doc));
            Assert.Contains("Access to MH3 was by rope.", File.ReadAllText(Path.Combine(folder, "customreport.rtf")));
            Assert.True(File.Exists(Path.Combine(folder, "customReport", "customreport0.png")));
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
