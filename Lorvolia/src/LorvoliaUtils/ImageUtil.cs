using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace LorvoliaUtils
{
    /// <summary>
    /// Image helpers for the pictures a user loads: size checks, EXIF orientation, resizing and
    /// cropping.
    /// </summary>
    public static class ImageUtil
    {
        private const int OrientationId = 0x0112;

        /// <summary>
        /// The largest size that keeps the aspect of size and fits inside bounds. For example
        /// 1000 x 500 in 80 x 60 gives 80 x 40.
        /// </summary>
        public static Size CalculateResizeToFit(Size size, Size bounds)
        {
            double scale = Math.Min((double)bounds.Width / size.Width, (double)bounds.Height / size.Height);
            return new Size(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
        }

        /// <summary>
        /// A new bitmap turned upright as its EXIF orientation tag says. The source is left as it
        /// is, so the caller may dispose it.
        /// </summary>
        public static Bitmap CorrectExifOrientation(Bitmap image)
        {
            var result = new Bitmap(image);
            int orientation = image.PropertyIdList.Contains(OrientationId) ? image.GetPropertyItem(OrientationId).Value[0] : 1;
            RotateFlipType[] turns =
            {
                RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipX,
                RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate180FlipX, RotateFlipType.Rotate90FlipX,
                RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate270FlipX, RotateFlipType.Rotate270FlipNone
            };
            if (orientation > 1 && orientation < turns.Length)
            {
                result.RotateFlip(turns[orientation]);
            }
            return result;
        }

        /// <summary>
        /// The bitmap cut down to the area that is not white, plus up to margin pixels of white
        /// on each side. An all-white image comes back whole.
        /// </summary>
        public static Bitmap CropWhiteSpace(Bitmap image, int margin)
        {
            var data = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var pixels = new int[image.Width * image.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            image.UnlockBits(data);
            int left = image.Width, top = image.Height, right = -1, bottom = -1;
            for (int i = 0; i < pixels.Length; i++)
            {
                Color c = Color.FromArgb(pixels[i]);
                if (c.A > 0 && (c.R < 250 || c.G < 250 || c.B < 250))
                {
                    int x = i % image.Width, y = i / image.Width;
                    left = Math.Min(left, x);
                    right = Math.Max(right, x);
                    top = Math.Min(top, y);
                    bottom = Math.Max(bottom, y);
                }
            }
            if (right < 0)
            {
                return new Bitmap(image);
            }
            var area = Rectangle.FromLTRB(Math.Max(0, left - margin), Math.Max(0, top - margin),
                Math.Min(image.Width, right + 1 + margin), Math.Min(image.Height, bottom + 1 + margin));
            return image.Clone(area, image.PixelFormat);
        }

        /// <summary>
        /// True when the decoded image (width x height x bytes per pixel) takes fewer bytes than
        /// maxBytes. Only the file's header is read to learn its size.
        /// </summary>
        public static bool ImageInMemorySizeIsSmallerThan(string path, double maxBytes)
        {
            using (var stream = File.OpenRead(path))
            using (var image = Image.FromStream(stream, false, false))
            {
                return InMemorySize(image) < maxBytes;
            }
        }

        public static bool ImageInMemorySizeIsSmallerThan(Bitmap image, long maxBytes) => InMemorySize(image) < maxBytes;

        private static double InMemorySize(Image image) =>
            (double)image.Width * image.Height * Math.Max(1, Image.GetPixelFormatSize(image.PixelFormat) / 8);

        /// <summary>
        /// Loads a picture the user chose, no larger than 1080p and upright. Null when the file
        /// cannot be read as an image.
        /// </summary>
        public static Bitmap ProcessImage(string path)
        {
            try
            {
                using (var loaded = new Bitmap(path))
                using (var resized = ResizeImageTo1080p(loaded))
                {
                    return CorrectExifOrientation(resized);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A copy that fits inside 1920 x 1080 (landscape) or 1080 x 1920 (portrait), keeping the
        /// orientation tag; smaller images are copied at their own size.
        /// </summary>
        public static Bitmap ResizeImageTo1080p(Bitmap image)
        {
            Size bounds = image.Width >= image.Height ? new Size(1920, 1080) : new Size(1080, 1920);
            Size size = image.Width > bounds.Width || image.Height > bounds.Height ? CalculateResizeToFit(image.Size, bounds) : image.Size;
            var result = new Bitmap(image, size);
            if (image.PropertyIdList.Contains(OrientationId))
            {
                result.SetPropertyItem(image.GetPropertyItem(OrientationId));
            }
            return result;
        }
    }
}
