// Stand-in for the host's cephalometric engine (Imaging.Ceph), which can't be had: the ceph data
// of one lateral X-ray. Landmarks come from the image's digitization file in the DIGI folder
// (format in Digitization.cs); measurements, outlines and lines come from the analyses in
// analyses.txt (format in CephDefinitions.cs), computed from those landmarks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Imaging.Ceph
{
    /// <summary>
    /// The patient's age, sex and norm set, by which the engine picks its norms; this stand-in has
    /// one norm set (analyses.txt) for every patient, so it keeps none of them.
    /// </summary>
    public class CephPatientInfo
    {
        public CephPatientInfo(DateTime birthDate, DateTime timepointDate, bool sex, int norm)
        {
        }
    }

    /// <summary>What the tracing shows and in which colours.</summary>
    public class CephPreferences
    {
        public bool UseNumbersSingleColor { get; set; }
        public int MeasurementDisplayPrecision { get; set; }
        public bool ShowStructures { get; set; }
        public bool ShowTracing { get; set; }
        public bool ShowTeeth { get; set; }
        public bool ShowNumbers { get; set; }
        public bool ShowLandmarks { get; set; }
        public Color StructuresColor { get; set; }
        public Color TracingColor { get; set; }
        public Color TeethColor { get; set; }
        public Color LandmarkColor { get; set; }
        public Color NumbersSingleColor { get; set; }

        public CephPreferences()
        {
            MeasurementDisplayPrecision = 1;
            ShowStructures = true;
            ShowTracing = true;
            ShowTeeth = true;
            ShowNumbers = true;
            StructuresColor = Color.Blue;
            TracingColor = Color.Red;
            TeethColor = Color.Green;
            LandmarkColor = Color.Yellow;
            NumbersSingleColor = Color.Black;
        }
    }

    public class CephWrap
    {
        private static bool _EnabledA = false;

        private readonly string _DigitizingPath;
        private readonly CephPreferences _CephPreferences = new CephPreferences();
        private Digitization _Digitization;
        private List<Spline> _Splines = new List<Spline>();
        private List<Spline> _StreamSplines = new List<Spline>();
        private List<Spline> _Teeth = new List<Spline>();
        private List<Line> _Lines = new List<Line>();
        private List<Arc> _Arcs = new List<Arc>();
        private List<Measurement> _Measurements = new List<Measurement>();

        /// <summary>Ceph data for the image named later through ImageFileName; digitizingPath is the DIGI folder.</summary>
        public CephWrap(CephPatientInfo patientInfo, string digitizingPath)
        {
            _DigitizingPath = digitizingPath;
            AnalysisName = CephDefinitions.Analyses[0].Name;
            ShowImage = true;
            MeasurementFont = new Font("Arial", 8f);
        }

        /// <summary>Ceph data of the image, loaded at once from its digitization in the DIGI folder digitizingBinPath.</summary>
        public CephWrap(CephPatientInfo patientInfo, string imagePath, string digitizingBinPath)
            : this(patientInfo, digitizingBinPath)
        {
            ImageFileName = imagePath;
            LoadCephData();
        }

        public static void SetEnabledA(bool value)
        {
            _EnabledA = value;
        }

        public static bool GetEnabledA()
        {
            return _EnabledA;
        }

        public string ImageFileName { get; set; }

        /// <summary>The analysis whose measurements and lines LoadCephData builds.</summary>
        public string AnalysisName { get; set; }

        public Font MeasurementFont { get; set; }

        public CephPreferences CephPreferences
        {
            get { return _CephPreferences; }
        }

        public bool ShowImage { get; set; }

        public bool ShowTeeth
        {
            get { return _CephPreferences.ShowTeeth; }
            set { _CephPreferences.ShowTeeth = value; }
        }

        public bool ShowTracing
        {
            get { return _CephPreferences.ShowTracing; }
            set { _CephPreferences.ShowTracing = value; }
        }

        /// <summary>The outlines (Splines and StreamSplines).</summary>
        public bool ShowStreaming
        {
            get { return _CephPreferences.ShowStructures; }
            set { _CephPreferences.ShowStructures = value; }
        }

        public bool ShowNumbers
        {
            get { return _CephPreferences.ShowNumbers; }
            set { _CephPreferences.ShowNumbers = value; }
        }

        public Color TracingColor
        {
            get { return _CephPreferences.TracingColor; }
            set { _CephPreferences.TracingColor = value; }
        }

        public Color TeethColor
        {
            get { return _CephPreferences.TeethColor; }
            set { _CephPreferences.TeethColor = value; }
        }

        public Color StreamingColor
        {
            get { return _CephPreferences.StructuresColor; }
            set { _CephPreferences.StructuresColor = value; }
        }

        /// <summary>The INI section that LoadIniSettings is given and the preferences are saved to.</summary>
        public string IniPrefSection
        {
            get { return "Lateral Xray Primary Tracings"; }
        }

        public double ImageWidth
        {
            get { return _Digitization == null ? 0 : _Digitization.ImageWidth; }
        }

        public double ImageHeight
        {
            get { return _Digitization == null ? 0 : _Digitization.ImageHeight; }
        }

        public double PhysicalWidthInInches
        {
            get { return _Digitization == null ? 0 : _Digitization.ImageWidth / _Digitization.Dpi; }
        }

        public List<Spline> Splines
        {
            get { return _Splines; }
        }

        public List<Spline> StreamSplines
        {
            get { return _StreamSplines; }
        }

        public List<Spline> Teeth
        {
            get { return _Teeth; }
        }

        public List<Line> Lines
        {
            get { return _Lines; }
        }

        public List<Arc> Arcs
        {
            get { return _Arcs; }
        }

        /// <summary>The measurements of the current analysis shown on the tracing.</summary>
        public List<Measurement> Measurements
        {
            get { return _Measurements; }
        }

        public List<string> AvailableAnalyses
        {
            get
            {
                List<string> names = new List<string>();
                foreach (AnalysisDefinition a in CephDefinitions.Analyses)
                    names.Add(a.Name);
                return names;
            }
        }

        /// <summary>
        /// Reads the tracing settings of the INI section named by IniPrefSection: ShowImage (1 or
        /// 0), and Teeth, Tracing, Streaming and Numbers as "NORMAL,colour" or "OFF,colour" with a
        /// Win32 colour value.
        /// </summary>
        public void LoadIniSettings(Dictionary<string, string> settings)
        {
            Dictionary<string, string> s = new Dictionary<string, string>(settings, StringComparer.OrdinalIgnoreCase);
            string value;
            if (s.TryGetValue("ShowImage", out value))
                ShowImage = value.Trim() != "0";
            bool show;
            Color color;
            if (ParseShowColor(s, "Teeth", out show, out color))
            {
                _CephPreferences.ShowTeeth = show;
                _CephPreferences.TeethColor = color;
            }
            if (ParseShowColor(s, "Tracing", out show, out color))
            {
                _CephPreferences.ShowTracing = show;
                _CephPreferences.TracingColor = color;
            }
            if (ParseShowColor(s, "Streaming", out show, out color))
            {
                _CephPreferences.ShowStructures = show;
                _CephPreferences.StructuresColor = color;
            }
            if (ParseShowColor(s, "Numbers", out show, out color))
            {
                _CephPreferences.ShowNumbers = show;
                _CephPreferences.NumbersSingleColor = color;
            }
        }

        private static bool ParseShowColor(Dictionary<string, string> s, string key, out bool show, out Color color)
        {
            show = false;
            color = Color.Empty;
            string value;
            if (!s.TryGetValue(key, out value))
                return false;
            string[] parts = value.Split(',');
            show = !parts[0].Trim().Equals("OFF", StringComparison.OrdinalIgnoreCase);
            color = ColorTranslator.FromWin32(int.Parse(parts[1].Trim()));
            return true;
        }

        /// <summary>
        /// Reads the landmarks of ImageFileName and builds the outlines, and the measurements,
        /// lines and angle arcs of the current analysis.
        /// </summary>
        public void LoadCephData()
        {
            _Digitization = Digitization.Read(Digitization.PathFor(_DigitizingPath, ImageFileName));
            _Splines = new List<Spline>();
            _StreamSplines = new List<Spline>();
            _Teeth = new List<Spline>();
            _Lines = new List<Line>();
            _Arcs = new List<Arc>();
            _Measurements = new List<Measurement>();
            if (_Digitization == null)
                return;

            foreach (OutlineDefinition o in CephDefinitions.Outlines)
            {
                List<PointF> points = new List<PointF>();
                PointF p;
                foreach (string name in o.Landmarks)
                {
                    if (_Digitization.Landmarks.TryGetValue(name, out p))
                        points.Add(p);
                }
                Spline spline = new Spline(points.ToArray());
                if (o.Kind == "structure")
                    _Splines.Add(spline);
                else if (o.Kind == "stream")
                    _StreamSplines.Add(spline);
                else
                    _Teeth.Add(spline);
            }

            Analysis analysis = GetAnalysisData(AnalysisName);
            AnalysisDefinition def = CephDefinitions.Find(AnalysisName);
            if (analysis == null)
                return;
            List<string> drawnLines = new List<string>();
            for (int g = 0; g < def.Groups.Count; g++)
            {
                for (int i = 0; i < def.Groups[g].Measurements.Count; i++)
                {
                    MeasurementDefinition md = def.Groups[g].Measurements[i];
                    Measurement m = analysis.MeasurementGroups[g].Measurements[i];
                    if (m.IsSummaryMeasurement || m.MeasurementValue == Measurement.NoValue)
                        continue;
                    _Measurements.Add(m);
                    for (int k = 0; k < md.Landmarks.Length; k += 2)
                        AddLine(drawnLines, md.Landmarks[k], md.Landmarks[k + 1]);
                    // A three-point angle gets an arc at its vertex, a third of the shorter arm wide.
                    if (md.Kind == "angle" && md.Landmarks[0] == md.Landmarks[2])
                    {
                        PointF v = _Digitization.Landmarks[md.Landmarks[0]];
                        PointF a = _Digitization.Landmarks[md.Landmarks[1]];
                        PointF b = _Digitization.Landmarks[md.Landmarks[3]];
                        float radius = (float)Math.Min(Measurement.Distance(v, a), Measurement.Distance(v, b)) / 3;
                        double start = Measurement.CounterclockwiseDegrees(new PointF(0, 0), new PointF(1, 0), v, a);
                        _Arcs.Add(new Arc(v, radius, start, m.MeasurementValue));
                    }
                }
            }
        }

        private void AddLine(List<string> drawnLines, string from, string to)
        {
            if (drawnLines.Contains(from + " " + to) || drawnLines.Contains(to + " " + from))
                return;
            drawnLines.Add(from + " " + to);
            _Lines.Add(new Line(_Digitization.Landmarks[from], _Digitization.Landmarks[to]));
        }

        public List<CEPH_LANDMARK> GetLMs()
        {
            List<CEPH_LANDMARK> list = new List<CEPH_LANDMARK>();
            if (_Digitization != null)
            {
                foreach (KeyValuePair<string, PointF> lm in _Digitization.Landmarks)
                {
                    CEPH_LANDMARK l = new CEPH_LANDMARK();
                    l.Name = lm.Key;
                    l.Loc = new CephLocation();
                    l.Loc.Point2D = new System.Windows.Point(lm.Value.X, lm.Value.Y);
                    list.Add(l);
                }
            }
            return list;
        }

        /// <summary>The named analysis computed from the landmarks; null for an unknown name.</summary>
        public Analysis GetAnalysisData(string analysisName)
        {
            AnalysisDefinition def = CephDefinitions.Find(analysisName);
            if (def == null)
                return null;
            Analysis analysis = new Analysis();
            int id = 1;
            foreach (GroupDefinition gd in def.Groups)
            {
                AnalysisMeasurementGroup group = new AnalysisMeasurementGroup(gd.Name);
                foreach (MeasurementDefinition md in gd.Measurements)
                    group.Measurements.Add(Measurement.Compute(md, id++, _Digitization, _CephPreferences));
                analysis.MeasurementGroups.Add(group);
            }
            return analysis;
        }

        /// <summary>
        /// Draws the tracing scaled from image pixels (ImageWidth x ImageHeight) into imageRect:
        /// outlines, lines and arcs, teeth and measurement values as the Show flags say, lines
        /// lineWidth wide.
        /// </summary>
        public void Draw(Graphics g, RectangleF imageRect, float lineWidth)
        {
            if (_Digitization == null)
                return;
            Matrix m = new Matrix();
            m.Translate(imageRect.X, imageRect.Y);
            m.Scale((float)(imageRect.Width / ImageWidth), (float)(imageRect.Height / ImageHeight));
            if (ShowStreaming)
                DrawSplines(g, new Pen(StreamingColor, lineWidth), m, _Splines, _StreamSplines);
            if (ShowTracing)
                DrawLinesAndArcs(g, new Pen(TracingColor, lineWidth), m);
            if (ShowTeeth)
                DrawSplines(g, new Pen(TeethColor, lineWidth), m, _Teeth);
            if (ShowNumbers)
                DrawNumbers(g, m, imageRect.Width / (float)ImageWidth);
        }

        /// <summary>Draws outlines, lines, arcs and teeth with one pen, mapped from image pixels by toGraphics.</summary>
        internal void DrawAllLines(Graphics g, Pen pen, Matrix toGraphics)
        {
            DrawSplines(g, pen, toGraphics, _Splines, _StreamSplines, _Teeth);
            DrawLinesAndArcs(g, pen, toGraphics);
        }

        /// <summary>Image pixel coordinates of a landmark; false when it was not digitized.</summary>
        internal bool TryGetLandmark(string name, out PointF location)
        {
            location = PointF.Empty;
            return _Digitization != null && _Digitization.Landmarks.TryGetValue(name, out location);
        }

        internal double Dpi
        {
            get { return _Digitization == null ? 0 : _Digitization.Dpi; }
        }

        private static void DrawSplines(Graphics g, Pen pen, Matrix toGraphics, params List<Spline>[] lists)
        {
            foreach (List<Spline> list in lists)
            {
                foreach (Spline s in list)
                    PolylineDrawing.Draw(s.Points, g, pen, toGraphics);
            }
        }

        private void DrawLinesAndArcs(Graphics g, Pen pen, Matrix toGraphics)
        {
            foreach (Line l in _Lines)
                PolylineDrawing.Draw(l.Points, g, pen, toGraphics);
            foreach (Arc a in _Arcs)
                PolylineDrawing.Draw(a.Points, g, pen, toGraphics);
        }

        /// <summary>
        /// Draws each value at its RenderPos (image pixels), aligned as the measurement says. The
        /// font keeps its physical size on the film: points at the image's DPI, then scaled.
        /// </summary>
        private void DrawNumbers(Graphics g, Matrix toGraphics, float scale)
        {
            float emPixels = (float)(MeasurementFont.SizeInPoints / 72.0 * _Digitization.Dpi) * scale;
            using (Font font = new Font(MeasurementFont.FontFamily, emPixels, MeasurementFont.Style, GraphicsUnit.Pixel))
            {
                foreach (Measurement m in _Measurements)
                {
                    PointF[] pt = new PointF[] { m.RenderPos };
                    toGraphics.TransformPoints(pt);
                    SizeF size = g.MeasureString(m.Text, font);
                    if (m.VerticalAlign == MeasurementAlignment.Bottom)
                        pt[0].Y -= size.Height / 2.0f;
                    else if (m.VerticalAlign == MeasurementAlignment.Top)
                        pt[0].Y -= size.Height;
                    if (m.HorizontalAlign == MeasurementAlignment.Left)
                        pt[0].X -= size.Width;
                    else if (m.HorizontalAlign == MeasurementAlignment.Center)
                        pt[0].X -= size.Width / 2.0f;
                    using (SolidBrush brush = new SolidBrush(m.DrawColor))
                        g.DrawString(m.Text, font, brush, pt[0]);
                }
            }
        }
    }
}
