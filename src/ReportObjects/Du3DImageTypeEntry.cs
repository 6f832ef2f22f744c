/*
 * Pairs image-type values with display text. RalraRixTypeEntry keeps integer type and view fields
 * and shows its descriptor string through ToString. Veltalor3DImageTypeEntry turns a
 * Veltalor3DImageType into a name by using the enum's integer value as an index into a fixed name
 * array.
 */
using System;

namespace Imaging.Reports.ReportObjects
{
    public class RalraRixTypeEntry
    {
        public int ImageType;
        public int ImageView;

        public override string ToString() 
        {
            return ImageDescriptor; 
        }
        public string ImageDescriptor = "";
        public int Alternate = -1;
    }
    
    public class Veltalor3DImageTypeEntry
    {
        public Veltalor3DImageType Type = Veltalor3DImageType.NO_TYPE;

        /// <summary>
        /// Indexed by the integer value of Veltalor3DImageType, so the order here must match the
        /// enum order; adding a view means inserting its name at the same position.
        /// </summary>
        private string[] mImageDescriptors = { "Lateral", "Panoramic", "Frontal", "SMV", "Cross Sections", "Left Cross Sections", "Right Cross Sections",
                                        "Projection Guide", "3D Volume View", "Sagittal Slice","Coronal Slice","Axial Slice", 
                                        "TMJ Right Sagittal", "TMJ Right Coronal", "TMJ Left Coronal", "TMJ Left Sagittal" };

        public Veltalor3DImageTypeEntry()
        {

        }

        public Veltalor3DImageTypeEntry(Veltalor3DImageType type)
        {
            Type = type;
        }

        /// <summary>
        /// Indexing throws IndexOutOfRangeException when the enum's integer value falls outside
        /// 0–15, so an enum member with no name at its position fails here.
        /// </summary>
        public string ImageDescriptor { get { return mImageDescriptors[(int)Type]; } }

        public static string GetImageDescriptor(Veltalor3DImageType type)
        {
            // Builds a temporary entry only to reuse the instance lookup, so the same out-of-range
            // behavior applies.
            Veltalor3DImageTypeEntry entry = new Veltalor3DImageTypeEntry(type);
            return entry.ImageDescriptor;
        }

        public string[] GetImageDescriptorList()
        {
            // Returns this instance's own array, not a copy, so a caller that changes it also
            // changes what ImageDescriptor and ToString return for this entry.
            return mImageDescriptors;
        }

        public override string ToString()
        {
            return mImageDescriptors[(int)Type];
        }
    }
}
