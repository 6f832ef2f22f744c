namespace Imaging.Reports
{
    /// <summary>
    /// The object a click on a page adds next (ReportControl's add-item mode); None outside that
    /// mode. CursorManager gives the cursor shown for each.
    /// </summary>
    public enum ReportCursorType
    {
        None,
        DrawLabel,
        DrawAnnotationLabel,
        DrawImage,
        DrawImageCluster,
        DrawMeasurements,
        DrawLine,
        DrawArrow,
        DrawRectangle,
        DrawEllipse
    }
}
