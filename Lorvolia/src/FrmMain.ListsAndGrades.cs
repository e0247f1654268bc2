/*
 * Builds the observation entry forms, optionally feeding them image-recognition results, and fills
 * the header and observation list views from DsMain, using DsObs for code grades.
 * GetOcrAndPredictions produces a start-position string, distance strings and mapped defect codes,
 * which InitializeOrResetForm passes into whichever observation form it creates. When the enhanced
 * form takes over the video and image controls, FrmObservationEx_FormClosing moves them back and
 * restores the image group's saved size and location. RefreshHeaderList rebuilds the header rows
 * and drops headers that fail HeaderIsValid. RefreshObservationList first calls ComputeGrades,
 * which saves the grades, replaces DsMain with a fresh load and recounts the selected header.
 * _bLock is set while a list is rebuilt, and _isTouchTransitioning makes both refreshes return
 * early while controls are being moved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using velteDor;
using syWinControls;
using velteDor.uCtrl;
using System.Threading.Tasks;
using System.Threading;
using LorvoliaUtils;
using Clifton.Core.Pipes;

namespace Lorvolia
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Creates a touch, enhanced or plain observation form and primes it, without showing it. A
        /// start position is set only when an observation is selected. With pos -1 it comes from
        /// sOcr, or from the selected row's position column when sOcr is empty; otherwise pos is
        /// used. For example, pos -1, sOcr "" and a selected row showing "12.50" give a start
        /// position of 12.50. A non-numeric sOcr makes Convert.ToDecimal throw.
        /// </summary>
        private IFrmObservation InitializeOrResetForm(
            string obsCode,
            decimal pos,
            bool useTouchForm,
            int posLeft,
            int posTop,
            string sOcr,
            List<string> predictions,
            List<string> sortedResults)
        {
            // Held as Form so the three branches share one variable; the cast below requires each
            // of the three types to implement IFrmObservation.
            Form form;

            if (useTouchForm)
            {
                // Touch UI doesn't support enhanced observations
                form = new FrmObservationTouch(
                    posLeft, posTop, ref DsMain, ActiveHeaderIndex, _lvObservations.Items.Count,
                    true, ActivePrj, sOcr, null, 0.00m, 0.00m, false);
            }
            else if (_cBoxEnhanceObs.Checked)
            {
                form = new FrmObservationEx(
                    posLeft, posTop, ref DsMain, ActiveHeaderIndex, _lvObservations.Items.Count,
                    true, ActivePrj, sOcr, null, 0.00m, 0.00m, false, false);

                // Controls are moved only while _uCtrlVideo1 is still hosted directly by FrmMain.
                // The size and location saved here are what FrmObservationEx_FormClosing puts
                // back.
                if (Controls.Contains(_uCtrlVideo1))
                {
                    // Save original control positions/sizes
                    this._grpImageLocation = _grpImage.Location;
                    this._grpImageSize = _grpImage.Size;

                    // Disable controls that can't operate while embedded
                    _cBoxEnhanceObs.Enabled = false;
                    // Both check boxes stay disabled until FrmObservationEx_FormClosing enables
                    // them again.
                    _cBoxOcr.Enabled = false;

                    // Move controls to the new form
                    ((FrmObservationEx)form).AddVideoSurface(_uCtrlVideo1);
                    ((FrmObservationEx)form).AddImageCapture(_grpImage);

                    // Show the observation form in the taskbar
                    ((FrmObservationEx)form).ShowInTaskbar = true;

                    // Prevent the video control being detached while embedded
                    _uCtrlVideo1.DetachEnabled = false;
                }
            }
            else
            {
                // Used when neither the touch UI nor the enhanced check box applies.
                form = new FrmObservation(
                    posLeft, posTop, ref DsMain, ActiveHeaderIndex, _lvObservations.Items.Count,
                    true, ActivePrj, sOcr, null, 0.00m, 0.00m, false, false);
            }

            var observationForm = (IFrmObservation)form;
            // Predictions are passed even when empty, which is the case whenever OCR was not run
            // or produced nothing.
            observationForm.SetPredictions(predictions);

            if (_lvObservations.SelectedItems.Count > 0)
            {
                if (pos == -1)
                {
                    if (sOcr == "")
                    {
                        // Column 1 holds the position that RefreshObservationList formats as
                        // "00.00".
                        observationForm.SetStartPos(Convert.ToDecimal(_lvObservations.SelectedItems[0].SubItems[1].Text));
                    }
                    else
                    {
                        observationForm.SetStartPos(Convert.ToDecimal(sOcr));
                        // Detections are only handed over on the OCR path, alongside the OCR start
                        // position.
                        observationForm.SetDetections(sortedResults);
                    }
                }
                else
                {
                    observationForm.SetStartPos(Convert.ToDecimal(pos));
                }
            }

            if (obsCode != null)
            {
                // A null code leaves the form's starting code unset.
                observationForm.SetStartCode(obsCode);
            }

            if (Lorvolia.Properties.Settings.Default.voEnabled && Lorvolia.Properties.Settings.Default.voObservationsOnSave)
            {
                // Both settings must be true for the form to be allowed to write to the screen.
                observationForm.AllowScreenWrite();
            }

            return observationForm;
        }

        /// <summary>
        /// Returns an empty string and two empty lists when OCR is unchecked, or when the call
        /// times out or fails. Otherwise sOcr is the first distance value and predictions holds
        /// only the mapped codes. Failures are reported through a message box and never thrown to
        /// the caller.
        /// </summary>
        private async Task<(string sOcr, List<string> sortedResults, List<string> predictions)> GetOcrAndPredictions(bool isOcrChecked, CancellationToken cancellationToken)
        {
            string sOcr = "";
            List<string> sortedResults = new List<string>();
            List<string> predictions = new List<string>();
            Bitmap clonedImage;

            if (isOcrChecked)
            {
                try
                {
                    clonedImage = null;

                    // Invoke blocks until the UI thread has run the delegate, so clonedImage is
                    // set before the null check below. The clone gives the service its own copy,
                    // separate from the picture box image.
                    _pbObservation2.Invoke(new Action(() =>
                    {
                        if (_pbObservation2.Image != null)
                        {
                            LogDebug("Cloning image for OCR processing.");
                            clonedImage = (Bitmap)_pbObservation2.Image.Clone();
                        }
                    }));

                    if (clonedImage == null)
                        throw new InvalidOperationException("No image available for OCR processing.");

                    var apiService = new LorvoliaUtils.CombinedService(false);
                    var apiTask = apiService.GetCombinedResultsAsync(clonedImage, "YOUR_API_KEY");

                    // WhenAny returns whichever task finishes first. If the ten-second delay wins,
                    // a message is shown and all three results stay empty.
                    if (await Task.WhenAny(apiTask, Task.Delay(TimeSpan.FromSeconds(10), cancellationToken)) == apiTask)
                    {
                        var result = await apiTask;
                        if (result == null || result.Distances == null || result.Predictions == null)
                            throw new InvalidOperationException("The AI inference API returned null data.");

                        // Distances are kept as strings, in the order the service returns them.
                        sortedResults.AddRange(result.Distances.Select(d => d.Distance).ToList());
                        predictions.AddRange(result.Predictions.Select(p => p.Class).ToList());

                        // Map predictions
                        var mapped = new List<string>();
                        // Four descriptive labels become short codes, listed codes pass through
                        // unchanged, and any other label is dropped. For example, ["Roots", "Good
                        // Joint", "Other", "JN"] becomes ["R", "GJ", "JN"]. Because entries can be
                        // dropped, positions in predictions need not line up with sortedResults.
                        foreach (var p in predictions)
                        {
                            switch (p)
                            {
                                case "Crack": mapped.Add("C"); break;
                                case "Fracture": mapped.Add("F"); break;
                                case "Roots": mapped.Add("R"); break;
                                case "Hole": mapped.Add("H"); break;
                                case "Good Joint": mapped.Add("GJ"); break;
                                case "JN": case "CN": case "JD": case "XP": case "OJ": case "WL":
                                case "SR": case "OB": case "DER": case "DES": case "DEG": case "CXI": case "B":
                                    mapped.Add(p); break;
                            }
                        }
                        predictions = mapped;

                        // Process the time-based OCR logic
                        if (sortedResults.Count > 0)
                        {
                            // This string later becomes the form's start position through
                            // Convert.ToDecimal in InitializeOrResetForm.
                            sOcr = sortedResults[0];
                        }
                    }
                    else
                    {
                        MessageBox.Show("The API call timed out. Please check your connection or try again later.");
                    }
                }
                catch (OperationCanceledException)
                {
                    MessageBox.Show("The operation was canceled by the user.");
                }
                catch (Exception ex)
                {
                    // Whatever was already added to the lists is still returned.
                    LogError("Error during OCR processing: " + ex.Message);
                    MessageBox.Show("An error occurred: " + ex.Message);
                }
            }

            return (sOcr, sortedResults, predictions);
        }

        /// <summary>
        /// Handles the enhanced form closing by moving the video control back to FrmMain and the
        /// image group back to _pnlObservations. Adding a control to a new parent's Controls
        /// removes it from its previous parent. _isTouchTransitioning is raised during the move so
        /// that both list refreshes return early instead of touching controls in mid-move.
        /// </summary>
        public void FrmObservationEx_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the marshalled call has finished before this return.
                this.Invoke(new MethodInvoker(() => FrmObservationEx_FormClosing(sender, e)));
                return;
            }

            _isTouchTransitioning = true;

            // Move video UI controls back to FrmMain
            this.Controls.Add(_uCtrlVideo1);
            _uCtrlVideo1.Dock = DockStyle.None;
            // The video control gets a fixed size and maximum size rather than the ones it had
            // before it was embedded.
            _uCtrlVideo1.Size = new Size(360, 380);
            _uCtrlVideo1.MaximumSize = new Size(700, 760);
            // Re-enables detaching, which was turned off while the control was embedded.
            _uCtrlVideo1.DetachEnabled = true;
            _uCtrlVideo1.BringToFront();
            _cBoxEnhanceObs.Enabled = true;
            _cBoxOcr.Enabled = true;

            try
            {
                // Move the image capture back to FrmMain
                _pnlObservations.Controls.Add(_grpImage);

                _grpImage.Dock = DockStyle.None;
                _grpImage.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                // The size and location come from those saved in InitializeOrResetForm before the
                // group was moved.
                _grpImage.Size = this._grpImageSize;
                _grpImage.Location = this._grpImageLocation;
                _grpImage.BringToFront();
            }
            catch (Exception ex)
            {
                // An error here is only shown to the user, and the flag below is still cleared.
                MessageBox.Show(ex.Message);
            }

            _isTouchTransitioning = false;
        }

        /// <summary>
        /// Refreshes the header list with improved logging and visibility
        /// </summary>
        private void RefreshHeaderList(bool skipInvokeCheck = false)
        {
            LogDebug($"Starting RefreshHeaderList. Item count before: {_lvxHeaders.Items.Count}");

            // Handle invoke required
            if (!skipInvokeCheck && this.InvokeRequired)
            {
                LogDebug("InvokeRequired in RefreshHeaderList, re-invoking on UI thread");
                // Passing true makes the re-entered call skip the thread check.
                this.Invoke(new Action(() => RefreshHeaderList(true)));
                return;
            }

            LogDebug($"_lvxHeaders is null: {_lvxHeaders == null}");
            LogDebug($"_lvxHeaders is disposed: {_lvxHeaders?.IsDisposed ?? true}");
            LogDebug($"_lvxHeaders is visible: {_lvxHeaders?.Visible ?? false}");
            LogDebug($"_lvxHeaders parent is visible: {_lvxHeaders?.Parent?.Visible ?? false}");

            // While controls are being moved or no project is loaded, the list is left as it is.
            if (_isTouchTransitioning || !ProjectIsLoaded)
            {
                LogDebug("Exiting early: Touch transitioning or project not loaded");
                return;
            }

            try
            {
                UpdateMain(3, 1000);
                // _bLock and BeginUpdate are both undone in the finally block, so an exception
                // cannot leave them set.
                _bLock = true;
                _lvxHeaders.BeginUpdate();

                if (_lvxHeaders.Items.Count > 0)
                {
                    _lvxHeaders.Items.Clear();
                }

                LogDebug($"Cleared items. New count: {_lvxHeaders.Items.Count}");

                // Only rows with HeaderIndex above -1 are listed, ordered by HeaderOrder and then
                // HeaderIndex.
                DataRow[] drHeaderRows = DsMain.Tables["Headers"].Select("HeaderIndex > -1", "HeaderOrder, HeaderIndex");
                LogDebug($"Processing {drHeaderRows.Length} headers");

                // Display numbers advance only for rows actually added, so they stay consecutive.
                // Three headers with an invalid middle one are shown as 1 and 2.
                int headerItemIndex = 1;
                foreach (DataRow drHeaderRow in drHeaderRows)
                {
                    if (drHeaderRow.RowState != DataRowState.Deleted)
                    {
                        // Validate header data
                        bool isPlaceHolder = string.IsNullOrEmpty(drHeaderRow["StartRef"].ToString());
                        // A header with an empty StartRef counts as a placeholder and skips
                        // validation. Every other header must pass HeaderIsValid.
                        if (!isPlaceHolder && !HeaderIsValid((int)drHeaderRow["HeaderIndex"]))
                        {
                            // An invalid header triggers DeleteHeader(true) and is left out of the
                            // list. The deletion does not affect the loop, which walks the array
                            // returned by Select.
                            DeleteHeader(true);
                            continue;
                        }

                        // The Tag keeps the HeaderIndex for later lookups. Turning off item
                        // styling lets each subitem keep the colours set below.
                        ListViewItem item = new ListViewItem(headerItemIndex.ToString())
                        {
                            Tag = (int)drHeaderRow["HeaderIndex"],
                            UseItemStyleForSubItems = false
                        };

                        // Check for pending headers
                        bool isHeaderPending = DsMain.Tables["Observations"]
                            .Select($"ObservationIndex = 9999 AND HeaderIndex = {drHeaderRow["HeaderIndex"]}")
                            .Any(row => row["Specifics"].ToString() == "Pending");

                        // A header counts as pending when its observation 9999 has Specifics
                        // "Pending".
                        item.BackColor = isHeaderPending ? Color.Orange : Color.White;

                        // Add subitems with appropriate values
                        item.SubItems.Add(isPlaceHolder ? "placeholder" : drHeaderRow["StartRef"].ToString(),
                            Color.Black, item.BackColor, item.Font);

                        item.SubItems.Add(isPlaceHolder ? "..." : ObservationCode.GetCodeFromItem(drHeaderRow["Flow"].ToString()),
                            Color.Black, item.BackColor, item.Font);

                        item.SubItems.Add(isPlaceHolder || string.IsNullOrEmpty(drHeaderRow["EndRef"].ToString()) ? "..." : drHeaderRow["EndRef"].ToString(),
                            Color.Black, item.BackColor, item.Font);

                        // Subitem order: 0 number, 1 StartRef, 2 flow code, 3 EndRef, 4 diameter,
                        // 5 length, 6 road, 7 to 9 grade counts, 10 DRB grade, 11 video tick.
                        // UpdateActiveHeaderGrade writes to indexes 7 to 10.
                        item.SubItems.Add(isPlaceHolder ? "" : ((double)drHeaderRow["Diameter"]).ToString(),
                            Color.Black, item.BackColor, item.Font);

                        // A length of 5.5 is shown as "05.50".
                        item.SubItems.Add(isPlaceHolder ? "" : string.Format("{0:00.00}", (double)drHeaderRow["Length"]),
                            Color.Black, item.BackColor, item.Font);

                        item.SubItems.Add(isPlaceHolder ? ".." : drHeaderRow["Road"].ToString(),
                            Color.Black, item.BackColor, item.Font);

                        // Process observations for this header
                        int[] grades = new int[3]; // Low, Medium, High counts
                        // ComputedGrade is used when present, otherwise the code's Grade. Grades 1
                        // and 2 count as low, 3 as medium, and 4 and 5 as high; any other value is
                        // ignored. Observations whose code is missing from DsObs Codes are
                        // skipped. Grades 2, 3, 5 and 0 give counts of 1, 1, 1.
                        foreach (DataRow drObs in DsMain.Tables["Observations"]
                            .Select($"HeaderIndex = {drHeaderRow["HeaderIndex"]}"))
                        {
                            if (drObs.RowState == DataRowState.Deleted) continue;

                            DataRow drCode = DsObs.Tables["Codes"].Rows.Find(drObs["Code"].ToString());
                            if (drCode != null)
                            {
                                int cGrade = (drObs["ComputedGrade"] != DBNull.Value) ?
                                    (int)drObs["ComputedGrade"] : (int)drCode["Grade"];

                                if (cGrade >= 1 && cGrade <= 2) grades[0]++;
                                else if (cGrade == 3) grades[1]++;
                                else if (cGrade >= 4 && cGrade <= 5) grades[2]++;
                            }
                        }

                        // Add grade counts
                        item.SubItems.Add(grades[0].ToString(), Color.Black, item.BackColor, item.Font);
                        item.SubItems.Add(grades[1].ToString(), Color.Black, item.BackColor, item.Font);
                        item.SubItems.Add(grades[2].ToString(), Color.Black, item.BackColor, item.Font);

                        // Add DRB grade
                        string drbGrade = drHeaderRow["DrbGrade"] == DBNull.Value ?
                            (isHeaderPending ? "" : Grading.GetDRBGrade((int)drHeaderRow["HeaderIndex"], DsMain, DsObs).ToString()) :
                            drHeaderRow["DrbGrade"].ToString();

                        // "B" is shown orange and "C" red; every other value, including blank, is
                        // shown green.
                        Color gradeColor = drbGrade == "B" ? Color.Orange :
                            drbGrade == "C" ? Color.Red : Color.Green;

                        item.SubItems.Add(drbGrade, gradeColor, item.BackColor, item.Font);

                        // Check for video
                        string videoPath = GetVideoPath(drHeaderRow["Video"].ToString());
                        // An empty video id yields an empty path, for which File.Exists is false,
                        // so no tick appears.
                        item.SubItems.Add(File.Exists(videoPath) ? "√" : "", Color.Blue, item.BackColor, item.Font);

                        // Add the item to the list view
                        LogDebug($"Adding header: {drHeaderRow["HeaderIndex"]}");
                        _lvxHeaders.Items.Add(item);
                        LogDebug($"Current item count: {_lvxHeaders.Items.Count}");

                        headerItemIndex++;
                    }
                }

                // Handle empty headers
                HandleEmptyHeaders();
                LogDebug($"Finished adding headers. Final item count: {_lvxHeaders.Items.Count}");
            }
            catch (Exception ex)
            {
                LogError("Error in RefreshHeaderList: " + ex.Message);
                LogError("Stack trace: " + ex.StackTrace);
                // Items added before the failure stay in the list.
                MessageBox.Show("It was not possible to process header information: " + ex.Message);
            }
            finally
            {
                _lvxHeaders.EndUpdate();
                _bLock = false;
            }
        }

        /// <summary>
        /// Gets the path to a header's video file
        /// </summary>
        /// <param name="videoId">The video ID from the header</param>
        /// <returns>Full path to the video file</returns>
        private string GetVideoPath(string videoId)
        {
            // Without an id, no project lookup is made.
            if (string.IsNullOrEmpty(videoId))
                return string.Empty;

            return DataManager.GetVideo(ActivePrj, videoId);
        }

        /// <summary>
        /// Handles the empty headers case by disabling relevant controls (enabled again once there are headers and no video is playing or recording)
        /// </summary>
        private void HandleEmptyHeaders()
        {
            if (_lvxHeaders.Items.Count == 0)
            {
                this.videoInterface.VideoControlsReady(false);
                // With no headers there is nothing to show observations for, so that list is
                // emptied too.
                _lvObservations.Items.Clear();
                _rtObsComments.Enabled = _pnlObservations.Enabled = _cbRemoveHeader.Enabled = false;
            }
            else
            {
                // Video controls are only marked ready while the video interface is not active.
                this.videoInterface.VideoControlsReady(!this.videoInterface.Active);
                _rtObsComments.Enabled = _pnlObservations.Enabled = _cbRemoveHeader.Enabled = true;
            }
        }

        /// <summary>
        /// Recounts low, medium and high grades for ActiveHeaderIndex after saving and reloading
        /// DsMain, then writes them and the DRB grade into subitems 7 to 10 of the selected header
        /// item. Any failure is swallowed, leaving the item partly or wholly unchanged.
        /// </summary>
        private void UpdateActiveHeaderGrade()
        {
            if (_lvxHeaders.SelectedItems.Count > 0)
            {
                try
                {
                    // Need to clear changes first
                    UpdateMain(3, 1000);

                    // The replacement DataSet holds what GetProjectData loads after the save.
                    // DataRow references taken from the previous DsMain no longer belong to it.
                    DsMain = new DataSet();
                    DataManager.GetProjectData(ref DsMain, ActivePrj);

                    int lowCount = 0; int mediumCount = 0; int highCount = 0;
                    int cGrade;
                    try
                    {
                        foreach (DataRow drObservation in DsMain.Tables["Observations"].Select("HeaderIndex =" + this.ActiveHeaderIndex.ToString()))
                        {
                            DataRow drCode = DsObs.Tables["Codes"].Rows.Find(drObservation["Code"].ToString());
                            if (drCode != null)
                            {
                                if (drObservation["ComputedGrade"] != DBNull.Value)
                                {
                                    cGrade = (int)drObservation["ComputedGrade"];
                                }
                                else
                                {
                                    cGrade = (int)drCode["Grade"];
                                }
                                // Uses the same bands as RefreshHeaderList: 1 to 2 low, 3 medium,
                                // 4 to 5 high.
                                if (cGrade > 0 && cGrade < 3) // Low grade
                                {
                                    ++lowCount;
                                }
                                else if (cGrade == 3) // Medium grade
                                {
                                    ++mediumCount;
                                }
                                else if (cGrade == 4 || cGrade == 5) // High grade
                                {
                                    ++highCount;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    _lvxHeaders.SelectedItems[0].SubItems[7].Text = lowCount.ToString();
                    _lvxHeaders.SelectedItems[0].SubItems[8].Text = mediumCount.ToString();
                    _lvxHeaders.SelectedItems[0].SubItems[9].Text = highCount.ToString();

                    // Rows.Find is given a string key here. A null DrbGrade becomes an empty string.
                    string strDRBGrade = DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex.ToString())["DrbGrade"].ToString();
                    // Any grade other than "B" or "C", including an empty one, stays green.
                    Color cColor = Color.Green;
                    if (strDRBGrade == "B")
                    {
                        cColor = Color.Orange;
                    }
                    else if (strDRBGrade == "C")
                    {
                        cColor = Color.Red;
                    }
                   
                    _lvxHeaders.SelectedItems[0].SubItems[10].Text = strDRBGrade;
                    _lvxHeaders.SelectedItems[0].SubItems[10].ForeColor = cColor;
                }
                catch { }
            }
        }

        private void RefreshObservationList()
        {
            if (_isTouchTransitioning)
                return; // Skip refresh if form transition is happening

            // Keep following invoke check - important for thread safety
            if (this.InvokeRequired)
            {
                // Invoke runs the refresh synchronously on the UI thread, and that call makes its
                // own checks.
                Trace.TraceInformation("{0}: Invoke is required", "Refresh Observations");
                this.Invoke(new Action(RefreshObservationList));
                return;
            }

            // Checked again here so the flag is also tested in the path that did not need
            // marshalling.
            if (_isTouchTransitioning)
                return;

            Trace.TraceInformation("{0}: Touch UI is {1}", "Refresh Observations", this.IsTouchUI.ToString());

            try
            {
                // _bLock and BeginUpdate are both undone in the finally block.
                _bLock = true;
                _lvObservations.BeginUpdate();

                if (_lvxHeaders.SelectedItems.Count > 0)
                {
                    // Captured before ComputeGrades, which replaces DsMain and reads the active
                    // header again.
                    int nHeaderIndex = ActiveHeaderIndex; // capture current index, as tag

                    // need to update observations grade

                    ComputeGrades(nHeaderIndex);

                    _lvObservations.Items.Clear();

                    // Rows come from the reloaded DsMain, ordered by Posistion and then
                    // ObservationIndex.
                    foreach (DataRow drRow in DsMain.Tables["Observations"].Select("HeaderIndex = " + nHeaderIndex.ToString(), "Posistion ASC, ObservationIndex"))
                    {
                        if (drRow.RowState != DataRowState.Deleted)
                        {
                            ListViewItem item = new ListViewItem(drRow["ObservationIndex"].ToString())
                            {
                                UseItemStyleForSubItems = false
                            };

                            // A position of 3.25 is shown as "03.25".
                            item.SubItems.Add(string.Format("{0:00.00}", (double)drRow["Posistion"])); // Note in partial feet

                            // Add subitems with appropriate values
                            item.SubItems.Add(drRow["CodeExtension"].ToString());

                            // drCode is null when the code is missing from DsObs, and it is passed
                            // on as null to both helpers.
                            DataRow drCode = DsObs.Tables["Codes"].Rows.Find(drRow["Code"].ToString());

                            item.SubItems.Add(ObservationCode.FullCode(drRow, drCode));

                            string observationText = ObservationCode.GenerateObservation(drRow, drCode, true);

                            // A pending row gets the completion prompt on an orange background,
                            // with wording that depends on whether the touch UI is in use.
                            if (drRow["Specifics"].ToString() == "Pending") // Is this a pending header
                            {
                                observationText = this.IsTouchUI ? "Double Tap here to complete this survey" : "Double click here to complete this survey";
                                item.SubItems.Add(observationText, Color.Black, Color.Orange, item.Font);
                            }
                            else
                            {
                                // An empty generated text is treated as an unknown code. The row
                                // is shown in red with an empty grade.
                                if (!string.IsNullOrEmpty(observationText)) // Valid
                                {
                                    item.SubItems.Add(observationText);
                                    item.SubItems.Add(drRow["ComputedGrade"]?.ToString() ?? drCode["Grade"].ToString());
                                }
                                else
                                {
                                    item.SubItems.Add("Code not found! -- Double click to edit", Color.Red, item.BackColor, item.Font);
                                    item.SubItems.Add("");
                                }
                            }

                            // Check if frame exists and set file indicator
                            bool bFrameExist = CheckFrameExists(drRow, nHeaderIndex);
                            EnsureFrameImageExists(ActivePrj, DsMain, nHeaderIndex, Convert.ToInt32(drRow["ObservationIndex"]));
                            item.SubItems.Add(bFrameExist ? "√" : "", Color.Blue, item.BackColor, item.Font);

                            _lvObservations.Items.Add(item);

                        }
                    }

                    // Selects the first row, or disables the image and remove controls when the
                    // list is empty.
                    HandleObservationSelection();

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("It was not possible to process Observation information: " + ex.Message);
            }
            finally
            {
                _bLock = false;
                _lvObservations.EndUpdate();
                // SetGradeTotals runs even when no header was selected or the rebuild failed.
                SetGradeTotals();
            }
        }

        /// <summary>
        /// Looks up the observation by the key (obsIndex, headerIndex) and shows its Frame in
        /// _tbFrame. Positive values show the number, 0 shows "No Image" and negatives show "No
        /// Ref". The result is true for positive frames and for -1 and -2, and false for 0, for -3
        /// and below, and for missing or unparseable values. For example, -2 shows "No Ref" and
        /// returns true, while -3 shows "No Ref" and returns false.
        /// </summary>
        private bool CheckFrameExists(DataRow drow, int headerIndex)
        {
            if (drow == null || drow["ObservationIndex"] == DBNull.Value)
                return false;

            try
            {
                if (int.TryParse(drow["ObservationIndex"].ToString(), out int obsIndex))
                {
                    DataRow drMain = DsMain.Tables["Observations"].Rows.Find(new object[] { obsIndex, headerIndex });
                    if (drMain != null && drMain["Frame"] != DBNull.Value && int.TryParse(drMain["Frame"].ToString(), out int frameId))
                    {
                        if (frameId > 0) _tbFrame.Text = frameId.ToString();
                        else if (frameId == 0) _tbFrame.Text = "No Image";
                        else _tbFrame.Text = "No Ref";
                        
                        return frameId != 0 && frameId > -3;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the method then returns false.
                LogError("Error checking frame for observation: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Handles selection of the first observation or disabling controls if none exist
        /// </summary>
        private void HandleObservationSelection()
        {
            if (_lvObservations.Items.Count == 0)
            {
                _grpImage.Enabled = _cbObsRemove.Enabled = false;
            }
            else
            {
                _lvObservations.Items[0].Selected = true;
                _grpImage.Enabled = _cbObsRemove.Enabled = true;
            }

            // The diagram is rebuilt even when there are no observations.
            BuildObsDragDropDiagram(this.ActiveHeaderIndex);
        }

        /// <summary>
        /// Lets Grading.GetGrade update each live observation of the header in place, skipping rows
        /// whose code is missing from DsObs. It then saves with UpdateMain, reloads DsMain and
        /// refreshes the selected header's counts. UpdateActiveHeaderGrade saves and reloads once
        /// more, so DsMain is replaced twice in this call.
        /// </summary>
        private void ComputeGrades(int index)
        {
            foreach (DataRow drObservation in DsMain.Tables["Observations"].Select("HeaderIndex = " + index.ToString(), "Posistion ASC,ObservationIndex"))
            {
                DataRow drRow = drObservation;

                if (drRow.RowState != DataRowState.Deleted)
                {
                    DataRow drCode = DsObs.Tables["Codes"].Rows.Find(drRow["Code"].ToString());

                    if (drCode != null)
                    {
                        // The header row is found by the integer index, and this lookup is passed
                        // on together with the observation row.
                        Grading.GetGrade(ref drRow, drCode, DsMain.Tables["Headers"].Rows.Find(index), DsMain);
                    }
                }
            }

            UpdateMain();

            // update the dataset with grades to update difference

            DsMain = new DataSet();
            // Reloading discards the previous DsMain, so any DataRow taken from it before this
            // point belongs to the discarded set.
            DataManager.GetProjectData(ref DsMain, ActivePrj);

            // Dataset has been updated
            // Update some header information

            UpdateActiveHeaderGrade();
        }

        #region "When Methods"

        /// <summary>
        /// Saves pending changes, then opens the header detail dialog for the active header. Only
        /// an OK result saves again, rebuilds the header list and reselects the previous header and
        /// observation.
        /// </summary>
        public void EditHeader()
        {
            if (_lvxHeaders.SelectedItems.Count > 0)
            {
                UpdateMain();

                // The minimum line length is passed to the dialog.
                double nMinLineLen = CalculateMinLineLen(this.ActiveHeaderIndex);

                // if nothing has been captured, then release the video
                if (DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex)["StartRef"].ToString() == "")
                {
                    // A header with an empty StartRef has nothing captured yet, so the video is
                    // released before the dialog opens.
                    videoInterface.VideoRelease();
                }

                Form frmHead = null;

                frmHead = new FrmHeaderDetail(-180, -80, ref DsMain, ActiveHeaderIndex, false, ActivePrj, nMinLineLen);

                frmHead.ShowDialog();

                if (frmHead.DialogResult == DialogResult.OK)
                {
                    try
                    {
                        // A false result from UpdateMain is reported as a missing project
                        // database.
                        if (!UpdateMain())
                        {
                            throw new Exception("The project database does not exist!");
                        }

                        // Positions are taken before RefreshHeaderList clears the list. If the
                        // rebuilt lists are shorter, reselecting throws and the empty catch below
                        // ignores it.
                        int selectedHeaderPosition = _lvxHeaders.SelectedItems[0].Index;
                        int selectedObservationPosition = _lvObservations.SelectedItems.Count > 0 ? _lvObservations.SelectedItems[0].Index : -1;
                        RefreshHeaderList();
                        try
                        {
                            _lvxHeaders.Items[selectedHeaderPosition].Selected = true;
                            _lvxHeaders.EnsureVisible(selectedHeaderPosition);
                            if (selectedObservationPosition > -1)
                            {
                                _lvObservations.Items[selectedObservationPosition].Selected = true;
                                _lvObservations.EnsureVisible(selectedObservationPosition);
                            }
                        }
                        catch { }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("The following error was thrown whilst trying to save project specifcs : " + ex.Message);
                    }
                    finally
                    {
                        // Close is reached only on the OK path.
                        frmHead.Close();
                    }
                }
            }
        }

        /// <summary>
        /// A header is valid when exactly two of its live observations have index 0 or 9999. Given
        /// the (ObservationIndex, HeaderIndex) key used in CheckFrameExists, that means both are
        /// present. A failing filter counts as invalid.
        /// </summary>
        private bool HeaderIsValid(int nHeaderIndex)
        {
            try
            {
                return (DsMain.Tables["Observations"].Select("HeaderIndex = " + nHeaderIndex.ToString() + 
                    " AND (ObservationIndex = 0 OR ObservationIndex = 9999)").Length == 2);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

    }
}
