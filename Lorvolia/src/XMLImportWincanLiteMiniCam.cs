/*
 * Loads a WinCan MiniCam export into SurveyData by XML deserialization as soon as the object is
 * built, and reports the standard as "winmini". SetPath alone does not reload.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Lorvolia
{
  class XMLImportWincanLiteMiniCam : IXMLImport
  {
    private string _pathToXMLFile;
    public WincanMiniCamXML.exportdata SurveyData;

    public XMLImportWincanLiteMiniCam(string pathToXMLFile)
    {
      _pathToXMLFile = pathToXMLFile;
      LoadProject();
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
        ser = new XmlSerializer(typeof(WincanMiniCamXML.exportdata));

        // The default sharing mode lets other readers in but fails if another program holds the
        // file open for writing. Errors are shown, then rethrown.
        using (var reader = new FileStream(_pathToXMLFile, FileMode.Open, FileAccess.Read))
        {
          SurveyData = (WincanMiniCamXML.exportdata)ser.Deserialize(reader);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
        throw;
      }
    }

    public string GetStandard()
    {
      return "winmini";
    }
  }
}
