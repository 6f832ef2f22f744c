namespace Imaging.Reports
{
    partial class OptionsDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.optGeneral = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cbSaveState = new System.Windows.Forms.CheckBox();
            this.cbInclude2DOnStateSave = new System.Windows.Forms.CheckBox();
            this.cbIncludeCacheOnStateSave = new System.Windows.Forms.CheckBox();
            this.cbShowOnAdd = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbSinglePageNumbers = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbShowImgScale = new System.Windows.Forms.CheckBox();
            this.cbShowImgTitles = new System.Windows.Forms.CheckBox();
            this.optFonts = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.img11Offset = new System.Windows.Forms.PictureBox();
            this.cbImg11OffsetClr = new System.Windows.Forms.CheckBox();
            this.btnImg11Font = new System.Windows.Forms.Button();
            this.lbl11Font = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numImg11FontSize = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.img11Clr = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.imgTitleOffset = new System.Windows.Forms.PictureBox();
            this.cbImgTitleOffsetClr = new System.Windows.Forms.CheckBox();
            this.btnImgTitleFont = new System.Windows.Forms.Button();
            this.lblFont = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numImgTitleFontSize = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.imgTitleColor = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.optGeneral.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.optFonts.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img11Offset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImg11FontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.img11Clr)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgTitleOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImgTitleFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgTitleColor)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.optGeneral);
            this.tabControl1.Controls.Add(this.optFonts);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(246, 394);
            this.tabControl1.TabIndex = 0;
            // 
            // optGeneral
            // 
            this.optGeneral.BackColor = System.Drawing.SystemColors.ControlLight;
            this.optGeneral.Controls.Add(this.btnClose);
            this.optGeneral.Controls.Add(this.groupBox5);
            this.optGeneral.Controls.Add(this.groupBox4);
            this.optGeneral.Controls.Add(this.groupBox3);
            this.optGeneral.Location = new System.Drawing.Point(4, 22);
            this.optGeneral.Name = "optGeneral";
            this.optGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.optGeneral.Size = new System.Drawing.Size(238, 368);
            this.optGeneral.TabIndex = 0;
            this.optGeneral.Text = "General";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cbSaveState);
            this.groupBox5.Controls.Add(this.cbInclude2DOnStateSave);
            this.groupBox5.Controls.Add(this.cbIncludeCacheOnStateSave);
            this.groupBox5.Controls.Add(this.cbShowOnAdd);
            this.groupBox5.Location = new System.Drawing.Point(10, 4);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(218, 147);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Reports";
            // 
            // cbSaveState
            // 
            this.cbSaveState.Location = new System.Drawing.Point(15, 49);
            this.cbSaveState.Name = "cbSaveState";
            this.cbSaveState.Size = new System.Drawing.Size(176, 34);
            this.cbSaveState.TabIndex = 4;
            this.cbSaveState.Text = "Save report window state when exiting 3D";
            this.cbSaveState.UseVisualStyleBackColor = true;
            this.cbSaveState.CheckedChanged += new System.EventHandler(this.cbSaveState_CheckedChanged);
            // 
            // cbInclude2DOnStateSave
            // 
            this.cbInclude2DOnStateSave.AutoSize = true;
            this.cbInclude2DOnStateSave.Location = new System.Drawing.Point(38, 114);
            this.cbInclude2DOnStateSave.Name = "cbInclude2DOnStateSave";
            this.cbInclude2DOnStateSave.Size = new System.Drawing.Size(153, 17);
            this.cbInclude2DOnStateSave.TabIndex = 3;
            this.cbInclude2DOnStateSave.Text = "Include 2D Lumara images";
            this.cbInclude2DOnStateSave.UseVisualStyleBackColor = true;
            this.cbInclude2DOnStateSave.CheckedChanged += new System.EventHandler(this.cbInclude2DOnStateSave_CheckedChanged);
            // 
            // cbIncludeCacheOnStateSave
            // 
            this.cbIncludeCacheOnStateSave.Location = new System.Drawing.Point(38, 80);
            this.cbIncludeCacheOnStateSave.Name = "cbIncludeCacheOnStateSave";
            this.cbIncludeCacheOnStateSave.Size = new System.Drawing.Size(191, 31);
            this.cbIncludeCacheOnStateSave.TabIndex = 2;
            this.cbIncludeCacheOnStateSave.Text = "Include Image cache ribbon";
            this.cbIncludeCacheOnStateSave.UseVisualStyleBackColor = true;
            this.cbIncludeCacheOnStateSave.CheckedChanged += new System.EventHandler(this.cbIncludeCacheOnStateSave_CheckedChanged);
            // 
            // cbShowOnAdd
            // 
            this.cbShowOnAdd.Location = new System.Drawing.Point(17, 13);
            this.cbShowOnAdd.Name = "cbShowOnAdd";
            this.cbShowOnAdd.Size = new System.Drawing.Size(179, 37);
            this.cbShowOnAdd.TabIndex = 0;
            this.cbShowOnAdd.Text = "Bring report dialog to front when adding images";
            this.cbShowOnAdd.UseVisualStyleBackColor = true;
            this.cbShowOnAdd.CheckedChanged += new System.EventHandler(this.cbShowOnAdd_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbSinglePageNumbers);
            this.groupBox4.Location = new System.Drawing.Point(10, 258);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(218, 69);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Pages";
            // 
            // cbSinglePageNumbers
            // 
            this.cbSinglePageNumbers.Location = new System.Drawing.Point(17, 23);
            this.cbSinglePageNumbers.Name = "cbSinglePageNumbers";
            this.cbSinglePageNumbers.Size = new System.Drawing.Size(162, 31);
            this.cbSinglePageNumbers.TabIndex = 0;
            this.cbSinglePageNumbers.Text = "Show page number on single-page reports";
            this.cbSinglePageNumbers.UseVisualStyleBackColor = true;
            this.cbSinglePageNumbers.CheckedChanged += new System.EventHandler(this.cbSinglePageNumbers_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbShowImgScale);
            this.groupBox3.Controls.Add(this.cbShowImgTitles);
            this.groupBox3.Location = new System.Drawing.Point(10, 158);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(218, 92);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Image Labels";
            // 
            // cbShowImgScale
            // 
            this.cbShowImgScale.AutoSize = true;
            this.cbShowImgScale.Location = new System.Drawing.Point(17, 51);
            this.cbShowImgScale.Name = "cbShowImgScale";
            this.cbShowImgScale.Size = new System.Drawing.Size(191, 17);
            this.cbShowImgScale.TabIndex = 1;
            this.cbShowImgScale.Text = "Show \"Drawn to Scale\"  by default";
            this.cbShowImgScale.UseVisualStyleBackColor = true;
            this.cbShowImgScale.CheckedChanged += new System.EventHandler(this.cbShowImgScale_CheckedChanged);
            // 
            // cbShowImgTitles
            // 
            this.cbShowImgTitles.AutoSize = true;
            this.cbShowImgTitles.Location = new System.Drawing.Point(17, 28);
            this.cbShowImgTitles.Name = "cbShowImgTitles";
            this.cbShowImgTitles.Size = new System.Drawing.Size(162, 17);
            this.cbShowImgTitles.TabIndex = 0;
            this.cbShowImgTitles.Text = "Show Image Titles by default";
            this.cbShowImgTitles.UseVisualStyleBackColor = true;
            this.cbShowImgTitles.CheckedChanged += new System.EventHandler(this.cbShowImgTitles_CheckedChanged);
            // 
            // optFonts
            // 
            this.optFonts.BackColor = System.Drawing.SystemColors.ControlLight;
            this.optFonts.Controls.Add(this.groupBox2);
            this.optFonts.Controls.Add(this.groupBox1);
            this.optFonts.Location = new System.Drawing.Point(4, 22);
            this.optFonts.Name = "optFonts";
            this.optFonts.Padding = new System.Windows.Forms.Padding(3);
            this.optFonts.Size = new System.Drawing.Size(238, 368);
            this.optFonts.TabIndex = 1;
            this.optFonts.Text = "Fonts";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.img11Offset);
            this.groupBox2.Controls.Add(this.cbImg11OffsetClr);
            this.groupBox2.Controls.Add(this.btnImg11Font);
            this.groupBox2.Controls.Add(this.lbl11Font);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.numImg11FontSize);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.img11Clr);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(4, 129);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(230, 122);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Drawn to scale label";
            // 
            // img11Offset
            // 
            this.img11Offset.BackColor = System.Drawing.Color.Black;
            this.img11Offset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.img11Offset.Location = new System.Drawing.Point(91, 56);
            this.img11Offset.Name = "img11Offset";
            this.img11Offset.Size = new System.Drawing.Size(25, 25);
            this.img11Offset.TabIndex = 24;
            this.img11Offset.TabStop = false;
            this.img11Offset.Click += new System.EventHandler(this.img11Offset_Click);
            // 
            // cbImg11OffsetClr
            // 
            this.cbImg11OffsetClr.AutoSize = true;
            this.cbImg11OffsetClr.Checked = true;
            this.cbImg11OffsetClr.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbImg11OffsetClr.Location = new System.Drawing.Point(11, 60);
            this.cbImg11OffsetClr.Name = "cbImg11OffsetClr";
            this.cbImg11OffsetClr.Size = new System.Drawing.Size(84, 17);
            this.cbImg11OffsetClr.TabIndex = 25;
            this.cbImg11OffsetClr.Text = "Offset Color:";
            this.cbImg11OffsetClr.UseVisualStyleBackColor = true;
            this.cbImg11OffsetClr.CheckedChanged += new System.EventHandler(this.cbImg11OffsetClr_CheckedChanged);
            // 
            // btnImg11Font
            // 
            this.btnImg11Font.Location = new System.Drawing.Point(154, 88);
            this.btnImg11Font.Name = "btnImg11Font";
            this.btnImg11Font.Size = new System.Drawing.Size(24, 23);
            this.btnImg11Font.TabIndex = 22;
            this.btnImg11Font.Text = "....";
            this.btnImg11Font.UseVisualStyleBackColor = true;
            this.btnImg11Font.Click += new System.EventHandler(this.btnImg11Font_Click);
            // 
            // lbl11Font
            // 
            this.lbl11Font.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl11Font.Location = new System.Drawing.Point(56, 88);
            this.lbl11Font.Name = "lbl11Font";
            this.lbl11Font.Size = new System.Drawing.Size(93, 23);
            this.lbl11Font.TabIndex = 21;
            this.lbl11Font.Text = "Tahoma";
            this.lbl11Font.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Font:";
            // 
            // numImg11FontSize
            // 
            this.numImg11FontSize.DecimalPlaces = 1;
            this.numImg11FontSize.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numImg11FontSize.Location = new System.Drawing.Point(156, 29);
            this.numImg11FontSize.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numImg11FontSize.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numImg11FontSize.Name = "numImg11FontSize";
            this.numImg11FontSize.Size = new System.Drawing.Size(42, 20);
            this.numImg11FontSize.TabIndex = 19;
            this.numImg11FontSize.Value = new decimal(new int[] { 7, 0, 0, 0 });
            this.numImg11FontSize.ValueChanged += new System.EventHandler(this.numImg11FontSize_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(120, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Size:";
            // 
            // img11Clr
            // 
            this.img11Clr.BackColor = System.Drawing.Color.White;
            this.img11Clr.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.img11Clr.Location = new System.Drawing.Point(90, 27);
            this.img11Clr.Name = "img11Clr";
            this.img11Clr.Size = new System.Drawing.Size(25, 25);
            this.img11Clr.TabIndex = 17;
            this.img11Clr.TabStop = false;
            this.img11Clr.Click += new System.EventHandler(this.img11Clr_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(57, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Color: ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.imgTitleOffset);
            this.groupBox1.Controls.Add(this.cbImgTitleOffsetClr);
            this.groupBox1.Controls.Add(this.btnImgTitleFont);
            this.groupBox1.Controls.Add(this.lblFont);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.numImgTitleFontSize);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.imgTitleColor);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(230, 122);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Image Titles";
            // 
            // imgTitleOffset
            // 
            this.imgTitleOffset.BackColor = System.Drawing.Color.Black;
            this.imgTitleOffset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imgTitleOffset.Location = new System.Drawing.Point(91, 56);
            this.imgTitleOffset.Name = "imgTitleOffset";
            this.imgTitleOffset.Size = new System.Drawing.Size(25, 25);
            this.imgTitleOffset.TabIndex = 24;
            this.imgTitleOffset.TabStop = false;
            this.imgTitleOffset.Click += new System.EventHandler(this.imgTitleOffset_Click);
            // 
            // cbImgTitleOffsetClr
            // 
            this.cbImgTitleOffsetClr.AutoSize = true;
            this.cbImgTitleOffsetClr.Checked = true;
            this.cbImgTitleOffsetClr.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbImgTitleOffsetClr.Location = new System.Drawing.Point(11, 60);
            this.cbImgTitleOffsetClr.Name = "cbImgTitleOffsetClr";
            this.cbImgTitleOffsetClr.Size = new System.Drawing.Size(84, 17);
            this.cbImgTitleOffsetClr.TabIndex = 25;
            this.cbImgTitleOffsetClr.Text = "Offset Color:";
            this.cbImgTitleOffsetClr.UseVisualStyleBackColor = true;
            this.cbImgTitleOffsetClr.CheckedChanged += new System.EventHandler(this.cbImgTitleOffsetClr_CheckedChanged);
            // 
            // btnImgTitleFont
            // 
            this.btnImgTitleFont.Location = new System.Drawing.Point(154, 88);
            this.btnImgTitleFont.Name = "btnImgTitleFont";
            this.btnImgTitleFont.Size = new System.Drawing.Size(24, 23);
            this.btnImgTitleFont.TabIndex = 22;
            this.btnImgTitleFont.Text = "....";
            this.btnImgTitleFont.UseVisualStyleBackColor = true;
            this.btnImgTitleFont.Click += new System.EventHandler(this.btnImgTitleFont_Click);
            // 
            // lblFont
            // 
            this.lblFont.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFont.Location = new System.Drawing.Point(56, 88);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(93, 23);
            this.lblFont.TabIndex = 21;
            this.lblFont.Text = "Tahoma";
            this.lblFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(24, 92);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(31, 13);
            this.label15.TabIndex = 20;
            this.label15.Text = "Font:";
            // 
            // numImgTitleFontSize
            // 
            this.numImgTitleFontSize.DecimalPlaces = 1;
            this.numImgTitleFontSize.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numImgTitleFontSize.Location = new System.Drawing.Point(156, 29);
            this.numImgTitleFontSize.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numImgTitleFontSize.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numImgTitleFontSize.Name = "numImgTitleFontSize";
            this.numImgTitleFontSize.Size = new System.Drawing.Size(42, 20);
            this.numImgTitleFontSize.TabIndex = 19;
            this.numImgTitleFontSize.Value = new decimal(new int[] { 8, 0, 0, 0 });
            this.numImgTitleFontSize.ValueChanged += new System.EventHandler(this.numImgTitleFontSize_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(120, 32);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(30, 13);
            this.label11.TabIndex = 18;
            this.label11.Text = "Size:";
            // 
            // imgTitleColor
            // 
            this.imgTitleColor.BackColor = System.Drawing.Color.White;
            this.imgTitleColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.imgTitleColor.Location = new System.Drawing.Point(90, 27);
            this.imgTitleColor.Name = "imgTitleColor";
            this.imgTitleColor.Size = new System.Drawing.Size(25, 25);
            this.imgTitleColor.TabIndex = 17;
            this.imgTitleColor.TabStop = false;
            this.imgTitleColor.Click += new System.EventHandler(this.imgTitleColor_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(57, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Color: ";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(164, 336);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(65, 27);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // OptionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(246, 394);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.Text = "OptionsDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptionsDialog_FormClosing);
            this.Load += new System.EventHandler(this.OptionsDialog_Load);
            this.tabControl1.ResumeLayout(false);
            this.optGeneral.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.optFonts.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img11Offset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImg11FontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.img11Clr)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgTitleOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImgTitleFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgTitleColor)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage optGeneral;
        private System.Windows.Forms.TabPage optFonts;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnImgTitleFont;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numImgTitleFontSize;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox imgTitleColor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbImgTitleOffsetClr;
        private System.Windows.Forms.PictureBox imgTitleOffset;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.PictureBox img11Offset;
        private System.Windows.Forms.CheckBox cbImg11OffsetClr;
        private System.Windows.Forms.Button btnImg11Font;
        private System.Windows.Forms.Label lbl11Font;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numImg11FontSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox img11Clr;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cbShowImgScale;
        private System.Windows.Forms.CheckBox cbShowImgTitles;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox cbSinglePageNumbers;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox cbShowOnAdd;
        private System.Windows.Forms.CheckBox cbIncludeCacheOnStateSave;
        private System.Windows.Forms.CheckBox cbInclude2DOnStateSave;
        private System.Windows.Forms.CheckBox cbSaveState;
        private System.Windows.Forms.Button btnClose;
    }
}
