namespace SELRABEX.raldaZo
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using DirectShowLib;
    using DexterLib;

    internal class GenericDSException : Exception
    {
        public string graphDetails;

        public GenericDSException(string Message) : base(Message)
        {
        }

        public GenericDSException(string Message, string graphDetails) : base(Message)
        {
            this.graphDetails = graphDetails;
        }
    }

    public class DSPlayer : IDisposable
    {
        // Events
        public event BitmapCaptureReady CaptureComplete;

        public event PlayerStateDelegate MediaPlaying;

        public event PlayerStateDelegate Pausing;

        public event PlayerStateDelegate Stopping;

        public event PlayerStateDelegate Ready;

        public event PlayerStateDelegate Offline;

        // Methods
        public DSPlayer(Panel pnlPreview, IntPtr pHandle)
        {
            this.pnlPreview = pnlPreview;
            this.pOwnerHandle = pHandle;
            // Play enables this timer and Stop disables it.
            this.tmrEvents = new Timer();
            this.tmrEvents.Interval = 100;
            this.tmrEvents.Tick += new EventHandler(this.tmrEvents_Tick);
        }

        /// <summary>
        /// Copies the frame held by the sample grabber into a Bitmap and raises CaptureComplete
        /// with it. It does nothing when no file is loaded or when a capture is already running.
        /// Errors from the grabber propagate to the caller.
        /// </summary>
        public void CaptureFrame()
        {
            // captureLock skips a capture requested while one is running. Duration is zero when no
            // graph exists, so passing this test also means sampGrab is set.
            if (!this.captureLock && (this.Duration.TotalSeconds > 0.0))
            {
                this.captureLock = true;
                int iBufferSize = 0;
                int hr = 0;
                IntPtr pBuffer = IntPtr.Zero;
                IntPtr hDib = IntPtr.Zero;
                IntPtr hdc = IntPtr.Zero;
                Bitmap image = null;
                AMMediaType mediaType = null;
                try
                {
                    // The first call, with a null pointer, only reports the needed size in
                    // iBufferSize; the second call fills the buffer. The grabber keeps a sample
                    // only because PlayFile turned on SetBufferSamples.
                    hr = this.sampGrab.GetCurrentBuffer(ref iBufferSize, IntPtr.Zero);
                    DsError.ThrowExceptionForHR(hr);
                    pBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(byte)) * iBufferSize);
                    hr = this.sampGrab.GetCurrentBuffer(ref iBufferSize, pBuffer);
                    DsError.ThrowExceptionForHR(hr);
                    byte[] destination = new byte[iBufferSize];
                    Marshal.Copy(pBuffer, destination, 0, iBufferSize);
                    // The buffer is freed as soon as the bytes are copied, and zeroing the pointer
                    // keeps the finally block from freeing it a second time.
                    Marshal.FreeHGlobal(pBuffer);
                    pBuffer = IntPtr.Zero;
                    mediaType = new AMMediaType();
                    hr = this.sampGrab.GetConnectedMediaType(mediaType);
                    DsError.ThrowExceptionForHR(hr);
                    VideoInfoHeader videoInfo = new VideoInfoHeader();
                    // PtrToStructure reads formatPtr as a VideoInfoHeader, so the block must be
                    // that type and at least that large.
                    if ((mediaType.formatType == FormatType.VideoInfo) && (mediaType.formatSize >= Marshal.SizeOf(videoInfo)) && (mediaType.formatPtr != IntPtr.Zero))
                    {
                        videoInfo = (VideoInfoHeader) Marshal.PtrToStructure(mediaType.formatPtr, typeof(VideoInfoHeader));
                    }
                    else
                    {
                        // The media type is freed and nulled before throwing so the finally block
                        // does not free it again.
                        DsUtils.FreeAMMediaType(mediaType);
                        mediaType = null;
                        throw new GenericDSException("Invalid media type.");
                    }
                    // FixDIBtoBMP is set the first time CreateDIBitmap returns no handle and is
                    // never cleared. Every later capture on this player goes straight to the
                    // managed copy below.
                    if (!this.FixDIBtoBMP)
                    {
                        Win32.BITMAPINFO bmi = new Win32.BITMAPINFO();
                        this.CopyBMIHeader32(ref bmi.bmiHeader, videoInfo.BmiHeader);
                        hdc = Win32.GetDC(0);
                        hDib = Win32.CreateDIBitmap(hdc, ref bmi.bmiHeader, 4, destination, ref bmi, 1);
                        Win32.ReleaseDC(0, hdc);
                        hdc = IntPtr.Zero;
                    }
                    if (hDib == IntPtr.Zero)
                    {
                        this.FixDIBtoBMP = true;
                        // The grabber was asked for RGB24, so the buffer matches Format24bppRgb.
                        // DIB rows and GDI+ rows are both padded to 4 bytes, e.g. a 241 pixel row
                        // is 723 bytes padded to 724. A 320x240 frame is 320*3*240 = 230400 bytes.
                        image = new Bitmap(videoInfo.BmiHeader.Width, videoInfo.BmiHeader.Height);
                        BitmapData bitmapdata = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                        for (int i = 0; i < videoInfo.BmiHeader.ImageSize; i++)
                        {
                            Marshal.WriteByte(bitmapdata.Scan0, i, destination[i]);
                        }
                        image.UnlockBits(bitmapdata);
                        // A DIB with positive height stores the bottom row first, so the copied
                        // image is upside down until flipped.
                        image.RotateFlip(RotateFlipType.RotateNoneFlipY);
                    }
                    else
                    {
                        image = Image.FromHbitmap(hDib);
                    }
                    if (this.CaptureComplete != null)
                    {
                        // Handlers receive their own copy, which stays valid after image is
                        // disposed below; disposing it is up to the handler.
                        this.CaptureComplete(new Bitmap(image));
                    }
                    image.Dispose();
                }
                catch (Exception exception)
                {
                    throw exception;
                }
                finally
                {
                    if (mediaType != null)
                    {
                        DsUtils.FreeAMMediaType(mediaType);
                    }
                    mediaType = null;
                    if (pBuffer != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pBuffer);
                    }
                    pBuffer = IntPtr.Zero;
                    if (hDib != IntPtr.Zero)
                    {
                        Win32.DeleteObject(hDib);
                        hDib = IntPtr.Zero;
                    }
                    if (hdc != IntPtr.Zero)
                    {
                        Win32.ReleaseDC(0, hdc);
                    }
                    hdc = IntPtr.Zero;
                    GC.Collect();
                    // The lock is cleared in finally so a failed capture does not block all later
                    // ones.
                    this.captureLock = false;
                }
            }
        }

        /// <summary>
        /// The DirectShowLib and Win32 header types are distinct, so the fields are copied one by
        /// one; biSize is copied as given, not recomputed.
        /// </summary>
        private void CopyBMIHeader32(ref Win32.BITMAPINFOHEADER bmih32, BitmapInfoHeader bmih)
        {
            bmih32.biBitCount = bmih.BitCount;
            bmih32.biClrImportant = bmih.ClrImportant;
            bmih32.biClrUsed = bmih.ClrUsed;
            bmih32.biCompression = bmih.Compression;
            bmih32.biHeight = bmih.Height;
            bmih32.biPlanes = bmih.Planes;
            bmih32.biSize = bmih.Size;
            bmih32.biSizeImage = bmih.ImageSize;
            bmih32.biWidth = bmih.Width;
            bmih32.biXPelsPerMeter = bmih.XPelsPerMeter;
            bmih32.biYPelsPerMeter = bmih.YPelsPerMeter;
        }

        private object ComGetInstance(Guid clsid)
        {
            Type typeFromCLSID = null;
            object instance = null;
            typeFromCLSID = Type.GetTypeFromCLSID(clsid);
            instance = Activator.CreateInstance(typeFromCLSID);
            return instance;
        }

        /// <summary>
        /// Releases the graph and its filters and resets the flags to stopped. mediaCtrl and
        /// mediaEvt are casts of graphBuilder, so they are only dropped. Each field is nulled after
        /// release, so a second call does nothing more.
        /// </summary>
        public void Dispose()
        {
            if (this.graphBuilder != null)
            {
                Marshal.ReleaseComObject(this.graphBuilder);
                this.graphBuilder = null;
            }
            this.mediaCtrl = null;
            this.mediaEvt = null;
            if (this.sampGrab != null)
            {
                Marshal.ReleaseComObject(this.sampGrab);
                this.sampGrab = null;
            }
            if (this.source != null)
            {
                Marshal.ReleaseComObject(this.source);
                this.source = null;
            }
            if (this.videoWindow != null)
            {
                Marshal.ReleaseComObject(this.videoWindow);
                this.videoWindow = null;
            }
            this.stopped = true;
            this.paused = false;
            this.playing = false;
        }

        ~DSPlayer()
        {
            this.Dispose();
        }

        /// <summary>
        /// Returns the nth pin of the given direction, counting from 1. It returns null when there
        /// is no such pin, when nth is below 1, or when pins can't be enumerated. The caller must
        /// release the returned pin; every other pin is released here.
        /// </summary>
        private IPin GetPin(int nth, IBaseFilter filter, PinDirection direction)
        {
            IEnumPins enum_pin = null;
            IPin[] pPins = new IPin[1];
            int hr = 0;
            int pinCount = 0;
            int fetched = 0;
            hr = filter.EnumPins(out enum_pin);
            if (hr < 0)
            {
                return null;
            }
            while (enum_pin.Next(1, pPins, out fetched) == 0)
            {
                if (pPins[0] != null)
                {
                    PinDirection pinDirection;
                    hr = pPins[0].QueryDirection(out pinDirection);
                    if ((hr > -1) && (pinDirection == direction))
                    {
                        pinCount++;
                        if (pinCount == nth)
                        {
                            Marshal.ReleaseComObject(enum_pin);
                            return pPins[0];
                        }
                    }
                    Marshal.ReleaseComObject(pPins[0]);
                }
            }
            Marshal.ReleaseComObject(enum_pin);
            return null;
        }

        /// <summary>
        /// Only stream 0 is checked, so a file whose first stream isn't video is refused.
        /// AvgFrameRate reports the frame rate kept here while no graph exists.
        /// </summary>
        private void GetFileDetails(string file)
        {
            MediaDetClass mediaDet = new MediaDetClass();
            mediaDet.Filename = file;
            mediaDet.CurrentStream = 0;
            if (mediaDet.StreamMediaType.majortype != MediaType.Video)
            {
                throw new NotSupportedException("The media is not supported.\nExpected AVI\n" + mediaDet.StreamMediaType.majortype.ToString());
            }
            this.mFrameRate = mediaDet.FrameRate;
        }

        /// <summary>
        /// Builds a graph from the file source through the sample grabber to the default renderers
        /// for sFile. It leaves the graph paused on the first frame and raises Ready. Any previous
        /// graph is released first. On any failure it raises Offline, releases everything and
        /// rethrows.
        /// </summary>
        public void PlayFile(string sFile)
        {
            IPin ppIn = null;
            AMMediaType media = null;
            AMMediaType pmt = null;
            int hr = 0;
            this.Dispose();
            try
            {
                this.Dispose();
                this.GetFileDetails(sFile);
                this.graphBuilder = (IGraphBuilder) new FilterGraph();
                if (this.graphBuilder == null)
                {
                    throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo FilterGraph.");
                }
                this.mediaCtrl = (IMediaControl) this.graphBuilder;
                this.mediaEvt = (IMediaEvent) this.graphBuilder;
                this.videoWindow = (IVideoWindow) this.graphBuilder;
                DsROTEntry entry = new DsROTEntry(this.graphBuilder);
                hr = this.graphBuilder.AddSourceFilter(sFile, "File Source", out this.source);
                DsError.ThrowExceptionForHR(hr);
                this.sampGrab = (ISampleGrabber) new SampleGrabber();
                if (this.sampGrab == null)
                {
                    throw new NotSupportedException("DirectShow SampleGrabber not Installed/Registered.\\nCheck DirectShow Installation.");
                }
                media = new AMMediaType();
                media.majorType = MediaType.Video;
                media.subType = MediaSubType.RGB24;
                media.formatType = FormatType.VideoInfo;
                // The grabber must be in the graph with its type set before Render so the video
                // path can be built through it in RGB24. If it ends up unconnected,
                // GetConnectedMediaType fails and the file is refused.
                hr = this.sampGrab.SetMediaType(media);
                DsError.ThrowExceptionForHR(hr);
                hr = this.graphBuilder.AddFilter((IBaseFilter) this.sampGrab, "Sample Grabber");
                DsError.ThrowExceptionForHR(hr);
                ppIn = this.GetPin(1, this.source, PinDirection.Output);
                if (ppIn == null)
                {
                    throw new GenericDSException("Could not find an output on media source");
                }
                hr = this.graphBuilder.Render(ppIn);
                DsError.ThrowExceptionForHR(hr);
                pmt = new AMMediaType();
                hr = this.sampGrab.GetConnectedMediaType(pmt);
                if (hr < 0)
                {
                    throw new NotSupportedException("The file could not be rendered.\nMedia type not currently supported.");
                }
                if ((pmt.formatType != FormatType.VideoInfo) || (pmt.formatPtr == IntPtr.Zero))
                {
                    throw new NotSupportedException("The sample grabber does not recognise the media type");
                }
                // The header is copied out now because pmt is freed in finally; FrameWidth and
                // FrameHeight read this copy.
                this.videoInfoHeader = (VideoInfoHeader) Marshal.PtrToStructure(pmt.formatPtr, typeof(VideoInfoHeader));
                // GetCurrentBuffer in CaptureFrame needs buffered samples, and turning one-shot
                // off lets the graph keep running after the first sample.
                hr = this.sampGrab.SetBufferSamples(true);
                DsError.ThrowExceptionForHR(hr);
                hr = this.sampGrab.SetOneShot(false);
                DsError.ThrowExceptionForHR(hr);
                this.SetupVideoWindow();
                hr = this.mediaCtrl.Run();
                DsError.ThrowExceptionForHR(hr);
                // Run followed by Pause shows the first frame and leaves the graph paused, while
                // the flags still read stopped as Dispose left them.
                this.mediaCtrl.Pause();
                if (this.Ready != null)
                {
                    this.Ready();
                }
            }
            catch (Exception exception)
            {
                if (this.Offline != null)
                {
                    this.Offline();
                }
                this.Dispose();
                throw exception;
            }
            finally
            {
                if (ppIn != null)
                {
                    Marshal.ReleaseComObject(ppIn);
                }
                ppIn = null;
                if (media != null)
                {
                    DsUtils.FreeAMMediaType(media);
                }
                media = null;
                if (pmt != null)
                {
                    DsUtils.FreeAMMediaType(pmt);
                }
                pmt = null;
            }
        }

        /// <summary>
        /// Duration above zero is the test used throughout for a loaded file. The timer watches for
        /// the end of playback.
        /// </summary>
        public void Play()
        {
            if (this.Duration.TotalSeconds > 0.0)
            {
                if (this.MediaPlaying != null)
                {
                    this.MediaPlaying();
                }
                this.mediaCtrl.Run();
                this.stopped = false;
                this.paused = false;
                this.playing = true;
                this.tmrEvents.Enabled = true;
            }
        }

        public void Pause()
        {
            if (this.Duration.TotalSeconds > 0.0)
            {
                if (this.Pausing != null)
                {
                    this.Pausing();
                }
                this.mediaCtrl.Pause();
                this.paused = true;
                this.playing = false;
                this.stopped = false;
            }
        }

        /// <summary>
        /// Seeks by an offset in seconds from the current position, e.g. at 12.5 s, Seek(-2.5)
        /// moves to 10 s. Without a graph it does nothing.
        /// </summary>
        public void Seek(double seconds)
        {
            if (this.graphBuilder != null)
            {
                ((IMediaPosition) this.graphBuilder).put_CurrentPosition(this.Position.TotalSeconds + seconds);
                // When the graph is not running, StopWhenReady cues the new position so its frame
                // is shown before the graph stops.
                if (this.paused || this.stopped)
                {
                    this.mediaCtrl.StopWhenReady();
                }
            }
        }

        /// <summary>
        /// Window coordinates are relative to the owner's client area, but Left and Top are
        /// relative to the panel's parent. The video therefore lines up with the panel only when
        /// pOwnerHandle is that parent's handle. The size is read once, so later panel resizes are
        /// not followed.
        /// </summary>
        public void SetupVideoWindow()
        {
            int hr = this.videoWindow.put_Owner(this.pOwnerHandle);
            DsError.ThrowExceptionForHR(hr);
            hr = this.videoWindow.put_WindowStyle(WindowStyle.Child | WindowStyle.ClipChildren);
            DsError.ThrowExceptionForHR(hr);
            this.videoWindow.SetWindowPosition(this.pnlPreview.Left, this.pnlPreview.Top, this.pnlPreview.ClientSize.Width, this.pnlPreview.ClientSize.Height);
            hr = this.videoWindow.put_Visible(OABool.True);
            DsError.ThrowExceptionForHR(hr);
        }

        public void Stop()
        {
            if (this.Duration.TotalSeconds > 0.0)
            {
                if (this.Stopping != null)
                {
                    this.Stopping();
                }
                this.mediaCtrl.Stop();
                // Seeking back by the current position returns to zero, so the next Play starts
                // from the beginning.
                this.Seek(-this.Position.TotalSeconds);
                this.stopped = true;
                this.playing = false;
                this.paused = false;
                this.tmrEvents.Enabled = false;
                this.mediaCtrl.StopWhenReady();
            }
        }

        private void tmrEvents_Tick(object sender, EventArgs e)
        {
            // Stop runs only when position equals duration exactly. The check runs every 100 ms
            // while the timer is enabled, and Pause leaves the timer running.
            if (this.Duration.TotalSeconds == this.Position.TotalSeconds)
            {
                this.Stop();
            }
        }

        // Properties
        public TimeSpan Duration
        {
            get
            {
                if (this.graphBuilder != null)
                {
                    double num;
                    ((IMediaPosition) this.graphBuilder).get_Duration(out num);
                    return TimeSpan.FromSeconds(num);
                }
                return TimeSpan.Zero;
            }
        }

        public long AvgFrameRate
        {
            get
            {
                if (this.graphBuilder == null)
                {
                    return Convert.ToInt64(this.mFrameRate);
                }
                int pAvgFrameRate = 0;
                // IQualProp is on the video renderer that Render added, not on the graph manager.
                IBaseFilter renderer;
                this.graphBuilder.FindFilterByName("Video Renderer", out renderer);
                ((IQualProp) renderer).get_AvgFrameRate(out pAvgFrameRate);
                // IQualProp reports frames per second times 100, and integer division drops the
                // fraction, so 2997 gives 29. Without a graph the MediaDet rate is rounded
                // instead, so 29.97 gives 30.
                return (pAvgFrameRate / 100L);
            }
        }

        public long CurrentFrame
        {
            get
            {
                if (this.graphBuilder == null)
                {
                    return 0L;
                }
                int pFramesDrawn = 0;
                IBaseFilter renderer;
                this.graphBuilder.FindFilterByName("Video Renderer", out renderer);
                ((IQualProp) renderer).get_FramesDrawn(out pFramesDrawn);
                return pFramesDrawn;
            }
        }

        public int FrameHeight
        {
            get
            {
                if (this.graphBuilder == null)
                {
                    return 0;
                }
                // The height comes from the grabber's connected format and is zero while no file
                // is loaded.
                return this.videoInfoHeader.BmiHeader.Height;
            }
        }

        public int FrameWidth
        {
            get
            {
                if (this.graphBuilder == null)
                {
                    return 0;
                }
                return this.videoInfoHeader.BmiHeader.Width;
            }
        }

        public bool Paused
        {
            get
            {
                return this.paused;
            }
        }

        public bool Playing
        {
            get
            {
                return this.playing;
            }
        }

        public TimeSpan Position
        {
            get
            {
                if (this.graphBuilder != null)
                {
                    double num;
                    ((IMediaPosition) this.graphBuilder).get_CurrentPosition(out num);
                    return TimeSpan.FromSeconds(num);
                }
                return TimeSpan.Zero;
            }
        }

        public bool Stopped
        {
            get
            {
                return this.stopped;
            }
        }

        // Fields
        private VideoInfoHeader videoInfoHeader;

        private Timer tmrEvents;

        private Panel pnlPreview;

        private IGraphBuilder graphBuilder = null;

        private IMediaControl mediaCtrl = null;

        private IMediaEvent mediaEvt = null;

        private ISampleGrabber sampGrab = null;

        private IBaseFilter source = null;

        private IVideoWindow videoWindow = null;

        private bool captureLock = false;

        private bool FixDIBtoBMP = false;

        private double mFrameRate = 0.0;

        private IntPtr pOwnerHandle = IntPtr.Zero;

        private bool playing = false;

        /// <summary>
        /// A new player starts in the stopped state.
        /// </summary>
        private bool stopped = true;

        private bool paused = false;

        // Nested Types
        public delegate void BitmapCaptureReady(Bitmap bmp);

        public delegate void PlayerStateDelegate();
    }
}
