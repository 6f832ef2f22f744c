/*
 * Acts as the property panel for one ReportImage on a report page. It copies the image's settings
 * into controls on the Layout, Image, Rulers and Tracing tabs, and writes user edits straight back
 * to the image, marking its parent dirty. SetTarget stores the image and calls UpdateProps, which
 * fills the controls while mLoading is set and reshapes the form: outside 3D reporting the rulers
 * and the 3D source are hidden and a timepoint picker is built, while in 3D mode the timepoint and
 * default-flag controls are hidden. Two flags keep changes made by the code itself from being
 * written back: mLoading, tested by the ruler, tracing, timepoint and default-flag handlers, and
 * ignoreSelChange, set by the property setters and by the image-source handlers. The 2D and 3D
 * image-type lists exclude each other, since picking a type in one resets the other to index 0 and
 * clears its value on the image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Imaging.SQL;
using Imaging.Utility;
using Imaging.Ceph;

namespace Imaging.Reports.ReportObjects
{
	public partial class ReportImagePropDialog : System.Windows.Forms.Form, IPropDialog
	{
		/// <summary>
		/// Raised from OnClosing, so listeners hear of a close made through btnClose, through
		/// CloseDialog or through the window frame alike.
		/// </summary>
		public event PropDialogClosing OnPropDialogClosing;

		/// <summary>
		/// Set only by SetTarget, and nearly every handler dereferences it, so SetTarget has to run
		/// before the user can touch the controls.
		/// </summary>
		private ReportImage mTargetImage;
		/// <summary>
		/// Fixed at construction. When it is Millimeter, the X, Y, W and H boxes show millimetres;
		/// otherwise they show the stored values as they are.
		/// </summary>
		private PageUnit mUnit;

		/// <summary>
		/// Holds the list passed to PopulateImageTypes; cbShowAll_CheckedChanged refills
		/// comboRalraRix from it when Show all is cleared.
		/// </summary>
		private List<RalraRixTypeEntry> _TypesForExistingImages = new List<RalraRixTypeEntry>();
		/// <summary>
		/// Written by the ImageType setter and read back when the short list is rebuilt, so the
		/// chosen type survives toggling Show all.
		/// </summary>
		private RalraRixTypeEntry _ralraRixTypeDefault;		// the RalraRixType that was set as the layout obj. default

		/// <summary>
		/// True only while UpdateProps copies values into controls, so the handlers that test it do
		/// not write those values back or mark the page dirty.
		/// </summary>
		private bool mLoading;

		internal ReportImagePropDialog(PageUnit unit)
		{
			InitializeComponent();

			this.mUnit = unit;
			this._ralraRixTypeDefault = null;
		}

		public void SetTarget(ReportObjectBase obj)
		{
			// This is an exact type match, so an object of any other type, a subclass of
			// ReportImage included, is ignored and the previous target and control values stay.
			if (obj.GetType() == typeof(ReportImage))
			{
				mTargetImage = (ReportImage)obj;
				UpdateProps();
			}
		}

		public void UpdateProps()
		{
			// Set before any control is touched, so the change events raised below are skipped by
			// every handler that tests mLoading.
			mLoading = true;

			// Without a target, every control keeps its previous value and only mLoading is
			// toggled.
			if (mTargetImage != null)
			{
				// Set controls according to properties of object
				X = mTargetImage.X;
				Y = mTargetImage.Y;
				W = mTargetImage.Width;
				H = mTargetImage.Height;

				// The Print11, ShowBorder, ShowImageTitle and ShowScaleLabel setters wrap their
				// assignment in ignoreSelChange, so their CheckedChanged handlers skip writing the
				// same value back.
				this.Print11 = mTargetImage.Draw11;
				this.ShowBorder = mTargetImage.ShowBorder;
				this.BorderColor = mTargetImage.BorderColor;
				this.BorderWidth = mTargetImage.BorderWidth;
				this.ShowImageTitle = mTargetImage.ShowTitle;
				this.ShowScaleLabel = mTargetImage.ShowScaleLabel;

				// Populate Rulers property tab
				this.txtImageTitle.Text = mTargetImage.ImageTitle;

				// A null settings object for an edge leaves that edge's checkbox as it was.
				TickRulerSettings leftSetting = mTargetImage.GetRulerSettings(TickRulerLocation.Left);
				if (leftSetting != null)
					this.cbRulerLeft.Checked = leftSetting.Active;
				TickRulerSettings rightSetting = mTargetImage.GetRulerSettings(TickRulerLocation.Right);
				if (rightSetting != null)
					this.cbRulerRight.Checked = rightSetting.Active;
				TickRulerSettings topSetting = mTargetImage.GetRulerSettings(TickRulerLocation.Top);
				if (topSetting != null)
					this.cbRulerTop.Checked = topSetting.Active;
				TickRulerSettings bottomSetting = mTargetImage.GetRulerSettings(TickRulerLocation.Bottom);
				if (bottomSetting != null)
					this.cbRulerBottom.Checked = bottomSetting.Active;

				// Populate Tracing property tab
				if (mTargetImage.HasCephData)
				{
					// The tracing tab is filled only when ceph data exists. Otherwise its controls
					// keep their designer values, and their handlers do nothing because they also
					// test HasCephData.
					CephWrap ceph = mTargetImage.GetCephData();
					List<String> analyses = ceph.AvailableAnalyses;

					this.cbAnalysis.Items.Clear();

					foreach (string anal in analyses)
						this.cbAnalysis.Items.Add(anal);

					this.cbAnalysis.SelectedItem = ceph.AnalysisName;

					this.cbShowImage.Checked = ceph.ShowImage;
					this.cbShowLines.Checked = ceph.ShowTracing;
					this.cbShowTeeth.Checked = ceph.ShowTeeth;
					this.cbShowStreaming.Checked = ceph.ShowStreaming;

					// The value is capped at 5 because the control's Maximum is 5 and
					// NumericUpDown throws on an out-of-range Value. A stored 7.5 shows as 5,
					// while 0.3 shows unchanged, and the image keeps 7.5 until the user edits the
					// control.
					this.numTracingLineWidth.Value = Math.Min(5, (decimal)mTargetImage.TracingLineWidth);

					this.cbShowMeasurements.Checked = ceph.ShowNumbers;
					this.lblMeasurementFont.Text = ceph.MeasurementFont.Name;
					// The label and this size control together describe the measurement font, and
					// the font handlers rebuild the font from these two plus the current style.
					this.numMeasurementFontSize.Value = (decimal)ceph.MeasurementFont.Size;

					this.btnLinesColor.BackColor = ceph.TracingColor;
					this.btnTeethColor.BackColor = ceph.TeethColor;
					this.btnStreamingColor.BackColor = ceph.StreamingColor;
				}

				// Time points
				if (LayoutMode.Mode != EditingMode.Reporting_3D)
				{
					// Outside Reporting_3D mode the rulers and the 3D source are hidden, and the
					// timepoint picker moves up into the place of the 3D radio and combo.
					this.groupBoxRulers.Visible = false;

					this.rbVeltalor3D.Visible = false;
					this.combo3DImage.Visible = false;

					// Takes the Top of the now hidden 3D controls, so no blank gap is left in the
					// group.
					this.lblDesignatedTp.Top = this.rbVeltalor3D.Top;
					this.comboDesignatedTp.Top = this.combo3DImage.Top;

					// Add list of standard timepoints
					this.comboDesignatedTp.Items.Clear();
					// The nine fixed entries occupy indexes 0 to 8 in the same order as the switch
					// below and comboDesignatedTp_SelectedIndexChanged. Every index from 9 on
					// holds a custom name.
					this.comboDesignatedTp.Items.Add("Current");
					this.comboDesignatedTp.Items.Add("First");
					this.comboDesignatedTp.Items.Add("Last");
					this.comboDesignatedTp.Items.Add("1 prior to Current");
					this.comboDesignatedTp.Items.Add("2 prior to Current");
					this.comboDesignatedTp.Items.Add("3 prior to Current");
					this.comboDesignatedTp.Items.Add("Initial");
					this.comboDesignatedTp.Items.Add("Progress");
					this.comboDesignatedTp.Items.Add("Final");

					// Add list of custom timepoints (defined by system admin)
					Imaging.Utility.TimepointNames custTpNames = new Imaging.Utility.TimepointNames();
					// Custom names are appended only when loading succeeds. Empty names and names
					// already listed are skipped, so a custom name equal to "Final" gets no entry
					// of its own.
					if (custTpNames.LoadTimepointNames())
					{
						for (int i = 0; i < custTpNames.GetTimepointsCount(); i++)
						{
							string itemName = custTpNames.GetTimepointName(i);
							if ((itemName != "") && !(this.comboDesignatedTp.Items.Contains(itemName)))
							{
								this.comboDesignatedTp.Items.Add(itemName);
							}
						}
					}
					// Add list of timepoints in the loaded patient's database
					if (mTargetImage.MisarioPatientID != "")
					{
						try
						{
							// Each of the patient's timepoint descriptions is added once. Any
							// exception while loading the patient is swallowed, and the list keeps
							// the standard and custom entries.
							Imaging.SQL.Patient loadedPatient =
								Imaging.SQL.Patient.GetPatient(mTargetImage.MisarioPatientID);

							foreach (Imaging.SQL.Timepoint tp in loadedPatient.Timepoints)
							{
								if (!(this.comboDesignatedTp.Items.Contains(tp.Description)))
								{
									this.comboDesignatedTp.Items.Add(tp.Description);
								}
							}
						}
						catch (Exception)
						{
							// unable to determine the patient's timepoints
						}
					}

					// Maps the stored designation to its fixed index; an enum value not listed
					// here leaves the selection unchanged.
					switch (mTargetImage.DesignatedTimepoint)
					{
						case ReportObjectDesignatedTimepoint.Current:
							this.comboDesignatedTp.SelectedIndex = 0;
							break;
						case ReportObjectDesignatedTimepoint.First:
							this.comboDesignatedTp.SelectedIndex = 1;
							break;
						case ReportObjectDesignatedTimepoint.Last:
							this.comboDesignatedTp.SelectedIndex = 2;
							break;
						case ReportObjectDesignatedTimepoint.CurrentMinusOne:
							this.comboDesignatedTp.SelectedIndex = 3;
							break;
						case ReportObjectDesignatedTimepoint.CurrentMinusTwo:
							this.comboDesignatedTp.SelectedIndex = 4;
							break;
						case ReportObjectDesignatedTimepoint.CurrentMinusThree:
							this.comboDesignatedTp.SelectedIndex = 5;
							break;
						case ReportObjectDesignatedTimepoint.Initial:
							this.comboDesignatedTp.SelectedIndex = 6;
							break;
						case ReportObjectDesignatedTimepoint.Progress:
							this.comboDesignatedTp.SelectedIndex = 7;
							break;
						case ReportObjectDesignatedTimepoint.Final:
							this.comboDesignatedTp.SelectedIndex = 8;
							break;
						case ReportObjectDesignatedTimepoint.Custom:
							// Custom names are matched by exact text from index 9 on. If the saved
							// name is no longer listed, this switch selects nothing.
							for (int i = 9; i < this.comboDesignatedTp.Items.Count; i++)
							{
								if (this.comboDesignatedTp.Items[i].ToString() == mTargetImage.DesignatedCustomTimpointName)
								{
									this.comboDesignatedTp.SelectedIndex = i;
									break;
								}
							}
							break;
					}
					// Outside 3D mode the whole Rulers tab is removed, in addition to hiding the
					// group on it.
					this.tabPageProps.TabPages.Remove(this.tabPageRulers);

					// The four designations map one to one onto the cmbDefaultFlag items in
					// designer order; cmbDefaultFlag_SelectedIndexChanged uses the same order in
					// reverse.
					switch (mTargetImage.DefaultType)
					{
						case DefaultLayoutImageDesignation.None:
							this.cmbDefaultFlag.SelectedIndex = 0;
							break;
						case DefaultLayoutImageDesignation.Default:
							this.cmbDefaultFlag.SelectedIndex = 1;
							break;
						case DefaultLayoutImageDesignation.DefaultLeft:
							this.cmbDefaultFlag.SelectedIndex = 2;
							break;
						case DefaultLayoutImageDesignation.DefaultRight:
							this.cmbDefaultFlag.SelectedIndex = 3;
							break;
					}

					// Outside 3D mode the image title editor is hidden, although the title
					// checkbox on the Layout tab stays.
					this.lblImageTitle.Visible = false;
					this.txtImageTitle.Visible = false;
				}
				else
				{
					// hide controls/options that don't apply to Report
					this.lblDesignatedTp.Visible = false;
					this.comboDesignatedTp.Visible = false;
					this.lblDefaultFlag.Visible = false;
					this.cmbDefaultFlag.Visible = false;
				}

			}

			// Clearing the flag here turns the guarded handlers back on for user edits.
			mLoading = false;
		}

		public void CloseDialog()
		{
			// Close runs OnClosing, so callers of CloseDialog also raise OnPropDialogClosing.
			this.Close();
		}

		public void UndoChanges() { }
		public void RedoChanges() { }

		private void ReportImagePropDialog_Load(object sender, EventArgs e)
		{
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The base handling runs first, and only then are the listeners notified.
			base.OnClosing(e);

			if (OnPropDialogClosing != null)
				OnPropDialogClosing(this);
		}


		#region Public Properties

		public ReportImage Target
		{
			get { return mTargetImage; }
		}

		/// <summary>
		/// In millimetre mode the setter shows value × 25.4 with no decimals, and the getter
		/// multiplies the text by 0.0394. For example, a stored 1.5 shows as "38" (38.1 rounded)
		/// and reads back as 38 × 0.0394 = 1.4972. Other units show one decimal. Unparseable text
		/// reads as 0. Y, W and H below follow the same rules.
		/// </summary>
		public float X
		{
			get 
			{
				double X = 0;
				double.TryParse(this.txtX.Text, out X);
				if (mUnit == PageUnit.Millimeter)
					X *= 0.0394;
				return (float)X;
			}
			set 
			{
				if (mUnit == PageUnit.Millimeter)
					this.txtX.Text = (value * 25.4F).ToString("N0");
				else
					this.txtX.Text = value.ToString("N1"); 
			}
		}

		public float Y
		{
			get 
			{
				double Y = 0;
				double.TryParse(this.txtY.Text, out Y);
				if (mUnit == PageUnit.Millimeter)
					Y *= 0.0394;
				return (float)Y;
			}
			set
			{
				if (mUnit == PageUnit.Millimeter)
					this.txtY.Text = (value * 25.4F).ToString("N0");
				else
					this.txtY.Text = value.ToString("N1"); 
			}
		}

		public float W
		{
			get 
			{
				double W = 0;
				double.TryParse(this.txtW.Text, out W);
				if (mUnit == PageUnit.Millimeter)
					W *= 0.0394;
				return (float)W;
			}
			set
			{
				if (this.mUnit == PageUnit.Millimeter)
					this.txtW.Text = (value * 25.4F).ToString("N0");
				else
					this.txtW.Text = value.ToString("N1"); 
			}
		}

		public float H
		{
			get 
			{
				double H = 0;
				double.TryParse(this.txtH.Text, out H);
				if (mUnit == PageUnit.Millimeter)
					H *= 0.0394;
				return (float)H;
			}
			set
			{
				if (mUnit == PageUnit.Millimeter)
					this.txtH.Text = (value * 25.4F).ToString("N0");
				else
					this.txtH.Text = value.ToString("N1"); 
			}
		}

		//Option
		public bool Print11 
		{
			get { return cb11.Checked; }
			set 
			{
				this.ignoreSelChange = true;
				cb11.Checked = value;
				this.ignoreSelChange = false;
			}
		}

		public bool ShowBorder
		{
			get { return cbShowBorder.Checked; }
			set 
			{
				this.ignoreSelChange = true;
				cbShowBorder.Checked = value;
				this.ignoreSelChange = false;
			}
		}

		/// <summary>
		/// The colour is kept as the BackColor of the PictureBox swatch, which btnBorderColor_Click
		/// also updates.
		/// </summary>
		public Color BorderColor
		{
			get { return btnBorderColor.BackColor; }
			set { btnBorderColor.BackColor = value; }
		}

		public int BorderWidth
		{
			get { return (int)numBorderWidth.Value; }
			// Clamps into the control's range, where Minimum is 1 and Maximum is the NumericUpDown
			// default of 100. A value of 0 shows as 1 and 250 shows as 100. Setting Value raises
			// numBorderWidth_ValueChanged, which writes the shown value to the target.
			set
			{
				if (value < numBorderWidth.Minimum)
					numBorderWidth.Value = numBorderWidth.Minimum;
				else if (value > numBorderWidth.Maximum)
					numBorderWidth.Value = numBorderWidth.Maximum;
				else
					numBorderWidth.Value = (decimal)value;
			}
		}

		public bool ShowImageTitle
		{
			get { return cbShowTitle.Checked; }
			set
			{
				this.ignoreSelChange = true;
				cbShowTitle.Checked = value;
				this.ignoreSelChange = false;
			}
		}

		public bool ShowScaleLabel
		{
			get { return cbShowScale.Checked; }
			set
			{
				this.ignoreSelChange = true;
				cbShowScale.Checked = value;
				this.ignoreSelChange = false;
			}
		}

		/// <summary>
		/// True while the code itself changes a control. The option checkboxes and both
		/// image-source combos skip their handlers while it is set, and it is toggled around
		/// individual changes rather than whole loads.
		/// </summary>
		private bool ignoreSelChange;

		/// <summary>
		/// Must be called before the ImageType and Image3DType setters. ImageType searches
		/// comboRalraRix and inserts at index 1, which throws on an empty list, and Image3DType
		/// selects combo3DImage by index. The designer item lists of both combos are replaced here.
		/// </summary>
		public void PopulateImageTypes(List<RalraRixTypeEntry> types)
		{
			this.ignoreSelChange = true;
			_TypesForExistingImages = types;

			comboRalraRix.Items.Clear();
			foreach (RalraRixTypeEntry se in types)
				comboRalraRix.Items.Add(se);

			// This instance is needed only to call GetImageDescriptorList.
			Veltalor3DImageTypeEntry image = new Veltalor3DImageTypeEntry();

			combo3DImage.Items.Clear();
			// "(none)" takes index 0, so item index i stands for Veltalor3DImageType value i - 1.
			// Image3DType, its setter and combo3DImage_SelectedIndexChanged all rely on this
			// offset: index 3 is type 2.
			combo3DImage.Items.Add("(none)");
			string[] list = image.GetImageDescriptorList();
			foreach (string s in list)
				combo3DImage.Items.Add(s);
			// Starts with no 3D type chosen, and ignoreSelChange keeps this selection from
			// reaching the target.
			combo3DImage.SelectedIndex = 0;
			this.ignoreSelChange = false;
		}

		/// <summary>
		/// Index 0 counts as no selection, just like -1, so both give null.
		/// </summary>
		public RalraRixTypeEntry ImageType
		{
			get
			{
				if (comboRalraRix.SelectedIndex > 0)
				{
					return (RalraRixTypeEntry)comboRalraRix.SelectedItem;
				}
				else
				{
					return null;
				}
			}
			// The value must not be null, since its fields are read. Entries are matched by
			// ImageType and ImageView rather than by reference. A type not in the list is inserted
			// at index 1, so the entry at index 0 stays first.
			set
			{
				this.ignoreSelChange = true;
				bool select = false;

				// Remembered so that cbShowAll_CheckedChanged can re-select or re-insert it after
				// rebuilding the list.
				this._ralraRixTypeDefault = value;

				foreach (RalraRixTypeEntry i in comboRalraRix.Items)
				{
					if (i.ImageType == value.ImageType && i.ImageView == value.ImageView)
					{
						comboRalraRix.SelectedItem = i;
						select = true;
						break;
					}
				}

				if (select == false)
				{
					comboRalraRix.Items.Insert(1, value);
					comboRalraRix.SelectedIndex = 1;
				}

				// Checking a radio runs rbImage_CheckedChanged, which does not test
				// ignoreSelChange, so the matching controls are enabled. A match at index 0 checks
				// the 3D radio instead.
				if (comboRalraRix.SelectedIndex > 0)
					rbVeltalor2D.Checked = true;
				else
					rbVeltalor3D.Checked = true;

				this.ignoreSelChange = false;
			}
        }

		/// <summary>
		/// The getter builds a new entry on each call from the index minus one, and index 0 or -1
		/// gives null.
		/// </summary>
		public Veltalor3DImageTypeEntry Image3DType
		{
			get
			{
				if (combo3DImage.SelectedIndex > 0)
				{
					return new Veltalor3DImageTypeEntry()
						{ Type = (Veltalor3DImageType)(combo3DImage.SelectedIndex - 1) };
				}
				else
				{
					return null;
				}
			}
			set
			{
				this.ignoreSelChange = true;
				// The value must not be null, and a Type whose index plus one is past the item
				// count throws. Type 0 selects index 1. Only the 3D radio is checked here; the 2D
				// selection is left as it is.
				combo3DImage.SelectedIndex = (int)value.Type + 1;

				if (combo3DImage.SelectedIndex > 0)
					rbVeltalor3D.Checked = true;
				this.ignoreSelChange = false;
			}
		}

		public void SetStatusImageFromFile()
		{
			// Checking this radio enables Browse and disables both type combos through
			// rbImage_CheckedChanged; the target itself is not changed.
			this.rbImgFromFile.Checked = true;
		}

		#endregion
		#region Private Event Handlers

		private void comboRalraRix_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.ignoreSelChange)
			{
				this.ignoreSelChange = true;

				// A real 2D type makes 2D the only source: the 3D combo returns to "(none)", and
				// the target's 3D type and file flag are cleared. Index 0 clears only the 2D type.
				// ignoreSelChange, set just above, stops combo3DImage_SelectedIndexChanged from
				// acting on that reset.
				if (comboRalraRix.SelectedIndex > 0)
				{
					this.combo3DImage.SelectedIndex = 0;
					this.mTargetImage.Misario3DType = null;
					RalraRixTypeEntry entry = (RalraRixTypeEntry)comboRalraRix.SelectedItem;
					mTargetImage.MisarioImageType = entry;
					mTargetImage.ImageFromFile = false;
				}
				else
				{
					mTargetImage.MisarioImageType = null;
				}
				mTargetImage.Parent.IsDirty = true;

				this.ignoreSelChange = false;
			}
		}

		/// <summary>
		/// Works the same way as comboRalraRix_SelectedIndexChanged, but for the 3D list. Because
		/// of the "(none)" offset, index 4 stores type 3.
		/// </summary>
		private void combo3DImage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.ignoreSelChange)
			{
				this.ignoreSelChange = true;

				if (combo3DImage.SelectedIndex > 0)
				{
					this.comboRalraRix.SelectedIndex = 0;
					mTargetImage.MisarioImageType = null;
					Veltalor3DImageTypeEntry entry
						= new Veltalor3DImageTypeEntry();
					entry.Type = (Veltalor3DImageType)(combo3DImage.SelectedIndex - 1);
					mTargetImage.Misario3DType = entry;
					mTargetImage.ImageFromFile = false;
				}
				else
				{
					mTargetImage.Misario3DType = null;
				}
				mTargetImage.Parent.IsDirty = true;
				this.ignoreSelChange = false;
			}
		}

		/// <summary>
		/// On OK the chosen file becomes the target's LoadedImage and ImageFromFile is set. A file
		/// that Image.FromFile cannot load is only traced and leaves the target unchanged, and
		/// Cancel does nothing.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// get filename to load ...
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Image Files (*.BMP;*.JPG;*.PNG;*.GIF)|*.BMP;*.JPG;*.PNG;*.GIF|All Files (*.*)|*.*";
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string filename = dlg.FileName;
				System.Drawing.Image temp;
				try
				{
					temp = System.Drawing.Image.FromFile(filename);
					this.mTargetImage.LoadedImage = temp;
					this.mTargetImage.ImageFromFile = true;
					mTargetImage.Parent.IsDirty = true;
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine("ReportImagePropDialog::btnBrowse_Click; ", ex.Message);
				}
			}
		}

		/// <summary>
		/// Every text change, keystroke by keystroke, is written straight to the target's title.
		/// </summary>
		private void txtImageTitle_TextChanged(object sender, EventArgs e)
		{
			// set title
			this.mTargetImage.ImageTitle = txtImageTitle.Text;
			mTargetImage.Parent.IsDirty = true;
		}

		private void cbShowBorder_CheckedChanged(object sender, EventArgs e)
		{
		    // The ignoreSelChange test skips the write when the ShowBorder setter changed the box;
		    // the title, scale and 1:1 handlers below work the same way.
		    if (!this.ignoreSelChange)
            {
                this.mTargetImage.ShowBorder = cbShowBorder.Checked;
                mTargetImage.Parent.IsDirty = true;
		    }
		}

		private void cbShowTitle_CheckedChanged(object sender, EventArgs e)
		{
		    if (!this.ignoreSelChange)
		    {
			    this.mTargetImage.ShowTitle = cbShowTitle.Checked;
			    mTargetImage.Parent.IsDirty = true;
		    }
		}

		private void cbShowScale_CheckedChanged(object sender, EventArgs e)
		{
            if (!this.ignoreSelChange)
            {
                this.mTargetImage.ShowScaleLabel = cbShowScale.Checked;
                mTargetImage.Parent.IsDirty = true;
            }
		}

		private void cb11_CheckedChanged(object sender, EventArgs e)
		{
		    if (!this.ignoreSelChange)
		    {
			    // The "Print 1:1" box is stored in the target's Draw11 property.
			    this.mTargetImage.Draw11 = cb11.Checked;
			    mTargetImage.Parent.IsDirty = true;
		    }
		}



		private void btnClose_Click(object sender, EventArgs e)
		{
			// Takes the same closing path as CloseDialog, so OnPropDialogClosing is raised.
			this.Close();
		}


		#region HiddenControls

		private void txtX_KeyDown(object sender, KeyEventArgs e)
		{
			if (mTargetImage.Locked)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
				return;
			}

			if (e.KeyCode == Keys.Return)
			{
				float X = 0;
				float.TryParse(this.txtX.Text, out X);
				if (mUnit == PageUnit.Millimeter)
					X *= 0.0394f;
				mTargetImage.X = X;
				mTargetImage.Parent.IsDirty = true;
			}

			if (!char.IsNumber((Char)e.KeyCode) && (Char)e.KeyCode != '.' && e.KeyCode != Keys.Back)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
			}

		}

		private void txtY_KeyDown(object sender, KeyEventArgs e)
		{
			if (mTargetImage.Locked)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
				return;
			}

			if (e.KeyCode == Keys.Return)
			{
				float Y = 0;
				float.TryParse(this.txtY.Text, out Y);
				if (mUnit == PageUnit.Millimeter)
					Y *= 0.0394f;
				mTargetImage.Y = Y;
				mTargetImage.Parent.IsDirty = true;
			}

			if (!char.IsNumber((Char)e.KeyCode) && (Char)e.KeyCode != '.' && e.KeyCode != Keys.Back)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
			}

		}

		private void txtW_KeyDown(object sender, KeyEventArgs e)
		{
			if (mTargetImage.Locked)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
				return;
			}

			if (e.KeyCode == Keys.Return)
			{
				float W = 0;
				float.TryParse(this.txtW.Text, out W);
				if (mUnit == PageUnit.Millimeter)
					W *= 0.0394f;
				mTargetImage.Width = W;
				mTargetImage.Parent.IsDirty = true;
			}

			if (!char.IsNumber((Char)e.KeyCode) && (Char)e.KeyCode != '.' && e.KeyCode != Keys.Back)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
			}
		}

		private void txtH_KeyDown(object sender, KeyEventArgs e)
		{
			if (mTargetImage.Locked)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
				return;
			}

			if (e.KeyCode == Keys.Return)
			{
				float H = 0;
				float.TryParse(this.txtH.Text, out H);
				if (mUnit == PageUnit.Millimeter)
					H *= 0.0394f;
				mTargetImage.Height = H;
				mTargetImage.Parent.IsDirty = true;
			}

			if (!char.IsNumber((Char)e.KeyCode) && (Char)e.KeyCode != '.' && e.KeyCode != Keys.Back)
			{
				e.SuppressKeyPress = true;
				e.Handled = true;
			}
		}

		private void btnBorderColor_Click(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			// The dialog opens on the current swatch colour. OK updates both the swatch and the
			// target, and Cancel leaves both unchanged.
			dlg.Color = btnBorderColor.BackColor;

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				btnBorderColor.BackColor = dlg.Color;
				mTargetImage.BorderColor = dlg.Color;
				mTargetImage.Parent.IsDirty = true;
			}

		}

		private void numBorderWidth_ValueChanged(object sender, EventArgs e)
		{
			// Runs on every value change, including changes made by the BorderWidth setter.
			mTargetImage.BorderWidth = (int)this.numBorderWidth.Value;
			mTargetImage.Parent.IsDirty = true;
		}

		private void rbImage_CheckedChanged(object sender, EventArgs e)
		{
			// This handler is shared by all three radios. A switch raises it for the radio being
			// cleared and for the one being set, and the enable states are recomputed from all
			// three each time, so either order ends the same. Show all and Rename follow the 2D
			// radio.
			comboRalraRix.Enabled = this.rbVeltalor2D.Checked;
			cbShowAll.Enabled = this.rbVeltalor2D.Checked;
		    this.btnRename.Enabled = rbVeltalor2D.Checked;

			combo3DImage.Enabled = this.rbVeltalor3D.Checked;

			this.btnBrowse.Enabled = this.rbImgFromFile.Checked;
		}

		private void cbRulerLeft_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading)
			{
				// Only toggles Active on the edge's existing settings. When GetRulerSettings
				// returns null, the click changes the checkbox alone. The other three edges work
				// the same way.
				TickRulerSettings leftRuler = mTargetImage.GetRulerSettings(TickRulerLocation.Left);
				if (leftRuler != null)
				{
					leftRuler.Active = this.cbRulerLeft.Checked;
					mTargetImage.Parent.IsDirty = true;
				}
			}
		}

		private void cbRulerRight_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading)
			{
				TickRulerSettings rightRuler = mTargetImage.GetRulerSettings(TickRulerLocation.Right);
				if (rightRuler != null)
				{
					rightRuler.Active = this.cbRulerRight.Checked;
					mTargetImage.Parent.IsDirty = true;
				}
			}
		}

		private void cbRulerTop_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading)
			{
				TickRulerSettings topRuler = mTargetImage.GetRulerSettings(TickRulerLocation.Top);
				if (topRuler != null)
				{
					topRuler.Active = this.cbRulerTop.Checked;
					mTargetImage.Parent.IsDirty = true;
				}
			}
		}

		private void cbRulerBottom_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading)
			{
				TickRulerSettings bottomRuler = mTargetImage.GetRulerSettings(TickRulerLocation.Bottom);
				if (bottomRuler != null)
				{
					bottomRuler.Active = this.cbRulerBottom.Checked;
					mTargetImage.Parent.IsDirty = true;
				}
			}
		}

		private void btnRulerSettingsLeft_Click(object sender, EventArgs e)
		{
			// Opens the modal settings dialog with this edge's settings object, which
			// GetRulerSettings may return as null. The other three buttons differ only in the edge
			// they pass.
			TickRulerSettingsDialog diag = new TickRulerSettingsDialog(
				mTargetImage.GetRulerSettings(TickRulerLocation.Left), TickRulerLocation.Left, this);
			diag.ShowDialog();
		}

		private void btnRulerSettingsRight_Click(object sender, EventArgs e)
		{
			TickRulerSettingsDialog diag = new TickRulerSettingsDialog(
				mTargetImage.GetRulerSettings(TickRulerLocation.Right), TickRulerLocation.Right, this);
			diag.ShowDialog();
		}

		private void btnRulerSettingsTop_Click(object sender, EventArgs e)
		{
			TickRulerSettingsDialog diag = new TickRulerSettingsDialog(
				mTargetImage.GetRulerSettings(TickRulerLocation.Top), TickRulerLocation.Top, this);
			diag.ShowDialog();
		}

		private void btnRulerSettingsBottom_Click(object sender, EventArgs e)
		{
			TickRulerSettingsDialog diag = new TickRulerSettingsDialog(
				mTargetImage.GetRulerSettings(TickRulerLocation.Bottom), TickRulerLocation.Bottom, this);
			diag.ShowDialog();
		}

		private void cbAnalysis_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				// The analysis name goes into the ceph data. Unlike the display handlers below,
				// this one does not set TemplateChanged.
				mTargetImage.GetCephData().AnalysisName = (string)this.cbAnalysis.SelectedItem;
				mTargetImage.Parent.IsDirty = true;
			}
		}

		private void cbShowImage_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				mTargetImage.GetCephData().ShowImage = this.cbShowImage.Checked;
				mTargetImage.Parent.IsDirty = true;
                // Besides marking the page dirty, each ceph display change also flags
                // Parent.Parent.TemplateChanged. Every handler from here through
                // numMeasurementFontSize_ValueChanged does both.
                mTargetImage.Parent.Parent.TemplateChanged = true;
			}
		}

		private void cbShowLines_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				mTargetImage.GetCephData().ShowTracing = this.cbShowLines.Checked;
				mTargetImage.Parent.IsDirty = true;
                mTargetImage.Parent.Parent.TemplateChanged = true;
			}
		}

		private void cbShowTeeth_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				mTargetImage.GetCephData().ShowTeeth = this.cbShowTeeth.Checked;
				mTargetImage.Parent.IsDirty = true;
                mTargetImage.Parent.Parent.TemplateChanged = true;
			}
		}

		private void cbShowStreaming_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				mTargetImage.GetCephData().ShowStreaming = this.cbShowStreaming.Checked;
				mTargetImage.Parent.IsDirty = true;
                mTargetImage.Parent.Parent.TemplateChanged = true;
			}
		}

		private void btnLinesColor_Click(object sender, EventArgs e)
		{
			// Without ceph data a click does nothing, and not even the colour dialog opens.
			if (!mLoading && mTargetImage.HasCephData)
			{
				ColorDialog dlg = new ColorDialog();
				dlg.Color = this.btnLinesColor.BackColor;

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					btnLinesColor.BackColor = dlg.Color;
					mTargetImage.GetCephData().TracingColor = dlg.Color;
					mTargetImage.Parent.IsDirty = true;
                    mTargetImage.Parent.Parent.TemplateChanged = true;
				}
			}
		}

		private void btnTeethColor_Click(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				ColorDialog dlg = new ColorDialog();
				dlg.Color = this.btnTeethColor.BackColor;

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.btnTeethColor.BackColor = dlg.Color;
					mTargetImage.GetCephData().TeethColor = dlg.Color;
					mTargetImage.Parent.IsDirty = true;
                    mTargetImage.Parent.Parent.TemplateChanged = true;
				}
			}
		}

		private void btnStreamingColor_Click(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				ColorDialog dlg = new ColorDialog();
				dlg.Color = this.btnStreamingColor.BackColor;

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					this.btnStreamingColor.BackColor = dlg.Color;
					mTargetImage.GetCephData().StreamingColor = dlg.Color;
					mTargetImage.Parent.IsDirty = true;
                    mTargetImage.Parent.Parent.TemplateChanged = true;
				}
			}
		}

		private void numTracingLineWidth_ValueChanged(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				// The line width is stored on the image itself, not in the ceph data.
				mTargetImage.TracingLineWidth = (float)this.numTracingLineWidth.Value;
				mTargetImage.Parent.IsDirty = true;
                mTargetImage.Parent.Parent.TemplateChanged = true;
			}
		}

		private void cbShowMeasurements_CheckedChanged(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				mTargetImage.GetCephData().ShowNumbers = this.cbShowMeasurements.Checked;
				mTargetImage.Parent.IsDirty = true;
                mTargetImage.Parent.Parent.TemplateChanged = true;
			}
		}

		private void btnMeasurementsFont_Click(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				FontDialog dlg = new FontDialog();
				// The dialog opens on the font as currently shown: the name from the label, the
				// size from the control and the style from the stored font.
				dlg.Font = FontFactory.CreateFont(
						this.lblMeasurementFont.Text,
						(float)this.numMeasurementFontSize.Value,
						mTargetImage.GetCephData().MeasurementFont.Style);

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The label is updated before the size because setting the size raises
					// numMeasurementFontSize_ValueChanged, which builds a font from the label
					// text. The assignment after that then stores the dialog's own font in place
					// of the one built there.
					this.lblMeasurementFont.Text = dlg.Font.Name;
					numMeasurementFontSize.Value = (decimal)dlg.Font.Size;
					mTargetImage.GetCephData().MeasurementFont = dlg.Font;
					mTargetImage.Parent.IsDirty = true;
                    mTargetImage.Parent.Parent.TemplateChanged = true;
				}
			}
		}

		private void numMeasurementFontSize_ValueChanged(object sender, EventArgs e)
		{
			if (!mLoading && mTargetImage.HasCephData)
			{
				// Rebuilds the font from the label's name and the new size while keeping the
				// stored style. For example, an 8 pt bold font moved to 8.5 becomes the same face
				// at 8.5 pt, still bold.
				mTargetImage.GetCephData().MeasurementFont = 
					FontFactory.CreateFont(
						this.lblMeasurementFont.Text, 
						(float)this.numMeasurementFontSize.Value,
						mTargetImage.GetCephData().MeasurementFont.Style);
				mTargetImage.Parent.IsDirty = true;
                mTargetImage.Parent.Parent.TemplateChanged = true;
			}
		}

		#endregion

		private void comboDesignatedTp_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Indexes 0 to 8 map to the fixed designations in the order UpdateProps lists them.
			// Any higher index writes the item's text to DesignatedCustomTimpointName.
			if (!mLoading)
			{

                // Designated timepoint
                switch (this.comboDesignatedTp.SelectedIndex)
				{
					case 0:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.Current;
						break;
					case 1:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.First;
						break;
					case 2:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.Last;
						break;
					case 3:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.CurrentMinusOne;
						break;
					case 4:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.CurrentMinusTwo;
						break;
					case 5:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.CurrentMinusThree;
						break;
					case 6:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.Initial;
						break;
					case 7:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.Progress;
						break;
					case 8:
						mTargetImage.DesignatedTimepoint = ReportObjectDesignatedTimepoint.Final;
						break;
					default:
						this.mTargetImage.DesignatedCustomTimpointName = this.comboDesignatedTp.SelectedItem.ToString();
						break;
				}
				mTargetImage.Parent.IsDirty = true;
			}
		}

		private void cbShowAll_CheckedChanged(object sender, EventArgs e)
		{
			// When the box is cleared, the list is rebuilt from _TypesForExistingImages, and the
			// remembered default is re-selected by type and view or inserted at index 1. When it
			// is checked, every descriptor from ImageDescriptors becomes a new entry. Because
			// ignoreSelChange is set, neither rebuild changes the target's type, even though the
			// visible selection moves.
			if (!this.cbShowAll.Checked)
			{
				// List only valid, existing standard known type/views
				this.ignoreSelChange = true;

				this.comboRalraRix.Items.Clear();
				foreach (RalraRixTypeEntry se in this._TypesForExistingImages)
					this.comboRalraRix.Items.Add(se);

				if (this._ralraRixTypeDefault != null)
				{
					bool found = false;

					foreach (RalraRixTypeEntry i in comboRalraRix.Items)
					{
						if (i.ImageType == this._ralraRixTypeDefault.ImageType &&
							i.ImageView == this._ralraRixTypeDefault.ImageView)
						{
							comboRalraRix.SelectedItem = i;
							found = true;
							break;
						}
					}

					if (found == false)
					{
						comboRalraRix.Items.Insert(1, this._ralraRixTypeDefault);
						comboRalraRix.SelectedIndex = 1;
					}
				}

				this.ignoreSelChange = false;
			}
			else
			{
				// List ALL available image types/views

				this.ignoreSelChange = true;

				this.comboRalraRix.Items.Clear();

				foreach (ImageDescriptorItem item in ImageDescriptors.GetDescriptorList())
				{
					RalraRixTypeEntry entry = new RalraRixTypeEntry();
					entry.ImageDescriptor = item.Descriptor;
					entry.ImageType = item.Type;
					entry.ImageView = item.View;
					comboRalraRix.Items.Add(entry);
					// Re-selecting index 0 on each pass leaves the first descriptor selected at
					// the end; an empty descriptor list leaves nothing selected.
					comboRalraRix.SelectedIndex = 0;
				}

				this.ignoreSelChange = false;
			}
		}

		private void btnRename_Click(object sender, EventArgs e)
		{
			// Works on any selected entry, index 0 included. The new name is stored through
			// ImageDescriptors.SetImageDescriptor, keyed by the entry's type and view.
			if (this.comboRalraRix.SelectedIndex >= 0)
			{
				RalraRixTypeEntry item = (RalraRixTypeEntry)this.comboRalraRix.SelectedItem;

				ImageDescriptorRenameDialog dlg = new ImageDescriptorRenameDialog();

				dlg.ImageDescriptor = item.ImageDescriptor;

				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// save the descriptor name to the system INI file
					item.ImageDescriptor = dlg.ImageDescriptor;

					ImageDescriptors.SetImageDescriptor(
						item.ImageType, item.ImageView, item.ImageDescriptor);

					this.ignoreSelChange = true;
					// The entry is removed and re-inserted at the same index so the combo shows
					// the new name. ignoreSelChange keeps this from being handled as a new
					// selection of the target's type.
					int cur = this.comboRalraRix.SelectedIndex;
					this.comboRalraRix.Items.RemoveAt(cur);
					this.comboRalraRix.Items.Insert(cur, item);
					this.comboRalraRix.SelectedIndex = cur;
					this.ignoreSelChange = false;
				}
			}
		}


		private void cmbDefaultFlag_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Unlike the other handlers, this one also tests for a missing target. Its indexes
			// follow the designer item order None, Default Image, Default Left Image, Default
			// Right Image.
			if (!mLoading && this.mTargetImage != null)
			{
				switch (this.cmbDefaultFlag.SelectedIndex)
				{
					case 0:
						// None
						this.mTargetImage.DefaultType = DefaultLayoutImageDesignation.None;
						break;
					case 1:
						// Default
						this.mTargetImage.DefaultType = DefaultLayoutImageDesignation.Default;
						break;
					case 2:
						// Default left/right
						this.mTargetImage.DefaultType = DefaultLayoutImageDesignation.DefaultLeft;
						break;
					case 3:
						// Default left/right
						this.mTargetImage.DefaultType = DefaultLayoutImageDesignation.DefaultRight;
						break;
				}
				mTargetImage.Parent.IsDirty = true;
			}
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // The folder is read from the "SYS" key of the "Environment" section, and the help
            // file name is appended to it. The given topic is then opened in that file, and the
            // request is marked handled before the base call.
            string iniFilePath = ZalneDor.GetIniString("Environment", "SYS");
            iniFilePath += "\\misario.chm";
            Help.ShowHelp(this, iniFilePath, HelpNavigator.Topic, "Misario_Imaging_Help\\3DReports\\Setting_Image_Properties.htm");
            hevent.Handled = true;

            base.OnHelpRequested(hevent);
        }

		#endregion

        
    }
}
