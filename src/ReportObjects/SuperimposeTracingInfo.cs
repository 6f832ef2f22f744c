using System.Drawing;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// One tracing to lay over a report image: the patient image it belongs to, how it is moved
    /// and turned against the first tracing, and the colour it is drawn in.
    /// </summary>
    public class SuperimposeTracingInfo
    {
        public string PatientID = "";
        public int Timepoint;
        public int ImageType;
        public int ImageView;
        /// <summary>Offset in image pixels of the first tracing.</summary>
        public PointF FreeFormOffset;
        /// <summary>Degrees, clockwise on the image.</summary>
        public float FreeFormRotation;
        public Color TracingColor = Color.Red;
    }
}
