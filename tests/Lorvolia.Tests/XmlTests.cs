/*
 * Tests for the survey XML imports and exports. They read sample files under data/xml through the
 * import classes and compare the rows FrmXMLImport lists. The export tests build a stored project
 * with two sections, write it as MSCC5 or MSCC4 XML and read the result back or parse it. Clicks
 * that open a modal dialog block until it closes, so a WinForms Timer, whose Tick runs on the UI
 * thread while the modal loop pumps messages, finds the dialog and answers it. Tests that open a
 * project through DataManager call CloseProject before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace Lorvolia.Tests
{
    /// <summary>
    /// xUnit creates one DataFolder for the class and shares it across all its tests.
    /// </summary>
    public class XmlTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// The path is resolved next to the test assembly rather than the working directory, so the
        /// samples must be copied to the build output under data/xml.
        /// </summary>
        private static string Sample(string name) => Path.Combine(Path.GetDirectoryName(typeof(XmlTests).Assembly.Location), "data", "xml", name);

        /// <summary>
        /// The rows FrmXMLImport lists for an import, as "start|direction|finish|road|town|" and then "ok" for a row
        /// checked for import or the reason it is not.
        /// </summary>
        private static string[] Listed(IXMLImport import)
        {
            // The constructor alone fills the list, so the rows are read without showing the form,
            // and the form is disposed as soon as they are read.
            using (var form = new FrmXMLImport(import))
                return Rows(form);
        }

        private static string[] Rows(FrmXMLImport form)
        {
            // The first five subitems are joined with "|". A checked row then ends in "ok"; an
            // unchecked row ends in the text of its sixth subitem. For example,
            // "SK1001|D|SK1002|High Street|Eastwick|ok".
            return ((ListView)form.Controls["_lvHeaders"]).Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text)) + "|" + (i.Checked ? "ok" : i.SubItems[5].Text))
                .ToArray();
        }

        /// <summary>
        /// Walks the tree depth first, each control before its children. The parent itself is not
        /// included.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        [Fact]
        public void Mscc5ImportListsSectionsWithCodesAndDistances()
        {
            var import = new XMLImport(Sample("mscc5.xml"));
            // Both MSCC5 sections are checked. The second row's direction is U, read from the
            // file.
            Assert.Equal(new[] { "SK1001|D|SK1002|High Street|Eastwick|ok", "SK1002|U|SK1003|Mill Lane|Eastwick|ok" }, Listed(import));
            var survey = import.SurveyData.Survey[1];
            Assert.Equal(41.05m, survey.Header.ExpectedLength);
            // GetValueFor returns object, so the expected values are an object array.
            Assert.Equal(new object[] { "MH", "DES", "MHF" }, survey.Observations.Select(o => o.GetValueFor(ItemsChoiceType.Code)));
            Assert.Equal(12.6m, survey.Observations[1].GetValueFor(ItemsChoiceType.Distance));
        }

        [Fact]
        public void Mscc4ImportListsSectionsWithCodesAndDistances()
        {
            var import = new XMLImportMSCC4(Sample("mscc4.xml"));
            Assert.Equal(new[] { "ST4001|D|ST4002|Church Road|Westby|ok" }, Listed(import));
            var survey = import.SurveyData.Survey.Single();
            Assert.Equal(18.5m, survey.Header.ExpectedLength);
            // Unlike the MSCC5 classes, MSCC4 observations expose Code and Distance as typed
            // properties.
            Assert.Equal(new[] { "MH", "JDM", "MHF" }, survey.Observations.Select(o => o.Code));
            Assert.Equal(4.8m, survey.Observations[1].Distance);
        }

        [Fact]
        public void ScanProbeImportListsSectionsWithCodesAndPositions()
        {
            var import = new XMLImportWincanLiteScanProbe(Sample("scanprobe.xml"));
            Assert.Equal(new[] { "MP01|D|MP02|Station Road|Northam|ok" }, Listed(import));
            var inspection = import.SurveyData.section.Single().sectioninspection;
            // PIDLengthEstimated is cast to double before it is compared with 9.6.
            Assert.Equal(9.6, (double)inspection.PIDLengthEstimated);
            Assert.Equal(new[] { "MH", "CL", "MHF" }, inspection.sectionobservation.Select(o => o.podcode));
            Assert.Equal(3.4m, inspection.sectionobservation[1].poddistance);
            // The video position is a DateTime, and only its time of day is checked: 1 minute 10
            // seconds.
            Assert.Equal(new TimeSpan(0, 1, 10), inspection.sectionobservation[1].podmpegposition.TimeOfDay);
        }

        [Fact]
        public void MiniCamImportListsSectionsAndRefusesOneWithoutAStartNode()
        {
            var import = new XMLImportWincanLiteMiniCam(Sample("minicam.xml"));
            // The second section is not checked for import, so its row ends in the refusal text
            // instead of "ok".
            Assert.Equal(new[] { "MC10|D|MC11|Park Avenue|Southby|ok", "MC11|U|MC12|Park Avenue|Southby|Start/End node type not recognized." }, Listed(import));
            var observations = import.SurveyData.section[0].sectioninspection.sectionobservation;
            Assert.Equal(new[] { "MH", "RF", "MHF" }, observations.Select(o => o.podcode));
            // In this format the distance stays a string and keeps its two decimal places.
            Assert.Equal("6.20", observations[1].poddistance);
        }

        [Fact]
        public void EditedXmlIsSavedAndListedAgain()
        {
            string file = Path.Combine(Path.GetTempPath(), "xmltests-edit.xml");
            // Editing a temporary copy leaves the sample untouched. The overwrite flag lets a
            // rerun replace a copy left by a failed run.
            File.Copy(Sample("mscc5.xml"), file, true);
            using (var form = new FrmXMLImport(new XMLImport(file)))
            {
                // "Edit XML" opens the editor modally; once it shows, the text is changed and saved and the editor closed.
                var timer = new Timer { Interval = 100 };
                // Each tick looks for a form that holds a Save button and returns until one
                // exists. The timer is then stopped so the edit happens only once.
                timer.Tick += (s, e) =>
                {
                    Form editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => AllControls(f).Any(c => c is Button && c.Text == "Save"));
                    if (editor == null)
                        return;
                    timer.Stop();
                    var text = AllControls(editor).OfType<RichTextBox>().Single();
                    text.Text = text.Text.Replace("Mill Lane", "Mill Road");
                    // Single assumes the editor holds exactly one Button, namely Save.
                    AllControls(editor).OfType<Button>().Single().PerformClick();
                    editor.Close();
                };
                timer.Start();
                // PerformClick raises Click only when the button can be selected, which needs the
                // form to be visible.
                form.Show();
                ((Button)form.Controls["butEdit"]).PerformClick();
                // The click returns once the editor closes, and by then the list shows the edited
                // street for the second section.
                Assert.Equal("SK1002|U|SK1003|Mill Road|Eastwick|ok", Rows(form)[1]);
            }
            Assert.Contains("<LocationStreet>Mill Road</LocationStreet>", File.ReadAllText(file));
            // The copy is deleted only if every assertion above has passed.
            File.Delete(file);
        }

        [Fact]
        public void AssetXmlListsItsPipesAndMarksAnUnknownNode()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(XmlTests).Assembly.Location), "data", "xml", "asset.xml");
            using (var form = new FrmCreateProjectFromAssetXML())
            {
                // "Open XML Document" asks for the file: the file dialog is taken to the sample's folder, then given its
                // name. Any other dialog (a message) is noted and closed.
                string unexpected = null;
                // The first Open click takes the dialog to the sample's folder. Once this flag is
                // set, the next tick types the file name instead.
                bool inFolder = false;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // The modal forms are copied to a list first, because closing one during
                    // enumeration would change Application.OpenForms.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (dialog.Text != "Open")
                        {
                            unexpected = dialog.Text;
                            dialog.Close();
                            continue;
                        }
                        // Picks the editable combo box of exactly type ComboBox, which serves as
                        // the file-name box, and fills it with the folder or the file name.
                        AllControls(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = inFolder ? Path.GetFileName(file) : Path.GetDirectoryName(file);
                        AllControls(dialog).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                        inFolder = true;
                    }
                };
                timer.Start();
                form.Show();
                ((Button)form.Controls["but_xmlOpen"]).PerformClick();
                // The timer is stopped only after the click returns, that is, once the file dialog
                // has closed.
                timer.Stop();

                Assert.Null(unexpected);
                Assert.Equal("Harbour Estates|Harbourton", form.Controls["textBox_Client"].Text + "|" + form.Controls["textBox_SiteTown"].Text);
                // Each row is its subitems joined with "|", then "|" and the row's Tag. A null Tag
                // leaves the row ending in "|".
                var rows = ((ListView)form.Controls["lvSections"]).Items.Cast<ListViewItem>()
                    .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)) + "|" + i.Tag);
                // The third pipe's node is not recognised, so it shows "unknown" and is tagged
                // "bad". The other pipes have no tag.
                Assert.Equal(new[] { "MH001|MH|D|MH002|", "MH001|MH|U|XX009|", "ZZ100|ZZ|D|unknown|bad", "SW300|MH|D|SW301|" }, rows);
                Assert.Equal("projects", ((TreeView)form.Controls["treeView1"]).Nodes[0].Text);
            }
        }

        /// <summary>
        /// A project as the program keeps it, with two sections coded with the shipped lookups ("[code]:text") and
        /// their observations, read back with GetProjectData as BuildXml reads it.
        /// </summary>
        private static (Utils.ProjectDetails prj, DataSet ds) ProjectWithTwoSections(string name)
        {
            var prj = DataTests.NewProject(name);
            DataSet ds = null;
            // GetProjectData fills the empty data set with the project's tables, including Headers
            // and Observations.
            Assert.True(DataManager.GetProjectData(ref ds, prj));
            AddSection(ds, 1, "SK1001", "SK1002", 23.4, ("MH", 0, 0), ("WL", 0.5, 5), ("CC", 7.25, 0), ("MHF", 23.4, 0));
            AddSection(ds, 2, "SK1002", "SK1003", 41.05, ("MH", 0, 0), ("DES", 12.6, 10), ("MHF", 41.05, 0));
            Assert.True(DataManager.UpdateProjectData(ref ds, prj));
            // Closing and reopening means the returned data set holds what was stored, not the
            // rows just added in memory. The project is left open, and callers close it.
            DataManager.CloseProject();
            Assert.True(DataManager.GetProjectData(ref ds, prj));
            return (prj, ds);
        }

        private static void AddSection(DataSet ds, int index, string start, string end, double length, params (string code, double pos, int percent)[] observations)
        {
            DataRow h = ds.Tables["Headers"].NewRow();
            h["HeaderIndex"] = index;
            h["HeaderOrder"] = index;
            h["StartRef"] = start;
            h["EndRef"] = end;
            h["Length"] = length;
            h["Diameter"] = 150.0;
            h["Date"] = new DateTime(2024, 3, 5);
            h["Road"] = "High Street";
            h["Place"] = "Eastwick";
            foreach (var (column, value) in new[] { ("Flow", "[D]:Downstream"), ("FlowControl", "[N]:No flow control"), ("Location", "[RD]:Road"),
                ("Material", "[VC]:Vitrified Clay"), ("InspectionMethod", "[B]:CCTV"), ("Purpose", "[F]:Routine inspection of condition"),
                ("Shape", "[C]:Circular"), ("DrainType", "[A]:Gravity drain or sewer"), ("Use", "[F]:Foul"), ("Weather", "[D]:Dry"),
                ("VideoImageLocationSystem", "A"), ("VideoImageStorage", "DVD") })
                h[column] = value;
            ds.Tables["Headers"].Rows.Add(h);
            int i = 0;
            foreach (var (code, pos, percent) in observations)
            {
                DataRow o = ds.Tables["Observations"].NewRow();
                // MHF gets 9999 and does not advance the counter. For section 1, MH, WL and CC get
                // 0, 1 and 2, and MHF gets 9999.
                o["ObservationIndex"] = code == "MHF" ? 9999 : i++;
                o["HeaderIndex"] = index;
                o["Code"] = code;
                o["Posistion"] = pos;
                o["Percentage"] = percent;
                o["ClockFromAt"] = code == "CC" ? 3 : 0;
                o["CodeExtension"] = "";
                ds.Tables["Observations"].Rows.Add(o);
            }
        }

        [Fact]
        public void Mscc5ExportReadsBackThroughTheMscc5Import()
        {
            var (prj, ds) = ProjectWithTwoSections("Mscc5 Export");
            string file = Path.Combine(prj.StrLocation, "export.xml");
            // The MSCC5 text is written to the project folder so that XMLImport can read it as a
            // file.
            File.WriteAllText(file, new StandardXmlReport(prj, ds).YieldXml());

            var surveys = new XMLImport(file).SurveyData.Survey;
            // Both sections come back with direction D, taken from the "[D]:Downstream" Flow
            // value.
            Assert.Equal(new[] { "SK1001>SK1002 D", "SK1002>SK1003 D" }, surveys.Select(s => s.Header.StartNodeRef + ">" + s.Header.FinishNodeRef + " " + s.Header.Direction));
            Assert.Equal(new object[] { "MH", "WL", "CC", "MHF" }, surveys[0].Observations.Select(o => o.GetValueFor(ItemsChoiceType.Code)));
            Assert.Equal(new object[] { "MH", "DES", "MHF" }, surveys[1].Observations.Select(o => o.GetValueFor(ItemsChoiceType.Code)));
            // The doubles given to AddSection come back as decimal distances, in index order.
            Assert.Equal(new object[] { 0m, 0.5m, 7.25m, 23.4m }, surveys[0].Observations.Select(o => o.GetValueFor(ItemsChoiceType.Distance)));
            Assert.Equal((byte)5, surveys[0].Observations[1].GetValueFor(ItemsChoiceType.Percentage));
            Assert.Equal("03", surveys[0].Observations[2].GetValueFor(ItemsChoiceType.ClockRefAtFrom));
            Assert.Equal(41.05m, surveys[1].Header.ExpectedLength);
            DataManager.CloseProject();
        }

        [Fact]
        public void Mscc4ExportIsWellFormedAndCarriesTheCodes()
        {
            var (prj, ds) = ProjectWithTwoSections("Mscc4 Export");
            string xml = new StandardXmlReport(prj, ds).YieldXmlMSCC4(false);

            // Elements are looked up in the MSCC namespace, so the same names without it would not
            // match.
            XNamespace mscc = "http://www.wrcplc.co.uk/srm/mscc";
            var surveys = XDocument.Parse(xml).Root.Elements(mscc + "Survey").ToList();
            Assert.Equal(new[] { "SK1001", "SK1002" }, surveys.Select(s => (string)s.Element(mscc + "Header").Element(mscc + "StartNodeRef")));
            Assert.Equal(new[] { "VC", "VC" }, surveys.Select(s => (string)s.Element(mscc + "Header").Element(mscc + "Material")));
            Assert.Equal(new[] { "MH", "DES", "MHF" }, surveys[1].Descendants(mscc + "Code").Select(c => c.Value));
            // Written out, the file is taken for MSCC4 by the import and read by it.
            string file = Path.Combine(prj.StrLocation, "export.xml");
            File.WriteAllText(file, xml);
            // The text names its mscc4 format, case aside, which the import checks before reading
            // it.
            Assert.Contains("mscc4", xml.ToLower());
            Assert.Equal(new[] { "MH", "WL", "CC", "MHF" }, new XMLImportMSCC4(file).SurveyData.Survey[0].Observations.Select(o => o.Code));
            DataManager.CloseProject();
        }

        [Fact]
        public void ExportThroughBuildXmlWritesTheFileAndShowsIt()
        {
            var (prj, ds) = ProjectWithTwoSections("Built Export");
            // The project is closed before the run, and BuildXml is handed only the project
            // details, not the data set.
            DataManager.CloseProject();
            // The headers lack fields, so the validation results come up first (Continue), then the folder
            // dialog, already at the project folder (OK).
            var seen = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Modal forms without a Continue or OK button are skipped and checked again on
                    // the next tick.
                    var button = AllControls(dialog).OfType<Button>().FirstOrDefault(b => b.Text == "Continue" || b.Text == "OK");
                    if (button == null)
                        continue;
                    seen.Add(dialog.GetType().Name);
                    button.PerformClick();
                }
            };
            timer.Start();
            var build = new BuildXml(prj, false, false, false, false, false, false, false, false, null);
            // Work blocks while the dialogs are answered by the timer. Complete and Error report
            // the outcome.
            build.Work(null);
            timer.Stop();

            Assert.True(build.Complete, build.Error);
            Assert.Equal("FrmValidationResults", seen.First());
            // Single requires exactly one XML file in the new project's folder.
            string file = Directory.GetFiles(prj.StrLocation, "*.xml").Single();
            Assert.Equal(new[] { "SK1001", "SK1002" }, new XMLImport(file).SurveyData.Survey.Select(s => s.Header.StartNodeRef));
            // The finished export stays open in FrmXmlView, so the test checks its text and closes
            // it.
            var view = Application.OpenForms.OfType<FrmXmlView>().Single();
            Assert.Contains("<Code>DES</Code>", AllControls(view).OfType<TextBox>().Single().Text);
            view.Close();
            DataManager.CloseProject();
        }

        [Fact]
        public void LooseMscc4ExportAsksForACodeInPlaceOfAnUnknownValue()
        {
            var (prj, ds) = ProjectWithTwoSections("Loose Export");
            // The unknown code is set only in the in-memory data set that is passed to the report,
            // not in the stored project.
            ds.Tables["Headers"].Rows.Find(2)["Location"] = "[XX]:Elsewhere";
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<frmXMLConversion>().FirstOrDefault();
                if (dialog == null)
                    return;
                timer.Stop();
                // The conversion dialog is expected to list FW among its choices and to hold a
                // "Use Code" button.
                dialog.Controls.OfType<ComboBox>().Single().SelectedItem = "FW";
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Use Code").PerformClick();
            };
            timer.Start();
            string xml = new StandardXmlReport(prj, ds).YieldXmlMSCC4(true);

            XNamespace mscc = "http://www.wrcplc.co.uk/srm/mscc";
            // Section 1 keeps its RD location code, while section 2 gets the FW code chosen in the
            // dialog.
            Assert.Equal(new[] { "RD", "FW" }, XDocument.Parse(xml).Root.Elements(mscc + "Survey").Select(s => (string)s.Element(mscc + "Header").Element(mscc + "LocationTypeCode")));
            DataManager.CloseProject();
        }

        [Fact]
        public void HeaderWithoutATownIsReportedByTheValidation()
        {
            var (prj, ds) = ProjectWithTwoSections("Validated");
            ds.Tables["Headers"].Rows.Find(2)["Place"] = DBNull.Value;
            using (var form = new FrmValidationResults(true))
            {
                // ValidateData checks the listed header indexes and returns false when a field is
                // missing.
                Assert.False(form.ValidateData(ds, new List<int> { 1, 2 }));
                // Each result is the row text "index: start to end", the field in column 1 and the
                // message in column 3.
                var rows = ((ListView)form.Controls[0]).Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + i.SubItems[3].Text).ToList();
                Assert.Contains("2: SK1002 to SK1003|Location Town|No data entered", rows);
                Assert.DoesNotContain("1: SK1001 to SK1002|Location Town|No data entered", rows);
            }
            DataManager.CloseProject();
        }
    }
}
