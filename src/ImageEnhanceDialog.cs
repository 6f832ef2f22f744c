/*
 * Lets the user adjust brightness, contrast, saturation, gamma and sharpness for the selected
 * image objects of a ReportControl. ReportControl must be set before the form loads, because Load,
 * Reset and every update read the selection from it. Trackbar scrolls and the sharpness buttons
 * only raise a dirty flag. A 10 ms timer started in Load polls that flag and calls
 * UpdateEnhancements, which builds one settings object from the controls, assigns it to every
 * selected ReportImage and ReportImageCluster, and redraws the parent. Done and closing both stop
 * the timer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Imaging.Reports.ReportObjects;
using Imaging.Reports.GraphicsUtil;
using Leadtools.ImageProcessing;

namespace Imaging.Reports
{
    public partial class ImageEnhanceDialog : Form
    {
        private ReportControl _Parent;
        /// <summary>
        /// Set by any control change and cleared by UpdateEnhancements, so several scroll events
        /// between ticks cost only one update.
        /// </summary>
        private bool _HasChanged = false;
        private bool _Updating = false;
        /// <summary>
        /// Sharpness in tenths of a percent, kept from 0 to 1000 by the plus and minus buttons, so
        /// 50 shows as "5%".
        /// </summary>
        private int _Sharpness = 0;
               
        private Timer _ChangeTimer = new Timer();

        public ImageEnhanceDialog()
        {
            InitializeComponent();
        }

        public ReportControl ReportControl
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            foreach (ReportObjectBase rb in _Parent.GetSelectedObjects())
            {
                // The exact type is compared, so subclasses of ReportImage or ReportImageCluster
                // are not matched.
                if (rb.GetType() == typeof(ReportImage))
                {
                    ((ReportImage)rb).EnhanceSettings = new ImageEnhanceSettings();
                }

                if (rb.GetType() == typeof(ReportImageCluster))
                {
                    ((ReportImageCluster)rb).EnhanceSettings = new ImageEnhanceSettings();
                }
            }

            // These match the ImageEnhanceSettings defaults. Setting Value in code does not raise
            // Scroll, so no timer update follows; the objects were already given fresh defaults
            // above.
            trkBrightness.Value = 100;
            trkContrast.Value = 100;
            trkGamma.Value = 200;
            trkSaturation.Value = 100;
            _Sharpness = 0;
            lblSharpen.Text = "0%";

            _Parent.Invalidate();
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            _ChangeTimer.Enabled = false;
            this.Close();
        }

        private void trkBrightness_Scroll(object sender, EventArgs e)
        {
            _HasChanged = true;
        }

        private void trkContrast_Scroll(object sender, EventArgs e)
        {
            _HasChanged = true;
        }

        private void trkSaturation_Scroll(object sender, EventArgs e)
        {
            _HasChanged = true;
        }

        private void trkGamma_Scroll(object sender, EventArgs e)
        {
            _HasChanged = true;
        }

        private void trkSharpen_ValueChanged(object sender, EventArgs e)
        {
            _HasChanged = true;
        }
     
        private void UpdateEnhancements()
        {
            // Re-entry guard: a nested call while an update is running returns at once.
            if (_Updating) return;
            _Updating = true;
            _HasChanged = false;
            // A single instance is shared by all selected objects, so they all show the same
            // settings.
            ImageEnhanceSettings ims = new ImageEnhanceSettings();

            ims.Brightness = trkBrightness.Value;
            ims.Contrast = trkContrast.Value;
            ims.Saturation = trkSaturation.Value;
            ims.Gamma = trkGamma.Value;
            ims.Sharpen = _Sharpness;
                        
            // Builds the ImageAttributes from the values just copied; without it, Attributes would
            // stay null on the assigned settings.
            ims.CreateMatrix();

            foreach (ReportObjectBase rb in _Parent.GetSelectedObjects())
            {
                if (rb.GetType() == typeof(ReportImage))
                {
                    ((ReportImage)rb).EnhanceSettings = ims;
                }

                if (rb.GetType() == typeof(ReportImageCluster))
                {
                    ((ReportImageCluster)rb).EnhanceSettings = ims;
                }
            }

            _Parent.Invalidate();
            _Updating = false;
        }

        /// <summary>
        /// Multiplies two 5x5 matrices, giving newMx[i][j] = sum over k of mx2[i][k] * mx1[k][j],
        /// so the result is mx2 times mx1. Column j of mx1 is copied into col once and reused for
        /// every row. With mx1 the identity, the result equals mx2.
        /// </summary>
        private float[][] MultiplyMx(float[][] mx1, float[][] mx2)
        {
            float[][] newMx = new float[5][];
            int y;
            for (y = 0; y < 5; y++)
                newMx[y] = new float[5];

            int size = 5;
            float[] col = new float[5];

            for (int j = 0; j < 5; j++)
            {
                for (int k = 0; k < 5; k++)
                {
                    col[k] = mx1[k][j];
                }

                for (int i = 0; i < 5; i++)
                {
                    float[] row = mx2[i];
                    float total = 0;

                    for (int k = 0; k < size; k++)
                    {
                        total += row[k] * col[k];
                    }
                    newMx[i][j] = total;
                }
            }
            return newMx;
        }

        private void ImageEnhanceDialog_Load(object sender, EventArgs e)
        {
            ImageEnhanceSettings ims = new ImageEnhanceSettings();
            // The loop stops at the first ReportImage. A ReportImageCluster only supplies values
            // until a later ReportImage replaces them. With no match, the defaults are shown.
            foreach (ReportObjectBase rb in _Parent.GetSelectedObjects())
            {
                if (rb.GetType() == typeof(ReportImage))
                {
                    ims = ((ReportImage)rb).EnhanceSettings;
                    break;
                }

                if (rb.GetType() == typeof(ReportImageCluster))
                {
                    ims = ((ReportImageCluster)rb).EnhanceSettings;
                }
            }

            // TrackBar.Value throws outside its range, so stored values must lie within 0 to 200,
            // or 0 to 300 for gamma.
            trkBrightness.Value = ims.Brightness;
            trkContrast.Value = ims.Contrast;
            trkSaturation.Value = ims.Saturation;
            trkGamma.Value = ims.Gamma;

            _Sharpness = ims.Sharpen;
            // Integer division turns tenths into whole percent, e.g. 250 becomes "25%".
            lblSharpen.Text = (_Sharpness / 10).ToString("N0") + "%";
            
            _ChangeTimer.Tick += new EventHandler(mChangeTimer_Tick);
            // Polling every 10 ms keeps the preview close to the trackbar while limiting rebuilds
            // to one per tick.
            _ChangeTimer.Interval = 10;
            _ChangeTimer.Enabled = true;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            _ChangeTimer.Enabled = false;
            base.OnClosing(e);
        }

        void mChangeTimer_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread, so it never overlaps a control event handler.
            if (_HasChanged) UpdateEnhancements();
        }

        private void trkSharpen_Scroll(object sender, EventArgs e)
        {
        }

        private void btnSharpnessReduce_Click(object sender, EventArgs e)
        {
            _Sharpness -= 50;
            // Clamped at 0. Each click moves 5%, e.g. 30 becomes -20 and then 0.
            if (_Sharpness < 0) _Sharpness = 0;
            lblSharpen.Text = (_Sharpness / 10).ToString("N0") + "%";
            _HasChanged = true;
        }

        private void btnSharpnessIncrease_Click(object sender, EventArgs e)
        {
            _Sharpness += 50;
            // Upper limit of 1000 tenths, shown as "100%".
            if (_Sharpness > (100 * 10)) _Sharpness = (100 * 10);
            lblSharpen.Text = (_Sharpness / 10).ToString("N0") + "%";
            _HasChanged = true;
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // The help file path is built from the "SYS" entry of the Environment ini section.
            String path = ZalneDor.GetIniString("Environment", "SYS") + @"\misario.chm";
            Help.ShowHelp( this, path,  HelpNavigator.Topic,  "LanriRix_Help/3DReports/Enhancing_Images.htm");
            // Marking the event handled stops the request from being passed on to parent controls.
            hevent.Handled = true;
            base.OnHelpRequested(hevent);
            base.OnHelpRequested(hevent);
        }
    }
}
