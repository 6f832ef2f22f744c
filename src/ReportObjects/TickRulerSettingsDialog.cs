using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Edits the look of one tick ruler of an image. Whether the ruler is shown stays with the
    /// check box in the image's properties; OK writes the rest into the ruler's settings and marks
    /// the image's page changed.
    /// </summary>
    public partial class TickRulerSettingsDialog : Form
    {
        private TickRulerSettings _Settings;
        private ReportImagePropDialog _Owner;
        private Font _NumberFont;

        public TickRulerSettingsDialog(TickRulerSettings settings, TickRulerLocation location, ReportImagePropDialog owner)
        {
            InitializeComponent();

            _Settings = settings;
            _Owner = owner;
            this.Text = location.ToString() + " Ruler Settings";

            cbDrawOutside.Checked = settings.DrawOutside;
            // The spin boxes are clamped so that a stored value outside their range cannot throw.
            numStart.Value = Clamp(numStart, settings.Start);
            numSmallTick.Value = Clamp(numSmallTick, settings.SmallTick);
            numLargeTick.Value = Clamp(numLargeTick, settings.LargeTick);
            numSmallTickSize.Value = Clamp(numSmallTickSize, settings.SmallTickSize);
            numLargeTickSize.Value = Clamp(numLargeTickSize, settings.LargeTickSize);
            numNumberingInterval.Value = Clamp(numNumberingInterval, settings.NumberingInterval);
            numLineWidth.Value = Clamp(numLineWidth, (decimal)settings.LineWidth);
            btnTickColor.BackColor = settings.TickColor;
            btnNumberColor.BackColor = settings.NumberColor;
            SetNumberFont(settings.NumberFont);
        }

        private static decimal Clamp(NumericUpDown num, decimal value)
        {
            return Math.Max(num.Minimum, Math.Min(num.Maximum, value));
        }

        private void SetNumberFont(Font font)
        {
            _NumberFont = font;
            lblFont.Text = font.Name + ", " + font.Size.ToString("0.#");
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            ColorDialog colorDlg = new ColorDialog();
            colorDlg.Color = btn.BackColor;
            if (colorDlg.ShowDialog(this) == DialogResult.OK)
                btn.BackColor = colorDlg.Color;
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            FontDialog fontDlg = new FontDialog();
            fontDlg.Font = _NumberFont;
            try
            {
                if (fontDlg.ShowDialog(this) == DialogResult.OK)
                    SetNumberFont(fontDlg.Font);
            }
            catch (ArgumentException)
            {
                MessageBox.Show(this, "The selected font is not supported by the rendering system. Please select a different font.", "Font not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _Settings.DrawOutside = cbDrawOutside.Checked;
            _Settings.Start = (int)numStart.Value;
            _Settings.SmallTick = (int)numSmallTick.Value;
            _Settings.LargeTick = (int)numLargeTick.Value;
            _Settings.SmallTickSize = (int)numSmallTickSize.Value;
            _Settings.LargeTickSize = (int)numLargeTickSize.Value;
            _Settings.NumberingInterval = (int)numNumberingInterval.Value;
            _Settings.LineWidth = (float)numLineWidth.Value;
            _Settings.TickColor = btnTickColor.BackColor;
            _Settings.NumberColor = btnNumberColor.BackColor;
            _Settings.NumberFont = _NumberFont;
            _Owner.Target.Parent.IsDirty = true;

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
