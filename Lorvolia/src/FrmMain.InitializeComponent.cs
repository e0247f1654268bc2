/*
 * Sets up the main window's menus, toolbar, section and observation panels, pipeline diagram and
 * video control, and wires their events to handlers elsewhere in FrmMain.
 */
#region namespaces
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.ComponentModel;
using System.Web;
using System.Windows.Forms;
using System.Xml.XPath;

using Microsoft.Reporting.WinForms;
using CodeArtEng.Controls;
using ghDShow;
using SplitButton = wyDay.Controls.SplitButton;
using Lorvolia.Properties;
using Clifton.Core.Pipes;
using System.Management;
using Clifton.Core.ExtensionMethods;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Security.AccessControl;
using File = System.IO.File;
using Point = System.Drawing.Point;
using System.Dynamic;
using System.Runtime.CompilerServices;
#endregion

namespace Lorvolia
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        #region designer

        /// <summary>
        /// Layout is suspended before child controls are added and resumed at the end, so create
        /// any new control at the top and add it between those calls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this._mainMenu1 = new System.Windows.Forms.MenuStrip();
            this._menuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuCloseProject = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.newProjectFromXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._demoProjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._metricDemoProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.albemarleTerraceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripMruList1 = new CodeArtEng.Controls.ToolStripMruList();
            this._menuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuProject = new System.Windows.Forms.ToolStripMenuItem();
            this._menuSitePlan = new System.Windows.Forms.ToolStripMenuItem();
            this.pushToAirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drainDrawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openForThisProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendProjectDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.captureImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newDrawingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xmlAssetInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importXMLProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuReportFull = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuReportHtml = new System.Windows.Forms.ToolStripMenuItem();
            this.reportContentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.globalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._customPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuContractor = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuGrades = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this._menuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this._systemHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem("System Help");
            this._mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this._mnuSystemInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.newsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoCaptureSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distanceReaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoOverlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reconnectDistanceReaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolBar1 = new System.Windows.Forms.ToolStrip();
            this._ilToolbar = new System.Windows.Forms.ImageList(this.components);
            this._toolBarButtonOpen = new System.Windows.Forms.ToolStripButton();
            this._toolBarButtonClose = new System.Windows.Forms.ToolStripButton();
            this._toolBarButtonNew = new System.Windows.Forms.ToolStripButton();
            this._toolBarButtonPlan = new System.Windows.Forms.ToolStripButton();
            this._toolBarButtonReport = new System.Windows.Forms.ToolStripButton();
            this._iHeaderList = new System.Windows.Forms.ImageList(this.components);
            this._pnlObservations = new System.Windows.Forms.Panel();
            this._grpImage = new System.Windows.Forms.GroupBox();
            this._cBoxOcr = new System.Windows.Forms.CheckBox();
            this._cBoxEnhanceObs = new System.Windows.Forms.CheckBox();
            this._pbObservation = new System.Windows.Forms.PictureBox();
            this._pbObservation2 = new System.Windows.Forms.PictureBox();
            this._cbOpenImage = new System.Windows.Forms.Button();
            this._tbFrame = new System.Windows.Forms.TextBox();
            this._cbImageCapture = new System.Windows.Forms.Button();
            this._label7 = new System.Windows.Forms.Label();
            this._cbImageExport = new System.Windows.Forms.Button();
            this._cbImageDelete = new System.Windows.Forms.Button();
            this._tabsObs = new System.Windows.Forms.TabControl();
            this._tabObs = new System.Windows.Forms.TabPage();
            this._pnlObsControls = new System.Windows.Forms.Panel();
            this.butResetDistance = new wyDay.Controls.SplitButton();
            this.contextMenuDistance = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.offsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zeroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearOffsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeDirectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lbMps = new System.Windows.Forms.Label();
            this.lblMeters = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cBoxDistanceReader = new System.Windows.Forms.ComboBox();
            this._groupBox5 = new System.Windows.Forms.GroupBox();
            this._rtObsComments = new ExtendedTextBox.ExtTextBox();
            this._cbObsRemove = new System.Windows.Forms.Button();
            this._cbObsNew = new System.Windows.Forms.Button();
            this._lvObservations = new System.Windows.Forms.ListView();
            this._no = new System.Windows.Forms.ColumnHeader();
            this._position = new System.Windows.Forms.ColumnHeader();
            this._cont = new System.Windows.Forms.ColumnHeader();
            this._code = new System.Windows.Forms.ColumnHeader();
            this._observation = new System.Windows.Forms.ColumnHeader();
            this._grade = new System.Windows.Forms.ColumnHeader();
            this._image = new System.Windows.Forms.ColumnHeader();
            this._contextMenuObs = new System.Windows.Forms.ContextMenu();
            this._menuItemObsEdit = new System.Windows.Forms.MenuItem();
            this._menuItemObsNew = new System.Windows.Forms.MenuItem();
            this._menuItemObsDelete = new System.Windows.Forms.MenuItem();
            this._tabPipeline = new System.Windows.Forms.TabPage();
            this._label10 = new System.Windows.Forms.Label();
            this._lbCodes = new System.Windows.Forms.ListBox();
            this._pipeLineControl1 = new PipeLineControl();
            this._groupBox1 = new System.Windows.Forms.GroupBox();
            this._label6 = new System.Windows.Forms.Label();
            this._label5 = new System.Windows.Forms.Label();
            this._label4 = new System.Windows.Forms.Label();
            this._label3 = new System.Windows.Forms.Label();
            this._label2 = new System.Windows.Forms.Label();
            this._label1 = new System.Windows.Forms.Label();
            this._lbGrade2 = new System.Windows.Forms.Label();
            this._lbGrade1 = new System.Windows.Forms.Label();
            this._lbGradeTotal = new System.Windows.Forms.Label();
            this._lbGrade5 = new System.Windows.Forms.Label();
            this._lbGrade4 = new System.Windows.Forms.Label();
            this._lbGrade3 = new System.Windows.Forms.Label();
            this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._cbNewHeader = new System.Windows.Forms.Button();
            this._contextMenuHeader = new System.Windows.Forms.ContextMenu();
            this._menuHeaderEdit = new System.Windows.Forms.MenuItem();
            this._menuHeaderNew = new System.Windows.Forms.MenuItem();
            this._menuItem6 = new System.Windows.Forms.MenuItem();
            this._mnuHeaderInsertAbove = new System.Windows.Forms.MenuItem();
            this._mnuHeaderInsertBelow = new System.Windows.Forms.MenuItem();
            this._mnuHeaderMoveUp = new System.Windows.Forms.MenuItem();
            this._mnuHeaderMoveDown = new System.Windows.Forms.MenuItem();
            this._menuHeaderRemove = new System.Windows.Forms.MenuItem();
            this._lbToManhole = new System.Windows.Forms.Label();
            this._lbDiameter = new System.Windows.Forms.Label();
            this._lbMaterial = new System.Windows.Forms.Label();
            this._lbDate = new System.Windows.Forms.Label();
            this._lbContractor = new System.Windows.Forms.Label();
            this._lbCustomer = new System.Windows.Forms.Label();
            this._lbSite = new System.Windows.Forms.Label();
            this._panel1 = new System.Windows.Forms.Panel();
            this._label8 = new System.Windows.Forms.Label();
            this._ilObs = new System.Windows.Forms.ImageList(this.components);
            this._tipList = new System.Windows.Forms.ToolTip(this.components);
            this._groupBox3 = new System.Windows.Forms.GroupBox();
            this._rtHeaderComment = new ExtendedTextBox.ExtTextBox();
            this._pnlHeaders = new System.Windows.Forms.Panel();
            this._cbRemoveHeader = new System.Windows.Forms.Button();
            this._label9 = new System.Windows.Forms.Label();
            this._pictureBox2 = new System.Windows.Forms.PictureBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
            this._toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this._uCtrlVideo1 = new velteDor.uCtrl.UCtrlVideo();
            this.mnuItmCalcDRB = new System.Windows.Forms.MenuItem();
            this._mainMenu1.SuspendLayout();
            this._toolBar1.SuspendLayout();
            this._pnlObservations.SuspendLayout();
            this._grpImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbObservation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbObservation2)).BeginInit();
            this._tabsObs.SuspendLayout();
            this._tabObs.SuspendLayout();
            this._pnlObsControls.SuspendLayout();
            this.contextMenuDistance.SuspendLayout();
            this._groupBox5.SuspendLayout();
            this._tabPipeline.SuspendLayout();
            this._groupBox1.SuspendLayout();
            this._panel1.SuspendLayout();
            this._groupBox3.SuspendLayout();
            this._pnlHeaders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // _mainMenu1
            // 
            this._mainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._menuItem1,
            this._menuItem2,
            this._menuItem3,
            this._menuItem4,
            this._menuItem5,
            this.toolsToolStripMenuItem});
            this._mainMenu1.Location = new System.Drawing.Point(0, 0);
            this._mainMenu1.Name = "_mainMenu1";
            this._mainMenu1.Size = new System.Drawing.Size(1014, 24);
            this._mainMenu1.TabIndex = 26;
            // 
            // _menuItem1
            // 
            this._menuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuOpenProject,
            this._menuItem9,
            this._mnuCloseProject,
            this._mnuNewProject,
            this.newProjectFromXMLToolStripMenuItem,
            this._mnuExit,
            this._toolStripSeparator1,
            this._demoProjectsToolStripMenuItem,
            this._toolStripMruList1});
            this._menuItem1.MergeIndex = 0;
            this._menuItem1.Name = "_menuItem1";
            this._menuItem1.Size = new System.Drawing.Size(37, 20);
            this._menuItem1.Text = "File";
            // 
            // _mnuOpenProject
            // 
            this._mnuOpenProject.Image = global::Lorvolia.Properties.Resources.Folder_Open_icon__1_;
            this._mnuOpenProject.MergeIndex = 0;
            this._mnuOpenProject.Name = "_mnuOpenProject";
            this._mnuOpenProject.Size = new System.Drawing.Size(196, 22);
            this._mnuOpenProject.Text = "Open Project";
            this._mnuOpenProject.Click += new System.EventHandler(this.mnuOpenProject_Click);
            // 
            // _menuItem9
            // 
            this._menuItem9.Image = global::Lorvolia.Properties.Resources.Folder_Open_icon__1_;
            this._menuItem9.MergeIndex = 1;
            this._menuItem9.Name = "_menuItem9";
            this._menuItem9.Size = new System.Drawing.Size(196, 22);
            this._menuItem9.Text = "Open Legacy Project";
            this._menuItem9.Click += new System.EventHandler(this.openLegacyProjectToolStripMenuItem_Click);
            // 
            // _mnuCloseProject
            // 
            this._mnuCloseProject.MergeIndex = 2;
            this._mnuCloseProject.Name = "_mnuCloseProject";
            this._mnuCloseProject.Size = new System.Drawing.Size(196, 22);
            this._mnuCloseProject.Text = "Close Project";
            this._mnuCloseProject.Click += new System.EventHandler(this.mnuCloseProject_Click);
            // 
            // _mnuNewProject
            // 
            this._mnuNewProject.Image = global::Lorvolia.Properties.Resources.Files_New_File_icon;
            this._mnuNewProject.MergeIndex = 3;
            this._mnuNewProject.Name = "_mnuNewProject";
            this._mnuNewProject.Size = new System.Drawing.Size(196, 22);
            this._mnuNewProject.Text = "New Project";
            this._mnuNewProject.Click += new System.EventHandler(this.mnuNewProject_Click);
            // 
            // newProjectFromXMLToolStripMenuItem
            // 
            this.newProjectFromXMLToolStripMenuItem.Name = "newProjectFromXMLToolStripMenuItem";
            this.newProjectFromXMLToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.newProjectFromXMLToolStripMenuItem.Text = "New Project From XML";
            this.newProjectFromXMLToolStripMenuItem.Click += new System.EventHandler(this.mnuNewProject_Click);
            // 
            // _mnuExit
            // 
            this._mnuExit.MergeIndex = 4;
            this._mnuExit.Name = "_mnuExit";
            this._mnuExit.Size = new System.Drawing.Size(196, 22);
            this._mnuExit.Text = "Exit";
            this._mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // _toolStripSeparator1
            // 
            this._toolStripSeparator1.Name = "_toolStripSeparator1";
            this._toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
            // 
            // _demoProjectsToolStripMenuItem
            // 
            this._demoProjectsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._metricDemoProjectToolStripMenuItem,
            this.albemarleTerraceToolStripMenuItem});
            this._demoProjectsToolStripMenuItem.Name = "_demoProjectsToolStripMenuItem";
            this._demoProjectsToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this._demoProjectsToolStripMenuItem.Text = "Demo Projects";
            // 
            // _metricDemoProjectToolStripMenuItem
            // 
            this._metricDemoProjectToolStripMenuItem.Name = "_metricDemoProjectToolStripMenuItem";
            this._metricDemoProjectToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this._metricDemoProjectToolStripMenuItem.Text = "Metric Demo Project";
            this._metricDemoProjectToolStripMenuItem.Click += new System.EventHandler(this.metricDemoProjectToolStripMenuItem_Click);
            // 
            // albemarleTerraceToolStripMenuItem
            // 
            this.albemarleTerraceToolStripMenuItem.Name = "albemarleTerraceToolStripMenuItem";
            this.albemarleTerraceToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.albemarleTerraceToolStripMenuItem.Text = "12 Example Street";
            this.albemarleTerraceToolStripMenuItem.Click += new System.EventHandler(this.albemarleTerraceToolStripMenuItem_Click);
            // 
            // _toolStripMruList1
            // 
            this._toolStripMruList1.MaxPathLength = 50;
            this._toolStripMruList1.MruListSize = 15;
            this._toolStripMruList1.Name = "_toolStripMruList1";
            this._toolStripMruList1.RecentFileList = new string[0];
            this._toolStripMruList1.Size = new System.Drawing.Size(196, 22);
            this._toolStripMruList1.Text = "Recent Projects ...";
            this._toolStripMruList1.RecentFileClicked += new System.EventHandler<CodeArtEng.Controls.RecentFileClickedEventArgs>(this.toolStripMruList1_RecentFileClicked);
            // 
            // _menuItem2
            // 
            this._mnuProject.DropDownItems.Add("Compress Project");
            this._mnuProject.DropDownItems[this._mnuProject.DropDownItems.Count - 1].Enabled = false;
            this._mnuProject.DropDownItems[this._mnuProject.DropDownItems.Count - 1].Visible = true;
            this._mnuProject.DropDownItems[this._mnuProject.DropDownItems.Count - 1].Click += new System.EventHandler(this.compressProjectToolStripMenuItem_Click);
            this._menuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuProject,
            this._menuSitePlan,
            this.pushToAirToolStripMenuItem,
            this.drainDrawToolStripMenuItem,
            this.importToolStripMenuItem});
            this._menuItem2.MergeIndex = 1;
            this._menuItem2.Name = "_menuItem2";
            this._menuItem2.Size = new System.Drawing.Size(56, 20);
            this._menuItem2.Text = "Project";
            // 
            // _mnuProject
            // 
            this._mnuProject.MergeIndex = 0;
            this._mnuProject.Name = "_mnuProject";
            this._mnuProject.Size = new System.Drawing.Size(161, 22);
            this._mnuProject.Text = "Project Manager";
            this._mnuProject.Click += new System.EventHandler(this.mnuProject_Click);
            // 
            // _menuSitePlan
            // 
            this._menuSitePlan.MergeIndex = 1;
            this._menuSitePlan.Name = "_menuSitePlan";
            this._menuSitePlan.Size = new System.Drawing.Size(161, 22);
            this._menuSitePlan.Text = "Site Plan";
            this._menuSitePlan.Click += new System.EventHandler(this.menuSitePlan_Click);
            // 
            // pushToAirToolStripMenuItem
            // 
            this.pushToAirToolStripMenuItem.Name = "pushToAirToolStripMenuItem";
            this.pushToAirToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.pushToAirToolStripMenuItem.Text = "Push to Air";
            this.pushToAirToolStripMenuItem.Visible = false;
            this.pushToAirToolStripMenuItem.Click += new System.EventHandler(this.exportForAirToolStripMenuItem_Click);
            // 
            // drainDrawToolStripMenuItem
            // 
            this.drainDrawToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openForThisProjectToolStripMenuItem,
            this.sendProjectDetailsToolStripMenuItem,
            this.captureImageToolStripMenuItem,
            this.newDrawingToolStripMenuItem});
            this.drainDrawToolStripMenuItem.Enabled = false;
            this.drainDrawToolStripMenuItem.Name = "drainDrawToolStripMenuItem";
            this.drainDrawToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.drainDrawToolStripMenuItem.Text = "Drain Draw";
            // 
            // openForThisProjectToolStripMenuItem
            // 
            this.openForThisProjectToolStripMenuItem.Name = "openForThisProjectToolStripMenuItem";
            this.openForThisProjectToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.openForThisProjectToolStripMenuItem.Text = "Open DrainDraw";
            this.openForThisProjectToolStripMenuItem.Click += new System.EventHandler(this.openForThisProjectToolStripMenuItem_Click);
            // 
            // sendProjectDetailsToolStripMenuItem
            // 
            this.sendProjectDetailsToolStripMenuItem.Enabled = false;
            this.sendProjectDetailsToolStripMenuItem.Name = "sendProjectDetailsToolStripMenuItem";
            this.sendProjectDetailsToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.sendProjectDetailsToolStripMenuItem.Text = "Send Project Details";
            this.sendProjectDetailsToolStripMenuItem.Click += new System.EventHandler(this.sendProjectDetailsToolStripMenuItem_Click);
            // 
            // captureImageToolStripMenuItem
            // 
            this.captureImageToolStripMenuItem.Enabled = false;
            this.captureImageToolStripMenuItem.Name = "captureImageToolStripMenuItem";
            this.captureImageToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.captureImageToolStripMenuItem.Text = "Capture Image";
            this.captureImageToolStripMenuItem.Click += new System.EventHandler(this.captureImageToolStripMenuItem_Click);
            // 
            // newDrawingToolStripMenuItem
            // 
            this.newDrawingToolStripMenuItem.Enabled = false;
            this.newDrawingToolStripMenuItem.Name = "newDrawingToolStripMenuItem";
            this.newDrawingToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.newDrawingToolStripMenuItem.Text = "New Drawing";
            this.newDrawingToolStripMenuItem.Click += new System.EventHandler(this.newDrawingToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xmlAssetInfoToolStripMenuItem,
            this.importXMLProjectToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.importToolStripMenuItem.Text = "Import XML";
            // 
            // xmlAssetInfoToolStripMenuItem
            // 
            this.xmlAssetInfoToolStripMenuItem.Enabled = false;
            this.xmlAssetInfoToolStripMenuItem.Name = "xmlAssetInfoToolStripMenuItem";
            this.xmlAssetInfoToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.xmlAssetInfoToolStripMenuItem.Text = "Asset Info XML";
            this.xmlAssetInfoToolStripMenuItem.Click += new System.EventHandler(this.otherToolStripMenuItem_Click);
            // 
            // importXMLProjectToolStripMenuItem
            // 
            this.importXMLProjectToolStripMenuItem.Enabled = false;
            this.importXMLProjectToolStripMenuItem.Name = "importXMLProjectToolStripMenuItem";
            this.importXMLProjectToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.importXMLProjectToolStripMenuItem.Text = "MSCC XML";
            this.importXMLProjectToolStripMenuItem.Click += new System.EventHandler(this.importXMLProjectToolStripMenuItem_Click);
            // 
            // _menuItem3
            // 
            this._menuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuReportFull,
            this._mnuReportHtml,
            this.reportContentToolStripMenuItem});
            this._menuItem3.MergeIndex = 2;
            this._menuItem3.Name = "_menuItem3";
            this._menuItem3.Size = new System.Drawing.Size(54, 20);
            this._menuItem3.Text = "Report";
            // 
            // _mnuReportFull
            // 
            this._mnuReportFull.MergeIndex = 0;
            this._mnuReportFull.Name = "_mnuReportFull";
            this._mnuReportFull.Size = new System.Drawing.Size(155, 22);
            this._mnuReportFull.Text = "PDF Report";
            this._mnuReportFull.Click += new System.EventHandler(this.mnuReportFull_Click);
            // 
            // _mnuReportHtml
            // 
            this._mnuReportHtml.MergeIndex = 1;
            this._mnuReportHtml.Name = "_mnuReportHtml";
            this._mnuReportHtml.Size = new System.Drawing.Size(155, 22);
            this._mnuReportHtml.Text = "HTML Report";
            this._mnuReportHtml.Click += new System.EventHandler(this.mnuReportHTML_Click);
            // 
            // reportContentToolStripMenuItem
            // 
            this.reportContentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.globalToolStripMenuItem,
            this.projectReportToolStripMenuItem});
            this.reportContentToolStripMenuItem.Name = "reportContentToolStripMenuItem";
            this.reportContentToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.reportContentToolStripMenuItem.Text = "Report Content";
            // 
            // globalToolStripMenuItem
            // 
            this.globalToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.detailPageToolStripMenuItem});
            this.globalToolStripMenuItem.Name = "globalToolStripMenuItem";
            this.globalToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.globalToolStripMenuItem.Text = "Global";
            // 
            // detailPageToolStripMenuItem
            // 
            this.detailPageToolStripMenuItem.Name = "detailPageToolStripMenuItem";
            this.detailPageToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.detailPageToolStripMenuItem.Text = "Detail Page";
            this.detailPageToolStripMenuItem.Click += new System.EventHandler(this.detailPageToolStripMenuItem_Click_1);
            // 
            // projectReportToolStripMenuItem
            // 
            this.projectReportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._customPageToolStripMenuItem});
            this.projectReportToolStripMenuItem.Enabled = false;
            this.projectReportToolStripMenuItem.Name = "projectReportToolStripMenuItem";
            this.projectReportToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.projectReportToolStripMenuItem.Text = "Project";
            // 
            // _customPageToolStripMenuItem
            // 
            this._customPageToolStripMenuItem.Name = "_customPageToolStripMenuItem";
            this._customPageToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this._customPageToolStripMenuItem.Text = "Custom Pages";
            this._customPageToolStripMenuItem.Click += new System.EventHandler(this._customPageToolStripMenuItem_Click);
            // 
            // _menuItem4
            // 
            this._menuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._mnuContractor,
            this._mnuGrades,
            this._menuItem8});
            this._menuItem4.MergeIndex = 3;
            this._menuItem4.Name = "_menuItem4";
            this._menuItem4.Size = new System.Drawing.Size(61, 20);
            this._menuItem4.Text = "Settings";
            // 
            // _mnuContractor
            // 
            this._mnuContractor.MergeIndex = 0;
            this._mnuContractor.Name = "_mnuContractor";
            this._mnuContractor.Size = new System.Drawing.Size(181, 22);
            this._mnuContractor.Text = "Contractor Manager";
            this._mnuContractor.Click += new System.EventHandler(this.mnuContractor_Click);
            // 
            // _mnuGrades
            // 
            this._mnuGrades.MergeIndex = 2;
            this._mnuGrades.Name = "_mnuGrades";
            this._mnuGrades.Size = new System.Drawing.Size(181, 22);
            this._mnuGrades.Text = "Severity";
            this._mnuGrades.Click += new System.EventHandler(this.mnuGrades_Click);
            // 
            // _menuItem8
            // 
            this._menuItem8.MergeIndex = 4;
            this._menuItem8.Name = "_menuItem8";
            this._menuItem8.Size = new System.Drawing.Size(181, 22);
            this._menuItem8.Text = "License";
            this._menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // _menuItem5
            // 
            this._menuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._systemHelpMenuItem,
            this._mnuHelp,
            this._mnuAbout,
            this._mnuSystemInfo,
            this.newsToolStripMenuItem});
            this._menuItem5.MergeIndex = 4;
            this._menuItem5.Name = "_menuItem5";
            this._menuItem5.Size = new System.Drawing.Size(44, 20);
            this._menuItem5.Text = "Help";
            // 
            // _systemHelpMenuItem
            // 
            this._systemHelpMenuItem.Name = "_systemHelpMenuItem";
            this._systemHelpMenuItem.Size = new System.Drawing.Size(136, 22);
            this._systemHelpMenuItem.Text = "System Help";
            this._systemHelpMenuItem.Click += new System.EventHandler(this.SystemHelpMenuItem_Click);
            // 
            // _mnuHelp
            // 
            this._mnuHelp.MergeIndex = 0;
            this._mnuHelp.Name = "_mnuHelp";
            this._mnuHelp.Size = new System.Drawing.Size(136, 22);
            this._mnuHelp.Text = "Help";
            this._mnuHelp.Click += new System.EventHandler(this.mnuHelp_Click);
            // 
            // _mnuAbout
            // 
            this._mnuAbout.MergeIndex = 1;
            this._mnuAbout.Name = "_mnuAbout";
            this._mnuAbout.Size = new System.Drawing.Size(136, 22);
            this._mnuAbout.Text = "About";
            this._mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // _mnuSystemInfo
            // 
            this._mnuSystemInfo.MergeIndex = 2;
            this._mnuSystemInfo.Name = "_mnuSystemInfo";
            this._mnuSystemInfo.Size = new System.Drawing.Size(136, 22);
            this._mnuSystemInfo.Text = "System Info";
            this._mnuSystemInfo.Click += new System.EventHandler(this.mnuSystemInfo_Click);
            // 
            // newsToolStripMenuItem
            // 
            this.newsToolStripMenuItem.Name = "newsToolStripMenuItem";
            this.newsToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.newsToolStripMenuItem.Text = "News";
            this.newsToolStripMenuItem.Click += new System.EventHandler(this.newsToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.videoCaptureSetupToolStripMenuItem,
            this.distanceReaderToolStripMenuItem,
            this.videoOverlayToolStripMenuItem,
            this.reconnectDistanceReaderToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // videoCaptureSetupToolStripMenuItem
            // 
            this.videoCaptureSetupToolStripMenuItem.Name = "videoCaptureSetupToolStripMenuItem";
            this.videoCaptureSetupToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.videoCaptureSetupToolStripMenuItem.Text = "Video Capture Setup";
            this.videoCaptureSetupToolStripMenuItem.Click += new System.EventHandler(this.videoCaptureSetupToolStripMenuItem_Click);
            // 
            // distanceReaderToolStripMenuItem
            // 
            this.distanceReaderToolStripMenuItem.Name = "distanceReaderToolStripMenuItem";
            this.distanceReaderToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.distanceReaderToolStripMenuItem.Text = "Distance Reader";
            this.distanceReaderToolStripMenuItem.Click += new System.EventHandler(this.distanceReaderToolStripMenuItem_Click);
            // 
            // videoOverlayToolStripMenuItem
            // 
            this.videoOverlayToolStripMenuItem.Name = "videoOverlayToolStripMenuItem";
            this.videoOverlayToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.videoOverlayToolStripMenuItem.Text = "Video Overlay";
            this.videoOverlayToolStripMenuItem.Click += new System.EventHandler(this.videoOverlayToolStripMenuItem_Click);
            // 
            // reconnectDistanceReaderToolStripMenuItem
            // 
            this.reconnectDistanceReaderToolStripMenuItem.Name = "reconnectDistanceReaderToolStripMenuItem";
            this.reconnectDistanceReaderToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.reconnectDistanceReaderToolStripMenuItem.Text = "Reconnect Distance Reader";
            this.reconnectDistanceReaderToolStripMenuItem.Visible = false;
            this.reconnectDistanceReaderToolStripMenuItem.Click += new System.EventHandler(this.reconnectDistanceReaderToolStripMenuItem_Click);
            // 
            // _toolBar1
            // 
            this._toolBar1.ImageList = this._ilToolbar;
            this._toolBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._toolBarButtonOpen,
            this._toolBarButtonClose,
            this._toolBarButtonNew,
            this._toolBarButtonPlan,
            this._toolBarButtonReport});
            this._toolBar1.Location = new System.Drawing.Point(0, 24);
            this._toolBar1.Name = "_toolBar1";
            this._toolBar1.Size = new System.Drawing.Size(1014, 25);
            this._toolBar1.TabIndex = 0;
            // 
            // _ilToolbar
            // 
            this._ilToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_ilToolbar.ImageStream")));
            this._ilToolbar.TransparentColor = System.Drawing.Color.Transparent;
            this._ilToolbar.Images.SetKeyName(0, "report2.png");
            this._ilToolbar.Images.SetKeyName(1, "Button-Close-icon.png");
            this._ilToolbar.Images.SetKeyName(2, "Files-New-File-icon.png");
            this._ilToolbar.Images.SetKeyName(3, "Folder-Open-icon (1).png");
            this._ilToolbar.Images.SetKeyName(4, "map-icon - Copy.png");
            // 
            // _toolBarButtonOpen
            // 
            this._toolBarButtonOpen.Image = global::Lorvolia.Properties.Resources.Folder_Open_icon__1_;
            this._toolBarButtonOpen.Name = "_toolBarButtonOpen";
            this._toolBarButtonOpen.Size = new System.Drawing.Size(56, 22);
            this._toolBarButtonOpen.Text = "Open";
            this._toolBarButtonOpen.Click += new System.EventHandler(this.toolBarButtonOpen_Click);
            // 
            // _toolBarButtonClose
            // 
            this._toolBarButtonClose.Image = global::Lorvolia.Properties.Resources.Button_Close_icon;
            this._toolBarButtonClose.Name = "_toolBarButtonClose";
            this._toolBarButtonClose.Size = new System.Drawing.Size(56, 22);
            this._toolBarButtonClose.Text = "Close";
            this._toolBarButtonClose.Click += new System.EventHandler(this.toolBarButtonClose_Click);
            // 
            // _toolBarButtonNew
            // 
            this._toolBarButtonNew.Image = global::Lorvolia.Properties.Resources.Files_New_File_icon;
            this._toolBarButtonNew.Name = "_toolBarButtonNew";
            this._toolBarButtonNew.Size = new System.Drawing.Size(51, 22);
            this._toolBarButtonNew.Text = "New";
            this._toolBarButtonNew.Click += new System.EventHandler(this.toolBarButtonNew_Click);
            // 
            // _toolBarButtonPlan
            // 
            this._toolBarButtonPlan.Image = global::Lorvolia.Properties.Resources.map_icon___Copy;
            this._toolBarButtonPlan.Name = "_toolBarButtonPlan";
            this._toolBarButtonPlan.Size = new System.Drawing.Size(50, 22);
            this._toolBarButtonPlan.Text = "Plan";
            this._toolBarButtonPlan.Click += new System.EventHandler(this.toolBarButtonPlan_Click);
            // 
            // _toolBarButtonReport
            // 
            this._toolBarButtonReport.Image = global::Lorvolia.Properties.Resources.report2;
            this._toolBarButtonReport.Name = "_toolBarButtonReport";
            this._toolBarButtonReport.Size = new System.Drawing.Size(62, 22);
            this._toolBarButtonReport.Text = "Report";
            this._toolBarButtonReport.Click += new System.EventHandler(this.toolBarButtonReport_Click);
            // 
            // _iHeaderList
            // 
            this._iHeaderList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_iHeaderList.ImageStream")));
            this._iHeaderList.TransparentColor = System.Drawing.Color.Transparent;
            this._iHeaderList.Images.SetKeyName(0, "");
            this._iHeaderList.Images.SetKeyName(1, "");
            this._iHeaderList.Images.SetKeyName(2, "");
            // 
            // _pnlObservations
            // 
            this._pnlObservations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._pnlObservations.Controls.Add(this._grpImage);
            this._pnlObservations.Controls.Add(this._tabsObs);
            this._pnlObservations.Enabled = false;
            this._pnlObservations.Location = new System.Drawing.Point(8, 364);
            this._pnlObservations.Name = "_pnlObservations";
            this._pnlObservations.Size = new System.Drawing.Size(1003, 293);
            this._pnlObservations.TabIndex = 5;
            // 
            // _grpImage
            // 
            this._grpImage.Controls.Add(this._cBoxOcr);
            this._grpImage.Controls.Add(this._cBoxEnhanceObs);
            this._grpImage.Controls.Add(this._pbObservation);
            this._grpImage.Controls.Add(this._pbObservation2);
            this._grpImage.Controls.Add(this._cbProcessOcr);
            this._grpImage.Controls.Add(this._cbOcr);
            this._grpImage.Controls.Add(this._cbOpenImage);
            this._grpImage.Controls.Add(this._tbFrame);
            this._grpImage.Controls.Add(this._cbImageCapture);
            this._grpImage.Controls.Add(this._label7);
            this._grpImage.Controls.Add(this._cbImageExport);
            this._grpImage.Controls.Add(this._cbImageDelete);
            this._grpImage.Location = new System.Drawing.Point(738, 12);
            this._grpImage.Name = "_grpImage";
            this._grpImage.Size = new System.Drawing.Size(256, 262);
            this._grpImage.TabIndex = 6;
            this._grpImage.TabStop = false;
            // 
            // _cBoxOcr
            // 
            this._cBoxOcr.AutoSize = true;
            this._cBoxOcr.Visible = false;
            this._cBoxOcr.Enabled = false;
            this._cBoxOcr.Location = new System.Drawing.Point(9, 240);
            this._cBoxOcr.Name = "_cBoxOcr";
            this._cBoxOcr.Size = new System.Drawing.Size(49, 17);
            this._cBoxOcr.TabIndex = 26;
            this._cBoxOcr.Text = "AI Inference";
            this._cBoxOcr.UseVisualStyleBackColor = true;
            // 
            // _cBoxEnhanceObs
            // 
            this._cBoxOcr.AutoSize = true;
            this._cBoxEnhanceObs.Visible = false;
            this._cBoxEnhanceObs.Enabled = false;
            this._cBoxEnhanceObs.Location = new System.Drawing.Point(this._cBoxOcr.Right + 50, this._cBoxOcr.Top);
            this._cBoxEnhanceObs.Name = "_cBoxEnhanceObs";
            this._cBoxEnhanceObs.Size = new System.Drawing.Size(100, 20);
            this._cBoxEnhanceObs.Text = "Enhanced Obs";
            this._cBoxEnhanceObs.Checked = false;
            this._cBoxEnhanceObs.UseVisualStyleBackColor = true;
            this._cBoxEnhanceObs.Enabled = false;
            // 
            // _pbObservation
            // 
            this._pbObservation.BackColor = System.Drawing.SystemColors.GrayText;
            this._pbObservation.Location = new System.Drawing.Point(9, 9);
            this._pbObservation.Name = "_pbObservation";
            this._pbObservation.Size = new System.Drawing.Size(240, 180);
            this._pbObservation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pbObservation.TabIndex = 0;
            this._pbObservation.TabStop = false;
            // 
            // _pbObservation2
            // 
            this._pbObservation2.BackColor = System.Drawing.SystemColors.GrayText;
            this._pbObservation2.Location = new System.Drawing.Point(9, 9);
            this._pbObservation2.Name = "_pbObservation2";
            this._pbObservation2.Size = new System.Drawing.Size(240, 180);
            this._pbObservation2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pbObservation2.TabIndex = 25;
            this._pbObservation2.TabStop = false;
            // 
            // _cbOpenImage
            // 
            this._cbOpenImage.Image = ((System.Drawing.Image)(resources.GetObject("_cbOpenImage.Image")));
            this._cbOpenImage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbOpenImage.Location = new System.Drawing.Point(184, 213);
            this._cbOpenImage.Name = "_cbOpenImage";
            this._cbOpenImage.Size = new System.Drawing.Size(64, 23);
            this._cbOpenImage.TabIndex = 20;
            this._cbOpenImage.Text = "&Open";
            this._cbOpenImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._cbOpenImage.Click += new System.EventHandler(this.cbOpenImage_Click);
            // 
            // _tbFrame
            // 
            this._tbFrame.Location = new System.Drawing.Point(96, 214);
            this._tbFrame.Name = "_tbFrame";
            this._tbFrame.ReadOnly = true;
            this._tbFrame.Size = new System.Drawing.Size(72, 20);
            this._tbFrame.TabIndex = 19;
            this._tbFrame.TabStop = false;
            // 
            // _cbImageCapture
            // 
            this._cbImageCapture.Enabled = false;
            this._cbImageCapture.Image = ((System.Drawing.Image)(resources.GetObject("_cbImageCapture.Image")));
            this._cbImageCapture.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbImageCapture.Location = new System.Drawing.Point(8, 190);
            this._cbImageCapture.Name = "_cbImageCapture";
            this._cbImageCapture.Size = new System.Drawing.Size(72, 23);
            this._cbImageCapture.TabIndex = 4;
            this._cbImageCapture.Text = "&Capture";
            this._cbImageCapture.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._cbImageCapture.Click += new System.EventHandler(this.cbImageCapture_Click);
            // 
            // _label7
            // 
            this._label7.Location = new System.Drawing.Point(57, 216);
            this._label7.Name = "_label7";
            this._label7.Size = new System.Drawing.Size(56, 16);
            this._label7.TabIndex = 4;
            this._label7.Text = "Frame";
            // 
            // _cbImageExport
            // 
            this._cbImageExport.Enabled = false;
            this._cbImageExport.Image = ((System.Drawing.Image)(resources.GetObject("_cbImageExport.Image")));
            this._cbImageExport.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbImageExport.Location = new System.Drawing.Point(96, 190);
            this._cbImageExport.Name = "_cbImageExport";
            this._cbImageExport.Size = new System.Drawing.Size(72, 23);
            this._cbImageExport.TabIndex = 5;
            this._cbImageExport.Text = "&Export";
            this._cbImageExport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._cbImageExport.Click += new System.EventHandler(this.cbImageExport_Click);
            // 
            // _cbImageDelete
            // 
            this._cbImageDelete.Enabled = false;
            this._cbImageDelete.Image = ((System.Drawing.Image)(resources.GetObject("_cbImageDelete.Image")));
            this._cbImageDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbImageDelete.Location = new System.Drawing.Point(184, 190);
            this._cbImageDelete.Name = "_cbImageDelete";
            this._cbImageDelete.Size = new System.Drawing.Size(64, 23);
            this._cbImageDelete.TabIndex = 6;
            this._cbImageDelete.Text = "&Delete";
            this._cbImageDelete.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._cbImageDelete.Click += new System.EventHandler(this.cbImageDelete_Click);
            // 
            // _tabsObs
            // 
            this._tabsObs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tabsObs.Controls.Add(this._tabObs);
            this._tabsObs.Controls.Add(this._tabPipeline);
            this._tabsObs.Location = new System.Drawing.Point(3, 10);
            this._tabsObs.Name = "_tabsObs";
            this._tabsObs.SelectedIndex = 0;
            this._tabsObs.Size = new System.Drawing.Size(726, 290);
            this._tabsObs.TabIndex = 5;
            // 
            // _tabObs
            // 
            this._tabObs.Controls.Add(this._pnlObsControls);
            this._tabObs.Controls.Add(this._lvObservations);
            this._tabObs.Location = new System.Drawing.Point(4, 22);
            this._tabObs.Name = "_tabObs";
            this._tabObs.Padding = new System.Windows.Forms.Padding(3);
            this._tabObs.Size = new System.Drawing.Size(718, 264);
            this._tabObs.TabIndex = 0;
            this._tabObs.Text = "Observations List";
            this._tabObs.UseVisualStyleBackColor = true;
            // 
            // _pnlObsControls
            // 
            this._pnlObsControls.BackColor = System.Drawing.SystemColors.Control;
            this._pnlObsControls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlObsControls.Controls.Add(this.butResetDistance);
            this._pnlObsControls.Controls.Add(this.lbMps);
            this._pnlObsControls.Controls.Add(this.lblMeters);
            this._pnlObsControls.Controls.Add(this.label2);
            this._pnlObsControls.Controls.Add(this.label1);
            this._pnlObsControls.Controls.Add(this.cBoxDistanceReader);
            this._pnlObsControls.Controls.Add(this._groupBox5);
            this._pnlObsControls.Controls.Add(this._cbObsRemove);
            this._pnlObsControls.Controls.Add(this._cbObsNew);
            this._pnlObsControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._pnlObsControls.Location = new System.Drawing.Point(3, 199);
            this._pnlObsControls.Name = "_pnlObsControls";
            this._pnlObsControls.Size = new System.Drawing.Size(712, 62);
            this._pnlObsControls.TabIndex = 6;
            // 
            // butResetDistance
            // 
            this.butResetDistance.AutoSize = true;
            this.butResetDistance.ContextMenuStrip = this.contextMenuDistance;
            this.butResetDistance.Enabled = false;
            this.butResetDistance.Location = new System.Drawing.Point(448, 35);
            this.butResetDistance.Name = "butResetDistance";
            this.butResetDistance.Size = new System.Drawing.Size(63, 23);
            this.butResetDistance.SplitMenuStrip = this.contextMenuDistance;
            this.butResetDistance.TabIndex = 17;
            this.butResetDistance.Text = "Reset";
            this.butResetDistance.UseVisualStyleBackColor = true;
            this.butResetDistance.Click += new System.EventHandler(this.butResetDistance_Click);
            // 
            // contextMenuDistance
            // 
            this.contextMenuDistance.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.offsetToolStripMenuItem,
            this.zeroToolStripMenuItem,
            this.clearOffsetToolStripMenuItem,
            this.changeDirectionToolStripMenuItem});
            this.contextMenuDistance.Name = "contextMenuDistance";
            this.contextMenuDistance.Size = new System.Drawing.Size(167, 92);
            // 
            // offsetToolStripMenuItem
            // 
            this.offsetToolStripMenuItem.Name = "offsetToolStripMenuItem";
            this.offsetToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.offsetToolStripMenuItem.Text = "Offset";
            this.offsetToolStripMenuItem.Click += new System.EventHandler(this.offsetToolStripMenuItem_Click);
            // 
            // zeroToolStripMenuItem
            // 
            this.zeroToolStripMenuItem.Name = "zeroToolStripMenuItem";
            this.zeroToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.zeroToolStripMenuItem.Text = "Zero Distance";
            this.zeroToolStripMenuItem.Click += new System.EventHandler(this.zeroToolStripMenuItem_Click);
            // 
            // clearOffsetToolStripMenuItem
            // 
            this.clearOffsetToolStripMenuItem.Name = "clearOffsetToolStripMenuItem";
            this.clearOffsetToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.clearOffsetToolStripMenuItem.Text = "Clear Offset";
            this.clearOffsetToolStripMenuItem.Click += new System.EventHandler(this.clearOffsetToolStripMenuItem_Click);
            // 
            // changeDirectionToolStripMenuItem
            // 
            this.changeDirectionToolStripMenuItem.Name = "changeDirectionToolStripMenuItem";
            this.changeDirectionToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.changeDirectionToolStripMenuItem.Text = "Change Direction";
            this.changeDirectionToolStripMenuItem.Click += new System.EventHandler(this.changeDirectionToolStripMenuItem_Click);
            // 
            // lbMps
            // 
            this.lbMps.AutoSize = true;
            this.lbMps.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMps.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lbMps.Location = new System.Drawing.Point(515, 38);
            this.lbMps.Name = "lbMps";
            this.lbMps.Size = new System.Drawing.Size(36, 18);
            this.lbMps.TabIndex = 16;
            this.lbMps.Text = "0.00";
            // 
            // lblMeters
            // 
            this.lblMeters.AutoSize = true;
            this.lblMeters.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeters.ForeColor = System.Drawing.Color.DarkOliveGreen;
            this.lblMeters.Location = new System.Drawing.Point(578, 38);
            this.lblMeters.Name = "lblMeters";
            this.lblMeters.Size = new System.Drawing.Size(36, 18);
            this.lblMeters.TabIndex = 15;
            this.lblMeters.Text = "0.00";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(551, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "mps";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(619, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "m";
            // 
            // cBoxDistanceReader
            // 
            this.cBoxDistanceReader.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxDistanceReader.Enabled = false;
            this.cBoxDistanceReader.FormattingEnabled = true;
            this.cBoxDistanceReader.Items.AddRange(new object[] {
            "No Distance Reader",
            "Test Profile"});
            this.cBoxDistanceReader.Location = new System.Drawing.Point(448, 8);
            this.cBoxDistanceReader.MaxDropDownItems = 12;
            this.cBoxDistanceReader.Name = "cBoxDistanceReader";
            this.cBoxDistanceReader.Size = new System.Drawing.Size(131, 21);
            this.cBoxDistanceReader.TabIndex = 12;
            this._toolTip1.SetToolTip(this.cBoxDistanceReader, "Choose a distance reading profile (Setup on Tools menu)");
            this.cBoxDistanceReader.SelectedIndexChanged += new System.EventHandler(this.cBoxDistanceReader_SelectedIndexChanged);
            // 
            // _groupBox5
            // 
            this._groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._groupBox5.Controls.Add(this._rtObsComments);
            this._groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupBox5.Location = new System.Drawing.Point(1, 1);
            this._groupBox5.Name = "_groupBox5";
            this._groupBox5.Size = new System.Drawing.Size(441, 55);
            this._groupBox5.TabIndex = 9;
            this._groupBox5.TabStop = false;
            this._groupBox5.Text = "Remark";
            // 
            // _rtObsComments
            // 
            this._rtObsComments.AcceptsReturn = false;
            this._rtObsComments.AcceptsTab = false;
            this._rtObsComments.ChangedColour = System.Drawing.Color.Empty;
            this._rtObsComments.Location = new System.Drawing.Point(6, 13);
            this._rtObsComments.MaxLength = 400;
            this._rtObsComments.Name = "_rtObsComments";
            this._rtObsComments.OriginalText = "";
            this._rtObsComments.Size = new System.Drawing.Size(420, 36);
            this._rtObsComments.SpellCheck = true;
            this._rtObsComments.TabIndex = 6;
            this._rtObsComments.TextCase = System.Windows.Forms.CharacterCasing.Normal;
            this._rtObsComments.TextType = ExtendedTextBox.ExtTextBox.TextTypes.Normal;
            this._rtObsComments.Wrapping = false;
            this._rtObsComments.TextChanged += new System.EventHandler(this.rtObsComments_TextChanged);
            this._rtObsComments.Validating += new System.ComponentModel.CancelEventHandler(this.rtObsComments_Validating);
            // 
            // _cbObsRemove
            // 
            this._cbObsRemove.Image = ((System.Drawing.Image)(resources.GetObject("_cbObsRemove.Image")));
            this._cbObsRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbObsRemove.Location = new System.Drawing.Point(633, 36);
            this._cbObsRemove.Name = "_cbObsRemove";
            this._cbObsRemove.Size = new System.Drawing.Size(72, 23);
            this._cbObsRemove.TabIndex = 11;
            this._cbObsRemove.Text = "&Remove";
            this._cbObsRemove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._cbObsRemove.Click += new System.EventHandler(this.cbObsRemove_Click);
            // 
            // _cbObsNew
            // 
            this._cbObsNew.BackColor = System.Drawing.Color.PaleGreen;
            this._cbObsNew.Image = ((System.Drawing.Image)(resources.GetObject("_cbObsNew.Image")));
            this._cbObsNew.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbObsNew.Location = new System.Drawing.Point(585, 8);
            this._cbObsNew.Name = "_cbObsNew";
            this._cbObsNew.Size = new System.Drawing.Size(120, 23);
            this._cbObsNew.TabIndex = 10;
            this._cbObsNew.Text = "&New Observation";
            this._cbObsNew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._toolTip1.SetToolTip(this._cbObsNew, "Add a new Observation to the current section.");
            this._cbObsNew.UseVisualStyleBackColor = false;
            this._cbObsNew.Click += new System.EventHandler(this.butObsNew_Click);
            // 
            // _lvObservations
            // 
            this._lvObservations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lvObservations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._no,
            this._position,
            this._cont,
            this._code,
            this._observation,
            this._grade,
            this._image});
            this._lvObservations.ContextMenu = this._contextMenuObs;
            this._lvObservations.FullRowSelect = true;
            this._lvObservations.GridLines = true;
            this._lvObservations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvObservations.HideSelection = false;
            this._lvObservations.Location = new System.Drawing.Point(3, 3);
            this._lvObservations.MultiSelect = false;
            this._lvObservations.Name = "_lvObservations";
            this._lvObservations.Size = new System.Drawing.Size(709, 192);
            this._lvObservations.SmallImageList = this._iHeaderList;
            this._lvObservations.TabIndex = 5;
            this._lvObservations.UseCompatibleStateImageBehavior = false;
            this._lvObservations.View = System.Windows.Forms.View.Details;
            this._lvObservations.SelectedIndexChanged += new System.EventHandler(this.lvObservations_SelectedIndexChanged);
            this._lvObservations.DoubleClick += new System.EventHandler(this.lvObservations_DoubleClick);
            // 
            // _no
            // 
            this._no.Text = "No";
            this._no.Width = 0;
            // 
            // _position
            // 
            this._position.Text = "Position";
            this._position.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._position.Width = 52;
            // 
            // _cont
            // 
            this._cont.Text = "Ext";
            this._cont.Width = 28;
            // 
            // _code
            // 
            this._code.Text = "Code";
            this._code.Width = 62;
            // 
            // _observation
            // 
            this._observation.Text = "Observation";
            this._observation.Width = 473;
            // 
            // _grade
            // 
            this._grade.Text = "Severity";
            this._grade.Width = 42;
            // 
            // _image
            // 
            this._image.Text = "Img";
            this._image.Width = 29;
            // 
            // _contextMenuObs
            // 
            this._contextMenuObs.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._menuItemObsEdit,
            this._menuItemObsNew,
            this._menuItemObsDelete});
            // 
            // _menuItemObsEdit
            // 
            this._menuItemObsEdit.Index = 0;
            this._menuItemObsEdit.Text = "Edit";
            this._menuItemObsEdit.Click += new System.EventHandler(this.menuItemObsEdit_Click);
            // 
            // _menuItemObsNew
            // 
            this._menuItemObsNew.Index = 1;
            this._menuItemObsNew.Text = "New";
            this._menuItemObsNew.Click += new System.EventHandler(this.menuItemObsNew_Click);
            // 
            // _menuItemObsDelete
            // 
            this._menuItemObsDelete.Index = 2;
            this._menuItemObsDelete.Text = "Delete";
            this._menuItemObsDelete.Click += new System.EventHandler(this.menuItemObsDelete_Click);
            // 
            // _tabPipeline
            // 
            this._tabPipeline.Controls.Add(this._label10);
            this._tabPipeline.Controls.Add(this._lbCodes);
            this._tabPipeline.Controls.Add(this._pipeLineControl1);
            this._tabPipeline.Location = new System.Drawing.Point(4, 22);
            this._tabPipeline.Name = "_tabPipeline";
            this._tabPipeline.Size = new System.Drawing.Size(718, 264);
            this._tabPipeline.TabIndex = 2;
            this._tabPipeline.Text = "Pipeline Diagram";
            this._tabPipeline.UseVisualStyleBackColor = true;
            // 
            // _label10
            // 
            this._label10.AutoSize = true;
            this._label10.Location = new System.Drawing.Point(597, 3);
            this._label10.Name = "_label10";
            this._label10.Size = new System.Drawing.Size(72, 13);
            this._label10.TabIndex = 2;
            this._label10.Text = "Defect Codes";
            // 
            // _lbCodes
            // 
            this._lbCodes.AllowDrop = true;
            this._lbCodes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._lbCodes.FormattingEnabled = true;
            this._lbCodes.Location = new System.Drawing.Point(612, 21);
            this._lbCodes.Name = "_lbCodes";
            this._lbCodes.Size = new System.Drawing.Size(98, 212);
            this._lbCodes.TabIndex = 1;
            this._lbCodes.DragOver += new System.Windows.Forms.DragEventHandler(this.lbCodes_DragOver);
            this._lbCodes.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCodes_MouseDown);
            this._lbCodes.MouseHover += new System.EventHandler(this.lbCodes_MouseHover);
            // 
            // _pipeLineControl1
            // 
            this._pipeLineControl1.AllowDrop = true;
            this._pipeLineControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._pipeLineControl1.AutoScroll = true;
            this._pipeLineControl1.Location = new System.Drawing.Point(8, 3);
            this._pipeLineControl1.Name = "_pipeLineControl1";
            this._pipeLineControl1.Size = new System.Drawing.Size(598, 300);
            this._pipeLineControl1.TabIndex = 0;
            this._pipeLineControl1.ObservationSelected += new PipeLineControl.SelectionEvent(this.pipeLineControl1_ObservationSelected);
            this._pipeLineControl1.ObservationOpen += new PipeLineControl.SelectionEvent(this.pipeLineControl1_ObservationOpen);
            this._pipeLineControl1.DragDrop += new System.Windows.Forms.DragEventHandler(this.pipeLineControl1_DragDrop);
            this._pipeLineControl1.DragEnter += new System.Windows.Forms.DragEventHandler(this.pipeLineControl1_DragEnter);
            this._pipeLineControl1.DragOver += new System.Windows.Forms.DragEventHandler(this.pipeLineControl1_DragOver);
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this._label6);
            this._groupBox1.Controls.Add(this._label5);
            this._groupBox1.Controls.Add(this._label4);
            this._groupBox1.Controls.Add(this._label3);
            this._groupBox1.Controls.Add(this._label2);
            this._groupBox1.Controls.Add(this._label1);
            this._groupBox1.Controls.Add(this._lbGrade2);
            this._groupBox1.Controls.Add(this._lbGrade1);
            this._groupBox1.Controls.Add(this._lbGradeTotal);
            this._groupBox1.Controls.Add(this._lbGrade5);
            this._groupBox1.Controls.Add(this._lbGrade4);
            this._groupBox1.Controls.Add(this._lbGrade3);
            this._groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._groupBox1.Location = new System.Drawing.Point(301, 4);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(177, 40);
            this._groupBox1.TabIndex = 6;
            this._groupBox1.TabStop = false;
            this._groupBox1.Text = "Totals (Project)";
            // 
            // _label6
            // 
            this._label6.Location = new System.Drawing.Point(128, 10);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(32, 11);
            this._label6.TabIndex = 5;
            this._label6.Text = "Total";
            // 
            // _label5
            // 
            this._label5.ForeColor = System.Drawing.Color.Maroon;
            this._label5.Location = new System.Drawing.Point(103, 10);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(16, 11);
            this._label5.TabIndex = 4;
            this._label5.Text = "5";
            // 
            // _label4
            // 
            this._label4.ForeColor = System.Drawing.Color.DarkOrange;
            this._label4.Location = new System.Drawing.Point(79, 10);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(16, 11);
            this._label4.TabIndex = 3;
            this._label4.Text = "4";
            // 
            // _label3
            // 
            this._label3.ForeColor = System.Drawing.Color.Orange;
            this._label3.Location = new System.Drawing.Point(55, 10);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(16, 11);
            this._label3.TabIndex = 2;
            this._label3.Text = "3";
            // 
            // _label2
            // 
            this._label2.ForeColor = System.Drawing.Color.Yellow;
            this._label2.Location = new System.Drawing.Point(31, 10);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(16, 11);
            this._label2.TabIndex = 1;
            this._label2.Text = "2";
            // 
            // _label1
            // 
            this._label1.ForeColor = System.Drawing.Color.Green;
            this._label1.Location = new System.Drawing.Point(8, 10);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(16, 11);
            this._label1.TabIndex = 0;
            this._label1.Text = "1";
            // 
            // _lbGrade2
            // 
            this._lbGrade2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lbGrade2.Location = new System.Drawing.Point(31, 20);
            this._lbGrade2.Name = "_lbGrade2";
            this._lbGrade2.Size = new System.Drawing.Size(16, 12);
            this._lbGrade2.TabIndex = 10;
            // 
            // _lbGrade1
            // 
            this._lbGrade1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lbGrade1.Location = new System.Drawing.Point(8, 20);
            this._lbGrade1.Name = "_lbGrade1";
            this._lbGrade1.Size = new System.Drawing.Size(16, 12);
            this._lbGrade1.TabIndex = 9;
            // 
            // _lbGradeTotal
            // 
            this._lbGradeTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lbGradeTotal.Location = new System.Drawing.Point(128, 20);
            this._lbGradeTotal.Name = "_lbGradeTotal";
            this._lbGradeTotal.Size = new System.Drawing.Size(32, 12);
            this._lbGradeTotal.TabIndex = 14;
            // 
            // _lbGrade5
            // 
            this._lbGrade5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lbGrade5.Location = new System.Drawing.Point(103, 20);
            this._lbGrade5.Name = "_lbGrade5";
            this._lbGrade5.Size = new System.Drawing.Size(16, 12);
            this._lbGrade5.TabIndex = 13;
            // 
            // _lbGrade4
            // 
            this._lbGrade4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lbGrade4.Location = new System.Drawing.Point(79, 20);
            this._lbGrade4.Name = "_lbGrade4";
            this._lbGrade4.Size = new System.Drawing.Size(16, 12);
            this._lbGrade4.TabIndex = 12;
            // 
            // _lbGrade3
            // 
            this._lbGrade3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._lbGrade3.Location = new System.Drawing.Point(55, 20);
            this._lbGrade3.Name = "_lbGrade3";
            this._lbGrade3.Size = new System.Drawing.Size(16, 12);
            this._lbGrade3.TabIndex = 11;
            // 
            // _cbNewHeader
            // 
            this._cbNewHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbNewHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._cbNewHeader.Image = ((System.Drawing.Image)(resources.GetObject("_cbNewHeader.Image")));
            this._cbNewHeader.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbNewHeader.Location = new System.Drawing.Point(540, 264);
            this._cbNewHeader.Name = "_cbNewHeader";
            this._cbNewHeader.Size = new System.Drawing.Size(96, 23);
            this._cbNewHeader.TabIndex = 3;
            this._cbNewHeader.Text = "New &Section";
            this._cbNewHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._toolTip1.SetToolTip(this._cbNewHeader, "Add a new section to this survey");
            this._cbNewHeader.UseVisualStyleBackColor = false;
            this._cbNewHeader.Click += new System.EventHandler(this.cbNewHeader_Click);
            // 
            // _contextMenuHeader
            // 
            this._contextMenuHeader.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._menuHeaderEdit,
            this._menuHeaderNew,
            this._mnuHeaderMoveUp,
            this._mnuHeaderMoveDown,
            this._menuHeaderRemove,
            this.mnuItmCalcDRB});
            // 
            // _menuHeaderEdit
            // 
            this._menuHeaderEdit.Index = 0;
            this._menuHeaderEdit.Text = "Edit";
            this._menuHeaderEdit.Click += new System.EventHandler(this.menuHeaderEdit_Click);
            // 
            // _menuHeaderNew
            // 
            this._menuHeaderNew.Index = 1;
            this._menuHeaderNew.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._menuItem6,
            this._mnuHeaderInsertAbove,
            this._mnuHeaderInsertBelow});
            this._menuHeaderNew.Text = "New";
            this._menuHeaderNew.Click += new System.EventHandler(this.menuHeaderNew_Click);
            // 
            // _menuItem6
            // 
            this._menuItem6.Index = 0;
            this._menuItem6.Text = "Insert at End";
            this._menuItem6.Click += new System.EventHandler(this.menuHeaderNew_Click);
            // 
            // _mnuHeaderInsertAbove
            // 
            this._mnuHeaderInsertAbove.Index = 1;
            this._mnuHeaderInsertAbove.Text = "Insert Above";
            this._mnuHeaderInsertAbove.Click += new System.EventHandler(this.mnuHeaderInsertAbove_Click);
            // 
            // _mnuHeaderInsertBelow
            // 
            this._mnuHeaderInsertBelow.Index = 2;
            this._mnuHeaderInsertBelow.Text = "Insert Below";
            this._mnuHeaderInsertBelow.Click += new System.EventHandler(this.mnuHeaderInsertBelow_Click);
            // 
            // _mnuHeaderMoveUp
            // 
            this._mnuHeaderMoveUp.Index = 2;
            this._mnuHeaderMoveUp.Text = "Move Up";
            this._mnuHeaderMoveUp.Click += new System.EventHandler(this.mnuHeaderMoveUp_Click);
            // 
            // _mnuHeaderMoveDown
            // 
            this._mnuHeaderMoveDown.Index = 3;
            this._mnuHeaderMoveDown.Text = "Move Down";
            this._mnuHeaderMoveDown.Click += new System.EventHandler(this.mnuHeaderMoveDown_Click);
            // 
            // _menuHeaderRemove
            // 
            this._menuHeaderRemove.Index = 4;
            this._menuHeaderRemove.Text = "Remove";
            this._menuHeaderRemove.Click += new System.EventHandler(this.menuHeaderRemove_Click);
            // 
            // _lbToManhole
            // 
            this._lbToManhole.AutoSize = true;
            this._lbToManhole.BackColor = System.Drawing.SystemColors.Control;
            this._lbToManhole.Dock = System.Windows.Forms.DockStyle.Left;
            this._lbToManhole.Location = new System.Drawing.Point(0, 0);
            this._lbToManhole.Name = "_lbToManhole";
            this._lbToManhole.Size = new System.Drawing.Size(0, 13);
            this._lbToManhole.TabIndex = 14;
            // 
            // _lbDiameter
            // 
            this._lbDiameter.AutoSize = true;
            this._lbDiameter.BackColor = System.Drawing.SystemColors.Control;
            this._lbDiameter.Dock = System.Windows.Forms.DockStyle.Left;
            this._lbDiameter.Location = new System.Drawing.Point(0, 0);
            this._lbDiameter.Name = "_lbDiameter";
            this._lbDiameter.Size = new System.Drawing.Size(0, 13);
            this._lbDiameter.TabIndex = 15;
            // 
            // _lbMaterial
            // 
            this._lbMaterial.AutoSize = true;
            this._lbMaterial.BackColor = System.Drawing.SystemColors.Control;
            this._lbMaterial.Dock = System.Windows.Forms.DockStyle.Left;
            this._lbMaterial.Location = new System.Drawing.Point(0, 0);
            this._lbMaterial.Name = "_lbMaterial";
            this._lbMaterial.Size = new System.Drawing.Size(0, 13);
            this._lbMaterial.TabIndex = 16;
            // 
            // _lbDate
            // 
            this._lbDate.AutoSize = true;
            this._lbDate.Dock = System.Windows.Forms.DockStyle.Left;
            this._lbDate.Location = new System.Drawing.Point(0, 0);
            this._lbDate.Name = "_lbDate";
            this._lbDate.Size = new System.Drawing.Size(0, 13);
            this._lbDate.TabIndex = 20;
            // 
            // _lbContractor
            // 
            this._lbContractor.AutoSize = true;
            this._lbContractor.Dock = System.Windows.Forms.DockStyle.Left;
            this._lbContractor.Location = new System.Drawing.Point(0, 0);
            this._lbContractor.Name = "_lbContractor";
            this._lbContractor.Size = new System.Drawing.Size(0, 13);
            this._lbContractor.TabIndex = 19;
            // 
            // _lbCustomer
            // 
            this._lbCustomer.AutoSize = true;
            this._lbCustomer.Dock = System.Windows.Forms.DockStyle.Left;
            this._lbCustomer.Location = new System.Drawing.Point(0, 0);
            this._lbCustomer.Name = "_lbCustomer";
            this._lbCustomer.Size = new System.Drawing.Size(0, 13);
            this._lbCustomer.TabIndex = 18;
            // 
            // _lbSite
            // 
            this._lbSite.AutoSize = true;
            this._lbSite.Dock = System.Windows.Forms.DockStyle.Left;
            this._lbSite.Location = new System.Drawing.Point(0, 0);
            this._lbSite.Name = "_lbSite";
            this._lbSite.Size = new System.Drawing.Size(0, 13);
            this._lbSite.TabIndex = 17;
            // 
            // _panel1
            // 
            this._panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._panel1.Controls.Add(this._lbToManhole);
            this._panel1.Controls.Add(this._lbDiameter);
            this._panel1.Controls.Add(this._lbMaterial);
            this._panel1.Controls.Add(this._lbContractor);
            this._panel1.Controls.Add(this._lbCustomer);
            this._panel1.Controls.Add(this._lbSite);
            this._panel1.Controls.Add(this._lbDate);
            this._panel1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this._panel1.Location = new System.Drawing.Point(8, 663);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(664, 18);
            this._panel1.TabIndex = 21;
            // 
            // _label8
            // 
            this._label8.AutoSize = true;
            this._label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label8.Location = new System.Drawing.Point(491, 27);
            this._label8.Name = "_label8";
            this._label8.Size = new System.Drawing.Size(45, 13);
            this._label8.TabIndex = 23;
            this._label8.Text = "Severity";
            // 
            // _ilObs
            // 
            this._ilObs.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this._ilObs.ImageSize = new System.Drawing.Size(16, 16);
            this._ilObs.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _groupBox3
            // 
            this._groupBox3.Controls.Add(this._rtHeaderComment);
            this._groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._groupBox3.Location = new System.Drawing.Point(5, 254);
            this._groupBox3.Name = "_groupBox3";
            this._groupBox3.Size = new System.Drawing.Size(522, 64);
            this._groupBox3.TabIndex = 2;
            this._groupBox3.TabStop = false;
            this._groupBox3.Text = "General Remark";
            // 
            // _rtHeaderComment
            // 
            this._rtHeaderComment.AcceptsReturn = false;
            this._rtHeaderComment.AcceptsTab = false;
            this._rtHeaderComment.ChangedColour = System.Drawing.Color.Empty;
            this._rtHeaderComment.Location = new System.Drawing.Point(8, 15);
            this._rtHeaderComment.MaxLength = 50;
            this._rtHeaderComment.Name = "_rtHeaderComment";
            this._rtHeaderComment.OriginalText = "";
            this._rtHeaderComment.Size = new System.Drawing.Size(508, 40);
            this._rtHeaderComment.SpellCheck = true;
            this._rtHeaderComment.TabIndex = 1;
            this._rtHeaderComment.TextCase = System.Windows.Forms.CharacterCasing.Normal;
            this._rtHeaderComment.TextType = ExtendedTextBox.ExtTextBox.TextTypes.Normal;
            this._rtHeaderComment.Wrapping = false;
            this._rtHeaderComment.TextChanged += new System.EventHandler(this.rtHeaderComment_TextChanged);
            this._rtHeaderComment.Validating += new System.ComponentModel.CancelEventHandler(this.rtHeaderComment_Validating);
            // 
            // _pnlHeaders
            // 
            this._pnlHeaders.Controls.Add(this._cbRemoveHeader);
            this._pnlHeaders.Controls.Add(this._cbNewHeader);
            this._pnlHeaders.Controls.Add(this._groupBox3);
            this._pnlHeaders.Enabled = false;
            this._pnlHeaders.Location = new System.Drawing.Point(8, 53);
            this._pnlHeaders.MaximumSize = new System.Drawing.Size(980, 320);
            this._pnlHeaders.Name = "_pnlHeaders";
            this._pnlHeaders.Size = new System.Drawing.Size(646, 320);
            this._pnlHeaders.TabIndex = 1;
            // 
            // _cbRemoveHeader
            // 
            this._cbRemoveHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._cbRemoveHeader.Image = ((System.Drawing.Image)(resources.GetObject("_cbRemoveHeader.Image")));
            this._cbRemoveHeader.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._cbRemoveHeader.Location = new System.Drawing.Point(564, 292);
            this._cbRemoveHeader.Name = "_cbRemoveHeader";
            this._cbRemoveHeader.Size = new System.Drawing.Size(72, 23);
            this._cbRemoveHeader.TabIndex = 4;
            this._cbRemoveHeader.Text = "&Remove";
            this._cbRemoveHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._cbRemoveHeader.Click += new System.EventHandler(this.cbRemoveHeader_Click);
            // 
            // _label9
            // 
            this._label9.AutoSize = true;
            this._label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._label9.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this._label9.Location = new System.Drawing.Point(766, 166);
            this._label9.Name = "_label9";
            this._label9.Size = new System.Drawing.Size(176, 13);
            this._label9.TabIndex = 25;
            this._label9.Text = "Close Video Window To Dock";
            // 
            // _pictureBox2
            // 
            this._pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._pictureBox2.Image = global::Lorvolia.Properties.Resources.lorvolia300;
            this._pictureBox2.Location = new System.Drawing.Point(765, 640);
            this._pictureBox2.Name = "_pictureBox2";
            this._pictureBox2.Size = new System.Drawing.Size(225, 40);
            this._pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pictureBox2.TabIndex = 22;
            this._pictureBox2.TabStop = false;
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // backgroundWorker3
            // 
            this.backgroundWorker3.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker3_DoWork);
            this.backgroundWorker3.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker3_RunWorkerCompleted);
            // 
            // _uCtrlVideo1
            // 
            this._uCtrlVideo1.Active = false;
            this._uCtrlVideo1.ActiveTab = 0;
            this._uCtrlVideo1.DetachEnabled = true;
            this._uCtrlVideo1.Enabled = false;
            this._uCtrlVideo1.IsRausch = false;
            this._uCtrlVideo1.Location = new System.Drawing.Point(652, 4);
            this._uCtrlVideo1.MaximumSize = new System.Drawing.Size(700, 760);
            this._uCtrlVideo1.MinimumSize = new System.Drawing.Size(350, 380);
            this._uCtrlVideo1.Name = "_uCtrlVideo1";
            this._uCtrlVideo1.Size = new System.Drawing.Size(360, 380);
            this._uCtrlVideo1.TabIndex = 6;
            this._uCtrlVideo1.VideoSavePath = "C:\\Program Files (x86)\\Microsoft Visual Studio\\2017\\Enterprise\\Common7\\IDE";
            this._uCtrlVideo1.CapCapable += new velteDor.CaptureCapable(this.uCtrlVideo1_CapCapable);
            this._uCtrlVideo1.VidDelete += new velteDor.VideoDeleting(this.uCtrlVideo1_VidDelete);
            this._uCtrlVideo1.VidChange += new velteDor.VideoChanging(this.uCtrlVideo1_VidChange);
            this._uCtrlVideo1.VidAttach += new velteDor.uCtrl.UCtrlVideo.VideoAttaching(this.uCtrlVideo1_VidAttach);
            this._uCtrlVideo1.CaptureComplete += new velteDor.FrameCaptureComplete(this.uCtrlVideo1_CaptureComplete);
            this._uCtrlVideo1.DetachVideo += new velteDor.Detach(this.uCtrlVideo1_DetachVideo);
            this._uCtrlVideo1.VideoPathChanged += new velteDor.SomeFunctionDelegate(this.uCtrlVideo1_VideoPathChanged);
            this._uCtrlVideo1.LogUpdate += new velteDor.SomeFunctionDelegate(this._uCtrlVideo1_LogUpdate);
            this._uCtrlVideo1.RecordStart += new velteDor.RecordingStart(this._uCtrlVideo1_RecordStart);
            this._uCtrlVideo1.RecordPause += new velteDor.RecordingPause(this._uCtrlVideo1_RecordPause);
            this._uCtrlVideo1.RecordStop += new velteDor.RecordingStop(this._uCtrlVideo1_RecordStop);
            this._uCtrlVideo1.RecordContinue += new velteDor.RecordContinue(this._uCtrlVideo1_RecordContinue);
            // 
            // mnuItmCalcDRB
            // 
            this.mnuItmCalcDRB.Index = 5;
            this.mnuItmCalcDRB.Text = "Calculate Drb Grade";
            this.mnuItmCalcDRB.Click += new System.EventHandler(mnuItmCalcDRB_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1014, 685);
            this.Controls.Add(this._pnlHeaders);
            this.Controls.Add(this._uCtrlVideo1);
            this.Controls.Add(this._pictureBox2);
            this.Controls.Add(this._pnlObservations);
            this.Controls.Add(this._label9);
            this.Controls.Add(this._label8);
            this.Controls.Add(this._groupBox1);
            this.Controls.Add(this._panel1);
            this.Controls.Add(this._toolBar1);
            this.Controls.Add(this._mainMenu1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this._mainMenu1;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1024, 728);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lorvolia";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.Closed += new System.EventHandler(this.frmMain_Closed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmMain_HelpRequested);
            this._mainMenu1.ResumeLayout(false);
            this._mainMenu1.PerformLayout();
            this._toolBar1.ResumeLayout(false);
            this._toolBar1.PerformLayout();
            this._pnlObservations.ResumeLayout(false);
            this._grpImage.ResumeLayout(false);
            this._grpImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbObservation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbObservation2)).EndInit();
            this._tabsObs.ResumeLayout(false);
            this._tabObs.ResumeLayout(false);
            this._pnlObsControls.ResumeLayout(false);
            this._pnlObsControls.PerformLayout();
            this.contextMenuDistance.ResumeLayout(false);
            this._groupBox5.ResumeLayout(false);
            this._tabPipeline.ResumeLayout(false);
            this._tabPipeline.PerformLayout();
            this._groupBox1.ResumeLayout(false);
            this._panel1.ResumeLayout(false);
            this._panel1.PerformLayout();
            this._groupBox3.ResumeLayout(false);
            this._pnlHeaders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
