namespace Imaging.Reports
{
    /// <summary>
    /// What FileBrowserControl lists besides the subfolders of its folder.
    /// </summary>
    public enum FileBrowserMode
    {
        FilesAndFolders
    }
}
