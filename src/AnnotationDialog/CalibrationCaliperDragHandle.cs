namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// The end of the calibration caliper under the mouse or being dragged.
    /// </summary>
    public enum CalibrationCaliperDragHandle
    {
        None,
        Start,
        End
    }
}
