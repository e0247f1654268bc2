// Stand-in for Telerik UI for WinForms' RadPictureBox: a WinForms PictureBox that fits its image in the box.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadPictureBox : PictureBox
    {
        public RadPictureBox()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleCenter;

        public RootRadElement RootElement { get; } = new RootRadElement();
    }
}
