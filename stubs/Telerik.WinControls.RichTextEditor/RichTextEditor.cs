// Stand-in for Telerik's rich text editor for WinForms (RadRichTextEditor, its ribbon bar, RadDocument and the
// RTF, HTML and PDF format providers), which is commercial and can't be had here. The editor is a WinForms
// RichTextBox; a RadDocument holds its content as RTF. RTF goes in and out as it is; HTML comes in and goes out
// as paragraphs with bold, italic and underline; the PDF export sets out the document's text (StandIn.TextPdf).
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinForms.Documents.Model;

namespace Telerik.WinForms.Documents.Model
{
  public enum DocumentLayoutMode { Flow, Paged }

  public class RadDocument
  {
    public DocumentLayoutMode LayoutMode { get; set; }
    internal string Rtf { get; set; }

    internal static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

    /// <summary>The document as paragraphs of runs: (text, bold, italic, underline) with '\n' ending each
    /// paragraph.</summary>
    internal void Read(Action<char, StandIn.RtfStyle> put) { if (!string.IsNullOrEmpty(Rtf)) StandIn.RtfText.Read(Rtf, put); }
  }
}

namespace Telerik.WinForms.Documents.FormatProviders.Rtf
{
  public class RtfFormatProvider
  {
    public RadDocument Import(byte[] input) => new RadDocument { Rtf = RadDocument.Latin1.GetString(input) };

    public void Export(RadDocument document, Stream output)
    {
      var bytes = RadDocument.Latin1.GetBytes(document.Rtf ?? @"{\rtf1\ansi }");
      output.Write(bytes, 0, bytes.Length);
    }
  }
}

namespace Telerik.WinForms.Documents.FormatProviders.Html
{
  public class HtmlFormatProvider
  {
    public RadDocument Import(string html)
    {
      var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Arial;}}\f0\fs20 ");
      html = Regex.Replace(html, @"<(style|script|head|title)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
      bool lineStart = true;
      foreach (Match m in Regex.Matches(html, @"<(/?)(\w+)[^>]*>|([^<]+)"))
      {
        if (m.Groups[3].Success)
        {
          // White space collapses, and none is kept at the start of a paragraph.
          string text = Regex.Replace(m.Groups[3].Value, @"\s+", " ");
          if (lineStart) text = text.TrimStart();
          foreach (char c in WebUtility.HtmlDecode(text))
            sb.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? $"\\u{(short)c}?" : c.ToString());
          lineStart &= text.Length == 0;
          continue;
        }
        bool close = m.Groups[1].Length > 0;
        switch (m.Groups[2].Value.ToLowerInvariant())
        {
          case "br": sb.Append(@"\par "); lineStart = true; break;
          case "p": case "div": case "li": case "tr": case "h1": case "h2": case "h3": case "h4": if (close) { sb.Append(@"\par "); lineStart = true; } break;
          case "strong": case "b": sb.Append(close ? @"\b0 " : @"\b "); break;
          case "em": case "i": sb.Append(close ? @"\i0 " : @"\i "); break;
          case "u": sb.Append(close ? @"\ulnone " : @"\ul "); break;
        }
      }
      return new RadDocument { Rtf = sb.Append('}').ToString() };
    }

    public string Export(RadDocument document)
    {
      var sb = new StringBuilder("<html><body>\n<p>");
      var on = new StandIn.RtfStyle();
      document.Read((c, st) =>
      {
        if (on.U && !st.U) sb.Append("</u>"); if (on.I && !st.I) sb.Append("</em>"); if (on.B && !st.B) sb.Append("</strong>");
        if (c == '\n') { if (on.U) sb.Append("</u>"); if (on.I) sb.Append("</em>"); if (on.B) sb.Append("</strong>"); sb.Append("</p>\n<p>"); on = new StandIn.RtfStyle(); return; }
        if (!on.B && st.B) sb.Append("<strong>"); if (!on.I && st.I) sb.Append("<em>"); if (!on.U && st.U) sb.Append("<u>");
        on = st;
        sb.Append(WebUtility.HtmlEncode(c.ToString()));
      });
      return Regex.Replace(sb.Append("</p>\n").ToString(), @"(<p></p>\n)+$", "") + "</body></html>";
    }
  }
}

namespace Telerik.WinForms.Documents.FormatProviders.Pdf
{
  public class PdfFormatProvider
  {
    public void Export(RadDocument document, Stream output)
    {
      var text = new StringBuilder();
      document.Read((c, st) => text.Append(c));
      var bytes = StandIn.TextPdf.Write(new[] { text.ToString() });
      output.Write(bytes, 0, bytes.Length);
    }
  }
}

namespace Telerik.WinControls.UI
{
  public class RadRichTextEditor : UserControl
  {
    private RadDocument _document = new RadDocument();
    private bool _refill;
    internal RichTextBox Box { get; } = new RichTextBox { Dock = DockStyle.Fill, HideSelection = false };

    public RadRichTextEditor()
    {
      Controls.Add(Box);
      // Mono's RichTextBox loses the formatting of content set before its window exists, so the document is set
      // again once the window is made; until then the document is not read back from the box.
      Box.HandleCreated += (s, e) =>
      {
        _refill = true;
        Box.BeginInvoke((Action)(() => { _refill = false; if (!string.IsNullOrEmpty(_document.Rtf)) Box.Rtf = _document.Rtf; }));
      };
    }

    public RadDocument Document
    {
      get { if (!_refill) _document.Rtf = Box.Rtf; return _document; }
      set
      {
        _document = value;
        if (string.IsNullOrEmpty(value.Rtf)) Box.Clear(); else Box.Rtf = value.Rtf;
      }
    }
  }

  /// <summary>A button on the ribbon.</summary>
  public class RadButtonElement : ToolStripButton { }
}

namespace Telerik.WinControls.RichTextEditor.UI
{
  using Telerik.WinControls.UI;

  /// <summary>The editor's ribbon: Save, bold, italic, underline and paragraph alignment for the associated
  /// editor. Save asks for an RTF file unless a subclass saves otherwise.</summary>
  public class RichTextEditorRibbonBar : ToolStrip
  {
    public RichTextEditorRibbonBar()
    {
      Items.Add("Save", null, (s, e) => Save());
      Items.Add(new ToolStripSeparator());
      Items.Add("Bold", null, (s, e) => Style(FontStyle.Bold));
      Items.Add("Italic", null, (s, e) => Style(FontStyle.Italic));
      Items.Add("Underline", null, (s, e) => Style(FontStyle.Underline));
      Items.Add(new ToolStripSeparator());
      Items.Add("Left", null, (s, e) => Align(HorizontalAlignment.Left));
      Items.Add("Centre", null, (s, e) => Align(HorizontalAlignment.Center));
      Items.Add("Right", null, (s, e) => Align(HorizontalAlignment.Right));
    }

    public RadRichTextEditor AssociatedRichTextEditor { get; set; }

    protected virtual void Save()
    {
      if (AssociatedRichTextEditor == null) return;
      using (var dlg = new SaveFileDialog { Filter = "Rich Text Format|*.rtf" })
        if (dlg.ShowDialog(this) == DialogResult.OK)
          using (var output = File.Create(dlg.FileName))
            new Telerik.WinForms.Documents.FormatProviders.Rtf.RtfFormatProvider().Export(AssociatedRichTextEditor.Document, output);
    }

    private void Style(FontStyle style)
    {
      var box = AssociatedRichTextEditor?.Box;
      if (box?.SelectionFont != null) box.SelectionFont = new Font(box.SelectionFont, box.SelectionFont.Style ^ style);
    }

    private void Align(HorizontalAlignment alignment)
    {
      if (AssociatedRichTextEditor != null) AssociatedRichTextEditor.Box.SelectionAlignment = alignment;
    }
  }
}

// Namespaces the program imports (FrmMain) without using a type from them.
namespace Telerik.WinControls.RichTextEditor.UI.Export { internal static class Namespace { } }
namespace Telerik.WinControls.RichTextEditor.UI.Import { internal static class Namespace { } }
