/*
 * Lets the user choose a colour for each of five severity levels. The constructor creates five
 * ColorButtons, places each one beside its label in the panel, and loads its starting colour from
 * DataManager.GetGradeColour. Clicking a button opens a ColorPaletteDialog just below it, and a
 * colour accepted there changes only that button. Reset swaps in DataManager's default colours. Ok
 * writes all five button colours back through SetGradeColour and closes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Lorvolia
{
	/// <summary>
	/// Edits the five severity colours. Stored colours change only in cbOk_Click, so Cancel, Reset
	/// alone or closing the form leave DataManager untouched.
	/// </summary>
	public class FrmGrades : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button _cbCancel;
		private System.Windows.Forms.Button _cbOk;
		private System.ComponentModel.Container _components = null;
		private System.Windows.Forms.Label _label2;
		private System.Windows.Forms.Label _label3;
		private System.Windows.Forms.Label _label4;
		private System.Windows.Forms.Label _label5;
		private System.Windows.Forms.Label _label6;
		private System.Windows.Forms.Panel _panel1;
        private Button butReset;
		private System.Windows.Forms.PictureBox _pictureBox1;
        /// <summary>
        /// Each button holds the pending colour for the severity number that matches its suffix,
        /// from 1 to 5, until Ok stores it. The buttons are created with the fields, so they exist
        /// before the constructor body runs.
        /// </summary>
        private ColorButton _clb1 = new ColorButton();
        private ColorButton _clb2 = new ColorButton();
        private ColorButton _clb3 = new ColorButton();
        private ColorButton _clb4 = new ColorButton();
        private ColorButton _clb5 = new ColorButton();

		public FrmGrades()
		{
			// This call must come first, because the button code below reads the label positions
			// and adds the buttons to _panel1, and both stay null until InitializeComponent
			// creates them.
			InitializeComponent();

            _clb1.Size = new Size(100, 21);
            // Each button sits 100 px right of its label on the same row. The label is 56 wide at
            // X 8, so the button spans 108 to 208 inside the 368-wide panel.
            _clb1.Location = new System.Drawing.Point(_label2.Location.X + 100, _label2.Location.Y);
            // All five buttons share this handler, which works only from sender.
            _clb1.Click +=new EventHandler(colorButton_Click);
            // BackColor only gives the button the normal control background. CenterColor is the
            // property that holds the severity colour, and cbOk_Click reads it back from there.
            _clb1.BackColor = SystemColors.Control;
            _clb1.CenterColor = DataManager.GetGradeColour(1);
            // The name is the severity number as text; the click handler goes by sender, not by
            // this name.
            _clb1.Name = "1";
            _panel1.Controls.Add(_clb1);

            _clb2.Size = new Size(100, 21);
            // The labels sit 32 px apart, at Y 8, 40, 72, 104 and 136, so the buttons stack the
            // same way. The last button, 21 px high at Y 136, ends at 157, which is inside the
            // 160-px panel.
            _clb2.Location = new System.Drawing.Point(_label3.Location.X + 100, _label3.Location.Y);
            _clb2.Click += new EventHandler(colorButton_Click);
            _clb2.BackColor = SystemColors.Control;
            _clb2.CenterColor = DataManager.GetGradeColour(2);
            _clb2.Name = "2";
            _panel1.Controls.Add(_clb2);

            _clb3.Size = new Size(100, 21);
            _clb3.Location = new System.Drawing.Point(_label4.Location.X + 100, _label4.Location.Y);
            _clb3.Click += new EventHandler(colorButton_Click);
            _clb3.BackColor = SystemColors.Control;
            _clb3.CenterColor = DataManager.GetGradeColour(3);
            _clb3.Name = "3";
            _panel1.Controls.Add(_clb3);

            _clb4.Size = new Size(100, 21);
            _clb4.Location = new System.Drawing.Point(_label5.Location.X + 100, _label5.Location.Y);
            _clb4.Click += new EventHandler(colorButton_Click);
            _clb4.BackColor = SystemColors.Control;
            _clb4.CenterColor = DataManager.GetGradeColour(4);
            _clb4.Name = "4";
            _panel1.Controls.Add(_clb4);

            _clb5.Size = new Size(100, 21);
            _clb5.Location = new System.Drawing.Point(_label6.Location.X + 100, _label6.Location.Y);
            _clb5.Click += new EventHandler(colorButton_Click);
            _clb5.BackColor = SystemColors.Control;
            _clb5.CenterColor = DataManager.GetGradeColour(5);
            _clb5.Name = "5";
            _panel1.Controls.Add(_clb5);
            
        }

		/// <summary>
		/// The five ColorButtons are children of _panel1, so base.Dispose disposes them along with
		/// the other controls through the control tree.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (_components != null) 
				{
					_components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGrades));
            this._panel1 = new System.Windows.Forms.Panel();
            this._label3 = new System.Windows.Forms.Label();
            this._label4 = new System.Windows.Forms.Label();
            this._label5 = new System.Windows.Forms.Label();
            this._label6 = new System.Windows.Forms.Label();
            this._label2 = new System.Windows.Forms.Label();
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._cbCancel = new System.Windows.Forms.Button();
            this._cbOk = new System.Windows.Forms.Button();
            this.butReset = new System.Windows.Forms.Button();
            this._panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _panel1
            // 
            this._panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._panel1.Controls.Add(this._label3);
            this._panel1.Controls.Add(this._label4);
            this._panel1.Controls.Add(this._label5);
            this._panel1.Controls.Add(this._label6);
            this._panel1.Controls.Add(this._label2);
            this._panel1.Location = new System.Drawing.Point(8, 8);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(368, 160);
            this._panel1.TabIndex = 0;
            // 
            // _label3
            // 
            this._label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label3.Location = new System.Drawing.Point(8, 40);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(56, 24);
            this._label3.TabIndex = 5;
            this._label3.Text = "Severity 2";
            // 
            // _label4
            // 
            this._label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label4.Location = new System.Drawing.Point(8, 72);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(56, 24);
            this._label4.TabIndex = 4;
            this._label4.Text = "Severity 3";
            // 
            // _label5
            // 
            this._label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label5.Location = new System.Drawing.Point(8, 104);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(56, 24);
            this._label5.TabIndex = 3;
            this._label5.Text = "Severity 4";
            // 
            // _label6
            // 
            this._label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label6.Location = new System.Drawing.Point(8, 136);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(56, 24);
            this._label6.TabIndex = 2;
            this._label6.Text = "Severity 5";
            // 
            // _label2
            // 
            this._label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label2.Location = new System.Drawing.Point(8, 8);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(56, 24);
            this._label2.TabIndex = 1;
            this._label2.Text = "Severity 1";
            // 
            // _pictureBox1
            // 
            this._pictureBox1.Image = global::Lorvolia.Properties.Resources.lorvolia300;
            this._pictureBox1.Location = new System.Drawing.Point(8, 176);
            this._pictureBox1.Name = "_pictureBox1";
            this._pictureBox1.Size = new System.Drawing.Size(202, 56);
            this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pictureBox1.TabIndex = 1;
            this._pictureBox1.TabStop = false;
            // 
            // _cbCancel
            // 
            this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCancel.Location = new System.Drawing.Point(304, 208);
            this._cbCancel.Name = "_cbCancel";
            this._cbCancel.Size = new System.Drawing.Size(75, 23);
            this._cbCancel.TabIndex = 2;
            this._cbCancel.Text = "&Cancel";
            // 
            // _cbOk
            // 
            this._cbOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOk.Location = new System.Drawing.Point(216, 208);
            this._cbOk.Name = "_cbOk";
            this._cbOk.Size = new System.Drawing.Size(75, 23);
            this._cbOk.TabIndex = 3;
            this._cbOk.Text = "&Ok";
            this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // butReset
            // 
            this.butReset.Location = new System.Drawing.Point(216, 176);
            this.butReset.Name = "butReset";
            this.butReset.Size = new System.Drawing.Size(75, 21);
            this.butReset.TabIndex = 4;
            this.butReset.Text = "Reset";
            this.butReset.UseVisualStyleBackColor = true;
            this.butReset.Click += new System.EventHandler(this.butReset_Click);
            // 
            // FrmGrades
            // 
            this.AcceptButton = this._cbOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cbCancel;
            this.ClientSize = new System.Drawing.Size(384, 238);
            this.Controls.Add(this.butReset);
            this.Controls.Add(this._cbOk);
            this.Controls.Add(this._cbCancel);
            this.Controls.Add(this._pictureBox1);
            this.Controls.Add(this._panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmGrades";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Severity Colours";
            this.Load += new System.EventHandler(this.frmGrades_Load);
            this._panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}

        private void colorButton_Click(object sender, EventArgs e)
        {
            // The cast succeeds because this handler is attached only to the five ColorButtons in
            // the constructor. Any other sender would throw InvalidCastException.
            ColorButton cb = (ColorButton)sender;

            // The palette is placed from the button's bottom-left corner, converted with the
            // form's PointToScreen.
            Point screen = new Point(cb.Left, cb.Top + cb.Height);
            screen = PointToScreen(screen);

            // ShowDialog is modal, so the code below runs only after the palette closes. The using
            // block then disposes the palette dialog.
            using (ColorPaletteDialog cpd = new ColorPaletteDialog(screen.X, screen.Y))
            {
                cpd.ShowDialog();
                // Only OK changes the colour; any other way of closing the palette leaves the
                // button as it was.
                if (cpd.DialogResult == DialogResult.OK)
                {
                    cb.CenterColor = cpd.Color;
                }
                this.Invalidate();
            }

        }

        private void frmGrades_Load(object sender, System.EventArgs e)
		{

		}

		private void cbOk_Click(object sender, System.EventArgs e)
		{
            // ToArgb packs alpha and RGB into one int; opaque red gives 0xFFFF0000, which is
            // -65536.
            DataManager.SetGradeColour(1, _clb1.CenterColor.ToArgb());
            DataManager.SetGradeColour(2, _clb2.CenterColor.ToArgb());
            DataManager.SetGradeColour(3, _clb3.CenterColor.ToArgb());
            DataManager.SetGradeColour(4, _clb4.CenterColor.ToArgb());
            DataManager.SetGradeColour(5, _clb5.CenterColor.ToArgb());

			// _cbOk's own DialogResult would also close the dialog. Setting the result here, after
			// the five colours are saved, makes the caller's ShowDialog return OK only once the
			// colours are stored.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

        /// <summary>
        /// Changes the buttons only; the defaults are stored only if the user then presses Ok.
        /// </summary>
        public void SetDefaultColors()
        {
            // Uses the same 1-to-5 numbering as GetGradeColour, so each button gets the default
            // for its own severity.
            _clb1.CenterColor = DataManager.GetDefaultGradeColour(1);
            _clb2.CenterColor = DataManager.GetDefaultGradeColour(2);
            _clb3.CenterColor = DataManager.GetDefaultGradeColour(3);
            _clb4.CenterColor = DataManager.GetDefaultGradeColour(4);
            _clb5.CenterColor = DataManager.GetDefaultGradeColour(5);
            // Each button is invalidated so the new colours are painted now.
            _clb1.Invalidate();
            _clb2.Invalidate();
            _clb3.Invalidate();
            _clb4.Invalidate();
            _clb5.Invalidate();
        }

        private void butReset_Click(object sender, EventArgs e)
        {
            // The dialog stays open after Reset, so the user can still adjust single colours
            // before pressing Ok or Cancel.
            this.SetDefaultColors();
            this.Invalidate();
        }
    }
}
