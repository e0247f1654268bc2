// Stands in for DexterLib's MediaDet (qedit.dll, the DirectShow Editing Services media detector, a Windows COM
// component): the file's first video stream and its frame rate, read with ffprobe (Debian package ffmpeg).
using System;

namespace DexterLib
{
    public struct _AMMediaType { public Guid majortype; }

    public interface MediaDet
    {
        string Filename { get; set; }
        int CurrentStream { get; set; }
        double FrameRate { get; }
        _AMMediaType StreamMediaType { get; }
    }

    public class MediaDetClass : MediaDet
    {
        string file;
        double fps;

        /// <summary>Setting the file reads it; a file without video throws, as the COM object fails.</summary>
        public string Filename
        {
            get { return file; }
            set
            {
                int w, h;
                double duration;
                DirectShowLib.Ffmpeg.Probe(value, out w, out h, out fps, out duration);
                file = value;
            }
        }
        public int CurrentStream { get; set; }
        public double FrameRate { get { return fps; } }
        public _AMMediaType StreamMediaType { get { return new _AMMediaType { majortype = DirectShowLib.MediaType.Video }; } }
    }
}
