namespace Imaging.Reports
{
    /// <summary>
    /// One 2D image slot: its type and view digits (the ".I" file extension, type 0 view 1 is
    /// ".I01") and the name shown for it.
    /// </summary>
    public class ImageDescriptorItem
    {
        private string _Descriptor = "";
        private int _Type;
        private int _View;

        public string Descriptor
        {
            get { return _Descriptor; }
            set { _Descriptor = value; }
        }

        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public int View
        {
            get { return _View; }
            set { _View = value; }
        }
    }
}
