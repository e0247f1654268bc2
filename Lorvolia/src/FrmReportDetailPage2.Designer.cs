namespace Lorvolia
{
    partial class FrmReportDetailPage2
    {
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
            this.components = new System.ComponentModel.Container();
            this.richTextEditorRibbonBar1 = new Lorvolia.RtfRibbonCustom();
            this.radRichTextEditor1 = new Telerik.WinControls.UI.RadRichTextEditor();
            this.SuspendLayout();
            // 
            // richTextEditorRibbonBar1
            // 
            this.richTextEditorRibbonBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.richTextEditorRibbonBar1.Name = "richTextEditorRibbonBar1";
            this.richTextEditorRibbonBar1.TabIndex = 0;
            // 
            // radRichTextEditor1
            // 
            this.radRichTextEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radRichTextEditor1.Name = "radRichTextEditor1";
            this.radRichTextEditor1.TabIndex = 1;
            // 
            // FrmReportDetailPage2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 700);
            this.Controls.Add(this.radRichTextEditor1);
            this.Controls.Add(this.richTextEditorRibbonBar1);
            this.Name = "FrmReportDetailPage2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Detail Page";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmReportDetailPage2_FormClosing);
            this.Load += new System.EventHandler(this.FrmReportDetailPage2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
