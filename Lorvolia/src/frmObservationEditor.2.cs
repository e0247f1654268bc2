/*
 * Edits observation codes, groups and profiles on three tabs, all held in one DataSet, dsObs,
 * whose tables are Codes, Groups, GroupMembership, Profiles and ProfileMembership. The Load
 * handler fills dsObs through DataManager and builds each list with the Refresh helpers, which
 * skip rows marked Deleted. Most edits write straight into the row found by the text of the
 * selected list item, so the list and the table keys must stay in step. Deletes, subscribes and
 * imports pass the whole dataset to DataManager.UpdateObservationSpecifics at once, and some then
 * reload it. The Ok button hands over whatever changes are still pending. The shared bCheckLock
 * flag stops handlers from writing back while code itself is filling controls.
 */
using System;
using System.Drawing;

using System.Collections;

using System.ComponentModel;

using System.Data;

using System.Windows.Forms;



namespace Lorvolia

{

	/// <summary>
	/// The dialog keeps the dataset and the controls in step by hand: each handler reads the
	/// selected list item's text and uses it as the key into the matching table.
	/// </summary>
	public class frmObservationEditor : System.Windows.Forms.Form

	{

    #region Constructors...

		/// <summary>
		/// Only builds the controls, so dsObs stays null until the Load handler runs when the form
		/// is first shown.
		/// </summary>
		public frmObservationEditor()

		{

			InitializeComponent();

		}

		#endregion


    #region Dispose

		/// <summary>
		/// On an explicit dispose, frees the designer's component container if one was made, then
		/// lets the base form release its controls and window handle.
		/// </summary>
		protected override void Dispose( bool disposing )

		{

			if( disposing )

			{

			    if( components != null )

					components.Dispose();

			}

			base.Dispose( disposing );

		}

		#endregion


    #region Windows Form Designer generated code

		/// <summary>
		/// All parameter checkboxes share cbCodeClockPos_CheckedChanged, which tells them apart by
		/// sender. The Reported As box, the comment box and the three combo boxes share
		/// tbLossComments_TextChanged. Combo item order matters because handlers pick entries by
		/// index: percentage 0 is cross sectional area loss and 1 is Coverage; MM runs Diameter,
		/// Length, Between, Gap; Change runs Material, Lining, Dimension, Length. Grade ranges from
		/// 0 to 5 and starts at 2.
		/// </summary>
		private void InitializeComponent()

		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmObservationEditor));
            this.gbCodeDetails = new System.Windows.Forms.GroupBox();
            this.tbCodeReported = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbCodeComment = new System.Windows.Forms.TextBox();
            this.nudCodeGrade = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbCodeObservation = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbCodeParameters = new System.Windows.Forms.GroupBox();
            this.cbCodeEndNode = new System.Windows.Forms.CheckBox();
            this.cbCodeStartNode = new System.Windows.Forms.CheckBox();
            this.cboxMM = new System.Windows.Forms.ComboBox();
            this.cbCodeDiameter = new System.Windows.Forms.CheckBox();
            this.cboxCodePercentage = new System.Windows.Forms.ComboBox();
            this.cbCodeClockFromTo = new System.Windows.Forms.CheckBox();
            this.cbCodeClockPos = new System.Windows.Forms.CheckBox();
            this.cbCodeLoss = new System.Windows.Forms.CheckBox();
            this.cbCodeChange = new System.Windows.Forms.CheckBox();
            this.cboxChange = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabProfiles = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gbProfileAvailableGroups = new System.Windows.Forms.GroupBox();
            this.cbProfileSubscribeMember = new System.Windows.Forms.Button();
            this.lvProfileGroupsAvailable = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.gbProfileMembers = new System.Windows.Forms.GroupBox();
            this.cbRemoveProfileMember = new System.Windows.Forms.Button();
            this.lvProfileMembers = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.llActiveProfile = new System.Windows.Forms.LinkLabel();
            this.gbProfiles = new System.Windows.Forms.GroupBox();
            this.cbCopyProfile = new System.Windows.Forms.Button();
            this.cbImportProfile = new System.Windows.Forms.Button();
            this.cbDeleteProfile = new System.Windows.Forms.Button();
            this.cbNewProfile = new System.Windows.Forms.Button();
            this.lbProfiles = new System.Windows.Forms.ListBox();
            this.cbActivateProfile = new System.Windows.Forms.Button();
            this.gbProfileSettings = new System.Windows.Forms.GroupBox();
            this.tbDescriptionProfile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabGroups = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbGroupAvailableCode = new System.Windows.Forms.GroupBox();
            this.cbSubscribeGroupMember = new System.Windows.Forms.Button();
            this.lvCodesAvailable = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.gbGroupMembers = new System.Windows.Forms.GroupBox();
            this.cbRemoveGroupMember = new System.Windows.Forms.Button();
            this.lvGroupMembers = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.gbGroups = new System.Windows.Forms.GroupBox();
            this.lvGroups = new System.Windows.Forms.ListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.cbDeleteGroup = new System.Windows.Forms.Button();
            this.cbNewGroup = new System.Windows.Forms.Button();
            this.cbImportGroup = new System.Windows.Forms.Button();
            this.cbCopyGroup = new System.Windows.Forms.Button();
            this.gbGroupSettings = new System.Windows.Forms.GroupBox();
            this.tbGroupDescription = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabCodes = new System.Windows.Forms.TabPage();
            this.cbEditVolitile = new System.Windows.Forms.Button();
            this.gbCodes = new System.Windows.Forms.GroupBox();
            this.cbCodeCopy = new System.Windows.Forms.Button();
            this.cbCodeImport = new System.Windows.Forms.Button();
            this.cbCodeDelete = new System.Windows.Forms.Button();
            this.cbCodeNew = new System.Windows.Forms.Button();
            this.lvCodes = new System.Windows.Forms.ListView();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.cbOk = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.gbCodeDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCodeGrade)).BeginInit();
            this.gbCodeParameters.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabProfiles.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbProfileAvailableGroups.SuspendLayout();
            this.gbProfileMembers.SuspendLayout();
            this.gbProfiles.SuspendLayout();
            this.gbProfileSettings.SuspendLayout();
            this.tabGroups.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbGroupAvailableCode.SuspendLayout();
            this.gbGroupMembers.SuspendLayout();
            this.gbGroups.SuspendLayout();
            this.gbGroupSettings.SuspendLayout();
            this.tabCodes.SuspendLayout();
            this.gbCodes.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCodeDetails
            // 
            this.gbCodeDetails.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbCodeDetails.Controls.Add(this.tbCodeReported);
            this.gbCodeDetails.Controls.Add(this.label6);
            this.gbCodeDetails.Controls.Add(this.tbCodeComment);
            this.gbCodeDetails.Controls.Add(this.nudCodeGrade);
            this.gbCodeDetails.Controls.Add(this.label3);
            this.gbCodeDetails.Controls.Add(this.label2);
            this.gbCodeDetails.Controls.Add(this.tbCodeObservation);
            this.gbCodeDetails.Controls.Add(this.label1);
            this.gbCodeDetails.Controls.Add(this.gbCodeParameters);
            this.gbCodeDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbCodeDetails.Location = new System.Drawing.Point(8, 256);
            this.gbCodeDetails.Name = "gbCodeDetails";
            this.gbCodeDetails.Size = new System.Drawing.Size(640, 152);
            this.gbCodeDetails.TabIndex = 1;
            this.gbCodeDetails.TabStop = false;
            this.gbCodeDetails.Text = "Code Details";
            // 
            // tbCodeReported
            // 
            this.tbCodeReported.AutoSize = false;
            this.tbCodeReported.Location = new System.Drawing.Point(96, 52);
            this.tbCodeReported.MaxLength = 200;
            this.tbCodeReported.Multiline = true;
            this.tbCodeReported.Name = "tbCodeReported";
            this.tbCodeReported.Size = new System.Drawing.Size(320, 32);
            this.tbCodeReported.TabIndex = 6;
            this.tbCodeReported.Text = "";
            this.tbCodeReported.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 54);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 23);
            this.label6.TabIndex = 5;
            this.label6.Text = "Reported As";
            // 
            // tbCodeComment
            // 
            this.tbCodeComment.Location = new System.Drawing.Point(96, 90);
            this.tbCodeComment.Multiline = true;
            this.tbCodeComment.Name = "tbCodeComment";
            this.tbCodeComment.Size = new System.Drawing.Size(320, 48);
            this.tbCodeComment.TabIndex = 2;
            this.tbCodeComment.Text = "";
            this.tbCodeComment.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // nudCodeGrade
            // 
            this.nudCodeGrade.Location = new System.Drawing.Point(52, 120);
            this.nudCodeGrade.Maximum = new System.Decimal(new int[] {
                                                                         5,
                                                                         0,
                                                                         0,
                                                                         0});
            this.nudCodeGrade.Name = "nudCodeGrade";
            this.nudCodeGrade.Size = new System.Drawing.Size(32, 20);
            this.nudCodeGrade.TabIndex = 3;
            this.nudCodeGrade.Value = new System.Decimal(new int[] {
                                                                       2,
                                                                       0,
                                                                       0,
                                                                       0});
            this.nudCodeGrade.ValueChanged += new System.EventHandler(this.nudCodeGrade_ValueChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Grade";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 89);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Comment";
            // 
            // tbCodeObservation
            // 
            this.tbCodeObservation.AutoSize = false;
            this.tbCodeObservation.Location = new System.Drawing.Point(96, 16);
            this.tbCodeObservation.MaxLength = 200;
            this.tbCodeObservation.Multiline = true;
            this.tbCodeObservation.Name = "tbCodeObservation";
            this.tbCodeObservation.Size = new System.Drawing.Size(320, 32);
            this.tbCodeObservation.TabIndex = 1;
            this.tbCodeObservation.Text = "";
            this.tbCodeObservation.TextChanged += new System.EventHandler(this.tbCodeObservation_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Observation";
            // 
            // gbCodeParameters
            // 
            this.gbCodeParameters.Controls.Add(this.cbCodeEndNode);
            this.gbCodeParameters.Controls.Add(this.cbCodeStartNode);
            this.gbCodeParameters.Controls.Add(this.cboxMM);
            this.gbCodeParameters.Controls.Add(this.cbCodeDiameter);
            this.gbCodeParameters.Controls.Add(this.cboxCodePercentage);
            this.gbCodeParameters.Controls.Add(this.cbCodeClockFromTo);
            this.gbCodeParameters.Controls.Add(this.cbCodeClockPos);
            this.gbCodeParameters.Controls.Add(this.cbCodeLoss);
            this.gbCodeParameters.Controls.Add(this.cbCodeChange);
            this.gbCodeParameters.Controls.Add(this.cboxChange);
            this.gbCodeParameters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbCodeParameters.Location = new System.Drawing.Point(424, 8);
            this.gbCodeParameters.Name = "gbCodeParameters";
            this.gbCodeParameters.Size = new System.Drawing.Size(208, 136);
            this.gbCodeParameters.TabIndex = 4;
            this.gbCodeParameters.TabStop = false;
            this.gbCodeParameters.Text = "Code Parameters";
            // 
            // cbCodeEndNode
            // 
            this.cbCodeEndNode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeEndNode.Location = new System.Drawing.Point(120, 111);
            this.cbCodeEndNode.Name = "cbCodeEndNode";
            this.cbCodeEndNode.Size = new System.Drawing.Size(80, 24);
            this.cbCodeEndNode.TabIndex = 12;
            this.cbCodeEndNode.Text = "Finish Node";
            this.cbCodeEndNode.CheckedChanged += new System.EventHandler(this.cbCodeClockPos_CheckedChanged);
            // 
            // cbCodeStartNode
            // 
            this.cbCodeStartNode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeStartNode.Location = new System.Drawing.Point(8, 111);
            this.cbCodeStartNode.Name = "cbCodeStartNode";
            this.cbCodeStartNode.Size = new System.Drawing.Size(80, 24);
            this.cbCodeStartNode.TabIndex = 11;
            this.cbCodeStartNode.Text = "Start Node";
            this.cbCodeStartNode.CheckedChanged += new System.EventHandler(this.cbCodeClockPos_CheckedChanged);
            // 
            // cboxMM
            // 
            this.cboxMM.Enabled = false;
            this.cboxMM.Items.AddRange(new object[] {
                                                        "Diameter",
                                                        "Length",
                                                        "Between",
                                                        "Gap"});
            this.cboxMM.Location = new System.Drawing.Point(48, 63);
            this.cboxMM.MaxLength = 50;
            this.cboxMM.Name = "cboxMM";
            this.cboxMM.Size = new System.Drawing.Size(160, 21);
            this.cboxMM.TabIndex = 9;
            this.cboxMM.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // cbCodeDiameter
            // 
            this.cbCodeDiameter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeDiameter.Location = new System.Drawing.Point(8, 63);
            this.cbCodeDiameter.Name = "cbCodeDiameter";
            this.cbCodeDiameter.Size = new System.Drawing.Size(40, 24);
            this.cbCodeDiameter.TabIndex = 8;
            this.cbCodeDiameter.Text = "MM";
            this.cbCodeDiameter.CheckedChanged += new System.EventHandler(this.cbCodeClockPos_CheckedChanged);
            // 
            // cboxCodePercentage
            // 
            this.cboxCodePercentage.Enabled = false;
            this.cboxCodePercentage.Items.AddRange(new object[] {
                                                                    "Cross sectional area loss",
                                                                    "Coverage",
                                                                    "Height/Diameter",
                                                                    "Intrusion",
                                                                    "Vertical Dimension",
                                                                    "Horizontal Dimension",
                                                                    "Atmosphere"});
            this.cboxCodePercentage.Location = new System.Drawing.Point(48, 15);
            this.cboxCodePercentage.MaxLength = 50;
            this.cboxCodePercentage.Name = "cboxCodePercentage";
            this.cboxCodePercentage.Size = new System.Drawing.Size(160, 21);
            this.cboxCodePercentage.TabIndex = 7;
            this.cboxCodePercentage.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // cbCodeClockFromTo
            // 
            this.cbCodeClockFromTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeClockFromTo.Location = new System.Drawing.Point(120, 40);
            this.cbCodeClockFromTo.Name = "cbCodeClockFromTo";
            this.cbCodeClockFromTo.Size = new System.Drawing.Size(80, 24);
            this.cbCodeClockFromTo.TabIndex = 6;
            this.cbCodeClockFromTo.Text = "(From - To)";
            this.cbCodeClockFromTo.CheckedChanged += new System.EventHandler(this.cbCodeClockPos_CheckedChanged);
            // 
            // cbCodeClockPos
            // 
            this.cbCodeClockPos.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeClockPos.Location = new System.Drawing.Point(8, 39);
            this.cbCodeClockPos.Name = "cbCodeClockPos";
            this.cbCodeClockPos.Size = new System.Drawing.Size(112, 24);
            this.cbCodeClockPos.TabIndex = 5;
            this.cbCodeClockPos.Text = "Clock Notation (At)";
            this.cbCodeClockPos.CheckedChanged += new System.EventHandler(this.cbCodeClockPos_CheckedChanged);
            // 
            // cbCodeLoss
            // 
            this.cbCodeLoss.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeLoss.Location = new System.Drawing.Point(8, 15);
            this.cbCodeLoss.Name = "cbCodeLoss";
            this.cbCodeLoss.Size = new System.Drawing.Size(32, 24);
            this.cbCodeLoss.TabIndex = 4;
            this.cbCodeLoss.Text = "%";
            this.cbCodeLoss.CheckedChanged += new System.EventHandler(this.cbCodeClockPos_CheckedChanged);
            // 
            // cbCodeChange
            // 
            this.cbCodeChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeChange.Location = new System.Drawing.Point(8, 87);
            this.cbCodeChange.Name = "cbCodeChange";
            this.cbCodeChange.Size = new System.Drawing.Size(64, 24);
            this.cbCodeChange.TabIndex = 10;
            this.cbCodeChange.Text = "Change";
            this.cbCodeChange.CheckedChanged += new System.EventHandler(this.cbCodeClockPos_CheckedChanged);
            // 
            // cboxChange
            // 
            this.cboxChange.Enabled = false;
            this.cboxChange.Items.AddRange(new object[] {
                                                            "Material",
                                                            "Lining",
                                                            "Dimension",
                                                            "Length"});
            this.cboxChange.Location = new System.Drawing.Point(72, 87);
            this.cboxChange.MaxLength = 50;
            this.cboxChange.Name = "cboxChange";
            this.cboxChange.Size = new System.Drawing.Size(136, 21);
            this.cboxChange.TabIndex = 10;
            this.cboxChange.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabProfiles);
            this.tabControl1.Controls.Add(this.tabGroups);
            this.tabControl1.Controls.Add(this.tabCodes);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(672, 440);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabProfiles
            // 
            this.tabProfiles.Controls.Add(this.panel2);
            this.tabProfiles.Controls.Add(this.llActiveProfile);
            this.tabProfiles.Controls.Add(this.gbProfiles);
            this.tabProfiles.Controls.Add(this.gbProfileSettings);
            this.tabProfiles.Location = new System.Drawing.Point(4, 22);
            this.tabProfiles.Name = "tabProfiles";
            this.tabProfiles.Size = new System.Drawing.Size(664, 414);
            this.tabProfiles.TabIndex = 0;
            this.tabProfiles.Text = "Profiles";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.gbProfileAvailableGroups);
            this.panel2.Controls.Add(this.gbProfileMembers);
            this.panel2.Location = new System.Drawing.Point(8, 136);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(648, 272);
            this.panel2.TabIndex = 3;
            // 
            // gbProfileAvailableGroups
            // 
            this.gbProfileAvailableGroups.Controls.Add(this.cbProfileSubscribeMember);
            this.gbProfileAvailableGroups.Controls.Add(this.lvProfileGroupsAvailable);
            this.gbProfileAvailableGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbProfileAvailableGroups.Location = new System.Drawing.Point(8, 136);
            this.gbProfileAvailableGroups.Name = "gbProfileAvailableGroups";
            this.gbProfileAvailableGroups.Size = new System.Drawing.Size(632, 124);
            this.gbProfileAvailableGroups.TabIndex = 1;
            this.gbProfileAvailableGroups.TabStop = false;
            this.gbProfileAvailableGroups.Text = "Available Groups";
            // 
            // cbProfileSubscribeMember
            // 
            this.cbProfileSubscribeMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbProfileSubscribeMember.Location = new System.Drawing.Point(552, 16);
            this.cbProfileSubscribeMember.Name = "cbProfileSubscribeMember";
            this.cbProfileSubscribeMember.TabIndex = 6;
            this.cbProfileSubscribeMember.Text = "&Subscribe";
            this.cbProfileSubscribeMember.Click += new System.EventHandler(this.cbProfileSubscribeMember_Click);
            // 
            // lvProfileGroupsAvailable
            // 
            this.lvProfileGroupsAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                        this.columnHeader4,
                                                                                                        this.columnHeader5,
                                                                                                        this.columnHeader6});
            this.lvProfileGroupsAvailable.FullRowSelect = true;
            this.lvProfileGroupsAvailable.GridLines = true;
            this.lvProfileGroupsAvailable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvProfileGroupsAvailable.HideSelection = false;
            this.lvProfileGroupsAvailable.Location = new System.Drawing.Point(8, 19);
            this.lvProfileGroupsAvailable.MultiSelect = false;
            this.lvProfileGroupsAvailable.Name = "lvProfileGroupsAvailable";
            this.lvProfileGroupsAvailable.Size = new System.Drawing.Size(536, 96);
            this.lvProfileGroupsAvailable.TabIndex = 1;
            this.lvProfileGroupsAvailable.View = System.Windows.Forms.View.Details;
            this.lvProfileGroupsAvailable.DoubleClick += new System.EventHandler(this.lvProfileGroupsAvailable_DoubleClick);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Group";
            this.columnHeader4.Width = 199;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Members";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Description";
            this.columnHeader6.Width = 254;
            // 
            // gbProfileMembers
            // 
            this.gbProfileMembers.Controls.Add(this.cbRemoveProfileMember);
            this.gbProfileMembers.Controls.Add(this.lvProfileMembers);
            this.gbProfileMembers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbProfileMembers.Location = new System.Drawing.Point(8, 8);
            this.gbProfileMembers.Name = "gbProfileMembers";
            this.gbProfileMembers.Size = new System.Drawing.Size(632, 128);
            this.gbProfileMembers.TabIndex = 0;
            this.gbProfileMembers.TabStop = false;
            this.gbProfileMembers.Text = "Members (Groups)";
            // 
            // cbRemoveProfileMember
            // 
            this.cbRemoveProfileMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbRemoveProfileMember.Location = new System.Drawing.Point(552, 96);
            this.cbRemoveProfileMember.Name = "cbRemoveProfileMember";
            this.cbRemoveProfileMember.TabIndex = 5;
            this.cbRemoveProfileMember.Text = "&Remove";
            this.cbRemoveProfileMember.Click += new System.EventHandler(this.cbRemoveProfileMember_Click);
            // 
            // lvProfileMembers
            // 
            this.lvProfileMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                               this.columnHeader1,
                                                                                               this.columnHeader2,
                                                                                               this.columnHeader3});
            this.lvProfileMembers.FullRowSelect = true;
            this.lvProfileMembers.GridLines = true;
            this.lvProfileMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvProfileMembers.HideSelection = false;
            this.lvProfileMembers.Location = new System.Drawing.Point(8, 16);
            this.lvProfileMembers.MultiSelect = false;
            this.lvProfileMembers.Name = "lvProfileMembers";
            this.lvProfileMembers.Size = new System.Drawing.Size(536, 104);
            this.lvProfileMembers.TabIndex = 0;
            this.lvProfileMembers.View = System.Windows.Forms.View.Details;
            this.lvProfileMembers.DoubleClick += new System.EventHandler(this.lvProfileMembers_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Group";
            this.columnHeader1.Width = 198;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Members";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Description";
            this.columnHeader3.Width = 254;
            // 
            // llActiveProfile
            // 
            this.llActiveProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.llActiveProfile.Location = new System.Drawing.Point(352, 16);
            this.llActiveProfile.Name = "llActiveProfile";
            this.llActiveProfile.Size = new System.Drawing.Size(296, 16);
            this.llActiveProfile.TabIndex = 1;
            this.llActiveProfile.TabStop = true;
            this.llActiveProfile.Text = "Active Profile : ";
            this.llActiveProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llActiveProfile_LinkClicked);
            // 
            // gbProfiles
            // 
            this.gbProfiles.Controls.Add(this.cbCopyProfile);
            this.gbProfiles.Controls.Add(this.cbImportProfile);
            this.gbProfiles.Controls.Add(this.cbDeleteProfile);
            this.gbProfiles.Controls.Add(this.cbNewProfile);
            this.gbProfiles.Controls.Add(this.lbProfiles);
            this.gbProfiles.Controls.Add(this.cbActivateProfile);
            this.gbProfiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbProfiles.Location = new System.Drawing.Point(8, 8);
            this.gbProfiles.Name = "gbProfiles";
            this.gbProfiles.Size = new System.Drawing.Size(336, 120);
            this.gbProfiles.TabIndex = 0;
            this.gbProfiles.TabStop = false;
            this.gbProfiles.Text = "Profiles";
            // 
            // cbCopyProfile
            // 
            this.cbCopyProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCopyProfile.Location = new System.Drawing.Point(168, 88);
            this.cbCopyProfile.Name = "cbCopyProfile";
            this.cbCopyProfile.TabIndex = 5;
            this.cbCopyProfile.Text = "&Copy";
            this.cbCopyProfile.Click += new System.EventHandler(this.cbCopyProfile_Click);
            // 
            // cbImportProfile
            // 
            this.cbImportProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbImportProfile.Location = new System.Drawing.Point(88, 88);
            this.cbImportProfile.Name = "cbImportProfile";
            this.cbImportProfile.TabIndex = 3;
            this.cbImportProfile.Text = "&Import";
            this.cbImportProfile.Click += new System.EventHandler(this.cbImportProfile_Click);
            // 
            // cbDeleteProfile
            // 
            this.cbDeleteProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbDeleteProfile.Location = new System.Drawing.Point(248, 56);
            this.cbDeleteProfile.Name = "cbDeleteProfile";
            this.cbDeleteProfile.TabIndex = 2;
            this.cbDeleteProfile.Text = "&Delete";
            this.cbDeleteProfile.Click += new System.EventHandler(this.cbDeleteProfile_Click);
            // 
            // cbNewProfile
            // 
            this.cbNewProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbNewProfile.Location = new System.Drawing.Point(248, 24);
            this.cbNewProfile.Name = "cbNewProfile";
            this.cbNewProfile.TabIndex = 1;
            this.cbNewProfile.Text = "&New";
            this.cbNewProfile.Click += new System.EventHandler(this.cbNewProfile_Click);
            // 
            // lbProfiles
            // 
            this.lbProfiles.Location = new System.Drawing.Point(8, 16);
            this.lbProfiles.Name = "lbProfiles";
            this.lbProfiles.Size = new System.Drawing.Size(232, 69);
            this.lbProfiles.TabIndex = 0;
            this.lbProfiles.SelectedIndexChanged += new System.EventHandler(this.lbProfiles_SelectedIndexChanged);
            // 
            // cbActivateProfile
            // 
            this.cbActivateProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbActivateProfile.Location = new System.Drawing.Point(8, 88);
            this.cbActivateProfile.Name = "cbActivateProfile";
            this.cbActivateProfile.TabIndex = 4;
            this.cbActivateProfile.Text = "&Activate";
            this.cbActivateProfile.Click += new System.EventHandler(this.cbActivateProfile_Click);
            // 
            // gbProfileSettings
            // 
            this.gbProfileSettings.Controls.Add(this.tbDescriptionProfile);
            this.gbProfileSettings.Controls.Add(this.label4);
            this.gbProfileSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbProfileSettings.Location = new System.Drawing.Point(352, 40);
            this.gbProfileSettings.Name = "gbProfileSettings";
            this.gbProfileSettings.Size = new System.Drawing.Size(304, 88);
            this.gbProfileSettings.TabIndex = 2;
            this.gbProfileSettings.TabStop = false;
            this.gbProfileSettings.Text = "Profile Settings";
            // 
            // tbDescriptionProfile
            // 
            this.tbDescriptionProfile.AutoSize = false;
            this.tbDescriptionProfile.Location = new System.Drawing.Point(72, 24);
            this.tbDescriptionProfile.MaxLength = 100;
            this.tbDescriptionProfile.Multiline = true;
            this.tbDescriptionProfile.Name = "tbDescriptionProfile";
            this.tbDescriptionProfile.Size = new System.Drawing.Size(224, 48);
            this.tbDescriptionProfile.TabIndex = 2;
            this.tbDescriptionProfile.Text = "";
            this.tbDescriptionProfile.TextChanged += new System.EventHandler(this.tbDescriptionProfile_TextChanged);
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(8, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 23);
            this.label4.TabIndex = 1;
            this.label4.Text = "Description";
            // 
            // tabGroups
            // 
            this.tabGroups.Controls.Add(this.panel1);
            this.tabGroups.Controls.Add(this.gbGroups);
            this.tabGroups.Controls.Add(this.gbGroupSettings);
            this.tabGroups.Location = new System.Drawing.Point(4, 22);
            this.tabGroups.Name = "tabGroups";
            this.tabGroups.Size = new System.Drawing.Size(664, 414);
            this.tabGroups.TabIndex = 1;
            this.tabGroups.Text = "Groups";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.gbGroupAvailableCode);
            this.panel1.Controls.Add(this.gbGroupMembers);
            this.panel1.Location = new System.Drawing.Point(8, 135);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(648, 272);
            this.panel1.TabIndex = 6;
            // 
            // gbGroupAvailableCode
            // 
            this.gbGroupAvailableCode.Controls.Add(this.cbSubscribeGroupMember);
            this.gbGroupAvailableCode.Controls.Add(this.lvCodesAvailable);
            this.gbGroupAvailableCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbGroupAvailableCode.Location = new System.Drawing.Point(8, 136);
            this.gbGroupAvailableCode.Name = "gbGroupAvailableCode";
            this.gbGroupAvailableCode.Size = new System.Drawing.Size(632, 128);
            this.gbGroupAvailableCode.TabIndex = 1;
            this.gbGroupAvailableCode.TabStop = false;
            this.gbGroupAvailableCode.Text = "Available Codes";
            // 
            // cbSubscribeGroupMember
            // 
            this.cbSubscribeGroupMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbSubscribeGroupMember.Location = new System.Drawing.Point(552, 16);
            this.cbSubscribeGroupMember.Name = "cbSubscribeGroupMember";
            this.cbSubscribeGroupMember.TabIndex = 3;
            this.cbSubscribeGroupMember.Text = "&Subscribe";
            this.cbSubscribeGroupMember.Click += new System.EventHandler(this.cbSubscribeGroupMember_Click);
            // 
            // lvCodesAvailable
            // 
            this.lvCodesAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                               this.columnHeader7,
                                                                                               this.columnHeader9});
            this.lvCodesAvailable.FullRowSelect = true;
            this.lvCodesAvailable.GridLines = true;
            this.lvCodesAvailable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvCodesAvailable.HideSelection = false;
            this.lvCodesAvailable.Location = new System.Drawing.Point(8, 16);
            this.lvCodesAvailable.MultiSelect = false;
            this.lvCodesAvailable.Name = "lvCodesAvailable";
            this.lvCodesAvailable.Size = new System.Drawing.Size(536, 104);
            this.lvCodesAvailable.TabIndex = 2;
            this.lvCodesAvailable.View = System.Windows.Forms.View.Details;
            this.lvCodesAvailable.DoubleClick += new System.EventHandler(this.lvCodesAvailable_DoubleClick);
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Code";
            this.columnHeader7.Width = 49;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Description";
            this.columnHeader9.Width = 461;
            // 
            // gbGroupMembers
            // 
            this.gbGroupMembers.Controls.Add(this.cbRemoveGroupMember);
            this.gbGroupMembers.Controls.Add(this.lvGroupMembers);
            this.gbGroupMembers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbGroupMembers.Location = new System.Drawing.Point(8, 8);
            this.gbGroupMembers.Name = "gbGroupMembers";
            this.gbGroupMembers.Size = new System.Drawing.Size(632, 128);
            this.gbGroupMembers.TabIndex = 0;
            this.gbGroupMembers.TabStop = false;
            this.gbGroupMembers.Text = "Members (Codes)";
            // 
            // cbRemoveGroupMember
            // 
            this.cbRemoveGroupMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbRemoveGroupMember.Location = new System.Drawing.Point(552, 96);
            this.cbRemoveGroupMember.Name = "cbRemoveGroupMember";
            this.cbRemoveGroupMember.TabIndex = 1;
            this.cbRemoveGroupMember.Text = "&Remove";
            this.cbRemoveGroupMember.Click += new System.EventHandler(this.cbRemoveGroupMember_Click);
            // 
            // lvGroupMembers
            // 
            this.lvGroupMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                             this.columnHeader10,
                                                                                             this.columnHeader12});
            this.lvGroupMembers.FullRowSelect = true;
            this.lvGroupMembers.GridLines = true;
            this.lvGroupMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvGroupMembers.HideSelection = false;
            this.lvGroupMembers.Location = new System.Drawing.Point(8, 16);
            this.lvGroupMembers.MultiSelect = false;
            this.lvGroupMembers.Name = "lvGroupMembers";
            this.lvGroupMembers.Size = new System.Drawing.Size(536, 104);
            this.lvGroupMembers.TabIndex = 0;
            this.lvGroupMembers.View = System.Windows.Forms.View.Details;
            this.lvGroupMembers.DoubleClick += new System.EventHandler(this.lvGroupMembers_DoubleClick);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Code";
            this.columnHeader10.Width = 49;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Description";
            this.columnHeader12.Width = 458;
            // 
            // gbGroups
            // 
            this.gbGroups.Controls.Add(this.lvGroups);
            this.gbGroups.Controls.Add(this.cbDeleteGroup);
            this.gbGroups.Controls.Add(this.cbNewGroup);
            this.gbGroups.Controls.Add(this.cbImportGroup);
            this.gbGroups.Controls.Add(this.cbCopyGroup);
            this.gbGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbGroups.Location = new System.Drawing.Point(8, 7);
            this.gbGroups.Name = "gbGroups";
            this.gbGroups.Size = new System.Drawing.Size(336, 120);
            this.gbGroups.TabIndex = 4;
            this.gbGroups.TabStop = false;
            this.gbGroups.Text = "Groups";
            // 
            // lvGroups
            // 
            this.lvGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                       this.columnHeader8,
                                                                                       this.columnHeader11});
            this.lvGroups.FullRowSelect = true;
            this.lvGroups.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvGroups.HideSelection = false;
            this.lvGroups.Location = new System.Drawing.Point(8, 16);
            this.lvGroups.MultiSelect = false;
            this.lvGroups.Name = "lvGroups";
            this.lvGroups.Size = new System.Drawing.Size(320, 80);
            this.lvGroups.TabIndex = 0;
            this.lvGroups.View = System.Windows.Forms.View.Details;
            this.lvGroups.SelectedIndexChanged += new System.EventHandler(this.lvGroups_SelectedIndexChanged);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Name";
            this.columnHeader8.Width = 230;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Members";
            // 
            // cbDeleteGroup
            // 
            this.cbDeleteGroup.Enabled = false;
            this.cbDeleteGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbDeleteGroup.Location = new System.Drawing.Point(88, 96);
            this.cbDeleteGroup.Name = "cbDeleteGroup";
            this.cbDeleteGroup.TabIndex = 2;
            this.cbDeleteGroup.Text = "&Delete";
            this.cbDeleteGroup.Click += new System.EventHandler(this.cbDeleteGroup_Click);
            // 
            // cbNewGroup
            // 
            this.cbNewGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbNewGroup.Location = new System.Drawing.Point(8, 96);
            this.cbNewGroup.Name = "cbNewGroup";
            this.cbNewGroup.TabIndex = 1;
            this.cbNewGroup.Text = "&New";
            this.cbNewGroup.Click += new System.EventHandler(this.cbNewGroup_Click);
            // 
            // cbImportGroup
            // 
            this.cbImportGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbImportGroup.Location = new System.Drawing.Point(248, 96);
            this.cbImportGroup.Name = "cbImportGroup";
            this.cbImportGroup.TabIndex = 4;
            this.cbImportGroup.Text = "&Import";
            this.cbImportGroup.Click += new System.EventHandler(this.cbImportGroup_Click);
            // 
            // cbCopyGroup
            // 
            this.cbCopyGroup.Enabled = false;
            this.cbCopyGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCopyGroup.Location = new System.Drawing.Point(168, 96);
            this.cbCopyGroup.Name = "cbCopyGroup";
            this.cbCopyGroup.TabIndex = 3;
            this.cbCopyGroup.Text = "&Copy";
            this.cbCopyGroup.Click += new System.EventHandler(this.cbCopyGroup_Click);
            // 
            // gbGroupSettings
            // 
            this.gbGroupSettings.Controls.Add(this.tbGroupDescription);
            this.gbGroupSettings.Controls.Add(this.label5);
            this.gbGroupSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbGroupSettings.Location = new System.Drawing.Point(352, 8);
            this.gbGroupSettings.Name = "gbGroupSettings";
            this.gbGroupSettings.Size = new System.Drawing.Size(304, 80);
            this.gbGroupSettings.TabIndex = 5;
            this.gbGroupSettings.TabStop = false;
            this.gbGroupSettings.Text = "Group Settings";
            // 
            // tbGroupDescription
            // 
            this.tbGroupDescription.AutoSize = false;
            this.tbGroupDescription.Location = new System.Drawing.Point(72, 16);
            this.tbGroupDescription.MaxLength = 100;
            this.tbGroupDescription.Multiline = true;
            this.tbGroupDescription.Name = "tbGroupDescription";
            this.tbGroupDescription.Size = new System.Drawing.Size(224, 48);
            this.tbGroupDescription.TabIndex = 2;
            this.tbGroupDescription.Text = "";
            this.tbGroupDescription.TextChanged += new System.EventHandler(this.tbGroupDescription_TextChanged);
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(8, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 23);
            this.label5.TabIndex = 1;
            this.label5.Text = "Description";
            // 
            // tabCodes
            // 
            this.tabCodes.Controls.Add(this.cbEditVolitile);
            this.tabCodes.Controls.Add(this.gbCodes);
            this.tabCodes.Controls.Add(this.gbCodeDetails);
            this.tabCodes.Location = new System.Drawing.Point(4, 22);
            this.tabCodes.Name = "tabCodes";
            this.tabCodes.Size = new System.Drawing.Size(664, 414);
            this.tabCodes.TabIndex = 2;
            this.tabCodes.Text = "Codes";
            // 
            // cbEditVolitile
            // 
            this.cbEditVolitile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbEditVolitile.Location = new System.Drawing.Point(560, 248);
            this.cbEditVolitile.Name = "cbEditVolitile";
            this.cbEditVolitile.Size = new System.Drawing.Size(64, 16);
            this.cbEditVolitile.TabIndex = 6;
            this.cbEditVolitile.TabStop = false;
            this.cbEditVolitile.Text = "&Edit";
            this.cbEditVolitile.Visible = false;
            this.cbEditVolitile.Click += new System.EventHandler(this.cbEditVolitile_Click);
            // 
            // gbCodes
            // 
            this.gbCodes.Controls.Add(this.cbCodeCopy);
            this.gbCodes.Controls.Add(this.cbCodeImport);
            this.gbCodes.Controls.Add(this.cbCodeDelete);
            this.gbCodes.Controls.Add(this.cbCodeNew);
            this.gbCodes.Controls.Add(this.lvCodes);
            this.gbCodes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbCodes.Location = new System.Drawing.Point(8, 8);
            this.gbCodes.Name = "gbCodes";
            this.gbCodes.Size = new System.Drawing.Size(640, 240);
            this.gbCodes.TabIndex = 2;
            this.gbCodes.TabStop = false;
            this.gbCodes.Text = "Codes";
            // 
            // cbCodeCopy
            // 
            this.cbCodeCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeCopy.Location = new System.Drawing.Point(184, 208);
            this.cbCodeCopy.Name = "cbCodeCopy";
            this.cbCodeCopy.TabIndex = 3;
            this.cbCodeCopy.Text = "&Copy";
            this.cbCodeCopy.Click += new System.EventHandler(this.cbCodeCopy_Click);
            // 
            // cbCodeImport
            // 
            this.cbCodeImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeImport.Location = new System.Drawing.Point(272, 208);
            this.cbCodeImport.Name = "cbCodeImport";
            this.cbCodeImport.TabIndex = 4;
            this.cbCodeImport.Text = "&Import";
            this.cbCodeImport.Click += new System.EventHandler(this.cbCodeImport_Click);
            // 
            // cbCodeDelete
            // 
            this.cbCodeDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeDelete.Location = new System.Drawing.Point(96, 208);
            this.cbCodeDelete.Name = "cbCodeDelete";
            this.cbCodeDelete.TabIndex = 2;
            this.cbCodeDelete.Text = "&Delete";
            this.cbCodeDelete.Click += new System.EventHandler(this.cbCodeDelete_Click);
            // 
            // cbCodeNew
            // 
            this.cbCodeNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCodeNew.Location = new System.Drawing.Point(8, 208);
            this.cbCodeNew.Name = "cbCodeNew";
            this.cbCodeNew.TabIndex = 1;
            this.cbCodeNew.Text = "&New";
            this.cbCodeNew.Click += new System.EventHandler(this.cbCodeNew_Click);
            // 
            // lvCodes
            // 
            this.lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.columnHeader13,
                                                                                      this.columnHeader18,
                                                                                      this.columnHeader14,
                                                                                      this.columnHeader15,
                                                                                      this.columnHeader16,
                                                                                      this.columnHeader17});
            this.lvCodes.FullRowSelect = true;
            this.lvCodes.GridLines = true;
            this.lvCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvCodes.HideSelection = false;
            this.lvCodes.Location = new System.Drawing.Point(8, 16);
            this.lvCodes.MultiSelect = false;
            this.lvCodes.Name = "lvCodes";
            this.lvCodes.Size = new System.Drawing.Size(624, 184);
            this.lvCodes.TabIndex = 0;
            this.lvCodes.View = System.Windows.Forms.View.Details;
            this.lvCodes.SelectedIndexChanged += new System.EventHandler(this.lvCodes_SelectedIndexChanged);
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Code";
            this.columnHeader13.Width = 55;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Description";
            this.columnHeader18.Width = 287;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "System";
            this.columnHeader14.Width = 56;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "References";
            this.columnHeader15.Width = 72;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Memberships";
            this.columnHeader16.Width = 79;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Editable";
            this.columnHeader17.Width = 52;
            // 
            // cbOk
            // 
            this.cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbOk.Location = new System.Drawing.Point(592, 464);
            this.cbOk.Name = "cbOk";
            this.cbOk.TabIndex = 4;
            this.cbOk.Text = "&Ok";
            this.cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 456);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(208, 50);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // frmObservationEditor
            // 
            this.AcceptButton = this.cbOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(686, 508);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cbOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(696, 544);
            this.MinimumSize = new System.Drawing.Size(696, 544);
            this.Name = "frmObservationEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Observation Editor";
            this.Load += new System.EventHandler(this.frmObservationEditor_Load);
            this.gbCodeDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudCodeGrade)).EndInit();
            this.gbCodeParameters.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabProfiles.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.gbProfileAvailableGroups.ResumeLayout(false);
            this.gbProfileMembers.ResumeLayout(false);
            this.gbProfiles.ResumeLayout(false);
            this.gbProfileSettings.ResumeLayout(false);
            this.tabGroups.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gbGroupAvailableCode.ResumeLayout(false);
            this.gbGroupMembers.ResumeLayout(false);
            this.gbGroups.ResumeLayout(false);
            this.gbGroupSettings.ResumeLayout(false);
            this.tabCodes.ResumeLayout(false);
            this.gbCodes.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


    #region Private members

		System.Windows.Forms.Label label1;

		System.Windows.Forms.Label label2;

		System.Windows.Forms.Label label3;

		System.Windows.Forms.TabControl tabControl1;

		System.Windows.Forms.TabPage tabProfiles;

		System.Windows.Forms.TabPage tabGroups;

		System.Windows.Forms.TabPage tabCodes;

		System.Windows.Forms.GroupBox gbProfiles;

		System.Windows.Forms.LinkLabel llActiveProfile;

		System.Windows.Forms.GroupBox gbProfileSettings;

		System.Windows.Forms.Label label4;

		System.Windows.Forms.TextBox tbDescriptionProfile;

		System.Windows.Forms.ListBox lbProfiles;

		System.Windows.Forms.Button cbNewProfile;

		System.Windows.Forms.Button cbDeleteProfile;

		System.Windows.Forms.Button cbImportProfile;

		System.Windows.Forms.Button cbActivateProfile;

		System.Windows.Forms.Panel panel2;

		private System.Windows.Forms.GroupBox gbProfileMembers;

		private System.Windows.Forms.GroupBox gbProfileAvailableGroups;

		private System.Windows.Forms.ListView lvProfileMembers;

		private System.Windows.Forms.Button cbRemoveProfileMember;

		private System.Windows.Forms.ColumnHeader columnHeader1;

		private System.Windows.Forms.ColumnHeader columnHeader2;

		private System.Windows.Forms.ColumnHeader columnHeader3;

		private System.Windows.Forms.Button cbCopyProfile;

		private System.Windows.Forms.ColumnHeader columnHeader4;

		private System.Windows.Forms.ColumnHeader columnHeader5;

		private System.Windows.Forms.ColumnHeader columnHeader6;

		private System.Windows.Forms.Button cbProfileSubscribeMember;

		private System.Windows.Forms.NumericUpDown nudCodeGrade;

		private System.Windows.Forms.TextBox tbCodeObservation;

		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.Button cbSubscribeGroupMember;

		private System.Windows.Forms.ListView lvCodesAvailable;

		private System.Windows.Forms.GroupBox gbGroupMembers;

		private System.Windows.Forms.Button cbRemoveGroupMember;

		private System.Windows.Forms.ListView lvGroupMembers;

		private System.Windows.Forms.ColumnHeader columnHeader7;

		private System.Windows.Forms.ColumnHeader columnHeader9;

		private System.Windows.Forms.ColumnHeader columnHeader10;

		private System.Windows.Forms.ColumnHeader columnHeader12;

		private System.Windows.Forms.GroupBox gbGroups;

		private System.Windows.Forms.Button cbCopyGroup;

		private System.Windows.Forms.Button cbImportGroup;

		private System.Windows.Forms.Button cbDeleteGroup;

		private System.Windows.Forms.Button cbNewGroup;

		private System.Windows.Forms.GroupBox gbGroupSettings;

		private System.Windows.Forms.Label label5;

		private System.Windows.Forms.ListView lvGroups;

		private System.Windows.Forms.ColumnHeader columnHeader8;

		private System.Windows.Forms.ColumnHeader columnHeader11;

		private System.Windows.Forms.GroupBox gbCodeParameters;

		private System.Windows.Forms.CheckBox cbCodeClockFromTo;

		private System.Windows.Forms.CheckBox cbCodeClockPos;

		private System.Windows.Forms.CheckBox cbCodeLoss;

		private System.Windows.Forms.TextBox tbCodeComment;

		private System.Windows.Forms.GroupBox gbCodes;

		private System.Windows.Forms.ListView lvCodes;

		private System.Windows.Forms.ColumnHeader columnHeader13;

		private System.Windows.Forms.ColumnHeader columnHeader14;

		private System.Windows.Forms.ColumnHeader columnHeader15;

		private System.Windows.Forms.ColumnHeader columnHeader16;

		private System.Windows.Forms.ColumnHeader columnHeader17;

		private System.Windows.Forms.Button cbCodeCopy;

		private System.Windows.Forms.Button cbCodeDelete;

		private System.Windows.Forms.Button cbCodeNew;

		private System.Windows.Forms.Button cbOk;

		/// <summary>
		/// Is replaced by a new DataSet after each code, group or profile delete. Codes, Groups and
		/// Profiles are looked up with Rows.Find on a name, which needs a primary key on each of
		/// those tables.
		/// </summary>
		private System.Data.DataSet dsObs;

		private System.Windows.Forms.GroupBox gbCodeDetails;

		/// <summary>
		/// Starts hidden and is shown only when the selected code is marked Volatile.
		/// </summary>
		private System.Windows.Forms.Button cbEditVolitile;

		private System.Windows.Forms.Button cbCodeImport;

		private System.Windows.Forms.TextBox tbGroupDescription;

		private System.Windows.Forms.GroupBox gbGroupAvailableCode;

		private System.Windows.Forms.ComboBox cboxCodePercentage;

		private System.Windows.Forms.CheckBox cbCodeDiameter;

		private System.Windows.Forms.ComboBox cboxMM;

		private System.Windows.Forms.ComboBox cboxChange;

		private System.Windows.Forms.CheckBox cbCodeStartNode;

		private System.Windows.Forms.CheckBox cbCodeEndNode;

		private System.Windows.Forms.CheckBox cbCodeChange;

		private System.Windows.Forms.ColumnHeader columnHeader18;

		private System.Windows.Forms.TextBox tbCodeReported;

		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.ListView lvProfileGroupsAvailable;

		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// The designer code here adds nothing to it, so it stays null unless set elsewhere, which
		/// is why Dispose checks it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion


    #region Private Members

		/// <summary>
		/// When true, the text, value and checkbox handlers skip writing to dsObs. It is set while
		/// code fills controls or clears partner checkboxes, so those programmatic changes are not
		/// taken as user edits and do not re-enter the shared handlers.
		/// </summary>
		private bool bCheckLock=false;

		#endregion


    #region Event Handlers


		#region lvCodes_SelectedIndexChanged

		/// <summary>
		/// Copies the selected code's row into the detail controls, then enables or locks them by
		/// the code's editable state. Any failure, such as a missing row or a null in a cast
		/// column, ends in the catch and is shown as a message.
		/// </summary>
		private void lvCodes_SelectedIndexChanged(object sender, System.EventArgs e)

		{

			try

			{

				if (lvCodes.Items.Count>0 && lvCodes.SelectedItems.Count>0)

				{

					// The filter is built from the list text. If it matches nothing, rows[0]
					// throws and the catch reports it.
					System.Data.DataRow[] rows=dsObs.Tables["Codes"].Select("Code = '" + lvCodes.SelectedItems[0].Text + "'");

					// Set before any Text assignment. Assigning Text raises TextChanged, and the
					// observation handler would otherwise write back, re-tick the parameters and
					// overwrite Reported As.
					bCheckLock=true;

					tbCodeObservation.Text=rows[0]["Observation"].ToString();

					tbCodeComment.Text=rows[0]["Comments"].ToString();

					cbCodeLoss.Checked=(bool)rows[0]["Loss"];

					if (cbCodeLoss.Checked)

						cboxCodePercentage.Enabled=true;

					else

						cboxCodePercentage.Enabled=false;

					// The int is widened to decimal. A stored grade outside 0 to 5 makes
					// NumericUpDown throw, and the catch reports it.
					nudCodeGrade.Value=(int)rows[0]["Grade"];

					cbCodeDiameter.Checked=(bool)rows[0]["Diameter"];

					if (cbCodeDiameter.Checked)

						cboxMM.Enabled=true;

					else

						cboxMM.Enabled=false;

					cbCodeChange.Checked=(bool)rows[0]["Change"];

					if (cbCodeChange.Checked)

						cboxChange.Enabled=true;

					else

						cboxChange.Enabled=false;

					// A stored text that is not among the items is appended and then selected. For
					// example, a LossText of "Depth" becomes a new eighth entry at index 7.
					// Appended entries stay in the combo for the rest of the session.
					if (cboxCodePercentage.FindStringExact(rows[0]["LossText"].ToString()) != -1)

						cboxCodePercentage.SelectedIndex=cboxCodePercentage.FindStringExact(rows[0]["LossText"].ToString());

					else

					{

						cboxCodePercentage.Items.Add(rows[0]["LossText"].ToString());

						cboxCodePercentage.SelectedIndex=cboxCodePercentage.FindStringExact(rows[0]["LossText"].ToString());

					}

					if (cboxMM.FindStringExact(rows[0]["DiameterText"].ToString()) != -1)

						cboxMM.SelectedIndex=cboxMM.FindStringExact(rows[0]["DiameterText"].ToString());

					else

					{

						cboxMM.Items.Add(rows[0]["DiameterText"].ToString());

						cboxMM.SelectedIndex=cboxMM.FindStringExact(rows[0]["DiameterText"].ToString());

					}

					if (cboxChange.FindStringExact(rows[0]["ChangeText"].ToString()) != -1)

						cboxChange.SelectedIndex=cboxChange.FindStringExact(rows[0]["ChangeText"].ToString());

					else

					{

						cboxChange.Items.Add(rows[0]["ChangeText"].ToString());

						cboxChange.SelectedIndex=cboxChange.FindStringExact(rows[0]["ChangeText"].ToString());

					}

					cbCodeStartNode.Checked=(bool)rows[0]["StartNode"];

					cbCodeEndNode.Checked=(bool)rows[0]["EndNode"];

					tbCodeReported.Text=(string)rows[0]["ReportAs"];

					// Decodes Clock: 0 is neither box, 1 is At only, 2 is From-To only, and any
					// other value, such as 3, ticks both. cbCodeClockPos_CheckedChanged encodes
					// the boxes back the same way.
					if ((int)rows[0]["Clock"]==0)

					{

						cbCodeClockFromTo.Checked=false;

						cbCodeClockPos.Checked=false;

					}

					else if ((int)rows[0]["Clock"]==1)

					{

						cbCodeClockFromTo.Checked=false;

						cbCodeClockPos.Checked=true;

					}

					else if ((int)rows[0]["Clock"]==2)

					{

						cbCodeClockFromTo.Checked=true;

						cbCodeClockPos.Checked=false;

					}

					else

					{

						cbCodeClockFromTo.Checked=true;

						cbCodeClockPos.Checked=true;

					}

					// Applies the exclusions to the controls only; the row is not touched while
					// the lock is held. A node code shows no clock, loss, diameter or change. A
					// change code shows only change. Any other code has its node and change boxes
					// cleared.
					if (cbCodeStartNode.Checked || cbCodeEndNode.Checked)

					{

						cbCodeClockFromTo.Checked=false;

						cbCodeClockPos.Checked=false;

						cbCodeDiameter.Checked=false;

						cboxCodePercentage.Enabled=false;

						cbCodeLoss.Checked=false;

						cboxMM.Enabled=false;

						cbCodeChange.Checked=false;

						cboxChange.Enabled=false;

					}

					else if (cbCodeChange.Checked)

					{

						cbCodeLoss.Checked=false;

						cbCodeClockFromTo.Checked=false;

						cbCodeClockPos.Checked=false;

						cbCodeDiameter.Checked=false;

						cbCodeEndNode.Checked=false;

						cbCodeStartNode.Checked=false;

						cboxCodePercentage.Enabled=false;

						cboxMM.Enabled=false;

					}

					else

					{

						cbCodeEndNode.Checked=false;

						cbCodeStartNode.Checked=false;

						cbCodeChange.Checked=false;

						cboxChange.Enabled=false;

					}

					// Released before the editable-state checks, so edits the user makes
					// afterwards are written through.
					bCheckLock=false;

					//Volitile

					if (lvCodes.SelectedItems[0].SubItems[5].Text=="Locked")

					{

						// Column 5 is filled by RefreshCodesList: Locked when the System column is
						// true, and Volatile when Refs is non-zero.
						gbCodeDetails.Enabled=false;

						cbCodeDelete.Enabled=false;

						cbEditVolitile.Visible=false;

					}

					else if (lvCodes.SelectedItems[0].SubItems[5].Text=="Volatile")

					{

						// A Volatile code stays read-only until cbEditVolitile_Click enables the
						// details. The next selection change locks them again.
						gbCodeDetails.Enabled=false;

						cbCodeDelete.Enabled=false;

						cbEditVolitile.Visible=true;

					}

					else if (lvCodes.SelectedItems[0].SubItems[5].Text=="Safe")

					{

						gbCodeDetails.Enabled=true;

						cbCodeDelete.Enabled=true;

						cbEditVolitile.Visible=false;

					}

					// Copy stays available for a code in any state, including Locked.
					cbCodeCopy.Enabled=true;

				}

				else

				{

					// With no selection, neither details, delete nor copy can act.
					gbCodeDetails.Enabled=false;

					cbCodeDelete.Enabled=false;

					cbCodeCopy.Enabled=false;

				}

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show(this,"Displaying Code details failed : " + Ex.Message);

			}

		}

		#endregion


		#region cbCodeClockPos_CheckedChanged

		/// <summary>
		/// Handles every parameter checkbox. It stores Clock, Loss and Diameter with their texts,
		/// picks default combo entries from keywords in the observation, then enforces the
		/// exclusions between the node, change and other parameter boxes. It does nothing while
		/// bCheckLock is set or no code is selected.
		/// </summary>
		private void cbCodeClockPos_CheckedChanged(object sender, System.EventArgs e)

		{

			int iClock=0;

			if (lvCodes.SelectedItems.Count>0 && bCheckLock==false)

			{

				// Encodes the two clock boxes: both ticked gives 3, From-To alone gives 2, At
				// alone gives 1, and neither gives 0.
				if (cbCodeClockPos.Checked && cbCodeClockFromTo.Checked)

					iClock=3;

				else if (cbCodeClockFromTo.Checked && cbCodeClockPos.Checked==false)

					iClock=2;

				else if (cbCodeClockFromTo.Checked==false && cbCodeClockPos.Checked)

					iClock=1;

				else

					iClock=0;

				// Each write finds the row again by the selected code text; there is no catch in
				// this handler.
				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Clock"]=iClock;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Loss"]=cbCodeLoss.Checked;

				// Keywords are tested in order and the first match wins, with index 1 as the
				// fallback. For example, "Deformed, 20% loss" contains " loss" and gets index 0.
				if (cbCodeLoss.Checked)

				{

					cboxCodePercentage.Enabled=true;

					if (tbCodeObservation.Text.ToLower().IndexOf(" loss") > -1)

						cboxCodePercentage.SelectedIndex=0;

					else if (tbCodeObservation.Text.ToLower().IndexOf("height") > -1 && tbCodeObservation.Text.ToLower().IndexOf("diameter") > -1)

						cboxCodePercentage.SelectedIndex=2;

					else if (tbCodeObservation.Text.ToLower().IndexOf("intrusion") > -1)

						cboxCodePercentage.SelectedIndex=3;

					else if (tbCodeObservation.Text.ToLower().IndexOf("vertical") > -1)

						cboxCodePercentage.SelectedIndex=4;

					else if (tbCodeObservation.Text.ToLower().IndexOf("atmosphere") > -1 || tbCodeObservation.Text.ToLower().IndexOf("ppm") > -1)

						cboxCodePercentage.SelectedIndex=5;

					else

						cboxCodePercentage.SelectedIndex=1;

				}

				else

					cboxCodePercentage.Enabled=false;

				// Written after the pick, so the row stores the chosen text. When the box is
				// unticked, the combo's current text is still stored.
				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["LossText"]=cboxCodePercentage.Text;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Diameter"]=cbCodeDiameter.Checked;

				if (cbCodeDiameter.Checked)

				{

					cboxMM.Enabled=true;

					// Length is tested before Between, Diameter and Gap, so "length between joints
					// mm" picks Length. If no keyword matches, the current selection is kept.
					if (tbCodeObservation.Text.ToLower().IndexOf("length")>-1 && tbCodeObservation.Text.ToLower().IndexOf("mm")>-1)

						cboxMM.SelectedIndex=1;

					else if (tbCodeObservation.Text.ToLower().IndexOf("between")>-1 && tbCodeObservation.Text.ToLower().IndexOf("mm")>-1)

						cboxMM.SelectedIndex=2;

					else if (tbCodeObservation.Text.ToLower().IndexOf("diameter")>-1 && tbCodeObservation.Text.ToLower().IndexOf("mm")>-1)

						cboxMM.SelectedIndex=0;

					else if (tbCodeObservation.Text.ToLower().IndexOf("gap")>-1 && tbCodeObservation.Text.ToLower().IndexOf("mm")>-1)

						cboxMM.SelectedIndex=3;

				}

				else

					cboxMM.Enabled=false;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["DiameterText"]=cboxMM.Text;

				// Held while one node box unticks its partner, so that unticking does not run this
				// handler again.
				bCheckLock=true;

				// Start and finish node are mutually exclusive. Ticking Start while Finish is
				// ticked clears Finish.
				if (sender==cbCodeStartNode && cbCodeStartNode.Checked)

				{

					cbCodeEndNode.Checked=false;

					dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["StartNode"]=cbCodeStartNode.Checked;

				}

				else if (sender==cbCodeEndNode && cbCodeEndNode.Checked)

				{

					cbCodeStartNode.Checked=false;

					dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["EndNode"]=cbCodeEndNode.Checked;

				}

				bCheckLock=false;

				// Both node columns are written again after the lock is released. This also covers
				// the case where the sender was unticked, which the branches above skip.
				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["StartNode"]=cbCodeStartNode.Checked;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["EndNode"]=cbCodeEndNode.Checked;

				// The same keyword order as the observation handler decides the default change
				// type. If nothing matches, the selection is left as it was.
				if (cbCodeChange.Checked)

				{

					cboxChange.Enabled=true;

					if (tbCodeObservation.Text.ToLower().IndexOf("material")>-1)

						cboxChange.SelectedIndex=0;

					else if (tbCodeObservation.Text.ToLower().IndexOf("lining")>-1)

						cboxChange.SelectedIndex=1;

					else if (tbCodeObservation.Text.ToLower().IndexOf("dimension")>-1)

						cboxChange.SelectedIndex=2;

					else if (tbCodeObservation.Text.ToLower().IndexOf("length")>-1)

						cboxChange.SelectedIndex=3;

				}

				else

					cboxChange.Enabled=false;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["ChangeText"]=cboxChange.Text;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Change"]=cbCodeChange.Checked;

				// Checkbox changes made under this lock do not reach the dataset through this
				// handler, so the node and change columns are set to false explicitly in the
				// branches below.
				bCheckLock=true;

				// Ticking Change clears every other parameter box.
				if (sender==cbCodeChange && cbCodeChange.Checked)

				{

					cbCodeLoss.Checked=false;

					cbCodeClockFromTo.Checked=false;

					cbCodeClockPos.Checked=false;

					cbCodeDiameter.Checked=false;

					cbCodeEndNode.Checked=false;

					cbCodeStartNode.Checked=false;

					cboxCodePercentage.Enabled=false;

					cboxMM.Enabled=false;

					dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["StartNode"]=false;

					dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["EndNode"]=false;

				}

				else

				{

					// A ticked node clears clock, loss, diameter and change, and stores false for
					// the other node column.
					if ((sender==cbCodeStartNode || sender==cbCodeEndNode) && (cbCodeStartNode.Checked || cbCodeEndNode.Checked))

					{

						cbCodeClockFromTo.Checked=false;

						cbCodeClockPos.Checked=false;

						cbCodeDiameter.Checked=false;

						cboxCodePercentage.Enabled=false;

						cbCodeLoss.Checked=false;

						cboxMM.Enabled=false;

						cbCodeChange.Checked=false;

						cboxChange.Enabled=false;

						dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Change"]=false;

						if (cbCodeStartNode.Checked)

							dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["EndNode"]=false;

						else

							dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["StartNode"]=false;

					}

					else

					{

						// Any other tick clears the node and change boxes and columns. For
						// example, ticking % on a change code turns Change off.
						cbCodeEndNode.Checked=false;

						cbCodeStartNode.Checked=false;

						cbCodeChange.Checked=false;

						cboxChange.Enabled=false;

						dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["StartNode"]=false;

						dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["EndNode"]=false;

						dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Change"]=false;

					}

				}

				// Released at the end, so the user's next click is handled normally.
				bCheckLock=false;

			}

		}

		#endregion


		#region tbLossComments_TextChanged

		/// <summary>
		/// Writes all five fields from their current control values, whichever control raised the
		/// event, so a change in one also stores the others as they now stand.
		/// </summary>
		private void tbLossComments_TextChanged(object sender, System.EventArgs e)

		{

			if (lvCodes.SelectedItems.Count>0 && bCheckLock==false)

			{

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Comments"] = tbCodeComment.Text;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["LossText"] = cboxCodePercentage.Text;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["DiameterText"] = cboxMM.Text;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["ChangeText"] = cboxChange.Text;

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["ReportAs"] = tbCodeReported.Text;

			}

		}

		#endregion


		#region tbCodeObservation_TextChanged

		/// <summary>
		/// Stores the observation, mirrors it into the list, infers the parameter boxes and combo
		/// entries from keywords, and derives Reported As. Each box it ticks or clears raises
		/// cbCodeClockPos_CheckedChanged, because the lock is not held here, so that handler also
		/// stores the flags and applies its exclusions.
		/// </summary>
		private void tbCodeObservation_TextChanged(object sender, System.EventArgs e)

		{

			if (lvCodes.SelectedItems.Count>0 && bCheckLock==false)

			{

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Observation"] = tbCodeObservation.Text;

				// Updates the description column in place rather than rebuilding the whole code
				// list.
				lvCodes.SelectedItems[0].SubItems[1].Text=tbCodeObservation.Text;

				//Auto Tick and Set ComboBoxes

				bool ActionFound=false;

				// Holds the position where Reported As is cut off; -1 means no cut point has been
				// found yet.
				int ChgRefFromVal=-1;

				if (tbCodeObservation.Text.ToLower().IndexOf("change")>-1 || tbCodeObservation.Text.ToLower().IndexOf("changes")>-1)

				{

					cbCodeChange.Checked=true;

					ActionFound=true;

					if (tbCodeObservation.Text.ToLower().IndexOf("material")>-1)

						cboxChange.SelectedIndex=0;

					else if (tbCodeObservation.Text.ToLower().IndexOf("lining")>-1)

						cboxChange.SelectedIndex=1;

					else if (tbCodeObservation.Text.ToLower().IndexOf("dimension")>-1)

						cboxChange.SelectedIndex=2;

					else if (tbCodeObservation.Text.ToLower().IndexOf("length")>-1)

						cboxChange.SelectedIndex=3;

					// Cuts at the first " to" after " change". For "Change of material to PVC", "
					// change" is absent, so the search starts at 0, finds " to" at 18, and
					// Reported As becomes "Change of material".
					int iFchg=tbCodeObservation.Text.ToLower().IndexOf(" change");

					int iFTo=tbCodeObservation.Text.ToLower().IndexOf(" to",System.Math.Max(0,iFchg));

					if (iFTo == -1)

						ChgRefFromVal=-1;

					else

						ChgRefFromVal=iFTo;

				}

				else

					cbCodeChange.Checked=false;

				//Start Node

				if (tbCodeObservation.Text.ToLower().IndexOf("start node") > -1)

				{

					// A node replaces any cut set by the change test with the position of "
					// reference". The finish node test runs later, so it wins when both phrases
					// appear.
					cbCodeStartNode.Checked=true;

					ActionFound=true;

					ChgRefFromVal=tbCodeObservation.Text.ToLower().IndexOf(" reference");

				}

				else

					cbCodeStartNode.Checked=false;

				//End Node

				if (tbCodeObservation.Text.ToLower().IndexOf("end node") > -1 || tbCodeObservation.Text.ToLower().IndexOf("finish node") > -1)

				{

					cbCodeEndNode.Checked=true;

					ActionFound=true;

					ChgRefFromVal=tbCodeObservation.Text.ToLower().IndexOf(" reference");

				}

				else

					cbCodeEndNode.Checked=false;

				//Loss Percentage

				if (tbCodeObservation.Text.ToLower().IndexOf("%") > -1 && ActionFound==false)

				{

					// The % test applies only when no change or node phrase matched. Keywords are
					// tested in order, with Coverage (index 1) as the fallback.
					cbCodeLoss.Checked=true;

					if (tbCodeObservation.Text.ToLower().IndexOf("loss") > -1)

						cboxCodePercentage.SelectedIndex=0;

					else if (tbCodeObservation.Text.ToLower().IndexOf("height") > -1 && tbCodeObservation.Text.ToLower().IndexOf("diameter") > -1)

						cboxCodePercentage.SelectedIndex=2;

					else if (tbCodeObservation.Text.ToLower().IndexOf("intrusion") > -1)

						cboxCodePercentage.SelectedIndex=3;

					else if (tbCodeObservation.Text.ToLower().IndexOf("vertical") > -1)

						cboxCodePercentage.SelectedIndex=4;

					else if (tbCodeObservation.Text.ToLower().IndexOf("horizontal") > -1)

						cboxCodePercentage.SelectedIndex=5;

					else if (tbCodeObservation.Text.ToLower().IndexOf("atmosphere") > -1 || tbCodeObservation.Text.ToLower().IndexOf("ppm") > -1)

						cboxCodePercentage.SelectedIndex=6;

					else

						cboxCodePercentage.SelectedIndex=1;

				}

				else

					cbCodeLoss.Checked=false;

				// At Position

				if (tbCodeObservation.Text.ToLower().IndexOf("at .")>-1 || tbCodeObservation.Text.ToLower().IndexOf("at.")>-1 && ActionFound==false)

					cbCodeClockPos.Checked=true;

				else

					cbCodeClockPos.Checked=false;

				// From To

				if (tbCodeObservation.Text.ToLower().IndexOf("from")>-1 && tbCodeObservation.Text.ToLower().IndexOf("to")>-1 && ActionFound==false)

					cbCodeClockFromTo.Checked=true;

				else

					cbCodeClockFromTo.Checked=false;

				//Diameter Comparisons

				if (tbCodeObservation.Text.ToLower().IndexOf(".. mm")>-1 || tbCodeObservation.Text.ToLower().IndexOf(".mm")>-1 && ActionFound==false)

				{

					// Uses the same keyword order as the shared checkbox handler, so the two
					// handlers agree on which mm entry a given observation picks.
					cbCodeDiameter.Checked=true;

					if (tbCodeObservation.Text.ToLower().IndexOf("length")>-1 && tbCodeObservation.Text.ToLower().IndexOf("mm")>-1)

						cboxMM.SelectedIndex=1;

					else if (tbCodeObservation.Text.ToLower().IndexOf("between")>-1 && tbCodeObservation.Text.ToLower().IndexOf("mm")>-1)

						cboxMM.SelectedIndex=2;

					else if (tbCodeObservation.Text.ToLower().IndexOf("diameter")>-1 && tbCodeObservation.Text.ToLower().IndexOf("mm")>-1)

						cboxMM.SelectedIndex=0;

					else if (tbCodeObservation.Text.ToLower().IndexOf("gap")>-1 && tbCodeObservation.Text.ToLower().IndexOf("mm")>-1)

						cboxMM.SelectedIndex=3;

				}

				else

					cbCodeDiameter.Checked=false;

				//Reported As Autocopy

				if (ChgRefFromVal<0 && ActionFound!=false)

					tbCodeReported.Text=tbCodeObservation.Text;

				else if (ChgRefFromVal>0)

				{

					// Keeps the text before the cut. If a comma sits in the last two characters,
					// the final character is dropped. For example, "Start node, reference 12" cuts
					// at 11 to give "Start node,", which then becomes "Start node".
					tbCodeReported.Text=tbCodeObservation.Text.Substring(0,ChgRefFromVal);

					if (tbCodeReported.Text.ToLower().IndexOf(",",System.Math.Max(0,tbCodeReported.Text.Length -2)) > -1)

						tbCodeReported.Text=tbCodeReported.Text.Substring(0,tbCodeReported.Text.Length-1);

				}

				else

				{

					// With no cut from a change or node phrase, the earliest of these markers
					// wins. For example, in "Deposits [% area]" the marker "[%" is at 9, so
					// Reported As becomes "Deposits ".
					string[] strCheck={"[%","[ .","[.","(%"," at.","at ."," from ."," from."," between"," mm","..."," to ."," to."," reference"};

					foreach(string strC in strCheck)

					{

						int Found=tbCodeObservation.Text.ToLower().IndexOf(strC);

						if (Found>-1)

							if (ChgRefFromVal==-1)

								ChgRefFromVal=Found;

							else

								if (ChgRefFromVal>Found)

								ChgRefFromVal=Found;

					}

					// When no marker is present, the whole observation is copied.
					if (ChgRefFromVal==-1)

						tbCodeReported.Text=tbCodeObservation.Text;

					else

					{

						tbCodeReported.Text=tbCodeObservation.Text.Substring(0,ChgRefFromVal);

						if (tbCodeReported.Text.ToLower().IndexOf(",",System.Math.Max(0,tbCodeReported.Text.Length -2)) > -1)

							tbCodeReported.Text=tbCodeReported.Text.Substring(0,tbCodeReported.Text.Length-1);

					}

				}

			}

			//End Calc Auto ComboBoxes

		}

		#endregion


		#region nudCodeGrade_ValueChanged

		/// <summary>
		/// The decimal value is stored as an int, so the Grade column holds whole numbers from 0 to
		/// 5.
		/// </summary>
		private void nudCodeGrade_ValueChanged(object sender, System.EventArgs e)

		{

			if (lvCodes.SelectedItems.Count>0 && bCheckLock==false)

				dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Grade"] = (int)nudCodeGrade.Value;

		}

		#endregion


		#region cbCodeDelete_Click

		/// <summary>
		/// Deletes the selected code, passes the whole dataset to DataManager, reloads it, rebuilds
		/// the code list and reselects a neighbour. It then rebuilds the group list, whose member
		/// counts include the removed code.
		/// </summary>
		private void cbCodeDelete_Click(object sender, System.EventArgs e)

		{

			try

			{

				if (lvCodes.SelectedItems.Count > 0)

				{

					// The position is kept to choose the item to reselect after the rebuild.
					int iUpCnt=lvCodes.SelectedIndices[0];

					dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text).Delete();

					// The whole dataset is passed, so any other pending edits go with the delete.
					DataManager.UpdateObservationSpecifics(dsObs);

					// A fresh dataset is filled, and the lists are rebuilt from the reloaded rows
					// rather than from the old ones.
					dsObs=new DataSet();

					DataManager.GetObservationSpecifics(ref dsObs);

					RefreshCodesList();

					// Deleting index 4 selects 3, and deleting index 0 selects the new first item.
					// If the list ends up empty, Items[0] throws and the catch shows the message.
					if (iUpCnt-1>-1)

					{

						lvCodes.Items[iUpCnt-1].Selected=true;

						lvCodes.EnsureVisible(iUpCnt-1);

					}

					else

						lvCodes.Items[0].Selected=true;

					//Quick Fix to refresh after Delete

					if (lvGroups.SelectedItems.Count>0)

						iUpCnt=lvGroups.SelectedItems[0].Index;

					else

						iUpCnt=-1;

					RefreshGroupsList();

					if (iUpCnt>-1)

					{

						lvGroups.Items[iUpCnt].Selected=true;

						lvGroups.EnsureVisible(iUpCnt);

					}

				}

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported : " + Ex.Message);

			}

		}

		#endregion


		#region cbEditVolitile_Click

		/// <summary>
		/// Enables the details of a Volatile code for editing until the selection changes, and
		/// moves focus to the observation.
		/// </summary>
		private void cbEditVolitile_Click(object sender, System.EventArgs e)

		{

			gbCodeDetails.Enabled=true;

			cbEditVolitile.Visible=false;

			tbCodeObservation.Focus();

		}

		#endregion


		#region cbCodeNew_Click

		/// <summary>
		/// Asks for a new code and adds a blank row for it, then selects it so the details load.
		/// Nothing is saved here.
		/// </summary>
		private void cbCodeNew_Click(object sender, System.EventArgs e)

		{

			try

			{

				// Lists the codes of rows that are not marked Deleted; frmGetValue receives them
				// along with the prompt.
				System.Collections.ArrayList rs=new System.Collections.ArrayList();

				if (dsObs.Tables["Codes"].Rows.Count>0)

					foreach(DataRow Row in dsObs.Tables["Codes"].Rows)

					if (Row.RowState!=System.Data.DataRowState.Deleted)

						rs.Add(Row["Code"].ToString());

				// Places the prompt relative to the New button through
				// Utils.AnchorPointFromControl.
				System.Drawing.Point p = Utils.AnchorPointFromControl(cbCodeNew);

				frmGetValue frmGetValue=new frmGetValue("Please enter a new code","New Code",p.X,p.Y,rs,true);

				frmGetValue.ShowDialog();

				if (frmGetValue.DialogResult==DialogResult.OK)

				{

					string strVal=frmGetValue.strVal;

					bool bVal=false;

					string strVal2="";

					int iVal=0;

					string strVal3="";

					bool bVal2=false;

					int iVal2=0;

					int iVal3=0;

					bool bVal3=false;

					string strVal4="";

					string strVal5="";

					bool bVal4=false;

					string strVal6="";

					bool bVal5=false;

					bool bVal6=false;
					string strVal7="";

					// LoadDataRow maps these values by position, so this order must match the
					// Codes column order. The copy handler builds its array in the same order.
					object[] nRow ={	

										strVal,bVal,strVal2,iVal,strVal3,bVal2,iVal2,iVal3,bVal3,

										strVal4,strVal5,bVal4,strVal6,bVal5,bVal6,strVal7

									};

					// Suspends notifications, index upkeep and constraints for the load. Any
					// constraint breach is raised at EndLoadData.
					dsObs.Tables["Codes"].BeginLoadData();

					// With a primary key, a row with the same key is updated and otherwise a new
					// one is added. Passing false leaves it as a pending change for the next save.
					dsObs.Tables["Codes"].LoadDataRow(nRow,false);

					dsObs.Tables["Codes"].EndLoadData();

					RefreshCodesList();

					// Selecting the item raises lvCodes_SelectedIndexChanged, which loads the new
					// row into the details.
					foreach(ListViewItem li in lvCodes.Items)

						if (li.Text==frmGetValue.strVal)

					{

						li.Selected=true;

						lvCodes.EnsureVisible(li.Index);

						tbCodeObservation.Focus();

						break;

					}

				}

				frmGetValue.Close();

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported : " + Ex.Message);			

			}

		}

		#endregion


		#region cbCodeCopy_Click

		/// <summary>
		/// Creates a new code holding the selected code's values. Without a selection,
		/// SelectedItems[0] throws into the catch, although the copy button is disabled in that
		/// case.
		/// </summary>
		private void cbCodeCopy_Click(object sender, System.EventArgs e)

		{

			try

			{

				System.Collections.ArrayList rs=new System.Collections.ArrayList();

				if (dsObs.Tables["Codes"].Rows.Count>0)

					foreach(DataRow Row in dsObs.Tables["Codes"].Rows)

					if (Row.RowState!=System.Data.DataRowState.Deleted)

						rs.Add(Row["Code"].ToString());

				System.Drawing.Point p = Utils.AnchorPointFromControl(cbCodeNew);

				frmGetValue frmGetValue=new frmGetValue("Please enter a new code","New Code",p.X,p.Y,rs,true);

				frmGetValue.ShowDialog();

				if (frmGetValue.DialogResult==DialogResult.OK)

				{

					string strVal=frmGetValue.strVal;

					bool bVal=false;

					string strVal2=(string)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Observation"];

					int iVal=(int)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Grade"];

					string strVal3=(string)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Comments"];

					bool bVal2=(bool)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Loss"];

					int iVal2=(int)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Clock"];

					// The second and eighth values are set to false and 0 rather than taken from
					// the source row.
					int iVal3=0;

					bool bVal3=(bool)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Diameter"];

					string strVal4=(string)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["LossText"];

					string strVal5=(string)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["DiameterText"];

					bool bVal4=(bool)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["Change"];

					string strVal6=(string)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["ChangeText"];

					bool bVal5=(bool)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["StartNode"];

					bool bVal6=(bool)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["EndNode"];

					string strVal7=(string)dsObs.Tables["Codes"].Rows.Find(lvCodes.SelectedItems[0].Text)["ReportAs"];

					object[] nRow ={	

										strVal,bVal,strVal2,iVal,strVal3,bVal2,iVal2,iVal3,bVal3,

										strVal4,strVal5,bVal4,strVal6,bVal5,bVal6,strVal7

									};

					dsObs.Tables["Codes"].BeginLoadData();

					dsObs.Tables["Codes"].LoadDataRow(nRow,false);

					dsObs.Tables["Codes"].EndLoadData();

					RefreshCodesList();

					foreach(ListViewItem li in lvCodes.Items)

						if (li.Text==frmGetValue.strVal)

					{

						li.Selected=true;

						lvCodes.EnsureVisible(li.Index);

						tbCodeObservation.Focus();

						break;

					}

				}

				frmGetValue.Close();

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported : " + Ex.Message);			

			}

		}

		#endregion


		#region cbCodeImport_Click

		/// <summary>
		/// Lets the user pick a file named observations.mdb, reads it into a separate dataset, and
		/// runs frmCodeImport over both. On OK it rebuilds the codes and the selected group's
		/// lists.
		/// </summary>
		private void cbCodeImport_Click(object sender, System.EventArgs e)

		{

			OpenFileDialog dialog1 = new OpenFileDialog();

			dialog1.Title = "Select Observations Database (observations.mdb)";

			dialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

			dialog1.Filter = @"LorvoLia Observations Database' (observations.mdb)|observations.mdb;";

			dialog1.RestoreDirectory = true ;

			try

			{

				if(dialog1.ShowDialog() == DialogResult.OK)

				{

					//Commit Changes Before Import in Case of Abort By User

					DataManager.UpdateObservationSpecifics(dsObs);

					// Marks every row unchanged after the save, so only what the import adds is
					// pending afterwards.
					dsObs.AcceptChanges();

					//Get Import DS

					DataSet ImportDS=new System.Data.DataSet();

					DataManager.GetImportObservationSpecifics(ref ImportDS,dialog1.FileName);

					//Call Import Form

					frmCodeImport DlgImport=new frmCodeImport(ref	dsObs, ImportDS);

					DlgImport.ShowDialog();

					if (DlgImport.DialogResult==System.Windows.Forms.DialogResult.OK)

					{

						RefreshCodesList();

						// An empty code list after the import makes Items[0] throw into the catch.
						lvCodes.Items[0].Selected=true;

						RefreshGroupMemberLists();

					}

					DlgImport.Close();

				}

			}

			catch (Exception Ex)

			{

				MessageBox.Show("Import failed with the following error : " + Ex.Message );

			}

		}

		#endregion


		#region lvGroups_SelectedIndexChanged

		/// <summary>
		/// Loads the selected group's description and its member and available code lists. With no
		/// selection, it disables both lists and clears the description.
		/// </summary>
		private void lvGroups_SelectedIndexChanged(object sender, System.EventArgs e)

		{

			if (lvGroups.SelectedItems.Count > 0)

			{

				System.Data.DataRow[] rows=dsObs.Tables["Groups"].Select("Name = '" + lvGroups.SelectedItems[0].Text + "'");

				tbGroupDescription.Text=rows[0]["Description"].ToString();

				tbGroupDescription.Enabled=true;

				RefreshGroupMemberLists();

			}

			else

			{

				gbGroupMembers.Enabled=false;

				gbGroupAvailableCode.Enabled=false;

				tbGroupDescription.Text="";

				tbGroupDescription.Enabled=false;

			}

		}

		#endregion


		#region tbGroupDescription_TextChanged

		/// <summary>
		/// Writes to the group named by the selected item and is skipped while a refresh holds the
		/// lock.
		/// </summary>
		private void tbGroupDescription_TextChanged(object sender, System.EventArgs e)

		{

			if (lvGroups.SelectedItems.Count>0 && bCheckLock==false)

				dsObs.Tables["Groups"].Rows.Find(lvGroups.SelectedItems[0].Text)["Description"] = tbGroupDescription.Text;

		}

		#endregion


		#region cbNewGroup_Click

		/// <summary>
		/// Adds a group with the entered name, false and an empty description, selects it and
		/// focuses the description. Nothing is saved here.
		/// </summary>
		private void cbNewGroup_Click(object sender, System.EventArgs e)

		{

			try

			{

				System.Collections.ArrayList rs=new System.Collections.ArrayList();

				if (dsObs.Tables["Groups"].Rows.Count>0)

					foreach(DataRow Row in dsObs.Tables["Groups"].Rows)

						if (Row.RowState!=System.Data.DataRowState.Deleted)

						rs.Add(Row["Name"].ToString());

				System.Drawing.Point p = Utils.AnchorPointFromControl(cbNewGroup);

				frmGetValue frmGetValue=new frmGetValue("Please enter a Name","New Group",p.X,p.Y,rs,true);

				frmGetValue.ShowDialog();

				if (frmGetValue.DialogResult==DialogResult.OK)

				{

					string strVal=frmGetValue.strVal;

					bool bVal=false;

					string strVal2="";

					object[] nRow ={strVal,bVal,strVal2};

					dsObs.Tables["Groups"].BeginLoadData();

					dsObs.Tables["Groups"].LoadDataRow(nRow,false);

					dsObs.Tables["Groups"].EndLoadData();

					RefreshGroupsList();

					foreach(ListViewItem li in lvGroups.Items)

						if (li.Text==frmGetValue.strVal)

					{

						li.Selected=true;

						lvGroups.EnsureVisible(li.Index);

						tbGroupDescription.Focus();

						break;

					}

				}

				frmGetValue.Close();

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported whilst creating the Group : " + Ex.Message);			

			}

		}

		#endregion


		#region cbDeleteGroup_Click

		/// <summary>
		/// Deletes the selected group, passes the dataset to DataManager, reloads it and reselects
		/// the previous group. Deleting the first group leaves nothing selected, because
		/// RefreshGroupsList only auto-selects when the list was empty before.
		/// </summary>
		private void cbDeleteGroup_Click(object sender, System.EventArgs e)

		{

			try

			{

				if (lvGroups.SelectedItems.Count > 0)

				{

					int iUpCnt=lvGroups.SelectedIndices[0];

					dsObs.Tables["Groups"].Rows.Find(lvGroups.SelectedItems[0].Text).Delete();

					DataManager.UpdateObservationSpecifics(dsObs);

					dsObs=new DataSet();

					DataManager.GetObservationSpecifics(ref dsObs);

					RefreshGroupsList();

					if (iUpCnt-1>-1)

					{

						lvGroups.Items[iUpCnt-1].Selected=true;

						lvGroups.EnsureVisible(iUpCnt-1);

					}

				}

				// Checked even when nothing was deleted, so an empty list always clears and
				// disables the description.
				if (lvGroups.Items.Count<1)

				{

					tbGroupDescription.Text="";

					tbGroupDescription.Enabled=false;

				}

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported whilst deleting the group : " + Ex.Message);

			}

		}

		#endregion


		#region cbCopyGroup_Click

		/// <summary>
		/// Creates a group with a new name and the source's description, then copies every
		/// GroupMembership row of the source to it.
		/// </summary>
		private void cbCopyGroup_Click(object sender, System.EventArgs e)

		{

			try

			{

				System.Collections.ArrayList rs=new System.Collections.ArrayList();

				if (dsObs.Tables["Groups"].Rows.Count>0)

					foreach(DataRow Row in dsObs.Tables["Groups"].Rows)

					if (Row.RowState!=System.Data.DataRowState.Deleted)

					rs.Add(Row["Name"].ToString());

				System.Drawing.Point p = Utils.AnchorPointFromControl(cbCopyGroup);

				frmGetValue frmGetValue=new frmGetValue("Please enter a Name","New Group",p.X,p.Y,rs,true);

				frmGetValue.ShowDialog();

				if (frmGetValue.DialogResult==DialogResult.OK)

				{

					string strVal=frmGetValue.strVal;

					bool bVal=false;

					string strVal2=(string)dsObs.Tables["Groups"].Rows.Find(lvGroups.SelectedItems[0].Text)["Description"];

					object[] nRow ={strVal,bVal,strVal2};

					dsObs.Tables["Groups"].BeginLoadData();

					dsObs.Tables["Groups"].LoadDataRow(nRow,false);

					dsObs.Tables["Groups"].EndLoadData();

					//Clone Members

					System.Data.DataRow[] CodeRows=dsObs.Tables["GroupMembership"].Select("GroupName = '" + lvGroups.SelectedItems[0].Text + "'");

					// Each clone is built as group name then code name, the GroupMembership column
					// order also used by cbSubscribeGroupMember_Click.
					foreach(System.Data.DataRow Row in CodeRows)

					{

						object[] nRow2={strVal,Row["CodeName"]};

						dsObs.Tables["GroupMembership"].BeginLoadData();

						dsObs.Tables["GroupMembership"].LoadDataRow(nRow2,false);

						dsObs.Tables["GroupMembership"].EndLoadData();

					}

					RefreshGroupsList();

					foreach(ListViewItem li in lvGroups.Items)

						if (li.Text==frmGetValue.strVal)

					{

						li.Selected=true;

						lvGroups.EnsureVisible(li.Index);

						tbGroupDescription.Focus();

						break;

					}

				}

				frmGetValue.Close();

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported whilst copying : " + Ex.Message);			

			}

		}

		#endregion


		#region cbImportGroup_Click

		/// <summary>
		/// Unlike code import, saves nothing before the dialog. Changes are handed to DataManager
		/// and accepted only when the dialog returns OK.
		/// </summary>
		private void cbImportGroup_Click(object sender, System.EventArgs e)

		{

			OpenFileDialog dialog1 = new OpenFileDialog();

			dialog1.Title = "Select Observations Database (observations.mdb)";

			dialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

			dialog1.Filter = @"LorvoLia Observations Database' (observations.mdb)|observations.mdb;";

			dialog1.RestoreDirectory = true ;

			try

			{

				if(dialog1.ShowDialog() == DialogResult.OK)

				{

					DataSet ImportDS=new System.Data.DataSet();

					DataManager.GetImportObservationSpecifics(ref ImportDS,dialog1.FileName);

					frmGroupImport DlgImport=new frmGroupImport(ref dsObs, ImportDS);

					DlgImport.ShowDialog();

					if (DlgImport.DialogResult==System.Windows.Forms.DialogResult.OK)

					{

						DataManager.UpdateObservationSpecifics(dsObs);

						dsObs.AcceptChanges();

						RefreshGroupsList();

						// Selecting the first group and the first code loads their details. Either
						// list being empty throws into the catch.
						lvGroups.Items[0].Selected=true;

						lvGroups.EnsureVisible(0);

						RefreshCodesList();

						lvCodes.Items[0].Selected=true;

						lvCodes.EnsureVisible(0);

					}

					DlgImport.Close();

				}

			}

			catch (Exception Ex)

			{

				MessageBox.Show("Import failed with the following error : " + Ex.Message );

			}

		}

		#endregion


		#region cbRemoveGroupMember_Click

		/// <summary>
		/// Marks the chosen membership row Deleted but saves nothing; the change waits for a later
		/// save or Ok. The group list is rebuilt for its member count, and the previous index is
		/// restored.
		/// </summary>
		private void cbRemoveGroupMember_Click(object sender, System.EventArgs e)

		{

			try

			{

				if (lvGroupMembers.SelectedItems.Count>0)

				{

					System.Data.DataTable pt=dsObs.Tables["GroupMembership"];

					// Needs a group to be selected. The filter joins both names, and rows[0]
					// throws into the catch if nothing matches.
					System.Data.DataRow[] rows=pt.Select("GroupName = '" + lvGroups.SelectedItems[0].Text + "'AND CodeName = '" + lvGroupMembers.SelectedItems[0].Text + "'");

					rows[0].Delete();

					int iIndex=lvGroups.SelectedItems[0].Index;

					RefreshGroupsList();

					lvGroups.Items[iIndex].Selected=true;

					lvGroups.EnsureVisible(iIndex);

					RefreshGroupMemberLists();

				}

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported : " + Ex.Message);

			}

		}

		#endregion


		#region cbSubscribeGroupMember_Click

		/// <summary>
		/// Adds the chosen code to the selected group, saves and accepts at once, then rebuilds the
		/// lists and restores the group selection.
		/// </summary>
		private void cbSubscribeGroupMember_Click(object sender, System.EventArgs e)

		{

			try

			{

				if (lvCodesAvailable.SelectedItems.Count>0)

				{

					object[] nRow={lvGroups.SelectedItems[0].Text,lvCodesAvailable.SelectedItems[0].Text};

					dsObs.Tables["GroupMembership"].BeginLoadData();

					dsObs.Tables["GroupMembership"].LoadDataRow(nRow,false);

					dsObs.Tables["GroupMembership"].EndLoadData();

					DataManager.UpdateObservationSpecifics(dsObs);

					dsObs.AcceptChanges();

					int iIndex=lvGroups.SelectedItems[0].Index;

					RefreshGroupsList();

					lvGroups.Items[iIndex].Selected=true;

					lvGroups.EnsureVisible(iIndex);

					RefreshGroupMemberLists();

				}

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported : " + Ex.Message);

			}

		}

		#endregion


		#region lvGroupMembers_DoubleClick

		/// <summary>
		/// A double-click removes the member, the same as pressing Remove.
		/// </summary>
		private void lvGroupMembers_DoubleClick(object sender, System.EventArgs e)

		{

			cbRemoveGroupMember.PerformClick();

		}

		#endregion


		#region lvCodesAvailable_DoubleClick

		/// <summary>
		/// A double-click subscribes the code, the same as pressing Subscribe.
		/// </summary>
		private void lvCodesAvailable_DoubleClick(object sender, System.EventArgs e)

		{

			cbSubscribeGroupMember.PerformClick();

		}

		#endregion


		#region tabControl1_SelectedIndexChanged

		/// <summary>
		/// Rebuilds the group and profile lists on every tab switch, so member counts reflect edits
		/// made on other tabs. Each saved selection index is restored afterwards.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)

		{

			if (lvGroups.SelectedItems.Count>0 && bCheckLock==false)

			{

				int iIndex=lvGroups.SelectedItems[0].Index;

				RefreshGroupsList();

				lvGroups.Items[iIndex].Selected=true;

				lvGroups.EnsureVisible(iIndex);

				RefreshGroupMemberLists();

			}

			if (lbProfiles.SelectedIndex>-1 && bCheckLock==false)

			{

				int iIndex=lbProfiles.SelectedIndex;

				RefreshProfileList();

				lbProfiles.SelectedIndex=iIndex;

				RefreshProfileMemberLists();

			}

		}

		#endregion


		#region lbProfiles_SelectedIndexChanged

		/// <summary>
		/// Loads the selected profile's description and its member and available group lists. With
		/// no selection, it disables both lists and clears the description.
		/// </summary>
		private void lbProfiles_SelectedIndexChanged(object sender, System.EventArgs e)

		{

			if (lbProfiles.SelectedIndex > -1)

			{

				System.Data.DataRow[] rows=dsObs.Tables["Profiles"].Select("Name = '" + lbProfiles.SelectedItem.ToString() + "'");

				tbDescriptionProfile.Text=rows[0]["Description"].ToString();

				tbDescriptionProfile.Enabled=true;

				RefreshProfileMemberLists();

			}

			else

			{

				gbProfileMembers.Enabled=false;

				gbProfileAvailableGroups.Enabled=false;

				tbDescriptionProfile.Text="";

				tbDescriptionProfile.Enabled=false;

			}

		}

		#endregion


		#region llActiveProfile_LinkClicked

		/// <summary>
		/// Takes the text after the 17-character prefix "Active Profile : " as the profile name.
		/// For example, "Active Profile : Default" selects "Default". A name not in the list gives
		/// IndexOf -1, which clears the selection.
		/// </summary>
		private void llActiveProfile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)

		{

			if (lbProfiles.Items.Count>0 && llActiveProfile.Text.Length>17)

			{

				string strProfile=llActiveProfile.Text.Substring(17);

				lbProfiles.SelectedIndex=lbProfiles.Items.IndexOf(strProfile);

			}

		}

		#endregion


		#region cbActivateProfile_Click

		/// <summary>
		/// Clears Active on every profile that has it, then sets it on the selected one, so at most
		/// one is marked active. The list is rebuilt even after an error, so the link label shows
		/// the result.
		/// </summary>
		private void cbActivateProfile_Click(object sender, System.EventArgs e)

		{

			try

			{

				foreach(System.Data.DataRow dr in dsObs.Tables["Profiles"].Rows)

					if ((bool)dr["Active"]==true)

					dsObs.Tables["Profiles"].Rows.Find(dr["Name"].ToString())["Active"]=false;

				dsObs.Tables["Profiles"].Rows.Find(lbProfiles.SelectedItem.ToString())["Active"]=true;

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("Setting the selected profile active failed with the following error : " + Ex.Message);

			}

			RefreshProfileList();

		}

		#endregion


		#region cbImportProfile_Click

		/// <summary>
		/// Imports profiles through frmProfileImport. On OK it saves, accepts, then rebuilds and
		/// selects the first item in profiles, groups and codes; any empty list throws into the
		/// catch.
		/// </summary>
		private void cbImportProfile_Click(object sender, System.EventArgs e)

		{

			OpenFileDialog dialog1 = new OpenFileDialog();

			dialog1.Title = "Select Observations Database (observations.mdb)";

			dialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

			dialog1.Filter = @"LorvoLia Observations Database' (observations.mdb)|observations.mdb;";

			dialog1.RestoreDirectory = true ;

			try

			{

				if(dialog1.ShowDialog() == DialogResult.OK)

				{

					DataSet ImportDS=new System.Data.DataSet();

					DataManager.GetImportObservationSpecifics(ref ImportDS,dialog1.FileName);

					frmProfileImport DlgImport=new frmProfileImport(ref dsObs, ImportDS);

					DlgImport.ShowDialog();

					if (DlgImport.DialogResult==System.Windows.Forms.DialogResult.OK)

					{

						DataManager.UpdateObservationSpecifics(dsObs);

						dsObs.AcceptChanges();

						RefreshProfileList();

						lbProfiles.SelectedIndex=0;

						RefreshGroupsList();

						lvGroups.Items[0].Selected=true;

						lvGroups.EnsureVisible(0);

						RefreshCodesList();

						lvCodes.Items[0].Selected=true;

						lvCodes.EnsureVisible(0);

					}

					DlgImport.Close();

				}

			}

			catch (Exception Ex)

			{

				MessageBox.Show("Import failed with the following error : " + Ex.Message );

			}

		}

		#endregion


		#region cbCopyProfile_Click

		/// <summary>
		/// Creates a profile with a new name and the selected profile's description, then copies
		/// its ProfileMembership rows. The copy is added with its third value false.
		/// </summary>
		private void cbCopyProfile_Click(object sender, System.EventArgs e)

		{

			try

			{

				System.Collections.ArrayList rs=new System.Collections.ArrayList();

				if (dsObs.Tables["Profiles"].Rows.Count>0)

					foreach(DataRow Row in dsObs.Tables["Profiles"].Rows)

					if (Row.RowState!=System.Data.DataRowState.Deleted)

					rs.Add(Row["Name"].ToString());

				System.Drawing.Point p = Utils.AnchorPointFromControl(cbCopyProfile);

				frmGetValue frmGetValue=new frmGetValue("Please enter a Name","New Profile",p.X,p.Y,rs,true);

				frmGetValue.ShowDialog();

				if (frmGetValue.DialogResult==DialogResult.OK)

				{

					string strVal=frmGetValue.strVal;

					bool bVal=false;

					bool bVal2=false;

					string strVal2=(string)dsObs.Tables["Profiles"].Rows.Find(lbProfiles.SelectedItem.ToString())["Description"];

					object[] nRow ={strVal,bVal,bVal2,strVal2};

					dsObs.Tables["Profiles"].BeginLoadData();

					dsObs.Tables["Profiles"].LoadDataRow(nRow,false);

					dsObs.Tables["Profiles"].EndLoadData();

					//Clone Members

					System.Data.DataRow[] CodeRows=dsObs.Tables["ProfileMembership"].Select("ProfileName = '" + lbProfiles.SelectedItem.ToString() + "'");

					foreach(System.Data.DataRow Row in CodeRows)

					{

						object[] nRow2={strVal,Row["GroupName"]};

						dsObs.Tables["ProfileMembership"].BeginLoadData();

						dsObs.Tables["ProfileMembership"].LoadDataRow(nRow2,false);

						dsObs.Tables["ProfileMembership"].EndLoadData();

					}

					RefreshProfileList();

					lbProfiles.SelectedIndex=lbProfiles.Items.IndexOf(frmGetValue.strVal);

				}

				frmGetValue.Close();

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported whilst copying : " + Ex.Message);			

			}

		}

		#endregion


		#region cbNewProfile_Click

		/// <summary>
		/// Adds a profile with the entered name. The third value is true only when no undeleted
		/// profile exists yet, so the first profile starts as the active one.
		/// </summary>
		private void cbNewProfile_Click(object sender, System.EventArgs e)

		{

			try

			{

				int iCNT=0;

				System.Collections.ArrayList rs=new System.Collections.ArrayList();

				if (dsObs.Tables["Profiles"].Rows.Count>0)

					foreach(DataRow Row in dsObs.Tables["Profiles"].Rows)

					if (Row.RowState!=System.Data.DataRowState.Deleted)

					{

						rs.Add(Row["Name"].ToString());

						iCNT++;

					}

				System.Drawing.Point p = Utils.AnchorPointFromControl(cbNewProfile);

				frmGetValue frmGetValue=new frmGetValue("Please enter a Name","New Profile",p.X,p.Y,rs,true);

				frmGetValue.ShowDialog();

				if (frmGetValue.DialogResult==DialogResult.OK)

				{

					string strVal=frmGetValue.strVal;

					bool bVal=false;

					bool bVal2;

					if (iCNT>0)

						bVal2=false;

					else

						bVal2=true;

					string strVal2="";

					object[] nRow ={strVal,bVal,bVal2,strVal2};

					dsObs.Tables["Profiles"].BeginLoadData();

					dsObs.Tables["Profiles"].LoadDataRow(nRow,false);

					dsObs.Tables["Profiles"].EndLoadData();

					RefreshProfileList();

					foreach(string li in lbProfiles.Items)

						if (li==frmGetValue.strVal)

					{

						lbProfiles.SelectedIndex=lbProfiles.Items.IndexOf(li);

						tbDescriptionProfile.Focus();

						break;

					}

				}

				frmGetValue.Close();

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported whilst creating the Profile : " + Ex.Message);			

			}

		}

		#endregion


		#region cbDeleteProfile_Click

		/// <summary>
		/// Deletes the selected profile, saves and reloads, then reselects the entry above it. If
		/// the deleted profile was active, that entry is marked active in the reloaded data, which
		/// stays pending until a later save. Deleting index 0 leaves no profile active and none
		/// selected.
		/// </summary>
		private void cbDeleteProfile_Click(object sender, System.EventArgs e)

		{

			try

			{

				if (lbProfiles.SelectedIndex > -1)

				{

					int iUpCnt=lbProfiles.SelectedIndex;

					bool bVal=(bool)dsObs.Tables["Profiles"].Rows.Find(lbProfiles.SelectedItem.ToString())["Active"];

					dsObs.Tables["Profiles"].Rows.Find(lbProfiles.SelectedItem.ToString()).Delete();

					DataManager.UpdateObservationSpecifics(dsObs);

					dsObs=new DataSet();

					DataManager.GetObservationSpecifics(ref dsObs);

					RefreshProfileList();

					if (iUpCnt-1>-1)

					{

						if (bVal==true)

						{

							dsObs.Tables["Profiles"].Rows.Find(lbProfiles.Items[iUpCnt-1].ToString())["Active"]=true;

							RefreshProfileList();

						}

						lbProfiles.SelectedIndex=iUpCnt-1;

					}

				}

				if (lbProfiles.Items.Count<1)

				{

					tbDescriptionProfile.Text="";

					tbDescriptionProfile.Enabled=false;

				}

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported whilst deleting the Profile : " + Ex.Message);

			}

		}

		#endregion


		#region cbRemoveProfileMember_Click

		/// <summary>
		/// Marks the selected group's membership in the profile as Deleted without saving, then
		/// rebuilds the lists and restores the profile selection.
		/// </summary>
		private void cbRemoveProfileMember_Click(object sender, System.EventArgs e)

		{

			try

			{

				if (lvProfileMembers.SelectedItems.Count>0)

				{

					System.Data.DataTable pt=dsObs.Tables["ProfileMembership"];

					System.Data.DataRow[] rows=pt.Select("ProfileName = '" + lbProfiles.SelectedItem.ToString() + "'AND GroupName = '" + lvProfileMembers.SelectedItems[0].Text + "'");

					rows[0].Delete();

					int iIndex=lbProfiles.SelectedIndex;

					RefreshProfileList();

					lbProfiles.SelectedIndex=iIndex;

					RefreshProfileMemberLists();

				}

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported : " + Ex.Message);

			}

		}

		#endregion


		#region cbProfileSubscribeMember_Click

		/// <summary>
		/// Adds the chosen group to the selected profile, saves and accepts at once, then rebuilds
		/// the lists and restores the selection.
		/// </summary>
		private void cbProfileSubscribeMember_Click(object sender, System.EventArgs e)

		{

			try

			{

				if (lvProfileGroupsAvailable.SelectedItems.Count>0)

				{

					object[] nRow={lbProfiles.SelectedItem.ToString(),lvProfileGroupsAvailable.SelectedItems[0].Text};

					dsObs.Tables["ProfileMembership"].BeginLoadData();

					dsObs.Tables["ProfileMembership"].LoadDataRow(nRow,false);

					dsObs.Tables["ProfileMembership"].EndLoadData();

					DataManager.UpdateObservationSpecifics(dsObs);

					dsObs.AcceptChanges();

					int iIndex=lbProfiles.SelectedIndex;

					RefreshProfileList();

					lbProfiles.SelectedIndex=iIndex;

					RefreshProfileMemberLists();

				}

			}

			catch (Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("An error was reported : " + Ex.Message);

			}

		}

		#endregion


		#region lvProfileMembers_DoubleClick

		/// <summary>
		/// A double-click removes the member group, the same as pressing Remove.
		/// </summary>
		private void lvProfileMembers_DoubleClick(object sender, System.EventArgs e)

		{

			cbRemoveProfileMember.PerformClick();

		}

		#endregion


		#region lvProfileGroupsAvailable_DoubleClick

		/// <summary>
		/// A double-click subscribes the group, the same as pressing Subscribe.
		/// </summary>
		private void lvProfileGroupsAvailable_DoubleClick(object sender, System.EventArgs e)

		{

			cbProfileSubscribeMember.PerformClick();

		}

		#endregion


		#region tbDescriptionProfile_TextChanged

		/// <summary>
		/// Writes to the profile named by the selected item and is skipped while RefreshProfileList
		/// holds the lock.
		/// </summary>
		private void tbDescriptionProfile_TextChanged(object sender, System.EventArgs e)

		{

			if (lbProfiles.SelectedIndex > -1 && bCheckLock==false)

				dsObs.Tables["Profiles"].Rows.Find(lbProfiles.SelectedItem.ToString())["Description"] = tbDescriptionProfile.Text;

		}

		#endregion


		#region cbOk_Click

		/// <summary>
		/// Hands over pending changes only when the dataset has any. The form closes even if that
		/// save throws; the message only warns.
		/// </summary>
		private void cbOk_Click(object sender, System.EventArgs e)

			{

				if (dsObs.HasChanges())

				{

					try

					{

						DataManager.UpdateObservationSpecifics(dsObs);

					}

					catch(Exception Ex)

					{

						MessageBox.Show("Changes may not have been saved : " + Ex.Message);		

					}

				}

				this.Close();

			}

		#endregion


		#region frmObservationEditor_Load

		/// <summary>
		/// Creates dsObs before the try, so the handlers have a dataset even if loading fails. The
		/// codes, groups and profiles lists are built in that order.
		/// </summary>
		private void frmObservationEditor_Load(object sender, System.EventArgs e)

		{

			//Disable The Close Button

			Utils.DisableCloseButton(this.Handle.ToInt32());

			dsObs=new DataSet();

			try

			{

				DataManager.GetObservationSpecifics(ref dsObs);

				RefreshCodesList();

				RefreshGroupsList();

				RefreshProfileList();

			}

			catch(Exception Ex)

			{

				System.Windows.Forms.MessageBox.Show("Reading from the observation database generated errors : " + Ex.Message);		

			}

		}

		#endregion


		#endregion


    #region Private Helper Methods


		#region RefreshProfileLists

		/// <summary>
		/// Rebuilds the profile list from undeleted rows and sets the link label to the last active
		/// row seen. The label keeps its previous text when no row is active. Callers that had a
		/// selection restore it themselves.
		/// </summary>
		private void RefreshProfileList()

		{

			//Getback To First Ent After Refresh

			bool bFloat=false;

			bCheckLock=true;

			if (lbProfiles.Items.Count>0)

				lbProfiles.Items.Clear();

			else

				bFloat=true;

			foreach(System.Data.DataRow DR in dsObs.Tables["Profiles"].Rows)

					if (DR.RowState!=System.Data.DataRowState.Deleted)

			{

				lbProfiles.Items.Add(DR["Name"].ToString());

				if ((bool)DR["Active"]==true)

					llActiveProfile.Text="Active Profile : " + DR["Name"].ToString();

			}

			// Auto-selects only when the list was empty before the rebuild, such as on the first
			// load.
			if (bFloat && lbProfiles.Items.Count>0)

				lbProfiles.SelectedIndex=0;

			bCheckLock=false;

			// With no profiles, the buttons and lists that need one are disabled.
			if (lbProfiles.Items.Count < 1)

			{

				cbDeleteProfile.Enabled=false;

				cbCopyProfile.Enabled=false;

				gbProfileMembers.Enabled=false;

				gbProfileAvailableGroups.Enabled=false;

				cbActivateProfile.Enabled=false;

			}

			else

			{

				cbDeleteProfile.Enabled=true;

				cbCopyProfile.Enabled=true;

				gbProfileMembers.Enabled=true;

				gbProfileAvailableGroups.Enabled=true;

				cbActivateProfile.Enabled=true;

			}

		}

		#endregion


		#region RefreshProfileMemberLists

		/// <summary>
		/// Splits the undeleted groups into members and non-members of the selected profile. Each
		/// row shows the group's own member count and its description. Each list box is enabled
		/// only when its list has entries.
		/// </summary>
		private void RefreshProfileMemberLists()

		{

			if (lbProfiles.SelectedIndex > -1)

			{

				lvProfileGroupsAvailable.Items.Clear();

				lvProfileMembers.Items.Clear();

				string strProfileName=lbProfiles.SelectedItem.ToString();

				foreach(System.Data.DataRow DR in dsObs.Tables["Groups"].Rows)

					if (DR.RowState!=System.Data.DataRowState.Deleted)

				{

					string sProfileCode=DR["Name"].ToString();

					if (dsObs.Tables["ProfileMembership"].Select("GroupName = '" + DR["Name"] + "' AND ProfileName = '" + strProfileName + "'").Length > 0 )

					{

						ListViewItem li1=new ListViewItem(sProfileCode);

						li1.SubItems.Add(dsObs.Tables["GroupMembership"].Select("GroupName = '" + sProfileCode + "'").Length.ToString());

						li1.SubItems.Add(dsObs.Tables["Groups"].Rows.Find(sProfileCode)["Description"].ToString());

						lvProfileMembers.Items.Add(li1);

					}

					else

					{

						ListViewItem li2=new ListViewItem(sProfileCode);

						li2.SubItems.Add(dsObs.Tables["GroupMembership"].Select("GroupName = '" + sProfileCode + "'").Length.ToString());

						li2.SubItems.Add(dsObs.Tables["Groups"].Rows.Find(sProfileCode)["Description"].ToString());

						lvProfileGroupsAvailable.Items.Add(li2);

					}

				}

				if (lvProfileMembers.Items.Count<1)

				{

					gbProfileMembers.Enabled=false;

					if (lvProfileGroupsAvailable.Items.Count>0)

						gbProfileAvailableGroups.Enabled=true;

					else

						gbProfileAvailableGroups.Enabled=false;

				}

				else

				{

					gbProfileMembers.Enabled=true;

					if (lvProfileGroupsAvailable.Items.Count>0)

						gbProfileAvailableGroups.Enabled=true;

					else

						gbProfileAvailableGroups.Enabled=false;

				}

			}

		}

		#endregion


		#region RefreshGroupsLists

		/// <summary>
		/// Rebuilds the group list with each group's member count, counting membership rows as they
		/// stand, including any still pending. It auto-selects the first group only when the list
		/// was empty before.
		/// </summary>
		private void RefreshGroupsList()

		{

			//Getback To First Ent After Refresh

			bool bFloat=false;

			bCheckLock=true;

			if (lvGroups.Items.Count>0)

				lvGroups.Items.Clear();

			else

				bFloat=true;

			foreach(System.Data.DataRow DR in dsObs.Tables["Groups"].Rows)

					if (DR.RowState!=System.Data.DataRowState.Deleted)

			{

				ListViewItem li=new ListViewItem(DR["Name"].ToString());

				int iItem;

				iItem=dsObs.Tables["GroupMembership"].Select("GroupName = '" + DR["Name"] + "'").Length;

				li.SubItems.Add(iItem.ToString());

				lvGroups.Items.Add(li);

			}

			if (bFloat && lvGroups.Items.Count>0)

				lvGroups.Items[0].Selected=true;

			bCheckLock=false;

			// With no groups, the delete and copy buttons and both member lists are disabled.
			if (lvGroups.Items.Count < 1)

			{

				cbDeleteGroup.Enabled=false;

				cbCopyGroup.Enabled=false;

				gbGroupMembers.Enabled=false;

				gbGroupAvailableCode.Enabled=false;

			}

			else

			{

				cbDeleteGroup.Enabled=true;

				cbCopyGroup.Enabled=true;

				gbGroupMembers.Enabled=true;

				gbGroupAvailableCode.Enabled=true;

			}

		}

		#endregion


		#region RefreshGroupMemberLists

		/// <summary>
		/// Splits the undeleted codes into members and non-members of the selected group, listing
		/// each with its observation text. Each list box is enabled only when its list has entries.
		/// </summary>
		private void RefreshGroupMemberLists()

		{

			if (lvGroups.SelectedItems.Count > 0)

			{

				lvCodesAvailable.Items.Clear();

				lvGroupMembers.Items.Clear();

				string sGroupCode=lvGroups.SelectedItems[0].Text;

				foreach(System.Data.DataRow DR in dsObs.Tables["Codes"].Rows)

					if (DR.RowState!=System.Data.DataRowState.Deleted)

				{

					string sCode=DR["Code"].ToString();

					if (dsObs.Tables["GroupMembership"].Select("CodeName = '" + DR["Code"] + "' AND GroupName = '" + sGroupCode + "'").Length > 0 )

					{

						ListViewItem li1=new ListViewItem(sCode);

						li1.SubItems.Add(dsObs.Tables["Codes"].Rows.Find(sCode)["Observation"].ToString());

						lvGroupMembers.Items.Add(li1);

					}

					else

					{

						ListViewItem li2=new ListViewItem(sCode);

						li2.SubItems.Add(dsObs.Tables["Codes"].Rows.Find(sCode)["Observation"].ToString());

						lvCodesAvailable.Items.Add(li2);

					}

				}

				if (lvGroupMembers.Items.Count<1)

				{

					gbGroupMembers.Enabled=false;

					if (lvCodesAvailable.Items.Count>0)

						gbGroupAvailableCode.Enabled=true;

					else

						gbGroupAvailableCode.Enabled=false;

				}

				else

				{

					gbGroupMembers.Enabled=true;

					if (lvCodesAvailable.Items.Count>0)

						gbGroupAvailableCode.Enabled=true;

					else

						gbGroupAvailableCode.Enabled=false;

				}

			}

		}

		#endregion


		#region RefreshCodesList

		/// <summary>
		/// Rebuilds the code list with six columns: code, observation, System, reference count,
		/// group count and an editable state. lvCodes_SelectedIndexChanged reads the state from
		/// column 5.
		/// </summary>
		private void RefreshCodesList()

		{

			//Getback To First Ent After Refresh

			bool bFloat=false;

			bCheckLock=true;

			if (lvCodes.Items.Count>0)

				lvCodes.Items.Clear();

			else

				bFloat=true;

			foreach(System.Data.DataRow DR in dsObs.Tables["Codes"].Rows)

					if (DR.RowState!=System.Data.DataRowState.Deleted)

			{

				ListViewItem li=new ListViewItem(DR["Code"].ToString());

				// Needed for the per-column colours passed to SubItems.Add below to take effect.
				li.UseItemStyleForSubItems=false;

				li.SubItems.Add(DR["Observation"].ToString());

				if ((bool)DR["System"])

					li.SubItems.Add(DR["System"].ToString(),System.Drawing.Color.Red,lvCodes.BackColor,lvCodes.Font);

				else

					li.SubItems.Add(DR["System"].ToString(),System.Drawing.Color.Blue,lvCodes.BackColor,lvCodes.Font);

				int iRefs=System.Convert.ToInt32(DR["Refs"]);

				// A reference count below 1 is shown as "None" in blue.
				if (iRefs<1)

					li.SubItems.Add("None",System.Drawing.Color.Blue,lvCodes.BackColor,lvCodes.Font);

				else

					li.SubItems.Add(iRefs.ToString());

				int iMember;

				iMember=dsObs.Tables["GroupMembership"].Select("CodeName = '" + DR["Code"] + "'").Length;

				li.SubItems.Add(iMember.ToString());

				// A System code is Locked. Otherwise a non-zero reference count makes it Volatile,
				// and the remaining codes get the third label, which leaves them editable.
				if ((bool)DR["System"])

					li.SubItems.Add("Locked",System.Drawing.Color.Red,lvCodes.BackColor,lvCodes.Font);

				else if (iRefs!=0)

					li.SubItems.Add("Volatile",System.Drawing.Color.Red,lvCodes.BackColor,lvCodes.Font);

				else

					li.SubItems.Add("Safe",System.Drawing.Color.Blue,lvCodes.BackColor,lvCodes.Font);

				lvCodes.Items.Add(li);

			}

			if (bFloat && lvCodes.Items.Count>0)

				lvCodes.Items[0].Selected=true;

			bCheckLock=false;

		}

		#endregion


		#endregion

	}

}
