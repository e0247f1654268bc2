namespace Lorvolia
{
  public class FrmAbout : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label _label1;
    private System.Windows.Forms.Label _label2;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.Button _cbOk;
    private System.Windows.Forms.Panel _panel1;

    public FrmAbout()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Replaces the designer's placeholder version text with the product version of the running
      // application.
      _label1.Text = System.Windows.Forms.Application.ProductVersion;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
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
      _panel1 = new System.Windows.Forms.Panel();
      _cbOk = new System.Windows.Forms.Button();
      _label1 = new System.Windows.Forms.Label();
      _label2 = new System.Windows.Forms.Label();
      SuspendLayout();
      // 
      // panel1
      // 
      _panel1.BackgroundImage = Properties.Resources.lorvolia300;
      _panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      _panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      _panel1.Location = new System.Drawing.Point(0, 0);
      _panel1.Name = "_panel1";
      _panel1.Size = new System.Drawing.Size(576, 144);
      _panel1.TabIndex = 0;
      // 
      // btnOk
      // 
      _cbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      _cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbOk.Location = new System.Drawing.Point(488, 208);
      _cbOk.Name = "_cbOk";
      _cbOk.Size = new System.Drawing.Size(75, 23);
      _cbOk.TabIndex = 1;
      _cbOk.Text = "&Ok";
      _cbOk.Click += new System.EventHandler(cbOk_Click);
      // 
      // label1
      // 
      _label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _label1.Font = new System.Drawing.Font("Palatino Linotype", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      _label1.Location = new System.Drawing.Point(4, 147);
      _label1.Name = "_label1";
      _label1.Size = new System.Drawing.Size(368, 32);
      _label1.TabIndex = 2;
      _label1.Text = "Version 1.0  Copyright 2025";
      // 
      // label2
      // 
      _label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _label2.Font = new System.Drawing.Font("Palatino Linotype", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      _label2.Location = new System.Drawing.Point(4, 202);
      _label2.Name = "_label2";
      _label2.Size = new System.Drawing.Size(368, 32);
      _label2.TabIndex = 3;
      _label2.Text = "Copyright 2025 Lorvolia Ltd";
      // 
      // FrmAbout
      // 
      AcceptButton = _cbOk;
      AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      BackColor = System.Drawing.Color.White;
      ClientSize = new System.Drawing.Size(570, 240);
      Controls.Add(_label2);
      Controls.Add(_label1);
      Controls.Add(_cbOk);
      Controls.Add(_panel1);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      Name = "FrmAbout";
      Opacity = 0.9D;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "Lorvolia 550";
      ResumeLayout(false);

    }
    #endregion

    private void cbOk_Click(object sender, System.EventArgs e)
    {
      // The button's DialogResult is OK, so a ShowDialog caller gets OK when the box closes this
      // way.
      Close();
    }
  }
}
