using System;
using System.IO;
using System.Windows.Forms;
using Telerik.WinForms.Documents.FormatProviders.Html;
using Telerik.WinForms.Documents.FormatProviders.Pdf;

namespace Lorvolia
{
    /// <summary>
    /// Edits the detail page that every PDF report can include: the shared detail.htm in the global data
    /// folder. Saving renders it to detail.png beside it, which the report places and whose presence
    /// enables the "Include Detail Page" option.
    /// </summary>
    public partial class FrmReportDetailPage2 : Form
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadRichTextEditor radRichTextEditor1;
        private RtfRibbonCustom richTextEditorRibbonBar1;

        private static string DetailFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");

        public FrmReportDetailPage2()
        {
            InitializeComponent();
            this.richTextEditorRibbonBar1.AssociatedRichTextEditor = this.radRichTextEditor1;
            this.radRichTextEditor1.Document.LayoutMode = Telerik.WinForms.Documents.Model.DocumentLayoutMode.Paged;
            this.radRichTextEditor1.Tag = $"{this.GetType()}";
            LoadContent();
        }

        private void LoadContent()
        {
            string path = Path.Combine(DetailFolder, "detail.htm");
            if (File.Exists(path))
            {
                this.radRichTextEditor1.Document = new HtmlFormatProvider().Import(File.ReadAllText(path));
            }
        }

        /// <summary>
        /// Renders the page to detail.png (one image; a longer page keeps only its last page) and
        /// returns the path of detail.htm, or null when memory ran out.
        /// </summary>
        public static string Save(Telerik.WinControls.UI.RadRichTextEditor editor)
        {
            try
            {
                Directory.CreateDirectory(DetailFolder);
                string pdfFullPath = Path.Combine(Path.GetTempPath(), "detail.pdf");
                using (Stream output = File.Create(pdfFullPath))
                {
                    new PdfFormatProvider().Export(editor.Document, output);
                }

                FrmCustomReportContent.RenderPDFAsImages(pdfFullPath, DetailFolder, "detail", fixedTitle: true);
                return Path.Combine(DetailFolder, "detail.htm");
            }
            catch (OutOfMemoryException)
            {
                MessageBox.Show("Not enough memory to save the document.");
                return null;
            }
        }

        private void FrmReportDetailPage2_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.richTextEditorRibbonBar1.AssociatedRichTextEditor = null;
        }

        private void FrmReportDetailPage2_Load(object sender, EventArgs e)
        {
            this.richTextEditorRibbonBar1.AssociatedRichTextEditor = this.radRichTextEditor1;
        }
    }
}
