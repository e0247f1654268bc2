/*
 * Shows a project's database size and backup state in a dialog, and runs image compression on a
 * BackgroundWorker. The constructor builds the controls and then fills both labels. The compress
 * button disables the other buttons and starts the worker, whose DoWork passes the project and the
 * worker to DataManager.CompressProjectObsImages. Progress messages are appended to the results
 * box, and on completion compression is re-enabled and both labels are refreshed. Restore copies
 * project.back over project.sdf in the project folder, remove deletes project.back, and both are
 * enabled only while that backup file exists.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.ComponentModel;
using static Lorvolia.Utils;

namespace Lorvolia
{
    public class FrmCompressProject : Form
    {
        /// <summary>
        /// Supplies the folder (StrLocation) that holds project.sdf and project.back, and the name
        /// shown; every handler builds its paths from it.
        /// </summary>
        private ProjectDetails project;
        private Label lblProjectInfo;
        private Label lblBackupInfo;
        private Button btnCompress;
        private Button btnRestoreBackup;
        private Button btnRemoveBackup;
        private TextBox txtResults;
        private ProgressBar progressBar;
        /// <summary>
        /// Created and wired in InitializeComponent with progress reporting on; only one run can be
        /// active at a time.
        /// </summary>
        private BackgroundWorker worker;
        private IContainer components;

        public FrmCompressProject(ProjectDetails project)
        {
            this.project = project;
            // Must run before the two Update calls, because they write into labels and buttons
            // created here.
            InitializeComponent();
            UpdateProjectInfo();
            UpdateBackupInfo();
        }

        private void UpdateProjectInfo()
        {
            // FileInfo.Length throws if project.sdf is missing, and the constructor calls this, so
            // the dialog then fails to open.
            long databaseSizeBytes = new FileInfo(Path.Combine(project.StrLocation, "project.sdf")).Length;
            // Equals 4000 MB in the 1048576-byte units used for the size shown, so a
            // 1048576000-byte database shows 1000.00 MB and 25.00%.
            decimal maxSizeBytes = 4194304000m;
            // Decimal division keeps the fraction, so sizes well below the maximum still show a
            // non-zero percentage.
            decimal percentOfMax = ((decimal)databaseSizeBytes / maxSizeBytes) * 100;

            lblProjectInfo.Text = $"Project: {project.StrName}\n" +
                                  $"Database Size: {databaseSizeBytes / 1048576.0:F2} MB\n" +
                                  $"Percent of Max Size: {percentOfMax:F2}%\n\n" +
                                  "Note: Compressing images may reduce image quality, especially if run multiple times.";
        }

        private void UpdateBackupInfo()
        {
            string backupPath = Path.Combine(project.StrLocation, "project.back");
            // Only the presence of project.back decides the state, not its size or content.
            if (File.Exists(backupPath))
            {
                FileInfo backupInfo = new FileInfo(backupPath);
                lblBackupInfo.Text = $"Backup exists (Created: {backupInfo.CreationTime})";
                // Both backup buttons follow the file's presence, which is how they are enabled
                // again after compression finishes.
                btnRestoreBackup.Enabled = true;
                btnRemoveBackup.Enabled = true;
            }
            else
            {
                lblBackupInfo.Text = "No backup exists. A backup will be created before compression.";
                btnRestoreBackup.Enabled = false;
                btnRemoveBackup.Enabled = false;
            }
        }

        private void BtnCompress_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to compress the project images? This process cannot be undone.",
                                "Confirm Compression", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The button stays disabled until the worker completes, because RunWorkerAsync
                // throws if the worker is already busy.
                btnCompress.Enabled = false;
                // Restore and remove are also disabled, so the database and backup are not changed
                // while compression runs.
                btnRestoreBackup.Enabled = false;
                btnRemoveBackup.Enabled = false;
                progressBar.Value = 0;
                txtResults.Clear();
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it touches no controls and hands its text back through
        /// e.Result.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            StringBuilder results = new StringBuilder();
            // Gets the worker so it can report progress, which is raised back on the thread that
            // created the worker.
            DataManager.CompressProjectObsImages(project, ref results, worker);
            e.Result = results.ToString();
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A UserState that is not a string becomes null here, so only a line break is
            // appended.
            txtResults.AppendText((e.UserState as string) + Environment.NewLine);
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Result is read only in the else branch, because reading e.Result when DoWork threw
            // rethrows the error.
            if (e.Error != null)
            {
                MessageBox.Show($"An error occurred: {e.Error.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                string result = e.Result as string;
                // Skips text already shown in the box; an empty result is always contained, so
                // nothing is appended for it.
                if (!txtResults.Text.Contains(result))
                {
                    txtResults.AppendText(result);
                }
                MessageBox.Show("Compression complete. Please review the results.", "Compression Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Restore and remove are not re-enabled here; UpdateBackupInfo below sets them from
            // whether the backup file now exists.
            btnCompress.Enabled = true;
            // Size and backup presence may have changed, so both labels are refreshed.
            UpdateProjectInfo();
            UpdateBackupInfo();
        }

        private void BtnRestoreBackup_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to restore the backup? This will overwrite the current project database.",
                                "Confirm Restore", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string projectDbPath = Path.Combine(project.StrLocation, "project.sdf");
                string backupDbPath = Path.Combine(project.StrLocation, "project.back");
                // Overwrites the database but keeps the backup, so the backup info stays as it
                // was.
                File.Copy(backupDbPath, projectDbPath, true);
                MessageBox.Show("Backup restored successfully.", "Restore Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Refreshes the size label, since the database now has the backup's size.
                UpdateProjectInfo();
            }
        }

        private void BtnRemoveBackup_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to remove the backup?", "Confirm Removal", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Deleting a file that is already gone does not throw.
                File.Delete(Path.Combine(project.StrLocation, "project.back"));
                MessageBox.Show("Backup removed successfully.", "Removal Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // With the file gone, this shows the no-backup text and disables restore and
                // remove again.
                UpdateBackupInfo();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls at fixed positions from top to bottom: info label, backup label,
        /// the row of three buttons, progress bar, then the read-only results box. It also turns on
        /// progress reporting, which ReportProgress needs to avoid throwing, and attaches each
        /// worker and button handler exactly once.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "Compress Project Images";
            this.Size = new System.Drawing.Size(600, 500);
            this.StartPosition = FormStartPosition.CenterParent;

            lblProjectInfo = new Label
            {
                Location = new System.Drawing.Point(10, 10),
                Size = new System.Drawing.Size(580, 80),
                AutoSize = false
            };

            lblBackupInfo = new Label
            {
                Location = new System.Drawing.Point(10, 100),
                Size = new System.Drawing.Size(580, 20),
                AutoSize = false
            };

            btnCompress = new Button
            {
                Text = "Compress Images",
                Location = new System.Drawing.Point(10, 130),
                Size = new System.Drawing.Size(120, 30)
            };

            btnRestoreBackup = new Button
            {
                Text = "Restore Backup",
                Location = new System.Drawing.Point(140, 130),
                Size = new System.Drawing.Size(120, 30)
            };

            btnRemoveBackup = new Button
            {
                Text = "Remove Backup",
                Location = new System.Drawing.Point(270, 130),
                Size = new System.Drawing.Size(120, 30)
            };

            progressBar = new ProgressBar
            {
                Location = new System.Drawing.Point(10, 170),
                Size = new System.Drawing.Size(580, 20)
            };

            txtResults = new TextBox
            {
                Location = new System.Drawing.Point(10, 200),
                Size = new System.Drawing.Size(580, 250),
                Multiline = true,
                ScrollBars = ScrollBars.Vertical,
                ReadOnly = true
            };

            this.Controls.AddRange(new Control[] {
                lblProjectInfo, lblBackupInfo, btnCompress, btnRestoreBackup,
                btnRemoveBackup, progressBar, txtResults
            });

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += Worker_DoWork;
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

            btnCompress.Click += BtnCompress_Click;
            btnRestoreBackup.Click += BtnRestoreBackup_Click;
            btnRemoveBackup.Click += BtnRemoveBackup_Click;
        }
    }
}
