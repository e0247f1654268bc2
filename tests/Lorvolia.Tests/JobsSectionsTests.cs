using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Lorvolia.Tests.MainWindowTests;

namespace Lorvolia.Tests
{
    /// <summary>Sections, observations and the observation image, as the main window offers them.</summary>
    public class JobsSectionsTests : IClassFixture<DataFolder>
    {
        /// <summary>Presses a window's button by its text (a message box's Yes).</summary>
        private static bool Press(Form f, string text)
        {
            Button b = f.Controls.OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "") == text);
            b?.PerformClick();
            return b != null;
        }

        /// <summary>Fills in FrmHeaderDetail's start and finish references (null keeps one) and saves.</summary>
        private static bool SaveHeader(Form f, string start, string finish)
        {
            if (!(f is FrmHeaderDetail)) return false;
            if (start != null) Field<TextBox>(f, "_tbStartManhole").Text = start;
            if (finish != null) Field<TextBox>(f, "_tbEndManhole").Text = finish;
            Field<Button>(f, "_cbOk").PerformClick();
            return true;
        }

        /// <summary>Answers each window once; one that stays open after its answer is closed.</summary>
        private static Func<Form, bool> Once(Func<Form, bool> answer)
        {
            var answered = new System.Collections.Generic.HashSet<Form>();
            return f => answered.Add(f) && answer(f);
        }

        /// <summary>Picks a code in FrmObservation's list on the tab of its group, then saves.</summary>
        private static bool SaveObservation(Form f, string tab, string code)
        {
            if (!(f is FrmObservation)) return false;
            if (tab != null)
            {
                TabControl tabs = Field<TabControl>(f, "_tabMaster");
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t.Text == tab);
                Select(Field<ListView>(f, "_lvCodes"), code);
            }
            Field<Button>(f, "_cbOk").PerformClick();
            return true;
        }

        private static string Column(ListView lv, int column) =>
            string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text));

        private static void Select(ListView lv, string text) =>
            lv.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;

        /// <summary>The project as saved in its database.</summary>
        private static DataSet Saved(FrmMain frmMain)
        {
            DataSet ds = new DataSet();
            DataManager.GetProjectData(ref ds, frmMain.ActiveProject);
            return ds;
        }

        private static void Invoke(FrmMain frmMain, string handler, params object[] args) =>
            typeof(FrmMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frmMain, args);

        [Fact]
        public void Sections_AreAddedInsertedEditedRemarkedMovedGradedAndRemoved()
        {
            DataFolder.Seed();
            using (ModalCloser closer = new ModalCloser())
            {
                FrmMain frmMain = OpenDemoProject();
                ListView headers = Field<ListView>(frmMain, "_lvxHeaders"), observations = Field<ListView>(frmMain, "_lvObservations");
                Action finishSurveys = () =>
                {
                    foreach (DataRow r in frmMain.DsMain.Tables["Observations"].Select("ObservationIndex = 9999")) r["Specifics"] = "";
                };

                // Selecting a section shows its observations and its grade counts (low, medium, high).
                headers.Items[1].Selected = true;
                Assert.Equal("0,1,2,9999", Column(observations, 0));
                Assert.Equal("1/0/0", string.Join("/", Enumerable.Range(7, 3).Select(c => headers.Items[1].SubItems[c].Text)));

                // The demo's surveys are open: a new section is refused with the code's message.
                Field<Button>(frmMain, "_cbNewHeader").PerformClick();
                Assert.Contains(closer.Seen, s => s.Contains("You must complete the open survey before creating a new section."));

                finishSurveys();
                closer.Answer = Once(f => SaveHeader(f, "S1", "F1"));
                Field<Button>(frmMain, "_cbNewHeader").PerformClick();
                Assert.Equal("S1", headers.SelectedItems[0].SubItems[1].Text);
                Assert.Equal("0,1,9999", Column(observations, 0));

                finishSurveys();
                headers.Items[0].Selected = true;
                closer.Answer = Once(f => SaveHeader(f, "A1", "A2"));
                Field<MenuItem>(frmMain, "_mnuHeaderInsertAbove").PerformClick();
                finishSurveys();
                headers.Items[0].Selected = true;
                closer.Answer = Once(f => SaveHeader(f, "B1", "B2"));
                Field<MenuItem>(frmMain, "_mnuHeaderInsertBelow").PerformClick();
                finishSurveys();
                closer.Answer = Once(f => SaveHeader(f, "C1", "C2"));
                Field<MenuItem>(frmMain, "_menuItem6").PerformClick();
                Assert.Equal("A1,B1,MH01,MH02,S1,C1", Column(headers, 1));

                headers.Items[1].Selected = true;
                closer.Answer = Once(f => SaveHeader(f, "E1", null));
                Field<MenuItem>(frmMain, "_menuHeaderEdit").PerformClick();
                Field<Control>(frmMain, "_rtHeaderComment").Text = "Root ingress";
                Field<MenuItem>(frmMain, "_mnuHeaderMoveDown").PerformClick();
                Assert.Equal("A1,MH01,E1,MH02,S1,C1", Column(headers, 1));
                Field<MenuItem>(frmMain, "_mnuHeaderMoveUp").PerformClick();
                Field<MenuItem>(frmMain, "mnuItmCalcDRB").PerformClick();
                Assert.Equal("A", headers.SelectedItems[0].SubItems[10].Text);
                DataRow saved = Saved(frmMain).Tables["Headers"].Select("StartRef = 'E1'").Single();
                Assert.Equal("Root ingress|A|2", saved["Comment"] + "|" + saved["DrbGrade"] + "|" + saved["HeaderOrder"]);

                closer.Answer = Once(f => Press(f, "Yes"));
                Field<Button>(frmMain, "_cbRemoveHeader").PerformClick();
                Assert.Equal("A1,MH01,MH02,S1,C1", Column(headers, 1));
                Assert.Equal(5, Saved(frmMain).Tables["Headers"].Select("HeaderIndex > -1").Length);

                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
            }
        }

        [Fact]
        public void Observations_FinishNewByButtonAndDragEditRemarkAndRemove_GradesAndTotalsFollow()
        {
            DataFolder.Seed();
            using (ModalCloser closer = new ModalCloser())
            {
                FrmMain frmMain = OpenDemoProject();
                ListView headers = Field<ListView>(frmMain, "_lvxHeaders"), observations = Field<ListView>(frmMain, "_lvObservations");
                Label high = Field<Label>(frmMain, "_lbGrade4"), total = Field<Label>(frmMain, "_lbGradeTotal");
                Func<int, DataRow> saved = i => Saved(frmMain).Tables["Observations"].Rows.Find(new object[] { i, frmMain.ActiveHeaderIndex });

                // The finish node: its summary and the DRB grade picked are kept, and the survey is finished.
                Select(observations, "9999");
                closer.Answer = Once(f =>
                {
                    if (!(f is FrmFinishNodeEdit)) return false;
                    Field<Control>(f, "_txtSummary").Text = "Fair";
                    Field<ComboBox>(f, "_comboDrbGrade").SelectedItem = "B";
                    Field<Button>(f, "_cbOk").PerformClick();
                    return true;
                });
                Invoke(frmMain, "lvObservations_DoubleClick", observations, EventArgs.Empty);
                PumpUntil(() => headers.SelectedItems.Count > 0 && headers.SelectedItems[0].SubItems[10].Text == "B");
                DataRow header = Saved(frmMain).Tables["Headers"].Rows.Find(frmMain.ActiveHeaderIndex);
                Assert.Equal("Fair|B", header["Overview"] + "|" + header["DrbGrade"]);
                Assert.Equal("", saved(9999)["Specifics"]);
                Assert.Equal(Color.White, headers.SelectedItems[0].BackColor);

                // New Observation (no video: no frame) with the code the form offers.
                Select(observations, "2");
                closer.Answer = Once(f => SaveObservation(f, null, null));
                Field<Button>(frmMain, "_cbObsNew").PerformClick();
                PumpUntil(() => observations.Items.Count == 7);

                // A code dragged from Defect Codes onto the Pipeline Diagram: Broken, grade 4.
                string highBefore = high.Text, totalBefore = total.Text;
                PipeLineControl pipe = Field<PipeLineControl>(frmMain, "_pipeLineControl1");
                Point at = pipe.PointToScreen(new Point(40, 120));
                DragEventArgs drag = new DragEventArgs(new DataObject("B"), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move);
                closer.Answer = Once(f => SaveObservation(f, "Structural", "B"));
                Invoke(frmMain, "pipeLineControl1_DragEnter", pipe, drag);
                Invoke(frmMain, "pipeLineControl1_DragDrop", pipe, drag);
                PumpUntil(() => observations.Items.Count == 8);
                Assert.Equal("B", observations.SelectedItems[0].SubItems[3].Text);
                Assert.Equal((int.Parse(highBefore) + 1) + "|" + (int.Parse(totalBefore) + 1), high.Text + "|" + total.Text);
                Assert.Equal("1", headers.SelectedItems[0].SubItems[9].Text);
                string added = observations.SelectedItems[0].Text;

                // Edit moves it.
                closer.Answer = Once(f =>
                {
                    if (!(f is FrmObservation)) return false;
                    Field<Control>(f, "_tbPos").Text = "12.5";
                    return SaveObservation(f, "Structural", "B");
                });
                Field<MenuItem>(frmMain, "_menuItemObsEdit").PerformClick();
                PumpUntil(() => observations.SelectedItems.Count > 0 && observations.SelectedItems[0].SubItems[1].Text == "12.50");
                Assert.Equal(12.5, saved(int.Parse(added))["Posistion"]);

                // A Remark on the junction, saved with the next change.
                Select(observations, "3");
                Field<Control>(frmMain, "_rtObsComments").Text = "Behind the junction";

                // Remove takes the broken pipe away and the grades follow.
                Select(observations, added);
                Field<Button>(frmMain, "_cbObsRemove").PerformClick();
                Assert.Null(saved(int.Parse(added)));
                Assert.Equal("Behind the junction", saved(3)["Comments"]);
                Assert.Equal(highBefore + "|" + totalBefore + "|0", high.Text + "|" + total.Text + "|" + headers.SelectedItems[0].SubItems[9].Text);

                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
            }
        }
    }
}
