/*
 * Lists a project's videos whose files still exist in a list view. Each row shows the headers that
 * reference the video and its reference count, and the selected video previews in a panel through
 * a VMR9Player. Selecting a row plays it and shows its frame count, duration and file creation
 * date, and a 100 ms timer shows the playback position while media is loaded. While the list is
 * filled, videos whose files are missing are unlinked from the headers in dsMain and deleted.
 * Attach puts the selected file path in sVid and hides the form with DialogResult OK, so the
 * caller reads sVid afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using SELRABEX.raldaZo;

namespace Lorvolia
{
	/// <summary>
	/// Dialog for choosing a project video to attach.
	/// </summary>
	public class frmAttachVid : System.Windows.Forms.Form
	{
		#region "Declarations"

		private System.Windows.Forms.Label lbHeader;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel pnlPreview;
		private System.Windows.Forms.Button cbDelete;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lbFrames;
		private System.Windows.Forms.Button cbOk;
		private System.Windows.Forms.Button cbCancel;
        private System.Windows.Forms.Label lbDuration;
		/// <summary>
		/// Project details passed to each DataManager call that reads, saves or deletes videos.
		/// </summary>
		private Utils.ProjectDetails prj;

		private DataSet dsVids; //all videos in project incl refs
		/// <summary>
		/// Project data whose Headers table links headers to videos through its Video column;
		/// FillVideos edits and saves it.
		/// </summary>
		private DataSet dsMain;
        private System.Windows.Forms.ListView lvVids;
        private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button cbVideoPause;
		private System.Windows.Forms.Button cbVideoPlay;
		private System.Windows.Forms.Button cbVideoStop;
		private System.Windows.Forms.Button cbForwardScan;
		private System.Windows.Forms.Button cbBackScan;
		private System.Windows.Forms.TextBox tbDuration;
        private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lbDate;
		private System.ComponentModel.IContainer components;

		// VMR9Player
		private VMR9Player ds = null;

		public bool			bLock = false;
		/// <summary>
		/// Set by Attach to the selected video's file path; stays "" when the dialog is cancelled.
		/// </summary>
		public string		sVid = "";
        public long			nStart = 0;
        public long			nEnd = 0;

		#endregion

		public frmAttachVid(string sHeaderDescription, Utils.ProjectDetails prj, DataSet dsMain)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The caller's text goes in the header label above the list.
			lbHeader.Text = sHeaderDescription;
			this.prj = prj;
			this.dsMain = dsMain;

			// The player renders into pnlPreview, so it is created only after InitializeComponent
			// has built that panel. Reading Handle here creates the form's window handle before
			// Load.
			this.ds = new VMR9Player(pnlPreview, Handle);

			// 100 ms gives ten position updates a second while the timer is enabled.
			this.timer1.Interval = 100;
			this.timer1.Tick += new EventHandler(timer1_Tick);

			// The player's state events drive the timer: MediaPlaying turns it on, Offline turns
			// it off, and Stopping changes nothing.
			ds.MediaPlaying += new VMR9Player.PlayerStateDelegate(ds_MediaPlaying);
			ds.Stopping += new VMR9Player.PlayerStateDelegate(ds_Stopping);
			ds.Offline += new VMR9Player.PlayerStateDelegate(ds_Offline);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );

			if (this.ds != null)
				this.ds.Dispose();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAttachVid));
            this.lbHeader = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbDate = new System.Windows.Forms.Label();
            this.tbDuration = new System.Windows.Forms.TextBox();
            this.cbBackScan = new System.Windows.Forms.Button();
            this.cbForwardScan = new System.Windows.Forms.Button();
            this.cbVideoPause = new System.Windows.Forms.Button();
            this.cbVideoPlay = new System.Windows.Forms.Button();
            this.cbVideoStop = new System.Windows.Forms.Button();
            this.lbDuration = new System.Windows.Forms.Label();
            this.lbFrames = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbDelete = new System.Windows.Forms.Button();
            this.pnlPreview = new System.Windows.Forms.Panel();
            this.lvVids = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.cbOk = new System.Windows.Forms.Button();
            this.cbCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbHeader
            // 
            this.lbHeader.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbHeader.Location = new System.Drawing.Point(16, 16);
            this.lbHeader.Name = "lbHeader";
            this.lbHeader.Size = new System.Drawing.Size(504, 16);
            this.lbHeader.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbDate);
            this.groupBox1.Controls.Add(this.tbDuration);
            this.groupBox1.Controls.Add(this.cbBackScan);
            this.groupBox1.Controls.Add(this.cbForwardScan);
            this.groupBox1.Controls.Add(this.cbVideoPause);
            this.groupBox1.Controls.Add(this.cbVideoPlay);
            this.groupBox1.Controls.Add(this.cbVideoStop);
            this.groupBox1.Controls.Add(this.lbDuration);
            this.groupBox1.Controls.Add(this.lbFrames);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbDelete);
            this.groupBox1.Controls.Add(this.pnlPreview);
            this.groupBox1.Controls.Add(this.lvVids);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(8, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(512, 184);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Videos In Project";
            // 
            // lbDate
            // 
            this.lbDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbDate.Location = new System.Drawing.Point(88, 120);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(240, 16);
            this.lbDate.TabIndex = 20;
            // 
            // tbDuration
            // 
            this.tbDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDuration.Location = new System.Drawing.Point(440, 144);
            this.tbDuration.Name = "tbDuration";
            this.tbDuration.ReadOnly = true;
            this.tbDuration.Size = new System.Drawing.Size(64, 20);
            this.tbDuration.TabIndex = 19;
            this.tbDuration.TabStop = false;
            this.tbDuration.Text = "";
            // 
            // cbBackScan
            // 
            this.cbBackScan.Location = new System.Drawing.Point(408, 144);
            this.cbBackScan.Name = "cbBackScan";
            this.cbBackScan.Size = new System.Drawing.Size(16, 18);
            this.cbBackScan.TabIndex = 16;
            this.cbBackScan.Text = "<<";
            this.cbBackScan.Click += new System.EventHandler(this.cbBackScan_Click);
            // 
            // cbForwardScan
            // 
            this.cbForwardScan.Location = new System.Drawing.Point(424, 144);
            this.cbForwardScan.Name = "cbForwardScan";
            this.cbForwardScan.Size = new System.Drawing.Size(16, 18);
            this.cbForwardScan.TabIndex = 15;
            this.cbForwardScan.Text = ">>";
            this.cbForwardScan.Click += new System.EventHandler(this.cbForwardScan_Click);
            // 
            // cbVideoPause
            // 
            this.cbVideoPause.Image = ((System.Drawing.Image)(resources.GetObject("cbVideoPause.Image")));
            this.cbVideoPause.Location = new System.Drawing.Point(360, 144);
            this.cbVideoPause.Name = "cbVideoPause";
            this.cbVideoPause.Size = new System.Drawing.Size(18, 18);
            this.cbVideoPause.TabIndex = 13;
            this.cbVideoPause.Click += new System.EventHandler(this.cbVideoPause_Click);
            // 
            // cbVideoPlay
            // 
            this.cbVideoPlay.Image = ((System.Drawing.Image)(resources.GetObject("cbVideoPlay.Image")));
            this.cbVideoPlay.Location = new System.Drawing.Point(344, 144);
            this.cbVideoPlay.Name = "cbVideoPlay";
            this.cbVideoPlay.Size = new System.Drawing.Size(18, 18);
            this.cbVideoPlay.TabIndex = 12;
            this.cbVideoPlay.Click += new System.EventHandler(this.cbVideoPlay_Click);
            // 
            // cbVideoStop
            // 
            this.cbVideoStop.Image = ((System.Drawing.Image)(resources.GetObject("cbVideoStop.Image")));
            this.cbVideoStop.Location = new System.Drawing.Point(376, 144);
            this.cbVideoStop.Name = "cbVideoStop";
            this.cbVideoStop.Size = new System.Drawing.Size(18, 18);
            this.cbVideoStop.TabIndex = 14;
            this.cbVideoStop.Click += new System.EventHandler(this.cbVideoStop_Click);
            // 
            // lbDuration
            // 
            this.lbDuration.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbDuration.Location = new System.Drawing.Point(232, 144);
            this.lbDuration.Name = "lbDuration";
            this.lbDuration.Size = new System.Drawing.Size(96, 16);
            this.lbDuration.TabIndex = 11;
            // 
            // lbFrames
            // 
            this.lbFrames.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbFrames.Location = new System.Drawing.Point(64, 144);
            this.lbFrames.Name = "lbFrames";
            this.lbFrames.Size = new System.Drawing.Size(96, 16);
            this.lbFrames.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(176, 144);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 16);
            this.label4.TabIndex = 9;
            this.label4.Text = "Duration";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 144);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "Frames";
            // 
            // cbDelete
            // 
            this.cbDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbDelete.Location = new System.Drawing.Point(8, 120);
            this.cbDelete.Name = "cbDelete";
            this.cbDelete.Size = new System.Drawing.Size(72, 16);
            this.cbDelete.TabIndex = 2;
            this.cbDelete.Text = "&Delete";
            this.cbDelete.Click += new System.EventHandler(this.cbDelete_Click);
            // 
            // pnlPreview
            // 
            this.pnlPreview.BackColor = System.Drawing.Color.Black;
            this.pnlPreview.Location = new System.Drawing.Point(344, 16);
            this.pnlPreview.Name = "pnlPreview";
            this.pnlPreview.Size = new System.Drawing.Size(160, 128);
            this.pnlPreview.TabIndex = 2;
            // 
            // lvVids
            // 
            this.lvVids.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.columnHeader1,
                                                                                      this.columnHeader2});
            this.lvVids.FullRowSelect = true;
            this.lvVids.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvVids.HideSelection = false;
            this.lvVids.Location = new System.Drawing.Point(8, 16);
            this.lvVids.MultiSelect = false;
            this.lvVids.Name = "lvVids";
            this.lvVids.Size = new System.Drawing.Size(320, 104);
            this.lvVids.TabIndex = 1;
            this.lvVids.View = System.Windows.Forms.View.Details;
            this.lvVids.SelectedIndexChanged += new System.EventHandler(this.lvVids_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Context";
            this.columnHeader1.Width = 230;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "References";
            this.columnHeader2.Width = 73;
            // 
            // cbOk
            // 
            this.cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbOk.Location = new System.Drawing.Point(360, 248);
            this.cbOk.Name = "cbOk";
            this.cbOk.TabIndex = 2;
            this.cbOk.Text = "&Attach";
            this.cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // cbCancel
            // 
            this.cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCancel.Location = new System.Drawing.Point(448, 248);
            this.cbCancel.Name = "cbCancel";
            this.cbCancel.TabIndex = 1;
            this.cbCancel.Text = "&Cancel";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 232);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(208, 50);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // frmAttachVid
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cbCancel;
            this.ClientSize = new System.Drawing.Size(538, 296);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cbCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbHeader);
            this.Controls.Add(this.cbOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(544, 328);
            this.MinimumSize = new System.Drawing.Size(544, 328);
            this.Name = "frmAttachVid";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Video Management";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAttachVid_Closing);
            this.Load += new System.EventHandler(this.frmAttachVid_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Form Event Handlers

		private void frmAttachVid_Load(object sender, System.EventArgs e) 
		{
			// With no control box, the dialog can be ended only by Cancel, which the Esc key also
			// triggers through CancelButton, or by Attach.
			ControlBox = false;
			FillVideos();
		}

		#endregion

		public void FillVideos()
		{
			try
			{
				this.dsVids = new DataSet();
				// GetVideos fills dsVids, which must hold a "Videos" table with Video, VideoId and
				// Refs columns for the loop below.
				DataManager.GetVideos(prj, ref this.dsVids);
				// bLock stops lvVids_SelectedIndexChanged from starting playback while the list is
				// rebuilt, and the finally block always clears it, even after an error.
				bLock = true;

				lvVids.Items.Clear();
				ListViewItem it;
				int nTemp = -1;
				foreach(DataRow dr in dsVids.Tables["Videos"].Rows)
				{
					// check that videos are really there
					if (System.IO.File.Exists(dr["Video"].ToString()))
					{
						it = null;

						// get ref
						nTemp = -1;
						// A missing, null or non-int Refs value leaves nTemp at -1, so the video
						// is listed as unused with a count of 0.
						try{nTemp = (int)dr["Refs"];} catch{}
						// "None" rows are the only ones the selection handler enables Delete for.
						if (nTemp < 1)
						{
							it = new ListViewItem ("None");
							it.SubItems.Add ("0");
						}
						else
						{
							// Headers whose Video column holds this id are listed by HeaderIndex,
							// space-separated, e.g. headers 3 and 7 give "3 7 ".
							DataRow[] drFind = dsMain.Tables["Headers"].Select("Video = '" + dr["VideoId"].ToString() + "'");
							string nTpVid = "";
							foreach(DataRow drTp in drFind)
								nTpVid = nTpVid + drTp["HeaderIndex"].ToString() + " ";

							it = new ListViewItem (nTpVid);
							it.SubItems.Add(nTemp.ToString());
						}

						// The DataRow is kept in Tag, so selection, Attach and Delete read its
						// columns without a second lookup.
						it.Tag = dr;
						lvVids.Items.Add(it);
					}
					else
					{
						// nuke and pave
						try
						{
							// A video whose file is gone is cleared from every header using it,
							// and those headers are saved before its row is deleted. Any failure
							// here is swallowed, so the row may come back on the next fill.
							DataRow[] drFind = dsMain.Tables["Headers"].Select("Video = '" + dr["VideoId"].ToString() + "'");
							foreach(DataRow drTp in drFind)
								drTp["Video"] = "";
							DataManager.UpdateProjectData(ref this.dsMain, prj);
							// AcceptChanges comes after the save, so the same cleared headers are
							// not written again on a later update.
							this.dsMain.AcceptChanges();
							DataManager.DeleteVideo(prj, dr["VideoId"].ToString());
						}
						catch{}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("The following error was reported : " + ex.Message);
			}
			finally
			{
				// bLock is cleared before the first row is selected below, so that selection does
				// start playback of the first video.
				bLock = false;
			}


			// if we have some select first
			if (lvVids.Items.Count > 0)
				lvVids.Items[0].Selected = true;
		}

		private void lvVids_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvVids.SelectedIndices.Count > 0 && !bLock)
			{
				try
				{		
					// play 
					string sTpVid = ((DataRow)lvVids.SelectedItems[0].Tag)["Video"].ToString();
					try
					{
						// If the creation time can't be read, the label keeps its previous text.
						lbDate.Text = System.IO.File.GetCreationTime(sTpVid).ToString();
					}
					catch
					{}
					// Once the file is loaded, frames are estimated as frame rate times seconds.
					// For example, 25 fps over 12.5 s gives 312.5, which Convert.ToInt64 rounds to
					// the even 312.
					ds.PlayFile(sTpVid);

					// fill in frame count and duration
					lbFrames.Text = Convert.ToInt64(ds.PublishedFrameRate * ds.Duration.TotalSeconds).ToString();
					// Parts are not zero-padded, so 1 min 5 s shows as 0:1:5.
					lbDuration.Text = ds.Duration.Hours.ToString() + ":" + ds.Duration.Minutes.ToString() + ":" + ds.Duration.Seconds.ToString();
				}
				catch(Exception ex)
				{
					// After an error the Delete button state below is still updated for the
					// selected row.
					MessageBox.Show(ex.Message);
				}

				// Only rows labelled "None", that is with no referencing headers, can be deleted.
				if (lvVids.SelectedItems[0].Text.ToLower() != "none")
					cbDelete.Enabled = false;
				else
					cbDelete.Enabled = true;
			}
		}

		private void cbOk_Click(object sender, System.EventArgs e)
		{
			if (lvVids.SelectedItems.Count > 0)
			{
				// DialogResult is set before the form is hidden, so the caller sees OK and can
				// then read sVid.
				DialogResult = DialogResult.OK;
				// sVid holds the file path, not the VideoId.
				sVid = ((DataRow)lvVids.SelectedItems[0].Tag)["Video"].ToString();
				Hide();
			}
			else
			{
				// With nothing selected, Attach closes the dialog as a cancel.
				DialogResult = DialogResult.Cancel;
				Hide();
			}
		}

		private void cbDelete_Click(object sender, System.EventArgs e)
		{
			if (lvVids.SelectedItems.Count > 0)
			{
				try
				{
                    // The column is read as "VideoID", while FillVideos uses "VideoId"; DataTable
                    // column lookup ignores case when no column differs only by case.
                    string sTpId = ((DataRow)lvVids.SelectedItems[0].Tag)["VideoID"].ToString();
					// Delete is enabled only while the selected row lists no referencing headers.
					DataManager.DeleteVideo(prj, sTpId);
					// The list is rebuilt from the data source, so the deleted video no longer
					// appears.
					FillVideos();
				}
				catch(Exception ex)
				{
					MessageBox.Show("An error was reported and the video may not have been deleted : " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Each player button does nothing if ds is null; the constructor sets it.
		/// </summary>
		private void cbVideoPlay_Click(object sender, System.EventArgs e)
		{
			if (this.ds != null)
				this.ds.Play();
		}

		private void cbVideoPause_Click(object sender, System.EventArgs e)
		{
			if (this.ds != null)
				this.ds.Pause();	
		}

		private void cbVideoStop_Click(object sender, System.EventArgs e)
		{
			if (this.ds != null)
				this.ds.Stop();
		}

		private void cbBackScan_Click(object sender, System.EventArgs e)
		{
			if (this.ds != null)
				this.ds.Seek(-5);	
		}

		private void cbForwardScan_Click(object sender, System.EventArgs e)
		{
			if (this.ds != null)
				this.ds.Seek(5);	
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// The timer is on only between MediaPlaying and Offline, so Position is read only
			// while media is loaded.
			tbDuration.Text = ds.Position.Hours.ToString() + ":" + ds.Position.Minutes.ToString() + ":" + ds.Position.Seconds.ToString();
		}

		private void ds_MediaPlaying()
		{
			this.timer1.Enabled = true;
		}

		private void ds_Stopping()
		{
			
		}

		private void ds_Offline()
		{
			this.timer1.Enabled = false;
		}

		private void frmAttachVid_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.ds != null)
			{
				// The player is stopped and disposed on closing, and Dispose releases it again if
				// it is still set.
				this.ds.Stop();
				this.ds.Dispose();
			}
		}
	}
}
