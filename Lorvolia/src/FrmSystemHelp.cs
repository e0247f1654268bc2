using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// System help: shown at start after Lorvolia did not close cleanly, and from Help ▸ System Help.
    /// </summary>
    public class FrmSystemHelp : Form
    {
        public FrmSystemHelp()
        {
            Text = "System Help";
            // Fixed 460×230 client area; the text box and Ok button below are placed by hand at
            // absolute points inside it.
            ClientSize = new Size(460, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            // The data folder shown is under the machine-wide CommonApplicationData folder, not a
            // per-user one.
            TextBox tbHelp = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                Location = new Point(12, 12),
                Size = new Size(436, 170),
                Text = "If Lorvolia closed unexpectedly, or video does not play or capture:\r\n\r\n" +
                       "- Help > System Info shows the system, video card and capture device details.\r\n" +
                       "- Tools > Video Capture Setup installs the video capture software.\r\n" +
                       "- Your surveys are saved as you work: open the last project again from File > Recent Projects.\r\n\r\n" +
                       "Lorvolia's data folder: " +
                       Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvolia 550")
            };
            Button cbOk = new Button { Text = "Ok", DialogResult = DialogResult.OK, Location = new Point(373, 195) };
            Controls.Add(tbHelp);
            Controls.Add(cbOk);
            // Enter and Esc both press Ok, and its DialogResult closes the dialog when it is shown
            // modally.
            AcceptButton = CancelButton = cbOk;
        }
    }
}
