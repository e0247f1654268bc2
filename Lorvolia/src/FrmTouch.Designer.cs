namespace Lorvolia
{
	partial class FrmTouch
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
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTouch));
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbOverlay = new System.Windows.Forms.Button();
            this.butExitTouch = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.butEditProject = new System.Windows.Forms.Button();
            this.butNewObservation = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.butNewHeader = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.pnlVideo = new System.Windows.Forms.Panel();
            this.pnlObservations = new System.Windows.Forms.Panel();
            this.pnlHeaders = new System.Windows.Forms.Panel();
            this.pnlObsImage = new System.Windows.Forms.Panel();
            this.pbObs = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.butDelete = new System.Windows.Forms.Button();
            this.lblCaptureInfo = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butEdit = new System.Windows.Forms.Button();
            this.butReport = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.pnlObsImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbObs)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.butReport);
            this.panel1.Controls.Add(this.cbOverlay);
            this.panel1.Controls.Add(this.butExitTouch);
            this.panel1.Controls.Add(this.button9);
            this.panel1.Controls.Add(this.butEditProject);
            this.panel1.Controls.Add(this.butNewObservation);
            this.panel1.Controls.Add(this.button8);
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.butNewHeader);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(183, 640);
            this.panel1.TabIndex = 0;
            // 
            // cbOverlay
            // 
            this.cbOverlay.Location = new System.Drawing.Point(12, 538);
            this.cbOverlay.Name = "cbOverlay";
            this.cbOverlay.Size = new System.Drawing.Size(142, 43);
            this.cbOverlay.TabIndex = 12;
            this.cbOverlay.Text = "Overlay";
            this.cbOverlay.UseVisualStyleBackColor = true;
            this.cbOverlay.Click += new System.EventHandler(this.cbOverlay_Click);
            // 
            // butExitTouch
            // 
            this.butExitTouch.Location = new System.Drawing.Point(12, 587);
            this.butExitTouch.Name = "butExitTouch";
            this.butExitTouch.Size = new System.Drawing.Size(142, 43);
            this.butExitTouch.TabIndex = 11;
            this.butExitTouch.Text = "Exit Touch";
            this.butExitTouch.UseVisualStyleBackColor = true;
            this.butExitTouch.Click += new System.EventHandler(this.butExitTouch_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(12, 9);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(142, 43);
            this.button9.TabIndex = 10;
            this.button9.Text = "Edit Contractor";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // butEditProject
            // 
            this.butEditProject.Location = new System.Drawing.Point(12, 147);
            this.butEditProject.Name = "butEditProject";
            this.butEditProject.Size = new System.Drawing.Size(142, 43);
            this.butEditProject.TabIndex = 9;
            this.butEditProject.Text = "Edit Project";
            this.butEditProject.UseVisualStyleBackColor = true;
            this.butEditProject.Click += new System.EventHandler(this.butEditProject_Click);
            // 
            // butNewObservation
            // 
            this.butNewObservation.BackColor = System.Drawing.Color.PaleGreen;
            this.butNewObservation.Location = new System.Drawing.Point(12, 423);
            this.butNewObservation.Name = "butNewObservation";
            this.butNewObservation.Size = new System.Drawing.Size(142, 43);
            this.butNewObservation.TabIndex = 8;
            this.butNewObservation.Text = "New Observation";
            this.butNewObservation.UseVisualStyleBackColor = false;
            this.butNewObservation.Click += new System.EventHandler(this.butNewObservation_Click);
            // 
            // button8
            // 
            this.button8.BackColor = System.Drawing.Color.PaleGreen;
            this.button8.Location = new System.Drawing.Point(12, 377);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(142, 43);
            this.button8.TabIndex = 7;
            this.button8.Text = "Capture Observation";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button7.Location = new System.Drawing.Point(12, 193);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(142, 43);
            this.button7.TabIndex = 6;
            this.button7.Text = "View Video";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(12, 55);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(142, 43);
            this.button6.TabIndex = 5;
            this.button6.Text = "Open Project";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.PaleGreen;
            this.button4.Location = new System.Drawing.Point(12, 331);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(142, 43);
            this.button4.TabIndex = 3;
            this.button4.Text = "View Observations";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.button3.Location = new System.Drawing.Point(12, 239);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(142, 43);
            this.button3.TabIndex = 2;
            this.button3.Text = "View Sections";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // butNewHeader
            // 
            this.butNewHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.butNewHeader.Location = new System.Drawing.Point(12, 285);
            this.butNewHeader.Name = "butNewHeader";
            this.butNewHeader.Size = new System.Drawing.Size(142, 43);
            this.butNewHeader.TabIndex = 1;
            this.butNewHeader.Text = "New Section";
            this.butNewHeader.UseVisualStyleBackColor = false;
            this.butNewHeader.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 101);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(142, 43);
            this.button1.TabIndex = 0;
            this.button1.Text = "New Project";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pnlVideo
            // 
            this.pnlVideo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlVideo.Location = new System.Drawing.Point(189, 12);
            this.pnlVideo.Name = "pnlVideo";
            this.pnlVideo.Size = new System.Drawing.Size(921, 570);
            this.pnlVideo.TabIndex = 1;
            // 
            // pnlObservations
            // 
            this.pnlObservations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlObservations.Location = new System.Drawing.Point(189, 9);
            this.pnlObservations.Name = "pnlObservations";
            this.pnlObservations.Size = new System.Drawing.Size(921, 570);
            this.pnlObservations.TabIndex = 2;
            this.pnlObservations.Visible = false;
            // 
            // pnlHeaders
            // 
            this.pnlHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlHeaders.Location = new System.Drawing.Point(189, 15);
            this.pnlHeaders.Name = "pnlHeaders";
            this.pnlHeaders.Size = new System.Drawing.Size(921, 570);
            this.pnlHeaders.TabIndex = 3;
            this.pnlHeaders.Visible = false;
            // 
            // pnlObsImage
            // 
            this.pnlObsImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlObsImage.Controls.Add(this.pbObs);
            this.pnlObsImage.Location = new System.Drawing.Point(185, 11);
            this.pnlObsImage.Name = "pnlObsImage";
            this.pnlObsImage.Size = new System.Drawing.Size(921, 570);
            this.pnlObsImage.TabIndex = 4;
            this.pnlObsImage.Visible = false;
            // 
            // pbObs
            // 
            this.pbObs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbObs.Location = new System.Drawing.Point(0, 0);
            this.pbObs.Name = "pbObs";
            this.pbObs.Size = new System.Drawing.Size(921, 570);
            this.pbObs.TabIndex = 0;
            this.pbObs.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.ForeColor = System.Drawing.Color.Blue;
            this.lblStatus.Location = new System.Drawing.Point(190, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(903, 12);
            this.lblStatus.TabIndex = 5;
            this.lblStatus.Text = "Please open or create a project";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // butDelete
            // 
            this.butDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butDelete.Location = new System.Drawing.Point(997, 585);
            this.butDelete.Name = "butDelete";
            this.butDelete.Size = new System.Drawing.Size(108, 32);
            this.butDelete.TabIndex = 6;
            this.butDelete.Text = "Delete";
            this.butDelete.UseVisualStyleBackColor = true;
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // lblCaptureInfo
            // 
            this.lblCaptureInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCaptureInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaptureInfo.ForeColor = System.Drawing.Color.Blue;
            this.lblCaptureInfo.Location = new System.Drawing.Point(321, 588);
            this.lblCaptureInfo.Name = "lblCaptureInfo";
            this.lblCaptureInfo.Size = new System.Drawing.Size(556, 28);
            this.lblCaptureInfo.TabIndex = 7;
            this.lblCaptureInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCaptureInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCaptureInfo_LinkClicked);
            // 
            // butEdit
            // 
            this.butEdit.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.butEdit.Enabled = false;
            this.butEdit.Location = new System.Drawing.Point(883, 585);
            this.butEdit.Name = "butEdit";
            this.butEdit.Size = new System.Drawing.Size(108, 32);
            this.butEdit.TabIndex = 8;
            this.butEdit.Text = "Edit";
            this.butEdit.UseVisualStyleBackColor = true;
            this.butEdit.Click += new System.EventHandler(this.butEdit_Click);
            // 
            // butReport
            // 
            this.butReport.Location = new System.Drawing.Point(12, 489);
            this.butReport.Name = "butReport";
            this.butReport.Size = new System.Drawing.Size(142, 43);
            this.butReport.TabIndex = 13;
            this.butReport.Text = "Report";
            this.butReport.UseVisualStyleBackColor = true;
            this.butReport.Click += new System.EventHandler(this.butReport_Click);
            // 
            // FrmTouch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1110, 640);
            this.ControlBox = false;
            this.Controls.Add(this.butEdit);
            this.Controls.Add(this.lblCaptureInfo);
            this.Controls.Add(this.butDelete);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.pnlObsImage);
            this.Controls.Add(this.pnlHeaders);
            this.Controls.Add(this.pnlObservations);
            this.Controls.Add(this.pnlVideo);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1014, 600);
            this.Name = "FrmTouch";
            this.Text = "Lorvolia Touch";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmTouch_FormClosing);
            this.Load += new System.EventHandler(this.FrmTouch_Load);
            this.panel1.ResumeLayout(false);
            this.pnlObsImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbObs)).EndInit();
            this.ResumeLayout(false);
		}

        #endregion

        private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button butNewHeader;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Panel pnlVideo;
		private System.Windows.Forms.Panel pnlObservations;
		private System.Windows.Forms.Panel pnlHeaders;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Panel pnlObsImage;
		private System.Windows.Forms.PictureBox pbObs;
		private System.Windows.Forms.Button butNewObservation;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button butDelete;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button butEditProject;
        private System.Windows.Forms.LinkLabel lblCaptureInfo;
        private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button butEdit;
		private System.Windows.Forms.Button butExitTouch;
		private System.Windows.Forms.Button cbOverlay;
        private System.Windows.Forms.Button butReport;
    }
}
