using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Imaging.Reports;
using Imaging.Utility;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// DibToBitmap on DIBs built here in memory; the image descriptor names kept in the INI file.
    /// </summary>
    public class SmallTypesTests : IniFolderTests
    {
        public SmallTypesTests() : base("")
        {
        }

        /// <summary>
        /// A BITMAPINFOHEADER for the given size and depth, followed by extra (masks, colour
        /// table, pixel rows).
        /// </summary>
        private static byte[] MakeDib(int width, int height, int bitCount, int compression, int colorsUsed, params byte[] extra)
        {
            byte[] dib = new byte[40 + extra.Length];
            BitConverter.GetBytes(40).CopyTo(dib, 0);
            BitConverter.GetBytes(width).CopyTo(dib, 4);
            BitConverter.GetBytes(height).CopyTo(dib, 8);
            BitConverter.GetBytes((short)1).CopyTo(dib, 12);
            BitConverter.GetBytes((short)bitCount).CopyTo(dib, 14);
            BitConverter.GetBytes(compression).CopyTo(dib, 16);
            BitConverter.GetBytes(colorsUsed).CopyTo(dib, 32);
            extra.CopyTo(dib, 40);
            return dib;
        }

        private static Bitmap Convert(byte[] dib)
        {
            // As the drop handler does: the DIB is copied to unmanaged memory that is freed
            // before the bitmap is used.
            IntPtr memory = Marshal.AllocCoTaskMem(dib.Length);
            Marshal.Copy(dib, 0, memory, dib.Length);
            try
            {
                return DibToBitmap.FromStream(memory);
            }
            finally
            {
                Marshal.FreeCoTaskMem(memory);
            }
        }

        [Fact]
        public void BottomUp24BitRowsArePaddedAndTheFirstRowIsTheBottom()
        {
            // 3 x 2 pixels, B G R each, rows padded from 9 to 12 bytes; bottom row first.
            byte[] dib = MakeDib(3, 2, 24, 0, 0,
                0, 0, 255, 0, 255, 0, 255, 0, 0, 0, 0, 0,
                255, 255, 255, 0, 0, 0, 10, 20, 30, 0, 0, 0);

            using (Bitmap bitmap = Convert(dib))
            {
                Assert.Equal(new Size(3, 2), bitmap.Size);
                Assert.Equal(Color.FromArgb(255, 255, 255, 255).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(255, 0, 0, 0).ToArgb(), bitmap.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.FromArgb(255, 30, 20, 10).ToArgb(), bitmap.GetPixel(2, 0).ToArgb());
                Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), bitmap.GetPixel(0, 1).ToArgb());
                Assert.Equal(Color.FromArgb(255, 0, 255, 0).ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
                Assert.Equal(Color.FromArgb(255, 0, 0, 255).ToArgb(), bitmap.GetPixel(2, 1).ToArgb());
            }
        }

        [Fact]
        public void TopDown4BitPixelsTakeTheHighNibbleFirstFromAShortColourTable()
        {
            // Negative height: top row first. Two colours used (red, blue); 3 pixels a row.
            byte[] dib = MakeDib(3, -2, 4, 0, 2,
                0, 0, 255, 0, 255, 0, 0, 0,
                0x01, 0x00, 0, 0,
                0x10, 0x10, 0, 0);

            using (Bitmap bitmap = Convert(dib))
            {
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(2, 0).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(0, 1).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(2, 1).ToArgb());
            }
        }

        [Fact]
        public void ThirtyTwoBitBitfieldsUseTheMasksAfterTheHeader()
        {
            // Masks R = 0x000000FF, G = 0x0000FF00, B = 0x00FF0000 (the reverse of plain 32 bpp).
            byte[] dib = MakeDib(1, 1, 32, 3, 0,
                0xFF, 0, 0, 0, 0, 0xFF, 0, 0, 0, 0, 0xFF, 0,
                200, 100, 50, 0);

            using (Bitmap bitmap = Convert(dib))
            {
                Assert.Equal(Color.FromArgb(255, 200, 100, 50).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void RenamedDescriptorIsListedUnderItsTypeAndViewAndKeptInTheIniFile()
        {
            ImageDescriptors.SetImageDescriptor(5, 1, "Pano Xray");

            List<ImageDescriptorItem> list = ImageDescriptors.GetDescriptorList();
            ImageDescriptorItem renamed = list.Find(d => d.Type == 5 && d.View == 1);
            ImageDescriptorItem other = list.Find(d => d.Type == 0 && d.View == 1);

            Assert.Equal("Pano Xray", renamed.Descriptor);
            Assert.Equal("Digitized Lateral Ceph", other.Descriptor);
            Assert.Equal("Pano Xray", new IniClass("Misario.ini").IniReadValue("Image Descriptors", "51", ""));
        }
    }
}
