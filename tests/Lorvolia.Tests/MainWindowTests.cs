using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Lorvolia.Tests
{
    /// <summary>
    /// Answers the modal windows the start raises (message boxes, the start-up form; not the busy
    /// windows, which close themselves) as a user closing them would, and remembers each one: its
    /// type, caption and the texts it holds.
    /// </summary>
    internal sealed class ModalCloser : IDisposable
    {
        /// <summary>
        /// One entry per window per tick, "TypeName|caption|field texts…", searched with Contains.
        /// </summary>
        public readonly List<string> Seen = new List<string>();
        /// <summary>Answers a window itself (fills it in, presses a button); true when it did.</summary>
        public Func<Form, bool> Answer;
        /// <summary>
        /// A WinForms timer ticks on the UI thread. A modal window's own message loop keeps it
        /// ticking while ShowDialog blocks the test.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 200 };

        public ModalCloser()
        {
            _timer.Tick += (s, e) =>
            {
                // ToList takes a copy, since closing a form changes OpenForms during the loop.
                // FrmBusy windows close themselves.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is FrmBusy)).ToList())
                {
                    // A message box's text is held in its non-public string fields.
                    IEnumerable<string> texts = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(fi => fi.FieldType == typeof(string)).Select(fi => fi.GetValue(f) as string);
                    Seen.Add(f.GetType().Name + "|" + f.Text + "|" + string.Join("|", texts));
                    // With no answer, or one that returns false, the window is closed as a user
                    // would close it.
                    if (Answer == null || !Answer(f)) f.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            // Stops the ticks so that windows of later tests are not answered.
            _timer.Dispose();
        }
    }

    public class MainWindowTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// Throws NullReferenceException when no field has that name.
        /// </summary>
        internal static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        internal static void PumpUntil(Func<bool> done, int seconds = 60)
        {
            Stopwatch clock = Stopwatch.StartNew();
            // DoEvents runs handlers and timer ticks meanwhile; the 20 ms sleep keeps the loop
            // from spinning.
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // done is checked once more, so success on the last pass still counts.
            Assert.True(done(), "timed out");
        }

        private static IEnumerable<string> Videos(FrmMain frmMain)
        {
            System.Collections.ArrayList videos = new System.Collections.ArrayList();
            DataManager.GetVideos(frmMain.ActiveProject, ref videos);
            // Each entry is a string[] whose first element is the video's name.
            return videos.Cast<string[]>().Select(v => v[0]);
        }

        internal static FrmMain OpenDemoProject(string item = "_metricDemoProjectToolStripMenuItem")
        {
            FrmMain frmMain = new FrmMain { IsProtected = true };
            frmMain.Show();
            // The demo is opened only once the data path and the Codes table are in.
            PumpUntil(() => frmMain.DataPath != null && frmMain.DsObs.Tables.Contains("Codes"));
            Field<ToolStripMenuItem>(frmMain, item).PerformClick();
            // Both lists filled means the project and its first section are shown.
            PumpUntil(() => Field<ListView>(frmMain, "_lvxHeaders").Items.Count > 0 && Field<ListView>(frmMain, "_lvObservations").Items.Count > 0);
            return frmMain;
        }

        [Fact]
        public void Start_WithoutCopyMinder_RefusesTheLicenceShowsTheStartUpFormAndEnds()
        {
            using (ModalCloser closer = new ModalCloser())
            {
                // Main returns only because the closer shuts the start-up form.
                Program.Main();

                // Compared through ErrorText, so the message wording can change without breaking
                // the test.
                Assert.Contains(closer.Seen, s => s.Contains(CopyMinder.ErrorText(88)));
                Assert.Contains(closer.Seen, s => s.StartsWith(nameof(FrmStartUp) + "|"));
            }
            Assert.Empty(Application.OpenForms.OfType<FrmMain>());
        }

        [Fact]
        public void BehindTheGate_OpensTheDataFolderRecentProjectsAndADemoProjectThenClosesCleanly()
        {
            string recent = System.IO.Path.Combine(DataFolder.Path, "Earlier", "Earlier.v55");
            // Set before the window opens, so the recent list is filled from it.
            Properties.Settings.Default.projectHistory = recent;

            using (new ModalCloser())
            {
                FrmMain frmMain = OpenDemoProject();
                ListView headers = Field<ListView>(frmMain, "_lvxHeaders"), observations = Field<ListView>(frmMain, "_lvObservations");

                Assert.Equal(DataFolder.Path, frmMain.DataPath);
                Assert.True(frmMain.DsObs.Tables["Codes"].Rows.Count > 0);
                Assert.Contains(recent, Field<CodeArtEng.Controls.ToolStripMruList>(frmMain, "_toolStripMruList1").RecentFileList);

                Assert.Equal("Metric Demo Project", frmMain.ActiveProject.StrName);
                Assert.Equal(frmMain.DsMain.Tables["Headers"].Select("HeaderIndex > -1").Length, headers.Items.Count);
                Assert.Equal(frmMain.DsMain.Tables["Observations"].Select("HeaderIndex = " + frmMain.ActiveHeaderIndex).Length,
                    observations.Items.Count);
                Assert.True(Field<ToolStripButton>(frmMain, "_toolBarButtonReport").Enabled);

                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
                Assert.True(Properties.Settings.Default.IsCleanShutDown);
                // projectHistory holds paths separated by ';'.
                Assert.Contains(Properties.Settings.Default.projectHistory.Split(';'), p => p.EndsWith("Metric Demo Project.v55"));
            }
        }

        [Fact]
        public void SectionVideo_IsCopiedIntoTheProjectWhenTheControlChangesItAndGoesWithItsEntryWhenDeleted()
        {
            string clip = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lorvolia-clip.avi");
            // A one-second 160x120 test pattern at 10 frames a second.
            Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=duration=1:size=160x120:rate=10 \"" + clip + "\"")
                { UseShellExecute = false }).WaitForExit();

            using (new ModalCloser())
            {
                FrmMain frmMain = OpenDemoProject();
                MethodInfo vidChange = typeof(FrmMain).GetMethod("uCtrlVideo1_VidChange", BindingFlags.Instance | BindingFlags.NonPublic);
                MethodInfo vidDelete = typeof(FrmMain).GetMethod("uCtrlVideo1_VidDelete", BindingFlags.Instance | BindingFlags.NonPublic);
                Func<System.Data.DataRow> header = () => frmMain.DsMain.Tables["Headers"].Rows.Find(frmMain.ActiveHeaderIndex);

                vidChange.Invoke(frmMain, new object[] { clip });
                string video = header()["Video"].ToString();
                string copy = DataManager.GetVideo(frmMain.ActiveProject, video);
                // The copy's name starts with the section's references, e.g. "MH01 - MH02 ".
                Assert.StartsWith(header()["StartRef"] + " - " + header()["EndRef"] + " ", video);
                Assert.True(System.IO.File.Exists(copy));
                Assert.Contains(Videos(frmMain), v => v == video);
                // Column 11 shows √ while the section has a video.
                Assert.Equal("√", Field<ListView>(frmMain, "_lvxHeaders").SelectedItems[0].SubItems[11].Text);

                vidDelete.Invoke(frmMain, new object[0]);
                Assert.Equal("", header()["Video"].ToString());
                Assert.False(System.IO.File.Exists(copy));
                Assert.DoesNotContain(Videos(frmMain), v => v == video);

                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
            }
        }
    }
}
