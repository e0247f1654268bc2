namespace Lorvolia
{
	partial class FrmVideoOverlay
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVideoOverlay));
			this.cBoxEnableVideoOverlay = new System.Windows.Forms.CheckBox();
			this.contextMenuObsFields = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.observationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.positionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.severityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.codeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.videoRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuHeadFields = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.codeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.endRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.startTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.endTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.flowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.locationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.roadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.northingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eastingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.diameterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.widthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.townToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.useToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.directionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.materialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.butOK = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.tabCrtlOverlay = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cBoxBottomRowOverlayEnabled = new System.Windows.Forms.CheckBox();
			this.tbBottomRowOverlay = new System.Windows.Forms.TextBox();
			this.contextMenuOverlayFields = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.positionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.timeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.videoReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.observationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.headersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
			this.townToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.useToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.directionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.materialToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cBoxTopRowOverlayEnabled = new System.Windows.Forms.CheckBox();
			this.tbTopRowOverlay = new System.Windows.Forms.TextBox();
			this.pnlLogo = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.numLogoAlpha = new System.Windows.Forms.NumericUpDown();
			this._pbLogo = new System.Windows.Forms.PictureBox();
			this._cbBrowse = new System.Windows.Forms.Button();
			this.cBoxIncludeLogo = new System.Windows.Forms.CheckBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.tbClapperTwo = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.numClapperTwoDuration = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.cbClapperBoardTwo = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tbClapperOne = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.numClapperOneDuration = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.cbClapperBoardOne = new System.Windows.Forms.CheckBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.tbObservations = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.numObservationsDuration = new System.Windows.Forms.NumericUpDown();
			this.label7 = new System.Windows.Forms.Label();
			this.cbOverlayObservations = new System.Windows.Forms.CheckBox();
			this.contextMenuObsFields.SuspendLayout();
			this.contextMenuHeadFields.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabCrtlOverlay.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.contextMenuOverlayFields.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pnlLogo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numLogoAlpha)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pbLogo)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numClapperTwoDuration)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numClapperOneDuration)).BeginInit();
			this.tabPage3.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numObservationsDuration)).BeginInit();
			this.SuspendLayout();
			// 
			// cBoxEnableVideoOverlay
			// 
			this.cBoxEnableVideoOverlay.AutoSize = true;
			this.cBoxEnableVideoOverlay.Location = new System.Drawing.Point(25, 12);
			this.cBoxEnableVideoOverlay.Name = "cBoxEnableVideoOverlay";
			this.cBoxEnableVideoOverlay.Size = new System.Drawing.Size(134, 17);
			this.cBoxEnableVideoOverlay.TabIndex = 0;
			this.cBoxEnableVideoOverlay.Text = "Video Overlay Enabled";
			this.cBoxEnableVideoOverlay.UseVisualStyleBackColor = true;
			this.cBoxEnableVideoOverlay.CheckedChanged += new System.EventHandler(this.cBoxEnableVideoOverlay_CheckedChanged);
			// 
			// contextMenuObsFields
			// 
			this.contextMenuObsFields.ImageScalingSize = new System.Drawing.Size(36, 36);
			this.contextMenuObsFields.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.observationToolStripMenuItem,
            this.positionToolStripMenuItem,
            this.severityToolStripMenuItem,
            this.codeToolStripMenuItem1,
            this.videoRefToolStripMenuItem});
			this.contextMenuObsFields.Name = "contextMenuObsFields";
			this.contextMenuObsFields.Size = new System.Drawing.Size(139, 114);
			// 
			// observationToolStripMenuItem
			// 
			this.observationToolStripMenuItem.Name = "observationToolStripMenuItem";
			this.observationToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
			this.observationToolStripMenuItem.Text = "Observation";
			this.observationToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// positionToolStripMenuItem
			// 
			this.positionToolStripMenuItem.Name = "positionToolStripMenuItem";
			this.positionToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
			this.positionToolStripMenuItem.Text = "Position";
			this.positionToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// severityToolStripMenuItem
			// 
			this.severityToolStripMenuItem.Name = "severityToolStripMenuItem";
			this.severityToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
			this.severityToolStripMenuItem.Text = "Severity";
			this.severityToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// codeToolStripMenuItem1
			// 
			this.codeToolStripMenuItem1.Name = "codeToolStripMenuItem1";
			this.codeToolStripMenuItem1.Size = new System.Drawing.Size(138, 22);
			this.codeToolStripMenuItem1.Text = "Code";
			this.codeToolStripMenuItem1.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// videoRefToolStripMenuItem
			// 
			this.videoRefToolStripMenuItem.Name = "videoRefToolStripMenuItem";
			this.videoRefToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
			this.videoRefToolStripMenuItem.Text = "VideoRef";
			this.videoRefToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// contextMenuHeadFields
			// 
			this.contextMenuHeadFields.ImageScalingSize = new System.Drawing.Size(36, 36);
			this.contextMenuHeadFields.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.codeToolStripMenuItem,
            this.endRefToolStripMenuItem,
            this.startTypeToolStripMenuItem,
            this.endTypeToolStripMenuItem,
            this.flowToolStripMenuItem,
            this.locationToolStripMenuItem,
            this.roadToolStripMenuItem,
            this.northingToolStripMenuItem,
            this.eastingToolStripMenuItem,
            this.diameterToolStripMenuItem,
            this.widthToolStripMenuItem,
            this.dateToolStripMenuItem,
            this.townToolStripMenuItem,
            this.useToolStripMenuItem,
            this.directionToolStripMenuItem,
            this.materialToolStripMenuItem});
			this.contextMenuHeadFields.Name = "contextMenuHeadFields";
			this.contextMenuHeadFields.Size = new System.Drawing.Size(152, 356);
			// 
			// codeToolStripMenuItem
			// 
			this.codeToolStripMenuItem.Name = "codeToolStripMenuItem";
			this.codeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.codeToolStripMenuItem.Text = "StartRef";
			this.codeToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// endRefToolStripMenuItem
			// 
			this.endRefToolStripMenuItem.Name = "endRefToolStripMenuItem";
			this.endRefToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.endRefToolStripMenuItem.Text = "EndRef";
			this.endRefToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// startTypeToolStripMenuItem
			// 
			this.startTypeToolStripMenuItem.Name = "startTypeToolStripMenuItem";
			this.startTypeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.startTypeToolStripMenuItem.Text = "StartNodeType";
			this.startTypeToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// endTypeToolStripMenuItem
			// 
			this.endTypeToolStripMenuItem.Name = "endTypeToolStripMenuItem";
			this.endTypeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.endTypeToolStripMenuItem.Text = "EndNodeType";
			this.endTypeToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// flowToolStripMenuItem
			// 
			this.flowToolStripMenuItem.Name = "flowToolStripMenuItem";
			this.flowToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.flowToolStripMenuItem.Text = "Flow";
			this.flowToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// locationToolStripMenuItem
			// 
			this.locationToolStripMenuItem.Name = "locationToolStripMenuItem";
			this.locationToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.locationToolStripMenuItem.Text = "Location";
			this.locationToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// roadToolStripMenuItem
			// 
			this.roadToolStripMenuItem.Name = "roadToolStripMenuItem";
			this.roadToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.roadToolStripMenuItem.Text = "Road";
			this.roadToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// northingToolStripMenuItem
			// 
			this.northingToolStripMenuItem.Name = "northingToolStripMenuItem";
			this.northingToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.northingToolStripMenuItem.Text = "Northing";
			this.northingToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// eastingToolStripMenuItem
			// 
			this.eastingToolStripMenuItem.Name = "eastingToolStripMenuItem";
			this.eastingToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.eastingToolStripMenuItem.Text = "Easting";
			this.eastingToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// diameterToolStripMenuItem
			// 
			this.diameterToolStripMenuItem.Name = "diameterToolStripMenuItem";
			this.diameterToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.diameterToolStripMenuItem.Text = "Diameter";
			this.diameterToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// widthToolStripMenuItem
			// 
			this.widthToolStripMenuItem.Name = "widthToolStripMenuItem";
			this.widthToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.widthToolStripMenuItem.Text = "Width";
			this.widthToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// dateToolStripMenuItem
			// 
			this.dateToolStripMenuItem.Name = "dateToolStripMenuItem";
			this.dateToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.dateToolStripMenuItem.Text = "Date";
			this.dateToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// townToolStripMenuItem
			// 
			this.townToolStripMenuItem.Name = "townToolStripMenuItem";
			this.townToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.townToolStripMenuItem.Text = "Town";
			this.townToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// useToolStripMenuItem
			// 
			this.useToolStripMenuItem.Name = "useToolStripMenuItem";
			this.useToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.useToolStripMenuItem.Text = "Use";
			this.useToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// directionToolStripMenuItem
			// 
			this.directionToolStripMenuItem.Name = "directionToolStripMenuItem";
			this.directionToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.directionToolStripMenuItem.Text = "Direction";
			this.directionToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// materialToolStripMenuItem
			// 
			this.materialToolStripMenuItem.Name = "materialToolStripMenuItem";
			this.materialToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.materialToolStripMenuItem.Text = "Material";
			this.materialToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(405, 462);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 2;
			this.butOK.Text = "Done";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::Lorvolia.Properties.Resources.lorvolia300;
			this.pictureBox1.Location = new System.Drawing.Point(21, 446);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(252, 61);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// tabCrtlOverlay
			// 
			this.tabCrtlOverlay.Controls.Add(this.tabPage1);
			this.tabCrtlOverlay.Controls.Add(this.tabPage2);
			this.tabCrtlOverlay.Controls.Add(this.tabPage3);
			this.tabCrtlOverlay.Location = new System.Drawing.Point(14, 35);
			this.tabCrtlOverlay.Name = "tabCrtlOverlay";
			this.tabCrtlOverlay.SelectedIndex = 0;
			this.tabCrtlOverlay.Size = new System.Drawing.Size(470, 411);
			this.tabCrtlOverlay.TabIndex = 4;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.pnlLogo);
			this.tabPage1.Controls.Add(this.cBoxIncludeLogo);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(462, 385);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "General";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cBoxBottomRowOverlayEnabled);
			this.groupBox2.Controls.Add(this.tbBottomRowOverlay);
			this.groupBox2.Location = new System.Drawing.Point(21, 284);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(423, 79);
			this.groupBox2.TabIndex = 60;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Bottom Row Overlay Text";
			// 
			// cBoxBottomRowOverlayEnabled
			// 
			this.cBoxBottomRowOverlayEnabled.AutoSize = true;
			this.cBoxBottomRowOverlayEnabled.Location = new System.Drawing.Point(9, 19);
			this.cBoxBottomRowOverlayEnabled.Name = "cBoxBottomRowOverlayEnabled";
			this.cBoxBottomRowOverlayEnabled.Size = new System.Drawing.Size(159, 17);
			this.cBoxBottomRowOverlayEnabled.TabIndex = 2;
			this.cBoxBottomRowOverlayEnabled.Text = "Enable Bottom Row Overlay";
			this.cBoxBottomRowOverlayEnabled.UseVisualStyleBackColor = true;
			// 
			// tbBottomRowOverlay
			// 
			this.tbBottomRowOverlay.ContextMenuStrip = this.contextMenuOverlayFields;
			this.tbBottomRowOverlay.Location = new System.Drawing.Point(9, 53);
			this.tbBottomRowOverlay.Name = "tbBottomRowOverlay";
			this.tbBottomRowOverlay.Size = new System.Drawing.Size(393, 20);
			this.tbBottomRowOverlay.TabIndex = 1;
			// 
			// contextMenuOverlayFields
			// 
			this.contextMenuOverlayFields.ImageScalingSize = new System.Drawing.Size(36, 36);
			this.contextMenuOverlayFields.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.positionToolStripMenuItem1,
            this.timeToolStripMenuItem,
            this.dateToolStripMenuItem1,
            this.videoReferenceToolStripMenuItem,
            this.observationsToolStripMenuItem,
            this.headersToolStripMenuItem});
			this.contextMenuOverlayFields.Name = "contextMenuOverlayFields";
			this.contextMenuOverlayFields.Size = new System.Drawing.Size(160, 136);
			this.contextMenuOverlayFields.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuOverlayFields_Opening);
			// 
			// positionToolStripMenuItem1
			// 
			this.positionToolStripMenuItem1.Name = "positionToolStripMenuItem1";
			this.positionToolStripMenuItem1.Size = new System.Drawing.Size(159, 22);
			this.positionToolStripMenuItem1.Text = "Distance";
			this.positionToolStripMenuItem1.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// timeToolStripMenuItem
			// 
			this.timeToolStripMenuItem.Name = "timeToolStripMenuItem";
			this.timeToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.timeToolStripMenuItem.Text = "Time";
			this.timeToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// dateToolStripMenuItem1
			// 
			this.dateToolStripMenuItem1.Name = "dateToolStripMenuItem1";
			this.dateToolStripMenuItem1.Size = new System.Drawing.Size(159, 22);
			this.dateToolStripMenuItem1.Text = "Date";
			this.dateToolStripMenuItem1.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// videoReferenceToolStripMenuItem
			// 
			this.videoReferenceToolStripMenuItem.Name = "videoReferenceToolStripMenuItem";
			this.videoReferenceToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.videoReferenceToolStripMenuItem.Text = "Video Reference";
			this.videoReferenceToolStripMenuItem.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// observationsToolStripMenuItem
			// 
			this.observationsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5});
			this.observationsToolStripMenuItem.Name = "observationsToolStripMenuItem";
			this.observationsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.observationsToolStripMenuItem.Text = "Observations";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(138, 22);
			this.toolStripMenuItem1.Text = "Observation";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(138, 22);
			this.toolStripMenuItem2.Text = "Position";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(138, 22);
			this.toolStripMenuItem3.Text = "Severity";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(138, 22);
			this.toolStripMenuItem4.Text = "Code";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(138, 22);
			this.toolStripMenuItem5.Text = "VideoRef";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// headersToolStripMenuItem
			// 
			this.headersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem14,
            this.toolStripMenuItem15,
            this.toolStripMenuItem16,
            this.toolStripMenuItem17,
            this.townToolStripMenuItem1,
            this.useToolStripMenuItem1,
            this.directionToolStripMenuItem1,
            this.materialToolStripMenuItem1});
			this.headersToolStripMenuItem.Name = "headersToolStripMenuItem";
			this.headersToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.headersToolStripMenuItem.Text = "Headers";
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem6.Text = "StartRef";
			this.toolStripMenuItem6.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem7.Text = "EndRef";
			this.toolStripMenuItem7.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem8.Text = "StartNodeType";
			this.toolStripMenuItem8.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem9.Text = "EndNodeType";
			this.toolStripMenuItem9.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem10.Text = "Flow";
			this.toolStripMenuItem10.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem11.Text = "Location";
			this.toolStripMenuItem11.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem12.Text = "Road";
			this.toolStripMenuItem12.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			this.toolStripMenuItem13.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem13.Text = "Northing";
			this.toolStripMenuItem13.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem14
			// 
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			this.toolStripMenuItem14.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem14.Text = "Easting";
			this.toolStripMenuItem14.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem15
			// 
			this.toolStripMenuItem15.Name = "toolStripMenuItem15";
			this.toolStripMenuItem15.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem15.Text = "Diameter";
			this.toolStripMenuItem15.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem16
			// 
			this.toolStripMenuItem16.Name = "toolStripMenuItem16";
			this.toolStripMenuItem16.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem16.Text = "Width";
			this.toolStripMenuItem16.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// toolStripMenuItem17
			// 
			this.toolStripMenuItem17.Name = "toolStripMenuItem17";
			this.toolStripMenuItem17.Size = new System.Drawing.Size(151, 22);
			this.toolStripMenuItem17.Text = "Date";
			this.toolStripMenuItem17.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// townToolStripMenuItem1
			// 
			this.townToolStripMenuItem1.Name = "townToolStripMenuItem1";
			this.townToolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
			this.townToolStripMenuItem1.Text = "Town";
			this.townToolStripMenuItem1.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// useToolStripMenuItem1
			// 
			this.useToolStripMenuItem1.Name = "useToolStripMenuItem1";
			this.useToolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
			this.useToolStripMenuItem1.Text = "Use";
			this.useToolStripMenuItem1.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// directionToolStripMenuItem1
			// 
			this.directionToolStripMenuItem1.Name = "directionToolStripMenuItem1";
			this.directionToolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
			this.directionToolStripMenuItem1.Text = "Direction";
			this.directionToolStripMenuItem1.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// materialToolStripMenuItem1
			// 
			this.materialToolStripMenuItem1.Name = "materialToolStripMenuItem1";
			this.materialToolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
			this.materialToolStripMenuItem1.Text = "Material";
			this.materialToolStripMenuItem1.Click += new System.EventHandler(this.headerFieldsClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cBoxTopRowOverlayEnabled);
			this.groupBox1.Controls.Add(this.tbTopRowOverlay);
			this.groupBox1.Location = new System.Drawing.Point(21, 185);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(423, 79);
			this.groupBox1.TabIndex = 59;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Top Row Overlay Text";
			// 
			// cBoxTopRowOverlayEnabled
			// 
			this.cBoxTopRowOverlayEnabled.AutoSize = true;
			this.cBoxTopRowOverlayEnabled.Location = new System.Drawing.Point(9, 19);
			this.cBoxTopRowOverlayEnabled.Name = "cBoxTopRowOverlayEnabled";
			this.cBoxTopRowOverlayEnabled.Size = new System.Drawing.Size(145, 17);
			this.cBoxTopRowOverlayEnabled.TabIndex = 1;
			this.cBoxTopRowOverlayEnabled.Text = "Enable Top Row Overlay";
			this.cBoxTopRowOverlayEnabled.UseVisualStyleBackColor = true;
			// 
			// tbTopRowOverlay
			// 
			this.tbTopRowOverlay.ContextMenuStrip = this.contextMenuOverlayFields;
			this.tbTopRowOverlay.Location = new System.Drawing.Point(9, 53);
			this.tbTopRowOverlay.Name = "tbTopRowOverlay";
			this.tbTopRowOverlay.Size = new System.Drawing.Size(393, 20);
			this.tbTopRowOverlay.TabIndex = 0;
			// 
			// pnlLogo
			// 
			this.pnlLogo.Controls.Add(this.label1);
			this.pnlLogo.Controls.Add(this.numLogoAlpha);
			this.pnlLogo.Controls.Add(this._pbLogo);
			this.pnlLogo.Controls.Add(this._cbBrowse);
			this.pnlLogo.Location = new System.Drawing.Point(17, 29);
			this.pnlLogo.Name = "pnlLogo";
			this.pnlLogo.Size = new System.Drawing.Size(264, 115);
			this.pnlLogo.TabIndex = 48;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 89);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 46;
			this.label1.Text = "Opacity";
			// 
			// numLogoAlpha
			// 
			this.numLogoAlpha.Location = new System.Drawing.Point(65, 84);
			this.numLogoAlpha.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.numLogoAlpha.Name = "numLogoAlpha";
			this.numLogoAlpha.Size = new System.Drawing.Size(48, 20);
			this.numLogoAlpha.TabIndex = 45;
			this.numLogoAlpha.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
			// 
			// _pbLogo
			// 
			this._pbLogo.BackColor = System.Drawing.SystemColors.Control;
			this._pbLogo.InitialImage = null;
			this._pbLogo.Location = new System.Drawing.Point(3, 3);
			this._pbLogo.Name = "_pbLogo";
			this._pbLogo.Size = new System.Drawing.Size(258, 72);
			this._pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this._pbLogo.TabIndex = 43;
			this._pbLogo.TabStop = false;
			// 
			// _cbBrowse
			// 
			this._cbBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbBrowse.Location = new System.Drawing.Point(126, 81);
			this._cbBrowse.Name = "_cbBrowse";
			this._cbBrowse.Size = new System.Drawing.Size(71, 23);
			this._cbBrowse.TabIndex = 44;
			this._cbBrowse.Text = "&Browse";
			this._cbBrowse.Click += new System.EventHandler(this._cbBrowse_Click);
			// 
			// cBoxIncludeLogo
			// 
			this.cBoxIncludeLogo.AutoSize = true;
			this.cBoxIncludeLogo.Location = new System.Drawing.Point(21, 6);
			this.cBoxIncludeLogo.Name = "cBoxIncludeLogo";
			this.cBoxIncludeLogo.Size = new System.Drawing.Size(113, 17);
			this.cBoxIncludeLogo.TabIndex = 47;
			this.cBoxIncludeLogo.Text = "Include Your Logo";
			this.cBoxIncludeLogo.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.panel2);
			this.tabPage2.Controls.Add(this.cbClapperBoardTwo);
			this.tabPage2.Controls.Add(this.panel1);
			this.tabPage2.Controls.Add(this.cbClapperBoardOne);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(462, 385);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Clapper Boards";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.tbClapperTwo);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.numClapperTwoDuration);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Location = new System.Drawing.Point(11, 217);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(349, 162);
			this.panel2.TabIndex = 57;
			// 
			// tbClapperTwo
			// 
			this.tbClapperTwo.ContextMenuStrip = this.contextMenuHeadFields;
			this.tbClapperTwo.Location = new System.Drawing.Point(7, 29);
			this.tbClapperTwo.Multiline = true;
			this.tbClapperTwo.Name = "tbClapperTwo";
			this.tbClapperTwo.Size = new System.Drawing.Size(335, 130);
			this.tbClapperTwo.TabIndex = 48;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(126, 5);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(49, 13);
			this.label4.TabIndex = 47;
			this.label4.Text = "Seconds";
			// 
			// numClapperTwoDuration
			// 
			this.numClapperTwoDuration.Location = new System.Drawing.Point(69, 3);
			this.numClapperTwoDuration.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numClapperTwoDuration.Name = "numClapperTwoDuration";
			this.numClapperTwoDuration.Size = new System.Drawing.Size(48, 20);
			this.numClapperTwoDuration.TabIndex = 46;
			this.numClapperTwoDuration.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(4, 4);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(59, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "Display For";
			// 
			// cbClapperBoardTwo
			// 
			this.cbClapperBoardTwo.AutoSize = true;
			this.cbClapperBoardTwo.Location = new System.Drawing.Point(18, 195);
			this.cbClapperBoardTwo.Name = "cbClapperBoardTwo";
			this.cbClapperBoardTwo.Size = new System.Drawing.Size(117, 17);
			this.cbClapperBoardTwo.TabIndex = 56;
			this.cbClapperBoardTwo.Text = "Clapper Board Two";
			this.cbClapperBoardTwo.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tbClapperOne);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.numClapperOneDuration);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Location = new System.Drawing.Point(11, 28);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(349, 160);
			this.panel1.TabIndex = 55;
			// 
			// tbClapperOne
			// 
			this.tbClapperOne.ContextMenuStrip = this.contextMenuHeadFields;
			this.tbClapperOne.Location = new System.Drawing.Point(7, 29);
			this.tbClapperOne.Multiline = true;
			this.tbClapperOne.Name = "tbClapperOne";
			this.tbClapperOne.Size = new System.Drawing.Size(335, 122);
			this.tbClapperOne.TabIndex = 48;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(126, 5);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(49, 13);
			this.label3.TabIndex = 47;
			this.label3.Text = "Seconds";
			// 
			// numClapperOneDuration
			// 
			this.numClapperOneDuration.Location = new System.Drawing.Point(69, 3);
			this.numClapperOneDuration.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numClapperOneDuration.Name = "numClapperOneDuration";
			this.numClapperOneDuration.Size = new System.Drawing.Size(48, 20);
			this.numClapperOneDuration.TabIndex = 46;
			this.numClapperOneDuration.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(4, 4);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Display For";
			// 
			// cbClapperBoardOne
			// 
			this.cbClapperBoardOne.AutoSize = true;
			this.cbClapperBoardOne.Location = new System.Drawing.Point(14, 7);
			this.cbClapperBoardOne.Name = "cbClapperBoardOne";
			this.cbClapperBoardOne.Size = new System.Drawing.Size(116, 17);
			this.cbClapperBoardOne.TabIndex = 54;
			this.cbClapperBoardOne.Text = "Clapper Board One";
			this.cbClapperBoardOne.UseVisualStyleBackColor = true;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.panel3);
			this.tabPage3.Controls.Add(this.cbOverlayObservations);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(462, 385);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Observations";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.tbObservations);
			this.panel3.Controls.Add(this.label6);
			this.panel3.Controls.Add(this.numObservationsDuration);
			this.panel3.Controls.Add(this.label7);
			this.panel3.Location = new System.Drawing.Point(15, 52);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(350, 179);
			this.panel3.TabIndex = 56;
			// 
			// tbObservations
			// 
			this.tbObservations.ContextMenuStrip = this.contextMenuObsFields;
			this.tbObservations.Location = new System.Drawing.Point(7, 29);
			this.tbObservations.Multiline = true;
			this.tbObservations.Name = "tbObservations";
			this.tbObservations.Size = new System.Drawing.Size(329, 138);
			this.tbObservations.TabIndex = 48;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(126, 5);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(49, 13);
			this.label6.TabIndex = 47;
			this.label6.Text = "Seconds";
			// 
			// numObservationsDuration
			// 
			this.numObservationsDuration.Location = new System.Drawing.Point(69, 3);
			this.numObservationsDuration.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numObservationsDuration.Name = "numObservationsDuration";
			this.numObservationsDuration.Size = new System.Drawing.Size(48, 20);
			this.numObservationsDuration.TabIndex = 46;
			this.numObservationsDuration.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(4, 4);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(59, 13);
			this.label7.TabIndex = 0;
			this.label7.Text = "Display For";
			// 
			// cbOverlayObservations
			// 
			this.cbOverlayObservations.AutoSize = true;
			this.cbOverlayObservations.Location = new System.Drawing.Point(20, 29);
			this.cbOverlayObservations.Name = "cbOverlayObservations";
			this.cbOverlayObservations.Size = new System.Drawing.Size(186, 17);
			this.cbOverlayObservations.TabIndex = 55;
			this.cbOverlayObservations.Text = "Overlay observations when saved";
			this.cbOverlayObservations.UseVisualStyleBackColor = true;
			// 
			// FrmVideoOverlay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(496, 506);
			this.Controls.Add(this.tabCrtlOverlay);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.cBoxEnableVideoOverlay);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(593, 545);
			this.MinimumSize = new System.Drawing.Size(505, 545);
			this.Name = "FrmVideoOverlay";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " ";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FrmVideoOverlay_Load);
			this.contextMenuObsFields.ResumeLayout(false);
			this.contextMenuHeadFields.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tabCrtlOverlay.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.contextMenuOverlayFields.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.pnlLogo.ResumeLayout(false);
			this.pnlLogo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numLogoAlpha)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pbLogo)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numClapperTwoDuration)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numClapperOneDuration)).EndInit();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numObservationsDuration)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox cBoxEnableVideoOverlay;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ContextMenuStrip contextMenuHeadFields;
		private System.Windows.Forms.ToolStripMenuItem codeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem endRefToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem startTypeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem endTypeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem flowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem locationToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuObsFields;
		private System.Windows.Forms.ToolStripMenuItem observationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem positionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem severityToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem codeToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem videoRefToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem roadToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem northingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem eastingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem diameterToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem widthToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dateToolStripMenuItem;
		private System.Windows.Forms.TabControl tabCrtlOverlay;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Panel pnlLogo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numLogoAlpha;
		private System.Windows.Forms.PictureBox _pbLogo;
		private System.Windows.Forms.Button _cbBrowse;
		private System.Windows.Forms.CheckBox cBoxIncludeLogo;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox tbClapperTwo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown numClapperTwoDuration;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox cbClapperBoardTwo;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox tbClapperOne;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown numClapperOneDuration;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cbClapperBoardOne;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TextBox tbObservations;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numObservationsDuration;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox cbOverlayObservations;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox cBoxBottomRowOverlayEnabled;
		private System.Windows.Forms.TextBox tbBottomRowOverlay;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cBoxTopRowOverlayEnabled;
		private System.Windows.Forms.TextBox tbTopRowOverlay;
		private System.Windows.Forms.ContextMenuStrip contextMenuOverlayFields;
		private System.Windows.Forms.ToolStripMenuItem positionToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem timeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dateToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem videoReferenceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem observationsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem headersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
		private System.Windows.Forms.ToolStripMenuItem townToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem useToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem directionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem materialToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem townToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem useToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem directionToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem materialToolStripMenuItem1;
	}
}
