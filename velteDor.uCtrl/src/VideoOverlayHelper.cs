using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ghDShow
{
    /// <summary>
    /// Keeps the overlay of a live picture, text and logos in numbered slots, and draws it on a picture.
    /// Positions are percent of the picture; font sizes are points on a picture of the basis height.
    /// </summary>
    public class VideoOverlayHelper
    {
        public enum Alignment { MiddleLeft, MiddleRight, BottomLeft }

        public enum FontStyle { Normal }

        class Text
        {
            public string Value, FontName;
            public Alignment Align;
            public FontStyle Style;
            public int Size, X, Y;
            public Color Colour;
            public bool Border;
        }

        class Logo
        {
            public Image Picture;
            public int X, Y;
        }

        readonly Dictionary<int, Text> texts = new Dictionary<int, Text>();
        readonly Dictionary<int, Logo> logos = new Dictionary<int, Logo>();

        public bool IsEmpty { get { lock (this) return texts.Count == 0 && logos.Count == 0; } }

        public void SetText(int slot, string text, Alignment alignment, FontStyle style, int fontSize, Color? colour, int x, int y, string fontName, bool border)
        {
            lock (this)
                texts[slot] = new Text { Value = text, Align = alignment, Style = style, Size = fontSize, Colour = colour ?? Color.White, X = x, Y = y, FontName = fontName, Border = border };
        }

        public void HideText(int slot) { lock (this) texts.Remove(slot); }

        /// <summary>The picture is read from the file now, sized and made as opaque as alpha (0-255) says.</summary>
        public void SetImage(int slot, string file, int x, int y, int alpha, Size size)
        {
            Bitmap logo = new Bitmap(size.Width, size.Height);
            using (Image src = Image.FromFile(file))
            using (Graphics g = Graphics.FromImage(logo))
            using (System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes())
            {
                // Matrix33 scales each pixel's alpha; e.g. alpha 128 gives about 0.5.
                ia.SetColorMatrix(new System.Drawing.Imaging.ColorMatrix { Matrix33 = Math.Max(0, Math.Min(255, alpha)) / 255f });
                g.DrawImage(src, new Rectangle(Point.Empty, size), 0, 0, src.Width, src.Height, GraphicsUnit.Pixel, ia);
            }
            // The file is read and scaled outside the lock, so Draw is not held up meanwhile.
            lock (this)
            {
                // Disposes the old picture of this slot before it is replaced.
                HideImage(slot);
                logos[slot] = new Logo { Picture = logo, X = x, Y = y };
            }
        }

        public void HideImage(int slot)
        {
            lock (this)
            {
                Logo l;
                if (logos.TryGetValue(slot, out l)) l.Picture.Dispose();
                logos.Remove(slot);
            }
        }

        /// <summary>Draws the overlay into the area, scaled from a picture of the basis size.</summary>
        public void Draw(Graphics g, Rectangle area, Size basis)
        {
            // A zero basis height would divide by zero.
            if (basis.Width <= 0 || basis.Height <= 0) return;
            float scale = (float)area.Height / basis.Height;
            lock (this)
            {
                foreach (Logo l in logos.Values)
                    g.DrawImage(l.Picture, area.X + area.Width * l.X / 100, area.Y + area.Height * l.Y / 100, l.Picture.Width * scale, l.Picture.Height * scale);
                foreach (Text t in texts.Values)
                {
                    if (string.IsNullOrEmpty(t.Value)) continue;
                    // Points to pixels at the area's scale; e.g. size 20 with basis height 576
                    // drawn into 1152 at 96 dpi gives 20 × 2 × 96 / 72 ≈ 53.3 px. Never below 1
                    // px.
                    float em = Math.Max(1f, t.Size * scale * g.DpiY / 72f);
                    using (FontFamily family = Family(t.FontName))
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
                        path.AddString(t.Value, family, (int)fs, em, Point.Empty, StringFormat.GenericTypographic);
                        RectangleF b = path.GetBounds();
                        bool right = t.Align == Alignment.MiddleRight;
                        // Right-aligned text measures X from the right edge and puts the glyphs'
                        // right bound there; left text cancels the glyph bound's left offset.
                        // Either way the text sits a quarter em inside.
                        float x = right ? area.Right - area.Width * t.X / 100f - b.Right - em / 4 : area.X + area.Width * t.X / 100f - b.Left + em / 4;
                        // Bottom-aligned text measures Y up from the bottom edge, with no
                        // quarter-em gap.
                        float y = t.Align == Alignment.BottomLeft ? area.Bottom - area.Height * t.Y / 100f - b.Bottom : area.Y + area.Height * t.Y / 100f - b.Top + em / 4;
                        using (Matrix m = new Matrix()) { m.Translate(x, y); path.Transform(m); }
                        // The caller's smoothing mode is restored after each text.
                        SmoothingMode sm = g.SmoothingMode;
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        // The outline goes down before the fill, so the fill covers its inner
                        // half; its alpha follows the text colour's.
                        if (t.Border)
                            using (Pen pen = new Pen(Color.FromArgb(t.Colour.A, Color.Black), Math.Max(2f, em / 8)) { LineJoin = LineJoin.Round })
                                g.DrawPath(pen, path);
                        using (Brush br = new SolidBrush(t.Colour)) g.FillPath(br, path);
                        g.SmoothingMode = sm;
                    }
                }
            }
        }

        static FontFamily Family(string name)
        {
            // An unknown font name falls back to sans serif.
            try { return string.IsNullOrEmpty(name) ? new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif) : new FontFamily(name); }
            catch (ArgumentException) { return new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif); }
        }
    }
}
