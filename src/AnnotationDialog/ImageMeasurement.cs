/*
 * Models a measurement drawn on an image: a distance between two points, an angle at the vertex of
 * three points, or the angle between two separate lines given by four points. All geometry lives
 * in one eight-float array of image-space x,y pairs. The position properties, hit testing,
 * dragging, saving and both renderers all read and write that array. Each Draw method scales the
 * points from image space to output space, strokes the lines and prints the value in millimetres
 * or degrees over a white halo. Dragging needs SetOffsetStart before SetOffsetMove, and hit
 * testing answers only once the type's required number of points is defined.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Leadtools.Codecs;
using Leadtools.ImageProcessing;
using DG = System.Drawing;

namespace Imaging.Reports.AnnotationDialog
{
    #region === internal class ImageMeasurement : AnnotationBase ================================
    internal class ImageMeasurement : AnnotationBase
    {
        #region --- Private Fields ---
        /// <summary>
        /// Count of points placed so far; AllPointsDefined compares it against 2, 3 or 4, and Draw
        /// uses it to decide which legs and labels to render.
        /// </summary>
        private int _DefinedPoints = 0;
        /// <summary>
        /// Defaults to Distance, which the tool constructor keeps for any tool other than the three
        /// measurement tools.
        /// </summary>
        private AnnotationType _MeasurementType = AnnotationType.Distance;
        /// <summary>
        /// Four x,y pairs in image pixels, with point n at slots 2n and 2n+1. Distance reads slots
        /// 0–3, Angle3 slots 0–5 and Angle4 all eight.
        /// </summary>
        private float[] _MeasurementCoords = new float[8];
        /// <summary>
        /// Snapshot taken by SetOffsetStart, so each SetOffsetMove offsets from the position before
        /// the drag rather than adding up per-move deltas.
        /// </summary>
        private float[] _OffsetStartCoords = new float[8];
        /// <summary>
        /// Mouse position at drag start; SetOffsetMove measures displacement from it.
        /// </summary>
        private Point _OffsetMousePt = new Point();
        #endregion
        #region === Constructor & Factory Methods ===
        // Constructor
        public ImageMeasurement(AnnotationTool type)
        {
            // Maps the palette tool to the measurement kind; an unmatched tool leaves the Distance
            // default in place.
            switch (type)
            {
                case AnnotationTool.MeasurementDistance: _MeasurementType = AnnotationType.Distance; break;
                case AnnotationTool.MeasurementAngle: _MeasurementType = AnnotationType.Angle3; break;
                case AnnotationTool.Measurement4Point: _MeasurementType = AnnotationType.Angle4; break;
            }
        }

        // Overload - for creating transient annotation to check contents of tool palette
        public ImageMeasurement(AnnotationType type)
        {
            _MeasurementType = type;
        }
        #endregion

        #region === Public Properties / Methods ===========================================
        public AnnotationType MeasurementType
        {
            get { return _MeasurementType; }
        }
        /// <summary>
        /// Returns the same value as MeasurementType, so the base class sees the specific
        /// measurement kind.
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get { return _MeasurementType; }
        }
        public void SetCoords(float[] coords)
        {
            // An array shorter than 8 is ignored entirely and the old coordinates stay; entries
            // past the eighth are not read. Values are copied element by element, so the caller
            // keeps its own array.
            if (coords.Length >= 8)
            {
                for (int Index = 0; Index < 8; Index++) { _MeasurementCoords[Index] = coords[Index]; }
            }
        }
        public float[] GetCoords()
        {
            // Returns the internal array itself, not a copy, so a caller writing into it changes
            // this annotation directly.
            return _MeasurementCoords;
        }
        public int DefinedPointsCount
        {
            get { return _DefinedPoints; }
            // No range check; the value only matters through the >= comparisons in
            // AllPointsDefined and Draw.
            set { _DefinedPoints = value; }
        }
        public void SetPoint(int index, Point pt)
        {
            // Point indices 0–3 map to slot pairs, e.g. index 2 writes slots 4 and 5; indices
            // above 3 are ignored.
            if (index <= 3)
            {
                _MeasurementCoords[index * 2] = (float)pt.X;
                _MeasurementCoords[index * 2 + 1] = (float)pt.Y;
            }
        }
        #region --- Position Properties ---
        /// <summary>
        /// StartPoint and TopLeft share slots 0–1, and EndPoint and TopRight share slots 2–3, so
        /// setting one of a pair moves the other.
        /// </summary>
        public override Point StartPoint
        {
            get { return new Point(_MeasurementCoords[0], _MeasurementCoords[1]); }
            set
            {
                _MeasurementCoords[0] = (float)value.X;
                _MeasurementCoords[1] = (float)value.Y;
            }
        }
        public override Point EndPoint
        {
            get { return new Point(_MeasurementCoords[2], _MeasurementCoords[3]); }
            set
            {
                _MeasurementCoords[2] = (float)value.X;
                _MeasurementCoords[3] = (float)value.Y;
            }
        }
        public override Point TopLeft
        {
            get { return new Point(_MeasurementCoords[0], _MeasurementCoords[1]); }
            set
            {
                _MeasurementCoords[0] = (float)value.X;
                _MeasurementCoords[1] = (float)value.Y;
            }
        }
        public override Point TopRight
        {
            get { return new Point(_MeasurementCoords[2], _MeasurementCoords[3]); }
            set
            {
                _MeasurementCoords[2] = (float)value.X;
                _MeasurementCoords[3] = (float)value.Y;
            }
        }
        /// <summary>
        /// BottomLeft is the third point (slots 4–5): the end of the second leg for Angle3, or the
        /// start of the second line for Angle4.
        /// </summary>
        public override Point BottomLeft
        {
            get { return new Point(_MeasurementCoords[4], _MeasurementCoords[5]); }
            set
            {
                _MeasurementCoords[4] = (float)value.X;
                _MeasurementCoords[5] = (float)value.Y;
            }
        }
        /// <summary>
        /// BottomRight is the fourth point (slots 6–7); the drawing and hit-testing code read it
        /// only for Angle4.
        /// </summary>
        public override Point BottomRight
        {
            get { return new Point(_MeasurementCoords[6], _MeasurementCoords[7]); }
            set
            {
                _MeasurementCoords[6] = (float)value.X;
                _MeasurementCoords[7] = (float)value.Y;
            }
        }
        /// <summary>
        /// True once the count reaches what the type needs: 2 for Distance, 3 for Angle3, 4 for
        /// Angle4; any other type gives false. IsMouseOver and HandleAtPoint report nothing until
        /// this holds.
        /// </summary>
        public bool AllPointsDefined
        {
            get
            {
                switch (_MeasurementType)
                { 
                    case AnnotationType.Distance : if(_DefinedPoints >= 2) return true; break;
                    case AnnotationType.Angle3 : if(_DefinedPoints >= 3) return true; break;
                    case AnnotationType.Angle4 : if(_DefinedPoints >= 4) return true; break;
                }
                return false;
            }
        }
        #endregion
        #endregion

        #region === Save and Load ===
        public override void LoadAnnotation(byte[] footerTagData)
        {
            // Reads what CreateFooterTagData writes: the type code (the type itself comes from the
            // constructor), then the 8 coordinates; every point of a stored measurement is placed.
            BinaryReader Reader = new BinaryReader(new MemoryStream(footerTagData));
            Reader.ReadSingle();
            for (int Index = 0; Index < 8; Index++) { _MeasurementCoords[Index] = Reader.ReadSingle(); }
            // Four meets the threshold of every type in AllPointsDefined, so a loaded measurement
            // can be hit-tested and dragged at once. Data shorter than 36 bytes makes ReadSingle
            // throw EndOfStreamException.
            _DefinedPoints = 4;
        }
        /// <summary>
        /// The layout is nine little-endian 4-byte floats, 36 bytes in all: a type code (0
        /// Distance, 1 Angle3, 2 Angle4), then all eight coordinates, including slots the type does
        /// not use.
        /// </summary>
        public override byte[] CreateFooterTagData()
        {
            // get a binary writer stream to build the byte array
            BinaryWriter Writer = new BinaryWriter(new MemoryStream());

            // write out the type
            switch (_MeasurementType)
            {
                case AnnotationType.Distance: Writer.Write((float)0); break;
                case AnnotationType.Angle3: Writer.Write((float)1); break;
                case AnnotationType.Angle4: Writer.Write((float)2); break;
            }

            // write out the coords
            for (int Index = 0; Index < 8; Index++)
            {
                Writer.Write(_MeasurementCoords[Index]);
            }

            // return it all
            return ((MemoryStream)Writer.BaseStream).ToArray();
        }
        #endregion
        #region === Drawing ===============================================================

        #region --- WPF ---
        public override void Draw(DrawingContext dc, int imageDPI, Rect imageSrcrect, Rect imageDestRect)
        {
            // The scales convert image pixels to output units; e.g. a 2000-wide source shown 500
            // wide gives 0.25. The pen width equals xScale, so lines stay one image pixel wide at
            // any zoom.
            double xScale = imageDestRect.Width / imageSrcrect.Width;
            double yScale = imageDestRect.Height / imageSrcrect.Height;
            float penWidth = (float)xScale;
            Pen linePen;
            // A selected measurement strokes with the brush GetAnimatedBrush builds from red, blue
            // and a half-second span; otherwise the stroke is solid blue.
            if (!Selected) { linePen = new Pen(new SolidColorBrush(Colors.Blue), penWidth); }
            else linePen = new Pen(GetAnimatedBrush(Colors.Red, Colors.Blue, TimeSpan.FromSeconds(0.5)), penWidth);

            // transform our coords for the image resolution and to the current screen position
            Point StartPoint = new Point(_MeasurementCoords[0] * xScale, _MeasurementCoords[1] * yScale);
            Point EndPoint = new Point(_MeasurementCoords[2] * xScale, _MeasurementCoords[3] * yScale);
            // Leg2Point and Leg3Point stay at (0,0) unless a case below fills them.
            Point Leg2Point = new Point(); Point Leg3Point = new Point();
            // Offsetting after scaling puts the image origin at the destination rectangle's
            // top-left corner.
            StartPoint.Offset(imageDestRect.X, imageDestRect.Y);
            EndPoint.Offset(imageDestRect.X, imageDestRect.Y);

            // Draw the lines to show the measurement
            switch (_MeasurementType)
            {
                case AnnotationType.Distance:
                {
                    dc.DrawLine(linePen, StartPoint, EndPoint);

                    // show the measurement value
                    double LineLength = Math.Sqrt(Math.Pow(Math.Abs(_MeasurementCoords[0] - _MeasurementCoords[2]), 2) + Math.Pow(Math.Abs(_MeasurementCoords[1] - _MeasurementCoords[3]), 2));
                    // Length comes from unscaled image coordinates, so the value does not change
                    // with zoom: pixels divided by DPI gives inches, and ×25.4 gives millimetres.
                    // E.g. 600 px at 300 DPI is 2 in, shown as 50.8.
                    double mmMeasurement = LineLength / imageDPI * 25.4;
                    // N1 gives one decimal place, using the current culture's separators.
                    string Measurement = mmMeasurement.ToString("N1");
                    FormattedText mmText = new FormattedText(Measurement, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 12, new SolidColorBrush(Colors.White));
                    // The label is centred on the line's midpoint by shifting it back half its
                    // width and half its height.
                    Point TextPoint = new Point((StartPoint.X + EndPoint.X) / 2, (StartPoint.Y + EndPoint.Y) / 2);
                    TextPoint.Offset(mmText.Width / -2, mmText.Height / -2);

                    // Drawing the white text at each of the 25 offsets in a 5×5 grid from -2 to 2
                    // leaves a white halo two units wide. The black pass then covers the centre,
                    // which keeps the number readable over any image.
                    for (int i = -2; i <= 2; i++)
                    {
                        for (int j = -2; j <= 2; j++)
                        {
                            Point OutlineTextPoint = TextPoint; OutlineTextPoint.Offset(i, j);
                            dc.DrawText(mmText, OutlineTextPoint);
                        }
                    }
                    // Switching the brush on the same FormattedText draws identical text in black
                    // over the halo.
                    mmText.SetForegroundBrush(new SolidColorBrush(Colors.Black));
                    dc.DrawText(mmText, TextPoint);
                    break;
                }

                case AnnotationType.Angle3:
                    dc.DrawLine(linePen, StartPoint, EndPoint);

                    // The second leg and the value appear once two points are defined; the vertex
                    // is the second point (slots 2–3), and the leg runs from it to slots 4–5.
                    if (_DefinedPoints >= 2)
                    {
                        Leg2Point = new Point(_MeasurementCoords[4] * xScale, _MeasurementCoords[5] * yScale);
                        Leg2Point.Offset(imageDestRect.X, imageDestRect.Y);
                        dc.DrawLine(linePen, EndPoint, Leg2Point);

                        // show the measurement value
                        double Leg1 = Math.Sqrt(Math.Pow(Math.Abs(_MeasurementCoords[0] - _MeasurementCoords[2]), 2) + Math.Pow(Math.Abs(_MeasurementCoords[1] - _MeasurementCoords[3]), 2));
                        // Sides use unscaled image coordinates: Leg1 runs from the vertex to the
                        // first point, Leg2 from the vertex to the third point, and Leg3 is the
                        // side opposite the vertex.
                        double Leg2 = Math.Sqrt(Math.Pow(Math.Abs(_MeasurementCoords[2] - _MeasurementCoords[4]), 2) + Math.Pow(Math.Abs(_MeasurementCoords[3] - _MeasurementCoords[5]), 2));
                        double Leg3 = Math.Sqrt(Math.Pow(Math.Abs(_MeasurementCoords[4] - _MeasurementCoords[0]), 2) + Math.Pow(Math.Abs(_MeasurementCoords[5] - _MeasurementCoords[1]), 2));
                        // Angle determined by A = cos-1((b2 + c2 – a2)/(2bc)), from http://www.rapidtables.com/calc/math/Law_of_Cosine_Calculator.htm
                        double mmMeasurement = Math.Acos((Math.Pow(Leg1, 2) + Math.Pow(Leg2, 2) - Math.Pow(Leg3, 2)) / (2 * Leg1 * Leg2)) * 57.2957795;
                        // 57.2957795 turns the Acos radians into degrees. E.g. points (10,0),
                        // (0,0), (0,10) give sides 10, 10 and 14.14, cosine 0 and the label 90.0.
                        // A zero-length leg makes the division yield a value for which Acos
                        // returns NaN. The label is centred on the bounding box of the three
                        // points.
                        double maxX = Math.Max(StartPoint.X, Math.Max(EndPoint.X, Leg2Point.X));
                        double maxY = Math.Max(StartPoint.Y, Math.Max(EndPoint.Y, Leg2Point.Y));
                        double minX = Math.Min(StartPoint.X, Math.Min(EndPoint.X, Leg2Point.X));
                        double minY = Math.Min(StartPoint.Y, Math.Min(EndPoint.Y, Leg2Point.Y));
                        double centerX = minX + (maxX - minX) / 2;
                        double centerY = minY + (maxY - minY) / 2;
                        string Measurement = mmMeasurement.ToString("N1");
                        FormattedText mmText = new FormattedText(Measurement, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 12, new SolidColorBrush(Colors.White));
                        Point TextPoint = new Point(centerX, centerY);
                        TextPoint.Offset(mmText.Width / -2, mmText.Height / -2);

                        // The same 5×5 white halo and black top pass as the distance label.
                        for (int i = -2; i <= 2; i++)
                        {
                            for (int j = -2; j <= 2; j++)
                            {
                                Point OutlineTextPoint = TextPoint; OutlineTextPoint.Offset(i, j);
                                dc.DrawText(mmText, OutlineTextPoint);
                            }
                        }
                        mmText.SetForegroundBrush(new SolidColorBrush(Colors.Black));
                        dc.DrawText(mmText, TextPoint);
                    }
                    break;

                case AnnotationType.Angle4:
                    dc.DrawLine(linePen, StartPoint, EndPoint);

                    // Angle4 measures the angle between two separate lines, points 1–2 and points
                    // 3–4; the second line is drawn once three points are defined.
                    if (_DefinedPoints >= 3)
                    {
                        Leg2Point = new Point(_MeasurementCoords[4] * xScale, _MeasurementCoords[5] * yScale);
                        Leg3Point = new Point(_MeasurementCoords[6] * xScale, _MeasurementCoords[7] * yScale);
                        Leg2Point.Offset(imageDestRect.X, imageDestRect.Y);
                        Leg3Point.Offset(imageDestRect.X, imageDestRect.Y);
                        dc.DrawLine(linePen, Leg2Point, Leg3Point);
                        // Moving the second line's direction vector (third point to fourth point)
                        // so it starts at EndPoint builds a triangle whose angle at EndPoint is
                        // the angle between the lines. E.g. lines (0,0)–(10,0) and (0,5)–(0,15):
                        // the translation is (10,-5) and the projected point is (10,10).
                        Point TranslatedLeg3 = new Point(EndPoint.X - Leg2Point.X, EndPoint.Y - Leg2Point.Y);
                        Point ProjectedPoint = new Point(Leg3Point.X + TranslatedLeg3.X, Leg3Point.Y + TranslatedLeg3.Y);

                        // Unlike Angle3, these sides use the scaled output points, so when xScale
                        // and yScale differ the value follows the displayed shape. In the example
                        // the sides are 10, 10 and 14.14, which gives 90.
                        double Leg1 = Math.Sqrt(Math.Pow(Math.Abs(StartPoint.X - EndPoint.X), 2) + Math.Pow(Math.Abs(StartPoint.Y - EndPoint.Y), 2));
                        double Leg2 = Math.Sqrt(Math.Pow(Math.Abs(EndPoint.X - ProjectedPoint.X), 2) + Math.Pow(Math.Abs(EndPoint.Y - ProjectedPoint.Y), 2));
                        double Leg3 = Math.Sqrt(Math.Pow(Math.Abs(StartPoint.X - ProjectedPoint.X), 2) + Math.Pow(Math.Abs(StartPoint.Y - ProjectedPoint.Y), 2));
                        // Angle determined by A = cos-1((b2 + c2 – a2)/(2bc)), from http://www.rapidtables.com/calc/math/Law_of_Cosine_Calculator.htm
                        double mmMeasurement = Math.Acos((Math.Pow(Leg1, 2) + Math.Pow(Leg2, 2) - Math.Pow(Leg3, 2)) / (2 * Leg1 * Leg2)) * 57.2957795;
                        // Folding to min(a, 180−a) keeps the result between 0 and 90, whichever
                        // way each line was drawn; e.g. 120 becomes 60.
                        mmMeasurement = Math.Min(mmMeasurement, 180 - mmMeasurement);
                        // The label is centred on the bounding box of all four points.
                        double maxX = Math.Max(Math.Max(StartPoint.X, EndPoint.X), Math.Max(Leg2Point.X, Leg3Point.X));
                        double maxY = Math.Max(Math.Max(StartPoint.Y, EndPoint.Y), Math.Max(Leg2Point.Y, Leg3Point.Y));
                        double minX = Math.Min(Math.Min(StartPoint.X, EndPoint.X), Math.Min(Leg2Point.X, Leg3Point.X));
                        double minY = Math.Min(Math.Min(StartPoint.Y, EndPoint.Y), Math.Min(Leg2Point.Y, Leg3Point.Y));
                        double centerX = minX + (maxX - minX) / 2;
                        double centerY = minY + (maxY - minY) / 2;
                        string Measurement = mmMeasurement.ToString("N1");
                        FormattedText mmText = new FormattedText(Measurement, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 12, new SolidColorBrush(Colors.White));
                        Point TextPoint = new Point(centerX, centerY);
                        TextPoint.Offset(mmText.Width / -2, mmText.Height / -2);

                        for (int i = -2; i <= 2; i++)
                        {
                            for (int j = -2; j <= 2; j++)
                            {
                                Point OutlineTextPoint = TextPoint; OutlineTextPoint.Offset(i, j);
                                dc.DrawText(mmText, OutlineTextPoint);
                            }
                        }
                        mmText.SetForegroundBrush(new SolidColorBrush(Colors.Black));
                        dc.DrawText(mmText, TextPoint);
                    }
                    break;
            }

            // if we are selected, draw endpoint handles
            if (Selected)
            {
                // Handles are 6×6 squares centred on each point, scaled by _ScaleFactor, and the
                // pen width scales the same way.
                Pen markPen = new Pen(GetAnimatedBrush(Colors.Red, Colors.Blue, TimeSpan.FromSeconds(0.5)), 1 * _ScaleFactor);
                dc.DrawRectangle(null, markPen, new Rect(StartPoint.X - 3 * _ScaleFactor, StartPoint.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
                dc.DrawRectangle(null, markPen, new Rect(EndPoint.X - 3 * _ScaleFactor, EndPoint.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor));
                // This test relies on the enum's numeric order: the third handle is drawn for
                // Angle3 and for every type with a greater value.
                if (_MeasurementType >= AnnotationType.Angle3) 
                { dc.DrawRectangle(null, markPen, new Rect(Leg2Point.X - 3 * _ScaleFactor, Leg2Point.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor)); }
                if (_MeasurementType == AnnotationType.Angle4)
                { dc.DrawRectangle(null, markPen, new Rect(Leg3Point.X - 3 * _ScaleFactor, Leg3Point.Y - 3 * _ScaleFactor, 6 * _ScaleFactor, 6 * _ScaleFactor)); }
            }
        }
        #endregion
        #region --- GDI ---
        public override void Draw(DG.Graphics g, int imageDPI, DG.RectangleF imageSrcRect, DG.RectangleF imageDestRect)
        {
            // Renders the same geometry through System.Drawing, without selection handles or the
            // animated brush. The font size is 12 × xScale, so the label scales with the output,
            // unlike the fixed size 12 on the WPF path.
            double xScale = imageDestRect.Width / imageSrcRect.Width;
            double yScale = imageDestRect.Height / imageSrcRect.Height;
            // A pen width of xScale keeps lines one image pixel wide, as on the WPF path.
            DG.Pen LinePen = new DG.Pen(DG.Brushes.Blue, (float)xScale);
            DG.Font textFont = new DG.Font("Verdana", (float)(12 * xScale));

            // transform our coords for the image resolution and to the current screen position
            Point StartPoint = new Point(_MeasurementCoords[0] * xScale, _MeasurementCoords[1] * yScale);
            Point EndPoint = new Point(_MeasurementCoords[2] * xScale, _MeasurementCoords[3] * yScale);
            Point Leg2Point = new Point(); Point Leg3Point = new Point();
            StartPoint.Offset(imageDestRect.X, imageDestRect.Y);
            EndPoint.Offset(imageDestRect.X, imageDestRect.Y);

            // Draw the lines to show the measurement
            switch (_MeasurementType)
            {
                case AnnotationType.Distance:
                {
                    g.DrawLine(LinePen, (float)StartPoint.X, (float)StartPoint.Y, (float)EndPoint.X, (float)EndPoint.Y);

                    // show the measurement value
                    double LineLength = Math.Sqrt(Math.Pow(Math.Abs(_MeasurementCoords[0] - _MeasurementCoords[2]), 2) + Math.Pow(Math.Abs(_MeasurementCoords[1] - _MeasurementCoords[3]), 2));
                    double mmMeasurement = LineLength / imageDPI * 25.4;
                    string Measurement = mmMeasurement.ToString("N1");
                    // MeasureString gives the label size in the Graphics units, so it can be
                    // centred on the midpoint.
                    DG.SizeF mmSize = g.MeasureString(Measurement, textFont);
                    DG.PointF TextPoint = new DG.PointF((float)(StartPoint.X + EndPoint.X) / 2, (float)(StartPoint.Y + EndPoint.Y) / 2);
                    TextPoint.X -= mmSize.Width / 2; TextPoint.Y -= mmSize.Height / 2;

                    // White halo from 25 offset copies, then the black label on top.
                    for (int i = -2; i <= 2; i++)
                    {
                        for (int j = -2; j <= 2; j++)
                        {
                            DG.PointF OutlineTextPoint = TextPoint;
                            OutlineTextPoint.X += i; OutlineTextPoint.Y += j;
                            g.DrawString(Measurement, textFont, DG.Brushes.White, OutlineTextPoint);
                        }
                    }
                    g.DrawString(Measurement, textFont, DG.Brushes.Black, TextPoint);
                    break;
                }

                case AnnotationType.Angle3:
                    g.DrawLine(LinePen, (float)StartPoint.X, (float)StartPoint.Y, (float)EndPoint.X, (float)EndPoint.Y);

                    // Here the third point is held in Leg3Point, read from the same slots 4–5 the
                    // WPF path puts in Leg2Point.
                    if (_DefinedPoints >= 2)
                    {
                        Leg3Point = new Point(_MeasurementCoords[4] * xScale, _MeasurementCoords[5] * yScale);
                        Leg3Point.Offset(imageDestRect.X, imageDestRect.Y);
                        g.DrawLine(LinePen, (float)EndPoint.X, (float)EndPoint.Y, (float)Leg3Point.X, (float)Leg3Point.Y);

                        // show the measurement value
                        double Leg1 = Math.Sqrt(Math.Pow(Math.Abs(_MeasurementCoords[0] - _MeasurementCoords[2]), 2) + Math.Pow(Math.Abs(_MeasurementCoords[1] - _MeasurementCoords[3]), 2));
                        double Leg2 = Math.Sqrt(Math.Pow(Math.Abs(_MeasurementCoords[2] - _MeasurementCoords[4]), 2) + Math.Pow(Math.Abs(_MeasurementCoords[3] - _MeasurementCoords[5]), 2));
                        double Leg3 = Math.Sqrt(Math.Pow(Math.Abs(_MeasurementCoords[4] - _MeasurementCoords[0]), 2) + Math.Pow(Math.Abs(_MeasurementCoords[5] - _MeasurementCoords[1]), 2));
                        // Angle determined by A = cos-1((b2 + c2 – a2)/(2bc)), from http://www.rapidtables.com/calc/math/Law_of_Cosine_Calculator.htm
                        double Angle = Math.Acos((Math.Pow(Leg1, 2) + Math.Pow(Leg2, 2) - Math.Pow(Leg3, 2)) / (2 * Leg1 * Leg2)) * 57.2957795;
                        // Uses the same vertex angle and bounding-box centring as the WPF Angle3
                        // case.
                        double maxX = Math.Max(StartPoint.X, Math.Max(EndPoint.X, Leg3Point.X));
                        double maxY = Math.Max(StartPoint.Y, Math.Max(EndPoint.Y, Leg3Point.Y));
                        double minX = Math.Min(StartPoint.X, Math.Min(EndPoint.X, Leg3Point.X));
                        double minY = Math.Min(StartPoint.Y, Math.Min(EndPoint.Y, Leg3Point.Y));
                        double centerX = minX + (maxX - minX) / 2;
                        double centerY = minY + (maxY - minY) / 2;
                        string Measurement = Angle.ToString("N1");
                        DG.SizeF mmSize = g.MeasureString(Measurement, textFont);
                        DG.PointF TextPoint = new DG.PointF((float)centerX, (float)centerY);
                        TextPoint.X -= mmSize.Width / 2; TextPoint.Y -= mmSize.Height / 2;

                        for (int i = -2; i <= 2; i++)
                        {
                            for (int j = -2; j <= 2; j++)
                            {
                                DG.PointF OutlineTextPoint = TextPoint;
                                OutlineTextPoint.X += i; OutlineTextPoint.Y += j;
                                g.DrawString(Measurement, textFont, DG.Brushes.White, OutlineTextPoint);
                            }
                        }
                        g.DrawString(Measurement, textFont, DG.Brushes.Black, TextPoint);
                    }
                    break;

                case AnnotationType.Angle4:
                    g.DrawLine(LinePen, (float)StartPoint.X, (float)StartPoint.Y, (float)EndPoint.X, (float)EndPoint.Y);

                    // Uses the same line-translation construction and 0–90 folding as the WPF
                    // Angle4 case, on scaled points.
                    if (_DefinedPoints >= 3)
                    {
                        Leg2Point = new Point(_MeasurementCoords[4] * xScale, _MeasurementCoords[5] * yScale);
                        Leg3Point = new Point(_MeasurementCoords[6] * xScale, _MeasurementCoords[7] * yScale);
                        Leg2Point.Offset(imageDestRect.X, imageDestRect.Y);
                        Leg3Point.Offset(imageDestRect.X, imageDestRect.Y);
                        g.DrawLine(LinePen, (float)Leg2Point.X, (float)Leg2Point.Y, (float)Leg3Point.X, (float)Leg3Point.Y);
                        Point TranslatedLeg3 = new Point(EndPoint.X - Leg2Point.X, EndPoint.Y - Leg2Point.Y);
                        Point ProjectedPoint = new Point(Leg3Point.X + TranslatedLeg3.X, Leg3Point.Y + TranslatedLeg3.Y);

                        double Leg1 = Math.Sqrt(Math.Pow(Math.Abs(StartPoint.X - EndPoint.X), 2) + Math.Pow(Math.Abs(StartPoint.Y - EndPoint.Y), 2));
                        double Leg2 = Math.Sqrt(Math.Pow(Math.Abs(EndPoint.X - ProjectedPoint.X), 2) + Math.Pow(Math.Abs(EndPoint.Y - ProjectedPoint.Y), 2));
                        double Leg3 = Math.Sqrt(Math.Pow(Math.Abs(StartPoint.X - ProjectedPoint.X), 2) + Math.Pow(Math.Abs(StartPoint.Y - ProjectedPoint.Y), 2));
                        // Angle determined by A = cos-1((b2 + c2 – a2)/(2bc)), from http://www.rapidtables.com/calc/math/Law_of_Cosine_Calculator.htm
                        double Angle = Math.Acos((Math.Pow(Leg1, 2) + Math.Pow(Leg2, 2) - Math.Pow(Leg3, 2)) / (2 * Leg1 * Leg2)) * 57.2957795;
                        Angle = Math.Min(Angle, 180 - Angle);
                        double maxX = Math.Max(Math.Max(StartPoint.X, EndPoint.X), Math.Max(Leg2Point.X, Leg3Point.X));
                        double maxY = Math.Max(Math.Max(StartPoint.Y, EndPoint.Y), Math.Max(Leg2Point.Y, Leg3Point.Y));
                        double minX = Math.Min(Math.Min(StartPoint.X, EndPoint.X), Math.Min(Leg2Point.X, Leg3Point.X));
                        double minY = Math.Min(Math.Min(StartPoint.Y, EndPoint.Y), Math.Min(Leg2Point.Y, Leg3Point.Y));
                        double centerX = minX + (maxX - minX) / 2;
                        double centerY = minY + (maxY - minY) / 2;
                        string Measurement = Angle.ToString("N1");
                        DG.SizeF mmSize = g.MeasureString(Measurement, textFont);
                        DG.PointF TextPoint = new DG.PointF((float)centerX, (float)centerY);
                        TextPoint.X -= mmSize.Width / 2; TextPoint.Y -= mmSize.Height / 2;

                        for (int i = -2; i <= 2; i++)
                        {
                            for (int j = -2; j <= 2; j++)
                            {
                                DG.PointF OutlineTextPoint = TextPoint;
                                OutlineTextPoint.X += i; OutlineTextPoint.Y += j;
                                g.DrawString(Measurement, textFont, DG.Brushes.White, OutlineTextPoint);
                            }
                        }
                        g.DrawString(Measurement, textFont, DG.Brushes.Black, TextPoint);
                    }
                    break;
            }
        }
        #endregion
        #endregion

        #region === Hit Testing + Highlight ===============================================
        /// <summary>
        /// Compares pt directly with the stored image coordinates, so pt must be in image space.
        /// StrokeContains with an 8×_ScaleFactor pen accepts points within half that width of a
        /// segment, and nothing matches until AllPointsDefined holds.
        /// </summary>
        public override bool IsMouseOver(Point pt)
        {
            if (this.AllPointsDefined)
            {
                Pen touchPen = new Pen(Brushes.Black, 8 * _ScaleFactor);
                switch (_MeasurementType)
                {
                    case AnnotationType.Distance:
                        LineGeometry Leg1 = new LineGeometry(new Point(_MeasurementCoords[0], _MeasurementCoords[1]), new Point(_MeasurementCoords[2], _MeasurementCoords[3]));
                        return Leg1.StrokeContains(touchPen, pt);
                    // Angle3 tests both legs, which meet at the second point.
                    case AnnotationType.Angle3:
                        LineGeometry Leg2 = new LineGeometry(new Point(_MeasurementCoords[0], _MeasurementCoords[1]), new Point(_MeasurementCoords[2], _MeasurementCoords[3]));
                        if (Leg2.StrokeContains(touchPen, pt)) { return true; }
                        Leg2 = new LineGeometry(new Point(_MeasurementCoords[2], _MeasurementCoords[3]), new Point(_MeasurementCoords[4], _MeasurementCoords[5]));
                        if (Leg2.StrokeContains(touchPen, pt)) { return true; }
                        return false;
                    // Angle4 tests only the two separate lines, points 1–2 and points 3–4; no
                    // segment joins them.
                    case AnnotationType.Angle4:
                        LineGeometry Leg3 = new LineGeometry(new Point(_MeasurementCoords[0], _MeasurementCoords[1]), new Point(_MeasurementCoords[2], _MeasurementCoords[3]));
                        if (Leg3.StrokeContains(touchPen, pt)) { return true; }
                        Leg3 = new LineGeometry(new Point(_MeasurementCoords[4], _MeasurementCoords[5]), new Point(_MeasurementCoords[6], _MeasurementCoords[7]));
                        if (Leg3.StrokeContains(touchPen, pt)) { return true; }
                        return false;
                }
            }
            return false;
        }
        /// <summary>
        /// Tests each point's 8×8 square (scaled by _ScaleFactor) in order, so where points overlap
        /// the lower-numbered one wins. A position off the points but on a line gives
        /// OffsetWholeObject; anything else gives None.
        /// </summary>
        public override AnnotationDragHandle HandleAtPoint(Point pt)
        {
            if (this.AllPointsDefined)
            {
                switch (_MeasurementType)
                {
                    case AnnotationType.Distance:
                        Rect mousePt1 = new Rect(_MeasurementCoords[0] - 4 * _ScaleFactor, _MeasurementCoords[1] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (mousePt1.Contains(pt)) return AnnotationDragHandle.Point1;
                        Rect mousePt2 = new Rect(_MeasurementCoords[2] - 4 * _ScaleFactor, _MeasurementCoords[3] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (mousePt2.Contains(pt)) return AnnotationDragHandle.Point2;
                        break;
                    case AnnotationType.Angle3:
                        Rect measurePt1 = new Rect(_MeasurementCoords[0] - 4 * _ScaleFactor, _MeasurementCoords[1] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (measurePt1.Contains(pt)) return AnnotationDragHandle.Point1;
                        Rect measurePt2 = new Rect(_MeasurementCoords[2] - 4 * _ScaleFactor, _MeasurementCoords[3] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (measurePt2.Contains(pt)) return AnnotationDragHandle.Point2;
                        Rect measurePt3 = new Rect(_MeasurementCoords[4] - 4 * _ScaleFactor, _MeasurementCoords[5] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (measurePt3.Contains(pt)) return AnnotationDragHandle.Point3;
                        break;
                    case AnnotationType.Angle4:
                        Rect anglePt1 = new Rect(_MeasurementCoords[0] - 4 * _ScaleFactor, _MeasurementCoords[1] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (anglePt1.Contains(pt)) return AnnotationDragHandle.Point1;
                        Rect anglePt2 = new Rect(_MeasurementCoords[2] - 4 * _ScaleFactor, _MeasurementCoords[3] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (anglePt2.Contains(pt)) return AnnotationDragHandle.Point2;
                        Rect anglePt3 = new Rect(_MeasurementCoords[4] - 4 * _ScaleFactor, _MeasurementCoords[5] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (anglePt3.Contains(pt)) return AnnotationDragHandle.Point3;
                        Rect anglePt4 = new Rect(_MeasurementCoords[6] - 4 * _ScaleFactor, _MeasurementCoords[7] - 4 * _ScaleFactor, 8 * _ScaleFactor, 8 * _ScaleFactor);
                        if (anglePt4.Contains(pt)) return AnnotationDragHandle.Point4;
                        break;
                }
                // Falling back to IsMouseOver lets a press on a line's body move the whole
                // measurement.
                if (this.IsMouseOver(pt)) return AnnotationDragHandle.OffsetWholeObject;
            }
            return AnnotationDragHandle.None;
        }
        #endregion

        #region === Drag and Drop ===============================================
        public override void SetOffsetStart(Point pt)
        {
            // SetOffsetStart must come before any SetOffsetMove: it snapshots all eight
            // coordinates and the mouse position. Without it, moves start from the zero-filled or
            // previous snapshot.
            for (int i = 0; i < 8; i++) { _OffsetStartCoords[i] = _MeasurementCoords[i]; }
            _OffsetMousePt = pt;
        }

        public override void SetOffsetMove(Point pt)
        {
            // Offset is start minus current, so subtracting it adds the mouse travel. E.g. start
            // (100,100) and now (110,95) give offset (-10,5), and every point moves +10 in x and
            // −5 in y.
            Point Offset = (Point)(_OffsetMousePt - pt);
            // All four pairs move, including slots the type does not use.
            for (int i = 0; i < 8; i += 2)
            {
                _MeasurementCoords[i] = _OffsetStartCoords[i] - (float)Offset.X;
                _MeasurementCoords[i+1] = _OffsetStartCoords[i+1] - (float)Offset.Y;
            }
        }
        #endregion
    }
    #endregion
}
