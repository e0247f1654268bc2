namespace Lorvolia
{
    partial class FrmXMLImport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmXMLImport));
            this._lvHeaders = new System.Windows.Forms.ListView();
            this._columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this._columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.butImport = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.cBoxConvertObsNotKnownToRem = new System.Windows.Forms.CheckBox();
            this.lblStandard = new System.Windows.Forms.Label();
            this.butSelectAll = new System.Windows.Forms.Button();
            this.butEdit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lvHeaders
            // 
            this._lvHeaders.AutoArrange = false;
            this._lvHeaders.CheckBoxes = true;
            this._lvHeaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._columnHeader3,
            this._columnHeader2,
            this._columnHeader4,
            this._columnHeader7,
            this.columnHeader1,
            this.columnHeader2});
            this._lvHeaders.FullRowSelect = true;
            this._lvHeaders.GridLines = true;
            this._lvHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._lvHeaders.HideSelection = false;
            this._lvHeaders.Location = new System.Drawing.Point(12, 30);
            this._lvHeaders.Name = "_lvHeaders";
            this._lvHeaders.Size = new System.Drawing.Size(788, 310);
            this._lvHeaders.TabIndex = 2;
            this._lvHeaders.UseCompatibleStateImageBehavior = false;
            this._lvHeaders.View = System.Windows.Forms.View.Details;
            // 
            // _columnHeader3
            // 
            this._columnHeader3.Text = "Start Ref";
            this._columnHeader3.Width = 74;
            // 
            // _columnHeader2
            // 
            this._columnHeader2.Text = "Direction";
            this._columnHeader2.Width = 77;
            // 
            // _columnHeader4
            // 
            this._columnHeader4.Text = "Finish Ref";
            this._columnHeader4.Width = 96;
            // 
            // _columnHeader7
            // 
            this._columnHeader7.Text = "Road";
            this._columnHeader7.Width = 236;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Town";
            this.columnHeader1.Width = 263;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Validation";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Import Data";
            // 
            // butImport
            // 
            this.butImport.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butImport.Location = new System.Drawing.Point(716, 363);
            this.butImport.Name = "butImport";
            this.butImport.Size = new System.Drawing.Size(75, 23);
            this.butImport.TabIndex = 4;
            this.butImport.Text = "Import";
            this.butImport.UseVisualStyleBackColor = true;
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(619, 363);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 5;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // cBoxConvertObsNotKnownToRem
            // 
            this.cBoxConvertObsNotKnownToRem.AutoSize = true;
            this.cBoxConvertObsNotKnownToRem.Location = new System.Drawing.Point(12, 369);
            this.cBoxConvertObsNotKnownToRem.Name = "cBoxConvertObsNotKnownToRem";
            this.cBoxConvertObsNotKnownToRem.Size = new System.Drawing.Size(244, 17);
            this.cBoxConvertObsNotKnownToRem.TabIndex = 6;
            this.cBoxConvertObsNotKnownToRem.Text = "Convert Unknown Observation Codes to REM";
            this.cBoxConvertObsNotKnownToRem.UseVisualStyleBackColor = true;
            // 
            // lblStandard
            // 
            this.lblStandard.AutoSize = true;
            this.lblStandard.Location = new System.Drawing.Point(81, 9);
            this.lblStandard.Name = "lblStandard";
            this.lblStandard.Size = new System.Drawing.Size(0, 13);
            this.lblStandard.TabIndex = 7;
            // 
            // butSelectAll
            // 
            this.butSelectAll.Location = new System.Drawing.Point(12, 342);
            this.butSelectAll.Name = "butSelectAll";
            this.butSelectAll.Size = new System.Drawing.Size(75, 21);
            this.butSelectAll.TabIndex = 8;
            this.butSelectAll.Text = "Select All";
            this.butSelectAll.UseVisualStyleBackColor = true;
            this.butSelectAll.Click += new System.EventHandler(this.butSelectAll_Click);
            // 
            // butEdit
            // 
            this.butEdit.Location = new System.Drawing.Point(519, 363);
            this.butEdit.Name = "butEdit";
            this.butEdit.Size = new System.Drawing.Size(75, 23);
            this.butEdit.TabIndex = 9;
            this.butEdit.Text = "Edit XML";
            this.butEdit.UseVisualStyleBackColor = true;
            this.butEdit.Click += new System.EventHandler(this.butEdit_Click);
            // 
            // FrmXMLImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 392);
            this.Controls.Add(this.butEdit);
            this.Controls.Add(this.butSelectAll);
            this.Controls.Add(this.lblStandard);
            this.Controls.Add(this.cBoxConvertObsNotKnownToRem);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butImport);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._lvHeaders);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(826, 431);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(826, 431);
            this.Name = "FrmXMLImport";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XML Import";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView _lvHeaders;
        private System.Windows.Forms.ColumnHeader _columnHeader3;
        private System.Windows.Forms.ColumnHeader _columnHeader2;
        private System.Windows.Forms.ColumnHeader _columnHeader4;
        private System.Windows.Forms.ColumnHeader _columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button butImport;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.CheckBox cBoxConvertObsNotKnownToRem;
        private System.Windows.Forms.Label lblStandard;
        private System.Windows.Forms.Button butSelectAll;
        private System.Windows.Forms.Button butEdit;
    }
}
