/*
 * Dialog that edits spotlight settings held in a shared Configuration object: beam width and
 * height, symmetry, contrast, sharpen, brightness, saturation, hue and inversion. The constructor
 * loads the trackbars, labels and checkboxes from that object and remembers the image-adjustment
 * values. Each of the five adjustment sliders and the invert box writes straight into the
 * Configuration, sets SpotLight.IsSettingsChanged and calls
 * SpotLightMainForm.ApplyOrRevertChangesToSpotLight for a live preview. Apply copies size,
 * contrast, invert, sharpen and symmetry and then closes. Cancel restores the remembered values
 * and re-applies them if anything changed. GetConfiguration and SaveConfiguration read and write
 * the object as XML in SpotLightconfigData.xml.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Imaging.Reports.ImageUtil.SpotLightTool
{
	public class SpotLightConfiguration : Form
	{
		/// <summary>
		/// Static, so every instance of the dialog works on the Configuration passed to the most
		/// recent constructor. The handlers write into it while controls move, not only on Apply.
		/// </summary>
		private static Configuration mConfiguration;
		/// <summary>
		/// Captured at load so Cancel can restore them; magnifier size and symmetry need no copy
		/// because they are written only on Apply.
		/// </summary>
		int OldSharpenFactor;
		int OldContrastFactor;
		int OldBrightnessFactor;
		int OldSaturationFactor;
		int OldHueFactor;
		bool OldInverted;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Label label1;
        private TrackBar ContrastBar;
        private Button Apply;
        private Button Cancel;
        private GroupBox MagnifierSettings;
        private Label lbl_MW;
        private Label lbl_MH;
        private CheckBox cb_Symmetry;
        private Label lbl_Height;
        private TrackBar tb_Width;
        private Label lbl_Width;
        private TrackBar tb_Height;
        private Label lb_Contrast;
        private Label label2;
        private TrackBar tb_Sharpen;
        private Label lbl_Sharpen;
        private Label label3;
        private TrackBar tbBrightness;
        private Label lbBrightness;
        private Label label5;
        private TrackBar tbSaturation;
        private Label lbSaturation;
        private Label label7;
        private TrackBar tbHue;
        private Label lbHue;
        private CheckBox cbInvert;

		/// <summary>
		/// Constructor for the SpotLightConfiguration
		/// </summary>
		public SpotLightConfiguration(Configuration configuration)
		{
            InitializeComponent();
            InitConfigutationSettings(configuration);
		}

        /// <summary>
        /// Must run after InitializeComponent because it sets values on the created controls. Width
        /// and height ranges are set to 100..1000 before their values; a stored value outside a
        /// trackbar's Minimum..Maximum makes the Value setter throw, and the adjustment sliders use
        /// -1000..1000 from the designer.
        /// </summary>
        private void InitConfigutationSettings(Configuration configuration)
        {
            mConfiguration = configuration;
            this.ContrastBar.Value = mConfiguration.Contrast;
            this.OldContrastFactor = mConfiguration.Contrast;
            this.tb_Width.Maximum = 1000;
            this.tb_Width.Minimum = 100;
            this.tb_Width.Value = mConfiguration.MagnifierWidth;
            this.tb_Height.Maximum = 1000;
            this.tb_Height.Minimum = 100;
            this.tb_Height.Value = mConfiguration.MagnifierHeight;


            this.tb_Sharpen.Value = mConfiguration.SharpenFactor;
            this.OldSharpenFactor = mConfiguration.SharpenFactor;

            this.tbBrightness.Value = mConfiguration.BrightnessFactor;
            this.OldBrightnessFactor = mConfiguration.BrightnessFactor;

            this.tbSaturation.Value = mConfiguration.SaturationFactor;
            this.OldSaturationFactor = mConfiguration.SaturationFactor;

            this.tbHue.Value = mConfiguration.HueFactor;
            this.OldHueFactor = mConfiguration.HueFactor;

            this.lbl_Width.Text = mConfiguration.MagnifierWidth.ToString();
            this.lbl_Height.Text = mConfiguration.MagnifierHeight.ToString();

            this.lb_Contrast.Text = mConfiguration.Contrast.ToString();
            this.lbl_Sharpen.Text = mConfiguration.SharpenFactor.ToString();
            this.lbBrightness.Text = mConfiguration.BrightnessFactor.ToString();
            this.lbSaturation.Text = mConfiguration.SaturationFactor.ToString();
            this.lbHue.Text = mConfiguration.HueFactor.ToString();

            this.cbInvert.Checked = mConfiguration.IsInvert;
            this.OldInverted = mConfiguration.IsInvert;

            this.cb_Symmetry.Checked = mConfiguration.SymmetryChecked;

            // Setting cbInvert.Checked above raises cbInvert_CheckedChanged when the stored value
            // is true, which sets this flag and runs a preview. Clearing it last keeps loading
            // from counting as a user edit.
            SpotLight.IsSettingsChanged = false;
        }

		/// <summary>
		/// Replaces the shared object with one deserialized from SpotLightconfigData.xml, typed by
		/// the current object's runtime type. Any failure, including a missing file or a null
		/// mConfiguration whose GetType call throws inside the try, yields a new default
		/// Configuration.
		/// </summary>
		private Configuration GetConfiguration()
		{
			// get configuration from serialized xml from disk if possible.
			try
			{
				mConfiguration = (Configuration)XmlUtility.Deserialize(mConfiguration.GetType(), "SpotLightconfigData.xml");
			}
			catch 
			{
				// else start fresh
				mConfiguration = new Configuration();
			}
			return mConfiguration;
		}
		
		/// <summary>
		/// Write errors are only printed to the console; the caller gets no sign that saving
		/// failed.
		/// </summary>
		private void SaveConfiguration()
		{
			// serialize configuration
			try
			{
				XmlUtility.Serialize(mConfiguration, "SpotLightconfigData.xml");
			}
			catch (System.Exception exp)
			{
				System.Console.WriteLine("Serialization problem: " + exp.Message);
			}
		}


		/// <summary>
		/// Dispose of all system resources associated with the form.
		/// </summary>
		/// <param name="disposing">Flag indicating whether to dispose of only unmanaged resources
		/// or both managed and unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.ContrastBar = new System.Windows.Forms.TrackBar();
			this.Apply = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.MagnifierSettings = new System.Windows.Forms.GroupBox();
			this.lbl_MW = new System.Windows.Forms.Label();
			this.lbl_MH = new System.Windows.Forms.Label();
			this.cb_Symmetry = new System.Windows.Forms.CheckBox();
			this.lbl_Height = new System.Windows.Forms.Label();
			this.tb_Width = new System.Windows.Forms.TrackBar();
			this.lbl_Width = new System.Windows.Forms.Label();
			this.tb_Height = new System.Windows.Forms.TrackBar();
			this.lb_Contrast = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tb_Sharpen = new System.Windows.Forms.TrackBar();
			this.lbl_Sharpen = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbBrightness = new System.Windows.Forms.TrackBar();
			this.lbBrightness = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.tbSaturation = new System.Windows.Forms.TrackBar();
			this.lbSaturation = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tbHue = new System.Windows.Forms.TrackBar();
			this.lbHue = new System.Windows.Forms.Label();
			this.cbInvert = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.ContrastBar)).BeginInit();
			this.MagnifierSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tb_Width)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_Height)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_Sharpen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBrightness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbSaturation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbHue)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Contrast: ";
			// 
			// ContrastBar
			// 
			this.ContrastBar.Location = new System.Drawing.Point(74, 12);
			this.ContrastBar.Maximum = 1000;
			this.ContrastBar.Minimum = -1000;
			this.ContrastBar.Name = "ContrastBar";
			this.ContrastBar.Size = new System.Drawing.Size(245, 45);
			this.ContrastBar.TabIndex = 1;
			this.ContrastBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.ContrastBar.Value = 1;
			this.ContrastBar.Scroll += new System.EventHandler(this.ContrastBar_Scroll);
			// 
			// Apply
			// 
			this.Apply.Location = new System.Drawing.Point(212, 427);
			this.Apply.Name = "Apply";
			this.Apply.Size = new System.Drawing.Size(75, 23);
			this.Apply.TabIndex = 2;
			this.Apply.Text = "Apply";
			this.Apply.UseVisualStyleBackColor = true;
			this.Apply.Click += new System.EventHandler(this.Apply_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(293, 427);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(75, 23);
			this.Cancel.TabIndex = 3;
			this.Cancel.Text = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// MagnifierSettings
			// 
			this.MagnifierSettings.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.MagnifierSettings.Controls.Add(this.lbl_MW);
			this.MagnifierSettings.Controls.Add(this.lbl_MH);
			this.MagnifierSettings.Controls.Add(this.cb_Symmetry);
			this.MagnifierSettings.Controls.Add(this.lbl_Height);
			this.MagnifierSettings.Controls.Add(this.tb_Width);
			this.MagnifierSettings.Controls.Add(this.lbl_Width);
			this.MagnifierSettings.Controls.Add(this.tb_Height);
			this.MagnifierSettings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.MagnifierSettings.Location = new System.Drawing.Point(4, 270);
			this.MagnifierSettings.Name = "MagnifierSettings";
			this.MagnifierSettings.Size = new System.Drawing.Size(365, 141);
			this.MagnifierSettings.TabIndex = 24;
			this.MagnifierSettings.TabStop = false;
			// 
			// lbl_MW
			// 
			this.lbl_MW.Location = new System.Drawing.Point(6, 28);
			this.lbl_MW.Name = "lbl_MW";
			this.lbl_MW.Size = new System.Drawing.Size(88, 16);
			this.lbl_MW.TabIndex = 7;
			this.lbl_MW.Text = "Beam Width";
			// 
			// lbl_MH
			// 
			this.lbl_MH.Location = new System.Drawing.Point(6, 72);
			this.lbl_MH.Name = "lbl_MH";
			this.lbl_MH.Size = new System.Drawing.Size(88, 16);
			this.lbl_MH.TabIndex = 10;
			this.lbl_MH.Text = "Beam Height";
			// 
			// cb_Symmetry
			// 
			this.cb_Symmetry.Checked = true;
			this.cb_Symmetry.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Symmetry.Location = new System.Drawing.Point(9, 100);
			this.cb_Symmetry.Name = "cb_Symmetry";
			this.cb_Symmetry.Size = new System.Drawing.Size(332, 35);
			this.cb_Symmetry.TabIndex = 18;
			this.cb_Symmetry.Text = "Maintain Beam Width and Height Symmetry";
			this.cb_Symmetry.CheckedChanged += new System.EventHandler(this.cb_Symmetry_CheckedChanged);
			// 
			// lbl_Height
			// 
			this.lbl_Height.Location = new System.Drawing.Point(307, 67);
			this.lbl_Height.Name = "lbl_Height";
			this.lbl_Height.Size = new System.Drawing.Size(34, 22);
			this.lbl_Height.TabIndex = 20;
			this.lbl_Height.Text = "?";
			// 
			// tb_Width
			// 
			this.tb_Width.Location = new System.Drawing.Point(89, 19);
			this.tb_Width.Name = "tb_Width";
			this.tb_Width.Size = new System.Drawing.Size(220, 45);
			this.tb_Width.TabIndex = 13;
			this.tb_Width.Scroll += new System.EventHandler(this.tb_Width_Scroll);
			// 
			// lbl_Width
			// 
			this.lbl_Width.Location = new System.Drawing.Point(307, 19);
			this.lbl_Width.Name = "lbl_Width";
			this.lbl_Width.Size = new System.Drawing.Size(36, 25);
			this.lbl_Width.TabIndex = 19;
			this.lbl_Width.Text = "?";
			// 
			// tb_Height
			// 
			this.tb_Height.Enabled = false;
			this.tb_Height.Location = new System.Drawing.Point(89, 66);
			this.tb_Height.Name = "tb_Height";
			this.tb_Height.Size = new System.Drawing.Size(220, 45);
			this.tb_Height.TabIndex = 12;
			this.tb_Height.Scroll += new System.EventHandler(this.tb_Height_Scroll);
			// 
			// lb_Contrast
			// 
			this.lb_Contrast.AutoSize = true;
			this.lb_Contrast.Location = new System.Drawing.Point(325, 12);
			this.lb_Contrast.Name = "lb_Contrast";
			this.lb_Contrast.Size = new System.Drawing.Size(13, 13);
			this.lb_Contrast.TabIndex = 25;
			this.lb_Contrast.Text = "?";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 13);
			this.label2.TabIndex = 27;
			this.label2.Text = "Sharpen: ";
			// 
			// tb_Sharpen
			// 
			this.tb_Sharpen.Location = new System.Drawing.Point(75, 59);
			this.tb_Sharpen.Maximum = 1000;
			this.tb_Sharpen.Minimum = -1000;
			this.tb_Sharpen.Name = "tb_Sharpen";
			this.tb_Sharpen.Size = new System.Drawing.Size(244, 45);
			this.tb_Sharpen.TabIndex = 28;
			this.tb_Sharpen.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tb_Sharpen.Value = 1;
			this.tb_Sharpen.Scroll += new System.EventHandler(this.tb_Sharpen_Scroll);
			// 
			// lbl_Sharpen
			// 
			this.lbl_Sharpen.AutoSize = true;
			this.lbl_Sharpen.Location = new System.Drawing.Point(325, 59);
			this.lbl_Sharpen.Name = "lbl_Sharpen";
			this.lbl_Sharpen.Size = new System.Drawing.Size(13, 13);
			this.lbl_Sharpen.TabIndex = 29;
			this.lbl_Sharpen.Text = "?";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 113);
			this.label3.Name = "label3";
			this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label3.Size = new System.Drawing.Size(59, 13);
			this.label3.TabIndex = 30;
			this.label3.Text = "Brightness:";
			// 
			// tbBrightness
			// 
			this.tbBrightness.Location = new System.Drawing.Point(75, 111);
			this.tbBrightness.Maximum = 1000;
			this.tbBrightness.Minimum = -1000;
			this.tbBrightness.Name = "tbBrightness";
			this.tbBrightness.Size = new System.Drawing.Size(244, 45);
			this.tbBrightness.TabIndex = 31;
			this.tbBrightness.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbBrightness.Scroll += new System.EventHandler(this.tbBrightness_Scroll);
			// 
			// lbBrightness
			// 
			this.lbBrightness.AutoSize = true;
			this.lbBrightness.Location = new System.Drawing.Point(326, 113);
			this.lbBrightness.Name = "lbBrightness";
			this.lbBrightness.Size = new System.Drawing.Size(13, 13);
			this.lbBrightness.TabIndex = 32;
			this.lbBrightness.Text = "?";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 157);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 13);
			this.label5.TabIndex = 33;
			this.label5.Text = "Saturation:";
			// 
			// tbSaturation
			// 
			this.tbSaturation.Location = new System.Drawing.Point(75, 157);
			this.tbSaturation.Maximum = 1000;
			this.tbSaturation.Minimum = -1000;
			this.tbSaturation.Name = "tbSaturation";
			this.tbSaturation.Size = new System.Drawing.Size(244, 45);
			this.tbSaturation.TabIndex = 34;
			this.tbSaturation.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbSaturation.Scroll += new System.EventHandler(this.tbSaturation_Scroll);
			// 
			// lbSaturation
			// 
			this.lbSaturation.AutoSize = true;
			this.lbSaturation.Location = new System.Drawing.Point(326, 157);
			this.lbSaturation.Name = "lbSaturation";
			this.lbSaturation.Size = new System.Drawing.Size(13, 13);
			this.lbSaturation.TabIndex = 35;
			this.lbSaturation.Text = "?";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(19, 202);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(30, 13);
			this.label7.TabIndex = 36;
			this.label7.Text = "Hue:";
			// 
			// tbHue
			// 
			this.tbHue.Location = new System.Drawing.Point(75, 202);
			this.tbHue.Maximum = 1000;
			this.tbHue.Minimum = -1000;
			this.tbHue.Name = "tbHue";
			this.tbHue.Size = new System.Drawing.Size(244, 45);
			this.tbHue.TabIndex = 37;
			this.tbHue.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbHue.Scroll += new System.EventHandler(this.tbHue_Scroll);
			// 
			// lbHue
			// 
			this.lbHue.AutoSize = true;
			this.lbHue.Location = new System.Drawing.Point(325, 211);
			this.lbHue.Name = "lbHue";
			this.lbHue.Size = new System.Drawing.Size(13, 13);
			this.lbHue.TabIndex = 38;
			this.lbHue.Text = "?";
			// 
			// cbInvert
			// 
			this.cbInvert.AutoSize = true;
			this.cbInvert.Location = new System.Drawing.Point(22, 247);
			this.cbInvert.Name = "cbInvert";
			this.cbInvert.Size = new System.Drawing.Size(53, 17);
			this.cbInvert.TabIndex = 39;
			this.cbInvert.Text = "Invert";
			this.cbInvert.UseVisualStyleBackColor = true;
			this.cbInvert.CheckedChanged += new System.EventHandler(this.cbInvert_CheckedChanged);
			// 
			// SpotLightConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(384, 455);
			this.Controls.Add(this.cbInvert);
			this.Controls.Add(this.lbHue);
			this.Controls.Add(this.tbHue);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.lbSaturation);
			this.Controls.Add(this.tbSaturation);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lbBrightness);
			this.Controls.Add(this.tbBrightness);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lbl_Sharpen);
			this.Controls.Add(this.tb_Sharpen);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lb_Contrast);
			this.Controls.Add(this.MagnifierSettings);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Apply);
			this.Controls.Add(this.ContrastBar);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SpotLightConfiguration";
			this.Text = "SpotLight Configuration";
			((System.ComponentModel.ISupportInitialize)(this.ContrastBar)).EndInit();
			this.MagnifierSettings.ResumeLayout(false);
			this.MagnifierSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tb_Width)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_Height)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_Sharpen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbBrightness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbSaturation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbHue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Brightness, saturation and hue are not copied here; their Scroll handlers have already
		/// written the slider values into the configuration. With symmetry on, height takes the
		/// width slider's value even if tb_Height differs.
		/// </summary>
		private void Apply_Click(object sender, System.EventArgs e)
		{
			mConfiguration.MagnifierWidth = tb_Width.Value;
			if (cb_Symmetry.Checked)
			{
				mConfiguration.MagnifierHeight = tb_Width.Value;
			}
			else
			{
				mConfiguration.MagnifierHeight = tb_Height.Value;
			}
			mConfiguration.Contrast = ContrastBar.Value;
			mConfiguration.IsInvert = cbInvert.Checked;
			mConfiguration.SharpenFactor = tb_Sharpen.Value;
			mConfiguration.SymmetryChecked = cb_Symmetry.Checked;
			this.Close();
		}

		/// <summary>
		/// Restores only the six image-adjustment values, and only when a slider or the invert box
		/// was touched; the preview is then re-run with the restored values.
		/// </summary>
		private void Cancel_Click(object sender, System.EventArgs e)
		{
            // Cleared on every cancel, whether or not any setting changed.
            SpotLight.IsRefreshScreenCapture = false;

            if (SpotLight.IsSettingsChanged)
            {
                mConfiguration.SharpenFactor = this.OldSharpenFactor;
                mConfiguration.Contrast = this.OldContrastFactor;
                mConfiguration.BrightnessFactor = this.OldBrightnessFactor;
                mConfiguration.SaturationFactor = this.OldSaturationFactor;
                mConfiguration.HueFactor = this.OldHueFactor;
                mConfiguration.IsInvert = this.OldInverted;

                SpotLightMainForm.ApplyOrRevertChangesToSpotLight();
            }

			this.Close();
		}

		/// <summary>
		/// With symmetry on, the disabled height slider follows width and its label is updated too;
		/// both sliders share the 100..1000 range, so the copied value stays valid.
		/// </summary>
		private void tb_Width_Scroll(object sender, EventArgs e)
		{
			TrackBar tb = (TrackBar) sender;
			lbl_Width.Text = tb.Value.ToString();
			// if magnifier is currently symmetric, scroll height bar as well
			if (cb_Symmetry.Checked)
			{
				tb_Height.Value = tb.Value;
				lbl_Height.Text = tb.Value.ToString();
			}
			
		}

		private void tb_Height_Scroll(object sender, EventArgs e)
		{
			TrackBar tb = (TrackBar) sender;
			lbl_Height.Text = tb.Value.ToString();
		}

		/// <summary>
		/// The height slider is editable only when symmetry is off. Turning symmetry back on does
		/// not resync height to width, but Apply then uses width for both.
		/// </summary>
		private void cb_Symmetry_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox cb = (CheckBox) sender;
			if (cb.Checked)
			{
				tb_Height.Enabled = false;
			}
			else
			{
				tb_Height.Enabled = true; 
			}
		}

        /// <summary>
        /// Writes the value into the shared configuration and previews at once. Cancel depends on
        /// IsSettingsChanged being set here to know it must restore the saved values.
        /// </summary>
        private void ContrastBar_Scroll(object sender, EventArgs e)
        {
            TrackBar tb = (TrackBar)sender;
            lb_Contrast.Text = tb.Value.ToString();

            SpotLight.IsSettingsChanged = true;
            mConfiguration.Contrast = tb.Value;
            SpotLightMainForm.ApplyOrRevertChangesToSpotLight();
        }

        /// <summary>
        /// Same preview sequence as contrast, for the sharpen factor.
        /// </summary>
        private void tb_Sharpen_Scroll(object sender, EventArgs e)
        {
            TrackBar tb = (TrackBar)sender;
            lbl_Sharpen.Text = tb.Value.ToString();

            mConfiguration.SharpenFactor = tb.Value;

            SpotLight.IsSettingsChanged = true;
            SpotLightMainForm.ApplyOrRevertChangesToSpotLight();
        }

        /// <summary>
        /// Also fires when InitConfigutationSettings sets Checked, which is why that method clears
        /// IsSettingsChanged afterwards. No label shows this value.
        /// </summary>
        private void cbInvert_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            mConfiguration.IsInvert = cb.Checked;

            SpotLight.IsSettingsChanged = true;
            SpotLightMainForm.ApplyOrRevertChangesToSpotLight();
        }

        /// <summary>
        /// Brightness reaches the configuration only through this handler, since Apply does not
        /// copy it.
        /// </summary>
        private void tbBrightness_Scroll(object sender, EventArgs e)
        {
            TrackBar tb = (TrackBar)sender;
            lbBrightness.Text = tb.Value.ToString();

            mConfiguration.BrightnessFactor = tb.Value;
            SpotLight.IsSettingsChanged = true;
            SpotLightMainForm.ApplyOrRevertChangesToSpotLight();
        }

        /// <summary>
        /// Like brightness, saturation is stored only here and restored by Cancel.
        /// </summary>
        private void tbSaturation_Scroll(object sender, EventArgs e)
        {
            TrackBar tb = (TrackBar)sender;
            lbSaturation.Text = tb.Value.ToString();

            mConfiguration.SaturationFactor = tb.Value;

            SpotLight.IsSettingsChanged = true;
            SpotLightMainForm.ApplyOrRevertChangesToSpotLight();
        }

        /// <summary>
        /// Hue follows the same path; its value is kept in the configuration from this handler on.
        /// </summary>
        private void tbHue_Scroll(object sender, EventArgs e)
        {
            TrackBar tb = (TrackBar)sender;
            lbHue.Text = tb.Value.ToString();

            mConfiguration.HueFactor = tb.Value;
            SpotLight.IsSettingsChanged = true;
            SpotLightMainForm.ApplyOrRevertChangesToSpotLight();
        }
	}
}
