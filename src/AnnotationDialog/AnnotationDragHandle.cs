namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// The part of an annotation under the mouse: a line's ends, a box's corners, a measurement's
    /// points, or the whole object for moving it.
    /// </summary>
    public enum AnnotationDragHandle
    {
        None,
        Start,
        End,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Point1,
        Point2,
        Point3,
        Point4,
        OffsetWholeObject
    }
}
