// Stand-in for the LEADTOOLS imaging SDK (namespace Leadtools.Drawing): converts between
// RasterImage and System.Drawing images, and paints a RasterImage on a Graphics.
using System.Drawing;

namespace Leadtools.Drawing
{
    public enum ConvertToImageOptions
    {
        None
    }

    public enum ConvertFromImageOptions
    {
        None
    }

    public enum RasterPaintDisplayModeFlags
    {
        None
    }

    public struct RasterPaintProperties
    {
        public static RasterPaintProperties Default
        {
            get { return new RasterPaintProperties(); }
        }

        public RasterPaintDisplayModeFlags PaintDisplayMode { get; set; }
    }

    public static class RasterImageConverter
    {
        /// <summary>
        /// Returns a new Bitmap; the RasterImage may be disposed afterwards.
        /// </summary>
        public static Image ConvertToImage(RasterImage image, ConvertToImageOptions options)
        {
            return RasterImage.CopyBitmap(image.Bitmap, image.Width, image.Height);
        }

        /// <summary>
        /// Copies the image; the source may be disposed afterwards.
        /// </summary>
        public static RasterImage ConvertFromImage(Image image, ConvertFromImageOptions options)
        {
            return new RasterImage(image);
        }
    }

    public static class RasterImagePainter
    {
        /// <summary>
        /// Draws the source rectangle of the image stretched into the destination rectangle.
        /// </summary>
        public static void Paint(RasterImage image, Graphics graphics, LeadRect sourceRect, LeadRect destinationRect, RasterPaintProperties properties)
        {
            graphics.DrawImage(image.Bitmap, destinationRect.ToRectangle(), sourceRect.ToRectangle(), GraphicsUnit.Pixel);
        }
    }
}
