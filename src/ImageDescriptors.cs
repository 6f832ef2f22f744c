using System.Collections.Generic;

namespace Imaging.Reports
{
    /// <summary>
    /// The 2D image slots (type and view) with the names shown for them. The default names are
    /// those of the image slot selection dialog; a slot renamed by the user keeps its new name in
    /// the [Image Descriptors] section of the program's INI file, keyed by the type and view
    /// digits ("01").
    /// </summary>
    public static class ImageDescriptors
    {
        private const string _Section = "Image Descriptors";

        // Type and view digits with the default name, in type, then view order.
        private static readonly string[,] _DefaultDescriptors =
        {
            { "00", "Intraoral Overjet L" },
            { "01", "Digitized Lateral Ceph" },
            { "02", "Intraoral Misc" },
            { "03", "Digitized Frontal Ceph" },
            { "04", "Digitized Arch" },
            { "05", "X-ray TMJ L" },
            { "06", "X-ray TMJ R" },
            { "07", "X-ray TMJ Tomogram 1" },
            { "10", "Facial Profile" },
            { "11", "Undigitized Arch" },
            { "12", "Facial Front" },
            { "13", "Facial Front Smiling" },
            { "14", "X-ray Bite Wings" },
            { "15", "Facial Profile Smiling" },
            { "16", "Facial Profile L" },
            { "17", "Facial 3/4 L" },
            { "20", "Intraoral Right" },
            { "21", "Intraoral Left" },
            { "22", "Intraoral Center" },
            { "23", "Occlusal Upper" },
            { "24", "Occlusal Lower" },
            { "25", "Intraoral Overjet R" },
            { "26", "X-ray TMJ Tomogram 2" },
            { "27", "X-ray Wrist Film" },
            { "30", "Model Right" },
            { "31", "Model Left" },
            { "32", "Model Center" },
            { "33", "Model Upper" },
            { "34", "Model Lower" },
            { "35", "X-ray Submento Vertex" },
            { "36", "X-ray Lateral L" },
            { "37", "Facial 3/4 R" },
            { "40", "Cut/Paste 1" },
            { "41", "Cut/Paste 2" },
            { "42", "Cut/Paste 3" },
            { "43", "Cut/Paste 4" },
            { "44", "Cut/Paste 5" },
            { "45", "Cut/Paste 6" },
            { "46", "Cut/Paste 7" },
            { "47", "Cut/Paste 8" },
            { "50", "X-ray Lateral" },
            { "51", "X-ray Panoramic" },
            { "52", "X-ray Frontal" },
            { "53", "X-ray Occlusal Upper" },
            { "54", "X-ray Occlusal Lower" },
            { "55", "X-ray Periapical Set R" },
            { "56", "X-ray Periapical Set Center" },
            { "57", "X-ray Periapical Set L" },
            { "60", "Misc 1" },
            { "61", "Misc 2" },
            { "62", "Misc 3" },
            { "63", "Misc 4" },
            { "64", "Misc 5" },
            { "65", "Misc 6" },
            { "66", "Misc 7" },
            { "67", "Misc 8" },
            { "70", "Misc 9" },
            { "71", "Misc 10" },
            { "72", "Misc 11" },
            { "73", "Misc 12" },
            { "74", "Misc 13" },
            { "75", "Misc 14" },
            { "76", "Management Tooth Chart" },
            { "77", "Facial Profile L Smiling" }
        };

        /// <summary>
        /// Every slot with its current name: the renamed one from the INI file where there is one
        /// (an empty value counts as not renamed), otherwise the default. Read afresh on each call.
        /// </summary>
        public static List<ImageDescriptorItem> GetDescriptorList()
        {
            Dictionary<string, string> renamed;
            ZalneDor.GetIniSection(_Section, out renamed);

            List<ImageDescriptorItem> list = new List<ImageDescriptorItem>();
            for (int i = 0; i < _DefaultDescriptors.GetLength(0); i++)
            {
                string typeView = _DefaultDescriptors[i, 0];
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
                    item.Descriptor = _DefaultDescriptors[i, 1];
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
