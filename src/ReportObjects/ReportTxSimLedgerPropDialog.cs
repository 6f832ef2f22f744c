/*
 * Binds a property dialog to one ReportTxSimLedger. SetTarget takes the ledger, and UpdateProps
 * copies its background, line and font settings into the controls. Each control's handler then
 * writes its value straight into the ledger, so there is no OK or Cancel step. The _Loading flag
 * stops the check box and spin box handlers from writing back while UpdateProps fills them.
 * Closing the dialog raises OnPropDialogClosing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Properties of a treatment ledger: background, grid lines and text. Changes go straight to
    /// the ledger and mark its page changed.
    /// </summary>
    public partial class ReportTxSimLedgerPropDialog : Form, IPropDialog
    {
        /// <summary>
        /// Null until SetTarget receives a ledger. Every handler checks it, so a dialog without a
        /// target changes nothing.
        /// </summary>
        private ReportTxSimLedger _Ledger = null;
        /// <summary>
        /// True while UpdateProps fills the controls, so the change handlers do not write the
        /// values back to the ledger.
        /// </summary>
        private bool _Loading = false;

        public event PropDialogClosing OnPropDialogClosing;

        public ReportTxSimLedgerPropDialog()
        {
            InitializeComponent();
        }

        public void SetTarget(ReportObjectBase obj)
        {
            // The exact type comparison rejects subclasses, and a rejected object leaves any
            // earlier target in place. obj must not be null, because GetType is called on it.
            if (obj.GetType() == typeof(ReportTxSimLedger))
            {
                _Ledger = (ReportTxSimLedger)obj;
                this.UpdateProps();
            }
        }

        public void UpdateProps()
        {
            if (_Ledger != null)
            {
                _Loading = true;

                cbFillBackground.Checked = _Ledger.FillBackground;
                btnBackgroundColor.BackColor = _Ledger.BackgroundColor;
                numLineWidth.Value = PropDialogHelper.Clamp(numLineWidth, (decimal)_Ledger.LedgerLineWidth);
                btnLineColor.BackColor = _Ledger.LedgerLineColor;
                // The "0.#" format shows at most one decimal, so a size of 12 shows as "12" and
                // 9.5 shows as "9.5".
                lblFont.Text = _Ledger.Font.Name + ", " + _Ledger.Font.Size.ToString("0.#");
                btnFontColor.BackColor = _Ledger.FontColor;

                // Cleared only after the last control is set, so that from here on user edits
                // reach the ledger.
                _Loading = false;
            }
        }

        /// <summary>
        /// Goes through the same OnClosing path as the Close button, so listeners are notified
        /// either way.
        /// </summary>
        public void CloseDialog()
        {
            this.Close();
        }

        /// <summary>
        /// Undo and redo go through Edit > Undo and Redo, so the dialog itself does nothing here.
        /// </summary>
        public void UndoChanges()
        {
        }

        public void RedoChanges()
        {
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Listeners get this dialog after the base Closing handlers have run. The null check
            // skips the call when nobody subscribed.
            if (this.OnPropDialogClosing != null)
                this.OnPropDialogClosing(this);
        }

        private void cbFillBackground_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Ledger != null)
            {
                _Ledger.FillBackground = cbFillBackground.Checked;
                _Ledger.Parent.IsDirty = true;
            }
        }

        private void btnBackgroundColor_Click(object sender, EventArgs e)
        {
            // A false result from PickColor leaves the ledger untouched. The new colour is read
            // back from the button's BackColor, so the button also holds the chosen value.
            if (_Ledger != null && PropDialogHelper.PickColor(this, btnBackgroundColor))
            {
                _Ledger.BackgroundColor = btnBackgroundColor.BackColor;
                _Ledger.Parent.IsDirty = true;
            }
        }

        private void numLineWidth_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Ledger != null)
            {
                _Ledger.LedgerLineWidth = (float)numLineWidth.Value;
                _Ledger.Parent.IsDirty = true;
            }
        }

        private void btnLineColor_Click(object sender, EventArgs e)
        {
            if (_Ledger != null && PropDialogHelper.PickColor(this, btnLineColor))
            {
                _Ledger.LedgerLineColor = btnLineColor.BackColor;
                _Ledger.Parent.IsDirty = true;
            }
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            if (_Ledger != null)
            {
                // A null font means nothing was chosen. The label is refreshed here because
                // UpdateProps is not run again.
                Font font = PropDialogHelper.PickFont(this, _Ledger.Font);
                if (font != null)
                {
                    _Ledger.Font = font;
                    lblFont.Text = font.Name + ", " + font.Size.ToString("0.#");
                    _Ledger.Parent.IsDirty = true;
                }
            }
        }

        private void btnFontColor_Click(object sender, EventArgs e)
        {
            if (_Ledger != null && PropDialogHelper.PickColor(this, btnFontColor))
            {
                _Ledger.FontColor = btnFontColor.BackColor;
                _Ledger.Parent.IsDirty = true;
            }
        }

        /// <summary>
        /// Close triggers OnClosing, which raises OnPropDialogClosing.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
