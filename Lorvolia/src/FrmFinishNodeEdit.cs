/*
 * Runs a modal WinForms dialog that adds or edits one row of the shared Observations table for one
 * survey section header, including its start and end node rows. The constructor records the row
 * index and mode. The Load handler fills the code list from a separately loaded code catalogue,
 * adding one tab per group of the active profile, then either prepares a new row with the next
 * free index or loads the existing row. Position entries are kept in step between metres and
 * feet/inches, and Validate checks the required fields and the end-node ordering. Save and Next
 * New write the same columns back into the caller's DataSet, adjust code usage counts and, for
 * node rows, the header's node type, then hide the form with OK or Retry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Reflection;

namespace Lorvolia
{
	/// <summary>
	/// Edits the start or finish node of a survey section.
	/// </summary>
	public class FrmFinishNodeEdit : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set true once the user types in the comments box, and up front for existing rows, so
		/// that picking a code in the list no longer overwrites the comments with that code's
		/// default text.
		/// </summary>
		bool _commentEdited = false;
		readonly bool _bNew;
		/// <summary>
		/// True only when editing an existing start (index 0) or end (index 9999) node row; it
		/// switches the code list to node codes and turns on the end-position check.
		/// </summary>
		readonly bool _bNode;
		readonly bool _bStart = true;
		Button _cbCancel;
		Button _cbNextNew;
		Button _cbOk;
		/// <summary>
		/// Non-null marks the dialog as entering a defect change; its value is only tested for null
		/// here.
		/// </summary>
		string _changeStartCode = null;
		ColumnHeader _columnHeader1;
		ColumnHeader _columnHeader2;
		private System.ComponentModel.IContainer components;
		DataRow _dr;
		DataSet _dsMain;
		DataSet _dsObs;
		ErrorProvider _err;
		readonly bool _isContinuation;
		Label _label1;
		Label _label11;
		Label _label13;
		Label _label15;
		Label _label4;
		ListView _lvCodes;
		/// <summary>
		/// Key of the Headers row and the HeaderIndex filter used in every Observations lookup.
		/// </summary>
		readonly int _nHeaderIndex;
		readonly int _nLeft;
		/// <summary>
		/// Row index being edited; Load overwrites it for new rows with the next free index below
		/// 9999.
		/// </summary>
		public int NObservationIndex;
		readonly int _nTop;
		/// <summary>
		/// Index as passed in, kept so a continuation can copy the code of the row it was opened
		/// from.
		/// </summary>
		readonly int _originalObsIndex;
		PictureBox _pictureBox1;
		readonly Utils.ProjectDetails _prj;
		TabControl _tabMaster;
		TabPage _tabPage1;
		TextBox _tbPos;
		TextBox _tbQuickCode;
		ExtendedTextBox.ExtTextBox _tbSpecifics;
		TextBox _tbStartFeet;
		TextBox _tbStartInches;
        private ComboBox _comboDrbGrade;
        private Label _label10;
        /// <summary>
        /// Filled by RefreshCodes with the codes currently listed, and bound to the quick code box
        /// at the end of Load.
        /// </summary>
        private AutoCompleteStringCollection _autoComplete = new AutoCompleteStringCollection();
        /// <summary>
        /// Position text supplied by the caller; for new rows it fills the position box, and when
        /// empty the position is copied from the previous observation instead.
        /// </summary>
        string _sOcr = "";
        /// <summary>
        /// Code the row held before editing; cbOk_Click decrements its usage count before
        /// incrementing the new code's.
        /// </summary>
        string _sOldCode = "";
        private ExtendedTextBox.ExtTextBox _txtSummary;
        private Label label1;
        private CheckBox cboxMisconnection;
        private ToolTip _toolTip1;
        private Label lblSuggestedDRB;
        private Label label2;
        /// <summary>
        /// Reading returns the grade chosen in the combo box; assigning only sets the
        /// suggested-grade label, so an assigned value is shown to the user but not selected.
        /// </summary>
        public string DRbGrade { get => _comboDrbGrade.Text; set => lblSuggestedDRB.Text = value; }
        public bool MisconnectionPresent { get => cboxMisconnection.Checked; set => cboxMisconnection.Checked = value; }
        public string SummaryText { get => _txtSummary.Text; set => _txtSummary.Text = value; }

        /// <summary>
        /// Only stores state; the data lookups wait for Load, so SetStartPos and SetStartCode can
        /// be called between construction and showing the form.
        /// </summary>
        public FrmFinishNodeEdit(int nStartLeft, int nStartTop, ref DataSet dsMain, int nHeaderIndex, int nObsIndex, bool bNew, Utils.ProjectDetails prj, string l_SOcr, string changeStartCode = null)
		{
			InitializeComponent();
            _sOcr = l_SOcr;


            _nTop = nStartTop;
			_nLeft = nStartLeft;
			_dsMain = dsMain;
			_nHeaderIndex = nHeaderIndex;
			NObservationIndex = nObsIndex;
			_originalObsIndex = nObsIndex;
			_bNew = bNew;
			_prj = prj;
			_changeStartCode = changeStartCode;
			if (changeStartCode != null)
				_isContinuation = true;
			else
				_isContinuation = false;

			// The index decides the mode: 0 is the start node, 9999 the end node, and a negative
			// index is turned positive and edited as an ordinary observation.
			if (!bNew)
			{
				if (NObservationIndex == 0)
				{
					_bNode = true;
					_bStart = true;
				}
				else if (NObservationIndex == 9999)
				{
					_bNode = true;
					_bStart = false;
				}
				else if (NObservationIndex < 0)
					NObservationIndex = Math.Abs(NObservationIndex);
                // Existing rows keep their stored comments, so default code comments are never
                // applied to them.
                _commentEdited = true;
            }
			else
			{
                _tbPos.Text = _sOcr;
            }

			_dsObs = new DataSet();

			Enable();
		}

		/// <summary>
		/// Called again from RefreshCodes, so it turns Next New back on after any earlier
		/// disabling.
		/// </summary>
		private void Enable()
		{
            _cbOk.Enabled =  true;
			_cbNextNew.Enabled = true ;
		}

		/// <summary>
		/// The window is being used to enter a new continuation value
		/// </summary>
		protected void ContinuationSetup()
		{
			// Code choice is locked so the change keeps the code prefilled by Load; this must run
			// after RefreshCodes, whose call to Enable would otherwise re-enable Next New.
			_tbQuickCode.Enabled = false;
			_lvCodes.Enabled = false;
            _cbNextNew.Enabled = false;

            this.Text += " - Adding Defect Change";
		}


		#region Windows Form Designer generated code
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFinishNodeEdit));
			this._tabMaster = new System.Windows.Forms.TabControl();
			this._tabPage1 = new System.Windows.Forms.TabPage();
			this.cboxMisconnection = new System.Windows.Forms.CheckBox();
			this._comboDrbGrade = new System.Windows.Forms.ComboBox();
			this._label10 = new System.Windows.Forms.Label();
			this._label15 = new System.Windows.Forms.Label();
			this._tbQuickCode = new System.Windows.Forms.TextBox();
			this._txtSummary = new ExtendedTextBox.ExtTextBox();
			this._lvCodes = new System.Windows.Forms.ListView();
			this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._tbSpecifics = new ExtendedTextBox.ExtTextBox();
			this._label4 = new System.Windows.Forms.Label();
			this._label11 = new System.Windows.Forms.Label();
			this._tbPos = new System.Windows.Forms.TextBox();
			this._label13 = new System.Windows.Forms.Label();
			this._tbStartFeet = new System.Windows.Forms.TextBox();
			this._tbStartInches = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._label1 = new System.Windows.Forms.Label();
			this._cbOk = new System.Windows.Forms.Button();
			this._cbCancel = new System.Windows.Forms.Button();
			this._err = new System.Windows.Forms.ErrorProvider(this.components);
			this._pictureBox1 = new System.Windows.Forms.PictureBox();
			this._cbNextNew = new System.Windows.Forms.Button();
			this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblSuggestedDRB = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._tabMaster.SuspendLayout();
			this._tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._err)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// _tabMaster
			// 
			this._tabMaster.Controls.Add(this._tabPage1);
			this._tabMaster.Location = new System.Drawing.Point(8, 8);
			this._tabMaster.Name = "_tabMaster";
			this._tabMaster.SelectedIndex = 0;
			this._tabMaster.Size = new System.Drawing.Size(345, 464);
			this._tabMaster.TabIndex = 0;
			this._tabMaster.SelectedIndexChanged += new System.EventHandler(this.tabMaster_SelectedIndexChanged);
			// 
			// _tabPage1
			// 
			this._tabPage1.Controls.Add(this.label2);
			this._tabPage1.Controls.Add(this.lblSuggestedDRB);
			this._tabPage1.Controls.Add(this.cboxMisconnection);
			this._tabPage1.Controls.Add(this._comboDrbGrade);
			this._tabPage1.Controls.Add(this._label10);
			this._tabPage1.Controls.Add(this._label15);
			this._tabPage1.Controls.Add(this._tbQuickCode);
			this._tabPage1.Controls.Add(this._txtSummary);
			this._tabPage1.Controls.Add(this._lvCodes);
			this._tabPage1.Controls.Add(this._tbSpecifics);
			this._tabPage1.Controls.Add(this._label4);
			this._tabPage1.Controls.Add(this._label11);
			this._tabPage1.Controls.Add(this._tbPos);
			this._tabPage1.Controls.Add(this._label13);
			this._tabPage1.Controls.Add(this._tbStartFeet);
			this._tabPage1.Controls.Add(this._tbStartInches);
			this._tabPage1.Controls.Add(this.label1);
			this._tabPage1.Controls.Add(this._label1);
			this._tabPage1.Location = new System.Drawing.Point(4, 22);
			this._tabPage1.Name = "_tabPage1";
			this._tabPage1.Size = new System.Drawing.Size(337, 438);
			this._tabPage1.TabIndex = 0;
			this._tabPage1.Text = "All";
			// 
			// cboxMisconnection
			// 
			this.cboxMisconnection.AutoSize = true;
			this.cboxMisconnection.Location = new System.Drawing.Point(8, 240);
			this.cboxMisconnection.Name = "cboxMisconnection";
			this.cboxMisconnection.Size = new System.Drawing.Size(163, 17);
			this.cboxMisconnection.TabIndex = 69;
			this.cboxMisconnection.Text = "Evidence of a misconnection";
			this.cboxMisconnection.UseVisualStyleBackColor = true;
			// 
			// _comboDrbGrade
			// 
			this._comboDrbGrade.BackColor = System.Drawing.Color.LightGreen;
			this._comboDrbGrade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboDrbGrade.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this._comboDrbGrade.FormattingEnabled = true;
			this._comboDrbGrade.Items.AddRange(new object[] {
            "A",
            "B",
            "C"});
			this._comboDrbGrade.Location = new System.Drawing.Point(124, 412);
			this._comboDrbGrade.Name = "_comboDrbGrade";
			this._comboDrbGrade.Size = new System.Drawing.Size(198, 21);
			this._comboDrbGrade.TabIndex = 67;
			// 
			// _label10
			// 
			this._label10.AutoSize = true;
			this._label10.Location = new System.Drawing.Point(15, 420);
			this._label10.Name = "_label10";
			this._label10.Size = new System.Drawing.Size(103, 13);
			this._label10.TabIndex = 66;
			this._label10.Text = "DRB Grade For Line";
			// 
			// _label15
			// 
			this._label15.Location = new System.Drawing.Point(3, 107);
			this._label15.Name = "_label15";
			this._label15.Size = new System.Drawing.Size(32, 14);
			this._label15.TabIndex = 1;
			this._label15.Text = "&Code";
			this._label15.Enter += new System.EventHandler(this.label15_Enter);
			// 
			// _tbQuickCode
			// 
			this._tbQuickCode.BackColor = System.Drawing.Color.LightGreen;
			this._tbQuickCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._tbQuickCode.Location = new System.Drawing.Point(35, 104);
			this._tbQuickCode.Name = "_tbQuickCode";
			this._tbQuickCode.Size = new System.Drawing.Size(104, 20);
			this._tbQuickCode.TabIndex = 0;
			this._tbQuickCode.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
			this._tbQuickCode.TextChanged += new System.EventHandler(this.tbQuickCode_TextChanged);
			this._tbQuickCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbQuickCode_KeyDown);
			this._tbQuickCode.Leave += new System.EventHandler(this._tbQuickCode_Leave);
			this._tbQuickCode.Validating += new System.ComponentModel.CancelEventHandler(this.tbQuickCode_Validating);
			// 
			// _txtSummary
			// 
			this._txtSummary.AcceptsReturn = true;
			this._txtSummary.AcceptsTab = true;
			this._txtSummary.ChangedColour = System.Drawing.Color.Empty;
			this._txtSummary.Location = new System.Drawing.Point(6, 279);
			this._txtSummary.MaxLength = 800;
			this._txtSummary.Name = "_txtSummary";
			this._txtSummary.OriginalText = "";
			this._txtSummary.Size = new System.Drawing.Size(316, 101);
			this._txtSummary.SpellCheck = true;
			this._txtSummary.TabIndex = 4;
			this._txtSummary.TextCase = System.Windows.Forms.CharacterCasing.Normal;
			this._txtSummary.TextType = ExtendedTextBox.ExtTextBox.TextTypes.Normal;
			this._txtSummary.Wrapping = true;
			// 
			// _lvCodes
			// 
			this._lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader1,
            this._columnHeader2});
			this._lvCodes.FullRowSelect = true;
			this._lvCodes.GridLines = true;
			this._lvCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lvCodes.HideSelection = false;
			this._lvCodes.Location = new System.Drawing.Point(6, 3);
			this._lvCodes.MultiSelect = false;
			this._lvCodes.Name = "_lvCodes";
			this._lvCodes.Size = new System.Drawing.Size(316, 97);
			this._lvCodes.TabIndex = 0;
			this._lvCodes.UseCompatibleStateImageBehavior = false;
			this._lvCodes.View = System.Windows.Forms.View.Details;
			this._lvCodes.SelectedIndexChanged += new System.EventHandler(this.lvCodes_SelectedIndexChanged);
			// 
			// _columnHeader1
			// 
			this._columnHeader1.Text = "Code";
			this._columnHeader1.Width = 64;
			// 
			// _columnHeader2
			// 
			this._columnHeader2.Text = "Description";
			this._columnHeader2.Width = 232;
			// 
			// _tbSpecifics
			// 
			this._tbSpecifics.AcceptsReturn = false;
			this._tbSpecifics.AcceptsTab = false;
			this._tbSpecifics.BackColor = System.Drawing.SystemColors.Window;
			this._tbSpecifics.ChangedColour = System.Drawing.Color.Empty;
			this._tbSpecifics.Location = new System.Drawing.Point(5, 155);
			this._tbSpecifics.MaxLength = 400;
			this._tbSpecifics.Name = "_tbSpecifics";
			this._tbSpecifics.OriginalText = "";
			this._tbSpecifics.Size = new System.Drawing.Size(316, 78);
			this._tbSpecifics.SpellCheck = true;
			this._tbSpecifics.TabIndex = 3;
			this._tbSpecifics.TextCase = System.Windows.Forms.CharacterCasing.Normal;
			this._tbSpecifics.TextType = ExtendedTextBox.ExtTextBox.TextTypes.Normal;
			this._tbSpecifics.Wrapping = false;
			this._tbSpecifics.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
			this._tbSpecifics.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSpecifics_KeyPress);
			this._tbSpecifics.Validating += new System.ComponentModel.CancelEventHandler(this.tbSpecifics_Validating);
			// 
			// _label4
			// 
			this._label4.BackColor = System.Drawing.SystemColors.Control;
			this._label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label4.Location = new System.Drawing.Point(15, 142);
			this._label4.Name = "_label4";
			this._label4.Size = new System.Drawing.Size(169, 20);
			this._label4.TabIndex = 46;
			this._label4.Text = "Comments";
			// 
			// _label11
			// 
			this._label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label11.Location = new System.Drawing.Point(354, 112);
			this._label11.Name = "_label11";
			this._label11.Size = new System.Drawing.Size(8, 16);
			this._label11.TabIndex = 63;
			this._label11.Text = "\"";
			// 
			// _tbPos
			// 
			this._tbPos.BackColor = System.Drawing.Color.LightGreen;
			this._tbPos.Location = new System.Drawing.Point(221, 129);
			this._tbPos.MaxLength = 200;
			this._tbPos.Name = "_tbPos";
			this._tbPos.Size = new System.Drawing.Size(100, 20);
			this._tbPos.TabIndex = 2;
			this._tbPos.Tag = "required";
			this._tbPos.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
			this._tbPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
			this._tbPos.Leave += new System.EventHandler(this.tbMetric_TextChanged);
			// 
			// _label13
			// 
			this._label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label13.Location = new System.Drawing.Point(287, 104);
			this._label13.Name = "_label13";
			this._label13.Size = new System.Drawing.Size(8, 16);
			this._label13.TabIndex = 61;
			this._label13.Text = "\'";
			// 
			// _tbStartFeet
			// 
			this._tbStartFeet.BackColor = System.Drawing.SystemColors.Window;
			this._tbStartFeet.Location = new System.Drawing.Point(221, 105);
			this._tbStartFeet.MaxLength = 200;
			this._tbStartFeet.Name = "_tbStartFeet";
			this._tbStartFeet.Size = new System.Drawing.Size(64, 20);
			this._tbStartFeet.TabIndex = 1;
			this._tbStartFeet.TabStop = false;
			this._tbStartFeet.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
			this._tbStartFeet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbStartFeet.Leave += new System.EventHandler(this.tbImperial_TextChanged);
			// 
			// _tbStartInches
			// 
			this._tbStartInches.Location = new System.Drawing.Point(301, 105);
			this._tbStartInches.MaxLength = 2;
			this._tbStartInches.Name = "_tbStartInches";
			this._tbStartInches.Size = new System.Drawing.Size(20, 20);
			this._tbStartInches.TabIndex = 21;
			this._tbStartInches.TabStop = false;
			this._tbStartInches.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbStartInches.Leave += new System.EventHandler(this.tbImperial_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(11, 260);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 13);
			this.label1.TabIndex = 68;
			this.label1.Text = "Data to appear in the report overview section";
			// 
			// _label1
			// 
			this._label1.BackColor = System.Drawing.SystemColors.Control;
			this._label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label1.Location = new System.Drawing.Point(153, 129);
			this._label1.Name = "_label1";
			this._label1.Size = new System.Drawing.Size(100, 23);
			this._label1.TabIndex = 27;
			this._label1.Text = "Position (m)";
			// 
			// _cbOk
			// 
			this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOk.Location = new System.Drawing.Point(188, 478);
			this._cbOk.Name = "_cbOk";
			this._cbOk.Size = new System.Drawing.Size(75, 23);
			this._cbOk.TabIndex = 0;
			this._cbOk.Text = "Save";
			this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
			// 
			// _cbCancel
			// 
			this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbCancel.Location = new System.Drawing.Point(269, 478);
			this._cbCancel.Name = "_cbCancel";
			this._cbCancel.Size = new System.Drawing.Size(71, 23);
			this._cbCancel.TabIndex = 2;
			this._cbCancel.Text = "Cancel";
			this._cbCancel.Click += new System.EventHandler(this.cbCancel_Click);
			// 
			// _err
			// 
			this._err.ContainerControl = this;
			// 
			// _pictureBox1
			// 
			this._pictureBox1.Image = global::Lorvolia.Properties.Resources.lorvolia300;
			this._pictureBox1.Location = new System.Drawing.Point(8, 480);
			this._pictureBox1.Name = "_pictureBox1";
			this._pictureBox1.Size = new System.Drawing.Size(174, 50);
			this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._pictureBox1.TabIndex = 5;
			this._pictureBox1.TabStop = false;
			// 
			// _cbNextNew
			// 
			this._cbNextNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbNextNew.Location = new System.Drawing.Point(188, 507);
			this._cbNextNew.Name = "_cbNextNew";
			this._cbNextNew.Size = new System.Drawing.Size(152, 23);
			this._cbNextNew.TabIndex = 1;
			this._cbNextNew.Text = "&Next New Section";
			this._cbNextNew.Click += new System.EventHandler(this._cbNextNew_Click);
			// 
			// _toolTip1
			// 
			this._toolTip1.IsBalloon = true;
			// 
			// lblSuggestedDRB
			// 
			this.lblSuggestedDRB.AutoSize = true;
			this.lblSuggestedDRB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSuggestedDRB.Location = new System.Drawing.Point(298, 394);
			this.lblSuggestedDRB.Name = "lblSuggestedDRB";
			this.lblSuggestedDRB.Size = new System.Drawing.Size(0, 15);
			this.lblSuggestedDRB.TabIndex = 70;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label2.Location = new System.Drawing.Point(23, 394);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(263, 15);
			this.label2.TabIndex = 71;
			this.label2.Text = "The suggested DRB Gade for this line is";
			// 
			// FrmFinishNodeEdit
			// 
			this.AcceptButton = this._cbOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cbCancel;
			this.ClientSize = new System.Drawing.Size(352, 533);
			this.Controls.Add(this._cbNextNew);
			this.Controls.Add(this._pictureBox1);
			this.Controls.Add(this._cbCancel);
			this.Controls.Add(this._cbOk);
			this.Controls.Add(this._tabMaster);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(650, 576);
			this.Name = "FrmFinishNodeEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Finsh Node Edit";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmObservation_Load);
			this.Shown += new System.EventHandler(this.frmObservation_Shown);
			this._tabMaster.ResumeLayout(false);
			this._tabPage1.ResumeLayout(false);
			this._tabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._err)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmObservation_Load(object sender, System.EventArgs e)
		{
			_dsObs = new DataSet();

			try
			{
				// Fills _dsObs with the code catalogue tables read below: Profiles,
				// ProfileMembership, Codes and GroupMembership.
				DataManager.GetObservationSpecifics(ref _dsObs);

                // Get Active Profile

                String sActiveProfile = "";

                try
                {
                    // Takes the first profile flagged Active; with none, the index throws and the
                    // name stays empty.
                    sActiveProfile = _dsObs.Tables["Profiles"].Select("Active = true")[0]["Name"].ToString();
                }
                catch
                {
                    // No active Profiles!
                }

                // Group tabs are only added for ordinary observations; node rows are chosen from
                // the All tab alone.
                if ((sActiveProfile == "") || (_bNode))
                {
                    // No active Profile, or editting a Start or End Node 
                }
                else
                {
                    // Restrict to only Active Profile Entries

                    DataRow[] drGroups = _dsObs.Tables["ProfileMembership"].Select("ProfileName = '" + sActiveProfile.Replace("'", "''") + "'");
                    // Reversing first and then inserting each group at position 0 keeps the query
                    // order: groups A, B, C reversed to C, B, A and inserted at the front end up
                    // as A, B, C, all ahead of All.
                    Array.Reverse(drGroups);

                    foreach (DataRow drTmp in drGroups)
                    {
                        _tabMaster.TabPages.Insert(0,drTmp["GroupName"].ToString());
                    }
                }

				// Builds the list for the tab selected at this point; later tab changes rebuild it
				// in tabMaster_SelectedIndexChanged.
				RefreshCodes();


				if (_bNew)
				{
					// Created detached; it only reaches the table through LoadDataRow on Save or
					// Next New.
					_dr = _dsMain.Tables["Observations"].NewRow();

					try
					{
						// Exactly two rows for the header gives index 1 outright; otherwise the
						// highest index below 9999 plus one is used, so rows 0, 1, 2 and 9999 give
						// 3.
						if(_dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex.ToString() ).Length == 2)
						{
							// This is a new file
							NObservationIndex = 1;
						}
						else
						{
							NObservationIndex =  (int)_dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + 
								_nHeaderIndex.ToString(), "ObservationIndex DESC")[0]["ObservationIndex"];
							NObservationIndex++;
						}
					}
					catch(Exception ex)
					{
						// A failed lookup is reported but leaves NObservationIndex at the value
						// passed in.
						MessageBox.Show(ex.Message);
					}

					_dr["ObservationIndex"] = NObservationIndex;
					_dr["HeaderIndex"] = _nHeaderIndex;

					// Text is non-empty only if SetStartCode ran before the form loaded, in which
					// case no code is copied.
					if(_tbQuickCode.Text == "")
					{
                        // Outside a continuation the offset of 1 makes the lookup use
                        // NObservationIndex - 1, e.g. 5 looks up 4; a continuation looks up the
                        // original index. If no such row exists the catch leaves the code blank.
                        int offset = (_isContinuation) ? 0 : 1;
                        int index = (_isContinuation) ? _originalObsIndex : NObservationIndex;

                        try
                        {
                            _tbQuickCode.Text = (string)_dsMain.Tables["Observations"].Select(string.Format("ObservationIndex = {0} AND HeaderIndex = {1}", index - offset, _nHeaderIndex))[0]["Code"];

                            // Without a position from the video, take the position of that observation
                            if (_sOcr == "")
                            {
                                _tbPos.Text = _dsMain.Tables["Observations"].Select(string.Format("ObservationIndex = {0} AND HeaderIndex = {1}", index - offset, _nHeaderIndex))[0]["Posistion"].ToString();
                            }

                            _tbQuickCode.Select();
                        }
                        catch 
						{
                        }
                    }
				}
				else
				{
					// Throws if no row matches, which the outer catch rethrows out of Load.
					_dr = _dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex.ToString() + 
						" AND ObservationIndex = " + NObservationIndex.ToString())[0];
                    _sOldCode = _dr["Code"].ToString();
                    _tbSpecifics.Text = _dr["Comments"].ToString();
					// The stored position is shown to two decimal places.
					_tbPos.Text = string.Format("{0:0.00}",_dr["Posistion"]);
					_tbPos.Select();
				}

				// Runs for both new and existing rows, so focus ends in the quick code box even
				// after the position box was selected.
				_tbQuickCode.Select();

				// A section without a grade yet (NULL, as older projects hold) shows none.
				_comboDrbGrade.Text = _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["DrbGrade"].ToString();
            }
			catch(Exception ex)
			{
				throw ex;
			}

			// For a new row the Code column is still null, so ToString gives an empty string and
			// the else branch runs.
			if (_dr["Code"].ToString() != "")
			{
				try
				{
					foreach(ListViewItem lvItem in _lvCodes.Items)
					{
						if(lvItem.Text == _dr["Code"].ToString())
						{
							lvItem.Selected = true;
							_lvCodes.EnsureVisible(lvItem.Index);
							break;
						}
					}
				}
				catch
				{
					MessageBox.Show("The code was not found.");
				}
			}
			else
			{
				// With nothing typed the first listed code is preselected; otherwise the typed
				// code is selected only if it is listed.
				if (_lvCodes.Items.Count > 0)
				{
                    // Try to select the code based on what is in the text box..!
                    
                    if (_tbQuickCode.Text == "")
                    {
                        _lvCodes.Items[0].Selected = true;
                    }
                    else
                    {
                        try
                        {
                            foreach (ListViewItem lvItem in _lvCodes.Items)
                            {
                                if (lvItem.Text == _tbQuickCode.Text)
                                {
                                    lvItem.Selected = true;
                                    _lvCodes.EnsureVisible(lvItem.Index);
                                    break;
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show("The code was not found.");
                        }
                    }
				}
			}

            // Runs after the list and its selection are set up, since RefreshCodes above
            // re-enables the buttons.
            if (_isContinuation)
				ContinuationSetup();

            // The custom source must be assigned after RefreshCodes has filled it; the mode set
            // here is replaced by Suggest after the first Enter or Tab.
            _tbQuickCode.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _tbQuickCode.AutoCompleteSource = AutoCompleteSource.CustomSource;
            _tbQuickCode.AutoCompleteCustomSource = _autoComplete;
            _tbQuickCode.Focus();
            _tbQuickCode.Select();
        }

        public void SetStartPos(decimal nVal)
        {
            // Uses the current culture's decimal format, the same format that Convert.ToDecimal
            // reads back on Save.
            _tbPos.Text = nVal.ToString();
        }

        public void SetStartCode(string obCode)
        {
            _tbQuickCode.Text = obCode;
        }

        /// <summary>
        /// Does not clear the list; callers clear it first. On a group tab a code is listed only
        /// when GroupMembership links it to that tab's name; the node flags then decide which codes
        /// qualify.
        /// </summary>
        private void RefreshCodes()
		{
            _autoComplete.Clear();

            if (_tabMaster.TabPages[_tabMaster.SelectedIndex].Text != "All")
			{
				foreach(DataRow dr in _dsObs.Tables["Codes"].Rows)
				{
					if(dr.RowState != DataRowState.Deleted)
					{
						if(_dsObs.Tables["GroupMembership"].Select("CodeName = '" + 
							dr["Code"].ToString().Replace("'", "''") + "' AND GroupName = '" + _tabMaster.TabPages[_tabMaster.SelectedIndex].Text.Replace("'", "''") + "'").Length > 0)
						{
							// Ordinary observations list only codes that are neither start nor end
							// node codes.
							if(!_bNode)
							{
								if(!(bool)dr["StartNode"] && !(bool)dr["EndNode"])
								{
									ListViewItem lvItem = new ListViewItem(dr["Code"].ToString());
									lvItem.UseItemStyleForSubItems = false;
									lvItem.SubItems.Add(dr["Observation"].ToString());
									lvItem.SubItems.Add(dr["Grade"].ToString());

									_lvCodes.Items.Add(lvItem);

                                    _autoComplete.Add(dr["Code"].ToString());
                                }
							}
							else if((bool)dr["StartNode"] || (bool)dr["EndNode"])
							{
								ListViewItem lvItem = new ListViewItem(dr["Code"].ToString());
								lvItem.UseItemStyleForSubItems = false;
								lvItem.SubItems.Add(dr["Observation"].ToString());
								lvItem.SubItems.Add(dr["Grade"].ToString());

								_lvCodes.Items.Add(lvItem);

                                _autoComplete.Add(dr["Code"].ToString());
                            }
						}
					}
				}
			}
			else // "All" tab index 
			{
				foreach(DataRow dr in _dsObs.Tables["Codes"].Rows)
				{
					if(dr.RowState != DataRowState.Deleted)
					{
						if(!_bNode)
						{
							if(!(bool)dr["StartNode"] && !(bool)dr["EndNode"])
							{
								ListViewItem lvItem = new ListViewItem(dr["Code"].ToString());
								lvItem.UseItemStyleForSubItems = false;
								lvItem.SubItems.Add(dr["Observation"].ToString());
								lvItem.SubItems.Add(dr["Grade"].ToString());

								_lvCodes.Items.Add(lvItem);

                                _autoComplete.Add(dr["Code"].ToString());
                            }
						}
						else if((bool)dr["StartNode"] && _bStart)
						{
							ListViewItem lvItem = new ListViewItem(dr["Code"].ToString());
							lvItem.UseItemStyleForSubItems = false;
							lvItem.SubItems.Add(dr["Observation"].ToString());
							lvItem.SubItems.Add(dr["Grade"].ToString());

							_lvCodes.Items.Add(lvItem);

                            _autoComplete.Add(dr["Code"].ToString());
                        }
						else if((bool)dr["EndNode"] && !_bStart)
						{
							ListViewItem lvItem = new ListViewItem(dr["Code"].ToString());
							lvItem.UseItemStyleForSubItems = false;
							lvItem.SubItems.Add(dr["Observation"].ToString());
							lvItem.SubItems.Add(dr["Grade"].ToString());

							_lvCodes.Items.Add(lvItem);

                            _autoComplete.Add(dr["Code"].ToString());
                        }
					}
				}
			}
			Enable();
		}


		private void tabMaster_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_lvCodes.Items.Clear();
			// A control has a single parent, so adding the shared list, quick code box and label
			// to the selected page moves them there from the previous page.
			_tabMaster.TabPages[_tabMaster.SelectedIndex].Controls.Add(_lvCodes);
			_tabMaster.TabPages[_tabMaster.SelectedIndex].Controls.Add(_tbQuickCode);
			_tabMaster.TabPages[_tabMaster.SelectedIndex].Controls.Add(_label15);

			RefreshCodes();
		}

		private void lvCodes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_lvCodes.SelectedItems.Count > 0)
			{
				try
				{

					string sCode = _lvCodes.SelectedItems[0].Text;

					// Rows.Find needs the Codes table to have the code as its primary key; without
					// a match the null indexer throws into the catch below.
					if(!_commentEdited && sCode != "SA")
					{
						_tbSpecifics.Text = _dsObs.Tables["Codes"].Rows.Find(sCode)["Comments"].ToString();
					}

					// Picking SA empties the comments unless the row already held SA, since SA
					// demands a comment of its own.
					if(sCode == "SA" && _sOldCode != "SA")
					{
						_tbSpecifics.Text = "";
					}

					_err.SetError(_tbPos,"");
					_err.SetError(_tbSpecifics,"");

					// Keeps the quick code box in step with the list; SetCodeToList does the
					// reverse direction.
					_tbQuickCode.Text = sCode;

				}
				catch(Exception excp)
				{
					MessageBox.Show("An error occured resolving code parameters : " + excp.Message);
				}
			}
		}

		private void textBoxInt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits and control keys such as backspace reach feet and inches.
			if( !char.IsDigit( e.KeyChar )&& !char.IsControl( e.KeyChar ) )
				e.Handled = true;				
		}

		private void textBoxDecimal_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			NumberFormatInfo numInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
			// The separator is read from the current culture so it matches Convert.ToDecimal on
			// Save; Convert.ToChar throws if the culture's separator is longer than one character.
			char decimalSeparator = Convert.ToChar(numInfo.NumberDecimalSeparator);

			if( char.IsDigit( e.KeyChar )|| char.IsControl( e.KeyChar ) )
			{
				if(((TextBox)sender).SelectionLength > 0)
				{
					// With two decimals already present, e.g. "12.34" where 5 equals separator
					// index 2 plus 3, typing over a selection clears the whole box first.
					if(((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(decimalSeparator) + 3)
					{
						((TextBox)sender).Clear();
					}
				}
				if(((TextBox)sender).Text.IndexOf(decimalSeparator) != -1)
				{
					if(char.IsDigit(e.KeyChar))
					{
						// Blocks a third decimal digit: for "3.25" the length 4 equals separator
						// index 1 plus 3.
						if(((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(decimalSeparator) + 3)
						{
							e.Handled = true;
							return;
						}
					}
				}
				return;
			}
			// Only one decimal separator is accepted; every other non-digit, non-control key is dropped.
			if(e.KeyChar != decimalSeparator || ((TextBox)sender).Text.IndexOf(decimalSeparator) != -1)
				e.Handled = true;
			return;


		}

		private void cbOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Validate is only reached when exactly one code is selected; a false result
				// leaves the form open with error icons shown.
				if ((_lvCodes.SelectedItems.Count == 1) && Validate())
				{
					//SHOULD SET ALL COLUMNS BUT ONLY A FEW USED
					_dr["Code"] = _lvCodes.SelectedItems[0].Text;

					try
					{
						// A position that does not parse is stored as 0.
						_dr["Posistion"] = Convert.ToDecimal(_tbPos.Text);
					}
					catch
					{
						_dr["Posistion"] = 0;
					}

					_dr["Comments"] = _tbSpecifics.Text;
					
					// Fields not edited here are reset to fixed values, so any earlier values in
					// these columns are replaced.
					_dr["ChagesTo"] = "";

					_dr["IsContinous"] = false;
					_dr["Joint"] = false;

					_dr["VideoRef"] = "";

					_dr["ClockFromAt"] = 0;
					_dr["ClockFromTo"] = 0;
					_dr["Percentage"] = 0;
					_dr["mm1"] = 0;
					_dr["mm2"] = 0;
					_dr["DefectEnd"] = 0;

					// update the number of times each code is used
					if(_sOldCode != "")
					{
						// Usage counts move from the old code to the new one; with the same code
						// the two calls cancel out.
						DataManager.UpdateObservationRef(_sOldCode, false);
					}

					DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);

					// LoadDataRow with false updates the row whose primary key matches, or adds a
					// new one, and leaves it Added or Modified so a later save of the caller's
					// DataSet sees it.
					_dsMain.Tables["Observations"].LoadDataRow(_dr.ItemArray,false);

					// The header also records which code the node row uses.
					if(_bNode)
					{
						if(_bStart)
							_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["StartNodeType"] = _lvCodes.SelectedItems[0].Text;
						else
							_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["EndNodeType"] = _lvCodes.SelectedItems[0].Text;
					}
					DialogResult = DialogResult.OK;
					// Hiding rather than closing ends ShowDialog and leaves the form and its
					// properties readable by the caller.
					Hide();
				}
			}
			catch(Exception excp)
			{
				MessageBox.Show("The following error was raised : " + excp.Message);
			}
		}

		/// <summary>
		/// Same signature as the inherited Validate(), so calls inside this class resolve to this
		/// one; the error message of the last failing check decides the result.
		/// </summary>
		public bool Validate()
		{
			// Fires every child's Validating handler first, including tbQuickCode_Validating,
			// which rewrites the quick code text.
			if(ValidateChildren())
			{
				string sErrString = "";

				if(_lvCodes.SelectedItems.Count < 1)
				{
					sErrString = "A code must be selected";
					_err.SetError(_lvCodes, sErrString);
				}
				else
				{
					_err.SetError(_lvCodes, "");

					if(_tbPos.Text == "")
					{
						sErrString = "The position must be present.";
						_err.SetError(_tbPos, sErrString);
						_tbPos.Focus();
					}
					else
					{
						_err.SetError(_tbPos, "");

                        // The end node may not precede the furthest point already recorded: with
                        // the highest position 12.50 and that row's DefectEnd 14.00, the limit is
                        // 14.00 and 13.00 fails.
                        if(_bNode && !_bStart)
						{
							decimal nMaxPos = 0;
							decimal nDefectEnd = -1;

							try
							{
								// Index 9999 is left out so the end node row being edited is never
								// compared with itself.
								nMaxPos = Convert.ToDecimal(_dsMain.Tables["Observations"].Select(
									"ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex.ToString(), "Posistion DESC")[0]["Posistion"].ToString() );
							}
							catch
							{
								// File is empty
							}

							try
							{
								nDefectEnd = Convert.ToDecimal(_dsMain.Tables["Observations"].Select(
									"ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex.ToString(), "Posistion DESC")[0]["DefectEnd"].ToString() );
							}
							catch
							{
								// File is empty
							}

							// DefectEnd is read from the row with the highest position only, not
							// from all rows.
							if(nDefectEnd > nMaxPos)
								nMaxPos = nDefectEnd;

							// A position that does not parse throws here, and the caller's catch
							// shows the message.
							if(Convert.ToDecimal(_tbPos.Text) < nMaxPos)
							{
								sErrString = "The end node position cannot preceed the position of any other observation.";
								_err.SetError(_tbPos, sErrString);
								_tbPos.Focus();
							}
						}


                        if (_tbQuickCode.Text == "SA")
                        {
                            if (_tbSpecifics.Text == "")
                            {
                                sErrString = "The SA code requires a Remark";
                                _err.SetError(_tbSpecifics, sErrString);
                            }
                        }


                    }


                    // Runs even when the position is empty, so both the position and comment
                    // errors can show together.
                    if ((_tbQuickCode.Text == "SA") || (_tbQuickCode.Text == "REM"))
					{
						if(_tbSpecifics.Text == "")
						{
							sErrString = "You must provide a comment for REM and SA codes";
							_err.SetError(_tbSpecifics, sErrString);
							_tbPos.Focus();
						}
						else
						{
							_err.SetError(_tbSpecifics, "");
						}
					}
				}
				// Any message left in sErrString means a check failed, even if a later check
				// cleared its own error icon.
				if(sErrString != "")
					return false;
				else
					return true;
			}
			else
				return false;

		}

		private void tbImperial_TextChanged(object sender, System.EventArgs e)
		{
			long nStart = 0;
			if(sender == _tbStartFeet || sender == _tbStartInches)
			{
				try
				{
					if(_tbStartFeet.Text != "")
						nStart = Convert.ToInt32(_tbStartFeet.Text) * 12;
					if(_tbStartInches.Text != "")
						nStart = nStart + Convert.ToInt32(_tbStartInches.Text);

					_tbPos.Text = string.Format("{0:0.00}",nStart*0.0254);
				}
				catch
				{
				}
			}
		}

		private void tbMetric_TextChanged(object sender, System.EventArgs e)
		{
			double nStart = 0;
			if(sender == _tbPos)
			{
				try
				{
					if(_tbPos.Text != "")
					{
						// 39.37 inches per metre: 3.20 gives 125.98, truncated to 125 inches,
						// shown as 10 feet 5 inches.
						nStart = 39.37 * Convert.ToDouble(_tbPos.Text);
					}
				}
				catch
				{
				}

				// The cast applies to nStart before dividing, so inches are truncated, not
				// rounded; unparsable text leaves 0, giving 0 and 0.
				_tbStartFeet.Text = ((int)nStart / 12).ToString();
				_tbStartInches.Text = ((int)nStart % 12).ToString();
			}
		}

		private void cbCancel_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, so Cancel writes nothing back.
			DialogResult = DialogResult.Cancel;
		}

		private void label15_Enter(object sender, System.EventArgs e)
		{
			_tbQuickCode.Focus();
		}

		private void frmObservation_Shown(object sender, System.EventArgs e)
		{
			// Applied after the form has been centred on its parent, so the caller's values act as
			// offsets from that centre.
			this.Top+=_nTop;
			this.Left+=_nLeft;
		}


		private void txtVideoRef_EnabledChanged(object sender, System.EventArgs e)
		{
			// set the backcolour when the control is enabled / disabled
			if(sender.GetType() == typeof(TextBox))
			{
				TextBox tb = (TextBox)sender;
				if((string)tb.Tag == "required")
				{
					if(tb.Enabled)
						tb.BackColor = Color.LightGreen;
					else
						tb.BackColor = Color.WhiteSmoke;
				}
			}
		}

		private void tbSpecifics_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any key, including navigation, counts as an edit and stops default comments from
			// replacing the text.
			_commentEdited = true;
		}

		private void tbSpecifics_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_err.SetError(_tbSpecifics, "");
		}
		private void ValidateControl(Control control)
		{
			Type type = control.GetType();
			// Looks the method up by name on the control's runtime type among non-public members;
			// InvokeMember throws MissingMethodException if no such method exists.
			type.InvokeMember("PerformControlValidation", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
				null, control, new object[]{true});
		}


		private void _cbNextNew_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ((_lvCodes.SelectedItems.Count == 1) && Validate())
				{
					//SHOULD SET ALL COLUMNS BUT ONLY A FEW USED
					_dr["Code"] = _lvCodes.SelectedItems[0].Text;

					try
					{
						_dr["Posistion"] = Convert.ToDecimal(_tbPos.Text);
					}
					catch
					{
						_dr["Posistion"] = 0;
					}

					_dr["Comments"] = _tbSpecifics.Text;
					
					_dr["ChagesTo"] = "";

					_dr["IsContinous"] = false;
					_dr["Joint"] = false;

					_dr["VideoRef"] = "";

                    // Unlike Save, this path also resets the Frame column.
                    _dr["Frame"] = 0;


					_dr["ClockFromAt"] = 0;
					_dr["ClockFromTo"] = 0;
					_dr["Percentage"] = 0;
					_dr["mm1"] = 0;
					_dr["mm2"] = 0;
					_dr["DefectEnd"] = 0;

					// update the number of times each code is used
					if(_sOldCode != "")
					{
						DataManager.UpdateObservationRef(_sOldCode, false);
					}

					DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);

					_dsMain.Tables["Observations"].LoadDataRow(_dr.ItemArray,false);

					if(_bNode)
					{
						if(_bStart)
							_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["StartNodeType"] = _lvCodes.SelectedItems[0].Text;
						else
							_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["EndNodeType"] = _lvCodes.SelectedItems[0].Text;
					}
					// Retry tells the caller this row was saved through Next New rather than Save.
					DialogResult = DialogResult.Retry;
					Hide();
				}
			}
			catch(Exception excp)
			{
				MessageBox.Show("The following error was raised : " + excp.Message);
			}
		}

		private void _tbQuickCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {

            if(_tbQuickCode.Focused )
            {
                // Handles Enter and Tab before the form does, so Enter in the code box picks a
                // code instead of firing the Save accept button.
                if (keyData == Keys.Enter || keyData == Keys.Tab )
                {
                    // Switching autocomplete off and on again dismisses its open suggestion list
                    // before the code is matched.
                    _tbQuickCode.AutoCompleteMode = AutoCompleteMode.None;
                    SetCodeToList();
                    _tbQuickCode.AutoCompleteMode = AutoCompleteMode.Suggest;  
                    _tbPos.Focus();                             // on Enter key - jump to position text box
                    // Returning true consumes the key, so no focus move or button click follows.
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void tbQuickCode_Validating(object sender, CancelEventArgs e)
		{
			// try to synch the quickcode text box with the selected list
			if (_lvCodes.SelectedItems.Count > 0)
			{
					// With no list selection the code text is set to "B", whether or not that code
					// is listed.
					_tbQuickCode.Text = _lvCodes.SelectedItems[0].Text;
			}
			else
			{
				_tbQuickCode.Text = "B";
			}
        }

		private void tbQuickCode_TextChanged(object sender, System.EventArgs e)
		{
		}
        private void SetCodeToList(bool forceFocus = true)
        {
            // Typed text is upper-cased and trimmed, and listed codes lose their parentheses
            // before comparing, so typing X matches a listed "(X)".
            string newCode = _tbQuickCode.Text.ToUpper().Trim();
            foreach (ListViewItem lvItem in _lvCodes.Items)
            {
                if (lvItem.Text.Trim().Replace("(", "").Replace(")", "") == newCode)
                {
                    lvItem.EnsureVisible();
                    // Selecting the item fires lvCodes_SelectedIndexChanged, which may replace the
                    // comments and rewrites the quick code text with the listed form.
                    lvItem.Selected = true;

                    if (forceFocus)
                    {
                        _tbQuickCode.Focus();

                        _tbQuickCode.SelectionStart = _tbQuickCode.Text.Length;
                    }
                    break;
                }
            }

        }

        private void _tbQuickCode_Leave(object sender, EventArgs e)
        {
            // Passes false so leaving the box does not pull focus back into it.
            SetCodeToList(false);
        }
    }



    #endregion
}
