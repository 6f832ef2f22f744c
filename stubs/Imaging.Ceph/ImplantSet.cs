// Stand-in for the host's cephalometric engine (Imaging.Ceph), which can't be had: the implants
// (screws and other structures) planned on an image, and the ledgers that list them on a page.
//
// Implant file: <image path>.imp, e.g. C:\Working\12345601.I10.imp. Plain text, blank lines and
// lines starting with '#' ignored, fields separated by '|', numbers in invariant culture:
//   screw  | <number> | <diameter mm> | <length mm> | <description>
//   struct | <label> | <description>
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace Imaging.Ceph
{
    public class ImplantSet
    {
        private readonly List<string[]> _Screws = new List<string[]>();
        private readonly List<string[]> _Structs = new List<string[]>();

        /// <summary>When true, the screw ledger has a column with each screw's number.</summary>
        public bool DrawScrewNumbers { get; set; }

        /// <summary>The implants of the image, or null when it has no implant file.</summary>
        public static ImplantSet Load(string imagePath)
        {
            string path = imagePath + ".imp";
            if (!File.Exists(path))
                return null;
            ImplantSet set = new ImplantSet();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split('|');
                for (int i = 0; i < f.Length; i++)
                    f[i] = f[i].Trim();
                if (f[0] == "screw" && f.Length == 5)
                {
                    float diameter = float.Parse(f[2], CultureInfo.InvariantCulture);
                    float length = float.Parse(f[3], CultureInfo.InvariantCulture);
                    set._Screws.Add(new string[] { f[1], f[4], diameter.ToString("N1") + " mm", length.ToString("N1") + " mm" });
                }
                else if (f[0] == "struct" && f.Length == 3)
                {
                    set._Structs.Add(new string[] { f[1], f[2] });
                }
                else
                {
                    throw new FormatException(path + ": bad line \"" + line + "\"");
                }
            }
            return set;
        }

        /// <summary>
        /// Draws the screw table with its top left at location (inches on a page drawn at pageDpi
        /// units an inch); the font is 8 points at the page's scale.
        /// </summary>
        public void DrawScrewLedger(Graphics g, PointF location, float graphicsDpi, int pageDpi)
        {
            List<string[]> rows = new List<string[]>();
            rows.Add(new string[] { "#", "Screw", "Diameter", "Length" });
            rows.AddRange(_Screws);
            if (!DrawScrewNumbers)
            {
                for (int i = 0; i < rows.Count; i++)
                    rows[i] = new string[] { rows[i][1], rows[i][2], rows[i][3] };
            }
            DrawTable(g, rows, location, false, graphicsDpi, pageDpi);
        }

        /// <summary>Draws the structure table with its bottom left at location; otherwise as DrawScrewLedger.</summary>
        public void DrawStructLedger(Graphics g, PointF location, float graphicsDpi, int pageDpi)
        {
            List<string[]> rows = new List<string[]>();
            rows.Add(new string[] { "Label", "Structure" });
            rows.AddRange(_Structs);
            DrawTable(g, rows, location, true, graphicsDpi, pageDpi);
        }

        private static void DrawTable(Graphics g, List<string[]> rows, PointF location, bool upwards, float graphicsDpi, int pageDpi)
        {
            if (rows.Count < 2)
                return;
            using (Font font = new Font("Arial", 8f * pageDpi / graphicsDpi))
            using (Font headerFont = new Font(font, FontStyle.Bold))
            using (Pen pen = new Pen(Color.Black, pageDpi / 96f))
            {
                float pad = pageDpi / 32f;
                int columns = rows[0].Length;
                float[] widths = new float[columns];
                float rowHeight = 0;
                foreach (string[] row in rows)
                {
                    for (int c = 0; c < columns; c++)
                    {
                        SizeF s = g.MeasureString(row[c], headerFont);
                        widths[c] = Math.Max(widths[c], s.Width + 2 * pad);
                        rowHeight = Math.Max(rowHeight, s.Height + pad);
                    }
                }
                float left = location.X * pageDpi;
                float top = location.Y * pageDpi - (upwards ? rowHeight * rows.Count : 0);
                for (int r = 0; r < rows.Count; r++)
                {
                    float x = left;
                    for (int c = 0; c < columns; c++)
                    {
                        RectangleF cell = new RectangleF(x, top + r * rowHeight, widths[c], rowHeight);
                        g.DrawRectangle(pen, cell.X, cell.Y, cell.Width, cell.Height);
                        g.DrawString(rows[r][c], r == 0 ? headerFont : font, Brushes.Black, cell.X + pad, cell.Y + pad / 2);
                        x += widths[c];
                    }
                }
            }
        }
    }
}
