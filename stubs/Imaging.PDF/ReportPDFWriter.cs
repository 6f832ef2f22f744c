// Replacement for the host's optional PDF library (Imaging.PDF), which can't be had. The report
// loads it by reflection (src/PDF/ReportPDFWrapper.cs) and calls CreatePDF. Each page is drawn by
// the page's own drawing code into a bitmap at print resolution and stored in the PDF as one JPEG
// image filling a page of the report's paper size.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Imaging.Reports.ReportObjects;

namespace Imaging.PDF
{
    public class ReportPDFWriter
    {
        private const int PrintDpi = 300;

        public void CreatePDF(string path, List<ReportPage> pages)
        {
            using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                List<long> offsets = new List<long>();
                Write(file, "%PDF-1.4\n");
                // Objects: 1 catalog, 2 page tree, then page, contents and image for each page.
                string kids = string.Join(" ", Enumerable.Range(0, pages.Count).Select(i => (3 + 3 * i) + " 0 R"));
                WriteObject(file, offsets, "<< /Type /Catalog /Pages 2 0 R >>");
                WriteObject(file, offsets, "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
                for (int i = 0; i < pages.Count; i++)
                {
                    float widthPt = pages[i].PageWidth * 72f;
                    float heightPt = pages[i].PageHeight * 72f;
                    int widthPx = (int)(PrintDpi * pages[i].PageWidth);
                    int heightPx = (int)(PrintDpi * pages[i].PageHeight);
                    byte[] jpeg = RenderPage(pages[i], widthPx, heightPx);
                    int first = 3 + 3 * i;
                    WriteObject(file, offsets, string.Format(CultureInfo.InvariantCulture,
                        "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0.##} {1:0.##}] /Contents {2} 0 R /Resources << /XObject << /Im0 {3} 0 R >> >> >>",
                        widthPt, heightPt, first + 1, first + 2));
                    string content = string.Format(CultureInfo.InvariantCulture, "q {0:0.##} 0 0 {1:0.##} 0 0 cm /Im0 Do Q", widthPt, heightPt);
                    WriteObject(file, offsets, "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
                    offsets.Add(file.Position);
                    Write(file, string.Format("{0} 0 obj\n<< /Type /XObject /Subtype /Image /Width {1} /Height {2} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {3} >>\nstream\n",
                        offsets.Count, widthPx, heightPx, jpeg.Length));
                    file.Write(jpeg, 0, jpeg.Length);
                    Write(file, "\nendstream\nendobj\n");
                }
                long xref = file.Position;
                StringBuilder table = new StringBuilder("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets)
                {
                    table.Append(offset.ToString("0000000000") + " 00000 n \n");
                }
                table.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                Write(file, table.ToString());
            }
        }

        private static byte[] RenderPage(ReportPage page, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                bitmap.SetResolution(PrintDpi, PrintDpi);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    page.Draw(g, new Point(0, 0), width, true);
                }
                MemoryStream jpeg = new MemoryStream();
                bitmap.Save(jpeg, ImageFormat.Jpeg);
                return jpeg.ToArray();
            }
        }

        private static void WriteObject(Stream file, List<long> offsets, string body)
        {
            offsets.Add(file.Position);
            Write(file, offsets.Count + " 0 obj\n" + body + "\nendobj\n");
        }

        private static void Write(Stream file, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            file.Write(bytes, 0, bytes.Length);
        }
    }
}
