namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// The drawing tool chosen in the annotation dialog. The measurement tools come before
    /// AnnotationLine: ImageCanvas gives every tool below it the cross cursor and the others the pen.
    /// </summary>
    public enum AnnotationTool
    {
        None,
        MeasurementDistance,
        MeasurementAngle,
        Measurement4Point,
        AnnotationLine,
        AnnotationArrow,
        AnnotationEllipse,
        AnnotationRectangle,
        AnnotationLabel
    }
}
