/*
 * Shows a licensing dialog that decides, on load, whether the program may continue, using the
 * license string and evaluation day count that DataManager stores. A full key is accepted by
 * ValidateLicense. Otherwise a value starting with "EVAL" is read as the trial's start time in
 * ticks, and Continue is enabled only while the 30-day trial holds. Buttons let the user start a
 * trial or enter a key, which is then validated and saved. Continue closes the dialog with
 * DialogResult.OK, and LicenseValid runs the same key check without showing the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Security;

namespace Lorvolia
{
	/// <summary>
	/// Summary description for frmLicense.
	/// </summary>
	public class FrmLicense : System.Windows.Forms.Form
	{
		
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button cbContinue;
		private System.Windows.Forms.Button cbExit;
		private System.Windows.Forms.Label lbStatus;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button cbBeginEval;
		private System.Windows.Forms.Label lbEvaluationDetails;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox tbKey;
		private System.Windows.Forms.Button cbRegister;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Filled by reference from DataManager.IsLicensed in the Load handler, then reused by the
		/// evaluation branches there.
		/// </summary>
		private string strLicense;

		public FrmLicense()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Check the Lorvolia License
		/// </summary>
		/// <returns>True if Licensed</returns>
		public static bool LicenseValid()
		{
			try
			{
				// A missing license returns early; only then is the second overload called to
				// fetch the stored value.
				if (!DataManager.IsLicensed()) return false;
				string strLicense = "";
				DataManager.IsLicensed(ref strLicense);

				if (ValidateLicense(strLicense)) return true;
				else return false;
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Validate the License key
		/// </summary>
		/// <param name="strLicense"> License key</param>
		/// <returns></returns>
		public static bool ValidateLicense(string strLicense)
		{
			bool valid = false;
			try
			{

				// A key is four leading characters, a middle part and four trailing characters. A
				// key shorter than eight characters, or a null key, throws here and is caught
				// below as invalid.
				string str1 = strLicense.Substring(0,4);
				string str2 = strLicense.Substring(strLicense.Length - 4);
				string str3 = strLicense.Substring(4, strLicense.Length - 8);			

				string value = "LetMeIntoThisSoftwareIHavePaidMyDues";
                // HashPasswordForStoringInConfigFile returns 32 uppercase hex digits, so a
                // matching key is exactly 40 characters long, split 4 + 32 + 4.
                string Key = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(value, "md5");
				string strSpecialChars = "1257";
			
				if (str3 == Key)
				{
					bool found= false;
					valid = true;
					// Each of the eight prefix and suffix characters must be one of the digits in
					// strSpecialChars. The first character that matches none of them stops the
					// loop with valid false.
					foreach (char ch1 in (str1 + str2).ToCharArray()) 
					{
						foreach (char ch2 in strSpecialChars.ToCharArray()) 
						{
							// Reset for every candidate, so after the inner loop found is true
							// only if a match caused the break.
							found = false;
							if(ch1 == ch2)
							{
								found = true;
								break;
							}
						}
						if (!found) 
						{
							valid = found;
							break;
						}	
					}
				}
				else 
				{
					valid = false;
				}
			}
			catch 
			{
				valid = false;
			}
			return valid;
		}

		/// <summary>
		/// Required method for Designer support -
		/// do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmLicense));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbKey = new System.Windows.Forms.TextBox();
			this.cbRegister = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lbEvaluationDetails = new System.Windows.Forms.Label();
			this.cbBeginEval = new System.Windows.Forms.Button();
			this.lbStatus = new System.Windows.Forms.Label();
			this.cbContinue = new System.Windows.Forms.Button();
			this.cbExit = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(576, 144);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Linen;
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.lbStatus);
			this.panel1.Location = new System.Drawing.Point(16, 152);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(536, 232);
			this.panel1.TabIndex = 1;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbKey);
			this.groupBox2.Controls.Add(this.cbRegister);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 112);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(520, 96);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "License";
			// 
			// tbKey
			// 
			this.tbKey.AllowDrop = true;
			this.tbKey.AutoSize = false;
			this.tbKey.Enabled = false;
			this.tbKey.Location = new System.Drawing.Point(8, 16);
			this.tbKey.Multiline = true;
			this.tbKey.Name = "tbKey";
			this.tbKey.Size = new System.Drawing.Size(504, 48);
			this.tbKey.TabIndex = 6;
			this.tbKey.Text = "";
			// 
			// cbRegister
			// 
			this.cbRegister.Enabled = false;
			this.cbRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbRegister.Location = new System.Drawing.Point(408, 64);
			this.cbRegister.Name = "cbRegister";
			this.cbRegister.Size = new System.Drawing.Size(104, 23);
			this.cbRegister.TabIndex = 4;
			this.cbRegister.Text = "Register";
			this.cbRegister.Click += new System.EventHandler(this.cbRegister_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lbEvaluationDetails);
			this.groupBox1.Controls.Add(this.cbBeginEval);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(520, 56);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Evaluation";
			// 
			// lbEvaluationDetails
			// 
			this.lbEvaluationDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbEvaluationDetails.Location = new System.Drawing.Point(120, 16);
			this.lbEvaluationDetails.Name = "lbEvaluationDetails";
			this.lbEvaluationDetails.Size = new System.Drawing.Size(392, 23);
			this.lbEvaluationDetails.TabIndex = 5;
			// 
			// cbBeginEval
			// 
			this.cbBeginEval.Enabled = false;
			this.cbBeginEval.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbBeginEval.Location = new System.Drawing.Point(8, 16);
			this.cbBeginEval.Name = "cbBeginEval";
			this.cbBeginEval.Size = new System.Drawing.Size(104, 23);
			this.cbBeginEval.TabIndex = 3;
			this.cbBeginEval.Text = "Begin Evaluation";
			this.cbBeginEval.Click += new System.EventHandler(this.cbBeginEval_Click);
			// 
			// lbStatus
			// 
			this.lbStatus.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbStatus.Location = new System.Drawing.Point(16, 8);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(504, 40);
			this.lbStatus.TabIndex = 0;
			// 
			// cbContinue
			// 
			this.cbContinue.Enabled = false;
			this.cbContinue.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbContinue.Location = new System.Drawing.Point(376, 392);
			this.cbContinue.Name = "cbContinue";
			this.cbContinue.TabIndex = 2;
			this.cbContinue.Text = "Continue";
			this.cbContinue.Click += new System.EventHandler(this.cbContinue_Click);
			// 
			// cbExit
			// 
			this.cbExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cbExit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbExit.Location = new System.Drawing.Point(472, 392);
			this.cbExit.Name = "cbExit";
			this.cbExit.TabIndex = 3;
			this.cbExit.Text = "Exit";
			// 
			// frmLicense
			// 
			this.AcceptButton = this.cbContinue;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.cbExit;
			this.ClientSize = new System.Drawing.Size(566, 428);
			this.Controls.Add(this.cbExit);
			this.Controls.Add(this.cbContinue);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(576, 464);
			this.MinimumSize = new System.Drawing.Size(576, 464);
			this.Name = "frmLicense";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Lorvolia Licensing";
			this.Load += new System.EventHandler(this.frmLicense_Load);
			this.panel1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void frmLicense_Load(object sender, System.EventArgs e)
		{
			// Hiding the control box leaves Exit and Continue as the only ways to close the form.
			ControlBox = false;
			if (DataManager.IsLicensed(ref strLicense))
			{
				if (ValidateLicense(strLicense))
				{
					cbContinue.Enabled = true;
					lbStatus.Text = "This Product Is Licensed";
				}
				else 
				{
                    // Requires text after the "EVAL;" prefix so that Substring(5) below has digits
                    // to parse.
                    if (strLicense.Length > 5)
					{
						if (strLicense.Substring(0,4) == "EVAL")
						{
							DateTime dtLicensedFrom;
							try
							{
								// The text after "EVAL;" is parsed as base-10 ticks. A parse or
								// range failure is handled as an invalid key, and 31 is stored so
								// the trial counts as used up.
								dtLicensedFrom = new DateTime(Convert.ToInt64(strLicense.Substring(5), 10));
							}
							catch 
							{
								lbStatus.Text = "The License Key Is Invalid.  You must register this product.";
								cbRegister.Enabled = true;
								tbKey.Enabled = true;
								DataManager.SetEvaluationDays(31); // 31 Means that have a dodgy Key
								return;
							}
							TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - dtLicensedFrom.Ticks);
							int actualEvalDays;
							try
							{
								actualEvalDays = DataManager.GetEvaluationDays();
							}
							catch
							{
								lbStatus.Text = "Your evaluation has expired (Security Tampered).  You must register this product.";
								cbRegister.Enabled = true;
								tbKey.Enabled = true;
								DataManager.SetEvaluationDays(31); // 31 Means that have a dodgy Key
								return;
							}

							// Example: the trial started 12 days ago and 10 days are stored. Then
							// 12 is not below 10, so the user sees 18 days remaining and 12 is
							// saved. If the clock is set back so only 8 days appear elapsed, the
							// next branch fires instead.
							if (ts.Days > 30 || actualEvalDays > 30)
							{
								lbStatus.Text = "Your evaluation has expired.  You must register this product.";
								cbRegister.Enabled = true;
								tbKey.Enabled = true;
								DataManager.SetEvaluationDays(31);
							}
							else if (ts.Days < actualEvalDays)
							{
								lbStatus.Text = "Your evaluation has expired (System Time Tampered).  You must register this product.";
								cbRegister.Enabled = true;
								tbKey.Enabled = true;
								DataManager.SetEvaluationDays(31);
							}
							else 
							{
								lbStatus.Text = "Evaluation License Found : " + (30 - ts.Days).ToString() + " Days Remaining";
								cbContinue.Enabled = true;
								cbRegister.Enabled = true;
								tbKey.Enabled = true;
								// Saving the elapsed days lets the next load detect a system clock
								// that has been moved backwards.
								DataManager.SetEvaluationDays(ts.Days);
							}
						}
						else 
						{
							lbStatus.Text = "The License Key Is Invalid.  You must register this product.";
							cbRegister.Enabled = true;
							tbKey.Enabled = true;
							DataManager.SetEvaluationDays(31);
						}
					}
					else
					{
						lbStatus.Text = "The License Key Is Invalid.  You must register this product.";
						cbRegister.Enabled = true;
						tbKey.Enabled = true;
						DataManager.SetEvaluationDays(31);
					}
				}
			}
			else 
			{
				cbRegister.Enabled = true;
				cbBeginEval.Enabled = true;
				tbKey.Enabled = true;
				lbStatus.Text = "No License Exists.  You may register or begin a 30 day trial.";
			}

		}

		private void cbBeginEval_Click(object sender, System.EventArgs e)
		{
			// Writes a provisional start of now. The value returned by SetEvaluationDays(0) is
			// then checked as the number of days already used.
			if (DataManager.SetLicense("EVAL;" + DateTime.Now.Ticks.ToString()))
			{
				int i = DataManager.SetEvaluationDays(0);
				if (i < 0 || i > 30)
				{
					DataManager.SetLicense("");
					lbStatus.Text = "Your evaluation has expired.  You must register this product.";
					cbRegister.Enabled = true;
					tbKey.Enabled = true;
					cbContinue.Enabled = false;
					DataManager.SetEvaluationDays(31);
				}
				else
				{
					lbStatus.Text = "Evaluation License Found : " + (30 - i).ToString() + " Days Remaining.";
					cbContinue.Enabled = true;
					cbBeginEval.Enabled = false;
					// Moves the stored start back by i days so that elapsed days resume from i.
					// With i = 5, the next load computes ts.Days as 5.
					DataManager.SetLicense("EVAL;" + (TimeSpan.FromTicks(DateTime.Now.Ticks).Ticks - TimeSpan.FromDays(i).Ticks).ToString());
				}
			}
			else 
			{
				throw new System.Exception("Failed to create Evaluation License.");
			}
		}

		private void cbContinue_Click(object sender, System.EventArgs e)
		{
			// The caller reads OK as permission to proceed; the form is hidden rather than closed.
			this.DialogResult = DialogResult.OK;
			this.Hide();
		}

		private void cbRegister_Click(object sender, System.EventArgs e)
		{
			// Only full keys pass here; typing an "EVAL;" value fails validation.
			if (ValidateLicense(tbKey.Text))
			{
				MessageBox.Show("Thankyou for registering this software.");
				DataManager.SetLicense(tbKey.Text);
				tbKey.Enabled = false;
				cbRegister.Enabled = false;
				cbContinue.Enabled = true;
				lbStatus.Text = "This Product Is Licensed";
			}
			else 
			{
				MessageBox.Show("The License entered was not valid. \nPlease check carefully.");
			}
		}
	}
}
