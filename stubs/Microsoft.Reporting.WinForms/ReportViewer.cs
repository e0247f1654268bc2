// Stand-in for Microsoft ReportViewer for WinForms (Microsoft.Reporting.WinForms), the RDLC renderer, which
// can't be had here. LocalReport reads the report definition at ReportPath (its declared parameters, data sets
// and subreports), checks that every parameter set is declared (and that Boolean ones are true or false) and that
// every data set is supplied, raises SubreportProcessing for each subreport it shows (a Hidden visibility may
// name a Boolean parameter; the subreport's own .rdlc is read from beside the report), and renders
// a plain listing: the parameters and the rows of every data set, as a PDF or in the viewer's text pane.
// The report's layout itself is not reproduced.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
  public enum DisplayMode { Normal, PrintLayout }

  public delegate void ReportErrorEventHandler(object sender, ReportErrorEventArgs e);

  public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

  public class ReportErrorEventArgs : EventArgs
  {
    internal ReportErrorEventArgs(Exception e) { Exception = e; }
    public Exception Exception { get; }
  }

  public class SubreportProcessingEventArgs : EventArgs
  {
    internal SubreportProcessingEventArgs(string path) { ReportPath = path; }
    public string ReportPath { get; }
    public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
  }

  public class ReportParameter
  {
    public ReportParameter(string name, string value) { Name = name; Values.Add(value); }
    public string Name { get; }
    public List<string> Values { get; } = new List<string>();
  }

  public class ReportParameterCollection : Collection<ReportParameter> { }

  public class ReportDataSource
  {
    public ReportDataSource(string name, DataTable dataSourceValue) { Name = name; Value = dataSourceValue; }
    public string Name { get; }
    public object Value { get; }
  }

  public class ReportDataSourceCollection : Collection<ReportDataSource>
  {
    public ReportDataSource this[string name] => this.FirstOrDefault(d => d.Name == name);
  }

  public class Warning { }

  public class RenderingExtension
  {
    private bool m_isVisible = true;
    internal RenderingExtension(string name) { Name = name; }
    public string Name { get; }
    public bool Visible => m_isVisible;
  }

  public class ServerReport { public string BearerToken { get; set; } }

  public class LocalReport : IDisposable
  {
    private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();
    /// <summary>
    /// Only PDF is listed here, so the export drop-down offers nothing else; the real local report
    /// also lists renderers such as Excel and Word.
    /// </summary>
    private readonly RenderingExtension[] _extensions = { new RenderingExtension("PDF") };

    public string ReportPath { get; set; }
    public bool EnableExternalImages { get; set; }
    public bool EnableHyperlinks { get; set; }
    public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
    public event SubreportProcessingEventHandler SubreportProcessing;

    public RenderingExtension[] ListRenderingExtensions() => _extensions;

    public void SetParameters(IEnumerable<ReportParameter> parameters)
    {
      var declared = XDocument.Load(ReportPath).Descendants().Where(e => e.Name.LocalName == "ReportParameter")
        .ToDictionary(e => (string)e.Attribute("Name"), e => e.Elements().FirstOrDefault(d => d.Name.LocalName == "DataType")?.Value);
      foreach (var p in parameters)
      {
        if (!declared.TryGetValue(p.Name, out var type))
          throw new InvalidOperationException($"An attempt was made to set a report parameter '{p.Name}' that is not defined in this report.");
        string value = p.Values.FirstOrDefault();
        if (type == "Boolean" && !bool.TryParse(value, out _))
          throw new InvalidOperationException($"The value provided for the report parameter '{p.Name}' is not valid for its type.");
        _parameters[p.Name] = value;
      }
    }

    /// <summary>
    /// Every format but PDF throws here and deviceInfo is ignored; the real renderer also takes
    /// formats such as Excel, Word and Image and applies the device settings.
    /// </summary>
    public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
    {
      if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
        throw new NotSupportedException($"The rendering extension '{format}' is not supported.");
      mimeType = "application/pdf"; encoding = null; fileNameExtension = "pdf"; streams = new string[0]; warnings = new Warning[0];
      return StandIn.TextPdf.Write(Lines());
    }

    /// <summary>
    /// Does nothing here; the real call releases the sandbox application domain that processes the
    /// report.
    /// </summary>
    public void ReleaseSandboxAppDomain() { }

    public void Dispose() { }

    internal List<string> Lines()
    {
      var lines = new List<string>();
      var doc = XDocument.Load(ReportPath);
      lines.Add(Path.GetFileNameWithoutExtension(ReportPath));
      var declared = Declared(doc, "ReportParameter").ToList();
      if (declared.Count > 0) lines.Add("Parameters");
      foreach (var name in declared)
        lines.Add($"  {name}: {(_parameters.TryGetValue(name, out var v) ? v : "")}");
      Body(doc, DataSources, Path.GetDirectoryName(ReportPath), lines, "");
      return lines;
    }

    private void Body(XDocument doc, ReportDataSourceCollection sources, string folder, List<string> lines, string indent)
    {
      foreach (var set in Declared(doc, "DataSet"))
      {
        var table = sources[set]?.Value as DataTable
          ?? throw new InvalidOperationException($"A data source instance has not been supplied for the data source '{set}'.");
        lines.Add($"{indent}{set} ({table.Rows.Count} rows)");
        foreach (DataRow row in table.Rows)
        {
          if (row.RowState == DataRowState.Deleted) continue;
          lines.Add(indent + "  " + string.Join("; ", table.Columns.Cast<DataColumn>().Where(c => row[c] != DBNull.Value)
            .Select(c => $"{c.ColumnName}={(row[c] is byte[] b ? $"[{b.Length} bytes]" : row[c])}")));
        }
      }
      foreach (var sub in doc.Descendants().Where(e => e.Name.LocalName == "Subreport" && !Hidden(e)))
      {
        string name = sub.Elements().First(e => e.Name.LocalName == "ReportName").Value;
        var args = new SubreportProcessingEventArgs(name);
        SubreportProcessing?.Invoke(this, args);
        string path = Path.Combine(folder, name + ".rdlc");
        lines.Add($"{indent}Subreport {name}");
        if (File.Exists(path)) Body(XDocument.Load(path), args.DataSources, folder, lines, indent + "  ");
        else lines.Add($"{indent}  The subreport '{name}' could not be found.");
      }
    }

    /// <summary>A Hidden visibility of the form "=Parameters!Name.Value" or "=Not Parameters!Name.Value" over a
    /// Boolean parameter, or a literal true/false.</summary>
    private bool Hidden(XElement item)
    {
      string hidden = item.Descendants().FirstOrDefault(e => e.Name.LocalName == "Hidden")?.Value.Trim();
      if (hidden == null || bool.TryParse(hidden, out var literal) && !literal) return false;
      if (bool.TryParse(hidden, out literal)) return true;
      // Any other expression throws here, whereas the real processor evaluates the full expression
      // language.
      var m = Regex.Match(hidden, @"^=\s*(Not\s+)?Parameters!(\w+)\.Value$", RegexOptions.IgnoreCase);
      if (!m.Success) throw new NotSupportedException($"The visibility expression '{hidden}' is not supported.");
      bool value = _parameters.TryGetValue(m.Groups[2].Value, out var v) && bool.TryParse(v, out var b) && b;
      return m.Groups[1].Success ? !value : value;
    }

    private static IEnumerable<string> Declared(XDocument doc, string element) =>
      doc.Descendants().Where(e => e.Name.LocalName == element && e.Attribute("Name") != null).Select(e => (string)e.Attribute("Name"));
  }

  /// <summary>The viewer: the export tool strip (toolStrip1, with the "export" drop-down) over a text pane that
  /// shows the rendered listing.</summary>
  public class ReportViewer : UserControl
  {
    private readonly TextBox _pane = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
    private readonly ToolStripDropDownButton _export = new ToolStripDropDownButton("Export") { Name = "export" };

    public ReportViewer()
    {
      var strip = new ToolStrip { Name = "toolStrip1", Dock = DockStyle.Top };
      strip.Items.Add(_export);
      _export.DropDownOpening += (s, e) =>
      {
        _export.DropDownItems.Clear();
        foreach (var ext in LocalReport.ListRenderingExtensions().Where(x => x.Visible))
          _export.DropDownItems.Add(ext.Name, null, (o, a) => Export(ext.Name));
      };
      _export.DropDownItems.Add("PDF");
      Controls.Add(_pane);
      Controls.Add(strip);
    }

    public LocalReport LocalReport { get; } = new LocalReport();
    public ServerReport ServerReport { get; } = new ServerReport();
    public event ReportErrorEventHandler ReportError;

    /// <summary>The report is rendered into the pane when the viewer is on screen (again when the mode is
    /// set while it is).</summary>
    public void SetDisplayMode(DisplayMode mode)
    {
      // The mode is ignored here; the real viewer switches between normal and print-layout views.
      if (Visible && IsHandleCreated) ShowReport();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (Visible && IsHandleCreated) ShowReport();
    }

    private void ShowReport()
    {
      try { _pane.Text = string.Join(Environment.NewLine, LocalReport.Lines()); }
      catch (Exception e) { ReportError?.Invoke(this, new ReportErrorEventArgs(e)); }
    }

    private void Export(string format)
    {
      using (var dlg = new SaveFileDialog { Filter = format + "|*." + format.ToLower() })
      {
        if (dlg.ShowDialog(this) != DialogResult.OK) return;
        try { File.WriteAllBytes(dlg.FileName, LocalReport.Render(format, null, out _, out _, out _, out _, out _)); }
        catch (Exception e) { ReportError?.Invoke(this, new ReportErrorEventArgs(e)); }
      }
    }
  }
}
