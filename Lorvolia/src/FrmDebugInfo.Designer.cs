namespace Lorvolia
{
    partial class FrmDebugInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDebugInfo));
            this.rtbDebug = new System.Windows.Forms.RichTextBox();
            this.butClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rtbDebug
            // 
            this.rtbDebug.Location = new System.Drawing.Point(13, 13);
            this.rtbDebug.Name = "rtbDebug";
            this.rtbDebug.Size = new System.Drawing.Size(535, 274);
            this.rtbDebug.TabIndex = 0;
            this.rtbDebug.Text = "";
            // 
            // butClose
            // 
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butClose.Location = new System.Drawing.Point(473, 311);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 1;
            this.butClose.Text = "Close";
            this.butClose.UseVisualStyleBackColor = true;
            this.butClose.Click += new System.EventHandler(this.butClose_Click);
            // 
            // FrmDebugInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 346);
            this.Controls.Add(this.butClose);
            this.Controls.Add(this.rtbDebug);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmDebugInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "System Info";
            this.Load += new System.EventHandler(this.FrmDebugInfo_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RichTextBox rtbDebug;
        private System.Windows.Forms.Button butClose;
    }
}
