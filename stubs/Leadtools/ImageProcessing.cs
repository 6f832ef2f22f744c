// Stand-in for the LEADTOOLS imaging SDK (namespaces Leadtools.ImageProcessing and
// Leadtools.ImageProcessing.Effects): the commands change the image's pixels.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Leadtools.ImageProcessing
{
    public abstract class RasterCommand
    {
        public abstract void Run(RasterImage image);

        /// <summary>
        /// Draws the whole source into the whole destination: nearest neighbour for None,
        /// bicubic for Bicubic.
        /// </summary>
        internal static void Resample(Bitmap source, Bitmap destination, RasterSizeFlags flags)
        {
            using (Graphics g = Graphics.FromImage(destination))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                // Mirrored edges keep the border pixels from blending with transparent black.
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                g.CompositingMode = CompositingMode.SourceCopy;
                g.PixelOffsetMode = PixelOffsetMode.Half;
                g.InterpolationMode = flags == RasterSizeFlags.Bicubic ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
                g.DrawImage(source, new Rectangle(0, 0, destination.Width, destination.Height),
                    0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        internal static int Channel(int argb, int shift)
        {
            return (argb >> shift) & 0xFF;
        }

        internal static int Clamp(double value)
        {
            return value < 0 ? 0 : (value > 255 ? 255 : (int)Math.Round(value));
        }
    }

    /// <summary>
    /// Resamples the image it runs on into the destination image given to the constructor.
    /// </summary>
    public class ResizeCommand : RasterCommand
    {
        private RasterImage _DestinationImage;
        private RasterSizeFlags _Flags;

        public ResizeCommand(RasterImage destinationImage, RasterSizeFlags flags)
        {
            _DestinationImage = destinationImage;
            _Flags = flags;
        }

        public override void Run(RasterImage image)
        {
            Resample(image.Bitmap, _DestinationImage.Bitmap, _Flags);
        }
    }

    /// <summary>
    /// Changes the size of the image it runs on.
    /// </summary>
    public class SizeCommand : RasterCommand
    {
        private int _Width;
        private int _Height;
        private RasterSizeFlags _Flags;

        public SizeCommand(int width, int height, RasterSizeFlags flags)
        {
            _Width = width;
            _Height = height;
            _Flags = flags;
        }

        public override void Run(RasterImage image)
        {
            Bitmap sized = new Bitmap(_Width, _Height, PixelFormat.Format32bppArgb);
            Resample(image.Bitmap, sized, _Flags);
            image.Bitmap = sized;
        }
    }

    /// <summary>
    /// Sets every pixel to its luminance (0.299 R + 0.587 G + 0.114 B) and the image's bit depth
    /// to the given one.
    /// </summary>
    public class GrayscaleCommand : RasterCommand
    {
        private int _BitsPerPixel;

        public GrayscaleCommand(int bitsPerPixel)
        {
            _BitsPerPixel = bitsPerPixel;
        }

        public override void Run(RasterImage image)
        {
            int[] pixels = image.GetPixels();
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                int gray = Clamp(0.299 * Channel(p, 16) + 0.587 * Channel(p, 8) + 0.114 * Channel(p, 0));
                pixels[i] = (p & unchecked((int)0xFF000000)) | (gray << 16) | (gray << 8) | gray;
            }
            image.SetPixels(pixels);
            image.BitsPerPixel = _BitsPerPixel;
        }
    }
}

namespace Leadtools.ImageProcessing.Effects
{
    /// <summary>
    /// 3x3 sharpen inside the image's region (or the whole image): each colour channel becomes
    /// c + f * (c - mean of the 3x3 neighbourhood). Sharpness runs from -1000 to 1000; 1000 gives
    /// f = 4, -1000 gives f = -1, which is the plain 3x3 mean (a blur).
    /// </summary>
    public class SharpenCommand : RasterCommand
    {
        private int _Sharpness;

        public SharpenCommand(int sharpness)
        {
            _Sharpness = sharpness;
        }

        public override void Run(RasterImage image)
        {
            double f = _Sharpness > 0 ? _Sharpness / 250.0 : _Sharpness / 1000.0;
            int width = image.Width;
            int height = image.Height;
            Rectangle area = image.WorkArea;
            int[] pixels = image.GetPixels();
            int[] result = (int[])pixels.Clone();
            for (int y = area.Top; y < area.Bottom; y++)
            {
                for (int x = area.Left; x < area.Right; x++)
                {
                    int p = pixels[y * width + x];
                    int argb = p & unchecked((int)0xFF000000);
                    for (int shift = 0; shift <= 16; shift += 8)
                    {
                        int sum = 0;
                        for (int dy = -1; dy <= 1; dy++)
                        {
                            int ny = Math.Min(height - 1, Math.Max(0, y + dy));
                            for (int dx = -1; dx <= 1; dx++)
                            {
                                int nx = Math.Min(width - 1, Math.Max(0, x + dx));
                                sum += Channel(pixels[ny * width + nx], shift);
                            }
                        }
                        int c = Channel(p, shift);
                        argb |= Clamp(c + f * (c - sum / 9.0)) << shift;
                    }
                    result[y * width + x] = argb;
                }
            }
            image.SetPixels(result);
        }
    }

    /// <summary>
    /// Unsharp mask inside the image's region (or the whole image): each colour channel is
    /// blurred with a box of the given Radius (pixels); where the channel differs from its blur
    /// by more than Threshold (0-255), Amount percent of the difference is added to it.
    /// </summary>
    public class UnsharpMaskCommand : RasterCommand
    {
        public int Amount { get; set; }

        public int Radius { get; set; }

        public int Threshold { get; set; }

        public override void Run(RasterImage image)
        {
            int width = image.Width;
            int height = image.Height;
            Rectangle area = image.WorkArea;
            int[] pixels = image.GetPixels();
            int[] result = (int[])pixels.Clone();
            for (int i = 0; i < result.Length; i++)
            {
                result[i] &= unchecked((int)0xFF000000);
            }
            for (int shift = 0; shift <= 16; shift += 8)
            {
                int[] plane = new int[pixels.Length];
                for (int i = 0; i < pixels.Length; i++)
                {
                    plane[i] = Channel(pixels[i], shift);
                }
                int[] blurred = BoxBlur(BoxBlur(plane, width, height, 1, width), height, width, width, 1);
                for (int i = 0; i < plane.Length; i++)
                {
                    int x = i % width;
                    int y = i / width;
                    int c = plane[i];
                    int diff = c - blurred[i];
                    if (area.Contains(x, y) && Math.Abs(diff) > Threshold)
                    {
                        c = Clamp(c + Amount / 100.0 * diff);
                    }
                    result[i] |= c << shift;
                }
            }
            image.SetPixels(result);
        }

        /// <summary>
        /// Mean over Radius pixels either side along one direction, edges repeated: lines of
        /// count samples, sample k of line j at j * lineStep + k * step.
        /// </summary>
        private int[] BoxBlur(int[] plane, int lines, int count, int lineStep, int step)
        {
            int r = Math.Max(1, Radius);
            int[] output = new int[plane.Length];
            for (int j = 0; j < lines; j++)
            {
                int start = j * lineStep;
                int sum = 0;
                for (int k = -r; k <= r; k++)
                {
                    sum += plane[start + Math.Min(count - 1, Math.Max(0, k)) * step];
                }
                for (int k = 0; k < count; k++)
                {
                    output[start + k * step] = sum / (2 * r + 1);
                    sum += plane[start + Math.Min(count - 1, k + r + 1) * step];
                    sum -= plane[start + Math.Max(0, k - r) * step];
                }
            }
            return output;
        }
    }
}
