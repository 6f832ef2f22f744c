/*
 * Holds the shared state and behaviour of an object placed on a report page. That state covers
 * position and size in inches, a line given by start and end points, line styling, lock and
 * annotation flags, and a change event. Setters that alter geometry or appearance raise
 * OnObjectChanged. The line-point setters first rebuild the bounding box through UpdateRect.
 * Drawing multiplies the inch values by the DPI passed in and draws selection marks only when not
 * printing. SaveToXml and LoadFromXml write and read the same child elements, and GetDragCorner
 * needs SetParent to have been called first, because it reads the parent page's DPI and width.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace Imaging.Reports.ReportObjects
{
    public abstract class ReportObjectBase
    {

        /// <summary>
        /// Written to XML as the Type element by SaveToXml; LoadFromXml does not read it back, so
        /// it keeps whatever value the instance was constructed with.
        /// </summary>
        protected string _Type = "Object";
        /// <summary>
        /// A fresh Guid for each new instance; LoadFromXml replaces it when the XML carries an ID
        /// element with a Value attribute.
        /// </summary>
        protected Guid _ID = Guid.NewGuid();

        /// <summary>
        /// Half-size, in screen pixels, of the square around each corner that GetDragCorner treats
        /// as a hit; the test is strict, so a point must be within 4 pixels of the corner on both
        /// axes.
        /// </summary>
        protected const int DRAGBOXRADIUS = 5;


        /// <summary>
        /// Position of the top-left corner in inches, since every drawing path multiplies it by a
        /// DPI to get pixels.
        /// </summary>
        protected float _XPos;
        protected float _YPos;

        /// <summary>
        /// Default size is 2 by 0.25 inches; the Width and Height setters never go below 0.15, but
        /// LoadFromXml writes these fields directly.
        /// </summary>
        protected float _Width = 2.0f;
        protected float _Height = 0.25f;

        protected int _ScreenDPI = 96;

        /// <summary>
        /// Point.Empty converts implicitly to PointF, so both ends start at (0,0) until set.
        /// </summary>
        protected System.Drawing.PointF _LineStartPoint = Point.Empty;
        protected System.Drawing.PointF _LineEndPoint = Point.Empty;

        protected float _LineWidth = 0.50f;
        protected Color _LineColor = Color.Red;

        protected ReportShapeLineStyle _LineStyle = ReportShapeLineStyle.Solid;

        protected int _ZOrder = 0;

        protected bool _Selected = false;

        protected bool _Visible = true;

        protected bool _Locked = false;

        /// <summary>
        /// Set only through SetParent; GetDragCorner dereferences it without a null check.
        /// </summary>
        protected ReportPage _ParentPage = null; //reference to page that contains this report object.

        protected IPropDialog _PropDialog = null;

        private ReportObjectChanged _ObjectChanged;
        /// <summary>
        /// Custom accessors wrap each handler in a new ReportObjectChanged before combining or
        /// removing it, and the backing field is null until the first handler is added, which is
        /// why every raiser checks it first.
        /// </summary>
        public event ReportObjectChanged OnObjectChanged
        {
            add { if (_ObjectChanged == null)
                    _ObjectChanged = new ReportObjectChanged(value);
                else
                    _ObjectChanged += new ReportObjectChanged(value);
            }
            remove { _ObjectChanged -= new ReportObjectChanged(value);}
        }


        /// <summary>
        /// Changes here raise no event; the flag selects a blue selection pen and an extra icon in
        /// DrawSelectionFrame.
        /// </summary>
        private bool _IsAnnotation = false;


        protected bool _AlwaysDeleteOnClusterSplit = false;


        /// <summary>
        /// Win32 GDI call that reads a capability of a device context, used here only for the
        /// desktop's logical pixels per inch.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
	    private static extern int GetDeviceCaps(nint hDC, int nIndex);

        /// <summary>
        /// GDI capability indexes for logical pixels per inch, horizontally and vertically.
        /// </summary>
        private enum DeviceCap
        {
        LOGPIXELSX = 88,
        LOGPIXELSY = 90
        }

        /// <summary>
        /// Reads the desktop DPI through a Graphics made from a null window handle and divides it
        /// by 96, so 96 DPI gives 1.0 and 144 DPI gives 1.5.
        /// </summary>
        private static float GetScaleFactor()
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);
            System.IntPtr desktop = g.GetHdc();
            // Only the horizontal value feeds the result; the vertical reading is taken but not
            // used in the return value.
            int LogicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSX);
            int PhysicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSY);
            g.ReleaseHdc(desktop); // under Mono a Graphics finalized with its HDC taken ends the process
            return (float)LogicalScreenHeight / 96;
        }

        /// <summary>
        /// Computed once, when the type is first used, and shared by every instance.
        /// </summary>
        protected static float _ScaleFactor = ReportObjectBase.GetScaleFactor();

        /// <summary>
        /// Icons are loaded lazily from embedded resources on first use and cached in static fields
        /// shared by all report objects.
        /// </summary>
        private static Image _LockIcon = null;
        private static Image _AnnotationIcon = null;

        /// <summary>
        /// Because the icon fields are static, clearing them affects every instance; the next
        /// selected draw reloads them from the assembly resources.
        /// </summary>
        public virtual void Dispose()
        {
            _ParentPage = null;
            _LockIcon = null;
            _AnnotationIcon = null;
        }


        public Guid ID
        {
            get { return _ID; }
        }

        public string Type
        {
            get { return _Type; }
        }

        public ReportPage Parent
        {
            get { return _ParentPage; }
        }

        /// <summary>
        /// Selection state raises no change event; it only controls whether DrawSelectionFrame
        /// draws anything.
        /// </summary>
        public virtual bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; }
        }

        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }


        /// <summary>
        /// X and Y raise the change event after every assignment, even when the value is unchanged.
        /// </summary>
        public float X
        {
            get { return _XPos; }
            set { _XPos = value; if(_ObjectChanged != null) _ObjectChanged(this); }
        }

        public float Y
        {
            get { return _YPos; }
            set { _YPos = value; if (_ObjectChanged != null) _ObjectChanged(this); }
        }

        /// <summary>
        /// Z order is stored and saved to XML but assigning it raises no event.
        /// </summary>
        public int Z
        {
            get { return _ZOrder; }
            set { _ZOrder = value; }
        }
        /// <summary>
        /// Values under 0.15 are clamped, so assigning 0 or a negative width stores 0.15 and still
        /// raises the event.
        /// </summary>
        public float Width
        {
            get { return _Width; }
            set { if (value < 0.15f) _Width = 0.15f; else _Width = value; 
                if (_ObjectChanged != null) _ObjectChanged(this); }
        }

        public float Height
        {
            get { return _Height; }
            set { if (value < 0.15f) _Height = 0.15f; else _Height = value; 
                if (_ObjectChanged != null) _ObjectChanged(this); }
        }

        public int ScreenDPI
        {
            get { return _ScreenDPI; }
            set { _ScreenDPI = value; }
        }

        public float LineWidth
        {
            get { return _LineWidth; }
            set { _LineWidth = value; if (_ObjectChanged != null) _ObjectChanged(this); }
        }
        public Color LineColor
        {
            get { return _LineColor; }
            set { _LineColor = value; if (_ObjectChanged != null) _ObjectChanged(this); }
        }
        public ReportShapeLineStyle LineStyle
        {
            get { return _LineStyle; }
            set { _LineStyle = value; if (_ObjectChanged != null) _ObjectChanged(this); }
        }
        /// <summary>
        /// The point setters all follow the same order: store the coordinate, rebuild the bounding
        /// rectangle, then raise the event, so listeners see a box that already matches the line.
        /// </summary>
        public PointF StartPoint
        {
            get { return _LineStartPoint; }
            set { _LineStartPoint = value; UpdateRect(); if (_ObjectChanged != null) _ObjectChanged(this); }
        }
        public float StartX
        {
            get { return _LineStartPoint.X; }
            // Mutating the field works because _LineStartPoint is a field, not a property;
            // UpdateRect then goes through the Width and Height setters, so one assignment can
            // raise the change event three times.
            set { _LineStartPoint.X = value; UpdateRect(); if (_ObjectChanged != null) _ObjectChanged(this); }
        }
        public float StartY
        {
            get { return _LineStartPoint.Y; }
            set { _LineStartPoint.Y = value; UpdateRect(); if (_ObjectChanged != null) _ObjectChanged(this); }
        }

        public float EndX
        {
            get { return _LineEndPoint.X; }
            set { _LineEndPoint.X = value; UpdateRect(); if (_ObjectChanged != null) _ObjectChanged(this); }
        }
        public float EndY
        {
            get { return _LineEndPoint.Y; }
            set { _LineEndPoint.Y = value; UpdateRect(); if (_ObjectChanged != null) _ObjectChanged(this); }
        }
        public PointF EndPoint
        {
            get { return _LineEndPoint; }
            set { _LineEndPoint = value; UpdateRect(); if (_ObjectChanged != null) _ObjectChanged(this); }
        }

        /// <summary>
        /// Derives X, Y, Width and Height from the two line endpoints, keeping the rectangle bounds
        /// in step with the line for hit-testing and the selection frame.
        /// </summary>
        protected void UpdateRect()
        {
            // When both ends lie within 0.15 on each axis, the end point is pushed 0.15
            // horizontally away from the start: start (1,1) and end (1.05,1.1) gives end X 1.15,
            // so the box becomes X 1, Y 1, width 0.15.
            if(Math.Abs(_LineEndPoint.X-_LineStartPoint.X) < 0.15f && Math.Abs(_LineEndPoint.Y-_LineStartPoint.Y) < 0.15f)
            {
                if (_LineStartPoint.X > _LineEndPoint.X)
                    _LineEndPoint.X = _LineStartPoint.X - 0.15f;
                else
                    _LineEndPoint.X = _LineStartPoint.X + 0.15f;
            }
            // The top-left corner is the smaller coordinate on each axis, so the line may run in
            // any direction.
            _XPos = Math.Min(_LineStartPoint.X, _LineEndPoint.X);
            _YPos = Math.Min(_LineStartPoint.Y, _LineEndPoint.Y);
            // These go through the setters, so a horizontal line from (1,2) to (3,2) gets Width 2
            // and a zero height clamped to 0.15.
            Width = Math.Max(_LineStartPoint.X, _LineEndPoint.X) - _XPos;
            Height = Math.Max(_LineStartPoint.Y, _LineEndPoint.Y) - _YPos;
        }

        public bool Locked
        {
            get { return _Locked; }
            set { _Locked = value; if (_ObjectChanged != null) _ObjectChanged(this); }
        }

        /// <summary>
        /// Virtual so subclasses can compute or veto annotation status; the base setter stores the
        /// flag without raising an event.
        /// </summary>
        public virtual bool IsAnnotation
        {
            get { return _IsAnnotation; }
            set { _IsAnnotation = value; }
        }

        public virtual bool DeleteOnGroupSplit
        {
            get { return _AlwaysDeleteOnClusterSplit; }
            set { _AlwaysDeleteOnClusterSplit = value; if (_ObjectChanged != null) _ObjectChanged(this); }
        }

        /// <summary>
        /// When a subclass returns false, DrawSelectionFrame draws the widened line outline with
        /// endpoint handles instead of a rectangle with corner handles.
        /// </summary>
        public virtual bool HasRectangleBounds
        {
            get { return true; }
        }

        public IPropDialog PropDialog
        {
            get { return _PropDialog; }
        }

        /// <summary>
        /// Lets callers notify listeners after changing state through members that do not raise the
        /// event themselves, such as Z or Selected.
        /// </summary>
        public virtual void RaiseChangedEvent()
        {
            if(_ObjectChanged != null)
                _ObjectChanged(this);
        }

        /// <summary>
        /// Returns true if the object's rectangle and the selection rectangle overlap at all,
        /// including either one wholly containing the other; both are in inches.
        /// </summary>
        public virtual bool CheckBounds(System.Drawing.RectangleF selectionRect)
        {
            System.Drawing.RectangleF Bounds = new System.Drawing.RectangleF(_XPos, _YPos, _Width, _Height);
            if (selectionRect.Contains(Bounds) || Bounds.Contains(selectionRect) || selectionRect.IntersectsWith(Bounds))
                return true;
            return false;
        }


        /// <summary>
        /// Maps the object's corners into control pixels and reports which corner, if any, the test
        /// point is on; offset is the page's pixel origin in the control.
        /// </summary>
        public virtual DragDirection GetDragCorner(System.Drawing.Point testPoint, Point offset, int pageRenderWidth)
        {
            // Ratio of the rendered width to the page's full width at its DPI: an 8.5 inch page at
            // 96 DPI rendered 408 pixels wide gives 408 / 816 = 0.5.
            float scale = pageRenderWidth / (float)(_ParentPage.DPI * _ParentPage.PageWidth);
            int startX, startY, width, height;
            // Inches times DPI times scale, plus the offset; with the numbers above, X = 1 gives
            // 48 pixels plus offset.X, truncated toward zero by the int cast.
            startX = (int)(X * _ParentPage.DPI * scale) + offset.X;
            startY = (int)(Y * _ParentPage.DPI * scale) + offset.Y;
            width = (int)(Width * _ParentPage.DPI * scale);
            height = (int)(Height * _ParentPage.DPI * scale);
            
            // Corners are tested in the order UpLeft, DownLeft, UpRight, DownRight, so when an
            // object is small enough for hit zones to overlap, the earlier corner wins.
            if (Math.Abs(startX - testPoint.X) < DRAGBOXRADIUS &&
               Math.Abs(startY - testPoint.Y) < DRAGBOXRADIUS)
                return DragDirection.UpLeft;
            else if (Math.Abs(startX - testPoint.X) < DRAGBOXRADIUS &&
               Math.Abs(startY + height - testPoint.Y) < DRAGBOXRADIUS)
                return DragDirection.DownLeft;
            else if (Math.Abs(startX + width - testPoint.X) < DRAGBOXRADIUS &&
               Math.Abs(startY - testPoint.Y) < DRAGBOXRADIUS)
                return DragDirection.UpRight;
            else if (Math.Abs(startX + width - testPoint.X) < DRAGBOXRADIUS &&
               Math.Abs(startY + height - testPoint.Y) < DRAGBOXRADIUS)
                return DragDirection.DownRight;
            // Returned when the point is near none of the four corners, including any point on an
            // edge away from a corner.
            return DragDirection.None;
        }

        /// <summary>
        /// Builds a closed band around the line in inch units by widening a degenerate polygon made
        /// of the two endpoints.
        /// </summary>
        protected GraphicsPath GetLineBoundsInInches()
        {
            GraphicsPath polygonPath = new GraphicsPath();
            // Each endpoint is repeated so AddPolygon receives four points; the shape still has
            // zero area until Widen thickens it.
            PointF[] gPoints = new PointF[4];
            gPoints[0] = new PointF(_LineStartPoint.X, _LineStartPoint.Y);
            gPoints[1] = new PointF(_LineStartPoint.X, _LineStartPoint.Y);
            gPoints[2] = new PointF(_LineEndPoint.X, _LineEndPoint.Y);
            gPoints[3] = new PointF(_LineEndPoint.X, _LineEndPoint.Y);
            polygonPath.AddPolygon(gPoints);
            // The pen width is the line width times 0.03937 plus 0.11811, so even a zero-width
            // line gets a band; a line width of 0.5 gives about 0.138 inches.
            polygonPath.Widen(new Pen(System.Drawing.Color.Black, (_LineWidth * 0.03937f) + 0.11811f), new Matrix(), 0f);
            return polygonPath;
        }

        /// <summary>
        /// Same band as GetLineBoundsInInches but in device pixels, with each point scaled by the
        /// DPI passed in.
        /// </summary>
        protected GraphicsPath GetLineBounds(Point DPI)
        {
            GraphicsPath polygonPath = new GraphicsPath();
            PointF[] gPoints = new PointF[4];
            gPoints[0] = new PointF(_LineStartPoint.X * DPI.X, _LineStartPoint.Y * DPI.Y);
            gPoints[1] = new PointF(_LineStartPoint.X * DPI.X, _LineStartPoint.Y * DPI.Y);
            gPoints[2] = new PointF(_LineEndPoint.X * DPI.X, _LineEndPoint.Y * DPI.Y);
            gPoints[3] = new PointF(_LineEndPoint.X * DPI.X, _LineEndPoint.Y * DPI.Y);
            polygonPath.AddPolygon(gPoints);
            // Both parts of the pen width are scaled by DPI.X only; at 96 DPI a line width of 0.5
            // gives a band of about 13.2 pixels.
            polygonPath.Widen(new Pen(System.Drawing.Color.Black, ((_LineWidth * 0.03937f) * DPI.X) + (0.11811f * DPI.X)), new Matrix(), 0);
            return polygonPath;
        }

        /// <summary>
        /// Applies a drag delta, in inches, to the corner being dragged while keeping the opposite
        /// corner fixed; each property assignment raises the change event.
        /// </summary>
        public virtual void Resize(float xDiff, float yDiff, DragDirection resizeDirection)
        {
            switch (resizeDirection)
            {
                // Moving the top-left corner right by 0.25 adds 0.25 to X and takes 0.25 from
                // Width, so the right edge stays put; the Y pair works the same way.
                case DragDirection.UpLeft:
                    X += xDiff;
                    Width -= xDiff;
                    Y += yDiff;
                    Height -= yDiff;
                    break;
                case DragDirection.DownLeft:
                    X += xDiff;
                    Width -= xDiff;
                    Height += yDiff;
                    break;
                case DragDirection.UpRight:
                    Width += xDiff;
                    Y += yDiff;
                    Height -= yDiff;
                    break;
                case DragDirection.DownRight:
                    Width += xDiff;
                    Height += yDiff;
                    break;

            }
            // Uses the Height and Width setters, so the 0.15 floor those setters apply also holds
            // here.
            if (Height <= 0.05)
                Height = 0.05f;
            if (Width <= 0.05)
                Width = 0.05f;
        }
 

        /// <summary>
        /// Must be called before GetDragCorner, which reads the page's DPI and width.
        /// </summary>
        public void SetParent(ReportPage page)
        {
            _ParentPage = page;
        }

        /// <summary>
        /// method: Draw
        /// description: This methods draws the report object.  You can specifiy the DPI of the output device.
        /// Conventions:
        /// 1. The DPI is the RESOLUTION.  So for a 400 pixel wide bitmap that is 1 inch wide, the DPI is 400.
        /// 2. The origin for the all report objects in the XYZ coordinate system assumes the default rendering resolution is 96 DPI or Screen.DPI.
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="DPI"></param>
        /// <param name="toPrinter"></param>
        public virtual void Draw(Graphics g, Point DPI, bool toPrinter)
        {

            // The base object has no content of its own, so it draws only its selection frame;
            // subclasses draw their content and can call this.
            DrawSelectionFrame(g, DPI, toPrinter);
        }

        /// <summary>
        /// The base ignores scale and forwards to the three-argument overload, so subclasses that
        /// don't override it draw at the DPI alone.
        /// </summary>
        public virtual void Draw(Graphics g, Point DPI, bool toPrinter, float scale)
        {
            Draw(g, DPI, toPrinter);
        }

        public virtual void DrawSelectionFrame(Graphics g, Point DPI, bool toPrinter)
        {
            // Nothing is drawn for unselected objects or for printer output, so handles never
            // appear on paper.
            if (Selected && !toPrinter)
            {
                // Red marks ordinary objects and blue marks annotations.
                Pen selPen = Pens.Red;
                if (IsAnnotation)
                    selPen = Pens.Blue;
                if (HasRectangleBounds)
                {
                    g.DrawRectangle(selPen, new Rectangle((int)(DPI.X * X), (int)(DPI.Y * Y), (int)(DPI.X * _Width), (int)(DPI.Y * _Height)));
                    // A locked object shows a 20-pixel lock icon inside its top-right corner
                    // instead of resize handles.
                    if (Locked)
                    {
                        // Loaded once from the embedded resource and then reused by every
                        // instance.
                        if (_LockIcon == null)
                            _LockIcon = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.lock.png"));
                        g.DrawImage(_LockIcon, new Rectangle((int)(DPI.X * X) + (int)(DPI.X * _Width) - 20, (int)(DPI.Y * Y), 20, 20));
                    }
                    else
                    {
                        // Four 10-pixel handles centred on the corners, each shifted 1 pixel
                        // toward the inside of the frame.
                        g.DrawRectangle(selPen, new Rectangle(((int)(DPI.X * X) - 5) + 1, ((int)(DPI.Y * Y) - 5) + 1, 10, 10));
                        g.DrawRectangle(selPen, new Rectangle((((int)(DPI.X * X) + (int)(DPI.X * _Width)) - 5) - 1, ((int)(DPI.Y * Y) - 5) + 1, 10, 10));
                        g.DrawRectangle(selPen, new Rectangle(((int)(DPI.X * X) - 5) + 1, (((int)(DPI.Y * Y) + (int)(DPI.Y * _Height)) - 5) - 1, 10, 10));
                        g.DrawRectangle(selPen, new Rectangle((((int)(DPI.X * X) + (int)(DPI.X * _Width)) - 5) - 1, (((int)(DPI.Y * Y) + (int)(DPI.Y * _Height)) - 5) - 1, 10, 10));
                    }
                    if (IsAnnotation)
                    {
                        if (_AnnotationIcon == null)
                            _AnnotationIcon = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.pens.png"));
                        // When the lock icon is also shown, the annotation icon moves 22 pixels
                        // further left so the two do not overlap.
                        g.DrawImage(_AnnotationIcon, new Rectangle((int)(DPI.X * X) + (int)(DPI.X * _Width) - 20 - (Locked ? 22 : 0), (int)(DPI.Y * Y), 20, 20));

                    }
                }
                else
                {
                    // Line-shaped objects outline the widened band from GetLineBounds, at the same
                    // DPI as the handles.
                    GraphicsPath polygonPath = GetLineBounds(DPI);
                    g.DrawPath(selPen, polygonPath);
                    // Handles sit on the two endpoints, not on the corners of the bounding box.
                    g.DrawRectangle(selPen, new Rectangle(((int)(DPI.X * _LineStartPoint.X) - 5) + 1, ((int)(DPI.Y * _LineStartPoint.Y) - 5) + 1, 10, 10));
                    g.DrawRectangle(selPen, new Rectangle(((int)(DPI.X * _LineEndPoint.X) - 5) + 1, ((int)(DPI.Y * _LineEndPoint.Y) - 5) + 1, 10, 10));

                    if (IsAnnotation)
                    {
                        if (_AnnotationIcon == null)
                            _AnnotationIcon = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.pens.png"));
                        // The annotation icon is placed above and left of the end point.
                        g.DrawImage(_AnnotationIcon, new Rectangle((int)(DPI.X * _LineEndPoint.X) - 20, (int)(DPI.Y * _LineEndPoint.Y) - 20, 20, 20));
                    }
                }
            }
            
        }

        /// <summary>
        /// method: SaveToXml
        /// description:  Saves the report object to an XmlElement, i.e. Converts an Object to XML
        /// </summary>
        /// <param name="objElement"></param>
        public virtual void SaveToXml(ref XmlElement objElement)
        {
            //add the Guid ID of the report object to the XML
            XmlElement xmlID = objElement.OwnerDocument.CreateElement("ID");
            // SaveToXml appends child elements in a fixed order, and LoadFromXml looks each one up
            // by name, so the order does not matter when reading.
            xmlID.SetAttribute("Value", _ID.ToString());
            objElement.AppendChild(xmlID);
            //add the type of report object to xml
            XmlElement xmltype = objElement.OwnerDocument.CreateElement("Type");
            xmltype.SetAttribute("Value", _Type);
            objElement.AppendChild(xmltype);
            //add the position and z-order of the report object to xml
            XmlElement xmlLocation = objElement.OwnerDocument.CreateElement("Location");
            xmlLocation.SetFloatAttribute("X", _XPos);
            xmlLocation.SetFloatAttribute("Y", _YPos);
            xmlLocation.SetAttribute("Z", _ZOrder.ToString());
            // The Z value is written with SetAttribute and then appended again as an attribute
            // with the same name.
            XmlAttribute ZAttrb = objElement.OwnerDocument.CreateAttribute("Z");
            ZAttrb.Value = _ZOrder.ToString();
            xmlLocation.Attributes.Append(ZAttrb);
            objElement.AppendChild(xmlLocation);
            //report object start and end point
            XmlElement startPoint = objElement.OwnerDocument.CreateElement("StartPoint");
            startPoint.SetFloatAttribute("X", _LineStartPoint.X);
            startPoint.SetFloatAttribute("Y", _LineStartPoint.Y);
            objElement.AppendChild(startPoint);
            XmlElement endPoint = objElement.OwnerDocument.CreateElement("EndPoint");
            endPoint.SetFloatAttribute("X", _LineEndPoint.X);
            endPoint.SetFloatAttribute("Y", _LineEndPoint.Y);
            objElement.AppendChild(endPoint);
            //report object width and height.
            XmlElement xmlSize = objElement.OwnerDocument.CreateElement("Size");
            xmlSize.SetFloatAttribute("Width", _Width);
            xmlSize.SetFloatAttribute("Height", _Height);
            objElement.AppendChild(xmlSize);
            //locked state of the report object.
            XmlElement xmlLock = objElement.OwnerDocument.CreateElement("Locked");
            // Booleans are written as the lowercase strings true and false, which LoadFromXml
            // compares against after lowercasing.
            if (_Locked)
                xmlLock.SetAttribute("Value", "true");
            else
                xmlLock.SetAttribute("Value", "false");
            objElement.AppendChild(xmlLock);

            XmlElement xmlAlwaysDelete = objElement.OwnerDocument.CreateElement("DeleteOnSplit");
            if (_AlwaysDeleteOnClusterSplit)
                xmlAlwaysDelete.SetAttribute("Value", "true");
            else
                xmlAlwaysDelete.SetAttribute("Value", "false");
            objElement.AppendChild(xmlAlwaysDelete);

            //the line properties.
            XmlElement xmlLine = objElement.OwnerDocument.CreateElement("Line");
            xmlLine.SetFloatAttribute("Width", _LineWidth);
            XmlAttribute xmlDashStyle = objElement.OwnerDocument.CreateAttribute("Style");
            switch (_LineStyle)
            {
                case ReportShapeLineStyle.DashDot:
                    xmlDashStyle.Value = "DashDot";
                    break;
                case ReportShapeLineStyle.Dashed:
                    xmlDashStyle.Value = "Dashed";
                    break;
                case ReportShapeLineStyle.Solid:
                    xmlDashStyle.Value = "Solid";
                    break;
            }
            xmlLine.Attributes.Append(xmlDashStyle);
            XmlElement xmlLineColor = objElement.OwnerDocument.CreateElement("Color");
            // Only red, green and blue are saved, so a colour with transparency comes back fully
            // opaque after loading.
            xmlLineColor.SetAttribute("R", _LineColor.R.ToString());
            xmlLineColor.SetAttribute("G", _LineColor.G.ToString());
            xmlLineColor.SetAttribute("B", _LineColor.B.ToString());
            xmlLine.AppendChild(xmlLineColor);
            objElement.AppendChild(xmlLine);

        }

        /// <summary>
        /// method: LoadFromXml
        /// description: Loads a report object from XML
        /// </summary>
        /// <param name="objElement"></param>
        public virtual void LoadFromXml(XmlElement objElement, int fileFormat)
        {
            //ID
            XmlElement xmlID = objElement["ID"];
            // Every element is optional; a missing one leaves the current field value, such as a
            // constructor default, in place.
            if (xmlID != null)
            {
                // new Guid throws a FormatException if the Value text is not a valid Guid.
                XmlAttribute xmlIDValue = xmlID.Attributes["Value"];
                if (xmlIDValue != null)
                    _ID = new Guid(xmlIDValue.Value);
            }
            //position and z-order
            XmlElement xmlLocation = objElement["Location"];
            if (xmlLocation != null)
            {

                // Fields are written directly, so loading raises no change event and skips
                // UpdateRect and the size clamp.
                _XPos = xmlLocation.GetFloatAttribute("X");
                _YPos = xmlLocation.GetFloatAttribute("Y");
                _ZOrder = xmlLocation.GetIntAttribute("Z");
            }

            //report object start and end point
            XmlElement startPoint = objElement["StartPoint"];
            if (startPoint != null)
            {
                float X, Y;
                X = startPoint.GetFloatAttribute("X");
                Y = startPoint.GetFloatAttribute("Y");
                _LineStartPoint = new PointF(X, Y);
            }
            XmlElement endPoint = objElement["EndPoint"];
            if (endPoint != null)
            {
                float X, Y;
                X = endPoint.GetFloatAttribute("X");
                Y = endPoint.GetFloatAttribute("Y");
                _LineEndPoint = new PointF(X, Y);
            }

            //width and height
            XmlElement xmlSize = objElement["Size"];
            if (xmlSize != null)
            {
                // A stored width or height below 0.15 is kept as-is here because the property
                // setter is bypassed.
                _Width = xmlSize.GetFloatAttribute("Width");
                _Height = xmlSize.GetFloatAttribute("Height");
            }

            //locked state
            XmlElement xmlLock = objElement["Locked"];
            if (xmlLock != null)
            {
                // GetAttribute returns an empty string when the attribute is missing, so a Locked
                // element without Value loads as unlocked.
                string xmlLockValue = xmlLock.GetAttribute("Value").ToLower();
                switch (xmlLockValue)
                {
                    case "true":
                        _Locked = true;
                        break;
                    default:
                        _Locked = false;
                        break;
                }
            }

            //always delete on split
            XmlElement xmlAlwaysDelete = objElement["DeleteOnSplit"];
            if (xmlAlwaysDelete != null)
            {
                string xmlLockValue = xmlAlwaysDelete.GetAttribute("Value").ToLower();
                switch (xmlLockValue)
                {
                    case "true":
                        _AlwaysDeleteOnClusterSplit = true;
                        break;
                    default:
                        _AlwaysDeleteOnClusterSplit = false;
                        break;
                }
            }

            //line properties
            XmlElement xmlLine = objElement["Line"];
            if (xmlLine != null)
            {
                _LineWidth = xmlLine.GetFloatAttribute("Width");
                // The style match is case-sensitive; an unknown or missing style falls back to
                // Solid.
                switch (xmlLine.GetAttribute("Style"))
                {
                    case "DashDot":
                        _LineStyle = ReportShapeLineStyle.DashDot;
                        break;
                    case "Dashed":
                        _LineStyle = ReportShapeLineStyle.Dashed;
                        break;
                    default:
                        _LineStyle = ReportShapeLineStyle.Solid;
                        break;

                }
                XmlElement xmlColor = xmlLine["Color"];
                if (xmlColor != null)
                {
                    int R, G, B;
                    R = xmlColor.GetIntAttribute("R");
                    G = xmlColor.GetIntAttribute("G");
                    B = xmlColor.GetIntAttribute("B");
                    // Color.FromArgb with three components gives an opaque colour and throws an
                    // ArgumentException if any value lies outside 0 to 255.
                    _LineColor = Color.FromArgb(R, G, B);
                }
            }

        }

        /// <summary>
        /// Virtual hook that by default writes the same XML as SaveToXml; subclasses can override
        /// it to produce a different form.
        /// </summary>
        public virtual void ExportToXml(ref XmlElement objElement)
        {
            SaveToXml(ref objElement);
        }

        /// <summary>
        /// Default import is a plain LoadFromXml with the same file format number.
        /// </summary>
        public virtual void ImportFromXml(XmlElement objElement, int fileFormat)
        {
            LoadFromXml(objElement, fileFormat);
        }

        /// <summary>
        /// Each concrete object supplies its own context menu for the given page unit.
        /// </summary>
        internal abstract ContextMenu GetContextMenu(PageUnit unit);

        /// <summary>
        /// The base object keeps no undo data and returns null; subclasses that support undo return
        /// their own snapshot.
        /// </summary>
        internal virtual IUndoSnapshotData SaveSnapshot()
        {
            return null;
        }

        /// <summary>
        /// No-op in the base, matching the null returned by SaveSnapshot.
        /// </summary>
        internal virtual void RestoreFromSnapshotData(IUndoSnapshotData snapshot)
        {

        }

        /// <summary>
        /// Each concrete object shows its own property editor.
        /// </summary>
        internal abstract void ShowProperties();


        /// <summary>
        /// method: MakeCopy
        /// description: Creates a copy of the report object.
        /// </summary>
        /// <returns></returns>
        public abstract ReportObjectBase MakeCopy();


    }
}
