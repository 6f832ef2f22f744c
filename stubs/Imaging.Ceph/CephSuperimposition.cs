// Stand-in for the host's cephalometric engine (Imaging.Ceph), which can't be had: several
// tracings (e.g. of different timepoints) drawn over one image, each in its own colour.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Imaging.Ceph
{
    public enum MultiViewSuperimposition
    {
        /// <summary>Each tracing registered on the first one by the registration landmarks of analyses.txt.</summary>
        DEFAULT
    }

    public class CephSuperimposition
    {
        private class Entry
        {
            public CephWrap Tracing;
            public PointF Offset;
            public float Rotation;
            public Color Color;
        }

        private readonly List<Entry> _Tracings = new List<Entry>();
        private bool _Registered = false;

        /// <summary>
        /// Adds a tracing, moved by offset (image pixels of the first tracing) and turned by
        /// rotation (degrees, clockwise on the image) about the image centre.
        /// </summary>
        public void Add(CephWrap tracing, PointF offset, float rotation, Color color)
        {
            _Tracings.Add(new Entry { Tracing = tracing, Offset = offset, Rotation = rotation, Color = color });
        }

        public void Clear()
        {
            _Tracings.Clear();
            _Registered = false;
        }

        /// <summary>
        /// With DEFAULT each tracing is first moved, turned and scaled (by DPI) so that its
        /// registration point and direction (e.g. S and S-N) lie on the first tracing's.
        /// </summary>
        public void SetMultiViewAlignment(MultiViewSuperimposition alignment)
        {
            _Registered = alignment == MultiViewSuperimposition.DEFAULT;
        }

        /// <summary>
        /// Draws each tracing's lines in its colour, lineWidth wide, scaled from the first tracing's
        /// image pixels into imageRect.
        /// </summary>
        public void Draw(Graphics g, RectangleF imageRect, float lineWidth)
        {
            if (_Tracings.Count == 0)
                return;
            CephWrap reference = _Tracings[0].Tracing;
            PointF center = new PointF((float)reference.ImageWidth / 2, (float)reference.ImageHeight / 2);
            foreach (Entry e in _Tracings)
            {
                Matrix m = new Matrix();
                m.Translate(imageRect.X, imageRect.Y);
                m.Scale((float)(imageRect.Width / reference.ImageWidth), (float)(imageRect.Height / reference.ImageHeight));
                m.Translate(e.Offset.X, e.Offset.Y);
                m.RotateAt(e.Rotation, center);
                if (_Registered)
                    m.Multiply(Registration(e.Tracing, reference));
                using (Pen pen = new Pen(e.Color, lineWidth))
                    e.Tracing.DrawAllLines(g, pen, m);
            }
        }

        /// <summary>Maps the tracing's registration landmarks onto the reference's; identity when one is missing.</summary>
        private static Matrix Registration(CephWrap tracing, CephWrap reference)
        {
            Matrix r = new Matrix();
            string[] names = CephDefinitions.Registration;
            PointF p1, p2, q1, q2;
            if (names == null || !tracing.TryGetLandmark(names[0], out p1) || !tracing.TryGetLandmark(names[1], out p2)
                || !reference.TryGetLandmark(names[0], out q1) || !reference.TryGetLandmark(names[1], out q2))
                return r;
            double turn = (Math.Atan2(q2.Y - q1.Y, q2.X - q1.X) - Math.Atan2(p2.Y - p1.Y, p2.X - p1.X)) * 180.0 / Math.PI;
            float scale = (float)(reference.Dpi / tracing.Dpi);
            r.Translate(q1.X, q1.Y);
            r.Rotate((float)turn);
            r.Scale(scale, scale);
            r.Translate(-p1.X, -p1.Y);
            return r;
        }
    }
}
