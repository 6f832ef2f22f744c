/*
 * Holds a two-point measuring line in image coordinates, hit-tests its two end handles and draws
 * it into a destination rectangle. Callers set the points through X1 to Y2, and DragHandle records
 * which end is being dragged; nothing in the class changes DragHandle itself. Hit tolerance,
 * handle size and line width are multiplied by a screen scale factor, which is read once from the
 * desktop DPI.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace Imaging.Reports.AnnotationDialog
{
    class CalibrationCaliper
    {
        private Point _StartPoint = new Point();
        private Point _EndPoint = new Point();
        private CalibrationCaliperDragHandle _CurrentDragHandle = CalibrationCaliperDragHandle.None;
        /// <summary>
        /// Computed once by the static initializer, so a DPI change while the program runs is not
        /// picked up.
        /// </summary>
        private static float _ScaleFactor = GetScaleFactor();

        #region Native Windows Methods
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        private enum DeviceCap
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }
        /// <summary>
        /// Returns the desktop DPI from the first GetDeviceCaps query divided by 96. For example,
        /// 144 gives 1.5 and 96 gives 1.0.
        /// </summary>
        private static float GetScaleFactor()
        {
            System.Drawing.Graphics graphicsObject = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero);
            IntPtr desktop = graphicsObject.GetHdc();
            int LogicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSX);
            int PhysicalScreenHeight = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSY);

            return LogicalScreenHeight / 96.0f;
        }
        #endregion

        #region Public Interface
        public double X1
        {
            get
            {
                return _StartPoint.X;
            }
            set
            {
                _StartPoint.X = value;
            }
        }
        public double Y1
        {
            get
            {
                return _StartPoint.Y;
            }
            set
            {
                _StartPoint.Y = value;
            }
        }
        public double X2
        {
            get
            {
                return _EndPoint.X;
            }
            set
            {
                _EndPoint.X = value;
            }
        }
        public double Y2
        {
            get
            {
                return _EndPoint.Y;
            }
            set
            {
                _EndPoint.Y = value;
            }
        }
        public CalibrationCaliperDragHandle DragHandle
        {
            get
            {
                return _CurrentDragHandle;
            }
            set
            {
                _CurrentDragHandle = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// pt must be in the same image coordinates as the stored points. Each hit zone is a square
        /// of half-width 3 × scale (4.5 at scale 1.5), using a strict comparison. If both ends are
        /// in range, Start wins because it is tested first.
        /// </summary>
        public CalibrationCaliperDragHandle GetMouseOverHandle(Point pt)
        {
            if (Math.Abs(pt.X - _StartPoint.X) < 3 * _ScaleFactor && Math.Abs(pt.Y - _StartPoint.Y) < 3 * _ScaleFactor)
            {
                return CalibrationCaliperDragHandle.Start;
            }
            else if (Math.Abs(pt.X - _EndPoint.X) < 3 * _ScaleFactor && Math.Abs(pt.Y - _EndPoint.Y) < 3 * _ScaleFactor)
            {
                return CalibrationCaliperDragHandle.End;
            }
            else
            {
                return CalibrationCaliperDragHandle.None;
            }
        }

        /// <summary>
        /// Maps each point as (p − source origin) × (destination size ÷ source size) + destination
        /// origin. Example: source X 100 and width 200, destination X 10 and width 400 give a
        /// factor of 2, so X 150 lands at (150 − 100) × 2 + 10 = 110. A zero-sized source rectangle
        /// yields infinite or NaN coordinates.
        /// </summary>
        public void Render(DrawingContext dc, Rect imageSrcrect, Rect imageDestRect)
        {
            double right_magnify = (imageDestRect.Width / imageSrcrect.Width);
            double bottom_magnify = (imageDestRect.Height / imageSrcrect.Height);
            Pen p = new Pen(new SolidColorBrush(Colors.Blue), 1 * _ScaleFactor);

            Point start = new Point((_StartPoint.X - imageSrcrect.X) * right_magnify, (_StartPoint.Y - imageSrcrect.Y) * bottom_magnify);
            Point end = new Point((_EndPoint.X - imageSrcrect.X) * right_magnify, (_EndPoint.Y - imageSrcrect.Y) * bottom_magnify);

            start.Offset(imageDestRect.X, imageDestRect.Y);
            end.Offset(imageDestRect.X, imageDestRect.Y);

            dc.DrawLine(p, start, end);

            // Shifts both ends back by half of the 6 × scale handle size, so the squares drawn
            // next are centred on the line ends.
            start.Offset(-3 * _ScaleFactor, -3 * _ScaleFactor);
            end.Offset(-3 * _ScaleFactor, -3 * _ScaleFactor);

            dc.DrawRectangle(null, p, new Rect(start, new Size(6 * _ScaleFactor, 6 * _ScaleFactor)));
            dc.DrawRectangle(null, p, new Rect(end, new Size(6 * _ScaleFactor, 6 * _ScaleFactor)));

        }
        #endregion
    }
}
