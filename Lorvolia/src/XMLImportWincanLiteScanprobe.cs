/*
 * Loads a WinCan Scanprobe export into SurveyData by XML deserialization as soon as the object is
 * built, and reports the standard as "winscan". SetPath alone does not reload.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Lorvolia
{
  public class XMLImportWincanLiteScanProbe : IXMLImport
  {
    private string _pathToXMLFile;
    public ScanprobeWincanXML.exportdata SurveyData;

    public XMLImportWincanLiteScanProbe(string pathToXMLFile)
    {
      _pathToXMLFile = pathToXMLFile;
      LoadProject();
    }

    public string GetStandard()
    {
      return "winscan";
    }

    public string GetPath()
    {
      return _pathToXMLFile;
    }

    public void SetPath(string path)
    {
      _pathToXMLFile = path;
    }
    public void LoadProject()
    {
      try
      {
        XmlSerializer ser;
        ser = new XmlSerializer(typeof(ScanprobeWincanXML.exportdata));

        // The default sharing mode lets other readers in but fails if another program holds the
        // file open for writing. Errors are shown, then rethrown.
        using (var reader = new FileStream(_pathToXMLFile, FileMode.Open, FileAccess.Read))
        {
          SurveyData = (ScanprobeWincanXML.exportdata)ser.Deserialize(reader);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        throw;
      }
    }
  }
}
