using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace LorvoliaUtils
{
    /// <summary>
    /// Finds and starts other installed programs through the registry's uninstall and App Paths
    /// entries.
    /// </summary>
    public static class WindowUtil
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private const string UninstallKey32 = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

        /// <summary>
        /// Starts exeName from the install folder of the program registered as displayName, or
        /// from defaultFolder when the registry does not name one. Returns quietly when the
        /// program is not there.
        /// </summary>
        public static void RunApplicationByDisplayName(string displayName, string exeName, string defaultFolder)
        {
            string folder = null;
            foreach (RegistryKey key in UninstallEntries(true))
            {
                using (key)
                {
                    if (folder == null && (key.GetValue("DisplayName") as string) == displayName)
                    {
                        folder = key.GetValue("InstallLocation") as string;
                    }
                }
            }
            string exe = Path.Combine(string.IsNullOrEmpty(folder) ? defaultFolder : folder, exeName);
            if (File.Exists(exe))
            {
                Process.Start(new ProcessStartInfo(exe) { WorkingDirectory = Path.GetDirectoryName(exe) });
            }
        }

        /// <summary>
        /// True when an uninstall entry with this display name exists; includeWow6432 also looks
        /// at the 32-bit programs on a 64-bit system.
        /// </summary>
        public static bool IsProgramInstalled(string displayName, bool includeWow6432)
        {
            bool found = false;
            foreach (RegistryKey key in UninstallEntries(includeWow6432))
            {
                using (key)
                {
                    found |= (key.GetValue("DisplayName") as string) == displayName;
                }
            }
            return found;
        }

        /// <summary>
        /// The path registered under App Paths for exeName, or null.
        /// </summary>
        public static string GetAppPath(string exeName)
        {
            foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                using (RegistryKey key = root.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + exeName))
                {
                    if (key?.GetValue("") is string path && path.Length > 0)
                    {
                        return path.Trim('"');
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The assembly version of the program file, e.g. "2.1.0.0".
        /// </summary>
        public static string GetAssemblyVersion(string path) => AssemblyName.GetAssemblyName(path).Version.ToString();

        private static IEnumerable<RegistryKey> UninstallEntries(bool includeWow6432)
        {
            var roots = new List<RegistryKey>();
            foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                foreach (string path in includeWow6432 ? new[] { UninstallKey, UninstallKey32 } : new[] { UninstallKey })
                {
                    RegistryKey key = root.OpenSubKey(path);
                    if (key != null)
                    {
                        roots.Add(key);
                    }
                }
            }
            foreach (RegistryKey key in roots)
            {
                using (key)
                {
                    foreach (string name in key.GetSubKeyNames())
                    {
                        RegistryKey entry = key.OpenSubKey(name);
                        if (entry != null)
                        {
                            yield return entry;
                        }
                    }
                }
            }
        }
    }
}
