namespace SELRABEX.raldaZo
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Windows GDI and OLE helpers this library calls. There is no user32, gdi32 or oleaut32 here, so they do
    /// their work in managed code: a window's device context comes from System.Drawing, no device-dependent bitmaps
    /// are made (callers then copy the pixels themselves) and no OLE property frames exist.
    /// </summary>
    public static class Win32
    {
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        public struct BITMAPINFOHEADER
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct BITMAPINFO
        {
            public BITMAPINFOHEADER bmiHeader;
        }

        static readonly Dictionary<IntPtr, Graphics> contexts = new Dictionary<IntPtr, Graphics>();

        /// <summary>The device context of a window (0: the screen), until ReleaseDC.</summary>
        public static IntPtr GetDC(int hwnd)
        {
            Graphics g = Graphics.FromHwnd(new IntPtr(hwnd));
            IntPtr hdc = g.GetHdc();
            lock (contexts) contexts[hdc] = g;
            return hdc;
        }

        public static int ReleaseDC(int hwnd, IntPtr hdc)
        {
            Graphics g;
            lock (contexts)
            {
                if (!contexts.TryGetValue(hdc, out g)) return 0;
                contexts.Remove(hdc);
            }
            g.ReleaseHdc(hdc);
            g.Dispose();
            return 1;
        }

        /// <summary>No device-dependent bitmaps exist here: always fails (returns no handle).</summary>
        public static IntPtr CreateDIBitmap(IntPtr hdc, ref BITMAPINFOHEADER lpbmih, int fdwInit, byte[] lpbInit, ref BITMAPINFO lpbmi, int fuUsage)
        {
            return IntPtr.Zero;
        }

        /// <summary>Frees a GDI object. CreateDIBitmap makes none here, so there is nothing to free.</summary>
        public static bool DeleteObject(IntPtr hObject)
        {
            return false;
        }

        /// <summary>No OLE property frames exist here: returns E_NOTIMPL.</summary>
        public static int OleCreatePropertyFrame(IntPtr hwndOwner, int x, int y, string lpszCaption, int cObjects, ref object ppUnk, int cPages, IntPtr lpPageClsID, int lcid, int dwReserved, IntPtr lpvReserved)
        {
            return unchecked((int)0x80004001);
        }

        /// <summary>The text for a DirectShow/VfW error code.</summary>
        public static string GetVFWError(int hr)
        {
            return "Error code 0x" + hr.ToString("X8");
        }
    }

    /// <summary>The capture device is missing, disconnected or can't be rendered.</summary>
    public class DeviceNotReadyException : Exception
    {
        public DeviceNotReadyException(string message) : base(message)
        {
        }
    }
}
