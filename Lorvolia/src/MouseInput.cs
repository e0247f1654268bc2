using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lorvolia
{
	/// <summary>
	/// Utility for restarting the mouse hover reset as there is a problem 
	/// </summary>
	public static class MouseInput
	{
		/// <summary>
		/// Field order and types follow the Win32 TRACKMOUSEEVENT layout, so they must not be
		/// reordered.
		/// </summary>
		private struct Trackmouseevent
		{
			public int CbSize;
			public int DwFlags;
			public IntPtr HwndTrack;
			public int DwHoverTime;

			public Trackmouseevent(IntPtr hWnd)
			{
				CbSize = Marshal.SizeOf(typeof(Trackmouseevent));
				HwndTrack = hWnd;
				DwHoverTime = SystemInformation.MouseHoverTime;
				// TmeHover asks for one hover message after the system hover time.
				DwFlags = TmeHover;
			}
		}

		[DllImport("user32", EntryPoint = "TrackMouseEvent")]
		private static extern bool TrackMouseEvent(ref Trackmouseevent lpEventTrack);
		const int TmeHover = 1;

		/// <summary>
		/// Reset the mouse hover function to allow the passing of mouse events to the window under the cursor
		/// </summary>
		/// <param name="windowTrackingMouseHandle"></param>
		public static void ResetMouseHover(IntPtr windowTrackingMouseHandle)
		{
			// Without user32 (Mono on Linux) there is nothing to rearm.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
			Trackmouseevent trackMouseEvents = new Trackmouseevent(windowTrackingMouseHandle);
			// Windows sends a hover only once per request, so this call rearms it.
			TrackMouseEvent(ref trackMouseEvents);
		}

	}
}
