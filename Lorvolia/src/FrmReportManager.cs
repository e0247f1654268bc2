/*
 * Collects report options for the owner's active project and runs one of four builds: a PDF full
 * report, an HTML export, a Word document or an XML export. The type combo's text drives
 * SetOptions, which enables only the option groups that apply, and cbGenerate_Click dispatches on
 * the same text. Load fills the start and end header lists from the owner's Headers table,
 * restores the saved options and then checks for the detail page image. BuildHtml and BuildXml
 * work on pool threads, BuildDoc on its own STA thread, and FrmReport handles both the PDF and the
 * preview. The end-node list and the two grade pickers share one _bLock flag that stops their
 * change events from re-entering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LorvoliaUtils;

namespace Lorvolia
{
    /// <summary>
    /// Holds no report data of its own. Every build reads the project through Owner cast to FrmMain
    /// at the moment it runs, so the form only works when shown with a FrmMain owner.
    /// </summary>
    public class FrmReportManager : Form
    {
        /// <summary>
        /// Re-entrancy guard. Setting a NumericUpDown value or rebuilding a combo inside its own
        /// handler raises the change events again; while this is set, those nested calls do
        /// nothing.
        /// </summary>
        private bool _bLock;
        private CheckBox _cbAddress;
        private Button _cbCancel;
        private Button _cbGenerate;
        private CheckBox _cbIncludeDetailPage;
        private CheckBox _cbLogo;
        private CheckBox _cbObservationSpecifics;
        private CheckBox _cbObsImages;
        private CheckBox _cbOverviewReport;
        private ComboBox _cboxDialect;
        private ComboBox _cboxEndNode;
        private CheckBox _cBoxLowMemory;
        /// <summary>
        /// A separate checkbox from _cbObsImages. This one sits in the Word options group and feeds
        /// only BuildDoc, while _cbObsImages belongs to the PDF report options.
        /// </summary>
        private CheckBox _cBoxObsImages;
        private ComboBox _cboxOrderHeaders;
        private ComboBox _cboxOrderObs;
        private ComboBox _cboxStartNode;
        /// <summary>
        /// Its text is the key that SetOptions and cbGenerate_Click match on. The items are "Full
        /// Report", "HTML", "Word Report" and "XML", so renaming an item here without changing both
        /// switches sends it to their default branches.
        /// </summary>
        private ComboBox _cboxType;
        private CheckBox _cbPipeChart;
        private CheckBox _cbSitePlan;
        private GroupBox _gbHtmlOptions;
        private GroupBox _gbLocale;
        private GroupBox _gbMailOptions;
        private GroupBox _gbOrdering;
        private GroupBox _gbRange;
        private GroupBox _gbReportOptions;
        /// <summary>
        /// Both grade pickers run from 0 to 5, because InitializeComponent sets Maximum to 5 and
        /// leaves the minimum at its default. End starts at 5 and start at 0, so the initial range
        /// covers every severity.
        /// </summary>
        private NumericUpDown _nudGradeEnd;
        private NumericUpDown _nudGradeStart;
        private RadioButton _rbHtmlDisk;
        private RadioButton _rbHtmlWeb;
        private RadioButton _rbImagesAtBack;
        /// <summary>
        /// Written to settings under two keys: CertificateLogo through SaveStickyOptions and
        /// certInReport through its own CheckedChanged handler.
        /// </summary>
        private CheckBox _cBoxCertificateLogo;
        private CheckBox _cBoxXmlImages;
        private CheckBox _cBoxXmlVideo;
        private Button butPreview;
        private CheckBox _cBoxIncludeReportGuide;
        private GroupBox _gBoxXml;
        private LinkLabel linkLabel1;
        private CheckBox cBoxNoSpaces;
        private LinkLabel llVideosAndImages;
        private CheckBox cBoxUserVVR;
        private CheckBox cboxPathInclude;
        private GroupBox groupBox1;
        private CheckBox cbIncludeStylesheet;
        private CheckBox cbIncludeSchema;
        private LinkLabel linkLabel2;
        private GroupBox gbExportStandard;
        private CheckBox cBoxLoose;
        private RadioButton rbMSCC4;
        private RadioButton rbMSCC5;
        private CheckBox customReportPages;
        private RadioButton _rbImagesInLine;
        private Label _label1;
        private Label _label2;
        private Label _label3;
        private Label _label4;
        private Label _label5;
        private Label _label6;
        private Label _label7;
        private PictureBox _pictureBox1;
        private PrintDocument _printDocument1;
        /// <summary>
        /// Only PrinterName is read from this object. cbGenerate_Click captures it before a build
        /// and writes it back afterwards.
        /// </summary>
        private readonly PrinterSettings _prSettings = new PrinterSettings();
        private PageSettings _pSettings = new PageSettings();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container _components;

        /// <summary>
        /// A type text that matches no item falls into SetOptions' default branch, and Generate
        /// then reports an invalid type.
        /// </summary>
        public FrmReportManager(string sType)
        {
            InitializeComponent();
            // Assigning Text on a DropDownList combo selects the matching item. That raises
            // SelectedIndexChanged, so SetOptions runs here once before Load runs it again.
            _cboxType.Text = sType;
        }

        /// <summary>
        /// Order matters. Setting the start node's SelectedIndex in LoadHeaderNodes raises
        /// SelectedIndexChanged, which rebuilds the end list. Owner must be a FrmMain, or the
        /// parent lookups fail.
        /// </summary>
        private void frmReportManager_Load(object sender, EventArgs e)
        {
            SetOptions();
            var myParent = (FrmMain)Owner;
            LoadHeaderNodes(myParent);
            // Index 0 is "Header Order" for lines and "Position" for observations. The builders
            // receive these item texts rather than the indices.
            _cboxOrderHeaders.SelectedIndex = 0;
            _cboxOrderObs.SelectedIndex = 0;
            // The checkbox assignments in here raise CheckedChanged, so the observation image
            // handlers re-run and bring the in-line and at-back radio buttons into line with the
            // restored values.
            LoadStickyOptions();
            // Must come after LoadStickyOptions. If detail.png is missing, this overrides a saved
            // IncludeDetailPage of true, and the box stays unchecked and disabled.
            CheckForDetailPageImage();
            // Applied after LoadStickyOptions, so certInReport overrides the CertificateLogo value
            // set there. This assignment also fires the CheckedChanged handler, which saves
            // certInReport again.
            _cBoxCertificateLogo.Checked = Properties.Settings.Default.certInReport;
        }

        private void LoadHeaderNodes(FrmMain myParent)
        {
            // Rows with a negative HeaderIndex or a null StartRef are left out. The HeaderOrder
            // string is passed third, and UpdateEndNodeOptions later converts the start item's Tag
            // to int as a HeaderOrder threshold.
            foreach (var r in myParent.DsMain.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL", "HeaderOrder, HeaderIndex"))
            {
                _cboxStartNode.Items.Add(new ComboboxItem(string.Format("{0}. {1}", r["HeaderOrder"], r["StartRef"]), r["StartRef"].ToString(), r["HeaderOrder"].ToString()));
                // These first end entries carry HeaderOrder as their third argument. They are
                // thrown away as soon as index 0 is selected below, because UpdateEndNodeOptions
                // rebuilds the list with null there.
                _cboxEndNode.Items.Add(new ComboboxItem(string.Format("{0}. {1}", r["HeaderOrder"], r["EndRef"]), r["EndRef"].ToString(), r["HeaderOrder"].ToString()));
            }

            // With no usable headers there is nothing to report on, so Generate stays disabled.
            // Selecting index 0 also triggers the end-list rebuild.
            if (_cboxStartNode.Items.Count > 0)
            {
                _cboxStartNode.SelectedIndex = 0;
                _cbGenerate.Enabled = true;
            }
            else
            {
                _cbGenerate.Enabled = false;
            }
        }

        /// <summary>
        /// Without the shared detail.png the detail page option is unchecked and disabled.
        /// </summary>
        private void CheckForDetailPageImage()
        {
            // The same CommonApplicationData "Lorvolia 550" folder that
            // FrmReportDetailPage2.DetailFolder builds. The two paths must stay identical or the
            // detail page will never be found.
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");

            var sTempPath = Path.Combine(dir, "detail.png");

            // When the image exists, nothing changes. The box keeps the enabled state from the
            // designer and the checked state from LoadStickyOptions.
            if (!File.Exists(sTempPath))
            {
                _cbIncludeDetailPage.Checked = false;
                _cbIncludeDetailPage.Enabled = false;
            }
        }

        /// <summary>
        /// Preview and the button caption are reset first, so each branch only has to turn them on.
        /// Only Full Report and the default branch allow preview and show "Save As".
        /// </summary>
        private void SetOptions()
        {
            butPreview.Enabled = false;
            _cbGenerate.Text = "&Generate";

            // Every branch assigns all six group boxes, so switching type never leaves a group
            // enabled from the previous choice. _gbLocale is not touched here, so the dialect
            // stays editable for every type.
            switch (_cboxType.Text)
            {
                case "HTML":
                    _gbOrdering.Enabled = false;
                    _gbMailOptions.Enabled = false;
                    _gbReportOptions.Enabled = false;
                    _gbRange.Enabled = false;
                    _gbHtmlOptions.Enabled = true;
                    _gBoxXml.Enabled = false;
                    break;
                case "XML":
                    _gbOrdering.Enabled = false;
                    _gbMailOptions.Enabled = false;
                    _gbReportOptions.Enabled = false;
                    _gbRange.Enabled = false;
                    _gbHtmlOptions.Enabled = false;
                    _gBoxXml.Enabled = true;
                    break;
                // The only branch that enables both ordering and the PDF report options. These are
                // the groups whose values GenerateFullReport and GeneratePreviewReport pass to
                // FrmReport.
                case "Full Report":
                    _gbOrdering.Enabled = true;
                    _gbRange.Enabled = true;
                    _gbMailOptions.Enabled = false;
                    _gbReportOptions.Enabled = true;
                    _gbHtmlOptions.Enabled = false;
                    _gBoxXml.Enabled = false;
                    butPreview.Enabled = true;
                    _cbGenerate.Text = "&Save As";
                    break;
                // Word uses the range and its own mail options group. The grade and header range
                // values reach BuildDoc through the Invoke in GenerateWordReport.
                case "Word Report":
                    _gbOrdering.Enabled = false;
                    _gbMailOptions.Enabled = true;
                    _gbReportOptions.Enabled = false;
                    _gbRange.Enabled = true;
                    _gbHtmlOptions.Enabled = false;
                    _gBoxXml.Enabled = false;
                    break;
                // Also reached by the constructor with unmatched text. Range, preview and "Save
                // As" are on, but Generate will still only show the invalid-type message.
                default:
                    _gbOrdering.Enabled = false;
                    _gbRange.Enabled = true;
                    _gbMailOptions.Enabled = false;
                    _gbReportOptions.Enabled = false;
                    _gbHtmlOptions.Enabled = false;
                    _gBoxXml.Enabled = false;
                    butPreview.Enabled = true;
                    _cbGenerate.Text = "&Save As";
                    break;
            }
        }

        /// <summary>
        /// Each setting key here must match its pair in SaveStickyOptions, or a value will be saved
        /// and never restored.
        /// </summary>
        private void LoadStickyOptions()
        {
            // A CheckedChanged event fires only when a value actually changes, so boxes whose
            // saved value matches the designer default raise nothing here.
            _cbIncludeDetailPage.Checked = Properties.Settings.Default.IncludeDetailPage;
            _cbObsImages.Checked = Properties.Settings.Default.IncludeObservationImages;
            _cbSitePlan.Checked = Properties.Settings.Default.IncludeSitePlan;
            _cbPipeChart.Checked = Properties.Settings.Default.IncludePipeChart;
            _cbOverviewReport.Checked = Properties.Settings.Default.IncludeOverviewReport;
            _cBoxCertificateLogo.Checked = Properties.Settings.Default.CertificateLogo;
            _cBoxIncludeReportGuide.Checked = Properties.Settings.Default.IncludeReportGuide;
            customReportPages.Checked = Properties.Settings.Default.CustomReportPages;
            _cBoxLowMemory.Checked = Properties.Settings.Default.LowMemory;
            // Both radio buttons share one container. Checking one unchecks the other, so if both
            // settings are true, web wins because it is applied last. If both are false, neither
            // is checked and the HTML build runs with raw false.
            _rbHtmlDisk.Checked = Properties.Settings.Default.HtmlDisk;
            _rbHtmlWeb.Checked = Properties.Settings.Default.HtmlWeb;
            cbIncludeStylesheet.Checked = Properties.Settings.Default.IncludeStylesheet;
            cbIncludeSchema.Checked = Properties.Settings.Default.IncludeSchema;
            cBoxNoSpaces.Checked = Properties.Settings.Default.NoSpaces;
            cBoxUserVVR.Checked = Properties.Settings.Default.UseVVR;
        }

        private void SaveStickyOptions()
        {
            Properties.Settings.Default.IncludeDetailPage = _cbIncludeDetailPage.Checked;
            Properties.Settings.Default.IncludeObservationImages = _cbObsImages.Checked;
            Properties.Settings.Default.IncludeSitePlan = _cbSitePlan.Checked;
            Properties.Settings.Default.IncludePipeChart = _cbPipeChart.Checked;
            Properties.Settings.Default.IncludeOverviewReport = _cbOverviewReport.Checked;
            Properties.Settings.Default.CertificateLogo = _cBoxCertificateLogo.Checked;
            Properties.Settings.Default.IncludeReportGuide = _cBoxIncludeReportGuide.Checked;
            Properties.Settings.Default.CustomReportPages = customReportPages.Checked;
            Properties.Settings.Default.LowMemory = _cBoxLowMemory.Checked;
            Properties.Settings.Default.HtmlDisk = _rbHtmlDisk.Checked;
            Properties.Settings.Default.HtmlWeb = _rbHtmlWeb.Checked;
            Properties.Settings.Default.IncludeStylesheet = cbIncludeStylesheet.Checked;
            Properties.Settings.Default.IncludeSchema = cbIncludeSchema.Checked;
            Properties.Settings.Default.NoSpaces = cBoxNoSpaces.Checked;
            Properties.Settings.Default.UseVVR = cBoxUserVVR.Checked;
            // Writes all fifteen sticky values in one save, which happens whenever the form
            // closes.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// async void event handler. Exceptions not caught in this method would escape to the UI
        /// thread, so every branch runs inside this try. Full Report runs synchronously; the others
        /// are awaited.
        /// </summary>
        private async void cbGenerate_Click(object sender, EventArgs e)
        {
            // Read before the try, so a form without a FrmMain owner throws here rather than
            // reaching the error message below.
            var myParent = (FrmMain)Owner;
            string lastPrinter = _prSettings.PrinterName;

            try
            {
                switch (_cboxType.Text)
                {
                    case "HTML":
                        await GenerateHtmlReport(myParent);
                        break;

                    case "Full Report":
                        GenerateFullReport(myParent);
                        break;

                    case "Word Report":
                        await GenerateWordReport(myParent);
                        break;

                    case "XML":
                        await GenerateXmlReport(myParent);
                        break;
                    default:
                        LogWarning("Unknown report type selected: " + _cboxType.Text);
                        MessageBox.Show("Invalid report type selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogError("Report generation failed: " + ex.Message);
                MessageBox.Show("An error occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the printer name captured before the report ran.
                _prSettings.PrinterName = lastPrinter;
                // Runs after the awaited branches as well. The await resumes on the UI thread, so
                // touching the controls here is allowed.
                Enabled = true;
                _cbGenerate.Enabled = true;
            }
        }

        private async Task GenerateHtmlReport(FrmMain myParent)
        {
            var fbd = new FolderBrowserDialog { SelectedPath = myParent.ActiveProject.StrLocation };

            // A cancelled folder choice returns without building or showing the busy form.
            if (Utils.FolderBrowserLauncher.ShowFolderBrowser(fbd, this) == DialogResult.OK)
            {
                var fBusy = new FrmBusy("Generating HTML Report", "This may take a while...", true, true);

                // The Progress is created on the UI thread and captures its synchronization
                // context. Reports from the worker therefore run this lambda on the UI thread,
                // where the busy form's text can be set.
                var progress = new Progress<string>(value =>
                {
                    fBusy.TaskDescription = value;
                });

                try
                {
                    fBusy.Show();

                    // A failed build becomes an InvalidOperationException, which is handled here.
                    // Any other exception goes up to cbGenerate_Click's catch.
                    await fBusy.ShowModal(async () =>
                    {
                        // Read before Task.Run, so the worker never touches the radio button.
                        bool raw = _rbHtmlDisk.Checked;

                        var bh = new BuildHtml(fbd.SelectedPath, myParent.ActivePrj, raw, progress);

                        // Offload the blocking Work() call to a background thread
                        await Task.Run(() => bh.Work());

                        if (!bh.Success)
                        {
                            throw new InvalidOperationException(bh.Error);
                        }

                        OpenHtmlReport(bh.Destination, myParent, fbd);
                    });
                }
                catch (InvalidOperationException ex)
                {
                    LogError("HTML report generation failed: " + ex.Message);
                    MessageBox.Show("Error generating HTML report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Closes the busy form on success, on the handled build failure, and when
                    // another exception is on its way to cbGenerate_Click.
                    fBusy.Close();
                }
            }
        }

        private void OpenHtmlReport(string destination, FrmMain myParent, FolderBrowserDialog fbd)
        {
            // If windir is not set, nothing is opened. Explorer start failures are only logged,
            // since the report has already been written by then.
            string myWinDir = Environment.GetEnvironmentVariable("windir");

            try
            {
                if (!string.IsNullOrEmpty(myWinDir))
                {
                    // The folder to open is decided by the radio button's state at this point.
                    if (_rbHtmlDisk.Checked)
                    {
                        // Disk mode opens the "<project name> HTML" folder under the chosen path,
                        // while web mode opens the builder's Destination. Doubled backslashes are
                        // collapsed before passing the path.
                        Process.Start(myWinDir + "\\explorer.exe", Path.Combine(fbd.SelectedPath, myParent.ActiveProject.StrName + " HTML").Replace("\\\\", "\\"));
                    }
                    else
                    {
                        Process.Start(myWinDir + "\\explorer.exe", destination.Replace("\\\\", "\\"));
                    }
                }
            }
            catch (Exception ex)
            {
                LogWarning("Failed to open HTML report directory: " + ex.Message);
            }
        }

        private async Task GenerateWordReport(FrmMain myParent)
        {
            // The probe starts and quits a real Word instance, so this check costs a Word launch.
            if (!IsWordInterop())
            {
                MessageBox.Show("There are currently no compatible Microsoft Word Interop Assemblies on this system.\nPlease check you are using an up-to-date version of Microsoft Office.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Created before the try, so the finally can hide it on every path. It is hidden here,
            // never closed.
            var fBusy = new FrmBusy("Generating Word Document", "When your report has finished generating, it will display in Word", true, true);
            try
            {
                var progress = new Progress<string>(value =>
                {
                    fBusy.TaskDescription = value;
                });

                await fBusy.ShowModal(() =>
                {
                    // LongRunning fits this task, because it blocks on tcs.Task.Wait for the whole
                    // Word build instead of doing work itself.
                    return Task.Factory.StartNew(() =>
                    {
                        // Capture values from the UI in their thread
                        int startHeader = 0;
                        int endHeader = 0;
                        string orderHeaders = "";
                        string orderObs = "";
                        int gradeStart = 0;
                        int gradeEnd = 0;
                        bool logoChecked = false;
                        bool addressChecked = false;
                        bool obsImagesChecked = false;

                        // StartNew runs on a pool thread, so control values are read through
                        // Invoke on the UI thread before any work starts.
                        fBusy.Invoke((Action)(() =>
                        {
                            // Invoke is synchronous. The pool thread waits until these reads
                            // finish on the UI thread, so every local is filled before the STA
                            // thread starts.
                            startHeader = _cboxStartNode.SelectedIndex;
                            // The end list starts at the chosen start's HeaderOrder, so its index
                            // is an offset from the start. For example, start index 3 and end
                            // index 2 give endHeader 5. This holds only while both lists hold the
                            // same rows in the same order.
                            endHeader = startHeader + _cboxEndNode.SelectedIndex;
                            // Empty when nothing is selected. Load selects index 0 in both
                            // ordering combos, so they normally hold item text.
                            orderHeaders = _cboxOrderHeaders.Text;
                            orderObs = _cboxOrderObs.Text;
                            // The decimal values are whole numbers from 0 to 5, so the int cast
                            // loses nothing.
                            gradeStart = (int)_nudGradeStart.Value;
                            gradeEnd = (int)_nudGradeEnd.Value;
                            logoChecked = _cbLogo.Checked;
                            addressChecked = _cbAddress.Checked;
                            obsImagesChecked = _cBoxObsImages.Checked;
                        }));

                        var tcs = new TaskCompletionSource<bool>();
                        // Word interop runs on its own STA thread, while the surrounding
                        // LongRunning task only waits for it. The TaskCompletionSource carries
                        // success or the exception back.
                        var thread = new Thread(() =>
                        {
                            try
                            {
                                // The progress object passed in was created on the UI thread, so
                                // BuildDoc's reports reach fBusy.TaskDescription on that thread.
                                var bw = new BuildDoc(myParent.ActivePrj, startHeader,
                                    endHeader, orderHeaders, orderObs, gradeStart,
                                    gradeEnd, logoChecked, addressChecked, obsImagesChecked, progress);

                                bw.Work();
                                if (!bw.Success)
                                {
                                    // Turns the builder's error text into an exception so that the
                                    // catch below hands it to the TaskCompletionSource.
                                    throw new Exception(bw.Error);
                                }

                                tcs.SetResult(true);
                            }
                            catch (Exception ex)
                            {
                                tcs.SetException(ex);
                            }
                        });

                        // SetApartmentState has to be called before Start; once the thread has
                        // started, changing it throws.
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();

                        // Wait rethrows a failure wrapped in an AggregateException, and that is
                        // what the catch below receives.
                        tcs.Task.Wait();
                    }, TaskCreationOptions.LongRunning);
                });

                // Setting DialogResult closes a modally shown dialog. Only the Word path closes
                // the form on success.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Hidden before the message box so the busy form does not sit over it. The finally
                // hides it again, which has no further effect.
                fBusy.Hide();
                MessageBox.Show("Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                fBusy.Hide();
            }
        }

        private async Task GenerateXmlReport(FrmMain myParent)
        {
            // Unlike the HTML and Word paths, the busy form is shown non-modally and the build is
            // awaited directly from this method.
            FrmBusy fBusy = new FrmBusy("Generating XML...", "Processing XML report...", true, false);
            
            fBusy.ShowNonModal();

            try
            {
                var progress = new Progress<string>(value =>
                {
                    fBusy.TaskDescription = value;
                });

                // Options are read here on the UI thread before Work moves to a pool thread. MSCC5
                // is implied whenever rbMSCC4 is unchecked.
                var buildXml = new BuildXml(
                    myParent.ActivePrj,
                    cbIncludeStylesheet.Checked,
                    cbIncludeSchema.Checked,
                    _cBoxXmlVideo.Checked,
                    _cBoxXmlImages.Checked,
                    cBoxNoSpaces.Checked,
                    cBoxUserVVR.Checked,
                    rbMSCC4.Checked,
                    cBoxLoose.Checked,
                    progress
                );

                await Task.Run(() => buildXml.Work(fBusy));

                // The await resumed on the UI thread, so the message box and the throw below run
                // there.
                if (buildXml.Success)
                {
                    MessageBox.Show("XML export completed successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // A failed export is thrown so the catch below reports it; other exception
                    // types go to cbGenerate_Click.
                    throw new InvalidOperationException(buildXml.Error);
                }
            }
            catch (InvalidOperationException ex)
            {
                LogError("XML report generation failed: " + ex.Message);
                MessageBox.Show("Error generating XML report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success, on the handled failure and on any exception passed up, so the
                // busy form never stays on screen.
                fBusy.Hide();
            }
        }


        private void GenerateFullReport(FrmMain myParent)
        {
            try
            {
                // -1 only when no start header is selected. Generate stays disabled when the list
                // is empty, so this is normally 0 or more.
                int startHeader = _cboxStartNode.SelectedIndex;
                // Same offset rule as in the Word path: the end index counts from the selected
                // start, so start 3 with end 2 gives header 5.
                int endHeader = startHeader + _cboxEndNode.SelectedIndex;

                // The suggested file name is the project name followed by " -Report.pdf", placed
                // in the project's folder.
                var sfd = new SaveFileDialog { DefaultExt = "*.pdf", Filter = "PDF Document |*.pdf", 
                    InitialDirectory = myParent.ActiveProject.StrLocation, FileName = myParent.ActiveProject.StrName + " -Report.pdf" };

                // Disposes the dialog whether or not the user confirms.
                using (sfd)
                {
                    // Cancelling the save dialog ends the method without building anything.
                    if (sfd.ShowDialog(this) == DialogResult.OK)
                    {
                        // FrmReport takes 21 positional arguments. The two literal false values
                        // fill the 14th and 15th, between the pipe chart flag and the overview
                        // flag.
                        var report = new FrmReport(myParent.ActiveProject, _cboxDialect.SelectedItem.ToString(), (int)_nudGradeStart.Value,
                            (int)_nudGradeEnd.Value, startHeader, endHeader, _cbObsImages.Checked,
                            _rbImagesAtBack.Checked, _cbSitePlan.Checked, _cboxOrderObs.Text,
                            _cboxOrderHeaders.Text, _cbObservationSpecifics.Checked, _cbPipeChart.Checked,
                            false, false, _cbOverviewReport.Checked, _cbIncludeDetailPage.Checked, _cBoxLowMemory.Checked,
                            _cBoxCertificateLogo.Checked, _cBoxIncludeReportGuide.Checked, customReportPages.Checked);

                        // The PDF is written to the path chosen in the save dialog.
                        report.RunHidden(sfd.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("Full report generation failed: " + ex.Message);
                MessageBox.Show("Error generating full report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// In-line images need both specifics and images checked. Turning specifics off forces the
        /// images to the end section.
        /// </summary>
        private void cbObservationSpecifics_CheckedChanged(object sender, EventArgs e)
        {
            // Turning specifics on re-enables in-line only if images are also on. With images off,
            // in-line stays disabled.
            if (_cbObservationSpecifics.Checked)
            {
                if (_cbObsImages.Checked)
                {
                    _rbImagesInLine.Enabled = true;
                }
            }
            else
            {
                _rbImagesInLine.Enabled = false;
                // Both radio buttons share _gbReportOptions, so checking at-back unchecks in-line
                // automatically.
                _rbImagesAtBack.Checked = true;
            }
        }

        /// <summary>
        /// Localise.Dialect is static, so this choice applies to everything localised afterwards,
        /// not only this report.
        /// </summary>
        private void cboxDialect_SelectedIndexChanged(object sender, EventArgs e)
        {
            Localise.Dialect = (string)_cboxDialect.SelectedItem;
        }

        /// <summary>
        /// With images off, neither placement option can be chosen; in-line also depends on
        /// specifics.
        /// </summary>
        private void cbObsImages_CheckedChanged(object sender, EventArgs e)
        {
            if (_cbObsImages.Checked)
            {
                _rbImagesAtBack.Enabled = true;
                _rbImagesInLine.Enabled = _cbObservationSpecifics.Checked;
            }
            else
            {
                _rbImagesAtBack.Enabled = false;
                _rbImagesInLine.Enabled = false;
            }
        }

        private void cboxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also reached through the constructor's Text assignment, before Load.
            SetOptions();
        }

        private void cboxStartNode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also runs when LoadHeaderNodes selects index 0, which is what replaces that method's
            // first end list.
            UpdateEndNodeOptions();
        }

        private void nudGradeStart_ValueChanged(object sender, EventArgs e)
        {
            // AdjustGradeValues sets the other picker's Value, which raises this event again.
            // _bLock makes that nested call return at once.
            AdjustGradeValues();
        }

        private void nudGradeEnd_ValueChanged(object sender, EventArgs e)
        {
            AdjustGradeValues();
        }

        private void cbCancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the options are saved. The button's DialogResult of
            // Cancel would also close a modal dialog on its own.
            Close();
        }

        /// <summary>
        /// Saved on every change, including the programmatic one made during Load.
        /// </summary>
        private void _cBoxCertificateLogo_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.certInReport = _cBoxCertificateLogo.Checked;
            // Saved on every toggle, independently of the save at close.
            Properties.Settings.Default.Save();
        }

        private void butPreview_Click(object sender, EventArgs e)
        {
            // Previews use the same options as "Save As" but write to a temp file.
            GeneratePreviewReport();
        }

        /// <summary>
        /// Runs however the form closes, Close button included, so the current options always
        /// become the next defaults.
        /// </summary>
        private void FrmReportManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveStickyOptions();
        }

        private void UpdateEndNodeOptions()
        {
            try
            {
                // A call made while another is already running returns without rebuilding the
                // list.
                if (!_bLock)
                {
                    _bLock = true;
                    var myParent = (FrmMain)Owner;
                    // Removes both the entries added by LoadHeaderNodes and those from any earlier
                    // start choice.
                    _cboxEndNode.Items.Clear();
                    // A null selection or a non-numeric Tag throws here; the catch only logs it
                    // and leaves the end list cleared.
                    int index = Convert.ToInt32(((ComboboxItem)_cboxStartNode.SelectedItem).Tag);

                    // Only headers at or after the start's HeaderOrder are offered as the end.
                    // index is an int, so the filter is a numeric comparison.
                    foreach (var r in myParent.DsMain.Tables["Headers"].Select(string.Format("HeaderIndex > -1 AND StartRef is not NULL AND HeaderOrder >= {0}", index), "HeaderOrder, HeaderIndex"))
                    {
                        // Rows are filtered on HeaderOrder, not position. For example, a start
                        // with HeaderOrder 4 offers the ends of rows with order 4, 5 and later.
                        _cboxEndNode.Items.Add(new ComboboxItem(string.Format("{0}. {1}", r["HeaderOrder"], r["EndRef"]), r["EndRef"].ToString(), null));
                    }

                    if (_cboxEndNode.Items.Count > 0)
                    {
                        // The last entry is selected, so by default the range runs from the start
                        // to the final header.
                        _cboxEndNode.SelectedIndex = _cboxEndNode.Items.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("Failed to update end node options: " + ex.Message);
            }
            finally
            {
                _bLock = false;
            }
        }

        private void AdjustGradeValues()
        {
            if (!_bLock)
            {
                _bLock = true;

                // Keeps the end grade from falling below the start grade from either side. For
                // example, start 3 with end 1 moves the end to 3, and dropping the end to 1 while
                // start is 3 also puts it back to 3.
                if ((_nudGradeEnd.Value < _nudGradeStart.Value) && (_nudGradeStart.Value <= 5))
                {
                    _nudGradeEnd.Value = _nudGradeStart.Value;
                }
                else if (_nudGradeStart.Value > 5)
                {
                    _nudGradeStart.Value = 5;
                    _nudGradeEnd.Value = 5;
                }

                // Released only after both Value assignments, so the ValueChanged events they
                // raised found the lock set and did nothing.
                _bLock = false;
            }
        }

        private void GeneratePreviewReport()
        {
            var myParent = (FrmMain)Owner;

            // Uses the same start-plus-offset range as the Word path; for example, start index 2
            // with end index 0 gives endHeader 2.
            int startHeader = _cboxStartNode.SelectedIndex;
            // Same start-plus-offset range as GenerateFullReport. The FrmReport arguments below
            // must stay in step with that method, position by position.
            int endHeader = startHeader + _cboxEndNode.SelectedIndex;

            var report = new FrmReport(myParent.ActiveProject, _cboxDialect.SelectedItem.ToString(),
                (int)_nudGradeStart.Value, (int)_nudGradeEnd.Value, startHeader, endHeader,
                _cbObsImages.Checked, _rbImagesAtBack.Checked, _cbSitePlan.Checked, _cboxOrderObs.Text,
                _cboxOrderHeaders.Text, _cbObservationSpecifics.Checked, _cbPipeChart.Checked, false, false,
                _cbOverviewReport.Checked, _cbIncludeDetailPage.Checked, _cBoxLowMemory.Checked, _cBoxCertificateLogo.Checked,
                _cBoxIncludeReportGuide.Checked, customReportPages.Checked);

            // A GUID file name keeps repeated previews from overwriting each other.
            string myTempFile = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.pdf");

            // A GUID-named temp file; each preview writes a new one.
            report.RunHidden(myTempFile);
        }

        private bool IsWordInterop()
        {
            // Starts as true and only changes when creating the Word application throws.
            bool isAvailable = true;
            Microsoft.Office.Interop.Word.Application wordApp = null;

            try
            {
                // Attempt to create an instance of the Word application.
                wordApp = new Microsoft.Office.Interop.Word.Application();
            }
            catch (Exception ex)
            {
                LogError($"Word Interop is not available: {ex.Message}");
                isAvailable = false;
            }
            finally
            {
                // Quit and release the probe instance so no Word process or COM reference outlives
                // the check.
                if (wordApp != null)
                {
                    // Only runs when creation succeeded; a failed probe leaves nothing to quit.
                    wordApp.Quit();
                    if (Marshal.IsComObject(wordApp)) Marshal.FinalReleaseComObject(wordApp);
                }
            }

            return isAvailable;
        }

        #region Logging

        /// <summary>
        /// Log output goes to the console only.
        /// </summary>
        private void LogError(string message)
        {
            // The timestamp uses DateTime.Now's default, culture-dependent format.
            Console.WriteLine($"[ERROR] {DateTime.Now}: {message}");
        }

        private void LogWarning(string message)
        {
            Console.WriteLine($"[WARNING] {DateTime.Now}: {message}");
        }

        #endregion Logging

        /// <summary>
        /// Designer layout. It also sets the defaults used before LoadStickyOptions runs: detail
        /// page, specifics, observation images, pipe chart, site plan, overview and guide are
        /// checked; in-line, disk HTML and MSCC5 are selected; and the Generate caption is
        /// "&amp;Publish" until SetOptions replaces it. Change handlers are hooked for the type,
        /// start node, grades, dialect, specifics, images and certificate controls. The end-node
        /// combo has no handler, so picking an end triggers nothing.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FrmReportManager));
            _gbRange = new GroupBox();
            _cboxEndNode = new ComboBox();
            _cboxStartNode = new ComboBox();
            _nudGradeEnd = new NumericUpDown();
            _label2 = new Label();
            _label1 = new Label();
            _nudGradeStart = new NumericUpDown();
            _label3 = new Label();
            _gbOrdering = new GroupBox();
            _cboxOrderObs = new ComboBox();
            _label6 = new Label();
            _cboxOrderHeaders = new ComboBox();
            _label5 = new Label();
            _cbCancel = new Button();
            _cbGenerate = new Button();
            _cboxType = new ComboBox();
            _label4 = new Label();
            _pictureBox1 = new PictureBox();
            _gbReportOptions = new GroupBox();
            customReportPages = new CheckBox();
            _cBoxIncludeReportGuide = new CheckBox();
            _cBoxCertificateLogo = new CheckBox();
            _cBoxLowMemory = new CheckBox();
            _cbIncludeDetailPage = new CheckBox();
            _cbOverviewReport = new CheckBox();
            _cbObservationSpecifics = new CheckBox();
            _rbImagesAtBack = new RadioButton();
            _rbImagesInLine = new RadioButton();
            _cbPipeChart = new CheckBox();
            _cbObsImages = new CheckBox();
            _cbSitePlan = new CheckBox();
            _gbMailOptions = new GroupBox();
            _cBoxObsImages = new CheckBox();
            _cbLogo = new CheckBox();
            _cbAddress = new CheckBox();
            _printDocument1 = new PrintDocument();
            _gbHtmlOptions = new GroupBox();
            _rbHtmlDisk = new RadioButton();
            _rbHtmlWeb = new RadioButton();
            _gbLocale = new GroupBox();
            _label7 = new Label();
            _cboxDialect = new ComboBox();
            butPreview = new Button();
            _gBoxXml = new GroupBox();
            linkLabel1 = new LinkLabel();
            cBoxNoSpaces = new CheckBox();
            llVideosAndImages = new LinkLabel();
            cBoxUserVVR = new CheckBox();
            cboxPathInclude = new CheckBox();
            groupBox1 = new GroupBox();
            cbIncludeStylesheet = new CheckBox();
            cbIncludeSchema = new CheckBox();
            linkLabel2 = new LinkLabel();
            gbExportStandard = new GroupBox();
            cBoxLoose = new CheckBox();
            rbMSCC4 = new RadioButton();
            rbMSCC5 = new RadioButton();
            _cBoxXmlVideo = new CheckBox();
            _cBoxXmlImages = new CheckBox();
            _gbRange.SuspendLayout();
            ((ISupportInitialize)_nudGradeEnd).BeginInit();
            ((ISupportInitialize)_nudGradeStart).BeginInit();
            _gbOrdering.SuspendLayout();
            ((ISupportInitialize)_pictureBox1).BeginInit();
            _gbReportOptions.SuspendLayout();
            _gbMailOptions.SuspendLayout();
            _gbHtmlOptions.SuspendLayout();
            _gbLocale.SuspendLayout();
            _gBoxXml.SuspendLayout();
            groupBox1.SuspendLayout();
            gbExportStandard.SuspendLayout();
            SuspendLayout();
            // 
            // _gbRange
            // 
            _gbRange.BackColor = SystemColors.ControlLight;
            _gbRange.Controls.Add(_cboxEndNode);
            _gbRange.Controls.Add(_cboxStartNode);
            _gbRange.Controls.Add(_nudGradeEnd);
            _gbRange.Controls.Add(_label2);
            _gbRange.Controls.Add(_label1);
            _gbRange.Controls.Add(_nudGradeStart);
            _gbRange.Controls.Add(_label3);
            _gbRange.FlatStyle = FlatStyle.System;
            _gbRange.Location = new Point(16, 56);
            _gbRange.Name = "_gbRange";
            _gbRange.Size = new Size(560, 56);
            _gbRange.TabIndex = 2;
            _gbRange.TabStop = false;
            _gbRange.Text = "Report Range";
            // 
            // _cboxEndNode
            // 
            _cboxEndNode.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboxEndNode.Location = new Point(152, 32);
            _cboxEndNode.Name = "_cboxEndNode";
            _cboxEndNode.Size = new Size(96, 21);
            _cboxEndNode.TabIndex = 2;
            // 
            // _cboxStartNode
            // 
            _cboxStartNode.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboxStartNode.Location = new Point(16, 32);
            _cboxStartNode.Name = "_cboxStartNode";
            _cboxStartNode.Size = new Size(96, 21);
            _cboxStartNode.TabIndex = 1;
            _cboxStartNode.SelectedIndexChanged += new EventHandler(cboxStartNode_SelectedIndexChanged);
            // 
            // _nudGradeEnd
            // 
            _nudGradeEnd.Location = new Point(392, 32);
            _nudGradeEnd.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            _nudGradeEnd.Name = "_nudGradeEnd";
            _nudGradeEnd.Size = new Size(56, 20);
            _nudGradeEnd.TabIndex = 4;
            _nudGradeEnd.Value = new decimal(new int[] { 5, 0, 0, 0 });
            _nudGradeEnd.ValueChanged += new EventHandler(nudGradeEnd_ValueChanged);
            // 
            // _label2
            // 
            _label2.Location = new Point(120, 32);
            _label2.Name = "_label2";
            _label2.Size = new Size(16, 23);
            _label2.TabIndex = 3;
            _label2.Text = "to";
            // 
            // _label1
            // 
            _label1.FlatStyle = FlatStyle.System;
            _label1.Location = new Point(16, 16);
            _label1.Name = "_label1";
            _label1.Size = new Size(136, 23);
            _label1.TabIndex = 2;
            _label1.Text = "Start node to End node";
            // 
            // _nudGradeStart
            // 
            _nudGradeStart.Location = new Point(304, 32);
            _nudGradeStart.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            _nudGradeStart.Name = "_nudGradeStart";
            _nudGradeStart.Size = new Size(56, 20);
            _nudGradeStart.TabIndex = 3;
            _nudGradeStart.ValueChanged += new EventHandler(nudGradeStart_ValueChanged);
            // 
            // _label3
            // 
            _label3.FlatStyle = FlatStyle.System;
            _label3.Location = new Point(304, 16);
            _label3.Name = "_label3";
            _label3.Size = new Size(216, 24);
            _label3.TabIndex = 5;
            _label3.Text = "Report only Observations Of Severity";
            // 
            // _gbOrdering
            // 
            _gbOrdering.BackColor = SystemColors.ControlLight;
            _gbOrdering.Controls.Add(_cboxOrderObs);
            _gbOrdering.Controls.Add(_label6);
            _gbOrdering.Controls.Add(_cboxOrderHeaders);
            _gbOrdering.Controls.Add(_label5);
            _gbOrdering.FlatStyle = FlatStyle.System;
            _gbOrdering.Location = new Point(280, 120);
            _gbOrdering.Name = "_gbOrdering";
            _gbOrdering.Size = new Size(296, 97);
            _gbOrdering.TabIndex = 3;
            _gbOrdering.TabStop = false;
            _gbOrdering.Text = "Ordering";
            // 
            // _cboxOrderObs
            // 
            _cboxOrderObs.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboxOrderObs.Items.AddRange(new object[] { "Position", "Observation Index", "Code" });
            _cboxOrderObs.Location = new Point(16, 71);
            _cboxOrderObs.Name = "_cboxOrderObs";
            _cboxOrderObs.Size = new Size(264, 21);
            _cboxOrderObs.TabIndex = 2;
            // 
            // _label6
            // 
            _label6.Location = new Point(16, 55);
            _label6.Name = "_label6";
            _label6.Size = new Size(136, 16);
            _label6.TabIndex = 2;
            _label6.Text = "Order Observations By:";
            // 
            // _cboxOrderHeaders
            // 
            _cboxOrderHeaders.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboxOrderHeaders.Items.AddRange(new object[]
            {
                "Header Order", "Header Index", "Location", "Road", "Start Ref", "End Ref", "Start Node Type",
                "End Node Type", "Flow", "Weather", "Length", "Width", "Lining", "Shape", "Material", "Use",
                "Purpose", "Job Number"
            });
            _cboxOrderHeaders.Location = new Point(16, 31);
            _cboxOrderHeaders.Name = "_cboxOrderHeaders";
            _cboxOrderHeaders.Size = new Size(264, 21);
            _cboxOrderHeaders.TabIndex = 1;
            // 
            // _label5
            // 
            _label5.Location = new Point(16, 15);
            _label5.Name = "_label5";
            _label5.Size = new Size(112, 16);
            _label5.TabIndex = 0;
            _label5.Text = "Order Lines By:";
            // 
            // _cbCancel
            // 
            _cbCancel.DialogResult = DialogResult.Cancel;
            _cbCancel.FlatStyle = FlatStyle.System;
            _cbCancel.Location = new Point(496, 643);
            _cbCancel.Name = "_cbCancel";
            _cbCancel.Size = new Size(75, 23);
            _cbCancel.TabIndex = 5;
            _cbCancel.Text = "&Close";
            _cbCancel.Click += new EventHandler(cbCancel_Click);
            // 
            // _cbGenerate
            // 
            _cbGenerate.FlatStyle = FlatStyle.System;
            _cbGenerate.Location = new Point(408, 643);
            _cbGenerate.Name = "_cbGenerate";
            _cbGenerate.Size = new Size(75, 23);
            _cbGenerate.TabIndex = 4;
            _cbGenerate.Text = "&Publish";
            _cbGenerate.Click += new EventHandler(cbGenerate_Click);
            // 
            // _cboxType
            // 
            _cboxType.DropDownStyle = ComboBoxStyle.DropDownList;
            _cboxType.Items.AddRange(new object[] { "Full Report", "HTML", "Word Report", "XML" });
            _cboxType.Location = new Point(96, 24);
            _cboxType.Name = "_cboxType";
            _cboxType.Size = new Size(224, 21);
            _cboxType.TabIndex = 1;
            _cboxType.SelectedIndexChanged += new EventHandler(cboxType_SelectedIndexChanged);
            // 
            // _label4
            // 
            _label4.Location = new Point(16, 24);
            _label4.Name = "_label4";
            _label4.Size = new Size(80, 24);
            _label4.TabIndex = 5;
            _label4.Text = "Report Type";
            // 
            // _pictureBox1
            // 
            _pictureBox1.Image = Properties.Resources.lorvolia300;
            _pictureBox1.Location = new Point(19, 616);
            _pictureBox1.Name = "_pictureBox1";
            _pictureBox1.Size = new Size(185, 50);
            _pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            _pictureBox1.TabIndex = 6;
            _pictureBox1.TabStop = false;
            // 
            // _gbReportOptions
            // 
            _gbReportOptions.Controls.Add(customReportPages);
            _gbReportOptions.Controls.Add(_cBoxIncludeReportGuide);
            _gbReportOptions.Controls.Add(_cBoxCertificateLogo);
            _gbReportOptions.Controls.Add(_cBoxLowMemory);
            _gbReportOptions.Controls.Add(_cbIncludeDetailPage);
            _gbReportOptions.Controls.Add(_cbOverviewReport);
            _gbReportOptions.Controls.Add(_cbObservationSpecifics);
            _gbReportOptions.Controls.Add(_rbImagesAtBack);
            _gbReportOptions.Controls.Add(_rbImagesInLine);
            _gbReportOptions.Controls.Add(_cbPipeChart);
            _gbReportOptions.Controls.Add(_cbObsImages);
            _gbReportOptions.Controls.Add(_cbSitePlan);
            _gbReportOptions.FlatStyle = FlatStyle.System;
            _gbReportOptions.Location = new Point(16, 120);
            _gbReportOptions.Name = "_gbReportOptions";
            _gbReportOptions.Size = new Size(256, 298);
            _gbReportOptions.TabIndex = 8;
            _gbReportOptions.TabStop = false;
            _gbReportOptions.Text = "Report Options";
            // 
            // customReportPages
            // 
            customReportPages.FlatStyle = FlatStyle.System;
            customReportPages.Location = new Point(8, 239);
            customReportPages.Name = "customReportPages";
            customReportPages.Size = new Size(240, 16);
            customReportPages.TabIndex = 17;
            customReportPages.Text = "Include Custom Report Pages";
            // 
            // _cBoxIncludeReportGuide
            // 
            _cBoxIncludeReportGuide.Checked = true;
            _cBoxIncludeReportGuide.CheckState = CheckState.Checked;
            _cBoxIncludeReportGuide.FlatStyle = FlatStyle.System;
            _cBoxIncludeReportGuide.Location = new Point(8, 217);
            _cBoxIncludeReportGuide.Name = "_cBoxIncludeReportGuide";
            _cBoxIncludeReportGuide.Size = new Size(240, 16);
            _cBoxIncludeReportGuide.TabIndex = 16;
            _cBoxIncludeReportGuide.Text = "Include Report Guide";
            // 
            // _cBoxCertificateLogo
            // 
            _cBoxCertificateLogo.FlatStyle = FlatStyle.System;
            _cBoxCertificateLogo.Location = new Point(8, 195);
            _cBoxCertificateLogo.Name = "_cBoxCertificateLogo";
            _cBoxCertificateLogo.Size = new Size(240, 16);
            _cBoxCertificateLogo.TabIndex = 15;
            _cBoxCertificateLogo.Text = "Include Surveyor Certificate Image";
            _cBoxCertificateLogo.CheckedChanged += new EventHandler(_cBoxCertificateLogo_CheckedChanged);
            // 
            // _cBoxLowMemory
            // 
            _cBoxLowMemory.FlatStyle = FlatStyle.System;
            _cBoxLowMemory.Location = new Point(8, 261);
            _cBoxLowMemory.Name = "_cBoxLowMemory";
            _cBoxLowMemory.Size = new Size(240, 16);
            _cBoxLowMemory.TabIndex = 14;
            _cBoxLowMemory.Text = "Remove Pipe Chart Backgrounds (low memory)";
            // 
            // _cbIncludeDetailPage
            // 
            _cbIncludeDetailPage.Checked = true;
            _cbIncludeDetailPage.CheckState = CheckState.Checked;
            _cbIncludeDetailPage.FlatStyle = FlatStyle.System;
            _cbIncludeDetailPage.Location = new Point(8, 19);
            _cbIncludeDetailPage.Name = "_cbIncludeDetailPage";
            _cbIncludeDetailPage.Size = new Size(240, 16);
            _cbIncludeDetailPage.TabIndex = 13;
            _cbIncludeDetailPage.Text = "Include Detail Page";
            // 
            // _cbOverviewReport
            // 
            _cbOverviewReport.Checked = true;
            _cbOverviewReport.CheckState = CheckState.Checked;
            _cbOverviewReport.FlatStyle = FlatStyle.System;
            _cbOverviewReport.Location = new Point(8, 151);
            _cbOverviewReport.Name = "_cbOverviewReport";
            _cbOverviewReport.Size = new Size(240, 16);
            _cbOverviewReport.TabIndex = 12;
            _cbOverviewReport.Text = "Include Header Overview Report";
            // 
            // _cbObservationSpecifics
            // 
            _cbObservationSpecifics.Checked = true;
            _cbObservationSpecifics.CheckState = CheckState.Checked;
            _cbObservationSpecifics.FlatStyle = FlatStyle.System;
            _cbObservationSpecifics.Location = new Point(8, 41);
            _cbObservationSpecifics.Name = "_cbObservationSpecifics";
            _cbObservationSpecifics.Size = new Size(240, 16);
            _cbObservationSpecifics.TabIndex = 11;
            _cbObservationSpecifics.Text = "Include Observation Specifics";
            _cbObservationSpecifics.CheckedChanged += new EventHandler(cbObservationSpecifics_CheckedChanged);
            // 
            // _rbImagesAtBack
            // 
            _rbImagesAtBack.Location = new Point(40, 102);
            _rbImagesAtBack.Name = "_rbImagesAtBack";
            _rbImagesAtBack.Size = new Size(208, 24);
            _rbImagesAtBack.TabIndex = 10;
            _rbImagesAtBack.Text = "As Section at End of Report";
            // 
            // _rbImagesInLine
            // 
            _rbImagesInLine.Checked = true;
            _rbImagesInLine.Location = new Point(40, 80);
            _rbImagesInLine.Name = "_rbImagesInLine";
            _rbImagesInLine.Size = new Size(208, 24);
            _rbImagesInLine.TabIndex = 9;
            _rbImagesInLine.TabStop = true;
            _rbImagesInLine.Text = "In Line With Observation Specifics";
            // 
            // _cbPipeChart
            // 
            _cbPipeChart.Checked = true;
            _cbPipeChart.CheckState = CheckState.Checked;
            _cbPipeChart.FlatStyle = FlatStyle.System;
            _cbPipeChart.Location = new Point(8, 173);
            _cbPipeChart.Name = "_cbPipeChart";
            _cbPipeChart.Size = new Size(240, 16);
            _cbPipeChart.TabIndex = 8;
            _cbPipeChart.Text = "Include Pipe Chart";
            // 
            // _cbObsImages
            // 
            _cbObsImages.Checked = true;
            _cbObsImages.CheckState = CheckState.Checked;
            _cbObsImages.FlatStyle = FlatStyle.System;
            _cbObsImages.Location = new Point(8, 63);
            _cbObsImages.Name = "_cbObsImages";
            _cbObsImages.Size = new Size(240, 16);
            _cbObsImages.TabIndex = 5;
            _cbObsImages.Text = "Include Observation Images";
            _cbObsImages.CheckedChanged += new EventHandler(cbObsImages_CheckedChanged);
            // 
            // _cbSitePlan
            // 
            _cbSitePlan.Checked = true;
            _cbSitePlan.CheckState = CheckState.Checked;
            _cbSitePlan.FlatStyle = FlatStyle.System;
            _cbSitePlan.Location = new Point(8, 129);
            _cbSitePlan.Name = "_cbSitePlan";
            _cbSitePlan.Size = new Size(240, 16);
            _cbSitePlan.TabIndex = 4;
            _cbSitePlan.Text = "Include Site Plan Image";
            // 
            // _gbMailOptions
            // 
            _gbMailOptions.Controls.Add(_cBoxObsImages);
            _gbMailOptions.Controls.Add(_cbLogo);
            _gbMailOptions.Controls.Add(_cbAddress);
            _gbMailOptions.FlatStyle = FlatStyle.System;
            _gbMailOptions.Location = new Point(280, 219);
            _gbMailOptions.Name = "_gbMailOptions";
            _gbMailOptions.Size = new Size(296, 81);
            _gbMailOptions.TabIndex = 9;
            _gbMailOptions.TabStop = false;
            _gbMailOptions.Text = "Word Report Options";
            // 
            // _cBoxObsImages
            // 
            _cBoxObsImages.Checked = true;
            _cBoxObsImages.CheckState = CheckState.Checked;
            _cBoxObsImages.FlatStyle = FlatStyle.System;
            _cBoxObsImages.Location = new Point(8, 59);
            _cBoxObsImages.Name = "_cBoxObsImages";
            _cBoxObsImages.Size = new Size(240, 16);
            _cBoxObsImages.TabIndex = 2;
            _cBoxObsImages.Text = "Include Observation Images";
            // 
            // _cbLogo
            // 
            _cbLogo.Checked = true;
            _cbLogo.CheckState = CheckState.Checked;
            _cbLogo.FlatStyle = FlatStyle.System;
            _cbLogo.Location = new Point(8, 37);
            _cbLogo.Name = "_cbLogo";
            _cbLogo.Size = new Size(240, 16);
            _cbLogo.TabIndex = 1;
            _cbLogo.Text = "Include Contractor Logo";
            // 
            // _cbAddress
            // 
            _cbAddress.Checked = true;
            _cbAddress.CheckState = CheckState.Checked;
            _cbAddress.FlatStyle = FlatStyle.System;
            _cbAddress.Location = new Point(8, 16);
            _cbAddress.Name = "_cbAddress";
            _cbAddress.Size = new Size(240, 16);
            _cbAddress.TabIndex = 0;
            _cbAddress.Text = "Include Contractor Address";
            // 
            // _gbHtmlOptions
            // 
            _gbHtmlOptions.Controls.Add(_rbHtmlDisk);
            _gbHtmlOptions.Controls.Add(_rbHtmlWeb);
            _gbHtmlOptions.FlatStyle = FlatStyle.System;
            _gbHtmlOptions.Location = new Point(278, 306);
            _gbHtmlOptions.Name = "_gbHtmlOptions";
            _gbHtmlOptions.Size = new Size(296, 53);
            _gbHtmlOptions.TabIndex = 11;
            _gbHtmlOptions.TabStop = false;
            _gbHtmlOptions.Text = "HTML Options";
            // 
            // _rbHtmlDisk
            // 
            _rbHtmlDisk.AutoSize = true;
            _rbHtmlDisk.Checked = true;
            _rbHtmlDisk.FlatStyle = FlatStyle.System;
            _rbHtmlDisk.Location = new Point(8, 19);
            _rbHtmlDisk.Name = "_rbHtmlDisk";
            _rbHtmlDisk.Size = new Size(117, 18);
            _rbHtmlDisk.TabIndex = 1;
            _rbHtmlDisk.TabStop = true;
            _rbHtmlDisk.Text = "Generate For Disk";
            _rbHtmlDisk.UseVisualStyleBackColor = true;
            // 
            // _rbHtmlWeb
            // 
            _rbHtmlWeb.AutoSize = true;
            _rbHtmlWeb.FlatStyle = FlatStyle.System;
            _rbHtmlWeb.Location = new Point(138, 19);
            _rbHtmlWeb.Name = "_rbHtmlWeb";
            _rbHtmlWeb.Size = new Size(119, 18);
            _rbHtmlWeb.TabIndex = 0;
            _rbHtmlWeb.Text = "Generate For Web";
            _rbHtmlWeb.UseVisualStyleBackColor = true;
            // 
            // _gbLocale
            // 
            _gbLocale.Controls.Add(_label7);
            _gbLocale.Controls.Add(_cboxDialect);
            _gbLocale.FlatStyle = FlatStyle.System;
            _gbLocale.Location = new Point(280, 372);
            _gbLocale.Name = "_gbLocale";
            _gbLocale.Size = new Size(294, 46);
            _gbLocale.TabIndex = 14;
            _gbLocale.TabStop = false;
            _gbLocale.Text = "Language Options";
            // 
            // _label7
            // 
            _label7.AutoSize = true;
            _label7.Location = new Point(16, 26);
            _label7.Name = "_label7";
            _label7.Size = new Size(40, 13);
            _label7.TabIndex = 1;
            _label7.Text = "Dialect";
            // 
            // _cboxDialect
            // 
            _cboxDialect.FormattingEnabled = true;
            _cboxDialect.Items.AddRange(new object[] { "UK English", "US English" });
            _cboxDialect.Location = new Point(62, 19);
            _cboxDialect.Name = "_cboxDialect";
            _cboxDialect.Size = new Size(217, 21);
            _cboxDialect.TabIndex = 0;
            _cboxDialect.Text = "UK English";
            _cboxDialect.SelectedIndexChanged += new EventHandler(cboxDialect_SelectedIndexChanged);
            // 
            // butPreview
            // 
            butPreview.Enabled = false;
            butPreview.Location = new Point(320, 643);
            butPreview.Name = "butPreview";
            butPreview.Size = new Size(75, 23);
            butPreview.TabIndex = 15;
            butPreview.Text = "Preview";
            butPreview.UseVisualStyleBackColor = true;
            butPreview.Click += new EventHandler(butPreview_Click);
            // 
            // _gBoxXml
            // 
            _gBoxXml.Controls.Add(linkLabel1);
            _gBoxXml.Controls.Add(cBoxNoSpaces);
            _gBoxXml.Controls.Add(llVideosAndImages);
            _gBoxXml.Controls.Add(cBoxUserVVR);
            _gBoxXml.Controls.Add(cboxPathInclude);
            _gBoxXml.Controls.Add(groupBox1);
            _gBoxXml.Controls.Add(gbExportStandard);
            _gBoxXml.Controls.Add(_cBoxXmlVideo);
            _gBoxXml.Controls.Add(_cBoxXmlImages);
            _gBoxXml.Location = new Point(18, 431);
            _gBoxXml.Name = "_gBoxXml";
            _gBoxXml.Size = new Size(559, 179);
            _gBoxXml.TabIndex = 16;
            _gBoxXml.TabStop = false;
            _gBoxXml.Text = "XML Options";
            // 
            // linkLabel1
            // 
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new Point(6, 83);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(98, 13);
            linkLabel1.TabIndex = 2;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "About XML Exports";
            // 
            // cBoxNoSpaces
            // 
            cBoxNoSpaces.AutoSize = true;
            cBoxNoSpaces.FlatStyle = FlatStyle.System;
            cBoxNoSpaces.Location = new Point(6, 106);
            cBoxNoSpaces.Name = "cBoxNoSpaces";
            cBoxNoSpaces.Size = new Size(245, 18);
            cBoxNoSpaces.TabIndex = 7;
            cBoxNoSpaces.Text = "Replace spaces in filenames with underscore";
            cBoxNoSpaces.UseVisualStyleBackColor = true;
            // 
            // llVideosAndImages
            // 
            llVideosAndImages.AutoSize = true;
            llVideosAndImages.Location = new Point(424, 153);
            llVideosAndImages.Name = "llVideosAndImages";
            llVideosAndImages.Size = new Size(120, 13);
            llVideosAndImages.TabIndex = 6;
            llVideosAndImages.TabStop = true;
            llVideosAndImages.Text = "About Assets and Paths";
            // 
            // cBoxUserVVR
            // 
            cBoxUserVVR.AutoSize = true;
            cBoxUserVVR.Location = new Point(6, 153);
            cBoxUserVVR.Name = "cBoxUserVVR";
            cBoxUserVVR.Size = new Size(321, 17);
            cBoxUserVVR.TabIndex = 5;
            cBoxUserVVR.Text = "Use VVR (Observation) to store video paths at first observation";
            cBoxUserVVR.UseVisualStyleBackColor = true;
            // 
            // cboxPathInclude
            // 
            cboxPathInclude.AutoSize = true;
            cboxPathInclude.Checked = true;
            cboxPathInclude.CheckState = CheckState.Checked;
            cboxPathInclude.Location = new Point(6, 130);
            cboxPathInclude.Name = "cboxPathInclude";
            cboxPathInclude.Size = new Size(338, 17);
            cboxPathInclude.TabIndex = 4;
            cboxPathInclude.Text = "Include relative path with filename when exporting video or images";
            cboxPathInclude.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(cbIncludeStylesheet);
            groupBox1.Controls.Add(cbIncludeSchema);
            groupBox1.Controls.Add(linkLabel2);
            groupBox1.Location = new Point(314, 10);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(239, 86);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "Schema and Stylesheet";
            // 
            // cbIncludeStylesheet
            // 
            cbIncludeStylesheet.AutoSize = true;
            cbIncludeStylesheet.Location = new Point(22, 43);
            cbIncludeStylesheet.Name = "cbIncludeStylesheet";
            cbIncludeStylesheet.Size = new Size(190, 17);
            cbIncludeStylesheet.TabIndex = 4;
            cbIncludeStylesheet.Text = "Include WRC Stylesheet reference";
            cbIncludeStylesheet.UseVisualStyleBackColor = true;
            // 
            // cbIncludeSchema
            // 
            cbIncludeSchema.AutoSize = true;
            cbIncludeSchema.Location = new Point(22, 19);
            cbIncludeSchema.Name = "cbIncludeSchema";
            cbIncludeSchema.Size = new Size(185, 17);
            cbIncludeSchema.TabIndex = 3;
            cbIncludeSchema.Text = "Include WRC Schema Reference";
            cbIncludeSchema.UseVisualStyleBackColor = true;
            // 
            // linkLabel2
            // 
            linkLabel2.AutoSize = true;
            linkLabel2.Location = new Point(43, 70);
            linkLabel2.Name = "linkLabel2";
            linkLabel2.Size = new Size(160, 13);
            linkLabel2.TabIndex = 2;
            linkLabel2.TabStop = true;
            linkLabel2.Text = "About Schemas and Stylesheets";
            // 
            // gbExportStandard
            // 
            gbExportStandard.Controls.Add(cBoxLoose);
            gbExportStandard.Controls.Add(rbMSCC4);
            gbExportStandard.Controls.Add(rbMSCC5);
            gbExportStandard.Location = new Point(106, 10);
            gbExportStandard.Name = "gbExportStandard";
            gbExportStandard.Size = new Size(198, 90);
            gbExportStandard.TabIndex = 2;
            gbExportStandard.TabStop = false;
            gbExportStandard.Text = "Standard";
            // 
            // cBoxLoose
            // 
            cBoxLoose.AutoSize = true;
            cBoxLoose.Checked = true;
            cBoxLoose.CheckState = CheckState.Checked;
            cBoxLoose.FlatStyle = FlatStyle.System;
            cBoxLoose.Location = new Point(54, 65);
            cBoxLoose.Name = "cBoxLoose";
            cBoxLoose.Size = new Size(128, 18);
            cBoxLoose.TabIndex = 2;
            cBoxLoose.Text = "Allow Loose MSCC4";
            cBoxLoose.UseVisualStyleBackColor = true;
            // 
            // rbMSCC4
            // 
            rbMSCC4.AutoSize = true;
            rbMSCC4.Location = new Point(16, 44);
            rbMSCC4.Name = "rbMSCC4";
            rbMSCC4.Size = new Size(158, 17);
            rbMSCC4.TabIndex = 1;
            rbMSCC4.Text = "MSCC4 (From MSCC5 Data)";
            rbMSCC4.UseVisualStyleBackColor = true;
            // 
            // rbMSCC5
            // 
            rbMSCC5.AutoSize = true;
            rbMSCC5.Checked = true;
            rbMSCC5.Location = new Point(16, 20);
            rbMSCC5.Name = "rbMSCC5";
            rbMSCC5.Size = new Size(143, 17);
            rbMSCC5.TabIndex = 0;
            rbMSCC5.TabStop = true;
            rbMSCC5.Text = "MSCC5 (Lorvolia Native)";
            rbMSCC5.UseVisualStyleBackColor = true;
            // 
            // _cBoxXmlVideo
            // 
            _cBoxXmlVideo.AutoSize = true;
            _cBoxXmlVideo.FlatStyle = FlatStyle.System;
            _cBoxXmlVideo.Location = new Point(6, 59);
            _cBoxXmlVideo.Name = "_cBoxXmlVideo";
            _cBoxXmlVideo.Size = new Size(92, 18);
            _cBoxXmlVideo.TabIndex = 1;
            _cBoxXmlVideo.Text = "Export Video";
            _cBoxXmlVideo.UseVisualStyleBackColor = true;
            // 
            // _cBoxXmlImages
            // 
            _cBoxXmlImages.AutoSize = true;
            _cBoxXmlImages.FlatStyle = FlatStyle.System;
            _cBoxXmlImages.Location = new Point(6, 32);
            _cBoxXmlImages.Name = "_cBoxXmlImages";
            _cBoxXmlImages.Size = new Size(99, 18);
            _cBoxXmlImages.TabIndex = 0;
            _cBoxXmlImages.Text = "Export Images";
            _cBoxXmlImages.UseVisualStyleBackColor = true;
            // 
            // FrmReportManager
            // 
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = _cbCancel;
            ClientSize = new Size(589, 667);
            Controls.Add(_gBoxXml);
            Controls.Add(butPreview);
            Controls.Add(_gbLocale);
            Controls.Add(_gbHtmlOptions);
            Controls.Add(_gbMailOptions);
            Controls.Add(_gbReportOptions);
            Controls.Add(_pictureBox1);
            Controls.Add(_label4);
            Controls.Add(_cboxType);
            Controls.Add(_cbGenerate);
            Controls.Add(_cbCancel);
            Controls.Add(_gbOrdering);
            Controls.Add(_gbRange);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "FrmReportManager";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Report Manager";
            FormClosing += new FormClosingEventHandler(FrmReportManager_FormClosing);
            Load += new EventHandler(frmReportManager_Load);
            _gbRange.ResumeLayout(false);
            ((ISupportInitialize)_nudGradeEnd).EndInit();
            ((ISupportInitialize)_nudGradeStart).EndInit();
            _gbOrdering.ResumeLayout(false);
            ((ISupportInitialize)_pictureBox1).EndInit();
            _gbReportOptions.ResumeLayout(false);
            _gbMailOptions.ResumeLayout(false);
            _gbHtmlOptions.ResumeLayout(false);
            _gbHtmlOptions.PerformLayout();
            _gbLocale.ResumeLayout(false);
            _gbLocale.PerformLayout();
            _gBoxXml.ResumeLayout(false);
            _gBoxXml.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            gbExportStandard.ResumeLayout(false);
            gbExportStandard.PerformLayout();
            ResumeLayout(false);
        }
    }
}
