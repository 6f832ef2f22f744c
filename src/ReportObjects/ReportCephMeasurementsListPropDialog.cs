/*
 * Lets the user edit how a ReportCephMeasurementsList is displayed. SetTarget stores the list and
 * calls UpdateProps, which copies the list's analyses, flags, fonts, line widths and colors into
 * the controls while _Loading is set. Each control handler writes its value back to the list and
 * sets the parent page's IsDirty, but only when not loading and a target exists. This keeps the
 * programmatic assignments made in UpdateProps from feeding back into the target. Closing the
 * form, by either CloseDialog or the Close button, raises OnPropDialogClosing after the base
 * handling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    public partial class ReportCephMeasurementsListPropDialog : Form, IPropDialog
    {
        //====================================================================================
        //                              Member Variables
        //====================================================================================
        private ReportCephMeasurementsList _MeasurementsList = null;
        /// <summary>
        /// True only while UpdateProps fills the controls. Every change handler checks it, so the
        /// ValueChanged and CheckedChanged events fired by those assignments neither write back to
        /// the target nor mark the page dirty.
        /// </summary>
        private bool _Loading = false;
        //====================================================================================
        //                                 Constructors
        //====================================================================================
        public ReportCephMeasurementsListPropDialog()
        {
            InitializeComponent();
        }

        //====================================================================================
        //                                 Properties
        //====================================================================================
        /// <summary>
        /// THe ReportCephMeasurementsList that this control is editing
        /// </summary>
        public ReportCephMeasurementsList MeasurementsList
        {
            get { return _MeasurementsList; }
            // Unlike SetTarget, this setter does not call UpdateProps, so the controls keep
            // showing the previous target's values until UpdateProps is called.
            set { _MeasurementsList = value; }
        }

        //====================================================================================
        //                          Public Events and Methods
        //====================================================================================
        /// <summary>
        /// Throw when the form closes
        /// </summary>
        public event PropDialogClosing OnPropDialogClosing;

        /// <summary>
        /// Set the report object that this dialog will alter
        /// </summary>
        /// <param name="obj"></param>
        public void SetTarget(ReportObjectBase obj)
        {
            // The exact runtime type must match, so a subclass instance is ignored and the
            // previous target stays in place. A null obj throws here when GetType is called.
            if (obj.GetType() == typeof(ReportCephMeasurementsList))
            {
                _MeasurementsList = (ReportCephMeasurementsList)obj;
                // The controls are loaded from the new target straight away, so the dialog never
                // shows settings from an earlier target.
                this.UpdateProps();
            }
        }
        /// <summary>
        /// Update the target object from the controls on this form
        /// </summary>
        public void UpdateProps()
        {
            // With no target this does nothing, and the controls keep whatever they held before.
            if (_MeasurementsList != null)
            {
                _Loading = true;
                // The list is cleared on each call so that repeated calls do not duplicate the
                // analysis entries.
                comboAnalyses.Items.Clear();
                // Without Ceph data the combo stays empty, and the analysis, ShowValues and
                // ShowWiggle handlers do not write to the target.
                if (_MeasurementsList.CephData != null)
                {
                    List<string> analyses = _MeasurementsList.CephData.AvailableAnalyses;
                    foreach (string item in analyses)
                        comboAnalyses.Items.Add(item);

                    // Setting the selection fires comboAnalyses_SelectedIndexChanged, but _Loading
                    // is still true, so SelectedAnalysis is not reassigned.
                    comboAnalyses.SelectedItem = _MeasurementsList.CephData.AnalysisName;
                }
                this.cbShowValues.Checked = _MeasurementsList.ShowValues;
                this.cbShowWiggle.Checked = _MeasurementsList.ShowWiggle;

                lblFont.Text = _MeasurementsList.Font.Name;
                // NumericUpDown.Value throws if the size lies outside the control's range, which
                // is 1 up to the default maximum of 100 here.
                numFontSize.Value = (decimal)_MeasurementsList.Font.Size;

                // The wiggle and scale line widths must lie between 0.1 and 5, the range set on
                // their controls.
                numWiggleLineWidth.Value = (decimal)_MeasurementsList.WiggleLineWidth;
                btnWiggleColor.BackColor = _MeasurementsList.WiggleLineColor;

                lblWiggleFont.Text = _MeasurementsList.WiggleScaleFont.Name;
                numWiggleFontSize.Value = (decimal)_MeasurementsList.WiggleScaleFont.Size;
                btnWiggleFontColor.BackColor = _MeasurementsList.WiggleScaleFontColor;

                numScaleLineWidth.Value = (decimal)_MeasurementsList.WiggleScaleLineWidth;
                btnScaleLineColor.BackColor = _MeasurementsList.WiggleScaleLineColor;

                // From here on, control changes are treated as user edits.
                _Loading = false;
            }
        }
        /// <summary>
        /// Close the dialog and make sure to do any of the tasks that happen in
        /// the OnClosing event
        /// </summary>
        public void CloseDialog()
        {
            // Close runs OnClosing, so listeners of OnPropDialogClosing are notified exactly as
            // when the Close button is used.
            this.Close();
        }
        /// <summary>
        /// The Dialog does not support Undo, so this method does nothing
        /// </summary>
        public void UndoChanges()
        {
        }
        /// <summary>
        /// The Dialog does not support Redo, so this method does nothing
        /// </summary>
        public void RedoChanges()
        {
        }

        //====================================================================================
        //                           Protected Methods
        //====================================================================================
        private void ReportCephMeasurementsListPropDialog_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Alert any listeners when the form closes
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Listeners are called after the base handling and whether or not e.Cancel was set.
            if (this.OnPropDialogClosing != null)
                this.OnPropDialogClosing(this);
        }

        //====================================================================================
        //                           Control Event Methods
        //====================================================================================
        private void comboAnalyses_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                if (_MeasurementsList.CephData != null)
                {
                    // The items are the analysis name strings added in UpdateProps, so ToString
                    // returns the name itself.
                    string analysisName = this.comboAnalyses.SelectedItem.ToString();
                    this._MeasurementsList.SelectedAnalysis = analysisName;
                    // Each successful edit marks the owning page as changed.
                    this._MeasurementsList.Parent.IsDirty = true;
                }
            }
        }
        /// <summary>
        /// ShowValues is written only when the list has Ceph data; otherwise the checkbox changes
        /// without affecting the target.
        /// </summary>
        private void cbShowValues_CheckedChanged(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                if (_MeasurementsList.CephData != null)
                {
                    _MeasurementsList.ShowValues = cbShowValues.Checked;
                    this._MeasurementsList.Parent.IsDirty = true;
                }
            }
        }
        private void cbShowWiggle_CheckedChanged(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null && _MeasurementsList.CephData != null)
            {
                _MeasurementsList.ShowWiggle = cbShowWiggle.Checked;
                this._MeasurementsList.Parent.IsDirty = true;
            }
        }

        /// <summary>
        /// Opens a font dialog that starts from the font named in lblFont at the size in
        /// numFontSize, with vector fonts and script changes turned off.
        /// </summary>
        private void btnChooseFont_Click(object sender, EventArgs e)
        {
            //if the font is not found, this event is raised before the form
            //is displayed.
            if (_Loading == false && _MeasurementsList != null)
            {
                FontDialog fontDialog1 = new FontDialog();
                fontDialog1.AllowVectorFonts = false;
                fontDialog1.Font = FontFactory.CreateFont(lblFont.Text, (float)numFontSize.Value);
                fontDialog1.AllowScriptChange = false;

                try
                {
	                // An ArgumentException from the dialog or the font leads to a warning box. Any
	                // other exception is caught with no message.
	                if (fontDialog1.ShowDialog() == DialogResult.OK)
	                {
	                    lblFont.Text = fontDialog1.Font.Name;
	                    // This assignment fires numFontSize_ValueChanged, which builds a font from
	                    // the name and the new size and assigns it. The next line then replaces
	                    // that font with the dialog's own font, so the style chosen in the dialog
	                    // is kept.
	                    numFontSize.Value = (decimal)fontDialog1.Font.Size;
	                    this._MeasurementsList.Font = fontDialog1.Font;
	                    this._MeasurementsList.Parent.IsDirty = true;
	                }
				}
                catch (ArgumentException)
                {
                    MessageBox.Show("The selected font is not supported by the rendering system. Please select a different font.", "Font not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (Exception)
                {
                }
            }
        }
        private void numFontSize_ValueChanged(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                // Only the label's font name and the new size are passed, so the font is rebuilt
                // from those two values alone.
                _MeasurementsList.Font = FontFactory.CreateFont(lblFont.Text , (float)numFontSize.Value );
                this._MeasurementsList.Parent.IsDirty = true;
            }
        }

        private void numWiggleLineWidth_ValueChanged(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                // The decimal value is narrowed to float. For example, 0.3 in the control becomes
                // a width of 0.3f.
                _MeasurementsList.WiggleLineWidth = (float)numWiggleLineWidth.Value;
                this._MeasurementsList.Parent.IsDirty = true;
            }
        }
        private void btnWiggleColor_Click(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                // The button's BackColor serves both as the swatch on screen and as the starting
                // color for the next dialog, so it is updated together with the target.
                ColorDialog colorDlg = new ColorDialog();
                colorDlg.Color = this.btnWiggleColor.BackColor;
                if (colorDlg.ShowDialog() == DialogResult.OK)
                {
                    _MeasurementsList.WiggleLineColor = colorDlg.Color;
                    btnWiggleColor.BackColor = colorDlg.Color;
                    this._MeasurementsList.Parent.IsDirty = true;
                }
            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnWiggleFont_Click(object sender, EventArgs e)
        {
            //if the font is not found, this event is raised before the form
            //is displayed.
            if (_Loading == false && _MeasurementsList != null)
            {
                FontDialog fontDialog1 = new FontDialog();
                // The dialog starts from the wiggle scale font's current name and size.
                fontDialog1.Font = FontFactory.CreateFont(lblWiggleFont.Text, (float)numWiggleFontSize.Value);

                if (fontDialog1.ShowDialog() == DialogResult.OK)
                {
                    lblWiggleFont.Text = fontDialog1.Font.Name;
                    // As with the main font, this fires numWiggleFontSize_ValueChanged first, and
                    // the dialog's font then overwrites the one built there.
                    numWiggleFontSize.Value = (decimal)fontDialog1.Font.Size;
                    this._MeasurementsList.WiggleScaleFont = fontDialog1.Font;
                    this._MeasurementsList.Parent.IsDirty = true;
                }
            }
        }
        private void numWiggleFontSize_ValueChanged(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                // The font is built directly with System.Drawing.Font from the label's name and
                // the new size.
                _MeasurementsList.WiggleScaleFont = new System.Drawing.Font(lblWiggleFont.Text, (float)numWiggleFontSize.Value);
                this._MeasurementsList.Parent.IsDirty = true;
            }
        }

        private void btnWiggleFontColor_Click(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                ColorDialog colorDlg = new ColorDialog();
                colorDlg.Color = this.btnWiggleFontColor.BackColor;
                if (colorDlg.ShowDialog() == DialogResult.OK)
                {
                    _MeasurementsList.WiggleScaleFontColor = colorDlg.Color;
                    btnWiggleFontColor.BackColor = colorDlg.Color;
                    this._MeasurementsList.Parent.IsDirty = true;
                }
            }
        }

        private void numScaleLineWidth_ValueChanged(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                // The scale line width is written the same way as the wiggle line width.
                _MeasurementsList.WiggleScaleLineWidth = (float)numScaleLineWidth.Value;
                this._MeasurementsList.Parent.IsDirty = true;
            }
        }
        private void btnScaleLineColor_Click(object sender, EventArgs e)
        {
            if (_Loading == false && _MeasurementsList != null)
            {
                ColorDialog colorDlg = new ColorDialog();
                // The dialog is seeded with the current scale line color shown on the button.
                colorDlg.Color = this.btnScaleLineColor.BackColor;
                if (colorDlg.ShowDialog() == DialogResult.OK)
                {
                    _MeasurementsList.WiggleScaleLineColor = colorDlg.Color;
                    btnScaleLineColor.BackColor = colorDlg.Color;
                    this._MeasurementsList.Parent.IsDirty = true;
                }
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // The help file path is built from the "SYS" value in the "Environment" section, and
            // the named topic is opened inside it.
            string iniPath = ZalneDor.GetIniString("Environment", "SYS");
            string path = iniPath+"\\misario.chm";
            Help.ShowHelp(null, path, HelpNavigator.Topic, "Misario_Imaging_Help/Measurements/Setting_Measurement_Table_Properties.htm");
            // Handled is set before the base call, so the request counts as served by this form.
            hevent.Handled = true;
            base.OnHelpRequested(hevent);

            base.OnHelpRequested(hevent);
        }
    }
}
