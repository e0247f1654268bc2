// Stand-in for the report viewer that the "html template" folder ships beside a disk HTML report, which autorun.inf
// starts: it opens the report's launch.htm, which sits beside it, with the system's default browser.
using System;
using System.Diagnostics;
using System.IO;

namespace ReportViewer
{
  static class Program
  {
    static void Main()
    {
      Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "launch.htm"));
    }
  }
}
