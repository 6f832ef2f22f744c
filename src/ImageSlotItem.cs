/*
 * Represents one slot of a page layout and paints it. The slot is identified by a code string
 * whose first two characters give Type and View. It can be marked filled, carry an image and a
 * title, and be selected. Draw paints a framed tile into the given rectangle, then either the
 * image scaled to fit or, for a filled slot with no image shown, a translucent red fill, and last
 * the title along the bottom edge.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports
{
    class ImageSlotItem   // one (dragable) in the page layout
    {
        bool mFilled = false;
        Image mImage = null;   // when avai
        bool mSelected = false;
        string mImageCode = "";
        string mImageTitle = "";

        public ImageSlotItem(string code, bool filled)
        {
            mImageCode = code;
            mFilled = filled;
        }

        public bool Filled
        {
            get { return mFilled; }
            set { mFilled = value; }
        }

        public Image MisarioImage
        {
            get { return mImage; }
            set { mImage = value; }
        }

        public string Title
        {
            get { return mImageTitle; }
            set { mImageTitle = value; }
        }

        public bool Selected
        {
            get
            {
                return mSelected;
            }
            set
            {
                mSelected = value;
            }
        }

        /// <summary>
        /// Reads the first character of the code as a digit, and a non-digit gives 0. A code
        /// shorter than one character makes Substring throw.
        /// </summary>
        public int Type
        {
            get
            {
                int res = 0;
                int.TryParse(mImageCode.Substring(0, 1), out res);
                return res;
            }
        }

        /// <summary>
        /// Reads the second character as a digit in the same way, so codes need at least two
        /// characters. For example, "37" gives Type 3 and View 7.
        /// </summary>
        public int View
        {
            get
            {
                int res = 0;
                int.TryParse(mImageCode.Substring(1, 1), out res);
                return res;
            }
        }

        public void Draw(Graphics g, Rectangle rect, bool showImages)
        {
            // rect is a struct copy, so these insets do not change the caller's rectangle: 1 pixel
            // for the frame, then 2 more for the content.
            rect.Inflate(-1, -1);
            g.FillRectangle(Brushes.WhiteSmoke, rect);

            
            if (mSelected == true)
            {
                ControlPaint.DrawBorder(g, rect,  Color.Blue, ButtonBorderStyle.Solid);
            }
            else
            {
                ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Raised);
            }
            rect.Inflate(-2, -2);

            if (showImages == true && mImage != null)
            {
                // Fits the image inside the content area and keeps its aspect ratio. For example,
                // a 400x200 image (ratio 2.0) in a 100x100 area (ratio 1.0) takes the else branch,
                // gets height 50 and is centered 25 pixels down.
                float aPropX = (float)mImage.Width / (float)mImage.Height;
                Rectangle destRect = Rectangle.Empty;

                if (aPropX <= (float)rect.Width / (float)rect.Height)
                {
                    // taller than the area, in proportion
                    int recsWid = (int)(rect.Height * aPropX);
                    int offX = (rect.Width - recsWid) / 2;
                    destRect = new Rectangle(rect.Left + offX, rect.Top, recsWid, rect.Height);
                }
                else
                {
                    // wider than the area, in proportion
                    int recsHeight = (int)(rect.Width / aPropX);
                    int offY = (rect.Height - recsHeight) / 2;
                    destRect = new Rectangle(rect.Left, rect.Top + offY, rect.Width, recsHeight);
                }

                g.DrawImage(mImage, destRect);
            }
            else if (mFilled == true)
            {
                // An alpha of 100 out of 255 lets the tile background show through the red.
                Color ctr = Color.FromArgb(100, Color.Red);
                SolidBrush br = new SolidBrush(ctr);
                g.FillRectangle(br, rect);
            }

            if (mImageTitle != "")
            {
                Font titleFont = new Font("Verdana", 6.5f);
                SizeF titleSz = g.MeasureString(mImageTitle, titleFont);

                RectangleF actTitleRect;
                // A title wider than the slot gets a band two text lines tall, and DrawString
                // wraps it inside that band. Text that needs more lines is not given more room.
                if (titleSz.Width > rect.Width)
                {
                    actTitleRect = new RectangleF(rect.Left, rect.Bottom - titleSz.Height * 2, rect.Width, titleSz.Height * 2);
                }
                else
                {
                    actTitleRect = new RectangleF(rect.Left, rect.Bottom - titleSz.Height, rect.Width, titleSz.Height);
                }
                // The translucent silver band is drawn only behind titles that sit over an image,
                // so the text stays readable against it.
                if (showImages == true && mImage != null)
                {
                    Color paintColor = Color.FromArgb(150, Color.Silver);
                    SolidBrush sb = new SolidBrush(paintColor);
                    g.FillRectangle(sb, actTitleRect);
                }       

                g.DrawString(mImageTitle, titleFont, Brushes.Black, actTitleRect);
            }
        }



    }
}
