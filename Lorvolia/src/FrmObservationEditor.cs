/*
 * Edits observation codes, the groups that collect codes and the profiles that collect groups. All
 * five tables (Codes, Groups, Profiles, GroupMembership and ProfileMembership) sit in the one
 * DataSet _dsObs, which the Load handler fills through DataManager.GetObservationSpecifics. Each
 * tab has a refresh method that rebuilds its list from the rows that are not deleted, and the
 * Groups and Profiles tabs also split the other table into members and non-members of the selected
 * entry. Change handlers write into the row whose key matches the selected list text, unless
 * _bCheckLock is set. Deletes, subscriptions and imports save through
 * DataManager.UpdateObservationSpecifics at once, and other edits wait for cbOk_Click.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
namespace Lorvolia
{
    /// <summary>
    /// Editor for observation codes, groups and profiles. Everything is held in one DataSet, and
    /// most edits stay in memory until Ok.
    /// </summary>
    public class FrmObservationEditor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set while controls are filled from code, so the change handlers leave the data set
        /// alone. The refresh methods and lvCodes_SelectedIndexChanged set it, and so does the
        /// second half of cbParam_CheckedChanged.
        /// </summary>
        private bool _bCheckLock = false;
        /// <summary>
        /// Enabled by RefreshProfileList only while the profile list has at least one entry. Its
        /// handler moves the Active flag in memory, and the flag is saved only when Ok is pressed.
        /// </summary>
        private System.Windows.Forms.Button _cbActivateProfile;

        private System.Windows.Forms.CheckBox _cbCodeChange;

        private System.Windows.Forms.CheckBox _cbCodeClockFromTo;

        private System.Windows.Forms.CheckBox _cbCodeClockPos;

        private System.Windows.Forms.Button _cbCodeCopy;

        private System.Windows.Forms.Button _cbCodeDelete;

        private System.Windows.Forms.CheckBox _cbCodeDiameter;

        private System.Windows.Forms.CheckBox _cbCodeEndNode;

        private System.Windows.Forms.Button _cbCodeImport;

        private System.Windows.Forms.CheckBox _cbCodeLoss;

        private System.Windows.Forms.Button _cbCodeNew;

        private System.Windows.Forms.CheckBox _cbCodeStartNode;

        private System.Windows.Forms.Button _cbCopyGroup;

        private System.Windows.Forms.Button _cbCopyProfile;

        private System.Windows.Forms.Button _cbDeleteGroup;

        private System.Windows.Forms.Button _cbDeleteProfile;

        /// <summary>
        /// Hidden by default. lvCodes_SelectedIndexChanged shows it for Locked or Volatile codes,
        /// whose details open disabled, and its click handler enables the details for the current
        /// selection only.
        /// </summary>
        private System.Windows.Forms.Button _cbEditVolitile;

        private System.Windows.Forms.Button _cbImportGroup;

        private System.Windows.Forms.Button _cbImportProfile;

        private System.Windows.Forms.Button _cbNewGroup;

        private System.Windows.Forms.Button _cbNewProfile;

        private System.Windows.Forms.Button _cbOk;
        /// <summary>
        /// Shares cbParam_CheckedChanged with the other parameter boxes. That handler stores
        /// AppendChangeToCode only when this box is the sender, so ticking any other box never
        /// writes this column.
        /// </summary>
        private System.Windows.Forms.CheckBox _cBoxAppendChange;

        /// <summary>
        /// The item order Material, Lining, Dimension, Length is relied on by index in
        /// cbParam_CheckedChanged and tbCodeObservation_TextChanged, so reordering the items
        /// changes which text is stored as ChangeText.
        /// </summary>
        private System.Windows.Forms.ComboBox _cboxChange;

        /// <summary>
        /// The handlers select items by fixed index: 0 area loss, 1 Coverage, 2 Height/Diameter, 3
        /// Intrusion, 4 Vertical, 5 Horizontal, 6 Atmosphere. Inserting or reordering items changes
        /// the LossText that is stored.
        /// </summary>
        private System.Windows.Forms.ComboBox _cboxCodePercentage;

        /// <summary>
        /// Like _cBoxAppendChange, its Junction column is written only when this box itself raises
        /// cbParam_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox _cboxJunc;
        /// <summary>
        /// Indexes 0 to 3 (Diameter, Length, Between, Gap) are chosen by keyword in the two
        /// handlers that guess the MM type. Stored DiameterText values that match no item are
        /// appended when a code is shown.
        /// </summary>
        private System.Windows.Forms.ComboBox _cboxMm;

        private System.Windows.Forms.Button _cbProfileSubscribeMember;

        private System.Windows.Forms.Button _cbRemoveGroupMember;

        private System.Windows.Forms.Button _cbRemoveProfileMember;

        private System.Windows.Forms.Button _cbSubscribeGroupMember;

        private System.Windows.Forms.ColumnHeader _columnHeader1;

        private System.Windows.Forms.ColumnHeader _columnHeader10;

        private System.Windows.Forms.ColumnHeader _columnHeader11;

        private System.Windows.Forms.ColumnHeader _columnHeader12;

        private System.Windows.Forms.ColumnHeader _columnHeader13;

        private System.Windows.Forms.ColumnHeader _columnHeader14;

        private System.Windows.Forms.ColumnHeader _columnHeader15;

        private System.Windows.Forms.ColumnHeader _columnHeader16;

        private System.Windows.Forms.ColumnHeader _columnHeader17;

        private System.Windows.Forms.ColumnHeader _columnHeader18;

        private System.Windows.Forms.ColumnHeader _columnHeader2;

        private System.Windows.Forms.ColumnHeader _columnHeader3;

        private System.Windows.Forms.ColumnHeader _columnHeader4;

        private System.Windows.Forms.ColumnHeader _columnHeader5;

        private System.Windows.Forms.ColumnHeader _columnHeader6;

        private System.Windows.Forms.ColumnHeader _columnHeader7;

        private System.Windows.Forms.ColumnHeader _columnHeader8;

        private System.Windows.Forms.ColumnHeader _columnHeader9;

        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.Container _components;

        /// <summary>
        /// Rebuilt as a new instance by the code, group and profile delete handlers after they
        /// save. Because of that, code must not keep a table or row reference from before one of
        /// those calls. Rows are found again by the text of the selected list entry, so that text
        /// must equal the row's key.
        /// </summary>
        private System.Data.DataSet _dsObs;

        private System.Windows.Forms.GroupBox _gbCodeDetails;

        private System.Windows.Forms.GroupBox _gbCodeParameters;

        private System.Windows.Forms.GroupBox _gbCodes;

        private System.Windows.Forms.GroupBox _gbGroupAvailableCode;

        private System.Windows.Forms.GroupBox _gbGroupMembers;

        private System.Windows.Forms.GroupBox _gbGroups;

        private System.Windows.Forms.GroupBox _gbGroupSettings;

        private System.Windows.Forms.GroupBox _gbProfileAvailableGroups;

        private System.Windows.Forms.GroupBox _gbProfileMembers;

        private System.Windows.Forms.GroupBox _gbProfiles;

        private System.Windows.Forms.GroupBox _gbProfileSettings;

        private System.Windows.Forms.Label _label1;

        private System.Windows.Forms.Label _label2;

        private System.Windows.Forms.Label _label3;

        private System.Windows.Forms.Label _label4;

        private System.Windows.Forms.Label _label5;

        private System.Windows.Forms.Label _label6;

        /// <summary>
        /// Holds profile names only. Handlers take SelectedItem.ToString() as the key into the
        /// Profiles table, and they restore the selection by index after RefreshProfileList clears
        /// and refills the items.
        /// </summary>
        private System.Windows.Forms.ListBox _lbProfiles;

        /// <summary>
        /// Its text is built as the prefix "Active Profile : " plus the profile name.
        /// llActiveProfile_LinkClicked strips that 17-character prefix to find the profile again,
        /// so the prefix and that length must change together.
        /// </summary>
        private System.Windows.Forms.LinkLabel _llActiveProfile;

        /// <summary>
        /// Column order is Code, Description, System, References, Memberships, Editable.
        /// lvCodes_SelectedIndexChanged reads SubItems[5] and tbCodeObservation_TextChanged writes
        /// SubItems[1], so adding or moving columns shifts those indexes.
        /// </summary>
        private System.Windows.Forms.ListView _lvCodes;

        private System.Windows.Forms.ListView _lvCodesAvailable;

        private System.Windows.Forms.ListView _lvGroupMembers;

        /// <summary>
        /// Item text is the group name, and it is used as the Groups key. SubItems[1] shows the
        /// member count, taken from the GroupMembership rows that are not deleted.
        /// </summary>
        private System.Windows.Forms.ListView _lvGroups;

        private System.Windows.Forms.ListView _lvProfileGroupsAvailable;

        private System.Windows.Forms.ListView _lvProfileMembers;

        /// <summary>
        /// The range is 0 to 5 with a designer default of 2. New codes are stored with Grade 0,
        /// which lies inside the range, so selecting them loads without error.
        /// </summary>
        private System.Windows.Forms.NumericUpDown _nudCodeGrade;

        private System.Windows.Forms.Panel _panel1;

        private System.Windows.Forms.Panel _panel2;

        private System.Windows.Forms.PictureBox _pictureBox1;

        private System.Windows.Forms.TabPage _tabCodes;

        private System.Windows.Forms.TabControl _tabControl1;

        private System.Windows.Forms.TabPage _tabGroups;

        private System.Windows.Forms.TabPage _tabProfiles;

        private System.Windows.Forms.TextBox _tbCodeComment;

        private System.Windows.Forms.TextBox _tbCodeObservation;

        /// <summary>
        /// Filled mostly by tbCodeObservation_TextChanged from the observation text. It can still
        /// be typed into, and tbLossComments_TextChanged stores it as ReportAs.
        /// </summary>
        private System.Windows.Forms.TextBox _tbCodeReported;

        private System.Windows.Forms.TextBox _tbDescriptionProfile;

        private System.Windows.Forms.TextBox _tbGroupDescription;

        /// <summary>
        /// Only builds the controls. The data set is created and the lists are filled later, in
        /// frmObservationEditor_Load.
        /// </summary>
        public FrmObservationEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When called with disposing true, releases the component container before the base form
        /// disposes its child controls.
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
        /// Builds and places every control and wires the handlers. Five controls share
        /// tbLossComments_TextChanged (Reported As, Comment and the three parameter combo boxes),
        /// and all seven parameter check boxes share cbParam_CheckedChanged. The three combo boxes
        /// start disabled and are enabled from their check boxes. The group Delete and Copy buttons
        /// also start disabled until RefreshGroupsList finds a group. The window is fixed at 696 by
        /// 600, and Ok is the accept button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmObservationEditor));
            this._gbCodeDetails = new System.Windows.Forms.GroupBox();
            this._tbCodeReported = new System.Windows.Forms.TextBox();
            this._label6 = new System.Windows.Forms.Label();
            this._tbCodeComment = new System.Windows.Forms.TextBox();
            this._nudCodeGrade = new System.Windows.Forms.NumericUpDown();
            this._label3 = new System.Windows.Forms.Label();
            this._label2 = new System.Windows.Forms.Label();
            this._tbCodeObservation = new System.Windows.Forms.TextBox();
            this._label1 = new System.Windows.Forms.Label();
            this._gbCodeParameters = new System.Windows.Forms.GroupBox();
            this._cBoxAppendChange = new System.Windows.Forms.CheckBox();
            this._cboxJunc = new System.Windows.Forms.CheckBox();
            this._cbCodeEndNode = new System.Windows.Forms.CheckBox();
            this._cbCodeStartNode = new System.Windows.Forms.CheckBox();
            this._cboxMm = new System.Windows.Forms.ComboBox();
            this._cbCodeDiameter = new System.Windows.Forms.CheckBox();
            this._cboxCodePercentage = new System.Windows.Forms.ComboBox();
            this._cbCodeClockFromTo = new System.Windows.Forms.CheckBox();
            this._cbCodeClockPos = new System.Windows.Forms.CheckBox();
            this._cbCodeLoss = new System.Windows.Forms.CheckBox();
            this._cbCodeChange = new System.Windows.Forms.CheckBox();
            this._cboxChange = new System.Windows.Forms.ComboBox();
            this._tabControl1 = new System.Windows.Forms.TabControl();
            this._tabProfiles = new System.Windows.Forms.TabPage();
            this._panel2 = new System.Windows.Forms.Panel();
            this._gbProfileAvailableGroups = new System.Windows.Forms.GroupBox();
            this._cbProfileSubscribeMember = new System.Windows.Forms.Button();
            this._lvProfileGroupsAvailable = new System.Windows.Forms.ListView();
            this._columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this._gbProfileMembers = new System.Windows.Forms.GroupBox();
            this._cbRemoveProfileMember = new System.Windows.Forms.Button();
            this._lvProfileMembers = new System.Windows.Forms.ListView();
            this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this._llActiveProfile = new System.Windows.Forms.LinkLabel();
            this._gbProfiles = new System.Windows.Forms.GroupBox();
            this._cbCopyProfile = new System.Windows.Forms.Button();
            this._cbImportProfile = new System.Windows.Forms.Button();
            this._cbDeleteProfile = new System.Windows.Forms.Button();
            this._cbNewProfile = new System.Windows.Forms.Button();
            this._lbProfiles = new System.Windows.Forms.ListBox();
            this._cbActivateProfile = new System.Windows.Forms.Button();
            this._gbProfileSettings = new System.Windows.Forms.GroupBox();
            this._tbDescriptionProfile = new System.Windows.Forms.TextBox();
            this._label4 = new System.Windows.Forms.Label();
            this._tabGroups = new System.Windows.Forms.TabPage();
            this._panel1 = new System.Windows.Forms.Panel();
            this._gbGroupAvailableCode = new System.Windows.Forms.GroupBox();
            this._cbSubscribeGroupMember = new System.Windows.Forms.Button();
            this._lvCodesAvailable = new System.Windows.Forms.ListView();
            this._columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this._gbGroupMembers = new System.Windows.Forms.GroupBox();
            this._cbRemoveGroupMember = new System.Windows.Forms.Button();
            this._lvGroupMembers = new System.Windows.Forms.ListView();
            this._columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this._gbGroups = new System.Windows.Forms.GroupBox();
            this._lvGroups = new System.Windows.Forms.ListView();
            this._columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this._cbDeleteGroup = new System.Windows.Forms.Button();
            this._cbNewGroup = new System.Windows.Forms.Button();
            this._cbImportGroup = new System.Windows.Forms.Button();
            this._cbCopyGroup = new System.Windows.Forms.Button();
            this._gbGroupSettings = new System.Windows.Forms.GroupBox();
            this._tbGroupDescription = new System.Windows.Forms.TextBox();
            this._label5 = new System.Windows.Forms.Label();
            this._tabCodes = new System.Windows.Forms.TabPage();
            this._cbEditVolitile = new System.Windows.Forms.Button();
            this._gbCodes = new System.Windows.Forms.GroupBox();
            this._cbCodeCopy = new System.Windows.Forms.Button();
            this._cbCodeImport = new System.Windows.Forms.Button();
            this._cbCodeDelete = new System.Windows.Forms.Button();
            this._cbCodeNew = new System.Windows.Forms.Button();
            this._lvCodes = new System.Windows.Forms.ListView();
            this._columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this._cbOk = new System.Windows.Forms.Button();
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._gbCodeDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudCodeGrade)).BeginInit();
            this._gbCodeParameters.SuspendLayout();
            this._tabControl1.SuspendLayout();
            this._tabProfiles.SuspendLayout();
            this._panel2.SuspendLayout();
            this._gbProfileAvailableGroups.SuspendLayout();
            this._gbProfileMembers.SuspendLayout();
            this._gbProfiles.SuspendLayout();
            this._gbProfileSettings.SuspendLayout();
            this._tabGroups.SuspendLayout();
            this._panel1.SuspendLayout();
            this._gbGroupAvailableCode.SuspendLayout();
            this._gbGroupMembers.SuspendLayout();
            this._gbGroups.SuspendLayout();
            this._gbGroupSettings.SuspendLayout();
            this._tabCodes.SuspendLayout();
            this._gbCodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _gbCodeDetails
            // 
            this._gbCodeDetails.BackColor = System.Drawing.SystemColors.ControlLight;
            this._gbCodeDetails.Controls.Add(this._tbCodeReported);
            this._gbCodeDetails.Controls.Add(this._label6);
            this._gbCodeDetails.Controls.Add(this._tbCodeComment);
            this._gbCodeDetails.Controls.Add(this._nudCodeGrade);
            this._gbCodeDetails.Controls.Add(this._label3);
            this._gbCodeDetails.Controls.Add(this._label2);
            this._gbCodeDetails.Controls.Add(this._tbCodeObservation);
            this._gbCodeDetails.Controls.Add(this._label1);
            this._gbCodeDetails.Controls.Add(this._gbCodeParameters);
            this._gbCodeDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbCodeDetails.Location = new System.Drawing.Point(12, 286);
            this._gbCodeDetails.Name = "_gbCodeDetails";
            this._gbCodeDetails.Size = new System.Drawing.Size(640, 174);
            this._gbCodeDetails.TabIndex = 1;
            this._gbCodeDetails.TabStop = false;
            this._gbCodeDetails.Text = "Code Details";
            // 
            // _tbCodeReported
            // 
            this._tbCodeReported.Location = new System.Drawing.Point(96, 52);
            this._tbCodeReported.MaxLength = 200;
            this._tbCodeReported.Multiline = true;
            this._tbCodeReported.Name = "_tbCodeReported";
            this._tbCodeReported.Size = new System.Drawing.Size(320, 32);
            this._tbCodeReported.TabIndex = 6;
            this._tbCodeReported.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // _label6
            // 
            this._label6.Location = new System.Drawing.Point(16, 54);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(72, 23);
            this._label6.TabIndex = 5;
            this._label6.Text = "Reported As";
            // 
            // _tbCodeComment
            // 
            this._tbCodeComment.Location = new System.Drawing.Point(96, 90);
            this._tbCodeComment.Multiline = true;
            this._tbCodeComment.Name = "_tbCodeComment";
            this._tbCodeComment.Size = new System.Drawing.Size(320, 48);
            this._tbCodeComment.TabIndex = 2;
            this._tbCodeComment.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // _nudCodeGrade
            // 
            this._nudCodeGrade.Location = new System.Drawing.Point(52, 120);
            this._nudCodeGrade.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this._nudCodeGrade.Name = "_nudCodeGrade";
            this._nudCodeGrade.Size = new System.Drawing.Size(32, 20);
            this._nudCodeGrade.TabIndex = 3;
            this._nudCodeGrade.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this._nudCodeGrade.ValueChanged += new System.EventHandler(this.nudCodeGrade_ValueChanged);
            // 
            // _label3
            // 
            this._label3.Location = new System.Drawing.Point(16, 120);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(72, 23);
            this._label3.TabIndex = 4;
            this._label3.Text = "Grade";
            // 
            // _label2
            // 
            this._label2.Location = new System.Drawing.Point(16, 89);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(72, 23);
            this._label2.TabIndex = 2;
            this._label2.Text = "Comment";
            // 
            // _tbCodeObservation
            // 
            this._tbCodeObservation.Location = new System.Drawing.Point(96, 16);
            this._tbCodeObservation.MaxLength = 200;
            this._tbCodeObservation.Multiline = true;
            this._tbCodeObservation.Name = "_tbCodeObservation";
            this._tbCodeObservation.Size = new System.Drawing.Size(320, 32);
            this._tbCodeObservation.TabIndex = 1;
            this._tbCodeObservation.TextChanged += new System.EventHandler(this.tbCodeObservation_TextChanged);
            // 
            // _label1
            // 
            this._label1.Location = new System.Drawing.Point(16, 16);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(72, 23);
            this._label1.TabIndex = 0;
            this._label1.Text = "Observation";
            // 
            // _gbCodeParameters
            // 
            this._gbCodeParameters.Controls.Add(this._cBoxAppendChange);
            this._gbCodeParameters.Controls.Add(this._cboxJunc);
            this._gbCodeParameters.Controls.Add(this._cbCodeEndNode);
            this._gbCodeParameters.Controls.Add(this._cbCodeStartNode);
            this._gbCodeParameters.Controls.Add(this._cboxMm);
            this._gbCodeParameters.Controls.Add(this._cbCodeDiameter);
            this._gbCodeParameters.Controls.Add(this._cboxCodePercentage);
            this._gbCodeParameters.Controls.Add(this._cbCodeClockFromTo);
            this._gbCodeParameters.Controls.Add(this._cbCodeClockPos);
            this._gbCodeParameters.Controls.Add(this._cbCodeLoss);
            this._gbCodeParameters.Controls.Add(this._cbCodeChange);
            this._gbCodeParameters.Controls.Add(this._cboxChange);
            this._gbCodeParameters.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbCodeParameters.Location = new System.Drawing.Point(424, 8);
            this._gbCodeParameters.Name = "_gbCodeParameters";
            this._gbCodeParameters.Size = new System.Drawing.Size(216, 160);
            this._gbCodeParameters.TabIndex = 4;
            this._gbCodeParameters.TabStop = false;
            this._gbCodeParameters.Text = "Code Parameters";
            // 
            // _cBoxAppendChange
            // 
            this._cBoxAppendChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cBoxAppendChange.Location = new System.Drawing.Point(8, 109);
            this._cBoxAppendChange.Name = "_cBoxAppendChange";
            this._cBoxAppendChange.Size = new System.Drawing.Size(200, 24);
            this._cBoxAppendChange.TabIndex = 14;
            this._cBoxAppendChange.Text = "Append change to code";
            this._cBoxAppendChange.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cboxJunc
            // 
            this._cboxJunc.AutoSize = true;
            this._cboxJunc.Location = new System.Drawing.Point(154, 135);
            this._cboxJunc.Name = "_cboxJunc";
            this._cboxJunc.Size = new System.Drawing.Size(66, 17);
            this._cboxJunc.TabIndex = 13;
            this._cboxJunc.Text = "Junction";
            this._cboxJunc.UseVisualStyleBackColor = true;
            this._cboxJunc.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cbCodeEndNode
            // 
            this._cbCodeEndNode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeEndNode.Location = new System.Drawing.Point(78, 131);
            this._cbCodeEndNode.Name = "_cbCodeEndNode";
            this._cbCodeEndNode.Size = new System.Drawing.Size(80, 24);
            this._cbCodeEndNode.TabIndex = 12;
            this._cbCodeEndNode.Text = "Finish Node";
            this._cbCodeEndNode.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cbCodeStartNode
            // 
            this._cbCodeStartNode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeStartNode.Location = new System.Drawing.Point(8, 131);
            this._cbCodeStartNode.Name = "_cbCodeStartNode";
            this._cbCodeStartNode.Size = new System.Drawing.Size(80, 24);
            this._cbCodeStartNode.TabIndex = 11;
            this._cbCodeStartNode.Text = "Start Node";
            this._cbCodeStartNode.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cboxMm
            // 
            this._cboxMm.Enabled = false;
            this._cboxMm.Items.AddRange(new object[] {
            "Diameter",
            "Length",
            "Between",
            "Gap"});
            this._cboxMm.Location = new System.Drawing.Point(48, 63);
            this._cboxMm.MaxLength = 50;
            this._cboxMm.Name = "_cboxMm";
            this._cboxMm.Size = new System.Drawing.Size(160, 21);
            this._cboxMm.TabIndex = 9;
            this._cboxMm.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // _cbCodeDiameter
            // 
            this._cbCodeDiameter.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeDiameter.Location = new System.Drawing.Point(8, 63);
            this._cbCodeDiameter.Name = "_cbCodeDiameter";
            this._cbCodeDiameter.Size = new System.Drawing.Size(40, 24);
            this._cbCodeDiameter.TabIndex = 8;
            this._cbCodeDiameter.Text = "MM";
            this._cbCodeDiameter.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cboxCodePercentage
            // 
            this._cboxCodePercentage.Enabled = false;
            this._cboxCodePercentage.Items.AddRange(new object[] {
            "Cross sectional area loss",
            "Coverage",
            "Height/Diameter",
            "Intrusion",
            "Vertical Dimension",
            "Horizontal Dimension",
            "Atmosphere"});
            this._cboxCodePercentage.Location = new System.Drawing.Point(48, 15);
            this._cboxCodePercentage.MaxLength = 50;
            this._cboxCodePercentage.Name = "_cboxCodePercentage";
            this._cboxCodePercentage.Size = new System.Drawing.Size(160, 21);
            this._cboxCodePercentage.TabIndex = 7;
            this._cboxCodePercentage.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // _cbCodeClockFromTo
            // 
            this._cbCodeClockFromTo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeClockFromTo.Location = new System.Drawing.Point(120, 40);
            this._cbCodeClockFromTo.Name = "_cbCodeClockFromTo";
            this._cbCodeClockFromTo.Size = new System.Drawing.Size(80, 24);
            this._cbCodeClockFromTo.TabIndex = 6;
            this._cbCodeClockFromTo.Text = "(From - To)";
            this._cbCodeClockFromTo.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cbCodeClockPos
            // 
            this._cbCodeClockPos.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeClockPos.Location = new System.Drawing.Point(8, 39);
            this._cbCodeClockPos.Name = "_cbCodeClockPos";
            this._cbCodeClockPos.Size = new System.Drawing.Size(112, 24);
            this._cbCodeClockPos.TabIndex = 5;
            this._cbCodeClockPos.Text = "Clock Notation (At)";
            this._cbCodeClockPos.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cbCodeLoss
            // 
            this._cbCodeLoss.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeLoss.Location = new System.Drawing.Point(8, 15);
            this._cbCodeLoss.Name = "_cbCodeLoss";
            this._cbCodeLoss.Size = new System.Drawing.Size(32, 24);
            this._cbCodeLoss.TabIndex = 4;
            this._cbCodeLoss.Text = "%";
            this._cbCodeLoss.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cbCodeChange
            // 
            this._cbCodeChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeChange.Location = new System.Drawing.Point(8, 87);
            this._cbCodeChange.Name = "_cbCodeChange";
            this._cbCodeChange.Size = new System.Drawing.Size(64, 24);
            this._cbCodeChange.TabIndex = 10;
            this._cbCodeChange.Text = "Change";
            this._cbCodeChange.CheckedChanged += new System.EventHandler(this.cbParam_CheckedChanged);
            // 
            // _cboxChange
            // 
            this._cboxChange.Enabled = false;
            this._cboxChange.Items.AddRange(new object[] {
            "Material",
            "Lining",
            "Dimension",
            "Length"});
            this._cboxChange.Location = new System.Drawing.Point(72, 87);
            this._cboxChange.MaxLength = 50;
            this._cboxChange.Name = "_cboxChange";
            this._cboxChange.Size = new System.Drawing.Size(136, 21);
            this._cboxChange.TabIndex = 10;
            this._cboxChange.TextChanged += new System.EventHandler(this.tbLossComments_TextChanged);
            // 
            // _tabControl1
            // 
            this._tabControl1.Controls.Add(this._tabProfiles);
            this._tabControl1.Controls.Add(this._tabGroups);
            this._tabControl1.Controls.Add(this._tabCodes);
            this._tabControl1.Location = new System.Drawing.Point(8, 8);
            this._tabControl1.Name = "_tabControl1";
            this._tabControl1.SelectedIndex = 0;
            this._tabControl1.Size = new System.Drawing.Size(672, 489);
            this._tabControl1.TabIndex = 3;
            this._tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // _tabProfiles
            // 
            this._tabProfiles.Controls.Add(this._panel2);
            this._tabProfiles.Controls.Add(this._llActiveProfile);
            this._tabProfiles.Controls.Add(this._gbProfiles);
            this._tabProfiles.Controls.Add(this._gbProfileSettings);
            this._tabProfiles.Location = new System.Drawing.Point(4, 22);
            this._tabProfiles.Name = "_tabProfiles";
            this._tabProfiles.Size = new System.Drawing.Size(664, 463);
            this._tabProfiles.TabIndex = 0;
            this._tabProfiles.Text = "Profiles";
            // 
            // _panel2
            // 
            this._panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._panel2.Controls.Add(this._gbProfileAvailableGroups);
            this._panel2.Controls.Add(this._gbProfileMembers);
            this._panel2.Location = new System.Drawing.Point(8, 136);
            this._panel2.Name = "_panel2";
            this._panel2.Size = new System.Drawing.Size(648, 324);
            this._panel2.TabIndex = 3;
            // 
            // _gbProfileAvailableGroups
            // 
            this._gbProfileAvailableGroups.Controls.Add(this._cbProfileSubscribeMember);
            this._gbProfileAvailableGroups.Controls.Add(this._lvProfileGroupsAvailable);
            this._gbProfileAvailableGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbProfileAvailableGroups.Location = new System.Drawing.Point(8, 165);
            this._gbProfileAvailableGroups.Name = "_gbProfileAvailableGroups";
            this._gbProfileAvailableGroups.Size = new System.Drawing.Size(632, 152);
            this._gbProfileAvailableGroups.TabIndex = 1;
            this._gbProfileAvailableGroups.TabStop = false;
            this._gbProfileAvailableGroups.Text = "Available Groups";
            // 
            // _cbProfileSubscribeMember
            // 
            this._cbProfileSubscribeMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbProfileSubscribeMember.Location = new System.Drawing.Point(552, 16);
            this._cbProfileSubscribeMember.Name = "_cbProfileSubscribeMember";
            this._cbProfileSubscribeMember.Size = new System.Drawing.Size(75, 23);
            this._cbProfileSubscribeMember.TabIndex = 6;
            this._cbProfileSubscribeMember.Text = "&Subscribe";
            this._cbProfileSubscribeMember.Click += new System.EventHandler(this.cbProfileSubscribeMember_Click);
            // 
            // _lvProfileGroupsAvailable
            // 
            this._lvProfileGroupsAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader4,
            this._columnHeader5,
            this._columnHeader6});
            this._lvProfileGroupsAvailable.FullRowSelect = true;
            this._lvProfileGroupsAvailable.GridLines = true;
            this._lvProfileGroupsAvailable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvProfileGroupsAvailable.HideSelection = false;
            this._lvProfileGroupsAvailable.Location = new System.Drawing.Point(8, 19);
            this._lvProfileGroupsAvailable.MultiSelect = false;
            this._lvProfileGroupsAvailable.Name = "_lvProfileGroupsAvailable";
            this._lvProfileGroupsAvailable.Size = new System.Drawing.Size(536, 127);
            this._lvProfileGroupsAvailable.TabIndex = 1;
            this._lvProfileGroupsAvailable.UseCompatibleStateImageBehavior = false;
            this._lvProfileGroupsAvailable.View = System.Windows.Forms.View.Details;
            this._lvProfileGroupsAvailable.DoubleClick += new System.EventHandler(this.lvProfileGroupsAvailable_DoubleClick);
            // 
            // _columnHeader4
            // 
            this._columnHeader4.Text = "Group";
            this._columnHeader4.Width = 199;
            // 
            // _columnHeader5
            // 
            this._columnHeader5.Text = "Members";
            // 
            // _columnHeader6
            // 
            this._columnHeader6.Text = "Description";
            this._columnHeader6.Width = 254;
            // 
            // _gbProfileMembers
            // 
            this._gbProfileMembers.Controls.Add(this._cbRemoveProfileMember);
            this._gbProfileMembers.Controls.Add(this._lvProfileMembers);
            this._gbProfileMembers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbProfileMembers.Location = new System.Drawing.Point(8, 8);
            this._gbProfileMembers.Name = "_gbProfileMembers";
            this._gbProfileMembers.Size = new System.Drawing.Size(632, 151);
            this._gbProfileMembers.TabIndex = 0;
            this._gbProfileMembers.TabStop = false;
            this._gbProfileMembers.Text = "Members (Groups)";
            // 
            // _cbRemoveProfileMember
            // 
            this._cbRemoveProfileMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbRemoveProfileMember.Location = new System.Drawing.Point(552, 122);
            this._cbRemoveProfileMember.Name = "_cbRemoveProfileMember";
            this._cbRemoveProfileMember.Size = new System.Drawing.Size(75, 23);
            this._cbRemoveProfileMember.TabIndex = 5;
            this._cbRemoveProfileMember.Text = "&Remove";
            this._cbRemoveProfileMember.Click += new System.EventHandler(this.cbRemoveProfileMember_Click);
            // 
            // _lvProfileMembers
            // 
            this._lvProfileMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader1,
            this._columnHeader2,
            this._columnHeader3});
            this._lvProfileMembers.FullRowSelect = true;
            this._lvProfileMembers.GridLines = true;
            this._lvProfileMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvProfileMembers.HideSelection = false;
            this._lvProfileMembers.Location = new System.Drawing.Point(8, 16);
            this._lvProfileMembers.MultiSelect = false;
            this._lvProfileMembers.Name = "_lvProfileMembers";
            this._lvProfileMembers.Size = new System.Drawing.Size(536, 129);
            this._lvProfileMembers.TabIndex = 0;
            this._lvProfileMembers.UseCompatibleStateImageBehavior = false;
            this._lvProfileMembers.View = System.Windows.Forms.View.Details;
            this._lvProfileMembers.DoubleClick += new System.EventHandler(this.lvProfileMembers_DoubleClick);
            // 
            // _columnHeader1
            // 
            this._columnHeader1.Text = "Group";
            this._columnHeader1.Width = 198;
            // 
            // _columnHeader2
            // 
            this._columnHeader2.Text = "Members";
            // 
            // _columnHeader3
            // 
            this._columnHeader3.Text = "Description";
            this._columnHeader3.Width = 254;
            // 
            // _llActiveProfile
            // 
            this._llActiveProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._llActiveProfile.Location = new System.Drawing.Point(352, 16);
            this._llActiveProfile.Name = "_llActiveProfile";
            this._llActiveProfile.Size = new System.Drawing.Size(296, 16);
            this._llActiveProfile.TabIndex = 1;
            this._llActiveProfile.TabStop = true;
            this._llActiveProfile.Text = "Active Profile : ";
            this._llActiveProfile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llActiveProfile_LinkClicked);
            // 
            // _gbProfiles
            // 
            this._gbProfiles.Controls.Add(this._cbCopyProfile);
            this._gbProfiles.Controls.Add(this._cbImportProfile);
            this._gbProfiles.Controls.Add(this._cbDeleteProfile);
            this._gbProfiles.Controls.Add(this._cbNewProfile);
            this._gbProfiles.Controls.Add(this._lbProfiles);
            this._gbProfiles.Controls.Add(this._cbActivateProfile);
            this._gbProfiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbProfiles.Location = new System.Drawing.Point(8, 8);
            this._gbProfiles.Name = "_gbProfiles";
            this._gbProfiles.Size = new System.Drawing.Size(336, 120);
            this._gbProfiles.TabIndex = 0;
            this._gbProfiles.TabStop = false;
            this._gbProfiles.Text = "Profiles";
            // 
            // _cbCopyProfile
            // 
            this._cbCopyProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCopyProfile.Location = new System.Drawing.Point(168, 88);
            this._cbCopyProfile.Name = "_cbCopyProfile";
            this._cbCopyProfile.Size = new System.Drawing.Size(75, 23);
            this._cbCopyProfile.TabIndex = 5;
            this._cbCopyProfile.Text = "&Copy";
            this._cbCopyProfile.Click += new System.EventHandler(this.cbCopyProfile_Click);
            // 
            // _cbImportProfile
            // 
            this._cbImportProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbImportProfile.Location = new System.Drawing.Point(88, 88);
            this._cbImportProfile.Name = "_cbImportProfile";
            this._cbImportProfile.Size = new System.Drawing.Size(75, 23);
            this._cbImportProfile.TabIndex = 3;
            this._cbImportProfile.Text = "&Import";
            this._cbImportProfile.Click += new System.EventHandler(this.cbImportProfile_Click);
            // 
            // _cbDeleteProfile
            // 
            this._cbDeleteProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDeleteProfile.Location = new System.Drawing.Point(248, 56);
            this._cbDeleteProfile.Name = "_cbDeleteProfile";
            this._cbDeleteProfile.Size = new System.Drawing.Size(75, 23);
            this._cbDeleteProfile.TabIndex = 2;
            this._cbDeleteProfile.Text = "&Delete";
            this._cbDeleteProfile.Click += new System.EventHandler(this.cbDeleteProfile_Click);
            // 
            // _cbNewProfile
            // 
            this._cbNewProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbNewProfile.Location = new System.Drawing.Point(248, 24);
            this._cbNewProfile.Name = "_cbNewProfile";
            this._cbNewProfile.Size = new System.Drawing.Size(75, 23);
            this._cbNewProfile.TabIndex = 1;
            this._cbNewProfile.Text = "&New";
            this._cbNewProfile.Click += new System.EventHandler(this.cbNewProfile_Click);
            // 
            // _lbProfiles
            // 
            this._lbProfiles.Location = new System.Drawing.Point(8, 16);
            this._lbProfiles.Name = "_lbProfiles";
            this._lbProfiles.Size = new System.Drawing.Size(232, 69);
            this._lbProfiles.TabIndex = 0;
            this._lbProfiles.SelectedIndexChanged += new System.EventHandler(this.lbProfiles_SelectedIndexChanged);
            // 
            // _cbActivateProfile
            // 
            this._cbActivateProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbActivateProfile.Location = new System.Drawing.Point(8, 88);
            this._cbActivateProfile.Name = "_cbActivateProfile";
            this._cbActivateProfile.Size = new System.Drawing.Size(75, 23);
            this._cbActivateProfile.TabIndex = 4;
            this._cbActivateProfile.Text = "&Activate";
            this._cbActivateProfile.Click += new System.EventHandler(this.cbActivateProfile_Click);
            // 
            // _gbProfileSettings
            // 
            this._gbProfileSettings.Controls.Add(this._tbDescriptionProfile);
            this._gbProfileSettings.Controls.Add(this._label4);
            this._gbProfileSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbProfileSettings.Location = new System.Drawing.Point(352, 40);
            this._gbProfileSettings.Name = "_gbProfileSettings";
            this._gbProfileSettings.Size = new System.Drawing.Size(304, 88);
            this._gbProfileSettings.TabIndex = 2;
            this._gbProfileSettings.TabStop = false;
            this._gbProfileSettings.Text = "Profile Settings";
            // 
            // _tbDescriptionProfile
            // 
            this._tbDescriptionProfile.Location = new System.Drawing.Point(72, 24);
            this._tbDescriptionProfile.MaxLength = 100;
            this._tbDescriptionProfile.Multiline = true;
            this._tbDescriptionProfile.Name = "_tbDescriptionProfile";
            this._tbDescriptionProfile.Size = new System.Drawing.Size(224, 48);
            this._tbDescriptionProfile.TabIndex = 2;
            this._tbDescriptionProfile.TextChanged += new System.EventHandler(this.tbDescriptionProfile_TextChanged);
            // 
            // _label4
            // 
            this._label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label4.Location = new System.Drawing.Point(8, 24);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(64, 23);
            this._label4.TabIndex = 1;
            this._label4.Text = "Description";
            // 
            // _tabGroups
            // 
            this._tabGroups.Controls.Add(this._panel1);
            this._tabGroups.Controls.Add(this._gbGroups);
            this._tabGroups.Controls.Add(this._gbGroupSettings);
            this._tabGroups.Location = new System.Drawing.Point(4, 22);
            this._tabGroups.Name = "_tabGroups";
            this._tabGroups.Size = new System.Drawing.Size(664, 463);
            this._tabGroups.TabIndex = 1;
            this._tabGroups.Text = "Groups";
            // 
            // _panel1
            // 
            this._panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._panel1.Controls.Add(this._gbGroupAvailableCode);
            this._panel1.Controls.Add(this._gbGroupMembers);
            this._panel1.Location = new System.Drawing.Point(8, 135);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(648, 311);
            this._panel1.TabIndex = 6;
            // 
            // _gbGroupAvailableCode
            // 
            this._gbGroupAvailableCode.Controls.Add(this._cbSubscribeGroupMember);
            this._gbGroupAvailableCode.Controls.Add(this._lvCodesAvailable);
            this._gbGroupAvailableCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbGroupAvailableCode.Location = new System.Drawing.Point(8, 136);
            this._gbGroupAvailableCode.Name = "_gbGroupAvailableCode";
            this._gbGroupAvailableCode.Size = new System.Drawing.Size(632, 168);
            this._gbGroupAvailableCode.TabIndex = 1;
            this._gbGroupAvailableCode.TabStop = false;
            this._gbGroupAvailableCode.Text = "Available Codes";
            // 
            // _cbSubscribeGroupMember
            // 
            this._cbSubscribeGroupMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbSubscribeGroupMember.Location = new System.Drawing.Point(552, 16);
            this._cbSubscribeGroupMember.Name = "_cbSubscribeGroupMember";
            this._cbSubscribeGroupMember.Size = new System.Drawing.Size(75, 23);
            this._cbSubscribeGroupMember.TabIndex = 3;
            this._cbSubscribeGroupMember.Text = "&Subscribe";
            this._cbSubscribeGroupMember.Click += new System.EventHandler(this.cbSubscribeGroupMember_Click);
            // 
            // _lvCodesAvailable
            // 
            this._lvCodesAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader7,
            this._columnHeader9});
            this._lvCodesAvailable.FullRowSelect = true;
            this._lvCodesAvailable.GridLines = true;
            this._lvCodesAvailable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvCodesAvailable.HideSelection = false;
            this._lvCodesAvailable.Location = new System.Drawing.Point(8, 16);
            this._lvCodesAvailable.MultiSelect = false;
            this._lvCodesAvailable.Name = "_lvCodesAvailable";
            this._lvCodesAvailable.Size = new System.Drawing.Size(536, 146);
            this._lvCodesAvailable.TabIndex = 2;
            this._lvCodesAvailable.UseCompatibleStateImageBehavior = false;
            this._lvCodesAvailable.View = System.Windows.Forms.View.Details;
            this._lvCodesAvailable.DoubleClick += new System.EventHandler(this.lvCodesAvailable_DoubleClick);
            // 
            // _columnHeader7
            // 
            this._columnHeader7.Text = "Code";
            this._columnHeader7.Width = 49;
            // 
            // _columnHeader9
            // 
            this._columnHeader9.Text = "Description";
            this._columnHeader9.Width = 461;
            // 
            // _gbGroupMembers
            // 
            this._gbGroupMembers.Controls.Add(this._cbRemoveGroupMember);
            this._gbGroupMembers.Controls.Add(this._lvGroupMembers);
            this._gbGroupMembers.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbGroupMembers.Location = new System.Drawing.Point(8, 8);
            this._gbGroupMembers.Name = "_gbGroupMembers";
            this._gbGroupMembers.Size = new System.Drawing.Size(632, 128);
            this._gbGroupMembers.TabIndex = 0;
            this._gbGroupMembers.TabStop = false;
            this._gbGroupMembers.Text = "Members (Codes)";
            // 
            // _cbRemoveGroupMember
            // 
            this._cbRemoveGroupMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbRemoveGroupMember.Location = new System.Drawing.Point(552, 96);
            this._cbRemoveGroupMember.Name = "_cbRemoveGroupMember";
            this._cbRemoveGroupMember.Size = new System.Drawing.Size(75, 23);
            this._cbRemoveGroupMember.TabIndex = 1;
            this._cbRemoveGroupMember.Text = "&Remove";
            this._cbRemoveGroupMember.Click += new System.EventHandler(this.cbRemoveGroupMember_Click);
            // 
            // _lvGroupMembers
            // 
            this._lvGroupMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader10,
            this._columnHeader12});
            this._lvGroupMembers.FullRowSelect = true;
            this._lvGroupMembers.GridLines = true;
            this._lvGroupMembers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvGroupMembers.HideSelection = false;
            this._lvGroupMembers.Location = new System.Drawing.Point(8, 16);
            this._lvGroupMembers.MultiSelect = false;
            this._lvGroupMembers.Name = "_lvGroupMembers";
            this._lvGroupMembers.Size = new System.Drawing.Size(536, 104);
            this._lvGroupMembers.TabIndex = 0;
            this._lvGroupMembers.UseCompatibleStateImageBehavior = false;
            this._lvGroupMembers.View = System.Windows.Forms.View.Details;
            this._lvGroupMembers.DoubleClick += new System.EventHandler(this.lvGroupMembers_DoubleClick);
            // 
            // _columnHeader10
            // 
            this._columnHeader10.Text = "Code";
            this._columnHeader10.Width = 49;
            // 
            // _columnHeader12
            // 
            this._columnHeader12.Text = "Description";
            this._columnHeader12.Width = 458;
            // 
            // _gbGroups
            // 
            this._gbGroups.Controls.Add(this._lvGroups);
            this._gbGroups.Controls.Add(this._cbDeleteGroup);
            this._gbGroups.Controls.Add(this._cbNewGroup);
            this._gbGroups.Controls.Add(this._cbImportGroup);
            this._gbGroups.Controls.Add(this._cbCopyGroup);
            this._gbGroups.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbGroups.Location = new System.Drawing.Point(8, 7);
            this._gbGroups.Name = "_gbGroups";
            this._gbGroups.Size = new System.Drawing.Size(336, 120);
            this._gbGroups.TabIndex = 4;
            this._gbGroups.TabStop = false;
            this._gbGroups.Text = "Groups";
            // 
            // _lvGroups
            // 
            this._lvGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader8,
            this._columnHeader11});
            this._lvGroups.FullRowSelect = true;
            this._lvGroups.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvGroups.HideSelection = false;
            this._lvGroups.Location = new System.Drawing.Point(8, 16);
            this._lvGroups.MultiSelect = false;
            this._lvGroups.Name = "_lvGroups";
            this._lvGroups.Size = new System.Drawing.Size(320, 80);
            this._lvGroups.TabIndex = 0;
            this._lvGroups.UseCompatibleStateImageBehavior = false;
            this._lvGroups.View = System.Windows.Forms.View.Details;
            this._lvGroups.SelectedIndexChanged += new System.EventHandler(this.lvGroups_SelectedIndexChanged);
            // 
            // _columnHeader8
            // 
            this._columnHeader8.Text = "Name";
            this._columnHeader8.Width = 230;
            // 
            // _columnHeader11
            // 
            this._columnHeader11.Text = "Members";
            // 
            // _cbDeleteGroup
            // 
            this._cbDeleteGroup.Enabled = false;
            this._cbDeleteGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDeleteGroup.Location = new System.Drawing.Point(88, 96);
            this._cbDeleteGroup.Name = "_cbDeleteGroup";
            this._cbDeleteGroup.Size = new System.Drawing.Size(75, 23);
            this._cbDeleteGroup.TabIndex = 2;
            this._cbDeleteGroup.Text = "&Delete";
            this._cbDeleteGroup.Click += new System.EventHandler(this.cbDeleteGroup_Click);
            // 
            // _cbNewGroup
            // 
            this._cbNewGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbNewGroup.Location = new System.Drawing.Point(8, 96);
            this._cbNewGroup.Name = "_cbNewGroup";
            this._cbNewGroup.Size = new System.Drawing.Size(75, 23);
            this._cbNewGroup.TabIndex = 1;
            this._cbNewGroup.Text = "&New";
            this._cbNewGroup.Click += new System.EventHandler(this.cbNewGroup_Click);
            // 
            // _cbImportGroup
            // 
            this._cbImportGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbImportGroup.Location = new System.Drawing.Point(248, 96);
            this._cbImportGroup.Name = "_cbImportGroup";
            this._cbImportGroup.Size = new System.Drawing.Size(75, 23);
            this._cbImportGroup.TabIndex = 4;
            this._cbImportGroup.Text = "&Import";
            this._cbImportGroup.Click += new System.EventHandler(this.cbImportGroup_Click);
            // 
            // _cbCopyGroup
            // 
            this._cbCopyGroup.Enabled = false;
            this._cbCopyGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCopyGroup.Location = new System.Drawing.Point(168, 96);
            this._cbCopyGroup.Name = "_cbCopyGroup";
            this._cbCopyGroup.Size = new System.Drawing.Size(75, 23);
            this._cbCopyGroup.TabIndex = 3;
            this._cbCopyGroup.Text = "&Copy";
            this._cbCopyGroup.Click += new System.EventHandler(this.cbCopyGroup_Click);
            // 
            // _gbGroupSettings
            // 
            this._gbGroupSettings.Controls.Add(this._tbGroupDescription);
            this._gbGroupSettings.Controls.Add(this._label5);
            this._gbGroupSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbGroupSettings.Location = new System.Drawing.Point(352, 8);
            this._gbGroupSettings.Name = "_gbGroupSettings";
            this._gbGroupSettings.Size = new System.Drawing.Size(304, 80);
            this._gbGroupSettings.TabIndex = 5;
            this._gbGroupSettings.TabStop = false;
            this._gbGroupSettings.Text = "Group Settings";
            // 
            // _tbGroupDescription
            // 
            this._tbGroupDescription.Location = new System.Drawing.Point(72, 16);
            this._tbGroupDescription.MaxLength = 100;
            this._tbGroupDescription.Multiline = true;
            this._tbGroupDescription.Name = "_tbGroupDescription";
            this._tbGroupDescription.Size = new System.Drawing.Size(224, 48);
            this._tbGroupDescription.TabIndex = 2;
            this._tbGroupDescription.TextChanged += new System.EventHandler(this.tbGroupDescription_TextChanged);
            // 
            // _label5
            // 
            this._label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label5.Location = new System.Drawing.Point(8, 24);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(64, 23);
            this._label5.TabIndex = 1;
            this._label5.Text = "Description";
            // 
            // _tabCodes
            // 
            this._tabCodes.Controls.Add(this._cbEditVolitile);
            this._tabCodes.Controls.Add(this._gbCodes);
            this._tabCodes.Controls.Add(this._gbCodeDetails);
            this._tabCodes.Location = new System.Drawing.Point(4, 22);
            this._tabCodes.Name = "_tabCodes";
            this._tabCodes.Size = new System.Drawing.Size(664, 463);
            this._tabCodes.TabIndex = 2;
            this._tabCodes.Text = "Codes";
            // 
            // _cbEditVolitile
            // 
            this._cbEditVolitile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbEditVolitile.Location = new System.Drawing.Point(556, 279);
            this._cbEditVolitile.Name = "_cbEditVolitile";
            this._cbEditVolitile.Size = new System.Drawing.Size(64, 16);
            this._cbEditVolitile.TabIndex = 6;
            this._cbEditVolitile.TabStop = false;
            this._cbEditVolitile.Text = "&Edit";
            this._cbEditVolitile.Visible = false;
            this._cbEditVolitile.Click += new System.EventHandler(this.cbEditVolitile_Click);
            // 
            // _gbCodes
            // 
            this._gbCodes.Controls.Add(this._cbCodeCopy);
            this._gbCodes.Controls.Add(this._cbCodeImport);
            this._gbCodes.Controls.Add(this._cbCodeDelete);
            this._gbCodes.Controls.Add(this._cbCodeNew);
            this._gbCodes.Controls.Add(this._lvCodes);
            this._gbCodes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._gbCodes.Location = new System.Drawing.Point(8, 8);
            this._gbCodes.Name = "_gbCodes";
            this._gbCodes.Size = new System.Drawing.Size(647, 272);
            this._gbCodes.TabIndex = 2;
            this._gbCodes.TabStop = false;
            this._gbCodes.Text = "Codes";
            // 
            // _cbCodeCopy
            // 
            this._cbCodeCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeCopy.Location = new System.Drawing.Point(184, 242);
            this._cbCodeCopy.Name = "_cbCodeCopy";
            this._cbCodeCopy.Size = new System.Drawing.Size(75, 23);
            this._cbCodeCopy.TabIndex = 3;
            this._cbCodeCopy.Text = "&Copy";
            this._cbCodeCopy.Click += new System.EventHandler(this.cbCodeCopy_Click);
            // 
            // _cbCodeImport
            // 
            this._cbCodeImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeImport.Location = new System.Drawing.Point(272, 242);
            this._cbCodeImport.Name = "_cbCodeImport";
            this._cbCodeImport.Size = new System.Drawing.Size(75, 23);
            this._cbCodeImport.TabIndex = 4;
            this._cbCodeImport.Text = "&Import";
            this._cbCodeImport.Click += new System.EventHandler(this.cbCodeImport_Click);
            // 
            // _cbCodeDelete
            // 
            this._cbCodeDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeDelete.Location = new System.Drawing.Point(96, 242);
            this._cbCodeDelete.Name = "_cbCodeDelete";
            this._cbCodeDelete.Size = new System.Drawing.Size(75, 23);
            this._cbCodeDelete.TabIndex = 2;
            this._cbCodeDelete.Text = "&Delete";
            this._cbCodeDelete.Click += new System.EventHandler(this.cbCodeDelete_Click);
            // 
            // _cbCodeNew
            // 
            this._cbCodeNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCodeNew.Location = new System.Drawing.Point(8, 242);
            this._cbCodeNew.Name = "_cbCodeNew";
            this._cbCodeNew.Size = new System.Drawing.Size(75, 23);
            this._cbCodeNew.TabIndex = 1;
            this._cbCodeNew.Text = "&New";
            this._cbCodeNew.Click += new System.EventHandler(this.cbCodeNew_Click);
            // 
            // _lvCodes
            // 
            this._lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader13,
            this._columnHeader18,
            this._columnHeader14,
            this._columnHeader15,
            this._columnHeader16,
            this._columnHeader17});
            this._lvCodes.FullRowSelect = true;
            this._lvCodes.GridLines = true;
            this._lvCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvCodes.HideSelection = false;
            this._lvCodes.Location = new System.Drawing.Point(8, 16);
            this._lvCodes.MultiSelect = false;
            this._lvCodes.Name = "_lvCodes";
            this._lvCodes.Size = new System.Drawing.Size(624, 220);
            this._lvCodes.TabIndex = 0;
            this._lvCodes.UseCompatibleStateImageBehavior = false;
            this._lvCodes.View = System.Windows.Forms.View.Details;
            this._lvCodes.SelectedIndexChanged += new System.EventHandler(this.lvCodes_SelectedIndexChanged);
            // 
            // _columnHeader13
            // 
            this._columnHeader13.Text = "Code";
            this._columnHeader13.Width = 55;
            // 
            // _columnHeader18
            // 
            this._columnHeader18.Text = "Description";
            this._columnHeader18.Width = 287;
            // 
            // _columnHeader14
            // 
            this._columnHeader14.Text = "System";
            this._columnHeader14.Width = 56;
            // 
            // _columnHeader15
            // 
            this._columnHeader15.Text = "References";
            this._columnHeader15.Width = 72;
            // 
            // _columnHeader16
            // 
            this._columnHeader16.Text = "Memberships";
            this._columnHeader16.Width = 79;
            // 
            // _columnHeader17
            // 
            this._columnHeader17.Text = "Editable";
            this._columnHeader17.Width = 52;
            // 
            // _cbOk
            // 
            this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOk.Location = new System.Drawing.Point(592, 517);
            this._cbOk.Name = "_cbOk";
            this._cbOk.Size = new System.Drawing.Size(75, 23);
            this._cbOk.TabIndex = 4;
            this._cbOk.Text = "&Ok";
            this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // _pictureBox1
            // 
            this._pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this._pictureBox1.Location = new System.Drawing.Point(8, 503);
            this._pictureBox1.Name = "_pictureBox1";
            this._pictureBox1.Size = new System.Drawing.Size(190, 50);
            this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pictureBox1.TabIndex = 6;
            this._pictureBox1.TabStop = false;
            // 
            // FrmObservationEditor
            // 
            this.AcceptButton = this._cbOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(676, 558);
            this.Controls.Add(this._pictureBox1);
            this.Controls.Add(this._tabControl1);
            this.Controls.Add(this._cbOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(696, 600);
            this.MinimumSize = new System.Drawing.Size(696, 600);
            this.Name = "FrmObservationEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Observation Editor";
            this.Load += new System.EventHandler(this.frmObservationEditor_Load);
            this._gbCodeDetails.ResumeLayout(false);
            this._gbCodeDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudCodeGrade)).EndInit();
            this._gbCodeParameters.ResumeLayout(false);
            this._gbCodeParameters.PerformLayout();
            this._tabControl1.ResumeLayout(false);
            this._tabProfiles.ResumeLayout(false);
            this._panel2.ResumeLayout(false);
            this._gbProfileAvailableGroups.ResumeLayout(false);
            this._gbProfileMembers.ResumeLayout(false);
            this._gbProfiles.ResumeLayout(false);
            this._gbProfileSettings.ResumeLayout(false);
            this._gbProfileSettings.PerformLayout();
            this._tabGroups.ResumeLayout(false);
            this._panel1.ResumeLayout(false);
            this._gbGroupAvailableCode.ResumeLayout(false);
            this._gbGroupMembers.ResumeLayout(false);
            this._gbGroups.ResumeLayout(false);
            this._gbGroupSettings.ResumeLayout(false);
            this._gbGroupSettings.PerformLayout();
            this._tabCodes.ResumeLayout(false);
            this._gbCodes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds a fresh data set and fills all three lists. Codes, groups and profiles are each
        /// shown from the same loaded copy.
        /// </summary>
        private void frmObservationEditor_Load(object sender, System.EventArgs e)
        {
            // A fresh, empty set is created and passed by ref, so the loader can fill it or
            // replace it.
            _dsObs = new DataSet();
            try
            {
                // Codes are listed first, so that the group and profile refreshes that follow can
                // count memberships against the same loaded tables.
                DataManager.GetObservationSpecifics(ref _dsObs);
                RefreshCodesList();
                RefreshGroupsList();
                RefreshProfileList();
                // LoadedObsPath is read only after a load that did not throw, so the title names
                // the file the data came from.
                this.Text = $"Observation Editor : {DataManager.LoadedObsPath}";
            }
            catch (Exception ex)
            {
                // If loading throws, the message is shown and the form stays open. Any list filled
                // before the failure stays as it is, and the rest stay empty.
                MessageBox.Show("Reading from the observation database generated errors : " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the profile list from the Profiles table and rewrites the active-profile label.
        /// It then enables or disables the profile buttons and member boxes by whether any profile
        /// remains. After a rebuild of a list that already had entries, nothing is selected, so
        /// every caller that needs a selection sets SelectedIndex afterwards.
        /// </summary>
        private void RefreshProfileList()
        {
            // Set only when the list was empty on entry, as on first load or after the last
            // profile was deleted. It decides below whether the first entry is selected.
            bool bFlag = false;
            _bCheckLock = true;
            // Clearing the items drops the selection. The lock stops the handlers that fire from
            // writing the blanked description back to a row.
            if (_lbProfiles.Items.Count > 0)
            {
                _lbProfiles.Items.Clear();
            }
            else
            {
                bFlag = true;
            }
            // Rows are listed in table order. Deleted rows stay in the collection until the
            // changes are accepted, so they have to be skipped here, and the list index therefore
            // need not match the row index.
            foreach (DataRow objRow in _dsObs.Tables["Profiles"].Rows)
            {
                if (objRow.RowState != DataRowState.Deleted)
                {
                    _lbProfiles.Items.Add(objRow["Name"].ToString());
                    // The label is rewritten only for a row marked Active. If no row is active, it
                    // keeps whatever text it had.
                    if ((bool)objRow["Active"])
                    {
                        _llActiveProfile.Text = "Active Profile : " + objRow["Name"]?.ToString();
                    }
                }
            }
            // Selects the first entry only when the list was empty beforehand, as on first load.
            // Callers that rebuild a filled list restore the selection by index themselves.
            if (bFlag && (_lbProfiles.Items.Count > 0))
            {
                _lbProfiles.SelectedIndex = 0;
            }
            _bCheckLock = false;
            // Runs after the lock is released. With no profiles, every control that acts on a
            // selected profile is disabled and the method returns early.
            if (_lbProfiles.Items.Count < 1)
            {
                _cbDeleteProfile.Enabled = false;
                _cbCopyProfile.Enabled = false;
                _gbProfileMembers.Enabled = false;
                _gbProfileAvailableGroups.Enabled = false;
                _cbActivateProfile.Enabled = false;
                return;
            }
            _cbDeleteProfile.Enabled = true;
            _cbCopyProfile.Enabled = true;
            _gbProfileMembers.Enabled = true;
            _gbProfileAvailableGroups.Enabled = true;
            _cbActivateProfile.Enabled = true;
        }

        /// <summary>
        /// Fills the two list views on the Profiles tab for the selected profile. Each group row
        /// becomes one item showing its name, its code count and its description. The item goes to
        /// Members when a ProfileMembership row pairs that group with the profile, and to Available
        /// otherwise. With no profile selected it returns at once and leaves both lists untouched.
        /// </summary>
        private void RefreshProfileMemberLists()
        {
            if (_lbProfiles.SelectedIndex <= -1)
            {
                return;
            }
            _lvProfileGroupsAvailable.Items.Clear();
            _lvProfileMembers.Items.Clear();
            string strMember = _lbProfiles.SelectedItem.ToString();
            // Splits the groups into those in the selected profile and the rest. Deleted rows are
            // skipped because reading their fields throws.
            foreach (DataRow objRow in _dsObs.Tables["Groups"].Rows)
            {
                if (objRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                String strGroup = objRow["Name"].ToString();
                // Single quotes are doubled so that names containing an apostrophe still form a
                // valid filter. DataTable.Select with only a filter returns current rows, so
                // memberships that are deleted but not yet saved are already excluded.
                if (_dsObs.Tables["ProfileMembership"].Select("GroupName = '" + objRow["Name"]?.ToString().Replace("'", "''") + "' AND ProfileName = '" + strMember.Replace("'", "''") + "'").Length > 0)
                {
                    ListViewItem objItem = new ListViewItem(strGroup);
                    objItem.SubItems.Add(_dsObs.Tables["GroupMembership"].Select("GroupName = '" + strGroup.Replace("'", "''") + "'").Length.ToString());
                    // Rows.Find works only if Name is the primary key of Groups. The row found is
                    // the same one as objRow, looked up again by its name.
                    objItem.SubItems.Add(_dsObs.Tables["Groups"].Rows.Find(strGroup)["Description"].ToString());
                    _lvProfileMembers.Items.Add(objItem);
                    continue;
                }
                ListViewItem objItem2 = new ListViewItem(strGroup);
                objItem2.SubItems.Add(_dsObs.Tables["GroupMembership"].Select("GroupName = '" + strGroup.Replace("'", "''") + "'").Length.ToString());
                objItem2.SubItems.Add(_dsObs.Tables["Groups"].Rows.Find(strGroup)["Description"].ToString());
                _lvProfileGroupsAvailable.Items.Add(objItem2);
            }
            // The members box is enabled only when it has members. The available box is enabled
            // only when something is left to subscribe.
            if (_lvProfileMembers.Items.Count >= 1)
            {
                _gbProfileMembers.Enabled = true;
                if (_lvProfileGroupsAvailable.Items.Count > 0)
                {
                    _gbProfileAvailableGroups.Enabled = true;
                }
                else
                {
                    _gbProfileAvailableGroups.Enabled = false;
                }
            }
            else
            {
                _gbProfileMembers.Enabled = false;
                if (_lvProfileGroupsAvailable.Items.Count > 0)
                {
                    _gbProfileAvailableGroups.Enabled = true;
                }
                else
                {
                    _gbProfileAvailableGroups.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the group list with each group's code count. As with profiles, the first group
        /// is selected only when the list started empty. The Delete and Copy buttons and both
        /// member boxes follow whether any group remains.
        /// </summary>
        private void RefreshGroupsList()
        {
            bool bFlag = false;
            _bCheckLock = true;
            if (_lvGroups.Items.Count > 0)
            {
                _lvGroups.Items.Clear();
            }
            else
            {
                bFlag = true;
            }
            foreach (DataRow objRow in _dsObs.Tables["Groups"].Rows)
            {
                if (objRow.RowState != DataRowState.Deleted)
                {
                    ListViewItem objItem = new ListViewItem(objRow["Name"].ToString());
                    // The count comes from a fresh Select on GroupMembership, so a removal made on
                    // this tab shows as soon as the list is rebuilt, even though the removal
                    // itself is not saved yet.
                    int iMembers = _dsObs.Tables["GroupMembership"].Select("GroupName = '" + objRow["Name"]?.ToString().Replace("'", "''") + "'").Length;
                    objItem.SubItems.Add(iMembers.ToString());
                    _lvGroups.Items.Add(objItem);
                }
            }
            // Selecting under the lock runs lvGroups_SelectedIndexChanged, which fills the member
            // lists, without writing the description back.
            if (bFlag && (_lvGroups.Items.Count > 0))
            {
                _lvGroups.Items[0].Selected = true;
            }
            _bCheckLock = false;
            if (_lvGroups.Items.Count < 1)
            {
                _cbDeleteGroup.Enabled = false;
                _cbCopyGroup.Enabled = false;
                _gbGroupMembers.Enabled = false;
                _gbGroupAvailableCode.Enabled = false;
                return;
            }
            _cbDeleteGroup.Enabled = true;
            _cbCopyGroup.Enabled = true;
            _gbGroupMembers.Enabled = true;
            _gbGroupAvailableCode.Enabled = true;
        }

        /// <summary>
        /// Fills Members (Codes) and Available Codes for the selected group. Each code that is not
        /// deleted is placed in exactly one of the two lists. The enable rule at the end matches
        /// RefreshProfileMemberLists, so a group with no members disables its members box, and a
        /// group that holds every code disables the available box.
        /// </summary>
        private void RefreshGroupMemberLists()
        {
            if (_lvGroups.SelectedItems.Count <= 0)
            {
                return;
            }
            _lvCodesAvailable.Items.Clear();
            _lvGroupMembers.Items.Clear();
            string strGroup = _lvGroups.SelectedItems[0].Text;
            // Splits the codes into members of the selected group and the rest, in the same way as
            // for profiles.
            foreach (DataRow objRow in _dsObs.Tables["Codes"].Rows)
            {
                if (objRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                String strCode = objRow["Code"].ToString();
                // Matches on both CodeName and GroupName. For example, a code that belongs only to
                // another group has no matching row here and lands in Available.
                if (_dsObs.Tables["GroupMembership"].Select("CodeName = '" + objRow["Code"]?.ToString().Replace("'", "''") + "' AND GroupName = '" + strGroup.Replace("'", "''") + "'").Length > 0)
                {
                    ListViewItem objItem = new ListViewItem(strCode);
                    objItem.SubItems.Add(_dsObs.Tables["Codes"].Rows.Find(strCode)["Observation"].ToString());
                    _lvGroupMembers.Items.Add(objItem);
                    continue;
                }
                ListViewItem objItem2 = new ListViewItem(strCode);
                objItem2.SubItems.Add(_dsObs.Tables["Codes"].Rows.Find(strCode)["Observation"].ToString());
                _lvCodesAvailable.Items.Add(objItem2);
            }
            if (_lvGroupMembers.Items.Count >= 1)
            {
                _gbGroupMembers.Enabled = true;
                if (_lvCodesAvailable.Items.Count > 0)
                {
                    _gbGroupAvailableCode.Enabled = true;
                }
                else
                {
                    _gbGroupAvailableCode.Enabled = false;
                }
            }
            else
            {
                _gbGroupMembers.Enabled = false;
                if (_lvCodesAvailable.Items.Count > 0)
                {
                    _gbGroupAvailableCode.Enabled = true;
                }
                else
                {
                    _gbGroupAvailableCode.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the codes list with six columns derived from each row. Unlike the group and
        /// profile refreshes, it leaves the Delete and Copy buttons alone, because
        /// lvCodes_SelectedIndexChanged sets them from the selection.
        /// </summary>
        private void RefreshCodesList()
        {
            bool bFlag = false;
            _bCheckLock = true;
            if (_lvCodes.Items.Count > 0)
            {
                _lvCodes.Items.Clear();
            }
            else
            {
                bFlag = true;
            }
            foreach (DataRow objRow in _dsObs.Tables["Codes"].Rows)
            {
                if (objRow.RowState != DataRowState.Deleted)
                {
                    ListViewItem objItem = new ListViewItem(objRow["Code"].ToString());
                    // Needed so that the per-subitem colours set below take effect. Otherwise the
                    // item's own style paints every column.
                    objItem.UseItemStyleForSubItems = false;
                    objItem.SubItems.Add(objRow["Observation"].ToString());
                    if ((bool)objRow["System"])
                    {
                        // System is shown as the text of the bool (True or False), in red when
                        // true and in blue when false.
                        objItem.SubItems.Add(objRow["System"].ToString(), Color.Red, _lvCodes.BackColor, _lvCodes.Font);
                    }
                    else
                    {
                        objItem.SubItems.Add(objRow["System"].ToString(), Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
                    }
                    // Refs below 1 shows as "None". Any non-zero count marks the code "Volatile"
                    // in the Editable column.
                    int iRefs = Convert.ToInt32(objRow["Refs"]);
                    if (iRefs < 1)
                    {
                        objItem.SubItems.Add("None", Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
                    }
                    else
                    {
                        objItem.SubItems.Add(iRefs.ToString());
                    }
                    // The Memberships column counts the current GroupMembership rows for this code
                    // across all groups. For example, a code in two groups shows 2.
                    int iMembers = _dsObs.Tables["GroupMembership"].Select("CodeName = '" + objRow["Code"]?.ToString().Replace("'", "''") + "'").Length;
                    objItem.SubItems.Add(iMembers.ToString());
                    // System takes precedence over Refs when the Editable text is chosen. A system
                    // code with references still shows "Locked", not "Volatile".
                    if ((bool)objRow["System"])
                    {
                        objItem.SubItems.Add("Locked", Color.Red, _lvCodes.BackColor, _lvCodes.Font);
                    }
                    else if (iRefs != 0)
                    {
                        objItem.SubItems.Add("Volatile", Color.Red, _lvCodes.BackColor, _lvCodes.Font);
                    }
                    else
                    {
                        objItem.SubItems.Add("Safe", Color.Blue, _lvCodes.BackColor, _lvCodes.Font);
                    }
                    _lvCodes.Items.Add(objItem);
                }
            }
            // The lock is still held, so loading the first code's details does not write back to
            // its row.
            if (bFlag && (_lvCodes.Items.Count > 0))
            {
                _lvCodes.Items[0].Selected = true;
            }
            _bCheckLock = false;
        }

        /// <summary>
        /// Creates an empty, editable code with a name the user supplies, then selects it so the
        /// details can be typed in. The names of all rows that are not deleted are passed to
        /// FrmGetValue together with the prompt.
        /// </summary>
        private void cbCodeNew_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Collections.ArrayList arrCodes = new ArrayList();
                foreach (DataRow objRow in _dsObs.Tables["Codes"].Rows)
                {
                    if (objRow.RowState != DataRowState.Deleted)
                    {
                        arrCodes.Add(objRow["Code"].ToString());
                    }
                }
                // Puts the dialog at a position derived from the New button.
                System.Drawing.Point objAnchor = Utils.AnchorPointFromControl(_cbCodeNew);
                FrmGetValue objForm = new FrmGetValue("Please enter a new code", "New Code", objAnchor.X, objAnchor.Y, arrCodes, true);
                objForm.ShowDialog();
                if (objForm.DialogResult == DialogResult.OK)
                {
                    // Every field other than the code starts empty, false or zero. For example,
                    // Clock 0 loads as neither clock box ticked and Refs 0 lists the code as
                    // "Safe", so its details open enabled.
                    string strCode = objForm.StrVal;
                    bool bSys = false;
                    string strObs = "";
                    int iGrade = 0;
                    string strComment = "";
                    bool bLoss = false;
                    int iClock = 0;
                    int iRefs = 0;
                    bool bDiameter = false;
                    string strLossText = "";
                    string strDiameterText = "";
                    bool bChange = false;
                    string strChangeText = "";

                    bool bStartNode = false;
                    bool bEndNode = false;
                    string strReportAsText = "";
                    bool bJunc = false;
                    bool bAppend = false;

                    // The values must follow the column order of the Codes table. That order is
                    // Code, System, Observation, Grade, Comments, Loss, Clock, Refs, Diameter,
                    // LossText, DiameterText, Change, ChangeText, StartNode, EndNode, ReportAs,
                    // Junction, AppendChangeToCode.
                    object[] arrNew = { strCode, bSys, strObs, iGrade, strComment, bLoss, iClock, iRefs, bDiameter, strLossText, strDiameterText, bChange, strChangeText, bStartNode, bEndNode, strReportAsText, bJunc, bAppend };
                    _dsObs.Tables["Codes"].BeginLoadData();
                    // With fAcceptChanges false the row stays Added, so HasChanges is true and
                    // cbOk_Click writes it. BeginLoadData suspends notifications, index upkeep and
                    // constraints until EndLoadData.
                    _dsObs.Tables["Codes"].LoadDataRow(arrNew, false);
                    _dsObs.Tables["Codes"].EndLoadData();
                    RefreshCodesList();
                    // Finds the new item by its text, because RefreshCodesList may place it
                    // anywhere. Selecting it runs lvCodes_SelectedIndexChanged, which loads the
                    // blank details before focus moves to Observation.
                    foreach (ListViewItem objItemRow in _lvCodes.Items)
                    {
                        if (objItemRow.Text == objForm.StrVal)
                        {
                            objItemRow.Selected = true;
                            _lvCodes.EnsureVisible(objItemRow.Index);
                            _tbCodeObservation.Focus();
                            break;
                        }
                    }
                }
                // Runs whether or not the dialog returned OK. When an exception is thrown earlier,
                // this line is skipped and the catch shows the message.
                objForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported : " + ex.Message);
            }
        }

        /// <summary>
        /// Writes only when something changed. The form closes even if the save fails, after the
        /// message is shown.
        /// </summary>
        private void cbOk_Click(object sender, System.EventArgs e)
        {
            // HasChanges covers all five tables. Edits made on any tab since the last save or
            // AcceptChanges are therefore written together here.
            if (_dsObs.HasChanges())
            {
                try
                {
                    DataManager.UpdateObservationSpecifics(_dsObs);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Changes may not have been saved : " + ex.Message);
                }
            }
            this.Close();
        }

        /// <summary>
        /// Loads the selected code into the detail controls while the lock is set, so none of the
        /// change handlers write back during the load. It then decides from the Editable column
        /// whether the details may be edited. When nothing is selected, the details, Delete and
        /// Copy are all disabled.
        /// </summary>
        private void lvCodes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if ((_lvCodes.Items.Count > 0) && (_lvCodes.SelectedItems.Count > 0))
            {
                // Looks the code up by value rather than by list position, so the list and the row
                // table need not be in the same order.
                DataRow[] arrRows = _dsObs.Tables["Codes"].Select("Code = '" + _lvCodes.SelectedItems[0].Text.Replace("'", "''") + "'");
                _bCheckLock = true;
                // Each row value is cast straight to bool, int or string. A DBNull in any of these
                // columns, except AppendChangeToCode, throws here.
                _tbCodeObservation.Text = arrRows[0]["Observation"].ToString();
                _tbCodeComment.Text = arrRows[0]["Comments"].ToString();
                _cbCodeLoss.Checked = (bool)arrRows[0]["Loss"];
                _cboxCodePercentage.Enabled = _cbCodeLoss.Checked;
                // Grade must lie within the spinner's range of 0 to 5, or this assignment throws.
                _nudCodeGrade.Value = (int)arrRows[0]["Grade"];
                _cbCodeDiameter.Checked = (bool)arrRows[0]["Diameter"];
                if (_cbCodeDiameter.Checked)
                {
                    _cboxMm.Enabled = true;
                }
                else
                {
                    _cboxMm.Enabled = false;
                }
                _cbCodeChange.Checked = (bool)arrRows[0]["Change"];
                _cboxChange.Enabled = _cbCodeChange.Checked;
                _cboxJunc.Checked = (bool)arrRows[0]["Junction"];
                // A DBNull in AppendChangeToCode shows as unticked.
                _cBoxAppendChange.Checked = (arrRows[0]["AppendChangeToCode"] != System.DBNull.Value) && (bool)arrRows[0]["AppendChangeToCode"];
                // Unlike the MM and Change boxes below, the stored LossText is appended to the
                // items without checking whether it is already there. FindStringExact then selects
                // the first exact match, which may be a built-in item.
                _cboxCodePercentage.Items.Add(arrRows[0]["LossText"].ToString());
                _cboxCodePercentage.SelectedIndex = _cboxCodePercentage.FindStringExact(arrRows[0]["LossText"].ToString());
                // A stored DiameterText that is not in the list is added first and then selected,
                // so free text typed earlier still shows. For example, "Width" is appended as a
                // fifth item and then selected.
                if (_cboxMm.FindStringExact(arrRows[0]["DiameterText"].ToString()) != -1)
                {
                    _cboxMm.SelectedIndex = _cboxMm.FindStringExact(arrRows[0]["DiameterText"].ToString());
                }
                else
                {
                    _cboxMm.Items.Add(arrRows[0]["DiameterText"].ToString());
                    _cboxMm.SelectedIndex = _cboxMm.FindStringExact(arrRows[0]["DiameterText"].ToString());
                }
                if (_cboxChange.FindStringExact(arrRows[0]["ChangeText"].ToString()) != -1)
                {
                    _cboxChange.SelectedIndex = _cboxChange.FindStringExact(arrRows[0]["ChangeText"].ToString());
                }
                else
                {
                    _cboxChange.Items.Add(arrRows[0]["ChangeText"].ToString());
                    _cboxChange.SelectedIndex = _cboxChange.FindStringExact(arrRows[0]["ChangeText"].ToString());
                }
                _cbCodeStartNode.Checked = (bool)arrRows[0]["StartNode"];
                _cbCodeEndNode.Checked = (bool)arrRows[0]["EndNode"];
                // ReportAs is cast directly to string, so unlike AppendChangeToCode it must not be
                // DBNull.
                _tbCodeReported.Text = (string)arrRows[0]["ReportAs"];
                // Clock is stored as the sum of two flags: At = 1 and From-To = 2. So 0 is neither
                // and 3 is both. Any value above 3 also shows as both.
                if ((int)arrRows[0]["Clock"] == 0)
                {
                    _cbCodeClockFromTo.Checked = false;
                    _cbCodeClockPos.Checked = false;
                }
                else if ((int)arrRows[0]["Clock"] == 1)
                {
                    _cbCodeClockFromTo.Checked = false;
                    _cbCodeClockPos.Checked = true;
                }
                else if ((int)arrRows[0]["Clock"] == 2)
                {
                    _cbCodeClockFromTo.Checked = true;
                    _cbCodeClockPos.Checked = false;
                }
                else
                {
                    _cbCodeClockFromTo.Checked = true;
                    _cbCodeClockPos.Checked = true;
                }
                // These corrections run while the lock is still held. They change only the check
                // boxes and leave the stored row as it is, so the two can differ until the user
                // next changes a parameter.
                if (_cbCodeStartNode.Checked || _cbCodeEndNode.Checked)
                {
                    _cbCodeClockFromTo.Checked = false;
                    _cbCodeClockPos.Checked = false;
                    _cbCodeDiameter.Checked = false;
                    _cboxCodePercentage.Enabled = false;
                    _cbCodeLoss.Checked = false;
                    _cboxMm.Enabled = false;
                    _cbCodeChange.Checked = false;
                    _cboxChange.Enabled = false;
                }
                else if (_cbCodeChange.Checked)
                {
                    _cbCodeLoss.Checked = false;
                    _cbCodeClockFromTo.Checked = false;
                    _cbCodeClockPos.Checked = false;
                    _cbCodeDiameter.Checked = false;
                    _cbCodeEndNode.Checked = false;
                    _cbCodeStartNode.Checked = false;
                    _cboxCodePercentage.Enabled = false;
                    _cboxMm.Enabled = false;
                }
                else
                {
                    _cbCodeEndNode.Checked = false;
                    _cbCodeStartNode.Checked = false;
                    _cbCodeChange.Checked = false;
                    _cboxChange.Enabled = false;
                }
                _bCheckLock = false;
                // The text of column 5 (Editable) is the rule here. "Locked" comes from System,
                // "Volatile" from Refs != 0 and "Safe" from neither. Both Locked and Volatile
                // codes open read-only with the Edit button shown.
                if (_lvCodes.SelectedItems[0].SubItems[5].Text == "Locked")
                {
                    _gbCodeDetails.Enabled = false;
                    _cbCodeDelete.Enabled = false;
                    _cbEditVolitile.Visible = true;
                }
                else if (_lvCodes.SelectedItems[0].SubItems[5].Text == "Volatile")
                {
                    _gbCodeDetails.Enabled = false;
                    _cbCodeDelete.Enabled = false;
                    _cbEditVolitile.Visible = true;
                }
                else
                {
                    _gbCodeDetails.Enabled = true;
                    _cbCodeDelete.Enabled = true;
                    _cbEditVolitile.Visible = false;
                }
                _cbCodeCopy.Enabled = true;
                return;
            }
            // Reached when the list is empty or the selection was just cleared. Clearing happens
            // as the first event when the user clicks from one item to another.
            _gbCodeDetails.Enabled = false;
            _cbCodeDelete.Enabled = false;
            _cbCodeCopy.Enabled = false;
        }

        /// <summary>
        /// Stores every parameter box and its related text into the selected code's row, then
        /// applies the rules that keep the boxes mutually exclusive. The clock, loss and diameter
        /// values are written on every call, whichever box raised the event. Ticking % or MM also
        /// picks a combo item from keywords in the observation text, and that pick is stored with
        /// the row.
        /// </summary>
        private void cbParam_CheckedChanged(object sender, System.EventArgs e)
        {
            int iClock;
            // Nothing is stored while controls are being loaded or when no code is selected.
            if (_lvCodes.SelectedItems.Count <= 0 || _bCheckLock)
            {
                return;
            }
            // Encodes the two clock boxes in the same way lvCodes_SelectedIndexChanged decodes
            // them: At = 1 and From-To = 2, so both ticked gives 3.
            if (_cbCodeClockPos.Checked && _cbCodeClockFromTo.Checked)
            {
                iClock = 3;
            }
            else if (_cbCodeClockFromTo.Checked && !_cbCodeClockPos.Checked)
            {
                iClock = 2;
            }
            else if (!_cbCodeClockFromTo.Checked && _cbCodeClockPos.Checked)
            {
                iClock = 1;
            }
            else
            {
                iClock = 0;
            }
            // Rows.Find needs the Codes table's primary key to be Code. The lookups on Groups and
            // Profiles need Name as their key in the same way.
            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Clock"] = iClock;
            // Loss is stored before the guess below, and LossText only after it, so the stored
            // text matches the combo's final selection.
            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Loss"] = _cbCodeLoss.Checked;
            if (_cbCodeLoss.Checked)
            {
                _cboxCodePercentage.Enabled = true;
                // The guess depends on keywords in the observation text. When no clause matches,
                // the percentage falls back to "Coverage" (index 1). The MM and change guesses
                // below keep their previous selection when nothing matches.
                if (_tbCodeObservation.Text.ToLower().IndexOf(" loss") > -1)
                {
                    // " loss" must have a leading space here. For example, "Deposits causing loss
                    // of area" matches and selects index 0, while "Lossy joint" falls through to
                    // Coverage.
                    _cboxCodePercentage.SelectedIndex = 0;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("height") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("diameter") > -1)
                {
                    _cboxCodePercentage.SelectedIndex = 2;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("intrusion") > -1)
                {
                    _cboxCodePercentage.SelectedIndex = 3;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("vertical") > -1)
                {
                    _cboxCodePercentage.SelectedIndex = 4;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("atmosphere") > -1 || _tbCodeObservation.Text.ToLower().IndexOf("ppm") > -1)
                {
                    _cboxCodePercentage.SelectedIndex = 6;
                }
                else
                {
                    _cboxCodePercentage.SelectedIndex = 1;
                }
            }
            else
            {
                _cboxCodePercentage.Enabled = false;
            }
            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["LossText"] = _cboxCodePercentage.Text;
            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Diameter"] = _cbCodeDiameter.Checked;
            if (_cbCodeDiameter.Checked)
            {
                _cboxMm.Enabled = true;
                // Each clause also needs "mm" somewhere in the text. For example, "Hole .. mm
                // long" has neither "length", "between", "diameter" nor "gap", so the selection
                // stays as it was.
                if (_tbCodeObservation.Text.ToLower().IndexOf("length") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("mm") > -1)
                {
                    _cboxMm.SelectedIndex = 1;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("between") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("mm") > -1)
                {
                    _cboxMm.SelectedIndex = 2;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("diameter") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("mm") > -1)
                {
                    _cboxMm.SelectedIndex = 0;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("gap") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("mm") > -1)
                {
                    _cboxMm.SelectedIndex = 3;
                }
            }
            else
            {
                _cboxMm.Enabled = false;
            }
            // Junction and AppendChangeToCode are written only when their own box is the sender. A
            // call from another box leaves those two columns as they are.
            if (sender == _cboxJunc)
            {
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Junction"] = _cboxJunc.Checked;
            }
            if (sender == _cBoxAppendChange)
            {
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["AppendChangeToCode"] = _cBoxAppendChange.Checked;
            }

            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["DiameterText"] = _cboxMm.Text;
            // Setting Checked from code raises CheckedChanged again. The lock makes those nested
            // calls return at once, and the row is written explicitly below.
            _bCheckLock = true;
            // Only a box that was just ticked clears its partner. Unticking a node box skips both
            // branches, and the two writes after the lock store the cleared state.
            if (sender == _cbCodeStartNode && _cbCodeStartNode.Checked)
            {
                _cbCodeEndNode.Checked = false;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["StartNode"] = _cbCodeStartNode.Checked;
            }
            else if (sender == _cbCodeEndNode && _cbCodeEndNode.Checked)
            {
                _cbCodeStartNode.Checked = false;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["EndNode"] = _cbCodeEndNode.Checked;
            }
            _bCheckLock = false;
            // Written after the lock is released, and again for whichever node box changed. This
            // covers the case where neither branch above ran.
            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["StartNode"] = _cbCodeStartNode.Checked;
            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["EndNode"] = _cbCodeEndNode.Checked;
            if (_cbCodeChange.Checked)
            {
                _cboxChange.Enabled = true;
                // Unlike the % guess, there is no fallback. Text without any of these words keeps
                // the Change combo's previous selection.
                if (_tbCodeObservation.Text.ToLower().IndexOf("material") > -1)
                {
                    _cboxChange.SelectedIndex = 0;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("lining") > -1)
                {
                    _cboxChange.SelectedIndex = 1;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("dimension") > -1)
                {
                    _cboxChange.SelectedIndex = 2;
                }
                else if (_tbCodeObservation.Text.ToLower().IndexOf("length") > -1)
                {
                    _cboxChange.SelectedIndex = 3;
                }
            }
            else
            {
                _cboxChange.Enabled = false;
            }
            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["ChangeText"] = _cboxChange.Text;
            // The Change flag is written here before the exclusions run. The branches below then
            // store false for Change, or for the nodes, where the rules clear them.
            _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Change"] = _cbCodeChange.Checked;
            // Enforces the exclusions shown on load. Change clears every other parameter. Start or
            // Finish Node clears clock, %, MM and Change, and keeps only one of the two nodes. Any
            // other parameter clears both nodes and Change.
            _bCheckLock = true;
            if (sender == _cbCodeChange && _cbCodeChange.Checked)
            {
                _cbCodeLoss.Checked = false;
                _cbCodeClockFromTo.Checked = false;
                _cbCodeClockPos.Checked = false;
                _cbCodeDiameter.Checked = false;
                _cbCodeEndNode.Checked = false;
                _cbCodeStartNode.Checked = false;
                _cboxCodePercentage.Enabled = false;
                _cboxMm.Enabled = false;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["StartNode"] = false;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["EndNode"] = false;
            }
            else if ((sender == _cbCodeStartNode || sender == _cbCodeEndNode) && (_cbCodeStartNode.Checked || _cbCodeEndNode.Checked))
            {
                // For example, ticking Start Node on a code that had % and clock At ticked unticks
                // those boxes and disables their combos. The nested events return at once, and
                // only Change and EndNode are written below, so the stored Loss and Clock keep
                // their earlier values until another call.
                _cbCodeClockFromTo.Checked = false;
                _cbCodeClockPos.Checked = false;
                _cbCodeDiameter.Checked = false;
                _cboxCodePercentage.Enabled = false;
                _cbCodeLoss.Checked = false;
                _cboxMm.Enabled = false;
                _cbCodeChange.Checked = false;
                _cboxChange.Enabled = false;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Change"] = false;
                if (_cbCodeStartNode.Checked)
                {
                    _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["EndNode"] = false;
                }
                else
                {
                    _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["StartNode"] = false;
                }
            }
            else
            {
                // Reached for every other parameter box, and also when Change or a node box has
                // just been unticked. For example, ticking Clock At stores Clock 1 above, then
                // clears Start, Finish and Change in both the boxes and the row.
                _cbCodeEndNode.Checked = false;
                _cbCodeStartNode.Checked = false;
                _cbCodeChange.Checked = false;
                _cboxChange.Enabled = false;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["StartNode"] = false;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["EndNode"] = false;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Change"] = false;
            }
            _bCheckLock = false;
        }

        /// <summary>
        /// Shared by several text fields and combo boxes. Whichever raised it, all five text
        /// columns are copied from the controls.
        /// </summary>
        private void tbLossComments_TextChanged(object sender, System.EventArgs e)
        {
            // Writing all five columns on every keystroke keeps the row in step with the controls,
            // even when a combo's text was changed from code under no lock, as the keyword guesses
            // do.
            if (_lvCodes.SelectedItems.Count > 0 && !_bCheckLock)
            {
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Comments"] = _tbCodeComment.Text;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["LossText"] = _cboxCodePercentage.Text;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["DiameterText"] = _cboxMm.Text;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["ChangeText"] = _cboxChange.Text;
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["ReportAs"] = _tbCodeReported.Text;
            }
        }

        /// <summary>
        /// Stores the observation text, then works out the parameter boxes and the Reported As text
        /// from keywords in it. Ticks made here raise cbParam_CheckedChanged, which applies its own
        /// guesses and exclusions. Reported As is cut from the observation at the first marker such
        /// as " to", " reference" or " at.", and the cut text is stored through
        /// tbLossComments_TextChanged.
        /// </summary>
        private void tbCodeObservation_TextChanged(object sender, System.EventArgs e)
        {
            if (_lvCodes.SelectedItems.Count > 0 && !_bCheckLock)
            {
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Observation"] = _tbCodeObservation.Text;
                // Updates the description cell in place, because a full RefreshCodesList would
                // clear the list and lose the selection.
                _lvCodes.SelectedItems[0].SubItems[1].Text = _tbCodeObservation.Text;
                bool bAct = false;
                int iReportAsPos = -1;
                // Tick boxes are set here without the lock, so each real change of Checked runs
                // cbParam_CheckedChanged, and that stores the flag in the row. Setting
                // _tbCodeReported also stores ReportAs through tbLossComments_TextChanged.
                if (_tbCodeObservation.Text.ToLower().IndexOf("change") > -1 || _tbCodeObservation.Text.ToLower().IndexOf("changes") > -1)
                {
                    // This fires cbParam_CheckedChanged with Change as sender, which unticks the
                    // other parameters. The node, %, clock and MM assignments further down then
                    // settle them again from the text.
                    _cbCodeChange.Checked = true;
                    bAct = true;
                    if (_tbCodeObservation.Text.ToLower().IndexOf("material") > -1)
                    {
                        _cboxChange.SelectedIndex = 0;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("lining") > -1)
                    {
                        _cboxChange.SelectedIndex = 1;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("dimension") > -1)
                    {
                        _cboxChange.SelectedIndex = 2;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("length") > -1)
                    {
                        _cboxChange.SelectedIndex = 3;
                    }
                    // For a change code, the reported text ends at the first " to" after "
                    // change". For example, "Material change to .." gives "Material change".
                    int iPos = _tbCodeObservation.Text.ToLower().IndexOf(" change");
                    // When " change" is not found, for example when the text starts with "Change",
                    // iPos is -1 and Math.Max starts the search at 0.
                    int iPos1 = _tbCodeObservation.Text.ToLower().IndexOf(" to", Math.Max(0, iPos));
                    if (iPos1 == -1)
                    {
                        iReportAsPos = -1;
                    }
                    else
                    {
                        iReportAsPos = iPos1;
                    }
                }
                else
                {
                    _cbCodeChange.Checked = false;
                }
                // For node codes, the reported text ends before " reference". For example, "Start
                // node reference .." gives "Start node". This overrides any position taken from a
                // change above.
                if (_tbCodeObservation.Text.ToLower().IndexOf("start node") > -1)
                {
                    _cbCodeStartNode.Checked = true;
                    bAct = true;
                    iReportAsPos = _tbCodeObservation.Text.ToLower().IndexOf(" reference") ;
                }
                else
                {
                    _cbCodeStartNode.Checked = false;
                }
                if (_tbCodeObservation.Text.ToLower().IndexOf("end node") > -1 || _tbCodeObservation.Text.ToLower().IndexOf("finish node") > -1)
                {
                    _cbCodeEndNode.Checked = true;
                    bAct = true;
                    iReportAsPos = _tbCodeObservation.Text.ToLower().IndexOf(" reference");
                }
                else
                {
                    _cbCodeEndNode.Checked = false;
                }
                // Percentage and clock guesses apply only when no change or node keyword set bAct.
                // The SelectedIndex values follow the order of the items in _cboxCodePercentage.
                if (_tbCodeObservation.Text.ToLower().IndexOf("%") > -1 && !bAct)
                {
                    // "loss" is matched here without the leading space that cbParam_CheckedChanged
                    // requires, and "horizontal" (index 5) is recognised only here. For example,
                    // "Deposits .. % cross sectional area loss" ticks % and selects index 0.
                    _cbCodeLoss.Checked = true;
                    if (_tbCodeObservation.Text.ToLower().IndexOf("loss") > -1)
                    {
                        _cboxCodePercentage.SelectedIndex = 0;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("height") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("diameter") > -1)
                    {
                        _cboxCodePercentage.SelectedIndex = 2;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("intrusion") > -1)
                    {
                        _cboxCodePercentage.SelectedIndex = 3;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("vertical") > -1)
                    {
                        _cboxCodePercentage.SelectedIndex = 4;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("horizontal") > -1)
                    {
                        _cboxCodePercentage.SelectedIndex = 5;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("atmosphere") > -1 || _tbCodeObservation.Text.ToLower().IndexOf("ppm") > -1)
                    {
                        _cboxCodePercentage.SelectedIndex = 6;
                    }
                    else
                    {
                        _cboxCodePercentage.SelectedIndex = 1;
                    }
                }
                else
                {
                    _cbCodeLoss.Checked = false;
                }
                // For example, "Crack at .. o'clock" contains "at ." and ticks Clock At. Any
                // change or node keyword (bAct) forces the box off.
                if ((_tbCodeObservation.Text.ToLower().IndexOf("at .") > -1 || _tbCodeObservation.Text.ToLower().IndexOf("at.") > -1) && !bAct)
                {
                    _cbCodeClockPos.Checked = true;
                }
                else
                {
                    _cbCodeClockPos.Checked = false;
                }
                // Both words may appear anywhere, even inside other words. For example, "Roots
                // from joint into pipe" contains "from" and the "to" of "into", so From-To is
                // ticked.
                if (_tbCodeObservation.Text.ToLower().IndexOf("from") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("to") > -1 && !bAct)
                {
                    _cbCodeClockFromTo.Checked = true;
                }
                else
                {
                    _cbCodeClockFromTo.Checked = false;
                }
                // Needs ".. mm" or ".mm". For example, "Gap .. mm" ticks MM, and "gap" with "mm"
                // then selects index 3.
                if ((_tbCodeObservation.Text.ToLower().IndexOf(".. mm") > -1 || _tbCodeObservation.Text.ToLower().IndexOf(".mm") > -1) && !bAct)
                {
                    _cbCodeDiameter.Checked = true;
                    if (_tbCodeObservation.Text.ToLower().IndexOf("length") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("mm") > -1)
                    {
                        _cboxMm.SelectedIndex = 1;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("between") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("mm") > -1)
                    {
                        _cboxMm.SelectedIndex = 2;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("diameter") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("mm") > -1)
                    {
                        _cboxMm.SelectedIndex = 0;
                    }
                    else if (_tbCodeObservation.Text.ToLower().IndexOf("gap") > -1 && _tbCodeObservation.Text.ToLower().IndexOf("mm") > -1)
                    {
                        _cboxMm.SelectedIndex = 3;
                    }
                }
                else
                {
                    _cbCodeDiameter.Checked = false;
                }
                // A change or node code with no cut point reports its whole observation. For
                // example, "Start node" with no " reference" sets Reported As to "Start node".
                if (iReportAsPos < 0 & bAct)
                {
                    _tbCodeReported.Text = _tbCodeObservation.Text;
                    return;
                }
                // A cut at position 0 is not taken here. It falls through to the marker search,
                // where 0 can only stay the minimum, so Reported As becomes empty.
                if (iReportAsPos > 0)
                {
                    _tbCodeReported.Text = _tbCodeObservation.Text.Substring(0, iReportAsPos);
                    // Looks only at the last two characters. If a comma is among them, one
                    // character is dropped from the end.
                    if (_tbCodeReported.Text.ToLower().IndexOf(",", Math.Max(0, _tbCodeReported.Text.Length - 2)) > -1)
                    {
                        _tbCodeReported.Text = _tbCodeReported.Text.Substring(0, _tbCodeReported.Text.Length - 1);
                        return;
                    }
                    return;
                }
                // Without a node or change keyword, the reported text ends at the earliest of
                // these markers, keeping any space before it. For example, "Crack at .. o'clock"
                // gives "Crack ".
                string[] strArray = new string[] { "[%", "[ .", "[.", "(%", " at.", "at .", " from .", " from.", " between", " mm", "...", " to .", " to.", " reference" };
                foreach (string strParam in strArray)
                {
                    // Keeps the earliest match among all markers. For example, "Joint displaced
                    // between .. mm" matches " between" before " mm", so Reported As becomes
                    // "Joint displaced".
                    int iPos = _tbCodeObservation.Text.ToLower().IndexOf(strParam);
                    if (iPos > -1)
                    {
                        if (iReportAsPos == -1)
                        {
                            iReportAsPos = iPos;
                        }
                        else if (iReportAsPos > iPos)
                        {
                            iReportAsPos = iPos;
                        }
                    }
                }
                // An observation with none of the markers, such as "Infiltration", is reported
                // unchanged.
                if (iReportAsPos == -1)
                {
                    _tbCodeReported.Text = _tbCodeObservation.Text;
                    return;
                }
                _tbCodeReported.Text = _tbCodeObservation.Text.Substring(0, iReportAsPos);
                if (_tbCodeReported.Text.ToLower().IndexOf(",", Math.Max(0, _tbCodeReported.Text.Length - 2)) > -1)
                {
                    _tbCodeReported.Text = _tbCodeReported.Text.Substring(0, _tbCodeReported.Text.Length - 1);
                }
            }
        }

        /// <summary>
        /// The spinner holds a decimal. Its whole value is stored as an int.
        /// </summary>
        private void nudCodeGrade_ValueChanged(object sender, System.EventArgs e)
        {
            if (_lvCodes.SelectedItems.Count > 0 && !_bCheckLock)
            {
                _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Grade"] = (int)_nudCodeGrade.Value;
            }
        }

        /// <summary>
        /// Deletes the selected code, saves the whole set, reloads it into a new DataSet and
        /// rebuilds the lists, then restores the selections by index. The reload replaces _dsObs,
        /// so every later lookup uses the saved state.
        /// </summary>
        private void cbCodeDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lvCodes.SelectedItems.Count > 0)
                {
                    // Taken before the refresh, because RefreshCodesList clears the items and with
                    // them the selection.
                    int iSelected = _lvCodes.SelectedIndices[0];
                    _dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text).Delete();
                    // Deleting writes the whole data set at once, so pending edits on other tabs
                    // are saved too. The set is then reloaded from the database.
                    DataManager.UpdateObservationSpecifics(_dsObs);
                    _dsObs = new System.Data.DataSet();
                    DataManager.GetObservationSpecifics(ref _dsObs);
                    RefreshCodesList();
                    // Moves the selection to the entry before the deleted one, or to the first
                    // entry if the top one was deleted. The list was already filled, so
                    // RefreshCodesList did not select anything.
                    iSelected--;
                    if (iSelected > -1)
                    {
                        _lvCodes.Items[iSelected].Selected = true;
                        _lvCodes.EnsureVisible(iSelected);
                    }
                    else
                    {
                        _lvCodes.Items[0].Selected = true;
                    }
                    // Group member counts are rebuilt from the reloaded data, and the group
                    // selection is restored by index.
                    if (_lvGroups.SelectedItems.Count > 0)
                    {
                        // The group index is read from the list before RefreshGroupsList rebuilds
                        // it against the reloaded set.
                        iSelected = _lvGroups.SelectedItems[0].Index;
                    }
                    else
                    {
                        iSelected = -1;
                    }
                    RefreshGroupsList();
                    if (iSelected > -1)
                    {
                        _lvGroups.Items[iSelected].Selected = true;
                        _lvGroups.EnsureVisible(iSelected);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported : " + ex.Message);
            }
        }

        /// <summary>
        /// Unlocks the details of a Locked or Volatile code for this selection. The Delete button
        /// stays disabled.
        /// </summary>
        private void cbEditVolitile_Click(object sender, System.EventArgs e)
        {
            // Only the details box is enabled. Delete stays disabled, and the next selection
            // change runs the Locked and Volatile checks again.
            _gbCodeDetails.Enabled = true;
            _cbEditVolitile.Visible = false;
            _tbCodeObservation.Focus();
        }

        /// <summary>
        /// Adds a new code that copies every field of the selected code except the key, System and
        /// Refs, then selects it. The dialog is anchored at the New button and gets the same list
        /// of existing names as a new code.
        /// </summary>
        private void cbCodeCopy_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Collections.ArrayList arrCodes = new ArrayList();
                foreach (DataRow objRow in _dsObs.Tables["Codes"].Rows)
                {
                    if (objRow.RowState != DataRowState.Deleted)
                    {
                        arrCodes.Add(objRow["Code"].ToString());
                    }
                }
                System.Drawing.Point objAnchor = Utils.AnchorPointFromControl(_cbCodeNew);
                FrmGetValue objForm = new FrmGetValue("Please enter a new code", "New Code", objAnchor.X, objAnchor.Y, arrCodes, true);
                objForm.ShowDialog();
                if (objForm.DialogResult == DialogResult.OK)
                {
                    string strCode = objForm.StrVal;
                    bool bSys = false;
                    // Each field is read by finding the selected row again through the list text.
                    // Copy is enabled only while a code is selected, so SelectedItems[0] exists
                    // here.
                    string strObs = (string)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Observation"];
                    int iGrade = (int)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Grade"];
                    string strComment = (string)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Comments"];
                    bool bLoss = (bool)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Loss"];
                    int iClock = (int)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Clock"];
                    // The copy gets a new code, System false and Refs 0, so it lists as "Safe" and
                    // can be edited. Every other field is taken from the selected code.
                    int iRefs = 0;
                    bool bDiameter = (bool)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Diameter"];
                    string strLossText = (string)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["LossText"];
                    string strDiameterText = (string)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["DiameterText"];
                    bool bChange = (bool)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Change"];
                    string strChangeText = (string)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["ChangeText"];
                    bool bStartNode = (bool)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["StartNode"];
                    bool bEndNode = (bool)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["EndNode"];
                    string strReportAsText = (string)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["ReportAs"];
                    bool bJunc = (bool)_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["Junction"];
                    // AppendChangeToCode may be DBNull, so it is read as a nullable bool and
                    // treated as false when null, matching how lvCodes_SelectedIndexChanged
                    // displays it.
                    bool bAppend = (_dsObs.Tables["Codes"].Rows.Find(_lvCodes.SelectedItems[0].Text)["AppendChangeToCode"] as bool?) ?? false;
                    object[] arrNew = { strCode, bSys, strObs, iGrade, strComment, bLoss, iClock, iRefs, bDiameter, strLossText, strDiameterText, bChange, strChangeText, bStartNode, bEndNode, strReportAsText, bJunc, bAppend };
                    _dsObs.Tables["Codes"].BeginLoadData();
                    _dsObs.Tables["Codes"].LoadDataRow(arrNew, false);
                    _dsObs.Tables["Codes"].EndLoadData();
                    RefreshCodesList();
                    foreach (ListViewItem objItemRow in _lvCodes.Items)
                    {
                        if (objItemRow.Text == objForm.StrVal)
                        {
                            objItemRow.Selected = true;
                            _lvCodes.EnsureVisible(objItemRow.Index);
                            _tbCodeObservation.Focus();
                            break;
                        }
                    }
                }
                objForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported : " + ex.Message);
            }
        }

        /// <summary>
        /// Imports codes from another observations.sdf file chosen by the user. The current set is
        /// saved and accepted first, the other file is read into dsImport, and FrmCodeImport is
        /// given both sets to merge into _dsObs. After OK, the code list is rebuilt and the group
        /// member lists are refreshed.
        /// </summary>
        private void cbCodeImport_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog objDialog = new OpenFileDialog();
            objDialog.Title = "Select Observations Database (observations.sdf)";
            objDialog.InitialDirectory = "";
            objDialog.Filter = "LorvoLia Observations Database' (observations.sdf)|observations.sdf;";
            objDialog.RestoreDirectory = true;
            try
            {
                // Nothing is saved unless a file is chosen. Cancelling the file dialog leaves the
                // set and any pending edits as they were.
                if (objDialog.ShowDialog() == DialogResult.OK)
                {
                    // Saves and commits current edits before the import form changes the set. Rows
                    // it adds stay pending until Ok is pressed.
                    DataManager.UpdateObservationSpecifics(_dsObs);
                    _dsObs.AcceptChanges();
                    System.Data.DataSet dsImport = new DataSet();
                    DataManager.GetImportObservationSpecifics(ref dsImport, objDialog.FileName);
                    FrmCodeImport objImportForm = new FrmCodeImport(ref _dsObs, dsImport);
                    objImportForm.ShowDialog();
                    if (objImportForm.DialogResult == DialogResult.OK)
                    {
                        RefreshCodesList();
                        // Selecting the first code loads its details, because the list was already
                        // filled and RefreshCodesList selected nothing.
                        _lvCodes.Items[0].Selected = true;
                        RefreshGroupMemberLists();
                    }
                    objImportForm.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Import failed with the following error : " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the selected group's description and its member lists. When the selection is
        /// cleared, both member boxes and the description box are disabled and the description is
        /// blanked.
        /// </summary>
        private void lvGroups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_lvGroups.SelectedItems.Count > 0)
            {
                DataRow[] arrRows = _dsObs.Tables["Groups"].Select("Name = '" + _lvGroups.SelectedItems[0].Text.Replace("'", "''") + "'");
                // Outside a refresh the lock is clear, so this assignment raises
                // tbGroupDescription_TextChanged, which writes the same text back to the group's
                // row.
                _tbGroupDescription.Text = arrRows[0]["Description"].ToString();
                _tbGroupDescription.Enabled = true;
                RefreshGroupMemberLists();
                return;
            }
            _gbGroupMembers.Enabled = false;
            _gbGroupAvailableCode.Enabled = false;
            _tbGroupDescription.Text = "";
            _tbGroupDescription.Enabled = false;
        }

        private void tbGroupDescription_TextChanged(object sender, System.EventArgs e)
        {
            // Writes on every keystroke into the row found by the selected group's name, and is
            // held in memory until Ok.
            if (_lvGroups.SelectedItems.Count > 0 && !_bCheckLock)
            {
                _dsObs.Tables["Groups"].Rows.Find(_lvGroups.SelectedItems[0].Text)["Description"] = _tbGroupDescription.Text;
            }
        }

        /// <summary>
        /// Creates a non-system group with an empty description, in the column order Name, System,
        /// Description, then selects it and focuses the description box. The row stays Added, so it
        /// is saved only by Ok or by a later handler that saves the whole set.
        /// </summary>
        private void cbNewGroup_Click(object sender, System.EventArgs e)
        {
            try
            {
                ArrayList arrGroups = new System.Collections.ArrayList();
                foreach (DataRow objRow in _dsObs.Tables["Groups"].Rows)
                {
                    if (objRow.RowState != DataRowState.Deleted)
                    {
                        arrGroups.Add(objRow["Name"].ToString());
                    }
                }
                System.Drawing.Point objAnchor = Utils.AnchorPointFromControl(_cbNewGroup);
                FrmGetValue objForm = new FrmGetValue("Please enter a Name", "New Group", objAnchor.X, objAnchor.Y, arrGroups, true);
                objForm.ShowDialog();
                if (objForm.DialogResult == DialogResult.OK)
                {
                    string strGroup = objForm.StrVal;
                    bool bSys = false;
                    string strDescription = "";
                    object[] arrNew = { strGroup, bSys, strDescription };
                    _dsObs.Tables["Groups"].BeginLoadData();
                    _dsObs.Tables["Groups"].LoadDataRow(arrNew, false);
                    _dsObs.Tables["Groups"].EndLoadData();
                    RefreshGroupsList();
                    foreach (ListViewItem objItemRow in _lvGroups.Items)
                    {
                        if (objItemRow.Text == objForm.StrVal)
                        {
                            objItemRow.Selected = true;
                            _lvGroups.EnsureVisible(objItemRow.Index);
                            _tbGroupDescription.Focus();
                            break;
                        }
                    }
                }
                objForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported whilst creating the Group : " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected group, saves, reloads the set and rebuilds the group list. The
        /// entry before the deleted one is selected. When the first group is deleted, no group is
        /// selected, unlike the code delete, which falls back to entry 0.
        /// </summary>
        private void cbDeleteGroup_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lvGroups.SelectedItems.Count > 0)
                {
                    int iSelected = _lvGroups.SelectedIndices[0];
                    _dsObs.Tables["Groups"].Rows.Find(_lvGroups.SelectedItems[0].Text).Delete();
                    DataManager.UpdateObservationSpecifics(_dsObs);
                    _dsObs = new System.Data.DataSet();
                    DataManager.GetObservationSpecifics(ref _dsObs);
                    RefreshGroupsList();
                    iSelected--;
                    if (iSelected > -1)
                    {
                        _lvGroups.Items[iSelected].Selected = true;
                        _lvGroups.EnsureVisible(iSelected);
                    }
                }
                // Runs even when nothing was selected. With no groups left, the description box is
                // blanked and disabled.
                if (_lvGroups.Items.Count < 1)
                {
                    _tbGroupDescription.Text = "";
                    _tbGroupDescription.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported whilst deleting the group : " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the selected group under a new name, together with its description and all its
        /// current code memberships. The new rows stay pending until the set is saved.
        /// </summary>
        private void cbCopyGroup_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Collections.ArrayList arrGroups = new ArrayList();
                foreach (DataRow objRow in _dsObs.Tables["Groups"].Rows)
                {
                    if (objRow.RowState != DataRowState.Deleted)
                    {
                        arrGroups.Add(objRow["Name"].ToString());
                    }
                }
                System.Drawing.Point objAnchor = Utils.AnchorPointFromControl(_cbCopyGroup);
                FrmGetValue objForm = new FrmGetValue("Please enter a Name", "New Group", objAnchor.X, objAnchor.Y, arrGroups, true);
                objForm.ShowDialog();
                if (objForm.DialogResult == DialogResult.OK)
                {
                    string strGroup = objForm.StrVal;
                    bool bSys = false;
                    string strDescription = (string)_dsObs.Tables["Groups"].Rows.Find(_lvGroups.SelectedItems[0].Text)["Description"];
                    // Groups rows are Name, System, Description. The copy is never a system group.
                    object[] arrNew = { strGroup, bSys, strDescription };
                    _dsObs.Tables["Groups"].BeginLoadData();
                    _dsObs.Tables["Groups"].LoadDataRow(arrNew, false);
                    _dsObs.Tables["Groups"].EndLoadData();
                    // Duplicates every code membership of the source group under the new name.
                    // Membership rows are GroupName, CodeName.
                    DataRow[] arrRows = _dsObs.Tables["GroupMembership"].Select("GroupName = '" + _lvGroups.SelectedItems[0].Text.Replace("'", "''") + "'");
                    foreach (DataRow objRow in arrRows)
                    {
                        object[] arrNewRow = { strGroup, objRow["CodeName"] };
                        _dsObs.Tables["GroupMembership"].BeginLoadData();
                        _dsObs.Tables["GroupMembership"].LoadDataRow(arrNewRow, false);
                        _dsObs.Tables["GroupMembership"].EndLoadData();
                    }
                    RefreshGroupsList();
                    foreach (ListViewItem objItemRow in _lvGroups.Items)
                    {
                        if (objItemRow.Text == objForm.StrVal)
                        {
                            objItemRow.Selected = true;
                            _lvGroups.EnsureVisible(objItemRow.Index);
                            _tbGroupDescription.Focus();
                            break;
                        }
                    }
                }
                objForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported whilst copying : " + ex.Message);
            }
        }

        /// <summary>
        /// Reads another observations.sdf into dsImport and lets FrmGroupImport merge groups into
        /// _dsObs. Unlike the code import, current edits are not saved beforehand. Instead they are
        /// saved together with the imported rows when the import form returns OK.
        /// </summary>
        private void cbImportGroup_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog objDialog = new OpenFileDialog();
            objDialog.Title = "Select Observations Database (observations.sdf)";
            objDialog.InitialDirectory = "";
            objDialog.Filter = "LorvoLia Observations Database' (observations.sdf)|observations.sdf;";
            objDialog.RestoreDirectory = true;
            try
            {
                if (objDialog.ShowDialog() == DialogResult.OK)
                {
                    System.Data.DataSet dsImport = new DataSet();
                    DataManager.GetImportObservationSpecifics(ref dsImport, objDialog.FileName);
                    FrmGroupImport objImportForm = new FrmGroupImport(ref _dsObs, dsImport);
                    objImportForm.ShowDialog();
                    if (objImportForm.DialogResult == DialogResult.OK)
                    {
                        // A group import is saved straight away. The codes list is rebuilt as
                        // well, since the import form is given the whole data set.
                        DataManager.UpdateObservationSpecifics(_dsObs);
                        _dsObs.AcceptChanges();
                        RefreshGroupsList();
                        // Items[0] is selected without checking the count, so this assumes at
                        // least one group and one code exist after the import. Otherwise the index
                        // throws and the catch reports an import failure.
                        _lvGroups.Items[0].Selected = true;
                        _lvGroups.EnsureVisible(0);
                        RefreshCodesList();
                        _lvCodes.Items[0].Selected = true;
                        _lvCodes.EnsureVisible(0);
                    }
                    objImportForm.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Import failed with the following error : " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes one membership row for the selected group and code in memory. It then rebuilds
        /// the group list so that the member count changes, and restores the group selection by its
        /// saved index.
        /// </summary>
        private void cbRemoveGroupMember_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lvGroupMembers.SelectedItems.Count > 0)
                {
                    // The row to delete is matched on both group and code name. Only the first
                    // match is deleted.
                    _dsObs.Tables["GroupMembership"].Select("GroupName = '" + _lvGroups.SelectedItems[0].Text.Replace("'", "''") + "'AND CodeName = '" + _lvGroupMembers.SelectedItems[0].Text.Replace("'", "''") + "'")[0].Delete();
                    int iSelect = _lvGroups.SelectedItems[0].Index;
                    RefreshGroupsList();
                    // The index is reused after the rebuild. This assumes the rebuilt list keeps
                    // the group at the same position, which holds because removing a membership
                    // does not add or remove groups.
                    _lvGroups.Items[iSelect].Selected = true;
                    _lvGroups.EnsureVisible(iSelect);
                    RefreshGroupMemberLists();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported : " + ex.Message);
            }
        }

        /// <summary>
        /// Pairs the selected group with the selected available code, in the column order
        /// GroupName, CodeName. The new row and any other pending edits are saved and accepted at
        /// once, then the group list and member lists are rebuilt with the selection restored.
        /// </summary>
        private void cbSubscribeGroupMember_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lvCodesAvailable.SelectedItems.Count > 0)
                {
                    object[] arrNew = { _lvGroups.SelectedItems[0].Text, _lvCodesAvailable.SelectedItems[0].Text };
                    _dsObs.Tables["GroupMembership"].BeginLoadData();
                    _dsObs.Tables["GroupMembership"].LoadDataRow(arrNew, false);
                    _dsObs.Tables["GroupMembership"].EndLoadData();
                    // Subscribing is saved to the database at once. Removing a member, by
                    // contrast, stays pending until Ok.
                    DataManager.UpdateObservationSpecifics(_dsObs);
                    _dsObs.AcceptChanges();
                    // The group selection is read only after the save, because RefreshGroupsList
                    // clears the list and the index is needed to select the group again.
                    int iSelect = _lvGroups.SelectedItems[0].Index;
                    RefreshGroupsList();
                    _lvGroups.Items[iSelect].Selected = true;
                    _lvGroups.EnsureVisible(iSelect);
                    RefreshGroupMemberLists();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported : " + ex.Message);
            }
        }

        /// <summary>
        /// A double-click on a member runs the same handler as the Remove button.
        /// </summary>
        private void lvGroupMembers_DoubleClick(object sender, System.EventArgs e)
        {
            _cbRemoveGroupMember.PerformClick();
        }

        /// <summary>
        /// A double-click on an available code runs the same handler as the Subscribe button.
        /// </summary>
        private void lvCodesAvailable_DoubleClick(object sender, System.EventArgs e)
        {
            _cbSubscribeGroupMember.PerformClick();
        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebuilds the group and profile lists on every tab switch, so counts edited on other
            // tabs are shown. Each selection is restored by its index.
            if (_lvGroups.SelectedItems.Count > 0 && !_bCheckLock)
            {
                // The list is rebuilt and the saved index is selected again. Selecting it runs
                // lvGroups_SelectedIndexChanged, and RefreshGroupMemberLists then runs once more
                // explicitly.
                int iSelect = _lvGroups.SelectedItems[0].Index;
                RefreshGroupsList();
                _lvGroups.Items[iSelect].Selected = true;
                _lvGroups.EnsureVisible(iSelect);
                RefreshGroupMemberLists();
            }
            if (_lbProfiles.SelectedIndex > -1 && !_bCheckLock)
            {
                // Restoring SelectedIndex raises lbProfiles_SelectedIndexChanged, which reloads
                // the description and member lists before they are refreshed again below.
                int iSelect = _lbProfiles.SelectedIndex;
                RefreshProfileList();
                _lbProfiles.SelectedIndex = iSelect;
                RefreshProfileMemberLists();
            }
        }

        /// <summary>
        /// Shows the selected profile's description and splits the groups into members and
        /// available groups. When the selection is cleared, both group boxes and the description
        /// box are disabled and the description is blanked.
        /// </summary>
        private void lbProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_lbProfiles.SelectedIndex > -1)
            {
                // The text of the selected item is the profile's Name key. Doubling apostrophes
                // keeps a name such as "Owner's" a valid filter value.
                DataRow[] arrRows = _dsObs.Tables["Profiles"].Select("Name = '" + _lbProfiles.SelectedItem?.ToString().Replace("'", "''") + "'");
                _tbDescriptionProfile.Text = arrRows[0]["Description"].ToString();
                _tbDescriptionProfile.Enabled = true;
                RefreshProfileMemberLists();
                return;
            }
            _gbProfileMembers.Enabled = false;
            _gbProfileAvailableGroups.Enabled = false;
            _tbDescriptionProfile.Text = "";
            _tbDescriptionProfile.Enabled = false;
        }

        private void llActiveProfile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (_lbProfiles.Items.Count > 0 && _llActiveProfile.Text.Length > 17)
            {
                // 17 is the length of "Active Profile : ". For example, "Active Profile : Main"
                // selects "Main". A label with nothing after the prefix is ignored.
                string strProfileName = _llActiveProfile.Text.Substring(17);
                // IndexOf returns -1 when the name is not in the list, and setting SelectedIndex
                // to -1 clears the selection.
                _lbProfiles.SelectedIndex = _lbProfiles.Items.IndexOf(strProfileName);
            }
        }

        /// <summary>
        /// Moves the Active flag to the selected profile, in memory only. The label and list are
        /// rebuilt afterwards from the data set.
        /// </summary>
        private void cbActivateProfile_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears every Active flag before setting the selected one, so at most one profile
                // is active.
                foreach (DataRow objRow in _dsObs.Tables["Profiles"].Rows)
                {
                    if ((bool)objRow["Active"])
                    {
                        _dsObs.Tables["Profiles"].Rows.Find(objRow["Name"].ToString())["Active"] = false;
                    }
                }
                // Uses the profile list's current selection. The Activate button is enabled only
                // while the list has entries.
                _dsObs.Tables["Profiles"].Rows.Find(_lbProfiles.SelectedItem.ToString())["Active"] = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Setting the selected profile active failed with the following error : " + ex.Message);
            }
            // Runs even after a failure, so that the label and list show what the data set holds.
            RefreshProfileList();
        }

        /// <summary>
        /// Reads another observations.sdf and lets FrmProfileImport merge profiles into _dsObs. The
        /// result and any pending edits are saved together when the import form returns OK.
        /// </summary>
        private void cbImportProfile_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog objDialog = new OpenFileDialog();
            objDialog.Title = "Select Observations Database (observations.sdf)";
            objDialog.InitialDirectory = "";
            objDialog.Filter = "LorvoLia Observations Database' (observations.sdf)|observations.sdf;";
            objDialog.RestoreDirectory = true;
            try
            {
                if (objDialog.ShowDialog() == DialogResult.OK)
                {
                    System.Data.DataSet dsImport = new DataSet();
                    DataManager.GetImportObservationSpecifics(ref dsImport, objDialog.FileName);
                    FrmProfileImport objImportForm = new FrmProfileImport(ref _dsObs, dsImport);
                    objImportForm.ShowDialog();
                    if (objImportForm.DialogResult == DialogResult.OK)
                    {
                        // A profile import is saved straight away, then all three lists are
                        // rebuilt and their first entries selected.
                        DataManager.UpdateObservationSpecifics(_dsObs);
                        _dsObs.AcceptChanges();
                        RefreshProfileList();
                        // All three lists are rebuilt from the merged set. Each one has its first
                        // entry selected by index, which assumes each list has at least one entry.
                        _lbProfiles.SelectedIndex = 0;
                        RefreshGroupsList();
                        _lvGroups.Items[0].Selected = true;
                        _lvGroups.EnsureVisible(0);
                        RefreshCodesList();
                        _lvCodes.Items[0].Selected = true;
                        _lvCodes.EnsureVisible(0);
                    }
                    objImportForm.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Import failed with the following error : " + ex.Message);
            }
        }

        /// <summary>
        /// Copies the selected profile under a new name, together with its description and group
        /// memberships, as an inactive, non-system profile. The rows stay pending until the set is
        /// saved. The copy is then selected by name.
        /// </summary>
        private void cbCopyProfile_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Collections.ArrayList arrProfiles = new ArrayList();
                foreach (DataRow objRow in _dsObs.Tables["Profiles"].Rows)
                {
                    if (objRow.RowState != DataRowState.Deleted)
                    {
                        arrProfiles.Add(objRow["Name"].ToString());
                    }
                }
                System.Drawing.Point objAnchor = Utils.AnchorPointFromControl(_cbCopyProfile);
                FrmGetValue objForm = new FrmGetValue("Please enter a Name", "New Profile", objAnchor.X, objAnchor.Y, arrProfiles, true);
                objForm.ShowDialog();
                if (objForm.DialogResult == DialogResult.OK)
                {
                    string strProfile = objForm.StrVal;
                    bool bSys = false;
                    // A copied profile always starts inactive. Its group memberships are
                    // duplicated below in the order ProfileName, GroupName.
                    bool bProActive = false;
                    string strDescription = (string)_dsObs.Tables["Profiles"].Rows.Find(_lbProfiles.SelectedItem.ToString())["Description"];
                    object[] arrNew = { strProfile, bSys, bProActive, strDescription };
                    _dsObs.Tables["Profiles"].BeginLoadData();
                    _dsObs.Tables["Profiles"].LoadDataRow(arrNew, false);
                    _dsObs.Tables["Profiles"].EndLoadData();
                    // Selected after the new profile row is added, but filtered on the source name
                    // from the list selection, which is still unchanged at this point.
                    DataRow[] arrRows = _dsObs.Tables["ProfileMembership"].Select("ProfileName = '" + _lbProfiles.SelectedItem?.ToString().Replace("'", "''") + "'");
                    foreach (DataRow objRow in arrRows)
                    {
                        object[] arrNewRow = { strProfile, objRow["GroupName"] };
                        _dsObs.Tables["ProfileMembership"].BeginLoadData();
                        _dsObs.Tables["ProfileMembership"].LoadDataRow(arrNewRow, false);
                        _dsObs.Tables["ProfileMembership"].EndLoadData();
                    }
                    RefreshProfileList();
                    _lbProfiles.SelectedIndex = _lbProfiles.Items.IndexOf(strProfile);
                }
                objForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported whilst copying : " + ex.Message);
            }
        }

        /// <summary>
        /// Adds a profile with an empty description. It becomes active only when no other profile
        /// exists, and it is then selected by name so the description can be typed. iCnt counts
        /// only rows that are not deleted.
        /// </summary>
        private void cbNewProfile_Click(object sender, System.EventArgs e)
        {
            try
            {
                int iCnt = 0;
                System.Collections.ArrayList arrProfiles = new ArrayList();
                foreach (DataRow objRow in _dsObs.Tables["Profiles"].Rows)
                {
                    if (objRow.RowState != DataRowState.Deleted)
                    {
                        arrProfiles.Add(objRow["Name"].ToString());
                        iCnt++;
                    }
                }
                System.Drawing.Point objAnchor = Utils.AnchorPointFromControl(_cbNewProfile);
                FrmGetValue objForm = new FrmGetValue("Please enter a Name", "New Profile", objAnchor.X, objAnchor.Y, arrProfiles, true);
                objForm.ShowDialog();
                if (objForm.DialogResult == DialogResult.OK)
                {
                    string strProfile = objForm.StrVal;
                    bool bSys = false;
                    bool bProActive;
                    // The first profile created becomes active, so that one active profile exists.
                    // For example, with no profiles the new one gets Active = true.
                    if (iCnt > 0)
                    {
                        bProActive = false;
                    }
                    else
                    {
                        bProActive = true;
                    }
                    string strDescription = "";
                    object[] arrNew = { strProfile, bSys, bProActive, strDescription };
                    _dsObs.Tables["Profiles"].BeginLoadData();
                    _dsObs.Tables["Profiles"].LoadDataRow(arrNew, false);
                    _dsObs.Tables["Profiles"].EndLoadData();
                    RefreshProfileList();
                    // The list holds only strings, because RefreshProfileList adds each row's Name
                    // as text, so the loop variable can be typed as string.
                    foreach (string strItemRow in _lbProfiles.Items)
                    {
                        if (strItemRow == objForm.StrVal)
                        {
                            _lbProfiles.SelectedIndex = _lbProfiles.Items.IndexOf(strItemRow);
                            _tbDescriptionProfile.Focus();
                            break;
                        }
                    }
                }
                objForm.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported whilst creating the Profile : " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected profile, saves the set and reloads it. The entry before the deleted
        /// one is then selected. If the deleted profile was active, that entry also receives the
        /// Active flag.
        /// </summary>
        private void cbDeleteProfile_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lbProfiles.SelectedIndex > -1)
                {
                    int iSelected = _lbProfiles.SelectedIndex;
                    // Read before Delete, because the row's values can no longer be read after it
                    // is deleted.
                    bool bProActive = (bool)_dsObs.Tables["Profiles"].Rows.Find(_lbProfiles.SelectedItem.ToString())["Active"];
                    _dsObs.Tables["Profiles"].Rows.Find(_lbProfiles.SelectedItem.ToString()).Delete();
                    DataManager.UpdateObservationSpecifics(_dsObs);
                    _dsObs = new System.Data.DataSet();
                    DataManager.GetObservationSpecifics(ref _dsObs);
                    RefreshProfileList();
                    iSelected--;
                    // An active profile that is deleted hands the flag to the entry before it.
                    // Nothing becomes active when the first entry is deleted. The new flag is held
                    // in memory until Ok.
                    if (iSelected > -1)
                    {
                        if (bProActive)
                        {
                            // Uses the rebuilt list to find the name at the earlier index.
                            // RefreshProfileList then runs again so that the label names the newly
                            // active profile.
                            _dsObs.Tables["Profiles"].Rows.Find(_lbProfiles.Items[iSelected].ToString())["Active"] = true;
                            RefreshProfileList();
                        }
                        _lbProfiles.SelectedIndex = iSelected;
                    }
                }
                if (_lbProfiles.Items.Count < 1)
                {
                    _tbDescriptionProfile.Text = "";
                    _tbDescriptionProfile.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported whilst deleting the Profile : " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the first ProfileMembership row that pairs the selected profile and group. The
        /// deletion stays pending until Ok, and the list and member views are rebuilt with the
        /// profile selection restored.
        /// </summary>
        private void cbRemoveProfileMember_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lvProfileMembers.SelectedItems.Count > 0)
                {
                    _dsObs.Tables["ProfileMembership"].Select("ProfileName = '" + _lbProfiles.SelectedItem?.ToString().Replace("'", "''") + "'AND GroupName = '" + _lvProfileMembers.SelectedItems[0].Text.Replace("'", "''") + "'")[0].Delete();
                    int iSelected = _lbProfiles.SelectedIndex;
                    RefreshProfileList();
                    _lbProfiles.SelectedIndex = iSelected;
                    RefreshProfileMemberLists();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported : " + ex.Message);
            }
        }

        /// <summary>
        /// Pairs the selected profile with the selected available group, in the column order
        /// ProfileName, GroupName. It saves and accepts the whole set at once, then rebuilds the
        /// list and views with the selection restored by index.
        /// </summary>
        private void cbProfileSubscribeMember_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lvProfileGroupsAvailable.SelectedItems.Count > 0)
                {
                    object[] arrNew = { _lbProfiles.SelectedItem.ToString(), _lvProfileGroupsAvailable.SelectedItems[0].Text };
                    _dsObs.Tables["ProfileMembership"].BeginLoadData();
                    _dsObs.Tables["ProfileMembership"].LoadDataRow(arrNew, false);
                    _dsObs.Tables["ProfileMembership"].EndLoadData();
                    DataManager.UpdateObservationSpecifics(_dsObs);
                    _dsObs.AcceptChanges();
                    int iSelected = _lbProfiles.SelectedIndex;
                    RefreshProfileList();
                    _lbProfiles.SelectedIndex = iSelected;
                    RefreshProfileMemberLists();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error was reported : " + ex.Message);
            }
        }

        /// <summary>
        /// A double-click on a member group runs the same handler as the Remove button.
        /// </summary>
        private void lvProfileMembers_DoubleClick(object sender, System.EventArgs e)
        {
            _cbRemoveProfileMember.PerformClick();
        }

        /// <summary>
        /// A double-click on an available group runs the same handler as the Subscribe button.
        /// </summary>
        private void lvProfileGroupsAvailable_DoubleClick(object sender, System.EventArgs e)
        {
            _cbProfileSubscribeMember.PerformClick();
        }

        private void tbDescriptionProfile_TextChanged(object sender, System.EventArgs e)
        {
            // Stores the description on every keystroke, held in memory until Ok.
            // RefreshProfileList sets the lock, so rebuilding the list and clearing its selection
            // do not write here.
            if (_lbProfiles.SelectedIndex > -1 && !_bCheckLock)
            {
                _dsObs.Tables["Profiles"].Rows.Find(_lbProfiles.SelectedItem.ToString())["Description"] = _tbDescriptionProfile.Text;
            }
        }

        private void cBoxAppendChange_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
