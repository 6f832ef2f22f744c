/*
 * Tracks a rubber-band rectangle while the mouse is dragged. StartMarkup fixes the anchor point,
 * each UpdateMarkup rebuilds the rectangle between the anchor and the pointer and returns the area
 * to repaint, and StopMarkup applies the last point and ends the drag. DrawMarkup paints the
 * outline only while a drag is active, but MarkupRect keeps the final rectangle afterwards.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Imaging.Reports
{
    class DragMarkupRectangle
    {
        Rectangle mMarkupRect = new Rectangle(0, 0, 0, 0);
        Rectangle mPrevMarkupRect;
        Point mStartPoint = new Point(0, 0);
        bool mDragging = false;

        public Rectangle MarkupRect
        {
            get
            {
                return mMarkupRect;
            }
        }

        public void DrawMarkup(Graphics g)
        {
            if (mDragging == true)
            {
                g.DrawRectangle(Pens.DarkGray, mMarkupRect);
            }
        }

        public void StartMarkup(int x, int y)
        {
            mStartPoint = new Point(x, y);
            mMarkupRect = new Rectangle(x, y, 0, 0);
            mPrevMarkupRect = new Rectangle(x, y, 0, 0);
            mDragging = true;
        }


        public void StopMarkup(int x, int y)
        {
            // This has to run before mDragging is cleared, because UpdateMarkup returns at once
            // when no drag is active. The region it returns is dropped here.
            UpdateMarkup(x, y);
            mDragging = false;
        }

        // returns the invalidated region
        public Region UpdateMarkup(int x, int y)
        {
            if (mDragging == false)
            {
                return null;
            }

            mPrevMarkupRect = new Rectangle(mMarkupRect.Left, mMarkupRect.Top, mMarkupRect.Width, mMarkupRect.Height);
            int tlY;
            int brY;
            int tlX;
            int brX;

            // The anchor can be any corner, so each axis is ordered separately. For example,
            // anchor (50,50) and pointer (30,80) give X 30, Y 50, width 20 and height 30.
            if (x < mStartPoint.X)
            {
                tlX = x;
                brX = mStartPoint.X;
            }
            else
            {
                tlX = mStartPoint.X;
                brX = x;
            }
            if (y < mStartPoint.Y)
            {
                tlY = y;
                brY = mStartPoint.Y;
            }
            else
            {
                tlY = mStartPoint.Y;
                brY = y;
            }

            mMarkupRect = new Rectangle(tlX, tlY, brX - tlX, brY - tlY);
            Rectangle curInvalid = mMarkupRect;
            // The old and new rectangles are both grown by 20 pixels on each side, so
            // (30,50,20,30) becomes (10,30,60,70). Repainting their union erases the previous
            // outline and shows the new one.
            curInvalid.Inflate(20, 20);
            Rectangle prevInvalid = mPrevMarkupRect;
            prevInvalid.Inflate(20, 20);
            Region reg = new Region(curInvalid);


            reg.Union(prevInvalid);
            return reg;
        }
    }
}
