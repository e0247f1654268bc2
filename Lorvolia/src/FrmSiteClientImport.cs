/*
 * Shows a modal import dialog listing the other projects whose folder holds a project.sdf, with
 * each project's client and site names, and lets the user pick one. On load it fetches the project
 * list from DataManager, reverses it, skips the project currently being edited, and adds one row
 * per remaining project. Selecting a row looks up the matching ProjectDetails by name, stores it
 * in Prj and enables Ok. Ok copies the two checkbox states into BClientUpdate and BSiteUpdate, so
 * these public fields hold the result once the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;


namespace Lorvolia
{
    /// <summary>
    /// Summary description for frmSiteClientImport.
    /// </summary>
    public class FrmSiteClientImport : Form
    {
        private Button _cbCancel;
        private CheckBox _cbClient;
        private Button _cbOk;
        private CheckBox _cbSite;
        private ColumnHeader _columnHeader1;
        private ColumnHeader _columnHeader2;
        private ColumnHeader _columnHeader3;
        private readonly System.ComponentModel.Container _components;
        private GroupBox _groupBox1;
        private GroupBox _groupBox2;
        private ListView _lvProjects;
        private Panel _panel1;
        private PictureBox _pictureBox1;

        public bool BClientUpdate;

        public bool BSiteUpdate;

        // site/client
        public Utils.ProjectDetails Prj;

        /// <summary>
        /// Only its StrName is read, to leave the project being edited out of the list.
        /// </summary>
        private readonly Utils.ProjectDetails _prjCurrent;

        // current project being edited

        private ArrayList _alProjects = new ArrayList();

        /// <summary>
        /// The two flags preset the checkboxes; prj must not be null, because Load reads its
        /// StrName.
        /// </summary>
        public FrmSiteClientImport(bool bClient, bool bSite, Utils.ProjectDetails prj)
        {
            InitializeComponent();
            _cbClient.Checked = bClient;
            _cbSite.Checked = bSite;
            _prjCurrent = prj;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSiteClientImport));
            this._panel1 = new System.Windows.Forms.Panel();
            this._groupBox2 = new System.Windows.Forms.GroupBox();
            this._lvProjects = new System.Windows.Forms.ListView();
            this._columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this._groupBox1 = new System.Windows.Forms.GroupBox();
            this._cbSite = new System.Windows.Forms.CheckBox();
            this._cbClient = new System.Windows.Forms.CheckBox();
            this._cbOk = new System.Windows.Forms.Button();
            this._cbCancel = new System.Windows.Forms.Button();
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._panel1.SuspendLayout();
            this._groupBox2.SuspendLayout();
            this._groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _panel1
            // 
            this._panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._panel1.Controls.Add(this._groupBox2);
            this._panel1.Controls.Add(this._groupBox1);
            this._panel1.Location = new System.Drawing.Point(8, 8);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(552, 282);
            this._panel1.TabIndex = 0;
            // 
            // _groupBox2
            // 
            this._groupBox2.Controls.Add(this._lvProjects);
            this._groupBox2.Location = new System.Drawing.Point(8, 64);
            this._groupBox2.Name = "_groupBox2";
            this._groupBox2.Size = new System.Drawing.Size(536, 199);
            this._groupBox2.TabIndex = 1;
            this._groupBox2.TabStop = false;
            this._groupBox2.Text = "From Project";
            // 
            // _lvProjects
            // 
            this._lvProjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader1,
            this._columnHeader2,
            this._columnHeader3});
            this._lvProjects.FullRowSelect = true;
            this._lvProjects.GridLines = true;
            this._lvProjects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvProjects.HideSelection = false;
            this._lvProjects.Location = new System.Drawing.Point(8, 16);
            this._lvProjects.MultiSelect = false;
            this._lvProjects.Name = "_lvProjects";
            this._lvProjects.Size = new System.Drawing.Size(520, 177);
            this._lvProjects.TabIndex = 0;
            this._lvProjects.UseCompatibleStateImageBehavior = false;
            this._lvProjects.View = System.Windows.Forms.View.Details;
            this._lvProjects.SelectedIndexChanged += new System.EventHandler(this.lvProjects_SelectedIndexChanged);
            // 
            // _columnHeader1
            // 
            this._columnHeader1.Text = "Project";
            this._columnHeader1.Width = 175;
            // 
            // _columnHeader2
            // 
            this._columnHeader2.Text = "Client";
            this._columnHeader2.Width = 175;
            // 
            // _columnHeader3
            // 
            this._columnHeader3.Text = "Site";
            this._columnHeader3.Width = 157;
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this._cbSite);
            this._groupBox1.Controls.Add(this._cbClient);
            this._groupBox1.Location = new System.Drawing.Point(8, 8);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(144, 48);
            this._groupBox1.TabIndex = 0;
            this._groupBox1.TabStop = false;
            this._groupBox1.Text = "Import";
            // 
            // _cbSite
            // 
            this._cbSite.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbSite.Location = new System.Drawing.Point(72, 16);
            this._cbSite.Name = "_cbSite";
            this._cbSite.Size = new System.Drawing.Size(56, 24);
            this._cbSite.TabIndex = 4;
            this._cbSite.Text = "Site";
            // 
            // _cbClient
            // 
            this._cbClient.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbClient.Location = new System.Drawing.Point(8, 16);
            this._cbClient.Name = "_cbClient";
            this._cbClient.Size = new System.Drawing.Size(64, 24);
            this._cbClient.TabIndex = 3;
            this._cbClient.Text = "Client";
            // 
            // _cbOk
            // 
            this._cbOk.Enabled = false;
            this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOk.Location = new System.Drawing.Point(392, 309);
            this._cbOk.Name = "_cbOk";
            this._cbOk.Size = new System.Drawing.Size(75, 23);
            this._cbOk.TabIndex = 2;
            this._cbOk.Text = "&Ok";
            this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // _cbCancel
            // 
            this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCancel.Location = new System.Drawing.Point(480, 309);
            this._cbCancel.Name = "_cbCancel";
            this._cbCancel.Size = new System.Drawing.Size(75, 23);
            this._cbCancel.TabIndex = 1;
            this._cbCancel.Text = "&Cancel";
            // 
            // _pictureBox1
            // 
            this._pictureBox1.Image = global::Lorvolia.Properties.Resources.lorvolia300;
            this._pictureBox1.Location = new System.Drawing.Point(8, 296);
            this._pictureBox1.Name = "_pictureBox1";
            this._pictureBox1.Size = new System.Drawing.Size(182, 50);
            this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pictureBox1.TabIndex = 10;
            this._pictureBox1.TabStop = false;
            // 
            // FrmSiteClientImport
            // 
            this.AcceptButton = this._cbOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cbCancel;
            this.ClientSize = new System.Drawing.Size(558, 357);
            this.Controls.Add(this._pictureBox1);
            this.Controls.Add(this._cbCancel);
            this.Controls.Add(this._cbOk);
            this.Controls.Add(this._panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(578, 400);
            this.MinimumSize = new System.Drawing.Size(578, 400);
            this.Name = "FrmSiteClientImport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import";
            this.Load += new System.EventHandler(this.frmSiteClientImport_Load);
            this._panel1.ResumeLayout(false);
            this._groupBox2.ResumeLayout(false);
            this._groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private void frmSiteClientImport_Load(object sender, EventArgs e)
        {
            try
            {
                // This call fills _alProjects; a count of zero or less aborts the load with an
                // exception.
                if(DataManager.GetProjectCount(ref _alProjects) <= 0)
                {
                    throw new Exception("No Projects Found.");
                }

                _alProjects.Reverse(); // the projects are returned in backwards order

                string strClient = "";
                string strSite = "";

                foreach(Utils.ProjectDetails prj in _alProjects)
                {
                    if(ProjectExists(prj.StrLocation) && prj.StrName != _prjCurrent.StrName)
                    {
                        var li = new ListViewItem(prj.StrName);

                        // strClient and strSite are reused on every pass, and a failed lookup for
                        // any listed project stops the whole load.
                        if(!DataManager.GetClientandSiteNames(prj, ref strClient, ref strSite))
                        {
                            throw new Exception("Database does not exist!");
                        }
                        li.SubItems.Add(strClient);
                        li.SubItems.Add(strSite);
                        _lvProjects.Items.Add(li);
                    }
                }
            }
            catch(Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns true only when the folder exists and also contains project.sdf; a folder without
        /// that file yields false.
        /// </summary>
        private bool ProjectExists(string strFolderPath)
        {
            bool b = System.IO.Directory.Exists(strFolderPath);
            if(b)
            {
                b = System.IO.File.Exists(strFolderPath + "\\project.sdf");
            }

            return b;
        }

        private void cbOk_Click(object sender, EventArgs e)
        {
            // return the selected options
            BClientUpdate = _cbClient.Checked;
            BSiteUpdate = _cbSite.Checked;

            // Setting DialogResult ends ShowDialog, and Hide keeps the form object alive, so its
            // fields stay readable afterwards.
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void lvProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matching is by display name, so if two projects share a name, the first one in the
            // reversed list wins. Clearing the selection leaves Prj and the Ok button as they
            // were.
            if(_lvProjects.SelectedItems.Count > 0)
            {
                foreach(Utils.ProjectDetails prj in _alProjects)
                {
                    if(prj.StrName == _lvProjects.SelectedItems[0].Text)
                    {
                        Prj = prj;
                        _cbOk.Enabled = true;
                        break;
                    }
                }
            }
        }
    }
}
