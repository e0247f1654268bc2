/*
 * Loads an MSCC5 survey file into SurveyData by XML deserialization as soon as the object is
 * built, and GetStandard always reports "mscc5". SetPath only stores the new path until
 * LoadProject is called again.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Serialization;

namespace Lorvolia
{
  public class XMLImport : IXMLImport
  {
    private string _pathToXMLFile;
    public SurveyGroup SurveyData;

    public XMLImport(string pathToXMLFile)
    {
      _pathToXMLFile = pathToXMLFile;
      LoadProject();
    }

    public string GetStandard()
    {
      return "mscc5";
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
        var ser = new XmlSerializer(typeof(SurveyGroup));
        // FileShare.ReadWrite lets the file be read while another program holds it open for
        // writing. Any failure is shown in a message box and rethrown, so the constructor throws
        // too.
        using (var reader = new FileStream(_pathToXMLFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
          SurveyData = (SurveyGroup)ser.Deserialize(reader);
        }
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show(ex.Message);
        throw;
      }
    }
  }
}
