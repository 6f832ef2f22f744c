namespace Imaging.Reports
{
    /// <summary>
    /// The corner of a report object grabbed for resizing, or None when no corner is under the mouse.
    /// </summary>
    public enum DragDirection
    {
        None,
        UpLeft,
        DownLeft,
        UpRight,
        DownRight
    }
}
