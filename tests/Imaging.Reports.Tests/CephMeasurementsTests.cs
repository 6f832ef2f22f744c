using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using Imaging.Ceph;
using Imaging.Reports.ReportObjects;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// The rows a measurements list lays out for an analysis, computed from a digitization
    /// written here. The list is drawn, and the value and deviation columns of its rows are
    /// compared with the same texts drawn where the list's layout puts them.
    /// </summary>
    public class CephMeasurementsTests
    {
        [Fact]
        public void SteinerRowsShowValuesAndDeviationMarks()
        {
            // S N A B only: SNA 90, SNB 78, ANB 12. SN-GoGn and the dental angles lack landmarks.
            string dir = Path.Combine(Path.GetTempPath(), "ceph-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            double b = 258 * Math.PI / 180;
            File.WriteAllLines(Path.Combine(dir, "12345601.I10.dig"), new string[]
            {
                "Image 800 1000 100",
                "S 300 300",
                "N 500 300",
                "A 500 700",
                string.Format(CultureInfo.InvariantCulture, "B {0:R} {1:R}", 500 + 400 * Math.Cos(b), 300 - 400 * Math.Sin(b)),
            });
            CephWrap ceph = new CephWrap(new CephPatientInfo(new DateTime(2000, 1, 1), new DateTime(2014, 1, 1), true, 0), dir + "\\12345601.I10", dir);
            ceph.AnalysisName = "Steiner";

            ReportCephMeasurementsList list = new ReportCephMeasurementsList();
            list.Width = 6;
            list.Height = 4;
            list.ShowWiggle = false;
            list.UseColors = false;
            list.CephData = ceph;

            Bitmap drawn = new Bitmap(600, 400);
            using (Graphics g = Graphics.FromImage(drawn))
            {
                g.Clear(Color.White);
                list.Draw(g, new Point(96, 96), true);
            }

            // Layout of the list at 96 DPI: a title row, a group header, four rows, a blank row,
            // a header and three rows; five value fields at the right of the name column.
            Bitmap expected = new Bitmap(600, 400);
            float h, x0;
            using (Graphics g = Graphics.FromImage(expected))
            using (Font font = new Font(list.Font.FontFamily, list.Font.SizeInPoints, list.Font.Style))
            {
                g.Clear(Color.White);
                SizeF s = g.MeasureString((-22222.223f).ToString("N2"), font);
                float w = s.Width;
                h = s.Height;
                x0 = 6 * 96 - 5 * w;
                // Rows are stepped down and columns across by adding, as the list does.
                float[] top = new float[11];
                for (int i = 1; i < top.Length; i++)
                    top[i] = top[i - 1] + h;
                ExpectRow(g, font, x0, top[2], w, h, 90, 82, 3.5f, 2.29f, " **");
                ExpectRow(g, font, x0, top[3], w, h, 78, 80, 3, -0.67f, " ");
                ExpectRow(g, font, x0, top[4], w, h, 12, 2, 2, 5, " *****");
                foreach (int row in new int[] { 5, 8, 9, 10 })
                    Text(g, "** Insufficient Landmarks **", font, x0, top[row], w * 3, h, StringAlignment.Far);
            }

            for (int y = (int)Math.Ceiling(h); y < 400; y++)
            {
                for (int x = (int)x0; x < 600; x++)
                    Assert.True(drawn.GetPixel(x, y) == expected.GetPixel(x, y), "row " + (int)(y / h) + " differs at x=" + x);
            }
            Directory.Delete(dir, true);
        }

        private static void ExpectRow(Graphics g, Font font, float x, float y, float w, float h, float value, float norm, float sd, float deviation, string marks)
        {
            string[] texts = { value.ToString("N2"), norm.ToString("N2"), sd.ToString("N2"), deviation.ToString("N2"), marks };
            for (int i = 0; i < texts.Length; i++)
            {
                Text(g, texts[i], font, x, y, w, h, i < 4 ? StringAlignment.Far : StringAlignment.Near);
                x += w;
            }
        }

        private static void Text(Graphics g, string text, Font font, float x, float y, float w, float h, StringAlignment alignment)
        {
            StringFormat f = new StringFormat();
            f.Alignment = alignment;
            g.DrawString(text, font, Brushes.Black, new RectangleF(x, y, w, h), f);
        }
    }
}
