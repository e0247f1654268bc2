/*
 * Static WinForms helpers: they render text to a bitmap, scale an image to fit a box, switch a
 * PictureBox between a fitted copy and the original image, strip the last two items from a
 * window's system menu, show the shell folder picker, and find the screen centre of a control.
 * FitImage reads the original image from the PictureBox Tag and sizes it through
 * GetScaledImageDimensions. FolderBrowser fills a BROWSEINFO, calls SHBrowseForFolder and then
 * SHGetPathFromIDList, and frees its unmanaged buffers in a finally block. Contractor and
 * ProjectDetails only hold data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;


namespace velteDor.uCtrl
{
	public class Utils
	{
		[DllImport("user32.Dll")]
		public static extern IntPtr RemoveMenu(int hMenu, int nPosition, long wFlags);
		/// <summary>
		/// This private int overload is the one DisableCloseButton binds to, because its flag
		/// arguments are int and an exact int match beats the long overload.
		/// </summary>
		[DllImport("user32.Dll", EntryPoint = "RemoveMenu")]
		private static extern IntPtr RemoveMenu(int hMenu, int nPosition, int wFlags);
		[DllImport("User32.Dll")]
		public static extern IntPtr GetSystemMenu(int hWnd, bool bRevert);
		[DllImport("User32.Dll")]
		public static extern IntPtr GetMenuItemCount(int hMenu);
		    

		/// <summary>
		/// MF_BYPOSITION makes nPosition a zero-based item index rather than a command identifier.
		/// </summary>
		private const int MF_BYPOSITION = 0x0000400;
		private const int MF_REMOVE = 0x00001000;
		private const int MF_DISABLED = 0x00000002;


		/// <summary>
		/// A throwaway 1x1 bitmap supplies a Graphics to measure the text. A bitmap of the measured
		/// size, truncated to int, is then cleared to gray and the text is drawn in dark gray at
		/// its top-left corner.
		/// </summary>
		public static Bitmap CreateImage(string sImageText)
		{ 
			Bitmap bmp = new Bitmap(1, 1);
			int w = 0;
			int h = 0;
			Font stdFont = new Font("Verdana", 24, FontStyle.Bold, GraphicsUnit.Point);
			Graphics g = Graphics.FromImage(bmp);
			w = (int)g.MeasureString(sImageText, stdFont).Width;
			h = (int)g.MeasureString(sImageText, stdFont).Height;
			// The 1x1 source is only stretched here; its pixels are overwritten by the Clear
			// below.
			bmp = new Bitmap(bmp, new Size(w, h));
			g = Graphics.FromImage(bmp);
			g.Clear(Color.Gray);
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.DrawString(sImageText, stdFont, new SolidBrush(Color.DarkGray), 0, 0);
			g.Flush();
			return bmp;
		}


		/// <summary>
		/// Name and index are fixed by the constructor and exposed read-only; every other field is
		/// public and starts empty, or null for the logo.
		/// </summary>
		public class Contractor
		{
			public Contractor(string strName, long nIndex)
			{
				m_nIndex = nIndex;
				m_strName = strName;
			}

			private long m_nIndex;
			public long nIndex
			{
				get { return m_nIndex; }
			}

			private string m_strName;
			public string strName
			{
				get { return m_strName; }
			}

			public string strContact = "";
			public string strLocation = "";
			public string strTown = "";
			public string strState = "";
			public string strZip = "";
			public string strTel = "";
			public string strEmail = "";
			public string strMobile = "";
			public string strFax = "";
			public Image bmpLogo = null;
			public bool bDirty = false;

		}


		/// <summary>
		/// Function returns dimensions for desired image
		/// </summary>
		/// <param name="currentImageWidth">Actual width of image</param>
		/// <param name="currentImageHeight">Actual height of image</param>
		/// <param name="desiredImageWidth">Desired width of image</param>
		/// <param name="desiredImageHeight">Desired height of image</param>
		public static Size GetScaledImageDimensions(int currentImageWidth,
							int currentImageHeight,
							int desiredImageWidth,
							int desiredImageHeight)
		{
			double scaleMultiplier = 0;

			// The side whose box-to-image ratio is smaller picks the scale, so the image fits.
			// Box 100x300 (taller) scales by width: a 400x200 image gives 0.25, so 100x50. Box
			// 300x100 scales by height: 100/200 = 0.5, so 200x100.
			if(currentImageHeight > currentImageWidth )
				if((double) desiredImageHeight/(double) currentImageHeight > (double) desiredImageWidth/(double) currentImageWidth )
					scaleMultiplier = (double) desiredImageWidth/(double) currentImageWidth;
				else
					scaleMultiplier  = (double) desiredImageHeight/(double) currentImageHeight;
			else
				if( (double) desiredImageHeight/(double) currentImageHeight > (double) desiredImageWidth/(double) currentImageWidth )
					scaleMultiplier = (double) desiredImageWidth/(double) currentImageWidth;
				else
					scaleMultiplier = (double) desiredImageHeight/(double) currentImageHeight;

			// The casts truncate, so 333.9 becomes 333. A box larger than the image gives a
			// multiplier above 1, so the image is enlarged.
			return new Size((int) (currentImageWidth * scaleMultiplier),
					(int) (currentImageHeight * scaleMultiplier));
		}


		/// <summary>
		/// pb.Tag must hold the original Image. With doFit the box shows a scaled, centred copy;
		/// otherwise it shows the original at Normal size mode, cropped at the right and bottom. A
		/// null Tag changes nothing and still returns true.
		/// </summary>
		public static bool FitImage(bool doFit, ref PictureBox pb)
		{
			try
			{
				
				if (pb.Tag != null)
				{
					if (doFit)
					{
						// A Tag that is not an Image throws here, and the catch turns that into a
						// message box and a false result.
						Image bmpOrig = (Image)pb.Tag;
						Size sz = GetScaledImageDimensions(
									bmpOrig.Width,
									bmpOrig.Height,
									pb.Width,
									pb.Height);
						Bitmap bmpNew = new Bitmap(bmpOrig, sz.Width, sz.Height);

						pb.Image = null;
						pb.SizeMode = PictureBoxSizeMode.CenterImage;
						pb.Image = bmpNew;
					}
					else
					{
						pb.Image = null;
						pb.SizeMode = PictureBoxSizeMode.Normal;
						pb.Image = (Image)pb.Tag;
					}
				}
				return true;

			}
			catch (Exception e)
			{
				MessageBox.Show("The selected image could not be resized so is displayed cropped : \n"
						+ e.Message);
				return false;
			}

		}

		#region Disable Close Button

		//Usage: Put DisableCloseButton(Handle); in theform constructor (InitComponents)

		/// <summary>
		/// Disable form close button
		/// </summary>
		public static void DisableCloseButton(int hWnd)
		{
			// With bRevert false, GetSystemMenu returns the window's own system menu so it can be
			// changed.
			IntPtr hMenu = GetSystemMenu(hWnd, false);
			IntPtr nCnt = GetMenuItemCount(hMenu.ToInt32());
			// The last item is removed first, so index count-2 still points at the item that was
			// above it. On the standard system menu these two are usually Close and the separator
			// before it. The result of RemoveMenu is ignored, so a menu with fewer items fails
			// silently.
			RemoveMenu(hMenu.ToInt32(), nCnt.ToInt32() - 1, MF_BYPOSITION | MF_DISABLED);
			RemoveMenu(hMenu.ToInt32(), nCnt.ToInt32() - 2, MF_BYPOSITION | MF_DISABLED);
			// Redraws the menu bar so the change shows at once.
			DrawMenuBar(hWnd);
		}

		[DllImport("User32.Dll")]
		public static extern IntPtr DrawMenuBar(int hwnd);

		#endregion  // Disable Close Button	

		#region Folder Browser

		/// <summary>
		/// Stores details of the recently used projects so that they can be added to the projects menu.
		/// </summary>
		public struct ProjectDetails
		{
			public string strName;
			public string strLocation;
		}

		/// <summary>
		///  BROWSEINFO
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto), ComVisibleAttribute(true)]
		public class BROWSEINFO
		{
			public IntPtr hwndOwner;
			public IntPtr pidlRoot;
			public IntPtr pszDisplayName;
			public string lpszTitle;
			public int ulFlags;
			public IntPtr lpfn;
			public IntPtr lParam;
			public int iImage;
		}

		/// <summary>
		/// Win32 routines exposed through pinvoke to the native shell32.dll Browser routines
		/// </summary>
		public class Win32SDK
		{
			[DllImport("shell32.dll", CharSet = CharSet.Auto)]
			public static extern IntPtr SHBrowseForFolder(BROWSEINFO bi);

			[DllImport("shell32.dll", CharSet = CharSet.Auto)]
			public static extern bool SHGetPathFromIDList(IntPtr pidl, IntPtr pszPath);

			[DllImport("shell32.dll", CharSet = CharSet.Auto)]
			public static extern int SHGetSpecialFolderLocation(IntPtr hwnd, int csidl, ref IntPtr ppidl);
		}

		/// <summary>
		/// These are shell browse flags combined bitwise; ShowDialog casts them straight into
		/// ulFlags.
		/// </summary>
		[Serializable, FlagsAttribute()]
			public enum BrowseFlags
		{
			BIF_DEFAULT = 0,
			BIF_RETURNFSANCESTORS = 0x00000008,
			BIF_VALIDATE = 0x00000020,
			BIF_STATUSTEXT = 0x00000004,
			BIF_SHAREABLE = 0x00008000,
			BIF_NEWDIALOGSTYLE = 0x00000040,
			BIF_EDITBOX = 0x00000010,
			BIF_RETURNONLYFSDIRS = 0x00000001,
			BIF_DONTGOBELOWDOMAIN = 0x00000002,
			BIF_NOTRANSLATETARGETS = 0x00000400,
			BIF_NONEWFOLDERBUTTON = 0x00000200,
			BIF_BROWSEINCLUDEFILES = 0x00004000,
			BIF_BROWSEINCLUDEURLS = 0x00000080,
			BIF_BROWSEFORCOMPUTER = 0x00001000,
			BIF_BROWSEFORPRINTER = 0x00002000,
			BIF_UAHINT = 0x00000100
		}

		public class FolderBrowser : System.ComponentModel.Component
		{
			#region Private Data Members
			/// <summary>
			/// The path and display name stay null until ShowDialog succeeds; Title and Flags can
			/// only be set.
			/// </summary>
			private string m_strDirectoryPath;
			private string m_strTitle;
			private string m_strDisplayName;
			private BrowseFlags m_Flags;
			#endregion
			#region Construction
			public FolderBrowser()
			{
				this.m_Flags = BrowseFlags.BIF_DEFAULT;
				this.m_strTitle = "";
			}
			#endregion
			#region Public Properties
			public string DirectoryPath
			{
				get { return m_strDirectoryPath; }
			}
			public string DisplayName
			{
				get { return this.m_strDisplayName; }
			}
			public string Title
			{
				set	{this.m_strTitle = value;	}
			}
			public BrowseFlags Flags
			{
				set	{this.m_Flags = value;	}
			}
			#endregion
			#region Public Methods
			public DialogResult ShowDialog()
			{
				BROWSEINFO bi = new BROWSEINFO();
				bi.pszDisplayName = IntPtr.Zero;
				bi.lpfn = IntPtr.Zero;
				bi.lParam = IntPtr.Zero;
				bi.lpszTitle = "Select Folder";
				IntPtr pidlSelected = IntPtr.Zero;
				IntPtr pszPath = IntPtr.Zero;
				try
				{
					if(m_strTitle.Length > 0)
						bi.lpszTitle = m_strTitle;
					bi.ulFlags = (int)m_Flags;
					// The buffer holds 260 characters of the platform's default width, which
					// matches the Auto charset of the imports.
					bi.pszDisplayName = Marshal.AllocHGlobal(260 * Marshal.SystemDefaultCharSize);
					pidlSelected = Win32SDK.SHBrowseForFolder(bi);
					// A zero ID list means the dialog was cancelled; the finally block still runs
					// on this early return.
					if(pidlSelected == IntPtr.Zero)
						return System.Windows.Forms.DialogResult.Cancel;
					pszPath = Marshal.AllocHGlobal(260 * Marshal.SystemDefaultCharSize);
					bool success = Win32SDK.SHGetPathFromIDList(pidlSelected,pszPath);
					if(!success)
						return System.Windows.Forms.DialogResult.Cancel;
					// PtrToStringAuto reads up to the terminating null in the buffer that
					// SHGetPathFromIDList filled.
					this.m_strDirectoryPath = Marshal.PtrToStringAuto(pszPath);
					this.m_strDisplayName = Marshal.PtrToStringAuto(bi.pszDisplayName);
				}
				catch(Exception)
				{
					return DialogResult.Abort;
				}
				finally
				{
					if(pidlSelected != IntPtr.Zero)
						Marshal.FreeCoTaskMem(pidlSelected);
					if(pszPath != IntPtr.Zero)
						Marshal.FreeHGlobal(pszPath);
					if(bi != null)
						Marshal.FreeHGlobal(bi.pszDisplayName);
				}
				return DialogResult.OK;
			}
			#endregion
			#region Helper Methods
			private IntPtr GetStartLocationPath()
			{
				IntPtr pidlStart = IntPtr.Zero;
				return pidlStart;
			}
			#endregion

		}
		#endregion	// Folder Browser

		/// <summary>
		/// A null control throws ArgumentException. Location is relative to the parent's client
		/// area, so the parent converts it to screen coordinates; with no parent it is used
		/// unchanged. For example, Location (10,20) under a parent whose client origin is at screen
		/// (100,200), with size 80x30, gives (110,220) plus (40,15), which is (150,235).
		/// </summary>
		public static Point AnchorPointFromControl(Control anchorControl)
		{
			if (anchorControl == null)
				throw new ArgumentException();

			Point anchorPoint = anchorControl.Location;
			Size ctrlSize = anchorControl.Size;

			// the calc below doesnt work for menu/toolStrip children because their Parent is different.
			// hopefully their dropdown code doesn't need the Parent loop below.
			if (anchorControl.Parent != null)
				anchorPoint = anchorControl.Parent.PointToScreen(anchorPoint);

			// these should always position the control to the centre
			return anchorPoint + new Size(ctrlSize.Width / 2, ctrlSize.Height / 2);
		}
	}
}
