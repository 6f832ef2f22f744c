namespace Imaging.Reports
{
    /// <summary>
    /// Raised by FileBrowserControl when the selected entry changes.
    /// </summary>
    public delegate void FileBrowserSelection();
}
