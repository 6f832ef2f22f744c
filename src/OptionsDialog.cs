/*
 * Loads the report options from OptionsContainer into the controls when the form loads, pushes
 * every setting back after each user edit, and writes them all a final time when the form closes.
 * Every change handler routes through UpdateParent, which rewrites all settings at once and
 * repaints the report control set through SetParent. The mLoading flag is shared state: it stays
 * true while Load fills the controls, so the change events that filling fires do not store
 * half-loaded values. The three state-save checkboxes form an enable chain: saving state, then the
 * image cache ribbon, then 2D images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Leadtools;
using Leadtools.Codecs;

namespace Imaging.Reports
{
    public partial class OptionsDialog : Form
    {
        // the report control that we will update when the options become modified
        ReportControl mParent;
        // flag to see if we are still loading the form's data before displaying on screen
        bool mLoading;

        #region Initialization Functions
        public OptionsDialog()
        {
            // The designer sets default values such as Checked and Value before attaching each
            // change handler, so building the controls does not trigger UpdateParent.
            InitializeComponent();
        }

        private void OptionsDialog_Load(object sender, EventArgs e)
        {
            // Each Checked or Value assignment below fires its handler. Without this flag, setting
            // cbShowOnAdd would store every control, including cbShowImgTitles, which still holds
            // its designer default, over the saved value.
            mLoading = true; // flag that we are loading data and if is true, then we wont update the parent's controls
            string FontName;
            float FontSize;
            // These starting values are never read, because out parameters must be assigned by the
            // called method.
            Color clrTitle = Color.White, clrOffset = Color.Black;
            bool bUseOffset = true;

            // General settings
            cbShowOnAdd.Checked = OptionsContainer.GetShowDialogOnAdd();
            cbShowImgTitles.Checked = OptionsContainer.GetDefaultImageTitles();
            cbShowImgScale.Checked = OptionsContainer.GetDefaultScaleLabels();
            cbSinglePageNumbers.Checked = OptionsContainer.GetDrawSinglePageNumbers();
            cbSaveState.Checked = OptionsContainer.IsSaveStateOnExit;
            cbIncludeCacheOnStateSave.Checked = OptionsContainer.IsSaveStateIncludeImageCache;
            cbInclude2DOnStateSave.Checked = OptionsContainer.IsSaveStateInclude2DImages;

            // See if we should enable these
            if (cbSaveState.Checked == false)
            {
                cbIncludeCacheOnStateSave.Enabled = false;
                cbInclude2DOnStateSave.Enabled = false;
            }
            else
            {
                cbIncludeCacheOnStateSave.Enabled = true;
                if (cbIncludeCacheOnStateSave.Checked == false)
                    cbInclude2DOnStateSave.Enabled = false;
                else
                    cbInclude2DOnStateSave.Enabled = true;
            }

            //Font
            OptionsContainer.GetImageTitleFont(out FontName, out FontSize, out clrTitle, out bUseOffset, out clrOffset);
            lblFont.Text = FontName;
            // The stored size must lie between the box's Minimum 5 and Maximum 20, because
            // NumericUpDown rejects out-of-range values with an exception.
            numImgTitleFontSize.Value = (decimal)FontSize;
            imgTitleColor.BackColor = clrTitle;
            imgTitleOffset.BackColor = clrOffset;
            cbImgTitleOffsetClr.Checked = bUseOffset;

            OptionsContainer.GetImage11Font(out FontName, out FontSize, out clrTitle, out bUseOffset, out clrOffset);
            lbl11Font.Text = FontName;
            numImg11FontSize.Value = (decimal)FontSize;
            img11Clr.BackColor = clrTitle;
            img11Offset.BackColor = clrOffset;
            cbImg11OffsetClr.Checked = bUseOffset;

            // Cleared only after every control holds its stored value, so later user edits are
            // written through UpdateParent.
            mLoading = false;
        }

        /// <summary>
        /// Stores every control value whatever way the form is closed, including the title bar.
        /// Unlike UpdateParent, it does not repaint the report control.
        /// </summary>
        private void OptionsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            OptionsContainer.IsSaveStateOnExit = cbSaveState.Checked;
            OptionsContainer.IsSaveStateIncludeImageCache = cbIncludeCacheOnStateSave.Checked;
            OptionsContainer.IsSaveStateInclude2DImages = cbInclude2DOnStateSave.Checked;
            OptionsContainer.SetShowDialogOnAdd(cbShowOnAdd.Checked);
            OptionsContainer.SetDefaultImageTitles(cbShowImgTitles.Checked);
            OptionsContainer.SetDefaultScaleLabels(cbShowImgScale.Checked);
            OptionsContainer.SetDrawSinglePageNumbers(cbSinglePageNumbers.Checked);
            OptionsContainer.SetImageTitleFont(lblFont.Text, (float)numImgTitleFontSize.Value, imgTitleColor.BackColor, cbImgTitleOffsetClr.Checked, imgTitleOffset.BackColor);
            OptionsContainer.SetImage11Font(lbl11Font.Text, (float)numImg11FontSize.Value, img11Clr.BackColor, cbImg11OffsetClr.Checked, img11Offset.BackColor);
        }
        #endregion

        #region Method
        // to set the report control dialog
        public void SetParent(ReportControl ctrl)
        {
            // May stay unset; UpdateParent then stores settings without repainting anything.
            mParent = ctrl;
        }

        // update the controls of the parent if we aren't loading - update the fonts
        private void UpdateParent()
        {
            // Writes every setting rather than only the one that changed, so each handler can call
            // it with no arguments. Changing Enabled below does not raise CheckedChanged, so this
            // does not re-enter itself.
            if (!mLoading)
            {
                // General settings
                OptionsContainer.IsSaveStateOnExit = cbSaveState.Checked;
                OptionsContainer.IsSaveStateIncludeImageCache = cbIncludeCacheOnStateSave.Checked;
                OptionsContainer.IsSaveStateInclude2DImages = cbInclude2DOnStateSave.Checked;

                // See if we should enable these
                if (cbSaveState.Checked == false)
                {
                    cbIncludeCacheOnStateSave.Enabled = false;
                    cbInclude2DOnStateSave.Enabled = false;
                }
                else
                {
                    cbIncludeCacheOnStateSave.Enabled = true;
                    if (cbIncludeCacheOnStateSave.Checked == false)
                        cbInclude2DOnStateSave.Enabled = false;
                    else
                        cbInclude2DOnStateSave.Enabled = true;
                }

                OptionsContainer.SetShowDialogOnAdd(cbShowOnAdd.Checked);
                OptionsContainer.SetDefaultImageTitles(cbShowImgTitles.Checked);
                OptionsContainer.SetDefaultScaleLabels(cbShowImgScale.Checked);
                OptionsContainer.SetDrawSinglePageNumbers(cbSinglePageNumbers.Checked);
                OptionsContainer.SetImageTitleFont(lblFont.Text, (float)numImgTitleFontSize.Value, imgTitleColor.BackColor, cbImgTitleOffsetClr.Checked, imgTitleOffset.BackColor);
                OptionsContainer.SetImage11Font(lbl11Font.Text, (float)numImg11FontSize.Value, img11Clr.BackColor, cbImg11OffsetClr.Checked, img11Offset.BackColor);

                // Invalidate asks for a repaint, so the report control redraws with the new fonts,
                // colors and flags.
                if (mParent != null)
                    mParent.Invalidate();
            }
        }
        #endregion

        #region Event Handlers
        private void imgTitleColor_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog colorDlg = new ColorDialog();
            // Only OK changes the swatch and stores it; Cancel leaves the current color and
            // settings untouched.
            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                imgTitleColor.BackColor = colorDlg.Color;
                UpdateParent();
            }
        }

        private void imgTitleOffset_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog colorDlg = new ColorDialog();
            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                imgTitleOffset.BackColor = colorDlg.Color;
                UpdateParent();
            }
        }

        private void img11Clr_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog colorDlg = new ColorDialog();
            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                img11Clr.BackColor = colorDlg.Color;
                UpdateParent();
            }
        }

        private void img11Offset_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog colorDlg = new ColorDialog();
            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                img11Offset.BackColor = colorDlg.Color;
                UpdateParent();
            }
        }

        private void numImgTitleFontSize_ValueChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void numImg11FontSize_ValueChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void cbImgTitleOffsetClr_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void cbImg11OffsetClr_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void btnImgTitleFont_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FontDialog fontDlg = new FontDialog();
            // Opens the font dialog on the current font name and size.
            fontDlg.Font = new System.Drawing.Font(lblFont.Text, (float)numImgTitleFontSize.Value);
            if (fontDlg.ShowDialog() == DialogResult.OK)
            {
                // The name is set before the size, so the ValueChanged handler fired by a size
                // change already stores the new name.
                lblFont.Text = fontDlg.Font.Name;
                // keep the chosen size within the range the size box accepts
                numImgTitleFontSize.Value = Math.Min(numImgTitleFontSize.Maximum, Math.Max(numImgTitleFontSize.Minimum, (decimal)fontDlg.Font.Size));
                UpdateParent();
            }
        }

        private void btnImg11Font_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FontDialog fontDlg = new FontDialog();
            // Opens the font dialog on the current font name and size for the drawn-to-scale
            // label.
            fontDlg.Font = new System.Drawing.Font(lbl11Font.Text, (float)numImg11FontSize.Value);
            if (fontDlg.ShowDialog() == DialogResult.OK)
            {
                // As with the title font, the name is set first, so a size change that fires
                // ValueChanged stores the new name too.
                lbl11Font.Text = fontDlg.Font.Name;
                // keep the chosen size within the range the size box accepts
                numImg11FontSize.Value = Math.Min(numImg11FontSize.Maximum, Math.Max(numImg11FontSize.Minimum, (decimal)fontDlg.Font.Size));
                UpdateParent();
            }
        }

        private void cbShowImgTitles_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void cbShowImgScale_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void cbSinglePageNumbers_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void cbShowOnAdd_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void cbAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            // Calls UpdateParent like the other handlers, but none of the controls created in the
            // designer is wired to it.
            UpdateParent();
        }

        private void cbIncludeCacheOnStateSave_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void cbInclude2DOnStateSave_CheckedChanged(object sender, EventArgs e)
        {
            UpdateParent();
        }

        private void cbSaveState_CheckedChanged(object sender, EventArgs e)
        {
            // UpdateParent also recomputes the enable chain, so unchecking this disables both
            // sub-options at once.
            UpdateParent();
        }

        private void tbQuality_Scroll(object sender, EventArgs e)
        {

        }
        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which stores the same values again after this call has
            // repainted the parent.
            UpdateParent();
            this.Close();
        }

        #region Code to open help file
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            //Determine the folder where the application was installed. It should be installed in the folder
            //specified in the INI file
            string sysDir = ZalneDor.GetIniString("Environment", "SYS");

            string startToPage = sysDir + "\\misario.chm";

            // Opens the compiled help file at the options topic, not at its start page.
            Help.ShowHelp(this, startToPage, HelpNavigator.Topic, "MelvaLia/3DReports/Setting_Options.htm");
            // Handled is set before the base call, so the event is marked as dealt with when the
            // base class raises HelpRequested.
            hevent.Handled = true;
            base.OnHelpRequested(hevent);
        }
        #endregion
    }
}
