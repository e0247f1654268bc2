using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// Tools > Distance Reader: lists, adds, edits and deletes the distance reader profiles the
    /// main window's profile combo offers. The main window frees its encoder while this is open, so
    /// Calibrate can count the clicks of one revolution of the wheel into the counts per revolution.
    /// </summary>
    public class FrmDistanceReader : Form
    {
        private ListBox _lbProfiles;
        private TextBox _tbName;
        private ComboBox _cboDriver;
        private NumericUpDown _nudCircumference;
        private NumericUpDown _nudCpr;
        private Button _cbCalibrate;
        private Button _cbNew;
        private Button _cbSave;
        private Button _cbDelete;
        private Button _cbClose;
        private DistanceReaderCalibrate _calibrate;

        public FrmDistanceReader()
        {
            InitializeComponent();
            LoadProfiles(null);
        }

        private void InitializeComponent()
        {
            _lbProfiles = new ListBox { Name = "_lbProfiles", Location = new Point(8, 8), Size = new Size(180, 212) };
            _tbName = new TextBox { Name = "_tbName", Location = new Point(200, 24), Size = new Size(210, 20), MaxLength = 75 };
            _cboDriver = new ComboBox { Name = "_cboDriver", Location = new Point(200, 68), Size = new Size(210, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            _nudCircumference = new NumericUpDown { Name = "_nudCircumference", Location = new Point(200, 112), Size = new Size(100, 20), DecimalPlaces = 2, Maximum = 100000 };
            _nudCpr = new NumericUpDown { Name = "_nudCpr", Location = new Point(200, 156), Size = new Size(100, 20), Maximum = int.MaxValue };
            _cbCalibrate = new Button { Name = "_cbCalibrate", Location = new Point(310, 154), Size = new Size(100, 23), Text = "Calibrate" };
            _cbNew = new Button { Name = "_cbNew", Location = new Point(8, 230), Size = new Size(75, 23), Text = "New" };
            _cbSave = new Button { Name = "_cbSave", Location = new Point(89, 230), Size = new Size(75, 23), Text = "Save" };
            _cbDelete = new Button { Name = "_cbDelete", Location = new Point(170, 230), Size = new Size(75, 23), Text = "Delete" };
            _cbClose = new Button { Name = "_cbClose", Location = new Point(335, 230), Size = new Size(75, 23), Text = "Close", DialogResult = DialogResult.Cancel };
            _cboDriver.Items.Add("QSB");
            _cboDriver.SelectedIndex = 0;
            _lbProfiles.SelectedIndexChanged += new EventHandler(lbProfiles_SelectedIndexChanged);
            _cbCalibrate.Click += new EventHandler(cbCalibrate_Click);
            _cbNew.Click += new EventHandler(cbNew_Click);
            _cbSave.Click += new EventHandler(cbSave_Click);
            _cbDelete.Click += new EventHandler(cbDelete_Click);
            Controls.AddRange(new Control[] {
                new Label { Text = "Profile name", Location = new Point(200, 8), AutoSize = true },
                new Label { Text = "Driver", Location = new Point(200, 52), AutoSize = true },
                new Label { Text = "Circumference (cm)", Location = new Point(200, 96), AutoSize = true },
                new Label { Text = "Counts per revolution", Location = new Point(200, 140), AutoSize = true },
                _lbProfiles, _tbName, _cboDriver, _nudCircumference, _nudCpr, _cbCalibrate, _cbNew, _cbSave, _cbDelete, _cbClose });
            CancelButton = _cbClose;
            ClientSize = new Size(420, 262);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmDistanceReader";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Distance Reader Profiles";
            FormClosed += (s, e) => StopCalibrate();
        }

        /// <summary>Fills the list from the database and selects the given profile, or none.</summary>
        private void LoadProfiles(DistanceReaderProfile select)
        {
            _lbProfiles.Items.Clear();
            foreach (DistanceReaderProfile p in DataManager.GetDistanceReaderProfiles())
            {
                int i = _lbProfiles.Items.Add(new ComboboxItem(p.profileName, p.circumference, p));
                // Profiles are matched by id, not by reference. The list is rebuilt from fresh
                // database objects, so the profile just saved is found again only through its id.
                if (select != null && p.id == select.id) _lbProfiles.SelectedIndex = i;
            }
            // When nothing matches, including after a delete, the fields are cleared and
            // SelectedIndex stays -1, so the next Save adds a new profile.
            if (_lbProfiles.SelectedIndex < 0) cbNew_Click(null, null);
        }

        private void lbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(_lbProfiles.SelectedItem is ComboboxItem item)) return;
            DistanceReaderProfile p = (DistanceReaderProfile)item.Tag;
            _tbName.Text = p.profileName;
            _cboDriver.SelectedItem = p.deviceName;
            // NumericUpDown.Value throws when the number lies outside Minimum and Maximum. Minimum
            // defaults to 0, so a negative stored circumference or count fails here.
            _nudCircumference.Value = (decimal)p.circumference;
            _nudCpr.Value = p.cpr;
        }

        private void cbNew_Click(object sender, EventArgs e)
        {
            // Clearing the selection raises SelectedIndexChanged, which returns early because
            // nothing is selected.
            _lbProfiles.ClearSelected();
            _tbName.Text = string.Empty;
            _nudCircumference.Value = 0;
            _nudCpr.Value = 0;
        }

        /// <summary>Saves the fields into the selected profile, or as a new one when none is selected.</summary>
        private void cbSave_Click(object sender, EventArgs e)
        {
            DistanceReaderProfile p = (_lbProfiles.SelectedItem as ComboboxItem)?.Tag as DistanceReaderProfile ?? new DistanceReaderProfile();
            p.profileName = _tbName.Text;
            p.deviceName = (string)_cboDriver.SelectedItem;
            p.circumference = (double)_nudCircumference.Value;
            p.cpr = (int)_nudCpr.Value;
            if (_lbProfiles.SelectedIndex < 0)
                DataManager.AddDistanceReaderProfile(p);
            else
                DataManager.UpdateDistanceReaderProfile(p);
            LoadProfiles(p);
        }

        private void cbDelete_Click(object sender, EventArgs e)
        {
            if (!(_lbProfiles.SelectedItem is ComboboxItem item)) return;
            DataManager.DeleteDistanceReaderProfile((DistanceReaderProfile)item.Tag);
            LoadProfiles(null);
        }

        /// <summary>
        /// Starts counting from zero; the count shows as counts per revolution until Stop is
        /// pressed after one turn of the wheel.
        /// </summary>
        private void cbCalibrate_Click(object sender, EventArgs e)
        {
            if (_calibrate != null)
            {
                StopCalibrate();
                return;
            }
            _calibrate = new DistanceReaderCalibrate();
            // BeginInvoke posts the update to the form's UI thread, whichever thread raises the
            // event.
            _calibrate.DstRead_OnValueUpdate += clicks => BeginInvoke(new Action(() => _nudCpr.Value = clicks));
            _calibrate.Reset();
            _cbCalibrate.Text = "Stop";
        }

        private void StopCalibrate()
        {
            // This also runs from FormClosed, so the calibration object is disposed even when the
            // dialog closes mid-calibration. The ?. covers the case where none is running.
            _calibrate?.Dispose();
            _calibrate = null;
            _cbCalibrate.Text = "Calibrate";
        }
    }
}
