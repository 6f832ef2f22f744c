namespace Imaging.Reports.ReportObjects
{
	partial class ReportImageSliceRulerPropDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbShowCsRuler = new System.Windows.Forms.CheckBox();
			this.label16 = new System.Windows.Forms.Label();
			this.trackSlicePosition = new System.Windows.Forms.TrackBar();
			this.numFontSize = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.btnFont = new System.Windows.Forms.Button();
			this.lblFontName = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.pbSlicesFontColor = new System.Windows.Forms.PictureBox();
			this.label13 = new System.Windows.Forms.Label();
			this.numLargeTickSize = new System.Windows.Forms.NumericUpDown();
			this.numSmallTickSize = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.numLargeTickSpacing = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.pbSlicesRulerColor = new System.Windows.Forms.PictureBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbSlicesShowBaseline = new System.Windows.Forms.CheckBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.cbViewedOnly = new System.Windows.Forms.CheckBox();
			this.cbShowBackground = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pbBackgroundColor = new System.Windows.Forms.PictureBox();
			this.cbFlipVertically = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numLineWidth = new System.Windows.Forms.NumericUpDown();
			this.cbRotateNums = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.rbGroupnumberLeft = new System.Windows.Forms.RadioButton();
			this.rbGroupnumberCenter = new System.Windows.Forms.RadioButton();
			this.rbGroupnumberRight = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.trackSlicePosition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFontSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSlicesFontColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLargeTickSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSmallTickSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLargeTickSpacing)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSlicesRulerColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbBackgroundColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// cbShowCsRuler
			// 
			this.cbShowCsRuler.AutoSize = true;
			this.cbShowCsRuler.Checked = true;
			this.cbShowCsRuler.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbShowCsRuler.Location = new System.Drawing.Point(14, 14);
			this.cbShowCsRuler.Name = "cbShowCsRuler";
			this.cbShowCsRuler.Size = new System.Drawing.Size(76, 17);
			this.cbShowCsRuler.TabIndex = 69;
			this.cbShowCsRuler.Text = "Show ruler";
			this.cbShowCsRuler.UseVisualStyleBackColor = true;
			this.cbShowCsRuler.CheckedChanged += new System.EventHandler(this.cbShowCsRuler_CheckedChanged);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(219, 20);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(44, 13);
			this.label16.TabIndex = 68;
			this.label16.Text = "Position";
			// 
			// trackSlicePosition
			// 
			this.trackSlicePosition.Location = new System.Drawing.Point(222, 36);
			this.trackSlicePosition.Name = "trackSlicePosition";
			this.trackSlicePosition.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackSlicePosition.Size = new System.Drawing.Size(45, 212);
			this.trackSlicePosition.TabIndex = 67;
			this.trackSlicePosition.Scroll += new System.EventHandler(this.trackSlicePosition_Scroll);
			// 
			// numFontSize
			// 
			this.numFontSize.DecimalPlaces = 1;
			this.numFontSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.numFontSize.Location = new System.Drawing.Point(73, 337);
			this.numFontSize.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numFontSize.Name = "numFontSize";
			this.numFontSize.Size = new System.Drawing.Size(49, 20);
			this.numFontSize.TabIndex = 66;
			this.numFontSize.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.numFontSize.ValueChanged += new System.EventHandler(this.numFontSize_ValueChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(12, 339);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(54, 13);
			this.label14.TabIndex = 65;
			this.label14.Text = "Font Size:";
			// 
			// btnFont
			// 
			this.btnFont.Location = new System.Drawing.Point(146, 310);
			this.btnFont.Name = "btnFont";
			this.btnFont.Size = new System.Drawing.Size(31, 20);
			this.btnFont.TabIndex = 64;
			this.btnFont.Text = "...";
			this.btnFont.UseVisualStyleBackColor = true;
			this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
			// 
			// lblFontName
			// 
			this.lblFontName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFontName.Location = new System.Drawing.Point(49, 310);
			this.lblFontName.Name = "lblFontName";
			this.lblFontName.Size = new System.Drawing.Size(91, 20);
			this.lblFontName.TabIndex = 63;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(12, 310);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(31, 13);
			this.label15.TabIndex = 62;
			this.label15.Text = "Font:";
			// 
			// pbSlicesFontColor
			// 
			this.pbSlicesFontColor.BackColor = System.Drawing.Color.Yellow;
			this.pbSlicesFontColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pbSlicesFontColor.Location = new System.Drawing.Point(81, 278);
			this.pbSlicesFontColor.Name = "pbSlicesFontColor";
			this.pbSlicesFontColor.Size = new System.Drawing.Size(25, 25);
			this.pbSlicesFontColor.TabIndex = 61;
			this.pbSlicesFontColor.TabStop = false;
			this.pbSlicesFontColor.Click += new System.EventHandler(this.pbSlicesFontColor_Click);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(12, 284);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(58, 13);
			this.label13.TabIndex = 60;
			this.label13.Text = "Font Color:";
			// 
			// numLargeTickSize
			// 
			this.numLargeTickSize.Location = new System.Drawing.Point(126, 245);
			this.numLargeTickSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numLargeTickSize.Name = "numLargeTickSize";
			this.numLargeTickSize.Size = new System.Drawing.Size(35, 20);
			this.numLargeTickSize.TabIndex = 59;
			this.numLargeTickSize.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.numLargeTickSize.ValueChanged += new System.EventHandler(this.numLargeTickSize_ValueChanged);
			// 
			// numSmallTickSize
			// 
			this.numSmallTickSize.Location = new System.Drawing.Point(126, 218);
			this.numSmallTickSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numSmallTickSize.Name = "numSmallTickSize";
			this.numSmallTickSize.Size = new System.Drawing.Size(35, 20);
			this.numSmallTickSize.TabIndex = 58;
			this.numSmallTickSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numSmallTickSize.ValueChanged += new System.EventHandler(this.numSmallTickSize_ValueChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(13, 247);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(114, 13);
			this.label11.TabIndex = 57;
			this.label11.Text = "Large tick length (mm):";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(13, 220);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(112, 13);
			this.label12.TabIndex = 56;
			this.label12.Text = "Small tick length (mm):";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(168, 193);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(33, 13);
			this.label9.TabIndex = 55;
			this.label9.Text = "slices";
			// 
			// numLargeTickSpacing
			// 
			this.numLargeTickSpacing.Location = new System.Drawing.Point(126, 191);
			this.numLargeTickSpacing.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.numLargeTickSpacing.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numLargeTickSpacing.Name = "numLargeTickSpacing";
			this.numLargeTickSpacing.Size = new System.Drawing.Size(35, 20);
			this.numLargeTickSpacing.TabIndex = 54;
			this.numLargeTickSpacing.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numLargeTickSpacing.ValueChanged += new System.EventHandler(this.numLargeTickSpacing_ValueChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(12, 193);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(110, 13);
			this.label10.TabIndex = 53;
			this.label10.Text = "Draw large tick every ";
			// 
			// pbSlicesRulerColor
			// 
			this.pbSlicesRulerColor.BackColor = System.Drawing.Color.Yellow;
			this.pbSlicesRulerColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pbSlicesRulerColor.Location = new System.Drawing.Point(81, 132);
			this.pbSlicesRulerColor.Name = "pbSlicesRulerColor";
			this.pbSlicesRulerColor.Size = new System.Drawing.Size(25, 25);
			this.pbSlicesRulerColor.TabIndex = 52;
			this.pbSlicesRulerColor.TabStop = false;
			this.pbSlicesRulerColor.Click += new System.EventHandler(this.pbSlicesRulerColor_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(12, 138);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(62, 13);
			this.label7.TabIndex = 51;
			this.label7.Text = "Ruler Color:";
			// 
			// cbSlicesShowBaseline
			// 
			this.cbSlicesShowBaseline.AutoSize = true;
			this.cbSlicesShowBaseline.Location = new System.Drawing.Point(14, 37);
			this.cbSlicesShowBaseline.Name = "cbSlicesShowBaseline";
			this.cbSlicesShowBaseline.Size = new System.Drawing.Size(98, 17);
			this.cbSlicesShowBaseline.TabIndex = 50;
			this.cbSlicesShowBaseline.Text = "Show base line";
			this.cbSlicesShowBaseline.UseVisualStyleBackColor = true;
			this.cbSlicesShowBaseline.CheckedChanged += new System.EventHandler(this.cbSlicesShowBaseline_CheckedChanged);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(200, 483);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(79, 20);
			this.btnClose.TabIndex = 70;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// cbViewedOnly
			// 
			this.cbViewedOnly.AutoSize = true;
			this.cbViewedOnly.Location = new System.Drawing.Point(14, 60);
			this.cbViewedOnly.Name = "cbViewedOnly";
			this.cbViewedOnly.Size = new System.Drawing.Size(175, 17);
			this.cbViewedOnly.TabIndex = 71;
			this.cbViewedOnly.Text = "Draw only visible cross sections";
			this.cbViewedOnly.UseVisualStyleBackColor = true;
			this.cbViewedOnly.CheckedChanged += new System.EventHandler(this.cbViewedOnly_CheckedChanged);
			// 
			// cbShowBackground
			// 
			this.cbShowBackground.AutoSize = true;
			this.cbShowBackground.Location = new System.Drawing.Point(14, 441);
			this.cbShowBackground.Name = "cbShowBackground";
			this.cbShowBackground.Size = new System.Drawing.Size(114, 17);
			this.cbShowBackground.TabIndex = 72;
			this.cbShowBackground.Text = "Show Background";
			this.cbShowBackground.UseVisualStyleBackColor = true;
			this.cbShowBackground.CheckedChanged += new System.EventHandler(this.cbShowBackground_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 468);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(95, 13);
			this.label1.TabIndex = 73;
			this.label1.Text = "Background Color:";
			// 
			// pbBackgroundColor
			// 
			this.pbBackgroundColor.BackColor = System.Drawing.Color.Black;
			this.pbBackgroundColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pbBackgroundColor.Location = new System.Drawing.Point(111, 463);
			this.pbBackgroundColor.Name = "pbBackgroundColor";
			this.pbBackgroundColor.Size = new System.Drawing.Size(25, 25);
			this.pbBackgroundColor.TabIndex = 74;
			this.pbBackgroundColor.TabStop = false;
			this.pbBackgroundColor.Click += new System.EventHandler(this.pbBackgroundColor_Click);
			// 
			// cbFlipVertically
			// 
			this.cbFlipVertically.AutoSize = true;
			this.cbFlipVertically.Location = new System.Drawing.Point(14, 83);
			this.cbFlipVertically.Name = "cbFlipVertically";
			this.cbFlipVertically.Size = new System.Drawing.Size(86, 17);
			this.cbFlipVertically.TabIndex = 75;
			this.cbFlipVertically.Text = "Flip vertically";
			this.cbFlipVertically.UseVisualStyleBackColor = true;
			this.cbFlipVertically.CheckedChanged += new System.EventHandler(this.cbFlipVertically_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 166);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(83, 13);
			this.label2.TabIndex = 76;
			this.label2.Text = "Line width (mm):";
			// 
			// numLineWidth
			// 
			this.numLineWidth.DecimalPlaces = 1;
			this.numLineWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numLineWidth.Location = new System.Drawing.Point(126, 164);
			this.numLineWidth.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numLineWidth.Name = "numLineWidth";
			this.numLineWidth.Size = new System.Drawing.Size(35, 20);
			this.numLineWidth.TabIndex = 77;
			this.numLineWidth.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.numLineWidth.ValueChanged += new System.EventHandler(this.numLineWidth_ValueChanged);
			// 
			// cbRotateNums
			// 
			this.cbRotateNums.AutoSize = true;
			this.cbRotateNums.Location = new System.Drawing.Point(14, 106);
			this.cbRotateNums.Name = "cbRotateNums";
			this.cbRotateNums.Size = new System.Drawing.Size(148, 17);
			this.cbRotateNums.TabIndex = 78;
			this.cbRotateNums.Text = "Numbers rotated vertically";
			this.cbRotateNums.UseVisualStyleBackColor = true;
			this.cbRotateNums.CheckedChanged += new System.EventHandler(this.cbRotateNums_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 378);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(159, 13);
			this.label3.TabIndex = 79;
			this.label3.Text = "Group number indicator position:";
			// 
			// rbGroupnumberLeft
			// 
			this.rbGroupnumberLeft.AutoSize = true;
			this.rbGroupnumberLeft.Location = new System.Drawing.Point(27, 399);
			this.rbGroupnumberLeft.Name = "rbGroupnumberLeft";
			this.rbGroupnumberLeft.Size = new System.Drawing.Size(43, 17);
			this.rbGroupnumberLeft.TabIndex = 80;
			this.rbGroupnumberLeft.TabStop = true;
			this.rbGroupnumberLeft.Text = "Left";
			this.rbGroupnumberLeft.UseVisualStyleBackColor = true;
			this.rbGroupnumberLeft.CheckedChanged += new System.EventHandler(this.rbGroupnumberCenter_CheckedChanged);
			// 
			// rbGroupnumberCenter
			// 
			this.rbGroupnumberCenter.AutoSize = true;
			this.rbGroupnumberCenter.Location = new System.Drawing.Point(85, 399);
			this.rbGroupnumberCenter.Name = "rbGroupnumberCenter";
			this.rbGroupnumberCenter.Size = new System.Drawing.Size(56, 17);
			this.rbGroupnumberCenter.TabIndex = 81;
			this.rbGroupnumberCenter.TabStop = true;
			this.rbGroupnumberCenter.Text = "Center";
			this.rbGroupnumberCenter.UseVisualStyleBackColor = true;
			this.rbGroupnumberCenter.CheckedChanged += new System.EventHandler(this.rbGroupnumberCenter_CheckedChanged);
			// 
			// rbGroupnumberRight
			// 
			this.rbGroupnumberRight.AutoSize = true;
			this.rbGroupnumberRight.Location = new System.Drawing.Point(146, 399);
			this.rbGroupnumberRight.Name = "rbGroupnumberRight";
			this.rbGroupnumberRight.Size = new System.Drawing.Size(50, 17);
			this.rbGroupnumberRight.TabIndex = 82;
			this.rbGroupnumberRight.TabStop = true;
			this.rbGroupnumberRight.Text = "Right";
			this.rbGroupnumberRight.UseVisualStyleBackColor = true;
			this.rbGroupnumberRight.CheckedChanged += new System.EventHandler(this.rbGroupnumberCenter_CheckedChanged);
			// 
			// ReportImageSliceRulerPropDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(291, 516);
			this.Controls.Add(this.rbGroupnumberRight);
			this.Controls.Add(this.rbGroupnumberCenter);
			this.Controls.Add(this.rbGroupnumberLeft);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cbRotateNums);
			this.Controls.Add(this.numLineWidth);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cbFlipVertically);
			this.Controls.Add(this.pbBackgroundColor);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbShowBackground);
			this.Controls.Add(this.cbViewedOnly);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.cbShowCsRuler);
			this.Controls.Add(this.label16);
			this.Controls.Add(this.trackSlicePosition);
			this.Controls.Add(this.numFontSize);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.btnFont);
			this.Controls.Add(this.lblFontName);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.pbSlicesFontColor);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.numLargeTickSize);
			this.Controls.Add(this.numSmallTickSize);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.numLargeTickSpacing);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.pbSlicesRulerColor);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.cbSlicesShowBaseline);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportImageSliceRulerPropDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Cross Sections Ruler Settings";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ReportImageSliceRulerPropDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.trackSlicePosition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFontSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSlicesFontColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLargeTickSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSmallTickSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLargeTickSpacing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbSlicesRulerColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbBackgroundColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox cbShowCsRuler;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TrackBar trackSlicePosition;
		private System.Windows.Forms.NumericUpDown numFontSize;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button btnFont;
		private System.Windows.Forms.Label lblFontName;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.PictureBox pbSlicesFontColor;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown numLargeTickSize;
		private System.Windows.Forms.NumericUpDown numSmallTickSize;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown numLargeTickSpacing;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.PictureBox pbSlicesRulerColor;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox cbSlicesShowBaseline;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.CheckBox cbViewedOnly;
		private System.Windows.Forms.CheckBox cbShowBackground;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pbBackgroundColor;
		private System.Windows.Forms.CheckBox cbFlipVertically;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numLineWidth;
		private System.Windows.Forms.CheckBox cbRotateNums;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton rbGroupnumberLeft;
		private System.Windows.Forms.RadioButton rbGroupnumberCenter;
		private System.Windows.Forms.RadioButton rbGroupnumberRight;
	}
}
