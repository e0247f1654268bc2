using System;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Timers;
using SELRABEX.raldaZo;
using ghDShow;


namespace velteDor.uCtrl
{
	/// <summary>
	/// Virtual Video player control
	/// </summary>
    public partial class UCtrlVideo : System.Windows.Forms.UserControl, IVideo
    {
        /// <summary>
        /// Video player object
        /// </summary>
        private VMR9Player _video = null;

        /// <summary>
        /// Video capture object
        /// </summary>
        private VMR9Capture capture = null;

        /// <summary>
        /// Video trackbar is locked while value is changing
        /// </summary>
        private bool bTrackLock = true;

        /// <summary>
        /// True if the video player is delivering captured bitmaps
        /// </summary>
        public bool bActive = false;

        /// <summary>
        /// Current video file in player
        /// </summary>
        private string sActiveVideo = null;

        /// <summary>
        /// True if current capture is stored in temorary file.
        /// </summary>
        private bool bNewCapture = false;

        /// <summary>
        /// Variable for capture window display flicker
        /// </summary>
        private int nBlinkCount = 0;

        private System.Windows.Forms.Timer videoTmr = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer captureTmr = new System.Windows.Forms.Timer();

        /// <summary>
        /// Last trackbar value that was applied to the player
        /// </summary>
        private int nTrackPrevious = 0;

        /// <summary>
        /// True while the user holds the video trackbar
        /// </summary>
        private bool trackLock = false;

        /// <summary>
        /// Main constructor
        /// </summary>
        public UCtrlVideo()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Video player
            _video = new VMR9Player(pnlVideo, base.Handle);
            // The player's state events drive which buttons are enabled, so all of them are wired
            // before any file is opened.
            _video.CaptureComplete += new VMR9Player.BitmapCaptureReady(_video_CaptureComplete);
            _video.Ready += new VMR9Player.PlayerStateDelegate(_video_Ready);
            _video.Offline += new VMR9Player.PlayerStateDelegate(_video_Offline);
            _video.MediaPlaying += new VMR9Player.PlayerStateDelegate(_video_MediaPlaying);
            _video.Stopping += new VMR9Player.PlayerStateDelegate(_video_Stopping);

            // Video timer
            videoTmr.Interval = 100;
            // Capture timer
            captureTmr.Interval = 100;

            // Wire the tick events
            videoTmr.Tick += new EventHandler(videoTmr_Tick);
            // Both timers run on the UI thread at 100 ms, so the tick handlers can update controls
            // directly.
            captureTmr.Tick += new EventHandler(captureTmr_Tick);
        }

        /// <summary>
        /// The precise event for the onCapable event
        /// </summary>
        public event CaptureCapable CapCapable;

        /// <summary>
        /// Capture event was fired by _video
        /// </summary>
        public event FrameCaptureComplete CaptureComplete;

        /// <summary>
        /// Video Delete request event
        /// </summary>
        public event VideoDeleting VidDelete;

        /// <summary>
        /// Occurs when the current video is asked to be changed.
        /// </summary>
        public event VideoChanging VidChange;

        /// <summary>
        /// Video is attaching new video
        /// </summary>
        /// <param name="sActiveVid">The currently playing/open video</param>
        public delegate void VideoAttaching(string sActiveVid);

        /// <summary>
        /// Request to attach new video to current header
        /// </summary>
        public event VideoAttaching VidAttach;

        /// <summary>
        /// Gets the maximum number of frames that make up the video content.
        /// </summary>
        public int MaxFrames
        {
            get
            {
                // The frame count uses whole seconds and the file's rate, truncated at the end. For
                // example, 29.97 fps over 10.9 s gives 29.97 × 10 = 299.
                if (_video != null)
                    return (int)(_video.PublishedFrameRate * (int)_video.Duration.TotalSeconds);
                else
                    return 0;
            }
        }

        #region Capture Events

        /// <summary>
        /// Capture event was fired by capture
        /// </summary>
        /// <param name="bmp">Captured bitmap</param>
        /// <param name="realFrame">actual frame</param>
        /// <param name="publishedFrame">released frame</param>
        void capture_CaptureComplete(System.Drawing.Bitmap bmp, long realFrame, long publishedFrame)
        {
            // Outside recording, frames from the preview go out with the frame number -2, which
            // tells the host the frame is not part of a recording.
            using (Graphics g = Graphics.FromImage(bmp))
                overlay.Draw(g, new Rectangle(Point.Empty, bmp.Size), new Size(CaptureWidth(), CaptureHeight()));
            if (capture.Recording)
                CaptureComplete(bmp, publishedFrame, GetMediaPosition());
            else
                CaptureComplete(bmp, -2, GetMediaPosition());
        }

        /// <summary>
        /// Recording event was fired by capture
        /// </summary>
        private void capture_MediaRecording()
        {
            captureTmr.Enabled = true;
            // The capture raises MediaRecording both when a recording starts and when it resumes.
            if (bRecordPaused)
                OnRecord(RecordContinue, "Recording continued");
            else
                OnRecord(RecordStart, "Recording started");
            bRecordPaused = false;
        }

        /// <summary>
        /// Pausing event was fired by capture
        /// </summary>
        private void capture_Pausing()
        {
            bRecordPaused = true;
            OnRecord(RecordPause, "Recording paused");
        }

        /// <summary>
        /// Offline event was fired by capture
        /// </summary>
        private void capture_Offline()
        {
            bActive = false;
            captureTmr.Enabled = false;
            cbRecord.Enabled = false;
            // Capability is reported only while the Capture tab is shown, so a capture device
            // going offline does not disable grabbing from the video tab.
            if (tabVidContext.SelectedIndex == 1)
                CapCapable(false);
            lbStatus.ForeColor = Color.DarkRed;
            lbStatus.Text = "No Device";
            tbDuration.Text = "";
        }

        /// <summary>
        /// Stopping event was fired by capture
        /// </summary>
        private void capture_Stopping()
        {
            captureTmr.Enabled = false;
            bRecordPaused = false;
            // Capability is dropped while the stop runs, and restored only if the post-stop UI
            // update succeeds.
            CapCapable(false);
            cbPause.Enabled = false;
            cbRecord.Enabled = false;
            lbStatus.Text = "Stopping";
            // Pending messages are pumped so "Stopping" is drawn before the rest of the stop work
            // blocks the UI.
            System.Windows.Forms.Application.DoEvents();
            try
            {
                gbCurrentRecording.Enabled = true;
                cbRecord.Text = "Record";
                cbPause.Text = "Pause";
                nBlinkCount = 0;
                lbStatus.ForeColor = Color.Black;
                lbStatus.Text = "Stopped";
                // The blink timer flashes the Save button to draw attention to an unsaved
                // recording. Discard, save and export switch it off.
                saveTimer.Enabled = true;
                CapCapable(true);
            }
            catch (Exception th)
            {
                // On failure the recording is thrown away through the Discard button, and the
                // capture graph is rebuilt.
                cbDiscardCapture.PerformClick();
                cbRecord.Text = "Record";
                cbPause.Text = "Pause";
                MessageBox.Show(th.Message);
                bActive = false;
                CapCapable(false);
                RestartCapture();
            }
        }

        /// <summary>
        /// Ready event was fired by capture
        /// </summary>
        void capture_Ready()
        {
            // The Record button stays disabled while an unsaved recording waits for save, export
            // or discard.
            if (!gbCurrentRecording.Enabled)
                cbRecord.Enabled = true;
            lbStatus.ForeColor = Color.Black;
            lbStatus.Text = "Ready";
            if (tabVidContext.SelectedIndex == 1)
                CapCapable(true);
        }

        #endregion

        #region Video Player Events

        /// <summary>
        /// Capture event was fired by _video
        /// </summary>
        /// <param name="bmp">Captured bitmap</param>
        /// <param name="realFrame">actual frame</param>
        /// <param name="publishedFrame">released frame</param>
        void _video_CaptureComplete(System.Drawing.Bitmap bmp, long realFrame, long publishedFrame)
        {
            CaptureComplete(bmp, publishedFrame, GetMediaPosition());
        }

        /// <summary>
        /// Ready event was fired by _video
        /// </summary>
        void _video_Ready()
        {
            cbDeleteVideo.Enabled = true;
            cbExportVideo.Enabled = true;
            cbOpenVideo.Enabled = true;
            cbVidManage.Enabled = true;
            CapCapable(true);
            cbVideoPlay.Enabled = true;
            cbVideoPause.Enabled = true;
            cbVideoStop.Enabled = true;
            bActive = false;
        }

        /// <summary>
        /// Offline event was fired by _video
        /// </summary>
        void _video_Offline()
        {
            videoTmr.Enabled = false;
            sActiveVideo = null;
            tbVideoDetails.Text = "Off Line";
            cbDeleteVideo.Enabled = false;
            CapCapable(false);
            cbVideoPlay.Enabled = false;
            cbVideoPause.Enabled = false;
            cbVideoStop.Enabled = false;
            nudFrame.Enabled = false;
        }

        /// <summary>
        /// Playing event was fired by _video
        /// </summary>
        void _video_MediaPlaying()
        {
            videoTmr.Enabled = true;
            nudFrame.Enabled = false;
            bActive = true;
            cbExportVideo.Enabled = false;
            cbDeleteVideo.Enabled = false;
            cbOpenVideo.Enabled = false;
            cbVidManage.Enabled = false;
            CapCapable(true);
        }

        /// <summary>
        /// Stopping event was fired by _video
        /// </summary>
        void _video_Stopping()
        {
            videoTmr.Enabled = false;
            nudFrame.Enabled = true;
            bActive = false;
            cbExportVideo.Enabled = true;
            cbDeleteVideo.Enabled = true;
            cbOpenVideo.Enabled = true;
            cbVidManage.Enabled = true;
            nudFrame.Value = 0;
        }

        /// <summary>
        /// Video timer tick event
        /// </summary>
        private void videoTmr_Tick(object sender, EventArgs e)
        {
            this.UpdateVideoDisplay();
        }

        /// <summary>
        /// Capture timer tick event
        /// </summary>
        private void captureTmr_Tick(object sender, EventArgs e)
        {
            this.UpdateCaptureDisplay();
        }

        /// <summary>
        /// Repaint video window event
        /// </summary>
        private void pnlVideo_Paint(object sender, PaintEventArgs e)
        {
            if (_video != null)
                _video.RepaintVideo();
        }
        #endregion

        private void mnuRefresh_Click(object sender, EventArgs e)
        {
            if (capture == null || !capture.IsReady())
                RestartCapture();
        }

        private void uCtrlVideo_EnabledChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Changing Tab index
        /// </summary>
        private void tabVidContext_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The capture side is only set up when the Capture tab is entered while no recording
            // runs. Button text, not a flag, is the recording state.
            if (tabVidContext.SelectedIndex == 1 && cbRecord.Text == "Record")
            {
                if (_video != null && _video.Playing)
                {
                    // Playback is paused because the player would keep drawing and firing frame
                    // events behind the capture tab.
                    _video.Pause();
                    nudFrame.Enabled = true;
                }
                CapCapable(false);
                try
                {
                    if (SetVideoFirst())
                    {
                        if (capture.CompressorName == "")
                            MessageBox.Show("You have no video compressor set!\nUncompressed video footage is extremley large.\nWindows with a FAT32 File System has a 4.0GB file size limit and this may be reached in under 20 minutes with no compression.\n\nPlease use the right mouse button on the capture screen to access the capture settings menu and choose an appropriate video codec.\n");

                        CapCapable(true);
                    }
                    else
                    {
                        cbRecord.Enabled = false;
                        CapCapable(false);
                        lbStatus.ForeColor = Color.DarkRed;
                        lbStatus.Text = "No Device";
                    }
                }
                catch (System.Exception th)
                {
                    System.Windows.Forms.MessageBox.Show(th.Message + "\n\n" + th.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (cbRecord.Text == "Stop")
            {
                MessageBox.Show(this, "Please stop the current recording process before loading the video pane.");
                // Leaving the Capture tab during a recording is undone by selecting it again. That
                // raises this handler once more with the tab at index 1.
                tabVidContext.SelectedIndex = 1;
            }
            else if (string.IsNullOrEmpty(sActiveVideo))
                CapCapable(false);
            else
                CapCapable(true);
        }

        /// <summary>
        /// Start Recording
        /// </summary>
        private void cbRecord_Click(object sender, EventArgs e)
        {
            // Both start and stop go through this button, told apart by its caption.
            if (cbRecord.Text == "Record")
            {
                try
                {
                    // Any earlier temporary recording is removed first so the new capture starts
                    // from an empty file. A failure here, such as a missing file, is ignored.
                    File.Delete(VideoSavePath + "\\\\temp.avi");
                }
                catch { }
                try
                {
                    if (capture == null)
                        MessageBox.Show("Please select a video device.");
                    else
                    {
                        bNewCapture = true;
                        CapCapable(false);
                        gbCurrentRecording.Enabled = false;
                        // Recording writes under the startup folder. Save and export later read
                        // the same file, so the three paths must stay in step.
                        capture.Record(VideoSavePath + "\\\\temp.avi");
                        txtDuration.Text = "";
                        cbRecord.Text = "Stop";
                        cbPause.Enabled = true;
                        nBlinkCount = 0;
                        bActive = true;
                        CapCapable(true);
                    }
                }
                catch (Exception th)
                {
                    capture.Stop();
                    MessageBox.Show(th.Message);
                    bActive = false;
                    CapCapable(false);
                    RestartCapture();
                }
            }
            else
            {
                capture.Stop();
                // Told once the capture has stopped: a host that opens a window on it (the touch
                // screen's finish node) would otherwise keep the recording running meanwhile.
                OnRecord(RecordStop, "Recording stopped");
            }
        }

        /// <summary>
        /// Tick event of the video timer
        /// </summary>
        private void tmrVideo_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.UpdateVideoDisplay();
        }

        /// <summary>
        /// Tick event of the duration counter
        /// </summary>
        private void tmrTime1_Tick(object myObject, EventArgs myEventArgs)
        {
            this.UpdateCaptureDisplay();
        }

        /// <summary>
        /// Play video
        /// </summary>
        private void cbVideoPlay_Click(object sender, EventArgs e)
        {
            if (_video != null)
                _video.Play();
        }

        /// <summary>
        /// Pause/Resume video
        /// </summary>
        private void cbVideoPause_Click(object sender, EventArgs e)
        {
            if (_video != null)
            {
                _video.Pause();
                nudFrame.Enabled = true;
                bActive = false;
            }
        }

        /// <summary>
        /// Stop video
        /// </summary>
        private void cbVideoStop_Click(object sender, EventArgs e)
        {
            if (_video != null)
                _video.Stop();
        }

        /// <summary>
        /// Open a video
        /// </summary>
        private void cbOpenVideo_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd1 = new OpenFileDialog();
            ofd1.Title = "Select 'AVI' Video File";
            ofd1.InitialDirectory = Application.StartupPath;
            ofd1.Filter = "AVI Video Files (*.avi)|*.avi;";
            ofd1.RestoreDirectory = true;
            if (ofd1.ShowDialog() == DialogResult.OK)
            {
                VidChange(ofd1.FileName);
            }
        }

        /// <summary>
        /// Discard the current capture
        /// </summary>
        private void cbDiscardCapture_Click(object sender, EventArgs e)
        {
            saveTimer.Enabled = false;
            cbCaptureSave.BackColor = cbRecord.BackColor;
            bNewCapture = false;
            gbCurrentRecording.Enabled = false;
            txtDuration.Text = "";
            cbRecord.Enabled = true;
            try
            {
                File.Delete(VideoSavePath + "\\\\temp.avi");
            }
            catch { }
            lbStatus.Text = "Ready";
            bActive = false;
        }

        /// <summary>
        /// Save the current capture to the active header
        /// </summary>
        private void cbCaptureSave_Click(object sender, EventArgs e)
        {
            if (bNewCapture)
            {
                CapCapable(false);
                try
                {
                    try
                    {
                        saveTimer.Enabled = false;
                        cbCaptureSave.BackColor = cbRecord.BackColor;
                        // Saving hands the temporary file path to the host through the change
                        // request. The host decides where the recording ends up.
                        VidChange(VideoSavePath + "\\temp.avi");
                        CapCapable(true);
                    }
                    catch
                    {
                        MessageBox.Show("An error occured saving the captured video.  \n The captured video is lost.");
                    }
                }
                finally
                {
                    lbStatus.Text = "Ready";
                    cbRecord.Enabled = true;
                }
            }
            // This is cleared even when there is no new capture, so a save click always ends frame
            // delivery.
            bActive = false;
        }

        /// <summary>
        /// Stopping event fired by _video player
        /// </summary>
        private void _video_Stopping(object sender, EventArgs e)
        {
            nudFrame.Enabled = true;
            bActive = false;
            cbExportVideo.Enabled = true;
            cbDeleteVideo.Enabled = true;
            nudFrame.Value = 0;
            // A seek to position 0 divided by the rate, followed by a pause, leaves the first
            // frame shown after a stop.
            _video.Seek(((double)nudFrame.Value) / _video.AvgFrameRate);
            _video.Pause();
        }

        /// <summary>
        /// Capture configuration settings
        /// </summary>
        private void mnuItemSettings_Click(object sender, EventArgs e)
        {
            if (capture != null)
                capture.ShowSettings();
        }

        /// <summary>
        /// Pause/Resume recording
        /// </summary>
        private void cbPause_Click(object sender, EventArgs e)
        {
            // Pause toggles. The same capture.Pause call both pauses and resumes, and the Paused
            // state picks the caption.
            if (capture.Paused)
            {
                capture.Pause();
                cbPause.Text = "Pause";
                CapCapable(true);
            }
            else
            {
                CapCapable(false);
                // The buttons stay disabled while the pause call runs, so a second click cannot
                // toggle it again mid-call.
                cbPause.Enabled = false;
                cbRecord.Enabled = false;
                cbPause.Text = "Continue";
                lbStatus.Text = "Pausing";
                capture.Pause();
                cbRecord.Enabled = true;
                cbPause.Enabled = true;
                CapCapable(true);
            }
        }

        /// <summary>
        /// Change the current video frame and show the detail.
        /// </summary>
        private void nudFrame_ValueChanged(object sender, EventArgs e)
        {
            // A value past the last frame stops the video and clamps the counter. MaxFrames is
            // frames per second times whole seconds, so 25 fps over 10.8 s gives 250, and the
            // clamp writes 250.
            if (nudFrame.Value > MaxFrames - 1)
            {
                // Assigning Value raises this handler again. That nested call passes the check and
                // takes the not-playing branch below, because the video is being stopped.
                nudFrame.Value = MaxFrames;
                _video.Stop();
                nudFrame.Enabled = true;
                bActive = false;
                cbExportVideo.Enabled = true;
                cbDeleteVideo.Enabled = true;
            }
            if (_video != null && !_video.Playing)
            {
                // The frame number becomes seconds through the published rate, so frame 50 at 25
                // fps seeks to 2.0 s.
                _video.SetPosition((double)nudFrame.Value / _video.PublishedFrameRate);
                tbDuration.Text = _video.Duration.Hours + ":" + _video.Duration.Minutes + ":" + _video.Duration.Seconds;
                // Writing the bar here moves it by at least a frame. That only triggers a seek in
                // the bar handler when the jump is over 1000 ms.
                if (!trackLock)
                    ctbVid.Value = (int)_video.Position.TotalMilliseconds;
            }
        }

        private void cbExportVideo_Click(object sender, EventArgs e)
        {
            if (sActiveVideo != null)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                try
                {
                    dlg.DefaultExt = "*.avi";
                    dlg.Filter = "Avi Video File |*.avi";
                    dlg.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    dlg.FileName = "exported.avi";
                    if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                        File.Copy(sActiveVideo, dlg.FileName, true);
                }
                catch (Exception th)
                {
                    MessageBox.Show(th.Message);
                }
            }
        }

        /// <summary>
        /// Request to delete current video file
        /// </summary>
        private void cbDeleteVideo_Click(object sender, EventArgs e)
        {
            VidDelete();
            // The host's delete handler is expected to call VideoDelete, which sets the path to
            // empty. Only then is capability dropped.
            if (sActiveVideo == "")
                CapCapable(false);
        }

        /// <summary>
        /// Copy the current vidoe file to a different match.
        /// </summary>
        private void cbVidCopy_Click(object sender, EventArgs e)
        {
            VidAttach(sActiveVideo);
        }

        /// <summary>
        /// Exports capture
        /// </summary>
        private void cbCaptureExport_Click(object sender, EventArgs e)
        {
            if (bNewCapture)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                try
                {
                    dlg.DefaultExt = "*.avi";
                    dlg.Filter = "Avi Video File |*.avi";
                    dlg.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    dlg.FileName = "Capture.avi";
                    if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {

                        // bNewCapture is checked twice because the dialog is modal and the state
                        // may change while it is open.
                        if (bNewCapture)
                        {
                            try
                            {
                                File.Copy(VideoSavePath + "\\temp.avi", dlg.FileName, true);
                                if (VideoPathChanged != null)
                                    VideoPathChanged(Path.GetDirectoryName(dlg.FileName));
                            }
                            catch
                            {
                                MessageBox.Show("An error occured saving the captured video.  \n The captured video is lost.");
                            }
                            finally
                            {
                                saveTimer.Enabled = false;
                                cbCaptureSave.BackColor = cbRecord.BackColor;

                                lbStatus.Text = "Ready";
                                cbRecord.Enabled = true;
                            }
                        }
                        bActive = false;
                    }

                }
                catch (Exception th)
                {
                    MessageBox.Show(th.Message);
                }
            }

        }

        /// <summary>
        /// Seek to position
        /// </summary>
        private void ctbVid_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Only jumps of more than one second (1000 ms) count as a user seek. Smaller
                // changes come from the playback timer writing the bar, so they must not seek the
                // player back.
                if (Math.Abs(ctbVid.Value - nTrackPrevious) > 1000)
                {
                    // The bar holds milliseconds, so a drag to 12,750 ms seeks to 12.75 s.
                    _video.SetPosition(ctbVid.Value / 1000.0);
                    nudFrame.Value = nudFrame.Value = System.Convert.ToDecimal(_video.CurrentPublishedFrame);
                }
                // This is stored even when no seek happened, so the next comparison is against the
                // latest value and not the last seek.
                nTrackPrevious = ctbVid.Value;
            }
            catch
            { }
        }

        /// <summary>
        /// Video frame trackbar mouse down event
        /// </summary>
        private void ctbVid_MouseDown(object sender, MouseEventArgs e)
        {
            if (_video != null)
                trackLock = true;
        }

        /// <summary>
        /// Video frame trackbar mouse up event
        /// </summary>
        private void ctbVid_MouseUp(object sender, MouseEventArgs e)
        {
            if (_video != null)
                trackLock = false;
        }

        /// <summary>
        /// Captured video save notification event
        /// </summary>
        private void saveTimer_Tick(object sender, EventArgs e)
        {
            if (cbCaptureSave.BackColor != Color.White)
                cbCaptureSave.BackColor = Color.White;
            else
                cbCaptureSave.BackColor = cbCaptureExport.BackColor;
        }

        /// <summary>
        /// capture window repaint event
        /// </summary>
        private void pnlCapturePreview_Paint(object sender, PaintEventArgs e)
        {
            if (capture != null && capture.IsReady())
            {
                capture.RepaintVideo();
                overlay.Draw(e.Graphics, pnlCapturePreview.ClientRectangle, new Size(CaptureWidth(), CaptureHeight()));
            }
        }

        /// <summary>
        /// Load a video file into the player and show its details
        /// </summary>
        /// <param name="sVidPath">Path of the video file</param>
        /// <returns>True if the file could be played</returns>
        private bool InitVid(string sVidPath)
        {
            try
            {
                try
                {
                    _video.PlayFile(sVidPath);
                }
                catch (Exception th)
                {
                    MessageBox.Show(th.Message);
                    throw;
                }
                string sDuration = _video.Duration.Hours + ":" + _video.Duration.Minutes + ":" + _video.Duration.Seconds;
                tbVideoDetails.Text = "Duration(" + sDuration + ") FPS[" + _video.PublishedFrameRate + "] " + _video.FrameWidth.ToString() + "x" + _video.FrameHeight.ToString();
                sActiveVideo = sVidPath;
                // The counter is set before the Maximum is raised. The Maximum is still the
                // designer's large value or the previous file's, so a shorter old file can clamp
                // this value.
                nudFrame.Value = 1;
                nudFrame.Enabled = true;
                // Maximum is set to the whole frame count, one above the frame index where the
                // value handler starts clamping.
                nudFrame.Maximum = MaxFrames;
                // The trackbar works in milliseconds of the clip, so 90 seconds gives a maximum of
                // 90,000.
                ctbVid.Maximum = (int)_video.Duration.TotalMilliseconds;
                cbDeleteVideo.Enabled = true;
                cbExportVideo.Enabled = true;
                cbOpenVideo.Enabled = true;
                cbVidManage.Enabled = true;
                CapCapable(true);
                cbVideoPlay.Enabled = true;
                cbVideoPause.Enabled = true;
                cbVideoStop.Enabled = true;
                bActive = false;
                return true;
            }
            catch
            {
                sActiveVideo = null;
                if (File.Exists(sVidPath))
                {
                    tbVideoDetails.Text = "Unsupported File";
                    cbDeleteVideo.Enabled = true;
                    cbOpenVideo.Enabled = true;
                    cbVidManage.Enabled = true;
                }
                else
                {
                    tbVideoDetails.Text = "No AVI File";
                    cbDeleteVideo.Enabled = false;
                    cbOpenVideo.Enabled = true;
                    cbVidManage.Enabled = true;
                }
                CapCapable(false);
                cbVideoPlay.Enabled = false;
                cbVideoPause.Enabled = false;
                cbVideoStop.Enabled = false;
                nudFrame.Enabled = false;
                return false;
            }
        }

        /// <summary>
        /// Create the capture object on first use
        /// </summary>
        /// <returns>True if the capture device is ready</returns>
        private bool SetVideoFirst()
        {
            if (capture == null)
            {
                try
                {
                    // The capture object is created only the first time the Capture tab is
                    // entered. Later calls just query readiness.
                    capture = new VMR9Capture(pnlCapturePreview, base.Handle);
                    capture.CaptureComplete += new VMR9Capture.BitmapCaptureReady(capture_CaptureComplete);
                    capture.MediaRecording += new VMR9Capture.PlayerStateDelegate(capture_MediaRecording);
                    capture.Offline += new VMR9Capture.PlayerStateDelegate(capture_Offline);
                    capture.Stopping += new VMR9Capture.PlayerStateDelegate(capture_Stopping);
                    capture.Pausing += new VMR9Capture.PlayerStateDelegate(capture_Pausing);
                    capture.Ready += new VMR9Capture.PlayerStateDelegate(capture_Ready);
                    if (capture.IsReady())
                    {
                        cbRecord.Enabled = true;
                        lbStatus.ForeColor = Color.Black;
                        lbStatus.Text = "Ready";
                        CapCapable(true);
                    }
                    else
                    {
                        bActive = false;
                        captureTmr.Enabled = false;
                        cbRecord.Enabled = false;
                        CapCapable(false);
                        lbStatus.ForeColor = Color.DarkRed;
                        lbStatus.Text = "No Device";
                    }
                }
                catch (Exception th)
                {
                    cbRecord.Enabled = false;
                    lbStatus.ForeColor = Color.DarkRed;
                    lbStatus.Text = "No Device";
                    MessageBox.Show(th.Message);
                    return false;
                }
            }
            // This also runs on the first-use path, so readiness is checked again after the
            // success UI was set.
            return capture.IsReady();
        }

        /// <summary>
        /// Stop the capture
        /// </summary>
        private void Stop()
        {
            try
            {
                UpdateCaptureDisplay();
                capture.Stop();
            }
            catch (Exception th)
            {
                MessageBox.Show(th.Message + "\n\n" + th.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            bActive = false;
        }

        /// <summary>
        /// Show the current playback frame and position
        /// </summary>
        private void UpdateVideoDisplay()
        {
            if (_video != null && _video.Playing)
            {
                // Past the last frame, playback is stopped through the Stop button so the same
                // stop path runs as for a user click. The frame counter is then pinned to its
                // maximum.
                if (_video.CurrentPublishedFrame > nudFrame.Maximum)
                {
                    cbVideoStop.PerformClick();
                    nudFrame.Value = nudFrame.Maximum;
                    ctbVid.Value = 1;
                }
                else
                {
                    // While the user holds the trackbar, playback must not move the counter or the
                    // bar, or the thumb would jump away from the mouse. The time text is still
                    // refreshed.
                    if (!trackLock)
                    {
                        nudFrame.Value = System.Convert.ToDecimal(_video.CurrentPublishedFrame);
                        ctbVid.Value = (int)_video.Position.TotalMilliseconds;
                    }
                    tbDuration.Text = _video.Position.Hours + ":" + _video.Position.Minutes + ":" + _video.Position.Seconds;
                }
            }
        }

        /// <summary>
        /// Show the recording duration and a blinking status
        /// </summary>
        private void UpdateCaptureDisplay()
        {
            // The status blinks on a 16-tick cycle: shown for ticks 0 to 9 and blank for ticks 10
            // to 15. At the 100 ms capture timer that is one second on and 0.6 seconds off.
            if (nBlinkCount == 16)
                nBlinkCount = 0;
            if (!capture.Paused)
            {
                txtDuration.Text = capture.Position.Hours + ":" + capture.Position.Minutes + ":" + capture.Position.Seconds;
                if (nBlinkCount < 10)
                {
                    lbStatus.ForeColor = Color.Red;
                    lbStatus.Text = "Recording";
                }
                else
                    lbStatus.Text = "";
            }
            else if (nBlinkCount < 10)
            {
                lbStatus.ForeColor = Color.Blue;
                lbStatus.Text = "Paused";
            }
            else
                lbStatus.Text = "";
            nBlinkCount++;
        }

        /// <summary>
        /// Recreate the capture object
        /// </summary>
        /// <returns>True if the capture object was created</returns>
        public bool RestartCapture()
        {
            // The old object is disposed before a new one is built on the same preview panel, so
            // two capture graphs never draw into it.
            if (capture != null)
            {
                capture.Dispose();
                capture = null;
                bActive = false;
            }
            try
            {
                tbDuration.Text = "";
                capture = new VMR9Capture(pnlCapturePreview, base.Handle);
                capture.CaptureComplete += new VMR9Capture.BitmapCaptureReady(capture_CaptureComplete);
                capture.MediaRecording += new VMR9Capture.PlayerStateDelegate(capture_MediaRecording);
                capture.Offline += new VMR9Capture.PlayerStateDelegate(capture_Offline);
                capture.Stopping += new VMR9Capture.PlayerStateDelegate(capture_Stopping);
                capture.Pausing += new VMR9Capture.PlayerStateDelegate(capture_Pausing);
                capture.Ready += new VMR9Capture.PlayerStateDelegate(capture_Ready);
                if (capture.IsReady())
                {
                    cbRecord.Enabled = true;
                    lbStatus.ForeColor = Color.Black;
                    lbStatus.Text = "Ready";
                    // Capability is only reported while the Capture tab is shown. In the failure
                    // branch below it is reported regardless of the tab.
                    if (tabVidContext.SelectedIndex == 1)
                        CapCapable(true);
                }
                else
                {
                    bActive = false;
                    captureTmr.Enabled = false;
                    cbRecord.Enabled = false;
                    if (tabVidContext.SelectedIndex == 1)
                        CapCapable(false);
                }
            }
            catch (Exception th)
            {
                cbRecord.Enabled = false;
                lbStatus.ForeColor = Color.DarkRed;
                lbStatus.Text = "No Device";
                CapCapable(false);
                MessageBox.Show(th.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Video window type of even fired when the current video is asked to be cleared or stopped
        /// </summary>
        /// <param name="start">Start position in milliseconds to stop video</param>
        /// <param name="end">End position in milliseconds to stop video</param>
        public bool ChangeVid(string sVideoPath, long start, long end)
        {
            return InitVid(sVideoPath);
        }

        /// <summary>
        /// Virtual video window delete video
        /// </summary>
        public bool VideoDelete()
        {
            try
            {
                // The player releases the file before the delete, because DirectShow keeps the
                // open file locked.
                if (_video != null)
                    _video.ReleaseFile();
                nudFrame.Enabled = false;
                bActive = false;
                try
                {
                    // A failed delete is ignored, and the control still resets to the no-file
                    // state.
                    File.Delete(sActiveVideo);
                }
                catch { }
                sActiveVideo = "";
                cbDeleteVideo.Enabled = false;
                cbExportVideo.Enabled = false;
                cbVideoPlay.Enabled = false;
                cbVideoStop.Enabled = false;
                cbVideoPause.Enabled = false;
                tbVideoDetails.Text = "No Avi File";
                CapCapable(false);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Release the current video
        /// </summary>
        public bool VideoRelease()
        {
            try
            {
                if (_video != null)
                    _video.ReleaseFile();
                nudFrame.Enabled = false;
                bActive = false;
                sActiveVideo = "";
                cbDeleteVideo.Enabled = false;
                cbExportVideo.Enabled = false;
                cbVideoPlay.Enabled = false;
                cbVideoStop.Enabled = false;
                cbVideoPause.Enabled = false;
                tbVideoDetails.Text = "No Avi File";
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Video window type of event to set media related controls enable state
        /// </summary>
        public void VideoControlsReady(bool enabled)
        {
            cbOpenVideo.Enabled = enabled;
            cbVidManage.Enabled = enabled;
        }

        /// <summary>
        /// Virtual video capture window type of request to capture a single bitmap for image capture
        /// </summary>
        public void CaptureImage(int nFrame, ref int nCapFrame)
        {
            // A frame is grabbed from the source of the visible tab. The result arrives later
            // through CaptureComplete, not through the parameters.
            if (tabVidContext.SelectedIndex == 0)
                _video.CaptureFrame();
            else
                capture.CaptureFrame();
        }

        #region Host interface

        /// <summary>
        /// Overlay text and logos drawn on the live picture and on the frames grabbed from it
        /// </summary>
        private VideoOverlayHelper overlay = new VideoOverlayHelper();

        /// <summary>
        /// True while a recording is paused, so that the next MediaRecording is a resume
        /// </summary>
        private bool bRecordPaused = false;

        public event Detach DetachVideo;
        public event SomeFunctionDelegate VideoPathChanged;
        public event SomeFunctionDelegate LogUpdate;
        public event RecordingStart RecordStart;
        public event RecordingPause RecordPause;
        public event RecordingStop RecordStop;
        public event RecordContinue RecordContinue;

        /// <summary>
        /// True while playing, recording, or holding a recording not yet saved or discarded
        /// </summary>
        public bool Active
        {
            get { return bActive; }
            set { bActive = value; }
        }

        /// <summary>
        /// 0 is the video tab, 1 the capture tab
        /// </summary>
        public int ActiveTab
        {
            get { return tabVidContext.SelectedIndex; }
            set { tabVidContext.SelectedIndex = value; }
        }

        /// <summary>
        /// Whether the buttons that take the video to the enlarged window or the touch screen can be used
        /// </summary>
        public bool DetachEnabled
        {
            get { return cbDetach.Enabled; }
            set { cbDetach.Enabled = value; cbTouch.Enabled = value; }
        }

        public bool IsRausch { get; set; }

        /// <summary>
        /// The folder recordings are made in
        /// </summary>
        public string VideoSavePath { get; set; } = Application.StartupPath;

        private void cbDetach_Click(object sender, EventArgs e)
        {
            if (DetachVideo != null)
                DetachVideo(false);
        }

        private void cbTouch_Click(object sender, EventArgs e)
        {
            if (DetachVideo != null)
                DetachVideo(true);
        }

        private void Log(string message)
        {
            if (LogUpdate != null)
                LogUpdate(message);
        }

        private void OnRecord(Delegate recordEvent, string message)
        {
            Log(message);
            if (recordEvent != null)
                recordEvent.DynamicInvoke();
        }

        /// <summary>
        /// True if a frame can be grabbed from the visible tab
        /// </summary>
        public bool CanCapture()
        {
            if (tabVidContext.SelectedIndex == 0)
                return _video != null && _video.Duration.TotalSeconds > 0;
            return capture != null && capture.IsReady();
        }

        /// <summary>
        /// Width of the captured picture; the preview's before the first recording tells it
        /// </summary>
        public int CaptureWidth()
        {
            return capture != null && capture.FrameWidth > 0 ? capture.FrameWidth : pnlCapturePreview.Width;
        }

        public int CaptureHeight()
        {
            return capture != null && capture.FrameHeight > 0 ? capture.FrameHeight : pnlCapturePreview.Height;
        }

        /// <summary>
        /// The position of the visible tab: in the video, or in the recording. "h:mm:ss"
        /// </summary>
        public string GetMediaPosition()
        {
            TimeSpan t = TimeSpan.Zero;
            if (tabVidContext.SelectedIndex == 0 && _video != null)
                t = _video.Position;
            else if (tabVidContext.SelectedIndex == 1 && capture != null)
                t = capture.Position;
            return string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }

        /// <summary>
        /// Pause playback, and with recording true a running recording as well
        /// </summary>
        public void Pause(bool recording)
        {
            if (_video != null && _video.Playing)
                cbVideoPause_Click(this, EventArgs.Empty);
            if (recording && capture != null && capture.Recording && !capture.Paused)
                cbPause_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Let go of the capture device; entering the capture tab or RestartCapture takes it again
        /// </summary>
        public void CaptureRelease()
        {
            if (capture != null)
            {
                capture.Dispose();
                capture = null;
            }
            captureTmr.Enabled = false;
            cbRecord.Enabled = false;
            lbStatus.ForeColor = Color.DarkRed;
            lbStatus.Text = "No Device";
            pnlCapturePreview.Invalidate();
        }

        /// <summary>
        /// Rebuild a capture that is not ready or was released, and show the preview again
        /// </summary>
        public void RefreshCapture()
        {
            if (capture == null || !capture.IsReady())
                RestartCapture();
            pnlCapturePreview.Invalidate();
        }

        /// <summary>
        /// This control plays through DirectShow only; it holds no VLC player to release.
        /// </summary>
        public void VlcRelease()
        {
        }

        /// <summary>
        /// Remember that the LAV decoders are to be preferred for playback
        /// </summary>
        public void SetLavPrefered()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\velteDor"))
                key.SetValue("LavPrefered", 1);
        }

        public bool IsLavPrefered()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\velteDor"))
                return key != null && Convert.ToInt32(key.GetValue("LavPrefered", 0)) == 1;
        }

        /// <summary>
        /// A description of the capture preview: device, compressor, picture and recording state
        /// </summary>
        public string DescribeCapturePreview()
        {
            if (capture == null)
                return Environment.NewLine + "No capture graph." + Environment.NewLine;
            return string.Format("{0}Device: {1}{0}Compressor: {2}{0}Ready: {3}{0}Picture: {4}x{5}{0}Recording: {6}{7}{0}Position: {8}{0}Frames captured: {9}, dropped: {10}{0}",
                Environment.NewLine, capture.DeviceName, capture.CompressorName, capture.IsReady(), CaptureWidth(), CaptureHeight(),
                capture.Recording, capture.Paused ? " (paused)" : "", capture.Position, capture.CapturedVideoFrames, capture.DroppedVideoFrames);
        }

        public void OverlayText(int slot, string text, VideoOverlayHelper.Alignment alignment, VideoOverlayHelper.FontStyle style, int fontSize, Color? colour, int x, int y, string fontName, bool border)
        {
            overlay.SetText(slot, text, alignment, style, fontSize, colour, x, y, fontName, border);
            pnlCapturePreview.Invalidate();
        }

        public void HideText(int slot)
        {
            overlay.HideText(slot);
            pnlCapturePreview.Invalidate();
        }

        public void OverlayImage(int slot, string file, int x, int y, int alpha, Size size)
        {
            overlay.SetImage(slot, file, x, y, alpha, size);
            pnlCapturePreview.Invalidate();
        }

        public void HideImage(int slot)
        {
            overlay.HideImage(slot);
            pnlCapturePreview.Invalidate();
        }

        #endregion
    }
}
