/*
 * Shows a top-most, fixed-size busy window with a task caption, read-only tips text and a progress
 * bar. The caller can drive the bar through Val and MaxVal, or pass auto so the timer cycles it
 * endlessly. Task and Tips can be changed while the window is open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorvolia
{
	public class frmBusy : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbTask;
		private System.Windows.Forms.TextBox tbTips;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor is called with info about the run.
		/// </summary>
		/// <param name="sTask">Task name</param>
		/// <param name="sTip">Tips for task</param>
		/// <param name="auto">If true progress bar animates automatically</param>
		public frmBusy(string sTask, string sTip, bool auto)
		{
			InitializeComponent();
			this.lbTask.Text = sTask;
			this.tbTips.Text = sTip;
			// When auto is false the timer never starts, so the bar stays wherever Val puts it.
			if(auto) this.timer1.Enabled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// timer1 was created inside components, so disposing the container also releases the
			// timer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmBusy));
			this.lbTask = new System.Windows.Forms.Label();
			this.tbTips = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lbTask
			// 
			this.lbTask.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTask.Location = new System.Drawing.Point(8, 8);
			this.lbTask.Name = "lbTask";
			this.lbTask.Size = new System.Drawing.Size(384, 32);
			this.lbTask.TabIndex = 0;
			// 
			// tbTips
			// 
			this.tbTips.AutoSize = false;
			this.tbTips.Location = new System.Drawing.Point(8, 80);
			this.tbTips.Multiline = true;
			this.tbTips.Name = "tbTips";
			this.tbTips.ReadOnly = true;
			this.tbTips.Size = new System.Drawing.Size(384, 72);
			this.tbTips.TabIndex = 1;
			this.tbTips.Text = "";
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Tips";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 160);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(208, 48);
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(8, 40);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(384, 16);
			this.progressBar1.TabIndex = 4;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmBusy
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(402, 216);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbTips);
			this.Controls.Add(this.lbTask);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmBusy";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LorvoLia is Busy";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmBusy_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmBusy_Load(object sender, System.EventArgs e)
		{
			Utils.DisableCloseButton((int)this.Handle);
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Value is raised first and checked after. With the default range of 0 to 100, a tick
			// at 99 reaches 100, which equals Maximum, so Value is reset to 0 and the bar sweeps
			// again.
			this.progressBar1.Value++;
			if(this.progressBar1.Value == this.progressBar1.Maximum)
				this.progressBar1.Value = this.progressBar1.Minimum;
		}

		public string Task
		{
			get
			{
				return this.lbTask.Text;
			}
			set
			{
				this.lbTask.Text = value;
			}
		}

		public string Tips
		{
			get
			{
				return this.tbTips.Text;
			}
			set
			{
				this.tbTips.Text = value;
			}
		}

		public int Val
		{
			get
			{
				return this.progressBar1.Value;
			}
			set
			{
				// The progress bar throws ArgumentOutOfRangeException for a value outside its
				// Minimum to Maximum range.
				this.progressBar1.Value = value;
			}
		}

		public int MaxVal
		{
			get
			{
				return this.progressBar1.Maximum;
			}
			set
			{
				this.progressBar1.Maximum = value;
			}
		}
	}
}
