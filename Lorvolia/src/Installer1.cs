using System.ComponentModel;
using System.Configuration.Install;

namespace Lorvolia
{
    /// <summary>
    /// RunInstaller(true) lets install tools pick up this class. It adds no install steps beyond
    /// the base Installer.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;

        public Installer1()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer's component container along with the installer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
