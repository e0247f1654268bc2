namespace Lorvolia
{
    partial class FrmReport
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReport));
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.ProjectDS = new ProjectDS();
            this.HeadersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.HeadersTableAdapter = new Lorvolia.ProjectDSTableAdapters.HeadersTableAdapter();
            this.ObservationsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ObservationsTableAdapter = new Lorvolia.ProjectDSTableAdapters.ObservationsTableAdapter();
            this.ClientBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ClientTableAdapter = new Lorvolia.ProjectDSTableAdapters.ClientTableAdapter();
            this.SiteBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.SiteTableAdapter = new Lorvolia.ProjectDSTableAdapters.SiteTableAdapter();
            this.ProjectImagesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ObservationImagesExBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ContractorBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ContractorTableAdapter = new Lorvolia.ProjectDSTableAdapters.ContractorTableAdapter();
            this.PerMeterPerLineBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.GradeTotalsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ProjectDS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeadersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObservationsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectImagesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObservationImagesExBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContractorBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PerMeterPerLineBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GradeTotalsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.LocalReport.ReportPath = "FullReport.rdlc";
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.ServerReport.BearerToken = null;
            this.reportViewer1.Size = new System.Drawing.Size(809, 733);
            this.reportViewer1.TabIndex = 0;
            this.reportViewer1.ReportError += new Microsoft.Reporting.WinForms.ReportErrorEventHandler(this.reportViewer1_ReportError);
            // 
            // ProjectDS
            // 
            this.ProjectDS.DataSetName = "ProjectDS";
            this.ProjectDS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // HeadersBindingSource
            // 
            this.HeadersBindingSource.DataMember = "Headers";
            this.HeadersBindingSource.DataSource = this.ProjectDS;
            // 
            // HeadersTableAdapter
            // 
            this.HeadersTableAdapter.ClearBeforeFill = true;
            // 
            // ObservationsBindingSource
            // 
            this.ObservationsBindingSource.DataMember = "Observations";
            this.ObservationsBindingSource.DataSource = this.ProjectDS;
            // 
            // ObservationsTableAdapter
            // 
            this.ObservationsTableAdapter.ClearBeforeFill = true;
            // 
            // ClientBindingSource
            // 
            this.ClientBindingSource.DataMember = "Client";
            this.ClientBindingSource.DataSource = this.ProjectDS;
            // 
            // ClientTableAdapter
            // 
            this.ClientTableAdapter.ClearBeforeFill = true;
            // 
            // SiteBindingSource
            // 
            this.SiteBindingSource.DataMember = "Site";
            this.SiteBindingSource.DataSource = this.ProjectDS;
            // 
            // SiteTableAdapter
            // 
            this.SiteTableAdapter.ClearBeforeFill = true;
            // 
            // ProjectImagesBindingSource
            // 
            this.ProjectImagesBindingSource.DataMember = "ProjectImages";
            this.ProjectImagesBindingSource.DataSource = this.ProjectDS;
            // 
            // ObservationImagesExBindingSource
            // 
            this.ObservationImagesExBindingSource.DataMember = "ObservationImagesEx";
            this.ObservationImagesExBindingSource.DataSource = this.ProjectDS;
            // 
            // ContractorBindingSource
            // 
            this.ContractorBindingSource.DataMember = "Contractor";
            this.ContractorBindingSource.DataSource = this.ProjectDS;
            // 
            // ContractorTableAdapter
            // 
            this.ContractorTableAdapter.ClearBeforeFill = true;
            // 
            // PerMeterPerLineBindingSource
            // 
            this.PerMeterPerLineBindingSource.DataMember = "PerMeterPerLine";
            this.PerMeterPerLineBindingSource.DataSource = this.ProjectDS;
            // 
            // GradeTotalsBindingSource
            // 
            this.GradeTotalsBindingSource.DataMember = "GradeTotals";
            this.GradeTotalsBindingSource.DataSource = this.ProjectDS;
            // 
            // FrmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(809, 733);
            this.Controls.Add(this.reportViewer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmReport";
            this.Text = "Lorvolia Report";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmReport_FormClosing);
            this.Load += new System.EventHandler(this.frmReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ProjectDS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeadersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObservationsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectImagesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ObservationImagesExBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContractorBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PerMeterPerLineBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GradeTotalsBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
        private System.Windows.Forms.BindingSource HeadersBindingSource;
        private ProjectDS ProjectDS;
        private System.Windows.Forms.BindingSource ObservationsBindingSource;
        private System.Windows.Forms.BindingSource ClientBindingSource;
        private System.Windows.Forms.BindingSource SiteBindingSource;
        private System.Windows.Forms.BindingSource ProjectImagesBindingSource;
        private System.Windows.Forms.BindingSource ObservationImagesExBindingSource;
        private System.Windows.Forms.BindingSource ContractorBindingSource;
        private System.Windows.Forms.BindingSource PerMeterPerLineBindingSource;
        private System.Windows.Forms.BindingSource GradeTotalsBindingSource;
        private Lorvolia.ProjectDSTableAdapters.HeadersTableAdapter HeadersTableAdapter;
        private Lorvolia.ProjectDSTableAdapters.ObservationsTableAdapter ObservationsTableAdapter;
        private Lorvolia.ProjectDSTableAdapters.ClientTableAdapter ClientTableAdapter;
        private Lorvolia.ProjectDSTableAdapters.SiteTableAdapter SiteTableAdapter;
        private Lorvolia.ProjectDSTableAdapters.ContractorTableAdapter ContractorTableAdapter;
    }
}
