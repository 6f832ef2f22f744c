using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// What the property dialogs share: picking a colour shown on a button, picking a font, keeping
    /// a value inside a spin box's range, and showing positions (kept in inches) in the page's unit.
    /// </summary>
    internal static class PropDialogHelper
    {
        /// <summary>
        /// Starts from the button's colour; a picked colour becomes the button's BackColor.
        /// </summary>
        public static bool PickColor(IWin32Window owner, Button btn)
        {
            ColorDialog colorDlg = new ColorDialog();
            colorDlg.Color = btn.BackColor;
            if (colorDlg.ShowDialog(owner) == DialogResult.OK)
            {
                btn.BackColor = colorDlg.Color;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the picked font, or null when the user cancels or picks a font that cannot be
        /// drawn.
        /// </summary>
        public static Font PickFont(IWin32Window owner, Font font)
        {
            FontDialog fontDlg = new FontDialog();
            fontDlg.Font = font;
            try
            {
                if (fontDlg.ShowDialog(owner) == DialogResult.OK)
                    return fontDlg.Font;
            }
            catch (ArgumentException)
            {
                MessageBox.Show(owner, "The selected font is not supported by the rendering system. Please select a different font.", "Font not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return null;
        }

        public static decimal Clamp(NumericUpDown num, decimal value)
        {
            return Math.Max(num.Minimum, Math.Min(num.Maximum, value));
        }

        /// <summary>
        /// Names the unit in the group's caption; millimetres are shown to a tenth, inches to a
        /// hundredth.
        /// </summary>
        public static void ShowUnit(PageUnit unit, GroupBox grp, params NumericUpDown[] nums)
        {
            if (unit == PageUnit.Millimeter)
            {
                grp.Text += " (mm)";
                foreach (NumericUpDown num in nums)
                {
                    num.DecimalPlaces = 1;
                    num.Increment = 1;
                }
            }
            else
            {
                grp.Text += " (in)";
            }
        }

        /// <summary>
        /// Inches to the shown unit, kept inside the control's range.
        /// </summary>
        public static decimal ToDisplay(PageUnit unit, NumericUpDown num, float inches)
        {
            decimal value = (decimal)(unit == PageUnit.Millimeter ? inches * 25.4f : inches);
            return Clamp(num, Math.Round(value, num.DecimalPlaces));
        }

        public static float FromDisplay(PageUnit unit, decimal value)
        {
            if (unit == PageUnit.Millimeter)
                return (float)value / 25.4f;
            return (float)value;
        }
    }
}
