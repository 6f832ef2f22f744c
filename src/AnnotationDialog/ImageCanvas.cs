/*
 * Shows one raster image in a WPF canvas, fitted to the control with zoom and Shift-drag panning,
 * and lets the user draw, select, move and delete annotations, place multi-point measurements and
 * drag a calibration caliper. When the image footer reports ceph data, tracings, teeth, landmarks
 * and measurement labels are loaded from INI settings and drawn over the image. Each render stores
 * the destination rectangle and the image-to-screen scale, and every mouse handler uses them to
 * map control points to image pixels. Annotations and measurements share one list, drawn in order
 * and hit-tested first-match. The host forwards key and text input and must set
 * PropertiesCallback.
 */
namespace Imaging.Reports.AnnotationDialog
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Imaging.Ceph;
    using Leadtools;
    using Leadtools.Codecs;
    using Imaging.SQL;
    using Imaging.Utility;

    /// <summary>
    /// Holds the image, its calibration, the annotation list and all mouse-interaction state, and
    /// draws everything itself in OnRender from that state.
    /// </summary>
    internal class ImageCanvas : Canvas
    {
        #region P/Invoke Methods
        /// <summary>
        /// Frees the GDI bitmap handle that GetHbitmap returns in LoadImage, once the WPF image has
        /// been created from it.
        /// </summary>
        [DllImport("gdi32", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern int DeleteObject(IntPtr o);
        #endregion

        #region Events
        public event AnnotationAdded OnAnnotationAdded;
        /// <summary>
        /// Raised with the newly selected annotation, or with null whenever the selection is
        /// cleared; every raise is null-checked, so subscribing is optional.
        /// </summary>
        public event AnnotationSelected OnAnnotationSelected;
        /// <summary>
        /// Having a subscriber is what lets OnMouseUp switch the label tool back to None after a
        /// label has been placed.
        /// </summary>
        public event ResetDrawingTool OnResetDrawingTool;
        #endregion

        /// <summary>
        /// Called on every left-button press while an annotation tool is active, to style the new
        /// shape; it is not null-checked, so it must be set before any annotation tool is chosen.
        /// </summary>
        public GetAnnotationProperties PropertiesCallback;

        #region Private data members
        /// <summary>
        /// WPF copy of the loaded image; null until LoadImage runs, and RenderToRect draws nothing
        /// while it is null.
        /// </summary>
        private ImageSource _Image;
        private bool _Changed = false;
        /// <summary>
        /// Current resolution in dots per inch; starts as the file's horizontal resolution and is
        /// rewritten by calibration. SaveImage stamps it on both axes.
        /// </summary>
        private int _DPI = 96;
        /// <summary>
        /// Resolution as read from the file, kept so callers can compare against or restore the
        /// calibrated value.
        /// </summary>
        private int _LoadedDPI = 96;
        /// <summary>
        /// Set by the ImageDPI and CalibrationDistance setters; kept apart from _Changed, but both
        /// feed HasChanged.
        /// </summary>
        private bool _CalibrationChanged = false;
        private ImageCalibrationMode _Calibration = ImageCalibrationMode.None;
        /// <summary>
        /// Caliper end points in image pixels, ordered x1, y1, x2, y2; the caliper's ends and this
        /// array are updated together in this class.
        /// </summary>
        private float[] _CalibrationCoords = new float[4] { 0.0f, 0.0f, 0.0f, 0.0f };
        /// <summary>
        /// Real length spanned by the caliper; the 0.0393700787 inches-per-millimetre factor used
        /// with it makes this a value in millimetres.
        /// </summary>
        private float _CalibrationDistance = 0.0f;
        private bool _EditingCalibration = false;
        private CalibrationCaliper _CalibrationCaliper = new CalibrationCaliper();
        /// <summary>
        /// Single store for shapes and measurements; list order is drawing order (later on top) and
        /// hit-test order (earlier wins).
        /// </summary>
        private List<AnnotationBase> _AnnotationList = new List<AnnotationBase>();
        /// <summary>
        /// Annotation whose Selected flag the selection code sets; null when nothing is selected.
        /// </summary>
        private AnnotationBase _SelectedAnnotation;
        /// <summary>
        /// Ceph tracing data; stays null unless LoadImage finds ceph data and the configured DIGI
        /// folder exists, and every overlay step checks it first.
        /// </summary>
        private CephWrap _CephData;
        /// <summary>
        /// Defaults used until an INI font entry or the loaded measurement font replaces them.
        /// </summary>
        private double _CephMeasurementFontSize = 12.0;
        private String _CephMeasurementFontName = "Arial";

        /// <summary>
        /// Screen rectangle the image occupied in the last render, with zoom and pan applied;
        /// Rect.Empty until the first render with an image.
        /// </summary>
        private Rect _PrevDestRect = Rect.Empty;

        /// <summary>
        /// Zoom relative to the fitted size; wheel and F3 keep it at 0.2 or above, and there is no
        /// upper limit.
        /// </summary>
        private double _Zoom = 1.0;
        /// <summary>
        /// Accumulated pan in control units, added to the destination rectangle on every render.
        /// </summary>
        private Point _PanningOffset = new Point();

        /// <summary>
        /// Image pixels per screen unit from the last render (image width divided by destination
        /// width); multiplying a point relative to _PrevDestRect by these gives image coordinates.
        /// </summary>
        private double _XScale;
        private double _YScale;

        /// <summary>
        /// Whether a Shift key is held, refreshed on each mouse move and in HandleKeyDown and
        /// HandleKeyUp.
        /// </summary>
        private bool _ShiftDown = false;
        /// <summary>
        /// True while a Shift-drag pan is in progress.
        /// </summary>
        private bool _PanningMouseDown = false;

        private bool _ShowAnonymizers = false;

        /// <summary>
        /// Cursor chosen by the current tool, restored whenever hover or panning feedback ends.
        /// </summary>
        private Cursor _DrawingCursor = Cursors.Arrow;

        private AnnotationTool _CurrentDrawingTool = AnnotationTool.None;
        /// <summary>
        /// Annotation being created or reshaped between mouse down and mouse up.
        /// </summary>
        private AnnotationBase _DraggedAnnotation = null;
        /// <summary>
        /// Which part of _DraggedAnnotation follows the mouse; None means a shape being drawn,
        /// whose EndPoint follows it.
        /// </summary>
        private AnnotationDragHandle _DraggedAnnotationHandle = AnnotationDragHandle.None;
        /// <summary>
        /// Measurement being placed click by click; cleared once all of its points are defined.
        /// </summary>
        private ImageMeasurement _DraggedMeasurement = null;
        /// <summary>
        /// Last mouse position in control coordinates; panning uses it to compute the delta for
        /// each move.
        /// </summary>
        private Point _PrevMousePt = new Point();
        #endregion

        #region Public methods
        /// <summary>
        /// Strips a sub-image marker from a file name: a dot, a non-digit, one digit and a dot
        /// sitting right before the extension. For "scan01.a2.jpg" the last dot is at ".jpg" and
        /// the previous one at ".a2", three apart, so ".a2." becomes "." and the result is
        /// "scan01.jpg". If the pattern occurs elsewhere but not right before the extension, the
        /// name is returned unchanged.
        /// </summary>
        public string GetMainImageFileName(string Source)
        {
            string re1 =@"\.\D[0-9]{1}\."; //Regex pattern

            string filename = Source;

            if (System.Text.RegularExpressions.Regex.IsMatch(Source, re1))
            {
                int lastInd = Source.LastIndexOf('.');
                int sFileStartInd = Source.LastIndexOf('.', lastInd - 1);

                if (lastInd - sFileStartInd == 3)
                {
                    // Replace acts on every occurrence of the four-character marker text in the
                    // path.
                    filename = Source.Replace(Source.Substring(sFileStartInd, 4), ".");
                }
            }

            return filename;
        }


        /// <summary>
        /// Loads the file through LEADTOOLS, converts it through a GDI bitmap into a WPF
        /// BitmapSource, then loads ceph data when present and resets the calibration caliper. It
        /// must run before rendering or saving, since _Image and the caliper defaults are set here.
        /// </summary>
        public void LoadImage(String imagePath)
        {
            RasterCodecs rasCodecs = new RasterCodecs();
            RasterImage img = rasCodecs.Load(imagePath);
            // Only the horizontal resolution is read; SaveImage writes the value back to both
            // axes.
            _DPI = img.XResolution;
            _LoadedDPI = _DPI;
            System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)Leadtools.Drawing.RasterImageConverter.ConvertToImage(img, Leadtools.Drawing.ConvertToImageOptions.None);
            // The HBITMAP is a native handle outside garbage collection, hence the DeleteObject
            // right after the WPF copy is made.
            IntPtr hBmp = bmp.GetHbitmap();
            _Image = Imaging.CreateBitmapSourceFromHBitmap(hBmp, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBmp);
            img.Dispose();

            // The footer is read from the main image file, so a sub-image name resolves to the
            // same ceph data.
            MisarioImageFooterInfo footerInfo = new MisarioImageFooterInfo(GetMainImageFileName(imagePath));
            if (footerInfo.ImageHasCephData() == true)
            {
                // Patient and timepoint come from the main file name: anything after the first dot
                // is dropped, the last two characters are the timepoint index and the rest is the
                // patient id. For "P1234501.jpg" the id is "P12345" and the index 1. A name
                // shorter than two characters makes Substring throw.
                string filename = System.IO.Path.GetFileNameWithoutExtension(GetMainImageFileName(imagePath));

                string[] arr = filename.Split(".".ToCharArray());

                if (arr.Length > 1)
                {
                    filename = arr[0];
                }
                string patId = filename.Substring(0, filename.Length - 2);
                string timepointStr = filename.Substring(filename.Length - 2, 2);
                int timepointInt = 1;
                // On a non-numeric suffix TryParse sets timepointInt to 0, overriding the initial
                // 1.
                int.TryParse(timepointStr, out timepointInt);
                Patient currentPatient = Patient.GetPatient(patId);
                DateTime currentTimePointDate = currentPatient.Timepoints.GetTimepointAtIndex(timepointInt).Date;
                // The flag is false for genders starting with "m" in any letter case and true for
                // everything else, including an empty string.
                bool sex = currentPatient.Gender.ToLower().StartsWith("m") == true ? false : true;
                DateTime birthDate = currentPatient.Birthdate;
                int norm = currentPatient.Norm;
                IniClass iniRead = new IniClass("Misario.ini");
                string digPath = iniRead.IniReadValue("Environment", "DIGI", "");
                // Ceph data is loaded only when the configured DIGI folder exists; otherwise
                // _CephData keeps whatever value it had and the overlays do not change.
                if (System.IO.Directory.Exists(digPath) == true)
                {
                    CephPatientInfo currentPatientInfo = new CephPatientInfo(birthDate, currentTimePointDate, sex, norm);
                    _CephData = new CephWrap(currentPatientInfo, digPath);
                    _CephData.ImageFileName = GetMainImageFileName(imagePath);
                    _CephData.AnalysisName = iniRead.IniReadValue("Cephalometrics", "Lateral Xray", "Tweed");
                    System.Collections.Generic.Dictionary<String, String> digSettings = iniRead.IniReadSection("Lateral Xray Primary Tracings");

                    _CephData.LoadIniSettings(digSettings);

                    // An optional font entry overrides the measurement font; its name and size are
                    // cached so rendering can fall back to them.
                    if (digSettings.ContainsKey("font") == true)
                    {
                        String zStr = digSettings["font"];

                        _CephData.MeasurementFont = FontFactory.ParseLogFontIniEntry(zStr);

                        _CephMeasurementFontName = _CephData.MeasurementFont.Name;
                        _CephMeasurementFontSize = _CephData.MeasurementFont.Size;
                    }


                    // The preference is inverted: measurements shown in colour false means
                    // single-colour numbers.
                    _CephData.CephPreferences.UseNumbersSingleColor = (ZalneDor.GetIniBool("Defaults", "MeasurementsInColor", true, false) == false);
                    _CephData.CephPreferences.MeasurementDisplayPrecision = ZalneDor.GetIniInt("Defaults", "MeasInTracingNumDisplayPrec", 0, false);

                    // Loaded last, once the file name, analysis name and INI preferences are in
                    // place.
                    _CephData.LoadCephData();
                }
            }

            // Default caliper on every load: a horizontal line across the vertical middle from a
            // quarter to three quarters of the width, so a 1000 by 800 image gets (250, 400) to
            // (750, 400). The distance is preset to 100, replacing any earlier calibration
            // coordinates.
            _CalibrationCaliper.X1 = _Image.Width/4;
            _CalibrationCaliper.Y1 = _Image.Height/2;
            _CalibrationCaliper.X2 = _Image.Width/4*3;
            _CalibrationCaliper.Y2 = _Image.Height/2;
            _CalibrationCoords[0] = (float)_CalibrationCaliper.X1;
            _CalibrationCoords[1] = (float)_CalibrationCaliper.Y1;
            _CalibrationCoords[2] = (float)_CalibrationCaliper.X2;
            _CalibrationCoords[3] = (float)_CalibrationCaliper.Y2;
            _CalibrationDistance = 100.0f;
        }

        /// <summary>
        /// Round-trips the current WPF image through an in-memory BMP into a new LEADTOOLS image
        /// and stamps the current, possibly calibrated, DPI on it. Only the base image is encoded;
        /// annotations and ceph overlays are not part of it. The returned image is new and belongs
        /// to the caller.
        /// </summary>
        public RasterImage SaveImage()
        {
            RasterCodecs codecs = new RasterCodecs();

            BmpBitmapEncoder enc = new BmpBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create((BitmapSource)_Image));

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            enc.Save(ms);
            // Rewind so the codec reads the encoded data from its start.
            ms.Position = 0;
            RasterImage image = codecs.Load(ms);

            image.XResolution = _DPI;
            image.YResolution = _DPI;

            return image;
        }

        /// <summary>
        /// True once annotations, measurements, calibration points or label text were edited, or
        /// the DPI or distance was set through its property.
        /// </summary>
        public bool HasChanged
        {
            get
            {
                return this._Changed || this._CalibrationChanged;
            }
        }

        /// <summary>
        /// Setting the DPI, including through UpdateCalibrationDPI, marks calibration as changed;
        /// nothing is redrawn here.
        /// </summary>
        public int ImageDPI
        {
            get
            {
                return _DPI;
            }
            set
            {
                _DPI = value;
                _CalibrationChanged = true;
            }
        }

        /// <summary>
        /// Resolution from the file, unaffected by calibration.
        /// </summary>
        public int LoadedDPI
        {
            get
            {
                return _LoadedDPI;
            }
        }

        /// <summary>
        /// Screen rectangle of the image from the last render, with zoom and pan applied;
        /// Rect.Empty before the first render.
        /// </summary>
        public Rect DestRect
        {
            get
            {
                return _PrevDestRect;
            }
        }

        /// <summary>
        /// Image bounds in its own units with the origin at zero; Rect.Empty when no image is
        /// loaded.
        /// </summary>
        public Rect ImageRect
        {
            get
            {
                if (_Image != null)
                {
                    return new Rect(0.0, 0.0, this._Image.Width, this._Image.Height);
                }
                return Rect.Empty;
            }
        }

        /// <summary>
        /// While true and the mode is not None, RenderToRect draws the caliper (Distance mode)
        /// instead of annotations, and Distance mode routes the mouse to the caliper.
        /// </summary>
        public bool EditingCalibration
        {
            get
            {
                return _EditingCalibration;
            }
            set
            {
                _EditingCalibration = value;
                InvalidateVisual();
            }
        }

        public bool CalibrationChanged
        {
            get
            {
                return this._CalibrationChanged;
            }
        }

        /// <summary>
        /// Changing the mode only redraws; it does not mark calibration as changed.
        /// </summary>
        public ImageCalibrationMode Calibration
        {
            get
            {
                return _Calibration;
            }
            set
            {
                _Calibration = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Restores saved calibration. The array reference itself is kept, so later caliper drags
        /// write into the caller's array; it must hold at least four values in x1, y1, x2, y2
        /// order. Unlike the property setters, this neither marks calibration changed nor redraws.
        /// </summary>
        public void SetCalibrationCoordinates(float[] coords, float distance)
        {
            _CalibrationCoords = coords;
            _CalibrationDistance = distance;
            _CalibrationCaliper.X1 = coords[0];
            _CalibrationCaliper.Y1 = coords[1];
            _CalibrationCaliper.X2 = coords[2];
            _CalibrationCaliper.Y2 = coords[3];
        }

        /// <summary>
        /// Length in millimetres between the caliper ends; setting it marks calibration as changed.
        /// </summary>
        public float CalibrationDistance
        {
            get
            {
                return _CalibrationDistance;
            }
            set
            {
                _CalibrationDistance = value;
                _CalibrationChanged = true;
            }
        }

        /// <summary>
        /// Packs calibration for the image footer as [mode, x1, y1, x2, y2, distance], with mode 0
        /// for None, -1 for DPI and 1 for Distance; coordinates and distance are written even in
        /// None mode.
        /// </summary>
        public float[] GetCalibrationFooterData()
        {
            float[] data = new float[6] { 0, 0, 0, 0, 0, 0 };

            if (_Calibration == ImageCalibrationMode.None)
            {
                data[0] = 0;
            }
            else if (_Calibration == ImageCalibrationMode.DPI)
            {
                data[0] = -1;
            }
            else if (_Calibration == ImageCalibrationMode.Distance)
            {
                data[0] = 1;
            }
            for (int i = 0; i < 4; i++)
            {
                data[i + 1] = _CalibrationCoords[i];
            }
            data[5] = _CalibrationDistance;
            return data;
        }

        /// <summary>
        /// Derives the real distance from the caliper length and the current DPI: pixels divided by
        /// (DPI × 0.0393700787 inches per millimetre). A 400-pixel span at 100 DPI gives 400 /
        /// 3.937 ≈ 101.6, truncated to 101. Assigning through the property marks calibration as
        /// changed.
        /// </summary>
        public void UpdateCalibrationDistance()
        {
            // Euclidean length of the caliper in image pixels.
            double pixelWidth = Math.Sqrt(Math.Pow(Math.Abs(_CalibrationCoords[0] - _CalibrationCoords[2]), 2) +
                Math.Pow(Math.Abs(_CalibrationCoords[1] - _CalibrationCoords[3]), 2));

            CalibrationDistance = (int)(pixelWidth / (_DPI * 0.0393700787));
        }

        /// <summary>
        /// Inverse of UpdateCalibrationDistance: keeps the distance fixed and derives DPI as pixels
        /// divided by (millimetres × 0.0393700787). A 500-pixel span for 127 mm is 5 inches, giving
        /// 100 DPI. The cast truncates, and caliper drags call this on every move.
        /// </summary>
        public void UpdateCalibrationDPI()
        {
            double pixelWidth = Math.Sqrt(Math.Pow(Math.Abs(_CalibrationCoords[0] - _CalibrationCoords[2]), 2) +
                Math.Pow(Math.Abs(_CalibrationCoords[1] - _CalibrationCoords[3]), 2));

            ImageDPI = (int)(pixelWidth / (_CalibrationDistance * 0.0393700787));
        }

        /// <summary>
        /// Returns the live list, not a copy; changes made through it do not set _Changed or
        /// redraw.
        /// </summary>
        public List<AnnotationBase> Annotations
        {
            get
            {
                return _AnnotationList;
            }
        }

        /// <summary>
        /// Appends without marking the canvas changed or requesting a redraw, unlike
        /// DeleteAnnotation.
        /// </summary>
        public void AddAnnotation(AnnotationBase annotation)
        {
            _AnnotationList.Add(annotation);
        }

        /// <summary>
        /// Removes the annotation if present and, when it is the selection, clears the selection
        /// and raises OnAnnotationSelected with null. The canvas is marked changed and redrawn even
        /// when the annotation was not in the list.
        /// </summary>
        public void DeleteAnnotation(AnnotationBase annotation)
        {
            if (_AnnotationList.Contains(annotation))
            {
                _AnnotationList.Remove(annotation);
            }

            if (annotation == _SelectedAnnotation)
            {
                _SelectedAnnotation = null;

                if (OnAnnotationSelected != null)
                {
                    OnAnnotationSelected(null);
                }
            }
            _Changed = true;
            InvalidateVisual();
        }

        /// <summary>
        /// Empties the whole list, measurements included, marks the canvas changed and redraws.
        /// </summary>
        public void ClearAnnotations()
        {
            _Changed = true;
            _AnnotationList.Clear();
            InvalidateVisual();
        }

        public AnnotationBase SelectedAnnotation
        {
            get
            {
                return _SelectedAnnotation;
            }
        }

        /// <summary>
        /// Does nothing without a selection; otherwise removes it, notifies selection listeners
        /// with null, marks the canvas changed and redraws.
        /// </summary>
        public void DeleteSelectedAnnotation()
        {
            if (_SelectedAnnotation != null)
            {
                _AnnotationList.Remove(_SelectedAnnotation);
                _SelectedAnnotation = null;

                if (OnAnnotationSelected != null)
                {
                    OnAnnotationSelected(null);
                }
                _Changed = true;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Deselects without deleting; the canvas is not marked changed since no content changed.
        /// </summary>
        public void ClearSelection()
        {
            if (_SelectedAnnotation != null)
            {
                _SelectedAnnotation.Selected = false;
                _SelectedAnnotation = null;
                if (OnAnnotationSelected != null)
                {
                    OnAnnotationSelected(null);
                }
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Compares exact runtime types, so only objects whose type is ImageMeasurement itself are
        /// returned; GetAnnotationsOnly returns the complement, so together the two lists cover the
        /// whole list.
        /// </summary>
        public List<ImageMeasurement> GetMeasurementsOnly()
        {
            List<ImageMeasurement> results = new List<ImageMeasurement>();

            foreach (AnnotationBase annotation in _AnnotationList)
            {
                if (annotation.GetType() == typeof(ImageMeasurement))
                {
                    results.Add((ImageMeasurement)annotation);
                }
            }

            return results;
        }

        public List<AnnotationBase> GetAnnotationsOnly()
        {
            List<AnnotationBase> results = new List<AnnotationBase>();

            foreach (AnnotationBase annotation in _AnnotationList)
            {
                if (annotation.GetType() != typeof(ImageMeasurement))
                {
                    results.Add(annotation);
                }
            }

            return results;
        }

        /// <summary>
        /// Switching tools also sets the cursor. The check relies on enum order: tools below
        /// AnnotationLine are measurement tools (crosshair, points placed on mouse up), and
        /// AnnotationLine and later are shapes (pen, drawn by dragging). OnMouseUp uses the same
        /// comparison.
        /// </summary>
        public AnnotationTool DrawingTool
        {
            get
            {
                return _CurrentDrawingTool;
            }
            set
            {
                _CurrentDrawingTool = value;
                if (_CurrentDrawingTool == AnnotationTool.None)
                {
                    _DrawingCursor = Cursors.Arrow;
                    this.Cursor = Cursors.Arrow;
                }
                else if (_CurrentDrawingTool < AnnotationTool.AnnotationLine)
                {
                    _DrawingCursor = Cursors.Cross;
                    this.Cursor = Cursors.Cross;
                }
                else
                {
                    _DrawingCursor = Cursors.Pen;
                    this.Cursor = Cursors.Pen;
                }
            }
        }
        #endregion//Public methods

        #region Event Handling
        /// <summary>
        /// Left press grabs a caliper end during Distance calibration editing, otherwise starts a
        /// new shape with the active annotation tool, otherwise selects or grabs a handle. Right
        /// press selects the annotation under the cursor and opens its context menu. Measurement
        /// tools create nothing here; their points are placed in OnMouseUp.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // Control point to image pixels: subtract the last destination rectangle's origin,
            // then scale. With the image drawn at (50, 20) at half its pixel size, both scales are
            // 2 and a click at (150, 70) maps to (200, 100).
            Point ptPoint = e.GetPosition(this);
            ptPoint.Offset(_PrevDestRect.Location.X * -1, _PrevDestRect.Location.Y * -1);
            ptPoint.X *= _XScale;
            ptPoint.Y *= _YScale;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // A fresh press never continues an earlier drag.
                _DraggedAnnotation = null;
                if ((this._EditingCalibration) && (this._Calibration == ImageCalibrationMode.Distance))
                {
                    _Changed = true;
                    // Records which caliper end, if any, is under the cursor; OnMouseMove moves
                    // that end and OnMouseUp releases it.
                    _CalibrationCaliper.DragHandle = _CalibrationCaliper.GetMouseOverHandle(ptPoint);
                    _PrevMousePt = e.GetPosition(this);
                }
                else if (_CurrentDrawingTool != AnnotationTool.None)
                {
                    // Set for measurement tools too, which fall through the chain below without
                    // creating a shape.
                    _Changed = true;
                    if (_CurrentDrawingTool == AnnotationTool.AnnotationLine)
                    {
                        LineAnnotation line = new LineAnnotation();
                        // Each new shape takes its style from the host at the moment of the press.
                        AnnotationProperties props = PropertiesCallback();
                        line.SetProperties(props);
                        _DraggedAnnotation = line;
                    }
                    else if (_CurrentDrawingTool == AnnotationTool.AnnotationArrow)
                    {
                        ArrowAnnotation arrow = new ArrowAnnotation();
                        AnnotationProperties props = PropertiesCallback();
                        arrow.SetProperties(props);
                        _DraggedAnnotation = arrow;
                    }
                    else if (_CurrentDrawingTool == AnnotationTool.AnnotationEllipse)
                    {
                        EllipseAnnotation ellipse = new EllipseAnnotation();
                        AnnotationProperties props = PropertiesCallback();
                        ellipse.SetProperties(props);
                        _DraggedAnnotation = ellipse;
                    }
                    else if (_CurrentDrawingTool == AnnotationTool.AnnotationRectangle)
                    {
                        RectangleAnnotation rect = new RectangleAnnotation();
                        AnnotationProperties props = PropertiesCallback();
                        rect.SetProperties(props);
                        _DraggedAnnotation = rect;
                    }
                    else if (_CurrentDrawingTool == AnnotationTool.AnnotationLabel)
                    {
                        LabelAnnotation label = new LabelAnnotation();
                        AnnotationProperties props = PropertiesCallback();
                        label.SetProperties(props);
                        // A label becomes the selection at once so typed text reaches it, and its
                        // bottom-right corner follows the drag to size its box.
                        label.Selected = true;
                        _SelectedAnnotation = label;
                        _DraggedAnnotation = label;
                        _DraggedAnnotationHandle = AnnotationDragHandle.BottomRight;
                    }
                    if (_DraggedAnnotation != null)
                    {
                        // Start and end both begin at the press point, and the shape joins the
                        // list at once so it is drawn while being dragged. For shapes other than
                        // labels the handle is still None from the last mouse up, so moves set
                        // EndPoint.
                        _DraggedAnnotation.StartPoint = ptPoint;
                        _DraggedAnnotation.EndPoint = new Point(ptPoint.X, ptPoint.Y);
                        _AnnotationList.Add(_DraggedAnnotation);
                        _PrevMousePt = e.GetPosition(this);
                    }
                }
                else
                {
                    bool bHandledSelected = false;
                    if (_SelectedAnnotation != null)
                    {
                        // Handles of the current selection are checked before hit-testing the
                        // list, so an overlapping shape cannot take the grab.
                        AnnotationDragHandle handle = _SelectedAnnotation.HandleAtPoint(ptPoint);
                        if (handle != AnnotationDragHandle.None)
                        {
                            _Changed = true;
                            _DraggedAnnotation = _SelectedAnnotation;
                            _DraggedAnnotationHandle = handle;
                            if (handle == AnnotationDragHandle.OffsetWholeObject)
                            {
                                // A whole-object move records the grab point so SetOffsetMove can
                                // shift the shape by the distance dragged.
                                _DraggedAnnotation.SetOffsetStart(ptPoint);
                            }
                            bHandledSelected = true;
                        }
                        else
                        {
                            // Pressing away from the selected annotation's handles deselects it
                            // before searching for another hit.
                            _SelectedAnnotation.Selected = false;
                            _SelectedAnnotation = null;
                            if (OnAnnotationSelected != null)
                            {
                                OnAnnotationSelected(null);
                            }
                            InvalidateVisual();
                        }
                    }

                    if (bHandledSelected == false)
                    {

                        // First match in list order wins; anonymizer rectangles are skipped while
                        // hidden, and the cast is only reached for Rectangle types because the
                        // condition short-circuits.
                        foreach (AnnotationBase annotation in _AnnotationList)
                        {
                            if (_ShowAnonymizers || annotation.AnnotationType != AnnotationType.Rectangle || ((RectangleAnnotation)annotation).IsAnonymizer == false)
                            {
                                if (annotation.IsMouseOver(ptPoint))
                                {
                                    bHandledSelected = true;
                                    if (_SelectedAnnotation != null)
                                    {
                                        _SelectedAnnotation.Selected = false;
                                    }
                                    _SelectedAnnotation = annotation;
                                    _SelectedAnnotation.Selected = true;
                                    if (OnAnnotationSelected != null)
                                    {
                                        OnAnnotationSelected(_SelectedAnnotation);
                                    }
                                    InvalidateVisual();
                                    break;
                                }
                            }
                        }
                        if ((bHandledSelected == false) && (_SelectedAnnotation != null))
                        {
                            _SelectedAnnotation.Selected = false;
                            _SelectedAnnotation = null;
                            if (OnAnnotationSelected != null)
                            {
                                OnAnnotationSelected(null);
                            }
                        }
                    }
                }
            }
            else if (e.RightButton == MouseButtonState.Pressed)
            {
                // Right-click keeps the current selection when it is under the cursor; otherwise
                // it deselects and hit-tests the list the same way as the left button.
                AnnotationBase annTest = null;
                if (_SelectedAnnotation != null)
                {
                    if (_SelectedAnnotation.IsMouseOver(ptPoint))
                    {
                        annTest = _SelectedAnnotation;
                    }
                    else
                    {
                        _SelectedAnnotation.Selected = false;
                        _SelectedAnnotation = null;
                        if (OnAnnotationSelected != null)
                        {
                            OnAnnotationSelected(null);
                        }
                        InvalidateVisual();
                    }
                }
                if (annTest == null)
                {
                    foreach (AnnotationBase annotation in _AnnotationList)
                    {
                        if (_ShowAnonymizers || annotation.AnnotationType != AnnotationType.Rectangle || ((RectangleAnnotation)annotation).IsAnonymizer == false)
                        {
                            if (annotation.IsMouseOver(ptPoint))
                            {
                                annTest = annotation;
                                break;
                            }
                        }
                    }
                }
                if (annTest != null)
                {
                    annTest.Selected = true;
                    _SelectedAnnotation = annTest;
                    if (OnAnnotationSelected != null)
                    {
                        OnAnnotationSelected(_SelectedAnnotation);
                    }
                    InvalidateVisual();
                    // Each top-level MenuItem is routed to ContextMenuItem_Click, which acts on
                    // its Tag; the menu then opens at the mouse position.
                    ContextMenu menu = annTest.GetContextMenu();
                    for (int i = 0; i < menu.Items.Count; i++)
                    {
                        if (menu.Items[i].GetType() == typeof(MenuItem))
                        {
                            MenuItem item = (MenuItem)menu.Items[i];
                            item.Click += new RoutedEventHandler(ContextMenuItem_Click);
                        }
                    }
                    menu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
                    menu.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Ends any caliper or annotation drag and, with a measurement tool active, places the next
        /// measurement point at the release position.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // Released on every button release so the caliper stops following the mouse.
            _CalibrationCaliper.DragHandle = CalibrationCaliperDragHandle.None;
            if (_DraggedAnnotation != null)
            {
                _Changed = true;
                _DraggedAnnotationHandle = AnnotationDragHandle.None;
                // After one label the tool returns to None only when OnResetDrawingTool has a
                // subscriber; the label stays selected for typing.
                if ((_CurrentDrawingTool == AnnotationTool.AnnotationLabel) && (OnResetDrawingTool != null))
                {
                    DrawingTool = AnnotationTool.None;
                    _SelectedAnnotation = _DraggedAnnotation;
                }
                _DraggedAnnotation = null;
            }
            // Measurement tools, by the same enum-order test as DrawingTool.
            if ((_CurrentDrawingTool != AnnotationTool.None) && (_CurrentDrawingTool < AnnotationTool.AnnotationLine))
            {
                //measurement tools
                _Changed = true;
                Point ptPoint = e.GetPosition(this);
                ptPoint.Offset(_PrevDestRect.Location.X * -1, _PrevDestRect.Location.Y * -1);
                ptPoint.X *= _XScale;
                ptPoint.Y *= _YScale;
                _PrevMousePt = e.GetPosition(this);
                // A measurement starts on its first release, with points 0 and 1 both at the click
                // so OnMouseMove can rubber-band point 1. When AllPointsDefined turns true it is
                // released, and the next click starts a new measurement.
                if (_DraggedMeasurement == null)
                {
                    _DraggedMeasurement = new ImageMeasurement(_CurrentDrawingTool);
                    _DraggedMeasurement.SetPoint(0, ptPoint);
                    _DraggedMeasurement.SetPoint(1, ptPoint); //Two points get set here since any subsequent measurement will only increment current point and preceding one.
                    _DraggedMeasurement.DefinedPointsCount++;
                    _AnnotationList.Add(_DraggedMeasurement);
                }
                else
                {
                    // With n points defined, point n is fixed at the click and point n+1 is preset
                    // to it for the rubber band; the count then becomes n+1.
                    _DraggedMeasurement.SetPoint(_DraggedMeasurement.DefinedPointsCount, ptPoint);
                    _DraggedMeasurement.SetPoint(_DraggedMeasurement.DefinedPointsCount + 1, ptPoint);  //Two points get set here since any subsequent measurement will only increment current point and preceding one.
                    _DraggedMeasurement.DefinedPointsCount++;
                    if (_DraggedMeasurement.AllPointsDefined)
                    {
                        _DraggedMeasurement = null;
                    }
                }
            }
        }

        /// <summary>
        /// Handles, in priority: Shift-drag panning, dragging an annotation, rubber-banding the
        /// pending measurement point, dragging a caliper end, and otherwise hover cursors.
        /// base.OnMouseMove only runs outside panning.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool bHandled = false;
            // Shift is polled here because panning needs its state on every move; releasing Shift
            // also cancels a pan.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                _ShiftDown = true;
            }
            else
            {
                _ShiftDown = false;
                _PanningMouseDown = false;
                this.Cursor = _DrawingCursor;
            }
            // A pan starts on the first move with the left button and Shift held and no tool
            // active, not on the press itself.
            if ((e.LeftButton == MouseButtonState.Pressed) && _ShiftDown && (_CurrentDrawingTool == AnnotationTool.None) && (_PanningMouseDown == false))
            {
                _PanningMouseDown = true;
                _PrevMousePt = e.GetPosition(this);
                _PanningOffset.Offset(0, 0);
                InvalidateVisual();
            }
            else if ((e.LeftButton == MouseButtonState.Released) && _ShiftDown && _PanningMouseDown)
            {
                _PanningMouseDown = false;
                this.Cursor = _DrawingCursor;
                bHandled = true;
            }
            else if (_PanningMouseDown)
            {
                Point ptNew = e.GetPosition(this);
                // Adds the control-space delta since the last move; RenderToRect adds
                // _PanningOffset to the destination rectangle.
                _PanningOffset.Offset(ptNew.X - _PrevMousePt.X, ptNew.Y - _PrevMousePt.Y);
                _PrevMousePt = ptNew;
                InvalidateVisual();
            }
            else
            {
                base.OnMouseMove(e);
                if (_DraggedAnnotation != null)
                {
                    _Changed = true;
                    Point ptPoint = e.GetPosition(this);
                    ptPoint.Offset(_PrevDestRect.Location.X * -1, _PrevDestRect.Location.Y * -1);
                    ptPoint.X *= _XScale;
                    ptPoint.Y *= _YScale;
                    // None means a newly drawn shape, whose end follows the cursor.
                    if (_DraggedAnnotationHandle == AnnotationDragHandle.None)
                    {
                        _DraggedAnnotation.EndPoint = ptPoint;
                    }
                    else
                    {
                        switch (_DraggedAnnotationHandle)
                        {
                            case AnnotationDragHandle.Start:
                                _DraggedAnnotation.StartPoint = ptPoint;
                                break;
                            case AnnotationDragHandle.End:
                                _DraggedAnnotation.EndPoint = ptPoint;
                                break;
                            // Point1 to Point4 reuse the corner setters, mapping to TopLeft,
                            // TopRight, BottomLeft and BottomRight in that order.
                            case AnnotationDragHandle.Point1:
                            case AnnotationDragHandle.TopLeft:
                                _DraggedAnnotation.TopLeft = ptPoint;
                                break;
                            case AnnotationDragHandle.Point2:
                            case AnnotationDragHandle.TopRight:
                                _DraggedAnnotation.TopRight = ptPoint;
                                break;
                            case AnnotationDragHandle.Point3:
                            case AnnotationDragHandle.BottomLeft:
                                _DraggedAnnotation.BottomLeft = ptPoint;
                                break;
                            case AnnotationDragHandle.Point4:
                            case AnnotationDragHandle.BottomRight:
                                _DraggedAnnotation.BottomRight = ptPoint;
                                break;
                            case AnnotationDragHandle.OffsetWholeObject:
                                _DraggedAnnotation.SetOffsetMove(ptPoint);
                                break;
                        }
                    }
                    // Shift constrains the shape after the handle moves, by the annotation's own
                    // rule for that handle.
                    if (_ShiftDown)
                    {
                        _DraggedAnnotation.AdjustShapeWithShift(_DraggedAnnotationHandle);
                    }
                    _PrevMousePt = e.GetPosition(this);
                    InvalidateVisual();
                }
                else if (_DraggedMeasurement != null)
                {
                    _Changed = true;
                    Point ptPoint = e.GetPosition(this);
                    ptPoint.Offset(_PrevDestRect.Location.X * -1, _PrevDestRect.Location.Y * -1);
                    ptPoint.X *= _XScale;
                    ptPoint.Y *= _YScale;
                    // Moves the pending point at index DefinedPointsCount, which OnMouseUp preset,
                    // so the last segment follows the cursor.
                    _DraggedMeasurement.SetPoint(_DraggedMeasurement.DefinedPointsCount, ptPoint);
                    _PrevMousePt = e.GetPosition(this);
                    InvalidateVisual();
                }
                else if (this._EditingCalibration && (this._Calibration == ImageCalibrationMode.Distance))
                {
                    _Changed = true;
                    Point ptPoint = e.GetPosition(this);
                    ptPoint.Offset(_PrevDestRect.Location.X * -1, _PrevDestRect.Location.Y * -1);
                    ptPoint.X *= _XScale;
                    ptPoint.Y *= _YScale;
                    // Moving either end updates the coordinate array and recomputes DPI from the
                    // fixed distance on each move.
                    if (_CalibrationCaliper.DragHandle == CalibrationCaliperDragHandle.Start)
                    {
                        _CalibrationCaliper.X1 = ptPoint.X;
                        _CalibrationCaliper.Y1 = ptPoint.Y;
                        _CalibrationCoords[0] = (float)ptPoint.X;
                        _CalibrationCoords[1] = (float)ptPoint.Y;
                        UpdateCalibrationDPI();
                        _PrevMousePt = e.GetPosition(this);
                        InvalidateVisual();
                    }
                    else if (_CalibrationCaliper.DragHandle == CalibrationCaliperDragHandle.End)
                    {
                        _CalibrationCaliper.X2 = ptPoint.X;
                        _CalibrationCaliper.Y2 = ptPoint.Y;
                        _CalibrationCoords[2] = (float)ptPoint.X;
                        _CalibrationCoords[3] = (float)ptPoint.Y;
                        UpdateCalibrationDPI();
                        _PrevMousePt = e.GetPosition(this);
                        InvalidateVisual();
                    }
                    else
                    {
                        // No end grabbed: show the move cursor while over a caliper handle.
                        if (_CalibrationCaliper.GetMouseOverHandle(ptPoint) != CalibrationCaliperDragHandle.None)
                        {
                            this.Cursor = Cursors.ScrollAll;
                        }
                        else
                        {
                            this.Cursor = _DrawingCursor;
                        }
                    }
                }
                else
                {
                    Point ptPoint = e.GetPosition(this);
                    ptPoint.Offset(_PrevDestRect.Location.X * -1, _PrevDestRect.Location.Y * -1);
                    ptPoint.X *= _XScale;
                    ptPoint.Y *= _YScale;
                    // Hover feedback: on a selected annotation, SizeAll over its move handle and
                    // Hand over its other handles; on an unselected one, Hand anywhere over it.
                    // The first match wins.
                    foreach (AnnotationBase annotation in _AnnotationList)
                    {
                        if (_ShowAnonymizers || annotation.AnnotationType != AnnotationType.Rectangle || ((RectangleAnnotation)annotation).IsAnonymizer == false)
                        {
                            if (annotation.Selected == true)
                            {
                                AnnotationDragHandle handle = annotation.HandleAtPoint(ptPoint);
                                if (handle != AnnotationDragHandle.None)
                                {
                                    if (handle == AnnotationDragHandle.OffsetWholeObject)
                                    {
                                        this.Cursor = Cursors.SizeAll;
                                    }
                                    else
                                    {
                                        this.Cursor = Cursors.Hand;
                                    }
                                    bHandled = true;
                                    break;
                                }
                            }
                            else if (annotation.IsMouseOver(ptPoint))
                            {
                                this.Cursor = Cursors.Hand;
                                bHandled = true;
                                break;
                            }
                        }
                    }

                    if (bHandled == false)
                    {
                        this.Cursor = _DrawingCursor;
                    }
                }
            }
        }

        /// <summary>
        /// Wheel zoom: a standard notch of 120 changes _Zoom by 0.12, with a floor of 0.2 and no
        /// ceiling. Marking the event handled stops it from routing further.
        /// </summary>
        protected override void  OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            e.Handled = true;
	        _Zoom += (e.Delta * 0.001);
	        if (_Zoom < 0.2)
            {
		        _Zoom = 0.2;
            }
            InvalidateVisual();
        }

        /// <summary>
        /// Any key release while Shift was flagged ends panning and restores the tool cursor; which
        /// key was released is not checked.
        /// </summary>
        public void HandleKeyUp(KeyEventArgs e)
        {
            if (_ShiftDown == true)
            {
                _ShiftDown = false;
                _PanningMouseDown = false;
                this.Cursor = _DrawingCursor;
            }
        }

        /// <summary>
        /// F2 and F3 zoom in and out by 0.1, F3 floored at 0.2. Separately, when a label is
        /// selected every key, F2 and F3 included, goes to it for editing; otherwise a held Shift
        /// sets the panning state and shows the hand cursor when no tool is active.
        /// </summary>
        public void HandleKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.F2)
            {
                e.Handled = true;
                _Zoom += 0.1;
                InvalidateVisual();
            }
            else if (e.Key == Key.F3)
            {
                e.Handled = true;
                _Zoom = Math.Max(0.2, _Zoom - 0.1);
                InvalidateVisual();
            }
            if ((_SelectedAnnotation != null) && (_SelectedAnnotation.AnnotationType == AnnotationType.Label))
            {
                _Changed = true;
                ((LabelAnnotation)_SelectedAnnotation).HandleKeyInput(e);
                InvalidateVisual();
            }
            else if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                e.Handled = true;
                _ShiftDown = true;
                if (_CurrentDrawingTool == AnnotationTool.None)
                {
                    this.Cursor = Cursors.Hand;
                }
            }
        }

        /// <summary>
        /// Typed characters reach only a selected label; other input is ignored.
        /// </summary>
        public void HandleTextInput(TextCompositionEventArgs e)
        {
            if ((_SelectedAnnotation != null) && (_SelectedAnnotation.AnnotationType == AnnotationType.Label))
            {
                _Changed = true;
                ((LabelAnnotation)_SelectedAnnotation).HandleTextInput(e);
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Anonymizer rectangles are drawn and hit-tested only while this is true.
        /// </summary>
        public bool ShowAnonymizers
        {
            get
            {
                return _ShowAnonymizers;
            }
            set
            {
                _ShowAnonymizers = value;
                InvalidateVisual();
            }
        }
        #endregion//Overrides

        #region Rendering
        /// <summary>
        /// Renders into the control's full current size.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            RenderToRect(dc, new Rect(0, 0, this.ActualWidth, this.ActualHeight));

        }

        /// <summary>
        /// Fits the image into renderRect keeping its aspect ratio, applies zoom about the fitted
        /// centre and then the pan offset, stores the result and scales for the mouse handlers,
        /// then draws image, ceph overlays and annotations clipped to the control. With no image
        /// nothing is drawn and the stored rectangle keeps its previous value.
        /// </summary>
        private void RenderToRect(DrawingContext dc, Rect renderRect)
        {
            Rect destRect;
            if (_Image != null)
            {
                Rect imageRect = new Rect(0, 0, _Image.Width, _Image.Height);
                // Landscape or square: fit to width first. A 2000 by 1000 image in 800 by 600 gets
                // height 400, centred at top 100. In 800 by 300 that height is too tall, so height
                // becomes 300, width 600 and left 100.
                if (imageRect.Width >= imageRect.Height)
                {
                    // width is the driving factor
                    double numRatio = imageRect.Height / imageRect.Width;
                    double newHeight = renderRect.Width * numRatio;
                    double newWidth = renderRect.Width;
                    double newTop = (renderRect.Height - newHeight) / 2.0;
                    double newLeft = 0;
                    if (newHeight > renderRect.Height)
                    {
                        // too big to fit in the window, must resize to fit
                        newHeight = renderRect.Height;
                        newWidth = newHeight / numRatio;
                        newTop = 0;
                        newLeft = (renderRect.Width - newWidth) / 2.0;
                    }
                    destRect = new Rect(newLeft, newTop, newWidth, newHeight);
                }
                else
                {
                    // height is the driving factor
                    double numRatio = imageRect.Width / imageRect.Height;
                    // Portrait: fit to height first. A 1000 by 2000 image in 800 by 600 gets width
                    // 300, centred at left 250; when that is too wide the width is fitted instead.
                    double newWidth = renderRect.Height * numRatio;
                    double newHeight = renderRect.Height;
                    double newLeft = (renderRect.Width - newWidth) / 2.0;
                    double newTop = 0;
                    if (newWidth > renderRect.Width)
                    {
                        // too big to fit in the window, must resize to fit
                        newWidth = renderRect.Width;
                        newHeight = newWidth / numRatio;
                        newLeft = 0;
                        newTop = (renderRect.Height - newHeight) / 2.0;
                    }
                    destRect = new Rect(newLeft, newTop, newWidth, newHeight);
                }
                // Zoom scales the fitted rectangle about its centre: at zoom 2, an 800 by 400
                // rectangle becomes 1600 by 800 and moves by (-400, -200).
                if (_Zoom != 1.0f)
                {
                    Rect newDestRect = new Rect(destRect.X, destRect.Y, destRect.Width * _Zoom, destRect.Height * _Zoom);
                    newDestRect.Offset((destRect.Width - newDestRect.Width) / 2.0, (destRect.Height - newDestRect.Height) / 2.0);
                    destRect = newDestRect;
                }
                // Pan is applied after zoom and in screen units, so the image moves one-to-one
                // with the cursor at any zoom.
                destRect.Offset(_PanningOffset.X, _PanningOffset.Y);
                // OnMouseDown, OnMouseMove and OnMouseUp read these values to map control points
                // back to image pixels, so mouse mapping follows the last frame drawn.
                _PrevDestRect = destRect;

                _XScale = imageRect.Width / destRect.Width;
                _YScale = imageRect.Height / destRect.Height;

                RectangleGeometry clipping = null;

                clipping = new RectangleGeometry(new Rect(0, 0, this.ActualWidth, this.ActualHeight));
                // The clip pushed here is matched by the Pop at the end of this block.
                dc.PushClip(clipping);

                dc.DrawImage(_Image, destRect);

                if (_CephData != null)
                {
                    // Ceph geometry is in the ceph image's own pixel space, scaled separately to
                    // the destination rectangle and offset by its corner.
                    double yScale = destRect.Height / _CephData.ImageHeight;
                    double xScale = destRect.Width / _CephData.ImageWidth;
                    Point offset = new Point(destRect.Left, destRect.Top);

                    if (_CephData.CephPreferences.ShowStructures == true)
                    {
                        System.Drawing.Color structCol = _CephData.CephPreferences.StructuresColor;
                        Color col = Color.FromRgb(structCol.R, _CephData.CephPreferences.StructuresColor.G, _CephData.CephPreferences.StructuresColor.B);
                        foreach (Spline theSpline in _CephData.Splines)
                        {
                            theSpline.DrawWPF(dc, col, offset, xScale, yScale);
                        }
                        foreach (Spline theSpline in _CephData.StreamSplines)
                        {
                            theSpline.DrawWPF(dc, col, offset, xScale, yScale);
                        }
                    }

                    if (_CephData.CephPreferences.ShowTracing == true)
                    {
                        System.Drawing.Color structCol = _CephData.CephPreferences.TracingColor;
                        Color col = Color.FromRgb(structCol.R, _CephData.CephPreferences.TracingColor.G, _CephData.CephPreferences.TracingColor.B);
                        foreach (Line theLine in _CephData.Lines)
                        {
                            theLine.DrawWPF(dc, col, offset, xScale, yScale);
                        }
                        foreach (Arc theArc in _CephData.Arcs)
                        {
                            theArc.DrawWPF(dc, col, offset, xScale, yScale);
                        }
                    }

                    if (_CephData.CephPreferences.ShowTeeth == true)
                    {
                        System.Drawing.Color structCol = _CephData.CephPreferences.TeethColor;
                        Color col = Color.FromRgb(structCol.R, _CephData.CephPreferences.TeethColor.G, _CephData.CephPreferences.TeethColor.B);
                        foreach (Spline theSpline in _CephData.Teeth)
                        {
                            theSpline.DrawWPF(dc, col, offset, xScale, yScale);
                        }
                    }

                    if (_CephData.CephPreferences.ShowNumbers == true)
                    {
                        // Scales the measurement font with the image on screen: inchFactor is ceph
                        // pixels per inch, taken relative to 96. For a 2000-pixel, 10-inch ceph
                        // image shown 1000 units wide, the factor is 0.5 × 200 / 96 ≈ 1.04, so
                        // size 12 becomes about 12.5.
                        double inchFactor = _CephData.ImageWidth / _CephData.PhysicalWidthInInches;
                        double fontResize = destRect.Width / _CephData.ImageWidth * ((inchFactor / 96.0f));

                        if (_CephData.MeasurementFont != null)
                        {
                            _CephMeasurementFontSize = _CephData.MeasurementFont.Size;
                            _CephMeasurementFontName = _CephData.MeasurementFont.Name;
                        }

                        // Positions must be computed before the labels are drawn, since DrawWPF
                        // uses the RenderPos set there.
                        CalculateMeasurementPositions(dc, _CephMeasurementFontSize * fontResize, xScale, yScale);
                        foreach (Measurement measurement in _CephData.Measurements)
                        {
                            measurement.DrawWPF(dc, _CephMeasurementFontName, _CephMeasurementFontSize * fontResize, offset, xScale, yScale);
                        }
                    }

                    if (_CephData.CephPreferences.ShowLandmarks == true)
                    {
                        System.Drawing.Color structCol = _CephData.CephPreferences.LandmarkColor;
                        Color col = Color.FromRgb(structCol.R, _CephData.CephPreferences.LandmarkColor.G, _CephData.CephPreferences.LandmarkColor.B); 

                        foreach (CEPH_LANDMARK theLM in _CephData.GetLMs())
                        {
                            // Landmarks are dots of radius 1 screen unit, so they keep the same
                            // size at any zoom.
                            int halfWidth = 1;

                            Pen lmPen = new Pen(new SolidColorBrush(col), 1);

                            Point point = new Point(theLM.Loc.Point2D.X * xScale, theLM.Loc.Point2D.Y * yScale);
                            point.Offset(offset.X, offset.Y);
                            dc.DrawEllipse(new SolidColorBrush(col), lmPen, point, halfWidth, halfWidth);
                        }

                    }
                }

                // While editing in Distance mode only the caliper is drawn; while editing in DPI
                // mode neither caliper nor annotations are drawn. Otherwise annotations draw in
                // list order, later ones on top, with anonymizers only while shown.
                if ((_EditingCalibration) && (this._Calibration != ImageCalibrationMode.None))
                {
                    if (_Calibration == ImageCalibrationMode.Distance)
                    {
                        _CalibrationCaliper.Render(dc, imageRect, destRect);
                    }
                }
                else
                {
                    foreach (AnnotationBase annotation in _AnnotationList)
                    {
                        if ((annotation.AnnotationType == AnnotationType.Rectangle) &&
                            (((RectangleAnnotation)annotation).IsAnonymizer))
                        {
                            if (_ShowAnonymizers)
                            {
                                // Annotations get the current DPI and both rectangles to place and
                                // size themselves.
                                annotation.Draw(dc, this.ImageDPI, imageRect, destRect);
                            }
                        }
                        else
                        {
                            annotation.Draw(dc, this.ImageDPI, imageRect, destRect);
                        }
                    }
                }
                dc.Pop();
            }
        }

        /// <summary>
        /// Computes each ceph measurement label's on-screen anchor before drawing. A label starts
        /// at its stored position or, when RelativePositionID is set, at or below the referenced
        /// measurement. The text is measured at the given font size, the anchor is scaled and
        /// shifted for alignment, and RenderPos ends up in screen units relative to the image
        /// corner, with the offset added when drawing.
        /// </summary>
        protected void CalculateMeasurementPositions(DrawingContext dc, double fontSize, double xScale, double yScale)
        {
            if ((_CephData != null) && (_CephData.Measurements.Count > 0))
            {
                foreach (Measurement m in _CephData.Measurements)
                {
                    m.RenderPos = m.MisarioPos;
                    // The referenced measurement's values are read as they stand: if it comes
                    // earlier in the list they are from this pass, otherwise from the previous
                    // render. A non-zero NextDownPos wins over its RenderPos.
                    if (m.RelativePositionID != 0)
                    {
                        for (int i = 0; i < _CephData.Measurements.Count; i++)
                        {
                            Measurement m2 = _CephData.Measurements[i];
                            if (m2.ID == m.RelativePositionID)
                            {
                                if ((m2.NextDownPos.X > 0.0f) || (m2.NextDownPos.Y > 0.0f))
                                {
                                    m.RenderPos = m2.NextDownPos;
                                }
                                else
                                {
                                    m.RenderPos = m2.RenderPos;
                                }
                                break;
                            }
                        }
                    }

                    // Measured with a fixed en-us culture so text size does not depend on the
                    // current culture.
                    FormattedText formattedText = new FormattedText(
                       m.Text,
                       CultureInfo.GetCultureInfo("en-us"),
                       FlowDirection.LeftToRight,
                       new Typeface(_CephMeasurementFontName),
                       fontSize, new SolidColorBrush(Color.FromArgb(m.Color.A, m.Color.R, m.Color.G, m.Color.B)));

                    System.Drawing.SizeF textSize = new System.Drawing.SizeF((float)formattedText.Width, (float)formattedText.Height);

                    System.Drawing.PointF pt = m.RenderPos;
                    pt.X *= (float)xScale;
                    pt.Y *= (float)yScale;

                    // Bottom moves the anchor up half a line and Top a full line; Left puts the
                    // text's right edge on the anchor and Center centres it. A 40 by 14 text
                    // anchored at (100, 200) with Top and Center starts at (80, 186).
                    if (m.VerticalAlign == MeasurementAlignment.Bottom)
                    {
                        pt.Y -= textSize.Height / 2.0f;
                    }
                    else if (m.VerticalAlign == MeasurementAlignment.Top)
                    {
                        pt.Y -= textSize.Height;
                    }

                    if (m.HorizontalAlign == MeasurementAlignment.Left)
                    {
                        pt.X -= textSize.Width;
                    }
                    else if (m.HorizontalAlign == MeasurementAlignment.Center)
                    {
                        pt.X -= textSize.Width / 2.0f;
                    }

                    if (m.NextLineDown == true)
                    {
                        // NextDownPos is stored in unscaled ceph coordinates, one text height
                        // lower. The height is converted from screen units to ceph units.
                        m.NextDownPos = new System.Drawing.PointF(m.RenderPos.X, m.RenderPos.Y + textSize.Height / (float)yScale);
                    }
                    else
                    {
                        // Without NextLineDown a chained label takes this one's position.
                        m.NextDownPos = new System.Drawing.PointF(m.RenderPos.X, m.RenderPos.Y);
                    }
                    // Overwrites the stored-space position with the screen anchor; the next pass
                    // starts again from the stored position.
                    m.RenderPos = pt;
                }
            }
        }
        #endregion//Rendering

        #region Context menu handling
        /// <summary>
        /// Acts on the clicked item's Tag: Delete removes the selected annotation, and Anonymizer
        /// toggles anonymizing on a selected rectangle, filling it when turned on. Other tags do
        /// nothing. Raising OnAnnotationSelected again lets listeners refresh for the changed flag.
        /// </summary>
        void ContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            switch (((MenuItem)sender).Tag.ToString())
            {
                case "Delete":
                    _Changed = true;
                    this.DeleteAnnotation(_SelectedAnnotation);
                    break;
                case "Anonymizer":
                    if (_SelectedAnnotation.AnnotationType == AnnotationType.Rectangle)
                    {
                        _Changed = true;
                        ((RectangleAnnotation)_SelectedAnnotation).IsAnonymizer = !((RectangleAnnotation)_SelectedAnnotation).IsAnonymizer;
                        if (((RectangleAnnotation)_SelectedAnnotation).IsAnonymizer)
                        {
                            ((RectangleAnnotation)_SelectedAnnotation).Filled = true;
                        }
                        if (OnAnnotationSelected != null)
                        {
                            OnAnnotationSelected(_SelectedAnnotation);
                        }
                    }
                    break;
            }
        }
        #endregion//Context menu handling
    }
}
