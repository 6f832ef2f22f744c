// Stand-in for the host's cephalometric engine (Imaging.Ceph), which can't be had: reads the
// landmarks digitized on an image.
//
// Digitization file: <DIGI folder>/<image file name>.dig, e.g. for the image
// C:\Working\12345601.I10 and DIGI=/data/digi the file is /data/digi/12345601.I10.dig.
// Plain text, blank lines and lines starting with '#' ignored, numbers in invariant culture:
//   Image <width px> <height px> <dpi>          the digitized image (first data line)
//   <landmark> <x px> <y px>                    one landmark a line; origin top left, y down
// A landmark that was not digitized is simply absent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Drawing;

namespace Imaging.Ceph
{
    internal class Digitization
    {
        public double ImageWidth;
        public double ImageHeight;
        public double Dpi;
        public Dictionary<string, PointF> Landmarks = new Dictionary<string, PointF>();

        /// <summary>The digitization file of an image: its file name plus ".dig" in the DIGI folder.</summary>
        public static string PathFor(string digiFolder, string imagePath)
        {
            // Image paths are often written with backslashes, which Path does not split on Unix.
            string name = imagePath.Substring(imagePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            return Path.Combine(digiFolder, name + ".dig");
        }

        /// <summary>Reads a digitization file; null when there is none.</summary>
        public static Digitization Read(string path)
        {
            if (!File.Exists(path))
                return null;
            Digitization d = new Digitization();
            bool header = false;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length != (header ? 3 : 4) || (!header && f[0] != "Image"))
                    throw new FormatException(path + ": bad line \"" + line + "\"");
                if (!header)
                {
                    d.ImageWidth = double.Parse(f[1], CultureInfo.InvariantCulture);
                    d.ImageHeight = double.Parse(f[2], CultureInfo.InvariantCulture);
                    d.Dpi = double.Parse(f[3], CultureInfo.InvariantCulture);
                    header = true;
                }
                else
                {
                    d.Landmarks[f[0]] = new PointF(float.Parse(f[1], CultureInfo.InvariantCulture), float.Parse(f[2], CultureInfo.InvariantCulture));
                }
            }
            return d;
        }
    }
}
