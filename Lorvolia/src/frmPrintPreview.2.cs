/*
 * Shows a PrintPreviewControl for the document passed to the constructor, zoomed and anti-aliased.
 * Previous and Next move the first page shown. Cancel closes the form. Print sets the dialog
 * result to Yes and hides the form, so the caller can tell that printing was chosen.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorvolia
{
	/// <summary>
	/// Summary description for frmPrintPreview.
	/// </summary>
	public class frmPrintPreview : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PrintPreviewControl printPreviewControl1;
		private System.Windows.Forms.Button butPrev;
		private System.Windows.Forms.Button butNext;
		private System.Windows.Forms.Button button1;
		private System.Drawing.Printing.PrintDocument doc;
		private System.Windows.Forms.Button cbPrint;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmPrintPreview(System.Drawing.Printing.PrintDocument doc)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			printPreviewControl1.UseAntiAlias = true;
			// The control renders pages from this document, not from the doc field.
			printPreviewControl1.Document = doc;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			this.printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
			this.butPrev = new System.Windows.Forms.Button();
			this.butNext = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.cbPrint = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// printPreviewControl1
			// 
			this.printPreviewControl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.printPreviewControl1.AutoZoom = false;
			this.printPreviewControl1.Location = new System.Drawing.Point(8, 8);
			this.printPreviewControl1.Name = "printPreviewControl1";
			this.printPreviewControl1.Size = new System.Drawing.Size(760, 432);
			this.printPreviewControl1.TabIndex = 0;
			this.printPreviewControl1.Zoom = 0.80000000000000004;
			// 
			// butPrev
			// 
			this.butPrev.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.butPrev.Location = new System.Drawing.Point(8, 448);
			this.butPrev.Name = "butPrev";
			this.butPrev.TabIndex = 1;
			this.butPrev.Text = "Previous";
			this.butPrev.Click += new System.EventHandler(this.butPrev_Click);
			// 
			// butNext
			// 
			this.butNext.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.butNext.Location = new System.Drawing.Point(96, 448);
			this.butNext.Name = "butNext";
			this.butNext.TabIndex = 2;
			this.butNext.Text = "Next";
			this.butNext.Click += new System.EventHandler(this.butNext_Click);
			// 
			// button1
			// 
			this.button1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.button1.Location = new System.Drawing.Point(688, 456);
			this.button1.Name = "button1";
			this.button1.TabIndex = 3;
			this.button1.Text = "Cancel";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// cbPrint
			// 
			this.cbPrint.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cbPrint.Location = new System.Drawing.Point(600, 456);
			this.cbPrint.Name = "cbPrint";
			this.cbPrint.TabIndex = 4;
			this.cbPrint.Text = "Print";
			this.cbPrint.Click += new System.EventHandler(this.cbPrint_Click);
			// 
			// frmPrintPreview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(776, 486);
			this.Controls.Add(this.cbPrint);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.butNext);
			this.Controls.Add(this.butPrev);
			this.Controls.Add(this.printPreviewControl1);
			this.Name = "frmPrintPreview";
			this.ShowInTaskbar = false;
			this.Text = "Print Preview";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
		#endregion

		private void butNext_Click(object sender, System.EventArgs e)
		{
			// StartPage is the zero-based index of the page shown.
			printPreviewControl1.StartPage += 1;		
		}

		private void butPrev_Click(object sender, System.EventArgs e)
		{
			// Stops at the first page, index zero.
			if (printPreviewControl1.StartPage <= 0) return;
			printPreviewControl1.StartPage -= 1;		
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		private void cbPrint_Click(object sender, System.EventArgs e)
		{
			// Cancel closes without setting Yes, so only Print yields this result.
			this.DialogResult=DialogResult.Yes;
			this.Hide();
		}
	}
}
