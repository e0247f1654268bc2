/*
 * Handles parts of the main window of a survey-project application: exporting the observation
 * picture, managing contractors, filling the summary labels, the code list, the pipeline diagram
 * and the grade counts, storing comment edits, and tidying up when the form closes. Most methods
 * read or write the shared DsMain data set, using its "Headers" and "Observations" tables. They
 * also use DsObs, whose "Codes" table gives each code's grade and start/end-node flags. ActivePrj
 * and ActiveHeaderIndex pick the project and header rows involved. Methods that background work
 * may call move themselves onto the UI thread with Invoke before touching any control. Menu items
 * often reuse button handlers through PerformClick, so both routes run the same code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using USDigital;
using velteDor;
using static Lorvolia.Utils;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Lorvolia
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Exports the picture shown in _pbObservation to a file the user picks; any failure,
        /// including a failed save, ends in an error message box rather than an exception.
        /// </summary>
        private void cbImageExport_Click(object sender, EventArgs e)
        {
            try
            {
                // With no image loaded, no dialog opens and only a warning is shown.
                if (_pbObservation.Image != null)
                {
                    // Create SaveFileDialog
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    // Filter index 1 is JPEG and index 2 is BMP; the suggested name defaults to
                    // JPEG.
                    saveFileDialog.Filter = "JPEG Image|*.jpg|BMP Image|*.bmp";
                    // Starts in the folder last remembered for the "image" category; after a
                    // successful save, UpdateSavePath records the new location.
                    saveFileDialog.InitialDirectory = SaveLocation.SaveFolder("image");
                    saveFileDialog.FileName = "exported.jpg";

                    // Passing this as owner keeps the dialog modal over the main form.
                    if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // Determine the image format based on file extension
                        ImageFormat imageFormat = Path.GetExtension(saveFileDialog.FileName).ToLower() == ".jpg" ? ImageFormat.Jpeg : ImageFormat.Bmp;

                        // Save the image in the selected format
                        using (Bitmap bmp = new Bitmap(_pbObservation.Image))
                        {
                            // Only an extension of exactly ".jpg" (any case) picks JPEG; every
                            // other extension, ".jpeg" included, is written as BMP. The save runs
                            // on a fresh Bitmap copy of the displayed image, and the using block
                            // disposes that copy.
                            if (imageFormat == ImageFormat.Jpeg)
                            {
                                // JPEG goes through SaveJpeg so quality can be set explicitly (90
                                // of 100) instead of relying on the encoder default.
                                SaveJpeg(bmp, saveFileDialog.FileName, 90);
                            }
                            else
                            {
                                // For BMP the plain Save overload with the chosen format is
                                // enough.
                                bmp.Save(saveFileDialog.FileName, imageFormat);
                            }
                        }

                        // Runs only after a successful save, so a failed write never changes the
                        // remembered folder.
                        SaveLocation.UpdateSavePath("image", saveFileDialog.FileName);
                        MessageBox.Show("Image saved successfully!", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("No image to export.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Error saving image: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes an image as JPEG at a given quality from 0 to 100; a value outside that range
        /// throws ArgumentOutOfRangeException before any file is touched.
        /// </summary>
        private void SaveJpeg(System.Drawing.Image image, string path, int quality)
        {
            // Validate image and quality
            if (quality < 0 || quality > 100)
                throw new ArgumentOutOfRangeException("quality must be between 0 and 100.");

            // Get ImageCodecInfo for JPEG
            System.Drawing.Imaging.EncoderParameter qualityParam = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
            // Finds the installed JPEG encoder by MIME type; the quality setting can only be
            // passed through an encoder-specific Save overload.
            System.Drawing.Imaging.ImageCodecInfo jpegCodec = GetEncoderInfo("image/jpeg");

            // Create EncoderParameters
            System.Drawing.Imaging.EncoderParameters encoderParams = new System.Drawing.Imaging.EncoderParameters(1);
            // The parameter array was created with room for exactly one entry, the quality.
            encoderParams.Param[0] = qualityParam;

            // Save with encoder
            image.Save(path, jpegCodec, encoderParams);
        }

        /// <summary>
        /// Returns the first installed GDI+ encoder whose MIME type matches exactly
        /// (case-sensitive), or null when none matches.
        /// </summary>
        private System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            return System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders()
                .FirstOrDefault(codec => codec.MimeType == mimeType);
        }
        private void mnuContractor_Click(object sender, EventArgs e)
        {
            ShowContractorManager();
        }

        /// <summary>
        /// Opens the contractor manager as a modal dialog. Because ShowDialog blocks,
        /// SetSurveyorToAllHeaders runs only once the dialog has closed.
        /// </summary>
        public void ShowContractorManager()
        {
            FrmContractManager frmContractManager = new FrmContractManager();

            frmContractManager.ShowDialog(this);

            SetSurveyorToAllHeaders();
        }

        /// <summary>
        /// Refreshes the summary labels: today's date, customer, site and contractor of ActivePrj,
        /// and the window title. skipInvokeCheck is true only on the re-entry made from Invoke.
        /// </summary>
        private void RefreshSummary(bool skipInvokeCheck = false)
        {
            LogDebug("Starting RefreshSummary");
            
            // Check if we need to switch to UI thread, but skip if we're already switching
            if (!skipInvokeCheck && this.InvokeRequired)
            {
                LogDebug("InvokeRequired in RefreshSummary, re-invoking on UI thread");
                // Use Invoke directly with a lambda that calls this method again
                this.Invoke(new Action(() => 
                {
                    // Invoke blocks the calling thread until this UI-thread call finishes, so the
                    // caller still sees the labels updated on return.
                    RefreshSummary(true); // Skip invoke check on re-invocation
                }));
                return;
            }

            try
            {
                LogDebug("Updating date label");
                // The format gives no leading zeros; for example, 5 March 2024 shows as 5/3/2024.
                _lbDate.Text = DateTime.Today.ToString(@"d/M/yyyy");

                LogDebug("Getting contractor count");
                ArrayList ContractorNames = new ArrayList();
                // Fills the list with Contractor objects; the loop below casts each element to
                // Contractor.
                DataManager.GetContractorCount(ref ContractorNames);

                LogDebug("Getting project specifics");
                DataSet dsProject = new DataSet();
                DataManager.GetProjectSpecifics(ActivePrj, ref dsProject);

                LogDebug("Updating customer and site labels");
                // Assumes the Client, Site and Project tables each have at least a first row; if
                // one is empty, the catch below runs and the contractor label becomes "Unknown".
                _lbCustomer.Text = dsProject.Tables["Client"].Rows[0]["Name"].ToString();
                _lbSite.Text = dsProject.Tables["Site"].Rows[0]["Name"].ToString();

                LogDebug("Finding matching contractor");
                // The second column of the project row holds the contractor index; it is compared
                // as a string with each contractor's NIndex.
                string strCont = dsProject.Tables["Project"].Rows[0].ItemArray[1].ToString();
                // Stops at the first match; if none matches, _lbContractor keeps whatever text it
                // already had.
                foreach (Contractor contractor in ContractorNames)
                {
                    if (contractor.NIndex.ToString() == strCont)
                    {
                        _lbContractor.Text = contractor.StrName;
                        LogDebug("Matched contractor: " + contractor.StrName);
                        break;
                    }
                }

                // The title is rewritten only when IsZendefen is false.
                if (IsZendefen == false)
                {
                    LogDebug("Updating form title");
                    this.Text = "Lorvolia :- (" + ActivePrj.StrName + ") : " + ActivePrj.StrLocation;
                }
            }
            catch (Exception ex)
            {
                // An error is logged, not rethrown, so a bad project record leaves the form
                // usable.
                LogError("Error in RefreshSummary: " + ex.Message);
                _lbContractor.Text = "Unknown";
            }
            
            LogDebug("Completed RefreshSummary");
        }

        // edit new item header & DsMain table
        private void cbNewHeader_Click(object sender, EventArgs e)
        {
            // -1 is the argument passed to NewHeader when the new-header button is clicked.
            NewHeader(-1);
        }

        /// <summary>
        /// Populates the observation list with codes from the observation dataset
        /// </summary>
        private void PopulateObservationList(bool skipInvokeCheck = false)
        {
            // Logs the item count before any thread switch, so this line can run on the calling
            // thread.
            LogDebug($"Starting PopulateObservationList. Item count before: {_lbCodes.Items.Count}");

            // Check if we need to switch to UI thread, but skip if we're already switching
            if (!skipInvokeCheck && this.InvokeRequired)
            {
                LogDebug("InvokeRequired in PopulateObservationList, re-invoking on UI thread");
                // Use Invoke directly with a lambda that calls this method again
                this.Invoke(new Action(() =>
                {
                    // Re-entry on the UI thread with the check skipped; Invoke waits for it to
                    // finish.
                    PopulateObservationList(true); // Skip invoke check on re-invocation
                }));
                return;
            }

            // Print diagnostic info about the control
            LogDebug($"_lbCodes is null: {_lbCodes == null}");
            LogDebug($"_lbCodes is disposed: {_lbCodes?.IsDisposed ?? true}");
            LogDebug($"_lbCodes is visible: {_lbCodes?.Visible ?? false}");
            LogDebug($"_lbCodes parent is visible: {_lbCodes?.Parent?.Visible ?? false}");

            try
            {
                // Clears the list before BeginUpdate, then adds items without repainting until
                // EndUpdate.
                _lbCodes.Items.Clear();
                _lbCodes.BeginUpdate();

                int count = 0;
                // Lists each code of DsObs "Codes" that is neither a start node nor an end node.
                // Deleted rows are skipped first, because reading a deleted row's fields throws.
                foreach (DataRow dr in DsObs.Tables["Codes"].Rows)
                {
                    if (dr.RowState != DataRowState.Deleted)
                    {
                        // Casting to bool throws if either flag is DBNull; the catch then logs the
                        // error with its stack trace.
                        if ((bool)dr["StartNode"] == false && (bool)dr["EndNode"] == false)
                        {
                            _lbCodes.Items.Add(dr["Code"].ToString());
                            count++;
                            LogDebug($"Added code: {dr["Code"]}");
                        }
                    }
                }

                LogDebug($"Added {count} items to _lbCodes");
                // Setting Sorted after filling sorts the existing items alphabetically by their
                // code text.
                _lbCodes.Sorted = true;
                _lbCodes.EndUpdate();

                // Verify items were added after sorting
                LogDebug($"First item in _lbCodes: {(_lbCodes.Items.Count > 0 ? _lbCodes.Items[0].ToString() : "No items")}");
            }
            catch (Exception ex)
            {
                LogError($"Error in PopulateObservationList: {ex.Message}");
                LogError($"Stack trace: {ex.StackTrace}");
            }

            LogDebug($"Completed PopulateObservationList. Final item count: {_lbCodes.Items.Count}");
        }

        /// <summary>
        /// Loads the pipeline control with a header's observations, scaled by the header's length
        /// and labelled with the code taken from its "Flow" value.
        /// </summary>
        private void BuildObsDragDropDiagram(int nHeaderIndex)
        {
            // Check if we need to switch to UI thread
            if (this.InvokeRequired)
            {
                // Create a copy of the parameter to avoid closure issues
                int headerIndex = nHeaderIndex;
                
                // Use Invoke with MethodInvoker to call this method on the UI thread
                this.Invoke(new MethodInvoker(() => 
                {
                    // This will run on the UI thread and call the method again
                    // The second time, InvokeRequired will be false, so we'll continue execution
                    BuildObsDragDropDiagram(headerIndex);
                }));
                
                // The UI-thread call has already done the work, so the calling thread does nothing
                // more.
                return; // Exit the current thread execution
            }
    
            // Now we're guaranteed to be on the UI thread
            double dLen = 0;
            try
            {
                // Finds the header by its primary key as a string; a missing row or a bad length
                // value is swallowed and leaves dLen at 0.
                dLen = Convert.ToDouble(DsMain.Tables["Headers"].Rows.Find(nHeaderIndex.ToString())["Length"]);
            }
            catch { }
            // A zero or unreadable length defaults to 10, so the diagram always has a positive
            // scale.
            if (dLen == 0) dLen = 10;
            
            // UI related operations
            if (dLen != 0)
            {
                // Looks up the header row by key again, this time to read its "Flow" value.
                string strCode = ObservationCode.GetCodeFromItem(DsMain.Tables["Headers"].Rows.Find(nHeaderIndex.ToString())["Flow"].ToString());
                _pipeLineControl1.LoadObservations(dLen, DsMain.Tables["Observations"], DsObs, nHeaderIndex,
                                                   new Font("Arial", 10), strCode);
            }
        }

        private async void mnuOpenProject_Click(object sender, EventArgs e)
        {
            await OpenProjectAsync();
        }

        private async void mnuCloseProject_Click(object sender, EventArgs e) 
        {
            // Closing is refused while the video interface is active.
            if (videoInterface.Active == false)
                await CloseProjectAsync();
            else
                MessageBox.Show("You cannot close the project until video (playback/capture/save-discard) has been completed.");
        }

        // edit new item header & DsMain table
        private void menuHeaderEdit_Click(object sender, EventArgs e)
        {
            EditHeader();
        }

        private void menuHeaderNew_Click(object sender, EventArgs e)
        {
            // Goes through the button's click handler so the menu and the button share one path.
            _cbNewHeader.PerformClick();
        }

        private void menuHeaderRemove_Click(object sender, EventArgs e)
        {
            _cbRemoveHeader.PerformClick();
        }


        /// <summary>
        /// Counts observations by grade and shows the totals for grades 1 to 5 and their sum; index
        /// 0 counts rows graded 0 but is never displayed.
        /// </summary>
        private void SetGradeTotals()
        {
            if (this.InvokeRequired) this.Invoke((Action)(() => SetGradeTotals()));
            else
            {
                // Six slots so that grades 0 to 5 index directly.
                int[] nGradeTotal = new int[6];
                int nGrade = 0;
                foreach (DataRow dr in this.DsMain.Tables["Observations"].Rows)
                {
                    try
                    {
                        // Observations whose code is missing from DsObs "Codes" are not counted.
                        if (DsObs.Tables["Codes"].Rows.Find(dr["Code"]) == null) continue;
                        // A stored ComputedGrade overrides the code's default grade; for example,
                        // a code graded 3 with ComputedGrade 4 counts under 4.
                        if (dr["ComputedGrade"] != DBNull.Value) nGrade = (int)dr["ComputedGrade"];
                        else nGrade = (int)DsObs.Tables["Codes"].Rows.Find(dr["Code"])["Grade"];
                    }
                    catch { }
                    // nGrade is declared outside the loop, so if the lookup throws, this row is
                    // counted under the previous row's grade (0 for the first row).
                    nGradeTotal[nGrade]++;
                }

                _lbGrade1.Text = nGradeTotal[1].ToString();
                _lbGrade2.Text = nGradeTotal[2].ToString();
                _lbGrade3.Text = nGradeTotal[3].ToString();
                _lbGrade4.Text = nGradeTotal[4].ToString();
                _lbGrade5.Text = nGradeTotal[5].ToString();
                _lbGradeTotal.Text = (nGradeTotal[1] + nGradeTotal[2] + nGradeTotal[3] +
                                      nGradeTotal[4] + nGradeTotal[5]).ToString();

            }
        }

        /// <summary>
        /// Copies the edited header comment into the active header's row; it is skipped while
        /// _bLock is set or when no header is selected.
        /// </summary>
        private void rtHeaderComment_TextChanged(object sender, EventArgs e)
        {
            if (_lvxHeaders.SelectedItems.Count > 0 && !_bLock)
                DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex)["Comment"] = _rtHeaderComment.Text;
        }

        /// <summary>
        /// Saves and releases the open project when the form closes; closing is cancelled if video
        /// work is still active.
        /// </summary>
        private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // database project release
            if (ActivePrj.StrLocation != null)
            {
                // Saving and releasing happen only when no video operation is running; otherwise
                // the close is cancelled below.
                if (videoInterface.Active == false)
                {
                    // this saves the project data
                    DataManager.UpdateProjectData(ref DsMain, ActivePrj, false);

                    // relse header and observations panel
                    _lvxHeaders.Items.Clear();
                    _lvObservations.Items.Clear();

                    //release project
                    ActivePrj = new ProjectDetails();

                    //release video
                    videoInterface.VideoRelease();
                    videoInterface.Enabled = false;

                    // disable ui
                    _pnlObservations.Enabled = false;
                    // Replaces the picture with a blank bitmap the size of the picture box.
                    _pbObservation.Image = new System.Drawing.Bitmap(_pbObservation.Width, _pbObservation.Height);
                    _pnlHeaders.Enabled = false;
                    _lvxHeaders.Enabled = false;

                    // The title is changed only when IsZendefen is false, as in RefreshSummary.
                    if (IsZendefen == false) this.Text = "Lorvolia :- (No Project)";

                    // A fresh empty data set replaces the released project data.
                    DsMain = new DataSet();
                }
                else
                {
                    MessageBox.Show("You cannot close the project until video (playback/capture/save-discard) has been completed.");
                    // Setting Cancel keeps the form open; the settings below are still saved for a
                    // cancelled close.
                    e.Cancel = true;
                }
            }

            // Stores the recent-projects list as one string, separated by ';'.
            Properties.Settings.Default.projectHistory =
                string.Join(";", _toolStripMruList1.RecentFileList);
            Properties.Settings.Default.IsCleanShutDown = true;
            Properties.Settings.Default.Save();

            if (!e.Cancel)
            {
                // Resources are released only when the form is really closing, so a cancelled
                // close leaves them working.
                _distance?.Dispose();

                //close serial port
                try
                {
                    this._serverPipe?.Close();
                    // Errors from closing the pipe or the recorder link are ignored so shutdown
                    // can continue.
                    RTVCR_Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Double-clicking edits the selected header, or starts a new one when none is selected.
        /// </summary>
        private void lvxHeaders_DoubleClick(object sender, EventArgs e)
        {
            if (_lvxHeaders.SelectedItems.Count > 0)
                _menuHeaderEdit.PerformClick();
            else
                _cbNewHeader.PerformClick();
        }

        private void cbRemoveHeader_Click(object sender, EventArgs e)
        {
            DeleteHeader(false);
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmMain_Closed(object sender, EventArgs e)
        {

        }

        // comments
        private void rtObsComments_TextChanged(object sender, EventArgs e)
        {
            // Requires a selected observation and header, and no _bLock, before writing.
            if (_lvObservations.SelectedItems.Count > 0 && !_bLock && _lvxHeaders.SelectedItems.Count>0)
            {
                // The Observations primary key is (observation index, header index), in that
                // order; the observation index is parsed from the list item's text.
                object[] key = { Convert.ToInt32(_lvObservations.SelectedItems[0].Text), ActiveHeaderIndex };
                DsMain.Tables["Observations"].Rows.Find(key)["Comments"] = _rtObsComments.Text;
            }
        }

        // modified observation
        private void menuItemObsEdit_Click(object sender, EventArgs e)
        {
            EditObservation();
        }

        /// <summary>
        /// Returns the largest "Posistion" among the header's observation rows with
        /// ObservationIndex 9999, or 0 if there are none or the value is unreadable.
        /// </summary>
        private double CalculateMinLineLen(int nHeaderIndex)
        {
            double dMaxLongitutidal = -1;
            try
            {
                // Sorting descending and taking row [0] gives the maximum; an empty result throws
                // IndexOutOfRange, which the catch turns into 0.
                dMaxLongitutidal =
                    Convert.ToDouble(
                        DsMain.Tables["Observations"].Select("ObservationIndex = 9999 AND HeaderIndex = " + nHeaderIndex,
                                                 "Posistion DESC")[0]["Posistion"].ToString());
            }
            catch { return 0; }

            return dMaxLongitutidal; //found
        }

        // new observation
        private void menuItemObsNew_Click(object sender, EventArgs e)
        {
            // The new-observation button is triggered only when an observation is selected.
            if (_lvObservations.SelectedItems.Count > 0) _cbObsNew.PerformClick();
        }

        private void menuItemObsDelete_Click(object sender, EventArgs e)
        {
            DeleteObservation();
        }

        private void lvObservations_DoubleClick(object sender, EventArgs e)
        {
            // Editing needs a selection; with none, a double-click does nothing.
            if (_lvObservations.SelectedItems.Count > 0)
                _menuItemObsEdit.PerformClick();
        }

        private void cbObsRemove_Click(object sender, EventArgs e)
        {
            DeleteObservation();
        }

        private void menuSitePlan_Click(object sender, EventArgs e)
        {
            // Only acts when a project is loaded, which the non-null name indicates.
            if (ActivePrj.StrName != null)
            {
                UpdateMain(3, 1000);

                // The site map opens modeless with this form as owner; its FormClosed event is
                // handled by frmS_FormClosed.
                _frmS = new FrmSiteMap { Owner = this };
                _frmS.Show();
                _frmS.FormClosed += new FormClosedEventHandler(frmS_FormClosed);
            }
        }
    }
}
