/*
 * Drives the main window of a seeded demo project through its section (header), observation and
 * observation-image commands, and checks both the list views and the project as reloaded from its
 * database. Each test seeds the data folder and opens the demo project inside a ModalCloser. It
 * scripts each modal window it expects by setting the closer's Answer to a function that fills in
 * and confirms that window, and Once stops a window from being answered twice. Private controls
 * and handlers of FrmMain and its dialogs are reached through Field and through reflection in
 * Invoke. Each test ends by closing the main window and pumping messages until it is disposed.
 */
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
            // Mnemonic ampersands are stripped before comparing, so a button labelled "&Yes"
            // matches "Yes"; when no button matches, false is returned and the window is passed on
            // unanswered.
            Button b = f.Controls.OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "") == text);
            b?.PerformClick();
            return b != null;
        }

        /// <summary>Fills in FrmHeaderDetail's start and finish references (null keeps one) and saves.</summary>
        private static bool SaveHeader(Form f, string start, string finish)
        {
            // Any other window is declined with false, so the caller's answer can wait for the
            // right form; a null reference leaves that text box as the form opened it, e.g.
            // SaveHeader(f, "E1", null) changes only the start reference.
            if (!(f is FrmHeaderDetail)) return false;
            if (start != null) Field<TextBox>(f, "_tbStartManhole").Text = start;
            if (finish != null) Field<TextBox>(f, "_tbEndManhole").Text = finish;
            Field<Button>(f, "_cbOk").PerformClick();
            return true;
        }

        /// <summary>Answers each window once; one that stays open after its answer is closed.</summary>
        private static Func<Form, bool> Once(Func<Form, bool> answer)
        {
            // The set is captured by the returned lambda and lives as long as that answer;
            // HashSet.Add returns false for a form already seen, which short-circuits the && and
            // leaves answer uncalled.
            var answered = new System.Collections.Generic.HashSet<Form>();
            return f => answered.Add(f) && answer(f);
        }

        /// <summary>Saves FrmObservation with the code it opened with.</summary>
        private static bool SaveObservation(Form f)
        {
            if (!(f is FrmObservation)) return false;
            Field<Button>(f, "_cbOk").PerformClick();
            return true;
        }

        /// <summary>
        /// Joins the chosen column of every row with commas; column 0 is the item's own text, e.g.
        /// "0,1,2,9999" for the observation numbers.
        /// </summary>
        private static string Column(ListView lv, int column) =>
            string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text));

        /// <summary>
        /// Matches only the item text, the first column; First throws when no item matches, so a
        /// missing observation fails the test at this point.
        /// </summary>
        private static void Select(ListView lv, string text) =>
            lv.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;

        /// <summary>The project as saved in its database.</summary>
        private static DataSet Saved(FrmMain frmMain)
        {
            // A fresh DataSet is filled from the database rather than read from DsMain, so
            // assertions see what was written, not the in-memory copy.
            DataSet ds = new DataSet();
            DataManager.GetProjectData(ref ds, frmMain.ActiveProject);
            return ds;
        }

        /// <summary>
        /// Calls a non-public instance handler of FrmMain by its name; the args must fit the
        /// handler's parameters, and a wrong name makes GetMethod return null so the call throws.
        /// </summary>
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
                // Blanks Specifics on every finish-node row (observation 9999) in memory; the test
                // shows a new section refused before this and accepted after it.
                Action finishSurveys = () =>
                {
                    foreach (DataRow r in frmMain.DsMain.Tables["Observations"].Select("ObservationIndex = 9999")) r["Specifics"] = "";
                };

                // Selecting a section shows its observations and its grade counts (low, medium, high).
                headers.Items[1].Selected = true;
                Assert.Equal("0,1,2,9999", Column(observations, 0));
                // The counts sit in header columns 7, 8 and 9, the three indices Range(7, 3)
                // yields, joined as "1/0/0".
                Assert.Equal("1/0/0", string.Join("/", Enumerable.Range(7, 3).Select(c => headers.Items[1].SubItems[c].Text)));

                // The demo's surveys are open: a new section is refused with the code's message.
                Field<Button>(frmMain, "_cbNewHeader").PerformClick();
                Assert.Contains(closer.Seen, s => s.Contains("You must complete the open survey before creating a new section."));

                // A new section takes the details of the one before it, the inspection method among them.
                finishSurveys();
                // Setting the method on every header first means the new section can only show it
                // by copying it from the section before.
                foreach (DataRow r in frmMain.DsMain.Tables["Headers"].Rows) r["InspectionMethod"] = "[B]:CCTV";
                closer.Answer = Once(f => SaveHeader(f, "S1", "F1"));
                Field<Button>(frmMain, "_cbNewHeader").PerformClick();
                Assert.Equal("S1", headers.SelectedItems[0].SubItems[1].Text);
                Assert.Equal("[B]:CCTV", Saved(frmMain).Tables["Headers"].Select("StartRef = 'S1'").Single()["InspectionMethod"]);
                // The new section starts with observations 0 and 1 and the finish node 9999.
                Assert.Equal("0,1,9999", Column(observations, 0));

                // Each added section leaves its own survey open, so surveys are finished again
                // before every add.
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
                // Traced: Insert Above on MH01 puts A1 first, Insert Below on the then-first A1
                // puts B1 second, and _menuItem6 appends C1 after S1.
                Assert.Equal("A1,B1,MH01,MH02,S1,C1", Column(headers, 1));

                // Row 1 is B1, which the edit renames to E1 while keeping its finish reference.
                headers.Items[1].Selected = true;
                closer.Answer = Once(f => SaveHeader(f, "E1", null));
                Field<MenuItem>(frmMain, "_menuHeaderEdit").PerformClick();
                // The comment is typed into the box without a save of its own; it is checked in
                // the saved row after the moves and the grading.
                Field<Control>(frmMain, "_rtHeaderComment").Text = "Root ingress";
                Field<MenuItem>(frmMain, "_mnuHeaderMoveDown").PerformClick();
                // Move Down swaps E1 with MH01, so E1 is third; Move Up then returns it to second,
                // saved as HeaderOrder 2.
                Assert.Equal("A1,MH01,E1,MH02,S1,C1", Column(headers, 1));
                Field<MenuItem>(frmMain, "_mnuHeaderMoveUp").PerformClick();
                // The DRB calculation writes grade A into column 10 of the selected header row.
                Field<MenuItem>(frmMain, "mnuItmCalcDRB").PerformClick();
                Assert.Equal("A", headers.SelectedItems[0].SubItems[10].Text);
                DataRow saved = Saved(frmMain).Tables["Headers"].Select("StartRef = 'E1'").Single();
                Assert.Equal("Root ingress|A|2", saved["Comment"] + "|" + saved["DrbGrade"] + "|" + saved["HeaderOrder"]);

                // Removal asks for confirmation, answered with Yes on the message box.
                closer.Answer = Once(f => Press(f, "Yes"));
                Field<Button>(frmMain, "_cbRemoveHeader").PerformClick();
                Assert.Equal("A1,MH01,MH02,S1,C1", Column(headers, 1));
                // Of the six sections before removal, five rows with HeaderIndex above -1 remain
                // in the database.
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
                // Looks up an observation of the active section in the reloaded database by its
                // two-part key (observation index, header index); Find returns null when no row
                // has that key, which the removal check below relies on.
                Func<int, DataRow> saved = i => Saved(frmMain).Tables["Observations"].Rows.Find(new object[] { i, frmMain.ActiveHeaderIndex });

                // The finish node: its summary and the DRB grade picked are kept, its position to the centimetre,
                // and the survey is finished.
                frmMain.DsMain.Tables["Observations"].Rows.Find(new object[] { 9999, frmMain.ActiveHeaderIndex })["Posistion"] = 24.55;
                Select(observations, "9999");
                closer.Answer = Once(f =>
                {
                    // Any other window is passed on; summary "Fair" and grade B are entered and
                    // confirmed.
                    if (!(f is FrmFinishNodeEdit)) return false;
                    Field<Control>(f, "_txtSummary").Text = "Fair";
                    Field<ComboBox>(f, "_comboDrbGrade").SelectedItem = "B";
                    Field<Button>(f, "_cbOk").PerformClick();
                    return true;
                });
                // The double click is raised by calling the private handler directly rather than
                // by a mouse event.
                Invoke(frmMain, "lvObservations_DoubleClick", observations, EventArgs.Empty);
                // Waits until column 10 of the selected header shows B, the grade chosen in the
                // finish-node form.
                PumpUntil(() => headers.SelectedItems.Count > 0 && headers.SelectedItems[0].SubItems[10].Text == "B");
                DataRow header = Saved(frmMain).Tables["Headers"].Rows.Find(frmMain.ActiveHeaderIndex);
                Assert.Equal("Fair|B", header["Overview"] + "|" + header["DrbGrade"]);
                // An empty Specifics is the same value finishSurveys writes in the first test; the
                // position reads back as 24.55.
                Assert.Equal("|24.55", saved(9999)["Specifics"] + "|" + saved(9999)["Posistion"]);
                Assert.Equal(Color.White, headers.SelectedItems[0].BackColor);

                // The crack at a joint (CCJ, not in the first group's tab) opens on "All" with its code and moves.
                Select(observations, "2");
                string opened = null;
                closer.Answer = Once(f =>
                {
                    if (!(f is FrmObservation)) return false;
                    ListView codes = Field<ListView>(f, "_lvCodes");
                    // Records the selected code texts and the number of codes the list holds,
                    // joined as "codes|count".
                    opened = string.Join(",", codes.SelectedItems.Cast<ListViewItem>().Select(i => i.Text)) + "|" + codes.Items.Count;
                    Field<Control>(f, "_tbPos").Text = "6.5";
                    return SaveObservation(f);
                });
                Invoke(frmMain, "lvObservations_DoubleClick", observations, EventArgs.Empty);
                // Position 6.5 is shown with two digits on each side of the point, as "06.50".
                PumpUntil(() => observations.SelectedItems.Count > 0 && observations.SelectedItems[0].SubItems[1].Text == "06.50");
                // The expected count is every Codes row flagged neither StartNode nor EndNode, and
                // CC is the code found selected.
                Assert.Equal("CC|" + frmMain.DsObs.Tables["Codes"].Select("StartNode = false AND EndNode = false").Length, opened);
                // The saved row carries the new position and a Joint flag of True.
                Assert.Equal("6.5|True", saved(2)["Posistion"] + "|" + saved(2)["Joint"]);

                // New Observation (no video: no frame) offers the last observation's code and position.
                Select(observations, "2");
                string offered = null;
                closer.Answer = Once(f =>
                {
                    if (!(f is FrmObservation)) return false;
                    offered = Field<Control>(f, "_tbQuickCode").Text + "|" + Field<Control>(f, "_tbPos").Text;
                    return SaveObservation(f);
                });
                Field<Button>(frmMain, "_cbObsNew").PerformClick();
                // Saving the offered observation grows the list to seven rows.
                PumpUntil(() => observations.Items.Count == 7);
                // The offered text is compared with observation 4's code and position as saved in
                // the database.
                Assert.Equal(saved(4)["Code"] + "|" + saved(4)["Posistion"], offered);

                // A code dragged from Defect Codes onto the Pipeline Diagram: Broken, grade 4, saved as it opens.
                string highBefore = high.Text, totalBefore = total.Text;
                PipeLineControl pipe = Field<PipeLineControl>(frmMain, "_pipeLineControl1");
                // DragEventArgs carries screen coordinates, so a point in the diagram's client
                // area is converted with PointToScreen.
                Point at = pipe.PointToScreen(new Point(40, 120));
                // The dragged data is the code string "B"; both the allowed and the chosen effect
                // are Move.
                DragEventArgs drag = new DragEventArgs(new DataObject("B"), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move);
                closer.Answer = Once(f => SaveObservation(f));
                // DragEnter is called before DragDrop, in the order a real drag raises them.
                Invoke(frmMain, "pipeLineControl1_DragEnter", pipe, drag);
                Invoke(frmMain, "pipeLineControl1_DragDrop", pipe, drag);
                PumpUntil(() => observations.Items.Count == 8);
                Assert.Equal("B", observations.SelectedItems[0].SubItems[3].Text);
                // The high-grade label and the total each rise by one, e.g. 3 and 10 would become
                // 4 and 11.
                Assert.Equal((int.Parse(highBefore) + 1) + "|" + (int.Parse(totalBefore) + 1), high.Text + "|" + total.Text);
                // Column 9 of the header row, its high-grade count, now shows one.
                Assert.Equal("1", headers.SelectedItems[0].SubItems[9].Text);
                // The dropped observation stays selected; its number is kept to find it again
                // after the edit and for the removal.
                string added = observations.SelectedItems[0].Text;

                // Edit moves it.
                closer.Answer = Once(f =>
                {
                    if (!(f is FrmObservation)) return false;
                    Field<Control>(f, "_tbPos").Text = "12.5";
                    return SaveObservation(f);
                });
                Field<MenuItem>(frmMain, "_menuItemObsEdit").PerformClick();
                // "12.50" appears once the edit has been saved and the list refreshed.
                PumpUntil(() => observations.SelectedItems.Count > 0 && observations.SelectedItems[0].SubItems[1].Text == "12.50");
                Assert.Equal(12.5, saved(int.Parse(added))["Posistion"]);

                // A Remark on the junction, saved with the next change.
                Select(observations, "3");
                // The remark is typed without a save; the removal below is the next change, after
                // which it is found in the database.
                Field<Control>(frmMain, "_rtObsComments").Text = "Behind the junction";

                // Remove takes the broken pipe away and the grades follow.
                Select(observations, added);
                Field<Button>(frmMain, "_cbObsRemove").PerformClick();
                Assert.Null(saved(int.Parse(added)));
                Assert.Equal("Behind the junction", saved(3)["Comments"]);
                // After removal both labels return to their values before the drop and header
                // column 9 returns to 0.
                Assert.Equal(highBefore + "|" + totalBefore + "|0", high.Text + "|" + total.Text + "|" + headers.SelectedItems[0].SubItems[9].Text);

                // The enhanced form: NEXT NEW saves the observation and offers its code again; closing then asks nothing.
                Field<CheckBox>(frmMain, "_cBoxEnhanceObs").Checked = true;
                // Rows held in memory before the enhanced form opens; exactly one more is expected
                // after NEXT NEW.
                int rows = frmMain.DsMain.Tables["Observations"].Rows.Count;
                bool nextNew = false;
                // Not wrapped in Once, because it must also answer an Unsaved Changes message;
                // nextNew limits the enhanced form to a single answer.
                closer.Answer = f =>
                {
                    if (f.Text == "Unsaved Changes") return Press(f, "No");
                    if (!(f is FrmObservationEx) || nextNew) return false;
                    nextNew = true;
                    Field<Button>(f, "_cbNextNew").PerformClick();
                    // The close is queued with BeginInvoke so it runs through the message loop
                    // after this answer has returned.
                    f.BeginInvoke((Action)f.Close);
                    return true;
                };
                Field<Button>(frmMain, "_cbObsNew").PerformClick();
                // Waits until the answer has run and no enhanced form remains open.
                PumpUntil(() => nextNew && !Application.OpenForms.OfType<FrmObservationEx>().Any());
                Assert.DoesNotContain(closer.Seen, s => s.Contains("|Unsaved Changes|"));
                Assert.Equal(rows + 1, frmMain.DsMain.Tables["Observations"].Rows.Count);

                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
            }
        }

        /// <summary>Answers a file dialog with a path and its Open or Save button.</summary>
        private static bool ChooseFile(Form f, string path, string button)
        {
            // Only a window titled Select Image File, or one with a Save button, is treated as a
            // file dialog; any other window is declined with false.
            if (f.Text != "Select Image File" && !(f.Controls.OfType<Button>().Any(b => b.Text.Replace("&", "") == "Save"))) return false;
            // Mono's file dialog makes the folder's picture thumbnails on a thread that waits for this one; pressing a
            // button before they are made deadlocks the two, so the dialog gets time to finish them first.
            for (int i = 0; i < 30; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            Label name = f.Controls.OfType<Label>().First(l => l.Text == "File name:");
            // The file-name box is the combo box whose top lies nearest to the "File name:"
            // label's top.
            f.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - name.Top)).First().Text = path;
            return Press(f, button);
        }

        [Fact]
        public void ObservationImage_IsCapturedFromTheVideoExportedOpenedFromAFileAndDeleted()
        {
            DataFolder.Seed();
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "jsections-image");
            // The fixed folder is emptied and created again, so files left by an earlier run are
            // gone before the clip is made.
            if (System.IO.Directory.Exists(dir)) System.IO.Directory.Delete(dir, true);
            System.IO.Directory.CreateDirectory(dir);
            string clip = System.IO.Path.Combine(dir, "clip.avi"), exported = System.IO.Path.Combine(dir, "exported.jpg"),
                picture = System.IO.Path.Combine(dir, "green.png");
            // ffmpeg makes a two-second, all-blue, 320x240 clip at 25 frames per second, -y
            // overwriting any old file; WaitForExit holds the test until it has finished.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ffmpeg",
                "-v error -y -f lavfi -i color=blue:s=320x240:r=25:d=2 -c:v mpeg4 -q:v 2 \"" + clip + "\"") { UseShellExecute = false }).WaitForExit();
            // A 64x48 bitmap filled with lime is saved as PNG for the Open step to load.
            using (Bitmap green = new Bitmap(64, 48))
            {
                using (Graphics g = Graphics.FromImage(green)) g.Clear(Color.Lime);
                green.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }

            using (ModalCloser closer = new ModalCloser())
            {
                FrmMain frmMain = OpenDemoProject();
                ListView observations = Field<ListView>(frmMain, "_lvObservations");
                TextBox frame = Field<TextBox>(frmMain, "_tbFrame");
                // Reads observation 3's image for the active section straight from the database;
                // the capture step waits for it to stop being null.
                Func<Bitmap> image = () => DataManager.GetObsImage(frmMain.ActiveProject, 3, frmMain.ActiveHeaderIndex);
                // Selecting 2 and then 3 makes observation 3 selected anew before the next image
                // command.
                Action reselect = () => { Select(observations, "2"); Select(observations, "3"); };
                // The section's video, as the video control's Open hands it on.
                Invoke(frmMain, "uCtrlVideo1_VidChange", clip);
                Select(observations, "3");
                Assert.Equal("No Image", frame.Text);

                // Capture: a frame from the video becomes the observation's image.
                Field<Button>(frmMain, "_cbImageCapture").PerformClick();
                PumpUntil(() => image() != null);
                // Pixel (160, 120) is the centre of the 320x240 frame; it must be strongly blue
                // with little red, like the clip.
                Color c = image().GetPixel(160, 120);
                Assert.True(c.B > 200 && c.R < 60, c.ToString());
                // Column 6 of the observation row shows a tick once the observation has an image.
                Assert.Equal("√", observations.SelectedItems[0].SubItems[6].Text);

                // Export saves it as a JPEG.
                reselect();
                closer.Answer = Once(f => ChooseFile(f, exported, "Save"));
                Field<Button>(frmMain, "_cbImageExport").PerformClick();
                // The exported JPEG keeps the captured frame's 320x240 size.
                Assert.Equal(new Size(320, 240), new Bitmap(exported).Size);
                Assert.Contains(closer.Seen, s => s.Contains("Image saved successfully!"));

                // Open takes a picture file instead.
                closer.Answer = Once(f => ChooseFile(f, picture, "Open"));
                Field<Button>(frmMain, "_cbOpenImage").PerformClick();
                c = image().GetPixel(10, 10);
                // Pixel (10, 10) is now green, from the lime picture that replaced the captured
                // frame.
                Assert.True(c.G > 200 && c.R < 60 && c.B < 60, c.ToString());
                Assert.Equal("No Ref", frame.Text);

                // Delete leaves the observation without an image.
                reselect();
                Field<Button>(frmMain, "_cbImageDelete").PerformClick();
                // After the delete the frame box reads "No Image" and the tick column is empty.
                Assert.Equal("No Image|", frame.Text + "|" + observations.SelectedItems[0].SubItems[6].Text);
                // Frame is checked in memory, in DsMain, where the delete leaves it at 0.
                Assert.Equal(0, frmMain.DsMain.Tables["Observations"].Rows.Find(new object[] { 3, frmMain.ActiveHeaderIndex })["Frame"]);

                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
            }
            // The folder stays: the file dialog remembers it as its last folder for the next one.
        }
    }
}
