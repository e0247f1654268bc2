/*
 * Shows each survey from an imported XML file as a checkable row, checks that its first and last
 * observation codes appear in the known start and end node lists, and exposes the user's choices
 * to the caller. The constructor stores the import source and calls LoadXML, which picks one of
 * four loaders by the standard string. Each loader rebuilds every row, marks it valid or invalid
 * through MarkValid or MarkInvalid, then resizes columns and sets the Import button. The row's Tag
 * bool is the shared validity flag read by IsValidItem, Select All and the Import button. The Edit
 * XML button lets the user rewrite the source file and reloads the rows from it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Lorvolia
{
    public partial class FrmXMLImport: Form
    {
        /// <summary>
        /// Kept so that the edit button can find the file path and reload the same source after a
        /// save.
        /// </summary>
        private IXMLImport _data;

        public FrmXMLImport(IXMLImport data)
        {
            InitializeComponent();
            // Adds a sixth column only if the designer layout has fewer than six; MarkValid and
            // MarkInvalid always write to sub-item index 5, so that column must exist for the
            // reason to show.
            if (_lvHeaders.Columns.Count < 6)
            {
                _lvHeaders.Columns.Add("Status"); // validation reason / column 6
            }

            _data = data;
            LoadXML(data);
        }

        private void LoadXML(IXMLImport data)
        {
            // Clearing here and again in each loader means a reload after an edit never leaves
            // rows from the earlier load.
            _lvHeaders.Items.Clear();
            //Set as: param data xml standard i.e mscc4 / mscc5
            lblStandard.Text = data.GetStandard();
            // The "as" casts below depend on the standard string matching the concrete import
            // type; any string other than "mscc5", "winscan" or "winmini" goes to the MSCC4
            // loader.
            if (data.GetStandard() == "mscc5")
            {
                LoadDataMSCC5(data as XMLImport);
            }
            else if (data.GetStandard() == "winscan")
            {
                LoadDataWinScan(data as XMLImportWincanLiteScanProbe);
            }
            else if (data.GetStandard() == "winmini")
            {
                LoadDataWinMini(data as XMLImportWincanLiteMiniCam);
            }
            else
            {
                LoadDataMSCC4(data as XMLImportMSCC4);
            }
        }

        /// <summary>
        /// Rows are added in the same order as the surveys in the data, so index i reports whether
        /// the i-th survey is checked; an index outside the rows gives false rather than throwing.
        /// </summary>
        public Boolean LoadHeaderAtIndex(int index)
        {
            if (index < 0 || index >= _lvHeaders.Items.Count)
            {
                return false;
            }
            else
            {
                return _lvHeaders.Items[index].Checked;
            }
        }

        /// <summary>
        /// Exposes the check box state to the caller; nothing in this form reads it.
        /// </summary>
        public bool UseREMForUnknown
        {
            get { return cBoxConvertObsNotKnownToRem.Checked; }
        }

        private void LoadDataMSCC5(XMLImport xml)
        {
            _lvHeaders.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
            _lvHeaders.Items.Clear();

            // The combo boxes are never shown; they only act as containers for the start and end
            // node lists that DataManager fills, so Items.Contains can be used for lookup.
            ComboBox startNodes = new ComboBox();
            ComboBox endNodes = new ComboBox();
            DataManager.GetListData(ref startNodes, "StartNode");
            DataManager.GetListData(ref endNodes, "EndNode");

            foreach (SurveyGroupSurvey surveyGroupSurvey in xml.SurveyData.Survey)
            {
                var header = surveyGroupSurvey.Header;

                // Column order is start ref, direction, finish ref, road, town, which gives five
                // sub-items; MarkValid or MarkInvalid pads the sixth.
                ListViewItem lvItem = new ListViewItem(header.StartNodeRef);
                lvItem.SubItems.Add(header.Direction);
                lvItem.SubItems.Add(header.FinishNodeRef);
                lvItem.SubItems.Add(header.LocationStreet);
                lvItem.SubItems.Add(header.LocationTown);

                // Pull start/end node codes safely
                object startNodeValue = (surveyGroupSurvey.Observations.Length > 0)
                    ? surveyGroupSurvey.Observations[0].GetValueFor(ItemsChoiceType.Code)
                    : null;

                // The start code comes from the first observation and the end code from the last;
                // with three observations these are indexes 0 and 2, and with one observation both
                // come from the same entry. No observations gives null for both.
                object endNodeValue = (surveyGroupSurvey.Observations.Length > 0)
                    ? surveyGroupSurvey.Observations[surveyGroupSurvey.Observations.Length - 1].GetValueFor(ItemsChoiceType.Code)
                    : null;

                // Validation
                if (startNodeValue == null || endNodeValue == null)
                {
                    MarkInvalid(lvItem, "Observations must begin with a valid start/end node.");
                    lvItem.Checked = false;
                }
                else if (!startNodes.Items.Contains(startNodeValue) ||
                         !endNodes.Items.Contains(endNodeValue))
                {
                    MarkInvalid(lvItem, "Start/End node type not recognized.");
                    lvItem.Checked = false;
                }
                else
                {
                    MarkValid(lvItem);
                    // Valid rows start checked and invalid rows start unchecked, so the default
                    // import covers only rows that passed.
                    lvItem.Checked = true;
                }

                _lvHeaders.Items.Add(lvItem);
            }

            AutoResizeColumns(_lvHeaders);
            UpdateImportButtonEnabled();
        }
        private void LoadDataMSCC4(XMLImportMSCC4 xml)
        {
            _lvHeaders.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
            _lvHeaders.Items.Clear();

            ComboBox startNodes = new ComboBox();
            ComboBox endNodes = new ComboBox();
            DataManager.GetListData(ref startNodes, "StartNode");
            DataManager.GetListData(ref endNodes, "EndNode");

            foreach (MSCC4XML.SurveyGroupSurvey surveyGroupSurvey in xml.SurveyData.Survey)
            {
                var header = surveyGroupSurvey.Header;

                ListViewItem lvItem = new ListViewItem(header.StartNodeRef);
                lvItem.SubItems.Add(header.Direction);
                lvItem.SubItems.Add(header.FinishNodeRef);
                lvItem.SubItems.Add(header.LocationStreet);
                lvItem.SubItems.Add(header.LocationTown);

                // Both codes go through the same Truncate(6) before lookup, so start and end are
                // compared in the same form against the lists.
                string startNodeValue = surveyGroupSurvey.Observations.Length > 0
                    ? surveyGroupSurvey.Observations[0].Code.Truncate(6)
                    : null;
                string endNodeValue = surveyGroupSurvey.Observations.Length > 0
                    ? surveyGroupSurvey.Observations[surveyGroupSurvey.Observations.Length - 1].Code.Truncate(6)
                    : null;

                // Validation: check start/end nodes exist in combos
                if (startNodeValue == null || endNodeValue == null)
                {
                    MarkInvalid(lvItem, "Observations must begin with a valid start/end node.");
                    lvItem.Checked = false;
                }
                else if (!startNodes.Items.Contains(startNodeValue) ||
                    !endNodes.Items.Contains(endNodeValue))
                {
                    MarkInvalid(lvItem, "Start/End node type not recognized.");
                    lvItem.Checked = false;
                }
                else
                {
                    MarkValid(lvItem);
                    lvItem.Checked = true; // default checked if valid
                }

                _lvHeaders.Items.Add(lvItem);
            }

            AutoResizeColumns(_lvHeaders);
            UpdateImportButtonEnabled();
        }
        private void LoadDataWinMini(XMLImportWincanLiteMiniCam xml)
        {
            _lvHeaders.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
            _lvHeaders.Items.Clear();

            ComboBox startNodes = new ComboBox();
            ComboBox endNodes = new ComboBox();
            DataManager.GetListData(ref startNodes, "StartNode");
            DataManager.GetListData(ref endNodes, "EndNode");

            foreach (WincanMiniCamXML.exportdataSection inspection in xml.SurveyData.section)
            {
                // Use actual schema properties
                var startRef = inspection.PCDStartNode?.Value ?? ""; // string
                // Every property is reached through null-conditional access with "" as fallback,
                // so a missing node, street, town or inspection shows as an empty cell instead of
                // throwing.
                var direction = inspection.sectioninspection?.PIDDirection?.Value.Truncate(3) ?? "";
                var finishRef = inspection.PCDEndNode?.Value ?? ""; // string
                var startStreet = inspection.PCDStartStreetName?.Value ?? "";
                var startTown = inspection.PCDCityName ?? "";

                // Cell text is cut to 15, 3, 15, 20 and 20 characters for start ref, direction,
                // finish ref, street and town.
                ListViewItem lvItem = new ListViewItem(startRef.Truncate(15));
                lvItem.SubItems.Add(direction.Truncate(3));
                lvItem.SubItems.Add(finishRef.Truncate(15));
                lvItem.SubItems.Add(startStreet.Truncate(20));
                lvItem.SubItems.Add(startTown.Truncate(20));

                // An absent inspection or observation array, or an empty one, gives "" rather than
                // null, which the IsNullOrEmpty test below then treats as invalid.
                var startNodeValue = inspection.sectioninspection?.sectionobservation?.Length > 0
                    ? (inspection.sectioninspection.sectionobservation[0]?.podcode ?? "").Truncate(6)
                    : "";

                var endNodeValue = inspection.sectioninspection?.sectionobservation?.Length > 0
                    ? (inspection.sectioninspection.sectionobservation[inspection.sectioninspection.sectionobservation.Length - 1]?.podcode ?? "").Truncate(6)
                    : "";

                // Validation
                if (string.IsNullOrEmpty(startNodeValue) || string.IsNullOrEmpty(endNodeValue))
                {
                    MarkInvalid(lvItem, "Observations must begin with a valid start/end node.");
                    lvItem.Checked = false;
                }
                else if (!startNodes.Items.Contains(startNodeValue) ||
                         !endNodes.Items.Contains(endNodeValue))
                {
                    MarkInvalid(lvItem, "Start/End node type not recognized.");
                    lvItem.Checked = false;
                }
                else
                {
                    MarkValid(lvItem);
                    lvItem.Checked = true;
                }

                _lvHeaders.Items.Add(lvItem);
            }

            AutoResizeColumns(_lvHeaders);
            UpdateImportButtonEnabled();
        }
        private void LoadDataWinScan(XMLImportWincanLiteScanProbe xml)
        {
            _lvHeaders.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
            _lvHeaders.Items.Clear();

            ComboBox startNodes = new ComboBox();
            ComboBox endNodes = new ComboBox();
            DataManager.GetListData(ref startNodes, "StartNode");
            DataManager.GetListData(ref endNodes, "EndNode");

            foreach (ScanprobeWincanXML.exportdataSection inspection in xml.SurveyData.section)
            {
                // Populate list view row
                ListViewItem lvItem = new ListViewItem(inspection.PCDStartNode?.Truncate(15) ?? "");
                lvItem.SubItems.Add(inspection.sectioninspection?.PIDDirection?.Truncate(3) ?? "");
                lvItem.SubItems.Add(inspection.PCDEndNode?.Truncate(15) ?? "");
                lvItem.SubItems.Add(inspection.PCDStartStreetName?.Truncate(20) ?? "");
                lvItem.SubItems.Add(inspection.PCDCityName?.Truncate(20) ?? "");

                var startNodeValue = inspection.sectioninspection?.sectionobservation?.Length > 0
                    ? (inspection.sectioninspection.sectionobservation[0]?.podcode ?? "").Truncate(6)
                    : "";

                var endNodeValue = inspection.sectioninspection?.sectionobservation?.Length > 0
                    ? (inspection.sectioninspection.sectionobservation[inspection.sectioninspection.sectionobservation.Length - 1]?.podcode ?? "").Truncate(6)
                    : "";

                // Validation
                if (string.IsNullOrEmpty(startNodeValue) || string.IsNullOrEmpty(endNodeValue))
                {
                    MarkInvalid(lvItem, "Observations must begin with a valid start/end node.");
                    lvItem.Checked = false;
                }
                else if (!startNodes.Items.Contains(startNodeValue) ||
                         !endNodes.Items.Contains(endNodeValue))
                {
                    MarkInvalid(lvItem, "Start/End node type not recognized.");
                    lvItem.Checked = false;
                }
                else
                {
                    MarkValid(lvItem);
                    lvItem.Checked = true;
                }

                _lvHeaders.Items.Add(lvItem);
            }

            AutoResizeColumns(_lvHeaders);
            UpdateImportButtonEnabled();
        }
        /// <summary>
        /// Sizing to content first, then widening any column narrower than its header text plus 10
        /// pixels, means no header is clipped and no column is ever shrunk by the loop; a header
        /// measuring 50 pixels under content 40 pixels wide ends at 60, while content 80 pixels
        /// wide stays at 80. It has to run after the rows are added because ColumnContent measures
        /// the items.
        /// </summary>
        public static void AutoResizeColumns(ListView lv)
        {
            lv.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

            var cols = lv.Columns;
            for (int i = 0; i < cols.Count; i++)
            {
                int w = TextRenderer.MeasureText(cols[i].Text, lv.Font).Width + 10;
                if (w > cols[i].Width) cols[i].Width = w;
            }
        }
        /// <summary>
        /// Sets each check box to the row's validity, so it also unchecks invalid rows and never
        /// leaves one checked.
        /// </summary>
        private void butSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in _lvHeaders.Items)
            {
                item.Checked = IsValidItem(item);
            }
        }
        /// <summary>
        /// Any row whose Tag is not a bool, or a null item, counts as invalid.
        /// </summary>
        private static bool IsValidItem(ListViewItem item)
        {
            return item?.Tag is bool tag ? tag : false;
        }
        /// <summary>
        /// The Tag bool set here and in MarkInvalid is what IsValidItem reads for Select All and
        /// the Import button.
        /// </summary>
        private static void MarkValid(ListViewItem lvi)
        {
            lvi.Tag = true;
            lvi.ForeColor = SystemColors.WindowText;
            // clear status column
            // Ensure subitems exist before accessing
            while (lvi.SubItems.Count < 6)
            {
                lvi.SubItems.Add(string.Empty);
            }
            lvi.SubItems[5].Text = ""; // validation reason / column 6 
        }
        // row was invalid 
        private static void MarkInvalid(ListViewItem lvi, string reason)
        {
            lvi.Tag = false;
            lvi.ForeColor = Color.Red;
            // write reason into status column
            // Ensure subitems exist before accessing
            while (lvi.SubItems.Count < 6)
            {
                lvi.SubItems.Add(string.Empty);
            }
            // A null reason falls back to "Invalid" so the status cell is never left showing an
            // earlier value.
            lvi.SubItems[5].Text = reason ?? "Invalid";
        }

        /// <summary>
        /// Enabled when at least one row passed validation; with no rows, or none valid, Import
        /// stays disabled. It runs only after a load, so it follows validity and not the check
        /// boxes.
        /// </summary>
        private void UpdateImportButtonEnabled()
        {
            //Import button is true based on method returning TRUE or FALSE IsValidItem via linq / lambda
            butImport.Enabled = _lvHeaders.Items.Cast<ListViewItem>().Any(IsValidItem);
        }
        private void butEdit_Click(object sender, EventArgs e)
        {
            var xmlFilePath = _data.GetPath();

            var radEditor = new Telerik.WinControls.UI.RadSyntaxEditor();
            // The reader is disposed once the document is built, so the file is not held open
            // while the editor is shown.
            using (var sr = new System.IO.StreamReader(xmlFilePath))
            {
                radEditor.Document = new Telerik.WinForms.SyntaxEditor.Core.Text.TextDocument(sr);
            }
            // Folding (collapsible <Survey>, <SurveyData>, etc.)
            var foldingTagger = new Telerik.WinForms.Controls.SyntaxEditor.Taggers.XmlFoldingTagger(
                                    radEditor.SyntaxEditorElement);
            // Classification (colors tags, attributes, values)
            var tagger = new Telerik.WinForms.Controls.SyntaxEditor.Taggers.XmlTagger(
                                    radEditor.SyntaxEditorElement);

            // Both taggers must be registered on the editor's registry to take effect; creating
            // them alone does nothing to the display.
            radEditor.TaggersRegistry.RegisterTagger<Telerik.WinForms.SyntaxEditor.Core.Tagging.FoldingRegionTag>(
                foldingTagger);
            radEditor.TaggersRegistry.RegisterTagger<Telerik.WinForms.SyntaxEditor.Core.Tagging.ClassificationTag>(
                tagger);

            radEditor.Dock = DockStyle.Fill;
            // The editor is hosted in its own unsaved form; ShowDialog below blocks until the user
            // closes it, and the form stays open after each save.
            var form = new Form
            {
                Controls = { radEditor },
                StartPosition = FormStartPosition.CenterParent,
                Size = new System.Drawing.Size(800, 600),
                TopMost = true
            };

            Button saveButton = new Button();
            saveButton.Text = "Save";
            saveButton.Click += (saveSender, saveEventArgs) =>
            {
                // Selecting everything is how the full text is read back out of the editor; the
                // whole file is then overwritten with it.
                radEditor.SelectAll();
                var updatedText = radEditor.SyntaxEditorElement.Selection.GetSelectedText();
                using (var sw =
                 new System.IO.StreamWriter(xmlFilePath)) { sw.Write(updatedText); }

                // After the write, the source is reloaded and LoadXML rebuilds every row and
                // reruns validation, so the list reflects the edited file.
                _data.LoadProject();
                LoadXML(_data);
            };
            saveButton.Dock = DockStyle.Bottom;
            form.Controls.Add(saveButton);
            form.ShowDialog();


        }
    }
}
