/*
 * Shows a small borderless, always-on-top prompt that reads one line of text and returns it in
 * StrVal after OK. Depending on the constructor, it is centred or placed above a given point, can
 * block values found in an exclusion list, and can upper-case the result. Setting IsNumeric limits
 * keystrokes to a decimal number with at most two digits after the point.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Lorvolia
{
	public class FrmGetValue : System.Windows.Forms.Form
	{
		private readonly ArrayList _alExclude;
		private readonly bool _bExclude;
		private bool _isNumeric;
		private Button _cbCancel;
		private Button _cbOk;
		private readonly Container _components;
		private ErrorProvider _ep;
		private Label _lbDetails;
		private readonly int _nLeft;
		private readonly int _nTop;
		public string StrVal;
		private System.ComponentModel.IContainer components;
		private TextBox _tbData;
		private readonly bool _bCapital = true;

	    /// <summary>
	    /// Places the form so its bottom edge sits at nStartTop. For example, a form 118 high with
	    /// nStartTop 500 gets Top 382. The result is upper-cased by default.
	    /// </summary>
	    public FrmGetValue(string strDetails, string strDefaultData, int nStartLeft, int nStartTop)
		{
			InitializeComponent();
			_lbDetails.Text = strDetails;
			_tbData.Text = strDefaultData;
			_tbData.SelectAll();
			_tbData.Focus();
			_nTop = nStartTop;
			_nLeft = nStartLeft;
			StartPosition = FormStartPosition.Manual;
			Top = _nTop - Height;
			Left = _nLeft;
		}

		public FrmGetValue(string strDetails, string strDefaultData)
		{
			StartPosition = FormStartPosition.CenterParent;
			InitializeComponent();
            
			_lbDetails.Text = strDetails;
			_tbData.Text = strDefaultData;
			_tbData.SelectAll();
			_tbData.Focus();
			_bCapital = false;
		}

		/// <summary>
		/// Only this constructor turns on the exclusion check, and alExclude is then read on every
		/// text change.
		/// </summary>
		public FrmGetValue(string strDetails, string strDefaultData, int nStartLeft, int nStartTop, ArrayList alExclude, bool bCapital)
		{
			InitializeComponent();

			_lbDetails.Text = strDetails;
			_tbData.Text = strDefaultData;
			_nTop = nStartTop;
			_nLeft = nStartLeft;
			_alExclude = alExclude;
			_bExclude = true;
			_bCapital = bCapital;

			StartPosition = FormStartPosition.Manual;
			Top = _nTop - Height;
			Left = _nLeft;
		}

		public bool IsNumeric
		{
			get { return _isNumeric; }
			set { _isNumeric = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _components != null)
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._cbOk = new System.Windows.Forms.Button();
			this._cbCancel = new System.Windows.Forms.Button();
			this._lbDetails = new System.Windows.Forms.Label();
			this._tbData = new System.Windows.Forms.TextBox();
			this._ep = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._ep)).BeginInit();
			this.SuspendLayout();
			// 
			// _cbOk
			// 
			this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOk.Location = new System.Drawing.Point(8, 88);
			this._cbOk.Name = "_cbOk";
			this._cbOk.Size = new System.Drawing.Size(75, 23);
			this._cbOk.TabIndex = 0;
			this._cbOk.Text = "Ok";
			this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
			// 
			// _cbCancel
			// 
			this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbCancel.Location = new System.Drawing.Point(174, 88);
			this._cbCancel.Name = "_cbCancel";
			this._cbCancel.Size = new System.Drawing.Size(75, 23);
			this._cbCancel.TabIndex = 1;
			this._cbCancel.Text = "Cancel";
			// 
			// _lbDetails
			// 
			this._lbDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDetails.Location = new System.Drawing.Point(8, 8);
			this._lbDetails.Name = "_lbDetails";
			this._lbDetails.Size = new System.Drawing.Size(232, 40);
			this._lbDetails.TabIndex = 2;
			// 
			// _tbData
			// 
			this._tbData.Location = new System.Drawing.Point(10, 48);
			this._tbData.MaxLength = 50;
			this._tbData.Multiline = true;
			this._tbData.Name = "_tbData";
			this._tbData.Size = new System.Drawing.Size(240, 40);
			this._tbData.TabIndex = 0;
			this._tbData.TextChanged += new System.EventHandler(this.tbData_TextChanged);
			this._tbData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._tbData_KeyPress);
			// 
			// _ep
			// 
			this._ep.ContainerControl = this;
			// 
			// FrmGetValue
			// 
			this.AcceptButton = this._cbOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cbCancel;
			this.ClientSize = new System.Drawing.Size(272, 118);
			this.ControlBox = false;
			this.Controls.Add(this._tbData);
			this.Controls.Add(this._lbDetails);
			this.Controls.Add(this._cbCancel);
			this.Controls.Add(this._cbOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmGetValue";
			this.Opacity = 0.9;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmGetValue_Load);
			((System.ComponentModel.ISupportInitialize)(this._ep)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void frmGetValue_Load(object sender, EventArgs e)
		{
			BringToFront();
			Focus();
			_tbData.Focus();
			_tbData.SelectionStart = 0;
			_tbData.SelectionLength = _tbData.Text.Length;

			// Runs the exclusion check once against the default text, so OK starts disabled if
			// that value is already taken.
			tbData_TextChanged(null, null);
		}

		private void cbOk_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			if (_bCapital)
			{
				StrVal = _tbData.Text.ToUpper();
			}
			else
			{
				StrVal = _tbData.Text;
			}

			Hide();
		}

		/// <summary>
		/// When the result will be upper-cased, matching ignores case. With an exclusion list
		/// holding 'ABC', typing 'abc' disables OK. Otherwise only an exact match blocks the value.
		/// </summary>
		private void tbData_TextChanged(object sender, EventArgs e)
		{	
			if(_bExclude)
			{
				bool bContinue = true;

				if(_alExclude.Count > 0)
				{
					foreach(string s in _alExclude)
					{
						if(!_bCapital)
						{
							if(_tbData.Text == s)
							{
								bContinue = false;
								break;
							}
						}
						else
						{
							if(_tbData.Text.ToLower() == s.ToLower())
							{
								bContinue = false;
								break;
							}
						}
					}
				}

				if(bContinue)
				{
					_ep.SetError(_tbData, "");
					_cbOk.Enabled = true;
				}
				else
				{
					_ep.SetError(_tbData, "This value is already in use");
					_cbOk.Enabled = false;
				}
			}
		}

		/// <summary>
		/// In numeric mode, allows digits, control keys and a single '.'. Once two digits follow
		/// the point, as in '12.34', further digits are refused. If text is selected at that
		/// length, the box is cleared first so the keystroke replaces it.
		/// </summary>
		private void _tbData_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (IsNumeric)
			{
				char decimalSeperator = Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
				if (!(char.IsDigit(e.KeyChar)) && !(char.IsControl(e.KeyChar)))
				{
					if (e.KeyChar == '.' && ((TextBox)sender).Text.IndexOf(".") == -1)
					{
						//Get Out
					}
					else
					{
						e.Handled = true;
					}
				}
				else
				{
					if (((TextBox)sender).SelectionLength > 0 && ((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(".") + 3)
					{
						((TextBox)sender).Clear();
					}
					if (((TextBox)sender).Text.IndexOf(".") != -1  && char.IsDigit(e.KeyChar))
					{
						if (((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(".") + 3)
						{
							e.Handled = true;
						}
					}
				}
			}
		}
	}
}
