/*
 * Exposes raw encoder counts from a USDigital QSB_S for calibration. It finds and opens the device
 * synchronously in the constructor and reports each count change as an unsigned click count
 * instead of distance text. The connection event is static, so every instance shares it, and a
 * subscriber attached before construction hears the initial connect. Connection changes adopt or
 * drop the QSB, and Dispose or the finalizer stops streaming and shuts the manager down.
 */
using System;
using System.Windows.Forms;
using USDigital;
using MessageBox = System.Windows.MessageBox;

namespace Lorvolia
{
    internal class DistanceReaderCalibrate : IDisposable
    {
        /// <summary>
        /// Resolves to the nested DataUpdate delegate, which passes a UInt32 click count.
        /// </summary>
        public event DataUpdate DstRead_OnValueUpdate;
        public static event DeviceConnection DstRead_OnDeviceConnection;

        private const int ENCODER_COUNT_THRESHOLD = 1;
        private const int OUTPUT_INTERVAL_RATE = 20;

        private DeviceManager mDeviceManager = null;
        private QSB_S mQSB = null;

        private long _lastTimeStamp = 0;
        private double _lastRevs = 0;
        private long _lastValue = 0;

        public DistanceReaderCalibrate()
        {
            mDeviceManager = new DeviceManager();
            mDeviceManager.Initialize();
            mDeviceManager.OnConnectionChanged += new DeviceManager.DeviceConnectionEventHandler(mDeviceManager_OnConnectionChanged);
            mQSB = (QSB_S)mDeviceManager.GetDeviceOfType(0, typeof(QSB_S));

            if (mQSB != null)
            {
                DstRead_OnDeviceConnection?.Invoke(true);
            }

            ConfigureQsb();
        }

        public UInt32 Count
        {
            // Reads the count straight from the device with no null check, so a QSB must be held.
            get { return mQSB.GetCount(); }
        }

        public void Reset()
        {
            if (mQSB != null)
            {
                mQSB.ResetCount();
            }
            else
            {
                // Without a device, the user gets a message box instead of a reset.
                MessageBox.Show("No Distance Reader was Detected");
            }


        }

        private void ConfigureQsb()
        {
            if (mQSB != null)
            {
                // Opens the device before subscribing and streaming, then sets X4 counting,
                // encoder quadrature mode and a preset of 400.
                mQSB.Open();
                mQSB.OnCountChange += new ValueChangeEventHandler(mQSB_OnCountChange);
                mQSB.StreamEncoderCount((uint)ENCODER_COUNT_THRESHOLD, (uint)OUTPUT_INTERVAL_RATE);
                mQSB.SetCounterMode(CounterMode.X4);
                mQSB.SetQuadratureMode(QuadratureMode.Encoder);
                mQSB.SetPreset(400); // Initialise so we have startup values before reset.
            }
        }

        private void mQSB_OnCountChange(object sender, ValueChangeEventArgs args)
        {
            try
            {
                if (DstRead_OnValueUpdate != null)
                {
                    // Negative counts are reported by magnitude, so a value of -250 is sent as 250
                    // clicks. An exception thrown by a subscriber is caught and shown in a message
                    // box.
                    DstRead_OnValueUpdate((UInt32)Math.Abs(args.Value));
                }
            }
            catch (Exception ex)
            {

                System.Windows.Forms.MessageBox.Show("There was an error reading data from the Distance Reader.\n" + ex.Message);
            }
        }


        /// <summary>
        /// Adopts a QSB that connects while none is held. Any later event for the held device
        /// clears it and reports a disconnect.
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

        ~DistanceReaderCalibrate()
        {
            this.Dispose();
        }

        protected virtual void OnDstReadOnDeviceConnection(bool connected)
        {
            // The event is static, so subscribers attached through any instance are notified.
            if (DstRead_OnDeviceConnection != null)
            {
                DstRead_OnDeviceConnection(connected);
            }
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

        #region IDisposable Members

        public void Dispose()
        {
            ReleaseUnmanagedResources();
            GC.SuppressFinalize(this);
        }

        #endregion

        #region delegates
        #region Nested type: DataUpdate
        /// <summary>
        /// Declared inside the class, so it is the DataUpdate that the event above uses, not any
        /// outer type with that name.
        /// </summary>
        public delegate void DataUpdate(UInt32 clicks);
        #endregion
        #endregion
    }
}
