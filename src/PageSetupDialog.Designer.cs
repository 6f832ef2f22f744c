namespace Imaging.Reports
{
    partial class PageSetupDialog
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
            this.grpPaper = new System.Windows.Forms.GroupBox();
            this.lblSize = new System.Windows.Forms.Label();
            this.cboPaperSize = new System.Windows.Forms.ComboBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.txtWidth = new System.Windows.Forms.TextBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtHeight = new System.Windows.Forms.TextBox();
            this.grpOrientation = new System.Windows.Forms.GroupBox();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.grpMargins = new System.Windows.Forms.GroupBox();
            this.lblTop = new System.Windows.Forms.Label();
            this.txtTop = new System.Windows.Forms.TextBox();
            this.lblBottom = new System.Windows.Forms.Label();
            this.txtBottom = new System.Windows.Forms.TextBox();
            this.lblLeft = new System.Windows.Forms.Label();
            this.txtLeft = new System.Windows.Forms.TextBox();
            this.lblRight = new System.Windows.Forms.Label();
            this.txtRight = new System.Windows.Forms.TextBox();
            this.grpUnits = new System.Windows.Forms.GroupBox();
            this.rbInches = new System.Windows.Forms.RadioButton();
            this.rbMillimeters = new System.Windows.Forms.RadioButton();
            this.lblPrinter = new System.Windows.Forms.Label();
            this.cboPrinter = new System.Windows.Forms.ComboBox();
            this.chkSetAsDefault = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpPaper.SuspendLayout();
            this.grpOrientation.SuspendLayout();
            this.grpMargins.SuspendLayout();
            this.grpUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPaper
            // 
            this.grpPaper.Controls.Add(this.lblSize);
            this.grpPaper.Controls.Add(this.cboPaperSize);
            this.grpPaper.Controls.Add(this.lblWidth);
            this.grpPaper.Controls.Add(this.txtWidth);
            this.grpPaper.Controls.Add(this.lblHeight);
            this.grpPaper.Controls.Add(this.txtHeight);
            this.grpPaper.Location = new System.Drawing.Point(12, 12);
            this.grpPaper.Name = "grpPaper";
            this.grpPaper.Size = new System.Drawing.Size(260, 102);
            this.grpPaper.TabIndex = 0;
            this.grpPaper.TabStop = false;
            this.grpPaper.Text = "Paper";
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(10, 22);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(30, 13);
            this.lblSize.TabIndex = 0;
            this.lblSize.Text = "Size:";
            // 
            // cboPaperSize
            // 
            this.cboPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPaperSize.FormattingEnabled = true;
            this.cboPaperSize.Location = new System.Drawing.Point(70, 19);
            this.cboPaperSize.Name = "cboPaperSize";
            this.cboPaperSize.Size = new System.Drawing.Size(170, 21);
            this.cboPaperSize.TabIndex = 1;
            this.cboPaperSize.SelectedIndexChanged += new System.EventHandler(this.cboPaperSize_SelectedIndexChanged);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(10, 50);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(38, 13);
            this.lblWidth.TabIndex = 2;
            this.lblWidth.Text = "Width:";
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(70, 47);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.Size = new System.Drawing.Size(60, 20);
            this.txtWidth.TabIndex = 3;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(10, 76);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(41, 13);
            this.lblHeight.TabIndex = 4;
            this.lblHeight.Text = "Height:";
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(70, 73);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Size = new System.Drawing.Size(60, 20);
            this.txtHeight.TabIndex = 5;
            // 
            // grpOrientation
            // 
            this.grpOrientation.Controls.Add(this.rbPortrait);
            this.grpOrientation.Controls.Add(this.rbLandscape);
            this.grpOrientation.Location = new System.Drawing.Point(280, 12);
            this.grpOrientation.Name = "grpOrientation";
            this.grpOrientation.Size = new System.Drawing.Size(130, 102);
            this.grpOrientation.TabIndex = 1;
            this.grpOrientation.TabStop = false;
            this.grpOrientation.Text = "Orientation";
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Location = new System.Drawing.Point(10, 22);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(58, 17);
            this.rbPortrait.TabIndex = 0;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Portrait";
            this.rbPortrait.UseVisualStyleBackColor = true;
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(10, 46);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(78, 17);
            this.rbLandscape.TabIndex = 1;
            this.rbLandscape.Text = "Landscape";
            this.rbLandscape.UseVisualStyleBackColor = true;
            // 
            // grpMargins
            // 
            this.grpMargins.Controls.Add(this.lblTop);
            this.grpMargins.Controls.Add(this.txtTop);
            this.grpMargins.Controls.Add(this.lblBottom);
            this.grpMargins.Controls.Add(this.txtBottom);
            this.grpMargins.Controls.Add(this.lblLeft);
            this.grpMargins.Controls.Add(this.txtLeft);
            this.grpMargins.Controls.Add(this.lblRight);
            this.grpMargins.Controls.Add(this.txtRight);
            this.grpMargins.Location = new System.Drawing.Point(12, 120);
            this.grpMargins.Name = "grpMargins";
            this.grpMargins.Size = new System.Drawing.Size(260, 80);
            this.grpMargins.TabIndex = 2;
            this.grpMargins.TabStop = false;
            this.grpMargins.Text = "Margins";
            // 
            // lblTop
            // 
            this.lblTop.AutoSize = true;
            this.lblTop.Location = new System.Drawing.Point(10, 24);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(43, 13);
            this.lblTop.TabIndex = 0;
            this.lblTop.Text = "Top:";
            // 
            // txtTop
            // 
            this.txtTop.Location = new System.Drawing.Point(60, 21);
            this.txtTop.Name = "txtTop";
            this.txtTop.Size = new System.Drawing.Size(60, 20);
            this.txtTop.TabIndex = 1;
            // 
            // lblBottom
            // 
            this.lblBottom.AutoSize = true;
            this.lblBottom.Location = new System.Drawing.Point(135, 24);
            this.lblBottom.Name = "lblBottom";
            this.lblBottom.Size = new System.Drawing.Size(43, 13);
            this.lblBottom.TabIndex = 2;
            this.lblBottom.Text = "Bottom:";
            // 
            // txtBottom
            // 
            this.txtBottom.Location = new System.Drawing.Point(185, 21);
            this.txtBottom.Name = "txtBottom";
            this.txtBottom.Size = new System.Drawing.Size(60, 20);
            this.txtBottom.TabIndex = 3;
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.Location = new System.Drawing.Point(10, 52);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(43, 13);
            this.lblLeft.TabIndex = 4;
            this.lblLeft.Text = "Left:";
            // 
            // txtLeft
            // 
            this.txtLeft.Location = new System.Drawing.Point(60, 49);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new System.Drawing.Size(60, 20);
            this.txtLeft.TabIndex = 5;
            // 
            // lblRight
            // 
            this.lblRight.AutoSize = true;
            this.lblRight.Location = new System.Drawing.Point(135, 52);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(43, 13);
            this.lblRight.TabIndex = 6;
            this.lblRight.Text = "Right:";
            // 
            // txtRight
            // 
            this.txtRight.Location = new System.Drawing.Point(185, 49);
            this.txtRight.Name = "txtRight";
            this.txtRight.Size = new System.Drawing.Size(60, 20);
            this.txtRight.TabIndex = 7;
            // 
            // grpUnits
            // 
            this.grpUnits.Controls.Add(this.rbInches);
            this.grpUnits.Controls.Add(this.rbMillimeters);
            this.grpUnits.Location = new System.Drawing.Point(280, 120);
            this.grpUnits.Name = "grpUnits";
            this.grpUnits.Size = new System.Drawing.Size(130, 80);
            this.grpUnits.TabIndex = 3;
            this.grpUnits.TabStop = false;
            this.grpUnits.Text = "Units";
            // 
            // rbInches
            // 
            this.rbInches.AutoSize = true;
            this.rbInches.Location = new System.Drawing.Point(10, 22);
            this.rbInches.Name = "rbInches";
            this.rbInches.Size = new System.Drawing.Size(57, 17);
            this.rbInches.TabIndex = 0;
            this.rbInches.TabStop = true;
            this.rbInches.Text = "Inches";
            this.rbInches.UseVisualStyleBackColor = true;
            this.rbInches.CheckedChanged += new System.EventHandler(this.rbUnits_CheckedChanged);
            // 
            // rbMillimeters
            // 
            this.rbMillimeters.AutoSize = true;
            this.rbMillimeters.Location = new System.Drawing.Point(10, 46);
            this.rbMillimeters.Name = "rbMillimeters";
            this.rbMillimeters.Size = new System.Drawing.Size(79, 17);
            this.rbMillimeters.TabIndex = 1;
            this.rbMillimeters.Text = "Millimeters";
            this.rbMillimeters.UseVisualStyleBackColor = true;
            this.rbMillimeters.CheckedChanged += new System.EventHandler(this.rbUnits_CheckedChanged);
            // 
            // lblPrinter
            // 
            this.lblPrinter.AutoSize = true;
            this.lblPrinter.Location = new System.Drawing.Point(12, 213);
            this.lblPrinter.Name = "lblPrinter";
            this.lblPrinter.Size = new System.Drawing.Size(40, 13);
            this.lblPrinter.TabIndex = 4;
            this.lblPrinter.Text = "Printer:";
            // 
            // cboPrinter
            // 
            this.cboPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrinter.FormattingEnabled = true;
            this.cboPrinter.Location = new System.Drawing.Point(70, 210);
            this.cboPrinter.Name = "cboPrinter";
            this.cboPrinter.Size = new System.Drawing.Size(340, 21);
            this.cboPrinter.TabIndex = 5;
            // 
            // chkSetAsDefault
            // 
            this.chkSetAsDefault.AutoSize = true;
            this.chkSetAsDefault.Location = new System.Drawing.Point(12, 240);
            this.chkSetAsDefault.Name = "chkSetAsDefault";
            this.chkSetAsDefault.Size = new System.Drawing.Size(186, 17);
            this.chkSetAsDefault.TabIndex = 6;
            this.chkSetAsDefault.Text = "Use these settings as the default";
            this.chkSetAsDefault.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(254, 268);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(335, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PageSetupDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(422, 303);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkSetAsDefault);
            this.Controls.Add(this.cboPrinter);
            this.Controls.Add(this.lblPrinter);
            this.Controls.Add(this.grpUnits);
            this.Controls.Add(this.grpMargins);
            this.Controls.Add(this.grpOrientation);
            this.Controls.Add(this.grpPaper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PageSetupDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page Setup";
            this.grpPaper.ResumeLayout(false);
            this.grpPaper.PerformLayout();
            this.grpOrientation.ResumeLayout(false);
            this.grpOrientation.PerformLayout();
            this.grpMargins.ResumeLayout(false);
            this.grpMargins.PerformLayout();
            this.grpUnits.ResumeLayout(false);
            this.grpUnits.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpPaper;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.ComboBox cboPaperSize;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.TextBox txtWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.TextBox txtHeight;
        private System.Windows.Forms.GroupBox grpOrientation;
        private System.Windows.Forms.RadioButton rbPortrait;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.GroupBox grpMargins;
        private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.TextBox txtTop;
        private System.Windows.Forms.Label lblBottom;
        private System.Windows.Forms.TextBox txtBottom;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.TextBox txtLeft;
        private System.Windows.Forms.Label lblRight;
        private System.Windows.Forms.TextBox txtRight;
        private System.Windows.Forms.GroupBox grpUnits;
        private System.Windows.Forms.RadioButton rbInches;
        private System.Windows.Forms.RadioButton rbMillimeters;
        private System.Windows.Forms.Label lblPrinter;
        private System.Windows.Forms.ComboBox cboPrinter;
        private System.Windows.Forms.CheckBox chkSetAsDefault;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
