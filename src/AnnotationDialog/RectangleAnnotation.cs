/*
 * Holds an axis-aligned rectangle annotation as two corner points in image coordinates, with
 * stroke colour, width, dash style, a fill flag and an anonymizer flag. Those two points back
 * every corner property, so setting TopRight or BottomLeft changes coordinates of both stored
 * points. Drawing scales the points into a destination rectangle, for either a WPF DrawingContext
 * or GDI+ Graphics. Hit testing and handle lookup work in unscaled image coordinates. Settings
 * move to and from a property panel through AnnotationProperties, and persist as a versioned byte
 * record that LoadAnnotation reads in the order CreateFooterTagData writes it.
 */
using System;
using System.Drawing;
using System.IO;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;
using Pen = System.Windows.Media.Pen;

namespace Imaging.Reports.AnnotationDialog
{
    class RectangleAnnotation : AnnotationBase
    {
        /// <summary>
        /// Nothing orders the two points, so a drag can leave _TopLeft below or to the right of
        /// _BottomRight. Rect and the GDI+ Draw both normalise that case.
        /// </summary>
        private Point _TopLeft = new Point();
        private Point _BottomRight = new Point();
        private Color _StrokeColor = Colors.Red;
        private float _StrokeWidth = 2.0f;
        private DashStyle _StrokeDashStyle = DashStyles.Solid;
        private bool _Filled = false;
        private bool _IsAnonymizer = false;

        #region Public Properties

        public Color StrokeColor
        {
            get { return _StrokeColor; }
            set { _StrokeColor = value; }
        }
        public float StrokeWidth
        {
            get { return _StrokeWidth; }
            set { _StrokeWidth = value; }
        }
        public DashStyle StrokeDashStyle
        {
            get { return _StrokeDashStyle; }
            set { _StrokeDashStyle = value; }
        }
        public bool Filled
        {
            get { return _Filled; }
            set { _Filled = value; }
        }
        public bool IsAnonymizer
        {
            get { return _IsAnonymizer; }
            set { _IsAnonymizer = value; }
        }
        #endregion

        #region Overrides

        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.Rectangle; }
        }

        /// <summary>
        /// StartPoint and TopLeft share _TopLeft, and EndPoint and BottomRight share _BottomRight,
        /// so setting one also moves the other.
        /// </summary>
        public override System.Windows.Point StartPoint
        {
            get { return _TopLeft; }
            set { _TopLeft = value; }
        }

        public override System.Windows.Point EndPoint
        {
            get { return _BottomRight; }
            set { _BottomRight = value; }
        }
        
        public override System.Windows.Point TopLeft
        {
            get { return _TopLeft; }
            set { _TopLeft = value; }
        }
        public override System.Windows.Point BottomRight
        {
            get { return _BottomRight; }
            set { _BottomRight = value; }
        }
        public override System.Windows.Point TopRight
        {
            get { return new Point(_BottomRight.X, _TopLeft.Y); }
            // Writes one coordinate into each stored point. For example, with corners (0,0) and
            // (10,10), setting TopRight to (12,-2) gives corners (0,-2) and (12,10).
            set 
            {
                _BottomRight.X = value.X;
                _TopLeft.Y = value.Y;
            }
        }
        public override System.Windows.Point BottomLeft
        {
            get { return new Point(_TopLeft.X, _BottomRight.Y); }
            set
            {
                _TopLeft.X = value.X;
                _BottomRight.Y = value.Y;
            }
        }

        /// <summary>
        /// Makes the rectangle square by copying the longer side onto the shorter one, moving only
        /// the edge next to the dragged handle. Example: with corners (0,0) and (10,4) and
        /// BottomRight dragged, width 10 beats height 4, so _BottomRight.Y becomes 0 + 10 = 10. The
        /// signed difference is copied, so with corners (10,0) and (0,4) the new Y is -10 and the
        /// square grows upward. OffsetWholeObject matches no branch and changes nothing.
        /// </summary>
        public override void AdjustShapeWithShift(AnnotationDragHandle draggedHandle)
        {
            if (Math.Abs(_BottomRight.X - _TopLeft.X) > Math.Abs(_BottomRight.Y - _TopLeft.Y))
            {
                // None is treated like dragging the bottom side, so TopLeft stays fixed.
                if (draggedHandle == AnnotationDragHandle.BottomRight || draggedHandle == AnnotationDragHandle.BottomLeft || draggedHandle == AnnotationDragHandle.None)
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
                // Reached when the rectangle is taller than it is wide, or exactly square. The X
                // of the edge next to the dragged handle moves so that the width equals the signed
                // height.
                if (draggedHandle == AnnotationDragHandle.BottomRight || draggedHandle == AnnotationDragHandle.TopRight || draggedHandle == AnnotationDragHandle.None)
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
        /// Multiplies image coordinates by the ratio of destination size to source size, then
        /// offsets them by the destination origin. Example: with source 1000×800 and destination
        /// 500×400 at (20,30), the scale is 0.5, a corner at (100,200) draws at (70,130), and a
        /// stroke of width 2 draws 1 wide.
        /// </summary>
        public override void Draw(System.Windows.Media.DrawingContext dc, int imageDPI, System.Windows.Rect imageSrcrect, System.Windows.Rect imageDestRect)
        {
            double scaleX = imageDestRect.Width / imageSrcrect.Width;
            double scaleY = imageDestRect.Height / imageSrcrect.Height;

            // Stroke width is scaled by scaleX alone.
            float penWidth = (float)(_StrokeWidth * scaleX);
            Pen pen;
            // While the rectangle is selected, the outline uses the selection brush instead of the
            // stroke colour, and the dash style still applies.
            if (!Selected)
                pen = new Pen(new SolidColorBrush(_StrokeColor), penWidth);
            else
                pen = new Pen(GetSelectionBrush(), penWidth);

            pen.DashStyle = _StrokeDashStyle;

            SolidColorBrush fillBrush = null;
            // The fill uses the stroke colour, so a filled rectangle is a single solid block.
            if (_Filled)
                fillBrush = new SolidColorBrush(_StrokeColor);

            Point drawPoint1 = new Point(_TopLeft.X * scaleX, _TopLeft.Y * scaleY);
            Point drawPoint2 = new Point(_BottomRight.X * scaleX, _BottomRight.Y * scaleY);

            drawPoint1.Offset(imageDestRect.X, imageDestRect.Y);
            drawPoint2.Offset(imageDestRect.X, imageDestRect.Y);

            dc.DrawRectangle(fillBrush, pen, new Rect(drawPoint1, drawPoint2));

            // Four handle squares, each 6×_ScaleFactor wide, are centred on the scaled corners.
            // Their size comes from _ScaleFactor, not from scaleX or scaleY.
            if (Selected)
            {
                Pen selectPen = new Pen(GetSelectionBrush(), 1 * _ScaleFactor);
                dc.DrawRectangle(null, selectPen, new Rect(drawPoint1.X - 3 * _ScaleFactor, drawPoint1.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
                dc.DrawRectangle(null, selectPen, new Rect(drawPoint2.X - 3 * _ScaleFactor, drawPoint2.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
                dc.DrawRectangle(null, selectPen, new Rect(drawPoint1.X - 3 * _ScaleFactor, drawPoint2.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
                dc.DrawRectangle(null, selectPen, new Rect(drawPoint2.X - 3 * _ScaleFactor, drawPoint1.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
            }
        }

        /// <summary>
        /// Draws no selection handles. The colour is rebuilt from R, G and B, so it is fully
        /// opaque.
        /// </summary>
        public override void Draw(Graphics g, int imageDPI, System.Drawing.RectangleF imageSrcRect, System.Drawing.RectangleF imageDestRect)
        {
            double scaleX = imageDestRect.Width / imageSrcRect.Width;
            double scaleY = imageDestRect.Height / imageSrcRect.Height;
            float penWidth = (float)(_StrokeWidth * scaleX);

            System.Drawing.Pen gdiPen = new System.Drawing.Pen(new SolidBrush(System.Drawing.Color.FromArgb(_StrokeColor.R, _StrokeColor.G, _StrokeColor.B)), penWidth);
            gdiPen.DashStyle = GetGdiDashStyle(_StrokeDashStyle);

            PointF drawPoint1 = new PointF((float)(_TopLeft.X * scaleX), (float)(_TopLeft.Y * scaleY));
            PointF drawPoint2 = new PointF((float)(_BottomRight.X * scaleX), (float)(_BottomRight.Y * scaleY));

            drawPoint1.X += imageDestRect.X;
            drawPoint1.Y += imageDestRect.Y;
            drawPoint2.X += imageDestRect.X;
            drawPoint2.Y += imageDestRect.Y;

            // The corners are put in order first, so a rectangle drawn in any direction gives
            // the same output as the WPF path.
            float left = Math.Min(drawPoint1.X, drawPoint2.X);
            float top = Math.Min(drawPoint1.Y, drawPoint2.Y);
            float width = Math.Abs(drawPoint2.X - drawPoint1.X);
            float height = Math.Abs(drawPoint2.Y - drawPoint1.Y);
            // The fill is painted first so the outline stays on top of it.
            if (_Filled)
                g.FillRectangle(new SolidBrush(System.Drawing.Color.FromArgb(_StrokeColor.R, _StrokeColor.G, _StrokeColor.B)), left, top, width, height);

            g.DrawRectangle(gdiPen, left, top, width, height);
        }

        #endregion

        /// <summary>
        /// The record is 27 bytes: a version byte (2), the R, G and B bytes, the stroke width as a
        /// float, a dash code byte, the four corner coordinates as floats, then Filled and
        /// IsAnonymizer as one-byte bools. Points are narrowed from double to float, so reloaded
        /// coordinates can differ slightly.
        /// </summary>
        public override byte[] CreateFooterTagData()
        {
            BinaryWriter bw = new BinaryWriter(new MemoryStream());

            byte version = 2;
            bw.Write(version);      // write the version of the annotation save
            bw.Write(_StrokeColor.R);
            bw.Write(_StrokeColor.G);
            bw.Write(_StrokeColor.B);
            bw.Write(_StrokeWidth);

            // Only the five stock DashStyles get codes 1 to 5. Any other style is written as 0,
            // which LoadAnnotation does not map, so a reload keeps the dash style the object
            // already had.
            if (_StrokeDashStyle == DashStyles.Solid)
                bw.Write((byte)1);
            else if (_StrokeDashStyle == DashStyles.Dash)
                bw.Write((byte)2);
            else if (_StrokeDashStyle == DashStyles.DashDot)
                bw.Write((byte)3);				
            else if (_StrokeDashStyle == DashStyles.DashDotDot)
                bw.Write((byte)4);
            else if (_StrokeDashStyle == DashStyles.Dot)
                bw.Write((byte)5);
            else
                bw.Write((byte)0);

            bw.Write((float)_TopLeft.X);
            bw.Write((float)_TopLeft.Y);
            bw.Write((float)_BottomRight.X);
            bw.Write((float)_BottomRight.Y);
            bw.Write(_Filled);
            bw.Write(_IsAnonymizer);

            MemoryStream ms = bw.BaseStream as MemoryStream;
            return ms.ToArray();
        }

        /// <summary>
        /// Reads fields in write order, gated by version. Version 0 reads nothing more. Version 1
        /// reads colour, width, dash and corners. Version 2 or higher also reads Filled and
        /// IsAnonymizer; for older records these keep their current values. If the array is shorter
        /// than its version needs, BinaryReader throws EndOfStreamException partway through, after
        /// earlier fields have already been changed.
        /// </summary>
        public override void LoadAnnotation(byte[] footerTagData)
        {
            BinaryReader br = new BinaryReader(new MemoryStream(footerTagData));

            byte version = br.ReadByte();
            if (version >= 1)
            {
                byte r = br.ReadByte();
                byte g = br.ReadByte();
                byte b = br.ReadByte();

                // The colour is rebuilt fully opaque, since no alpha is stored.
                _StrokeColor = Color.FromRgb(r, g, b);
                _StrokeWidth = br.ReadSingle();

                byte penStyle = br.ReadByte();
                switch (penStyle)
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

                _TopLeft.X = br.ReadSingle();
                _TopLeft.Y = br.ReadSingle();
                _BottomRight.X = br.ReadSingle();
                _BottomRight.Y = br.ReadSingle();
            }
            if (version >= 2)
            {
                _Filled = br.ReadBoolean();
                _IsAnonymizer = br.ReadBoolean();
            }
        }

        /// <summary>
        /// An unfilled rectangle registers a hit only near its outline, within the stroke of
        /// _LineHitTestPen. A filled one registers a hit anywhere inside. Rect normalises swapped
        /// corners, so both checks work for any drag direction.
        /// </summary>
        public override bool IsMouseOver(System.Windows.Point pt)
        {
            RectangleGeometry geometry = new RectangleGeometry(new Rect(_TopLeft, _BottomRight));
            if (!_Filled)
                return geometry.StrokeContains(_LineHitTestPen, pt);
            return geometry.FillContains(pt);
        }

        /// <summary>
        /// Tests 8×_ScaleFactor boxes around the corners in the order top-left, bottom-right,
        /// bottom-left, top-right, so where boxes overlap the earlier corner wins. A point inside
        /// the body but outside every corner box moves the whole shape. Example: with _ScaleFactor
        /// 1 and corners (0,0) and (20,10), point (3,2) returns TopLeft and point (10,5) returns
        /// OffsetWholeObject.
        /// </summary>
        public override AnnotationDragHandle HandleAtPoint(System.Windows.Point pt)
        {
            Rect r = new Rect(_TopLeft.X - 4 * _ScaleFactor, _TopLeft.Y - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (r.Contains(pt))
                return AnnotationDragHandle.TopLeft;

            r = new Rect(_BottomRight.X - 4 * _ScaleFactor, _BottomRight.Y - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (r.Contains(pt))
                return AnnotationDragHandle.BottomRight;

            r = new Rect(_TopLeft.X - 4 * _ScaleFactor, _BottomRight.Y - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (r.Contains(pt))
                return AnnotationDragHandle.BottomLeft;

            r = new Rect(_BottomRight.X - 4 * _ScaleFactor, _TopLeft.Y - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
            if (r.Contains(pt))
                return AnnotationDragHandle.TopRight;

            r = new Rect(_TopLeft, _BottomRight);
            if (r.Contains(pt))
                return AnnotationDragHandle.OffsetWholeObject;
            
            return AnnotationDragHandle.None;
        }

        /// <summary>
        /// Applies the panel values only when the panel's exact runtime type is
        /// RectangleProperties. A subclass or any other panel is ignored.
        /// </summary>
        public override void ChangeProperties(IPropertiesControl props)
        {
            if (props.GetType() == typeof(RectangleProperties))
            {
                AnnotationProperties ap = props.GetAnnotationProperties();
                SetProperties(ap);
            }
        }
        /// <summary>
        /// Starts from the panel's own AnnotationProperties, so fields this class does not set keep
        /// the values the panel returned. It then overwrites the five rectangle fields and pushes
        /// the result back.
        /// </summary>
        public override void FillPropertiesControl(IPropertiesControl props)
        {
            AnnotationProperties ap = props.GetAnnotationProperties();
            ap.StrokeColor = StrokeColor;
            ap.StrokeWidth = StrokeWidth;
            ap.StrokeDashStyle = StrokeDashStyle;
            ap.Filled = Filled;
            ap.Anonymizer = IsAnonymizer;
            props.SetAnnotationProperties(ap);
        }
        public override void SetProperties(AnnotationProperties props)
        {
            StrokeColor = props.StrokeColor;
            StrokeDashStyle = props.StrokeDashStyle;
            StrokeWidth = props.StrokeWidth;
            Filled = props.Filled;
            IsAnonymizer = props.Anonymizer;
        }

        #region Context Menu

        /// <summary>
        /// The items carry Tag strings and no Click handlers are attached here, so whoever shows
        /// the menu must act on the tags. This method only pre-checks the Anonymizer item; it does
        /// not toggle it.
        /// </summary>
        public override ContextMenu GetContextMenu()
        {
            ContextMenu cm = new ContextMenu();
            System.Windows.Controls.MenuItem anonymizerMI = new System.Windows.Controls.MenuItem();
            anonymizerMI.Header = "Anonymizer";
            anonymizerMI.Tag = "Anonymizer";
            if (IsAnonymizer)
                anonymizerMI.IsChecked = true;
            cm.Items.Add(anonymizerMI);

            System.Windows.Controls.Separator newSep = new System.Windows.Controls.Separator();
            cm.Items.Add(newSep);

            System.Windows.Controls.MenuItem deleteMI = new System.Windows.Controls.MenuItem();
            deleteMI.Header = "Delete";
            deleteMI.Tag = "Delete";
            cm.Items.Add(deleteMI);

            return cm;
        }

        #endregion
    }
    
}
