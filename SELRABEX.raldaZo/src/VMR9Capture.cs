namespace SELRABEX.raldaZo
{
    using System;
    using Microsoft.Win32;
    using System.Collections;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using DirectShowLib;
    using DirectShowLib.GDCL;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Xml.Serialization;

	public class VMR9Capture : IDisposable
	{
		#region Constants
		/// <summary>
		/// The largest long value, used as a stream start time that is never reached. See the
		/// StartAt calls on the capture pin.
		/// </summary>
		const long NEVER = 9223372036854775807;  // 2^63 - 1
		#endregion

		#region Object Variables
		VideoInfoHeader videoInfoHeader;
		DsROTEntry previewRot, captureRot;

		IGraphBuilder graphBuilder = null, graphBuilderPreview = null;
        IMediaControl mediaCtrl = null, mediaCtrlPreview = null;
        IVMRFilterConfig9 filterConfig = null;
		IVMRFilterConfig filterConfig7 = null;
		IVMRWindowlessControl videoWindow7 = null;
		IVMRWindowlessControl9 videoWindow = null;
		IBaseFilter vmr = null, theDevice = null, theCompressor = null, mux = null;
		ICaptureGraphBuilder2 captureGraphBuilder = null, captureGraphBuilderPreview = null;
		IGMFBridgeController bridge = null;
		IBaseFilter sourceGraphSinkFilter = null, captureGraphSourceFilter = null;
		bool captureLock = false;
		bool vmr7Mode = false;
		IntPtr pOwnerHandle = IntPtr.Zero;
		bool previewing = false;

		ArrayList alSafeCompressors = new ArrayList();
		//Sense Key Skip variables
		long pausedDropped = 0;
		long pausedFrames = 0;
		long frameOffset = 0;
		long droppedOffset = 0;
		#endregion

		#region Class Variables
		string compressorName = "";
		string deviceName = "";
		bool recording = false;
		bool stopped = true;
		bool paused = false;
		Panel pnlPreview;
		Timer tmrWatcher;
		string sFile;

		//Bad Hack to detect out of space
		long LastFramesCaptured = 0;
		long LastTempFileSize = 0;
		bool bQualityDisplayed = false;

		public delegate void CallBack(string strVal);
		public delegate void CallBackNoParam();
		public delegate System.Collections.ArrayList CallBackUpdate(ref string device, ref string compressor);
		public delegate void BitmapCaptureReady(Bitmap bmp, long realFrame, long publishedFrame);
		public delegate void PlayerStateDelegate();
		BitmapCaptureReady captureComplete;
		private PlayerStateDelegate mediaRecording, pausing, stopping, ready, offline;
		public event BitmapCaptureReady CaptureComplete
		{
			add { captureComplete += value; }
			remove { captureComplete -= value; }
		}
		public event PlayerStateDelegate MediaRecording
		{
			add { mediaRecording += value; }
			remove { mediaRecording -= value; }
		}
		public event PlayerStateDelegate Pausing
		{
			add { pausing += value; }
			remove { pausing -= value; }
		}	
		public event PlayerStateDelegate Stopping
		{
			add { stopping += value; }
			remove { stopping -= value; }
		}	
		public event PlayerStateDelegate Ready
		{
			add { ready += value; }
			remove { ready -= value; }
		}	
		public event PlayerStateDelegate Offline
		{
			add { offline += value; }
			remove { offline -= value; }
		}
		#endregion

		#region Class Properties
		public string CompressorName
		{
			get {if (compressorName == "") return("None"); else return(compressorName);}
		}
		public string DeviceName
		{
			get {return(deviceName);}
		}

		public bool Recording
		{
			get{ return recording; }
		}

		public bool Stopped
		{
			get{ return stopped; }
		}

		public bool Paused
		{
			get{ return paused; }
		}

		/// <summary>
		/// Returns the length of the video recorded
		/// </summary>
		public TimeSpan Position
		{
			get
			{
				double dPosition;
				
				// Reads the recording graph's position in seconds, so this is zero outside a
				// recording.
				if((graphBuilder != null) && (recording))
				{
					(graphBuilder as IMediaPosition).get_CurrentPosition(out dPosition); 
					return (TimeSpan.FromSeconds(dPosition));
				}
				else return (TimeSpan.Zero);
			}
		}


		/// <summary>
		/// Returns the number of dropped frames relative to the last
		/// successful call to Record();
		/// </summary>
		public long DroppedVideoFrames
		{
			get
			{
				// While paused, this returns the snapshot taken in Pause, because the raw device
				// counts keep rising. It is 0 outside a recording.
				if (paused) return (pausedDropped); 
				else if (recording)	return (RealFrame(true) - droppedOffset);
				else return (0);
			}
		}

		/// <summary>
		/// Returns the number of captured frames relative to the last
		/// successful call to Record();
		/// </summary>
		public long CapturedVideoFrames
		{
			get
			{
				// Same rules as DroppedVideoFrames: a snapshot while paused, raw count minus
				// offset while recording, 0 otherwise.
				if (paused) return (pausedFrames); 
				else if (recording)	return (RealFrame(false) - frameOffset);
				else return (0);
			}
		}
	
		/// <summary>
		/// Returns the Average Frame rate of captured video 
		/// relative to the last successful call to Record();
		/// </summary>
		public long AvgFrameRate
		{
			get
			{
				// Example: 750 captured frames over 30 seconds of graph time gives 25.
				if ((captureGraphBuilder != null) && (recording) && (Position.TotalSeconds > 0))
					return(Convert.ToInt64(CapturedVideoFrames / Position.TotalSeconds));
				else
					return(0);
			}
		}

		/// <summary>
		/// Returns the Current Frame relative to the last successfull
		/// call to Record
		/// </summary>
		public long CurrentFrame
		{
			get
			{
				// Counts every frame the device produced since Record, whether delivered or
				// dropped. 400 captured plus 5 dropped is frame 405.
				if ((captureGraphBuilder != null) && (recording))
					return(Convert.ToInt64(CapturedVideoFrames + DroppedVideoFrames));
				else
					return(0);
			}
		}

		/// <summary>
		/// Returns Height of video..
		/// </summary>
		public int FrameHeight
		{
			get
			{
				if (graphBuilder == null) return 0;
				else return videoInfoHeader.BmiHeader.Height;
			}
		}

		/// <summary>
		/// Returns Width of video..
		/// </summary>
		public int FrameWidth
		{
			get
			{
				if (graphBuilder == null) return 0;
				else return videoInfoHeader.BmiHeader.Width;
			}
		}
		#endregion

		#region Constructor and Destructor
		public VMR9Capture(Panel pnlPreview, IntPtr pHandle)
		{
			// The panel receives the video, and the owner handle parents the property pages. The
			// preview is built before the constructor returns.
			this.pnlPreview = pnlPreview;
			pOwnerHandle = pHandle;
			tmrWatcher = new Timer();
			// The checks in tmrWatcher_Tick depend on this 5000 ms period when they talk about
			// five seconds and 15 frames.
			tmrWatcher.Interval = 5000;
			tmrWatcher.Tick += new EventHandler(tmrWatcher_Tick);
			tmrWatcher.Enabled = true;

			Load();

			if(DeviceName == "")
			{
				ArrayList captureDevices = CaptureDevices();
				//Set the first found device as the capture device 
				if (captureDevices.Count > 0)
					ChangeDevice(captureDevices[0].ToString());
			}

			// With no saved list for this device, the user may run a full compressor scan, which
			// tears down and rebuilds the graph.
			if (theDevice != null)
				if(!LoadCompressionList(ref alSafeCompressors))
					if(!LoadCompressionList(ref alSafeCompressors)) //dirty hack to hopefully reload after xml data file has to create a 2nd instance
					{
						if (MessageBox.Show("No verified compressor list exists for this device.\nOne should be generated now.\nThis could take several seconds to several minutes depending on driver performance.\nIt is highly recommended that you continue.\nContinue?","Verify Compressors?",MessageBoxButtons.YesNo) == DialogResult.Yes)
							ReScanCompressors();
					}
			
			
			try 
			{
				if (DeviceName == "") throw new DeviceNotReadyException("No Compatible Capture Device Found!");
				// Preview shows its own message for device and graph errors and leaves previewing
				// false, so one retry follows.
				Preview();
				
				if (!previewing) 
					Preview();

				if (ready != null) ready.Invoke(); //Notify we are ready to go
			} 
			catch(DeviceNotReadyException ex)
			{
				MessageBox.Show(ex.Message);
			}
			catch(Exception ex)
			{
				throw(ex);
			}
		}

		~VMR9Capture()
		{
			Dispose();
		}

		/// <summary>
		/// Releases both graphs, the renderer, device, compressor, bridge filters and ROT entries,
		/// and clears the names. The registry settings are left in place, so a new instance reloads
		/// them. Also called from the finalizer.
		/// </summary>
		public void Dispose()
		{
			//Destroy Preview
			if (graphBuilder != null) 
			{
				(graphBuilder as IMediaControl).Stop();
				Marshal.ReleaseComObject( graphBuilder ); graphBuilder = null;
			}
			mediaCtrl = null;
			if (vmr != null) {Marshal.ReleaseComObject( vmr ); vmr = null;}
			videoWindow = null;
			filterConfig = null;
			videoWindow7 = null;
			filterConfig7 = null;

			if (captureGraphBuilder != null) 
			{
				Marshal.ReleaseComObject( captureGraphBuilder ); 
				captureGraphBuilder = null;
			}

			//Release and zero DirectShow interfaces
			stopped = true;
			paused = false;
			recording = false;
			previewing = false;
			if (theDevice != null) {Marshal.ReleaseComObject( theDevice ); theDevice = null;}
			if (theCompressor != null) {Marshal.ReleaseComObject( theCompressor ); theCompressor = null;}

			if (captureGraphBuilderPreview != null) 
			{
				Marshal.ReleaseComObject( captureGraphBuilderPreview ); 
				captureGraphBuilderPreview = null;
			}
			if (graphBuilderPreview != null) 
			{
				Marshal.ReleaseComObject( graphBuilderPreview ); 
				graphBuilderPreview = null;
				mediaCtrlPreview = null;
			}

			if (captureGraphSourceFilter != null) 
			{
				Marshal.ReleaseComObject( captureGraphSourceFilter ); 
				captureGraphSourceFilter = null;
			}
			if (sourceGraphSinkFilter != null) 
			{
				Marshal.ReleaseComObject( sourceGraphSinkFilter ); 
				sourceGraphSinkFilter = null;
			}
			if (captureRot != null)
			{
				captureRot.Dispose();
				captureRot = null;
			}
			if (previewRot != null)
			{
				previewRot.Dispose();
				previewRot = null;
			}
			if (mux != null) Marshal.ReleaseComObject(mux);
			mux = null;
			deviceName = "";
			compressorName = "";
		}
		#endregion

		#region Class Policy

		private bool DeviceConnected(string deviceName)
		{
			return(CaptureDevices().Contains(deviceName));
		}

		/// <summary>
		/// Used to compute the real frame rate.
		/// </summary>
		/// <returns>Returns -1 if error.</returns>
		private long RealFrame(bool dropped)
		{
			// Reads the device's cumulative captured or dropped counter through the recording
			// capture graph builder. Returns -1 when the interface is not found or the count
			// fails, and 0 when no recording builder exists. Callers subtract the offsets from
			// these raw values.
			int hr = 0;
			object o;
			IAMDroppedFrames df;

			//Safety Check
			if (captureGraphBuilder != null)
			{
				int numFramesTotal = 0;
				Guid cat = FindDirection.DownstreamOnly;
				Guid med = PropSetID.DroppedFrames;
				Guid iid = typeof(IAMDroppedFrames).GUID;
	
				hr = captureGraphBuilder.FindInterface(
						cat,
						med,
						theDevice,  //the capture device
						iid,
						out o);

				if (hr == 0)
				{
					df = o as IAMDroppedFrames;
					if (dropped)
						hr = df.GetNumDropped( out numFramesTotal);
					else
						hr = df.GetNumNotDropped( out numFramesTotal);
				}

				if (hr != 0)
					numFramesTotal = -1;

				return numFramesTotal;
			}
			else return (0);
		}

		/// <summary>
		/// NOT USED
		/// </summary>
		private void CopyBMIHeader32(ref Win32.BITMAPINFOHEADER bmih32, BitmapInfoHeader bmih)
		{
			bmih32.biBitCount			= bmih.BitCount;
			bmih32.biClrImportant		= bmih.ClrImportant;
			bmih32.biClrUsed			= bmih.ClrUsed;
			bmih32.biCompression		= bmih.Compression;
			bmih32.biHeight				= bmih.Height;
			bmih32.biPlanes				= bmih.Planes;
			bmih32.biSize				= bmih.Size;
			bmih32.biSizeImage			= bmih.ImageSize;
			bmih32.biWidth				= bmih.Width;
			bmih32.biXPelsPerMeter		= bmih.XPelsPerMeter;
			bmih32.biYPelsPerMeter		= bmih.YPelsPerMeter;

		}

		private void tmrEvents_Tick(object sender, EventArgs e)
		{	
			//not used anymore
		}

		//*********************************
		// Verifies i a compressor connects
		//*********************************
		private bool CompressorConnects(IBaseFilter filter,string sFilterName)
		{
			int hr = 0;
			IFileSinkFilter fsiSink		= null;
			bool success = false;
			DsGuid fileFilter = new DsGuid();

			// Tearing down the graph also stops the preview and releases theDevice. Load recreates
			// the device so it can be added to the test graph. Callers must rebuild the preview
			// afterwards.
			DestroyGraph();
			Load();

			try 
			{  
				//Graph Builder
				graphBuilder = (IGraphBuilder) new FilterGraph();
				if( graphBuilder == null ) throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo FilterGraph.");
				
                //Capture Graph Builder
                captureGraphBuilder = (ICaptureGraphBuilder2) new CaptureGraphBuilder2();
				if(captureGraphBuilder == null) throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo CaptureGraph.");

				hr = captureGraphBuilder.SetFiltergraph( graphBuilder );
				DsError.ThrowExceptionForHR(hr);
                                       
				hr = graphBuilder.AddFilter(theDevice, "source filter");
				DsError.ThrowExceptionForHR(hr);

				hr = graphBuilder.AddFilter(filter, "compressor filter");
				DsError.ThrowExceptionForHR(hr);

				//Seems to craash most codecs else, even ICST handler
				
				hr = captureGraphBuilder.SetOutputFileName(MediaSubType.Avi,"dummy.avi", out mux, out fsiSink );
				DsError.ThrowExceptionForHR(hr);
	
				// Success only means the device capture pin, the compressor and the AVI mux could
				// all be connected. The graph is never run, and any exception counts as an
				// incompatible compressor.
				hr = captureGraphBuilder.RenderStream(PinCategory.Capture, null, theDevice, filter, mux);
				DsError.ThrowExceptionForHR(hr);
			
				success = true;
			}
			catch
			{
				success = false;
			}
			finally
			{
				if (fsiSink != null) Marshal.ReleaseComObject( fsiSink ); fsiSink = null;
				DestroyGraph();
			}
			return(success);
		}

		//************************
		// Verifies filter support
		//************************
		private bool FilterSupports(int nth, IBaseFilter filter, PinDirection direction, Guid mt, Guid mst)
		{
			// Returns true as soon as one media type of the nth pin matches both the major type
			// and the subtype. Each enumerated type is freed.
			IPin pin = GetPin(nth ,filter ,direction );
			IEnumMediaTypes pinMTs		= null;
			AMMediaType[] mediaTypes	= new AMMediaType[1];
			int hr;
			int iFetched				= 0;
			bool success				= false;
			
			//Safety Check
			if (pin == null) return false;

			//Get the available Format types
			hr = pin.EnumMediaTypes(out pinMTs);
			if (hr < 0) return false;
 
			while (pinMTs.Next(1 , mediaTypes, out iFetched) == 0)
			{
				success = true;
				if (mediaTypes[0] != null)
				{
					if (mediaTypes[0].majorType != mt) success = false;
					if (mediaTypes[0].subType != mst) success = false;
				}
				else success = false;

				if (mediaTypes[0] != null) DsUtils.FreeAMMediaType(mediaTypes[0]);
				if (success) { break; }
			}

			Marshal.ReleaseComObject(pinMTs);
			return (success);
		}

		//********************
		// Finds the nth pin
		//********************
		private IPin GetPin(int nth, IBaseFilter filter, PinDirection direction)
		{
			// nth counts from 1 among pins of the given direction only. The returned pin is the
			// caller's to release; every other pin is released here.
			IEnumPins	enumPins	= null;
			IPin[] pins				= new IPin[1];
			int hr					= 0;
			int i					= 0;
			int iFetched			= 0;

			//get pin enum 
			try
			{
				hr = filter.EnumPins(out enumPins);
			}
			catch 
			{
				hr = -1;
			}

			if (hr < 0) return (null);

			while (enumPins.Next(1, pins, out iFetched)==0)
			{
				if(pins[0] != null)
				{
					PinDirection pindir;
					hr = pins[0].QueryDirection(out pindir);
					if (hr > -1 && pindir == direction)
					{
						i++;
						if(i == nth) 
						{
							Marshal.ReleaseComObject(enumPins);
							return(pins[0]);
						}
					}
					Marshal.ReleaseComObject(pins[0]);
				}
			}
			//not found
			Marshal.ReleaseComObject(enumPins);
			return(null);
		}

		//*************************
		// Finds the nth pin (ext)
		//*************************
		private IPin GetPin(int nth, IBaseFilter filter, PinDirection direction, Guid category)
		{
			// Same as the overload above, but the pin must also match the pin category.
			IEnumPins	enumPins	= null;
			IPin[] pins				= new IPin[1];
			int hr					= 0;
			int i					= 0;
			int iFetched			= 0;

			//get pin enum 
			try
			{
				hr = filter.EnumPins(out enumPins);
			}
			catch 
			{
				hr = -1;
			}

			if (hr < 0) return (null);

			while (enumPins.Next(1, pins, out iFetched)==0)
			{
				if(pins[0] != null)
				{
					PinDirection pindir;
					hr = pins[0].QueryDirection(out pindir);
					if (hr > -1 && pindir == direction && category == DsUtils.GetPinCategory(pins[0]))
					{
						i++;
						if(i == nth) 
						{
							Marshal.ReleaseComObject(enumPins);
							return(pins[0]);
						}
					}
					Marshal.ReleaseComObject(pins[0]);
				}
			}
			//not found
			Marshal.ReleaseComObject(enumPins);
			return(null);
		}

		//************************************
		// Finds out what capture devices are 
		// attached
		//************************************
		private ArrayList CaptureDevices()
		{
			ArrayList retval	= new ArrayList();

			foreach (DsDevice dev in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice))
				retval.Add(dev.Name);

			return(retval);
		}

		//************************************
		// Finds out what Video Compressors are 
		// attached
		//************************************
		private ArrayList VideoCompressors()
		{
			ArrayList retval	= new ArrayList();

			// "None" is always the first entry, so the settings list always offers recording
			// without a compressor.
			retval.Add("None");
			foreach(DsDevice dev in DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory))
				retval.Add(dev.Name);

			return(retval);
		}

		//************************************
		// Does a thorough test of all the 
		// installed compressors
		//************************************
		private ArrayList CleanCompressors()
		{
			ArrayList retval = new ArrayList();
			IBaseFilter CompObj = null;
			bool bSuccess;
			
			MessageBox.Show("During this operation I may appear to stop responding and various icons may appear on the taskbar.\nPlease wait patiently until I have finished.");

			// "None" always counts as verified. Every installed compressor is then test-connected
			// in turn, which can take minutes and may show driver windows.
			retval.Add("None");
			foreach(DsDevice dev in DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory))
			{
				bSuccess = true;
				//Create Compressor on the fly...
				CompObj = CreateFilter(FilterCategory.VideoCompressorCategory,dev.Name);
				if (CompObj == null) 
					bSuccess = false;

                //Test Frame Accurate Getting/Putting for the Sense Key 
                bSuccess = CompressorConnects(CompObj, new string(dev.Name.ToCharArray()));

				if (bSuccess) retval.Add(dev.Name);
				if (CompObj != null) Marshal.ReleaseComObject(CompObj);
				CompObj = null;
			}
			return(retval);
		}
		#endregion

		#region Public Policy
		//***********************
		// Is this operational?
		//***********************
		public bool IsReady()
		{
			if (previewing && captureGraphBuilderPreview != null) 
				return true;

			return false;
		}

		//*****************************
		// Scan Compressors Filters for 
		// Verified Filters
		//*****************************
		public void ReScanCompressors()
		{
			try 
			{
				// Thrown and caught below so the user sees the message. A missing device returns
				// silently.
				if (recording) throw new InvalidOperationException("Please stop the recording operation before performing a compressor scan.");
				if (offline != null) offline.Invoke();
				DestroyGraph();
				Load();
				
				if(DeviceName == "")
				{
					ArrayList captureDevices = CaptureDevices();
					//Set the first found device as the capture device 
					if (captureDevices.Count > 0)
						ChangeDevice(captureDevices[0].ToString());
				}

				if (DeviceName == "") throw new DeviceNotReadyException("No Compatible Capture Device Found!");
				alSafeCompressors.Clear();
				
				alSafeCompressors = CleanCompressors();
				SaveCompressionList(alSafeCompressors);
				Preview();
				if (ready != null) ready.Invoke(); //Notify we are ready to go
			} 
			catch(DeviceNotReadyException)
			{
				return;
			}
			catch(InvalidOperationException ex)
			{
				MessageBox.Show(ex.Message);
			}
			catch(Exception ex)
			{
				throw(ex);
			}
		}												  

		//****************************
		// Shows the settings dialog
		//****************************
		public void ShowSettings()
		{
			frmVMR9CapSettings frmSettings = null;
			bool bNoDevice;

			bNoDevice = theDevice == null;
			frmSettings = new frmVMR9CapSettings(CaptureDevices(),
				VideoCompressors(),
				new CallBack(ChangeDevice),
				new CallBack(ChangeCompressor),
				new CallBackNoParam(DisplayDeviceProps),
				new CallBackNoParam(DisplayCompressionProps),
				new CallBackUpdate(ProvideUpdate),
				DeviceName,CompressorName);
			
			frmSettings.ShowDialog();

			// If there was no device before the dialog and one exists now, the preview is built
			// for the first time.
			if (bNoDevice && CaptureDevices().Count > 0)
			{
				//Could not preview, retry 
				try 
				{
					Preview();
					if (ready != null) ready.Invoke(); //Notify we are ready to go
				} 
				catch(DeviceNotReadyException ex)
				{
					MessageBox.Show(ex.Message);
				}
				catch(Exception ex)
				{
					throw(ex);
				}
			}

			// The dialog returns Retry to request a compressor rescan.
			if (frmSettings.DialogResult == DialogResult.Retry) //Rescan Compressors
				if (theDevice == null && !previewing)
					MessageBox.Show("First set a capture device to test with.");
				else
					ReScanCompressors();
		}

		//************************************
		// Allows Provision of Data to the 
		// Settings Form
		//************************************
		private ArrayList ProvideUpdate(ref string sDevice, ref string sCompressor)
		{
			sDevice = DeviceName;
			sCompressor = CompressorName;
			return (alSafeCompressors);
		}

		//****************************
		// Changes the capture device
		//****************************
		private void ChangeDevice(string deviceName)
		{
			if (recording) MessageBox.Show("Unable to change device, please end recording session");
			else 
			{
				//Notify we are going to stop current operations
				if (offline != null) offline.Invoke();
				theDevice = CreateFilter(FilterCategory.VideoInputDevice, deviceName);
				bool bChanged = false;

				if (this.deviceName != deviceName)
					bChanged = true;

				this.deviceName = deviceName;
				// Saved before Preview because Preview reloads the device from the registry.
				// Saving afterwards would rebuild the preview on the previously saved device.
				SaveDevice();

				//Do Preview and Verified Compressor List
				if (bChanged || previewing)
				{
					//Could not preview, retry 
					try 
					{
						Preview();
						if (ready != null) ready.Invoke(); //Notify we are ready to go

						if(!LoadCompressionList(ref alSafeCompressors))
							if (MessageBox.Show("No verified compressor list exists for this device.\nOne should be generated now.\nThis could take several seconds to several minutes depending on driver performance.\nIt is highly recommended that you continue.\nContinue?","Verify Compressors?",MessageBoxButtons.YesNo) == DialogResult.Yes)
								ReScanCompressors();
					} 
					catch(DeviceNotReadyException ex)
					{
						MessageBox.Show(ex.Message);
					}
					catch(Exception ex)
					{
						throw(ex);
					}
				}
			}
		}

		//******************************
		// Changes the compressor device
		//******************************
		private void ChangeCompressor(string compressorName)
		{
			IBaseFilter compFilter = null;
			bool success = true;

			if (recording) MessageBox.Show("Unable to change compressor, please finish recording operation.");
			else 
			{
				try
				{
					// "None", empty or null turns compression off. No graph is rebuilt here; only
					// the saved setting changes.
					if (compressorName != "None" && compressorName != "" && compressorName != null)
					{
						//Notify we are going to stop current operations
						if (offline != null) offline.Invoke();
						
						DestroyGraph();
						Load();

						if(DeviceName == "")
						{
							ArrayList captureDevices = CaptureDevices();
							//Set the first found device as the capture device 
							if (captureDevices.Count > 0)
							ChangeDevice(captureDevices[0].ToString());
						}
				
						if (DeviceName == "") throw new DeviceNotReadyException("No Compatible Capture Device Found!");
						
						//TEST Not known to be compat and compressor changed, else dont bother
						if (alSafeCompressors.IndexOf(compressorName) < 0)
						{
							//create temporary filter
							compFilter = CreateFilter(FilterCategory.VideoCompressorCategory, compressorName);

							//SEE IF IT WORKS..
                            success = CompressorConnects(compFilter,compressorName);
						
							Marshal.ReleaseComObject(compFilter);
							compFilter = null;

							if (success)
							{
								alSafeCompressors.Add(compressorName);
								SaveCompressionList(alSafeCompressors);
							}
						}
						
						if (success) //passed validation, or was verified
						{
								theCompressor = CreateFilter(FilterCategory.VideoCompressorCategory, compressorName);
								this.compressorName = compressorName;
								// Saved before the Preview below for the same reason: Preview
								// reloads the compressor from the registry. A compressor that
								// fails validation is never saved, so the previous one comes back.
								SaveCompressor(); //save to registry
						}
						else MessageBox.Show("The selected compression filter failed validation testing, and your previous compressor is still active.\nThe compressor could not be rendered within the stream.","Compressor Failed",MessageBoxButtons.OK,MessageBoxIcon.Error);

						Preview();
						if (ready != null) ready.Invoke();
					}
					else
					{
						theCompressor = null;
						this.compressorName = "None";
						SaveCompressor(); //save to registry
					}
				}
				catch(DeviceNotReadyException ex)
				{
					MessageBox.Show(ex.Message);
				}
				catch(Exception ex)
				{
					throw(ex);
				}
				finally
				{
					// Whatever happened above, the preview is restored if the graph was left down
					// and a device exists.
					if (compFilter != null) Marshal.ReleaseComObject(compFilter); compFilter = null;
					if (!previewing && theDevice != null)
					{
						Preview();
						if (ready != null) ready.Invoke();
					}
				}
			}
		}

		//**************************
		// Show Device properties
		//**************************
		public void DisplayDeviceProps()
		{
			if (theDevice != null) DisplayPropertyPage(theDevice);
		}

		//**************************
		// Show Compressor properties
		//**************************
		public void DisplayCompressionProps()
		{
			if (theCompressor != null) DisplayPropertyPage(theCompressor);
		}

		//**************************
		// Create a filter
		//**************************
		private IBaseFilter CreateFilter(Guid category, string friendlyname)
		{
			// Returns the first filter in the category whose friendly name matches exactly.
			// Returns null if none matches or binding fails.
			object source = null;
			Guid iid = typeof(IBaseFilter).GUID;
			foreach (DsDevice device in DsDevice.GetDevicesOfCat( category ))
			{
				if( device.Name.CompareTo(friendlyname) == 0 )
				{
					try
					{
						device.Mon.BindToObject(null, null, ref iid, out source );
					}
					catch
					{
						source = null;
					}	
				break;
				}
			}

			return (IBaseFilter) source;
		}

		//***************************
		// Display property pages
		//***************************
		private void DisplayPropertyPage(IBaseFilter dev)
		{
			//Get the ISpecifyPropertyPages for the filter
			ISpecifyPropertyPages pSpecify	= dev as ISpecifyPropertyPages;
			int hr							= 0;
			try
			{
				// A filter without property pages may be a VfW compressor, which offers its own
				// configuration dialog instead.
				if (pSpecify == null)
				{
					IAMVfwCompressDialogs compDialog = dev as IAMVfwCompressDialogs;
                    if (compDialog != null)
						hr = compDialog.ShowDialog(VfwCompressDialogs.Config, IntPtr.Zero);
				}
				else
				{
					//Get the propertypage infomation from the filter
					DsCAUUID caGUID;
					FilterInfo filterInfo;

					hr = dev.QueryFilterInfo(out filterInfo);
					DsError.ThrowExceptionForHR(hr);

					hr = pSpecify.GetPages(out caGUID);
					DsError.ThrowExceptionForHR(hr);

					// Create and display the OlePropertyFrame
					object oDevice = dev;
					
					hr = Win32.OleCreatePropertyFrame(pOwnerHandle, 0, 0, filterInfo.achName, 1, 
						ref oDevice, caGUID.cElems, caGUID.pElems, 0, 0, IntPtr.Zero);

					// release cauuid memory
					Marshal.FreeCoTaskMem(caGUID.pElems);
					DsError.ThrowExceptionForHR(hr);
				}
			}
			catch
			{
			}
			finally
			{
				if (pSpecify != null && !object.ReferenceEquals(pSpecify, dev)) Marshal.ReleaseComObject(pSpecify);
			}
		}

		//***************************
		// Destroy the Directshow Graph
		//***************************
		private void DestroyGraph()
		{
			//Destroy Preview
			if (graphBuilder != null) 
			{
				(graphBuilder as IMediaControl).Stop();
				Marshal.ReleaseComObject( graphBuilder ); graphBuilder = null;
			}

			mediaCtrl = null;
			if (vmr != null) Marshal.ReleaseComObject( vmr ); vmr = null;
			videoWindow = null;
			filterConfig = null;
			videoWindow7 = null;
			filterConfig7 = null;

			if (captureGraphBuilder != null) Marshal.ReleaseComObject( captureGraphBuilder ); 
			captureGraphBuilder = null;

			//Release and zero DirectShow interfaces
			if (theDevice != null) Marshal.ReleaseComObject( theDevice );
			theDevice = null;
			if (theCompressor != null) Marshal.ReleaseComObject( theCompressor );
			theCompressor = null;

			if (captureGraphBuilderPreview != null) 
			{
				Marshal.ReleaseComObject( captureGraphBuilderPreview ); 
				captureGraphBuilderPreview = null;
			}
			if (graphBuilderPreview != null) 
			{
				Marshal.ReleaseComObject( graphBuilderPreview ); 
				graphBuilderPreview = null;
				mediaCtrlPreview = null;
			}

			if (captureGraphSourceFilter != null) 
			{
				Marshal.ReleaseComObject( captureGraphSourceFilter ); 
				captureGraphSourceFilter = null;
			}
			if (sourceGraphSinkFilter != null) 
			{
				Marshal.ReleaseComObject( sourceGraphSinkFilter ); 
				sourceGraphSinkFilter = null;
			}
			if (captureRot != null)
			{
				captureRot.Dispose();
				captureRot = null;
			}
			if (previewRot != null)
			{
				previewRot.Dispose();
				previewRot = null;
			}
			if (mux != null) Marshal.ReleaseComObject(mux);
			mux = null;

			// After this the object is stopped and not previewing. theDevice and theCompressor are
			// null, so callers run Load before building a graph again.
			previewing = false;
			recording = false;
			stopped = true;
			paused = false;
			LastFramesCaptured = 0;
			GC.Collect();
		}

		//*********************
		// Start Preview
		//*********************
		private void Preview()
		{
			//Notify we are going to stop current operations
			if (offline != null) offline.Invoke();

			// DestroyGraph releases theDevice and theCompressor, and Load recreates them from the
			// registry. The saved names, not the current fields, decide which device and
			// compressor this preview uses.
			DestroyGraph();
			Load();
			if (DeviceName == "" || theDevice == null)
			{
				ArrayList captureDevices = CaptureDevices();
				//Set the first found device as the capture device 
                if (captureDevices.Count > 0)
					ChangeDevice(captureDevices[0].ToString());
			}
			// ChangeDevice may already have built the preview for the new device.
			if (previewing) return;
			if (DeviceName == "" || theDevice == null) throw new DeviceNotReadyException("No Capture device");

			int hr				= 0;
			AMMediaType pMediaType = null;
			IPin pinCap			= null, pinIn = null;

			IBaseFilter intelligentFilter	= null;

			if (previewRot != null)
			{
				previewRot.Dispose();
				previewRot = null;
			}
			// The counters restart with each preview graph, because offsets from an earlier graph
			// would not match the new raw counts.
			droppedOffset = 0;
			frameOffset = 0;

			pausedDropped = 0;
			pausedFrames = 0;

			try
			{
				//Graph Builder
				graphBuilderPreview = (IGraphBuilder) new FilterGraph();
				if( graphBuilderPreview == null ) throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo FilterGraph.");
				previewRot = new DsROTEntry(graphBuilderPreview);
				
				//Capture Graph Builder
				captureGraphBuilderPreview = (ICaptureGraphBuilder2) new CaptureGraphBuilder2();
				if(captureGraphBuilderPreview == null) throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo CaptureGraph.");
				
				mediaCtrlPreview = (IMediaControl) graphBuilderPreview;

				hr = captureGraphBuilderPreview.SetFiltergraph( graphBuilderPreview );
				if(hr < 0) throw new GenericDSException("Could not set filter graph.\n\n"+DsError.GetErrorText(hr));

                //Create the GMF Source Bridge
                bridge = (IGMFBridgeController) new GMFBridgeController();
				if( bridge == null ) throw new NotSupportedException("GMFBridge Filter not registered!");

				// In the preview graph, the device preview pin feeds the renderer and the capture
				// pin feeds this bridge sink. Record builds a second graph that starts at the
				// bridge source, so that graph can be rebuilt or stopped while the preview keeps
				// running.
				hr = bridge.AddStream(true,eFormatType.Any,true);
				if(hr < 0) throw new GenericDSException("Could not add stream to bridge.\n\n"+DsError.GetErrorText(hr));
					hr = bridge.InsertSinkFilter(graphBuilderPreview, out sourceGraphSinkFilter);
				if(hr < 0) throw new GenericDSException("Could not add sink filter to source graph.\n\n"+DsError.GetErrorText(hr));

				//Use the VMR7 by default
				vmr7Mode = true;
				if (!vmr7Mode)
				{
					//VMR
					vmr = (IBaseFilter) new VideoMixingRenderer9();               
					if (vmr == null) vmr7Mode = true;
				}
				
				if (vmr7Mode)
				{
					//VMR
					vmr = (IBaseFilter) new VideoMixingRenderer();        
					if (vmr == null) throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo VMR.");
				}

				if (!vmr7Mode) filterConfig = (IVMRFilterConfig9) vmr; 
				else filterConfig7 = (IVMRFilterConfig) vmr;
				
				if (!vmr7Mode) hr = filterConfig.SetNumberOfStreams(1); 
				else hr = filterConfig7.SetNumberOfStreams(1);
				if(hr<0) throw new GenericDSException("Could not set VMR stream count.\n\n"+DsError.GetErrorText(hr));
				if (!vmr7Mode) hr = filterConfig.SetRenderingMode(VMR9Mode.Windowless); 
				else hr = filterConfig7.SetRenderingMode(VMRMode.Windowless);
				if(hr<0) throw new GenericDSException("Could not set VMR to windowless rendering mode.\n\n"+DsError.GetErrorText(hr));

				if (!vmr7Mode) videoWindow = (IVMRWindowlessControl9) vmr; 
				else videoWindow7 = (IVMRWindowlessControl) vmr;

				// Set the video window to be a child of the main window
				if (!vmr7Mode) hr = videoWindow.SetVideoClippingWindow(pnlPreview.Handle); 
				else hr = videoWindow7.SetVideoClippingWindow(pnlPreview.Handle);
				if(hr<0) throw new GenericDSException("Could not set VMR clipping window.\n\n"+DsError.GetErrorText(hr));

				// Set video position - The size of the area for the video image to occupy
				DsRect pnlRect = new DsRect(pnlPreview.ClientRectangle);

				if (!vmr7Mode) hr = videoWindow.SetVideoPosition(new DsRect(), pnlRect); 
				else hr = videoWindow7.SetVideoPosition(new DsRect(), pnlRect);
				if(hr<0) throw new GenericDSException("Could not set VMR video surface position.\n\n"+DsError.GetErrorText(hr));
				// With aspect ratio mode None, the video is stretched to fill the panel rectangle.
				if (!vmr7Mode) hr = videoWindow.SetAspectRatioMode(VMR9AspectRatioMode.None); 
				else hr = videoWindow7.SetAspectRatioMode(VMRAspectRatioMode.None);
				if(hr<0) throw new GenericDSException("Could not set VMR aspect ratio.\n\n"+DsError.GetErrorText(hr));

				//Render Graph
				hr = graphBuilderPreview.AddFilter(vmr, "vmr");				
				if(hr<0) throw new GenericDSException("Could not add VMR filter to graph.\n\n"+DsError.GetErrorText(hr));
                hr = graphBuilderPreview.AddFilter(theDevice, "source filter");
                if(hr<0) throw new GenericDSException("Could not add source device to graph.\n\n"+DsError.GetErrorText(hr));

                hr = captureGraphBuilderPreview.RenderStream(PinCategory.Preview, MediaType.Video, theDevice, null, vmr);
                if(hr<0) throw new DeviceNotReadyException("Could not render the device.\n Ensure that the device is connected and not in use.");

				hr = captureGraphBuilderPreview.RenderStream(PinCategory.Capture, MediaType.Video, theDevice ,null, sourceGraphSinkFilter);
				if(hr<0) throw new GenericDSException("Could not render Device, Compressor may be incompatible.\n\n"+DsError.GetErrorText(hr));

				//Hold the capture pin until a recording is started
				hr = captureGraphBuilderPreview.FindPin(theDevice, PinDirection.Output, PinCategory.Capture, MediaType.Video, false, 0, out pinCap);
				if (hr >= 0)
					(pinCap as IAMStreamControl).StartAt(NEVER,0 );
                
                //Get Video Information from the VMR
                pMediaType = new AMMediaType();
                pinIn = GetPin(1, vmr, PinDirection.Input);
                if (pinIn == null) throw new GenericDSException("Could not find input pin for VMR");
                pinIn.ConnectionMediaType(pMediaType);

                // FrameWidth and FrameHeight report this header, taken from the renderer's input
                // connection.
                videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(pMediaType.formatPtr, typeof(VideoInfoHeader));
                hr = mediaCtrlPreview.Run();
                if (hr < 0) throw new GenericDSException("Could run graph, Compressor may be incompatible.\n\n" + DsError.GetErrorText(hr));
				if (ready != null) ready.Invoke();
				previewing = true;
			}
			catch(DeviceNotReadyException ex)
			{
				if(offline!=null) offline.Invoke();
				DestroyGraph();
				MessageBox.Show(ex.Message);
			}
			catch(GenericDSException ex)
			{
				if(offline!=null) offline.Invoke();
				DestroyGraph();
				MessageBox.Show("An error occured trying to construct a capture graph from available components.\nPlease ensure that DirectShow, DirectX 9+ and Direct Draw are installed on your system and fully functional.\nChanging video card hardware acceleration settings may resolve any issues.\nIf available more information follows:\n\n"+ex.Message);
			}
			catch(NotSupportedException ex)
			{
				if(offline!=null) offline.Invoke();
				DestroyGraph();
				MessageBox.Show(ex.Message);
				throw(ex);
			}
			catch (COMException ex)
			{
				DestroyGraph();
				previewing = false;
				// On the first COM failure outside VMR7 mode, this switches to VMR7 and returns
				// with previewing false. A failure that happens in VMR7 mode is rethrown as
				// NotSupportedException.
				if (!vmr7Mode) vmr7Mode = true;
				else throw(new NotSupportedException("A COM error occured whilst trying to use DirectShow and DirectX.  This error is external to this software, and cannot be resolved by this software.\n\nPlease ensure that DirectShow and DirectX 9+ OR Windows XP SP1 are installed on your system and fully functional.\nChanging video card hardware acceleration settings to full may resolve any issues.\n\nIf available more information follows:\n\n"+Win32.GetVFWError(ex.ErrorCode)));
			}
			catch(Exception ex)
			{
				DestroyGraph();
				previewing = false;
				throw(ex);
			}
			finally
			{
				if (pMediaType != null) DsUtils.FreeAMMediaType(pMediaType); 
				pMediaType = null; 
				if (pinIn != null) Marshal.ReleaseComObject(pinIn); 
				pinIn = null;
				if (pinCap != null) Marshal.ReleaseComObject(pinCap); 
				pinIn = null;
				if (intelligentFilter != null) Marshal.ReleaseComObject(intelligentFilter); 
				intelligentFilter = null;
				GC.Collect();
			}
		}
		#endregion
			
		#region Save Load
        private void SaveDevice()
        {
            // Device and compressor names are kept under HKEY_LOCAL_MACHINE, so saving them needs
            // write access to that hive.
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SELRABEX", true);
            if (key == null) key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\SELRABEX");
            key.SetValue("source", deviceName);
            key.Close();
        }

		private void SaveCompressionList(ArrayList al)
		{
			// One list per device, stored in the application folder as a serialized string array
			// in a file named after the device.
			TextWriter writer = new StreamWriter( Application.StartupPath + "\\"+ deviceName +".xml");
			XmlSerializer xSerializer = new XmlSerializer(typeof(string[]));
			xSerializer.Serialize(writer,(string[])al.ToArray(typeof(string)));
			writer.Close();
		}

		private bool LoadCompressionList(ref ArrayList al)
		{
            //Load the codecs list for this instance
            try
            {
                // Returns false when the file is missing, unreadable or empty. Names no longer
                // installed as compressors are dropped, except "None".
                al.Clear();

                FileStream fs = new FileStream(Application.StartupPath + "\\" + deviceName + ".xml", FileMode.Open);
                XmlSerializer xSerializer = new XmlSerializer(typeof(string[]));
                al.InsertRange(0, ((string[])xSerializer.Deserialize(fs)));
                fs.Close();

                if (al.Count < 1) return false;

                bool bSuccess;
                //check whether device names exist
                //Remove invalid entries if any
                ArrayList alRemove = new ArrayList();
                foreach (string sItemName in al)
                {
                    bSuccess = sItemName != "None";
                    foreach (DsDevice dev in DsDevice.GetDevicesOfCat(FilterCategory.VideoCompressorCategory))
                        if (sItemName == dev.Name || sItemName == "None")
                        {
                            bSuccess = false;
                            break;
                        }
                    if (bSuccess) alRemove.Add(sItemName);
                }
                if (alRemove.Count > 0)
                {
                    foreach (string sRemove in alRemove)
                        al.Remove(sRemove);
                }
            }
            catch { return (false); }

			return (true);
		}

        private void SaveCompressor()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SELRABEX", true);
            if (key == null) key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\SELRABEX");
            key.SetValue("compressor", compressorName);
            key.Close();
        }

		/// <summary>
		/// A saved name is taken only when its filter can still be created. Otherwise the current
		/// name is kept.
		/// </summary>
		private void Load()
		{
			//Load the Regisrty
            RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SELRABEX", true);
            if (key == null) key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\SELRABEX");
			
			//Device
			if (key.GetValue("source") != null) 
			{
				theDevice = CreateFilter(FilterCategory.VideoInputDevice,key.GetValue("source").ToString() );
				if (theDevice != null) deviceName = key.GetValue("source").ToString();
			}
			
			if (key.GetValue("compressor") != null) 
			{
				theCompressor = CreateFilter(FilterCategory.VideoCompressorCategory, key.GetValue("compressor").ToString() );
				if (theCompressor != null) compressorName = key.GetValue("compressor").ToString();
			}
		}
		#endregion
			
		#region Record and reletives
		/// <summary>
		/// Rebuilds the recording graph from the bridge source through the chosen compressor to an
		/// AVI mux writing sFile, while the preview graph keeps running. Failures are shown or
		/// rethrown, and the preview is restored.
		/// </summary>
		public void Record(string sFile)
		{
			//Don't start a recording while it is already recording
			if (recording) return;

			if(offline!=null) offline.Invoke();

			// Checked first, so an unplugged device is reported before any graph is touched.
			if(!DeviceConnected(deviceName)) throw new DeviceNotReadyException("The device : "+deviceName+" Is no longer connected to the system!");

			int hr					= 0;
			//Output media type
			AMMediaType pMediaType	= null;
			IPin pinCap				= null, pinIn = null;
			IFileSinkFilter fsiSink	= null;

			this.sFile = sFile;
			LastFramesCaptured = 0;
			LastTempFileSize = 0;
			try 
			{          
				if (!previewing)
				{
					DestroyGraph();
					Preview();
				}
				// Preview reports its own failures in a message box and leaves previewing false,
				// so returning here adds no second message.
				if (!previewing) return; //Could and still have prnted a msgbox
                
                //Destroy Playback Pipeline 
				if (graphBuilder != null) Marshal.ReleaseComObject( graphBuilder ); graphBuilder = null;
                mediaCtrl = null; 
                if (mux != null) Marshal.ReleaseComObject(mux);  mux = null;
				if (captureGraphBuilder != null) Marshal.ReleaseComObject( captureGraphBuilder ); 
				captureGraphBuilder = null;
				if (captureRot != null) {captureRot.Dispose(); captureRot = null;}
				GC.Collect();

				//Rebuild graph for recording
				//Fga graph builder (no renderer needed).
				graphBuilder = (IGraphBuilder) new FilterGraph();
				if( graphBuilder == null ) throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo FilterGraph.");
				captureRot = new DsROTEntry(graphBuilder);

                //Capture Graph Builder
                captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
                if (captureGraphBuilder == null) throw new NotSupportedException("DirectShow Not Installed or Damaged.\\nNo CaptureGraph.");
                mediaCtrl = (IMediaControl)graphBuilder;

                hr = captureGraphBuilder.SetFiltergraph(graphBuilder);
                DsError.ThrowExceptionForHR(hr);

				// With no compressor, null is passed to RenderStream below as the intermediate
				// filter.
				if (theCompressor != null)
				{
					hr = graphBuilder.AddFilter(theCompressor,"The Compressor");
					DsError.ThrowExceptionForHR(hr);
				}

                //Use GMF Bridge to Pass Data
                hr = bridge.InsertSourceFilter(sourceGraphSinkFilter, graphBuilder, out captureGraphSourceFilter);
                DsError.ThrowExceptionForHR(hr);

                //Setup avi filter
				try
				{
					File.Delete(sFile);
				}
				catch (IOException ioEx)
				{
					throw new UnauthorizedAccessException(ioEx.Message);
				}
                // If the file still exists after the delete, another process holds it open. The
                // handler below reports this and reloads the saved device and compressor, because
                // DestroyGraph released them.
                if (File.Exists(sFile))
                    throw new UnauthorizedAccessException("Another process is using the output file.");

				hr = captureGraphBuilder.SetOutputFileName(MediaSubType.Avi, sFile, out mux, out fsiSink);
				DsError.ThrowExceptionForHR(hr);

                //Render avi file
				//Add the Bridge 
				hr = captureGraphBuilder.RenderStream(null, null, captureGraphSourceFilter, theCompressor, mux);
				if(hr<0) throw new GenericDSException("Could not render the device.\nEnsure that the device is connected and not in use.");

                //Update Dropped Frame Indicators
                droppedOffset = RealFrame(true);
                frameOffset = RealFrame(false);

                //Release the capture pin so that it starts delivering now
                hr = captureGraphBuilderPreview.FindPin(theDevice, PinDirection.Output, PinCategory.Capture, MediaType.Video, false, 0, out pinCap);
				if (hr >= 0)
					(pinCap as IAMStreamControl).StartAt(null,0 );

				//Get Video Information from the VMR
				DsUtils.FreeAMMediaType(pMediaType);
				pMediaType = new AMMediaType();
				pinIn = GetPin(1, vmr, PinDirection.Input);
				if (pinIn == null) throw new GenericDSException("Could not find input pin for VMR");
				pinIn.ConnectionMediaType(pMediaType);

				videoInfoHeader = (VideoInfoHeader)Marshal.PtrToStructure(pMediaType.formatPtr, typeof(VideoInfoHeader));

                //Realize the graph
				hr = mediaCtrl.Run();
				DsError.ThrowExceptionForHR(hr);

                // The bridge is connected only after the recording graph runs. Pause and Stop undo
                // this with BridgeGraphs(null, null).
                hr = bridge.BridgeGraphs(sourceGraphSinkFilter,captureGraphSourceFilter);
                DsError.ThrowExceptionForHR(hr);

                if (ready != null) ready.Invoke();
				if (mediaRecording != null) mediaRecording.Invoke();
				previewing = true;
				recording = true;
			} 
			catch(DeviceNotReadyException ex)
			{
				if(offline!=null) offline.Invoke();
				DestroyGraph();
				MessageBox.Show(ex.Message);
			}
			catch(UnauthorizedAccessException ex)
			{
				if (offline!=null) offline.Invoke();
				DestroyGraph();
				MessageBox.Show("Could not get exclusive access to the output file.\nFile in use, or access denied.\n\n" + ex.Message);
				Load(); //Reload the saved device and compressor
			}
			catch(GenericDSException ex)
			{
				if(offline!=null) offline.Invoke();
				DestroyGraph();
				MessageBox.Show(ex.Message);
			}
			catch(NotSupportedException ex)
			{
				if(offline!=null) offline.Invoke();
				MessageBox.Show(ex.Message);
				DestroyGraph();
				throw(ex);
			}
			catch(COMException ex)
			{
				if(offline!=null) offline.Invoke();
				DestroyGraph();
				throw(new NotSupportedException("A COM error occured whilst trying to use DirectShow and DirectX.\nPlease ensure that your capture device is still connectd and operational.\n\nIf available more information follows:\n\n"+Win32.GetVFWError(ex.ErrorCode)));
			}
			catch(Exception ex)
			{
				if(offline!=null) offline.Invoke();
				DestroyGraph();
				throw(ex);
			}
			finally
			{
				if (pMediaType != null) DsUtils.FreeAMMediaType(pMediaType); 
				pMediaType = null; 
				if (pinIn != null) Marshal.ReleaseComObject(pinIn); 
				pinIn = null;
				if (pinCap != null) Marshal.ReleaseComObject(pinCap); 
				pinCap = null;
				if (fsiSink != null) Marshal.ReleaseComObject(fsiSink);
				fsiSink = null;
				GC.Collect();
				// Every failure path above destroyed the graphs and released the device, so the
				// saved device is reloaded and the preview rebuilt whenever it is still available.
				if (!previewing && theDevice == null) Load();
				if (!previewing && theDevice != null) 
				{
					Preview();
					if (ready != null) ready.Invoke();
				}
			}
		}

		public void Pause()
		{
			int hr = 0;
			if (recording)
			{
				try 
				{
					// Pausing cuts the bridge so no more samples reach the file while the preview
					// continues. The counters are frozen first, because the raw device counts keep
					// rising during the pause.
					if (!paused)
					{
						if (pausing != null) pausing.Invoke();
						
						//Disconnect
						hr = bridge.BridgeGraphs(null,null);
						DsError.ThrowExceptionForHR(hr);

						//Sense Key Staffs
						pausedFrames = CapturedVideoFrames;
						pausedDropped = DroppedVideoFrames;

						//Pausedb ug hack (may not be needed...)
						hr = mediaCtrl.Pause();
						DsError.ThrowExceptionForHR(hr);
						paused = true;
					}
					else
					{
						if (mediaRecording != null) mediaRecording.Invoke();
						
						//Sense Key Staffs
						//We need offsets, since the raw frames and dropped
						//frame count are still accumulated, and the raw
						//count will now increment faster than before due to 
						//no frames getting compressed - therefore we must use
						//offsets corrected at this stage...
						frameOffset = RealFrame(false) - pausedFrames;
						droppedOffset = RealFrame(true) - pausedDropped;

						//Pausedb ug hack (may not be needed...)
						hr = mediaCtrl.Run();
						DsError.ThrowExceptionForHR(hr);

						//Reconnect
						hr = bridge.BridgeGraphs(sourceGraphSinkFilter,captureGraphSourceFilter);
						DsError.ThrowExceptionForHR(hr);
						paused = false;
					}
				}
				catch(COMException ex)
				{
					if (offline!=null) offline.Invoke();
					DestroyGraph();
					throw(new NotSupportedException("A COM error occured whilst trying to use DirectShow and DirectX.\nPlease ensure that your capture device is still connectd and operational.\n\nIf available more information follows:\n\n"+Win32.GetVFWError(ex.ErrorCode)));
				}
				catch(Exception ex)
				{
					if(offline!=null) offline.Invoke();
					DestroyGraph();
					throw(new Exception("Failure to pause/unpause.\\n"+ex.Message));
				}
			}
		}

		public void Stop()
		{
			int hr = 0;
			IPin pinCap				= null;
			
			if (recording)
			{
				if (stopping!=null) stopping.Invoke();
				
				try
				{
					//Sense Key Skip
					//Apply Offsets to correct the frame rate values
					//since we continue to accumulate raw frame data
					//more quickly while paused
                    if (paused)
                    {
                        // Same correction as resuming from pause, so the offsets match the counts
                        // frozen when the pause began.
                        frameOffset = RealFrame(false) - pausedFrames;
                        droppedOffset = RealFrame(true) - pausedDropped;
                    }

					//Disconnect
					hr = bridge.BridgeGraphs(null,null);
					DsError.ThrowExceptionForHR(hr);

					//Stop the recording graph completely
					mediaCtrl.Stop();
					DsError.ThrowExceptionForHR(hr);

                    // The recording graph is stopped but kept. Record releases and rebuilds it
                    // before the next recording.
                    recording = false;
                    paused = false;

					//Hold the capture pin until the next recording
					hr = captureGraphBuilderPreview.FindPin(theDevice, PinDirection.Output, PinCategory.Capture, MediaType.Video, false, 0, out pinCap);
					// The capture pin is held again as in Preview, so the preview graph keeps
					// running while the bridge sink receives nothing.
					if (hr >= 0)
						(pinCap as IAMStreamControl).StartAt(NEVER,0 );
					else
						DsError.ThrowExceptionForHR(hr);

					//Reset Sense Key
					pausedDropped = 0;
					pausedFrames = 0;

					if (ready != null) ready.Invoke();
				}
				catch(DeviceNotReadyException ex)
				{
					if(offline!=null) offline.Invoke();
					DestroyGraph();
					MessageBox.Show(ex.Message);
				}
				catch(COMException ex)
				{
					if(offline!=null) offline.Invoke();
					DestroyGraph();
					throw(new NotSupportedException("A COM error occured whilst trying to use DirectShow and DirectX.\nPlease ensure that your capture device is still connectd and operational.\n\nIf available more information follows:\n\n"+Win32.GetVFWError(ex.ErrorCode)));
				}
				catch(Exception ex)
				{
					if(offline!=null) offline.Invoke();
					DestroyGraph();
					throw(ex);
				}
				finally
				{
					if (pinCap != null) Marshal.ReleaseComObject(pinCap); 
					pinCap = null;
				}
				
			}
		}


		//****************************
		// Get a Frame from the buffer
		//****************************
		[STAThread]
		public void CaptureFrame()
		{
			//The image is inverted vertically, since when the VMR asks for the image
			//it copies the surface - not realizing theres negative pitch buffers 
			//Also, the color format will be displayed in RGB32 format

			if (!captureLock && previewing)
			{
				// captureLock drops a grab request that arrives while a grab is already in
				// progress, instead of queuing it.
				captureLock = true;
				int hr = 0;
				IntPtr pBuffer = IntPtr.Zero;
				IntPtr buffer = IntPtr.Zero;
				Bitmap RawFrame = null;
				BitmapInfoHeader bmiHeader = new BitmapInfoHeader();
				try
				{
					if (!vmr7Mode) hr = videoWindow.GetCurrentImage(out buffer); 
					else hr = videoWindow7.GetCurrentImage(out buffer);
					DsError.ThrowExceptionForHR(hr);

					// GetCurrentImage returns one CoTaskMem block holding a BITMAPINFOHEADER
					// followed directly by the pixels. The pixel data therefore starts Size bytes
					// in, and the block must be freed with FreeCoTaskMem.
					bmiHeader = (BitmapInfoHeader)Marshal.PtrToStructure(buffer,typeof(BitmapInfoHeader));
					
					if (IntPtr.Size == 32) 
						pBuffer = new IntPtr(buffer.ToInt32() + bmiHeader.Size);
					else
						pBuffer = new IntPtr(buffer.ToInt64() + bmiHeader.Size);
					
					//NOTE: HACK
					//The image buffer has posotive stride and SHOULD be negative
					//workaround is to copy the frame and then flip it..

					RawFrame = new Bitmap(bmiHeader.Width,bmiHeader.Height,PixelFormat.Format32bppRgb);
					// The copy below is bounded by ImageSize from the header and written straight
					// into Scan0. For this 32-bit format Scan0 holds Width * Height * 4 bytes,
					// which is 1,228,800 bytes at 640 x 480, copied one byte at a time.
					BitmapData bmap = RawFrame.LockBits(new Rectangle(0, 0, bmiHeader.Width, bmiHeader.Height),ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);

					for (int j = 0;j < bmiHeader.ImageSize; j++)
					{
						byte b = Marshal.ReadByte(pBuffer, j);
						Marshal.WriteByte(bmap.Scan0, j, b);
					}

					RawFrame.UnlockBits(bmap);
					Marshal.FreeCoTaskMem(buffer);
					buffer = IntPtr.Zero;
					// DIB rows are stored bottom-up, so the copied image stays upside down until
					// it is flipped.
					RawFrame.RotateFlip(RotateFlipType.RotateNoneFlipY);
					// Handlers get a separate copy of the bitmap because RawFrame is disposed
					// next. realFrame is the captured count, and publishedFrame adds the dropped
					// frames to it.
					captureComplete.Invoke(new Bitmap(RawFrame),CapturedVideoFrames,CurrentFrame);
					RawFrame.Dispose();
	
				}
				catch {}
				finally
				{
					pBuffer = IntPtr.Zero;
					if (buffer != IntPtr.Zero)  Marshal.FreeCoTaskMem(buffer);
					buffer = IntPtr.Zero;
					GC.Collect();
					captureLock = false;
				}
			}
		}

		//********************
		// Repaint graph
		//********************
		//Repaint graph if it has been destroyed
		public void RepaintVideo()
		{
			// Only the VMR7 windowless control is repainted; in VMR9 mode this does nothing.
			// Windowless rendering has no window of its own, so repaints of the panel must be
			// forwarded here.
			if (videoWindow7 != null)
			{
				IntPtr hdc = IntPtr.Zero;
				hdc = Win32.GetDC(pnlPreview.Handle.ToInt32());
				if (hdc != IntPtr.Zero) 
				{
					try {videoWindow7.RepaintVideo(pnlPreview.Handle,hdc);}
					catch {}
				}
				Win32.ReleaseDC(pnlPreview.Handle.ToInt32(), hdc);
				if (hdc != IntPtr.Zero)	hdc = IntPtr.Zero;
			}
		}
		#endregion

		#region Events
		//*************************************
		// Try to detect out of space condition
		//*************************************
		private void tmrWatcher_Tick(object sender, EventArgs e)
		{
			//DirectShow will report full disk in the debugger
			if (recording && !paused)
			{
				//Get the current file size
				FileInfo fileInfo = new FileInfo(sFile);

				//Allow time to start on first pass of condition
				//Or about 5 1/2 seconds..
				if (LastFramesCaptured != 0 && LastTempFileSize > 0)
					if ((CapturedVideoFrames - LastFramesCaptured) == 0 || CapturedVideoFrames < 0)
				{
					//Cant record no frames im afraid..

					try
					{
						// No new frames since the last tick, or a count of -1 from a failed
						// lookup, means the recording has stalled. It is stopped and the preview
						// rebuilt. Errors during the teardown are ignored so the message is always
						// shown.
						Stop();
						DestroyGraph();
						Preview();
					}
					catch {}

					MessageBox.Show("Recording has been stopped, no frames have been captured for five seconds or more.\nPlease check that your connections are intact, and that you have not run out of disk space.\n\nSome compressors can cause this behaviour if the computer system is not fast enough to handle on the fly compression.\nThis is especially the case with high bandwidth capture formats such as DV Video.\nTry changing the compressor and in the case of high bandwith video try no compressor.");
				}
				else if (LastTempFileSize == fileInfo.Length)
				{
					//Capturing but file not growing...
					//Probable reason?
					//Out of disk Space

					try
					{
						// Frames are still being counted, but the file has not grown in one tick.
						// This is treated as a full disk.
						Stop();
						DestroyGraph();
						Preview();
					}
					catch {}

					MessageBox.Show("Recording has been stopped, the capture file has not grown for 5 seconds (Out of Disk Space).\nPlease check that your connections are intact, and that you have not run out of disk space.\n\nSome compressors can cause this behaviour if the computer system is not fast enough to handle on the fly compression.\nThis is especially the case with high bandwidth capture formats such as DV Video.\nTry changing the compressor and in the case of high bandwith video try no compressor.");
				}
				else if ((CapturedVideoFrames - LastFramesCaptured) < 15 && !bQualityDisplayed)
				{
					//Less than 3 frames per second over the last five seconds
					bQualityDisplayed = true;
					// 15 frames in one 5-second tick is 3 frames per second. bQualityDisplayed
					// stays true while this modal box is open, so ticks that run during it do not
					// open another one.
					MessageBox.Show("There is a Quality Control Issue.\n\nless than 3 frames per second have been captured for five seconds or more.\nIt is recommended that you halt the recording process.\n\nPlease check that your connections are intact, and that you have not run out of disk space.\n\nSome compressors can cause this behaviour if the computer system is not fast enough to handle on the fly compression.\nThis is especially the case with high bandwidth capture formats such as DV Video.\nTry changing the compressor and in the case of high bandwith video try no compressor.");
					bQualityDisplayed = false;
				}
				// These baselines are zero after Record. The first tick of a recording only stores
				// them, and the checks above start on a later tick once the file has a non-zero
				// size.
				LastFramesCaptured = CapturedVideoFrames;
				LastTempFileSize = fileInfo.Length;
			}
		}
		#endregion
		}
}
