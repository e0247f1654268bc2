// Stand-in for FFMpegSharp, the ffmpeg wrapper Lorvolia's web export uses (FrmMain.AirExport.cs) to make
// MP4 copies of section videos: the work is handed on to the ffmpeg and ffprobe programs on the path.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using FFMpegSharp.FFMPEG.Enums;

namespace FFMpegSharp
{
    /// <summary>A video file and its length, read with ffprobe.</summary>
    public class VideoInfo
    {
        public VideoInfo(string path)
        {
            FullName = Path.GetFullPath(path);
            if (!File.Exists(FullName)) throw new FileNotFoundException("The video does not exist.", FullName);
            string seconds = FFMPEG.FFMpeg.Run("ffprobe", "-v error -show_entries format=duration -of csv=p=0 " + FFMPEG.FFMpeg.Quote(FullName), null);
            double.TryParse(seconds.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double duration);
            Duration = TimeSpan.FromSeconds(duration);
        }

        public string FullName { get; }

        public TimeSpan Duration { get; }
    }
}

namespace FFMpegSharp.FFMPEG
{
    public delegate void ConversionHandler(double percentage);

    public class FFMpeg
    {
        public event ConversionHandler OnProgress;

        /// <summary>Converts the video to H.264/AAC in an MP4 file; throws when ffmpeg fails.</summary>
        public bool ToMp4(VideoInfo source, FileInfo output, Speed speed, VideoSize size, AudioQuality audioQuality, bool multithreaded)
        {
            string args = "-y -nostdin -i " + Quote(source.FullName) + " -c:v libx264 -preset " + speed.ToString().ToLowerInvariant() +
                          " -pix_fmt yuv420p -c:a aac -b:a " + (int)audioQuality + "k" +
                          (multithreaded ? "" : " -threads 1") + " " + Quote(output.FullName);
            Run("ffmpeg", args, line =>
            {
                Match m = Regex.Match(line, @"time=(\d+):(\d+):(\d+(\.\d+)?)");
                if (m.Success && source.Duration.TotalSeconds > 0)
                {
                    double done = int.Parse(m.Groups[1].Value) * 3600 + int.Parse(m.Groups[2].Value) * 60 +
                                  double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
                    OnProgress?.Invoke(Math.Min(100, Math.Round(done * 100 / source.Duration.TotalSeconds, 2)));
                }
            });
            OnProgress?.Invoke(100);
            return true;
        }

        internal static string Quote(string path) => "\"" + path.Replace("\"", "\\\"") + "\"";

        /// <summary>Runs the program, passing each line of its error output on; returns its output.</summary>
        internal static string Run(string program, string args, Action<string> errorLine)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true
            };
            string error = "";
            using (Process p = Process.Start(psi))
            {
                p.ErrorDataReceived += (s, e) =>
                {
                    if (e.Data == null) return;
                    error = e.Data;
                    errorLine?.Invoke(e.Data);
                };
                p.BeginErrorReadLine();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(program + " failed: " + error);
                return output;
            }
        }
    }
}

namespace FFMpegSharp.FFMPEG.Enums
{
    /// <summary>The x264 preset.</summary>
    public enum Speed { UltraFast }

    /// <summary>Original keeps the source's picture size.</summary>
    public enum VideoSize { Original }

    /// <summary>The audio bit rate in kbit/s.</summary>
    public enum AudioQuality { Low = 64 }
}
