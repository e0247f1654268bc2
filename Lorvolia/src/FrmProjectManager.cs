/*
 * Shows and edits one project's details: its name, units, contractor, date, comments, client and
 * site contact details, and two report cover images. The constructor stores the project and
 * optional suggested site street and town. Load reads the project's Client, Site and Project
 * tables into a DataSet through DataManager, binds the form's controls to their first rows,
 * selects the stored contractor and shows any cover images. Edits reach the rows through the
 * Validating handlers and explicit WriteValue and EndCurrentEdit calls. Ok commits the remaining
 * edits, saves the DataSet, renames the project if its name changed, and closes. Cover images are
 * PNG files in the folder GetSavePath picks, and they are read back through memory streams.
 */
using System;

using System.Collections;

using System.ComponentModel;

using System.Drawing;

using System.Data;

using System.Windows.Forms;

using System.IO;

using System.Drawing.Imaging;

using Telerik.WinControls.UI;

using Lorvolia.Properties;

using LorvoliaUtils;

namespace Lorvolia
{
	/// <summary>
	/// Summary description for FrmProjectManager.
	/// </summary>
	public class FrmProjectManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its DialogResult is Cancel and it is the form's CancelButton, so it closes the dialog
		/// without running the save in cbOk_Click.
		/// </summary>
		private System.Windows.Forms.Button _cbCancel;
		/// <summary>
		/// The form's AcceptButton, so Enter also runs cbOk_Click, which saves and then closes the
		/// form itself.
		/// </summary>
		private System.Windows.Forms.Button _cbOk;
		
		/// <summary>
		/// Designer container disposed in Dispose; the error provider is created with it and so is
		/// disposed with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds the Client, Site and Project tables for this project, filled in Load by
		/// GetProjectSpecifics. Every binding points at the first row of its table, and cbOk_Click
		/// writes the whole set back.
		/// </summary>
		private DataSet _dsProj;
		/// <summary>
		/// Shows the message set by tbProjectName_Validating next to the name box.
		/// </summary>
		private ErrorProvider _errorProvider1;
		private System.Windows.Forms.PictureBox _pictureBox1;

        /// <summary>
        /// Filled by DataManager.GetContractorCount, which takes it by ref, and used as the
        /// contractor list box's DataSource. Its items are Utils.Contractor objects, and the loop
        /// in Load compares their NIndex with the stored contractor.
        /// </summary>
        private ArrayList _alContractors = new ArrayList();
		
		/// <summary>
		/// Set only by Load's outer catch; frmProjectManager_Activated closes the form when it is
		/// true.
		/// </summary>
		private bool _bKill;
        /// <summary>
        /// True when the dialog edits a new project. Only then, and only when the Project table has
        /// a Metric column, do the unit radio buttons stay enabled after Load.
        /// </summary>
        private readonly bool _bNewProject;

        /// <summary>
        /// Project being edited. StrLocation is the folder GetSavePath checks for project-level
        /// cover images, and StrName is compared with the name box in tbProjectName_Validating and
        /// cbOk_Click.
        /// </summary>
        private Utils.ProjectDetails _prj;
		private TabControl _tabControl1;
		private TabPage _tabPage1;
        private RadioButton _rbUnitImperial;
        private RadioButton _rbUnitMetric;
        private Label _label25;
        private Button _cbContractorManager;
        private RichTextBox _rtComments;
        private TextBox _tbProjectName;
        private Label _label4;
        private DateTimePicker _dtDate;
        private Label _label3;
        private ListBox _lbContractors;
        private Label _label2;
        private Label _label1;
        private TabPage _tabPage2;
        private Button _cbImportClient;
        private TextBox _tbClientFax;
        private TextBox _tbClientEmail;
        private TextBox _tbClientMobile;
        private TextBox _tbClientTel;
        private TextBox _tbClientZip;
        private TextBox _tbClientState;
        private TextBox _tbClientTown;
        private TextBox _tbClientLocation;
        private TextBox _tbClientContact;
        private Button _cbCopyFromSite;
        private Label _label14;
        private Label _label13;
        private Label _label12;
        private Label _label11;
        private Label _label10;
        private Label _label9;
        private Label _label8;
        private Label _label7;
        private Label _label6;
        private TabPage _tabPage3;
        private Button _cbSiteImport;
        private TextBox _tbSiteFax;
        private TextBox _tbSiteEmail;
        private TextBox _tbSiteMobile;
        private TextBox _tbSiteTel;
        private TextBox _tbSiteZip;
        private TextBox _tbSiteState;
        private TextBox _tbSiteTown;
        private TextBox _tbSiteLocation;
        private TextBox _tbSiteContact;
        private Button _cbCopyFromClient;
        private Label _label15;
        private Label _label16;
        private Label _label17;
        private Label _label18;
        private Label _label19;
        private Label _label20;
        private Label _label21;
        private Label _label22;
        private Label _label23;
        private TabPage _tabPageReportCover;
        private LinkLabel _llCoverPageStatus;
        private Label _label27;
        private Label _label26;
        private RadPictureBox _pbBackgroundImage;
        private Button _cbDeleteCoverBack;
        private Button _cbBrowseCoverBack;
        private RadPictureBox _pbCoverImage;
        private Button _cbDeleteCoverImage;
        private Button _cbBrowseCoverImage;
        private TextBox _tbClientName;
        private Label _label5;

        private TextBox _tbSiteName;
        private Label _label24;
        /// <summary>
        /// Optional street value. Load writes it into Site.Location and Shown writes it into the
        /// site street box. Null means no suggestion is applied.
        /// </summary>
        private string _siteStreetSuggestedValue;
        /// <summary>
        /// Optional town value, applied to Site.City and the site town box in the same way as the
        /// street value.
        /// </summary>
        private string _siteTownSuggestedValue;

        /// <summary>
        /// Only stores its arguments and fills the name box, because the bindings need the DataSet
        /// that Load creates. Changes made later, such as a new name, go to the _prj field and are
        /// read back through Project.
        /// </summary>
        public FrmProjectManager(ref Utils.ProjectDetails prj, bool bNewProject, string siteStreet = null, string siteTown = null)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _prj = prj;

            _bNewProject = bNewProject;
            // The name box starts with the current name, so tbProjectName_Validating accepts it
            // unchanged and cbOk_Click skips the rename unless it is edited.
            _tbProjectName.Text = prj.StrName;
            _siteStreetSuggestedValue = siteStreet;
            _siteTownSuggestedValue = siteTown;
            // A project with exactly this name gets a disabled name box, so it cannot be renamed
            // from this dialog.
            if (prj.StrName == "Metric Demo Project")
            {
                _tbProjectName.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the _prj field, whose StrName holds the new name after a successful rename in
        /// cbOk_Click.
        /// </summary>
        public Utils.ProjectDetails Project
        {
            get { return _prj; }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when the call comes
			// from finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmProjectManager));
            this._cbCancel = new System.Windows.Forms.Button();
            this._cbOk = new System.Windows.Forms.Button();
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._tabPageReportCover = new System.Windows.Forms.TabPage();
            this._llCoverPageStatus = new System.Windows.Forms.LinkLabel();
            this._label27 = new System.Windows.Forms.Label();
            this._label26 = new System.Windows.Forms.Label();
            this._pbBackgroundImage = new Telerik.WinControls.UI.RadPictureBox();
            this._cbDeleteCoverBack = new System.Windows.Forms.Button();
            this._cbBrowseCoverBack = new System.Windows.Forms.Button();
            this._pbCoverImage = new Telerik.WinControls.UI.RadPictureBox();
            this._cbDeleteCoverImage = new System.Windows.Forms.Button();
            this._cbBrowseCoverImage = new System.Windows.Forms.Button();
            this._tabPage3 = new System.Windows.Forms.TabPage();
            this._tbSiteName = new System.Windows.Forms.TextBox();
            this._label24 = new System.Windows.Forms.Label();
            this._cbSiteImport = new System.Windows.Forms.Button();
            this._tbSiteFax = new System.Windows.Forms.TextBox();
            this._tbSiteEmail = new System.Windows.Forms.TextBox();
            this._tbSiteMobile = new System.Windows.Forms.TextBox();
            this._tbSiteTel = new System.Windows.Forms.TextBox();
            this._tbSiteZip = new System.Windows.Forms.TextBox();
            this._tbSiteState = new System.Windows.Forms.TextBox();
            this._tbSiteTown = new System.Windows.Forms.TextBox();
            this._tbSiteLocation = new System.Windows.Forms.TextBox();
            this._tbSiteContact = new System.Windows.Forms.TextBox();
            this._cbCopyFromClient = new System.Windows.Forms.Button();
            this._label15 = new System.Windows.Forms.Label();
            this._label16 = new System.Windows.Forms.Label();
            this._label17 = new System.Windows.Forms.Label();
            this._label18 = new System.Windows.Forms.Label();
            this._label19 = new System.Windows.Forms.Label();
            this._label20 = new System.Windows.Forms.Label();
            this._label21 = new System.Windows.Forms.Label();
            this._label22 = new System.Windows.Forms.Label();
            this._label23 = new System.Windows.Forms.Label();
            this._tabPage2 = new System.Windows.Forms.TabPage();
            this._tbClientName = new System.Windows.Forms.TextBox();
            this._label5 = new System.Windows.Forms.Label();
            this._cbImportClient = new System.Windows.Forms.Button();
            this._tbClientFax = new System.Windows.Forms.TextBox();
            this._tbClientEmail = new System.Windows.Forms.TextBox();
            this._tbClientMobile = new System.Windows.Forms.TextBox();
            this._tbClientTel = new System.Windows.Forms.TextBox();
            this._tbClientZip = new System.Windows.Forms.TextBox();
            this._tbClientState = new System.Windows.Forms.TextBox();
            this._tbClientTown = new System.Windows.Forms.TextBox();
            this._tbClientLocation = new System.Windows.Forms.TextBox();
            this._tbClientContact = new System.Windows.Forms.TextBox();
            this._cbCopyFromSite = new System.Windows.Forms.Button();
            this._label14 = new System.Windows.Forms.Label();
            this._label13 = new System.Windows.Forms.Label();
            this._label12 = new System.Windows.Forms.Label();
            this._label11 = new System.Windows.Forms.Label();
            this._label10 = new System.Windows.Forms.Label();
            this._label9 = new System.Windows.Forms.Label();
            this._label8 = new System.Windows.Forms.Label();
            this._label7 = new System.Windows.Forms.Label();
            this._label6 = new System.Windows.Forms.Label();
            this._tabPage1 = new System.Windows.Forms.TabPage();
            this._rbUnitImperial = new System.Windows.Forms.RadioButton();
            this._rbUnitMetric = new System.Windows.Forms.RadioButton();
            this._label25 = new System.Windows.Forms.Label();
            this._cbContractorManager = new System.Windows.Forms.Button();
            this._rtComments = new System.Windows.Forms.RichTextBox();
            this._tbProjectName = new System.Windows.Forms.TextBox();
            this._label4 = new System.Windows.Forms.Label();
            this._dtDate = new System.Windows.Forms.DateTimePicker();
            this._label3 = new System.Windows.Forms.Label();
            this._lbContractors = new System.Windows.Forms.ListBox();
            this._label2 = new System.Windows.Forms.Label();
            this._label1 = new System.Windows.Forms.Label();
            this._tabControl1 = new System.Windows.Forms.TabControl();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider1)).BeginInit();
            this._tabPageReportCover.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbBackgroundImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbCoverImage)).BeginInit();
            this._tabPage3.SuspendLayout();
            this._tabPage2.SuspendLayout();
            this._tabPage1.SuspendLayout();
            this._tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cbCancel
            // 
            this._cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCancel.Location = new System.Drawing.Point(432, 320);
            this._cbCancel.Name = "_cbCancel";
            this._cbCancel.Size = new System.Drawing.Size(75, 23);
            this._cbCancel.TabIndex = 1;
            this._cbCancel.Text = "&Cancel";
            // 
            // _cbOk
            // 
            this._cbOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbOk.Location = new System.Drawing.Point(336, 320);
            this._cbOk.Name = "_cbOk";
            this._cbOk.Size = new System.Drawing.Size(75, 23);
            this._cbOk.TabIndex = 2;
            this._cbOk.Text = "&Ok";
            this._cbOk.Click += new System.EventHandler(this.cbOk_Click);
            // 
            // _pictureBox1
            // 
            this._pictureBox1.Image = global::Lorvolia.Properties.Resources.lorvolia300;
            this._pictureBox1.Location = new System.Drawing.Point(16, 304);
            this._pictureBox1.Name = "_pictureBox1";
            this._pictureBox1.Size = new System.Drawing.Size(187, 50);
            this._pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._pictureBox1.TabIndex = 9;
            this._pictureBox1.TabStop = false;
            // 
            // _errorProvider1
            // 
            this._errorProvider1.ContainerControl = this;
            // 
            // _tabPageReportCover
            // 
            this._tabPageReportCover.Controls.Add(this._llCoverPageStatus);
            this._tabPageReportCover.Controls.Add(this._label27);
            this._tabPageReportCover.Controls.Add(this._label26);
            this._tabPageReportCover.Controls.Add(this._pbBackgroundImage);
            this._tabPageReportCover.Controls.Add(this._cbDeleteCoverBack);
            this._tabPageReportCover.Controls.Add(this._cbBrowseCoverBack);
            this._tabPageReportCover.Controls.Add(this._pbCoverImage);
            this._tabPageReportCover.Controls.Add(this._cbDeleteCoverImage);
            this._tabPageReportCover.Controls.Add(this._cbBrowseCoverImage);
            this._tabPageReportCover.Location = new System.Drawing.Point(4, 22);
            this._tabPageReportCover.Name = "_tabPageReportCover";
            this._tabPageReportCover.Padding = new System.Windows.Forms.Padding(3);
            this._tabPageReportCover.Size = new System.Drawing.Size(488, 262);
            this._tabPageReportCover.TabIndex = 5;
            this._tabPageReportCover.Text = "Report Cover Page";
            this._tabPageReportCover.UseVisualStyleBackColor = true;
            // 
            // _llCoverPageStatus
            // 
            this._llCoverPageStatus.AutoSize = true;
            this._llCoverPageStatus.Location = new System.Drawing.Point(8, 6);
            this._llCoverPageStatus.Name = "_llCoverPageStatus";
            this._llCoverPageStatus.Size = new System.Drawing.Size(291, 13);
            this._llCoverPageStatus.TabIndex = 53;
            this._llCoverPageStatus.TabStop = true;
            this._llCoverPageStatus.Text = "Editing images here will only affect the currently open project";
            // 
            // _label27
            // 
            this._label27.AutoSize = true;
            this._label27.Location = new System.Drawing.Point(275, 24);
            this._label27.Name = "_label27";
            this._label27.Size = new System.Drawing.Size(96, 13);
            this._label27.TabIndex = 52;
            this._label27.Text = "Cover Background";
            // 
            // _label26
            // 
            this._label26.AutoSize = true;
            this._label26.Location = new System.Drawing.Point(7, 24);
            this._label26.Name = "_label26";
            this._label26.Size = new System.Drawing.Size(67, 13);
            this._label26.TabIndex = 51;
            this._label26.Text = "Cover Image";
            // 
            // _pbBackgroundImage
            // 
            this._pbBackgroundImage.BackColor = System.Drawing.SystemColors.Control;
            this._pbBackgroundImage.Location = new System.Drawing.Point(278, 64);
            this._pbBackgroundImage.Margin = new System.Windows.Forms.Padding(4);
            this._pbBackgroundImage.Name = "_pbBackgroundImage";
            this._pbBackgroundImage.Size = new System.Drawing.Size(203, 150);
            this._pbBackgroundImage.TabIndex = 48;
            this._pbBackgroundImage.TabStop = false;
            // 
            // _cbDeleteCoverBack
            // 
            this._cbDeleteCoverBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDeleteCoverBack.Location = new System.Drawing.Point(407, 221);
            this._cbDeleteCoverBack.Name = "_cbDeleteCoverBack";
            this._cbDeleteCoverBack.Size = new System.Drawing.Size(75, 23);
            this._cbDeleteCoverBack.TabIndex = 50;
            this._cbDeleteCoverBack.Text = "&Delete";
            this._cbDeleteCoverBack.Click += new System.EventHandler(this.cbDeleteCoverBack_Click);
            // 
            // _cbBrowseCoverBack
            // 
            this._cbBrowseCoverBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbBrowseCoverBack.Location = new System.Drawing.Point(275, 221);
            this._cbBrowseCoverBack.Name = "_cbBrowseCoverBack";
            this._cbBrowseCoverBack.Size = new System.Drawing.Size(75, 23);
            this._cbBrowseCoverBack.TabIndex = 49;
            this._cbBrowseCoverBack.Text = "&Browse";
            this._cbBrowseCoverBack.Click += new System.EventHandler(this.cbBrowseCoverBack_Click);
            // 
            // _pbCoverImage
            // 
            this._pbCoverImage.BackColor = System.Drawing.SystemColors.Control;
            this._pbCoverImage.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this._pbCoverImage.Location = new System.Drawing.Point(9, 64);
            this._pbCoverImage.Margin = new System.Windows.Forms.Padding(4);
            this._pbCoverImage.Name = "_pbCoverImage";
            this._pbCoverImage.Size = new System.Drawing.Size(204, 150);
            this._pbCoverImage.TabIndex = 45;
            this._pbCoverImage.TabStop = false;
            // 
            // _cbDeleteCoverImage
            // 
            this._cbDeleteCoverImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbDeleteCoverImage.Location = new System.Drawing.Point(138, 221);
            this._cbDeleteCoverImage.Name = "_cbDeleteCoverImage";
            this._cbDeleteCoverImage.Size = new System.Drawing.Size(75, 23);
            this._cbDeleteCoverImage.TabIndex = 47;
            this._cbDeleteCoverImage.Text = "&Delete";
            this._cbDeleteCoverImage.Click += new System.EventHandler(this.cbDeleteCoverImage_Click);
            // 
            // _cbBrowseCoverImage
            // 
            this._cbBrowseCoverImage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbBrowseCoverImage.Location = new System.Drawing.Point(6, 221);
            this._cbBrowseCoverImage.Name = "_cbBrowseCoverImage";
            this._cbBrowseCoverImage.Size = new System.Drawing.Size(75, 23);
            this._cbBrowseCoverImage.TabIndex = 46;
            this._cbBrowseCoverImage.Text = "&Browse";
            this._cbBrowseCoverImage.Click += new System.EventHandler(this.cbBrowseCoverImage_Click);
            // 
            // _tabPage3
            // 
            this._tabPage3.Controls.Add(this._tbSiteName);
            this._tabPage3.Controls.Add(this._label24);
            this._tabPage3.Controls.Add(this._cbSiteImport);
            this._tabPage3.Controls.Add(this._tbSiteFax);
            this._tabPage3.Controls.Add(this._tbSiteEmail);
            this._tabPage3.Controls.Add(this._tbSiteMobile);
            this._tabPage3.Controls.Add(this._tbSiteTel);
            this._tabPage3.Controls.Add(this._tbSiteZip);
            this._tabPage3.Controls.Add(this._tbSiteState);
            this._tabPage3.Controls.Add(this._tbSiteTown);
            this._tabPage3.Controls.Add(this._tbSiteLocation);
            this._tabPage3.Controls.Add(this._tbSiteContact);
            this._tabPage3.Controls.Add(this._cbCopyFromClient);
            this._tabPage3.Controls.Add(this._label15);
            this._tabPage3.Controls.Add(this._label16);
            this._tabPage3.Controls.Add(this._label17);
            this._tabPage3.Controls.Add(this._label18);
            this._tabPage3.Controls.Add(this._label19);
            this._tabPage3.Controls.Add(this._label20);
            this._tabPage3.Controls.Add(this._label21);
            this._tabPage3.Controls.Add(this._label22);
            this._tabPage3.Controls.Add(this._label23);
            this._tabPage3.Location = new System.Drawing.Point(4, 22);
            this._tabPage3.Name = "_tabPage3";
            this._tabPage3.Size = new System.Drawing.Size(488, 262);
            this._tabPage3.TabIndex = 2;
            this._tabPage3.Text = "Site";
            // 
            // _tbSiteName
            // 
            this._tbSiteName.Location = new System.Drawing.Point(112, 12);
            this._tbSiteName.MaxLength = 50;
            this._tbSiteName.Name = "_tbSiteName";
            this._tbSiteName.Size = new System.Drawing.Size(224, 20);
            this._tbSiteName.TabIndex = 44;
            this._tbSiteName.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _label24
            // 
            this._label24.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label24.Location = new System.Drawing.Point(8, 13);
            this._label24.Name = "_label24";
            this._label24.Size = new System.Drawing.Size(100, 23);
            this._label24.TabIndex = 43;
            this._label24.Text = "Site Name";
            // 
            // _cbSiteImport
            // 
            this._cbSiteImport.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbSiteImport.Location = new System.Drawing.Point(344, 40);
            this._cbSiteImport.Name = "_cbSiteImport";
            this._cbSiteImport.Size = new System.Drawing.Size(136, 23);
            this._cbSiteImport.TabIndex = 42;
            this._cbSiteImport.Text = "Import";
            this._cbSiteImport.Click += new System.EventHandler(this.cbSiteImport_Click);
            // 
            // _tbSiteFax
            // 
            this._tbSiteFax.Location = new System.Drawing.Point(112, 232);
            this._tbSiteFax.MaxLength = 50;
            this._tbSiteFax.Name = "_tbSiteFax";
            this._tbSiteFax.Size = new System.Drawing.Size(224, 20);
            this._tbSiteFax.TabIndex = 41;
            this._tbSiteFax.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteFax.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbSiteEmail
            // 
            this._tbSiteEmail.Location = new System.Drawing.Point(112, 208);
            this._tbSiteEmail.MaxLength = 50;
            this._tbSiteEmail.Name = "_tbSiteEmail";
            this._tbSiteEmail.Size = new System.Drawing.Size(224, 20);
            this._tbSiteEmail.TabIndex = 40;
            this._tbSiteEmail.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteEmail.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbSiteMobile
            // 
            this._tbSiteMobile.Location = new System.Drawing.Point(112, 184);
            this._tbSiteMobile.MaxLength = 50;
            this._tbSiteMobile.Name = "_tbSiteMobile";
            this._tbSiteMobile.Size = new System.Drawing.Size(224, 20);
            this._tbSiteMobile.TabIndex = 39;
            this._tbSiteMobile.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteMobile.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbSiteTel
            // 
            this._tbSiteTel.Location = new System.Drawing.Point(112, 160);
            this._tbSiteTel.MaxLength = 50;
            this._tbSiteTel.Name = "_tbSiteTel";
            this._tbSiteTel.Size = new System.Drawing.Size(224, 20);
            this._tbSiteTel.TabIndex = 38;
            this._tbSiteTel.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteTel.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbSiteZip
            // 
            this._tbSiteZip.Location = new System.Drawing.Point(112, 136);
            this._tbSiteZip.MaxLength = 50;
            this._tbSiteZip.Name = "_tbSiteZip";
            this._tbSiteZip.Size = new System.Drawing.Size(224, 20);
            this._tbSiteZip.TabIndex = 37;
            this._tbSiteZip.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteZip.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbSiteState
            // 
            this._tbSiteState.Location = new System.Drawing.Point(112, 112);
            this._tbSiteState.MaxLength = 50;
            this._tbSiteState.Name = "_tbSiteState";
            this._tbSiteState.Size = new System.Drawing.Size(224, 20);
            this._tbSiteState.TabIndex = 36;
            this._tbSiteState.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteState.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbSiteTown
            // 
            this._tbSiteTown.Location = new System.Drawing.Point(112, 88);
            this._tbSiteTown.MaxLength = 50;
            this._tbSiteTown.Name = "_tbSiteTown";
            this._tbSiteTown.Size = new System.Drawing.Size(224, 20);
            this._tbSiteTown.TabIndex = 35;
            this._tbSiteTown.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteTown.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbSiteLocation
            // 
            this._tbSiteLocation.Location = new System.Drawing.Point(112, 64);
            this._tbSiteLocation.MaxLength = 50;
            this._tbSiteLocation.Name = "_tbSiteLocation";
            this._tbSiteLocation.Size = new System.Drawing.Size(224, 20);
            this._tbSiteLocation.TabIndex = 34;
            this._tbSiteLocation.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteLocation.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbSiteContact
            // 
            this._tbSiteContact.Location = new System.Drawing.Point(112, 37);
            this._tbSiteContact.MaxLength = 50;
            this._tbSiteContact.Name = "_tbSiteContact";
            this._tbSiteContact.Size = new System.Drawing.Size(224, 20);
            this._tbSiteContact.TabIndex = 33;
            this._tbSiteContact.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbSiteContact.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _cbCopyFromClient
            // 
            this._cbCopyFromClient.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCopyFromClient.Location = new System.Drawing.Point(344, 8);
            this._cbCopyFromClient.Name = "_cbCopyFromClient";
            this._cbCopyFromClient.Size = new System.Drawing.Size(136, 23);
            this._cbCopyFromClient.TabIndex = 31;
            this._cbCopyFromClient.Text = "Copy From Client";
            this._cbCopyFromClient.Click += new System.EventHandler(this.cbCopyFromClient_Click);
            // 
            // _label15
            // 
            this._label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label15.Location = new System.Drawing.Point(8, 136);
            this._label15.Name = "_label15";
            this._label15.Size = new System.Drawing.Size(100, 23);
            this._label15.TabIndex = 30;
            this._label15.Text = "Zip/Postcode";
            // 
            // _label16
            // 
            this._label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label16.Location = new System.Drawing.Point(8, 64);
            this._label16.Name = "_label16";
            this._label16.Size = new System.Drawing.Size(100, 23);
            this._label16.TabIndex = 29;
            this._label16.Text = "Street Address";
            // 
            // _label17
            // 
            this._label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label17.Location = new System.Drawing.Point(8, 232);
            this._label17.Name = "_label17";
            this._label17.Size = new System.Drawing.Size(100, 23);
            this._label17.TabIndex = 28;
            this._label17.Text = "Fax";
            // 
            // _label18
            // 
            this._label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label18.Location = new System.Drawing.Point(8, 184);
            this._label18.Name = "_label18";
            this._label18.Size = new System.Drawing.Size(100, 23);
            this._label18.TabIndex = 27;
            this._label18.Text = "Mobile";
            // 
            // _label19
            // 
            this._label19.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label19.Location = new System.Drawing.Point(8, 112);
            this._label19.Name = "_label19";
            this._label19.Size = new System.Drawing.Size(100, 23);
            this._label19.TabIndex = 26;
            this._label19.Text = "State/Region";
            // 
            // _label20
            // 
            this._label20.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label20.Location = new System.Drawing.Point(8, 160);
            this._label20.Name = "_label20";
            this._label20.Size = new System.Drawing.Size(100, 23);
            this._label20.TabIndex = 25;
            this._label20.Text = "Telephone";
            // 
            // _label21
            // 
            this._label21.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label21.Location = new System.Drawing.Point(8, 88);
            this._label21.Name = "_label21";
            this._label21.Size = new System.Drawing.Size(100, 23);
            this._label21.TabIndex = 24;
            this._label21.Text = "Town/City";
            // 
            // _label22
            // 
            this._label22.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label22.Location = new System.Drawing.Point(8, 208);
            this._label22.Name = "_label22";
            this._label22.Size = new System.Drawing.Size(100, 23);
            this._label22.TabIndex = 23;
            this._label22.Text = "Email";
            // 
            // _label23
            // 
            this._label23.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label23.Location = new System.Drawing.Point(8, 39);
            this._label23.Name = "_label23";
            this._label23.Size = new System.Drawing.Size(100, 23);
            this._label23.TabIndex = 22;
            this._label23.Text = "Contact";
            // 
            // _tabPage2
            // 
            this._tabPage2.BackColor = System.Drawing.SystemColors.ControlLight;
            this._tabPage2.Controls.Add(this._tbClientName);
            this._tabPage2.Controls.Add(this._label5);
            this._tabPage2.Controls.Add(this._cbImportClient);
            this._tabPage2.Controls.Add(this._tbClientFax);
            this._tabPage2.Controls.Add(this._tbClientEmail);
            this._tabPage2.Controls.Add(this._tbClientMobile);
            this._tabPage2.Controls.Add(this._tbClientTel);
            this._tabPage2.Controls.Add(this._tbClientZip);
            this._tabPage2.Controls.Add(this._tbClientState);
            this._tabPage2.Controls.Add(this._tbClientTown);
            this._tabPage2.Controls.Add(this._tbClientLocation);
            this._tabPage2.Controls.Add(this._tbClientContact);
            this._tabPage2.Controls.Add(this._cbCopyFromSite);
            this._tabPage2.Controls.Add(this._label14);
            this._tabPage2.Controls.Add(this._label13);
            this._tabPage2.Controls.Add(this._label12);
            this._tabPage2.Controls.Add(this._label11);
            this._tabPage2.Controls.Add(this._label10);
            this._tabPage2.Controls.Add(this._label9);
            this._tabPage2.Controls.Add(this._label8);
            this._tabPage2.Controls.Add(this._label7);
            this._tabPage2.Controls.Add(this._label6);
            this._tabPage2.Location = new System.Drawing.Point(4, 22);
            this._tabPage2.Name = "_tabPage2";
            this._tabPage2.Size = new System.Drawing.Size(488, 262);
            this._tabPage2.TabIndex = 1;
            this._tabPage2.Text = "Client";
            // 
            // _tbClientName
            // 
            this._tbClientName.Location = new System.Drawing.Point(112, 16);
            this._tbClientName.MaxLength = 50;
            this._tbClientName.Name = "_tbClientName";
            this._tbClientName.Size = new System.Drawing.Size(224, 20);
            this._tbClientName.TabIndex = 23;
            this._tbClientName.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _label5
            // 
            this._label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label5.Location = new System.Drawing.Point(8, 13);
            this._label5.Name = "_label5";
            this._label5.Size = new System.Drawing.Size(100, 23);
            this._label5.TabIndex = 22;
            this._label5.Text = "Client Name";
            // 
            // _cbImportClient
            // 
            this._cbImportClient.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbImportClient.Location = new System.Drawing.Point(344, 40);
            this._cbImportClient.Name = "_cbImportClient";
            this._cbImportClient.Size = new System.Drawing.Size(136, 23);
            this._cbImportClient.TabIndex = 21;
            this._cbImportClient.Text = "Import";
            this._cbImportClient.Click += new System.EventHandler(this.cbSiteImport_Click);
            // 
            // _tbClientFax
            // 
            this._tbClientFax.Location = new System.Drawing.Point(112, 232);
            this._tbClientFax.MaxLength = 50;
            this._tbClientFax.Name = "_tbClientFax";
            this._tbClientFax.Size = new System.Drawing.Size(224, 20);
            this._tbClientFax.TabIndex = 20;
            this._tbClientFax.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientFax.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbClientEmail
            // 
            this._tbClientEmail.Location = new System.Drawing.Point(112, 208);
            this._tbClientEmail.MaxLength = 50;
            this._tbClientEmail.Name = "_tbClientEmail";
            this._tbClientEmail.Size = new System.Drawing.Size(224, 20);
            this._tbClientEmail.TabIndex = 19;
            this._tbClientEmail.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientEmail.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbClientMobile
            // 
            this._tbClientMobile.Location = new System.Drawing.Point(112, 184);
            this._tbClientMobile.MaxLength = 50;
            this._tbClientMobile.Name = "_tbClientMobile";
            this._tbClientMobile.Size = new System.Drawing.Size(224, 20);
            this._tbClientMobile.TabIndex = 18;
            this._tbClientMobile.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientMobile.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbClientTel
            // 
            this._tbClientTel.Location = new System.Drawing.Point(112, 160);
            this._tbClientTel.MaxLength = 50;
            this._tbClientTel.Name = "_tbClientTel";
            this._tbClientTel.Size = new System.Drawing.Size(224, 20);
            this._tbClientTel.TabIndex = 17;
            this._tbClientTel.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientTel.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbClientZip
            // 
            this._tbClientZip.Location = new System.Drawing.Point(112, 136);
            this._tbClientZip.MaxLength = 50;
            this._tbClientZip.Name = "_tbClientZip";
            this._tbClientZip.Size = new System.Drawing.Size(224, 20);
            this._tbClientZip.TabIndex = 16;
            this._tbClientZip.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientZip.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbClientState
            // 
            this._tbClientState.Location = new System.Drawing.Point(112, 112);
            this._tbClientState.MaxLength = 50;
            this._tbClientState.Name = "_tbClientState";
            this._tbClientState.Size = new System.Drawing.Size(224, 20);
            this._tbClientState.TabIndex = 15;
            this._tbClientState.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientState.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbClientTown
            // 
            this._tbClientTown.Location = new System.Drawing.Point(112, 88);
            this._tbClientTown.MaxLength = 50;
            this._tbClientTown.Name = "_tbClientTown";
            this._tbClientTown.Size = new System.Drawing.Size(224, 20);
            this._tbClientTown.TabIndex = 14;
            this._tbClientTown.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientTown.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbClientLocation
            // 
            this._tbClientLocation.Location = new System.Drawing.Point(112, 64);
            this._tbClientLocation.MaxLength = 50;
            this._tbClientLocation.Name = "_tbClientLocation";
            this._tbClientLocation.Size = new System.Drawing.Size(224, 20);
            this._tbClientLocation.TabIndex = 13;
            this._tbClientLocation.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientLocation.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _tbClientContact
            // 
            this._tbClientContact.Location = new System.Drawing.Point(112, 39);
            this._tbClientContact.MaxLength = 50;
            this._tbClientContact.Name = "_tbClientContact";
            this._tbClientContact.Size = new System.Drawing.Size(224, 20);
            this._tbClientContact.TabIndex = 12;
            this._tbClientContact.TextChanged += new System.EventHandler(this.allTextBoxes_TextChanged);
            this._tbClientContact.Validating += new System.ComponentModel.CancelEventHandler(this.tbAll_Validating);
            // 
            // _cbCopyFromSite
            // 
            this._cbCopyFromSite.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbCopyFromSite.Location = new System.Drawing.Point(344, 8);
            this._cbCopyFromSite.Name = "_cbCopyFromSite";
            this._cbCopyFromSite.Size = new System.Drawing.Size(136, 23);
            this._cbCopyFromSite.TabIndex = 10;
            this._cbCopyFromSite.Text = "Copy From Site";
            this._cbCopyFromSite.Click += new System.EventHandler(this.cbCopyFromSite_Click);
            // 
            // _label14
            // 
            this._label14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label14.Location = new System.Drawing.Point(8, 136);
            this._label14.Name = "_label14";
            this._label14.Size = new System.Drawing.Size(100, 23);
            this._label14.TabIndex = 9;
            this._label14.Text = "Zip/Postcode";
            // 
            // _label13
            // 
            this._label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label13.Location = new System.Drawing.Point(8, 64);
            this._label13.Name = "_label13";
            this._label13.Size = new System.Drawing.Size(100, 23);
            this._label13.TabIndex = 8;
            this._label13.Text = "Street Address";
            // 
            // _label12
            // 
            this._label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label12.Location = new System.Drawing.Point(8, 232);
            this._label12.Name = "_label12";
            this._label12.Size = new System.Drawing.Size(100, 23);
            this._label12.TabIndex = 7;
            this._label12.Text = "Fax";
            // 
            // _label11
            // 
            this._label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label11.Location = new System.Drawing.Point(8, 184);
            this._label11.Name = "_label11";
            this._label11.Size = new System.Drawing.Size(100, 23);
            this._label11.TabIndex = 6;
            this._label11.Text = "Mobile";
            // 
            // _label10
            // 
            this._label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label10.Location = new System.Drawing.Point(8, 112);
            this._label10.Name = "_label10";
            this._label10.Size = new System.Drawing.Size(100, 23);
            this._label10.TabIndex = 5;
            this._label10.Text = "State/Region";
            // 
            // _label9
            // 
            this._label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label9.Location = new System.Drawing.Point(8, 160);
            this._label9.Name = "_label9";
            this._label9.Size = new System.Drawing.Size(100, 23);
            this._label9.TabIndex = 4;
            this._label9.Text = "Telephone";
            // 
            // _label8
            // 
            this._label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label8.Location = new System.Drawing.Point(8, 88);
            this._label8.Name = "_label8";
            this._label8.Size = new System.Drawing.Size(100, 23);
            this._label8.TabIndex = 3;
            this._label8.Text = "Town/City";
            // 
            // _label7
            // 
            this._label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label7.Location = new System.Drawing.Point(8, 208);
            this._label7.Name = "_label7";
            this._label7.Size = new System.Drawing.Size(100, 23);
            this._label7.TabIndex = 2;
            this._label7.Text = "Email";
            // 
            // _label6
            // 
            this._label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label6.Location = new System.Drawing.Point(8, 39);
            this._label6.Name = "_label6";
            this._label6.Size = new System.Drawing.Size(100, 23);
            this._label6.TabIndex = 1;
            this._label6.Text = "Contact";
            // 
            // _tabPage1
            // 
            this._tabPage1.BackColor = System.Drawing.SystemColors.ControlLight;
            this._tabPage1.Controls.Add(this._rbUnitImperial);
            this._tabPage1.Controls.Add(this._rbUnitMetric);
            this._tabPage1.Controls.Add(this._label25);
            this._tabPage1.Controls.Add(this._cbContractorManager);
            this._tabPage1.Controls.Add(this._rtComments);
            this._tabPage1.Controls.Add(this._tbProjectName);
            this._tabPage1.Controls.Add(this._label4);
            this._tabPage1.Controls.Add(this._dtDate);
            this._tabPage1.Controls.Add(this._label3);
            this._tabPage1.Controls.Add(this._lbContractors);
            this._tabPage1.Controls.Add(this._label2);
            this._tabPage1.Controls.Add(this._label1);
            this._tabPage1.Location = new System.Drawing.Point(4, 22);
            this._tabPage1.Name = "_tabPage1";
            this._tabPage1.Size = new System.Drawing.Size(488, 262);
            this._tabPage1.TabIndex = 0;
            this._tabPage1.Text = "Project";
            // 
            // _rbUnitImperial
            // 
            this._rbUnitImperial.AutoSize = true;
            this._rbUnitImperial.Enabled = false;
            this._rbUnitImperial.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rbUnitImperial.Location = new System.Drawing.Point(178, 39);
            this._rbUnitImperial.Name = "_rbUnitImperial";
            this._rbUnitImperial.Size = new System.Drawing.Size(67, 18);
            this._rbUnitImperial.TabIndex = 9;
            this._rbUnitImperial.Text = "Imperial";
            this._rbUnitImperial.UseVisualStyleBackColor = true;
            // 
            // _rbUnitMetric
            // 
            this._rbUnitMetric.AutoSize = true;
            this._rbUnitMetric.Checked = true;
            this._rbUnitMetric.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rbUnitMetric.Location = new System.Drawing.Point(112, 39);
            this._rbUnitMetric.Name = "_rbUnitMetric";
            this._rbUnitMetric.Size = new System.Drawing.Size(60, 18);
            this._rbUnitMetric.TabIndex = 8;
            this._rbUnitMetric.TabStop = true;
            this._rbUnitMetric.Text = "Metric";
            this._rbUnitMetric.UseVisualStyleBackColor = true;
            // 
            // _label25
            // 
            this._label25.AutoSize = true;
            this._label25.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label25.Location = new System.Drawing.Point(8, 37);
            this._label25.Name = "_label25";
            this._label25.Size = new System.Drawing.Size(31, 13);
            this._label25.TabIndex = 7;
            this._label25.Text = "Units";
            // 
            // _cbContractorManager
            // 
            this._cbContractorManager.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cbContractorManager.Location = new System.Drawing.Point(320, 139);
            this._cbContractorManager.Name = "_cbContractorManager";
            this._cbContractorManager.Size = new System.Drawing.Size(160, 23);
            this._cbContractorManager.TabIndex = 4;
            this._cbContractorManager.Text = "Contractor &Manager";
            this._cbContractorManager.Click += new System.EventHandler(this.cbContractManager_Click);
            // 
            // _rtComments
            // 
            this._rtComments.Location = new System.Drawing.Point(112, 178);
            this._rtComments.Name = "_rtComments";
            this._rtComments.Size = new System.Drawing.Size(368, 80);
            this._rtComments.TabIndex = 5;
            this._rtComments.Text = "";
            // 
            // _tbProjectName
            // 
            this._tbProjectName.Location = new System.Drawing.Point(112, 10);
            this._tbProjectName.Name = "_tbProjectName";
            this._tbProjectName.Size = new System.Drawing.Size(360, 20);
            this._tbProjectName.TabIndex = 1;
            this._tbProjectName.TabStop = false;
            this._tbProjectName.Validating += new System.ComponentModel.CancelEventHandler(this.tbProjectName_Validating);
            // 
            // _label4
            // 
            this._label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label4.Location = new System.Drawing.Point(8, 178);
            this._label4.Name = "_label4";
            this._label4.Size = new System.Drawing.Size(100, 23);
            this._label4.TabIndex = 6;
            this._label4.Text = "Comments";
            // 
            // _dtDate
            // 
            this._dtDate.Location = new System.Drawing.Point(112, 147);
            this._dtDate.Name = "_dtDate";
            this._dtDate.Size = new System.Drawing.Size(200, 20);
            this._dtDate.TabIndex = 3;
            // 
            // _label3
            // 
            this._label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label3.Location = new System.Drawing.Point(8, 147);
            this._label3.Name = "_label3";
            this._label3.Size = new System.Drawing.Size(100, 23);
            this._label3.TabIndex = 4;
            this._label3.Text = "Date";
            // 
            // _lbContractors
            // 
            this._lbContractors.Location = new System.Drawing.Point(112, 62);
            this._lbContractors.Name = "_lbContractors";
            this._lbContractors.Size = new System.Drawing.Size(368, 56);
            this._lbContractors.TabIndex = 2;
            this._lbContractors.SelectedIndexChanged += new System.EventHandler(this.lbContractors_SelectedIndexChanged);
            // 
            // _label2
            // 
            this._label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label2.Location = new System.Drawing.Point(8, 62);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(100, 23);
            this._label2.TabIndex = 1;
            this._label2.Text = "Contractor";
            // 
            // _label1
            // 
            this._label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._label1.Location = new System.Drawing.Point(8, 10);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(100, 23);
            this._label1.TabIndex = 0;
            this._label1.Text = "Project Name";
            // 
            // _tabControl1
            // 
            this._tabControl1.Controls.Add(this._tabPage1);
            this._tabControl1.Controls.Add(this._tabPage2);
            this._tabControl1.Controls.Add(this._tabPage3);
            this._tabControl1.Controls.Add(this._tabPageReportCover);
            this._tabControl1.Location = new System.Drawing.Point(16, 8);
            this._tabControl1.Name = "_tabControl1";
            this._tabControl1.SelectedIndex = 0;
            this._tabControl1.Size = new System.Drawing.Size(496, 288);
            this._tabControl1.TabIndex = 0;
            // 
            // FrmProjectManager
            // 
            this.AcceptButton = this._cbOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cbCancel;
            this.ClientSize = new System.Drawing.Size(516, 357);
            this.Controls.Add(this._pictureBox1);
            this.Controls.Add(this._cbOk);
            this.Controls.Add(this._cbCancel);
            this.Controls.Add(this._tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(536, 400);
            this.MinimumSize = new System.Drawing.Size(536, 400);
            this.Name = "FrmProjectManager";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.frmProjectManager_Activated);
            this.Load += new System.EventHandler(this.frmProjectManager_Load);
            this.Shown += new System.EventHandler(this.FrmProjectManager_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider1)).EndInit();
            this._tabPageReportCover.ResumeLayout(false);
            this._tabPageReportCover.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbBackgroundImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pbCoverImage)).EndInit();
            this._tabPage3.ResumeLayout(false);
            this._tabPage3.PerformLayout();
            this._tabPage2.ResumeLayout(false);
            this._tabPage2.PerformLayout();
            this._tabPage1.ResumeLayout(false);
            this._tabPage1.PerformLayout();
            this._tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Opens the contractor manager and then reloads the contractor list so the list box shows
		/// its edits.
		/// </summary>
		private void cbContractManager_Click(object sender, System.EventArgs e)
		{
			FrmContractManager frmCM = new FrmContractManager();
			// ShowDialog blocks until the contractor manager closes, so the reload below sees any
			// contractors added or removed there.
			frmCM.ShowDialog();
			// ArrayList raises no change notifications, so after reloading, the currency manager
			// must be refreshed for the list box to show added or removed contractors.
			DataManager.GetContractorCount(ref _alContractors);
			((CurrencyManager)BindingContext[_alContractors]).Refresh();
        }

		/// <summary>
		/// The order matters. The contractor list is bound first, the project data is read,
		/// suggested site values go into the row, the boxes are bound, then the units, the
		/// contractor selection and the images are set. A failure in any step before the images
		/// shows a message and marks the form to close.
		/// </summary>
		private void frmProjectManager_Load(object sender, System.EventArgs e)
		{
            try
            {
                // Fills the contractor list before it becomes the list box's DataSource.
                DataManager.GetContractorCount(ref _alContractors);
                _lbContractors.DataSource = _alContractors;
                // DisplayMember and ValueMember name properties of the contractor items.
                // SelectedValue, used in cbOk_Click, is therefore the contractor's index.
                _lbContractors.DisplayMember = "strName";
                _lbContractors.ValueMember = "nIndex";

                _dsProj = new DataSet();
                // A false return is turned into an exception, so the outer catch reports it and
                // sets _bKill.
                if (!DataManager.GetProjectSpecifics(_prj, ref _dsProj))
                {
                    throw new Exception("Database does not exist!");
                }

                // Suggested site values are written into the row before the boxes are bound, so
                // the bound boxes show them. This requires the Site table to have at least one
                // row.
                if (_siteTownSuggestedValue != null)
                {
                    _dsProj.Tables["Site"].Rows[0]["City"] = _siteTownSuggestedValue;
                }

                if (_siteStreetSuggestedValue != null)
                {
                    _dsProj.Tables["Site"].Rows[0]["Location"] = _siteStreetSuggestedValue;
                }

                // All Client bindings share one binding manager because they have the same data
                // source and table. The same holds for the Site bindings.
                _tbClientContact.DataBindings.Add("Text", _dsProj, "Client.Contact");
                // Each box shows the matching column of the first Client row. Because
                // tbAll_Validating ends the edit, a change reaches the row when focus leaves the
                // box.
                _tbClientEmail.DataBindings.Add("Text", _dsProj, "Client.Email");
                _tbClientFax.DataBindings.Add("Text", _dsProj, "Client.Fax");
                _tbClientLocation.DataBindings.Add("Text", _dsProj, "Client.Location");
                _tbClientMobile.DataBindings.Add("Text", _dsProj, "Client.Mobile");
                _tbClientName.DataBindings.Add("Text", _dsProj, "Client.Name");
                _tbClientState.DataBindings.Add("Text", _dsProj, "Client.State");
                _tbClientTel.DataBindings.Add("Text", _dsProj, "Client.Tel");
                _tbClientTown.DataBindings.Add("Text", _dsProj, "Client.City");
                _tbClientZip.DataBindings.Add("Text", _dsProj, "Client.Zip");

                // The Site boxes are bound to the first Site row in the same way. The town and
                // street boxes show the suggested values already written into that row.
                _tbSiteContact.DataBindings.Add("Text", _dsProj, "Site.Contact");
                _tbSiteEmail.DataBindings.Add("Text", _dsProj, "Site.Email");
                _tbSiteFax.DataBindings.Add("Text", _dsProj, "Site.Fax");
                _tbSiteLocation.DataBindings.Add("Text", _dsProj, "Site.Location");
                _tbSiteMobile.DataBindings.Add("Text", _dsProj, "Site.Mobile");
                _tbSiteName.DataBindings.Add("Text", _dsProj, "Site.Name");
                _tbSiteState.DataBindings.Add("Text", _dsProj, "Site.State");
                _tbSiteTel.DataBindings.Add("Text", _dsProj, "Site.Tel");
                _tbSiteTown.DataBindings.Add("Text", _dsProj, "Site.City");
                _tbSiteZip.DataBindings.Add("Text", _dsProj, "Site.Zip");

                // The date and comments are bound to the first Project row. They have no
                // Validating handler and are committed only in cbOk_Click.
                _dtDate.DataBindings.Add("Value", _dsProj, "Project.Date");
                _rtComments.DataBindings.Add("Text", _dsProj, "Project.Comments");

                // If the Project table has no Metric column, the project is always shown as metric
                // and the units cannot be changed.
                if (_dsProj.Tables["Project"].Columns.Contains("Metric"))
                {
                    // Imperial is checked first so that binding Metric to false still leaves one
                    // button checked. The two radio buttons share a container, so checking Metric
                    // clears Imperial.
                    _rbUnitImperial.Checked = true;
                    // Binds Checked to the Metric column. A true value checks Metric, and a false
                    // value leaves Imperial checked from the line above.
                    _rbUnitMetric.DataBindings.Add("Checked", _dsProj, "Project.Metric");
                    if (!_bNewProject)
                    {
                        // Shouldn't be able to change this afterwards
                        _rbUnitImperial.Enabled = false;
                        // For an existing project both buttons stay disabled, so the units read
                        // from the row cannot be changed.
                        _rbUnitMetric.Enabled = false;
                    }
                }
                else
                {
                    // Without a Metric column, metric is forced and both buttons are disabled
                    // whatever _bNewProject says.
                    _rbUnitMetric.Checked = true;
                    _rbUnitMetric.Enabled = false;
                    _rbUnitImperial.Enabled = false;
                }
                foreach (Utils.Contractor cont in _alContractors)
                {
                    // This compares the contractor index, as text, with the second column of the
                    // first Project row.
                    if (cont.NIndex.ToString() == _dsProj.Tables["Project"].Rows[0].ItemArray[1].ToString())
                    {
                        // The first match becomes the selection, and the loop stops there.
                        _lbContractors.SelectedItem = cont;
                        break;
                    }
                }
                // If no contractor matches, the first one is selected so that SelectedValue is set
                // when Ok is pressed.
                if (_lbContractors.SelectedIndex == -1 && _lbContractors.Items.Count > 0)
                {
                    // For example, with three contractors and no stored match, index 0 is
                    // selected. With an empty list nothing is selected and cbOk_Click leaves the
                    // Contractor column unchanged.
                    _lbContractors.SelectedIndex = 0;
                }
                // A broken image only produces a warning and leaves the dialog usable. Any earlier
                // failure goes to the outer catch instead.
                try
                {
                    // Cover Images
                    var fileName = Path.Combine(GetSavePath(), "coverimage.png");
                    if (File.Exists(fileName))
                    {
                        // The file is read into memory rather than opened with Image.FromFile, so
                        // no handle stays open on it and Delete or Browse can later replace the
                        // file. The MemoryStream must stay alive as long as the Image, because
                        // GDI+ reads from it lazily.
                        var buff = File.ReadAllBytes(fileName);
                        var ms = new MemoryStream(buff);
                        _pbCoverImage.Image = Image.FromStream(ms);
                    }

                    // The background image is read the same way from coverbackimage.png in the
                    // same folder. GetSavePath runs again here and updates the status link again.
                    var backFileName = Path.Combine(GetSavePath(), "coverbackimage.png");
                    if (File.Exists(backFileName))
                    {
                        var backBuff = File.ReadAllBytes(backFileName);
                        var backMs = new MemoryStream(backBuff);
                        _pbBackgroundImage.Image = Image.FromStream(backMs);
                    }
                }
                catch(Exception)
                {
                    // The message appears once even if both images fail. A cover image that has
                    // already loaded stays shown.
                    MessageBox.Show("One or more report cover page images associated with this project failed to load.\nIf you continue to face issues please remove them from the project using the report cover page tab (delete)");
                }
            }
            catch (Exception ex)
            {
                // ex.Message covers both the thrown "Database does not exist!" text and any
                // failure in the binding or contractor code above.
                MessageBox.Show("It was not possible to read the selected projects database : " + ex.Message);
                // Close is not called here. The flag is picked up in the Activated handler, so the
                // form finishes loading before it closes.
                _bKill = true;
            }
        }

		/// <summary>
		/// Commits pending edits, stores the contractor, saves the DataSet, renames the project if
		/// its name changed, then closes the form.
		/// </summary>
		private void cbOk_Click(object sender, System.EventArgs e)
		{
			// The date picker and comments box have no Validating handler. Their pending values
			// must be pushed into the row here, or they would not be saved.
			_dtDate.DataBindings["Value"].BindingManagerBase.EndCurrentEdit();
            _rtComments.DataBindings["Text"].BindingManagerBase.EndCurrentEdit();
			// SelectedValue is the selected contractor's index, written as text into the
			// Contractor column of the first Project row. With no selection the column keeps its
			// loaded value.
			if (_lbContractors.SelectedValue != null)
				_dsProj.Tables["Project"].Rows[0]["Contractor"] = _lbContractors.SelectedValue.ToString();
            
			try
			{
				// Writes _dsProj back for this project. A false return becomes an exception, so
				// the catch below shows it.
				if (!DataManager.UpdateProjectSpecifics(_prj, _dsProj))
				{
					throw new Exception("Database does not exist!");
				}
				// AcceptChanges runs only after the update reports success.
				_dsProj.AcceptChanges();
				// The rename happens only when the box text differs from the stored name. A name
				// that tbProjectName_Validating rejected cannot reach this point unless validation
				// was skipped.
				if (_tbProjectName.Text != _prj.StrName)
				{					
					// The rename runs after the data is saved. StrName is updated only if the
					// rename does not throw, so Project reflects the new name.
					DataManager.RenameProject(_prj, _tbProjectName.Text);
					_prj.StrName = _tbProjectName.Text;
				}
			}
			catch (Exception ex)
			{
				// Covers the save, AcceptChanges and the rename. If the save fails, the rename is
				// not attempted.
				MessageBox.Show("Changes may not have been saved : "+ex.Message);
			}
			// The dialog closes even when saving failed; the message box is the only sign of the
			// failure.
			Close();
		}

		/// <summary>
		/// Activated can fire many times, such as each time focus returns from a message box or a
		/// child dialog. It does nothing unless Load failed.
		/// </summary>
		private void frmProjectManager_Activated(object sender, System.EventArgs e)
		{
			// The form closes here rather than in Load when the project could not be read.
			if (_bKill) Close();
		}
		
		/// <summary>
		/// Wired to the TextChanged event of every contact box except the two name boxes, and it
		/// does nothing.
		/// </summary>
		private void allTextBoxes_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Leaving a contact box commits its text to the row immediately. Every box wired to this
		/// handler must have a Text binding, which Load adds.
		/// </summary>
		private void tbAll_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			((TextBox)sender).DataBindings["Text"].BindingManagerBase.EndCurrentEdit();
		}

		/// <summary>
		/// Copies every Site box into the matching Client box, name included, and commits the
		/// copies to the Client row.
		/// </summary>
		private void cbCopyFromSite_Click(object sender, System.EventArgs e)
		{
			_tbClientContact.Text = _tbSiteContact.Text;
			_tbClientEmail.Text = _tbSiteEmail.Text;
			_tbClientFax.Text = _tbSiteFax.Text;
			_tbClientLocation.Text = _tbSiteLocation.Text;
			_tbClientMobile.Text = _tbSiteMobile.Text;
			_tbClientName.Text = _tbSiteName.Text;
			_tbClientState.Text = _tbSiteState.Text;
			_tbClientTel.Text = _tbSiteTel.Text;
			_tbClientTown.Text = _tbSiteTown.Text;
			_tbClientZip.Text = _tbSiteZip.Text;
			// Setting Text alone does not reach the data row. Each Client binding writes its box
			// into the row, and ending the edit on their shared binding manager commits them.
			foreach (Binding b in _tbClientZip.DataBindings["Text"].BindingManagerBase.Bindings) b.WriteValue();
			_tbClientZip.DataBindings["Text"].BindingManagerBase.EndCurrentEdit();
		}

		/// <summary>
		/// Copies every Client box into the matching Site box and commits the copies to the Site
		/// row.
		/// </summary>
		private void cbCopyFromClient_Click(object sender, System.EventArgs e)
		{
			_tbSiteContact.Text = _tbClientContact.Text;
			_tbSiteEmail.Text = _tbClientEmail.Text;
			_tbSiteFax.Text = _tbClientFax.Text;
			_tbSiteLocation.Text = _tbClientLocation.Text;
			_tbSiteMobile.Text = _tbClientMobile.Text;
			_tbSiteName.Text = _tbClientName.Text;
			_tbSiteState.Text = _tbClientState.Text;
			_tbSiteTel.Text = _tbClientTel.Text;
			_tbSiteTown.Text = _tbClientTown.Text;
			_tbSiteZip.Text = _tbClientZip.Text;
			// The Site bindings are written and committed the same way.
			foreach (Binding b in _tbSiteZip.DataBindings["Text"].BindingManagerBase.Bindings) b.WriteValue();
			_tbSiteZip.DataBindings["Text"].BindingManagerBase.EndCurrentEdit();
		}

		/// <summary>
		/// Both Import buttons use this handler. The selected tab decides the target: index 1 fills
		/// Client, and any other tab fills Site and switches to the Site tab.
		/// </summary>
		private void cbSiteImport_Click(object sender, System.EventArgs e)
		{
            try
            {
                // The dialog starts in the folder returned by SaveLocation.SaveFolder("project")
                // and lists only .v55 files.
                OpenFileDialog dlg = new OpenFileDialog
                {
                    Title = "Select Lorvolia Project (*.v55)",
                    InitialDirectory = SaveLocation.SaveFolder("project"),
                    Filter = "LorvoLia Project' (*.v55)|*.v55;",
                    RestoreDirectory = true
                };
                try
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        string sLocation = Path.GetDirectoryName(dlg.FileName);
                        // For example, a chosen file "C:\Jobs\Alpha.v55" gives the location
                        // "C:\Jobs" and the name "Alpha".
                        string sName = Path.GetFileNameWithoutExtension(dlg.FileName);
                        // The other project is identified by its folder and its file name without
                        // the .v55 extension.
                        Utils.ProjectDetails prj =  new Utils.ProjectDetails { StrName = sName, StrLocation = sLocation };
                        DataSet ds = new DataSet();
                        // The return value is ignored. A project that cannot be read fails on the
                        // missing table or row below, and that exception is shown by the inner
                        // catch.
                        DataManager.GetProjectSpecifics(prj, ref ds);

                        // The tabs are added in the order Project, Client, Site, Report Cover, so
                        // index 1 is the Client tab.
                        if (_tabControl1.SelectedIndex == 1)
                        {
                            _tabControl1.SelectedIndex = 1;

                            // The values are copied from the first Client row of the chosen
                            // project. Null fields become empty text through ToString.
                            _tbClientContact.Text = ds.Tables["Client"].Rows[0]["Contact"].ToString();
                            _tbClientEmail.Text = ds.Tables["Client"].Rows[0]["Email"].ToString();
                            _tbClientFax.Text = ds.Tables["Client"].Rows[0]["Fax"].ToString();
                            _tbClientLocation.Text = ds.Tables["Client"].Rows[0]["Location"].ToString();
                            _tbClientMobile.Text = ds.Tables["Client"].Rows[0]["Mobile"].ToString();
                            _tbClientName.Text = ds.Tables["Client"].Rows[0]["Name"].ToString();
                            _tbClientState.Text = ds.Tables["Client"].Rows[0]["State"].ToString();
                            _tbClientTel.Text = ds.Tables["Client"].Rows[0]["Tel"].ToString();
                            _tbClientTown.Text = ds.Tables["Client"].Rows[0]["City"].ToString();
                            _tbClientZip.Text = ds.Tables["Client"].Rows[0]["Zip"].ToString();

                            // This writes the imported Client values into the row and commits
                            // them through the shared binding manager.
                            foreach (Binding b in _tbClientZip.DataBindings["Text"].BindingManagerBase.Bindings) b.WriteValue();
                            _tbClientZip.DataBindings["Text"].BindingManagerBase.EndCurrentEdit();
                        }
                        else
                        {
                            // Index 2 is the Site tab. It is selected before the values are copied
                            // so the user sees the imported site details.
                            _tabControl1.SelectedIndex = 2;

                            // The values are copied from the first Site row of the chosen project.
                            // A project without a Site table or row throws here, and the catch
                            // below reports it.
                            _tbSiteContact.Text = ds.Tables["Site"].Rows[0]["Contact"].ToString();
                            _tbSiteEmail.Text = ds.Tables["Site"].Rows[0]["Email"].ToString();
                            _tbSiteFax.Text = ds.Tables["Site"].Rows[0]["Fax"].ToString();
                            _tbSiteLocation.Text = ds.Tables["Site"].Rows[0]["Location"].ToString();
                            _tbSiteMobile.Text = ds.Tables["Site"].Rows[0]["Mobile"].ToString();
                            _tbSiteName.Text = ds.Tables["Site"].Rows[0]["Name"].ToString();
                            _tbSiteState.Text = ds.Tables["Site"].Rows[0]["State"].ToString();
                            _tbSiteTel.Text = ds.Tables["Site"].Rows[0]["Tel"].ToString();
                            _tbSiteTown.Text = ds.Tables["Site"].Rows[0]["City"].ToString();
                            _tbSiteZip.Text = ds.Tables["Site"].Rows[0]["Zip"].ToString();

                            // This writes the imported Site values into the row and commits them
                            // through the shared binding manager.
                            foreach (Binding b in _tbSiteZip.DataBindings["Text"].BindingManagerBase.Bindings) b.WriteValue();
                            _tbSiteZip.DataBindings["Text"].BindingManagerBase.EndCurrentEdit();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Lorvolia could not open the project : " + ex.Message);
                }
                // Runs after the import whether it succeeded, failed or was cancelled.
                WindowState = FormWindowState.Normal;
            }
            catch(Exception ex)
            {
                // Reached only by failures outside the inner try, such as building the dialog or
                // its initial folder.
                MessageBox.Show(ex.Message);
            }
		}

		/// <summary>
		/// Wired to the contractor list's SelectedIndexChanged and does nothing. The selection is
		/// read only in cbOk_Click.
		/// </summary>
		private void lbContractors_SelectedIndexChanged(object sender, System.EventArgs e)
		{
        }

		private void tbProjectName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox tb = (TextBox)sender;
			// The error is cleared first so that a corrected name removes the earlier message.
			_errorProvider1.SetError(tb, "");
			// An unchanged name is always accepted, even if it is shorter than 4 characters. A
			// changed name such as "abc" is rejected and focus stays in the box.
			if ((tb.Text != _prj.StrName) && (tb.Text.Length < 4))
			{
				e.Cancel = true;
				_errorProvider1.SetError(tb, "The project name must be at least 4 characters");
			}
		}

		/// <summary>
		/// Deletes coverimage.png from the folder GetSavePath picks and blanks the picture box.
		/// </summary>
		private void cbDeleteCoverImage_Click(object sender, System.EventArgs e)
		{
			// Nothing happens unless the file exists in the folder GetSavePath currently picks.
			if (File.Exists(Path.Combine(GetSavePath(),"coverimage.png")))
			{
				// Replace the displayed image first
				_pbCoverImage.Image = new Bitmap(_pbCoverImage.Width, _pbCoverImage.Height);
				// GetSavePath still finds the file in the same folder here, because the file is
				// deleted only after this call returns its path.
				File.Delete(Path.Combine(GetSavePath(), "coverimage.png"));
			}
			
		}

        /// <summary>
        /// Lets the user pick an image, resizes it and corrects its orientation, and saves it as
        /// coverimage.png in the folder GetSavePath picks if it is under the size limit. It then
        /// shows the saved file.
        /// </summary>
        private void cbBrowseCoverImage_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Select Image File";
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                dlg.Filter = "Image Files (*.bmp;*.jpg;*.jpeg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
                dlg.RestoreDirectory = true;

                // If the dialog is cancelled, nothing changes.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Image.FromFile holds the source file open until the image is disposed,
                        // which the using block does.
                        using (Bitmap originalImage = (Bitmap)Image.FromFile(dlg.FileName))
                        {
                            // Resize to 1080p, then apply EXIF orientation correction
                            var processedImage = ImageUtil.CorrectExifOrientation(ImageUtil.ResizeImageTo1080p(originalImage));
                            // Size limit in bytes (50MB)
                            long maxImageSize = 50L * 1024L * 1024L; 
                            // The limit is 50 * 1024 * 1024 = 52,428,800 bytes.
                            if (ImageUtil.ImageInMemorySizeIsSmallerThan(processedImage, maxImageSize))
                            {
                                // When GetSavePath picks the shared folder, the saved image
                                // becomes the one every project without its own images uses.
                                var filePath = Path.Combine(GetSavePath(), "coverimage.png");
                                processedImage.Save(filePath, ImageFormat.Png);
                                // The saved PNG is read back through bytes so the picture box
                                // holds no lock on the file it was just written to.
                                _pbCoverImage.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(filePath)));
                            }
                            else
                            {
                                MessageBox.Show("The processed image exceeds the allowed memory size limit.");
                            }
                        }
                        // Reached after a save or after the size message. Failures to load,
                        // resize, check or save the image go to the catch instead.
                        return;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("The image you selected could not be opened: " + ex.Message + "\nPlease ensure that the file is a valid image file.");
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Does the same as cbBrowseCoverImage_Click, but for coverbackimage.png and the background
        /// picture box.
        /// </summary>
        private void cbBrowseCoverBack_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Select Image File";
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                dlg.Filter = "Image Files (*.bmp;*.jpg;*.jpeg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
                dlg.RestoreDirectory = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Load the chosen image
                        using (Bitmap originalImage = (Bitmap)Image.FromFile(dlg.FileName))
                        {
                            // Resize to 1080p, then apply EXIF orientation correction
                            var processedImage = ImageUtil.CorrectExifOrientation(ImageUtil.ResizeImageTo1080p(originalImage));
                            // Check if the processed image is within the allowed memory size
                            // Size limit in bytes (50MB)
                            long maxImageSize = 50L * 1024L * 1024L;
                            if (ImageUtil.ImageInMemorySizeIsSmallerThan(processedImage, maxImageSize))
                            {
                                // Overwrites coverbackimage.png in the chosen folder. The earlier
                                // file is not backed up.
                                var filePath = Path.Combine(GetSavePath(), "coverbackimage.png");
                                processedImage.Save(filePath, ImageFormat.Png);
                                _pbBackgroundImage.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(filePath)));
                            }
                            else
                            {
                                MessageBox.Show("The processed image exceeds the allowed memory size limit.");
                            }
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("The image you selected could not be opened: " + ex.Message + "\nPlease ensure that the file is a valid image file.");
                        // Nothing is saved or shown when the image cannot be processed.
                        return;
                    }
                }
            }
        }

		/// <summary>
		/// Deletes coverbackimage.png from the folder GetSavePath picks and blanks the background
		/// picture box.
		/// </summary>
		private void cbDeleteCoverBack_Click(object sender, System.EventArgs e)
		{
			// Nothing happens unless the file exists in the folder GetSavePath currently picks.
			if (File.Exists(Path.Combine(GetSavePath(), "coverbackimage.png")))
			{
				// Replace the displayed image first
				_pbBackgroundImage.Image = new Bitmap(_pbBackgroundImage.Width, _pbBackgroundImage.Height);
				// The folder is the same as the one checked above, because the file still exists
				// when GetSavePath is called again.
				File.Delete(Path.Combine(GetSavePath(), "coverbackimage.png"));
			}
		}

		/// <summary>
		/// Chooses where both cover images are read and written. If either image already exists in
		/// the project folder, the project folder is used and edits affect only this project.
		/// Otherwise the shared CommonApplicationData "Lorvolia 550" folder is used. This also
		/// updates the status link as a side effect. Deleting the last project-level image sends
		/// later reads and writes back to the shared folder.
		/// </summary>
		protected string GetSavePath()
		{
			string path;
			// Either file is enough. If only coverimage.png is in the project folder, a browsed
			// background image is also saved there.
			if (File.Exists(Path.Combine(_prj.StrLocation, "coverbackimage.png")) || File.Exists(Path.Combine(_prj.StrLocation,"coverimage.png")))
			{
				_llCoverPageStatus.Text = "The images that you edit here will only affect this project";
				// With a single element, Path.Combine returns that path unchanged.
				path = Path.Combine(new[] { _prj.StrLocation });
			}
			else
			{
				_llCoverPageStatus.Text = "The images that you edit here will affect all global projects";
				// The shared folder is a fixed "Lorvolia 550" folder under CommonApplicationData.
				path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");
			}
			return path;
		}

        /// <summary>
        /// After Load has bound the boxes, this puts the suggested town and street into the bound
        /// site boxes again once the form is visible.
        /// </summary>
        private void FrmProjectManager_Shown(object sender, EventArgs e)
        {
            // The text boxes are set again once the form is visible. The row already holds these
            // values from Load.
            if (_siteTownSuggestedValue != null)
            {
                _tbSiteTown.Text = _siteTownSuggestedValue;
            }
            if (_siteStreetSuggestedValue != null)
            {
                _tbSiteLocation.Text = _siteStreetSuggestedValue;
            }
        }
    }
}
