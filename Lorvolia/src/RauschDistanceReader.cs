using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;

namespace Lorvolia
{
    /// <summary>
    /// Distance reader for Rausch mode. The Rausch inspection software owns the cable counter and
    /// keeps the distance in metres as the "Distance" value of its key
    /// HKCU\Software\RauschTab\InspectionSoftware. Setup, which "Reconnect Distance Reader" calls
    /// again, reads it on a thread of its own until the key goes away; circumference and cpr are
    /// not needed, the software already counts in metres.
    /// </summary>
    internal class RauschDistanceReader : IDistanceReader
    {
        public event DataUpdate DstRead_OnValueUpdate;
        public event DeviceConnection DstRead_OnDeviceConnection;

        private const string RAUSCH_KEY = "Software\\RauschTab\\InspectionSoftware";
        private const int POLL_INTERVAL = 200;

        private Thread _poll;
        private volatile bool _running;
        private double _distance = 0;
        private double _zero = 0;
        private int _direction = 1;

        /// <summary>In hundredths, as for DistanceReader.</summary>
        public int Offset { get; set; }

        public void Setup(double circumference, uint cpr)
        {
            if (_poll != null && _poll.IsAlive) return;
            _running = true;
            _poll = new Thread(Poll) { IsBackground = true };
            _poll.Start();
        }

        private void Poll()
        {
            bool connected = false;
            Stopwatch clock = Stopwatch.StartNew();
            double distance, last = 0;

            while (_running)
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RAUSCH_KEY))
                {
                    if (key == null) break;
                    // A value missed while the software rewrites it is read again at the next poll.
                    if (!double.TryParse(Convert.ToString(key.GetValue("Distance"), CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out distance))
                    {
                        Thread.Sleep(POLL_INTERVAL);
                        continue;
                    }
                }

                if (!connected)
                {
                    connected = true;
                    last = distance;
                    DstRead_OnDeviceConnection?.Invoke(true);
                }

                _distance = distance;
                double mps = Math.Abs(distance - last) / Math.Max(clock.Elapsed.TotalSeconds, 0.001);
                clock.Restart();
                last = distance;
                DstRead_OnValueUpdate?.Invoke(string.Format("{0:0.00}", mps), string.Format("{0:0.00}", _direction * (distance - _zero) + Offset / 100.0));
                Thread.Sleep(POLL_INTERVAL);
            }

            if (_running) DstRead_OnDeviceConnection?.Invoke(false);
        }

        /// <summary>The distance read now shows as zero.</summary>
        public void Reset()
        {
            _zero = _distance;
        }

        /// <summary>Counts the other way from the distance shown now.</summary>
        public void InvertDirection()
        {
            _zero = 2 * _distance - _zero;
            _direction = -_direction;
        }

        public void Dispose()
        {
            _running = false;
        }
    }
}
