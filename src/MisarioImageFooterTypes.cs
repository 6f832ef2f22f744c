using System;

namespace Imaging.Reports
{
    /// <summary>
    /// Tag numbers of the data blocks in an image footer's developer directory (TGA developer
    /// area tags, 16 bits). The numbers are stored in image files and must never change.
    /// </summary>
    public enum VeltalorFooterTag : short
    {
        TITLE_TAG = 1,
        NOTES_TAG = 2,
        PICTYPE_TAG = 3,
        PICVIEW_TAG = 4,
        BITMAP_SIZE_TAG = 5,
        STAMP_BITMAP_TAG = 6,
        MTX_TAG = 7,
        IMAGE_CALIBRATION_TAG = 8,
        LANDMARK_TAG = 10,
        NEW_LM_TAG = 11,
        VAR_LM_TAG = 12,
        ANNOTATION_TAG = 20,
        IMAGE_MEASUREMENTS_TAG = 21,
        IMAGE_MULTI_IMAGE_LINKS = 22,
        REPORT_LINK_TAG = 23
    }

    /// <summary>
    /// One 10-byte entry of the developer directory: tag, offset of the block from the start of
    /// the file, and block size in bytes.
    /// </summary>
    public struct DevDirEntry
    {
        public Int16 tag;
        public int offset;
        public int size;
    }

    /// <summary>
    /// The 26-byte footer at the end of the file: directory offset, extension area offset and the
    /// 18-byte signature "TRUEVISION-XFILE.\0".
    /// </summary>
    public struct TGA_Footer
    {
        public int ExtAreaOffset;
        public int DevDirOffset;
        public byte[] Signature;
    }
}
