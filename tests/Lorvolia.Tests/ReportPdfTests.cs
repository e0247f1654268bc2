using System.Diagnostics;
using System.IO;
using Xunit;

namespace Lorvolia.Tests
{
    public class ReportPdfTests : IClassFixture<DataFolder>
    {
        private static string PdfText(string pdf)
        {
            var p = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        [Fact]
        public void FullReportPdfSetsOutTheSectionsAndObservations()
        {
            var prj = ReportTests.SurveyedProject("Pdf Report");
            string pdf = Path.Combine(prj.StrLocation, "Pdf Report -Report.pdf");

            // As FrmReportManager's Save As with the type's defaults: UK English, grades 1 to 5, all
            // sections, images, site plan, observation specifics, pipe chart, the overview and the guide.
            var report = new FrmReport(prj, "UK English", 1, 5, 0, 1, true, false, true, "Position", "Header Order",
                true, true, false, false, true, false, false, false, true, false);
            report.RunHidden(pdf);

            string text = PdfText(pdf);
            Assert.Contains("ProjectName: Pdf Report", text);
            Assert.Contains("Name=Acme Housing; City=York", text);
            Assert.Contains("HeaderIndex=2; Road=Albion Street; StartRef=MH2; EndRef=MH3", text);
            Assert.Contains("Subreport Observations", text);
            Assert.Contains("ObservationDescription=Fracture longitudinal at 03 o'clock - Severity 3", text);
            Assert.Contains("Subreport ReportGuide", text);
            Assert.DoesNotContain("Subreport CustomPages", text);
        }

        [Fact]
        public void StandardCodingReportListsTheCodedObservations()
        {
            var prj = ReportTests.SurveyedProject("Coding Report");
            string pdf = Path.Combine(prj.StrLocation, "coding.pdf");

            var report = new FrmReport(prj, "UK English", 1, 5, 0, 1, true, false, true, "Position", "Header Order",
                true, true, false, true);
            report.RunHidden(pdf);

            string text = PdfText(pdf);
            Assert.Contains("Subreport StandardObservations", text);
            Assert.Contains("Code=CC", text);
            Assert.Contains("PhotoRef=1_2", text);
        }
    }
}
