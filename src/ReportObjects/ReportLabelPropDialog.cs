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
        private ReportLabel _Label = null;
        private PageUnit _Unit;
        /// <summary>
        /// True while UpdateProps fills the controls, so the change handlers do not write the
        /// values back to the label.
        /// </summary>
        private bool _Loading = false;

        public event PropDialogClosing OnPropDialogClosing;

        internal ReportLabelPropDialog(PageUnit unit)
        {
            InitializeComponent();

            _Unit = unit;
            // Millimetres are shown to a tenth, inches to a hundredth.
            if (_Unit == PageUnit.Millimeter)
            {
                grpPosition.Text += " (mm)";
                foreach (NumericUpDown num in new NumericUpDown[] { numX, numY, numW, numH })
                {
                    num.DecimalPlaces = 1;
                    num.Increment = 1;
                }
            }
            else
            {
                grpPosition.Text += " (in)";
            }
        }

        public void SetTarget(ReportObjectBase obj)
        {
            if (obj.GetType() == typeof(ReportLabel))
            {
                _Label = (ReportLabel)obj;
                this.UpdateProps();
            }
        }

        public void UpdateProps()
        {
            if (_Label != null)
            {
                _Loading = true;

                txtText.Text = _Label.Text;
                numX.Value = ToDisplay(numX, _Label.X);
                numY.Value = ToDisplay(numY, _Label.Y);
                numW.Value = ToDisplay(numW, _Label.Width);
                numH.Value = ToDisplay(numH, _Label.Height);

                lblFont.Text = _Label.Font.Name + ", " + _Label.Font.Size.ToString("0.#");
                btnTextColor.BackColor = _Label.TextColor;
                // The combo items are listed in the order of the enum values.
                comboHAlign.SelectedIndex = (int)_Label.HorizontalAlignment;
                comboVAlign.SelectedIndex = (int)_Label.VerticalAlignment;

                cbShowBorder.Checked = _Label.ShowBorder;
                btnBorderColor.BackColor = _Label.BorderColor;
                numBorderThickness.Value = Math.Max(numBorderThickness.Minimum, Math.Min(numBorderThickness.Maximum, (decimal)_Label.BorderThickness));
                cbShowBackground.Checked = _Label.ShowBackground;
                btnBackgroundColor.BackColor = _Label.BackgroundColor;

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

            if (this.OnPropDialogClosing != null)
                this.OnPropDialogClosing(this);
        }

        /// <summary>
        /// Inches to the shown unit, kept inside the control's range.
        /// </summary>
        private decimal ToDisplay(NumericUpDown num, float inches)
        {
            decimal value = (decimal)(_Unit == PageUnit.Millimeter ? inches * 25.4f : inches);
            value = Math.Round(value, num.DecimalPlaces);
            return Math.Max(num.Minimum, Math.Min(num.Maximum, value));
        }

        private float FromDisplay(decimal value)
        {
            if (_Unit == PageUnit.Millimeter)
                return (float)value / 25.4f;
            return (float)value;
        }

        private bool PickColor(Button btn)
        {
            ColorDialog colorDlg = new ColorDialog();
            colorDlg.Color = btn.BackColor;
            if (colorDlg.ShowDialog(this) == DialogResult.OK)
            {
                btn.BackColor = colorDlg.Color;
                return true;
            }
            return false;
        }

        private void txtText_TextChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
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
                if (_Label.Locked)
                {
                    UpdateProps();
                    return;
                }
                float value = FromDisplay(((NumericUpDown)sender).Value);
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
            if (_Label != null)
            {
                FontDialog fontDlg = new FontDialog();
                fontDlg.Font = _Label.Font;
                try
                {
                    if (fontDlg.ShowDialog(this) == DialogResult.OK)
                    {
                        _Label.Font = fontDlg.Font;
                        lblFont.Text = fontDlg.Font.Name + ", " + fontDlg.Font.Size.ToString("0.#");
                        _Label.Parent.IsDirty = true;
                    }
                }
                catch (ArgumentException)
                {
                    MessageBox.Show(this, "The selected font is not supported by the rendering system. Please select a different font.", "Font not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void btnTextColor_Click(object sender, EventArgs e)
        {
            if (_Label != null && PickColor(btnTextColor))
            {
                _Label.TextColor = btnTextColor.BackColor;
                _Label.Parent.IsDirty = true;
            }
        }

        private void comboHAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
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
            if (_Label != null && PickColor(btnBorderColor))
            {
                _Label.BorderColor = btnBorderColor.BackColor;
                _Label.Parent.IsDirty = true;
            }
        }

        private void numBorderThickness_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Label != null)
            {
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
            if (_Label != null && PickColor(btnBackgroundColor))
            {
                _Label.BackgroundColor = btnBackgroundColor.BackColor;
                _Label.Parent.IsDirty = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
