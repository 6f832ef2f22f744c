namespace Imaging.Reports.ReportObjects
{
    partial class ReportCephMeasurementsListPropDialog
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numFontSize = new System.Windows.Forms.NumericUpDown();
            this.btnChooseFont = new System.Windows.Forms.Button();
            this.lblFont = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnScaleLineColor = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.numScaleLineWidth = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.btnWiggleFontColor = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.numWiggleFontSize = new System.Windows.Forms.NumericUpDown();
            this.btnWiggleFont = new System.Windows.Forms.Button();
            this.lblWiggleFont = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnWiggleColor = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.numWiggleLineWidth = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbShowWiggle = new System.Windows.Forms.CheckBox();
            this.cbShowValues = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboAnalyses = new System.Windows.Forms.ComboBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFontSize)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numScaleLineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWiggleFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWiggleLineWidth)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numFontSize);
            this.groupBox2.Controls.Add(this.btnChooseFont);
            this.groupBox2.Controls.Add(this.lblFont);
            this.groupBox2.Location = new System.Drawing.Point(12, 133);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(227, 70);
            this.groupBox2.TabIndex = 36;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Font";
            // 
            // numFontSize
            // 
            this.numFontSize.DecimalPlaces = 1;
            this.numFontSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numFontSize.Location = new System.Drawing.Point(163, 24);
            this.numFontSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFontSize.Name = "numFontSize";
            this.numFontSize.Size = new System.Drawing.Size(45, 20);
            this.numFontSize.TabIndex = 3;
            this.numFontSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numFontSize.ValueChanged += new System.EventHandler(this.numFontSize_ValueChanged);
            // 
            // btnChooseFont
            // 
            this.btnChooseFont.Location = new System.Drawing.Point(119, 22);
            this.btnChooseFont.Name = "btnChooseFont";
            this.btnChooseFont.Size = new System.Drawing.Size(29, 23);
            this.btnChooseFont.TabIndex = 1;
            this.btnChooseFont.Text = "...";
            this.btnChooseFont.UseVisualStyleBackColor = true;
            this.btnChooseFont.Click += new System.EventHandler(this.btnChooseFont_Click);
            // 
            // lblFont
            // 
            this.lblFont.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblFont.Location = new System.Drawing.Point(14, 23);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(101, 21);
            this.lblFont.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnScaleLineColor);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.numScaleLineWidth);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.btnWiggleFontColor);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.numWiggleFontSize);
            this.groupBox1.Controls.Add(this.btnWiggleFont);
            this.groupBox1.Controls.Add(this.lblWiggleFont);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnWiggleColor);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numWiggleLineWidth);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 209);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(227, 226);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Wiggle";
            // 
            // btnScaleLineColor
            // 
            this.btnScaleLineColor.BackColor = System.Drawing.Color.Red;
            this.btnScaleLineColor.Location = new System.Drawing.Point(97, 193);
            this.btnScaleLineColor.Name = "btnScaleLineColor";
            this.btnScaleLineColor.Size = new System.Drawing.Size(29, 23);
            this.btnScaleLineColor.TabIndex = 13;
            this.btnScaleLineColor.UseVisualStyleBackColor = false;
            this.btnScaleLineColor.Click += new System.EventHandler(this.btnScaleLineColor_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 198);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(82, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "Scale line color:";
            // 
            // numScaleLineWidth
            // 
            this.numScaleLineWidth.DecimalPlaces = 1;
            this.numScaleLineWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numScaleLineWidth.Location = new System.Drawing.Point(124, 169);
            this.numScaleLineWidth.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numScaleLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numScaleLineWidth.Name = "numScaleLineWidth";
            this.numScaleLineWidth.Size = new System.Drawing.Size(38, 20);
            this.numScaleLineWidth.TabIndex = 11;
            this.numScaleLineWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            65536});
            this.numScaleLineWidth.ValueChanged += new System.EventHandler(this.numScaleLineWidth_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 171);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Scale line width (mm)";
            // 
            // btnWiggleFontColor
            // 
            this.btnWiggleFontColor.BackColor = System.Drawing.Color.Red;
            this.btnWiggleFontColor.Location = new System.Drawing.Point(100, 128);
            this.btnWiggleFontColor.Name = "btnWiggleFontColor";
            this.btnWiggleFontColor.Size = new System.Drawing.Size(29, 23);
            this.btnWiggleFontColor.TabIndex = 9;
            this.btnWiggleFontColor.UseVisualStyleBackColor = false;
            this.btnWiggleFontColor.Click += new System.EventHandler(this.btnWiggleFontColor_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Scale font color:";
            // 
            // numWiggleFontSize
            // 
            this.numWiggleFontSize.DecimalPlaces = 1;
            this.numWiggleFontSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numWiggleFontSize.Location = new System.Drawing.Point(163, 101);
            this.numWiggleFontSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numWiggleFontSize.Name = "numWiggleFontSize";
            this.numWiggleFontSize.Size = new System.Drawing.Size(45, 20);
            this.numWiggleFontSize.TabIndex = 7;
            this.numWiggleFontSize.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numWiggleFontSize.ValueChanged += new System.EventHandler(this.numWiggleFontSize_ValueChanged);
            // 
            // btnWiggleFont
            // 
            this.btnWiggleFont.Location = new System.Drawing.Point(119, 99);
            this.btnWiggleFont.Name = "btnWiggleFont";
            this.btnWiggleFont.Size = new System.Drawing.Size(29, 23);
            this.btnWiggleFont.TabIndex = 6;
            this.btnWiggleFont.Text = "...";
            this.btnWiggleFont.UseVisualStyleBackColor = true;
            this.btnWiggleFont.Click += new System.EventHandler(this.btnWiggleFont_Click);
            // 
            // lblWiggleFont
            // 
            this.lblWiggleFont.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWiggleFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblWiggleFont.Location = new System.Drawing.Point(14, 100);
            this.lblWiggleFont.Name = "lblWiggleFont";
            this.lblWiggleFont.Size = new System.Drawing.Size(101, 21);
            this.lblWiggleFont.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Scale Font;";
            // 
            // btnWiggleColor
            // 
            this.btnWiggleColor.BackColor = System.Drawing.Color.Red;
            this.btnWiggleColor.Location = new System.Drawing.Point(100, 50);
            this.btnWiggleColor.Name = "btnWiggleColor";
            this.btnWiggleColor.Size = new System.Drawing.Size(29, 23);
            this.btnWiggleColor.TabIndex = 3;
            this.btnWiggleColor.UseVisualStyleBackColor = false;
            this.btnWiggleColor.Click += new System.EventHandler(this.btnWiggleColor_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Wiggle line color:";
            // 
            // numWiggleLineWidth
            // 
            this.numWiggleLineWidth.DecimalPlaces = 1;
            this.numWiggleLineWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numWiggleLineWidth.Location = new System.Drawing.Point(124, 24);
            this.numWiggleLineWidth.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numWiggleLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numWiggleLineWidth.Name = "numWiggleLineWidth";
            this.numWiggleLineWidth.Size = new System.Drawing.Size(38, 20);
            this.numWiggleLineWidth.TabIndex = 1;
            this.numWiggleLineWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            65536});
            this.numWiggleLineWidth.ValueChanged += new System.EventHandler(this.numWiggleLineWidth_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Wiggle line width (mm)";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbShowWiggle);
            this.groupBox3.Controls.Add(this.cbShowValues);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.comboAnalyses);
            this.groupBox3.Location = new System.Drawing.Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(227, 115);
            this.groupBox3.TabIndex = 38;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Display";
            // 
            // cbShowWiggle
            // 
            this.cbShowWiggle.AutoSize = true;
            this.cbShowWiggle.Location = new System.Drawing.Point(29, 87);
            this.cbShowWiggle.Name = "cbShowWiggle";
            this.cbShowWiggle.Size = new System.Drawing.Size(115, 17);
            this.cbShowWiggle.TabIndex = 3;
            this.cbShowWiggle.Text = "Show Wiggle-gram";
            this.cbShowWiggle.UseVisualStyleBackColor = true;
            this.cbShowWiggle.CheckedChanged += new System.EventHandler(this.cbShowWiggle_CheckedChanged);
            // 
            // cbShowValues
            // 
            this.cbShowValues.AutoSize = true;
            this.cbShowValues.Location = new System.Drawing.Point(29, 64);
            this.cbShowValues.Name = "cbShowValues";
            this.cbShowValues.Size = new System.Drawing.Size(88, 17);
            this.cbShowValues.TabIndex = 2;
            this.cbShowValues.Text = "Show Values";
            this.cbShowValues.UseVisualStyleBackColor = true;
            this.cbShowValues.CheckedChanged += new System.EventHandler(this.cbShowValues_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Analysis:";
            // 
            // comboAnalyses
            // 
            this.comboAnalyses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAnalyses.FormattingEnabled = true;
            this.comboAnalyses.Location = new System.Drawing.Point(17, 35);
            this.comboAnalyses.Name = "comboAnalyses";
            this.comboAnalyses.Size = new System.Drawing.Size(178, 21);
            this.comboAnalyses.TabIndex = 0;
            this.comboAnalyses.SelectedIndexChanged += new System.EventHandler(this.comboAnalyses_SelectedIndexChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(175, 464);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 39;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ReportCephMeasurementsListPropDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 499);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportCephMeasurementsListPropDialog";
            this.ShowInTaskbar = false;
            this.Text = "Properties";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ReportCephMeasurementsListPropDialog_Load);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numFontSize)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numScaleLineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWiggleFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWiggleLineWidth)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown numFontSize;
        private System.Windows.Forms.Button btnChooseFont;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnWiggleColor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numWiggleLineWidth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboAnalyses;
        private System.Windows.Forms.CheckBox cbShowWiggle;
        private System.Windows.Forms.CheckBox cbShowValues;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.NumericUpDown numWiggleFontSize;
        private System.Windows.Forms.Button btnWiggleFont;
        private System.Windows.Forms.Label lblWiggleFont;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnScaleLineColor;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown numScaleLineWidth;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnWiggleFontColor;
        private System.Windows.Forms.Label label6;
    }
}
