/*
 * Lets the user create or edit one row of the Observations table in the shared dataset passed in
 * by reference, for the header given by nHeaderIndex. The constructor classifies the row as new,
 * start node (index 0), end node (index 9999) or ordinary, loads the code catalogue into _dsObs
 * and prepares the continuous-defect dropdown. frmObservation_Load then builds the profile tabs,
 * fills the code list through RefreshCodes, and either prepares a fresh row or copies the stored
 * one into the controls through SetupEdit. Picking a code in _lvCodes, directly or through the
 * quick code box, enables only the inputs that code's catalogue row calls for. Save and Next New
 * run Validate, copy the controls into _dr and merge it into the table with LoadDataRow, while
 * Cancel rejects the table's pending changes. Add Change opens a nested instance in continuation
 * mode, bounded by this defect's start and finish, to record a change inside a continuous defect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// Summary description for frmObservation.
    /// </summary>
    public class FrmObservation : Form, IFrmObservation
    {
        /// <summary>
        /// True once the comments box must not be replaced by a code's default comment. It is set
        /// from the start for edits, set by any character typed into the comments box, and reset to
        /// false after Next New.
        /// </summary>
        protected bool _commentEdited;
        /// <summary>
        /// True when the form builds a new Observations row; false when it edits the row found by
        /// header and observation index.
        /// </summary>
        protected bool _bNew;
        /// <summary>
        /// True when the edited row is the start node (index 0) or the end node (index 9999); the
        /// code list then shows node codes and no profile tabs are added.
        /// </summary>
        protected bool _bNode;
        protected Button _butAddChange;
        protected Button _cbCancel;
        protected CheckBox _cbIsContinous;
        protected Button _cbNextNew;
        protected Button _cbOk;
        protected ComboBox _cboxChange;
        /// <summary>
        /// Holds "No" plus the CodeExtension of each start row (first letter S) of this header. A
        /// selection other than No ties the observation to that continuous defect.
        /// </summary>
        protected ComboBox _cBoxChnageCodes;
        protected CheckBox _cBoxJoint;
        /// <summary>
        /// The start extension a continuation form was opened for or, when editing a start row,
        /// that row's own extension; Add Change passes it on to the nested form.
        /// </summary>
        protected string _changeStartCode;
        private ColumnHeader _columnHeader1;
        private ColumnHeader _columnHeader2;
        private ColumnHeader _columnHeader3;
        private IContainer components;
        /// <summary>
        /// The row being edited or created. For edits it is the table's own row, located in
        /// PopulateContinuousDefectOptions and again in SetupEdit; for new rows it is a detached
        /// row from NewRow, created in frmObservation_Load.
        /// </summary>
        protected DataRow _dr;
        /// <summary>
        /// Shared dataset holding the Observations and Headers tables; writes here are seen by the
        /// caller, which passed it by reference.
        /// </summary>
        protected DataSet _dsMain;
        /// <summary>
        /// Code catalogue filled by DataManager.GetObservationSpecifics; the form reads its Codes,
        /// GroupMembership, Profiles and ProfileMembership tables.
        /// </summary>
        protected DataSet _dsObs;
        protected ErrorProvider _err;
        /// <summary>
        /// True only when the constructor received a changeStartCode, which marks a form opened by
        /// Add Change to record a change inside a continuous defect.
        /// </summary>
        private readonly bool _isContinuationPassThrough;
        private Label _label1;
        private Label _label10;
        private Label _label11;
        private Label _label12;
        private Label _label13;
        private Label _label14;
        private Label _label15;
        private Label _label16;
        private Label _label2;
        private Label _label3;
        private Label _label4;
        private Label _label5;
        private Label _label6;
        private Label _label7;
        private Label _label8;
        private Label _lbChangeText;
        private Label _lblmmAnd;
        private Label _lbMmText;
        private Label _lbPercentageText;
        private LinkLabel _llObservation;
        private LinkLabel _llObservationReportText;
        protected ListView _lvCodes;
        protected readonly int _nHeaderIndex;
        /// <summary>
        /// Together with _nTop, an offset added in frmObservation_Shown to the position that
        /// CenterParent gives the form.
        /// </summary>
        protected readonly int _nLeft;
        /// <summary>
        /// Index of the row within its header. For new rows frmObservation_Load replaces it with
        /// the next free index; a negative index passed for an edit is made positive.
        /// </summary>
        protected int NObservationIndex;
        protected readonly int _nTop;
        /// <summary>
        /// Index passed to the constructor and kept unchanged, so a continuation form can still
        /// look up the observation that opened it after NObservationIndex is replaced.
        /// </summary>
        private readonly int _originalObsIndex;
        protected PictureBox _pictureBox1;
        protected Panel _pnlControls;
        protected readonly Utils.ProjectDetails _prj;
        protected TabControl _tabMaster;
        protected TabPage _tabPage1;
        protected TextBox _tbClockFrom;
        protected TextBox _tbClockTo;
        protected TextBox _tbFinishFeet;
        protected TextBox _tbFinishInches;
        protected TextBox _tbFinishM;
        protected TextBox _tbMm1Value;
        protected TextBox _tbMm2Value;
        protected TextBox _tbPercentage;
        protected ComboBox _tbPos;
        protected TextBox _tbQuickCode;
        protected ExtendedTextBox.ExtTextBox _tbSpecifics;
        protected TextBox _tbStartFeet;
        protected TextBox _tbStartInches;
        protected ToolTip _toolTip1;
        protected TextBox _txtVideoRef;
        /// <summary>
        /// Together with _currentEndPos, the bounds a change must fall strictly inside. They come
        /// from the constructor arguments or from PopulateContinuousStartAndEnd; an end of zero or
        /// below disables the upper bound check in Validate.
        /// </summary>
        protected decimal _currentStartPos;
        protected decimal _currentEndPos;
        /// <summary>
        /// Joint state of the defect that opened a continuation form; frmObservation_Load copies it
        /// onto the joint checkbox.
        /// </summary>
        protected bool _atJoint;
        protected Telerik.WinControls.UI.RadPictureBox radPictureBox1;
        protected CheckBox cbWriteObs;
        protected ComboBox cboxPredictions;
        /// <summary>
        /// Set in the constructor when an S extension is selected in _cBoxChnageCodes, which for an
        /// edit happens when the row is a change whose extension begins with C.
        /// </summary>
        protected bool _isChangeCode;
        /// <summary>
        /// Chooses between start node codes (true) and end node codes (false) on the All tab when
        /// _bNode is set.
        /// </summary>
        protected bool _bStart = true;
        /// <summary>
        /// Text given to the constructor. New rows show it in the position box, and the prefill in
        /// frmObservation_Load copies the previous position only when it is empty.
        /// </summary>
        protected readonly string _sOcr = "";
        /// <summary>
        /// Code the edited row had when loaded. Save and Next New release its reference through
        /// DataManager.UpdateObservationRef before referencing the chosen code; it stays empty for
        /// new rows.
        /// </summary>
        protected string _sOldCode = "";
        /// <summary>
        /// Suggestions for the quick code box, rebuilt by RefreshCodes from the codes listed for
        /// the visible tab.
        /// </summary>
        protected AutoCompleteStringCollection _autoComplete = new AutoCompleteStringCollection();

        /// <summary>
        /// Stores the position, dataset and mode arguments, then prepares the state that
        /// frmObservation_Load relies on. PopulateContinuousDefectOptions must run before the S
        /// test below because it sets the dropdown selection, and _dsObs must be filled before Load
        /// builds tabs and codes. currentStartPos and currentEndPos only matter together with
        /// changeStartCode; Add Change passes -1 as the end when no finish is known.
        /// </summary>
        public FrmObservation(int nStartLeft, int nStartTop, ref DataSet dsMain,
            int nHeaderIndex, int nObsIndex, bool bNew, Utils.ProjectDetails prj, string l_SOcr,
            string changeStartCode = null, decimal currentStartPos = 0.00m,
            decimal currentEndPos = 0.00m, bool atJoint = false, 
            bool enableOverlay = false)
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

            // Any non-null start code, even an empty string, switches the form into continuation
            // mode.
            if (changeStartCode != null)
            {
                _isContinuationPassThrough = true;
            }
            else
            {
                _isContinuationPassThrough = false;
            }

            // Edit mode classifies the row by its index, and these flags decide which codes
            // RefreshCodes offers.
            if (!bNew)
            {
                if (ObservationIndex == 0)
                {
                    _bNode = true;
                    _bStart = true; //Start node
                }
                else if( ObservationIndex == 9999)
                {
                    _bNode = true;
                    _bStart = false; //End Node
                }
                else if (ObservationIndex < 0)
                {
                    // A negative index is flipped positive before PopulateContinuousDefectOptions
                    // and SetupEdit look the row up; for example -5 edits observation 5.
                    NObservationIndex = System.Math.Abs(ObservationIndex);
                }
                _commentEdited = true; // We are going to start with a default, as we don't want to overwrite the saved comment if user chooses another code.
            }
            else
            {
                // A new row starts with the supplied text as its position; frmObservation_Load may
                // still fill the position from the previous row when this text is empty.
                _tbPos.Text = _sOcr;
            }


            // Contain prep for the drop down that contains possible change codes

            PopulateContinuousDefectOptions();

            // Load existing observation data
            _dsObs = new DataSet();
            // Fills the catalogue tables read by RefreshCodes, lvCodes_SelectedIndexChanged and
            // the validators. Running after PopulateContinuousDefectOptions is possible because
            // the dropdown's selection handler reads only _dsMain.
            DataManager.GetObservationSpecifics(ref _dsObs);
            // Handle the partial disable of the change code dropdown

            _atJoint = atJoint;

            // The text contains S only when a start extension is selected. For an edited change
            // row PopulateContinuousDefectOptions selects its start entry; new rows select No, and
            // edited start rows leave no selection. A continuation form still shows No at this
            // point, so its bounds come from the constructor arguments instead.
            if (_cBoxChnageCodes.Text.Contains("S"))
            {
                _isChangeCode = true;
                if (!_isContinuationPassThrough)
                {
                    // Reads the start row's position and finish into the bounds that Validate
                    // checks for an edited change.
                    PopulateContinuousStartAndEnd();
                }
            }

            // The overlay checkbox is usable only when the caller asks for it here, or later
            // through AllowScreenWrite.
            cbWriteObs.Enabled = enableOverlay;
            Enable();
        }

        /// <summary>
        /// Current observation index; see NObservationIndex for how it changes after construction.
        /// </summary>
        public int ObservationIndex
        {
            get { return NObservationIndex; }
        }

        /// <summary>
        /// Reports the overlay checkbox, whose state cbWriteObs_CheckedChanged also persists to
        /// user settings.
        /// </summary>
        public bool WriteObservation
        {
            get
            {
                return cbWriteObs.Checked;
            }
        }

        /// <summary>
        /// Lets the caller enable the overlay checkbox after construction, independently of the
        /// enableOverlay argument.
        /// </summary>
        public void AllowScreenWrite()
        {
            cbWriteObs.Enabled = true;
        }

        /// <summary>
        /// Turns Save and Next New on. RefreshCodes calls it too, so refilling the code list after
        /// a tab change enables Next New again even where SetupEdit or ContinuationSetup had
        /// disabled it.
        /// </summary>
        void Enable()
        {
            _cbOk.Enabled = true;
            _cbNextNew.Enabled = true;
        }

        /// <summary>
        /// Locks the form for a continuation: code choice, continuous mode, Next New and Add Change
        /// are disabled, so only the change details can be entered. It runs from
        /// frmObservation_Load after the code list has been filled.
        /// </summary>
        protected void ContinuationSetup()
        {
            _tbQuickCode.Enabled = false;
            _lvCodes.Enabled = false;
            _cbIsContinous.Enabled = false;
            _cbNextNew.Enabled = false;
            _butAddChange.Enabled = false;
            this.Text = this.Text + " - Adding Defect Change";

            // Selecting the start extension raises cBoxChnageCodes_SelectedIndexChanged, which
            // copies code, clock, size and percentage from the start row and locks the quick code.
            // FindStringExact returns -1 when the extension is not listed, which leaves no
            // selection.
            _cBoxChnageCodes.SelectedIndex = _cBoxChnageCodes.FindStringExact(_changeStartCode);

        }

        #region Dispose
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
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmObservation));
            this._tabMaster = new System.Windows.Forms.TabControl();
            this._tabPage1 = new System.Windows.Forms.TabPage();
            this.cboxPredictions = new System.Windows.Forms.ComboBox();
            this.radPictureBox1 = new Telerik.WinControls.UI.RadPictureBox();
            this._butAddChange = new System.Windows.Forms.Button();
            this._cBoxChnageCodes = new System.Windows.Forms.ComboBox();
            this._label15 = new System.Windows.Forms.Label();
            this._tbQuickCode = new System.Windows.Forms.TextBox();
            this._pnlControls = new System.Windows.Forms.Panel();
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
            this._cbOk = new System.Windows.Forms.Button();
            this._cbCancel = new System.Windows.Forms.Button();
            this._err = new System.Windows.Forms.ErrorProvider(this.components);
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._cbNextNew = new System.Windows.Forms.Button();
            this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cbWriteObs = new System.Windows.Forms.CheckBox();
            this._tabMaster.SuspendLayout();
            this._tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPictureBox1)).BeginInit();
            this._pnlControls.SuspendLayout();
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
            this._tabMaster.Size = new System.Drawing.Size(614, 464);
            this._tabMaster.TabIndex = 0;
            this._tabMaster.SelectedIndexChanged += new System.EventHandler(this.tabMaster_SelectedIndexChanged);
            // 
            // _tabPage1
            // 
            this._tabPage1.Controls.Add(this.cboxPredictions);
            this._tabPage1.Controls.Add(this.radPictureBox1);
            this._tabPage1.Controls.Add(this._butAddChange);
            this._tabPage1.Controls.Add(this._cBoxChnageCodes);
            this._tabPage1.Controls.Add(this._label15);
            this._tabPage1.Controls.Add(this._tbQuickCode);
            this._tabPage1.Controls.Add(this._pnlControls);
            this._tabPage1.Controls.Add(this._lvCodes);
            this._tabPage1.Location = new System.Drawing.Point(4, 22);
            this._tabPage1.Name = "_tabPage1";
            this._tabPage1.Size = new System.Drawing.Size(606, 438);
            this._tabPage1.TabIndex = 0;
            this._tabPage1.Text = "All";
            // 
            // cboxPredictions
            // 
            this.cboxPredictions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxPredictions.Enabled = false;
            this.cboxPredictions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cboxPredictions.FormattingEnabled = true;
            this.cboxPredictions.Items.AddRange(new object[] {
            "No"});
            this.cboxPredictions.Location = new System.Drawing.Point(157, 162);
            this.cboxPredictions.Name = "cboxPredictions";
            this.cboxPredictions.Size = new System.Drawing.Size(121, 21);
            this.cboxPredictions.TabIndex = 72;
            this.cboxPredictions.SelectedIndexChanged += new System.EventHandler(this.cboxPredictions_SelectedIndexChanged);
            // 
            // radPictureBox1
            // 
            this.radPictureBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.radPictureBox1.Location = new System.Drawing.Point(1364, 417);
            this.radPictureBox1.Margin = new System.Windows.Forms.Padding(6);
            this.radPictureBox1.Name = "radPictureBox1";
            // 
            // 
            // 
            this.radPictureBox1.RootElement.ControlBounds = new System.Drawing.Rectangle(2182, 609, 100, 100);
            this.radPictureBox1.Size = new System.Drawing.Size(546, 454);
            this.radPictureBox1.TabIndex = 71;
            // 
            // _butAddChange
            // 
            this._butAddChange.Enabled = false;
            this._butAddChange.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._butAddChange.Location = new System.Drawing.Point(525, 163);
            this._butAddChange.Name = "_butAddChange";
            this._butAddChange.Size = new System.Drawing.Size(75, 23);
            this._butAddChange.TabIndex = 70;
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
            this._cBoxChnageCodes.Location = new System.Drawing.Point(307, 161);
            this._cBoxChnageCodes.Name = "_cBoxChnageCodes";
            this._cBoxChnageCodes.Size = new System.Drawing.Size(121, 21);
            this._cBoxChnageCodes.TabIndex = 68;
            this._cBoxChnageCodes.Visible = false;
            this._cBoxChnageCodes.SelectedIndexChanged += new System.EventHandler(this.cBoxChnageCodes_SelectedIndexChanged);
            // 
            // _label15
            // 
            this._label15.Location = new System.Drawing.Point(15, 165);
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
            this._tbQuickCode.Location = new System.Drawing.Point(47, 162);
            this._tbQuickCode.Name = "_tbQuickCode";
            this._tbQuickCode.Size = new System.Drawing.Size(104, 20);
            this._tbQuickCode.TabIndex = 0;
            this._tbQuickCode.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbQuickCode.TextChanged += new System.EventHandler(this.tbQuickCode_TextChanged);
            this._tbQuickCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this._tbQuickCode_KeyDown);
            this._tbQuickCode.Leave += new System.EventHandler(this._tbQuickCode_Leave);
            this._tbQuickCode.Validating += new System.ComponentModel.CancelEventHandler(this.tbQuickCode_Validating);
            // 
            // _pnlControls
            // 
            this._pnlControls.BackColor = System.Drawing.SystemColors.ControlLight;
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
            this._pnlControls.Location = new System.Drawing.Point(8, 185);
            this._pnlControls.Name = "_pnlControls";
            this._pnlControls.Size = new System.Drawing.Size(592, 250);
            this._pnlControls.TabIndex = 3;
            // 
            // _txtVideoRef
            // 
            this._txtVideoRef.BackColor = System.Drawing.SystemColors.Window;
            this._txtVideoRef.Location = new System.Drawing.Point(473, 7);
            this._txtVideoRef.MaxLength = 10;
            this._txtVideoRef.Name = "_txtVideoRef";
            this._txtVideoRef.Size = new System.Drawing.Size(100, 20);
            this._txtVideoRef.TabIndex = 1;
            this._txtVideoRef.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._cBoxJoint.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._tbFinishFeet.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._tbStartFeet.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._tbFinishM.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            // _tbSpecifics
            // 
            this._tbSpecifics.AcceptsReturn = false;
            this._tbSpecifics.AcceptsTab = false;
            this._tbSpecifics.BackColor = System.Drawing.SystemColors.Window;
            this._tbSpecifics.ChangedColour = System.Drawing.Color.Empty;
            this._tbSpecifics.Location = new System.Drawing.Point(112, 203);
            this._tbSpecifics.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this._tbSpecifics.MaxLength = 400;
            this._tbSpecifics.Name = "_tbSpecifics";
            this._tbSpecifics.OriginalText = "";
            this._tbSpecifics.Size = new System.Drawing.Size(432, 40);
            this._tbSpecifics.SpellCheck = true;
            this._tbSpecifics.TabIndex = 13;
            this._tbSpecifics.TextCase = System.Windows.Forms.CharacterCasing.Normal;
            this._tbSpecifics.TextType = ExtendedTextBox.ExtTextBox.TextTypes.Normal;
            this._tbSpecifics.Wrapping = false;
            this._tbSpecifics.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbSpecifics.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSpecifics_KeyPress);
            this._tbSpecifics.Validating += new System.ComponentModel.CancelEventHandler(this.tbSpecifics_Validating);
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
            this._cboxChange.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._tbMm2Value.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._tbMm1Value.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._tbPercentage.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._tbClockTo.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._tbClockFrom.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
            this._tbClockFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this._tbClockFrom.Validating += new System.ComponentModel.CancelEventHandler(this.tbClockFrom_Validating);
            // 
            // _tbPos
            // 
            this._tbPos.BackColor = System.Drawing.Color.LightGreen;
            this._tbPos.Location = new System.Drawing.Point(112, 83);
            this._tbPos.MaxLength = 200;
            this._tbPos.Name = "_tbPos";
            this._tbPos.Size = new System.Drawing.Size(100, 21);
            this._tbPos.TabIndex = 4;
            this._tbPos.Tag = "required";
            this._tbPos.EnabledChanged += new System.EventHandler(this.txtVideoRef_EnabledChanged);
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
            this._lvCodes.Location = new System.Drawing.Point(8, 16);
            this._lvCodes.MultiSelect = false;
            this._lvCodes.Name = "_lvCodes";
            this._lvCodes.Size = new System.Drawing.Size(592, 144);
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
            this._columnHeader2.Width = 465;
            // 
            // _columnHeader3
            // 
            this._columnHeader3.Text = "Severity";
            // 
            // _cbOk
            // 
            this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOk.Location = new System.Drawing.Point(458, 480);
            this._cbOk.Name = "_cbOk";
            this._cbOk.Size = new System.Drawing.Size(74, 23);
            this._cbOk.TabIndex = 0;
            this._cbOk.Text = "Save";
            this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // _cbCancel
            // 
            this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCancel.Location = new System.Drawing.Point(545, 480);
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
            // _cbNextNew
            // 
            this._cbNextNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbNextNew.Location = new System.Drawing.Point(458, 512);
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
            // cbWriteObs
            // 
            this.cbWriteObs.AutoSize = true;
            this.cbWriteObs.Enabled = false;
            this.cbWriteObs.Location = new System.Drawing.Point(247, 484);
            this.cbWriteObs.Name = "cbWriteObs";
            this.cbWriteObs.Size = new System.Drawing.Size(193, 17);
            this.cbWriteObs.TabIndex = 6;
            this.cbWriteObs.Text = "Write observation details to capture";
            this.cbWriteObs.UseVisualStyleBackColor = true;
            this.cbWriteObs.CheckedChanged += new System.EventHandler(this.cbWriteObs_CheckedChanged);
            // 
            // FrmObservation
            // 
            this.AcceptButton = this._cbOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cbCancel;
            this.ClientSize = new System.Drawing.Size(622, 533);
            this.Controls.Add(this.cbWriteObs);
            this.Controls.Add(this._cbNextNew);
            this.Controls.Add(this._pictureBox1);
            this.Controls.Add(this._cbCancel);
            this.Controls.Add(this._cbOk);
            this.Controls.Add(this._tabMaster);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(642, 576);
            this.MinimumSize = new System.Drawing.Size(642, 576);
            this.Name = "FrmObservation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Observation Input";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmObservation_Load);
            this.Shown += new System.EventHandler(this.frmObservation_Shown);
            this._tabMaster.ResumeLayout(false);
            this._tabPage1.ResumeLayout(false);
            this._tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPictureBox1)).EndInit();
            this._pnlControls.ResumeLayout(false);
            this._pnlControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._err)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Form Events

        /// <summary>
        /// Runs once before first display. It builds one tab per group of the active profile, fills
        /// the code list, then either prepares a new row (index, video reference and prefilled
        /// code) or loads the stored one through SetupEdit. Afterwards it selects the row's code in
        /// the list, applies continuation locking and wires the autocomplete source. The list
        /// selection raises lvCodes_SelectedIndexChanged, which enables the inputs that code needs.
        /// </summary>
        private void frmObservation_Load(object sender, EventArgs e)
        {
            try
            {
                // add a tab for each group of the active profile if the defect is not a node
                string profileName = "";
                try
                {
                    // Select returns an empty array when no profile is active, so indexing it
                    // throws; the empty catch then leaves profileName empty and no group tabs are
                    // added.
                    profileName = _dsObs.Tables["Profiles"].Select("Active = true")[0]["Name"].ToString();
                }
                catch
                {
                }

                TabPage selectedTab = this._tabMaster.SelectedTab;
                // Node forms keep only the All tab.
                if (profileName != "" && !_bNode)
                {
                    DataRow[] profileGroups = _dsObs.Tables["ProfileMembership"].Select("ProfileName = '" + profileName + "'");
                    // Each group is inserted at index 0, so reversing first keeps the stored
                    // order: groups A, B, C become C, B, A, and inserting each at the front yields
                    // A, B, C, All.
                    Array.Reverse(profileGroups);

                    foreach (DataRow profileGroup in profileGroups)
                    {
                        // Each tab's title is the group name, which RefreshCodes later matches
                        // against GroupMembership.GroupName.
                        this._tabMaster.TabPages.Insert(0, profileGroup["GroupName"].ToString());
                    }
                }

                RefreshCodes();
                // "All" stays selected: Mono keeps the selected index, not the tab, through an
                // insert, and re-selecting it there raises tabMaster_SelectedIndexChanged, which
                // lists its codes afresh.
                this._tabMaster.SelectedTab = selectedTab;

                if (_bNew)
                {

                    // A detached row: it joins the table only when Save or Next New calls
                    // LoadDataRow, so closing the form without saving leaves the table without it.
                    _dr = _dsMain.Tables["Observations"].NewRow();
                    try
                    {
                        // If only 2 defects in drain header then only nodes exist 
                        if (_dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex.ToString()).Length == 2)
                        {
                            // A header holding only its two nodes gets index 1, the first slot
                            // after the start node's 0.
                            NObservationIndex = 1;
                        }
                        else
                        {
                            // Otherwise the new index is one more than the highest below 9999:
                            // with indices 0, 1, 2 and 9999 present, row 2 is found and the new
                            // row gets 3.
                            NObservationIndex = (int)_dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex.ToString(), "ObservationIndex DESC")[0]["ObservationIndex"];
                            // the end node has index 9999 so cannot be selected

                            // Get the current video time from the video player
                            // the returned format is "1:00:59" whereas we need "01:00:59"
                            this._txtVideoRef.Text = FrmMain.GetInstance().GetVideoRef();
                            // A reference longer than seven characters loses its first character;
                            // for example "01:00:59" becomes "1:00:59", the h:mm:ss form that
                            // _txtVideoRef_Validating accepts.
                            if (_txtVideoRef.Text.Length > 7)
                            {
                                _txtVideoRef.Text = _txtVideoRef.Text.Remove(0, 1);
                            }

                            NObservationIndex++;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Failures here are shown in a message box and loading continues with
                        // whatever index had been reached.
                        MessageBox.Show(ex.Message);
                    }
                    // Only index and header are written at load time; the remaining columns are
                    // filled by Save or Next New.
                    _dr["ObservationIndex"] = ObservationIndex;
                    _dr["HeaderIndex"] = _nHeaderIndex;
                    // The prefill is skipped when the quick code already holds text, for example
                    // from SetStartCode.
                    if (_tbQuickCode.Text == "")
                    {
                         // In a continuation, diff is 0 and the lookup targets the observation
                         // that opened this form. The new change therefore inherits that
                         // observation's code and, when no OCR text was given, its position. A
                         // lookup that finds no row is swallowed and leaves the fields empty.
                         // Otherwise diff is 1 and the lookup targets the last observation before
                         // the new one.
                         int diff = _isContinuationPassThrough ? 0 : 1;
                         int index = _isContinuationPassThrough ? _originalObsIndex : ObservationIndex;
                        try
                        {
                            _tbQuickCode.Text = (string)_dsMain.Tables["Observations"].Select($"ObservationIndex = {index - diff} AND HeaderIndex = {_nHeaderIndex}")[0]["Code"];
                            if (_sOcr == "")
                            {
                                _tbPos.Text = _dsMain.Tables["Observations"].Select($"ObservationIndex = {index - diff} AND HeaderIndex = {_nHeaderIndex}")[0]["Posistion"].ToString();
                            }
                            _tbQuickCode.Select();
                        }
                        catch
                        { }
                    }

                    // Only a continuation inherits the joint flag of the defect that opened it.
                    if (_isContinuationPassThrough && _atJoint)
                    {
                        _cBoxJoint.Checked = true;
                    }
                }
                else
                {
                    // Editing copies the stored row into the controls.
                    SetupEdit();
                }
                _tbQuickCode.Select();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // For an edit the stored code is selected in the list, which raises
            // lvCodes_SelectedIndexChanged to enable the right inputs; a new row has no code yet
            // and goes to the else branch. If the code is not in the list, the loop ends with
            // nothing selected.
            if (_dr["Code"].ToString() != "")
            {
                try
                {
                    for (int nCounter = 0; nCounter < _lvCodes.Items.Count; ++nCounter)
                    {
                        if (_lvCodes.Items[nCounter].Text == _dr["Code"].ToString())
                        {
                            _lvCodes.Items[nCounter].Selected = true;
                            _lvCodes.EnsureVisible(nCounter);
                            break;
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("The code was not found.");
                }
            }
            else if (_lvCodes.Items.Count > 0)
            {
                // With no quick code the first listed code is selected; otherwise the item whose
                // text equals the prefilled code.
                if (_tbQuickCode.Text == "") { _lvCodes.Items[0].Selected = true; }
                else
                {
                    // select the code that matches the quick code text
                    try
                    {
                        for (int nCounter = 0; nCounter < _lvCodes.Items.Count; ++nCounter)
                        {
                            if (_lvCodes.Items[nCounter].Text == _tbQuickCode.Text)
                            {
                                _lvCodes.Items[nCounter].Selected = true;
                                _lvCodes.EnsureVisible(nCounter);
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

            // The finish is editable only for continuous rows; for edits SetupEdit has already set
            // the checkbox.
            _tbFinishM.Enabled = _cbIsContinous.Checked;


            // Continuation locking runs after the list selection, so the start row's values copied
            // by the dropdown handler are the last ones written.
            if (_isContinuationPassThrough)
            {
                ContinuationSetup();
            }

            // Defect Code Auto Complete Setup
            _tbQuickCode.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            _tbQuickCode.AutoCompleteSource = AutoCompleteSource.CustomSource;
            // The custom source limits suggestions to _autoComplete, the codes RefreshCodes listed
            // for the current tab.
            _tbQuickCode.AutoCompleteCustomSource = _autoComplete;
            _tbQuickCode.Focus();
            _tbQuickCode.Select();
            // Restoring the saved preference raises cbWriteObs_CheckedChanged when the state
            // changes, which saves the setting again.
            cbWriteObs.Checked = Properties.Settings.Default.IsWriteObsChecked;
        }

        /// <summary>
        /// Copies the stored row into the controls and blanks fields whose stored zero means
        /// nothing was entered. The zero checks compare formatted text, so they depend on the
        /// format used: {0:00} turns 0 into "00", while ToString turns it into "0". A percentage of
        /// zero is kept for WL, where 0 is a valid value; a stored video reference longer than
        /// seven characters loses its first one, as in frmObservation_Load.
        /// </summary>
        private void SetupEdit()
        {
            // Indexing an empty Select result throws when the row is missing, and
            // frmObservation_Load rethrows the exception.
            _dr =
                _dsMain.Tables["Observations"].Select(
                    "HeaderIndex = " + _nHeaderIndex.ToString() + " AND ObservationIndex = " + ObservationIndex.ToString())
                    [0];
            _sOldCode = _dr["Code"].ToString();
            // The position is shown with two decimals; for example 3.2 becomes "3.20".
            _tbPos.Text = string.Format("{0:0.00}", _dr["Posistion"]);
            _tbClockFrom.Text = string.Format("{0:00}", _dr["ClockFromAt"]);
            if (_tbClockFrom.Text == "00") { _tbClockFrom.Text = ""; }
            _tbClockTo.Text = string.Format("{0:00}", _dr["ClockFromTo"]);
            if (_tbClockTo.Text == "00") { _tbClockTo.Text = ""; }
            _tbFinishM.Text = _dr["DefectEnd"].ToString();
            if (_tbFinishM.Text == "0") { _tbFinishM.Text = ""; }
            _tbMm1Value.Text = _dr["mm1"].ToString();
            if (_tbMm1Value.Text == "0") { _tbMm1Value.Text = ""; }
            _tbMm2Value.Text = _dr["mm2"].ToString();
            if (_tbMm2Value.Text == "0") { _tbMm2Value.Text = ""; }
            _tbPercentage.Text = string.Format("{0:00}", _dr["Percentage"]);
            if (_tbPercentage.Text == "00" && _sOldCode.Trim() != "WL") { _tbPercentage.Text = ""; }
            _tbSpecifics.Text = _dr["Comments"].ToString();
            _cboxChange.Text = _dr["ChagesTo"].ToString();
            try
            {
                // A DBNull or non-boolean value fails the cast and leaves the row non-continuous.
                _cbIsContinous.Checked = (bool)_dr["isContinous"];
            }
            catch
            {
                _cbIsContinous.Checked = false;
            }
            // DBNull in Joint reads as unchecked.
            _cBoxJoint.Checked = ((_dr["Joint"] != System.DBNull.Value) && ((bool)_dr["Joint"] == true));
            _txtVideoRef.Text = _dr["VideoRef"] == System.DBNull.Value ? "" : (string)_dr["VideoRef"];
            // Remove the extra "0" from the front of the string from the database
            if (_txtVideoRef.Text.Length > 7)
            {
                _txtVideoRef.Text = _txtVideoRef.Text.Remove(0, 1);
            }
            // Node rows are forced to be non-continuous, whatever was stored.
            if (_bNode)
            {
                _tbFinishM.Enabled = false;
                _cbIsContinous.Enabled = false;
                _cbIsContinous.Checked = false;
            }

            _tbPos.Select();
            _tbFinishM.Select();
            // An edit offers only Save and Cancel; a later RefreshCodes call turns Next New back
            // on.
            _cbNextNew.Enabled = false;
        }
        /// <summary>
        /// Overwrites the position text with the decimal's ToString, so trailing zeros follow the
        /// value's scale: 3.2m shows "3.2" and 3.20m shows "3.20".
        /// </summary>
        public void SetStartPos(decimal nVal)
        {
            _tbPos.Text = nVal.ToString();
        }

        /// <summary>
        /// Overwrites the quick code text. The list follows only when SetCodeToList runs, on
        /// leaving the box or on Return; called before the form loads, it also decides which list
        /// item frmObservation_Load selects for a new row.
        /// </summary>
        public void SetStartCode(string obCode)
        {
            _tbQuickCode.Text = obCode;
        }
        #endregion
        #region Codes

        #region Methods
        /// <summary>
        /// Appends the codes of the selected tab to _lvCodes and rebuilds _autoComplete; it does
        /// not clear the list, so tabMaster_SelectedIndexChanged clears it first. On the All tab
        /// every code qualifies, while a group tab takes only codes that have a GroupMembership row
        /// for its title. Non-node forms list codes that are neither start nor end nodes; node
        /// forms list node codes, which the All tab further splits by _bStart. Deleted catalogue
        /// rows are skipped.
        /// </summary>
        protected void RefreshCodes()
        {
            _autoComplete.Clear();
            if (_tabMaster.TabPages[_tabMaster.SelectedIndex].Text != "All")
            {
                foreach (DataRow drObservation in _dsObs.Tables["Codes"].Rows)
                {
                    if (drObservation.RowState != DataRowState.Deleted)
                    {
                        {
                            // A code appears on a group tab when at least one membership row links
                            // it to that tab's title.
                            if (_dsObs.Tables["GroupMembership"].Select("CodeName = '" + drObservation["Code"] + "' AND GroupName = '" +
                                _tabMaster.TabPages[_tabMaster.SelectedIndex].Text + "'").Length > 0)
                            {
                                if (!_bNode)
                                {
                                    if (!(bool)drObservation["StartNode"] && !(bool)drObservation["EndNode"])
                                    {
                                        ListViewItem newsubItem = new ListViewItem(drObservation["Code"].ToString());
                                        newsubItem.UseItemStyleForSubItems = false;
                                        newsubItem.SubItems.Add(drObservation["Observation"].ToString());
                                        newsubItem.SubItems.Add(drObservation["Grade"].ToString());
                                        _lvCodes.Items.Add(newsubItem);
                                        _autoComplete.Add(drObservation["Code"].ToString());
                                    }
                                }
                                else
                                {
                                    if ((bool)drObservation["StartNode"] || (bool)drObservation["EndNode"])
                                    {
                                        ListViewItem newsubItem = new ListViewItem(drObservation["Code"].ToString());
                                        newsubItem.UseItemStyleForSubItems = false;
                                        newsubItem.SubItems.Add(drObservation["Observation"].ToString());
                                        newsubItem.SubItems.Add(drObservation["Grade"].ToString());
                                        _lvCodes.Items.Add(newsubItem);
                                        _autoComplete.Add(drObservation["Code"].ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (DataRow drObservation in _dsObs.Tables["Codes"].Rows)
                {
                    if (drObservation.RowState != DataRowState.Deleted)
                    {
                        if (!_bNode)
                        {
                            if (!(bool)drObservation["StartNode"] && !(bool)drObservation["EndNode"])
                            {
                                ListViewItem newsubItem = new ListViewItem(drObservation["Code"].ToString());
                                newsubItem.UseItemStyleForSubItems = false;
                                newsubItem.SubItems.Add(drObservation["Observation"].ToString());
                                newsubItem.SubItems.Add(drObservation["Grade"].ToString());
                                _lvCodes.Items.Add(newsubItem);
                                _autoComplete.Add(drObservation["Code"].ToString());
                            }
                        }
                        else
                        {
                            // A start node form offers start node codes and an end node form end
                            // node codes; a code flagged as both appears in either.
                            if ((bool)drObservation["StartNode"] == true && _bStart)
                            {
                                ListViewItem newsubItem = new ListViewItem(drObservation["Code"].ToString());
                                newsubItem.UseItemStyleForSubItems = false;
                                newsubItem.SubItems.Add(drObservation["Observation"].ToString());
                                newsubItem.SubItems.Add(drObservation["Grade"].ToString());
                                _lvCodes.Items.Add(newsubItem);
                                _autoComplete.Add(drObservation["Code"].ToString());
                            }
                            else if ((bool)drObservation["EndNode"] == true && !_bStart)
                            {
                                ListViewItem newsubItem = new ListViewItem(drObservation["Code"].ToString());
                                newsubItem.UseItemStyleForSubItems = false;
                                newsubItem.SubItems.Add(drObservation["Observation"].ToString());
                                newsubItem.SubItems.Add(drObservation["Grade"].ToString());
                                _lvCodes.Items.Add(newsubItem);
                                _autoComplete.Add(drObservation["Code"].ToString());
                            }
                        }
                    }
                }
            }
            Enable();
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Moves the shared code list, quick code box, its label and the detail panel onto the
        /// newly selected page, then refills the list. A control has a single parent, so adding it
        /// to the new page's Controls removes it from the old page; the group tabs start empty and
        /// depend on this.
        /// </summary>
        private void tabMaster_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Clearing first is needed because RefreshCodes only appends.
            _lvCodes.Items.Clear();
            _tabMaster.TabPages[_tabMaster.SelectedIndex].Controls.Add(_lvCodes);
            _tabMaster.TabPages[_tabMaster.SelectedIndex].Controls.Add(_pnlControls);
            _tabMaster.TabPages[_tabMaster.SelectedIndex].Controls.Add(_tbQuickCode);
            _tabMaster.TabPages[_tabMaster.SelectedIndex].Controls.Add(_label15);
            RefreshCodes();
        }

        /// <summary>
        /// Configures the form for the selected code from its Codes row: clock, percentage, size
        /// and change inputs are enabled according to the row's flags, the joint box is allowed or
        /// forced off, the default comment may fill the comments box, errors are cleared and the
        /// quick code shows the code. Rows.Find relies on the code being the primary key of Codes;
        /// any failure is shown in a message box.
        /// </summary>
        private void lvCodes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Deselection also raises this event, with nothing selected; the current setup is then
            // left unchanged.
            if (_lvCodes.SelectedItems.Count > 0)
            {
                DataRow dr;
                string sCode;
                try
                {
                    sCode = _lvCodes.SelectedItems[0].Text;
                    _cboxChange.Items.Clear();
                    dr = _dsObs.Tables["Codes"].Rows.Find(sCode);
                    _llObservation.Text = dr["Observation"].ToString();
                    _llObservationReportText.Text = dr["ReportAs"].ToString();
                    // Clock 0 disables both clock inputs, 1 allows only the From/At value, and any
                    // other value allows both.
                    switch ((int)dr["Clock"])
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
                    if ((bool)dr["Loss"])
                    {
                        _tbPercentage.Enabled = true;
                        _lbPercentageText.Text = dr["LossText"].ToString();
                    }
                    else
                    {
                        _tbPercentage.Enabled = false;
                        _lbPercentageText.Text = "";
                    }
                    _lblmmAnd.Text = " AND ";
                    if ((bool)dr["Diameter"])
                    {
                        _tbMm1Value.Enabled = true;
                        string t = dr["DiameterText"].ToString();
                        _lbMmText.Text = t;
                        // "between" enables both size boxes; "diameter" enables the second as
                        // optional and relabels the joiner; any other text enables only the first.
                        if (t.ToLower() == "between")
                        {
                            _tbMm2Value.Enabled = true;
                        }
                        else if (t.ToLower() == "diameter")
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
                    if ((bool)dr["Change"])
                    {
                        _cboxChange.Enabled = true;
                        string t = dr["ChangeText"].ToString();
                        _lbChangeText.Text = t;
                        try
                        {
                            // GetListData fills the change choices from the list named by the
                            // code's ChangeText, then the stored ChagesTo value is restored;
                            // failures are swallowed and leave the box as filled.
                            DataManager.GetListData(ref _cboxChange, t);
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
                    // Codes in this fixed list cannot be marked as at a joint, so the box is
                    // unchecked and disabled; node codes below are disabled without being
                    // unchecked.
                    if (new List<string>() { "CN", "CX", "CXI", "JN", "JX", "JDM", "JDL", "OJM", "OJL", "CR", "FR", "D", "H", "LLQ", "LLH", "LLF", "LRQ", "LRH", "LRF", "LUQ", "LUH", "LUF", "LDQ", "LDH", "LDF", "OB", "LX", "PC", "REM", "S", "SC", "SR", "XP", "SA", "LC", "MC", "V", "VR", "CU", "CUW" }.Contains(sCode.Trim()))
                    {
                        _cBoxJoint.Enabled = false;
                        _cBoxJoint.Checked = false;
                    }
                    else
                    {
                        _cBoxJoint.Enabled = true;
                    }
                    if ((bool)dr["StartNode"] || (bool)dr["EndNode"])
                    {
                        _cBoxJoint.Enabled = false;
                    }
                    // A default comment replaces the text only while the user has not typed a
                    // comment. SA never receives one, and switching to SA from any other code, or
                    // on a new row, empties the box.
                    if (!_commentEdited && sCode != "SA")
                    {
                        _tbSpecifics.Text = dr["Comments"].ToString();
                    }

                    if (sCode == "SA" && _sOldCode != "SA")
                    {
                        _tbSpecifics.Text = "";
                    }
                    // reset errors
                    _err.SetError(_tbClockFrom, "");
                    _err.SetError(_tbClockTo, "");
                    _err.SetError(_tbPercentage, "");
                    _err.SetError(_cboxChange, "");
                    _err.SetError(_tbPos, "");
                    _err.SetError(_tbFinishM, "");
                    _err.SetError(_tbSpecifics, "");
                    _err.SetError(_tbMm1Value, "");
                    _err.SetError(_tbMm2Value, "");
                    // Echoing the list text keeps the quick code in step with mouse selection;
                    // Validate and the validators read the code from the quick code box.
                    _tbQuickCode.Text = sCode;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occured resolving code parameters : " + ex.Message);
                }
            }
        }
        #endregion

        #region Control events

        /// <summary>
        /// Allows only digits and control keys such as Backspace; any other character is swallowed.
        /// </summary>
        private void textBoxInt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar))
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Restricts the position and finish boxes to a decimal with at most two fractional digits,
        /// using the current culture's separator. Digits and control keys pass unless the text
        /// already ends two places after the separator, in which case any further digit is refused
        /// wherever the caret is: "4.25" accepts no more digits while "4.2" accepts one. The
        /// separator itself is allowed only once. The TextBox and ComboBox branches apply the same
        /// rules to their control type.
        /// </summary>
        private void textBoxDecimal_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            char separator = Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            if (sender is TextBox)
            {
                if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar))
                {
                    // When part of the text is selected and its length equals the separator index
                    // plus three, for example "4.25", the box is emptied first, so the key starts
                    // a new value instead of being refused by the check below.
                    if (((TextBox)sender).SelectionLength > 0 && ((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(separator) + 3)
                    {
                        ((TextBox)sender).Clear();
                    }

                    if (((TextBox)sender).Text.IndexOf(separator) != -1 && Char.IsDigit(e.KeyChar) && ((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(separator) + 3)
                    {
                        e.Handled = true;
                    }
                }
                else if (e.KeyChar == separator && ((TextBox)sender).Text.IndexOf(separator) == -1)
                {
                }
                else
                {
                    e.Handled = true;
                }
            }

            // _tbPos is a ComboBox, so the position goes through this branch; ResetText empties
            // it.
            if (sender is ComboBox)
            {
                if (Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar))
                {
                    if (((ComboBox)sender).SelectionLength > 0 && ((ComboBox)sender).Text.Length == ((ComboBox)sender).Text.IndexOf(separator) + 3)
                    {
                        ((ComboBox)sender).ResetText();
                    }

                    if (((ComboBox)sender).Text.IndexOf(separator) != -1 && Char.IsDigit(e.KeyChar) && ((ComboBox)sender).Text.Length == ((ComboBox)sender).Text.IndexOf(separator) + 3)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if (e.KeyChar == separator && ((ComboBox)sender).Text.IndexOf(separator) == -1)
                {
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Saves the form into _dr and closes with OK. It needs exactly one list selection and a
        /// passing Validate. Numeric fields that fail to convert, empty ones included, are stored
        /// as 0. The reference count moves from the old code to the new one through
        /// DataManager.UpdateObservationRef. A row tied to a continuous defect records its start
        /// row's index in Specifics, and a continuation converts the start extension to its change
        /// form. Any error is shown in a message box and the form stays open.
        /// </summary>
        private void cbOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (_lvCodes.SelectedItems.Count == 1 && Validate())
                {
                    _dr["Code"] = _lvCodes.SelectedItems[0].Text;
                    try { _dr["Posistion"] = Convert.ToDecimal(_tbPos.Text); }
                    catch { _dr["Posistion"] = 0; }
                    _dr["Comments"] = _tbSpecifics.Text;
                    _dr["ChagesTo"] = _cboxChange.Text;
                    _dr["IsContinous"] = _cbIsContinous.Checked;
                    _dr["Joint"] = _cBoxJoint.Checked;
                    _dr["VideoRef"] = this._txtVideoRef.Text;
                    if (_bNew) { _dr["Frame"] = 0; }
                    try { _dr["ClockFromAt"] = Convert.ToInt32(_tbClockFrom.Text); }
                    catch { _dr["ClockFromAt"] = 0; }
                    try { _dr["ClockFromTo"] = Convert.ToInt32(_tbClockTo.Text); }
                    catch { _dr["ClockFromTo"] = 0; }

                    try { _dr["Percentage"] = Convert.ToInt32(_tbPercentage.Text); }
                    catch { _dr["Percentage"] = 0; }

                    try { _dr["mm1"] = Convert.ToInt32(_tbMm1Value.Text); }
                    catch { _dr["mm1"] = 0; }

                    try { _dr["mm2"] = Convert.ToInt32(_tbMm2Value.Text); }
                    catch { _dr["mm2"] = 0; }

                    try { _dr["DefectEnd"] = Convert.ToDecimal(_tbFinishM.Text); }
                    catch { _dr["DefectEnd"] = 0; }

                    // Releases the reference held by the previously stored code; new rows have
                    // none.
                    if (_sOldCode != "")
                    {
                        DataManager.UpdateObservationRef(_sOldCode, false);
                    }

                    // For a change tied to a start row, Specifics receives that row's
                    // ObservationIndex when exactly one row carries the selected extension.
                    if (_cBoxChnageCodes.Text != "No")
                    {
                        DataRow[] startObservation = _dsMain.Tables["Observations"].Select(String.Format("HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, _cBoxChnageCodes.Text));

                        if (startObservation.Length == 1)
                        {
                            DataRow targetObservation = startObservation[0];
                            _dr["Specifics"] = targetObservation["ObservationIndex"].ToString();
                        }
                        if (_sOldCode != "") // restore the reference removed above
                        {
                            DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
                        }

                        if (_isContinuationPassThrough)
                        {
                            // A continuation's own extension is the start extension with S
                            // replaced by C, for example "S3" becomes "C3"; FetchChangeCodes and
                            // PopulateContinuousStartAndEnd rely on this pairing.
                            _dr["CodeExtension"] = _cBoxChnageCodes.Text.Replace("S", "C");
                        }
                    }
                    else
                    {
                        // A standalone observation adds a reference for the chosen code.
                        DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
                    }
                    // LoadDataRow with acceptChanges false updates the row whose primary key
                    // matches these values, or adds a new row, and leaves the change pending; a
                    // new observation enters the table here.
                    _dsMain.Tables["Observations"].LoadDataRow(_dr.ItemArray, false);

                    // Node codes are mirrored onto the header as its start or end node type.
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
                    // The ShowDialog caller receives OK; the form is hidden rather than disposed,
                    // so its properties stay readable.
                    this.DialogResult = DialogResult.OK;
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The following error was raised : " + ex.Message);
            }
        }

        /// <summary>
        /// Runs every child's Validating handler through ValidateChildren, which also normalises
        /// values (clock clamping, percentage rounding, quick code reset), then checks cross-field
        /// rules. Each failed rule sets an error icon and focus, and the last message decides the
        /// result, while the change-position rules return false at once. The conversions expect the
        /// handlers to have left numeric text; a throw propagates to the button handler, which
        /// shows it. Returns true only when no rule failed.
        /// </summary>
        public bool Validate()
        {
            // A handler that sets Cancel, such as the video reference pattern or the XP percentage
            // minimum, makes this false and skips all rules.
            if (this.ValidateChildren())
            {
                string sErrorMessage = "";
                if (_lvCodes.SelectedItems.Count < 1)
                {
                    sErrorMessage = "A code must be selected";
                    _err.SetError(_lvCodes, sErrorMessage);
                }
                else
                {
                    _err.SetError(_lvCodes, "");
                    // The clock validator clamps to 1..12 only when the quick code is a known
                    // code, so this range check still matters for other input.
                    if ((_tbClockFrom.Text != "") && _tbClockFrom.Enabled)
                    {
                        if (Convert.ToInt32(_tbClockFrom.Text) > 12 || Convert.ToInt32(_tbClockFrom.Text) < 1)
                        {
                            sErrorMessage = "The clock value (If entered) must be between 1 and 12";
                            _tbClockFrom.Focus();
                            _err.SetError(_tbClockFrom, sErrorMessage);
                        }
                        else
                        {
                            _err.SetError(_tbClockFrom, "");
                        }
                    }
                    if ((_tbClockTo.Text != "") && _tbClockTo.Enabled)
                    {
                        if (Convert.ToInt32(_tbClockTo.Text) > 12 || Convert.ToInt32(_tbClockTo.Text) < 1)
                        {
                            sErrorMessage = "The clock value (If entered) must be between 1 and 12";
                            _tbClockTo.Focus();
                            _err.SetError(_tbClockTo, sErrorMessage);
                        }
                        else
                        {
                            _err.SetError(_tbClockTo, "");
                        }
                    }
                    if (_tbPos.Text == "")
                    {
                        sErrorMessage = "The position must be present.";
                        _err.SetError(_tbPos, sErrorMessage);
                        _tbPos.Focus();
                    }
                    else
                    {
                        _err.SetError(_tbPos, "");

                        // A position may not precede the start node's: a start node at 2.50
                        // rejects 2.40. With no start node row the floor stays 0.00.
                        if (!_bNode)
                        {
                            //Check position against node position
                            decimal dStartPos = 0.00M;
                            try
                            {
                                dStartPos = Convert.ToDecimal(_dsMain.Tables["Observations"].Select("ObservationIndex = 0 AND HeaderIndex = " +
                                    _nHeaderIndex.ToString(), "Posistion DESC")[0]["Posistion"].ToString());
                            }
                            catch
                            {
                            }
                            if (Convert.ToDecimal(_tbPos.Text) < dStartPos)
                            {
                                sErrorMessage = "An observations position must not be before the start node's.";
                                _err.SetError(_tbPos, sErrorMessage);
                                _tbPos.Focus();
                            }
                        }
                        // A start node must not lie beyond the nearest observation: with
                        // observations at 3.20 and 5.00, 4.00 is refused and 3.20 accepted. The
                        // value -1.00 marks a header with no observations.
                        if (_bNode && _bStart)
                        {
                            decimal dSmallest = -1.00M;
                            try
                            {
                                dSmallest = Convert.ToDecimal(_dsMain.Tables["Observations"].Select("ObservationIndex > 0 AND ObservationIndex < 9999 AND HeaderIndex = " +
                                    _nHeaderIndex.ToString(), "Posistion ASC")[0]["Posistion"].ToString());
                            }
                            catch
                            {
                                //No more observations
                            }
                            if (dSmallest != -1.00M && Convert.ToDecimal(_tbPos.Text) > dSmallest)
                            {
                                sErrorMessage = "The start node position cannot exceed the position of any other observation.";
                                _err.SetError(_tbPos, sErrorMessage);
                                _tbPos.Focus();
                            }
                        }
                        // The end node must not precede the furthest observation, taken as the
                        // larger of the highest position and that same row's finish: a last
                        // observation at 12.00 finishing at 15.50 makes 15.00 fail. Only the
                        // DefectEnd of the row with the highest position is considered.
                        if (_bNode && !_bStart)
                        {
                            decimal dBiggest = 0.00M;
                            try
                            {
                                dBiggest = Convert.ToDecimal(_dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " +
                                    _nHeaderIndex.ToString(), "Posistion DESC")[0]["Posistion"].ToString());
                            }
                            catch
                            {
                                //No more observations
                            }
                            decimal maxFinish = -1;
							try { maxFinish = Convert.ToDecimal(_dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + _nHeaderIndex.ToString(), "Posistion DESC")[0]["DefectEnd"].ToString()); } catch { }

                            if (maxFinish > dBiggest)
                            {
                                dBiggest = maxFinish;
                            }

                            if (Convert.ToDecimal(_tbPos.Text) < dBiggest)
                            {
                                sErrorMessage = "The end node position cannot preceed the position of any other observation.";
                                _err.SetError(_tbPos, sErrorMessage);
                                _tbPos.Focus();
                            }
                        }

                        // A comment is always required with the SA code.
                        if (_tbQuickCode.Text == "SA")
                        {
                            if (_tbSpecifics.Text == "")
                            {
                                sErrorMessage = "The SA code requires a Remark";
                                _err.SetError(_tbSpecifics, sErrorMessage);
                            }
                        }
                    }
                    // A continuous defect must finish at least 1.00 beyond its start: a start of
                    // 4.00 rejects 4.50 and accepts 5.00. Unparsable text lands in the catch and
                    // produces the same message.
                    if ((_cbIsContinous.Checked) && (_tbFinishM.Text != ""))
                    {
                        try
                        {
                            decimal dStartPos = Convert.ToDecimal(_tbPos.Text);
                            if (Convert.ToDecimal(_tbFinishM.Text) < (dStartPos + (decimal)1.00))
                            {
                                throw new Exception();
                            }
                            else
                            {
                                _err.SetError(_tbFinishM, "");
                            }
                        }
                        catch
                        {
                            sErrorMessage = "If this observation is continuous you must provide a valid end position (Beyond the start).";
                            _err.SetError(_tbFinishM, sErrorMessage);
                            _tbFinishM.Focus();
                        }
                    }
                    // After the rounding and clamping in tbPercentage_Validating, WL accepts 0 to
                    // 100 and other codes 1 to 100; typing 2 rounds to 0, which only WL keeps.
                    if ((_tbPercentage.Text != "") && _tbPercentage.Enabled)
                    {
                        if (_tbQuickCode.Text.Trim() == "WL" && Convert.ToInt32(_tbPercentage.Text) < 0)
                        {
                            sErrorMessage = "Water level cannot be negative";
                            _tbPercentage.Focus();
                            _err.SetError(_tbPercentage, sErrorMessage);
                        }
                        else if (_tbQuickCode.Text.Trim() == "WL" && Convert.ToInt32(_tbPercentage.Text) > 100)
                        {
                            sErrorMessage = "Water level cannot be higher than 100";
                            _tbPercentage.Focus();
                            _err.SetError(_tbPercentage, sErrorMessage);
                        }
                        else
                        {
                            if (_tbQuickCode.Text.Trim() != "WL" && (Convert.ToInt32(_tbPercentage.Text) > 100 || Convert.ToInt32(_tbPercentage.Text) < 1))
                            {
                                sErrorMessage = "The percentage value (If entered) must be between 1 and 100";
                                _tbPercentage.Focus();
                                _err.SetError(_tbPercentage, sErrorMessage);
                            }
                            else
                            {
                                _err.SetError(_tbPercentage, "");
                            }
                        }
                    }

                    // A code with change options must have a change chosen or typed.
                    if (_cboxChange.Text == "" && _cboxChange.Enabled)
                    {
                        sErrorMessage = "Please enter a change";
                        _cboxChange.Focus();
                        _err.SetError(_cboxChange, sErrorMessage);
                    }
                    else
                    {
                        _err.SetError(_cboxChange, "");
                    }

                    // Change rows of the same continuous defect, used by the uniqueness and
                    // start/finish rules below; see FetchChangeCodes for when this is empty.
                    DataRow[] changes = FetchChangeCodes();

                    if (_cBoxChnageCodes.Text != "No")
                    {
                        if (_isContinuationPassThrough || _isChangeCode)
                        {
                            // A change must lie strictly inside its defect: with start 10.00 and
                            // end 20.00, 10.00 and 20.00 are refused and 15.00 accepted. An end of
                            // zero or below, as Add Change passes without a finish, drops the
                            // upper check.
                            if (Convert.ToDecimal(_tbPos.Text) >= _currentEndPos && _currentEndPos > 0.0m)
                            {
                                sErrorMessage = $"The position cannot be equal to or beyond the end of the defect ({_currentEndPos.ToString()})";
                                _err.SetError(_tbPos, sErrorMessage);
                                _tbPos.Focus();
                                return false;
                            }

                            if (Convert.ToDecimal(_tbPos.Text) <= _currentStartPos)
                            {
                                sErrorMessage = $"The position cannot be before or equal the start of this defect ({_currentStartPos.ToString()}(";
                                _err.SetError(_tbPos, sErrorMessage);
                                _tbPos.Focus();
                                return false;
                            }
                        }
                    }

                    // Two changes of the same defect may not share a position. _dr is skipped so
                    // an edited change does not collide with itself, and rows whose position will
                    // not convert are ignored.
                    if ((_tbPos.Text != "" && _isContinuationPassThrough) || _isChangeCode)
                    {
                        decimal position = Convert.ToDecimal(_tbPos.Text);
                        bool exists = false;

                        foreach (DataRow row in changes)
                        {
                            try
                            {
                                if (row != _dr && Convert.ToDecimal(row["Posistion"]) == position)
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (exists)
                        {
                            sErrorMessage = "There is already a change at the position that you suggest.\nEach change must be at a unique position.";
                            _err.SetError(_tbPos, sErrorMessage);
                            _tbPos.Focus();
                            return false;
                        }
                    }

                    // For a continuous start row with changes, the start must precede the lowest
                    // change and the finish must exceed the highest: with changes at 12.00 and
                    // 14.50, a start of 12.00 or a finish of 14.50 is refused. max starts at 0.00,
                    // built from the decimal constructor with scale 2.
                    if (_cbIsContinous.Checked && _tbPos.Text != "")
                    {
                        if (changes.Length > 0)
                        {
                            decimal min = Convert.ToDecimal(changes[0]["Posistion"]);
                            decimal max = new Decimal(0, 0, 0, false, 2);

                            foreach (DataRow dr in changes)
                            {
                                try
                                {
                                    decimal current = Convert.ToDecimal(dr["Posistion"].ToString());

                                    if (current < min)
                                    {
                                        min = current;
                                    }

                                    if (current > max)
                                    {
                                        max = current;
                                    }
                                }
                                catch
                                {
                                }
                            }

                            if (Convert.ToDecimal(_tbPos.Text) >= min)
                            {
                                sErrorMessage = $"The start position must be lower than {min} else it would be beyond or equal to the position of its first change code.\nPlease move or remove changes in this defect first.";
                                _err.SetError(_tbPos, sErrorMessage);
                                _tbPos.Focus();
                            }
                            if (_tbFinishM.Text != "" && Convert.ToDecimal(_tbFinishM.Text) <= max)
                            {
                                sErrorMessage = $"The finish position must be higher than {max} else it would be before or equal to the position of a change code.\nPlease move or remove changes in this defect first.";
                                _err.SetError( _tbFinishM, sErrorMessage);
                                _tbFinishM.Focus();
                            }
                        }
                    }

                    // REM and SA need a comment; this repeats the SA check above and extends it to
                    // REM.
                    if (_tbQuickCode.Text == "SA" || _tbQuickCode.Text == "REM")
                    {
                        if (_tbSpecifics.Text == "")
                        {
                            sErrorMessage = "You must provide a comment for REM and SA codes";
                            _err.SetError(_tbSpecifics, sErrorMessage);
                            _tbPos.Focus();
                        }
                        else
                        {
                            _err.SetError(_tbSpecifics, "");
                        }
                    }
                }
                // Only the last message is kept, but any failed rule leaves it non-empty.
                if (sErrorMessage != "")
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Fetches the change codes that are associated with a start change code. The ">>" continuation node is not included since it is a synthetic value.
        /// </summary>
        /// <returns>An array of all change codes associated with their start observations</returns>
        protected DataRow[] FetchChangeCodes()
        {
            // An empty or missing extension, as on a row whose extension was never set, yields an
            // empty array.
            string temp = _dr["CodeExtension"].ToString();

            if (temp != "")
            {
                // Only continuous starts, changes and continuation forms look for sibling changes.
                if ((_isContinuationPassThrough || _cbIsContinous.Checked || _isChangeCode))
                {
                    // S becomes C, so a start "S3" finds its changes "C3"; a change row's
                    // extension already has C and finds its siblings, itself included. CurrentRows
                    // leaves out deleted rows.
                    temp = temp.Replace("S", "C");
                    return _dsMain.Tables["Observations"].Select(String.Format("HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, temp), "", DataViewRowState.CurrentRows);
                }
            }

            return new DataRow[0];
        }

        // Used for when the current observation is a change code
        // We want to find the start observation and update this observation's 
        // start and end bounds with the start's for comparison
        protected void PopulateContinuousStartAndEnd()
        {
            if (_isChangeCode && !_isContinuationPassThrough)
            {
                // Replacing C with S maps a change extension such as "C3" to its start "S3".
                string startDefect = _dr["CodeExtension"].ToString();
                startDefect = startDefect.Replace("C", "S");

                DataRow[] startDefects = _dsMain.Tables["Observations"].Select(String.Format("HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, startDefect), "", DataViewRowState.CurrentRows);

                if (startDefects.Length > 0)
                {
                    DataRow dr = startDefects[0];

                    // A start without a parsable finish gets -1.00, which Validate treats as
                    // having no upper bound.
                    if (!decimal.TryParse(dr["DefectEnd"].ToString(), out _currentEndPos))
                    {
                        _currentEndPos = -1.00m;
                    }

                    // When parsing fails, TryParse sets the start bound to 0.
                    decimal.TryParse(dr["posistion"].ToString(), out _currentStartPos);

                }
            }
        }

        /// <summary>
        /// Ties the finish inputs to the Continuous box; unchecking also clears the metric finish,
        /// while the feet and inches boxes keep their text.
        /// </summary>
        private void cbIsContinous_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_cbIsContinous.Checked)
            {
                _tbFinishM.Enabled = true;
                _tbFinishFeet.Enabled = true;
                _tbFinishInches.Enabled = true;
            }
            else
            {
                _tbFinishM.Text = "";
                _tbFinishM.Enabled = false;
                _tbFinishFeet.Enabled = false;
                _tbFinishInches.Enabled = false;
            }
        }

        /// <summary>
        /// Runs when a feet or inches box loses focus: total inches equal feet times 12 plus
        /// inches, converted at 0.0254 m per inch and shown to two decimals, so 10 ft 6 in gives
        /// 126 in, 3.2004 m, shown as "3.20". Start boxes write the position and finish boxes the
        /// finish. An empty box counts as 0, and unparsable input leaves the metric box as it was.
        /// </summary>
        private void tbImperial_TextChanged(object sender, System.EventArgs e)
        {
            Int64 nOffset = 0;
            if (sender == _tbStartFeet || sender == _tbStartInches)
            {
                try
                {
                    if (_tbStartFeet.Text != "")
                    {
                        nOffset = (Convert.ToInt32(_tbStartFeet.Text) * 12);
                    }
                    if (_tbStartInches.Text != "")
                    {
                        nOffset += Convert.ToInt32(_tbStartInches.Text);
                    }
                    _tbPos.Text = String.Format("{0:0.00}", nOffset * 0.0254);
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
                        nOffset = (Convert.ToInt32(_tbFinishFeet.Text) * 12);
                    }
                    if (_tbFinishInches.Text != "")
                    {
                        nOffset += Convert.ToInt32(_tbFinishInches.Text);
                    }
                    _tbFinishM.Text = String.Format("{0:0.00}", nOffset * 0.0254);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs when the position or finish box loses focus: metres times 39.37 gives inches,
        /// truncated to a whole number and split into feet and inches. For example 3.20 m gives
        /// 125.98 in, truncated to 125, which is 10 ft 5 in; converting 10 ft 6 in forth and back
        /// therefore yields 10 ft 5 in. Empty or unparsable text yields 0 ft 0 in.
        /// </summary>
        private void tbMetric_TextChanged(object sender, System.EventArgs e)
        {
            double nOffset = 0.0F;
            // _tbPos is a ComboBox; every other sender is treated as the finish box.
            if (sender is ComboBox && ((ComboBox)sender) == _tbPos)
            {
                try
                {
                    if (_tbPos.Text != "")
                    {
                        nOffset = (39.37 * Convert.ToDouble(_tbPos.Text));
                    }
                }
                catch
                {
                }
                _tbStartFeet.Text = ((int)nOffset / 12).ToString();
                _tbStartInches.Text = ((int)nOffset % 12).ToString();
            }
            else
            {
                try
                {
                    if (_tbFinishM.Text != "")
                    {
                        nOffset = (Int64)(39.37 * Convert.ToDouble(_tbFinishM.Text));
                    }
                }
                catch
                {
                }
                _tbFinishFeet.Text = ((int)nOffset / 12).ToString();
                _tbFinishInches.Text = ((int)nOffset % 12).ToString();
            }
        }

        /// <summary>
        /// Performs the same save as cbOk_Click but returns Retry instead of OK. A new row whose
        /// comment was not typed takes the code's default comment, and the comment flag is reset
        /// afterwards. There is no continuation branch because ContinuationSetup disables this
        /// button. Setting DialogResult ends a modal ShowDialog.
        /// </summary>
        protected virtual void cbNextNew_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (Validate())
                {
                    _dr["Code"] = _lvCodes.SelectedItems[0].Text;
                    try { _dr["Posistion"] = Convert.ToDecimal(_tbPos.Text); }
                    catch { _dr["Posistion"] = 0; }
                    _dr["Comments"] = _tbSpecifics.Text;
                    _dr["ChagesTo"] = _cboxChange.Text;
                    _dr["IsContinous"] = _cbIsContinous.Checked;
                    _dr["Joint"] = _cBoxJoint.Checked;
                    _dr["VideoRef"] = this._txtVideoRef.Text;
                    if (_bNew)
                    {
                        _dr["Frame"] = 0;
                        // For a new row whose remarks were not typed, the stored comment is taken
                        // from the code's default comment.
                        if (!_commentEdited)
                        {
                            // Rows.Find needs the code as the primary key of Codes; a missing code
                            // throws, and the catch below shows the message.
                            _dr["Comments"] = _dsObs.Tables["Codes"].Rows.Find(_dr["Code"])["Comments"].ToString(); // Auto populated comments.
                        }
                    }
                    try { _dr["ClockFromAt"] = Convert.ToInt32(_tbClockFrom.Text); }
                    catch { _dr["ClockFromAt"] = 0; }
                    try { _dr["ClockFromTo"] = Convert.ToInt32(_tbClockTo.Text); }
                    catch { _dr["ClockFromTo"] = 0; }

                    try { _dr["Percentage"] = Convert.ToInt32(_tbPercentage.Text); }
                    catch { _dr["Percentage"] = 0; }

                    try { _dr["mm1"] = Convert.ToInt32(_tbMm1Value.Text); }
                    catch { _dr["mm1"] = 0; }

                    try { _dr["mm2"] = Convert.ToInt32(_tbMm2Value.Text); }
                    catch { _dr["mm2"] = 0; }

                    try { _dr["DefectEnd"] = Convert.ToDecimal(_tbFinishM.Text); }
                    catch { _dr["DefectEnd"] = 0; }

                    if (_sOldCode != "")
                    {
                        DataManager.UpdateObservationRef(_sOldCode, false);
                    }

                    if (_cBoxChnageCodes.Text != "No")
                    {
                        DataRow[] startObservation = _dsMain.Tables["Observations"].Select(String.Format("HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, _cBoxChnageCodes.Text));

                        if (startObservation.Length == 1)
                        {
                            DataRow targetObservation = startObservation[0];
                            _dr["Specifics"] = targetObservation["ObservationIndex"].ToString();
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
                            _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["StartNodeType"] = _lvCodes.SelectedItems[0].Text;
                        }
                        else
                        {
                            _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["EndNodeType"] = _lvCodes.SelectedItems[0].Text;
                        }
                    }
                    // Resets the flag so the next code picked on this instance fills in its
                    // default comment.
                    _commentEdited = false;
                    this.DialogResult = DialogResult.Retry;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The following error was raised : " + ex.Message);
            }
        }

        /// <summary>
        /// RejectChanges reverts every pending change in the Observations table, not only this
        /// form's row, including rows merged by earlier Save or Next New presses that have not been
        /// accepted since.
        /// </summary>
        private void cbCancel_Click(object sender, System.EventArgs e)
        {
            _dsMain.Tables["Observations"].RejectChanges();
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
        private void label15_Enter(object sender, System.EventArgs e)
        {
            _tbQuickCode.Focus();
        }
        #endregion

        private void frmObservation_Shown(object sender, System.EventArgs e)
        {
            // For the form to appear unblocked over the main app.
            // Only shown event allow form dimensions to be read and use left and top given
            this.Top += _nTop;
            // With the offsets 370 and 100 used by butAddChange_Click, the nested form opens 370
            // pixels right of and 100 below its centred position.
            this.Left += _nLeft;
        }

        /// <summary>
        /// Populates the drop down that shows all the possible change code options that a user can select for a continuous defect
        /// </summary>
        private void PopulateContinuousDefectOptions()
        {
            // Retreive all the start observations for the current inspection
            foreach (DataRow dr in _dsMain.Tables["Observations"].Select(String.Format("HeaderIndex = {0} AND CodeExtension is not null", _nHeaderIndex)))
            {
                // The filter has already excluded nulls, so the value casts to string.
                string extension = (string)dr["CodeExtension"];

                // Only start extensions (first character S) are offered; change rows beginning
                // with C stay out of the list.
                if (extension.Length > 0 && extension[0] == 'S')
                {
                    _cBoxChnageCodes.Items.Add(extension);
                }
            }

            // If we are creating a new observation, simply set the selection to "No"
            if (_bNew)
            {
                // Index 0 is the "No" item added by InitializeComponent; setting it raises
                // cBoxChnageCodes_SelectedIndexChanged.
                _cBoxChnageCodes.SelectedIndex = 0;
                return;
            }

            // Retrieve The current observation
            _dr = _dsMain.Tables["Observations"].Select("HeaderIndex = " + _nHeaderIndex.ToString() + " AND ObservationIndex = " + ObservationIndex.ToString())[0];

            // No change code => No selection
            if (_dr["CodeExtension"] == DBNull.Value)
            {
                _cBoxChnageCodes.SelectedIndex = 0;
                return;
            }

            // DBNull was handled above, so the value casts to string.
            string source = (string)_dr["CodeExtension"];

            // Is the observation a potential change observation (start of a continuous defect)
            if (source.Length > 0 && source[0] == 'S')
            {
                // Capture the fact that the observation is a continous defect start for further logic
                _changeStartCode = source;

                // allow the code to be changed regardless of the state of the observation
                if (!_isContinuationPassThrough)
                {
                    // An edited start row can spawn changes, so Add Change is offered. The
                    // dropdown is left without a selection, which keeps _isChangeCode false in the
                    // constructor.
                    _butAddChange.Enabled = true;
                }
            }
            // Adding to a pre-existing continous defect
            else if(source.Length > 0 && source[0] == 'C')
            {
                // Swap the C in the observations CodeExtension to S, to obtain the code that we will put in the drop down list box
                // this enables us to automatically select the correct "origin" code within the list
                var temp = source.Replace("C", "");
                // "C3" becomes "3" and then "S3", the start entry listed above; Replace removes
                // every C, not only the first.
                var changeCode = "S" + temp;
                // FindStringExact gives -1 when the start row no longer exists, leaving no
                // selection; otherwise the selection handler copies the start row's values.
                _cBoxChnageCodes.SelectedIndex = _cBoxChnageCodes.FindStringExact(changeCode);

            }
            // This can happen if the code is an SA which is indicated as a CodeExtension but not a start point or a C
            else
            {
                // Selecting No here raises cBoxChnageCodes_SelectedIndexChanged, which writes null
                // over this existing row's CodeExtension.
                _cBoxChnageCodes.SelectedIndex = 0;
                return;
            }

        }

        /// <summary>
        /// Enables the disables the form components for turning a started continuous defect into a continuous finish
        /// </summary>
        private void cBoxChnageCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Observation code and position are read only
            if (_cBoxChnageCodes.Text != "No")
            {
                // Find the associated observation
                var defectStart = _cBoxChnageCodes.Text;

                // The start row is found by its extension within this header; nothing is copied
                // unless exactly one row matches.
                DataRow[] obs = _dsMain.Tables["Observations"].Select(String.Format("HeaderIndex = {0} AND CodeExtension = '{1}'", _nHeaderIndex, defectStart));

                if (obs.Length == 1)
                {
                    DataRow dr = obs[0];

                    // Lock the code drop downand text box
                    _tbQuickCode.Text = (string)dr["Code"];
                    _tbQuickCode.Select();
                    // The code comes from the start row and is made read-only, and the list is
                    // disabled, so a change keeps its defect's code.
                    _tbQuickCode.ReadOnly = true;
                    _lvCodes.Enabled = false;

                    // Continuous mode is initiall disabled since we are writing instances of change codes
                    _cbIsContinous.Enabled = false;
                    _cbIsContinous.Checked = false;
                    _tbFinishM.Text = "";
                    _tbFinishM.Enabled = false;

                    // Update various observation drop downs and text boxes
                    _tbClockFrom.Text = dr["ClockFromAt"].ToString();
                    // Stored zeros appear as "0" with ToString and are blanked as in SetupEdit;
                    // non-zero clocks show unpadded, so 3 shows as "3".
                    if (_tbClockFrom.Text == "0") { _tbClockFrom.Text = ""; }
                    _tbClockTo.Text = dr["ClockFromTo"].ToString();
                    if (_tbClockTo.Text == "0") { _tbClockTo.Text = ""; }
                    _tbMm1Value.Text = dr["mm1"].ToString();
                    if (_tbMm1Value.Text == "0") { _tbMm1Value.Text = ""; }
                    _tbMm2Value.Text = dr["mm2"].ToString();
                    if (_tbMm2Value.Text == "0") { _tbMm2Value.Text = ""; }
                    _tbPercentage.Text = dr["Percentage"].ToString();
                    if (_tbPercentage.Text == "0") { _tbPercentage.Text = ""; }
                    _tbPos.Select();
                    _tbFinishM.Select();
                }
            }
            else
            {
                // Choosing No re-enables code choice and continuous mode.
                _tabMaster.Enabled = true;
                _tbQuickCode.Enabled = true;
                _cbIsContinous.Enabled = true;
                _tbFinishM.Text = "";
                _tbFinishM.Enabled = true;

                _lvCodes.Enabled = true;

                if (!_bNew)
                {
                    // By enabling the finish, the user might want to change it to a standard code, hence the standard code needs to be nulled
                    _dr["CodeExtension"] = null;
                }

            }

        }

        /// <summary>
        /// Shared EnabledChanged handler: a TextBox tagged "required" turns light green when
        /// enabled and WhiteSmoke when disabled. The exact type check skips ComboBoxes such as
        /// _tbPos and subclasses such as the comments ExtTextBox, and untagged boxes keep their
        /// colour.
        /// </summary>
        private void txtVideoRef_EnabledChanged(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(TextBox))
            {
                if ((string)((TextBox)sender).Tag == "required")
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
        }

        private void tbSpecifics_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any character typed marks the comment as the user's, so later code picks keep it.
            _commentEdited = true;
        }

        /// <summary>
        /// Snaps the percentage to the nearest multiple of 5, clamps it to 0..100 and shows two
        /// digits: 37 becomes 35, 98 becomes 100, 103 becomes 105 and then 100, and 2 becomes 0,
        /// shown as "00". Integer input divided by 5 never lands on a .5 midpoint, so the rounding
        /// mode does not matter. XP below 50 cancels validation, which keeps focus in the box.
        /// </summary>
        private void tbPercentage_Validating(object sender, CancelEventArgs e)
        {
            if (_tbPercentage.Text != String.Empty)
            {
                int value = Convert.ToInt32(_tbPercentage.Text);

                // Round to the nearest 5%
                if (value % 5 != 0)
                {
                    value = 5 * (int)Math.Round(value / 5.0);
                }

                if (value > 100)
                {
                    value = 100;
                }
                else if (value < 0)
                {
                    value = 0;
                }

                _tbPercentage.Text = String.Format("{0:00}", value);
                _err.SetError(_tbPercentage, "");

                if (_tbQuickCode.Text == "XP" && value < 50)
                {
                    _err.SetError(_tbPercentage, "To be collapsed this must be 50% or more.");
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Clears the comment error on leaving the box; Validate sets it again if the rule still
        /// fails.
        /// </summary>
        private void tbSpecifics_Validating(object sender, CancelEventArgs e)
        {
            _err.SetError(_tbSpecifics, "");
        }

        /// <summary>
        /// Used by cBoxJoint_CheckedChanged to re-run the clock To validation when the joint box
        /// changes.
        /// </summary>
        private void ValidateControl(Control control)
        {
            // This invokes a non-public framework member by reflection to raise the control's
            // validation on demand. The member is not part of the public API; where it is missing
            // (Mono), the protected OnValidating raises the same Validating handlers.
            try
            {
                control.GetType().InvokeMember("PerformControlValidation",
                    System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic |
                        System.Reflection.BindingFlags.Instance, null, control, new object[] { true });
            }
            catch (MissingMethodException)
            {
                control.GetType().InvokeMember("OnValidating", System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance, null, control, new object[] { new CancelEventArgs() });
            }
        }

        /// <summary>
        /// Shared by both clock boxes and active only when the quick code names a known code. It
        /// clamps the value to 1..12 and pads it to two digits (0 becomes "01", 15 becomes "12", 7
        /// becomes "07"), clears both clock errors when the two values differ, and for junction
        /// codes other than JX shows a warning tooltip when From/At lies between 4 and 8.
        /// Validation is never cancelled here.
        /// </summary>
        private void tbClockFrom_Validating(object sender, CancelEventArgs e)
        {
            if (_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text) != null)
            {
                TextBox control = (TextBox)sender;

                if (control.Text != String.Empty)
                {
                    int value = Convert.ToInt32(control.Text);

                    if (value > 12)
                    {
                        value = 12;
                    }
                    else if (value < 1)
                    {
                        value = 1;
                    }

                    control.Text = control.Text = String.Format("{0:00}", value);

                    if (_tbClockFrom.Text != _tbClockTo.Text)
                    {
                        _err.SetError(_tbClockFrom, "");
                        _err.SetError(_tbClockTo, "");
                    }

                    if (_tbClockFrom.Text != String.Empty && (bool)_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text)["Junction"] && _tbQuickCode.Text != "JX")
                    {
                        int clock = Convert.ToInt32(_tbClockFrom.Text);

                        // Strictly between 3 and 9, so 4 to 8 inclusive.
                        if (clock > 3 && clock < 9)
                        {
                            _toolTip1.IsBalloon = false;
                            _toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                            _toolTip1.UseAnimation = true;
                            _toolTip1.UseFading = true;
                            _toolTip1.ToolTipTitle = "Warning";
                            _toolTip1.Show(string.Empty, _tbClockFrom);
                            _toolTip1.Show(
                                "Due to the clock reference entered \nthis could be construed as defective.\nYou may wish to make a remark or change the code.", 
                                _tbClockFrom, _tbClockFrom.Width/2, _tbClockFrom.Height);
                        }
                    }
                }
            }
        }

        private void cBoxJoint_Validating(object sender, CancelEventArgs e)
        {
        }

        private void cBoxJoint_CheckedChanged(object sender, EventArgs e)
        {
            // Re-runs the To clock validator when the joint box toggles; it acts only on non-empty
            // text for a known code.
            ValidateControl(_tbClockTo);
        }

        /// <summary>
        /// Shared by both size boxes. For a junction code with a position and a header diameter,
        /// the value may not exceed the diameter Grading.GetDiameterAtObservation reports at that
        /// position: with 150 there, 225 is refused and validation cancelled while 150 is accepted.
        /// An empty box counts as 0, and a diameter of 0 or less skips the check.
        /// </summary>
        private void tbMM1Value_Validating(object sender, CancelEventArgs e)
        {
            // Both end rings and junctions use the same validation from the codes table
            if (_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text) != null
                && (((bool)_dsObs.Tables["Codes"].Rows.Find(_tbQuickCode.Text)["Junction"]))
                && _tbPos.Text != string.Empty
                && _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["Diameter"] != DBNull.Value)
            {
                double position = 0.0;

                if (double.TryParse(_tbPos.Text, out position))
                {
                    int diameter = Grading.GetDiameterAtObservation(position, _nHeaderIndex, _dsMain);

                    if (diameter > 0)
                    {
                        TextBox control = (TextBox)sender;
                        int value = 0;

                        if (control.Text != "")
                        {
                            value = Convert.ToInt32(control.Text);
                        }

                        if (value > diameter)
                        {
                            _err.SetError(
                                control,
                                "Connection must not be larger than the current diameter of this drain");
                            e.Cancel = true;
                        }
                        else
                        {
                            _err.SetError(control, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a nested form in continuation mode for a new change inside this continuous defect.
        /// Its bounds are this form's current position and finish, or -1 without a finish, so the
        /// child accepts only positions strictly between them; it also inherits the joint state and
        /// this row's index for its prefill. This form's Continuous box is checked first, and
        /// non-numeric position or finish text ends in a message instead of the nested form.
        /// </summary>
        private void butAddChange_Click(object sender, EventArgs e)
        {
            try
            {
                var start = Convert.ToDecimal(_tbPos.Text);
                decimal end = -1.00m;

                if (_tbFinishM.Text != "")
                {
                    end = Convert.ToDecimal(_tbFinishM.Text);
                }

                _cbIsContinous.Checked = true;
                // The nested form merges its own row into the shared _dsMain; this form's controls
                // are not refreshed afterwards.
                FrmObservation frmChange = new FrmObservation(370, 100, ref _dsMain, _nHeaderIndex, NObservationIndex, true, _prj, _sOcr, changeStartCode: _changeStartCode, currentStartPos: start, currentEndPos: end, atJoint: _cBoxJoint.Checked);
                frmChange.ShowDialog(this);
            }
            catch
            {
                MessageBox.Show("Please ensure start and finish positions contain valid data");
            }
        }

        /// <summary>
        /// Accepts empty text or h:mm:ss with a single-digit hour such as "1:05:30"; "01:05:30" and
        /// "1:65:00" are refused and validation is cancelled, which also makes Validate fail.
        /// </summary>
        private void _txtVideoRef_Validating(object sender, CancelEventArgs e)
        {
            if (this._txtVideoRef.Text != "")
            {
                if (!Regex.Match(((TextBox)sender).Text, @"^([0-9])\:([0-5][0-9])\:([0-5][0-9])$").Success)
                {
                    _err.SetError((TextBox)sender, "Expecting 0:00:00 - 9:59:59");
                    e.Cancel = true;
                    return;
                }

                _err.SetError((TextBox)sender, "");
            }
        }

        private void _tbQuickCode_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Intercepts the enter or tab action on the quick code
        /// and selects the appropriate code from the list of possible codes
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Async issue where quickcode may not have focus even thought we might want
            // it to process the return statement
            if (_tbQuickCode.Focused)
            {
                // Return or Tab in the quick code box picks the matching list item and moves focus
                // on. Returning true consumes the key, so Return does not also press Save, the
                // form's AcceptButton, and Tab does not make its own focus move.
                if (keyData == Keys.Return || keyData == Keys.Tab)
                {
                    // Autocomplete is off while the code is matched, and afterwards it becomes
                    // Suggest rather than the SuggestAppend set in frmObservation_Load.
                    _tbQuickCode.AutoCompleteMode = AutoCompleteMode.None;
                    SetCodeToList(true);
                    _tbQuickCode.AutoCompleteMode = AutoCompleteMode.Suggest;

                    // Terminate the windows event
                    if (_cBoxJoint.Enabled)
                    {
                        // Focus lands on the joint box when the chosen code allows one, otherwise
                        // on the position.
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

        /// <summary>
        /// Sets the quick code from the list view selection on leaving the text box
        /// </summary>
        private void tbQuickCode_Validating(object sender, CancelEventArgs e)
        {
            // We have a code previously or acquired from the list view, restore it
            if (_lvCodes.SelectedItems.Count > 0)
            {
                // Whatever was typed, the box ends up holding the selected list code, or "B" with
                // no selection, so ValidateChildren leaves the listed code in place for the rules
                // that follow.
                _tbQuickCode.Text = _lvCodes.SelectedItems[0].Text;
            }
            // We have no selection, default to "B"
            else
            {
                _tbQuickCode.Text = "B";
            }
        }

        /// <summary>
        /// Used to initiate the load position information - not currently utilised
        /// </summary>
        private void tbQuickCode_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selects the list view item that matches the quick code, a trailing "J" marks the defect at a joint
        /// </summary>
        private void SetCodeToList(bool forceFocus = true)
        {
            var temp = _tbQuickCode.Text.ToUpper().Trim();
            // A trailing J requests the joint flag and is stripped before matching, so "ABJ"
            // matches "AB"; VRJ and OJ are matched as typed. TrimEnd removes every trailing J.
            bool junction = temp.EndsWith("J");

            if (junction && temp != "VRJ" && temp != "OJ")
            {
                temp = _tbQuickCode.Text.TrimEnd('J');
            }

            foreach (ListViewItem item in _lvCodes.Items)
            {
                // List codes are compared with parentheses removed, so typing AB finds an item
                // shown as "(AB)".
                if (item.Text.Trim().Replace("(", "").Replace(")", "") == temp)
                {
                    // Enable the settings up / down arrow
                    item.EnsureVisible();

                    // The joint box is checked before the item is selected; if the selection
                    // changes, lvCodes_SelectedIndexChanged still unchecks it for codes that may
                    // not be at a joint.
                    if (junction && _cBoxJoint.Enabled)
                    {
                        _cBoxJoint.Checked = true;
                    }

                    // Force the completion of the defect name so it is visible
                    item.Selected = true;

                    // When called on Leave, focus is not pulled back, so the user can move on.
                    if (!forceFocus)
                    {
                        break;
                    }

                    _tbQuickCode.Focus();
                    // Puts the caret at the end after the selection handler has rewritten the
                    // text.
                    _tbQuickCode.SelectionStart = _tbQuickCode.Text.Length;
                    return;
                }
            }
        }

        /// <summary>
        /// Selects the matching code when the quick code loses focus
        /// </summary>
        private void _tbQuickCode_Leave(object sender, EventArgs e)
        {
            // This is a small hack to fix this feature since SelectionChanged is causing a lot of problems
            SetCodeToList(false);
        }

        /// <summary>
        /// Retains the state of whether the observation point wil be written directly to the video during capture.
        /// </summary>
        private void cbWriteObs_CheckedChanged(object sender, EventArgs e)
        {
            // Persisted at once, so the next form starts with the same choice in
            // frmObservation_Load.
            Properties.Settings.Default.IsWriteObsChecked = cbWriteObs.Checked;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Allows the setting of all detections per observation, as an option
        /// </summary>
        public void SetDetections(List<string> detections)
        {
            // The position combo offers the given detections as choices, replacing any earlier
            // items.
            _tbPos.Items.Clear();

            foreach (var d in detections)
            {
                _tbPos.Items.Add(d);
            }
        }

        /// <summary>
        /// Sets the possible predictions that were previously individually detected in an observation
        /// </summary>
        public void SetPredictions(List<string> predictions)
        {
            cboxPredictions.Items.Clear();
            // Predictions that are known codes or modifiers enter the dropdown as given, without
            // trimming; any junction value checks the joint box when it is enabled, whether or not
            // it was added. The first entry is then selected, which raises
            // cboxPredictions_SelectedIndexChanged and applies it as the quick code.
            List<string> junctions = new List<string>() { "GJ", "JN", "JD", "OJ", "JD" };
            List<string> modifiers = new List<string>() { "C", "F", "OJ", "JD" };
            // Set of catalogue codes, so each prediction is matched without scanning the table.
            HashSet<string> codes = new HashSet<string>();

            // Find the valid codes that we can show in the list
            foreach (DataRow row in _dsObs.Tables["Codes"].Rows)
            {
                codes.Add(row["Code"].ToString());
            }

            foreach (var p in predictions)
            {
                if (codes.Contains(p.Trim()))
                {
                    cboxPredictions.Items.Add(p);
                }
                else if (modifiers.Contains(p.Trim()))
                {
                    cboxPredictions.Items.Add(p);
                }

                if (junctions.Contains(p.Trim()) && _cBoxJoint.Enabled)
                {
                    _cBoxJoint.Checked = true;
                }
            }

            if (cboxPredictions.Items.Count > 0)
            {
                cboxPredictions.Enabled = true;
                cboxPredictions.SelectedIndex = 0;
            }
            else
            {
                cboxPredictions.Enabled = false;
            }
        }

        /// <summary>
        /// User chooses a prediction from the drop down, make it selected
        /// </summary>
        private void cboxPredictions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the prediction into the quick code box and selects the matching list item,
            // focusing the quick code box.
            if (cboxPredictions.SelectedItem != null)
            {
                var item = cboxPredictions.SelectedItem.ToString();
                _tbQuickCode.Text = item.ToString();
                SetCodeToList(true);
            }
        }

        /// <summary>
        /// The explicit interface members forward to the Form members; inside the class
        /// this.Close() binds to Form.Close, not back to this member, so there is no recursion.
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
            return this.ShowDialog();
        }

        DialogResult IFrmObservation.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }

        /// <summary>
        /// Reads and writes the Form's own DialogResult.
        /// </summary>
        DialogResult IFrmObservation.DialogResult { get => this.DialogResult; set => this.DialogResult = value; }

        void IFrmObservation.Hide()
        {
            this.Hide();
        }
    }
}
