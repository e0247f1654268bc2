// Stands in for a DirectShow video capture device, the GMFBridge filters and the AVI multiplexer with its file writer
// (Windows components and hardware, see Types.cs). The device is a generated test picture that changes with time;
// the AVI file is written by ffmpeg (Debian package ffmpeg) from the frames that reach the multiplexer.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Threading;

namespace DirectShowLib
{
    /// <summary>
    /// The capture device: while its graph runs it makes 25 frames a second, 640x480, shows them on the preview pin
    /// and passes them on from the capture pin unless StartAt holds that back. It counts the frames it captured.
    /// </summary>
    internal class TestCamera : Filter, IFrameSource, IAMDroppedFrames
    {
        public const string DeviceName = "Test Picture Camera";
        const int Fps = 25;
        static readonly Size PictureSize = new Size(640, 480);
        public readonly Pin CapturePin;
        internal volatile IFrameSink Preview, CaptureSink;
        volatile Frame latest;
        int captured;
        Thread worker;
        volatile bool run;
        // The clock's characters, drawn once on the thread that makes the device: text drawing is not thread-safe in
        // Mono's System.Drawing (libgdiplus), so the worker only copies these pictures.
        const string Chars = "0123456789:. #";
        static Bitmap[] glyphs;

        public TestCamera()
        {
            if (glyphs == null)
                using (Font font = new Font(FontFamily.GenericMonospace, 28, FontStyle.Bold))
                    glyphs = Array.ConvertAll(Chars.ToCharArray(), c =>
                    {
                        Bitmap b = new Bitmap(24, 44);
                        using (Graphics g = Graphics.FromImage(b))
                        {
                            g.Clear(Color.Black);
                            g.DrawString(c.ToString(), font, Brushes.White, -4, 0);
                        }
                        return b;
                    });
            CapturePin = new Pin(this, PinDirection.Output, PinCategory.Capture);
            pins = new IPin[] { new Pin(this, PinDirection.Output, PinCategory.Preview), CapturePin };
        }

        public Size NativeSize { get { return PictureSize; } }
        public double FrameRate { get { return Fps; } }
        public Frame Grab() { return latest; }
        public int GetNumDropped(out int dropped) { dropped = 0; return 0; }
        public int GetNumNotDropped(out int notDropped) { notDropped = captured; return 0; }

        public override void SetState(FilterState state)
        {
            State = state;
            if (state != FilterState.Stopped && worker == null)
            {
                run = true;
                worker = new Thread(Work) { IsBackground = true, Name = DeviceName };
                worker.Start();
            }
            else if (state == FilterState.Stopped && worker != null)
            {
                run = false;
                if (worker != Thread.CurrentThread) worker.Join(2000);
                worker = null;
            }
        }

        void Work()
        {
            Stopwatch sw = Stopwatch.StartNew();
            using (Bitmap b = new Bitmap(PictureSize.Width, PictureSize.Height))
            using (Graphics g = Graphics.FromImage(b))
                for (long n = 0; run; n++)
                {
                    Draw(g, b.Size, n);
                    Frame f = Frame.FromBitmap(b);
                    latest = f;
                    Interlocked.Increment(ref captured);
                    IFrameSink p = Preview, c = CaptureSink;
                    if (p != null) p.Deliver(f);
                    if (c != null && CapturePin.Streaming && State == FilterState.Running) c.Deliver(f);
                    long wait = (n + 1) * 1000 / Fps - sw.ElapsedMilliseconds;
                    if (wait > 0) Thread.Sleep((int)wait);
                }
        }

        /// <summary>Colour bars, a bar sweeping across once a second, and the clock with the frame number.</summary>
        static void Draw(Graphics g, Size s, long n)
        {
            Color[] bars = { Color.White, Color.Yellow, Color.Cyan, Color.Lime, Color.Magenta, Color.Red, Color.Blue };
            int w = s.Width / bars.Length + 1;
            for (int i = 0; i < bars.Length; i++)
                using (Brush br = new SolidBrush(bars[i])) g.FillRectangle(br, i * w, 0, w, s.Height * 2 / 3);
            using (Brush br = new LinearGradientBrush(new Rectangle(0, 0, s.Width, 10), Color.Black, Color.White, 0f))
                g.FillRectangle(br, 0, s.Height * 2 / 3, s.Width, s.Height / 3);
            g.FillRectangle(Brushes.Black, (int)(n % Fps) * s.Width / Fps, s.Height * 2 / 3, s.Width / Fps, s.Height / 3);
            string text = DateTime.Now.ToString("HH:mm:ss.ff", CultureInfo.InvariantCulture) + "  #" + n;
            g.FillRectangle(Brushes.Black, 0, s.Height / 3 - 22, text.Length * 24 + 20, 44);
            for (int i = 0; i < text.Length; i++)
                g.DrawImageUnscaled(glyphs[Chars.IndexOf(text[i])], 10 + i * 24, s.Height / 3 - 22);
        }
    }

    /// <summary>GMFBridge's sink filter, in the preview graph: hands frames to the source it is bridged to.</summary>
    internal class BridgeSink : Filter, IFrameSink
    {
        internal volatile BridgeSource Target;
        public void Deliver(Frame f) { BridgeSource t = Target; if (t != null) t.Deliver(f); }
    }

    /// <summary>GMFBridge's source filter, in the recording graph: passes frames on while its graph runs.</summary>
    internal class BridgeSource : Filter, IFrameSink
    {
        internal volatile AviMux Mux;
        public void Deliver(Frame f) { AviMux m = Mux; if (m != null && State == FilterState.Running) m.Deliver(f); }
    }

    /// <summary>
    /// The AVI multiplexer and file writer: the frames it gets go to an ffmpeg that writes the AVI file as they come,
    /// so the file grows while recording. Stopping the graph finishes the file.
    /// </summary>
    internal class AviMux : Filter, IFrameSink, IFileSinkFilter
    {
        readonly string file;
        Process ffmpeg;
        Stream input;
        public AviMux(string file) { this.file = file; }

        public void Deliver(Frame f)
        {
            lock (this)
            {
                if (State != FilterState.Running) return;
                if (ffmpeg == null)
                {
                    ffmpeg = Ffmpeg.Start("ffmpeg", "-v error -y -f rawvideo -pix_fmt bgr0 -s " + f.W + "x" + f.H + " -r 25 -i - -c:v mpeg4 -q:v 4 -pix_fmt yuv420p -flush_packets 1 -f avi " + Ffmpeg.Quote(file), true);
                    input = ffmpeg.StandardInput.BaseStream;
                }
                try { input.Write(f.Data, 0, f.Data.Length); input.Flush(); }
                catch (IOException) { }
            }
        }

        public override void SetState(FilterState state)
        {
            lock (this)
            {
                State = state;
                if (state != FilterState.Stopped || ffmpeg == null) return;
                try { input.Close(); } catch (IOException) { }
                if (!ffmpeg.WaitForExit(10000)) Ffmpeg.Kill(ffmpeg);
                ffmpeg = null;
            }
        }
    }
}
