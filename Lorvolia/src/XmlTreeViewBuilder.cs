using System.Windows.Forms;
using System.Xml;

namespace Lorvolia
{
    /// <summary>
    /// Shows an XmlDocument in a TreeView: one node per element, named after it, holding its
    /// attributes ("name = value") and its text as child nodes. The root node is expanded.
    /// </summary>
    public class XmlTreeViewBuilder
    {
        private readonly XmlDocument _document;
        private readonly TreeView _treeView;

        public XmlTreeViewBuilder(XmlDocument document, TreeView treeView)
        {
            _document = document;
            _treeView = treeView;
        }

        public void getTreeView()
        {
            _treeView.BeginUpdate();
            _treeView.Nodes.Clear();
            if (_document.DocumentElement != null)
            {
                AddNode(_treeView.Nodes, _document.DocumentElement).Expand();
            }
            _treeView.EndUpdate();
        }

        private static TreeNode AddNode(TreeNodeCollection nodes, XmlNode xmlNode)
        {
            if (!(xmlNode is XmlElement))
            {
                return nodes.Add(xmlNode.Value.Trim());
            }
            TreeNode treeNode = nodes.Add(xmlNode.Name);
            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                treeNode.Nodes.Add(attribute.Name + " = " + attribute.Value);
            }
            foreach (XmlNode child in xmlNode.ChildNodes)
            {
                if (child is XmlElement || child is XmlText || child is XmlCDataSection)
                {
                    AddNode(treeNode.Nodes, child);
                }
            }
            return treeNode;
        }
    }
}
