/*
 * Turns counts streamed from a USDigital QSB_S encoder into distance and speed text for
 * subscribers. The constructor starts device discovery on a background thread. Once a device is
 * held, each count change flows through Update, which raises DstRead_OnValueUpdate only after
 * Setup has supplied a circumference and cpr. The device manager's connection events adopt a newly
 * attached QSB or drop the held one, raising DstRead_OnDeviceConnection each time, and Dispose or
 * the finalizer stops streaming and shuts the manager down.
 */
using System;
using System.Threading;
using USDigital;

namespace Lorvolia
{
    internal class DistanceReader : IDistanceReader, IDisposable
    {
        public event DataUpdate DstRead_OnValueUpdate;
        public event DeviceConnection DstRead_OnDeviceConnection;

        private const int ENCODER_COUNT_THRESHOLD = 1;
        private const int OUTPUT_INTERVAL_RATE = 20;

        private DeviceManager mDeviceManager = null;
        private QSB_S mQSB = null;

        /// <summary>
        /// Added after dividing by 100, so an offset of 25 adds 0.25 to the distance.
        /// </summary>
        private int _offset = 0;
        private double _circumference = 0;
        private bool _circumferenceValid = false;
        private uint _cpr = 100;

        /// <summary>
        /// The previous timestamp and revolution count feed the next speed calculation. _lastValue
        /// lets an Offset change recompute the distance without a new reading.
        /// </summary>
        private long _lastTimeStamp = 0;
        private double _lastRevs = 0;
        private long _lastValue = 0;

        public DistanceReader()
        {
            // Discovery runs in the background so construction returns at once. Its events arrive
            // on that thread, and a handler attached after it ran misses the connect event.
            Thread t = new Thread(InitThreaded);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>True once a QSB_S is held, for a handler attached after discovery announced it.</summary>
        internal bool IsConnected => mQSB != null;

        private void InitThreaded()
        {
            mDeviceManager = new DeviceManager();
            mDeviceManager.Initialize();
            mDeviceManager.OnConnectionChanged += new DeviceManager.DeviceConnectionEventHandler(mDeviceManager_OnConnectionChanged);

            if (mDeviceManager.Devices.Count > 0)
            {
                // Only the QSB_S found at device index 0 is taken here; later devices arrive
                // through the connection handler.
                mQSB = (QSB_S)mDeviceManager.GetDeviceOfType(0, typeof(QSB_S));

                if (mQSB != null)
                {
                    DstRead_OnDeviceConnection?.Invoke(true);
                }

                ConfigureQsb();
            }
        }

        public int Offset
        {
            get
            {
                return _offset;
            }
            // Re-runs Update with the last count and a timestamp of 0 so subscribers see the
            // shifted distance at once, but only while a device is held.
            set
            {
                _offset = value;

                if (mQSB != null)
                {
                    Update(0, _lastValue);
                }
            }
        }

        /// <summary>
        /// The values are stored and Update is enabled even without a device. When a device is
        /// held, cpr is written to it as the preset.
        /// </summary>
        public void Setup(double circumference, uint cpr)
        {
            _circumference = circumference;
            _cpr = cpr;

            if (mQSB != null)
            {
                mQSB.SetPreset(_cpr);
            }

            _circumferenceValid = true;
        }

        public void Reset()
        {
            if (mQSB != null)
            {
                mQSB.ResetCount();
            }

            // After a reset, subscribers receive a distance made of Offset/100 alone.
            Update(0, 0);
        }

        private void ConfigureQsb()
        {
            if (mQSB != null)
            {
                mQSB.OnCountChange += new ValueChangeEventHandler(mQSB_OnCountChange);
                // Streams count events using the threshold and interval constants, with X4
                // counting and encoder quadrature mode.
                mQSB.StreamEncoderCount((uint)ENCODER_COUNT_THRESHOLD, (uint)OUTPUT_INTERVAL_RATE);
                mQSB.SetCounterMode(CounterMode.X4);
                mQSB.SetQuadratureMode(QuadratureMode.Encoder);
                mQSB.SetPreset(400); // Initialise so we have startup values before reset.
                mQSB.ResetTimeStamp();
            }
        }

        private void mQSB_OnCountChange(object sender, ValueChangeEventArgs args)
        {
            Update(args.TimeStamp, args.Value);
        }

        /// <summary>
        /// Example: with cpr 400, a circumference of 50 and a count of 800, revs is 2 and the
        /// distance is 2 × 0.5 = "1.00"; an Offset of 25 makes it "1.25". Speed is the change in
        /// revs times the circumference, divided by the change in timestamp and made positive. It
        /// is computed only when revs is positive; otherwise the text keeps its default. Before
        /// Setup nothing is raised, though the count is still stored.
        /// </summary>
        protected void Update(long timeStamp, long value)
        {
            string mps = "0.00 m/s";
            _lastValue = value;

            if (_circumferenceValid)
            {
                double revs = value == 0 ? 0 : ((double)value / (double)_cpr);
                string dist = string.Format("{0:0.00}", (revs * (_circumference / 100.0)) + (Offset == 0 ? 0 : ((double)Offset) / 100.0));

                if (revs > 0)
                {
                    double mpssec = Math.Abs((revs - _lastRevs) * _circumference / ((double)timeStamp - _lastTimeStamp));
                    mps = string.Format("{0:0.00}", mpssec);
                }

                _lastTimeStamp = timeStamp;
                _lastRevs = revs;

                OnDstreadOnValueUpdate(mps, dist);
            }
        }

        /// <summary>
        /// A QSB that connects while none is held is adopted, configured and reported as connected.
        /// Any later event for the held device clears it and reports a disconnect, and events for
        /// other QSBs are ignored while one is held.
        /// </summary>
        void mDeviceManager_OnConnectionChanged(DeviceManager.DeviceConnectionEventArgs args)
        {
            QSB_S onlineQsb = args.Device as QSB_S;

            if (onlineQsb != null)
            {
                // Only care about the original QSB being connected.
                if (args.IsConnected && mQSB == null)
                {
                    mQSB = onlineQsb;
                    ConfigureQsb();
                    this.OnDstReadOnDeviceConnection(true);
                }
                else if (args.Device == mQSB)
                {
                    // Raise the Device Connection Event to indicate an enabled or disabled QSB
                    mQSB = null;
                    this.OnDstReadOnDeviceConnection(false);
                }
            }
        }

        ~DistanceReader()
        {
            // Releases the device for instances that were never disposed.
            this.Dispose();
        }

        protected virtual void OnDstreadOnValueUpdate(string mps, string distance)
        {
            DstRead_OnValueUpdate?.Invoke(mps, distance);
        }

        protected virtual void OnDstReadOnDeviceConnection(bool connected)
        {
            DstRead_OnDeviceConnection?.Invoke(connected);
        }

        private void ReleaseUnmanagedResources()
        {
            if (mQSB != null)
            {
                mQSB.OnCountChange -= mQSB_OnCountChange;
                mQSB.CancelStreaming();
                mQSB.Close();
            }
            if (mDeviceManager != null)
            {
                mDeviceManager.Shutdown();
            }
        }

        public void Dispose()
        {
            ReleaseUnmanagedResources();
            GC.SuppressFinalize(this);
        }

        public void InvertDirection()
        {
            // Flips the held device between normal and inverted direction; does nothing while no
            // device is held.
            if (mQSB != null)
            {
                mQSB.SetDirection(mQSB.GetDirection() == EncoderDirection.Normal ? EncoderDirection.Inverted : EncoderDirection.Normal);
            }
        }
    }
}
