/*
 * Gathers diagnostic text about the machine: the output of the Windows systeminfo tool, every
 * property of each WMI display configuration, and a capture preview description taken from a video
 * control. Each method returns a plain string and keeps no state between calls.
 */
using System;
using velteDor.uCtrl;

namespace Lorvolia
{
    using System.Diagnostics;
    using System.IO;
    using System.Management;
    using System.Text;

    internal class DebugHelper
    {
        /// <summary>
        /// Renders the system information.
        /// </summary>
        public string RenderSystemInformation()
        {
            var strm = new StringBuilder();

            // If systemroot is unset, the path is combined with "" and becomes the relative
            // system32\systeminfo.exe. When no file exists there, the method returns an empty
            // string.
            string sysInfoPath = Path.Combine(Environment.GetEnvironmentVariable("systemroot") ?? "", @"system32\systeminfo.exe");

            if (File.Exists(sysInfoPath))
            {
                // Standard output is redirected so that ReadToEnd collects everything the tool
                // writes; the call blocks until the tool closes its output.
                StreamReader output =
                    Process.Start(new ProcessStartInfo { FileName = sysInfoPath, UseShellExecute = false, RedirectStandardOutput = true })
                        .StandardOutput;

                strm.Append(output.ReadToEnd());
            }

            return strm.ToString();
        }

        /// <summary>
        /// Renders the video card info.
        /// </summary>
        public String RenderVideoCardInfo()
        {
            var mos = new ManagementObjectSearcher(
                "SELECT * FROM Win32_DisplayConfiguration");

            // The text starts with a newline, then adds one "Name: value" line for each property
            // of each configuration, with null values shown as [UNSUPPORTED].
            string value = Environment.NewLine;
            
            foreach (ManagementObject mo in Configurations(mos))
            {
                foreach (PropertyData prop in mo.Properties)
                {
                    if (prop.Value != null)
                    {
                        value += string.Format("{0}: {1}{2}", prop.Name, prop.Value, Environment.NewLine);
                    }
                    else
                    {
                        value += string.Format("{0}: [UNSUPPORTED]{1}", prop.Name, Environment.NewLine);
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// The query's results. Mono has no WMI (Get throws NotImplementedException): there no display
        /// configuration is found.
        /// </summary>
        private static System.Collections.IEnumerable Configurations(ManagementObjectSearcher mos)
        {
            try
            {
                return mos.Get();
            }
            catch (NotImplementedException)
            {
                return new ManagementObject[0];
            }
        }

        /// <summary>
        /// Renders the capture preview info.
        /// </summary>
        public String RenderCapturePreviewInfo(UCtrlVideo vPanel)
        {
            return vPanel.DescribeCapturePreview();
        }
    }
}
