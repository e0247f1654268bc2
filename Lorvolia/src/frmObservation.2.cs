/*
 * A modal dialog that adds or edits one row of the "Observations" table in dsMain for a single
 * header. On load it fills dsObs with code definitions, adds one tab per group of the active
 * profile, and lists the codes that suit the row: start-node codes for index 0, end-node codes for
 * index 9999, and other codes otherwise. Picking a code enables only the input boxes that the
 * code's flags call for. Ok and Next New Observation run Validate, copy the boxes into the row,
 * load it into the table and set the header's node type. They close with OK or Retry. Feet/inch
 * boxes and metre boxes are kept in step when focus leaves them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Utils;

namespace Lorvolia
{
	public class frmObservation : System.Windows.Forms.Form
	{
		#region Components etc
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.TabControl tabMaster;
		private System.Windows.Forms.ListView lvCodes;
		private System.Data.DataSet dsObs;

		int nTop;
		int nLeft;
		/// <summary>
		/// Code the row held when the form opened for editing; stays empty for new rows, so saving
		/// then calls UpdateObservationRef only for the chosen code.
		/// </summary>
		private string sOldCode = "";
		private System.Data.DataSet dsMain;
		private int nHeaderIndex;
		/// <summary>
		/// Public, and for new rows overwritten in Load with the index computed there; 0 marks the
		/// start node and 9999 the end node.
		/// </summary>
		public int nObservationIndex;
		private bool bNew;
		private Utils.ProjectDetails prj;
		/// <summary>
		/// Row being edited. For new rows it comes from NewRow and stays detached; its values reach
		/// the table only through LoadDataRow on save.
		/// </summary>
		private System.Data.DataRow dr;
		private System.Windows.Forms.Button cbOk;
		private System.Windows.Forms.Button cbCancel;
		private System.Windows.Forms.ErrorProvider err;
		/// <summary>
		/// Set only in the constructor and only for existing rows, so a new row never offers node
		/// codes.
		/// </summary>
		private bool bNode = false;
		/// <summary>
		/// Defaults to true, so it only has meaning when bNode is set.
		/// </summary>
		private bool bStart = true;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox tbStartFeet;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbFinishM;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox cbIsContinous;
		private System.Windows.Forms.LinkLabel llObservation;
		private System.Windows.Forms.LinkLabel llObservationReportText;
		private System.Windows.Forms.TextBox tbSpecifics;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboxChange;
		private System.Windows.Forms.Label lbChangeText;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox tbMM2Value;
		private System.Windows.Forms.Label lbMMText;
		private System.Windows.Forms.TextBox tbMM1Value;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lbPercentageText;
		private System.Windows.Forms.TextBox tbPercentage;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbClockTo;
		private System.Windows.Forms.TextBox tbClockFrom;
		private System.Windows.Forms.TextBox tbPos;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnlControls;
		private System.Windows.Forms.TextBox tbFinishFeet;
		private System.Windows.Forms.TextBox tbStartInches;
		private System.Windows.Forms.TextBox tbFinishInches;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button cbNextNew;
        private TextBox tbQuickCode;
        private Label label15;
		private System.ComponentModel.Container components = null;
		#endregion


		/// <summary>
		/// Stores the arguments and works out the node flags; the data work happens in Load, after
		/// the controls exist.
		/// </summary>
		public frmObservation(
			int nStartLeft, 
			int nStartTop, 
			ref System.Data.DataSet dsMain, 
			int nHeaderIndex, 
			int nObsIndex, 
			bool bNew, 
			Utils.ProjectDetails prj)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.nTop = nStartTop;
			this.nLeft = nStartLeft;
			this.dsMain = dsMain;
			this.nHeaderIndex = nHeaderIndex;
			this.nObservationIndex = nObsIndex;
			this.bNew = bNew;
			this.prj = prj;

			// Are we creating a new observation
			if(!bNew)
			{
				// If this is the start or end node we need to set up the observation
				switch(this.nObservationIndex)
				{
					// Index 0 is the start node and 9999 the end node; any other index leaves both
					// flags at their defaults.
					case 0:
						bNode = true;
						bStart = true;
						break;
					case 9999:
						bNode = true;
						bStart = false;
						break;
				}
			}

			dsObs = new System.Data.DataSet();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmObservation));
            this.tabMaster = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.tbQuickCode = new System.Windows.Forms.TextBox();
            this.pnlControls = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbFinishInches = new System.Windows.Forms.TextBox();
            this.tbStartInches = new System.Windows.Forms.TextBox();
            this.tbFinishFeet = new System.Windows.Forms.TextBox();
            this.tbStartFeet = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tbFinishM = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbIsContinous = new System.Windows.Forms.CheckBox();
            this.llObservation = new System.Windows.Forms.LinkLabel();
            this.llObservationReportText = new System.Windows.Forms.LinkLabel();
            this.tbSpecifics = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboxChange = new System.Windows.Forms.ComboBox();
            this.lbChangeText = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbMM2Value = new System.Windows.Forms.TextBox();
            this.lbMMText = new System.Windows.Forms.Label();
            this.tbMM1Value = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbPercentageText = new System.Windows.Forms.Label();
            this.tbPercentage = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbClockTo = new System.Windows.Forms.TextBox();
            this.tbClockFrom = new System.Windows.Forms.TextBox();
            this.tbPos = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lvCodes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.cbOk = new System.Windows.Forms.Button();
            this.cbCancel = new System.Windows.Forms.Button();
            this.err = new System.Windows.Forms.ErrorProvider();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cbNextNew = new System.Windows.Forms.Button();
            this.tabMaster.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pnlControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMaster
            // 
            this.tabMaster.Controls.Add(this.tabPage1);
            this.tabMaster.Location = new System.Drawing.Point(8, 8);
            this.tabMaster.Name = "tabMaster";
            this.tabMaster.SelectedIndex = 0;
            this.tabMaster.Size = new System.Drawing.Size(616, 464);
            this.tabMaster.TabIndex = 0;
            this.tabMaster.Validated += new System.EventHandler(this.tabMaster_Validated);
            this.tabMaster.SelectedIndexChanged += new System.EventHandler(this.tabMaster_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.tbQuickCode);
            this.tabPage1.Controls.Add(this.pnlControls);
            this.tabPage1.Controls.Add(this.lvCodes);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(608, 438);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "All";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 184);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(32, 16);
            this.label15.TabIndex = 1;
            this.label15.Text = "&Code";
            this.label15.Enter += new System.EventHandler(this.label15_Enter);
            // 
            // tbQuickCode
            // 
            this.tbQuickCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbQuickCode.Location = new System.Drawing.Point(40, 176);
            this.tbQuickCode.Name = "tbQuickCode";
            this.tbQuickCode.Size = new System.Drawing.Size(104, 20);
            this.tbQuickCode.TabIndex = 2;
            this.tbQuickCode.Text = "";
            this.tbQuickCode.TextChanged += new System.EventHandler(this.tbQuickCode_TextChanged);
            // 
            // pnlControls
            // 
            this.pnlControls.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlControls.Controls.Add(this.label11);
            this.pnlControls.Controls.Add(this.label14);
            this.pnlControls.Controls.Add(this.label13);
            this.pnlControls.Controls.Add(this.label12);
            this.pnlControls.Controls.Add(this.tbFinishInches);
            this.pnlControls.Controls.Add(this.tbStartInches);
            this.pnlControls.Controls.Add(this.tbFinishFeet);
            this.pnlControls.Controls.Add(this.tbStartFeet);
            this.pnlControls.Controls.Add(this.label10);
            this.pnlControls.Controls.Add(this.label9);
            this.pnlControls.Controls.Add(this.tbFinishM);
            this.pnlControls.Controls.Add(this.label7);
            this.pnlControls.Controls.Add(this.cbIsContinous);
            this.pnlControls.Controls.Add(this.llObservation);
            this.pnlControls.Controls.Add(this.llObservationReportText);
            this.pnlControls.Controls.Add(this.tbSpecifics);
            this.pnlControls.Controls.Add(this.label4);
            this.pnlControls.Controls.Add(this.cboxChange);
            this.pnlControls.Controls.Add(this.lbChangeText);
            this.pnlControls.Controls.Add(this.label8);
            this.pnlControls.Controls.Add(this.tbMM2Value);
            this.pnlControls.Controls.Add(this.lbMMText);
            this.pnlControls.Controls.Add(this.tbMM1Value);
            this.pnlControls.Controls.Add(this.label6);
            this.pnlControls.Controls.Add(this.lbPercentageText);
            this.pnlControls.Controls.Add(this.tbPercentage);
            this.pnlControls.Controls.Add(this.label5);
            this.pnlControls.Controls.Add(this.tbClockTo);
            this.pnlControls.Controls.Add(this.tbClockFrom);
            this.pnlControls.Controls.Add(this.tbPos);
            this.pnlControls.Controls.Add(this.label3);
            this.pnlControls.Controls.Add(this.label2);
            this.pnlControls.Controls.Add(this.label1);
            this.pnlControls.Location = new System.Drawing.Point(8, 200);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(592, 232);
            this.pnlControls.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label11.Location = new System.Drawing.Point(216, 40);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(8, 16);
            this.label11.TabIndex = 63;
            this.label11.Text = "\"";
            // 
            // label14
            // 
            this.label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label14.Location = new System.Drawing.Point(488, 40);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(8, 16);
            this.label14.TabIndex = 62;
            this.label14.Text = "\'";
            // 
            // label13
            // 
            this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label13.Location = new System.Drawing.Point(176, 40);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(8, 16);
            this.label13.TabIndex = 61;
            this.label13.Text = "\'";
            // 
            // label12
            // 
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label12.Location = new System.Drawing.Point(536, 40);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(8, 16);
            this.label12.TabIndex = 60;
            this.label12.Text = "\"";
            // 
            // tbFinishInches
            // 
            this.tbFinishInches.Enabled = false;
            this.tbFinishInches.Location = new System.Drawing.Point(506, 40);
            this.tbFinishInches.MaxLength = 2;
            this.tbFinishInches.Name = "tbFinishInches";
            this.tbFinishInches.Size = new System.Drawing.Size(23, 20);
            this.tbFinishInches.TabIndex = 23;
            this.tbFinishInches.TabStop = false;
            this.tbFinishInches.Text = "";
            this.tbFinishInches.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this.tbFinishInches.Leave += new System.EventHandler(this.tbImperial_TextChanged);
            // 
            // tbStartInches
            // 
            this.tbStartInches.Location = new System.Drawing.Point(192, 40);
            this.tbStartInches.MaxLength = 2;
            this.tbStartInches.Name = "tbStartInches";
            this.tbStartInches.Size = new System.Drawing.Size(20, 20);
            this.tbStartInches.TabIndex = 21;
            this.tbStartInches.TabStop = false;
            this.tbStartInches.Text = "";
            this.tbStartInches.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this.tbStartInches.Leave += new System.EventHandler(this.tbImperial_TextChanged);
            // 
            // tbFinishFeet
            // 
            this.tbFinishFeet.Enabled = false;
            this.tbFinishFeet.Location = new System.Drawing.Point(424, 40);
            this.tbFinishFeet.MaxLength = 200;
            this.tbFinishFeet.Name = "tbFinishFeet";
            this.tbFinishFeet.Size = new System.Drawing.Size(64, 20);
            this.tbFinishFeet.TabIndex = 22;
            this.tbFinishFeet.TabStop = false;
            this.tbFinishFeet.Text = "";
            this.tbFinishFeet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this.tbFinishFeet.Leave += new System.EventHandler(this.tbImperial_TextChanged);
            // 
            // tbStartFeet
            // 
            this.tbStartFeet.Location = new System.Drawing.Point(112, 40);
            this.tbStartFeet.MaxLength = 200;
            this.tbStartFeet.Name = "tbStartFeet";
            this.tbStartFeet.Size = new System.Drawing.Size(64, 20);
            this.tbStartFeet.TabIndex = 20;
            this.tbStartFeet.TabStop = false;
            this.tbStartFeet.Text = "";
            this.tbStartFeet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            this.tbStartFeet.Leave += new System.EventHandler(this.tbImperial_TextChanged);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(432, 136);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(24, 23);
            this.label10.TabIndex = 53;
            this.label10.Text = "mm";
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label9.Location = new System.Drawing.Point(280, 139);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(32, 16);
            this.label9.TabIndex = 52;
            this.label9.Text = "AND";
            // 
            // tbFinishM
            // 
            this.tbFinishM.Enabled = false;
            this.tbFinishM.Location = new System.Drawing.Point(424, 64);
            this.tbFinishM.MaxLength = 200;
            this.tbFinishM.Name = "tbFinishM";
            this.tbFinishM.Size = new System.Drawing.Size(104, 20);
            this.tbFinishM.TabIndex = 4;
            this.tbFinishM.Text = "";
            this.tbFinishM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
            this.tbFinishM.Leave += new System.EventHandler(this.tbMetric_TextChanged);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(320, 64);
            this.label7.Name = "label7";
            this.label7.TabIndex = 51;
            this.label7.Text = "Finish (m)";
            // 
            // cbIsContinous
            // 
            this.cbIsContinous.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cbIsContinous.Location = new System.Drawing.Point(232, 64);
            this.cbIsContinous.Name = "cbIsContinous";
            this.cbIsContinous.Size = new System.Drawing.Size(88, 24);
            this.cbIsContinous.TabIndex = 3;
            this.cbIsContinous.Text = "Continuous";
            this.cbIsContinous.CheckedChanged += new System.EventHandler(this.cbIsContinous_CheckedChanged);
            // 
            // llObservation
            // 
            this.llObservation.BackColor = System.Drawing.SystemColors.ControlLight;
            this.llObservation.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.llObservation.Location = new System.Drawing.Point(8, 8);
            this.llObservation.Name = "llObservation";
            this.llObservation.Size = new System.Drawing.Size(568, 16);
            this.llObservation.TabIndex = 49;
            // 
            // llObservationReportText
            // 
            this.llObservationReportText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.llObservationReportText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.llObservationReportText.Location = new System.Drawing.Point(8, 24);
            this.llObservationReportText.Name = "llObservationReportText";
            this.llObservationReportText.Size = new System.Drawing.Size(360, 16);
            this.llObservationReportText.TabIndex = 48;
            // 
            // tbSpecifics
            // 
            this.tbSpecifics.AutoSize = false;
            this.tbSpecifics.Location = new System.Drawing.Point(112, 184);
            this.tbSpecifics.MaxLength = 200;
            this.tbSpecifics.Multiline = true;
            this.tbSpecifics.Name = "tbSpecifics";
            this.tbSpecifics.Size = new System.Drawing.Size(320, 40);
            this.tbSpecifics.TabIndex = 10;
            this.tbSpecifics.Text = "";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(8, 184);
            this.label4.Name = "label4";
            this.label4.TabIndex = 46;
            this.label4.Text = "Specifics";
            // 
            // cboxChange
            // 
            this.cboxChange.ItemHeight = 13;
            this.cboxChange.Location = new System.Drawing.Point(216, 160);
            this.cboxChange.MaxLength = 100;
            this.cboxChange.Name = "cboxChange";
            this.cboxChange.Size = new System.Drawing.Size(216, 21);
            this.cboxChange.TabIndex = 9;
            // 
            // lbChangeText
            // 
            this.lbChangeText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbChangeText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbChangeText.Location = new System.Drawing.Point(8, 160);
            this.lbChangeText.Name = "lbChangeText";
            this.lbChangeText.TabIndex = 44;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(112, 160);
            this.label8.Name = "label8";
            this.label8.TabIndex = 42;
            this.label8.Text = "Changes To";
            // 
            // tbMM2Value
            // 
            this.tbMM2Value.Location = new System.Drawing.Point(320, 136);
            this.tbMM2Value.MaxLength = 200;
            this.tbMM2Value.Name = "tbMM2Value";
            this.tbMM2Value.Size = new System.Drawing.Size(104, 20);
            this.tbMM2Value.TabIndex = 41;
            this.tbMM2Value.Text = "";
            this.tbMM2Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            // 
            // lbMMText
            // 
            this.lbMMText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbMMText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbMMText.Location = new System.Drawing.Point(8, 138);
            this.lbMMText.Name = "lbMMText";
            this.lbMMText.Size = new System.Drawing.Size(104, 16);
            this.lbMMText.TabIndex = 40;
            // 
            // tbMM1Value
            // 
            this.tbMM1Value.Location = new System.Drawing.Point(112, 136);
            this.tbMM1Value.MaxLength = 200;
            this.tbMM1Value.Name = "tbMM1Value";
            this.tbMM1Value.Size = new System.Drawing.Size(99, 20);
            this.tbMM1Value.TabIndex = 8;
            this.tbMM1Value.Text = "";
            this.tbMM1Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(224, 135);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(24, 23);
            this.label6.TabIndex = 38;
            this.label6.Text = "mm";
            // 
            // lbPercentageText
            // 
            this.lbPercentageText.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbPercentageText.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbPercentageText.Location = new System.Drawing.Point(232, 112);
            this.lbPercentageText.Name = "lbPercentageText";
            this.lbPercentageText.Size = new System.Drawing.Size(192, 16);
            this.lbPercentageText.TabIndex = 37;
            // 
            // tbPercentage
            // 
            this.tbPercentage.Location = new System.Drawing.Point(112, 112);
            this.tbPercentage.MaxLength = 3;
            this.tbPercentage.Name = "tbPercentage";
            this.tbPercentage.Size = new System.Drawing.Size(99, 20);
            this.tbPercentage.TabIndex = 7;
            this.tbPercentage.Text = "";
            this.tbPercentage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(8, 112);
            this.label5.Name = "label5";
            this.label5.TabIndex = 35;
            this.label5.Text = "Percentage";
            // 
            // tbClockTo
            // 
            this.tbClockTo.Location = new System.Drawing.Point(320, 88);
            this.tbClockTo.MaxLength = 2;
            this.tbClockTo.Name = "tbClockTo";
            this.tbClockTo.Size = new System.Drawing.Size(104, 20);
            this.tbClockTo.TabIndex = 6;
            this.tbClockTo.Text = "";
            this.tbClockTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            // 
            // tbClockFrom
            // 
            this.tbClockFrom.Location = new System.Drawing.Point(112, 88);
            this.tbClockFrom.MaxLength = 2;
            this.tbClockFrom.Name = "tbClockFrom";
            this.tbClockFrom.TabIndex = 5;
            this.tbClockFrom.Text = "";
            this.tbClockFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInt_KeyPress);
            // 
            // tbPos
            // 
            this.tbPos.Location = new System.Drawing.Point(112, 64);
            this.tbPos.MaxLength = 200;
            this.tbPos.Name = "tbPos";
            this.tbPos.TabIndex = 2;
            this.tbPos.Text = "";
            this.tbPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDecimal_KeyPress);
            this.tbPos.Leave += new System.EventHandler(this.tbMetric_TextChanged);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(232, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 23);
            this.label3.TabIndex = 29;
            this.label3.Text = "To (Clock)";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(8, 88);
            this.label2.Name = "label2";
            this.label2.TabIndex = 28;
            this.label2.Text = "From/At (Clock)";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(8, 64);
            this.label1.Name = "label1";
            this.label1.TabIndex = 27;
            this.label1.Text = "Position (m)";
            // 
            // lvCodes
            // 
            this.lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                       this.columnHeader1,
                                                                                       this.columnHeader2,
                                                                                       this.columnHeader3});
            this.lvCodes.FullRowSelect = true;
            this.lvCodes.GridLines = true;
            this.lvCodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvCodes.HideSelection = false;
            this.lvCodes.Location = new System.Drawing.Point(8, 16);
            this.lvCodes.MultiSelect = false;
            this.lvCodes.Name = "lvCodes";
            this.lvCodes.Size = new System.Drawing.Size(584, 144);
            this.lvCodes.TabIndex = 0;
            this.lvCodes.View = System.Windows.Forms.View.Details;
            this.lvCodes.SelectedIndexChanged += new System.EventHandler(this.lvCodes_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Code";
            this.columnHeader1.Width = 64;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 428;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Grade";
            // 
            // cbOk
            // 
            this.cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbOk.Location = new System.Drawing.Point(456, 480);
            this.cbOk.Name = "cbOk";
            this.cbOk.TabIndex = 2;
            this.cbOk.Text = "Ok";
            this.cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // cbCancel
            // 
            this.cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCancel.Location = new System.Drawing.Point(544, 480);
            this.cbCancel.Name = "cbCancel";
            this.cbCancel.TabIndex = 1;
            this.cbCancel.Text = "Cancel";
            this.cbCancel.Click += new System.EventHandler(this.cbCancel_Click);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 480);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(208, 50);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // cbNextNew
            // 
            this.cbNextNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbNextNew.Location = new System.Drawing.Point(456, 512);
            this.cbNextNew.Name = "cbNextNew";
            this.cbNextNew.Size = new System.Drawing.Size(160, 23);
            this.cbNextNew.TabIndex = 3;
            this.cbNextNew.Text = "&Next New Observation";
            this.cbNextNew.Click += new System.EventHandler(this.cbNextNew_Click);
            // 
            // frmObservation
            // 
            this.AcceptButton = this.cbOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cbCancel;
            this.ClientSize = new System.Drawing.Size(640, 540);
            this.Controls.Add(this.cbNextNew);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cbCancel);
            this.Controls.Add(this.cbOk);
            this.Controls.Add(this.tabMaster);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(650, 576);
            this.MinimumSize = new System.Drawing.Size(650, 576);
            this.Name = "frmObservation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Observation Input";
            this.Load += new System.EventHandler(this.frmObservation_Load);
            this.tabMaster.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.pnlControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Load + display
		/// <summary>
		/// Builds the tabs and code list, then finds or creates the row and fills the boxes from
		/// it. It ends by selecting the row's code, which fires lvCodes_SelectedIndexChanged and
		/// sets up the boxes for that code.
		/// </summary>
		private void frmObservation_Load(object sender, System.EventArgs e)
		{
			// This is to disable the close button on the window
			Utils.DisableCloseButton(this.Handle.ToInt32());
			
			dsObs = new System.Data.DataSet();
			// Get the codes and criteria from the database
			
			try
			{
				DataManager.GetObservationSpecifics(ref dsObs);
				string sCurrentProfileName ="";
				try
				{
					// Takes the first Profiles row with Active = true; any failure, such as no
					// active row, leaves the name empty so only the "All" tab exists.
					sCurrentProfileName = dsObs.Tables["Profiles"].Select("Active = true")[0]["Name"].ToString();
				}
				catch{}
				// Node rows get no group tabs, so they always pick from the "All" list.
				if((sCurrentProfileName != "")&&(!bNode))
				{
					// Apostrophes are doubled so a profile name containing one still forms a valid
					// filter expression.
					DataRow []rows = dsObs.Tables["ProfileMembership"].Select("ProfileName = '" + sCurrentProfileName.Replace("'", "''") + "'");
					foreach(DataRow dr in rows)
					{
						TabPage newPage = new TabPage(dr["GroupName"].ToString());
						this.tabMaster.TabPages.Add(newPage);
					}
				}
				// The selected tab is still the first ("All") page here, so the full filtered list
				// is loaded.
				RefreshCodes();
				// Are we updating an existing observation
				if (bNew)
				{
					dr = dsMain.Tables["Observations"].NewRow();
					// dr is detached, so Select counts only rows already in the table. Exactly two
					// rows means only the start and end nodes exist, and the new observation
					// becomes index 1.
					try
					{
						// This checks to see if it is the initial observation which is assigned index 1
						if(dsMain.Tables["Observations"].Select("HeaderIndex = " + this.nHeaderIndex).Length==2)
							this.nObservationIndex = 1;
						else // It isnt so calc the next number
						{
                            // Highest index below 9999 plus one; for example, rows 0, 1, 2 and
                            // 9999 give 3. With no rows for the header, [0] throws, the message is
                            // shown and the index keeps its constructor value.
                            this.nObservationIndex = (int)dsMain.Tables["Observations"].Select("ObservationIndex < 9999 AND HeaderIndex = " + nHeaderIndex, "ObservationIndex DESC")[0]["ObservationIndex"];
							this.nObservationIndex ++;							
						}
					}
					catch(Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					dr["ObservationIndex"]	= this.nObservationIndex;
					dr["HeaderIndex"]		= this.nHeaderIndex;
				}
				else
				{
					
					// Takes the first row matching both indexes; if none exists, [0] throws and
					// the outer catch rethrows it.
					dr = dsMain.Tables["Observations"].Select
						("HeaderIndex = " + this.nHeaderIndex.ToString() + " AND ObservationIndex = " + this.nObservationIndex.ToString())[0];
					// Initial settings
					this.sOldCode						= dr["Code"].ToString();
					
					
					this.tbPos.Text							= dr["Posistion"].ToString();
					this.tbClockFrom.Text					= dr["ClockFromAt"].ToString();

					// Stored zeros are shown as blank so they read as "not entered"; on save a
					// blank box is written back as 0.
					if(this.tbClockFrom.Text == "0") this.tbClockFrom.Text = "";
					this.tbClockTo.Text						= dr["ClockFromTo"].ToString();
					if(this.tbClockTo.Text == "0") this.tbClockTo.Text = "";
					this.tbFinishM.Text						= dr["DefectEnd"].ToString();
					if(this.tbFinishM.Text == "0") this.tbFinishM.Text = "";
					this.tbMM1Value.Text					= dr["mm1"].ToString();
					if(this.tbMM1Value.Text == "0") this.tbMM1Value.Text = "";
					this.tbMM2Value.Text					= dr["mm2"].ToString();
					if(this.tbMM2Value.Text == "0") this.tbMM2Value.Text = "";
					this.tbPercentage.Text					= dr["Percentage"].ToString();
					if(this.tbPercentage.Text == "0") this.tbPercentage.Text = "";
					this.tbSpecifics.Text					= dr["Specifics"].ToString();
					this.cboxChange.Text					= dr["ChagesTo"].ToString();
					try
					{
						// A null or non-boolean value makes the cast throw, which leaves the box
						// unchecked.
						this.cbIsContinous.Checked				= (bool)dr["isContinous"];
					}
					catch{this.cbIsContinous.Checked = false;}
					// Node rows have no finish position, so the finish box is disabled and
					// Continuous is forced off and locked.
					if(bNode)
					{
						// Start node values are readonly
						if(bStart)
						{				
							this.tbFinishM.Enabled					= false;					
						}
						else
						{
							this.tbFinishM.Enabled					= false;
						}

						this.cbIsContinous.Enabled				= false;
						this.cbIsContinous.Checked				= false;
					}

					this.tbPos.Select();
					this.tbFinishM.Select();

					// Next New Observation is only offered while adding rows.
					this.cbNextNew.Enabled = false;
				}
				// Called last, so the quick-code box ends up with the focus.
				this.tbQuickCode.Select();
			}
			catch(Exception exp)
			{
				throw(exp);
			}

			// If a code exists make sure it is highlighted.
			if(dr["Code"].ToString()!="")
			{
				// Selecting the matching item fires lvCodes_SelectedIndexChanged, which enables
				// the boxes that code needs; EnsureVisible scrolls the list to it.
				try
				{
					foreach(ListViewItem item in this.lvCodes.Items)
					{
						if(item.Text == dr["Code"].ToString())
						{
							item.Selected = true;
							this.lvCodes.EnsureVisible(item.Index);
							break;
						}
					}
				}
				catch
				{
					MessageBox.Show("The code was not found.");
				}
			}
			else if(this.lvCodes.Items.Count>0)					
				this.lvCodes.Items[0].Selected = true;
			
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Sets only the metre text; the feet and inch boxes are refreshed from it only when tbPos
		/// loses focus.
		/// </summary>
		public void SetStartPos(decimal nVal)
		{
			this.tbPos.Text = nVal.ToString();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Appends matching codes to lvCodes without clearing it, so callers must clear the list
		/// first. Rows marked deleted are skipped. On a group tab, a code must also appear in
		/// GroupMembership for that group.
		/// </summary>
		private void RefreshCodes()
		{
			
			// Are we viewing codes from a specific group
			if(this.tabMaster.TabPages[this.tabMaster.SelectedIndex].Text != "All")
			{
				// Add the codes to the list
				foreach(DataRow dr1 in dsObs.Tables["Codes"].Rows)
				{
					// Do some checking to see which nodes may be added
					if(dr1.RowState!=DataRowState.Deleted)
						if(dsObs.Tables["GroupMembership"].Select("CodeName = '" + dr1["Code"].ToString().Replace("'", "''") + "' AND GroupName = '" + this.tabMaster.TabPages[this.tabMaster.SelectedIndex].Text.Replace("'", "''") + "'").Length > 0)
							if(!bNode)
							{
								// Ordinary observations exclude any code flagged as a start or end
								// node.
								if(!((bool)dr1["StartNode"])&&!((bool)dr1["EndNode"]) )
								{
									ListViewItem lvi	= new ListViewItem(dr1["Code"].ToString());
									lvi.UseItemStyleForSubItems	=false;
									lvi.SubItems.Add(dr1["Observation"].ToString());
									lvi.SubItems.Add(dr1["Grade"].ToString());
									this.lvCodes.Items.Add(lvi);
								}
							}
							else
							{
								// On a group tab a node row accepts either kind of node code; the
								// "All" branch below narrows this by bStart.
								if((bool)dr1["StartNode"] || ((bool)dr1["EndNode"]) )
								{
									ListViewItem lvi	= new ListViewItem(dr1["Code"].ToString());
									lvi.UseItemStyleForSubItems	=false;
									lvi.SubItems.Add(dr1["Observation"].ToString());
									lvi.SubItems.Add(dr1["Grade"].ToString());
									this.lvCodes.Items.Add(lvi);
								}
							}
				}
			}
			else
			{
				// Add the codes to the list
				foreach(DataRow dr in dsObs.Tables["Codes"].Rows)
				{
					// On the "All" tab, a start row lists only StartNode codes and an end row only
					// EndNode codes.
					if(dr.RowState!=DataRowState.Deleted)
					// Do some checking to see which nodes may be added
						if(!bNode)
						{
							if(!((bool)dr["StartNode"])&&!((bool)dr["EndNode"]) )
							{
								ListViewItem lvi	= new ListViewItem(dr["Code"].ToString());
								lvi.UseItemStyleForSubItems	=false;
								lvi.SubItems.Add(dr["Observation"].ToString());
								lvi.SubItems.Add(dr["Grade"].ToString());
								this.lvCodes.Items.Add(lvi);
							}
						}
						else
						{
								if((bool)dr["StartNode"] && bStart)
								{
									ListViewItem lvi	= new ListViewItem(dr["Code"].ToString());
									lvi.UseItemStyleForSubItems	=false;
									lvi.SubItems.Add(dr["Observation"].ToString());
									lvi.SubItems.Add(dr["Grade"].ToString());
									this.lvCodes.Items.Add(lvi);
								}
								else if((bool)dr["EndNode"] && !bStart) 
								{
									ListViewItem lvi	= new ListViewItem(dr["Code"].ToString());
									lvi.UseItemStyleForSubItems	=false;
									lvi.SubItems.Add(dr["Observation"].ToString());
									lvi.SubItems.Add(dr["Grade"].ToString());
									this.lvCodes.Items.Add(lvi);
								}
						}
					
				}
			}
		}
		#endregion

		#region Event handling
		/// <summary>
		/// A control has one parent, so adding the list and the panel to the selected page moves
		/// them there. The quick-code box and its label stay on the first page.
		/// </summary>
		private void tabMaster_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lvCodes.Items.Clear();
			this.tabMaster.TabPages[this.tabMaster.SelectedIndex].Controls.Add(this.lvCodes);
			this.tabMaster.TabPages[this.tabMaster.SelectedIndex].Controls.Add(this.pnlControls);
			RefreshCodes();
		}

		/// <summary>
		/// Reads the selected code's definition and enables only the inputs it calls for. Rows.Find
		/// needs "Codes" to have a primary key on the code column. Any failure is reported in a
		/// message box.
		/// </summary>
		private void lvCodes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Sort out the criteria
			if(this.lvCodes.SelectedItems.Count>0)
			{
				
				try
				{


				string code = lvCodes.SelectedItems[0].Text;
				cboxChange.Items.Clear();

				this.llObservation.Text				= this.dsObs.Tables["Codes"].Rows.Find(code)["Observation"].ToString();
				this.llObservationReportText.Text	= this.dsObs.Tables["Codes"].Rows.Find(code)["ReportAs"].ToString();
				// Clock mode 0 disables both clock boxes, 1 allows only the From/At position, and
				// any other value allows a From–To range.
				switch((int)this.dsObs.Tables["Codes"].Rows.Find(code)["Clock"])
				{
					case 0:
						this.tbClockFrom.Enabled = false;
						this.tbClockTo.Enabled = false;
						break;
					case 1:
						this.tbClockFrom.Enabled = true;
						this.tbClockTo.Enabled = false;
						break;
					default:
						this.tbClockFrom.Enabled = true;
						this.tbClockTo.Enabled = true;
						break;


				}

				if((bool)this.dsObs.Tables["Codes"].Rows.Find(code)["Loss"])
				{
					this.tbPercentage.Enabled = true;
					this.lbPercentageText.Text = this.dsObs.Tables["Codes"].Rows.Find(code)["LossText"].ToString();
				}
				else
				{
					this.tbPercentage.Enabled = false;
					this.lbPercentageText.Text = "";
				}
					
				// Diameter codes enable the first mm box; the second is enabled only when the
				// label text is "between", compared case-insensitively.
				if((bool)this.dsObs.Tables["Codes"].Rows.Find(code)["Diameter"])
				{
					this.tbMM1Value.Enabled = true;
					string sT = this.dsObs.Tables["Codes"].Rows.Find(code)["DiameterText"].ToString();
					this.lbMMText.Text = sT;
					// Determine which text box to provide
					if(sT.ToLower()=="between")  this.tbMM2Value.Enabled = true;
					else this.tbMM2Value.Enabled = false;
					
				}
				else
				{
					this.tbMM1Value.Enabled = false;
					this.tbMM2Value.Enabled = false;
					this.lbMMText.Text = "";
				}
					
				if((bool)this.dsObs.Tables["Codes"].Rows.Find(code)["Change"])
				{
					this.cboxChange.Enabled = true;
					string sT = this.dsObs.Tables["Codes"].Rows.Find(code)["ChangeText"].ToString();
					this.lbChangeText.Text = sT;
					try
					{
						// Fills the combo with the list named by ChangeText; any failure leaves
						// the combo empty but enabled.
						DataManager.GetListData(ref this.cboxChange, sT);
					}catch{}

				}
				else
				{
					this.cboxChange.Enabled = false;
					this.lbChangeText.Text = "";
					this.cboxChange.Items.Clear();
					this.cboxChange.Text = "";
				}
				
				// Node codes cannot be continuous, so the box is unchecked and locked.
				if((bool)this.dsObs.Tables["Codes"].Rows.Find(code)["StartNode"]||(bool)this.dsObs.Tables["Codes"].Rows.Find(code)["EndNode"])
				{
					this.cbIsContinous.Checked = false;
					this.cbIsContinous.Enabled = false;
				}

				// Stale error marks are cleared when the code changes; the list's own error mark
				// is left for Validate.
				this.err.SetError(this.tbClockFrom, "");
				this.err.SetError(this.tbClockTo, "");
				this.err.SetError(this.tbPercentage, "");
				this.err.SetError(this.cboxChange, "");
				this.err.SetError(this.tbPos, "");
				this.err.SetError(this.tbFinishM, "");

				// Focus returns to the list; tbQuickCode_TextChanged takes it back afterwards.
				this.lvCodes.Focus();

				}
				catch(Exception ex)
				{
					MessageBox.Show("An error occured resolving code parameters : " + ex.Message);
				}
			}
		}

		/// <summary>
		/// This just ensures the text box doesnt accept anything but a digit
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textBoxInt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{	

			// Control characters pass so Backspace and similar keys still edit the box.
			if( !char.IsDigit(e.KeyChar)&&!char.IsControl(e.KeyChar))e.Handled = true;
		}

		private void textBoxDecimal_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Determine the decimal separator
			string funcDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			// The culture's decimal separator is used, so a comma is accepted where the culture
			// uses one.
			char KeyDecimalSeparator = System.Convert.ToChar(funcDecimalSeparator);
			
			if(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
			{
				// When part of the text is selected and it already has two decimals, the box is
				// cleared so the key replaces the value.
				if(((TextBox)sender).SelectionLength>0)
					if(((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(KeyDecimalSeparator) + 3)
						((TextBox)sender).Clear();

				// This allows at most two digits after the decimal separator. For example, "12.34"
				// has the separator at 2 and length 5 = 2 + 3, so another digit is blocked.
				if(((TextBox)sender).Text.IndexOf(KeyDecimalSeparator)!=-1)
					if(char.IsDigit(e.KeyChar))
						if(((TextBox)sender).Text.Length == ((TextBox)sender).Text.IndexOf(KeyDecimalSeparator) + 3)
							e.Handled = true;
			}
			else
			{
				// The decimal separator is accepted only once.
				if((e.KeyChar == KeyDecimalSeparator)  && (((TextBox)sender).Text.IndexOf(KeyDecimalSeparator) == -1))
				{
					// This is the first decimal separator, so it is allowed
					return;
				}
				// Any other key, and a second separator, is swallowed.
				e.Handled = true;
			}
		}

		#endregion

		#region validating
		/// <summary>
		/// Saves only when Validate passes. Blank or unparsable numeric boxes are stored as 0, so
		/// blank and zero are not told apart.
		/// </summary>
		private void cbOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.Validate())
				{
					dr["Code"]							= lvCodes.SelectedItems[0].Text;
					try
					{
						dr["Posistion"] = Convert.ToDecimal(this.tbPos.Text);
					}
					catch
					{
						dr["Posistion"] = 0;
					}
					dr["Specifics"]						= this.tbSpecifics.Text;
					dr["ChagesTo"]						= this.cboxChange.Text;
					dr["IsContinous"]					= this.cbIsContinous.Checked;
					if(bNew)
					{
						dr["Frame"]							= 0;
						// Only new rows copy the code's default Comments; edits keep the row's
						// existing comments.
						dr["Comments"]						= dsObs.Tables["Codes"].Rows.Find(dr["Code"])["Comments"].ToString();
					}
					
					try
					{
						dr["ClockFromAt"]=Convert.ToInt32(this.tbClockFrom.Text);
					}
					catch
					{
						dr["ClockFromAt"] = 0;
					}
					try
					{
						dr["ClockFromTo"] = Convert.ToInt32(this.tbClockTo.Text);
					}
					catch
					{
						dr["ClockFromTo"] = 0;
					}
					try
					{
						dr["Percentage"] = Convert.ToInt32(this.tbPercentage.Text);
					}
					catch
					{
						dr["Percentage"] = 0;
					}
					try
					{
						dr["mm1"] = Convert.ToInt32(this.tbMM1Value.Text);
					}
					catch
					{
						dr["mm1"] = 0;
					}
					try
					{
						dr["mm2"] = Convert.ToInt32(this.tbMM2Value.Text);
					}
					catch
					{
						dr["mm2"] = 0;
					}
					try
					{
						dr["DefectEnd"] = Convert.ToDecimal(this.tbFinishM.Text);
					}
					catch
					{
						dr["DefectEnd"] = 0;
					}
					// LoadDataRow updates the table row with a matching primary key, or adds one
					// if none matches. For a new row this puts a copy of the detached dr into the
					// table. Passing false leaves the change pending rather than accepted.
					dsMain.Tables["Observations"].LoadDataRow(dr.ItemArray, false);
					// Called with false for the code the row had when opened, then with true for
					// the chosen code; both calls run even when the code did not change.
					if(this.sOldCode!="")
						DataManager.UpdateObservationRef(this.sOldCode, false);	
					DataManager.UpdateObservationRef(lvCodes.SelectedItems[0].Text, true);
					// Node rows also record the chosen code on the header as its start or end node
					// type.
					if(bNode)
						if(bStart)
							dsMain.Tables["Headers"].Rows.Find(nHeaderIndex)["StartNodeType"] = lvCodes.SelectedItems[0].Text;
						else
							dsMain.Tables["Headers"].Rows.Find(nHeaderIndex)["EndNodeType"] = lvCodes.SelectedItems[0].Text;
					// Setting DialogResult on a modal form ends ShowDialog; the caller reads OK or
					// Retry to tell which button saved.
					this.DialogResult = DialogResult.OK;
					this.Hide();
				}
			}				
			catch(Exception exp)
			{
				MessageBox.Show("The following error was raised : " + exp.Message);
			}
		}

		/// <summary>
		/// Shares its name with Form.Validate(), so calls made through this type reach this method.
		/// Every check that fails writes its message to sT, marks its control and moves focus, so
		/// the last failing check holds the focus. It returns false if any check set sT.
		/// </summary>
		public bool Validate()
		{
			string sT = "";
			if(this.lvCodes.SelectedItems.Count<1)
			{
				sT = "A code must be selected";
				this.err.SetError(this.lvCodes, sT);
			}
			else
			{
				this.err.SetError(this.lvCodes, "");


				// Checked only when the box is enabled and not blank; the keypress filter and
				// MaxLength of 2 keep the text parseable.
				if(this.tbClockFrom.Text != "" && this.tbClockFrom.Enabled)
					if(Convert.ToInt32(this.tbClockFrom.Text)>12||Convert.ToInt32(this.tbClockFrom.Text)<1)
					{
						sT = "The clock value (If entered) must be between 1 and 12";
						this.tbClockFrom.Focus();
						this.err.SetError(this.tbClockFrom, sT);
					}
					else this.err.SetError(this.tbClockFrom, "");
				if(tbClockTo.Text != "" && tbClockTo.Enabled)
					if(Convert.ToInt32(tbClockTo.Text)>12||Convert.ToInt32(tbClockTo.Text)<1)
					{
						sT = "The clock value (If entered) must be between 1 and 12";
						tbClockTo.Focus();
						this.err.SetError(this.tbClockTo, sT);
					}
					else this.err.SetError(this.tbClockTo, "");

				if(this.tbPos.Text == "")
				{
					sT = "The position must be present.";
					this.err.SetError(this.tbPos, sT);
					this.tbPos.Focus();
				}
				else 
				{
					this.err.SetError(this.tbPos, "");
					// An ordinary observation may not lie before the start node (index 0). With no
					// start row the minimum stays 0; for example, start at 5.00 rejects 4.50.
					if(!bNode)
					{
						// Make sure this observation does not lie before the start node's position
						decimal nOldPos = new decimal(0);
						try
						{
							nOldPos = Convert.ToDecimal(dsMain.Tables["Observations"].Select(
							           "ObservationIndex = 0 AND HeaderIndex = " + nHeaderIndex, "Posistion DESC")[0]["Posistion"].ToString());
						}
						catch{}
						if(Convert.ToDecimal(this.tbPos.Text) < nOldPos)
						{
							sT = "An observations position must not be before the start node's.";
							this.err.SetError(this.tbPos, sT);
							this.tbPos.Focus();
						}
					}

					// This is added to check the position of this observation and make sure it doesnt exceed the start nodes position if this is the start node
					if(bNode)
						if(bStart)
						{
							// -1 means no ordinary observations (indexes 1 to 9998) exist, and the
							// check is skipped. Otherwise the start may not pass the lowest of
							// them.
							decimal nOldPos = new decimal(-1);
							try
							{
								nOldPos = Convert.ToDecimal(dsMain.Tables["Observations"].Select(
								                           "ObservationIndex > 0 AND ObservationIndex < 9999 AND HeaderIndex = " + nHeaderIndex, "Posistion ASC")[0]["Posistion"].ToString());
							}
							catch{}
							if(nOldPos==new decimal(-1))
							{}
							else
								if(Convert.ToDecimal(this.tbPos.Text) > nOldPos)
							{
								sT = "The start node position cannot exceed the position of any other observation.";
								this.err.SetError(this.tbPos, sT);
								this.tbPos.Focus();
							}
						}
						
						// This is added to check the position of this observation and make sure it doesnt preceed the observations position or end if this is the end node
						if(bNode)
							if(!bStart)
							{
								// The end node must reach the later of the highest position below
								// 9999 and that same row's DefectEnd. For example, a last row at
								// 20.00 with DefectEnd 25.00 requires at least 25.00.
								decimal nEndPos = new decimal(0);
								decimal nEndDef = new decimal(-1);
								try
							{
								nEndPos = Convert.ToDecimal(dsMain.Tables["Observations"].Select(
								                           "ObservationIndex < 9999 AND HeaderIndex = " + nHeaderIndex, "Posistion DESC")[0]["Posistion"].ToString());
							}
							catch{}
								try
							{
								nEndDef = Convert.ToDecimal(dsMain.Tables["Observations"].Select(
								                           "ObservationIndex < 9999 AND HeaderIndex = " + nHeaderIndex, "Posistion DESC")[0]["DefectEnd"].ToString());
							}
							catch{}
								if(nEndDef>nEndPos) nEndPos = nEndDef;
								if(Convert.ToDecimal(this.tbPos.Text) < nEndPos)
							{
								sT = "The end node position cannot preceed the position of any other observation.";
								this.err.SetError(this.tbPos, sT);
								this.tbPos.Focus();
							}
							}
				}

				// A continuous observation needs a finish at or after the start. The empty
				// exception only routes a smaller finish into the same message used for a parse
				// failure.
				if(cbIsContinous.Checked)
				{
					if(tbFinishM.Text == "") // Must have a value
					{
						sT = "If this observation is continuous you must provide a valid end position.";
						this.err.SetError(this.tbFinishM, sT);
						this.tbFinishM.Focus();
					}
					else
					{
						try
						{
							decimal nStart = Convert.ToDecimal(this.tbPos.Text);
							decimal nEnd = Convert.ToDecimal(this.tbFinishM.Text);
					
							if(nEnd < nStart) // Value is less than start
								throw new Exception("");
							this.err.SetError(this.tbFinishM, "");
						}
						catch
						{
							sT = "If this observation is continuous you must provide a valid end position.";
							this.err.SetError(this.tbFinishM, sT);
							this.tbFinishM.Focus();
						}
					}
				}
	
				// A percentage is accepted only from 1 to 100 when the code enables it; blank is
				// allowed.
				if(tbPercentage.Text != "" && tbPercentage.Enabled)
					if(Convert.ToInt32(tbPercentage.Text)>100||Convert.ToInt32(tbPercentage.Text)<1)
					{
						sT = "The percentage value (If entered) must be between 1 and 100";
						tbPercentage.Focus();
						this.err.SetError(this.tbPercentage, sT);
					}
					else this.err.SetError(this.tbPercentage, "");

				// A code with the Change flag requires some change text, typed or picked.
				if(this.cboxChange.Text == "" && this.cboxChange.Enabled)
				{
					sT = "Please enter a change";
					this.cboxChange.Focus();
					this.err.SetError(this.cboxChange, sT);
				}
				else this.err.SetError(this.cboxChange, "");
			}
			if(sT!="")return false;
			else return true;

		}

		/// <summary>
		/// Finish boxes are usable only for continuous observations; unchecking clears the metre
		/// value but not the feet or inch text.
		/// </summary>
		private void cbIsContinous_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.cbIsContinous.Checked)
			{
				this.tbFinishM.Enabled = true;
				this.tbFinishFeet.Enabled = true;
				this.tbFinishInches.Enabled = true;
			}
			else
			{
				this.tbFinishM.Text = "";
				this.tbFinishM.Enabled = false;
				this.tbFinishFeet.Enabled = false;
				this.tbFinishInches.Enabled = false;
			}
		}
		#endregion

		private void tabMaster_Validated(object sender, System.EventArgs e)
		{
		}
		#region Feet and inches conversion
		/// <summary>
		/// Runs on Leave of any feet or inch box. Total inches are feet × 12 plus inches, converted
		/// at 0.0254 m per inch and shown to two decimals. For example, 10' 6" gives 126 in, 3.2004
		/// m, "3.20". A parse failure leaves the metre box unchanged.
		/// </summary>
		private void tbImperial_TextChanged(object sender, System.EventArgs e)
		{
			long nImp = 0;

			if((TextBox)sender == this.tbStartFeet || (TextBox)sender == this.tbStartInches)
			{
				try
				{
					if(tbStartFeet.Text != "") nImp = Convert.ToInt32(this.tbStartFeet.Text)*12;
					if(tbStartInches.Text != "") nImp += Convert.ToInt32(this.tbStartInches.Text);
					this.tbPos.Text = string.Format("{0:0.00}", nImp*.0254);
				}
				catch{}
			}
			else
			{
				try
				{
					if(tbFinishFeet.Text != "") nImp = Convert.ToInt32(this.tbFinishFeet.Text)*12;
					if(tbFinishInches.Text != "") nImp += Convert.ToInt32(this.tbFinishInches.Text);
					this.tbFinishM.Text = string.Format("{0:0.00}", nImp*.0254);
				}
				catch{}
			}
		}


		/// <summary>
		/// Runs on Leave of a metre box. Metres × 39.37 gives inches, truncated and split into feet
		/// and inches. For example, 2.5 m gives 98.425 in, 98, 8' 2". A blank or unparsable value
		/// leaves nImp at 0, so both boxes show "0".
		/// </summary>
		private void tbMetric_TextChanged(object sender, System.EventArgs e)
		{
			double nImp = 0;

			if((TextBox)sender == this.tbPos)
			{
				try
				{
					if(tbPos.Text != "") nImp = 39.37*Convert.ToDouble(this.tbPos.Text);
				}
				catch{}
				// The cast binds to nImp before the division, so / and % work on whole inches.
				this.tbStartFeet.Text = ((int)nImp/12).ToString();
				this.tbStartInches.Text = ((int)nImp%12).ToString();
			}
			else
			{
				try
				{
					if(tbFinishM.Text != "") nImp =(long)( 39.37*Convert.ToDouble(this.tbFinishM.Text));
				}
				catch{}
				this.tbFinishFeet.Text = ((int)nImp/12).ToString();
				this.tbFinishInches.Text = ((int)nImp%12).ToString();
			}

		}
		#endregion

		#region More Buttons
		/// <summary>
		/// Same save path as cbOk_Click, but it closes with Retry instead of OK; it is disabled
		/// when editing, so it only runs for new rows.
		/// </summary>
		private void cbNextNew_Click(object sender, System.EventArgs e)
		{
			try
			{

				if(this.Validate())
				{

					// Build the new column values
					dr["Code"]							= lvCodes.SelectedItems[0].Text;
					try
					{
						dr["Posistion"] = Convert.ToDecimal(this.tbPos.Text);
					}
					catch
					{
						dr["Posistion"] = 0;
					}
					dr["Specifics"]						= this.tbSpecifics.Text;
					dr["ChagesTo"]						= this.cboxChange.Text;
					dr["IsContinous"]					= this.cbIsContinous.Checked;
					if(bNew)
					{
						dr["Frame"]							= 0;
						dr["Comments"]						= dsObs.Tables["Codes"].Rows.Find(dr["Code"])["Comments"].ToString();
					}
					
					try
					{
						dr["ClockFromAt"]=Convert.ToInt32(this.tbClockFrom.Text);
					}
					catch
					{
						dr["ClockFromAt"] = 0;
					}
					try
					{
						dr["ClockFromTo"] = Convert.ToInt32(this.tbClockTo.Text);
					}
					catch
					{
						dr["ClockFromTo"] = 0;
					}
					try
					{
						dr["Percentage"] = Convert.ToInt32(this.tbPercentage.Text);
					}
					catch
					{
						dr["Percentage"] = 0;
					}
					try
					{
						dr["mm1"] = Convert.ToInt32(this.tbMM1Value.Text);
					}
					catch
					{
						dr["mm1"] = 0;
					}
					try
					{
						dr["mm2"] = Convert.ToInt32(this.tbMM2Value.Text);
					}
					catch
					{
						dr["mm2"] = 0;
					}
					try
					{
						dr["DefectEnd"] = Convert.ToDecimal(this.tbFinishM.Text);
					}
					catch
					{
						dr["DefectEnd"] = 0;
					}
					dsMain.Tables["Observations"].LoadDataRow(dr.ItemArray, false);
					if(this.sOldCode!="")
						DataManager.UpdateObservationRef(this.sOldCode, false);	
					DataManager.UpdateObservationRef(lvCodes.SelectedItems[0].Text, true);
					if(bNode)
						if(bStart)
							dsMain.Tables["Headers"].Rows.Find(nHeaderIndex)["StartNodeType"] = lvCodes.SelectedItems[0].Text;
						else
							dsMain.Tables["Headers"].Rows.Find(nHeaderIndex)["EndNodeType"] = lvCodes.SelectedItems[0].Text;
					this.DialogResult = DialogResult.Retry;
					this.Hide();
				}
			}				
			catch(Exception exp)
			{
				MessageBox.Show("The following error was raised : " + exp.Message);
			}
		}

		private void cbCancel_Click(object sender, System.EventArgs e)
		{
			// Nothing has been written to dsMain at this point, since the row is only changed on
			// save.
			this.DialogResult = DialogResult.Cancel;
		}

        /// <summary>
        /// Looks for an exact match with the list's visible codes; the box upper-cases input.
        /// Selecting a code moves focus to the list, so focus and the caret are put back here to
        /// let typing continue.
        /// </summary>
        private void tbQuickCode_TextChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lvCodes.Items)
            {
                if (item.Text == tbQuickCode.Text)
                {
                    item.Selected = true;
                    item.EnsureVisible();
                    this.tbQuickCode.Focus();
                    tbQuickCode.SelectionStart = tbQuickCode.Text.Length;
                    break;
                }
            }
        }

        private void label15_Enter(object sender, EventArgs e)
        {
            tbQuickCode.Focus();
        }
        #endregion


    }
}
