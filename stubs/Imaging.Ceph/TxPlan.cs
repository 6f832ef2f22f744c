// Stand-in for the host's cephalometric engine (Imaging.Ceph), which can't be had: the surgical
// treatment plan (Arnett) saved beside an image.
//
// Plan file: <image path>.txp, e.g. C:\Working\12345601.I10.txp. Plain text, blank lines and
// lines starting with '#' ignored; one value a line as "<field> = <millimetres>", the field being
// a TxPlanArnett field without its "m_" prefix (HMaxillaAns = 2.5). Fields not given stay 0.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace Imaging.Ceph
{
    /// <summary>Horizontal (H) and vertical (V) movements of the Arnett plan, in millimetres.</summary>
    public class TxPlanArnett
    {
        public double m_HMaxillaAns;
        public double m_VMaxillaAns;
        public double m_HMaxillaPns;
        public double m_VMaxillaPns;
        public double m_HMaxillaMx1Tip;
        public double m_VMaxillaMx1Tip;
        public double m_HMaxillaMx1MolarMBCuspTip;
        public double m_VMaxillaMx1MolarMBCuspTip;
        public double m_HMandibleMd1Tip;
        public double m_VMandibleMd1Tip;
        public double m_HMandibleMx1MolarMBCuspTip;
        public double m_VMandibleMx1MolarMBCuspTip;
        public double m_HMandibleBPoint;
        public double m_VMandibleBPoint;
        public double m_HMandiblePog;
        public double m_VMandiblePog;
        public double m_HGenioPlasty;
        public double m_VGenioPlasty;
    }

    public class TxPlanIO
    {
        private readonly bool _InitializedFromFile;
        private readonly TxPlanArnett _ArnettPlan = new TxPlanArnett();

        /// <summary>Reads the plan file of the image; InitializedFromFile is false when there is none.</summary>
        public TxPlanIO(string imageFilePath)
        {
            string path = imageFilePath + ".txp";
            if (!File.Exists(path))
                return;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int eq = line.IndexOf('=');
                FieldInfo field = eq < 0 ? null : typeof(TxPlanArnett).GetField("m_" + line.Substring(0, eq).Trim());
                if (field == null)
                    throw new FormatException(path + ": bad line \"" + line + "\"");
                field.SetValue(_ArnettPlan, double.Parse(line.Substring(eq + 1).Trim(), CultureInfo.InvariantCulture));
            }
            _InitializedFromFile = true;
        }

        public bool InitializedFromFile
        {
            get { return _InitializedFromFile; }
        }

        public TxPlanArnett ArnettPlan
        {
            get { return _ArnettPlan; }
        }
    }
}
