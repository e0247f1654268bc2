namespace Lorvolia
{
    partial class FrmCreateProjectFromAssetXML
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCreateProjectFromAssetXML));
            this.but_xmlOpen = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.lvSections = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.butCreateProject = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_SiteAddress = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_SitePostcode = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_Client = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_SiteTown = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_DataProvider = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // but_xmlOpen
            // 
            this.but_xmlOpen.Location = new System.Drawing.Point(15, 26);
            this.but_xmlOpen.Name = "but_xmlOpen";
            this.but_xmlOpen.Size = new System.Drawing.Size(93, 23);
            this.but_xmlOpen.TabIndex = 3;
            this.but_xmlOpen.Text = "Open XML Document";
            this.but_xmlOpen.UseVisualStyleBackColor = true;
            this.but_xmlOpen.Click += new System.EventHandler(this.but_xmlOpen_Click);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView1.Location = new System.Drawing.Point(15, 55);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(379, 375);
            this.treeView1.TabIndex = 2;
            // 
            // lvSections
            // 
            this.lvSections.CheckBoxes = true;
            this.lvSections.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvSections.HideSelection = false;
            this.lvSections.Location = new System.Drawing.Point(417, 180);
            this.lvSections.Margin = new System.Windows.Forms.Padding(2);
            this.lvSections.Name = "lvSections";
            this.lvSections.Size = new System.Drawing.Size(358, 205);
            this.lvSections.TabIndex = 4;
            this.lvSections.UseCompatibleStateImageBehavior = false;
            this.lvSections.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Start Node";
            this.columnHeader1.Width = 84;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Node Type";
            this.columnHeader2.Width = 83;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Flow";
            this.columnHeader3.Width = 44;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Finish";
            this.columnHeader4.Width = 83;
            // 
            // butCreateProject
            // 
            this.butCreateProject.Location = new System.Drawing.Point(640, 402);
            this.butCreateProject.Margin = new System.Windows.Forms.Padding(2);
            this.butCreateProject.Name = "butCreateProject";
            this.butCreateProject.Size = new System.Drawing.Size(133, 27);
            this.butCreateProject.TabIndex = 5;
            this.butCreateProject.Text = "Import";
            this.butCreateProject.UseVisualStyleBackColor = true;
            this.butCreateProject.Click += new System.EventHandler(this.butCreateProject_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(461, 76);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Site Address";
            // 
            // textBox_SiteAddress
            // 
            this.textBox_SiteAddress.Location = new System.Drawing.Point(549, 76);
            this.textBox_SiteAddress.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_SiteAddress.Name = "textBox_SiteAddress";
            this.textBox_SiteAddress.Size = new System.Drawing.Size(213, 20);
            this.textBox_SiteAddress.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(461, 120);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Site Postcode";
            // 
            // textBox_SitePostcode
            // 
            this.textBox_SitePostcode.Location = new System.Drawing.Point(549, 120);
            this.textBox_SitePostcode.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_SitePostcode.Name = "textBox_SitePostcode";
            this.textBox_SitePostcode.Size = new System.Drawing.Size(213, 20);
            this.textBox_SitePostcode.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(461, 57);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Client";
            // 
            // textBox_Client
            // 
            this.textBox_Client.Location = new System.Drawing.Point(549, 55);
            this.textBox_Client.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_Client.Name = "textBox_Client";
            this.textBox_Client.Size = new System.Drawing.Size(213, 20);
            this.textBox_Client.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(461, 97);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Site Town";
            // 
            // textBox_SiteTown
            // 
            this.textBox_SiteTown.Location = new System.Drawing.Point(549, 97);
            this.textBox_SiteTown.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_SiteTown.Name = "textBox_SiteTown";
            this.textBox_SiteTown.Size = new System.Drawing.Size(213, 20);
            this.textBox_SiteTown.TabIndex = 16;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(461, 143);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "Data Provider";
            // 
            // textBox_DataProvider
            // 
            this.textBox_DataProvider.Location = new System.Drawing.Point(549, 143);
            this.textBox_DataProvider.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_DataProvider.Name = "textBox_DataProvider";
            this.textBox_DataProvider.Size = new System.Drawing.Size(213, 20);
            this.textBox_DataProvider.TabIndex = 18;
            // 
            // FrmCreateProjectFromAssetXML
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(783, 454);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox_DataProvider);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox_SiteTown);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox_Client);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_SitePostcode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_SiteAddress);
            this.Controls.Add(this.butCreateProject);
            this.Controls.Add(this.lvSections);
            this.Controls.Add(this.but_xmlOpen);
            this.Controls.Add(this.treeView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximumSize = new System.Drawing.Size(799, 493);
            this.Name = "FrmCreateProjectFromAssetXML";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Project From Asset XML";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button but_xmlOpen;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ListView lvSections;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button butCreateProject;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_SiteAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_SitePostcode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_Client;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_SiteTown;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_DataProvider;
        private System.Windows.Forms.ColumnHeader columnHeader4;
    }
}
