namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// The kind of an annotation or measurement. Angle4 comes after Angle3: ImageMeasurement draws
    /// the third handle for every type from Angle3 on.
    /// </summary>
    public enum AnnotationType
    {
        Line,
        Arrow,
        Ellipse,
        Rectangle,
        Label,
        Distance,
        Angle3,
        Angle4
    }
}
