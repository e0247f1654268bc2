/*
 * Lets the user pick groups from an imported data set and merges them, with their member codes and
 * memberships, into the local data set. On load, each non-system group in the import is listed.
 * The list shows whether the local data already has a group of that name and how many of its
 * member codes already exist locally. On Import, each checked group replaces any local group of
 * the same name, its codes are added or overwritten, and its memberships are copied. The caller
 * reads the outcome from DialogResult and sees the merged rows in the DataSet it passed in.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace Lorvolia
{
	public class FrmGroupImport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button _cbCancel;
		private System.Windows.Forms.Button _cbImport;
		private System.Windows.Forms.ColumnHeader _columnHeader1;
		private System.Windows.Forms.ColumnHeader _columnHeader2;
		private System.Windows.Forms.ColumnHeader _columnHeader3;
		private System.Windows.Forms.ColumnHeader _columnHeader4;
		private System.Windows.Forms.ColumnHeader _columnHeader5;
		private System.Windows.Forms.ColumnHeader _columnHeader6;
		private System.ComponentModel.Container _components = null;
		private System.Data.DataSet _dsImport;
		/// <summary>
		/// The import writes to this data set in place, while _dsImport is only ever read.
		/// </summary>
		private System.Data.DataSet _dsLocal;
		private System.Windows.Forms.ListView _lvCodes;
		private System.Windows.Forms.Panel _panel1;
		private System.Windows.Forms.PictureBox _pictureBox1;

		/// <summary>
		/// Only the two references are stored, so every change made here goes into the same DataSet
		/// object the caller handed in.
		/// </summary>
		public FrmGroupImport(ref DataSet dsLocal, DataSet dsImport)
		{
			InitializeComponent();
			this._dsImport = dsImport;
			this._dsLocal = dsLocal;
		}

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGroupImport));
            this._panel1 = new System.Windows.Forms.Panel();
            this._lvCodes = new System.Windows.Forms.ListView();
            this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this._cbCancel = new System.Windows.Forms.Button();
            this._cbImport = new System.Windows.Forms.Button();
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _panel1
            // 
            this._panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._panel1.Controls.Add(this._lvCodes);
            this._panel1.Location = new System.Drawing.Point(8, 8);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(688, 224);
            this._panel1.TabIndex = 0;
            // 
            // _lvCodes
            // 
            this._lvCodes.CheckBoxes = true;
            this._lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader1,
            this._columnHeader6,
            this._columnHeader2,
            this._columnHeader3,
            this._columnHeader4,
            this._columnHeader5});
            this._lvCodes.FullRowSelect = true;
            this._lvCodes.GridLines = true;
            this._lvCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvCodes.HideSelection = false;
            this._lvCodes.Location = new System.Drawing.Point(8, 8);
            this._lvCodes.Name = "_lvCodes";
            this._lvCodes.Size = new System.Drawing.Size(664, 200);
            this._lvCodes.TabIndex = 0;
            this._lvCodes.UseCompatibleStateImageBehavior = false;
            this._lvCodes.View = System.Windows.Forms.View.Details;
            // 
            // _columnHeader1
            // 
            this._columnHeader1.Text = "Group";
            this._columnHeader1.Width = 93;
            // 
            // _columnHeader6
            // 
            this._columnHeader6.Text = "Duplicate";
            // 
            // _columnHeader2
            // 
            this._columnHeader2.Text = "Description";
            this._columnHeader2.Width = 262;
            // 
            // _columnHeader3
            // 
            this._columnHeader3.Text = "Duplicate Members";
            this._columnHeader3.Width = 106;
            // 
            // _columnHeader4
            // 
            this._columnHeader4.Text = "New Members";
            this._columnHeader4.Width = 84;
            // 
            // _columnHeader5
            // 
            this._columnHeader5.Text = "Total";
            this._columnHeader5.Width = 42;
            // 
            // _cbCancel
            // 
            this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCancel.Location = new System.Drawing.Point(624, 256);
            this._cbCancel.Name = "_cbCancel";
            this._cbCancel.Size = new System.Drawing.Size(75, 23);
            this._cbCancel.TabIndex = 1;
            this._cbCancel.Text = "&Cancel";
            // 
            // _cbImport
            // 
            this._cbImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbImport.Location = new System.Drawing.Point(536, 256);
            this._cbImport.Name = "_cbImport";
            this._cbImport.Size = new System.Drawing.Size(75, 23);
            this._cbImport.TabIndex = 2;
            this._cbImport.Text = "&Import";
            this._cbImport.Click += new System.EventHandler(this.cbImport_Click);
            // 
            // _pictureBox1
            // 
            this._pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this._pictureBox1.Location = new System.Drawing.Point(7, 235);
            this._pictureBox1.Name = "_pictureBox1";
            this._pictureBox1.Size = new System.Drawing.Size(183, 50);
            this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pictureBox1.TabIndex = 10;
            this._pictureBox1.TabStop = false;
            // 
            // FrmGroupImport
            // 
            this.AcceptButton = this._cbImport;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cbCancel;
            this.ClientSize = new System.Drawing.Size(700, 286);
            this.Controls.Add(this._pictureBox1);
            this.Controls.Add(this._cbImport);
            this.Controls.Add(this._cbCancel);
            this.Controls.Add(this._panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(720, 328);
            this.MinimumSize = new System.Drawing.Size(720, 328);
            this.Name = "FrmGroupImport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Groups";
            this.Load += new System.EventHandler(this.frmCodeImport_Load);
            this._panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Doubles single quotes so a name can sit inside a quoted DataTable.Select filter, e.g.
		/// O'Neil becomes O''Neil and the filter reads Name = 'O''Neil'.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		private void frmCodeImport_Load(object sender, System.EventArgs e)
		{
			try
			{
				foreach (DataRow dr in _dsImport.Tables["Groups"].Rows)
				{
					// Groups flagged as System in the import are never listed, so they can never
					// be checked and imported.
					if (!(bool)dr["System"]) // Don't import the system group
					{
						ListViewItem lvi = new ListViewItem(dr["Name"].ToString());

						// Without this the per-subitem colours below would be ignored and the
						// row's own style used for every column.
						lvi.UseItemStyleForSubItems = false;

						// Marks the group as a duplicate when the local Groups table has a row
						// with exactly this name. cbImport_Click later tests this "Yes" text at
						// subitem index 1, so the column order here must stay as it is.
						if (_dsLocal.Tables["Groups"].Select("Name = '" + EscapeFilterValue(dr["Name"].ToString()) + "'").Length > 0)
						{
							lvi.SubItems.Add("Yes", Color.Red, this._lvCodes.BackColor, this._lvCodes.Font);
						}
						else
						{
							lvi.SubItems.Add("No", Color.Blue, this._lvCodes.BackColor, this._lvCodes.Font);
						}
					
						lvi.SubItems.Add(dr["Description"].ToString());

						// Count the number of duplicate codes in the group to be imported
						int iDuplicateCodes = CountDuplicateCodes(dr["Name"].ToString());

						// Zero matches shows "None" in blue, and any positive count shows in red.
						if (iDuplicateCodes  < 1) 
						{
							lvi.SubItems.Add("None", Color.Blue, this._lvCodes.BackColor, this._lvCodes.Font);
						}
						else
						{
							lvi.SubItems.Add(iDuplicateCodes.ToString(), Color.Red, this._lvCodes.BackColor, this._lvCodes.Font);
						}

						// Total members is the number of import membership rows for this group.
						// For example, 5 members with 2 already in the local codes gives New
						// Members 3 and Total 5.
						int iCodeCount = _dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(dr["Name"].ToString()) + "'").Length;
						

						lvi.SubItems.Add((iCodeCount - iDuplicateCodes).ToString(), Color.Black, this._lvCodes.BackColor, this._lvCodes.Font);
						lvi.SubItems.Add(iCodeCount.ToString(), Color.Black, this._lvCodes.BackColor, this._lvCodes.Font);

						this._lvCodes.Items.Add(lvi);
					}			
				}
			}
			catch (Exception ee)
			{
				// A missing table or column, or a value that fails a cast, stops the listing here,
				// and any groups already added to the list stay in it.
				MessageBox.Show("The database format is invalid : " + ee.Message);
			}
		}

		private int CountDuplicateCodes(string sGroup)
		{
			// Return the count of any codes that are in the group to be imported and which 
			// already exist in the user's codes
			int iCount = 0;

			// Counts each import membership once for every live local code row with the same code
			// text. The scan is a nested loop over all local codes for each member.
			foreach (DataRow drcm in _dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(sGroup) + "'"))
			{
				foreach (DataRow drc in _dsLocal.Tables["Codes"].Rows)
				{
					// Deleted rows are skipped because reading their current values throws.
					if (drc.RowState != DataRowState.Deleted && drcm["CodeName"].ToString()== drc["Code"].ToString())
					{
						iCount ++;
					}
				}
			}

			return iCount;
		}

		private void cbImport_Click(object sender, System.EventArgs e)
		{
			// No is the default button, and answering No leaves the form open with nothing
			// changed.
			if (MessageBox.Show("Are you sure wish to import the selected items? \nAny duplicate Groups and codes will be replaced.", "Please Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					foreach (ListViewItem lvi in _lvCodes.CheckedItems) 
					{
						// Relies on the "Yes"/"No" text written into the Duplicate column by
						// frmCodeImport_Load.
						if (lvi.SubItems[1].Text == "Yes")
						{
							// Group exist in local data so delete it before import
							foreach (DataRow dr in _dsLocal.Tables["GroupMembership"].Select())
							{
								// Select() hands back a separate array of rows, so deleting rows
								// while looping does not disturb the table's own Rows collection.
								if (dr.RowState != DataRowState.Deleted && dr["GroupName"].ToString() == lvi.Text)
								{
									dr.Delete();
								}
							}
							foreach (DataRow dr in _dsLocal.Tables["ProfileMembership"].Select())
							{
								if (dr.RowState != DataRowState.Deleted && dr["GroupName"].ToString() == lvi.Text)
								{
									dr.Delete();
								}
							}
							// Find needs Name to be the primary key of the local Groups table. The
							// memberships that point at this group are removed first, above.
							_dsLocal.Tables["Groups"].Rows.Find(lvi.Text).Delete();
						}

						// Import group
						string sGroupName = lvi.Text;
						bool bSystem = false;
						// The description comes from the import row found by name, which needs a
						// primary key on the import Groups table.
						string sDescription = (string)_dsImport.Tables["Groups"].Rows.Find(lvi.Text)["Description"];

						// Values are in the column order of Groups: name, system flag,
						// description. An imported group is always stored as non-system.
						object[] items = {sGroupName, bSystem, sDescription};

						_dsLocal.Tables["Groups"].BeginLoadData();
						// Passing false to LoadDataRow leaves the row's state unaccepted, so it is
						// still pending in _dsLocal for whatever later saves the data.
						_dsLocal.Tables["Groups"].LoadDataRow(items, false);
						_dsLocal.Tables["Groups"].EndLoadData();
						
						// Import the codes
						ImportsCodes(lvi.Text);

						// import the group memberships for this group
						foreach (DataRow dr in _dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(lvi.Text) + "'"))
						{
							// Membership rows are copied for every import member of the group,
							// including codes that ImportsCodes skipped because they are system
							// codes.
							object[] itm = {sGroupName, dr["CodeName"]};
							
							_dsLocal.Tables["GroupMembership"].BeginLoadData();
							_dsLocal.Tables["GroupMembership"].LoadDataRow(itm, false);
							_dsLocal.Tables["GroupMembership"].EndLoadData();
						}
					}
				}
				catch (Exception ex)
				{
					// Changes already made to _dsLocal for earlier groups are left in place when
					// this exception is caught.
					MessageBox.Show("The import failed with the following error : " + ex.Message);
					this.DialogResult = DialogResult.Cancel;
					Hide();
					return;
				}

				// Reached only after every checked group has been processed without an exception.
				this.DialogResult = DialogResult.OK;
				Hide();
			}

		}

		private void ImportsCodes(string sGroup)
		{
			// Each member code of the group is merged on its own: skipped, overwritten or created.
			foreach (DataRow drg in _dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(sGroup) + "'"))
			{
				bool bExist = false;
				
				foreach (DataRow drc in _dsLocal.Tables["Codes"].Rows)
				{
					// A matching local system code is left untouched and counts as existing, so it
					// is neither overwritten nor recreated.
					if (drc.RowState != DataRowState.Deleted && drg["CodeName"].ToString() == drc["Code"].ToString() && (bool)drc["System"])
					{
						bExist = true;
						break;
					}
					// A matching local user code gets every field overwritten from the import row
					// of the same code. If the import Codes table has no such code, Find returns
					// null and the access throws, which ends the whole import through the caller's
					// catch.
					if (drc.RowState != DataRowState.Deleted && drg["CodeName"].ToString() == drc["Code"].ToString() && !(bool)drc["System"]) // Don't import the system code
					{
						// Found so update existing user code with imported code data
                        _dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Observation"] = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Observation"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Grade"] = (int)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Grade"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Comments"] = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Comments"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Loss"] = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Loss"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Clock"] = (int)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Clock"];
						// The overwritten code is forced to be a user code and its Refs value is
						// reset to 0, whatever the import row holds.
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["System"] = false;
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Refs"] = 0;
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Diameter"] = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Diameter"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["LossText"] = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["LossText"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["DiameterText"] = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["DiameterText"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Change"] = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Change"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["ChangeText"] = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["ChangeText"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["StartNode"] = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["StartNode"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["EndNode"] = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["EndNode"];
						_dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["ReportAs"] = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["ReportAs"];
                        // These two columns are optional. They are written only when the local
                        // table has them, and they get false when the import lacks the column or
                        // holds DBNull.
                        if (_dsLocal.Tables["Codes"].Columns.Contains("Junction"))
                        {
                            if (_dsImport.Tables["Codes"].Columns.Contains("Junction") && _dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Junction"] != DBNull.Value)
                            {
                                _dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Junction"] = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Junction"];
                            }
                            else
                            {
                                _dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Junction"] = false;
                            }
                        }

                        if (_dsLocal.Tables["Codes"].Columns.Contains("AppendChangeToCode"))
                        {
                            if (_dsImport.Tables["Codes"].Columns.Contains("AppendChangeToCode") && _dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["AppendChangeToCode"] != DBNull.Value)
                            {
                                _dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["AppendChangeToCode"] = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["AppendChangeToCode"];
                            }
                            else
                            {
                                _dsLocal.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["AppendChangeToCode"] = false;
                            }
                        }

						// Breaking after the first match means at most one local row is updated
						// per member.
						bExist = true;
						
						// Stop the search once a match is found

						break;
					}
				}

				// Code does not exist so create it
				if (!bExist && !(bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["System"])
				{
					// Reached only for codes with no live local match that are also not flagged
					// System in the import. New codes start as non-system with Refs 0.
					string sCode = drg["CodeName"].ToString();
					bool bSystem = false;
					string sObservation = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Observation"];
					int iGrade = (int)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Grade"];
					string sComment = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Comments"];
					bool bLoss = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Loss"];
					int iClock = (int)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Clock"];
					int iRef = 0;
					bool bDiameter = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Diameter"];
					string sLossText = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["LossText"];
					string sDiameterText = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["DiameterText"];
					bool bChange = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Change"];
					string sChangeText = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["ChangeText"];
					bool bStartNode = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["StartNode"];
					bool bEndNode = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["EndNode"];
					string sReportAs = (string)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["ReportAs"];
                    bool bJunction = false;
                    bool bAppendChange = false;
                    if (_dsLocal.Tables["Codes"].Columns.Contains("Junction") && _dsImport.Tables["Codes"].Columns.Contains("Junction"))
                    {
                        // Any failure reading the optional flag, such as a DBNull value, is
                        // swallowed and the flag keeps its default of false.
                        try
                        {
                            bJunction = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["Junction"];
                        }
                        catch { }
                    }
                    if (_dsLocal.Tables["Codes"].Columns.Contains("AppendChangeToCode") && _dsImport.Tables["Codes"].Columns.Contains("AppendChangeToCode"))
                    {
                        try
                        {
                            bAppendChange = (bool)_dsImport.Tables["Codes"].Rows.Find(drg["CodeName"].ToString())["AppendChangeToCode"];
                        }
                        catch { }
                    }


					// The values must follow the column order of the local Codes table, from Code
					// through AppendChangeToCode.
					object[] items = { sCode, bSystem, sObservation, iGrade, sComment, bLoss, iClock, iRef, bDiameter, sLossText, sDiameterText, bChange, sChangeText, bStartNode, bEndNode, sReportAs, bJunction, bAppendChange };

					_dsLocal.Tables["Codes"].BeginLoadData();
					// With a primary key on Code, LoadDataRow adds the row as a new, unaccepted
					// row because no live local row has this code.
					_dsLocal.Tables["Codes"].LoadDataRow(items, false);
					_dsLocal.Tables["Codes"].EndLoadData();
				}
			}
		}
	}
}
