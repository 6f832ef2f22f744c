/*
 * Holds one report page: an ordered list of report objects, the page size in inches, its page
 * setup data, and the logic to draw, hit-test, print, rescale and serialize that content. The list
 * order is the stacking order. Add, bring-to-front and send-to-back change the order, and
 * UpdateZOrder rewrites each object's Z to match its index. Draw (screen or bitmap) and
 * DrawToPrinter each build a Graphics transform from inch-based page units to device units, then
 * draw the implant ledgers, the child objects, the page number and the footer, and finally reset
 * the transform. SetPageSettings swaps in new setup data and, when asked, rescales and shifts
 * content to fit the new paper and margins. LoadFromXml and ImportFromXml rebuild the children
 * from XML; a flag set during loading makes the next Draw start a one-shot timer that asks the
 * user for image timepoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Xml;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// A page owned by a ReportControl. Every object position and size on it is in inches. Those
    /// inches become pixels by multiplying by _DPI on screen, or by the printer Graphics DpiX/DpiY
    /// when printing.
    /// </summary>
    public class ReportPage
    {
        /// <summary>
        /// The children in stacking order: index 0 is drawn first and so sits at the back. After
        /// UpdateZOrder, each object's Z equals its index. The page owns these objects: Dispose
        /// disposes each one.
        /// </summary>
        private List<ReportObjectBase> _ChildObjects = new List<ReportObjectBase>();

        /// <summary>
        /// The owning control. ClearSelections, the page-number check in Draw and the timepoint
        /// dialogs dereference it, so it must be non-null whenever those run.
        /// </summary>
        private ReportControl _ParentControl;
        /// <summary>
        /// Taken from OptionsContainer when the page is created and replaced only through
        /// SetPageSettings. Draw reads the background colour and the soft and hard margins from it.
        /// </summary>
        private PageSetupData _PageSetupData = OptionsContainer.GetPageSetup();
        private int _PageNumber = 0;
        /// <summary>
        /// These four margin fields are assigned from the setup data in SetPageSettings. Draw reads
        /// its margin lines from _PageSetupData directly.
        /// </summary>
        private float _MarginTop = 0f;
        private float _MarginBottom = 0f;
        private float _MarginLeft = 0f;
        private float _MarginRight = 0f;
        /// <summary>
        /// Page size in inches, defaulting to 11 wide by 8.5 high. SetPageSettings overwrites both
        /// with the paper size from the setup data.
        /// </summary>
        private float _PageWidth = 11;
        private float _PageHeight = 8.5f;
        /// <summary>
        /// Screen pixels per inch of page space. With the default 11 inch width, the unscaled page
        /// is 96 * 11 = 1056 pixels wide.
        /// </summary>
        private int _DPI = 96;
        private bool _IncludeInPrintout = true;
        private string _TemplateName = "";
        /// <summary>
        /// When true, Draw outlines the page in red, but only when not rendering to a bitmap.
        /// </summary>
        private bool _Selected = false;
        /// <summary>
        /// Stored and exposed only. Draw decides whether to show margin lines from
        /// OptionsContainer.GetViewMargins and GetViewHardMargins, not from these two flags.
        /// </summary>
        private bool _DrawMargins = false;
        private bool _DrawHardMargins = false;
        private bool _IsDirty = false;

        #region Public Properties

        public ReportControl Parent
        {
            get { return _ParentControl; }
            set { _ParentControl = value; }
        }

        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; }
        }

        public bool IsDirty
        {
            get { return _IsDirty; }
            set { _IsDirty = value;}
        }

        public bool IncludeInPrintout
        {
            get { return _IncludeInPrintout;}
            set { _IncludeInPrintout = value;}
        }

        public int PageNumber
        {
            get { return _PageNumber; }
            set { _PageNumber = value; }
        }

        public string TemplateName
        {
            get { return _TemplateName; }
            set { _TemplateName = value; }
        }

        public float PageWidth
        {
            get { return _PageWidth; }
            set { _PageWidth = value; }
        }

        public float PageHeight
        {
            get { return _PageHeight; }
            set { _PageHeight = value; }
        }

        public bool DrawMargins
        {
            get { return _DrawMargins; }
            set { _DrawMargins = value; }
        }

        public bool DrawHardMargins
        {
            get { return _DrawHardMargins; }
            set { _DrawHardMargins = value; }
        }

        public int DPI
        {
            get { return _DPI; }
            set 
            {
                // The new value is stored before the loop so every existing child gets the same
                // ScreenDPI. Children added later get it in AddReportObject.
                _DPI = value;
                //update the child objects
                foreach (ReportObjectBase o in _ChildObjects)
                {
                    o.ScreenDPI = _DPI;
                }
            }
        }

        /// <summary>
        /// Read-only here; the setup data is replaced through SetPageSettings.
        /// </summary>
        public PageSetupData PageSetup
        {
            get { return _PageSetupData; }
        }

        #endregion

        /// <summary>
        /// Only stores the parent. Page size and setup stay at their defaults until SetPageSettings
        /// or a load supplies new values.
        /// </summary>
        public ReportPage(ReportControl parent)
        {
            _ParentControl = parent;
        }

        /// <summary>
        /// Drops the parent reference, disposes every child and empties the list. After this the
        /// page has no parent, so ClearSelections or a multi-page check in Draw would fail on a
        /// null reference.
        /// </summary>
        public void Dispose()
        {
            _ParentControl = null;
            foreach (ReportObjectBase o in _ChildObjects)
            {                
                o.Dispose();
            }

            _ChildObjects.Clear();
        }

        /// <summary>
        /// This is the handler for the mismatched image set object ids on imported reports. 
        /// </summary>
        /// <param name="mismatchedImageID"></param>
        private void ReportPage_OnImageSetIdMismatch(Guid mismatchedImageID)
        {
            if (OnImageSetIdMismatch != null)
            {
                //pass it up
                OnImageSetIdMismatch(mismatchedImageID);
            }
        }

        /// <summary>
        /// Raised by ReportPage_OnImageSetIdMismatch with the id a loaded image reported.
        /// </summary>
        public event ImageSetIdMismatch OnImageSetIdMismatch;

        #region Child Object Management

        /// <summary>
        /// Raised with the affected object on add, remove and reorder. Raised with null when the
        /// whole page changes: on a clear or after SetPageSettings. Events coming from children are
        /// relayed through ReportObject_OnObjectChanged.
        /// </summary>
        public event ReportObjectChanged OnObjectChanged;

        /// <summary>
        /// The steps run in this order. ScreenDPI and parent are set first. UpdateZOrder renumbers
        /// the current children 0..n-1 and returns n, which becomes the new object's Z and matches
        /// its index after the Add. Example: with three children holding Z 0, 1, 2, the new object
        /// gets Z 3 and is drawn on top.
        /// </summary>
        public void AddReportObject(ReportObjectBase obj)
        {
            obj.ScreenDPI = _DPI;
            obj.SetParent(this);
            //set the Z value as the max current 
            obj.Z = UpdateZOrder();
            obj.OnObjectChanged += new ReportObjectChanged(ReportObject_OnObjectChanged);
            _ChildObjects.Add(obj);

            if (OnObjectChanged != null)
                OnObjectChanged(obj);
        }

        /// <summary>
        /// Does nothing if the object is not on the page. A removal does not dispose the object,
        /// unsubscribe it, or renumber Z, so the remaining Z values keep a gap until the next
        /// UpdateZOrder call.
        /// </summary>
        public void RemoveReportObject(ReportObjectBase obj)
        {
            if (_ChildObjects.Contains(obj))
            {
                _ChildObjects.Remove(obj);
                if (OnObjectChanged != null)
                    OnObjectChanged(obj);
            }
        }

        /// <summary>
        /// Empties the list without disposing the children and raises OnObjectChanged with null,
        /// because no single object applies.
        /// </summary>
        public void ClearReportObjects()
        {
            _ChildObjects.Clear();
            if (OnObjectChanged != null)
                OnObjectChanged(null);
        }

        /// <summary>
        /// Returns the child object with the corresponding id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ReportObjectBase GetObjectForID(Guid id)
        {

            foreach (ReportObjectBase o in _ChildObjects)
            {
                if (o.ID == id)
                    return o;
            }
            return null;
        }

        /// <summary>
        /// Returns an image for the associated ImageSet GUID and timepoint
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ReportObjectBase GetImageForIDandTP(Guid id, int TP)
        {
            foreach (ReportObjectBase o in _ChildObjects)
            {
                if (o.GetType() == typeof(ReportImage))
                {
                    ReportImage img = (ReportImage)o;
                    if (img.ID == id)
                        return o;
                }
            }
            return null;
        }

        /// <summary>
        /// Renormalize the Z-Orders of the items on the page and return the next available
        /// </summary>
        public int UpdateZOrder()
        {
            int z = 0;
            for (int i = 0; i < _ChildObjects.Count; ++i)
            {
                _ChildObjects[i].Z = z;
                z++;
            }
            return z;
        }

        /// <summary>
        /// Moves the object to the end of the list, which makes it the last one drawn and therefore
        /// the topmost. Example: in [A, B, C], bringing A forward gives [B, C, A] with Z 0, 1, 2.
        /// Objects not on the page are ignored.
        /// </summary>
        public void BringObjectToFront(ReportObjectBase obj)
        {
            if (_ChildObjects.Contains(obj))
            {
                _ChildObjects.Remove(obj);
                _ChildObjects.Add(obj);
                UpdateZOrder();

                if (OnObjectChanged != null)
                    OnObjectChanged(obj);
            }
        }

        /// <summary>
        /// Moves the object to index 0 so it is drawn first, behind everything else, then renumbers
        /// Z. Example: in [A, B, C], sending C back gives [C, A, B].
        /// </summary>
        public void SendObjectToBack(ReportObjectBase obj)
        {
            if (_ChildObjects.Contains(obj))
            {
                _ChildObjects.Remove(obj);
                _ChildObjects.Insert(0, obj);
                UpdateZOrder();
                if (OnObjectChanged != null)
                    OnObjectChanged(obj);
            }
        }

        // True when the page holds at least one traced image and no untraced images
        // that were not loaded from a file.
        public Boolean HasOnlyTracedImages
        {
            get
            {
                Int32 TracedImageCount = 0;
                Int32 UntracedImageCount = 0;
                foreach (ReportImage shotObject in GetImageObjects())
                {
                    if (shotObject.HasCephData)
                    {
                        TracedImageCount++;
                    }
                    else if (shotObject.ImageFromFile == false)
                    {
                        UntracedImageCount++;
                    }
                }
                if ((TracedImageCount > 0) && (UntracedImageCount == 0))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Returns all child objects of type t
        /// </summary>
        public IEnumerable<ReportObjectBase> GetObjectsOfType(Type t)
        {
            // The query is deferred, so it reads the list each time it is enumerated and reflects
            // adds and removes made after the call. It matches the exact runtime type only, so
            // instances of subclasses of t are not returned.
            var objList = from obj in _ChildObjects
                          where obj.GetType() == t
                          select (obj);
            return objList;
            
        }

        /// <summary>
        /// Return all child ReportImages
        /// </summary>
        /// <returns></returns>
        public ReportImage[] GetImageObjects()
        {
            // Matches the exact type and copies the result into a new array in stacking order.
            // Later changes to the list do not affect the returned array.
            var images = from obj in _ChildObjects where obj.GetType() == typeof(ReportImage) select obj;
            IEnumerable<ReportImage> imgList = from obj in images select obj as ReportImage;
            return imgList.ToArray<ReportImage>();
        }

        /// <summary>
        /// Return all child ReportImageClusters
        /// </summary>
        /// <returns></returns>
        public ReportImageCluster[] GetImageClusterObjects()
        {
            var clusters = from obj in _ChildObjects where obj.GetType() == typeof(ReportImageCluster) select obj;
            IEnumerable<ReportImageCluster> imgList = from obj in clusters select obj as ReportImageCluster;
            return imgList.ToArray<ReportImageCluster>();
        }

        /// <summary>
        /// Return all child labels
        /// </summary>
        /// <returns></returns>
        public ReportLabel[] GetLabelObjects()
        {
            var labels = from obj in _ChildObjects where obj.GetType() == typeof(ReportLabel) select obj;
            IEnumerable<ReportLabel> lblList = from obj in labels select obj as ReportLabel;
            return lblList.ToArray<ReportLabel>();
        }

        /// <summary>
        /// Return all child Cephalometric Measurement Lists
        /// </summary>
        /// <returns></returns>
        public ReportCephMeasurementsList[] GetMeasurementListObjects()
        {
            var measurementLists = from obj in _ChildObjects where obj.GetType() == typeof(ReportCephMeasurementsList) select obj;
            IEnumerable<ReportCephMeasurementsList> measurementListList = from obj in measurementLists select obj as ReportCephMeasurementsList;
            return measurementListList.ToArray<ReportCephMeasurementsList>();
        }

        /// <summary>
        /// Return all child ReportShapes
        /// </summary>
        /// <returns></returns>
        public ReportShape[] GetShapeObjects()
        {
            var shapes = from obj in _ChildObjects where obj.GetType() == typeof(ReportShape) select obj;
            IEnumerable<ReportShape> shapeList = from obj in shapes select obj as ReportShape;
            return shapeList.ToArray<ReportShape>();
        }

        /// <summary>
        /// Return all child ReportShapes and ReportLabels that are annotations
        /// </summary>
        /// <returns></returns>
        public ReportObjectBase[] GetAnnotationObjects()
        {
            // Every ReportShape is included. A ReportLabel is included only when its IsAnnotation
            // flag is set.
            var shapes = from obj in _ChildObjects where obj.GetType() == typeof(ReportShape) select obj;
            IEnumerable<ReportObjectBase> shapeList = from obj in shapes select obj;

            var labels = from obj in _ChildObjects where obj.GetType() == typeof(ReportLabel) && ((ReportLabel)obj).IsAnnotation select obj;
            IEnumerable<ReportObjectBase> labelList = from obj in labels select obj;

            // All shapes come first, then the labels, so the result is not in overall stacking
            // order.
            return shapeList.Concat<ReportObjectBase>(labelList).ToArray();
        }

        /// <summary>
        /// Return all child group objects
        /// </summary>
        /// <returns></returns>
        public ReportObjectGroup[] GetGroupObjects()
        {
            var groups = from obj in _ChildObjects where obj.GetType() == typeof(ReportObjectGroup) select obj;
            IEnumerable<ReportObjectGroup> groupList = from obj in groups select obj as ReportObjectGroup;
            return groupList.ToArray<ReportObjectGroup>();
        }

        /// <summary>
        /// Return all child objects
        /// </summary>
        /// <returns></returns>
        public ReportObjectBase[] GetAllObjects()
        {
            // Returns a copy, so callers can add or remove page objects while looping over it.
            return _ChildObjects.ToArray();
        }

        /// <summary>
        /// Built fresh on each read, so changing the returned list does not affect the page.
        /// </summary>
        public List<ReportObjectBase> SelectedObjects
        {
            get
            {
                //get all child objects that are set to selected.
                var selObjs = from obj in _ChildObjects where obj.Selected == true select obj;
                return selObjs.ToList<ReportObjectBase>();
            }
        }

        /// <summary>
        /// Select any objects within the selection rectangle.
        /// </summary>
        /// <param name="selectionRect"></param>
        /// <param name="renderWidth"></param>
        /// <returns></returns>
        public List<ReportObjectBase> SelectObjects(System.Drawing.Rectangle selectionRect, Point scrollOffset, int renderWidth)
        {
            RectangleF selRectInch;

            //convert the input rect coordinates to inch offsets in the page coordinates from the pixel value params.
            float renderScale = renderWidth / ((float)_DPI * _PageWidth);
            float x = ((selectionRect.X - scrollOffset.X)) / ((float)DPI * renderScale);
            float y = ((selectionRect.Y - scrollOffset.Y)) / ((float)DPI * renderScale);
            float width = selectionRect.Width / ((float)DPI * renderScale);
            float height = selectionRect.Height / ((float)DPI * renderScale);
            selRectInch = new RectangleF(x, y, width, height);

            var selObjs = from obj in _ChildObjects where obj.CheckBounds(selRectInch) == true select obj;
            return selObjs.ToList<ReportObjectBase>();            
        }

        /// <summary>
        /// Clears the flag on each selected child, then asks the parent control to clear its own
        /// selection list. The parent must be set.
        /// </summary>
        public void ClearSelections()
        {
            var selObjs = from obj in _ChildObjects where obj.Selected == true select obj;
            foreach (ReportObjectBase o in selObjs)
            {
                o.Selected = false;
            }
            _ParentControl.ClearSelectedObjects();
        }

        /// <summary>
        /// Applies the same locked state to every child.
        /// </summary>
        public void SetObjectsLocked(bool locked)
        {
            for (int i = 0; i < _ChildObjects.Count; ++i)
            {
                _ChildObjects[i].Locked = locked;
            }
        }

        #endregion

        /// <summary>
        /// Uses the same pixel-to-inch conversion as SelectObjects. The test is inclusive, so a
        /// point exactly on the right or bottom edge still counts as on the page.
        /// </summary>
        public bool PointOnPage(Point pt, Point scrollOffset, int renderWidth)
        {
            float renderScale = renderWidth / ((float)_DPI * _PageWidth);
            float x = ((pt.X - scrollOffset.X)) / ((float)DPI * renderScale);
            float y = ((pt.Y - scrollOffset.Y)) / ((float)DPI * renderScale);

            if (x >= 0 && x <= _PageWidth && y >= 0 && y <= _PageHeight)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same test, but also returns the point in page inches. On a miss the out value is an
        /// empty PointF at (0, 0).
        /// </summary>
        public bool PointOnPage(Point pt, Point scrollOffset, int renderWidth, out PointF ptOnPage)
        {
            float renderScale = renderWidth / ((float)_DPI * _PageWidth);
            float x = ((pt.X - scrollOffset.X)) / ((float)DPI * renderScale);
            float y = ((pt.Y - scrollOffset.Y)) / ((float)DPI * renderScale);

            if (x >= 0 && x <= _PageWidth && y >= 0 && y <= _PageHeight)
            {
                ptOnPage = new PointF(x, y);
                return true;
            }
            else
            {
                ptOnPage = new PointF();
                return false;
            }
        }

        /// <summary>
        /// Hold the hard margins from the last TestPrintableArea call, already converted to inches.
        /// </summary>
        private float mPrinterHardXMargin;
        private float mPrinterHardYMargin;
        /// <summary>
        /// Clears the selection on every child, then selects each one that crosses the printer's
        /// hard margin on any side, so the user can see what will be clipped. Returns true only
        /// when none do. Example: width 11 and hardMarginX 25 give a 0.25 inch margin. An object at
        /// X 10 with width 0.9 ends at 10.9, past 10.75, so it gets selected.
        /// </summary>
        public bool TestPrintableArea(float hardMarginX, float hardMarginY)
        {
            //the test printers margins are in 1/100 per Windows style. Convert to inches
            mPrinterHardXMargin = hardMarginX / 100f;
            mPrinterHardYMargin = hardMarginY / 100f;
            
            bool printable = true;
            foreach (ReportObjectBase o in _ChildObjects)
            {
                //reset selected
                o.Selected = false;

                if (o.X < mPrinterHardXMargin || o.Y < mPrinterHardYMargin || 
                    o.X + o.Width > PageWidth - mPrinterHardXMargin || 
                    o.Y + o.Height > PageHeight - mPrinterHardYMargin)
                {
                    o.Selected = true;
                    printable = false;
                }
            }
            return printable;
        }

        /// <summary>
        /// Renders the page scaled so its width fills renderWidth screen pixels. With a null
        /// Graphics it skips all drawing and only returns the rendered size. The size is derived
        /// from renderScale, so its width comes back as renderWidth apart from rounding.
        /// </summary>
        public Size Draw(Graphics g, Point offset, int renderWidth, bool toBitmap)
        {
            float renderScale = renderWidth / ((float)_DPI * _PageWidth);
            
            if (g != null)
            {
                // Matrix.Translate prepends by default, so the translation is applied before the
                // scale. That is why the pixel offset is divided by renderScale first. Example:
                // offset 40 with scale 0.5 becomes a translation of 80 page pixels, which lands 40
                // screen pixels in.
                Matrix rm = new Matrix(renderScale, 0, 0, renderScale, 0, 0);
                rm.Translate((float)offset.X / renderScale, (float)offset.Y / renderScale);
                g.Transform = rm;

                //draw the background if necessary
                g.FillRectangle(new SolidBrush(_PageSetupData.BackgroundColor), new Rectangle(0, 0, (int)(_DPI * _PageWidth), (int)(_DPI * _PageHeight)));

                // Get a brush for the page number based on the background color, simply inverted
                SolidBrush backgroundInvertedBrush = new SolidBrush(Color.FromArgb(255 - _PageSetupData.BackgroundColor.R, 255 - _PageSetupData.BackgroundColor.G, 255 - _PageSetupData.BackgroundColor.B));

                // Draw the implant ledgers when exactly one image not loaded from a file is on the page
                // and one of the images carries implant information.
                ReportImage[] images = GetImageObjects();
                // implantMarkerImageIndex ends up pointing at the last image with implant info.
                // nonFilmImageCount counts images not loaded from a file that have a non-empty
                // LoadedImagePath.
                int implantMarkerImageIndex = -1;
                int nonFilmImageCount = 0;
                
                for(int i = 0; i < images.Length; i++)
                {
                    ReportImage image = images[i];
                    if(!image.ImageFromFile && image.LoadedImagePath != "")
                    {
                        nonFilmImageCount++;
                    }
                    if (image.HasImplantInfo)
                    {
                        implantMarkerImageIndex = i;
                    }
                }

                // Ledgers are drawn only when exactly one such image exists. If several images
                // carry implant info, the last one found is used.
                if (nonFilmImageCount == 1 && implantMarkerImageIndex >= 0)
                {
                    ReportImage implantMarkerImage = images[implantMarkerImageIndex];
                    float screwMajorLineY = implantMarkerImage.Y;
                    float structMajorLineY = implantMarkerImage.Y + implantMarkerImage.Height;
                    var allObjects = GetAllObjects();
                    // The screw ledger sits at the lowest bottom edge among objects that end above
                    // the marker image, or at 0 if none do. The struct ledger sits at the highest
                    // top edge among objects that start below it, or 0.25 inch above the page
                    // bottom. Example: image Y 2, height 4; a label ending at 1.5 and a box
                    // starting at 6.5 give 1.5 and 6.5.
                    float screwTPTitleBoundary = 0;
                    float structTPTitleBoundary = PageHeight - 0.25f;
                    foreach (var childObj in allObjects)
                    {
                        if (childObj != implantMarkerImage)
                        {
                            if (childObj.Y + childObj.Height < screwMajorLineY)
                            {
                                screwTPTitleBoundary = Math.Max(screwTPTitleBoundary, childObj.Y + childObj.Height);
                            }
                            if (childObj.Y > structMajorLineY)
                            {
                                structTPTitleBoundary = Math.Min(structTPTitleBoundary, childObj.Y);
                            }
                        }
                    }

                    implantMarkerImage.Implants.DrawScrewNumbers = true;
                    // The ledgers are drawn 0.5 inch from the left and before the children, so any
                    // child overlapping them is painted on top.
                    implantMarkerImage.Implants.DrawScrewLedger(g, new PointF(.5f, screwTPTitleBoundary), g.DpiX, this._DPI);
                    implantMarkerImage.Implants.DrawStructLedger(g, new PointF(.5f, structTPTitleBoundary), g.DpiX, this._DPI);
                }


                // Draw all the child objects
                foreach (ReportObjectBase o in _ChildObjects)
                {
                    // Each child is handed _DPI for both axes and is drawn in list order, so later
                    // objects cover earlier ones.
                    o.Draw(g, new Point(_DPI, _DPI), toBitmap);
                }

                //draw this object selected
                if (_Selected && !toBitmap)
                {                    
                    g.DrawRectangle(Pens.Red,new Rectangle(0, 0, (int)(_DPI * _PageWidth), (int)(_DPI * _PageHeight)));
                }
                //draw the margins?
                if (OptionsContainer.GetViewMargins() && !toBitmap)
                {
                    Pen marginP = new Pen(Brushes.Green);
                    float[] marginPattern = { 4, 4 };
                    marginP.DashPattern = marginPattern;
                    marginP.DashStyle = DashStyle.Custom;
                    g.DrawLine(marginP, -30, (int)(_DPI * _PageSetupData.MarginTop),(int)(_DPI * _PageWidth + 30), (int)(_DPI*_PageSetupData.MarginTop));
                    g.DrawLine(marginP, -30, (int)(_DPI * (_PageHeight - _PageSetupData.MarginBottom)), (int)(_DPI * _PageWidth + 30), (int)(_DPI * (_PageHeight - _PageSetupData.MarginBottom)));
                    g.DrawLine(marginP, (int)(_DPI * _PageSetupData.MarginLeft), -30, (int)(_DPI * _PageSetupData.MarginLeft), (int)(_DPI * _PageHeight + 30));
                    g.DrawLine(marginP, (int)(_DPI * (_PageWidth - _PageSetupData.MarginRight)), -30, (int)(_DPI * (_PageWidth - _PageSetupData.MarginRight)), (int)(_DPI * _PageHeight) + 30);                  
                }
                //draw the hard margins?
                if (OptionsContainer.GetViewHardMargins() && !toBitmap)
                {
                    Pen marginP = new Pen(Brushes.Red);
                    float[] marginPattern = { 4, 4 };
                    marginP.DashPattern = marginPattern;
                    marginP.DashStyle = DashStyle.Custom;
                    g.DrawLine(marginP, -30, (int)(_DPI * _PageSetupData.HardMarginTop), (int)(_DPI * _PageWidth + 30), (int)(_DPI * _PageSetupData.HardMarginTop));
                    g.DrawLine(marginP, -30, (int)(_DPI * (_PageHeight - _PageSetupData.HardMarginBotttom)), (int)(_DPI * _PageWidth + 30), (int)(_DPI * (_PageHeight - _PageSetupData.HardMarginBotttom)));
                    g.DrawLine(marginP, (int)(_DPI * _PageSetupData.HardMarginLeft), -30, (int)(_DPI * _PageSetupData.HardMarginLeft), (int)(_DPI * _PageHeight + 30));
                    g.DrawLine(marginP, (int)(_DPI * (_PageWidth - _PageSetupData.HardMarginRight)), -30, (int)(_DPI * (_PageWidth - _PageSetupData.HardMarginRight)), (int)(_DPI * _PageHeight) + 30);
                }

                //Draw the page number if in layout mode
                if (LayoutMode.Mode == EditingMode.Layouts_2D)
                {
                    //dont do it if its the only page in a report
                    if (Parent.GetPageCount() > 1 || OptionsContainer.GetDrawSinglePageNumbers())
                    {
                        // The font size is scaled by _DPI / g.DpiX so the text has the same pixel
                        // height on any device. Example: at device 192 dpi with _DPI 96, 6 points
                        // becomes 16 pixels, the same as 12 points at 96 dpi.
                        SizeF stringSize = g.MeasureString(_PageNumber.ToString(), FontFactory.CreateFont("Verdana", 12 * _DPI / g.DpiX));
                        // The number is right- and bottom-aligned at whichever is further in: 0.15
                        // inch from the edge, or the hard margin. Example: width 11,
                        // HardMarginRight 0.25 gives min(10.85, 10.75) = 10.75 inch; the string
                        // width is then subtracted from that x in pixels.
                        float x = Math.Min(PageWidth - .15f, PageWidth - PageSetup.HardMarginRight);
                        float y = Math.Min(PageHeight - .15f, PageHeight - PageSetup.HardMarginBotttom);
                        g.DrawString(_PageNumber.ToString(), FontFactory.CreateFont("Verdana", 12 * _DPI / g.DpiX), backgroundInvertedBrush, x * _DPI - stringSize.Width, y * _DPI - stringSize.Height);
                    }
                }


                //Draw the footer text if in layout mode
                if (LayoutMode.Mode == EditingMode.Layouts_2D)
                {
                    // The footer text is left-aligned at 0.5 inch or the left hard margin,
                    // whichever is larger. It shares the page number's bottom line and is drawn at
                    // 6 points, scaled the same way.
                    SizeF stringSize = g.MeasureString("Produced on the Brightvale Capture System", FontFactory.CreateFont("Verdana", 6 * _DPI / g.DpiX, FontStyle.Italic));
                    float x = Math.Max(.5f, PageSetup.HardMarginLeft);
                    float y = Math.Min(PageHeight - .15f, PageHeight - PageSetup.HardMarginBotttom);
                    g.DrawString("Produced on the Brightvale Capture System", FontFactory.CreateFont("Verdana", 6 * _DPI / g.DpiX, FontStyle.Italic), backgroundInvertedBrush, x * _DPI, y * _DPI - stringSize.Height);
                }
                // The transform is reset so the caller's Graphics is left at identity before the
                // timer setup below.
                g.ResetTransform();

                // A one-shot: the flag is set by LoadFromXml and cleared here, so only the first
                // real Draw after a load gathers the images. The dialogs open from a timer tick
                // 500 ms later, not inside Draw.
                if (_ImagesNeedUserTimepointSelection)
                {
                    _ImagesNeedUserTimepointSelection = false;

                    foreach(var objBase in _ChildObjects)
                    {
                        if(objBase.GetType() == typeof(ReportImage) && ((ReportImage)objBase).NeedsUserTimepointSelection)
                        {
                            _UserTimepointSelectionImages.Add((ReportImage)objBase);
                        }
                    }
                    _UserTimepointSelectionTimer = new System.Windows.Forms.Timer();
                    _UserTimepointSelectionTimer.Interval = 500;
                    _UserTimepointSelectionTimer.Tick += _UserTimepointSelectionTimer_Tick;
                    _UserTimepointSelectionTimer.Enabled = true;
                }
     
                
            }

            // Computed whether or not g is null. Example: DPI 96, height 8.5, scale 0.5 gives a
            // height of 408.
            return new Size((int)(_DPI * _PageWidth * renderScale), (int)(_DPI * _PageHeight * renderScale));
        }


        /// <summary>
        /// Created by Draw when the timepoint flag is set, and discarded by its own first tick.
        /// </summary>
        System.Windows.Forms.Timer _UserTimepointSelectionTimer;
        /// <summary>
        /// Set by LoadFromXml when any loaded image needs a user-chosen timepoint; read and cleared
        /// by the next Draw.
        /// </summary>
        bool _ImagesNeedUserTimepointSelection = false;
        // This is a list of reportimages that are on this page that need the user to select a timepoint
        List<ReportImage> _UserTimepointSelectionImages = new List<ReportImage>();
        /// <summary>
        /// The timer is stopped and dropped first, so the tick runs only once. Images are taken
        /// from the front of the queue one at a time. Each is selected and repainted, with
        /// DoEvents, so it shows highlighted while its dialog is open.
        /// </summary>
        private void _UserTimepointSelectionTimer_Tick(object sender, EventArgs e)
        {
            _UserTimepointSelectionTimer.Enabled = false;
            _UserTimepointSelectionTimer = null;
            while(_UserTimepointSelectionImages.Count > 0)
            {
                ReportImage img = _UserTimepointSelectionImages[0];
                _UserTimepointSelectionImages.RemoveAt(0);
                // One by one pop up the dialog for the user to select the timepoint for each image
                this.Parent.ClearSelectedObjects();
                img.Selected = true;
                this.Parent.Invalidate();
                System.Windows.Forms.Application.DoEvents();
                ReportImageTimepointSelectionDialog dlg = new ReportImageTimepointSelectionDialog();
                dlg.PatientID = ReportSettings.Get().CurrentPatientID;
                dlg.ImageType = img.MisarioImageType;
                // Cancelling leaves UserSelectedTimepoint unchanged. The image is deselected and
                // repainted either way.
                if (dlg.ShowDialog(Parent) == System.Windows.Forms.DialogResult.OK)
                {
                    string timepointString = dlg.SelectedTimepointCode;
                    int timepoint;
                    // If the code is not a number, TryParse leaves timepoint at 0, and 0 is
                    // stored.
                    int.TryParse(timepointString, out timepoint);
                    img.UserSelectedTimepoint = timepoint;
                }
                img.Selected = false;
                this.Parent.Invalidate();
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Prints the page. With scalePage, the whole page is fitted to the paper and centred, and
        /// children receive a size ratio. Without it, the page is drawn at paper scale and centred
        /// on the printable area.
        /// </summary>
        public void DrawToPrinter(Graphics g, PrintPageEventArgs e, bool scalePage)
        {
            float scalePageTransform = 1;
            // Mono's printer Graphics (libgdiplus) never gets its bounds set, so an empty visible
            // clip marks the Mono branches below. Mono's page bounds also stay portrait on
            // landscape paper, so they are turned here.
            bool monoPrinter = g.VisibleClipBounds.IsEmpty;
            if (monoPrinter && e.PageSettings.Landscape)
                e = new PrintPageEventArgs(g, e.MarginBounds, new Rectangle(0, 0, e.PageBounds.Height, e.PageBounds.Width), e.PageSettings);
            if (scalePage)
            {
                //render with margins. scale to printer dpi                
                scalePageTransform = (_PageWidth / (e.PageBounds.Width / 100f));

                //scale the page to fit on the paper
                float drawPageScale = e.PageBounds.Width / (g.DpiX * _PageWidth);

                if ((drawPageScale * g.DpiX * _PageHeight) > e.PageBounds.Height)
                {
                    drawPageScale = e.PageBounds.Height / (g.DpiX * _PageHeight);
                    scalePageTransform = (_PageHeight / (e.PageBounds.Height / 100f));
                }

                //determine the offset            
                Matrix rm = new Matrix();
                rm.Scale(drawPageScale, drawPageScale);

                //Apply the hard margin offset first
                rm.Translate(((float)e.PageSettings.HardMarginX / 100f) * -1f * g.DpiX, ((float)e.PageSettings.HardMarginY / 100f) * -1f * g.DpiX);

                //render in the horizontal and vertical center if necessary
                if (drawPageScale * g.DpiX * _PageWidth < e.PageBounds.Width)
                {
                    rm.Translate((e.PageBounds.Width - drawPageScale * g.DpiX * _PageWidth) / 2f, 0, MatrixOrder.Append);
                }
                if (drawPageScale * g.DpiX * _PageHeight < e.PageBounds.Height)
                {
                    rm.Translate(0, (e.PageBounds.Height - drawPageScale * g.DpiX * _PageHeight) / 2f, MatrixOrder.Append);
                }

                g.Transform = rm;
            }
            else
            {
                //render raw - centered
                int width = e.PageBounds.Width;

                // Maps page inches across the full paper width, without the aspect fitting of the
                // scalePage branch.
                float inchScale = width / (g.DpiX * _PageWidth);
                //get the lesser value considering page orientation

                // Mono's pages print to the edge, so the page bounds stand in for its printable area.
                RectangleF visibleClip = monoPrinter ? e.PageBounds : g.VisibleClipBounds;
                float drawWidth;
                float drawHeight;
                // Takes the larger clip side as the width for a landscape page, or as the height
                // for a portrait page, so the printable area matches the page orientation whatever
                // way the clip reports it.
                if (_PageWidth > _PageHeight)
                {
                    drawWidth = Math.Max(visibleClip.Width, visibleClip.Height);
                    drawHeight = Math.Min(visibleClip.Width, visibleClip.Height);
                }
                else
                {
                    drawWidth = Math.Min(visibleClip.Width, visibleClip.Height);
                    drawHeight = Math.Max(visibleClip.Width, visibleClip.Height);
                }


                // The page inches that fall outside the printable area (the clip is in
                // hundredths). Example: page width 11 with a printable width of 1050 gives 0.5
                // inch, so xOffset shifts by -0.25 inch in DpiX units, and the page centre lands
                // on the printable centre.
                float drawRectWidth = _PageWidth - drawWidth / 100f;
                float drawRectHeight = _PageHeight - drawHeight / 100f;

                float xOffset = -1f * g.DpiX * drawRectWidth / 2f;
                float yOffset = -1f * g.DpiY * drawRectHeight / 2f;

                Matrix m = new Matrix(inchScale, 0, 0, inchScale, 0, 0);
                m.Translate(xOffset, yOffset);
                g.Transform = m;

            }

            // libgdiplus converts shapes from hundredths of an inch to points but places text
            // unconverted, so text falls outside its boxes; in points both agree, though text
            // then prints at about 3/4 of its Windows size.
            if (monoPrinter)
            {
                g.PageUnit = GraphicsUnit.Point;
                // A hundredth of an inch is 0.72 points, so appending this scale keeps the printed
                // layout the same size after PageUnit switches to points.
                g.MultiplyTransform(new Matrix(.72f, 0, 0, .72f, 0, 0), MatrixOrder.Append);
            }

            //draw the background if necessary
            if (_PageSetupData.BackgroundColor != Color.White)
            {
                // The fill starts half a page before the origin and spans twice the page size, so
                // it reaches half a page beyond every edge. A white background is skipped
                // entirely.
                g.FillRectangle(new SolidBrush(_PageSetupData.BackgroundColor), (_PageWidth * g.DpiX) * -.5f, (_PageHeight * g.DpiY) * -.5f, (_PageWidth * g.DpiX) * 2f, (_PageHeight * g.DpiY) * 2f);
            }

            // Get a brush for the page number and footer text based on the background color, simply inverted
            SolidBrush backgroundInvertedBrush = new SolidBrush(Color.FromArgb(255 - _PageSetupData.BackgroundColor.R, 255 - _PageSetupData.BackgroundColor.G, 255 - _PageSetupData.BackgroundColor.B));

            // Draw the implant ledgers when exactly one image not loaded from a file is on the page
            // and one of the images carries implant information.
            ReportImage[] images = GetImageObjects();
            int implantMarkerImageIndex = -1;
            int nonFilmImageCount = 0;

            for (int i = 0; i < images.Length; i++)
            {
                ReportImage image = images[i];
                if (!image.ImageFromFile && image.LoadedImagePath != "")
                {
                    nonFilmImageCount++;
                }
                if (image.HasImplantInfo)
                {
                    implantMarkerImageIndex = i;
                }
            }

            // The boundary search below mirrors Draw. The ledgers are placed in the gaps above and
            // below the marker image and drawn before the children.
            if (nonFilmImageCount == 1 && implantMarkerImageIndex >= 0)
            {
                ReportImage implantMarkerImage = images[implantMarkerImageIndex];
                float screwMajorLineY = implantMarkerImage.Y;
                float structMajorLineY = implantMarkerImage.Y + implantMarkerImage.Height;
                var allObjects = GetAllObjects();
                float screwTPTitleBoundary = 0;
                float structTPTitleBoundary = PageHeight - 0.25f;
                foreach (var childObj in allObjects)
                {
                    if (childObj != implantMarkerImage)
                    {
                        if (childObj.Y + childObj.Height < screwMajorLineY)
                        {
                            screwTPTitleBoundary = Math.Max(screwTPTitleBoundary, childObj.Y + childObj.Height);
                        }
                        if (childObj.Y > structMajorLineY)
                        {
                            structTPTitleBoundary = Math.Min(structTPTitleBoundary, childObj.Y);
                        }
                    }
                }

                implantMarkerImage.Implants.DrawScrewNumbers = true;
                implantMarkerImage.Implants.DrawScrewLedger(g, new PointF(.5f, screwTPTitleBoundary), g.DpiX, this._DPI);
                implantMarkerImage.Implants.DrawStructLedger(g, new PointF(.5f, structTPTitleBoundary), g.DpiX, this._DPI);
            }

            //set our inch scale to the graphics object
            foreach (ReportObjectBase o in _ChildObjects)
            {
                // Children receive the printer's DPI, bitmap mode and scalePageTransform, which
                // stays 1 when the page is not scaled.
                o.Draw(g, new Point((int)g.DpiX, (int)g.DpiY), true, scalePageTransform);
            }

            //Draw the page number if in layout mode
            if (LayoutMode.Mode == EditingMode.Layouts_2D)
            {
                //dont do it if its the only page in a report
                if (Parent.GetPageCount() > 1 || OptionsContainer.GetDrawSinglePageNumbers())
                {
                    // The font size is scaled by g.DpiX / DPI, the inverse of the screen path.
                    // Example: a 600 dpi printer with DPI 96 gives 12 * 600 / 96 = 75.
                    SizeF stringSize = g.MeasureString(_PageNumber.ToString(), FontFactory.CreateFont("Verdana", 12 * g.DpiX / DPI));
                    // The printer's hard margins come from PageSettings in hundredths of an inch,
                    // and * .01 turns them into inches. Both coordinates are then converted with
                    // DpiX.
                    float x = Math.Min(PageWidth - .15f, PageWidth - e.PageSettings.HardMarginX * .01f);
                    float y = Math.Min(PageHeight - .15f, PageHeight - e.PageSettings.HardMarginY * .01f);

                    // Color accounts for the user provided background color of the report.
                    g.DrawString(_PageNumber.ToString(), FontFactory.CreateFont("Verdana", 12 * g.DpiX / DPI), backgroundInvertedBrush, x * g.DpiX - stringSize.Width, y * g.DpiX - stringSize.Height);

                }
            }

            //Draw the footer text if in layout mode
            if (LayoutMode.Mode == EditingMode.Layouts_2D)
            {
                // The footer uses the same 6-point italic text and position rules as Draw, but
                // takes its margins and DPI from the printer.
                SizeF stringSize = g.MeasureString("Produced on the Brightvale Capture System", FontFactory.CreateFont("Verdana", 6 * g.DpiX / DPI, FontStyle.Italic));
                float x = Math.Max(.5f, e.PageSettings.HardMarginX * .01f);
                float y = Math.Min(PageHeight - .15f, PageHeight - e.PageSettings.HardMarginY * .01f);

                // Color accounts for the user provided background color of the report.
                g.DrawString("Produced on the Brightvale Capture System", FontFactory.CreateFont("Verdana", 6 * g.DpiX / DPI, FontStyle.Italic), backgroundInvertedBrush, x * g.DpiX, y * g.DpiX - stringSize.Height);

            }
            // The transform is reset so the printer Graphics is left at identity for the caller.
            g.ResetTransform();
        }

        /// <summary>
        /// Checks whether any items on the layout would be outside of the provided page setup's
        /// margins
        /// </summary>
        /// <param name="setupData">page setup data to test</param>
        internal bool CheckPageSettings(PageSetupData setupData)
        {
            foreach (ReportObjectBase o in _ChildObjects)
            {
                if (o.Y < setupData.MarginTop)
                {
                    return false;
                }
                if (o.Y + o.Height > (setupData.PaperHeight - setupData.MarginBottom))
                {
                    return false;
                }
                if (o.X < setupData.MarginLeft)
                {
                    return false;
                }
                if (o.X + o.Width > (setupData.PaperWidth - setupData.MarginRight))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets the page setup data to be used for printing/saving
        /// </summary>
        internal void SetPageSettings(PageSetupData setupData, bool checkPageSize)
        {
            //save the previous page setup data
            PageSetupData oldPsd = _PageSetupData;

            //set the new page setup data in place
            _PageSetupData = setupData;

            // Loads pass false, so stored layouts are applied without rescaling or prompts. Only
            // the size fields below are updated.
            if (checkPageSize)
            {
                // Fix for line layout when changing page dims
                // Build a list of all report shapes that are lines that span the width of the page
                List<ReportShape> lineShapes = new List<ReportShape>();
                foreach (ReportObjectBase o in _ChildObjects)
                {
                    if (o.GetType() == typeof(ReportShape))
                    {
                        ReportShape rs = (ReportShape)o;
                        if (rs.ShapeType == ReportShapeType.Line)
                        {
                            if (rs.StartX < rs.EndX)
                            {
                                if (Math.Abs(rs.StartX) < .05 && Math.Abs(rs.EndX - oldPsd.PaperWidth) < .05)
                                {
                                    lineShapes.Add(rs);
                                }
                            }
                            else
                            {
                                if (Math.Abs(rs.EndX) < .05 && Math.Abs(rs.StartX - oldPsd.PaperWidth) < .05)
                                {
                                    lineShapes.Add(rs);
                                }
                            }
                        }
                    }
                }

                // Content scales by the ratio of the paper sizes before any margin fitting.
                // Example: going from 11 x 8.5 to 8.5 x 11 scales X by about 0.77 and Y by about
                // 1.29.
                if (oldPsd.PaperWidth != _PageSetupData.PaperWidth || oldPsd.PaperHeight != _PageSetupData.PaperHeight)
                {
                    //calculate the ratio of the page size change
                    float horizRatio = _PageSetupData.PaperWidth / oldPsd.PaperWidth;
                    float vertRatio = _PageSetupData.PaperHeight / oldPsd.PaperHeight;
                    ScalePageContent(horizRatio, vertRatio);
                }
                // The bounding box covers only objects that are not shapes. If the page holds only
                // shapes, the extremes stay at MaxValue and MinValue, no margin test passes, and
                // no prompt appears.
                float leftMost = float.MaxValue;
                float rightMost = float.MinValue;
                float topMost = float.MaxValue;
                float bottomMost = float.MinValue;

                foreach (ReportObjectBase o in _ChildObjects)
                {
                    // Dont include shapes in content bounding box calculation
                    // because full width lines are reset to the new page width below
                    if (o.GetType() != typeof(ReportShape))
                    {
                        leftMost = Math.Min(leftMost, o.X);
                        rightMost = Math.Max(rightMost, o.X + o.Width);
                        topMost = Math.Min(topMost, o.Y);
                        bottomMost = Math.Max(bottomMost, o.Y + o.Height);
                    }                    
                }

                // do we want to bother trying to readjust based on margin changes?
                if (leftMost < _PageSetupData.MarginLeft ||
                    rightMost > (_PageSetupData.PaperWidth - _PageSetupData.MarginRight) ||
                    topMost < _PageSetupData.MarginTop ||
                    bottomMost > (_PageSetupData.PaperHeight - _PageSetupData.MarginBottom))
                {
                    string adjustvalue = "Some items on the layout will be outside the specified margins. Should the layout be adjusted to fit within the margins?";
                    if (System.Windows.Forms.MessageBox.Show(adjustvalue, "Adjust layout within margins?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        //get the bounding rectangle of all items on this page
                        RectangleF boundingRect = new RectangleF(leftMost, topMost, rightMost - leftMost, bottomMost - topMost);
                        RectangleF marginRect = new RectangleF(_PageSetupData.MarginLeft, _PageSetupData.MarginTop, _PageSetupData.PaperWidth - _PageSetupData.MarginLeft - _PageSetupData.MarginRight, _PageSetupData.PaperHeight - _PageSetupData.MarginTop - _PageSetupData.MarginBottom);


                        // If the content is smaller than the margin box on both axes, shifting is
                        // enough. Left and top take precedence over right and bottom. Example:
                        // left 0.2 with MarginLeft 0.5 gives xDelta 0.3.
                        if (boundingRect.Width < marginRect.Width && boundingRect.Height < marginRect.Height)
                        {
                            //we can simply reposition the object within the rect
                            float xDelta = 0;
                            float yDelta = 0;

                            if (boundingRect.Left < marginRect.Left)
                            {
                                xDelta = marginRect.Left - boundingRect.Left;
                            }
                            else if (boundingRect.Right > marginRect.Right)
                            {
                                xDelta = marginRect.Right - boundingRect.Right;
                            }

                            if (boundingRect.Top < marginRect.Top)
                            {
                                yDelta = marginRect.Top - boundingRect.Top;
                            }
                            else if (boundingRect.Bottom > marginRect.Bottom)
                            {
                                yDelta = marginRect.Bottom - boundingRect.Bottom;
                            }
                            OffsetPageContent(xDelta, yDelta);
                        }
                        else
                        {
                            //scale the content to fit within the margins
                            float xScale = 1;
                            float yScale = 1;
                            if (boundingRect.Width > marginRect.Width)
                            {
                                xScale = marginRect.Width / boundingRect.Width;
                            }
                            if (boundingRect.Height > marginRect.Height)
                            {
                                yScale = marginRect.Height / boundingRect.Height;
                            }

                            boundingRect = ScalePageContent(xScale, yScale);

                            //reposition within margins -
                            //we can simply reposition the object within the rect
                            float xDelta = 0;
                            float yDelta = 0;

                            if (boundingRect.Left < marginRect.Left)
                            {
                                xDelta = marginRect.Left - boundingRect.Left;
                            }
                            else if (boundingRect.Right > marginRect.Right)
                            {
                                xDelta = marginRect.Right - boundingRect.Right;
                            }

                            if (boundingRect.Top < marginRect.Top)
                            {
                                yDelta = marginRect.Top - boundingRect.Top;
                            }
                            else if (boundingRect.Bottom > marginRect.Bottom)
                            {
                                yDelta = marginRect.Bottom - boundingRect.Bottom;
                            }
                            OffsetPageContent(xDelta, yDelta);
                        }
                    }

                    // Fix for line layout when changing page dims
                    foreach (ReportShape rs in lineShapes)
                    {
                        rs.StartX = 0;
                        rs.EndX = _PageSetupData.PaperWidth;
                    }
                }
            }

            //update the main page size
            _PageWidth = setupData.PaperWidth;
            _PageHeight = setupData.PaperHeight;
            _PageWidth = setupData.PaperWidth;
            _PageHeight = setupData.PaperHeight;
            _MarginTop = setupData.MarginTop;
            _MarginBottom = setupData.MarginBottom;
            _MarginLeft = setupData.MarginLeft;
            _MarginRight = setupData.MarginRight;


            // Raised with null because the whole page may have changed.
            if (OnObjectChanged != null)
            {
                OnObjectChanged(null);
            }
        }

        /// <summary>
        /// Multiplies every child's X, Width, Y and Height about the page origin; shapes also get
        /// their line endpoints scaled. Returns the bounding box of the non-shape objects after
        /// scaling.
        /// </summary>
        private RectangleF ScalePageContent(float widthScale, float heightScale)
        {
            float leftMost = float.MaxValue;
            float rightMost = float.MinValue;
            float topMost = float.MaxValue;
            float bottomMost = float.MinValue;

            foreach (ReportObjectBase o in _ChildObjects)
            {
                o.X *= widthScale;
                o.Y *= heightScale;
                o.Width *= widthScale;
                o.Height *= heightScale;

                // Fix for line layout when changing page dims
                // Dont include shapes in content bounding box calculation
                // because line shapes will always scale with width or height change 
                // and be left unchanged in opposite scale direction...
                if (o.GetType() != typeof(ReportShape))
                {
                    leftMost = Math.Min(leftMost, o.X);
                    rightMost = Math.Max(rightMost, o.X + o.Width);
                    topMost = Math.Min(topMost, o.Y);
                    bottomMost = Math.Max(bottomMost, o.Y + o.Height);
                }
                else
                {
                    o.StartX *= widthScale;
                    o.EndX *= widthScale;
                    o.StartY *= heightScale;
                    o.EndY *= heightScale;
                }

            }
            return new RectangleF(leftMost, topMost, rightMost - leftMost, bottomMost - topMost);
        }

        /// <summary>
        /// Shifts every child by the same inch offsets. Shapes also have both endpoints moved, so
        /// lines stay aligned with their boxes.
        /// </summary>
        private void OffsetPageContent(float offsetX, float offsetY)
        {
            foreach (ReportObjectBase o in _ChildObjects)
            {
                o.X = o.X + offsetX;
                o.Y = o.Y + offsetY;
                if (o.GetType() == typeof(ReportShape))
                {
                    o.StartX += offsetX;
                    o.StartY += offsetY;
                    o.EndX += offsetX;
                    o.EndY += offsetY;
                }

            }
        }

        /// <summary>
        /// Returns the currrent page setup data if present
        /// </summary>
        public PageSetupData GetPageSettings()
        {
            return _PageSetupData;
        }

        /// <summary>
        /// Appends one Page element carrying a PageNum attribute, the page setup if one is set, and
        /// one ReportObject element per non-annotation child, in stacking order. Annotations are
        /// left out here; ExportToXml writes them.
        /// </summary>
        public void SaveToXml(ref XmlElement templateElement)
        {
            XmlElement pageElement = templateElement.OwnerDocument.CreateElement("Page");

            XmlAttribute pageNumAttr = templateElement.OwnerDocument.CreateAttribute("PageNum");
            pageNumAttr.Value = _PageNumber.ToString();
            pageElement.Attributes.Append(pageNumAttr);

            if (_PageSetupData != null)
            {
                XmlElement pageSetupElement = _PageSetupData.ToXml(templateElement.OwnerDocument);
                pageElement.AppendChild(pageSetupElement);
            }

            foreach (ReportObjectBase obj in _ChildObjects)
            {
                if (!obj.IsAnnotation)
                {
                    XmlElement reportObjectUnredactedElement = templateElement.OwnerDocument.CreateElement("ReportObject");
                    //element will include it's type and data
                    obj.SaveToXml(ref reportObjectUnredactedElement);
                    pageElement.AppendChild(reportObjectUnredactedElement);
                }
            }
            templateElement.AppendChild(pageElement);
        }

        /// <summary>
        /// Page setup goes through SetPageSettings with checkPageSize false, so no prompt or
        /// rescale happens. Elements with no Type child, no Value attribute or an unknown type name
        /// are skipped without error.
        /// </summary>
        public void LoadFromXml(XmlElement pageElement, int fileFormat)
        {
            //get the page setup objects if any
            XmlElement pageSetupElement = (XmlElement)pageElement["PageSetup"];
            if (pageSetupElement != null)
            {
                PageSetupData setupData = PageSetupData.FromXml(pageSetupElement);
                SetPageSettings(setupData, false);
            }

            XmlNodeList objectNodes = pageElement.SelectNodes("ReportObject");
            foreach (XmlElement objElement in objectNodes)
            {
                //create the correct element type from the xml type element.
                XmlElement typeElement = (XmlElement)objElement["Type"];
                if (typeElement != null)
                {
                    XmlAttribute typeAttr = typeElement.Attributes["Value"];
                    if (typeAttr != null)
                    {
                        ReportObjectBase outObj = null;
                        switch (typeAttr.Value)
                        {
                            case "ReportLabel":
                                outObj = new ReportLabel();
                                break;

                            case "ReportImage":
                                outObj = new ReportImage(Guid.Empty);
                                //Important!!! images need the id mismatched event
                                ((ReportImage)outObj).OnImageSetIdMismatch += new ImageSetIdMismatch(ReportPage_OnImageSetIdMismatch);
                                break;

                            case "ReportImageCluster":
                                outObj = new ReportImageCluster(Guid.Empty);
                                break;

                            case "ReportLogoGroup":
                                //report group objects are only read from file format 3 on
                                if (fileFormat < 3)
                                    break;
                                outObj = new ReportObjectGroup();
                                break;

                            case "ReportCephMeasurementsList":
                                outObj = new ReportCephMeasurementsList();
                                break;

                            case "ReportTxSimLedger":
                                outObj = new ReportTxSimLedger();
                                break;
                            case "ReportShape":
                                outObj = new ReportShape();
                                break;
                        }

                        if (outObj != null)
                        {
                            //objects need an internal handle back to the owning page...
                            //set this before loading so that any child objects like matrix are created with a known owner
                            outObj.SetParent(this);
                            // Each object is loaded before AddReportObject. AddReportObject then
                            // sets DPI and Z from the object's position in the document order, so
                            // any Z loaded from the XML is replaced.
                            outObj.LoadFromXml(objElement, fileFormat);
                            outObj.OnObjectChanged += new ReportObjectChanged(ReportObject_OnObjectChanged);
                            AddReportObject(outObj);

                            // Images take the current patient and timepoint
                            if (typeAttr.Value == "ReportImage")
                            {
                                ((ReportImage)outObj).MisarioPatientTimepoint = VeltalorPatientInfoStrings.Get().TP;
                                ((ReportImage)outObj).MisarioPatientID = VeltalorPatientInfoStrings.Get().PatientID;

                                if (((ReportImage)outObj).NeedsUserTimepointSelection)
                                {
                                    // Draw reads this flag and opens the timepoint dialogs for the
                                    // flagged images on its next call.
                                    _ImagesNeedUserTimepointSelection = true;
                                }
                            }
                        }
                    }
                }
            }

            //associate measurements lists with images
            ReportCephMeasurementsList[] measurementLists = GetMeasurementListObjects();
            if (measurementLists.Length > 0)
            {
                ReportImage[] images = GetImageObjects();

                foreach (ReportCephMeasurementsList list in measurementLists)
                {
                    foreach (ReportImage img in images)
                    {
                        if (img.ImageSetID.Equals(list.LinkedImageGuid))
                        {
                            if (img.HasCephData)
                            {
                                //merge the findings w/the image.
                                list.CephData = img.GetCephData();
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes a child's change notification to the page's subscribers, with the same sender.
        /// </summary>
        void ReportObject_OnObjectChanged(ReportObjectBase sender)
        {
            //surface the object changed event up the chain
            if (OnObjectChanged != null)
                OnObjectChanged(sender);
        }

        /// <summary>
        /// Same layout as SaveToXml, but every child is written, annotations included, through each
        /// object's ExportToXml.
        /// </summary>
        public void ExportToXml(ref XmlElement templateElement)
        {
            XmlElement pageElement = templateElement.OwnerDocument.CreateElement("Page");

            XmlAttribute pageNumAttr = templateElement.OwnerDocument.CreateAttribute("PageNum");
            pageNumAttr.Value = _PageNumber.ToString();
            pageElement.Attributes.Append(pageNumAttr);

            if (_PageSetupData != null)
            {
                XmlElement pageSetupElement = _PageSetupData.ToXml(templateElement.OwnerDocument);
                pageElement.AppendChild(pageSetupElement);
            }

            foreach (ReportObjectBase obj in _ChildObjects)
            {
                XmlElement reportObjectUnredactedElement = templateElement.OwnerDocument.CreateElement("ReportObject");
                //element will include it's type and data
                obj.ExportToXml(ref reportObjectUnredactedElement);
                pageElement.AppendChild(reportObjectUnredactedElement);
            }
            templateElement.AppendChild(pageElement);
        }

        /// <summary>
        /// Imports only labels, images, image clusters and, from format 3 on, logo groups; any
        /// other type is skipped. Parents are set by AddReportObject after import, and no timepoint
        /// prompt is queued.
        /// </summary>
        public void ImportFromXml(XmlElement pageElement, int fileFormat)
        {
            //get the page setup objects if any
            XmlElement pageSetupElement = (XmlElement)pageElement["PageSetup"];
            if (pageSetupElement != null)
            {
                PageSetupData setupData = PageSetupData.FromXml(pageSetupElement);
                SetPageSettings(setupData, false);
            }

            XmlNodeList objectNodes = pageElement.SelectNodes("ReportObject");
            foreach (XmlElement objElement in objectNodes)
            {
                //create the correct element type from the xml type element.
                XmlElement typeElement = (XmlElement)objElement["Type"];
                if (typeElement != null)
                {
                    XmlAttribute typeAttr = typeElement.Attributes["Value"];
                    if (typeAttr != null)
                    {
                        ReportObjectBase outObj = null;
                        switch (typeAttr.Value)
                        {
                            case "ReportLabel":
                                outObj = new ReportLabel();
                                break;

                            case "ReportImage":
                                outObj = new ReportImage(Guid.Empty);
                                //Important!!! images need the id mismatched event
                                ((ReportImage)outObj).OnImageSetIdMismatch += new ImageSetIdMismatch(ReportPage_OnImageSetIdMismatch);
                                break;

                            case "ReportImageCluster":
                                outObj = new ReportImageCluster(Guid.Empty);
                                break;

                            case "ReportLogoGroup":
                                //report group objects are only read from file format 3 on
                                if (fileFormat < 3)
                                    break;
                                outObj = new ReportObjectGroup();
                                break;
                        }

                        if (outObj != null)
                        {
                            outObj.ImportFromXml(objElement, fileFormat);
                            outObj.OnObjectChanged += new ReportObjectChanged(ReportObject_OnObjectChanged);
                            AddReportObject(outObj);

                            // Images take the current patient and timepoint
                            if (typeAttr.Value == "ReportImage")
                            {
                                ((ReportImage)outObj).MisarioPatientID = VeltalorPatientInfoStrings.Get().PatientID;
                                ((ReportImage)outObj).MisarioPatientTimepoint = VeltalorPatientInfoStrings.Get().TP;
                            }
                        }
                    }
                }
            }
        }
    }
}
