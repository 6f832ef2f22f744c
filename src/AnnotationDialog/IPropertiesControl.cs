namespace Imaging.Reports.AnnotationDialog
{
    /// <summary>
    /// A panel that edits the properties of one kind of annotation (label, line, arrow, ellipse,
    /// rectangle, freehand): annotations fill it from their values and read their values back.
    /// </summary>
    public interface IPropertiesControl
    {
        AnnotationProperties GetAnnotationProperties();

        void SetAnnotationProperties(AnnotationProperties props);

        /// <summary>The kind of annotation edited, e.g. "Label".</summary>
        string GetAnnotationType();

        event PropertiesChanged OnPropertiesChanged;
    }
}
