/*
 * Edits one row of a continuous defect: the start row carries an "S" extension, its change rows
 * the matching "C" extension, and a finish entry is shown for the start row. The constructor
 * stores its arguments, chooses new, edit or node mode, fills the start-extension dropdown and
 * reads the defect's bounds. Load then reads the code definitions, builds the code list, creates
 * or loads _dr and builds the chain list. Validate checks the fields, and ValidateAndSave or
 * cbNextNew_Click copies them into _dr and loads it into the shared Observations table. _dr must
 * be set before PopulateDefectChain or FetchChangeCodes run, and picking a chain row saves the
 * current one before moving.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using System.Threading;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Xsl;
using static Lorvolia.Utils;

namespace Lorvolia
{
	/// <summary>
	/// Summary description for FrmContinuousDefect.
	/// </summary>
	public class FrmContinuousDefect : System.Windows.Forms.Form, IFrmObservation
	{
		/// <summary>
		/// Only read when _bNode is set: true means a start node, false an end node. It also
		/// chooses which node codes RefreshCodes lists.
		/// </summary>
		private bool _bStart = true;
		private readonly bool _bNew;
		private readonly bool _bNode;
		private bool _commentEdited = false;
		private Button _cbCancel;
		private Button _cbNextNew;
		private Button _cbOk;
		/// <summary>
		/// Extension of this defect's start row, such as "S2". A caller passes it for a
		/// continuation, and PopulateContinuousDefectOptions sets it when an edited row is itself a
		/// start row.
		/// </summary>
		private string _changeStartCode;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The observation row being edited. A new row comes from NewRow and is never attached
		/// itself, because LoadDataRow copies its ItemArray into the table on save.
		/// </summary>
		private DataRow _dr;
		/// <summary>
		/// Shared with the caller. This form writes the Observations rows and the Headers node-type
		/// columns, and Cancel rejects pending Observations changes.
		/// </summary>
		private DataSet _dsMain;
		/// <summary>
		/// Holds the code definitions read in Load. Its Codes table is searched by primary key with
		/// the code text.
		/// </summary>
		private DataSet _dsObs;
		private ErrorProvider _err;
		/// <summary>
		/// True only when the constructor receives a start code. It then skips the bounds lookup,
		/// locks code entry and rewrites a saved change's extension to the C form.
		/// </summary>
		private readonly bool _isContinuationPassThrough = false;
		private readonly int _nHeaderIndex;
		private readonly int _nLeft;
		/// <summary>
		/// The row's index. It is replaced in Load for new rows, made positive in edit mode, and
		/// moved when another chain row is picked.
		/// </summary>
		private int NObservationIndex;
		private readonly int _nTop;
		/// <summary>
		/// The index passed in, kept unchanged. A continuation copies its code and position from
		/// this row and not from the one below.
		/// </summary>
		private readonly int _originalObsIndex;
		/// <summary>
		/// Position text from the caller. A new row shows it, and when it is non-empty Load does
		/// not overwrite the position with the earlier row's.
		/// </summary>
		private string _sOcr = "";
		/// <summary>
		/// The code the row held when it was loaded for editing. It stays empty for new rows, so no
		/// code reference is released on their save.
		/// </summary>
		private string _sOldCode = "";
		private PictureBox _pictureBox1;
		private readonly ProjectDetails _prj;
		private ToolTip _toolTip1;
		/// <summary>
		/// Backs the code box suggestions. RefreshCodes fills it from the same rows it adds to the
		/// code list.
		/// </summary>
		private AutoCompleteStringCollection _autoComplete = new AutoCompleteStringCollection();
		/// <summary>
		/// Bounds of the current defect, from the caller or from PopulateContinuousStartAndEnd.
		/// Validate keeps change positions strictly between them, and a finish value of -1 means
		/// the end could not be read.
		/// </summary>
		private decimal _currentStartPos = 0.00m;
		private decimal _currentEndPos = 0.00m;
		/// <summary>
		/// Joint state passed in by the caller. A continuation ticks the joint box with it once the
		/// new row is set up in Load.
		/// </summary>
		private bool _atJoint;
		private ListView lvContinuousDefects;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ComboBox _cBoxChnageCodes;
		private Label _label15;
		private TextBox _tbQuickCode;
		private Panel _pnlControls;
		private TextBox _txtVideoRef;
		private Label _label16;
		private CheckBox _cBoxJoint;
		private Label _label11;
		private Label _label14;
		private Label _label13;
		private Label _label12;
		private TextBox _tbFinishInches;
		private TextBox _tbStartInches;
		private TextBox _tbFinishFeet;
		private TextBox _tbStartFeet;
		private Label _label10;
		private Label _lblmmAnd;
		private TextBox _tbFinishM;
		private Label _label7;
		private CheckBox _cbIsContinous;
		private LinkLabel _llObservation;
		private LinkLabel _llObservationReportText;
		private ExtendedTextBox.ExtTextBox _tbSpecifics;
		private Label _label4;
		private ComboBox _cboxChange;
		private Label _lbChangeText;
		private Label _label8;
		private TextBox _tbMm2Value;
		private Label _lbMmText;
		private TextBox _tbMm1Value;
		private Label _label6;
		private Label _lbPercentageText;
		private TextBox _tbPercentage;
		private Label _label5;
		private TextBox _tbClockTo;
		private TextBox _tbClockFrom;
		private ComboBox _tbPos;
		private Label _label3;
		private Label _label2;
		private Label _label1;
		private ListView _lvCodes;
		private ColumnHeader _columnHeader1;
		private ColumnHeader _columnHeader2;
		private ColumnHeader _columnHeader3;
		private ColumnHeader columnHeader4;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem removeToolStripMenuItem;
		private ToolStripMenuItem addChangeToolStripMenuItem;

		/// <summary>
		/// Read-only outside the form. Callers use it to learn which index a new row received.
		/// </summary>
		public int ObservationIndex
		{
			get
			{
				return NObservationIndex;
			}
		}

		/// <summary>
		/// When true, PopulateDefectChain builds a finish entry even with no end position and
		/// selects the F entry rather than the start.
		/// </summary>
		public bool IsEnd
		{
			get
			{
				return _isEnd;
			}
			set
			{
				_isEnd = value;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public FrmContinuousDefect(int nStartLeft, int nStartTop, ref DataSet dsMain, int nHeaderIndex, int nObsIndex, bool bNew, ProjectDetails prj, string l_SOcr, string changeStartCode = null, decimal currentStartPos = 0.00m, decimal currentEndPos = 0.00m, bool atJoint = false)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The position text is kept here but is only written to the position box further down,
			// and only for new rows.
			_sOcr = l_SOcr;
			_currentStartPos = currentStartPos;
			_currentEndPos = currentEndPos;
			_nTop = nStartTop;
			_nLeft = nStartLeft;
			// The caller's DataSet object is held, not copied, so every change made here is seen
			// by the caller.
			_dsMain = dsMain;
			_nHeaderIndex = nHeaderIndex;
			NObservationIndex = nObsIndex;
			_originalObsIndex = nObsIndex;
			_bNew = bNew;
			_prj = prj;
			_changeStartCode = changeStartCode;
			// A start code is passed only when adding a change to an existing defect. Its bounds
			// then come from the caller's positions, so PopulateContinuousStartAndEnd is skipped.
			if (changeStartCode != null)
			{
				_isContinuationPassThrough = true;
			}
			else
			{
				_isContinuationPassThrough = false;
			}
			// In edit mode, index 0 means the start node, 9999 the end node, and a negative value
			// an ordinary observation stored under its absolute value. _bNode is only ever set
			// here. _commentEdited starts true in edit mode so that picking a code does not
			// overwrite the stored comment.
			if (!bNew)
			{
				if (ObservationIndex == 0) // start node
				{
					_bNode = true;
					_bStart = true;
				}
				else if (ObservationIndex == 9999) // end node
				{
					_bNode = true;
					_bStart = false;
				}
				else if (ObservationIndex < 0)
				{
					NObservationIndex = Math.Abs(ObservationIndex);
				}
				_commentEdited = true;
			}
			else
			{
				_tbPos.Text = _sOcr;
			}
			// This must run before the _isChangeCode test, because it sets the dropdown selection.
			// In edit mode it also loads _dr, which PopulateContinuousStartAndEnd reads next.
			PopulateContinuousDefectOptions();
			// Load replaces this with a new DataSet before filling it, so this one only avoids a
			// null field until then.
			_dsObs = new DataSet();
			_atJoint = atJoint;
			// The dropdown holds "No" plus start extensions, so any selected start extension marks
			// this row as part of a change chain.
			if (_cBoxChnageCodes.Text.Contains("S"))
			{
				_isChangeCode = true;
			}
			// For a new row _dr is still null here, so PopulateContinuousStartAndEnd does nothing
			// and the bounds stay as passed in.
			if (!_isContinuationPassThrough)
			{
				PopulateContinuousStartAndEnd();
			}
			Enable();
		}

		/// <summary>
		/// Turns both save buttons on. SetupEdit turns Next New off again afterwards, so the call
		/// order decides the final state.
		/// </summary>
		private void Enable()
		{
			_cbOk.Enabled = true;
			_cbNextNew.Enabled = true;
		}

		/// <summary>
		/// Runs at the end of Load, and only for continuations. Disabling the code list and box
		/// stops the user from picking a code other than the start row's.
		/// </summary>
		protected void ContinuationSetup()
		{
			_tbQuickCode.Enabled = false;
			_lvCodes.Enabled = false;
			_cbIsContinous.Enabled = false;
			_cbNextNew.Enabled = false;
			this.Text = this.Text + " - Adding Defect Change";
			// FindStringExact returns -1 when the code is absent, which leaves nothing selected. A
			// match fires SelectedIndexChanged and copies the start row's values.
			_cBoxChnageCodes.SelectedIndex = _cBoxChnageCodes.FindStringExact(_changeStartCode);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._cbOk = new System.Windows.Forms.Button();
			this._cbCancel = new System.Windows.Forms.Button();
			this._err = new System.Windows.Forms.ErrorProvider(this.components);
			this._cbNextNew = new System.Windows.Forms.Button();
			this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._pictureBox1 = new System.Windows.Forms.PictureBox();
			this._cBoxChnageCodes = new System.Windows.Forms.ComboBox();
			this._label15 = new System.Windows.Forms.Label();
			this._tbQuickCode = new System.Windows.Forms.TextBox();
			this._pnlControls = new System.Windows.Forms.Panel();
			this._lvCodes = new System.Windows.Forms.ListView();
			this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this._txtVideoRef = new System.Windows.Forms.TextBox();
			this._label16 = new System.Windows.Forms.Label();
			this._cBoxJoint = new System.Windows.Forms.CheckBox();
			this._label11 = new System.Windows.Forms.Label();
			this._label14 = new System.Windows.Forms.Label();
			this._label13 = new System.Windows.Forms.Label();
			this._label12 = new System.Windows.Forms.Label();
			this._tbFinishInches = new System.Windows.Forms.TextBox();
			this._tbStartInches = new System.Windows.Forms.TextBox();
			this._tbFinishFeet = new System.Windows.Forms.TextBox();
			this._tbStartFeet = new System.Windows.Forms.TextBox();
			this._label10 = new System.Windows.Forms.Label();
			this._lblmmAnd = new System.Windows.Forms.Label();
			this._tbFinishM = new System.Windows.Forms.TextBox();
			this._label7 = new System.Windows.Forms.Label();
			this._cbIsContinous = new System.Windows.Forms.CheckBox();
			this._llObservation = new System.Windows.Forms.LinkLabel();
			this._llObservationReportText = new System.Windows.Forms.LinkLabel();
			this._label4 = new System.Windows.Forms.Label();
			this._cboxChange = new System.Windows.Forms.ComboBox();
			this._lbChangeText = new System.Windows.Forms.Label();
			this._label8 = new System.Windows.Forms.Label();
			this._tbMm2Value = new System.Windows.Forms.TextBox();
			this._lbMmText = new System.Windows.Forms.Label();
			this._tbMm1Value = new System.Windows.Forms.TextBox();
			this._label6 = new System.Windows.Forms.Label();
			this._lbPercentageText = new System.Windows.Forms.Label();
			this._tbPercentage = new System.Windows.Forms.TextBox();
			this._label5 = new System.Windows.Forms.Label();
			this._tbClockTo = new System.Windows.Forms.TextBox();
			this._tbClockFrom = new System.Windows.Forms.TextBox();
			this._tbPos = new System.Windows.Forms.ComboBox();
			this._label3 = new System.Windows.Forms.Label();
			this._label2 = new System.Windows.Forms.Label();
			this._label1 = new System.Windows.Forms.Label();
			this._tbSpecifics = new ExtendedTextBox.ExtTextBox();
			this.lvContinuousDefects = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addChangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this._err)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
			this._pnlControls.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _cbOk
			// 
			this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbOk.Location = new System.Drawing.Point(456, 474);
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
			this._cbCancel.Location = new System.Drawing.Point(544, 474);
			this._cbCancel.Name = "_cbCancel";
			this._cbCancel.Size = new System.Drawing.Size(75, 23);
			this._cbCancel.TabIndex = 2;
			this._cbCancel.Text = "Cancel";
			this._cbCancel.Click += new System.EventHandler(this.cbCancel_Click);
			// 
			// _err
			// 
			this._err.ContainerControl = this;
			// 
			// _cbNextNew
			// 
			this._cbNextNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbNextNew.Location = new System.Drawing.Point(456, 506);
			this._cbNextNew.Name = "_cbNextNew";
			this._cbNextNew.Size = new System.Drawing.Size(160, 23);
			this._cbNextNew.TabIndex = 1;
			this._cbNextNew.Text = "&Next New Observation";
			this._cbNextNew.Click += new System.EventHandler(this.cbNextNew_Click);
			// 
			// _toolTip1
			// 
			this._toolTip1.IsBalloon = true;
			// 
			// _pictureBox1
			// 
			this._pictureBox1.Image = global::Lorvolia.Properties.Resources.lorvolia300;
			this._pictureBox1.Location = new System.Drawing.Point(8, 480);
			this._pictureBox1.Name = "_pictureBox1";
			this._pictureBox1.Size = new System.Drawing.Size(188, 50);
			this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._pictureBox1.TabIndex = 5;
			this._pictureBox1.TabStop = false;
			// 
			// _cBoxChnageCodes
			// 
			this._cBoxChnageCodes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cBoxChnageCodes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cBoxChnageCodes.FormattingEnabled = true;
			this._cBoxChnageCodes.Items.AddRange(new object[] {
            "No"});
			this._cBoxChnageCodes.Location = new System.Drawing.Point(259, 195);
			this._cBoxChnageCodes.Name = "_cBoxChnageCodes";
			this._cBoxChnageCodes.Size = new System.Drawing.Size(121, 21);
			this._cBoxChnageCodes.TabIndex = 75;
			this._cBoxChnageCodes.Visible = false;
			this._cBoxChnageCodes.SelectedIndexChanged += new System.EventHandler(this.cBoxChnageCodes_SelectedIndexChanged);
			// 
			// _label15
			// 
			this._label15.Location = new System.Drawing.Point(19, 199);
			this._label15.Name = "_label15";
			this._label15.Size = new System.Drawing.Size(32, 14);
			this._label15.TabIndex = 73;
			this._label15.Text = "&Code";
			// 
			// _tbQuickCode
			// 
			this._tbQuickCode.BackColor = System.Drawing.Color.LightGreen;
			this._tbQuickCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._tbQuickCode.Enabled = false;
			this._tbQuickCode.Location = new System.Drawing.Point(51, 196);
			this._tbQuickCode.Name = "_tbQuickCode";
			this._tbQuickCode.Size = new System.Drawing.Size(104, 20);
			this._tbQuickCode.TabIndex = 71;
			// 
			// _pnlControls
			// 
			this._pnlControls.BackColor = System.Drawing.SystemColors.ControlLight;
			this._pnlControls.Controls.Add(this._lvCodes);
			this._pnlControls.Controls.Add(this._txtVideoRef);
			this._pnlControls.Controls.Add(this._label16);
			this._pnlControls.Controls.Add(this._cBoxJoint);
			this._pnlControls.Controls.Add(this._label11);
			this._pnlControls.Controls.Add(this._label14);
			this._pnlControls.Controls.Add(this._label13);
			this._pnlControls.Controls.Add(this._label12);
			this._pnlControls.Controls.Add(this._tbFinishInches);
			this._pnlControls.Controls.Add(this._tbStartInches);
			this._pnlControls.Controls.Add(this._tbFinishFeet);
			this._pnlControls.Controls.Add(this._tbStartFeet);
			this._pnlControls.Controls.Add(this._label10);
			this._pnlControls.Controls.Add(this._lblmmAnd);
			this._pnlControls.Controls.Add(this._tbFinishM);
			this._pnlControls.Controls.Add(this._label7);
			this._pnlControls.Controls.Add(this._cbIsContinous);
			this._pnlControls.Controls.Add(this._llObservation);
			this._pnlControls.Controls.Add(this._llObservationReportText);
			this._pnlControls.Controls.Add(this._label4);
			this._pnlControls.Controls.Add(this._cboxChange);
			this._pnlControls.Controls.Add(this._lbChangeText);
			this._pnlControls.Controls.Add(this._label8);
			this._pnlControls.Controls.Add(this._tbMm2Value);
			this._pnlControls.Controls.Add(this._lbMmText);
			this._pnlControls.Controls.Add(this._tbMm1Value);
			this._pnlControls.Controls.Add(this._label6);
			this._pnlControls.Controls.Add(this._lbPercentageText);
			this._pnlControls.Controls.Add(this._tbPercentage);
			this._pnlControls.Controls.Add(this._label5);
			this._pnlControls.Controls.Add(this._tbClockTo);
			this._pnlControls.Controls.Add(this._tbClockFrom);
			this._pnlControls.Controls.Add(this._tbPos);
			this._pnlControls.Controls.Add(this._label3);
			this._pnlControls.Controls.Add(this._label2);
			this._pnlControls.Controls.Add(this._label1);
			this._pnlControls.Location = new System.Drawing.Point(12, 219);
			this._pnlControls.Name = "_pnlControls";
			this._pnlControls.Size = new System.Drawing.Size(592, 250);
			this._pnlControls.TabIndex = 74;
			// 
			// _lvCodes
			// 
			this._lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader1,
            this._columnHeader2,
            this._columnHeader3});
			this._lvCodes.FullRowSelect = true;
			this._lvCodes.GridLines = true;
			this._lvCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._lvCodes.HideSelection = false;
			this._lvCodes.Location = new System.Drawing.Point(547, 109);
			this._lvCodes.MultiSelect = false;
			this._lvCodes.Name = "_lvCodes";
			this._lvCodes.Size = new System.Drawing.Size(10, 10);
			this._lvCodes.TabIndex = 77;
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
			this._columnHeader2.Width = 141;
			// 
			// _columnHeader3
			// 
			this._columnHeader3.Text = "Grade";
			// 
			// _txtVideoRef
			// 
			this._txtVideoRef.BackColor = System.Drawing.SystemColors.Window;
			this._txtVideoRef.Location = new System.Drawing.Point(473, 7);
			this._txtVideoRef.MaxLength = 10;
			this._txtVideoRef.Name = "_txtVideoRef";
			this._txtVideoRef.Size = new System.Drawing.Size(100, 20);
			this._txtVideoRef.TabIndex = 1;
			this._txtVideoRef.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._txtVideoRef.Validating += new System.ComponentModel.CancelEventHandler(this._txtVideoRef_Validating);
			// 
			// _label16
			// 
			this._label16.AutoSize = true;
			this._label16.Location = new System.Drawing.Point(409, 12);
			this._label16.Name = "_label16";
			this._label16.Size = new System.Drawing.Size(54, 13);
			this._label16.TabIndex = 66;
			this._label16.Text = "Video Ref";
			// 
			// _cBoxJoint
			// 
			this._cBoxJoint.AutoSize = true;
			this._cBoxJoint.BackColor = System.Drawing.SystemColors.Window;
			this._cBoxJoint.Location = new System.Drawing.Point(10, 5);
			this._cBoxJoint.Name = "_cBoxJoint";
			this._cBoxJoint.Size = new System.Drawing.Size(95, 17);
			this._cBoxJoint.TabIndex = 0;
			this._cBoxJoint.Text = "Defect at Joint";
			this._cBoxJoint.UseVisualStyleBackColor = false;
			this._cBoxJoint.CheckedChanged += new System.EventHandler(this.cBoxJoint_CheckedChanged);
			this._cBoxJoint.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._cBoxJoint.Validating += new System.ComponentModel.CancelEventHandler(this.cBoxJoint_Validating);
			// 
			// _label11
			// 
			this._label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label11.Location = new System.Drawing.Point(216, 59);
			this._label11.Name = "_label11";
			this._label11.Size = new System.Drawing.Size(8, 16);
			this._label11.TabIndex = 63;
			this._label11.Text = "\"";
			// 
			// _label14
			// 
			this._label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label14.Location = new System.Drawing.Point(488, 59);
			this._label14.Name = "_label14";
			this._label14.Size = new System.Drawing.Size(8, 16);
			this._label14.TabIndex = 62;
			this._label14.Text = "\'";
			// 
			// _label13
			// 
			this._label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label13.Location = new System.Drawing.Point(176, 59);
			this._label13.Name = "_label13";
			this._label13.Size = new System.Drawing.Size(8, 16);
			this._label13.TabIndex = 61;
			this._label13.Text = "\'";
			// 
			// _label12
			// 
			this._label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label12.Location = new System.Drawing.Point(536, 59);
			this._label12.Name = "_label12";
			this._label12.Size = new System.Drawing.Size(8, 16);
			this._label12.TabIndex = 60;
			this._label12.Text = "\"";
			// 
			// _tbFinishInches
			// 
			this._tbFinishInches.Enabled = false;
			this._tbFinishInches.Location = new System.Drawing.Point(506, 59);
			this._tbFinishInches.MaxLength = 2;
			this._tbFinishInches.Name = "_tbFinishInches";
			this._tbFinishInches.Size = new System.Drawing.Size(23, 20);
			this._tbFinishInches.TabIndex = 23;
			this._tbFinishInches.TabStop = false;
			this._tbFinishInches.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbFinishInches.Leave += new System.EventHandler(this.tbImperial_TextChanged);
			// 
			// _tbStartInches
			// 
			this._tbStartInches.Location = new System.Drawing.Point(192, 59);
			this._tbStartInches.MaxLength = 2;
			this._tbStartInches.Name = "_tbStartInches";
			this._tbStartInches.Size = new System.Drawing.Size(20, 20);
			this._tbStartInches.TabIndex = 21;
			this._tbStartInches.TabStop = false;
			this._tbStartInches.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbStartInches.Leave += new System.EventHandler(this.tbImperial_TextChanged);
			// 
			// _tbFinishFeet
			// 
			this._tbFinishFeet.BackColor = System.Drawing.SystemColors.Window;
			this._tbFinishFeet.Enabled = false;
			this._tbFinishFeet.Location = new System.Drawing.Point(424, 59);
			this._tbFinishFeet.MaxLength = 200;
			this._tbFinishFeet.Name = "_tbFinishFeet";
			this._tbFinishFeet.Size = new System.Drawing.Size(64, 20);
			this._tbFinishFeet.TabIndex = 3;
			this._tbFinishFeet.TabStop = false;
			this._tbFinishFeet.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbFinishFeet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbFinishFeet.Leave += new System.EventHandler(this.tbImperial_TextChanged);
			// 
			// _tbStartFeet
			// 
			this._tbStartFeet.BackColor = System.Drawing.SystemColors.Window;
			this._tbStartFeet.Location = new System.Drawing.Point(112, 59);
			this._tbStartFeet.MaxLength = 200;
			this._tbStartFeet.Name = "_tbStartFeet";
			this._tbStartFeet.Size = new System.Drawing.Size(64, 20);
			this._tbStartFeet.TabIndex = 2;
			this._tbStartFeet.TabStop = false;
			this._tbStartFeet.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbStartFeet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbStartFeet.Leave += new System.EventHandler(this.tbImperial_TextChanged);
			// 
			// _label10
			// 
			this._label10.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label10.Location = new System.Drawing.Point(432, 155);
			this._label10.Name = "_label10";
			this._label10.Size = new System.Drawing.Size(24, 23);
			this._label10.TabIndex = 53;
			this._label10.Text = "mm";
			// 
			// _lblmmAnd
			// 
			this._lblmmAnd.BackColor = System.Drawing.SystemColors.ControlLight;
			this._lblmmAnd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblmmAnd.Location = new System.Drawing.Point(254, 154);
			this._lblmmAnd.Name = "_lblmmAnd";
			this._lblmmAnd.Size = new System.Drawing.Size(60, 16);
			this._lblmmAnd.TabIndex = 52;
			this._lblmmAnd.Text = "AND";
			// 
			// _tbFinishM
			// 
			this._tbFinishM.BackColor = System.Drawing.SystemColors.Window;
			this._tbFinishM.Enabled = false;
			this._tbFinishM.Location = new System.Drawing.Point(424, 83);
			this._tbFinishM.MaxLength = 200;
			this._tbFinishM.Name = "_tbFinishM";
			this._tbFinishM.Size = new System.Drawing.Size(104, 20);
			this._tbFinishM.TabIndex = 6;
			this._tbFinishM.Tag = "required";
			this._tbFinishM.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbFinishM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
			this._tbFinishM.Leave += new System.EventHandler(this.tbMetric_TextChanged);
			// 
			// _label7
			// 
			this._label7.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label7.Location = new System.Drawing.Point(320, 83);
			this._label7.Name = "_label7";
			this._label7.Size = new System.Drawing.Size(100, 23);
			this._label7.TabIndex = 51;
			this._label7.Text = "Finish (m)";
			// 
			// _cbIsContinous
			// 
			this._cbIsContinous.BackColor = System.Drawing.SystemColors.ControlLight;
			this._cbIsContinous.Location = new System.Drawing.Point(232, 83);
			this._cbIsContinous.Name = "_cbIsContinous";
			this._cbIsContinous.Size = new System.Drawing.Size(88, 24);
			this._cbIsContinous.TabIndex = 5;
			this._cbIsContinous.Text = "Continuous";
			this._cbIsContinous.UseVisualStyleBackColor = false;
			this._cbIsContinous.CheckedChanged += new System.EventHandler(this.cbIsContinous_CheckedChanged);
			// 
			// _llObservation
			// 
			this._llObservation.BackColor = System.Drawing.SystemColors.ControlLight;
			this._llObservation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._llObservation.Location = new System.Drawing.Point(8, 25);
			this._llObservation.Name = "_llObservation";
			this._llObservation.Size = new System.Drawing.Size(568, 16);
			this._llObservation.TabIndex = 49;
			// 
			// _llObservationReportText
			// 
			this._llObservationReportText.BackColor = System.Drawing.SystemColors.ControlLight;
			this._llObservationReportText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._llObservationReportText.Location = new System.Drawing.Point(8, 43);
			this._llObservationReportText.Name = "_llObservationReportText";
			this._llObservationReportText.Size = new System.Drawing.Size(360, 16);
			this._llObservationReportText.TabIndex = 48;
			// 
			// _label4
			// 
			this._label4.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label4.Location = new System.Drawing.Point(8, 203);
			this._label4.Name = "_label4";
			this._label4.Size = new System.Drawing.Size(100, 23);
			this._label4.TabIndex = 46;
			this._label4.Text = "Comments";
			// 
			// _cboxChange
			// 
			this._cboxChange.BackColor = System.Drawing.Color.LightGreen;
			this._cboxChange.ItemHeight = 13;
			this._cboxChange.Location = new System.Drawing.Point(216, 179);
			this._cboxChange.MaxLength = 100;
			this._cboxChange.Name = "_cboxChange";
			this._cboxChange.Size = new System.Drawing.Size(216, 21);
			this._cboxChange.TabIndex = 12;
			this._cboxChange.Tag = "required";
			this._cboxChange.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			// 
			// _lbChangeText
			// 
			this._lbChangeText.BackColor = System.Drawing.SystemColors.ControlLight;
			this._lbChangeText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbChangeText.Location = new System.Drawing.Point(8, 179);
			this._lbChangeText.Name = "_lbChangeText";
			this._lbChangeText.Size = new System.Drawing.Size(100, 23);
			this._lbChangeText.TabIndex = 44;
			// 
			// _label8
			// 
			this._label8.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label8.Location = new System.Drawing.Point(112, 179);
			this._label8.Name = "_label8";
			this._label8.Size = new System.Drawing.Size(100, 23);
			this._label8.TabIndex = 42;
			this._label8.Text = "Changes To";
			// 
			// _tbMm2Value
			// 
			this._tbMm2Value.BackColor = System.Drawing.Color.LightGreen;
			this._tbMm2Value.Location = new System.Drawing.Point(320, 153);
			this._tbMm2Value.MaxLength = 200;
			this._tbMm2Value.Name = "_tbMm2Value";
			this._tbMm2Value.Size = new System.Drawing.Size(104, 20);
			this._tbMm2Value.TabIndex = 11;
			this._tbMm2Value.Tag = "required";
			this._tbMm2Value.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbMm2Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbMm2Value.Validating += new System.ComponentModel.CancelEventHandler(this.tbMM1Value_Validating);
			// 
			// _lbMmText
			// 
			this._lbMmText.BackColor = System.Drawing.SystemColors.ControlLight;
			this._lbMmText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbMmText.Location = new System.Drawing.Point(8, 157);
			this._lbMmText.Name = "_lbMmText";
			this._lbMmText.Size = new System.Drawing.Size(104, 16);
			this._lbMmText.TabIndex = 40;
			// 
			// _tbMm1Value
			// 
			this._tbMm1Value.BackColor = System.Drawing.Color.LightGreen;
			this._tbMm1Value.Location = new System.Drawing.Point(112, 155);
			this._tbMm1Value.MaxLength = 200;
			this._tbMm1Value.Name = "_tbMm1Value";
			this._tbMm1Value.Size = new System.Drawing.Size(99, 20);
			this._tbMm1Value.TabIndex = 10;
			this._tbMm1Value.Tag = "required";
			this._tbMm1Value.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbMm1Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbMm1Value.Validating += new System.ComponentModel.CancelEventHandler(this.tbMM1Value_Validating);
			// 
			// _label6
			// 
			this._label6.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label6.Location = new System.Drawing.Point(224, 154);
			this._label6.Name = "_label6";
			this._label6.Size = new System.Drawing.Size(24, 23);
			this._label6.TabIndex = 38;
			this._label6.Text = "mm";
			// 
			// _lbPercentageText
			// 
			this._lbPercentageText.BackColor = System.Drawing.SystemColors.ControlLight;
			this._lbPercentageText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbPercentageText.Location = new System.Drawing.Point(232, 131);
			this._lbPercentageText.Name = "_lbPercentageText";
			this._lbPercentageText.Size = new System.Drawing.Size(192, 16);
			this._lbPercentageText.TabIndex = 37;
			// 
			// _tbPercentage
			// 
			this._tbPercentage.BackColor = System.Drawing.Color.LightGreen;
			this._tbPercentage.Location = new System.Drawing.Point(112, 131);
			this._tbPercentage.MaxLength = 3;
			this._tbPercentage.Name = "_tbPercentage";
			this._tbPercentage.Size = new System.Drawing.Size(99, 20);
			this._tbPercentage.TabIndex = 9;
			this._tbPercentage.Tag = "required";
			this._tbPercentage.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbPercentage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbPercentage.Validating += new System.ComponentModel.CancelEventHandler(this.tbPercentage_Validating);
			// 
			// _label5
			// 
			this._label5.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label5.Location = new System.Drawing.Point(8, 131);
			this._label5.Name = "_label5";
			this._label5.Size = new System.Drawing.Size(100, 23);
			this._label5.TabIndex = 35;
			this._label5.Text = "Percentage";
			// 
			// _tbClockTo
			// 
			this._tbClockTo.BackColor = System.Drawing.Color.LightGreen;
			this._tbClockTo.Location = new System.Drawing.Point(320, 107);
			this._tbClockTo.MaxLength = 2;
			this._tbClockTo.Name = "_tbClockTo";
			this._tbClockTo.Size = new System.Drawing.Size(104, 20);
			this._tbClockTo.TabIndex = 8;
			this._tbClockTo.Tag = "required";
			this._tbClockTo.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbClockTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbClockTo.Validating += new System.ComponentModel.CancelEventHandler(this.tbClockFrom_Validating);
			// 
			// _tbClockFrom
			// 
			this._tbClockFrom.BackColor = System.Drawing.Color.LightGreen;
			this._tbClockFrom.Location = new System.Drawing.Point(112, 107);
			this._tbClockFrom.MaxLength = 2;
			this._tbClockFrom.Name = "_tbClockFrom";
			this._tbClockFrom.Size = new System.Drawing.Size(100, 20);
			this._tbClockFrom.TabIndex = 7;
			this._tbClockFrom.Tag = "required";
			this._tbClockFrom.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbClockFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
			this._tbClockFrom.Validating += new System.ComponentModel.CancelEventHandler(this.tbClockFrom_Validating);
			// 
			// _tbPos
			// 
			this._tbPos.BackColor = System.Drawing.Color.LightGreen;
			this._tbPos.Location = new System.Drawing.Point(112, 83);
			this._tbPos.MaxLength = 200;
			this._tbPos.Name = "_tbPos";
			this._tbPos.Size = new System.Drawing.Size(100, 20);
			this._tbPos.TabIndex = 4;
			this._tbPos.Tag = "required";
			this._tbPos.EnabledChanged += new System.EventHandler(this.field_EnabledChanged);
			this._tbPos.TextChanged += new System.EventHandler(this.tbMetric_TextChanged);
			this._tbPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
			this._tbPos.Leave += new System.EventHandler(this.tbMetric_TextChanged);
			// 
			// _label3
			// 
			this._label3.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label3.Location = new System.Drawing.Point(232, 107);
			this._label3.Name = "_label3";
			this._label3.Size = new System.Drawing.Size(64, 23);
			this._label3.TabIndex = 29;
			this._label3.Text = "To (Clock)";
			// 
			// _label2
			// 
			this._label2.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label2.Location = new System.Drawing.Point(8, 107);
			this._label2.Name = "_label2";
			this._label2.Size = new System.Drawing.Size(100, 23);
			this._label2.TabIndex = 28;
			this._label2.Text = "From/At (Clock)";
			// 
			// _label1
			// 
			this._label1.BackColor = System.Drawing.SystemColors.ControlLight;
			this._label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._label1.Location = new System.Drawing.Point(8, 83);
			this._label1.Name = "_label1";
			this._label1.Size = new System.Drawing.Size(100, 23);
			this._label1.TabIndex = 27;
			this._label1.Text = "Position (m)";
			// 
			// _tbSpecifics
			// 
			this._tbSpecifics.AcceptsReturn = false;
			this._tbSpecifics.AcceptsTab = false;
			this._tbSpecifics.BackColor = System.Drawing.SystemColors.Window;
			this._tbSpecifics.ChangedColour = System.Drawing.Color.Empty;
			this._tbSpecifics.Location = new System.Drawing.Point(108, 422);
			this._tbSpecifics.MaxLength = 400;
			this._tbSpecifics.Name = "_tbSpecifics";
			this._tbSpecifics.OriginalText = "";
			this._tbSpecifics.Size = new System.Drawing.Size(432, 40);
			this._tbSpecifics.SpellCheck = true;
			this._tbSpecifics.TabIndex = 13;
			this._tbSpecifics.TextCase = System.Windows.Forms.CharacterCasing.Normal;
			this._tbSpecifics.TextType = ExtendedTextBox.ExtTextBox.TextTypes.alpha_numeric;
			this._tbSpecifics.Wrapping = false;
			this._tbSpecifics.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSpecifics_KeyPress);
			// 
			// lvContinuousDefects
			// 
			this.lvContinuousDefects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader3});
			this.lvContinuousDefects.ContextMenuStrip = this.contextMenuStrip1;
			this.lvContinuousDefects.FullRowSelect = true;
			this.lvContinuousDefects.GridLines = true;
			this.lvContinuousDefects.HideSelection = false;
			this.lvContinuousDefects.Location = new System.Drawing.Point(12, 12);
			this.lvContinuousDefects.MultiSelect = false;
			this.lvContinuousDefects.Name = "lvContinuousDefects";
			this.lvContinuousDefects.Size = new System.Drawing.Size(592, 177);
			this.lvContinuousDefects.TabIndex = 76;
			this.lvContinuousDefects.UseCompatibleStateImageBehavior = false;
			this.lvContinuousDefects.View = System.Windows.Forms.View.Details;
			this.lvContinuousDefects.SelectedIndexChanged += new System.EventHandler(this.lvContinuousDefects_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Position";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Code";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Ext";
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Description";
			this.columnHeader3.Width = 458;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem,
            this.addChangeToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(141, 48);
			// 
			// removeToolStripMenuItem
			// 
			this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
			this.removeToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.removeToolStripMenuItem.Text = "Remove";
			// 
			// addChangeToolStripMenuItem
			// 
			this.addChangeToolStripMenuItem.Name = "addChangeToolStripMenuItem";
			this.addChangeToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
			this.addChangeToolStripMenuItem.Text = "Add Change";
			// 
			// FrmContinuousDefect
			// 
			this.AcceptButton = this._cbOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cbCancel;
			this.ClientSize = new System.Drawing.Size(630, 533);
			this.Controls.Add(this.lvContinuousDefects);
			this.Controls.Add(this._cBoxChnageCodes);
			this.Controls.Add(this._label15);
			this.Controls.Add(this._tbQuickCode);
			this.Controls.Add(this._pnlControls);
			this.Controls.Add(this._cbNextNew);
			this.Controls.Add(this._pictureBox1);
			this.Controls.Add(this._cbCancel);
			this.Controls.Add(this._cbOk);
			this.Controls.Add(this._tbSpecifics);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(650, 576);
			this.MinimumSize = new System.Drawing.Size(650, 576);
			this.Name = "FrmContinuousDefect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Continuous Defect";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmObservation_Load);
			this.Shown += new System.EventHandler(this.frmObservation_Shown);
			((System.ComponentModel.ISupportInitialize)(this._err)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
			this._pnlControls.ResumeLayout(false);
			this._pnlControls.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// The order here matters: codes must be listed before a code can be selected, _dr must
		/// exist before fields are copied, and the chain list is built last because it reads _dr.
		/// </summary>
		private void frmObservation_Load(object sender, System.EventArgs e)
		{
			// The definitions are fetched fresh each time the form loads. Codes, Profiles and
			// ProfileMembership are read from this set.
			_dsObs = new DataSet();
			try
			{
				DataManager.GetObservationSpecifics(ref _dsObs);
				string activeProfile = "";
				try
				{
					// Select returns an empty array when no profile is active. Indexing it throws,
					// the empty catch swallows that, and activeProfile stays "".
					activeProfile = _dsObs.Tables["Profiles"].Select("Active = true")[0]["Name"].ToString();
				}
				catch 
				{
				}
				if (activeProfile != "" && !_bNode)
				{
					Array.Reverse(_dsObs.Tables["ProfileMembership"].Select("ProfileName = '" + activeProfile.Replace("'", "''") + "'"));
				}

				// Relies on _bNode and _bStart already being set by the constructor, since they
				// decide which codes are listed.
				RefreshCodes();
			
				if(_bNew) // Add new observation
				{
					// A fresh row with the table's schema and defaults. It stays detached until
					// ValidateAndSave or cbNextNew_Click loads its values.
					_dr = _dsMain.Tables["Observations"].NewRow();
					try // get max index
					{
                        // With exactly two rows for this header, the new index is 1. Otherwise it
                        // is one above the highest index below 9999, which keeps 9999 free for the
                        // end node.
                        if (_dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex).Length == 2)
                            NObservationIndex = 1;
                        else
                        {
                            // For example, with indices 0, 1, 2 and 9999 on this header, the
                            // filter excludes 9999, sorts the rest descending, and reads 2. The
                            // increment below then gives 3.
                            NObservationIndex = (int)_dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex, "ObservationIndex DESC")[0]["ObservationIndex"];

                            // The video reference is only fetched from the main form in this
                            // branch, so a header with exactly two rows starts with a blank
                            // reference.
                            _txtVideoRef.Text = FrmMain.GetInstance().GetVideoRef();

                            // Values longer than seven characters lose their first character, so
                            // "01:23:45" becomes "1:23:45" and matches the h:mm:ss pattern checked
                            // on validation.
                            if (_txtVideoRef.Text.Length > 7)
                            {
                                _txtVideoRef.Text = _txtVideoRef.Text.Remove(0, 1);
                            }

                            NObservationIndex++;
                        }
					}
					catch (Exception ex)
					{
						// On failure the message is shown and the index keeps its previous value,
						// which is then written into the row.
						MessageBox.Show(ex.Message);
					}
					_dr["ObservationIndex"] = ObservationIndex;
					_dr["HeaderIndex"] = _nHeaderIndex;

                    if (_tbQuickCode.Text == "")
					{
                        // A continuation copies code and position from the original observation.
                        // Otherwise the lookup uses the index one below the new one: new index 5
                        // reads row 4.
                        int offset = _isContinuationPassThrough ? 0 : 1;
                        int index = _isContinuationPassThrough ? _originalObsIndex : ObservationIndex;
						try
						{
                            // When no row matches, indexing the empty result throws and the empty
                            // catch leaves the code and position blank.
                            _tbQuickCode.Text = (string)_dsMain.Tables["Observations"].Select($"ObservationIndex = {index - offset} AND HeaderIndex = {_nHeaderIndex}")[0]["Code"];
							if (_sOcr == "")
							{
                                _tbPos.Text = _dsMain.Tables["Observations"].Select($"ObservationIndex = {index - offset} AND HeaderIndex = {_nHeaderIndex}")[0]["Posistion"].ToString();
							}
							// Selecting the code box puts the caret there, so the user can change
							// the copied code at once.
							_tbQuickCode.Select();
						}
						catch{}
					}
                    // Only continuations carry the caller's joint state. Ticking the box fires
                    // cBoxJoint_CheckedChanged, which copies the flag onto the chain rows.
                    if (_isContinuationPassThrough && _atJoint)
                    {
                        _cBoxJoint.Checked = true;
                    }
				}
                else //  Edit existing observation
				{
					// In edit mode the fields are filled from the stored row instead of from the
					// row below.
					SetupEdit();
				}

				_tbQuickCode.Select();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
			// Set selected index
			if (_dr["Code"].ToString() != "")
			{		
				
				// Selecting a list item fires lvCodes_SelectedIndexChanged, which enables the
				// fields for that code and fills their labels and defaults.
				try
				{
					foreach(ListViewItem lvi in _lvCodes.Items)
					{
						if (lvi.Text == _dr["Code"].ToString())
						{
							lvi.Selected = true;
							_lvCodes.EnsureVisible(lvi.Index);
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
				// With no stored code and no typed code, the first listed code is picked. An empty
				// list leaves nothing selected and Validate reports it.
				if (_lvCodes.Items.Count > 0)
				{
                    if (_tbQuickCode.Text == "")
					{
						_lvCodes.Items[0].Selected = true;	
					}
					else
					{
						try
						{
							foreach(ListViewItem lvi in _lvCodes.Items)
							{
                                if (lvi.Text == _tbQuickCode.Text)
								{
									lvi.Selected = true;
									_lvCodes.EnsureVisible(lvi.Index);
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

			// The finish field follows the continuous flag that SetupEdit may have set. For a new
			// row the box starts unchecked, so the field stays off.
			_tbFinishM.Enabled = _cbIsContinous.Checked;
		   
			if (_isContinuationPassThrough)
			{
				// This runs after the code is selected, so the dropdown selection it makes copies
				// the start row's values over anything set above.
				ContinuationSetup();
			}

			// Suggestions draw on the codes loaded by RefreshCodes. ProcessCmdKey later switches
			// the mode to Suggest.
			_tbQuickCode.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			_tbQuickCode.AutoCompleteSource = AutoCompleteSource.CustomSource;
			_tbQuickCode.AutoCompleteCustomSource = _autoComplete;

			_tbQuickCode.Focus();
			_tbQuickCode.Select();
			// Built last because it reads _dr's extension and index to choose which chain entry to
			// select.
			PopulateDefectChain();
		}

		/// <summary>
		/// Copies the stored row into the fields. It is called from Load for edits and again
		/// whenever another chain row is picked.
		/// </summary>
		private void SetupEdit()
		{
			// The row must exist, since the first match is taken by index. This replaces any _dr
			// set earlier by PopulateContinuousDefectOptions with the same row.
			_dr = _dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex.ToString() + " AND ObservationIndex = " + ObservationIndex.ToString())[0];
			// Kept so the save can release this code's reference before it counts the selected
			// one.
			_sOldCode = _dr["Code"].ToString();

			// Stored zeros are shown as blank fields, and ValidateAndSave writes blanks back as 0.
			_tbPos.Text = $"{_dr["Posistion"]:0.00}";
			// The "00" format pads single digits, so 3 shows as "03". A stored 0 gives "00", which
			// is then cleared.
			_tbClockFrom.Text = $"{_dr["ClockFromAt"]:00}";
			if (_tbClockFrom.Text == "00")
			{
				_tbClockFrom.Text = "";
			}
			_tbClockTo.Text = $"{_dr["ClockFromTo"]:00}";
			if (_tbClockTo.Text == "00")
			{
				_tbClockTo.Text = "";
			}
			// DefectEnd is written by ToString, so a stored 0 is matched here only as the text
			// "0".
			_tbFinishM.Text = _dr["DefectEnd"].ToString();
			if (_tbFinishM.Text == "0")
			{
				_tbFinishM.Text = "";
			}
			_tbMm1Value.Text = _dr["mm1"].ToString();
			if (_tbMm1Value.Text == "0") 
			{
				_tbMm1Value.Text = "";
			}
			_tbMm2Value.Text = _dr["mm2"].ToString();
			if (_tbMm2Value.Text == "0")
			{
				_tbMm2Value.Text = "";
			}
			_tbPercentage.Text = $"{_dr["Percentage"]:00}";
			// A WL row keeps "00", because 0 is a valid water level and Validate accepts it.
			if ((_tbPercentage.Text == "00") && (_sOldCode.Trim() != "WL")) 
			{
				_tbPercentage.Text = "";
			}
			_tbSpecifics.Text = _dr["Comments"].ToString();
			_cboxChange.Text = _dr["ChagesTo"].ToString();
			try
			{
				// A DBNull value cannot be cast to bool, so the catch shows the row as not
				// continuous.
				_cbIsContinous.Checked = (bool)_dr["isContinous"];
			}
			catch
			{
				_cbIsContinous.Checked = false;
			}
            // A null joint value reads as unchecked, and the cast only runs when the value is
            // present.
            _cBoxJoint.Checked = _dr["Joint"] != DBNull.Value && ((bool)_dr["Joint"]);
            _txtVideoRef.Text = _dr["VideoRef"] == DBNull.Value ? "" : ((string)_dr["VideoRef"]);

            // Same trimming as for new rows in Load: a reference longer than seven characters
            // loses its first character.
            if (_txtVideoRef.Text.Length > 7)
            {
                _txtVideoRef.Text = _txtVideoRef.Text.Remove(0, 1);
            }

			// Node rows cannot be continuous, so the finish field and the flag are locked off.
			if (_bNode) // Adding a node
			{
				_tbFinishM.Enabled = false;
				_cbIsContinous.Enabled = false;
				_cbIsContinous.Checked = false;
			}

			_tbPos.Select();
			_tbFinishM.Select();
			
			// Editing saves through Save only. Turning off Next New also overrides Enable, which
			// the constructor called earlier.
			_cbNextNew.Enabled = false;
		}

		/// <summary>
		/// The decimal is written with the current culture's separator, which
		/// textBoxDecimal_KeyPress expects too.
		/// </summary>
		public void SetStartPos(decimal nVal)
		{
			_tbPos.Text = nVal.ToString();
		}

		/// <summary>
		/// Only the text is set. The code list follows when SetCodeToList runs, on Return or Tab in
		/// the code box.
		/// </summary>
		public void SetStartCode(string obCode)
		{
			_tbQuickCode.Text = obCode;
		}

		/// <summary>
		/// Called once, from Load. It fills _lvCodes and _autoComplete with the codes allowed for
		/// this form's mode.
		/// </summary>
		private void RefreshCodes()
		{
			_autoComplete.Clear();

			foreach (DataRow dr in _dsObs.Tables["Codes"].Rows)
			{
				// Values of deleted rows cannot be read, so these rows are skipped before any
				// column is touched.
				if (dr.RowState != DataRowState.Deleted)
				{
					// Ordinary observations list neither node type. A start-node form lists only
					// start-node codes and an end-node form only end-node codes.
					if (!_bNode)
					{
						// StartNode and EndNode are cast directly, so every code row must hold a
						// boolean in both.
						if (((bool)dr["StartNode"] == false) && ((bool)dr["EndNode"] == false))
						{
							ListViewItem lvi = new ListViewItem(dr["Code"].ToString());
							lvi.UseItemStyleForSubItems = false;
                            lvi.SubItems.Add(dr["Observation"].ToString());
							lvi.SubItems.Add(dr["Grade"].ToString());
							_lvCodes.Items.Add(lvi);
							_autoComplete.Add(dr["Code"].ToString());
						}
					}
					else
					{
						if (((bool)dr["StartNode"]) && (_bStart))
						{
							ListViewItem lvi = new ListViewItem(dr["Code"].ToString());
							lvi.UseItemStyleForSubItems = false;
                            lvi.SubItems.Add(dr["Observation"].ToString());
							lvi.SubItems.Add(dr["Grade"].ToString());
							_lvCodes.Items.Add(lvi);
							_autoComplete.Add(dr["Code"].ToString());
						}
						else if (((bool)dr["EndNode"]) && (!_bStart))
						{
							ListViewItem lvi = new ListViewItem(dr["Code"].ToString());
							lvi.UseItemStyleForSubItems = false;
                            lvi.SubItems.Add(dr["Observation"].ToString());
							lvi.SubItems.Add(dr["Grade"].ToString());
							_lvCodes.Items.Add(lvi);
							_autoComplete.Add(dr["Code"].ToString());
						}
					}
				}
			}
			// Both save buttons are enabled again after the codes are loaded.
			Enable();
		}

		/// <summary>
		/// Rebuilds the chain list from the start row and its changes in _dsMain. It is called at
		/// the end of Load and after the joint flag changes.
		/// </summary>
		private void PopulateDefectChain()
		{
			lvContinuousDefects.Items.Clear();
			// With includeStart set, the start row comes back too. The array is empty when _dr has
			// no extension or the row is not part of a chain.
			DataRow[] changeCodes = FetchChangeCodes(true);
			ListViewItem finish = null;
			string extension;
			foreach (DataRow change in changeCodes)
			{
				// The "00.00" format pads positions, so 3.5 shows as "03.50".
				var lvi = new ListViewItem($"{Convert.ToDouble(change["Posistion"]):00.00}");
				// The code's definition row is found by primary key, and FullCode combines it with
				// the chain row.
				lvi.SubItems.Add(ObservationCode.FullCode(change, _dsObs.Tables["Codes"].Rows.Find(change["Code"].ToString())));
				lvi.SubItems.Add(change["CodeExtension"].ToString());
				// The tag holds the boxed ObservationIndex from the row. Selection matching below
				// uses it, and lvContinuousDefects_SelectedIndexChanged casts it back to int.
				lvi.Tag = change["ObservationIndex"];
				lvi.SubItems.Add(ObservationCode.GenerateObservation(change, _dsObs.Tables["Codes"].Rows.Find(change["Code"].ToString()), true));
				lvContinuousDefects.Items.Add(lvi);


				// A finish row is built only from the start row. It uses _currentEndPos and the
				// same extension with S turned to F, so "S2" shows as "F2". It carries the start
				// row's ObservationIndex as its tag. It is added after the loop, so it always
				// lists last.
				if (change["CodeExtension"].ToString().StartsWith("S")) //start code
				{
					//Adding in finish at "_currentEndPos"
					if ((_currentEndPos > 0.00m) || (_isEnd == true))
					{
						finish = new ListViewItem($"{_currentEndPos:00.00}");
						finish.SubItems.Add(ObservationCode.FullCode(change, _dsObs.Tables["Codes"].Rows.Find(change["Code"].ToString())));
						finish.SubItems.Add(change["CodeExtension"].ToString().Replace("S", "F"));
						finish.Tag = change["ObservationIndex"];
						finish.SubItems.Add(ObservationCode.GenerateObservation(change, _dsObs.Tables["Codes"].Rows.Find(change["Code"].ToString()), true));
					}
				}

			}

			if (finish != null)
			{
				lvContinuousDefects.Items.Add(finish);
			}

			// The current row's extension, such as "S2" or "C2", picks the entry to highlight. A
			// row without one selects nothing in the first pass.
			extension = _dr["CodeExtension"].ToString();

			// When the form edits the defect's end, the finish row is selected instead of the
			// start row, because the two share an ObservationIndex.
			if (IsEnd)
			{
				extension = extension.Replace("S", "F");
			}

			// An entry is selected when its tag equals the current row's index and its Ext column
			// shows the same extension.
			foreach (ListViewItem value in lvContinuousDefects.Items)
			{
				if (value.Tag.Equals(_dr["ObservationIndex"]))
				{
					if (value.SubItems[2].Text == extension) 
					{
						value.Selected = true;
					}
					
				}
			}

			// The fallback only runs when the first pass found nothing, and it looks for an F
			// entry.
			if (lvContinuousDefects.SelectedItems.Count == 0)
            {

				foreach (ListViewItem value in lvContinuousDefects.Items)
				{
					if (value.Tag == _dr["ObservationIndex"] && value.SubItems[2].Text.StartsWith("F"))
					{
						value.Selected = true;
					}
				}
			}

        }

		/// <summary>
		/// Returns true only when exactly one code is selected, Validate passes and every field is
		/// copied and loaded into the table.
		/// </summary>
		protected bool ValidateAndSave()
		{
			if (_lvCodes.SelectedItems.Count == 1)
			{
				if (Validate())
				{
					// The code comes from the list selection, not from the code box text.
					_dr["Code"] = _lvCodes.SelectedItems[0].Text;
					try
					{
						// Text that cannot be converted stores 0 instead of failing, and the same
						// holds for each numeric field below.
						_dr["Posistion"] = Convert.ToDecimal(_tbPos.Text);
					}
					catch
					{
						_dr["Posistion"] = 0;
					}
					_dr["Comments"] = _tbSpecifics.Text;
					_dr["ChagesTo"] = _cboxChange.Text;
					_dr["IsContinous"] = _cbIsContinous.Checked;
					_dr["Joint"] = _cBoxJoint.Checked;
                    _dr["VideoRef"] = _txtVideoRef.Text;
					if (_bNew)
					{
						// Only new rows get a Frame of 0, so an edited row keeps its stored frame.
						_dr["Frame"] = 0;
					}
					try
					{
						// Blank fields store 0 through these catches, matching SetupEdit, which
						// shows stored zeros as blanks.
						_dr["ClockFromAt"] = Convert.ToInt32(_tbClockFrom.Text);
					}
					catch
					{
						_dr["ClockFromAt"] = 0;
					}
					try
					{
						_dr["ClockFromTo"] = Convert.ToInt32(_tbClockTo.Text);
					}
					catch
					{
						_dr["ClockFromTo"] = 0;
					}
					try
					{
						_dr["Percentage"] = Convert.ToInt32(_tbPercentage.Text);
					}
					catch
					{
						_dr["Percentage"] = 0;
					}
					try
					{
						_dr["mm1"] = Convert.ToInt32(_tbMm1Value.Text);
					}
					catch
					{
						_dr["mm1"] = 0;
					}
					try
					{
						_dr["mm2"] = Convert.ToInt32(_tbMm2Value.Text);
					}
					catch
					{
						_dr["mm2"] = 0;
					}

					try
					{
						_dr["DefectEnd"] = Convert.ToDecimal(_tbFinishM.Text);
					}
					catch
					{
						_dr["DefectEnd"] = 0;
					}

					// The old code's reference is dropped before the new one is added, so
					// re-saving the same code leaves the count unchanged.
					if (_sOldCode != "") // remove a reference in a custom observation
					{
						// For example, editing a row from AB to CD releases AB here and counts CD
						// in the branch below.
						DataManager.UpdateObservationRef(_sOldCode, false);
					}

					if (_cBoxChnageCodes.Text != "No")
					{
						// Specifics stores the start row's ObservationIndex, and only when exactly
						// one start row matches.
						var foundRow = _dsMain.Tables["Observations"].Select(string.Format("HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, _cBoxChnageCodes.Text));

						// When no start row or more than one matches, Specifics keeps its previous
						// value.
						if (foundRow.Length == 1)
						{
							var specificsRow = foundRow[0];
							_dr["Specifics"] = specificsRow["ObservationIndex"].ToString();
						}
						if (_sOldCode != "") // restore the reference removed above
						{
							// A change row only counts its code again when it had an old code
							// released above. A new change row adds no reference.
							DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
						}
                        if (_isContinuationPassThrough)
                        {
                            // A change saved from a continuation takes the "C" form of the start
                            // extension: "S2" is stored as "C2".
                            _dr["CodeExtension"] = _cBoxChnageCodes.Text.Replace("S","C");
                        }
					}
					else   // Add reference to observation
					{
						// For a new plain row _sOldCode is empty, so only this increment runs.
						DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
					}
                    // LoadDataRow with false replaces the row that has the same key, or adds a new
                    // one. The change stays pending, so Cancel's RejectChanges can still undo it.
                    _dsMain.Tables["Observations"].LoadDataRow(_dr.ItemArray, false); // adding the observation

					// Node codes are also written to the header's StartNodeType or EndNodeType.
					if (_bNode)
					{
						if (_bStart)
						{
							// The header row is found by its primary key. Writing the node code
							// here keeps the header in step with the node observation.
							_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["StartNodeType"] = _lvCodes.SelectedItems[0].Text;
						}
						else
						{
							_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["EndNodeType"] = _lvCodes.SelectedItems[0].Text;
						}
					}
				}
				else
				{
					// Validation failed. The field errors are already shown and nothing else is
					// written.
					return false;
				}
			}
			else
			{
				// No code, or more than one, is selected, so nothing is saved.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs every check and returns false if any one failed. It also moves focus and sets an
		/// ErrorProvider message on each field at fault.
		/// </summary>
		public bool Validate()
		{
			// ValidateChildren runs every child's Validating handler first. Each check below then
			// sets its own ErrorProvider message. Any non-empty sErr makes the whole validation
			// fail.
			if (this.ValidateChildren() == true)
			{
				string sErr = "";
				// Next New calls this method directly, so the code check is needed here as well as
				// in ValidateAndSave.
				if (_lvCodes.SelectedItems.Count < 1)
				{
					sErr = "A code must be selected";
					_err.SetError(_lvCodes, sErr);
				}
				else
				{
					_err.SetError(_lvCodes, "");

					if ((_tbClockFrom.Text != "") && (_tbClockFrom.Enabled))
					{
						// Disabled clock fields are skipped, so a code whose Clock flag is 0 never
						// fails here.
						if ((Convert.ToInt32(_tbClockFrom.Text) > 12) || (Convert.ToInt32(_tbClockFrom.Text) < 1))
						{
							sErr = "The clock value (If entered) must be between 1 and 12";
							_tbClockFrom.Focus();
							_err.SetError(_tbClockFrom, sErr);
						}
						else
						{
							_err.SetError(_tbClockFrom, "");
						}
					}

					if ((_tbClockTo.Text != "") && (_tbClockTo.Enabled))
					{
						if ((Convert.ToInt32(_tbClockTo.Text) > 12) || (Convert.ToInt32(_tbClockTo.Text) < 1))
						{
							sErr = "The clock value (If entered) must be between 1 and 12";
							_tbClockTo.Focus();
							_err.SetError(_tbClockTo, sErr);
						}
						else
						{
							_err.SetError(_tbClockTo, "");
						}
					}

					// An empty position skips the node range checks and the SA remark check in
					// this branch.
					if (_tbPos.Text == "")
					{
						sErr = "The position must be present.";
						_err.SetError(_tbPos, sErr);
						_tbPos.Focus();
					}
					else
					{
						_err.SetError(_tbPos, "");
						if (!_bNode) // normal observation
						{
							decimal startPos = default (decimal);
							try
							{
								// The start node is the row with ObservationIndex 0. If none is
								// found, startPos stays 0.
								startPos = Convert.ToDecimal(_dsMain.Tables["Observations"].Select("ObservationIndex = 0 AND HeaderIndex = " + _nHeaderIndex, "Posistion DESC")[0]["Posistion"].ToString());
							}
							catch{}
							// For example, with the start node at 2.50, a position of 2.00 fails
							// and 2.50 passes.
							if (Convert.ToDecimal(_tbPos.Text) < startPos)
							{
								sErr = "An observations position must not be before the start node's.";
								_err.SetError(_tbPos, sErr);
								_tbPos.Focus();
							}
						}

						if (_bNode && _bStart) // setting or adding a start node 
						{
							// -1 marks "no observation found", and the check below is then
							// skipped.
							decimal first = -1;
							try // finding the 1st index observation. 
							{
								// A start node may not lie beyond the nearest real observation,
								// meaning indices 1 to 9998.
								first = Convert.ToDecimal(_dsMain.Tables["Observations"].Select("ObservationIndex > 0 AND ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex, "Posistion ASC")[0]["Posistion"].ToString());
							}
							catch{}
							if (first != - 1) // if 1st observation found
							{
								// For example, with the nearest observation at 4.00, a start node
								// at 4.50 fails and 4.00 passes.
								if (Convert.ToDecimal(_tbPos.Text) > first)
								{
									sErr = "The start node position cannot exceed the position of any other observation.";
									_err.SetError(_tbPos, sErr);
									_tbPos.Focus();
								}
							}							
						}

						if (_bNode && !_bStart) // setting or adding an end node
						{
							decimal last = default (decimal);
							try
							{
								// The end node itself, index 9999, is excluded, so it is never
								// compared with its own stored position.
								last = Convert.ToDecimal(_dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex, "Posistion DESC")[0]["Posistion"].ToString());
							}
							catch{}
							// ****** Fix for continuous observation ******
							decimal lastEnd = -1;
							try // Find the last observations end point
							{
								// The end node must also clear the DefectEnd of the furthest
								// observation, so a continuous defect cannot run past it.
								lastEnd = Convert.ToDecimal(_dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex, "Posistion DESC")[0]["DefectEnd"].ToString());
							}
							catch{}
							// For example, if the furthest observation sits at 20.00 with
							// DefectEnd 25.00, the end node must be at 25.00 or more.
							if (lastEnd > last)
							{
								last = lastEnd;
							}
							// ********* End of fix *********
							if (Convert.ToDecimal(_tbPos.Text) < last)
							{
								sErr = "The end node position cannot preceed the position of any other observation.";
								_err.SetError(_tbPos, sErr);
								_tbPos.Focus();
							}
						}
						// The message is set but focus is not moved, unlike most checks here.
						if ((_tbQuickCode.Text == "SA") && (_tbSpecifics.Text == ""))
						{
							sErr = "The SA code requires a Remark";
							_err.SetError(_tbSpecifics, sErr);

						}
					}


					if ((_cbIsContinous.Checked) && (_tbFinishM.Text != ""))
					{
						
						try
						{
							decimal startPos = Convert.ToDecimal(_tbPos.Text);
							// The finish must be at least one metre past the start: start 3.0
							// requires finish 4.0 or more. Unparseable text lands in the same
							// catch and gives the same message.
							if ((Convert.ToDecimal(_tbFinishM.Text) < (startPos + 1)))
							{
								throw new Exception("");
							}
							_err.SetError(_tbFinishM, "");
						}
						catch
						{
							sErr = "If this observation is continuous you must provide a valid end position (Beyond one Metre).";
							_err.SetError(_tbFinishM, sErr);
							_tbFinishM.Focus();
						}	
					}

					if (_tbPercentage.Text != "" && _tbPercentage.Enabled)
					{
						// WL accepts 0 to 100. Every other code accepts 1 to 100.
						if (_tbQuickCode.Text.Trim() == "WL" && Convert.ToInt32(_tbPercentage.Text) < 0)
						{
							sErr = "Water level cannot be negative";
							_tbPercentage.Focus();
							_err.SetError(_tbPercentage, sErr);
						}
						else if (_tbQuickCode.Text.Trim() == "WL" && Convert.ToInt32(_tbPercentage.Text) > 100)
						{
							sErr = "Water level cannot be higher than 100";
							_tbPercentage.Focus();
							_err.SetError(_tbPercentage, sErr);
						}
						else
						{
							if ((_tbQuickCode.Text.Trim() != "WL") && ((Convert.ToInt32(_tbPercentage.Text) > 100) || (Convert.ToInt32(_tbPercentage.Text) < 1)))
							{
								sErr = "The percentage value (If entered) must be between 1 and 100";
								_tbPercentage.Focus();
								_err.SetError(_tbPercentage, sErr);
							}
							else
							{
								_err.SetError(_tbPercentage, "");
							}
						}
					}

					// _cboxChange is enabled only for codes whose Change flag is set, so other
					// codes never need a change value.
					if ((_cboxChange.Text == "") && (_cboxChange.Enabled))
					{
						sErr = "Please enter a change";
						_cboxChange.Focus();
						_err.SetError(_cboxChange, sErr);
					}
					else
					{
						_err.SetError(_cboxChange, "");
					}

                    // Without the start flag only the C rows come back. An empty result means the
                    // row is not in a chain.
                    DataRow[] changeCodes = FetchChangeCodes();

                    if (_cBoxChnageCodes.Text != "No")
                    {
                        if (_isContinuationPassThrough || _isChangeCode)
                        {
                            // A change must sit strictly inside its defect. With start 2.00 and
                            // end 8.00, both 2.00 and 8.00 are rejected and 5.00 passes. The end
                            // check applies only when the end is above zero. These checks return
                            // at once, so the checks after them are not run.
                            if (Convert.ToDecimal(_tbPos.Text) >= _currentEndPos && _currentEndPos > 0.00m)
                            {
                                sErr = "The position cannot be equal to or beyond the end of the defect (" + _currentEndPos + ")";
                                _err.SetError(_tbPos, sErr);
                                _tbPos.Focus();
                                return false;
                            }

                            if (Convert.ToDecimal(_tbPos.Text) <= _currentStartPos)
                            {
                                sErr = "The position cannot be before or equal the start of this defect (" + _currentStartPos + "(";

                                _err.SetError(_tbPos, sErr);
                                _tbPos.Focus();
                                return false;
                            }
                        }
                    }

                    

                    // Another row in the same chain at exactly this position is rejected. The row
                    // being edited is excluded by its ObservationIndex.
                    if ((_tbPos.Text != "" && _isContinuationPassThrough) || _isChangeCode)
                    {
                        // With changes at 3.00 and 5.00, a new change at 5.00 fails, while
                        // re-saving the row already at 5.00 passes because its own index is
                        // skipped.
                        decimal currentPos = Convert.ToDecimal(_tbPos.Text);
                        var clashFound = false;
                        foreach (var dr2 in changeCodes)
                        {
                            try
                            {
                                if ((Convert.ToDecimal(dr2["Posistion"]) == currentPos) && ((Convert.ToInt32(dr2["ObservationIndex"])) != NObservationIndex))
                                {
                                    clashFound = true;
                                    break;
                                }
                            }
                            catch 
                            {
                            }
                        }
                        if (clashFound)
                        {
                            sErr = "There is already a change at the position that you suggest.\nEach change must be at a unique position.";
                            _err.SetError(_tbPos, sErr);
                            _tbPos.Focus(); 
                            return false;
                        } 
                    }
                    // A continuous start must stay below its lowest change, and its finish above
                    // its highest. With changes at 4.00 and 6.50, the start must be under 4.00 and
                    // the finish over 6.50. FetchChangeCodes() without the start flag returns only
                    // the change rows.
                    if (_cbIsContinous.Checked)
                    {
                        if (_tbPos.Text != "")
                        {
                            if (changeCodes.Length > 0)
                            {
                                // The lowest position starts from the first row, so any row can
                                // lower it. The highest starts from 0, which works for positive
                                // positions.
                                decimal validationPos = Convert.ToDecimal(changeCodes[0]["Posistion"]);
                                decimal endPosition = new decimal(0.00);
                                foreach (var dr2 in changeCodes)
                                {
                                    try
                                    {
                                        decimal dr2Pos = Convert.ToDecimal(dr2["Posistion"].ToString());
                                        if (dr2Pos < validationPos)
                                        {
                                            validationPos = dr2Pos;
                                        }
                                        if (dr2Pos > endPosition)
                                        {
                                            endPosition = dr2Pos;
                                        }
                                    }
                                    catch {}
                                }

                                // The error is set but the method does not return here, so the
                                // later checks still run and sErr keeps the last message.
                                if (Convert.ToDecimal(_tbPos.Text) >= validationPos)
                                {
                                    sErr = "The start position must be lower than " + validationPos + " else it would be beyond or equal to the position of its first change code.\nPlease move or remove changes in this defect first.";
                                    _err.SetError(_tbPos, sErr);
                                    _tbPos.Focus();
                                }

                                if (_tbFinishM.Text != "")
                                {
                                    if (Convert.ToDecimal(_tbFinishM.Text) <= endPosition)
                                    {
                                        sErr = "The finish position must be higher than " + endPosition + " else it would be before or equal to the position of a change code.\nPlease move or remove changes in this defect first.";
                                        _err.SetError(_tbFinishM, sErr);
                                        _tbFinishM.Focus();
                                    }
                                }
                            }
                        }
                    }

					// This overlaps the SA check above. Whichever fails last leaves its message in
					// sErr.
					if ((_tbQuickCode.Text == "SA") || (_tbQuickCode.Text == "REM"))
					{
						if (_tbSpecifics.Text == "")
						{
							sErr = "You must provide a comment for REM and SA codes";
							_err.SetError(_tbSpecifics, sErr);
							_tbPos.Focus();
						}
						else
						{
							_err.SetError(_tbSpecifics, "");
						}
					}
				}
				// sErr holds only the last message, but any failure makes the method return false.
				if(sErr != "")
				{
					return false;
				}
				return true;
			}
			// ValidateChildren returns false when any child Validating handler cancelled, for
			// example an invalid video reference.
			return false;
		}

		#region User Interface Events

		/// <summary>
		/// Triggered when the user selects a code.
		/// </summary>
		private void lvCodes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The event also fires when the selection is cleared, so the count check stops the
			// lookups below from running with no code.
			if(_lvCodes.SelectedItems.Count > 0)
			{
				try
				{
					string sCode = _lvCodes.SelectedItems[0].Text;
					// Old choices are cleared first, so a code without a change list never shows
					// the previous code's items.
					_cboxChange.Items.Clear();
					// Each lookup finds the code's definition row by primary key. A missing row
					// throws, and the catch at the end reports it.
					_llObservation.Text = _dsObs.Tables["Codes"].Rows.Find(sCode)["Observation"].ToString();
					_llObservationReportText.Text = _dsObs.Tables["Codes"].Rows.Find(sCode)["ReportAs"].ToString();
					// The code's Clock flag sets the clock fields: 0 disables both, 1 enables From
					// only, and any other value enables both.
					switch ((int)_dsObs.Tables["Codes"].Rows.Find(sCode)["Clock"])
					{
						case 0:
							_tbClockFrom.Enabled = false;
							_tbClockTo.Enabled = false;
							break;
						case 1:
							_tbClockFrom.Enabled = true;
							_tbClockTo.Enabled = false;
							break;
						default:
							_tbClockFrom.Enabled = true;
							_tbClockTo.Enabled = true;
							break;
					}
					// Codes with the Loss flag take a percentage, and LossText labels what it
					// means for that code.
					if ((bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["Loss"])
					{
						_tbPercentage.Enabled = true;
						_lbPercentageText.Text = _dsObs.Tables["Codes"].Rows.Find(sCode)["LossText"].ToString();
					}
					else
					{
						_tbPercentage.Enabled = false;
						_lbPercentageText.Text = "";
					}
					// The label is reset on every selection, so "(Optional x)" only stays for
					// diameter codes.
					_lblmmAnd.Text = " AND ";
					if ((bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["Diameter"])
					{
						_tbMm1Value.Enabled = true;
						string sDiameterText = _dsObs.Tables["Codes"].Rows.Find(sCode)["DiameterText"].ToString();
						_lbMmText.Text = sDiameterText;
						// "between" needs two sizes. "diameter" allows an optional second size.
						// Any other text allows one.
						if (sDiameterText.ToLower() == "between")
						{
							_tbMm2Value.Enabled = true;
						}
						else if (sDiameterText.ToLower() == "diameter")
						{
							_tbMm2Value.Enabled = true;
							_lblmmAnd.Text = "(Optional x)";
						}
						else
						{
							_tbMm2Value.Enabled = false;
						}
					}
					else
					{
						_tbMm1Value.Enabled = false;
						_tbMm2Value.Enabled = false;
						_lbMmText.Text = "";

					}
					if ((bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["Change"])
					{
						_cboxChange.Enabled = true;
						string sChangeText = _dsObs.Tables["Codes"].Rows.Find(sCode)["ChangeText"].ToString();
						_lbChangeText.Text = sChangeText;
                        
                        try
                        {
							// GetListData fills the dropdown for the change list named by
							// ChangeText. The row's stored change value is then restored, and
							// failures here are ignored.
							DataManager.GetListData(ref _cboxChange, sChangeText);
                            _cboxChange.Text = _dr["ChagesTo"].ToString();
                        }
                        catch
                        {
                        }
					}
					else
					{
						_cboxChange.Enabled = false;
						_lbChangeText.Text = "";
						_cboxChange.Items.Clear();
						_cboxChange.Text = "";
					}

                    // These codes never take a joint, so the box is cleared as well as disabled.
                    // Node codes only disable it.
                    if ((new List<string>() { "CN", "CX", "CXI", "JN", "JX", "JDM", "JDL", "OJM", "OJL", "CR", "FR", "D", "H",
                                            "LLQ", "LLH", "LLF", "LRQ", "LRH", "LRF", "LUQ", "LUH", "LUF", "LDQ", "LDH", "LDF",
                                            "OB", "LX", "PC", "REM", "S", "SC", "SR", "XP", "SA", "LC", "MC", "V", "VR", "CU", "CUW"}).Contains(sCode.Trim()))
                    {
                        _cBoxJoint.Enabled = false;
                        _cBoxJoint.Checked = false;
					}
					else
					{
						_cBoxJoint.Enabled = true;
                    }

                    // Node codes are disabled on top of the list check above, but their checked
                    // state is left as it was.
                    if (((bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["StartNode"]) || ((bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["EndNode"]))
                    {
                        _cBoxJoint.Enabled = false;
					}
					
					// The code's default comment fills in only until the user has typed one. SA
					// always starts blank unless the row was already SA.
					if (_commentEdited == false && sCode != "SA")
					{
						// In edit mode _commentEdited starts true, so a stored comment is never
						// replaced by choosing a code.
						_tbSpecifics.Text = _dsObs.Tables["Codes"].Rows.Find(sCode)["Comments"].ToString();
					}

					// Switching to SA clears the comment so the user must write one. Validate
					// rejects an empty SA comment.
					if (sCode == "SA" && _sOldCode != "SA")
					{
						_tbSpecifics.Text = "";
					}
					// Errors from the previous code's rules are cleared, since the newly enabled
					// fields may no longer apply.
					_err.SetError(_tbClockFrom, "");
					_err.SetError(_tbClockTo, "");
					_err.SetError(_tbPercentage, "");
					_err.SetError(_cboxChange, "");
					_err.SetError(_tbPos, "");
					_err.SetError(_tbFinishM, "");
					_err.SetError(_tbSpecifics, "");
					_err.SetError(_tbMm1Value, "");
					_err.SetError(_tbMm2Value, "");

					// The code box follows the list, so typing and picking stay in step.
					_tbQuickCode.Text = sCode;
				}
				catch (Exception ex)
				{
					MessageBox.Show("An error occured resolving code parameters : " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Used by all whole-number boxes. Control keys such as Backspace pass, and signs and
		/// separators are dropped, so typed values cannot be negative.
		/// </summary>
		private void textBoxInt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		private void textBoxDecimal_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only the culture's decimal separator is accepted, and at most two decimals. Typing over a
			// selection on a full "12.34" clears the field first, so the key starts a new value.
			char decSep = Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			// Digits and control keys go through the checks below. Any other key is only allowed
			// when it is the first decimal separator.
			if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar))
			{
				if (((TextBox)sender).SelectionLength > 0)
				{
					// For "12.34", IndexOf gives 2 and 2 + 3 equals the length 5, so the field is
					// full and is cleared.
					if (((TextBox)sender).Text.Length == (((TextBox)sender).Text.IndexOf(decSep) + 3))
					{
						((TextBox)sender).Clear();
					}
				}

				if (((TextBox)sender).Text.IndexOf(decSep) != -1)
				{
					if (Char.IsDigit(e.KeyChar))
					{
						// With two decimals already present, a further digit is blocked, so "1.25"
						// cannot become "1.255".
						if(((TextBox)sender).Text.Length == (((TextBox)sender).Text.IndexOf(decSep) + 3))
						{
							e.Handled = true;
						}
					}
				}
			}
			else if ((e.KeyChar == decSep) && ((TextBox)sender).Text.IndexOf(decSep) == -1) { }
			else
			{
				// Letters, signs and a second separator are dropped here.
				e.Handled = true;
			}
		}
		#endregion
		#region Button Events
		/// <summary>
		/// Save: save the observation, then close the form.
		/// </summary>
		private void cbOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Validation errors leave the form open with the messages shown, and any exception
				// is reported instead of closing the form.
				if (ValidateAndSave())
				{
					DialogResult = DialogResult.OK;
					// A successful save hides the form and leaves it undisposed, with OK as the
					// result.
					Hide();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("The following error was raised : " + ex.Message);
			}
		}

		/// <summary>
		/// Save and New: save the observation, reset the form to allow entry of
		/// a new observation.
		/// </summary>
		private void cbNextNew_Click(object sender, System.EventArgs e)
		{
			// Saves like ValidateAndSave, with two differences: an untyped comment on a new row
			// takes the code's default, and a change row's extension is not rewritten to its C
			// form.
			try
			{
				// Validate requires a selected code, and the list allows only one, so the index
				// below is safe to read after it passes.
				if (Validate())
				{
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
					_dr["ChagesTo"] = _cboxChange.Text;

					_dr["IsContinous"] = _cbIsContinous.Checked;
					_dr["Joint"] = _cBoxJoint.Checked;
                    _dr["VideoRef"] = _txtVideoRef.Text;
					if(_bNew)
					{
						_dr["Frame"] = 0;
						// For a new row whose comment was not typed by the user, the saved comment
						// is the code's default.
						if (!_commentEdited)
						{
							// The default is looked up by the row's code, which the first step set
							// from the list selection.
							_dr["Comments"] = _dsObs.Tables["Codes"].Rows.Find(_dr["Code"])["Comments"].ToString();
						}
					}
					try
					{
						_dr["ClockFromAt"] = Convert.ToInt32(_tbClockFrom.Text);
					}
					catch
					{
						_dr["ClockFromAt"] = 0;
					}
					try
					{
						_dr["ClockFromTo"] = Convert.ToInt32(_tbClockTo.Text);
					}
					catch
					{
						_dr["ClockFromTo"] = 0;
					}
					try
					{
						_dr["Percentage"] = Convert.ToInt32(_tbPercentage.Text);
					}
					catch
					{
						_dr["Percentage"] = 0;
					}
					try
					{
						_dr["mm1"] = Convert.ToInt32(_tbMm1Value.Text);
					}
					catch
					{
						_dr["mm1"] = 0;
					}
					try
					{
						_dr["mm2"] = Convert.ToInt32(_tbMm2Value.Text);
					}
					catch
					{
						_dr["mm2"] = 0;
					}
					
					try
					{
						_dr["DefectEnd"] = Convert.ToDecimal(_tbFinishM.Text);
					}
					catch
					{
						_dr["DefectEnd"] = 0;
					}

					// The code reference counting follows the same steps as ValidateAndSave.
					if (_sOldCode != "") // remove a reference in a custom observation
					{
						DataManager.UpdateObservationRef(_sOldCode, false);
					}

					if (_cBoxChnageCodes.Text != "No")
					{
						var foundRow = _dsMain.Tables["Observations"].Select(string.Format("HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, _cBoxChnageCodes.Text));

						if (foundRow.Length == 1)
						{
							var specificsRow = foundRow[0];
							_dr["Specifics"] = specificsRow["ObservationIndex"].ToString();
						}
						if (_sOldCode != "") // restore the reference removed above
						{
							DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
						}
					}
					else   // Add reference to observation
					{
						DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
					}

                    // Copied into the table the same way as in ValidateAndSave, so the change
                    // stays pending until the caller accepts it.
                    _dsMain.Tables["Observations"].LoadDataRow(_dr.ItemArray, false); // adding the observation

					if (_bNode)
					{
						if (_bStart)
						{
							_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["StartNodeType"] = _lvCodes.SelectedItems[0].Text;
						}
						else
						{
							_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["EndNodeType"] = _lvCodes.SelectedItems[0].Text;
						}
					}
					// Reset so the next new observation can again take a code's default comment.
					_commentEdited = false;
                    // Retry tells the caller that another new observation should follow.
                    DialogResult = DialogResult.Retry;
                    Hide();
				} 
			}
			catch(Exception ex)
			{
				MessageBox.Show("The following error was raised : " + ex.Message);
			}
		}

		/// <summary>
		/// Cancel: close the form.
		/// </summary>
		private void cbCancel_Click(object sender, System.EventArgs e)
		{
			// RejectChanges undoes every pending change in the Observations table, not only this
			// form's.
			_dsMain.Tables["Observations"].RejectChanges();
			// The button also carries DialogResult.Cancel and is the form's CancelButton, so
			// Escape runs this handler too.
			DialogResult = DialogResult.Cancel;
		}


		#endregion
		/// <summary>
		/// Sends focus on to the code box.
		/// </summary>
		private void label15_Enter(object sender, System.EventArgs e)
		{
			_tbQuickCode.Focus();
		}

		private void frmObservation_Shown(object sender, System.EventArgs e)
		{
			// The form opens centred on its parent, then shifts by the offsets it was given.
			this.Top += _nTop;
			// _nTop and _nLeft come from the constructor and are added after centring, so 0 and 0
			// keep the form centred.
			this.Left += _nLeft;
		}

		/// <summary>
		/// Every "S" extension in this header becomes an option after "No". When editing a change
		/// row ("C3"), its start ("S3") is preselected. Only the letter C is stripped to build it,
		/// so the remainder must match the start's exactly. A start row keeps its extension in
		/// _changeStartCode and leaves the selection unset.
		/// </summary>
		private void PopulateContinuousDefectOptions()
		{
			// Every start extension on this header joins the list after "No". Rows without an
			// extension are filtered out before the cast to string.
			foreach (DataRow dr in _dsMain.Tables["Observations"].Select($"HeaderIndex = {_nHeaderIndex} AND CodeExtension is not null"))
			{
				var codeExtension = (string)dr["CodeExtension"];
				if ((codeExtension.Length > 0) && codeExtension[0] == 'S')
				{
					_cBoxChnageCodes.Items.Add(codeExtension);
				}
			}

			// A new row starts at "No". Setting the index fires
			// cBoxChnageCodes_SelectedIndexChanged, which unlocks the code controls.
			if (_bNew)
			{
				_cBoxChnageCodes.SelectedIndex = 0;
			}
			else
			{
				// In edit mode _dr is loaded here, before Load runs, so the constructor's bounds
				// lookup can read its extension.
				_dr = _dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex + " AND ObservationIndex = " + ObservationIndex)[0];

				if (_dr["CodeExtension"] == DBNull.Value)
				{
					_cBoxChnageCodes.SelectedIndex = 0;
				}
				else
				{
					var code = (string)_dr["CodeExtension"];

					if (code.Length > 0)
					{
						if (code[0] == 'C')
						{
							// For example, "C3" gives "3" and then "S3". FindStringExact returns
							// -1 when no such start exists, which leaves the dropdown empty.
							var number = code.Replace("C", "");
							var codeToSearchFor = "S" + number;

							_cBoxChnageCodes.SelectedIndex = _cBoxChnageCodes.FindStringExact(codeToSearchFor);
						}
						else if (code[0] == 'S')
						{
							// A start row leaves the dropdown unselected, so its own fields stay
							// editable.
							_changeStartCode = code;
						}
						else
						{
							_cBoxChnageCodes.SelectedIndex = 0;
						}
					}
					else
					{
						_cBoxChnageCodes.SelectedIndex = 0;
					}
				}
			}
		}

		/// <summary>
		/// Choosing a start extension copies its code, clock, sizes and percentage and locks the
		/// code. A change row never has its own finish. Zero values are shown blank. "No" unlocks
		/// these controls again.
		/// </summary>
		private void cBoxChnageCodes_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Fires whenever the dropdown index is set, including from the constructor,
			// ContinuationSetup and the user.
			if (_cBoxChnageCodes.Text != "No")
			{
				var code = _cBoxChnageCodes.Text;

				// The start row is found by its extension. The filter text is built directly from
				// the dropdown item.
				var foundRow = _dsMain.Tables["Observations"].Select(string.Format("HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, code));

				// With no start row, or more than one, nothing is copied and the controls stay as
				// they were.
				if (foundRow.Length == 1)
				{
					var startChangeRow = foundRow[0];
					// The code is copied from the start row, so a change keeps its defect's code.
					_tbQuickCode.Text = (string)startChangeRow["Code"];

					_tbQuickCode.Select();
					// ReadOnly keeps the box focusable while stopping edits. The list is disabled
					// as well, so the code cannot be changed by picking.
					_tbQuickCode.ReadOnly = true;
					_lvCodes.Enabled = false;
					_cbIsContinous.Enabled = false;
					_cbIsContinous.Checked = false;
					_tbFinishM.Text = "";
					_tbFinishM.Enabled = false;
					// The values are written with ToString, so a stored 0 appears as "0" and is
					// then cleared.
					_tbClockFrom.Text = startChangeRow["ClockFromAt"].ToString();
					if (_tbClockFrom.Text == "0")
					{
						_tbClockFrom.Text = "";
					}
					_tbClockTo.Text = startChangeRow["ClockFromTo"].ToString();
					if (_tbClockTo.Text == "0")
					{
						_tbClockTo.Text = "";
					}
					_tbMm1Value.Text = startChangeRow["mm1"].ToString();
					if (_tbMm1Value.Text == "0")
					{
						_tbMm1Value.Text = "";
					}
					_tbMm2Value.Text = startChangeRow["mm2"].ToString();
					if (_tbMm2Value.Text == "0")
					{
						_tbMm2Value.Text = "";
					}
					_tbPercentage.Text = startChangeRow["Percentage"].ToString();
					if (_tbPercentage.Text == "0")
					{
						_tbPercentage.Text = "";
					}
					// Focus passes through the position box to the finish box, in the same order
					// SetupEdit uses.
					_tbPos.Select();
					_tbFinishM.Select();
				}
			}
			else
			{
				_tbQuickCode.Enabled = true;
				_cbIsContinous.Enabled = true;
				_tbFinishM.Text = "";
				_tbFinishM.Enabled = true;
				_lvCodes.Enabled = true;
				// For an existing row the stored extension is cleared too. A new row has no stored
				// extension yet.
				if (!_bNew)
				{
					_dr["CodeExtension"] = null;
				}
			}
		}

		/// <summary>
		/// Only plain TextBoxes recolour, so the ComboBox fields keep their colour when disabled.
		/// </summary>
		private void field_EnabledChanged(object sender, EventArgs e)
		{
			// The exact type test leaves out subclasses such as the comment box. Only boxes tagged
			// "required" change colour: light green when enabled and white smoke when disabled.
			if (sender.GetType() == typeof(TextBox) && (string)((TextBox)sender).Tag == "required")
			{
				if (((TextBox)sender).Enabled)
				{
					((TextBox)sender).BackColor = Color.LightGreen;
				}
				else
				{
					((TextBox)sender).BackColor = Color.WhiteSmoke;
				}
			}
		}

		private void tbSpecifics_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Any key press counts as an edit, including Backspace, so the code's default comment
			// no longer replaces it.
			_commentEdited = true;
		}

		private void cbIsContinous_CheckedChanged(object sender, EventArgs e)
		{
			// The feet and inches boxes follow the metre box so that both units can be entered.
			if (_cbIsContinous.Checked)
			{
				_tbFinishM.Enabled = true;
				_tbFinishFeet.Enabled = true;
				_tbFinishInches.Enabled = true;
			}
			else
			{
				// Only the metre text is cleared, so the feet and inches boxes keep their last
				// values.
				_tbFinishM.Text = "";
				_tbFinishM.Enabled = false;
				_tbFinishFeet.Enabled = false;
				_tbFinishInches.Enabled = false;
			}
		}

		/// <summary>
		/// Metres = (feet × 12 + inches) × 0.0254. For example, 10 ft 6 in is 126 in, giving 3.20
		/// m. Unparseable text leaves the metre field unchanged.
		/// </summary>
		private void tbImperial_TextChanged(object sender, EventArgs e)
		{
			// Wired to the Leave events of all four feet and inches boxes. The sender picks
			// whether the start or the finish is rebuilt.
			long imperialLength = 0;
			if ((TextBox)sender == _tbStartFeet || (TextBox)sender == _tbStartInches)
			{
				try
				{
					if (_tbStartFeet.Text != "")
					{
						// Empty boxes are skipped because converting "" would throw. Feet alone
						// still give a value: 2 ft is 24 in, or 0.61 m.
						imperialLength = Convert.ToInt32(_tbStartFeet.Text) * 12;
					}
					if (_tbStartInches.Text != "")
					{
						imperialLength += Convert.ToInt32(_tbStartInches.Text);
					}
					// Setting _tbPos.Text fires tbMetric_TextChanged, which rewrites the feet and
					// inches from the rounded metres.
					_tbPos.Text = string.Format("{0:0.00}", imperialLength * 0.0254);
				}
				catch
				{
				}
			}
			else
			{
				try
				{
					if (_tbFinishFeet.Text != "")
					{
						imperialLength = Convert.ToInt32(_tbFinishFeet.Text) * 12;
					}
					if (_tbFinishInches.Text != "")
					{
						imperialLength += Convert.ToInt32(_tbFinishInches.Text);
					}
					_tbFinishM.Text = string.Format("{0:0.00}", imperialLength * 0.0254);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Inches = metres × 39.37, truncated to whole inches. For example, 3.20 m gives 125.98 in,
		/// shown as 10 ft 5 in. Empty or unparseable text gives 0 ft 0 in.
		/// </summary>
		private void tbMetric_TextChanged(object sender, EventArgs e)
		{
			// Wired to the position box's TextChanged and Leave events and to the finish box's
			// Leave event.
			double inches = 0;
			if (sender == _tbPos)
			{
				try
				{
					if (_tbPos.Text != "")
					{
						// The inches keep their fraction until the casts below truncate them. For
						// example, 1.00 m is 39.37 in, shown as 3 ft 3 in.
						inches = 39.37 * Convert.ToDouble(_tbPos.Text);
					}
				}
				catch
				{
				}
				_tbStartFeet.Text = ((int)inches / 12).ToString();
				_tbStartInches.Text = ((int)inches % 12).ToString();
			}
			else
			{
				try
				{
					if (_tbFinishM.Text != "")
					{
						// The finish is cast to whole inches at once. For positive values the
						// result is the same as on the start side.
						inches = (long)(39.37 * Convert.ToDouble(_tbFinishM.Text));
					}
				}
				catch
				{
				}
				_tbFinishFeet.Text = ((int)inches / 12).ToString();
				_tbFinishInches.Text = ((int)inches % 12).ToString();
			}
		}

		/// <summary>
		/// Normalises the typed percentage to a multiple of five within 0 to 100 and applies the XP
		/// rule.
		/// </summary>
		private void tbPercentage_Validating(object sender, CancelEventArgs e)
		{
			if (_tbPercentage.Text != string.Empty)
			{
				// The KeyPress handler allows only digits, so the typed text converts.
				int perc = Convert.ToInt32(_tbPercentage.Text);
				// perc / 5 never ends in .5 for an integer, so rounding has no ties: 12 becomes 10
				// and 13 becomes 15. The "00" format shows 5 as "05".
				if ((perc % 5) != 0) // round no to nearest 5
				{
					// For example, 98 / 5 is 19.6, which rounds to 20 and gives 100.
					perc = 5 * Convert.ToInt32(Math.Round(((double)perc / 5)));
				}
				if (perc > 100) // check max value
				{
					perc = 100;
				}
				else if (perc < 0) // check min value
				{
					perc = 0;
				}
				// The padded text is written back, so the user sees the rounded value.
				_tbPercentage.Text = string.Format("{0:00}", perc);
				_err.SetError(_tbPercentage, "");
				// Cancelling keeps focus here until an XP percentage reaches 50.
				if (_tbQuickCode.Text == "XP" && perc < 50)
				{
					_err.SetError(_tbPercentage, "To be collapsed this must be 50% or more.");
					e.Cancel = true;
				}
			}
		}

		private void tbSpecifics_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Clears any message on the comment box when it validates.
			_err.SetError(_tbSpecifics, "");
		}

		/// <summary>
		/// Runs the control's Validating handlers without moving focus. This relies on a non-public
		/// Control method of this exact name; where it is missing (Mono), the protected OnValidating
		/// raises the same handlers.
		/// </summary>
		private void ValidateControl(Control control)
		{
			try
			{
				control.GetType().InvokeMember("PerformControlValidation", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, control, new object[] { true });
			}
			catch (MissingMethodException)
			{
				// OnValidating is called with a fresh CancelEventArgs, whose cancel result is not
				// read.
				control.GetType().InvokeMember("OnValidating", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, control, new object[] { new CancelEventArgs() });
			}
		}

		/// <summary>
		/// The entry is clamped to 1–12 and padded, so 0 becomes "01". For junction codes other
		/// than JX, a From value of 4 to 8 shows a warning but is still accepted.
		/// </summary>
		private void tbClockFrom_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The checks run only when the code box holds a known code, because the Junction flag
			// below is read from its definition row.
			if (_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text) != null)
			{

				// Shared by the From and To boxes, so the sender decides which box is clamped.
				TextBox textBoxClock = (TextBox)sender;
				if (textBoxClock.Text != string.Empty)
				{
					int clock = Convert.ToInt32(textBoxClock.Text);
					// For example, 15 is clamped to 12 and 0 to 1.
					if (clock > 12)
					{
						clock = 12;
					}
					else if (clock < 1)
					{
						clock = 1;
					}
					textBoxClock.Text = textBoxClock.Text = string.Format("{0:00}", clock);
					// Errors on both clock boxes are cleared when their values differ.
					if (_tbClockFrom.Text != _tbClockTo.Text)
					{
						_err.SetError(_tbClockFrom, "");
						_err.SetError(_tbClockTo, "");
					}
					// The Junction flag comes from the code's definition. JX is left out of the
					// warning.
					if ((_tbClockFrom.Text != string.Empty) && ((bool)_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text)["Junction"]) && _tbQuickCode.Text != ("JX"))
					{
						int clockFrom = Convert.ToInt32(_tbClockFrom.Text);
						if ((clockFrom > 3) && (clockFrom < 9))
						{
							_toolTip1.IsBalloon = false;
							_toolTip1.ToolTipIcon = ToolTipIcon.Warning;
							_toolTip1.UseAnimation = true;
							_toolTip1.UseFading = true;
							_toolTip1.ToolTipTitle = "Warning";
							// The warning is shown at the middle of the box's lower edge and does
							// not cancel validation.
							_toolTip1.Show(string.Empty, _tbClockFrom);
							_toolTip1.Show("Due to the clock reference entered \nthis could be construed as defective.\nYou may wish to make a remark or change the code.", _tbClockFrom, _tbClockFrom.Width / 2, _tbClockFrom.Height);
						}
					}
				}
			}
		}

		/// <summary>
		/// Has no checks, so the joint box never blocks focus changes.
		/// </summary>
		private void cBoxJoint_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// The joint flag is copied onto the start row and every change of this defect, then the
		/// chain list is redrawn.
		/// </summary>
		private void cBoxJoint_CheckedChanged(object sender, EventArgs e)
		{
			// Runs the To clock box's Validating handlers without moving focus.
			ValidateControl(_tbClockTo);

			// The flag is written straight into the chain rows of _dsMain, and Cancel's
			// RejectChanges can undo it.
			foreach (var change in FetchChangeCodes(true))
			{
				change["Joint"] = _cBoxJoint.Checked;
			}


			PopulateDefectChain();
		}

		/// <summary>
		/// For junction codes, a connection size may not exceed the drain diameter at this
		/// position. The check is skipped when the header has no diameter or the position does not
		/// parse.
		/// </summary>
		private void tbMM1Value_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The check needs a known junction code, a position and a header diameter, and is
			// skipped if any is missing.
			if (_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text) != null && (bool)_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text)["Junction"] && _tbPos.Text != "" && _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["Diameter"] != DBNull.Value)
			{
				double pos = 0;
				if (double.TryParse(_tbPos.Text, out pos))
				{
					// A result of 0 or less skips the comparison, so no limit applies.
					int diameter = Grading.GetDiameterAtObservation(pos, _nHeaderIndex, _dsMain);
					if (diameter > 0)
					{
						TextBox textBoxDiameter = (TextBox)sender;
						int diameterValue = 0;
						if (textBoxDiameter.Text != "")
						{
							diameterValue = Convert.ToInt32(textBoxDiameter.Text);
						}
						// For example, with a diameter of 150 an entry of 225 is rejected and
						// keeps focus, while 150 passes.
						if (diameterValue > diameter)
						{
							_err.SetError(textBoxDiameter, "Connection must not be larger than the current diameter of this drain");
							e.Cancel = true;
						}
						else
						{
							_err.SetError(textBoxDiameter, "");
						}
					}
				}
			}
		}

		private void butAddChange_Click(object sender, EventArgs e)
		{
			try
			{
				// A start or finish that does not parse falls to the message below. A blank finish
				// is passed as -1.
				var startPos = Convert.ToDecimal(_tbPos.Text);
				var endPos = -1.00m;
				if (_tbFinishM.Text != "")
				{
					endPos = Convert.ToDecimal(_tbFinishM.Text);
				}

				// The current row is marked continuous before the change form opens.
				_cbIsContinous.Checked = true;

				// Opens a modal observation form on the same DataSet with this row's index, start
				// code, bounds and joint state. Its changes are made directly in _dsMain.
				var frmObservation = new FrmObservation(370, 100, ref _dsMain, _nHeaderIndex, NObservationIndex, true, _prj, _sOcr, _changeStartCode, startPos, endPos, _cBoxJoint.Checked, false);
				frmObservation.ShowDialog(this);
			}
			catch
			{
				MessageBox.Show("Please ensure start and finish positions contain valid data");
			}
		}

		private void _txtVideoRef_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// An empty reference is allowed. Any other text must match the pattern.
			if (_txtVideoRef.Text != "")
			{
				// Accepts one hour digit only, 0:00:00 to 9:59:59.
				if (!Regex.Match(((TextBox)sender).Text, (@"^([0-9])\:([0-5][0-9])\:([0-5][0-9])$")).Success)
				{
					// For example, "1:23:45" passes while "12:00:00" and "1:60:00" fail, and
					// validation is cancelled so focus stays.
					_err.SetError((TextBox)sender, "Expecting 0:00:00 - 9:59:59");
					e.Cancel = true;
				}
				else
				{
					_err.SetError((TextBox)sender, "");
				}
			}
		}

		private void _tbQuickCode_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Return and Tab in the code box resolve the typed code. Returning true consumes the key,
		/// so Return does not also trigger Save. AutoComplete is restored as Suggest, not the
		/// SuggestAppend set at load.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Only keys pressed while the code box has focus are handled here. Every other key
			// goes to the base handler.
			if (_tbQuickCode.Focused)
			{
				if(keyData == Keys.Return || keyData == Keys.Tab)
				{
					// Suggestions are switched off while the typed code is matched against the
					// list.
					_tbQuickCode.AutoCompleteMode = AutoCompleteMode.None;
					SetCodeToList();
					_tbQuickCode.AutoCompleteMode = AutoCompleteMode.Suggest;
					// Focus moves to the joint box when it is usable, and otherwise to the
					// position box.
					if (_cBoxJoint.Enabled)
					{
						_cBoxJoint.Focus();
					}
					else
					{
						_tbPos.Focus();
					}
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void tbQuickCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Writes the selected code into the code box, or "B" when no code is selected.
			if(_lvCodes.SelectedItems.Count > 0)
			{
				_tbQuickCode.Text = _lvCodes.SelectedItems[0].Text;
			}
			else
			{
				_tbQuickCode.Text = "B";
			}
		}

		private void tbQuickCode_TextChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// A trailing J means "at joint": "ABJ" looks up "AB" and ticks the joint box if it is
		/// enabled. VRJ and OJ are codes in their own right. Parentheses in list codes are ignored
		/// when matching.
		/// </summary>
		private void SetCodeToList(bool forceFocus = true)
		{
			// The text is upper-cased and trimmed before matching, so " ab " matches "AB".
			var codetolookfor = _tbQuickCode.Text.ToUpper().Trim();
			var isJoint = codetolookfor.EndsWith("J");
            // For example, "ABJ" looks up "AB", while "VRJ" and "OJ" are looked up as they are.
            if (isJoint && codetolookfor != "VRJ" && codetolookfor != "OJ")
			{
				codetolookfor = _tbQuickCode.Text.TrimEnd('J');
			}

			foreach (ListViewItem l in _lvCodes.Items)
			{
				// A list code "(AB)" matches the typed "AB", because the parentheses are removed
				// before comparing.
				if (l.Text.Trim().Replace("(","").Replace(")","") == codetolookfor)
				{
					l.EnsureVisible();
					if (isJoint && _cBoxJoint.Enabled)
					{
						_cBoxJoint.Checked = true;
					}
					// Selecting fires lvCodes_SelectedIndexChanged, which sets the fields for the
					// code.
					l.Selected = true;
					// Without forceFocus the item is selected but focus and caret are left alone.
					if (!forceFocus) 
					{
						break;
					}
					_tbQuickCode.Focus();
					_tbQuickCode.SelectionStart = _tbQuickCode.Text.Length;
					break;
				}
			}
		}

		private void _tbQuickCode_Leave(object sender, EventArgs e)
		{
			// Resolves the typed code without pulling focus back to the code box.
			SetCodeToList(false);
		}

	    /// <summary>
	    /// Position in the chain list of the row being edited. It starts at 0, so the first entry
	    /// counts as the current one.
	    /// </summary>
	    private int _listIndex;
	    /// <summary>
	    /// Marks this row as part of a change chain. It is only ever set to true, from the
	    /// constructor or when a chain row is picked.
	    /// </summary>
	    private bool _isChangeCode;
	    /// <summary>
	    /// Backing field for IsEnd.
	    /// </summary>
	    private bool _isEnd;

	    /// <summary>
	    /// Moving to another row saves the current one first. If that fails, the previous row is
	    /// reselected. Because that reselection matches _listIndex, it does not re-enter this
	    /// handler.
	    /// </summary>
	    private void lvContinuousDefects_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Picking the entry that is already current does nothing, and neither does a cleared
			// selection.
			if (lvContinuousDefects.SelectedItems.Count > 0 && lvContinuousDefects.SelectedIndices[0] != _listIndex)
			{
				try
				{
					if (ValidateAndSave())
					{
						// The tag holds the chosen row's index, and SetupEdit loads that row
						// below.
						NObservationIndex = ((int)(lvContinuousDefects.SelectedItems[0].Tag));

						// The order matters: this call reloads _dr, PopulateContinuousStartAndEnd
						// reads its bounds, and SetupEdit refills the fields.
						PopulateContinuousDefectOptions();
						if (_cBoxChnageCodes.Text.Contains("S"))
						{
							_isChangeCode = true;
						}
						PopulateContinuousStartAndEnd();
						SetupEdit();

                        Enable();
						// Stored only after a successful switch, so a failed save keeps the old
						// entry as current.
						_listIndex = lvContinuousDefects.SelectedIndices[0];
					}
					else
					{
						// The previous entry is selected again, and since it matches _listIndex
						// the handler returns without saving.
						lvContinuousDefects.Items[_listIndex].Selected = true;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("The following error was raised : " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Change rows carry "C" extensions and their start row carries the matching "S" one.
		/// Either form on the current row finds the set: "C2" or "S2" returns all "C2" rows, plus
		/// the "S2" row when includeStart is set. The result is an empty array when the current row
		/// has no extension, or is neither a continuation, continuous, nor a change code.
		/// </summary>
		protected DataRow[] FetchChangeCodes(bool includeStart = false)
		{
			// Reads the current row's extension, which is empty for rows outside any chain.
			string codeExtension = _dr["CodeExtension"].ToString();
			if ((codeExtension != "") && (_isContinuationPassThrough || _cbIsContinous.Checked || _isChangeCode))
			{
				codeExtension = codeExtension.Replace("C", "S");
				// In the filter AND binds tighter than OR, so it reads as this header's C rows or
				// this header's S row.
				var includeStartCode = includeStart ? $" OR HeaderIndex = {_nHeaderIndex} AND CodeExtension = '{codeExtension}'" : "";
				codeExtension = codeExtension.Replace("S", "C");
				// CurrentRows leaves out deleted rows, so removed changes are neither listed nor
				// checked.
				return _dsMain.Tables["Observations"].Select($"HeaderIndex = {_nHeaderIndex} AND CodeExtension = '{codeExtension}'" + includeStartCode, "",    //C with or with start. 
					DataViewRowState.CurrentRows);
			}
			// The empty array lets callers loop without a null check.
			return new DataRow[0];
		}

		/// <summary>
		/// Reads the defect's bounds from its start row. An unreadable DefectEnd becomes -1. An
		/// unreadable position leaves 0, as TryParse sets on failure.
		/// </summary>
		protected void PopulateContinuousStartAndEnd()
		{

			// Skipped for continuations, whose bounds come from the caller, and while a new row's
			// _dr is still null.
			if (!_isContinuationPassThrough && _dr != null)
			{
				// A change row finds its start through the S form: "C2" looks up "S2".
				string codeExtension = _dr["CodeExtension"].ToString().Replace("C", "S");

				var foundRows = _dsMain.Tables["Observations"].Select($"HeaderIndex = {_nHeaderIndex} AND CodeExtension = '{codeExtension}'", "",    //S
					DataViewRowState.CurrentRows);

				if (foundRows.Length > 0)
				{
					// The first match is used as the defect's start row.
					var row = foundRows[0];

					if (!decimal.TryParse(row["DefectEnd"].ToString(), out _currentEndPos))
                    {
                        _currentEndPos = new decimal(-1.00);
                    }

                    // The column lookup by name is case-insensitive, so "posistion" finds the
                    // position column.
                    decimal.TryParse(row["posistion"].ToString(), out _currentStartPos);
				}
			}
		}
        /// <summary>
        /// Has no effect on this form.
        /// </summary>
        public void AllowScreenWrite()
        {
        }

        /// <summary>
        /// The position box offers these values as choices, and free entry still works.
        /// </summary>
        public void SetDetections(List<string> detections)
        {
            // The choices are replaced each time this is called, not added to.
            _tbPos.Items.Clear();
            foreach (var detection in detections)
            {
                _tbPos.Items.Add(detection);
            }
        }

        /// <summary>
        /// Has no effect on this form.
        /// </summary>
        public void SetPredictions(List<string> predictions)
        {
        }

        /// <summary>
        /// These explicit interface members forward straight to the form's own Close, Show,
        /// ShowDialog, Hide and DialogResult.
        /// </summary>
        void IFrmObservation.Close()
        {
            this.Close();
        }

        void IFrmObservation.Show(IWin32Window owner)
        {
            this.Show(owner);
        }
        DialogResult IFrmObservation.ShowDialog()
        {
            return ShowDialog();
        }

        DialogResult IFrmObservation.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        DialogResult IFrmObservation.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
        }

        void IFrmObservation.Hide()
        {
            this.Hide();
        }
    }
}
#endregion
