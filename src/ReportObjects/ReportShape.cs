/*
 * Represents a report page object drawn as a line, arrow, rectangle or ellipse. Lines and arrows
 * are defined by two end points in page units, which are multiplied by the page DPI to get pixels.
 * Rectangles and ellipses use the base position and size, and hand hit testing, corner dragging
 * and resizing to the base class. A WinForms context menu and a property dialog change the shape
 * type, the arrow head and the lock; a horizontal or vertical lock keeps one coordinate of both
 * end points equal whenever it is set or an end point is dragged. Shape data is written to and
 * read from XML after the base data, and undo snapshots hold only the shape-specific fields.
 */
using System;
using System.Windows.Controls;
using System.Xml;
using Leadtools;
using Imaging.Reports;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Imaging.Reports.ReportObjects
{
    public class ReportShape : ReportObjectBase
    {
        private ReportShapeLock _ShapeLock; // Level of control/constraint user has over the shape
        /// <summary>
        /// The parameterless constructor leaves this default, so a new shape starts as a plain
        /// line.
        /// </summary>
        private ReportShapeType _ShapeType = ReportShapeType.Line;
        /// <summary>
        /// Arrow head width and length are scaled in Draw by the same factor as the line width, so
        /// they are in the same unit as _LineWidth.
        /// </summary>
        private float _HeadWidth = 5;
        private float _HeadLength = 5;
        private bool _FilledHead = true;
        /// <summary>
        /// True until the first Draw call, which may switch the line colour to white. MakeCopy
        /// carries it over, so a copy of a shape that has already been drawn keeps its colour and
        /// is not checked again.
        /// </summary>
        private bool _FirstDraw = true;

        //*******************************************
        // Functions ********************************
        public ReportShape()
        {
            _Type = "ReportShape";

            // In 2D layout mode the default colour is black; Draw may later swap it to white when
            // the page background is black.
            if (LayoutMode.Mode == EditingMode.Layouts_2D)
            {
                _LineColor = Color.Black;
            }
            
        }

        /// <summary>
        /// MakeCopy uses this constructor to carry the shape type into the copy.
        /// </summary>
        public ReportShape(ReportShapeType type)
        {
            _Type = "ReportShape";
            _ShapeType = type;

            if (LayoutMode.Mode == EditingMode.Layouts_2D)
            {
                _LineColor = Color.Black;
            }
        }

        //*******************************************
        // Properties *****************************
        public ReportShapeType ShapeType
        {
            get { return _ShapeType; }
            set { _ShapeType = value; }
        }

        public float ArrowWidth
        {
            get { return _HeadWidth; }
            set { _HeadWidth = value; }
        }

        public float ArrowHeight
        {
            get { return _HeadLength; }
            set { _HeadLength = value; }
        }

        public bool ArrowIsFilled
        {
            get { return _FilledHead; }
            set { _FilledHead = value; }
        }

        public ReportShapeLock ShapeLock
        {
            get { return _ShapeLock; }
            set
            {
                // Setting a lock snaps the end point to the start point at once, not only on later
                // drags. Parent must already be set, because the setter marks it dirty.
                _ShapeLock = value;
                // Example: start (1, 2) and end (4, 3) with Horizontal gives end (4, 2); with
                // Vertical it gives end (1, 3). Any other lock value is only stored.
                if (_ShapeLock == ReportShapeLock.Horizontal)
                {
                    // Set End to Start Y location
                    EndY = StartY;
                }
                else if (_ShapeLock == ReportShapeLock.Vertical)
                {
                    // Set End to Start X location
                    EndX = StartX;
                }

                Parent.IsDirty = true;
            }
        }                 

        public override bool HasRectangleBounds
        {
	        get {
                // Lines and arrows report no rectangle bounds, since they are placed by their end
                // points; every other type, including any value not listed, reports true.
                switch (_ShapeType)
                {
                    case ReportShapeType.Line:
                        return false;
                    case ReportShapeType.Arrow:
                        return false;
                    case ReportShapeType.Ellipse:
                        return true;
                    case ReportShapeType.Rectangle:
                        return true;
                    default:
                        return true;
                }
	        }
        }

        //*******************************************
        // Methods ********************************
        /// <summary>
        /// Let the object's control determine if the selection rectangle intersects itself.  The selection rectangle
        /// is in the local coordinate system of the ReportPage.
        /// </summary>
        /// <param name="selectionRect"></param>
        /// <returns></returns>
        public override bool CheckBounds(RectangleF selectionRect)
        {
            // Lines and arrows are hit-tested against their drawn outline plus both end-point
            // handles, not against a bounding box. The other types use the base rectangle test.
            switch (_ShapeType)
            {
                case ReportShapeType.Arrow:
                case ReportShapeType.Line:
                    // Get select rectangle coordinate into draw destination world

                    RectangleF selectLocalRect = new RectangleF(
                        selectionRect.X * _ParentPage.DPI,
                        selectionRect.Y * _ParentPage.DPI,
                        selectionRect.Width * _ParentPage.DPI,
                        selectionRect.Height * _ParentPage.DPI);

                    // Get the outline of the line using a region (region detects intersection with rectangles better than
                    // using the points of the line itself)
                    GraphicsPath linePath = GetLineBounds(new Point(_ParentPage.DPI, _ParentPage.DPI));

                    // GetLineBounds is called with the page DPI on both axes, so the outline is in
                    // the same pixel space as selectLocalRect.
                    Region testRegion = new Region(linePath);

                    // Add in hot points of the line
                    testRegion.Union(new RectangleF(_ParentPage.DPI * _LineStartPoint.X - 5 + 1, _ParentPage.DPI * _LineStartPoint.Y - 5 + 1, 10, 10));
                    // Each handle is a 10 by 10 pixel square offset by -5 + 1. Example: DPI 100
                    // and start X 1.0 give a square from x = 96 to x = 106, so a selection that
                    // only touches an end point still counts as a hit.
                    testRegion.Union(new RectangleF(_ParentPage.DPI * _LineEndPoint.X - 5 + 1, _ParentPage.DPI * _LineEndPoint.Y - 5 + 1, 10, 10));

                    // Check for intersection
                    testRegion.Intersect(selectLocalRect);

                    // Get the test graphic object
                    Graphics g = System.Drawing.Graphics.FromHwnd(System.Windows.Forms.Application.OpenForms[0].Handle);

                    // After Intersect, the region holds only the overlap, so any part left over
                    // means the selection touches the line or one of its handles.
                    if (!testRegion.IsEmpty(g))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    return base.CheckBounds(selectionRect);
            }
        }

        public override DragDirection GetDragCorner(Point testPoint, Point offset, int pageRenderWidth)
        {
            switch (_ShapeType)
            {
                case ReportShapeType.Arrow:
                case ReportShapeType.Line:
                    // renderScale maps the page's pixel width at its DPI onto the width actually
                    // rendered on screen. The end points are then taken through DPI and this scale
                    // and shifted by the render offset.
                    float renderScale = pageRenderWidth / (_ParentPage.DPI * _ParentPage.PageWidth);
                    int startX = (int)(_LineStartPoint.X * _ParentPage.DPI * renderScale) + offset.X;
                    int startY = (int)(_LineStartPoint.Y * _ParentPage.DPI * renderScale) + offset.Y;

                    int endX = (int)(_LineEndPoint.X * _ParentPage.DPI * renderScale) + offset.X;
                    int endY = (int)(_LineEndPoint.Y * _ParentPage.DPI * renderScale) + offset.Y;

                    // A handle is hit only when both axes differ by less than 5 pixels. Example:
                    // start rendered at (100, 50) matches a test point at (104, 46) but not (105,
                    // 50). The start is checked first, so when both ends overlap, the start is the
                    // one dragged.
                    if ((Math.Abs((int)startX - testPoint.X) < 5) && (Math.Abs((int)startY - testPoint.Y) < 5)) { return DragDirection.UpLeft; }
                    if ((Math.Abs((int)endX - testPoint.X) < 5) && (Math.Abs((int)endY - testPoint.Y) < 5)) { return DragDirection.DownRight; }

                    return DragDirection.None;
                default:
                    return base.GetDragCorner(testPoint, offset, pageRenderWidth);
            }
        }

        public override void Resize(float xDiff, float yDiff, DragDirection resizeDirection)
        {
            switch (_ShapeType)
            {
                case ReportShapeType.Arrow:
                case ReportShapeType.Line:
                    // UpLeft moves the start point and DownRight moves the end point. Any other
                    // direction leaves a line or arrow unchanged.
                    switch (resizeDirection)
                    {
                        case DragDirection.UpLeft:
                            StartX += xDiff;
                            StartY += yDiff;

                            // Example: Horizontal lock, start (1, 1), end (3, 1). Dragging the
                            // start by (0.5, 0.2) moves it to (1.5, 1.2), and the end Y follows to
                            // 1.2, so the line stays level.
                            if (_ShapeLock == ReportShapeLock.Horizontal)
                            {
                                // Set End to Start Y location
                                EndY = StartY;
                            }
                            else if (_ShapeLock == ReportShapeLock.Vertical)
                            {
                                // Set End to Start X location
                                EndX = StartX;
                            }
                            break;
                        case DragDirection.DownRight:
                            EndX += xDiff;
                            EndY += yDiff;

                            // Here the dragged end is the reference, so the start follows it: a
                            // vertical lock copies the end X onto the start.
                            if (_ShapeLock == ReportShapeLock.Horizontal)
                            {
                                // Set Start to End Y location
                                StartY = EndY;
                            }
                            else if (_ShapeLock == ReportShapeLock.Vertical)
                            {
                                // Set Start to End X location
                                StartX = EndX;
                            }
                            break;
                    }
                    break;
                default:
                    base.Resize(xDiff, yDiff, resizeDirection);
                    break;
            }
        }

        /// <summary>
        /// Makes a copy of this object (subclass specific implemtations).  IMPORTANT: The parent page IS set on the copy,
        /// so it doesn't need to be resynched, however it isn't added to the parent's object list.
        /// </summary>
        /// <returns></returns>
        public override ReportObjectBase MakeCopy()
        {
            // The copy gets what SaveToXml writes: the shape type, arrow head, position, end
            // points, size, lock and line, and the parent page.
            ReportShape copy = new ReportShape(_ShapeType);
            copy._HeadWidth = _HeadWidth;
            copy._HeadLength = _HeadLength;
            copy._FilledHead = _FilledHead;
            copy._ParentPage = _ParentPage;
            copy._XPos = _XPos;
            copy._YPos = _YPos;
            copy._ZOrder = _ZOrder;
            copy._LineStartPoint = _LineStartPoint;
            copy._LineEndPoint = _LineEndPoint;
            copy._Width = _Width;
            copy._Height = _Height;
            copy._Locked = _Locked;
            copy._AlwaysDeleteOnClusterSplit = _AlwaysDeleteOnClusterSplit;
            copy._LineWidth = _LineWidth;
            copy._LineStyle = _LineStyle;
            copy._LineColor = _LineColor;
            copy._FirstDraw = _FirstDraw;
            return copy;
        }

        public override void Draw(System.Drawing.Graphics g, Point DPI, bool toPrinter)
        {
            // The background check runs only on the first draw. If the page background is changed
            // later, the stored colour stays as it was.
            if (_FirstDraw)
            {
                _FirstDraw = false;
                if (LayoutMode.Mode == EditingMode.Layouts_2D && Parent.GetPageSettings().BackgroundColor == Color.Black)
                {
                    _LineColor = Color.White;
                }
            }

            try
            {
                // The pen width is the line width times 0.03937 times the horizontal DPI. Example:
                // line width 1 at 300 DPI gives about 11.8 pixels. Any line style other than
                // Dashed or DashDot keeps the pen's default solid style.
                Pen p = new Pen(new SolidBrush(_LineColor), _LineWidth * 0.03937f * DPI.X);
                
                switch (_LineStyle)
                {
                    case ReportShapeLineStyle.Dashed:
                        p.DashStyle = DashStyle.Dash;
                        break;
                    case ReportShapeLineStyle.DashDot:
                        p.DashStyle = DashStyle.DashDot;
                        break;
                }
            
                switch (_ShapeType)
                {
                    case ReportShapeType.Line:
                        g.DrawLine(p, _LineStartPoint.X * DPI.X, _LineStartPoint.Y * DPI.Y, _LineEndPoint.X * DPI.X, _LineEndPoint.Y * DPI.Y);
                        base.Draw(g, DPI, toPrinter);
                        break;
                    case ReportShapeType.Arrow:
                        float width = _HeadWidth * 0.03937f * (DPI.X);
                        // AdjustableArrowCap sizes its head in multiples of the pen width, so the
                        // head size is divided by the line width. Example: head width 5 with line
                        // width 1 gives a multiplier of 5.
                        float widthMult = width / (_LineWidth * 0.03937f * (DPI.X)); // A reasonable width multiplier that could be editable by the user
                        float heightTemp = _HeadLength * 0.03937f * (DPI.X);
                        float heightTempMult = heightTemp / (_LineWidth * 0.03937f * (DPI.X)); // A reasonable height multiplier that could be editable by the user
                        
                        AdjustableArrowCap arrow = new AdjustableArrowCap(widthMult, heightTempMult, _FilledHead);
                        p.CustomEndCap = arrow;

                        // The line is drawn from the end point to the start point, so the end cap,
                        // and with it the arrow head, is drawn at _LineStartPoint.
                        g.DrawLine(p, _LineEndPoint.X * DPI.X, _LineEndPoint.Y * DPI.Y, _LineStartPoint.X * DPI.X, _LineStartPoint.Y * DPI.Y);
                        base.Draw(g, DPI, toPrinter);
                        break;
                    case ReportShapeType.Rectangle:
                        // Position and size are multiplied by DPI and cut to whole pixels; for
                        // example, a width of 1.25 at 96 DPI becomes 120.
                        g.DrawRectangle(p, 
                            new Rectangle((int)(DPI.X * X), (int)(DPI.Y * Y), (int)(DPI.X * _Width), (int)(DPI.Y * _Height)));
                        base.Draw(g, DPI, toPrinter);
                        break;
                    case ReportShapeType.Ellipse:
                        g.DrawEllipse(p, 
                            new Rectangle((int)(DPI.X * X), (int)(DPI.Y * Y), (int)(DPI.X * _Width), (int)(DPI.Y * _Height)));
                        base.Draw(g, DPI, toPrinter);
                        // Each case draws the shape before base.Draw, so whatever the base class
                        // draws lies on top of the shape.
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Get the context menu to show to the user on a right mose button click.  Unit is the unit type that the ruler
        /// is set to (inch or centimeter).
        /// </summary>
        /// <returns></returns>
        internal override System.Windows.Forms.ContextMenu GetContextMenu(PageUnit unit)
        {
            System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu();

            System.Windows.Forms.MenuItem shapeMenu = new System.Windows.Forms.MenuItem("Shape");
            System.Windows.Forms.MenuItem lineItem = new System.Windows.Forms.MenuItem("Line");
            // Each shape item's Tag holds the exact text that mnuType_Click switches on, so a tag
            // and its case label must change together.
            lineItem.Tag = "Line";
            lineItem.Click += mnuType_Click;
            shapeMenu.MenuItems.Add(lineItem);
            System.Windows.Forms.MenuItem arrowItem = new System.Windows.Forms.MenuItem("Arrow");
            arrowItem.Tag = "Arrow";
            arrowItem.Click += mnuType_Click;
            shapeMenu.MenuItems.Add(arrowItem);
            System.Windows.Forms.MenuItem ellipseItem = new System.Windows.Forms.MenuItem("Ellipse");
            ellipseItem.Tag = "Ellipse";
            ellipseItem.Click += mnuType_Click;
            shapeMenu.MenuItems.Add(ellipseItem);
            System.Windows.Forms.MenuItem rectItem = new System.Windows.Forms.MenuItem("Rectangle");
            rectItem.Tag = "Rectangle";
            rectItem.Click += mnuType_Click;
            shapeMenu.MenuItems.Add(rectItem); 
            
            menu.MenuItems.Add(shapeMenu);
            menu.MenuItems.Add("-");

            System.Windows.Forms.MenuItem lockMenu = new System.Windows.Forms.MenuItem("Lock Orientation");
            // The lock submenu is disabled unless the shape is an arrow or a line. Its items still
            // have click handlers attached.
            if (_ShapeType != ReportShapeType.Arrow && _ShapeType != ReportShapeType.Line)
            {
                lockMenu.Enabled = false;
            }
            else
            {
                lockMenu.Enabled = true;
            }
            System.Windows.Forms.MenuItem horizItem = new System.Windows.Forms.MenuItem("Horizontal");
            horizItem.Click += mnuLockHorizontal_Click;
            lockMenu.MenuItems.Add(horizItem);
            System.Windows.Forms.MenuItem vertItem = new System.Windows.Forms.MenuItem("Vertical");
            vertItem.Click += mnuLockVertical_Click;
            lockMenu.MenuItems.Add(vertItem);

            menu.MenuItems.Add(lockMenu);
            menu.MenuItems.Add("-");

            System.Windows.Forms.MenuItem propsItem = new System.Windows.Forms.MenuItem("Properties");
            propsItem.Click += mnuProps_Click;
            menu.MenuItems.Add(propsItem);

            return menu;
        }

        private void mnuType_Click(object sender, EventArgs e)
        {
            // A tag that matches no case leaves the shape type unchanged, but the page is still
            // marked dirty.
            switch (((System.Windows.Forms.MenuItem)sender).Tag.ToString())
            {
                case "Line":
                    ShapeType = ReportShapeType.Line;
                    break;
                case "Arrow":
                    ShapeType = ReportShapeType.Arrow;
                    break;
                case "Ellipse":
                    ShapeType = ReportShapeType.Ellipse;
                    break;
                case "Rectangle":
                    ShapeType = ReportShapeType.Rectangle;
                    break;
            }

            Parent.IsDirty = true;
        }

        private void mnuLockVertical_Click(object sender, EventArgs e)
        {
            ShapeLock = ReportShapeLock.Vertical;
        }

        private void mnuLockHorizontal_Click(object sender, EventArgs e)
        {
            ShapeLock = ReportShapeLock.Horizontal;
        }

        internal override void ShowProperties()
        {
            // Opens the property dialog exactly as the Properties menu item does, with null sender
            // and event arguments.
            mnuProps_Click(null, null);
        }

        private void mnuProps_Click(object sender, EventArgs e)
        {
            // If the dialog manager already targets this object, no second dialog is opened.
            if (ReportControl.PropDialogManager.TargetObject == this)
            {
                return;
            }

            ReportShapePropDialog dlg = new ReportShapePropDialog();
            dlg.SetTarget(this);
            dlg.Location = _ParentPage.Parent.DialogPlacementUpperLeft();
            ReportControl.PropDialogManager.SetShownPropDialog(dlg, this);

            // The snapshot is taken before the modeless dialog is shown, so it holds the state
            // from before the user's edits.
            ReportControl.UndoRedoManager.TakeSnapshot(this);

            dlg.Show();
        }

        internal override IUndoSnapshotData SaveSnapshot()
        {
            // Only the parent page and the shape-specific fields are recorded: type, head width,
            // head length and head fill. Position, line and lock are not part of this snapshot.
            return new ShapeSnapshotData
            {
                ParentPage = this.Parent,
                ShapeType = this._ShapeType,
                HeadWidth = this._HeadWidth,
                HeadLength = this._HeadLength,
                FilledHead = this._FilledHead
            };
        }

        internal override void RestoreFromSnapshotData(IUndoSnapshotData snapshot)
        {
            // The exact type is compared, so a snapshot of any other type, even a derived one, is
            // ignored.
            if (snapshot.GetType() == typeof(ShapeSnapshotData))
            {
                ShapeSnapshotData myData = (ShapeSnapshotData)(object)snapshot;
                
                // If the parent page is different in the snapshot, change parent page to the one
                // which the data says we should be in
                if (snapshot.ParentPage != null && snapshot.ParentPage != this.Parent)
                {
                    this.Parent.RemoveReportObject(this);
                    snapshot.ParentPage.AddReportObject(this);
                }

                _ShapeType = myData.ShapeType;
                _HeadWidth = myData.HeadWidth;
                _HeadLength = myData.HeadLength;
                _FilledHead = myData.FilledHead;
            }
        }

        public override void SaveToXml(ref XmlElement objElement)
        {
            // The base data is written first. The ShapeType and ArrowHead elements are then
            // appended after it in the same element.
            base.SaveToXml(ref objElement);

            XmlElement shapeElement = objElement.OwnerDocument.CreateElement("ShapeType");
            switch (_ShapeType)
            {
                case ReportShapeType.Arrow:
                    shapeElement.InnerText = "Arrow";
                    break;
                case ReportShapeType.Ellipse:
                    shapeElement.InnerText = "Ellipse";
                    break;
                case ReportShapeType.Line:
                    shapeElement.InnerText = "Line";
                    break;
                case ReportShapeType.Rectangle:
                    shapeElement.InnerText = "Rectangle";
                    break;
            }
            objElement.AppendChild(shapeElement);

            // The Arrow head
            XmlElement arrowHeadElement = objElement.OwnerDocument.CreateElement("ArrowHead");
            XmlAttribute widthAttrib = objElement.OwnerDocument.CreateAttribute("Width");
            // Width and Length are written with the current culture, and LoadFromXml reads them
            // with float.TryParse under the current culture. A value such as 5.5 therefore
            // round-trips only when both steps use the same culture.
            widthAttrib.Value = _HeadWidth.ToString();
            arrowHeadElement.Attributes.Append(widthAttrib);
            XmlAttribute lengthAttrib = objElement.OwnerDocument.CreateAttribute("Length");
            lengthAttrib.Value = _HeadLength.ToString();
            arrowHeadElement.Attributes.Append(lengthAttrib);
            XmlAttribute filledAttrib = objElement.OwnerDocument.CreateAttribute("Filled");
            if (_FilledHead)
            {
                filledAttrib.Value = "true";
            }
            else
            {
                filledAttrib.Value = "false";
            }
            arrowHeadElement.Attributes.Append(filledAttrib);
            objElement.AppendChild(arrowHeadElement);
        }

        public override void LoadFromXml(XmlElement objElement, int fileFormat)
        {
            // The base data is read first. A missing ShapeType or ArrowHead element, or a missing
            // attribute, leaves the current value, so a new object keeps its defaults.
            base.LoadFromXml(objElement, fileFormat);

            // Get the shape type
            XmlElement shapeElement = objElement["ShapeType"];
            if (shapeElement != null)
            {
                // Shape names match without regard to case; text that matches none of them leaves
                // the shape type unchanged.
                switch (shapeElement.InnerText.ToLower())
                {
                    case "arrow": 
                        _ShapeType = ReportShapeType.Arrow;
                        break;
                    case "ellipse":
                        _ShapeType = ReportShapeType.Ellipse;
                        break;
                    case "line":
                        _ShapeType = ReportShapeType.Line;
                        break;
                    case "rectangle":
                        _ShapeType = ReportShapeType.Rectangle;
                        break;
                }
            }

            // The Arrow head
            XmlElement arrowHeadElement = objElement["ArrowHead"];
            if (arrowHeadElement != null)
            {
                XmlAttribute widthAttrib = arrowHeadElement.Attributes["Width"];
                if (widthAttrib != null)
                {
                    // On a parse failure TryParse sets its out value to 0, so a malformed Width or
                    // Length becomes 0 rather than staying at its previous value.
                    float.TryParse(widthAttrib.Value, out _HeadWidth);
                }
                XmlAttribute lengthAttrib = arrowHeadElement.Attributes["Length"];
                if (lengthAttrib != null)
                {
                    float.TryParse(lengthAttrib.Value, out _HeadLength);
                }
                XmlAttribute filledAttrib = arrowHeadElement.Attributes["Filled"];
                if (filledAttrib != null)
                {
                    // Only "true", in any case, gives a filled head; every other value, including
                    // an empty one, gives an open head.
                    if (filledAttrib.Value.ToLower() == "true")
                    {
                        _FilledHead = true;
                    }
                    else
                    {
                        _FilledHead = false;
                    }
                }                
            }
        }
    }
}
