/*
 * Runs a dialog for entering or editing one observation row of a survey header, kept in the
 * caller's shared DataSet. The constructor works out the mode: a new row, an edit, a start or end
 * node (index 0 or 9999), or a continuation change opened from Add Change. The Load handler then
 * reads the code catalogue through DataManager, creates or finds the row, and selects its code in
 * the list. Selecting a code decides which inputs are enabled. Validate checks clock, percentage
 * and position rules, and Save or Next New copy the inputs back with LoadDataRow. Continuous
 * defects link a start row carrying an "S"-prefixed CodeExtension to change rows carrying the same
 * number with "C".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// Implements IFrmObservation so the caller can drive this form through that interface, while
    /// the public members below let the caller seed positions, codes and detections before showing
    /// it.
    /// </summary>
    public class FrmObservationTouch : Form, IFrmObservation
    {
        /// <summary>
        /// Stays true unless an existing row with index 9999 is edited. Together with _bNode it
        /// picks whether the start-node or end-node codes are listed and which header column Save
        /// writes.
        /// </summary>
        private readonly bool _bStart = true;
        /// <summary>
        /// Position text handed in by the caller. A new row's position box starts with it, and when
        /// it is non-empty Load does not copy the previous row's position.
        /// </summary>
        private readonly string _sOcr = "";

        /// <summary>
        /// Set by any keypress in the comments box, and true from the start when editing. While it
        /// is false, choosing a code replaces the comments with that code's default text.
        /// </summary>
        private bool _commentEdited;
        /// <summary>
        /// True when a new row is created in Load; false when an existing row is looked up by
        /// header and observation index.
        /// </summary>
        private readonly bool _bNew;
        /// <summary>
        /// True only when an existing row with index 0 or 9999 is edited; it limits the code list
        /// to node codes and blocks the continuous and finish inputs.
        /// </summary>
        private readonly bool _bNode;
        private Button _cbCancel;
        private Button _cbNextNew;
        private Button _cbOk;
        /// <summary>
        /// The "S" extension of the defect whose change is being added. In continuation mode it
        /// comes from the constructor; when editing a start row, PopulateContinuousDefectOptions
        /// stores the row's own extension so Add Change can pass it on.
        /// </summary>
        private string _changeStartCode;
        private IContainer components;
        /// <summary>
        /// The row being edited. For a new row it is a detached NewRow whose values are copied into
        /// the table by LoadDataRow on Save.
        /// </summary>
        private DataRow _dr;
        /// <summary>
        /// The caller's DataSet, passed by ref; Observations and Headers are read and changed in
        /// place.
        /// </summary>
        private DataSet _dsMain;
        /// <summary>
        /// Code catalogue filled by DataManager.GetObservationSpecifics in Load; its Codes table is
        /// looked up by code with Rows.Find.
        /// </summary>
        private DataSet _dsObs;
        private ErrorProvider _err;
        /// <summary>
        /// True when a change start code was passed in, meaning this dialog adds a change row to an
        /// existing continuous defect.
        /// </summary>
        private readonly bool _isContinuationPassThrough;
        private readonly int _nHeaderIndex;
        private readonly int _nLeft;
        /// <summary>
        /// Index of the row being edited. For new rows Load replaces it with the next free index;
        /// the ObservationIndex property exposes it.
        /// </summary>
        private int NObservationIndex;
        private readonly int _nTop;
        /// <summary>
        /// The index passed to the constructor, kept unchanged. In continuation mode Load reads the
        /// defect's code and position from this row.
        /// </summary>
        private readonly int _originalObsIndex;
        private readonly Utils.ProjectDetails _prj;
        private string _sOldCode = "";
        private ToolTip _toolTip1;
        private Button butShowImage;
        private Panel pnlAll;
        private Label label1;
        private Button _butAddChange;
        private ComboBox _cBoxChnageCodes;
        private Panel _pnlControls;
        private Button butCapture;
        private TextBox _txtVideoRef;
        private Label _label16;
        private Label _label15;
        private CheckBox _cBoxJoint;
        private TextBox _tbQuickCode;
        private Label _label10;
        private Label _lblmmAnd;
        private TextBox _tbFinishM;
        private Label _label7;
        private CheckBox _cbIsContinous;
        private LinkLabel _llObservation;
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

        /// <summary>
        /// Bounds a change row's position must fall strictly between. They come from the
        /// constructor or PopulateContinuousStartAndEnd, and an end of 0 or less switches off the
        /// end check in Validate.
        /// </summary>
        private decimal _currentStartPos = 0.00M;
        private decimal _currentEndPos = 0.00M;

        /// <summary>
        /// Passed in by Add Change from the parent's joint checkbox; Load ticks the joint box of
        /// the new change row when it is set.
        /// </summary>
        private bool _atJoint;
        private CheckBox cbWriteToOverlay;

        /// <summary>
        /// Filled by RefreshCodes with exactly the codes shown in the list, and used as the
        /// quick-code box's suggestion source.
        /// </summary>
        private AutoCompleteStringCollection _autoComplete = new AutoCompleteStringCollection();
        /// <summary>
        /// Set in the constructor when the selected continuation entry contains "S", meaning the
        /// row is a change inside a continuous defect; it turns on the position range checks in
        /// Validate.
        /// </summary>
        private bool _isChangeCode = false;

        /// <summary>
        /// The order matters here: the index, header and new/edit flags are stored before
        /// PopulateContinuousDefectOptions, which uses them to find the edited row, and
        /// _isChangeCode is only known after that combo has a selection.
        /// </summary>
        public FrmObservationTouch(int nStartLeft, int nStartTop, ref DataSet dsMain, int nHeaderIndex, int nObsIndex,
            bool bNew, Utils.ProjectDetails prj, string l_SOcr, string changeStartCode = null, decimal currentStartPos = 0.00M,
            decimal currentEndPos = 0.00M, bool atJoint = false)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _sOcr = l_SOcr;
            _currentStartPos = currentStartPos;
            _currentEndPos = currentEndPos;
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
            {
                _isContinuationPassThrough = true;
            }
            else
            {
                _isContinuationPassThrough = false;
            }

            // For an edit, index 0 marks the start node and 9999 the end node; any other index is
            // a plain observation.
            if (bNew == false)
            {
                if (ObservationIndex == 0)
                {
                    _bNode = true;
                    _bStart = true;
                }
                else if (ObservationIndex == 9999)
                {
                    _bNode = true;
                    _bStart = false;
                }
                else if (ObservationIndex < 0)
                {
                    // A negative index is turned positive and the row is then edited as an
                    // ordinary observation.
                    NObservationIndex = Math.Abs(ObservationIndex);
                }
                // Treating an existing row's comments as already edited keeps code selection in
                // Load from overwriting them with the code's default text.
                _commentEdited = true;
                butShowImage.Text = "Show Video";
            }
            else
            {
                // A new row's position starts from the text handed in as the OCR value.
                _tbPos.Text = _sOcr;
            }
            // For edits this also loads _dr and selects the matching continuation entry, which
            // fires cBoxChnageCodes_SelectedIndexChanged and copies the start row's values into
            // the inputs.
            PopulateContinuousDefectOptions();
            _dsObs = new DataSet();
            _atJoint = atJoint;

            // The entries added are "S"-prefixed extensions and the first entry "No" has no "S".
            // Editing a change row such as "C3" therefore selects "S3", which makes this true. The
            // defect's start and end are then read from the "S3" row, unless this dialog was
            // opened in continuation mode and was given them.
            if (_cBoxChnageCodes.Text.Contains("S"))
            {
                _isChangeCode = true;
                if (!_isContinuationPassThrough)
                {
                    PopulateContinuousStartAndEnd();
                }
                
            }
            Enable();
        }

        /// <summary>
        /// Callers read this after the dialog closes; for new rows it holds the index Load
        /// assigned, not the one passed in.
        /// </summary>
        public int ObservationIndex
        {
            get { return NObservationIndex; }
        }

        /// <summary>
        /// Reads the overlay checkbox, which stays disabled until AllowScreenWrite is called.
        /// </summary>
        public bool WriteObservation
        {
            get { return cbWriteToOverlay.Checked; }
        }

        private void Enable()
        {
            _cbOk.Enabled = true;
            _cbNextNew.Enabled = true;
        }

        /// <summary>
        /// Called at the end of Load in continuation mode. It locks the code choice and selects the
        /// passed start code, whose SelectedIndexChanged handler fills code, clock, size and
        /// percentage from that defect's start row.
        /// </summary>
        protected void ContinuationSetup()
        {
            _tbQuickCode.Enabled = false;
            _lvCodes.Enabled = false;
            _cbIsContinous.Enabled = false;
            _cbNextNew.Enabled = false;
            _butAddChange.Enabled = false;
            this.Text += " - Adding Defect Change";
            _cBoxChnageCodes.SelectedIndex = _cBoxChnageCodes.FindStringExact(_changeStartCode);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmObservationTouch));
            this._cbOk = new System.Windows.Forms.Button();
            this._cbCancel = new System.Windows.Forms.Button();
            this._err = new System.Windows.Forms.ErrorProvider(this.components);
            this._cbNextNew = new System.Windows.Forms.Button();
            this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.butShowImage = new System.Windows.Forms.Button();
            this.pnlAll = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._butAddChange = new System.Windows.Forms.Button();
            this._cBoxChnageCodes = new System.Windows.Forms.ComboBox();
            this._pnlControls = new System.Windows.Forms.Panel();
            this.butCapture = new System.Windows.Forms.Button();
            this._txtVideoRef = new System.Windows.Forms.TextBox();
            this._label16 = new System.Windows.Forms.Label();
            this._label15 = new System.Windows.Forms.Label();
            this._cBoxJoint = new System.Windows.Forms.CheckBox();
            this._tbQuickCode = new System.Windows.Forms.TextBox();
            this._label10 = new System.Windows.Forms.Label();
            this._lblmmAnd = new System.Windows.Forms.Label();
            this._tbFinishM = new System.Windows.Forms.TextBox();
            this._label7 = new System.Windows.Forms.Label();
            this._cbIsContinous = new System.Windows.Forms.CheckBox();
            this._llObservation = new System.Windows.Forms.LinkLabel();
            this._tbSpecifics = new ExtendedTextBox.ExtTextBox();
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
            this._lvCodes = new System.Windows.Forms.ListView();
            this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.cbWriteToOverlay = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._err)).BeginInit();
            this.pnlAll.SuspendLayout();
            this._pnlControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cbOk
            // 
            this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOk.Location = new System.Drawing.Point(11, 495);
            this._cbOk.Name = "_cbOk";
            this._cbOk.Size = new System.Drawing.Size(126, 37);
            this._cbOk.TabIndex = 0;
            this._cbOk.Text = "Save";
            this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // _cbCancel
            // 
            this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCancel.Location = new System.Drawing.Point(160, 538);
            this._cbCancel.Name = "_cbCancel";
            this._cbCancel.Size = new System.Drawing.Size(126, 37);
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
            this._cbNextNew.Location = new System.Drawing.Point(11, 538);
            this._cbNextNew.Name = "_cbNextNew";
            this._cbNextNew.Size = new System.Drawing.Size(126, 37);
            this._cbNextNew.TabIndex = 1;
            this._cbNextNew.Text = "&Next New Observation";
            this._cbNextNew.Click += new System.EventHandler(this.cbNextNew_Click);
            // 
            // _toolTip1
            // 
            this._toolTip1.IsBalloon = true;
            // 
            // butShowImage
            // 
            this.butShowImage.CausesValidation = false;
            this.butShowImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butShowImage.Location = new System.Drawing.Point(160, 495);
            this.butShowImage.Name = "butShowImage";
            this.butShowImage.Size = new System.Drawing.Size(126, 37);
            this.butShowImage.TabIndex = 3;
            this.butShowImage.Text = "Show Image";
            this.butShowImage.Click += new System.EventHandler(this.butShowImage_Click);
            // 
            // pnlAll
            // 
            this.pnlAll.Controls.Add(this.label1);
            this.pnlAll.Controls.Add(this._butAddChange);
            this.pnlAll.Controls.Add(this._cBoxChnageCodes);
            this.pnlAll.Controls.Add(this._pnlControls);
            this.pnlAll.Controls.Add(this._lvCodes);
            this.pnlAll.Location = new System.Drawing.Point(2, 0);
            this.pnlAll.Name = "pnlAll";
            this.pnlAll.Size = new System.Drawing.Size(294, 467);
            this.pnlAll.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 130);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 76;
            this.label1.Text = "Continuation Of";
            // 
            // _butAddChange
            // 
            this._butAddChange.Enabled = false;
            this._butAddChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._butAddChange.Location = new System.Drawing.Point(205, 123);
            this._butAddChange.Name = "_butAddChange";
            this._butAddChange.Size = new System.Drawing.Size(75, 23);
            this._butAddChange.TabIndex = 75;
            this._butAddChange.Text = "Add Change";
            this._butAddChange.UseVisualStyleBackColor = true;
            this._butAddChange.Click += new System.EventHandler(this.butAddChange_Click);
            // 
            // _cBoxChnageCodes
            // 
            this._cBoxChnageCodes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cBoxChnageCodes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cBoxChnageCodes.FormattingEnabled = true;
            this._cBoxChnageCodes.Items.AddRange(new object[] {
            "No"});
            this._cBoxChnageCodes.Location = new System.Drawing.Point(135, 124);
            this._cBoxChnageCodes.Name = "_cBoxChnageCodes";
            this._cBoxChnageCodes.Size = new System.Drawing.Size(60, 21);
            this._cBoxChnageCodes.TabIndex = 74;
            this._cBoxChnageCodes.Visible = false;
            this._cBoxChnageCodes.SelectedIndexChanged += new System.EventHandler(this.cBoxChnageCodes_SelectedIndexChanged);
            // 
            // _pnlControls
            // 
            this._pnlControls.BackColor = System.Drawing.SystemColors.ControlLight;
            this._pnlControls.Controls.Add(this.butCapture);
            this._pnlControls.Controls.Add(this._txtVideoRef);
            this._pnlControls.Controls.Add(this._label16);
            this._pnlControls.Controls.Add(this._label15);
            this._pnlControls.Controls.Add(this._cBoxJoint);
            this._pnlControls.Controls.Add(this._tbQuickCode);
            this._pnlControls.Controls.Add(this._label10);
            this._pnlControls.Controls.Add(this._lblmmAnd);
            this._pnlControls.Controls.Add(this._tbFinishM);
            this._pnlControls.Controls.Add(this._label7);
            this._pnlControls.Controls.Add(this._cbIsContinous);
            this._pnlControls.Controls.Add(this._llObservation);
            this._pnlControls.Controls.Add(this._tbSpecifics);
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
            this._pnlControls.Location = new System.Drawing.Point(0, 150);
            this._pnlControls.Name = "_pnlControls";
            this._pnlControls.Size = new System.Drawing.Size(294, 312);
            this._pnlControls.TabIndex = 73;
            // 
            // butCapture
            // 
            this.butCapture.CausesValidation = false;
            this.butCapture.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.butCapture.Location = new System.Drawing.Point(159, 2);
            this.butCapture.Name = "butCapture";
            this.butCapture.Size = new System.Drawing.Size(106, 27);
            this.butCapture.TabIndex = 67;
            this.butCapture.Text = "Capture";
            this.butCapture.Click += new System.EventHandler(this.butCapture_Click);
            // 
            // _txtVideoRef
            // 
            this._txtVideoRef.BackColor = System.Drawing.SystemColors.Window;
            this._txtVideoRef.Location = new System.Drawing.Point(70, 53);
            this._txtVideoRef.MaxLength = 10;
            this._txtVideoRef.Name = "_txtVideoRef";
            this._txtVideoRef.Size = new System.Drawing.Size(62, 20);
            this._txtVideoRef.TabIndex = 1;
            this._txtVideoRef.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._txtVideoRef.Validating += new System.ComponentModel.CancelEventHandler(this._txtVideoRef_Validating);
            // 
            // _label16
            // 
            this._label16.AutoSize = true;
            this._label16.Location = new System.Drawing.Point(5, 58);
            this._label16.Name = "_label16";
            this._label16.Size = new System.Drawing.Size(54, 13);
            this._label16.TabIndex = 66;
            this._label16.Text = "Video Ref";
            // 
            // _label15
            // 
            this._label15.Location = new System.Drawing.Point(3, 9);
            this._label15.Name = "_label15";
            this._label15.Size = new System.Drawing.Size(32, 14);
            this._label15.TabIndex = 1;
            this._label15.Text = "&Code";
            // 
            // _cBoxJoint
            // 
            this._cBoxJoint.AutoSize = true;
            this._cBoxJoint.BackColor = System.Drawing.SystemColors.Window;
            this._cBoxJoint.Location = new System.Drawing.Point(142, 53);
            this._cBoxJoint.Name = "_cBoxJoint";
            this._cBoxJoint.Size = new System.Drawing.Size(95, 17);
            this._cBoxJoint.TabIndex = 2;
            this._cBoxJoint.Text = "Defect at Joint";
            this._cBoxJoint.UseVisualStyleBackColor = false;
            this._cBoxJoint.CheckedChanged += new System.EventHandler(this.cBoxJoint_CheckedChanged);
            this._cBoxJoint.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._cBoxJoint.Validating += new System.ComponentModel.CancelEventHandler(this.cBoxJoint_Validating);
            // 
            // _tbQuickCode
            // 
            this._tbQuickCode.BackColor = System.Drawing.Color.LightGreen;
            this._tbQuickCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._tbQuickCode.Location = new System.Drawing.Point(39, 3);
            this._tbQuickCode.Name = "_tbQuickCode";
            this._tbQuickCode.Size = new System.Drawing.Size(104, 20);
            this._tbQuickCode.TabIndex = 0;
            this._tbQuickCode.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbQuickCode.TextChanged += new System.EventHandler(this.tbQuickCode_TextChanged);
            this._tbQuickCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbQuickCode_KeyDown);
            this._tbQuickCode.Leave += new System.EventHandler(this._tbQuickCode_Leave);
            this._tbQuickCode.Validating += new System.ComponentModel.CancelEventHandler(this.tbQuickCode_Validating);
            // 
            // _label10
            // 
            this._label10.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label10.Location = new System.Drawing.Point(241, 186);
            this._label10.Name = "_label10";
            this._label10.Size = new System.Drawing.Size(24, 23);
            this._label10.TabIndex = 53;
            this._label10.Text = "mm";
            // 
            // _lblmmAnd
            // 
            this._lblmmAnd.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblmmAnd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblmmAnd.Location = new System.Drawing.Point(63, 187);
            this._lblmmAnd.Name = "_lblmmAnd";
            this._lblmmAnd.Size = new System.Drawing.Size(60, 16);
            this._lblmmAnd.TabIndex = 52;
            this._lblmmAnd.Text = "AND";
            // 
            // _tbFinishM
            // 
            this._tbFinishM.BackColor = System.Drawing.SystemColors.Window;
            this._tbFinishM.Enabled = false;
            this._tbFinishM.Location = new System.Drawing.Point(234, 78);
            this._tbFinishM.MaxLength = 200;
            this._tbFinishM.Name = "_tbFinishM";
            this._tbFinishM.Size = new System.Drawing.Size(58, 20);
            this._tbFinishM.TabIndex = 5;
            this._tbFinishM.Tag = "required";
            this._tbFinishM.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbFinishM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
            this._tbFinishM.Leave += new System.EventHandler(this.tbMetric_TextChanged);
            // 
            // _label7
            // 
            this._label7.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label7.Location = new System.Drawing.Point(188, 76);
            this._label7.Name = "_label7";
            this._label7.Size = new System.Drawing.Size(72, 23);
            this._label7.TabIndex = 51;
            this._label7.Text = "Finish (m)";
            // 
            // _cbIsContinous
            // 
            this._cbIsContinous.BackColor = System.Drawing.SystemColors.ControlLight;
            this._cbIsContinous.Location = new System.Drawing.Point(115, 77);
            this._cbIsContinous.Name = "_cbIsContinous";
            this._cbIsContinous.Size = new System.Drawing.Size(88, 24);
            this._cbIsContinous.TabIndex = 4;
            this._cbIsContinous.Text = "Continuous";
            this._cbIsContinous.UseVisualStyleBackColor = false;
            this._cbIsContinous.CheckedChanged += new System.EventHandler(this.cbIsContinous_CheckedChanged);
            // 
            // _llObservation
            // 
            this._llObservation.BackColor = System.Drawing.SystemColors.ControlLight;
            this._llObservation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._llObservation.Location = new System.Drawing.Point(8, 33);
            this._llObservation.Name = "_llObservation";
            this._llObservation.Size = new System.Drawing.Size(258, 17);
            this._llObservation.TabIndex = 49;
            // 
            // _tbSpecifics
            // 
            this._tbSpecifics.AcceptsReturn = false;
            this._tbSpecifics.AcceptsTab = false;
            this._tbSpecifics.BackColor = System.Drawing.SystemColors.Window;
            this._tbSpecifics.ChangedColour = System.Drawing.Color.Empty;
            this._tbSpecifics.Location = new System.Drawing.Point(0, 271);
            this._tbSpecifics.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._tbSpecifics.MaxLength = 400;
            this._tbSpecifics.Name = "_tbSpecifics";
            this._tbSpecifics.OriginalText = "";
            this._tbSpecifics.Size = new System.Drawing.Size(294, 40);
            this._tbSpecifics.SpellCheck = true;
            this._tbSpecifics.TabIndex = 12;
            this._tbSpecifics.TextCase = System.Windows.Forms.CharacterCasing.Normal;
            this._tbSpecifics.TextType = ExtendedTextBox.ExtTextBox.TextTypes.Text;
            this._tbSpecifics.Wrapping = false;
            this._tbSpecifics.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbSpecifics.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSpecifics_KeyPress);
            this._tbSpecifics.Validating += new System.ComponentModel.CancelEventHandler(this.tbSpecifics_Validating);
            // 
            // _label4
            // 
            this._label4.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label4.Location = new System.Drawing.Point(12, 255);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(100, 23);
            this._label4.TabIndex = 46;
            this._label4.Text = "Comments";
            // 
            // _cboxChange
            // 
            this._cboxChange.BackColor = System.Drawing.Color.LightGreen;
            this._cboxChange.ItemHeight = 13;
            this._cboxChange.Location = new System.Drawing.Point(10, 231);
            this._cboxChange.MaxLength = 100;
            this._cboxChange.Name = "_cboxChange";
            this._cboxChange.Size = new System.Drawing.Size(238, 21);
            this._cboxChange.TabIndex = 11;
            this._cboxChange.Tag = "required";
            this._cboxChange.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            // 
            // _lbChangeText
            // 
            this._lbChangeText.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lbChangeText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lbChangeText.Location = new System.Drawing.Point(16, 204);
            this._lbChangeText.Name = "_lbChangeText";
            this._lbChangeText.Size = new System.Drawing.Size(100, 23);
            this._lbChangeText.TabIndex = 44;
            // 
            // _label8
            // 
            this._label8.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label8.Location = new System.Drawing.Point(130, 210);
            this._label8.Name = "_label8";
            this._label8.Size = new System.Drawing.Size(77, 23);
            this._label8.TabIndex = 42;
            this._label8.Text = "Changes To";
            // 
            // _tbMm2Value
            // 
            this._tbMm2Value.BackColor = System.Drawing.Color.LightGreen;
            this._tbMm2Value.Location = new System.Drawing.Point(129, 184);
            this._tbMm2Value.MaxLength = 200;
            this._tbMm2Value.Name = "_tbMm2Value";
            this._tbMm2Value.Size = new System.Drawing.Size(104, 20);
            this._tbMm2Value.TabIndex = 10;
            this._tbMm2Value.Tag = "required";
            this._tbMm2Value.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbMm2Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this._tbMm2Value.Validating += new System.ComponentModel.CancelEventHandler(this.tbMM1Value_Validating);
            // 
            // _lbMmText
            // 
            this._lbMmText.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lbMmText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lbMmText.Location = new System.Drawing.Point(8, 162);
            this._lbMmText.Name = "_lbMmText";
            this._lbMmText.Size = new System.Drawing.Size(104, 16);
            this._lbMmText.TabIndex = 40;
            // 
            // _tbMm1Value
            // 
            this._tbMm1Value.BackColor = System.Drawing.Color.LightGreen;
            this._tbMm1Value.Location = new System.Drawing.Point(129, 159);
            this._tbMm1Value.MaxLength = 200;
            this._tbMm1Value.Name = "_tbMm1Value";
            this._tbMm1Value.Size = new System.Drawing.Size(103, 20);
            this._tbMm1Value.TabIndex = 9;
            this._tbMm1Value.Tag = "required";
            this._tbMm1Value.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbMm1Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this._tbMm1Value.Validating += new System.ComponentModel.CancelEventHandler(this.tbMM1Value_Validating);
            // 
            // _label6
            // 
            this._label6.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label6.Location = new System.Drawing.Point(241, 158);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(28, 23);
            this._label6.TabIndex = 38;
            this._label6.Text = "mm";
            // 
            // _lbPercentageText
            // 
            this._lbPercentageText.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lbPercentageText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lbPercentageText.Location = new System.Drawing.Point(63, 133);
            this._lbPercentageText.Name = "_lbPercentageText";
            this._lbPercentageText.Size = new System.Drawing.Size(123, 20);
            this._lbPercentageText.TabIndex = 7;
            // 
            // _tbPercentage
            // 
            this._tbPercentage.BackColor = System.Drawing.Color.LightGreen;
            this._tbPercentage.Location = new System.Drawing.Point(192, 133);
            this._tbPercentage.MaxLength = 3;
            this._tbPercentage.Name = "_tbPercentage";
            this._tbPercentage.Size = new System.Drawing.Size(41, 20);
            this._tbPercentage.TabIndex = 8;
            this._tbPercentage.Tag = "required";
            this._tbPercentage.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbPercentage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this._tbPercentage.Validating += new System.ComponentModel.CancelEventHandler(this.tbPercentage_Validating);
            // 
            // _label5
            // 
            this._label5.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label5.Location = new System.Drawing.Point(7, 133);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(63, 23);
            this._label5.TabIndex = 35;
            this._label5.Text = "Percentage";
            // 
            // _tbClockTo
            // 
            this._tbClockTo.BackColor = System.Drawing.Color.LightGreen;
            this._tbClockTo.Location = new System.Drawing.Point(200, 105);
            this._tbClockTo.MaxLength = 2;
            this._tbClockTo.Name = "_tbClockTo";
            this._tbClockTo.Size = new System.Drawing.Size(33, 20);
            this._tbClockTo.TabIndex = 7;
            this._tbClockTo.Tag = "required";
            this._tbClockTo.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbClockTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this._tbClockTo.Validating += new System.ComponentModel.CancelEventHandler(this.tbClockFrom_Validating);
            // 
            // _tbClockFrom
            // 
            this._tbClockFrom.BackColor = System.Drawing.Color.LightGreen;
            this._tbClockFrom.Location = new System.Drawing.Point(85, 105);
            this._tbClockFrom.MaxLength = 2;
            this._tbClockFrom.Name = "_tbClockFrom";
            this._tbClockFrom.Size = new System.Drawing.Size(31, 20);
            this._tbClockFrom.TabIndex = 6;
            this._tbClockFrom.Tag = "required";
            this._tbClockFrom.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbClockFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this._tbClockFrom.Validating += new System.ComponentModel.CancelEventHandler(this.tbClockFrom_Validating);
            // 
            // _tbPos
            // 
            this._tbPos.BackColor = System.Drawing.Color.LightGreen;
            this._tbPos.Location = new System.Drawing.Point(56, 77);
            this._tbPos.MaxLength = 200;
            this._tbPos.Name = "_tbPos";
            this._tbPos.Size = new System.Drawing.Size(53, 20);
            this._tbPos.TabIndex = 3;
            this._tbPos.Tag = "required";
            this._tbPos.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
            this._tbPos.Leave += new System.EventHandler(this.tbMetric_TextChanged);
            // 
            // _label3
            // 
            this._label3.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label3.Location = new System.Drawing.Point(126, 107);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(64, 23);
            this._label3.TabIndex = 6;
            this._label3.Text = "To (Clock)";
            // 
            // _label2
            // 
            this._label2.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label2.Location = new System.Drawing.Point(5, 107);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(100, 23);
            this._label2.TabIndex = 28;
            this._label2.Text = "From/At (Clock)";
            // 
            // _label1
            // 
            this._label1.BackColor = System.Drawing.SystemColors.ControlLight;
            this._label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label1.Location = new System.Drawing.Point(0, 80);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(100, 23);
            this._label1.TabIndex = 27;
            this._label1.Text = "Position (m)";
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
            this._lvCodes.Location = new System.Drawing.Point(12, 5);
            this._lvCodes.MultiSelect = false;
            this._lvCodes.Name = "_lvCodes";
            this._lvCodes.Size = new System.Drawing.Size(268, 112);
            this._lvCodes.TabIndex = 72;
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
            // cbWriteToOverlay
            // 
            this.cbWriteToOverlay.AutoSize = true;
            this.cbWriteToOverlay.Enabled = false;
            this.cbWriteToOverlay.Location = new System.Drawing.Point(13, 473);
            this.cbWriteToOverlay.Name = "cbWriteToOverlay";
            this.cbWriteToOverlay.Size = new System.Drawing.Size(126, 17);
            this.cbWriteToOverlay.TabIndex = 5;
            this.cbWriteToOverlay.Text = "Write to Text Overlay";
            this.cbWriteToOverlay.UseVisualStyleBackColor = true;
            // 
            // FrmObservationTouch
            // 
            this.AcceptButton = this._cbOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cbCancel;
            this.ClientSize = new System.Drawing.Size(298, 576);
            this.Controls.Add(this.cbWriteToOverlay);
            this.Controls.Add(this.pnlAll);
            this.Controls.Add(this.butShowImage);
            this.Controls.Add(this._cbNextNew);
            this.Controls.Add(this._cbCancel);
            this.Controls.Add(this._cbOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(318, 768);
            this.MinimumSize = new System.Drawing.Size(318, 600);
            this.Name = "FrmObservationTouch";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Observation Input";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmObservation_Load);
            this.Shown += new System.EventHandler(this.frmObservation_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._err)).EndInit();
            this.pnlAll.ResumeLayout(false);
            this.pnlAll.PerformLayout();
            this._pnlControls.ResumeLayout(false);
            this._pnlControls.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Form Methods - Methods associated with the form and its controls
        /// <summary>
        /// Runs after the constructor. It loads the catalogue, fills the code list, creates or
        /// finds _dr and fills the inputs. Selecting the row's code in the list then fires
        /// lvCodes_SelectedIndexChanged, which enables the inputs that code allows.
        /// </summary>
        private void frmObservation_Load(object sender, EventArgs e)
        {
            _dsObs = new DataSet();
            try
            {
                // Fills the catalogue tables read below: Codes, Profiles and ProfileMembership.
                DataManager.GetObservationSpecifics(ref _dsObs);

                string sActiveProfile = "";

                try
                {
                    // If no profile is marked active, indexing the empty Select result throws and
                    // the name stays empty.
                    sActiveProfile = _dsObs.Tables["Profiles"].Select("Active = true")[0]["Name"].ToString();
                }
                catch
                {
                }

                if ((sActiveProfile != "") && (!_bNode))
                {
                    Array.Reverse(_dsObs.Tables["ProfileMembership"].Select("ProfileName = '" + sActiveProfile.Replace("'", "''") + "'"));
                }

                RefreshCodes();

                if (_bNew)
                {
             
                    // The new row is not yet in the table; only its values are written on Save.
                    _dr = _dsMain.Tables["Observations"].NewRow();
                    try
                    {
                        // When the header holds exactly two rows, the new observation takes index
                        // 1.
                        if (_dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex).Length == 2)
                        {
                            NObservationIndex = 1;
                        }
                        else
                        {
                            // Otherwise the highest index below 9999 is found and the new row gets
                            // one more; with indices 0, 1, 2 and 9999 the new row becomes 3.
                            NObservationIndex =
                                (int)
                                    _dsMain.Tables["Observations"].Select(
                                        "ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex,
                                        "ObservationIndex DESC")[0]["ObservationIndex"];
                            // New rows after the first get the current video reference from the
                            // main form.
                            _txtVideoRef.Text = FrmMain.GetInstance().GetVideoRef();
                            if (_txtVideoRef.Text.Length > 7)
                            {
                                // The reference is cut to seven characters by dropping its first
                                // one, so "00:12:34" becomes "0:12:34", the form the Video Ref
                                // validator accepts.
                                _txtVideoRef.Text = _txtVideoRef.Text.Remove(0, 1);
                            }
                            NObservationIndex = ObservationIndex + 1;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure here is shown but the row is still given the current index and
                        // header.
                        MessageBox.Show(ex.Message);
                    }
                    _dr["ObservationIndex"] = ObservationIndex;
                    _dr["HeaderIndex"] = _nHeaderIndex;
                    if (_tbQuickCode.Text == "")
                    {
                        // In continuation mode the code and position come from the observation
                        // that Add Change was pressed on, otherwise from the last observation before
                        // the new one. If no row matches, the lookup throws and the fields stay empty.
                        int nFrom = _isContinuationPassThrough == true ? 0 : 1;
                        int nCheckForIndex = _isContinuationPassThrough == true ? _originalObsIndex : ObservationIndex;
                        try
                        {
                            _tbQuickCode.Text = (string)_dsMain.Tables["Observations"].Select(string.Format("ObservationIndex = {0} AND HeaderIndex = {1}", nCheckForIndex - nFrom, _nHeaderIndex))[0]["Code"];

                            if (_sOcr == "")
                            {
                                //if it is being used for X-Fill then a check is made to see if there is an OCr value sent through
                                _tbPos.Text = _dsMain.Tables["Observations"].Select(string.Format("ObservationIndex = {0} AND HeaderIndex = {1}", nCheckForIndex - nFrom, _nHeaderIndex))[0]["Posistion"].ToString();
                            }

                            _tbQuickCode.Select();
                        }
                        catch
                        {
                        }
                    }
                    // A change row added from a parent whose joint box was ticked starts with its
                    // own joint box ticked.
                    if ( _isContinuationPassThrough && _atJoint)
                    {
                        _cBoxJoint.Checked = true;
                    }
                }
                else
                {
                    // Throws when no row matches; that exception goes to the outer catch and is
                    // thrown on.
                    _dr =
                        _dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex + " AND ObservationIndex = " +
                                                             ObservationIndex)[0];
                    _sOldCode = _dr["Code"].ToString();
                    // Numbers are shown in fixed formats: position with two decimals, clock and
                    // percentage with two digits.
                    _tbPos.Text = string.Format("{0:0.00}", _dr["Posistion"]);
                    _tbClockFrom.Text = string.Format("{0:00}", _dr["ClockFromAt"]);
                    // A stored zero means no value, so "00" and "0" are shown as blank boxes.
                    if (_tbClockFrom.Text == "00")
                    {
                        _tbClockFrom.Text = "";
                    }
                    _tbClockTo.Text = string.Format("{0:00}", _dr["ClockFromTo"]);
                    if (_tbClockTo.Text == "00")
                    {
                        _tbClockTo.Text = "";
                    }
                    _tbFinishM.Text = _dr["DefectEnd"].ToString();
                    if (_tbFinishM.Text == "0")
                    {
                        _tbFinishM.Text = "";
                    }
                    _tbMm1Value.Text = _dr["mm1"].ToString();
                    if (_tbMm1Value.Text == "0")
                    {
                        _tbMm2Value.Text = "";
                    }
                    _tbMm2Value.Text = _dr["mm2"].ToString();
                    if (_tbMm2Value.Text == "0")
                    {
                        _tbMm2Value.Text = "";
                    }
                    _tbPercentage.Text = string.Format("{0:00}", _dr["Percentage"]);
                    // For WL a zero percentage is a real reading and stays as "00".
                    if ((_tbPercentage.Text == "00") && (_sOldCode.Trim() != "WL"))
                    {
                        _tbPercentage.Text = "";
                    }
                    _tbSpecifics.Text = _dr["Comments"].ToString();
                    _cboxChange.Text = _dr["ChagesTo"].ToString();

                    try
                    {
                        // A DBNull or non-boolean value makes the cast throw, and the box is then
                        // left unticked.
                        _cbIsContinous.Checked = (bool)_dr["isContinous"];
                    }
                    catch
                    {
                        _cbIsContinous.Checked = false;
                    }

                    // A DBNull joint value counts as not at a joint.
                    _cBoxJoint.Checked = (_dr["Joint"] != DBNull.Value && (bool)_dr["Joint"]);

                    _txtVideoRef.Text = _dr["VideoRef"] == DBNull.Value ? "" : (string)_dr["VideoRef"];
                    if (_txtVideoRef.Text.Length > 7)
                    {
                        _txtVideoRef.Text = _txtVideoRef.Text.Remove(0, 1);
                    }
                    // Node rows cannot be continuous, so their finish box and continuous option
                    // are switched off.
                    if (_bNode)
                    {
                        _tbFinishM.Enabled = false;
                        _cbIsContinous.Enabled = false;
                        _cbIsContinous.Checked = false;
                    }
                    _tbPos.Select();
                    _tbFinishM.Select();
                    // Next New is only offered when creating rows.
                    _cbNextNew.Enabled = false;
                }

                _tbQuickCode.Select();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Selecting an item fires lvCodes_SelectedIndexChanged, so the enabled inputs match
            // the row's code; if no item matches, nothing is selected.
            if (_dr["Code"].ToString() != "")
            {
                try
                {
                    foreach (ListViewItem lvItem in _lvCodes.Items)
                    {
                        if (lvItem.Text == _dr["Code"].ToString())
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
                // With no stored code, the quick-code text from the previous row picks the item,
                // or the first item is taken when that text is empty.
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
            // The finish box follows the continuous tick whatever the code handler enabled.
            _tbFinishM.Enabled = _cbIsContinous.Checked;

            // Run last, so its locks win over the enabling done by the list selection above.
            if (_isContinuationPassThrough)
            {
                ContinuationSetup();
            }

            // The suggestion source is the list built by RefreshCodes, so only codes valid for
            // this mode are offered.
            _tbQuickCode.AutoCompleteMode = AutoCompleteMode.Suggest;
            _tbQuickCode.AutoCompleteSource = AutoCompleteSource.CustomSource;
            _tbQuickCode.AutoCompleteCustomSource = _autoComplete;
            _tbQuickCode.Focus();
            _tbQuickCode.Select();
        }

        /// <summary>
        /// Writes the text only; nothing is validated until the form validates.
        /// </summary>
        public void SetStartPos(decimal nVal)
        {
            _tbPos.Text = nVal.ToString();
        }

        /// <summary>
        /// Sets the quick-code text only; the list follows when the box is left or Enter or Tab is
        /// pressed, through SetCodeToList.
        /// </summary>
        public void SetStartCode(string obCode)
        {
            _tbQuickCode.Text = obCode;
        }

        /// <summary>
        /// Builds the list and suggestions from the Codes table for the current mode. Ordinary
        /// observations get codes that are neither start nor end node, and node forms get only
        /// start-node or only end-node codes.
        /// </summary>
        private void RefreshCodes()
        {
            _autoComplete.Clear();
            foreach (DataRow dr in _dsObs.Tables["Codes"].Rows)
            {
                // Deleted rows are skipped because reading a deleted DataRow's values throws.
                if (dr.RowState != DataRowState.Deleted)
                    if (_bNode == false)
                    {
                        if (((bool)dr["StartNode"] == false) && ((bool)dr["EndNode"] == false))
                        {
                            ListViewItem item = new ListViewItem(dr["Code"].ToString());
                            item.UseItemStyleForSubItems = false;
                            item.SubItems.Add(dr["Observation"].ToString());
                            item.SubItems.Add(dr["Grade"].ToString());
                            _lvCodes.Items.Add(item);
                            _autoComplete.Add(dr["Code"].ToString());
                        }
                    }
                    else if ((bool)dr["StartNode"] && _bStart)
                    {
                        ListViewItem item = new ListViewItem(dr["Code"].ToString());
                        item.UseItemStyleForSubItems = false;
                        item.SubItems.Add(dr["Observation"].ToString());
                        item.SubItems.Add(dr["Grade"].ToString());
                        _lvCodes.Items.Add(item);
                        _autoComplete.Add(dr["Code"].ToString());
                    }
                    else if ((bool)dr["EndNode"] && !_bStart)
                    {
                        ListViewItem item = new ListViewItem(dr["Code"].ToString());
                        item.UseItemStyleForSubItems = false;
                        item.SubItems.Add(dr["Observation"].ToString());
                        item.SubItems.Add(dr["Grade"].ToString());
                        _lvCodes.Items.Add(item);
                        _autoComplete.Add(dr["Code"].ToString());
                    }
            }
            Enable();
        }

        /// <summary>
        /// Reconfigures the inputs from the selected code's catalogue row. It enables or disables
        /// clock, percentage, size, change and joint inputs, sets their labels, and may replace the
        /// comments. At the end it clears error marks and copies the code into the quick-code box.
        /// </summary>
        private void lvCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lvCodes.SelectedItems.Count > 0)
            {
                try
                {
                    string sCode = _lvCodes.SelectedItems[0].Text;

                    _cboxChange.Items.Clear();

                    _llObservation.Text = _dsObs.Tables["Codes"].Rows.Find(sCode)["Observation"].ToString();
                    // The Clock column counts how many clock positions the code takes: 0 disables
                    // both boxes, 1 only the from/at box, and any other value both.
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
                    // Codes with Loss enable the percentage box, labelled by the code's LossText.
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

                    _lblmmAnd.Text = " AND ";

                    // DiameterText decides the second size box: "between" and "diameter" (any
                    // case) enable it, and "diameter" relabels the joining word as optional.
                    if ((bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["Diameter"])
                    {
                        _tbMm1Value.Enabled = true;

                        string sDiam = _dsObs.Tables["Codes"].Rows.Find(sCode)["DiameterText"].ToString();
                        _lbMmText.Text = sDiam;
                        if ((sDiam.ToLower() == "between") || (sDiam.ToLower() == "diameter"))
                        {
                            _tbMm2Value.Enabled = true;
                            if (sDiam.ToLower() == "diameter")
                            {
                                _lblmmAnd.Text = "(Optional x)";
                            }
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
                    // ChangeText names the list DataManager.GetListData loads into the change
                    // combo; the row's saved value is then put back, and any failure leaves the
                    // combo as loaded.
                    if ((bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["Change"])
                    {
                        _cboxChange.Enabled = true;
                        string sList = _dsObs.Tables["Codes"].Rows.Find(sCode)["ChangeText"].ToString();
                        _lbChangeText.Text = sList;
                        try
                        {
                            DataManager.GetListData(ref _cboxChange, sList);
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

                    // These codes never take a joint flag, so the joint box is cleared and locked
                    // for them.
                    if (new List<string>
                        {
                            "CN", "CX", "CXI", "JN", "JX", "JDM", "JDL", "OJM", "OJL",
                            "CR", "FR", "D", "H", "LLQ", "LLH", "LLF", "LRQ", "LRH",
                            "LRF", "LUQ", "LUH", "LUF", "LDQ", "LDH", "LDF", "OB", "LX",
                            "PC", "REM", "S", "SC", "SR", "XP", "SA", "LC", "MC", "V", "VR", "CU", "CUW"
                        }.Contains(sCode.Trim()))
                    {
                        _cBoxJoint.Enabled = false;
                        _cBoxJoint.Checked = false;
                    }
                    else
                    {
                        _cBoxJoint.Enabled = true;
                    }

                    if ((bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["StartNode"] || (bool)_dsObs.Tables["Codes"].Rows.Find(sCode)["EndNode"])
                    {
                        //Start node or END
                        _cBoxJoint.Enabled = false;
                    }

                    // The code's default comment replaces the comments only while the user has not
                    // typed any; SA is left out so its required remark is not prefilled.
                    if (!_commentEdited && sCode != "SA")
                    {
                        _tbSpecifics.Text = _dsObs.Tables["Codes"].Rows.Find(sCode)["Comments"].ToString();
                    }

                    // Moving to SA from another code empties the comments so a remark has to be
                    // typed.
                    if ((sCode == "SA") && (_sOldCode != "SA"))
                    {
                        _tbSpecifics.Text = "";
                    }

                    // Error marks from the previous code are cleared because the enabled inputs
                    // may have changed.
                    SetError(_tbClockFrom, "");
                    SetError(_tbClockTo, "");
                    SetError(_tbPercentage, "");
                    SetError(_cboxChange, "");
                    SetError(_tbPos, "");
                    SetError(_tbFinishM, "");
                    SetError(_tbSpecifics, "");
                    SetError(_tbMm1Value, "");
                    SetError(_tbMm2Value, "");
                    _tbQuickCode.Text = sCode;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occured resolving code parameters : " + ex.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// Used by clock, percentage and size boxes: only digits and control keys such as Backspace
        /// get through.
        /// </summary>
        private void textBoxInt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Allows digits, control keys and one separator, with at most two digits after it. TextBox
        /// senders are the finish box; the ComboBox branch serves the position combo.
        /// </summary>
        private void textBoxDecimal_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The only decimal point accepted by the keypress checks below is the culture's separator.
            char seperator = Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            if (sender is TextBox)
            {
                if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
                {
                    if (((TextBox)sender).SelectionLength > 0)
                    {
                        // With a selection and two decimals already present, the text is cleared
                        // so the typed key starts a new value.
                        if (((TextBox)sender).Text.Length == (((TextBox)sender).Text.IndexOf(seperator) + 3))
                        {
                            ((TextBox)sender).Clear();
                        }
                    }
                    // With "12.34" the separator is at 2 and the length is 5 = 2 + 3, so another
                    // digit is refused.
                    if (((((TextBox)sender).Text.IndexOf(seperator) != -1) && (char.IsDigit(e.KeyChar) &&
                    (((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(seperator) + 3))))
                    {
                        e.Handled = true;
                    }
                }
                else if ((e.KeyChar == seperator) && (((TextBox)sender).Text.IndexOf(seperator) == -1))
                {

                }
                else
                {
                    e.Handled = true;
                }
            }

            if (sender is ComboBox)
            {
                if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
                {
                    if (((ComboBox)sender).SelectionLength > 0)
                    {
                        if (((ComboBox)sender).Text.Length == (((ComboBox)sender).Text.IndexOf(seperator) + 3))
                        {
                            ((ComboBox)sender).ResetText();
                        }
                    }
                    if ((((ComboBox)sender).Text.IndexOf(seperator) != -1) && (char.IsDigit(e.KeyChar) &&
                    (((ComboBox)sender).Text.Length == ((ComboBox)sender).Text.IndexOf(seperator) + 3)))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if ((e.KeyChar == seperator) && (((ComboBox)sender).Text.IndexOf(seperator) == -1))
                {

                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Saves the inputs into the row and hides the form with DialogResult OK. It needs exactly
        /// one selected code and a passing Validate, and any exception is shown in a message box.
        /// </summary>
        private void cbOk_Click(object sender, EventArgs e)
        {
            try
            {
                if ((_lvCodes.SelectedItems.Count == 1) && Validate())
                {
                    _dr["Code"] = _lvCodes.SelectedItems[0].Text;
                    try
                    {
                        // Blank or unparsable numbers are stored as 0, the value Load shows back
                        // as a blank box.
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
                        // New rows start with Frame 0.
                        _dr["Frame"] = 0;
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

                    // The old code's reference is released first. The new code is registered when
                    // the row is not part of a continuous defect, or when an edit released the old one.
                    if (_sOldCode != "")
                    {
                        DataManager.UpdateObservationRef(_sOldCode, false);
                    }

                    // For a change row, Specifics gets the index of the defect's start row when
                    // exactly one row has that "S" extension.
                    if (_cBoxChnageCodes.Text != "No")
                    {
                        string findCodeExtensionNumber = _cBoxChnageCodes.Text;
                        DataRow[] codeExtensionCodes =
                            _dsMain.Tables["Observations"].Select(String.Format(
                                "HeaderIndex = {0} AND CodeExtension = '{1}'",
                                _nHeaderIndex, findCodeExtensionNumber));

                        if (codeExtensionCodes.Length == 1)
                        {
                            DataRow changeCode = codeExtensionCodes[0];
                            _dr["Specifics"] = changeCode["ObservationIndex"].ToString();
                        }
                        if (_sOldCode != "") // restore the reference removed above
                        {
                            DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
                        }

                        if (_isContinuationPassThrough)
                        {
                            // A change added through Add Change stores the continuation form of
                            // the number, so "S3" becomes "C3", which FetchChangeCodes later
                            // finds.
                            _dr["CodeExtension"] = _cBoxChnageCodes.Text.Replace("S","C");
                        }
                    }
                    else
                    {
                        DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
                    }

                    // LoadDataRow updates the row with the same primary key, or adds one; with
                    // false the change stays pending, so cbCancel_Click's RejectChanges can still
                    // revert it.
                    _dsMain.Tables["Observations"].LoadDataRow(_dr.ItemArray, false);
                    // For node rows the chosen code is also written to the header's StartNodeType
                    // or EndNodeType.
                    if (_bNode)
                    {
                        if (_bStart)
                        {
                            _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["StartNodeType"] =
                                _lvCodes.SelectedItems[0].Text;
                        }
                        else
                        {
                            _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["EndNodeType"] =
                                _lvCodes.SelectedItems[0].Text;
                        }
                    }

                    // The form is hidden, not closed, so the caller can still read
                    // ObservationIndex and WriteObservation.
                    DialogResult = DialogResult.OK;
                    this.Hide();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show("The following error was raised : " + x.Message);
            }
        }

        /// <summary>
        /// Runs every control's Validating handlers first, then checks cross-field rules. Failing
        /// checks mark their control and are collected in sErr, and the message left is the last
        /// one set. The position range and unique-position checks return false at once.
        /// </summary>
        public bool Validate()
        {
            if (ValidateChildren())
            {
                string sErr = "";
                if (_lvCodes.SelectedItems.Count < 1)
                {
                    sErr = "A code must be selected";
                    SetError(_lvCodes, sErr);
                }
                else
                {
                    SetError(_lvCodes, "");
                    if (_tbClockFrom.Text != "" && _tbClockFrom.Enabled)
                    {
                        // Clock values, when entered in an enabled box, must be 1 to 12.
                        if (Convert.ToInt32(_tbClockFrom.Text) > 12 || Convert.ToInt32(_tbClockFrom.Text) < 1)
                        {
                            sErr = "The clock value (If entered) must be between 1 and 12";
                            _tbClockFrom.Focus();
                            SetError(_tbClockFrom, sErr);
                        }
                        else
                        {
                            SetError(_tbClockFrom, "");
                        }
                    }
                    if (_tbClockTo.Text != "" && _tbClockTo.Enabled)
                    {
                        if (Convert.ToInt32(_tbClockTo.Text) > 12 || Convert.ToInt32(_tbClockTo.Text) < 1)
                        {
                            sErr = "The clock value (If entered) must be between 1 and 12";
                            _tbClockTo.Focus();
                            SetError(_tbClockTo, sErr);
                        }
                        else
                        {
                            SetError(_tbClockTo, "");
                        }
                    }
                    if (_tbPos.Text == "")
                    {
                        sErr = "The position must be present.";
                        SetError(_tbPos, sErr);
                        _tbPos.Focus();
                    }
                    else
                    {
                        SetError(_tbPos, "");
                        if (!_bNode)
                        {
                            // A plain observation may not lie before the start node (row 0). If
                            // that row is missing or unreadable the limit stays 0.
                            decimal nStartNodePoint = 0;
                            try
                            {
                                nStartNodePoint =
                                    Convert.ToDecimal(
                                        _dsMain.Tables["Observations"].Select("ObservationIndex = 0 AND HeaderIndex = " + _nHeaderIndex,
                                                                             "Posistion DESC")[0]["Posistion"].ToString());
                            }
                            catch
                            {
                            }

                            if (Convert.ToDecimal(_tbPos.Text) < nStartNodePoint)
                            {
                                sErr =
                                    "An observations position must not be before the start node's.";
                                SetError(_tbPos, sErr);
                                _tbPos.Focus();
                            }
                        }
                        // The start node may not lie beyond the nearest observation that is not a
                        // node; -1 means none was found and skips the check.
                        if ((_bNode) && (_bStart))
                        {
                            decimal nObservationPoint = -1;
                            try
                            {
                                nObservationPoint =
                                    Convert.ToDecimal(
                                        _dsMain.Tables["Observations"].Select("ObservationIndex > 0 AND ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex,
                                                                             "Posistion ASC")[0]["Posistion"].ToString());
                            }
                            catch
                            {
                            }
                            if ((nObservationPoint != -1) && (Convert.ToDecimal(_tbPos.Text) > nObservationPoint))
                            {
                                sErr =
                            "The start node position cannot exceed the position of any other observation.";
                                SetError(_tbPos, sErr);
                                _tbPos.Focus();
                            }
                        }
                        // The end node must reach the highest position below 9999 and that same
                        // row's DefectEnd. With 12.50 and a DefectEnd of 15.00 the limit becomes
                        // 15.00.
                        if ((_bNode) && (!_bStart))
                        {
                            decimal nObservationPointPND = 0;
                            decimal nObservationPointFin = -1;
                            try
                            {
                                nObservationPointPND =
                                    Convert.ToDecimal(
                                        _dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex, 
                                                                             "Posistion DESC")[0]["Posistion"].ToString());
                            }
                            catch
                            {
                            }
                            //now look at the end of any continuous defect that may finish beyond the end of a node / position test
                            try
                            {
                                nObservationPointFin =
                                    Convert.ToDecimal(
                                        _dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex,
                                                                              "Posistion DESC")[0]["DefectEnd"].ToString());
                            }
                            catch { }

                            if (nObservationPointFin > nObservationPointPND)
                            {
                                nObservationPointPND = nObservationPointFin;
                            }

                            if (Convert.ToDecimal(_tbPos.Text) < nObservationPointPND)
                            {
                                sErr =
                            "The end node position cannot preceed the position of any other observation.";
                                SetError(_tbPos, sErr);
                                _tbPos.Focus();
                            }
                        }
                        if ((_tbQuickCode.Text == "SA") && (_tbSpecifics.Text == ""))
                        {
                            sErr = "The SA code requires a Remark";
                            SetError(_tbSpecifics, sErr);
                        }
                    }
                    // A continuous defect must finish at least 1 m past its start: starting at
                    // 10.00, 10.80 fails and 11.00 passes. Unparsable text fails too.
                    if (_cbIsContinous.Checked && (_tbFinishM.Text != ""))
                    {
                        try
                        {
                            decimal nStart = Convert.ToDecimal(_tbPos.Text);
                            if (Convert.ToDecimal(_tbFinishM.Text) < (nStart + 1))
                            {
                                throw new Exception("");
                            }
                            SetError(_tbFinishM, "");
                        }
                        catch
                        {
                            sErr = "If this observation is continuous you must provide a valid end position (At least 1m Beyond the start).";
                            SetError(_tbFinishM, sErr);
                            _tbFinishM.Focus();
                        }
                    }
                    // WL accepts 0 to 100; every other code accepts 1 to 100.
                    if ((_tbPercentage.Text != "") && _tbPercentage.Enabled)
                    {
                        if ((_tbQuickCode.Text.Trim() == "WL") && Convert.ToInt32(_tbPercentage.Text) < 0)
                        {
                            sErr = "Water level cannot be negative";
                            _tbPercentage.Focus();
                            SetError(_tbPercentage, sErr);

                        }
                        else if ((_tbQuickCode.Text.Trim() == "WL") && Convert.ToInt32(_tbPercentage.Text) > 100)
                        {
                            sErr = "Water level cannot be higher than 100";
                            _tbPercentage.Focus();
                            SetError(_tbPercentage, sErr);
                        }
                        else if ((_tbQuickCode.Text.Trim() != "WL") && ((Convert.ToInt32(_tbPercentage.Text) > 100) || (Convert.ToInt32(_tbPercentage.Text) < 1)))
                        {
                            sErr = "The percentage value (If entered) must be between 1 and 100";
                            _tbPercentage.Focus();
                            SetError(_tbPercentage, sErr);
                        }
                        else
                        {
                            SetError(_tbPercentage, "");
                        }
                    }
                    // When the selected code allows a change, the change value is required.
                    if ((_cboxChange.Text == "") && (_cboxChange.Enabled))
                    {
                        sErr = "Please enter a change";
                        _cboxChange.Focus();
                        SetError(_cboxChange, sErr);
                    }
                    else
                    {
                        SetError(_cboxChange, "");
                    }

                    DataRow[] continuationCodes = FetchChangeCodes();

                    if (_cBoxChnageCodes.Text != "No")
                    {
                       
                        if (_isContinuationPassThrough || _isChangeCode)
                        {

                            // A change must lie strictly inside its defect. With start 5.00 and
                            // end 20.00, 5.00 and 20.00 both fail and 12.00 passes; an end of 0 or
                            // less, such as the -1.00 Add Change sends with an empty finish, skips
                            // the end check.
                            if (Convert.ToDecimal(_tbPos.Text) >= _currentEndPos && _currentEndPos > 0.00M)
                            {
                                sErr = "The position cannot be equal to or beyond the end of the defect (" + _currentEndPos + ")";
                                SetError(_tbPos, sErr);
                                _tbPos.Focus();
                                return false;
                            }
                            if (Convert.ToDecimal(_tbPos.Text) <= _currentStartPos)
                            {
                                sErr = "The position cannot be before or equal the start of this defect ("+_currentStartPos+"(";
                                SetError(_tbPos, sErr);
                                _tbPos.Focus();
                                return false;
                            }
                        }
                    }

                    // No two change rows of the same defect may share a position; the row being
                    // edited is left out of the comparison.
                    if (_tbPos.Text != "" && _isContinuationPassThrough || _isChangeCode)
                    {
                        decimal enteredPosition = Convert.ToDecimal(_tbPos.Text);
                        bool noMatchingPositions = false;
                        foreach (DataRow dr in continuationCodes)
                        {
                            try
                            {
                                decimal cp = Convert.ToDecimal(dr["Posistion"]);
                                if (cp == enteredPosition && dr != _dr)
                                {
                                    noMatchingPositions = true;
                                    break;
                                }
                            }
                            catch
                            {
                                
                            }
                        }

                        if (noMatchingPositions)
                        {
                            sErr = "There is already a change at the position that you suggest.\nEach change must be at a unique position.";
                            SetError(_tbPos, sErr);
                            _tbPos.Focus();
                            return false;
                        }
                    }

                    // When a continuous start row has changes, its start must lie below the lowest
                    // change and its finish above the highest. With changes at 8.00 and 14.00,
                    // start 9.00 fails and finish 14.00 fails.
                    if (_cbIsContinous.Checked && _tbPos.Text != "" && (continuationCodes.Length > 0))
                    {
                        decimal lowest = Convert.ToDecimal(continuationCodes[0]["Posistion"]);
                        decimal highest = new decimal(0, 0, 0, false, 2);

                        foreach (DataRow dr in continuationCodes)
                        {
                            try
                            {
                                decimal cp = Convert.ToDecimal(dr["Posistion"].ToString());
                                if (cp < lowest)
                                {
                                    lowest = cp;
                                }
                                if (cp > highest)
                                {
                                    highest = cp;
                                }

                            }
                            catch { }
                        }

                        if (Convert.ToDecimal(_tbPos.Text) >= lowest)
                        {
                            sErr = "The start position must be lower than " + lowest + " else it would be beyond or equal to the position of its first change code.\nPlease move or remove changes in this defect first.";
                            SetError(_tbPos, sErr);
                            _tbPos.Focus();
                        }
                        if (_tbFinishM.Text != "" && Convert.ToDecimal(_tbFinishM.Text) <= highest)
                        {
                            sErr = "The finish position must be higher than " + highest + " else it would be before or equal to the position of a change code.\nPlease move or remove changes in this defect first.";
                            SetError(_tbFinishM, sErr);
                            _tbFinishM.Focus();
                        }
                   
                    }

                    // REM and SA codes require a comment.
                    if ((_tbQuickCode.Text == "SA") || (_tbQuickCode.Text == "REM"))
                    {
                        if (_tbSpecifics.Text == "")
                        {
                            sErr = "You must provide a comment for REM and SA codes";
                            SetError(_tbSpecifics, sErr);
                            _tbPos.Focus();
                        }
                        else
                        {
                            SetError(_tbSpecifics, "");
                        }
                    }
                    

                }
                if (sErr != "")
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the change rows of the defect _dr belongs to. It turns the row's extension into
        /// its continuation form ("S3" gives "C3") and selects current rows with it under this
        /// header. It returns an empty array when the row has no extension or is neither continuous
        /// nor a change.
        /// </summary>
        protected DataRow[] FetchChangeCodes()
        {
            string exCode = _dr["CodeExtension"].ToString(); 
            if (exCode != "")
            {
                if (_isContinuationPassThrough || _cbIsContinous.Checked || _isChangeCode)
                {
                    exCode = exCode.Replace("S", "C");
                    return _dsMain.Tables["Observations"].Select(string.Format( "HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, exCode), "", DataViewRowState.CurrentRows);
                }
            }

            return new DataRow[0];
        }

        /// <summary>
        /// For a change row being edited, finds the defect's start row by turning "C" into "S" in
        /// the row's extension and takes its position and DefectEnd as the bounds Validate uses.
        /// </summary>
        protected void PopulateContinuousStartAndEnd()
        {
            if (_isChangeCode && !_isContinuationPassThrough)
            {
                string exCode = _dr["CodeExtension"].ToString().Replace("C", "S");
                DataRow[] continuationStartEndCodes =
                    _dsMain.Tables["Observations"].Select(
                        string.Format(
                            "HeaderIndex = {0} AND CodeExtension = '{1}'",
                            _nHeaderIndex, exCode), "", DataViewRowState.CurrentRows);

                if (continuationStartEndCodes.Length > 0)
                {
                    DataRow row = continuationStartEndCodes[0];
                    bool couldParse = decimal.TryParse(row["DefectEnd"].ToString(), out this._currentEndPos);
                    
                    if (!couldParse)
                    {
                        // An unparsable DefectEnd gives -1.00 (100 at scale 2, negative), which
                        // Validate treats as having no end limit.
                        this._currentEndPos = new decimal(100, 0, 0, true, 2);
                    } 

                    decimal start;
                    decimal.TryParse(row["posistion"].ToString(), out start);
                    this._currentStartPos = start;
                    
                }
            }
        }

        /// <summary>
        /// Unticking clears and locks the finish, so a non-continuous row saves DefectEnd as 0.
        /// </summary>
        private void cbIsContinous_CheckedChanged(object sender, EventArgs e)
        {
            if (_cbIsContinous.Checked == true)
            {
                _tbFinishM.Enabled = true;
            }
            else
            {
                _tbFinishM.Text = "";
                _tbFinishM.Enabled = false;
            }
        }

        /// <summary>
        /// Bound to the Leave event of the position and finish boxes; it picks the box by sender
        /// and parses its text, ignoring any failure.
        /// </summary>
        private void tbMetric_TextChanged(object sender, EventArgs e)
        {
            ComboBox _t = sender as ComboBox;
            if ((_t != null) && (_t == _tbPos))
            {
                try
                {
                    if (_tbPos.Text != "")
                    {
                        Convert.ToDouble(_tbPos.Text);
                    }
                }
                catch
                {

                }
            }
            else
            {
                try
                {
                    if (_tbFinishM.Text != "")
                    {
                        Convert.ToDouble(_tbFinishM.Text);
                    }
                }
                catch
                {

                }
            }

        }

        /// <summary>
        /// Saves like cbOk_Click but sets no CodeExtension and, for a new row, stores the code's
        /// default comment when none was typed. It then hides with DialogResult Retry so the caller
        /// can open the next new observation.
        /// </summary>
        private void cbNextNew_Click(object sender, EventArgs e)
        {
            try
            {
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

                    if (_bNew)
                    {
                        _dr["Frame"] = 0;
                        // For a new row whose comment was not typed by the user, the stored
                        // comment is the selected code's default text.
                        if (!_commentEdited)
                        {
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
                    if (_sOldCode != "")
                    {
                        DataManager.UpdateObservationRef(_sOldCode, false);
                    }
                    if (_cBoxChnageCodes.Text != "No")
                    {
                        string findCodeExtensionNumber = _cBoxChnageCodes.Text;
                        DataRow[] codeExtensionCodes =
                            _dsMain.Tables["Observations"].Select(String.Format(
                                "HeaderIndex = {0} AND CodeExtension = '{1}'",
                                _nHeaderIndex, findCodeExtensionNumber));

                        if (codeExtensionCodes.Length == 1)
                        {
                            DataRow changeCode = codeExtensionCodes[0];
                            _dr["Specifics"] = changeCode["ObservationIndex"].ToString();
                        }
                        if (_sOldCode != "") // restore the reference removed above
                        {
                            DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
                        }
                    }
                    else
                    {
                        DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
                    }

                    _dsMain.Tables["Observations"].LoadDataRow(_dr.ItemArray, false);
                    if (_bNode)
                    {
                        if (_bStart)
                        {
                            _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["StartNodeType"] =
                                _lvCodes.SelectedItems[0].Text;
                        }
                        else
                        {
                            _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["EndNodeType"] =
                                _lvCodes.SelectedItems[0].Text;
                        }
                    }
                    // Reset so the next new observation again gets its code's default comment.
                    _commentEdited = false;
                    DialogResult = DialogResult.Retry;
                    this.Hide();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show("The following error was raised : " + x.Message);
            }
        }

        /// <summary>
        /// RejectChanges reverts every pending change in the Observations table, including rows
        /// loaded by earlier Save or Next New clicks and not yet accepted.
        /// </summary>
        private void cbCancel_Click(object sender, EventArgs e)
        {
            _dsMain.Tables["Observations"].RejectChanges();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// StartPosition is Manual, so the constructor's left and top are added to the form's
        /// starting location.
        /// </summary>
        private void frmObservation_Shown(object sender, EventArgs e)
        {
            this.Top += _nTop;
            this.Left += _nLeft;
        }

        /// <summary>
        /// Fills the continuation combo with every "S"-prefixed extension under this header, after
        /// "No", and picks the entry for the row. New rows and rows without an extension get "No".
        /// Change rows get their start code, and start rows leave the combo unselected but enable
        /// Add Change.
        /// </summary>
        private void PopulateContinuousDefectOptions()
        {
            foreach (DataRow row in _dsMain.Tables["Observations"].Select(string.Format("HeaderIndex = {0} AND CodeExtension is not null", _nHeaderIndex)))
            {
                string ce = (string)row["CodeExtension"];
                // Empty extensions are skipped.
                if (ce.Length > 0)
                {
                    if (ce[0]=='S')
                    {
                        _cBoxChnageCodes.Items.Add(ce);
                    } 
                }
            }


            if (_bNew)
            {
                _cBoxChnageCodes.SelectedIndex = 0;
            }
            else
            {
                _dr =
                        _dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex + " AND ObservationIndex = " +
                                                             ObservationIndex)[0];

                if (_dr["CodeExtension"] == DBNull.Value)
                {
                    //start node 0 has no extension code.
                    _cBoxChnageCodes.SelectedIndex = 0;
                    return;
                }
                string cex = (string)_dr["CodeExtension"];
                if (cex.Length > 0)
                {
                    if (cex[0] == 'C')
                    {
                        //this is a continuation change it to the begin start change number
                        string realNumber = cex.Replace("C", "");
                        string pretendStartCode = string.Format("S{0}", realNumber);
                        // "C3" becomes "S3", which is then looked up among the entries; with no
                        // match the index is -1 and nothing is selected.
                        _cBoxChnageCodes.SelectedIndex = _cBoxChnageCodes.FindStringExact(pretendStartCode);
                    }
                    else if (cex[0] == 'S')
                    {
                        //this is a start change code
                        _changeStartCode = cex;
                        //can only add it if this is not a continuation of a change.
                        if (!_isContinuationPassThrough)
                        {
                            // A start row in edit mode can have changes added to it.
                            _butAddChange.Enabled = true;
                        }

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

       

        /// <summary>
        /// Picking a defect copies the start row's code, clock, sizes and percentage and locks the
        /// code and continuous inputs. Picking "No" unlocks them and, when editing, clears the
        /// row's extension.
        /// </summary>
        private void cBoxChnageCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_cBoxChnageCodes.Text != "No")
            {
                string findCodeExtensionNumber = _cBoxChnageCodes.Text;
                DataRow[] codeExtensionCodes =
                    _dsMain.Tables["Observations"].Select(String.Format(
                        "HeaderIndex = {0} AND CodeExtension = '{1}'",
                        _nHeaderIndex, findCodeExtensionNumber));

                // Nothing is copied unless exactly one row carries that extension.
                if (codeExtensionCodes.Length == 1)
                {
                    DataRow changeCode = codeExtensionCodes[0];
                    _tbQuickCode.Text = (string)changeCode["Code"];
                    _tbQuickCode.Select();
                    _tbQuickCode.ReadOnly = true;
                    _lvCodes.Enabled = false;
                    _cbIsContinous.Enabled = false;
                    _cbIsContinous.Checked = false;
                    _tbFinishM.Text = "";
                    _tbFinishM.Enabled = false;
                    _tbClockFrom.Text = changeCode["ClockFromAt"].ToString();
                    // Zeros from the start row are shown as blank boxes.
                    if (_tbClockFrom.Text == "0")
                    {
                        _tbClockFrom.Text = "";
                    }
                    _tbClockTo.Text = changeCode["ClockFromTo"].ToString();
                    if (_tbClockTo.Text == "0")
                    {
                        _tbClockTo.Text = "";
                    }
                    _tbMm1Value.Text = changeCode["mm1"].ToString();
                    if (_tbMm1Value.Text == "0")
                    {
                        _tbMm2Value.Text = "";
                    }
                    _tbMm2Value.Text = changeCode["mm2"].ToString();
                    if (_tbMm2Value.Text == "0")
                    {
                        _tbMm2Value.Text = "";
                    }
                    _tbPercentage.Text = changeCode["Percentage"].ToString();
                    if (_tbPercentage.Text == "0")
                    {
                        _tbPercentage.Text = "";
                    }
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

                if (!_bNew)
                {
                    _dr["CodeExtension"] = null;
                }
            }
        }

        /// <summary>
        /// Shared EnabledChanged handler: required boxes turn light green when enabled and grey
        /// when disabled. The exact-type test leaves out the combos and the extended comments box.
        /// </summary>
        private void txtVideoRef_EnabledChanged(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(TextBox) &&
                (string)((TextBox)sender).Tag == "required")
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

        /// <summary>
        /// Any keypress, even one refused elsewhere, marks the comments as the user's own.
        /// </summary>
        private void tbSpecifics_KeyPress(object sender, KeyPressEventArgs e)
        {
            _commentEdited = true;
        }

        /// <summary>
        /// Rounds the percentage to the nearest multiple of 5 and keeps it within 0 to 100: 37
        /// becomes 35 (7.4 rounds to 7) and 38 becomes 40. It is written back with at least two
        /// digits, so 5 shows as "05".
        /// </summary>
        private void tbPercentage_Validating(object sender, CancelEventArgs e)
        {
            if (_tbPercentage.Text != string.Empty)
            {
                int nVal;

                nVal = Convert.ToInt32(_tbPercentage.Text);
                if ((nVal % 5) != 0)
                {
                    nVal = (int)(5 * Math.Round((nVal / 5.0)));
                }
                if (nVal > 100)
                {
                    nVal = 100;
                }
                else if (nVal < 0)
                {
                    nVal = 0;
                }
                _tbPercentage.Text = string.Format("{0:00}", nVal);
                SetError(_tbPercentage, "");
                // For XP the rounded value must be at least 50, and focus stays in the box until
                // it is.
                if ((_tbQuickCode.Text == "XP") && (nVal < 50))
                {
                    SetError(_tbPercentage, "To be collapsed this must be 50% or more.");
                    e.Cancel = true;
                }

            }
        }

        private void tbSpecifics_Validating(object sender, CancelEventArgs e)
        {
            SetError(_tbSpecifics, "");
        }

        // Call PerformControlValidation as such OjnectName.ValidateControl(OjnectName) too trigger the showing validation error balloons 
        // (where it is missing, as under Mono, the protected OnValidating raises the same Validating handlers).
        // This will place the cursor in the desired control.
        // An attempt was made to go to the first erroneous control but that wasn't always the same
        // for different reasons.
        private void ValidateControl(Control control)
        {
            try
            {
                control.GetType().InvokeMember("PerformControlValidation",
               System.Reflection.BindingFlags.InvokeMethod |
               System.Reflection.BindingFlags.Instance |
               System.Reflection.BindingFlags.NonPublic,
               null, control, new object[] { true });
            }
            catch (MissingMethodException)
            {
                control.GetType().InvokeMember("OnValidating",
               System.Reflection.BindingFlags.InvokeMethod |
               System.Reflection.BindingFlags.Instance |
               System.Reflection.BindingFlags.NonPublic,
               null, control, new object[] { new CancelEventArgs() });
            }
        }
         
        /// <summary>
        /// Shared by both clock boxes: an entered value is clamped to 1 to 12 and written with two
        /// digits, so 0 gives "01" and 15 gives "12". Nothing is checked until the quick code is
        /// found in the catalogue.
        /// </summary>
        private void tbClockFrom_Validating(object sender, CancelEventArgs e)
        {
            if (_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text) != null)
            {
                TextBox t = (TextBox)sender;
               
                if (t.Text != string.Empty)
                {
                    int nVal = Convert.ToInt32(t.Text);
                    if (nVal > 12)
                    {
                        nVal = 12;
                    }
                    else if (nVal < 1)
                    {
                        nVal = 1;
                    }
                    t.Text = t.Text = string.Format("{0:00}", nVal);

                    if (!(_tbClockFrom.Text == _tbClockTo.Text))
                    {
                        SetError(_tbClockFrom, "");
                        SetError(_tbClockTo, "");
                    }
                    // For junction codes other than JX, a from/at clock of 4 to 8 shows a warning
                    // tooltip but does not block leaving the box.
                    if ((_tbClockFrom.Text != string.Empty) && (bool)_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text)["Junction"])
                    {
                        if (_tbQuickCode.Text != "JX")
                        {
                            int nTest = Convert.ToInt32(_tbClockFrom.Text);
                            if ((nTest > 3) && (nTest < 9))
                            {
                                _toolTip1.IsBalloon = false;
                                _toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                                _toolTip1.UseAnimation = true;
                                _toolTip1.UseFading = true;
                                _toolTip1.ToolTipTitle = "Warning";
                                _toolTip1.Show(string.Empty, _tbClockFrom);
                                _toolTip1.Show("Due to the clock reference entered \nthis could be construed as defective.\nYou may wish to make a remark or change the code.", _tbClockFrom, _tbClockFrom.Width / 2, _tbClockFrom.Height);
                            }
                        }
                    }
                }
            }

        }

        private void cBoxJoint_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Changing the joint tick re-runs the to-clock box's validation through ValidateControl.
        /// </summary>
        private void cBoxJoint_CheckedChanged(object sender, EventArgs e)
        {
            ValidateControl(_tbClockTo);
        }

        /// <summary>
        /// For junction codes, a connection size may not exceed the diameter at the entered
        /// position, as Grading.GetDiameterAtObservation returns it. The check needs a parsable
        /// position and a header diameter, and a diameter of 0 or less skips it.
        /// </summary>
        private void tbMM1Value_Validating(object sender, CancelEventArgs e)
        {
            if (_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text) != null && (bool)_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text)["Junction"] && (_tbPos.Text != "") && (_dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["Diameter"] != DBNull.Value))
            {
                double nPos = 0;
                if (double.TryParse(_tbPos.Text, out nPos))
                {
                    int nDiam = Grading.GetDiameterAtObservation(nPos, _nHeaderIndex, _dsMain);
                    if (nDiam > 0)
                    {
                        TextBox t = (TextBox)sender;
                        int Mm = 0;
                        if (t.Text != "")
                        {
                            Mm = Convert.ToInt32(t.Text);
                        }
                        if (Mm > nDiam)
                        {
                            SetError(t, "Connection must not be larger than the current diameter of this drain");
                            e.Cancel = true;
                        }
                        else
                        {
                            SetError(t, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a modal copy of this form in continuation mode at this row's index, passing the
        /// defect's start code, start and finish and the joint tick. An empty finish is sent as
        /// -1.00. This form's continuous box is ticked first, and a non-numeric start shows the
        /// message below.
        /// </summary>
        private void butAddChange_Click(object sender, EventArgs e)
        {
            try
            {
                decimal startPosition = Convert.ToDecimal(_tbPos.Text);
                decimal finishPosition = new decimal(100, 0, 0, true, 2);
                if (_tbFinishM.Text != "")
                {
                    finishPosition = Convert.ToDecimal(_tbFinishM.Text);
                }
                _cbIsContinous.Checked = true;
                FrmObservationTouch f = new FrmObservationTouch(370, 100, ref _dsMain, _nHeaderIndex, NObservationIndex, true, _prj, _sOcr, _changeStartCode, startPosition, finishPosition, _cBoxJoint.Checked);
                f.ShowDialog(this);
            }
            catch
            {
                MessageBox.Show("Please ensure start and finish positions contain valid data");
            }
        }

        /// <summary>
        /// Capturing only works when the owner is the main form in touch mode.
        /// </summary>
        private void butCapture_Click(object sender, EventArgs e)
        {
            if (this.Owner is FrmMain form) {
                if (form.IsTouchUI) {
                    form.CaptureImage();
                }
            }
        }

        /// <summary>
        /// The button text holds the state: "Show Image" switches the owner to the image and
        /// relabels the button, and the other text switches back to video.
        /// </summary>
        private void butShowImage_Click(object sender, EventArgs e)
        {
            if (this.Owner is FrmMain form) {
                if (butShowImage.Text == "Show Image") {
                    form.ShowTouchImage();
                    butShowImage.Text = "Show Video";
                }
                else {
                    form.ShowTouchVideo();
                    butShowImage.Text = "Show Image";
                }
            }
        }

        /// <summary>
        /// An entered reference must look like H:MM:SS with a single hour digit, such as "1:05:30";
        /// the cursor stays in the box until it does or is emptied.
        /// </summary>
        private void _txtVideoRef_Validating(object sender, CancelEventArgs e)
        {
            if (_txtVideoRef.Text != "")
            {
                System.Text.RegularExpressions.Regex rStandard = new System.Text.RegularExpressions.Regex(@"^([0-9])\:([0-5][0-9])\:([0-5][0-9])$");
                System.Text.RegularExpressions.Match mMatch = rStandard.Match(((TextBox)sender).Text);

                if (!mMatch.Success)
                {
                    SetError((Control)sender, "Expecting 0:00:00 - 9:59:59");
                    e.Cancel = true;
                    return;
                }
                else
                {
                    SetError((Control)sender, "");
                    return;
                }
            }
        }

        private void _tbQuickCode_KeyDown(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// Enter or Tab in the quick-code box selects the typed code in the list with suggestions
        /// switched off, then moves on. Focus goes to the joint box when it is enabled, otherwise
        /// to position. Returning true ends the key here, so Enter in this box does not press Save.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (_tbQuickCode.Focused)
            {
                if (keyData == Keys.Return || keyData == Keys.Tab)
                {
                    _tbQuickCode.AutoCompleteMode = AutoCompleteMode.None;
                    SetCodeToList(true);
                    _tbQuickCode.AutoCompleteMode = AutoCompleteMode.Suggest;

                    if (_cBoxJoint.Enabled) _cBoxJoint.Focus();
                    else _tbPos.Focus();

                    return true;
                }
            }


            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Leaving the box replaces its text with the selected list code, or "B" when nothing is
        /// selected.
        /// </summary>
        private void tbQuickCode_Validating(object sender, CancelEventArgs e)
        {
            if (_lvCodes.SelectedItems.Count > 0)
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
        /// Selects the list item matching the typed code, ignoring brackets in item text. A
        /// trailing J means a joint: "DEJ" looks for "DE" and ticks the joint box when allowed,
        /// while VRJ and OJ are matched as typed.
        /// </summary>
        private void SetCodeToList(bool forceFocus = true)
        {
            string sCode = _tbQuickCode.Text.ToUpper().Trim();
            bool cut = sCode.EndsWith("J");
            if (cut && (sCode != "VRJ" && sCode != "OJ")) sCode = _tbQuickCode.Text.TrimEnd('J');

            foreach (ListViewItem lvItem in _lvCodes.Items)
            {
                if (lvItem.Text.Trim().Replace("(", "").Replace(")", "") == sCode)
                {
                    lvItem.EnsureVisible();
                    if (cut && _cBoxJoint.Enabled) _cBoxJoint.Checked = true;
                    lvItem.Selected = true;
                    if (!forceFocus) break;
                    _tbQuickCode.Focus();
                    _tbQuickCode.SelectionStart = _tbQuickCode.Text.Length;
                    break;
                }
            }
        }

        /// <summary>
        /// Leaving passes false, so the match is selected without pulling focus back into the box.
        /// </summary>
        private void _tbQuickCode_Leave(object sender, EventArgs e)
        {
            SetCodeToList(false);
        }
    

        /// <summary>
        /// Sets or clears the error icon on a control; a non-empty message also pops up an error
        /// tooltip on it for ten seconds.
        /// </summary>
        private void SetError(Control cntrl, string error = "")
        {
            _err.SetError(cntrl, error);
            if (error == "") return;

            _toolTip1.IsBalloon = false;
            _toolTip1.ToolTipIcon = ToolTipIcon.Error;
            _toolTip1.UseAnimation = true;
            _toolTip1.UseFading = true;
            _toolTip1.ToolTipTitle = "Error";
            _toolTip1.Show(string.Empty, cntrl);
            _toolTip1.Show(error, cntrl, 10000);
        
        }

        /// <summary>
        /// Enables the overlay checkbox whose state WriteObservation reports.
        /// </summary>
        public void AllowScreenWrite()
        {
            cbWriteToOverlay.Enabled = true;
        }

        /// <summary>
        /// Replaces the position combo's drop-down entries with the caller's values; the typed text
        /// is not changed.
        /// </summary>
        public void SetDetections(List<string> detections)
        {
            _tbPos.Items.Clear();
            foreach (string det in detections)
            {
                _tbPos.Items.Add(det);
            }
        }


        public void SetPredictions(List<string> predictions)
        {
            //Place holder no predictions available for touch UI
        }

        /// <summary>
        /// The explicit interface members below pass straight to the matching Form members.
        /// </summary>
        void IFrmObservation.Close()
        {
            Close();
        }

        void IFrmObservation.Show(IWin32Window owner)
        {
            Show(owner);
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
        #endregion
    }
}
