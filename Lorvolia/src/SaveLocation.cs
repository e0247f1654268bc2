using System;
using System.IO;
using System.Linq;

namespace Lorvolia
{
    /// <summary>
    /// The folder last used for each kind of file ("project", "video", "image"), kept in the
    /// settings as kind=folder pairs separated by '|'.
    /// </summary>
    public static class SaveLocation
    {
        /// <summary>
        /// The folder last used for kind, or the user's documents folder when there is none yet or
        /// it no longer exists.
        /// </summary>
        public static string SaveFolder(string kind)
        {
            string folder = Entries().Where(e => e[0] == kind).Select(e => e[1]).FirstOrDefault();
            return Directory.Exists(folder) ? folder : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// Records the folder of path (path itself when it is a folder) as the last one used for
        /// kind.
        /// </summary>
        public static void UpdateSavePath(string kind, string path)
        {
            string folder = Directory.Exists(path) ? path : Path.GetDirectoryName(path);
            var entries = Entries().Where(e => e[0] != kind).Select(e => e[0] + "=" + e[1]).ToList();
            entries.Add(kind + "=" + folder);
            Properties.Settings.Default.saveLocations = string.Join("|", entries);
            Properties.Settings.Default.Save();
        }

        private static string[][] Entries() =>
            (Properties.Settings.Default.saveLocations ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => e.Split(new[] { '=' }, 2)).Where(e => e.Length == 2).ToArray();
    }
}
