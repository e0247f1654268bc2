/*
 * Dialog that lets the user pick an output kind (printed report, précis, HTML pages or a Word
 * mail-merge document), a range of headers and a grade band, then builds that output from the
 * owner form's project data. Each output kind has a nested builder class whose Work method runs on
 * a background thread. Meanwhile the dialog disables itself and polls the builder's public
 * complete, success, error and action fields every 100 ms, pumping messages so a busy form can
 * show progress. Page and printer settings chosen through the setup buttons are kept in form
 * fields and handed both to the builders and to the finished document before printing or preview.
 * Each builder prepares its output folder in Init before anything else, gathers data through
 * DataManager, and then writes HTML files, lays out a ReportDocument through a ReportBuilder, or
 * drives Word.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data;
using System.IO;
using System.Threading;

using Word = Microsoft.Office.Interop.Word;
using SATUtils;
using ReportPrinting;
using ImageResize;


namespace Lorvolia
{
	/// <summary>
	/// Summary description for frmReportManager.
	/// </summary>
	public partial class frmReportManager : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cboxType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox gbRange;
		private System.Windows.Forms.GroupBox gbOrdering;
		private System.Windows.Forms.Button cbGenerate;
		private System.Windows.Forms.NumericUpDown nudGradeEnd;
		private System.Windows.Forms.NumericUpDown nudGradeStart;
		private System.Windows.Forms.ComboBox cboxOrderObs;
		private System.Windows.Forms.ComboBox cboxOrderHeaders;
		private System.Windows.Forms.Button cbCancel;
		private System.Windows.Forms.ComboBox cboxStartNode;
		private System.Windows.Forms.ComboBox cboxEndNode;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox gbPrint;
		private System.Windows.Forms.Button cbPageSetup;
		private System.Windows.Forms.Button cbPrintSetup;
		private System.Windows.Forms.GroupBox gbReportOptions;
		private System.Windows.Forms.GroupBox gbMailOptions;
		private System.Windows.Forms.CheckBox cbLogo;
		private System.Windows.Forms.CheckBox cbAddress;
		private System.Windows.Forms.CheckBox cbSitePlan;
		private System.Windows.Forms.CheckBox cbObsImages;
		private System.Windows.Forms.CheckBox cbPerMeter;
		private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.Button cbPreview;
		private System.Windows.Forms.CheckBox cbPipeChart;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Re-entrancy guard shared by the start-node handler and both grade handlers. Each sets it
		/// while changing other controls, so the change events those changes raise return at once
		/// instead of running the handler again.
		/// </summary>
		private bool bLock=false;
		private System.Windows.Forms.RadioButton rbImagesInLine;
		private System.Windows.Forms.RadioButton rbImagesAtBack;

		/// <summary>
		/// Page settings chosen in Page Setup. They are passed to the report and précis builders
		/// and assigned to the finished document before it prints or previews, so a choice lasts
		/// for the life of this dialog.
		/// </summary>
		private PageSettings pSettings =new PageSettings();
		/// <summary>
		/// Printer chosen in Print Setup, shared in the same way as the page settings.
		/// </summary>
		private PrinterSettings prSettings=new PrinterSettings();
		private System.Windows.Forms.CheckBox cbObservationSpecifics;
		/// <summary>
		/// Preview dialog whose Closing handler disposes the pd document and re-enables this form.
		/// </summary>
		private System.Windows.Forms.PrintPreviewDialog pp;
		private System.Drawing.Printing.PrintDocument pd;

		/// <summary>
		/// Owner must be set to the main form before the dialog loads, since Load and every
		/// generate path cast Owner to frmMain to reach the project data.
		/// </summary>
		public frmReportManager(string sType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Text that equals none of the type list items reaches the final else branches, which
			// handle Precis.
			cboxType.Text=sType;
		}

		/// <summary>
		/// Enables only the option groups that the selected output kind reads. Report uses range,
		/// ordering, report options and preview; Mail Merge uses range and mail options; HTML uses
		/// none of them and exports every header; any other text is treated as Precis, which uses
		/// range and preview.
		/// </summary>
		private void SetOptions()
		{

			if(cboxType.Text=="HTML")
			{
				gbOrdering.Enabled=false;
				gbMailOptions.Enabled=false;
				gbReportOptions.Enabled=false;
				gbRange.Enabled=false;
				cbPreview.Enabled = false;
			}
			else if(cboxType.Text=="Report")
			{
				gbOrdering.Enabled=true;
				gbRange.Enabled=true;
				gbMailOptions.Enabled=false;
				gbReportOptions.Enabled=true;
				cbPreview.Enabled = true;
			}
			else if(cboxType.Text=="Mail Merge")
			{
				gbOrdering.Enabled=false;
				gbMailOptions.Enabled=true;
				gbReportOptions.Enabled=false;
				gbRange.Enabled=true;
				cbPreview.Enabled = false;
			}
			else //Precis
			{	
				gbOrdering.Enabled=false;
				gbRange.Enabled=true;
				gbMailOptions.Enabled=false;
				gbReportOptions.Enabled=false;
				cbPreview.Enabled = true;
			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmReportManager));
			this.gbRange = new System.Windows.Forms.GroupBox();
			this.cboxEndNode = new System.Windows.Forms.ComboBox();
			this.cboxStartNode = new System.Windows.Forms.ComboBox();
			this.nudGradeEnd = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.nudGradeStart = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.gbOrdering = new System.Windows.Forms.GroupBox();
			this.cboxOrderObs = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cboxOrderHeaders = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cbCancel = new System.Windows.Forms.Button();
			this.cbGenerate = new System.Windows.Forms.Button();
			this.cboxType = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.gbPrint = new System.Windows.Forms.GroupBox();
			this.cbPageSetup = new System.Windows.Forms.Button();
			this.cbPrintSetup = new System.Windows.Forms.Button();
			this.gbReportOptions = new System.Windows.Forms.GroupBox();
			this.cbObservationSpecifics = new System.Windows.Forms.CheckBox();
			this.rbImagesAtBack = new System.Windows.Forms.RadioButton();
			this.rbImagesInLine = new System.Windows.Forms.RadioButton();
			this.cbPipeChart = new System.Windows.Forms.CheckBox();
			this.cbPerMeter = new System.Windows.Forms.CheckBox();
			this.cbObsImages = new System.Windows.Forms.CheckBox();
			this.cbSitePlan = new System.Windows.Forms.CheckBox();
			this.gbMailOptions = new System.Windows.Forms.GroupBox();
			this.cbLogo = new System.Windows.Forms.CheckBox();
			this.cbAddress = new System.Windows.Forms.CheckBox();
			this.printDocument1 = new System.Drawing.Printing.PrintDocument();
			this.cbPreview = new System.Windows.Forms.Button();
			this.gbRange.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudGradeEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudGradeStart)).BeginInit();
			this.gbOrdering.SuspendLayout();
			this.gbPrint.SuspendLayout();
			this.gbReportOptions.SuspendLayout();
			this.gbMailOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbRange
			// 
			this.gbRange.BackColor = System.Drawing.SystemColors.ControlLight;
			this.gbRange.Controls.Add(this.cboxEndNode);
			this.gbRange.Controls.Add(this.cboxStartNode);
			this.gbRange.Controls.Add(this.nudGradeEnd);
			this.gbRange.Controls.Add(this.label2);
			this.gbRange.Controls.Add(this.label1);
			this.gbRange.Controls.Add(this.nudGradeStart);
			this.gbRange.Controls.Add(this.label3);
			this.gbRange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gbRange.Location = new System.Drawing.Point(16, 56);
			this.gbRange.Name = "gbRange";
			this.gbRange.Size = new System.Drawing.Size(560, 56);
			this.gbRange.TabIndex = 2;
			this.gbRange.TabStop = false;
			this.gbRange.Text = "Report Range";
			// 
			// cboxEndNode
			// 
			this.cboxEndNode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboxEndNode.Location = new System.Drawing.Point(152, 32);
			this.cboxEndNode.Name = "cboxEndNode";
			this.cboxEndNode.Size = new System.Drawing.Size(96, 21);
			this.cboxEndNode.TabIndex = 2;
			// 
			// cboxStartNode
			// 
			this.cboxStartNode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboxStartNode.Location = new System.Drawing.Point(16, 32);
			this.cboxStartNode.Name = "cboxStartNode";
			this.cboxStartNode.Size = new System.Drawing.Size(96, 21);
			this.cboxStartNode.TabIndex = 1;
			this.cboxStartNode.SelectedIndexChanged += new System.EventHandler(this.cboxStartNode_SelectedIndexChanged);
			// 
			// nudGradeEnd
			// 
			this.nudGradeEnd.Location = new System.Drawing.Point(392, 32);
			this.nudGradeEnd.Maximum = new System.Decimal(new int[] {
																		5,
																		0,
																		0,
																		0});
			this.nudGradeEnd.Name = "nudGradeEnd";
			this.nudGradeEnd.Size = new System.Drawing.Size(56, 20);
			this.nudGradeEnd.TabIndex = 4;
			this.nudGradeEnd.Value = new System.Decimal(new int[] {
																	  5,
																	  0,
																	  0,
																	  0});
			this.nudGradeEnd.ValueChanged += new System.EventHandler(this.nudGradeEnd_ValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(120, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(16, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "to";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Start node to End node";
			// 
			// nudGradeStart
			// 
			this.nudGradeStart.Location = new System.Drawing.Point(304, 32);
			this.nudGradeStart.Maximum = new System.Decimal(new int[] {
																		  5,
																		  0,
																		  0,
																		  0});
			this.nudGradeStart.Name = "nudGradeStart";
			this.nudGradeStart.Size = new System.Drawing.Size(56, 20);
			this.nudGradeStart.TabIndex = 3;
			this.nudGradeStart.ValueChanged += new System.EventHandler(this.nudGradeStart_ValueChanged);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label3.Location = new System.Drawing.Point(304, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(216, 24);
			this.label3.TabIndex = 5;
			this.label3.Text = "Report only Observations Between Grades";
			// 
			// gbOrdering
			// 
			this.gbOrdering.BackColor = System.Drawing.SystemColors.ControlLight;
			this.gbOrdering.Controls.Add(this.cboxOrderObs);
			this.gbOrdering.Controls.Add(this.label6);
			this.gbOrdering.Controls.Add(this.cboxOrderHeaders);
			this.gbOrdering.Controls.Add(this.label5);
			this.gbOrdering.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gbOrdering.Location = new System.Drawing.Point(280, 120);
			this.gbOrdering.Name = "gbOrdering";
			this.gbOrdering.Size = new System.Drawing.Size(296, 112);
			this.gbOrdering.TabIndex = 3;
			this.gbOrdering.TabStop = false;
			this.gbOrdering.Text = "Ordering";
			// 
			// cboxOrderObs
			// 
			this.cboxOrderObs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboxOrderObs.Items.AddRange(new object[] {
															  "Position",
															  "Observation Index",
															  "Code",
															  "Grade"});
			this.cboxOrderObs.Location = new System.Drawing.Point(16, 80);
			this.cboxOrderObs.Name = "cboxOrderObs";
			this.cboxOrderObs.Size = new System.Drawing.Size(264, 21);
			this.cboxOrderObs.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(136, 16);
			this.label6.TabIndex = 2;
			this.label6.Text = "Order Observations By:";
			// 
			// cboxOrderHeaders
			// 
			this.cboxOrderHeaders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboxOrderHeaders.Items.AddRange(new object[] {
																  "Header Index",
																  "Location",
																  "Road",
																  "Start Ref",
																  "End Ref",
																  "Start Node Type",
																  "End Node Type",
																  "Flow",
																  "Weather",
																  "Length",
																  "Width",
																  "Lining",
																  "Shape",
																  "Material",
																  "Use",
																  "Purpose",
																  "Job Number"});
			this.cboxOrderHeaders.Location = new System.Drawing.Point(16, 40);
			this.cboxOrderHeaders.Name = "cboxOrderHeaders";
			this.cboxOrderHeaders.Size = new System.Drawing.Size(264, 21);
			this.cboxOrderHeaders.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 16);
			this.label5.TabIndex = 0;
			this.label5.Text = "Order Lines By:";
			// 
			// cbCancel
			// 
			this.cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbCancel.Location = new System.Drawing.Point(496, 336);
			this.cbCancel.Name = "cbCancel";
			this.cbCancel.TabIndex = 5;
			this.cbCancel.Text = "&Close";
			this.cbCancel.Click += new System.EventHandler(this.cbCancel_Click);
			// 
			// cbGenerate
			// 
			this.cbGenerate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbGenerate.Location = new System.Drawing.Point(400, 336);
			this.cbGenerate.Name = "cbGenerate";
			this.cbGenerate.TabIndex = 4;
			this.cbGenerate.Text = "&Generate";
			this.cbGenerate.Click += new System.EventHandler(this.cbGenerate_Click);
			// 
			// cboxType
			// 
			this.cboxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboxType.Items.AddRange(new object[] {
														  "Report",
														  "Precis",
														  "HTML",
														  "Mail Merge"});
			this.cboxType.Location = new System.Drawing.Point(96, 24);
			this.cboxType.Name = "cboxType";
			this.cboxType.Size = new System.Drawing.Size(224, 21);
			this.cboxType.TabIndex = 1;
			this.cboxType.SelectedIndexChanged += new System.EventHandler(this.cboxType_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 24);
			this.label4.TabIndex = 5;
			this.label4.Text = "Report Type";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 320);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(200, 50);
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// gbPrint
			// 
			this.gbPrint.Controls.Add(this.cbPageSetup);
			this.gbPrint.Controls.Add(this.cbPrintSetup);
			this.gbPrint.Location = new System.Drawing.Point(336, 8);
			this.gbPrint.Name = "gbPrint";
			this.gbPrint.Size = new System.Drawing.Size(240, 48);
			this.gbPrint.TabIndex = 7;
			this.gbPrint.TabStop = false;
			this.gbPrint.Text = "Printer Settings";
			// 
			// cbPageSetup
			// 
			this.cbPageSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbPageSetup.Location = new System.Drawing.Point(120, 16);
			this.cbPageSetup.Name = "cbPageSetup";
			this.cbPageSetup.TabIndex = 10;
			this.cbPageSetup.Text = "Page Setup";
			this.cbPageSetup.Click += new System.EventHandler(this.cbPageSetup_Click);
			// 
			// cbPrintSetup
			// 
			this.cbPrintSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbPrintSetup.Location = new System.Drawing.Point(24, 16);
			this.cbPrintSetup.Name = "cbPrintSetup";
			this.cbPrintSetup.TabIndex = 9;
			this.cbPrintSetup.Text = "Print Setup";
			this.cbPrintSetup.Click += new System.EventHandler(this.cbPrintSetup_Click);
			// 
			// gbReportOptions
			// 
			this.gbReportOptions.Controls.Add(this.cbObservationSpecifics);
			this.gbReportOptions.Controls.Add(this.rbImagesAtBack);
			this.gbReportOptions.Controls.Add(this.rbImagesInLine);
			this.gbReportOptions.Controls.Add(this.cbPipeChart);
			this.gbReportOptions.Controls.Add(this.cbPerMeter);
			this.gbReportOptions.Controls.Add(this.cbObsImages);
			this.gbReportOptions.Controls.Add(this.cbSitePlan);
			this.gbReportOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gbReportOptions.Location = new System.Drawing.Point(16, 120);
			this.gbReportOptions.Name = "gbReportOptions";
			this.gbReportOptions.Size = new System.Drawing.Size(256, 192);
			this.gbReportOptions.TabIndex = 8;
			this.gbReportOptions.TabStop = false;
			this.gbReportOptions.Text = "Report Options";
			// 
			// cbObservationSpecifics
			// 
			this.cbObservationSpecifics.Checked = true;
			this.cbObservationSpecifics.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbObservationSpecifics.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbObservationSpecifics.Location = new System.Drawing.Point(8, 16);
			this.cbObservationSpecifics.Name = "cbObservationSpecifics";
			this.cbObservationSpecifics.Size = new System.Drawing.Size(240, 16);
			this.cbObservationSpecifics.TabIndex = 11;
			this.cbObservationSpecifics.Text = "Include Observation Specifics";
			this.cbObservationSpecifics.CheckedChanged += new System.EventHandler(this.cbObservationSpecifics_CheckedChanged);
			// 
			// rbImagesAtBack
			// 
			this.rbImagesAtBack.Checked = true;
			this.rbImagesAtBack.Location = new System.Drawing.Point(40, 88);
			this.rbImagesAtBack.Name = "rbImagesAtBack";
			this.rbImagesAtBack.Size = new System.Drawing.Size(208, 24);
			this.rbImagesAtBack.TabIndex = 10;
			this.rbImagesAtBack.TabStop = true;
			this.rbImagesAtBack.Text = "As Section at End of Report";
			// 
			// rbImagesInLine
			// 
			this.rbImagesInLine.Location = new System.Drawing.Point(40, 64);
			this.rbImagesInLine.Name = "rbImagesInLine";
			this.rbImagesInLine.Size = new System.Drawing.Size(208, 24);
			this.rbImagesInLine.TabIndex = 9;
			this.rbImagesInLine.Text = "In Line With Observation Specifics";
			// 
			// cbPipeChart
			// 
			this.cbPipeChart.Checked = true;
			this.cbPipeChart.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbPipeChart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbPipeChart.Location = new System.Drawing.Point(8, 168);
			this.cbPipeChart.Name = "cbPipeChart";
			this.cbPipeChart.Size = new System.Drawing.Size(240, 16);
			this.cbPipeChart.TabIndex = 8;
			this.cbPipeChart.Text = "Include Pipe Chart";
			// 
			// cbPerMeter
			// 
			this.cbPerMeter.Checked = true;
			this.cbPerMeter.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbPerMeter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbPerMeter.Location = new System.Drawing.Point(8, 144);
			this.cbPerMeter.Name = "cbPerMeter";
			this.cbPerMeter.Size = new System.Drawing.Size(240, 16);
			this.cbPerMeter.TabIndex = 6;
			this.cbPerMeter.Text = "Include Per M per MM Per Line Report";
			// 
			// cbObsImages
			// 
			this.cbObsImages.Checked = true;
			this.cbObsImages.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbObsImages.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbObsImages.Location = new System.Drawing.Point(8, 40);
			this.cbObsImages.Name = "cbObsImages";
			this.cbObsImages.Size = new System.Drawing.Size(240, 16);
			this.cbObsImages.TabIndex = 5;
			this.cbObsImages.Text = "Include Observation Images";
			this.cbObsImages.CheckedChanged += new System.EventHandler(this.cbObsImages_CheckedChanged);
			// 
			// cbSitePlan
			// 
			this.cbSitePlan.Checked = true;
			this.cbSitePlan.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbSitePlan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbSitePlan.Location = new System.Drawing.Point(8, 120);
			this.cbSitePlan.Name = "cbSitePlan";
			this.cbSitePlan.Size = new System.Drawing.Size(240, 16);
			this.cbSitePlan.TabIndex = 4;
			this.cbSitePlan.Text = "Include Site Plan Image";
			// 
			// gbMailOptions
			// 
			this.gbMailOptions.Controls.Add(this.cbLogo);
			this.gbMailOptions.Controls.Add(this.cbAddress);
			this.gbMailOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gbMailOptions.Location = new System.Drawing.Point(280, 240);
			this.gbMailOptions.Name = "gbMailOptions";
			this.gbMailOptions.Size = new System.Drawing.Size(296, 72);
			this.gbMailOptions.TabIndex = 9;
			this.gbMailOptions.TabStop = false;
			this.gbMailOptions.Text = "Mail Merge Options";
			// 
			// cbLogo
			// 
			this.cbLogo.Checked = true;
			this.cbLogo.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbLogo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbLogo.Location = new System.Drawing.Point(8, 40);
			this.cbLogo.Name = "cbLogo";
			this.cbLogo.Size = new System.Drawing.Size(240, 16);
			this.cbLogo.TabIndex = 1;
			this.cbLogo.Text = "Include Contractor Logo";
			// 
			// cbAddress
			// 
			this.cbAddress.Checked = true;
			this.cbAddress.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbAddress.Location = new System.Drawing.Point(8, 16);
			this.cbAddress.Name = "cbAddress";
			this.cbAddress.Size = new System.Drawing.Size(240, 16);
			this.cbAddress.TabIndex = 0;
			this.cbAddress.Text = "Include Contractor Address";
			// 
			// cbPreview
			// 
			this.cbPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbPreview.Location = new System.Drawing.Point(304, 336);
			this.cbPreview.Name = "cbPreview";
			this.cbPreview.TabIndex = 10;
			this.cbPreview.Text = "&Preview";
			this.cbPreview.Click += new System.EventHandler(this.cbPreview_Click);
			// 
			// frmReportManager
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cbCancel;
			this.ClientSize = new System.Drawing.Size(592, 372);
			this.Controls.Add(this.cbPreview);
			this.Controls.Add(this.gbMailOptions);
			this.Controls.Add(this.gbReportOptions);
			this.Controls.Add(this.gbPrint);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cboxType);
			this.Controls.Add(this.cbGenerate);
			this.Controls.Add(this.cbCancel);
			this.Controls.Add(this.gbOrdering);
			this.Controls.Add(this.gbRange);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmReportManager";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Report Manager";
			this.Load += new System.EventHandler(this.frmReportManager_Load);
			this.gbRange.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudGradeEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudGradeStart)).EndInit();
			this.gbOrdering.ResumeLayout(false);
			this.gbPrint.ResumeLayout(false);
			this.gbReportOptions.ResumeLayout(false);
			this.gbMailOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the start and end lists from headers with a non-negative HeaderIndex, in
		/// HeaderIndex order, so a start list position is the position the builders receive as st.
		/// Selecting the first start node raises the start handler, which replaces the end list
		/// with the headers from that node on.
		/// </summary>
		private void frmReportManager_Load(object sender, System.EventArgs e)
		{
			Utils.DisableCloseButton(Handle.ToInt32());
			SetOptions();
			frmMain main=(frmMain)Owner;
			foreach (DataRow dr in main.dsMain.Tables["Headers"].Select("HeaderIndex > -1","HeaderIndex"))
			{
				cboxStartNode.Items.Add(dr["StartRef"].ToString());
				cboxEndNode.Items.Add(dr["EndRef"].ToString());
			}
			if(cboxStartNode.Items.Count>0)
				cboxStartNode.SelectedIndex=0;
			// Both ordering lists start on their first entry, Header Index and Position, so the
			// report builders always receive a non-empty sort text.
			cboxOrderHeaders.SelectedIndex=0;
			cboxOrderObs.SelectedIndex=0;

		}

		/// <summary>
		/// Re-applies the enabled option groups whenever the output kind changes.
		/// </summary>
		private void cboxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetOptions();
		}

		/// <summary>
		/// Returns false when no printer is installed; every print, setup and preview path checks
		/// this first because each needs a printer's settings.
		/// </summary>
		private bool IsPrinter()
		{
			if(PrinterSettings.InstalledPrinters.Count<1)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Runs the builder for the selected output kind and then finishes the result: HTML opens
		/// Explorer on the export folder, Report and Precis print at once, and Mail Merge closes
		/// the dialog with OK. Each branch disables the form, starts the builder's Work on a new
		/// thread and loops until complete is set, copying the builder's action text into the busy
		/// form.
		/// </summary>
		private void cbGenerate_Click(object sender, System.EventArgs e)
		{

			frmMain main=(frmMain)Owner;

			if(cboxType.Text=="HTML")
			{
				//Output Dialog
				FolderBrowserDialog fDlg=new FolderBrowserDialog();
				// The folder dialog opens at the project folder; BuildHTML.Init then writes into a
				// project-named HTML subfolder beneath whatever folder is picked.
				fDlg.SelectedPath=main.ActivePrj.strLocation;
				if(fDlg.ShowDialog()== DialogResult.OK)
				{

					frmBusy frm=new frmBusy("Generating Report","If the reports that you are generating are very large you can manually delete the videos from the report folder.",true);
					frm.Show();
					BuildHTML build=new BuildHTML(fDlg.SelectedPath,main.ActivePrj);
					build.action="Generating HTML";
					Thread work;
					try
					{
						// Disabling the form stops clicks from starting a second build while
						// Application.DoEvents below keeps handling messages.
						Enabled=false;
						work=new Thread(new ThreadStart(build.Work));
						work.Start();
						// Work sets complete on both success and failure, so this loop ends either
						// way; success and error are read only after complete is true.
						while(!build.complete)
						{
							Application.DoEvents();
							frm.Task=build.action;
							Thread.Sleep(100);
						}

						// A builder failure is rethrown here so that one catch shows the message
						// and the finally always closes the busy form.
						if(!build.success)
							throw new Exception(build.error);

					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					finally
					{
						frm.Close();
						Enabled=true;
					}
					string winDir=Environment.GetEnvironmentVariable("windir");
					try
					{
						// Collapses doubled backslashes in the export path before it is passed to
						// Explorer. A failure to start Explorer is ignored because the files have
						// already been written.
						build.destination=build.destination.Replace(@"\\",@"\");
						System.Diagnostics.Process.Start(winDir+"\\explorer.exe",build.destination +"\\");
					}
					catch{}
				}
			}
			else if(cboxType.Text.ToLower()=="report")
			{
				if(!IsPrinter())
				{
					MessageBox.Show("There is currently no printer installed on the system.\nPlease check your printer connection and try again.");
					return;
				}
				frmBusy frm=new frmBusy("Generating Report","When your report has finished generating it will print",true);
				frm.Show();
				int st = cboxStartNode.SelectedIndex;
				// The end list holds the headers from the chosen start header on, so its index is
				// treated as an offset from st. Example: start index 2 and end index 1 give st = 2
				// and en = 3, covering the third and fourth headers.
				int en = st + cboxEndNode.SelectedIndex;
				// Ordering texts come from the two combo boxes and the grade band from the
				// spinners; the checkbox and radio button states choose which sections the report
				// contains.
				BuildReport2 build=new BuildReport2(main.ActivePrj,st,en,cboxOrderHeaders.Text,cboxOrderObs.Text, 
													pSettings,prSettings,(int)nudGradeStart.Value,(int)nudGradeEnd.Value,
													cbObsImages.Checked,cbSitePlan.Checked,cbPerMeter.Checked,cbPipeChart.Checked,cbObservationSpecifics.Checked,
													rbImagesAtBack.Checked,rbImagesInLine.Checked);
				build.action="Generating Report";
				Thread work;
				try
				{
					Enabled=false;
					work=new Thread(new ThreadStart(build.Work));
					work.Start();
					while(!build.complete)
					{
						Application.DoEvents();
						frm.Task=build.action;
						Thread.Sleep(100);
					}

					if(!build.success)
						throw new Exception(build.error);

				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					frm.Close();
				}
				// The document is printed only after a successful build. Printer and page settings
				// are assigned just before Print so the output uses the Print Setup and Page Setup
				// choices.
				if(build.success)
				{
					//Printing
					build.doc.PrinterSettings=prSettings;
					build.doc.DefaultPageSettings=pSettings;
					build.doc.Print();

					//GDI leak issue with Pictures.
					try
					{
						build.doc.Dispose();
						// Dropping the reference before GC.Collect lets the document's images be
						// reclaimed straight away.
						build.doc=null;
						GC.Collect();
					}
					catch{}
				}
			}
			else if (cboxType.Text.ToLower()=="mail merge")
			{
				
				// Word is started and quit here only to show that Word and its interop assemblies
				// are usable, before the busy form appears.
				if(!IsWordInterop())
				{
					MessageBox.Show("There are currently no compatible Microsoft Word Interop Assemblies on this system.\nPlease check you are using an up to date version of Microsoft Office.");
					return;
				}
				
				frmBusy frm=new frmBusy("Generating Word Document","When your report has finished generating it will display in Word",true);
				frm.Show();
				int st = cboxStartNode.SelectedIndex;
				int en = st + cboxEndNode.SelectedIndex;
				
				// Mail merge takes the range, the grade band and the logo and address choices, but
				// not the report section options.
				BuildDoc build=new BuildDoc(main.ActivePrj,st,en,cboxOrderHeaders.Text,cboxOrderObs.Text,(int)nudGradeStart.Value,(int)nudGradeEnd.Value,cbLogo.Checked,cbAddress.Checked);
				build.action="Generating Document";
				Thread work;
				try
				{
					Enabled=false;
					work=new Thread(new ThreadStart(build.Work));
					work.Start();
					while(!build.complete)
					{
						Application.DoEvents();
						frm.Task=build.action;
						Thread.Sleep(100);
					}

					if(!build.success)
						throw new Exception(build.error);

				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					frm.Close();

				}
				// When the dialog was shown with ShowDialog, setting DialogResult closes it and
				// returns OK to the caller once the Word document is built.
				if(build.success)
				{
					DialogResult=DialogResult.OK;
				}
			}
			else //Precis
			{
				if(!IsPrinter())
				{
					MessageBox.Show("There is currently no printer installed on the system.\nPlease check your printer connection and try again.");
					return;
				}
				frmBusy frm=new frmBusy("Generating Precis","When your report has finished generating it will display in print preview",true);
				frm.Show();
				int st = cboxStartNode.SelectedIndex;
				int en = st + cboxEndNode.SelectedIndex;
				// A précis takes only the header range, the grade band and the print settings;
				// ordering and section choices do not apply.
				BuildPrecis build=new BuildPrecis(main.ActivePrj,st,en,pSettings,prSettings,(int)nudGradeStart.Value,(int)nudGradeEnd.Value);
				build.action="Generating Precis";
				Thread work;
				try
				{
					Enabled=false;
					work=new Thread(new ThreadStart(build.Work));
					work.Start();
					while(!build.complete)
					{
						Application.DoEvents();
						frm.Task=build.action;
						Thread.Sleep(100);
					}

					if(!build.success)
						throw new Exception(build.error);

				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					frm.Close();
				}
				if(build.success)
				{
					//Printing
					build.doc.PrinterSettings=prSettings;
					build.doc.DefaultPageSettings=pSettings;
					build.doc.Print();

					//GDI leak issue with Pictures.
					try
					{
						build.doc.Dispose();
						build.doc=null;
						GC.Collect();
					}
					catch{}

				}
			}
			// Re-enables the form after every branch, including the Report, Mail Merge and Precis
			// paths, whose finally blocks close only the busy form.
			Enabled=true;
			cbGenerate.Enabled=true;
		}

		/// <summary>
		/// Returns false when creating a Word application object throws, as happens when Word or
		/// its interop assemblies are missing. A created instance is quit without saving, and
		/// errors from Quit are ignored because creation alone has already shown that Word is
		/// available.
		/// </summary>
		private bool IsWordInterop()
		{

			bool r=true;
			try
			{
				Word.Application wrdApp=new Microsoft.Office.Interop.Word.ApplicationClass();
				try
				{
					object oSave=false;
					object oMissing=System.Reflection.Missing.Value;
					((Word._Application)wrdApp).Quit(ref oSave,ref oMissing,ref oMissing);
				}
				catch{}
				wrdApp=null;
			}
			catch
			{
				r=false;
			}
			return r;
		}
		
		/// <summary>
		/// Rebuilds the end list from the selected start header on and selects its last entry, so a
		/// new start choice defaults to reporting through the final header. bLock keeps this
		/// handler from re-entering, and the finally clears the guard even when the lookup fails.
		/// </summary>
		private void cboxStartNode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(!bLock)
				{
					bLock=true;
					frmMain main=(frmMain)Owner;
					cboxEndNode.Items.Clear();
					// The start header is found by its position in the HeaderIndex-ordered list the
					// start list was filled from. The index is lowered by one so that "HeaderIndex >"
					// also includes the start header itself. A selection with no header throws, and
					// the empty catch leaves the end list empty.
					int indStart=(int)main.dsMain.Tables["Headers"].Select("HeaderIndex > -1","HeaderIndex")[cboxStartNode.SelectedIndex]["HeaderIndex"];
					indStart--;
					foreach (DataRow dr in main.dsMain.Tables["Headers"].Select("HeaderIndex > "+indStart))
					{
						cboxEndNode.Items.Add(dr["EndRef"].ToString());
					}
					if(cboxEndNode.Items.Count>0)
						cboxEndNode.SelectedIndex=(cboxEndNode.Items.Count-1);
				}
			}
			catch
			{
			}
			finally
			{
				bLock=false;
			}
		}

		/// <summary>
		/// Keeps the grade band ordered when the lower grade moves: if the lower grade passes the
		/// upper one, the upper grade is raised to match. Example: with an end of 2, moving the
		/// start to 3 sets the end to 3. A value above 5 pulls both spinners back to 5, and bLock
		/// stops the end spinner's handler from running during these changes.
		/// </summary>
		private void nudGradeStart_ValueChanged(object sender, System.EventArgs e)
		{
			//Check grades
			if(!bLock)
			{
				bLock=true;
				if(nudGradeEnd.Value<nudGradeStart.Value && nudGradeStart.Value<6)
					nudGradeEnd.Value=nudGradeStart.Value;
				else if(nudGradeStart.Value>5)
				{
					nudGradeStart.Value=5;
					nudGradeEnd.Value=5;	
				}
				bLock=false;
			}
		}

		/// <summary>
		/// When the upper grade is lowered below the lower grade, it is pushed back up to the lower
		/// grade. Example: with a start of 3, setting the end to 2 returns it to 3. Values above 5
		/// are capped at 5.
		/// </summary>
		private void nudGradeEnd_ValueChanged(object sender, System.EventArgs e)
		{
			//Check grades
			if(!bLock)
			{
				bLock=true;
				if(nudGradeEnd.Value<nudGradeStart.Value && nudGradeStart.Value<6)
					nudGradeEnd.Value=nudGradeStart.Value;
				else if(nudGradeEnd.Value>5)
					nudGradeEnd.Value=5;
				bLock=false;
			}
		}

		/// <summary>
		/// Opens the print dialog on the stored printer settings and keeps the edited settings only
		/// if the user confirms; cancelling keeps the earlier choice.
		/// </summary>
		private void cbPrintSetup_Click(object sender, System.EventArgs e)
		{
			if(!IsPrinter())
			{
				MessageBox.Show("There is currently no printer installed on the system.\nPlease check your printer connection and try again.");
				return;
			}

			PrintDialog pDlg=new PrintDialog();
			pDlg.PrinterSettings=prSettings;
			if(pDlg.ShowDialog()==DialogResult.OK)
			{
				prSettings=pDlg.PrinterSettings;
			}
		}

		/// <summary>
		/// Opens the page setup dialog on the stored page settings and keeps the result only on OK.
		/// </summary>
		private void cbPageSetup_Click(object sender, System.EventArgs e)
		{
			if(!IsPrinter())
			{
				MessageBox.Show("There is currently no printer installed on the system.\nPlease check your printer connection and try again.");
				return;
			}

			PageSetupDialog pDlg=new PageSetupDialog();
			pDlg.PageSettings=pSettings;
			if(pDlg.ShowDialog()==DialogResult.OK)
			{
				pSettings=pDlg.PageSettings;
			}
		}

		/// <summary>
		/// Disposes the pd document when the preview closes. Even if that fails, the form is
		/// re-enabled, and the Generate button is enabled afterwards.
		/// </summary>
		private void pp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				pd.Dispose();
				pd=null;
			}
			catch
			{}
			finally
			{
				Enabled=true;
			}
			cbGenerate.Enabled=true;
		}

		/// <summary>
		/// Builds a Report or Precis with the same settings as Generate, but shows it in
		/// frmPrintPreview instead of printing. The document is disposed once the preview closes.
		/// If the preview returns Yes, the form is re-enabled first, because a button on a disabled
		/// form does not respond to PerformClick, and Generate then builds and prints the document
		/// again.
		/// </summary>
		private void cbPreview_Click(object sender, System.EventArgs e)
		{

			frmMain main=(frmMain)Owner;
			if(cboxType.Text.ToLower()=="report")
			{
				if(!IsPrinter())
				{
					MessageBox.Show("There is currently no printer installed on the system.\nPlease check your printer connection and try again.");
					return;
				}
				frmBusy frm=new frmBusy("Generating Report","When your report has finished generating it will display in print preview",true);
				frm.Show();
				int st = cboxStartNode.SelectedIndex;
				int en = st + cboxEndNode.SelectedIndex;
				BuildReport2 build=new BuildReport2(main.ActivePrj,st,en,cboxOrderHeaders.Text,cboxOrderObs.Text, 
													pSettings,prSettings,(int)nudGradeStart.Value,(int)nudGradeEnd.Value,
													cbObsImages.Checked,cbSitePlan.Checked,cbPerMeter.Checked,cbPipeChart.Checked,cbObservationSpecifics.Checked,
													rbImagesAtBack.Checked,rbImagesInLine.Checked);
				build.action="Generating Report";
				Thread work;
				try
				{
					Enabled=false;
					work=new Thread(new ThreadStart(build.Work));
					work.Start();
					while(!build.complete)
					{
						Application.DoEvents();
						frm.Task=build.action;
						Thread.Sleep(100);
					}

					if(!build.success)
						throw new Exception(build.error);

				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					frm.Close();
				}
				if(build.success)
				{
					build.doc.PrinterSettings=prSettings;
					build.doc.DefaultPageSettings=pSettings;
					frmPrintPreview pp=new frmPrintPreview(build.doc);
					pp.ShowDialog();
					build.doc.Dispose();
					build.doc=null;
					if(pp.DialogResult==DialogResult.Yes)
					{
						Enabled=true;
						cbGenerate.PerformClick();
					}

				}
			}
			else //Precis
			{
				// HTML and Mail Merge disable the preview button in SetOptions, so this branch
				// runs for Precis.
				if(!IsPrinter())
				{
					MessageBox.Show("There is currently no printer installed on the system.\nPlease check your printer connection and try again.");
					return;
				}
				frmBusy frm=new frmBusy("Generating Precis","When your report has finished generating it will display in print preview",true);
				frm.Show();
				int st = cboxStartNode.SelectedIndex;
				int en = st + cboxEndNode.SelectedIndex;
				BuildPrecis build=new BuildPrecis(main.ActivePrj,st,en,pSettings,prSettings,(int)nudGradeStart.Value,(int)nudGradeEnd.Value);
				build.action="Generating Precis";
				Thread work;
				try
				{
					Enabled=false;
					work=new Thread(new ThreadStart(build.Work));
					work.Start();
					while(!build.complete)
					{
						Application.DoEvents();
						frm.Task=build.action;
						Thread.Sleep(100);
					}

					if(!build.success)
						throw new Exception(build.error);

				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					frm.Close();
				}
				if(build.success)
				{
					build.doc.PrinterSettings=prSettings;
					build.doc.DefaultPageSettings=pSettings;
					frmPrintPreview pp=new frmPrintPreview(build.doc);
					pp.ShowDialog();
					build.doc.Dispose();
					build.doc=null;
					if(pp.DialogResult==DialogResult.Yes)
					{
						Enabled=true;
						cbGenerate.PerformClick();
					}

				}
			}
			Enabled=true;
		}

		private void cbCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Images can appear in line only while observation specifics are printed. Unchecking
		/// specifics moves an in-line choice to the end section and disables the in-line option.
		/// </summary>
		private void cbObservationSpecifics_CheckedChanged(object sender, System.EventArgs e)
		{
			if(((CheckBox)sender).Checked)
			{
				if(cbObsImages.Checked)
					rbImagesInLine.Enabled=true;
			}
			else
			{
				if(rbImagesInLine.Checked)
					rbImagesAtBack.Checked=true;
				rbImagesInLine.Enabled=false;
			}
		}

		/// <summary>
		/// Both image placement options follow the Observation Images box; the in-line option is
		/// re-enabled only when specifics are also checked.
		/// </summary>
		private void cbObsImages_CheckedChanged(object sender, System.EventArgs e)
		{
			if(((CheckBox)sender).Checked)
			{
				rbImagesAtBack.Enabled=true;
				if(cbObservationSpecifics.Checked)
					rbImagesInLine.Enabled=true;
			}
			else
			{
				rbImagesAtBack.Enabled=false;
				rbImagesInLine.Enabled=false;
			}
		}


		/// <summary>
		/// Exports a project as a folder of linked HTML pages. Movies and observation stills are
		/// copied out first. Then a front page, one detail page per observation, one observation
		/// table per header and a header summary are made by replacing comment placeholders in
		/// template files.
		/// </summary>
		private class BuildHTML
		{
			/// <summary>
			/// Number of the current export stage, stepped from 1 to 4 as Work advances.
			/// </summary>
			public int val;
			private string tHead,tObs,tObsDetails,tFront;
			private Utils.ProjectDetails prj;
			/// <summary>
			/// Starts as the folder the user picked; Init replaces it with the project's HTML
			/// subfolder, which the dialog later opens in Explorer.
			/// </summary>
			public string destination;
			public bool complete=false;
			public bool success=true;
			public string error="";
			public string action="";
			public BuildHTML(string sDestination,Utils.ProjectDetails prj)
			{
				destination=sDestination;
				this.prj=prj;
			}

			/// <summary>
			/// Runs every stage in order and catches any failure into success and error, prefixed
			/// with Process Failed. complete is set last in every case so the polling loop can
			/// stop.
			/// </summary>
			public void Work()
			{
				try
				{
					val=1;
					action="Loading Templates";
					Init();
					val=2;
					action="Gathering Data";
					DataSet dsCodes=new DataSet();
					DataSet dsObs=new DataSet();
					DataSet dsProject=new DataSet();
					DataSet dsVideos=new DataSet();
					DataSet dsSpecifics=new DataSet();
					ArrayList alContractors=new ArrayList();
					// dsCodes holds the code table in which each observation code is looked up for
					// its report text and grade.
					DataManager.GetObservationSpecifics(ref dsCodes);
					DataManager.GetProjectData(ref dsProject,prj);
					DataManager.GetVideos(prj,ref dsVideos);
					DataManager.GetProjectData(ref dsObs,prj);
					DataManager.GetProjectSpecifics(prj,ref dsSpecifics);
					DataManager.GetContractorCount(ref alContractors);
					val=3;
					action="Extracting Movies";
					// Only videos with a positive Refs count are copied; a missing or non-integer
					// Refs value leaves refCount at -1 and skips the video. Each copy is named by
					// VideoID and overwrites any earlier export.
					foreach (DataRow dr in dsVideos.Tables["Videos"].Rows)
					{
						int refCount=-1;
						try
						{
							refCount=(int)dr["Refs"];
						}
						catch
						{}
						if (refCount>0)
						{
							action="Extracting Movies : "+dr["VideoId"];
							File.Copy(dr["Video"].ToString(),destination+"\\"+dr["VideoID"].ToString()+".avi",true);
					
						}
					}
					val=4;
					action="Exracting Images";
					// An observation with a non-zero Frame gets a still named
					// HeaderIndex_ObservationIndex.jpg, for example 4_12.jpg. Later stages test
					// whether that file exists to decide whether to show or link an image.
					foreach (DataRow dr in dsObs.Tables["Observations"].Rows)
					{
						int frame=0;
						try
						{
							frame=(int)dr["Frame"];
						}
						catch{}
						if(frame!=0)
						{
							//Write an image
							string file=dr["HeaderIndex"].ToString()+"_"+dr["ObservationIndex"].ToString()+".jpg";
							action="Exracting Images : "+file;
							Bitmap bm=null;
							try
							{
								bm=DataManager.GetObsImage(prj,(int)dr["ObservationIndex"],(int)dr["HeaderIndex"]);
							}
							catch{}
							// A still that cannot be loaded is skipped, and the pages then show no
							// image for that observation.
							if(bm!=null)
								bm.Save(destination+"\\"+file,System.Drawing.Imaging.ImageFormat.Jpeg);
						}
					}
					action="Generating Front Page";
					string frontpage = tFront;
					string cont="";
					Utils.Contractor c=null;

					// The project's Contractor value must convert to a number and match a loaded
					// contractor; with no match the export ends with an error. A matching
					// contractor's logo, if any, goes through ImageResize.FixedSize at 100 by 100
					// and is saved beside the pages.
					long contractor=Convert.ToInt64(dsSpecifics.Tables["Project"].Rows[0]["Contractor"].ToString());
					foreach(Utils.Contractor links in alContractors)
					{
						if(links.nIndex==contractor)
						{
							if (links.bmpLogo!=null)
							{
								Image img=ImageResize.FixedSize(links.bmpLogo,100,100);
								img.Save(destination+"\\contractor.jpg",System.Drawing.Imaging.ImageFormat.Jpeg);
								cont="contractor.jpg";
							}
							c=links;
							break;
						}
					}
					if(c==null)
						throw new Exception("The contractor associated with this project could not loaded, please check your contractor settings!");
					// The front page shows the logo image when contractor.jpg is in the export
					// folder, and the contractor name otherwise.
					if(File.Exists(destination+"\\contractor.jpg"))
						cont="<img src=\"contractor.jpg\" align=\"middle\">";
					else
						cont=c.strName;

					string map="";
					Bitmap bmd=null;

					//Get sitemap
					if(File.Exists(prj.strLocation+"\\image\\updatedplan.bmp"))
					{
						bmd=new Bitmap(prj.strLocation+"\\image\\updatedplan.bmp");
					}
					else if(File.Exists(prj.strLocation+"\\image\\plan.bmp"))
					{
						bmd=new Bitmap(prj.strLocation+"\\image\\plan.bmp");
					}

					//Save sitemap
					if(bmd!=null)
					{
						bmd.Save(destination+"\\siteMap.jpg",System.Drawing.Imaging.ImageFormat.Jpeg);
						map="<img src=\"siteMap.jpg\" width=\"800\" height=\"600\" align=\"middle\">";
						bmd.Dispose();
					}
					// Placeholders are HTML comments, so any placeholder left unreplaced stays
					// invisible in the browser.
					frontpage=frontpage.Replace("<!--&&Contractor&&-->",cont);
					frontpage=frontpage.Replace("<!--&&Map&&-->",map);
					//Write frontpage
					WriteTextFile(frontpage,destination+"\\index.htm");

					action="Compiling Detail Pages";
					//Write Detail Pages
					foreach (DataRow dr in dsObs.Tables["Observations"].Rows)
					{
						// Each observation gets its own page, named like its still. It holds the
						// generated observation text, specifics, comments and, when the still
						// exists, a 320 by 240 image.
						string imgFileName=dr["HeaderIndex"].ToString()+"_"+dr["ObservationIndex"].ToString();
						action="Compiling Detail Pages : "+imgFileName;
						string comment="";
						string imgTag="";
						string observation="";
						string specifics="";
						string out1=tObsDetails;
						//Generic Ob
						observation=Utils.GenerateObservation(dr,dsCodes.Tables["Codes"].Rows.Find(dr["Code"]));
						specifics = dr["Specifics"].ToString();

						comment=dr["Comments"].ToString();

						if(File.Exists(destination+"\\"+imgFileName+".jpg"))
							imgTag="<img width=\"320\" height=\"240\" src=\""+imgFileName+".jpg\">";
						//Subs
						out1=out1.Replace("<!--&&Comments&&-->",comment);
						out1=out1.Replace("<!--&&specifics&&-->",specifics);
						out1=out1.Replace("<!--&&imgTag&&-->",imgTag);
						out1=out1.Replace("<!--&&observation&&-->",observation);

						//Write
						WriteTextFile(out1,destination+"\\"+imgFileName+".htm");

					}

					action="Compiling Observation Pages";
					//Do Observation Sheets
					foreach (DataRow dr in dsObs.Tables["Headers"].Rows)
					{
						
						string tableItems="";

						// Each header gets an observation table named HeaderIndex_obs.htm, which
						// the summary rows below link to.
						string headerFile=dr["HeaderIndex"].ToString()+"_obs";
						action="Compiling Observation Pages : "+headerFile;
						string headerDesc="";
						string outTxt=tObs;
						//DO header desc
						headerDesc=dr["StartRef"].ToString()+" - "+dr["EndRef"].ToString()+" : "+dr["Road"].ToString();




						// Rows are in position and then index order, and each calls ClickFire with
						// the observation's detail page. Continuous observations show a range up
						// to DefectEnd. A code missing from the code table makes Find return null,
						// and the export then fails.
						foreach (DataRow obsRow in dsObs.Tables["Observations"].Select("HeaderIndex = "+dr["HeaderIndex"].ToString(),"posistion,ObservationIndex"))
						{
							string file=obsRow["HeaderIndex"].ToString()+"_"+obsRow["ObservationIndex"].ToString()+".htm";
							string file1=obsRow["HeaderIndex"].ToString()+"_"+obsRow["ObservationIndex"].ToString();
							string temp=("<tr id=\"" + obsRow["ObservationIndex"].ToString() +"\""
										+"onmouseover=\"this.bgColor='#EFEEC9';\" onmouseout=\"this.bgColor='#FFFFFF';\" bgcolor=\"#ffffff\""
										+"onClick=\"ClickFire('"+file+"',this);\">");

							temp=temp+"<td>"+obsRow["ObservationIndex"].ToString()+"</td>";
							temp=temp+"<td>"+obsRow["Posistion"].ToString()+"m ";

							

							if((bool)obsRow["IsContinous"])
								temp=temp+" - "+obsRow["DefectEnd"].ToString()+"m ";

							temp=temp+"</td>";
							temp=temp+"<td>"+obsRow["Code"].ToString()+"</td>";
							temp=temp+"<td>"+dsCodes.Tables["Codes"].Rows.Find(obsRow["Code"].ToString())["ReportAs"].ToString()+"</td>";
							temp=temp+"<td>"+dsCodes.Tables["Codes"].Rows.Find(obsRow["Code"].ToString())["Grade"].ToString()+"</td>";
						
							if(File.Exists(destination+"\\"+file1+".jpg"))
								temp=temp+"<td>Provided</td>";
							else
								temp=temp+"<td>None</td>";

							temp=temp+"</tr>";
							tableItems=tableItems+temp;
						}
						//SUBS
						outTxt=outTxt.Replace("<!--&&HeaderDesc&&-->",headerDesc);
						outTxt=outTxt.Replace("<!--&&ObsTableItems&&-->",tableItems);


						WriteTextFile(outTxt,destination+"\\"+headerFile+".htm");
					}
					//DO HEADER
					action="Compiling Header Page";
					string htmlTableRows="";
					// The summary page is stamped with the date of the export, not the inspection
					// date.
					string headDate=System.DateTime.Now.ToShortDateString();
					string outHeader=tHead;

					// Counts each header's observations into three bands by the code's grade: 1 to
					// 2, 3 to 4, and 5. Example: grades 1, 2, 4, 5 and 0 give 2, 1 and 1, with
					// grade 0 counted in no band.
					foreach (DataRow head in dsObs.Tables["Headers"].Rows)
					{
						
						int grade1=0;
						int grade2=0;
						int grade3=0;
						foreach (DataRow obs in dsObs.Tables["Observations"].Select("HeaderIndex ="+head["HeaderIndex"].ToString()))
						{
							int grade=(int)dsCodes.Tables["Codes"].Rows.Find(obs["Code"].ToString())["Grade"];
							if(grade>0 && grade<3)
								grade1++;
							else if(grade>2 && grade<5)
								grade2++;
							else if(grade==5)
								grade3++;
						}

						string tableRow="<tr onmouseover=\"this.bgColor='#EFEEC9';\" onmouseout=\"this.bgColor='#FFFFFF';\" bgcolor=\"#ffffff\""+
							"onClick=\"ClickFire('"+head["HeaderIndex"].ToString()+"_obs.htm',this);\">";
						tableRow=tableRow+"<th scope=\"row\" >";
						// A header with a non-empty Video value links to that name plus .avi in
						// the export folder.
						if(head["Video"].ToString()!="")
							tableRow=tableRow+"<a href=\""+head["Video"].ToString()+".avi\">Video</a>";
						tableRow=tableRow+"</th>";
						tableRow=tableRow+"<td>"+head["StartRef"].ToString()+" - "+head["EndRef"].ToString()+"</td>";
						tableRow=tableRow+"<td>"+head["Road"].ToString()+"</td>";
						tableRow=tableRow+"<td>"+head["Diameter"].ToString()+"</td>";
						tableRow=tableRow+"<td>"+head["Length"].ToString()+"</td>";
						tableRow=tableRow+"<td>"+grade1+"</td>";
						tableRow=tableRow+"<td>"+grade2+"</td>";
						tableRow=tableRow+"<td>"+grade3+"</td>";

						tableRow=tableRow+"</tr>";
						htmlTableRows=htmlTableRows+tableRow;
					}

					string SiteImage="";
					if(File.Exists(destination+"\\siteMap.jpg"))
						SiteImage="<a href=\"siteMap.jpg\" target=\"_blank\">Site Map</a>";

					// The summary page carries the date, one clickable row per header, and a site
					// map link when siteMap.jpg was written.
					outHeader=outHeader.Replace("<!--&&ReportDate&&-->",headDate);
					outHeader=outHeader.Replace("<!--&&table&&-->",htmlTableRows);
					outHeader=outHeader.Replace("<!--&&SiteImage&&-->",SiteImage);

					//WRITE
					WriteTextFile(outHeader,destination+"\\head.htm");
				}
				catch(Exception ex)
				{
					success=false;
					error="Process Failed : "+ex.Message;					
				}
				complete=true;
			}

			#region Init
			/// <summary>
			/// Creates the chosen folder and a project-named HTML folder under it, then points
			/// destination there, so every later file lands in that subfolder. Static files are
			/// copied across and the four page templates are read into memory. Any failure is
			/// rethrown with an Init prefix.
			/// </summary>
			private void Init()
			{
				try
				{
					//Create Paths
					if(!Directory.Exists(destination))
						Directory.CreateDirectory(destination);
				
					Directory.CreateDirectory(destination+"\\"+prj.strName+"\\HTML");
					destination=destination+"\\"+prj.strName+"\\HTML";

			
					if(Directory.Exists(destination))
					{
					}
					else
						throw new Exception("Directory creation failed");
					//Copy Images to directory
					File.Copy(Application.StartupPath+"\\html template\\lorvoliaSmall.gif",destination+"\\lorvoliaSmall.gif",true);
					File.Copy(Application.StartupPath+"\\html template\\main.htm",destination+"\\main.htm",true);
					File.Copy(Application.StartupPath+"\\html template\\obs.htm",destination+"\\obs.htm",true);
					File.Copy(Application.StartupPath+"\\html template\\obsdetails.htm",destination+"\\obsdetails.htm",true);

					tHead=Readtextfile(Application.StartupPath+"\\html template\\head.htm");
					tFront=Readtextfile(Application.StartupPath+"\\html template\\index.htm");
					tObs=Readtextfile(Application.StartupPath+"\\html template\\obs.htm");
					tObsDetails=Readtextfile(Application.StartupPath+"\\html template\\obsdetails.htm");


				}
				catch(Exception ex)
				{
					throw new Exception("Init failed : "+ex.Message);

				}
			}
			#endregion

			#region File Management
			/// <summary>
			/// Reads a whole file line by line and rejoins the lines with a newline, so a non-empty
			/// result always ends with one and an empty file gives an empty string.
			/// </summary>
			private string Readtextfile(string file)
			{
				StreamReader sr= File.OpenText(file);
				string x;
				string contents="";
				while((x=sr.ReadLine())!=null)
				{
					contents=contents+x+"\n";

				}
				sr.Close();
				return contents;
			}


			/// <summary>
			/// Writes src to path, replacing any existing file. Errors propagate to the caller, and
			/// a normal return is always true.
			/// </summary>
			private bool WriteTextFile(string src, string path)
			{
				try
				{
					TextWriter tw = new StreamWriter(path,false);
					tw.Write(src);
					tw.Close();
				}
				catch (Exception ex)
				{
					throw ex;
				}

				return true;
			}
			#endregion
		}



		/// <summary>
		/// Lays out a short printed inspection summary in a ReportDocument. A front page with logo,
		/// project, contractor, client and site details comes first. Then, for each header in the
		/// chosen range, there is a header line and one kept-together block per observation within
		/// the grade band.
		/// </summary>
		private class BuildPrecis
		{
			public int val;
			private Utils.ProjectDetails prj;
			/// <summary>
			/// Positions in the HeaderIndex-ordered header list, inclusive at both ends.
			/// </summary>
			private int endHeader,startHeader;
			private string destination;
			private int minGrade, maxGrade;
			private ReportBuilder builder;
			public bool complete=false;
			public bool success=true;
			public string error="";
			public string action="";
			public ReportDocument doc=new ReportDocument();
			private PageSettings pSettings =new PageSettings();
			private PrinterSettings prSettings=new PrinterSettings();
			private ArrayList alContractors=new ArrayList();
            public BuildPrecis(Utils.ProjectDetails prj, int startHeader, int endHeader, PageSettings page, PrinterSettings print, int minGrade, int maxGrade)
			{
				this.startHeader=startHeader;
				this.endHeader=endHeader;
				this.prj=prj;
				// Init deletes and recreates this temp folder under the program folder on each
				// run.
				destination=Application.StartupPath+"\\temp\\";
				pSettings=page;
				prSettings=print;
				this.minGrade=minGrade;
				this.maxGrade=maxGrade;
			}

			/// <summary>
			/// Init must run first because it attaches the builder to doc; every section is then
			/// appended to that one document, which the dialog prints or previews after success.
			/// </summary>
			public void Work()
			{
				try
				{
					val=1;
					action="Loading Templates";
					Init();
					val=2;
					action="Gathering Data";
					DataSet dsCodes=new DataSet();
					DataSet dsObs=new DataSet();
					DataSet dsProject=new DataSet();
					DataSet dsVideos=new DataSet();
					DataManager.GetObservationSpecifics(ref dsCodes);
					DataManager.GetProjectData(ref dsObs,prj);
					DataManager.GetVideos(prj,ref dsVideos);
					DataManager.GetProjectSpecifics(prj,ref dsProject);
					DataManager.GetContractorCount(ref alContractors);

					//This is here to remove unwanted rows
					foreach(DataRow row in dsObs.Tables["Observations"].Rows)
					{
						// Observations whose code grade lies outside minGrade to maxGrade are
						// marked deleted rather than removed, so later selections leave them out.
						// Example: with a band of 2 to 4, grades 1 and 5 are dropped and grades 2,
						// 3 and 4 kept.
						if(((int)dsCodes.Tables["Codes"].Rows.Find(row["Code"].ToString())["Grade"]>minGrade-1)
							&&((int)dsCodes.Tables["Codes"].Rows.Find(row["Code"].ToString())["Grade"]<maxGrade+1)
							)
						{
						}
						else
						{
							row.Delete();
						}
					}
					action="Compiling Front Page";

					builder.AddPageHeader("Inspection Report",string.Empty,"page %p");
					builder.AddPageFooter(string.Empty,System.DateTime.Now.ToLongDateString(),string.Empty);
					// The outer vertical layout opened here is closed by the FinishLinearLayout at
					// the end of Work, so every section added in between stacks from top to
					// bottom.
					builder.StartLinearLayout(Direction.Vertical);
					try
					{
						// A missing or unreadable logo file only leaves the logo off the front
						// page.
						Image img=new Bitmap(Application.StartupPath+"\\print templates\\lorvoliaSmall.gif");
						SectionImage im=new SectionImage(img);
						im.MaxWidth=2;
						im.MaxHeight=2;
						im.HorizontalAlignment=ReportPrinting.HorizontalAlignment.Left;
						builder.AddSection(im);
					}
					catch
					{}
					builder.AddHorizontalLine();
					builder.AddText("Project Information",TextStyle.Heading1);
					builder.AddHorizontalLine();
					string date="";
					try
					{
						DateTime temp=(DateTime)dsProject.Tables["Project"].Rows[0]["Date"];
						date=temp.ToShortDateString();
					}
					catch
					{}
					string project=prj.strName;
					string startRef="";
					string endRef="";
					try
					{
						// A start position past the end of the header list makes this lookup
						// throw, which stops the précis with a not-enough-data error.
						startRef=dsObs.Tables["Headers"].Select("HeaderIndex > -1","HeaderIndex")[startHeader]["StartRef"].ToString();
					}
					catch
					{
						throw new Exception("Not enough data to report");
					}
					try
					{
						endRef=dsObs.Tables["Headers"].Select("HeaderIndex > -1","HeaderIndex")[startHeader]["EndRef"].ToString();
					}
					catch
					{
						throw new Exception("Not enough data to report");
					}
					//Skip counting
					Hashtable skips=new Hashtable();
					// Headers outside st..en of the HeaderIndex-ordered list are skipped by their
					// HeaderIndex. Example: six headers with start 1 and end 3 skip positions 0, 4
					// and 5.
					DataRow[] head=dsObs.Tables["Headers"].Select("HeaderIndex > -1","HeaderIndex");
					for(int i=0;i<startHeader;i++)
					{
						skips.Add(head[i]["HeaderIndex"].ToString(),true);
					}
					for(int i=endHeader+1;i<head.Length;i++)
					{
						skips.Add(head[i]["HeaderIndex"].ToString(),true);
					}

					string comments="";
					try
					{
						comments=dsProject.Tables["Project"].Rows[0]["Comments"].ToString();
					}
					catch
					{}
					Utils.Contractor c=null;

					long contractor=Convert.ToInt64(dsProject.Tables["Project"].Rows[0]["Contractor"].ToString());
					foreach(Utils.Contractor links in alContractors)
					{
						if(links.nIndex==contractor)
						{
							// The contractor logo is centred in its own vertical layout above the
							// contractor's details; a layout error only drops the logo.
							if (links.bmpLogo!=null)
							{
								Image img=ImageResize.FixedSize(links.bmpLogo,100,100);
								try
								{
									builder.StartLinearLayout(Direction.Vertical);
									SectionImage cImg=new SectionImage(img);
									cImg.MaxHeight=0.5f;
									cImg.PreserveAspectRatio=true;
									cImg.HorizontalAlignment=ReportPrinting.HorizontalAlignment.Center;
									builder.AddSection(cImg);
									builder.CurrentSection.HorizontalAlignment=ReportPrinting.HorizontalAlignment.Center;
									builder.CurrentContainer.HorizontalAlignment=ReportPrinting.HorizontalAlignment.Center;
									builder.FinishLinearLayout();
								}
								catch{}
							}
							c=links;
							break;
						}
					}
					if(c==null)
						throw new Exception("The contractor associated with this project could not loaded, please check your contractor settings!");
					
					string contractorText="Name : "+c.strName+
						"\nContact : "+c.strContact+
						"\nLocation : "+c.strLocation+
						"\nTown : "+c.strTown+
						"\nRegion : "+c.strState+
						"\nPostcode : "+c.strZip+
						"\nTel : "+c.strTel+
						"\nMobile : "+c.strMobile+
						"\nemail : "+c.strEmail+
						"\nFax : "+c.strFax+
						"\n";
					SectionText sText=new SectionText(contractorText,TextStyle.ItalicStyle);
					sText.HorizontalAlignment=ReportPrinting.HorizontalAlignment.Center;
					builder.AddSection(sText);
					//Client and Site Info
					action="Parsing Client Data";
					string cName="";
					string cContact="";
					string cLocation="";
					string cCity="";
					string cState="";
					string cZip="";
					string cTel="";
					string cMobile="";
					string cEmail="";
					string cFax="";
					// Client and site details are read from the first row of each table, so an
					// empty table makes Work fail.
					cName=dsProject.Tables["Client"].Rows[0]["Name"].ToString();
					cContact=dsProject.Tables["Client"].Rows[0]["Contact"].ToString();
					cLocation=dsProject.Tables["Client"].Rows[0]["Location"].ToString();
					cCity=dsProject.Tables["Client"].Rows[0]["City"].ToString();
					cState=dsProject.Tables["Client"].Rows[0]["State"].ToString();
					cZip=dsProject.Tables["Client"].Rows[0]["Zip"].ToString();
					cTel=dsProject.Tables["Client"].Rows[0]["Tel"].ToString();
					cMobile=dsProject.Tables["Client"].Rows[0]["Mobile"].ToString();
					cEmail=dsProject.Tables["Client"].Rows[0]["Email"].ToString();
					cFax=dsProject.Tables["Client"].Rows[0]["Fax"].ToString();

					string clientInfo="\nName : "+cName+
						"\nContact : "+cContact+
						"\nLocation : "+cLocation+
						"\nTown : "+cCity+
						"\nRegion : "+cState+
						"\nPostcode : "+cZip+
						"\nTel : "+cTel+
						"\nMobile : "+cMobile+
						"\nEmail : "+cEmail+
						"\nFax : "+cFax+
						"\n";

					sText=new SectionText(clientInfo,TextStyle.BoldStyle);
					sText.HorizontalAlignment=ReportPrinting.HorizontalAlignment.Left;
					builder.AddText(" \n");
					builder.AddText("Client Information",TextStyle.Heading1);
					builder.AddSection(sText);
					cName=dsProject.Tables["Site"].Rows[0]["Name"].ToString();
					cContact=dsProject.Tables["Site"].Rows[0]["Contact"].ToString();
					cLocation=dsProject.Tables["Site"].Rows[0]["Location"].ToString();
					cCity=dsProject.Tables["Site"].Rows[0]["City"].ToString();
					cState=dsProject.Tables["Site"].Rows[0]["State"].ToString();
					cZip=dsProject.Tables["Site"].Rows[0]["Zip"].ToString();
					cTel=dsProject.Tables["Site"].Rows[0]["Tel"].ToString();
					cMobile=dsProject.Tables["Site"].Rows[0]["Mobile"].ToString();
					cEmail=dsProject.Tables["Site"].Rows[0]["Email"].ToString();
					cFax=dsProject.Tables["Site"].Rows[0]["Fax"].ToString();

					string siteInfo="\nName : "+cName+
						"\nContact : "+cContact+
						"\nLocation : "+cLocation+
						"\nTown : "+cCity+
						"\nRegion : "+cState+
						"\nPostcode : "+cZip+
						"\nTel : "+cTel+
						"\nMobile : "+cMobile+
						"\nEmail : "+cEmail+
						"\nFax : "+cFax+
						"\n";
					builder.AddText(" \n");
					builder.AddText("Site Information",TextStyle.Heading1);
					builder.AddText(siteInfo,TextStyle.BoldStyle);
					builder.AddPageBreak();


					action="Generating Observation Specifics";
					//Do specifics per header
					foreach (DataRow dr in dsObs.Tables["Headers"].Select("HeaderIndex > -1"))
					{
						//Obs specs
						if (!skips.ContainsKey(dr["HeaderIndex"].ToString())
							&& dsObs.Tables["Observations"].Select("HeaderIndex = "+dr["HeaderIndex"].ToString()+"AND ObservationIndex > 0 AND ObservationIndex < 9999").Length>-1)
						{
							// Date, StartTime and EndTime must convert to DateTime or the whole
							// précis fails; a Cleansed value that is not a bool gives an empty
							// text.
							date=Convert.ToDateTime(dr["Date"]).ToShortDateString();
							string begintime=Convert.ToDateTime(dr["StartTime"]).ToShortTimeString();
							string endtime = Convert.ToDateTime(dr["EndTime"]).ToShortTimeString();
							string start=dr["StartRef"].ToString();
							string cleansed="No";
							try
							{
								if((bool)dr["Cleansed"])
									cleansed="Yes";
							}
							catch
							{
								cleansed="";
							}
							string end=dr["EndRef"].ToString();
							string road=dr["Road"].ToString();
							cLocation=dr["Location"].ToString();
							string length=dr["Length"].ToString();
							string diameter=dr["diameter"].ToString();
							string shape=dr["Shape"].ToString();
							string flow=dr["Pipe"].ToString();
							string lining=dr["Lining"].ToString();
							string material=dr["material"].ToString();
							string use=dr["use"].ToString();
							string operatorX=dr["Operator"].ToString();
							string job=dr["JobNumber"].ToString();
							string niceRef=dr["Present"].ToString();
							string purpose=dr["Purpose"].ToString();
							string niceRoad=dr["Vehicle"].ToString();
							string camera=dr["Camera"].ToString();
							string tape=dr["TapeNumber"].ToString();
							string weather=dr["Weather"].ToString();
							string locmeth = dr["LocationDetails"].ToString();
							string comment = dr["Comment"].ToString();
							string place = dr["Place"].ToString();

							string specs="No : "+dr["HeaderIndex"].ToString()+
								", Start : "+start+
								", End : "+end+
								", Road : "+road+
								", Length : "+length+"m,"+
								"\nUse : "+use+
								", Place : "+place;
							TextStyle hStyle = new TextStyle(TextStyle.Normal);
							hStyle.BackgroundBrush=Brushes.LightBlue;
							hStyle.Bold=true;
							hStyle.MarginTop=0.2f;
							builder.AddText(specs,hStyle);
							


							//Now do it by observations

							foreach (DataRow obs in dsObs.Tables["Observations"].Select("HeaderIndex = "+dr["HeaderIndex"],"posistion ,ObservationIndex"))
							{
								// Observations come in position and then index order; rows marked
								// deleted by the grade filter are passed over.
								if (obs.RowState!=DataRowState.Deleted)
								{
									//Format
									bool bOb=false;
									string poss="";
									try
									{
										bOb=(bool)obs["IsContinous"];
									}
									catch{}
									// A continuous observation shows a range from its position to
									// DefectEnd, and any other observation a single position.
									// Example: positions 12.5 and 14 give [12.5m - 14m].
									if (!bOb)
										poss=" ["+obs["Posistion"].ToString()+"m] ";
									else {poss=" ["+obs["Posistion"].ToString()+"m - "+obs["DefectEnd"].ToString()+"m]";}

									string text3=dsCodes.Tables["Codes"].Rows.Find(obs["Code"].ToString())["ReportAs"].ToString();
									string text2=Utils.GenerateObservation(obs,dsCodes.Tables["Codes"].Rows.Find(obs["Code"]));
									string grade=dsCodes.Tables["Codes"].Rows.Find(obs["Code"].ToString())["Grade"].ToString();
									string text4=obs["Specifics"].ToString();
									if (text4!="")
										text4="("+text4+")\n";
									comment=obs["Comments"].ToString();
									string text1="";
									text1=obs["Code"].ToString()+" - "+
										poss+
										" Grade("+
										grade+")";

									// KeepTogether on each observation's own layout stops its code
									// line, text and comments from being split across a page
									// break.
									builder.StartLinearLayout(Direction.Vertical);
									builder.CurrentContainer.KeepTogether=true;
									TextStyle hStyle1 = new TextStyle(TextStyle.Normal);
									hStyle1.Margins=0.025f;
									hStyle1.BackgroundBrush=Brushes.AntiqueWhite;
									hStyle1.Bold=true;
									builder.AddText(text1,hStyle1);
									TextStyle hStyle2 = new TextStyle(TextStyle.Normal);
									hStyle2.Margins=0.025f;
									hStyle2.Italic=true;
									builder.AddText(text2+" - "+text4,hStyle2);
									if(comment!="")
									{
										text1=comment;
										builder.AddText("Comments\\Remedial Action",TextStyle.UnderlineStyle);
										TextStyle hStyle3 = new TextStyle(TextStyle.Normal);
										hStyle3.Size=8;
										hStyle3.Margins=0.025f;
										hStyle3.MarginNear=0.4f;
										builder.AddText(text1,hStyle3);
									}

									builder.FinishLinearLayout();

								}
							}
							builder.AddPageBreak();
						}
					}
					builder.FinishLinearLayout();
				}
				catch(Exception ex)
				{
					success=false;
					error="Process Failed : "+ex.Message;
				}
				complete=true;
			}
			#region Init
			/// <summary>
			/// Removes any earlier temp folder with its contents, ignoring failures, recreates it,
			/// and only then attaches a new ReportBuilder to doc. A failure is rethrown with an
			/// Init prefix.
			/// </summary>
			private void Init()
			{
				try
				{
					//Create Paths
						
					//Remove if exists
					try
					{
						Directory.Delete(destination,true);
					}
					catch{}

					Directory.CreateDirectory(destination);
					

			
					if(Directory.Exists(destination))
					{
					}
					else
						throw new Exception("Directory creation failed");
					
					builder=new ReportBuilder(doc);					
					

				}
				catch(Exception ex)
				{
					throw new Exception("Init failed : "+ex.Message);

				}
			}
			#endregion

			#region File Management
			/// <summary>
			/// Same reader as in the HTML builder, but it rejoins lines with a carriage return and
			/// newline.
			/// </summary>
			private string Readtextfile(string file)
			{
				StreamReader sr= File.OpenText(file);
				string x;
				string contents="";
				while((x=sr.ReadLine())!=null)
				{
					contents=contents+x+"\r\n";

				}
				sr.Close();
				return contents;
			}


			/// <summary>
			/// Overwrites path with src and lets write errors reach the caller.
			/// </summary>
			private bool WriteTextFile(string src, string path)
			{
				try
				{
					TextWriter tw = new StreamWriter(path,false);
					tw.Write(src);
					tw.Close();
				}
				catch (Exception ex)
				{
					throw ex;
				}

				return true;
			}
			#endregion
		}



		private partial class BuildDoc
		{
			public int val;
			private string tCont;
			private string tObs1,tObs2;
			private string tObsDetails1,tObsDetails2,tObsDetails3;
			private Utils.ProjectDetails prj;
			private int endHeader,startHeader;
			private string headSort,obsSort;
			private string destination;
			private int minGrade, maxGrade;
			private bool bLogo, bAddress;
            /// <summary>
            /// Word objects kept across calls: the application, the document opened from merge.doc,
            /// its selection, and a table slot.
            /// </summary>
            private Word.Application wrdApp;
            private Word._Document wrdDoc;
            private	Word.Selection wrdSelection;
            private Word.Table wrdTable;
			/// <summary>
			/// Missing.Value is passed for every optional COM argument that Word's Open and SaveAs
			/// take by reference.
			/// </summary>
			private object oMissing =System.Reflection.Missing.Value;
			private object oFalse=false;
			public bool complete=false;
			public bool success=true;
			public string error="";
			public string action="";
			private ArrayList alContractors=new ArrayList();
			/// <summary>
			/// Stores the header range, the grade band and the logo and address flags; the temp
			/// folder path is fixed under the program folder.
			/// </summary>
			public BuildDoc(Utils.ProjectDetails prj,int startHeader, int endHeader,string HeadSort,string obsSort, int minGrade, int maxGrade,bool bLogo, bool bAddress)
			{
				this.startHeader=startHeader;
				this.endHeader=endHeader;
				this.headSort=headSort;
				this.obsSort=obsSort;
				this.prj=prj;
				destination=Application.StartupPath+"\\temp\\";
				this.minGrade=minGrade;
				this.maxGrade=maxGrade;
				this.bLogo=bLogo;
				this.bAddress=bAddress;
			}
			#region Init
			/// <summary>
			/// Clears and recreates the temp folder, starts a visible Word and opens the merge.doc
			/// template. It then saves the document at once as the project name in My Documents, so
			/// later edits go to that copy and not to the template. Any Word failure is replaced by
			/// one message about Office and open merge documents.
			/// </summary>
			private void Init()
			{
				try
				{
					//Create Paths
						
					//Remove if exists
					try
					{
						Directory.Delete(destination,true);
					}
					catch{}

					Directory.CreateDirectory(destination);
					
			
					if(Directory.Exists(destination))
					{
					}
					else
						throw new Exception("Directory creation failed");
					try
					{
						
						wrdApp=new Microsoft.Office.Interop.Word.ApplicationClass();
						wrdApp.Visible=true;
						object o=Application.StartupPath+"\\print templates\\merge.doc";
						wrdDoc=wrdApp.Documents.Open(ref o,ref oMissing,ref oMissing,ref oMissing,
													ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,
													ref oMissing,ref oMissing,ref oMissing,ref oMissing,ref oMissing,
													ref oMissing,ref oMissing);
						wrdDoc.Select();
						wrdSelection=wrdApp.Selection;
						object f=Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)+"\\"+prj.strName+".doc";
						wrdDoc.SaveAs(ref f,ref oMissing,ref oMissing,
									  ref oMissing,ref oMissing,ref oMissing,
									  ref oMissing,ref oMissing,ref oMissing,
									  ref oMissing,ref oMissing,ref oMissing,
									  ref oMissing,ref oMissing,ref oMissing,
									  ref oMissing);
					}
					catch
					{
						throw new Exception("Microsoft Word Interop Failed.  Please check your version of Office is up to date and that you are not currently editing a Lorvolia merge document in Word.");
					}

				}
				catch(Exception ex)
				{
					throw new Exception("Init failed : "+ex.Message);

				}
			}
			#endregion

			#region File Management
			private string Readtextfile(string file)
			{
				StreamReader sr= File.OpenText(file);
				string x;
				string contents="";
				while((x=sr.ReadLine())!=null)
				{
					contents=contents+x+"\r\n";

				}
				sr.Close();
				return contents;
			}


			private bool WriteTextFile(string src, string path)
			{
				try
				{
					TextWriter tw = new StreamWriter(path,false);
					tw.Write(src);
					tw.Close();
				}
				catch (Exception ex)
				{
					throw ex;
				}

				return true;
			}
			#endregion
		}

		private partial class BuildReport2
		{
			public int val;
			private Utils.ProjectDetails prj;
			private int endHeader,startHeader;
			private string headSort,obsSort;
			private string destination;
			private int minGrade, maxGrade;
			/// <summary>
			/// Section switches from the dialog: images, site map, per-metre table, observation
			/// specifics, pipe chart, and whether images go in an end section.
			/// </summary>
			private bool bImages,bMap,bPerM,bObs,bPipe,bImagesAtBack;
			private ReportBuilder builder;
			public bool complete=false;
			public bool success=true;
			public string error="";
			public string action="";
			public ReportDocument doc=new ReportDocument();
		

			
			private PageSettings pSettings =new PageSettings();
			private PrinterSettings prSettings=new PrinterSettings();
			private ArrayList alContractors=new ArrayList();
			private ArrayList alImages=new ArrayList();
			private ArrayList alImageText=new ArrayList();
			/// <summary>
			/// Spaces are removed from the header sort text, so list entries such as Start Ref
			/// become StartRef, the form of the column names used elsewhere.
			/// </summary>
			public BuildReport2(Utils.ProjectDetails prj,int startHeader, int endHeader,string headSort,string obsSort,
								PageSettings page, PrinterSettings print, int minGrade, int maxGrade, 
								bool bImages, bool bMap,bool bPerM, bool bPipe, bool bObs, bool bImagesAtBack, bool bImagesInLine)
			{
				this.startHeader=startHeader;
				this.endHeader=endHeader;
				this.headSort=headSort.Replace(" ","");
				this.obsSort=obsSort;
				this.prj=prj;
				destination=Application.StartupPath+"\\temp\\";
				pSettings=page;
				prSettings=print;
				this.minGrade=minGrade;
				this.maxGrade=maxGrade;
				this.bImages=bImages;
				this.bMap=bMap;
				this.bPerM=bPerM;
				this.bObs=bObs;
				this.bPipe=bPipe;
				this.bImagesAtBack=bImagesAtBack;
			}
			//return no of pages
			private int DrawChart(double pipeLen,DataTable dtObs, DataSet dsObs,int headerIndex, ref ArrayList bmps,Font font, string sFlow)
			{
				// Example: 65 current observations give pageCount 2 and three images holding 30,
				// 30 and 5 rows; 60 observations also give three images, the last with no rows.
				int pageCount=dtObs.Select("HeaderIndex = "+headerIndex.ToString(),"Posistion", DataViewRowState.CurrentRows).Length;
				pageCount/=30; //Number of charts
					

				//Draw Image
				float yPos=0; //Starting text location
				string rStart="";
				string rEnd="";
				double dStart=0;
				double dEnd=0;
				int pg=0;
				int obsDrawCount=0;
				int obsDrawPg=0;
				int obsDrawTotal=0;
				do
				{
					obsDrawPg=0;
					obsDrawCount=0;
					yPos=0;
					Bitmap bm=new Bitmap(550,600,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
					bm.SetResolution(300,300);
					Graphics g=Graphics.FromImage(bm);

					//Clear
					g.Clear(Color.White);
					
					//Settings
					g.SmoothingMode=System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					g.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
					g.TextRenderingHint=System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

					Pen p=new Pen(Brushes.Brown,10);
					//Draw Main Line
					int yVal=600;
		
				
					// The last image's pipe line is sized to its rows: 19 pixels per row, at least
					// 342, plus 20. Example: 5 rows give 95, raised to 342, then 362; 25 rows give
					// 495. Earlier images use the full 600.
					if(pg==pageCount)
					{
						yVal=dtObs.Select("HeaderIndex = "+headerIndex.ToString(),"Posistion", DataViewRowState.CurrentRows).Length;
						yVal%=30;
						yVal*=19;
						if(yVal<342)
							yVal=342;
						yVal+=20;
					}
				
					g.DrawLine(p,500,yVal,500,0);

					p.Color=Color.Black;
					p.Width=1;
						
					StringFormat sf=new StringFormat(StringFormatFlags.DirectionVertical);
					g.DrawString(sFlow,new Font(FontFamily.GenericSansSerif,3f),Brushes.White,492,0,sf);

					string strTop="Position | Code |                Observation                | Grade |     Specifics     | Image ";
					// Fonts here are sized in Document units of 1/300 inch, which equal pixels at
					// this bitmap's 300 dpi.
					g.DrawString(strTop,new Font("Arial",12,FontStyle.Bold|FontStyle.Underline,GraphicsUnit.Document),Brushes.Black,0,0,StringFormat.GenericTypographic);


					foreach(DataRow dr in dtObs.Select("HeaderIndex = "+headerIndex.ToString(),"Posistion, ObservationIndex"))
					{
						// Rows that were deleted are passed over without being counted.
						if(dr.RowState==DataRowState.Deleted)
							continue;

						//Skip observations drawn on earlier pages
						if(obsDrawPg!=obsDrawTotal)
							obsDrawPg++;
						else
						{

							// obsDrawPg counts the rows passed on this image and catches up with
							// obsDrawTotal before drawing starts, so each image resumes after the
							// last row drawn. The first drawn row sets the range start from
							// dStart, or 0m on the first image.
							if(obsDrawCount==0)
								rStart=dStart.ToString()+"m";
							if(obsDrawPg==0)
								rStart="0m";

							rEnd=dr["Posistion"].ToString()+"m";
						
						
																	
							try
							{
								// dEnd is the position of this image's thirtieth row in the
								// position-ordered list, or the pipe length when fewer rows
								// remain. Example: on the second image it is the position of row
								// index 59.
								dEnd=Convert.ToDouble(dtObs.Select("HeaderIndex = "+headerIndex.ToString(),"Posistion")[((pg+1)*30)-1]["Posistion"]);}
							catch{dEnd=pipeLen;}

							// Row text is drawn in the colour DataManager gives for the code's
							// grade, which is found in the Codes table of dsObs.
							Pen p2=new Pen(DataManager.GetGradeColour((int)dsObs.Tables["Codes"].Rows.Find(dr["Code"])["Grade"]));

							yPos+=19;

							// Rows alternate between two background shades, 19 pixels apart and 15
							// pixels high.
							if(obsDrawCount%2==0)
								g.FillRectangle(Brushes.AntiqueWhite,0,yPos,450,15);
							else
								g.FillRectangle(Brushes.GhostWhite,0,yPos,450,15);

							string str="";
						
						
						
							//Pos
							if(rEnd.Length>9)
								rEnd=rEnd.Substring(0,8);

							g.DrawString(rEnd,new Font("Arial",10,FontStyle.Bold,GraphicsUnit.Document),
								new SolidBrush(Color.FromArgb(255,p2.Color)),new RectangleF(0,yPos,50,15),StringFormat.GenericTypographic);
							//Code
							str=dr["Code"].ToString();
						
							// Each cell's text is cut to fit its column; for example, a code
							// longer than 6 characters is shortened to its first 5.
							if(str.Length>6)
								str=str.Substring(0,5);

							g.DrawString(str,new Font("Arial",10,FontStyle.Bold,GraphicsUnit.Document),
								new SolidBrush(Color.FromArgb(255,p2.Color)),new RectangleF(55,yPos,23,15),StringFormat.GenericTypographic);
							//Observation
							str=dsObs.Tables["Codes"].Rows.Find((object)dr["Code"].ToString())["ReportAs"].ToString();
						
							if(str.Length>43)
								str=str.Substring(0,42);
							g.DrawString(str,new Font("Arial",10,FontStyle.Bold,GraphicsUnit.Document),
								new SolidBrush(Color.FromArgb(255,p2.Color)),new RectangleF(90,yPos,200,15),StringFormat.GenericTypographic);
							//Grade
							str=dsObs.Tables["Codes"].Rows.Find((object)dr["Code"].ToString())["Grade"].ToString();
							g.DrawString(str,new Font("Arial",10,FontStyle.Bold,GraphicsUnit.Document),
								new SolidBrush(Color.FromArgb(255,p2.Color)),new RectangleF(293,yPos,10,15),StringFormat.GenericTypographic);

							//Specifics
							str=dr["Specifics"].ToString();

							if(str.Length>19)
								str=str.Substring(0,18);

							g.DrawString(str,new Font("Arial",10,FontStyle.Bold,GraphicsUnit.Document),
								new SolidBrush(Color.FromArgb(255,p2.Color)),new RectangleF(305,yPos,105,15),StringFormat.GenericTypographic);
							
							//Write Img Ref
							str=dr["HeaderIndex"].ToString()+"_"+dr["ObservationIndex"].ToString();
							// The image column shows a reference only when a still with that name
							// exists in the temp folder.
							if(File.Exists(destination+"\\"+str+".jpg"))
							{
								if(str.Length>7)
									str=str.Substring(0,6);

								g.DrawString(str,new Font("Arial",10,FontStyle.Bold,GraphicsUnit.Document),
									new SolidBrush(Color.FromArgb(255,p2.Color)),new RectangleF(413,yPos,37,15),StringFormat.GenericTypographic);
							}


							//Line
							g.DrawLine(p,450,yPos+10,490,(float)(yVal*((Convert.ToDouble(dr["Posistion"])-dStart)/(dEnd-dStart))));
							
							// The leader drawn just above ends on the pipe at yVal times (position
							// - dStart) / (dEnd - dStart). Example: with dStart 0, dEnd 50,
							// position 25 and yVal 600, it lands at 300.
							obsDrawCount++;
							obsDrawPg++;
							obsDrawTotal++;

							// After thirty rows the image is full, and the last drawn position
							// becomes the next image's dStart.
							if(obsDrawCount==30)
							{
								dStart=Convert.ToDouble(dr["Posistion"]);
								break; //Exit per page!
							}
						}

					}
					//End of Page
					//check pos
					if(obsDrawCount!=30)
						rEnd=pipeLen.ToString()+"m";

					// An image with fewer than thirty rows ends at the pipe length. The range
					// start and end labels are drawn beside the top and bottom of the pipe line.
					g.DrawString(rStart,new Font(FontFamily.GenericSansSerif,2.5f),Brushes.Black,505,0,StringFormat.GenericDefault);
						
					g.DrawString(rEnd,new Font(FontFamily.GenericSansSerif,2.5f),Brushes.Black,505,yVal-15,StringFormat.GenericDefault);
					
					// The bitmap goes to the caller's list and stays undisposed here; only the
					// Graphics object is released.
					bmps.Add(bm);
					pg++;
					g.Dispose();

				}while(pg<pageCount+1); //For all charts
				return pageCount;
			}
			#region Init
			/// <summary>
			/// Deletes any earlier temp folder, ignoring failures, recreates it, and attaches a new
			/// ReportBuilder to doc, so Init must run before any section is added.
			/// </summary>
			private void Init()
			{
				try
				{
					//Create Paths
						
					//Remove if exists
					try
					{
						Directory.Delete(destination,true);
					}
					catch{}

					Directory.CreateDirectory(destination);
					if(Directory.Exists(destination))
					{
					}
					else
						throw new Exception("Directory creation failed");

					builder=new ReportBuilder(doc);					
					

				}
				catch(Exception ex)
				{
					throw new Exception("Init failed : "+ex.Message);

				}
			}
			#endregion

			#region File Management
			/// <summary>
			/// Reads a file and rejoins its lines with a carriage return and newline.
			/// </summary>
			private string Readtextfile(string file)
			{
				StreamReader sr= File.OpenText(file);
				string x;
				string contents="";
				while((x=sr.ReadLine())!=null)
				{
					contents=contents+x+"\r\n";

				}
				sr.Close();
				return contents;
			}


			/// <summary>
			/// Overwrites path with src; errors reach the caller, and a normal return is always
			/// true.
			/// </summary>
			private bool WriteTextFile(string src, string path)
			{
				try
				{
					TextWriter tw = new StreamWriter(path,false);
					tw.Write(src);
					tw.Close();
				}
				catch (Exception ex)
				{
					throw ex;
				}

				return true;
			}
			#endregion
		}

	}
}
