// Stands in for GradientControls.ColorTrackBar (a third-party gradient track bar control that can't be had here):
// a plain WinForms control drawing a bar with a tracker, dragged with the mouse. Only the members velteDor.uCtrl's designer and code use.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GradientControls
{
    public enum Orientations { Horziontal }
    public enum CornerStyles { Round }
    public enum Poles { RightBottom }

    public class ColorTrackBar : Control
    {
        public delegate void ValueChangedEventHandler(object sender, EventArgs e);
        public event ValueChangedEventHandler ValueChanged;

        int min, max = 100, val, trackerSize = 25;
        Color barColor = Color.White, barBorderColor = Color.Black, trackerColor = Color.Red, trackerBorderColor = Color.Black;

        public ColorTrackBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Color BarColor { get { return barColor; } set { barColor = value; Invalidate(); } }
        public Color BarBorderColor { get { return barBorderColor; } set { barBorderColor = value; Invalidate(); } }
        public Color TrackerColor { get { return trackerColor; } set { trackerColor = value; Invalidate(); } }
        public Color TrackerBorderColor { get { return trackerBorderColor; } set { trackerBorderColor = value; Invalidate(); } }
        public int TrackerSize { get { return trackerSize; } set { trackerSize = value; Invalidate(); } }
        public Orientations BarOrientation { get; set; }
        public CornerStyles ControlCornerStyle { get; set; }
        public Poles MaximumValueSide { get; set; }
        public int Minimum { get { return min; } set { min = value; if (max < min) max = min; Value = val; } }
        public int Maximum { get { return max; } set { max = value; if (min > max) min = max; Value = val; } }

        /// <summary>Values outside Minimum..Maximum are clamped. Every change raises ValueChanged, set from code or by the mouse.</summary>
        public int Value
        {
            get { return val; }
            set
            {
                int v = Math.Max(min, Math.Min(max, value));
                if (v == val) return;
                val = v;
                Invalidate();
                if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
            }
        }

        Rectangle TrackerRect()
        {
            int w = Math.Min(trackerSize, Width);
            int x = max > min ? (int)((long)(val - min) * (Width - w) / (max - min)) : 0;
            return new Rectangle(x, 0, w - 1, Height - 1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bar = new Rectangle(0, Height / 4, Width - 1, Math.Max(1, Height / 2));
            using (Brush b = new SolidBrush(barColor)) g.FillRectangle(b, bar);
            using (Pen p = new Pen(barBorderColor)) g.DrawRectangle(p, bar);
            Rectangle t = TrackerRect();
            using (Brush b = new SolidBrush(trackerColor)) g.FillEllipse(b, t);
            using (Pen p = new Pen(trackerBorderColor)) g.DrawEllipse(p, t);
            base.OnPaint(e);
        }

        void SetFromMouse(int x)
        {
            int w = Math.Min(trackerSize, Width);
            if (Width > w) Value = min + (int)((long)(x - w / 2) * (max - min) / (Width - w));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) SetFromMouse(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left) SetFromMouse(e.X);
        }
    }
}
