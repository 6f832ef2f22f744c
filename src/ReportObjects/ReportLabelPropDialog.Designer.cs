namespace Imaging.Reports.ReportObjects
{
    partial class ReportLabelPropDialog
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
            this.grpText = new System.Windows.Forms.GroupBox();
            this.txtText = new System.Windows.Forms.TextBox();
            this.grpPosition = new System.Windows.Forms.GroupBox();
            this.lblX = new System.Windows.Forms.Label();
            this.numX = new System.Windows.Forms.NumericUpDown();
            this.lblY = new System.Windows.Forms.Label();
            this.numY = new System.Windows.Forms.NumericUpDown();
            this.lblW = new System.Windows.Forms.Label();
            this.numW = new System.Windows.Forms.NumericUpDown();
            this.lblH = new System.Windows.Forms.Label();
            this.numH = new System.Windows.Forms.NumericUpDown();
            this.grpFont = new System.Windows.Forms.GroupBox();
            this.lblFont = new System.Windows.Forms.Label();
            this.btnFont = new System.Windows.Forms.Button();
            this.lblTextColor = new System.Windows.Forms.Label();
            this.btnTextColor = new System.Windows.Forms.Button();
            this.grpAlign = new System.Windows.Forms.GroupBox();
            this.lblHAlign = new System.Windows.Forms.Label();
            this.comboHAlign = new System.Windows.Forms.ComboBox();
            this.lblVAlign = new System.Windows.Forms.Label();
            this.comboVAlign = new System.Windows.Forms.ComboBox();
            this.grpBorder = new System.Windows.Forms.GroupBox();
            this.cbShowBorder = new System.Windows.Forms.CheckBox();
            this.btnBorderColor = new System.Windows.Forms.Button();
            this.lblBorderThickness = new System.Windows.Forms.Label();
            this.numBorderThickness = new System.Windows.Forms.NumericUpDown();
            this.cbShowBackground = new System.Windows.Forms.CheckBox();
            this.btnBackgroundColor = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpText.SuspendLayout();
            this.grpPosition.SuspendLayout();
            this.grpFont.SuspendLayout();
            this.grpAlign.SuspendLayout();
            this.grpBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBorderThickness)).BeginInit();
            this.SuspendLayout();
            // 
            // grpText
            // 
            this.grpText.Controls.Add(this.txtText);
            this.grpText.Location = new System.Drawing.Point(12, 6);
            this.grpText.Name = "grpText";
            this.grpText.Size = new System.Drawing.Size(260, 88);
            this.grpText.TabIndex = 0;
            this.grpText.TabStop = false;
            this.grpText.Text = "Text";
            // 
            // txtText
            // 
            this.txtText.Location = new System.Drawing.Point(10, 19);
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(240, 60);
            this.txtText.TabIndex = 0;
            this.txtText.AcceptsReturn = true;
            this.txtText.Multiline = true;
            this.txtText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtText.TextChanged += new System.EventHandler(this.txtText_TextChanged);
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
            this.grpPosition.Location = new System.Drawing.Point(12, 100);
            this.grpPosition.Name = "grpPosition";
            this.grpPosition.Size = new System.Drawing.Size(260, 74);
            this.grpPosition.TabIndex = 1;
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
            // grpFont
            // 
            this.grpFont.Controls.Add(this.lblFont);
            this.grpFont.Controls.Add(this.btnFont);
            this.grpFont.Controls.Add(this.lblTextColor);
            this.grpFont.Controls.Add(this.btnTextColor);
            this.grpFont.Location = new System.Drawing.Point(12, 180);
            this.grpFont.Name = "grpFont";
            this.grpFont.Size = new System.Drawing.Size(260, 78);
            this.grpFont.TabIndex = 2;
            this.grpFont.TabStop = false;
            this.grpFont.Text = "Font";
            // 
            // lblFont
            // 
            this.lblFont.Location = new System.Drawing.Point(10, 22);
            this.lblFont.Name = "lblFont";
            this.lblFont.TabIndex = 0;
            this.lblFont.Text = "Verdana, 12";
            this.lblFont.AutoSize = true;
            // 
            // btnFont
            // 
            this.btnFont.Location = new System.Drawing.Point(175, 17);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(75, 23);
            this.btnFont.TabIndex = 1;
            this.btnFont.Text = "Font...";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // lblTextColor
            // 
            this.lblTextColor.Location = new System.Drawing.Point(10, 51);
            this.lblTextColor.Name = "lblTextColor";
            this.lblTextColor.TabIndex = 2;
            this.lblTextColor.Text = "Color:";
            this.lblTextColor.AutoSize = true;
            // 
            // btnTextColor
            // 
            this.btnTextColor.Location = new System.Drawing.Point(175, 46);
            this.btnTextColor.Name = "btnTextColor";
            this.btnTextColor.Size = new System.Drawing.Size(75, 23);
            this.btnTextColor.TabIndex = 3;
            this.btnTextColor.Text = "";
            this.btnTextColor.UseVisualStyleBackColor = true;
            this.btnTextColor.Click += new System.EventHandler(this.btnTextColor_Click);
            // 
            // grpAlign
            // 
            this.grpAlign.Controls.Add(this.lblHAlign);
            this.grpAlign.Controls.Add(this.comboHAlign);
            this.grpAlign.Controls.Add(this.lblVAlign);
            this.grpAlign.Controls.Add(this.comboVAlign);
            this.grpAlign.Location = new System.Drawing.Point(12, 264);
            this.grpAlign.Name = "grpAlign";
            this.grpAlign.Size = new System.Drawing.Size(260, 74);
            this.grpAlign.TabIndex = 3;
            this.grpAlign.TabStop = false;
            this.grpAlign.Text = "Alignment";
            // 
            // lblHAlign
            // 
            this.lblHAlign.Location = new System.Drawing.Point(10, 22);
            this.lblHAlign.Name = "lblHAlign";
            this.lblHAlign.TabIndex = 0;
            this.lblHAlign.Text = "Horizontal:";
            this.lblHAlign.AutoSize = true;
            // 
            // comboHAlign
            // 
            this.comboHAlign.Location = new System.Drawing.Point(130, 19);
            this.comboHAlign.Name = "comboHAlign";
            this.comboHAlign.Size = new System.Drawing.Size(120, 21);
            this.comboHAlign.TabIndex = 1;
            this.comboHAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHAlign.FormattingEnabled = true;
            this.comboHAlign.Items.AddRange(new object[] { "Left", "Right", "Center" });
            this.comboHAlign.SelectedIndexChanged += new System.EventHandler(this.comboHAlign_SelectedIndexChanged);
            // 
            // lblVAlign
            // 
            this.lblVAlign.Location = new System.Drawing.Point(10, 49);
            this.lblVAlign.Name = "lblVAlign";
            this.lblVAlign.TabIndex = 2;
            this.lblVAlign.Text = "Vertical:";
            this.lblVAlign.AutoSize = true;
            // 
            // comboVAlign
            // 
            this.comboVAlign.Location = new System.Drawing.Point(130, 46);
            this.comboVAlign.Name = "comboVAlign";
            this.comboVAlign.Size = new System.Drawing.Size(120, 21);
            this.comboVAlign.TabIndex = 3;
            this.comboVAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboVAlign.FormattingEnabled = true;
            this.comboVAlign.Items.AddRange(new object[] { "Top", "Bottom", "Center" });
            this.comboVAlign.SelectedIndexChanged += new System.EventHandler(this.comboVAlign_SelectedIndexChanged);
            // 
            // grpBorder
            // 
            this.grpBorder.Controls.Add(this.cbShowBorder);
            this.grpBorder.Controls.Add(this.btnBorderColor);
            this.grpBorder.Controls.Add(this.lblBorderThickness);
            this.grpBorder.Controls.Add(this.numBorderThickness);
            this.grpBorder.Controls.Add(this.cbShowBackground);
            this.grpBorder.Controls.Add(this.btnBackgroundColor);
            this.grpBorder.Location = new System.Drawing.Point(12, 344);
            this.grpBorder.Name = "grpBorder";
            this.grpBorder.Size = new System.Drawing.Size(260, 104);
            this.grpBorder.TabIndex = 4;
            this.grpBorder.TabStop = false;
            this.grpBorder.Text = "Border and Background";
            // 
            // cbShowBorder
            // 
            this.cbShowBorder.Location = new System.Drawing.Point(10, 20);
            this.cbShowBorder.Name = "cbShowBorder";
            this.cbShowBorder.TabIndex = 0;
            this.cbShowBorder.Text = "Border";
            this.cbShowBorder.AutoSize = true;
            this.cbShowBorder.UseVisualStyleBackColor = true;
            this.cbShowBorder.CheckedChanged += new System.EventHandler(this.cbShowBorder_CheckedChanged);
            // 
            // btnBorderColor
            // 
            this.btnBorderColor.Location = new System.Drawing.Point(175, 16);
            this.btnBorderColor.Name = "btnBorderColor";
            this.btnBorderColor.Size = new System.Drawing.Size(75, 23);
            this.btnBorderColor.TabIndex = 1;
            this.btnBorderColor.Text = "";
            this.btnBorderColor.UseVisualStyleBackColor = true;
            this.btnBorderColor.Click += new System.EventHandler(this.btnBorderColor_Click);
            // 
            // lblBorderThickness
            // 
            this.lblBorderThickness.Location = new System.Drawing.Point(10, 49);
            this.lblBorderThickness.Name = "lblBorderThickness";
            this.lblBorderThickness.TabIndex = 2;
            this.lblBorderThickness.Text = "Thickness (mm):";
            this.lblBorderThickness.AutoSize = true;
            // 
            // numBorderThickness
            // 
            this.numBorderThickness.Location = new System.Drawing.Point(175, 47);
            this.numBorderThickness.Name = "numBorderThickness";
            this.numBorderThickness.Size = new System.Drawing.Size(75, 20);
            this.numBorderThickness.TabIndex = 3;
            this.numBorderThickness.DecimalPlaces = 1;
            this.numBorderThickness.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numBorderThickness.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numBorderThickness.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numBorderThickness.ValueChanged += new System.EventHandler(this.numBorderThickness_ValueChanged);
            // 
            // cbShowBackground
            // 
            this.cbShowBackground.Location = new System.Drawing.Point(10, 77);
            this.cbShowBackground.Name = "cbShowBackground";
            this.cbShowBackground.TabIndex = 4;
            this.cbShowBackground.Text = "Background";
            this.cbShowBackground.AutoSize = true;
            this.cbShowBackground.UseVisualStyleBackColor = true;
            this.cbShowBackground.CheckedChanged += new System.EventHandler(this.cbShowBackground_CheckedChanged);
            // 
            // btnBackgroundColor
            // 
            this.btnBackgroundColor.Location = new System.Drawing.Point(175, 73);
            this.btnBackgroundColor.Name = "btnBackgroundColor";
            this.btnBackgroundColor.Size = new System.Drawing.Size(75, 23);
            this.btnBackgroundColor.TabIndex = 5;
            this.btnBackgroundColor.Text = "";
            this.btnBackgroundColor.UseVisualStyleBackColor = true;
            this.btnBackgroundColor.Click += new System.EventHandler(this.btnBackgroundColor_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(197, 456);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ReportLabelPropDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 489);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpBorder);
            this.Controls.Add(this.grpAlign);
            this.Controls.Add(this.grpFont);
            this.Controls.Add(this.grpPosition);
            this.Controls.Add(this.grpText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportLabelPropDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Text = "Label Properties";
            this.grpText.ResumeLayout(false);
            this.grpText.PerformLayout();
            this.grpPosition.ResumeLayout(false);
            this.grpPosition.PerformLayout();
            this.grpFont.ResumeLayout(false);
            this.grpFont.PerformLayout();
            this.grpAlign.ResumeLayout(false);
            this.grpAlign.PerformLayout();
            this.grpBorder.ResumeLayout(false);
            this.grpBorder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBorderThickness)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpText;
        private System.Windows.Forms.TextBox txtText;
        private System.Windows.Forms.GroupBox grpPosition;
        private System.Windows.Forms.Label lblX;
        private System.Windows.Forms.NumericUpDown numX;
        private System.Windows.Forms.Label lblY;
        private System.Windows.Forms.NumericUpDown numY;
        private System.Windows.Forms.Label lblW;
        private System.Windows.Forms.NumericUpDown numW;
        private System.Windows.Forms.Label lblH;
        private System.Windows.Forms.NumericUpDown numH;
        private System.Windows.Forms.GroupBox grpFont;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.Label lblTextColor;
        private System.Windows.Forms.Button btnTextColor;
        private System.Windows.Forms.GroupBox grpAlign;
        private System.Windows.Forms.Label lblHAlign;
        private System.Windows.Forms.ComboBox comboHAlign;
        private System.Windows.Forms.Label lblVAlign;
        private System.Windows.Forms.ComboBox comboVAlign;
        private System.Windows.Forms.GroupBox grpBorder;
        private System.Windows.Forms.CheckBox cbShowBorder;
        private System.Windows.Forms.Button btnBorderColor;
        private System.Windows.Forms.Label lblBorderThickness;
        private System.Windows.Forms.NumericUpDown numBorderThickness;
        private System.Windows.Forms.CheckBox cbShowBackground;
        private System.Windows.Forms.Button btnBackgroundColor;
        private System.Windows.Forms.Button btnClose;
    }
}
