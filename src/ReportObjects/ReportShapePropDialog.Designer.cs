namespace Imaging.Reports.ReportObjects
{
    partial class ReportShapePropDialog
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
            this.lblShapeType = new System.Windows.Forms.Label();
            this.comboShapeType = new System.Windows.Forms.ComboBox();
            this.lblLineWidth = new System.Windows.Forms.Label();
            this.numLineWidth = new System.Windows.Forms.NumericUpDown();
            this.lblLineColor = new System.Windows.Forms.Label();
            this.btnLineColor = new System.Windows.Forms.Button();
            this.lblLineStyle = new System.Windows.Forms.Label();
            this.comboLineStyle = new System.Windows.Forms.ComboBox();
            this.grpArrow = new System.Windows.Forms.GroupBox();
            this.lblHeadWidth = new System.Windows.Forms.Label();
            this.numHeadWidth = new System.Windows.Forms.NumericUpDown();
            this.lblHeadLength = new System.Windows.Forms.Label();
            this.numHeadLength = new System.Windows.Forms.NumericUpDown();
            this.cbFilledHead = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpArrow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeadWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeadLength)).BeginInit();
            this.SuspendLayout();
            // 
            // lblShapeType
            // 
            this.lblShapeType.Location = new System.Drawing.Point(12, 15);
            this.lblShapeType.Name = "lblShapeType";
            this.lblShapeType.TabIndex = 0;
            this.lblShapeType.Text = "Shape:";
            this.lblShapeType.AutoSize = true;
            // 
            // comboShapeType
            // 
            this.comboShapeType.Location = new System.Drawing.Point(150, 12);
            this.comboShapeType.Name = "comboShapeType";
            this.comboShapeType.Size = new System.Drawing.Size(122, 21);
            this.comboShapeType.TabIndex = 1;
            this.comboShapeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboShapeType.FormattingEnabled = true;
            this.comboShapeType.Items.AddRange(new object[] { "Arrow", "Line", "Ellipse", "Rectangle" });
            this.comboShapeType.SelectedIndexChanged += new System.EventHandler(this.comboShapeType_SelectedIndexChanged);
            // 
            // lblLineWidth
            // 
            this.lblLineWidth.Location = new System.Drawing.Point(12, 42);
            this.lblLineWidth.Name = "lblLineWidth";
            this.lblLineWidth.TabIndex = 2;
            this.lblLineWidth.Text = "Line width (mm):";
            this.lblLineWidth.AutoSize = true;
            // 
            // numLineWidth
            // 
            this.numLineWidth.Location = new System.Drawing.Point(150, 40);
            this.numLineWidth.Name = "numLineWidth";
            this.numLineWidth.Size = new System.Drawing.Size(75, 20);
            this.numLineWidth.TabIndex = 3;
            this.numLineWidth.DecimalPlaces = 1;
            this.numLineWidth.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numLineWidth.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numLineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numLineWidth.ValueChanged += new System.EventHandler(this.numLineWidth_ValueChanged);
            // 
            // lblLineColor
            // 
            this.lblLineColor.Location = new System.Drawing.Point(12, 70);
            this.lblLineColor.Name = "lblLineColor";
            this.lblLineColor.TabIndex = 4;
            this.lblLineColor.Text = "Line color:";
            this.lblLineColor.AutoSize = true;
            // 
            // btnLineColor
            // 
            this.btnLineColor.Location = new System.Drawing.Point(150, 65);
            this.btnLineColor.Name = "btnLineColor";
            this.btnLineColor.Size = new System.Drawing.Size(75, 23);
            this.btnLineColor.TabIndex = 5;
            this.btnLineColor.Text = "";
            this.btnLineColor.UseVisualStyleBackColor = true;
            this.btnLineColor.Click += new System.EventHandler(this.btnLineColor_Click);
            // 
            // lblLineStyle
            // 
            this.lblLineStyle.Location = new System.Drawing.Point(12, 99);
            this.lblLineStyle.Name = "lblLineStyle";
            this.lblLineStyle.TabIndex = 6;
            this.lblLineStyle.Text = "Line style:";
            this.lblLineStyle.AutoSize = true;
            // 
            // comboLineStyle
            // 
            this.comboLineStyle.Location = new System.Drawing.Point(150, 96);
            this.comboLineStyle.Name = "comboLineStyle";
            this.comboLineStyle.Size = new System.Drawing.Size(122, 21);
            this.comboLineStyle.TabIndex = 7;
            this.comboLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLineStyle.FormattingEnabled = true;
            this.comboLineStyle.Items.AddRange(new object[] { "Solid", "Dashed", "DashDot" });
            this.comboLineStyle.SelectedIndexChanged += new System.EventHandler(this.comboLineStyle_SelectedIndexChanged);
            // 
            // grpArrow
            // 
            this.grpArrow.Controls.Add(this.lblHeadWidth);
            this.grpArrow.Controls.Add(this.numHeadWidth);
            this.grpArrow.Controls.Add(this.lblHeadLength);
            this.grpArrow.Controls.Add(this.numHeadLength);
            this.grpArrow.Controls.Add(this.cbFilledHead);
            this.grpArrow.Location = new System.Drawing.Point(12, 126);
            this.grpArrow.Name = "grpArrow";
            this.grpArrow.Size = new System.Drawing.Size(260, 100);
            this.grpArrow.TabIndex = 8;
            this.grpArrow.TabStop = false;
            this.grpArrow.Text = "Arrow Head";
            // 
            // lblHeadWidth
            // 
            this.lblHeadWidth.Location = new System.Drawing.Point(10, 22);
            this.lblHeadWidth.Name = "lblHeadWidth";
            this.lblHeadWidth.TabIndex = 0;
            this.lblHeadWidth.Text = "Width (mm):";
            this.lblHeadWidth.AutoSize = true;
            // 
            // numHeadWidth
            // 
            this.numHeadWidth.Location = new System.Drawing.Point(138, 20);
            this.numHeadWidth.Name = "numHeadWidth";
            this.numHeadWidth.Size = new System.Drawing.Size(75, 20);
            this.numHeadWidth.TabIndex = 1;
            this.numHeadWidth.DecimalPlaces = 1;
            this.numHeadWidth.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numHeadWidth.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numHeadWidth.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numHeadWidth.ValueChanged += new System.EventHandler(this.numHeadWidth_ValueChanged);
            // 
            // lblHeadLength
            // 
            this.lblHeadLength.Location = new System.Drawing.Point(10, 48);
            this.lblHeadLength.Name = "lblHeadLength";
            this.lblHeadLength.TabIndex = 2;
            this.lblHeadLength.Text = "Length (mm):";
            this.lblHeadLength.AutoSize = true;
            // 
            // numHeadLength
            // 
            this.numHeadLength.Location = new System.Drawing.Point(138, 46);
            this.numHeadLength.Name = "numHeadLength";
            this.numHeadLength.Size = new System.Drawing.Size(75, 20);
            this.numHeadLength.TabIndex = 3;
            this.numHeadLength.DecimalPlaces = 1;
            this.numHeadLength.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numHeadLength.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.numHeadLength.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.numHeadLength.ValueChanged += new System.EventHandler(this.numHeadLength_ValueChanged);
            // 
            // cbFilledHead
            // 
            this.cbFilledHead.Location = new System.Drawing.Point(10, 74);
            this.cbFilledHead.Name = "cbFilledHead";
            this.cbFilledHead.TabIndex = 4;
            this.cbFilledHead.Text = "Filled";
            this.cbFilledHead.AutoSize = true;
            this.cbFilledHead.UseVisualStyleBackColor = true;
            this.cbFilledHead.CheckedChanged += new System.EventHandler(this.cbFilledHead_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(197, 234);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ReportShapePropDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 269);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpArrow);
            this.Controls.Add(this.comboLineStyle);
            this.Controls.Add(this.lblLineStyle);
            this.Controls.Add(this.btnLineColor);
            this.Controls.Add(this.lblLineColor);
            this.Controls.Add(this.numLineWidth);
            this.Controls.Add(this.lblLineWidth);
            this.Controls.Add(this.comboShapeType);
            this.Controls.Add(this.lblShapeType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportShapePropDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Text = "Shape Properties";
            this.grpArrow.ResumeLayout(false);
            this.grpArrow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeadWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeadLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblShapeType;
        private System.Windows.Forms.ComboBox comboShapeType;
        private System.Windows.Forms.Label lblLineWidth;
        private System.Windows.Forms.NumericUpDown numLineWidth;
        private System.Windows.Forms.Label lblLineColor;
        private System.Windows.Forms.Button btnLineColor;
        private System.Windows.Forms.Label lblLineStyle;
        private System.Windows.Forms.ComboBox comboLineStyle;
        private System.Windows.Forms.GroupBox grpArrow;
        private System.Windows.Forms.Label lblHeadWidth;
        private System.Windows.Forms.NumericUpDown numHeadWidth;
        private System.Windows.Forms.Label lblHeadLength;
        private System.Windows.Forms.NumericUpDown numHeadLength;
        private System.Windows.Forms.CheckBox cbFilledHead;
        private System.Windows.Forms.Button btnClose;
    }
}
