/*
 * Hosts a video surface, an observation tab control and an image-capture group box passed in by
 * the caller, moving each into one of three panels laid out by the designer code and docking it to
 * fill.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
    public partial class FrmVideoFull : Form
    {
        FrmMain _parent;

        public FrmVideoFull(FrmMain parent)
        {
            InitializeComponent();
            _parent = parent;
        }

        public void AddVideoSurface(velteDor.uCtrl.UCtrlVideo video)
        {
            pnlVideo.Controls.Add(video);
            video.Dock = DockStyle.Fill;
            // Caps the docked video at 2000 by 1080 pixels however large the panel grows.
            video.MaximumSize = new Size(2000, 1080);
        }

        public void AddObservations(TabControl tabsObs)
        {
            pnlObservations.Controls.Add(tabsObs);
            tabsObs.Dock = DockStyle.Fill;
        }
        public void AddImageCapture(GroupBox grpImg)
        {
            pnlImage.Controls.Add(grpImg);
            grpImg.Anchor = AnchorStyles.None;
            grpImg.Dock = DockStyle.Fill;
        }

    }
}
