namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Where ReportImage.AlignTracingOffsetToControl places an image and its ceph tracing in the
    /// object's frame.
    /// </summary>
    public enum TracingAlignment
    {
        /// <summary>Image and tracing centred in the frame.</summary>
        CenterAll,
        /// <summary>The image's top left corner on the frame's top left corner.</summary>
        TOP_LEFT,
        /// <summary>The frame centred on the landmark U1, the upper incisor tip, rather than on the film.</summary>
        TOOTH_POINT_1
    }
}
