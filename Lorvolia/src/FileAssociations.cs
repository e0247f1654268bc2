/*
 * Registers per-user Windows file associations under HKEY_CURRENT_USER\Software\Classes. The
 * extension points to a ProgId, the ProgId carries a description, and its shell\open\command
 * launches the executable with the opened file's path. Registry values are written only when they
 * differ, and the shell is notified of association changes once, only if anything was written.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Lorvolia
{
    public class FileAssociation
    {
        /// <summary>
        /// Describes one association handed to EnsureAssociationsSet.
        /// </summary>
        public string Extension { get; set; }
        public string ProgId { get; set; }
        public string FileTypeDescription { get; set; }
        public string ExecutableFilePath { get; set; }
    }

    public class FileAssociations
    {
        // needed so that Explorer windows get refreshed after the registry is updated
        [DllImport("Shell32.dll")]
        private static extern int SHChangeNotify(int eventId, int flags, IntPtr item1, IntPtr item2);

        const int SHCNE_ASSOCCHANGED = 0x8000000;
        const int SHCNF_FLUSH = 0x1000;

        public static void EnsureAssociationsSet()
        {
            // Uses the running executable's own path, so the command always targets wherever the
            // program currently runs from.
            var filePath = Process.GetCurrentProcess().MainModule.FileName;
            EnsureAssociationsSet(new[]{
                new FileAssociation
                {
                    Extension = ".v55",
                    ProgId = "LORVOLIA_550",
                    FileTypeDescription = "Lorvolia 550 project",
                    ExecutableFilePath = filePath
                },
            });
        }
        public static void EnsureAssociationsSet(params FileAssociation[] associations)
        {
            bool madeChanges = false;
            foreach (var association in associations)
            {
                // The non-short-circuit |= makes sure every association is still written after an
                // earlier one reported a change.
                madeChanges |= SetAssociation(
                    association.Extension,
                    association.ProgId,
                    association.FileTypeDescription,
                    association.ExecutableFilePath);
            }

            if (madeChanges)
            {
                // Sent once after all writes so Explorer picks up the new associations.
                SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_FLUSH, IntPtr.Zero, IntPtr.Zero);
            }
        }


        /// <summary>
        /// Returns true if any of the three default values was written. The command value wraps
        /// both the executable path and %1 in quotes, so paths containing spaces each stay a single
        /// argument.
        /// </summary>
        public static bool SetAssociation(string extension, string progId, string fileTypeDescription, string applicationFilePath)
        {
            const string subkeyTemplate = @"Software\Classes\{0}";
            bool madeChanges = false;
            madeChanges |= SetKeyDefaultValue(string.Format(subkeyTemplate, extension), progId);
            madeChanges |= SetKeyDefaultValue(string.Format(subkeyTemplate, progId), fileTypeDescription);
            madeChanges |= SetKeyDefaultValue(string.Format(subkeyTemplate + @"\shell\open\command", progId), "\"" + applicationFilePath + "\" \"%1\"");
            return madeChanges;
        }

        private static bool SetKeyDefaultValue(string keyPath, string value)
        {
            // CreateSubKey opens the key or creates it writable. The unnamed default value is
            // written only when it differs from the wanted string, and the return value says
            // whether a write happened.
            using (var key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                if (key.GetValue(null) as string != value)
                {
                    key.SetValue(null, value);
                    return true;
                }
            }

            return false;
        }
    }
}
