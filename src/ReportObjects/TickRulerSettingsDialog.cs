/*
 * Edits a TickRulerSettings object in a modal-style form. The constructor loads every setting into
 * the controls and takes the title from the location. Until OK, chosen colours live only on the
 * colour buttons and the chosen font lives in _NumberFont. Only btnOK_Click writes them back into
 * the settings object it was given, and it also marks the owner's target page changed. Cancel
 * leaves the settings untouched.
 */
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

        /// <summary>
        /// settings is changed in place on OK. owner must expose a Target with a Parent, because OK
        /// dereferences both.
        /// </summary>
        public TickRulerSettingsDialog(TickRulerSettings settings, TickRulerLocation location, ReportImagePropDialog owner)
        {
            InitializeComponent();

            _Settings = settings;
            _Owner = owner;
            this.Text = location.ToString() + " Ruler Settings";

            cbDrawOutside.Checked = settings.DrawOutside;
            // The spin boxes are clamped so that a stored value outside their range cannot throw.
            numStart.Value = PropDialogHelper.Clamp(numStart, settings.Start);
            numSmallTick.Value = PropDialogHelper.Clamp(numSmallTick, settings.SmallTick);
            numLargeTick.Value = PropDialogHelper.Clamp(numLargeTick, settings.LargeTick);
            numSmallTickSize.Value = PropDialogHelper.Clamp(numSmallTickSize, settings.SmallTickSize);
            numLargeTickSize.Value = PropDialogHelper.Clamp(numLargeTickSize, settings.LargeTickSize);
            numNumberingInterval.Value = PropDialogHelper.Clamp(numNumberingInterval, settings.NumberingInterval);
            numLineWidth.Value = PropDialogHelper.Clamp(numLineWidth, (decimal)settings.LineWidth);
            btnTickColor.BackColor = settings.TickColor;
            btnNumberColor.BackColor = settings.NumberColor;
            // settings.NumberFont must not be null, because SetNumberFont reads its Name and Size.
            SetNumberFont(settings.NumberFont);
        }

        private void SetNumberFont(Font font)
        {
            _NumberFont = font;
            lblFont.Text = font.Name + ", " + font.Size.ToString("0.#");
        }

        /// <summary>
        /// Shared by both colour buttons. The result of PickColor is ignored, since OK reads the
        /// colours from the buttons anyway.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            PropDialogHelper.PickColor(this, (Button)sender);
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            Font font = PropDialogHelper.PickFont(this, _NumberFont);
            // A null result from the font picker keeps the previous font.
            if (font != null)
                SetNumberFont(font);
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
            // The page is marked changed on every OK, even when no value differs.
            _Owner.Target.Parent.IsDirty = true;

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is copied back, so the settings keep their earlier values.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
