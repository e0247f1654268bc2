// Stand-in for the US Digital QSB-S USB quadrature encoder interface and its DeviceManager. No
// hardware is read: one simulated QSB-S is announced, and its counter follows a cable paid out at
// a steady pace. Only the members Lorvolia's DistanceReader and DistanceReaderCalibrate call.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace USDigital
{
    public enum CounterMode { X1 = 1, X2 = 2, X4 = 4 }
    public enum QuadratureMode { Encoder }
    public enum EncoderDirection { Normal, Inverted }

    public class ValueChangeEventArgs : EventArgs
    {
        /// <summary>Time of the reading in 10 ms ticks since ResetTimeStamp.</summary>
        public long TimeStamp { get; set; }
        public long Value { get; set; }
    }

    public delegate void ValueChangeEventHandler(object sender, ValueChangeEventArgs args);

    public class DeviceManager
    {
        public delegate void DeviceConnectionEventHandler(DeviceConnectionEventArgs args);

        public class DeviceConnectionEventArgs : EventArgs
        {
            public object Device { get; set; }
            public bool IsConnected { get; set; }
        }

        /// <summary>Hot-plug; the simulated device is present from Initialize on and never unplugged.</summary>
        public event DeviceConnectionEventHandler OnConnectionChanged { add { } remove { } }

        public List<object> Devices { get; } = new List<object>();

        public void Initialize()
        {
            Devices.Add(new QSB_S());
        }

        public object GetDeviceOfType(int index, Type type)
        {
            return Devices.Where(type.IsInstanceOfType).ElementAtOrDefault(index);
        }

        public void Shutdown()
        {
            foreach (QSB_S qsb in Devices) qsb.Close();
            Devices.Clear();
        }
    }

    public class QSB_S
    {
        /// <summary>Encoder cycles per second while the cable is paid out.</summary>
        private const int CyclesPerSecond = 25;

        public event ValueChangeEventHandler OnCountChange;

        private readonly object _lock = new object();
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private CounterMode _mode = CounterMode.X1;
        private EncoderDirection _direction = EncoderDirection.Normal;
        private long _count, _lastTimeStamp = -1;
        private double _cycles;
        private Thread _stream;
        private volatile bool _streaming;

        public void Open() { }

        public void Close()
        {
            CancelStreaming();
        }

        public void SetCounterMode(CounterMode mode) { _mode = mode; }

        public void SetQuadratureMode(QuadratureMode mode) { }

        /// <summary>The preset register only bounds the count in modulo-N counting, which nothing selects.</summary>
        public void SetPreset(uint preset) { }

        public void ResetTimeStamp()
        {
            lock (_lock) { _clock.Restart(); _lastTimeStamp = -1; }
        }

        public void ResetCount()
        {
            lock (_lock) _count = 0;
        }

        public uint GetCount()
        {
            lock (_lock) return (uint)_count;
        }

        public EncoderDirection GetDirection() { return _direction; }

        public void SetDirection(EncoderDirection direction) { _direction = direction; }

        /// <summary>
        /// Every interval milliseconds the count moves with the cable, and OnCountChange is raised
        /// on the device's own thread once it has moved by at least threshold since the last report.
        /// </summary>
        public void StreamEncoderCount(uint threshold, uint interval)
        {
            CancelStreaming();
            _streaming = true;
            _stream = new Thread(() =>
            {
                long reported = long.MinValue;
                long last = _clock.ElapsedMilliseconds;
                while (_streaming)
                {
                    Thread.Sleep((int)interval);
                    ValueChangeEventArgs args;
                    lock (_lock)
                    {
                        long now = _clock.ElapsedMilliseconds;
                        _cycles += CyclesPerSecond * Math.Max(0, now - last) / 1000.0;
                        last = now;
                        long step = (long)_cycles * (int)_mode;
                        _cycles -= (long)_cycles;
                        _count += _direction == EncoderDirection.Normal ? step : -step;
                        if (reported != long.MinValue && Math.Abs(_count - reported) < threshold) continue;
                        _lastTimeStamp = Math.Max(_lastTimeStamp + 1, now / 10);
                        args = new ValueChangeEventArgs { TimeStamp = _lastTimeStamp, Value = reported = _count };
                    }
                    if (_streaming) OnCountChange?.Invoke(this, args);
                }
            }) { IsBackground = true, Name = "QSB-S stream" };
            _stream.Start();
        }

        public void CancelStreaming()
        {
            _streaming = false;
        }
    }
}
