// Stand-in for Drain Draw, the drain drawing program Lorvolia opens from Project > Drain Draw. It is
// a plain drawing: a sheet with the project's details in its title block. "DrainDraw.exe /install"
// registers it as an installed program (uninstall entry "Drain Draw" and App Paths, for the current
// user) so that Lorvolia's launch finds it. Started without arguments it holds the "draindraw" mutex,
// connects to Lorvolia's "ViewDraw" pipe (strings framed as a 4-byte little-endian length and UTF-8
// bytes, parts split by "::::") and answers until the pipe closes:
//   UpdateProject::::contractor::::client::::site   puts the details in the title block;
//   StartImageForProject::::same                    starts a new, empty sheet with them;
//   CaptureImage::::path                            writes the sheet as a PNG and replies SendImage::::path.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace DrainDraw
{
    static class Program
    {
        static string[] details = { "", "", "" };
        static int sheet = 1;

        static int Main(string[] args)
        {
            string exe = Assembly.GetExecutingAssembly().Location;
            if (args.Length > 0 && args[0] == "/install")
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\DrainDraw"))
                {
                    key.SetValue("DisplayName", "Drain Draw");
                    key.SetValue("InstallLocation", Path.GetDirectoryName(exe));
                    key.SetValue("DisplayVersion", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                }
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\DrainDraw.exe"))
                {
                    key.SetValue("", exe);
                }
                return 0;
            }

            using (new Mutex(true, "draindraw"))
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", "ViewDraw", PipeDirection.InOut))
            {
                pipe.Connect(30000);
                BinaryReader reader = new BinaryReader(pipe, Encoding.UTF8);
                try
                {
                    while (true)
                    {
                        string[] data = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32())).Split(new[] { "::::" }, StringSplitOptions.None);
                        switch (data[0])
                        {
                            case "StartImageForProject":
                                sheet++;
                                goto case "UpdateProject";
                            case "UpdateProject":
                                for (int i = 0; i < details.Length; i++) details[i] = i + 1 < data.Length ? data[i + 1] : "";
                                break;
                            case "CaptureImage":
                                Draw(data[1]);
                                Write(pipe, "SendImage::::" + data[1]);
                                break;
                        }
                    }
                }
                catch (EndOfStreamException)
                {
                }
            }
            return 0;
        }

        static void Draw(string path)
        {
            using (Bitmap bmp = new Bitmap(800, 566))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 9))
            {
                g.Clear(Color.White);
                g.DrawRectangle(Pens.Black, 10, 10, 779, 545);
                g.DrawRectangle(Pens.Black, 450, 415, 339, 140);
                g.DrawString("Drain Draw - sheet " + sheet + "\n" + string.Join("\n", details).Replace(",\n", ", "), font, Brushes.Black,
                    new RectangleF(455, 420, 330, 130));
                bmp.Save(path, ImageFormat.Png);
            }
        }

        static void Write(Stream pipe, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            pipe.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
            pipe.Write(bytes, 0, bytes.Length);
            pipe.Flush();
        }
    }
}
