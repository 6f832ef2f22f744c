using System.Windows.Forms;

namespace Imaging.Reports
{
    /// <summary>
    /// The cursor shown while ReportControl waits for the click that places a new object: a text
    /// cursor for labels, a cross for images, clusters, measurements and shapes. Never null for a
    /// Draw type, since ReportControl treats a non-null add-item cursor as "adding".
    /// </summary>
    public static class CursorManager
    {
        public static Cursor GetCustomCursor(ReportCursorType cursorType)
        {
            switch (cursorType)
            {
                case ReportCursorType.DrawLabel:
                case ReportCursorType.DrawAnnotationLabel:
                    return Cursors.IBeam;
                case ReportCursorType.DrawImage:
                case ReportCursorType.DrawImageCluster:
                case ReportCursorType.DrawMeasurements:
                case ReportCursorType.DrawLine:
                case ReportCursorType.DrawArrow:
                case ReportCursorType.DrawRectangle:
                case ReportCursorType.DrawEllipse:
                    return Cursors.Cross;
                default:
                    return Cursors.Default;
            }
        }
    }
}
