// Stands in for DirectShow's filter graph manager, capture graph builder, Video Mixing Renderers and sample grabber
// (Windows components, see Types.cs). A graph holds its filters and passes Run/Pause/Stop to them; the renderer
// paints the frames it is given into the window it clips to and hands out the current image as a DIB.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DirectShowLib
{
    internal enum FilterState { Stopped, Paused, Running }

    internal static class HR
    {
        public const int E_FAIL = unchecked((int)0x80004005), E_NOTIMPL = unchecked((int)0x80004001),
            E_NOINTERFACE = unchecked((int)0x80004002), VFW_E_NOT_FOUND = unchecked((int)0x80040216),
            VFW_E_CANNOT_RENDER = unchecked((int)0x80040218);
    }

    /// <summary>A video frame: 32-bit BGRX pixels, rows top-down.</summary>
    internal class Frame
    {
        public int W, H;
        public byte[] Data;
        public Frame(int w, int h, byte[] data) { W = w; H = h; Data = data; }

        public static Frame FromBitmap(Bitmap b)
        {
            BitmapData d = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
            byte[] data = new byte[b.Width * b.Height * 4];
            for (int y = 0; y < b.Height; y++) Marshal.Copy(d.Scan0 + y * d.Stride, data, y * b.Width * 4, b.Width * 4);
            b.UnlockBits(d);
            return new Frame(b.Width, b.Height, data);
        }

        public Bitmap ToBitmap()
        {
            Bitmap b = new Bitmap(W, H, PixelFormat.Format32bppRgb);
            BitmapData d = b.LockBits(new Rectangle(0, 0, W, H), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
            for (int y = 0; y < H; y++) Marshal.Copy(Data, y * W * 4, d.Scan0 + y * d.Stride, W * 4);
            b.UnlockBits(d);
            return b;
        }

        /// <summary>A CoTaskMem block holding a BITMAPINFOHEADER followed by the pixels bottom-up, as GetCurrentImage gives it.</summary>
        public IntPtr ToDib()
        {
            BitmapInfoHeader h = new BitmapInfoHeader { Size = 40, Width = W, Height = H, Planes = 1, BitCount = 32, ImageSize = W * H * 4 };
            IntPtr p = Marshal.AllocCoTaskMem(40 + h.ImageSize);
            Marshal.StructureToPtr(h, p, false);
            for (int y = 0; y < H; y++) Marshal.Copy(Data, (H - 1 - y) * W * 4, p + 40 + y * W * 4, W * 4);
            return p;
        }
    }

    /// <summary>Where a filter's frames go.</summary>
    internal interface IFrameSink { void Deliver(Frame f); }

    /// <summary>A filter that feeds a renderer: its picture size, rate and current full-size frame.</summary>
    internal interface IFrameSource
    {
        Size NativeSize { get; }
        double FrameRate { get; }
        Frame Grab();
    }

    internal interface IGraphFilter
    {
        void SetState(FilterState state);
        void Release();
    }

    internal class Pin : IPin, IAMStreamControl
    {
        readonly IBaseFilter owner;
        readonly PinDirection dir;
        public readonly Guid Category;
        /// <summary>False while StartAt holds the stream back (at "never").</summary>
        public volatile bool Streaming = true;
        public Pin(IBaseFilter owner, PinDirection dir, Guid category) { this.owner = owner; this.dir = dir; Category = category; }

        public int QueryDirection(out PinDirection d) { d = dir; return 0; }
        public int EnumMediaTypes(out IEnumMediaTypes types) { types = null; return HR.E_NOTIMPL; }
        public int StartAt(DsLong time, int cookie) { Streaming = time == null || time.Value < long.MaxValue; return 0; }

        /// <summary>Fills in a VIDEOINFOHEADER (RGB32) of the picture the pin carries.</summary>
        public int ConnectionMediaType(AMMediaType mt)
        {
            VideoMixingRenderer r = owner as VideoMixingRenderer;
            IFrameSource src = r != null ? r.Source : owner as IFrameSource;
            if (src == null) return HR.E_FAIL;
            Size s = src.NativeSize;
            VideoInfoHeader v = new VideoInfoHeader();
            v.BmiHeader = new BitmapInfoHeader { Size = 40, Width = s.Width, Height = s.Height, Planes = 1, BitCount = 32, ImageSize = s.Width * s.Height * 4 };
            v.AvgTimePerFrame = (long)(10000000 / src.FrameRate);
            mt.majorType = MediaType.Video;
            mt.formatType = FormatType.VideoInfo;
            mt.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
            mt.formatPtr = Marshal.AllocCoTaskMem(mt.formatSize);
            Marshal.StructureToPtr(v, mt.formatPtr, false);
            return 0;
        }
    }

    internal class PinEnum : IEnumPins
    {
        readonly IPin[] pins;
        int i;
        public PinEnum(params IPin[] pins) { this.pins = pins; }
        public int Next(int count, IPin[] into, out int fetched)
        {
            fetched = 0;
            while (fetched < count && i < pins.Length) into[fetched++] = pins[i++];
            return fetched == count ? 0 : 1;
        }
    }

    /// <summary>Base of the filters made here; each has its pins and follows the graph's state.</summary>
    internal abstract class Filter : IBaseFilter, IGraphFilter
    {
        protected IPin[] pins = new IPin[0];
        public volatile FilterState State;
        public int EnumPins(out IEnumPins e) { e = new PinEnum(pins); return 0; }
        public int QueryFilterInfo(out FilterInfo info) { info = new FilterInfo { achName = GetType().Name }; return 0; }
        public virtual void SetState(FilterState state) { State = state; }
        public virtual void Release() { SetState(FilterState.Stopped); }
    }

    /// <summary>The filter graph manager. Its position is the file's when it plays one, else the time it has run.</summary>
    public class FilterGraph : IGraphBuilder, IMediaControl, IMediaPosition
    {
        readonly List<IBaseFilter> filters = new List<IBaseFilter>();
        readonly Dictionary<string, IBaseFilter> names = new Dictionary<string, IBaseFilter>();
        readonly Stopwatch clock = new Stopwatch();
        FilterState state;

        public int AddFilter(IBaseFilter filter, string name)
        {
            if (filter == null) return HR.E_FAIL;
            if (!filters.Contains(filter)) filters.Add(filter);
            if (name != null) names[name] = filter;
            return 0;
        }

        public int FindFilterByName(string name, out IBaseFilter filter) { return names.TryGetValue(name, out filter) ? 0 : HR.VFW_E_NOT_FOUND; }

        public int RenderFile(string file, string playList)
        {
            FileSource src;
            try { src = new FileSource(file); }
            catch (Exception) { return HR.VFW_E_CANNOT_RENDER; }
            VideoMixingRenderer r = filters.OfType<VideoMixingRenderer>().FirstOrDefault();
            if (r == null) return HR.VFW_E_CANNOT_RENDER;
            AddFilter(src, "source");
            src.Renderer = r;
            r.Source = src;
            return 0;
        }

        public int Render(IPin pin) { return HR.E_NOTIMPL; }
        public int AddSourceFilter(string file, string name, out IBaseFilter filter) { filter = null; return HR.E_NOTIMPL; }

        void SetState(FilterState s)
        {
            if (s == FilterState.Running) clock.Start(); else clock.Stop();
            state = s;
            foreach (IGraphFilter f in filters.OfType<IGraphFilter>().ToArray()) f.SetState(s);
        }

        public int Run() { SetState(FilterState.Running); return 0; }
        public int Pause() { SetState(FilterState.Paused); return 0; }
        public int Stop() { SetState(FilterState.Stopped); return 0; }
        /// <summary>Cues the frame at the current position, then stops.</summary>
        public int StopWhenReady() { SetState(FilterState.Stopped); return 0; }

        FileSource Source { get { return filters.OfType<FileSource>().FirstOrDefault(); } }
        public int get_Duration(out double length) { FileSource s = Source; length = s != null ? s.Duration : 0; return 0; }
        public int get_CurrentPosition(out double time) { FileSource s = Source; time = s != null ? s.Position : clock.Elapsed.TotalSeconds; return 0; }
        public int put_CurrentPosition(double time) { FileSource s = Source; if (s != null) s.Seek(time); return 0; }

        /// <summary>The last reference let go: the graph stops and lets go of its filters.</summary>
        internal void Release()
        {
            SetState(FilterState.Stopped);
            foreach (IGraphFilter f in filters.OfType<IGraphFilter>()) f.Release();
            filters.Clear();
            names.Clear();
        }
    }

    /// <summary>Links capture graphs: device to renderer, device or bridge to the AVI writer.</summary>
    public class CaptureGraphBuilder2 : ICaptureGraphBuilder2
    {
        FilterGraph graph;
        public int SetFiltergraph(IGraphBuilder g) { graph = g as FilterGraph; return graph != null ? 0 : HR.E_FAIL; }

        public int RenderStream(DsGuid category, DsGuid type, object source, IBaseFilter compressor, IBaseFilter renderer)
        {
            TestCamera cam = source as TestCamera;
            VideoMixingRenderer vmr = renderer as VideoMixingRenderer;
            if (cam != null && vmr != null && category != null && category.Value == PinCategory.Preview)
            {
                vmr.Source = cam;
                cam.Preview = vmr;
                return 0;
            }
            if (cam != null && category != null && category.Value == PinCategory.Capture && (renderer is BridgeSink || renderer is AviMux))
            {
                cam.CaptureSink = (IFrameSink)renderer;
                return 0;
            }
            BridgeSource bridged = source as BridgeSource;
            if (bridged != null && renderer is AviMux)
            {
                bridged.Mux = (AviMux)renderer;
                return 0;
            }
            return HR.VFW_E_CANNOT_RENDER;
        }

        public int FindPin(object source, PinDirection dir, DsGuid category, DsGuid type, bool unconnected, int index, out IPin pin)
        {
            TestCamera cam = source as TestCamera;
            pin = cam != null && dir == PinDirection.Output && category != null && category.Value == PinCategory.Capture ? cam.CapturePin : null;
            return pin != null ? 0 : HR.VFW_E_NOT_FOUND;
        }

        public int FindInterface(DsGuid category, DsGuid type, IBaseFilter filter, DsGuid iid, out object found)
        {
            found = filter != null && iid != null && filter.GetType().GetInterfaces().Any(i => i.GUID == iid.Value) ? filter : null;
            return found != null ? 0 : HR.E_NOINTERFACE;
        }

        public int SetOutputFileName(DsGuid type, string file, out IBaseFilter mux, out IFileSinkFilter sink)
        {
            AviMux m = new AviMux(file);
            mux = m;
            sink = m;
            return graph != null ? graph.AddFilter(m, "AVI Mux") : HR.E_FAIL;
        }
    }

    /// <summary>
    /// Video Mixing Renderer 7, windowless: shows the latest frame in the clipping window, as the window's background
    /// picture, so the window paints it without flicker and whatever the host paints lies on top of the picture.
    /// </summary>
    public class VideoMixingRenderer : IBaseFilter, IVMRFilterConfig, IVMRFilterConfig9, IVMRWindowlessControl, IVMRWindowlessControl9, IQualProp, IGraphFilter, IFrameSink
    {
        readonly Pin input;
        Control window;
        Rectangle dest;
        Frame frame;
        Image shown;
        int drawn;
        internal IFrameSource Source;

        public VideoMixingRenderer() { input = new Pin(this, PinDirection.Input, Guid.Empty); }

        internal Size DisplaySize { get { return dest.Width > 0 && dest.Height > 0 ? dest.Size : (Source != null ? Source.NativeSize : new Size(320, 240)); } }

        public int EnumPins(out IEnumPins e) { e = new PinEnum(input); return 0; }
        public int QueryFilterInfo(out FilterInfo info) { info = new FilterInfo { achName = "vmr" }; return 0; }
        public int SetNumberOfStreams(int max) { return 0; }
        public int SetRenderingMode(VMRMode mode) { return 0; }
        public int SetRenderingMode(VMR9Mode mode) { return 0; }
        public int SetAspectRatioMode(VMRAspectRatioMode mode) { return 0; }
        public int SetAspectRatioMode(VMR9AspectRatioMode mode) { return 0; }
        public int SetVideoClippingWindow(IntPtr hwnd) { window = Control.FromHandle(hwnd); return window != null ? 0 : HR.E_FAIL; }
        public int SetVideoPosition(DsRect src, DsRect dst) { dest = dst.ToRectangle(); return 0; }

        public int GetNativeVideoSize(out int width, out int height, out int arWidth, out int arHeight)
        {
            Size s = Source != null ? Source.NativeSize : Size.Empty;
            width = arWidth = s.Width;
            height = arHeight = s.Height;
            return Source != null ? 0 : HR.E_FAIL;
        }

        public int get_AvgFrameRate(out int rate) { rate = Source != null ? (int)Math.Round(Source.FrameRate * 100) : 0; return 0; }
        public int get_FramesDrawn(out int n) { n = drawn; return 0; }

        public int GetCurrentImage(out IntPtr dib)
        {
            Frame f = Source != null ? Source.Grab() : null;
            dib = f != null ? f.ToDib() : IntPtr.Zero;
            return f != null ? 0 : HR.E_FAIL;
        }

        void IFrameSink.Deliver(Frame f)
        {
            frame = f;
            drawn++;
            Post(f);
        }

        /// <summary>Shows the frame on the window's thread, unless a newer one (or none) has come since.</summary>
        void Post(Frame f)
        {
            Control w = window;
            try
            {
                if (w != null && w.IsHandleCreated && !w.IsDisposed) w.BeginInvoke((MethodInvoker)delegate { if (f == frame) Show(w, f); });
            }
            catch (InvalidOperationException) { }
        }

        void Show(Control w, Frame f)
        {
            if (w.IsDisposed) return;
            Image old = shown;
            shown = f != null ? f.ToBitmap() : null;
            w.BackgroundImageLayout = ImageLayout.Stretch;
            w.BackgroundImage = shown;
            if (old != null) old.Dispose();
        }

        /// <summary>The window paints the picture with its background; nothing more to draw.</summary>
        public int RepaintVideo(IntPtr hwnd, IntPtr hdc) { return 0; }

        void IGraphFilter.SetState(FilterState state) { }
        void IGraphFilter.Release() { frame = null; Post(null); }
    }

    /// <summary>VMR-9 behaves as VMR-7 here.</summary>
    public class VideoMixingRenderer9 : VideoMixingRenderer { }

    /// <summary>The sample grabber is only used by SELRABEX.raldaZo's DSPlayer, which nothing creates; it offers no samples.</summary>
    public class SampleGrabber : ISampleGrabber, IBaseFilter
    {
        public int SetOneShot(bool oneShot) { return 0; }
        public int SetMediaType(AMMediaType mt) { return 0; }
        public int GetConnectedMediaType(AMMediaType mt) { return HR.E_NOTIMPL; }
        public int SetBufferSamples(bool buffer) { return 0; }
        public int GetCurrentBuffer(ref int size, IntPtr buffer) { return HR.E_NOTIMPL; }
        public int EnumPins(out IEnumPins e) { e = new PinEnum(); return 0; }
        public int QueryFilterInfo(out FilterInfo info) { info = new FilterInfo { achName = "Sample Grabber" }; return 0; }
    }
}
