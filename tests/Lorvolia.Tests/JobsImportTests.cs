/*
 * Imports sample XML files into the demo project through FrmMain's menu items and checks the
 * sections, codes, video and photo they add. Answer drives the dialogs: a WinForms Timer, pumped
 * by the modal loops, runs queued steps in order. It also closes every message box while noting
 * its text, so a test can assert that none appeared. OpenFile answers an open-file dialog by
 * typing the path into its file-name box. The test first copies the samples and creates a short
 * video and a blank JPEG beside them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Lorvolia.Tests.MainWindowTests;

namespace Lorvolia.Tests
{
    public class JobsImportTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// Static and shared by every Answer timer, so a test clears it before the steps whose
        /// messages it checks.
        /// </summary>
        internal static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Runs each step on the first visible form its test accepts, one after another (modal loops pump the timer);
        /// message boxes no step waits for are noted in Messages and closed.
        /// </summary>
        internal static Timer Answer(params (Func<Form, bool> match, Action<Form> act)[] steps)
        {
            // Only the head of the queue is matched, so a step waits until earlier steps have run,
            // even if its form is already open.
            var queue = new Queue<(Func<Form, bool> match, Action<Form> act)>(steps);
            var t = new Timer { Interval = 150 };
            t.Tick += (s, e) =>
            {
                // Once the queue is empty no form matches, but message boxes are still closed for
                // as long as the timer runs.
                Form f = queue.Count == 0 ? null : Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && queue.Peek().match(x));
                if (f != null)
                    queue.Dequeue().act(f);
                // ToList takes a copy first, since closing a form removes it from
                // Application.OpenForms during the loop.
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.GetType().Name == "MessageBoxForm").ToList())
                {
                    Messages.Add(m.Text + ": " + m.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m));
                    m.Close();
                }
            };
            t.Start();
            // Returned so callers can dispose it with using, which stops the ticks once the menu
            // click that opened the dialogs returns.
            return t;
        }

        /// <summary>
        /// Depth-first, each parent before its children; the starting control itself is not
        /// included.
        /// </summary>
        internal static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        private static string Sample(string name) => Path.Combine(Path.GetDirectoryName(typeof(JobsImportTests).Assembly.Location), "data", "xml", name);

        private static (Func<Form, bool>, Action<Form>) OpenFile(string path) =>
            (f => f.GetType().Name == "DialogForm", f =>
            {
                // The file-name box is taken as the last control whose type is exactly ComboBox,
                // skipping derived types. The Open click then accepts the typed path.
                All(f).OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = path;
                All(f).OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });

        [Fact]
        public void ImportXml_MsccFormatsAndAssetInfoAddSectionsWithTheirVideoAndPhoto()
        {
            string dir = Path.Combine(DataFolder.Path, "import");
            Directory.CreateDirectory(dir);
            foreach (string n in new[] { "mscc5.xml", "mscc4.xml", "scanprobe.xml", "minicam.xml", "asset.xml" })
                File.Copy(Sample(n), Path.Combine(dir, n), true);
            // ffmpeg's lavfi testsrc source writes a one-second 160x120 AVI at 10 frames per
            // second. WaitForExit ensures the file is complete before any import reads it, and
            // ffmpeg must be on the PATH.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=duration=1:size=160x120:rate=10 \""
                + Path.Combine(dir, "sk1001.avi") + "\"") { UseShellExecute = false }).WaitForExit();
            // A blank 64x48 JPEG named for the same section, used for the photo check on SK1001
            // below.
            using (var bmp = new System.Drawing.Bitmap(64, 48))
                bmp.Save(Path.Combine(dir, "sk1001-cc.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            FrmMain frmMain;
            using (new ModalCloser())
                frmMain = OpenDemoProject();
            // Cleared after the project opens, so only messages raised by the imports below count.
            Messages.Clear();
            Func<string, System.Data.DataRow> header = start => frmMain.DsMain.Tables["Headers"].Select("StartRef = '" + start + "'").SingleOrDefault();
            Func<System.Data.DataRow, string> codes = h => string.Join(",", frmMain.DsMain.Tables["Observations"]
                .Select("HeaderIndex = " + h["HeaderIndex"], "ObservationIndex").Select(o => o["Code"]));

            // For each file, the menu click opens the file dialog, then FrmXMLImport, whose Import
            // button is clicked. The using disposes the timer after the click returns.
            foreach (string n in new[] { "mscc5.xml", "mscc4.xml", "scanprobe.xml", "minicam.xml" })
                using (Answer(OpenFile(Path.Combine(dir, n)), (f => f is FrmXMLImport, f => All(f).OfType<Button>().First(b => b.Text == "Import").PerformClick())))
                    Field<ToolStripMenuItem>(frmMain, "importXMLProjectToolStripMenuItem").PerformClick();
            // The asset step nests its own Answer for the file dialog opened by Open XML Document,
            // then checks every listed item and imports them all.
            using (Answer((f => f is FrmCreateProjectFromAssetXML, f =>
            {
                using (Answer(OpenFile(Path.Combine(dir, "asset.xml"))))
                    All(f).OfType<Button>().First(b => b.Text == "Open XML Document").PerformClick();
                foreach (ListViewItem i in All(f).OfType<ListView>().Single().Items)
                    i.Checked = true;
                All(f).OfType<Button>().First(b => b.Text == "Import").PerformClick();
            })))
                Field<ToolStripMenuItem>(frmMain, "xmlAssetInfoToolStripMenuItem").PerformClick();

            Assert.Empty(Messages);
            Assert.Equal("MH,WL,CC,MHF", codes(header("SK1001")));
            Assert.Equal("MH,DES,MHF", codes(header("SK1002")));
            Assert.True(File.Exists(DataManager.GetVideo(frmMain.ActiveProject, header("SK1001")["Video"].ToString())));
            Assert.NotNull(DataManager.GetObsImage(frmMain.ActiveProject, 2, (int)header("SK1001")["HeaderIndex"]));
            Assert.Equal("MH,JDM,MHF", codes(header("ST4001")));
            Assert.Equal("MH,CL,MHF", codes(header("MP01")));
            Assert.Equal("MH,RF,MHF", codes(header("MC10")));
            // This section is picked by its end reference, since its start reference is not
            // unique.
            Assert.Equal("MH,WL,MHF", codes(frmMain.DsMain.Tables["Headers"].Select("EndRef = 'MH002'").Single()));
            // Two imported sections start at MH001.
            Assert.Equal(2, frmMain.DsMain.Tables["Headers"].Select("StartRef = 'MH001'").Length);
            Assert.Null(header("ZZ100"));
            Assert.NotNull(header("SW300"));
            // The headers list shows ten sections after all the imports.
            Assert.Equal(10, Field<ListView>(frmMain, "_lvxHeaders").Items.Count);
            using (new ModalCloser())
            {
                frmMain.Close();
                // Keeps pumping messages until the closed main form is disposed.
                PumpUntil(() => frmMain.IsDisposed);
            }
        }
    }
}
