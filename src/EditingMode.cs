namespace Imaging.Reports
{
    /// <summary>
    /// The mode a ReportControl works in (set by ReportControl.SetLayoutMode, read through
    /// LayoutMode.Mode): 1D templates and layouts, the 2D page layout editor and its print preview,
    /// 2D reports, and the 3D reporting window that ReportDialog opens with.
    /// </summary>
    public enum EditingMode
    {
        Normal_1D,
        Layouts_1D,
        Layouts_2D,
        Layouts_2D_Preview,
        Reports,
        Reporting_3D
    }
}
