/*
 * Collects a new project name and parent folder, then creates a folder holding a copy of a blank
 * project database and registers it through DataManager. The constructor fills alProjects with the
 * known projects. The name check, the suggested folder and the location check all read that list.
 * Results leave through strProjectName, strLocation and DialogResult, and the form is hidden
 * rather than closed, so a caller can read these fields after the dialog ends.
 */
namespace Lorvolia
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ghDShow;
	using Microsoft.Win32;
	/// <summary>
	/// Summary description for frmNewProject.
	/// </summary>
	public class frmNewProject : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button cbCancel;
		private System.Windows.Forms.Button cbCreate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbProjectName;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Holds Utils.ProjectDetails entries filled by DataManager.GetProjectCount; it is loaded
		/// once in the constructor and never updated afterwards.
		/// </summary>
		private System.Collections.ArrayList alProjects;

		public string strProjectName="";
		public string strLocation="";
		/// <summary>
		/// Path passed to the constructor. GetSaveFolder suggests the folder above it, and it may
		/// be null.
		/// </summary>
		private string sLocation="";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public frmNewProject(string sLocation)
		{
			InitializeComponent();
			alProjects=new ArrayList();
			try
			{
				DataManager.GetProjectCount(ref alProjects);
			}
			catch(Exception e)
			{
				throw e;
			}
			this.sLocation=sLocation;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmNewProject));
			this.panel1 = new System.Windows.Forms.Panel();
			this.tbProjectName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbCancel = new System.Windows.Forms.Button();
			this.cbCreate = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tbProjectName);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Location = new System.Drawing.Point(8, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(432, 48);
			this.panel1.TabIndex = 0;
			// 
			// tbProjectName
			// 
			this.tbProjectName.Location = new System.Drawing.Point(96, 8);
			this.tbProjectName.Name = "tbProjectName";
			this.tbProjectName.Size = new System.Drawing.Size(272, 20);
			this.tbProjectName.TabIndex = 1;
			this.tbProjectName.Text = "";
			this.tbProjectName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbProjectName_KeyPress);
			this.tbProjectName.TextChanged += new System.EventHandler(this.tbProjectName_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Project Name :";
			// 
			// cbCancel
			// 
			this.cbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cbCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbCancel.Location = new System.Drawing.Point(352, 80);
			this.cbCancel.Name = "cbCancel";
			this.cbCancel.TabIndex = 1;
			this.cbCancel.Text = "Cancel";
			// 
			// cbCreate
			// 
			this.cbCreate.Enabled = false;
			this.cbCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbCreate.Location = new System.Drawing.Point(264, 80);
			this.cbCreate.Name = "cbCreate";
			this.cbCreate.TabIndex = 2;
			this.cbCreate.Text = "Create";
			this.cbCreate.Click += new System.EventHandler(this.cbCreate_Click);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 64);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(208, 50);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// frmNewProject
			// 
			this.AcceptButton = this.cbCreate;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cbCancel;
			this.ClientSize = new System.Drawing.Size(448, 116);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cbCreate);
			this.Controls.Add(this.cbCancel);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmNewProject";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Project";
			this.Load += new System.EventHandler(this.frmNewProject_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmNewProject_Load(object sender, System.EventArgs e)
		{
			Utils.DisableCloseButton(this.Handle.ToInt32());
		}

		private void tbProjectName_TextChanged(object sender, System.EventArgs e)
		{
			// An empty name disables Create. Otherwise the name is compared exactly and
			// case-sensitively with each stored name, so an existing "Demo" blocks "Demo" but not
			// "demo".
			if (tbProjectName.Text.Length==0)
				cbCreate.Enabled=false;
			else
			{
				bool bNameValid=true;
				if (alProjects.Count>0)
				{
					foreach(Utils.ProjectDetails pd in alProjects)
					{
						if (tbProjectName.Text==pd.strName)
						{
							bNameValid=false;
							break;
						}
					}
				}
				if (bNameValid)
				{
					errorProvider1.SetError(tbProjectName,"");
					cbCreate.Enabled=true;
				}
				else
				{
					errorProvider1.SetError(tbProjectName,"This name is already in use.");
					cbCreate.Enabled=false;
				}
			}
		}
		/// <summary>
		/// Returns the starting folder for the browser. With sLocation set, it cuts at the last
		/// separator, so "C:\a\b" gives "C:\a". With no sLocation, it takes the parent of the
		/// location shared by the most projects. With neither, it returns an empty string.
		/// </summary>
		private string GetSaveFolder()
		{
			string sPath="";
			if (sLocation!=null)
			{
				try
				{
					// With no separator, LastIndexOf gives -1 and Substring throws, which the
					// catch turns into an empty path.
					sPath=sLocation.Substring(0,sLocation.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
				}
				catch
				{
					sPath="";
				}
			}
			else if (alProjects.Count>0)
			{
				string sProjPath="";
				int iPathCount=0;
				int temp=0;
				foreach(Utils.ProjectDetails pd in alProjects)
				{
					sProjPath=pd.strLocation;
					iPathCount=0;
					foreach(Utils.ProjectDetails pd2 in alProjects)
					{
						if (pd2.strLocation==sProjPath)
							iPathCount++;
					}
					// A strictly greater count is needed to replace the current pick, so on a tie
					// the first location found is kept.
					if (iPathCount>temp)
					{
						temp=iPathCount;
						try
						{
							sPath=sProjPath.Substring(0,sProjPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
						}
						catch
						{
							sPath="";
						}
					}
				}
			}
			else return "";

			return sPath;
		}

		private void cbCreate_Click(object sender, System.EventArgs e)
		{
			strProjectName=tbProjectName.Text;
			FolderBrowserDialog fbd=new FolderBrowserDialog();
			
			fbd.SelectedPath=GetSaveFolder();
			if (fbd.ShowDialog()==DialogResult.OK)
			{
				strLocation=fbd.SelectedPath;
				bool allowProject=true;
				// strLocation is the chosen parent folder, while the project itself goes in
				// strLocation\name. Only a parent equal to an existing project's own folder is
				// refused.
				foreach(Utils.ProjectDetails pd in alProjects)
				{
					if (strLocation==pd.strLocation)
					{
						allowProject=false;
						break;
					}
				}

				if (!allowProject)
				{
					MessageBox.Show("It was not possible to create the project at the suggested location as it would result in nested project folders.");
					return;
				}
				bool bFolderExisted=false;
				try
				{
					// An existing project.mdb only shows a message, so the dialog stays open for
					// another try.
					if (System.IO.File.Exists(strLocation+"\\"+strProjectName+"\\project.mdb"))
						MessageBox.Show("A Lorvolia project already exists in this folder!\nIf you wish to use the folder please delete the existing project from your file system first.");
					else
					{
						if (System.IO.Directory.Exists(strLocation+"\\"+strProjectName))
						{
							// Records that the folder already existed, so the catch block deletes
							// only the copied file and leaves the folder.
							bFolderExisted=true;
							if(MessageBox.Show(this,"If the projected is created at this location it will be placed in the following folder:\n\n"+ strLocation+"\\"+strProjectName+
								"\n\nThis is an existing folder on your file system, if lorvolia generates a project in this folder it may effect existing files.\nIf this is is your intended action click 'ok' to continue, else click 'cancel' and choose a new location or project name.","Folder Exists!",MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
								return;
						}
						
						System.IO.Directory.CreateDirectory(strLocation+"\\"+strProjectName);
						// Copies blankProj.mdb from the application folder. Overwrite is true,
						// though the earlier check already excludes an existing project.mdb.
						System.IO.File.Copy(Application.StartupPath+"\\blankProj.mdb",strLocation+"\\"+strProjectName+"\\project.mdb",true);
						Utils.ProjectDetails pdNewProject=new Utils.ProjectDetails();
						pdNewProject.strLocation=strLocation+"\\"+strProjectName;
						pdNewProject.strName=strProjectName;
					
						DataManager.AddProject(pdNewProject);

						// Throwing here sends control to the catch block, which removes what was
						// created.
						if (!DataManager.SetProjectDate(pdNewProject))
							throw new Exception("Could not write to new database.");

						// Setting DialogResult and hiding ends a modal ShowDialog with OK.
						// strLocation here is still the parent folder, without the project name.
						DialogResult=DialogResult.OK;
						this.Hide();
				
					}
				}
				catch(Exception excep)
				{
					MessageBox.Show("Project Creation failed generating the following error : \n"+excep.Message);
					// Deletes a newly created project folder and everything under it; in a folder
					// that already existed, only the copied project.mdb is removed.
					if (bFolderExisted)
					{
						if (System.IO.File.Exists(strLocation+"\\"+strProjectName+"\\project.mdb"))
							System.IO.File.Delete(strLocation+"\\"+strProjectName+"\\project.mdb");
					}
					else if (System.IO.Directory.Exists(strLocation+"\\"+strProjectName))
						System.IO.Directory.Delete(strLocation+"\\"+strProjectName,true);
					// The failure path also ends the dialog, with Cancel, after the cleanup above.
					DialogResult=DialogResult.Cancel;
					this.Hide();
				}
		
			}
			
		}

		private void tbProjectName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Letters, digits and control keys such as Backspace pass through. Any other typed key
			// is marked handled and never reaches the text box.
			if (Char.IsLetterOrDigit(e.KeyChar) || Char.IsControl(e.KeyChar))
				return;
			else
				e.Handled=true;
		}
	}
}
