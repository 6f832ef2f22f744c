/*
 * Groups the left, right and center text annotations of one slice; each is a public field that
 * defaults to an empty string and is set directly or through the three-argument constructor.
 */
namespace Imaging.Reports.ReportObjects
{
    public class SliceAnnotationSet
    {
        public string LeftAnnotation = "";
        public string RightAnnotation = "";
        public string CenterAnnotation = "";

        public SliceAnnotationSet()
        {
        }
        public SliceAnnotationSet(string left, string right, string center)
        {
            LeftAnnotation = left;
            RightAnnotation = right;
            CenterAnnotation = center;
        }
    }
}
