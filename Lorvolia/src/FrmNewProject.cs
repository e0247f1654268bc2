/*
 * Dialog that asks for a new project name, lets the user pick a parent folder, and builds the
 * project folder there. The constructor loads the existing project list from DataManager before
 * anything is shown. Create stays disabled until the name box holds text, and the name box only
 * accepts letters, digits, whitespace and control keys. On Create, the code creates the folder,
 * copies the blank database template and any shared cover images into it, and registers the
 * project through DataManager. It then sets DialogResult to OK so the caller can read
 * StrProjectName and StrLocation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Pipes;
using static Lorvolia.Utils;

namespace Lorvolia
{
    public class FrmNewProject : System.Windows.Forms.Form
    {
        /// <summary>
        /// Filled by DataManager.GetProjectCount in the constructor.
        /// </summary>
        System.Collections.ArrayList _alProjects;
        private Button _cbCancel;
        private Button _cbCreate;
        private System.ComponentModel.IContainer components;
        private ErrorProvider _errorProvider1;
        private Label _label1;
        /// <summary>
        /// Readonly, so it is set only by its initializer and the constructor; GetSaveFolder reads
        /// it.
        /// </summary>
        private readonly string _sLocation = "";
        /// <summary>
        /// Holds the parent folder picked in the browser, not the project folder itself, which is
        /// this path plus the project name.
        /// </summary>
        public string StrLocation = "";
        public string StrProjectName = "";
        private Panel _panel1;
        private PictureBox _pictureBox1;
        private TextBox _tbProjectName;
        //-----------------------------------------------------------------------------
        public FrmNewProject(string sLocation)
        {
            this.InitializeComponent();
            this._alProjects = new System.Collections.ArrayList();

            try
            {
                // Passed by ref so DataManager can fill the list or replace it; if this throws,
                // construction fails and no dialog is returned.
                DataManager.GetProjectCount(ref this._alProjects);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            this._sLocation = sLocation;
        }
        //-----------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        //-----------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNewProject));

            this._panel1 = new System.Windows.Forms.Panel();
            this._tbProjectName = new System.Windows.Forms.TextBox();
            this._label1 = new System.Windows.Forms.Label();
            this._cbCancel = new System.Windows.Forms.Button();
            this._cbCreate = new System.Windows.Forms.Button();
            this._errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _panel1
            // 
            this._panel1.Controls.Add(this._tbProjectName);
            this._panel1.Controls.Add(this._label1);
            this._panel1.Location = new System.Drawing.Point(8, 8);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(432, 48);
            this._panel1.TabIndex = 0;
            // 
            // _tbProjectName
            // 
            this._tbProjectName.Location = new System.Drawing.Point(96, 8);
            this._tbProjectName.Name = "_tbProjectName";
            this._tbProjectName.Size = new System.Drawing.Size(272, 20);
            this._tbProjectName.TabIndex = 1;
            this._tbProjectName.TextChanged += new System.EventHandler(this.tbProjectName_TextChanged);
            this._tbProjectName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbProjectName_KeyPress);
            // 
            // _label1
            // 
            this._label1.Location = new System.Drawing.Point(16, 16);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(80, 23);
            this._label1.TabIndex = 0;
            this._label1.Text = "Project Name :";
            // 
            // _cbCancel
            // 
            this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCancel.Location = new System.Drawing.Point(352, 80);
            this._cbCancel.Name = "_cbCancel";
            this._cbCancel.Size = new System.Drawing.Size(75, 23);
            this._cbCancel.TabIndex = 1;
            this._cbCancel.Text = "Cancel";
            // 
            // _cbCreate
            // 
            this._cbCreate.Enabled = false;
            this._cbCreate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCreate.Location = new System.Drawing.Point(264, 80);
            this._cbCreate.Name = "_cbCreate";
            this._cbCreate.Size = new System.Drawing.Size(75, 23);
            this._cbCreate.TabIndex = 2;
            this._cbCreate.Text = "Create";
            this._cbCreate.Click += new System.EventHandler(this.cbCreate_Click);
            // 
            // _errorProvider1
            // 
            this._errorProvider1.ContainerControl = this;
            // 
            // _pictureBox1
            // 
            this._pictureBox1.Image = global::Lorvolia.Properties.Resources.lorvolia300;
            this._pictureBox1.Location = new System.Drawing.Point(8, 64);
            this._pictureBox1.Name = "_pictureBox1";
            this._pictureBox1.Size = new System.Drawing.Size(183, 50);
            this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pictureBox1.TabIndex = 7;
            this._pictureBox1.TabStop = false;
            // 
            // FrmNewProject
            // 
            this.AcceptButton = this._cbCreate;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cbCancel;
            this.ClientSize = new System.Drawing.Size(448, 116);
            this.Controls.Add(this._pictureBox1);
            this.Controls.Add(this._cbCreate);
            this.Controls.Add(this._cbCancel);
            this.Controls.Add(this._panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmNewProject";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Project";
            this.TopMost = true;
            this._panel1.ResumeLayout(false);
            this._panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        //-----------------------------------------------------------------------------
        private void tbProjectName_TextChanged(object sender, System.EventArgs e)
        {
            // Whitespace-only names still enable Create, because only an empty string is checked.
            if (this._tbProjectName.Text.Length == 0)
            {
                this._cbCreate.Enabled = false;
                return;
            }

            this._cbCreate.Enabled = true;
        }

        //-----------------------------------------------------------------------------
        private string GetSaveFolder()
        {
            string mainFldr = "";

            if (this._sLocation != null)
            {
                try
                {
                    // Cuts the path back to its parent folder, so "C:\Jobs\Bridge\project.sdf"
                    // gives "C:\Jobs\Bridge"; with no separator, LastIndexOf returns -1, Substring
                    // throws, and the catch falls back to an empty string.
                    mainFldr = this._sLocation.Substring(0, this._sLocation.LastIndexOf(Path.DirectorySeparatorChar));
                }
                catch
                {
                    mainFldr = "";
                }
            }
            else if (Properties.Settings.Default.lastSaveLocation != null &&
                 Properties.Settings.Default.lastSaveLocation != "none")
            {
                // Used only when no location was passed in; "none" is treated the same as no saved
                // location.
                mainFldr = Properties.Settings.Default.lastSaveLocation;
            }

            return mainFldr;
        }
        //-----------------------------------------------------------------------------
        private void cbCreate_Click(object sender, System.EventArgs e)
        {
            // Set the name property (will be used for the main project data file)
            this.StrProjectName = _tbProjectName.Text;

            FolderBrowserDialog folderBrowDia = new FolderBrowserDialog();
            folderBrowDia.RootFolder = Environment.SpecialFolder.Desktop;
            // Starts the browser at the last project save path, which is updated further down
            // after each successful create.
            folderBrowDia.SelectedPath = SaveLocation.SaveFolder("project");
            // Always empty, so every path below comes out as Location\Name, e.g. "D:\Work" and
            // "Bridge 1" give "D:\Work\Bridge 1".
            string newPrj = "";

            // If the browser is cancelled, nothing happens and the dialog stays open.
            if (FolderBrowserLauncher.ShowFolderBrowser(folderBrowDia, this) ==
                System.Windows.Forms.DialogResult.OK)
            {
                // Data from the folder browser is transfered to the panel locations
                // variables for access by the calling function
                StrLocation = folderBrowDia.SelectedPath;
                try
                {
                    // An existing project.sdf blocks creation; the dialog stays open so the user
                    // can change the name or folder.
                    if (File.Exists(string.Format("{0}\\{1}{2}\\project.sdf", StrLocation, StrProjectName, newPrj)))
                    {
                        MessageBox.Show("A Lorvolia project already exists in this folder!\nIf you wish to use the folder please delete the existing project from your file system first.");
                    }
                    else
                    {
                        if (Directory.Exists(string.Format("{0}\\{1}{2}", StrLocation, StrProjectName, newPrj)))
                        {
                            // Warn option cancel if project dir exists
                            if (MessageBox.Show(this, "If the projected is created at this location it will be placed in the following folder:\n\n" +
                                StrLocation + "\\" + StrProjectName + newPrj +
                                "\n\nThis is an existing folder on your file system, if lorvolia generates a project " +
                                "in this folder it may effect existing files.\nIf this is is your intended action " +
                                "click 'ok' to continue, else click 'cancel' and choose a new location or project " +
                                "name.", "Folder Exists!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                            {
                                // Returning here leaves the dialog open with no files changed.
                                return;
                            }
                        }

                        // Does nothing if the folder already exists, so confirmed reuse of a
                        // folder continues from here.
                        Directory.CreateDirectory(string.Format("{0}\\{1}{2}", StrLocation, StrProjectName, newPrj));
                        SaveLocation.UpdateSavePath("project", String.Format("{0}\\{1}{2}", StrLocation, StrProjectName, newPrj));
                        // Copies the template database from the application folder, overwriting
                        // any file of the same name.
                        File.Copy(string.Format("{0}\\blankProj.sdf", AppDomain.CurrentDomain.BaseDirectory),
                            string.Format("{0}\\{1}{2}\\project.sdf", StrLocation, StrProjectName, newPrj), true);

                        // Treat the backdrop image
                        string backSrcFldr = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");
                        // Both cover images come from the shared "Lorvolia 550" folder under
                        // CommonApplicationData; if either file is missing, its copy is skipped.
                        string backSrcPath = System.IO.Path.Combine(backSrcFldr, "coverbackimage.png");
                        string capSrcFldr = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");
                        string capSrcPath = System.IO.Path.Combine(capSrcFldr, "coverimage.png");

                        if (File.Exists(backSrcPath))
                        {
                            File.Copy(backSrcPath, string.Format("{0}\\{1}{2}\\coverbackimage.png", StrLocation, StrProjectName, newPrj), true);
                        }

                        if (File.Exists(capSrcPath))
                        {
                            File.Copy(capSrcPath, string.Format("{0}\\{1}{2}\\coverimage.png", StrLocation, StrProjectName, newPrj), true);
                        }

                        ProjectDetails newDetails = default(ProjectDetails);
                        // Stores the full project folder, unlike the form's StrLocation, which
                        // keeps only the parent.
                        newDetails.StrLocation = string.Format("{0}\\{1}{2}", StrLocation, StrProjectName, newPrj);
                        newDetails.StrName = StrProjectName;

                        if (!DataManager.SetProjectDate(newDetails))
                        {
                            // A false result becomes an exception so the catch below reports it
                            // and cancels the dialog.
                            throw new Exception("Could not write to new database.");
                        }

                        // Copy the inspection data to the new project
                        DataManager.MergeObservationsWithProject(newDetails);

                        // Setting DialogResult ends a modal ShowDialog; the caller then reads the
                        // public name and location fields.
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        this.Hide();
                    }
                }
                catch (Exception ex)
                {
                    // Any folder or files already created before the failure are left on disk.
                    MessageBox.Show("Project Creation failed generating the following error : \n" + ex.Message);
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.Hide();
                }
            }
        }
        //-----------------------------------------------------------------------------
        private void tbProjectName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Any key that is not a letter, digit, whitespace or control key (such as Backspace)
            // is marked handled, so it never reaches the text box.
            if (!(char.IsLetterOrDigit(e.KeyChar) || char.IsControl(e.KeyChar) || char.IsWhiteSpace(e.KeyChar)))
            {
                e.Handled = true;
            }
        }
    }
}
