using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Lorvolia.Tests.FormsTests;
using static Lorvolia.Tests.MainWindowTests;

namespace Lorvolia.Tests
{
    /// <summary>The File menu's project jobs, each from its menu item or button in FrmMain behind the licence gate.</summary>
    public class JobsProjectTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// A protected main window, returned once the codes are loaded and the start-up form has
        /// been seen and closed. Entries in Seen start with the form's type name and "|".
        /// </summary>
        private static FrmMain Start()
        {
            using (ModalCloser closer = new ModalCloser())
            {
                FrmMain frmMain = new FrmMain { IsProtected = true };
                frmMain.Show();
                PumpUntil(() => frmMain.DsObs.Tables.Contains("Codes") && closer.Seen.Any(s => s.StartsWith(nameof(FrmStartUp) + "|")));
                return frmMain;
            }
        }

        /// <summary>
        /// Leaves through the File menu and waits until the window is disposed.
        /// </summary>
        private static void Exit(FrmMain frmMain)
        {
            Field<ToolStripMenuItem>(frmMain, "_mnuExit").PerformClick();
            PumpUntil(() => frmMain.IsDisposed);
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so this starts false every time.
        /// </summary>
        private bool _managed;

        /// <summary>The user names the project, takes the offered folder, and keeps the project manager's details.</summary>
        private void CreateProject(string name, string parent)
        {
            if (DataManager.GetContractorCount() == 0)
                DataManager.SetContractor("Severn Surveys");
            Directory.CreateDirectory(parent);
            // The offered folder is parent, so the project lands in parent/name.
            SaveLocation.UpdateSavePath("project", parent);
            WhenOpen(f => f is FrmNewProject, f =>
            {
                Get<TextBox>(f, "_tbProjectName").Text = name;
                // OK takes the folder offered.
                WhenOpen(d => d.GetType().Name == "DialogForm", d => d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
                Get<Button>(f, "_cbCreate").PerformClick();
            });
            WhenOpen(f => f is FrmProjectManager, f => { Get<Button>(f, "_cbOk").PerformClick(); _managed = true; });
        }

        [Fact]
        public void NewProject_FromTheToolbar_MakesTheProjectFolderOpensItAndOffersAFirstSectionThatCanOpenAVideo()
        {
            FrmMain frmMain = Start();
            string parent = Path.Combine(DataFolder.Path, "jobs-new");
            CreateProject("Brook Lane", parent);
            bool offered = false;
            WhenOpen(f => f is FrmHeaderDetail, f =>
            {
                offered = true;
                Get<TextBox>(f, "_tbStartManhole").Text = "SW1";
                Get<TextBox>(f, "_tbEndManhole").Text = "SW2";
                Get<Button>(f, "_cbOk").PerformClick();
            });

            Field<ToolStripButton>(frmMain, "_toolBarButtonNew").PerformClick();
            // Waits until the first-section form has been handled and its section is listed.
            PumpUntil(() => offered && Field<ListView>(frmMain, "_lvxHeaders").Items.Count == 1);
            Assert.True(Field<velteDor.uCtrl.UCtrlVideo>(frmMain, "_uCtrlVideo1").Controls.Find("cbOpenVideo", true)[0].Enabled);

            Assert.Equal("Brook Lane", frmMain.ActiveProject.StrName);
            Assert.True(File.Exists(Path.Combine(parent, "Brook Lane", "project.sdf")));
            Assert.True(File.Exists(Path.Combine(parent, "Brook Lane", "Brook Lane.v55")));
            Assert.True(Field<ToolStripButton>(frmMain, "_toolBarButtonClose").Enabled);
            Exit(frmMain);
        }

        [Fact]
        public void NewProjectFromXml_ImportsTheChosenSurveysIntoTheNewProject()
        {
            FrmMain frmMain = Start();
            CreateProject("Mill Road", Path.Combine(DataFolder.Path, "jobs-xml"));
            string xml = Path.Combine(Path.GetDirectoryName(typeof(XmlTests).Assembly.Location), "data", "xml", "mscc5.xml");
            // The file name box is the editable combo among the dialog's controls and their direct
            // children. The button may be captioned "Open" or "&Open".
            WhenOpen(d => d.GetType().Name == "DialogForm" && d.Text == "Select XML File", d =>
            {
                d.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<ComboBox>()
                    .First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = xml;
                d.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "&Open").PerformClick();
            });
            WhenOpen(f => f is FrmXMLImport, f =>
            {
                ((Button)f.Controls.Find("butSelectAll", true)[0]).PerformClick();
                ((Button)f.Controls.Find("butImport", true)[0]).PerformClick();
            });

            Field<ToolStripMenuItem>(frmMain, "newProjectFromXMLToolStripMenuItem").PerformClick();
            // Waits until the project manager has been answered and has closed; the import runs
            // after it.
            PumpUntil(() => _managed && !Application.OpenForms.OfType<FrmProjectManager>().Any());

            // The chosen file holds two surveys.
            Assert.Equal(2, Field<ListView>(frmMain, "_lvxHeaders").Items.Count);
            Exit(frmMain);
        }

        [Fact]
        public void RecentProjects_ReopensTheClosedProjectWithItsSections()
        {
            using (new ModalCloser())
            {
                FrmMain frmMain = OpenDemoProject();
                CodeArtEng.Controls.ToolStripMruList recent = Field<CodeArtEng.Controls.ToolStripMruList>(frmMain, "_toolStripMruList1");
                // Read before closing; reopening from the list must leave it unchanged.
                string[] listed = recent.RecentFileList;
                Field<ToolStripButton>(frmMain, "_toolBarButtonClose").PerformClick();
                PumpUntil(() => Field<ListView>(frmMain, "_lvxHeaders").Items.Count == 0);

                // The first entry is the project just closed.
                recent.DropDownItems[0].PerformClick();
                PumpUntil(() => Field<ListView>(frmMain, "_lvxHeaders").Items.Count > 0);

                Assert.Equal("Metric Demo Project", frmMain.ActiveProject.StrName);
                Assert.Equal(listed, recent.RecentFileList);
                Exit(frmMain);
            }
        }

        [Fact]
        public void SecondDemoProject_OpensWithItsSections()
        {
            using (new ModalCloser())
            {
                FrmMain frmMain = OpenDemoProject("albemarleTerraceToolStripMenuItem");

                Assert.Equal("Albemarle Terrace", frmMain.ActiveProject.StrName);
                // Only rows with HeaderIndex above -1 count as listed sections.
                Assert.Equal(frmMain.DsMain.Tables["Headers"].Select("HeaderIndex > -1").Length, Field<ListView>(frmMain, "_lvxHeaders").Items.Count);
                Exit(frmMain);
            }
        }

        [Fact]
        public void CloseProject_FromTheToolbar_SavesAndClosesItAndExitLeavesACleanShutdown()
        {
            using (new ModalCloser())
            {
                FrmMain frmMain = OpenDemoProject();
                Utils.ProjectDetails prj = frmMain.ActiveProject;
                int section = frmMain.ActiveHeaderIndex;
                // Typed but not saved; closing the project must save it.
                Field<Control>(frmMain, "_rtHeaderComment").Text = "Roots at the joint";

                Field<ToolStripButton>(frmMain, "_toolBarButtonClose").PerformClick();
                // A null location means no project is open.
                PumpUntil(() => frmMain.ActiveProject.StrLocation == null && Field<ListView>(frmMain, "_lvxHeaders").Items.Count == 0);

                Assert.False(Field<ToolStripButton>(frmMain, "_toolBarButtonClose").Enabled);
                System.Data.DataSet saved = new System.Data.DataSet();
                Assert.True(DataManager.GetProjectData(ref saved, prj));
                Assert.Equal("Roots at the joint", saved.Tables["Headers"].Rows.Find(section)["Comment"]);
                DataManager.CloseProject();

                Exit(frmMain);
                // A fresh window reports whether the exit above was clean; using disposes it.
                using (FrmMain next = new FrmMain())
                    Assert.True(next.IsCleanShutdown);
            }
        }
    }
}
