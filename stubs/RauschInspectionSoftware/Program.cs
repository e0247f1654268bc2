// Stand-in for the Rausch inspection software, the host program Lorvolia runs beside in Rausch
// mode. While it runs, its key HKCU\Software\RauschTab\InspectionSoftware exists (so Lorvolia
// starts in Rausch mode and leaves its ActiveWindowHandle there), and the cable counter it owns is
// paid out at a steady pace and published as the "Distance" value in metres, which
// RauschDistanceReader reads. Enter, end of input or Ctrl+C stops it and removes the key.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;

namespace RauschInspectionSoftware
{
    static class Program
    {
        const string Key = "Software\\RauschTab\\InspectionSoftware";
        const double MetresPerSecond = 0.1;
        static volatile bool running = true;

        static void Main()
        {
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; running = false; };
            new Thread(() => { Console.ReadLine(); running = false; }) { IsBackground = true }.Start();
            Stopwatch clock = Stopwatch.StartNew();
            object window = null;

            while (running)
            {
                // Opened afresh each time, so that what Lorvolia wrote to the key is read and kept.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
                {
                    key.SetValue("Distance", (clock.Elapsed.TotalSeconds * MetresPerSecond).ToString("0.00", CultureInfo.InvariantCulture));
                    key.Flush();
                    object handle = key.GetValue("ActiveWindowHandle");
                    if (handle != null && !handle.Equals(window)) Console.WriteLine("Lorvolia window: " + (window = handle));
                }
                Thread.Sleep(100);
            }

            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }
    }
}
