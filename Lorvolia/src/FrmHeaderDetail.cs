/*
 * Edits one row of the Headers table in a shared DataSet: a new header, a placeholder (an existing
 * row with an empty StartRef) or a populated header. The constructor fixes the header index and
 * order, fills the pick lists and marks placeholders. Load then finds or creates the row _dr and
 * fills the controls, either from defaults and the previous populated header or, under _bLock,
 * from the row itself. While _bLock is false, change handlers copy each edit into _dr. Save checks
 * both references, writes the remaining fields, raises the length to _dMinLen, stores the row and,
 * for new and placeholder headers, adds start, water-level and end observations.
 */
#nullable disable
namespace Lorvolia
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// Summary description for frmHeaderDetail.
  /// </summary>
  public class FrmHeaderDetail : Form
  {
    /// <summary>
    /// While true, control changes are not copied into _dr. It is set while controls are filled
    /// from a row.
    /// </summary>
    private bool _bLock;

    /// <summary>
    /// True when the dialog creates a header. Load then builds a detached row, and Save is the only
    /// place that row joins the Headers table.
    /// </summary>
    private readonly bool _bNew;
    private Button _cbCancel;
    private Button _cbOk;
    private ComboBox _cboxDiameter;
    private ComboBox _cboxEndNode;
    private ComboBox _cBoxFlow;
    private ComboBox _cBoxFlowControl;
    private ComboBox _cBoxLandOwbership;
    private ComboBox _cboxLining;
    private ComboBox _cBoxLiningMaterial;
    private ComboBox _cboxLocation;
    private ComboBox _cboxMaterial;
    private ComboBox _cboxPreCleaned;
    private ComboBox _cboxPurpose;
    private ComboBox _cboxShape;
    private ComboBox _cBoxStandard;
    private ComboBox _cboxStartNode;
    private ComboBox _cboxType;
    private ComboBox _cboxUse;
    private ComboBox _cboxWeather;
    private readonly System.ComponentModel.Container _components;
    /// <summary>
    /// Lowest length Save accepts; shorter lengths are raised to it.
    /// </summary>
    private readonly double _dMinLen;
    /// <summary>
    /// The Headers row being edited, which stays null until Load runs. For an existing header it is
    /// the table's own row, so every handler write changes the table at once, and Cancel does not
    /// put the old values back.
    /// </summary>
    private DataRow _dr;
    /// <summary>
    /// Shared DataSet passed by reference from the caller. Its Headers table holds the header rows,
    /// and its Observations table receives the start, water-level and end rows.
    /// </summary>
    private readonly DataSet _dsMain;
    private DateTimePicker _dtDate;
    private DateTimePicker _dtStart;
    private GroupBox _groupBox1;
    /// <summary>
    /// Set only in the constructor and only for an existing header. A placeholder follows the
    /// new-header paths in Load and Save, but it is updated in place rather than added.
    /// </summary>
    private readonly bool _isPlaceHolder;
    private Label _label1;
    private Label _label10;
    private Label _label11;
    private Label _label12;
    private Label _label13;
    private Label _label14;
    private Label _label15;
    private Label _label17;
    private Label _label18;
    private Label _label19;
    private Label _label2;
    private Label _label20;
    private Label _label21;
    private Label _label22;
    private Label _label23;
    private Label _label24;
    private Label _label26;
    private Label _label28;
    private Label _label29;
    private Label _label3;
    private Label _label30;
    private Label _label31;
    private Label _label32;
    private Label _label33;
    private Label _label36;
    private Label _label39;
    private Label _label4;
    private Label _label42;
    private Label _label46;
    private Label _label5;
    private Label _label50;
    private Label _label51;
    private Label _label6;
    private Label _label7;
    private Label _label8;
    private Label _label9;
    private ListBox _lbStartNode;
    /// <summary>
    /// Key used with Rows.Find, and the HeaderIndex written into each new observation row.
    /// </summary>
    private readonly int _nHeaderIndex;
    /// <summary>
    /// HeaderOrder of this header, 1-based.
    /// </summary>
    private readonly int _nHeaderOrder = 1;
    /// <summary>
    /// Horizontal offset added to the centred position when the dialog is shown.
    /// </summary>
    private readonly int _nLeft;
    /// <summary>
    /// Vertical offset added to the centred position when the dialog is shown.
    /// </summary>
    private readonly int _nTop;
    private PictureBox _pictureBox1;
    /// <summary>
    /// Project details. StrLocation is the folder used when a placeholder's video is renamed, and
    /// the whole object is passed to the project lookups.
    /// </summary>
    private readonly Utils.ProjectDetails _prj;
    private ExtendedTextBox.ExtTextBox _rtJobComment;
    private TabControl _tabControl1;
    private TabPage _tabOverview;
    private TabPage _tabPage1;
    private TabPage _tabPage2;
    private TabPage _tabPage3;
    private TextBox _tbDetailsLen;
    private TextBox _tbDetailsYearLaid;
    private TextBox _tbEndManhole;
    private TextBox _tbJobOperator;
    private TextBox _tbLocationPlace;
    private TextBox _tbLocationRoad;
    private TextBox _tboxJobRef;
    private TextBox _tbStartManhole;
    private TextBox _txtClient;
    private TextBox _txtClientJobRef;
    private TextBox _txtDepth;
    private TextBox _txtDepthFinish;
    private TextBox _txtFinishCoord;
    private TextBox _txtStartCoord;
    private ExtendedTextBox.ExtTextBox _txtSummary;
    private TextBox _txtUnitLength;
    private TextBox _txtVideoIv;
    private Label _lblDRB;
    private CheckBox cbMisconnection;
    private GroupBox cBoxManhole;
    private ComboBox cboxCoverCondition;
    private ComboBox cBoxHalfChannelCondition;
    private ComboBox cBoxBenchingCondition;
    private TextBox tbNodeConditionText;
    private Label label4;
    private Label label3;
    private Label label2;
    private Label label1;
    /// <summary>
    /// Shows an icon beside the start-node comment box while that comment is empty.
    /// </summary>
    private ErrorProvider errorProvider1;
    private System.ComponentModel.IContainer components;
    private ComboBox _cBoxInspectionMethod;
    private Label _label35;
    /// <summary>
    /// Looked up once in the constructor. Its Surveyor value fills the operator box when a new
    /// header has no previous header to copy from.
    /// </summary>
    private Utils.Contractor _contractor;

    /// <summary>
    /// For a new header the index and order come from the existing rows. With exactly one row, both
    /// are that row's values plus one. Otherwise the highest HeaderIndex and the highest
    /// HeaderOrder among rows with HeaderIndex &gt; 0 are each incremented. For example, indexes 3
    /// and 7 with orders 1 and 2 give index 8 and order 3. An empty table makes Select return no
    /// rows, so the [0] access throws and the catch falls back to the passed index with order 1.
    /// </summary>
    public FrmHeaderDetail(int nStartLeft, int nStartTop, ref DataSet dsMain, int nHeaderIndex, bool bNew, Utils.ProjectDetails prj, double dMinLen = 0)
    {
      // Must run first, because the list loads and Enable below use the controls it creates.
      InitializeComponent();

      _contractor = DataManager.GetProjectContractor(prj);

      _nTop = nStartTop;
      _nLeft = nStartLeft;

      _dsMain = dsMain;

      if (bNew)
      {
        try
        {
          // Works from position 0 of the table without checking its HeaderIndex, unlike the Select
          // branch below.
          if (dsMain.Tables["Headers"].Rows.Count == 1)
          {
            _nHeaderIndex = (int)dsMain.Tables["Headers"].Rows[0]["HeaderIndex"];
            _nHeaderIndex++;

            _nHeaderOrder = (int)dsMain.Tables["Headers"].Rows[0]["HeaderOrder"];
            _nHeaderOrder++;
          }
          else
          {
            // The filter drops rows whose HeaderIndex is 0 or less. The index and order maxima are
            // taken by separate sorts, so they may come from different rows.
            _nHeaderIndex = (int)dsMain.Tables["Headers"].Select(@"HeaderIndex > 0", @"HeaderIndex DESC")[0]["HeaderIndex"];
            _nHeaderIndex++;

            _nHeaderOrder = (int)dsMain.Tables["Headers"].Select(@"HeaderIndex > 0", @"HeaderOrder DESC")[0]["HeaderOrder"];
            _nHeaderOrder++;
          }
        }
        catch
        {
          // Any exception in the lookup lands here, not only the one raised by an empty table.
          _nHeaderIndex = nHeaderIndex;
          _nHeaderOrder = 1;
        }
      }
      else
      {
        // An edited header keeps _nHeaderOrder at its initial 1. GetPreviousPopulatedHeaderIndex
        // therefore finds nothing for it, and Load never copies a previous header into a
        // placeholder.
        _nHeaderIndex = nHeaderIndex;
      }

      _bNew = bNew;
      _prj = prj;
      _dMinLen = dMinLen;

      // A placeholder is an existing header with an empty StartRef. It is filled in like a new one
      // but updated in place. Rows.Find needs a primary key on Headers and a matching row.
      if (!bNew)
      {
        DataRow dr = _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex.ToString());
        _isPlaceHolder = dr["StartRef"].ToString() == "";
      }

      // A failed list load is reported once and the dialog still opens. Lining material shares the
      // Material list.
      try
      {
        // The calls run in order, so when one throws, the combos after it are left as they were.
        DataManager.GetListData(ref _cboxLocation, "Location");
        DataManager.GetListData(ref _cboxStartNode, "StartNode");
        DataManager.GetListData(ref _cboxEndNode, "EndNode");
        DataManager.GetListData(ref _cboxWeather, "Weather");
        DataManager.GetListData(ref _cboxLining, "Lining");
        DataManager.GetListData(ref _cboxMaterial, "Material");
        DataManager.GetListData(ref _cboxShape, "Shape");
        DataManager.GetListData(ref _cboxPurpose, "Purpose");
        DataManager.GetListData(ref _cboxUse, "Use");
        DataManager.GetListData(ref _cboxPreCleaned, "PreCleaned");
        DataManager.GetListData(ref _cboxType, "TypeOfDrain");
        DataManager.GetListData(ref _cBoxLiningMaterial, "Material");
        DataManager.GetListData(ref _cBoxFlowControl, "FlowControl");
        DataManager.GetListData(ref _cBoxFlow, "Direction");
        DataManager.GetListData(ref _cBoxLandOwbership, "LandOwnership");
        DataManager.GetListData(ref _cBoxStandard, "Standard");
        DataManager.GetListData(ref _cBoxInspectionMethod, "InspectionMethod");
      }
      catch (System.Exception ex)
      {
        MessageBox.Show("An error was reported loading shared data, some lists may not be populated.\n : " + ex.Message);
      }

      // Switches the Save button on, which is the only control Enable touches.
      Enable();
    }

    /// <summary>
    /// Enable menu options.
    /// </summary>
    private void Enable()
    {
      _cbOk.Enabled = true;
    }

    /// <summary>
    /// Load the previous headers details and user details into the boxes, some elements should remain constant during the job
    /// </summary>
    /// <param name="headerRowIndex"></param>
    private void LoadPreviousDetails(int headerRowIndex)
    {
      // Reads by row position, not by key. The caller passes a position returned by
      // GetPreviousPopulatedHeaderIndex.
      DataRow row = _dsMain.Tables["Headers"].Rows[headerRowIndex];

      // Locks out the change handlers, so the copied values reach _dr only through the direct
      // writes that follow in Load or through Save.
      _bLock = true;

      _cboxLocation.Text = row["Location"].ToString();
      _tbLocationPlace.Text = row["Place"].ToString();
      _tbLocationRoad.Text = row["Road"].ToString();
      _cBoxFlow.Text = row["Flow"].ToString();
      _cboxWeather.Text = row["Weather"].ToString();

      _cboxShape.Text = row["Shape"].ToString();
      _cboxDiameter.Text = row["Diameter"].ToString();
      _tbDetailsYearLaid.Text = row["YearLaid"].ToString();
      _cboxMaterial.Text = row["Material"].ToString();
      _cboxUse.Text = row["Use"].ToString();

      _tbJobOperator.Text = row["Operator"].ToString();
      _tboxJobRef.Text = row["JobNumber"].ToString();
      // The previous header's Date column must hold a DateTime; a DBNull there would make this
      // cast throw.
      _dtDate.Value = (System.DateTime)row["Date"];
      _cBoxInspectionMethod.Text = row["InspectionMethod"].ToString();

      // A missing start time blanks the picker with a one-space custom format instead of copying a
      // value.
      if (row["StartTime"] == System.DBNull.Value)
      {
        _dtStart.CustomFormat = " ";
        _dtStart.Format = DateTimePickerFormat.Custom;
      }
      else
      {
        _dtStart.Value = (System.DateTime)row["StartTime"];
      }

      // A DBNull depth converts to an empty string and is left blank rather than formatted.
      _txtDepth.Text = row["Depth"].ToString();
      if (_txtDepth.Text != "")
      {
        // The row stores hundredths of a metre: 150 is shown as "01.50". Convert.ToInt32 needs a
        // whole-number string here.
        _txtDepth.Text = $"{(System.Convert.ToDouble(System.Convert.ToInt32(_txtDepth.Text)) / 100):00.00}";
      }

      if (_txtDepth.Text == "0")
      {
        _txtDepth.Text = "";
      }

      // Same conversion as the start depth: a stored 250 shows as "02.50".
      _txtDepthFinish.Text = row["DepthAtFinish"].ToString();
      if (_txtDepthFinish.Text != "")
      {
        _txtDepthFinish.Text = $"{(System.Convert.ToDouble(System.Convert.ToInt32(_txtDepthFinish.Text)) / 100):00.00}";
      }

      if (_txtDepthFinish.Text == "0")
      {
        _txtDepthFinish.Text = "";
      }

      // References, node types, coordinates, length and overview are not copied from the previous
      // header; only these remaining job and pipe fields are.
      _cboxPurpose.Text = row["Purpose"].ToString();
      _rtJobComment.Text = row["Comment"].ToString();
      _txtUnitLength.Text = row["PipeUnitLength"].ToString();
      _cBoxStandard.Text = row["Standard"].ToString();
      _txtVideoIv.Text = row["VideoImageVolume"].ToString();
      _txtClient.Text = row["Client"].ToString();
      _txtClientJobRef.Text = row["ClientJobRef"].ToString();
      _cboxPreCleaned.Text = row["Cleansed"].ToString();
      _cboxType.Text = row["DrainType"].ToString();
      _cBoxLiningMaterial.Text = row["Lining"].ToString();
      _cboxLining.Text = row["LiningType"].ToString();
      _cBoxFlowControl.Text = row["FlowControl"].ToString();
      _cBoxLandOwbership.Text = row["LandOwnership"].ToString();
      // Handlers resume here, so from now on edits made in the dialog go straight into _dr.
      _bLock = false;
    }

    /// <summary>
    /// Returns the index of the previous defined header or -1 if none found
    /// </summary>
    /// <returns></returns>
    private int GetPreviousPopulatedHeaderIndex()
    {
      // An empty table has no previous header.
      if (_dsMain.Tables["Headers"].Rows.Count == 0)
      {
        return -1;
      }

      // Treats row position as HeaderOrder minus one and walks back from the row before this
      // header. For order 3 it checks positions 1 and then 0, and returns the first one whose
      // StartRef is not empty.
      for (int rowIndex = _nHeaderOrder - 2; rowIndex >= 0; rowIndex--)
      {
        if (_dsMain.Tables["Headers"].Rows[rowIndex]["StartRef"].ToString() != "")
        {
          return rowIndex;
        }
      }
      return -1;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Releases the container only when called from Dispose rather than from the finalizer, then
      // lets the base Form release its controls.
      if (disposing)
      {
        if (_components != null)
        {
          _components.Dispose();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmHeaderDetail));
      this._tabControl1 = new System.Windows.Forms.TabControl();
      this._tabPage1 = new System.Windows.Forms.TabPage();
      this._groupBox1 = new System.Windows.Forms.GroupBox();
      this.cBoxManhole = new System.Windows.Forms.GroupBox();
      this.cboxCoverCondition = new System.Windows.Forms.ComboBox();
      this.cBoxHalfChannelCondition = new System.Windows.Forms.ComboBox();
      this.cBoxBenchingCondition = new System.Windows.Forms.ComboBox();
      this.tbNodeConditionText = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this._label51 = new System.Windows.Forms.Label();
      this._label50 = new System.Windows.Forms.Label();
      this._cboxStartNode = new System.Windows.Forms.ComboBox();
      this._txtFinishCoord = new System.Windows.Forms.TextBox();
      this._txtStartCoord = new System.Windows.Forms.TextBox();
      this._label21 = new System.Windows.Forms.Label();
      this._txtDepthFinish = new System.Windows.Forms.TextBox();
      this._txtDepth = new System.Windows.Forms.TextBox();
      this._label30 = new System.Windows.Forms.Label();
      this._cboxEndNode = new System.Windows.Forms.ComboBox();
      this._label29 = new System.Windows.Forms.Label();
      this._tbEndManhole = new System.Windows.Forms.TextBox();
      this._tbStartManhole = new System.Windows.Forms.TextBox();
      this._label3 = new System.Windows.Forms.Label();
      this._cBoxLandOwbership = new System.Windows.Forms.ComboBox();
      this._label22 = new System.Windows.Forms.Label();
      this._cBoxFlow = new System.Windows.Forms.ComboBox();
      this._label4 = new System.Windows.Forms.Label();
      this._tbLocationPlace = new System.Windows.Forms.TextBox();
      this._label5 = new System.Windows.Forms.Label();
      this._cboxLocation = new System.Windows.Forms.ComboBox();
      this._cboxWeather = new System.Windows.Forms.ComboBox();
      this._tbLocationRoad = new System.Windows.Forms.TextBox();
      this._label6 = new System.Windows.Forms.Label();
      this._label2 = new System.Windows.Forms.Label();
      this._label1 = new System.Windows.Forms.Label();
      this._tabPage2 = new System.Windows.Forms.TabPage();
      this._label26 = new System.Windows.Forms.Label();
      this._cboxPreCleaned = new System.Windows.Forms.ComboBox();
      this._label23 = new System.Windows.Forms.Label();
      this._tbDetailsYearLaid = new System.Windows.Forms.TextBox();
      this._label15 = new System.Windows.Forms.Label();
      this._cBoxLiningMaterial = new System.Windows.Forms.ComboBox();
      this._label32 = new System.Windows.Forms.Label();
      this._cboxType = new System.Windows.Forms.ComboBox();
      this._label31 = new System.Windows.Forms.Label();
      this._txtUnitLength = new System.Windows.Forms.TextBox();
      this._label33 = new System.Windows.Forms.Label();
      this._cboxDiameter = new System.Windows.Forms.ComboBox();
      this._cboxUse = new System.Windows.Forms.ComboBox();
      this._cboxMaterial = new System.Windows.Forms.ComboBox();
      this._cboxLining = new System.Windows.Forms.ComboBox();
      this._cboxShape = new System.Windows.Forms.ComboBox();
      this._tbDetailsLen = new System.Windows.Forms.TextBox();
      this._label14 = new System.Windows.Forms.Label();
      this._label13 = new System.Windows.Forms.Label();
      this._label12 = new System.Windows.Forms.Label();
      this._label11 = new System.Windows.Forms.Label();
      this._label9 = new System.Windows.Forms.Label();
      this._label8 = new System.Windows.Forms.Label();
      this._rtJobComment = new ExtendedTextBox.ExtTextBox();
      this._tabPage3 = new System.Windows.Forms.TabPage();
      this._cBoxInspectionMethod = new System.Windows.Forms.ComboBox();
      this._label35 = new System.Windows.Forms.Label();
      this._cBoxStandard = new System.Windows.Forms.ComboBox();
      this._label19 = new System.Windows.Forms.Label();
      this._cBoxFlowControl = new System.Windows.Forms.ComboBox();
      this._label46 = new System.Windows.Forms.Label();
      this._label17 = new System.Windows.Forms.Label();
      this._txtClient = new System.Windows.Forms.TextBox();
      this._label20 = new System.Windows.Forms.Label();
      this._txtClientJobRef = new System.Windows.Forms.TextBox();
      this._label42 = new System.Windows.Forms.Label();
      this._txtVideoIv = new System.Windows.Forms.TextBox();
      this._label39 = new System.Windows.Forms.Label();
      this._label36 = new System.Windows.Forms.Label();
      this._cboxPurpose = new System.Windows.Forms.ComboBox();
      this._dtStart = new System.Windows.Forms.DateTimePicker();
      this._dtDate = new System.Windows.Forms.DateTimePicker();
      this._tboxJobRef = new System.Windows.Forms.TextBox();
      this._tbJobOperator = new System.Windows.Forms.TextBox();
      this._label28 = new System.Windows.Forms.Label();
      this._label24 = new System.Windows.Forms.Label();
      this._label18 = new System.Windows.Forms.Label();
      this._tabOverview = new System.Windows.Forms.TabPage();
      this.cbMisconnection = new System.Windows.Forms.CheckBox();
      this._lblDRB = new System.Windows.Forms.Label();
      this._label10 = new System.Windows.Forms.Label();
      this._label7 = new System.Windows.Forms.Label();
      this._txtSummary = new ExtendedTextBox.ExtTextBox();
      this._cbOk = new System.Windows.Forms.Button();
      this._cbCancel = new System.Windows.Forms.Button();
      this._lbStartNode = new System.Windows.Forms.ListBox();
      this._pictureBox1 = new System.Windows.Forms.PictureBox();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this._tabControl1.SuspendLayout();
      this._tabPage1.SuspendLayout();
      this._groupBox1.SuspendLayout();
      this.cBoxManhole.SuspendLayout();
      this._tabPage2.SuspendLayout();
      this._tabPage3.SuspendLayout();
      this._tabOverview.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.SuspendLayout();
      // 
      // _tabControl1
      // 
      this._tabControl1.Controls.Add(this._tabPage1);
      this._tabControl1.Controls.Add(this._tabPage2);
      this._tabControl1.Controls.Add(this._tabPage3);
      this._tabControl1.Controls.Add(this._tabOverview);
      this._tabControl1.Location = new System.Drawing.Point(8, 12);
      this._tabControl1.Name = "_tabControl1";
      this._tabControl1.SelectedIndex = 0;
      this._tabControl1.Size = new System.Drawing.Size(622, 378);
      this._tabControl1.TabIndex = 0;
      this._tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // _tabPage1
      // 
      this._tabPage1.BackColor = System.Drawing.SystemColors.ControlLight;
      this._tabPage1.Controls.Add(this._groupBox1);
      this._tabPage1.Controls.Add(this._cBoxLandOwbership);
      this._tabPage1.Controls.Add(this._label22);
      this._tabPage1.Controls.Add(this._cBoxFlow);
      this._tabPage1.Controls.Add(this._label4);
      this._tabPage1.Controls.Add(this._tbLocationPlace);
      this._tabPage1.Controls.Add(this._label5);
      this._tabPage1.Controls.Add(this._cboxLocation);
      this._tabPage1.Controls.Add(this._cboxWeather);
      this._tabPage1.Controls.Add(this._tbLocationRoad);
      this._tabPage1.Controls.Add(this._label6);
      this._tabPage1.Controls.Add(this._label2);
      this._tabPage1.Controls.Add(this._label1);
      this._tabPage1.Location = new System.Drawing.Point(4, 22);
      this._tabPage1.Name = "_tabPage1";
      this._tabPage1.Size = new System.Drawing.Size(614, 352);
      this._tabPage1.TabIndex = 0;
      this._tabPage1.Text = "Location";
      // 
      // _groupBox1
      // 
      this._groupBox1.Controls.Add(this.cBoxManhole);
      this._groupBox1.Controls.Add(this._label51);
      this._groupBox1.Controls.Add(this._label50);
      this._groupBox1.Controls.Add(this._cboxStartNode);
      this._groupBox1.Controls.Add(this._txtFinishCoord);
      this._groupBox1.Controls.Add(this._txtStartCoord);
      this._groupBox1.Controls.Add(this._label21);
      this._groupBox1.Controls.Add(this._txtDepthFinish);
      this._groupBox1.Controls.Add(this._txtDepth);
      this._groupBox1.Controls.Add(this._label30);
      this._groupBox1.Controls.Add(this._cboxEndNode);
      this._groupBox1.Controls.Add(this._label29);
      this._groupBox1.Controls.Add(this._tbEndManhole);
      this._groupBox1.Controls.Add(this._tbStartManhole);
      this._groupBox1.Controls.Add(this._label3);
      this._groupBox1.Location = new System.Drawing.Point(23, 134);
      this._groupBox1.Name = "_groupBox1";
      this._groupBox1.Size = new System.Drawing.Size(587, 135);
      this._groupBox1.TabIndex = 5;
      this._groupBox1.TabStop = false;
      // 
      // cBoxManhole
      // 
      this.cBoxManhole.BackColor = System.Drawing.Color.LightSteelBlue;
      this.cBoxManhole.Controls.Add(this.cboxCoverCondition);
      this.cBoxManhole.Controls.Add(this.cBoxHalfChannelCondition);
      this.cBoxManhole.Controls.Add(this.cBoxBenchingCondition);
      this.cBoxManhole.Controls.Add(this.tbNodeConditionText);
      this.cBoxManhole.Controls.Add(this.label4);
      this.cBoxManhole.Controls.Add(this.label3);
      this.cBoxManhole.Controls.Add(this.label2);
      this.cBoxManhole.Controls.Add(this.label1);
      this.cBoxManhole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cBoxManhole.Location = new System.Drawing.Point(202, 10);
      this.cBoxManhole.Name = "cBoxManhole";
      this.cBoxManhole.Size = new System.Drawing.Size(250, 125);
      this.cBoxManhole.TabIndex = 77;
      this.cBoxManhole.TabStop = false;
      this.cBoxManhole.Text = "Start Node Condition";
      // 
      // cboxCoverCondition
      // 
      this.cboxCoverCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboxCoverCondition.Enabled = false;
      this.cboxCoverCondition.Items.AddRange(new object[] {
            "Good",
            "Inadequate",
            "Poor",
            "Missing"});
      this.cboxCoverCondition.Location = new System.Drawing.Point(122, 18);
      this.cboxCoverCondition.Name = "cboxCoverCondition";
      this.cboxCoverCondition.Size = new System.Drawing.Size(101, 21);
      this.cboxCoverCondition.TabIndex = 72;
      this.cboxCoverCondition.SelectedIndexChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // cBoxHalfChannelCondition
      // 
      this.cBoxHalfChannelCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cBoxHalfChannelCondition.Enabled = false;
      this.cBoxHalfChannelCondition.Items.AddRange(new object[] {
            "Good",
            "Inadequate",
            "Poor",
            "Missing"});
      this.cBoxHalfChannelCondition.Location = new System.Drawing.Point(122, 73);
      this.cBoxHalfChannelCondition.Name = "cBoxHalfChannelCondition";
      this.cBoxHalfChannelCondition.Size = new System.Drawing.Size(101, 21);
      this.cBoxHalfChannelCondition.TabIndex = 71;
      this.cBoxHalfChannelCondition.SelectedIndexChanged += new System.EventHandler(this.Any_TextChanged);
      this.cBoxHalfChannelCondition.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // cBoxBenchingCondition
      // 
      this.cBoxBenchingCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cBoxBenchingCondition.Enabled = false;
      this.cBoxBenchingCondition.Items.AddRange(new object[] {
            "Good",
            "Inadequate",
            "Poor",
            "Missing"});
      this.cBoxBenchingCondition.Location = new System.Drawing.Point(123, 46);
      this.cBoxBenchingCondition.Name = "cBoxBenchingCondition";
      this.cBoxBenchingCondition.Size = new System.Drawing.Size(101, 21);
      this.cBoxBenchingCondition.TabIndex = 70;
      this.cBoxBenchingCondition.SelectedIndexChanged += new System.EventHandler(this.Any_TextChanged);
      this.cBoxBenchingCondition.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // tbNodeConditionText
      // 
      this.tbNodeConditionText.BackColor = System.Drawing.Color.LightGreen;
      this.tbNodeConditionText.Location = new System.Drawing.Point(55, 98);
      this.tbNodeConditionText.MaxLength = 40;
      this.tbNodeConditionText.Name = "tbNodeConditionText";
      this.tbNodeConditionText.Size = new System.Drawing.Size(174, 20);
      this.tbNodeConditionText.TabIndex = 0;
      this.tbNodeConditionText.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // label4
      // 
      this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label4.Location = new System.Drawing.Point(14, 49);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(113, 23);
      this.label4.TabIndex = 69;
      this.label4.Text = "Benching Condition";
      // 
      // label3
      // 
      this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label3.Location = new System.Drawing.Point(14, 75);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(113, 23);
      this.label3.TabIndex = 68;
      this.label3.Text = "Channel Condition";
      // 
      // label2
      // 
      this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label2.Location = new System.Drawing.Point(15, 22);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(85, 23);
      this.label2.TabIndex = 67;
      this.label2.Text = "Cover Condition";
      // 
      // label1
      // 
      this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label1.Location = new System.Drawing.Point(5, 100);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(68, 23);
      this.label1.TabIndex = 66;
      this.label1.Text = "Comment";
      // 
      // _label51
      // 
      this._label51.AutoSize = true;
      this._label51.Location = new System.Drawing.Point(471, 10);
      this._label51.Name = "_label51";
      this._label51.Size = new System.Drawing.Size(34, 13);
      this._label51.TabIndex = 76;
      this._label51.Text = "Finish";
      // 
      // _label50
      // 
      this._label50.AutoSize = true;
      this._label50.Location = new System.Drawing.Point(81, 10);
      this._label50.Name = "_label50";
      this._label50.Size = new System.Drawing.Size(29, 13);
      this._label50.TabIndex = 75;
      this._label50.Text = "Start";
      // 
      // _cboxStartNode
      // 
      this._cboxStartNode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cboxStartNode.ItemHeight = 13;
      this._cboxStartNode.Location = new System.Drawing.Point(81, 54);
      this._cboxStartNode.Name = "_cboxStartNode";
      this._cboxStartNode.Size = new System.Drawing.Size(104, 21);
      this._cboxStartNode.TabIndex = 2;
      this._cboxStartNode.SelectedIndexChanged += new System.EventHandler(this._cboxStartNode_SelectedIndexChanged);
      // 
      // _txtFinishCoord
      // 
      this._txtFinishCoord.Location = new System.Drawing.Point(472, 107);
      this._txtFinishCoord.MaxLength = 12;
      this._txtFinishCoord.Name = "_txtFinishCoord";
      this._txtFinishCoord.Size = new System.Drawing.Size(104, 20);
      this._txtFinishCoord.TabIndex = 7;
      this._txtFinishCoord.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _txtStartCoord
      // 
      this._txtStartCoord.Location = new System.Drawing.Point(83, 108);
      this._txtStartCoord.MaxLength = 12;
      this._txtStartCoord.Name = "_txtStartCoord";
      this._txtStartCoord.Size = new System.Drawing.Size(102, 20);
      this._txtStartCoord.TabIndex = 6;
      this._txtStartCoord.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label21
      // 
      this._label21.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label21.Location = new System.Drawing.Point(7, 112);
      this._label21.Name = "_label21";
      this._label21.Size = new System.Drawing.Size(68, 20);
      this._label21.TabIndex = 71;
      this._label21.Text = "Co-ordinates";
      // 
      // _txtDepthFinish
      // 
      this._txtDepthFinish.Location = new System.Drawing.Point(472, 80);
      this._txtDepthFinish.MaxLength = 5;
      this._txtDepthFinish.Name = "_txtDepthFinish";
      this._txtDepthFinish.Size = new System.Drawing.Size(104, 20);
      this._txtDepthFinish.TabIndex = 5;
      this._txtDepthFinish.TextChanged += new System.EventHandler(this.Any_TextChanged);
      this._txtDepthFinish.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
      this._txtDepthFinish.Validating += new System.ComponentModel.CancelEventHandler(this.txtDepth_Validating);
      // 
      // _txtDepth
      // 
      this._txtDepth.Location = new System.Drawing.Point(82, 80);
      this._txtDepth.MaxLength = 5;
      this._txtDepth.Name = "_txtDepth";
      this._txtDepth.Size = new System.Drawing.Size(100, 20);
      this._txtDepth.TabIndex = 4;
      this._txtDepth.TextChanged += new System.EventHandler(this.Any_TextChanged);
      this._txtDepth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
      this._txtDepth.Validating += new System.ComponentModel.CancelEventHandler(this.txtDepth_Validating);
      // 
      // _label30
      // 
      this._label30.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label30.Location = new System.Drawing.Point(7, 85);
      this._label30.Name = "_label30";
      this._label30.Size = new System.Drawing.Size(68, 23);
      this._label30.TabIndex = 66;
      this._label30.Text = "Depth (m)";
      // 
      // _cboxEndNode
      // 
      this._cboxEndNode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cboxEndNode.Location = new System.Drawing.Point(473, 54);
      this._cboxEndNode.Name = "_cboxEndNode";
      this._cboxEndNode.Size = new System.Drawing.Size(101, 21);
      this._cboxEndNode.TabIndex = 3;
      // 
      // _label29
      // 
      this._label29.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label29.Location = new System.Drawing.Point(7, 59);
      this._label29.Name = "_label29";
      this._label29.Size = new System.Drawing.Size(68, 23);
      this._label29.TabIndex = 65;
      this._label29.Text = "Type";
      // 
      // _tbEndManhole
      // 
      this._tbEndManhole.Location = new System.Drawing.Point(471, 30);
      this._tbEndManhole.MaxLength = 15;
      this._tbEndManhole.Name = "_tbEndManhole";
      this._tbEndManhole.Size = new System.Drawing.Size(104, 20);
      this._tbEndManhole.TabIndex = 1;
      this._tbEndManhole.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _tbStartManhole
      // 
      this._tbStartManhole.Location = new System.Drawing.Point(80, 30);
      this._tbStartManhole.MaxLength = 15;
      this._tbStartManhole.Name = "_tbStartManhole";
      this._tbStartManhole.Size = new System.Drawing.Size(104, 20);
      this._tbStartManhole.TabIndex = 0;
      this._tbStartManhole.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label3
      // 
      this._label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label3.Location = new System.Drawing.Point(7, 30);
      this._label3.Name = "_label3";
      this._label3.Size = new System.Drawing.Size(68, 23);
      this._label3.TabIndex = 57;
      this._label3.Text = "Reference";
      // 
      // _cBoxLandOwbership
      // 
      this._cBoxLandOwbership.Location = new System.Drawing.Point(193, 102);
      this._cBoxLandOwbership.MaxLength = 2;
      this._cBoxLandOwbership.Name = "_cBoxLandOwbership";
      this._cBoxLandOwbership.Size = new System.Drawing.Size(368, 21);
      this._cBoxLandOwbership.TabIndex = 4;
      this._cBoxLandOwbership.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label22
      // 
      this._label22.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label22.Location = new System.Drawing.Point(45, 102);
      this._label22.Name = "_label22";
      this._label22.Size = new System.Drawing.Size(142, 23);
      this._label22.TabIndex = 54;
      this._label22.Text = "Land Ownership";
      // 
      // _cBoxFlow
      // 
      this._cBoxFlow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cBoxFlow.ItemHeight = 13;
      this._cBoxFlow.Location = new System.Drawing.Point(124, 296);
      this._cBoxFlow.Name = "_cBoxFlow";
      this._cBoxFlow.Size = new System.Drawing.Size(141, 21);
      this._cBoxFlow.TabIndex = 5;
      this._cBoxFlow.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label4
      // 
      this._label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label4.Location = new System.Drawing.Point(69, 299);
      this._label4.Name = "_label4";
      this._label4.Size = new System.Drawing.Size(100, 19);
      this._label4.TabIndex = 74;
      this._label4.Text = "Direction";
      // 
      // _tbLocationPlace
      // 
      this._tbLocationPlace.Location = new System.Drawing.Point(193, 51);
      this._tbLocationPlace.MaxLength = 20;
      this._tbLocationPlace.Name = "_tbLocationPlace";
      this._tbLocationPlace.Size = new System.Drawing.Size(368, 20);
      this._tbLocationPlace.TabIndex = 2;
      this._tbLocationPlace.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label5
      // 
      this._label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label5.Location = new System.Drawing.Point(45, 51);
      this._label5.Name = "_label5";
      this._label5.Size = new System.Drawing.Size(100, 16);
      this._label5.TabIndex = 42;
      this._label5.Text = "Location (Town)";
      // 
      // _cboxLocation
      // 
      this._cboxLocation.Location = new System.Drawing.Point(193, 77);
      this._cboxLocation.MaxLength = 3;
      this._cboxLocation.Name = "_cboxLocation";
      this._cboxLocation.Size = new System.Drawing.Size(368, 21);
      this._cboxLocation.TabIndex = 3;
      this._cboxLocation.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _cboxWeather
      // 
      this._cboxWeather.Location = new System.Drawing.Point(338, 296);
      this._cboxWeather.MaxLength = 1;
      this._cboxWeather.Name = "_cboxWeather";
      this._cboxWeather.Size = new System.Drawing.Size(222, 21);
      this._cboxWeather.TabIndex = 6;
      this._cboxWeather.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _tbLocationRoad
      // 
      this._tbLocationRoad.Location = new System.Drawing.Point(194, 25);
      this._tbLocationRoad.MaxLength = 20;
      this._tbLocationRoad.Name = "_tbLocationRoad";
      this._tbLocationRoad.Size = new System.Drawing.Size(368, 20);
      this._tbLocationRoad.TabIndex = 1;
      this._tbLocationRoad.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label6
      // 
      this._label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label6.Location = new System.Drawing.Point(276, 301);
      this._label6.Name = "_label6";
      this._label6.Size = new System.Drawing.Size(57, 16);
      this._label6.TabIndex = 33;
      this._label6.Text = "Weather";
      // 
      // _label2
      // 
      this._label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label2.Location = new System.Drawing.Point(46, 25);
      this._label2.Name = "_label2";
      this._label2.Size = new System.Drawing.Size(100, 16);
      this._label2.TabIndex = 27;
      this._label2.Text = "Location (Road)";
      // 
      // _label1
      // 
      this._label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label1.Location = new System.Drawing.Point(45, 77);
      this._label1.Name = "_label1";
      this._label1.Size = new System.Drawing.Size(142, 23);
      this._label1.TabIndex = 25;
      this._label1.Text = "Location (Type)";
      // 
      // _tabPage2
      // 
      this._tabPage2.BackColor = System.Drawing.SystemColors.ControlLight;
      this._tabPage2.Controls.Add(this._label26);
      this._tabPage2.Controls.Add(this._cboxPreCleaned);
      this._tabPage2.Controls.Add(this._label23);
      this._tabPage2.Controls.Add(this._tbDetailsYearLaid);
      this._tabPage2.Controls.Add(this._label15);
      this._tabPage2.Controls.Add(this._cBoxLiningMaterial);
      this._tabPage2.Controls.Add(this._label32);
      this._tabPage2.Controls.Add(this._cboxType);
      this._tabPage2.Controls.Add(this._label31);
      this._tabPage2.Controls.Add(this._txtUnitLength);
      this._tabPage2.Controls.Add(this._label33);
      this._tabPage2.Controls.Add(this._cboxDiameter);
      this._tabPage2.Controls.Add(this._cboxUse);
      this._tabPage2.Controls.Add(this._cboxMaterial);
      this._tabPage2.Controls.Add(this._cboxLining);
      this._tabPage2.Controls.Add(this._cboxShape);
      this._tabPage2.Controls.Add(this._tbDetailsLen);
      this._tabPage2.Controls.Add(this._label14);
      this._tabPage2.Controls.Add(this._label13);
      this._tabPage2.Controls.Add(this._label12);
      this._tabPage2.Controls.Add(this._label11);
      this._tabPage2.Controls.Add(this._label9);
      this._tabPage2.Controls.Add(this._label8);
      this._tabPage2.Controls.Add(this._rtJobComment);
      this._tabPage2.Location = new System.Drawing.Point(4, 22);
      this._tabPage2.Name = "_tabPage2";
      this._tabPage2.Size = new System.Drawing.Size(614, 352);
      this._tabPage2.TabIndex = 1;
      this._tabPage2.Text = "Details";
      // 
      // _label26
      // 
      this._label26.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label26.Location = new System.Drawing.Point(8, 295);
      this._label26.Name = "_label26";
      this._label26.Size = new System.Drawing.Size(64, 29);
      this._label26.TabIndex = 70;
      this._label26.Text = "General Remark";
      // 
      // _cboxPreCleaned
      // 
      this._cboxPreCleaned.Location = new System.Drawing.Point(282, 46);
      this._cboxPreCleaned.MaxLength = 1;
      this._cboxPreCleaned.Name = "_cboxPreCleaned";
      this._cboxPreCleaned.Size = new System.Drawing.Size(99, 21);
      this._cboxPreCleaned.TabIndex = 4;
      this._cboxPreCleaned.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label23
      // 
      this._label23.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label23.Location = new System.Drawing.Point(191, 47);
      this._label23.Name = "_label23";
      this._label23.Size = new System.Drawing.Size(72, 23);
      this._label23.TabIndex = 67;
      this._label23.Text = "Pre Cleaned";
      // 
      // _tbDetailsYearLaid
      // 
      this._tbDetailsYearLaid.Location = new System.Drawing.Point(500, 46);
      this._tbDetailsYearLaid.MaxLength = 4;
      this._tbDetailsYearLaid.Name = "_tbDetailsYearLaid";
      this._tbDetailsYearLaid.Size = new System.Drawing.Size(100, 20);
      this._tbDetailsYearLaid.TabIndex = 5;
      this._tbDetailsYearLaid.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label15
      // 
      this._label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label15.Location = new System.Drawing.Point(400, 47);
      this._label15.Name = "_label15";
      this._label15.Size = new System.Drawing.Size(94, 23);
      this._label15.TabIndex = 66;
      this._label15.Text = "Year Constructed";
      // 
      // _cBoxLiningMaterial
      // 
      this._cBoxLiningMaterial.Location = new System.Drawing.Point(196, 251);
      this._cBoxLiningMaterial.MaxLength = 4;
      this._cBoxLiningMaterial.Name = "_cBoxLiningMaterial";
      this._cBoxLiningMaterial.Size = new System.Drawing.Size(282, 21);
      this._cBoxLiningMaterial.TabIndex = 11;
      this._cBoxLiningMaterial.SelectedIndexChanged += new System.EventHandler(this.Any_TextChanged);
      this._cBoxLiningMaterial.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label32
      // 
      this._label32.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label32.Location = new System.Drawing.Point(125, 257);
      this._label32.Name = "_label32";
      this._label32.Size = new System.Drawing.Size(100, 23);
      this._label32.TabIndex = 59;
      this._label32.Text = "Lining Material";
      // 
      // _cboxType
      // 
      this._cboxType.Location = new System.Drawing.Point(194, 123);
      this._cboxType.MaxLength = 1;
      this._cboxType.Name = "_cboxType";
      this._cboxType.Size = new System.Drawing.Size(284, 21);
      this._cboxType.TabIndex = 7;
      this._cboxType.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label31
      // 
      this._label31.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label31.Location = new System.Drawing.Point(125, 132);
      this._label31.Name = "_label31";
      this._label31.Size = new System.Drawing.Size(50, 23);
      this._label31.TabIndex = 57;
      this._label31.Text = "Type";
      // 
      // _txtUnitLength
      // 
      this._txtUnitLength.Location = new System.Drawing.Point(281, 9);
      this._txtUnitLength.MaxLength = 4;
      this._txtUnitLength.Name = "_txtUnitLength";
      this._txtUnitLength.Size = new System.Drawing.Size(100, 20);
      this._txtUnitLength.TabIndex = 1;
      this._txtUnitLength.TextChanged += new System.EventHandler(this.Any_TextChanged);
      this._txtUnitLength.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
      // 
      // _label33
      // 
      this._label33.AutoSize = true;
      this._label33.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label33.Location = new System.Drawing.Point(188, 11);
      this._label33.Name = "_label33";
      this._label33.Size = new System.Drawing.Size(79, 13);
      this._label33.TabIndex = 12;
      this._label33.Text = "Unit Length (m)";
      // 
      // _cboxDiameter
      // 
      this._cboxDiameter.Items.AddRange(new object[] {
            "100",
            "150",
            "200",
            "225",
            "300",
            "450",
            "600",
            "750",
            "900",
            "1000",
            "1200"});
      this._cboxDiameter.Location = new System.Drawing.Point(500, 9);
      this._cboxDiameter.MaxLength = 5;
      this._cboxDiameter.Name = "_cboxDiameter";
      this._cboxDiameter.Size = new System.Drawing.Size(99, 21);
      this._cboxDiameter.TabIndex = 2;
      this._cboxDiameter.Text = "100";
      this._cboxDiameter.TextChanged += new System.EventHandler(this.Any_TextChanged);
      this._cboxDiameter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
      // 
      // _cboxUse
      // 
      this._cboxUse.Location = new System.Drawing.Point(194, 90);
      this._cboxUse.MaxLength = 2;
      this._cboxUse.Name = "_cboxUse";
      this._cboxUse.Size = new System.Drawing.Size(284, 21);
      this._cboxUse.TabIndex = 6;
      this._cboxUse.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _cboxMaterial
      // 
      this._cboxMaterial.Location = new System.Drawing.Point(195, 187);
      this._cboxMaterial.MaxLength = 4;
      this._cboxMaterial.Name = "_cboxMaterial";
      this._cboxMaterial.Size = new System.Drawing.Size(283, 21);
      this._cboxMaterial.TabIndex = 9;
      this._cboxMaterial.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _cboxLining
      // 
      this._cboxLining.Location = new System.Drawing.Point(195, 219);
      this._cboxLining.MaxLength = 3;
      this._cboxLining.Name = "_cboxLining";
      this._cboxLining.Size = new System.Drawing.Size(283, 21);
      this._cboxLining.TabIndex = 10;
      this._cboxLining.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _cboxShape
      // 
      this._cboxShape.Location = new System.Drawing.Point(194, 155);
      this._cboxShape.MaxLength = 4;
      this._cboxShape.Name = "_cboxShape";
      this._cboxShape.Size = new System.Drawing.Size(284, 21);
      this._cboxShape.TabIndex = 8;
      this._cboxShape.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _tbDetailsLen
      // 
      this._tbDetailsLen.Location = new System.Drawing.Point(78, 7);
      this._tbDetailsLen.MaxLength = 5;
      this._tbDetailsLen.Name = "_tbDetailsLen";
      this._tbDetailsLen.Size = new System.Drawing.Size(100, 20);
      this._tbDetailsLen.TabIndex = 0;
      this._tbDetailsLen.TextChanged += new System.EventHandler(this.Any_TextChanged);
      this._tbDetailsLen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
      // 
      // _label14
      // 
      this._label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label14.Location = new System.Drawing.Point(125, 96);
      this._label14.Name = "_label14";
      this._label14.Size = new System.Drawing.Size(50, 23);
      this._label14.TabIndex = 6;
      this._label14.Text = "Use";
      // 
      // _label13
      // 
      this._label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label13.Location = new System.Drawing.Point(125, 194);
      this._label13.Name = "_label13";
      this._label13.Size = new System.Drawing.Size(50, 23);
      this._label13.TabIndex = 5;
      this._label13.Text = "Material";
      // 
      // _label12
      // 
      this._label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label12.Location = new System.Drawing.Point(125, 226);
      this._label12.Name = "_label12";
      this._label12.Size = new System.Drawing.Size(100, 23);
      this._label12.TabIndex = 4;
      this._label12.Text = "Lining Type";
      // 
      // _label11
      // 
      this._label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label11.Location = new System.Drawing.Point(125, 159);
      this._label11.Name = "_label11";
      this._label11.Size = new System.Drawing.Size(46, 23);
      this._label11.TabIndex = 3;
      this._label11.Text = "Shape";
      // 
      // _label9
      // 
      this._label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label9.Location = new System.Drawing.Point(400, 8);
      this._label9.Name = "_label9";
      this._label9.Size = new System.Drawing.Size(95, 23);
      this._label9.TabIndex = 1;
      this._label9.Text = "Diameter (mm)";
      // 
      // _label8
      // 
      this._label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label8.Location = new System.Drawing.Point(6, 8);
      this._label8.Name = "_label8";
      this._label8.Size = new System.Drawing.Size(100, 23);
      this._label8.TabIndex = 0;
      this._label8.Text = "Length (m)";
      // 
      // _rtJobComment
      // 
      this._rtJobComment.AcceptsReturn = false;
      this._rtJobComment.AcceptsTab = false;
      this._rtJobComment.ChangedColour = System.Drawing.Color.Empty;
      this._rtJobComment.Location = new System.Drawing.Point(78, 292);
      this._rtJobComment.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this._rtJobComment.MaxLength = 50;
      this._rtJobComment.Name = "_rtJobComment";
      this._rtJobComment.OriginalText = "";
      this._rtJobComment.Size = new System.Drawing.Size(522, 44);
      this._rtJobComment.SpellCheck = true;
      this._rtJobComment.TabIndex = 12;
      this._rtJobComment.TextCase = System.Windows.Forms.CharacterCasing.Normal;
      this._rtJobComment.TextType = ExtendedTextBox.ExtTextBox.TextTypes.Normal;
      this._rtJobComment.Wrapping = false;
      this._rtJobComment.TextChanged += new System.EventHandler(this.Any_TextChanged);
      this._rtJobComment.Validating += new System.ComponentModel.CancelEventHandler(this.rtJobComment_Validating);
      // 
      // _tabPage3
      // 
      this._tabPage3.BackColor = System.Drawing.SystemColors.ControlLight;
      this._tabPage3.Controls.Add(this._tbJobOperator);
      this._tabPage3.Controls.Add(this._cBoxInspectionMethod);
      this._tabPage3.Controls.Add(this._label35);
      this._tabPage3.Controls.Add(this._cBoxStandard);
      this._tabPage3.Controls.Add(this._label19);
      this._tabPage3.Controls.Add(this._cBoxFlowControl);
      this._tabPage3.Controls.Add(this._label46);
      this._tabPage3.Controls.Add(this._label17);
      this._tabPage3.Controls.Add(this._txtClient);
      this._tabPage3.Controls.Add(this._label20);
      this._tabPage3.Controls.Add(this._txtClientJobRef);
      this._tabPage3.Controls.Add(this._label42);
      this._tabPage3.Controls.Add(this._txtVideoIv);
      this._tabPage3.Controls.Add(this._label39);
      this._tabPage3.Controls.Add(this._label36);
      this._tabPage3.Controls.Add(this._cboxPurpose);
      this._tabPage3.Controls.Add(this._dtStart);
      this._tabPage3.Controls.Add(this._dtDate);
      this._tabPage3.Controls.Add(this._tboxJobRef);
      this._tabPage3.Controls.Add(this._label28);
      this._tabPage3.Controls.Add(this._label24);
      this._tabPage3.Controls.Add(this._label18);
      this._tabPage3.Location = new System.Drawing.Point(4, 22);
      this._tabPage3.Name = "_tabPage3";
      this._tabPage3.Size = new System.Drawing.Size(614, 352);
      this._tabPage3.TabIndex = 2;
      this._tabPage3.Text = "Job";
      // 
      // _cBoxInspectionMethod
      // 
      this._cBoxInspectionMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this._cBoxInspectionMethod.Location = new System.Drawing.Point(80, 259);
      this._cBoxInspectionMethod.MaxLength = 1;
      this._cBoxInspectionMethod.Name = "_cBoxInspectionMethod";
      this._cBoxInspectionMethod.Size = new System.Drawing.Size(226, 21);
      this._cBoxInspectionMethod.TabIndex = 33;
      this._cBoxInspectionMethod.SelectedIndexChanged += new System.EventHandler(this.Any_TextChanged);
      this._cBoxInspectionMethod.TextUpdate += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label35
      // 
      this._label35.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label35.Location = new System.Drawing.Point(11, 252);
      this._label35.Name = "_label35";
      this._label35.Size = new System.Drawing.Size(64, 26);
      this._label35.TabIndex = 34;
      this._label35.Text = "Inspection Method";
      // 
      // _cBoxStandard
      // 
      this._cBoxStandard.Location = new System.Drawing.Point(79, 226);
      this._cBoxStandard.MaxLength = 26;
      this._cBoxStandard.Name = "_cBoxStandard";
      this._cBoxStandard.Size = new System.Drawing.Size(227, 21);
      this._cBoxStandard.TabIndex = 8;
      this._cBoxStandard.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label19
      // 
      this._label19.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label19.Location = new System.Drawing.Point(10, 164);
      this._label19.Name = "_label19";
      this._label19.Size = new System.Drawing.Size(72, 29);
      this._label19.TabIndex = 2;
      this._label19.Text = "Purpose of Inspection";
      // 
      // _cBoxFlowControl
      // 
      this._cBoxFlowControl.Location = new System.Drawing.Point(80, 194);
      this._cBoxFlowControl.MaxLength = 2;
      this._cBoxFlowControl.Name = "_cBoxFlowControl";
      this._cBoxFlowControl.Size = new System.Drawing.Size(522, 21);
      this._cBoxFlowControl.TabIndex = 7;
      this._cBoxFlowControl.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label46
      // 
      this._label46.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label46.Location = new System.Drawing.Point(10, 194);
      this._label46.Name = "_label46";
      this._label46.Size = new System.Drawing.Size(72, 29);
      this._label46.TabIndex = 32;
      this._label46.Text = "Flow Control Measures";
      // 
      // _label17
      // 
      this._label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label17.Location = new System.Drawing.Point(10, 109);
      this._label17.Name = "_label17";
      this._label17.Size = new System.Drawing.Size(65, 32);
      this._label17.TabIndex = 0;
      this._label17.Text = "Name - Surveyor";
      // 
      // _txtClient
      // 
      this._txtClient.Location = new System.Drawing.Point(80, 82);
      this._txtClient.MaxLength = 25;
      this._txtClient.Name = "_txtClient";
      this._txtClient.Size = new System.Drawing.Size(266, 20);
      this._txtClient.TabIndex = 0;
      this._txtClient.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label20
      // 
      this._label20.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label20.Location = new System.Drawing.Point(10, 86);
      this._label20.Name = "_label20";
      this._label20.Size = new System.Drawing.Size(72, 32);
      this._label20.TabIndex = 30;
      this._label20.Text = "Client";
      // 
      // _txtClientJobRef
      // 
      this._txtClientJobRef.Location = new System.Drawing.Point(430, 83);
      this._txtClientJobRef.MaxLength = 10;
      this._txtClientJobRef.Name = "_txtClientJobRef";
      this._txtClientJobRef.Size = new System.Drawing.Size(168, 20);
      this._txtClientJobRef.TabIndex = 1;
      this._txtClientJobRef.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label42
      // 
      this._label42.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label42.Location = new System.Drawing.Point(358, 111);
      this._label42.Name = "_label42";
      this._label42.Size = new System.Drawing.Size(72, 32);
      this._label42.TabIndex = 28;
      this._label42.Text = "Job Ref - Contractor";
      // 
      // _txtVideoIv
      // 
      this._txtVideoIv.Location = new System.Drawing.Point(448, 226);
      this._txtVideoIv.MaxLength = 10;
      this._txtVideoIv.Name = "_txtVideoIv";
      this._txtVideoIv.Size = new System.Drawing.Size(154, 20);
      this._txtVideoIv.TabIndex = 9;
      this._txtVideoIv.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label39
      // 
      this._label39.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label39.Location = new System.Drawing.Point(323, 229);
      this._label39.Name = "_label39";
      this._label39.Size = new System.Drawing.Size(116, 20);
      this._label39.TabIndex = 18;
      this._label39.Text = "Video Image Volume";
      // 
      // _label36
      // 
      this._label36.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label36.Location = new System.Drawing.Point(11, 231);
      this._label36.Name = "_label36";
      this._label36.Size = new System.Drawing.Size(64, 21);
      this._label36.TabIndex = 15;
      this._label36.Text = "Standard";
      // 
      // _cboxPurpose
      // 
      this._cboxPurpose.Location = new System.Drawing.Point(79, 165);
      this._cboxPurpose.MaxLength = 1;
      this._cboxPurpose.Name = "_cboxPurpose";
      this._cboxPurpose.Size = new System.Drawing.Size(522, 21);
      this._cboxPurpose.TabIndex = 6;
      this._cboxPurpose.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _dtStart
      // 
      this._dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Time;
      this._dtStart.Location = new System.Drawing.Point(431, 139);
      this._dtStart.Name = "_dtStart";
      this._dtStart.ShowUpDown = true;
      this._dtStart.Size = new System.Drawing.Size(129, 20);
      this._dtStart.TabIndex = 5;
      this._dtStart.ValueChanged += new System.EventHandler(this.Any_TextChanged);
      this._dtStart.MouseDown += new System.Windows.Forms.MouseEventHandler(this._dtStart_MouseDown);
      // 
      // _dtDate
      // 
      this._dtDate.Location = new System.Drawing.Point(81, 139);
      this._dtDate.Name = "_dtDate";
      this._dtDate.Size = new System.Drawing.Size(148, 20);
      this._dtDate.TabIndex = 4;
      this._dtDate.ValueChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _tboxJobRef
      // 
      this._tboxJobRef.Location = new System.Drawing.Point(430, 112);
      this._tboxJobRef.MaxLength = 10;
      this._tboxJobRef.Name = "_tboxJobRef";
      this._tboxJobRef.Size = new System.Drawing.Size(168, 20);
      this._tboxJobRef.TabIndex = 3;
      this._tboxJobRef.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _tbJobOperator
      // 
      this._tbJobOperator.Location = new System.Drawing.Point(80, 112);
      this._tbJobOperator.MaxLength = 15;
      this._tbJobOperator.Name = "_tbJobOperator";
      this._tbJobOperator.Size = new System.Drawing.Size(266, 20);
      this._tbJobOperator.TabIndex = 2;
      this._tbJobOperator.TextChanged += new System.EventHandler(this.Any_TextChanged);
      // 
      // _label28
      // 
      this._label28.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label28.Location = new System.Drawing.Point(357, 144);
      this._label28.Name = "_label28";
      this._label28.Size = new System.Drawing.Size(64, 23);
      this._label28.TabIndex = 11;
      this._label28.Text = "Start Time";
      // 
      // _label24
      // 
      this._label24.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label24.Location = new System.Drawing.Point(10, 142);
      this._label24.Name = "_label24";
      this._label24.Size = new System.Drawing.Size(32, 23);
      this._label24.TabIndex = 7;
      this._label24.Text = "Date";
      // 
      // _label18
      // 
      this._label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._label18.Location = new System.Drawing.Point(358, 82);
      this._label18.Name = "_label18";
      this._label18.Size = new System.Drawing.Size(63, 29);
      this._label18.TabIndex = 1;
      this._label18.Text = "Job Ref - Client";
      // 
      // _tabOverview
      // 
      this._tabOverview.BackColor = System.Drawing.SystemColors.ControlLight;
      this._tabOverview.Controls.Add(this.cbMisconnection);
      this._tabOverview.Controls.Add(this._lblDRB);
      this._tabOverview.Controls.Add(this._label10);
      this._tabOverview.Controls.Add(this._label7);
      this._tabOverview.Controls.Add(this._txtSummary);
      this._tabOverview.Location = new System.Drawing.Point(4, 22);
      this._tabOverview.Name = "_tabOverview";
      this._tabOverview.Size = new System.Drawing.Size(614, 352);
      this._tabOverview.TabIndex = 3;
      this._tabOverview.Text = "Overview";
      // 
      // cbMisconnection
      // 
      this.cbMisconnection.AutoSize = true;
      this.cbMisconnection.Location = new System.Drawing.Point(27, 27);
      this.cbMisconnection.Name = "cbMisconnection";
      this.cbMisconnection.Size = new System.Drawing.Size(163, 17);
      this.cbMisconnection.TabIndex = 5;
      this.cbMisconnection.Text = "Evidence of a misconnection";
      this.cbMisconnection.UseVisualStyleBackColor = true;
      this.cbMisconnection.CheckedChanged += new System.EventHandler(this.cbMisconnection_CheckedChanged);
      // 
      // _lblDRB
      // 
      this._lblDRB.AutoSize = true;
      this._lblDRB.Location = new System.Drawing.Point(132, 327);
      this._lblDRB.Name = "_lblDRB";
      this._lblDRB.Size = new System.Drawing.Size(0, 13);
      this._lblDRB.TabIndex = 4;
      // 
      // _label10
      // 
      this._label10.AutoSize = true;
      this._label10.Location = new System.Drawing.Point(23, 327);
      this._label10.Name = "_label10";
      this._label10.Size = new System.Drawing.Size(62, 13);
      this._label10.TabIndex = 3;
      this._label10.Text = "DRB Grade";
      // 
      // _label7
      // 
      this._label7.AutoSize = true;
      this._label7.Location = new System.Drawing.Point(23, 67);
      this._label7.Name = "_label7";
      this._label7.Size = new System.Drawing.Size(220, 13);
      this._label7.TabIndex = 0;
      this._label7.Text = "Data to appear in the report overview section";
      // 
      // _txtSummary
      // 
      this._txtSummary.AcceptsReturn = true;
      this._txtSummary.AcceptsTab = true;
      this._txtSummary.ChangedColour = System.Drawing.Color.Empty;
      this._txtSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._txtSummary.Location = new System.Drawing.Point(26, 92);
      this._txtSummary.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this._txtSummary.MaxLength = 800;
      this._txtSummary.Name = "_txtSummary";
      this._txtSummary.OriginalText = "";
      this._txtSummary.Size = new System.Drawing.Size(551, 201);
      this._txtSummary.SpellCheck = true;
      this._txtSummary.TabIndex = 1;
      this._txtSummary.TextCase = System.Windows.Forms.CharacterCasing.Normal;
      this._txtSummary.TextType = ExtendedTextBox.ExtTextBox.TextTypes.Normal;
      this._txtSummary.Wrapping = true;
      this._txtSummary.Validating += new System.ComponentModel.CancelEventHandler(this.txtSummary_Validating);
      // 
      // _cbOk
      // 
      this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._cbOk.Location = new System.Drawing.Point(464, 419);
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
      this._cbCancel.Location = new System.Drawing.Point(552, 419);
      this._cbCancel.Name = "_cbCancel";
      this._cbCancel.Size = new System.Drawing.Size(75, 23);
      this._cbCancel.TabIndex = 1;
      this._cbCancel.Text = "&Cancel";
      // 
      // _lbStartNode
      // 
      this._lbStartNode.ItemHeight = 20;
      this._lbStartNode.Location = new System.Drawing.Point(128, 112);
      this._lbStartNode.Name = "_lbStartNode";
      this._lbStartNode.Size = new System.Drawing.Size(152, 4);
      this._lbStartNode.TabIndex = 20;
      // 
      // _pictureBox1
      // 
      this._pictureBox1.Image = global::Lorvolia.Properties.Resources.lorvolia300;
      this._pictureBox1.Location = new System.Drawing.Point(8, 396);
      this._pictureBox1.Name = "_pictureBox1";
      this._pictureBox1.Size = new System.Drawing.Size(189, 50);
      this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this._pictureBox1.TabIndex = 3;
      this._pictureBox1.TabStop = false;
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // FrmHeaderDetail
      // 
      this.AcceptButton = this._cbOk;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this._cbCancel;
      this.ClientSize = new System.Drawing.Size(634, 451);
      this.Controls.Add(this._pictureBox1);
      this.Controls.Add(this._cbCancel);
      this.Controls.Add(this._cbOk);
      this.Controls.Add(this._tabControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(650, 490);
      this.MinimumSize = new System.Drawing.Size(650, 490);
      this.Name = "FrmHeaderDetail";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Detailed Header Entry";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.frmHeaderDetail_Load);
      this.Shown += new System.EventHandler(this.frmHeaderDetail_Shown);
      this._tabControl1.ResumeLayout(false);
      this._tabPage1.ResumeLayout(false);
      this._tabPage1.PerformLayout();
      this._groupBox1.ResumeLayout(false);
      this._groupBox1.PerformLayout();
      this.cBoxManhole.ResumeLayout(false);
      this.cBoxManhole.PerformLayout();
      this._tabPage2.ResumeLayout(false);
      this._tabPage2.PerformLayout();
      this._tabPage3.ResumeLayout(false);
      this._tabPage3.PerformLayout();
      this._tabOverview.ResumeLayout(false);
      this._tabOverview.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion Windows Form Designer generated code

    /// <summary>
    /// Get header details - either from database (edit) or create new header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void frmHeaderDetail_Load(object sender, System.EventArgs e)
    {
      // A new row is only created here. It joins the table on Save, so Cancel leaves the table
      // without it.
      if (_bNew == false)
      {
        // The key is the index as a string, matching the placeholder lookup in the constructor.
        _dr = _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex.ToString());
      }
      else
      {
        // The detached row still takes writes from the change handlers, so defaults and edits
        // collect in it before Save adds it.
        _dr = _dsMain.Tables["Headers"].NewRow();
        _dr["HeaderIndex"] = _nHeaderIndex;
        _dr["HeaderOrder"] = _nHeaderOrder;
      }

      // New and placeholder headers start from defaults. Populated headers are shown from their
      // stored values in the else branch.
      if ((_bNew == true) || (_isPlaceHolder == true))
      {
        // FindStringExact gives -1 when the code is not in the list, and a SelectedIndex of -1
        // leaves no selection. Setting the start node fires its SelectedIndexChanged handler,
        // which updates the node condition boxes.
        _cboxEndNode.SelectedIndex = _cboxEndNode.FindStringExact("MHF");
        _cboxStartNode.SelectedIndex = _cboxStartNode.FindStringExact("MH");

        // The grade label shows "A", while the row's DrbGrade is set to empty further down.
        _lblDRB.Text = "A";

        // A previous populated header supplies the location, pipe and job fields. Without one,
        // fixed list entries and the project's site and client details are used.
        if (GetPreviousPopulatedHeaderIndex() != -1)
        {
          LoadPreviousDetails(GetPreviousPopulatedHeaderIndex());
        }
        else
        {
          _cboxLining.Text = "";
          _cBoxLiningMaterial.Text = "";
          // These calls match whole item texts, so the defaults depend on the list contents loaded
          // in the constructor; an absent entry leaves the box unselected. Because _bLock is
          // false, each change here also reaches _dr through Any_TextChanged.
          _cboxMaterial.SelectedIndex = _cboxMaterial.FindStringExact("[VC]:Vitrified Clay (i.e. all clayware)");
          _cboxShape.SelectedIndex = _cboxShape.FindStringExact("[C]:Circular");
          _cBoxFlowControl.SelectedIndex = _cBoxFlowControl.FindStringExact("[N]:No flow control");
          _cBoxStandard.SelectedIndex = _cBoxStandard.FindStringExact("[MSCC5]:MSCC5");
          _cboxLocation.SelectedIndex = _cboxLocation.FindStringExact("[GDN]:Gardens (within private property)");
          _cBoxInspectionMethod.SelectedIndex = _cBoxInspectionMethod.FindStringExact("[B]:CCTV");
          // If project specifics fail to load, the road, place, client and operator fields stay
          // blank and no message is shown.
          try
          {
            // The Site and Client tables are read only when GetProjectSpecifics returns true.
            DataSet ds = new DataSet();
            bool bRes = DataManager.GetProjectSpecifics(_prj, ref ds);
            if (bRes == true)
            {
              // Only the first Site and Client rows are used. An empty table throws into the
              // silent catch, and any fields set before the throw keep their text.
              _tbLocationRoad.Text = ds.Tables["Site"].Rows[0]["Location"].ToString();
              _tbLocationPlace.Text = ds.Tables["Site"].Rows[0]["City"].ToString();
              _txtClient.Text = ds.Tables["Client"].Rows[0]["Name"].ToString();
              // The operator defaults to the contractor's Surveyor value fetched in the
              // constructor.
              _tbJobOperator.Text = _contractor.Surveyor;
            }
          }
          catch
          {
          }
        }

        // Writes the defaults into the row directly, because setting a control to the text it
        // already shows raises no change event.
        _dr["Location"] = _cboxLocation.Text;
        _dr["Weather"] = _cboxWeather.Text;
        _dr["Shape"] = _cboxShape.Text;
        _dr["Diameter"] = _cboxDiameter.Text;
        _dr["Material"] = _cboxMaterial.Text;
        _dr["Use"] = _cboxUse.Text;
        _dr["Purpose"] = _cboxPurpose.Text;

        _dr["Material"] = _cboxMaterial.Text;
        _dr["Use"] = _cboxUse.Text;
        _dr["Purpose"] = _cboxPurpose.Text;
        _dr["Cleansed"] = _cboxPreCleaned.Text;
        _dr["DrainType"] = _cboxType.Text;
        _dr["Lining"] = _cBoxLiningMaterial.Text;
        _dr["LiningType"] = _cboxLining.Text;
        _dr["FlowControl"] = _cBoxFlowControl.Text;
        _dr["LandOwnership"] = _cBoxLandOwbership.Text;
        _dr["Standard"] = _cBoxStandard.Text;
        _dr["InspectionMethod"] = _cBoxInspectionMethod.Text;
        _dr["VideoImageVolume"] = _txtVideoIv.Text;
        try
        {
          // An empty or non-numeric unit length makes ToDecimal throw, and the catch leaves
          // PipeUnitLength as it was.
          _dr["PipeUnitLength"] = System.Convert.ToDecimal(_txtUnitLength.Text);
        }
        catch
        {
        }

        _dr["DrbGrade"] = "";

        // Called directly because the SelectedIndex assignment above raises no event when the
        // index does not change. Without this call the condition boxes would keep their designer
        // state.
        SetNodeConditionOptions();
      }
      else
      {
        // Filling the controls under _bLock keeps them from writing back into _dr.
        _bLock = true;

        _cboxLocation.Text = _dr["Location"].ToString();
        _tbLocationPlace.Text = _dr["Place"].ToString();
        _tbLocationRoad.Text = _dr["Road"].ToString();
        _tbStartManhole.Text = _dr["StartRef"].ToString();
        _tbEndManhole.Text = _dr["EndRef"].ToString();
        _cBoxFlow.Text = _dr["Flow"].ToString();
        _cboxWeather.Text = _dr["Weather"].ToString();

        _cboxShape.Text = _dr["Shape"].ToString();
        _cboxDiameter.Text = _dr["Diameter"].ToString();
        _tbDetailsYearLaid.Text = _dr["YearLaid"].ToString();
        // Length is shown as stored, without the two-decimal formatting used for the depths.
        _tbDetailsLen.Text = _dr["Length"].ToString();
        _cboxMaterial.Text = _dr["Material"].ToString();
        _cboxUse.Text = _dr["Use"].ToString();

        _tbJobOperator.Text = _dr["Operator"].ToString();
        _tboxJobRef.Text = _dr["JobNumber"].ToString();
        // Date must be set on an edited header; a DBNull would fail this cast.
        _dtDate.Value = (System.DateTime)_dr["Date"];

        if (_dr["StartTime"] == System.DBNull.Value)
        {
          // A blank custom format shows an empty picker when there is no start time. The picker
          // still holds a value, and Save writes it as StartTime.
          _dtStart.CustomFormat = " ";
          _dtStart.Format = DateTimePickerFormat.Custom;
        }
        else
        {
          _dtStart.Value = (System.DateTime)_dr["StartTime"];
        }

        _cboxPurpose.Text = _dr["Purpose"].ToString();
        _rtJobComment.Text = _dr["Comment"].ToString();
        _txtUnitLength.Text = _dr["PipeUnitLength"].ToString();
        _cBoxStandard.Text = _dr["Standard"].ToString();
        _txtVideoIv.Text = _dr["VideoImageVolume"].ToString();
        _txtClient.Text = _dr["Client"].ToString();
        _txtClientJobRef.Text = _dr["ClientJobRef"].ToString();
        _cboxPreCleaned.Text = _dr["Cleansed"].ToString();
        _cboxType.Text = _dr["DrainType"].ToString();
        _cBoxLiningMaterial.Text = _dr["Lining"].ToString();
        _cboxLining.Text = _dr["LiningType"].ToString();
        _cBoxFlowControl.Text = _dr["FlowControl"].ToString();
        _txtStartCoord.Text = _dr["StartNodeCoord"].ToString();
        _txtFinishCoord.Text = _dr["FinishNodeCoord"].ToString();
        _cBoxLandOwbership.Text = _dr["LandOwnership"].ToString();
        // Any Present text containing "Misconnection" ticks the box.
        if (_dr["Present"].ToString().Contains("Misconnection"))
        {
          cbMisconnection.Checked = true;
        }
        else
        {
          cbMisconnection.Checked = false;
        }

        // The node combos use DropDownList style, so setting Text selects the matching item. The
        // start node's change event then updates the condition boxes.
        _cboxEndNode.Text = _dr["EndNodeType"].ToString();
        _cboxStartNode.Text = _dr["StartNodeType"].ToString();

        // An empty DRB grade is shown as "A".
        _lblDRB.Text = _dr["DRBGrade"].ToString();
        if (_lblDRB.Text == "")
        {
          _lblDRB.Text = "A";
        }

        _txtSummary.Text = _dr["Overview"].ToString();

        // Same hundredths conversion as in LoadPreviousDetails; for example, a stored 75 shows as
        // "00.75".
        _txtDepth.Text = _dr["Depth"].ToString();
        if (_txtDepth.Text != "")
        {
          _txtDepth.Text = $"{(System.Convert.ToDouble(System.Convert.ToInt32(_txtDepth.Text)) / 100):00.00}";
        }

        if (_txtDepth.Text == "0")
        {
          _txtDepth.Text = "";
        }

        _txtDepthFinish.Text = _dr["DepthAtFinish"].ToString();
        if (_txtDepthFinish.Text != "")
        {
          _txtDepthFinish.Text = $"{(System.Convert.ToDouble(System.Convert.ToInt32(_txtDepthFinish.Text)) / 100):00.00}";
        }

        if (_txtDepthFinish.Text == "0")
        {
          _txtDepthFinish.Text = "";
        }

        // Node types are fixed once a header is populated, since its start and end observations
        // carry these codes.
        _cboxStartNode.Enabled = false;
        _cboxEndNode.Enabled = false;
        // Runs even though the start node is now fixed, so the condition boxes match the stored
        // node type.
        SetNodeConditionOptions();
        // Runs after the options are set, so it restores selections into the correct enabled
        // state. _bLock keeps the selections from being rewritten to _dr.
        LoadNodeConditionValues();

        _bLock = false;
      }

      Enable(); // Set menu options enabled/disabled state.
      // Puts the focus in the start reference box, which Save requires.
      _tbStartManhole.Select();
    }

    /// <summary>
    /// Numbers only in the edit control
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void textBoxInt_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Only digits and control keys such as Backspace get through. Only typed characters are
      // checked; pasted text raises no KeyPress. The diameter box uses this handler.
      if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
      {
        e.Handled = true;
      }
    }

    /// <summary>
    /// Validate a 5 character decimal edit control text entry
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void textBoxDecimal_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Digits and control keys pass unless two decimals already follow the point, and a single
      // '.' is accepted once.
      if (char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
      {
        // When part of the text is selected and the entry already ends two places after the point,
        // the box is emptied before the key lands, so the key starts a fresh entry. Without a
        // point IndexOf is -1, so a two-character whole number matches too.
        if (((TextBox)sender).SelectionLength > 0 &&
            ((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(".") + 3)
        {
          ((TextBox)sender).Clear();
        }

        // With no '.', IndexOf returns -1, so this test also needs a point to be present.
        // Otherwise a two-character whole number would be blocked.
        if (((TextBox)sender).Text.IndexOf(".") != -1 &&
            char.IsDigit(e.KeyChar) &&
            ((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(".") + 3)
        {
          // For "1.25" the point is at index 1 and the length is 4, so a third decimal is dropped.
          // This happens wherever the caret sits, including before the point.
          e.Handled = true;
        }
      }
      else if (e.KeyChar != '.' || ((TextBox)sender).Text.IndexOf(".") != -1)
      {
        // Letters and other symbols are dropped, and so is a second '.'.
        e.Handled = true;
      }
    }

    /// <summary>
    /// Save the header details and exit
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cbOk_Click(object sender, System.EventArgs e)
    {
      // Both references are required. Without them nothing is written, and the user is sent back
      // to the Location tab.
      if (_tbStartManhole.Text.Length > 0 && _tbEndManhole.Text.Length > 0)
      {
        try
        {
          // For new and placeholder headers every field is written here from the controls,
          // replacing whatever the handlers already put into _dr.
          if ((_bNew == true) || (_isPlaceHolder == true))
          {
            _dr["Location"] = _cboxLocation.Text;
            _dr["Place"] = _tbLocationPlace.Text;
            _dr["Road"] = _tbLocationRoad.Text;
            _dr["StartRef"] = _tbStartManhole.Text;
            _dr["EndRef"] = _tbEndManhole.Text;
            _dr["StartNodeType"] = _cboxStartNode.Text;
            _dr["EndNodeType"] = _cboxEndNode.Text;
            _dr["Flow"] = _cBoxFlow.Text;

            // The node condition boxes map to ClientDefined1 to 4. Disabled boxes still contribute
            // their current text.
            _dr["ClientDefined1"] = cBoxBenchingCondition.Text;
            _dr["ClientDefined2"] = cBoxHalfChannelCondition.Text;
            _dr["ClientDefined3"] = cboxCoverCondition.Text;
            _dr["ClientDefined4"] = tbNodeConditionText.Text;

            _dr["Weather"] = _cboxWeather.Text;
            if (_tbDetailsLen.Text.Length > 0)
            {
              _dr["Length"] = System.Convert.ToDouble(_tbDetailsLen.Text);
            }
            else
            {
              _dr["Length"] = 0;
            }

            // Reads the stored value back, so a parsed length and a stored 0 go through the same
            // comparison.
            double dLen = 0;
            try
            {
              dLen = System.Convert.ToDouble(_dr["Length"]);
            }
            catch
            {
            }

            // The length may not be below the furthest observation. An entry of 12.5 with an
            // observation at 15.2 is saved as 15.2. An empty entry is stored as 0 and is raised
            // the same way.
            if (dLen < _dMinLen)
            {
              MessageBox.Show("Observations exist at positions beyond the pipe length you have specified.\nLength has been set to the position of the last observation.\nTo reduce the length you must first remove/relocate any observations that exceed the suggested length on the pipeline.");
              _dr["Length"] = _dMinLen;
            }

            _dr["Shape"] = _cboxShape.Text;
            // Save stores the diameter as a double, while Any_TextChanged stores it with ToInt32.
            if (_cboxDiameter.Text.Length > 0)
            {
              _dr["Diameter"] = System.Convert.ToDouble(_cboxDiameter.Text);
            }
            else
            {
              _dr["Diameter"] = 0;
            }

            if (_txtDepth.Text.Length > 0)
            {
              // Depth is kept in hundredths of a metre: "1.25" is stored as 125. Parsing follows
              // the current culture's decimal separator.
              _dr["Depth"] = System.Convert.ToDouble(_txtDepth.Text) * 100;
            }
            else
            {
              _dr["Depth"] = 0;
            }

            if (_txtDepthFinish.Text.Length > 0)
            {
              // For example, "02.50" is stored as 250.
              _dr["DepthAtFinish"] = System.Convert.ToDouble(_txtDepthFinish.Text) * 100;
            }
            else
            {
              _dr["DepthAtFinish"] = 0;
            }

            // Year laid is stored as typed, with no numeric check.
            _dr["YearLaid"] = _tbDetailsYearLaid.Text;
            _dr["Material"] = _cboxMaterial.Text;
            _dr["Use"] = _cboxUse.Text;
            _dr["Operator"] = _tbJobOperator.Text;
            _dr["JobNumber"] = _tboxJobRef.Text;
            // Date takes the picker's DateTime Value here, not the display text that the change
            // handler stores.
            _dr["Date"] = _dtDate.Value;
            _dr["StartTime"] = _dtStart.Value;
            _dr["Purpose"] = _cboxPurpose.Text;
            _dr["Comment"] = _rtJobComment.Text;

            if (_isPlaceHolder == true)
            {
              // A placeholder's video file is renamed to "StartRef - EndRef HHmmss". An empty
              // result keeps the previous file name in the row.
              string strRenamed = System.IO.Path.GetFileName(LorvoliaUtils.FileUtils.RenameFile(System.IO.Path.Combine(_prj.StrLocation, _dr["Video"].ToString()), _prj.StrLocation, _dr["StartRef"]?.ToString() + " - " + _dr["EndRef"] + " " + System.DateTime.Now.ToString("HHmmss")));
              // RenameFile receives the current full path, the project folder and the new name.
              // Only the file-name part of its result is kept.
              if (strRenamed != "")
              {
                _dr["Video"] = strRenamed;
              }
            }
            else
            {
              // A new header never has a video, and its video start and end are reset to 0 below.
              _dr["Video"] = "";
            }

            // Video start and end are reset to 0 for placeholders as well as for new headers.
            _dr["VideoStart"] = 0;
            _dr["VideoEnd"] = 0;
            _dr["Client"] = _txtClient.Text;
            _dr["ClientJobRef"] = _txtClientJobRef.Text;
            _dr["Cleansed"] = _cboxPreCleaned.Text;
            _dr["DrainType"] = _cboxType.Text;
            _dr["Lining"] = _cBoxLiningMaterial.Text;
            _dr["LiningType"] = _cboxLining.Text;
            _dr["FlowControl"] = _cBoxFlowControl.Text;
            _dr["StartNodeCoord"] = _txtStartCoord.Text;
            _dr["FinishNodeCoord"] = _txtFinishCoord.Text;
            _dr["LandOwnership"] = _cBoxLandOwbership.Text;
            _dr["Overview"] = _txtSummary.Text;
            _dr["DrbGrade"] = "";
            // The checkbox maps to exactly "Misconnection" or to an empty string, and replaces any
            // other Present text.
            if (cbMisconnection.Checked)
            {
              _dr["Present"] = "Misconnection";
            }
            else
            {
              _dr["Present"] = "";
            }

            // A new row is added here. A duplicate HeaderIndex key makes Rows.Add throw, which the
            // outer catch reports.
            if (_bNew == true)
            {
              _dsMain.Tables["Headers"].Rows.Add(_dr);
            }
            else
            {
              // LoadDataRow with acceptChanges false updates the row whose primary key matches.
              // Here that row is _dr itself, so its values are written back and it stays marked as
              // modified.
              _dsMain.Tables["Headers"].LoadDataRow(_dr.ItemArray, false);
            }
          }
          else
          {
            // For an already populated header, only Flow and the length clamp are written here.
            // The other fields have already reached _dr through the change handlers.
            double dLen = 0;
            try
            {
              dLen = System.Convert.ToDouble(_dr["Length"]);
            }
            catch
            {
            }

            _dr["Flow"] = _cBoxFlow.Text;

            if (dLen < _dMinLen)
            {
              MessageBox.Show("Observations exist at positions beyond the pipe length you have specified.\nLength has been set to the position of the last observation.\nTo reduce the length you must first remove/relocate any observations that exceed the suggested length on the pipeline.");
              _dr["Length"] = _dMinLen;
            }

            // As for placeholders, this writes _dr's values onto its own table row.
            _dsMain.Tables["Headers"].LoadDataRow(_dr.ItemArray, false);

            if (_isPlaceHolder == false)
            {
              // UpdateObservationRef is called for both node codes here. New and placeholder
              // headers make the same calls inside AddStartEndObservations.
              DataManager.UpdateObservationRef(_cboxStartNode.Text, true);
              DataManager.UpdateObservationRef(_cboxEndNode.Text, true);
            }
          }

          // Only new and placeholder headers get opening, closing and water-level observations. A
          // populated header already has them, and adding them again would repeat those rows.
          if ((_bNew == true) || (_isPlaceHolder == true))
          {
            // Runs after the header row is stored, and uses _dr["Length"] after any raise to
            // _dMinLen.
            AddStartEndObservations();
          }

          // The form is hidden, not disposed, so the caller can still read it after the OK result.
          DialogResult = DialogResult.OK;
          this.Hide();
        }
        catch (System.Exception er)
        {
          // Any failure keeps the dialog open. Fields assigned to _dr before the failure keep
          // their new values.
          MessageBox.Show("The following error was reported : " + er.Message);
        }
      }
      else
      {
        MessageBox.Show("Please Complete Start and Stop References");
        // Switches to the Location tab, which holds both reference boxes.
        _tabControl1.SelectedIndex = 0;

        // Focus goes to the start box when it is empty, otherwise to the end box.
        if (_tbStartManhole.Text.Length < 1)
        {
          _tbStartManhole.Focus();
        }
        else
        {
          _tbEndManhole.Focus();
        }
      }
    }

    /// <summary>
    /// Builds three detached rows and loads only their values. The start row takes ObservationIndex
    /// 0, the water level 1 and the end row 9999. The end position is the header length as saved,
    /// so it is already raised to _dMinLen when needed.
    /// </summary>
    private void AddStartEndObservations()
    {
      // UpdateObservationRef is called for each code before its observation row is built; "WL"
      // gets the same call below.
      DataManager.UpdateObservationRef(_cboxStartNode.Text, true);
      DataManager.UpdateObservationRef(_cboxEndNode.Text, true);

      DataRow startDr = _dsMain.Tables["Observations"].NewRow();
      DataRow endDr = _dsMain.Tables["Observations"].NewRow();

      // The start row sits at position 0 and carries the start reference as its comment;
      // "Posistion" is the column name as the table spells it.
      startDr["ObservationIndex"] = 0;
      startDr["HeaderIndex"] = _nHeaderIndex;
      startDr["Code"] = _cboxStartNode.Text;
      startDr["Posistion"] = 0;
      startDr["Specifics"] = "Beginning of Survey";
      startDr["Comments"] = _tbStartManhole.Text;

      endDr["ObservationIndex"] = 9999;
      endDr["HeaderIndex"] = _nHeaderIndex;
      endDr["Code"] = _cboxEndNode.Text;
      endDr["Posistion"] = _dr["Length"];
      endDr["Specifics"] = "Pending";
      endDr["Comments"] = _tbEndManhole.Text;

      DataManager.UpdateObservationRef("WL", true);

      DataRow WLDr = _dsMain.Tables["Observations"].NewRow();
      WLDr["ObservationIndex"] = 1;
      WLDr["HeaderIndex"] = _nHeaderIndex;
      WLDr["Code"] = "WL";
      WLDr["Posistion"] = 0;
      WLDr["Specifics"] = "Start Water Level";
      WLDr["Percentage"] = 0;
      // The water-level row starts at 0 percent with video reference "0:00:00". The start and end
      // rows leave Percentage and VideoRef at the values NewRow gave them.
      WLDr["VideoRef"] = "0:00:00";
      WLDr["Comments"] = "";

      // LoadDataRow updates an existing row with the same primary key instead of adding one, so
      // these indexes must stay distinct for each header.
      _dsMain.Tables["Observations"].LoadDataRow(startDr.ItemArray, false);
      // The rows are loaded as start, end, then water level, and each call adds a row when no row
      // with the same key exists yet.
      _dsMain.Tables["Observations"].LoadDataRow(endDr.ItemArray, false);
      _dsMain.Tables["Observations"].LoadDataRow(WLDr.ItemArray, false);
      return;
    }

    /// <summary>
    /// Text has changed - validate content and update list
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Any_TextChanged(object sender, System.EventArgs e)
    {
      // Dispatches on the sender's exact runtime type, so an ExtTextBox goes to its own branch
      // below even if it derives from TextBox.
      if (sender.GetType() == typeof(TextBox))
      {
        if (_bLock == false)
        {
          if ((TextBox)sender == _tbDetailsLen)
          {
            try
            {
              // Text that will not convert, including an empty box or a lone ".", stores 0 until a
              // complete number is typed.
              _dr["Length"] = System.Convert.ToDecimal(_tbDetailsLen.Text);
            }
            catch
            {
              _dr["Length"] = 0;
            }
          }

          if ((TextBox)sender == _txtDepth)
          {
            try
            {
              // For example, "1.25" becomes 125, the same hundredths scale that Save uses.
              _dr["Depth"] = System.Convert.ToDouble(_txtDepth.Text) * 100;
            }
            catch
            {
              _dr["Depth"] = 0;
            }
          }

          if ((TextBox)sender == _txtDepthFinish)
          {
            try
            {
              _dr["DepthAtFinish"] = System.Convert.ToDouble(_txtDepthFinish.Text) * 100;
            }
            catch
            {
              _dr["DepthAtFinish"] = 0;
            }
          }

          if ((TextBox)sender == _txtUnitLength)
          {
            try
            {
              // Unit length follows the same pattern: unparseable text stores 0.
              _dr["PipeUnitLength"] = System.Convert.ToDecimal(_txtUnitLength.Text);
            }
            catch
            {
              _dr["PipeUnitLength"] = 0;
            }
          }

          if ((TextBox)sender == _tbDetailsYearLaid)
          {
            _dr["YearLaid"] = _tbDetailsYearLaid.Text;
          }

          if ((TextBox)sender == _tbEndManhole)
          {
            _dr["EndRef"] = _tbEndManhole.Text;
          }

          if ((TextBox)sender == _tboxJobRef)
          {
            _dr["JobNumber"] = _tboxJobRef.Text;
          }

          if ((TextBox)sender == _tbJobOperator)
          {
            _dr["Operator"] = _tbJobOperator.Text;
          }

          if ((TextBox)sender == _tbLocationPlace)
          {
            _dr["Place"] = _tbLocationPlace.Text;
          }

          if ((TextBox)sender == _tbLocationRoad)
          {
            _dr["Road"] = _tbLocationRoad.Text;
          }

          if ((TextBox)sender == _tbStartManhole)
          {
            // For a placeholder this fills StartRef in the attached row straight away, before Save
            // runs.
            _dr["StartRef"] = _tbStartManhole.Text;
          }

          if ((TextBox)sender == _txtVideoIv)
          {
            _dr["VideoImageVolume"] = _txtVideoIv.Text;
          }

          if ((TextBox)sender == _txtClient)
          {
            _dr["Client"] = _txtClient.Text;
          }

          if ((TextBox)sender == _txtClientJobRef)
          {
            _dr["ClientJobRef"] = _txtClientJobRef.Text;
          }

          if ((TextBox)sender == _txtStartCoord)
          {
            _dr["StartNodeCoord"] = _txtStartCoord.Text;
          }

          if ((TextBox)sender == _txtFinishCoord)
          {
            _dr["FinishNodeCoord"] = _txtFinishCoord.Text;
          }

          if ((TextBox)sender == tbNodeConditionText)
          {
            _dr["ClientDefined4"] = tbNodeConditionText.Text;
            if (tbNodeConditionText.Text == "")
            {
              // An empty message clears the error icon, so the icon shows only while the comment
              // is empty.
              errorProvider1.SetError(tbNodeConditionText, "Please enter a comment about the start node");
            }
            else
            {
              errorProvider1.SetError(tbNodeConditionText, "");
            }
          }
        }
      }
      else if (sender.GetType() == typeof(ExtendedTextBox.ExtTextBox))
      {
        // Only _txtSummary is mapped in this branch. The job comment and the overview also reach
        // _dr through their Validating handlers.
        if (_bLock == false)
        {
          if ((ExtendedTextBox.ExtTextBox)sender == _txtSummary)
          {
            _dr["Summary"] = _txtSummary.Text;
          }
        }
      }
      else if (sender.GetType() == typeof(ComboBox))
      {
        // Only this branch checks _dr for null. The combo lists are filled in the constructor,
        // before Load assigns _dr, so their change events can arrive with _dr still null.
        if ((_bLock == false) && (_dr != null))
        {
          if ((ComboBox)sender == _cboxLining)
          {
            _dr["LiningType"] = _cboxLining.Text;
          }

          if ((ComboBox)sender == _cboxLocation)
          {
            _dr["Location"] = _cboxLocation.Text;
          }

          if ((ComboBox)sender == _cboxMaterial)
          {
            _dr["Material"] = _cboxMaterial.Text;
          }

          if ((ComboBox)sender == _cboxPurpose)
          {
            _dr["Purpose"] = _cboxPurpose.Text;
          }

          if ((ComboBox)sender == _cboxShape)
          {
            _dr["Shape"] = _cboxShape.Text;
          }

          if ((ComboBox)sender == _cboxStartNode)
          {
            _dr["StartNodeType"] = _cboxStartNode.Text;
          }

          if ((ComboBox)sender == _cboxUse)
          {
            _dr["Use"] = _cboxUse.Text;
          }

          if ((ComboBox)sender == _cboxWeather)
          {
            _dr["Weather"] = _cboxWeather.Text;
          }

          if ((ComboBox)sender == _cboxEndNode)
          {
            _dr["EndNodeType"] = _cboxEndNode.Text;
          }

          if ((ComboBox)sender == _cboxDiameter)
          {
            // Non-numeric diameter text leaves the previous diameter in the row.
            try
            {
              // "225" is stored as 225. A decimal such as "22.5" makes ToInt32 throw, and the row
              // keeps its previous value.
              _dr["Diameter"] = System.Convert.ToInt32(_cboxDiameter.Text);
            }
            catch
            {
            }
          }

          if ((ComboBox)sender == _cboxPreCleaned)
          {
            _dr["Cleansed"] = _cboxPreCleaned.Text;
          }

          if ((ComboBox)sender == _cboxType)
          {
            _dr["DrainType"] = _cboxType.Text;
          }

          if ((ComboBox)sender == _cBoxLiningMaterial)
          {
            _dr["Lining"] = _cBoxLiningMaterial.Text;
          }

          if ((ComboBox)sender == _cBoxFlowControl)
          {
            _dr["FlowControl"] = _cBoxFlowControl.Text;
          }

          if ((ComboBox)sender == _cBoxFlow)
          {
            _dr["Flow"] = _cBoxFlow.Text;
          }

          if ((ComboBox)sender == _cBoxLandOwbership)
          {
            _dr["LandOwnership"] = _cBoxLandOwbership.Text;
          }

          if ((ComboBox)sender == _cBoxStandard)
          {
            _dr["Standard"] = _cBoxStandard.Text;
          }

          // The condition boxes map to ClientDefined1 to 3, the same columns that Save writes.
          if ((ComboBox)sender == cBoxBenchingCondition)
          {
            _dr["ClientDefined1"] = cBoxBenchingCondition.Text;
          }

          if ((ComboBox)sender == cBoxHalfChannelCondition)
          {
            _dr["ClientDefined2"] = cBoxHalfChannelCondition.Text;
          }

          if ((ComboBox)sender == cboxCoverCondition)
          {
            _dr["ClientDefined3"] = cboxCoverCondition.Text;
          }

          if ((ComboBox)sender == _cBoxInspectionMethod)
          {
            _dr["InspectionMethod"] = _cBoxInspectionMethod.Text;
          }
        }
      }
      else if (sender.GetType() == typeof(DateTimePicker))
      {
        if (_bLock == false)
        {
          if ((DateTimePicker)sender == _dtDate)
          {
            // Stores the picker's display text rather than its DateTime Value. Save rewrites Date
            // from Value only for new and placeholder headers.
            _dr["Date"] = _dtDate.Text;
          }

          if ((DateTimePicker)sender == _dtStart)
          {
            // The start time works the same way, so a populated header keeps the display text
            // written here.
            _dr["StartTime"] = _dtStart.Text;
          }
        }
      }
    }

    /// <summary>
    /// Update form when tab control changes - the details are cleared in some tabs and need to be reloaded when the tab changes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Runs on every tab switch without _bLock. Each assignment that changes a box's text also
      // fires Any_TextChanged, which writes the same value back into _dr. Load sets _dr before the
      // tabs can be switched.
      _cboxLocation.Text = _dr["Location"].ToString();
      _cboxWeather.Text = _dr["Weather"].ToString();
      _cboxShape.Text = _dr["Shape"].ToString();
      _cboxDiameter.Text = _dr["Diameter"].ToString();
      _cboxMaterial.Text = _dr["Material"].ToString();
      _cboxUse.Text = _dr["Use"].ToString();
      _cboxPurpose.Text = _dr["Purpose"].ToString();
      _cboxPreCleaned.Text = _dr["Cleansed"].ToString();
      _cboxType.Text = _dr["DrainType"].ToString();
      _cBoxLiningMaterial.Text = _dr["Lining"].ToString();
      _cboxLining.Text = _dr["LiningType"].ToString();
      _cBoxFlowControl.Text = _dr["FlowControl"].ToString();
      _cBoxLandOwbership.Text = _dr["LandOwnership"].ToString();
      _cBoxStandard.Text = _dr["Standard"].ToString();
      _cBoxInspectionMethod.Text = _dr["InspectionMethod"].ToString();
    }

    /// <summary>
    /// Runs after CenterParent positioning, so the start offsets shift the dialog from its centred
    /// spot rather than giving screen coordinates.
    /// </summary>
    private void frmHeaderDetail_Shown(object sender, EventArgs e)
    {
      // Example: a dialog centred at Top 200 with _nTop 40 ends at Top 240.
      this.Top = this.Top + _nTop;
      this.Left = this.Left + _nLeft;
    }

    private void textBox2_TextChanged(object sender, EventArgs e)
    {
    }

    private void rtJobComment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // The comment is taken when the box loses focus. For new and placeholder headers, Save
      // writes it again from the box.
      if (_bLock == false)
      {
        _dr["Comment"] = _rtJobComment.Text;
      }
    }

    /// <summary>
    /// The overview is captured only when the box loses focus. Clicking Save validates the focused
    /// box before Click runs.
    /// </summary>
    private void txtSummary_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (_bLock == false)
      {
        _dr["Overview"] = _txtSummary.Text;
      }
    }

    /// <summary>
    /// Reformats to at least two whole digits and two decimals: "1.5" becomes "01.50".
    /// </summary>
    private void txtDepth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      string s = ((TextBox)sender).Text;
      // Text that does not parse as a double is left as typed. Reformatting changes Text, so
      // Any_TextChanged stores the depth again: "01.50" becomes 150.
      if (s != "" && double.TryParse(s, out double d))
      {
        ((TextBox)sender).Text = $"{d:00.00}";
      }
    }

    private void cbMisconnection_CheckedChanged(object sender, EventArgs e)
    {
      // Load sets the box while _bLock is true, so showing a stored value does not rewrite
      // Present.
      if (_bLock == true)
      {
        return;
      }

      // Ticking writes exactly "Misconnection", which matches the Contains test that Load uses.
      if (cbMisconnection.Checked)
      {
        _dr["Present"] = "Misconnection";
      }
      else
      {
        _dr["Present"] = "";
      }
    }

    /// <summary>
    /// When we click on the control force the format back to time o
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _dtStart_MouseDown(object sender, MouseEventArgs e)
    {
      // Restores the time format, so a picker blanked for a missing start time shows its value
      // again once clicked.
      _dtStart.Format = DateTimePickerFormat.Time;
    }

    private void _cboxStartNode_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Updates the condition boxes whenever the start node selection changes, including the
      // selections made in Load.
      SetNodeConditionOptions();
    }

    /// <summary>
    /// All three boxes are disabled first, then enabled when the start node code matches a list
    /// exactly. Cover condition applies to a wider set of node types than benching and channel. A
    /// disabled box keeps its selection, and Save still writes it.
    /// </summary>
    private void SetNodeConditionOptions()
    {
      // Codes are compared with the exact combo text, so case and any extra characters matter.
      string text = _cboxStartNode.Text;
      List<string> benchingEnabledNodes = new List<string>() { "MH", "IC", "SK" };
      List<string> halfChannelEnabledNodes = new List<string>() { "MH", "IC", "SK" };
      // For example, "BN" enables only the cover box, "MH" enables all three, and a code found in
      // no list leaves all three disabled.
      List<string> coverEnabledNodes = new List<string>(){"MH","BN","CP","IC","OC","OS","RE","SK" };

      cBoxBenchingCondition.Enabled = false;
      cboxCoverCondition.Enabled = false;
      cBoxHalfChannelCondition.Enabled = false;

      if (halfChannelEnabledNodes.Contains(text))
      {
        cBoxHalfChannelCondition.Enabled = true;
      }

      if (benchingEnabledNodes.Contains(text))
      {
        cBoxBenchingCondition.Enabled = true;
      }

      if (coverEnabledNodes.Contains(text))
      {
        cboxCoverCondition.Enabled = true;
      }
    }

    /// <summary>
    /// Load node condition values (if non-standard) which happens on Edit
    /// </summary>
    private void LoadNodeConditionValues()
    {
      // Each column must hold a non-empty string before it is used, and the cast expects a string
      // column.
      if ((_dr["ClientDefined1"] != System.DBNull.Value) && (!string.IsNullOrEmpty((string)_dr["ClientDefined1"])))
      {
        // Only a value that exactly matches one of the designer items (Good, Inadequate, Poor,
        // Missing) is selected. Any other stored text leaves the box as it was.
        int found = cBoxBenchingCondition.FindStringExact((string)_dr["ClientDefined1"]);
        if (found > -1)
        {
          cBoxBenchingCondition.SelectedIndex = found;
        }
      }

      if ((_dr["ClientDefined2"] != System.DBNull.Value) && (!string.IsNullOrEmpty((string)_dr["ClientDefined2"])))
      {
        int found2 = cBoxHalfChannelCondition.FindStringExact((string)_dr["ClientDefined2"]);
        if (found2 > -1)
        {
          cBoxHalfChannelCondition.SelectedIndex = found2;
        }
      }

      if ((_dr["ClientDefined3"] != System.DBNull.Value) && (!string.IsNullOrEmpty((string)_dr["ClientDefined3"])))
      {
        int found3 = cboxCoverCondition.FindStringExact((string)_dr["ClientDefined3"]);
        if (found3 > -1)
        {
          cboxCoverCondition.SelectedIndex = found3;
        }
      }

      // The comment box takes any stored text, with no list to match. _bLock keeps its TextChanged
      // from writing the text back or setting the error icon.
      if ((_dr["ClientDefined4"] != System.DBNull.Value) && (!string.IsNullOrEmpty((string)_dr["ClientDefined4"])))
      {
        tbNodeConditionText.Text = (string)_dr["ClientDefined4"];
      }
    }

    private void cBoxManhole_Paint(object sender, PaintEventArgs e)
    {
      GroupBox ctrl = (GroupBox)sender;
      Graphics graphics = e.Graphics;
      Pen pen = new Pen(System.Drawing.Color.Blue, 3);
      // Draws a 3-pixel blue frame inside the clip rectangle, with the top line broken between x
      // 10 and 62.
      graphics.DrawLine(pen, 0, 5, 0, e.ClipRectangle.Height - 2);
      graphics.DrawLine(pen, 0, 5, 10, 5);
      graphics.DrawLine(pen, 62, 5, e.ClipRectangle.Width - 2, 5);
      graphics.DrawLine(pen, e.ClipRectangle.Width - 2, 5, e.ClipRectangle.Width - 2, e.ClipRectangle.Height - 2);
      graphics.DrawLine(pen, e.ClipRectangle.Width - 2, e.ClipRectangle.Height - 2, 0, e.ClipRectangle.Height - 2);
    }
  }
}
