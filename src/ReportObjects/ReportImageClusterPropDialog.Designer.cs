namespace Imaging.Reports.ReportObjects
{
    partial class ReportImageClusterPropDialog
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
            this.grpPosition = new System.Windows.Forms.GroupBox();
            this.lblX = new System.Windows.Forms.Label();
            this.numX = new System.Windows.Forms.NumericUpDown();
            this.lblY = new System.Windows.Forms.Label();
            this.numY = new System.Windows.Forms.NumericUpDown();
            this.lblW = new System.Windows.Forms.Label();
            this.numW = new System.Windows.Forms.NumericUpDown();
            this.lblH = new System.Windows.Forms.Label();
            this.numH = new System.Windows.Forms.NumericUpDown();
            this.grpLayout = new System.Windows.Forms.GroupBox();
            this.rbFullSize = new System.Windows.Forms.RadioButton();
            this.rbRowCol = new System.Windows.Forms.RadioButton();
            this.lblRows = new System.Windows.Forms.Label();
            this.numRows = new System.Windows.Forms.NumericUpDown();
            this.lblCols = new System.Windows.Forms.Label();
            this.numCols = new System.Windows.Forms.NumericUpDown();
            this.cbAutoAdjust = new System.Windows.Forms.CheckBox();
            this.grpNumbers = new System.Windows.Forms.GroupBox();
            this.comboNumberLocation = new System.Windows.Forms.ComboBox();
            this.lblNumberFont = new System.Windows.Forms.Label();
            this.btnNumberFont = new System.Windows.Forms.Button();
            this.btnNumberColor = new System.Windows.Forms.Button();
            this.cbNumberBackground = new System.Windows.Forms.CheckBox();
            this.btnNumberBackColor = new System.Windows.Forms.Button();
            this.grpAnnotations = new System.Windows.Forms.GroupBox();
            this.cbShowAnnotations = new System.Windows.Forms.CheckBox();
            this.comboAnnotationLocation = new System.Windows.Forms.ComboBox();
            this.lblAnnotationFont = new System.Windows.Forms.Label();
            this.btnAnnotationFont = new System.Windows.Forms.Button();
            this.btnAnnotationColor = new System.Windows.Forms.Button();
            this.cbAnnotationBackground = new System.Windows.Forms.CheckBox();
            this.btnAnnotationBackColor = new System.Windows.Forms.Button();
            this.grpRulers = new System.Windows.Forms.GroupBox();
            this.cbRulerLeft = new System.Windows.Forms.CheckBox();
            this.cbRulerRight = new System.Windows.Forms.CheckBox();
            this.cbRulerTop = new System.Windows.Forms.CheckBox();
            this.cbRulerBottom = new System.Windows.Forms.CheckBox();
            this.cbRulersPerSlice = new System.Windows.Forms.CheckBox();
            this.lblBackgroundColor = new System.Windows.Forms.Label();
            this.btnBackgroundColor = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpPosition.SuspendLayout();
            this.grpLayout.SuspendLayout();
            this.grpNumbers.SuspendLayout();
            this.grpAnnotations.SuspendLayout();
            this.grpRulers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCols)).BeginInit();
            this.SuspendLayout();
            // 
            // grpPosition
            // 
            this.grpPosition.Controls.Add(this.lblX);
            this.grpPosition.Controls.Add(this.numX);
            this.grpPosition.Controls.Add(this.lblY);
            this.grpPosition.Controls.Add(this.numY);
            this.grpPosition.Controls.Add(this.lblW);
            this.grpPosition.Controls.Add(this.numW);
            this.grpPosition.Controls.Add(this.lblH);
            this.grpPosition.Controls.Add(this.numH);
            this.grpPosition.Location = new System.Drawing.Point(12, 6);
            this.grpPosition.Name = "grpPosition";
            this.grpPosition.Size = new System.Drawing.Size(260, 74);
            this.grpPosition.TabIndex = 0;
            this.grpPosition.TabStop = false;
            this.grpPosition.Text = "Position and Size";
            // 
            // lblX
            // 
            this.lblX.Location = new System.Drawing.Point(10, 22);
            this.lblX.Name = "lblX";
            this.lblX.TabIndex = 0;
            this.lblX.Text = "X:";
            this.lblX.AutoSize = true;
            // 
            // numX
            // 
            this.numX.Location = new System.Drawing.Point(60, 20);
            this.numX.Name = "numX";
            this.numX.Size = new System.Drawing.Size(60, 20);
            this.numX.TabIndex = 1;
            this.numX.DecimalPlaces = 2;
            this.numX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numX.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numX.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numX.ValueChanged += new System.EventHandler(this.numPosition_ValueChanged);
            // 
            // lblY
            // 
            this.lblY.Location = new System.Drawing.Point(135, 22);
            this.lblY.Name = "lblY";
            this.lblY.TabIndex = 2;
            this.lblY.Text = "Y:";
            this.lblY.AutoSize = true;
            // 
            // numY
            // 
            this.numY.Location = new System.Drawing.Point(190, 20);
            this.numY.Name = "numY";
            this.numY.Size = new System.Drawing.Size(60, 20);
            this.numY.TabIndex = 3;
            this.numY.DecimalPlaces = 2;
            this.numY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numY.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numY.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numY.ValueChanged += new System.EventHandler(this.numPosition_ValueChanged);
            // 
            // lblW
            // 
            this.lblW.Location = new System.Drawing.Point(10, 48);
            this.lblW.Name = "lblW";
            this.lblW.TabIndex = 4;
            this.lblW.Text = "Width:";
            this.lblW.AutoSize = true;
            // 
            // numW
            // 
            this.numW.Location = new System.Drawing.Point(60, 46);
            this.numW.Name = "numW";
            this.numW.Size = new System.Drawing.Size(60, 20);
            this.numW.TabIndex = 5;
            this.numW.DecimalPlaces = 2;
            this.numW.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numW.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numW.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numW.ValueChanged += new System.EventHandler(this.numPosition_ValueChanged);
            // 
            // lblH
            // 
            this.lblH.Location = new System.Drawing.Point(135, 48);
            this.lblH.Name = "lblH";
            this.lblH.TabIndex = 6;
            this.lblH.Text = "Height:";
            this.lblH.AutoSize = true;
            // 
            // numH
            // 
            this.numH.Location = new System.Drawing.Point(190, 46);
            this.numH.Name = "numH";
            this.numH.Size = new System.Drawing.Size(60, 20);
            this.numH.TabIndex = 7;
            this.numH.DecimalPlaces = 2;
            this.numH.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numH.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numH.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numH.ValueChanged += new System.EventHandler(this.numPosition_ValueChanged);
            // 
            // grpLayout
            // 
            this.grpLayout.Controls.Add(this.rbFullSize);
            this.grpLayout.Controls.Add(this.rbRowCol);
            this.grpLayout.Controls.Add(this.lblRows);
            this.grpLayout.Controls.Add(this.numRows);
            this.grpLayout.Controls.Add(this.lblCols);
            this.grpLayout.Controls.Add(this.numCols);
            this.grpLayout.Controls.Add(this.cbAutoAdjust);
            this.grpLayout.Location = new System.Drawing.Point(12, 86);
            this.grpLayout.Name = "grpLayout";
            this.grpLayout.Size = new System.Drawing.Size(260, 98);
            this.grpLayout.TabIndex = 1;
            this.grpLayout.TabStop = false;
            this.grpLayout.Text = "Layout";
            // 
            // rbFullSize
            // 
            this.rbFullSize.Location = new System.Drawing.Point(10, 19);
            this.rbFullSize.Name = "rbFullSize";
            this.rbFullSize.TabIndex = 0;
            this.rbFullSize.Text = "Full size images";
            this.rbFullSize.AutoSize = true;
            this.rbFullSize.UseVisualStyleBackColor = true;
            this.rbFullSize.CheckedChanged += new System.EventHandler(this.rbLayout_CheckedChanged);
            // 
            // rbRowCol
            // 
            this.rbRowCol.Location = new System.Drawing.Point(130, 19);
            this.rbRowCol.Name = "rbRowCol";
            this.rbRowCol.TabIndex = 1;
            this.rbRowCol.Text = "Rows and columns";
            this.rbRowCol.AutoSize = true;
            this.rbRowCol.UseVisualStyleBackColor = true;
            this.rbRowCol.CheckedChanged += new System.EventHandler(this.rbLayout_CheckedChanged);
            // 
            // lblRows
            // 
            this.lblRows.Location = new System.Drawing.Point(10, 48);
            this.lblRows.Name = "lblRows";
            this.lblRows.TabIndex = 2;
            this.lblRows.Text = "Rows:";
            this.lblRows.AutoSize = true;
            // 
            // numRows
            // 
            this.numRows.Location = new System.Drawing.Point(60, 46);
            this.numRows.Name = "numRows";
            this.numRows.Size = new System.Drawing.Size(60, 20);
            this.numRows.TabIndex = 3;
            this.numRows.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numRows.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numRows.ValueChanged += new System.EventHandler(this.numRowsCols_ValueChanged);
            // 
            // lblCols
            // 
            this.lblCols.Location = new System.Drawing.Point(135, 48);
            this.lblCols.Name = "lblCols";
            this.lblCols.TabIndex = 4;
            this.lblCols.Text = "Columns:";
            this.lblCols.AutoSize = true;
            // 
            // numCols
            // 
            this.numCols.Location = new System.Drawing.Point(190, 46);
            this.numCols.Name = "numCols";
            this.numCols.Size = new System.Drawing.Size(60, 20);
            this.numCols.TabIndex = 5;
            this.numCols.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numCols.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCols.ValueChanged += new System.EventHandler(this.numRowsCols_ValueChanged);
            // 
            // cbAutoAdjust
            // 
            this.cbAutoAdjust.Location = new System.Drawing.Point(10, 73);
            this.cbAutoAdjust.Name = "cbAutoAdjust";
            this.cbAutoAdjust.TabIndex = 6;
            this.cbAutoAdjust.Text = "Fit rows and columns to the images";
            this.cbAutoAdjust.AutoSize = true;
            this.cbAutoAdjust.UseVisualStyleBackColor = true;
            this.cbAutoAdjust.CheckedChanged += new System.EventHandler(this.cbAutoAdjust_CheckedChanged);
            // 
            // grpNumbers
            // 
            this.grpNumbers.Controls.Add(this.comboNumberLocation);
            this.grpNumbers.Controls.Add(this.lblNumberFont);
            this.grpNumbers.Controls.Add(this.btnNumberFont);
            this.grpNumbers.Controls.Add(this.btnNumberColor);
            this.grpNumbers.Controls.Add(this.cbNumberBackground);
            this.grpNumbers.Controls.Add(this.btnNumberBackColor);
            this.grpNumbers.Location = new System.Drawing.Point(12, 190);
            this.grpNumbers.Name = "grpNumbers";
            this.grpNumbers.Size = new System.Drawing.Size(260, 104);
            this.grpNumbers.TabIndex = 2;
            this.grpNumbers.TabStop = false;
            this.grpNumbers.Text = "Image Numbers";
            // 
            // comboNumberLocation
            // 
            this.comboNumberLocation.Location = new System.Drawing.Point(10, 19);
            this.comboNumberLocation.Name = "comboNumberLocation";
            this.comboNumberLocation.Size = new System.Drawing.Size(240, 21);
            this.comboNumberLocation.TabIndex = 0;
            this.comboNumberLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNumberLocation.FormattingEnabled = true;
            this.comboNumberLocation.Items.AddRange(new object[] { "Top Left", "Top Center", "Top Right", "Center Left", "Center Right", "Bottom Left", "Bottom Center", "Bottom Right" });
            this.comboNumberLocation.SelectedIndexChanged += new System.EventHandler(this.comboNumberLocation_SelectedIndexChanged);
            // 
            // lblNumberFont
            // 
            this.lblNumberFont.Location = new System.Drawing.Point(10, 50);
            this.lblNumberFont.Name = "lblNumberFont";
            this.lblNumberFont.TabIndex = 1;
            this.lblNumberFont.Text = "Arial, 8";
            this.lblNumberFont.AutoSize = true;
            // 
            // btnNumberFont
            // 
            this.btnNumberFont.Location = new System.Drawing.Point(130, 45);
            this.btnNumberFont.Name = "btnNumberFont";
            this.btnNumberFont.Size = new System.Drawing.Size(60, 23);
            this.btnNumberFont.TabIndex = 2;
            this.btnNumberFont.Text = "Font...";
            this.btnNumberFont.UseVisualStyleBackColor = true;
            this.btnNumberFont.Click += new System.EventHandler(this.btnNumberFont_Click);
            // 
            // btnNumberColor
            // 
            this.btnNumberColor.Location = new System.Drawing.Point(195, 45);
            this.btnNumberColor.Name = "btnNumberColor";
            this.btnNumberColor.Size = new System.Drawing.Size(55, 23);
            this.btnNumberColor.TabIndex = 3;
            this.btnNumberColor.Text = "";
            this.btnNumberColor.UseVisualStyleBackColor = true;
            this.btnNumberColor.Click += new System.EventHandler(this.btnNumberColor_Click);
            // 
            // cbNumberBackground
            // 
            this.cbNumberBackground.Location = new System.Drawing.Point(10, 77);
            this.cbNumberBackground.Name = "cbNumberBackground";
            this.cbNumberBackground.TabIndex = 4;
            this.cbNumberBackground.Text = "Background";
            this.cbNumberBackground.AutoSize = true;
            this.cbNumberBackground.UseVisualStyleBackColor = true;
            this.cbNumberBackground.CheckedChanged += new System.EventHandler(this.cbNumberBackground_CheckedChanged);
            // 
            // btnNumberBackColor
            // 
            this.btnNumberBackColor.Location = new System.Drawing.Point(195, 73);
            this.btnNumberBackColor.Name = "btnNumberBackColor";
            this.btnNumberBackColor.Size = new System.Drawing.Size(55, 23);
            this.btnNumberBackColor.TabIndex = 5;
            this.btnNumberBackColor.Text = "";
            this.btnNumberBackColor.UseVisualStyleBackColor = true;
            this.btnNumberBackColor.Click += new System.EventHandler(this.btnNumberBackColor_Click);
            // 
            // grpAnnotations
            // 
            this.grpAnnotations.Controls.Add(this.cbShowAnnotations);
            this.grpAnnotations.Controls.Add(this.comboAnnotationLocation);
            this.grpAnnotations.Controls.Add(this.lblAnnotationFont);
            this.grpAnnotations.Controls.Add(this.btnAnnotationFont);
            this.grpAnnotations.Controls.Add(this.btnAnnotationColor);
            this.grpAnnotations.Controls.Add(this.cbAnnotationBackground);
            this.grpAnnotations.Controls.Add(this.btnAnnotationBackColor);
            this.grpAnnotations.Location = new System.Drawing.Point(12, 300);
            this.grpAnnotations.Name = "grpAnnotations";
            this.grpAnnotations.Size = new System.Drawing.Size(260, 104);
            this.grpAnnotations.TabIndex = 3;
            this.grpAnnotations.TabStop = false;
            this.grpAnnotations.Text = "Annotations";
            // 
            // cbShowAnnotations
            // 
            this.cbShowAnnotations.Location = new System.Drawing.Point(10, 21);
            this.cbShowAnnotations.Name = "cbShowAnnotations";
            this.cbShowAnnotations.TabIndex = 0;
            this.cbShowAnnotations.Text = "Show";
            this.cbShowAnnotations.AutoSize = true;
            this.cbShowAnnotations.UseVisualStyleBackColor = true;
            this.cbShowAnnotations.CheckedChanged += new System.EventHandler(this.cbShowAnnotations_CheckedChanged);
            // 
            // comboAnnotationLocation
            // 
            this.comboAnnotationLocation.Location = new System.Drawing.Point(130, 19);
            this.comboAnnotationLocation.Name = "comboAnnotationLocation";
            this.comboAnnotationLocation.Size = new System.Drawing.Size(120, 21);
            this.comboAnnotationLocation.TabIndex = 1;
            this.comboAnnotationLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAnnotationLocation.FormattingEnabled = true;
            this.comboAnnotationLocation.Items.AddRange(new object[] { "Top", "Center", "Bottom" });
            this.comboAnnotationLocation.SelectedIndexChanged += new System.EventHandler(this.comboAnnotationLocation_SelectedIndexChanged);
            // 
            // lblAnnotationFont
            // 
            this.lblAnnotationFont.Location = new System.Drawing.Point(10, 50);
            this.lblAnnotationFont.Name = "lblAnnotationFont";
            this.lblAnnotationFont.TabIndex = 2;
            this.lblAnnotationFont.Text = "Arial, 8";
            this.lblAnnotationFont.AutoSize = true;
            // 
            // btnAnnotationFont
            // 
            this.btnAnnotationFont.Location = new System.Drawing.Point(130, 45);
            this.btnAnnotationFont.Name = "btnAnnotationFont";
            this.btnAnnotationFont.Size = new System.Drawing.Size(60, 23);
            this.btnAnnotationFont.TabIndex = 3;
            this.btnAnnotationFont.Text = "Font...";
            this.btnAnnotationFont.UseVisualStyleBackColor = true;
            this.btnAnnotationFont.Click += new System.EventHandler(this.btnAnnotationFont_Click);
            // 
            // btnAnnotationColor
            // 
            this.btnAnnotationColor.Location = new System.Drawing.Point(195, 45);
            this.btnAnnotationColor.Name = "btnAnnotationColor";
            this.btnAnnotationColor.Size = new System.Drawing.Size(55, 23);
            this.btnAnnotationColor.TabIndex = 4;
            this.btnAnnotationColor.Text = "";
            this.btnAnnotationColor.UseVisualStyleBackColor = true;
            this.btnAnnotationColor.Click += new System.EventHandler(this.btnAnnotationColor_Click);
            // 
            // cbAnnotationBackground
            // 
            this.cbAnnotationBackground.Location = new System.Drawing.Point(10, 77);
            this.cbAnnotationBackground.Name = "cbAnnotationBackground";
            this.cbAnnotationBackground.TabIndex = 5;
            this.cbAnnotationBackground.Text = "Background";
            this.cbAnnotationBackground.AutoSize = true;
            this.cbAnnotationBackground.UseVisualStyleBackColor = true;
            this.cbAnnotationBackground.CheckedChanged += new System.EventHandler(this.cbAnnotationBackground_CheckedChanged);
            // 
            // btnAnnotationBackColor
            // 
            this.btnAnnotationBackColor.Location = new System.Drawing.Point(195, 73);
            this.btnAnnotationBackColor.Name = "btnAnnotationBackColor";
            this.btnAnnotationBackColor.Size = new System.Drawing.Size(55, 23);
            this.btnAnnotationBackColor.TabIndex = 6;
            this.btnAnnotationBackColor.Text = "";
            this.btnAnnotationBackColor.UseVisualStyleBackColor = true;
            this.btnAnnotationBackColor.Click += new System.EventHandler(this.btnAnnotationBackColor_Click);
            // 
            // grpRulers
            // 
            this.grpRulers.Controls.Add(this.cbRulerLeft);
            this.grpRulers.Controls.Add(this.cbRulerRight);
            this.grpRulers.Controls.Add(this.cbRulerTop);
            this.grpRulers.Controls.Add(this.cbRulerBottom);
            this.grpRulers.Controls.Add(this.cbRulersPerSlice);
            this.grpRulers.Location = new System.Drawing.Point(12, 410);
            this.grpRulers.Name = "grpRulers";
            this.grpRulers.Size = new System.Drawing.Size(260, 70);
            this.grpRulers.TabIndex = 4;
            this.grpRulers.TabStop = false;
            this.grpRulers.Text = "Rulers";
            // 
            // cbRulerLeft
            // 
            this.cbRulerLeft.Location = new System.Drawing.Point(10, 20);
            this.cbRulerLeft.Name = "cbRulerLeft";
            this.cbRulerLeft.TabIndex = 0;
            this.cbRulerLeft.Text = "Left";
            this.cbRulerLeft.AutoSize = true;
            this.cbRulerLeft.UseVisualStyleBackColor = true;
            this.cbRulerLeft.CheckedChanged += new System.EventHandler(this.cbRuler_CheckedChanged);
            // 
            // cbRulerRight
            // 
            this.cbRulerRight.Location = new System.Drawing.Point(70, 20);
            this.cbRulerRight.Name = "cbRulerRight";
            this.cbRulerRight.TabIndex = 1;
            this.cbRulerRight.Text = "Right";
            this.cbRulerRight.AutoSize = true;
            this.cbRulerRight.UseVisualStyleBackColor = true;
            this.cbRulerRight.CheckedChanged += new System.EventHandler(this.cbRuler_CheckedChanged);
            // 
            // cbRulerTop
            // 
            this.cbRulerTop.Location = new System.Drawing.Point(135, 20);
            this.cbRulerTop.Name = "cbRulerTop";
            this.cbRulerTop.TabIndex = 2;
            this.cbRulerTop.Text = "Top";
            this.cbRulerTop.AutoSize = true;
            this.cbRulerTop.UseVisualStyleBackColor = true;
            this.cbRulerTop.CheckedChanged += new System.EventHandler(this.cbRuler_CheckedChanged);
            // 
            // cbRulerBottom
            // 
            this.cbRulerBottom.Location = new System.Drawing.Point(190, 20);
            this.cbRulerBottom.Name = "cbRulerBottom";
            this.cbRulerBottom.TabIndex = 3;
            this.cbRulerBottom.Text = "Bottom";
            this.cbRulerBottom.AutoSize = true;
            this.cbRulerBottom.UseVisualStyleBackColor = true;
            this.cbRulerBottom.CheckedChanged += new System.EventHandler(this.cbRuler_CheckedChanged);
            // 
            // cbRulersPerSlice
            // 
            this.cbRulersPerSlice.Location = new System.Drawing.Point(10, 45);
            this.cbRulersPerSlice.Name = "cbRulersPerSlice";
            this.cbRulersPerSlice.TabIndex = 4;
            this.cbRulersPerSlice.Text = "Draw rulers on every slice";
            this.cbRulersPerSlice.AutoSize = true;
            this.cbRulersPerSlice.UseVisualStyleBackColor = true;
            this.cbRulersPerSlice.CheckedChanged += new System.EventHandler(this.cbRulersPerSlice_CheckedChanged);
            // 
            // lblBackgroundColor
            // 
            this.lblBackgroundColor.Location = new System.Drawing.Point(12, 495);
            this.lblBackgroundColor.Name = "lblBackgroundColor";
            this.lblBackgroundColor.TabIndex = 5;
            this.lblBackgroundColor.Text = "Background color:";
            this.lblBackgroundColor.AutoSize = true;
            // 
            // btnBackgroundColor
            // 
            this.btnBackgroundColor.Location = new System.Drawing.Point(130, 490);
            this.btnBackgroundColor.Name = "btnBackgroundColor";
            this.btnBackgroundColor.Size = new System.Drawing.Size(75, 23);
            this.btnBackgroundColor.TabIndex = 6;
            this.btnBackgroundColor.Text = "";
            this.btnBackgroundColor.UseVisualStyleBackColor = true;
            this.btnBackgroundColor.Click += new System.EventHandler(this.btnBackgroundColor_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(197, 524);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ReportImageClusterPropDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 559);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnBackgroundColor);
            this.Controls.Add(this.lblBackgroundColor);
            this.Controls.Add(this.grpRulers);
            this.Controls.Add(this.grpAnnotations);
            this.Controls.Add(this.grpNumbers);
            this.Controls.Add(this.grpLayout);
            this.Controls.Add(this.grpPosition);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportImageClusterPropDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Text = "Image Group Properties";
            this.grpPosition.ResumeLayout(false);
            this.grpPosition.PerformLayout();
            this.grpLayout.ResumeLayout(false);
            this.grpLayout.PerformLayout();
            this.grpNumbers.ResumeLayout(false);
            this.grpNumbers.PerformLayout();
            this.grpAnnotations.ResumeLayout(false);
            this.grpAnnotations.PerformLayout();
            this.grpRulers.ResumeLayout(false);
            this.grpRulers.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCols)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpPosition;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.NumericUpDown numX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.NumericUpDown numY;
        private System.Windows.Forms.Label lblW;
        private System.Windows.Forms.NumericUpDown numW;
        private System.Windows.Forms.Label lblH;
        private System.Windows.Forms.NumericUpDown numH;
        private System.Windows.Forms.GroupBox grpLayout;
        private System.Windows.Forms.RadioButton rbFullSize;
        private System.Windows.Forms.RadioButton rbRowCol;
        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.NumericUpDown numRows;
        private System.Windows.Forms.Label lblCols;
        private System.Windows.Forms.NumericUpDown numCols;
        private System.Windows.Forms.CheckBox cbAutoAdjust;
        private System.Windows.Forms.GroupBox grpNumbers;
        private System.Windows.Forms.ComboBox comboNumberLocation;
        private System.Windows.Forms.Label lblNumberFont;
        private System.Windows.Forms.Button btnNumberFont;
        private System.Windows.Forms.Button btnNumberColor;
        private System.Windows.Forms.CheckBox cbNumberBackground;
        private System.Windows.Forms.Button btnNumberBackColor;
        private System.Windows.Forms.GroupBox grpAnnotations;
        private System.Windows.Forms.CheckBox cbShowAnnotations;
        private System.Windows.Forms.ComboBox comboAnnotationLocation;
        private System.Windows.Forms.Label lblAnnotationFont;
        private System.Windows.Forms.Button btnAnnotationFont;
        private System.Windows.Forms.Button btnAnnotationColor;
        private System.Windows.Forms.CheckBox cbAnnotationBackground;
        private System.Windows.Forms.Button btnAnnotationBackColor;
        private System.Windows.Forms.GroupBox grpRulers;
        private System.Windows.Forms.CheckBox cbRulerLeft;
        private System.Windows.Forms.CheckBox cbRulerRight;
        private System.Windows.Forms.CheckBox cbRulerTop;
        private System.Windows.Forms.CheckBox cbRulerBottom;
        private System.Windows.Forms.CheckBox cbRulersPerSlice;
        private System.Windows.Forms.Label lblBackgroundColor;
        private System.Windows.Forms.Button btnBackgroundColor;
        private System.Windows.Forms.Button btnClose;
    }
}
