using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lorvolia
{
    /// <summary>
    /// Resizes images into new bitmaps; the source image is left as it is.
    /// </summary>
    public static class ImageResize
    {
        public enum Dimensions
        {
            Width,
            Height
        }

        /// <summary>
        /// Scales both sides by the same percentage, so 50 halves the width and the height.
        /// </summary>
        public static Image ScaleByPercent(Image imgPhoto, int percent)
        {
            float scale = percent / 100f;
            return Draw(imgPhoto, (int)(imgPhoto.Width * scale), (int)(imgPhoto.Height * scale), null);
        }

        /// <summary>
        /// Scales the image so that the given dimension becomes size and the other keeps the proportions.
        /// </summary>
        public static Image ConstrainProportions(Image imgPhoto, int size, Dimensions dimension)
        {
            float scale = dimension == Dimensions.Width ? (float)size / imgPhoto.Width : (float)size / imgPhoto.Height;
            return Draw(imgPhoto, (int)(imgPhoto.Width * scale), (int)(imgPhoto.Height * scale), null);
        }

        /// <summary>
        /// Gives an image of exactly width by height: the photo is scaled to fit inside it, keeping its proportions,
        /// and centred on a white background.
        /// </summary>
        public static Image FixedSize(Image imgPhoto, int width, int height)
        {
            float scale = Math.Min((float)width / imgPhoto.Width, (float)height / imgPhoto.Height);
            int w = (int)(imgPhoto.Width * scale), h = (int)(imgPhoto.Height * scale);
            return Draw(imgPhoto, width, height, new Rectangle((width - w) / 2, (height - h) / 2, w, h));
        }

        private static Image Draw(Image imgPhoto, int width, int height, Rectangle? target)
        {
            var bmPhoto = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            // A JPEG written by Mono reads back with no resolution (0 dpi), which SetResolution refuses.
            if (imgPhoto.HorizontalResolution > 0 && imgPhoto.VerticalResolution > 0)
                bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);
            using (Graphics grPhoto = Graphics.FromImage(bmPhoto))
            {
                grPhoto.Clear(Color.White);
                grPhoto.InterpolationMode = InterpolationMode.HighQualityBicubic;
                grPhoto.DrawImage(imgPhoto, target ?? new Rectangle(0, 0, width, height),
                    new Rectangle(0, 0, imgPhoto.Width, imgPhoto.Height), GraphicsUnit.Pixel);
            }
            return bmPhoto;
        }
    }
}
