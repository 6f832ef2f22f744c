using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Xml;
using Imaging.Reports;
using Imaging.Reports.ReportObjects;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// Report images drawn on a page, saved into a template and loaded back, and found in the
    /// working folder named in Misario.ini of a temporary current directory.
    /// </summary>
    public class ReportImageTests : IniFolderTests
    {
        public ReportImageTests() : base("[Environment]\nWorking={0}\n")
        {
        }

        private static Bitmap SolidImage(int width, int height, int dpi, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            bmp.SetResolution(dpi, dpi);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
                g.FillRectangle(Brushes.Yellow, 0, 0, width / 2, height / 3);
            }
            return bmp;
        }

        /// <summary>
        /// The page drawn as for a bitmap, one page unit to one pixel.
        /// </summary>
        private static Bitmap Render(ReportPage page)
        {
            Bitmap bmp = new Bitmap((int)(page.DPI * page.PageWidth), (int)(page.DPI * page.PageHeight));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                page.Draw(g, Point.Empty, bmp.Width, true);
            }
            return bmp;
        }

        private static XmlElement SavePage(ReportPage page)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement template = doc.CreateElement("Template");
            doc.AppendChild(template);
            page.SaveToXml(ref template);
            return (XmlElement)template["Page"];
        }

        /// <summary>
        /// The picked image in a 3 x 2 inch frame at (1, 1) inch, with a red border.
        /// </summary>
        private static ReportImage FramedImage(string path)
        {
            ReportImage image = new ReportImage(Guid.Empty);
            image.X = 1;
            image.Y = 1;
            image.Width = 3;
            image.Height = 2;
            image.LoadImageFromFile(path);
            image.ShowBorder = true;
            image.BorderColor = Color.Red;
            return image;
        }

        [Fact]
        public void PageWithPickedImageDrawsTheSameAfterSaveAndLoad()
        {
            string path = Path.Combine(_Dir, "logo.png");
            SolidImage(80, 60, 96, Color.Blue).Save(path, ImageFormat.Png);
            ReportImage image = FramedImage(path);
            ReportPage page = new ReportPage(null);
            page.SetPageSettings(page.GetPageSettings(), false);
            page.AddReportObject(image);
            Bitmap before = Render(page);

            XmlElement saved = SavePage(page);
            File.Delete(path);  // the template carries the picked image itself
            ReportPage loaded = new ReportPage(null);
            loaded.LoadFromXml(saved, TemplateFileFormat.Version);
            Bitmap after = Render(loaded);

            Assert.True(loaded.GetImageObjects()[0].ImageFromFile);
            Assert.Equal(before.Size, after.Size);
            // the image fitted into the 3 x 2 inch frame at (1, 1) inch
            Assert.Equal(Color.Blue.ToArgb(), before.GetPixel(300, 250).ToArgb());
            for (int y = 0; y < before.Height; y += 3)
                for (int x = 0; x < before.Width; x += 3)
                    Assert.Equal(before.GetPixel(x, y), after.GetPixel(x, y));
        }

        [Fact]
        public void OneToOneImageTakesTheSizeItsDpiGives()
        {
            ReportImage image = new ReportImage(Guid.Empty);
            image.X = 1;
            image.Y = 1;
            image.Width = 5;
            image.Height = 4;
            image.LoadedImage = SolidImage(150, 60, 50, Color.Blue);   // 3 x 1.2 inches
            image.Draw11 = true;
            ReportPage page = new ReportPage(null);
            page.AddReportObject(image);

            Bitmap bmp = Render(page);

            int left = bmp.Width, right = -1, top = bmp.Height, bottom = -1;
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.B > 200 && c.R < 60 && c.G < 60)
                    {
                        left = Math.Min(left, x);
                        right = Math.Max(right, x);
                        top = Math.Min(top, y);
                        bottom = Math.Max(bottom, y);
                    }
                }
            Assert.InRange(right - left + 1, 3 * 96 - 2, 3 * 96 + 2);
            Assert.InRange(bottom - top + 1, (int)(1.2 * 96) - 2, (int)(1.2 * 96) + 2);
            // centred in the 5 x 4 inch frame at (1, 1)
            Assert.InRange(left, 96 + 96 - 2, 96 + 96 + 2);
        }

        [Fact]
        public void AskUserImageIsQueuedAndShowsTheChosenTimepoint()
        {
            SolidImage(40, 30, 96, Color.Blue).Save(Path.Combine(_Dir, "P101.I50"), ImageFormat.Png);
            SolidImage(40, 30, 96, Color.Green).Save(Path.Combine(_Dir, "P103.I50"), ImageFormat.Png);
            ReportImage template = new ReportImage(Guid.Empty);
            template.SetImageType(5, 0);
            template.DesignatedTimepoint = ReportObjectDesignatedTimepoint.AskUser;
            ReportPage templatePage = new ReportPage(null);
            templatePage.AddReportObject(template);
            XmlElement saved = SavePage(templatePage);

            VeltalorPatientInfoStrings.Get().PatientID = "P1";
            VeltalorPatientInfoStrings.Get().TP = 1;
            ReportPage page = new ReportPage(null);
            page.LoadFromXml(saved, TemplateFileFormat.Version);
            ReportImage image = page.GetImageObjects()[0];
            Render(page);

            FieldInfo queueField = typeof(ReportPage).GetField("_UserTimepointSelectionImages", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo timerField = typeof(ReportPage).GetField("_UserTimepointSelectionTimer", BindingFlags.NonPublic | BindingFlags.Instance);
            ((System.Windows.Forms.Timer)timerField.GetValue(page)).Enabled = false;
            Assert.True(image.NeedsUserTimepointSelection);
            Assert.Equal(new List<ReportImage> { image }, (List<ReportImage>)queueField.GetValue(page));
            Assert.Null(image.LoadedImage);

            image.UserSelectedTimepoint = 3;

            Assert.False(image.NeedsUserTimepointSelection);
            Assert.Equal(3, image.MisarioPatientTimepoint);
            Assert.Equal(Path.Combine(_Dir, "P103.I50"), image.LoadedImagePath);
            Assert.Equal(Color.Green.ToArgb(), ((Bitmap)image.LoadedImage).GetPixel(39, 29).ToArgb());
        }

        /// <summary>
        /// Report objects take the desktop's device context for their scale factor when the type
        /// is first used (run again here, as that was before this test); a Graphics finalized with
        /// it still taken ends the process under Mono, which the test host only reports.
        /// </summary>
        [Fact]
        public void FullCollectionAfterReportObjectsAreMadeLeavesTheProcessRunning()
        {
            List<object> thrown = new List<object>();
            UnhandledExceptionEventHandler handler = (sender, e) => thrown.Add(e.ExceptionObject);
            AppDomain.CurrentDomain.UnhandledException += handler;
            try
            {
                typeof(ReportObjectBase).GetMethod("GetScaleFactor", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            finally
            {
                AppDomain.CurrentDomain.UnhandledException -= handler;
            }

            Assert.Empty(thrown);
        }

        [Fact]
        public void ImageWhoseFooterHoldsAnnotationsStillDrawsItsBorder()
        {
            string path = Path.Combine(_Dir, "annotated.png");
            SolidImage(80, 60, 96, Color.Blue).Save(path, ImageFormat.Png);
            // one red line annotation: type, length, then LineAnnotation's own data
            BinaryWriter block = new BinaryWriter(new MemoryStream());
            block.Write((short)1);
            block.Write((byte)0);
            block.Write(25);
            block.Write(new byte[] { 1, 255, 0, 0 });
            block.Write(2f);
            block.Write((byte)1);
            foreach (float f in new float[] { 0, 0, 80, 60 })
                block.Write(f);
            MisarioImageFooterInfo footer = new MisarioImageFooterInfo(path);
            footer.AddAnnotationTag(((MemoryStream)block.BaseStream).ToArray());
            Assert.True(footer.WriteTagCache());
            ReportImage image = FramedImage(path);
            ReportPage page = new ReportPage(null);
            page.AddReportObject(image);

            Bitmap bmp = Render(page);
            using (Bitmap saved = new Bitmap(80, 60))
            using (Graphics g = Graphics.FromImage(saved))
                image.DrawToBitmap(g, new Rectangle(0, 0, 80, 60));

            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(96 + 150, 96).ToArgb());
        }
    }
}
