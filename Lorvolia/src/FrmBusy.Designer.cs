using System.Windows.Forms;
using static Lorvolia.FrmProjectOpen;

namespace Lorvolia
{
  partial class FrmBusy : Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Label _lbTask;
    private System.Windows.Forms.PictureBox _pictureBox1;
    private System.Windows.Forms.Label _lblTips;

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
      System.ComponentModel.ComponentResourceManager _resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBusy));
      _lbTask = new System.Windows.Forms.Label();
      _pictureBox1 = new System.Windows.Forms.PictureBox();
      pictureBox1 = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)_pictureBox1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
      SuspendLayout();
      // 
      // lbTask
      // 
      _lbTask.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _lbTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
      _lbTask.Location = new System.Drawing.Point(8, 8);
      _lbTask.Name = "_lbTask";
      _lbTask.Size = new System.Drawing.Size(384, 32);
      _lbTask.TabIndex = 0;
      // 
      // pictureBox2
      // 
      _pictureBox1.Image = Properties.Resources.lorvolia300;
      _pictureBox1.Location = new System.Drawing.Point(8, 286);
      _pictureBox1.Name = "_pictureBox1";
      _pictureBox1.Size = new System.Drawing.Size(382, 48);
      _pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      _pictureBox1.TabIndex = 3;
      _pictureBox1.TabStop = false;
      // 
      // pictureBox1
      // 
      pictureBox1.Image = (System.Drawing.Image)_resources.GetObject("pictureBox1.Image");
      pictureBox1.Location = new System.Drawing.Point(95, 43);
      pictureBox1.Name = "pictureBox1";
      pictureBox1.Size = new System.Drawing.Size(201, 149);
      pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      pictureBox1.TabIndex = 4;
      pictureBox1.TabStop = false;
      // 
      // FrmBusy
      // 
      AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      BackColor = System.Drawing.Color.White;
      ClientSize = new System.Drawing.Size(403, 344);
      ControlBox = false;
      Controls.Add(pictureBox1);
      Controls.Add(_pictureBox1);
      Controls.Add(_lbTask);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      Icon = (System.Drawing.Icon)_resources.GetObject("$this.Icon");
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "FrmBusy";
      ShowInTaskbar = false;
      SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      Text = "LorvoLia is Busy";
      TopMost = true;
      ((System.ComponentModel.ISupportInitialize)_pictureBox1).EndInit();
      ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
      ResumeLayout(false);
      PerformLayout();

    }
    #endregion
  }
}
