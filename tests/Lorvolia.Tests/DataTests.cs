using System;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Lorvolia.Tests
{
    /// <summary>
    /// The shared data folder is CommonApplicationData\Lorvolia 550, which Mono fixes at /usr/share (no variable moves it),
    /// so the tests use that folder itself: one already there is set aside for the run and put back afterwards.
    /// </summary>
    public sealed class DataFolder : IDisposable
    {
        public static readonly string Path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550");
        private readonly string _saved = Path + ".saved-by-tests";

        public DataFolder()
        {
            // This must come before Seed, because UpdateData looks for Update\ in the base
            // directory.
            UseTestFolderAsBaseDirectory();
            // A folder is set aside only when no saved copy exists yet. After an interrupted run
            // the saved copy is kept, and the folder found here is wiped by Seed.
            if (Directory.Exists(Path) && !Directory.Exists(_saved))
                Directory.Move(Path, _saved);
            Seed();
        }

        /// <summary>
        /// The runner runs with -noappdomain, so BaseDirectory is the runner's folder; the program finds Update\ and
        /// blankProj.sdf beside itself, so the test assembly's folder is made the base directory.
        /// </summary>
        public static void UseTestFolderAsBaseDirectory()
        {
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(AppDomain.CurrentDomain);
            // The trailing separator keeps the value ending the way BaseDirectory normally does,
            // for code that appends file names to it directly.
            setup.ApplicationBase = System.IO.Path.GetDirectoryName(typeof(DataFolder).Assembly.Location) + System.IO.Path.DirectorySeparatorChar;
        }

        /// <summary>First start as FrmMain does it: UpdateData fills the folder from Update, then Init and InitObs.</summary>
        public static bool Seed()
        {
            // The folder is deleted first so that UpdateRequired sees a true first start.
            if (Directory.Exists(Path))
                Directory.Delete(Path, true);
            var update = new UpdateData("Lorvolia 550");
            bool required = update.UpdateRequired();
            if (required)
                update.PerformUpdate();
            // Any project left open by an earlier test is closed before Init opens the data files
            // again.
            DataManager.CloseProject();
            // This is true only when an update was required and ran and both Init calls succeed.
            // When no update was required, Init is not called at all.
            return required && DataManager.Init(Path) && DataManager.InitObs(Path);
        }

        public void Dispose()
        {
            // The project is closed before its folder is deleted, so no file is still open during
            // the delete.
            DataManager.CloseProject();
            if (Directory.Exists(Path))
                Directory.Delete(Path, true);
            // The test folder goes first, so the saved folder can be moved back under the same
            // name.
            if (Directory.Exists(_saved))
                Directory.Move(_saved, Path);
        }
    }

    public class DataTests : IClassFixture<DataFolder>
    {
        internal static Utils.ProjectDetails NewProject(string name)
        {
            // As FrmNewProject: the folder, project.sdf copied from blankProj.sdf, the date, the observation codes.
            var prj = new Utils.ProjectDetails { StrName = name, StrLocation = Path.Combine(DataFolder.Path, name) };
            Directory.CreateDirectory(prj.StrLocation);
            // Overwriting lets a project folder left over from an earlier run be reused.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "blankProj.sdf"), Path.Combine(prj.StrLocation, "project.sdf"), true);
            Assert.True(DataManager.SetProjectDate(prj));
            Assert.True(DataManager.MergeObservationsWithProject(prj));
            return prj;
        }

        private static DataSet AddSection(Utils.ProjectDetails prj, params (int index, string code, double pos)[] observations)
        {
            DataSet ds = null;
            Assert.True(DataManager.GetProjectData(ref ds, prj));
            DataRow h = ds.Tables["Headers"].NewRow();
            // Every section added here is HeaderIndex 1, so a project holds only one section made
            // this way.
            h["HeaderIndex"] = 1;
            h["HeaderOrder"] = 1;
            h["StartRef"] = "MH1";
            h["EndRef"] = "MH2";
            h["Length"] = 20.0;
            ds.Tables["Headers"].Rows.Add(h);
            // An observation is keyed by ObservationIndex with HeaderIndex, as the Find calls
            // show. For example, {2, 1} is observation 2 of section 1.
            foreach (var (index, code, pos) in observations)
            {
                DataRow o = ds.Tables["Observations"].NewRow();
                o["ObservationIndex"] = index;
                o["HeaderIndex"] = 1;
                o["Code"] = code;
                o["Posistion"] = pos;
                o["ClockFromAt"] = 3;
                o["CodeExtension"] = "";
                ds.Tables["Observations"].Rows.Add(o);
            }
            Assert.True(DataManager.UpdateProjectData(ref ds, prj));
            return ds;
        }

        [Fact]
        public void FirstStartSeedsTheDataFolderAndLoadsTheCodes()
        {
            Assert.True(DataFolder.Seed());
            Assert.True(File.Exists(Path.Combine(DataFolder.Path, "Metric Demo Project", "project.sdf")));
            DataSet dsObs = null;
            DataManager.GetObservationSpecifics(ref dsObs);
            Assert.NotNull(dsObs.Tables["Codes"].Rows.Find("WL"));
            // The Grade of FL is 3, and GetGrade later copies it into ComputedGrade.
            Assert.Equal(3, (int)dsObs.Tables["Codes"].Rows.Find("FL")["Grade"]);
            Assert.NotEmpty(dsObs.Tables["Groups"].Rows.Find("Structural").GetChildRows("GroupMembership_Group"));
            Assert.True((bool)dsObs.Tables["Profiles"].Rows.Find("Standard")["Active"]);
            // A freshly seeded folder has no default contractor, which gives an empty string.
            Assert.Equal("", DataManager.DefaultContractor());
            var projects = new ArrayList();
            DataManager.GetProjectCount(ref projects);
            Assert.Contains(projects.Cast<Utils.ProjectDetails>(), p => p.StrName == "Albemarle Terrace");
        }

        [Fact]
        public void FirstStartPointsTheListedDemoProjectsAtTheirFolders()
        {
            // projectVersion starts as "legacy", so FrmMain's first start runs this pass over the project list.
            Assert.True(DataFolder.Seed());
            UpgradeProjectFile.UpdateProjects();
            var projects = new ArrayList();
            DataManager.GetProjectCount(ref projects);
            Assert.Equal(Path.Combine(DataFolder.Path, "Albemarle Terrace"),
                projects.Cast<Utils.ProjectDetails>().Single(p => p.StrName == "Albemarle Terrace").StrLocation);
            Assert.Equal("windows-10", Properties.Settings.Default.projectVersion);
        }

        [Fact]
        public void DemoProjectOpensFromTheDataFolder()
        {
            var prj = new Utils.ProjectDetails { StrName = "Metric Demo Project", StrLocation = Path.Combine(DataFolder.Path, "Metric Demo Project") };
            Assert.True(DataManager.MoveProject(prj));
            DataSet ds = null;
            Assert.True(DataManager.GetProjectData(ref ds, prj));
            Assert.Equal(2, ds.Tables["Headers"].Rows.Count);
            Assert.Equal(1, DataManager.GetObservationRef("FL"));
            DataManager.CloseProject();
        }

        [Fact]
        public void NewProjectKeepsSectionsObservationsAndImages()
        {
            var prj = NewProject("New One");
            DataSet dsProj = null;
            DataManager.GetProjectSpecifics(prj, ref dsProj);
            // Only the day is compared, since SetProjectDate in NewProject also stores a time.
            Assert.Equal(DateTime.Today, ((DateTime)dsProj.Tables["Project"].Rows[0]["Date"]).Date);
            Assert.Equal(0, DataManager.GetObservationRef("WL"));
            AddSection(prj, (0, "MH", 0), (1, "WL", 0), (2, "CC", 4.5), (9999, "MHF", 20));
            DataManager.CloseProject();

            DataSet ds = null;
            Assert.True(DataManager.GetProjectData(ref ds, prj));
            Assert.Equal("MH1", ds.Tables["Headers"].Rows.Find(1)["StartRef"]);
            DataRow cc = ds.Tables["Observations"].Rows.Find(new object[] { 2, 1 });
            Assert.Equal(4.5, (double)cc["Posistion"]);
            // The four observations added above (MH, WL, CC, MHF) are all children of the one
            // header.
            Assert.Equal(4, ds.Tables["Headers"].Rows[0].GetChildRows("headertoobs").Length);

            using (var bmp = new Bitmap(64, 48))
                Assert.True(DataManager.UpdateObsImage(prj, bmp, 2, 1));
            using (Bitmap back = DataManager.GetObsImage(prj, 2, 1))
                Assert.Equal(new Size(64, 48), back.Size);
            DataManager.CloseProject();
        }

        [Fact]
        public void ContractorsAreAddedChangedListedAndRemoved()
        {
            long id = DataManager.SetContractor("Drains Ltd");
            var list = new ArrayList();
            DataManager.GetContractorCount(ref list);
            Utils.Contractor cnt = list.Cast<Utils.Contractor>().Single(c => c.NIndex == id);
            cnt.Surveyor = "J. Smith";
            Assert.True(DataManager.UpdateContractor(cnt));
            DataManager.GetContractorCount(ref list);
            Assert.Equal("J. Smith", list.Cast<Utils.Contractor>().Single(c => c.NIndex == id).Surveyor);
            Assert.True(DataManager.KillContractor(cnt));
            DataManager.GetContractorCount(ref list);
            Assert.DoesNotContain(list.Cast<Utils.Contractor>(), c => c.NIndex == id);
        }

        [Fact]
        public void DistanceReaderProfileGetsItsIdentity()
        {
            var drp = new DistanceReaderProfile { profileName = "Wheel", circumference = 0.3125, cpr = 400 };
            DataManager.AddDistanceReaderProfile(drp);
            Assert.True(drp.id > 0);
            DistanceReaderProfile back = DataManager.GetDistanceReaderProfiles().Single(p => p.id == drp.id);
            // The values are compared to 5 decimal places, so a stored value that differs only
            // beyond that still passes.
            Assert.Equal(0.3125, back.circumference, 5);
            DataManager.DeleteDistanceReaderProfile(back);
            Assert.DoesNotContain(DataManager.GetDistanceReaderProfiles(), p => p.id == drp.id);
        }

        [Fact]
        public void LookupListsAreBuiltFromReferenceAndDefinition()
        {
            var combo = new ComboBox();
            DataManager.GetListData(ref combo, "Standard");
            // List items read "[reference]:definition". The Standard list holds the single MSCC5
            // entry.
            Assert.Equal(new[] { "[MSCC5]:MSCC5" }, combo.Items.Cast<string>());
            DataManager.GetListData(ref combo, "EndNode");
            Assert.Equal("MHF", combo.SelectedItem);
            // The lookup "vc" finds the VC entry, so references match regardless of case.
            Assert.Equal("[VC]:Vitrified Clay (i.e. all clayware)", DataManager.GetDefinitionByReference("vc", "Material"));
        }

        [Fact]
        public void OlderProjectFileGetsTheMissingColumns()
        {
            var prj = NewProject("Old One");
            AddSection(prj, (0, "MH", 0), (9999, "MHF", 20));
            DataManager.CloseProject();
            using (var c = new SqlCeConnection($"Data Source=\"{Path.Combine(prj.StrLocation, "project.sdf")}\""))
            {
                c.Open();
                // Dropping these columns makes the file look like an older one. GetProjectData
                // must add them back.
                foreach (string sql in new[] { "ALTER TABLE Headers DROP COLUMN Overview", "ALTER TABLE Headers DROP COLUMN HeaderOrder", "ALTER TABLE Observations DROP COLUMN Sync",
                    "ALTER TABLE Observations DROP COLUMN Joint" })
                    new SqlCeCommand(sql, c).ExecuteNonQuery();
            }
            Assert.False(DataManager.CheckFieldInProject(prj, "Headers", "Overview"));

            DataSet ds = null;
            Assert.True(DataManager.GetProjectData(ref ds, prj));
            Assert.True(DataManager.CheckFieldInProject(prj, "Headers", "Overview"));
            Assert.True(DataManager.CheckFieldInProject(prj, "Observations", "Sync"));
            Assert.True(DataManager.CheckFieldInProject(prj, "Observations", "Joint"));
            // The dropped HeaderOrder column comes back, and the only section reads 1 in it.
            Assert.Equal(1, ds.Tables["Headers"].Rows[0]["HeaderOrder"]);
            DataManager.CloseProject();
        }

        [Fact]
        public void OlderLocalFileGetsTheContractorColumnsAndTheProfileTable()
        {
            string dir = Path.Combine(DataFolder.Path, "Old Local");
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(DataFolder.Path, "local.sdf"), Path.Combine(dir, "local.sdf"), true);
            using (var c = new SqlCeConnection($"Data Source=\"{Path.Combine(dir, "local.sdf")}\""))
            {
                c.Open();
                // Removing the profile table and the three contractor columns imitates an older
                // local.sdf.
                foreach (string sql in new[] { "DROP TABLE DistanceReaderProfile", "ALTER TABLE Contractors DROP COLUMN Surveyor",
                    "ALTER TABLE Contractors DROP COLUMN Certificate", "ALTER TABLE Contractors DROP COLUMN CertificateImage" })
                    new SqlCeCommand(sql, c).ExecuteNonQuery();
            }
            try
            {
                Assert.True(DataManager.Init(dir));
                Assert.True(DataManager.LocalIs184() && DataManager.LocalIs184b());
                var drp = new DistanceReaderProfile { profileName = "Wheel", circumference = 0.25, cpr = 100 };
                DataManager.AddDistanceReaderProfile(drp);
                // The id is 1 because Init recreated DistanceReaderProfile empty.
                Assert.Equal(1, drp.id);
            }
            finally
            {
                // This points DataManager back at the seeded folder even when an assert fails, so
                // later tests do not use the copy.
                DataManager.Init(DataFolder.Path);
            }
        }

        [Fact]
        public void GradesComeFromTheCodesOfTheSection()
        {
            var prj = NewProject("Graded");
            DataSet ds = AddSection(prj, (0, "MH", 0), (2, "CC", 3), (3, "FL", 8), (9999, "MHF", 20));
            DataSet dsObs = null;
            DataManager.GetObservationSpecifics(ref dsObs);
            // CC at 3 and FL at 8 grade the section B.
            Assert.Equal('B', Grading.GetDRBGrade(1, ds, dsObs));
            // The line grades copy the header into ProjectDS.Headers by ItemArray, so the typed table must match the file.
            ds.Tables["Observations"].Rows.Find(new object[] { 3, 1 })["OPScore"] = 6;
            ds.Tables["Observations"].Rows.Find(new object[] { 3, 1 })["STRScore"] = 120;
            int str = 0, op = 0, meanOp = 0, peakOp = 0, peakStr = 0, peakOpScore = 0;
            double meanScore = 0;
            Assert.Equal("C", Grading.GetDrbGradeForLine(ds.Tables["Headers"].Rows[0], ds, ref str, ref op, ref meanOp, ref peakOp, ref meanScore, ref peakStr, ref peakOpScore));
            // peakStr carries the 120 set above, while peakOp comes out as 4 and not the 6 that
            // was set.
            Assert.Equal("4|4|120", peakOp + "|" + str + "|" + peakStr);

            DataRow fl = ds.Tables["Observations"].Rows.Find(new object[] { 3, 1 });
            // fl is passed by ref and GetGrade writes ComputedGrade into it, which gives FL's code
            // Grade of 3.
            Grading.GetGrade(ref fl, dsObs.Tables["Codes"].Rows.Find("FL"), ds.Tables["Headers"].Rows[0], ds);
            Assert.Equal(3, fl["ComputedGrade"]);
            DataManager.CloseProject();
        }
    }
}
