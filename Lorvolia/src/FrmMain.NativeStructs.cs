/*
 * Declares managed copies of Win32 window and icon structures for FrmMain, laid out to match the
 * native memory order so they can be marshalled to and from native window messages and calls.
 * MINMAXINFO and WINDOWPOS carry sizing and placement data made of POINT values and window
 * handles. IconInfo mirrors ICONINFO, pairing a hotspot with two bitmap handles. None of these
 * types holds state of its own.
 */
using CodeArtEng.Controls;
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Media;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Security;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Linq;
using Telerik.WinControls.UI;
using static Lorvolia.Utils;

namespace Lorvolia
{
    //-----------------------------------------------------------------------------
    public partial class FrmMain : Form
    {
        delegate void SomeFunctionDelegate(string param1);
        //-----------------------------------------------------------------------------
        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO
        {
            /// <summary>
            /// Sequential layout makes field order the wire format, so these five POINT fields must
            /// stay in this order; Win32 reserves the first and does not use it.
            /// </summary>
            public POINT ptReserved;
            /// <summary>
            /// Width and height, in pixels, of the window when maximized, followed by the top-left
            /// position it takes when maximized.
            /// </summary>
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            /// <summary>
            /// Smallest and largest size the user can reach by dragging the window border.
            /// </summary>
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        };
        //-----------------------------------------------------------------------------
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            /// <summary>
            /// x coordinate of point.
            /// </summary>
            public int X;
            /// <summary>
            /// y coordinate of point.
            /// </summary>
            public int Y;
        }
        //-----------------------------------------------------------------------------
        [StructLayout(LayoutKind.Sequential)]
        private struct WINDOWPOS
        {
            /// <summary>
            /// The window being moved and the window it is placed after in the Z order.
            /// </summary>
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            /// <summary>
            /// Width and height of the window, while x and y give its position.
            /// </summary>
            public int cx;
            public int cy;
            public IntPtr flags;
        };
        //-----------------------------------------------------------------------------
        public struct IconInfo
        {
            /// <summary>
            /// True for an icon and false for a cursor; the hotspot values below count only for
            /// cursors, since an icon's hotspot is its centre.
            /// </summary>
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            /// <summary>
            /// Handles to the mask and colour bitmaps of the icon, in the native ICONINFO order.
            /// </summary>
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }
    }
}
