// Stand-in for Clifton.Core.ExtensionMethods: runs an action on a control's UI thread without waiting.
using System;
using System.Windows.Forms;

namespace Clifton.Core.ExtensionMethods
{
    public static class WinFormExtensionMethods
    {
        public static void BeginInvoke(this Control control, Action action)
        {
            control.BeginInvoke(action);
        }
    }
}
