// Stand-in for Telerik UI for WinForms (Telerik.WinControls): the root element a designer sets bounds on.
using System.Drawing;

namespace Telerik.WinControls
{
    public class RootRadElement
    {
        public Rectangle ControlBounds { get; set; }
    }
}
