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
    /// <summary>Issue 10 jobs 6, 7, 8, 16 and 17: the project, site plan, Drain Draw, settings and help menus of FrmMain.</summary>
    public class JobsManageTests : IClassFixture<DataFolder>
    {
        private static object Private(object o, Type t, string name) => t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>Answers the next message boxes in turn with the buttons named, keeping their texts.</summary>
        private static void Answer(List<string> texts, params string[] buttons)
        {
            if (buttons.Length > 0)
                WhenOpen(f => f.GetType().Name == "MessageBoxForm", f =>
                {
                    texts.Add(Get<string>(f, "msgbox_text"));
                    Answer(texts, buttons.Skip(1).ToArray());
                    f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == buttons[0]).PerformClick();
                });
        }

        /// <summary>Answers the next open or save dialog as a user typing the path and pressing its button.</summary>
        private static void AnswerFileDialog(string path) =>
            WhenOpen(f => f.GetType().Name == "DialogForm" && Private(f, typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic), "owner") is FileDialog, f =>
            {
                object d = Private(f, typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic), "owner");
                ((ComboBox)Private(d, typeof(FileDialog), "fileNameComboBox")).Text = path;
                ((Button)Private(d, typeof(FileDialog), "openSaveButton")).PerformClick();
            });

        private static FrmMain Open(string item = "_metricDemoProjectToolStripMenuItem")
        {
            using (new ModalCloser())
                return OpenDemoProject(item);
        }

        private static string Picture(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            using (Bitmap bmp = new Bitmap(320, 200))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.SteelBlue);
                bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        private static void Close(FrmMain frmMain)
        {
            frmMain.Close();
            PumpUntil(() => frmMain.IsDisposed);
        }

        [Fact]
        public void ProjectManager_SavesDetailsAndCoverRenamesOffersTheSurveyorThenCompressRestoreAndRemove()
        {
            long contractor = DataManager.SetContractor("Vale Surveys");
            Utils.Contractor vale = new Utils.Contractor("VALE SURVEYS", contractor) { Surveyor = "P Vale" };
            Assert.True(DataManager.UpdateContractor(vale));
            FrmMain frmMain = Open("albemarleTerraceToolStripMenuItem");
            string cover = Picture("jmanage-cover.png");
            var texts = new List<string>();
            foreach (DataRow r in frmMain.DsMain.Tables["Headers"].Select("StartRef <> ''"))
                r["Operator"] = "A Other";

            WhenOpen(f => f is FrmProjectManager, f =>
            {
                var client = Get<TextBox>(f, "_tbClientName");
                Get<TabControl>(f, "_tabControl1").SelectedTab = (TabPage)client.Parent;
                client.Text = "Harbour Board";
                f.ValidateChildren();
                AnswerFileDialog(cover);
                Get<TabControl>(f, "_tabControl1").SelectedTab = Get<TabPage>(f, "_tabPageReportCover");
                Get<Button>(f, "_cbBrowseCoverImage").PerformClick();
                Get<ListBox>(f, "_lbContractors").SelectedItem = Get<ListBox>(f, "_lbContractors").Items.Cast<Utils.Contractor>().Single(c => c.NIndex == contractor);
                Get<TextBox>(f, "_tbProjectName").Text = "Albemarle Terrace West";
                Answer(texts, "Yes");
                Get<Button>(f, "_cbOk").PerformClick();
            });
            Field<ToolStripMenuItem>(frmMain, "_mnuProject").PerformClick();

            Assert.Equal("Albemarle Terrace West", frmMain.ActiveProject.StrName);
            DataSet ds = new DataSet();
            Assert.True(DataManager.GetProjectSpecifics(frmMain.ActiveProject, ref ds));
            Assert.Equal("Harbour Board", ds.Tables["Client"].Rows[0]["Name"]);
            Assert.Equal("P Vale", DataManager.GetProjectContractor(frmMain.ActiveProject).Surveyor);
            Assert.True(File.Exists(Path.Combine(DataFolder.Path, "coverimage.png")));
            Assert.Contains(texts, t => t.Contains("surveyor"));
            Assert.All(frmMain.DsMain.Tables["Headers"].Select("StartRef <> ''"), r => Assert.Equal("P Vale", r["Operator"]));

            string backup = Path.Combine(frmMain.ActiveProject.StrLocation, "project.back");
            WhenOpen(f => f is FrmCompressProject, f =>
            {
                Answer(texts, "Yes", "OK");
                Get<Button>(f, "btnCompress").PerformClick();
                WhenOpen(g => g == f && Get<Button>(f, "btnCompress").Enabled && !Application.OpenForms.Cast<Form>().Any(m => m.GetType().Name == "MessageBoxForm" && m.Visible), g =>
                {
                    Assert.True(File.Exists(backup));
                    Answer(texts, "Yes", "OK", "Yes", "OK");
                    Get<Button>(f, "btnRestoreBackup").PerformClick();
                    Get<Button>(f, "btnRemoveBackup").PerformClick();
                    f.Close();
                });
            });
            ToolStripItemCollection items = Field<ToolStripMenuItem>(frmMain, "_mnuProject").DropDownItems;
            items[items.Count - 1].PerformClick();

            Assert.Contains("Compression complete. Please review the results.", texts);
            Assert.Contains("Backup restored successfully.", texts);
            Assert.Contains("Backup removed successfully.", texts);
            Assert.False(File.Exists(backup));
            Close(frmMain);
        }
    }
}
