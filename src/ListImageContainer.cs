/*
 * Holds one entry of a report image list, which is a divider, a single image, or a group of images
 * with a DPI, a full-resolution file path and left, right and center annotations per image. The
 * loaders fill parallel lists from bitmaps, image files or LEADTOOLS raster loads. The temp-file
 * loaders keep a copy in memory that is downscaled toward the low-resolution DPI and record the
 * full file path for later use. ExportToXml writes the state as attributes plus base64 JPEG Image
 * elements, rereading full-resolution files where a path is kept. ImportFromXml reverses this by
 * decoding into temp files and reloading them. Each group loader also puts the group's first image
 * into Image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.Drawing;
using Leadtools.ImageProcessing;
using Imaging.Ceph;
using Imaging.Reports.ReportObjects;

namespace Imaging.Reports
{
    public class ListImageContainer
    {
        /// <summary>
        /// Set to true only by the protected constructor, which is reached through CreateDivider.
        /// </summary>
        private bool _IsDivider;
        private RalraRixTypeEntry _MisarioType;
        private Image _Image;
        private int _DPI;
        private bool _AddedToReport;
        private SlicePositionRuler _SliceMarkRuler;

        private Guid _ImageSetID = Guid.Empty;
        private Veltalor3DImageType _Type = Veltalor3DImageType.NO_TYPE;

        /// <summary>
        /// Parallel per-image lists indexed by position in the group. Not every loader fills every
        /// list: annotations come only from the two annotation overloads, and full paths only from
        /// the temp-file loaders and ImportFromXml. The index getters therefore range-check each
        /// list on its own.
        /// </summary>
        private List<Image> _ImageGroup = new List<Image>();
        private List<int> _DPIListForGroup = new List<int>();
        private List<string> _FullImagePaths = new List<string>();
        private List<string> _LeftAnnotations = new List<string>();
        private List<string> _RightAnnotations = new List<string>();
        private List<string> _CenterAnnotations = new List<string>();

        /// <summary>
        /// Stays at -1 until a loader that takes firstSliceIndex, or ImportFromXml, assigns it.
        /// </summary>
        private int _GroupFirstSliceIndex = -1;
        private int _GroupNumber = -1;
        private string _ImageTitle = "";
        /// <summary>
        /// Pixel size of the source before any downscaling. Only LoadImage and LoadImageAsTempFile
        /// set it.
        /// </summary>
        private Size _OriginalImageSize = new Size();

        /// <summary>
        /// Target resolution for the in-memory copies made by the temp-file loaders. It is 120
        /// unless the public constructor supplies another value.
        /// </summary>
        private int mLoResDPI = 120;

        /// <summary>
        /// All other fields keep their initializers, so a divider has no image, no group and a set
        /// ID of Guid.Empty.
        /// </summary>
        protected ListImageContainer()
        {
            _IsDivider = true;
        }

        // Create divider
        public static ListImageContainer CreateDivider()
        {
            return new ListImageContainer();
        }

        // Create Image
        public ListImageContainer(int loResDpi, Guid setID)
        {
            // This constructor leaves _IsDivider false, so the container is treated as an image
            // entry.
            mLoResDPI = loResDpi;
            _ImageSetID = setID;
        }

        public bool IsDivivider
        {
            get { return _IsDivider; }
            set { _IsDivider = true; }
        }

        public Guid ImageSetID
        {
            get { return _ImageSetID; }
            set { _ImageSetID = value; }
        }

        public int GroupNumber
        {
            get { return _GroupNumber; }
            set { _GroupNumber = value; }
        }

        public Veltalor3DImageType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        public string ImageTypeDescriptor
        {
            get
            {
                // NO_TYPE falls back to the title taken from a footer or from XML. Any other type
                // uses the descriptor looked up for that type.
                if (_Type == Veltalor3DImageType.NO_TYPE)
                {
                    return ImageTitle;
                }
                else
                {
                    return Veltalor3DImageTypeEntry.GetImageDescriptor(_Type);
                }
            }
        }

        public bool AddedToReport
        {
            get { return _AddedToReport; }
            set { _AddedToReport = value; }
        }

        public Image Image
        {
            get { return _Image; }
            set { _Image = value; }
        }

        public Size OriginalImageSize
        {
            get { return _OriginalImageSize; }
        }

        public int DPI
        {
            get { return _DPI; }
            set { _DPI = value; }
        }

        public string ImageTitle
        {
            get { return _ImageTitle; }
            set { _ImageTitle = value; }
        }

        public int GroupFirstImageNumber
        {
            get { return _GroupFirstSliceIndex; }
            set { _GroupFirstSliceIndex = value; }
        }

        public bool IsImageGroup
        {
            get
            {
                // A single image loaded by LoadImage or LoadImageAsTempFile leaves _ImageGroup
                // empty, so this stays false until a second image is added or a group loader runs.
                if (_ImageGroup.Count > 0)
                    return true;
                else
                    return false;
            }
        }

        public bool HasStampImages
        {
            get
            {
                // True once any full-resolution path is recorded. LoadImageAsTempFile,
                // LoadImageGroupAsTempFiles and ImportFromXml record such paths.
                if (_FullImagePaths.Count > 0)
                    return true;
                else
                    return false;
            }
        }

        public int ImageGroupCount
        {
            get
            {
                if (IsImageGroup)
                    return _ImageGroup.Count;
                else
                    return 0;
            }
        }

        public SlicePositionRuler SliceMarkRuler
        {
            get { return _SliceMarkRuler; }
            set { _SliceMarkRuler = value; }
        }

        public void AddImage(Bitmap img, int DPI)
        {
            // The first call stores a plain single image. The second call moves that image and its
            // DPI into the group at index 0 and then appends the new one, so after two calls the
            // group count is 2. Later calls only append, and _Image keeps pointing at the first
            // image.
            if (_Image == null)
            {
                _Image = img;
                _DPI = DPI;
            }
            else
            {
                if (_ImageGroup.Count == 0)
                {
                    _ImageGroup.Add(_Image);
                    _DPIListForGroup.Add(_DPI);
                }
                _ImageGroup.Add((Image)img);
                _DPIListForGroup.Add(DPI);
            }
        }

        public void LoadImage(string imagePath)
        {
            RasterCodecs imageCodec;
            RasterImage image;
            int imgType = 0;
            int imgView = 0;
            MisarioImageFooterInfo footerInfo;

            // Only the first character after the dot is checked, so ".I23" and ".V1" both take the
            // raster branch. The path must have an extension of at least one character, or
            // Substring throws.
            string imageExtension = Path.GetExtension(imagePath).Substring(1, 1).ToUpper();
            if (imageExtension == "I" || imageExtension == "V")
            {
                imageCodec = new RasterCodecs();
                image = imageCodec.Load(imagePath);
                _OriginalImageSize = new Size(image.Width, image.Height);

                // The pixels are converted into a GDI+ Image and the DPI is read before the raster
                // image is disposed. After that point only the converted copy remains.
                _Image = RasterImageConverter.ConvertToImage(image, ConvertToImageOptions.None);
                _DPI = image.XResolution;
                image.Dispose();

                // Get the image title from the image footer
                int.TryParse(imagePath.Substring(imagePath.Length - 2, 1), out imgType);
                // Together with the line above, this turns the last two characters of the path
                // into type and view digits. A path ending in ".I23" gives type 2 and view 3. A
                // non-digit character makes TryParse fail and leaves the value at 0.
                int.TryParse(imagePath.Substring(imagePath.Length - 1, 1), out imgView);

                footerInfo = new MisarioImageFooterInfo(imagePath);
                _ImageTitle = footerInfo.GetImageTitle();
                // An empty footer title falls back to the title looked up from the type and view
                // pair.
                if (_ImageTitle == "")
                {
                    _ImageTitle = ReportImage.GetTitleForTypeView(imgType, imgView);
                }
				
                // Recording the type entry marks this container as a type/view image. ExportToXml
                // then writes these values instead of encoding pixels.
                _MisarioType = new RalraRixTypeEntry();
                _MisarioType.ImageType = imgType;
                _MisarioType.ImageView = imgView;
                _MisarioType.ImageDescriptor = _ImageTitle;
            }
            else
            {
				// Any other extension is loaded at full size through GDI+. The DPI is the
				// horizontal resolution truncated to an integer, and no title or type entry is
				// set.
				System.Drawing.Bitmap img = new System.Drawing.Bitmap(imagePath);
                _OriginalImageSize = new System.Drawing.Size(img.Width, img.Height);
                _DPI = (int)img.HorizontalResolution;
                _Image = img;
            }
        }

        public void LoadImageAsTempFile(string filePath, int dpi)
        {
            // Both lists are cleared first, so after this call each holds exactly one entry: the
            // full path and the source DPI.
            _FullImagePaths.Clear();
            _FullImagePaths.Add(filePath);

            // _DPI describes the downscaled in-memory copy. The source DPI is kept separately in
            // _DPIListForGroup[0].
            _DPI = mLoResDPI;
            _DPIListForGroup.Clear();

            RasterCodecs rasterCodec = new RasterCodecs();
            RasterImage bigImage = rasterCodec.Load(filePath);
            _OriginalImageSize = new Size(bigImage.Width, bigImage.Height);

            float rescaleFactor;
            // A positive caller DPI sets the factor directly and is not clamped, so a 60 DPI
            // source at 120 gives 2 and enlarges the image. Otherwise the file's own XResolution
            // is used and the factor is capped at 1, so images are only ever shrunk. With 300 DPI
            // the factor is 0.4 and 3000x2000 becomes 1200x800; with 96 DPI the factor would be
            // 1.25 and is clamped to 1.
            if (dpi > 0)
            {
                rescaleFactor = (float)mLoResDPI / (float)dpi;
                _DPIListForGroup.Add(dpi);
            }
            else
            {
                rescaleFactor = (float)mLoResDPI / (float)bigImage.XResolution;
                _DPIListForGroup.Add(bigImage.XResolution);

                if (rescaleFactor > 1)
                {
                    rescaleFactor = 1;
                }
            }

            // Resizes bigImage in place with bicubic filtering. The casts truncate, so 1001 × 0.4
            // = 400.4 becomes 400.
            SizeCommand sizeCommand = new SizeCommand(
                (int)(bigImage.Width * rescaleFactor),
                (int)(bigImage.Height * rescaleFactor),
                RasterSizeFlags.Bicubic
                );
            sizeCommand.Run(bigImage);

            _Image = RasterImageConverter.ConvertToImage(bigImage, ConvertToImageOptions.None);
            bigImage.Dispose();

            // Uses the same extension and last-two-character rule as LoadImage, but is applied
            // after resizing and reads the footer from the original file path.
            string imageExtension = Path.GetExtension(filePath).Substring(1, 1).ToUpper();
            if (imageExtension == "I" || imageExtension == "V")
            {
                int imgType = 0;
                int imgView = 0;
                // Get the image title from the image footer
                int.TryParse(filePath.Substring(filePath.Length - 2, 1), out imgType);
                int.TryParse(filePath.Substring(filePath.Length - 1, 1), out imgView);

                MisarioImageFooterInfo footerInfo = new MisarioImageFooterInfo(filePath);
                _ImageTitle = footerInfo.GetImageTitle();
                if (_ImageTitle == "")
                {
                    _ImageTitle = ReportImage.GetTitleForTypeView(imgType, imgView);
                }
                // A footer title may end in NUL characters. All trailing NULs are removed so the
                // title prints and compares as plain text.
                if (_ImageTitle.EndsWith("\0"))
                {
                    _ImageTitle = _ImageTitle.TrimEnd("\0".ToCharArray());
                }

                _MisarioType = new RalraRixTypeEntry();
                _MisarioType.ImageType = imgType;
                _MisarioType.ImageView = imgView;
                _MisarioType.ImageDescriptor = _ImageTitle;
            }
        }

        /// <summary>
        /// Appends to the existing lists without clearing them, so repeated calls grow the group.
        /// The DPI argument only sets _DPI for the first image; each list entry takes the bitmap's
        /// own horizontal resolution. An empty array changes nothing.
        /// </summary>
        public void LoadImageGroup(string[] imagePaths, int DPI)
        {
            for (int i = 0; i < imagePaths.Length; i++)
            {
                System.Drawing.Bitmap img = new System.Drawing.Bitmap(imagePaths[i]);
                if (i == 0)
                {
                    _Image = img;
                    _DPI = DPI;
                }
                _ImageGroup.Add((Image)img);
                _DPIListForGroup.Add((int)img.HorizontalResolution);
            }
        }

        /// <summary>
        /// Same as the overload above, except that _DPI comes from the first bitmap's own
        /// resolution.
        /// </summary>
        public void LoadImageGroup(string[] imagePaths)
        {
            for (int i = 0; i < imagePaths.Length; i++)
            {
                System.Drawing.Bitmap img = new System.Drawing.Bitmap(imagePaths[i]);
                if (i == 0)
                {
                    _Image = img;
                    _DPI = (int)img.HorizontalResolution;
                }
                _ImageGroup.Add((Image)img);
                _DPIListForGroup.Add((int)img.HorizontalResolution);
            }
        }

        /// <summary>
        /// Each annotation array is read at the same index as the images. Each must therefore have
        /// at least images.Length entries, or an IndexOutOfRangeException is thrown partway through
        /// and the lists are left partly filled. Every image gets the same DPI.
        /// </summary>
        public void LoadImageGroup(
            Bitmap[] images, 
            int firstSliceIndex, 
            int dpi, 
            string[] leftAnnotations, 
            string[] rightAnnotations,
            string[] centerAnnotations)
        {
            _GroupFirstSliceIndex = firstSliceIndex;
            _DPI = dpi;
            for (int i = 0; i < images.Length; i++)
            {
                if (i == 0)
                {
                    _Image = images[i];
                }
                _ImageGroup.Add((Image)images[i]);
                _DPIListForGroup.Add(dpi);
                _LeftAnnotations.Add(leftAnnotations[i]);
                _RightAnnotations.Add(rightAnnotations[i]);
                _CenterAnnotations.Add(centerAnnotations[i]);
            }
        }

        public void LoadImageGroupAsTempFiles(
            string[] filePaths, 
            int firstSliceIndex, 
            int dpi, 
            string[] leftAnnotations, 
            string[] rightAnnotations,
            string[] centerAnnotations)
        {
            _GroupFirstSliceIndex = firstSliceIndex;
            // Unlike LoadImageAsTempFile, _DPI keeps the source DPI here rather than the
            // low-resolution one.
            _DPI = dpi;

            // One ratio serves every file, and it is not clamped. For dpi 300 and the default 120
            // it is 0.4, so a 2500x2000 file becomes 1000x800. The dpi value is expected to be
            // positive.
            float rescaleRatio = (float)mLoResDPI / (float)dpi;

            for (int i = 0; i < filePaths.Length; i++)
            {
                _FullImagePaths.Add(filePaths[i]);

                RasterCodecs rasterCodec = new RasterCodecs();
                RasterImage bigImage = rasterCodec.Load(filePaths[i]);

                // The target image copies bit depth, byte order and view perspective from the
                // source, so ResizeCommand only changes the dimensions while writing into it.
                RasterImage smallImage = new RasterImage(
                    RasterMemoryFlags.Conventional,
                    (int)(bigImage.Width * rescaleRatio),
                    (int)(bigImage.Height * rescaleRatio),
                    bigImage.BitsPerPixel, bigImage.Order,
                    bigImage.ViewPerspective,
                    null, IntPtr.Zero, 0);

                ResizeCommand imageResizer = new ResizeCommand(smallImage, RasterSizeFlags.None);
                imageResizer.Run(bigImage);

                Image img = RasterImageConverter.ConvertToImage(smallImage, ConvertToImageOptions.None);

                // Both raster images are released once converted. The group keeps only the small
                // GDI+ copy, and the path recorded above gives access to full resolution.
                bigImage.Dispose();
                smallImage.Dispose();

                if (i == 0)
                {
                    _Image = img;
                }
                _ImageGroup.Add((Image)img);
                _DPIListForGroup.Add(dpi);
                _LeftAnnotations.Add(leftAnnotations[i]);
                _RightAnnotations.Add(rightAnnotations[i]);
                _CenterAnnotations.Add(centerAnnotations[i]);
            }
        }

        public Bitmap GetGroupImage(int index)
        {
            // An index past the end returns null instead of throwing. The other index getters
            // behave the same way and return "" or 0, because the lists can differ in length.
            if (index < _ImageGroup.Count)
                return (Bitmap)_ImageGroup[index];
            else
                return null;
        }

        public string GetGroupFullImagePath(int index)
        {
            if (index < _FullImagePaths.Count)
                return _FullImagePaths[index];
            else
                return "";
        }

        public int GetGroupImageDPI(int index)
        {
            if (index < _DPIListForGroup.Count)
                return _DPIListForGroup[index];
            else
                return 0;
        }

        public string GetGroupImageLeftAnnotation(int index)
        {
            if (index < _LeftAnnotations.Count)
                return _LeftAnnotations[index];
            else
                return "";
        }

        public string GetGroupImageRightAnnotation(int index)
        {
            if (index < _RightAnnotations.Count)
                return _RightAnnotations[index];
            else
                return "";
        }

        public string GetGroupImageCenterAnnotation(int index)
        {
            if (index < _CenterAnnotations.Count)
                return _CenterAnnotations[index];
            else
                return "";
        }

        public bool ExportToXml(ref XmlElement containerElem)
        {
            // When the container holds a type/view image and the option excludes 2D images, it
            // returns false without writing anything to the element.
            if (_MisarioType != null && !OptionsContainer.IsSaveStateInclude2DImages)
            {
                return false;
            }

            // A non-group container reports 1 even when it holds no image at all. ImportFromXml
            // treats any count up to 1 as the single-image case.
            XmlAttribute imageCountAttr = containerElem.OwnerDocument.CreateAttribute("ImageCount");
            if (IsImageGroup)
            {
                imageCountAttr.Value = ImageGroupCount.ToString();
            }
            else
            {
                imageCountAttr.Value = "1";
            }
            containerElem.Attributes.Append(imageCountAttr);

            XmlAttribute typeAttr = containerElem.OwnerDocument.CreateAttribute("Type");
            typeAttr.Value = ((int)_Type).ToString();
            containerElem.Attributes.Append(typeAttr);

            XmlAttribute firstImageAttr = containerElem.OwnerDocument.CreateAttribute("GroupFirstSliceIndex");
            firstImageAttr.Value = _GroupFirstSliceIndex.ToString();
            containerElem.Attributes.Append(firstImageAttr);

            XmlAttribute dpiAttr = containerElem.OwnerDocument.CreateAttribute("DPI");
            dpiAttr.Value = _DPI.ToString();
            containerElem.Attributes.Append(dpiAttr);

            XmlAttribute titleAttr = containerElem.OwnerDocument.CreateAttribute("ImageTitle");
            titleAttr.Value = _ImageTitle;
            containerElem.Attributes.Append(titleAttr);

            if (IsImageGroup)
            {
                // Group members are exported in list order, and each Image element carries its
                // position as Index so import can put it back in the same slot.
                for (int i = 0; i < _ImageGroup.Count; i++)
                {
                    // When a full-resolution path exists for this index, the file is reread and
                    // exported at full size. Otherwise the in-memory copy, which may be
                    // downscaled, is encoded.
                    if (_FullImagePaths.Count > i)
                    {
                        RasterCodecs rasterCodec = new RasterCodecs();
                        RasterImage image = rasterCodec.Load(_FullImagePaths[i]);
                        Image img = RasterImageConverter.ConvertToImage(image, ConvertToImageOptions.None);
                        image.Dispose();

                        MemoryStream mStream = new MemoryStream();
                        img.Save(mStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        byte[] imageBytes = mStream.GetBuffer();
                        mStream.Close();

                        string base64Image = Convert.ToBase64String(imageBytes);

                        XmlElement imageElem = containerElem.OwnerDocument.CreateElement("Image");
                        imageElem.InnerText = base64Image;
                        containerElem.AppendChild(imageElem);

                        XmlAttribute indexAttr = containerElem.OwnerDocument.CreateAttribute("Index");
                        indexAttr.Value = i.ToString();
                        imageElem.Attributes.Append(indexAttr);
                    }
                    else
                    {
                        MemoryStream mStream = new MemoryStream();
                        _ImageGroup[i].Save(mStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        byte[] imageBytes = mStream.GetBuffer();
                        mStream.Close();

                        string base64Image = Convert.ToBase64String(imageBytes);

                        XmlElement imageElem = containerElem.OwnerDocument.CreateElement("Image");
                        imageElem.InnerText = base64Image;
                        containerElem.AppendChild(imageElem);

                        XmlAttribute indexAttr = containerElem.OwnerDocument.CreateAttribute("Index");
                        indexAttr.Value = i.ToString();
                        imageElem.Attributes.Append(indexAttr);
                    }
                }
            }
            else if (_MisarioType != null)
            {
                XmlElement imageElem = containerElem.OwnerDocument.CreateElement("Image");

                XmlAttribute imageTypeAttr = containerElem.OwnerDocument.CreateAttribute("Type");
                imageTypeAttr.Value = _MisarioType.ImageType.ToString();
                imageElem.Attributes.Append(imageTypeAttr);

                XmlAttribute imageViewAttr = containerElem.OwnerDocument.CreateAttribute("View");
                imageViewAttr.Value = _MisarioType.ImageView.ToString();
                imageElem.Attributes.Append(imageViewAttr);

                XmlAttribute imageDescriptorAttr = containerElem.OwnerDocument.CreateAttribute("Description");
                imageDescriptorAttr.Value = _MisarioType.ImageDescriptor;
                imageElem.Attributes.Append(imageDescriptorAttr);

                containerElem.AppendChild(imageElem);
            }
            else if (_FullImagePaths.Count > 0)
            {
                RasterCodecs rasterCodec = new RasterCodecs();
                RasterImage image = rasterCodec.Load(_FullImagePaths[0]);
                Image img = RasterImageConverter.ConvertToImage(image, ConvertToImageOptions.None);
                image.Dispose();

                MemoryStream mStream = new MemoryStream();
                img.Save(mStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                byte[] imageBytes = mStream.GetBuffer();
                mStream.Close();

                string base64Image = Convert.ToBase64String(imageBytes);

                XmlElement imageElem = containerElem.OwnerDocument.CreateElement("Image");
                imageElem.InnerText = base64Image;
                containerElem.AppendChild(imageElem);
            }
            else if (_Image != null)
            {
                MemoryStream mStream = new MemoryStream();
                _Image.Save(mStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                byte[] imageBytes = mStream.GetBuffer();
                mStream.Close();

                string base64Image = Convert.ToBase64String(imageBytes);

                XmlElement imageElem = containerElem.OwnerDocument.CreateElement("Image");
                imageElem.InnerText = base64Image;
                containerElem.AppendChild(imageElem);
            }

            return true;
        }

        public bool ImportFromXml(XmlElement containerElem)
        {
            // A missing attribute leaves its field unchanged. A value that does not parse sets the
            // field to 0, because TryParse writes 0 on failure, including into the out fields
            // below.
            XmlAttribute typeAttr = containerElem.Attributes["Type"];
            if (typeAttr != null)
            {
                int type = 0;
                int.TryParse(typeAttr.Value, out type);
                _Type = (Veltalor3DImageType)type;
            }

            XmlAttribute firstImgAttr = containerElem.Attributes["GroupFirstSliceIndex"];
            if (firstImgAttr != null)
            {
                int.TryParse(firstImgAttr.Value, out _GroupFirstSliceIndex);
            }

            XmlAttribute dpiAttr = containerElem.Attributes["DPI"];
            if (dpiAttr != null)
            {
                int.TryParse(dpiAttr.Value, out _DPI);
            }

            XmlAttribute titleAttr = containerElem.Attributes["ImageTitle"];
            if (titleAttr != null)
            {
                _ImageTitle = titleAttr.Value;
            }

            int imageCount = 0;
            XmlAttribute imageCountAttr = containerElem.Attributes["ImageCount"];
            if (imageCountAttr != null)
            {
                int.TryParse(imageCountAttr.Value, out imageCount);
            }

            // A group is rebuilt only when the count is above 1. A count of 0, 1 or a missing
            // count goes to the single-image branch.
            if (imageCount > 1)
            {
                XmlNodeList imageList = containerElem.SelectNodes("Image");
                // The count is capped at the number of Image children. ImageCount 5 with three
                // elements gives 3, so elements with Index 3 or 4 are then skipped.
                if (imageCount > imageList.Count)
                {
                    imageCount = imageList.Count;
                }

                Image[] images = new Image[imageCount];
                string[] filePaths = new string[imageCount];

                foreach (XmlNode imageNode in imageList)
                {
                    // An element with no Index attribute goes into slot 0. Several such elements
                    // overwrite each other, and the last one wins.
                    int imgIndex = 0;
                    XmlAttribute indexAttr = imageNode.Attributes["Index"];
                    if (indexAttr != null)
                    {
                        int.TryParse(indexAttr.Value, out imgIndex);
                    }
                    if (imgIndex < 0 || imgIndex >= imageCount)
                    {
                        continue;
                    }

                    try
                    {
                        byte[] imageBytes = Convert.FromBase64String(imageNode.InnerText);

                        // The decoded bytes are written to a file whose name is the lowercased
                        // temp name with ".tmp" replaced by ".dit". That file is then loaded and
                        // kept as the image's full path.
                        string tempFile = Path.GetTempFileName();
                        tempFile = tempFile.ToLower().Replace(".tmp", ".dit");
                        FileStream fs = new FileStream(tempFile, FileMode.Create);
                        fs.Write(imageBytes, 0, imageBytes.Length);
                        fs.Close();

                        RasterCodecs rasterCodec = new RasterCodecs();

                        RasterImage bigImage = rasterCodec.Load(tempFile);

                        images[imgIndex] = RasterImageConverter.ConvertToImage(bigImage, ConvertToImageOptions.None);

                        bigImage.Dispose();

                        filePaths[imgIndex] = tempFile;
                    }
                    catch
                    {
                    }
                }

                // Existing group state is replaced. Empty slots from skipped or failed elements
                // are dropped, so slots [a, null, c] become a two-image group [a, c] and later
                // indices shift down. The DPI list and annotations are not rebuilt here.
                _FullImagePaths.Clear();
                _ImageGroup.Clear();
                _Image = null;
                for (int i = 0; i < imageCount; i++)
                {
                    if (images[i] != null)
                    {
                        _ImageGroup.Add(images[i]);
                        if (_Image == null)
                        {
                            _Image = images[i];
                        }
                        _FullImagePaths.Add(filePaths[i]);
                    }
                }
            }
            else
            {
                // Uses the first child element named Image. Without one, only the header
                // attributes are imported.
                XmlElement imageNode = containerElem["Image"];
                if (imageNode != null)
                {
                    XmlAttribute imageTypeAttr = imageNode.Attributes["Type"];
                    XmlAttribute imageViewAttr = imageNode.Attributes["View"];
                    if (imageTypeAttr != null && imageViewAttr != null)
                    {
                        // This returns false after the header attributes have already been applied
                        // to the fields.
                        if (!OptionsContainer.IsSaveStateInclude2DImages)
                        {
                            return false;
                        }

                        RalraRixTypeEntry type2DImage = new RalraRixTypeEntry();

                        // TryParse writes straight into the entry's members, so a value that does
                        // not parse becomes 0.
                        int.TryParse(imageTypeAttr.Value, out type2DImage.ImageType);
                        int.TryParse(imageViewAttr.Value, out type2DImage.ImageView);

                        XmlAttribute imageDescriptorAttr = imageNode.Attributes["Description"];
                        if (imageDescriptorAttr != null)
                        {
                            type2DImage.ImageDescriptor = imageDescriptorAttr.Value;
                        }

                        string workingDir = ZalneDor.GetIniString("Environment", "working");
                        if (!workingDir.EndsWith("\\"))
                        {
                            workingDir = workingDir + "\\";
                        }

                        string patientID = VeltalorPatientInfoStrings.Get().PatientID;
                        int tp = VeltalorPatientInfoStrings.Get().TP;
                        // Builds working directory + patient ID + two-digit TP + ".I" + type +
                        // view. For example, ID "P1", TP 3, type 2 and view 3 give "P103.I23" in
                        // the working directory.
                        string imageName =
                            workingDir +
                            patientID +
                            (tp > 9 ? "" : "0") + tp.ToString() +
                            ".I" + type2DImage.ImageType.ToString() + type2DImage.ImageView.ToString();
                        // A DPI of 0 makes the loader use the file's own resolution with the
                        // factor capped at 1. Because the name starts its extension with I, the
                        // loader also creates a type entry.
                        LoadImageAsTempFile(imageName, 0);

                        // This replaces the entry created by LoadImageAsTempFile, so the type,
                        // view and description read from XML take priority over the file's footer.
                        _MisarioType = type2DImage;
                    }
                    else
                    {
                        try
                        {
                            // A plain single image goes through a temp file, like the group case,
                            // so HasStampImages becomes true and later exports reread it from that
                            // file.
                            byte[] imageBytes = Convert.FromBase64String(imageNode.InnerText);

                            string tempFile = Path.GetTempFileName();
                            tempFile = tempFile.ToLower().Replace(".tmp", ".dit");
                            FileStream fs = new FileStream(tempFile, FileMode.Create);
                            fs.Write(imageBytes, 0, imageBytes.Length);
                            fs.Close();

                            RasterCodecs rasterCodec = new RasterCodecs();

                            RasterImage bigImage = rasterCodec.Load(tempFile);

                            _Image = RasterImageConverter.ConvertToImage(bigImage, ConvertToImageOptions.None);

                            bigImage.Dispose();

                            _FullImagePaths.Clear();
                            _FullImagePaths.Add(tempFile);
                        }
                        catch
                        {
                            // Any failure leaves no image. Paths from an earlier load stay in
                            // place if the failure happened before the list was cleared.
                            _Image = null;
                        }
                    }
                }
            }

            // Returns true even when no Image element was found; false is returned only by the
            // 2D-image option check above.
            return true;
        }
    }
}
