using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvolia.Properties;
using Microsoft.Win32;
using velteDor;

namespace Lorvolia
{
    /// <summary>
    /// The state the parts of the main window share, and the members and handlers they call that
    /// no part declares.
    /// </summary>
    public partial class FrmMain
    {
        private static FrmMain _instance;

        // DsMain and ActivePrj are passed by ref and read by the forms FrmMain opens.
        public DataSet DsMain;
        public Utils.ProjectDetails ActivePrj;

        private IVideo videoInterface;
        private IDistanceReader _distance;
        private Clifton.Core.Pipes.ServerPipe _serverPipe;
        private FrmStartUp startUpForm;
        private FrmBusy _fb;
        private FrmSiteMap _frmS;
        private FrmTouch _frmTouch;
        private FrmVideoFull _frmVideoFull;
        private System.Windows.Forms.Timer _overlayTimer;
        private Color? _overlayTextColour;
        private string _dataPath, _primaryDescription, _secondaryDescription;
        private bool isProtected, hideNews, _isRausch, _bLock, _bNewObservation, _recording, _drainDrawConnected,
            _clapperOneDisplayed, _clapperTwoDisplayed, _isTouchTransitioning, _isClosingTouch;
        private int _overlayTicks, _observationTicks, _lastObsDragY;
        // Rows of overlay text the capture height is shared between when sizing the font.
        private int lines = 10;
        private long _lastCaptureFrame;
        private Point _grpImageLocation, _obsTabsLocation, _lvObservationsLocation, _lvxHeadersLocation, _videoLocation;
        private Size _grpImageSize, _obsTabsSize, _lvObservationsSize, _lvxHeadersSize, _videoSize;

        public bool IsTouchUI { get; set; }

        /// <summary>The Zendefen edition: its own title, overlay timing and no update check.</summary>
        public bool IsZendefen { get; set; }

        [DllImport("user32.dll")]
        private static extern bool GetIconInfo(IntPtr hIcon, ref IconInfo pIconInfo);

        [DllImport("user32.dll")]
        private static extern IntPtr CreateIconIndirect(ref IconInfo icon);

        /// <summary>The main window, set by its constructor.</summary>
        public static FrmMain GetInstance()
        {
            return _instance;
        }

        /// <summary>The video reference of the picture shown now, "h:mm:ss".</summary>
        public string GetVideoRef()
        {
            return videoInterface.GetMediaPosition();
        }

        /// <summary>True while the 30-day trial that frmMain_Load set up has days left.</summary>
        public static bool TrialCheck()
        {
            return new TrialVerfiy(30, "paintx", "pallete").Verify() > 0;
        }

        /// <summary>
        /// The distance the reader shows for a new observation, or -1 when no distance profile is
        /// chosen, so that the observation starts from the selected one.
        /// </summary>
        public decimal MeasuredPosition
        {
            get
            {
                decimal pos = -1;
                InvokeIfNeeded(() =>
                {
                    if (cBoxDistanceReader.SelectedIndex <= 0 || !decimal.TryParse(lblMeters.Text, out pos))
                    {
                        pos = -1;
                    }
                });
                return pos;
            }
        }

        private void InvokeIfNeeded(Action action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Grabs a frame from the video; it arrives through CaptureComplete and goes to the selected
        /// observation (and to the touch window in touch mode).
        /// </summary>
        public void CaptureImage()
        {
            int nCapFrame = 0;
            if (videoInterface.CanCapture())
            {
                videoInterface.CaptureImage(0, ref nCapFrame);
            }
        }

        private void cbImageCapture_Click(object sender, EventArgs e)
        {
            CaptureImage();
        }

        private void cbImageDelete_Click(object sender, EventArgs e)
        {
            DeleteObsImage();
        }

        /// <summary>
        /// What the window offers with and without a project, a section and an observation.
        /// </summary>
        public void Enable()
        {
            bool project = ProjectIsLoaded;
            bool header = project && _lvxHeaders.SelectedItems.Count > 0;
            bool observation = header && _lvObservations.SelectedItems.Count > 0;

            _mnuCloseProject.Enabled = _toolBarButtonClose.Enabled = project;
            _mnuProject.Enabled = _menuSitePlan.Enabled = _toolBarButtonPlan.Enabled = project;
            _mnuReportFull.Enabled = _mnuReportHtml.Enabled = _toolBarButtonReport.Enabled = project;
            drainDrawToolStripMenuItem.Enabled = importXMLProjectToolStripMenuItem.Enabled = project;
            xmlAssetInfoToolStripMenuItem.Enabled = projectReportToolStripMenuItem.Enabled = project;
            _mnuProject.DropDownItems[_mnuProject.DropDownItems.Count - 1].Enabled = project;

            _menuHeaderNew.Enabled = _menuItem6.Enabled = project;
            _menuHeaderEdit.Enabled = _menuHeaderRemove.Enabled = header;
            _mnuHeaderInsertAbove.Enabled = _mnuHeaderInsertBelow.Enabled = header;
            _mnuHeaderMoveUp.Enabled = _mnuHeaderMoveDown.Enabled = mnuItmCalcDRB.Enabled = header;

            _cbObsNew.Enabled = _menuItemObsNew.Enabled = _menuItemObsEdit.Enabled = observation;
            _cBoxOcr.Enabled = _cBoxEnhanceObs.Enabled = observation && Controls.Contains(_uCtrlVideo1);
        }

        /// <summary>
        /// Gives the grade columns of the header list the circles of _iHeaderList (images 0 to 2,
        /// coloured by RefreshGradeColours).
        /// </summary>
        private void UpdateHeaderGradeImages()
        {
            _lvxHeaders.SmallImageList = null;
            _lvxHeaders.SmallImageList = _iHeaderList;
            _lvxHeaders.Invalidate();
        }

        /// <summary>
        /// Selecting a section shows its remark, its observations (with the first one's image), its
        /// grades and its video.
        /// </summary>
        private void lvxHeaders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Lists being rebuilt or moved between windows raise this on the way.
            if (_isTouchTransitioning || _bLock) return;

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => lvxHeaders_SelectedIndexChanged(sender, e)));
                return;
            }

            if (_lvxHeaders.SelectedItems.Count > 0)
            {
                DataRow dr = DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex);
                string video = GetVideoPath(dr["Video"].ToString());
                long start = (dr["VideoStart"] as int?) ?? 0, end = (dr["VideoEnd"] as int?) ?? 0;

                _bLock = true;
                _rtHeaderComment.Text = dr["Comment"].ToString();
                _bLock = false;

                _primaryDescription = dr["StartRef"] + " " + ObservationCode.GetCodeFromItem(dr["Flow"].ToString()) + " " +
                                      dr["EndRef"] + " - " + dr["Road"];
                if (IsTouchUI)
                {
                    _frmTouch.DisplayTextPrimary = _primaryDescription;
                }

                RefreshObservationList();

                // The video is left alone while it records or plays. Both video surfaces (the
                // control and the touch screen's LargeVideo) are UCtrlVideo, which loads a file.
                if (!videoInterface.Active)
                {
                    if (File.Exists(video))
                    {
                        ((velteDor.uCtrl.UCtrlVideo)videoInterface).ChangeVid(video, start, end);
                    }
                    else
                    {
                        videoInterface.VideoRelease();
                    }
                }
            }
            else
            {
                _bLock = true;
                _rtHeaderComment.Text = "";
                _lvObservations.Items.Clear();
                _bLock = false;
            }

            Enable();
        }

        /// <summary>A right click selects the section under the pointer, for the header menu.</summary>
        private void lvxHeaders_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ListViewItem lvi = _lvxHeaders.GetItemAt(e.X, e.Y);
                if (lvi != null)
                {
                    lvi.Selected = true;
                }
            }
        }

        /// <summary>Capturing an image is offered only while the video can give one.</summary>
        private void uCtrlVideo1_CapCapable(bool bCapable)
        {
            InvokeIfNeeded(() => _cbImageCapture.Enabled = bCapable);
        }

        /// <summary>
        /// The video the control opened or recorded becomes the selected section's video: it is
        /// copied into the project (named like the sections' videos, "StartRef - EndRef HHmmss")
        /// and played from there.
        /// </summary>
        private void uCtrlVideo1_VidChange(string sActiveVid)
        {
            if (!ProjectIsLoaded || ActiveHeaderIsEmpty)
            {
                MessageBox.Show("Please select a started section to hold the video.");
                return;
            }

            DataRow dr = DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex);
            AddVideoThreaded add = new AddVideoThreaded(sActiveVid, ActivePrj,
                dr["StartRef"] + " - " + dr["EndRef"] + " " + DateTime.Now.ToString("HHmmss") + Path.GetExtension(sActiveVid));

            FrmBusy bsy = new FrmBusy("Saving Video", "Please wait - the video is copied into the project.", true, true);
            bsy.Show();
            new Thread(add.Work).Start();
            while (!add.BComplete)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            bsy.Hide();

            if (!add.BSuccess)
            {
                MessageBox.Show("The video could not be added to the project : " + add.SError);
                return;
            }

            SetSectionVideo(dr, add.NVidId, GetVideoPath(add.NVidId), 0, 0);
        }

        /// <summary>
        /// Makes the project video the selected section's, played from start to end; the project's
        /// count of the sections using each video moves from the section's old video to this one.
        /// </summary>
        private void SetSectionVideo(DataRow dr, string video, string path, long start, long end)
        {
            if (dr["Video"].ToString() != "")
            {
                DataManager.UpdateVideoRef(dr["Video"].ToString(), false, ActivePrj);
            }
            DataManager.UpdateVideoRef(video, true, ActivePrj);
            dr["Video"] = video;
            dr["VideoStart"] = start;
            dr["VideoEnd"] = end;
            UpdateMain();
            ((velteDor.uCtrl.UCtrlVideo)videoInterface).ChangeVid(path, start, end);
            _lvxHeaders.SelectedItems[0].SubItems[11].Text = "√";
        }

        /// <summary>
        /// Manage: Video Management lists the project's videos for the selected section; the one
        /// attached becomes its video (the project keeps a count of the sections using each).
        /// </summary>
        private void uCtrlVideo1_VidAttach(string sActiveVid)
        {
            if (_lvxHeaders.SelectedItems.Count == 0) return;

            DataRow dr = DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex);
            using (frmAttachVid frm = new frmAttachVid(_primaryDescription, ActivePrj, DsMain))
            {
                if (frm.ShowDialog(this) != DialogResult.OK || frm.sVid == "") return;
                SetSectionVideo(dr, Path.GetFileName(frm.sVid), frm.sVid, frm.nStart, frm.nEnd);
            }
        }

        /// <summary>
        /// The selected section's video is released and taken off the section; the file and its
        /// project entry are deleted once no section uses it.
        /// </summary>
        private void uCtrlVideo1_VidDelete()
        {
            if (_lvxHeaders.SelectedItems.Count == 0) return;

            DataRow dr = DsMain.Tables["Headers"].Rows.Find(ActiveHeaderIndex);
            videoInterface.VideoRelease();
            if (dr["Video"].ToString() != "")
            {
                DataManager.UpdateVideoRef(dr["Video"].ToString(), false, ActivePrj);
                if (DataManager.GetVideoRef(dr["Video"].ToString(), ActivePrj) == 0)
                {
                    DataManager.DeleteVideo(ActivePrj, dr["Video"].ToString());
                }
            }
            dr["Video"] = "";
            UpdateMain();
            _lvxHeaders.SelectedItems[0].SubItems[11].Text = "";
        }

        /// <summary>
        /// An observation whose Frame says it has an image, but whose image is missing from the
        /// project, is set back to "No Image".
        /// </summary>
        private void EnsureFrameImageExists(Utils.ProjectDetails prj, DataSet ds, int headerIndex, int observationIndex)
        {
            DataRow dr = ds.Tables["Observations"].Rows.Find(new object[] { observationIndex, headerIndex });
            if (dr == null || dr["Frame"] == DBNull.Value) return;

            int frame = Convert.ToInt32(dr["Frame"]);
            if (frame != 0 && frame > -3 && DataManager.GetObsImage(prj, observationIndex, headerIndex) == null)
            {
                dr["Frame"] = 0;
            }
        }

        /// <summary>
        /// Leaves touch mode: the video, observation and header lists come back from the touch
        /// window to this one, and the touch window goes. Runs from backgroundWorker3 while _fb shows.
        /// </summary>
        private Task CloseTouchAsync()
        {
            Invoke(new Action(() =>
            {
                int headerIndex = ActiveHeaderIndex;
                StopOverlay();
                videoInterface.CaptureRelease();
                videoInterface.VideoRelease();
                videoInterface.VlcRelease();
                DetachVideoEventHandlers(videoInterface);
                videoInterface = _uCtrlVideo1;
                AttachVideoEventHandlers(videoInterface);
                IsTouchUI = false;

                _tabObs.Controls.Add(_lvObservations);
                _lvObservations.Dock = DockStyle.None;
                _lvObservations.Font = Font;
                _lvObservations.Size = _lvObservationsSize;
                _lvObservations.Location = _lvObservationsLocation;

                _frmTouch.VisibleChanged -= _frmTouch_VisibleChanged;
                _frmTouch.Dispose();
                _frmTouch = null;
                WindowState = FormWindowState.Normal;

                // The header list stayed in the touch window; a new one is built here.
                Setup1024Header();
                UpdateHeaderGradeImages();
                _lvxHeaders.Enabled = ProjectIsLoaded;
                _isTouchTransitioning = false;
                RefreshHeaderList(false);
                HeaderSync(headerIndex);
                _uCtrlVideo1.RefreshCapture();
                _fb?.Close();
                TopMost = false;
                StartOverlay();
            }));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Fills the profile combo with the distance-reader profiles from the local database, after
        /// the designer's "No Distance Reader" entry; its "Test Profile" placeholder goes. The profile
        /// chosen before is chosen again by its id, with its values as saved now; the combo's handler
        /// is held off while the old items go.
        /// </summary>
        private void PopulateCounterProfiles()
        {
            InvokeIfNeeded(() =>
            {
                int? chosen = ((cBoxDistanceReader.SelectedItem as ComboboxItem)?.Tag as DistanceReaderProfile)?.id;
                cBoxDistanceReader.SelectedIndexChanged -= cBoxDistanceReader_SelectedIndexChanged;
                cBoxDistanceReader.SelectedIndex = -1;
                while (cBoxDistanceReader.Items.Count > 1)
                {
                    cBoxDistanceReader.Items.RemoveAt(1);
                }
                cBoxDistanceReader.SelectedIndexChanged += cBoxDistanceReader_SelectedIndexChanged;
                foreach (DistanceReaderProfile profile in DataManager.GetDistanceReaderProfiles())
                {
                    int index = cBoxDistanceReader.Items.Add(new ComboboxItem(profile.profileName, profile.circumference, profile));
                    if (profile.id == chosen) cBoxDistanceReader.SelectedIndex = index;
                }
                if (cBoxDistanceReader.SelectedIndex < 0)
                {
                    cBoxDistanceReader.SelectedIndex = 0;
                }
            });
        }

        /// <summary>Chooses the profile used last (Settings.lastUsedDistanceProfile) for the live reader.</summary>
        private void SetSavedDistanceProfileLive()
        {
            InvokeIfNeeded(() =>
            {
                int index = cBoxDistanceReader.FindStringExact(Settings.Default.lastUsedDistanceProfile);
                if (index > 0)
                {
                    cBoxDistanceReader.SelectedIndex = index;
                }
            });
        }

        /// <summary>Speed and distance from the reader, which calls on its own thread.</summary>
        private void _distance_OnValueUpdate(string mps, string distance)
        {
            if (IsDisposed || !IsHandleCreated) return;
            BeginInvoke(new Action(() =>
            {
                lbMps.Text = mps;
                lblMeters.Text = distance;
            }));
        }

        /// <summary>
        /// Profiles can be chosen while a reader is connected; once it connects, the last one used
        /// is chosen again.
        /// </summary>
        private void distance_OnDeviceConnection(bool connected)
        {
            if (IsDisposed || !IsHandleCreated) return;
            BeginInvoke(new Action(() =>
            {
                cBoxDistanceReader.Enabled = connected;
                if (connected)
                {
                    SetSavedDistanceProfileLive();
                    // Choosing the profile already chosen doesn't run the combo's handler.
                    butResetDistance.Enabled = cBoxDistanceReader.SelectedItem is ComboboxItem;
                }
                else
                {
                    butResetDistance.Enabled = false;
                }
            }));
        }

        // The Rausch inspection software's key, where the constructor leaves this window's handle.
        private const string RauschKey = "Software\\RauschTab\\InspectionSoftware";

        /// <summary>
        /// Rausch mode: tells the Rausch inspection software, through its key, that this window's
        /// recorder is open (RTVCR_Open) or closed (RTVCR_Close).
        /// </summary>
        private void RTVCR_Open()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RauschKey, true))
            {
                key?.SetValue("RTVCR", 1);
            }
        }

        private void RTVCR_Close()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RauschKey, true))
            {
                key?.SetValue("RTVCR", 0);
            }
        }
    }
}
