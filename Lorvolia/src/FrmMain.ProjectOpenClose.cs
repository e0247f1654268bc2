/*
 * Creates, opens, refreshes and closes survey projects for the main form, and edits their headers,
 * observations, observation images and video overlay text. NewProjectAsync and OpenProjectAsync
 * build a ProjectDetails and pass it to InitNewProject. InitNewProject shows a busy form while
 * InitNewProjectWorkAsync closes any loaded project, loads the database into DsMain, upgrades the
 * file format and reloads DsObs, then enables controls and refreshes the lists on the UI thread.
 * Closing saves DsMain, verifies coding and closes the data layer on a background thread, then
 * UpdateUIAfterProjectClose disables the controls. DsMain, DsObs and ActivePrj are the shared
 * state that most methods here read or replace.
 */
namespace Lorvolia
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using CodeArtEng.Controls;

    using ghDShow;
    using velteDor;

    using Properties;

    /// <summary>
    /// Summary description for FrmMain.
    /// </summary>
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Creates a new project by the asynchronous.
        /// </summary>
        public async Task NewProjectAsync(bool fromXML = false)
        {
            // Any exception from the dialogs, the project set-up or the XML import ends here and
            // is shown to the user; nothing is rethrown to the caller.
            try
            {
                // The new-project dialog starts from the folder of the currently active project.
                FrmNewProject frm = new FrmNewProject(this.ActivePrj.StrLocation);
                frm.ShowDialog(this);
                // Cancelling the dialog returns before any project is built, so the active project
                // stays as it was.
                if (frm.DialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // The project folder is the chosen location joined with the project name, e.g.
                // location C:\Surveys and name Job1 give C:\Surveys\Job1.
                var p = new Utils.ProjectDetails
                            {
                                StrName = frm.StrProjectName,
                                StrLocation = Path.Combine(frm.StrLocation, frm.StrProjectName)
                            };

                // InitNewProject returns false when the video interface is active or loading
                // fails; in that case neither the XML import nor the project manager runs.
                if (await InitNewProject(p))
                {
                    // These stay null unless an XML file is imported and yields at least one
                    // header; the project manager form receives them either way.
                    string inputRef = null;
                    string roadName = null;

                    if (fromXML)
                    {
                        var od = new OpenFileDialog
                                     {
                                         Title = "Select XML File",
                                         InitialDirectory = "",
                                         Filter = "XML Files(*.xml; *.mscc5)|*.xml; *.mscc5;",
                                         RestoreDirectory = true
                                     };

                        // Cancelling the XML picker still leaves the new project open; the project
                        // manager then opens with null road and place values.
                        if (od.ShowDialog() == DialogResult.OK)
                        {
                            this.ImportXML(od.FileName);

                            //grab first header values to populate project manager fields
                            if (this._lvxHeaders.Items.Count > 0)
                            {
                                // The first Headers row supplies the place and road, while the
                                // guard checks the header list view, so the import must have
                                // filled both before this point.
                                inputRef = this.DsMain.Tables["Headers"].Rows[0]["Place"].ToString();
                                roadName = this.DsMain.Tables["Headers"].Rows[0]["Road"].ToString();
                            }
                        }
                    }

                    // ActivePrj is passed by reference, and after the dialog closes it is replaced
                    // with frmpm.Project whatever button the user pressed.
                    var frmpm = new FrmProjectManager(ref ActivePrj, true, roadName, inputRef);
                    frmpm.ShowDialog(this);
                    this.ActivePrj = frmpm.Project;
                    // Only a blank project starts a first header at once, by clicking the
                    // new-header button; an XML import already brings its own headers.
                    if (!fromXML)
                    {
                        this._cbNewHeader.PerformClick();
                    }
                }
            }
            catch (Exception ioe)
            {
                // The message joins a fixed prefix, a line break and the exception text.
                MessageBox.Show("Project creation failed with the following error:\n" + ioe.Message);
            }
        }

        /// <summary>
        /// Handles the Click event of the mnuNewProject control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void mnuNewProject_Click(object sender, EventArgs e)
        {
            // The menu item's caption decides the mode: only the exact text New Project From XML
            // starts an XML import, and any other caption creates a blank project.
            var menuItem = sender as ToolStripMenuItem;
            bool isFromXml = menuItem.Text == "New Project From XML";
            // The task is started but not awaited, so the handler returns at the first await
            // inside NewProjectAsync; its failures are caught and shown by NewProjectAsync itself.
            NewProjectAsync(isFromXml).ConfigureAwait(false);
        }

        /// <summary>
        /// Refreshes the project asynchronous.
        /// </summary>
        /// <param name="prj">The PRJ.</param>
        /// <returns></returns>
        private async Task<bool> RefreshProjectAsync(Utils.ProjectDetails prj)
        {
            // Swaps in another project: it closes the current one, loads prj into DsMain, enables
            // the project controls and reloads every list; any failure lands in the catch, which
            // puts the form into a no-project state and returns false.
            try
            {
                // While the video interface is active the switch is refused and the current
                // project is left untouched.
                if (videoInterface.Active)
                {
                    return false;
                }

                LogDebug("Closing existing project asynchronously.");
                // The old project is closed before ActivePrj is replaced, because closing saves
                // against whatever ActivePrj holds at that moment.
                await CloseProjectAsync();

                this.ActivePrj = prj;
                DataManager.InitProject(prj);
                // A false result from GetProjectData is turned into an exception so the catch
                // below performs the reset.
                if (!DataManager.GetProjectData(ref DsMain, this.ActivePrj))
                {
                    throw new Exception("The Project database does not exist!");
                }

                if (!this.IsZendefen)
                {
                    this.Text = "Lorvolia :- (" + this.ActivePrj.StrName + ") : " + this.ActivePrj.StrLocation;
                }

                this.videoInterface.Enabled = true;
                this._pnlHeaders.Enabled = true;
                this._lvxHeaders.Enabled = true;
                this.drainDrawToolStripMenuItem.Enabled = true;
                this.importXMLProjectToolStripMenuItem.Enabled = true;
                this.xmlAssetInfoToolStripMenuItem.Enabled = true;
                this.projectReportToolStripMenuItem.Enabled = true;

                // DsObs is cleared and then replaced by a fresh DataSet before
                // GetObservationSpecifics fills it by reference.
                this.DsObs.Clear();
                this.DsObs = new DataSet();
                DataManager.GetObservationSpecifics(ref this.DsObs);
                this.RefreshSummary(false);
                this.RefreshHeaderList(false);
                this.PopulateObservationList(false);
                // Deselecting and reselecting the first header raises a selection change even when
                // it was already selected; with an empty list the index throws and the empty catch
                // ignores it.
                try
                {
                    this._lvxHeaders.Items[0].Selected = false;
                    this._lvxHeaders.Items[0].Selected = true;
                }
                catch { }

                // The recent-file entry is built as folder plus name plus .v55, e.g.
                // C:\Surveys\Job1 and Job1 give C:\Surveys\Job1\Job1.v55.
                this._toolStripMruList1.AddRecentFileToMruList(Path.Combine(prj.StrLocation, prj.StrName + ".v55"));
                videoInterface.ActiveTab = 0;

                return true;
            }
            catch (Exception)
            {
                // Failure path: the lists are emptied, ActivePrj is reset to its default, video is
                // released and the project controls are disabled.
                this._lvxHeaders.Items.Clear();
                this._lvObservations.Items.Clear();
                this.ActivePrj = default(Utils.ProjectDetails);
                this.videoInterface.VideoRelease();
                this.videoInterface.Enabled = false;
                this._pnlObservations.Enabled = false;
                // A new blank bitmap the size of the picture box replaces any observation image
                // that was showing.
                this._pbObservation.Image = new Bitmap(
                    this._pbObservation.Width,
                    this._pbObservation.Height);
                this._pnlHeaders.Enabled = false;
                this._lvxHeaders.Enabled = false;
                this.drainDrawToolStripMenuItem.Enabled = false;
                this.importXMLProjectToolStripMenuItem.Enabled = false;
                this.projectReportToolStripMenuItem.Enabled = false;
                this.xmlAssetInfoToolStripMenuItem.Enabled = false;
                if (!this.IsZendefen)
                {
                    this.Text = "Lorvolia :- (No Project)";
                }

                this.DsMain = new DataSet();
                return false;
            }
            finally
            {
                // The toolbar is repainted on every exit, including the early false return while
                // video is active.
                this._toolBar1.Refresh();
            }
        }

        /// <summary>
        /// Initializes the new project.
        /// </summary>
        /// <param name="prj">The PRJ.</param>
        /// <returns></returns>
        private async Task<bool> InitNewProject(Utils.ProjectDetails prj)
        {
            // Wraps InitNewProjectWorkAsync in a busy form; it returns the work's result, or false
            // when set-up or the busy form itself throws.
            LogInfo("Starting InitNewProject");

            FrmBusy fBusy = new FrmBusy("Opening Project", "Please wait - Initializing Project.\n", true, false);
            // Written from inside the lambda below; it stays false unless the work completes and
            // reports success.
            bool result = false;

            try
            {
                LogDebug("Setting up distance reader");
                // Outside IsZendefen, the first distance reader in the combo box is chosen.
                // Otherwise _distance is set up directly.
                if (!this.IsZendefen)
                {
                    // Outside IsZendefen, selecting index 0 assumes the combo box holds at least
                    // one distance reader; an empty combo box throws into the catch below.
                    this.cBoxDistanceReader.SelectedIndex = 0;
                }
                else
                {
                    _distance.Setup(100.0, 400);
                }

                LogInfo("Showing busy form and initializing project");
                // ShowModal is awaited, so result is read only after the work lambda has finished.
                await fBusy.ShowModal(async () =>
                {
                    result = await InitNewProjectWorkAsync(prj);
                });

                LogInfo($"Project initialization result: {result}");
                // The saved distance profile is applied after every initialisation attempt that
                // did not throw, whether result is true or false.
                this.SetSavedDistanceProfileLive();
                return result;
            }
            catch (Exception ex)
            {
                LogError("Error in InitNewProject: " + ex.Message);
                // Exceptions here are only logged; callers see false and no message box.
                return false;
            }
            finally
            {
                LogDebug("Hiding busy form");
                // The busy form is hidden on every path, including when ShowModal or the distance
                // set-up throws.
                fBusy.Hide();
            }
        }

        /// <summary>
        /// Invokes a method on the UI thread if required to update all UI threads.
        /// </summary>
        /// <param name="action">The method to invoke.</param>
        private Task InvokeAsync(Func<Task> action)
        {
            // Returns a task that completes when action has finished on the UI thread. From
            // another thread the action is posted with BeginInvoke and its outcome is copied into
            // the TaskCompletionSource; on the UI thread it starts at once. An exception from
            // action faults the returned task instead of escaping the posted delegate.
            var tcs = new TaskCompletionSource<object>();
            if (this.InvokeRequired)
            {
                // BeginInvoke does not wait, so callers must await the returned task to know when
                // the posted action is done.
                this.BeginInvoke(new Action(async () =>
                {
                    try
                    {
                        await action();
                        tcs.SetResult(null);
                    }
                    catch (Exception ex)
                    {
                        tcs.SetException(ex);
                    }
                }));
            }
            else
            {
                ((Func<Task>)(async () =>
                {
                    try
                    {
                        // On the UI thread the action starts synchronously, so code before its
                        // first await runs before InvokeAsync returns.
                        await action();
                        tcs.SetResult(null);
                    }
                    catch (Exception ex)
                    {
                        tcs.SetException(ex);
                    }
                }))();
            }
            // Completes with null on success or faults with the action's exception; awaiting it
            // rethrows that exception to the caller.
            return tcs.Task;
        }

        /// <summary>
        /// Logs information
        /// </summary>
        /// <param name="message">The message being logged</param>
        private void LogInfo(string message)
        {
            // Each log method writes the same text to the console and to Trace listeners, with a
            // level prefix such as INFO: in front of the message.
            Console.WriteLine($"INFO: {message}");
            System.Diagnostics.Trace.WriteLine($"INFO: {message}");
        }

        /// <summary>
        /// Logs warning
        /// </summary>
        /// <param name="message">The message being logged</param>
        private void LogWarning(string message)
        {
            // Same output pair as LogInfo, prefixed WARNING:.
            Console.WriteLine($"WARNING: {message}");
            System.Diagnostics.Trace.WriteLine($"WARNING: {message}");
        }

        /// <summary>
        /// Logs errors
        /// </summary>
        /// <param name="message">The message being logged</param>
        private void LogError(string message)
        {
            // Same output pair as LogInfo, prefixed ERROR:.
            Console.WriteLine($"ERROR: {message}");
            System.Diagnostics.Trace.WriteLine($"ERROR: {message}");
        }

        /// <summary>
        /// Logs debug messages
        /// </summary>
        /// <param name="message">The message being logged</param>
        private void LogDebug(string message)
        {
            // Same output pair as LogInfo, prefixed DEBUG:.
            Console.WriteLine($"DEBUG: {message}");
            System.Diagnostics.Trace.WriteLine($"DEBUG: {message}");
        }

        /// <summary>
        /// Initializes the new project work asynchronously.
        /// </summary>
        /// <param name="prj">The PRJ.</param>
        /// <returns></returns>
        private async Task<bool> InitNewProjectWorkAsync(Utils.ProjectDetails prj)
        {
            // Does the actual opening: returns true only after the data is loaded and the UI
            // refresh has run; on any exception it resets ActivePrj and returns false.
            LogInfo("Starting InitNewProjectWorkAsync");

            try
            {
                // While video is active the else branch returns false without closing or loading
                // anything.
                if (!this.videoInterface.Active)
                {
                    LogDebug("Video interface is not active");

                    // An existing project is closed, and so saved, only when one is loaded.
                    if (this.ProjectIsLoaded)
                    {
                        LogInfo("Closing existing project");
                        await CloseProjectAsync();
                    }

                    // ActivePrj is set before the data calls because GetProjectData and the later
                    // coding check read it.
                    this.ActivePrj = prj;

                    LogInfo("Initializing project data");
                    DataManager.InitProject(prj);
                    // GetProjectData runs on the thread pool; the ref refers to the DsMain field,
                    // so the loaded data lands directly in the form's field.
                    if (!await Task.Run(() => DataManager.GetProjectData(ref DsMain, this.ActivePrj)))
                    {
                        LogError("The project database does not exist!");
                        throw new Exception("The project database does not exist!");
                    }
                    // This log line indexes the Headers and Observations tables, so a database
                    // lacking either one throws into the catch.
                    LogInfo($"Project data loaded. Header count: {DsMain.Tables["Headers"].Rows.Count}, Observation count: {DsMain.Tables["Observations"].Rows.Count}");

                    LogInfo("Attempting to upgrade project format");
                    UpgradeProjectFile up = new UpgradeProjectFile(prj);
                    // A failed format upgrade only logs a warning; the project still opens in its
                    // current format.
                    if (!await Task.Run(() => up.Update()))
                    {
                        LogWarning("Unable to update project to new format");
                    }

                    LogDebug("Clearing and reinitializing DsObs");
                    // DsObs is rebuilt from scratch so no code data from a previous project
                    // remains.
                    this.DsObs.Clear();
                    this.DsObs = new DataSet();
                    DataManager.GetObservationSpecifics(ref this.DsObs);

                    LogInfo("Updating UI");
                    // EnableControlsAndRefreshUIAsync catches its own errors, so this method still
                    // returns true when the UI refresh fails.
                    await EnableControlsAndRefreshUIAsync(prj);

                    LogInfo("Project initialization completed successfully");
                    return true;
                }
                else
                {
                    LogWarning("Cannot close project while video is active");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogError($"Error in InitNewProjectWorkAsync: {ex.Message}");
                LogError($"Stack trace: {ex.StackTrace}");

                // This check only adds an explanatory log line; the outcome is false either way.
                if (ex is InvalidOperationException && ex.Message.Contains("Cross-thread operation not valid"))
                {
                    LogError("Cross-thread operation detected. This might be caused by updating UI elements from a non-UI thread.");
                }

                // The project that failed to open is not left as the active one.
                this.ActivePrj = default(Utils.ProjectDetails);
                return false;
            }
        }

        /// <summary>
        /// Enables the controls and refreshes UI asynchronously.
        /// </summary>
        /// <param name="prj">The PRJ.</param>
        /// <returns></returns>
        private async Task EnableControlsAndRefreshUIAsync(Utils.ProjectDetails prj)
        {
            // Runs the coding check on the thread pool, then enables the project controls and
            // reloads the summary, header and observation lists on the UI thread; errors are
            // logged and not rethrown.
            LogInfo("Starting EnableControlsAndRefreshUIAsync");

            try
            {
                LogDebug("Starting VerifyCodingAsync");
                // VerifyCodingAsync reads DsMain, DsObs and ActivePrj; it finishes before any list
                // is refreshed, so the lists show data after verification.
                await Task.Run(async () =>
                {
                    LogInfo("Initializing project scanning");
                    ProjectScanning scanning = new ProjectScanning(this.DsMain, this.DsObs);
                    await scanning.VerifyCodingAsync(this.ActivePrj).ConfigureAwait(false);
                });
                LogDebug("VerifyCodingAsync completed");

                // The lambda does all its work synchronously and returns an already-completed
                // task, so the awaited task finishes as soon as the UI updates are done.
                await InvokeAsync(() =>
                {
                    LogDebug("Entering UI update section");

                    if (!this.IsZendefen)
                    {
                        this.Text = $"Lorvolia :- ({this.ActivePrj.StrName}) : {this.ActivePrj.StrLocation}";
                    }

                    this.videoInterface.Enabled = true;
                    this._pnlHeaders.Enabled = true;
                    this._lvxHeaders.Enabled = true;
                    this.drainDrawToolStripMenuItem.Enabled = true;
                    this.importXMLProjectToolStripMenuItem.Enabled = true;
                    this.xmlAssetInfoToolStripMenuItem.Enabled = true;
                    this.projectReportToolStripMenuItem.Enabled = true;
                    // The last entry of the Project menu is enabled by position, so adding items
                    // after it changes which one this affects.
                    this._mnuProject.DropDownItems[_mnuProject.DropDownItems.Count - 1].Enabled = true;

                    LogDebug("Starting RefreshSummary");
                    this.RefreshSummary(true);

                    LogDebug("Starting RefreshHeaderList");
                    this.RefreshHeaderList(true);

                    LogDebug("Starting PopulateObservationList");
                    this.PopulateObservationList(true);

                    // Selection is only attempted when headers exist; deselecting first makes sure
                    // a selection change is raised for item 0.
                    if (this._lvxHeaders.Items.Count > 0)
                    {
                        LogDebug("Setting first header as selected");
                        this._lvxHeaders.Items[0].Selected = false;
                        this._lvxHeaders.Items[0].Selected = true;
                    }

                    LogInfo("Adding project to MRU list");
                    // Same .v55 path scheme as in RefreshProjectAsync, e.g.
                    // C:\Surveys\Job1\Job1.v55.
                    this._toolStripMruList1.AddRecentFileToMruList(Path.Combine(prj.StrLocation, prj.StrName + ".v55"));
                    this.Enable();

                    LogDebug("Exiting UI update section");
                    return Task.CompletedTask;
                });

                LogInfo("EnableControlsAndRefreshUIAsync completed successfully");
            }
            catch (Exception ex)
            {
                // Errors end here and are not rethrown, so InitNewProjectWorkAsync still reports
                // success to its caller.
                LogError($"Error in EnableControlsAndRefreshUIAsync: {ex.Message}");
                LogError($"Stack trace: {ex.StackTrace}");
            }
        }

        /// <summary>
        /// Resets the project and UI
        /// </summary>
        private void ResetProjectAndUI()
        {
            // Returns the form to a no-project state. Unlike the catch in RefreshProjectAsync it
            // also disables the last Project menu entry, and it does not change the XML asset info
            // item.
            LogInfo("Starting ResetProjectAndUI");

            LogDebug("Clearing header and observation lists");
            this._lvxHeaders.Items.Clear();
            this._lvObservations.Items.Clear();

            LogDebug("Resetting active project");
            this.ActivePrj = default(Utils.ProjectDetails);

            LogDebug("Releasing video interface");
            this.videoInterface.VideoRelease();
            this.videoInterface.Enabled = false;

            LogDebug("Disabling observations panel");
            this._pnlObservations.Enabled = false;

            LogDebug("Clearing observation image");
            // A blank bitmap of the picture box's current size clears the displayed image.
            this._pbObservation.Image = new Bitmap(this._pbObservation.Width, this._pbObservation.Height);

            LogDebug("Disabling headers panel and list view");
            this._pnlHeaders.Enabled = false;
            this._lvxHeaders.Enabled = false;

            LogDebug("Disabling menu items");
            this.projectReportToolStripMenuItem.Enabled = false;
            this.drainDrawToolStripMenuItem.Enabled = false;
            this.importXMLProjectToolStripMenuItem.Enabled = false;
            this._mnuProject.DropDownItems[_mnuProject.DropDownItems.Count - 1].Enabled = false;

            if (!this.IsZendefen)
            {
                LogDebug("Updating form text");
                this.Text = "Lorvolia :- (No Project)";
            }

            LogDebug("Reinitializing main DataSet");
            // An empty DataSet replaces DsMain, so later reads of its tables find none until a
            // project is loaded.
            this.DsMain = new DataSet();

            LogInfo("Finished ResetProjectAndUI");
        }

        /// <summary>
        /// Creates a new header.
        /// </summary>
        /// <param name="position">The position.</param>
        public void NewHeader(int position)
        {
            // Adds a survey section: it refuses while a survey is pending or a continuous defect
            // is still open, saves and reloads DsMain, shows the header form, and on OK places the
            // new header at position, or leaves its order as given when position is -1.
            if (this.ProjectIsLoaded)
            {
                if (this._lvxHeaders.SelectedItems.Count > 0)
                {
                    // The Pending check covers every header in the Observations table, not only
                    // the selected one.
                    if (this.DsMain.Tables["Observations"].Select("[Specifics] = 'Pending'").Length > 0)
                    {
                        MessageBox.Show(
                            "You must complete the open survey before creating a new section.  The survey is highlighted in Orange.");
                        return;
                    }

                    var offendingObservationIndex = -1;
                    // The continuous-defect check runs only when the active header has a non-empty
                    // StartRef; the check fills offendingObservationIndex with the observation
                    // that is still open.
                    if (this.DsMain.Tables["Headers"].Rows.Find(this.ActiveHeaderIndex)["StartRef"].ToString() != ""
                        && !Observations.ContinuousDefectsAreClosed(
                            this.ActiveHeaderIndex,
                            this.DsMain.Tables["Observations"],
                            ref offendingObservationIndex))
                    {
                        // Observation rows are keyed by (ObservationIndex, HeaderIndex), in that
                        // order.
                        var row = DsMain.Tables["Observations"].Rows.Find(
                            new object[] { offendingObservationIndex, this.ActiveHeaderIndex });
                        // The position is shown with one decimal and at least two integer digits,
                        // e.g. 3.456 becomes 03.5.
                        MessageBox.Show(
                            "The following continuous defect must be closed\n"
                            + ObservationCode.GenerateObservation(
                                row,
                                this.DsObs.Tables["Codes"].Rows.Find(row["Code"].ToString()),
                                true) + "\nStarting at position " + string.Format("{0:00.0}", (double)row["Posistion"]),
                            "Invalid Data - Please correct errors");
                        return;
                    }
                }

                // Saving and then reloading DsMain gives the header form a data set that matches
                // what is stored.
                this.UpdateMain();

                this.DsMain = new DataSet();
                DataManager.GetProjectData(ref DsMain, this.ActivePrj);

                Form frmHeader = null;
                // Touch UI places the form at offsets 1,1, otherwise -180,-80; the current header
                // count and the data set are handed to the form by reference.
                frmHeader = new FrmHeaderDetail(
                    this.IsTouchUI ? 1 : -180,
                    this.IsTouchUI ? 1 : -80,
                    ref this.DsMain,
                    this._lvxHeaders.Items.Count,
                    true,
                    this.ActivePrj);
                frmHeader.ShowDialog(this);

                if (frmHeader.DialogResult == DialogResult.OK)
                {
                    try
                    {
                        // With -1 the header keeps the order the form gave it; any other value
                        // shifts existing headers to free that slot.
                        if (position != -1)
                        {
                            var idx = position;
                            // Every header at or after position moves up one, in ascending order;
                            // e.g. position 2 with orders 2, 3, 4 gives 3, 4, 5 and frees slot 2.
                            foreach (DataRow row in this.DsMain.Tables["Headers"]
                                         .Select("HeaderOrder >= " + position.ToString(), "HeaderOrder ASC"))
                            {
                                idx++;
                                row["HeaderOrder"] = idx;
                            }

                            // The new header is taken to be the one with the highest HeaderIndex,
                            // and it receives the freed position.
                            var headerID = (int)this.DsMain.Tables["Headers"].Select("HeaderIndex > -1", "HeaderIndex DESC")[0]["HeaderIndex"];
                            DsMain.Tables["Headers"].Rows.Find(headerID)["HeaderOrder"] = position;
                        }

                        // The header list is redrawn only when UpdateMain reports a successful
                        // save.
                        if (this.UpdateMain())
                        {
                            this.RefreshHeaderList(false);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(
                            "The following error was thrown whilst trying to save project specifcs : " + e.Message);
                    }
                    finally
                    {
                        // The header form is closed whether or not the save succeeded.
                        frmHeader.Close();
                    }

                    // The header with the highest HeaderOrder is selected, matched against each
                    // list item's Tag, which holds a HeaderIndex.
                    var hId = (int)this.DsMain.Tables["Headers"].Select("HeaderIndex > -1", "HeaderOrder DESC")[0]["HeaderIndex"];
                    _lvxHeaders.SelectedItems.Clear();
                    foreach (ListViewItem lvi in _lvxHeaders.Items)
                    {
                        if ((int)lvi.Tag == hId)
                        {
                            try
                            {
                                lvi.Selected = true;
                                _lvxHeaders.EnsureVisible(lvi.Index);
                                break;
                            }
                            catch { }
                        }
                    }

                    // The first observation of the selected header gets selection and focus; an
                    // empty list throws and is ignored.
                    try
                    {
                        this._lvObservations.Items[0].Selected = true;
                        this._lvObservations.Focus();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Opens a project.
        /// </summary>
        /// <returns></returns>
        public async Task OpenProjectAsync()
        {
            // When called off the UI thread the method re-posts itself and returns at once, so the
            // caller's task completes before the project is opened.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(async () => await OpenProjectAsync()));
                return;
            }

            // The dialog opens in the folder SaveLocation remembers under the key project.
            var ofd = new OpenFileDialog
                          {
                              Title = "Select Lorvolia Project (*.v55)",
                              InitialDirectory = SaveLocation.SaveFolder("project"),
#pragma warning disable SA1118
                              // ReSharper disable once BadListLineBreaks
                              Filter = "LorvoLia Project' (*.v55)|*.v55;",
#pragma warning restore SA1118
                              RestoreDirectory = true
                          };

            try
            {
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Location and name come from the picked file, e.g. C:\Surveys\Job1\Job1.v55
                    // gives location C:\Surveys\Job1 and name Job1, matching the recent-file
                    // scheme.
                    var dirName = Path.GetDirectoryName(ofd.FileName);
                    var prjName = Path.GetFileNameWithoutExtension(ofd.FileName);

                    var p = new Utils.ProjectDetails { StrName = prjName, StrLocation = dirName };
                    // The result of InitNewProject is not checked, so the verify request and the
                    // save-path update below run even when opening failed.
                    await this.InitNewProject(p);
                    ProjectScanning.SendVerifyDontBlock();
                    SaveLocation.UpdateSavePath("project", p.StrLocation);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("Lorvolia could not open the project: " + er.Message);
            }

            // The window is restored to normal after every attempt, including a cancelled dialog
            // or an error.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => this.WindowState = FormWindowState.Normal));
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Closes the project asynchronously.
        /// </summary>
        private async Task CloseProjectAsync()
        {
            // Does nothing when no project is loaded; otherwise the data work runs in the
            // background before the UI is reset.
            if (ProjectIsLoaded)
            {
                // Perform all data operations on a background thread
                await Task.Run(() =>
                {
                    // CloseProjectWork waits synchronously on the coding check, so running it
                    // inside Task.Run keeps that wait off the UI thread.
                    CloseProjectWork();
                });

                // Perform all UI updates on the UI thread
                this.Invoke(new Action(() => UpdateUIAfterProjectClose()));
            }
        }

        /// <summary>
        /// Saves, verifies and closes the active project.
        /// </summary>
        private void CloseProjectWork()
        {
            // Update project data
            DataManager.UpdateProjectData(ref this.DsMain, this.ActivePrj, false);

            // Verify coding
            ProjectScanning scanning = new ProjectScanning(this.DsMain, this.DsObs);
            // The order matters: data is saved, then coding is verified against the saved DsMain,
            // and only then is the project closed. GetResult blocks until verification ends and
            // rethrows its exception unwrapped.
            scanning.VerifyCodingAsync(this.ActivePrj).GetAwaiter().GetResult();

            // Close the project
            DataManager.CloseProject();

            // Reload observations
            DataManager.ReloadObs();

            // Clear the active project
            this.ActivePrj = default(Utils.ProjectDetails);

            // Force garbage collection
            GC.Collect();
        }

        /// <summary>
        /// Update UI components after the project has been closed.
        /// </summary>
        private void UpdateUIAfterProjectClose()
        {
            // Release video
            this.videoInterface.VideoRelease();

            // Clear list views
            this._lvxHeaders.Items.Clear();
            // Both list views are emptied so no rows of the closed project remain selectable.
            this._lvObservations.Items.Clear();

            // Disable controls
            this._pnlObservations.Enabled = false;
            // A blank bitmap replaces the observation image so the last project's picture is not
            // left on screen.
            this._pbObservation.Image = new Bitmap(this._pbObservation.Width, this._pbObservation.Height);
            this._pnlHeaders.Enabled = false;
            this._lvxHeaders.Enabled = false;
            this.drainDrawToolStripMenuItem.Enabled = false;
            this.importXMLProjectToolStripMenuItem.Enabled = false;
            this.xmlAssetInfoToolStripMenuItem.Enabled = false;
            this.projectReportToolStripMenuItem.Enabled = false;

            // Reset tab control
            this._tabsObs.SelectedIndex = 0;

            // Update form title
            if (!this.IsZendefen)
            {
                this.Text = "Lorvolia :- (No Project)";
            }

            // Reset data set
            this.DsMain = new DataSet();
            // Enable is called after the reset, so the form itself stays usable with its project
            // controls disabled.
            this.Enable();

            // Close site map form if open
            try
            {
                // Closing is skipped when _frmS is null, and any exception from Close is ignored.
                _frmS?.Close();
            }
            catch { }
        }

        /// <summary>
        /// Deletes the header.
        /// </summary>
        public void DeleteHeader(bool silent = false)
        {
            // Only acts with a header selected; silent skips the confirmation and suppresses the
            // error box.
            if (this._lvxHeaders.SelectedItems.Count > 0)
            {
                if (silent || MessageBox.Show(
                        "You are about to delete an entire survey section including all associated observations.\n\nWould you like to continue?",
                        "Permanently Delete Section?",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        // The section's video is removed first, before its rows are touched.
                        this.uCtrlVideo1_VidDelete();

                        foreach (DataRow r in this.DsMain.Tables["Observations"].Select("HeaderIndex = " + this.ActiveHeaderIndex.ToString()))
                        {
                            try
                            {
                                // Each observation code in the section has its reference updated
                                // with false; a failure for one code is ignored so the rest
                                // continue.
                                DataManager.UpdateObservationRef(r["Code"].ToString(), false);
                            }
                            catch
                            {
                            }
                        }

                        // Delete only marks the row; ReOrderHeaders then renumbers the remaining
                        // headers before the save.
                        this.DsMain.Tables["Headers"].Rows.Find(this.ActiveHeaderIndex).Delete();
                        this.ReOrderHeaders();

                        try
                        {
                            // A failed save is ignored; DsMain is then rebuilt from the stored
                            // data, so the lists show what was actually saved.
                            DataManager.UpdateProjectData(ref this.DsMain, this.ActivePrj);
                        }
                        catch
                        {
                        }

                        this.DsMain = new DataSet();
                        DataManager.GetProjectData(ref DsMain, this.ActivePrj);

                        // The index is read before RefreshHeaderList rebuilds the list; the item
                        // above is reselected, e.g. deleting item 3 selects item 2, and deleting
                        // item 0 gives -1 so nothing is selected.
                        var nextHeaderIndex = this._lvxHeaders.SelectedItems[0].Index - 1;
                        this.RefreshHeaderList(false);
                        if (nextHeaderIndex > -1)
                        {
                            try
                            {
                                this._lvxHeaders.Items[nextHeaderIndex].Selected = true;
                                this._lvxHeaders.EnsureVisible(nextHeaderIndex);
                            }
                            catch { }
                        }
                    }
                    catch (Exception er)
                    {
                        if (!silent)
                        {
                            MessageBox.Show(
                                "The following error was reported whilst trying to remove the item : " + er.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the observation.
        /// </summary>
        public void DeleteObservation()
        {
            // Needs both a selected header and a selected observation; otherwise it returns before
            // the final grade update.
            if (this._lvxHeaders.SelectedItems.Count <= 0 || this._lvObservations.SelectedItems.Count <= 0)
            {
                return;
            }

            try
            {
                // The list item's text is the ObservationIndex; when no row matches, indexing [0]
                // throws into the outer catch.
                var observationCode = this.DsMain.Tables["Observations"]
                    .Select("HeaderIndex = " + this.ActiveHeaderIndex.ToString() + " AND ObservationIndex = " + this._lvObservations.SelectedItems[0].Text)[0]["Code"]
                    .ToString();
                try
                {
                    DataManager.UpdateObservationRef(observationCode, false);
                }
                catch { }

                // Besides the selected row, rows in the same header whose Specifics equal its
                // index and whose CodeExtension starts with C are deleted; e.g. selecting
                // observation 4 also removes rows with Specifics 4 and extension C...
                foreach (DataRow row in DsMain.Tables["Observations"].Select(string.Format(
                             "HeaderIndex = {0} AND (ObservationIndex = {1} OR (Specifics = '{1}' AND CodeExtension LIKE 'C%' ))",
                             this.ActiveHeaderIndex,
                             this._lvObservations.SelectedItems[0].Text)))
                {
                    row.Delete();
                }

                // End positions of the header are recalculated after the deletion and before the
                // save.
                this.UpdateEndPositions(this.ActiveHeaderIndex);
                try
                {
                    DataManager.UpdateProjectData(ref this.DsMain, this.ActivePrj);
                }
                catch { }

                // AcceptChanges commits the deletions in memory after the save attempt, even when
                // the save threw.
                this.DsMain.AcceptChanges();
                // The previous item's index is taken before the list is rebuilt; deleting the
                // first item gives -1 and nothing is reselected.
                var nextSelectedIndex = _lvObservations.SelectedItems[0].Index - 1;
                this.RefreshObservationList();

                if (nextSelectedIndex <= -1)
                {
                    return;
                }

                try
                {
                    this._lvObservations.Items[nextSelectedIndex].Selected = true;
                    this._lvObservations.EnsureVisible(nextSelectedIndex);
                }
                catch { }
            }
            catch (Exception er)
            {
                MessageBox.Show("The following error was reported whilst trying to remove the item : " + er.Message);
            }
            finally
            {
                // The header grade is recalculated on every path once the selection check has
                // passed, including errors and the early return.
                this.UpdateActiveHeaderGrade();
            }
        }

        /// <summary>
        /// Saves the image to observation.
        /// </summary>
        /// <param name="b">The Bitmap image from the frame</param>
        /// <param name="frame">The frame number.</param>
        /// <param name="pos">The variant used.</param>
        /// <param name="obsIndex">Index of the observation.</param>
        public void SaveImageToObservation(Bitmap b, long frame, string pos = "", int obsIndex = -1)
        {
            // From another thread the call is re-run on the UI thread with Invoke, which waits for
            // it, and then returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { SaveImageToObservation(b, frame, pos, obsIndex); }));
                return;
            }

            try
            {
                this._pbObservation.Image = b;
                // A null bitmap disables export and delete and stops here; the stored Frame value
                // is not changed.
                if (b == null)
                {
                    this._cbImageExport.Enabled = false;
                    this._cbImageDelete.Enabled = false;
                    return;
                }

                // Positive frames are shown as numbers; zero and negative frames show No Ref.
                if (frame > 0)
                {
                    this._tbFrame.Text = frame.ToString();
                }
                else
                {
                    this._tbFrame.Text = "No Ref";
                }

                // Zero is stored as -1 while other negative values are stored unchanged, e.g.
                // frame 0 shows No Ref and stores -1, frame 250 shows and stores 250.
                if (frame == 0)
                {
                    frame = -1;
                }

                // With obsIndex -1 the observation is the selected list item; the key order
                // (ObservationIndex, HeaderIndex) matches the Observations table.
                var keys = new object[] { obsIndex == -1 ? Convert.ToInt32(this._lvObservations.SelectedItems[0].Text) : obsIndex, this.ActiveHeaderIndex };
                DsMain.Tables["Observations"].Rows.Find(keys)["Frame"] = frame;
                // The bitmap is written to the project store under the same observation and header
                // indexes.
                DataManager.UpdateObsImage(this.ActivePrj, b, (int)keys[0], (int)keys[1]);

                // Sub-item 6 holds the image mark: it is appended when the row has fewer than
                // seven sub-items, otherwise overwritten.
                if (this._lvObservations.SelectedItems[0].SubItems.Count < 7)
                {
                    this._lvObservations.SelectedItems[0].SubItems.Add("√", Color.Blue, this._lvObservations.BackColor, this._lvObservations.Font);
                }
                else
                {
                    this._lvObservations.SelectedItems[0].SubItems[6].Text = "√";
                    this._lvObservations.SelectedItems[0].SubItems[6].ForeColor = Color.Blue;
                }

                if (this.IsTouchUI)
                {
                    this._frmTouch.DisplayCaptureText = "This Observation has an Image";
                }
            }
            catch (Exception ex)
            {
                // On failure export and delete are disabled and the picture box is cleared before
                // the user is told.
                this._cbImageExport.Enabled = false;
                this._cbImageDelete.Enabled = false;
                this._pbObservation.Image = new Bitmap(this._pbObservation.Width, this._pbObservation.Height);
                if (this._lvObservations.SelectedItems[0].SubItems.Count == 6)
                {
                    this._lvObservations.SelectedItems[0].SubItems[5].Text = "";
                }

                MessageBox.Show("An error occured during the process and no image was recieved.\n\n" + ex.Message);
                if (this.IsTouchUI)
                {
                    this._frmTouch.DisplayCaptureText = "There is no image atatched to this Observation";
                }
            }
        }

        /// <summary>
        /// Projects the exists.
        /// </summary>
        /// <param name="strFolderPath">The string folder path.</param>
        /// <returns>A value indicating whether the specified project exists. <see langword="true"/> if the given project exists; otherwise, <see langword="false"/>.</returns>
        private bool ProjectExists(string strFolderPath)
        {
            try
            {
                // True only when the folder exists and contains project.sdf, joined with a
                // backslash, e.g. C:\Surveys\Job1\project.sdf.
                bool ret = Directory.Exists(strFolderPath);
                if (ret)
                {
                    ret = File.Exists(strFolderPath + "\\project.sdf");
                }

                return ret;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "The following error was encountered whilst checking the if the project given exists.  Please report this error!\n"
                    + ex.Message,
                    "Error Occured...");
                return false;
            }
        }

        /// <summary>
        /// Expands the overlay header macros.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns></returns>
        private string ExpandOverlayHeaderMacros(string content)
        {
            // Each name is replaced where it appears in braces, e.g. {Road}, with the active
            // header's column of the same name; Date uses today's date in dd-MM-yyyy form.
            var macroList = new System.Collections.Generic.List<string>
                                {
                                    "StartRef",
                                    "EndRef",
                                    "StartNodeType",
                                    "EndNodeType",
                                    "Flow",
                                    "Location",
                                    "Road",
                                    "Northing",
                                    "Easting",
                                    "Diameter",
                                    "Width",
                                    "Date",
                                    "Place",
                                    "Material",
                                    "Use",
                                    "Flow"
                                };
            try
            {
                // Without an active header the text is returned unchanged, with its braces still
                // in place.
                if (this.ActiveHeaderIsEmpty || this.ActiveHeaderIndex <= -1)
                {
                    return content;
                }

                //For zendefen backwards compatibility
                content = content.Replace("Town", "Place").Replace("Direction", "Flow");

                // The renaming above works on the whole text, so a template written with {Town} or
                // {Direction} is expanded as {Place} or {Flow}.
                foreach (var macro in macroList)
                {
                    if (macro == "Date")
                    {
                        content = content.Replace("{" + macro + "}", DateTime.Now.ToString("dd-MM-yyyy"));
                    }
                    else
                    {
                        // The header row is looked up again for every macro; a column missing from
                        // Headers throws into the catch.
                        content = content.Replace(
                            "{" + macro + "}",
                            DsMain.Tables["Headers"].Rows.Find(this.ActiveHeaderIndex.ToString())[macro].ToString());
                    }
                }
            }
            catch (Exception er)
            {
                // Any failure turns overlay off in the settings, stops the overlay, tells the user
                // and returns an empty string.
                Settings.Default.voEnabled = false;
                LogError("Video Overlay has been disabled - stopped with error: " + er.Message);
                StopOverlay();
                MessageBox.Show(
                    "There was an issue processing the text overlay.  The Overlay facility has been disabled");
                content = "";
            }

            return content;
        }

        /// <summary>
        /// Overlays the observation.
        /// </summary>
        /// <param name="index">The index.</param>
        private void OverlayObservation(int index)
        {
            // Draws one observation's text on the video: the row is found by (index,
            // ActiveHeaderIndex), the configured template is expanded, and the text is drawn
            // bottom-left with a vertical offset from CalculateVOffset and a font size from the
            // capture height and 16.
            var keyObs = new object[] { index, this.ActiveHeaderIndex };
            var row = this.DsMain.Tables["Observations"].Rows.Find(keyObs);
            var text = this.ExpandOverlayObservationMacros(Settings.Default.voObservationsText, row);

            var vOffset = CalculateVOffset(text);

            this.videoInterface.OverlayText(
                3,
                text,
                VideoOverlayHelper.Alignment.BottomLeft,
                VideoOverlayHelper.FontStyle.Normal,
                this.GetOverlayFontSize(this.videoInterface.CaptureHeight(), 16),
                this._overlayTextColour,
                0,
                vOffset,
                Settings.Default.voTextFont,
                Settings.Default.voTextBorderEnabled);

            // _observationTicks restarts from zero each time an observation overlay is drawn.
            this._observationTicks = 0;
        }

        /// <summary>
        /// Expands the overlay observation macros.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="obsRow">The obs row.</param>
        /// <returns></returns>
        private string ExpandOverlayObservationMacros(string content, DataRow obsRow = null)
        {
            // Replaces {Posistion}, {Observation}, {Severity}, {Code} and {VideoRef} with values
            // from an observation row, taking the selected list item's row when none is passed.
            var macroList = new System.Collections.Generic.List<string>
                                {
                                    "Posistion",
                                    "Observation",
                                    "Severity",
                                    "Code",
                                    "VideoRef"
                                };
            try
            {
                // With no row passed, the text is returned unchanged unless exactly one
                // observation is selected under an active header; a supplied row skips this check.
                if ((this.ActiveHeaderIsEmpty || this.ActiveHeaderIndex <= -1 || this._lvObservations.SelectedItems.Count != 1) && obsRow == null)
                {
                    return content;
                }

                if (obsRow == null)
                {
                    // The selected item's text is parsed as the ObservationIndex and paired with
                    // the active header to find the row.
                    object[] keyObs = { Convert.ToInt32(this._lvObservations.SelectedItems[0].Text), this.ActiveHeaderIndex };
                    obsRow = this.DsMain.Tables["Observations"].Rows.Find(keyObs);
                }

                //For zendefen
                content = content.Replace("Position", "Posistion");
                // {Position} in a template is renamed to {Posistion} above, so both spellings
                // expand to the same column.
                foreach (var macro in macroList)
                {
                    if (macro == "Observation")
                    {
                        // The observation text is generated from the row and its Codes entry,
                        // looked up by the row's Code.
                        var observationText = ObservationCode.GenerateObservation(
                            obsRow,
                            this.DsObs.Tables["Codes"].Rows.Find(obsRow["Code"].ToString()),
                            true);
                        content = content.Replace("{" + macro + "}", observationText);
                    }
                    else if (macro == "Severity")
                    {
                        // Severity is the Grade of the observation's code in DsObs.
                        var severity = this.DsObs.Tables["Codes"].Rows.Find(obsRow["Code"].ToString())["Grade"].ToString();
                        content = content.Replace("{" + macro + "}", severity);
                    }
                    else if (macro == "Posistion")
                    {
                        // The position is shown with two decimals and at least two integer digits,
                        // e.g. 3.4 becomes 03.40.
                        content = content.Replace("{" + macro + "}", string.Format("{0:00.00}", (double)obsRow[macro]));
                    }
                    else if (macro == "Code")
                    {
                        var codeRow = this.DsObs.Tables["Codes"].Rows.Find(obsRow["Code"].ToString());
                        // The full code is built from both the observation row and its code
                        // definition.
                        var fullcode = ObservationCode.FullCode(obsRow, codeRow);
                        content = content.Replace("{" + macro + "}", fullcode);
                    }
                    else
                    {
                        content = content.Replace("{" + macro + "}", obsRow[macro].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure disables overlay and stops it; the user is told only when overlays on
                // save are enabled, and an empty string is returned.
                Settings.Default.voEnabled = false;
                this.StopOverlay();
                LogError("Video Overlay has been disabled - stopped with error: " + ex.Message);
                if (Settings.Default.voObservationsOnSave)
                {
                    MessageBox.Show(
                        "There was an issue processing the Observation text overlay. The overlay facility has been disabled.");
                }

                content = "";
            }

            return content;
        }
    }
}
