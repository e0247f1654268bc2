using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
    /// <summary>
    /// The start-up window: the news, software downloads and instructions pages of the vendor's
    /// site, each opened in the browser from its link. ShowNews (Help ▸ News) and ShowHelp (Help ▸
    /// Help, F1) point it at their page. Closing only hides it, so the Help menu can show it again.
    /// </summary>
    public class FrmStartUp : Form
    {
        private readonly LinkLabel _lnkNews, _lnkDownloads, _lnkInstructions;

        public FrmStartUp(Uri news, Uri downloads, Uri instructions, bool showNews, bool showHelp)
        {
            Text = "Lorvolia 550";
            ClientSize = new Size(360, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            _lnkNews = AddLink("News", news, 20);
            _lnkDownloads = AddLink("Software Downloads", downloads, 50);
            _lnkInstructions = AddLink("Instructions", instructions, 80);

            Button cbContinue = new Button { Text = "Continue", DialogResult = DialogResult.OK, Location = new Point(265, 130) };
            cbContinue.Click += (sender, e) => { if (!Modal) Hide(); };
            Controls.Add(cbContinue);
            AcceptButton = CancelButton = cbContinue;

            if (showHelp)
            {
                ShowHelp();
            }
            else if (showNews)
            {
                ShowNews();
            }
        }

        private LinkLabel AddLink(string text, Uri address, int top)
        {
            LinkLabel lnk = new LinkLabel { Text = text, Tag = address, Location = new Point(20, top), AutoSize = true };
            lnk.LinkClicked += (sender, e) =>
            {
                // Mono can't hand an address to the browser itself, so off Windows it goes to
                // xdg-open; a link that can't be opened is told rather than ending the program.
                try
                {
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        Process.Start("xdg-open", "\"" + ((Uri)lnk.Tag).AbsoluteUri + "\"");
                    else
                        Process.Start(((Uri)lnk.Tag).AbsoluteUri);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
            Controls.Add(lnk);
            return lnk;
        }

        private void ShowPage(LinkLabel lnk)
        {
            foreach (LinkLabel l in new[] { _lnkNews, _lnkDownloads, _lnkInstructions })
            {
                l.Font = new Font(Font, l == lnk ? FontStyle.Bold : FontStyle.Regular);
            }
            lnk.Focus();
        }

        public void ShowNews()
        {
            ShowPage(_lnkNews);
        }

        public void ShowHelp()
        {
            ShowPage(_lnkInstructions);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!Modal && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
