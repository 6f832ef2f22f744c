namespace Imaging.Reports
{
    /// <summary>
    /// The mode a ReportControl works in (set by ReportControl.SetLayoutMode, read through
    /// LayoutMode.Mode): 1D templates and layouts, the 2D page layout editor and its print preview,
    /// and the reporting window that ReportDialog opens with. That last mode has two names:
    /// ReportDialog sets Reporting_3D, and ReportControl shows the image gallery and the report
    /// title when the mode is Reports.
    /// </summary>
    public enum EditingMode
    {
        Normal_1D,
        Layouts_1D,
        Layouts_2D,
        Layouts_2D_Preview,
        Reports,
        Reporting_3D = Reports
    }
}
