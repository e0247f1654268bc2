// Stands in for DirectShowLib (the managed DirectShow interop library) and the DirectShow interfaces it declares.
// DirectShow does not exist here: these are plain managed declarations of the interfaces, structures and constants
// that SELRABEX.raldaZo uses; Filters.cs, Media.cs and Capture.cs implement them on ffmpeg/ffprobe.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DexterLib")]

namespace DirectShowLib
{
    public enum PinDirection { Input, Output }
    public enum VMR9Mode { Windowless = 2 }
    public enum VMRMode { Windowless = 2 }
    public enum VMR9AspectRatioMode { None }
    public enum VMRAspectRatioMode { None }
    public enum VfwCompressDialogs { Config = 1 }
    [Flags] public enum WindowStyle { Child = 0x40000000, ClipChildren = 0x02000000 }
    public enum OABool { False = 0, True = -1 }

    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = Guid.NewGuid(), VideoCompressorCategory = Guid.NewGuid();
    }
    public static class PinCategory { public static readonly Guid Preview = Guid.NewGuid(), Capture = Guid.NewGuid(); }
    public static class MediaType { public static readonly Guid Video = Guid.NewGuid(); }
    public static class MediaSubType { public static readonly Guid Avi = Guid.NewGuid(), RGB24 = Guid.NewGuid(); }
    public static class FormatType { public static readonly Guid VideoInfo = Guid.NewGuid(); }
    public static class FindDirection { public static readonly Guid DownstreamOnly = Guid.NewGuid(); }
    public static class PropSetID { public static readonly Guid DroppedFrames = Guid.NewGuid(); }

    /// <summary>A nullable GUID argument.</summary>
    public class DsGuid
    {
        public Guid Value;
        public DsGuid() { }
        public DsGuid(Guid g) { Value = g; }
        public static implicit operator DsGuid(Guid g) { return new DsGuid(g); }
    }

    /// <summary>A nullable 64-bit argument (reference time).</summary>
    public class DsLong
    {
        public long Value;
        public DsLong(long v) { Value = v; }
        public static implicit operator DsLong(long v) { return new DsLong(v); }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DsRect
    {
        public int left, top, right, bottom;
        public DsRect(Rectangle r) { left = r.Left; top = r.Top; right = r.Right; bottom = r.Bottom; }
        public Rectangle ToRectangle() { return Rectangle.FromLTRB(left, top, right, bottom); }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct BitmapInfoHeader
    {
        public int Size, Width, Height;
        public short Planes, BitCount;
        public int Compression, ImageSize, XPelsPerMeter, YPelsPerMeter, ClrUsed, ClrImportant;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class VideoInfoHeader
    {
        public DsRect SrcRect, TargetRect;
        public int BitRate, BitErrorRate;
        public long AvgTimePerFrame;
        public BitmapInfoHeader BmiHeader;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class AMMediaType
    {
        public Guid majorType, subType;
        public bool fixedSizeSamples, temporalCompression;
        public int sampleSize;
        public Guid formatType;
        public IntPtr unkPtr;
        public int formatSize;
        public IntPtr formatPtr;
    }

    public struct FilterInfo { public string achName; public IFilterGraph pGraph; }
    public struct DsCAUUID { public int cElems; public IntPtr pElems; }

    public interface IFilterGraph { int AddFilter(IBaseFilter filter, string name); int FindFilterByName(string name, out IBaseFilter filter); }
    public interface IGraphBuilder : IFilterGraph
    {
        int RenderFile(string file, string playList);
        int Render(IPin pin);
        int AddSourceFilter(string file, string name, out IBaseFilter filter);
    }
    public interface IMediaControl { int Run(); int Pause(); int Stop(); int StopWhenReady(); }
    public interface IMediaPosition
    {
        int get_Duration(out double length);
        int get_CurrentPosition(out double time);
        int put_CurrentPosition(double time);
    }
    public interface IMediaEvent { }
    public interface IVideoWindow
    {
        int put_Owner(IntPtr owner);
        int put_WindowStyle(WindowStyle style);
        int SetWindowPosition(int left, int top, int width, int height);
        int put_Visible(OABool visible);
    }
    public interface IQualProp { int get_AvgFrameRate(out int avgFrameRate); int get_FramesDrawn(out int framesDrawn); }

    public interface IBaseFilter { int EnumPins(out IEnumPins pins); int QueryFilterInfo(out FilterInfo info); }
    public interface IPin
    {
        int QueryDirection(out PinDirection dir);
        int ConnectionMediaType(AMMediaType mt);
        int EnumMediaTypes(out IEnumMediaTypes types);
    }
    public interface IEnumPins { int Next(int count, IPin[] pins, out int fetched); }
    public interface IEnumMediaTypes { int Next(int count, AMMediaType[] types, out int fetched); }

    public interface IVMRFilterConfig9 { int SetNumberOfStreams(int max); int SetRenderingMode(VMR9Mode mode); }
    public interface IVMRFilterConfig { int SetNumberOfStreams(int max); int SetRenderingMode(VMRMode mode); }
    public interface IVMRWindowlessControl9
    {
        int SetVideoClippingWindow(IntPtr hwnd);
        int SetVideoPosition(DsRect src, DsRect dst);
        int SetAspectRatioMode(VMR9AspectRatioMode mode);
        int RepaintVideo(IntPtr hwnd, IntPtr hdc);
        int GetCurrentImage(out IntPtr dib);
        int GetNativeVideoSize(out int width, out int height, out int arWidth, out int arHeight);
    }
    public interface IVMRWindowlessControl
    {
        int SetVideoClippingWindow(IntPtr hwnd);
        int SetVideoPosition(DsRect src, DsRect dst);
        int SetAspectRatioMode(VMRAspectRatioMode mode);
        int RepaintVideo(IntPtr hwnd, IntPtr hdc);
        int GetCurrentImage(out IntPtr dib);
        int GetNativeVideoSize(out int width, out int height, out int arWidth, out int arHeight);
    }

    public interface ICaptureGraphBuilder2
    {
        int SetFiltergraph(IGraphBuilder graph);
        int RenderStream(DsGuid category, DsGuid type, object source, IBaseFilter compressor, IBaseFilter renderer);
        int FindPin(object source, PinDirection dir, DsGuid category, DsGuid type, bool unconnected, int index, out IPin pin);
        int FindInterface(DsGuid category, DsGuid type, IBaseFilter filter, DsGuid iid, out object found);
        int SetOutputFileName(DsGuid type, string file, out IBaseFilter mux, out IFileSinkFilter sink);
    }
    public interface IAMStreamControl { int StartAt(DsLong time, int cookie); }
    public interface IAMDroppedFrames { int GetNumDropped(out int dropped); int GetNumNotDropped(out int notDropped); }
    public interface IFileSinkFilter { }
    public interface ISpecifyPropertyPages { int GetPages(out DsCAUUID pages); }
    public interface IAMVfwCompressDialogs { int ShowDialog(VfwCompressDialogs dialog, IntPtr hwnd); }
    public interface ISampleGrabber
    {
        int SetOneShot(bool oneShot);
        int SetMediaType(AMMediaType mt);
        int GetConnectedMediaType(AMMediaType mt);
        int SetBufferSamples(bool buffer);
        int GetCurrentBuffer(ref int size, IntPtr buffer);
    }

    public static class DsError
    {
        public static string GetErrorText(int hr) { return "DirectShow error 0x" + hr.ToString("X8"); }
        public static void ThrowExceptionForHR(int hr) { if (hr < 0) throw new COMException(GetErrorText(hr), hr); }
    }

    public static class DsUtils
    {
        public static void FreeAMMediaType(AMMediaType mt)
        {
            if (mt == null) return;
            if (mt.formatPtr != IntPtr.Zero) Marshal.FreeCoTaskMem(mt.formatPtr);
            mt.formatPtr = IntPtr.Zero;
            mt.formatSize = 0;
        }
        public static Guid GetPinCategory(IPin pin) { Pin p = pin as Pin; return p == null ? Guid.Empty : p.Category; }
    }

    /// <summary>The running object table (GraphEdit spying) does not exist here; the entry does nothing.</summary>
    public class DsROTEntry : IDisposable
    {
        public DsROTEntry(IFilterGraph graph) { }
        public void Dispose() { }
    }

    /// <summary>A device of a filter category: one test picture camera, and no compressors.</summary>
    public class DsDevice
    {
        readonly Func<object> create;
        DsDevice(string name, Func<object> create) { Name = name; this.create = create; Mon = new Moniker(this); }
        public string Name { get; private set; }
        public IMoniker Mon { get; private set; }

        public static DsDevice[] GetDevicesOfCat(Guid category)
        {
            if (category == FilterCategory.VideoInputDevice)
                return new[] { new DsDevice(TestCamera.DeviceName, () => new TestCamera()) };
            return new DsDevice[0];
        }

        /// <summary>Binds a new filter object for the device, as a moniker does.</summary>
        class Moniker : IMoniker
        {
            readonly DsDevice dev;
            public Moniker(DsDevice dev) { this.dev = dev; }
            public void BindToObject(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riidResult, out object ppvResult) { ppvResult = dev.create(); }
            public void GetDisplayName(IBindCtx pbc, IMoniker pmkToLeft, out string ppszDisplayName) { ppszDisplayName = dev.Name; }
            public void BindToStorage(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riid, out object ppvObj) { throw new NotSupportedException(); }
            public void CommonPrefixWith(IMoniker pmkOther, out IMoniker ppmkPrefix) { throw new NotSupportedException(); }
            public void ComposeWith(IMoniker pmkRight, bool fOnlyIfNotGeneric, out IMoniker ppmkComposite) { throw new NotSupportedException(); }
            public void Enum(bool fForward, out IEnumMoniker ppenumMoniker) { ppenumMoniker = null; }
            public void GetClassID(out Guid pClassID) { pClassID = Guid.Empty; }
            public void GetSizeMax(out long pcbSize) { pcbSize = 0; }
            public void GetTimeOfLastChange(IBindCtx pbc, IMoniker pmkToLeft, out System.Runtime.InteropServices.ComTypes.FILETIME pFileTime) { pFileTime = new System.Runtime.InteropServices.ComTypes.FILETIME(); }
            public void Hash(out int pdwHash) { pdwHash = dev.Name.GetHashCode(); }
            public void Inverse(out IMoniker ppmk) { throw new NotSupportedException(); }
            public int IsDirty() { return 1; }
            public int IsEqual(IMoniker pmkOtherMoniker) { return pmkOtherMoniker == this ? 0 : 1; }
            public int IsRunning(IBindCtx pbc, IMoniker pmkToLeft, IMoniker pmkNewlyRunning) { return 1; }
            public int IsSystemMoniker(out int pdwMksys) { pdwMksys = 0; return 1; }
            public void Load(System.Runtime.InteropServices.ComTypes.IStream pStm) { }
            public void ParseDisplayName(IBindCtx pbc, IMoniker pmkToLeft, string pszDisplayName, out int pchEaten, out IMoniker ppmkOut) { throw new NotSupportedException(); }
            public void Reduce(IBindCtx pbc, int dwReduceHowFar, ref IMoniker ppmkToLeft, out IMoniker ppmkReduced) { ppmkReduced = this; }
            public void RelativePathTo(IMoniker pmkOther, out IMoniker ppmkRelPath) { throw new NotSupportedException(); }
            public void Save(System.Runtime.InteropServices.ComTypes.IStream pStm, bool fClearDirty) { }
        }
    }
}

namespace DirectShowLib.GDCL
{
    public enum eFormatType { Any }

    public interface IGMFBridgeController
    {
        int AddStream(bool isVideo, eFormatType format, bool discardUnconnected);
        int InsertSinkFilter(IGraphBuilder graph, out IBaseFilter sink);
        int InsertSourceFilter(IBaseFilter sink, IGraphBuilder graph, out IBaseFilter source);
        int BridgeGraphs(IBaseFilter sink, IBaseFilter source);
    }

    /// <summary>Stands in for GMFBridge: a sink filter in one graph hands its frames to a source filter in another while the two are bridged.</summary>
    public class GMFBridgeController : IGMFBridgeController
    {
        BridgeSink bridged;
        public int AddStream(bool isVideo, eFormatType format, bool discardUnconnected) { return 0; }
        public int InsertSinkFilter(IGraphBuilder graph, out IBaseFilter sink) { sink = new BridgeSink(); return graph.AddFilter(sink, "GMF Sink"); }
        public int InsertSourceFilter(IBaseFilter sink, IGraphBuilder graph, out IBaseFilter source) { source = new BridgeSource(); return graph.AddFilter(source, "GMF Source"); }
        /// <summary>Bridges the sink to the source; with nulls, cuts the bridge made before.</summary>
        public int BridgeGraphs(IBaseFilter sink, IBaseFilter source)
        {
            if (bridged != null) bridged.Target = null;
            bridged = sink as BridgeSink;
            if (bridged != null) bridged.Target = source as BridgeSource;
            return 0;
        }
    }
}
