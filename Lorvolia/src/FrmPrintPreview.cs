/*
 * Shows the PrintDocument passed in through a PrintPreviewControl and lets the user page through
 * it with Previous and Next. Print sets DialogResult to Yes and hides the form so the caller can
 * read the choice, while Cancel only closes it.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Lorvolia
{
	public class FrmPrintPreview : Form
	{
		private readonly System.ComponentModel.Container _components = null;
		private Button _butNext;
		private Button _butPrev;
		private Button _button1;
		private Button _cbPrint;
		private PrintPreviewControl _printPreviewControl1;

		public FrmPrintPreview(System.Drawing.Printing.PrintDocument doc)
		{
			InitializeComponent();
			_printPreviewControl1.UseAntiAlias = true;
			_printPreviewControl1.Document = doc;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_components != null)
				{
					_components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof (FrmPrintPreview));
			this._printPreviewControl1 = new System.Windows.Forms.PrintPreviewControl();
			this._butPrev = new System.Windows.Forms.Button();
			this._butNext = new System.Windows.Forms.Button();
			this._button1 = new System.Windows.Forms.Button();
			this._cbPrint = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// printPreviewControl1
			// 
			this._printPreviewControl1.Anchor =
				((System.Windows.Forms.AnchorStyles)
				 (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				     | System.Windows.Forms.AnchorStyles.Left)
				    | System.Windows.Forms.AnchorStyles.Right))));
			this._printPreviewControl1.AutoZoom = false;
			this._printPreviewControl1.Location = new System.Drawing.Point(8, 8);
			this._printPreviewControl1.Name = "_printPreviewControl1";
			this._printPreviewControl1.Size = new System.Drawing.Size(760, 432);
			this._printPreviewControl1.TabIndex = 0;
			this._printPreviewControl1.Zoom = 0.8;
			// 
			// butPrev
			// 
			this._butPrev.Anchor =
				((System.Windows.Forms.AnchorStyles)
				 ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._butPrev.Location = new System.Drawing.Point(8, 448);
			this._butPrev.Name = "_butPrev";
			this._butPrev.Size = new System.Drawing.Size(75, 23);
			this._butPrev.TabIndex = 1;
			this._butPrev.Text = "Previous";
			this._butPrev.Click += new System.EventHandler(this.butPrev_Click);
			// 
			// butNext
			// 
			this._butNext.Anchor =
				((System.Windows.Forms.AnchorStyles)
				 ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._butNext.Location = new System.Drawing.Point(96, 448);
			this._butNext.Name = "_butNext";
			this._butNext.Size = new System.Drawing.Size(75, 23);
			this._butNext.TabIndex = 2;
			this._butNext.Text = "Next";
			this._butNext.Click += new System.EventHandler(this.butNext_Click);
			// 
			// button1
			// 
			this._button1.Anchor =
				((System.Windows.Forms.AnchorStyles)
				 ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._button1.Location = new System.Drawing.Point(688, 456);
			this._button1.Name = "_button1";
			this._button1.Size = new System.Drawing.Size(75, 23);
			this._button1.TabIndex = 3;
			this._button1.Text = "Cancel";
			this._button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// cbPrint
			// 
			this._cbPrint.Anchor =
				((System.Windows.Forms.AnchorStyles)
				 ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cbPrint.Location = new System.Drawing.Point(600, 456);
			this._cbPrint.Name = "_cbPrint";
			this._cbPrint.Size = new System.Drawing.Size(75, 23);
			this._cbPrint.TabIndex = 4;
			this._cbPrint.Text = "Print";
			this._cbPrint.Click += new System.EventHandler(this.cbPrint_Click);
			// 
			// frmPrintPreview
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(776, 486);
			this.Controls.Add(this._cbPrint);
			this.Controls.Add(this._button1);
			this.Controls.Add(this._butNext);
			this.Controls.Add(this._butPrev);
			this.Controls.Add(this._printPreviewControl1);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.Name = "FrmPrintPreview";
			this.Text = "Print Preview";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}

		#region Events

		private void butNext_Click(object sender, EventArgs e)
		{
			_printPreviewControl1.StartPage++;
		}

		private void butPrev_Click(object sender, EventArgs e)
		{
			// StartPage 0 is the first page, so Previous does nothing there.
			if (_printPreviewControl1.StartPage != 0)
			{
				_printPreviewControl1.StartPage--;
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cbPrint_Click(object sender, EventArgs e)
		{
			// Hiding a modal form ends ShowDialog, and the caller then sees Yes as the result.
			DialogResult = DialogResult.Yes;
			Hide();
		}

		#endregion
	}
}
