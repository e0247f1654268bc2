/*
 * Builds an inspection report for one project in a ReportViewer, either as the full report or as a
 * standard coding sheet, and can also render it straight to a PDF and open it. Both entry points,
 * the Load handler and RunHidden, load headers, observations, observation codes and contractor
 * data through DataManager. They then work out which headers and observations fall inside the
 * chosen header range and grade band, and call one setup method that fills the report's data
 * sources and parameters. Helper methods build derived tables and draw JPEG images into a shared
 * temporary folder, which the RDLC reads by file URL, so that folder is emptied first and every
 * image must be written before rendering. Subreports pull their tables from form fields through
 * SubreportProcessingEventHandler, so those fields have to be set during setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Reporting.WinForms;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Globalization;

using System.Diagnostics;



namespace Lorvolia
{
    public partial class FrmReport : Form
    {
        /// <summary>
        /// Project whose location supplies cover, custom page and plan images, and which every
        /// DataManager load reads from.
        /// </summary>
        private readonly Utils.ProjectDetails _activeProject;
        private ArrayList _alContractors;
        private readonly string _coverBackgroundPath;
        private readonly string _coverImagePath;
        /// <summary>
        /// Main copy of the project's Headers and Observations tables; its DefaultView sorts are
        /// set before ranging and are walked by GetObservationsFormatted.
        /// </summary>
        private DataSet _dsInspectionData;
        /// <summary>
        /// Holds the Codes table, searched with Rows.Find by code string for grades, ReportAs names
        /// and junction flags.
        /// </summary>
        private DataSet _dsObservations;
        /// <summary>
        /// Project specifics, of which the Site and Client tables feed the full report.
        /// </summary>
        private DataSet _dsProjectData;
        private DataTable _dtObservationFormatted;
        private DataTable _dtPerMeterPerLine;
        private DataTable _dtPerMeterPerLineHeaders;
        private DataTable _dtPipeLineImages;
        private DataTable _dtCustomImages;
        private DataTable _dtRangedHeaders;
        private DataTable _dtRangedObservations;
        /// <summary>
        /// Excluded headers keyed by integer HeaderIndex; a header is in range exactly when its
        /// index is absent from this table.
        /// </summary>
        private Hashtable _htExcludeHeaders;
        /// <summary>
        /// Excluded observations keyed by the string HeaderIndex_ObservationIndex, for example
        /// 3_12; only observations of in-range headers whose code grade lies outside the grade band
        /// are added.
        /// </summary>
        private Hashtable _htExcludeObservations;
        /// <summary>
        /// Forced off in the constructor when images are not included, so it only has an effect
        /// together with _includedImages.
        /// </summary>
        private readonly bool _imagesAtBack;
        private readonly bool _includedImages;
        private readonly bool _includePlanImage;
        /// <summary>
        /// When set, GetPipeLineImages returns an empty table and no pipeline diagrams are drawn.
        /// </summary>
        private readonly bool _lowMemory;
        /// <summary>
        /// Inclusive grade band: RangeProjectObservations excludes an observation whose code grade
        /// is below _minGrade or above _maxGrade.
        /// </summary>
        private readonly int _minGrade;
        private readonly string _overviewPath;
        /// <summary>
        /// Set once an error message has been shown, so reportViewer1_ReportError does not show a
        /// second one.
        /// </summary>
        private bool _reportErrorReported;
        private readonly bool _showDetailPage;
        private readonly bool _showHeaderOverview;
        private readonly bool _showObservations;
        private readonly bool _showPerMPerLine;
        private readonly bool _showPipeImages;
        private readonly bool _standardEncoding;
        /// <summary>
        /// Zero-based positions in the header list ordered by HeaderOrder then HeaderIndex; the
        /// kept range runs from _startHeader through _endHeader inclusive.
        /// </summary>
        private readonly int _startHeader;
        private readonly bool _includeCertificate;
        private readonly bool _includeGuide;
        /// <summary>
        /// Not readonly because GetProjectImages switches it off when no custom report images
        /// exist, before SetupFullReport adds the ShowCustom parameter.
        /// </summary>
        private bool _includeCustomPages;
        private string _dialect = "";
        /// <summary>
        /// Default kept only until the constructor overwrites it with the caller's value.
        /// </summary>
        private readonly int _endHeader = 9999;
        private readonly string _headSort = "";
        private readonly int _maxGrade = 6;
        private readonly string _obsSort = "";
        /// <summary>
        /// Scratch folder for every generated JPEG and for the default PDF output;
        /// ClearOutputFolder empties it on each run.
        /// </summary>
        private readonly string _tempDestination = "";

        // Constructor.  Let's track the scratch folder
        public FrmReport(Utils.ProjectDetails prj, string strDialect, int minGrade, int maxGrade, int startHeader, int endHeader, bool includeImages, bool imagesAtBack, bool includePlan, string obsSort, string headSort, bool showObservations, bool showPipeImages, bool showPerMPerLine, bool standardEncoding, bool headerOverview = false, bool detailPage = false, bool lowMemory = false, bool includeCertifcate = false, bool includeGuide = false, bool includeCustomPages = false)
        {
            // Stores options and resolves image paths only; no project data is loaded until the
            // form loads or RunHidden runs. Localise.Dialect is a shared setting set before
            // InitializeComponent and read again by GetContractorAddress and the Dialect report
            // parameter.
            _activeProject = prj;
            Localise.Dialect = _dialect = strDialect;
            InitializeComponent();
            // The folder path ends with a slash, and the same string is later sent as the
            // ImagePath report parameter URL.
            _tempDestination = Path.GetTempPath() + @"/lorvolia_images/";
            _minGrade = minGrade;
            _maxGrade = maxGrade;
            _startHeader = startHeader;
            _endHeader = endHeader;
            _htExcludeHeaders = new Hashtable();
            _htExcludeObservations = new Hashtable();
            _dtObservationImages = new DataTable();
            _dtRangedObservations = new DataTable();
            _includedImages = includeImages;
            _includePlanImage = includePlan;
            _imagesAtBack = imagesAtBack;
            // Spaces are stripped from both sort strings, so a value such as HeaderOrder,
            // HeaderIndex arrives as HeaderOrder,HeaderIndex.
            _obsSort = obsSort.Replace(" ", "");
            _headSort = headSort.Replace(" ", "");
            _showObservations = showObservations;
            _showPipeImages = showPipeImages;
            _showPerMPerLine = showPerMPerLine;
            reportViewer1.LocalReport.EnableExternalImages = true;
            _standardEncoding = standardEncoding;
            _showHeaderOverview = headerOverview;
            _showDetailPage = detailPage;
            _lowMemory = lowMemory;
            _includeCertificate = includeCertifcate;
            _includeGuide = includeGuide;
            _includeCustomPages = includeCustomPages;
            // Subreports get their data only through this handler, so it is attached before any
            // setup runs and detached again in frmReport_FormClosing.
            reportViewer1.LocalReport.SubreportProcessing += SubreportProcessingEventHandler;
            reportViewer1.LocalReport.EnableHyperlinks = true;
            reportViewer1.AutoScaleMode = AutoScaleMode.Font;
            // Placing images at the back has no meaning without images, so that option is forced
            // off.
            if (!_includedImages)
            {
                _imagesAtBack = false;
            }

            // Created here so that ClearOutputFolder, which deletes and recreates this folder,
            // finds it on the first run.
            if (!Directory.Exists(_tempDestination))
            {
                Directory.CreateDirectory(_tempDestination);
            }

            // Program-wide image folder under the common application data location, used for the
            // detail page image and as the fallback source for cover images.
            string strCommonSettings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");

            // A missing detail image leaves an empty path, which SetupFullReport turns into
            // ShowDetail false.
            _overviewPath = Path.Combine(strCommonSettings, "detail.png");
            if (!File.Exists(_overviewPath))
            {
                _overviewPath = "";
            }
            // The project folder wins as soon as either cover file exists there, and then both
            // paths point into it with no per-file fallback. For example a project holding only
            // coverimage.png gets that image and an empty background path, even when the common
            // folder has a background.
            if (File.Exists(Path.Combine(prj.StrLocation, "coverbackimage.png")) || File.Exists(Path.Combine(prj.StrLocation, "coverimage.png")))
            {
                _coverBackgroundPath = Path.Combine(prj.StrLocation, "coverbackimage.png");
                _coverImagePath = Path.Combine(prj.StrLocation, "coverimage.png");
            }
            else
            {
                _coverBackgroundPath = Path.Combine(strCommonSettings, "coverbackimage.png");
                _coverImagePath = Path.Combine(strCommonSettings, "coverimage.png");
            }
            // Each cover path is emptied when its file is missing; File.Exists on an empty path is
            // false, so no cover padding is computed later.
            if (!File.Exists(_coverBackgroundPath))
            {
                _coverBackgroundPath = "";
            }
            if (!File.Exists(_coverImagePath))
            {
                _coverImagePath = "";
            }
        }

        // Events
        private void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e)
        {
            // Each subreport instance asks for data by its report path, and the handler hands over
            // tables already built by the setup methods. Header subreports get a fresh
            // GetCodedHeaders copy of the ranged headers each time they are processed. An unknown
            // path adds nothing, so a new subreport needs a case here whose data source names
            // match its RDLC.
            switch (e.ReportPath) {
                case "PerMPerLine":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_PMPL", _dtPerMeterPerLine));
                    break;
                case "PipeLines":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_PipeLines", _dtPipeLineImages));
                    e.DataSources.Add(new ReportDataSource("ProjectDS_FormattedObs", _dtObservationFormatted));
                    e.DataSources.Add(new ReportDataSource("ProjectDS_StandardObs", _dtStandardObservations));
                    break;
                case "CustomPages":
                    e.DataSources.Add(new ReportDataSource("CustomImages", this._dtCustomImages));
                    break;
                case "Observations":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_FormattedObs", _dtObservationFormatted));
                    break;
                case "Images":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_ObservationImages", _dtObservationImages));
                    break;
                case "StandardHeader":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_Headers", GetCodedHeaders(_dtRangedHeaders)));
                    break;
                case "StandardObservations":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_Observations", _dtStandardObservations));
                    break;
                case "DOMHeader":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_Headers", GetCodedHeaders(_dtRangedHeaders)));
                    break;
                case "SlimHeader":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_Headers", GetCodedHeaders(_dtRangedHeaders)));
                    break;
                case "Overview":
                    e.DataSources.Add(new ReportDataSource("ProjectDS_PMPL", _dtPerMeterPerLineHeaders));
                    e.DataSources.Add(new ReportDataSource("ProjectDS_Headers", GetCodedHeaders(_dtRangedHeaders)));
                    break;
                case "ReportGuide":
                    // Reuses the contractor source that SetupFullReport adds to the main report;
                    // the coding sheet setup adds no such source.
                    e.DataSources.Add(reportViewer1.LocalReport.DataSources["ProjectDS_Contractor"]);
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Hides an export format from the viewer's dropdown by writing the rendering extension's
        /// non-public m_isVisible field through reflection. It depends on that private field name,
        /// since GetField returns null when the field is absent. Names are compared exactly, as in
        /// the WORD and WORDOPENXML calls made during preparation.
        /// </summary>
        public void DisableUnwantedExportFormat(ReportViewer reportViewerId, String strFormatName)
        {
            foreach (RenderingExtension extension in reportViewerId.LocalReport.ListRenderingExtensions())
            {                
                if (extension.Name == strFormatName)
                {
                    //Set it to false to remove from the export dropdown list
                    FieldInfo info = extension.GetType().GetField("m_isVisible", BindingFlags.NonPublic | BindingFlags.Instance);
                    info.SetValue(extension, false);
                }
            }
        }
        /// <summary>
        /// Finds the viewer's inner tool strip by the control name toolStrip1, searching child
        /// controls recursively, and restyles its item named export as a wider image-and-text
        /// button using the export resource image. Indexing the result with [0] expects such a
        /// strip to exist, since Find returns an empty array otherwise.
        /// </summary>
        public void PimpTheExportButton(ReportViewer report)
        {
            ToolStrip strip = (ToolStrip)report.Controls.Find("toolStrip1", true)[0];
            foreach (ToolStripItem item in strip.Items)
            {
                if (item.Name == "export")
                {
                    ((ToolStripDropDownButton)item).DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    ((ToolStripDropDownButton)item).Width = 120;
                    ((ToolStripDropDownButton)item).Image = Properties.Resources.export;
                    ((ToolStripDropDownButton)item).ImageScaling = ToolStripItemImageScaling.None;
                }               
            }           
        }

        // Report specific stuff.

        /// <summary>
        /// This function sets up the report datasources and sets the
        /// rdlc file path.  Gets the observation formatting for the full report.
        /// </summary>
        private void SetupStandardCodingReport()
        {
            // The coding sheet path is built from the program's base directory, so
            // StandardCoding.rdlc has to sit beside the executable.
            reportViewer1.LocalReport.ReportPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandardCoding.rdlc");
            reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);
            // GetStandardCodingData also rebuilds _dtGradeTotals and writes grade bar JPEGs into
            // the temporary folder, so ClearOutputFolder must already have run. No observation
            // sort is passed, so its default of ordering by position applies.
            _dtStandardObservations = GetStandardCodingData(_headSort);            

            // Only the header source is added to the main report; observation rows arrive through
            // the StandardObservations subreport case, which reads _dtStandardObservations set
            // just above.
            DataTable dtHeaders = GetCodedHeaders(_dtRangedHeaders);
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_Headers", dtHeaders));            
            Width = 1100;
        }

        /// <summary>
        /// Fills every data source and parameter the full report and its subreports use. Order
        /// matters: observation images are exported before GetObservationsFormatted checks for
        /// their files, GetProjectImages may clear _includeCustomPages before ShowCustom is added,
        /// and GetStandardCodingData sets _dtGradeTotals before it becomes a source.
        /// _dtRangedHeaders must already be set by the caller, and any exception is rethrown to the
        /// caller.
        /// </summary>
        private void SetupFullReport()
        {
            try
            {
                reportViewer1.LocalReport.ReportPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FullReport.rdlc");
                ReportParameterCollection parameters = new ReportParameterCollection();

                // The active contractor supplies the address text, logo, certificate image and the
                // one-row contractor table.
                Utils.Contractor contractorOut = ReportUtil.GetActiveContractor(_activeProject);
                string strContractor = GetContractorAddress(contractorOut);

                // Besides the images table, this call adds plan and certificate padding parameters
                // to the collection and copies custom page images into the temporary folder.
                DataTable dtImages = GetProjectImages(contractorOut, ref parameters);
                // Writes one JPEG per framed observation, named by header and observation index,
                // which GetObservationsFormatted then detects by file name.
                ExportObservationImages();



                // Built twice: split at material and size changes for the PerMPerLine subreport,
                // and with one row per header for the Overview subreport and the main
                // ProjectDS_PMPL source. Each call also redraws the DRB light images.
                _dtPerMeterPerLine = GetPerMPerLineReport(_headSort, false);
                _dtPerMeterPerLineHeaders = GetPerMPerLineReport(_headSort, true);
                _dtPipeLineImages = GetPipeLineImages(_headSort);
                _dtObservationFormatted = GetObservationsFormatted(_obsSort);
                // Passing _obsSort here replaces the position ordering used by the coding sheet;
                // the call also refreshes _dtGradeTotals and the grade bar images.
                _dtStandardObservations = GetStandardCodingData(_headSort, _obsSort);

                parameters.Add(new ReportParameter("ProjectName", _activeProject.StrName));
                parameters.Add(new ReportParameter("ContractorAddress", strContractor));
                // IsMetric is always sent as True.
                parameters.Add(new ReportParameter("IsMetric", true.ToString()));
                parameters.Add(new ReportParameter("Dialect", Localise.Dialect));
                // Booleans are passed as their ToString text, True or False, so the RDLC compares
                // them as strings.
                parameters.Add(new ReportParameter("ShowObs", this._showObservations.ToString()));
                parameters.Add(new ReportParameter("ShowImages", this._includedImages.ToString()));
                parameters.Add(new ReportParameter("ShowPipes", this._showPipeImages.ToString()));
                parameters.Add(new ReportParameter("ShowPerMPerLine", this._showPerMPerLine.ToString()));
                parameters.Add(new ReportParameter("ShowHeadersSummary", this._showHeaderOverview.ToString()));
                parameters.Add(new ReportParameter("ImagesAtBack", this._imagesAtBack.ToString()));
                parameters.Add(new ReportParameter("ShowGuide", _includeGuide.ToString()));
                parameters.Add(new ReportParameter("ShowCustom", _includeCustomPages.ToString()));

                // The detail page is offered only when its image exists; otherwise the caller's
                // choice is ignored and ShowDetail is false.
                if (!File.Exists(_overviewPath))
                {
                    parameters.Add(new ReportParameter("ShowDetail", "false"));
                }
                else
                {
                    parameters.Add(new ReportParameter("ShowDetail", this._showDetailPage.ToString()));
                }

                // set the watermark
                if(FrmMain.TrialCheck()){
                    parameters.Add(new ReportParameter("ShowTrialWaterMark", false.ToString()));
                }
                else{
                    parameters.Add(new ReportParameter("ShowTrialWaterMark", false.ToString()));
                }

                parameters.Add(new ReportParameter("OverviewPath", "file:///" + _overviewPath));
                parameters.Add(new ReportParameter("CoverImagePath", "file:///" + _coverImagePath));
                parameters.Add(new ReportParameter("CoverBackPath", "file:///" + _coverBackgroundPath));
                parameters.Add(new ReportParameter("ImagePath", "file:///" + _tempDestination));

                // Centres the cover image by padding. Sizes in inches are pixels divided by DPI;
                // leftt is the width when scaled to a height of 6.156 and topt the height when
                // scaled to a width of 6.11, and any shortfall is split on both sides. Example: a
                // 4in by 2in image gives leftt 12.312, so no left pad, and topt 3.055, so top is
                // (6.15 − 3.055) / 2 = 1.5475in.
                if (File.Exists(_coverImagePath))
                { 
                    Bitmap coverBmp = new Bitmap(_coverImagePath);
                    float width = coverBmp.Width / coverBmp.HorizontalResolution;
                    float height = coverBmp.Height / coverBmp.VerticalResolution;
                    double left = 0.0f;
                    double top = 0.0f;
                    float leftt = width / (height / 6.156f);
                    float topt = height / (width / 6.11f);

                    if (leftt < 6.11499)
                        left = (6.1 - leftt) / 2.0;
                    if (topt < 6.15)
                        top = (6.15 - topt) / 2.0;
                    // The bitmap is disposed as soon as its size is read, releasing the file that
                    // GDI+ keeps open for a bitmap loaded from disk.
                    coverBmp.Dispose();


                    // Padding is formatted with the current culture's ToString and suffixed with
                    // the in unit.
                    parameters.Add(new ReportParameter("CoverImagePadLeft", left.ToString() + "in"));
                    parameters.Add(new ReportParameter("CoverImagePadTop", top.ToString() + "in"));
                }
                else
                {
                    parameters.Add(new ReportParameter("CoverImagePadLeft", "0in"));
                    parameters.Add(new ReportParameter("CoverImagePadTop", "0in"));
                }
           
                // Colours for grades 1 to 5 come from GetGradeColour's cache and are sent as HTML
                // colour strings.
                parameters.Add(new ReportParameter("Grade1Colour",System.Drawing.ColorTranslator.ToHtml(GetGradeColour(1))));
                parameters.Add(new ReportParameter("Grade2Colour",System.Drawing.ColorTranslator.ToHtml(GetGradeColour(2))));
                parameters.Add(new ReportParameter("Grade3Colour",System.Drawing.ColorTranslator.ToHtml(GetGradeColour(3))));
                parameters.Add(new ReportParameter("Grade4Colour",System.Drawing.ColorTranslator.ToHtml(GetGradeColour(4))));
                parameters.Add(new ReportParameter("Grade5Colour",System.Drawing.ColorTranslator.ToHtml(GetGradeColour(5))));
                // Main report data sources; each name must match a dataset name in
                // FullReport.rdlc.
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_GradeTotals", _dtGradeTotals));
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_Site", _dsProjectData.Tables["Site"]));
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_Client", _dsProjectData.Tables["Client"]));
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_Contractor", GetContractorDataTable(contractorOut)));
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_Head", _dtRangedHeaders));
                // GetRangedObservationsCopy returns its cached table here, the one built while the
                // ranged headers were computed.
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_Obs", GetRangedObservationsCopy(_htExcludeObservations)));
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_Images", dtImages));
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_PMPL", _dtPerMeterPerLineHeaders));
                reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("ProjectDS_ObservationImages", _dtObservationImages));

                reportViewer1.LocalReport.SetParameters(parameters);
                // Form width follows the report layout: 825 for the full report and 1100 for the
                // coding sheet.
                Width = 825;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        // just set them running...
        public void RunHidden(string userSavePath = null)
        {
            // Runs the same preparation as frmReport_Load without showing the viewer, then renders
            // the report to PDF and opens it. The three data sets and the contractor list are
            // created fresh on each call and filled by DataManager below.
            _dsObservations = new DataSet();
            _dsInspectionData = new DataSet();
            _dsProjectData = new DataSet();
            _alContractors = new ArrayList();

            // The busy window gets one Application.DoEvents pass so it paints before the long
            // synchronous work below blocks the UI thread.
            FrmBusy busy = new FrmBusy("Preparing Report Data", "Did you know that you can generate just a range of your project, use the Report Range controls.", true, true);
            busy.Show();
            Application.DoEvents();
            DisableUnwantedExportFormat(reportViewer1, "WORD");
            DisableUnwantedExportFormat(reportViewer1, "WORDOPENXML");
            PimpTheExportButton(reportViewer1);

            // The Codes table has to be loaded before RangeProjectObservations looks up each
            // observation's grade.
            DataManager.GetObservationSpecifics(ref _dsObservations);
            DataManager.GetProjectData(ref _dsInspectionData, _activeProject);
            DataManager.GetProjectSpecifics(_activeProject, ref _dsProjectData);
            DataManager.GetContractorCount(ref _alContractors);
            // Header sort comes straight from the caller; the observation sort is first translated
            // to the actual column names.
            _dsInspectionData.Tables["Headers"].DefaultView.Sort = _headSort;
            _dsInspectionData.Tables["Observations"].DefaultView.Sort = GetCorrectedObSort();
            // Header exclusions come first because RangeProjectObservations consults
            // HeaderIsInRange, and both must exist before GetRangedHeadersCopy keeps only headers
            // with at least one remaining observation.
            _htExcludeHeaders = RangeProjectHeaders();
            _htExcludeObservations = RangeProjectObservations(_htExcludeHeaders);
            _dtRangedHeaders = GetRangedHeadersCopy(_htExcludeHeaders, _htExcludeObservations);

            // Empties the temporary folder so files from an earlier report cannot be picked up by
            // the file-existence checks that follow.
            ClearOutputFolder();

            
            // Errors from setup or export are reported by message box and not rethrown; exceptions
            // from the preparation steps above, such as an unknown observation code in
            // RangeProjectObservations, reach the caller.
            try
            {
                if (!_standardEncoding) { SetupFullReport(); } else { SetupStandardCodingReport(); }

                ExportToPDF(userSavePath);
            }
            catch (Exception ex)
            {
                // Marking the error stops reportViewer1_ReportError from showing a second message
                // for the same failure.
                _reportErrorReported = true;
                if (ex is OutOfMemoryException)
                {
                    MessageBox.Show("There was an error generating your report due to insufficient memory. Please close other applications that could be using memory and try again.");
                }
                else
                {
                    MessageBox.Show("There was an error generating your report. Please try again or contact support for assistance.");
                }

            }

            busy.Close();
        }
        // Start Here
        private void frmReport_Load(object sender, EventArgs e)
        {
            // Load handler and main interactive entry point: prepares data exactly as RunHidden
            // does, then leaves the report in the viewer for the user instead of exporting it.
            _dsObservations = new DataSet();
            _dsInspectionData = new DataSet();
            _dsProjectData = new DataSet();
            _alContractors = new ArrayList();

            FrmBusy busy = new FrmBusy("Preparing Report Data", "Did you know that you can generate just a range of your project, use the Report Range controls.", true, true);
            busy.Show();
            Application.DoEvents();
            DisableUnwantedExportFormat(reportViewer1, "WORD");
            DisableUnwantedExportFormat(reportViewer1, "WORDOPENXML");
            PimpTheExportButton(reportViewer1);

            DataManager.GetObservationSpecifics(ref _dsObservations);
            DataManager.GetProjectData(ref _dsInspectionData, _activeProject);
            DataManager.GetProjectSpecifics(_activeProject, ref _dsProjectData);
            DataManager.GetContractorCount(ref _alContractors);
            _dsInspectionData.Tables["Headers"].DefaultView.Sort = _headSort;
            _dsInspectionData.Tables["Observations"].DefaultView.Sort = GetCorrectedObSort();
            _htExcludeHeaders = RangeProjectHeaders();
            _htExcludeObservations = RangeProjectObservations(_htExcludeHeaders);
            _dtRangedHeaders = GetRangedHeadersCopy(_htExcludeHeaders, _htExcludeObservations);

            ClearOutputFolder();

            // Only the full report setup is guarded here; an exception from the coding sheet setup
            // leaves the Load handler.
            if (!_standardEncoding) {
                try
                {
                    SetupFullReport();
                }
                catch (Exception) {

                    _reportErrorReported = true;
                    MessageBox.Show("There was an error generating your report.\nIf this is a large project please try closing other applications that could be using memory and consider reducing the range of the report.\nIf you have any Lorvolia temporary files or folders open please close them ");
                }
            }
            else { SetupStandardCodingReport(); }

            busy.Close();

            reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);

            WindowState = FormWindowState.Minimized;
            this.Show();
            WindowState = FormWindowState.Normal;
        }

        // Methods to get various datasources
        public void ExportToPDF(string userSavePath = null)
        {
            // Renders the current local report to PDF bytes in memory, writes them to a file and
            // opens it. Without a user path the file goes to the temporary folder as report.pdf,
            // or report.1.pdf, report.2.pdf and so on while earlier names exist. A user path is
            // used as given and overwritten through FileMode.Create. Failures, out of memory
            // included, are shown in a message box and not rethrown.
            try
            {
                Warning[] warnings;
                string[] streamids;
                string mimeType;
                string encoding;
                string filenameExtension;

                // Null device info takes the renderer's default PDF settings; the mime type,
                // encoding, extension, stream ids and warnings returned are not used.
                byte[] bytes = reportViewer1.LocalReport.Render(
                    "PDF", null, out mimeType, out encoding, out filenameExtension, out streamids, out warnings);

                string pathPdf = string.Format("{0}.pdf", Path.Combine(_tempDestination, "report"));

                if (userSavePath != null)
                {
                    pathPdf = userSavePath;
                }
                else
                {
                    int iFileCounter = 0;
                    while (File.Exists(pathPdf))
                    {
                        iFileCounter++;
                        pathPdf = string.Format("{0}.{1}.pdf", Path.Combine(_tempDestination, "report"), iFileCounter);
                    }
                }

                using (FileStream fs = new FileStream(pathPdf, FileMode.Create))
                {
                    fs.Write(bytes, 0, bytes.Length);
                }

                // The PDF is opened with the system's default handler for .pdf files. Mono can't
                // hand a document to that handler itself, so off Windows it goes to xdg-open.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    Process.Start("xdg-open", "\"" + pathPdf + "\"");
                else
                    Process.Start(pathPdf);
            }
            catch (OutOfMemoryException)
            {
                MessageBox.Show("An error occurred while exporting the report to PDF: Out of memory. Please try again with a smaller report or free up memory on your system.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception)
            {
                MessageBox.Show("An error occurred while exporting the report to PDF. Please try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps the UI sort choices to column names: position in any letter case becomes the column
        /// posistion, and observation index becomes observationindex. Any other value passes
        /// through unchanged as a DataView sort string.
        /// </summary>
        private string GetCorrectedObSort()
        {
            string corrected = _obsSort;
            if (corrected.ToLower() == "position")
            {
                corrected = "posistion";
            }
            if (corrected.ToLower() == "observation index")
            {
                corrected = "observationindex";
            }

            return corrected;
        }
        /// <summary>
        /// Returns a new table in the requested order. It sets the Sort of the source table's
        /// DefaultView as a side effect, so that view stays sorted afterwards.
        /// </summary>
        private DataTable SortDataTable(DataTable dt, string sort)
        {
            DataView dv = dt.DefaultView;
            dv.Sort = sort; 
            return dv.ToTable();
        }

        /// <summary>
        /// A header is in range unless RangeProjectHeaders excluded it, so an index never seen
        /// there counts as in range.
        /// </summary>
        private bool HeaderIsInRange(int headerIndex)
        {
            return !_htExcludeHeaders.ContainsKey(headerIndex);
        }
        /// <summary>
        /// Builds the same key RangeProjectObservations stores, so header 3 with observation 12
        /// gives 3_12. Observations of excluded headers are never in that table, so callers also
        /// check HeaderIsInRange where the header range matters.
        /// </summary>
        private bool ObservationIsInRange(int headerIndex, int observationIndex)
        {
            return !_htExcludeObservations.ContainsKey(headerIndex.ToString() + "_" + observationIndex.ToString());
        }

        /// <summary>
        /// Counts rows that pass ObservationIsInRange; the MC and SC totals it gives decide whether
        /// a section is split into segments.
        /// </summary>
        private int CountInRange(DataRow[] rows)
        {
            int n = 0;
            foreach (DataRow r in rows)
            {
                if (ObservationIsInRange(Convert.ToInt32(r["HeaderIndex"]), Convert.ToInt32(r["ObservationIndex"]))) { n++; }
            }
            return n;
        }

        /// <summary>
        /// Converts a number formatted in the current culture into invariant text for
        /// DataTable.Select filters, which expect a dot as decimal separator. In a culture using a
        /// comma, 12,50 becomes 12.5.
        /// </summary>
        private static string ToFilterNumber(string formatted)
        {
            return double.Parse(formatted, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps a header only if it is in range and at least one ranged observation belongs to it,
        /// so a section whose observations were all filtered out by grade disappears. Rows are
        /// imported into a clone, leaving the source table untouched, then sorted by _headSort.
        /// </summary>
        private DataTable GetRangedHeadersCopy(Hashtable htExcludes, Hashtable htExcludesObs)
        {
            DataTable dt = _dsInspectionData.Tables["Headers"].Clone();
            // This is the first ranged observation request in a run, so the table built here is
            // the one cached for every later caller.
            DataTable dtObs = GetRangedObservationsCopy(htExcludesObs);

            foreach (DataRow dr in _dsInspectionData.Tables["Headers"].Rows)
            {               
                if(HeaderIsInRange(Convert.ToInt32(dr["HeaderIndex"])))
                {
                    if (dtObs.Select("HeaderIndex = " + dr["HeaderIndex"]).Length > 0)
                    {
                        dt.ImportRow(dr); 
                    }
                }
            }

            return SortDataTable(dt, _headSort);
        }
        /// <summary>
        /// Cache for GetRangedObservationsCopy; once set it is returned as is, and the exclusion
        /// table passed to later calls is not consulted.
        /// </summary>
        private DataTable _rangedObservationsInternal;
        /// <summary>
        /// Copies the observations that pass ObservationIsInRange and sorts them with
        /// GetCorrectedObSort. Only the observation exclusions are checked, not the header range,
        /// so rows belonging to excluded headers remain in this table.
        /// </summary>
        private DataTable GetRangedObservationsCopy(Hashtable htExcludes)
        {
            if (this._rangedObservationsInternal != null)
            {
                return this._rangedObservationsInternal;
            }

            DataTable dt = _dsInspectionData.Tables["Observations"].Clone();
            foreach (DataRow dr in _dsInspectionData.Tables["Observations"].Rows)
            {
                if(ObservationIsInRange(Convert.ToInt32(dr["HeaderIndex"]), Convert.ToInt32(dr["ObservationIndex"])))
                {
                    dt.ImportRow(dr);
                }
            }
            _rangedObservationsInternal = SortDataTable(dt, GetCorrectedObSort());
            return _rangedObservationsInternal;
        }
        /// <summary>
        /// Returns a sorted copy of the ranged headers with coded text reduced to its code. In
        /// every string column except Purpose a value such as [AB]:some text becomes AB: IndexOf
        /// finds ]: at 3 and Substring(1, 2) takes the two characters between the brackets. Purpose
        /// goes through ObservationCode.RemoveCodeFromItem instead; nulls and text without the
        /// bracket form are left as they are.
        /// </summary>
        private DataTable GetCodedHeaders(DataTable rangedHeaders)
        {
            // Clone and ImportRow give a separate table, so _dtRangedHeaders keeps its full
            // descriptions for the sources that read it directly.
            DataTable dt = rangedHeaders.Clone();           
            foreach (DataRow dr in rangedHeaders.Rows)
            {
                dt.ImportRow(dr);
            }

            int indexOfCode = -1;
            foreach (DataRow dr in dt.Rows)
            {
                foreach (DataColumn dc in dt.Columns)
                {
                    if (dc.DataType == Type.GetType("System.String") && dr[dc.ColumnName] != DBNull.Value)
                    {
                        string currString = (string)dr[dc.ColumnName];
                        indexOfCode = currString.IndexOf("]:");
                        if (indexOfCode > -1 && currString.StartsWith("[") && dc.ColumnName != "Purpose")
                        {
                            currString = currString.Substring(1, indexOfCode - 1);
                            dr[dc.ColumnName] = currString;
                        }                       
                        else if (dc.ColumnName == "Purpose")
                        {
                            dr[dc.ColumnName] = ObservationCode.RemoveCodeFromItem((string)dr[dc.ColumnName]);
                        }
                    }
                }
            }

            return SortDataTable(dt, _headSort);
        }
        /// <summary>
        /// Wraps the contractor in a one-row typed table for the ProjectDS_Contractor source, which
        /// the ReportGuide subreport also reuses; Anchor is always 1.
        /// </summary>
        private DataTable GetContractorDataTable(Utils.Contractor cnt)
        {
            Lorvolia.ProjectDS.ContractorDataTable dt = new Lorvolia.ProjectDS.ContractorDataTable();
            Lorvolia.ProjectDS.ContractorRow dr = dt.NewContractorRow();
            dr.Zip = cnt.StrZip;
            dr.Web = cnt.Web;
            dr.Tel = cnt.StrTel;
            dr.State = cnt.StrState;
            dr.Name = cnt.StrName;
            dr.Mobile = cnt.StrMobile;
            dr.Location = cnt.StrLocation;
            dr.Fax = cnt.StrFax;
            dr.Email = cnt.StrEmail;
            dr.Contact = cnt.StrContact;
            dr.City = cnt.StrTown;
            dr.Anchor = "1";
            dr.Surveyor = cnt.Surveyor;
            dr.Certificate = cnt.Cert;
            dt.Rows.Add(dr);
            return dt;
        }
        /// <summary>
        /// Same bracket parsing as GetCodedHeaders for a single string: [AB]:text yields AB, while
        /// text that does not start with [ or lacks ]: yields null.
        /// </summary>
        private string GetCodeFromDescription(string description)
        {
            string currString = description;
            int indexOfCode = currString.IndexOf("]:");
            if (indexOfCode > -1 && currString.StartsWith("["))
            {
                currString = currString.Substring(1, indexOfCode - 1);
                return currString;
            }

            return null;
        }

        /// <summary>
        /// Grade counts for the whole ranged project, rebuilt by every GetStandardCodingData call
        /// and bound to ProjectDS_GradeTotals.
        /// </summary>
        private ProjectDS.GradeTotalsDataTable _dtGradeTotals;
        /// <summary>
        /// Draws five grade bar images for one header, or for the project totals when headerIndex
        /// keeps its default of -1, saved as gradebar_{header}_{grade}.jpg. Each bar height is the
        /// grade's whole-number share of the total in percent, and a zero count is drawn with
        /// height 1. Counts 2, 3 and 5 for grades 1 to 3 give 20, 30 and 50, grades 4 and 5 get 1;
        /// when every count is zero each guard applies, so no division by zero happens.
        /// </summary>
        void GenerateGradeBars(ProjectDS.GradeTotalsRow grades, int headerIndex = -1)
        {  
            int totalObs = grades.Grade1 + grades.Grade2 + grades.Grade3 + grades.Grade4 + grades.Grade5;
            int perc1 = (grades.Grade1 == 0) ? 1: (grades.Grade1 * 100 / totalObs);
            int perc2 = (grades.Grade2 == 0) ? 1 : (grades.Grade2 * 100 / totalObs);
            int perc3 = (grades.Grade3 == 0) ? 1 : (grades.Grade3 * 100 / totalObs);
            int perc4 = (grades.Grade4 == 0) ? 1 : (grades.Grade4 * 100 / totalObs);
            int perc5 = (grades.Grade5 == 0) ? 1 : (grades.Grade5 * 100 / totalObs);
            bool writeVal = true;

            Bitmap gbar1 = DrawBar(120, perc1, GetGradeColour(1), grades.Grade1,writeVal);
            gbar1.Save(Path.Combine(_tempDestination, "gradebar_" + headerIndex.ToString() + "_1.jpg"), ImageFormat.Jpeg);
            gbar1.Dispose();
            Bitmap gbar2 = DrawBar(120, perc2, GetGradeColour(2), grades.Grade2, writeVal);
            gbar2.Save(Path.Combine(_tempDestination, "gradebar_" + headerIndex.ToString() + "_2.jpg"), ImageFormat.Jpeg);
            gbar2.Dispose();
            Bitmap gbar3 = DrawBar(120, perc3, GetGradeColour(3), grades.Grade3, writeVal);
            gbar3.Save(Path.Combine(_tempDestination, "gradebar_" + headerIndex.ToString() + "_3.jpg"), ImageFormat.Jpeg);
            gbar3.Dispose();
            Bitmap gbar4 = DrawBar(120, perc4, GetGradeColour(4), grades.Grade4, writeVal);
            gbar4.Save(Path.Combine(_tempDestination, "gradebar_" + headerIndex.ToString() + "_4.jpg"), ImageFormat.Jpeg);            
            gbar4.Dispose();
            Bitmap gbar5 = DrawBar(120, perc5, GetGradeColour(5), grades.Grade5, writeVal);
            gbar5.Save(Path.Combine(_tempDestination, "gradebar_" + headerIndex.ToString() + "_5.jpg"), ImageFormat.Jpeg);
            gbar5.Dispose();
        }
        /// <summary>
        /// Draws the three DRB lights A, B and C in green, orange and red as
        /// drblight_{header}_{letter}.jpg. Per header exactly one score is 1 and the others 0; the
        /// final call with header -1 passes project counts, which DrawLight writes as numbers.
        /// </summary>
        void GenerateDrbLights(int aScore, int bScore, int cScore, int headerIndex = -1)
        {
            Bitmap aMap = DrawLight(60, System.Drawing.Color.Green, aScore, headerIndex, "A");
            aMap.Save(Path.Combine(_tempDestination, "drblight_" + headerIndex.ToString() + "_A.jpg"), ImageFormat.Jpeg);
            aMap.Dispose();
            Bitmap bMap = DrawLight(60, System.Drawing.Color.Orange, bScore, headerIndex, "B");
            bMap.Save(Path.Combine(_tempDestination, "drblight_" + headerIndex.ToString() + "_B.jpg"),ImageFormat.Jpeg);
            bMap.Dispose();
            Bitmap cMap = DrawLight(60, System.Drawing.Color.Red, cScore, headerIndex, "C");           
            cMap.Save(Path.Combine(_tempDestination, "drblight_" + headerIndex.ToString() + "_C.jpg"), ImageFormat.Jpeg);
            cMap.Dispose();

        }
        /// <summary>
        /// Renders one bar at four times the requested size: a white canvas maxheight tall with the
        /// coloured bar filled up from the bottom. With the defaults and height 25 the canvas is
        /// 480 by 240 and the bar spans y 140 to 240. A height below 5 after scaling becomes 20, so
        /// a zero-count grade passed as 1 shows a 20-pixel stub; the count is written centred in
        /// the bottom 80 pixels.
        /// </summary>
        Bitmap DrawBar(int width, int height, Color colour, int value, bool writeValue = false, int maxheight = 60)
        {
            int scaleMultiplier = 4;
            width *= scaleMultiplier;
            height *= scaleMultiplier;
            maxheight *= scaleMultiplier;
            if (width < 1) { width = 1; }
            if(height < 5) {height = 20;}

            Bitmap barMap = new Bitmap(width,maxheight);
            Pen wipePen = new Pen(Color.White, width);
            Graphics barGraphics = Graphics.FromImage(barMap);
            barGraphics.FillRectangle(wipePen.Brush, 0, 0, width, maxheight);
            wipePen.Dispose();

            Pen qualityPen = new Pen(colour, 1);
            barGraphics.FillRectangle(qualityPen.Brush, 0, maxheight - height, width, height);
            barGraphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

            if (writeValue)
            {
                
                using (Font font1 = new Font("Arial", 64, FontStyle.Bold, GraphicsUnit.Point))
                {
                    Rectangle rect1 = new Rectangle(0, maxheight - 80, width, 80);
                    StringFormat the = new StringFormat();
                    the.Alignment = StringAlignment.Center;
                    the.LineAlignment = StringAlignment.Center;
                    barGraphics.DrawString(value.ToString(), font1, Brushes.Black, rect1, the);
                }
            }
            barGraphics.Dispose();
            qualityPen.Dispose();
            return barMap;

        }
        /// <summary>
        /// Draws a filled circle on a white square 20 pixels larger than the scaled width; width 60
        /// gives a 240-pixel circle at offset 5 on a 260 by 260 image. A zero value uses alpha 20,
        /// a faint unlit light. Text is drawn for totals, where header is below zero and the count
        /// replaces the label, or for a lit per-header light, which shows its letter.
        /// </summary>
        Bitmap DrawLight(int width, Color colour, int value,int header, string text = "")
        {
            int scaleMultiplier = 4;
            width *= scaleMultiplier;
            Bitmap barMap = new Bitmap(width + 20,width + 20);
            int alpha = 255;
            if (value == 0) { alpha = 20; }
            Pen qualityPen = new Pen(Color.FromArgb(alpha,colour));
            Graphics barGraphics = Graphics.FromImage(barMap);
            barGraphics.FillRectangle(Brushes.White, 0, 0, width + 20, width + 20);
           

            barGraphics.DrawEllipse(qualityPen, 5, 5, width, width);
            barGraphics.FillEllipse(qualityPen.Brush, 5, 5, width, width);
            qualityPen.Dispose();
           

            barGraphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            if (header < 0 || ( value == 1 && text != "") )
            {
                if (text == "" || header == -1) { text = value.ToString(); }

                using (Font font1 = new Font("Arial", 64, FontStyle.Bold, GraphicsUnit.Point))
                {
                    Rectangle rect1 = new Rectangle(0,0, width, width);
                    StringFormat the = new StringFormat();
                    the.Alignment = StringAlignment.Center;
                    the.LineAlignment = StringAlignment.Center;
                    barGraphics.DrawString(text, font1, Brushes.Black, rect1, the);
                }
            }
            barGraphics.Dispose();
            qualityPen.Dispose();
            return barMap;

        }
        /// <summary>
        /// Coding sheet rows for the StandardObservations and PipeLines subreports; replaced by
        /// each GetStandardCodingData call.
        /// </summary>
        private DataTable _dtStandardObservations;
        /// <summary>
        /// Builds one typed coding row per ranged observation and counts grades per header and for
        /// the whole range, drawing grade bars for both. It loads its own copy of the project data,
        /// so DefaultView sorts on _dsInspectionData do not affect it, and takes headers with
        /// HeaderIndex above -1 and a StartRef in headerSort order.
        /// </summary>
        private DataTable GetStandardCodingData(string headerSort, string obSort = "Posistion")
        {
            ProjectDS.StandardObservationsDataTable dt = new ProjectDS.StandardObservationsDataTable();
            _dtGradeTotals = new ProjectDS.GradeTotalsDataTable();
            ProjectDS.GradeTotalsRow totalsRowHolder = (ProjectDS.GradeTotalsRow)_dtGradeTotals.NewRow();
            ProjectDS.GradeTotalsRow totalsRow = (ProjectDS.GradeTotalsRow)_dtGradeTotals.NewRow();
            totalsRowHolder.Grade1 = totalsRowHolder.Grade2 = totalsRowHolder.Grade3 = totalsRowHolder.Grade4 = totalsRowHolder.Grade5 = 0;
            int grpCount = 1;

            // The position choice gets ObservationIndex as a tie-breaker so observations at the
            // same distance stay in index order.
            if (obSort.ToLower() == "position")
            {
                obSort = "posistion, ObservationIndex";
            }
            if (obSort.ToLower() == "observation index")
            {
                obSort = "observationindex";
            }
            DataSet standardCodingDS = new DataSet();
            DataManager.GetProjectData(ref standardCodingDS, _activeProject);
            DataRow[] headers = standardCodingDS.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL", headerSort);
            for (int i = 0; i < headers.Length; i++)
            {
                DataRow headerRow = (DataRow)headers[i];
                if (HeaderIsInRange(Convert.ToInt32(headerRow["HeaderIndex"])) == false)
                {
                    continue; // go to next header.
                }
                // The per-header totals row is reused and zeroed for each header, while
                // totalsRowHolder keeps accumulating across all headers.
                totalsRow.ItemArray = new object[5] { 0,0,0,0,0 };
                
                int iGrpNbr = 1;
                
                DataRow[] observations = standardCodingDS.Tables["Observations"].Select("HeaderIndex = " + headerRow["HeaderIndex"], obSort);
                for (int j = 0; j < observations.Length; j++)
                {                                        
                    DataRow obsRow = observations[j];
                    if (ObservationIsInRange(Convert.ToInt32(obsRow["HeaderIndex"]), Convert.ToInt32(obsRow["ObservationIndex"])) == false)
                    {
                        continue;
                    }
                    ProjectDS.StandardObservationsRow stdCodingRow = dt.NewStandardObservationsRow();
                    // get material
                    string code = obsRow["Code"].ToString();
                    string material = "";
                    // For MC and LC rows the bracketed code of ChagesTo becomes Material, or null
                    // when ChagesTo has no code form; other codes leave Material empty.
                    if (obsRow["Code"].ToString() == "MC" || obsRow["Code"].ToString() == "LC")
                    {
                        material = GetCodeFromDescription(obsRow["ChagesTo"].ToString()); // get the material
                    }
                    stdCodingRow.ObservationIndex = (int)obsRow["ObservationIndex"];
                    stdCodingRow.HeaderIndex = (int)obsRow["HeaderIndex"];
                    stdCodingRow.Material = material;
                    // ditching formated fields and data in the
                    // dataset. Handle it in the rdlc file.
                    stdCodingRow.Joint = obsRow["Joint"] == DBNull.Value ? "" : (((bool)obsRow["Joint"])? "J" : "");
                    // Zero becomes blank in every numeric field below except a WL percentage,
                    // which is always written out.
                    if (obsRow["Percentage"] == DBNull.Value)
                    {
                        stdCodingRow.Percent = "";
                    }
                    else
                    {
                        if (obsRow["Code"].ToString() == "WL")
                        {
                            stdCodingRow.Percent = obsRow["Percentage"].ToString();
                        }
                        else
                        {
                            stdCodingRow.Percent = (int)obsRow["Percentage"] > 0 ? obsRow["Percentage"].ToString() : "";
                        }
                    }
                    // Distance is the position padded to two digits on each side of the separator,
                    // then m, so 3.5 becomes 03.50m.
                    stdCodingRow.Distance = string.Format("{0:00.00}", Convert.ToDouble(obsRow["Posistion"]));
                    stdCodingRow.Distance += "m";
                    stdCodingRow.Continuous = obsRow["CodeExtension"] == DBNull.Value ? "" : obsRow["CodeExtension"].ToString();
                    if (obsRow["ClockFromTo"] == DBNull.Value)
                    {
                        stdCodingRow.ClockTo = "";
                    }
                    else
                    {
                        stdCodingRow.ClockTo = (int)obsRow["ClockFromTo"] > 0 ? obsRow["ClockFromTo"].ToString() : "";
                    }
                    if (obsRow["ClockFromAt"] == DBNull.Value)
                    {
                        stdCodingRow.ClockAtFrom = "";
                    }
                    else
                    {
                        stdCodingRow.ClockAtFrom = (int)obsRow["ClockFromAt"] > 0 ? obsRow["ClockFromAt"].ToString() : "";
                    }
                    stdCodingRow.Code = code;
                    if (obsRow["mm1"] == DBNull.Value)
                    {
                        stdCodingRow.Dimension1 = "";
                    }
                    else
                    {
                        stdCodingRow.Dimension1 = (int)obsRow["mm1"] > 0 ? obsRow["mm1"].ToString() : "";
                    }
                    if (obsRow["mm2"] == DBNull.Value)
                    {
                        stdCodingRow.Dimension2 = "";
                    }
                    else
                    {
                        stdCodingRow.Dimension2 = (int)obsRow["mm2"] > 0 ? obsRow["mm2"].ToString() : ""; 
                    }
                    // Only observations with a captured frame get a PhotoRef, using the same
                    // header_observation stem as the exported image files.
                    int test = (obsRow["Frame"] == DBNull.Value) ? 0 : (int)obsRow["Frame"];

                    if (test != 0)
                    {                      
                        stdCodingRow.PhotoRef = string.Format("{0}_{1}", obsRow["HeaderIndex"], obsRow["ObservationIndex"]);
                    }
                    stdCodingRow.VideoRef = (obsRow["VideoRef"] == DBNull.Value) ? "" : obsRow["VideoRef"].ToString();
                    // For example 01:02:03 is shortened to 1:02:03.
                    if (stdCodingRow.VideoRef.StartsWith("0") && stdCodingRow.VideoRef.Length == 8)
                    {
                        // special case when video references are in the format mm:ss:ff
                        stdCodingRow.VideoRef = stdCodingRow.VideoRef.Substring(1);
                    }
                    stdCodingRow.Remarks = obsRow["Comments"].ToString();

                    // Grade comes from the Codes table; only positive grades are counted, into the
                    // GradeN column of both the per-header row and the project row.
                    stdCodingRow.Grade = Convert.ToInt16(_dsObservations.Tables["Codes"].Rows.Find(obsRow["Code"].ToString())["Grade"]);
                    if (stdCodingRow.Grade > 0)
                    {
                        totalsRowHolder[string.Format("Grade{0}", stdCodingRow.Grade)] = (int)totalsRowHolder[string.Format("Grade{0}", stdCodingRow.Grade)] + 1;
                        totalsRow[string.Format("Grade{0}", stdCodingRow.Grade)] = (int)totalsRow[string.Format("Grade{0}", stdCodingRow.Grade)] + 1;
                    }
                    stdCodingRow.Colour = ColorTranslator.ToHtml(GetGradeColour(stdCodingRow.Grade));
                    stdCodingRow.Description = ObservationCode.GenerateShortObservation(obsRow, _dsObservations.Tables["Codes"].Rows.Find(obsRow["Code"].ToString()));
                    // Groups rows into report pages matching the pipeline images: iGrpNbr equals
                    // the row number when tested, so rows 1 to 25 of a header form group 1 and new
                    // groups start at rows 26, 60, 94 and every 34 rows after. Order ends up as
                    // the row number plus one.
                    if (iGrpNbr == 1) { grpCount = 1; }
                    else if ((iGrpNbr - 26) % 34 == 0) { grpCount++; }
                    iGrpNbr++;
                    stdCodingRow.Grouping = grpCount.ToString();
                    stdCodingRow.Order = iGrpNbr;
                    dt.Rows.Add(stdCodingRow);
                    
                }
                // Per-header bars carry the header index in their file name; the call after the
                // loop writes the project totals as gradebar_-1_N.jpg.
                GenerateGradeBars(totalsRow, (int)headerRow["HeaderIndex"]);
                
            }
            _dtGradeTotals.Rows.Add(totalsRowHolder);
            GenerateGradeBars(totalsRowHolder);
            return dt;
        }
        /// <summary>
        /// Deletes the temporary folder with all its contents and recreates it empty.
        /// Directory.Delete throws if the folder is missing or a file inside it is in use.
        /// </summary>
        void ClearOutputFolder()
        {
            Directory.Delete(_tempDestination, true);
            Directory.CreateDirectory(_tempDestination);
        }
        /// <summary>
        /// Excludes headers by position in the list ordered by HeaderOrder then HeaderIndex,
        /// counting only headers with HeaderIndex above -1 and a StartRef. Positions before
        /// _startHeader and after _endHeader are excluded: seven headers with start 2 and end 4
        /// exclude positions 0, 1, 5 and 6. _startHeader must not exceed the number of selected
        /// headers, and a repeated HeaderIndex makes Hashtable.Add throw.
        /// </summary>
        private Hashtable RangeProjectHeaders()
        {
            Hashtable htExcludeRows = new Hashtable();
            DataRow[] headersRows = _dsInspectionData.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL", "HeaderOrder, HeaderIndex");

            for (int k = 0; k < _startHeader; k++)
            {
                htExcludeRows.Add(Convert.ToInt32(headersRows[k]["HeaderIndex"]), true);
            }
            for (int k = (_endHeader + 1); k < headersRows.Length; k++)
            {
                htExcludeRows.Add(Convert.ToInt32(headersRows[k]["HeaderIndex"]), true);
            }
            return htExcludeRows;
        }
        /// <summary>
        /// Collects observations to leave out because their code's grade lies outside the grade
        /// band. Every observation, in range or not, must have its code in the Codes table, or an
        /// exception naming the code is thrown. Observations of excluded headers are not recorded,
        /// since HeaderIsInRange already covers them.
        /// </summary>
        private Hashtable RangeProjectObservations(Hashtable htExludedHeaders)
        {
            Hashtable htExcludeRows = new Hashtable();
            int iGrade;
            foreach (DataRow drObservations in _dsInspectionData.Tables["Observations"].Rows)
            {
                bool bExcludeRow = false;
                if (_dsObservations.Tables["Codes"].Rows.Find(drObservations["Code"].ToString()) == null)
                {
                    throw new Exception($"Your report contains observation codes that do not exist in the database.  Please ensure that you add the code {drObservations["Code"]}");
                }
                if (HeaderIsInRange(Convert.ToInt32(drObservations["HeaderIndex"])) == false)
                {
                    bExcludeRow = true;
                }
                if (!bExcludeRow)
                {
                    iGrade = Convert.ToInt32(_dsObservations.Tables["Codes"].Rows.Find(drObservations["Code"].ToString())["Grade"]);
                    if (iGrade < _minGrade || iGrade > _maxGrade)
                    {
                        bExcludeRow = true;
                    }
                    if (bExcludeRow)
                    {
                        htExcludeRows.Add(drObservations["HeaderIndex"].ToString() + "_" + drObservations["ObservationIndex"].ToString(), true);
                    }
                }

            }

            return htExcludeRows;
        }
        /// <summary>
        /// Image grid rows for the Images subreport and the ProjectDS_ObservationImages source,
        /// rebuilt by GetObservationsFormatted.
        /// </summary>
        private DataTable _dtObservationImages;
        /// <summary>
        /// Produces one formatted row per in-range observation, walking headers in _headSort order
        /// and observations in the requested order. It also fills _dtObservationImages for each
        /// observation whose exported JPEG exists when images are included, so
        /// ExportObservationImages must run first. The Headers DefaultView sort is reset here.
        /// </summary>
        private DataTable GetObservationsFormatted(string obsSortOrder)
        {
            ProjectDS.ObservationsFormattedDataTable dt = new ProjectDS.ObservationsFormattedDataTable();
            ProjectDS.ObservationImagesExDataTable dtObImages = new ProjectDS.ObservationImagesExDataTable();
            this._dtObservationImages = dtObImages.Clone();
            
            int iCol = 1;
            int iImageCount = 1;
            // orderedByText keeps the user's wording for display, while obsSortOrder becomes a
            // column sort.
            string orderedByText = obsSortOrder;
            if (orderedByText.ToLower() == "position")
            {
                obsSortOrder = "posistion, ObservationIndex";
            }
            if (orderedByText.ToLower() == "observation index")
            {
                obsSortOrder = "observationindex";
            }

            _dsInspectionData.Tables["Headers"].DefaultView.Sort = _headSort;
            foreach (DataRowView headerDR in _dsInspectionData.Tables["Headers"].DefaultView)
            {
                foreach (DataRow obsRow in _dsInspectionData.Tables["Observations"].Select("HeaderIndex = '" + headerDR["HeaderIndex"] + "'", obsSortOrder))
                {

                    int headerIndex = Convert.ToInt32(obsRow["HeaderIndex"]);
                    int observationIndex = Convert.ToInt32(obsRow["ObservationIndex"]);
                    if (HeaderIsInRange(headerIndex) && ObservationIsInRange(headerIndex, observationIndex)) {

                        // Looks up the header row for its references, diameter and material;
                        // indexing with [0] expects the header to exist.
                        DataRow header = _dsInspectionData.Tables["Headers"].Select("HeaderIndex = " + obsRow["HeaderIndex"])[0];
                        string start = header["StartRef"].ToString();
                        string end = header["EndRef"].ToString();
                        string diameter = header["diameter"].ToString();
                        string material = header["material"].ToString();

                        
                        ProjectDS.ObservationsFormattedRow dr = dt.NewObservationsFormattedRow();
                        dr.OrderedByText = orderedByText;
                        dr.ImagesAtBack = this._imagesAtBack;
                        dr.Sort = obsSortOrder;

                        string formattedPosition = "";
                        formattedPosition = string.Format("{0:00.00}", Convert.ToDouble(obsRow["Posistion"])) + "m ";
                        string observationName = _dsObservations.Tables["Codes"].Rows.Find(obsRow["Code"].ToString())["ReportAs"].ToString();
                        string observationDescription = ObservationCode.GenerateObservation(obsRow, _dsObservations.Tables["Codes"].Rows.Find(obsRow["Code"]), true);
                        // Severity text is appended to the description only for grades other than
                        // 0, for example - Severity 4.
                        string grade = _dsObservations.Tables["Codes"].Rows.Find(obsRow["Code"].ToString())["Grade"].ToString();
                        if (grade != "0")
                        {
                            grade = " - Severity " + grade;
                        }
                        else 
                        { 
                            grade = ""; 
                        }
                        string comment = obsRow["Comments"].ToString().Trim();
                        string descFormatted = ObservationCode.FullCodeAndExtension(obsRow, _dsObservations.Tables["Codes"].Rows.Find(obsRow["Code"].ToString()));
                        // fileName matches the name ExportObservationImages used, without the .jpg
                        // extension.
                        string fileName = string.Format("{0}_{1}", obsRow["HeaderIndex"], obsRow["ObservationIndex"]);
                        // An image row is added only when the exported file exists and images are
                        // included; ObsIndex numbers images from 1 across the whole report.
                        if (File.Exists(Path.Combine(_tempDestination, fileName + ".jpg")) && _includedImages)
                        {
                            dr.ImagesAtBack = this._imagesAtBack;
                            dr.ImageRef = string.Format("  Image Provided - Ref: {0} ", fileName);
                            dr.ImageDescription = string.Format("Section :{0}-{1}, Material: {2}, Diameter: {3}\n{4}: {5} {6}", start, end, material, diameter, formattedPosition, observationName, grade);
                            dr.ObservationImagePath = Path.Combine(_tempDestination, fileName + ".jpg");

                            DataRow iRow = this._dtObservationImages.NewRow();
                            iRow["ObservationDescription"] = dr.ImageDescription;
                            iRow["ObservationImagePath"] = dr.ObservationImagePath;
                            iRow["ImageRef"] = fileName;
                            iRow["HeadIndex"] = obsRow["HeaderIndex"];
                            iRow["ObsIndex"] = iImageCount;
                            // Column is assigned before the counter moves, so images run three to
                            // a column and alternate: images 1 to 3 in column 1, 4 to 6 in column
                            // 2, 7 to 9 back in column 1, since iCol wraps from 3 to 1.
                            iRow["Column"] = iCol;
                            if ((iImageCount % 3) == 0)
                            {
                                iCol++;
                                if (iCol == 3)
                                {
                                    iCol = 1;
                                }
                            }
                            this._dtObservationImages.Rows.Add(iRow);
                            iImageCount = iImageCount + 1;
                        }
                        // VideoRef gets the same shortening as in the coding sheet; a null value
                        // becomes empty through ToString.
                        dr.VideoRef = obsRow["VideoRef"].ToString();
                        if (dr.VideoRef.StartsWith("0") && dr.VideoRef.Length == 8)
                        {
                            // special case when video references are in the format mm:ss:ff
                            dr.VideoRef = dr.VideoRef.Substring(1);
                        }
                        dr.ObservationComment = comment;
                        dr.ObservationDescription = observationDescription + grade;
                        dr.Code = descFormatted;
                        dr.HeaderIndex = headerIndex;
                        // Position is read with a direct cast, so the Posistion column must hold a
                        // double.
                        dr.Position = (double)obsRow["Posistion"];
                        dr.FormattedPosition = formattedPosition;
                        dt.Rows.Add(dr);
                    }
                }
            }            

            return dt;
        }
        /// <summary>
        /// Builds the multi-line address block from the contractor fields and passes the whole text
        /// through Localise.LocaliseString, which uses the dialect set in the constructor.
        /// </summary>
        private string GetContractorAddress(Utils.Contractor cont)
        {
            return Localise.LocaliseString("Name : " + cont.StrName + "\n" +
                "Contact : " + cont.StrContact + "\n" +
                "Location : " + cont.StrLocation + "\n" +
                "Town : " + cont.StrTown + "\n" +
                "Region : " + cont.StrState + "\n" +
                "Postcode : " + cont.StrZip + "\n" +
                "Tel : " + cont.StrTel + "\n" +
                "Mobile : " + cont.StrMobile + "\n" +
                "email : " + cont.StrEmail + "\n" +
                "Fax : " + cont.StrFax);
        }
        /// <summary>
        /// Builds the one-row ProjectImages table and, as side effects, adds plan and certificate
        /// margin parameters to rpc, saves certificate.jpg and copies custom page images into the
        /// temporary folder.
        /// </summary>
        private DataTable GetProjectImages(Utils.Contractor cnt, ref ReportParameterCollection rpc)
        {
            ProjectDS.ProjectImagesDataTable dt = new ProjectDS.ProjectImagesDataTable();
            ProjectDS.ProjectImagesRow drow = (ProjectDS.ProjectImagesRow)dt.NewRow();
            // Logo bytes are JPEG data from ImageToByteArray, or null when the contractor has no
            // logo or encoding fails.
            drow.ContractorLogo = ((cnt.BmpLogo == null) ? null : ImageToByteArray(cnt.BmpLogo));
            drow.ShowPlan = false;
            double left = 0.0;
            double top = 0.0;
            double leftCert = 0.0;
            double topCert = 0.0;
            if (_includePlanImage) 
            {
                Bitmap planImage = DataManager.GetSafePlan(_activeProject);

                if (planImage != null)
                {
                    drow.ShowPlan = true;
                    // A copy of the plan is encoded to bytes; both bitmaps are disposed once the
                    // size has been read.
                    Bitmap bmpPlan = new Bitmap(planImage);
                    drow.SitePlanBytes = ImageToByteArray(bmpPlan);                    
                    // Same centring as the cover image, with 8.2 for height and 6.97 for width.
                    // Example: a 10in by 5in plan gives widtht 16.4, so no left margin, and
                    // heightt 3.485, so top is (8.2 − 3.485) / 2 = 2.3575in.
                    float width = planImage.Width / planImage.HorizontalResolution;
                    float height = planImage.Height / planImage.VerticalResolution;
                    float widtht = width / (height / 8.2f);
                    float heightt = height / (width / 6.97f);
                    if (widtht < 6.97)
                        left = (6.97 - widtht) / 2.0;
                    if (heightt < 8.2)
                        top = (8.2 - heightt) / 2.0;
                    planImage.Dispose();
                    bmpPlan.Dispose();
                }
            }
            // Margins are added even without a plan, as 0in, so these parameters are always set.
            rpc.Add(new ReportParameter("PlanImageLeftMargin", left.ToString() + "in"));
            rpc.Add(new ReportParameter("PlanImageTopMargin", top.ToString() + "in"));

            if (_includeCertificate) {
                Image certImage = cnt.BmpCertificate;

                if (certImage != null)
                {
                    try
                    {
                        if (!Directory.Exists(_tempDestination)) { Directory.CreateDirectory(_tempDestination); }
                        using (var bmpCert = new Bitmap(certImage))
                        {
                            // A bitmap whose pixel format is Undefined is logged and not saved;
                            // other save errors are also only logged, so the report still builds
                            // without the file.
                            if (bmpCert.PixelFormat != PixelFormat.Undefined)
                                bmpCert.Save(Path.Combine(_tempDestination, "certificate.jpg"), ImageFormat.Jpeg);
                            else
                                LogError("Certificate image is in an unsupported format.");
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError("Error saving certificate image: " + ex.Message);
                    }


                    // Certificate margins use the same arithmetic and limits as the plan margins.
                    float width = certImage.Width / certImage.HorizontalResolution;
                    float height = certImage.Height / certImage.VerticalResolution;
                    float widtht = width / (height / 8.2f);
                    float heightt = height / (width / 6.97f);

                    if (widtht < 6.97)
                        leftCert = (6.97 - widtht) / 2.0;
                    if (heightt < 8.2)
                        topCert = (8.2 - heightt) / 2.0;
                }
            }
            // Copies customreport0.png, customreport1.png and so on from the project's
            // customReport folder, stopping at the first missing number, so a gap ends the
            // sequence: with files 0, 1 and 3 only two pages are added. Each copy gets a row whose
            // Key and ImageOrder are its number.
            if (_includeCustomPages) {
                _dtCustomImages = new ProjectDS.PipeLineDiagramsDataTable();
                // any images in the customReport folder
                String customPath = Path.Combine(_activeProject.StrLocation, "customReport");
                int i = 0;
                bool test = true;
                while (test ) {
                    String imgPath = Path.Combine(customPath, "customreport" + i.ToString() + ".png");
                    if (File.Exists(imgPath)) {                        
                        File.Copy(imgPath, _tempDestination + "\\customreport" + i.ToString() + ".png");
                        ProjectDS.PipeLineDiagramsRow prow = (ProjectDS.PipeLineDiagramsRow)_dtCustomImages.NewRow();                        
                        prow.Key = i.ToString();                        
                        prow.ImageOrder = (short)i;
                        _dtCustomImages.Rows.Add(prow);
                        i++;
                    }
                    else {
                        test = false;
                    }
                }
                // With no custom image found the option is switched off, and SetupFullReport reads
                // it afterwards for the ShowCustom parameter.
                if (i == 0) {
                    _includeCustomPages = false;
                }
            }              

            rpc.Add(new ReportParameter("CertImageLeftMargin", leftCert.ToString() + "in"));
            rpc.Add(new ReportParameter("CertImageTopMargin", topCert.ToString() + "in"));
            rpc.Add(new ReportParameter("ShowCertificateImage", _includeCertificate.ToString()));
            dt.Rows.Add(drow);

            return dt;
        }
        /// <summary>
        /// Draws pipeline diagrams for each in-range header in sortOrder and records one row per
        /// image with key {header}_{n}, matching the saved pipe_{header}_{n}.jpg. With pipe images
        /// off or low memory mode on, the table is returned empty.
        /// </summary>
        private DataTable GetPipeLineImages(string sortOrder)
        {
            ProjectDS.PipeLineDiagramsDataTable dt = new ProjectDS.PipeLineDiagramsDataTable();
            if (_showPipeImages && _lowMemory == false)
            {

                DataRow[] headers = _dsInspectionData.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL", sortOrder);
                foreach (DataRow dr in headers)
                {
                    if (HeaderIsInRange(Convert.ToInt32(dr["HeaderIndex"])) == false)
                    {
                        continue; // go to next header.
                    }
                    ArrayList bmps = new ArrayList();
                    int count;
                    try
                    {
                        // Each diagram uses the cached ranged observations plus the header's
                        // length and flow code; an exception is written to the console and
                        // rethrown, ending the whole setup.
                        count = GeneratePipeLineDiagrams(Convert.ToDouble(dr["Length"]), GetRangedObservationsCopy(_htExcludeObservations), _dsObservations, Convert.ToInt32(dr["HeaderIndex"]), ref bmps, new Font(FontFamily.GenericSansSerif, 10.0f), ObservationCode.GetCodeFromItem(dr["Flow"].ToString()));
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        throw;
                    }

                    if (count > 0)
                    {
                        short count2 = 0;
                        foreach (Bitmap bmp in bmps)
                        {

                            ProjectDS.PipeLineDiagramsRow row = dt.NewPipeLineDiagramsRow();
                            row.HeaderIndex = Convert.ToInt32(dr["HeaderIndex"]);
                            row.ImageOrder = count2;
                            row.Key = string.Format("{0}_{1}", row.HeaderIndex, count2);
                            // Each bitmap is saved and disposed as it is recorded, so only one
                            // header's images are held in memory at a time.
                            bmp.Save(Path.Combine(_tempDestination, "pipe_" + row.Key + ".jpg"), ImageFormat.Jpeg);
                            count2++;
                            dt.Rows.Add(row);
                            bmp.Dispose();
                        }
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// Builds the per-metre-per-line table from a fresh project data load, walking
        /// _dtRangedHeaders in sortOrder. With headersOnly, or for a section with no in-range MC or
        /// SC observations, one row covers the whole section; otherwise the section is split at
        /// each MC or SC into from-to segments with their own material, diameter and grade counts.
        /// DRB light images are drawn per header and for the project totals at the end.
        /// </summary>
        private DataTable GetPerMPerLineReport(string sortOrder, bool headersOnly)
        {
            ProjectDS.PerMeterPerLineDataTable dt = new ProjectDS.PerMeterPerLineDataTable();
            ProjectDS.PerMeterPerLineRow dr;
            DataSet observationsDS = new DataSet();
            DataManager.GetProjectData(ref observationsDS, _activeProject);
            string G1Colour = System.Drawing.ColorTranslator.ToHtml(GetGradeColour(1));
            string G3Colour = System.Drawing.ColorTranslator.ToHtml(GetGradeColour(3));
            string G5Colour = System.Drawing.ColorTranslator.ToHtml(GetGradeColour(5));
            int iDrbGoodCount = 0;
            int iDrbModerateCount = 0;
            int iDrbPoorCount = 0;

            foreach (DataRow headerDr in _dtRangedHeaders.Select("HeaderIndex > -1 AND StartRef is not NULL", sortOrder))
            {
                // B and C light the orange and red lights; any other value, empty included, counts
                // as good and lights green.
                string DRBGrade = headerDr["DrbGrade"].ToString();
                if (HeaderIsInRange(Convert.ToInt32(headerDr["HeaderIndex"])) == false)
                {
                    continue; // Go to next header
                }

                string start = headerDr["StartRef"].ToString();
                string end = headerDr["EndRef"].ToString();
                string location = headerDr["Road"].ToString();
                string distance = headerDr["Length"].ToString();
                string diameter = headerDr["diameter"].ToString();
                string material = ObservationCode.RemoveCodeFromItem(headerDr["material"].ToString());
                string sUse = ObservationCode.RemoveCodeFromItem(headerDr["use"].ToString());
                string sPlace = ObservationCode.RemoveCodeFromItem(headerDr["Place"].ToString());
                string sDepth = headerDr["Depth"].ToString();
                string sOverview = headerDr["Overview"].ToString();
                if (DRBGrade == "B") { GenerateDrbLights(0, 1, 0, Convert.ToInt32(headerDr["HeaderIndex"])); iDrbModerateCount++; }
                else if (DRBGrade == "C") { GenerateDrbLights(0, 0, 1, Convert.ToInt32(headerDr["HeaderIndex"])); iDrbPoorCount++; }
                else { GenerateDrbLights(1, 0, 0, Convert.ToInt32(headerDr["HeaderIndex"])); iDrbGoodCount++; }
                //  Get number of MC and SC records.

                int iNbrMC = 0;
                // MC and SC counts use only observations between the start row 0 and end row 9999
                // that pass ObservationIsInRange; a failed Select leaves a count at zero through
                // the empty catch.
                int iNbrSC = 0;
                try
                {
                    iNbrMC = CountInRange(observationsDS.Tables["Observations"].Select("HeaderIndex =" + headerDr["HeaderIndex"] + " AND ObservationIndex > 0 AND ObservationIndex < 9999 AND Code = 'MC'"));
                }
                catch
                { }
                try
                {
                    iNbrSC = CountInRange(observationsDS.Tables["Observations"].Select("HeaderIndex =" + headerDr["HeaderIndex"] + " AND ObservationIndex > 0 AND ObservationIndex < 9999 AND Code = 'SC'"));
                }
                catch
                { }


                // The bitwise | evaluates both sides; either condition selects the single
                // whole-section row.
                if ((iNbrMC == 0 && iNbrSC == 0) | headersOnly)
                {
                    dr = dt.NewPerMeterPerLineRow();
                    dr.Number = Convert.ToInt16(headerDr["HeaderOrder"]);
                    dr.Depth = sDepth;
                    dr.EndRef = end;
                    dr.StartRef = start;
                    dr.Road = location;
                    dr.Length = distance;
                    dr.Use = sUse;
                    dr.Place = sPlace;
                    dr.G1Colour = G1Colour;
                    dr.G3Colour = G3Colour;
                    dr.G5Colour = G5Colour;
                    dr.HeaderIndex = Convert.ToInt32(headerDr["HeaderIndex"]);
                    // An empty DRB grade is written as the text Unkown, and an empty overview
                    // becomes Grade followed by that value.
                    if (DRBGrade == string.Empty) { dr.DRBGrade = "Unkown"; } else { dr.DRBGrade = DRBGrade; }
                    if (sOverview == string.Empty) { dr.Comment = "Grade " + dr.DRBGrade; } else { dr.Comment = sOverview; }

                    //  Get Per Meter Per Line Stuff set.

                    string iGrade12 = "";
                    string iGrade34 = "";
                    string iGrade5 = "";
                    // grades is indexed by grade 0 to 5; ComputedGrade overrides the code's grade
                    // when present and negative grades are skipped. The report gets three totals:
                    // G12 is grades 1 and 2, G34 grades 3 and 4, G5 grade 5, so grades 1, 2, 2, 4
                    // and 5 give G12 3, G34 1 and G5 1.
                    int[] grades = { 0, 0, 0, 0, 0, 0 };
                    try
                    {
                        int count;

                        try
                        {
                            foreach (
                                DataRow drBits in
                                observationsDS.Tables["Observations"].Select("HeaderIndex =" + headerDr["HeaderIndex"] + " AND ObservationIndex > 0 AND ObservationIndex < 9999")
                                )
                            {
                                if (ObservationIsInRange(Convert.ToInt32(drBits["HeaderIndex"]), Convert.ToInt32(drBits["ObservationIndex"])))
                                {
                                    int iGrade;
                                    if (drBits["ComputedGrade"] != DBNull.Value)
                                    {
                                        iGrade = (int)drBits["ComputedGrade"];
                                    }
                                    else
                                    {
                                        iGrade = (int)_dsObservations.Tables["Codes"].Rows.Find(drBits["Code"].ToString())["Grade"];
                                    }
                                    if (iGrade > -1)
                                    {
                                        grades[iGrade]++;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        {
                            count = grades[1] + grades[2];
                            iGrade12 = count.ToString();
                            count = grades[3] + grades[4];
                            iGrade34 = count.ToString();
                            iGrade5 = grades[5].ToString();
                        }
                    }
                    catch
                    {
                    }
                    string fromToMtrs = " ";
                    // FromTo spans the positions of the section's start row, ObservationIndex 0,
                    // and end row, ObservationIndex 9999, each passed through Inch32ToString; both
                    // rows must exist or indexing with [0] throws.
                    fromToMtrs += syWinControls.ImperialInput.Inch32ToString(Convert.ToInt64(observationsDS.Tables["Observations"].Select(string.Format("HeaderIndex ={0} AND ObservationIndex = 0", headerDr["HeaderIndex"]))[0]["Posistion"]), false, true);
                    fromToMtrs += " - ";
                    fromToMtrs += syWinControls.ImperialInput.Inch32ToString(Convert.ToInt64(observationsDS.Tables["Observations"].Select(string.Format("HeaderIndex ={0} AND ObservationIndex = 9999", headerDr["HeaderIndex"]))[0]["Posistion"]), false, true);
                    dr.FromTo = fromToMtrs;
                    dr.Diameter = diameter;
                    dr.Material = material;
                    dr.G12 = iGrade12;
                    dr.G34 = iGrade34;
                    dr.G5 = iGrade5;

                    dt.Rows.Add(dr);
                }
                else
                {


                    // Split mode: each in-range MC or SC in position order closes a segment that
                    // starts at the previous change, or at the section start. Example with start
                    // 0, MC at 10, SC at 30 and end at 50: the first pass writes 00.00 to 10.00
                    // with header material and diameter and remembers the new material; the second
                    // writes 10.00 to 30.00 with the new material and header diameter and
                    // remembers the SC size; the last change then adds 30.00 to 50.00 with both
                    // new values.
                    bool wasMtrsSet = true;
                    string positionmm = "";
                    string positionmm2 = "";
                    string diam = "";
                    string mat = "";
                    string diam2 = "";
                    string mat2 = "";
                    int count = 0;

                    foreach (DataRow drBits in observationsDS.Tables["Observations"].Select(string.Format("HeaderIndex = {0} AND (Code = 'SC'  OR Code = 'MC')", headerDr["HeaderIndex"]), "Posistion"))
                    {
                        if (ObservationIsInRange(Convert.ToInt32(drBits["HeaderIndex"]), Convert.ToInt32(drBits["ObservationIndex"])))
                        {
                            dr = dt.NewPerMeterPerLineRow();
                            dr.Number = Convert.ToInt16(headerDr["HeaderOrder"]);
                            dr.Depth = sDepth;
                            dr.EndRef = end;
                            dr.StartRef = start;
                            dr.Road = location;
                            dr.Length = distance;
                            dr.Use = sUse;
                            dr.Place = sPlace;
                            dr.G1Colour = G1Colour;
                            dr.G3Colour = G3Colour;
                            dr.G5Colour = G5Colour;

                            // Mark start of section.
                            string fromTo = "";

                            string iGrade12 = "";
                            string iGrade34 = "";
                            string iGrade5 = "";
                            count++;
                            // wasMtrsSet marks the first change: that segment starts at the
                            // section start and takes the header's material and diameter.
                            if (wasMtrsSet)
                            {
                                positionmm = string.Format("{0:00.00}", observationsDS.Tables["Observations"].Select("HeaderIndex =" + headerDr["HeaderIndex"] + " AND ObservationIndex = 0")[0]["Posistion"]);
                                mat = material;
                                diam = diameter;

                                if (drBits["Code"].ToString() == "MC")
                                {
                                    mat2 = ObservationCode.RemoveCodeFromItem(drBits["ChagesTo"].ToString());
                                }
                                else if (drBits["Code"].ToString() == "SC")
                                {
                                    // An SC without a size gives - as the new diameter.
                                    diam2 = "-";
                                    if (drBits["mm1"] != DBNull.Value) { diam2 = drBits["mm1"].ToString(); }
                                }
                                wasMtrsSet = false;
                            }
                            else
                            {
                                // Later segments start where the previous one ended and take any
                                // material or size remembered from earlier changes.
                                positionmm = positionmm2;
                                if (!String.IsNullOrEmpty(mat2))
                                {
                                    mat = mat2;
                                }
                                if (!String.IsNullOrEmpty(diam2))
                                {
                                    diam = diam2;
                                }

                                if (drBits["Code"].ToString() == "MC")
                                {
                                    mat2 = ObservationCode.RemoveCodeFromItem(drBits["ChagesTo"].ToString());
                                }
                                else if (drBits["Code"].ToString() == "SC")
                                {
                                    diam2 = "-";
                                    if (drBits["mm1"] != DBNull.Value) { diam2 = drBits["mm1"].ToString(); }
                                }
                            }
                            // The segment ends at this change's own position, formatted with two
                            // decimals.
                            positionmm2 = string.Format("{0:00.00}", Convert.ToDouble(drBits["Posistion"]));
                            //  calculate fromTo;
                            fromTo = " ";
                            fromTo += positionmm;
                            fromTo += string.Format("m - {0}m", positionmm2);
                            //  Calculate material colum
                            //  If mat2.IsNullOrEmpty then mat = use the material from the header 
                            //  else  mat = mat2
                            try
                            {
                                // Do same as above but only use observations between the ranges.
                                int[] grades = { 0, 0, 0, 0, 0, 0 };
                                try
                                {
                                    int count2;

                                    try
                                    {
                                        // A segment's grades count observations between start rows
                                        // and end rows with start <= position < end, positions
                                        // turned into invariant filter text by ToFilterNumber.
                                        foreach (
                                            DataRow drBits2 in
                                            observationsDS.Tables["Observations"].Select("HeaderIndex =" + headerDr["HeaderIndex"] + " AND ObservationIndex > 0 AND ObservationIndex < 9999 AND Posistion >= " + ToFilterNumber(positionmm) + " AND Posistion < " + ToFilterNumber(positionmm2))
                                            )
                                        {
                                            int iGrade;
                                            if (drBits2["ComputedGrade"] != DBNull.Value)
                                            {
                                                iGrade = (int)drBits2["ComputedGrade"];
                                            }
                                            else
                                            {
                                                iGrade = (int)_dsObservations.Tables["Codes"].Rows.Find(drBits2["Code"].ToString())["Grade"];
                                            }
                                            if (iGrade > -1)
                                            {
                                                grades[iGrade]++;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    count2 = grades[1] + grades[2];
                                    iGrade12 = count2.ToString();
                                    count2 = grades[3] + grades[4];
                                    iGrade34 = count2.ToString();
                                    iGrade5 = grades[5].ToString();
                                }
                                catch
                                {
                                }

                            }
                            catch
                            { }
                            dr.FromTo = fromTo;
                            dr.Diameter = diam;
                            dr.Material = mat;
                            dr.G12 = iGrade12;
                            dr.G34 = iGrade34;
                            dr.G5 = iGrade5;

                            dt.Rows.Add(dr);
                            // After the last in-range change a closing segment to the end row is
                            // added, unless the last change sits exactly at the end position,
                            // compared as text. Its grade window includes the end position itself.
                            if (count == (iNbrMC + iNbrSC))
                            {
                                DataRow lastBit = observationsDS.Tables["Observations"].Select(string.Format("HeaderIndex ={0} AND ObservationIndex = 9999", headerDr["HeaderIndex"]))[0];
                                try
                                {
                                    if (drBits["Posistion"].ToString() != lastBit["Posistion"].ToString())
                                    {
                                        dr = dt.NewPerMeterPerLineRow();
                                        dr.Number = Convert.ToInt16(headerDr["HeaderOrder"]);
                                        dr.Depth = sDepth;
                                        dr.EndRef = end;
                                        dr.StartRef = start;
                                        dr.Road = location;
                                        dr.Length = distance;
                                        dr.Use = sUse;
                                        dr.Place = sPlace;
                                        dr.G1Colour = G1Colour;
                                        dr.G3Colour = G3Colour;
                                        dr.G5Colour = G5Colour;
                                        positionmm = positionmm2;
                                        positionmm2 = string.Format("{0:00.00}", Convert.ToDouble(lastBit["Posistion"]));
                                        fromTo = " ";
                                        fromTo += positionmm;
                                        fromTo += string.Format("m - {0}m", positionmm2);
                                        iGrade12 = "";
                                        iGrade34 = "";
                                        iGrade5 = "";
                                        int[] grades = { 0, 0, 0, 0, 0, 0 };
                                        try
                                        {
                                            int count2;
                                            try
                                            {
                                                foreach (
                                                    DataRow drBits2 in
                                                    observationsDS.Tables["Observations"].Select("HeaderIndex =" + headerDr["HeaderIndex"] + " AND ObservationIndex > 0 AND ObservationIndex < 9999 AND Posistion >= " + ToFilterNumber(positionmm) + " AND Posistion <= " + ToFilterNumber(positionmm2))
                                                    )
                                                {
                                                    int iGrade;
                                                    if (drBits2["ComputedGrade"] != DBNull.Value)
                                                    {
                                                        iGrade = (int)drBits2["ComputedGrade"];
                                                    }
                                                    else
                                                    {
                                                        iGrade = (int)_dsObservations.Tables["Codes"].Rows.Find(drBits2["Code"].ToString())["Grade"];
                                                    }
                                                    if (iGrade > -1)
                                                    {
                                                        grades[iGrade]++;
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            count2 = grades[1] + grades[2];
                                            iGrade12 = count2.ToString();
                                            count2 = grades[3] + grades[4];
                                            iGrade34 = count2.ToString();
                                            iGrade5 = grades[5].ToString();
                                        }
                                        catch
                                        {
                                        }
                                        // Empty remembered values fall back to the current
                                        // material and diameter.
                                        if (diam2 == "") { diam2 = diam; }
                                        if (mat2 == "") { mat2 = mat; }

                                        dr.FromTo = fromTo;
                                        dr.Diameter = diam2;
                                        dr.Material = mat2;
                                        dr.G12 = iGrade12;
                                        dr.G34 = iGrade34;
                                        dr.G5 = iGrade5;

                                        dt.Rows.Add(dr);
                                    }
                                }
                                catch
                                { }
                            }
                        }
                    }
                }
            }
            // Project totals for the DRB lights, drawn with header -1 so DrawLight writes the
            // counts on the lights.
            GenerateDrbLights(iDrbGoodCount, iDrbModerateCount, iDrbPoorCount);
            return dt;
        }
        /// <summary>
        /// Re-encodes any image as JPEG bytes through a Bitmap copy; returns null for a null image
        /// or when encoding fails, logging the error.
        /// </summary>
        private byte[] ImageToByteArray(Image imageIn)
        {
            if (imageIn == null) return null;

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Save the image to a MemoryStream as JPEG
                    using (Bitmap bmp = new Bitmap(imageIn))
                    {
                        bmp.Save(ms, ImageFormat.Jpeg);
                    }
                    return ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                LogError("ImageToByteArray: Error converting image to byte array: " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Errors go to standard output only; nothing is shown to the user.
        /// </summary>
        private void LogError(string message)
        {
            System.Console.WriteLine("Error: " + message);
        }
        /// <summary>
        /// Grade colours looked up once per grade for the lifetime of this form.
        /// </summary>
        private readonly Dictionary<int, Color> _gradeColourCache = new Dictionary<int, Color>();
        /// <summary>
        /// Returns the cached colour for a grade, asking DataManager only on the first request for
        /// that grade, so a colour changed elsewhere later is not seen by this form.
        /// </summary>
        private Color GetGradeColour(int grade)
        {
            Color colour = Color.Empty;

            if (!this._gradeColourCache.ContainsKey(grade))
            {
                colour = DataManager.GetGradeColour(grade);
                this._gradeColourCache.Add(grade, colour);
            }
            else
            {
                colour = this._gradeColourCache[grade];
            }

            return colour;
        }
        /// <summary>
        /// Draws the vertical pipe diagrams for one header and appends them to bmps, returning
        /// bmps.Count. Rows are taken in position order; the first image holds up to 25 and each
        /// later one 34, matching the grouping in GetStandardCodingData. numObs becomes the image
        /// count: 70 rows give 1 + ceil(45 / 34) = 3 images of 25, 34 and 11 rows, and 25 or fewer
        /// give one image.
        /// </summary>
        private int GeneratePipeLineDiagrams(double pipeLen, DataTable dtObs, DataSet dsObs, int headerIndex, ref ArrayList bmps, Font font, string sFlow)
        {
            int firstPageCount = 25;
            int pageCount = 34;
            int numObs = dtObs.Select("HeaderIndex = " + headerIndex, "Posistion", DataViewRowState.CurrentRows).Length;
            int totalObs = numObs;
            if (numObs < firstPageCount)
            {
                numObs = 1;
            }
            else
            {
                numObs = 1 + (int)Math.Ceiling((double)(numObs - firstPageCount) / (double)(pageCount));
            }
            int pipeXLine = 0;
            float pipeYLine = 0;
            string firstPosition = "";
            string lastPosition = "";
            double firstPos = 0.0;
            double lastPos = 0.0;
            int outCount = 0;
            int count = 0;
            int totalCount = 0;
            int thisPageCount = firstPageCount;
            do
            {
                count = 0;
                pipeXLine = 0;
                pipeYLine = 0;
                Pen greyPen = new Pen(Brushes.AntiqueWhite, 40);
                Pen blackPen = new Pen(new LinearGradientBrush(new Rectangle(1, 1, 40, 400), Color.DarkGray, Color.Gray, LinearGradientMode.Horizontal), 40);

                int numLines;
                if (numObs == 1)
                {
                    numLines = totalObs;
                }
                else if (outCount != (numObs - 1))
                {
                    numLines = thisPageCount;
                }
                else
                {
                    // Rows on the last image are the total less the first 25 and the full middle
                    // pages; for 70 rows the third image gets 70 − 25 − 1 × 34 = 11.
                    numLines = totalObs - firstPageCount - ((outCount - 1) * thisPageCount);
                }

                int lastCount = totalCount + numLines;

                // Height is 74 pixels per row with a floor of 600, plus 80: 11 rows give 680 and
                // 25 rows give 1930.
                int pipeHeight = numLines * 74;
                if (pipeHeight < 600) { pipeHeight = 600; }
                pipeHeight += 80;
                // The canvas is 600 wide at 300 DPI; the left 200 pixels are cropped off at the
                // end, leaving leaders from x 210, the pipe at x 400 and position text at x 420.
                Bitmap bmp = new Bitmap(600, pipeHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                bmp.SetResolution(300, 300);
                Graphics bmpg = Graphics.FromImage(bmp);
                bmpg.Clear(Color.White);
                bmpg.SmoothingMode = SmoothingMode.AntiAlias;
                bmpg.InterpolationMode = InterpolationMode.HighQualityBicubic;
                bmpg.CompositingQuality = CompositingQuality.HighQuality;
                bmpg.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                bmpg.TextContrast = 1;
                bmpg.PageUnit = GraphicsUnit.Pixel;
                // The pipe is a 40-pixel grey gradient line down the full height at x 400.
                bmpg.DrawLine(blackPen, 400, pipeHeight, 400, 0);
                greyPen.Color = Color.Black;
                greyPen.Width = 4;
                // The flow arrow is loaded from resources for each image and disposed after the
                // crop.
                Bitmap flow = new Bitmap(Lorvolia.Properties.Resources.arrowsflow);
                flow.SetResolution(150, 150);
                // Flow U turns the arrow upside down; the arrow is drawn only for U or D and sits
                // near mid-height.
                if (sFlow == "U")
                    flow.RotateFlip(RotateFlipType.Rotate180FlipNone);
                if (sFlow == "U" || sFlow == "D")
                    bmpg.DrawImage(flow, 450, pipeHeight/2 - 80);

                foreach (DataRow obsRow in dtObs.Select("HeaderIndex = " + headerIndex, "Posistion, ObservationIndex"))
                {
                    if (obsRow.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    // Every image walks the full sorted list from the start. count skips the rows
                    // already drawn on earlier images (totalCount of them), so page two starts at
                    // row 25.
                    if (count != totalCount)
                    {
                        count++;
                        continue;
                    }

                    // firstPosition labels the top of the image: 0m on the first image, otherwise
                    // the position where the previous image ended.
                    if (pipeXLine == 0)
                    {
                        firstPosition = firstPos + "m";
                    }
                    if (count == 0)
                    {
                        firstPosition = "0m";
                    }
                    double currentPos = Convert.ToDouble(obsRow["Posistion"]);
                    lastPosition = string.Format("{0,7:00.00}", currentPos) + "m";
                    try
                    {
                        // lastPos is the position of the last row this image will hold, taken from
                        // the full sorted list; past the end of the list the catch uses the pipe
                        // length.
                        lastPos = Convert.ToDouble(dtObs.Select("HeaderIndex = " + headerIndex, "Posistion")[lastCount - 1]["Posistion"]);
                    }
                    catch
                    {
                        lastPos = pipeLen;
                    }
                    double currPos = Convert.ToDouble(obsRow["Posistion"]);
                    Pen colPen = new Pen(GetGradeColour((int)dsObs.Tables["Codes"].Rows.Find(obsRow["Code"])["Grade"]));
                    // Each row moves 74 pixels down, and its leader runs from the label slot to
                    // the pipe at a height proportional to the position between firstPos and
                    // lastPos: on a 1930-pixel image spanning 10m to 30m, a row at 20m meets the
                    // pipe at y 965.
                    pipeYLine += 74;
                    bmpg.DrawLine(greyPen, 270, (pipeYLine + 24), 380, (float)(pipeHeight * ((currPos - firstPos) / (lastPos - firstPos))));
                    bmpg.DrawLine(greyPen, 210, (pipeYLine + 24), 270, (pipeYLine + 24));

                    string code = obsRow["Code"].ToString();
                    Bitmap junc = null;
                    // A Junction column in the Codes table decides junctions when present;
                    // otherwise a fixed list of codes is used, compared exactly as written.
                    bool junction = (dsObs.Tables["Codes"].Columns.Contains("Junction"));

                    if (junction)
                    {
                        junction = (bool)dsObs.Tables["Codes"].Rows.Find(obsRow["Code"])["Junction"];
                    } else if (code == "JN " || code == "JX" || code == "JXB" || code == "JXD" || code == "JXP")
                    {
                        junction = true;
                    }
                    else
                    {
                        junction = false;
                    }

                    if (junction)
                    {
                        int clock = obsRow["ClockFromAt"] == DBNull.Value ? 0 : (int)obsRow["ClockFromAt"];
                        int offset = 0;
                        int scale = 2;
                        // Clock positions 1 to 5 draw the side junction rotated 180 degrees, 7 to
                        // 11 draw it unrotated, and 12 draws a small circle at natural size; 0, 6
                        // and values above 12 leave offset 0 and draw nothing.
                        if (clock < 6 && clock > 0)
                        {
                            junc = this.GetLineJunction(false);
                            junc.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            offset = -16;
                        }
                        else if (clock < 12 && clock > 6)
                        {
                            junc = this.GetLineJunction(false);
                            offset = 50;
                        }
                        else if (clock == 12)
                        {

                            junc = this.GetLineJunction(true);
                            offset = 20;
                            scale = 1;
                        }
                        if (offset != 0)
                        {
                            // Junction height uses the same proportion less 30, clamped to 1 when
                            // negative or NaN, which 0/0 gives when firstPos, lastPos and the
                            // position are equal.
                            float vert = (float)(pipeHeight * ((currPos - firstPos) / (lastPos - firstPos))) - 30;
                            if (vert < 1 || float.IsNaN(vert)) { vert = 1; }
                            Point t = new Point(360 + offset, (int)(vert));
                            // Colour-keying Transparent lets the junction image's transparent
                            // pixels show the drawing beneath.
                            ImageAttributes junctionAtt = new ImageAttributes();
                            junctionAtt.SetColorKey(Color.Transparent, Color.Transparent);
                            bmpg.DrawImage(junc, new Rectangle(t.X, t.Y, junc.Width * scale, junc.Height * scale), 0, 0, junc.Width, junc.Height, GraphicsUnit.Pixel, junctionAtt);
                        }

                    }

                    count++;
                    pipeXLine++;
                    totalCount++;
                    // A full image stops the walk and records where it ended, which becomes the
                    // next image's top label and the firstPos for its proportions.
                    if (pipeXLine == thisPageCount)
                    {
                        firstPos = Convert.ToDouble(obsRow["Posistion"]);
                        break;
                    }

                }

                // An image that did not fill up is the last one, so its bottom label becomes the
                // pipe length.
                if (pipeXLine != thisPageCount)
                {
                    lastPosition = pipeLen + "m";
                }

                bmpg.DrawString(firstPosition, new Font(FontFamily.GenericSansSerif, 8), Brushes.Black, 420, 0, StringFormat.GenericDefault);
                bmpg.DrawString(lastPosition, new Font(FontFamily.GenericSansSerif, 8), Brushes.Black, 420, pipeHeight - 60, StringFormat.GenericDefault);

                // Crops x 200 to 597 and almost the full height into a new bitmap, which the
                // caller saves and disposes.
                Bitmap bmp2 = bmp.Clone(new Rectangle(200, 1, 398, pipeHeight - 1), bmp.PixelFormat);
                bmp.Dispose();
                flow.Dispose();
                bmps.Add(bmp2);
                outCount++;
                bmpg.Dispose();
                // After the first image every page uses the 34-row size.
                thisPageCount = pageCount; // Have reset page count for all other pages.
            }
            while (outCount < (numObs));
            return bmps.Count;
        }
        /// <summary>
        /// Writes one JPEG per observation with a non-zero Frame, named {header}_{observation}.jpg,
        /// into the temporary folder after ImageResize.FixedSize with 250 by 250. All observations
        /// of the project are covered, not only ranged ones. A missing or null Frame counts as 0,
        /// and any failure to fetch or save an image skips that observation silently.
        /// </summary>
        private void ExportObservationImages()
        {
            foreach (DataRow dr in _dsInspectionData.Tables["Observations"].Rows)
            {
                int frame = 0;
                try
                {
                    frame = (int)dr["Frame"];
                }
                catch
                {
                }
                if (frame != 0)
                {
                    string name = string.Format("{0}_{1}.jpg", dr["HeaderIndex"], dr["ObservationIndex"]);
                    Bitmap bmp1 = null;
                    try
                    {
                        bmp1 = DataManager.GetObsImage(_activeProject, (int)dr["ObservationIndex"], (int)dr["HeaderIndex"]);
                    }
                    catch { }
                    if (bmp1 != null)
                    {
                        try
                        {
                            // Resize the image to save memory
                            Image bmp = ImageResize.FixedSize(bmp1, 250, 250);
                            bmp.Save(Path.Combine(_tempDestination, name), ImageFormat.Jpeg);
                            bmp1.Dispose();
                            bmp.Dispose();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new bitmap the caller owns: the junction resource at 150 DPI for side
        /// junctions, or for the middle case a 40 by 40 canvas with a grey circle outlined in
        /// black.
        /// </summary>
        private Bitmap GetLineJunction(bool middle)
        {
            Bitmap junction = null;
            if (!middle)
            {
                junction = new Bitmap(Lorvolia.Properties.Resources.junctions);
                junction.SetResolution(150, 150);
            }
            else
            {
                junction = new Bitmap(40, 40, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                junction.SetResolution(300, 300);
                junction.MakeTransparent();
                Graphics g = Graphics.FromImage(junction);
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                g.DrawEllipse(Pens.Black, 0, 0, 36, 36);
                g.FillEllipse(Brushes.DarkGray, 0, 0, 35, 35);
            }

            return junction;
        }

        /// <summary>
        /// Detaches the subreport handler and clears the report's data sources and sandbox domain
        /// before disposing the local report, then forces a garbage collection.
        /// </summary>
        private void frmReport_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.reportViewer1.LocalReport.SubreportProcessing -= this.SubreportProcessingEventHandler;
            reportViewer1.LocalReport.DataSources.Clear();
            reportViewer1.LocalReport.ReleaseSandboxAppDomain();
            reportViewer1.LocalReport.Dispose();
            
            System.GC.Collect();

        }

        /// <summary>
        /// Shows the viewer's processing error once and closes the form, unless a setup error has
        /// already been reported by message box.
        /// </summary>
        private void reportViewer1_ReportError(object sender, ReportErrorEventArgs e)
        {
            if (!_reportErrorReported)
            {
                MessageBox.Show("There was an error generating your report.\nIf this is a large project please try closing other applications that could be using memory and consider reducing the range of the report.\nIf you have any Lorvolia temporary files or folders open please close them");
                this.Close();
            }
        }
    }
}
