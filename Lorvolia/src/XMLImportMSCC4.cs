/*
 * Loads an MSCC4 survey file into SurveyData as soon as the object is built, and reports the
 * standard as "mscc4". The whole file is read as text and rebuilt with element namespaces removed
 * before deserialization, so the MSCC4XML types match on local names alone. Unknown attributes
 * each pop up a message but do not stop the load; exceptions are shown and rethrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Lorvolia
{
  class XMLImportMSCC4 : IXMLImport
  {
    private string _pathToXMLFile;
    public MSCC4XML.SurveyGroup SurveyData;

    public XMLImportMSCC4(string pathToXMLFile)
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

        ser = new XmlSerializer(typeof(MSCC4XML.SurveyGroup));
        ser.UnknownAttribute += MySerializer_UnknownAttribute;

        string xmlData = File.ReadAllText(_pathToXMLFile);

        //remove the element namespaces before deserializing
        xmlData = RemoveAllNamespaces(xmlData);
        //read the XML from a string
        using (StringReader reader = new StringReader(xmlData))
        {
          SurveyData = (MSCC4XML.SurveyGroup)ser.Deserialize(reader);
        }
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(ex.Message);
        throw;
      }
    }

    private void MySerializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
    {
      System.Windows.Forms.MessageBox.Show("Missing XML Element " + e.LineNumber.ToString() + " " + e.Attr.ToString());
    }


    public string GetStandard()
    {
      return "mscc4";
    }

    public static string RemoveAllNamespaces(string xmlDocument)
    {
      return RemoveAllNamespaces(XElement.Parse(xmlDocument)).ToString();
    }

    private static XElement RemoveAllNamespaces(XElement xmlDocument)
    {
      // Leaf elements keep their local name, text and attributes, with attributes copied as they
      // are. Elements with children keep only their local name and their cleaned child elements,
      // so their own attributes and any text beside the children are dropped.
      if (!xmlDocument.HasElements)
      {
        XElement xElement = new XElement(xmlDocument.Name.LocalName);
        xElement.Value = xmlDocument.Value;

        foreach (XAttribute attribute in xmlDocument.Attributes())
          xElement.Add(attribute);

        return xElement;
      }
      return new XElement(xmlDocument.Name.LocalName, xmlDocument.Elements().Select(el => RemoveAllNamespaces(el)));
    }
  }
}
