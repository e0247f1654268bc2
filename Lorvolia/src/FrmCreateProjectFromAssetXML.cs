/*
 * Loads an asset survey XML file chosen by the user, shows it as a tree, fills the project header
 * text boxes and lists one checkable row per surveyed pipe, then passes the ticked rows to the
 * main form for import. The file is read twice: once as an XmlDocument for the tree and once
 * through XmlSerializer into _XMLInternal. Each row holds start node, node type, flow letter and
 * finish node. Rows whose node type fails isValidNode are tagged "bad" and coloured pink.
 * butCreateProject_Click reads those rows and text boxes, so it depends on a file having been
 * opened first.
 */
using static Lorvolia.AssetSurveyXML;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Lorvolia
{
    public partial class FrmCreateProjectFromAssetXML : Form
    {
        /// <summary>
        /// Set only after XmlDocument.Load succeeds, so a failed open keeps the previous path.
        /// </summary>
        private string _file;
        private projects _XMLInternal;


        public FrmCreateProjectFromAssetXML() => InitializeComponent();

        /// <summary>
        /// An index at or past the row count returns false instead of throwing, so callers can ask
        /// before any file is loaded.
        /// </summary>
        public bool LoadHeaderAtIndex(int index)
        {
            if (lvSections.Items.Count <= index)
            {
                return false;
            }
            return lvSections.Items[index].Checked;
        }

        private void but_xmlOpen_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = "XML Files (*.xml)|*.xml",
                FilterIndex = 2,
                RestoreDirectory = true
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // This first Load is the well-formedness check: on failure the message is shown
                // and the method returns before the tree, list or header fields change.
                var xmlDocument = new XmlDocument();
                try
                {
                    xmlDocument.Load(openFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                this._file = openFileDialog.FileName;
                var xmlTreeViewBuilder = new XmlTreeViewBuilder(xmlDocument, treeView1);
                xmlTreeViewBuilder.getTreeView();
                // Clearing before parsing keeps rows from two files apart; if parsing later fails,
                // the rows added up to that point remain.
                lvSections.Items.Clear();

                try
                {
                    var serializer = new XmlSerializer(typeof(projects), new XmlRootAttribute("projects"));

                    using (var fileStream = new FileStream(_file, FileMode.Open, FileAccess.Read))
                    {
                        _XMLInternal = (projects)serializer.Deserialize(fileStream);
                    }


                    var project = _XMLInternal.project;

                    this.textBox_Client.Text = project.customerOrClient;
                    this.textBox_DataProvider.Text = project.dataProvider;
                    this.textBox_SiteAddress.Text = project.siteAddress;
                    this.textBox_SitePostcode.Text = project.postCode;
                    this.textBox_SiteTown.Text = project.townOrCity;

                    // startNode and nodeType carry over between entries, across cards too: a
                    // "general" entry sets them, and each later pipe entry is listed under that
                    // node until the next "general". For example, general MH12 followed by an
                    // outgoing pipe to MH13 gives the row MH12 | node type | D | MH13.
                    string startNode = "";
                    string nodeType = "";

                    foreach (var projectsProjectCardData in project.cardsData)
                    {
                        foreach (var projectsProjectCardDataData in projectsProjectCardData.data)
                        {
                            var entryType = projectsProjectCardDataData.GetValueFor(AssetSurveyXML.ItemsChoiceType.type).ToString();

                            if (entryType == "general")
                            {
                                startNode = projectsProjectCardDataData.GetValueFor(AssetSurveyXML.ItemsChoiceType.manholeRef).ToString();
                                nodeType = projectsProjectCardDataData.GetValueFor(AssetSurveyXML.ItemsChoiceType.nodeType).ToString().Truncate(2);
                            }

                            // Outgoing pipes met before any "general" entry are skipped, since
                            // startNode is still empty.
                            if (entryType == "outgoing pipes" && startNode != string.Empty)
                            {
                                var listViewItem = lvSections.Items.Add(startNode);

                                listViewItem.SubItems.Add(nodeType.Truncate(2));
                                listViewItem.SubItems.Add("D");

                                var downstreamRef = projectsProjectCardDataData.GetValueFor(AssetSurveyXML.ItemsChoiceType.downStreamRef).ToString().Truncate(20);

                                // An empty downstream reference is shown as "unknown" in the
                                // Finish column.
                                if (string.IsNullOrEmpty(downstreamRef))
                                {
                                    downstreamRef = "unknown";
                                }

                                listViewItem.SubItems.Add(downstreamRef);

                                // This tests the node type column, not the start node reference.
                                if (!isValidNode(listViewItem.SubItems[1].Text))
                                {
                                    listViewItem.Tag = "bad";
                                    listViewItem.BackColor = Color.LightPink;
                                }
                            }

                            // Incoming pipes get flow "U" and their upstream reference as Finish;
                            // this branch makes no startNode or empty-reference check.
                            if (entryType == "incoming pipes")
                            {
                                var listViewItem2 = lvSections.Items.Add(startNode);
                                listViewItem2.SubItems.Add(nodeType);
                                listViewItem2.SubItems.Add("U");

                                var upstreamRef = projectsProjectCardDataData.GetValueFor(AssetSurveyXML.ItemsChoiceType.upStreamRef).ToString().Truncate(20);

                                listViewItem2.SubItems.Add(upstreamRef);

                                if (!isValidNode(listViewItem2.SubItems[1].Text))
                                {
                                    listViewItem2.Tag = "bad";
                                    listViewItem2.BackColor = Color.LightPink;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any error while deserializing or reading values ends the loop; header fields
                    // and rows already filled stay as they are.
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// A node passes when its Truncate(2) value exactly matches, case-sensitively, one of the
        /// fourteen codes: "MH" passes, "mh" fails.
        /// </summary>
        private bool isValidNode(string node)
        {
            var nodes = new string[] { "BR", "OC", "OF", "RG", "IC", "LH", "MH", "RE", "BN", "CP", "GY", "OS", "SK", "WR" };
            return nodes.Contains(node.Truncate(2));
        }

        /// <summary>
        /// Each row that is ticked and not tagged "bad" becomes one ImportAssetInfoSection call
        /// carrying the current header text boxes. The node type goes twice, the second time with
        /// "F" appended (MH and MHF), then start node, the Finish column (index 3) and the flow
        /// column (index 2), in that order.
        /// </summary>
        private void butCreateProject_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem listViewItem in lvSections.Items)
            {
                if (listViewItem.Checked)
                {
                    if (listViewItem.Tag == null || listViewItem.Tag.ToString() != "bad")
                    {
                        // Client,  Address , town, postcode
                        FrmMain.GetInstance().ImportAssetInfoSection(textBox_Client.Text,
                                                                     textBox_SiteAddress.Text,
                                                                     textBox_SiteTown.Text,
                                                                     textBox_SitePostcode.Text,
                                                                     textBox_DataProvider.Text,
                                                                     // nodes etc
                                                                     listViewItem.SubItems[1].Text,
                                                                     listViewItem.SubItems[1].Text + "F",
                                                                     listViewItem.Text,
                                                                     listViewItem.SubItems[3].Text,
                                                                     listViewItem.SubItems[2].Text);
                    }
                }
            }
            // The form is hidden rather than closed, so the loaded list and text boxes stay
            // available. The result ends the dialog first: Mono re-enables the main window only
            // for a dialog that ends with a result.
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }
    }
}
