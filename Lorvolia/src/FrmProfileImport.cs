/*
 * Lets the user pick profiles from an imported dataset and merge them, with their groups and
 * codes, into a local dataset. On load, each non-system import profile is listed with counts of
 * groups and codes that already exist locally, worked out by CountDuplicateGroups and
 * CountDuplicateCodes. On Import, each checked profile replaces any local profile of the same
 * name. ImportGroup then replaces each of its groups and ImportsCodes merges the group's codes,
 * and a second pass copies in the profile and group memberships. The local dataset is edited in
 * place and its changes are accepted along the way, and DialogResult tells the caller whether the
 * import finished.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
	public class FrmProfileImport : Form
	{
		private Button _cbCancel;
		private Button _cbImport;
		private ColumnHeader _columnHeader1;
		private ColumnHeader _columnHeader2;
		private ColumnHeader _columnHeader3;
		private ColumnHeader _columnHeader4;
		private ColumnHeader _columnHeader5;
		private ColumnHeader _columnHeader6;
		private ColumnHeader _columnHeader7;
		private ListView _lvCodes;
		private Panel _panel1;
		private PictureBox _pictureBox1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly Container _components = null;

		/// <summary>
		/// Source of the profiles, groups, codes and memberships; this form only reads it.
		/// </summary>
		private readonly DataSet _dsImport;
		/// <summary>
		/// Dataset that receives the import. It is edited and committed in place, so the caller
		/// sees the changes in the object it passed.
		/// </summary>
		private readonly DataSet _dsLocal;

		public FrmProfileImport(ref DataSet dsLocal, DataSet dsImport)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_dsImport = dsImport;
			_dsLocal = dsLocal;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof (FrmProfileImport));
			this._panel1 = new System.Windows.Forms.Panel();
			this._lvCodes = new System.Windows.Forms.ListView();
			this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this._cbCancel = new System.Windows.Forms.Button();
			this._cbImport = new System.Windows.Forms.Button();
			this._pictureBox1 = new System.Windows.Forms.PictureBox();
			this._panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this._pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this._panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._panel1.Controls.Add(this._lvCodes);
			this._panel1.Location = new System.Drawing.Point(8, 8);
			this._panel1.Name = "_panel1";
			this._panel1.Size = new System.Drawing.Size(688, 224);
			this._panel1.TabIndex = 0;
			// 
			// lvCodes
			// 
			this._lvCodes.CheckBoxes = true;
			this._lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this._columnHeader1,
				this._columnHeader6,
				this._columnHeader2,
				this._columnHeader3,
				this._columnHeader4,
				this._columnHeader5,
				this._columnHeader7});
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
			// columnHeader1
			// 
			this._columnHeader1.Text = "Profile";
			this._columnHeader1.Width = 140;
			// 
			// columnHeader6
			// 
			this._columnHeader6.Text = "Duplicate";
			this._columnHeader6.Width = 59;
			// 
			// columnHeader2
			// 
			this._columnHeader2.Text = "Description";
			this._columnHeader2.Width = 172;
			// 
			// columnHeader3
			// 
			this._columnHeader3.Text = "Dup Grps";
			this._columnHeader3.Width = 63;
			// 
			// columnHeader4
			// 
			this._columnHeader4.Text = "Dup Codes";
			this._columnHeader4.Width = 75;
			// 
			// columnHeader5
			// 
			this._columnHeader5.Text = "T Codes";
			this._columnHeader5.Width = 63;
			// 
			// columnHeader7
			// 
			this._columnHeader7.Text = "T Grps";
			// 
			// cbCancel
			// 
			this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbCancel.Location = new System.Drawing.Point(624, 256);
			this._cbCancel.Name = "_cbCancel";
			this._cbCancel.Size = new System.Drawing.Size(75, 23);
			this._cbCancel.TabIndex = 1;
			this._cbCancel.Text = "&Cancel";
			// 
			// cbImport
			// 
			this._cbImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbImport.Location = new System.Drawing.Point(536, 256);
			this._cbImport.Name = "_cbImport";
			this._cbImport.Size = new System.Drawing.Size(75, 23);
			this._cbImport.TabIndex = 2;
			this._cbImport.Text = "&Import";
			this._cbImport.Click += new System.EventHandler(this.cbImport_Click);
			// 
			// pictureBox1
			// 
			this._pictureBox1.Image = ((System.Drawing.Image) (resources.GetObject("pictureBox1.Image")));
			this._pictureBox1.Location = new System.Drawing.Point(8, 240);
			this._pictureBox1.Name = "_pictureBox1";
			this._pictureBox1.Size = new System.Drawing.Size(186, 50);
			this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._pictureBox1.TabIndex = 8;
			this._pictureBox1.TabStop = false;
			// 
			// frmCodeImport
			// 
			this.AcceptButton = this._cbImport;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cbCancel;
			this.ClientSize = new System.Drawing.Size(700, 294);
			this.Controls.Add(this._pictureBox1);
			this.Controls.Add(this._cbImport);
			this.Controls.Add(this._cbCancel);
			this.Controls.Add(this._panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(720, 336);
			this.MinimumSize = new System.Drawing.Size(720, 336);
			this.Name = "FrmProfileImport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Profiles";
			this.Load += new System.EventHandler(this.frmCodeImport_Load);
			this._panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this._pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}

		#region Events

		/// <summary>
		/// Doubles single quotes so a name stays inside the quoted literal of a Select filter:
		/// O'Neil becomes O''Neil, which gives Name = 'O''Neil'. Null is returned unchanged.
		/// </summary>
		private static string EscapeFilterValue(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		private void frmCodeImport_Load(object sender, EventArgs e)
		{
			try
			{
				/* Add list to listview */
				/* Use the Import dataset to generate the list. Highlight any duplicates that exist in the loca copy */
				foreach (DataRow dr in _dsImport.Tables["Profiles"].Rows)
				{
					// System profiles in the import are not offered. A DBNull System value fails
					// this cast and ends up in the catch below.
					if (!(bool) dr["System"])
					{
						var lvItem = new ListViewItem(dr["Name"].ToString()) {UseItemStyleForSubItems = false};
						// Duplicate column: Yes in red when a local profile has the same name, No
						// in blue otherwise.
						if (_dsLocal.Tables["Profiles"].Select("Name = '" + EscapeFilterValue(dr["Name"].ToString()) + "'").Length != 0)
						{
							lvItem.SubItems.Add("Yes", Color.Red, _lvCodes.BackColor, _lvCodes.Font);
						}
						else
						{
							lvItem.SubItems.Add("No", Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
						}
						lvItem.SubItems.Add(dr["Description"].ToString());
						// Both counters start at zero because CountDuplicateGroups adds to them
						// rather than setting them.
						int dupCodes = 0;
						int totalCodes = 0;
						int dupGroups = CountDuplicateGroups(dr["Name"].ToString(), ref dupCodes, ref totalCodes);
						if (dupGroups < 1)
						{
							lvItem.SubItems.Add("None", Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
						}
						else
						{
							lvItem.SubItems.Add(dupGroups.ToString(), Color.Red, _lvCodes.BackColor, _lvCodes.Font);
						}
						if (dupCodes < 1)
						{
							lvItem.SubItems.Add("None", Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
						}
						else
						{
							lvItem.SubItems.Add(dupCodes.ToString(), Color.Red, _lvCodes.BackColor, _lvCodes.Font);
						}
						// Number of groups the import links to this profile, shown in the last
						// column.
						int groupCount = _dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(dr["Name"].ToString()) + "'").Length;
						lvItem.SubItems.Add(totalCodes.ToString(), Color.Black, _lvCodes.BackColor, _lvCodes.Font);
						_lvCodes.Items.Add(lvItem);
						lvItem.SubItems.Add(groupCount.ToString(), Color.Black, _lvCodes.BackColor, _lvCodes.Font);
					}
				}
			}
			catch (Exception ex)
			{
				// A missing table, a missing column or a bad cast stops the listing; items added
				// before it stay in the list.
				MessageBox.Show("The database format is invalid : " + ex.Message);
			}
		}

		/// <summary>
		/// Returns how many of the profile's groups, as listed in the import's ProfileMembership,
		/// also exist as non-deleted local groups. It adds each such group's duplicate codes to
		/// nDuplicateCodes and each of the profile's groups' import member count to nTotalCodes.
		/// Example: a profile links A and B, and only A exists locally, with 2 of its 3 import
		/// codes also local, while B has 4 codes. The method returns 1, adds 2 to nDuplicateCodes
		/// and adds 7 to nTotalCodes.
		/// </summary>
		private int CountDuplicateGroups(string sProfile, ref int nDuplicateCodes, ref int nTotalCodes)
		{
			int duplicateGroups = 0;
			/* Local groups that exist with the same name must now be checked for duplicate codes */
			/* Calculate count of those codes now. */
			foreach (DataRow drMatch in _dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(sProfile) + "'"))
			{
				foreach (DataRow drGroup in _dsLocal.Tables["Groups"].Rows)
				{
					// Deleted local rows stay in Rows until AcceptChanges and must not be counted.
					if (drGroup.RowState != DataRowState.Deleted)
					{
						if (drMatch["GroupName"].ToString() == drGroup["Name"].ToString())
						{
							duplicateGroups++;
							nDuplicateCodes += CountDuplicateCodes(drGroup["Name"].ToString());
						}
					}
				}
			}
			// Totals come only from the import: a group name in ProfileMembership with no row in
			// the import Groups table adds nothing.
			foreach (DataRow drMatch in _dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(sProfile) + "'"))
			{
				foreach (DataRow drGroup in _dsImport.Tables["Groups"].Rows)
				{
					if (drMatch["GroupName"].ToString() == drGroup["Name"].ToString())
					{
						nTotalCodes += _dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(drGroup["Name"].ToString()) + "'").Length;
					}
				}
			}
			return duplicateGroups;
		}

		/// <summary>
		/// Counts, over the import's members of the group, the matches by code name against
		/// non-deleted local codes.
		/// </summary>
		private int CountDuplicateCodes(string sGroup)
		{
			int match = 0;
			foreach (DataRow drMatch in _dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(sGroup) + "'"))
			{
				foreach (DataRow drCode in _dsLocal.Tables["Codes"].Rows)
				{
					if (drCode.RowState != DataRowState.Deleted)
					{
						if (drMatch["CodeName"].ToString() == drCode["Code"].ToString())
						{
							match++;
						}
					}
				}
			}
			return match;
		}

		/// <summary>
		/// Runs only after confirmation, with No as the default button. The first pass removes each
		/// checked profile's local copy and memberships, loads the import's profile row and
		/// replaces its groups. The second pass, which runs after the local changes are accepted,
		/// adds the profile-to-group and group-to-code memberships from the import. On an exception
		/// the message is shown and the form hides with Cancel, but changes accepted before the
		/// failure stay in the local dataset.
		/// </summary>
		private void cbImport_Click(object sender, EventArgs e)
		{
			if (
				MessageBox.Show(
					"Are you sure wish to import the selected items? " + "\n" +
					"Any duplicate Groups and codes will be replaced.", "Please Confirm", MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				try
				{
					foreach (ListViewItem lvItem in _lvCodes.CheckedItems)
					{
						// Find searches on the primary key of Profiles and is matched here against
						// the profile name held in the item text.
						if (_dsLocal.Tables["Profiles"].Rows.Find(lvItem.Text) != null)
						{
							// Select() returns an array, so deleting rows inside the loop does not
							// disturb the enumeration.
							foreach (DataRow drMatch in _dsLocal.Tables["ProfileMembership"].Select())
							{
								if (drMatch.RowState != DataRowState.Deleted)
								{
									if (drMatch["ProfileName"].ToString() == lvItem.Text)
									{
										drMatch.Delete();
									}
								}
							}
							_dsLocal.Tables["Profiles"].Rows.Find(lvItem.Text).Delete();
						}
						/* Copy Profiles from import */
						string sName = lvItem.Text;
						bool bSystem = false;
						bool bConfigured = false;
						string sDescription = (string) _dsImport.Tables["Profiles"].Rows.Find(lvItem.Text)["Description"];
						// Values go in the column order of the local Profiles table: name, system
						// flag, configured flag, description. The imported profile is stored as
						// non-system and not configured.
						object[] oProfiles = {sName, bSystem, bConfigured, sDescription};
						// With false, LoadDataRow leaves the row uncommitted; it updates a row
						// with the same key if one is found and adds a new row otherwise.
						_dsLocal.Tables["Profiles"].BeginLoadData();
						_dsLocal.Tables["Profiles"].LoadDataRow(oProfiles, false);
						_dsLocal.Tables["Profiles"].EndLoadData();
						/* Copy Associated Group Names */
						foreach (DataRow drProfileMembership in _dsImport.Tables["ProfileMembership"].Select("ProfileName = '" +
							EscapeFilterValue(lvItem.Text) + "'"))
						{
							ImportGroup(drProfileMembership["GroupName"].ToString());
						}
					}
					// Commits the deletions and the new profile, group and code rows before the
					// memberships are added back in the second pass.
					DataManager.UpdateObservationSpecifics(_dsLocal);
					_dsLocal.AcceptChanges();
					foreach (ListViewItem lvItem in _lvCodes.CheckedItems)
					{
						foreach (
							DataRow drProfileMembership in
								_dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(lvItem.Text) + "'"))
						{
							// Membership values in column order: profile name, group name.
							object[] oProfileMembership = {lvItem.Text, drProfileMembership["GroupName"]};
							_dsLocal.Tables["ProfileMembership"].BeginLoadData();
							_dsLocal.Tables["ProfileMembership"].LoadDataRow(oProfileMembership, false);
							_dsLocal.Tables["ProfileMembership"].EndLoadData();
							foreach (
								DataRow drGroupMembership in
									_dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(drProfileMembership["GroupName"].ToString()) + "'"))
							{
								object[] oGroupMembership = {drProfileMembership["GroupName"], drGroupMembership["CodeName"]};
								_dsLocal.Tables["GroupMembership"].BeginLoadData();
								_dsLocal.Tables["GroupMembership"].LoadDataRow(oGroupMembership, false);
								_dsLocal.Tables["GroupMembership"].EndLoadData();
							}
							// The observation data is refreshed and committed after each group's
							// memberships are added.
							DataManager.UpdateObservationSpecifics(_dsLocal);
							_dsLocal.AcceptChanges();
						}
					}
				}
				catch (Exception excep)
				{
					MessageBox.Show("The import failed with the following error : " + excep.Message);
					// Cancel tells the caller of the failure; Hide ends ShowDialog without
					// disposing the form.
					DialogResult = DialogResult.Cancel;
					Hide();
					return;
				}
				DialogResult = DialogResult.OK;
				Hide();
			}
		}

		/// <summary>
		/// Replaces a local group with the import copy. The links from other local profiles to this
		/// group are dropped with it and restored once the import copy is in.
		/// </summary>
		private void ImportGroup(string sGroup)
		{
			var linkedProfiles = new System.Collections.Generic.List<string>();
			// When the group exists locally, its code memberships and profile links are deleted
			// before the group row itself.
			if (_dsLocal.Tables["Groups"].Rows.Find(sGroup) != null)
			{
				// Select() returns an array, so Delete inside the loop does not disturb the
				// enumeration.
				foreach (DataRow drMatch in _dsLocal.Tables["GroupMembership"].Select())
				{
					if (drMatch.RowState != DataRowState.Deleted)
					{
						if (drMatch["GroupName"].ToString() == sGroup)
						{
							drMatch.Delete();
						}
					}
				}
				foreach (DataRow drMatch in _dsLocal.Tables["ProfileMembership"].Select())
				{
					if (drMatch.RowState != DataRowState.Deleted)
					{
						if (drMatch["GroupName"].ToString() == sGroup)
						{
							// Names are kept so these profiles can be linked to the new copy
							// below. A profile being imported had its links deleted by the caller
							// first, so it does not appear here.
							linkedProfiles.Add(drMatch["ProfileName"].ToString());
							drMatch.Delete();
						}
					}
				}
				_dsLocal.Tables["Groups"].Rows.Find(sGroup).Delete();
			}
			/* Copy Groups from import */
			string sName = sGroup;
			bool bSystem = false;
			string sDescription = (string) _dsImport.Tables["Groups"].Rows.Find(sGroup)["Description"];
			// Column order of the local Groups table: name, system flag, description. The copy is
			// stored as non-system.
			object[] oGroups = {sName, bSystem, sDescription};
			_dsLocal.Tables["Groups"].BeginLoadData();
			_dsLocal.Tables["Groups"].LoadDataRow(oGroups, false);
			_dsLocal.Tables["Groups"].EndLoadData();
			foreach (string sProfile in linkedProfiles)
			{
				// Re-adds each saved link, so local profiles P1 and P2 that used group G get rows
				// (P1, G) and (P2, G) again.
				_dsLocal.Tables["ProfileMembership"].LoadDataRow(new object[] {sProfile, sGroup}, false);
			}
			// Codes are merged once the group row exists; the group's code memberships are added
			// later by cbImport_Click.
			ImportsCodes(sGroup);
			DataManager.UpdateObservationSpecifics(_dsLocal);
			// Committing turns the earlier deletions into removals of the old rows from the local
			// tables.
			_dsLocal.AcceptChanges();
		}

		/// <summary>
		/// Non-system local codes that share a name with a member are overwritten from the import
		/// copy. Members with no local code of that name are added as new, unless the import marks them as System.
		/// </summary>
		private void ImportsCodes(string sGroup)
		{
			foreach (DataRow drGroupMembership in _dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(sGroup) + "'"))
			{
				/* Copy Groups from import */
				/* But, if a matching code name already exist, refresh it with new data */
				bool bFound = false;
				// Scans the local codes by name; the first non-deleted row with a matching name
				// decides which case applies.
				foreach (DataRow drLocalCodes in _dsLocal.Tables["Codes"].Rows)
				{
					if (drLocalCodes.RowState != DataRowState.Deleted)
					{
						// A non-system local code of the same name gets every field from the
						// import copy, with System set to false and Refs reset to 0.
						if (drGroupMembership["CodeName"].ToString() == drLocalCodes["Code"].ToString() && !(bool) drLocalCodes["System"])
						{
							/* This is a clash code that is not a system one */
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Observation"] =
								(string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Observation"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Grade"] =
								(int) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Grade"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Comments"] =
								(string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Comments"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Loss"] =
								(bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Loss"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Clock"] =
								(int) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Clock"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["System"] = false;
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Refs"] = 0;
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Diameter"] =
								(bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Diameter"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["LossText"] =
								(string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["LossText"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["DiameterText"] =
								(string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["DiameterText"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Change"] =
								(bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Change"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["ChangeText"] =
								(string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["ChangeText"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["StartNode"] =
								(bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["StartNode"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["EndNode"] =
								(bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["EndNode"];
							_dsLocal.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["ReportAs"] =
								(string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["ReportAs"];
							bFound = true;
							break;
						}
						// A system local code of the same name counts as found but is left
						// unchanged, so no new row is added for it.
						if (drGroupMembership["CodeName"].ToString() == drLocalCodes["Code"].ToString())
						{
							bFound = true;
							break;
						}
					}
				}
				// A member whose code has no row in the import Codes table makes Find return null,
				// and the exception that follows is reported by cbImport_Click.
				if ((!bFound) && (!(bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["System"]))
				{
					/* A match was not found : Copy it as a new one */
					string cName = drGroupMembership["CodeName"].ToString();
					bool cSystem = false;
					string cObservation = (string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Observation"];
					int cGrade = (int) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Grade"];
					string cComments = (string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Comments"];
					bool cLoss = (bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Loss"];
					int cClock = (int) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Clock"];
					int cRefs = 0;
					bool cDiameter = (bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Diameter"];
					string cLossText = (string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["LossText"];
					string cDiameterText = (string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["DiameterText"];
					bool cChange = (bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["Change"];
					string cChangeText = (string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["ChangeText"];
					bool cStartNode = (bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["StartNode"];
					bool cEndNode = (bool) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["EndNode"];
					string cReportAs = (string) _dsImport.Tables["Codes"].Rows.Find(drGroupMembership["CodeName"].ToString())["ReportAs"];
					// Values must follow the column order of the local Codes table, since
					// LoadDataRow assigns them by position. Refs starts at 0 and System is false.
					object[] oCodes = {
						cName, cSystem, cObservation, cGrade, cComments, cLoss, cClock, cRefs, cDiameter, cLossText, cDiameterText,
						cChange, cChangeText, cStartNode, cEndNode, cReportAs
					};
					_dsLocal.Tables["Codes"].BeginLoadData();
					_dsLocal.Tables["Codes"].LoadDataRow(oCodes, false);
					_dsLocal.Tables["Codes"].EndLoadData();
				}
			}
		}

		#endregion
	}
}
