/*
 * Gathers WinForms helpers built on Win32 calls: a folder picker on SHBrowseForFolder, a launcher
 * that scrolls a FolderBrowserDialog's selected folder into view, bitmap creation and fitting for
 * PictureBox controls, and a helper that returns a control's centre in screen coordinates.
 * FolderBrowser.ShowDialog fills a Browseinfo and passes it to Win32Sdk. It then reads the chosen
 * path back from unmanaged buffers and frees them on every exit. FitImage expects the caller to
 * keep the full-size image in PictureBox.Tag, and it computes the fitted size through
 * GetScaledImageDimensions. The remaining members are P/Invoke declarations, constants and plain
 * data holders.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using Timer = System.Windows.Forms.Timer;

namespace Lorvolia
{
    /// <summary>
    /// Utility functions that were originally within frmMain.
    /// </summary>
    public class Utils
    {
        public static string LastFolder = "";
        /// <summary>
        /// SHBrowseForFolder: Structure used by unmanaged code to receive information about the folder
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        [ComVisible(true)]
        public class Browseinfo
        {
            /// <summary>
            /// Field order and types must stay as they are, because the sequential layout is what
            /// SHBrowseForFolder reads as its argument. It is a class, so the marshaller passes it
            /// by reference.
            /// </summary>
            public IntPtr hwndOwner;
            public IntPtr pidlRoot;
            /// <summary>
            /// Must point to a caller-allocated buffer; ShowDialog allocates 260 characters here
            /// and the shell writes the selected item's display name into it.
            /// </summary>
            public IntPtr pszDisplayName;
            public string lpszTitle;
            public int ulFlags;
            /// <summary>
            /// Left zero by ShowDialog, so no callback runs and lParam is never read.
            /// </summary>
            public IntPtr lpfn;
            public IntPtr lParam;
            public int iImage;
        }

        /// <summary>
        /// junk - but required to be public so is within Utils
        /// </summary>
        public class Contractor
        {
            public bool BDirty;
            public Image BmpCertificate;
            public byte[] BmpCertificateStream;
            public Image BmpLogo;

            public byte[] BmpStream;
            private readonly string _mStrName;

            /// <summary>
            /// Name and index are fixed at construction; every other member is a public mutable
            /// field, and the string fields start empty rather than null.
            /// </summary>
            public Contractor(string strName, long nIndex)
            {
                NIndex = nIndex;
                _mStrName = strName;
            }

            public string Cert = "";

            public long NIndex { get; }

            public string StrContact = "";

            public string StrEmail = "";

            public string StrFax = "";

            public string StrLocation = "";

            public string StrMobile = "";

            public string StrName
            {
                // Gives an empty string when the constructor received null, so callers never get
                // null from this property.
                get
                {
                    // ReSharper disable once ConstantConditionalAccessQualifier
                    return _mStrName ?? "";
                }
            }

            public string StrState = "";

            public string StrTel = "";

            public string StrTown = "";

            public string StrZip = "";

            public string Surveyor = "";

            public string Web = "";
        }

        public class FolderBrowser : Component
        {
            /// <summary>
            /// browse dialog parameters
            /// </summary>
            private BrowseFlags _mFlags;
            /// <summary>
            /// Browse Dialog parameters
            /// </summary>
            private string _mStrTitle;
            /// <summary>
            /// constructor for dialog helper
            /// </summary>
            public FolderBrowser()
            {
                // Starts with no flags and an empty title, which makes ShowDialog fall back to its
                // built-in "Select Folder" caption.
                _mFlags = BrowseFlags.BifDefault;
                _mStrTitle = "";
            }

            /// <summary>
            /// Set only when ShowDialog returns OK; a cancelled or failed call leaves the previous
            /// values, which start as null.
            /// </summary>
            public string DirectoryPath { get; private set; }

            public string DisplayName { get; private set; }

            /// <summary>
            /// Write-only; an empty string keeps the default caption because ShowDialog checks the
            /// length.
            /// </summary>
            public string Title
            {
                set
                {
                    _mStrTitle = value;
                }
            }

            /// <summary>
            /// the flags that affect how the dialog is displayed
            /// </summary>
            public BrowseFlags Flags
            {
                // Write-only; ShowDialog casts the value straight to the native int, so combined
                // bits pass through unchanged.
                set
                {
                    _mFlags = value;
                }
            }

            /// <summary>
            /// displays the folder browser
            /// </summary>
            /// <returns>Dialog Results</returns>
            public DialogResult ShowDialog()
            {
                // Returns OK only after both the shell item and its file-system path were
                // obtained. Cancel covers a dismissed dialog and items with no file-system path,
                // and Abort covers any exception.
                var bi = new Browseinfo();
                var pidl = IntPtr.Zero;
                var pszPath = IntPtr.Zero;

                bi.pszDisplayName = IntPtr.Zero;
                bi.lpfn = IntPtr.Zero;
                bi.lParam = IntPtr.Zero;
                bi.lpszTitle = "Select Folder";
                try
                {
                    if (_mStrTitle.Length > 0)
                    {
                        bi.lpszTitle = _mStrTitle;
                    }

                    bi.ulFlags = (int)_mFlags;
                    // Both buffers hold 260 characters of the platform's default character size,
                    // matching the CharSet.Auto imports that write into them.
                    bi.pszDisplayName = Marshal.AllocHGlobal(260 * Marshal.SystemDefaultCharSize);

                    // Blocks until the user closes the dialog; a zero ID list means the dialog was
                    // cancelled.
                    pidl = Win32Sdk.SHBrowseForFolder(bi);

                    if (pidl == IntPtr.Zero)
                    {
                        return DialogResult.Cancel;
                    }

                    pszPath = Marshal.AllocHGlobal(260 * Marshal.SystemDefaultCharSize);
                    // Fails for shell items that are not file-system objects, such as those
                    // offered when computer or printer browsing flags are set.
                    if (!Win32Sdk.SHGetPathFromIDList(pidl, pszPath))
                    {
                        return DialogResult.Cancel;
                    }

                    DirectoryPath = Marshal.PtrToStringAuto(pszPath);
                    DisplayName = Marshal.PtrToStringAuto(bi.pszDisplayName);
                }

                catch
                {
                    // The finally block still runs after this return, so the buffers are released
                    // on this path too.
                    return DialogResult.Abort;
                }
                finally
                {
                    // free memory used
                    if (pidl != IntPtr.Zero)
                    {
                        // The ID list comes from the shell's COM allocator, so it is released with
                        // FreeCoTaskMem rather than FreeHGlobal.
                        Marshal.FreeCoTaskMem(pidl);
                    }
                    if (pszPath != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pszPath);
                    }
                    if (bi != null)
                    {
                        Marshal.FreeHGlobal(bi.pszDisplayName);
                    }
                }

                return DialogResult.OK;
            }

            private IntPtr GetStartLocationPath()
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Flags to control the appearance and behaviour of the folder browse
        /// dialog.
        /// </summary>
        [Serializable]
        [Flags]
        public enum BrowseFlags
        {
            /// <summary>
            ///     Default
            /// </summary>
            BifDefault = 0x0,

            /// <summary>
            ///     For finding a computer
            /// </summary>
            BifBrowseforcomputer = 0x1000,

            /// <summary>
            ///     For finding a printer
            /// </summary>
            BifBrowseforprinter = 0x2000,

            /// <summary>
            ///     Includes files as well as folders
            /// </summary>
            BifBrowseincludefiles = 0x4000,

            /// <summary>
            ///     Includes URLs
            /// </summary>
            BifBrowseincludeurls = 0x80,

            /// <summary>
            ///     Never go below domain level
            /// </summary>
            BifDontgobelowdomain = 0x2,

            /// <summary>
            ///     Display an edit control in which the user may type a name
            /// </summary>
            BifEditbox = 0x10,

            /// <summary>
            ///     New UI with resizing etc.
            /// </summary>
            BifNewdialogstyle = 0x40,

            /// <summary>
            ///     Don't have the New Folder button
            /// </summary>
            BifNonewfolderbutton = 0x200,

            /// <summary>
            ///     Only return things which are actual file system objects
            /// </summary>
            // ReSharper disable once InconsistentNaming
            BifReturnfsancestors = 0x8,

            /// <summary>
            ///     ONly return actual file system directories
            /// </summary>
            BifReturnonlyfsdirs = 0x1,

            /// <summary>
            ///     For sharable resources
            /// </summary>
            BifShareable = 0x8000,

            /// <summary>
            ///     Provide a status text window
            /// </summary>
            BifStatustext = 0x4,

            /// <summary>
            ///     Provide a hint as to the usage of a name edit box
            /// </summary>
            BifUahint = 0x100,

            /// <summary>
            ///     Provide validation feedback when editing
            /// </summary>
            BifValidate = 0x20,

            /// <summary>
            /// do not translate
            /// </summary>
            BifNotranslatetargets = 0x400
        }

        /// <summary>
        /// Scrolls a FolderBrowserDialog's selected folder into view. While ShowDialog blocks, a
        /// WinForms timer locates the open dialog's tree view and sends it messages.
        /// </summary>
        public static class FolderBrowserLauncher
        {
            /// <summary>
            /// Use findwindow to work out where we are  
            /// </summary>
            /// <param name="lpClassName"></param>
            /// <param name="lpWindowName"></param>
            /// <returns>the window handle</returns>
            [DllImport("user32.dll", SetLastError = true)]
            private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

            [DllImport("user32.dll")]
            private static extern IntPtr GetDlgItem(IntPtr hDlg, int nIdDlgItem);

            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            private static extern IntPtr SendMessage(
                IntPtr hWnd,
                /* HWND */
                uint msg,
                /* UINT */
                IntPtr wParam,
                /* WPARAM */
                IntPtr lParam
                /* LPARAM */
            );

            /// <summary>
            /// Off Windows NT the dialog is shown directly. Otherwise a timer makes up to ten
            /// one-second attempts to scroll the tree view's selected item into view. After that it
            /// sends keystrokes instead.
            /// </summary>
            public static DialogResult ShowFolderBrowser(FolderBrowserDialog dlg, IWin32Window parent = null)
            {
                // Without user32 (Mono on Linux) the dialog shows its selection itself.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return dlg.ShowDialog(parent);
                var result = DialogResult.Cancel;

                // Captured by the tick handler, so the handler can end the retries early by
                // setting this to zero.
                int retries = 10;

                // A WinForms timer ticks on the UI thread, and the modal loop inside
                // dlg.ShowDialog keeps dispatching its ticks. The using block disposes the timer
                // once the dialog closes, whatever point the retries reached.
                using (var t = new Timer())
                {
                    t.Tick += (s, a) =>
                    {
                        if (retries > 0)
                        {
                            --retries;

                            // Matches by caption alone, so a dialog with any other title makes
                            // every attempt miss and leads to the keystroke fallback.
                            var hBrowseDlg = FindWindow(null, TopLevelSearchString);
                            if (hBrowseDlg != IntPtr.Zero)
                            {
                                // Walks two levels down: the dialog's child with ID
                                // DlgItemBrowseControl, then that control's child with ID
                                // DlgItemTreeView.
                                var hBrowseCtl = GetDlgItem(hBrowseDlg, DlgItemBrowseControl);
                                if (hBrowseCtl != IntPtr.Zero)
                                {
                                    var hTreeView = GetDlgItem(hBrowseCtl, DlgItemTreeView);
                                    if (hTreeView != IntPtr.Zero)
                                    {
                                        // Asks the tree view for its caret item, the current
                                        // selection. Zero means nothing is selected yet, so this
                                        // tick is used up and the next one tries again.
                                        var selection = SendMessage(hTreeView, TvmGetnextitem, (IntPtr)TvgnCaret, IntPtr.Zero);
                                        if (selection != IntPtr.Zero)
                                        {
                                            SendMessage(hTreeView, TvmEnsurevisible, IntPtr.Zero, selection);
                                            // Zeroing retries as well as stopping the timer keeps
                                            // any tick already queued from running the keystroke
                                            // fallback.
                                            retries = 0;
                                            t.Stop();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached on the tick after ten unsuccessful attempts, about eleven
                            // seconds after opening. The keys go to whichever window has focus,
                            // normally the dialog. They tab twice, then move the selection down
                            // two and back up two, so it ends on the same item but scrolled into
                            // view.
                            t.Stop();
                            SendKeys.Send("{TAB}{TAB}{DOWN}{DOWN}{UP}{UP}");
                        }
                    };

                    // The first attempt happens one full interval after Start, not immediately.
                    t.Interval = 1000;
                    t.Start();

                    // Blocks here while the timer keeps firing; the dialog result is returned
                    // after the timer is disposed.
                    result = dlg.ShowDialog(parent);
                }

                return result;
            }

            private const string TopLevelSearchString = "Browse For Folder";

            private const int DlgItemBrowseControl = 0x00;
            private const int DlgItemTreeView = 0x64;

            /// <summary>
            /// Tree-view message IDs are offsets from this base; TvmGetnextitem and
            /// TvmEnsurevisible are the ones sent in ShowFolderBrowser.
            /// </summary>
            private const int TvFirst = 0x1100;

            private const int TvmSelectitem = (TvFirst + 11);

            private const int TvmGetnextitem = (TvFirst + 10);

            private const int TvmGetitem = (TvFirst + 12);

            private const int TvmEnsurevisible = (TvFirst + 20);

            private const int TvgnRoot = 0x0;

            private const int TvgnNext = 0x1;

            private const int TvgnChild = 0x4;

            private const int TvgnFirstvisible = 0x5;

            private const int TvgnNextvisible = 0x6;

            /// <summary>
            /// Passed as wParam with TvmGetnextitem to request the selected item.
            /// </summary>
            private const int TvgnCaret = 0x9;
        }

        public struct ProjectDetails
        {
            public string StrLocation;
            public string StrName;
        }

        /// <summary>
        /// Shell imports used by FolderBrowser. CharSet.Auto selects the wide-character entry
        /// points on Windows NT, which is why the buffers are sized with SystemDefaultCharSize.
        /// </summary>
        public class Win32Sdk
        {
            /// <summary>
            /// SHBrowseForFolder function
            /// </summary>
            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            public static extern IntPtr SHBrowseForFolder(Browseinfo bi);

            /// <summary>
            /// SHGetPathFromIDList: returns the path of a display name
            /// </summary>
            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            public static extern bool SHGetPathFromIDList(IntPtr pidl, IntPtr pszPath);

            /// <summary>
            /// SHGetSpecialFolderLocation
            /// </summary>
            [DllImport("shell32.dll", CharSet = CharSet.Auto)]
            public static extern int SHGetSpecialFolderLocation(IntPtr hwnd, int csidl, ref IntPtr ppidl);
        }

        /// <summary>
        /// With this flag, RemoveMenu treats nPosition as a zero-based item position instead of a
        /// command ID.
        /// </summary>
        private const int MfByposition = 0x0400;

        //
        // Menu constants
        //
        private const int MfRemove = 0x1000;
        private const int MfDisabled = 0x00000002;

        [DllImport("user32.Dll")]
        public static extern int RemoveMenu(int hMenu, int nPosition, int wFlags);

        [DllImport("User32.Dll")]
        public static extern IntPtr GetSystemMenu(int hWnd, bool bRevert);

        [DllImport("User32.Dll")]
        public static extern IntPtr GetMenuItemCount(int hMenu);

        [DllImport("User32.Dll")]
        public static extern IntPtr DrawMenuBar(int hwnd);

        /// <summary>
        /// Field order mirrors the native list-view column structure, so it can be sent with
        /// LvmSetcolumn. The mask selects which fields the control reads, for example LvcfFmt |
        /// LvcfImage for fmt and iImage.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
        public struct Lvcolumn
        {
            public uint mask;
            public int fmt;
            public int cx;
            public IntPtr pszText;
            public int cchTextMax;
            public int iSubItem;
            public int iImage;
            public int iOrder;
        }

        /// <summary>
        /// Overload for messages whose parameters are plain numbers, such as LvmGetheader, which
        /// returns the list view's header handle.
        /// </summary>
        [DllImport("user32.dll", SetLastError = false)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);

        public const uint LvmGetheader = 0x1000 + 31;

        public const uint HdmSetimagelist = 0x1200 + 8;

        public const uint LvmSetcolumn = (0x1000 + 26);

        public const uint LvcfFmt = 0x0001;

        public const uint LvcfImage = 0x0010;

        public const int LvcfmtImage = 0x0800;

        public const int LvcfmtBitmapOnRight = 0x0FFE;

        /// <summary>
        /// Passing Lvcolumn by ref sends the address of a marshalled copy as lParam, so the control
        /// can read the structure.
        /// </summary>
        [DllImport("User32", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, uint wParam, ref Lvcolumn lParam);

        #region image stuff

        /// <summary>
        /// Renders the text in 24-point bold Verdana, dark grey on grey, onto a bitmap as large as
        /// the measured text. A 1x1 bitmap only supplies a Graphics for measuring, and new
        /// Bitmap(bmp, size) then makes the real canvas. Sizes are truncated: text measuring 180.6
        /// x 38.9 gives a 180 x 38 bitmap.
        /// </summary>
        public static Bitmap CreateImage(string sImageText)
        {
            const int X = 0;
            const int Y = 0;
            Bitmap bmp = new Bitmap(1, 1);
            Graphics gfx = Graphics.FromImage(bmp);
            var width = 0;
            var height = 0;
            var itsFont = new Font("Verdana", 24, FontStyle.Bold, GraphicsUnit.Point);
            var sizeText = gfx.MeasureString(sImageText, itsFont);
            width = (int)sizeText.Width;
            sizeText = gfx.MeasureString(sImageText, itsFont);
            height = (int)sizeText.Height;
            bmp = new Bitmap(bmp, new Size(width, height));
            gfx = Graphics.FromImage(bmp);
            gfx.Clear(Color.Gray);
            gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            gfx.DrawString(sImageText, itsFont, new SolidBrush(Color.DarkGray), X, Y);
            gfx.Flush();

            return bmp;
        }

        /// <summary>
        /// The side whose box-to-image ratio is smaller picks the ratio, so the image fits the box.
        /// Example: 400x300 into 200x100 uses 100/300 and gives 133x100; into 100x200 it uses
        /// 100/400 and gives 100x75. Current width and height must be non-zero.
        /// </summary>
        public static Size GetScaledImageDimensions(int currentImageWidth, int currentImageHeight, int desiredImageWidth, int desiredImageHeight)
        {
            double resizeRatio = 0;

            // Both branches pick the smaller of the two ratios. A box larger than the image
            // enlarges it: 100x50 into 400x400 takes min(4, 8) = 4 and gives 400x200.
            if (currentImageHeight > currentImageWidth)
            {
                if ((double)desiredImageHeight / currentImageHeight > (double)desiredImageWidth / currentImageWidth)
                {
                    resizeRatio = (double)desiredImageWidth / currentImageWidth;
                }
                else
                {
                    resizeRatio = (double)desiredImageHeight / currentImageHeight;
                }
            }
            else
            {
                if ((double)desiredImageHeight / currentImageHeight > (double)desiredImageWidth / currentImageWidth)
                {
                    resizeRatio = (double)desiredImageWidth / currentImageWidth;
                }
                else
                {
                    resizeRatio = (double)desiredImageHeight / currentImageHeight;
                }
            }

            // The casts truncate, so 400x300 scaled by 1/3 gives 133 for the width rather than
            // 133.33.
            return new Size((int)(currentImageWidth * resizeRatio), (int)(currentImageHeight * resizeRatio));
        }

        /// <summary>
        /// attempts to fit the current image within the PictureBox it is contained in
        /// </summary>
        /// <param name="doFit">should we attempt to fit the image ?</param>
        /// <param name="pb">the picturebox within which the image will fit</param>
        /// <returns>true or false depending on whether the image could be fitted</returns>
        public static bool FitImage(bool doFit, ref PictureBox pb)
        {
            // The displayed image is always rebuilt from the original in Tag, so repeated fits do
            // not degrade quality. A null Tag leaves the box untouched but still returns true.
            try
            {
                if (pb.Tag != null)
                {
                    if (doFit)
                    {
                        // Any Tag that is not an Image makes this cast throw, and the catch then
                        // reports failure.
                        var originalImage = (Image)pb.Tag;
                        var imageSize = GetScaledImageDimensions(
                            originalImage.Width,
                            originalImage.Height,
                            pb.Width,
                            pb.Height
                        );
                        // The scaled copy is centred, so on one axis a band of the box stays
                        // empty.
                        var resizedImage = new Bitmap(originalImage, imageSize.Width, imageSize.Height);
                        pb.Image = null;
                        pb.SizeMode = PictureBoxSizeMode.CenterImage;
                        pb.Image = resizedImage;
                    }
                    else
                    {
                        // Normal mode draws the original at full size from the top-left corner, so
                        // anything larger than the box is cropped.
                        pb.Image = null;
                        pb.SizeMode = PictureBoxSizeMode.Normal;
                        pb.Image = (Image)pb.Tag;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"The selected image could not be resized so is displayed cropped : " + $"\n{ex.Message}");
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Location is relative to the parent's client area, so it is converted with the parent's
        /// PointToScreen. A control without a parent keeps its location unchanged. Example: a
        /// 100x40 control at (10,20) whose parent client origin is screen (200,300) gives (210,320)
        /// plus (50,20) = (260,340). Odd sizes lose the half pixel.
        /// </summary>
        public static Point AnchorPointFromControl(Control anchorControl)
        {
            if (anchorControl == null)
            {
                throw new ArgumentException();
            }

            var loc = anchorControl.Location;
            var size = anchorControl.Size;
            if (anchorControl.Parent != null)
            {
                loc = anchorControl.Parent.PointToScreen(loc);
            }

            return loc + new Size(size.Width / 2, size.Height / 2);
        }
    }
}
