/*
 * A modeless dialog that edits the cross-section ruler settings held in a ReportImage's
 * SliceMarks. SetTarget takes the image and calls UpdateProps, which loads every setting into the
 * controls through the public properties in the control-interface region. Change handlers then
 * write each edited value straight into SliceMarks and set the parent's IsDirty flag, so edits
 * apply live with no OK step. The _DialogShown flag gates those writes: it stays false until
 * OnShown and is cleared while UpdateProps loads the controls. Closing raises OnPropDialogClosing
 * so the owner can release the dialog.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Imaging.Reports.ReportObjects
{
	public partial class ReportImageSliceRulerPropDialog : Form, IPropDialog
	{
		/// <summary>
		/// Image whose SliceMarks are edited; null until SetTarget receives a ReportImage, and
		/// UpdateProps does nothing while it is null.
		/// </summary>
		private ReportImage _TargetImage;
		/// <summary>
		/// Change handlers write to the target only while this is true. UpdateProps clears it
		/// before loading the controls so that setting them does not write the same values back or
		/// mark the report dirty, then restores the earlier value. OnShown sets it.
		/// </summary>
		private bool _DialogShown;

		public ReportImageSliceRulerPropDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Runs after Load, so controls filled before the dialog first appears do not trigger
		/// writes back to the target.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			_DialogShown = true;
		}

		/// <summary>
		/// The closing event is raised after base processing, so listeners run after any Closing
		/// handlers attached to the form.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			if (OnPropDialogClosing != null)
				OnPropDialogClosing(this);
		}

		public event PropDialogClosing OnPropDialogClosing;

		public void SetTarget(ReportObjectBase obj)
		{
			// Exact type comparison: an object of a class derived from ReportImage does not match,
			// and the previous target and control values stay as they were.
			if (obj.GetType() == typeof(ReportImage))
			{
				_TargetImage = (ReportImage)obj;
				UpdateProps();
			}
		}

		/// <summary>
		/// Reloads the controls from the target; it can be called again while the dialog is open to
		/// refresh it after the target changes elsewhere.
		/// </summary>
		public void UpdateProps()
		{
			if (this._TargetImage != null)
			{
				// Saving the old flag lets a refresh made while the dialog is open resume live
				// writing afterwards, while a call made before showing leaves the flag false.
				bool wasShown = _DialogShown;
				_DialogShown = false;

				this.ShowSliceRuler = _TargetImage.SliceMarks.ShowRuler;
				this.ShowViewedOnly = _TargetImage.SliceMarks.ShowViewedOnly;
				this.SliceRulerShowBaseline = _TargetImage.SliceMarks.ShowRulerBaseLine;
				this.SliceRulerColor = _TargetImage.SliceMarks.RulerColor;
				this.SliceRulerLineWidth = _TargetImage.SliceMarks.LineWidth;
				this.SliceLargeTickInterval = _TargetImage.SliceMarks.LargeTickInterval;
				this.SliceLargeTickSize = _TargetImage.SliceMarks.LargeTickLength;
				this.SliceSmallTickSize = _TargetImage.SliceMarks.SmallTickLength;
				this.SliceFontColor = _TargetImage.SliceMarks.FontColor;
				this.SliceFontSize = _TargetImage.SliceMarks.FontSize;
				this.SliceFontName = _TargetImage.SliceMarks.FontName;
				this.ShowBackground = _TargetImage.SliceMarks.ShowBackground;
				this.BackgroundColor = _TargetImage.SliceMarks.BackgroundColor;
				this.FlipVertically = _TargetImage.SliceMarks.FlipVertically;
				this.RotateNumbers = _TargetImage.SliceMarks.RotateNumbers;
				this.GroupNumberPosition = _TargetImage.SliceMarks.GroupNumberPosition;

				// Only the first slice group's StartY drives the track bar, and with no groups the
				// bar keeps its earlier range and value.
				if (_TargetImage.SliceMarks.SliceGroups.Count > 0)
				{
					//since we are drawing from the bottom up

					SetSliceYPositionData(0,
						_TargetImage.OriginalImageSize.Height,
						(int)_TargetImage.SliceMarks.SliceGroups[0].StartY);

				}
				_DialogShown = wasShown;
			}
		}

		public void CloseDialog()
		{
			this.Close();
		}

		public void UndoChanges()
		{

		}

		public void RedoChanges()
		{

		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}



		#region Control interfaces

		public bool ShowSliceRuler
		{
			get
			{
				return cbShowCsRuler.Checked;
			}
			set
			{
				this.cbShowCsRuler.Checked = value;
			}
		}

		public bool ShowViewedOnly
		{
			get
			{
				return cbViewedOnly.Checked;
			}

			set
			{
				cbViewedOnly.Checked = value;
			}
		}

		public bool SliceRulerShowBaseline
		{
			get
			{
				return cbSlicesShowBaseline.Checked;
			}
			set
			{
				cbSlicesShowBaseline.Checked = value;
			}
		}

		public System.Drawing.Color SliceRulerColor
		{
			get
			{
				return this.pbSlicesRulerColor.BackColor;
			}
			set
			{
				pbSlicesRulerColor.BackColor = value;
			}
		}

		/// <summary>
		/// The decimal conversion means a value outside the control's 0.1 to 5 range throws
		/// ArgumentOutOfRangeException instead of being clamped.
		/// </summary>
		public float SliceRulerLineWidth
		{
			get
			{
				return (float)numLineWidth.Value;
			}
			set
			{
				numLineWidth.Value = (decimal)value;
			}
		}

		/// <summary>
		/// The designer limits this control to 1 through 50; values outside that range throw when
		/// assigned.
		/// </summary>
		public int SliceLargeTickInterval
		{
			get
			{
				return (int)numLargeTickSpacing.Value;
			}
			set
			{
				numLargeTickSpacing.Value = (decimal)value;
			}
		}

		public float SliceSmallTickSize
		{
			get
			{
				return (float)numSmallTickSize.Value;
			}
			set
			{
				numSmallTickSize.Value = (decimal)value;
			}
		}

		public float SliceLargeTickSize
		{
			get
			{
				return (float)numLargeTickSize.Value;
			}
			set
			{
				numLargeTickSize.Value = (decimal)value;
			}
		}

		public System.Drawing.Color SliceFontColor
		{
			get
			{
				return this.pbSlicesFontColor.BackColor;
			}
			set
			{
				this.pbSlicesFontColor.BackColor = value;
			}
		}

		/// <summary>
		/// The control's minimum is 5, and its maximum is the NumericUpDown default of 100;
		/// out-of-range sizes throw when assigned.
		/// </summary>
		public float SliceFontSize
		{
			get
			{
				return (float)numFontSize.Value;
			}
			set
			{
				numFontSize.Value = (decimal)value;
			}
		}

		public string SliceFontName
		{
			get
			{
				return lblFontName.Text;
			}
			set
			{
				lblFontName.Text = value;
			}
		}

		public bool ShowBackground
		{
			get
			{
				return this.cbShowBackground.Checked;
			}
			set
			{
				cbShowBackground.Checked = value;
			}
		}

		public System.Drawing.Color BackgroundColor
		{
			get
			{
				return this.pbBackgroundColor.BackColor;
			}
			set
			{
				this.pbBackgroundColor.BackColor = value;
			}
		}

		public bool FlipVertically
		{
			get
			{
				return this.cbFlipVertically.Checked;
			}
			set
			{
				this.cbFlipVertically.Checked = value;
			}
		}

		public bool RotateNumbers
		{
			get
			{
				return this.cbRotateNums.Checked;
			}
			set
			{
				this.cbRotateNums.Checked = value;
			}
		}

		public SliceRulerGroupNumberPosition GroupNumberPosition
		{
			// Center is tested first and Right is the fallback, so when no button is checked this
			// reports Right.
			get
			{
				if (this.rbGroupnumberCenter.Checked)
					return SliceRulerGroupNumberPosition.Center;
				else if (this.rbGroupnumberLeft.Checked)
					return SliceRulerGroupNumberPosition.Left;
				else return SliceRulerGroupNumberPosition.Right;
			}
			set
			{
				// Any value other than Left or Right selects Center. Checking one button unchecks
				// its siblings, since they share the same parent.
				if (value == SliceRulerGroupNumberPosition.Left)
					this.rbGroupnumberLeft.Checked = true;
				else if (value == SliceRulerGroupNumberPosition.Right)
					this.rbGroupnumberRight.Checked = true;
				else this.rbGroupnumberCenter.Checked = true;


			}
		}

		/// <summary>
		/// The bar is vertical with its minimum at the bottom, so it stores max minus the
		/// y-coordinate. Example: min 0, max 1000, initial 300 gives a value of 700. When initial
		/// is max or greater, the value is left as it is.
		/// </summary>
		public void SetSliceYPositionData(int min, int max, int initial)
		{
			this.trackSlicePosition.Minimum = min;
			this.trackSlicePosition.Maximum = max;

			if (initial < max)
				this.trackSlicePosition.Value = max - initial;
		}
		#endregion


		private void cbShowCsRuler_CheckedChanged(object sender, EventArgs e)
		{
			if (_DialogShown)
			{
				this._TargetImage.SliceMarks.ShowRuler = this.cbShowCsRuler.Checked;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		private void cbSlicesShowBaseline_CheckedChanged(object sender, EventArgs e)
		{
			if (_DialogShown)
			{
				_TargetImage.SliceMarks.ShowRulerBaseLine = cbSlicesShowBaseline.Checked;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		private void cbViewedOnly_CheckedChanged(object sender, EventArgs e)
		{
			if (_DialogShown)
			{
				_TargetImage.SliceMarks.ShowViewedOnly = this.cbViewedOnly.Checked;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		/// <summary>
		/// Reverses the mapping in SetSliceYPositionData: with Maximum 1000 and Value 700 the
		/// target receives y = 300.
		/// </summary>
		private void trackSlicePosition_Scroll(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				this._TargetImage.SliceMarks.SetYPosition(this.trackSlicePosition.Maximum - this.trackSlicePosition.Value);
				_TargetImage.Parent.IsDirty = true;
			}

		}


		/// <summary>
		/// Picking a color sets the box's BackColor, which raises no change handler, so the target
		/// is written here directly.
		/// </summary>
		private void pbSlicesRulerColor_Click(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				ColorDialog cd = new ColorDialog();
				cd.Color = pbSlicesRulerColor.BackColor;
				if (cd.ShowDialog() == DialogResult.OK)
				{
					pbSlicesRulerColor.BackColor = cd.Color;
					_TargetImage.SliceMarks.RulerColor = cd.Color;
					_TargetImage.Parent.IsDirty = true;
				}
			}
		}

		private void numLineWidth_ValueChanged(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				_TargetImage.SliceMarks.LineWidth = (float)this.numLineWidth.Value;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		private void numLargeTickSpacing_ValueChanged(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				_TargetImage.SliceMarks.LargeTickInterval = this.SliceLargeTickInterval;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		private void numSmallTickSize_ValueChanged(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				_TargetImage.SliceMarks.SmallTickLength = this.SliceSmallTickSize;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		private void numLargeTickSize_ValueChanged(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				_TargetImage.SliceMarks.LargeTickLength = this.SliceLargeTickSize;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		private void pbSlicesFontColor_Click(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				ColorDialog cd = new ColorDialog();
				cd.Color = pbSlicesFontColor.BackColor;
				if (cd.ShowDialog() == DialogResult.OK)
				{
					pbSlicesFontColor.BackColor = cd.Color;
					_TargetImage.SliceMarks.FontColor = cd.Color;
					_TargetImage.Parent.IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Not gated by _DialogShown. Setting numFontSize.Value also raises
		/// numFontSize_ValueChanged, which writes FontSize again when the dialog is shown. The
		/// style is stored only here, since no other control carries it.
		/// </summary>
		private void btnFont_Click(object sender, EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = FontFactory.CreateFont(lblFontName.Text, (float)numFontSize.Value);
			if (fd.ShowDialog() == DialogResult.OK)
			{
				lblFontName.Text = fd.Font.Name;
				// Converting SizeInPoints to decimal throws if the chosen size is outside the
				// control's 5 to 100 range, and then the target keeps its old font.
				numFontSize.Value = (decimal)fd.Font.SizeInPoints;
				_TargetImage.SliceMarks.FontSize = fd.Font.SizeInPoints;
				_TargetImage.SliceMarks.FontName = fd.Font.Name;
				_TargetImage.SliceMarks.FontStyle = fd.Font.Style;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		private void numFontSize_ValueChanged(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				_TargetImage.SliceMarks.FontSize = (float)numFontSize.Value;
				_TargetImage.Parent.IsDirty = true;
			}
		}

		private void cbShowBackground_CheckedChanged(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				// SliceMarks is checked for null here, unlike in the earlier handlers.
				if (_TargetImage.SliceMarks != null)
				{
					_TargetImage.SliceMarks.ShowBackground = cbShowBackground.Checked;
					_TargetImage.Parent.IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Not gated by _DialogShown, so it works whenever a target is set.
		/// </summary>
		private void pbBackgroundColor_Click(object sender, EventArgs e)
		{
			if (_TargetImage.SliceMarks != null)
			{
				ColorDialog cd = new ColorDialog();
				cd.Color = pbBackgroundColor.BackColor;
				if (cd.ShowDialog() == DialogResult.OK)
				{
					pbBackgroundColor.BackColor = cd.Color;
					_TargetImage.SliceMarks.BackgroundColor = cd.Color;
					_TargetImage.Parent.IsDirty = true;
				}
			}
		}

		private void cbFlipVertically_CheckedChanged(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				if (_TargetImage.SliceMarks != null)
				{
					_TargetImage.SliceMarks.FlipVertically = this.cbFlipVertically.Checked;
					_TargetImage.Parent.IsDirty = true;
				}
			}
		}

		private void cbRotateNums_CheckedChanged(object sender, EventArgs e)
		{
			if (_DialogShown == true)
			{
				if (_TargetImage.SliceMarks != null)
				{
					_TargetImage.SliceMarks.RotateNumbers = this.cbRotateNums.Checked;
					_TargetImage.Parent.IsDirty = true;
				}
			}
		}

		private void ReportImageSliceRulerPropDialog_Load(object sender, EventArgs e)
		{

		}
		
		/// <summary>
		/// All three group-number radio buttons share this handler, so it runs both for the button
		/// losing its check and for the one gaining it. It reads all three buttons rather than the
		/// sender, using the same Center, Left, Right precedence as the GroupNumberPosition getter.
		/// </summary>
		private void rbGroupnumberCenter_CheckedChanged(object sender, EventArgs e)
		{
			
			if (_DialogShown == true)
			{
				if (this.rbGroupnumberCenter.Checked)
					_TargetImage.SliceMarks.GroupNumberPosition = SliceRulerGroupNumberPosition.Center;
				else if (this.rbGroupnumberLeft.Checked)
					_TargetImage.SliceMarks.GroupNumberPosition = SliceRulerGroupNumberPosition.Left;
				else 
					_TargetImage.SliceMarks.GroupNumberPosition = SliceRulerGroupNumberPosition.Right;

				_TargetImage.Parent.IsDirty = true;
			}
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			// The help file's folder is read from the "SYS" key of the "Environment" section, and
			// the compiled help file name is appended with a backslash.
			String sIniFile = ZalneDor.GetIniString("Environment", "SYS");
			String sChmFile = sIniFile + "\\producthelp.chm";
			String sHTML = "Product_Help/3DReports/Displaying_a_Cross-Section_Ruler.htm";
			Help.ShowHelp(this, sChmFile, HelpNavigator.Topic, sHTML);
			// Marking the request handled stops it from bubbling up to the parent controls after
			// this help topic opens.
			hevent.Handled = true;
			base.OnHelpRequested(hevent);
			base.OnHelpRequested(hevent);
		}

	}
}
