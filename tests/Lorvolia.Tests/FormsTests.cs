/*
 * Drives the program's dialogs end to end through their real WinForms controls, then reads back
 * what they stored. Each test builds a form, registers a callback with WhenOpen and calls
 * ShowDialog. The modal loop pumps the callback's timer, so the callback runs while the form is
 * visible. It fills private fields found by reflection and clicks buttons. Nested WhenOpen calls,
 * registered before the click that opens a further dialog, answer that dialog from inside its own
 * modal loop. NewProject is shared setup that creates a project under the DataFolder fixture's
 * path.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Lorvolia.Tests
{
    /// <summary>
    /// The forms FrmMain opens, each created as FrmMain creates it and shown modally; a timer plays the user, typing into
    /// the boxes and clicking the buttons, and answers the dialogs they open in turn.
    /// </summary>
    public class FormsTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// Looks a field up by name on the object's runtime type, public or not. An unknown name
        /// yields a null FieldInfo and so a NullReferenceException, and a field of the wrong type
        /// throws InvalidCastException.
        /// </summary>
        internal static T Get<T>(object form, string field) =>
            (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);

        /// <summary>Runs act once a visible form that match accepts is open (a modal loop pumps the timer).</summary>
        internal static void WhenOpen(Func<Form, bool> match, Action<Form> act)
        {
            // A WinForms Timer ticks through the UI thread's message loop, so act runs inside
            // whichever ShowDialog loop is open and can touch controls directly.
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // Only visible forms match, so a form that has been constructed but not yet shown
                // is passed over until its ShowDialog displays it.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
                if (f == null)
                    return;
                // The timer is stopped before act runs because act may open another modal dialog.
                // That dialog's loop would keep ticking this timer and run act again on the same
                // still-visible form.
                t.Stop();
                t.Dispose();
                act(f);
            };
            t.Start();
        }

        /// <summary>Answers the next message box with its first button and returns its text through the list.</summary>
        private static void AnswerMessageBox(System.Collections.Generic.List<string> texts) =>
            WhenOpen(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                // The text is read from the box's private msgbox_text field before the click
                // closes it.
                texts.Add(Get<string>(f, "msgbox_text"));
                // Only the form's direct child controls are searched, and the first Button among
                // them is clicked.
                f.Controls.OfType<Button>().First().PerformClick();
            });

        /// <summary>
        /// Creates a project called name through FrmNewProject, as a user would, and returns its
        /// details. Each name gets its own parent folder, forms-name, which becomes the project
        /// save location.
        /// </summary>
        private static Utils.ProjectDetails NewProject(string name)
        {
            string parent = Path.Combine(DataFolder.Path, "forms-" + name);
            Directory.CreateDirectory(parent);
            SaveLocation.UpdateSavePath("project", parent);
            var frm = new FrmNewProject(null);
            // The folder-browser answer is registered before Create is clicked, since that click
            // opens the browser modally and only its loop can run the answer.
            WhenOpen(f => f == frm, f =>
            {
                Get<TextBox>(f, "_tbProjectName").Text = name;
                // The folder browser opens at the last project folder; the user takes it with OK.
                WhenOpen(d => d.GetType().Name == "DialogForm", d => d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
                Get<Button>(f, "_cbCreate").PerformClick();
            });
            // Blocks until the form closes; the callback above and its nested answers all run
            // during this call.
            frm.ShowDialog();
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            // StrLocation is the chosen folder joined to the project name with a backslash.
            return new Utils.ProjectDetails { StrName = frm.StrProjectName, StrLocation = frm.StrLocation + "\\" + frm.StrProjectName };
        }

        [Fact]
        public void NewProjectMakesTheFolderAndItsDatabase()
        {
            Utils.ProjectDetails prj = NewProject("Brook Lane");
            Assert.Equal(Path.Combine(DataFolder.Path, "forms-Brook Lane", "Brook Lane"), prj.StrLocation.Replace('\\', '/'));
            Assert.True(File.Exists(Path.Combine(DataFolder.Path, "forms-Brook Lane", "Brook Lane", "project.sdf")));
            DataSet ds = null;
            Assert.True(DataManager.GetProjectData(ref ds, prj));
            // A freshly created project holds no header with a positive HeaderIndex.
            Assert.Equal(0, ds.Tables["Headers"].Select("HeaderIndex > 0").Length);
        }

        [Fact]
        public void ContractManagerStoresANewContractorAndItsSurveyor()
        {
            var frm = new FrmContractManager();
            WhenOpen(f => f == frm, f =>
            {
                // Registered before _cbAdd is clicked, so the answer is pending when the
                // FrmGetValue prompt that the Add click is expected to open runs its modal loop.
                WhenOpen(g => g is FrmGetValue, g =>
                {
                    Get<TextBox>(g, "_tbData").Text = "Acme Drains";
                    Get<Button>(g, "_cbOk").PerformClick();
                });
                Get<Button>(f, "_cbAdd").PerformClick();
                Get<TextBox>(f, "_tbSurveyor").Text = "J Smith";
                Get<TextBox>(f, "_tbTown").Text = "Leeds";
                Get<Button>(f, "_cbOk").PerformClick();
            });
            frm.ShowDialog();

            Assert.Equal(DialogResult.OK, frm.DialogResult);
            var stored = new ArrayList();
            DataManager.GetContractorCount(ref stored);
            // The contractor is looked up by the typed name in capitals, so the stored name must
            // be upper-cased. Single also fails if two contractors carry that name.
            Utils.Contractor c = stored.Cast<Utils.Contractor>().Single(x => x.StrName == "ACME DRAINS");
            Assert.Equal("J Smith", c.Surveyor);
            Assert.Equal("Leeds", c.StrTown);
        }

        [Fact]
        public void GradesStoresTheColourPickedForASeverity()
        {
            // The severity-3 colour is saved here and restored in finally, so the change does not
            // outlast the test even when an assertion fails.
            Color before = DataManager.GetGradeColour(3);
            try
            {
                var grades = new FrmGrades();
                WhenOpen(f => f == grades, f =>
                {
                    // The colour dialog: the user clicks the red swatch, then OK.
                    WhenOpen(d => d.GetType().Name == "DialogForm", d =>
                    {
                        // The swatch grid is found by its runtime type name. Each of its children
                        // is checked for a private internalcolor field.
                        Control palette = d.Controls.Cast<Control>().Single(c => c.GetType().Name == "BaseColorControl");
                        FieldInfo colour = null;
                        // After this search, colour is left set to the field of the last child
                        // tested; the result is only used to pick the swatch whose colour is red.
                        Control red = palette.Controls.Cast<Control>().First(c =>
                        {
                            colour = c.GetType().GetField("internalcolor", BindingFlags.Instance | BindingFlags.NonPublic);
                            // The colours are compared with ToArgb because Color equality also
                            // compares names: a named and an unnamed colour with the same value
                            // are not Equal.
                            return colour != null && ((Color)colour.GetValue(c)).ToArgb() == Color.Red.ToArgb();
                        });
                        // OnClick is protected on Control, so it is invoked by reflection to stand
                        // for the user's click on the swatch.
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(red, new object[] { EventArgs.Empty });
                        d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    });
                    // Clicking _clb3 opens the colour dialog modally. By the time the click
                    // returns, the answer above has run, so CenterColor can be checked at once.
                    Get<ColorButton>(f, "_clb3").PerformClick();
                    Assert.Equal(Color.Red.ToArgb(), Get<ColorButton>(f, "_clb3").CenterColor.ToArgb());
                    Get<Button>(f, "_cbOk").PerformClick();
                });
                grades.ShowDialog();

                Assert.Equal(DialogResult.OK, grades.DialogResult);
                Assert.Equal(Color.Red.ToArgb(), DataManager.GetGradeColour(3).ToArgb());
            }
            finally
            {
                DataManager.SetGradeColour(3, before.ToArgb());
            }
        }

        [Fact]
        public void ProjectManagerSavesTheClientAndSite()
        {
            Utils.ProjectDetails prj = NewProject("Mill Road");
            // A return of -1 is treated as a failed insert of the contractor.
            Assert.NotEqual(-1, DataManager.SetContractor("Severn Surveys"));

            var frm = new FrmProjectManager(ref prj, false, null, null);
            WhenOpen(f => f == frm, f =>
            {
                // Each box is typed into and left, which commits it to the project's row.
                foreach (var (box, text) in new[] { ("_tbClientName", "Riverside Council"), ("_tbClientTown", "Bristol"), ("_tbSiteName", "Mill Road Depot"), ("_tbSiteLocation", "12 Mill Road") })
                {
                    var tb = Get<TextBox>(f, box);
                    // The cast requires each box to sit directly on a tab page. Selecting that tab
                    // makes the box visible, which Focus needs in order to take effect.
                    Get<TabControl>(f, "_tabControl1").SelectedTab = (TabPage)tb.Parent;
                    tb.Focus();
                    tb.Text = text;
                    // Focusing OK takes focus off the box, giving it the leave that commits its
                    // value.
                    Get<Button>(f, "_cbOk").Focus();
                }
                Get<Button>(f, "_cbOk").PerformClick();
            });
            frm.ShowDialog();

            DataSet ds = new DataSet();
            Assert.True(DataManager.GetProjectSpecifics(prj, ref ds));
            // Rows[0] assumes the project's Client and Site tables each hold their row first.
            Assert.Equal("Riverside Council", ds.Tables["Client"].Rows[0]["Name"]);
            Assert.Equal("Bristol", ds.Tables["Client"].Rows[0]["City"]);
            Assert.Equal("Mill Road Depot", ds.Tables["Site"].Rows[0]["Name"]);
            Assert.Equal("12 Mill Road", ds.Tables["Site"].Rows[0]["Location"]);
        }

        [Fact]
        public void HeaderDetailRefusesASectionWithoutReferencesThenSavesIt()
        {
            Utils.ProjectDetails prj = NewProject("Oak Close");
            DataSet dsMain = new DataSet();
            Assert.True(DataManager.GetProjectData(ref dsMain, prj));

            var messages = new System.Collections.Generic.List<string>();
            var frm = new FrmHeaderDetail(-180, -80, ref dsMain, 0, true, prj);
            WhenOpen(f => f == frm, f =>
            {
                Get<TextBox>(f, "_tbStartManhole").Text = "MH1";
                // The answer is queued before the first OK, which has no end reference and is
                // expected to raise the refusal box modally.
                AnswerMessageBox(messages);
                Get<Button>(f, "_cbOk").PerformClick();
                // Still visible after the refused OK, so the form did not close.
                Assert.True(f.Visible);
                Get<TextBox>(f, "_tbEndManhole").Text = "MH2";
                Get<TextBox>(f, "_tbDetailsLen").Text = "24.5";
                Get<Button>(f, "_cbOk").PerformClick();
            });
            frm.ShowDialog();

            Assert.Equal(new[] { "Please Complete Start and Stop References" }, messages);
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            // FrmMain then saves DsMain (UpdateMain) and reloads the project.
            Assert.True(DataManager.UpdateProjectData(ref dsMain, prj));
            DataSet reloaded = new DataSet();
            Assert.True(DataManager.GetProjectData(ref reloaded, prj));
            // Single requires exactly one saved header with this start reference.
            DataRow header = reloaded.Tables["Headers"].Select("StartRef = 'MH1'").Single();
            Assert.Equal("MH2", header["EndRef"]);
            Assert.Equal(24.5, Convert.ToDouble(header["Length"]));
            // Saving the new section also leaves observations under its HeaderIndex with exactly
            // these indices, read in ObservationIndex order.
            Assert.Equal(new[] { 0, 1, 9999 }, reloaded.Tables["Observations"].Select("HeaderIndex = " + header["HeaderIndex"], "ObservationIndex")
                .Select(o => Convert.ToInt32(o["ObservationIndex"])).ToArray());
        }

        [Fact]
        public void ProfileImportKeepsTheLinkOfAnotherProfileToAGroupItReplaces()
        {
            DataSet dsLocal = null;
            DataManager.GetObservationSpecifics(ref dsLocal);
            // The import set: the local one with a profile of its own that shares the Standard profile's Structural group.
            DataSet dsImport = dsLocal.Copy();
            DataRow profile = dsImport.Tables["Profiles"].NewRow();
            profile["Name"] = "Drainage";
            profile["System"] = false;
            profile["Active"] = false;
            profile["Description"] = "Drainage defects";
            dsImport.Tables["Profiles"].Rows.Add(profile);
            dsImport.Tables["ProfileMembership"].Rows.Add("Drainage", "Structural");

            var form = new FrmProfileImport(ref dsLocal, dsImport);
            WhenOpen(f => f == form, f =>
            {
                // Checking the item selects the new profile for import.
                Get<ListView>(f, "_lvCodes").Items.Cast<ListViewItem>().Single(i => i.Text == "Drainage").Checked = true;
                // The button's & mnemonic marker is stripped before comparing. This answers the
                // confirmation that the Import click opens.
                WhenOpen(m => m.GetType().Name == "MessageBoxForm", m => m.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
                Get<Button>(f, "_cbImport").PerformClick();
            });
            form.ShowDialog();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            // Both the imported profile and the existing Standard profile must stay linked to
            // Structural, listed in profile-name order.
            Assert.Equal(new[] { "Drainage", "Standard" }, dsLocal.Tables["ProfileMembership"].Select("GroupName = 'Structural'", "ProfileName")
                .Select(r => r["ProfileName"].ToString()).ToArray());
        }

        [Fact]
        public void CodingCheckFindsACodeTheStandardLacks()
        {
            Utils.ProjectDetails prj = NewProject("Elm Street");
            DataSet dsMain = new DataSet();
            Assert.True(DataManager.GetProjectData(ref dsMain, prj));
            // The header and its observations are added to the DataSet in memory only; nothing is
            // saved before the check runs.
            DataRow h = dsMain.Tables["Headers"].NewRow();
            h["HeaderIndex"] = 1;
            h["HeaderOrder"] = 1;
            h["StartRef"] = "MH1";
            h["EndRef"] = "MH2";
            h["Length"] = 10.0;
            dsMain.Tables["Headers"].Rows.Add(h);
            // MH and WL are taken to be codes the observation standard has; ZZQ is the one the
            // check is expected to report.
            foreach (var (index, code) in new[] { (0, "MH"), (1, "WL"), (2, "ZZQ"), (9999, "MH") })
            {
                DataRow o = dsMain.Tables["Observations"].NewRow();
                o["ObservationIndex"] = index;
                o["HeaderIndex"] = 1;
                o["Code"] = code;
                o["Posistion"] = index == 9999 ? 10.0 : 2.0;
                dsMain.Tables["Observations"].Rows.Add(o);
            }
            DataSet dsObs = null;
            DataManager.GetObservationSpecifics(ref dsObs);

            var scanning = new ProjectScanning(dsMain, dsObs);
            // Wait blocks until the asynchronous check has finished and filled CodingProblems.
            scanning.VerifyCodingAsync(prj).Wait();

            // Exactly one problem is reported, and it quotes the unknown code.
            Assert.Equal(1, scanning.CodingProblems.Count);
            Assert.Contains("'ZZQ'", scanning.CodingProblems[0]);
        }
    }
}
