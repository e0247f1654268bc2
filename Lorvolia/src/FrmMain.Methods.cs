using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Clifton.Core.ExtensionMethods;
using Lorvolia.Properties;

namespace Lorvolia
{
    public partial class FrmMain
    {
        /// <summary>
        /// Method to handle the Click event for the FrmMain form.
        /// </summary>
        private void FrmMain_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Method to handle the LogUpdate event for the _uCtrlVideo1 control.
        /// </summary>
        private void _uCtrlVideo1_LogUpdate(string message)
        {
            Trace.WriteLine(message);
        }

        /// <summary>
        /// Method to handle the Shown event for the FrmMain form.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            // Lets pending paint messages finish before the modal dialogs below take over the
            // message loop.
            Application.DoEvents();

            // Show system help if needed
            if (!_IsCleanShutdown)
            {
                // show system help if not setup locally
                var shpForm = new FrmSystemHelp { Owner = this };
                shpForm.ShowDialog();
            }

            startUpForm = new FrmStartUp(new System.Uri("http://www.vendor.example/news#custom"),
                                        new System.Uri("http://www.vendor.example/software-downloads/"),
                                        new System.Uri("https://www.vendor.example/instructions/"),
                                        true, false);
            startUpForm.ShowDialog(this);

            // Checked only after the start-up dialog closes; the application exits when
            // isProtected is still false.
            if (!isProtected)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Method to handle the Click event for the &News menu item.
        /// </summary>
        private void newsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reuses the instance created in FrmMain_Shown, this time modeless.
            startUpForm.Show(this);
            startUpForm.ShowNews();
        }

        /// <summary>
        /// Method to handle the Click event for the "Open for this project" menu item.
        /// </summary>
        private void openForThisProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DrainDrawIsOpen()) return;

            InstallDrainDraw();

            LorvoliaUtils.WindowUtil.RunApplicationByDisplayName(
                "Drain Draw",
                "DrainDraw.exe",
                @"C:\Program Files (x86)\Quabeno Limited\Drain Draw"
            );

            // The pipe server is set up after the launch, and only when no client is connected
            // yet.
            if (_drainDrawConnected == false)
            {
                SetupPipeServer();
            }
        }

        /// <summary>
        /// Method to install or update Drain Draw application.
        /// </summary>
        public void InstallDrainDraw()
        {
            // If Drain Draw is NOT installed, OR there is an update, go ahead and install.
            if (LorvoliaUtils.WindowUtil.IsProgramInstalled("Drain Draw", true) == false || UpdateDrainDraw() == true)
            {
                var path = System.IO.Path.Combine(Application.StartupPath, "draindraw\\DrainDraw.msi");

                if (File.Exists(path))
                {
                    // Blocks the UI thread until the installer exits, so the launch that follows
                    // sees the finished install. The .msi is opened through its shell association.
                    Process.Start(path).WaitForExit();
                }
            }
        }

        /// <summary>
        /// Method to check if Drain Draw is open.
        /// </summary>
        private bool DrainDrawIsOpen()
        {
            var created = false;
            Mutex mutex = null;

            try
            {
                // Asking for initial ownership means created is true only if no other process
                // holds the named mutex. When created is false, this process does not own it, so
                // ReleaseMutex throws and the empty catch swallows that.
                mutex = new Mutex(true, "draindraw", out created);
                mutex.ReleaseMutex();
            }
            catch (Exception)
            {
            }
            finally
            {
                mutex?.Dispose();
            }

            // Any exception before created is set also leaves it false, so failures count as the
            // application being open.
            return !created;
        }

        /// <summary>
        /// Method to update Drain Draw if an update is available.
        /// </summary>
        private bool UpdateDrainDraw()
        {
            var installedPath = LorvoliaUtils.WindowUtil.GetAppPath("DrainDraw.exe");

            // Drain Draw is not installed, no update needed.
            if (string.IsNullOrWhiteSpace(installedPath)) return false;

            var insDrainDrawVersion = LorvoliaUtils.WindowUtil.GetAssemblyVersion(installedPath);
            var bundledDrainDrawVersion = YieldVersion(Path.Combine(Application.StartupPath, "draindraw"));
            var activateInstall = false;

            try
            {
                // If the version of the installed DD is lower than the version of the 
                // DD included in the current Lorvolia installer, we need to do an update.
                var installedVersion = new Version(insDrainDrawVersion.Replace(".*", ""));
                // YieldVersion returns null when data.version is missing, and Version then throws.
                // The catch turns that into "no update".
                var bundledVersion = new Version(bundledDrainDrawVersion);

                if (installedVersion.CompareTo(bundledVersion) < 0)
                {
                    var strUpgradeText = "There is an update for Drain Draw ready to install." +
                                        "\nWould you like to install this now?";

                    var dgrUpgradeAnswer = MessageBox.Show(strUpgradeText, "Drain Draw update available", MessageBoxButtons.YesNo);

                    if (dgrUpgradeAnswer == DialogResult.Yes)
                    {
                        activateInstall = true;
                    }
                    else
                    {
                        activateInstall = false;
                    }
                }
            }
            catch (Exception)
            {
                activateInstall = false;
            }

            return activateInstall;
        }

        /// <summary>
        /// Method to check for Lorvolia updates.
        /// </summary>
        /// <description>
        /// Method in which the version number of the current installation is retrieved, then compared to
        /// the version number retrieved from the update server.
        ///
        /// If the user does not have internet access the remote version file cannot be located and the
        /// method aborts silently, which does not prevent the user from using any other function.
        /// </description>
        public void CheckForLorvoliaUpdate()
        {
            // Don't check for updates if this is the Zendefen version
            if (IsZendefen) return;

            try
            {
                var sLocalCurrentRelease = File.ReadAllText(Path.Combine(Application.StartupPath, "550-version.txt"));
                string sRemoteAvailableRelease;

                using (var response = System.Net.WebRequest.Create("https://www.vendor.example/wp-content/downloads/latestinstallers/550-version.txt").GetResponse())
                using (var stream = response.GetResponseStream())
                using (var sr = new StreamReader(stream))
                {
                    sRemoteAvailableRelease = sr.ReadToEnd();
                }

                // Only the first line of each version file is parsed as the version. A malformed
                // line throws and is swallowed by the catch below.
                var mLocalCurrentVersion = new Version(sLocalCurrentRelease.Split(new char[] { '\r', '\n' }).FirstOrDefault() ?? throw new InvalidOperationException());
                var mLatestInstallerVersion = new Version(sRemoteAvailableRelease.Split(new char[] { '\r', '\n' }).FirstOrDefault() ?? throw new InvalidOperationException());

                // Prompts only when the remote version is strictly newer; equal or older versions
                // do nothing.
                if (mLocalCurrentVersion.CompareTo(mLatestInstallerVersion) < 0)
                {
                    var strUpgradeText = "There is an update available for Lorvolia 550." +
                                        "\nWould you like to download and install this now?";

                    if (MessageBox.Show(strUpgradeText, "Lorvolia 550 update available",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {

                        LorvoliaUtils.RemoteInstaller ri = new LorvoliaUtils.RemoteInstaller(Path.Combine(Path.GetTempPath(), "LorvoliaUpdates"));

                        // Split on '\r' and '\n' separately gives an empty entry between each CRLF
                        // pair. With CRLF endings, index 2 is the second line of the remote file;
                        // with LF-only endings it would be the third.
                        ri.InstallRemoteSetupWithExit(sRemoteAvailableRelease.Split(new char[] { '\r', '\n' })[2]);
                    }
                }
            }
            catch (Exception)
            {
                // No internet
            }
        }

        
        /// <summary>
        /// Method to find the version of the installed software.
        /// </summary>
        /// <description>
        /// This method is used to read a data.version file in the given folder. If the file does not
        /// exist, null is returned.
        /// </description>
        protected string YieldVersion(string versionFilePath)
        {
            if (!File.Exists(Path.Combine(versionFilePath, "data.version"))) return null;

            // Trim removes trailing whitespace and line breaks so the text parses as a Version.
            return File.ReadAllText(Path.Combine(versionFilePath, "data.version")).Trim();
        }

        /// <summary>
        /// Method to setup a server pipe for DrainDraw communication.
        /// </summary>
        private void SetupPipeServer()
        {
            // Only one server pipe exists at a time. ServerPipe_PipeClosed nulls the field so the
            // next open creates a fresh one.
            if (_serverPipe == null)
            {
                _serverPipe = new Clifton.Core.Pipes.ServerPipe("ViewDraw",
                    new Action<Clifton.Core.Pipes.BasicPipe>((p) =>
                    {
                        p.StartStringReaderAsync();
                    }));

                _serverPipe.DataReceived += (sndr, args) =>
                {
                    // Pipe events arrive on a background thread. BeginInvoke moves the handlers
                    // onto the UI thread because they touch menu items, message boxes and project
                    // data.
                    WinFormExtensionMethods.BeginInvoke(this, new Action(() =>
                        {
                            ProcessDrainDrawComms(args);
                        }));
                };

                _serverPipe.Connected += (sndr, args) =>
                {
                    WinFormExtensionMethods.BeginInvoke(this, new Action(() =>
                    {
                        DrainDrawConnect(sndr, args);
                    }));
                };

                _serverPipe.PipeClosed += (sndr, args) =>
                {
                    WinFormExtensionMethods.BeginInvoke(this, new Action(() =>
                    {
                        ServerPipe_PipeClosed(sndr, args);
                    }));
                };
            }
        }

        /// <summary>
        /// Method to handle the PipeClosed event of the server pipe.
        /// </summary>
        private void ServerPipe_PipeClosed(object sender, EventArgs e)
        {
            _drainDrawConnected = false;
            _serverPipe.Close();
            // The field must be cleared after Close so SetupPipeServer will build a new pipe on
            // the next launch.
            _serverPipe = null;
            // These items are the same ones DrainDrawConnect enables; they stay disabled while no
            // client is connected.
            sendProjectDetailsToolStripMenuItem.Enabled = false;
            captureImageToolStripMenuItem.Enabled = false;
            newDrawingToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Method to process DrainDraw communications.
        /// </summary>
        private void ProcessDrainDrawComms(Clifton.Core.Pipes.PipeEventArgs args)
        {
            // Messages are framed as "command::::payload". Anything without the separator, and any
            // unknown command, is ignored.
            var data = args.String.Split(new string[] { "::::" }, StringSplitOptions.None);

            if (data.Length > 1)
            {
                switch (data[0])
                {
                    case "RequestProjectData":
                        break;
                    case "SendImage":
                        using (System.Drawing.Bitmap cpImg = LorvoliaUtils.ImageUtil.CorrectExifOrientation(new Bitmap(data[1], useIcm: false)))
                        {
                            try
                            {
                                // Both UpdateProjectPlan calls must succeed, first with true and
                                // then with false. Either failure aborts with a persistence error.
                                if (!DataManager.UpdateProjectPlan(ActivePrj, cpImg, true))
                                {
                                    throw new Exception();
                                }

                                if (!DataManager.UpdateProjectPlan(ActivePrj, cpImg, false))
                                {
                                    throw new Exception();
                                }

                            }
                            catch (Exception ex)
                            {
                                // This runs inside a BeginInvoke callback, so the exception
                                // surfaces on the UI thread rather than in the pipe reader.
                                throw new Exception("Failed to persist image to project database : " + ex.Message);
                            }
                        }
                        break;
                    case "error":
                        MessageBox.Show(data[1], "DrainDraw was unable to process the request.");
                        break;
                }
            }
        }

        /// <summary>
        /// Method to handle the Connect event of the DrainDraw.
        /// </summary>
        private void DrainDrawConnect(object sender, EventArgs args)
        {
            _drainDrawConnected = true;
            sendProjectDetailsToolStripMenuItem.Enabled = true;
            captureImageToolStripMenuItem.Enabled = true;
            newDrawingToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Method to handle the Click event for the "Send project details to Drain Draw" menu item.
        /// </summary>
        private void sendProjectDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Writes require both a live pipe and a connected client. Otherwise the click does
            // nothing.
            if (_serverPipe != null && _drainDrawConnected == true)
            {
                _serverPipe.WriteString("UpdateProject::::" + ProjectDataForDrainDraw());
            }
        }

        /// <summary>
        /// Method to get the project data for Drain Draw.
        /// </summary>
        private string ProjectDataForDrainDraw()
        {
            var ds = new DataSet();

            DataManager.GetProjectSpecifics(ActivePrj, ref ds);
            var contractor = DataManager.GetProjectContractor(ActivePrj);

            var strCont = contractor.StrName + ",\n" +
                            contractor.StrLocation + ",\n" +
                            contractor.StrTown + ",\n" +
                            contractor.StrState + ",\n" +
                            contractor.StrZip + "\n";

            // Drops empty middle fields along with their line break. With Name "A", Location ""
            // and Town "T", "A,\n,\nT" becomes "A,T".
            strCont = strCont.Replace("\n,\n", "");

            // Requires at least one row in the Client table and in the Site table; Rows[0] throws
            // on an empty table.
            var strClient = ds.Tables["Client"].Rows[0]["Contact"] + ",\n" +
                            ds.Tables["Client"].Rows[0]["Name"] + ",\n" +
                            ds.Tables["Client"].Rows[0]["Location"] + ",\n" +
                            ds.Tables["Client"].Rows[0]["City"] + ",\n" +
                            ds.Tables["Client"].Rows[0]["State"] + ",\n" +
                            ds.Tables["Client"].Rows[0]["Zip"] + ".\n\n";

            strClient = strClient.Replace("\n,\n", "");

            var sSiteName = ds.Tables["Site"].Rows[0]["Name"].ToString();
            // An empty site name adds no prefix, e.g. Location "L" and City "C" give "L, C".
            var strExtra = sSiteName == "" ? "" : sSiteName + ", ";

            strExtra += ds.Tables["Site"].Rows[0]["Location"] + ", " + ds.Tables["Site"].Rows[0]["City"];
            strExtra = strExtra.Replace(" , ", "").Replace(", ,", ", ");

            // The three parts use the same "::::" separator as the message framing. The receiver
            // therefore sees the command followed by contractor, client and site parts.
            return strCont + "::::" + strClient + "::::" + strExtra;
        }

        /// <summary>
        /// Method to handle the Click event for the "Capture Image" menu item.
        /// </summary>
        private void captureImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_serverPipe != null && _drainDrawConnected == true)
            {
                _serverPipe.WriteString("CaptureImage::::" + Path.Combine(_dataPath, "DrainDrawImport.png"));
            }
        }

        /// <summary>
        /// Method to serialize an object to XML.
        /// </summary>
        public string SerializeObject(object obj)
        {
            var xDoc = new XmlDocument();
            var xmlSerializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());

            using (var memoryStream = new MemoryStream())
            {
                xmlSerializer.Serialize(memoryStream, obj);
                // The stream must be rewound after Serialize, or Load would start reading at the
                // end.
                memoryStream.Position = 0;
                xDoc.Load(memoryStream);
                return xDoc.InnerXml;
            }
        }

        private void newDrawingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_serverPipe != null && _drainDrawConnected == true)
            {
                _serverPipe.WriteString("StartImageForProject::::" + ProjectDataForDrainDraw());
            }
        }

        private void reconnectDistanceReaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _distance.Setup(100, 400);
        }

        private void detailPageToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                using (var frmReport2 = new FrmReportDetailPage2())
                {
                    frmReport2.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void _customPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (var frmReport = new FrmCustomReportContent(ActiveProject.StrLocation))
                {
                    frmReport.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Method to handle the Click event for the "Calculate DRB Grade" menu item.
        /// </summary>
        private void mnuItmCalcDRB_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows.Find needs a primary key on Headers keyed by the index as a string. A
                // missing row returns null, and the assignment then throws into the catch.
                DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex.ToString())["DrbGrade"] = Grading.GetDRBGrade(ActiveHeaderIndex, DsMain, DsObs).ToString();

                if (!UpdateMain(3, 1000))
                {
                    throw new Exception("The project database does not exist!");
                }

                UpdateEndPositions(ActiveHeaderIndex, false, false);
                RefreshObservationList();

            }
            catch (Exception Ex)
            {
                MessageBox.Show("The following error was thrown whilst trying to save project specifcs : " + Ex.Message);
            }
            finally
            {
                // Runs whether or not the save succeeded, so the displayed grade is refreshed
                // either way.
                UpdateActiveHeaderGrade();
            }
        }

        /// <summary>
        /// Method to handle the Click event for the "System Help" menu item.
        /// </summary>
        private void SystemHelpMenuItem_Click(object sender, EventArgs e)
        {
            RunSystemHelp();
        }

        /// <summary>
        /// Method to run the System Help form.
        /// </summary>
        private void RunSystemHelp()
        {
            FrmSystemHelp sHF = new FrmSystemHelp();

            sHF.ShowDialog(this);
        }

        /// <summary>
        /// Shows the enlarged video window.
        /// </summary>
        private void ShowEnlargedVideoWindow()
        {
            SpawnVideoWindowEnlarge();
        }

        /// <summary>
        /// Shows the video window.
        /// </summary>
        private void ShowVideoWindow()
        {
            SpawnVideoWindow();
        }

        /// <summary>
        /// Invokes a delegate on the form which asynchronously closes the touch view.
        /// </summary>
        private object InvokeCloseTouch()
        {
            // Invoke returns as soon as CloseTouchAsync first yields, because an async lambda
            // passed as an Action runs as async void. The close may still be in progress
            // afterwards, and its exceptions are not returned to this caller.
            return Invoke(new Action(async () =>
            {
                await CloseTouchAsync();
            }));
        }

        /// <summary>
        /// Sets up the headers, refreshes the project and logs its status.
        /// </summary>
        private void SetupHeadersAndRefreshProject()
        {
            LogDebug("Setting up headers and refreshing project.");
            Setup1024Header();

            if (!string.IsNullOrEmpty(ActivePrj.StrName))
            {
                // Blocks the calling thread until the refresh finishes. Exceptions come through
                // unwrapped rather than as AggregateException.
                bool refreshed = RefreshProjectAsync(ActivePrj).GetAwaiter().GetResult();

                if (refreshed)
                {
                    // Ensure that the currently active header is marked as dirty so that its
                    // observations get refreshed when changing to a new header.
                    HeaderSync(ActiveHeaderIndex);
                    LogInfo("Project data refreshed and synced successfully.");
                    // The flag is cleared on a successful refresh and when there is no project,
                    // but left unchanged when the refresh fails.
                    _isTouchTransitioning = false;
                    LogDebug("_isTouchTransitioning set to false after project reload.");

                    RefreshHeaderList(false);
                }
                else
                {
                    LogWarning("Project refresh failed.");
                }
            }
            else
            {
                LogWarning("No active project found to refresh.");
                _isTouchTransitioning = false;
                LogDebug("_isTouchTransitioning set to false (no project found).");
            }
            // Runs on every path, including when there is no project.
            _uCtrlVideo1.RefreshCapture();
        }
    }
}
