using System;

namespace Lorvolia
{
    /// <summary>Speed and distance, formatted for the main window's labels.</summary>
    public delegate void DataUpdate(string mps, string distance);

    public delegate void DeviceConnection(bool connected);

    /// <summary>
    /// What the main window uses of a distance reader: the encoder (DistanceReader) or the
    /// Rausch inspection software (RauschDistanceReader).
    /// </summary>
    internal interface IDistanceReader : IDisposable
    {
        event DataUpdate DstRead_OnValueUpdate;
        event DeviceConnection DstRead_OnDeviceConnection;
        int Offset { get; set; }
        void Setup(double circumference, uint cpr);
        void Reset();
        void InvertDirection();
    }
}
