namespace SELRABEX.raldaZo
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;

    using System.Drawing;
    using System.Drawing.Imaging;

    using DirectShowLib;
    using DexterLib;

    /// <summary>
    /// Dialog for choosing a capture source and a compressor. Each choice is passed to the
    /// callbacks as soon as it changes. OK closes with DialogResult.OK and the scan button closes
    /// with Retry.
    /// </summary>
    public class frmVMR9CapSettings : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnCompressorSettings;
        private System.Windows.Forms.Button btnSourceSettings;
        private System.Windows.Forms.ComboBox cBoxCompressors;
        private System.Windows.Forms.ComboBox cboxSources;
        private System.Windows.Forms.Button btnOK;
        private VMR9Capture.CallBack ChangeSource;
        private VMR9Capture.CallBack ChangeCompressor;
        private VMR9Capture.CallBackNoParam SourceSettings;
        private VMR9Capture.CallBackNoParam CompressorSettings;
        private VMR9Capture.CallBackUpdate UpdateDetails;
        private string sDevice;
        private string sCompressor;
        private System.Windows.Forms.Button btnScan;
        /// <summary>
        /// listlock is set while lists and selections are changed from code, so the
        /// SelectedIndexChanged handlers don't call back into the owner for those changes.
        /// </summary>
        private bool listlock;
        private ArrayList allDevices;
        private System.Windows.Forms.CheckBox cbSafe;
        private ArrayList allCompressors;
        private System.ComponentModel.Container components = null;

        public frmVMR9CapSettings(ArrayList alSources, ArrayList alCompressors, VMR9Capture.CallBack source, VMR9Capture.CallBack compressor, VMR9Capture.CallBackNoParam sSettings, VMR9Capture.CallBackNoParam cSettings, VMR9Capture.CallBackUpdate cUpdate, string sDevice, string sCompressor)
        {
            InitializeComponent();
            // The lock stays on from here until the end of Load, so filling the lists and the
            // first selections made from code reach no callback.
            listlock = true;
            cboxSources.Items.AddRange(alSources.ToArray());
            cBoxCompressors.Items.AddRange(alCompressors.ToArray());
            allCompressors = alCompressors;
            allDevices = alSources;
            ChangeSource = source;
            ChangeCompressor = compressor;
            SourceSettings = sSettings;
            CompressorSettings = cSettings;
            UpdateDetails = cUpdate;
            this.sDevice = sDevice;
            this.sCompressor = sCompressor;
            // The fields and callbacks above must be set before this line. Checking the box raises
            // CheckedChanged, which runs GetUpdate and, through it, UpdateDetails on sDevice and
            // sCompressor.
            cbSafe.Checked = true;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.btnCompressorSettings = new System.Windows.Forms.Button();
            this.btnSourceSettings = new System.Windows.Forms.Button();
            this.cBoxCompressors = new System.Windows.Forms.ComboBox();
            this.cboxSources = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.cbSafe = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnCompressorSettings
            // 
            this.btnCompressorSettings.Location = new System.Drawing.Point(280, 48);
            this.btnCompressorSettings.Name = "btnCompressorSettings";
            this.btnCompressorSettings.Size = new System.Drawing.Size(88, 24);
            this.btnCompressorSettings.TabIndex = 7;
            this.btnCompressorSettings.Text = "Properties";
            this.btnCompressorSettings.Click += new System.EventHandler(this.btnCompressorSettings_Click);
            // 
            // btnSourceSettings
            // 
            this.btnSourceSettings.Location = new System.Drawing.Point(280, 16);
            this.btnSourceSettings.Name = "btnSourceSettings";
            this.btnSourceSettings.Size = new System.Drawing.Size(88, 24);
            this.btnSourceSettings.TabIndex = 6;
            this.btnSourceSettings.Text = "Properties";
            this.btnSourceSettings.Click += new System.EventHandler(this.btnSourceSettings_Click);
            // 
            // cBoxCompressors
            // 
            this.cBoxCompressors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxCompressors.Location = new System.Drawing.Point(16, 48);
            this.cBoxCompressors.Name = "cBoxCompressors";
            this.cBoxCompressors.Size = new System.Drawing.Size(256, 21);
            this.cBoxCompressors.TabIndex = 5;
            this.cBoxCompressors.SelectedIndexChanged += new System.EventHandler(this.cBoxCompressors_SelectedIndexChanged);
            // 
            // cboxSources
            // 
            this.cboxSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxSources.Location = new System.Drawing.Point(16, 16);
            this.cboxSources.Name = "cboxSources";
            this.cboxSources.Size = new System.Drawing.Size(256, 21);
            this.cboxSources.TabIndex = 4;
            this.cboxSources.SelectedIndexChanged += new System.EventHandler(this.cboxSources_SelectedIndexChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(344, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(16, 80);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(144, 24);
            this.btnScan.TabIndex = 9;
            this.btnScan.Text = "Rescan Compressors";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // cbSafe
            // 
            this.cbSafe.Location = new System.Drawing.Point(16, 112);
            this.cbSafe.Name = "cbSafe";
            this.cbSafe.Size = new System.Drawing.Size(184, 24);
            this.cbSafe.TabIndex = 10;
            this.cbSafe.Text = "Hide non verified Compressors";
            this.cbSafe.CheckedChanged += new System.EventHandler(this.cbSafe_CheckedChanged);
            // 
            // frmVMR9CapSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(426, 144);
            this.Controls.Add(this.cbSafe);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCompressorSettings);
            this.Controls.Add(this.btnSourceSettings);
            this.Controls.Add(this.cBoxCompressors);
            this.Controls.Add(this.cboxSources);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(432, 176);
            this.MinimumSize = new System.Drawing.Size(432, 176);
            this.Name = "frmVMR9CapSettings";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.frmVMR9CapSettings_Load);
            this.ResumeLayout(false);
        }
        private void btnSourceSettings_Click(object sender, System.EventArgs e)
        {
            SourceSettings();
        }
        private void btnCompressorSettings_Click(object sender, System.EventArgs e)
        {
            CompressorSettings();
        }
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes a form shown modally.
            DialogResult = DialogResult.OK;
        }
        private void cboxSources_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!listlock)
            {
                // The owner learns of the new source before GetUpdate asks UpdateDetails for the
                // compressor list.
                ChangeSource(cboxSources.Text);
                // Refilling the compressor list changes selections, and the lock keeps that from
                // calling ChangeSource or ChangeCompressor again.
                listlock = true;
                GetUpdate();
                listlock = false;
            }
        }
        private void cBoxCompressors_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!listlock)
            {
                ChangeCompressor(cBoxCompressors.Text);
                listlock = true;
                GetUpdate();
                listlock = false;
            }
        }
        /// <summary>
        /// With the check box on, UpdateDetails supplies the compressor list and may change sDevice
        /// and sCompressor through ref. With it off, the full list passed to the constructor is
        /// shown.
        /// </summary>
        private void GetUpdate()
        {
            if (cbSafe.Checked)
            {
                cBoxCompressors.Items.Clear();
                cBoxCompressors.Items.AddRange(UpdateDetails(ref sDevice, ref sCompressor).ToArray());
            }
            else
            {
                cBoxCompressors.Items.Clear();
                cBoxCompressors.Items.AddRange(allCompressors.ToArray());
            }
            // An empty compressor name selects the "None" entry. A name missing from the list
            // gives index -1, which clears the selection.
            if (sCompressor != "")
                cBoxCompressors.SelectedIndex = cBoxCompressors.FindStringExact(sCompressor);
            else
                cBoxCompressors.SelectedIndex = cBoxCompressors.FindStringExact("None");
            // UpdateDetails may have changed sDevice, so the source box is selected again as well.
            // A name not in the list gives index -1 and clears it.
            cboxSources.SelectedIndex = cboxSources.FindStringExact(sDevice);
        }
        private void frmVMR9CapSettings_Load(object sender, System.EventArgs e)
        {
            // A given device is only selected, and ChangeSource is not called for it because the
            // lock is still on. With no device, the first source is taken and reported by hand,
            // since the handler stays silent. With no sources, nothing is selected.
            if (sDevice != "")
                cboxSources.SelectedIndex = cboxSources.FindStringExact(sDevice);
            else if (cboxSources.Items.Count > 0)
            {
                cboxSources.SelectedIndex = 0;
                ChangeSource(cboxSources.Text);
            }
            if (sCompressor != "")
                cBoxCompressors.SelectedIndex = cBoxCompressors.FindStringExact(sCompressor);
            else
                cBoxCompressors.SelectedIndex = cBoxCompressors.FindStringExact("None");
            // From here on, selection changes come from the user and reach the callbacks.
            listlock = false;
        }

        private void btnScan_Click(object sender, System.EventArgs e)
        {
            // The caller reads Retry as a request to rescan compressors. The form is hidden, not
            // disposed.
            DialogResult = DialogResult.Retry;
            Hide();
        }

        private void cbSafe_CheckedChanged(object sender, System.EventArgs e)
        {
            // Toggling the filter refills the compressor list under the lock.
            bool wasLocked = listlock;
            listlock = true;
            GetUpdate();
            // The earlier state is restored, not cleared, because the constructor raises this
            // event while the lock must stay on until Load ends.
            listlock = wasLocked;
        }
    }
}
