// Stand-in for the host's cephalometric engine (Imaging.Ceph), which can't be had: the parts of
// a tracing (outlines, lines, angle arcs) as polylines in image pixel coordinates, and the
// landmarks they run through. DrawWPF draws on a WPF DrawingContext, Draw on GDI+.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media;
using WColor = System.Windows.Media.Color;
using WPoint = System.Windows.Point;

namespace Imaging.Ceph
{
    internal static class PolylineDrawing
    {
        public static void DrawWPF(PointF[] points, DrawingContext dc, WColor color, WPoint offset, double xScale, double yScale)
        {
            if (points.Length < 2)
                return;
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                ctx.BeginFigure(Map(points[0], offset, xScale, yScale), false, false);
                for (int i = 1; i < points.Length; i++)
                    ctx.LineTo(Map(points[i], offset, xScale, yScale), true, false);
            }
            dc.DrawGeometry(null, new System.Windows.Media.Pen(new SolidColorBrush(color), 1), geometry);
        }

        /// <summary>Draws the points, mapped from image pixels by the matrix.</summary>
        public static void Draw(PointF[] points, Graphics g, System.Drawing.Pen pen, System.Drawing.Drawing2D.Matrix toGraphics)
        {
            if (points.Length < 2)
                return;
            PointF[] mapped = (PointF[])points.Clone();
            toGraphics.TransformPoints(mapped);
            g.DrawLines(pen, mapped);
        }

        private static WPoint Map(PointF p, WPoint offset, double xScale, double yScale)
        {
            return new WPoint(offset.X + p.X * xScale, offset.Y + p.Y * yScale);
        }
    }

    /// <summary>An outline through landmarks (structure, soft tissue or tooth).</summary>
    public class Spline
    {
        internal PointF[] Points;

        internal Spline(PointF[] points)
        {
            Points = points;
        }

        public void DrawWPF(DrawingContext dc, WColor color, WPoint offset, double xScale, double yScale)
        {
            PolylineDrawing.DrawWPF(Points, dc, color, offset, xScale, yScale);
        }
    }

    /// <summary>A straight line between two landmarks of an analysis.</summary>
    public class Line
    {
        internal PointF[] Points;

        internal Line(PointF from, PointF to)
        {
            Points = new PointF[] { from, to };
        }

        public void DrawWPF(DrawingContext dc, WColor color, WPoint offset, double xScale, double yScale)
        {
            PolylineDrawing.DrawWPF(Points, dc, color, offset, xScale, yScale);
        }
    }

    /// <summary>The arc marking an angle at its vertex, as a polyline.</summary>
    public class Arc
    {
        internal PointF[] Points;

        /// <summary>An arc around center, from startDegrees turning sweepDegrees counterclockwise as seen on the image.</summary>
        internal Arc(PointF center, float radius, double startDegrees, double sweepDegrees)
        {
            const int segments = 16;
            Points = new PointF[segments + 1];
            for (int i = 0; i <= segments; i++)
            {
                double a = (startDegrees + sweepDegrees * i / segments) * System.Math.PI / 180.0;
                // y grows downwards on the image, so counterclockwise subtracts the sine.
                Points[i] = new PointF(center.X + (float)(radius * System.Math.Cos(a)), center.Y - (float)(radius * System.Math.Sin(a)));
            }
        }

        public void DrawWPF(DrawingContext dc, WColor color, WPoint offset, double xScale, double yScale)
        {
            PolylineDrawing.DrawWPF(Points, dc, color, offset, xScale, yScale);
        }
    }

    /// <summary>Where a landmark lies on the image.</summary>
    public class CephLocation
    {
        /// <summary>Image pixel coordinates.</summary>
        public WPoint Point2D { get; set; }
    }

    public class CEPH_LANDMARK
    {
        /// <summary>The landmark's name in the digitization file, e.g. U1 for the upper incisor tip.</summary>
        public string Name { get; set; }

        public CephLocation Loc { get; set; }
    }
}
