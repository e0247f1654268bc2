using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
    public class FrmRepTest : Form
    {
        private System.ComponentModel.IContainer components;

        public FrmRepTest()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, never from the
            // finalizer; the base call runs on both paths.
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            this.Text = "frmRepTest";
        }
        #endregion
    }
}
