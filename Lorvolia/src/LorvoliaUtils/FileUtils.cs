using System;
using System.IO;

namespace LorvoliaUtils
{
    /// <summary>
    /// File system helpers.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Deletes a folder with everything in it, read-only files included. A folder that does
        /// not exist is left alone.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(path, true);
        }

        /// <summary>
        /// Renames a file to newName (its extension kept) inside folder and returns the new path,
        /// or "" when the file does not exist or cannot be moved.
        /// </summary>
        public static string RenameFile(string path, string folder, string newName)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return "";
                }
                string target = Path.Combine(folder, newName + Path.GetExtension(path));
                File.Move(path, target);
                return target;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
