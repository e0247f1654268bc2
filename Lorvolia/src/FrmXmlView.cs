using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// Shows an exported XML file read-only, as BuildXml opens it once the export is written.
    /// </summary>
    public class FrmXmlView : Form
    {
        private readonly TextBox _tbXml;

        public FrmXmlView()
        {
            _tbXml = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9F) };
            Controls.Add(_tbXml);
            Size = new Size(800, 600);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "XML View";
        }

        public void LoadFile(string fileName)
        {
            _tbXml.Text = File.ReadAllText(fileName).Replace("\r\n", "\n").Replace("\n", "\r\n");
            Text = "XML View - " + Path.GetFileName(fileName);
        }
    }
}
