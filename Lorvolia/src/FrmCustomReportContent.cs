/*
 * Edits custom report content in a Telerik rich text editor with a ribbon, loading it from
 * customreport.rtf in the project folder and importing that file from another project on request.
 * The static Save exports an editor's document to reportcontent.pdf and then renders each PDF page
 * to a PNG through PDFium. ProjectSavePath is static: the constructor sets it, and Save,
 * LoadContent and the import all read whichever value the last constructed form stored.
 */
using PDFiumSharp;
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Telerik.WinForms.Documents.FormatProviders.Pdf;
using Telerik.WinForms.Documents.FormatProviders.Rtf;
using LorvoliaUtils;

namespace Lorvolia
{
    public partial class FrmCustomReportContent : Form
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadRichTextEditor radRichTextEditor1;
        private RtfRibbonCustom richTextEditorRibbonBar1;
        private Telerik.WinControls.UI.RadButtonElement buttonImport;

        /// <summary>
        /// Shared by every instance and by the static methods; a form must have been constructed so
        /// it holds a folder before Save combines paths with it.
        /// </summary>
        public static string ProjectSavePath { get; set; }
        public FrmCustomReportContent(string projectSavePath)
        {
            InitializeComponent();
            this.richTextEditorRibbonBar1.AssociatedRichTextEditor = this.radRichTextEditor1;

            ProjectSavePath = projectSavePath;
         
            this.radRichTextEditor1.Document.LayoutMode = Telerik.WinForms.Documents.Model.DocumentLayoutMode.Paged;

            this.radRichTextEditor1.Tag = $"{this.GetType()}";
            LoadContent();

        }
        
        /// <summary>
        /// When customreport.rtf is absent the editor keeps its current document; when present the
        /// whole document is replaced by the imported one.
        /// </summary>
        private void LoadContent()
        {
            if (File.Exists(Path.Combine(ProjectSavePath, "customreport.rtf")))
            {
                RtfFormatProvider provider = new RtfFormatProvider();
                this.radRichTextEditor1.Document = provider.Import(File.ReadAllBytes(Path.Combine(ProjectSavePath, "customreport.rtf")));
            }
        }



        /// <summary>
        ///  Save a custom report
        /// </summary>
        /// <param name="editor">The RadRichTextEditor for the report content</param>
        /// <returns>the path to the RTF file; the document images are written to a folder</returns>
        public static string Save(Telerik.WinControls.UI.RadRichTextEditor editor)
        {
            try
            {
                PdfFormatProvider apdfProvider = new PdfFormatProvider();

                // the images go here
                string reportFolder = Path.Combine(ProjectSavePath, "customReport");
                // Deleting and recreating the folder stops page images from an earlier, longer
                // report staying next to the new ones.
                FileUtils.DeleteDirectory(reportFolder);
                Directory.CreateDirectory(reportFolder);
                // the pdf gets written here
                string pdfFullPath = Path.Combine(ProjectSavePath, "reportcontent.pdf");

                using (Stream output = File.Create(pdfFullPath))
                {
                    apdfProvider.Export(editor.Document, output);
                }

                // Pages become customreport0.png, customreport1.png and so on inside the
                // customReport folder.
                RenderPDFAsImages(pdfFullPath, reportFolder, "customreport");
                // The returned path is only built here; the files this method writes are the PDF
                // and the page images.
                return Path.Combine(ProjectSavePath, "customreport.rtf");
            }
            catch (OutOfMemoryException ex)
            {
                // Only memory exhaustion is caught and turned into a null result; any other
                // exception reaches the caller.
                MessageBox.Show("Not enough memory to save the document.");
                return null;
            }
        }

        /// <summary>
        /// Renders each page of an input PDF file into an image
        /// at the specified output folder, with the given width and height.
        /// </summary>
        /// <param name="Inputfile">Input PDF file path.</param>
        /// <param name="OutputFolder">Output folder to extract the images to</param>
        /// <param name="fileName">Base file name of the images.</param>
        /// <param name="pageWidth">The width of the image.</param>
        /// <param name="pageHeight">The height of the image.</param>
        public static void RenderPDFAsImages(string Inputfile, string OutputFolder, string fileName,
            int pageWidth = 0, int pageHeight = 0, int marginMaxCrop = 70, bool fixedTitle = false)
        {
            using (var document = new PdfDocument(Inputfile))
            {
                // A PDF with no pages returns before any image is written.
                if (document.Pages.Count == 0) return;
                // A zero width or height defaults to twice the first page's size, and that size is
                // used for every page: a 595 by 842 first page gives a 1190 by 1684 bitmap.
                if (pageWidth == 0)
                {
                    pageWidth = (int)document.Pages[0].Width * 2;
                }
                if (pageHeight == 0)
                {
                    pageHeight = (int)document.Pages[0].Height * 2;
                }

                for (int i = 0; i < document.Pages.Count; i++)
                {
                    var pdfPage = document.Pages[i];
                    // With fixedTitle every page goes to the same fileName.png, so each page
                    // overwrites the one before and the last page remains; otherwise the page
                    // index is appended.
                    var imageFilename = fixedTitle ? Path.Combine(OutputFolder, fileName + ".png") : Path.Combine(OutputFolder, fileName + i.ToString() + ".png");
                    try
                    {
                        using (var image = new PDFiumBitmap(pageWidth, pageHeight, false))
                        {
                            pdfPage.Render(image);
                            // The rendered bitmap becomes a BMP stream, is loaded as a
                            // System.Drawing image, trimmed by ImageUtil.CropWhiteSpace with
                            // marginMaxCrop and saved as PNG.
                            var stream = image.AsBmpStream(72, 72);
                            using (var img = System.Drawing.Image.FromStream(stream))
                            {
                                ImageUtil.CropWhiteSpace((System.Drawing.Bitmap)img, marginMaxCrop).Save(imageFilename, ImageFormat.Png);
                            }
                        }
                    }
                    catch (OutOfMemoryException ex)
                    {
                        // Memory exhaustion on one page shows a message and the loop goes on, so
                        // later pages can still be written.
                        MessageBox.Show("OutOfMemoryException caught during image rendering.");
                    }
                }
            }
        }



        /// <summary>
        /// Detaching here and reattaching in the Load handler keeps the ribbon bound to the editor
        /// only while the form is shown.
        /// </summary>
        private void FrmReportDetailPage2_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.richTextEditorRibbonBar1.AssociatedRichTextEditor = null;

        }

        private void FrmReportDetailPage2_Load(object sender, EventArgs e)
        {
            this.richTextEditorRibbonBar1.AssociatedRichTextEditor = this.radRichTextEditor1;
        }



        /// <summary>
        /// Looks for customreport.rtf in the folder of the chosen .v55 file, copies it into this
        /// project's folder and reloads the editor. File.Copy does not overwrite, so when this
        /// project already has customreport.rtf the copy throws and the inner handler reports it.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            try
            {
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
                        string originalFolder = Path.GetDirectoryName(dlg.FileName);
                        string folderName = Path.GetFileNameWithoutExtension(dlg.FileName);
                        
                        string carryOverPath = Path.Combine(originalFolder, "customreport.rtf");
                        
                        if (File.Exists(carryOverPath))
                        {
                            var newPath = Path.Combine(ProjectSavePath, "customreport.rtf");
                            File.Copy(carryOverPath, newPath);
                            LoadContent();
                        }
                        else
                        {
                            MessageBox.Show("No custom report content exists in the selected project");
                        }
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Lorvolia could not import the content : " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                // The outer handler covers errors raised before the dialog opens, such as building
                // the initial folder.
                MessageBox.Show(ex.Message);
            }

        }
    }
}
