/*
 * A Windows Forms dialog that lets the user pick an XML file, shows its contents in a tree, and on
 * Preview reads the same file into an AssetSurveyXML object. Opening the file parses it into an
 * XmlDocument, stores the path in _file only if parsing succeeds, and passes the document and
 * treeView1 to XmlTreeViewBuilder. Preview depends on that earlier step, because it reopens the
 * path in _file and deserializes it with XmlSerializer into _XMLInternal. Right-clicking the tree
 * shows a context menu whose items are grouped under Structure, Project Fields, Header Fields and
 * Observation Fields.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Lorvolia
{
    public class FrmOPenXMLImport : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView treeView1;
        private Button but_xmlOpen;
        /// <summary>
        /// Path of the most recent file that parsed successfully. A failed open leaves the previous
        /// value in place, and the value stays null until the first success.
        /// </summary>
        private string _file;
        private Button but_close;
        private Button butPreview;
        /// <summary>
        /// Result of the most recent successful Preview. It is assigned only after Deserialize
        /// returns, so a failed Preview keeps the earlier object.
        /// </summary>
        private AssetSurveyXML _XMLInternal;
        /// <summary>
        /// Created in InitializeComponent with the components container and set as treeView1's
        /// ContextMenuStrip, so right-clicking the tree shows this menu.
        /// </summary>
        private ContextMenuStrip ctxMnuMapNodes;
        private ToolStripMenuItem structureToolStripMenuItem;
        private ToolStripMenuItem parentNodeToolStripMenuItem;
        private ToolStripMenuItem projectOptionalNotMSCC5ToolStripMenuItem;
        private ToolStripMenuItem headersNodeToolStripMenuItem;
        private ToolStripMenuItem observationsNodeToolStripMenuItem;
        private ToolStripMenuItem projectFieldsToolStripMenuItem;
        private ToolStripMenuItem headerFieldsToolStripMenuItem;
        private ToolStripMenuItem clientToolStripMenuItem;
        private ToolStripMenuItem nameOfSurveyorToolStripMenuItem;
        private ToolStripMenuItem observationFieldsToolStripMenuItem;
        private ToolStripMenuItem clientsJobRefToolStripMenuItem;
        private ToolStripMenuItem contractorsJobRefToolStripMenuItem;
        private ToolStripMenuItem drainageAreaToolStripMenuItem;
        private ToolStripMenuItem divisionDistrictToolStripMenuItem;
        private ToolStripMenuItem pipelineLengthRefToolStripMenuItem;
        private ToolStripMenuItem dateToolStripMenuItem;
        private ToolStripMenuItem timeToolStripMenuItem;
        private ToolStripMenuItem locationStreetToolStripMenuItem;
        private ToolStripMenuItem locationTownToolStripMenuItem;
        private ToolStripMenuItem startNodeRefToolStripMenuItem;
        private ToolStripMenuItem startNodeGridRefXToolStripMenuItem;
        private ToolStripMenuItem startNodeGridRefYToolStripMenuItem;
        private ToolStripMenuItem depthAtStartNodeToolStripMenuItem;
        private ToolStripMenuItem node1RefToolStripMenuItem;
        private ToolStripMenuItem node1GridRefXToolStripMenuItem;
        private ToolStripMenuItem node1GridRefYToolStripMenuItem;
        private ToolStripMenuItem finishNodeRefToolStripMenuItem;
        private ToolStripMenuItem depthAtFinishNodeToolStripMenuItem;
        private ToolStripMenuItem node2GridRefXToolStripMenuItem;
        private ToolStripMenuItem node2GridRefYToolStripMenuItem;
        private ToolStripMenuItem node3RefToolStripMenuItem;
        private ToolStripMenuItem node3GridRefXToolStripMenuItem;
        private ToolStripMenuItem node3GridRefYToolStripMenuItem;
        private ToolStripMenuItem circLocStartLatToolStripMenuItem;
        private ToolStripMenuItem directionToolStripMenuItem;
        private ToolStripMenuItem heightDiameterToolStripMenuItem;
        private ToolStripMenuItem widthToolStripMenuItem;
        private ToolStripMenuItem precleanedToolStripMenuItem;
        private ToolStripMenuItem generalRemarksToolStripMenuItem;
        private ToolStripMenuItem criticalDrainSewerToolStripMenuItem;
        private ToolStripMenuItem pipeUnitLengthToolStripMenuItem;
        private ToolStripMenuItem expectedLengthToolStripMenuItem;
        private ToolStripMenuItem yearConstructedToolStripMenuItem;
        private ToolStripMenuItem methodOfInspectionToolStripMenuItem;
        private ToolStripMenuItem standardToolStripMenuItem;
        private ToolStripMenuItem videoImageFilenameToolStripMenuItem;
        private ToolStripMenuItem videoVolumeRefToolStripMenuItem;
        private ToolStripMenuItem photographicVolumeToolStripMenuItem;
        private ToolStripMenuItem clientDefined1ToolStripMenuItem;
        private ToolStripMenuItem clientDefined2ToolStripMenuItem;
        private ToolStripMenuItem clientDefined3ToolStripMenuItem;
        private ToolStripMenuItem clientDefined4ToolStripMenuItem;
        private ToolStripMenuItem clientDefined5ToolStripMenuItem;
        private ToolStripMenuItem videoRefToolStripMenuItem;
        private ToolStripMenuItem photographRefToolStripMenuItem;
        private ToolStripMenuItem distanceToolStripMenuItem;
        private ToolStripMenuItem continuousDefectToolStripMenuItem;
        private ToolStripMenuItem codeToolStripMenuItem;
        private ToolStripMenuItem jointToolStripMenuItem;
        private ToolStripMenuItem materialToolStripMenuItem;
        private ToolStripMenuItem dimension1ToolStripMenuItem;
        private ToolStripMenuItem dimension2ToolStripMenuItem;
        private ToolStripMenuItem percentageToolStripMenuItem;
        private ToolStripMenuItem clockRefAtFromToolStripMenuItem;
        private ToolStripMenuItem clockRefToToolStripMenuItem;
        private ToolStripMenuItem remarksToolStripMenuItem;

        public FrmOPenXMLImport()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Wired to but_xmlOpen. Nothing happens if the dialog is cancelled. A load error is shown
        /// in a message box and the method returns before _file or the tree is changed.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = "XML Files (*.xml)|*.xml";
            dlg.FilterIndex = 2;
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so relative paths elsewhere are not affected by browsing.
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(dlg.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                // The path is saved only after doc.Load succeeds, so Preview never uses a path
                // that failed to parse here.
                _file = dlg.FileName;
                // The builder receives the parsed document and the form's tree, and getTreeView
                // fills the tree from them.
                XmlTreeViewBuilder tb = new XmlTreeViewBuilder(doc, this.treeView1);
                tb.getTreeView();
            }
        }

        /// <summary>
        /// Hide keeps the instance alive, so _file, the tree and _XMLInternal remain if the same
        /// form is shown again. The button's DialogResult is OK, so a modal caller sees OK.
        /// </summary>
        private void but_close_Click(object sender, EventArgs e)
        { 
            this.Hide();
        }

        /// <summary>
        /// Reads the file again from disk rather than reusing the XmlDocument, so edits made after
        /// opening are picked up. If no file was opened, _file is null, the FileStream constructor
        /// throws, and the catch below reports it.
        /// </summary>
        private void butPreview_Click(object sender, EventArgs e)
        {
            try
            {
                // A serializer is built for AssetSurveyXML on each click. If the XML does not
                // match that type, Deserialize throws and the error is shown in the message box.
                XmlSerializer serializer = new
                XmlSerializer(typeof(AssetSurveyXML));

                // A FileStream is needed to read the XML document.
                using (FileStream fs = new FileStream(_file, FileMode.Open, FileAccess.Read))
                {
                    // The using block closes the stream even when Deserialize throws.
                    _XMLInternal = (AssetSurveyXML)serializer.Deserialize(fs);
                }   
            }
            catch (Exception eb) { 
                MessageBox.Show(eb.Message);
                // The message box is the only report; the exception does not reach the Click caller.
            }
        } 

        /// <summary>
        /// Disposing components also releases ctxMnuMapNodes, because the menu was created with
        /// that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer setup. The tree is anchored on all four sides, so it resizes with the form,
        /// while Close stays at the bottom right and Preview at the top right. Each button's Click
        /// event is wired to its handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.ctxMnuMapNodes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.structureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.parentNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectOptionalNotMSCC5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.headersNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.observationsNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.headerFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nameOfSurveyorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientsJobRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contractorsJobRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drainageAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.divisionDistrictToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pipelineLengthRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locationStreetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locationTownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startNodeRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startNodeGridRefXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startNodeGridRefYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.depthAtStartNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node1RefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node1GridRefXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node1GridRefYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.finishNodeRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.depthAtFinishNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node2GridRefXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node2GridRefYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node3RefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node3GridRefXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.node3GridRefYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circLocStartLatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.directionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.heightDiameterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.widthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.precleanedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generalRemarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.criticalDrainSewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pipeUnitLengthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expectedLengthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yearConstructedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.methodOfInspectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoImageFilenameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoVolumeRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.photographicVolumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientDefined1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientDefined2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientDefined3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientDefined4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clientDefined5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.observationFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.photographRefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continuousDefectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.codeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.materialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dimension1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dimension2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.percentageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clockRefAtFromToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clockRefToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.remarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.but_xmlOpen = new System.Windows.Forms.Button();
            this.but_close = new System.Windows.Forms.Button();
            this.butPreview = new System.Windows.Forms.Button();
            this.ctxMnuMapNodes.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.ContextMenuStrip = this.ctxMnuMapNodes;
            this.treeView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView1.Location = new System.Drawing.Point(33, 82);
            this.treeView1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(1346, 575);
            this.treeView1.TabIndex = 0;
            // 
            // ctxMnuMapNodes
            // 
            this.ctxMnuMapNodes.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ctxMnuMapNodes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.structureToolStripMenuItem,
            this.projectFieldsToolStripMenuItem,
            this.headerFieldsToolStripMenuItem,
            this.observationFieldsToolStripMenuItem});
            this.ctxMnuMapNodes.Name = "ctxMnuMapNodes";
            this.ctxMnuMapNodes.Size = new System.Drawing.Size(232, 132);
            this.ctxMnuMapNodes.Text = "Map XML Document";
            // 
            // structureToolStripMenuItem
            // 
            this.structureToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.parentNodeToolStripMenuItem,
            this.projectOptionalNotMSCC5ToolStripMenuItem,
            this.headersNodeToolStripMenuItem,
            this.observationsNodeToolStripMenuItem});
            this.structureToolStripMenuItem.Name = "structureToolStripMenuItem";
            this.structureToolStripMenuItem.Size = new System.Drawing.Size(231, 32);
            this.structureToolStripMenuItem.Text = "Structure";
            // 
            // parentNodeToolStripMenuItem
            // 
            this.parentNodeToolStripMenuItem.Name = "parentNodeToolStripMenuItem";
            this.parentNodeToolStripMenuItem.Size = new System.Drawing.Size(362, 34);
            this.parentNodeToolStripMenuItem.Text = "Parent Node";
            // 
            // projectOptionalNotMSCC5ToolStripMenuItem
            // 
            this.projectOptionalNotMSCC5ToolStripMenuItem.Name = "projectOptionalNotMSCC5ToolStripMenuItem";
            this.projectOptionalNotMSCC5ToolStripMenuItem.Size = new System.Drawing.Size(362, 34);
            this.projectOptionalNotMSCC5ToolStripMenuItem.Text = "Project (Optional - Not MSCC5)";
            // 
            // headersNodeToolStripMenuItem
            // 
            this.headersNodeToolStripMenuItem.Name = "headersNodeToolStripMenuItem";
            this.headersNodeToolStripMenuItem.Size = new System.Drawing.Size(362, 34);
            this.headersNodeToolStripMenuItem.Text = "Headers Node";
            // 
            // observationsNodeToolStripMenuItem
            // 
            this.observationsNodeToolStripMenuItem.Name = "observationsNodeToolStripMenuItem";
            this.observationsNodeToolStripMenuItem.Size = new System.Drawing.Size(362, 34);
            this.observationsNodeToolStripMenuItem.Text = "Observations Node";
            // 
            // projectFieldsToolStripMenuItem
            // 
            this.projectFieldsToolStripMenuItem.Name = "projectFieldsToolStripMenuItem";
            this.projectFieldsToolStripMenuItem.Size = new System.Drawing.Size(231, 32);
            this.projectFieldsToolStripMenuItem.Text = "Project Fields";
            // 
            // headerFieldsToolStripMenuItem
            // 
            this.headerFieldsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clientToolStripMenuItem,
            this.nameOfSurveyorToolStripMenuItem,
            this.clientsJobRefToolStripMenuItem,
            this.contractorsJobRefToolStripMenuItem,
            this.drainageAreaToolStripMenuItem,
            this.divisionDistrictToolStripMenuItem,
            this.pipelineLengthRefToolStripMenuItem,
            this.dateToolStripMenuItem,
            this.timeToolStripMenuItem,
            this.locationStreetToolStripMenuItem,
            this.locationTownToolStripMenuItem,
            this.startNodeRefToolStripMenuItem,
            this.startNodeGridRefXToolStripMenuItem,
            this.startNodeGridRefYToolStripMenuItem,
            this.depthAtStartNodeToolStripMenuItem,
            this.node1RefToolStripMenuItem,
            this.node1GridRefXToolStripMenuItem,
            this.node1GridRefYToolStripMenuItem,
            this.finishNodeRefToolStripMenuItem,
            this.depthAtFinishNodeToolStripMenuItem,
            this.node2GridRefXToolStripMenuItem,
            this.node2GridRefYToolStripMenuItem,
            this.node3RefToolStripMenuItem,
            this.node3GridRefXToolStripMenuItem,
            this.node3GridRefYToolStripMenuItem,
            this.circLocStartLatToolStripMenuItem,
            this.directionToolStripMenuItem,
            this.heightDiameterToolStripMenuItem,
            this.widthToolStripMenuItem,
            this.precleanedToolStripMenuItem,
            this.generalRemarksToolStripMenuItem,
            this.criticalDrainSewerToolStripMenuItem,
            this.pipeUnitLengthToolStripMenuItem,
            this.expectedLengthToolStripMenuItem,
            this.yearConstructedToolStripMenuItem,
            this.methodOfInspectionToolStripMenuItem,
            this.standardToolStripMenuItem,
            this.videoImageFilenameToolStripMenuItem,
            this.videoVolumeRefToolStripMenuItem,
            this.photographicVolumeToolStripMenuItem,
            this.clientDefined1ToolStripMenuItem,
            this.clientDefined2ToolStripMenuItem,
            this.clientDefined3ToolStripMenuItem,
            this.clientDefined4ToolStripMenuItem,
            this.clientDefined5ToolStripMenuItem});
            this.headerFieldsToolStripMenuItem.Name = "headerFieldsToolStripMenuItem";
            this.headerFieldsToolStripMenuItem.Size = new System.Drawing.Size(231, 32);
            this.headerFieldsToolStripMenuItem.Text = "Header Fields";
            // 
            // clientToolStripMenuItem
            // 
            this.clientToolStripMenuItem.Name = "clientToolStripMenuItem";
            this.clientToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.clientToolStripMenuItem.Text = "Client";
            // 
            // nameOfSurveyorToolStripMenuItem
            // 
            this.nameOfSurveyorToolStripMenuItem.Name = "nameOfSurveyorToolStripMenuItem";
            this.nameOfSurveyorToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.nameOfSurveyorToolStripMenuItem.Text = "NameOfSurveyor";
            // 
            // clientsJobRefToolStripMenuItem
            // 
            this.clientsJobRefToolStripMenuItem.Name = "clientsJobRefToolStripMenuItem";
            this.clientsJobRefToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.clientsJobRefToolStripMenuItem.Text = "ClientsJobRef";
            // 
            // contractorsJobRefToolStripMenuItem
            // 
            this.contractorsJobRefToolStripMenuItem.Name = "contractorsJobRefToolStripMenuItem";
            this.contractorsJobRefToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.contractorsJobRefToolStripMenuItem.Text = "ContractorsJobRef";
            // 
            // drainageAreaToolStripMenuItem
            // 
            this.drainageAreaToolStripMenuItem.Name = "drainageAreaToolStripMenuItem";
            this.drainageAreaToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.drainageAreaToolStripMenuItem.Text = "DrainageArea";
            // 
            // divisionDistrictToolStripMenuItem
            // 
            this.divisionDistrictToolStripMenuItem.Name = "divisionDistrictToolStripMenuItem";
            this.divisionDistrictToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.divisionDistrictToolStripMenuItem.Text = "DivisionDistrict";
            // 
            // pipelineLengthRefToolStripMenuItem
            // 
            this.pipelineLengthRefToolStripMenuItem.Name = "pipelineLengthRefToolStripMenuItem";
            this.pipelineLengthRefToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.pipelineLengthRefToolStripMenuItem.Text = "PipelineLengthRef";
            // 
            // dateToolStripMenuItem
            // 
            this.dateToolStripMenuItem.Name = "dateToolStripMenuItem";
            this.dateToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.dateToolStripMenuItem.Text = "Date";
            // 
            // timeToolStripMenuItem
            // 
            this.timeToolStripMenuItem.Name = "timeToolStripMenuItem";
            this.timeToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.timeToolStripMenuItem.Text = "Time";
            // 
            // locationStreetToolStripMenuItem
            // 
            this.locationStreetToolStripMenuItem.Name = "locationStreetToolStripMenuItem";
            this.locationStreetToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.locationStreetToolStripMenuItem.Text = "LocationStreet";
            // 
            // locationTownToolStripMenuItem
            // 
            this.locationTownToolStripMenuItem.Name = "locationTownToolStripMenuItem";
            this.locationTownToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.locationTownToolStripMenuItem.Text = "LocationTown";
            // 
            // startNodeRefToolStripMenuItem
            // 
            this.startNodeRefToolStripMenuItem.Name = "startNodeRefToolStripMenuItem";
            this.startNodeRefToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.startNodeRefToolStripMenuItem.Text = "StartNodeRef";
            // 
            // startNodeGridRefXToolStripMenuItem
            // 
            this.startNodeGridRefXToolStripMenuItem.Name = "startNodeGridRefXToolStripMenuItem";
            this.startNodeGridRefXToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.startNodeGridRefXToolStripMenuItem.Text = "StartNodeGridRefX";
            // 
            // startNodeGridRefYToolStripMenuItem
            // 
            this.startNodeGridRefYToolStripMenuItem.Name = "startNodeGridRefYToolStripMenuItem";
            this.startNodeGridRefYToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.startNodeGridRefYToolStripMenuItem.Text = "StartNodeGridRefY";
            // 
            // depthAtStartNodeToolStripMenuItem
            // 
            this.depthAtStartNodeToolStripMenuItem.Name = "depthAtStartNodeToolStripMenuItem";
            this.depthAtStartNodeToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.depthAtStartNodeToolStripMenuItem.Text = "DepthAtStartNode";
            // 
            // node1RefToolStripMenuItem
            // 
            this.node1RefToolStripMenuItem.Name = "node1RefToolStripMenuItem";
            this.node1RefToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.node1RefToolStripMenuItem.Text = "Node1Ref";
            // 
            // node1GridRefXToolStripMenuItem
            // 
            this.node1GridRefXToolStripMenuItem.Name = "node1GridRefXToolStripMenuItem";
            this.node1GridRefXToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.node1GridRefXToolStripMenuItem.Text = "Node1GridRefX";
            // 
            // node1GridRefYToolStripMenuItem
            // 
            this.node1GridRefYToolStripMenuItem.Name = "node1GridRefYToolStripMenuItem";
            this.node1GridRefYToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.node1GridRefYToolStripMenuItem.Text = "Node1GridRefY";
            // 
            // finishNodeRefToolStripMenuItem
            // 
            this.finishNodeRefToolStripMenuItem.Name = "finishNodeRefToolStripMenuItem";
            this.finishNodeRefToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.finishNodeRefToolStripMenuItem.Text = "FinishNodeRef";
            // 
            // depthAtFinishNodeToolStripMenuItem
            // 
            this.depthAtFinishNodeToolStripMenuItem.Name = "depthAtFinishNodeToolStripMenuItem";
            this.depthAtFinishNodeToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.depthAtFinishNodeToolStripMenuItem.Text = "DepthAtFinishNode";
            // 
            // node2GridRefXToolStripMenuItem
            // 
            this.node2GridRefXToolStripMenuItem.Name = "node2GridRefXToolStripMenuItem";
            this.node2GridRefXToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.node2GridRefXToolStripMenuItem.Text = "Node2GridRefX";
            // 
            // node2GridRefYToolStripMenuItem
            // 
            this.node2GridRefYToolStripMenuItem.Name = "node2GridRefYToolStripMenuItem";
            this.node2GridRefYToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.node2GridRefYToolStripMenuItem.Text = "Node2GridRefY";
            // 
            // node3RefToolStripMenuItem
            // 
            this.node3RefToolStripMenuItem.Name = "node3RefToolStripMenuItem";
            this.node3RefToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.node3RefToolStripMenuItem.Text = "Node3Ref";
            // 
            // node3GridRefXToolStripMenuItem
            // 
            this.node3GridRefXToolStripMenuItem.Name = "node3GridRefXToolStripMenuItem";
            this.node3GridRefXToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.node3GridRefXToolStripMenuItem.Text = "Node3GridRefX";
            // 
            // node3GridRefYToolStripMenuItem
            // 
            this.node3GridRefYToolStripMenuItem.Name = "node3GridRefYToolStripMenuItem";
            this.node3GridRefYToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.node3GridRefYToolStripMenuItem.Text = "Node3GridRefY";
            // 
            // circLocStartLatToolStripMenuItem
            // 
            this.circLocStartLatToolStripMenuItem.Name = "circLocStartLatToolStripMenuItem";
            this.circLocStartLatToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.circLocStartLatToolStripMenuItem.Text = "CircLocStartLat";
            // 
            // directionToolStripMenuItem
            // 
            this.directionToolStripMenuItem.Name = "directionToolStripMenuItem";
            this.directionToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.directionToolStripMenuItem.Text = "Direction";
            // 
            // heightDiameterToolStripMenuItem
            // 
            this.heightDiameterToolStripMenuItem.Name = "heightDiameterToolStripMenuItem";
            this.heightDiameterToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.heightDiameterToolStripMenuItem.Text = "HeightDiameter";
            // 
            // widthToolStripMenuItem
            // 
            this.widthToolStripMenuItem.Name = "widthToolStripMenuItem";
            this.widthToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.widthToolStripMenuItem.Text = "Width";
            // 
            // precleanedToolStripMenuItem
            // 
            this.precleanedToolStripMenuItem.Name = "precleanedToolStripMenuItem";
            this.precleanedToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.precleanedToolStripMenuItem.Text = "Precleaned";
            // 
            // generalRemarksToolStripMenuItem
            // 
            this.generalRemarksToolStripMenuItem.Name = "generalRemarksToolStripMenuItem";
            this.generalRemarksToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.generalRemarksToolStripMenuItem.Text = "GeneralRemarks";
            // 
            // criticalDrainSewerToolStripMenuItem
            // 
            this.criticalDrainSewerToolStripMenuItem.Name = "criticalDrainSewerToolStripMenuItem";
            this.criticalDrainSewerToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.criticalDrainSewerToolStripMenuItem.Text = "CriticalDrainSewer";
            // 
            // pipeUnitLengthToolStripMenuItem
            // 
            this.pipeUnitLengthToolStripMenuItem.Name = "pipeUnitLengthToolStripMenuItem";
            this.pipeUnitLengthToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.pipeUnitLengthToolStripMenuItem.Text = "PipeUnitLength";
            // 
            // expectedLengthToolStripMenuItem
            // 
            this.expectedLengthToolStripMenuItem.Name = "expectedLengthToolStripMenuItem";
            this.expectedLengthToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.expectedLengthToolStripMenuItem.Text = "ExpectedLength";
            // 
            // yearConstructedToolStripMenuItem
            // 
            this.yearConstructedToolStripMenuItem.Name = "yearConstructedToolStripMenuItem";
            this.yearConstructedToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.yearConstructedToolStripMenuItem.Text = "YearConstructed";
            // 
            // methodOfInspectionToolStripMenuItem
            // 
            this.methodOfInspectionToolStripMenuItem.Name = "methodOfInspectionToolStripMenuItem";
            this.methodOfInspectionToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.methodOfInspectionToolStripMenuItem.Text = "MethodOfInspection";
            // 
            // standardToolStripMenuItem
            // 
            this.standardToolStripMenuItem.Name = "standardToolStripMenuItem";
            this.standardToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.standardToolStripMenuItem.Text = "Standard";
            // 
            // videoImageFilenameToolStripMenuItem
            // 
            this.videoImageFilenameToolStripMenuItem.Name = "videoImageFilenameToolStripMenuItem";
            this.videoImageFilenameToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.videoImageFilenameToolStripMenuItem.Text = "VideoImageFilename";
            // 
            // videoVolumeRefToolStripMenuItem
            // 
            this.videoVolumeRefToolStripMenuItem.Name = "videoVolumeRefToolStripMenuItem";
            this.videoVolumeRefToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.videoVolumeRefToolStripMenuItem.Text = "VideoVolumeRef";
            // 
            // photographicVolumeToolStripMenuItem
            // 
            this.photographicVolumeToolStripMenuItem.Name = "photographicVolumeToolStripMenuItem";
            this.photographicVolumeToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.photographicVolumeToolStripMenuItem.Text = "PhotographicVolume";
            // 
            // clientDefined1ToolStripMenuItem
            // 
            this.clientDefined1ToolStripMenuItem.Name = "clientDefined1ToolStripMenuItem";
            this.clientDefined1ToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.clientDefined1ToolStripMenuItem.Text = "ClientDefined1";
            // 
            // clientDefined2ToolStripMenuItem
            // 
            this.clientDefined2ToolStripMenuItem.Name = "clientDefined2ToolStripMenuItem";
            this.clientDefined2ToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.clientDefined2ToolStripMenuItem.Text = "ClientDefined2";
            // 
            // clientDefined3ToolStripMenuItem
            // 
            this.clientDefined3ToolStripMenuItem.Name = "clientDefined3ToolStripMenuItem";
            this.clientDefined3ToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.clientDefined3ToolStripMenuItem.Text = "ClientDefined3";
            // 
            // clientDefined4ToolStripMenuItem
            // 
            this.clientDefined4ToolStripMenuItem.Name = "clientDefined4ToolStripMenuItem";
            this.clientDefined4ToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.clientDefined4ToolStripMenuItem.Text = "ClientDefined4";
            // 
            // clientDefined5ToolStripMenuItem
            // 
            this.clientDefined5ToolStripMenuItem.Name = "clientDefined5ToolStripMenuItem";
            this.clientDefined5ToolStripMenuItem.Size = new System.Drawing.Size(281, 34);
            this.clientDefined5ToolStripMenuItem.Text = "ClientDefined5";
            // 
            // observationFieldsToolStripMenuItem
            // 
            this.observationFieldsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.videoRefToolStripMenuItem,
            this.photographRefToolStripMenuItem,
            this.distanceToolStripMenuItem,
            this.continuousDefectToolStripMenuItem,
            this.codeToolStripMenuItem,
            this.jointToolStripMenuItem,
            this.materialToolStripMenuItem,
            this.dimension1ToolStripMenuItem,
            this.dimension2ToolStripMenuItem,
            this.percentageToolStripMenuItem,
            this.clockRefAtFromToolStripMenuItem,
            this.clockRefToToolStripMenuItem,
            this.remarksToolStripMenuItem});
            this.observationFieldsToolStripMenuItem.Name = "observationFieldsToolStripMenuItem";
            this.observationFieldsToolStripMenuItem.Size = new System.Drawing.Size(231, 32);
            this.observationFieldsToolStripMenuItem.Text = "Observation Fields";
            // 
            // videoRefToolStripMenuItem
            // 
            this.videoRefToolStripMenuItem.Name = "videoRefToolStripMenuItem";
            this.videoRefToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.videoRefToolStripMenuItem.Text = "VideoRef";
            // 
            // photographRefToolStripMenuItem
            // 
            this.photographRefToolStripMenuItem.Name = "photographRefToolStripMenuItem";
            this.photographRefToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.photographRefToolStripMenuItem.Text = "PhotographRef";
            // 
            // distanceToolStripMenuItem
            // 
            this.distanceToolStripMenuItem.Name = "distanceToolStripMenuItem";
            this.distanceToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.distanceToolStripMenuItem.Text = "Distance";
            // 
            // continuousDefectToolStripMenuItem
            // 
            this.continuousDefectToolStripMenuItem.Name = "continuousDefectToolStripMenuItem";
            this.continuousDefectToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.continuousDefectToolStripMenuItem.Text = "ContinuousDefect";
            // 
            // codeToolStripMenuItem
            // 
            this.codeToolStripMenuItem.Name = "codeToolStripMenuItem";
            this.codeToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.codeToolStripMenuItem.Text = "Code";
            // 
            // jointToolStripMenuItem
            // 
            this.jointToolStripMenuItem.Name = "jointToolStripMenuItem";
            this.jointToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.jointToolStripMenuItem.Text = "Joint";
            // 
            // materialToolStripMenuItem
            // 
            this.materialToolStripMenuItem.Name = "materialToolStripMenuItem";
            this.materialToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.materialToolStripMenuItem.Text = "Material";
            // 
            // dimension1ToolStripMenuItem
            // 
            this.dimension1ToolStripMenuItem.Name = "dimension1ToolStripMenuItem";
            this.dimension1ToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.dimension1ToolStripMenuItem.Text = "Dimension1";
            // 
            // dimension2ToolStripMenuItem
            // 
            this.dimension2ToolStripMenuItem.Name = "dimension2ToolStripMenuItem";
            this.dimension2ToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.dimension2ToolStripMenuItem.Text = "Dimension2";
            // 
            // percentageToolStripMenuItem
            // 
            this.percentageToolStripMenuItem.Name = "percentageToolStripMenuItem";
            this.percentageToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.percentageToolStripMenuItem.Text = "Percentage";
            // 
            // clockRefAtFromToolStripMenuItem
            // 
            this.clockRefAtFromToolStripMenuItem.Name = "clockRefAtFromToolStripMenuItem";
            this.clockRefAtFromToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.clockRefAtFromToolStripMenuItem.Text = "ClockRefAtFrom";
            // 
            // clockRefToToolStripMenuItem
            // 
            this.clockRefToToolStripMenuItem.Name = "clockRefToToolStripMenuItem";
            this.clockRefToToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.clockRefToToolStripMenuItem.Text = "ClockRefTo";
            // 
            // remarksToolStripMenuItem
            // 
            this.remarksToolStripMenuItem.Name = "remarksToolStripMenuItem";
            this.remarksToolStripMenuItem.Size = new System.Drawing.Size(256, 34);
            this.remarksToolStripMenuItem.Text = "Remarks";
            // 
            // but_xmlOpen
            // 
            this.but_xmlOpen.Location = new System.Drawing.Point(33, 37);
            this.but_xmlOpen.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.but_xmlOpen.Name = "but_xmlOpen";
            this.but_xmlOpen.Size = new System.Drawing.Size(112, 35);
            this.but_xmlOpen.TabIndex = 1;
            this.but_xmlOpen.Text = "Open XML Document";
            this.but_xmlOpen.UseVisualStyleBackColor = true;
            this.but_xmlOpen.Click += new System.EventHandler(this.Button1_Click);
            // 
            // but_close
            // 
            this.but_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.but_close.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.but_close.Location = new System.Drawing.Point(1269, 695);
            this.but_close.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.but_close.Name = "but_close";
            this.but_close.Size = new System.Drawing.Size(112, 35);
            this.but_close.TabIndex = 2;
            this.but_close.Text = "Close";
            this.but_close.UseVisualStyleBackColor = true;
            this.but_close.Click += new System.EventHandler(this.but_close_Click);
            // 
            // butPreview
            // 
            this.butPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butPreview.Location = new System.Drawing.Point(1269, 37);
            this.butPreview.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.butPreview.Name = "butPreview";
            this.butPreview.Size = new System.Drawing.Size(112, 35);
            this.butPreview.TabIndex = 3;
            this.butPreview.Text = "Preview";
            this.butPreview.UseVisualStyleBackColor = true;
            this.butPreview.Click += new System.EventHandler(this.butPreview_Click);
            // 
            // FrmOPenXMLImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1437, 749);
            this.Controls.Add(this.butPreview);
            this.Controls.Add(this.but_close);
            this.Controls.Add(this.but_xmlOpen);
            this.Controls.Add(this.treeView1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FrmOPenXMLImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MapXMLDocument";
            this.ctxMnuMapNodes.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
