// Stand-in for Microsoft Word driven through Office interop (Microsoft.Office.Interop.Word), which can't run here.
// A plain word processor without a window: documents are read and written as RTF, which Word itself opens
// under any name (so the ".doc" it writes opens in Word or LibreOffice). Text is kept as characters with bold,
// paragraph alignment on each paragraph mark, inline pictures and bookmarks. Word would show the document for
// the user to save; having no window, a document that has been saved once is saved again shortly after each
// change (and when the process ends).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace Microsoft.Office.Interop.Word
{
  public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3 }

  public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }

  public class Application
  {
    public Application() { Documents = new Documents(this); }
    public bool Visible { get; set; }
    public Documents Documents { get; }
    public Selection Selection { get; internal set; }
    public void Activate() { }
    public void Quit() { foreach (var d in Documents.Open_) d.Flush(); Documents.Open_.Clear(); }
  }

  public class Selection
  {
    internal Selection(Range range) { _range = range; }
    private readonly Range _range;
  }

  public class Documents
  {
    private readonly Application _app;
    internal readonly List<_Document> Open_ = new List<_Document>();
    internal Documents(Application app) { _app = app; }

    public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
      ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
      ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
      ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
    {
      var doc = new Document(_app);
      // Only FileName is used, and the file is always read as RTF. Word also reads its other
      // formats and honours the other arguments, such as ReadOnly.
      Rtf.Read(File.ReadAllText((string)FileName, System.Text.Encoding.Default), doc);
      Open_.Add(doc);
      return doc;
    }
  }

  public class Document : _Document { internal Document(Application app) : base(app) { } }

  public class _Document
  {
    internal struct Ch { public char C; public bool B; public WdParagraphAlignment A; public byte[] Pic; public bool Jpeg; public int W, H; }

    internal readonly List<Ch> Chars = new List<Ch>();
    internal readonly Dictionary<string, Range> Marks = new Dictionary<string, Range>(StringComparer.OrdinalIgnoreCase);
    private readonly Application _app;
    private Timer _timer;
    private static readonly List<_Document> Saved = new List<_Document>();

    static _Document() { AppDomain.CurrentDomain.ProcessExit += (s, e) => { lock (Saved) foreach (var d in Saved) d.Flush(); }; }

    internal _Document(Application app) { _app = app; Bookmarks = new Bookmarks(this); InlineShapes = new InlineShapes(this); }

    public string FullName { get; private set; }
    public Range Content => new Range(this, 0, Chars.Count);
    public Bookmarks Bookmarks { get; }
    public InlineShapes InlineShapes { get; }

    public void Select() { _app.Selection = new Selection(Content); }

    public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
      ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
      ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
      ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
    {
      // FileFormat and the other arguments are ignored here and RTF is always written, while Word
      // saves in the format FileFormat names.
      FullName = Path.GetFullPath((string)FileName);
      lock (Saved) if (!Saved.Contains(this)) Saved.Add(this);
      Flush();
    }

    internal void Flush()
    {
      if (FullName == null) return;
      lock (this)
      {
        File.WriteAllText(FullName + ".tmp", Rtf.Write(this), System.Text.Encoding.ASCII);
        File.Copy(FullName + ".tmp", FullName, true);
        File.Delete(FullName + ".tmp");
      }
    }

    private void Changed()
    {
      if (FullName == null) return;
      // A save that meets the file open in a reader is tried again shortly.
      if (_timer == null) _timer = new Timer(_ => { try { Flush(); } catch (IOException) { _timer.Change(300, Timeout.Infinite); } });
      _timer.Change(300, Timeout.Infinite);
    }

    /// <summary>Replaces [s,e) with the given characters and moves the bookmarks that follow.</summary>
    internal void Replace(int s, int e, IList<Ch> with)
    {
      lock (this)
      {
        Chars.RemoveRange(s, e - s);
        Chars.InsertRange(s, with);
        int n = with.Count, delta = n - (e - s);
        foreach (var r in Marks.Values)
        {
          r.Start = r.Start >= e ? r.Start + delta : (r.Start > s ? s : r.Start);
          r.End = r.End >= e ? r.End + delta : (r.End > s ? s + n : r.End);
        }
      }
      Changed();
    }

    internal List<Ch> Make(string text, int at)
    {
      // New text takes the bold of the character it is put before; a new paragraph mark takes the
      // alignment of the paragraph it splits.
      bool bold = at < Chars.Count && Chars[at].B;
      int mark = at; while (mark < Chars.Count && Chars[mark].C != '\n') mark++;
      var align = mark < Chars.Count ? Chars[mark].A : WdParagraphAlignment.wdAlignParagraphLeft;
      return text.Replace("\r\n", "\n").Replace('\r', '\n').Select(c => new Ch { C = c, B = bold, A = align }).ToList();
    }

    internal void Format(int s, int e, Func<Ch, Ch> f)
    {
      lock (this) for (int i = s; i < e && i < Chars.Count; i++) Chars[i] = f(Chars[i]);
      Changed();
    }
  }

  public class Range
  {
    private readonly _Document _doc;
    internal Range(_Document doc, int start, int end) { _doc = doc; Start = start; End = end; }

    public int Start { get; set; }
    public int End { get; set; }

    public string Text
    {
      get => new string(_doc.Chars.Skip(Start).Take(End - Start).Select(c => c.Pic != null ? '/' : c.C == '\n' ? '\r' : c.C).ToArray());
      set { var chars = _doc.Make(value ?? "", Start); _doc.Replace(Start, End, chars); End = Start + chars.Count; }
    }

    public void InsertBefore(string Text) { var chars = _doc.Make(Text, Start); _doc.Replace(Start, Start, chars); End += chars.Count; }

    public void Collapse(ref object Direction)
    {
      if (Direction is WdCollapseDirection d && d == WdCollapseDirection.wdCollapseEnd) Start = End; else End = Start;
    }

    public Find Find => new Find(this);
    public Font Font => new Font(_doc, this);
    public ParagraphFormat ParagraphFormat => new ParagraphFormat(_doc, this);
    internal _Document Document => _doc;
  }

  public class Find
  {
    private readonly Range _range;
    internal Find(Range range) { _range = range; }

    /// <summary>Finds FindText inside the range (case-blind unless MatchCase, whole words with MatchWholeWord, the
    /// last one first when Forward is false) and moves the range onto it. The replace, wildcard and format options
    /// are not taken.</summary>
    public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
      ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
      ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
      ref object MatchAlefHamza, ref object MatchControl)
    {
      string text = _range.Text, find = (string)FindText;
      var cmp = MatchCase is bool mc && mc ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
      bool whole = MatchWholeWord is bool mw && mw, back = Forward is bool fw && !fw;
      for (int i = back ? text.LastIndexOf(find, cmp) : text.IndexOf(find, cmp); i >= 0;
           i = back ? (i == 0 ? -1 : text.LastIndexOf(find, i + find.Length - 2, cmp)) : text.IndexOf(find, i + 1, cmp))
      {
        if (whole && ((i > 0 && char.IsLetterOrDigit(text[i - 1])) || (i + find.Length < text.Length && char.IsLetterOrDigit(text[i + find.Length]))))
          continue;
        _range.Start += i;
        _range.End = _range.Start + find.Length;
        return true;
      }
      return false;
    }
  }

  public class Font
  {
    private readonly _Document _doc; private readonly Range _r;
    internal Font(_Document doc, Range r) { _doc = doc; _r = r; }

    /// <summary>Any non-zero value (Word's true is -1) sets bold.</summary>
    public int Bold
    {
      set => _doc.Format(_r.Start, _r.End, c => { c.B = value != 0; return c; });
    }
  }

  public class ParagraphFormat
  {
    private readonly _Document _doc; private readonly Range _r;
    internal ParagraphFormat(_Document doc, Range r) { _doc = doc; _r = r; }

    /// <summary>The alignment lives on the paragraph marks of every paragraph the range touches.</summary>
    public WdParagraphAlignment Alignment
    {
      set => _doc.Format(_r.Start, MarkAfter(Math.Max(_r.Start, _r.End - 1)) + 1, c => { if (c.C == '\n') c.A = value; return c; });
    }

    private int MarkAfter(int i) { while (i < _doc.Chars.Count && _doc.Chars[i].C != '\n') i++; return i; }
  }

  public class Bookmarks
  {
    private readonly _Document _doc;
    internal Bookmarks(_Document doc) { _doc = doc; }
    public bool Exists(string Name) => _doc.Marks.ContainsKey(Name);
    /// <summary>
    /// Only a name is taken here, and a missing one throws KeyNotFoundException. Word also takes a
    /// number and throws a COMException for a missing bookmark.
    /// </summary>
    public Bookmark get_Item(ref object Index) => new Bookmark((string)Index, _doc.Marks[(string)Index]);
  }

  public class Bookmark
  {
    internal Bookmark(string name, Range range) { Name = name; _range = range; }
    private readonly Range _range;
    public string Name { get; }
    public Range Range => new Range(_range.Document, _range.Start, _range.End);
  }

  public class InlineShapes
  {
    private readonly _Document _doc;
    internal InlineShapes(_Document doc) { _doc = doc; }

    /// <summary>Embeds the picture file in place of Range (at the start of the document when Range is
    /// missing).</summary>
    public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
    {
      // LinkToFile and SaveWithDocument are ignored and the picture is always embedded, while Word
      // links to the file when LinkToFile is true.
      var r = Range as Range ?? new Range(_doc, 0, 0);
      var ch = _doc.Make("/", r.Start)[0];
      ch.Pic = File.ReadAllBytes(FileName);
      using (var img = Image.FromStream(new MemoryStream(ch.Pic)))
      {
        ch.W = img.Width; ch.H = img.Height;
        ch.Jpeg = img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg);
        if (!ch.Jpeg && !img.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
          using (var ms = new MemoryStream()) { img.Save(ms, System.Drawing.Imaging.ImageFormat.Png); ch.Pic = ms.ToArray(); }
      }
      _doc.Replace(r.Start, r.End, new[] { ch });
      return new InlineShape();
    }
  }

  public class InlineShape { internal InlineShape() { } }

  /// <summary>The RTF this Word reads and writes: paragraphs with their alignment, bold, bookmarks and (written
  /// only) PNG/JPEG pictures.</summary>
  internal static class Rtf
  {
    public static void Read(string rtf, _Document doc)
    {
      var chars = doc.Chars;
      StandIn.RtfText.Read(rtf, (c, st) => chars.Add(new _Document.Ch { C = c, B = st.B, A = (WdParagraphAlignment)st.Align }), (name, start) =>
      {
        if (start) doc.Marks[name] = new Range(doc, chars.Count, chars.Count);
        else if (doc.Marks.TryGetValue(name, out var r)) r.End = chars.Count;
      });
      if (chars.Count == 0 || chars[chars.Count - 1].C != '\n') chars.Add(new _Document.Ch { C = '\n' });
    }

    public static string Write(_Document doc)
    {
      var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Arial;}}\f0\fs20" + "\n");
      var chars = doc.Chars;
      bool b = false, start = true;
      for (int i = 0; i <= chars.Count; i++)
      {
        foreach (var m in doc.Marks) if (m.Value.End == i && m.Value.Start < i) sb.Append(@"{\*\bkmkend " + m.Key + "}");
        if (i == chars.Count) break;
        if (start)
        {
          int mark = i; while (chars[mark].C != '\n') mark++;
          sb.Append(@"\pard" + "\\q" + "lcrj"[(int)chars[mark].A] + " ");
          start = false;
        }
        foreach (var m in doc.Marks) if (m.Value.Start == i) sb.Append(@"{\*\bkmkstart " + m.Key + "}");
        var c = chars[i];
        if (c.B != b && c.C != '\n') { sb.Append(c.B ? @"\b " : @"\b0 "); b = c.B; }
        if (c.Pic != null)
        {
          sb.Append(@"{\pict" + (c.Jpeg ? @"\jpegblip" : @"\pngblip") + $@"\picw{c.W}\pich{c.H}\picwgoal{c.W * 15}\pichgoal{c.H * 15}" + "\n");
          for (int k = 0; k < c.Pic.Length; k++) { sb.Append(c.Pic[k].ToString("x2")); if (k % 64 == 63) sb.Append('\n'); }
          sb.Append("}");
        }
        else if (c.C == '\n') { sb.Append(@"\par" + "\n"); start = true; }
        else if (c.C == '\t') sb.Append(@"\tab ");
        else if (c.C == '\\' || c.C == '{' || c.C == '}') sb.Append('\\').Append(c.C);
        else if (c.C > 127) sb.Append(@"\u" + (short)c.C + "?");
        else sb.Append(c.C);
      }
      return sb.Append("}").ToString();
    }
  }
}
