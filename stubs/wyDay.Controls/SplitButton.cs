// Stand-in for wyDay.Controls' SplitButton: a WinForms Button whose right-hand part, marked with an
// arrow, opens SplitMenuStrip below the button instead of clicking it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wyDay.Controls
{
    public class SplitButton : Button
    {
        private const int SplitWidth = 16;
        private bool _splitPressed;

        public ContextMenuStrip SplitMenuStrip { get; set; }

        private bool InSplit(int x) => SplitMenuStrip != null && x >= Width - SplitWidth;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _splitPressed = e.Button == MouseButtons.Left && InSplit(e.X);
            if (_splitPressed)
            {
                SplitMenuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!_splitPressed)
            {
                base.OnClick(e);
            }
            _splitPressed = false;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // The text with its margins and the split part: Mono's base size holds the current width, so
            // adding to it grew the button on every layout.
            Size size = base.GetPreferredSize(proposedSize);
            return SplitMenuStrip == null ? size : new Size(TextRenderer.MeasureText(Text, Font).Width + 8 + SplitWidth, size.Height);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (SplitMenuStrip == null)
            {
                return;
            }
            int x = Width - SplitWidth, midY = Height / 2;
            pevent.Graphics.DrawLine(SystemPens.ControlDark, x, 4, x, Height - 5);
            Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText;
            pevent.Graphics.FillPolygon(brush, new[] { new Point(x + 4, midY - 2), new Point(x + 11, midY - 2), new Point(x + 7, midY + 2) });
        }
    }
}
