using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Lorvolia.Tests
{
    public class ReportPdfTests : IClassFixture<DataFolder>
    {
        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        private static void PumpUntil(Func<bool> done, int seconds = 60)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Goes depth first through nested containers, since the Save As button may sit inside a
        /// panel.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

        [Fact]
        public void PdfReportFromTheMenuWritesTheReportWhereTheUserSaysAndItReadsRight()
        {
            // The first start makes the user enter a contractor; the report is the contractor's.
            DataManager.SetContractor("Drains Ltd");
            FrmMain frmMain;
            // The closer is gone before the report starts, so its timer cannot close the Report
            // Manager.
            using (new ModalCloser())
            {
                frmMain = new FrmMain { IsProtected = true };
                frmMain.Show();
                PumpUntil(() => frmMain.DataPath != null && frmMain.DsObs.Tables.Contains("Codes"));
                Field<ToolStripMenuItem>(frmMain, "_metricDemoProjectToolStripMenuItem").PerformClick();
                PumpUntil(() => Field<ListView>(frmMain, "_lvxHeaders").Items.Count > 0);
            }
            string pdf = Path.Combine(frmMain.ActiveProject.StrLocation, "Metric Demo Project -Report.pdf");

            // The user takes the Report Manager's defaults, presses Save As, keeps the offered file and closes
            // the manager; anything else that comes up is an error message.
            var others = new List<string>();
            // The manager stays open on later ticks; the flag makes sure Generate is pressed only
            // once.
            bool generating = false;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (f is FrmReportManager && !generating)
                    {
                        generating = true;
                        // BeginInvoke runs the clicks after the tick returns, not inside the timer
                        // handler.
                        f.BeginInvoke((Action)(() => { Field<Button>(f, "_cbGenerate").PerformClick(); f.Close(); }));
                    }
                    else if (f.Text == "Save As")
                    {
                        Button save = AllControls(f).OfType<Button>().Single(b => b.Text == "Save");
                        f.BeginInvoke((Action)(() => save.PerformClick()));
                    }
                    else if (!(f is FrmReportManager) && !(f is FrmBusy))
                    {
                        // Keeps the window's texts so that a failed assertion shows what came up.
                        others.Add(string.Join("|", f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                            .Where(fi => fi.FieldType == typeof(string)).Select(fi => fi.GetValue(f))));
                        f.Close();
                    }
                }
            };
            timer.Start();
            // Returns only after the manager closes; meanwhile the timer acts from within the
            // modal loops.
            Field<ToolStripMenuItem>(frmMain, "_mnuReportFull").PerformClick();
            timer.Dispose();

            Assert.Empty(others);
            // "-" sends the text to standard output. It is read to the end before WaitForExit, so
            // a full pipe cannot stall pdftotext.
            var p = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Contains("ProjectName: Metric Demo Project", text);
            Assert.Contains("ContractorAddress: Name : Drains Ltd", text);
            Assert.Contains("StartRef=MH02; EndRef=MH03", text);
            Assert.Contains("Subreport Observations", text);
            Assert.Contains("ObservationDescription=Fracture longitudinal at 12 o'clock - Severity 3", text);
            Assert.DoesNotContain("Subreport CustomPages", text);

            // A range of the second section only: the first section and its observations stay out.
            string ranged = Path.Combine(frmMain.ActiveProject.StrLocation, "Ranged.pdf");
            using (ModalCloser closer = new ModalCloser())
            {
                // RunHidden writes to the given path without showing the report.
                new FrmReport(frmMain.ActiveProject, "UK English", 0, 5, 1, 1, false, false, false, "Position", "Header Order", true, false, false, false).RunHidden(ranged);
                // No window came up while it ran.
                Assert.Empty(closer.Seen);
            }
            p = Process.Start(new ProcessStartInfo("pdftotext", $"\"{ranged}\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Contains("StartRef=MH02; EndRef=MH03", text);
            Assert.DoesNotContain("StartRef=MH01", text);
            Assert.DoesNotContain("Fracture longitudinal", text);

            frmMain.Close();
            PumpUntil(() => frmMain.IsDisposed);
        }
    }
}
