/*
 * Each test gets its own temporary folder holding a 64 by 48 image saved through the LEADTOOLS
 * codecs in the Cmp format at 24 bits; the constructor makes it and Dispose deletes the folder.
 * Tags are queued on one MisarioImageFooterInfo and written by WriteTagCache. A fresh instance on
 * the same path then reads them back, so every check goes through the file rather than an
 * in-memory cache. The tests cover tags surviving a write, a second write that replaces one tag
 * and keeps the rest, a tag added by a later writer, and the image still loading afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Imaging.Reports;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.Drawing;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// Footer tags written by MisarioImageFooterInfo into an image the codecs saved, read back
    /// through the same class.
    /// </summary>
    public class FooterTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the GUID in "N" form gives every test a
        /// folder no other test shares.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "footer-" + Guid.NewGuid().ToString("N"));
        private readonly string _ImagePath;
        private readonly string _ReportPath;

        public FooterTests()
        {
            Directory.CreateDirectory(_Folder);
            _ImagePath = Path.Combine(_Folder, "12301.I12");
            // Nothing is written at this path; it is only the text stored in the report link tag
            // and compared on reading.
            _ReportPath = Path.Combine(_Folder, "12301.R1.I12");
            using (RasterImage image = MakeImage(64, 48, Color.SteelBlue))
            {
                RasterCodecs codecs = new RasterCodecs();
                // The image is saved before any test builds a footer on the path, so every footer
                // starts from a file the codecs wrote.
                codecs.Save(image, _ImagePath, RasterImageFormat.Cmp, 24);
                codecs.Dispose();
            }
        }

        public void Dispose()
        {
            // The delete is recursive, so anything the tests write beside the image goes too.
            Directory.Delete(_Folder, true);
        }

        private static RasterImage MakeImage(int width, int height, Color color)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                // The conversion runs before the using disposes the bitmap; the caller owns the
                // returned RasterImage, and both callers dispose it.
                return RasterImageConverter.ConvertFromImage(bitmap, ConvertFromImageOptions.None);
            }
        }

        private void WriteTitleStampAndReportLink(string title)
        {
            MisarioImageFooterInfo footer = new MisarioImageFooterInfo(_ImagePath);
            footer.AddDPICalibrationTag();
            using (RasterImage stamp = MakeImage(16, 12, Color.Orange))
            {
                // The stamp is disposed right after this call, yet the test still reads back a
                // 16-pixel-wide stamp, so the tag holds data of its own.
                footer.AddStampImageTag(stamp);
            }
            footer.AddImageTitleTag(title);
            footer.AddReportLinkTag(_ReportPath);
            Assert.True(footer.WriteTagCache());
        }

        private string ReadReportLink(MisarioImageFooterInfo footer)
        {
            byte[] data;
            Assert.True(footer.GetDevData(VeltalorFooterTag.REPORT_LINK_TAG, out data));
            // Tag bytes come back raw, trailing NUL included, which is why callers expect the path
            // plus "\0".
            return Encoding.ASCII.GetString(data);
        }

        [Fact]
        public void TagsWrittenAfterTheImageReadBackAndTheImageStillLoads()
        {
            WriteTitleStampAndReportLink("Panoramic");

            MisarioImageFooterInfo footer = new MisarioImageFooterInfo(_ImagePath);
            Assert.Equal("Panoramic\0", footer.GetImageTitle());
            Assert.Equal(_ReportPath + "\0", ReadReportLink(footer));
            byte[] stampData;
            Assert.True(footer.GetDevData(VeltalorFooterTag.STAMP_BITMAP_TAG, out stampData));
            RasterCodecs codecs = new RasterCodecs();
            // The stamp tag holds an encoded image, so the codecs can decode it straight from a
            // stream.
            using (RasterImage stamp = codecs.Load(new MemoryStream(stampData)))
            {
                Assert.Equal(16, stamp.Width);
            }
            using (RasterImage image = codecs.Load(_ImagePath))
            {
                Assert.Equal(64, image.Width);
                Assert.Equal(48, image.Height);
            }
        }

        [Fact]
        public void SecondWriteRewritesTheDirectoryKeepingTheOtherTags()
        {
            WriteTitleStampAndReportLink("Panoramic");
            // This is the baseline for the size check below: "Panoramic" (9 characters) becomes
            // "Lateral" (7), so the file must end exactly 2 bytes shorter.
            long firstLength = new FileInfo(_ImagePath).Length;

            MisarioImageFooterInfo footer = new MisarioImageFooterInfo(_ImagePath);
            footer.AddImageTitleTag("Lateral");
            Assert.True(footer.WriteTagCache());

            MisarioImageFooterInfo reader = new MisarioImageFooterInfo(_ImagePath);
            Assert.Equal("Lateral\0", reader.GetImageTitle());
            Assert.Equal(_ReportPath + "\0", ReadReportLink(reader));
            Assert.True(reader.HasDataForTag(VeltalorFooterTag.STAMP_BITMAP_TAG));
            // One directory, rewritten in place: only the title's size changed.
            Assert.Equal(firstLength + "Lateral".Length - "Panoramic".Length, new FileInfo(_ImagePath).Length);
            RasterCodecs codecs = new RasterCodecs();
            using (RasterImage image = codecs.Load(_ImagePath))
            {
                Assert.Equal(64, image.Width);
            }
        }

        [Fact]
        public void TagNewToTheDirectoryIsAppendedKeepingTheCephData()
        {
            MisarioImageFooterInfo footer = new MisarioImageFooterInfo(_ImagePath);
            // This raw entry is the first footer the image ever gets.
            footer.AddFooterTagToCache(new DevDataEntry { tag = VeltalorFooterTag.NEW_LM_TAG, Data = new byte[] { 1, 2, 3, 4 } });
            Assert.True(footer.WriteTagCache());

            MisarioImageFooterInfo annotator = new MisarioImageFooterInfo(_ImagePath);
            // A second instance adds a tag not yet in the file's directory.
            annotator.AddAnnotationTag(new byte[] { 0, 0 });
            Assert.True(annotator.WriteTagCache());

            MisarioImageFooterInfo reader = new MisarioImageFooterInfo(_ImagePath);
            byte[] data;
            Assert.True(reader.GetDevData(VeltalorFooterTag.ANNOTATION_TAG, out data));
            Assert.Equal(new byte[] { 0, 0 }, data);
            Assert.True(reader.GetDevData(VeltalorFooterTag.NEW_LM_TAG, out data));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, data);
            // The footer holds only the two tags written above, so both flags must come from them.
            Assert.True(reader.ImageHasCephData());
            Assert.True(reader.ImageHasAnnotationsOrMeasurements());
        }
    }
}
