/*
 * Places a sequence of slice images on a report page, either as a grid of cells or as a flow of
 * full-size images, and links such clusters into a chain so that one image list can continue from
 * page to page. Draw lays out items starting at mFirstRenderedSliceIndex, records how far it got,
 * and gives the next cluster in the chain the index after its last placed item. A call with a null
 * Graphics runs the same layout only to count. Settings, image offset and dimensions are pushed
 * along the chain from its head, and a cluster linked to another reads that cluster's image list
 * instead of its own. SaveToXml and LoadFromXml store display settings, ExportToXml and
 * ImportFromXml add the start index, chain links and embedded image data, and the snapshot methods
 * back undo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Leadtools;
using Leadtools.Drawing;
using Leadtools.ImageProcessing;
using Leadtools.Codecs;
using System.IO;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Chain neighbours are held twice. The object references mPrevCluster and mNextCluster are
    /// used at run time. The IDs _PrevClusterID and _NextClusterID are filled by ImportFromXml and
    /// turned into references lazily by Draw, so a freshly imported chain has no working links
    /// until its clusters have been drawn once.
    /// </summary>
    public class ReportImageCluster : ReportObjectBase
    {
        #region Members

        /// <summary>
        /// Image set this cluster belongs to. It is written as the SetID attribute only when it
        /// differs from Guid.Empty, and SplitCluster compares it with ReportImage.ImageSetID.
        /// </summary>
        private Guid _SetID = Guid.Empty;
        /// <summary>
        /// The cluster's own items. ImageList returns this list only when no link is set. With a
        /// link, reads go to the linked cluster while the ImageList setter still writes here.
        /// </summary>
        private List<ReportImageClusterItem> mImageItemList = new List<ReportImageClusterItem>();
        /// <summary>
        /// Cached reference to the cluster whose image list is shared. The ImageList getter fills
        /// it from _LinkedImageClusterGuid on first use, and once set it takes precedence over the
        /// GUID.
        /// </summary>
        private ReportImageCluster _LinkedImageCluster = null;
        private Guid _LinkedImageClusterGuid = Guid.Empty;
        /// <summary>
        /// Pixels per inch assumed for ShownImage bitmaps when turning their pixel size into layout
        /// inches. ImportFromXml overwrites it with the resolution of the last image it decodes.
        /// Example: a bitmap 480 px wide at 120 is treated as 4 inches wide.
        /// </summary>
        private int mDPI = 96;
        private Veltalor3DImageTypeEntry mCurrent3DImageType;
        private bool mDrawRoundedCorners = true;
        private float mImageSpacing = 0.0f;
        private bool mViewFullImages = true;
        /// <summary>
        /// Size of one grid cell in inches. SetRowCol recomputes it from Width, Height and
        /// mViewRowsCols, and so does the start of every RowCol draw.
        /// </summary>
        private SizeF mViewFrameSize = new SizeF();
        /// <summary>
        /// Grid shape stored as Size(columns, rows): Width is the column count and Height the row
        /// count, so the default (3, 4) means three columns and four rows.
        /// </summary>
        private Size mViewRowsCols = new Size(3, 4);
        /// <summary>
        /// Shift in inches applied to every image inside its cell in the RowCol layout.
        /// SetImageOffset keeps it equal across the whole chain.
        /// </summary>
        private PointF mViewOffset = new PointF();
        private bool mShowBorder = false;
        private PageUnit mUsedUnits;
        private ImageClusterLayoutStyle mLayoutStyle = ImageClusterLayoutStyle.RowCol;
        private bool mAutoAdjustRowCols = true;
        /// <summary>
        /// Index into ImageList of the first item Draw considers. In a chain, the previous
        /// cluster's Draw sets it to one past the last item that cluster placed.
        /// </summary>
        private int mFirstRenderedSliceIndex = 0;
        private bool _ReverseOrder = false;
        /// <summary>
        /// Previous-cluster ID read by ImportFromXml. Draw looks it up on the first draw where
        /// mPrevCluster is still null and keeps the object it finds.
        /// </summary>
        private Guid _PrevClusterID = Guid.Empty;
        private ReportImageCluster mPrevCluster;
        /// <summary>
        /// Next-cluster ID read by ImportFromXml and resolved by Draw in the same way as
        /// _PrevClusterID.
        /// </summary>
        private Guid _NextClusterID = Guid.Empty;
        private ReportImageCluster mNextCluster;
        private Color mImageNumberColor = Color.White;
        private string mImageNumberFontName = "Arial";
        private float mImageNumberFontSize = 8.0f;
        private ImageClusterNumberLocation mImageNumberLocation = ImageClusterNumberLocation.TopCenter;
        private bool mShowImageNumberBackground = false;
        private Color mImageNumberBackgroundColor = Color.Black;
        private bool mShowAnnotations = true;
        private Color mAnnotationColor = Color.White;
        private string mAnnotationFontName = "Arial";
        private float mAnnotationFontSize = 8.0f;
        private ImageClusterAnnotationLocation mAnnotationLocation;
        private bool mShowAnnotationBackground = false;
        private Color mAnnotationBackgroundColor = Color.Black;
        private Color mBGColor = Color.Black;
        /// <summary>
        /// Extra margin in inches around the cluster filled with mBGColor. Draw inflates the
        /// background rectangle by twice this value times DPI on each side.
        /// </summary>
        private float mBGColorOverflow = 0.0f;
        private ImageEnhanceSettings mEnhanceSettings = new ImageEnhanceSettings();
        private TickRulerSettings mRulerLeft = new TickRulerSettings(TickRulerLocation.Left);
        private TickRulerSettings mRulerRight = new TickRulerSettings(TickRulerLocation.Right);
        private TickRulerSettings mRulerTop = new TickRulerSettings(TickRulerLocation.Top);
        private TickRulerSettings mRulerBottom = new TickRulerSettings(TickRulerLocation.Bottom);
        /// <summary>
        /// When true, rulers are drawn around each image; when false, once around the whole
        /// cluster. The constructor sets it to false, overriding this initializer.
        /// </summary>
        private bool mRulerDrawnPerSlice = true;

        /// <summary>
        /// When true, PropagateDimensions on the previous cluster overwrites this cluster's
        /// position, size and view frame. SplitCluster clears it on the source clusters before
        /// copying them.
        /// </summary>
        private bool _LockDimensionsToBaseCluster = true;

        /// <summary>
        /// Appended in parentheses after each image number when it is zero or more; -1 leaves the
        /// numbers plain. Example: image 12 in group 3 is labelled "12 (3)".
        /// </summary>
        private int _GroupNumber = -1;

        /// <summary>
        /// Set by the first SplitCluster call that gets past its early return. From then on, the
        /// Split menu entry is disabled.
        /// </summary>
        private bool _HasSplit = false;

        #endregion

        #region public methods
        /// <summary>
        /// Each ruler is a separate copy of the global ruler settings from OptionsContainer,
        /// re-targeted to its own side, so changing one cluster's rulers leaves other clusters
        /// alone. A new cluster shows the left and bottom rulers, drawn once around the whole
        /// cluster, with the bottom one outside.
        /// </summary>
        public ReportImageCluster(Guid setID) {
            _SetID = setID;
            _Type = "ReportImageCluster";
            mRulerLeft = OptionsContainer.GetRulerSettings().MakeCopy(TickRulerLocation.Left);
            mRulerRight = OptionsContainer.GetRulerSettings().MakeCopy(TickRulerLocation.Right);
            mRulerTop = OptionsContainer.GetRulerSettings().MakeCopy(TickRulerLocation.Top);
            mRulerBottom = OptionsContainer.GetRulerSettings().MakeCopy(TickRulerLocation.Bottom);
            mRulerDrawnPerSlice = false;

            mRulerLeft.Active = true;
            mRulerBottom.Active = true;
            mRulerBottom.DrawOutside = true;
        }

        public Guid ImageSetID {
            get { return _SetID; }
            set { _SetID = value; }
        }

        public int GroupNumber {
            get { return _GroupNumber; }
            set { _GroupNumber = value; }
        }

        public Color ImageNumberColor {
            get { return mImageNumberColor; }
            set { mImageNumberColor = value; }
        }

        public string ImageNumberFontName {
            get { return mImageNumberFontName; }
            set { mImageNumberFontName = value; }
        }

        public float ImageNumberFontSize {
            get { return mImageNumberFontSize; }
            set { mImageNumberFontSize = value; }
        }

        public ImageClusterNumberLocation ImageNumberLocation {
            get { return mImageNumberLocation; }
            set { mImageNumberLocation = value; }
        }

        public bool ShowImageNumberBackground {
            get { return mShowImageNumberBackground; }
            set { mShowImageNumberBackground = value; }
        }

        public Color ImageNumberBackgroundColor {
            get { return mImageNumberBackgroundColor; }
            set { mImageNumberBackgroundColor = value; }
        }

        public bool ShowAnnotations {
            get { return mShowAnnotations; }
            set { mShowAnnotations = value; }
        }

        public Color AnnotationColor {
            get { return mAnnotationColor; }
            set { mAnnotationColor = value; }
        }

        public string AnnotationFontName {
            get { return mAnnotationFontName; }
            set { mAnnotationFontName = value; }
        }

        public float AnnotationFontSize {
            get { return mAnnotationFontSize; }
            set { mAnnotationFontSize = value; }
        }

        public ImageClusterAnnotationLocation AnnotationLocation {
            get { return mAnnotationLocation; }
            set { mAnnotationLocation = value; }
        }

        public bool ShowAnnotationBackground {
            get { return mShowAnnotationBackground; }
            set { mShowAnnotationBackground = value; }
        }
        
        public Color AnnotationBackgroundColor {
            get { return mAnnotationBackgroundColor; }
            set { mAnnotationBackgroundColor = value; }
        }

        /// <summary>
        /// Gap in inches between images. The RowCol layout splits it, placing half on each side of
        /// a cell.
        /// </summary>
        public float Spacing {
            get { return mImageSpacing; }
            set { mImageSpacing = value; }
        }

        public bool DrawRoundedCorners {
            get { return mDrawRoundedCorners; }
            set { mDrawRoundedCorners = value; }
        }

        /// <summary>
        /// Resolution order: first a cached linked cluster; then a search of every page in the
        /// document for a cluster whose ID matches the stored link GUID, caching it when found;
        /// otherwise this cluster's own list. If the GUID matches no cluster, the result is null,
        /// and the callers here check for that. The linked read goes through the other cluster's
        /// getter, so a link to a cluster that is itself linked returns that cluster's source list.
        /// </summary>
        public List<ReportImageClusterItem> ImageList {
            get {
                List<ReportImageClusterItem> list = null;
                if (_LinkedImageCluster != null) {
                    list = _LinkedImageCluster.ImageList;
                }
                else if (_LinkedImageClusterGuid != Guid.Empty) {
                    foreach (ReportPage rp in this.Parent.Parent.GetPageList()) {
                        foreach (ReportImageCluster ric in rp.GetImageClusterObjects()) {
                            if (ric.ID == this._LinkedImageClusterGuid) {
                                this._LinkedImageCluster = ric;
                                list = _LinkedImageCluster.ImageList;
                                break;
                            }
                        }
                    }
                }
                else {
                    list = mImageItemList;
                }

                return list;
            }
            // The setter always writes the own list, even when a link is set. SplitCluster passes
            // null here for the new linked clusters, whose reads then go through the link.
            set { mImageItemList = value; }
        }

        /// <summary>
        /// Setting the object also sets or clears the stored GUID, keeping the two in step. Setting
        /// LinkedImageClusterID alone leaves any cached object in place, and ImageList prefers the
        /// object.
        /// </summary>
        public ReportImageCluster LinkedImageCluster {
            get { return _LinkedImageCluster; }
            set {
                _LinkedImageCluster = value;
                if (_LinkedImageCluster != null) {
                    _LinkedImageClusterGuid = _LinkedImageCluster.ID;
                }
                else {
                    _LinkedImageClusterGuid = Guid.Empty;
                }
            }
        }

        public Guid LinkedImageClusterID {
            get { return _LinkedImageClusterGuid; }
            set { _LinkedImageClusterGuid = value; }
        }

        public int DPI {
            get { return mDPI; }
            set { mDPI = value; }
        }

        public Color BackgroundColor {
            get { return mBGColor; }
            set { mBGColor = value; }
        }

        public float BackgroundColorOverflow {
            get { return mBGColorOverflow; }
            set { mBGColorOverflow = value; }
        }

        public Veltalor3DImageTypeEntry Misario3DType {
            get { return this.mCurrent3DImageType; }
            set { this.mCurrent3DImageType = value; }
        }

        /// <summary>
        /// Changing the layout marks the owning page dirty so that it is redrawn. MakeCopy calls
        /// SetParent first, so a copy marks its page as well.
        /// </summary>
        public ImageClusterLayoutStyle LayoutStyle {
            get { return this.mLayoutStyle; }
            set {
                this.mLayoutStyle = value;
                if (_ParentPage != null)
                    _ParentPage.IsDirty = true;
            }
        }

        public bool LockDimensionsToBaseCluster {
            get { return this._LockDimensionsToBaseCluster; }
            set { this._LockDimensionsToBaseCluster = value; }
        }

        /// <summary>
        /// Returns the live settings object for a side, not a copy. MakeCopy and CopySettings call
        /// MakeCopy on the result before storing it elsewhere. An unknown location yields null.
        /// </summary>
        public TickRulerSettings GetRulerSettings(TickRulerLocation location) {
            switch (location) {
                case TickRulerLocation.Left:
                    return mRulerLeft;
                case TickRulerLocation.Right:
                    return mRulerRight;
                case TickRulerLocation.Top:
                    return mRulerTop;
                case TickRulerLocation.Bottom:
                    return mRulerBottom;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Stores the given object by reference, so the caller and this cluster then share it. An
        /// unknown location is ignored.
        /// </summary>
        public void SetRulerSettings(TickRulerLocation location, TickRulerSettings settings) {
            switch (location) {
                case TickRulerLocation.Left:
                    mRulerLeft = settings;
                    break;
                case TickRulerLocation.Right:
                    mRulerRight = settings;
                    break;
                case TickRulerLocation.Top:
                    mRulerTop = settings;
                    break;
                case TickRulerLocation.Bottom:
                    mRulerBottom = settings;
                    break;
            }
        }

        public bool DrawRulersPerSlice {
            get { return mRulerDrawnPerSlice; }
            set { mRulerDrawnPerSlice = value; }
        }

        /// <summary>
        /// Builds a new cluster with the same set ID and display settings. Copy and original end up
        /// holding the same List instance, because the list reference is assigned rather than
        /// copied, so images added through one appear in both. Ruler settings, by contrast, are
        /// copied per side. Width and Height are assigned before SetRowCol, which computes the cell
        /// size from them.
        /// </summary>
        public override ReportObjectBase MakeCopy() {
            ReportImageCluster newObj = new ReportImageCluster(this.ImageSetID);
            newObj.SetParent(this._ParentPage);
            newObj.Misario3DType = this.Misario3DType;
            newObj.X = this.X;
            newObj.Y = this.Y;
            newObj.Z = this.Z;
            newObj.Width = this.Width;
            newObj.Height = this.Height;
            newObj.Locked = this.Locked;
            newObj.Spacing = this.Spacing;
            newObj.DrawRoundedCorners = this.DrawRoundedCorners;
            newObj.DPI = this.DPI;
            newObj.LayoutStyle = this.LayoutStyle;
            if (newObj.LayoutStyle == ImageClusterLayoutStyle.RowCol) {
                newObj.SetRowCol(this.GetRows(), this.GetColumns());
            }
            else {
                // The ViewFrame setter also turns ShowFullImages off.
                newObj.ViewFrame = this.ViewFrame;
            }
            newObj.ShowBorder = this.ShowBorder;
            newObj.ImageList = this.ImageList;
            newObj.GroupNumber = this.GroupNumber;
            newObj.SetImageOffset(this.GetImageOffset());
            newObj.DrawRulersPerSlice = this.DrawRulersPerSlice;
            newObj.SetRulerSettings(TickRulerLocation.Left, this.GetRulerSettings(TickRulerLocation.Left).MakeCopy());
            newObj.SetRulerSettings(TickRulerLocation.Right, this.GetRulerSettings(TickRulerLocation.Right).MakeCopy());
            newObj.SetRulerSettings(TickRulerLocation.Top, this.GetRulerSettings(TickRulerLocation.Top).MakeCopy());
            newObj.SetRulerSettings(TickRulerLocation.Bottom, this.GetRulerSettings(TickRulerLocation.Bottom).MakeCopy());
            newObj.ImageNumberLocation = this.ImageNumberLocation;
            newObj.ImageNumberFontName = this.ImageNumberFontName;
            newObj.ImageNumberFontSize = this.ImageNumberFontSize;
            newObj.ImageNumberColor = this.ImageNumberColor;
            newObj.ShowImageNumberBackground = this.ShowImageNumberBackground;
            newObj.ImageNumberBackgroundColor = this.ImageNumberBackgroundColor;
            newObj.ShowAnnotations = this.ShowAnnotations;
            newObj.AnnotationColor = Color.FromArgb(this.AnnotationColor.ToArgb());
            newObj.AnnotationFontName = this.AnnotationFontName;
            newObj.AnnotationFontSize = this.AnnotationFontSize;
            newObj.AnnotationLocation = this.AnnotationLocation;
            newObj.ShowAnnotationBackground = this.ShowAnnotationBackground;
            newObj.AnnotationBackgroundColor = this.AnnotationBackgroundColor;
            newObj.LockDimensionsToBaseCluster = this.LockDimensionsToBaseCluster;

            return newObj;
        }

        /// <summary>
        /// Sends this cluster's settings to every cluster in its chain. With a previous cluster,
        /// CopySettings climbs to the head and copies downward from there. At the head, copying
        /// starts with the next cluster. A cluster with neither neighbour does nothing.
        /// </summary>
        public void PropagateSettings() {
            if (mPrevCluster != null)
                mPrevCluster.CopySettings(this, false);
            else if (mNextCluster != null)
                mNextCluster.CopySettings(this, true);
        }

        /// <summary>
        /// With downChain false, the request is forwarded up through PrevCluster to the head, so
        /// copying starts at the first cluster and then follows NextCluster to the end. Example: in
        /// a chain A→B→C, B.PropagateSettings() calls A.CopySettings(B, false). A has no previous
        /// cluster, so A, then B, then C copy from B. Rulers are copied so that no two clusters
        /// share one settings object.
        /// </summary>
        public void CopySettings(ReportImageCluster cluster, bool downChain) {
            if (!downChain && mPrevCluster != null) {
                mPrevCluster.CopySettings(cluster, false);
                return;
            }

            this.Misario3DType = cluster.Misario3DType;
            this.DrawRoundedCorners = cluster.DrawRoundedCorners;
            this.ShowFullImages = cluster.ShowFullImages;
            this.LayoutStyle = cluster.LayoutStyle;
            if (this.LayoutStyle == ImageClusterLayoutStyle.RowCol) {
                // SetRowCol divides this cluster's own Width and Height, so each cluster's cell
                // size follows its own dimensions rather than the source's.
                this.SetRowCol(cluster.GetRows(), cluster.GetColumns());
            }
            else {
                this.ViewFrame = cluster.ViewFrame;
            }
            this.ShowBorder = cluster.ShowBorder;
            // The one-argument SetImageOffset propagates, so every cluster copied here sets the
            // offset on the whole chain again.
            this.SetImageOffset(cluster.GetImageOffset());
            this.DrawRulersPerSlice = cluster.DrawRulersPerSlice;
            SetRulerSettings(TickRulerLocation.Left, cluster.GetRulerSettings(TickRulerLocation.Left).MakeCopy());
            SetRulerSettings(TickRulerLocation.Right, cluster.GetRulerSettings(TickRulerLocation.Right).MakeCopy());
            SetRulerSettings(TickRulerLocation.Top, cluster.GetRulerSettings(TickRulerLocation.Top).MakeCopy());
            SetRulerSettings(TickRulerLocation.Bottom, cluster.GetRulerSettings(TickRulerLocation.Bottom).MakeCopy());
            this.ImageNumberLocation = cluster.ImageNumberLocation;
            this.ImageNumberFontName = cluster.ImageNumberFontName;
            this.ImageNumberFontSize = cluster.ImageNumberFontSize;
            this.ImageNumberColor = cluster.ImageNumberColor;
            this.ShowImageNumberBackground = cluster.ShowImageNumberBackground;
            this.ImageNumberBackgroundColor = cluster.ImageNumberBackgroundColor;
            this.ShowAnnotations = cluster.ShowAnnotations;
            this.AnnotationColor = Color.FromArgb(cluster.AnnotationColor.ToArgb());
            this.AnnotationFontName = cluster.AnnotationFontName;
            this.AnnotationFontSize = cluster.AnnotationFontSize;
            this.AnnotationLocation = cluster.AnnotationLocation;
            this.ShowAnnotationBackground = cluster.ShowAnnotationBackground;
            this.AnnotationBackgroundColor = cluster.AnnotationBackgroundColor;

            if (mNextCluster != null)
                mNextCluster.CopySettings(cluster, true);
        }

        public ReportImageCluster GetPrevCluster() {
            return mPrevCluster;
        }

        public ReportImageCluster GetNextCluster() {
            return mNextCluster;
        }

        /// <summary>
        /// Clears whatever list ImageList resolves to. For a linked cluster, that is the source
        /// cluster's list, which every cluster linked to it shares.
        /// </summary>
        public void ClearImageList() {
            List<ReportImageClusterItem> images = this.ImageList;
            images.Clear();
        }

        /// <summary>
        /// Every AddImage overload creates one item in the list ImageList resolves to and then
        /// calls AdjustRowsCols. The shorter overloads pass -1 as the image number, which hides the
        /// number label in Draw. Nothing is added when ImageList is null.
        /// </summary>
        public void AddImage(Bitmap img, SliceAnnotationSet annotations) {
            AddImage(img, -1, annotations);
        }

        public void AddImage(Bitmap img, int imageNumber, SliceAnnotationSet annotations) {
            List<ReportImageClusterItem> images = this.ImageList;
            if (images != null) {
                ReportImageClusterItem aci = new ReportImageClusterItem();
                aci.ShownImage = img;
                aci.ImageNumber = imageNumber;
                aci.Annotations = annotations;
                images.Add(aci);
                AdjustRowsCols();
            }
        }

        public void AddImage(Bitmap img, string hiResImagePath, SliceAnnotationSet annotations) {
            AddImage(img, hiResImagePath, -1, annotations);
        }

        /// <summary>
        /// The hi-res path is read by ExportToXml, which embeds that file's bytes instead of the
        /// shown bitmap when the file exists.
        /// </summary>
        public void AddImage(Bitmap img, string hiResImagePath, int imageNumber, SliceAnnotationSet annotations) {
            List<ReportImageClusterItem> images = this.ImageList;
            if (images != null) {
                ReportImageClusterItem aci = new ReportImageClusterItem();
                aci.ShownImage = img;
                aci.HiResPath = hiResImagePath;
                aci.ImageNumber = imageNumber;
                aci.Annotations = annotations;
                images.Add(aci);
                AdjustRowsCols();
            }
        }

        public void AddImage(Bitmap img, bool addToTop, SliceAnnotationSet annotations) {
            AddImage(img, -1, addToTop, annotations);
        }

        /// <summary>
        /// addToTop inserts at index 0 and shifts the existing items, so the same
        /// mFirstRenderedSliceIndex then refers to the item that used to sit one position earlier.
        /// </summary>
        public void AddImage(Bitmap img, int imageNumber, bool addToTop, SliceAnnotationSet annotations) {
            List<ReportImageClusterItem> images = this.ImageList;
            if (images != null) {
                ReportImageClusterItem aci = new ReportImageClusterItem();
                aci.ShownImage = img;
                aci.ImageNumber = imageNumber;
                aci.Annotations = annotations;
                if (addToTop)
                    images.Insert(0, aci);
                else
                    images.Add(aci);
                AdjustRowsCols();
            }
        }

        public void AddImage(Bitmap img, string hiResImagePath, bool addToTop, SliceAnnotationSet annotations) {
            AddImage(img, hiResImagePath, -1, addToTop, annotations);
        }

        public void AddImage(Bitmap img, string hiResImagePath, int imageNumber, bool addToTop, SliceAnnotationSet annotations) {
            List<ReportImageClusterItem> images = this.ImageList;
            if (images != null) {
                ReportImageClusterItem aci = new ReportImageClusterItem();
                aci.ShownImage = img;
                aci.HiResPath = hiResImagePath;
                aci.ImageNumber = imageNumber;
                aci.Annotations = annotations;
                if (addToTop)
                    images.Insert(0, aci);
                else
                    images.Add(aci);
                AdjustRowsCols();
            }
        }

        /// <summary>
        /// Only in RowCol layout with auto-adjust on: sizes the grid so each cell fits the first
        /// item's physical size, taken as its pixel size over the bitmap's own resolution. Example:
        /// a 300×200 px image at 100 dpi is 3×2 inches, so a 9×6 cluster gets rows = 6/2 = 3 and
        /// cols = 9/3 = 3. The int casts truncate, so a width ratio of 9/4 = 2.25 gives 2 columns.
        /// </summary>
        private void AdjustRowsCols() {
            if (mAutoAdjustRowCols && mLayoutStyle == ImageClusterLayoutStyle.RowCol) {
                List<ReportImageClusterItem> images = this.ImageList;

                if (images != null && images.Count > 0) {
                    ReportImageClusterItem aci = images[0];
                    float imgWidth = (float)aci.ShownImage.Width / (float)aci.ShownImage.HorizontalResolution;
                    float imgHeight = (float)aci.ShownImage.Height / (float)aci.ShownImage.VerticalResolution;

                    int rows = (int)(Height / imgHeight);
                    int cols = (int)(Width / imgWidth);
                    SetRowCol(rows, cols);
                }
            }
        }

        public bool ShowBorder {
            get { return mShowBorder; }
            set { mShowBorder = value; }
        }

        /// <summary>
        /// Stores columns before rows in the Size, turns ShowFullImages off and divides Width and
        /// Height into cells. Example: Width 9, Height 8, rows 4 and cols 3 give 3×2 cells.
        /// </summary>
        public void SetRowCol(int rows, int cols) {
            mViewFullImages = false;
            mViewRowsCols = new Size(cols, rows);
            mViewFrameSize = new SizeF(Width / cols, Height / rows);
        }

        public int GetColumns() {
            return mViewRowsCols.Width;
        }

        public int GetRows() {
            return mViewRowsCols.Height;
        }

        /// <summary>
        /// Read only when an image is added, so turning it on does not refit the grid until the
        /// next AddImage.
        /// </summary>
        public bool AutoAdjustRowsCols {
            get { return mAutoAdjustRowCols; }
            set { mAutoAdjustRowCols = value; }
        }

        /// <summary>
        /// Setting an explicit cell size turns ShowFullImages off. In RowCol layout, Draw
        /// recomputes the cell size from the grid on every draw, so a value set here lasts only
        /// until the next draw.
        /// </summary>
        public SizeF ViewFrame {
            get { return mViewFrameSize; }
            set {
                mViewFrameSize = value;
                ShowFullImages = false;
            }
        }

        public bool ShowFullImages {
            get { return mViewFullImages; }
            set { mViewFullImages = value; }
        }

        /// <summary>
        /// Setting one side does not set the other cluster's back link. SplitCluster assigns both
        /// directions itself.
        /// </summary>
        public ReportImageCluster PrevCluster {
            get { return mPrevCluster; }
            set { mPrevCluster = value; }
        }

        public ReportImageCluster NextCluster {
            get { return mNextCluster; }
            set { mNextCluster = value; }
        }

        /// <summary>
        /// A null value is replaced by default settings. The setter then re-assigns SharpenAmount
        /// so that every item's Sharpness matches the new settings.
        /// </summary>
        public ImageEnhanceSettings EnhanceSettings {
            get { return mEnhanceSettings; }
            set {
                if (value == null)
                    mEnhanceSettings = new ImageEnhanceSettings();
                else
                    mEnhanceSettings = value;

                SharpenAmount = mEnhanceSettings.Sharpen;
            }
        }

        /// <summary>
        /// Reads and writes Sharpen on mEnhanceSettings, which the EnhanceSettings setter keeps
        /// non-null. The setter also copies the value onto every item of ImageList, including items
        /// shared through a link.
        /// </summary>
        public int SharpenAmount {
            get {
                if (mEnhanceSettings != null)
                    return mEnhanceSettings.Sharpen;
                return 0;
            }
            set {
                if (mEnhanceSettings != null) {
                    mEnhanceSettings.Sharpen = value;

                    List<ReportImageClusterItem> images = this.ImageList;
                    if (images != null) {
                        foreach (ReportImageClusterItem aci in images) {
                            aci.Sharpness = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// There is no range check. Draw's loops stop at the end of the list, so an index at or
        /// past the end places nothing from the list.
        /// </summary>
        public void SetFirstSliceIndex(int index) {
            mFirstRenderedSliceIndex = index;
        }

        /// <summary>
        /// Moves the start forward by one and, if that item is excluded, on to the next included
        /// item. The forward search runs up to, but not including, the last index. If it finds
        /// nothing, the start goes back to where it was. Example: with 6 items, start 2, item 3
        /// excluded and item 4 included, the start becomes 4. If item 4 is excluded too, the start
        /// returns to 2.
        /// </summary>
        public void IncrementFirstSliceIndex() {
            List<ReportImageClusterItem> images = this.ImageList;
            if (images != null && mFirstRenderedSliceIndex < images.Count - 1) {
                mFirstRenderedSliceIndex++;
                if (!images[mFirstRenderedSliceIndex].IsIncluded) {
                    int i = mFirstRenderedSliceIndex + 1;
                    bool hasFound = false;
                    for (; i < images.Count - 1; i++) {
                        if (images[i].IsIncluded) {
                            hasFound = true;
                            break;
                        }
                    }

                    if (hasFound) {
                        mFirstRenderedSliceIndex = i;
                        return;
                    }

                    mFirstRenderedSliceIndex--;
                }
            }
        }

        /// <summary>
        /// Mirror of IncrementFirstSliceIndex: steps back one and, if that item is excluded,
        /// searches downward while the index is above 0. If no included item is found, the start is
        /// restored. Example: start 5, item 4 excluded and item 3 included give 3.
        /// </summary>
        public void DecrementFirstSliceIndex() {
            List<ReportImageClusterItem> images = this.ImageList;
            if (images != null && mFirstRenderedSliceIndex > 0) {
                mFirstRenderedSliceIndex--;
                if (!images[mFirstRenderedSliceIndex].IsIncluded) {
                    int i = mFirstRenderedSliceIndex - 1;
                    bool hasFound = false;
                    for (; i > 0; i--) {
                        if (images[i].IsIncluded) {
                            hasFound = true;
                            break;
                        }
                    }

                    if (hasFound) {
                        mFirstRenderedSliceIndex = i;
                        return;
                    }

                    mFirstRenderedSliceIndex++;
                }
            }
        }

        public PointF GetImageOffset() {
            return mViewOffset;
        }

        /// <summary>
        /// Propagates to the chain without invalidating the control.
        /// </summary>
        public void SetImageOffset(PointF offset) {
            SetImageOffset(offset.X, offset.Y, true);
        }

        /// <summary>
        /// Propagates, then invalidates the page's parent so the new offset is redrawn. This
        /// requires _ParentPage to be set.
        /// </summary>
        public void SetImageOffset(float x, float y) {
            SetImageOffset(x, y, true);
            this._ParentPage.Parent.Invalidate();
        }

        /// <summary>
        /// With propagate true, walks to the chain head through GetPrevCluster and then sets the
        /// same offset on every cluster down to the tail. Each of those calls passes false, so none
        /// of them walks the chain again. This cluster is set a second time along the way.
        /// </summary>
        public void SetImageOffset(float x, float y, bool propagate) {
            mViewOffset = new PointF(x, y);
            if (propagate) {
                ReportImageCluster cluster = null;
                bool foundFirst = false;
                if (mPrevCluster != null) {
                    cluster = mPrevCluster;
                }
                else {
                    cluster = this;
                    foundFirst = true;
                }
                while (!foundFirst) {
                    if (cluster.GetPrevCluster() != null)
                        cluster = cluster.GetPrevCluster();
                    else
                        foundFirst = true;
                }
                for (; cluster != null; cluster = cluster.GetNextCluster()) {
                    cluster.SetImageOffset(x, y, false);
                }
            }
        }

        /// <summary>
        /// Recursively copies position, size and view frame from each cluster to the next one when
        /// that next cluster is locked. The recursion continues past unlocked clusters, so a locked
        /// cluster that follows an unlocked one copies from the unlocked one. Draw starts this only
        /// from the chain head.
        /// </summary>
        public void PropagateDimensions() {
            if (mNextCluster != null) {
                if (mNextCluster.LockDimensionsToBaseCluster) {
                    mNextCluster.X = this.X;
                    mNextCluster.Y = this.Y;
                    mNextCluster.Z = this.Z;
                    mNextCluster.Width = this.Width;
                    mNextCluster.Height = this.Height;
                    mNextCluster.ViewFrame = this.ViewFrame;
                }
                mNextCluster.PropagateDimensions();
            }
        }

        /// <summary>
        /// Item count from the last Draw, which ends it at last placed index + 1 − start index.
        /// SplitCluster divides by it, and GetDisplayedRange reports it.
        /// </summary>
        private int mDisplayedImageCount = 0;
        /// <summary>
        /// Returns a 1-based inclusive range of list positions, plus the image numbers of included,
        /// highlighted items taken from the whole list rather than only the range. If no count
        /// exists yet and a positive dpi is given, Draw runs with a null Graphics to lay out
        /// without painting and fill the count. Example: start index 4 with 12 displayed gives 5 to
        /// 16.
        /// </summary>
        public void GetDisplayedRange(out int startIndex, out int endIndex, out List<int> hilightedIndexes, Point dpi) {
            if (mDisplayedImageCount == 0 && dpi.X > 0) {
                Draw(null, dpi, false);
            }

            startIndex = mFirstRenderedSliceIndex + 1;
            endIndex = mFirstRenderedSliceIndex + mDisplayedImageCount;

            List<int> highlights = new List<int>();
            List<ReportImageClusterItem> images = this.ImageList;
            if (images != null) {
                foreach (ReportImageClusterItem item in images) {
                    if (item.IsHighlighted && item.IsIncluded)
                        highlights.Add(item.ImageNumber);
                }
            }

            hilightedIndexes = highlights;
        }

        /// <summary>
        /// Records the requested order. When update is true, it infers the list's current direction
        /// from the first two image numbers and reverses the list in place only if that direction
        /// disagrees. Example: for numbers 1,2,3 with reverse true, 1 &lt; 2, so the list becomes
        /// 3,2,1; a second call sees 3 &gt; 2 and leaves it alone. With fewer than two items,
        /// neither the flag nor the order changes. A list shared through a link is reordered for
        /// every cluster using it.
        /// </summary>
        public void SetReverseSliceOrder(bool reverse, bool update) {
            List<ReportImageClusterItem> images = this.ImageList;
            if (images != null && images != null && images.Count > 1) {
                bool swap = false;
                this._ReverseOrder = reverse;
                if (update) {
                    if (reverse) {
                        if (images.Count > 1 && images[0].ImageNumber < images[1].ImageNumber)
                            swap = true;
                    }
                    else {
                        if (images.Count > 1 && images[0].ImageNumber > images[1].ImageNumber)
                            swap = true;
                    }
                    if (swap)
                        images.Reverse();
                }
            }
        }

        /// <summary>
        /// Each draw first applies the stored slice order, resolves chain IDs into references, and
        /// lets the chain head push its dimensions down. It then lays out items from
        /// mFirstRenderedSliceIndex. A null Graphics performs the layout without painting. Because
        /// the next cluster's start index is set at the end of this method, a cluster drawn before
        /// its predecessor uses the start index from the predecessor's previous draw.
        /// </summary>
        public override void Draw(Graphics g, Point dpi, bool toPrinter) {
            SetReverseSliceOrder(_ReverseOrder, true);
            // Any exception inside this try is caught and discarded below, so Draw returns
            // normally and base.Draw is skipped for that call.
            try {
                // Chain links loaded from XML exist only as IDs until the first draw. The document
                // is asked for the object, which is used only if its exact type is
                // ReportImageCluster.
                if (mPrevCluster == null && _PrevClusterID != Guid.Empty) {
                    ReportObjectBase prev = Parent.Parent.FindObjectForID(_PrevClusterID);
                    if (prev != null && prev.GetType() == typeof(ReportImageCluster))
                        mPrevCluster = (ReportImageCluster)prev;
                }
                if (mNextCluster == null && _NextClusterID != Guid.Empty) {
                    ReportObjectBase next = Parent.Parent.FindObjectForID(_NextClusterID);
                    if (next != null && next.GetType() == typeof(ReportImageCluster))
                        mNextCluster = (ReportImageCluster)next;
                }
                // Only the head pushes dimensions, so one call covers the whole chain.
                if (mPrevCluster == null) {
                    PropagateDimensions();
                }

                mDisplayedImageCount = 0;

                // The roundedness value applies only when DrawRoundedCorners is on. It is scaled
                // as hundredths of an inch by dpi.X and set to zero when ReportSettings turns
                // corner rounding off. Example: 10 at 300 dpi gives (10/100)×300 = 30 px radius.
                int cornerRounding = DrawRoundedCorners ? ZalneDor.GetIniInt("defaults", "DisplayPhotoCornerRoundedness", 0) : 0;
                cornerRounding = ReportSettings.Get().ApplyCornerRounding ? (int)((cornerRounding / 100.0f) * (dpi.X)) : 0;

                int curIndex = mFirstRenderedSliceIndex;
                // Cluster bounds in device pixels, from layout inches times dpi. Example: X 1 and
                // Width 4 at 300 dpi give a left edge of 300 and a width of 1200.
                Rectangle destRect = new Rectangle((int)(dpi.X * X), (int)(dpi.Y * Y), (int)(dpi.X * Width), (int)(dpi.Y * Height));
                float itemY = 0;

                Rectangle bgRect = new Rectangle(destRect.Location, destRect.Size);
                // Inflate grows every side by the given amount, so the fill reaches overflow×2×DPI
                // pixels beyond each edge. It uses the cluster's DPI property, not the dpi
                // argument. Example: overflow 0.1 and DPI 96 give 19 px per side.
                bgRect.Inflate((int)(mBGColorOverflow * 2 * DPI), (int)(mBGColorOverflow * 2 * DPI));

                SolidBrush cbbr = null;

                if (g != null) {
                    cbbr = new SolidBrush(mBGColor);
                    g.FillRectangle(cbbr, bgRect);
                }

                // lastIndex starts at the start index. If no item is placed, the next cluster
                // continues at start + 1 and the final count is 1.
                int lastIndex = curIndex;

                List<ReportImageClusterItem> imgList = ImageList;
                if (imgList != null && imgList.Count > 0) {
                    // In RowCol layout, the cell size is recomputed on every draw from the current
                    // Width, Height and grid, overriding any ViewFrame value.
                    if (mLayoutStyle == ImageClusterLayoutStyle.RowCol)
                        mViewFrameSize = new SizeF(Width / mViewRowsCols.Width, Height / mViewRowsCols.Height);
                    switch (mLayoutStyle) {
                        // Flows images at their natural size from left to right, wrapping to a new
                        // row when the next image would not fit within Width. Each row is as tall
                        // as its tallest image. Rows stop once another row of the same height
                        // would pass Height.
                        case ImageClusterLayoutStyle.FullSize:
                            float curX = 0, curY = 0;
                            while (curIndex < imgList.Count && curY < Height) {
                                float maxHeight = 0;
                                float maxWidth = 0;
                                do {
                                    // Excluded items are skipped. Inside a do-while, continue
                                    // jumps to the loop condition, so the row-fit check runs with
                                    // the widths computed so far.
                                    if (!imgList[curIndex].IsIncluded) {
                                        curIndex++;
                                        continue;
                                    }
                                    Bitmap bmp = null;
                                    Leadtools.RasterImage ltImg = null;
                                    System.Drawing.Size size = new System.Drawing.Size();
                                    int curDPI = mDPI;
                                    // For printing, GetLtImage supplies the full-resolution
                                    // Leadtools image and its own DPI. Otherwise, or when it
                                    // yields nothing, the shown bitmap is used with mDPI.
                                    if (toPrinter && imgList[curIndex].GetLtImage(out ltImg, out curDPI)) {
                                        size = new System.Drawing.Size(ltImg.Width, ltImg.Height);
                                    }
                                    else {
                                        bmp = (Bitmap)imgList[curIndex].ShownImage;
                                        curDPI = mDPI;
                                        if (bmp != null) {
                                            size = new System.Drawing.Size(bmp.Width, bmp.Height);
                                        }
                                    }

                                    Region regClip = new Region(destRect);
                                    // Image rectangle: the natural pixel size scaled by dpi over
                                    // the image's DPI. Example: an image 480 px wide at 120 DPI,
                                    // drawn at 300 dpi, is 300×480/120 = 1200 px wide.
                                    Rectangle imgRect = new Rectangle((int)(dpi.X * (X + curX)), (int)(dpi.Y * (Y + curY)), (dpi.X * size.Width / curDPI), (dpi.Y * size.Height / curDPI));
                                    // Only the FullSize layout clips to rounded corners, and the
                                    // clip is also kept within the cluster bounds.
                                    Region rounded = MakeRoundedClipRegion(imgRect, cornerRounding);
                                    regClip.Intersect(rounded);
                                    if (g != null)
                                        g.Clip = regClip;

                                    // The print image is resampled bicubically to exactly the
                                    // target rectangle before conversion, so DrawImage then maps
                                    // it pixel for pixel. The source Leadtools image is disposed
                                    // after the resize.
                                    if (toPrinter && ltImg != null) {
                                        RasterImage resized = new RasterImage(RasterMemoryFlags.Conventional, imgRect.Width, imgRect.Height,
                                            ltImg.BitsPerPixel, ltImg.Order, ltImg.ViewPerspective, null, IntPtr.Zero, 0);

                                        ResizeCommand rc = new ResizeCommand(resized, RasterSizeFlags.Bicubic);
                                        rc.Run(ltImg);

                                        bmp = (Bitmap)Leadtools.Drawing.RasterImageConverter.ConvertToImage(resized, ConvertToImageOptions.None);
                                        ltImg.Dispose();
                                    }

                                    if (bmp != null && g != null) {
                                        // When mEnhanceSettings has ImageAttributes, enhancement
                                        // is applied through them. Without them, the plain
                                        // overload draws the whole bitmap into the rectangle.
                                        if (mEnhanceSettings.Attributes == null)
                                            g.DrawImage(bmp, imgRect, new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                                        else
                                            g.DrawImage((Image)bmp, imgRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, mEnhanceSettings.Attributes);
                                    }

                                    lastIndex = curIndex;
                                    // A negative image number hides the label.
                                    if (imgList[curIndex].ImageNumber >= 0 && g != null) {
                                        string num = imgList[curIndex].ImageNumber.ToString();
                                        if (_GroupNumber >= 0)
                                            num = num + " (" + _GroupNumber .ToString() +")";
                                        // The font size is scaled from screen resolution to output
                                        // resolution. Example: 8 pt with dpi.X 300 and a screen
                                        // DPI of 96 gives 25. A result of zero or less falls back
                                        // to 6.
                                        float fontSize = mImageNumberFontSize * ((float)dpi.X / (float)_ParentPage.Parent.GetScreenDPI());
                                        if (fontSize <= 0) fontSize = 6;
                                        Font numFont = FontFactory.CreateFont(mImageNumberFontName, fontSize);
                                        SizeF numSize = g.MeasureString(num, numFont);
                                        Point numberPos = new Point(0, 0);
                                        switch (mImageNumberLocation) {
                                            case ImageClusterNumberLocation.TopLeft:
                                                numberPos = new Point(imgRect.X, imgRect.Y);
                                                break;
                                            case ImageClusterNumberLocation.TopCenter:
                                                // TopCenter centres the label on the image width
                                                // using integer halves. Example: image X 100, width
                                                // 200 and a label 30 wide give 100 + (100 − 15) =
                                                // 185.
                                                numberPos = new Point(imgRect.X + ((imgRect.Width / 2) - ((int)numSize.Width / 2)), imgRect.Y);
                                                break;
                                            case ImageClusterNumberLocation.TopRight:
                                                numberPos = new Point(imgRect.Right - (int)numSize.Width, imgRect.Y);
                                                break;
                                            case ImageClusterNumberLocation.CenterLeft:
                                                numberPos = new Point(imgRect.X, imgRect.Y + ((imgRect.Height / 2) - ((int)numSize.Height / 2)));
                                                break;
                                            case ImageClusterNumberLocation.CenterRight:
                                                numberPos = new Point(imgRect.Right - (int)numSize.Width, imgRect.Y + ((imgRect.Height / 2) - ((int)numSize.Height / 2)));
                                                break;
                                            case ImageClusterNumberLocation.BottomLeft:
                                                numberPos = new Point(imgRect.X, imgRect.Bottom - (int)numSize.Height);
                                                break;
                                            case ImageClusterNumberLocation.BottomCenter:
                                                numberPos = new Point(imgRect.X + ((imgRect.Width / 2) - ((int)numSize.Width / 2)), imgRect.Bottom - (int)numSize.Height);
                                                break;
                                            case ImageClusterNumberLocation.BottomRight:
                                                numberPos = new Point(imgRect.Right - (int)numSize.Width, imgRect.Bottom - (int)numSize.Height);
                                                break;
                                        }
                                        if (ShowImageNumberBackground)
                                            g.FillRectangle(new SolidBrush(ImageNumberBackgroundColor), numberPos.X, numberPos.Y, numSize.Width, numSize.Height);
                                        g.DrawString(num, numFont, new SolidBrush(mImageNumberColor), numberPos);
                                    }
                                    // The left annotation starts one text width in from the
                                    // image's left edge. mAnnotationLocation places it at the top,
                                    // the vertical centre or the bottom of the image. Example:
                                    // image X 100 and text 40 wide put it at 140.
                                    if (imgList[curIndex].Annotations.LeftAnnotation != "" && ShowAnnotations && g != null) {
                                        float fontSize = mAnnotationFontSize * ((float)dpi.X / (float)_ParentPage.Parent.GetScreenDPI());
                                        if (fontSize <= 0) fontSize = 6;
                                        Font aFont = FontFactory.CreateFont(mAnnotationFontName, fontSize);
                                        SizeF aSize = g.MeasureString(imgList[curIndex].Annotations.LeftAnnotation, aFont);
                                        float aX = imgRect.X + aSize.Width;
                                        float aY = imgRect.Y;
                                        if (mAnnotationLocation == ImageClusterAnnotationLocation.Center) {
                                            aY = imgRect.Y + (imgRect.Height / 2) - (aSize.Height / 2);
                                        }
                                        else if (mAnnotationLocation == ImageClusterAnnotationLocation.Bottom) {
                                            aY = imgRect.Y + imgRect.Height - aSize.Height;
                                        }
                                        if (ShowAnnotationBackground)
                                            g.FillRectangle(new SolidBrush(AnnotationBackgroundColor), aX, aY, aSize.Width, aSize.Height);
                                        g.DrawString(imgList[curIndex].Annotations.LeftAnnotation, aFont, new SolidBrush(mAnnotationColor), aX, aY);
                                    }
                                    if (imgList[curIndex].Annotations.RightAnnotation != "" && ShowAnnotations && g != null) {
                                        float fontSize = mAnnotationFontSize * ((float)dpi.X / (float)_ParentPage.Parent.GetScreenDPI());
                                        if (fontSize <= 0) fontSize = 6;
                                        Font aFont = FontFactory.CreateFont(mAnnotationFontName, fontSize);
                                        SizeF aSize = g.MeasureString(imgList[curIndex].Annotations.RightAnnotation, aFont);
                                        // The right annotation ends one text width in from the
                                        // right edge, because its left is Right − 2×width.
                                        // Example: Right 500 and text 40 wide put it at 420,
                                        // ending at 460.
                                        float aX = imgRect.Right - (aSize.Width * 2);
                                        float aY = imgRect.Y;
                                        if (mAnnotationLocation == ImageClusterAnnotationLocation.Center) {
                                            aY = imgRect.Y + (imgRect.Height / 2) - (aSize.Height / 2);
                                        }
                                        else if (mAnnotationLocation == ImageClusterAnnotationLocation.Bottom) {
                                            aY = imgRect.Y + imgRect.Height - aSize.Height;
                                        }
                                        if (ShowAnnotationBackground)
                                            g.FillRectangle(new SolidBrush(AnnotationBackgroundColor), aX, aY, aSize.Width, aSize.Height);
                                        g.DrawString(imgList[curIndex].Annotations.RightAnnotation, aFont, new SolidBrush(mAnnotationColor), aX, aY);
                                    }
                                    // The clip is reset before the rulers so that they can draw
                                    // outside the image.
                                    if (g != null)
                                        g.ResetClip();

                                    if (mRulerDrawnPerSlice && g != null) {
                                        if (mRulerLeft != null && mRulerLeft.Active) {
                                            Point p1 = new Point(imgRect.Left, imgRect.Top);
                                            Point p2 = new Point(imgRect.Left, imgRect.Bottom);
                                            mRulerLeft.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerLeft);
                                        }
                                        if (mRulerRight != null && mRulerRight.Active) {
                                            Point p1 = new Point(imgRect.Right, imgRect.Top);
                                            Point p2 = new Point(imgRect.Right, imgRect.Bottom);
                                            mRulerRight.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerRight);
                                        }
                                        if (mRulerTop != null && mRulerTop.Active) {
                                            Point p1 = new Point(imgRect.Left, imgRect.Top);
                                            Point p2 = new Point(imgRect.Right, imgRect.Top);
                                            mRulerTop.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerTop);
                                        }
                                        if (mRulerBottom != null && mRulerBottom.Active) {
                                            Point p1 = new Point(imgRect.Left, imgRect.Bottom);
                                            Point p2 = new Point(imgRect.Right, imgRect.Bottom);
                                            mRulerBottom.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerBottom);
                                        }
                                    }

                                    // Advances by the drawn width converted back to inches. The
                                    // row height tracks the tallest image seen so far in this row.
                                    float xInc = ((float)imgRect.Width) / ((float)dpi.X);
                                    maxHeight = Math.Max(maxHeight, ((float)imgRect.Height) / ((float)dpi.Y));
                                    curX += xInc;
                                    curIndex++;
                                    // Looks at the next item's width to decide whether it still
                                    // fits on this row. When printing, the DPI for that check
                                    // comes from the hi-res bitmap's horizontal resolution.
                                    if (curIndex < imgList.Count) {
                                        Bitmap nextBmp = null;
                                        if (toPrinter) {
                                            nextBmp = (Bitmap)imgList[curIndex].HiResImage;
                                            if (nextBmp != null)
                                                curDPI = (int)nextBmp.HorizontalResolution;
                                        }
                                        else {
                                            nextBmp = (Bitmap)imgList[curIndex].ShownImage;
                                        }
                                        if (nextBmp != null)
                                            maxWidth = ((float)nextBmp.Width) / ((float)curDPI);
                                    }
                                } while (curIndex < imgList.Count && (curX + maxWidth < Width));
                                curY += maxHeight;
                                curX = 0;
                                // Stops when another row as tall as the one just finished would
                                // not fit.
                                if (curY + maxHeight > Height)
                                    break;
                            }
                            break;
                        default:
                            // Fills the grid row by row, left to right, placing one included item
                            // per cell from the start index. Excluded items are skipped without
                            // using a cell, and once the list runs out the remaining cells stay
                            // empty.
                            for (int y = 0; y < mViewRowsCols.Height; y++, itemY += mViewFrameSize.Height) {
                                if (curIndex >= imgList.Count)
                                    break;
                                float curStartX = 0;
                                for (int x = 0; x < mViewRowsCols.Width; x++, curStartX += mViewFrameSize.Width) {
                                    while (curIndex < imgList.Count && !imgList[curIndex].IsIncluded)
                                        curIndex++;
                                    if (curIndex >= imgList.Count)
                                        continue;

                                    // Cell rectangle in inches, inset by half the spacing on every
                                    // side. Example: a cell width of 3 with spacing 0.2 gives a
                                    // slot starting 0.1 in, 2.8 wide.
                                    RectangleF slotFrame = new RectangleF(curStartX + mImageSpacing / 2.0f, itemY + mImageSpacing / 2.0f, mViewFrameSize.Width - mImageSpacing, mViewFrameSize.Height - mImageSpacing);
                                    Rectangle realFrame = new Rectangle((int)(dpi.X * (X + slotFrame.X)), (int)(dpi.Y * (Y + slotFrame.Y)), (int)(slotFrame.Width * dpi.X), (int)(slotFrame.Height * dpi.Y));

                                    Region regClip = new Region(destRect);
                                    // RowCol clips to the cell intersected with the cluster
                                    // bounds, without rounded corners, so an image larger than its
                                    // cell is cropped.
                                    regClip.Intersect(realFrame);
                                    if (g != null)
                                        g.Clip = regClip;

                                    Bitmap bmp = null;
                                    Leadtools.RasterImage ltImg = null;
                                    System.Drawing.Size size = System.Drawing.Size.Empty;
                                    int curDPI = mDPI;
                                    if (toPrinter && imgList[curIndex].GetLtImage(out ltImg, out curDPI)) {
                                        size = new System.Drawing.Size(ltImg.Width, ltImg.Height);
                                    }
                                    else {
                                        bmp = (Bitmap)imgList[curIndex].ShownImage;
                                        curDPI = mDPI;
                                        if (bmp != null) {
                                            size = new System.Drawing.Size(bmp.Width, bmp.Height);
                                        }
                                    }
                                    // The image keeps its natural size from the cell's top-left
                                    // corner and is then moved by the chain-wide view offset in
                                    // inches. Example: an offset of −0.5 at 300 dpi moves it 150
                                    // px left.
                                    Rectangle destImageRect = new Rectangle(realFrame.X, realFrame.Y, dpi.X * size.Width / curDPI, dpi.Y * size.Height / curDPI);
                                    destImageRect.Offset((int)(mViewOffset.X * dpi.X), (int)(mViewOffset.Y * dpi.Y));

                                    // Print images are resized to the destination size. Here the
                                    // resized Leadtools image, the source and, after drawing, the
                                    // converted bitmap are all disposed.
                                    if (toPrinter && ltImg != null) {
                                        RasterImage resized = new RasterImage(RasterMemoryFlags.Conventional, destImageRect.Width, destImageRect.Height, ltImg.BitsPerPixel, ltImg.Order, ltImg.ViewPerspective, null, IntPtr.Zero, 0);

                                        ResizeCommand rc = new ResizeCommand(resized, RasterSizeFlags.Bicubic);
                                        rc.Run(ltImg);

                                        bmp = (Bitmap)Leadtools.Drawing.RasterImageConverter.ConvertToImage(resized, ConvertToImageOptions.None);
                                        resized.Dispose();
                                        ltImg.Dispose();
                                    }

                                    if (bmp != null && g != null) {
                                        if (mEnhanceSettings.Attributes == null)
                                            g.DrawImage(bmp, destImageRect, new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                                        else
                                            g.DrawImage((Image)bmp, destImageRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, mEnhanceSettings.Attributes);
                                    }
                                    if (toPrinter && ltImg != null && bmp != null)
                                        bmp.Dispose();

                                    lastIndex = curIndex;
                                    // Labels are positioned within the visible part of the image,
                                    // which is the cell intersected with the image rectangle, so a
                                    // shifted or oversized image keeps its number and annotations
                                    // inside the cell.
                                    Rectangle safeRect = new Rectangle(realFrame.Location, realFrame.Size);
                                    safeRect.Intersect(destImageRect);
                                    if (imgList[curIndex].ImageNumber >= 0 && g != null) {
                                        string num = imgList[curIndex].ImageNumber.ToString();
                                        if (_GroupNumber >= 0)
                                            num = num + " (" + _GroupNumber.ToString() + ")";
                                        float fontSize = mImageNumberFontSize * ((float)dpi.X / (float)_ParentPage.Parent.GetScreenDPI());
                                        if (fontSize <= 0) fontSize = 6;
                                        Font numFont = FontFactory.CreateFont(mImageNumberFontName, fontSize);
                                        SizeF numSize = g.MeasureString(num, numFont);
                                        Point numberPos = new Point(0, 0);
                                        switch (mImageNumberLocation) {
                                            case ImageClusterNumberLocation.TopLeft:
                                                numberPos = new Point(safeRect.X, safeRect.Y);
                                                break;
                                            case ImageClusterNumberLocation.TopCenter:
                                                numberPos = new Point(safeRect.X + ((safeRect.Width / 2) - ((int)numSize.Width / 2)), safeRect.Y);
                                                break;
                                            case ImageClusterNumberLocation.TopRight:
                                                numberPos = new Point(safeRect.Right - (int)numSize.Width, safeRect.Y);
                                                break;
                                            case ImageClusterNumberLocation.CenterLeft:
                                                numberPos = new Point(safeRect.X, safeRect.Y + ((safeRect.Height / 2) - ((int)numSize.Height / 2)));
                                                break;
                                            case ImageClusterNumberLocation.CenterRight:
                                                numberPos = new Point(safeRect.Right - (int)numSize.Width, safeRect.Y + ((safeRect.Height / 2) - ((int)numSize.Height / 2)));
                                                break;
                                            case ImageClusterNumberLocation.BottomLeft:
                                                numberPos = new Point(safeRect.X, safeRect.Bottom - (int)numSize.Height);
                                                break;
                                            case ImageClusterNumberLocation.BottomCenter:
                                                numberPos = new Point(safeRect.X + ((safeRect.Width / 2) - ((int)numSize.Width / 2)), safeRect.Bottom - (int)numSize.Height);
                                                break;
                                            case ImageClusterNumberLocation.BottomRight:
                                                numberPos = new Point(safeRect.Right - (int)numSize.Width, safeRect.Bottom - (int)numSize.Height);
                                                break;
                                        }
                                        if (ShowImageNumberBackground)
                                            g.FillRectangle(new SolidBrush(ImageNumberBackgroundColor), numberPos.X, numberPos.Y, numSize.Width, numSize.Height);
                                        g.DrawString(num, numFont, new SolidBrush(mImageNumberColor), numberPos);
                                    }
                                    if (imgList[curIndex].Annotations.LeftAnnotation != "" && ShowAnnotations && g != null) {
                                        float fontSize = mAnnotationFontSize * ((float)dpi.X / (float)_ParentPage.Parent.GetScreenDPI());
                                        if (fontSize <= 0) fontSize = 6;
                                        Font aFont = FontFactory.CreateFont(mAnnotationFontName, fontSize);
                                        SizeF aSize = g.MeasureString(imgList[curIndex].Annotations.LeftAnnotation, aFont);
                                        float aX = safeRect.X + aSize.Width;
                                        float aY = safeRect.Y;
                                        if (mAnnotationLocation == ImageClusterAnnotationLocation.Center) {
                                            aY = safeRect.Y + (safeRect.Height / 2) - (aSize.Height / 2);
                                        }
                                        else if (mAnnotationLocation == ImageClusterAnnotationLocation.Bottom) {
                                            aY = safeRect.Y + safeRect.Height - aSize.Height;
                                        }
                                        if (ShowAnnotationBackground)
                                            g.FillRectangle(new SolidBrush(AnnotationBackgroundColor), aX, aY, aSize.Width, aSize.Height);
                                        g.DrawString(imgList[curIndex].Annotations.LeftAnnotation, aFont, new SolidBrush(mAnnotationColor), aX, aY);
                                    }
                                    if (imgList[curIndex].Annotations.RightAnnotation != "" && ShowAnnotations && g != null) {
                                        float fontSize = mAnnotationFontSize * ((float)dpi.X / (float)_ParentPage.Parent.GetScreenDPI());
                                        if (fontSize <= 0) fontSize = 6;
                                        Font aFont = FontFactory.CreateFont(mAnnotationFontName, fontSize);
                                        SizeF aSize = g.MeasureString(imgList[curIndex].Annotations.RightAnnotation, aFont);
                                        float aX = safeRect.Right - (aSize.Width * 2);
                                        float aY = safeRect.Y;
                                        if (mAnnotationLocation == ImageClusterAnnotationLocation.Center) {
                                            aY = safeRect.Y + (safeRect.Height / 2) - (aSize.Height / 2);
                                        }
                                        else if (mAnnotationLocation == ImageClusterAnnotationLocation.Bottom) {
                                            aY = safeRect.Y + safeRect.Height - aSize.Height;
                                        }
                                        if (ShowAnnotationBackground)
                                            g.FillRectangle(new SolidBrush(AnnotationBackgroundColor), aX, aY, aSize.Width, aSize.Height);
                                        g.DrawString(imgList[curIndex].Annotations.RightAnnotation, aFont, new SolidBrush(mAnnotationColor), aX, aY);
                                    }
                                    // Counts only images lying wholly inside the cluster. The
                                    // index-based count at the end of Draw replaces this value.
                                    if (destRect.Contains(destImageRect))
                                        mDisplayedImageCount++;
                                    if (g != null)
                                        g.ResetClip();

                                    if (mRulerDrawnPerSlice && g != null) {
                                        if (mRulerLeft != null && mRulerLeft.Active) {
                                            Point p1 = new Point(realFrame.Left, realFrame.Top);
                                            Point p2 = new Point(realFrame.Left, realFrame.Bottom);
                                            mRulerLeft.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerLeft);
                                        }
                                        if (mRulerRight != null && mRulerRight.Active) {
                                            Point p1 = new Point(realFrame.Right, realFrame.Top);
                                            Point p2 = new Point(realFrame.Right, realFrame.Bottom);
                                            mRulerRight.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerRight);
                                        }
                                        if (mRulerTop != null && mRulerTop.Active) {
                                            Point p1 = new Point(realFrame.Left, realFrame.Top);
                                            Point p2 = new Point(realFrame.Right, realFrame.Top);
                                            mRulerTop.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerTop);
                                        }
                                        if (mRulerBottom != null && mRulerBottom.Active) {
                                            Point p1 = new Point(realFrame.Left, realFrame.Bottom);
                                            Point p2 = new Point(realFrame.Right, realFrame.Bottom);
                                            mRulerBottom.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerBottom);
                                        }
                                    }
                                    curIndex++;
                                }
                            }
                            break;
                    }

                    // Whole-cluster rulers. Left and right are passed from bottom to top; top and
                    // bottom from left to right.
                    if (!mRulerDrawnPerSlice && g != null) {
                        if (mRulerLeft != null && mRulerLeft.Active) {
                            Point p1 = new Point(destRect.Left, destRect.Top);
                            Point p2 = new Point(destRect.Left, destRect.Bottom);
                            mRulerLeft.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p2, p1, mRulerLeft);
                        }
                        if (mRulerRight != null && mRulerRight.Active) {
                            Point p1 = new Point(destRect.Right, destRect.Top);
                            Point p2 = new Point(destRect.Right, destRect.Bottom);
                            mRulerRight.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p2, p1, mRulerRight);
                        }
                        if (mRulerTop != null && mRulerTop.Active) {
                            Point p1 = new Point(destRect.Left, destRect.Top);
                            Point p2 = new Point(destRect.Right, destRect.Top);
                            mRulerTop.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerTop);
                        }
                        if (mRulerBottom != null && mRulerBottom.Active) {
                            Point p1 = new Point(destRect.Left, destRect.Bottom);
                            Point p2 = new Point(destRect.Right, destRect.Bottom);
                            mRulerBottom.DrawTickRuler(g, dpi.X, Parent.Parent.GetScreenDPI(), p1, p2, mRulerBottom);
                        }
                    }
                }
                else if (g != null) {
                    // Empty or unresolved list: when painting, a dashed grey frame with a centred
                    // "NO IMAGES" is drawn. The font size is 24 × DPI / page DPI in integer math,
                    // e.g. 24×96/96 = 24, and a result of 0 becomes 6.
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    int numFontSize = 24 * DPI / Parent.DPI;
                    if (numFontSize <= 0) numFontSize = 6;
                    g.DrawString("NO IMAGES", FontFactory.CreateFont("Arial", (float)numFontSize), Brushes.Gray, new RectangleF(DPI * X, DPI * Y, DPI * _Width, DPI * _Height), format);
                    Pen pen = new Pen(Brushes.Gray);
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    g.DrawRectangle(pen, new Rectangle((int)(DPI * X), (int)(DPI * Y), (int)(DPI * _Width), (int)(DPI * _Height)));
                }

                // Hands the next cluster the index after the last item placed here, so the chain
                // continues without repeating items.
                if (mNextCluster != null)
                    mNextCluster.SetFirstSliceIndex(lastIndex + 1);
                // The final count spans from the start index to the last item placed, including
                // excluded items skipped in between. Example: start 4 and last placed 15 give 12.
                mDisplayedImageCount = (lastIndex + 1) - mFirstRenderedSliceIndex;
                base.Draw(g, dpi, toPrinter);
            }
            catch (Exception) {

            }
        }

        /// <summary>
        /// Builds the right-click menu and remembers the page unit for the property dialog opened
        /// later. The Split submenu offers copying the whole page layout or excluding non-group
        /// images, and it is disabled after one split.
        /// </summary>
        internal override ContextMenu GetContextMenu(PageUnit unit) {
            this.mUsedUnits = unit;

            ContextMenu menu = new ContextMenu();

            MenuItem locked = new MenuItem("Locked");
            if (Locked)
                locked.Checked = true;
            locked.Click += new EventHandler(mnuLocked_Click);
            menu.MenuItems.Add(locked);
            menu.MenuItems.Add("-");

            MenuItem split = new MenuItem("Split");
            if (_HasSplit) {
                split.Enabled = false;
            }
            else {
                MenuItem copyLayout = new MenuItem("Copy entire page layout");
                copyLayout.Click += new EventHandler(mnuSplit_Click);
                split.MenuItems.Add(copyLayout);
                MenuItem includeImgs = new MenuItem("Exclude non-group images");
                includeImgs.Click += new EventHandler(mnuSplitNoImages_Click);
                split.MenuItems.Add(includeImgs);
            }
            menu.MenuItems.Add(split); ;
            menu.MenuItems.Add("-");

            MenuItem startslice = new MenuItem("Pick Starting Slice");
            List<ReportImageClusterItem> imageList = ImageList;
            if (imageList != null) {
                // Entries are numbered from 1. The tag carries that number, and
                // mnuPickStartItem_Click subtracts 1 to get the list index.
                for (int i = 1; i <= imageList.Count; i++) {
                    MenuItem img = new MenuItem(i.ToString());
                    img.Tag = i;
                    img.Click += new EventHandler(mnuPickStartItem_Click);
                    startslice.MenuItems.Add(img);
                }
            }
            menu.MenuItems.Add(startslice); ;

            MenuItem pick = new MenuItem("Pick Slices...");
            menu.MenuItems.Add(pick);
            pick.Click += new EventHandler(mnuPick_Click);

            MenuItem reverse = new MenuItem("Reverse Slice Order");
            if (_ReverseOrder)
                reverse.Checked = true;
            reverse.Click += new EventHandler(mnuReverse_Click);
            menu.MenuItems.Add(reverse);

            MenuItem enhance = new MenuItem("Enhance...");
            enhance.Click += new EventHandler(mnuEnhance_Click);
            // Enhance is disabled while the enhance dialog is already open.
            if (_ParentPage.Parent.EnhanceDialogOpen())
                enhance.Enabled = false;
            menu.MenuItems.Add(enhance);
            menu.MenuItems.Add("-");

            // Each image-type entry sets Misario3DType to a new entry of its type and marks the
            // page dirty. No entry is checked to show the current type.
            MenuItem image3DType = new MenuItem("Image Type");
            menu.MenuItems.Add(image3DType);
            MenuItem sections = new MenuItem(new Veltalor3DImageTypeEntry(Veltalor3DImageType.XRAY_SECTIONS).ToString());
            sections.Click += new EventHandler(mnuCrossSect_Click);
            image3DType.MenuItems.Add(sections);
            MenuItem xsL = new MenuItem(new Veltalor3DImageTypeEntry(Veltalor3DImageType.XRAY_SECTIONS_L).ToString());
            xsL.Click += new EventHandler(mnuSectionsL_Click);
            image3DType.MenuItems.Add(xsL);
            MenuItem xsR = new MenuItem(new Veltalor3DImageTypeEntry(Veltalor3DImageType.XRAY_SECTIONS_R).ToString());
            xsR.Click += new EventHandler(mnuSectionsR_Click);
            image3DType.MenuItems.Add(xsR);
            menu.MenuItems.Add("-");

            MenuItem delete = new MenuItem("Delete");
            delete.Click += new EventHandler(mnuDelete_Click);
            menu.MenuItems.Add(delete);
            menu.MenuItems.Add("-");

            MenuItem properties = new MenuItem("Properties");
            properties.Click += new EventHandler(mnuProps_Click);
            menu.MenuItems.Add(properties);

            return menu;
        }

        /// <summary>
        /// Toggles relative to this cluster's flag and applies the new flag, without reordering, to
        /// every cluster in the chain from the head. The dirty page leads to a redraw, where Draw
        /// applies the order.
        /// </summary>
        private void mnuReverse_Click(object sender, EventArgs e) {
            bool isReversed = !this._ReverseOrder;
            ReportImageCluster cluster = PrevCluster;
            if (cluster == null)
                cluster = this;
            while (cluster.PrevCluster != null)
                cluster = cluster.PrevCluster;
            while (cluster != null) {
                cluster.SetReverseSliceOrder(isReversed, false);
                cluster = cluster.NextCluster;
            }
            _ParentPage.IsDirty = true;
        }

        private void mnuLocked_Click(object sender, System.EventArgs e) {
            Locked = !Locked;
        }

        private void mnuDelete_Click(object sender, System.EventArgs e) {
            this._ParentPage.RemoveReportObject(this);
            _ParentPage.IsDirty = true;
        }

        /// <summary>
        /// The tag is a 1-based position, so choosing 3 sets the start index to 2.
        /// </summary>
        private void mnuPickStartItem_Click(object sender, EventArgs e) {
            mFirstRenderedSliceIndex = ((int)((MenuItem)sender).Tag) - 1;
            this.Parent.IsDirty = true;
        }

        /// <summary>
        /// Opens a modal picker listing every item with its index. The page is marked dirty after
        /// the picker closes, and also when the list is null.
        /// </summary>
        private void mnuPick_Click(object sender, EventArgs e) {
            List<ReportImageClusterItem> imageList = ImageList;
            if (imageList != null) {
                ClusterItemPickerDialog pickerDlg = new ClusterItemPickerDialog();
                for (int i = 0; i < imageList.Count; i++)
                    pickerDlg.AddClusterItem(imageList[i], i);
                pickerDlg.ShowDialog();
            }
            _ParentPage.IsDirty = true;
        }

        private void mnuSectionsR_Click(object sender, EventArgs e) {
            this.Misario3DType = new Veltalor3DImageTypeEntry(Veltalor3DImageType.XRAY_SECTIONS_R);
            _ParentPage.IsDirty = true;
        }

        private void mnuSectionsL_Click(object sender, EventArgs e) {
            this.Misario3DType = new Veltalor3DImageTypeEntry(Veltalor3DImageType.XRAY_SECTIONS_L);
            _ParentPage.IsDirty = true;
        }

        private void mnuCrossSect_Click(object sender, EventArgs e) {
            this.Misario3DType = new Veltalor3DImageTypeEntry(Veltalor3DImageType.XRAY_SECTIONS);
            _ParentPage.IsDirty = true;
        }

        private Timer propTimer = null;

        /// <summary>
        /// Does nothing when the dialog manager already targets this cluster, or when a dialog or a
        /// pending timer exists. Otherwise it starts a 100 ms timer, so the dialog is created in
        /// propTimer_Tick after this handler has returned.
        /// </summary>
        private void mnuProps_Click(object sender, System.EventArgs e) {
            if (ReportControl.PropDialogManager.TargetObject == this)
                return;

            if (_PropDialog == null && propTimer == null) {
                propTimer = new Timer();
                propTimer.Interval = 100;
                propTimer.Tick += new EventHandler(propTimer_Tick);
                propTimer.Enabled = true;
            }
        }

        internal override void ShowProperties() {
            mnuProps_Click(null, null);
        }

        /// <summary>
        /// Fires once: the timer is stopped and dropped first, so a later Properties click can
        /// start a new one. An undo snapshot of this cluster is taken before the modeless dialog is
        /// shown.
        /// </summary>
        private void propTimer_Tick(object sender, EventArgs e) {
            propTimer.Enabled = false;
            propTimer = null;

            ReportImageClusterPropDialog propDialog = new ReportImageClusterPropDialog(mUsedUnits);
            propDialog.Location = _ParentPage.Parent.DialogPlacementUpperLeft();
            propDialog.SetTarget(this);
            propDialog.Disposed += new EventHandler(propDlg_Disposed);
            _PropDialog = propDialog;
            ReportControl.PropDialogManager.SetShownPropDialog(_PropDialog, this);
            ReportControl.UndoRedoManager.TakeSnapshot(this);
            propDialog.Show();
        }

        /// <summary>
        /// Clearing the reference lets mnuProps_Click open a dialog again once this one is gone.
        /// </summary>
        private void propDlg_Disposed(object sender, EventArgs e) {
            _PropDialog = null;
        }

        private void mnuEnhance_Click(object sender, EventArgs e) {
            _ParentPage.Parent.OpenImageEnhanceDialog();
        }

        /// <summary>
        /// "Copy entire page layout" passes true and keeps every object; "Exclude non-group images"
        /// passes false.
        /// </summary>
        private void mnuSplit_Click(object sender, System.EventArgs e) {
            SplitCluster(true);
        }

        private void mnuSplitNoImages_Click(object sender, System.EventArgs e) {
            SplitCluster(false);
        }

        /// <summary>
        /// Creates enough extra pages for the whole list at the current per-page count. Each is a
        /// copy of this page whose clusters continue the chain of the clusters before them. A prior
        /// Draw must have set mDisplayedImageCount; with no count, it returns without changes.
        /// Example: 25 items with 12 shown give 25/12 = 2, remainder 1, so 3 pages in all and 2 new
        /// ones.
        /// </summary>
        private void SplitCluster(bool includeAllImages) {
            List<ReportImageClusterItem> imageList = ImageList;

            if (mDisplayedImageCount <= 0)
                return;

            _HasSplit = true;

            int splits = (imageList.Count / mDisplayedImageCount);
            if (imageList.Count % mDisplayedImageCount > 0)
                splits++;

            ReportImageCluster[] allClusters = _ParentPage.GetImageClusterObjects();

            // When non-group images are excluded, embedded images (those not from a file) and
            // annotation objects are listed here and left off the new pages.
            List<ReportObjectBase> imageExistsList = new List<ReportObjectBase>();

            if (!includeAllImages) {
                ReportImage[] images = _ParentPage.GetImageObjects();
                foreach (ReportImage image in images) {
                    if (!image.ImageFromFile)
                        imageExistsList.Add(image);
                }
                ReportObjectBase[] anns = _ParentPage.GetAnnotationObjects();
                foreach (ReportObjectBase ann in anns)
                    imageExistsList.Add(ann);
            }

            // i starts at 1 because the current page already holds the first part of the list.
            for (int i = 1; i < splits; i++) {
                Guid newSetGuid = new Guid();
                
                ReportPage newPage = new ReportPage(_ParentPage.Parent);
                newPage.PageWidth = _ParentPage.PageWidth;
                newPage.PageHeight = _ParentPage.PageHeight;
                newPage.DPI = _ParentPage.DPI;
                newPage.SetPageSettings(_ParentPage.GetPageSettings(), false);

                ReportObjectBase[] allObjects = _ParentPage.GetAllObjects();
                foreach (ReportObjectBase rpObj in allObjects) {

                    // Clusters are handled separately below. Other objects are copied when they
                    // are ReportImage objects, when all images are included, or when they are not
                    // marked DeleteOnGroupSplit.
                    if (rpObj.GetType() != typeof(ReportImageCluster) && !imageExistsList.Contains(rpObj)) {
                        if (rpObj.GetType() == typeof(ReportImage) || includeAllImages || !rpObj.DeleteOnGroupSplit) {
                            ReportObjectBase newObj = rpObj.MakeCopy();
                            newPage.AddReportObject(newObj);
                            if (rpObj.GetType() == typeof(ReportImage)) {
                                foreach (ReportImageCluster ric in allClusters) {
                                    if (((ReportImage)rpObj).ImageSetID.Equals(ric.ImageSetID)) {
                                        ((ReportImage)newObj).ImageSetID = ric.ImageSetID;
                                    }
                                }
                            }
                        }
                    }
                }

                // Each cluster on the page, or the copy made for the previous new page, gets a
                // copy on this new page that follows it in the chain. The copy replaces it in
                // allClusters, so the next new page chains from the newest copy.
                for (int j = 0; j < allClusters.Length; j++) {
                    ReportImageCluster clObj = allClusters[j];
                    // Unlocking the source before MakeCopy makes the copy unlocked too, so
                    // PropagateDimensions leaves the new cluster's geometry alone.
                    clObj.LockDimensionsToBaseCluster = false;
                    ReportImageCluster newCluster = (ReportImageCluster)clObj.MakeCopy();
                    // The copy's own list is dropped and its items come through the link. The link
                    // points at the cluster owning the list, not at an intermediate linked
                    // cluster.
                    newCluster.ImageList = null;
                    if (clObj.LinkedImageCluster == null)
                        newCluster.LinkedImageClusterID = clObj.ID;
                    else
                        newCluster.LinkedImageClusterID = clObj.LinkedImageClusterID;
                    newCluster.ImageSetID = newSetGuid;
                    newCluster.PrevCluster = clObj;
                    clObj.NextCluster = newCluster;
                    allClusters[j] = newCluster;

                    newPage.AddReportObject(newCluster);

                    // When images are excluded, the new cluster is stretched upward into the space
                    // freed above it, keeping its bottom edge fixed.
                    if (!includeAllImages) {
                        if (newPage.GetAllObjects().Length > 1) {
                            float y = newCluster.Y;
                            bool keepGoing = true;
                            // Moves a probe top edge up in steps of 0.1 until a cluster-sized
                            // rectangle starting there contains a bottom corner of another object,
                            // or until the top margin (at least 0.25) is reached. Example: Y 5 and
                            // Height 4 (bottom 9), stopping at y = 3, give Y 3.25 and Height 9 − 3
                            // − 0.25 = 5.75.
                            while (keepGoing) {
                                y -= 0.1f;

                                RectangleF curRect = new RectangleF(newCluster.X, y, newCluster.Width, newCluster.Height);
                                foreach (ReportObjectBase rObj in newPage.GetAllObjects()) {
                                    if (rObj != newCluster) {
                                        PointF p1 = new PointF(rObj.X, rObj.Y + rObj.Height);
                                        PointF p2 = new PointF(rObj.X + rObj.Width, rObj.Y + rObj.Height);
                                        if (curRect.Contains(p1) || curRect.Contains(p2)) {
                                            keepGoing = false;
                                            break;
                                        }
                                    }
                                }
                                if (y < Math.Max(newPage.GetPageSettings().MarginTop, .25f)) {
                                    y = Math.Max(newPage.GetPageSettings().MarginTop, .25f);
                                    keepGoing = false;
                                }
                            }
                            float height = (newCluster.Y + newCluster.Height);
                            newCluster.Y = y + 0.25f;
                            newCluster.Height = height - y - 0.25f;
                        }
                        else {
                            // With nothing else on the new page, the cluster moves up to the top
                            // margin, at least 0.25, and keeps its bottom edge.
                            float bottom = newCluster.Y + newCluster.Height;
                            newCluster.Y = Math.Max(newPage.GetPageSettings().MarginTop, .25f);
                            newCluster.Height = bottom - newCluster.Y;
                        }
                    }
                }

                // Each new page is inserted right after the ones before it, following the current
                // page.
                _ParentPage.Parent.InsertPage(newPage, _ParentPage.PageNumber + i);
            }
            _ParentPage.Parent.UpdateLayout();
            _ParentPage.Parent.Invalidate();
        }

        /// <summary>
        /// Writes the display settings as child elements of the object's element; chain links, the
        /// start index and image data are written only by ExportToXml. RowCol layout adds rows,
        /// columns and the auto-adjust flag, and LockDimensions is written for both styles.
        /// </summary>
        public override void SaveToXml(ref XmlElement objElement)
        {
            base.SaveToXml(ref objElement);

            if (_SetID != Guid.Empty) {
                XmlAttribute setXA = objElement.OwnerDocument.CreateAttribute("SetID");
                setXA.Value = _SetID.ToString();
                objElement.Attributes.Append(setXA);
            }

            XmlElement borderElem = objElement.OwnerDocument.CreateElement("ShowBorder");
            XmlAttribute valueAttr = objElement.OwnerDocument.CreateAttribute("Value");
            if (mShowBorder)
                valueAttr.Value = "true";
            else
                valueAttr.Value = "false";
            borderElem.Attributes.Append(valueAttr);
            objElement.AppendChild(borderElem);

            if (mCurrent3DImageType != null) {
                XmlElement xe3DType = objElement.OwnerDocument.CreateElement("Misario3DImage");
                XmlAttribute xa3DDesc = objElement.OwnerDocument.CreateAttribute("Descriptor");
                xa3DDesc.Value = mCurrent3DImageType.ImageDescriptor;
                xe3DType.Attributes.Append(xa3DDesc);
                XmlAttribute xa3DValue = objElement.OwnerDocument.CreateAttribute("Type");
                xa3DValue.Value = ((int)mCurrent3DImageType.Type).ToString();
                xe3DType.Attributes.Append(xa3DValue);
                objElement.AppendChild(xe3DType);
            }

            XmlElement layoutElem = objElement.OwnerDocument.CreateElement("Layout");
            XmlAttribute layoutStyleAttr = objElement.OwnerDocument.CreateAttribute("LayoutStyle");
            if (mLayoutStyle == ImageClusterLayoutStyle.FullSize) {
                layoutStyleAttr.Value = "FullSize";
                layoutElem.Attributes.Append(layoutStyleAttr);
            }
            else {
                layoutStyleAttr.Value = "RowCol";
                layoutElem.Attributes.Append(layoutStyleAttr);
                XmlAttribute rowAttr = objElement.OwnerDocument.CreateAttribute("Rows");
                // Rows come from the Size's Height and columns from its Width.
                rowAttr.Value = mViewRowsCols.Height.ToString();
                layoutElem.Attributes.Append(rowAttr);
                XmlAttribute colAttr = objElement.OwnerDocument.CreateAttribute("Cols");
                colAttr.Value = mViewRowsCols.Width.ToString();
                layoutElem.Attributes.Append(colAttr);
                XmlAttribute autoAttr = objElement.OwnerDocument.CreateAttribute("AutoAdjust");
                autoAttr.Value = mAutoAdjustRowCols.ToString();
                layoutElem.Attributes.Append(autoAttr);

            }
            if (this.LockDimensionsToBaseCluster)
                layoutElem.SetAttribute("LockDimensions", "true");
            else
                layoutElem.SetAttribute("LockDimensions", "false");
            objElement.AppendChild(layoutElem);

            XmlElement spacingElem = objElement.OwnerDocument.CreateElement("Spacing");
            XmlAttribute spacingAttr = objElement.OwnerDocument.CreateAttribute("Value");
            spacingAttr.Value = mImageSpacing.ToString();
            spacingElem.Attributes.Append(spacingAttr);
            objElement.AppendChild(spacingElem);

            XmlElement sliceNumbersElem = objElement.OwnerDocument.CreateElement("SliceNumbers");
            XmlAttribute colorAttr = objElement.OwnerDocument.CreateAttribute("Color");
            // Colours are stored as signed ARGB integers.
            colorAttr.Value = mImageNumberColor.ToArgb().ToString();
            sliceNumbersElem.Attributes.Append(colorAttr);
            XmlAttribute fontNameAttr = objElement.OwnerDocument.CreateAttribute("FontName");
            fontNameAttr.Value = mImageNumberFontName;
            sliceNumbersElem.Attributes.Append(fontNameAttr);
            XmlAttribute fontSizeAttr = objElement.OwnerDocument.CreateAttribute("FontSize");
            fontSizeAttr.Value = mImageNumberFontSize.ToString();
            sliceNumbersElem.Attributes.Append(fontSizeAttr);
            XmlAttribute locationAttr = objElement.OwnerDocument.CreateAttribute("Location");
            switch (mImageNumberLocation) {
                case ImageClusterNumberLocation.TopLeft:
                    locationAttr.Value = "TopLeft";
                    break;
                case ImageClusterNumberLocation.TopCenter:
                    locationAttr.Value = "TopCenter";
                    break;
                case ImageClusterNumberLocation.TopRight:
                    locationAttr.Value = "TopRight";
                    break;
                case ImageClusterNumberLocation.CenterLeft:
                    locationAttr.Value = "CenterLeft";
                    break;
                case ImageClusterNumberLocation.CenterRight:
                    locationAttr.Value = "CenterRight";
                    break;
                case ImageClusterNumberLocation.BottomLeft:
                    locationAttr.Value = "BottomLeft";
                    break;
                case ImageClusterNumberLocation.BottomCenter:
                    locationAttr.Value = "BottomCenter";
                    break;
                case ImageClusterNumberLocation.BottomRight:
                    locationAttr.Value = "BottomRight";
                    break;
            }
            sliceNumbersElem.Attributes.Append(locationAttr);
            XmlAttribute numBGAttr = objElement.OwnerDocument.CreateAttribute("ShowBackground");
            if (ShowImageNumberBackground)
                numBGAttr.Value = "true";
            else
                numBGAttr.Value = "false";
            sliceNumbersElem.Attributes.Append(numBGAttr);
            XmlAttribute numBGColor = objElement.OwnerDocument.CreateAttribute("BackgroundColor");
            numBGColor.Value = ImageNumberBackgroundColor.ToArgb().ToString();
            sliceNumbersElem.Attributes.Append(numBGColor);
            objElement.AppendChild(sliceNumbersElem);

            XmlElement annotationsElem = objElement.OwnerDocument.CreateElement("Annotations");
            XmlAttribute showAnnAttr = objElement.OwnerDocument.CreateAttribute("Show");
            if (ShowAnnotations)
                showAnnAttr.Value = "true";
            else
                showAnnAttr.Value = "false";
            annotationsElem.Attributes.Append(showAnnAttr);
            XmlAttribute colorAnnAttr = objElement.OwnerDocument.CreateAttribute("Color");
            colorAnnAttr.Value = mAnnotationColor.ToArgb().ToString();
            annotationsElem.Attributes.Append(colorAnnAttr);
            XmlAttribute fontNameAnnAttr = objElement.OwnerDocument.CreateAttribute("FontName");
            fontNameAnnAttr.Value = mAnnotationFontName;
            annotationsElem.Attributes.Append(fontNameAnnAttr);
            XmlAttribute fontSizeAnnAttr = objElement.OwnerDocument.CreateAttribute("FontSize");
            fontSizeAnnAttr.Value = mAnnotationFontSize.ToString();
            annotationsElem.Attributes.Append(fontSizeAnnAttr);
            XmlAttribute locationAnnAttr = objElement.OwnerDocument.CreateAttribute("Location");
            switch (mAnnotationLocation) {
                case ImageClusterAnnotationLocation.Top:
                    locationAnnAttr.Value = "Top";
                    break;
                case ImageClusterAnnotationLocation.Center:
                    locationAnnAttr.Value = "Center";
                    break;
                case ImageClusterAnnotationLocation.Bottom:
                    locationAnnAttr.Value = "Bottom";
                    break;
            }
            annotationsElem.Attributes.Append(locationAnnAttr);
            XmlAttribute annBGAttr = objElement.OwnerDocument.CreateAttribute("ShowBackground");
            if (ShowAnnotationBackground)
                annBGAttr.Value = "true";
            else
                annBGAttr.Value = "false";
            annotationsElem.Attributes.Append(annBGAttr);
            XmlAttribute annBGColor = objElement.OwnerDocument.CreateAttribute("BackgroundColor");
            annBGColor.Value = AnnotationBackgroundColor.ToArgb().ToString();
            annotationsElem.Attributes.Append(annBGColor);
            objElement.AppendChild(annotationsElem);

            XmlElement bgColorElem = objElement.OwnerDocument.CreateElement("BackgroundColor");
            XmlAttribute colorBGAttr = objElement.OwnerDocument.CreateAttribute("Color");
            colorBGAttr.Value = mBGColor.ToArgb().ToString();
            bgColorElem.Attributes.Append(colorBGAttr);
            XmlAttribute bgOverflowAttr = objElement.OwnerDocument.CreateAttribute("BorderSize");
            bgOverflowAttr.Value = mBGColorOverflow.ToString();
            bgColorElem.Attributes.Append(bgOverflowAttr);
            objElement.AppendChild(bgColorElem);

            XmlElement drawRulerElem = objElement.OwnerDocument.CreateElement("RulersPerSlice");
            XmlAttribute valueDrawRulerAttr = objElement.OwnerDocument.CreateAttribute("Value");
            if (DrawRulersPerSlice)
                valueDrawRulerAttr.Value = "true";
            else
                valueDrawRulerAttr.Value = "false";
            drawRulerElem.Attributes.Append(valueDrawRulerAttr);
            objElement.AppendChild(drawRulerElem);

            // Each side's ruler settings serialise themselves, and LoadFromXml sorts them back by
            // their stored location.
            objElement.AppendChild(mRulerLeft.SaveToXml(objElement.OwnerDocument));
            objElement.AppendChild(mRulerRight.SaveToXml(objElement.OwnerDocument));
            objElement.AppendChild(mRulerTop.SaveToXml(objElement.OwnerDocument));
            objElement.AppendChild(mRulerBottom.SaveToXml(objElement.OwnerDocument));
        }

        /// <summary>
        /// Every element and attribute is optional, and a missing one leaves the current value.
        /// Numbers that fail to parse become 0. For colours that gives Color.FromArgb(0), which is
        /// fully transparent black.
        /// </summary>
        public override void LoadFromXml(XmlElement objElement, int fileFormat) {
            base.LoadFromXml(objElement, fileFormat);

            XmlAttribute setXA = objElement.Attributes["SetID"];
            if (setXA != null) {
                _SetID = new Guid(setXA.Value);
            }

            XmlElement bgColorElement = (XmlElement)objElement["BackgroundColor"];
            if (bgColorElement != null) {
                XmlAttribute colorBGAttr = bgColorElement.Attributes["Color"];
                if (colorBGAttr != null) {
                    int color;
                    int.TryParse(colorBGAttr.Value, out color);
                    mBGColor = Color.FromArgb(color);
                }
                XmlAttribute bgOverflowAttr = bgColorElement.Attributes["BorderSize"];
                if (bgOverflowAttr != null) {
                    float.TryParse(bgOverflowAttr.Value, out mBGColorOverflow);
                }
            }

            XmlElement shBorderElement = (XmlElement)objElement["ShowBorder"];
            if (shBorderElement != null) {
                XmlAttribute valueAttr = shBorderElement.Attributes["Value"];
                if (valueAttr != null) {
                    // Compared case-sensitively, so only exactly "true" turns the border on.
                    if (valueAttr.Value == "true")
                        mShowBorder = true;
                    else
                        mShowBorder = false;
                }
            }

            // Only the Type attribute is read back. A missing attribute or an unparsable value
            // gives type 0.
            XmlElement image3DElem = (XmlElement)objElement["Misario3DImage"];
            if (image3DElem != null) {
                Veltalor3DImageTypeEntry type = new Veltalor3DImageTypeEntry();
                XmlAttribute xa = image3DElem.Attributes["Type"];
                if (xa != null) {
                    int val;
                    int.TryParse(xa.Value, out val);
                    type.Type = (Veltalor3DImageType)val;
                }
                this.mCurrent3DImageType = type;
            }

            XmlElement layoutElem = (XmlElement)objElement["Layout"];
            if (layoutElem != null) {
                XmlAttribute layoutStyleAttr = layoutElem.Attributes["LayoutStyle"];
                if (layoutStyleAttr != null) {
                    // Any style other than "RowCol" means FullSize. Rows and columns default to 1
                    // when their attributes are absent, and SetRowCol is applied before the
                    // auto-adjust flag is read.
                    if (layoutStyleAttr.Value == "RowCol") {
                        this.LayoutStyle = ImageClusterLayoutStyle.RowCol;
                        int rows = 1, cols = 1;
                        XmlAttribute rowsAttr = layoutElem.Attributes["Rows"];
                        if (rowsAttr != null) {
                            int.TryParse(rowsAttr.Value, out rows);
                        }
                        XmlAttribute colsAttr = layoutElem.Attributes["Cols"];
                        if (colsAttr != null) {
                            int.TryParse(colsAttr.Value, out cols);
                        }
                        SetRowCol(rows, cols);
                        XmlAttribute autoAdjustAttr = layoutElem.Attributes["AutoAdjust"];
                        if (autoAdjustAttr != null) {
                            bool.TryParse(autoAdjustAttr.Value, out mAutoAdjustRowCols);
                        }
                    }
                    else
                        LayoutStyle = ImageClusterLayoutStyle.FullSize;
                }
                // GetAttribute returns an empty string for a missing attribute, so only an
                // explicit "false", in any case, unlocks the dimensions.
                string lockDims = layoutElem.GetAttribute("LockDimensions");
                if (lockDims.ToLower() == "false")
                    this.LockDimensionsToBaseCluster = false;
                else
                    this.LockDimensionsToBaseCluster = true;
            }

            XmlElement spacingElem = (XmlElement)objElement["Spacing"];
            if (spacingElem != null) {
                XmlAttribute valueAttr = spacingElem.Attributes["Value"];
                if (valueAttr != null) {
                    float.TryParse(valueAttr.Value, out mImageSpacing);
                }
            }

            XmlElement sliceNumbersElem = (XmlElement)objElement["SliceNumbers"];
            if (sliceNumbersElem != null) {
                XmlAttribute colorAttr = sliceNumbersElem.Attributes["Color"];
                if (colorAttr != null) {
                    int colorInt;
                    int.TryParse(colorAttr.Value, out colorInt);
                    mImageNumberColor = Color.FromArgb(colorInt);
                }
                XmlAttribute fontNameAttr = sliceNumbersElem.Attributes["FontName"];
                if (fontNameAttr != null) {
                    mImageNumberFontName = fontNameAttr.Value;
                }
                XmlAttribute fontSizeAttr = sliceNumbersElem.Attributes["FontSize"];
                if (fontSizeAttr != null) {
                    float.TryParse(fontSizeAttr.Value, out mImageNumberFontSize);
                }
                XmlAttribute locationAttr = sliceNumbersElem.Attributes["Location"];
                if (locationAttr != null) {
                    switch (locationAttr.Value) {
                        case "TopLeft":
                            mImageNumberLocation = ImageClusterNumberLocation.TopLeft;
                            break;
                        case "TopCenter":
                            mImageNumberLocation = ImageClusterNumberLocation.TopCenter;
                            break;
                        case "TopRight":
                            mImageNumberLocation = ImageClusterNumberLocation.TopRight;
                            break;
                        case "CenterLeft":
                            mImageNumberLocation = ImageClusterNumberLocation.CenterLeft;
                            break;
                        case "CenterRight":
                            mImageNumberLocation = ImageClusterNumberLocation.CenterRight;
                            break;
                        case "BottomLeft":
                            mImageNumberLocation = ImageClusterNumberLocation.BottomLeft;
                            break;
                        case "BottomCenter":
                            mImageNumberLocation = ImageClusterNumberLocation.BottomCenter;
                            break;
                        case "BottomRight":
                            mImageNumberLocation = ImageClusterNumberLocation.BottomRight;
                            break;
                    }
                }
                XmlAttribute numBGAttr = sliceNumbersElem.Attributes["ShowBackground"];
                if (numBGAttr != null) {
                    // Here only "true" turns the background on, whereas the annotations' Show
                    // attribute is off only for "false".
                    if (numBGAttr.Value.ToLower() == "true")
                        ShowImageNumberBackground = true;
                    else
                        ShowImageNumberBackground = false;
                }
                XmlAttribute numBGColor = sliceNumbersElem.Attributes["BackgroundColor"];
                if (numBGColor != null) {
                    int val;
                    int.TryParse(numBGColor.Value, out val);
                    ImageNumberBackgroundColor = Color.FromArgb(val);
                }
            }

            XmlElement annotationsElem = (XmlElement)objElement["Annotations"];
            if (annotationsElem != null) {
                XmlAttribute showAnnAttr = annotationsElem.Attributes["Show"];
                if (showAnnAttr != null) {
                    // Only "false" hides annotations, so a missing or unexpected value shows them.
                    if (showAnnAttr.Value.ToLower() == "false")
                        ShowAnnotations = false;
                    else
                        ShowAnnotations = true;
                }
                XmlAttribute colorAnnAttr = annotationsElem.Attributes["Color"];
                if (colorAnnAttr != null) {
                    int colorInt;
                    int.TryParse(colorAnnAttr.Value, out colorInt);
                    mAnnotationColor = Color.FromArgb(colorInt);
                }
                XmlAttribute fontNameAnnAttr = annotationsElem.Attributes["FontName"];
                if (fontNameAnnAttr != null) {
                    mAnnotationFontName = fontNameAnnAttr.Value;
                }
                XmlAttribute fontSizeAnnAttr = annotationsElem.Attributes["FontSize"];
                if (fontSizeAnnAttr != null) {
                    float.TryParse(fontSizeAnnAttr.Value, out mAnnotationFontSize);
                }
                XmlAttribute locationAnnAttr = annotationsElem.Attributes["Location"];
                if (locationAnnAttr != null) {
                    switch (locationAnnAttr.Value) {
                        case "Top":
                            mAnnotationLocation = ImageClusterAnnotationLocation.Top;
                            break;
                        case "Center":
                            mAnnotationLocation = ImageClusterAnnotationLocation.Center;
                            break;
                        case "Bottom":
                            mAnnotationLocation = ImageClusterAnnotationLocation.Bottom;
                            break;
                    }
                }
                XmlAttribute annBGAttr = annotationsElem.Attributes["ShowBackground"];
                if (annBGAttr != null) {
                    if (annBGAttr.Value.ToLower() == "true")
                        ShowAnnotationBackground = true;
                    else
                        ShowAnnotationBackground = false;
                }
                XmlAttribute annBGColor = annotationsElem.Attributes["BackgroundColor"];
                if (annBGColor != null) {
                    int val;
                    int.TryParse(annBGColor.Value, out val);
                    AnnotationBackgroundColor = Color.FromArgb(val);
                }
            }

            XmlElement drawRulerElem = (XmlElement)objElement["RulersPerSlice"];
            if (drawRulerElem != null) {
                XmlAttribute valueAttr = drawRulerElem.Attributes["Value"];
                if (valueAttr != null) {
                    if (valueAttr.Value.ToLower() == "true")
                        DrawRulersPerSlice = true;
                    else
                        DrawRulersPerSlice = false;
                }
            }

            // A later RulerSettings element for the same side replaces an earlier one.
            XmlNodeList rulerSettingElems = objElement.SelectNodes("RulerSettings");
            foreach (XmlNode rs in rulerSettingElems) {
                TickRulerSettings rSettings = new TickRulerSettings();
                rSettings.LoadFromXml((XmlElement)rs);
                switch (rSettings.Location) {
                    case TickRulerLocation.Left:
                        mRulerLeft = rSettings;
                        break;
                    case TickRulerLocation.Right:
                        mRulerRight = rSettings;
                        break;
                    case TickRulerLocation.Top:
                        mRulerTop = rSettings;
                        break;
                    case TickRulerLocation.Bottom:
                        mRulerBottom = rSettings;
                        break;
                }
            }
        }

        /// <summary>
        /// Adds what a self-contained export needs beyond SaveToXml: the start index, the chain
        /// neighbour IDs, and either the linked cluster ID or every own item with its number,
        /// annotations and image data as Base64.
        /// </summary>
        public override void ExportToXml(ref XmlElement objElement) {
            base.ExportToXml(ref objElement);

            XmlElement firstIndexElem = objElement.OwnerDocument.CreateElement("FirstSliceIndex");
            XmlAttribute indexAttr = objElement.OwnerDocument.CreateAttribute("Value");
            indexAttr.Value = mFirstRenderedSliceIndex.ToString();
            firstIndexElem.Attributes.Append(indexAttr);
            objElement.AppendChild(firstIndexElem);

            if (mPrevCluster != null) {
                XmlElement prevElem = objElement.OwnerDocument.CreateElement("PreviousCluster");
                prevElem.SetAttribute("ID", mPrevCluster.ID.ToString());
                objElement.AppendChild(prevElem);
            }

            if (mNextCluster != null) {
                XmlElement nextElem = objElement.OwnerDocument.CreateElement("NextCluster");
                nextElem.SetAttribute("ID", mNextCluster.ID.ToString());
                objElement.AppendChild(nextElem);
            }

            // A linked cluster writes only the ID it links to, preferring the stored GUID over the
            // cached object. Its items are exported by the cluster that owns them.
            if (_LinkedImageClusterGuid != Guid.Empty || _LinkedImageCluster != null) {
                XmlElement linkedElem = objElement.OwnerDocument.CreateElement("LinkedCluster");
                string linkedID;
                if (_LinkedImageClusterGuid != Guid.Empty)
                    linkedID = _LinkedImageClusterGuid.ToString();
                else
                    linkedID = _LinkedImageCluster.ID.ToString();
                linkedElem.SetAttribute("ID", linkedID);
                objElement.AppendChild(linkedElem);
            }
            else {
                for (int i = 0; i < mImageItemList.Count; i++) {
                    ReportImageClusterItem aci = mImageItemList[i];
                    XmlElement imageElem = objElement.OwnerDocument.CreateElement("Image");
                    objElement.AppendChild(imageElem);
                    XmlAttribute posAttr = objElement.OwnerDocument.CreateAttribute("Index");
                    posAttr.Value = i.ToString();
                    imageElem.Attributes.Append(posAttr);
                    XmlAttribute numAttr = objElement.OwnerDocument.CreateAttribute("Number");
                    numAttr.Value = aci.ImageNumber.ToString();
                    imageElem.Attributes.Append(numAttr);
                    XmlAttribute leftAnnotationAttr = objElement.OwnerDocument.CreateAttribute("LeftAnnotation");
                    leftAnnotationAttr.Value = aci.Annotations.LeftAnnotation;
                    imageElem.Attributes.Append(leftAnnotationAttr);
                    XmlAttribute rightAnnotationAttr = objElement.OwnerDocument.CreateAttribute("RightAnnotation");
                    rightAnnotationAttr.Value = aci.Annotations.RightAnnotation;
                    imageElem.Attributes.Append(rightAnnotationAttr);
                    XmlAttribute centerAnnotationAttr = objElement.OwnerDocument.CreateAttribute("CenterAnnotation");
                    centerAnnotationAttr.Value = aci.Annotations.CenterAnnotation;
                    imageElem.Attributes.Append(centerAnnotationAttr);

                    // When a hi-res file path is set and the file exists, its raw bytes are
                    // embedded and marked HiRes. Otherwise the shown bitmap is re-encoded as JPEG
                    // and marked LoRes.
                    if (aci.HiResPath != "" && System.IO.File.Exists(aci.HiResPath)) {
                        FileStream fis = new FileStream(aci.HiResPath, System.IO.FileMode.Open, FileAccess.Read);
                        byte[] data = new byte[fis.Length];
                        fis.Read(data, 0, data.Length);
                        fis.Close();

                        string str = Convert.ToBase64String(data);
                        imageElem.InnerText = str;

                        XmlAttribute typeAttr = objElement.OwnerDocument.CreateAttribute("Res");
                        typeAttr.Value = "HiRes";
                        imageElem.Attributes.Append(typeAttr);
                    }
                    else {
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        aci.ShownImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

                        byte[] arr = ms.GetBuffer();

                        ms.Close();

                        string str = Convert.ToBase64String(arr);
                        imageElem.InnerText = str;

                        XmlAttribute typeAttr = objElement.OwnerDocument.CreateAttribute("Res");
                        typeAttr.Value = "LoRes";
                        imageElem.Attributes.Append(typeAttr);
                    }
                }
            }
        }

        /// <summary>
        /// Reads what ExportToXml wrote. Chain IDs are stored for Draw to resolve, and a malformed
        /// GUID becomes Guid.Empty, meaning no link. When a LinkedCluster element is present, the
        /// Image elements are not read.
        /// </summary>
        public override void ImportFromXml(XmlElement objElement, int fileFormat) {
            base.ImportFromXml(objElement, fileFormat);

            XmlElement firstIndexElem = (XmlElement)objElement["FirstSliceIndex"];
            if (firstIndexElem != null) {
                XmlAttribute indexAttr = firstIndexElem.Attributes["Value"];
                if (indexAttr != null) {
                    int.TryParse(indexAttr.Value, out mFirstRenderedSliceIndex);
                }
            }

            XmlElement prevElem = (XmlElement)objElement["PreviousCluster"];
            if (prevElem != null) {
                try {
                    _PrevClusterID = new Guid(prevElem.GetAttribute("ID"));
                }
                catch {
                    _PrevClusterID = Guid.Empty;
                }
            }
            XmlElement nextElem = (XmlElement)objElement["NextCluster"];
            if (nextElem != null) {
                try {
                    _NextClusterID = new Guid(nextElem.GetAttribute("ID"));
                }
                catch {
                    _NextClusterID = Guid.Empty;
                }
            }

            XmlElement linkedElem = (XmlElement)objElement["LinkedCluster"];
            if (linkedElem != null) {
                try {
                    string linkedID = linkedElem.GetAttribute("ID");
                    if (linkedID != "")
                        _LinkedImageClusterGuid = new Guid(linkedID);
                    else
                        _LinkedImageClusterGuid = Guid.Empty;
                }
                catch {
                    _LinkedImageClusterGuid = Guid.Empty;
                }
            }
            else {
                // Hi-res images are downsampled for display to the DPI returned here; 120 is
                // passed as the last argument.
                int loResDPI = ZalneDor.GetIniInt("Reports", "LoResDpi", 120);

                XmlNodeList imageValues = objElement.SelectNodes("Image");

                // Items are placed by their Index attribute, so element order in the file does not
                // matter. An index with no element leaves a null entry. Elements without Res, or
                // with a negative Index, are skipped.
                ReportImageClusterItem[] images = new ReportImageClusterItem[imageValues.Count];

                foreach (XmlNode clusterImageNode in imageValues) {
                    int index = -1;
                    int number = -1;
                    string resolution = "";

                    XmlAttribute indexAttr = clusterImageNode.Attributes["Index"];
                    if (indexAttr != null) {
                        int.TryParse(indexAttr.Value, out index);
                    }
                    XmlAttribute numAttr = clusterImageNode.Attributes["Number"];
                    if (numAttr != null) {
                        int.TryParse(numAttr.Value, out number);
                    }
                    SliceAnnotationSet imgAnno = new SliceAnnotationSet();
                    {
                        string leftAnno = "", rightAnno = "", centerAnno = "";
                        XmlAttribute leftAnnotationAttr = clusterImageNode.Attributes["LeftAnnotation"];
                        if (leftAnnotationAttr != null) {
                            leftAnno = leftAnnotationAttr.Value;
                        }
                        XmlAttribute rightAnnotationAttr = clusterImageNode.Attributes["RightAnnotation"];
                        if (rightAnnotationAttr != null) {
                            rightAnno = rightAnnotationAttr.Value;
                        }
                        XmlAttribute centerAnnotationAttr = clusterImageNode.Attributes["CenterAnnotation"];
                        if (centerAnnotationAttr != null) {
                            centerAnno = centerAnnotationAttr.Value;
                        }
                        imgAnno = new SliceAnnotationSet(leftAnno, rightAnno, centerAnno);
                    }
                    XmlAttribute resAttr = clusterImageNode.Attributes["Res"];
                    if (resAttr != null) {
                        resolution = resAttr.Value;
                    }

                    if (resolution != "" && index >= 0) {
                        ReportImageClusterItem aci = new ReportImageClusterItem();
                        aci.ImageNumber = number;
                        aci.Annotations = imgAnno;

                        if (resolution == "HiRes") {
                            try {
                                // The decoded bytes are written to a temp file whose path has .tmp
                                // replaced by .dit, and that path becomes the item's HiResPath,
                                // which a later export embeds again.
                                byte[] binData = Convert.FromBase64String(clusterImageNode.InnerText);
                                aci.HiResPath = System.IO.Path.GetTempFileName();
                                aci.HiResPath = aci.HiResPath.ToLower().Replace(".tmp", ".dit");
                                FileStream fis = new FileStream(aci.HiResPath, FileMode.Create);
                                fis.Write(binData, 0, binData.Length);
                                fis.Close();

                                RasterCodecs codecs = new RasterCodecs();
                                RasterImage img = codecs.Load(aci.HiResPath);

                                // Scale factor from the file's resolution to the low-res DPI.
                                // Example: 120 over 300 gives 0.4, so 2000×1500 becomes 800×600.
                                float cF = (float)loResDPI / (float)img.XResolution;
                                RasterImage resized = new RasterImage(RasterMemoryFlags.Conventional,
                                    (int)(img.Width * cF), (int)(img.Height * cF), img.BitsPerPixel,
                                    img.Order, img.ViewPerspective, null, IntPtr.Zero, 0);
                                ResizeCommand rc = new ResizeCommand(resized, RasterSizeFlags.None);
                                rc.Run(img);
                                img.Dispose();

                                Bitmap bmp = (Bitmap)Leadtools.Drawing.RasterImageConverter.ConvertToImage(resized, ConvertToImageOptions.None);
                                resized.Dispose();
                                // mDPI follows the last decoded image, and Draw measures every
                                // shown bitmap at that DPI.
                                mDPI = loResDPI;

                                aci.ShownImage = bmp;
                            }
                            catch {
                                aci.ShownImage = null;
                            }
                        }
                        else {
                            try {
                                byte[] binData = Convert.FromBase64String(clusterImageNode.InnerText);
                                MemoryStream ms = new MemoryStream(binData);
                                aci.ShownImage = new Bitmap(ms);
                                // The decoded bitmap's own horizontal resolution becomes mDPI.
                                mDPI = (int)aci.ShownImage.HorizontalResolution;
                            }
                            catch {
                                aci.ShownImage = null;
                            }
                        }
                        images[index] = aci;
                    }
                }
                // The own list is replaced with the items in index order.
                mImageItemList.Clear();
                for (int i = 0; i < images.Length; i++) {
                    mImageItemList.Add(images[i]);
                }
            }
        }

        /// <summary>
        /// For each corner, takes the r×r square, removes from it the circle of radius r touching
        /// that corner, and cuts the remainder out of the rectangle, leaving quarter-circle
        /// corners. Example: r 30 trims the part of each 30×30 corner outside the arc. With r 0 the
        /// squares are empty and the rectangle stays whole.
        /// </summary>
        private Region MakeRoundedClipRegion(Rectangle destRect, int cornerRadius) {
            Region reg = new Region(destRect);
            //tl corner
            System.Drawing.Drawing2D.GraphicsPath tlPath = new System.Drawing.Drawing2D.GraphicsPath();
            tlPath.AddEllipse(destRect.Left, destRect.Top, cornerRadius * 2, cornerRadius * 2);
            Region areaToRemove = new Region(new Rectangle(destRect.Left, destRect.Top, cornerRadius, cornerRadius));
            areaToRemove.Exclude(tlPath);
            reg.Exclude(areaToRemove);

            //tr corner
            System.Drawing.Drawing2D.GraphicsPath trPath = new System.Drawing.Drawing2D.GraphicsPath();
            trPath.AddEllipse(destRect.Right - (cornerRadius * 2), destRect.Top, cornerRadius * 2, cornerRadius * 2);
            Region areaToRemove2 = new Region(new Rectangle(destRect.Right - cornerRadius, destRect.Top, cornerRadius, cornerRadius));
            areaToRemove2.Exclude(trPath);
            reg.Exclude(areaToRemove2);

            //bl corner
            System.Drawing.Drawing2D.GraphicsPath blPath = new System.Drawing.Drawing2D.GraphicsPath();
            blPath.AddEllipse(destRect.Left, destRect.Bottom - (cornerRadius * 2), cornerRadius * 2, cornerRadius * 2);
            Region areaToRemove3 = new Region(new Rectangle(destRect.Left, destRect.Bottom - cornerRadius, cornerRadius, cornerRadius));
            areaToRemove3.Exclude(blPath);
            reg.Exclude(areaToRemove3);

            //br corner
            System.Drawing.Drawing2D.GraphicsPath brPath = new System.Drawing.Drawing2D.GraphicsPath();
            brPath.AddEllipse(destRect.Right - (cornerRadius * 2), destRect.Bottom - (cornerRadius * 2), cornerRadius * 2, cornerRadius * 2);
            Region areaToRemove4 = new Region(new Rectangle(destRect.Right - cornerRadius, destRect.Bottom - cornerRadius, cornerRadius, cornerRadius));
            areaToRemove4.Exclude(brPath);
            reg.Exclude(areaToRemove4);

            return reg;
        }

        #endregion

        #region Undo Functionality

        /// <summary>
        /// Undo record of the cluster's display state. The image list, start index and chain links
        /// are not recorded here, so restoring a snapshot leaves them unchanged.
        /// </summary>
        public class ImageClusterSnapshotData : IUndoSnapshotData {
            public ImageClusterLayoutStyle LayoutStyle;
            public bool ViewFullImages;
            public SizeF ViewFrameSize;
            public Size ViewRowsCols;
            public PointF ViewOffset;
            public Color ImageNumberColor;
            public string ImageNumberFontName;
            public float ImageNumberFontSize;
            public ImageClusterNumberLocation ImageNumberLocation;
            public bool ShowImageNumberBackground;
            public Color ImageNumberBackgroundColor;
            public bool ShowAnnotations;
            public Color AnnotationColor;
            public string AnnotationFontName;
            public float AnnotationFontSize;
            public ImageClusterAnnotationLocation AnnotationLocation;
            public bool ShowAnnotationBackground;
            public Color AnnotationBackgroundColor;
            public Color BackgroundColor;
            public ImageEnhanceSettings EnhanceSettings;
            public TickRulerSettings RulerLeft;
            public TickRulerSettings RulerRight;
            public TickRulerSettings RulerTop;
            public TickRulerSettings RulerBottom;
            public bool RulerDrawnPerSlice;
        }

        /// <summary>
        /// Mutable settings objects are copied so that later edits do not reach the snapshot. The
        /// parent page is recorded so a restore can move the cluster back to it.
        /// </summary>
        internal override IUndoSnapshotData SaveSnapshot() {
            ImageClusterSnapshotData snapshot = new ImageClusterSnapshotData();
            
            snapshot.ParentPage = this.Parent;
            snapshot.LayoutStyle = this.mLayoutStyle;
            snapshot.ViewFullImages = this.mViewFullImages;
            snapshot.ViewFrameSize = this.mViewFrameSize;
            snapshot.ViewRowsCols = this.mViewRowsCols;
            snapshot.ViewOffset = this.mViewOffset;
            snapshot.ImageNumberColor =this.mImageNumberColor;
            snapshot.ImageNumberFontName = this.mImageNumberFontName;
            snapshot.ImageNumberFontSize = this.mImageNumberFontSize;
            snapshot.ImageNumberLocation = this.mImageNumberLocation;
            snapshot.ShowImageNumberBackground = this.mShowImageNumberBackground;
            snapshot.ImageNumberBackgroundColor = this.mImageNumberBackgroundColor;
            snapshot.ShowAnnotations = this.mShowAnnotations;
            snapshot.AnnotationColor = this.mAnnotationColor;
            snapshot.AnnotationFontName = this.mAnnotationFontName;
            snapshot.AnnotationFontSize = this.mAnnotationFontSize;
            snapshot.AnnotationLocation = this.mAnnotationLocation;
            snapshot.ShowAnnotationBackground = this.mShowAnnotationBackground;
            snapshot.AnnotationBackgroundColor = this.mAnnotationBackgroundColor;
            snapshot.BackgroundColor = this.mBGColor;
            snapshot.EnhanceSettings = this.mEnhanceSettings.MakeCopy();
            snapshot.RulerLeft = this.mRulerLeft.MakeCopy();
            snapshot.RulerRight = this.mRulerRight.MakeCopy();
            snapshot.RulerTop = mRulerTop.MakeCopy();
            snapshot.RulerBottom = this.mRulerBottom.MakeCopy();
            snapshot.RulerDrawnPerSlice = this.mRulerDrawnPerSlice;

            return snapshot;
        }

        /// <summary>
        /// Restores copies of the stored settings, not the stored objects, so the same snapshot can
        /// be applied again. If the recorded page differs from the current parent, the cluster is
        /// moved to it first. Fields are written directly, so the LayoutStyle setter's dirty
        /// marking does not run. Snapshots of any other type are ignored.
        /// </summary>
        internal override void RestoreFromSnapshotData(IUndoSnapshotData snapshot) {
            if (snapshot.GetType() == typeof(ImageClusterSnapshotData)) {
                ImageClusterSnapshotData data = (ImageClusterSnapshotData)snapshot;
                if (snapshot.ParentPage != null && snapshot.ParentPage != this.Parent) {
                    this.Parent.RemoveReportObject(this);
                    snapshot.ParentPage.AddReportObject(this);
                }

                this.mLayoutStyle = data.LayoutStyle;
                this.mViewFullImages = data.ViewFullImages;
                this.mViewFrameSize = data.ViewFrameSize;
                this.mViewRowsCols = data.ViewRowsCols;
                this.mViewOffset = data.ViewOffset;
                this.mImageNumberColor = data.ImageNumberColor;
                this.mImageNumberFontName = data.ImageNumberFontName;
                this.mImageNumberFontSize = data.ImageNumberFontSize;
                this.mImageNumberLocation = data.ImageNumberLocation;
                this.mShowImageNumberBackground = data.ShowImageNumberBackground;
                this.mImageNumberBackgroundColor = data.ImageNumberBackgroundColor;
                this.mShowAnnotations = data.ShowAnnotations;
                this.mAnnotationColor = data.AnnotationColor;
                this.mAnnotationFontName = data.AnnotationFontName;
                this.mAnnotationFontSize = data.AnnotationFontSize;
                this.mAnnotationLocation = data.AnnotationLocation;
                this.mShowAnnotationBackground = data.ShowAnnotationBackground;
                this.mAnnotationBackgroundColor = data.AnnotationBackgroundColor;
                this.mBGColor = data.BackgroundColor;
                this.mEnhanceSettings = data.EnhanceSettings.MakeCopy();
                this.mRulerLeft = data.RulerLeft.MakeCopy();
                this.mRulerRight = data.RulerRight.MakeCopy();
                this.mRulerTop = data.RulerTop.MakeCopy();
                this.mRulerBottom = data.RulerBottom.MakeCopy();
                this.mRulerDrawnPerSlice = data.RulerDrawnPerSlice;
            }
        }        

        #endregion
    }
}
