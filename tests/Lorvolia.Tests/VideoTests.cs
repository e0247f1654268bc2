/*
 * Exercises UCtrlVideo on a bare Form outside the main window: showing with no video, playing and
 * grabbing from clips made with ffmpeg, the capture settings dialog, and recording the capture
 * device's picture with a text overlay. Show wires the control's events as the main window does
 * and logs them in a list, so the record test can check their order. Pump keeps the message loop
 * running for the control's timers and callbacks, and can stop early on a condition. The capture
 * tests call CompressorList before opening the Capture tab, and each test releases the player or
 * capture it used before any folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using velteDor;
using velteDor.uCtrl;
using Xunit;

namespace Lorvolia.Tests
{
    public class VideoTests
    {
        static void Pump(int ms, Func<bool> until = null)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // The condition is tested before each 10 ms step, so one already true returns at once;
            // otherwise the loop ends when ms have passed.
            while (sw.ElapsedMilliseconds < ms && (until == null || !until())) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        /// <summary>
        /// Searches nested controls too; Single throws when the name matches none or more than one
        /// control.
        /// </summary>
        static T Find<T>(Control c, string name) where T : Control { return (T)c.Controls.Find(name, true).Single(); }

        static string TempDir()
        {
            // A GUID in N format, 32 hex digits without dashes, gives every call its own folder.
            string d = Path.Combine(Path.GetTempPath(), "lorvolia-video-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        static void Ffmpeg(string args)
        {
            // "-v error" limits ffmpeg's output to errors and "-y" overwrites an existing output
            // file; the call blocks until ffmpeg exits.
            using (Process p = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y " + args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>A form holding the control as FrmMain holds it, with FrmMain's handlers in place.</summary>
        static UCtrlVideo Show(Form f, List<string> events)
        {
            var video = new UCtrlVideo();
            video.CapCapable += b => { };
            // VidChange logs "change " plus the new path and each record event logs a fixed word,
            // so the order can be compared as plain strings.
            video.VidChange += path => events.Add("change " + path);
            video.RecordStart += () => events.Add("start");
            video.RecordPause += () => events.Add("pause");
            video.RecordContinue += () => events.Add("continue");
            video.RecordStop += () => events.Add("stop");
            f.Size = new Size(400, 460);
            f.Controls.Add(video);
            f.Show();
            // A short pump lets the shown control finish loading before the test uses it.
            Pump(100);
            return video;
        }

        [Fact]
        public void VideoControlShowsOnAFormWithItsPlayer()
        {
            using (Form f = new Form())
            {
                IVideo video = Show(f, new List<string>());
                Assert.True(((Control)video).Visible);
                // With no file loaded the control is inactive, can't capture and reports position
                // 0:00:00.
                Assert.False(video.Active);
                Assert.False(video.CanCapture());
                Assert.Equal("0:00:00", video.GetMediaPosition());

                // Back from the capture tab with no video loaded, nothing can be captured.
                CompressorList();
                bool capable = true;
                ((UCtrlVideo)video).CapCapable += b => capable = b;
                video.ActiveTab = 1;
                Pump(300);
                video.ActiveTab = 0;
                Assert.False(capable);
                ((UCtrlVideo)video).CaptureRelease();
            }
        }

        [Fact]
        public void PlaysAFileToItsEndAndGrabsTheFrameAtThePosition()
        {
            string dir = TempDir();
            string clip = Path.Combine(dir, "clip.avi");
            // One second red, then two seconds blue.
            Ffmpeg("-f lavfi -i color=red:s=320x240:r=25:d=1 -f lavfi -i color=blue:s=320x240:r=25:d=2 -filter_complex concat=n=2:v=1 -c:v mpeg4 -q:v 2 " + clip);
            using (Form f = new Form())
            {
                UCtrlVideo video = Show(f, new List<string>());
                Assert.True(video.ChangeVid(clip, 0, 0));
                // Three seconds at 25 fps and 320x240, in the detail box's format.
                Assert.Equal("Duration(0:0:3) FPS[25] 320x240", Find<TextBox>(video, "tbVideoDetails").Text);
                Assert.True(video.CanCapture());

                Find<Button>(video, "cbVideoPlay").PerformClick();
                Assert.True(video.Active);
                Pump(1300);
                // After 1.3 s of play the position may read either whole second, allowing for
                // start-up delay.
                Assert.Contains(video.GetMediaPosition(), new[] { "0:00:01", "0:00:02" });
                // Waits up to 4 s for the clip to end; at the end the control is inactive and back
                // at 0:00:00.
                Pump(4000, () => !video.Active);
                Assert.False(video.Active);
                Assert.Equal("0:00:00", video.GetMediaPosition());

                // Frame 53 is 2.12 s in: blue. The bar follows to 2,120 ms and seeks there, not to the whole second.
                Find<NumericUpDown>(video, "nudFrame").Value = 53;
                Bitmap grabbed = null;
                long frame = 0;
                string pos = null;
                video.CaptureComplete += (b, n, p) => { grabbed = b; frame = n; pos = p; };
                int q = 0;
                // The grab reports through CaptureComplete rather than by returning, so the test
                // pumps until the bitmap has arrived.
                video.CaptureImage(0, ref q);
                Pump(2000, () => grabbed != null);
                Assert.Equal(53, frame);
                // The position is given in whole seconds, so 2.12 s reads 0:00:02.
                Assert.Equal("0:00:02", pos);
                Assert.Equal(new Size(320, 240), grabbed.Size);
                Color c = grabbed.GetPixel(160, 120);
                Assert.True(c.B > 200 && c.R < 60, c.ToString());
                video.VideoRelease();
            }
            Directory.Delete(dir, true);
        }

        /// <summary>The device's verified compressor list, which the capture otherwise offers to make with a dialog.</summary>
        internal static void CompressorList()
        {
            // The file lies beside the test binaries, is named after the device, and is written
            // only when missing, as a serialized string array holding the single entry "None".
            string list = Path.Combine(Application.StartupPath, "Test Picture Camera.xml");
            if (!File.Exists(list))
                using (var w = new StreamWriter(list)) new XmlSerializer(typeof(string[])).Serialize(w, new[] { "None" });
        }

        [Fact]
        public void CaptureSettingsOfferTheDeviceAndNoCompressor()
        {
            CompressorList();
            using (Form f = new Form())
            {
                UCtrlVideo video = Show(f, new List<string>());
                video.ActiveTab = 1;
                Pump(300);
                string[] sources = null, compressors = null;
                string chosen = null;
                // The settings dialog is modal, so a timer polls every 300 ms for the form named
                // frmVMR9CapSettings, reads its lists and the chosen compressor, and presses OK,
                // which lets the menu click below return.
                var t = new Timer { Interval = 300 };
                t.Tick += (s, e) =>
                {
                    Form settings = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Name == "frmVMR9CapSettings");
                    if (settings == null) return;
                    // Stopped before reading, so a later tick can't act on the same dialog again.
                    t.Stop();
                    sources = Find<ComboBox>(settings, "cboxSources").Items.Cast<string>().ToArray();
                    ComboBox c = Find<ComboBox>(settings, "cBoxCompressors");
                    compressors = c.Items.Cast<string>().ToArray();
                    chosen = c.Text;
                    Find<Button>(settings, "btnOK").PerformClick();
                };
                t.Start();
                ContextMenu menu = Find<Panel>(video, "pnlCapturePreview").ContextMenu;
                // The Settings item sits on the capture preview panel's context menu.
                menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Settings").PerformClick();
                Assert.Equal(new[] { "Test Picture Camera" }, sources);
                Assert.Equal(new[] { "None" }, compressors);
                Assert.Equal("None", chosen);
                video.CaptureRelease();
            }
        }

        [Fact]
        public void RecordsTheLivePictureWithItsOverlayToAnAviThatPlaysBack()
        {
            CompressorList();
            string dir = TempDir();
            var events = new List<string>();
            using (Form f = new Form())
            {
                UCtrlVideo video = Show(f, events);
                // Recordings are written into the temporary folder, which is deleted at the end.
                video.VideoSavePath = dir;
                video.ActiveTab = 1;
                Pump(500);
                Assert.True(video.CanCapture());
                Assert.Equal("Ready", Find<Label>(video, "lbStatus").Text);
                Color orange = Color.FromArgb(255, 128, 0);
                // Slot 1 draws "PIPE 42" in orange (255, 128, 0) at size 30, aligned middle left;
                // the grab below counts orange pixels to find it.
                video.OverlayText(1, "PIPE 42", ghDShow.VideoOverlayHelper.Alignment.MiddleLeft, ghDShow.VideoOverlayHelper.FontStyle.Normal,
                    30, orange, 0, 0, "Arial Black", true);

                Button record = Find<Button>(video, "cbRecord"), pause = Find<Button>(video, "cbPause");
                // Record, then Pause twice with half a second between, raising the start, pause
                // and continue events in that order.
                record.PerformClick();
                Assert.True(video.Active);
                Pump(1500);
                pause.PerformClick();
                Pump(500);
                pause.PerformClick();
                Pump(1000);

                Bitmap grabbed = null;
                long frame = -9;
                video.CaptureComplete += (b, n, p) => { grabbed = b; frame = n; };
                int q = 0;
                video.CaptureImage(0, ref q);
                Pump(2000, () => grabbed != null);
                Assert.True(frame > 0);
                // The live picture is 640x480, unlike the 320x240 clips used for playback.
                Assert.Equal(new Size(640, 480), grabbed.Size);
                int overlaid = 0;
                // Scans the top 120 rows across all 640 columns, counting pixels whose red and
                // green lie within 20 of 255 and 128 and whose blue is below 20; more than 500
                // shows the text was drawn into the frame.
                for (int y = 0; y < 120; y++)
                    for (int x = 0; x < 640; x++)
                    {
                        Color c = grabbed.GetPixel(x, y);
                        if (Math.Abs(c.R - 255) < 20 && Math.Abs(c.G - 128) < 20 && c.B < 20) overlaid++;
                    }
                Assert.True(overlaid > 500, overlaid + " overlay pixels");

                // A second click on Record stops the recording and raises the stop event.
                record.PerformClick();
                Pump(200);
                Assert.Equal(new[] { "start", "pause", "continue", "stop" }, events.ToArray());
                // The recording waits to be saved: the control stays active until then.
                Assert.True(video.Active);
                Find<Button>(video, "cbCaptureSave").PerformClick();
                Assert.False(video.Active);
                // The last event is the VidChange for the saved file; its path follows the "change
                // " prefix.
                string saved = events.Last().Substring("change ".Length);
                Assert.True(File.Exists(saved), saved);

                video.ActiveTab = 0;
                Assert.True(video.ChangeVid(saved, 0, 0));
                // The pattern accepts two or three whole seconds for the recorded span, at 25 fps
                // and the live 640x480 size.
                Assert.Matches(@"^Duration\(0:0:[23]\) FPS\[25\] 640x480$", Find<TextBox>(video, "tbVideoDetails").Text);
                // Both the player and the capture are released before the folder is deleted.
                video.VideoRelease();
                video.CaptureRelease();
            }
            Directory.Delete(dir, true);
        }
    }
}
