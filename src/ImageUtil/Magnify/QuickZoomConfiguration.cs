/*
 * Shows the magnifier settings in track bars and check boxes, and copies them back to the shared
 * Configuration only when OK is clicked. The constructor loads each value into its control, and
 * the Scroll handlers keep the value labels in step while a bar is dragged. btnOK_Click copies
 * every control back and sets DialogResult. While symmetry is checked, the width bar drives the
 * height and the height bar is disabled.
 */
using System;
using System.Windows.Forms;

namespace Imaging.Reports.ImageUtil.Magnify
{
    /// <summary>
    /// Edits the magnifier's Configuration. Nothing is written until OK; the lens that opened the
    /// dialog is rebuilt from the settings after it closes, and they are saved with the tool.
    /// </summary>
    public partial class QuickZoomConfiguration : Form
    {
        private Configuration mConfiguration;

        /// <summary>
        /// Each value must lie in its bar's range or setting Value throws
        /// ArgumentOutOfRangeException: zoom times ten 10 to 100, sharpen -1000 to 1000, width and
        /// height 100 to 1000.
        /// </summary>
        public QuickZoomConfiguration(Configuration configuration)
        {
            InitializeComponent();
            mConfiguration = configuration;

            // The zoom bar works in tenths: 15 is a zoom of 1.5.
            tbZoom.Value = (int)Math.Round(mConfiguration.ZoomFactor * 10);
            lblZoom.Text = mConfiguration.ZoomFactor.ToString("0.0");
            tbSharpen.Value = mConfiguration.SharpenFactor;
            lblSharpen.Text = mConfiguration.SharpenFactor.ToString();
            tb_Width.Value = mConfiguration.MagnifierWidth;
            lbl_Width.Text = mConfiguration.MagnifierWidth.ToString();
            tb_Height.Value = mConfiguration.MagnifierHeight;
            lbl_Height.Text = mConfiguration.MagnifierHeight.ToString();
            // Setting Checked raises cb_Symmetry_CheckedChanged, which enables the height bar.
            cb_Symmetry.Checked = mConfiguration.SymmetryChecked;
            cbHideMouseCursor.Checked = mConfiguration.HideMouseCursor;
            cbRememberLastPoint.Checked = mConfiguration.RememberLastPoint;
            cbDoubleBuffered.Checked = mConfiguration.DoubleBuffered;
            cbReflectiveLens.Checked = mConfiguration.RelectiveLens;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Converts back from tenths, so a bar value of 25 gives a ZoomFactor of 2.5.
            mConfiguration.ZoomFactor = tbZoom.Value / 10.0f;
            mConfiguration.SharpenFactor = tbSharpen.Value;
            mConfiguration.MagnifierWidth = tb_Width.Value;
            // With symmetry on, the height comes from the width bar, because tb_Height may still
            // hold an older value if the box was checked after the height was moved.
            if (cb_Symmetry.Checked)
            {
                mConfiguration.MagnifierHeight = tb_Width.Value;
            }
            else
            {
                mConfiguration.MagnifierHeight = tb_Height.Value;
            }
            mConfiguration.SymmetryChecked = cb_Symmetry.Checked;
            mConfiguration.HideMouseCursor = cbHideMouseCursor.Checked;
            mConfiguration.RememberLastPoint = cbRememberLastPoint.Checked;
            mConfiguration.DoubleBuffered = cbDoubleBuffered.Checked;
            mConfiguration.RelectiveLens = cbReflectiveLens.Checked;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is copied back, so the Configuration keeps the values it had when the dialog
            // opened.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void tbZoom_Scroll(object sender, EventArgs e)
        {
            lblZoom.Text = (tbZoom.Value / 10.0f).ToString("0.0");
        }

        private void tbSharpen_Scroll(object sender, EventArgs e)
        {
            lblSharpen.Text = tbSharpen.Value.ToString();
        }

        private void tb_Width_Scroll(object sender, EventArgs e)
        {
            lbl_Width.Text = tb_Width.Value.ToString();
            if (cb_Symmetry.Checked)
            {
                // Setting Value in code does not raise Scroll, so the height label is set here.
                tb_Height.Value = tb_Width.Value;
                lbl_Height.Text = tb_Width.Value.ToString();
            }
        }

        private void tb_Height_Scroll(object sender, EventArgs e)
        {
            lbl_Height.Text = tb_Height.Value.ToString();
        }

        /// <summary>
        /// Unchecking leaves the height bar at its last value, which matches the width only if the
        /// width was dragged while symmetry was on.
        /// </summary>
        private void cb_Symmetry_CheckedChanged(object sender, EventArgs e)
        {
            tb_Height.Enabled = !cb_Symmetry.Checked;
        }
    }
}
