namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// ImageCanvas event: an annotation was drawn on the image. Internal because AnnotationBase is.
    /// </summary>
    internal delegate void AnnotationAdded(AnnotationBase annotation);

    /// <summary>
    /// ImageCanvas event: the selected annotation changed; null when nothing is selected.
    /// </summary>
    internal delegate void AnnotationSelected(AnnotationBase annotation);

    /// <summary>
    /// ImageCanvas event: the drawing tool went back to none.
    /// </summary>
    public delegate void ResetDrawingTool();

    /// <summary>
    /// Asked by ImageCanvas for the properties a newly drawn annotation starts with.
    /// </summary>
    public delegate AnnotationProperties GetAnnotationProperties();

    /// <summary>
    /// Raised by a properties control when the user changes one of its values.
    /// </summary>
    public delegate void PropertiesChanged();
}
