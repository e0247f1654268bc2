using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Lorvolia.Tests
{
    /// <summary>
    /// Each test drives a reader through Feed and judges it only by the updates it raises, so
    /// ranges allow for the movement between two updates.
    /// </summary>
    public class DistanceTests
    {
        /// <summary>A reader on its own (simulated) encoder, with the updates it raises.</summary>
        sealed class Feed : IDisposable
        {
            /// <summary>
            /// Updates arrive on the reader's side and queue here until a test takes them, so none
            /// raised between two steps are lost.
            /// </summary>
            readonly BlockingCollection<string[]> _updates = new BlockingCollection<string[]>();
            public readonly IDistanceReader Reader;

            public Feed(IDistanceReader reader)
            {
                Reader = reader;
                // Hooked before Setup, so updates raised as soon as the reader starts are caught
                // too.
                Reader.DstRead_OnValueUpdate += (mps, distance) => _updates.Add(new[] { mps, distance });
                Reader.Setup(100, 400);
            }

            public double Next(out string mps)
            {
                // Fails the test, rather than hanging, when no update comes within 3 s.
                Assert.True(_updates.TryTake(out string[] u, 3000), "no update");
                mps = u[0];
                return double.Parse(u[1]);
            }

            public double Next() => Next(out _);

            /// <summary>The first update raised after waiting ms.</summary>
            public double After(int ms)
            {
                Thread.Sleep(ms);
                // Drops everything queued during the wait, so the value returned was raised after
                // it.
                while (_updates.TryTake(out _)) { }
                return Next();
            }

            public void Dispose() => Reader.Dispose();
        }

        [Fact]
        public void ProfileSetUpReportsGrowingDistanceAndSpeed()
        {
            using (var feed = new Feed(new DistanceReader()))
            {
                double first = feed.Next();
                double later = feed.After(400);
                Assert.True(later > first, later + " <= " + first);
                feed.Next(out string mps);
                // Speed is checked on the update after the growth check, and only within 0.1 to
                // 0.5.
                Assert.InRange(double.Parse(mps), 0.1, 0.5);
            }
        }

        [Fact]
        public void ResetBringsDistanceToZero()
        {
            using (var feed = new Feed(new DistanceReader()))
            {
                double before = feed.After(500);
                feed.Reader.Reset();
                // The first update after Reset must read exactly 0.
                Assert.Equal(0, feed.Next());
                // 50 ms later it must still be under half the distance before, so the count really
                // restarted.
                Assert.True(feed.After(50) < before / 2);
            }
        }

        [Fact]
        public void OffsetAddsToDistance()
        {
            using (var feed = new Feed(new DistanceReader()))
            {
                double before = feed.After(200);
                feed.Reader.Offset = 500;
                // An Offset of 500 shows as 5 in the distance, so 5 is taken off before comparing;
                // rounding to two places drops float noise.
                double after = Math.Round(feed.Next() - 5, 2);
                // The upper bound leaves 0.1 for travel between the two readings.
                Assert.InRange(after, before, before + 0.1);
            }
        }

        [Fact]
        public void InvertDirectionRunsTheOtherWay()
        {
            using (var feed = new Feed(new DistanceReader()))
            {
                double before = feed.After(400);
                feed.Reader.InvertDirection();
                // After inversion the distance falls, ending below the value read before it.
                Assert.True(feed.After(300) < before);
            }
        }

        // Each look closes the key again: Mono keeps an open key's values cached and would not see the host's updates.
        internal static bool HostPublishes()
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\RauschTab\\InspectionSoftware"))
                return key?.GetValue("Distance") != null;
        }

        [Fact]
        public void RauschReaderFollowsTheInspectionSoftware()
        {
            // A value left from an earlier run would make HostPublishes true before this host has
            // written anything; false means a missing key is not an error.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\RauschTab\\InspectionSoftware", false);
            string host = Path.Combine(Path.GetDirectoryName(typeof(DistanceTests).Assembly.Location), "RauschInspectionSoftware.exe");
            // Standard input is redirected so that closing it can be used to end the host; the
            // test expects a disconnection right after.
            var rausch = Process.Start(new ProcessStartInfo("mono", "\"" + host + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            var connected = new BlockingCollection<bool>();
            try
            {
                // Waits up to 5 s (50 × 100 ms); on timeout the test carries on and fails at the
                // connection check.
                for (int i = 0; i < 50 && !HostPublishes(); i++) Thread.Sleep(100);
                var reader = new RauschDistanceReader();
                // Hooked before Feed calls Setup, so a connection raised during Setup is not
                // missed.
                reader.DstRead_OnDeviceConnection += connected.Add;
                using (var feed = new Feed(reader))
                {
                    Assert.True(connected.TryTake(out bool on, 2000) && on);
                    double first = feed.Next();
                    Assert.True(feed.After(500) > first);
                    rausch.StandardInput.Close();
                    Assert.True(connected.TryTake(out bool off, 3000) && !off);
                }
            }
            finally
            {
                // Kill only if the host has not exited within 3 s, so none is left running.
                if (!rausch.WaitForExit(3000)) rausch.Kill();
            }
        }
    }

    public class DistanceProfileTests : IClassFixture<DataFolder>
    {
        /// <summary>
        /// Searches nested controls too; a missing name throws rather than returning null.
        /// </summary>
        static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

        [Fact]
        public void ProfileAddedThroughTheFormIsStoredListedChangedAndDeleted()
        {
            using (var f = new FrmDistanceReader())
            {
                f.Show();
                // Lets the form finish showing and load its profiles before the buttons are used.
                Application.DoEvents();
                Find<Button>(f, "_cbNew").PerformClick();
                Find<TextBox>(f, "_tbName").Text = "Crawler";
                Find<NumericUpDown>(f, "_nudCircumference").Value = 31.42m;
                Find<NumericUpDown>(f, "_nudCpr").Value = 400;
                Find<Button>(f, "_cbSave").PerformClick();
                DistanceReaderProfile p = DataManager.GetDistanceReaderProfiles().Single(x => x.profileName == "Crawler");
                // The device name is not typed; the form supplies "QSB" itself.
                Assert.Equal(new object[] { "QSB", 31.42, 400 }, new object[] { p.deviceName, p.circumference, p.cpr });
                Assert.Equal("Crawler", Find<ListBox>(f, "_lbProfiles").SelectedItem.ToString());

                Find<TextBox>(f, "_tbName").Text = "Tractor";
                Find<Button>(f, "_cbSave").PerformClick();
                // Looked up by id, so renaming must update the stored row, not add a second one.
                Assert.Equal("Tractor", DataManager.GetDistanceReaderProfiles().Single(x => x.id == p.id).profileName);

                Find<Button>(f, "_cbDelete").PerformClick();
                Assert.DoesNotContain(DataManager.GetDistanceReaderProfiles(), x => x.id == p.id);
                Assert.DoesNotContain(Find<ListBox>(f, "_lbProfiles").Items.Cast<object>(), i => i.ToString() == "Tractor");
            }
        }

        [Fact]
        public void CalibrateCountsIntoCountsPerRevolution()
        {
            using (var f = new FrmDistanceReader())
            {
                f.Show();
                Find<Button>(f, "_cbCalibrate").PerformClick();
                // About 400 ms of pumped messages while calibration counts.
                for (int i = 0; i < 40; i++) { Thread.Sleep(10); Application.DoEvents(); }
                Find<Button>(f, "_cbCalibrate").PerformClick();
                Application.DoEvents();
                Assert.InRange(Find<NumericUpDown>(f, "_nudCpr").Value, 4, 100);
            }
        }
    }
}
