using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Lorvolia.Tests.MainWindowTests;

namespace Lorvolia.Tests
{
    public class JobsDistanceTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// First throws when no control has the name.
        /// </summary>
        static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true).First();

        /// <summary>
        /// Parsed with the invariant culture, so the label reads alike under any system locale.
        /// </summary>
        static double Metres(FrmMain frmMain) => double.Parse(Field<Label>(frmMain, "lblMeters").Text, CultureInfo.InvariantCulture);

        /// <summary>The distance shown after the reader has had time to send a few readings.</summary>
        static double After(FrmMain frmMain, int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Pumping lets the reader's updates reach the labels; the sleep keeps the loop from
            // spinning.
            while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return Metres(frmMain);
        }

        static void Click(FrmMain frmMain, string item) => Field<ToolStripItem>(frmMain, item).PerformClick();

        [Fact]
        public void Distance_ProfileMadeInToolsDistanceReader_GivesDistanceAndSpeed_ResetOffsetClearOffsetDirectionAndZero()
        {
            // One timer answers every modal dialog the test opens, for its whole run.
            var answer = new Timer { Interval = 200 };
            int offsets = 0;
            answer.Tick += (s, e) =>
            {
                // Copied to a list because closing a form changes OpenForms; FrmBusy is left to
                // close itself.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is FrmBusy)).ToList())
                {
                    if (f is FrmDistanceReader)
                    {
                        // First "Wheel" is made; the second time it is renamed and given half the circumference.
                        ListBox list = Find<ListBox>(f, "_lbProfiles");
                        int wheel = list.FindStringExact("Wheel");
                        if (wheel < 0) Find<Button>(f, "_cbNew").PerformClick(); else list.SelectedIndex = wheel;
                        Find<TextBox>(f, "_tbName").Text = wheel < 0 ? "Wheel" : "Wheel 2";
                        // Halving the circumference halves the speed: about 0.25 m/s becomes about
                        // 0.125, hence the later range of 0.08 to 0.18.
                        Find<NumericUpDown>(f, "_nudCircumference").Value = wheel < 0 ? 100 : 50;
                        Find<NumericUpDown>(f, "_nudCpr").Value = 400;
                        Find<Button>(f, "_cbSave").PerformClick();
                    }
                    else if (f is FrmGetValue)
                    {
                        // The first offset is typed; the second time the shown offset is taken as it is.
                        if (offsets++ == 0) Find<TextBox>(f, "_tbData").Text = "5.25";
                        Find<Button>(f, "_cbOk").PerformClick();
                        // Skips the Close below, which would otherwise close the dialog just
                        // answered.
                        continue;
                    }
                    // Any other modal dialog is closed unanswered.
                    f.Close();
                }
            };
            answer.Start();
            try
            {
                FrmMain frmMain = OpenDemoProject();
                ComboBox profiles = Field<ComboBox>(frmMain, "cBoxDistanceReader");
                // The reader found at start enables the profiles, however soon it announces itself.
                PumpUntil(() => profiles.Enabled, 5);
                Click(frmMain, "distanceReaderToolStripMenuItem");
                // Choosing the profile is what starts the distance readings.
                profiles.SelectedIndex = profiles.FindStringExact("Wheel");

                // The simulated encoder pays out 0.25 m/s with this profile.
                double first = After(frmMain, 600);
                Assert.True(After(frmMain, 600) > first);
                Assert.InRange(double.Parse(Field<Label>(frmMain, "lbMps").Text, CultureInfo.InvariantCulture), 0.15, 0.35);
                // Edited in the dialog again, the chosen profile stays chosen and in use with its new values.
                Click(frmMain, "distanceReaderToolStripMenuItem");
                Assert.Equal("Wheel 2", profiles.Text);
                // "No Distance Reader" comes first, then the stored profiles in stored order.
                Assert.Equal(new[] { "No Distance Reader" }.Concat(DataManager.GetDistanceReaderProfiles().Select(p => p.profileName)),
                    profiles.Items.Cast<object>().Select(i => i.ToString()));
                After(frmMain, 600);
                Assert.InRange(double.Parse(Field<Label>(frmMain, "lbMps").Text, CultureInfo.InvariantCulture), 0.08, 0.18);
                Assert.True(Field<Button>(frmMain, "butResetDistance").Enabled);
                // The Reset button leaves the speed and distance labels in sight.
                Assert.True(Field<Control>(frmMain, "butResetDistance").Right <= Field<Label>(frmMain, "lbMps").Left);

                Field<Button>(frmMain, "butResetDistance").PerformClick();
                Assert.InRange(After(frmMain, 300), 0, 0.2);
                Click(frmMain, "offsetToolStripMenuItem");
                // The typed offset of 5.25 plus up to 0.4 of travel.
                Assert.InRange(After(frmMain, 600), 5.25, 5.65);
                Click(frmMain, "offsetToolStripMenuItem");
                // 5.25 typed is kept as 525, in hundredths; the second dialog took the shown value
                // unchanged.
                Assert.Equal(525, Field<IDistanceReader>(frmMain, "_distance").Offset);
                Click(frmMain, "clearOffsetToolStripMenuItem");
                Assert.InRange(After(frmMain, 300), 0, 0.5);
                Click(frmMain, "changeDirectionToolStripMenuItem");
                double turned = After(frmMain, 300);
                // Once turned, the distance falls.
                Assert.True(After(frmMain, 600) < turned);
                Click(frmMain, "zeroToolStripMenuItem");
                // After zeroing it only goes below zero, as the direction is still reversed.
                Assert.InRange(After(frmMain, 300), -0.2, 0);

                frmMain.Close();
                PumpUntil(() => frmMain.IsDisposed);
            }
            finally
            {
                // Disposed so it cannot answer dialogs in later tests.
                answer.Dispose();
            }
        }

        [Fact]
        public void RauschMode_DistanceFromTheInspectionSoftware_LostWhenItStops_BackWithReconnect()
        {
            const string key = "Software\\RauschTab\\InspectionSoftware";
            string host = Path.Combine(Path.GetDirectoryName(typeof(DistanceTests).Assembly.Location), "RauschInspectionSoftware.exe");
            Func<Process> start = () => Process.Start(new ProcessStartInfo("mono", "\"" + host + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
            Process rausch = start();
            try
            {
                PumpUntil(DistanceTests.HostPublishes, 10);
                using (new ModalCloser())
                {
                    // Added straight to the store, since the distance reader menu item is disabled
                    // in this mode.
                    DataManager.AddDistanceReaderProfile(new DistanceReaderProfile { profileName = "Rausch", circumference = 100, cpr = 400 });
                    FrmMain frmMain = OpenDemoProject();
                    ComboBox profiles = Field<ComboBox>(frmMain, "cBoxDistanceReader");
                    Button reset = Field<Button>(frmMain, "butResetDistance");
                    Assert.True(frmMain.IsRausch);
                    Assert.True(Field<ToolStripMenuItem>(frmMain, "reconnectDistanceReaderToolStripMenuItem").Available, "reconnect");
                    Assert.False(Field<ToolStripMenuItem>(frmMain, "distanceReaderToolStripMenuItem").Enabled);
                    PumpUntil(() => profiles.Enabled, 5);
                    profiles.SelectedIndex = profiles.FindStringExact("Rausch");
                    Assert.True(reset.Enabled);
                    double first = Metres(frmMain);
                    PumpUntil(() => Metres(frmMain) > first, 5);

                    rausch.StandardInput.Close();
                    rausch.WaitForExit(3000);
                    // Profiles and Reset are disabled once the host stops.
                    PumpUntil(() => !profiles.Enabled && !reset.Enabled, 5);
                    rausch = start();
                    // The restarted host must publish again before Reconnect can find it.
                    PumpUntil(DistanceTests.HostPublishes, 10);
                    Click(frmMain, "reconnectDistanceReaderToolStripMenuItem");
                    PumpUntil(() => profiles.Enabled && reset.Enabled, 5);

                    frmMain.Close();
                    PumpUntil(() => frmMain.IsDisposed);
                }
            }
            finally
            {
                // Covers whichever host is running, including a restarted one.
                rausch.StandardInput.Close();
                if (!rausch.WaitForExit(3000)) rausch.Kill();
                // Removed so later tests do not find a stale value.
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }
    }
}
