namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// How an image is calibrated: not at all, by its DPI, or by a known distance measured with the
    /// caliper. The footer stores it as 0, -1 and 1 (ImageCanvas.GetCalibrationFooterData).
    /// </summary>
    public enum ImageCalibrationMode
    {
        None,
        DPI,
        Distance
    }
}
