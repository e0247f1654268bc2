/*
 * Handles main-form events: toolbar and menu clicks that open projects, dialogs and an installer;
 * edits to header and observation comments; dragging a code from the code list onto the pipeline
 * control to insert an observation; and capturing a video frame as an observation image. Most
 * handlers read or write rows in DsMain's Headers and Observations tables, keyed by the header
 * index held in the selected header item's Tag. UpdateMain saves those tables with retries and
 * accepts changes only on success. The drag handlers share _dragCode, _lastObsDragY and
 * _dPanelScrolled, so DragEnter must run before DragOver and DragDrop. Image capture turns the
 * video interface's completion event into an awaitable task.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Data.SqlServerCe;
using System.Threading.Tasks;
using System.Windows.Forms;

using CodeArtEng.Controls;
using Clifton.Core.Pipes;

using Microsoft.Win32;

using velteDor;
using PostSharp.Aspects;
using LorvoliaUtils;

#endregion

namespace Lorvolia
{
    public partial class FrmMain : Form
    {

        private void toolBarButtonPlan_Click(object sender, EventArgs e)
        {
            // Reuses the site plan menu item's handler, then calls Enable so the form's controls
            // match the new state.
            this._menuSitePlan.PerformClick();
            Enable();
        }

        private void toolBarButtonReport_Click(object sender, EventArgs e)
        {
            // Same pattern as the plan button: runs the full report menu item, then refreshes
            // control state with Enable.
            this._mnuReportFull.PerformClick();
            Enable();
        }

        private void uCtrlVideo1_VideoPathChanged(string videoPath)
        {
            try
            {
                // Store location of different content types used by lorvolia
                SaveLocation.UpdateSavePath("video", videoPath);

                Trace.WriteLine("Updated video save path to {0}", videoPath);
            }
            catch
            {
                throw;
            }
        }

        private void videoCaptureSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Define the remote URL and where we want to download/extract
            string remoteFileUrl = @"https://downloads.example/wp-content/downloads/latestinstallers/video-grabber-setup.zip";

            // Initialize the RemoteInstaller
            string installFolder = Path.Combine(Path.GetTempPath(), "LorvoliaUpdates");
            var rInst = new RemoteInstaller(installFolder);

            // Start the install (skip if you only want to download)
            rInst.InstallRemoteSetup(remoteFileUrl, true);
        }

        // Note: It would be easy to combine the following two handler
        private async void toolStripMruList1_RecentFileClicked(object sender, RecentFileClickedEventArgs e)
        {
            // The project name is the last folder of the selected file's path. For example,
            // C:\Data\Survey1\project.sdf gives the directory C:\Data\Survey1, the last separator
            // sits before "Survey1", and StrName becomes "Survey1". If the directory has no
            // separator, ind is -1 and the whole directory string is used.
            Utils.ProjectDetails curPrjDetails = new Utils.ProjectDetails();

            int ind = Path.GetDirectoryName(e.FileName).LastIndexOfAny(new[] { '\\', '/' });

            curPrjDetails.StrName = Path.GetDirectoryName(e.FileName).Substring(ind + 1);
            curPrjDetails.StrLocation = Path.GetDirectoryName(e.FileName);

            // async void: an exception thrown by InitNewProject here is not caught by this
            // handler.
            await InitNewProject(curPrjDetails);
        }

        private async void openLegacyProjectToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The filter only lists files named exactly project.sdf, so the user can only pick a
            // project database. Its folder then supplies the project name and location, as in the
            // recent-file handler.
            OpenFileDialog openDialog = new OpenFileDialog();

            openDialog.Title = "Select Project Database (project.sdf)";
            openDialog.InitialDirectory = @"";
            openDialog.Filter = @"LorvoLia Project Database' (project.sdf)|project.sdf;";
            openDialog.RestoreDirectory = true;

            try
            {
                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    Utils.ProjectDetails curPrjDetails = new Utils.ProjectDetails();

                    int ind = Path.GetDirectoryName(openDialog.FileName).LastIndexOfAny(new[] { '\\', '/' });
                    curPrjDetails.StrName = Path.GetDirectoryName(openDialog.FileName).Substring(ind + 1);
                    curPrjDetails.StrLocation = Path.GetDirectoryName(openDialog.FileName);

                    await InitNewProject(curPrjDetails);
                }
            }
            catch (Exception error)
            {
                // Failures from the dialog or from InitNewProject are reported to the user and are
                // not rethrown.
                MessageBox.Show("Lorvolia could not open the project : " + error.Message);
            }

            // Runs whether the dialog was confirmed, cancelled or failed, so the window always
            // leaves the minimized or maximized state.
            WindowState = FormWindowState.Normal;
        }

        private async void metricDemoProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Fills colOfProjects with the known projects and looks for the one named "Metric Demo
            // Project". Because of the break statements, only the first matching entry is used.
            ArrayList colOfProjects = new ArrayList();
            DataManager.GetProjectCount(ref colOfProjects);

            Utils.ProjectDetails demoProject = new Utils.ProjectDetails();
            // Sentinel name: if no entry matches, it stays "[Not Found]" and no project is opened.
            demoProject.StrName = @"[Not Found]"; // indicates project not found in the list of projects

            foreach (Utils.ProjectDetails project in colOfProjects)
            {
                if (project.StrName == @"Metric Demo Project")
                {
                    // An empty location marks an older list entry. Its location is rebuilt as
                    // CommonApplicationData\Lorvolia 550\<name>, and that location is used even
                    // when no project exists there to move.
                    if (project.StrLocation == "")
                    {
                        // Handle conversion from pre v6 structure
                        Utils.ProjectDetails convertedProject = new Utils.ProjectDetails();
                        convertedProject.StrName = project.StrName;

                        // The rebuilt location is built from the shared CommonApplicationData
                        // folder, not from the user's documents folder.
                        string destinationProjectFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");
                        convertedProject.StrLocation = Path.Combine(destinationProjectFolder, project.StrName);

                        // MoveProject is called only when ProjectExists reports a project at the
                        // rebuilt location. The converted details are used either way.
                        if (ProjectExists(convertedProject.StrLocation))
                        {
                            // Note: New release 5.5.0.x moves the demo project under 'Common Application Data' rather than 'Documents'
                            DataManager.MoveProject(convertedProject);
                        }
                        demoProject = convertedProject;

                        break;

                    }
                    // An entry that already has a location is opened as it is, with no conversion.
                    demoProject = project;   // project is in list and up to date: load it
                    break;
                }
            }

            if (demoProject.StrName != @"[Not Found]")
            {
                await InitNewProject(demoProject);
            }
        }

        private void menuItem8_Click(object sender, EventArgs e)
        {
            // Shown modally, so the main form waits until the license window closes.
            FrmLicense frmLic = new FrmLicense();
            frmLic.ShowDialog();
        }

        private void mnuSystemInfo_Click(object sender, EventArgs e)
        {
            // Receives the video control and is shown modeless, owned by this form, so the main
            // form stays usable.
            FrmDebugInfo frmDbg = new FrmDebugInfo(this._uCtrlVideo1);

            frmDbg.Show(this);    // we can't show as Dialog with this technology so we emulate dialog by diabling our form
        }

        #region Header manipulation event handlers
        private void rtHeaderComment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Writes the edited comment into the Headers row found by its primary key, the active
            // header index. The write is skipped while _bLock is set or when no header is
            // selected.
            if (_lvxHeaders.SelectedItems.Count > 0 && !_bLock)
            {
                DataRow dr = DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex);
                dr["Comment"] = _rtHeaderComment.Text;
            }
        }

        private void rtObsComments_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Observation rows have a two-part key: the observation number, read from the first
            // column text of the selected list item, and the active header index. Both a header
            // and an observation must be selected.
            if (_lvObservations.SelectedItems.Count > 0 && !_bLock && _lvxHeaders.SelectedItems.Count > 0)
            {
                int obsIndex = Convert.ToInt32(_lvObservations.SelectedItems[0].Text);
                DataRow dr = DsMain.Tables["Observations"].Rows.Find(new object[] { obsIndex, ActiveHeaderIndex });
                dr["Comments"] = _rtObsComments.Text;
            }
        }
        #endregion

        #region Drag and drop implementation
        private void lbCodes_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Starts a move drag that carries the selected code. DoDragDrop does not return until
            // the drop finishes or is cancelled.
            if (_lbCodes.SelectedItem != null)
                this._lbCodes.DoDragDrop(_lbCodes.SelectedItem, DragDropEffects.Move);
        }

        private void lbCodes_DragOver(object sender, DragEventArgs e)
        {
            // Lets the list box itself accept the drag as a move, so the cursor does not show "no
            // drop" while the drag is still over the list.
            e.Effect = System.Windows.Forms.DragDropEffects.Move;
        }

        private void pipeLineControl1_DragEnter(object sender, DragEventArgs e)
        {
            // Only string payloads, the codes dragged from _lbCodes, are accepted. Anything else
            // is refused before _dragCode is touched.
            if (!e.Data.GetDataPresent(typeof(string)))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Stored for the rest of the drag, because DragOver and DragDrop need the code and
            // read it from this field.
            _dragCode = e.Data.GetData(typeof(string)).ToString();

            this._pipeLineControl1.pbCode.SizeMode = PictureBoxSizeMode.AutoSize;
            this._pipeLineControl1.pbCode.Image = _pipeLineControl1.DrawObsDropHandle(_dragCode, 1);
            // e.X and e.Y are screen coordinates, so they are converted to the pipeline control's
            // client space before the preview is placed.
            int x = this._pipeLineControl1.PointToClient(new Point(e.X, e.Y)).X;
            int y = this._pipeLineControl1.PointToClient(new Point(e.X, e.Y)).Y;

            _pipeLineControl1.pbCode.Top = y;
            _pipeLineControl1.pbCode.Left = x;
            _pipeLineControl1.pbCode.Visible = true;
            // Puts the preview picture box above the observation panel so it stays visible while
            // it follows the cursor.
            _pipeLineControl1.pbCode.BringToFront();
        }

        public static Cursor CreateCursor(Bitmap bmp, int xHotSpot, int yHotSpot)
        {
            // Builds a cursor from a bitmap by reading its icon info, replacing the hotspot, and
            // clearing fIcon so Win32 treats the result as a cursor that honours the given
            // hotspot.
            IconInfo iconInfo = new IconInfo();
            GetIconInfo(bmp.GetHicon(), ref iconInfo);
            iconInfo.xHotspot = xHotSpot;
            iconInfo.yHotspot = yHotSpot;
            iconInfo.fIcon = false;
            return new Cursor(CreateIconIndirect(ref iconInfo));
        }

        private void pipeLineControl1_DragDrop(object sender, DragEventArgs e)
        {
            // The 25-pixel upward offset matches the one in DragOver, so the drop lands where the
            // preview was last drawn.
            int y = this._pipeLineControl1.PointToClient(new Point(e.X, e.Y)).Y - 25;

            // The 2-pixel offset matches the y - 2 given to DrawObsDropHandle in DragOver. The new
            // observation gets the dragged code at the position mapped from that pixel row.
            NewObEx(_dragCode, _pipeLineControl1.GetObservationPosForPixelY(y - 2), false, -1, -1);

            // Hides the preview and repaints the form once the observation has been inserted.
            _pipeLineControl1.pbCode.Visible = false;
            this.Invalidate();
        }

        private void pipeLineControl1_DragOver(object sender, DragEventArgs e)
        {
            int x = this._pipeLineControl1.PointToClient(new Point(e.X, e.Y)).X;
            // y is shifted 25 pixels up, so the edge tests below use the shifted value, not the
            // raw cursor row.
            int y = _pipeLineControl1.PointToClient(new Point(e.X, e.Y)).Y - 25;

            _pipeLineControl1.pbCode.Top = y;
            _pipeLineControl1.pbCode.Left = x;

            e.Effect = DragDropEffects.Move;

            // Auto-scroll: within 10 pixels of the panel's bottom the panel scrolls down by 2, and
            // above 10 pixels from the top it scrolls up by 2. Each step is throttled by
            // _dPanelScrolled.
            if (y >= _pipeLineControl1.pnlObservations.Height - 10)
            {
                // 1000 ticks is 100 microseconds, because one DateTime tick is 100 ns. A step is
                // allowed only when at least that much time has passed since the last scroll or
                // redraw.
                if (_dPanelScrolled.Ticks + 1000 < DateTime.Now.Ticks)
                {
                    _pipeLineControl1.pnlObservations.VerticalScroll.Value += 2;
                    _dPanelScrolled = DateTime.Now;
                }
            }
            else if (y < 10)
            {
                if (_dPanelScrolled.Ticks + 1000 < DateTime.Now.Ticks)
                {
                    // Clamps at the scroll minimum, so a value of 1 goes to Minimum instead of -1.
                    if (_pipeLineControl1.pnlObservations.VerticalScroll.Value - 2 > _pipeLineControl1.pnlObservations.VerticalScroll.Minimum)
                        _pipeLineControl1.pnlObservations.VerticalScroll.Value -= 2;
                    else
                        _pipeLineControl1.pnlObservations.VerticalScroll.Value = _pipeLineControl1.pnlObservations.VerticalScroll.Minimum;
                    _dPanelScrolled = DateTime.Now;
                }
            }

            // Shares the same timestamp as scrolling, so a scroll step also delays the next redraw
            // of the preview.
            if (_dPanelScrolled.Ticks + 1000 < DateTime.Now.Ticks)
            {
                // The drop handle image is redrawn only when the row changed, which avoids
                // rebuilding the same bitmap on every drag event.
                if (_lastObsDragY != y)
                {
                    _pipeLineControl1.pbCode.Image = _pipeLineControl1.DrawObsDropHandle(_dragCode, y - 2);
                    _lastObsDragY = y;
                }

                _dPanelScrolled = DateTime.Now;
            }
        }

        private void pipeLineControl1_ObservationOpen(int index)
        {
            // Follows the pipeline control's selection only when the list already has a selected
            // item. The matching item is then selected and the edit menu item is clicked to open
            // it.
            if (_lvObservations.SelectedItems.Count > 0)
            {
                _lvObservations.FindItemWithText(index.ToString()).Selected = true;
                _menuItemObsEdit.PerformClick();
            }
        }

        private void pipeLineControl1_ObservationSelected(int index)
        {
            // Same selection sync as ObservationOpen, without opening the editor.
            if (_lvObservations.SelectedItems.Count > 0)
            {
                _lvObservations.FindItemWithText(index.ToString()).Selected = true;
            }
        }

        #endregion

        private void lbCodes_MouseHover(object sender, EventArgs e)
        {
            // Looks up the code under the cursor in the Codes table by primary key and shows its
            // ReportAs text as the tooltip. When the cursor is over no item, nothing changes.
            string ret = DetermineHoveredItem();
            if (ret != null)
            {
                ret = DsObs.Tables["Codes"].Rows.Find(ret)["ReportAs"].ToString();
                _tipList.SetToolTip(_lbCodes, ret);

                // Called with the list box handle after each tooltip update.
                MouseInput.ResetMouseHover(_lbCodes.Handle);
            }

        }

        private string DetermineHoveredItem()
        {
            // Cursor.Position is in screen coordinates. IndexFromPoint needs client coordinates
            // and returns -1 when the point is over no item.
            Point pos = System.Windows.Forms.Cursor.Position;
            System.Drawing.Point point = _lbCodes.PointToClient(pos);
            int index = this._lbCodes.IndexFromPoint(point);

            if (index != -1)
            {
                // An item that is not a string gives null through as, which the caller treats like
                // no hovered item.
                return _lbCodes.Items[index] as string;
            }
            return null;
        }

        #region Progress Visualization

        public int ActiveHeaderIndex
        {
            get
            {
                int index = -1;
                // The lambda writes to the captured local, which is read after InvokeIfNeeded
                // returns. -1 means no header is selected, and callers test for that value.
                InvokeIfNeeded(() =>
                {
                    if (this._lvxHeaders.SelectedItems.Count == 0)
                    {
                        index = -1;
                        return;
                    }

                    index = Convert.ToInt32(this._lvxHeaders.SelectedItems[0].Tag);
                });
                return index;
            }
        }

        public bool ActiveHeaderIsEmpty
        {
            get
            {
                bool isEmpty = true;
                InvokeIfNeeded(() =>
                {
                    // A header counts as empty when there is no selection, no dataset or no
                    // Headers table, or when its row is missing or StartRef is DBNull or "". Only
                    // a non-empty StartRef makes it false.
                    if (ActiveHeaderIndex == -1 || DsMain == null || DsMain.Tables["Headers"] == null)
                    {
                        isEmpty = true;
                        return;
                    }

                    DataTable headers = DsMain.Tables["Headers"];
                    if (headers != null)
                    {
                        DataRow row = headers.Rows.Find(ActiveHeaderIndex);
                        if (row != null)
                        {
                            object o = row["StartRef"];
                            if (o != DBNull.Value)
                            {
                                isEmpty = o.ToString() == "";
                            }
                        }

                    }
                });
                return isEmpty;
            }
        }

        public bool ActiveHeaderNeedsFinishing
        {
            get
            {
                bool needsFinishing = false;
                InvokeIfNeeded(() =>
                {
                    if (ActiveHeaderIndex == -1)
                    {
                        needsFinishing = false;
                        return;
                    }

                    // Looks for the active header's observation with ObservationIndex 9999. The
                    // header needs finishing only if that row's Specifics is "Pending", and if
                    // there is no such row the result is false.
                    DataRow[] row = DsMain.Tables["Observations"]
                        .Select("ObservationIndex = 9999 AND HeaderIndex = " + ActiveHeaderIndex);
                    if (row.Length > 0)
                    {
                        needsFinishing = row[0]["Specifics"].ToString() == "Pending";
                    }
                });
                return needsFinishing;
            }
        }

        public Utils.ProjectDetails ActiveProject
        {
            get { return ActivePrj; }
        }

        public bool ProjectIsLoaded
        {
            // A null StrLocation means no project has been opened.
            get { return ActiveProject.StrLocation != null; }
        }

        public void CompleteSurvey()
        {
            // Only works if the active header needs finishing
            if (ActiveHeaderNeedsFinishing)
            {
                // Selects the last observation in the list before FinishNodeEdit, which suggests
                // that method works on the current selection.
                _lvObservations.Items[_lvObservations.Items.Count - 1].EnsureVisible();
                _lvObservations.Items[_lvObservations.Items.Count - 1].Selected = true;

                FinishNodeEdit();
            }
        }
        #endregion

        #region Observation manipulation
        public async void NewOb()
        {
            // Starts a new observation at MeasuredPosition with no preset code. async void, so
            // callers cannot await it or catch its errors.
            await NewObEx(null, MeasuredPosition, false, -1, -1);
        }
        #endregion

        private async void butObsNew_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs only with both a header and an observation selected. Otherwise the click
                // does nothing.
                if (_lvxHeaders.SelectedItems.Count > 0 && _lvObservations.SelectedItems.Count > 0)
                {
                    LogInfo("New observation initiated.");
                    _bNewObservation = true;

                    // Awaits the one-shot capture. A faulted capture throws here and is handled by
                    // the catch below. A null result means there was no source to capture from.
                    Bitmap capturedImage = await CaptureImageAsync();

                    if (capturedImage != null)
                    {
                        // Ensure UI access occurs on the main thread        
                        if (_pbObservation2.InvokeRequired)
                        {
                            _pbObservation2.Invoke(new Action(() =>
                            {
                                DisposeOldImageAndOrSetNew(capturedImage);
                            }));
                        }
                        else
                        {
                            DisposeOldImageAndOrSetNew(capturedImage);
                        }

                        LogInfo("New observation process completed successfully.");
                    }
                    else
                    {
                        LogWarning("Image capture failed or was cancelled.");

                        // Always true here, since it was set above. The -3 reset and the cleared
                        // flag run on every failed or skipped capture.
                        if (_bNewObservation)
                        {
                            // No last capture, start from scratch
                            _lastCaptureFrame = -3;
                            _bNewObservation = false;
                        }

                        // Clears the picture, then starts a new observation without an image
                        // through NewOb.
                        DisposeOldImageAndOrSetNew(null);
                        NewOb();
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("An error occurred during observation: " + ex.Message);
                LogDebug("Exception stack trace: " + ex.StackTrace);
                // Errors are logged with the stack trace and shown to the user; they are not
                // rethrown.
                MessageBox.Show("An error occurred: " + ex.Message);
            }
        }

        private void DisposeOldImageAndOrSetNew(Bitmap newImage)
        {
            try
            {
                // Only proceed with disposal if the current image is not null
                if (_pbObservation2.Image != null)
                {
                    LogDebug("Disposing of the previous image.");

                    // Detach the old image from the PictureBox to avoid UI access conflicts
                    Image oldImage = _pbObservation2.Image;
                    // Detaching first means the PictureBox never paints an image that is being
                    // disposed on the worker thread.
                    _pbObservation2.Image = null;

                    // Dispose the detached image asynchronously
                    Task.Run(() =>
                    {
                        try
                        {
                            oldImage.Dispose();  // Safely dispose of the detached image
                            LogInfo("Previous image disposed safely.");
                        }
                        catch (Exception ex)
                        {
                            LogError("Error disposing previous image: " + ex.Message);
                        }
                    });
                }

                // Set the new captured image to the PictureBox, if provided
                if (newImage != null)
                {
                    _pbObservation2.Image = newImage;  // Assign the new image to the PictureBox
                    LogInfo("New image set for observation.");
                }
            }
            catch (Exception ex)
            {
                LogError("Error setting new image: " + ex.Message);
            }
        }

        private Task<Bitmap> CaptureImageAsync()
        {
            // Turns the event-based capture into a Task: the handler below completes tcs with a
            // cloned bitmap, or faults it if the frame is null or cloning fails.
            TaskCompletionSource<Bitmap> tcs = new TaskCompletionSource<Bitmap>();
            LogInfo("Starting image capture...");

            // Set up the event handler for capture completion
            velteDor.FrameCaptureComplete onCaptureComplete = null;
            onCaptureComplete = (bitmap, frame, pos) =>
            {
                if (bitmap != null)
                {
                    try
                    {
                        LogInfo($"Image captured successfully at frame {frame}, position: {pos}");
                        // The clone gives the caller its own bitmap, separate from the one passed
                        // to the event handler.
                        Bitmap clonedBitmap = (Bitmap)bitmap.Clone();  // Clone the captured bitmap
                        LogDebug("Cloned the captured image.");
                        tcs.SetResult(clonedBitmap);  // Resolve the TaskCompletionSource with the captured image
                    }
                    catch (Exception ex)
                    {
                        LogError("Error cloning bitmap: " + ex.Message);
                        tcs.SetException(new Exception("Error cloning bitmap: " + ex.Message));
                    }
                }
                else
                {
                    LogWarning("Captured image is null.");
                    tcs.SetException(new Exception("Captured image is null."));
                }

                // Unsubscribe from the event to avoid memory leaks
                videoInterface.CaptureComplete -= onCaptureComplete;
            };

            // Subscribe to the capture complete event
            videoInterface.CaptureComplete += onCaptureComplete;
            try
            {
                int outq = 0;
                // Without a source the task completes at once with null and the handler is
                // removed, so a later capture cannot resolve this task.
                if (videoInterface.CanCapture())
                {
                    LogInfo("Triggering image capture...");
                    // Trigger the image capture
                    videoInterface.CaptureImage(0, ref outq);
                }
                else
                {
                    LogInfo("No live or video source to capture from");
                    videoInterface.CaptureComplete -= onCaptureComplete;
                    tcs.SetResult(null);
                }
            }
            catch (Exception ex)
            {
                LogError("Error triggering image capture: " + ex.Message);
                // A failure while starting the capture faults the task and removes the handler, so
                // the await in the caller throws.
                tcs.SetException(ex);

                // Unsubscribe from the event to avoid memory leaks
                videoInterface.CaptureComplete -= onCaptureComplete;
            }

            return tcs.Task;
        }

        public void HeaderSync(int index)
        {
            // Clears the selection, then selects the first header whose Tag equals index and
            // scrolls it into view. If none matches, no header stays selected.
            _lvxHeaders.SelectedItems.Clear();
            foreach (ListViewItem lvi in _lvxHeaders.Items)
            {
                if (Convert.ToInt32(lvi.Tag) == index)
                {
                    lvi.EnsureVisible();
                    lvi.Selected = true;
                    break;
                }
            }
        }

        public void ObservationSync(int index)
        {
            // index is a position in the list, not an observation number from the first column.
            _lvObservations.Items[index].Selected = true;
        }

        private void mnuProject_Click(object sender, System.EventArgs e)
        {
            ShowProjectManager();
        }

        public void ShowProjectManager()
        {
            // Opens the manager only when a project name is set. ActivePrj is passed by ref and
            // then replaced with the form's Project after the dialog closes.
            if (ActivePrj.StrName != null)
            {
                FrmProjectManager frmProject = new FrmProjectManager(ref ActivePrj, false, null, null);

                frmProject.ShowDialog();

                ActivePrj = frmProject.Project;

                // Checks the edited contractor's surveyor against the headers, possibly prompting
                // the user.
                SetSurveyorToAllHeaders();
            }

            // Runs even when no project is loaded.
            this.RefreshSummary(false);
        }

        public bool UpdateMain(int maxRetries = 3, int retryDelayMs = 1000)
        {
            bool updateSuccessful = false;

            // With the defaults, a lock timeout sleeps 1000 ms after attempts 1 and 2, and a third
            // timeout returns false, so at most 2 seconds are spent waiting. The sleep blocks the
            // calling thread.
            for (int attempt = 0; attempt < maxRetries; attempt++)
            {
                try
                {
                    LogInfo($"UpdateMain: Attempt {attempt + 1}/{maxRetries}");

                    // Attempt to update project data
                    if (!DataManager.UpdateProjectData(ref DsMain, ActivePrj, false))
                    {
                        // A false result is turned into an exception, which the general catch
                        // below handles by returning false without retrying.
                        throw new Exception("Failed to update project data.");
                    }

                    // If we reach here, the operation was successful
                    updateSuccessful = true;
                    break;
                }
                catch (SqlCeLockTimeoutException)
                {
                    LogWarning($"Database lock timeout during update attempt {attempt + 1}. Retrying...");

                    if (attempt == maxRetries - 1)
                    {
                        // This was the last attempt, log an error
                        LogError("Max retries reached. Database update failed due to lock timeout.");
                        return false;
                    }

                    // Wait before retrying
                    System.Threading.Thread.Sleep(retryDelayMs);
                }
                catch (Exception ex)
                {
                    LogError($"UpdateMain: Unexpected error during database update: {ex.Message}");
                    return false;
                }
            }

            // Only accept changes if the update was fully successful
            if (updateSuccessful)
            {
                // AcceptChanges runs only after a successful save. On failure the rows keep their
                // changed state, so a later call can try again.
                DsMain.AcceptChanges();
                LogInfo($"UpdateMain: Success and changes accepted.");
            }

            return updateSuccessful;
        }

        public bool MakePlaceHolder()
        {
            FrmGetValue val = new FrmGetValue("Provide an optional comment for the placeholder", "Placeholder");
            val.BringToFront();
            val.ShowDialog(this);

            // Cancelling the comment dialog adds no header.
            if (val.DialogResult == DialogResult.Cancel)
            {
                return false;
            }

            // New header index and order are one past the largest existing values. With no rows
            // they are 0 and 1. With one row whose HeaderIndex is 4 and HeaderOrder is 2, they
            // become 5 and 3.
            int hi = 0;
            int ho = 1;

            if (DsMain.Tables["Headers"].Rows.Count == 1)
            {
                hi = (int)DsMain.Tables["Headers"].Rows[0]["HeaderIndex"];
                hi++;
                ho = (int)DsMain.Tables["Headers"].Rows[0]["HeaderOrder"];
                ho++;
            }
            else if (DsMain.Tables["Headers"].Rows.Count > 1)
            {
                // With several rows, only headers with HeaderIndex greater than 0 are considered
                // for both the largest index and the largest order.
                hi = (int)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderIndex DESC")[0]["HeaderIndex"];
                hi++;
                ho = (int)DsMain.Tables["Headers"].Select("HeaderIndex > 0", "HeaderOrder DESC")[0]["HeaderOrder"];
                ho++;
            }

            DataRow dr = DsMain.Tables["Headers"].NewRow();
            dr["HeaderIndex"] = hi;
            dr["HeaderOrder"] = ho;
            dr["Comment"] = val.StrVal;
            DsMain.Tables["Headers"].Rows.Add(dr);

            // Saves before refreshing the list, then selects the last list item, which is taken to
            // be the new placeholder.
            UpdateMain();
            RefreshHeaderList();
            _lvxHeaders.Items[_lvxHeaders.Items.Count - 1].Selected = true;

            return true;
        }

        /// <summary>
        /// Delete image from current observation
        /// </summary>
        public void DeleteObsImage()
        {
            if (_lvxHeaders.SelectedItems.Count > 0 && _lvObservations.SelectedItems.Count > 0)
            {
                try
                {
                    // Resets the image controls. A failure here, such as a missing image, is
                    // swallowed so the data update below still runs.
                    this._tbFrame.Text = "No Image";
                    this._cbImageExport.Enabled = false;
                    this._cbImageDelete.Enabled = false;

                    this._pbObservation.Image.Dispose();
                    this._pbObservation.Image = new Bitmap(this._pbObservation.Width, this._pbObservation.Height);
                    // Clears the seventh column only when the row has exactly seven subitems.
                    if (_lvObservations.SelectedItems[0].SubItems.Count == 7)
                    {
                        _lvObservations.SelectedItems[0].SubItems[6].Text = "";
                    }
                }
                catch
                {
                }

                // Frame 0 is stored for the observation, and a blank bitmap the size of the
                // picture box replaces the stored image.
                object[] key = { Convert.ToInt32(_lvObservations.SelectedItems[0].Text), ActiveHeaderIndex };
                DsMain.Tables["Observations"].Rows.Find(key)["Frame"] = 0;
                DataManager.UpdateObsImage(ActivePrj, new Bitmap(this._pbObservation.Width, this._pbObservation.Height), (int)key[0], (int)key[1]);

                // The touch form is cleared as well, so both views show no image.
                if (IsTouchUI)
                {
                    _frmTouch.ClearObservationImage();
                    _frmTouch.DisplayCaptureText = "There is no Image attached to this Observation";
                }
            }
        }

        #region Private methods

        private void SetSurveyorToAllHeaders()
        {
            if (ProjectIsLoaded)
            {
                // Headers are only checked when the active contractor has a non-empty surveyor. A
                // null contractor counts as empty.
                string surv = DataManager.GetProjectContractor(ActiveProject)?.Surveyor;
                if (!string.IsNullOrEmpty(surv))
                {
                    // Single quotes are doubled for the DataTable filter syntax, so a surname with
                    // an apostrophe does not break the expression.
                    string survFilter = surv.Replace("'", "''");
                    // Selects the headers that have a start reference but a different operator.
                    // The user is asked once, and on Yes every matched header gets the surveyor
                    // and the table is saved.
                    DataRow[] rows = DsMain.Tables["Headers"].Select("StartRef <> '' AND Operator <> '" + survFilter + "'", "HeaderIndex DESC");
                    if (rows.Length > 0)
                    {
                        if (MessageBox.Show("The surveyor assigned to your active contractor is not the indicated surveyor on all of your section headers.\nWould you like me to update the surveyor on each section header for you?", "Potential Surveyor mismatch", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // Only update those rows with a non empty start field
                            foreach (DataRow dr in rows)
                            {
                                dr["Operator"] = surv;
                            }
                            UpdateMain();
                        }
                    }
                }
            }

        }
        #endregion
    }
}
