/*
 * Edits one image cluster through a Windows Forms dialog. SetTarget stores the cluster and
 * UpdateProps loads every control, with _Loading set so the change handlers skip their writes.
 * After that, each handler writes one setting and then either calls SettingsChanged, which copies
 * the settings along the chain and marks the parent dirty, or, for position, size, auto-adjust and
 * background, takes its own narrower path. Closing the form by any route raises
 * OnPropDialogClosing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Properties of an image group (cluster): position and size, layout, image numbers,
    /// annotations, rulers and background. Changes go straight to the cluster and are passed on to
    /// the clusters chained to it, as the cluster's own settings copy does.
    /// </summary>
    public partial class ReportImageClusterPropDialog : Form, IPropDialog
    {
        /// <summary>
        /// The cluster being edited. It stays null until SetTarget receives a ReportImageCluster,
        /// and every handler checks for null, so the controls change nothing before a target is
        /// set.
        /// </summary>
        private ReportImageCluster _Cluster = null;
        /// <summary>
        /// The unit used to convert between the cluster's values and the numbers in the position
        /// boxes. It is set only in the constructor.
        /// </summary>
        private PageUnit _Unit;
        /// <summary>
        /// True while UpdateProps fills the controls, so the change handlers do not write the
        /// values back to the cluster.
        /// </summary>
        private bool _Loading = false;

        /// <summary>
        /// Raised from OnClosing with this dialog as its argument.
        /// </summary>
        public event PropDialogClosing OnPropDialogClosing;

        internal ReportImageClusterPropDialog(PageUnit unit)
        {
            InitializeComponent();

            _Unit = unit;
            // The unit is applied to the position group and its four boxes only here.
            PropDialogHelper.ShowUnit(_Unit, grpPosition, numX, numY, numW, numH);
        }

        public void SetTarget(ReportObjectBase obj)
        {
            // The types are compared exactly, so a subclass of ReportImageCluster is ignored like
            // any other object, and the dialog keeps its earlier target and control values. A null
            // obj throws at GetType.
            if (obj.GetType() == typeof(ReportImageCluster))
            {
                _Cluster = (ReportImageCluster)obj;
                this.UpdateProps();
            }
        }

        public void UpdateProps()
        {
            if (_Cluster != null)
            {
                // Setting a control's value raises its change event, and this flag makes those
                // handlers return without writing back to the cluster.
                _Loading = true;

                numX.Value = PropDialogHelper.ToDisplay(_Unit, numX, _Cluster.X);
                numY.Value = PropDialogHelper.ToDisplay(_Unit, numY, _Cluster.Y);
                numW.Value = PropDialogHelper.ToDisplay(_Unit, numW, _Cluster.Width);
                numH.Value = PropDialogHelper.ToDisplay(_Unit, numH, _Cluster.Height);

                // Both buttons are set explicitly, so a LayoutStyle that matches neither value
                // leaves both unchecked.
                rbFullSize.Checked = _Cluster.LayoutStyle == ImageClusterLayoutStyle.FullSize;
                rbRowCol.Checked = _Cluster.LayoutStyle == ImageClusterLayoutStyle.RowCol;
                numRows.Value = PropDialogHelper.Clamp(numRows, _Cluster.GetRows());
                numCols.Value = PropDialogHelper.Clamp(numCols, _Cluster.GetColumns());
                cbAutoAdjust.Checked = _Cluster.AutoAdjustRowsCols;
                // Needed here because rbLayout_CheckedChanged does nothing while loading, so the
                // enabled state must be matched to the loaded layout at this point.
                EnableRowCol();

                // The combo items are listed in the order of the enum values.
                comboNumberLocation.SelectedIndex = (int)_Cluster.ImageNumberLocation;
                // The "0.#" format drops a zero fraction, so a size of 12 shows as "12" and 9.5
                // shows as "9.5".
                lblNumberFont.Text = _Cluster.ImageNumberFontName + ", " + _Cluster.ImageNumberFontSize.ToString("0.#");
                btnNumberColor.BackColor = _Cluster.ImageNumberColor;
                cbNumberBackground.Checked = _Cluster.ShowImageNumberBackground;
                btnNumberBackColor.BackColor = _Cluster.ImageNumberBackgroundColor;

                cbShowAnnotations.Checked = _Cluster.ShowAnnotations;
                // As with the number location, the combo index is the enum's integer value.
                comboAnnotationLocation.SelectedIndex = (int)_Cluster.AnnotationLocation;
                lblAnnotationFont.Text = _Cluster.AnnotationFontName + ", " + _Cluster.AnnotationFontSize.ToString("0.#");
                btnAnnotationColor.BackColor = _Cluster.AnnotationColor;
                cbAnnotationBackground.Checked = _Cluster.ShowAnnotationBackground;
                btnAnnotationBackColor.BackColor = _Cluster.AnnotationBackgroundColor;

                // Each side's checkbox reads the Active flag of the settings object that
                // GetRulerSettings returns for that side.
                cbRulerLeft.Checked = _Cluster.GetRulerSettings(TickRulerLocation.Left).Active;
                cbRulerRight.Checked = _Cluster.GetRulerSettings(TickRulerLocation.Right).Active;
                cbRulerTop.Checked = _Cluster.GetRulerSettings(TickRulerLocation.Top).Active;
                cbRulerBottom.Checked = _Cluster.GetRulerSettings(TickRulerLocation.Bottom).Active;
                cbRulersPerSlice.Checked = _Cluster.DrawRulersPerSlice;

                btnBackgroundColor.BackColor = _Cluster.BackgroundColor;

                // Cleared only after every control holds the cluster's value, so the user's later
                // edits reach the handlers.
                _Loading = false;
            }
        }

        public void CloseDialog()
        {
            // Close runs OnClosing, so the closing event is raised here as well.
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
            // The event is raised after the base call whether or not a Closing handler set
            // e.Cancel.
            base.OnClosing(e);

            if (this.OnPropDialogClosing != null)
                this.OnPropDialogClosing(this);
        }

        /// <summary>
        /// The rows, columns and auto-adjust controls can be used only while row/column layout is
        /// chosen.
        /// </summary>
        private void EnableRowCol()
        {
            numRows.Enabled = rbRowCol.Checked;
            numCols.Enabled = rbRowCol.Checked;
            cbAutoAdjust.Enabled = rbRowCol.Checked;
        }

        /// <summary>
        /// Every setting change is copied to the chained clusters and marks the page changed.
        /// </summary>
        private void SettingsChanged()
        {
            // Settings are copied first and the page is marked changed afterwards, once per edit.
            _Cluster.PropagateSettings();
            _Cluster.Parent.IsDirty = true;
        }

        /// <summary>
        /// Returns false when the user cancels or picks a font that cannot be drawn.
        /// </summary>
        private bool PickFont(string fontName, float fontSize, out Font font)
        {
            // The cluster's current name and size are turned into a Font through FontFactory and
            // passed in as the starting selection.
            font = PropDialogHelper.PickFont(this, FontFactory.CreateFont(fontName, fontSize));
            return font != null;
        }

        /// <summary>
        /// Only the value that was changed is written, so the rounding of the others does not
        /// move the cluster. Clusters locked to this one follow it.
        /// </summary>
        private void numPosition_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                // For a locked cluster the edit is undone by reloading every control from the
                // cluster. UpdateProps sets _Loading, so this handler is not re-entered.
                if (_Cluster.Locked)
                {
                    UpdateProps();
                    return;
                }
                // The sender's display value is converted back to the cluster's unit with
                // FromDisplay.
                float value = PropDialogHelper.FromDisplay(_Unit, ((NumericUpDown)sender).Value);
                // Any sender other than numX, numY or numW is treated as the height box.
                if (sender == numX)
                    _Cluster.X = value;
                else if (sender == numY)
                    _Cluster.Y = value;
                else if (sender == numW)
                    _Cluster.Width = value;
                else
                    _Cluster.Height = value;
                // Position and size go through PropagateDimensions, not through SettingsChanged.
                _Cluster.PropagateDimensions();
                _Cluster.Parent.IsDirty = true;
            }
        }

        private void rbLayout_CheckedChanged(object sender, EventArgs e)
        {
            // Both buttons raise this when the choice changes; only the one now checked acts.
            if (!_Loading && _Cluster != null && ((RadioButton)sender).Checked)
            {
                // Checking one button in the pair unchecks the other, so rbFullSize alone tells
                // which layout was chosen.
                if (rbFullSize.Checked)
                {
                    _Cluster.LayoutStyle = ImageClusterLayoutStyle.FullSize;
                    // Full size also turns ShowFullImages on, and switching back to rows and
                    // columns does not turn it off.
                    _Cluster.ShowFullImages = true;
                }
                else
                {
                    _Cluster.LayoutStyle = ImageClusterLayoutStyle.RowCol;
                    // The boxes' current values are applied on the switch. For example, rows 2 and
                    // columns 3 give a 2 by 3 grid.
                    _Cluster.SetRowCol((int)numRows.Value, (int)numCols.Value);
                }
                EnableRowCol();
                SettingsChanged();
            }
        }

        private void numRowsCols_ValueChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                // Both boxes are read, whichever one changed.
                _Cluster.SetRowCol((int)numRows.Value, (int)numCols.Value);
                SettingsChanged();
            }
        }

        private void cbAutoAdjust_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                // Auto-adjust only marks the page changed and is not copied to the chained
                // clusters.
                _Cluster.AutoAdjustRowsCols = cbAutoAdjust.Checked;
                _Cluster.Parent.IsDirty = true;
            }
        }

        private void comboNumberLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                _Cluster.ImageNumberLocation = (ImageClusterNumberLocation)comboNumberLocation.SelectedIndex;
                SettingsChanged();
            }
        }

        private void btnNumberFont_Click(object sender, EventArgs e)
        {
            Font font;
            // Clicks are never raised by UpdateProps, so the button handlers need no _Loading
            // check.
            if (_Cluster != null && PickFont(_Cluster.ImageNumberFontName, _Cluster.ImageNumberFontSize, out font))
            {
                _Cluster.ImageNumberFontName = font.Name;
                _Cluster.ImageNumberFontSize = font.Size;
                // The label is updated here because UpdateProps is not called after a pick.
                lblNumberFont.Text = font.Name + ", " + font.Size.ToString("0.#");
                SettingsChanged();
            }
        }

        private void btnNumberColor_Click(object sender, EventArgs e)
        {
            // The button is handed to PickColor, and after it returns true the button's BackColor
            // is taken as the chosen color.
            if (_Cluster != null && PropDialogHelper.PickColor(this, btnNumberColor))
            {
                _Cluster.ImageNumberColor = btnNumberColor.BackColor;
                SettingsChanged();
            }
        }

        private void cbNumberBackground_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                _Cluster.ShowImageNumberBackground = cbNumberBackground.Checked;
                SettingsChanged();
            }
        }

        private void btnNumberBackColor_Click(object sender, EventArgs e)
        {
            if (_Cluster != null && PropDialogHelper.PickColor(this, btnNumberBackColor))
            {
                // Same pattern as the number color: the button's BackColor becomes the cluster
                // value.
                _Cluster.ImageNumberBackgroundColor = btnNumberBackColor.BackColor;
                SettingsChanged();
            }
        }

        private void cbShowAnnotations_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                _Cluster.ShowAnnotations = cbShowAnnotations.Checked;
                SettingsChanged();
            }
        }

        private void comboAnnotationLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                _Cluster.AnnotationLocation = (ImageClusterAnnotationLocation)comboAnnotationLocation.SelectedIndex;
                SettingsChanged();
            }
        }

        private void btnAnnotationFont_Click(object sender, EventArgs e)
        {
            Font font;
            if (_Cluster != null && PickFont(_Cluster.AnnotationFontName, _Cluster.AnnotationFontSize, out font))
            {
                _Cluster.AnnotationFontName = font.Name;
                _Cluster.AnnotationFontSize = font.Size;
                // Same formatting as in UpdateProps, so the label reads the same after a pick as
                // after a reload.
                lblAnnotationFont.Text = font.Name + ", " + font.Size.ToString("0.#");
                SettingsChanged();
            }
        }

        private void btnAnnotationColor_Click(object sender, EventArgs e)
        {
            if (_Cluster != null && PropDialogHelper.PickColor(this, btnAnnotationColor))
            {
                _Cluster.AnnotationColor = btnAnnotationColor.BackColor;
                SettingsChanged();
            }
        }

        private void cbAnnotationBackground_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                _Cluster.ShowAnnotationBackground = cbAnnotationBackground.Checked;
                SettingsChanged();
            }
        }

        private void btnAnnotationBackColor_Click(object sender, EventArgs e)
        {
            if (_Cluster != null && PropDialogHelper.PickColor(this, btnAnnotationBackColor))
            {
                _Cluster.AnnotationBackgroundColor = btnAnnotationBackColor.BackColor;
                SettingsChanged();
            }
        }

        private void cbRuler_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                // All four ruler checkboxes share this handler, so all four sides are rewritten
                // whichever one changed.
                _Cluster.GetRulerSettings(TickRulerLocation.Left).Active = cbRulerLeft.Checked;
                _Cluster.GetRulerSettings(TickRulerLocation.Right).Active = cbRulerRight.Checked;
                _Cluster.GetRulerSettings(TickRulerLocation.Top).Active = cbRulerTop.Checked;
                _Cluster.GetRulerSettings(TickRulerLocation.Bottom).Active = cbRulerBottom.Checked;
                SettingsChanged();
            }
        }

        private void cbRulersPerSlice_CheckedChanged(object sender, EventArgs e)
        {
            if (!_Loading && _Cluster != null)
            {
                // Per-slice drawing is one of the settings copied along the chain.
                _Cluster.DrawRulersPerSlice = cbRulersPerSlice.Checked;
                SettingsChanged();
            }
        }

        /// <summary>
        /// The background is not among the settings copied along the chain, so only this cluster
        /// changes.
        /// </summary>
        private void btnBackgroundColor_Click(object sender, EventArgs e)
        {
            if (_Cluster != null && PropDialogHelper.PickColor(this, btnBackgroundColor))
            {
                _Cluster.BackgroundColor = btnBackgroundColor.BackColor;
                // Only the page is marked changed. SettingsChanged is not called.
                _Cluster.Parent.IsDirty = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Goes through OnClosing like CloseDialog, so the owner gets the closing event.
            this.Close();
        }
    }
}
