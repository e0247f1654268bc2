/*
 * Lists known projects, marks each row Healthy or Error depending on whether its folder and
 * project.mdb exist, and lets the user open, create, delete, import or manage one. Selecting a row
 * points the public prj field at the matching entry in alProjects, and the buttons act on prj.
 * Open and New set DialogResult.OK and hide the form, so prj, bNewProject and bRefreshRefs remain
 * readable on the form object. Import runs an ImportWorker on a second thread while the UI thread
 * polls its public fields to drive a frmBusy progress box, then rebuilds the list and opens the
 * manager for the imported project.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
namespace Lorvolia
{
    public class frmProjectOpen : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the ProjectDetails entries filled by DataManager.GetProjectCount; the list view
        /// shows them in reverse order, and rows are matched back to entries by name.
        /// </summary>
        private ArrayList alProjects = new ArrayList();
        private Button cbImport;
        private Panel panel1;
        private ListView lvProjects;
        private Button cbDelete;
        private Button cbNew;
        private Button cbOpen;
        private Button cbCancel;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button cbManage;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Starts as a fresh ProjectDetails, so cbImport_Click can pass prj.strLocation to
        /// frmNewProject even before any row has been selected.
        /// </summary>
        public Utils.ProjectDetails prj = new Utils.ProjectDetails();
        /// <summary>
        /// Supplied by the constructor; its name is compared with the selected row so that Delete
        /// is disabled for the project currently in use.
        /// </summary>
        private Utils.ProjectDetails prjActive;
        /// <summary>
        /// Set to true only after a successful import.
        /// </summary>
        public bool bRefreshRefs = false;
        /// <summary>
        /// Set only by the New button, which also returns DialogResult.OK, so this flag is what
        /// separates New from Open.
        /// </summary>
        public bool bNewProject = false;
        private PictureBox pictureBox1;

        //-------------------------------------------------------------//
        //                      CONSTRUCTOR/DESTRUCTORS Etc            //
        //-------------------------------------------------------------//

        public frmProjectOpen(Utils.ProjectDetails prjActive)
        {
            InitializeComponent();

            this.prjActive = prjActive;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) if (components != null) components.Dispose();
            base.Dispose(disposing);
        }

        //-------------------------------------------------------------//
        //                      DESIGNER GENERATED CODE                //
        //-------------------------------------------------------------//

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmProjectOpen));
            this.cbImport = new System.Windows.Forms.Button();
            this.lvProjects = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbManage = new System.Windows.Forms.Button();
            this.cbNew = new System.Windows.Forms.Button();
            this.cbDelete = new System.Windows.Forms.Button();
            this.cbOpen = new System.Windows.Forms.Button();
            this.cbCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbImport
            // 
            this.cbImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbImport.Location = new System.Drawing.Point(8, 128);
            this.cbImport.Name = "cbImport";
            this.cbImport.TabIndex = 1;
            this.cbImport.Text = "&Import";
            this.cbImport.Click += new System.EventHandler(this.cbImport_Click);
            // 
            // lvProjects
            // 
            this.lvProjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvProjects.FullRowSelect = true;
            this.lvProjects.GridLines = true;
            this.lvProjects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvProjects.HideSelection = false;
            this.lvProjects.Location = new System.Drawing.Point(8, 8);
            this.lvProjects.MultiSelect = false;
            this.lvProjects.Name = "lvProjects";
            this.lvProjects.Size = new System.Drawing.Size(296, 112);
            this.lvProjects.TabIndex = 0;
            this.lvProjects.View = System.Windows.Forms.View.Details;
            this.lvProjects.DoubleClick += new System.EventHandler(this.lvProjects_DoubleClick);
            this.lvProjects.SelectedIndexChanged += new System.EventHandler(this.lvProjects_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Project";
            this.columnHeader1.Width = 214;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Status";
            this.columnHeader2.Width = 61;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.cbManage);
            this.panel1.Controls.Add(this.cbNew);
            this.panel1.Controls.Add(this.cbDelete);
            this.panel1.Controls.Add(this.cbImport);
            this.panel1.Controls.Add(this.lvProjects);
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(312, 160);
            this.panel1.TabIndex = 0;
            // 
            // cbManage
            // 
            this.cbManage.Enabled = false;
            this.cbManage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbManage.Location = new System.Drawing.Point(233, 128);
            this.cbManage.Name = "cbManage";
            this.cbManage.TabIndex = 4;
            this.cbManage.Text = "&Manage";
            this.cbManage.Click += new System.EventHandler(this.cbManage_Click);
            // 
            // cbNew
            // 
            this.cbNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbNew.Location = new System.Drawing.Point(158, 128);
            this.cbNew.Name = "cbNew";
            this.cbNew.TabIndex = 3;
            this.cbNew.Text = "&New";
            this.cbNew.Click += new System.EventHandler(this.cbNew_Click);
            // 
            // cbDelete
            // 
            this.cbDelete.Enabled = false;
            this.cbDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbDelete.Location = new System.Drawing.Point(85, 128);
            this.cbDelete.Name = "cbDelete";
            this.cbDelete.Size = new System.Drawing.Size(72, 23);
            this.cbDelete.TabIndex = 2;
            this.cbDelete.Text = "&Delete";
            this.cbDelete.Click += new System.EventHandler(this.cbDelete_Click);
            // 
            // cbOpen
            // 
            this.cbOpen.Enabled = false;
            this.cbOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbOpen.Location = new System.Drawing.Point(248, 176);
            this.cbOpen.Name = "cbOpen";
            this.cbOpen.TabIndex = 2;
            this.cbOpen.Text = "&Open";
            this.cbOpen.Click += new System.EventHandler(this.cbOpen_Click);
            // 
            // cbCancel
            // 
            this.cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cbCancel.Location = new System.Drawing.Point(248, 208);
            this.cbCancel.Name = "cbCancel";
            this.cbCancel.TabIndex = 1;
            this.cbCancel.Text = "&Cancel";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 176);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(208, 50);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // frmProjectOpen
            // 
            this.AcceptButton = this.cbOpen;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cbCancel;
            this.ClientSize = new System.Drawing.Size(328, 236);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cbCancel);
            this.Controls.Add(this.cbOpen);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(338, 272);
            this.MinimumSize = new System.Drawing.Size(338, 272);
            this.Name = "frmProjectOpen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Projects Management";
            this.Load += new System.EventHandler(this.frmProjectOpen_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        //-------------------------------------------------------------//
        //                      CONTROL HANDLING                       //
        //-------------------------------------------------------------//

        private void frmProjectOpen_Load(object sender, System.EventArgs e)
        {
            // Turn off the Close X on the window
            Utils.DisableCloseButton(this.Handle.ToInt32());

            // Populate project list.

            if (DataManager.GetProjectCount(ref alProjects) > 0)
            {
                // Reversing before the loop makes the list show projects in the opposite order
                // from the one DataManager returned.
                alProjects.Reverse();
                foreach (Utils.ProjectDetails item in alProjects)
                {
                    ListViewItem lvi = new ListViewItem(item.strName);
                    // A row gets "Healthy" and a blue name only when both the folder and its
                    // project.mdb exist; otherwise it gets "Error" and a red name.
                    if (ProjectExists(item.strLocation))
                    {
                        lvi.SubItems.Add("Healthy");
                        lvi.SubItems[0].ForeColor = System.Drawing.Color.Blue;
                    }
                    else
                    {
                        lvi.SubItems.Add("Error");
                        lvi.SubItems[0].ForeColor = System.Drawing.Color.Red;
                    }
                    lvProjects.Items.Add(lvi);
                }
            }
            else
            {
                // With no projects there is nothing to select, so the selection-dependent buttons
                // stay off.
                cbOpen.Enabled = false;
                cbDelete.Enabled = false;
                cbManage.Enabled = false;
            }
        }
        /// <summary>
        /// Returns true only if the folder exists and contains project.mdb; an existing folder
        /// without that file counts as an error.
        /// </summary>
        bool ProjectExists(string strFolderPath)
        {
            bool bReturn = System.IO.Directory.Exists(strFolderPath);

            if(bReturn) bReturn = System.IO.File.Exists(strFolderPath + "\\project.mdb");

            return bReturn;
        }

        private void lvProjects_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvProjects.Items.Count > 0)
            {
                // Deselecting also raises SelectedIndexChanged with no selected items; in that
                // case the buttons and prj keep their previous state.
                if (lvProjects.SelectedItems.Count > 0)
                {
                    ListViewItem lvi = lvProjects.SelectedItems[0];
                    
                    // No point in opening a project with errors, however if 
                    // its good we can manage it.
                
                    if (lvi.SubItems[1].Text == "Error")
                    {
                        // This relies on the exact "Error" status text written by the load and
                        // import code.
                        cbOpen.Enabled = false;
                        cbManage.Enabled = false;
                    }
                    else
                    {
                        cbOpen.Enabled = true;
                        cbManage.Enabled = true;
                    }

                    // We can obviously not delete the project we are working in
                    // so no point allowing it.
                
                    if(lvi.Text == prjActive.strName) cbDelete.Enabled = false;
                    else cbDelete.Enabled = true;
                
                    // Now populate the ProjectDetails object appropriately.
                
                    foreach (Utils.ProjectDetails item in alProjects)
                    {
                        // Rows are matched to entries by name, and the first match wins. prj
                        // becomes the same entry held in alProjects, which cbDelete_Click later
                        // removes from that list.
                        if (lvi.Text == item.strName) 
                        {
                            prj = item;
                            break;
                        }
                    }
                    
                }
            }            
        }

        private void cbImport_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Title = "Select Project Database (project.mdb)";
            dlgOpen.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // The filter accepts only files named project.mdb. The worker still copies every file
            // in that file's folder.
            dlgOpen.Filter = "LorvoLia Project Database' (project.mdb)|project.mdb;";

            dlgOpen.RestoreDirectory = true;

            try
            {
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                {
                    // Get the new project name.		
                    frmNewProject dlgNewProject = new frmNewProject(prj.strLocation);
                    dlgNewProject.ShowDialog(this);
                    // A cancelled name dialog leaves prj and the list untouched.
                    if (dlgNewProject.DialogResult == DialogResult.OK)
                    {
                        // Set the projectdetails to indicate the new project.

                        Utils.ProjectDetails prjImport = new Utils.ProjectDetails();
                        // The destination for the imported project comes entirely from
                        // frmNewProject's name and location.
                        prjImport.strName = dlgNewProject.strProjectName;
                        prjImport.strLocation = dlgNewProject.strLocation;

                        // Perform the import.

                        this.Enabled = false;

                        // Do the long stuff in a seperate thread and show a progress box.

                        frmBusy dlgBusy = new frmBusy("Importing Project", "You can copy a project by importing it.  Exporting can be done using the file system, simply copy the projects folder and all of its contents to your backup media.", false);
                        // DoEvents lets the busy box paint before the copy thread starts competing
                        // for time.
                        dlgBusy.Show();
                        System.Windows.Forms.Application.DoEvents();

                        // sAction must be set before Start, because Work saves its value once as
                        // the prefix for every progress message.
                        ImportWorker iw = new ImportWorker(prjImport, dlgOpen.FileName);
                        iw.sAction = "Importing Project";
                        System.Threading.ThreadStart ts = new System.Threading.ThreadStart(iw.Work);
                        System.Threading.Thread t = new System.Threading.Thread(ts);

                        t.Start();

                        // The maximum matches how the worker counts: one step per top-level file,
                        // plus one step for the whole image folder. For example, five files and an
                        // image folder give MaxVal 6, and nVal ends at 6.
                        dlgBusy.MaxVal = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(dlgOpen.FileName)).Length + 1;

                        // The UI thread polls every 100 ms. The form was disabled earlier, so the
                        // DoEvents calls here repaint the progress box without letting the user
                        // click the dialog's buttons.
                        while (!iw.bComplete)
                        {
                            dlgBusy.Val     = iw.nVal;
                            dlgBusy.Task    = iw.sAction;

                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(100);
                        }
                        
                        this.Enabled = true;
                        dlgBusy.Close();
                        dlgOpen.Dispose();
                        
                        // A worker failure is rethrown so that the catch below reports it with the
                        // worker's error text.
                        if (!iw.bSuccess) throw new Exception(iw.sError);
                        // Pointing prj at the imported project lets the rebuild below select its
                        // row and open the manager for it.
                        prj = prjImport;

                        // To restart the form without actually restarting
                        // it as a button press would normally do put the methods in here.

                        bRefreshRefs = true;
                
                        // The list is cleared and rebuilt the same way as in the load handler, so
                        // the new project appears with its status.
                        lvProjects.Items.Clear();

                        if (DataManager.GetProjectCount(ref alProjects) > 0)
                        {
                            alProjects.Reverse();

                            ListViewItem lvi;
                            foreach (Utils.ProjectDetails item in alProjects)
                            {
                                lvi = new ListViewItem(item.strName);
                                if(ProjectExists(item.strLocation))
                                {
                                    lvi.SubItems.Add("Healthy");
                                    lvi.SubItems[0].ForeColor = System.Drawing.Color.Blue;
                                }
                                else
                                {
                                    lvi.SubItems.Add("Error");
                                    lvi.SubItems[0].ForeColor = System.Drawing.Color.Red;
                                }
                                if(item.strName == prj.strName) lvi.Selected = true;
                                lvProjects.Items.Add(lvi);
                            }
                            // The Manage button is triggered programmatically, so
                            // frmProjectManager opens with the imported prj.
                            cbManage.PerformClick();
                        }
                        else
                        {
                            cbOpen.Enabled = false;
                            cbDelete.Enabled = false;
                            cbManage.Enabled = false;
                        }
                
                    }
                }                        
            }
            catch(Exception ex)
            {
                // Any exception inside the try is shown here, including folder reads, dialogs and
                // worker errors.
                MessageBox.Show("The import failed with the following error : " + ex.Message);
            }
        }

        private void cbDelete_Click(object sender, System.EventArgs e)
        {
            // The default button is No, so pressing Enter does not delete.
            if (MessageBox.Show("Do you wish to delete the project : " + prj.strName
                                 , "Confirm Delete", MessageBoxButtons.YesNo
                                 , MessageBoxIcon.Warning
                                 , MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The cleanup below runs only if KillProject reports success.
                if (DataManager.KillProject(prj))
                {
                    DataSet dsRef = new System.Data.DataSet();
                    try
                    {
                        // For every row in the project's Observations table, its Code reference is
                        // updated with false. A failure on one row is ignored; a failure to load
                        // the data is reported.
                        DataManager.GetProjectData(ref dsRef, prj);
                        foreach (DataRow row in dsRef.Tables["Observations"].Rows)
                        {
                            try
                            {
                                DataManager.UpdateObservationRef(row["Code"].ToString(), false);
                            }
                            catch
                            {
                                // Do nothing...
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Not all references deleted succesfully : " + ex.Message);
                    }
                    try
                    {
                        // This deletes the folder recursively. A failure is swallowed, so the
                        // folder can remain on disk after the project is removed.
                        System.IO.Directory.Delete(prj.strLocation,true);
                    }
                    catch
                    {
                        // Do nothing.
                    }

                    alProjects.Remove(prj); // Remove reference from array list.                    
                    ListViewItem lvi = null;
                    // The row is found by its displayed name, the same key used to match
                    // selections.
                    foreach (ListViewItem item in lvProjects.Items)
                    {
                        if(prj.strName == item.Text)
                        {
                            lvi = item;
                            break;
                        }
                    }
                    if(lvi != null) lvProjects.Items.Remove(lvi);
                    // If rows remain, the last one is selected, which raises SelectedIndexChanged
                    // and moves prj off the deleted project.
                    if (lvProjects.Items.Count < 1)
                    {
                        cbManage.Enabled = false;
                        cbOpen.Enabled = false;
                        cbDelete.Enabled = false;
                    }
                    else lvProjects.Items[lvProjects.Items.Count - 1].Selected = true;
                }
                else MessageBox.Show("The project was not removed.");
            }
        }

        private void cbNew_Click(object sender, System.EventArgs e)
        {
            // Hide rather than Close keeps the form and its public fields available after a modal
            // ShowDialog returns.
            this.DialogResult = DialogResult.OK;
            bNewProject = true;
            this.Hide();

        }

        private void cbOpen_Click(object sender, System.EventArgs e)
        {
            // prj already holds the selected project, set when the row was selected.
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }

        private void cbManage_Click(object sender, System.EventArgs e)
        {
            frmProjectManager dlgPManager = new frmProjectManager(prj);
            dlgPManager.ShowDialog(this);                            
        }

        private void lvProjects_DoubleClick(object sender, System.EventArgs e)
        {
            // Goes through the Open button, so double-clicking follows the same path as clicking
            // Open.
            cbOpen.PerformClick();
        }

        // Small internal class that has a thread run it to do the
        // importing.

        public class ImportWorker
        {
            /// <summary>
            /// Destination details: files go under strLocation\strName.
            /// </summary>
            Utils.ProjectDetails prj;
            string sSource;

            /// <summary>
            /// These public fields are shared with the UI thread. It reads nVal, sAction and
            /// bComplete while Work is running, and reads bSuccess and sError after bComplete
            /// becomes true.
            /// </summary>
            public int      nVal        = 0;
            public string   sAction     = "";

            public bool     bSuccess    = false;
            public bool     bComplete   = false;
            public string   sError      = "";

            public ImportWorker(Utils.ProjectDetails prj, string sSource)
            {
                this.prj    = prj;
                this.sSource= sSource;
            }

            public void Work()
            {
                try
                {
                    // Copies every file in the folder that holds the chosen project.mdb, not only
                    // the database itself.
                    string[] saFiles = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(sSource));
                
                    string sBaseAction = this.sAction;  // Save away task description.
                    foreach (String sFile in saFiles)
                    {
                        sAction = sBaseAction + " Copying File : " + System.IO.Path.GetFileName(sFile);
                        // Files are copied to strLocation\strName\name with overwrite on.
                        // File.Copy does not create folders, so that destination folder must
                        // already exist.
                        System.IO.File.Copy(sFile, prj.strLocation + "\\" + prj.strName + "\\" + System.IO.Path.GetFileName(sFile),true);
                        nVal++;
                    }
                    
                    sAction = sBaseAction + " Copying Images Folder.";
                    
                    // The image subfolder is optional. When it is present, it is recreated under
                    // the destination and its files are copied.
                    if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(sSource) + "\\image\\"))
                    {
                        System.IO.Directory.CreateDirectory(prj.strLocation + "\\" + prj.strName + "\\image\\");

                        saFiles = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(sSource) + "\\image\\");
                
                        foreach (String sFile in saFiles)
                        {
                            sAction = sBaseAction + " Copying File : " + System.IO.Path.GetFileName(sFile);
                            System.IO.File.Copy(sFile, prj.strLocation + "\\" + prj.strName + "\\image\\" + System.IO.Path.GetFileName(sFile),true);
                        }
                        // The whole image folder counts as one progress step, whatever its file
                        // count.
                        nVal++;
                    }

                    // bComplete is set last on both paths, so the polling loop only ends after
                    // bSuccess and sError are final.
                    bSuccess = true;
                    bComplete= true;
                }
                catch(Exception ex)
                {
                    sError      = ex.Message;
                    bSuccess    = false;
                    bComplete   = true;
                }
            }
        }
    }
}
