/*
 * Edits one ReportShape through the dialog's controls. SetTarget takes an object only when its
 * exact runtime type is ReportShape, then calls UpdateProps, which copies the shape's values into
 * the controls while _Loading is raised. Each change handler writes one value back to the shape
 * and sets IsDirty on its Parent, and the value-change handlers skip this while loading. The
 * arrow-head group is enabled only while the kind is Arrow, both on load and on a kind change.
 * Closing raises OnPropDialogClosing after the base closing work.
 */
using System;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Properties of a shape: its kind, its line and, for an arrow, the head. Changes go straight
    /// to the shape and mark its page changed.
    /// </summary>
    public partial class ReportShapePropDialog : Form, IPropDialog
    {
        /// <summary>
        /// Null until SetTarget receives a ReportShape; the handlers do nothing before that.
        /// </summary>
        private ReportShape _Shape = null;
        /// <summary>
        /// True while UpdateProps fills the controls, so the change handlers do not write the
        /// values back to the shape.
        /// </summary>
        private bool _Loading = false;

        public event PropDialogClosing OnPropDialogClosing;

        public ReportShapePropDialog()
        {
            InitializeComponent();
        }

        public void SetTarget(ReportObjectBase obj)
        {
            // The type comparison is exact, so any other object leaves the current target in
            // place.
            if (obj.GetType() == typeof(ReportShape))
            {
                _Shape = (ReportShape)obj;
                this.UpdateProps();
            }
        }

        public void UpdateProps()
        {
            if (_Shape != null)
            {
                _Loading = true;

                // The combo items are listed in the order of the enum values.
                comboShapeType.SelectedIndex = (int)_Shape.ShapeType;
                // The designer sets the box ranges: line width 0.1 to 10, head width and length
                // 0.5 to 50. Assigning a value outside these ranges throws, hence Clamp.
                numLineWidth.Value = PropDialogHelper.Clamp(numLineWidth, (decimal)_Shape.LineWidth);
                btnLineColor.BackColor = _Shape.LineColor;
                // The items Solid, Dashed and DashDot map to the enum values 0, 1 and 2.
                comboLineStyle.SelectedIndex = (int)_Shape.LineStyle;
                numHeadWidth.Value = PropDialogHelper.Clamp(numHeadWidth, (decimal)_Shape.ArrowWidth);
                numHeadLength.Value = PropDialogHelper.Clamp(numHeadLength, (decimal)_Shape.ArrowHeight);
                cbFilledHead.Checked = _Shape.ArrowIsFilled;
                // The head values are still loaded for the other kinds, so they are already in
                // place if the kind becomes Arrow.
                grpArrow.Enabled = _Shape.ShapeType == ReportShapeType.Arrow;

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

        private void comboShapeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Shape != null)
            {
                _Shape.ShapeType = (ReportShapeType)comboShapeType.SelectedIndex;
                // Switching, for example, from Arrow to Line disables the head boxes but leaves
                // ArrowWidth, ArrowHeight and ArrowIsFilled stored on the shape.
                grpArrow.Enabled = _Shape.ShapeType == ReportShapeType.Arrow;
                _Shape.Parent.IsDirty = true;
            }
        }

        private void numLineWidth_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Shape != null)
            {
                _Shape.LineWidth = (float)numLineWidth.Value;
                _Shape.Parent.IsDirty = true;
            }
        }

        private void btnLineColor_Click(object sender, EventArgs e)
        {
            // The chosen colour is read back from the button's BackColor. A false result leaves
            // the shape unchanged.
            if (_Shape != null && PropDialogHelper.PickColor(this, btnLineColor))
            {
                _Shape.LineColor = btnLineColor.BackColor;
                _Shape.Parent.IsDirty = true;
            }
        }

        private void comboLineStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Shape != null)
            {
                // The cast relies on the item order noted in UpdateProps.
                _Shape.LineStyle = (ReportShapeLineStyle)comboLineStyle.SelectedIndex;
                _Shape.Parent.IsDirty = true;
            }
        }

        private void numHeadWidth_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Shape != null)
            {
                _Shape.ArrowWidth = (float)numHeadWidth.Value;
                _Shape.Parent.IsDirty = true;
            }
        }

        private void numHeadLength_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Shape != null)
            {
                // The Length box feeds ArrowHeight.
                _Shape.ArrowHeight = (float)numHeadLength.Value;
                _Shape.Parent.IsDirty = true;
            }
        }

        private void cbFilledHead_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Shape != null)
            {
                _Shape.ArrowIsFilled = cbFilledHead.Checked;
                _Shape.Parent.IsDirty = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close runs OnClosing, so this path also raises OnPropDialogClosing.
            this.Close();
        }
    }
}
