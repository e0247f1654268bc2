/*
 * Lets the user pick non-system groups from an imported DataSet and merge them, with their member
 * codes and memberships, into a local DataSet. On load, the form lists each importable group with
 * counts of member codes already present locally. The Import handler then walks the checked rows
 * in order: it replaces any existing local group, brings in the group's codes through
 * ImportsCodes, and re-adds its memberships. Both DataSets are held as fields, and all changes are
 * written straight into the local one. The caller reads DialogResult once the form is hidden.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorvolia
{
	public class frmGroupImport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView lvCodes;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button cbCancel;
		private System.Windows.Forms.Button cbImport;
		/// <summary>
		/// Target of the merge; rows are added, changed and deleted on this same object, so the
		/// caller sees every edit.
		/// </summary>
		private System.Data.DataSet dsLocal;
		/// <summary>
		/// Source of the merge; it is only read, through its Groups, GroupMembership and Codes
		/// tables.
		/// </summary>
		private System.Data.DataSet dsImport;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// dsLocal is taken by ref, but only the object reference is stored. Changes made later
		/// through the field reach the caller's DataSet object.
		/// </summary>
		public frmGroupImport(ref System.Data.DataSet dsLocal, System.Data.DataSet dsImport) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.dsImport  = dsImport;
			this.dsLocal   = dsLocal;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit Dispose, not from the finalizer path.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmGroupImport));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lvCodes = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.cbCancel = new System.Windows.Forms.Button();
			this.cbImport = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.lvCodes);
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(688, 224);
			this.panel1.TabIndex = 0;
			// 
			// lvCodes
			// 
			this.lvCodes.CheckBoxes = true;
			this.lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader1,
																					  this.columnHeader6,
																					  this.columnHeader2,
																					  this.columnHeader3,
																					  this.columnHeader4,
																					  this.columnHeader5});
			this.lvCodes.FullRowSelect = true;
			this.lvCodes.GridLines = true;
			this.lvCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvCodes.HideSelection = false;
			this.lvCodes.Location = new System.Drawing.Point(8, 8);
			this.lvCodes.Name = "lvCodes";
			this.lvCodes.Size = new System.Drawing.Size(664, 200);
			this.lvCodes.TabIndex = 0;
			this.lvCodes.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Group";
			this.columnHeader1.Width = 93;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Duplicate";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Description";
			this.columnHeader2.Width = 262;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Duplicate Members";
			this.columnHeader3.Width = 106;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "New Members";
			this.columnHeader4.Width = 84;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Total";
			this.columnHeader5.Width = 42;
			// 
			// cbCancel
			// 
			this.cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbCancel.Location = new System.Drawing.Point(624, 256);
			this.cbCancel.Name = "cbCancel";
			this.cbCancel.TabIndex = 1;
			this.cbCancel.Text = "&Cancel";
			// 
			// cbImport
			// 
			this.cbImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbImport.Location = new System.Drawing.Point(536, 256);
			this.cbImport.Name = "cbImport";
			this.cbImport.TabIndex = 2;
			this.cbImport.Text = "&Import";
			this.cbImport.Click += new System.EventHandler(this.cbImport_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 240);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(208, 50);
			this.pictureBox1.TabIndex = 10;
			this.pictureBox1.TabStop = false;
			// 
			// frmGroupImport
			// 
			this.AcceptButton = this.cbImport;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cbCancel;
			this.ClientSize = new System.Drawing.Size(710, 292);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cbImport);
			this.Controls.Add(this.cbCancel);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(720, 328);
			this.MinimumSize = new System.Drawing.Size(720, 328);
			this.Name = "frmGroupImport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Groups";
			this.Load += new System.EventHandler(this.frmCodeImport_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills lvCodes with one unchecked row per imported group, in the column order Group,
		/// Duplicate, Description, Duplicate Members, New Members, Total.
		/// </summary>
		private void frmCodeImport_Load(object sender, System.EventArgs e)
		{
			Utils.DisableCloseButton(this.Handle.ToInt32());
			try
			{
				// Any missing table, missing column or failed cast stops the fill part-way and is
				// reported as an invalid database format.
				foreach (System.Data.DataRow r in dsImport.Tables["Groups"].Rows)
				{
					// System groups are never listed, so they can never be imported.
					if (!((bool)r["System"]))
					{
						ListViewItem li = new ListViewItem(r["Name"].ToString());
						// Without this, the per-subitem colours passed below would be ignored.
						li.UseItemStyleForSubItems = false;
						// Single quotes are doubled so names such as O'Brien do not break the
						// Select filter expression. The resulting "Yes" text is what
						// cbImport_Click later tests to decide whether to delete the local group
						// first.
						if (dsLocal.Tables["Groups"].Select("Name = '" + r["Name"].ToString().Replace("'", "''") + "'").Length > 0)
							li.SubItems.Add("Yes",Color.Red,this.lvCodes.BackColor,this.lvCodes.Font);
						else
							li.SubItems.Add("No",Color.Blue,this.lvCodes.BackColor,this.lvCodes.Font);
						li.SubItems.Add(r["Description"].ToString());
						// Example: a group whose imported membership lists 5 codes, 2 of which
						// exist locally, shows 2 in red, then 3 new and 5 total.
						int iDuplicates = CountDuplicateCodes(r["Name"].ToString());
						if (iDuplicates < 1)
							li.SubItems.Add("None",Color.Blue,this.lvCodes.BackColor,this.lvCodes.Font);
						else
							li.SubItems.Add(iDuplicates.ToString(),Color.Red,this.lvCodes.BackColor,this.lvCodes.Font);
						int iCodesInGroup = dsImport.Tables["GroupMembership"].Select("GroupName = '" + r["Name"].ToString().Replace("'", "''") + "'").Length;
						li.SubItems.Add((iCodesInGroup - iDuplicates).ToString(),Color.Black,this.lvCodes.BackColor,this.lvCodes.Font);
						li.SubItems.Add((iCodesInGroup).ToString(),Color.Black,this.lvCodes.BackColor,this.lvCodes.Font);
						lvCodes.Items.Add(li);
					}
				}
			}
			catch(System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("The database format is invalid : " + ex.Message);
			}
		}

		/// <summary>
		/// Counts the group's imported member codes that match a non-deleted local Codes row by
		/// code text. System codes count too, even though ImportsCodes leaves them unchanged.
		/// </summary>
		private int CountDuplicateCodes(string sGroup)
		{
			int iCount = 0;
			foreach (System.Data.DataRow rImport in dsImport.Tables["GroupMembership"].Select("GroupName = '" + sGroup.Replace("'", "''") + "'"))
			{
				foreach (System.Data.DataRow rLocal in dsLocal.Tables["Codes"].Rows)
				{
					// Deleted rows must be skipped before reading columns, because reading the
					// current version of a deleted DataRow throws.
					if ((rLocal.RowState != System.Data.DataRowState.Deleted) && (rImport["CodeName"].ToString() == rLocal["Code"].ToString()))
						iCount++;
				}
			}
			return iCount;
		}

		private void cbImport_Click(object sender, System.EventArgs e)
		{
			// The default button is No, so pressing Enter on the prompt cancels.
			if (System.Windows.Forms.MessageBox.Show("Are you sure wish to import the selected items? \nAny duplicate Groups and codes will be replaced." ,"Please Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question,  MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					// Checked groups are processed one at a time, in list order.
					foreach (ListViewItem li in this.lvCodes.CheckedItems)
					{
						// Subitem 1 is the Duplicate column, because columnHeader6 was added
						// second.
						if (li.SubItems[1].Text == "Yes")
						{
							// Removes the local group's memberships and profile links before the
							// group row itself. The rows are only marked Deleted, so enumerating
							// Rows while deleting is allowed.
							foreach (System.Data.DataRow r in dsLocal.Tables["GroupMembership"].Rows)
							{
								if ((r.RowState != System.Data.DataRowState.Deleted) && (r["GroupName"].ToString() == li.Text))
									r.Delete();
							}
							foreach (System.Data.DataRow r in dsLocal.Tables["ProfileMembership"].Rows)
							{
								if ((r.RowState != System.Data.DataRowState.Deleted) && (r["GroupName"].ToString() == li.Text))
									r.Delete();
							}
							// Find needs a primary key on Groups. A "Yes" row implies the name
							// matched at load time.
							dsLocal.Tables["Groups"].Rows.Find(li.Text).Delete();
						}
						string strGroup        = li.Text;
						// Imported groups always arrive as non-system, whatever flag the source
						// had.
						bool	 blnSystem     = false;
						string strDescription = (string)dsImport.Tables["Groups"].Rows.Find(li.Text)["Description"];
						object[] sVals = {strGroup, blnSystem, strDescription};
						dsLocal.Tables["Groups"].BeginLoadData();
						// LoadDataRow with false updates a row with the same key or adds a new
						// one. It leaves the row Added or Modified, so the change stays pending
						// for the caller to save.
						dsLocal.Tables["Groups"].LoadDataRow(sVals,false);
						dsLocal.Tables["Groups"].EndLoadData();
						// Codes are loaded before memberships so each membership row refers to a
						// code that is present locally.
						ImportsCodes(li.Text);
						System.Data.DataRow[] rs = dsImport.Tables["GroupMembership"].Select("GroupName = '" + li.Text.Replace("'", "''") + "'");
						foreach (System.Data.DataRow r in rs)
						{
							object[] sValues = {strGroup, r["CodeName"]};
							dsLocal.Tables["GroupMembership"].BeginLoadData();
							dsLocal.Tables["GroupMembership"].LoadDataRow(sValues, false);
							dsLocal.Tables["GroupMembership"].EndLoadData();
						}
					}
				}
				catch(System.Exception ex)
				{
					// Groups already handled before the exception remain changed in dsLocal;
					// nothing here rolls them back.
					System.Windows.Forms.MessageBox.Show("The import failed with the following error : " + ex.Message);
					this.DialogResult = DialogResult.Cancel;
					this.Hide();
					return;
				}
				this.DialogResult = DialogResult.OK;
				this.Hide();
			}
		}

		/// <summary>
		/// For each code in the imported group, a matching local system code is left unchanged. A
		/// matching non-system code is overwritten field by field from the import, with System set
		/// to false and Refs set to 0. A code with no local match is added, unless the imported
		/// code is itself a system code.
		/// </summary>
		private void ImportsCodes(string sGroup)
		{
			foreach (System.Data.DataRow rGroup in dsImport.Tables["GroupMembership"].Select("GroupName = '" + sGroup.Replace("'", "''") + "'"))
			{
				bool blnFound = false;
				foreach(System.Data.DataRow r in dsLocal.Tables["Codes"].Rows)
				{
					// A system match sets blnFound, which also stops the code from being added
					// again below.
					if ((r.RowState != System.Data.DataRowState.Deleted) && (rGroup["CodeName"].ToString() == r["Code"].ToString()) && ((bool)r["System"])) { blnFound = true; break; }
					if ((r.RowState != System.Data.DataRowState.Deleted) && (rGroup["CodeName"].ToString() == r["Code"].ToString()) && (!((bool)r["System"])))
					{
						// Each assignment repeats both Find lookups by the same key. A missing
						// imported Codes row makes the indexer on null throw, which aborts the
						// whole import.
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Observation"]   = (string)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Observation"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Grade"]         = (int)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Grade"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Comments"]      = (string)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Comments"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Loss"]          = (bool)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Loss"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Clock"]         = (int)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Clock"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["System"]        = false;
						// Refs restarts at 0 for the overwritten code rather than keeping the
						// local count.
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Refs"]          = 0;
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Diameter"]      = (bool)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Diameter"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["LossText"]      = (string)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["LossText"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["DiameterText"]  = (string)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["DiameterText"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Change"]        = (bool)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["Change"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["ChangeText"]    = (string)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["ChangeText"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["StartNode"]     = (bool)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["StartNode"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["EndNode"]       = (bool)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["EndNode"];
						dsLocal.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["ReportAs"]      = (string)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["ReportAs"];
						blnFound = true;
						break;
					}
				}
				if (!blnFound)
				{
					// Imported system codes with no local match are skipped, so their membership
					// rows still get loaded for the group.
					if (!((bool)dsImport.Tables["Codes"].Rows.Find(rGroup["CodeName"].ToString())["System"]))
					{
						string strCode         = rGroup["CodeName"].ToString();
						bool   blnSystem       = false;													// System
						string strObservation  = (string)dsImport.Tables["Codes"].Rows.Find(strCode)["Observation"];
						int    iGrade          = (int)dsImport.Tables["Codes"].Rows.Find(strCode)["Grade"];
						string strComment      = (string)dsImport.Tables["Codes"].Rows.Find(strCode)["Comments"];
						bool   blnLoss         = (bool)dsImport.Tables["Codes"].Rows.Find(strCode)["Loss"];
						int    iClockReference = (int)dsImport.Tables["Codes"].Rows.Find(strCode)["Clock"];
						int    iRefs           = 0;													// Reference count (Usage)
						bool   blnDiameter     = (bool)dsImport.Tables["Codes"].Rows.Find(strCode)["Diameter"];
						string strLossText     = (string)dsImport.Tables["Codes"].Rows.Find(strCode)["LossText"];
						string strDiameterText = (string)dsImport.Tables["Codes"].Rows.Find(strCode)["DiameterText"];
						bool   blnChange       = (bool)dsImport.Tables["Codes"].Rows.Find(strCode)["Change"];
						string strChangeText   = (string)dsImport.Tables["Codes"].Rows.Find(strCode)["ChangeText"];
						bool   blnStartNode    = (bool)dsImport.Tables["Codes"].Rows.Find(strCode)["StartNode"];
						bool   blnEndNode      = (bool)dsImport.Tables["Codes"].Rows.Find(strCode)["EndNode"];
						string strReportAs     = (string)dsImport.Tables["Codes"].Rows.Find(strCode)["ReportAs"];
						// The array order must match the column order of the local Codes table,
						// because LoadDataRow assigns values by position.
						object[] sValues = {	strCode, blnSystem, strObservation, iGrade, strComment, blnLoss, iClockReference, iRefs, 
							blnDiameter, strLossText, strDiameterText, blnChange, strChangeText, blnStartNode,
							blnEndNode, strReportAs};
						dsLocal.Tables["Codes"].BeginLoadData();
						dsLocal.Tables["Codes"].LoadDataRow(sValues, false);
						dsLocal.Tables["Codes"].EndLoadData();
					}
				}
			}
		}
	}
}
