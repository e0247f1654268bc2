/*
 * A button that paints its own face: a swatch filled with CenterColor and bordered in black, a
 * small three-line triangle near the right edge, and a two-tone vertical divider. Mouse enter,
 * leave and up each call Invalidate, so the face is repainted after those state changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvolia
{
	public class ColorButton : Button
	{
		public ColorButton()
		{
			MouseEnter += OnMouseEnter;
			MouseLeave += OnMouseLeave;
			MouseUp += OnMouseUp;
			Paint += ButtonPaint;
		}

		public Color CenterColor { get; set; }

		private void OnMouseEnter(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void OnMouseLeave(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			Invalidate();
		}
		/// <summary>
		/// For a 100×30 button, the swatch is at (4,4), 80 wide and 21 high, which leaves the
		/// right-hand strip for the triangle and the divider at x = 88 and 89.
		/// </summary>
		private void ButtonPaint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = this.ClientRectangle;
			byte nGap = 4;
			byte nMargin = 15;

			Rectangle innerRect = new Rectangle(r.Left + nGap, r.Top + nGap, r.Width - nGap - nMargin - 1, r.Height - nGap * 2 - 1);
			SolidBrush sb = new SolidBrush(CenterColor);
			g.FillRectangle(sb, innerRect);
            
			// Draw the border
			Pen p = new Pen(Color.Black);
			g.DrawRectangle(p, innerRect);
            
			//Draw the 'open' icon
			Point openPnt1 = new Point(r.Width - 9, r.Height / 2 - 1);
			Point openPnt2 = new Point(r.Width - 5, r.Height / 2 - 1);
			g.DrawLine(p, openPnt1, openPnt2);
			openPnt1 = new Point(r.Width - 8, r.Height / 2);
			openPnt2 = new Point(r.Width - 6, r.Height / 2);
			g.DrawLine(p, openPnt1, openPnt2);
			openPnt1 = new Point(r.Width - 7, r.Height / 2);
			openPnt2 = new Point(r.Width - 7, r.Height / 2 + 1);
			g.DrawLine(p, openPnt1, openPnt2);
            
			// Draw the divider
			p = new Pen(SystemColors.ControlDark);
			Point pnt1 = new Point(r.Width - 12, 4);
			Point pnt2 = new Point(r.Width - 12, r.Height - 5);
			g.DrawLine(p, pnt1, pnt2);
			p = new Pen(SystemColors.ControlLightLight);
			pnt1 = new Point(r.Width - 11, 4);
			pnt2 = new Point(r.Width - 11, r.Height - 5);
			g.DrawLine(p, pnt1, pnt2);
		}
	}
}
