// Part of the report stand-ins in stubs/ (linked into Microsoft.Reporting.WinForms and
// Telerik.WinControls.RichTextEditor): a minimal PDF writer that sets out lines of text on A4 pages in
// Helvetica, wrapping long lines, so that what was rendered can be read back (e.g. with pdftotext).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace StandIn
{
  internal static class TextPdf
  {
    private const int Width = 595, Height = 842, Margin = 50, Size = 10, Leading = 13, Wrap = 95;

    public static byte[] Write(IEnumerable<string> lines)
    {
      var wrapped = new List<string>();
      foreach (var text in lines)
        foreach (var line in (text ?? "").Replace("\r\n", "\n").Split('\n'))
        {
          var rest = line;
          while (rest.Length > Wrap)
          {
            int cut = rest.LastIndexOf(' ', Wrap);
            if (cut <= 0) cut = Wrap;
            wrapped.Add(rest.Substring(0, cut));
            rest = rest.Substring(cut).TrimStart();
          }
          wrapped.Add(rest);
        }
      int perPage = (Height - 2 * Margin) / Leading;
      var pages = new List<string>();
      for (int i = 0; i == 0 || i < wrapped.Count; i += perPage)
      {
        var sb = new StringBuilder($"BT /F1 {Size} Tf {Leading} TL {Margin} {Height - Margin} Td\n");
        for (int j = i; j < i + perPage && j < wrapped.Count; j++) sb.Append('(').Append(Escape(wrapped[j])).Append(") '\n");
        pages.Add(sb.Append("ET").ToString());
      }
      var objects = new List<string>
      {
        "<< /Type /Catalog /Pages 2 0 R >>",
        null,
        "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
      };
      var kids = new StringBuilder();
      foreach (var content in pages)
      {
        objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {Width} {Height}] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count + 2} 0 R >>");
        kids.Append(objects.Count).Append(" 0 R ");
        objects.Add($"<< /Length {Latin1.GetByteCount(content)} >>\nstream\n{content}\nendstream");
      }
      objects[1] = $"<< /Type /Pages /Kids [{kids}] /Count {pages.Count} >>";
      var ms = new MemoryStream();
      var offsets = new List<long>();
      void Put(string s) { var b = Latin1.GetBytes(s); ms.Write(b, 0, b.Length); }
      Put("%PDF-1.4\n");
      for (int i = 0; i < objects.Count; i++) { offsets.Add(ms.Position); Put($"{i + 1} 0 obj\n{objects[i]}\nendobj\n"); }
      long xref = ms.Position;
      Put($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
      foreach (var o in offsets) Put($"{o:D10} 00000 n \n");
      Put($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
      return ms.ToArray();
    }

    private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

    private static string Escape(string s)
    {
      var sb = new StringBuilder();
      foreach (var c in s)
      {
        if (c == '(' || c == ')' || c == '\\') sb.Append('\\').Append(c);
        else if (c == '\t') sb.Append("    ");
        else if (c < 32) continue;
        else sb.Append(c < 256 ? c : '?');
      }
      return sb.ToString();
    }
  }
}
