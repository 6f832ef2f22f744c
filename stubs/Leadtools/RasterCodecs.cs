// Stand-in for the LEADTOOLS imaging SDK (namespace Leadtools.Codecs): loads and saves through
// GDI+ (BMP, JPEG, PNG, TIFF, GIF); the SDK's own CMP format is written as JPEG.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Leadtools.Codecs
{
    public class RasterCodecs : IDisposable
    {
        public static void Startup()
        {
        }

        public static void Shutdown()
        {
        }

        /// <summary>
        /// Reads the whole file first, so the file is not held open after loading.
        /// </summary>
        public RasterImage Load(string fileName)
        {
            return Load(new MemoryStream(File.ReadAllBytes(fileName)));
        }

        /// <summary>
        /// Decodes from the stream's current position. Bytes after the image data (such as a
        /// footer directory) are ignored by the decoders.
        /// </summary>
        public RasterImage Load(Stream stream)
        {
            try
            {
                using (Image image = Image.FromStream(stream))
                {
                    return new RasterImage(image);
                }
            }
            catch (ArgumentException ex)
            {
                throw new RasterException("Invalid file format: " + ex.Message);
            }
        }

        public void Save(RasterImage image, string fileName, RasterImageFormat format, int bitsPerPixel)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Save(image, fs, format, bitsPerPixel);
            }
        }

        /// <summary>
        /// Writes at the stream's current position. 32 bits per pixel keeps the alpha channel
        /// where the format has one; any other depth is written as 24-bit colour (GIF as 8-bit
        /// palette, JPEG always 24-bit).
        /// </summary>
        public void Save(RasterImage image, Stream stream, RasterImageFormat format, int bitsPerPixel)
        {
            ImageFormat gdiFormat;
            switch (format)
            {
                case RasterImageFormat.Bmp:
                    gdiFormat = ImageFormat.Bmp;
                    break;
                case RasterImageFormat.Png:
                    gdiFormat = ImageFormat.Png;
                    break;
                case RasterImageFormat.Tif:
                    gdiFormat = ImageFormat.Tiff;
                    break;
                case RasterImageFormat.Gif:
                    gdiFormat = ImageFormat.Gif;
                    break;
                default:
                    gdiFormat = ImageFormat.Jpeg;
                    break;
            }
            Bitmap source = image.Bitmap;
            if (bitsPerPixel == 32 && gdiFormat != ImageFormat.Jpeg)
            {
                source.Save(stream, gdiFormat);
                return;
            }
            using (Bitmap rgb = new Bitmap(source.Width, source.Height, PixelFormat.Format24bppRgb))
            {
                rgb.SetResolution(source.HorizontalResolution, source.VerticalResolution);
                using (Graphics g = Graphics.FromImage(rgb))
                {
                    g.Clear(Color.White);
                    g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel);
                }
                rgb.Save(stream, gdiFormat);
            }
        }

        public void Dispose()
        {
        }
    }
}
