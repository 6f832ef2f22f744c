namespace Imaging.Reports.ReportObjects
{
    partial class TickRulerSettingsDialog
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
            this.cbDrawOutside = new System.Windows.Forms.CheckBox();
            this.lblStart = new System.Windows.Forms.Label();
            this.numStart = new System.Windows.Forms.NumericUpDown();
            this.lblSmallTick = new System.Windows.Forms.Label();
            this.numSmallTick = new System.Windows.Forms.NumericUpDown();
            this.lblLargeTick = new System.Windows.Forms.Label();
            this.numLargeTick = new System.Windows.Forms.NumericUpDown();
            this.lblSmallTickSize = new System.Windows.Forms.Label();
            this.numSmallTickSize = new System.Windows.Forms.NumericUpDown();
            this.lblLargeTickSize = new System.Windows.Forms.Label();
            this.numLargeTickSize = new System.Windows.Forms.NumericUpDown();
            this.lblNumberingInterval = new System.Windows.Forms.Label();
            this.numNumberingInterval = new System.Windows.Forms.NumericUpDown();
            this.lblLineWidth = new System.Windows.Forms.Label();
            this.numLineWidth = new System.Windows.Forms.NumericUpDown();
            this.lblTickColor = new System.Windows.Forms.Label();
            this.btnTickColor = new System.Windows.Forms.Button();
            this.lblNumberColor = new System.Windows.Forms.Label();
            this.btnNumberColor = new System.Windows.Forms.Button();
            this.lblFont = new System.Windows.Forms.Label();
            this.btnFont = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallTick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLargeTick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallTickSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLargeTickSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNumberingInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // cbDrawOutside
            // 
            this.cbDrawOutside.Location = new System.Drawing.Point(12, 12);
            this.cbDrawOutside.Name = "cbDrawOutside";
            this.cbDrawOutside.TabIndex = 0;
            this.cbDrawOutside.Text = "Draw ticks outside the image";
            this.cbDrawOutside.AutoSize = true;
            this.cbDrawOutside.UseVisualStyleBackColor = true;
            // 
            // lblStart
            // 
            this.lblStart.Location = new System.Drawing.Point(12, 42);
            this.lblStart.Name = "lblStart";
            this.lblStart.TabIndex = 1;
            this.lblStart.Text = "Start value (mm):";
            this.lblStart.AutoSize = true;
            // 
            // numStart
            // 
            this.numStart.Location = new System.Drawing.Point(172, 40);
            this.numStart.Name = "numStart";
            this.numStart.Size = new System.Drawing.Size(70, 20);
            this.numStart.TabIndex = 2;
            this.numStart.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numStart.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // lblSmallTick
            // 
            this.lblSmallTick.Location = new System.Drawing.Point(12, 68);
            this.lblSmallTick.Name = "lblSmallTick";
            this.lblSmallTick.TabIndex = 3;
            this.lblSmallTick.Text = "Small tick every (mm):";
            this.lblSmallTick.AutoSize = true;
            // 
            // numSmallTick
            // 
            this.numSmallTick.Location = new System.Drawing.Point(172, 66);
            this.numSmallTick.Name = "numSmallTick";
            this.numSmallTick.Size = new System.Drawing.Size(70, 20);
            this.numSmallTick.TabIndex = 4;
            this.numSmallTick.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numSmallTick.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblLargeTick
            // 
            this.lblLargeTick.Location = new System.Drawing.Point(12, 94);
            this.lblLargeTick.Name = "lblLargeTick";
            this.lblLargeTick.TabIndex = 5;
            this.lblLargeTick.Text = "Large tick every (mm):";
            this.lblLargeTick.AutoSize = true;
            // 
            // numLargeTick
            // 
            this.numLargeTick.Location = new System.Drawing.Point(172, 92);
            this.numLargeTick.Name = "numLargeTick";
            this.numLargeTick.Size = new System.Drawing.Size(70, 20);
            this.numLargeTick.TabIndex = 6;
            this.numLargeTick.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numLargeTick.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblSmallTickSize
            // 
            this.lblSmallTickSize.Location = new System.Drawing.Point(12, 120);
            this.lblSmallTickSize.Name = "lblSmallTickSize";
            this.lblSmallTickSize.TabIndex = 7;
            this.lblSmallTickSize.Text = "Small tick length:";
            this.lblSmallTickSize.AutoSize = true;
            // 
            // numSmallTickSize
            // 
            this.numSmallTickSize.Location = new System.Drawing.Point(172, 118);
            this.numSmallTickSize.Name = "numSmallTickSize";
            this.numSmallTickSize.Size = new System.Drawing.Size(70, 20);
            this.numSmallTickSize.TabIndex = 8;
            this.numSmallTickSize.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numSmallTickSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblLargeTickSize
            // 
            this.lblLargeTickSize.Location = new System.Drawing.Point(12, 146);
            this.lblLargeTickSize.Name = "lblLargeTickSize";
            this.lblLargeTickSize.TabIndex = 9;
            this.lblLargeTickSize.Text = "Large tick length:";
            this.lblLargeTickSize.AutoSize = true;
            // 
            // numLargeTickSize
            // 
            this.numLargeTickSize.Location = new System.Drawing.Point(172, 144);
            this.numLargeTickSize.Name = "numLargeTickSize";
            this.numLargeTickSize.Size = new System.Drawing.Size(70, 20);
            this.numLargeTickSize.TabIndex = 10;
            this.numLargeTickSize.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numLargeTickSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblNumberingInterval
            // 
            this.lblNumberingInterval.Location = new System.Drawing.Point(12, 172);
            this.lblNumberingInterval.Name = "lblNumberingInterval";
            this.lblNumberingInterval.TabIndex = 11;
            this.lblNumberingInterval.Text = "Number every nth large tick:";
            this.lblNumberingInterval.AutoSize = true;
            // 
            // numNumberingInterval
            // 
            this.numNumberingInterval.Location = new System.Drawing.Point(172, 170);
            this.numNumberingInterval.Name = "numNumberingInterval";
            this.numNumberingInterval.Size = new System.Drawing.Size(70, 20);
            this.numNumberingInterval.TabIndex = 12;
            this.numNumberingInterval.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numNumberingInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblLineWidth
            // 
            this.lblLineWidth.Location = new System.Drawing.Point(12, 198);
            this.lblLineWidth.Name = "lblLineWidth";
            this.lblLineWidth.TabIndex = 13;
            this.lblLineWidth.Text = "Line width (mm):";
            this.lblLineWidth.AutoSize = true;
            // 
            // numLineWidth
            // 
            this.numLineWidth.Location = new System.Drawing.Point(172, 196);
            this.numLineWidth.Name = "numLineWidth";
            this.numLineWidth.Size = new System.Drawing.Size(70, 20);
            this.numLineWidth.TabIndex = 14;
            this.numLineWidth.DecimalPlaces = 2;
            this.numLineWidth.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.numLineWidth.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numLineWidth.Minimum = new decimal(new int[] { 5, 0, 0, 131072 });
            // 
            // lblTickColor
            // 
            this.lblTickColor.Location = new System.Drawing.Point(12, 227);
            this.lblTickColor.Name = "lblTickColor";
            this.lblTickColor.TabIndex = 15;
            this.lblTickColor.Text = "Tick color:";
            this.lblTickColor.AutoSize = true;
            // 
            // btnTickColor
            // 
            this.btnTickColor.Location = new System.Drawing.Point(172, 222);
            this.btnTickColor.Name = "btnTickColor";
            this.btnTickColor.Size = new System.Drawing.Size(70, 23);
            this.btnTickColor.TabIndex = 16;
            this.btnTickColor.Text = "";
            this.btnTickColor.UseVisualStyleBackColor = true;
            this.btnTickColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // lblNumberColor
            // 
            this.lblNumberColor.Location = new System.Drawing.Point(12, 256);
            this.lblNumberColor.Name = "lblNumberColor";
            this.lblNumberColor.TabIndex = 17;
            this.lblNumberColor.Text = "Number color:";
            this.lblNumberColor.AutoSize = true;
            // 
            // btnNumberColor
            // 
            this.btnNumberColor.Location = new System.Drawing.Point(172, 251);
            this.btnNumberColor.Name = "btnNumberColor";
            this.btnNumberColor.Size = new System.Drawing.Size(70, 23);
            this.btnNumberColor.TabIndex = 18;
            this.btnNumberColor.Text = "";
            this.btnNumberColor.UseVisualStyleBackColor = true;
            this.btnNumberColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // lblFont
            // 
            this.lblFont.Location = new System.Drawing.Point(12, 285);
            this.lblFont.Name = "lblFont";
            this.lblFont.TabIndex = 19;
            this.lblFont.Text = "Verdana, 8";
            this.lblFont.AutoSize = true;
            // 
            // btnFont
            // 
            this.btnFont.Location = new System.Drawing.Point(172, 280);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(70, 23);
            this.btnFont.TabIndex = 20;
            this.btnFont.Text = "Font...";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(86, 318);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 21;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(167, 318);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // TickRulerSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 353);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.lblFont);
            this.Controls.Add(this.btnNumberColor);
            this.Controls.Add(this.lblNumberColor);
            this.Controls.Add(this.btnTickColor);
            this.Controls.Add(this.lblTickColor);
            this.Controls.Add(this.numLineWidth);
            this.Controls.Add(this.lblLineWidth);
            this.Controls.Add(this.numNumberingInterval);
            this.Controls.Add(this.lblNumberingInterval);
            this.Controls.Add(this.numLargeTickSize);
            this.Controls.Add(this.lblLargeTickSize);
            this.Controls.Add(this.numSmallTickSize);
            this.Controls.Add(this.lblSmallTickSize);
            this.Controls.Add(this.numLargeTick);
            this.Controls.Add(this.lblLargeTick);
            this.Controls.Add(this.numSmallTick);
            this.Controls.Add(this.lblSmallTick);
            this.Controls.Add(this.numStart);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.cbDrawOutside);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TickRulerSettingsDialog";
            this.ShowInTaskbar = false;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ruler Settings";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallTick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLargeTick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSmallTickSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLargeTickSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNumberingInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbDrawOutside;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.NumericUpDown numStart;
        private System.Windows.Forms.Label lblSmallTick;
        private System.Windows.Forms.NumericUpDown numSmallTick;
        private System.Windows.Forms.Label lblLargeTick;
        private System.Windows.Forms.NumericUpDown numLargeTick;
        private System.Windows.Forms.Label lblSmallTickSize;
        private System.Windows.Forms.NumericUpDown numSmallTickSize;
        private System.Windows.Forms.Label lblLargeTickSize;
        private System.Windows.Forms.NumericUpDown numLargeTickSize;
        private System.Windows.Forms.Label lblNumberingInterval;
        private System.Windows.Forms.NumericUpDown numNumberingInterval;
        private System.Windows.Forms.Label lblLineWidth;
        private System.Windows.Forms.NumericUpDown numLineWidth;
        private System.Windows.Forms.Label lblTickColor;
        private System.Windows.Forms.Button btnTickColor;
        private System.Windows.Forms.Label lblNumberColor;
        private System.Windows.Forms.Button btnNumberColor;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
