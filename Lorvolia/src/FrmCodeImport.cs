/*
 * Shows the rows of an imported Codes table in a checkable list, marks each one whose code already
 * exists in the local Codes table, and on confirmation copies the checked rows into the local
 * DataSet. The load handler builds one list row per import row. The Import handler later reads
 * back the displayed code text and the Duplicate column to decide whether to overwrite an existing
 * local row or load a new one. Both tables are looked up by code through Rows.Find, so each Codes
 * table needs a primary key on the code value. Callers read OK or Cancel from DialogResult.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
	public class FrmCodeImport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button _cbCancel;
		private System.Windows.Forms.Button _cbImport;
		private System.Windows.Forms.ColumnHeader _columnHeader1;
		private System.Windows.Forms.ColumnHeader _columnHeader2;
		private System.Windows.Forms.ColumnHeader _columnHeader3;
		private System.Windows.Forms.ColumnHeader _columnHeader4;
		private System.Windows.Forms.ColumnHeader _columnHeader5;
		private System.Windows.Forms.ColumnHeader _columnHeader6;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip _contextMenuStrip1;
		private readonly DataSet _dsImport;
		private readonly DataSet _dsLocal;
		private System.Windows.Forms.ListView _lvCodes;
		private System.Windows.Forms.Panel _panel1;
		private System.Windows.Forms.PictureBox _pictureBox1;
		private System.Windows.Forms.ToolStripMenuItem _selectAllToolStripMenuItem;

		/// <summary>
		/// Keeps both DataSets by reference, so every change made by the Import button lands
		/// directly in the caller's local DataSet object. Pressing Cancel before importing leaves
		/// that object untouched.
		/// </summary>
		public FrmCodeImport(ref System.Data.DataSet dsLocal, System.Data.DataSet dsImport)
		{
			InitializeComponent();
			_dsImport = dsImport;
			_dsLocal = dsLocal;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCodeImport));
			this._panel1 = new System.Windows.Forms.Panel();
			this._lvCodes = new System.Windows.Forms.ListView();
			this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this._cbCancel = new System.Windows.Forms.Button();
			this._cbImport = new System.Windows.Forms.Button();
			this._pictureBox1 = new System.Windows.Forms.PictureBox();
			this._contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
			this._contextMenuStrip1.SuspendLayout();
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
            this._columnHeader2,
            this._columnHeader3,
            this._columnHeader4,
            this._columnHeader5,
            this._columnHeader6});
			this._lvCodes.ContextMenuStrip = this._contextMenuStrip1;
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
			this._lvCodes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvCodes_ItemCheck);
			// 
			// _columnHeader1
			// 
			this._columnHeader1.Text = "Code";
			// 
			// _columnHeader2
			// 
			this._columnHeader2.Text = "Observation";
			this._columnHeader2.Width = 329;
			// 
			// _columnHeader3
			// 
			this._columnHeader3.Text = "Loss";
			this._columnHeader3.Width = 42;
			// 
			// _columnHeader4
			// 
			this._columnHeader4.Text = "Clock ...At";
			this._columnHeader4.Width = 67;
			// 
			// _columnHeader5
			// 
			this._columnHeader5.Text = "Clock From.. To..";
			this._columnHeader5.Width = 96;
			// 
			// _columnHeader6
			// 
			this._columnHeader6.Text = "Duplicate";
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
			this._pictureBox1.Location = new System.Drawing.Point(8, 238);
			this._pictureBox1.Name = "_pictureBox1";
			this._pictureBox1.Size = new System.Drawing.Size(203, 54);
			this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._pictureBox1.TabIndex = 10;
			this._pictureBox1.TabStop = false;
			// 
			// _contextMenuStrip1
			// 
			this._contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._selectAllToolStripMenuItem});
			this._contextMenuStrip1.Name = "_contextMenuStrip1";
			this._contextMenuStrip1.Size = new System.Drawing.Size(153, 48);
			// 
			// _selectAllToolStripMenuItem
			// 
			this._selectAllToolStripMenuItem.Name = "_selectAllToolStripMenuItem";
			this._selectAllToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this._selectAllToolStripMenuItem.Text = "Select All";
			this._selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
			// 
			// FrmCodeImport
			// 
			this.AcceptButton = this._cbImport;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cbCancel;
			this.ClientSize = new System.Drawing.Size(700, 293);
			this.Controls.Add(this._pictureBox1);
			this.Controls.Add(this._cbImport);
			this.Controls.Add(this._cbCancel);
			this.Controls.Add(this._panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(720, 336);
			this.MinimumSize = new System.Drawing.Size(720, 336);
			this.Name = "FrmCodeImport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Codes";
			this.Load += new System.EventHandler(this.frmCodeImport_Load);
			this._panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
			this._contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Fills the list from the import Codes table. Deleted rows are skipped because reading
		/// their values throws. Any failure, such as a null Loss that cannot be cast to bool, ends
		/// the loop with a message, and the rows already added stay in the list.
		/// </summary>
		private void frmCodeImport_Load(object sender, System.EventArgs e)
		{
			try
			{
				foreach(DataRow dr in _dsImport.Tables["Codes"].Rows)
				{
					if(dr.RowState != DataRowState.Deleted)
					{
						// UseItemStyleForSubItems is turned off so the per-cell colours set below
						// are shown: blue for Yes and red for a duplicate.
						ListViewItem oLvItemData = new ListViewItem(dr["Code"].ToString());
						oLvItemData.UseItemStyleForSubItems = false;

						oLvItemData.SubItems.Add(dr["Observation"].ToString());

						if((bool)dr["Loss"] == true)
						{
							oLvItemData.SubItems.Add("Yes", System.Drawing.Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
						}
						else
						{
							oLvItemData.SubItems.Add("No", System.Drawing.Color.Black, _lvCodes.BackColor, _lvCodes.Font);
						}

						// Clock drives the two clock columns. Below 1 gives No/No, 1 gives Yes for
						// 'At' only, 2 gives Yes for 'From.. To..' only, and any larger value, for
						// example 3, gives Yes in both.
						int nClock = System.Convert.ToInt32(dr["Clock"]); 

						if(nClock < 1)
						{
							oLvItemData.SubItems.Add("No", System.Drawing.Color.Black, _lvCodes.BackColor, _lvCodes.Font);
							oLvItemData.SubItems.Add("No", System.Drawing.Color.Black, _lvCodes.BackColor, _lvCodes.Font);
						}
						else if(nClock == 1)
						{
							oLvItemData.SubItems.Add("Yes", System.Drawing.Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
							oLvItemData.SubItems.Add("No", System.Drawing.Color.Black, _lvCodes.BackColor, _lvCodes.Font);
						}
						else if(nClock == 2)
						{
							oLvItemData.SubItems.Add("No", System.Drawing.Color.Black, _lvCodes.BackColor, _lvCodes.Font);
							oLvItemData.SubItems.Add("Yes", System.Drawing.Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
						}
						else
						{
							oLvItemData.SubItems.Add("Yes", System.Drawing.Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
							oLvItemData.SubItems.Add("Yes", System.Drawing.Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
						}

						// Looks the code up in the local table with a filter expression. Single
						// quotes are doubled so that a code such as O'B becomes 'O''B' inside the
						// quoted literal. A match shows Yes in red in the Duplicate column.
						if(_dsLocal.Tables["Codes"].Select("Code = '"+dr["Code"].ToString().Replace("'", "''")+"'").Length != 0)
						{
							oLvItemData.SubItems.Add("Yes", System.Drawing.Color.Red, _lvCodes.BackColor, _lvCodes.Font);
						}
						else
						{
							oLvItemData.SubItems.Add("No", System.Drawing.Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
						}					

						_lvCodes.Items.Add(oLvItemData);
					}
				}
			}
			catch(Exception oEx)
			{
				System.Windows.Forms.MessageBox.Show("The database format is invalid : " + oEx.Message);
			}
		}

		/// <summary>
		/// Runs only after Yes on the confirmation box. It walks the checked rows and either
		/// overwrites the matching local row or loads a new one, then closes with OK. Any exception
		/// shows its message and closes with Cancel, but local rows changed before the failure keep
		/// their new values.
		/// </summary>
		private void cbImport_Click(object sender, System.EventArgs e)
		{
			if(System.Windows.Forms.MessageBox.Show("Are you sure wish to import the selected items? \nAny duplicate codes will be replaced." , "Please Confirm" , MessageBoxButtons.YesNo , MessageBoxIcon.Warning , MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					foreach(ListViewItem lvItem in _lvCodes.CheckedItems)
					{
						// SubItems[5] is the Duplicate column filled at load time, so the choice
						// rests on whether the code existed locally when the form opened.
						if(lvItem.SubItems[5].Text == "Yes")
						{
							// Each field is copied from the import row with the same code. System
							// is forced to false and Refs is reset to 0 instead of being copied.
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Observation"] = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Observation"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Grade"] = ((int)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Grade"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Comments"] = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Comments"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Loss"] = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Loss"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Clock"] = ((int)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Clock"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["System"] = false;
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Refs"] = 0;
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Diameter"] = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Diameter"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["LossText"] = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["LossText"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["DiameterText"] = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["DiameterText"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Change"] = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Change"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["ChangeText"] = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["ChangeText"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["StartNode"] = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["StartNode"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["EndNode"] = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["EndNode"]);
							_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["ReportAs"] = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["ReportAs"]);
							
												
							// Junction and AppendChangeToCode are written only when the local
							// table has them. Each takes the import value when the import table
							// has the column and the value is not DBNull; otherwise it is set to
							// false.
							if(_dsLocal.Tables["Codes"].Columns.Contains("Junction"))
							{
								if(_dsImport.Tables["Codes"].Columns.Contains("Junction") && _dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Junction"] != System.DBNull.Value)
								{
									_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Junction"] = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Junction"]);								
								}
								else
								{
									_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["Junction"] = false;
								}
							}
							if(_dsLocal.Tables["Codes"].Columns.Contains("AppendChangeToCode"))
							{
								if(_dsImport.Tables["Codes"].Columns.Contains("AppendChangeToCode") && _dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["AppendChangeToCode"] != System.DBNull.Value)
								{
									_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["AppendChangeToCode"] = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["AppendChangeToCode"]);								
								}
								else
								{
									_dsLocal.Tables["Codes"].Rows.Find(lvItem.Text)["AppendChangeToCode"] = false;
								}
							}
						}
						else
						{
							// Collects the new row's values. As for an overwrite, System is false
							// and Refs starts at 0.
							string strCode = lvItem.Text;
							bool bSystem = false;
							string strObservation = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Observation"]);
							int nGrade = ((int)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Grade"]);
							string strComments = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Comments"]);
							bool bLoss = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Loss"]);
							int nClock = ((int)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Clock"]);
							int nRefs = 0;
							bool bDiameter = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Diameter"]);
							string strLossText = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["LossText"]);
							string strDiameterText = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["DiameterText"]);
							bool bChange = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Change"]);
							string strChangeText = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["ChangeText"]);
							bool bStartNode = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["StartNode"]);
							bool bEndNode = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["EndNode"]);
							string strReportAs = ((string)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["ReportAs"]);

							bool bJunction = false;
							bool bAppendChangeToCode = false;
							if(_dsLocal.Tables["Codes"].Columns.Contains("Junction") && _dsImport.Tables["Codes"].Columns.Contains("Junction"))
							{
								// The cast sits in an empty catch, so a DBNull or any other
								// non-bool value leaves the flag at false instead of failing the
								// import.
								try
								{
									bJunction = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["Junction"]);
								}
								catch
								{
								}
							}
							if(_dsLocal.Tables["Codes"].Columns.Contains("AppendChangeToCode") && _dsImport.Tables["Codes"].Columns.Contains("AppendChangeToCode"))
							{
								try
								{
									bAppendChangeToCode = ((bool)_dsImport.Tables["Codes"].Rows.Find(lvItem.Text)["AppendChangeToCode"]);
								}
								catch
								{
								}
							}

							// LoadDataRow fills columns by position, so this order must match the
							// column order of the local Codes table. Columns after ReportAs get
							// their defaults unless set below.
							object[] oCodeInfo = {strCode, bSystem, strObservation, nGrade, strComments, bLoss, nClock, nRefs, bDiameter, strLossText, strDiameterText, bChange, strChangeText, bStartNode, bEndNode, strReportAs};

							// BeginLoadData suspends notifications, index maintenance and
							// constraints until EndLoadData. LoadDataRow with false adds the row
							// without accepting changes, so it stays in the Added state. If a row
							// with the same key already exists, LoadDataRow updates that row
							// instead.
							_dsLocal.Tables["Codes"].BeginLoadData();
							DataRow drNew = _dsLocal.Tables["Codes"].LoadDataRow(oCodeInfo , false);
							// The optional flags are set by name after loading because the
							// positional array above stops at ReportAs.
							if(_dsLocal.Tables["Codes"].Columns.Contains("Junction") && _dsImport.Tables["Codes"].Columns.Contains("Junction"))
							{
								drNew["Junction"] = bJunction;
							}
							if(_dsLocal.Tables["Codes"].Columns.Contains("AppendChangeToCode") && _dsImport.Tables["Codes"].Columns.Contains("AppendChangeToCode"))
							{
								drNew["AppendChangeToCode"] = bAppendChangeToCode;
							}
							_dsLocal.Tables["Codes"].EndLoadData();
						}
					}
				}
				catch(Exception oImportEx)
				{
					System.Windows.Forms.MessageBox.Show("Import failed with the following error : " + oImportEx.Message);
					DialogResult = DialogResult.Cancel;
					Hide();
					return;
				}
				DialogResult = DialogResult.OK;
				Hide();
			}
		}

		private void lvCodes_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
		}

		/// <summary>
		/// Marks every list row as selected, or highlighted, from the context menu's Select All
		/// item.
		/// </summary>
		private void selectAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach(object o in this._lvCodes.Items)
			{
				ListViewItem oLvItem = (ListViewItem)o;

				oLvItem.Selected = true;
			}
		}
	}
}
