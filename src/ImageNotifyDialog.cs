/*
 * Shows a borderless, topmost popup with a vertical stack of image thumbnails that fades in and
 * then out. AddImage grows the form by 110 px per image, and OnPaint fits each image into a 100 px
 * box keeping its aspect ratio. Fade starts a 50 ms timer that raises opacity in 0.05 steps to 1,
 * then lowers it to 0 and closes the form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports
{
    public partial class ImageNotifyDialog : Form
    {
        private ArrayList mImages = new ArrayList();
        private Timer mFadeTimer = new Timer();

        private bool mFadeIn = true;


        public ImageNotifyDialog()
        {
            InitializeComponent();
            // The form starts fully transparent, so it stays invisible until Fade runs.
            Opacity = 0.00;
        }

        public void AddImage(Image img)
        {
            mImages.Add(img);
            this.Height = mImages.Count * 110;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);           

            Pen pen = new Pen(Brushes.White, 5);
            // White pixels become see-through because the designer sets TransparencyKey to White.
            e.Graphics.DrawRectangle(Pens.White, new Rectangle(0, 0, this.Width, this.Height));

            int ypos = 10;
            for (int i = 0; i < mImages.Count; i++)
            {
                Image img = (Image)mImages[i];
                Rectangle rcTarget;
                Rectangle rcSource = new Rectangle(0, 0, img.Width, img.Height);
                
                // Landscape example: 200x100 gives a scale of 0.5 and a 100x50 target, centred
                // across the form and 25 px down in its slot, and ypos advances by 60. Portrait:
                // 100x200 gives a 50x100 target and ypos advances by 110.
                if (img.Width > img.Height)
                {
                    float scale = (float)img.Height/(float)img.Width;
                    int height = (int)(100 * scale);
                    rcTarget = new Rectangle((this.Width - 100)/2, ypos + (100-height)/2, 100, height);
                }
                else
                {
                    float scale = (float)img.Width/(float)img.Height;
                    int width = (int)(100 * scale);
                    rcTarget = new Rectangle((this.Width - width)/2, ypos, width, 100);
                }
                
                e.Graphics.DrawImage(img, rcTarget, rcSource, GraphicsUnit.Pixel);
                ypos += rcTarget.Height + 10;
            }
        }

        public void Fade()
        {
            mFadeTimer = new Timer();
            mFadeTimer.Interval = 50;
            mFadeTimer.Tick += new EventHandler(mFadeTimer_Tick);
            mFadeTimer.Enabled = true;
        }

        void mFadeTimer_Tick(object sender, EventArgs e)
        {
            double op = Opacity;
            if (mFadeIn)
            {
                // Opacity can stop just short of 1.0 after repeated additions of 0.05, so the >=
                // test hands over to fading out on the tick after it reaches 1.0. Each direction
                // takes about 20 ticks, roughly a second.
                if (op >= 1.00) mFadeIn = false;
                else
                    Opacity = op + 0.05;
            }
            else
            {                
                op -= 0.05;

                if (op <= 0.00)
                {
                    Opacity = 0.00;
                    mFadeTimer.Enabled = false;
                    // The form closes once fully transparent, which ends the popup.
                    this.Close();
                }
                else
                {
                    Opacity = op;
                }
            }
                
            this.Invalidate();
        }
    }
}
