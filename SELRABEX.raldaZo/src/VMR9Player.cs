using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DirectShowLib;

namespace SELRABEX.raldaZo {
    public class VMR9Player : IDisposable {
        #region Declarations
        /// <summary>
        /// realFrame is computed from the rendered average rate, and publishedFrame from the file's
        /// rate.
        /// </summary>
        public delegate void BitmapCaptureReady(Bitmap bmp, long realFrame, long publishedFrame);

        public event BitmapCaptureReady CaptureComplete;

        public delegate void PlayerStateDelegate();

        public event PlayerStateDelegate MediaPlaying;

        public event PlayerStateDelegate Pausing;

        public event PlayerStateDelegate Stopping;

        public event PlayerStateDelegate Ready;

        public event PlayerStateDelegate Offline;

        Timer tmrEvents;
        Panel pnlPreview;
        /// <summary>
        /// A null graphBuilder means no file is loaded, and most getters then return zero.
        /// </summary>
        IGraphBuilder graphBuilder = null;
        IMediaControl mediaCtrl = null;
        IVMRFilterConfig9 filterConfig = null;
        IVMRWindowlessControl9 videoWindow = null;
        IBaseFilter vmr = null;
        IVMRFilterConfig filterConfig7 = null;
        IVMRWindowlessControl videoWindow7 = null;
        /// <summary>
        /// True while a capture is in progress.
        /// </summary>
        bool captureLock = false;
        bool vmr7Mode = false;
        /// <summary>
        /// Frame rate read from the file by MediaDet. Dispose does not reset it, so AvgFrameRate
        /// returns it even when no graph exists.
        /// </summary>
        double mFrameRate = 0.0;
        IntPtr pOwnerHandle = IntPtr.Zero;
        bool playing = false;
        bool stopped = true;
        bool paused = false;
        #endregion

        #region Properties
        public bool Playing {
            get { return this.playing; }
        }
        public bool Stopped {
            get { return stopped; }
        }
        public bool Paused {
            get { return this.paused; }
        }
        public TimeSpan Position {
            get {
                if (this.graphBuilder != null) {
                    double seconds = 0;
                    (this.graphBuilder as IMediaPosition).get_CurrentPosition(out seconds);
                    return TimeSpan.FromSeconds(seconds);
                } else {
                    return TimeSpan.Zero;
                }
            }
        }
        public TimeSpan Duration {
            get {
                if (this.graphBuilder != null) {
                    double seconds = 0;
                    (this.graphBuilder as IMediaPosition).get_Duration(out seconds);
                    return TimeSpan.FromSeconds(seconds);
                } else {
                    return TimeSpan.Zero;
                }
            }
        }
        public double PublishedFrameRate {
            get {
                if (this.graphBuilder == null) {
                    return 0;
                } else {
                    // The file's rate is returned unrounded, so 29.97 stays 29.97 and 23.976
                    // stays 23.976.
                    return mFrameRate;
                }
            }
        }
        public long AvgFrameRate {
            get {
                if (this.graphBuilder == null) {
                    return Convert.ToInt64(mFrameRate);
                } else {
                    int frameRate;
                    if (!vmr7Mode)
                        (this.videoWindow as IQualProp).get_AvgFrameRate(out frameRate);
                    else
                        (this.videoWindow7 as IQualProp).get_AvgFrameRate(out frameRate);
                    // IQualProp reports the average rate in frames per second times 100, so 2997
                    // becomes 29 after integer division; the fraction is dropped.
                    return frameRate / 100;
                }
            }
        }
        public long CurrentPublishedFrame {
            get {
                if (this.graphBuilder == null) {
                    return 0;
                } else {
                    // For example, 10.5 s at a published rate of 30 gives frame 315.
                    return Convert.ToInt64(this.Position.TotalSeconds * this.PublishedFrameRate); ;
                }
            }
        }
        public long CurrentFrame {
            get {
                if (this.graphBuilder == null) {
                    return 0;
                } else {
                    // Uses the rendered rate, so this can differ from CurrentPublishedFrame when
                    // the renderer drops or repeats frames.
                    return Convert.ToInt64(this.Position.TotalSeconds * this.AvgFrameRate); ;
                }
            }
        }
        public int FrameHeight {
            get {
                if (this.graphBuilder == null) {
                    return 0;
                } else {
                    int height = 0;
                    int width, arWidth, arHeight;
                    // All four sizes are filled in, but only the height is used.
                    if (!vmr7Mode)
                        videoWindow.GetNativeVideoSize(out width, out height, out arWidth, out arHeight);
                    else
                        videoWindow7.GetNativeVideoSize(out width, out height, out arWidth, out arHeight);
                    return height;
                }
            }
        }
        public int FrameWidth {
            get {
                if (this.graphBuilder == null) {
                    return 0;
                } else {
                    int width = 0;
                    int height, arWidth, arHeight;
                    if (!vmr7Mode)
                        this.videoWindow.GetNativeVideoSize(out width, out height, out arWidth, out arHeight);
                    else
                        videoWindow7.GetNativeVideoSize(out width, out height, out arWidth, out arHeight);
                    return width;
                }
            }
        }
        #endregion

        #region Constructors
        public VMR9Player(Panel pnlPreview, IntPtr pHandle) {
            this.pnlPreview = pnlPreview;
            this.pOwnerHandle = pHandle;
            this.tmrEvents = new Timer();
            // The end of the media is checked every tenth of a second.
            this.tmrEvents.Interval = 100;
            this.tmrEvents.Tick += new EventHandler(tmrEvents_Tick);
        } 
        ~VMR9Player() {
            Dispose();
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Only graphBuilder and vmr are released, because mediaCtrl, videoWindow and filterConfig
        /// are casts of those same COM objects. The fields are null-checked, so calling this twice
        /// is harmless; PlayFile calls it first to drop any earlier graph.
        /// </summary>
        public void Dispose() {
            if (this.graphBuilder != null) {
                Marshal.ReleaseComObject(this.graphBuilder);
                this.graphBuilder = null;
            }
            this.mediaCtrl = null;
            if (this.vmr != null) {
                Marshal.ReleaseComObject(this.vmr);
                this.vmr = null;
            }
            this.videoWindow = null;
            this.filterConfig = null;

            this.videoWindow7 = null;
            this.filterConfig7 = null;

            this.stopped = true;
            this.paused = false;
            this.playing = false;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Any failure leaves mFrameRate at its previous value, which can be the rate of the last
        /// file that was opened.
        /// </summary>
        private void GetFileDetails(string file) {
            try {
                DexterLib.MediaDet mediaDet = new DexterLib.MediaDetClass();
                mediaDet.Filename = file;
                mediaDet.CurrentStream = 0;

                this.mFrameRate = mediaDet.FrameRate;
            } catch {
                // Fail silently
            }
        }
        /// <summary>
        /// Copies every field of the DirectShowLib header into the Win32 header.
        /// </summary>
        private void CopyBMIHeader32(ref Win32.BITMAPINFOHEADER bmih32, BitmapInfoHeader bmih) {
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
        /// <summary>
        /// Runs every 100 ms while playing and stops and rewinds once the position equals the
        /// duration. With no graph both values are zero, but Stop then does nothing because the
        /// duration is not positive.
        /// </summary>
        private void tmrEvents_Tick(object sender, EventArgs e) {
            if (this.Duration.TotalSeconds == this.Position.TotalSeconds)
                this.Stop();
        }
        /// <summary>
        /// nth counts from 1 among the pins of the given direction. The returned pin belongs to the
        /// caller and must be released; every other pin is released here. Returns null if EnumPins
        /// fails or there are fewer than nth matching pins.
        /// </summary>
        private IPin GetPin(int nth, IBaseFilter filter, PinDirection direction) {
            IEnumPins enumPins = null;
            IPin[] pins = new IPin[1];
            int hr = 0;
            int current = 0;
            int fetched = 0;

            hr = filter.EnumPins(out enumPins);
            if (hr < 0)
                return null;

            while (enumPins.Next(1, pins, out fetched) == 0) {
                if (pins[0] != null) {
                    PinDirection dir;
                    hr = pins[0].QueryDirection(out dir);
                    if (hr > -1 && dir == direction) {
                        current++;
                        if (current == nth) {
                            Marshal.ReleaseComObject(enumPins);
                            return pins[0];
                        }
                    }
                    Marshal.ReleaseComObject(pins[0]);
                }
            }

            Marshal.ReleaseComObject(enumPins);
            return null;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The graph is stopped before it is released, and the panel is invalidated so the last
        /// frame is cleared.
        /// </summary>
        public void ReleaseFile() {
            if (this.graphBuilder != null)
                this.mediaCtrl.Stop();
            Dispose();
            this.pnlPreview.Invalidate();
        }

        public void PlayFile(string sFile) {
            // Procedure is : Create Filter Graph > Create VMR > Attach Window > 
            //  Position Window > Add to Graph > Render file > Run, then Pause
            int hr = 0;
            AMMediaType media = null;
            IPin pin = null;

            // Releases any graph from an earlier file before building a new one.
            Dispose();
            try {
                // Get the graphbuilder object
                this.graphBuilder = (IGraphBuilder)new FilterGraph();
                if (this.graphBuilder == null)
                    throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo FilterGraph.");
                this.mediaCtrl = (IMediaControl)graphBuilder;

                // Retrieve File Attributes
                GetFileDetails(sFile);

                // Try VMR9
                if (!vmr7Mode) {
                    // Creating VMR9 throws when it is not registered, and that exception is what
                    // switches to VMR7. vmr7Mode is never set back to false, so every later file
                    // in this instance also uses VMR7.
                    try {
                        this.vmr = (IBaseFilter)new VideoMixingRenderer9();
                    } catch {
                        vmr7Mode = true;
                    }
                    // No VMR9, fall back to VMR7
                    if (vmr == null)
                        vmr7Mode = true;
                }
                if (vmr7Mode) {
                    this.vmr = (IBaseFilter)new VideoMixingRenderer();
                    if (vmr == null)
                        throw new NotSupportedException("DirectShow or DirectX Not Installed or Damaged.\\nNo VMR.");
                }

                // Set the filter config
                if (!vmr7Mode)
                    this.filterConfig = (IVMRFilterConfig9)vmr;
                else
                    this.filterConfig7 = (IVMRFilterConfig)vmr;

                // Only 1 video stream, please.
                if (!vmr7Mode)
                    hr = this.filterConfig.SetNumberOfStreams(1);
                else
                    hr = this.filterConfig7.SetNumberOfStreams(1);
                if (hr < 0)
                    throw new GenericDSException("Could not set VMR stream count.\n\n" + DsError.GetErrorText(hr));

                // Set windowless mode
                if (!vmr7Mode)
                    hr = this.filterConfig.SetRenderingMode(VMR9Mode.Windowless);
                else
                    hr = this.filterConfig7.SetRenderingMode(VMRMode.Windowless);
                if (hr < 0)
                    throw new GenericDSException("Could not set VMR to windowless rendering mode.\n\n" + DsError.GetErrorText(hr));

                // Get the windowless control
                if (!vmr7Mode)
                    videoWindow = (IVMRWindowlessControl9)this.vmr;
                else
                    videoWindow7 = (IVMRWindowlessControl)this.vmr;
                // Set the clipping window
                if (!vmr7Mode)
                    hr = videoWindow.SetVideoClippingWindow(this.pnlPreview.Handle);
                else
                    hr = videoWindow7.SetVideoClippingWindow(this.pnlPreview.Handle);
                if (hr < 0)
                    throw new GenericDSException("Could not set VMR clipping window.\n\n" + DsError.GetErrorText(hr));

                // Position the video window in client co-ords
                DsRect vidRect = new DsRect(pnlPreview.ClientRectangle);
                if (!vmr7Mode)
                    hr = videoWindow.SetVideoPosition(new DsRect(), vidRect);
                else
                    hr = videoWindow7.SetVideoPosition(new DsRect(), vidRect);
                if (hr < 0)
                    throw new GenericDSException("Could not set VMR video surface position.\n\n" + DsError.GetErrorText(hr));

                // Set Aspect Ratio
                if (!vmr7Mode)
                    hr = videoWindow.SetAspectRatioMode(VMR9AspectRatioMode.None);
                else
                    hr = videoWindow7.SetAspectRatioMode(VMRAspectRatioMode.None);
                if (hr < 0)
                    throw new GenericDSException("Could not set VMR aspect ratio.\n\n" + DsError.GetErrorText(hr));

                // Add the VMR to the graph
                hr = this.graphBuilder.AddFilter(vmr, "vmr");
                DsError.ThrowExceptionForHR(hr);

                // Let DirectShow do its magic to connect all the rest of the pins together
                hr = this.graphBuilder.RenderFile(sFile, null);
                DsError.ThrowExceptionForHR(hr);

                // Add our graph to the running object table, which will allow
                // the GraphEdit application to "spy" on our graph
                DsROTEntry rot = new DsROTEntry(graphBuilder);

                // Start the graph
                hr = this.mediaCtrl.Run();
                DsError.ThrowExceptionForHR(hr);

                // Running and then pausing cues the graph so the first frame is shown. Playing,
                // Paused and Stopped are not updated here, so Stopped stays true from Dispose
                // until Play or Pause is called.
                hr = this.mediaCtrl.Pause();

                // Ready is raised only after the graph has been built and cued. Every failure path
                // raises Offline instead and then disposes.
                if (Ready != null) Ready();
            } catch (UnauthorizedAccessException ua) {
                // Render File Failed, No File Access
                if (Offline != null) Offline();
                this.Dispose();
                MessageBox.Show("Could not open the file.\nFile locked, Unsupported or Access Denied.\n\n" + ua.Message);
            } catch (COMException ce) {
                // Handle render fails for missing codecs or unsupported types (WMV, MOV, 3GP etc)
                if (Offline != null) Offline();
                this.Dispose();
                throw new NotSupportedException("A COM error occured whilst trying to use DirectShow and DirectX.  This error is external to this software, and cannot be resolved by this software.\n\nPlease ensure that DirectShow, DirectX 9+ and Direct Draw are installed on your system and fully functional.\nChanging video card hardware acceleration settings to full may resolve any issues.\n\nIf available more information follows:\n\n" + Win32.GetVFWError(ce.ErrorCode));
            } catch (Exception e) {
                // Some other exception occured
                if (Offline != null) Offline();
                this.Dispose();
                throw e;
            } finally {
                if (media != null)
                    DsUtils.FreeAMMediaType(media);
                media = null;

                if (pin != null)
                    Marshal.ReleaseComObject(pin);
                pin = null;
            }
        }
        /// <summary>
        /// Moves relative to the current position, so a negative value moves back. When paused or
        /// stopped, StopWhenReady lets the renderer show the frame at the new position and then
        /// leaves the graph stopped.
        /// </summary>
        public void Seek(double seconds) {
            if (this.graphBuilder != null) {
                double currentPosition = 0.0;
                (this.graphBuilder as IMediaPosition).get_CurrentPosition(out currentPosition);
                (this.graphBuilder as IMediaPosition).put_CurrentPosition(currentPosition + seconds);
                if (this.paused || this.stopped)
                    this.mediaCtrl.StopWhenReady();
            }
        }
        /// <summary>
        /// Sets an absolute position in seconds from the start, unlike Seek, which is relative.
        /// </summary>
        public void SetPosition(double seconds) {
            if (this.graphBuilder != null) {
                (this.graphBuilder as IMediaPosition).put_CurrentPosition(seconds);
                if (this.paused || this.stopped)
                    this.mediaCtrl.StopWhenReady();
            }
        }
        /// <summary>
        /// Does nothing unless a file with a positive duration is loaded. Pausing is raised before
        /// the graph changes state.
        /// </summary>
        public void Pause() {
            if (this.Duration.TotalSeconds > 0.0) {
                if (this.Pausing != null) this.Pausing();
                this.mediaCtrl.Pause();
                this.paused = true;
                this.playing = false;
                this.stopped = false;
            }
        }
        /// <summary>
        /// Rewinds to zero and disables the end-of-media timer.
        /// </summary>
        public void Stop() {
            if (this.Duration.TotalSeconds > 0.0) {
                if (this.Stopping != null) this.Stopping();
                this.mediaCtrl.Stop();
                (this.graphBuilder as IMediaPosition).put_CurrentPosition(0.0);
                this.stopped = true;
                this.playing = false;
                this.paused = false;
                this.tmrEvents.Enabled = false;
                // In WM Encoder running a preview window shows something strange
                // so stop the playback after a split second.
                this.mediaCtrl.StopWhenReady();
            }
        }
        /// <summary>
        /// In windowless mode the VMR does not paint by itself, so the host calls this when the
        /// panel needs repainting. VMR9 is tried first; VMR7 is used only when there is no VMR9
        /// control. Each GetDC is paired with a ReleaseDC.
        /// </summary>
        public void RepaintVideo() {
            IntPtr hdc, hdcOfCtrl;
            if (this.videoWindow != null) {
                hdc = IntPtr.Zero;
                hdc = Win32.GetDC(this.pnlPreview.Handle.ToInt32());
                if (hdc != IntPtr.Zero) {
                    try {
                        this.videoWindow.RepaintVideo(this.pnlPreview.Handle, hdc);
                    } catch {
                        // Do nothing, just suppress exception
                    }
                }
                Win32.ReleaseDC(this.pnlPreview.Handle.ToInt32(), hdc);
                if (hdc != IntPtr.Zero)
                    hdc = IntPtr.Zero;
            } else if (this.videoWindow7 != null) {
                hdcOfCtrl = IntPtr.Zero;
                hdcOfCtrl = Win32.GetDC(this.pnlPreview.Handle.ToInt32());
                if (hdcOfCtrl != IntPtr.Zero) {
                    try {
                        this.videoWindow7.RepaintVideo(this.pnlPreview.Handle, hdcOfCtrl);
                    } catch {
                        // Do nothing, just suppress exception
                    }
                }
                Win32.ReleaseDC(this.pnlPreview.Handle.ToInt32(), hdcOfCtrl);
                if (hdcOfCtrl != IntPtr.Zero)
                    hdcOfCtrl = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Enables the timer so that reaching the end of the media stops and rewinds playback.
        /// </summary>
        public void Play() {
            if (this.Duration.TotalSeconds > 0.0) {
                if (this.MediaPlaying != null) this.MediaPlaying();
                this.mediaCtrl.Run();
                this.stopped = false;
                this.paused = false;
                this.playing = true;
                this.tmrEvents.Enabled = true;
            }
        }
        /// <summary>
        /// captureLock makes a nested call return without doing anything, for example from a
        /// CaptureComplete handler. GetCurrentImage returns one CoTaskMem block holding a
        /// BITMAPINFOHEADER followed by the pixels, and this method must free that block.
        /// </summary>
        [STAThread]
        public void CaptureFrame() {
            if (!this.captureLock) {
                if (this.Duration.TotalSeconds > 0.0) {
                    this.captureLock = true;

                    int hr = 0;
                    IntPtr bufferData = IntPtr.Zero;
                    IntPtr unmanagedMemory = IntPtr.Zero;
                    Bitmap bmp = null;
                    BitmapInfoHeader bmih = new BitmapInfoHeader();

                    try {
                        if (!vmr7Mode)
                            hr = this.videoWindow.GetCurrentImage(out bufferData);
                        else
                            hr = this.videoWindow7.GetCurrentImage(out bufferData);
                        DsError.ThrowExceptionForHR(hr);

                        bmih = (BitmapInfoHeader)Marshal.PtrToStructure(bufferData, typeof(BitmapInfoHeader));

                        if (IntPtr.Size == 32)
                            unmanagedMemory = new IntPtr(bufferData.ToInt32() + bmih.Size);
                        else
                            unmanagedMemory = new IntPtr(bufferData.ToInt64() + bmih.Size);

                        bmp = new Bitmap(bmih.Width, bmih.Height, PixelFormat.Format32bppRgb);
                        BitmapData data = bmp.LockBits(
                            new Rectangle(0, 0, bmih.Width, bmih.Height),
                            System.Drawing.Imaging.ImageLockMode.WriteOnly,
                            PixelFormat.Format32bppRgb);

                        // The byte count comes from the header. For example, a 640x480 32-bit
                        // image is 640*480*4 = 1,228,800 bytes, which is 2,560 bytes per row, the
                        // same layout as Format32bppRgb.
                        for (int i = 0; i < bmih.ImageSize; i++) {
                            byte b = Marshal.ReadByte(unmanagedMemory, i);
                            Marshal.WriteByte(data.Scan0, i, b);
                        }

                        bmp.UnlockBits(data);

                        // The block is freed as soon as the pixels are copied, and the pointer is
                        // zeroed so the finally block does not free it a second time.
                        Marshal.FreeCoTaskMem(bufferData);
                        bufferData = IntPtr.Zero;
                        unmanagedMemory = IntPtr.Zero;
                        // The DIB rows are stored bottom-up, so the image is flipped vertically.
                        // The handler then receives a separate copy of the bitmap, and the local
                        // one is disposed here.
                        bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);

                        // We got a good bitmap so call the event handler
                        if (this.CaptureComplete != null)
                            this.CaptureComplete(new Bitmap(bmp), this.CurrentFrame, this.CurrentPublishedFrame);

                        // Dispose the local bitmap
                        bmp.Dispose();
                    } catch (Exception e) {
                        throw e;
                    } finally {
                        // The pixel pointer lies inside the image buffer and is not freed on its own
                        unmanagedMemory = IntPtr.Zero;

                        if (bufferData != IntPtr.Zero)
                            Marshal.FreeCoTaskMem(bufferData);
                        bufferData = IntPtr.Zero;

                        GC.Collect();

                        // Release the lock pending a new capture frame request
                        this.captureLock = false;
                    }
                }
            }
        }
        #endregion
    }
}
