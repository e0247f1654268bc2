using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using velteDor;
using velteDor.uCtrl;
using Xunit;
using static Lorvolia.Tests.MainWindowTests;

namespace Lorvolia.Tests
{
    public class JobsVideoTests : IClassFixture<DataFolder>
    {
        static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true).First();

        static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        /// <summary>The text the control draws over the live picture in an overlay slot.</summary>
        static string OverlaySlot(UCtrlVideo video, int slot)
        {
            object helper = typeof(UCtrlVideo).GetField("overlay", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(video);
            var texts = (IDictionary)helper.GetType().GetField("texts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(helper);
            return texts.Contains(slot) ? (string)texts[slot].GetType().GetField("Value").GetValue(texts[slot]) : null;
        }

        [Fact]
        public void SurveyVideo_RecordedWithItsOverlay_SavedToTheSection_PlayedBackAndGrabbed_EnlargedAndInTouchMode()
        {
            VideoTests.CompressorList();
            int enlargedTicks = 0;
            var answer = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    if (f is FrmVideoOverlay)
                    {
                        Find<CheckBox>(f, "cBoxEnableVideoOverlay").Checked = Find<CheckBox>(f, "cBoxTopRowOverlayEnabled").Checked = true;
                        Find<TextBox>(f, "tbTopRowOverlay").Text = "PIPE {Distance}";
                        Find<Button>(f, "butOK").PerformClick();
                    }
                    // The enlarged window stays up a while, as a user looks at it.
                    else if (!(f is FrmBusy) && (!(f is FrmVideoFull) || ++enlargedTicks > 5))
                        f.Close();
                }
            };
            answer.Start();
            try
            {
                FrmMain frmMain = OpenDemoProject();
                UCtrlVideo video = Field<UCtrlVideo>(frmMain, "_uCtrlVideo1");
                Field<ToolStripMenuItem>(frmMain, "videoOverlayToolStripMenuItem").PerformClick();
                Assert.Equal("PIPE {Distance}", Properties.Settings.Default.voTopOverlayText);

                // Record on the Capture tab: the overlay runs over the live picture.
                video.ActiveTab = 1;
                Pump(500);
                Find<Button>(video, "cbRecord").PerformClick();
                Pump(2000);
                Assert.Equal("PIPE " + Field<Label>(frmMain, "lblMeters").Text, OverlaySlot(video, 1));
                Find<Button>(video, "cbRecord").PerformClick();
                Pump(300);
                Find<Button>(video, "cbCaptureSave").PerformClick();
                string saved = DataManager.GetVideo(frmMain.ActiveProject, frmMain.DsMain.Tables["Headers"].Rows.Find(frmMain.ActiveHeaderIndex)["Video"].ToString());
                Assert.True(File.Exists(saved), saved);

                // Play it back on the Video tab and grab a frame into the selected observation.
                video.ActiveTab = 0;
                Assert.StartsWith("Duration(0:0:", Find<TextBox>(video, "tbVideoDetails").Text);
                Find<Button>(video, "cbVideoPlay").PerformClick();
                Pump(1000);
                Field<Button>(frmMain, "_cbImageCapture").PerformClick();
                Pump(1000);
                Assert.True(int.TryParse(Field<TextBox>(frmMain, "_tbFrame").Text, out int frame) && frame > 0);
                Assert.Contains(frmMain.DsMain.Tables["Observations"].Select("HeaderIndex = " + frmMain.ActiveHeaderIndex), r => Convert.ToInt32(r["Frame"]) == frame);

                // The enlarged window takes the video, observations and image and gives them back where they were.
                Control tabs = Field<Control>(frmMain, "_tabsObs"), image = Field<Control>(frmMain, "_grpImage");
                Rectangle tabsBounds = tabs.Bounds, imageBounds = image.Bounds;
                Find<Button>(video, "cbDetach").PerformClick();
                Pump(500);
                Assert.Equal(new[] { tabsBounds, imageBounds }, new[] { tabs.Bounds, image.Bounds });
                Assert.Same(frmMain, video.Parent);

                // Touch mode has its own video surface; Exit Touch brings the main window's back.
                Find<Button>(video, "cbTouch").PerformClick();
                FrmTouch touch = Application.OpenForms.OfType<FrmTouch>().Single();
                Assert.True(frmMain.IsTouchUI);
                Assert.IsType<LargeVideo>(Find<Panel>(touch, "pnlVideo").Controls[0]);
                Find<Button>(touch, "butExitTouch").PerformClick();
                PumpUntil(() => !frmMain.IsTouchUI && Field<IVideo>(frmMain, "videoInterface") == video, 20);
                Assert.Same(Field<TabPage>(frmMain, "_tabObs"), Field<ListView>(frmMain, "_lvObservations").Parent);

                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
            }
            finally
            {
                answer.Dispose();
                // The overlay timer outlives the closed window (the program ends with it); switched off, it does nothing.
                Properties.Settings.Default.voEnabled = false;
                Properties.Settings.Default.Save();
            }
        }
    }
}
