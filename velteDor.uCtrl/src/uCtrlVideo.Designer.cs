namespace velteDor.uCtrl
{
    partial class UCtrlVideo
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            try
            {
                capture.Dispose();
            }
            catch { }
            try
            {
                _video.Dispose();
            }
            catch { }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UCtrlVideo));
            this.tabVidContext = new System.Windows.Forms.TabControl();
            this.tabVideo = new System.Windows.Forms.TabPage();
            this.cbVidManage = new System.Windows.Forms.Button();
            this.tbVideoDetails = new System.Windows.Forms.TextBox();
            this.nudFrame = new System.Windows.Forms.NumericUpDown();
            this.cbVideoPause = new System.Windows.Forms.Button();
            this.pnlVideo = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.tbDuration = new System.Windows.Forms.TextBox();
            this.cbDeleteVideo = new System.Windows.Forms.Button();
            this.cbExportVideo = new System.Windows.Forms.Button();
            this.cbOpenVideo = new System.Windows.Forms.Button();
            this.cbVideoPlay = new System.Windows.Forms.Button();
            this.cbVideoStop = new System.Windows.Forms.Button();
            this.ctbVid = new GradientControls.ColorTrackBar();
            this.tabCapture = new System.Windows.Forms.TabPage();
            this.lbStatus = new System.Windows.Forms.Label();
            this.gbCurrentRecording = new System.Windows.Forms.GroupBox();
            this.cbCaptureExport = new System.Windows.Forms.Button();
            this.cbCaptureSave = new System.Windows.Forms.Button();
            this.cbDiscardCapture = new System.Windows.Forms.Button();
            this.cbPause = new System.Windows.Forms.Button();
            this.cbRecord = new System.Windows.Forms.Button();
            this.pnlCapturePreview = new System.Windows.Forms.Panel();
            this.captureMenu = new System.Windows.Forms.ContextMenu();
            this.mnuItemSettings = new System.Windows.Forms.MenuItem();
            this.mnuRefresh = new System.Windows.Forms.MenuItem();
            this.txtDuration = new System.Windows.Forms.TextBox();
            this.saveTimer = new System.Windows.Forms.Timer(this.components);
            this.cbDetach = new System.Windows.Forms.Button();
            this.cbTouch = new System.Windows.Forms.Button();
            this.tabVidContext.SuspendLayout();
            this.tabVideo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrame)).BeginInit();
            this.tabCapture.SuspendLayout();
            this.gbCurrentRecording.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabVidContext
            // 
            this.tabVidContext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabVidContext.Controls.Add(this.tabVideo);
            this.tabVidContext.Controls.Add(this.tabCapture);
            this.tabVidContext.Location = new System.Drawing.Point(8, 8);
            this.tabVidContext.Name = "tabVidContext";
            this.tabVidContext.SelectedIndex = 0;
            this.tabVidContext.Size = new System.Drawing.Size(344, 360);
            this.tabVidContext.TabIndex = 0;
            this.tabVidContext.SelectedIndexChanged += new System.EventHandler(this.tabVidContext_SelectedIndexChanged);
            // 
            // tabVideo
            // 
            this.tabVideo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabVideo.Controls.Add(this.cbVidManage);
            this.tabVideo.Controls.Add(this.tbVideoDetails);
            this.tabVideo.Controls.Add(this.nudFrame);
            this.tabVideo.Controls.Add(this.cbVideoPause);
            this.tabVideo.Controls.Add(this.pnlVideo);
            this.tabVideo.Controls.Add(this.label1);
            this.tabVideo.Controls.Add(this.tbDuration);
            this.tabVideo.Controls.Add(this.cbDeleteVideo);
            this.tabVideo.Controls.Add(this.cbExportVideo);
            this.tabVideo.Controls.Add(this.cbOpenVideo);
            this.tabVideo.Controls.Add(this.cbVideoPlay);
            this.tabVideo.Controls.Add(this.cbVideoStop);
            this.tabVideo.Controls.Add(this.ctbVid);
            this.tabVideo.Location = new System.Drawing.Point(4, 25);
            this.tabVideo.Name = "tabVideo";
            this.tabVideo.Size = new System.Drawing.Size(336, 331);
            this.tabVideo.TabIndex = 0;
            this.tabVideo.Text = "Video";
            // 
            // cbVidManage
            // 
            this.cbVidManage.Image = ((System.Drawing.Image)(resources.GetObject("cbVidManage.Image")));
            this.cbVidManage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbVidManage.Location = new System.Drawing.Point(8, 304);
            this.cbVidManage.Name = "cbVidManage";
            this.cbVidManage.TabIndex = 1;
            this.cbVidManage.Text = "&Manage";
            this.cbVidManage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbVidManage.Click += new System.EventHandler(this.cbVidCopy_Click);
            // 
            // tbVideoDetails
            // 
            this.tbVideoDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVideoDetails.Font = new System.Drawing.Font("Lucida Console", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.tbVideoDetails.Location = new System.Drawing.Point(8, 286);
            this.tbVideoDetails.Name = "tbVideoDetails";
            this.tbVideoDetails.ReadOnly = true;
            this.tbVideoDetails.Size = new System.Drawing.Size(320, 16);
            this.tbVideoDetails.TabIndex = 26;
            this.tbVideoDetails.TabStop = false;
            this.tbVideoDetails.Text = "";
            // 
            // nudFrame
            // 
            this.nudFrame.AllowDrop = true;
            this.nudFrame.Enabled = false;
            this.nudFrame.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.nudFrame.Location = new System.Drawing.Point(128, 248);
            this.nudFrame.Maximum = new decimal(new int[] {
            -727379969,
            232,
            0,
            0});
            this.nudFrame.Name = "nudFrame";
            this.nudFrame.TabIndex = 7;
            this.nudFrame.ThousandsSeparator = true;
            this.nudFrame.ValueChanged += new System.EventHandler(this.nudFrame_ValueChanged);
            // 
            // cbVideoPause
            // 
            this.cbVideoPause.Image = ((System.Drawing.Image)(resources.GetObject("cbVideoPause.Image")));
            this.cbVideoPause.Location = new System.Drawing.Point(27, 248);
            this.cbVideoPause.Name = "cbVideoPause";
            this.cbVideoPause.Size = new System.Drawing.Size(18, 18);
            this.cbVideoPause.TabIndex = 5;
            this.cbVideoPause.Click += new System.EventHandler(this.cbVideoPause_Click);
            // 
            // pnlVideo
            // 
            this.pnlVideo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.pnlVideo.Location = new System.Drawing.Point(8, 8);
            this.pnlVideo.Name = "pnlVideo";
            this.pnlVideo.Size = new System.Drawing.Size(320, 240);
            this.pnlVideo.TabIndex = 21;
            this.pnlVideo.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlVideo_Paint);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(88, 248);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 20;
            this.label1.Text = "Frame";
            // 
            // tbDuration
            // 
            this.tbDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDuration.Location = new System.Drawing.Point(264, 248);
            this.tbDuration.Name = "tbDuration";
            this.tbDuration.ReadOnly = true;
            this.tbDuration.Size = new System.Drawing.Size(64, 20);
            this.tbDuration.TabIndex = 18;
            this.tbDuration.TabStop = false;
            this.tbDuration.Text = "";
            // 
            // cbDeleteVideo
            // 
            this.cbDeleteVideo.Enabled = false;
            this.cbDeleteVideo.Image = ((System.Drawing.Image)(resources.GetObject("cbDeleteVideo.Image")));
            this.cbDeleteVideo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbDeleteVideo.Location = new System.Drawing.Point(248, 304);
            this.cbDeleteVideo.Name = "cbDeleteVideo";
            this.cbDeleteVideo.TabIndex = 4;
            this.cbDeleteVideo.Text = "&Delete";
            this.cbDeleteVideo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbDeleteVideo.Click += new System.EventHandler(this.cbDeleteVideo_Click);
            // 
            // cbExportVideo
            // 
            this.cbExportVideo.Enabled = false;
            this.cbExportVideo.Image = ((System.Drawing.Image)(resources.GetObject("cbExportVideo.Image")));
            this.cbExportVideo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbExportVideo.Location = new System.Drawing.Point(168, 304);
            this.cbExportVideo.Name = "cbExportVideo";
            this.cbExportVideo.TabIndex = 3;
            this.cbExportVideo.Text = "&Export";
            this.cbExportVideo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbExportVideo.Click += new System.EventHandler(this.cbExportVideo_Click);
            // 
            // cbOpenVideo
            // 
            this.cbOpenVideo.Image = ((System.Drawing.Image)(resources.GetObject("cbOpenVideo.Image")));
            this.cbOpenVideo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbOpenVideo.Location = new System.Drawing.Point(88, 304);
            this.cbOpenVideo.Name = "cbOpenVideo";
            this.cbOpenVideo.TabIndex = 2;
            this.cbOpenVideo.Text = "&Open";
            this.cbOpenVideo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbOpenVideo.Click += new System.EventHandler(this.cbOpenVideo_Click);
            // 
            // cbVideoPlay
            // 
            this.cbVideoPlay.Image = ((System.Drawing.Image)(resources.GetObject("cbVideoPlay.Image")));
            this.cbVideoPlay.Location = new System.Drawing.Point(8, 248);
            this.cbVideoPlay.Name = "cbVideoPlay";
            this.cbVideoPlay.Size = new System.Drawing.Size(18, 18);
            this.cbVideoPlay.TabIndex = 4;
            this.cbVideoPlay.Click += new System.EventHandler(this.cbVideoPlay_Click);
            // 
            // cbVideoStop
            // 
            this.cbVideoStop.Image = ((System.Drawing.Image)(resources.GetObject("cbVideoStop.Image")));
            this.cbVideoStop.Location = new System.Drawing.Point(44, 248);
            this.cbVideoStop.Name = "cbVideoStop";
            this.cbVideoStop.Size = new System.Drawing.Size(18, 18);
            this.cbVideoStop.TabIndex = 6;
            this.cbVideoStop.Click += new System.EventHandler(this.cbVideoStop_Click);
            // 
            // ctbVid
            // 
            this.ctbVid.BarBorderColor = System.Drawing.Color.Black;
            this.ctbVid.BarColor = System.Drawing.Color.White;
            this.ctbVid.BarOrientation = GradientControls.Orientations.Horziontal;
            this.ctbVid.ControlCornerStyle = GradientControls.CornerStyles.Round;
            this.ctbVid.Location = new System.Drawing.Point(8, 272);
            this.ctbVid.Maximum = 100;
            this.ctbVid.MaximumValueSide = GradientControls.Poles.RightBottom;
            this.ctbVid.Minimum = 0;
            this.ctbVid.Name = "ctbVid";
            this.ctbVid.Size = new System.Drawing.Size(320, 8);
            this.ctbVid.TabIndex = 0;
            this.ctbVid.TrackerBorderColor = System.Drawing.Color.Black;
            this.ctbVid.TrackerColor = System.Drawing.Color.Red;
            this.ctbVid.TrackerSize = 25;
            this.ctbVid.Value = 0;
            this.ctbVid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctbVid_MouseUp);
            this.ctbVid.ValueChanged += new GradientControls.ColorTrackBar.ValueChangedEventHandler(this.ctbVid_ValueChanged);
            this.ctbVid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ctbVid_MouseDown);
            // 
            // tabCapture
            // 
            this.tabCapture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabCapture.Controls.Add(this.lbStatus);
            this.tabCapture.Controls.Add(this.gbCurrentRecording);
            this.tabCapture.Controls.Add(this.cbPause);
            this.tabCapture.Controls.Add(this.cbRecord);
            this.tabCapture.Controls.Add(this.pnlCapturePreview);
            this.tabCapture.Controls.Add(this.txtDuration);
            this.tabCapture.Location = new System.Drawing.Point(4, 25);
            this.tabCapture.Name = "tabCapture";
            this.tabCapture.Size = new System.Drawing.Size(336, 331);
            this.tabCapture.TabIndex = 1;
            this.tabCapture.Text = "Capture";
            // 
            // lbStatus
            // 
            this.lbStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbStatus.Location = new System.Drawing.Point(182, 259);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(72, 16);
            this.lbStatus.TabIndex = 19;
            this.lbStatus.Text = "Ready";
            // 
            // gbCurrentRecording
            // 
            this.gbCurrentRecording.Controls.Add(this.cbCaptureExport);
            this.gbCurrentRecording.Controls.Add(this.cbCaptureSave);
            this.gbCurrentRecording.Controls.Add(this.cbDiscardCapture);
            this.gbCurrentRecording.Enabled = false;
            this.gbCurrentRecording.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gbCurrentRecording.Location = new System.Drawing.Point(8, 288);
            this.gbCurrentRecording.Name = "gbCurrentRecording";
            this.gbCurrentRecording.Size = new System.Drawing.Size(320, 40);
            this.gbCurrentRecording.TabIndex = 18;
            this.gbCurrentRecording.TabStop = false;
            this.gbCurrentRecording.Text = "Current Recording";
            // 
            // cbCaptureExport
            // 
            this.cbCaptureExport.Image = ((System.Drawing.Image)(resources.GetObject("cbCaptureExport.Image")));
            this.cbCaptureExport.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbCaptureExport.Location = new System.Drawing.Point(240, 12);
            this.cbCaptureExport.Name = "cbCaptureExport";
            this.cbCaptureExport.TabIndex = 5;
            this.cbCaptureExport.Text = "&Export";
            this.cbCaptureExport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbCaptureExport.Click += new System.EventHandler(this.cbCaptureExport_Click);
            // 
            // cbCaptureSave
            // 
            this.cbCaptureSave.Image = ((System.Drawing.Image)(resources.GetObject("cbCaptureSave.Image")));
            this.cbCaptureSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbCaptureSave.Location = new System.Drawing.Point(8, 12);
            this.cbCaptureSave.Name = "cbCaptureSave";
            this.cbCaptureSave.Size = new System.Drawing.Size(144, 23);
            this.cbCaptureSave.TabIndex = 3;
            this.cbCaptureSave.Text = "&Save To Active Header";
            this.cbCaptureSave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbCaptureSave.Click += new System.EventHandler(this.cbCaptureSave_Click);
            // 
            // cbDiscardCapture
            // 
            this.cbDiscardCapture.Image = ((System.Drawing.Image)(resources.GetObject("cbDiscardCapture.Image")));
            this.cbDiscardCapture.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbDiscardCapture.Location = new System.Drawing.Point(160, 12);
            this.cbDiscardCapture.Name = "cbDiscardCapture";
            this.cbDiscardCapture.TabIndex = 4;
            this.cbDiscardCapture.Text = "&Discard";
            this.cbDiscardCapture.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbDiscardCapture.Click += new System.EventHandler(this.cbDiscardCapture_Click);
            // 
            // cbPause
            // 
            this.cbPause.Enabled = false;
            this.cbPause.Image = ((System.Drawing.Image)(resources.GetObject("cbPause.Image")));
            this.cbPause.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbPause.Location = new System.Drawing.Point(96, 256);
            this.cbPause.Name = "cbPause";
            this.cbPause.TabIndex = 2;
            this.cbPause.Text = "Pause";
            this.cbPause.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbPause.Click += new System.EventHandler(this.cbPause_Click);
            // 
            // cbRecord
            // 
            this.cbRecord.Enabled = false;
            this.cbRecord.Image = ((System.Drawing.Image)(resources.GetObject("cbRecord.Image")));
            this.cbRecord.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRecord.Location = new System.Drawing.Point(8, 256);
            this.cbRecord.Name = "cbRecord";
            this.cbRecord.TabIndex = 1;
            this.cbRecord.Text = "Record";
            this.cbRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbRecord.Click += new System.EventHandler(this.cbRecord_Click);
            // 
            // pnlCapturePreview
            // 
            this.pnlCapturePreview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.pnlCapturePreview.ContextMenu = this.captureMenu;
            this.pnlCapturePreview.Location = new System.Drawing.Point(8, 8);
            this.pnlCapturePreview.Name = "pnlCapturePreview";
            this.pnlCapturePreview.Size = new System.Drawing.Size(320, 240);
            this.pnlCapturePreview.TabIndex = 0;
            this.pnlCapturePreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCapturePreview_Paint);
            // 
            // captureMenu
            // 
            this.captureMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuItemSettings,
            this.mnuRefresh});
            // 
            // mnuItemSettings
            // 
            this.mnuItemSettings.Index = 0;
            this.mnuItemSettings.Text = "Settings";
            this.mnuItemSettings.Click += new System.EventHandler(this.mnuItemSettings_Click);
            // 
            // mnuRefresh
            // 
            this.mnuRefresh.Index = 1;
            this.mnuRefresh.Text = "Refresh";
            this.mnuRefresh.Click += new System.EventHandler(this.mnuRefresh_Click);
            // 
            // txtDuration
            // 
            this.txtDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDuration.Location = new System.Drawing.Point(264, 256);
            this.txtDuration.Name = "txtDuration";
            this.txtDuration.ReadOnly = true;
            this.txtDuration.Size = new System.Drawing.Size(64, 20);
            this.txtDuration.TabIndex = 17;
            this.txtDuration.TabStop = false;
            this.txtDuration.Text = "";
            // 
            // saveTimer
            // 
            this.saveTimer.Interval = 1000;
            this.saveTimer.Tick += new System.EventHandler(this.saveTimer_Tick);
            // 
            // cbDetach
            // 
            this.cbDetach.Location = new System.Drawing.Point(190, 8);
            this.cbDetach.Name = "cbDetach";
            this.cbDetach.TabIndex = 1;
            this.cbDetach.Text = "En&large";
            this.cbDetach.Click += new System.EventHandler(this.cbDetach_Click);
            // 
            // cbTouch
            // 
            this.cbTouch.Location = new System.Drawing.Point(270, 8);
            this.cbTouch.Name = "cbTouch";
            this.cbTouch.TabIndex = 2;
            this.cbTouch.Text = "&Touch";
            this.cbTouch.Click += new System.EventHandler(this.cbTouch_Click);
            // 
            // uCtrlVideo
            // 
            this.Controls.Add(this.cbDetach);
            this.Controls.Add(this.cbTouch);
            this.Controls.Add(this.tabVidContext);
            this.Name = "uCtrlVideo";
            this.Size = new System.Drawing.Size(360, 380);
            this.EnabledChanged += new System.EventHandler(this.uCtrlVideo_EnabledChanged);
            this.tabVidContext.ResumeLayout(false);
            this.tabVideo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudFrame)).EndInit();
            this.tabCapture.ResumeLayout(false);
            this.gbCurrentRecording.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabVidContext;
        private System.Windows.Forms.TabPage tabVideo;
        private System.Windows.Forms.TabPage tabCapture;
        private System.Windows.Forms.Panel pnlCapturePreview;
        private System.Windows.Forms.Button cbOpenVideo;
        private System.Windows.Forms.Button cbExportVideo;
        private System.Windows.Forms.Button cbDeleteVideo;
        private System.Windows.Forms.Button cbRecord;
        private System.Windows.Forms.Button cbPause;
        private System.Windows.Forms.Button cbDiscardCapture;
        private System.Windows.Forms.TextBox txtDuration;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlVideo;
        private System.Windows.Forms.Button cbVideoPlay;
        private System.Windows.Forms.Button cbVideoPause;
        private System.Windows.Forms.Button cbVideoStop;
        private System.Windows.Forms.NumericUpDown nudFrame;
        private System.Windows.Forms.TextBox tbDuration;
        private System.Windows.Forms.TextBox tbVideoDetails;
        private System.Windows.Forms.Button cbCaptureSave;
        private System.Windows.Forms.GroupBox gbCurrentRecording;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button cbVidManage;
        private System.Windows.Forms.Button cbCaptureExport;
        private GradientControls.ColorTrackBar ctbVid;
        private System.Windows.Forms.ContextMenu captureMenu;
        private System.Windows.Forms.MenuItem mnuItemSettings;
        private System.Windows.Forms.MenuItem mnuRefresh;
        private System.Windows.Forms.Timer saveTimer;
        private System.Windows.Forms.Button cbDetach;
        private System.Windows.Forms.Button cbTouch;
    }
}
