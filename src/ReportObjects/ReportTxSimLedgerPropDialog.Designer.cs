namespace Imaging.Reports.ReportObjects
{
    partial class ReportTxSimLedgerPropDialog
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
            this.cbFillBackground = new System.Windows.Forms.CheckBox();
            this.btnBackgroundColor = new System.Windows.Forms.Button();
            this.lblLineWidth = new System.Windows.Forms.Label();
            this.numLineWidth = new System.Windows.Forms.NumericUpDown();
            this.lblLineColor = new System.Windows.Forms.Label();
            this.btnLineColor = new System.Windows.Forms.Button();
            this.lblFont = new System.Windows.Forms.Label();
            this.btnFont = new System.Windows.Forms.Button();
            this.lblFontColor = new System.Windows.Forms.Label();
            this.btnFontColor = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // cbFillBackground
            // 
            this.cbFillBackground.Location = new System.Drawing.Point(12, 16);
            this.cbFillBackground.Name = "cbFillBackground";
            this.cbFillBackground.TabIndex = 0;
            this.cbFillBackground.Text = "Fill background";
            this.cbFillBackground.AutoSize = true;
            this.cbFillBackground.UseVisualStyleBackColor = true;
            this.cbFillBackground.CheckedChanged += new System.EventHandler(this.cbFillBackground_CheckedChanged);
            // 
            // btnBackgroundColor
            // 
            this.btnBackgroundColor.Location = new System.Drawing.Point(150, 12);
            this.btnBackgroundColor.Name = "btnBackgroundColor";
            this.btnBackgroundColor.Size = new System.Drawing.Size(75, 23);
            this.btnBackgroundColor.TabIndex = 1;
            this.btnBackgroundColor.Text = "";
            this.btnBackgroundColor.UseVisualStyleBackColor = true;
            this.btnBackgroundColor.Click += new System.EventHandler(this.btnBackgroundColor_Click);
            // 
            // lblLineWidth
            // 
            this.lblLineWidth.Location = new System.Drawing.Point(12, 46);
            this.lblLineWidth.Name = "lblLineWidth";
            this.lblLineWidth.TabIndex = 2;
            this.lblLineWidth.Text = "Grid line width (mm):";
            this.lblLineWidth.AutoSize = true;
            // 
            // numLineWidth
            // 
            this.numLineWidth.Location = new System.Drawing.Point(150, 44);
            this.numLineWidth.Name = "numLineWidth";
            this.numLineWidth.Size = new System.Drawing.Size(75, 20);
            this.numLineWidth.TabIndex = 3;
            this.numLineWidth.DecimalPlaces = 2;
            this.numLineWidth.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.numLineWidth.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numLineWidth.Minimum = new decimal(new int[] { 5, 0, 0, 131072 });
            this.numLineWidth.ValueChanged += new System.EventHandler(this.numLineWidth_ValueChanged);
            // 
            // lblLineColor
            // 
            this.lblLineColor.Location = new System.Drawing.Point(12, 75);
            this.lblLineColor.Name = "lblLineColor";
            this.lblLineColor.TabIndex = 4;
            this.lblLineColor.Text = "Grid line color:";
            this.lblLineColor.AutoSize = true;
            // 
            // btnLineColor
            // 
            this.btnLineColor.Location = new System.Drawing.Point(150, 70);
            this.btnLineColor.Name = "btnLineColor";
            this.btnLineColor.Size = new System.Drawing.Size(75, 23);
            this.btnLineColor.TabIndex = 5;
            this.btnLineColor.Text = "";
            this.btnLineColor.UseVisualStyleBackColor = true;
            this.btnLineColor.Click += new System.EventHandler(this.btnLineColor_Click);
            // 
            // lblFont
            // 
            this.lblFont.Location = new System.Drawing.Point(12, 104);
            this.lblFont.Name = "lblFont";
            this.lblFont.TabIndex = 6;
            this.lblFont.Text = "Verdana, 9";
            this.lblFont.AutoSize = true;
            // 
            // btnFont
            // 
            this.btnFont.Location = new System.Drawing.Point(150, 99);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(75, 23);
            this.btnFont.TabIndex = 7;
            this.btnFont.Text = "Font...";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // lblFontColor
            // 
            this.lblFontColor.Location = new System.Drawing.Point(12, 133);
            this.lblFontColor.Name = "lblFontColor";
            this.lblFontColor.TabIndex = 8;
            this.lblFontColor.Text = "Text color:";
            this.lblFontColor.AutoSize = true;
            // 
            // btnFontColor
            // 
            this.btnFontColor.Location = new System.Drawing.Point(150, 128);
            this.btnFontColor.Name = "btnFontColor";
            this.btnFontColor.Size = new System.Drawing.Size(75, 23);
            this.btnFontColor.TabIndex = 9;
            this.btnFontColor.Text = "";
            this.btnFontColor.UseVisualStyleBackColor = true;
            this.btnFontColor.Click += new System.EventHandler(this.btnFontColor_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(150, 166);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ReportTxSimLedgerPropDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(237, 201);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnFontColor);
            this.Controls.Add(this.lblFontColor);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.lblFont);
            this.Controls.Add(this.btnLineColor);
            this.Controls.Add(this.lblLineColor);
            this.Controls.Add(this.numLineWidth);
            this.Controls.Add(this.lblLineWidth);
            this.Controls.Add(this.btnBackgroundColor);
            this.Controls.Add(this.cbFillBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportTxSimLedgerPropDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Text = "Ledger Properties";
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbFillBackground;
        private System.Windows.Forms.Button btnBackgroundColor;
        private System.Windows.Forms.Label lblLineWidth;
        private System.Windows.Forms.NumericUpDown numLineWidth;
        private System.Windows.Forms.Label lblLineColor;
        private System.Windows.Forms.Button btnLineColor;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.Label lblFontColor;
        private System.Windows.Forms.Button btnFontColor;
        private System.Windows.Forms.Button btnClose;
    }
}
