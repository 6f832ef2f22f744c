/*
 * Defines a report object that stores a divider line's colour and pixel width alongside the
 * position, size, stacking and lock settings it inherits, and can clone itself with all of those
 * values.
 */
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Drawing2D;

using Imaging.Ceph;

namespace Imaging.Reports.ReportObjects
{
    public class ReportDividerLine : ReportObjectBase
    {
        private Color mColor = Color.Black;
        public Color Color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        private int mPxWidth = 1;
        public int LineWidth
        {
            get { return mPxWidth; }
            set { mPxWidth = value; }
        }

        /// <summary>
        /// Builds a separate instance field by field, so edits to the copy leave the source
        /// untouched; any property added to this class must also be set here or copies will lose
        /// it.
        /// </summary>
        public override ReportObjectBase MakeCopy()
        {
            return new ReportDividerLine()
            {
                X = this.X,
                Y = this.Y,
                Z = this.Z,

                Width = this.Width,
                Height = this.Height,

                Locked = this.Locked,

                Color = this.Color,
                LineWidth = this.LineWidth
            };
        }

        public override void Draw(Graphics g, Point DPI, bool toPrinter)
        {

        }

        internal override ContextMenu GetContextMenu(PageUnit unit)
        {
            return null;
        }

        internal override void ShowProperties()
        {

        }
    }
}
