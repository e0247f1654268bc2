using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace LorvoliaUtils
{
    /// <summary>
    /// Downloads a setup (an installer, or a zip holding one) into a working folder and runs it.
    /// </summary>
    public class RemoteInstaller
    {
        private readonly string _folder;

        public RemoteInstaller(string folder)
        {
            _folder = folder;
        }

        /// <summary>
        /// Downloads and starts the setup at url; with waitForExit, returns when it has finished.
        /// Failures are shown to the user.
        /// </summary>
        public void InstallRemoteSetup(string url, bool waitForExit)
        {
            try
            {
                using (Process setup = Process.Start(Download(url)))
                {
                    if (waitForExit)
                    {
                        setup?.WaitForExit();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("The setup could not be downloaded or started:\n" + ex.Message, "Install");
            }
        }

        /// <summary>
        /// Downloads and starts the setup at url, then closes this program so that it can be
        /// replaced. On failure the program keeps running.
        /// </summary>
        public void InstallRemoteSetupWithExit(string url)
        {
            try
            {
                Process.Start(Download(url));
                Application.Exit();
            }
            catch (Exception ex)
            {
                MessageBox.Show("The setup could not be downloaded or started:\n" + ex.Message, "Install");
            }
        }

        /// <summary>
        /// The local path of the setup to run: the downloaded file, or for a zip the first .exe or
        /// .msi inside it.
        /// </summary>
        private string Download(string url)
        {
            string target = Path.Combine(_folder, Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath));
            FileUtils.DeleteDirectory(target);
            Directory.CreateDirectory(target);
            string file = Path.Combine(target, Path.GetFileName(new Uri(url).AbsolutePath));
            using (var client = new WebClient())
            {
                client.DownloadFile(url, file);
            }
            if (!file.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
            {
                return file;
            }
            ZipFile.ExtractToDirectory(file, target);
            return Directory.GetFiles(target, "*.*", SearchOption.AllDirectories)
                .FirstOrDefault(f => f.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".msi", StringComparison.OrdinalIgnoreCase))
                ?? throw new FileNotFoundException("The download holds no setup program.", file);
        }
    }
}
