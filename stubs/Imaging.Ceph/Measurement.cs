// Stand-in for the host's cephalometric engine (Imaging.Ceph), which can't be had: an analysis,
// its measurement groups, and the measurements, computed from the digitized landmarks with the
// norms and standard deviations of analyses.txt.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using DColor = System.Drawing.Color;
using WPoint = System.Windows.Point;

namespace Imaging.Ceph
{
    public enum MeasurementAlignment
    {
        Left,
        Center,
        Top,
        Bottom
    }

    public class Analysis
    {
        private readonly List<AnalysisMeasurementGroup> _MeasurementGroups = new List<AnalysisMeasurementGroup>();

        public List<AnalysisMeasurementGroup> MeasurementGroups
        {
            get { return _MeasurementGroups; }
        }
    }

    public class AnalysisMeasurementGroup
    {
        private readonly string _Name;
        private readonly List<Measurement> _Measurements = new List<Measurement>();

        internal AnalysisMeasurementGroup(string name)
        {
            _Name = name;
        }

        public string Name
        {
            get { return _Name; }
        }

        public List<Measurement> Measurements
        {
            get { return _Measurements; }
        }
    }

    public class Measurement
    {
        /// <summary>The value of a measurement whose landmarks are not all digitized.</summary>
        internal const float NoValue = -9999;

        private CephPreferences _Preferences;

        public PointF RenderPos { get; set; }
        /// <summary>Where the value is shown on the tracing, in image pixels.</summary>
        public PointF MisarioPos { get; set; }
        public PointF NextDownPos { get; set; }
        public int RelativePositionID { get; set; }
        public int ID { get; set; }
        public string Text { get; set; }
        public DColor Color { get; set; }
        public MeasurementAlignment VerticalAlign { get; set; }
        public MeasurementAlignment HorizontalAlign { get; set; }
        public bool NextLineDown { get; set; }
        public float MeasurementValue { get; set; }
        public float NormValue { get; set; }
        public float StdDeviation { get; set; }
        public int Flags { get; set; }
        public string Description { get; set; }
        public bool IsSummaryMeasurement { get; set; }
        public bool ReverseWiggle { get; set; }

        /// <summary>
        /// Computes a measurement of the definition from the landmarks. The value is NoValue when
        /// a landmark is missing; the colour is black within one standard deviation of the norm,
        /// blue above it, red below it and gray without a value.
        /// </summary>
        internal static Measurement Compute(MeasurementDefinition def, int id, Digitization dig, CephPreferences preferences)
        {
            Measurement m = new Measurement();
            m._Preferences = preferences;
            m.ID = id;
            m.Description = def.Description;
            m.IsSummaryMeasurement = def.Kind == "summary";
            m.NormValue = def.Norm;
            m.StdDeviation = def.StdDeviation;
            m.ReverseWiggle = def.Reverse;
            m.Flags = def.Percent ? CephDefinitions.PercentFlag : 0;
            m.HorizontalAlign = MeasurementAlignment.Center;
            m.VerticalAlign = MeasurementAlignment.Top;
            m.Text = "";
            m.Color = DColor.Gray;

            PointF[] p = new PointF[def.Landmarks.Length];
            for (int i = 0; i < p.Length; i++)
            {
                if (dig == null || !dig.Landmarks.TryGetValue(def.Landmarks[i], out p[i]))
                {
                    m.MeasurementValue = NoValue;
                    return m;
                }
            }
            if (m.IsSummaryMeasurement)
                return m;

            if (def.Kind == "angle")
                m.MeasurementValue = (float)CounterclockwiseDegrees(p[0], p[1], p[2], p[3]);
            else
                m.MeasurementValue = (float)(Distance(p[0], p[1]) / dig.Dpi * 25.4);

            // The value is shown at the centre of the landmarks it is measured between.
            float x = 0, y = 0;
            foreach (PointF q in p)
            {
                x += q.X;
                y += q.Y;
            }
            m.MisarioPos = new PointF(x / p.Length, y / p.Length);
            m.RenderPos = m.MisarioPos;
            m.Text = m.MeasurementValue.ToString("N" + preferences.MeasurementDisplayPrecision);
            if (m.StdDeviation > 0 && m.MeasurementValue > m.NormValue + m.StdDeviation)
                m.Color = DColor.Blue;
            else if (m.StdDeviation > 0 && m.MeasurementValue < m.NormValue - m.StdDeviation)
                m.Color = DColor.Red;
            else
                m.Color = DColor.Black;
            return m;
        }

        /// <summary>Degrees from direction a->b to direction c->d, counterclockwise on the image (y down), in (-180, 180].</summary>
        internal static double CounterclockwiseDegrees(PointF a, PointF b, PointF c, PointF d)
        {
            double first = Math.Atan2(-(b.Y - a.Y), b.X - a.X);
            double second = Math.Atan2(-(d.Y - c.Y), d.X - c.X);
            double deg = (second - first) * 180.0 / Math.PI;
            while (deg > 180)
                deg -= 360;
            while (deg <= -180)
                deg += 360;
            return deg;
        }

        internal static double Distance(PointF a, PointF b)
        {
            return Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
        }

        /// <summary>The colour the value is drawn in on the tracing.</summary>
        internal DColor DrawColor
        {
            get { return _Preferences.UseNumbersSingleColor ? _Preferences.NumbersSingleColor : Color; }
        }

        /// <summary>
        /// Draws Text at RenderPos, which the caller has already scaled and aligned, moved by
        /// offset.
        /// </summary>
        public void DrawWPF(DrawingContext dc, string fontName, double fontSize, WPoint offset, double xScale, double yScale)
        {
            DColor c = DrawColor;
            FormattedText text = new FormattedText(Text, CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight,
                new Typeface(fontName), fontSize, new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B)));
            dc.DrawText(text, new WPoint(offset.X + RenderPos.X, offset.Y + RenderPos.Y));
        }
    }
}
