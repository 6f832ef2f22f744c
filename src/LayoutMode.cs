namespace Imaging.Reports
{
    /// <summary>
    /// The current editing mode, shared by the control, its pages, objects and dialogs.
    /// </summary>
    public static class LayoutMode
    {
        private static EditingMode _Mode = EditingMode.Normal_1D;

        public static EditingMode Mode
        {
            get { return _Mode; }
            set { _Mode = value; }
        }
    }
}
