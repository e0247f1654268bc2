// Stand-in for PDFiumSharp (PDF pages rendered to bitmaps by PDFium), which can't be had here. It hands on to
// Debian's poppler-utils: pdfinfo gives the pages and their sizes in points, pdftoppm renders a page.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace PDFiumSharp
{
  public sealed class PdfDocument : IDisposable
  {
    public PdfDocument(string fileName)
    {
      string info = Poppler.Run("pdfinfo", $"-f 1 -l 1000000 \"{fileName}\"");
      foreach (Match m in Regex.Matches(info, @"^Page\s+\d+\s+size:\s+([\d.]+) x ([\d.]+)", RegexOptions.Multiline))
        Pages.Add(new PdfPage(fileName, Pages.Count + 1, double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)));
    }

    public List<PdfPage> Pages { get; } = new List<PdfPage>();

    /// <summary>
    /// Does nothing here, as no PDFium handle is held; the real document frees its native
    /// resources.
    /// </summary>
    public void Dispose() { }
  }

  public sealed class PdfPage
  {
    private readonly string _file;
    private readonly int _number;
    internal PdfPage(string file, int number, double width, double height) { _file = file; _number = number; Width = width; Height = height; }

    /// <summary>In points.</summary>
    public double Width { get; }
    public double Height { get; }

    /// <summary>Renders the page stretched over the whole bitmap.</summary>
    public void Render(PDFiumBitmap renderTarget)
    {
      string prefix = Path.Combine(Path.GetTempPath(), "pdfium-" + Guid.NewGuid().ToString("N"));
      Poppler.Run("pdftoppm", $"-f {_number} -l {_number} -scale-to-x {renderTarget.Width} -scale-to-y {renderTarget.Height} -png -singlefile \"{_file}\" \"{prefix}\"");
      try
      {
        using (var page = Image.FromStream(new MemoryStream(File.ReadAllBytes(prefix + ".png"))))
        using (var g = Graphics.FromImage(renderTarget.Bitmap))
          g.DrawImage(page, 0, 0, renderTarget.Width, renderTarget.Height);
      }
      finally { File.Delete(prefix + ".png"); }
    }
  }

  public sealed class PDFiumBitmap : IDisposable
  {
    public PDFiumBitmap(int width, int height, bool hasAlpha)
    {
      Bitmap = new Bitmap(width, height, hasAlpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb);
    }

    internal Bitmap Bitmap { get; }
    public int Width => Bitmap.Width;
    public int Height => Bitmap.Height;

    public Stream AsBmpStream(double dpiX, double dpiY)
    {
      Bitmap.SetResolution((float)dpiX, (float)dpiY);
      var ms = new MemoryStream();
      Bitmap.Save(ms, ImageFormat.Bmp);
      ms.Position = 0;
      return ms;
    }

    public void Dispose() { Bitmap.Dispose(); }
  }

  internal static class Poppler
  {
    public static string Run(string tool, string args)
    {
      var psi = new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
      using (var p = Process.Start(psi))
      {
        var err = p.StandardError.ReadToEndAsync();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0) throw new IOException($"{tool} failed: {err.Result.Trim()}");
        return output;
      }
    }
  }
}
