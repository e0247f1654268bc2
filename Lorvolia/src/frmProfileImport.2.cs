/*
 * Shows the non-system profiles of an import data set next to a local one, and copies the profiles
 * the user checks into the local set together with their groups, codes and memberships. On load,
 * each profile becomes a checkable list row. Its counts come from CountDuplicateGroups, which
 * calls CountDuplicateCodes for each matched group. Import makes two passes over the checked rows.
 * The first replaces each profile row and calls ImportGroup for each of its groups, and
 * ImportGroup replaces the group and calls ImportsCodes. The second pass adds profile and code
 * memberships. DataManager.UpdateObservationSpecifics and AcceptChanges run after each group,
 * after the first pass and after each membership, and the form ends by hiding with OK or Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Lorvolia
{
	public class frmProfileImport : Form
	{
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Each item's Text is the raw profile name. cbImport_Click uses it as the key for
		/// Rows.Find and Select in both data sets, so it must not be reformatted.
		/// </summary>
		private System.Windows.Forms.ListView lvCodes;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button cbCancel;
		private System.Windows.Forms.Button cbImport;
		/// <summary>
		/// The tables used here are Profiles, Groups, Codes, ProfileMembership and GroupMembership.
		/// Profiles, Groups and Codes must have a primary key on the name, because Rows.Find on a
		/// table without one throws.
		/// </summary>
		private System.Data.DataSet dsLocal;
		/// <summary>
		/// Only read by this form. Select, Rows and Rows.Find are used on it, and nothing is
		/// written back.
		/// </summary>
		private System.Data.DataSet dsImport;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// dsLocal is kept by reference, so every change below is made directly to the caller's
		/// data set.
		/// </summary>
		public frmProfileImport(ref DataSet dsLocal, System.Data.DataSet dsImport)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmProfileImport));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lvCodes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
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
            this.columnHeader5,
            this.columnHeader7});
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
            this.columnHeader1.Text = "Profile";
            this.columnHeader1.Width = 140;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Duplicate";
            this.columnHeader6.Width = 59;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 172;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Dup Grps";
            this.columnHeader3.Width = 63;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Dup Codes";
            this.columnHeader4.Width = 75;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "T Codes";
            this.columnHeader5.Width = 63;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "T Grps";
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
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // frmProfileImport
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
            this.Name = "frmProfileImport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Profiles";
            this.Load += new System.EventHandler(this.frmCodeImport_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private static string EscapeFilterValue(string sValue)
		{
			// Single quotes are doubled so a name can sit inside a quoted DataTable.Select filter,
			// e.g. O'Brien becomes O''Brien. A null value becomes an empty literal.
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		/// <summary>
		/// Builds one list row per non-system import profile. The duplicate figures compare names
		/// against rows of dsLocal that are not deleted.
		/// </summary>
		private void frmCodeImport_Load(object sender, System.EventArgs e)
		{
			Utils.DisableCloseButton((int) Handle);

			try
			{
				// System profiles in the import are never listed, so they can never be imported.
				foreach(DataRow drGroup in dsImport.Tables["Profiles"].Rows)
					if (!(bool) drGroup["System"])
					{
						// The first column doubles as the lookup key for the import, so it holds
						// the name exactly as stored.
						ListViewItem lvItem = new ListViewItem(drGroup["Name"].ToString());
						// Without this, every sub-item would take the item's own colours and the
						// red/blue duplicate markers would not show.
						lvItem.UseItemStyleForSubItems = false;

						// Select with a filter only looks at current rows, so a local profile
						// already marked Deleted does not count as a duplicate.
						if (dsLocal.Tables["Profiles"].Select("Name = '" + EscapeFilterValue(drGroup["Name"].ToString()) + "'").Length > 0)
							lvItem.SubItems.Add("Yes", Color.Red, lvCodes.BackColor, lvCodes.Font);
						else
							lvItem.SubItems.Add("No", Color.Blue, lvCodes.BackColor, lvCodes.Font);

						// DBNull.ToString() gives an empty string, so a missing description shows
						// as blank here. cbImport_Click instead casts the same value to string.
						lvItem.SubItems.Add(drGroup["Description"].ToString());

						int nDuplicateCodes = 0;
						int nTotalCodes = 0;

						// Returns how many of the profile's groups already exist locally. The
						// counters are filled as it goes: duplicate codes in those groups, and
						// code memberships across all the profile's groups. E.g. groups A (3
						// codes) and B (2 codes), with only A and one of its codes present
						// locally, gives 1, nDuplicateCodes 1, nTotalCodes 5.
						int nDupGroups = CountDuplicateGroups(drGroup["Name"].ToString(), ref nDuplicateCodes, ref nTotalCodes);

							// Zero shows as a blue "None" and any positive count shows in red. The
							// same rule is used for duplicate codes below.
							if (nDupGroups < 1)
								lvItem.SubItems.Add("None", Color.Blue, lvCodes.BackColor, lvCodes.Font);
							else
								lvItem.SubItems.Add(nDupGroups.ToString(), Color.Red, lvCodes.BackColor, lvCodes.Font);

						if (nDuplicateCodes < 1)
							lvItem.SubItems.Add("None", Color.Blue, lvCodes.BackColor, lvCodes.Font);
						else
							lvItem.SubItems.Add(nDuplicateCodes.ToString(), Color.Red, lvCodes.BackColor, lvCodes.Font);

						// Counts the membership rows for this profile. Unlike nTotalCodes, this
						// also counts a group that is missing from the import's Groups table.
						int nGroups = dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(drGroup["Name"].ToString()) + "'").Length;

						// Sub-items must follow the column order: Profile, Duplicate, Description,
						// Dup Grps, Dup Codes, T Codes, T Grps.
						lvItem.SubItems.Add(nTotalCodes.ToString(), Color.Black, lvCodes.BackColor, lvCodes.Font);
						lvCodes.Items.Add(lvItem);
						lvItem.SubItems.Add(nGroups.ToString(), Color.Black, lvCodes.BackColor, lvCodes.Font);
					}
			}
			catch (Exception ex)
			{
				// A missing table or column in the import set surfaces here. Rows already added to
				// the list stay there.
				MessageBox.Show("The database format is invalid : " + ex.Message);			
			}
		}

		/// <summary>
		/// The counters are added to, never reset, so the caller must pass them in at 0. The first
		/// loop compares every import membership row for the profile with every non-deleted local
		/// group. Each name match adds one to the result and adds that group's duplicate codes. The
		/// second loop sums GroupMembership rows for the profile's groups that also appear in the
		/// import's Groups table.
		/// </summary>
		private int CountDuplicateGroups(string sProfile, ref int nDuplicateCodes, ref int nTotalCodes)
		{
			int nDup = 0;

			foreach (DataRow drGroup in dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(sProfile) + "'"))
				foreach (DataRow drLocal in dsLocal.Tables["Groups"].Rows)
					if (drLocal.RowState != DataRowState.Deleted)
						if (drGroup["GroupName"].ToString() == drLocal["Name"].ToString())
						{
							nDup++;
							// The local name equals the import name because of the comparison just
							// made, so either name selects the same import memberships.
							nDuplicateCodes = nDuplicateCodes + CountDuplicateCodes(drLocal["Name"].ToString());
					}

			// The membership list is selected again here, independently of the first loop. A group
			// listed for the profile but absent from the import's Groups table adds nothing to
			// nTotalCodes.
			foreach (DataRow drGroup in dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(sProfile) + "'"))
				foreach (DataRow drImport in dsImport.Tables["Groups"].Rows)
				if (drGroup["GroupName"].ToString() == drImport["Name"].ToString())
					nTotalCodes = nTotalCodes + dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(drImport["Name"].ToString()) + "'").Length;

			return nDup;
		}
		
		/// <summary>
		/// Counts codes listed for sGroup in the import's GroupMembership that already exist as
		/// non-deleted local Codes rows, whatever local group they belong to. For example, an
		/// import group with codes X, Y and Z, where only X and Z exist locally, returns 2.
		/// </summary>
		private int CountDuplicateCodes(string sGroup)
		{
			int nDup = 0;

			foreach (DataRow drGroup in dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(sGroup) + "'"))
				foreach (DataRow drLocal in dsLocal.Tables["Codes"].Rows)
					if (drLocal.RowState != DataRowState.Deleted)
						if (drGroup["CodeName"].ToString() == drLocal["Code"].ToString())
							nDup ++;

			return nDup;
		}

		private void cbImport_Click(object sender, System.EventArgs e)
		{
			// The default button is No, so pressing Enter does not start the import.
			if (MessageBox.Show("Are you sure wish to import the selected items? \nAny duplicate Groups and codes will be replaced.", "Please Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;
				
			try
			{
				// CheckedItems keeps list order, so profiles are processed top to bottom. A group
				// shared by several checked profiles is replaced once per profile.
				foreach (ListViewItem lvGroup in lvCodes.CheckedItems)
				{
					// An existing profile is removed together with its memberships, so the
					// imported one fully replaces it.
					if (dsLocal.Tables["Profiles"].Rows.Find(lvGroup.Text) != null)
					{
						// Delete marks rows rather than dropping them, and the RowState check
						// skips rows already marked.
						foreach (DataRow drProfileMembership in dsLocal.Tables["ProfileMembership"].Rows)
							if(drProfileMembership.RowState != DataRowState.Deleted)
								if (drProfileMembership["ProfileName"].ToString() == lvGroup.Text)
									drProfileMembership.Delete();

						dsLocal.Tables["Profiles"].Rows.Find(lvGroup.Text).Delete();
					}

					string sName = lvGroup.Text;
					// An imported profile is always stored with System and Default false, whatever
					// the import row says.
					bool bSystem = false;
					bool bDefault = false;
					// A DBNull description fails this cast, and the outer handler cancels the
					// import.
					string sDescription = (string) dsImport.Tables["Profiles"].Rows.Find(lvGroup.Text)["Description"];
					object[] profileData = {sName, bSystem, bDefault, sDescription};
				
					// BeginLoadData suspends notifications, index upkeep and constraint checks
					// until EndLoadData, which checks constraints again and can throw there.
					dsLocal.Tables["Profiles"].BeginLoadData();
					// With fAcceptChanges false the row stays pending, so the save call can see
					// it. The array order must match the Profiles column order: Name, System,
					// Default, Description.
					dsLocal.Tables["Profiles"].LoadDataRow(profileData, false);
					dsLocal.Tables["Profiles"].EndLoadData();

					DataRow[] drMembership = dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(lvGroup.Text) + "'");

					// Each ImportGroup call ends with AcceptChanges, so this profile's deletions
					// above are committed by the first group it processes.
					foreach (DataRow drGroup in drMembership)
						ImportGroup(drGroup["GroupName"].ToString());
				}

				// The data set is passed while the profile rows are still pending, before
				// AcceptChanges clears their state.
				DataManager.UpdateObservationSpecifics(dsLocal);
				// AcceptChanges sets every row to Unchanged and removes rows marked Deleted, so
				// the next pass starts with no pending changes.
				dsLocal.AcceptChanges();
		
				// Profile and group memberships are added in this second pass, after every checked
				// profile has been through ImportGroup. ImportGroup deletes all local
				// ProfileMembership rows that name the group it replaces, so memberships added in
				// the first pass would be lost whenever a later profile shares that group.
				foreach (ListViewItem lvGroup in lvCodes.CheckedItems)
				{
					DataRow[] drMembership = dsImport.Tables["ProfileMembership"].Select("ProfileName = '" + EscapeFilterValue(lvGroup.Text) + "'");

					foreach (DataRow drGroup in drMembership)
					{
						// Array order follows the ProfileMembership columns: profile name, then
						// group name.
						object[] membershipData = {lvGroup.Text, drGroup["GroupName"]};
						dsLocal.Tables["ProfileMembership"].BeginLoadData();
						dsLocal.Tables["ProfileMembership"].LoadDataRow(membershipData, false);
						dsLocal.Tables["ProfileMembership"].EndLoadData();

						// All of the group's code memberships come from the import. The local ones
						// for an existing group were deleted in ImportGroup.
						DataRow[] drCodes = dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(drGroup["GroupName"].ToString()) + "'");

						foreach (DataRow drCode in drCodes)
						{
							object[] codeMembershipData = {drGroup["GroupName"], drCode["CodeName"]};

							dsLocal.Tables["GroupMembership"].BeginLoadData();
							dsLocal.Tables["GroupMembership"].LoadDataRow(codeMembershipData, false);
							dsLocal.Tables["GroupMembership"].EndLoadData();
						}

						// Committing after each group means a failure on a later group leaves the
						// memberships already added in dsLocal.
						DataManager.UpdateObservationSpecifics(dsLocal);
						dsLocal.AcceptChanges();
					}
				}	
			}
			catch (Exception ex)
			{
				MessageBox.Show("The import failed with the following error : " + ex.Message);
				// Groups handled before the failure stay in dsLocal, because each ImportGroup call
				// ends with AcceptChanges.
				this.DialogResult = DialogResult.Cancel;
				this.Hide();
				return;
			}

			// OK tells the caller that dsLocal now holds the imported profiles.
			this.DialogResult = DialogResult.OK;
			this.Hide();
		}

		/// <summary>
		/// A group found locally is replaced whole, whether or not it is a system group. The new
		/// row always has System false and takes its description from the import's Groups row. A
		/// group absent from the import's Groups table makes Find return null and throws here,
		/// which cancels the import in cbImport_Click.
		/// </summary>
		private void ImportGroup(string sGroup)
		{
			// An existing group is deleted with its code and profile memberships before the
			// imported copy is loaded. Its code memberships are added again only in the second
			// pass of cbImport_Click.
			if (dsLocal.Tables["Groups"].Rows.Find(sGroup) != null)
			{
				foreach (DataRow drMembership in dsLocal.Tables["GroupMembership"].Rows)
					if(drMembership.RowState != DataRowState.Deleted)
						if (drMembership["GroupName"].ToString() == sGroup)
							drMembership.Delete();

				// This also removes the group from local profiles that are not being imported. The
				// second pass of cbImport_Click re-adds memberships only for checked profiles.
				foreach (DataRow drMembership in dsLocal.Tables["ProfileMembership"].Rows)
					if(drMembership.RowState != DataRowState.Deleted)
						if (drMembership["GroupName"].ToString() == sGroup)
							drMembership.Delete();

				dsLocal.Tables["Groups"].Rows.Find(sGroup).Delete();
			}

			string sName = sGroup;
			bool bSystem = false;
			string sDescription = (string) dsImport.Tables["Groups"].Rows.Find(sGroup)["Description"];
			// Array order follows the Groups columns: Name, System, Description.
			object[] groupData = {sName, bSystem, sDescription};
				
			dsLocal.Tables["Groups"].BeginLoadData();
			dsLocal.Tables["Groups"].LoadDataRow(groupData, false);
			dsLocal.Tables["Groups"].EndLoadData();

			// Codes are loaded before AcceptChanges, so the group row and its codes are committed
			// together.
			ImportsCodes(sGroup);

			DataManager.UpdateObservationSpecifics(dsLocal);
			dsLocal.AcceptChanges();
		}

		/// <summary>
		/// For each code the import lists in the group there are three cases. A non-system local
		/// code with that name is overwritten field by field. A local system code with that name is
		/// left alone and not added again. A name not present locally is added only when the import
		/// row is non-system. For example, with local codes A (system) and B, and import codes A, B
		/// and C (C non-system), A is kept, B is overwritten and C is added.
		/// </summary>
		private void ImportsCodes(string sGroup)
		{
			foreach (DataRow drGroup in dsImport.Tables["GroupMembership"].Select("GroupName = '" + EscapeFilterValue(sGroup) + "'"))
			{
				bool bExist = false;
				// The scan stops at the first match. Deleted local rows are skipped, but Rows.Find
				// below looks the row up by key again.
				foreach (DataRow drLocal in dsLocal.Tables["Codes"].Rows)
					if (drLocal.RowState != DataRowState.Deleted)
						if (drGroup["CodeName"].ToString() == drLocal["Code"].ToString() && !((bool) drLocal["System"]))
					{
						// Each field is cast from the import row, so a DBNull value or a missing
						// import Codes row throws, and cbImport_Click reports the failure. The
						// import row's own System flag is not checked on this update path.
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Observation"] = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Observation"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Grade"] = (int) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Grade"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Comments"] = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Comments"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Loss"] = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Loss"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Clock"] = (int) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Clock"];
						// After an update the local code is always non-system with Refs reset to
						// 0.
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["System"] = false;
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Refs"] = 0;
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Diameter"] = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Diameter"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["LossText"] = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["LossText"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["DiameterText"] = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["DiameterText"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Change"] = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Change"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["ChangeText"] = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["ChangeText"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["StartNode"] = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["StartNode"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["EndNode"] = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["EndNode"];
						dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["ReportAs"] = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["ReportAs"];
						bExist = true;
						break;
					}

				// Only non-system codes from the import are added as new rows. The array order
				// must match the Codes column order.
				if (!bExist && dsLocal.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString()) == null && !((bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["System"]))
				{
					// The new row repeats the update path's values: System false and Refs 0, with
					// every other field cast from the import row.
					string sCode = drGroup["CodeName"].ToString();
					bool bSystem = false;
					string sObservation = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Observation"];
					int nGrade = (int) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Grade"];
					string sComments = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Comments"];
					bool bLevel = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Loss"];
					int nClock = (int) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Clock"];
					int nRefs = 0;
					bool bDiameter = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Diameter"];
					string sLossText = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["LossText"];
					string sDiameterText = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["DiameterText"];
					bool bChange = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["Change"];
					string sChangeText = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["ChangeText"];
					bool bStart = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["StartNode"];
					bool bEnd = (bool) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["EndNode"];
					string sReport = (string) dsImport.Tables["Codes"].Rows.Find(drGroup["CodeName"].ToString())["ReportAs"];
					
					object[] codeData = {sCode, bSystem, sObservation, nGrade, sComments, bLevel, nClock, nRefs, bDiameter, sLossText, sDiameterText, bChange, sChangeText, bStart, bEnd, sReport};

					dsLocal.Tables["Codes"].BeginLoadData();
					dsLocal.Tables["Codes"].LoadDataRow(codeData, false);
					dsLocal.Tables["Codes"].EndLoadData();
				}
			}
		}
	}
}
