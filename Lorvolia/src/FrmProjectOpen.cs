/*
 * Implements a project-management dialog that lists the projects DataManager knows about, marks
 * each one Healthy or Error by whether its folder holds project.sdf, and lets the user open,
 * create, manage, delete, unload, load, import, move or relocate them. Selecting a row sets Prj,
 * and every action handler then works on that project. The caller gets the outcome through the
 * public fields Prj, BNewProject and BRefreshRefs once Open or New sets DialogResult to OK. Most
 * handlers that change the project list reload it from DataManager, reverse it and rebuild the
 * ListView, then reselect Prj by name. Import copies files on an ImportWorker thread while the UI
 * thread polls the worker's flags and pumps messages.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using static Lorvolia.Utils;

namespace Lorvolia
{
    public class FrmProjectOpen : Form
    {
        /// <summary>
        /// Holds ProjectDetails entries filled by DataManager.GetProjectCount through a ref
        /// argument, and is reversed before display. Selection handling searches it by name to set
        /// Prj.
        /// </summary>
        private ArrayList _alProjects = new ArrayList();
        /// <summary>
        /// Set only by the New button, so the caller can tell New apart from Open, since both
        /// return DialogResult OK.
        /// </summary>
        public bool BNewProject;
        /// <summary>
        /// Set to true whenever this dialog has changed or reloaded the stored project list: after
        /// a fallback relocation on load, an import, a move, a find, a load or an unload.
        /// </summary>
        public bool BRefreshRefs;
        private Button _butBrowse;
        private Button _butLoad;
        private Button _butMove;
        private Button _butUnload;
        private Button _cbCancel;
        private Button _cbDelete;
        private Button _cbImport;
        private Button _cbManage;
        private Button _cbNew;
        private Button _cbOpen;
        private ColumnHeader _columnHeader1;
        private ColumnHeader _columnHeader2;
        private System.ComponentModel.IContainer components;
        private ListView _lvProjects;
        private Panel _panel1;
        private PictureBox _pictureBox1;
        /// <summary>
        /// The project the handlers act on. It is set on row selection and rewritten by import,
        /// move, find and load before the list is rebuilt.
        /// </summary>
        public ProjectDetails Prj;
        /// <summary>
        /// The project currently open in the application. It is compared by name so that Delete,
        /// Move and Unload can refuse to act on it.
        /// </summary>
        private readonly ProjectDetails _prjActive;
        private ToolTip _toolTip1;

        public FrmProjectOpen(ProjectDetails prjActive)
        {
            InitializeComponent();
            _prjActive = prjActive;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(
            bool disposing
        )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Open is the AcceptButton, so Enter triggers cbOpen_Click, and Cancel carries
        /// DialogResult.Cancel. Manage, New, Delete, Open and Find start disabled until the load
        /// and selection handlers enable them. Equal minimum and maximum sizes fix the window at
        /// 400x350.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            
            var resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(FrmProjectOpen));
            
            _cbImport = new Button();
            _lvProjects = new ListView();
            _columnHeader1 = new ColumnHeader();
            _columnHeader2 = new ColumnHeader();
            _panel1 = new Panel();
            _butLoad = new Button();
            _butUnload = new Button();
            _butBrowse = new Button();
            _butMove = new Button();
            _cbManage = new Button();
            _cbNew = new Button();
            _cbDelete = new Button();
            _cbOpen = new Button();
            _cbCancel = new Button();
            _pictureBox1 = new PictureBox();
            _toolTip1 = new ToolTip(components);
            
            _panel1.SuspendLayout();
            (( System.ComponentModel.ISupportInitialize)(_pictureBox1)).BeginInit();
            
            SuspendLayout();
            
            // cbImport
            _cbImport.FlatStyle = FlatStyle.System;
            _cbImport.Location = new Point(2, 216);
            _cbImport.Name = "_cbImport";
            _cbImport.Size = new Size(75, 23);
            _cbImport.TabIndex = 1;
            _cbImport.Text = "&Import";
            _toolTip1.SetToolTip(_cbImport, "Import a copy of a project into Lorvolia");
            _cbImport.Click += new EventHandler(cbImport_Click);
            
            // lvProjects
            _lvProjects.Columns.AddRange(new[] { _columnHeader1, 
                                                 _columnHeader2 });
            
            _lvProjects.FullRowSelect = true;
            _lvProjects.GridLines = true;
            _lvProjects.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            _lvProjects.HideSelection = false;
            _lvProjects.Location = new Point(8, 8);
            _lvProjects.MultiSelect = false;
            _lvProjects.Name = "_lvProjects";
            _lvProjects.Size = new Size(360, 174);
            _lvProjects.TabIndex = 0;
            _lvProjects.UseCompatibleStateImageBehavior = false;
            _lvProjects.View = View.Details;
            _lvProjects.SelectedIndexChanged +=
                new EventHandler(lvProjects_SelectedIndexChanged);
            _lvProjects.DoubleClick += new EventHandler(lvProjects_DoubleClick);
            
            // ColumnHeader1
            _columnHeader1.Text = "Project";
            _columnHeader1.Width = 214;
            
            // ColumnHeader2
            _columnHeader2.Text = "Status";
            _columnHeader2.Width = 61;
            
            // panel1
            _panel1.BorderStyle = BorderStyle.Fixed3D;
            _panel1.Controls.Add(_butLoad);
            _panel1.Controls.Add(_butUnload);
            _panel1.Controls.Add(_butBrowse);
            _panel1.Controls.Add(_butMove);
            _panel1.Controls.Add(_cbManage);
            _panel1.Controls.Add(_cbNew);
            _panel1.Controls.Add(_cbDelete);
            _panel1.Controls.Add(_cbImport);
            _panel1.Controls.Add(_lvProjects);
            _panel1.Location = new Point(8, 8);
            _panel1.Name = "_panel1";
            _panel1.Size = new Size(379, 249);
            _panel1.TabIndex = 0;
            
            // _butLoad
            _butLoad.FlatStyle = FlatStyle.System;
            _butLoad.Location = new Point(78, 216);
            _butLoad.Name = "_butLoad";
            _butLoad.Size = new Size(75, 23);
            _butLoad.TabIndex = 2;
            _butLoad.Text = "&Load";
            _toolTip1.SetToolTip(_butLoad, "Load a project from its current disk location (no copy)");
            _butLoad.Click += new EventHandler(butLoad_Click);
            
            // _butUnload
            _butUnload.Location = new Point(205, 188);
            _butUnload.Name = "_butUnload";
            _butUnload.Size = new Size(54, 20);
            _butUnload.TabIndex = 6;
            _butUnload.Text = "Unload";
            _toolTip1.SetToolTip(_butUnload, "Remove the project from Lorvolia");
            _butUnload.UseVisualStyleBackColor = true;
            _butUnload.Click += new EventHandler(butUnload_Click);
            
            // _butBrowse
            _butBrowse.Enabled = false;
            _butBrowse.Location = new Point(315, 188);
            _butBrowse.Name = "_butBrowse";
            _butBrowse.Size = new Size(54, 20);
            _butBrowse.TabIndex = 8;
            _butBrowse.Text = "Find";
            _toolTip1.SetToolTip(_butBrowse, "Search for a missing project");
            _butBrowse.UseVisualStyleBackColor = true;
            _butBrowse.Click += new EventHandler(butFix_Click);
            
            // _butMove
            _butMove.Location = new Point(260, 188);
            _butMove.Name = "_butMove";
            _butMove.Size = new Size(54, 20);
            _butMove.TabIndex = 7;
            _butMove.Text = "Move";
            _toolTip1.SetToolTip(_butMove, "Move the project to a new disk location");
            _butMove.UseVisualStyleBackColor = true;
            _butMove.Click += new EventHandler(butMove_Click);
            
            // cbManage
            _cbManage.Enabled = false;
            _cbManage.FlatStyle = FlatStyle.System;
            _cbManage.Location = new Point(93, 188);
            _cbManage.Name = "_cbManage";
            _cbManage.Size = new Size(54, 20);
            _cbManage.TabIndex = 4;
            _cbManage.Text = "&Manage";
            _toolTip1.SetToolTip(_cbManage, "Manage settings for the selected project");
            _cbManage.Click += new EventHandler(cbManage_Click);
            
            // cbNew
            _cbNew.Enabled = false;
            _cbNew.FlatStyle = FlatStyle.System;
            _cbNew.Location = new Point(153, 216);
            _cbNew.Name = "_cbNew";
            _cbNew.Size = new Size(75, 23);
            _cbNew.TabIndex = 3;
            _cbNew.Text = "&New";
            _cbNew.Click += new EventHandler(cbNew_Click);
            
            // cbDelete
            _cbDelete.Enabled = false;
            _cbDelete.FlatStyle = FlatStyle.System;
            _cbDelete.Location = new Point(149, 188);
            _cbDelete.Name = "_cbDelete";
            _cbDelete.Size = new Size(54, 20);
            _cbDelete.TabIndex = 5;
            _cbDelete.Text = "&Delete";
            _toolTip1.SetToolTip(_cbDelete,
                                "Delete the selected project from Lorvolia and from disk");
            _cbDelete.Click += new EventHandler(cbDelete_Click);
            
            // cbOpen
            _cbOpen.Enabled = false;
            _cbOpen.FlatStyle = FlatStyle.System;
            _cbOpen.Location = new Point(222, 263);
            _cbOpen.Name = "_cbOpen";
            _cbOpen.Size = new Size(75, 23);
            _cbOpen.TabIndex = 2;
            _cbOpen.Text = "&Open";
            _cbOpen.Click += new EventHandler(cbOpen_Click);
            
            // cbCancel
            _cbCancel.DialogResult = DialogResult.Cancel;
            _cbCancel.FlatStyle = FlatStyle.System;
            _cbCancel.Location = new Point(303, 263);
            _cbCancel.Name = "_cbCancel";
            _cbCancel.Size = new Size(75, 23);
            _cbCancel.TabIndex = 1;
            _cbCancel.Text = "&Cancel";
            
            // pictureBox1
            
            _pictureBox1.Image = Properties.Resources.lorvolia300;
            _pictureBox1.Location = new Point(8, 259);
            _pictureBox1.Name = "_pictureBox1";
            _pictureBox1.Size = new Size(182, 50);
            _pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            _pictureBox1.TabIndex = 10;
            _pictureBox1.TabStop = false;
            
            // FrmProjectOpen
            AcceptButton = _cbOpen;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = _cbCancel;
            ClientSize = new Size(380, 307);
            Controls.Add(_pictureBox1);
            Controls.Add(_cbCancel);
            Controls.Add(_cbOpen);
            Controls.Add(_panel1);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MaximumSize = new Size(400, 350);
            MinimumSize = new Size(400, 350);
            
            Name = "FrmProjectOpen";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Projects Management";
            Load += new EventHandler(frmProjectOpen_Load);
            _panel1.ResumeLayout(false);
            (( System.ComponentModel.ISupportInitialize)(_pictureBox1)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Fills the list the first time the form is shown. A project with an empty location gets a
        /// second chance under a fallback root before it is shown as Error.
        /// </summary>
        private void frmProjectOpen_Load(
            object sender,
            EventArgs e
        )
        {
            _cbNew.Enabled = true;
           
            // Fallback root for projects saved without a location. For example, a project "Survey"
            // with an empty location is looked for at <CommonApplicationData>\Lorvolia 550\Survey.
            var strAppFolder =
                Path.Combine(
                             Environment.GetFolderPath(Environment.SpecialFolder
                                                                  .CommonApplicationData),
                             "Lorvolia 550");
            
            // GetProjectCount fills _alProjects and returns the count. Reversing the list shows
            // the entries in the opposite order to how DataManager returns them, and the other
            // rebuilds do the same.
            if (DataManager.GetProjectCount(ref _alProjects) > 0)
            {
                _alProjects.Reverse();
                
                foreach (ProjectDetails tempLoopVarPrj in _alProjects)
                {
                    var prjPDetails = tempLoopVarPrj;
                    var lviProject = new ListViewItem(prjPDetails.StrName);
                    
                    // Healthy requires both the folder and its project.sdf to exist, as checked by
                    // ProjectExists.
                    if (ProjectExists(prjPDetails.StrLocation))
                    {
                        lviProject.SubItems.Add("Healthy");
                        lviProject.SubItems[0].ForeColor = Color.Blue;
                    }
                    else if (prjPDetails.StrLocation == "")
                    {
                        // Reached only when no location is stored. The candidate path is built
                        // from the fallback root plus the project name, as in the Survey example
                        // above.
                        ProjectDetails prjTemp;
                        prjTemp = default(ProjectDetails);
                        prjTemp.StrName = prjPDetails.StrName;
                        prjTemp.StrLocation = Path.Combine(strAppFolder, prjPDetails.StrName);
                        
                        if (ProjectExists(prjTemp.StrLocation))
                        {
                            // Records the found fallback folder as the project's location and
                            // flags a refresh. UpdateProjects at the end of this method then
                            // clears this partial list and rebuilds it with the stored locations.
                            DataManager.MoveProject(prjTemp);
                            BRefreshRefs = true;
                        }
                        else
                        {
                            lviProject.SubItems.Add("Error");
                            lviProject.SubItems[0].ForeColor = Color.Red;
                        }
                    }
                    else
                    {
                        lviProject.SubItems.Add("Error");
                        lviProject.SubItems[0].ForeColor = Color.Red;
                    }

                    _lvProjects.Items.Add(lviProject);
                }
            }
            else
            {
                // With no projects, every button that needs a selection stays off. New was already
                // enabled above.
                _cbOpen.Enabled = false;
                _cbDelete.Enabled = false;
                _cbManage.Enabled = false;
            }

            // The row-level buttons stay off until SelectedIndexChanged sees a selection.
            _butBrowse.Enabled = false;
            _butMove.Enabled = false;
            _butUnload.Enabled = false;
            
            if (BRefreshRefs)
            {
                // Runs only when a fallback relocation happened, so relocated projects are shown
                // again with their new status.
                UpdateProjects();
            }
        }

        /// <summary>
        /// Returns true only when the folder exists and contains project.sdf. For example,
        /// C:\P\Survey without project.sdf gives false, and an empty path gives false because
        /// Directory.Exists returns false for it.
        /// </summary>
        private bool ProjectExists(
            string strFolderPath
        )
        {
            var blnExists = Directory.Exists(strFolderPath);
            
            if (blnExists)
            {
                blnExists = File.Exists(strFolderPath + "\\project.sdf");
            }

            return blnExists;
        }

        /// <summary>
        /// Also fires when the selection is cleared, with SelectedItems empty, so both branches are
        /// needed.
        /// </summary>
        private void lvProjects_SelectedIndexChanged(
            object sender,
            EventArgs e
        )
        {
            if ((_lvProjects.Items.Count > 0) && (_lvProjects.SelectedItems.Count > 0))
            {
                var lviProject = _lvProjects.SelectedItems[0];
                // An Error row allows only Find among the row buttons. A Healthy row allows Open,
                // Manage, Move and Unload instead.
                if (lviProject.SubItems[1].Text == "Error")
                {
                    _cbOpen.Enabled = false;
                    _cbManage.Enabled = false;
                    _butBrowse.Enabled = true;
                    _butMove.Enabled = false;
                    _butUnload.Enabled = false;
                }
                else
                {
                    _cbOpen.Enabled = true;
                    _cbManage.Enabled = true;
                    _butMove.Enabled = true;
                    _butBrowse.Enabled = false;
                    _butUnload.Enabled = true;
                }

                // Delete is blocked only for the active project, matched by display name. Rows
                // with either status can otherwise be deleted.
                if (lviProject.Text == _prjActive.StrName)
                {
                    _cbDelete.Enabled = false;
                }
                else
                {
                    _cbDelete.Enabled = true;
                }
                
                // Prj becomes the first stored entry whose name equals the row text. If nothing
                // matches, Prj keeps its previous value.
                foreach (ProjectDetails tempLoopVarPrj in _alProjects)
                {
                    var prjPDetails = tempLoopVarPrj;
                    if (lviProject.Text == prjPDetails.StrName)
                    {
                        Prj = prjPDetails;
                        return;
                    }
                }
            }
            else
            {
                // When the selection is cleared only the three small row buttons are turned off.
                // Open, Manage and Delete keep their last state.
                _butBrowse.Enabled = false;
                _butMove.Enabled = false;
                _butUnload.Enabled = false;
            }
        }
        
        /// <summary>
        /// Import runs in three steps: the user picks a project.sdf, FrmNewProject supplies the new
        /// name and location, and then every file in the chosen file's folder is copied to
        /// Location\Name on a worker thread.
        /// </summary>
        private void cbImport_Click(
            object sender,
            EventArgs e
        )
        {
            var fdlgDataImport = new OpenFileDialog
                                 {
                                     Title = "Select Project Database (project.sdf)",
                                     InitialDirectory = "",
                                     Filter =
                                         "LorvoLia Project Database' (project.sdf)|project.sdf;",
                                     RestoreDirectory = true
                                 };
            
            try
            {
                if (fdlgDataImport.ShowDialog() == DialogResult.OK)
                {
                    // The new-project dialog is seeded with the location of the currently selected
                    // project.
                    var frmNewProj = new FrmNewProject(Prj.StrLocation);
                    frmNewProj.ShowDialog(this);
                    if (frmNewProj.DialogResult == DialogResult.OK)
                    {
                        // Prj is left untouched until the copy has succeeded. Only after that is
                        // it replaced by prjImport.
                        var prjImport = Prj;
                        prjImport.StrName = frmNewProj.StrProjectName;
                        prjImport.StrLocation = frmNewProj.StrLocation;

                        // Disabling the form stops other buttons from starting work while DoEvents
                        // below keeps processing messages.
                        Enabled = false;
                        
                        var frmBusy =
                            new FrmBusy("Importing Project",
                                        "You can copy a project by importing it.  Exporting can be "
                                        + "done using the file system, simply copy the projects "
                                        + "folder and all of its contents to your backup media.",
                                        false, true);
                        
                        frmBusy.Show();
                        Application.DoEvents();
                        var worker = new ImportWorker(prjImport, fdlgDataImport.FileName);   // Pass a string, or any objects you want to share with the child thread
                        worker.SAction = "Importing Project";
                        
                        var worker_thread = new Thread(worker.Work);    //create your thread and let it know what "work" to call
                        worker_thread.Start();

                        // Polls every 100 ms and shows the worker's current SAction in the busy
                        // form. The loop ends only when BComplete becomes true, which Work sets on
                        // both success and failure.
                        while (!worker.BComplete)
                        {
                            frmBusy.TaskDescription = worker.SAction;
                            Application.DoEvents();
                            Thread.Sleep(100);  // Let the thread have some go.
                        }
                        
                        Enabled = true;
                        frmBusy.Close();
                        fdlgDataImport.Dispose();
                        
                        // Turns a worker failure into an exception, so the catch below reports it
                        // through the same message box.
                        if (!worker.BSuccess)
                        {
                            throw new Exception(worker.SError);
                        }
                        // Prj is set before the rebuild so the imported project's row is
                        // reselected by name.
                        Prj = prjImport;

                        BRefreshRefs = true;
                        _lvProjects.Items.Clear();
                        
                        if (DataManager.GetProjectCount(ref _alProjects) > 0)
                        {
                            _alProjects.Reverse();
                            
                            foreach (ProjectDetails tempLoopVarPrj in _alProjects)
                            {
                                var prjPDetails = tempLoopVarPrj;
                                var lviProject = new ListViewItem(prjPDetails.StrName);
                                
                                if (ProjectExists(prjPDetails.StrLocation))
                                {
                                    lviProject.SubItems.Add("Healthy");
                                    lviProject.SubItems[0].ForeColor = Color.Blue;
                                }
                                else
                                {
                                    lviProject.SubItems.Add("Error");
                                    lviProject.SubItems[0].ForeColor = Color.Red;
                                }

                                if (prjPDetails.StrName == Prj.StrName)
                                {
                                    // Selecting the row raises SelectedIndexChanged, which sets
                                    // Prj and enables Manage when the row is Healthy.
                                    lviProject.Selected = true;
                                }

                                _lvProjects.Items.Add(lviProject);
                            }
                            // PerformClick raises Click only when the button is enabled and
                            // visible, so the manager opens only for a Healthy imported row.
                            _cbManage.PerformClick();
                        }
                        else
                        {
                            _cbOpen.Enabled = false;
                            _cbDelete.Enabled = false;
                            _cbManage.Enabled = false;
                        }
                    }
                }
            }
            catch ( Exception ex)
            {
                // Catches failures from the dialogs, the worker and the reload alike.
                MessageBox.Show("The import failed with the following error : " +ex.Message);
            }
        }

        /// <summary>
        /// Deletion asks first, with No as the default button. It then removes the project from
        /// DataManager, clears the project's observation references, deletes its folder and finally
        /// updates the list.
        /// </summary>
        private void cbDelete_Click(
            object sender,
            EventArgs e
        )
        {
            if (MessageBox.Show("Do you wish to delete the project : " + Prj.StrName,
                                "Confirm Delete", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Nothing else happens unless KillProject reports success.
                if (DataManager.KillProject(Prj))
                {
                    var objDataSet = new DataSet();
                    try
                    {
                        // Each row of the project's Observations table has its Code passed to
                        // UpdateObservationRef with false. A failure on a single row is ignored,
                        // while a failure to read the data produces one warning.
                        DataManager.GetProjectData(ref objDataSet, Prj);
                        
                        foreach (DataRow objDataRow in objDataSet.Tables["Observations"].Rows)
                        {
                            try
                            {
                                DataManager.UpdateObservationRef(objDataRow["Code"].ToString(),
                                                                 false);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch ( Exception ex)
                    {
                        MessageBox.Show("Not all references deleted succesfully : " + ex.Message);
                    }

                    try
                    {
                        // The folder is deleted recursively, and any error is ignored so the list
                        // still gets updated.
                        Directory.Delete(Prj.StrLocation, true);
                    }
                    catch
                    {
                    }

                    // ArrayList.Remove deletes the first element that is equal to Prj, and does
                    // nothing if none is.
                    _alProjects.Remove(Prj);
                    
                    // The row is found by project name. If no row matches, the list is left as it
                    // is.
                    ListViewItem lviProject = null;
                    foreach (ListViewItem tempLoopVarLviProject in _lvProjects.Items)
                    {
                        var lviProjectET = tempLoopVarLviProject;
                        if (Prj.StrName == lviProjectET.Text)
                        {
                            lviProject = lviProjectET;
                            break;
                        }
                    }
                    
                    if (lviProject != null)
                    {
                        _lvProjects.Items.Remove(lviProject);
                    }

                    if (_lvProjects.Items.Count < 1)
                    {
                        _cbManage.Enabled = false;
                        _cbOpen.Enabled = false;
                        _cbDelete.Enabled = false;
                    }
                    else
                    {
                        // Selecting the last remaining row raises SelectedIndexChanged, which
                        // moves Prj and the button states to that project.
                        _lvProjects.Items[_lvProjects.Items.Count - 1].Selected = true;
                    }
                }
                else
                {
                    MessageBox.Show("The project was not removed.");
                }
            }
        }

        private void cbNew_Click(
            object sender,
            EventArgs e
        )
        {
            // Setting DialogResult ends a modal ShowDialog. BNewProject tells the caller that New,
            // not Open, was chosen.
            DialogResult = DialogResult.OK;
            BNewProject = true;
            Hide();
        }

        private void cbOpen_Click(
            object sender,
            EventArgs e
        )
        {
            // Returns OK with Prj holding the selected project.
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void cbManage_Click(
            object sender,
            EventArgs e
        )
        {
            // Prj is passed by ref, so the manager can replace the selected project's details.
            var frmProjMgt = new FrmProjectManager(ref Prj, false, null, null);
            frmProjMgt.ShowDialog(this);
        }

        private void lvProjects_DoubleClick(
            object sender,
            EventArgs e
        )
        {
            // Open is enabled only for a Healthy row, so double-clicking an Error row does
            // nothing, because PerformClick skips disabled buttons.
            _cbOpen.PerformClick();
        }

        private void butMove_Click(
            object sender,
            EventArgs e
        )
        {
            // A null active name means no project is open, and in that case any project may be
            // moved.
            if ((_prjActive.StrName != null) && (_prjActive.StrName == Prj.StrName))
            {
                MessageBox.Show(
                                "I cannot move the active project.  Please close the project "
                                + "first!");
                return;
            }

            var fbdProject = new FolderBrowserDialog();
            fbdProject.ShowNewFolderButton = true;
            if (fbdProject.ShowDialog() == DialogResult.OK)
            {
                var strLoc = fbdProject.SelectedPath;
                // blnExists is cleared when the chosen folder equals the stored location of any
                // listed project, and the move is then refused.
                var blnExists = true;
                
                foreach (ProjectDetails tempLoopVarPrjRef in _alProjects)
                {
                    var prjRef = tempLoopVarPrjRef;
                    if (strLoc == prjRef.StrLocation)
                    {
                        blnExists = false;
                        break;
                    }
                }

                if (!blnExists)
                {
                    MessageBox.Show(
                                    "It was not possible to move the project to the suggested "
                                    + "location as it is the location of an existing project.");
                    return;
                }

                try
                {
                    // The project always goes into a subfolder named after it. For example,
                    // choosing D:\Work for Survey targets D:\Work\Survey, and the warning appears
                    // if that folder already exists.
                    if (Directory.Exists(strLoc + "\\" + Prj.StrName))
                    {
                        if (MessageBox.Show(this,
                                            "If the project is moved to this location it will "
                                            + "be placed in the following folder:\n\n" + strLoc
                                            + "\\" + Prj.StrName
                                            + "\n\nThis is an existing folder on your file "
                                            + "system, if lorvolia generates a project in this "
                                            + "folder it may effect existing files.\nIf this "
                                            + "is is your intended action click 'ok' to "
                                            + "continue, else click 'cancel' and choose a new "
                                            + "location.",
                                            "Folder Exists!", MessageBoxButtons.OKCancel,
                                            MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    // The order matters: first the files are moved, then Prj gets its new path,
                    // then DataManager stores it, and finally the list is rebuilt from the stored
                    // data.
                    MoveDirectory(Prj.StrLocation,
                                  strLoc + Path.DirectorySeparatorChar + Prj.StrName, true);
                    Prj.StrLocation = strLoc + Path.DirectorySeparatorChar + Prj.StrName;
                    DataManager.MoveProject(Prj);
                    UpdateProjects();
                }
                catch ( Exception ex)
                {
                    MessageBox.Show("Project move failed generating the following error : \n"
                                    + ex.Message);
                    // If anything in the move fails, the dialog closes as Cancel after the
                    // message.
                    DialogResult = DialogResult.Cancel;
                    Hide();
                }
            }
        }

        /// <summary>
        /// Does nothing when the source folder is missing. Within one drive root it renames the
        /// folder. Across roots it copies the tree and then deletes the source if bDelSource is
        /// true. For example, C:\A to C:\B shares the root C:\ and is renamed, while C:\A to D:\B
        /// is copied.
        /// </summary>
        public void MoveDirectory(
            string strSourceDir,
            string strDestDir,
            bool bDelSource
        )
        {
            if (Directory.Exists(strSourceDir))
            {
                if (Directory.GetDirectoryRoot(strSourceDir) == Directory.GetDirectoryRoot(
                    strDestDir))
                {
                    Directory.Move(strSourceDir, strDestDir); //Fast track single volume
                }
                else
                {
                    try
                    {
                        CopyDirectory(new DirectoryInfo(strSourceDir),
                                      new DirectoryInfo(strDestDir));
                        if (bDelSource)
                        {
                            Directory.Delete(strSourceDir, true);
                        }
                    }
                    catch ( Exception ex)
                    {
                        // Any copy or delete failure is passed on to the caller, butMove_Click,
                        // which reports it.
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Recursive copy: it creates the destination if needed, copies the files at this level,
        /// then recurses into each subfolder under the same name. FileInfo.CopyTo without an
        /// overwrite flag throws if a target file already exists.
        /// </summary>
        private void CopyDirectory(
            DirectoryInfo diSourceDir,
            DirectoryInfo diDestDir
        )
        {
            if (!diDestDir.Exists)
            {
                diDestDir.Create();
            }

            foreach (FileInfo fiTempFile in diSourceDir.GetFiles())
            {
                fiTempFile.CopyTo(Path.Combine(diDestDir.FullName, fiTempFile.Name));
            }

            foreach (var diSourceSubDir in diSourceDir.GetDirectories())
            {
                CopyDirectory(diSourceSubDir,
                              new DirectoryInfo(Path.Combine(diDestDir.FullName,
                                                             diSourceSubDir.Name)));
            }
        }

        /// <summary>
        /// Shared rebuild used after move, load and unload. Unlike the load handler it has no
        /// fallback for empty locations, so those entries show as Error. It reselects Prj by name,
        /// which raises SelectedIndexChanged.
        /// </summary>
        private void UpdateProjects()
        {
            BRefreshRefs = true;
            _lvProjects.Items.Clear();
            
            if (DataManager.GetProjectCount(ref _alProjects) > 0)
            {
                _alProjects.Reverse();
                
                foreach (ProjectDetails tempLoopVarPrj in _alProjects)
                {
                    var prjPDetails = tempLoopVarPrj;
                    var lviProject = new ListViewItem(prjPDetails.StrName);
                    
                    if (ProjectExists(prjPDetails.StrLocation))
                    {
                        lviProject.SubItems.Add("Healthy");
                        lviProject.SubItems[0].ForeColor = Color.Blue;
                    }
                    else
                    {
                        lviProject.SubItems.Add("Error");
                        lviProject.SubItems[0].ForeColor = Color.Red;
                    }

                    // The match is by name, so a renamed Prj would leave no row selected.
                    if (prjPDetails.StrName == Prj.StrName)
                    {
                        lviProject.Selected = true;
                    }

                    _lvProjects.Items.Add(lviProject);
                }
            }
            else
            {
                _cbOpen.Enabled = false;
                _cbDelete.Enabled = false;
                _cbManage.Enabled = false;
            }
        }

        /// <summary>
        /// Relinks a missing project. The folder of the chosen project.sdf becomes Prj.StrLocation
        /// and is stored through MoveProject, and no files are moved. The list is rebuilt and
        /// Manage is clicked even if the user cancels the file dialog.
        /// </summary>
        private void butFix_Click(
            object sender,
            EventArgs e
        )
        {
            var fdlgDataImport = new OpenFileDialog
                                 {
                                     Title = "Select Project Database (project.sdf)",
                                     InitialDirectory = "",
                                     Filter =
                                         "LorvoLia Project Database' (project.sdf)|project.sdf;",
                                     RestoreDirectory = true
                                 };
            
            try
            {
                if (fdlgDataImport.ShowDialog() == DialogResult.OK)
                {
                    // Only the folder is taken, for example C:\New\Survey from
                    // C:\New\Survey\project.sdf.
                    Prj.StrLocation = Path.GetDirectoryName(fdlgDataImport.FileName);
                    DataManager.MoveProject(Prj);
                }
            }
            catch ( Exception ex)
            {
                MessageBox.Show("An Error was reported: " + ex.Message);
            }

            BRefreshRefs = true;
            _lvProjects.Items.Clear();
            
            if (DataManager.GetProjectCount(ref _alProjects) > 0)
            {
                _alProjects.Reverse();
                
                foreach (ProjectDetails tempLoopVarPrj in _alProjects)
                {
                    var prjPDetails = tempLoopVarPrj;
                    var lviProject = new ListViewItem(prjPDetails.StrName);
                    
                    if (ProjectExists(prjPDetails.StrLocation))
                    {
                        lviProject.SubItems.Add("Healthy");
                        lviProject.SubItems[0].ForeColor = Color.Blue;
                    }
                    else
                    {
                        lviProject.SubItems.Add("Error");
                        lviProject.SubItems[0].ForeColor = Color.Red;
                    }

                    if (prjPDetails.StrName == Prj.StrName)
                    {
                        lviProject.Selected = true;
                    }

                    _lvProjects.Items.Add(lviProject);
                }

                _cbManage.PerformClick();
            }
            else
            {
                _cbOpen.Enabled = false;
                _cbDelete.Enabled = false;
                _cbManage.Enabled = false;
            }
        }

        /// <summary>
        /// Removes the project from DataManager only. Unlike Delete, it deletes no folder and does
        /// not touch observation references.
        /// </summary>
        private void butUnload_Click(
            object sender,
            EventArgs e
        )
        {
            // Uses the same active-project guard as butMove_Click, compared by name.
            if ((_prjActive.StrName != null) && (_prjActive.StrName == Prj.StrName))
            {
                MessageBox.Show(
                                "I cannot unload the active project.  Please close the project "
                                + "first!");
                return;
            }

            DataManager.KillProject(Prj);
            UpdateProjects();
        }

        /// <summary>
        /// Registers an existing project in place. Its name is the last segment of the folder that
        /// holds the chosen project.sdf.
        /// </summary>
        private void butLoad_Click(
            object sender,
            EventArgs e
        )
        {
            var fdlgDataImport = new OpenFileDialog
                                 {
                                     Title = "Select Project Database (project.sdf)",
                                     InitialDirectory = "",
                                     Filter =
                                         "LorvoLia Project Database' (project.sdf)|project.sdf;",
                                     RestoreDirectory = true
                                 };
            
            try
            {
                if (fdlgDataImport.ShowDialog() == DialogResult.OK)
                {
                    // For C:\Data\Survey\project.sdf the folder is C:\Data\Survey, the last
                    // backslash is at index 7, and Substring(8) yields Survey.
                    var intLindex =
                        Path.GetDirectoryName(fdlgDataImport.FileName).LastIndexOf("\\");
                    Prj.StrName =
                        Path.GetDirectoryName(fdlgDataImport.FileName)
                            .Substring(intLindex + 1);
                    Prj.StrLocation =
                        Path.GetDirectoryName(fdlgDataImport.FileName);
                    // No check against existing names or locations is made before AddProject.
                    DataManager.AddProject(Prj);
                    UpdateProjects();
                }
            }
            catch ( Exception ex)
            {
                MessageBox.Show("The process failed with the following error : " + ex.Message);
            }
        }

        /// <summary>
        /// Shares its public fields with the UI thread, which reads SAction for progress and waits
        /// on BComplete. BSuccess and SError report the result, and NVal counts the top-level files
        /// copied plus one if an image folder was handled.
        /// </summary>
        public class ImportWorker
        {
            public bool BComplete;
            public bool BSuccess;
            public string SAction = "";
            public string SError = "";
            public int NVal;
            private readonly ProjectDetails _prj;
            private readonly string _sSource;
            
            public ImportWorker(
                ProjectDetails prj,
                string sSource
            )
            {
                _prj = prj;
                _sSource = sSource;
            }

            /// <summary>
            /// Runs on the worker thread. Every exit path sets BComplete, so the polling loop in
            /// cbImport_Click always ends.
            /// </summary>
            public void Work()
            {
                try
                {
                    // Copies every file in the source folder, not only project.sdf, into
                    // StrLocation\StrName and overwrites existing files.
                    var arrFiles = Directory.GetFiles(Path.GetDirectoryName(_sSource));
                    // The text set by the caller before the thread starts becomes the prefix for
                    // each progress message.
                    var strAction = SAction;
                    
                    foreach (var strFile in arrFiles)
                    {
                        SAction = strAction + " Copying File : " + Path.GetFileName(strFile);
                        File.Copy(strFile,
                                  _prj.StrLocation + "\\" + _prj.StrName + "\\"
                                  + Path.GetFileName(strFile), true);
                        NVal++;
                    }
                    
                    SAction = strAction + " Copying Images Folder.";
                    
                    // Copies the image subfolder one level deep after creating its destination.
                    // Nested folders under it are not copied, and NVal rises once for the folder
                    // rather than once per image.
                    if (Directory.Exists(Path.GetDirectoryName(_sSource) + "\\image\\"))
                    {
                        Directory.CreateDirectory(_prj.StrLocation + "\\" + _prj.StrName
                                                  + "\\image\\");
                        var arrImgFiles =
                            Directory.GetFiles(Path.GetDirectoryName(_sSource) + "\\image\\");
                        
                        foreach (var strImgFile in arrImgFiles)
                        {
                            SAction = strAction + " Copying File : " +
                                      Path.GetFileName(strImgFile);
                            File.Copy(strImgFile,
                                      _prj.StrLocation + "\\" + _prj.StrName + "\\image\\"
                                      + Path.GetFileName(strImgFile), true);
                        }
                        NVal++;
                    }

                    BSuccess = true;
                    BComplete = true;
                }
                catch ( Exception ex)
                {
                    // Only the exception message is kept for the UI thread, which rethrows it as a
                    // new exception.
                    SError = ex.Message;
                    BSuccess = false;
                    BComplete = true;
                }
            }
        }
    }
}
