using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Lorvolia.Tests.FormsTests;
using static Lorvolia.Tests.MainWindowTests;

namespace Lorvolia.Tests
{
    /// <summary>The project, site plan, Drain Draw, settings and help menus of FrmMain.</summary>
    public class JobsManageTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// Reads a non-public instance field declared on t, which may be a base or nested type
        /// rather than the runtime type of o. A wrong name makes GetField return null, and the call
        /// then throws.
        /// </summary>
        private static object Private(object o, Type t, string name) => t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>Answers the next message boxes in turn with the buttons named, keeping their texts.</summary>
        private static void Answer(List<string> texts, params string[] buttons)
        {
            // With no buttons left, no handler is registered and the chain ends.
            if (buttons.Length > 0)
                WhenOpen(f => f.GetType().Name == "MessageBoxForm", f =>
                {
                    // Read before the click below, which closes and disposes the box.
                    texts.Add(Get<string>(f, "msgbox_text"));
                    // The handler for the next box is registered before this click, because the
                    // click can show the next box at once, before PerformClick returns.
                    Answer(texts, buttons.Skip(1).ToArray());
                    // Ampersands are dropped so a button captioned "&Yes" matches "Yes". First
                    // throws if the box has no such button.
                    f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == buttons[0]).PerformClick();
                });
        }

        /// <summary>Answers the next open or save dialog as a user typing the path and pressing its button.</summary>
        private static void AnswerFileDialog(string path) =>
            WhenOpen(f => f.GetType().Name == "DialogForm" && Private(f, typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic), "owner") is FileDialog, f =>
            {
                // The dialog form's owner field holds the FileDialog itself; the match above has
                // already checked its type.
                object d = Private(f, typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic), "owner");
                // A user's pause: Mono's dialog makes the folder's thumbnails on a thread that fails if it closes at once.
                System.Diagnostics.Stopwatch pause = System.Diagnostics.Stopwatch.StartNew();
                PumpUntil(() => pause.ElapsedMilliseconds > 1500);
                ((ComboBox)Private(d, typeof(FileDialog), "fileNameComboBox")).Text = path;
                ((Button)Private(d, typeof(FileDialog), "openSaveButton")).PerformClick();
            });

        /// <summary>
        /// Opens a demo project under a ModalCloser, which closes whatever modal forms opening it
        /// shows.
        /// </summary>
        private static FrmMain Open(string item = "_metricDemoProjectToolStripMenuItem")
        {
            using (new ModalCloser())
                return OpenDemoProject(item);
        }

        /// <summary>
        /// Writes a 320 x 200 PNG filled with SteelBlue under the temp folder and returns its path.
        /// An earlier file of the same name is overwritten. The solid SteelBlue is what the export
        /// check later tells drawn pixels apart from.
        /// </summary>
        private static string Picture(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "lorvolia-pictures", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bmp = new Bitmap(320, 200))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.SteelBlue);
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// Waits for disposal so the window is fully gone before the next test starts.
        /// </summary>
        private static void Close(FrmMain frmMain)
        {
            frmMain.Close();
            PumpUntil(() => frmMain.IsDisposed);
        }

        [Fact]
        public void ProjectManager_SavesDetailsAndCoverRenamesOffersTheSurveyorThenCompressRestoreAndRemove()
        {
            // A contractor with a surveyor, and every section's Operator set to someone else. This
            // lets the test see that answering Yes to the surveyor question rewrites them all.
            long contractor = DataManager.SetContractor("Vale Surveys");
            Utils.Contractor vale = new Utils.Contractor("VALE SURVEYS", contractor) { Surveyor = "P Vale" };
            Assert.True(DataManager.UpdateContractor(vale));
            FrmMain frmMain = Open("albemarleTerraceToolStripMenuItem");
            string cover = Picture("cover.png");
            var texts = new List<string>();
            foreach (DataRow r in frmMain.DsMain.Tables["Headers"].Select("StartRef <> ''"))
                r["Operator"] = "A Other";

            // Registered before the menu click, since the project manager is modal and the click
            // returns only after it closes.
            WhenOpen(f => f is FrmProjectManager, f =>
            {
                // The Client Name alone typed and left; Site: Import from the Metric Demo Project, then Copy From Client.
                var client = Get<TextBox>(f, "_tbClientName");
                var tabs = Get<TabControl>(f, "_tabControl1");
                tabs.SelectedTab = (TabPage)client.Parent;
                client.Select();
                client.Text = "Harbour Board";
                Get<Button>(f, "_cbOk").Select();
                tabs.SelectedTab = Get<TabPage>(f, "_tabPage3");
                // Each file dialog answer is registered before the button that shows it modally.
                AnswerFileDialog(Path.Combine(DataFolder.Path, "Metric Demo Project", "Metric Demo Project.v55"));
                Get<Button>(f, "_cbSiteImport").PerformClick();
                Assert.Equal("Station Road", Get<DataSet>(f, "_dsProj").Tables["Site"].Rows[0]["Location"]);
                // Copy From Client overwrites the imported site's name and location, as checked
                // after the dialog closes.
                Get<Button>(f, "_cbCopyFromClient").PerformClick();
                AnswerFileDialog(cover);
                tabs.SelectedTab = Get<TabPage>(f, "_tabPageReportCover");
                Get<Button>(f, "_cbBrowseCoverImage").PerformClick();
                // Picked by index, not by name, since the name is stored upper-cased. Single
                // throws unless exactly one contractor has that index.
                Get<ListBox>(f, "_lbContractors").SelectedItem = Get<ListBox>(f, "_lbContractors").Items.Cast<Utils.Contractor>().Single(c => c.NIndex == contractor);
                Get<TextBox>(f, "_tbProjectName").Text = "Albemarle Terrace West";
                // The Yes answers the surveyor question; the texts and the Operator column are
                // checked below.
                Answer(texts, "Yes");
                Get<Button>(f, "_cbOk").PerformClick();
            });
            Field<ToolStripMenuItem>(frmMain, "_mnuProject").PerformClick();

            Assert.Equal("Albemarle Terrace West", frmMain.ActiveProject.StrName);
            DataSet ds = new DataSet();
            Assert.True(DataManager.GetProjectSpecifics(frmMain.ActiveProject, ref ds));
            Assert.Equal("Harbour Board", ds.Tables["Client"].Rows[0]["Name"]);
            Assert.Equal("Harbour Board", ds.Tables["Site"].Rows[0]["Name"]);
            Assert.Equal("12 Albemarle Terrace", ds.Tables["Site"].Rows[0]["Location"]);
            Assert.Equal("P Vale", DataManager.GetProjectContractor(frmMain.ActiveProject).Surveyor);
            // The cover picture is copied into the data folder under a fixed name.
            Assert.True(File.Exists(Path.Combine(DataFolder.Path, "coverimage.png")));
            Assert.Contains(texts, t => t.Contains("surveyor"));
            Assert.All(frmMain.DsMain.Tables["Headers"].Select("StartRef <> ''"), r => Assert.Equal("P Vale", r["Operator"]));

            // A picture stored uncompressed, as older projects hold them.
            string backup = Path.Combine(frmMain.ActiveProject.StrLocation, "project.back"), sdf = Path.Combine(frmMain.ActiveProject.StrLocation, "project.sdf");
            // Writes a raw BMP straight into the project database for header 1, observation 2.
            // Exactly one row must change, so that observation has to exist.
            using (var con = new System.Data.SqlServerCe.SqlCeConnection($"Data Source=\"{sdf}\""))
            using (var cmd = new System.Data.SqlServerCe.SqlCeCommand("UPDATE [Observations] SET [Image] = @Image WHERE [HeaderIndex] = 1 AND [ObservationIndex] = 2", con))
            using (var bmp = new Bitmap(1000, 700))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                con.Open();
                cmd.Parameters.AddWithValue("@Image", ms.ToArray());
                Assert.Equal(1, cmd.ExecuteNonQuery());
            }
            // Size before compressing; afterwards the file must be below a quarter of it.
            long size = new FileInfo(sdf).Length;
            WhenOpen(f => f is FrmCompressProject, f =>
            {
                // Yes confirms the compression and OK dismisses its completion message.
                Answer(texts, "Yes", "OK");
                Get<Button>(f, "btnCompress").PerformClick();
                // Matches the same compress form again once it is idle: its button is enabled
                // again and no message box is still showing, meaning the run and its messages are
                // over.
                WhenOpen(g => g == f && Get<Button>(f, "btnCompress").Enabled && !Application.OpenForms.Cast<Form>().Any(m => m.GetType().Name == "MessageBoxForm" && m.Visible), g =>
                {
                    Assert.True(File.Exists(backup));
                    Assert.True(new FileInfo(sdf).Length < size / 4);
                    Assert.Matches(@"Images compressed: 1\s+.*\s+.*\s+Space saved: [1-9]", Get<TextBox>(f, "txtResults").Text);
                    // Yes and OK for the restore, then Yes and OK for the removal, in the order of
                    // the two clicks.
                    Answer(texts, "Yes", "OK", "Yes", "OK");
                    Get<Button>(f, "btnRestoreBackup").PerformClick();
                    Get<Button>(f, "btnRemoveBackup").PerformClick();
                    f.Close();
                });
            });
            // The compress item is taken as the project menu's last entry; anything added after it
            // changes which item is clicked.
            ToolStripItemCollection items = Field<ToolStripMenuItem>(frmMain, "_mnuProject").DropDownItems;
            items[items.Count - 1].PerformClick();

            Assert.Contains("Compression complete. Please review the results.", texts);
            Assert.Contains("Backup restored successfully.", texts);
            Assert.Contains("Backup removed successfully.", texts);
            Assert.False(File.Exists(backup));
            Close(frmMain);
        }

        [Fact]
        public void SitePlan_LoadsAPlanPlacesASectionExportsAndViewsIt()
        {
            FrmMain frmMain = Open();
            // Deleted first so the file read below comes from this run's export.
            string plan = Picture("plan.png"), export = Path.Combine(Path.GetDirectoryName(plan), "exported.bmp");
            File.Delete(export);
            Field<ToolStripButton>(frmMain, "_toolBarButtonPlan").PerformClick();
            FrmSiteMap map = Application.OpenForms.OfType<FrmSiteMap>().Single();
            // Xvfb has no window manager to activate the window the user clicks: the test raises Activated as one would.
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, new object[] { EventArgs.Empty });
            // The section list fills only after activation.
            PumpUntil(() => Get<ListView>(map, "_lvHeaders").Items.Count > 0);

            AnswerFileDialog(plan);
            Get<Button>(map, "_cbOpen").PerformClick();
            Assert.NotNull(DataManager.GetProjectPlan(frmMain.ActiveProject, true));

            // A section dragged from the list and dropped on the plan.
            ListViewItem item = Get<ListView>(map, "_lvHeaders").Items[0];
            item.Selected = true;
            PictureBox pbMap = Get<PictureBox>(map, "_pbMap");
            // DragEventArgs carries screen coordinates, so the drop point (60, 40) is converted
            // from the picture box's client area.
            Point at = pbMap.PointToScreen(new Point(60, 40));
            // The drop handler is raised directly with the section's text as data. That text is
            // also the key the Headers table is searched by below.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pbMap,
                new object[] { new DragEventArgs(new DataObject(DataFormats.Text, item.Text), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy) });
            DataRow header = frmMain.DsMain.Tables["Headers"].Rows.Find(item.Text);
            Assert.True((bool)header["OnPlan"]);
            Assert.Equal("True", item.SubItems[6].Text);
            Assert.NotNull(DataManager.GetProjectPlan(frmMain.ActiveProject, false));

            // A bend added and dragged out, then Fit and "+": the exported plan draws it where the screen shows it.
            Get<MenuItem>(map, "_mnuItemAdd").PerformClick();
            DragButton bend = pbMap.Controls.OfType<DragButton>().Single(b => b.NodeId == 1);
            // Moves the bend to 84% across and 80% down the picture box; the mouse down and up
            // that follow commit the move.
            bend.Location = new Point(pbMap.Width * 84 / 100, pbMap.Height * 80 / 100);
            foreach (string raise in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(raise, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bend, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
            Get<Button>(map, "_cbZoomFit").PerformClick();
            Get<Button>(map, "_cbZoomIn").PerformClick();
            // Looked up again so the position read is the one after Fit and zoom in.
            bend = pbMap.Controls.OfType<DragButton>().Single(b => b.NodeId == 1);

            AnswerFileDialog(export);
            Get<Button>(map, "_cbExport").PerformClick();
            using (Bitmap exported = (Bitmap)Image.FromFile(export))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Bmp, exported.RawFormat);
                // Screen-to-export ratio. For example, an export 640 wide of a 320-wide box gives
                // 2, so a bend at (200, 150) is sought near (400, 305).
                double scale = (double)exported.Width / pbMap.Width;
                Point drawn = new Point((int)(bend.Left * scale), (int)(bend.Top * scale) + 5);
                // Any pixel in the 7 x 7 patch around that point that is not the background colour
                // counts as the bend being drawn. GetPixel throws if the patch runs off the image.
                Assert.Contains(Enumerable.Range(-3, 7).SelectMany(dx => Enumerable.Range(-3, 7).Select(dy => exported.GetPixel(drawn.X + dx, drawn.Y + dy))),
                    c => c.ToArgb() != Color.SteelBlue.ToArgb());
            }

            // The view form is modal, so viewed is already set when the menu click returns.
            bool viewed = false;
            WhenOpen(f => f is FrmObservationView, f => { viewed = true; Get<Button>(f, "_cbFinished").PerformClick(); });
            Get<MenuItem>(map, "_mnuItemView").PerformClick();
            Assert.True(viewed);

            Get<Button>(map, "_cbOk").PerformClick();
            PumpUntil(() => map.IsDisposed);
            Close(frmMain);
        }

        [Fact]
        public void DrainDraw_OpensTakesTheProjectDetailsAndSendsItsDrawingBackAsTheSitePlan()
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(JobsManageTests).Assembly.Location), "DrainDraw.exe");
            // Installed from this process: Mono keeps the registry keys it has read, so a key written by another process goes unseen.
            Assembly.LoadFrom(exe).EntryPoint.Invoke(null, new object[] { new[] { "/install" } });
            try
            {
                FrmMain frmMain = Open();
                Field<ToolStripMenuItem>(frmMain, "openForThisProjectToolStripMenuItem").PerformClick();
                // The capture item is enabled only once Drain Draw is up.
                PumpUntil(() => Field<ToolStripMenuItem>(frmMain, "captureImageToolStripMenuItem").Enabled);
                Field<ToolStripMenuItem>(frmMain, "sendProjectDetailsToolStripMenuItem").PerformClick();
                Field<ToolStripMenuItem>(frmMain, "newDrawingToolStripMenuItem").PerformClick();
                Field<ToolStripMenuItem>(frmMain, "captureImageToolStripMenuItem").PerformClick();
                // The stand-in's sheet (800 x 566) becomes the site plan.
                PumpUntil(() => DataManager.GetProjectPlan(frmMain.ActiveProject, true)?.Size == new Size(800, 566));
                Close(frmMain);
            }
            finally
            {
                // Runs even if the test fails. false means a key that is already absent does not
                // throw.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\DrainDraw", false);
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\DrainDraw.exe", false);
            }
        }

        [Fact]
        public void Settings_ContractorManagerAddsSeverityResetShowsItsColourAndLicenceRefusesABadKey()
        {
            FrmMain frmMain = Open();
            var texts = new List<string>();
            WhenOpen(f => f is FrmContractManager, f =>
            {
                // Registered before Add, which asks for the name modally.
                WhenOpen(g => g is FrmGetValue, g =>
                {
                    Get<TextBox>(g, "_tbData").Text = "Kerb Surveys";
                    Get<Button>(g, "_cbOk").PerformClick();
                });
                Get<Button>(f, "_cbAdd").PerformClick();
                Get<Button>(f, "_cbOk").PerformClick();
            });
            Field<ToolStripMenuItem>(frmMain, "_mnuContractor").PerformClick();
            var stored = new System.Collections.ArrayList();
            DataManager.GetContractorCount(ref stored);
            // The name is stored upper-cased.
            Assert.Contains(stored.Cast<Utils.Contractor>(), c => c.StrName == "KERB SURVEYS");

            // Red is set first so that Reset is seen to change grade 3. The main window's label
            // and header icon must then follow the new colour.
            DataManager.SetGradeColour(3, Color.Red.ToArgb());
            WhenOpen(f => f is FrmGrades, f =>
            {
                Get<Button>(f, "butReset").PerformClick();
                Get<Button>(f, "_cbOk").PerformClick();
            });
            Field<ToolStripMenuItem>(frmMain, "_mnuGrades").PerformClick();
            Color three = DataManager.GetGradeColour(3);
            Assert.NotEqual(Color.Red.ToArgb(), three.ToArgb());
            Assert.Equal(three.ToArgb(), Field<Label>(frmMain, "_label3").ForeColor.ToArgb());
            Assert.Equal(three.ToArgb(), ((Bitmap)Field<ImageList>(frmMain, "_iHeaderList").Images[1]).GetPixel(6, 6).ToArgb());

            WhenOpen(f => f is FrmLicense, f =>
            {
                Get<TextBox>(f, "tbKey").Text = "ABCD-EFGH-1234";
                Answer(texts, "OK");
                Get<Button>(f, "cbRegister").PerformClick();
                // Closed by the test once the refusal has been answered.
                f.Close();
            });
            Field<ToolStripMenuItem>(frmMain, "_menuItem8").PerformClick();
            Assert.Contains(texts, t => t.StartsWith("The License entered was not valid."));
            Assert.False(DataManager.IsLicensed());
            Close(frmMain);
        }

        [Fact]
        public void Help_SystemHelpHelpAboutSystemInfoAndNewsEachOpen()
        {
            FrmMain frmMain = Open();
            var seen = new List<string>();
            foreach (var (item, form) in new[] { ("_systemHelpMenuItem", typeof(FrmSystemHelp)), ("_mnuAbout", typeof(FrmAbout)) })
            {
                // Records the title and every control's text, so About can be checked for the
                // version.
                WhenOpen(f => f.GetType() == form, f => { seen.Add(f.Text + "|" + string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text))); f.Close(); });
                Field<ToolStripMenuItem>(frmMain, item).PerformClick();
            }
            Assert.Contains(seen, s => s.StartsWith("System Help|"));
            Assert.Contains(seen, s => s.Contains(Application.ProductVersion));

            // The main window keeps one start-up form and shows it again for both Help and News,
            // so the test checks visibility, not disposal.
            FrmStartUp startUp = Field<FrmStartUp>(frmMain, "startUpForm");
            Field<ToolStripMenuItem>(frmMain, "_mnuHelp").PerformClick();
            Assert.True(startUp.Visible);
            startUp.Close();
            Assert.False(startUp.Visible);
            Field<ToolStripMenuItem>(frmMain, "newsToolStripMenuItem").PerformClick();
            Assert.True(startUp.Visible);
            startUp.Close();

            Field<ToolStripMenuItem>(frmMain, "_mnuSystemInfo").PerformClick();
            // Single fails if more than one debug window is open.
            FrmDebugInfo info = Application.OpenForms.OfType<FrmDebugInfo>().Single();
            Assert.Contains("Capture Preview Graph:", Get<RichTextBox>(info, "rtbDebug").Text);
            info.Close();
            Close(frmMain);
        }
    }
}
