using System;
using System.Windows.Forms;

namespace Lorvolia
{
    internal static class Program
    {
        /// <summary>
        /// The start: the .v55 association, the main window, and CopyMinder's protection check,
        /// which alone lets the window stay open after its start-up form (FrmMain_Shown).
        /// </summary>
        [STAThread]
        internal static void Main()
        {
            Application.EnableVisualStyles();

            try
            {
                FileAssociations.EnsureAssociationsSet();
            }
            catch (Exception)
            {
                // Explorer's refresh call (Shell32) exists on Windows only.
            }

            FrmMain frmMain = new FrmMain();

            int nRet;
            try
            {
                nRet = CopyMinder.CM_CheckProtection(CopyMinder.CheckProtectionOptions.CopyMinderDefault);
            }
            catch (Exception)
            {
                // Without cm.dll the program carries no protection.
                nRet = 88;
            }

            if (nRet == 0)
            {
                frmMain.IsProtected = true;
            }
            else
            {
                MessageBox.Show(CopyMinder.ErrorText(nRet) + " (" + nRet + ")", "Lorvolia Licensing");
            }

            Application.Run(frmMain);
        }
    }
}
