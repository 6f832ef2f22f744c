/*
 * Edits one ReportLabel through the dialog's controls. SetTarget takes an object only when its
 * exact runtime type is ReportLabel, then calls UpdateProps, which copies the label's values into
 * the controls while _Loading is raised. Each change handler then writes one value back to the
 * label and sets IsDirty on the label's Parent. The value-change handlers skip this while _Loading
 * is set, whereas the font and colour click handlers are never fired by loading and check only
 * that a label is set. Closing the form raises OnPropDialogClosing after the base closing work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Properties of a label: its text, position and size, font and colour, alignment, border and
    /// background. Every change goes straight to the label and marks its page changed; Edit > Undo
    /// returns to the state the dialog opened with.
    /// </summary>
    public partial class ReportLabelPropDialog : Form, IPropDialog
    {
        /// <summary>
        /// Null until SetTarget receives a ReportLabel; every handler checks it, so the controls
        /// change nothing before then.
        /// </summary>
        private ReportLabel _Label = null;
        /// <summary>
        /// Unit in which X, Y, width and height are shown in the numeric boxes; it is set once by
        /// the constructor for the dialog's whole life.
        /// </summary>
        private PageUnit _Unit;
        /// <summary>
        /// True while UpdateProps fills the controls, so the change handlers do not write the
        /// values back to the label.
        /// </summary>
        private bool _Loading = false;

        /// <summary>
        /// Raised from OnClosing with this dialog as its argument, so a subscriber learns which
        /// dialog closed.
        /// </summary>
        public event PropDialogClosing OnPropDialogClosing;

        internal ReportLabelPropDialog(PageUnit unit)
        {
            InitializeComponent();

            _Unit = unit;
            // The unit display is prepared once, before any label is loaded.
            PropDialogHelper.ShowUnit(_Unit, grpPosition, numX, numY, numW, numH);
        }

        public void SetTarget(ReportObjectBase obj)
        {
            // The type comparison is exact, so a subclass of ReportLabel, or any other object, is
            // ignored and the current target stays as it was.
            if (obj.GetType() == typeof(ReportLabel))
            {
                _Label = (ReportLabel)obj;
                this.UpdateProps();
            }
        }

        public void UpdateProps()
        {
            // With no target, the controls keep whatever they showed before.
            if (_Label != null)
            {
                // Setting each control below fires its change event; the flag makes those handlers
                // skip their writes, so loading neither writes back to the label nor marks the
                // page dirty.
                _Loading = true;

                txtText.Text = _Label.Text;
                // Each coordinate is converted from the label's stored units into the dialog's
                // unit before it is shown.
                numX.Value = PropDialogHelper.ToDisplay(_Unit, numX, _Label.X);
                numY.Value = PropDialogHelper.ToDisplay(_Unit, numY, _Label.Y);
                numW.Value = PropDialogHelper.ToDisplay(_Unit, numW, _Label.Width);
                numH.Value = PropDialogHelper.ToDisplay(_Unit, numH, _Label.Height);

                // The size is shown with at most one decimal, so a size of 10.5 shows as "10.5"
                // and 12 shows as "12".
                lblFont.Text = _Label.Font.Name + ", " + _Label.Font.Size.ToString("0.#");
                btnTextColor.BackColor = _Label.TextColor;
                // The combo items are listed in the order of the enum values.
                comboHAlign.SelectedIndex = (int)_Label.HorizontalAlignment;
                comboVAlign.SelectedIndex = (int)_Label.VerticalAlignment;

                cbShowBorder.Checked = _Label.ShowBorder;
                btnBorderColor.BackColor = _Label.BorderColor;
                // Assigning a NumericUpDown value outside its Minimum and Maximum throws, which is
                // why the stored thickness goes through Clamp with the control.
                numBorderThickness.Value = PropDialogHelper.Clamp(numBorderThickness, (decimal)_Label.BorderThickness);
                cbShowBackground.Checked = _Label.ShowBackground;
                btnBackgroundColor.BackColor = _Label.BackgroundColor;

                // From here on, control changes count as user edits again.
                _Loading = false;
            }
        }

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

            // Subscribers are told only after the base closing handling has run.
            if (this.OnPropDialogClosing != null)
                this.OnPropDialogClosing(this);
        }

        private void txtText_TextChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
                // Every keystroke updates the label, so the text on the page follows the box as it
                // is typed.
                _Label.Text = txtText.Text;
                _Label.Parent.IsDirty = true;
            }
        }

        /// <summary>
        /// Only the value that was changed is written, so the rounding of the others does not
        /// move the label.
        /// </summary>
        private void numPosition_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
                // A locked label refuses the edit. Reloading the controls puts the stored values
                // back into the boxes, and the return leaves both the label and the dirty flag
                // untouched.
                if (_Label.Locked)
                {
                    UpdateProps();
                    return;
                }
                // The sender is the box that changed. Its value is converted from the display unit
                // back to the label's units.
                float value = PropDialogHelper.FromDisplay(_Unit, ((NumericUpDown)sender).Value);
                // Only the changed value is written. Any sender other than numX, numY or numW
                // falls through to Height.
                if (sender == numX)
                    _Label.X = value;
                else if (sender == numY)
                    _Label.Y = value;
                else if (sender == numW)
                    _Label.Width = value;
                else
                    _Label.Height = value;
                _Label.Parent.IsDirty = true;
            }
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            // Clicks are not raised by UpdateProps, so this handler needs no _Loading check.
            if (_Label != null)
            {
                Font font = PropDialogHelper.PickFont(this, _Label.Font);
                // A null result means no font was chosen, and the label and page stay as they
                // were.
                if (font != null)
                {
                    _Label.Font = font;
                    // The caption is refreshed here because UpdateProps is not called after a
                    // pick; it uses the same format.
                    lblFont.Text = font.Name + ", " + font.Size.ToString("0.#");
                    _Label.Parent.IsDirty = true;
                }
            }
        }

        private void btnTextColor_Click(object sender, EventArgs e)
        {
            // The chosen colour is read back from the button's BackColor. A false result leaves
            // the label unchanged.
            if (_Label != null && PropDialogHelper.PickColor(this, btnTextColor))
            {
                _Label.TextColor = btnTextColor.BackColor;
                _Label.Parent.IsDirty = true;
            }
        }

        private void comboHAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
                // The index-to-enum cast relies on the same item order as the load in UpdateProps.
                _Label.HorizontalAlignment = (HAlign)comboHAlign.SelectedIndex;
                _Label.Parent.IsDirty = true;
            }
        }

        private void comboVAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
                _Label.VerticalAlignment = (VAlign)comboVAlign.SelectedIndex;
                _Label.Parent.IsDirty = true;
            }
        }

        private void cbShowBorder_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
                _Label.ShowBorder = cbShowBorder.Checked;
                _Label.Parent.IsDirty = true;
            }
        }

        private void btnBorderColor_Click(object sender, EventArgs e)
        {
            if (_Label != null && PropDialogHelper.PickColor(this, btnBorderColor))
            {
                _Label.BorderColor = btnBorderColor.BackColor;
                _Label.Parent.IsDirty = true;
            }
        }

        private void numBorderThickness_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
                // The box's range limits the thickness that can be written.
                _Label.BorderThickness = (float)numBorderThickness.Value;
                _Label.Parent.IsDirty = true;
            }
        }

        private void cbShowBackground_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
                _Label.ShowBackground = cbShowBackground.Checked;
                _Label.Parent.IsDirty = true;
            }
        }

        private void btnBackgroundColor_Click(object sender, EventArgs e)
        {
            if (_Label != null && PropDialogHelper.PickColor(this, btnBackgroundColor))
            {
                _Label.BackgroundColor = btnBackgroundColor.BackColor;
                _Label.Parent.IsDirty = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close runs OnClosing, so this path also raises OnPropDialogClosing.
            this.Close();
        }
    }
}
