/*
 * Shows system, graphics card and capture preview graph details from DebugHelper in a rich text
 * box when the form loads, using the video control passed to the constructor.
 */
using velteDor.uCtrl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
    public partial class FrmDebugInfo : Form
    {
        bool _loaded = false;
        UCtrlVideo _videoCtrl;

        public FrmDebugInfo(UCtrlVideo video)
        {
            InitializeComponent();
            _videoCtrl = video;
        }

        private void butClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmDebugInfo_Load(object sender, EventArgs e)
        {
            if (!_loaded)
            {
                var debugHelper = new DebugHelper();
                // The system text replaces the box content, then the graphics and capture sections
                // are appended in that order.
                this.rtbDebug.Text = debugHelper.RenderSystemInformation();

                rtbDebug.AppendText("Graphics Configuration:");
                rtbDebug.AppendText(debugHelper.RenderVideoCardInfo());

                rtbDebug.AppendText("Capture Preview Graph:");
                rtbDebug.AppendText(debugHelper.RenderCapturePreviewInfo(_videoCtrl));
            }
        }
    }
}
