using System.IO;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinForms.Documents.FormatProviders.Html;
using Telerik.WinForms.Documents.FormatProviders.Rtf;

namespace Lorvolia
{
    /// <summary>
    /// The editor ribbon of the report content forms. Save goes by the editor's Tag, which names the
    /// form it belongs to: the global detail page keeps its content as detail.htm, a project's custom
    /// pages as customreport.rtf. Each form's static Save writes the page images and returns the path
    /// for the content, or null when it failed.
    /// </summary>
    public class RtfRibbonCustom : RichTextEditorRibbonBar
    {
        protected override void Save()
        {
            var editor = AssociatedRichTextEditor;
            if (editor == null)
            {
                return;
            }

            if ($"{editor.Tag}" == typeof(FrmReportDetailPage2).ToString())
            {
                string htmlPath = FrmReportDetailPage2.Save(editor);
                if (htmlPath != null)
                {
                    File.WriteAllText(htmlPath, new HtmlFormatProvider().Export(editor.Document));
                }
            }
            else
            {
                string rtfPath = FrmCustomReportContent.Save(editor);
                if (rtfPath != null)
                {
                    using (Stream output = File.Create(rtfPath))
                    {
                        new RtfFormatProvider().Export(editor.Document, output);
                    }
                }
            }
        }
    }
}
