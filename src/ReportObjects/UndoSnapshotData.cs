// The undo snapshots of the report objects: the common base that UndoRedoActionManager fills with
// the object's page, bounds and line, and the per-type data that each object's SaveSnapshot adds.
using System.Drawing;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Base of every undo snapshot. It is a class, not an interface, because the snapshots of the
    /// objects inherit ParentPage from it. Each object's SaveSnapshot sets ParentPage and its own
    /// data; the manager adds the object itself and its bounds, which no object stores.
    /// </summary>
    public abstract class IUndoSnapshotData
    {
        private ReportPage _ParentPage = null;

        /// <summary>
        /// The page the object was on when the snapshot was taken.
        /// </summary>
        public ReportPage ParentPage
        {
            get { return _ParentPage; }
            set { _ParentPage = value; }
        }

        /// <summary>
        /// The object the snapshot was taken of.
        /// </summary>
        internal ReportObjectBase ReportObject { get; set; }

        /// <summary>
        /// True when the snapshot was taken as the object was added to its page, so undoing it
        /// takes the object off the page again.
        /// </summary>
        internal bool IsNewObject { get; set; }

        internal RectangleF Bounds { get; set; }
        internal PointF StartPoint { get; set; }
        internal PointF EndPoint { get; set; }
        internal int Z { get; set; }
        internal float LineWidth { get; set; }
        internal Color LineColor { get; set; }
        internal ReportShapeLineStyle LineStyle { get; set; }
    }

    /// <summary>
    /// A group only records its page.
    /// </summary>
    public class GroupSnapshotData : IUndoSnapshotData
    {
    }

    /// <summary>
    /// A measurements list only records its page.
    /// </summary>
    public class MeasurementSnapshotData : IUndoSnapshotData
    {
    }

    /// <summary>
    /// The text and appearance of a label.
    /// </summary>
    public class LabelSnapShotData : IUndoSnapshotData
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color Color { get; set; }
        public HAlign HorizAlign { get; set; }
        public VAlign VertAlign { get; set; }
        public bool ShowBorder { get; set; }
        public Color BorderColor { get; set; }
        public float BorderThickness { get; set; }
        public bool ShowBackground { get; set; }
        public Color BackgroundColor { get; set; }
    }

    /// <summary>
    /// The kind of a shape and its arrow head; line width, colour and style are in the common part.
    /// </summary>
    public class ShapeSnapshotData : IUndoSnapshotData
    {
        public ReportShapeType ShapeType { get; set; }
        public float HeadWidth { get; set; }
        public float HeadLength { get; set; }
        public bool FilledHead { get; set; }
    }
}
