/*
 * Shows, edits and saves the observations of the active header in the main form. Selecting a row
 * fills the comment box, position text, generated code, grade and image from the Observations row
 * keyed by observation and header index. EditObservation sends the end-node row (index 9999) to
 * FinishNodeEdit and other rows to an observation form. EditObservation and ContinuousDefectEdit
 * save with UpdateMain, reload DsMain through DataManager, run UpdateEndPositions and
 * RefreshObservationList, then reselect the edited row and tell the pipeline control.
 * UpdateEndPositions moves the 9999 row out to the furthest position or defect end and sets the
 * header Length to match it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ExtendedTextBox;
using velteDor;
using USDigital;

namespace Lorvolia
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Refreshes the detail panel for the selected observation. When no header is selected, the
        /// only step that runs is Enable at the end.
        /// </summary>
        private void lvObservations_SelectedIndexChanged(object sender, EventArgs e)
        {

            // We have calls coming here in the midst of touch ui transitions, so block them, ugly but works...
            if (_isTouchTransitioning == true) return;

            // while a change is being made, do not update
            // as this was causing exceptions.
            if (InvokeRequired)
            {
                // Marshals to the UI thread and calls this handler again with the same arguments.
                // The return stops the body from running a second time on the calling thread.
                Trace.TraceInformation("{0}: Invoke is required", new object[] { "Observation Change" });
                Invoke(new MethodInvoker(() => lvObservations_SelectedIndexChanged(sender, e)));
                return;
            }
            Trace.TraceInformation("{0}: Touch UI is {1}", new object[] { "Observation Change", IsTouchUI.ToString() });

            // Details change only while a header is selected. Without one, control goes straight
            // to Enable.
            if (_lvxHeaders.SelectedItems.Count > 0)
            {
                // The header part of the key comes from ActiveHeaderIndex, not from the text of
                // the selected header item.
                var HeaderIndex = ActiveHeaderIndex.ToString();

                if (_lvObservations.SelectedItems.Count > 0)
                {

                    // The item text is the observation index. It is passed as text to the pipeline
                    // and converted to int for the row key, and non-numeric text throws
                    // FormatException.
                    var ObservationIndex = _lvObservations.SelectedItems[0].Text;

                    // tell the pipeline
                    _pipeLineControl1.SelectedObservationIndex(ObservationIndex);

                    _rtObsComments.Enabled = true;
                    // Rows.Find takes the values in the order of the table's primary key columns:
                    // observation index first, then header index. For example, observation 12 of
                    // header 3 is {12, 3}. Find returns null when no row matches.
                    var iKeys = new object[2];
                    iKeys[0] = Convert.ToInt32(ObservationIndex);
                    iKeys[1] = Convert.ToInt32(HeaderIndex);
                    var DrKey = DsMain.Tables["Observations"].Rows.Find(iKeys);
                    _rtObsComments.Text = DrKey?["Comments"]?.ToString() ?? string.Empty;
                    _cbObsRemove.Enabled = true;

                    _grpImage.Enabled = true;
                    string conDescription, code, severity;
                    // A row counts as continuous only when IsContinous holds a bool that is true.
                    // DBNull, false or any other type falls to the single-position text.
                    if ((DrKey != null && DrKey["IsContinous"] != DBNull.Value) && ((DrKey["IsContinous"] is bool) && ((bool)DrKey["IsContinous"])))
                    {
                        // Formats with "00.00". For example, Posistion 3.5 and DefectEnd 12.25
                        // give " 03.50m - 12.25m", and a DBNull value prints as 00.00.
                        conDescription = " " + $"{(DrKey?["Posistion"] != DBNull.Value ? Convert.ToDouble(DrKey["Posistion"]) : 0.0):00.00}" + @"m - " + $"{(DrKey?["DefectEnd"] != DBNull.Value ? Convert.ToDouble(DrKey["DefectEnd"]) : 0.0):00.00}" + @"m";
                    }
                    else
                    {
                        // A single point, e.g. Posistion 3.5 gives " 03.50m ".
                        conDescription = " " + $"{(DrKey?["Posistion"] != DBNull.Value ? Convert.ToDouble(DrKey["Posistion"]) : 0.0):00.00}" + @"m ";
                    }
                    // The Codes table is searched by the row's Code text. The generated text
                    // decides below whether a grade is looked up at all.
                    code = ObservationCode.GenerateObservation(DrKey, DsObs.Tables["Codes"].Rows.Find(DrKey?["Code"].ToString()), true);
                    // Grading - if observation, show grading
                    severity = "0";
                    if (code != string.Empty)
                    {
                        // The grade comes from the Codes row, not from the observation row. A
                        // missing row or a null Grade gives "0".
                        severity = DsObs.Tables["Codes"].Rows.Find(DrKey?["Code"].ToString())?["Grade"]?.ToString() ?? "0";
                    }

                    // A grade of "0" adds no suffix. Any other grade, e.g. 4, becomes "- Severity
                    // 4".
                    if (severity != "0")
                        severity = "- Severity " + severity;
                    else
                        severity = "";

                    // Joins the parts as position + " - " + code + " " + severity, e.g. " 03.50m "
                    // followed by " - ", the code, a space and "- Severity 4".
                    _secondaryDescription = conDescription + " - " + code + " " + severity;

                    if (IsTouchUI)
                    {
                        _frmTouch.DisplayTextSecondary = _secondaryDescription;
                    }

                    // Rows with index 9999 or 0 can never be removed, so this overrides the
                    // enabling done above.
                    if (ObservationIndex == "9999" || ObservationIndex == "0")
                    {
                        _cbObsRemove.Enabled = false;
                        _menuItemObsDelete.Enabled = false;
                    }
                    else
                    {
                        _cbObsRemove.Enabled = true;
                        _menuItemObsDelete.Enabled = true;
                    }

                    // A DBNull Frame becomes -1. A positive frame shows its number, 0 shows "No
                    // Image" and a negative value shows "No Ref". The text is overwritten below
                    // when no image is found.
                    int frame = DrKey?["Frame"] != DBNull.Value ? Convert.ToInt32(DrKey["Frame"]) : -1;
                    if (frame > 0)
                    {
                        _tbFrame.Text = frame.ToString();
                    }
                    else if (frame == 0)
                    {
                        _tbFrame.Text = "No Image";
                    }
                    else
                    {
                        _tbFrame.Text = "No Ref";
                    }

                    // Any exception while loading the image ends in the error image set in the
                    // catch block.
                    try
                    {
                        // see if we can display an image
                        var image = DataManager.GetObsImage(ActivePrj, Convert.ToInt32(iKeys[0]),
                            Convert.ToInt32(iKeys[1]));
                        if (image != null)
                        {
                            _pbObservation.Image = image;
                            _cbImageExport.Enabled = true;
                            _cbImageDelete.Enabled = true;

                            // If the touch ui is active, provide the standard form with the image
                            if (IsTouchUI)
                            {
                                _frmTouch.SetObservationImageSilent(image);
                                _frmTouch.DisplayCaptureText = "This Observation has an Image";
                            }

                        }
                        else
                        {
                            _cbImageExport.Enabled = false;
                            _cbImageDelete.Enabled = false;
                            // A blank bitmap the size of the picture box replaces whatever image
                            // the previous selection left there.
                            _pbObservation.Image = new Bitmap(_pbObservation.Width, _pbObservation.Height);
                            _tbFrame.Text = "No Image";

                            if (IsTouchUI)
                            {
                                _frmTouch.DisplayCaptureText = "There is no Image attached to this Observation";
                                _frmTouch.ClearObservationImage();
                            }

                        }
                    }
                    catch
                    {
                        // Export is turned off while delete stays enabled.
                        _cbImageExport.Enabled = false;
                        _cbImageDelete.Enabled = true;
                        _pbObservation.Image = Utils.CreateImage("Error");
                    }
                }
                else
                {
                    // A header is selected but no observation is, so the comment box, remove
                    // button and image group are cleared or disabled.
                    _rtObsComments.Text = "";
                    _rtObsComments.Enabled = false;
                    _cbObsRemove.Enabled = false;
                    _grpImage.Enabled = false;
                }
            }
            // Runs on every path that reaches the end, with or without a header selected.
            Enable();
        }

        /// <summary>
        /// Opens the continuous-defect form on the selected observation, with IsEnd taken from the
        /// argument. On OK or Retry it saves, reloads the project and reselects the edited
        /// observation.
        /// </summary>
        private void ContinuousDefectEdit(bool isEnd)
        {
            if (_lvxHeaders.SelectedItems.Count > 0 && _lvObservations.SelectedItems.Count > 0)
            {
                // Stays 0 unless the dialog is accepted, and is then used to find the row again
                // after the list is rebuilt.
                int nObsIndexA = 0;

                // Open edit form
                FrmContinuousDefect frmOb = new FrmContinuousDefect(330, -12, ref DsMain, ActiveHeaderIndex,
                    Convert.ToInt32(_lvObservations.SelectedItems[0].Text), false, ActivePrj, "", null, 0.0M, 0.0M, false);

                // Set before ShowDialog so the form has it when it opens.
                frmOb.IsEnd = isEnd;

                // The owner is this form, or in touch UI the video interface's parent form.
                frmOb.ShowDialog((IWin32Window)(IsTouchUI != true ? this : videoInterface.ParentForm));
                // Retry is handled exactly like OK here.
                if (frmOb.DialogResult == DialogResult.OK || frmOb.DialogResult == DialogResult.Retry)
                {
                    // The index is read before Close, because the list is rebuilt and the old
                    // selection is lost.
                    nObsIndexA = frmOb.ObservationIndex;

                    frmOb.Close();
                    // Lets pending window messages run so the closed dialog is gone before the
                    // busy form appears.
                    Application.DoEvents();
                    FrmBusy bsy = new FrmBusy("Saving", "Please wait", true, true);
                    bsy.Show();
                    try
                    {
                        // A false result becomes the exception reported below, and the dataset is
                        // then neither reloaded nor refreshed.
                        if (!UpdateMain(3, 1000))
                        {
                            throw new Exception("The project database does not exist!");
                        }

                        // DsMain is replaced by a new DataSet filled from the project store after
                        // a 500 ms pause.
                        DsMain = new DataSet();
                        Thread.Sleep(500);
                        DataManager.GetProjectData(ref DsMain, ActivePrj);

                        // Because noForceSave is false, UpdateEndPositions calls UpdateMain again
                        // after adjusting the end node and header length.
                        UpdateEndPositions(this.ActiveHeaderIndex, noUIUpdate: false, noForceSave: false);
                        RefreshObservationList();
                        // Marks every reloaded row as unchanged after the end-position
                        // adjustments.
                        DsMain.AcceptChanges();

                                // Sets every sub-item of the selected header row back to a white
                                // background.
                                foreach (ListViewItem.ListViewSubItem lvi in this._lvxHeaders.SelectedItems[0].SubItems)
                                {
                                    lvi.BackColor = Color.White;
                                }

                    }
                    catch (Exception ex)
                    {
                        // Reports both a failed UpdateMain and any reload error. Execution then
                        // continues with the grade update and reselection.
                        MessageBox.Show("The following error was thrown whilst trying to save project specifcs : " +
                                        ex.Message);
                    }
                    finally
                    {
                        // update grade
                        UpdateActiveHeaderGrade();
                    }


                    // Go select the observation (if we can find it) 
                    foreach (ListViewItem item in _lvObservations.Items)
                        if (item.Text == nObsIndexA.ToString())
                        {
                            // The first item whose text matches gets selected. Selecting it raises
                            // SelectedIndexChanged, which refills the detail panel. An exception
                            // is ignored and the loop goes on to later items.
                            try
                            {
                                item.Selected = true;
                                _lvObservations.EnsureVisible(item.Index);
                                break;
                            }
                            catch
                            {
                            }
                        }

                    // notify pipeline of change
                    _pipeLineControl1.SelectedObservationIndex(nObsIndexA.ToString());

                    // The busy form is only hidden on the accepted path, after reselection and the
                    // pipeline call.
                    bsy.Hide();
                }
            }
        }

        /// <summary>
        /// Opens the finish-node form with the current DRB grade, the header's Overview and a
        /// misconnection flag. On OK or Retry it writes them back to the header row and clears the
        /// 9999 row's Specifics.
        /// </summary>
        private async void FinishNodeEdit()
        {

            // If we're editing the 'End Node' observation, open the overview form
            if (_lvxHeaders.SelectedItems.Count > 0 && _lvObservations.SelectedItems.Count > 0)
            {
                // Holds the form's NObservationIndex, which nothing later in this method reads.
                int nObsIndexA = 0;

                // Open edit form
                FrmFinishNodeEdit frmOb =
                    new FrmFinishNodeEdit(330, -12, ref DsMain, ActiveHeaderIndex,
                        Convert.ToInt32(_lvObservations.SelectedItems[0].Text), false, ActivePrj, "", null);
                // The grade is computed from current data before the dialog opens, and the user
                // may change it in the form.
                frmOb.DRbGrade = Grading.GetDRBGrade(ActiveHeaderIndex, DsMain, DsObs).ToString();
                // Headers rows are found by the header index as a string. A DBNull Overview
                // becomes an empty summary.
                frmOb.SummaryText = DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex.ToString())["Overview"] == DBNull.Value ? "" : ((string)DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex.ToString())["Overview"]);
                // The flag is true when the Present text contains "Misconnection" anywhere. On
                // save the whole field is replaced with "Misconnection" or "", so any other text
                // in it is lost.
                frmOb.MisconnectionPresent = DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex.ToString())["Present"].ToString().Contains("Misconnection");
                frmOb.ShowDialog((IWin32Window)(IsTouchUI != true ? this : videoInterface.ParentForm));
                if (frmOb.DialogResult == DialogResult.OK || frmOb.DialogResult == DialogResult.Retry)
                {
                    // The form's values are copied into locals before Close, so the lambdas below
                    // use these copies.
                    nObsIndexA = frmOb.NObservationIndex;
                    int nHeaderIndex = ActiveHeaderIndex;
                    string selectedObs = _lvObservations.SelectedItems[0].Text;
                    string summaryText = frmOb.SummaryText;
                    string drbGrade = frmOb.DRbGrade;
                    bool misconnection = frmOb.MisconnectionPresent;
                    frmOb.Close();
                    FrmBusy bsy = new FrmBusy("Saving", "Please wait", true, true);
                    try
                    {
                        // The busy form is shown modally with an empty task. The header edits
                        // below run after it completes.
                        await bsy.ShowModal(async () =>
                        {
                        });
                        // Invoke runs the delegate on the UI thread and waits for it to finish.
                        Invoke(new Action(() => UpdateActiveHeaderGrade()));
                        // The section keeps the form's grade, summary and misconnection, and its survey is no
                        // longer pending; the list shows it finished.
                        Invoke(new Action(() =>
                        {
                            DataRow dr = DsMain.Tables["Headers"].Rows.Find(nHeaderIndex);
                            dr["DrbGrade"] = drbGrade;
                            dr["Overview"] = summaryText;
                            dr["Present"] = misconnection ? "Misconnection" : "";
                            DsMain.Tables["Observations"].Rows.Find(new object[] { 9999, nHeaderIndex })["Specifics"] = "";
                            // Keeps the position of the selected header item, because
                            // RefreshHeaderList rebuilds the list. The item at the same position
                            // is selected again afterwards.
                            int selected = _lvxHeaders.SelectedItems[0].Index;
                            RefreshHeaderList();
                            _lvxHeaders.Items[selected].Selected = true;
                        }));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("The following error was thrown whilst trying to save project specifics: " +
                                        ex.Message);
                    }
                    finally
                    {
                        // Runs even after an error, marking any edits already made in DsMain as
                        // unchanged.
                        DsMain.AcceptChanges();
                        bsy.Hide();
                    }

                    // Retry saves like OK and then clicks the new-header button.
                    if (frmOb.DialogResult == DialogResult.Retry)
                        _cbNewHeader.PerformClick();
                }
            }

        }

        /// <summary>
        /// Opens the right editor for the selected observation. After OK it saves and reloads on a
        /// worker thread, then reselects the edited row on the UI thread.
        /// </summary>
        public async void EditObservation()
        {
            if (_lvxHeaders.SelectedItems.Count > 0 && _lvObservations.SelectedItems.Count > 0)
            {
                // If we're editing the 'End Node' observation, open the overview form
                if (Convert.ToInt32(_lvObservations.SelectedItems[0].Text) == 9999)
                {
                    // FinishNodeEdit repeats the selection check and handles the save itself.
                    FinishNodeEdit();
                }
                else
                {
                    // Stays 0 unless the dialog returns OK.
                    int nObsIndexA = 0;
                    // Open edit form
                    IFrmObservation frmOb = (IsTouchUI ?
                                            (object)new FrmObservationTouch(videoInterface.ParentForm.Left, videoInterface.ParentForm.Top, 
                                                ref DsMain, ActiveHeaderIndex, Convert.ToInt32(_lvObservations.SelectedItems[0].Text), 
                                                false, ActivePrj, "", null, 0.0M, 0.0M, false) :
                                            new FrmObservation(-180, -80, 
                                                ref DsMain, ActiveHeaderIndex, Convert.ToInt32(_lvObservations.SelectedItems[0].Text), 
                                                false, ActivePrj, "", null, 0.0M, 0.0M, false,false)) as IFrmObservation;

                    // select both images * screenshot will be fitlered out in touch ui
                    if (IsTouchUI)
                    {
                        // The touch form is given the image currently in the picture box before
                        // the editor opens.
                        _frmTouch.DisplayObservationImage(_pbObservation.Image);
                    }

                    // Here the owner is always this form, even in touch UI, unlike the other two
                    // editors.
                    frmOb.ShowDialog(this);

                    // Turn off the secondary image queue to stop command window firing when observation is removed
                    if (IsTouchUI)
                    {
                        // Runs after the dialog closes, whatever result it returned.
                        _frmTouch.DisplayObservations();
                    }

                    // Only OK saves. A Retry result from this form is not handled here.
                    if (frmOb.DialogResult == DialogResult.OK)
                    {

                        // Re-Position Observations List so that Green highlight line still remains on same observation

                        nObsIndexA = frmOb.ObservationIndex;
                        // The index is read before Close and used to reselect the row after the
                        // list is rebuilt.
                        frmOb.Close();

                        FrmBusy bsy = new FrmBusy("Saving", "Please wait", true, true);
                        try
                        {
                            // The save runs inside Task.Run while the busy form is modal. An
                            // exception thrown there, including the missing-database one, comes
                            // back through both awaits into the catch below.
                            await bsy.ShowModal(async () =>
                            {
                                await Task.Run(() =>
                                {
                                    if (UpdateMain(3, 1000))
                                    {
                                        // DsMain is replaced and reloaded on the worker thread.
                                        // The list and end-position updates touch controls, so
                                        // they go through Invoke.
                                        DsMain = new DataSet();
                                        Thread.Sleep(500);
                                        DataManager.GetProjectData(ref DsMain, ActivePrj);
                                        Invoke(new Action(() =>
                                        {
                                            UpdateEndPositions(ActiveHeaderIndex, noUIUpdate: false, noForceSave: false);
                                            RefreshObservationList();
                                        }));
                                    }
                                    else
                                    {
                                        throw new Exception("The project database does not exist!");
                                    }
                                });
                            });

                            // After the save finishes, the reloaded rows are marked unchanged and
                            // then the grade is recalculated.
                            Invoke(new Action(() =>
                            {
                                DsMain.AcceptChanges();
                                // update grade
                                UpdateActiveHeaderGrade();
                            }));

                            // Go select the observation (if we can find it) 
                            Invoke(new Action(() =>
                            {
                                // Selecting the matching item raises SelectedIndexChanged, which
                                // refreshes the detail panel for it. If no item matches, nothing
                                // is selected, but the pipeline is still told the index.
                                foreach (ListViewItem item in _lvObservations.Items)
                                    if (item.Text == nObsIndexA.ToString())
                                    {
                                        try
                                        {
                                            item.Selected = true;
                                            _lvObservations.EnsureVisible(item.Index);
                                            break;
                                        }
                                        catch
                                        {
                                        }
                                    }

                                // notify pipeline of change
                                _pipeLineControl1.SelectedObservationIndex(nObsIndexA.ToString());
                            }));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("The following error was thrown whilst trying to save project specifics: " + ex.Message);
                        }
                        finally
                        {
                            // Runs on success and on error, so the busy form never stays open.
                            bsy.Hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update End Positions
        /// This method ensures that obvservation positions and defect ends for the 9999 obs are correct.
        /// It looks at where the defect ends are (NOT where they start) because the highest obs position MIGHT not be a tapping.
        /// However, the actual defect can end before it starts. So we ALSO consider the dactual defect end positions
        /// and choose whichever is higher as the "true" end of the inspection.
        /// 
        /// Logging has inserted at every significant step to provide visibility into file location/length which is a key risk area.
        /// </summary>
        private void UpdateEndPositions(int nHeaderIndex, bool noUIUpdate = false, bool noForceSave = false)
        {
            // Example: normal rows with highest Posistion 12.0 and highest DefectEnd 15.5, with
            // the 9999 row at 14.0, move the 9999 row to 15.5 and set Length to 15.5.
            int headerIndex = nHeaderIndex;
            LogInfo($"UpdateEndPositions started for HeaderIndex: {headerIndex}");

            try
            {
                // Get max normal observation position
                decimal maximumPosition = Convert.ToDecimal(DsMain.Tables["Observations"]
                    .Select($"ObservationIndex < 9999 AND HeaderIndex = {headerIndex}", "Posistion DESC")[0]["Posistion"]);
                LogDebug($"Initial max position: {maximumPosition}");

                // Get max DefectEnd if it exists
                decimal maxDefectEnd = -1;
                // If the top DefectEnd cannot be read or converted, maxDefectEnd stays -1. It then
                // cannot beat any position of -1 or more.
                try
                {
                    maxDefectEnd = Convert.ToDecimal(DsMain.Tables["Observations"]
                        .Select($"ObservationIndex < 9999 AND HeaderIndex = {headerIndex}", "DefectEnd DESC")[0]["DefectEnd"]);
                    LogDebug($"Max defect end position: {maxDefectEnd}");
                }
                catch (Exception ex)
                {
                    LogWarning($"Failed to get DefectEnd for HeaderIndex {headerIndex}: {ex.Message}");
                }

                // Ensure we choose the farthest valid position
                if (maxDefectEnd > maximumPosition)
                {
                    maximumPosition = maxDefectEnd;
                }
                LogDebug($"Normalized max position: {maximumPosition}");

                // Update final observation (ObservationIndex 9999) if necessary
                if (Convert.ToDecimal(DsMain.Tables["Observations"].Select($"ObservationIndex = 9999 AND HeaderIndex = {headerIndex}")[0]["Posistion"]) < maximumPosition)
                {
                    DsMain.Tables["Observations"].Select($"ObservationIndex = 9999 AND HeaderIndex = {headerIndex}")[0]["Posistion"] = maximumPosition;
                    LogInfo($"Updated final observation position to {maximumPosition}");
                }

                // Update header length if an extension is needed
                decimal endNode = Convert.ToDecimal(DsMain.Tables["Observations"].Select($"ObservationIndex = 9999 AND HeaderIndex = {headerIndex}")[0]["Posistion"]);
                // Length is set to the end-node position whenever they differ, so it can go down
                // as well as up.
                decimal currentLength = Convert.ToDecimal(DsMain.Tables["Headers"].Rows.Find(headerIndex.ToString())["Length"]);

                if (currentLength != endNode)
                {
                    LogInfo($"Header length update needed: Current Length = {currentLength}, End Node = {endNode}");
                    DsMain.Tables["Headers"].Rows.Find(headerIndex.ToString())["Length"] = endNode;

                    if (!noUIUpdate)
                    {
                        LogInfo($"Updating UI for header length of HeaderIndex: {headerIndex}");
                        // Updates the list item on the UI thread when called from a worker thread.
                        if (_lvxHeaders.InvokeRequired)
                        {
                            _lvxHeaders.Invoke(new Action(() => UpdateHeaderListViewItem(headerIndex, endNode)));
                        }
                        else
                        {
                            UpdateHeaderListViewItem(headerIndex, endNode);
                        }
                    }
                }

                // Reflow continuous defects to fix rendering issues
                Observations.ReflowContinuousDefects(DsMain.Tables["Observations"], headerIndex);

                // A failed save is only logged. The in-memory changes stay in DsMain.
                if (!noForceSave)
                {
                    LogInfo($"Forcing database update for HeaderIndex: {headerIndex}");
                    if (!UpdateMain(3, 1000))
                    {
                        LogError("Failed to update the database after updating end positions.");
                    }
                }

                LogInfo($"UpdateEndPositions completed for HeaderIndex: {headerIndex}");
            }
            catch (Exception ex)
            {
                // Every exception is logged and swallowed. Changes made before the failure remain
                // in DsMain.
                LogError($"An error occurred in UpdateEndPositions for HeaderIndex {headerIndex}: {ex.Message}");
            }
        }

        /// <summary>
        /// Helper method to update the UI list view item for a header.
        /// </summary>
        private void UpdateHeaderListViewItem(int nHeaderIndex, decimal endNode)
        {
            // Finds the first header item whose Tag equals the index. Each Tag must be a boxed
            // int, because a null or other type throws on the cast.
            ListViewItem selectedHeader = null;
            foreach (ListViewItem item in _lvxHeaders.Items)
            {
                if ((int)item.Tag == nHeaderIndex)
                {
                    selectedHeader = item;
                    break;
                }
            }

            if (selectedHeader != null)
            {
                // Sub-item 5 is the sixth column. The decimal is written with ToString, e.g. 15.5
                // becomes "15.5" under a culture that uses a dot.
                selectedHeader.SubItems[5].Text = endNode.ToString();
                LogDebug($"Updated ListView for HeaderIndex {nHeaderIndex} with End Node {endNode}");
            }
            else
            {
                LogWarning($"Could not find ListViewItem for HeaderIndex {nHeaderIndex}");
            }
        }
    }
}
