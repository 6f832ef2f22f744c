/*
 * A top-most, resizable, double-buffered tool window that hosts one list view, either an
 * ImageCacheWindow or a PageListWindow, and has no child controls of its own. Each paint stretches
 * the hosted view over the full client area before asking it to draw. Mouse down, up and move
 * events go to the same view with client-area coordinates. When both views are assigned, the image
 * cache takes painting and input; with neither assigned, the form paints only its background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports
{
    public partial class FloatingListHolderDialog : Form
    {
        PageListWindow mPageListWindow = null;
        ImageCacheWindow mImageCacheWindow = null;
        public FloatingListHolderDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigning a view does not repaint the form, so a newly set view shows only at the next
        /// paint.
        /// </summary>
        public PageListWindow PageList
        {
            get { return mPageListWindow; }
            set { mPageListWindow = value; }
        }

        public ImageCacheWindow ImageCache
        {
            get { return mImageCacheWindow; }
            set { mImageCacheWindow = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (mImageCacheWindow != null)
            {
                // Position and size are reset on every paint, so the hosted view always matches
                // the current client size without tracking resizes itself.
                mImageCacheWindow.X = 0;
                mImageCacheWindow.Y = 0;
                mImageCacheWindow.Width = ClientRectangle.Width;
                mImageCacheWindow.Height = ClientRectangle.Height;

                mImageCacheWindow.Draw(e.Graphics);
            }
            else if (mPageListWindow != null)
            {
                mPageListWindow.X = 0;
                mPageListWindow.Y = 0;
                mPageListWindow.Width = ClientRectangle.Width;
                mPageListWindow.Height = ClientRectangle.Height;

                mPageListWindow.Draw(e.Graphics);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Forces a full repaint so the view is drawn again at the new size; otherwise only the
            // newly exposed strips of the form would be redrawn.
            Invalidate();
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (mImageCacheWindow != null)
            {
                mImageCacheWindow.OnMouseDown(e.Location);
            }
            else if (mPageListWindow != null)
            {
                mPageListWindow.OnMouseDown(e.Location);
            }
        }


        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (mImageCacheWindow != null)
            {
                mImageCacheWindow.OnMouseUp(e.Location);
            }
            else if (mPageListWindow != null)
            {
                mPageListWindow.OnMouseUp(e.Location);
            }
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (mImageCacheWindow != null)
            {
                mImageCacheWindow.OnMouseMove(e.Location);
            }
            else if (mPageListWindow != null)
            {
                mPageListWindow.OnMouseMove(e.Location);
            }
        }
    }
}
