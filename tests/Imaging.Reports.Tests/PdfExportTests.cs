using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Imaging.Reports.PDF;
using Imaging.Reports.ReportObjects;
using Xunit;

namespace Imaging.Reports.Tests
{
    public class PdfExportTests
    {
        /// <summary>
        /// File > Export to PDF hands the report's pages to the PDF library found beside the
        /// report's assembly; each page of the file shows that page's drawing.
        /// </summary>
        [Fact]
        public void ExportOfTwoPageReportWritesTwoPagesShowingTheirObjects()
        {
            List<ReportPage> pages = new List<ReportPage>();
            foreach (float y in new[] { 1f, 6f })
            {
                ReportPage page = new ReportPage(null);
                ReportShape box = new ReportShape(ReportShapeType.Rectangle);
                box.X = 1;
                box.Y = y;
                box.Width = 3;
                box.Height = 1;
                page.AddReportObject(box);
                pages.Add(page);
            }
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");

            Assert.True(ReportPDFWrapper.IsPDFAvailable());
            new ReportPDFWrapper().WritePDF(path, pages);

            try
            {
                Assert.Contains("Pages:           2", Run("pdfinfo", path));
                // At 20 dpi the top edge of each page's box is the first marked row: 1 and 6 inches down.
                Assert.InRange(FirstMarkedRow(path, 1), 19, 21);
                Assert.InRange(FirstMarkedRow(path, 2), 119, 121);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>The first row of the page with a pixel that is not white in its left half.</summary>
        private static int FirstMarkedRow(string pdf, int pageNumber)
        {
            string pgm = Run("pdftoppm", string.Format("-r 20 -gray -f {0} -l {0} \"{1}\"", pageNumber, pdf));
            string[] header = pgm.Split(new[] { '\n' }, 4);
            int width = int.Parse(header[1].Split(' ')[0]);
            int height = int.Parse(header[1].Split(' ')[1]);
            byte[] pixels = System.Text.Encoding.GetEncoding(28591).GetBytes(header[3]);
            return Enumerable.Range(0, height).FirstOrDefault(row => Enumerable.Range(0, width / 2).Any(col => pixels[row * width + col] < 200));
        }

        /// <summary>The output of a command-line tool, read as Latin-1 so binary output keeps its bytes.</summary>
        internal static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.StandardOutputEncoding = System.Text.Encoding.GetEncoding(28591);
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
