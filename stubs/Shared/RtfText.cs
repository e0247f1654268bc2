// Part of the report stand-ins in stubs/ (linked into Microsoft.Office.Interop.Word and
// Telerik.WinControls.RichTextEditor): a small RTF reader that hands on each character with its bold, italic,
// underline and paragraph alignment, a '\n' at each paragraph end, and the bookmarks. Font, colour and style
// tables, pictures and other destinations are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace StandIn
{
  internal struct RtfStyle { public bool B, I, U; public int Align; }

  internal static class RtfText
  {
    private static readonly string[] Skipped = { "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "generator", "listtable", "listoverridetable" };

    /// <summary>Align: 0 left, 1 centre, 2 right, 3 justified.</summary>
    public static void Read(string rtf, Action<char, RtfStyle> put, Action<string, bool> mark = null)
    {
      var stack = new Stack<(RtfStyle, bool)>();
      var st = new RtfStyle();
      bool skip = false, star = false;
      int uskip = 0;
      void Add(char c) { if (skip) return; if (uskip > 0) { uskip--; return; } put(c, st); }
      for (int i = 0; i < rtf.Length; i++)
      {
        char c = rtf[i];
        if (c == '{') { stack.Push((st, skip)); star = false; }
        else if (c == '}') { if (stack.Count > 0) (st, skip) = stack.Pop(); }
        else if (c == '\r' || c == '\n') { }
        else if (c != '\\') Add(c);
        else if (i + 1 < rtf.Length && !char.IsLetter(rtf[i + 1]))
        {
          char s = rtf[++i];
          if (s == '*') star = true;
          else if (s == '\'') { Add(Encoding.GetEncoding(1252).GetString(new[] { byte.Parse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber) })[0]); i += 2; }
          else if (s == '~') Add(' ');
          else if (s == '\r' || s == '\n') { if (!skip) put('\n', st); }
          else if (s != '-' && s != '_') Add(s);
        }
        else
        {
          int j = i + 1; while (j < rtf.Length && char.IsLetter(rtf[j])) j++;
          string word = rtf.Substring(i + 1, j - i - 1);
          int k = j; if (k < rtf.Length && rtf[k] == '-') k++; while (k < rtf.Length && char.IsDigit(rtf[k])) k++;
          int? arg = k > j ? int.Parse(rtf.Substring(j, k - j)) : (int?)null;
          i = k < rtf.Length && rtf[k] == ' ' ? k : k - 1;
          if (word == "bkmkstart" || word == "bkmkend")
          {
            int end = rtf.IndexOf('}', i + 1);
            if (!skip) mark?.Invoke(rtf.Substring(i + 1, end - i - 1).Trim(), word == "bkmkstart");
            i = end - 1;
            skip = true;
          }
          else if (star || Skipped.Contains(word)) skip = true;
          else if (word == "par" || word == "line") { if (!skip) put('\n', st); }
          else if (word == "pard") st.Align = 0;
          else if (word == "ql") st.Align = 0;
          else if (word == "qc") st.Align = 1;
          else if (word == "qr") st.Align = 2;
          else if (word == "qj") st.Align = 3;
          else if (word == "b") st.B = arg != 0;
          else if (word == "i") st.I = arg != 0;
          else if (word == "ul") st.U = arg != 0;
          else if (word == "ulnone") st.U = false;
          else if (word == "plain") st.B = st.I = st.U = false;
          else if (word == "tab") Add('\t');
          else if (word == "u" && arg.HasValue) { Add((char)(arg.Value < 0 ? arg.Value + 65536 : arg.Value)); uskip = 1; }
          star = false;
        }
      }
    }
  }
}
