using System;
using Microsoft.Win32;

namespace LorvoliaUtils
{
    /// <summary>
    /// Questions about COM classes.
    /// </summary>
    public static class COMUtil
    {
        /// <summary>
        /// True when the class is registered (HKEY_CLASSES_ROOT\CLSID\{clsid}).
        /// </summary>
        public static bool IsThisComObjectInstalled(Guid clsid)
        {
            try
            {
                using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid.ToString("B")))
                {
                    return key != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
