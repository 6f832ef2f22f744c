/*
 * Models an ellipse annotation defined by two corner points in image coordinates, with stroke
 * color, width, dash style and an optional fill in the stroke color. It draws itself either
 * through a WPF DrawingContext, adding a selection box and corner handles when Selected, or
 * through System.Drawing. It hit-tests its outline or interior and its four corner handles, and
 * saves its state to a versioned byte record. FillPropertiesControl pushes values out to an
 * IPropertiesControl; ChangeProperties and SetProperties pull them back in. StartPoint/EndPoint
 * and TopLeft/BottomRight read and write the same two fields.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.IO;

namespace Imaging.Reports.AnnotationDialog
{
    class EllipseAnnotation : AnnotationBase
    {
        /// <summary>
        /// The two stored corners. Nothing in this class reorders them, so TopLeft is not
        /// guaranteed to be above and left of BottomRight.
        /// </summary>
        Point _TopLeft = new Point();
        Point _BottomRight = new Point();
        Color _StrokeColor = Colors.Red;
        float _StrokeWidth = 2;
        DashStyle _StrokeDashStyle = DashStyles.Solid;
        bool _Filled = false;

        #region Public Interface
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
            {
                return _StrokeDashStyle;
            }
            set
            {
                _StrokeDashStyle = value;
            }
        }
        public bool Filled
        {
            get
            {
                return _Filled;
            }
            set
            {
                _Filled = value;
            }
        }

        /// <summary>
        /// StartPoint and TopLeft both alias _TopLeft, so setting either one moves the same corner.
        /// </summary>
        public override Point StartPoint
        {
            get
            {
                return _TopLeft;
            }
            set
            {
                _TopLeft = value;
            }
        }

        public override Point EndPoint
        {
            get
            {
                return _BottomRight;
            }
            set
            {
                _BottomRight = value;
            }
        }

        public override Point TopLeft
        {
            get
            {
                return _TopLeft;
            }
            set
            {
                _TopLeft = value;
            }
        }

        public override Point BottomRight
        {
            get
            {
                return _BottomRight;
            }
            set
            {
                _BottomRight = value;
            }
        }

        /// <summary>
        /// A derived corner: reading combines the right X with the top Y, and writing splits the
        /// point across both stored corners, changing width and height together.
        /// </summary>
        public override Point TopRight
        {
            get
            {
                return new Point(_BottomRight.X, _TopLeft.Y);
            }
            set
            {
                _BottomRight.X = value.X;
                _TopLeft.Y = value.Y;
            }
        }

        public override Point BottomLeft
        {
            get
            {
                return new Point(_TopLeft.X, _BottomRight.Y);
            }
            set
            {
                _TopLeft.X = value.X;
                _BottomRight.Y = value.Y;
            }
        }
        /// <summary>
        /// Makes a circle by setting the shorter side equal to the longer one, moving the edge on
        /// the dragged handle's side. Example: corners (0,0) and (100,40) dragged by BottomRight:
        /// width 100 exceeds height 40, so BottomRight.Y becomes 0 + 100 = 100. Handles not listed
        /// in a branch, such as OffsetWholeObject, leave the shape unchanged. Equal sides take the
        /// second branch, which keeps them equal.
        /// </summary>
        public override void AdjustShapeWithShift(AnnotationDragHandle draggedHandle)
        {
            if (Math.Abs(_BottomRight.X - _TopLeft.X) > Math.Abs(_BottomRight.Y - _TopLeft.Y))
            {
                if (draggedHandle == AnnotationDragHandle.None || draggedHandle == AnnotationDragHandle.BottomRight || draggedHandle == AnnotationDragHandle.BottomLeft)
                {
                    _BottomRight.Y = _TopLeft.Y + (_BottomRight.X - _TopLeft.X);
                }
                else if (draggedHandle == AnnotationDragHandle.TopLeft || draggedHandle == AnnotationDragHandle.TopRight)
                {
                    _TopLeft.Y = _BottomRight.Y - (_BottomRight.X - _TopLeft.X);
                }
            }
            else
            {
                if (draggedHandle == AnnotationDragHandle.None || draggedHandle == AnnotationDragHandle.BottomRight || draggedHandle == AnnotationDragHandle.TopRight)
                {
                    _BottomRight.X = _TopLeft.X + (_BottomRight.Y - _TopLeft.Y);
                }
                else if (draggedHandle == AnnotationDragHandle.TopLeft || draggedHandle == AnnotationDragHandle.BottomLeft)
                {
                    _TopLeft.X = _BottomRight.X - (_BottomRight.Y - _TopLeft.Y);
                }
            }

        }
        /// <summary>
        /// Corners are scaled by destination size ÷ source size and then shifted by the destination
        /// origin. Stroke thickness uses only the horizontal factor, so width 2 at a factor of 1.5
        /// draws 3 units thick.
        /// </summary>
        public override void Draw(DrawingContext dc, int imageDPI, Rect imageSrcrect, Rect imageDestRect)
        {
            double right_magnify = imageDestRect.Width / imageSrcrect.Width;
            double bottom_magnify = imageDestRect.Height / imageSrcrect.Height;
            float thickness = (float)(_StrokeWidth * right_magnify);
            Pen p = null;
            if (!Selected)
            {
                p = new Pen(new SolidColorBrush(_StrokeColor), thickness);
            }
            else
            {
                p = new Pen(GetSelectionBrush(), thickness);
            }
            p.DashStyle = _StrokeDashStyle;

            Point topLeft = new Point(_TopLeft.X * right_magnify, _TopLeft.Y * bottom_magnify);
            Point bottomRight = new Point(_BottomRight.X * right_magnify, _BottomRight.Y * bottom_magnify);
            topLeft.Offset(imageDestRect.X, imageDestRect.Y);
            bottomRight.Offset(imageDestRect.X, imageDestRect.Y);
            // Rect normalizes the two points, so the half-width, half-height and centre below come
            // out non-negative even when the stored corners are reversed.
            Rect xrect = new Rect(topLeft, bottomRight);
            double width = xrect.Width / 2;
            double height = xrect.Height / 2;
            Point center = new Point(xrect.Left + width, xrect.Top + height);
            SolidColorBrush sCBrush = null;
            if (_Filled)
            {
                sCBrush = new SolidColorBrush(_StrokeColor);
            }
            // When present, the fill brush uses the stroke color, so a filled ellipse is a solid
            // shape in a single color.
            dc.DrawEllipse(sCBrush, p, center, width, height);
            // The selection overlay uses a 1 × scale pen whatever the magnification. It draws the
            // bounding box plus a 6 × scale square centred on each corner; HandleAtPoint tests a
            // slightly larger 8 × scale zone at each corner.
            if (Selected)
            {
                Pen sel = new Pen(GetSelectionBrush(), 1 * _ScaleFactor);
                dc.DrawRectangle(null, sel, new Rect(topLeft, bottomRight));
                dc.DrawRectangle(null, sel, new Rect(topLeft.X - 3 * _ScaleFactor, topLeft.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
                dc.DrawRectangle(null, sel, new Rect(bottomRight.X - 3 * _ScaleFactor, bottomRight.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
                dc.DrawRectangle(null, sel, new Rect(topLeft.X - 3 * _ScaleFactor, bottomRight.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
                dc.DrawRectangle(null, sel, new Rect(bottomRight.X - 3 * _ScaleFactor, topLeft.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
            }

        }
        /// <summary>
        /// Draws the same ellipse onto a System.Drawing surface without any selection overlay. The
        /// color is rebuilt from RGB only, so it is always opaque.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, int imageDPI, System.Drawing.RectangleF imageSrcRect, System.Drawing.RectangleF imageDestRect)
        {
            double right_magnify = imageDestRect.Width / imageSrcRect.Width;
            double bottom_magnify = imageDestRect.Height / imageSrcRect.Height;
            float thickness = (float)(_StrokeWidth * right_magnify);
            System.Drawing.Pen p = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(_StrokeColor.R, _StrokeColor.G, _StrokeColor.B)), thickness);
            p.DashStyle = GetGdiDashStyle(_StrokeDashStyle);
            
            
            System.Drawing.PointF topLeft = new System.Drawing.PointF((float)(_TopLeft.X * right_magnify), (float)(_TopLeft.Y * bottom_magnify));
            System.Drawing.PointF bottomRight = new System.Drawing.PointF((float)(_BottomRight.X * right_magnify), (float)(_BottomRight.Y * bottom_magnify));
            topLeft.X += imageDestRect.X;
            topLeft.Y += imageDestRect.Y;
            bottomRight.X += imageDestRect.X;
            bottomRight.Y += imageDestRect.Y;

            // The fill is painted before the outline so that the outline stays visible on top.
            if (Filled)
            {
                g.FillEllipse(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(_StrokeColor.R, _StrokeColor.G, _StrokeColor.B)), new System.Drawing.RectangleF(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y));
            }
            g.DrawEllipse(p, new System.Drawing.RectangleF(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y));
            
        }
        /// <summary>
        /// Record layout: version byte 2; R, G and B bytes; stroke width as a float; a dash code
        /// byte (1 Solid to 5 Dot, 0 for any other style); four corner floats; then the Filled
        /// flag. That makes 26 bytes in all. Corners are narrowed from double to float.
        /// LoadAnnotation must read the fields in exactly this order.
        /// </summary>
        public override byte[] CreateFooterTagData()
        {
            BinaryWriter b = new BinaryWriter(new MemoryStream());
            byte version = 2;
            b.Write(version);
            b.Write(_StrokeColor.R);
            b.Write(_StrokeColor.G);
            b.Write(_StrokeColor.B);
            b.Write(_StrokeWidth);
            if (_StrokeDashStyle == DashStyles.Solid)
                b.Write((byte)1);
            else if (_StrokeDashStyle == DashStyles.Dash)
                b.Write((byte)2);
            else if (_StrokeDashStyle == DashStyles.DashDot)
                b.Write((byte)3);
            else if (_StrokeDashStyle == DashStyles.DashDotDot)
                b.Write((byte)4);
            else if (_StrokeDashStyle == DashStyles.Dot)
                b.Write((byte)5);
            else
                b.Write((byte)0);

            b.Write((float)_TopLeft.X);
            b.Write((float)_TopLeft.Y);
            b.Write((float)_BottomRight.X);
            b.Write((float)_BottomRight.Y);

            b.Write(_Filled);

            byte[] fb = ((MemoryStream)b.BaseStream).ToArray();
            return fb;
        }
        /// <summary>
        /// Reads the layout above, gated by version. A version 1 record stops before the Filled
        /// flag, so _Filled keeps its current value, and version 0 reads nothing more. A dash code
        /// of 0 or an unknown code leaves the current dash style in place. A record shorter than
        /// its version requires makes BinaryReader throw EndOfStreamException.
        /// </summary>
        public override void LoadAnnotation(byte[] footerTagData)
        {
            BinaryReader b = new BinaryReader(new MemoryStream(footerTagData));
            byte version = b.ReadByte();
            if (version >= 1)
            {
                byte r = b.ReadByte();
                byte g = b.ReadByte();
                byte bl = b.ReadByte();
                _StrokeColor = Color.FromRgb(r, g, bl);

                _StrokeWidth = b.ReadSingle();
                byte dashSty = b.ReadByte();
                switch (dashSty)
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

                _TopLeft.X = b.ReadSingle(); 
                _TopLeft.Y = b.ReadSingle();
                _BottomRight.X = b.ReadSingle();
                _BottomRight.Y = b.ReadSingle();
            }
            if (version >= 2)
            {
                _Filled = b.ReadBoolean();
            }
        }
        #endregion

        #region Overrides
        public override AnnotationType AnnotationType
        {
            get
            {
                return AnnotationType.Ellipse;
            }
        }
        /// <summary>
        /// pt is in image coordinates. An unfilled ellipse is hit only near its outline, within the
        /// width of _LineHitTestPen, while a filled one is hit anywhere inside.
        /// </summary>
        public override bool IsMouseOver(Point pt)
        {
            EllipseGeometry eg = new EllipseGeometry(new Rect(_TopLeft, _BottomRight));
            if (!Filled)
            {
                return eg.StrokeContains(_LineHitTestPen, pt);
            }
            else
            {
                return eg.FillContains(pt);
            }            
        }
        /// <summary>
        /// Corner zones are 8 × scale squares, tested in the order TopLeft, BottomRight,
        /// BottomLeft, TopRight, so overlapping zones on a tiny ellipse resolve to the earliest
        /// one. Any point inside the ellipse returns OffsetWholeObject, whether or not it is
        /// filled.
        /// </summary>
        public override AnnotationDragHandle HandleAtPoint(Point pt)
        {
            Rect r = new Rect(_TopLeft.X - 4 * _ScaleFactor, _TopLeft.Y - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (r.Contains(pt))
            {
                return AnnotationDragHandle.TopLeft;
            }
            r = new Rect(_BottomRight.X - 4 * _ScaleFactor, _BottomRight.Y - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (r.Contains(pt))
            {
                return AnnotationDragHandle.BottomRight;
            }
            r = new Rect(_TopLeft.X - 4 * _ScaleFactor, _BottomRight.Y - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (r.Contains(pt))
            {
                return AnnotationDragHandle.BottomLeft;
            }
            r = new Rect(_BottomRight.X - 4 * _ScaleFactor, _TopLeft.Y - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (r.Contains(pt))
            {
                return AnnotationDragHandle.TopRight;
            }
            EllipseGeometry eg = new EllipseGeometry(new Rect(_TopLeft, _BottomRight));
            if (eg.FillContains(pt))
            {
                return AnnotationDragHandle.OffsetWholeObject;
            }
            return AnnotationDragHandle.None;

        }
        public override void ChangeProperties(IPropertiesControl props)
        {
            // Requires an exact runtime type match, so a subclass of EllipseProperties or any
            // other control is ignored.
            if (props.GetType() == typeof(EllipseProperties))
            {
                AnnotationProperties ra = props.GetAnnotationProperties();
                SetProperties(ra);
            }
        }
        public override void FillPropertiesControl(IPropertiesControl props)
        {
            // Starts from the control's own values, so fields the ellipse does not store keep what
            // the control already holds. Then it overwrites the four ellipse fields and writes the
            // result back.
            AnnotationProperties ra = props.GetAnnotationProperties();
            ra.StrokeColor = StrokeColor;
            ra.StrokeWidth = StrokeWidth;
            ra.StrokeDashStyle = StrokeDashStyle;
            ra.Filled = Filled;

            props.SetAnnotationProperties(ra);
        }
        public override void SetProperties(AnnotationProperties props)
        {
            StrokeColor = props.StrokeColor;            
            StrokeDashStyle = props.StrokeDashStyle;
            StrokeWidth = props.StrokeWidth;
            Filled = props.Filled;
        }
        #endregion
        

    }
}
