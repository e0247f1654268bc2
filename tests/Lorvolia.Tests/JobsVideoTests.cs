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

        static bool Recording(UCtrlVideo video)
        {
            var capture = (SELRABEX.raldaZo.VMR9Capture)typeof(UCtrlVideo).GetField("capture", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(video);
            return capture != null && capture.Recording;
        }

        [Fact]
        public void SurveyVideo_RecordedWithItsOverlay_SavedToTheSection_PlayedBackAndGrabbed_EnlargedAndInTouchMode_AttachedToAnotherSection()
        {
            VideoTests.CompressorList();
            int enlargedTicks = 0;
            bool? recordingAtFinishNode = null;
            string sectionVideo = null, spare = null;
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
                    else if (f is FrmFinishNodeEdit && recordingAtFinishNode == null)
                    {
                        recordingAtFinishNode = Recording(Application.OpenForms.OfType<FrmTouch>().Single().MediaControl);
                        f.Close();
                    }
                    else if (f is frmAttachVid && spare != null)
                    {
                        // Video Management's Delete on a video no section uses.
                        string id = spare;
                        spare = null;
                        Field<ListView>(f, "lvVids").Items.Cast<ListViewItem>().Single(i => ((System.Data.DataRow)i.Tag)["VideoId"].ToString() == id).Selected = true;
                        // Pressed after this tick, so a message it raises is answered by the next.
                        f.BeginInvoke(new Action(() => { Field<Button>(f, "cbDelete").PerformClick(); f.Close(); }));
                    }
                    else if (f is frmAttachVid)
                    {
                        Field<ListView>(f, "lvVids").Items.Cast<ListViewItem>().Single(i => ((System.Data.DataRow)i.Tag)["VideoId"].ToString() == sectionVideo).Selected = true;
                        Field<Button>(f, "cbOk").PerformClick();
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
                sectionVideo = frmMain.DsMain.Tables["Headers"].Rows.Find(frmMain.ActiveHeaderIndex)["Video"].ToString();
                string saved = DataManager.GetVideo(frmMain.ActiveProject, sectionVideo);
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
                // Enlarge and Touch show within the size the main window gives the control, over its tabs.
                Control tabs = Field<Control>(frmMain, "_tabsObs"), image = Field<Control>(frmMain, "_grpImage");
                Rectangle tabsBounds = tabs.Bounds, imageBounds = image.Bounds, videoBounds = video.Bounds;
                Assert.All(new[] { "cbDetach", "cbTouch" }, b => Assert.True(video.ClientRectangle.Contains(Find<Button>(video, b).Bounds) &&
                    video.Controls.GetChildIndex(Find<Button>(video, b)) < video.Controls.GetChildIndex(Find<TabControl>(video, "tabVidContext"))));
                Find<Button>(video, "cbDetach").PerformClick();
                Pump(500);
                Assert.Equal(new[] { tabsBounds, imageBounds, videoBounds }, new[] { tabs.Bounds, image.Bounds, video.Bounds });
                Assert.Same(frmMain, video.Parent);

                // Touch mode has its own video surface; Exit Touch brings the main window's back.
                Find<Button>(video, "cbTouch").PerformClick();
                FrmTouch touch = Application.OpenForms.OfType<FrmTouch>().Single();
                Assert.True(frmMain.IsTouchUI);
                Assert.Same(touch.MediaControl, Find<Panel>(touch, "pnlVideo").Controls[0]);

                // Stop in touch mode ends the recording before the finish node's window opens.
                touch.MediaControl.ActiveTab = 1;
                Pump(500);
                Find<Button>(touch.MediaControl, "cbRecord").PerformClick();
                Pump(1000);
                Find<Button>(touch.MediaControl, "cbRecord").PerformClick();
                Assert.False(recordingAtFinishNode);
                Find<Button>(touch.MediaControl, "cbDiscardCapture").PerformClick();

                Find<Button>(touch, "butExitTouch").PerformClick();
                PumpUntil(() => !frmMain.IsTouchUI && Field<IVideo>(frmMain, "videoInterface") == video, 20);
                Assert.Same(Field<TabPage>(frmMain, "_tabObs"), Field<ListView>(frmMain, "_lvObservations").Parent);
                // The capture the touch screen took is back, and the preview's Refresh finds it ready.
                Assert.Equal("Ready", Find<Label>(video, "lbStatus").Text);
                Field<MenuItem>(video, "mnuRefresh").PerformClick();

                // Manage on the other section: Video Management attaches the first section's recording to it.
                Field<ListView>(frmMain, "_lvxHeaders").Items.Cast<ListViewItem>().First(i => !i.Selected).Selected = true;
                video.ActiveTab = 0;
                Find<Button>(video, "cbVidManage").PerformClick();
                System.Data.DataSet project = new System.Data.DataSet();
                DataManager.GetProjectData(ref project, frmMain.ActiveProject);
                Assert.Equal(sectionVideo, project.Tables["Headers"].Rows.Find(frmMain.ActiveHeaderIndex)["Video"]);
                Assert.Equal(2, DataManager.GetVideoRef(sectionVideo, frmMain.ActiveProject));

                // A file of the same name already in the folder: the video is stored beside it as _spare.avi.
                string other = Path.Combine(frmMain.ActiveProject.StrLocation, "spare.avi");
                File.WriteAllText(other, "not a video");
                Assert.True(DataManager.AddVideo(frmMain.ActiveProject, saved, "spare.avi", out string unused));
                // Delete on this section leaves the shared recording to the first.
                Find<Button>(video, "cbDeleteVideo").PerformClick();
                Assert.True(File.Exists(saved));
                Assert.Equal(1, DataManager.GetVideoRef(sectionVideo, frmMain.ActiveProject));

                // Video Management deletes a video no section uses, its file and its row.
                spare = unused;
                Find<Button>(video, "cbVidManage").PerformClick();
                System.Data.DataSet videos = new System.Data.DataSet();
                DataManager.GetVideos(frmMain.ActiveProject, ref videos);
                Assert.Empty(videos.Tables["Videos"].Select("VideoId = 'spare.avi'"));
                Assert.False(File.Exists(Path.Combine(frmMain.ActiveProject.StrLocation, "_spare.avi")));
                Assert.True(File.Exists(other));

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
