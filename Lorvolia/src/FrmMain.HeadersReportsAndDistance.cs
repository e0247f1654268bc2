/*
 * Handles part of the main window's events for a project of survey headers and observations:
 * dialogs, grade colours, PDF and HTML reports, header reordering and insertion, images attached
 * from video capture or from a file, an optional LAV filter install, the distance reader, and
 * touch toolbar shortcuts. Most handlers work on the shared DsMain tables "Headers" and
 * "Observations" and on the _lvxHeaders and _lvObservations list views. After HeaderOrder changes,
 * the header list is rebuilt with RefreshHeaderList and the selection is restored by position.
 * Both report paths need CodesSafe to pass before UpdateMain and DsMain.AcceptChanges run and the
 * report form opens. The reader held in _distance is replaced as a whole after its settings dialog
 * closes, and the other distance handlers do nothing while it is null.
 */
namespace Lorvolia {
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using velteDor;
    using System.IO;
    using velteDor.uCtrl;
    using LorvoliaUtils;
    using System.Diagnostics;

    using System.Linq;

    using Lorvolia.Properties;
    using System.Drawing.Drawing2D;
    using wyDay.Controls;
    using Telerik.WinControls;
    using System.Runtime.InteropServices;

    public partial class FrmMain : Form {

        private void frmS_FormClosed(object sender, FormClosedEventArgs e) {
            // 0x3e8 is 1000, so this is the same UpdateMain call the report and header-move
            // handlers make.
            this.UpdateMain(3, 0x3e8);
        }

        private void mnuAbout_Click(object sender, EventArgs e) {
            using (FrmAbout about = new FrmAbout()) {
                about.ShowDialog();
            }
        }

        private void mnuGrades_Click(object sender, EventArgs e) {
            using (FrmGrades grades = new FrmGrades()) {
                grades.ShowDialog();
            }
            // Runs after the modal grades dialog closes, so any colours edited there are shown at
            // once.
            this.RefreshGradeColours();
        }

        /// <summary>
        /// Labels 1 to 5 take the colour of grades 1 to 5. Image slots 0, 1 and 2 of the header
        /// image list take the colours of grades 2, 3 and 5, copied from the labels just set.
        /// UpdateHeaderGradeImages is called last so the header items pick up the replaced images.
        /// </summary>
        private void RefreshGradeColours() {
            this._label1.ForeColor = DataManager.GetGradeColour(1);
            this._label2.ForeColor = DataManager.GetGradeColour(2);
            this._label3.ForeColor = DataManager.GetGradeColour(3);
            this._label4.ForeColor = DataManager.GetGradeColour(4);
            this._label5.ForeColor = DataManager.GetGradeColour(5);
            this._iHeaderList.Images[0] = MakeCircle(10, this._label2.ForeColor);
            this._iHeaderList.Images[1] = MakeCircle(10, this._label3.ForeColor);
            this._iHeaderList.Images[2] = MakeCircle(10, this._label5.ForeColor);
            this.UpdateHeaderGradeImages();
        }

        /// <summary>
        /// The bitmap is twice nWidth on each side, but the circle has diameter nWidth and starts
        /// at (1,1). With nWidth 10, a 20x20 bitmap gets a filled 10 px circle in its top-left
        /// area, outlined with a 4 px pen in the same colour.
        /// </summary>
        private static Bitmap MakeCircle(int nWidth, Color cl) {
            Bitmap bitmap = new Bitmap(nWidth * 2, nWidth * 2);
            Pen pen = new Pen(cl, 4f);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.DrawEllipse(pen, 1, 1, nWidth, nWidth);
            graphics.FillEllipse(pen.Brush, 1, 1, nWidth, nWidth);
            return bitmap;
        }

        private void mnuReportFull_Click(object sender, EventArgs e) {
            this.FullPdfReport();
        }

        /// <summary>
        /// Does nothing when the project has no location. When CodesSafe fails, it shows a message
        /// instead of the report. On success, UpdateMain runs and DsMain.AcceptChanges commits
        /// pending row changes before the report form opens as an owned modal dialog. A garbage
        /// collection is forced once the form is disposed.
        /// </summary>
        public void FullPdfReport() {
            if (this.ActivePrj.StrLocation != null) {
                if (this.CodesSafe()) {
                    UpdateMain(3, 1000);
                    this.DsMain.AcceptChanges();
                    FrmReportManager manager = new FrmReportManager("Full Report") {
                        Owner = this
                    };
                    using (manager) {
                        manager.ShowDialog();
                    }
                    GC.Collect();
                }
                else {
                    MessageBox.Show("You cannot generate a report until data errors in the Observation lists are resolved.\nPlease check each survey for observations in red detailing errors", "Survey observations contain unknown codes");
                }

            }
        }

        /// <summary>
        /// Returns true when no project is loaded. Otherwise it checks each header with HeaderIndex
        /// above -1 and a non-null StartRef. For each of its observations whose Specifics is not
        /// "Pending", the Code is looked up by primary key in the Codes table of DsObs. The first
        /// code not found returns false.
        /// </summary>
        private bool CodesSafe() {
            if (this.ProjectIsLoaded) {
                foreach (DataRow headerRow in this.DsMain.Tables["Headers"].Select("HeaderIndex > -1 AND StartRef is not NULL")) {
                    foreach (
                        DataRow obsRow in
                            this.DsMain.Tables["Observations"].Select("HeaderIndex = " + headerRow["HeaderIndex"])) {
                        if ((obsRow["Specifics"].ToString() != "Pending") &&
                            (this.DsObs.Tables["Codes"].Rows.Find(obsRow["Code"].ToString()) == null)) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// In touch mode the image goes to the touch form and is then also saved through
        /// SaveImageToObservation below, because this branch does not return. When a new
        /// observation is pending, the image is only previewed and its frame stored; the flag is
        /// cleared before NewOb runs, and the method returns without saving.
        /// </summary>
        private void uCtrlVideo1_CaptureComplete(Bitmap b, long frame, string pos = "") {

            if (this.IsTouchUI) {
                Debug.Print("CAPTURE DONE IN TOUCH UI MODE");
                _frmTouch.SetObservationImage(b);
                _frmTouch.DisplayCaptureText = "Image Captured";
            }
            else if (this._bNewObservation) {
                _pbObservation2.Image = b;
                this._lastCaptureFrame = frame;
                this._bNewObservation = false;
                this.NewOb();
                return;
            }
            SaveImageToObservation(b, frame, pos, -1);

        }
        /// <summary>
        /// F1 and the Help menu item do the same thing: they show the startup form owned by this
        /// window and open its help.
        /// </summary>
        private void frmMain_HelpRequested(object sender, HelpEventArgs hlpevent) {
            startUpForm.Show(this);
            startUpForm.ShowHelp();
        }

        private void mnuHelp_Click(object sender, EventArgs e) {
            startUpForm.Show(this);
            startUpForm.ShowHelp();
        }

        private void cbOpenImage_Click(object sender, EventArgs e) {
            // A header and an observation must both be selected, because the image is attached to
            // the selected observation.
            if (this._lvxHeaders.SelectedItems.Count > 0 && this._lvObservations.SelectedItems.Count > 0) {
                using (OpenFileDialog openFileDialog = new OpenFileDialog {
                    Title = "Select Image File",
                    Filter = "Image Files (*.jpg; *.jpeg; *.gif; *.bmp; *.png)|*.jpg; *.jpeg; *.gif; *.bmp; *.png",
                    RestoreDirectory = true
                }) {
                    if (openFileDialog.ShowDialog() == DialogResult.OK) {
                        // Any failure while loading or processing the file is caught below and
                        // reported with the exception message. The dialog stays usable for another
                        // attempt.
                        try {
                            // Attempt to load the image from the file
                            using (Bitmap loadedImage = new Bitmap(openFileDialog.FileName)) {
                                // Validate the image
                                Bitmap validatedImage = ImageUtil.ProcessImage(openFileDialog.FileName);

                                if (validatedImage == null) {
                                    throw new InvalidOperationException("Failed to process image.");
                                }

                                // Check if the image size is within the allowed limit
                                if (ImageUtil.ImageInMemorySizeIsSmallerThan(validatedImage, 52428800)) {
                                    int id = Convert.ToInt32(_lvObservations.SelectedItems[0].Text);

                                    // Save the processed image to the observation
                                    SaveImageToObservation(validatedImage, -2, "", -1);
                                }
                                else {
                                    MessageBox.Show("The processed image exceeds the allowed memory size limit.");
                                    return;
                                }
                            }
                        }
                        catch (Exception ex) {
                            MessageBox.Show("Error processing image file: " + ex.Message + "\n\nPlease try a different image or format.");
                        }
                    }
                }
            }
            else {
                MessageBox.Show("Please select a header and an observation before opening an image.");
            }
        }


        /// <summary>
        /// Column 6 holds the image mark. If the item has fewer than 7 subitems, the mark is
        /// appended as a new subitem in blue on the list's back colour and font.
        /// </summary>
        private void UpdateObservationListView(int observationId, bool imageProcessed) {
            ListViewItem selectedObservation = _lvObservations.SelectedItems[0];

            // Check if the "Image" column exists in the selected observation
            if (selectedObservation.SubItems.Count >= 7) {
                // Update the "Image" column with the "√" mark
                selectedObservation.SubItems[6].Text = "√";
                selectedObservation.SubItems[6].ForeColor = Color.Blue;
            }
            else {
                // Add a new subitem for the "Image" column with the "√" mark
                selectedObservation.SubItems.Add("√", Color.Blue, _lvObservations.BackColor, _lvObservations.Font);
            }
        }

        /// <summary>
        /// Same flow as FullPdfReport, but for the "HTML" report type, with a shorter error
        /// message.
        /// </summary>
        private void mnuReportHTML_Click(object sender, EventArgs e) {
            if (this.ActivePrj.StrLocation != null) {
                if (this.CodesSafe()) {
                    UpdateMain(3, 1000);
                    this.DsMain.AcceptChanges();
                    FrmReportManager manager = new FrmReportManager("HTML") {
                        Owner = this
                    };
                    using (manager) {
                        manager.ShowDialog();
                    }
                    GC.Collect();
                }
                else {
                    MessageBox.Show(
                        "You cannot generate a report until data errors in the Observation list are resolved.");
                }
            }
        }
        private void mnuHeaderMoveDown_Click(object sender, EventArgs e) {
            // Needs at least two headers, exactly one selected, and the selection not on the last
            // item.
            if ((this._lvxHeaders.Items.Count >= 2) && (this._lvxHeaders.SelectedItems.Count == 1) &&
                (this._lvxHeaders.SelectedItems[0].Index != (this._lvxHeaders.Items.Count - 1))) {
                int activeOrder = 0;
                int nextOrder = 0;
                // Item Tag values are used as primary keys into Headers. The next item's stored
                // HeaderOrder is swapped with that of the row keyed by ActiveHeaderIndex, which is
                // taken to be the selected header.
                nextOrder =
                    (int)
                    this.DsMain.Tables["Headers"].Rows.Find(this._lvxHeaders.Items[this._lvxHeaders.SelectedItems[0].Index + 1].Tag)
                    ["HeaderOrder"];
                activeOrder = (int)this.DsMain.Tables["Headers"].Rows.Find(this.ActiveHeaderIndex)["HeaderOrder"];
                this.DsMain.Tables["Headers"].Rows.Find(
                    this._lvxHeaders.Items[this._lvxHeaders.SelectedItems[0].Index + 1].Tag)["HeaderOrder"] = activeOrder;
                this.DsMain.Tables["Headers"].Rows.Find(this.ActiveHeaderIndex)["HeaderOrder"] = nextOrder;
                this.UpdateMain(3, 0x3e8);
                this.DsMain.AcceptChanges();
                // The target position and the selected observation index are captured before
                // RefreshHeaderList rebuilds the items. They are used to reselect afterwards.
                // Stale indexes throw, and the empty catch swallows that.
                int index = this._lvxHeaders.SelectedItems[0].Index + 1;
                int indexObs;
                if (this._lvObservations.SelectedItems.Count > 0) {
                    indexObs = this._lvObservations.SelectedItems[0].Index;
                }
                else {
                    indexObs = -1;
                }
                this.RefreshHeaderList(false);
                try {
                    this._lvxHeaders.Items[index].Selected = true;
                    this._lvxHeaders.EnsureVisible(index);
                    if (indexObs > -1) {
                        this._lvObservations.Items[indexObs].Selected = true;
                        this._lvObservations.EnsureVisible(indexObs);
                    }
                }
                catch {
                }
            }
        }

        private void mnuHeaderMoveUp_Click(object sender, EventArgs e) {
            if ((this._lvxHeaders.Items.Count >= 2) && (this._lvxHeaders.SelectedItems.Count == 1) &&
                (this._lvxHeaders.SelectedItems[0].Index >= 1)) {
                // Unlike move down, this writes position-based values instead of swapping stored
                // ones. With the selection at index 2, the header above gets order 3 and the
                // selected header gets order 2. This only matches the list when orders are
                // contiguous from 1, as ReOrderHeaders produces.
                int selectedIndex = this._lvxHeaders.SelectedItems[0].Index;
                int selectedOrder = 0;
                selectedOrder = selectedIndex + 1;
                this.DsMain.Tables["Headers"].Rows.Find(this._lvxHeaders.Items[this._lvxHeaders.SelectedItems[0].Index - 1].Tag)
                    ["HeaderOrder"] = selectedOrder;
                this.DsMain.Tables["Headers"].Rows.Find(this.ActiveHeaderIndex)["HeaderOrder"] = selectedIndex;
                this.UpdateMain(3, 0x3e8);
                this.DsMain.AcceptChanges();
                int index = this._lvxHeaders.SelectedItems[0].Index - 1;
                int indexObs = -1;
                if (this._lvObservations.SelectedItems.Count > 0) {
                    indexObs = this._lvObservations.SelectedItems[0].Index;
                }
                this.RefreshHeaderList(false);
                // Header and observation reselection sit in separate try blocks, so a failure
                // restoring the header does not stop the observation from being restored.
                try {
                    this._lvxHeaders.Items[index].Selected = true;
                    this._lvxHeaders.EnsureVisible(index);
                }
                catch {
                }
                if (indexObs > -1) {
                    try {
                        this._lvObservations.Items[indexObs].Selected = true;
                        this._lvObservations.EnsureVisible(indexObs);
                    }
                    catch {
                    }
                }
            }
        }

        private void mnuHeaderInsertAbove_Click(object sender, EventArgs e) {
            if (this._lvxHeaders.SelectedItems.Count == 1) {
                // NewHeader receives the selected index plus 1, so a selection at index 0 passes
                // 1.
                int index = this._lvxHeaders.SelectedItems[0].Index + 1;
                this.NewHeader(index);
            }
        }

        private void mnuHeaderInsertBelow_Click(object sender, EventArgs e) {
            if (this._lvxHeaders.SelectedItems.Count == 1) {
                // NewHeader receives the selected index plus 2, or -1 when that reaches the item
                // count. With 5 items and index 3 selected, 5 is not less than 5, so -1 is passed.
                int insertIndex = this._lvxHeaders.SelectedItems[0].Index + 2;
                if (this._lvxHeaders.Items.Count <= insertIndex) {
                    insertIndex = -1;
                }
                this.NewHeader(insertIndex);
            }
        }
        /// <summary>
        /// Renumbers every header with HeaderIndex above -1 from 1 upward in current HeaderOrder
        /// sequence, closing gaps. Orders 2, 5, 9 become 1, 2, 3. Rows with HeaderIndex -1 keep
        /// their value.
        /// </summary>
        private void ReOrderHeaders() {
            int order = 1;
            foreach (DataRow row in this.DsMain.Tables["Headers"].Select("HeaderIndex > -1", "HeaderOrder")) {
                row["HeaderOrder"] = order;
                order++;
            }
        }

        /// <summary>
        /// When obeyNagPref is true and the user has turned off LAV prompts, this reports true
        /// without checking, so callers stop prompting. Pass false to test the fixed COM class id
        /// for real.
        /// </summary>
        public bool isLavInstalled(bool obeyNagPref = true) {
            if (obeyNagPref && Settings.Default.stopNotifyingLav) return true;
            return COMUtil.IsThisComObjectInstalled(new Guid("EE30215D-164F-4A92-A4EB-9D4C13390F9F"));
        }

        /// <summary>
        /// Yes downloads the installer into a "LorvoliaUpdates" folder under the temp path and then
        /// prefers LAV in the video control. Cancel saves the setting that suppresses future
        /// prompts. No changes nothing, so the prompt returns the next time this runs.
        /// </summary>
        public void InstallLav() {

            if (!isLavInstalled()) {
                DialogResult r = MessageBox.Show(
"We noticed that you do not have the Lav Filters installed.\nThis is a third party component that usually greatly improves video playback performance and compatibility.\nWould you like us to install this for you now?\nIf you select cancel we will not ask you again.",
"Install Lav Filters?",
MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (r == DialogResult.Yes) {

                    RemoteInstaller ri = new RemoteInstaller(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LorvoliaUpdates"));
                    ri.InstallRemoteSetup("https://downloads.example/latestinstallers/lav-installer.zip", false);
                    _uCtrlVideo1.SetLavPrefered();
                }

                if (r == DialogResult.Cancel) {
                    Settings.Default.stopNotifyingLav = true;
                    Settings.Default.Save();
                }
            }
        }
        public void SetLavPreferred() {
            _uCtrlVideo1.SetLavPrefered();
        }

        public bool IsLavPreffered() {
            return _uCtrlVideo1.IsLavPrefered();
        }

        private void changeDirectionToolStripMenuItem_Click(object sender, System.EventArgs e) {
            if (_distance != null) {
                _distance.InvertDirection();
            }

        }

        #region Properties

        public string DataPath {
            get {
                return this._dataPath;
            }
        }

        public bool IsProtected {
            get {
                return isProtected;
            }
            set {
                isProtected = value;
            }
        }
        #endregion


        private void cBoxDistanceReader_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (_distance != null) {
                try {
                    // The "No Distance Reader" entry leaves the reader and the reset button as
                    // they are. Other entries carry the wheel value in ComboboxItem.Value and a
                    // DistanceReaderProfile in Tag, whose cpr is passed as a uint. Any failure in
                    // that cast chain or in Setup disables reset, and the choice is then not
                    // saved.
                    if (cBoxDistanceReader.SelectedItem.ToString() != "No Distance Reader") {
                        _distance.Setup(Convert.ToDouble(((ComboboxItem)cBoxDistanceReader.SelectedItem).Value), (uint)((DistanceReaderProfile)((ComboboxItem)cBoxDistanceReader.SelectedItem).Tag).cpr);
                        butResetDistance.Enabled = true;
                        //Persist setting
                        Settings.Default.lastUsedDistanceProfile = cBoxDistanceReader.Text;
                        Settings.Default.Save();
                    }
                }
                catch {
                    butResetDistance.Enabled = false;
                }
            }
            else {
                butResetDistance.Enabled = false;
            }
        }

        private void distanceReaderToolStripMenuItem_Click(object sender, System.EventArgs e) {
            // Does nothing when IsRausch is set.
            if (IsRausch) return;
            FrmDistanceReader f = new FrmDistanceReader();
            // The old reader is disposed before the settings dialog opens, so nothing holds the
            // device while it is configured. A fresh reader is built afterwards, and the value
            // handler must be attached again to the new instance.
            if (_distance != null) {
                _distance.Dispose();
                _distance = null;
            }
            f.ShowDialog(this);
            _distance = new DistanceReader();
            _distance.DstRead_OnValueUpdate += new DataUpdate(_distance_OnValueUpdate);
            // Only a selection past index 0 in an enabled combo is applied. The profile list is
            // repopulated last, after the dialog may have changed it.
            if (cBoxDistanceReader.Enabled && cBoxDistanceReader.SelectedIndex > 0) {
                _distance.Setup(Convert.ToDouble(((ComboboxItem)cBoxDistanceReader.SelectedItem).Value), (uint)((DistanceReaderProfile)((ComboboxItem)cBoxDistanceReader.SelectedItem).Tag).cpr);
            }
            PopulateCounterProfiles();
        }

        private void butResetDistance_Click(object sender, System.EventArgs e) {
            if (_distance != null) {
                _distance?.Reset();
            }
        }

        private void offsetToolStripMenuItem_Click(object sender, System.EventArgs e) {
            if (_distance != null) {
                // Offset is held in hundredths and edited in metres. A stored 250 shows as "2.50".
                // Entering 1.234 stores Convert.ToInt32(123.4), which is 123. Input that does not
                // parse leaves the offset unchanged.
                FrmGetValue f = new FrmGetValue("Please provide an offset distance in meters 0.00", string.Format("{0:0.00}", _distance.Offset / 100.0));
                f.IsNumeric = true;
                f.BringToFront();
                f.ShowDialog(this);
                if (f.DialogResult == DialogResult.Cancel) return;
                double val = 0;
                if (double.TryParse(f.StrVal, out val)) {
                    _distance.Offset = Convert.ToInt32(val * 100);
                }
            }
        }

        private void zeroToolStripMenuItem_Click(object sender, EventArgs e) {
            if (_distance != null) {
                _distance?.Reset();
            }
        }

        private void clearOffsetToolStripMenuItem_Click(object sender, System.EventArgs e) {
            if (_distance != null) {
                _distance.Offset = 0;
            }
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e) {
            // Runs on the worker thread. Anything that touches controls happens in the completion
            // handler instead.
            SpawnVideoWindow();

        }

        /// <summary>
        /// Runs once the video window is up. It closes _fb, syncs the active header if it is still
        /// valid or else selects the first header when one exists, and then starts the overlay.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            _fb.Close();
            if (HeaderIsValid(ActiveHeaderIndex)) {
                HeaderSync(ActiveHeaderIndex);
            }
            else {
                if (_lvxHeaders.Items.Count > 0) {
                    _lvxHeaders.Items[0].Selected = true;
                }
            }

            StartOverlay();

        }

        #region Touch events
        /// <summary>
        /// Each toolbar button reuses the matching menu item's click handler and then calls Enable
        /// to refresh the controls for the new project state.
        /// </summary>
        private void toolBarButtonOpen_Click(object sender, EventArgs e) {
            _mnuOpenProject.PerformClick();
            Enable();
        }

        private void toolBarButtonClose_Click(object sender, EventArgs e) {
            _mnuCloseProject.PerformClick();
            Enable();
        }

        private void toolBarButtonNew_Click(object sender, EventArgs e) {
            _mnuNewProject.PerformClick();
            Enable();
        }
        #endregion
    }
}
