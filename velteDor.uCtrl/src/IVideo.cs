using System;
using System.Drawing;
using System.Windows.Forms;
using ghDShow;

namespace velteDor
{
    /// <summary>
    /// Media playback state changed
    /// </summary>
    /// <param name="bCapable">If true, player is capable to play request</param>
    public delegate void CaptureCapable(bool bCapable);

    /// <summary>
    /// Notification of a frame capture.  Delivered every time the video player captures a frame
    /// </summary>
    /// <param name="b">The captured bitmap</param>
    /// <param name="frame">the capture frame</param>
    /// <param name="pos">the media position, "h:mm:ss"</param>
    public delegate void FrameCaptureComplete(Bitmap b, long frame, string pos);

    /// <summary>
    /// Type of event for when a video delete request was sent
    /// </summary>
    public delegate void VideoDeleting();

    /// <summary>
    /// Type of event for when the current video file is asked to be changed.
    /// </summary>
    /// <param name="sActiveVid">Current active video file</param>
    public delegate void VideoChanging(string sActiveVid);

    /// <summary>
    /// The video surface asks to leave its host: for the enlarged window, or for the touch screen.
    /// </summary>
    public delegate void Detach(bool isTouch);

    /// <summary>
    /// A string notification: a changed folder, a log line, a finished survey.
    /// </summary>
    public delegate void SomeFunctionDelegate(string param1);

    public delegate void RecordingStart();
    public delegate void RecordingPause();
    public delegate void RecordingStop();
    public delegate void RecordContinue();

    /// <summary>
    /// A video surface the main form drives: playback, capture, recording and overlay.
    /// </summary>
    public interface IVideo
    {
        event CaptureCapable CapCapable;
        event VideoDeleting VidDelete;
        event VideoChanging VidChange;
        event FrameCaptureComplete CaptureComplete;
        event Detach DetachVideo;
        event SomeFunctionDelegate VideoPathChanged;
        event RecordingStart RecordStart;
        event RecordingPause RecordPause;
        event RecordingStop RecordStop;
        event RecordContinue RecordContinue;

        bool Active { get; set; }
        int ActiveTab { get; set; }
        bool Enabled { get; set; }
        bool DetachEnabled { get; set; }
        string VideoSavePath { get; set; }
        Form ParentForm { get; }

        bool CanCapture();
        int CaptureWidth();
        int CaptureHeight();
        void CaptureImage(int nFrame, ref int nCapFrame);
        void CaptureRelease();
        bool RestartCapture();
        void RefreshCapture();
        bool VideoRelease();
        void VlcRelease();
        void VideoControlsReady(bool enabled);
        string GetMediaPosition();
        void Pause(bool recording);
        void OverlayText(int slot, string text, VideoOverlayHelper.Alignment alignment, VideoOverlayHelper.FontStyle style, int fontSize, Color? colour, int x, int y, string fontName, bool border);
        void HideText(int slot);
        void OverlayImage(int slot, string file, int x, int y, int alpha, Size size);
        void HideImage(int slot);
    }

    /// <summary>
    /// The video surface of the touch screen: the same control, which reports the end of the survey when a
    /// recording stops.
    /// </summary>
    public class LargeVideo : velteDor.uCtrl.UCtrlVideo
    {
        public bool IsZendefen { get; set; }

        public event SomeFunctionDelegate FinishSurvey;

        public LargeVideo()
        {
            DetachEnabled = false;
            RecordStop += delegate { if (FinishSurvey != null) FinishSurvey(VideoSavePath + "\\temp.avi"); };
        }
    }
}
