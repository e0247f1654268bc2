/*
 * Lets the user pick codes from an imported DataSet and copy them into the local one. On load,
 * each non-deleted, non-system row of the import Codes table becomes a checkable list row. The row
 * shows its loss and clock flags and whether the same code already exists locally. Import then
 * walks the checked rows: duplicates overwrite the matching local row field by field, and the rest
 * are appended as new rows. Both tables are looked up with Rows.Find on the code, so each needs a
 * single-column primary key holding it. The outcome is reported through DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Lorvolia
{
	public class frmCodeImport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView lvCodes;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.Button cbCancel;
		private System.Windows.Forms.Button cbImport;
		/// <summary>
		/// Holds the caller's DataSet object itself, so rows changed or added by Import are visible
		/// to the caller even before this form returns.
		/// </summary>
		private System.Data.DataSet dsLocal;
		private System.Data.DataSet dsImport;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmCodeImport(ref DataSet dsLocal, DataSet dsImport)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.dsImport = dsImport;
			this.dsLocal = dsLocal;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCodeImport));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lvCodes = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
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
																					  this.columnHeader2,
																					  this.columnHeader3,
																					  this.columnHeader4,
																					  this.columnHeader5,
																					  this.columnHeader6});
			this.lvCodes.FullRowSelect = true;
			this.lvCodes.GridLines = true;
			this.lvCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvCodes.HideSelection = false;
			this.lvCodes.Location = new System.Drawing.Point(8, 8);
			this.lvCodes.Name = "lvCodes";
			this.lvCodes.Size = new System.Drawing.Size(664, 200);
			this.lvCodes.TabIndex = 0;
			this.lvCodes.View = System.Windows.Forms.View.Details;
			this.lvCodes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvCodes_ItemCheck);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Code";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Observation";
			this.columnHeader2.Width = 329;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Loss";
			this.columnHeader3.Width = 42;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Clock ...At";
			this.columnHeader4.Width = 67;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Clock From.. To..";
			this.columnHeader5.Width = 96;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Duplicate";
			// 
			// cbCancel
			// 
			this.cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbCancel.Location = new System.Drawing.Point(624, 256);
			this.cbCancel.Name = "cbCancel";
			this.cbCancel.TabIndex = 1;
			this.cbCancel.Text = "&Cancel";
			// 
			// cbImport
			// 
			this.cbImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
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
			// frmCodeImport
			// 
			this.AcceptButton = this.cbImport;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cbCancel;
			this.ClientSize = new System.Drawing.Size(710, 300);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cbImport);
			this.Controls.Add(this.cbCancel);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(720, 336);
			this.MinimumSize = new System.Drawing.Size(720, 336);
			this.Name = "frmCodeImport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Codes";
			this.Load += new System.EventHandler(this.frmCodeImport_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmCodeImport_Load(object sender, System.EventArgs e)
		{
			Utils.DisableCloseButton((int)this.Handle);
			// Display code details in the list view.
			try 
			{
				foreach(DataRow dr in dsImport.Tables["Codes"].Rows)
				{
					// Deleted rows are skipped because reading their current field values would
					// throw.
					if (dr.RowState != DataRowState.Deleted)
					{
						// Rows flagged as System are never listed, so they can never be imported.
						if (!(bool)dr["System"])
						{
							// Sub-items are added in column order: Observation, Loss, the two
							// clock columns, then Duplicate. That puts Duplicate at index 5, which
							// cbImport_Click reads. The duplicate test doubles any single quote
							// for the Select filter, so a code O'B is searched as 'O''B'.
							ListViewItem item = new ListViewItem(dr["Code"].ToString());
							// Without this, the per-sub-item colours passed below would be ignored
							// and the whole row would take the item's style.
							item.UseItemStyleForSubItems = false;
							// Description
							item.SubItems.Add(dr["Observation"].ToString());
							// Loss
							if ((bool)dr["Loss"])
								item.SubItems.Add("Yes", Color.Blue, this.lvCodes.BackColor, this.lvCodes.Font);
							else
								item.SubItems.Add("No", Color.Black, this.lvCodes.BackColor, this.lvCodes.Font);
							// Clock
							int iClock = Convert.ToInt32(dr["Clock"]);
							// Clock fills the "Clock ...At" and "Clock From.. To.." columns. A
							// value of 0 or less gives No/No, 1 gives Yes/No, 2 gives No/Yes, and
							// any larger value, e.g. 3, gives Yes/Yes.
							if (iClock < 1)
							{
								item.SubItems.Add("No", Color.Black, this.lvCodes.BackColor, this.lvCodes.Font);
								item.SubItems.Add("No", Color.Black, this.lvCodes.BackColor, this.lvCodes.Font);
							}
							else if (iClock == 1)
							{
								item.SubItems.Add("Yes", Color.Blue, this.lvCodes.BackColor, this.lvCodes.Font);
								item.SubItems.Add("No", Color.Black, this.lvCodes.BackColor, this.lvCodes.Font);
							}
							else if (iClock == 2)
							{
								item.SubItems.Add("No", Color.Black, this.lvCodes.BackColor, this.lvCodes.Font);
								item.SubItems.Add("Yes", Color.Blue, this.lvCodes.BackColor, this.lvCodes.Font);
							}
							else
							{
								item.SubItems.Add("Yes", Color.Blue, this.lvCodes.BackColor, this.lvCodes.Font);
								item.SubItems.Add("Yes", Color.Blue, this.lvCodes.BackColor, this.lvCodes.Font);
							}
							// Duplicate
							if (dsLocal.Tables["Codes"].Select("Code = '" + dr["Code"].ToString().Replace("'", "''") + "'").Length > 0)
								item.SubItems.Add("Yes", Color.Red, this.lvCodes.BackColor, this.lvCodes.Font);
							else
								item.SubItems.Add("No", Color.Blue, this.lvCodes.BackColor, this.lvCodes.Font);
							// Add the item;
							this.lvCodes.Items.Add(item);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// A failure such as a missing column or a DBNull in a cast field stops the fill,
				// but rows already added stay in the list.
				MessageBox.Show("The database format is invalid : " + ex.Message);
			}
		}

		/// <summary>
		/// The prompt's default button is No, so pressing Enter imports nothing and leaves this
		/// form open.
		/// </summary>
		private void cbImport_Click(object sender, System.EventArgs e)
		{
			// Import the selected codes.
			if (MessageBox.Show("Are you sure wish to import the selected items? \nAny duplicate codes will be replaced.",
				"Please Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					// Update any duplicates.
					foreach(ListViewItem item in this.lvCodes.CheckedItems)
					{
						// Relies on the Duplicate text set at load time rather than a fresh
						// lookup. A "Yes" row overwrites the local row with the same key, forcing
						// System to false and Refs to 0 instead of copying them.
						if (item.SubItems[5].Text == "Yes")
						{
							// Find throws if a table has no primary key and returns null for an
							// absent code. Indexing that null throws, so the loop ends in the
							// catch below.
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["Observation"] = (string)dsImport.Tables["Codes"].Rows.Find(item.Text)["Observation"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["Grade"] = (int)dsImport.Tables["Codes"].Rows.Find(item.Text)["Grade"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["Comments"] = (string)dsImport.Tables["Codes"].Rows.Find(item.Text)["Comments"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["Loss"] = (bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["Loss"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["Clock"] = (int)dsImport.Tables["Codes"].Rows.Find(item.Text)["Clock"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["System"] = false;
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["Refs"] = 0;
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["Diameter"] = (bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["Diameter"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["LossText"] = (string)dsImport.Tables["Codes"].Rows.Find(item.Text)["LossText"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["DiameterText"] = (string)dsImport.Tables["Codes"].Rows.Find(item.Text)["DiameterText"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["Change"] = (bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["Change"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["ChangeText"] = (string)dsImport.Tables["Codes"].Rows.Find(item.Text)["ChangeText"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["StartNode"] = (bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["StartNode"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["EndNode"] = (bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["EndNode"];
							dsLocal.Tables["Codes"].Rows.Find(item.Text)["ReportAs"] = (string)dsImport.Tables["Codes"].Rows.Find(item.Text)["ReportAs"];
						}
						else
						{
							// Add the new code.
							object[] r = new object[16]
							{
								item.Text,
								false,
								(string)dsImport.Tables["Codes"].Rows.Find(item.Text)["Observation"],
								(int)dsImport.Tables["Codes"].Rows.Find(item.Text)["Grade"],
								(string)dsImport.Tables["Codes"].Rows.Find(item.Text)["Comments"],
								(bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["Loss"],
								(int)dsImport.Tables["Codes"].Rows.Find(item.Text)["Clock"],
								0,
								(bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["Diameter"],
								(string)dsImport.Tables["Codes"].Rows.Find(item.Text)["LossText"],
								(string)dsImport.Tables["Codes"].Rows.Find(item.Text)["DiameterText"],
								(bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["Change"],
								(string)dsImport.Tables["Codes"].Rows.Find(item.Text)["ChangeText"],
								(bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["StartNode"],
								(bool)dsImport.Tables["Codes"].Rows.Find(item.Text)["EndNode"],
								(string)dsImport.Tables["Codes"].Rows.Find(item.Text)["ReportAs"]
							};
							// The array is matched to columns by position, so its order must
							// follow the local Codes table's column order. LoadDataRow with false
							// leaves the new row pending as Added. EndLoadData re-checks
							// constraints and can throw on a clash.
							dsLocal.Tables["Codes"].BeginLoadData();
							dsLocal.Tables["Codes"].LoadDataRow(r, false);
							dsLocal.Tables["Codes"].EndLoadData();
						}
					}
				}
				catch(Exception ex)
				{
					// Rows changed before the failing item keep their new values in dsLocal; only
					// the dialog result reports the failure.
					MessageBox.Show("Import failed with the following error : " + ex.Message);
					this.DialogResult = DialogResult.Cancel;
					this.Hide();
					return;
				}
				// We are done.
				this.DialogResult = DialogResult.OK;
				this.Hide();
			}
		}

		private void lvCodes_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
		}

	}
}
