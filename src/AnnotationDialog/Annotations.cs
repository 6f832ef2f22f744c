/*
 * Stores annotation styling and draws annotations over scaled images. AnnotationProperties saves
 * and loads stroke, arrow, font and border settings as child elements of a config XML element.
 * AnnotationBase sets the contract for onscreen shapes: drawing to WPF or GDI+, binary footer tag
 * data, hit testing and handle dragging. ArrowAnnotation implements it for a line with a head at
 * its end point. Shape points are in source-image coordinates and are scaled into the destination
 * rectangle on each draw, and dragging needs SetOffsetStart before each run of SetOffsetMove
 * calls.
 */
namespace Imaging.Reports.AnnotationDialog
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Xml;
    using Brush = System.Windows.Media.Brush;
    using Brushes = System.Windows.Media.Brushes;
    using Color = System.Windows.Media.Color;
    using DashStyle = System.Windows.Media.DashStyle;
    using Pen = System.Windows.Media.Pen;
    using Point = System.Windows.Point;

    /// <summary>
    /// Used to store the attributes of a StrokeProperties element in a config file.
    /// </summary>
    /// <remarks>Instance of this class are used to store data for the various windows used
    /// for displaying images. Different windows can interactively change properties of the 
    /// various graphical objects.</remarks>
    public class AnnotationProperties
    {
        /// <summary>
        /// Colors are saved and loaded as separate R, G and B attributes only, so any alpha in
        /// these Color fields is not kept through the XML round trip.
        /// </summary>
        public Color StrokeColor;
        public float StrokeWidth;
        public DashStyle StrokeDashStyle;
        public float ArrowHeadWidth;
        public float ArrowHeadLength;
        public bool ArrowHeadFilled;
        public Color FontColor;
        public string FontName;
        public float FontSize;
        /// <summary>
        /// Kept as a raw byte and written and read as a decimal number; nothing here gives meaning
        /// to its bits.
        /// </summary>
        public byte FontStyle;
        public bool ShowBorder;
        public Color BorderColor;
        public float BorderWidth;
        public DashStyle BorderDashStyle;
        /// <summary>
        /// Stored as the Filled attribute on the StrokeProperties element rather than in a group of
        /// its own.
        /// </summary>
        public bool Filled = false;
        /// <summary>
        /// SaveProperties and LoadProperties neither write nor read this field.
        /// </summary>
        public bool Anonymizer = false;

        /// <summary>
        /// Appends four child elements (StrokeProperties, ArrowProperties, FontProperties,
        /// BorderProperties) to propElem. Each is created through propElem.OwnerDocument so it
        /// belongs to the same document. Numbers are written with the current culture's ToString,
        /// and LoadProperties parses them back with the matching TryParse.
        /// </summary>
        public void SaveProperties(ref XmlElement propElem)
        {
            XmlElement strokeElement = propElem.OwnerDocument.CreateElement("StrokeProperties");
            strokeElement.SetAttribute("R", StrokeColor.R.ToString());
            strokeElement.SetAttribute("G", StrokeColor.G.ToString());
            strokeElement.SetAttribute("B", StrokeColor.B.ToString());
            strokeElement.SetAttribute("Width", StrokeWidth.ToString());
            strokeElement.SetAttribute("Filled", Filled ? "true" : "false");
            // DashStyles members are shared instances, so these checks compare references. A
            // custom DashStyle matches none of them and gets no Style attribute, which
            // LoadProperties then reads as an empty string and maps to Solid.
            if (StrokeDashStyle == DashStyles.Solid)
                strokeElement.SetAttribute("Style", "Solid");
            else if (StrokeDashStyle == DashStyles.Dash)
                strokeElement.SetAttribute("Style", "Dash");
            else if (StrokeDashStyle == DashStyles.DashDot)
                strokeElement.SetAttribute("Style", "DashDot");
            else if (StrokeDashStyle == DashStyles.DashDotDot)
                strokeElement.SetAttribute("Style", "DashDotDot");
            else if (StrokeDashStyle == DashStyles.Dot)
                strokeElement.SetAttribute("Style", "Dot");
            propElem.AppendChild(strokeElement);

            XmlElement arrowElement = propElem.OwnerDocument.CreateElement("ArrowProperties");
            arrowElement.SetAttribute("HeadWidth", ArrowHeadWidth.ToString());
            arrowElement.SetAttribute("HeadLength", ArrowHeadLength.ToString());
            // Written as lowercase "true"/"false", the form LoadProperties compares against.
            if (ArrowHeadFilled)
                arrowElement.SetAttribute("HeadFilled", "true");
            else
                arrowElement.SetAttribute("HeadFilled", "false");
            propElem.AppendChild(arrowElement);

            XmlElement fontElement = propElem.OwnerDocument.CreateElement("FontProperties");
            fontElement.SetAttribute("FontName", FontName);
            fontElement.SetAttribute("FontSize", FontSize.ToString());
            fontElement.SetAttribute("FontStyle", FontStyle.ToString());
            fontElement.SetAttribute("R", FontColor.R.ToString());
            fontElement.SetAttribute("G", FontColor.G.ToString());
            fontElement.SetAttribute("B", FontColor.B.ToString());
            propElem.AppendChild(fontElement);

            XmlElement borderElement = propElem.OwnerDocument.CreateElement("BorderProperties");
            borderElement.SetAttribute("BorderWidth", BorderWidth.ToString());
            if (ShowBorder)
                borderElement.SetAttribute("Show", "true");
            else
                borderElement.SetAttribute("Show", "false");
            borderElement.SetAttribute("R", BorderColor.R.ToString());
            borderElement.SetAttribute("G", BorderColor.G.ToString());
            borderElement.SetAttribute("B", BorderColor.B.ToString());
            if (BorderDashStyle == DashStyles.Solid)
                borderElement.SetAttribute("Style", "Solid");
            else if (BorderDashStyle == DashStyles.Dash)
                borderElement.SetAttribute("Style", "Dash");
            else if (BorderDashStyle == DashStyles.DashDot)
                borderElement.SetAttribute("Style", "DashDot");
            else if (BorderDashStyle == DashStyles.DashDotDot)
                borderElement.SetAttribute("Style", "DashDotDot");
            else if (BorderDashStyle == DashStyles.Dot)
                borderElement.SetAttribute("Style", "Dot");
            propElem.AppendChild(borderElement);
        }

        /// <summary>
        /// Reads each of the four groups by element name. A missing element leaves that group's
        /// fields exactly as they were, so loading over an existing instance only replaces the
        /// groups present. TryParse leaves 0 in its output on a missing or unparsable attribute, so
        /// absent color components become 0.
        /// </summary>
        public void LoadProperties(XmlElement propElem)
        {
            XmlElement strokeElement = (XmlElement)propElem["StrokeProperties"];
            if (strokeElement != null)
            {
                Byte r, g, b;
                Byte.TryParse(strokeElement.GetAttribute("R"), out r);
                Byte.TryParse(strokeElement.GetAttribute("G"), out g);
                Byte.TryParse(strokeElement.GetAttribute("B"), out b);
                StrokeColor = Color.FromRgb(r, g, b);
                float width;
                float.TryParse(strokeElement.GetAttribute("Width"), out width);
                // Clamps to at least 1. A missing or unparsable Width parses as 0 and becomes 1,
                // while "3.5" stays 3.5.
                StrokeWidth = Math.Max(1.0f, width);
                string strFilled = strokeElement.GetAttribute("Filled");
                // The comparison is exact and case-sensitive, so "True" loads as false here,
                // unlike HeadFilled below.
                if (strFilled == "true")
                    Filled = true;
                else
                    Filled = false;

                string strStrokeStyle = strokeElement.GetAttribute("Style");
                // Any Style other than the four named dash styles, including a missing attribute,
                // falls through to Solid.
                switch (strStrokeStyle)
                {
                    case "Dot":
                        StrokeDashStyle = DashStyles.Dot;
                        break;
                    case "Dash":
                        StrokeDashStyle = DashStyles.Dash;
                        break;
                    case "DashDot":
                        StrokeDashStyle = DashStyles.DashDot;
                        break;
                    case "DashDotDot":
                        StrokeDashStyle = DashStyles.DashDotDot;
                        break;
                    default:
                        StrokeDashStyle = DashStyles.Solid;
                        break;
                }
            }

            XmlElement arrowElement = (XmlElement)propElem["ArrowProperties"];
            if (arrowElement != null)
            {
                float headWidth, headLength;
                float.TryParse(arrowElement.GetAttribute("HeadWidth"), out headWidth);
                float.TryParse(arrowElement.GetAttribute("HeadLength"), out headLength);
                // Both head dimensions are clamped to at least 1, so a failed parse (0) gives a
                // head of 1 by 1.
                ArrowHeadWidth = Math.Max(1.0f, headWidth);
                ArrowHeadLength = Math.Max(1.0f, headLength);

                string strFilled = arrowElement.GetAttribute("HeadFilled");
                // GetAttribute returns an empty string, not null, for a missing attribute, so
                // ToLower is safe to call. Lowercasing lets "True" or "TRUE" count as true.
                if (strFilled.ToLower() == "true")
                    ArrowHeadFilled = true;
                else
                    ArrowHeadFilled = false;
            }

            XmlElement fontElement = (XmlElement)propElem["FontProperties"];
            if (fontElement != null)
            {
                FontName = fontElement.GetAttribute("FontName");
                // TryParse writes straight into the fields. A bad FontSize or FontStyle becomes 0,
                // with no minimum applied as there is for the stroke.
                float.TryParse(fontElement.GetAttribute("FontSize"), out FontSize);
                Byte.TryParse(fontElement.GetAttribute("FontStyle"), out FontStyle);

                byte r, g, b;
                byte.TryParse(fontElement.GetAttribute("R"), out r);
                byte.TryParse(fontElement.GetAttribute("G"), out g);
                byte.TryParse(fontElement.GetAttribute("B"), out b);
                FontColor = Color.FromRgb(r, g, b);
            }

            XmlElement borderElement = (XmlElement)propElem["BorderProperties"];
            if (borderElement != null)
            {
                // A missing or bad BorderWidth becomes 0, with no lower clamp.
                float.TryParse(borderElement.GetAttribute("BorderWidth"), out BorderWidth);
                string strShow = borderElement.GetAttribute("Show");
                if (strShow == "true")
                    ShowBorder = true;
                else
                    ShowBorder = false;
                byte r, g, b;
                byte.TryParse(borderElement.GetAttribute("R"), out r);
                byte.TryParse(borderElement.GetAttribute("G"), out g);
                byte.TryParse(borderElement.GetAttribute("B"), out b);
                BorderColor = Color.FromRgb(r, g, b);
                string strStyle = borderElement.GetAttribute("Style");
                switch (strStyle)
                {
                    case "Dot":
                        BorderDashStyle = DashStyles.Dot;
                        break;
                    case "Dash":
                        BorderDashStyle = DashStyles.Dash;
                        break;
                    case "DashDot":
                        BorderDashStyle = DashStyles.DashDot;
                        break;
                    case "DashDotDot":
                        BorderDashStyle = DashStyles.DashDotDot;
                        break;
                    default:
                        BorderDashStyle = DashStyles.Solid;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Base class for all annotations the can be drawn onscreen
    /// </summary>
    abstract class AnnotationBase
    {
        /// <summary>
        /// Indices passed to GDI GetDeviceCaps to ask for logical pixels per inch, horizontally and
        /// vertically.
        /// </summary>
        private enum DeviceCap : int
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        [DllImport("gdi32.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
        private static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        /// <summary>
        /// Opens a Graphics on the desktop (window handle zero), takes its device context, and
        /// returns the horizontal logical DPI divided by 96. For example, 96 DPI gives 1.0 and 144
        /// DPI gives 1.5.
        /// </summary>
        private static float GetScaleFactor()
        {
            Graphics grfx = Graphics.FromHwnd(IntPtr.Zero);
            IntPtr desktop = grfx.GetHdc();
            int logicalPixelsX = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSX);
            int logicalPixelsY = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSY);
            return (float)logicalPixelsX / 96.0f;
        }

        /// <summary>
        /// Computed once when the type is initialised. Every handle, hit area and selection marker
        /// size below is multiplied by it, so they keep the same apparent size under display
        /// scaling.
        /// </summary>
        protected static float _ScaleFactor = GetScaleFactor();
        /// <summary>
        /// An 8-unit-wide pen used only for hit testing. A point within about 4 times the scale
        /// factor of the line counts as on it, for example 6 pixels at a factor of 1.5.
        /// </summary>
        protected static Pen _LineHitTestPen = new Pen(Brushes.Black, 8.0f * GetScaleFactor());

        /// <summary>
        /// Draws in the WPF system. The shape's stored points are relative to imageSrcrect and are
        /// mapped into imageDestRect on the drawing surface.
        /// </summary>
        public abstract void Draw(DrawingContext dc, int imageDPI,
            Rect imageSrcrect, Rect imageDestRect);
        /// <summary>
        /// Draws the same shape with GDI+, with the same mapping from source to destination
        /// rectangle as the WPF overload.
        /// </summary>
        public abstract void Draw(Graphics g, int imageDPI,
            RectangleF imageSrcRect, RectangleF imageDestRect);

        /// <summary>
        /// Serialises the shape to bytes. LoadAnnotation must read back the same layout in the same
        /// order.
        /// </summary>
        public abstract byte[] CreateFooterTagData();

        public abstract void LoadAnnotation(byte[] footerTagData);

        public abstract AnnotationType AnnotationType
        {
            get;
        }

        public abstract Point StartPoint
        {
            get;
            set;
        }
        public abstract Point EndPoint
        {
            get;
            set;
        }
        public abstract bool IsMouseOver(Point pt);



        /// <summary>
        /// By default the two top corners read and write StartPoint and the two bottom corners
        /// EndPoint, so a two-point shape can be driven through corner handles. Shapes with real
        /// corners can override them.
        /// </summary>
        public virtual Point TopLeft
        {
            get
            {
                return StartPoint;
            }
            set
            {
                StartPoint = value;
            }
        }

        public virtual Point TopRight
        {
            get
            {
                return StartPoint;
            }
            set
            {
                StartPoint = value;
            }
        }

        public virtual Point BottomLeft
        {
            get
            {
                return EndPoint;
            }
            set
            {
                EndPoint = value;
            }
        }

        public virtual Point BottomRight
        {
            get
            {
                return EndPoint;
            }
            set
            {
                EndPoint = value;
            }
        }

        /// <summary>
        /// No-op by default. Callers invoke it after a handle drag so a subclass can constrain its
        /// geometry; ArrowAnnotation snaps to horizontal or vertical.
        /// </summary>
        public virtual void AdjustShapeWithShift(AnnotationDragHandle draggedHandle)
        {

        }

        /// <summary>
        /// Draw implementations read this flag to switch from the stroke color to the animated
        /// selection brush and to add end markers.
        /// </summary>
        private bool _IsSelected = false;
        public virtual bool Selected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;
            }
        }

        /// <summary>
        /// Only changes through the SelectedDragHandle setter; HandleAtPoint reports a handle but
        /// does not store it.
        /// </summary>
        private AnnotationDragHandle _SelectedDragHandle = AnnotationDragHandle.None;
        /// <summary>
        /// Tests three areas in order: an 8-by-8 square (times the scale factor) centred on
        /// StartPoint, the same around EndPoint, then the line body with an 8-unit pen. The first
        /// match wins, so on a very short line Start is returned before End. For example, at scale
        /// 1 with StartPoint (100,100), the square spans 96 to 104, and (103,99) returns Start.
        /// </summary>
        public virtual AnnotationDragHandle HandleAtPoint(Point pt)
        {
            Rect startHandleRect = new Rect(StartPoint.X - 4 * _ScaleFactor, StartPoint.Y - 4 * _ScaleFactor,
                8 * _ScaleFactor, 8 * _ScaleFactor);
            if (startHandleRect.Contains(pt))
            {
                return AnnotationDragHandle.Start;
            }

            Rect endHandleRect = new Rect(this.EndPoint.X - 4 * _ScaleFactor, EndPoint.Y - 4 * _ScaleFactor,
                8 * _ScaleFactor, 8 * _ScaleFactor);
            if (endHandleRect.Contains(pt))
            {
                return AnnotationDragHandle.End;
            }
            LineGeometry line = new LineGeometry(StartPoint, EndPoint);
            if (line.StrokeContains(new Pen(Brushes.Black, 8.0 * _ScaleFactor), pt))
            {
                return AnnotationDragHandle.OffsetWholeObject;
            }
            return AnnotationDragHandle.None;
        }

        public virtual AnnotationDragHandle SelectedDragHandle
        {
            get
            {
                return _SelectedDragHandle;
            }
            set
            {
                _SelectedDragHandle = value;
            }
        }

        /// <summary>
        /// Returns a new SolidColorBrush whose Color animation has already started. It stays at
        /// fromColor for the first 100 ms, moves to toColor by ts, reverses back, and repeats
        /// forever, so one cycle lasts twice ts. Each call creates a separate brush and animation.
        /// </summary>
        protected Brush GetAnimatedBrush(Color fromColor, Color toColor, TimeSpan ts)
        {
            ColorAnimationUsingKeyFrames colAnim = new ColorAnimationUsingKeyFrames();
            LinearColorKeyFrame frame1 = new LinearColorKeyFrame(fromColor)
            {
                KeyTime = KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 0, 100)),
            };

            EasingColorKeyFrame frame2 = new EasingColorKeyFrame(toColor)
            {
                KeyTime = KeyTime.FromTimeSpan(ts)
            };
            colAnim.KeyFrames.Add(frame1);
            colAnim.KeyFrames.Add(frame2);
            colAnim.AutoReverse = true;
            colAnim.RepeatBehavior = RepeatBehavior.Forever;

            SolidColorBrush br = new SolidColorBrush(fromColor);
            br.BeginAnimation(SolidColorBrush.ColorProperty, colAnim);
            return br;
        }

        /// <summary>
        /// Pulses between blue and light blue: half a second out and half a second back.
        /// </summary>
        protected Brush GetSelectionBrush()
        {
            return GetAnimatedBrush(Colors.Blue, Colors.LightBlue, TimeSpan.FromSeconds(0.5));
        }

        /// <summary>
        /// Maps the shared WPF DashStyles instances to the GDI+ enumeration by reference. Any other
        /// DashStyle, including custom ones, draws as Solid.
        /// </summary>
        protected System.Drawing.Drawing2D.DashStyle GetGdiDashStyle(System.Windows.Media.DashStyle dashStyle)
        {
            if (dashStyle == DashStyles.Solid)
                return System.Drawing.Drawing2D.DashStyle.Solid;
            if (dashStyle == DashStyles.Dash)
                return System.Drawing.Drawing2D.DashStyle.Dash;
            if (dashStyle == DashStyles.DashDot)
                return System.Drawing.Drawing2D.DashStyle.DashDot;
            if (dashStyle == DashStyles.DashDotDot)
                return System.Drawing.Drawing2D.DashStyle.DashDotDot;
            if (dashStyle == DashStyles.Dot)
                return System.Drawing.Drawing2D.DashStyle.Dot;
            return System.Drawing.Drawing2D.DashStyle.Solid;
        }

        /// <summary>
        /// Snapshot taken when a move begins: both end points and the mouse position at that
        /// moment.
        /// </summary>
        private Point _OffsetStartPt1 = new Point();
        private Point _OffsetStartPt2 = new Point();
        private Point _OffsetMousePt = new Point();
        /// <summary>
        /// Must be called before SetOffsetMove. Without it the snapshot is still at the origin and
        /// the first move would place both points relative to (0,0).
        /// </summary>
        public virtual void SetOffsetStart(Point pt)
        {
            _OffsetStartPt1 = StartPoint;
            _OffsetStartPt2 = EndPoint;
            _OffsetMousePt = pt;
        }

        /// <summary>
        /// Moves both points by the total mouse displacement since SetOffsetStart, not since the
        /// previous move, so repeated calls do not build up error. For example, with points (10,10)
        /// and (50,20), mouse start (30,15) and current (35,12), diff is (-5,3), giving (15,7) and
        /// (55,17).
        /// </summary>
        public virtual void SetOffsetMove(Point pt)
        {
            Vector diff = _OffsetMousePt - pt;
            StartPoint = new Point(_OffsetStartPt1.X - diff.X, _OffsetStartPt1.Y - diff.Y);
            EndPoint = new Point(_OffsetStartPt2.X - diff.X, _OffsetStartPt2.Y - diff.Y);
        }

        /// <summary>
        /// These three property hooks do nothing in the base class; shapes that expose settings
        /// override them.
        /// </summary>
        public virtual void ChangeProperties(IPropertiesControl props)
        {

        }

        public virtual void FillPropertiesControl(IPropertiesControl props)
        {
        }

        public virtual void SetProperties(AnnotationProperties props)
        {

        }

        /// <summary>
        /// Builds a fresh menu with a single Delete item. The Tag repeats "Delete" so a handler can
        /// identify the item without relying on the displayed header.
        /// </summary>
        public virtual System.Windows.Controls.ContextMenu GetContextMenu()
        {
            System.Windows.Controls.ContextMenu menu = new System.Windows.Controls.ContextMenu();
            System.Windows.Controls.MenuItem item = new System.Windows.Controls.MenuItem();
            item.Header = "Delete";
            item.Tag = "Delete";
            menu.Items.Add(item);
            return menu;
        }
    }

    /// <summary>
    /// Arrow Annotation
    /// </summary>
    class ArrowAnnotation: AnnotationBase
    {
        /// <summary>
        /// Points are in source-image coordinates. Defaults give a solid red 2-unit line with a
        /// filled 10-by-10 head.
        /// </summary>
        private Point _StartPoint = new Point();
        private Point _EndPoint = new Point();
        private Color _StrokeColor = Colors.Red;
        private float _StrokeWidth = 2.0f;
		private DashStyle _StrokeDashStyle = DashStyles.Solid;
		private float _HeadLength = 10.0f;
        private float _HeadWidth = 10.0f;
        private bool _HeadFilled = true;

        public Color StrokeColor
        {
            get
            {
                return _StrokeColor;
            }
            set
            {
                _StrokeColor = value;
            }
        }

        public float StrokeWidth
        {
            get
            {
                return _StrokeWidth;
            }
            set
            {
                _StrokeWidth = value;
            }
        }

        public DashStyle StrokeDashStyle
        {
            get
            {return _StrokeDashStyle;
            }
            set
            {
                _StrokeDashStyle = value;
            }
        }

        public float HeadWidth
        {
            get
            {
                return _HeadWidth;
            }
            set
            {
                _HeadWidth = value;
            }
        }

        public float HeadLength
        {
            get
            {
                return _HeadLength;
            }
            set
            {
                _HeadLength = value;
            }
        }

        public bool HeadFilled
        {
            get
            {
                return _HeadFilled;
            }
            set
            {
                _HeadFilled = value;
            }
        }




        public override Point StartPoint
        {
            get
            {
                return _StartPoint;
            }
            set
            {
                _StartPoint = value;
            }
        }
        public override Point EndPoint
        {
            get
            {
                return _EndPoint;
            }
            set
            {
                _EndPoint = value;
            }
        }
        /// <summary>
        /// Makes the line horizontal when its horizontal extent is larger than its vertical extent,
        /// otherwise vertical; equal extents go vertical. When Start was dragged the end point
        /// takes Start's coordinate, and for any other handle Start takes the end's. For example,
        /// Start dragged to (0,0) with End at (100,10) sets End to (100,0). It writes the backing
        /// fields directly.
        /// </summary>
        public override void AdjustShapeWithShift(AnnotationDragHandle draggedHandle)
        {
            Point startPt = StartPoint;
            if (Math.Abs(startPt.X - EndPoint.X) > 
                Math.Abs(StartPoint.Y - EndPoint.Y))
            { // lock to horizontal movement
                if (draggedHandle == AnnotationDragHandle.Start)
                {
                    _EndPoint.Y = _StartPoint.Y;
                }
                else
                    _StartPoint.Y = _EndPoint.Y;
            }
            else
            {
                if (draggedHandle == AnnotationDragHandle.Start)
                {
                    _EndPoint.X = _StartPoint.X;
                }
                else
                    _StartPoint.X = _EndPoint.X;
            }
        }

        /// <summary>
        /// Scale factors are destination size over source size. Point X values use the X factor and
        /// Y values the Y factor, but stroke width and head size use the X factor only. For
        /// example, a 1000-wide source drawn 500 wide gives 0.5, turning stroke 2 into 1 and head
        /// 10 into 5.
        /// </summary>
        public override void Draw(DrawingContext dc, int imageDPI,
            Rect imageSrcrect, Rect imageDestRect)
        {
            double scaleFactorX = imageDestRect.Width / imageSrcrect.Width;
            double scaleFactorY = imageDestRect.Height / imageSrcrect.Height;
            float adjustedStrokeWidth = (float)(_StrokeWidth * scaleFactorX);

            Pen pen;
            if (!Selected)
                pen = new Pen(new SolidColorBrush(_StrokeColor), adjustedStrokeWidth);
            else
                pen = new Pen(GetSelectionBrush(), adjustedStrokeWidth);

            pen.DashStyle = _StrokeDashStyle;

            // Scale into destination size first, then shift by the destination origin, so the
            // annotation follows wherever the image is placed.
            Point startPt = new Point(_StartPoint.X * scaleFactorX, _StartPoint.Y * scaleFactorY);
            startPt.Offset(imageDestRect.X, imageDestRect.Y);


            Point endPt = new Point(_EndPoint.X * scaleFactorX, _EndPoint.Y * scaleFactorY);
            endPt.Offset(imageDestRect.X, imageDestRect.Y);

            dc.DrawLine(pen, startPt, endPt);


            double adjustedHeadWidth = _HeadWidth * scaleFactorX;
            double adjustedHeadLength = _HeadLength * scaleFactorX;
            // Theta points from the tip (end point) back toward the start, so the head opens back
            // along the line.
            double dy = startPt.Y - endPt.Y;
            double dx = startPt.X - endPt.X;
            double theta = Math.Atan2(dy, dx);
            double sint = Math.Sin(theta);
            double cost = Math.Cos(theta);

            // pt1 and pt2 are the offsets (HeadLength, +HeadWidth) and (HeadLength, -HeadWidth)
            // rotated by theta and added to the tip, so the full base is twice HeadWidth. For
            // example, a line from (0,0) to (100,0) gives theta = pi, so with both sizes 10 the
            // points are (90,-10) and (90,10).
            Point pt1 = new Point(endPt.X + (adjustedHeadLength * cost - adjustedHeadWidth * sint),
                endPt.Y + (adjustedHeadLength * sint + adjustedHeadWidth * cost));
            Point pt2 = new Point(endPt.X + (adjustedHeadLength * cost + adjustedHeadWidth * sint),
                endPt.Y - (adjustedHeadWidth * cost - adjustedHeadLength * sint));
            // A filled head is a path from the tip through pt1 to pt2, and WPF fills it as a
            // triangle. When selected, the fill animates between red and blue and the outline uses
            // the selection brush.
            if (_HeadFilled)
            {
                Pen headOutline;
                if (!Selected)
                    headOutline = new Pen(new SolidColorBrush(_StrokeColor), 1.0f * _ScaleFactor);
                else
                    headOutline = new Pen(GetSelectionBrush(), adjustedStrokeWidth);
                headOutline.DashStyle = _StrokeDashStyle;
                PathGeometry geom = new PathGeometry();
                PathFigure fig = new PathFigure();
                fig.StartPoint = endPt;
                fig.Segments.Add(new LineSegment(pt1, true));
                fig.Segments.Add(new LineSegment(pt2, true));
                geom.Figures.Add(fig);
                Brush strokeBrush;
                if (Selected)
                {
                    strokeBrush = GetAnimatedBrush(Colors.Red, Colors.Blue, TimeSpan.FromSeconds(0.5));
                }
                else
                {
                    strokeBrush = new SolidColorBrush(_StrokeColor);
                }
                dc.DrawGeometry(strokeBrush, headOutline, geom);
            }
            else
            {
                // Draw arrow at end point
                dc.DrawLine(pen, endPt, pt1);
                dc.DrawLine(pen, endPt, pt2);
            }

            // Selection markers are 6-unit squares centred on each end, drawn in destination
            // coordinates after scaling.
            if (Selected)
            {
                Pen selectionPen = new Pen(GetSelectionBrush(), 1.0f * _ScaleFactor);
                dc.DrawRectangle(null, selectionPen, new Rect(startPt.X - 3 * _ScaleFactor, startPt.Y - 3 * _ScaleFactor,
                    6 * _ScaleFactor, 6 * _ScaleFactor));
                dc.DrawRectangle(null, selectionPen, new Rect(endPt.X - 3 * _ScaleFactor, endPt.Y - 3 * _ScaleFactor,
                    6 * _ScaleFactor, 6 * _ScaleFactor));
            }
        }

        /// <summary>
        /// Uses the same geometry as the WPF overload, but draws no selection markers and ignores
        /// Selected. The color is rebuilt from R, G and B, so it is always opaque.
        /// </summary>
        public override void Draw(Graphics g, int imageDPI,
            RectangleF imageSrcRect, RectangleF imageDestRect)
        {
            double scaleFactorX = imageDestRect.Width / imageSrcRect.Width;
            double scaleFactorY = imageDestRect.Height / imageSrcRect.Height;
            float adjustedStrokeWidth = (float)(_StrokeWidth * scaleFactorX);

            System.Drawing.Pen pen = new System.Drawing.Pen(new SolidBrush(System.Drawing.Color.FromArgb((int)_StrokeColor.R,
                (int)_StrokeColor.G, (int)_StrokeColor.B)),
                adjustedStrokeWidth);
            pen.DashStyle = GetGdiDashStyle(_StrokeDashStyle);

            PointF startPt = new PointF((float)(_StartPoint.X * scaleFactorX),
                (float)(_StartPoint.Y * scaleFactorY));
            PointF endPt = new PointF((float)(_EndPoint.X * scaleFactorX),
                (float)(_EndPoint.Y * scaleFactorY));

            startPt.X += imageDestRect.X;
            startPt.Y += imageDestRect.Y;

            endPt.X += imageDestRect.X;
            endPt.Y += imageDestRect.Y;

            double adjustedHeadWidth = _HeadWidth * scaleFactorX;
            double adjustedHeadLength = _HeadLength * scaleFactorX;
            double dy = (double)startPt.Y - (double)endPt.Y;
            double dx = (double)startPt.X - (double)endPt.X;
            double theta = Math.Atan2(dy, dx);
            double sint = Math.Sin(theta);
            double cost = Math.Cos(theta);

            Point arrowPt1 = new Point((double)endPt.X + (adjustedHeadLength * cost - adjustedHeadWidth * sint),
                (double)endPt.Y + (adjustedHeadLength * sint + adjustedHeadWidth * cost));
            Point arrowPt2 = new Point((double)endPt.X + (adjustedHeadLength * cost + adjustedHeadWidth * sint),
                (double)endPt.Y - (adjustedHeadWidth * cost - adjustedHeadLength * sint));

			// Antialiasing is switched on for the caller's Graphics before the line and head are
			// drawn.
			g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawLine(pen, startPt, endPt);
            if (_HeadFilled)
            {
                // Draw arrow at end point
				PointF[] poly = { endPt, new PointF((float)arrowPt1.X, (float)arrowPt1.Y), 
									 new PointF((float)arrowPt2.X, (float)arrowPt2.Y)};
				g.FillPolygon(new SolidBrush(System.Drawing.Color.FromArgb((int)_StrokeColor.R,
					(int)_StrokeColor.G, (int)_StrokeColor.B)), poly);
            }
            else
            {
                // Draw arrow at end point
				g.DrawLine(pen, endPt, new PointF((float)arrowPt1.X, (float)arrowPt1.Y));
				g.DrawLine(pen, endPt, new PointF((float)arrowPt2.X, (float)arrowPt2.Y));
            }
        }

        /// <summary>
        /// Layout: type byte 1; R, G, B bytes; stroke width as a float; style byte 1 to 5 (Solid,
        /// Dash, DashDot, DashDotDot, Dot) or 0 for anything else; start X, Y and end X, Y as
        /// floats; head width and length as floats; a filled byte. That is 34 bytes, little-endian
        /// as BinaryWriter writes. Coordinates are narrowed from double to float.
        /// </summary>
        public override byte[] CreateFooterTagData()
        {
            BinaryWriter writer = new BinaryWriter(new MemoryStream());
            Byte annotationType = 1;
            writer.Write(annotationType);
            writer.Write(_StrokeColor.R);
            writer.Write(_StrokeColor.G);
            writer.Write(_StrokeColor.B);
            writer.Write(_StrokeWidth);
            if (_StrokeDashStyle == DashStyles.Solid)
                writer.Write((Byte)1);
            else if (_StrokeDashStyle == DashStyles.Dash)
                writer.Write((Byte)2);
            else if (_StrokeDashStyle == DashStyles.DashDot)
                writer.Write((Byte)3);
            else if (_StrokeDashStyle == DashStyles.DashDotDot)
                writer.Write((Byte)4);
            else if (_StrokeDashStyle == DashStyles.Dot)
                writer.Write((Byte)5);
            else
                writer.Write((Byte)0);
            writer.Write((float)_StartPoint.X);
            writer.Write((float)_StartPoint.Y);
            writer.Write((float)_EndPoint.X);
            writer.Write((float)_EndPoint.Y);
            writer.Write((float)_HeadWidth);
            writer.Write((float)_HeadLength);
            if (_HeadFilled)
                writer.Write((Byte)1);
            else
                writer.Write((Byte)0);

            return ((MemoryStream)writer.BaseStream).ToArray();
        }

        /// <summary>
        /// Reads the layout only when the first byte is 1; any other type byte leaves the arrow
        /// unchanged. Data shorter than the layout makes BinaryReader throw partway through, after
        /// some fields have already been assigned.
        /// </summary>
        public override void LoadAnnotation(byte[] footerTagData)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(footerTagData));
            Byte annType = reader.ReadByte();
            switch (annType)
            {
                case 1:
                    {
                        Byte cr, cg, cb;
                        cr = reader.ReadByte();
                        cg = reader.ReadByte();
                        cb = reader.ReadByte();
                        _StrokeColor = Color.FromRgb(cr, cg, cb);
                        _StrokeWidth = reader.ReadSingle();
                        Byte strokeStyle = reader.ReadByte();
                        // A style byte outside 1 to 5, including the 0 written for custom styles,
                        // keeps whatever dash style the arrow already had.
                        switch (strokeStyle)
                        {
                            case 1:
                                _StrokeDashStyle = DashStyles.Solid;
                                break;
                            case 2:
                                _StrokeDashStyle = DashStyles.Dash;
                                break;
                            case 3:
                                _StrokeDashStyle = DashStyles.DashDot;
                                break;
                            case 4:
                                _StrokeDashStyle = DashStyles.DashDotDot;
                                break;
                            case 5:
                                _StrokeDashStyle = DashStyles.Dot;
                                break;
                        }
                        _StartPoint.X = (double)reader.ReadSingle();
                        _StartPoint.Y = reader.ReadSingle();
                        _EndPoint.X = reader.ReadSingle();
                        _EndPoint.Y = reader.ReadSingle();
                        _HeadWidth = reader.ReadSingle();
                        _HeadLength = reader.ReadSingle();
                        // Any nonzero byte counts as filled, not just 1.
                        Byte filled = reader.ReadByte();
                        if (filled == 0)
                            _HeadFilled = false;
                        else
                            _HeadFilled = true;
                    }
                    break;
            }
        }
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationDialog.AnnotationType.Arrow;
            }
        }

        /// <summary>
        /// Tests only the line stroke with the shared hit-test pen; the head is not part of the hit
        /// area. pt must be in the same coordinates as the stored points.
        /// </summary>
        public override bool IsMouseOver(Point pt)
        {
            LineGeometry line = new LineGeometry(StartPoint, EndPoint);
            return line.StrokeContains(_LineHitTestPen, pt);
        }

        /// <summary>
        /// Applies changes only when the control's runtime type is exactly ArrowProperties; a
        /// derived or different control type is ignored.
        /// </summary>
        public override void ChangeProperties(IPropertiesControl props)
        {
            if (props.GetType() == typeof(ArrowProperties))
            {
                AnnotationProperties newProps = props.GetAnnotationProperties();
                SetProperties(newProps);
            }
        }

        /// <summary>
        /// Starts from the control's current AnnotationProperties and overwrites only the stroke
        /// and arrow fields. Font, border and Filled values pass back to the control unchanged.
        /// </summary>
        public override void FillPropertiesControl(IPropertiesControl props)
        {
            AnnotationProperties properties = props.GetAnnotationProperties();
            properties.StrokeColor = this.StrokeColor;
            properties.StrokeDashStyle = this.StrokeDashStyle;
            properties.StrokeWidth = this.StrokeWidth;
            properties.ArrowHeadLength = this.HeadLength;
            properties.ArrowHeadWidth = this.HeadWidth;
            properties.ArrowHeadFilled = this.HeadFilled;
            props.SetAnnotationProperties(properties);
        }

        /// <summary>
        /// Copies the stroke and arrow fields as they are, with none of the minimum-of-1 clamping
        /// that LoadProperties applies; font, border, Filled and Anonymizer are not used by arrows.
        /// </summary>
        public override void SetProperties(AnnotationProperties props)
        {
            StrokeColor = props.StrokeColor;
            StrokeDashStyle = props.StrokeDashStyle;
            StrokeWidth = props.StrokeWidth;
            HeadLength = props.ArrowHeadLength;
            HeadWidth = props.ArrowHeadWidth;
            HeadFilled = props.ArrowHeadFilled;
        }
    }
}
