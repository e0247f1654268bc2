namespace Lorvolia
{
    // The fields of the main window: each control InitializeComponent (FrmMain.InitializeComponent.cs) creates, typed as
    // created there, the header list that Setup1024Header builds, and the two OCR buttons _grpImage holds.
    public partial class FrmMain
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip _mainMenu1;
        private System.Windows.Forms.ToolStripMenuItem
            _menuItem1, _mnuOpenProject, _menuItem9, _mnuCloseProject, _mnuNewProject,
            newProjectFromXMLToolStripMenuItem, _mnuExit, _demoProjectsToolStripMenuItem,
            _metricDemoProjectToolStripMenuItem, albemarleTerraceToolStripMenuItem, _menuItem2, _mnuProject,
            _menuSitePlan, pushToAirToolStripMenuItem, drainDrawToolStripMenuItem,
            openForThisProjectToolStripMenuItem, sendProjectDetailsToolStripMenuItem,
            captureImageToolStripMenuItem, newDrawingToolStripMenuItem, importToolStripMenuItem,
            xmlAssetInfoToolStripMenuItem, importXMLProjectToolStripMenuItem, _menuItem3, _mnuReportFull,
            _mnuReportHtml, reportContentToolStripMenuItem, globalToolStripMenuItem, detailPageToolStripMenuItem,
            projectReportToolStripMenuItem, _customPageToolStripMenuItem, _menuItem4, _mnuContractor, _mnuGrades,
            _menuItem8, _menuItem5, _mnuHelp, _systemHelpMenuItem, _mnuAbout, _mnuSystemInfo,
            newsToolStripMenuItem, toolsToolStripMenuItem, videoCaptureSetupToolStripMenuItem,
            distanceReaderToolStripMenuItem, videoOverlayToolStripMenuItem,
            reconnectDistanceReaderToolStripMenuItem, offsetToolStripMenuItem, zeroToolStripMenuItem,
            clearOffsetToolStripMenuItem, changeDirectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator _toolStripSeparator1;
        private CodeArtEng.Controls.ToolStripMruList _toolStripMruList1;
        private System.Windows.Forms.ToolStrip _toolBar1;
        private System.Windows.Forms.ImageList _ilToolbar, _iHeaderList, _ilObs;
        private System.Windows.Forms.ToolStripButton
            _toolBarButtonOpen, _toolBarButtonClose, _toolBarButtonNew, _toolBarButtonPlan, _toolBarButtonReport;
        private System.Windows.Forms.Panel _pnlObservations, _pnlObsControls, _panel1, _pnlHeaders;
        private System.Windows.Forms.GroupBox _grpImage, _groupBox5, _groupBox1, _groupBox3;
        private System.Windows.Forms.CheckBox _cBoxOcr, _cBoxEnhanceObs;
        private System.Windows.Forms.PictureBox _pbObservation, _pbObservation2, _pictureBox2;
        private System.Windows.Forms.Button
            _cbOpenImage, _cbImageCapture, _cbImageExport, _cbImageDelete, _cbObsRemove, _cbObsNew, _cbNewHeader,
            _cbRemoveHeader, _cbOcr, _cbProcessOcr;
        private System.Windows.Forms.TextBox _tbFrame;
        private System.Windows.Forms.Label
            _label7, lbMps, lblMeters, label2, label1, _label10, _label6, _label5, _label4, _label3, _label2,
            _label1, _lbGrade2, _lbGrade1, _lbGradeTotal, _lbGrade5, _lbGrade4, _lbGrade3, _lbToManhole,
            _lbDiameter, _lbMaterial, _lbDate, _lbContractor, _lbCustomer, _lbSite, _label8, _label9;
        private System.Windows.Forms.TabControl _tabsObs;
        private System.Windows.Forms.TabPage _tabObs, _tabPipeline;
        private wyDay.Controls.SplitButton butResetDistance;
        private System.Windows.Forms.ContextMenuStrip contextMenuDistance;
        private System.Windows.Forms.ComboBox cBoxDistanceReader;
        private ExtendedTextBox.ExtTextBox _rtObsComments, _rtHeaderComment;
        private System.Windows.Forms.ListView _lvObservations, _lvxHeaders;
        private System.Windows.Forms.ColumnHeader _no, _position, _cont, _code, _observation, _grade, _image;
        private System.Windows.Forms.ContextMenu _contextMenuObs, _contextMenuHeader;
        private System.Windows.Forms.MenuItem
            _menuItemObsEdit, _menuItemObsNew, _menuItemObsDelete, _menuHeaderEdit, _menuHeaderNew, _menuItem6,
            _mnuHeaderInsertAbove, _mnuHeaderInsertBelow, _mnuHeaderMoveUp, _mnuHeaderMoveDown, _menuHeaderRemove,
            mnuItmCalcDRB;
        private System.Windows.Forms.ListBox _lbCodes;
        private PipeLineControl _pipeLineControl1;
        private System.Windows.Forms.ToolTip _toolTip1, _tipList, _toolTip2;
        private System.ComponentModel.BackgroundWorker backgroundWorker1, backgroundWorker2, backgroundWorker3;
        private velteDor.uCtrl.UCtrlVideo _uCtrlVideo1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
