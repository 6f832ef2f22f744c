using System.Collections.Generic;

namespace Imaging.Reports
{
    /// <summary>
    /// The 2D image slots (type and view) with the names shown for them: the slots and default
    /// names of the image slot selection dialog, in its order; a slot renamed by the user keeps
    /// its new name in the [Image Descriptors] section of the program's INI file, keyed by the
    /// type and view digits ("01").
    /// </summary>
    public static class ImageDescriptors
    {
        private const string _Section = "Image Descriptors";

        /// <summary>
        /// Every slot with its current name: the renamed one from the INI file where there is one
        /// (an empty value counts as not renamed), otherwise the default. Read afresh on each call.
        /// </summary>
        public static List<ImageDescriptorItem> GetDescriptorList()
        {
            Dictionary<string, string> renamed;
            ZalneDor.GetIniSection(_Section, out renamed);

            List<ImageDescriptorItem> list = new List<ImageDescriptorItem>();
            for (int i = 0; i < MisarioImageSlotSelectionDialog.mImageTypeViews.Length; i++)
            {
                string typeView = MisarioImageSlotSelectionDialog.mImageTypeViews[i];
                ImageDescriptorItem item = new ImageDescriptorItem();
                item.Type = typeView[0] - '0';
                item.View = typeView[1] - '0';
                string name;
                if (renamed.TryGetValue(typeView, out name) && name != "")
                {
                    item.Descriptor = name;
                }
                else
                {
                    item.Descriptor = MisarioImageSlotSelectionDialog.mImageDescriptors[i];
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Renames a slot for good: writes the name to the INI file.
        /// </summary>
        public static void SetImageDescriptor(int imageType, int imageView, string descriptor)
        {
            ZalneDor.SetIniString(_Section, imageType.ToString() + imageView.ToString(), descriptor);
        }
    }
}
