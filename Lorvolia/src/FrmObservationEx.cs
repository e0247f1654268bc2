using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// Extended version of FrmObservation that adds an embedded video player panels on 
    /// the right side of the form rather than using external windows. This preserves all 
    /// existing functionality while adding the desired UI layout changes.
    /// </summary>
    public class FrmObservationEx : FrmObservation, IFrmObservation
    {
        // Designer-generated fields
        private Panel pnlVideo;
        private Panel pnlImage;
        private IContainer components;

        /// <summary>
        /// The code NEXT NEW last offered in the quick code field; null until NEXT NEW is used
        /// </summary>
        private string _sOfferedCode;

        /// <summary>
        /// Event raised when the NEXT NEW button is clicked and the observation is processed
        /// </summary>
        public event EventHandler NextObservationRequested;

        /// <summary>
        /// Constructor that passes parameters through to the base FrmObservation class
        /// </summary>
        public FrmObservationEx(
            int nStartLeft,
            int nStartTop,
            ref DataSet dsMain,
            int nHeaderIndex,
            int nObsIndex,
            bool bNew,
            Utils.ProjectDetails prj,
            string l_SOcr,
            string changeStartCode = null,
            decimal currentStartPos = 0,
            decimal currentEndPos = 0,
            bool atJoint = false,
            bool enableOverlay = false)
            : base(
                  nStartLeft,
                  nStartTop,
                  ref dsMain,
                  nHeaderIndex,
                  nObsIndex,
                  bNew,
                  prj,
                  l_SOcr,
                  changeStartCode,
                  currentStartPos,
                  currentEndPos,
                  atJoint,
                  enableOverlay)
        {
            // Initialize the designer components
            InitializeComponent();

            // Set form size to accommodate video panels
            this.MaximumSize = new System.Drawing.Size(1014, 630);
            // These run after the base constructor, so they override its sizing. Equal minimum and
            // maximum fix the form at 1014 x 630.
            this.MinimumSize = new System.Drawing.Size(1014, 630);
            this.Size = new System.Drawing.Size(1014, 630);
        }

        /// <summary>
        /// Handler for NEXT NEW button click that validates the entry, saves if valid, 
        /// then resets the form for a new entry while preserving the form state
        /// </summary>
        protected override void cbNextNew_Click(object sender, EventArgs e)
        {
            // Only a successful save advances. The event fires before the reset, so handlers still
            // see the saved row and the old NObservationIndex.
            if (ValidateAndSaveObservation())
            {
                // Raise the event before resetting the form
                NextObservationRequested?.Invoke(this, EventArgs.Empty);

                // Reset the form state for the next observation
                ResetFormForNextObservation();
            }
        }

        /// <summary>
        /// Adapted version of the original validation and save logic.
        /// Returns true if validation passed and observation was saved.
        /// </summary>
        private bool ValidateAndSaveObservation()
        {
            if (Validate())
            {
                try
                {
                    // With no code selected, SelectedItems[0] throws and the catch returns false.
                    // Columns written before a failure stay changed on _dr.
                    _dr["Code"] = _lvCodes.SelectedItems[0].Text;
                    _dr["Posistion"] = Convert.ToDecimal(_tbPos.Text);
                    _dr["Comments"] = _tbSpecifics.Text;
                    _dr["ChagesTo"] = _cboxChange.Text;
                    _dr["IsContinous"] = _cbIsContinous.Checked;
                    _dr["Joint"] = _cBoxJoint.Checked;
                    _dr["VideoRef"] = _txtVideoRef.Text;

                    // Set frame value properly for new observations
                    if (_bNew) _dr["Frame"] = 0;

                    // Set optional fields
                    _dr["ClockFromAt"] = _tbClockFrom.Text != "" ? Convert.ToInt32(_tbClockFrom.Text) : 0;
                    _dr["ClockFromTo"] = _tbClockTo.Text != "" ? Convert.ToInt32(_tbClockTo.Text) : 0;
                    _dr["Percentage"] = _tbPercentage.Text != "" ? Convert.ToInt32(_tbPercentage.Text) : 0;
                    _dr["mm1"] = _tbMm1Value.Text != "" ? Convert.ToInt32(_tbMm1Value.Text) : 0;
                    _dr["mm2"] = _tbMm2Value.Text != "" ? Convert.ToInt32(_tbMm2Value.Text) : 0;
                    _dr["DefectEnd"] = _tbFinishM.Text != "" ? Convert.ToDecimal(_tbFinishM.Text) : 0;

                    // Update references
                    if (_sOldCode != "")
                        DataManager.UpdateObservationRef(_sOldCode, false);

                    // Handle code extensions
                    if (_cBoxChnageCodes.Text != "No")
                    {
                        // Single quotes are doubled so the combo text stays one string literal
                        // inside the DataTable filter expression.
                        DataRow[] foundRows = _dsMain.Tables["Observations"].Select(
                            string.Format("HeaderIndex = {0} AND CodeExtension = '{1}'",
                            _nHeaderIndex, _cBoxChnageCodes.Text.Replace("'", "''")));

                        // With zero matches or more than one, Specifics keeps whatever value it
                        // already had.
                        if (foundRows.Length == 1)
                        {
                            DataRow foundRow = foundRows[0];
                            _dr["Specifics"] = foundRow["ObservationIndex"].ToString();
                        }
                        if (_sOldCode != "") // restore the reference removed above
                            DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
                    }
                    else
                    {
                        DataManager.UpdateObservationRef(_lvCodes.SelectedItems[0].Text, true);
                    }

                    // Add to dataset
                    _dsMain.Tables["Observations"].LoadDataRow(_dr.ItemArray, false);

                    // Update nodes if needed
                    if (_bNode)
                    {
                        // Rows.Find needs a primary key on Headers. If no header matches, it
                        // returns null and the assignment throws into the catch.
                        if (_bStart)
                            _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["StartNodeType"] =
                                _lvCodes.SelectedItems[0].Text;
                        else
                            _dsMain.Tables["Headers"].Rows.Find(_nHeaderIndex)["EndNodeType"] =
                                _lvCodes.SelectedItems[0].Text;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // Returning false keeps callers from advancing to the next entry or closing
                    // the form.
                    MessageBox.Show("Error saving observation: " + ex.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Resets the form for a new observation while preserving appropriate state
        /// </summary>
        private void ResetFormForNextObservation()
        {
            // Increment observation number
            NObservationIndex++;

            // Create a new data row
            _dr = _dsMain.Tables["Observations"].NewRow();
            // The index is incremented first, so the new row takes the next number after the saved
            // one.
            _dr["ObservationIndex"] = NObservationIndex;
            _dr["HeaderIndex"] = _nHeaderIndex;

            // Reset input fields
            _tbSpecifics.Text = "";
            _tbPercentage.Clear();
            _tbClockFrom.Clear();
            _tbClockTo.Clear();
            _tbMm1Value.Clear();
            _tbMm2Value.Clear();
            _cboxChange.SelectedIndex = -1;
            _cbIsContinous.Checked = false;
            _cBoxJoint.Checked = false;

            // Increment position automatically (by 0.1m)
            decimal pos;
            // Text that does not parse leaves the position unchanged. For example, "12.35" becomes
            // "12.45".
            if (Decimal.TryParse(_tbPos.Text, out pos))
            {
                _tbPos.Text = (pos + 0.1m).ToString("F2");
            }

            // Update quick code field
            try
            {
                // This reads the row just saved, at index NObservationIndex - 1. If no row
                // matches, [0] throws and the catch below clears the field.
                _tbQuickCode.Text = (string)_dsMain.Tables["Observations"].Select(
                    string.Format("ObservationIndex = {0} AND HeaderIndex = {1}",
                    NObservationIndex - 1, _nHeaderIndex))[0]["Code"];
            }
            catch
            {
                _tbQuickCode.Clear();
            }

            // Get the current video reference and trim if needed
            _txtVideoRef.Text = FrmMain.GetInstance().GetVideoRef();
            // Only the first character is removed, so a 9-character reference becomes 8
            // characters, not 7.
            if (_txtVideoRef.Text.Length > 7)
            {
                _txtVideoRef.Text = _txtVideoRef.Text.Remove(0, 1);
            }

            // Reset edit state
            _commentEdited = false;
            // The quick code field now holds the previous code as an offer, so HasUnsavedChanges
            // compares against that offer instead of the empty _sOldCode of a new row.
            _sOfferedCode = _tbQuickCode.Text;
            _sOldCode = "";
            _bNew = true;

            // Focus on the quick code field for next observation
            _tbQuickCode.Focus();
        }

        /// <summary>
        /// Adds the video UI to the right side panel
        /// </summary>
        public void AddVideoSurface(velteDor.uCtrl.UCtrlVideo video)
        {
            // Fill makes the video take the whole panel, and MaximumSize caps how far it can grow.
            pnlVideo.Controls.Add(video);
            video.Dock = DockStyle.Fill;
            video.MaximumSize = new System.Drawing.Size(2000, 1080);
        }

        /// <summary>
        /// Adds the image capture UI to the right side panel
        /// </summary>
        public void AddImageCapture(GroupBox grpImg)
        {
            pnlImage.Controls.Add(grpImg);
            // Dock is set last and wins over Anchor, so the group box fills the panel.
            grpImg.Anchor = AnchorStyles.None;
            grpImg.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Raised first when the form starts closing
        /// </summary>
        public event EventHandler<FormClosingEventArgs> ObservationFormClosing;

        /// <summary>
        /// Override the form closing event to add unsaved change detection
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Raise our custom event first
            ObservationFormClosing?.Invoke(this, e);

            // Only continue with normal closing logic if not cancelled
            if (!e.Cancel)
            {
                // Check for unsaved changes before closing
                if (HasUnsavedChanges())
                {
                    // Yes saves and closes, No closes without saving, and Cancel keeps the form
                    // open.
                    DialogResult result = MessageBox.Show(
                        "You have unsaved changes. Do you want to save before closing?",
                        "Unsaved Changes",
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning);

                    switch (result)
                    {
                        case DialogResult.Yes:
                            // Save and close
                            if (ValidateAndSaveObservation())
                            {
                                DialogResult = DialogResult.OK;
                            }
                            else
                            {
                                // A failed save cancels the close, so the entry in the form is not
                                // lost.
                                e.Cancel = true;
                            }
                            break;

                        case DialogResult.No:
                            // Close without saving
                            DialogResult = DialogResult.Cancel;
                            break;

                        case DialogResult.Cancel:
                            // Don't close
                            e.Cancel = true;
                            break;
                    }
                }
                else
                {
                    // When nothing changed, closing still reports Cancel to the caller.
                    DialogResult = DialogResult.Cancel;
                }
            }

            // FrmMain's handler runs only when closing goes ahead. An ObservationFormClosing
            // subscriber that sets Cancel skips both the prompt and this handler.
            if (!e.Cancel)
            {
                // Call the parent's logic for closing
                OriginalFormClosingHandler(this, e);
            }

            // Call base class implementation
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Forwards the closing to FrmMain's FrmObservationEx_FormClosing on the UI thread
        /// </summary>
        private void OriginalFormClosingHandler(object sender, FormClosingEventArgs e)
        {
            // Invoke blocks until the call finishes, so any change to e is visible before
            // base.OnFormClosing runs.
            if (this.InvokeRequired)
            {
                // Marshal the call to the UI thread
                this.Invoke(new MethodInvoker(() => OriginalFormClosingHandler(sender, e)));
                return;
            }

            // Forward to the main form
            FrmMain.GetInstance().FrmObservationEx_FormClosing(sender, e);
        }

        /// <summary>
        /// Check if there are any unsaved changes in the form
        /// </summary>
        private bool HasUnsavedChanges()
        {
            // Changes count as unsaved when the comment was edited or the quick code differs from
            // the code loaded at start, or after NEXT NEW from the code it offered.
            return _commentEdited || (_tbQuickCode.Text != (_sOfferedCode ?? _sOldCode));
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        // Designer component implementation - typically generated by the designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            // Initialize the panel components
            this.pnlVideo = new System.Windows.Forms.Panel();
            this.pnlImage = new System.Windows.Forms.Panel();

            // 
            // pnlVideo
            // 
            this.pnlVideo.Location = new System.Drawing.Point(620, 10);
            this.pnlVideo.Name = "pnlVideo";
            this.pnlVideo.Size = new System.Drawing.Size(380, 310);
            this.pnlVideo.TabIndex = 0;
            this.Controls.Add(this.pnlVideo);

            // 
            // pnlImage
            // 
            this.pnlImage.Location = new System.Drawing.Point(620, 330);
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.Size = new System.Drawing.Size(380, 340);
            this.pnlImage.TabIndex = 1;
            this.Controls.Add(this.pnlImage);

            // 
            // FrmObservationEx - set form properties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 630);
            this.Controls.Add(this.pnlVideo);
            this.Controls.Add(this.pnlImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1014, 630);
            this.MaximumSize = new System.Drawing.Size(1014, 630);
            this.Name = "FrmObservation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Observation Input";
            this.ResumeLayout(false);

        }

        #region IFrmObservation

        /// <summary>
        /// These explicit interface members forward to the Form's own members, so callers holding
        /// IFrmObservation get the same behaviour.
        /// </summary>
        void IFrmObservation.Close()
        {
            this.Close();
        }

        void IFrmObservation.Show(IWin32Window owner)
        {
            this.Show(owner);
        }

        DialogResult IFrmObservation.ShowDialog()
        {
            return this.ShowDialog();
        }

        DialogResult IFrmObservation.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }

        DialogResult IFrmObservation.DialogResult
        {
            get => this.DialogResult;
            set => this.DialogResult = value;
        }

        void IFrmObservation.Hide()
        {
            this.Hide();
        }
        #endregion
    }
}
