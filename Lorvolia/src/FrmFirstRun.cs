/*
 * Shows a welcome window with a banner image, a formatted RTF message, an OK button and a link to
 * a help page. The constructor builds the controls and then loads the message, so the RTF has
 * somewhere to go. OK closes the form, and it is also the accept button, so Enter closes it too.
 * The link hands a web address to the shell and reports failures in message boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvolia.Properties;
using ContainerControl = System.Windows.Forms.ContainerControl;

namespace Lorvolia
{
    /// <summary>
    /// Form appears on first run to introduce Lorvolia, instead of a Dialogue box
    /// </summary>
    public class FrmFirstRun : Form
    {
        private const string RtfMessage =
@"{\rtf1\ansi\ansicpg1252\deff0\deflang2057{\fonttbl{\f0\fnil\fcharset0 Calibri;}}
{\*\generator Msftedit 5.41.21.2510;}\viewkind4\uc1\pard\sa200\sl276\slmult1\lang9\b\f0\fs24 Welcome to Lorvolia\b0\fs22\par
Lorvolia is a Directshow compatible video application, and works best when you have appropriate video codecs installed on your system.  Lorvolia will work with most video codecs designed for use with Windows Media player.\par
Licensing restrictions prevent certain codecs being installed with this application, but you can download suggested video codec solutions, and read video processing tips by following the link below.\par
\i This message will not be displayed again, but you can open the video help page at any time in your browser through the right click menu on the Lorvolia video window.\i0\par
}";

        private Button _cbOk;
        // Required designer variable.
        private readonly Container _components = null;
        private LinkLabel _linkLabel1;
        private Panel _panel1;
        private RichTextBox _richTextBox1;

        /// <summary>
        /// Default ctor
        /// </summary>
        public FrmFirstRun()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // This must follow InitializeComponent, because the text box does not exist before
            // then and InitializeComponent sets its text to empty.
            _richTextBox1.Rtf = RtfMessage;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (_components != null)
                    _components.Dispose();
            // The base form disposes the controls added to Controls, so the panel, button, text
            // box and link label are released here.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FrmFirstRun));
            _panel1 = new Panel();
            _cbOk = new Button();
            _richTextBox1 = new RichTextBox();
            _linkLabel1 = new LinkLabel();
            SuspendLayout();
            // 
            // _panel1
            // 
            _panel1.BackgroundImage = (Image)Resources.lorvolia300;
            _panel1.BackgroundImageLayout = ImageLayout.Center;
            _panel1.BorderStyle = BorderStyle.FixedSingle;
            _panel1.Location = new System.Drawing.Point(0, 0);
            _panel1.Name = "_panel1";
            _panel1.Size = new System.Drawing.Size(576, 129);
            _panel1.TabIndex = 0;
            // 
            // _cbOk
            // 
            _cbOk.DialogResult = DialogResult.OK;
            _cbOk.FlatStyle = FlatStyle.System;
            _cbOk.Location = new System.Drawing.Point(492, 316);
            _cbOk.Name = "_cbOk";
            _cbOk.Size = new System.Drawing.Size(75, 23);
            _cbOk.TabIndex = 1;
            _cbOk.Text = "&Ok";
            _cbOk.Click += new EventHandler(cbOk_Click);
            // 
            // _richTextBox1
            // 
            _richTextBox1.Location = new System.Drawing.Point(12, 135);
            _richTextBox1.Name = "_richTextBox1";
            _richTextBox1.Size = new System.Drawing.Size(546, 165);
            _richTextBox1.TabIndex = 2;
            _richTextBox1.Text = "";
            // 
            // _linkLabel1
            // 
            _linkLabel1.AutoSize = true;
            _linkLabel1.Location = new System.Drawing.Point(12, 316);
            _linkLabel1.Name = "_linkLabel1";
            _linkLabel1.Size = new System.Drawing.Size(96, 13);
            _linkLabel1.TabIndex = 3;
            _linkLabel1.TabStop = true;
            _linkLabel1.Text = "View Lorvolia FAQ";
            _linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            // 
            // FrmFirstRun
            // 
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            AcceptButton = _cbOk;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(570, 349);
            Controls.Add(_linkLabel1);
            Controls.Add(_richTextBox1);
            Controls.Add(_cbOk);
            Controls.Add(_panel1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "FrmFirstRun";
            Opacity = 0.9;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Lorvolia";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private void cbOk_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so a caller using ShowDialog gets OK back once the
            // form closes.
            Close();
        }

        private void linkLabel1_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            const string target = "http://videohelp.example/instructions/video-instructions/";

            try
            {
                // Starting a process with a web address relies on the shell opening it in the
                // default browser.
                System.Diagnostics.Process.Start(target);
            }
            catch (Win32Exception noBrowser)
            {
                // Only a Win32Exception with this error code shows the browser-settings hint.
                // Other Win32Exception codes show nothing.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show("You seem to have no default browser.  Please check your browser settings.");
            }
            catch (Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }
    }
}
