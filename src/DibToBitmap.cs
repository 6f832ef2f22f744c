using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Imaging.Reports
{
    /// <summary>
    /// Turns a packed DIB (as dropped or pasted in the CF_DIB format) into a Bitmap with its own
    /// pixels, so the memory can be freed afterwards. The DIB is a BITMAPINFOHEADER (or a later,
    /// longer header), then for BI_BITFIELDS with the short header three colour masks, then the
    /// colour table, then the pixel rows, each padded to 4 bytes, bottom-up when the height is
    /// positive and top-down when it is negative. Handles 1, 4 and 8 bpp with a colour table,
    /// 24 bpp, and 32 bpp plain or with colour masks; gives null for anything else (16 bpp,
    /// RLE, JPEG or PNG compression).
    /// </summary>
    public static class DibToBitmap
    {
        private const int BI_RGB = 0;
        private const int BI_BITFIELDS = 3;
        private const int BITMAPINFOHEADER_SIZE = 40;

        public static Bitmap FromStream(IntPtr dibPointer)
        {
            int headerSize = Marshal.ReadInt32(dibPointer, 0);
            int width = Marshal.ReadInt32(dibPointer, 4);
            int height = Marshal.ReadInt32(dibPointer, 8);
            int bitCount = Marshal.ReadInt16(dibPointer, 14);
            int compression = Marshal.ReadInt32(dibPointer, 16);
            int colorsUsed = Marshal.ReadInt32(dibPointer, 32);

            bool supported = (compression == BI_RGB && (bitCount == 1 || bitCount == 4 || bitCount == 8 || bitCount == 24 || bitCount == 32))
                || (compression == BI_BITFIELDS && bitCount == 32);
            if (!supported)
            {
                return null;
            }

            bool topDown = height < 0;
            height = Math.Abs(height);

            // The masks sit right after the 40-byte header: outside it for a BITMAPINFOHEADER,
            // inside it for the V4 and V5 headers. Plain 32 bpp is 8 bits each of B, G, R, unused.
            uint redMask = 0x00FF0000;
            uint greenMask = 0x0000FF00;
            uint blueMask = 0x000000FF;
            int tableOffset = headerSize;
            if (compression == BI_BITFIELDS)
            {
                redMask = (uint)Marshal.ReadInt32(dibPointer, BITMAPINFOHEADER_SIZE);
                greenMask = (uint)Marshal.ReadInt32(dibPointer, BITMAPINFOHEADER_SIZE + 4);
                blueMask = (uint)Marshal.ReadInt32(dibPointer, BITMAPINFOHEADER_SIZE + 8);
                if (headerSize == BITMAPINFOHEADER_SIZE)
                {
                    tableOffset += 12;
                }
            }

            // A colour table of biClrUsed entries (all 2^bpp when 0 at 8 bpp or less) comes before
            // the pixels; above 8 bpp it is only an optional palette hint and is skipped.
            int tableCount = colorsUsed;
            if (tableCount == 0 && bitCount <= 8)
            {
                tableCount = 1 << bitCount;
            }
            int[] palette = new int[tableCount];
            for (int i = 0; i < tableCount; i++)
            {
                // RGBQUAD is blue, green, red, reserved: read as a little-endian int it is 0x00RRGGBB.
                palette[i] = Marshal.ReadInt32(dibPointer, tableOffset + i * 4) | unchecked((int)0xFF000000);
            }

            int stride = ((width * bitCount + 31) / 32) * 4;
            byte[] bits = new byte[stride * height];
            Marshal.Copy(new IntPtr(dibPointer.ToInt64() + tableOffset + tableCount * 4), bits, 0, bits.Length);

            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            int[] row = new int[width];
            for (int y = 0; y < height; y++)
            {
                int src = (topDown ? y : height - 1 - y) * stride;
                for (int x = 0; x < width; x++)
                {
                    switch (bitCount)
                    {
                        case 1:
                            row[x] = palette[(bits[src + (x >> 3)] >> (7 - (x & 7))) & 0x01];
                            break;
                        case 4:
                            row[x] = palette[(bits[src + (x >> 1)] >> ((x & 1) == 0 ? 4 : 0)) & 0x0F];
                            break;
                        case 8:
                            row[x] = palette[bits[src + x]];
                            break;
                        case 24:
                            row[x] = unchecked((int)0xFF000000) | (bits[src + x * 3 + 2] << 16) | (bits[src + x * 3 + 1] << 8) | bits[src + x * 3];
                            break;
                        default:
                            uint pixel = BitConverter.ToUInt32(bits, src + x * 4);
                            row[x] = unchecked((int)0xFF000000) | (Channel(pixel, redMask) << 16) | (Channel(pixel, greenMask) << 8) | Channel(pixel, blueMask);
                            break;
                    }
                }
                Marshal.Copy(row, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), width);
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// The bits of pixel under mask, scaled to 0-255 (a 5-bit channel of 31 gives 255).
        /// </summary>
        private static int Channel(uint pixel, uint mask)
        {
            if (mask == 0)
            {
                return 0;
            }
            int shift = 0;
            while ((mask & (1u << shift)) == 0)
            {
                shift++;
            }
            uint max = mask >> shift;
            return (int)((ulong)((pixel & mask) >> shift) * 255 / max);
        }
    }
}
