namespace Imaging.Reports.ImageUtil.Magnify
{
    partial class QuickZoomConfiguration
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
            this.label1 = new System.Windows.Forms.Label();
            this.tbZoom = new System.Windows.Forms.TrackBar();
            this.lblZoom = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSharpen = new System.Windows.Forms.TrackBar();
            this.lblSharpen = new System.Windows.Forms.Label();
            this.MagnifierSettings = new System.Windows.Forms.GroupBox();
            this.lbl_MW = new System.Windows.Forms.Label();
            this.lbl_MH = new System.Windows.Forms.Label();
            this.cb_Symmetry = new System.Windows.Forms.CheckBox();
            this.lbl_Height = new System.Windows.Forms.Label();
            this.tb_Width = new System.Windows.Forms.TrackBar();
            this.lbl_Width = new System.Windows.Forms.Label();
            this.tb_Height = new System.Windows.Forms.TrackBar();
            this.cbHideMouseCursor = new System.Windows.Forms.CheckBox();
            this.cbRememberLastPoint = new System.Windows.Forms.CheckBox();
            this.cbDoubleBuffered = new System.Windows.Forms.CheckBox();
            this.cbReflectiveLens = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tbZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSharpen)).BeginInit();
            this.MagnifierSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_Width)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb_Height)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Zoom:";
            // 
            // tbZoom
            // 
            this.tbZoom.Location = new System.Drawing.Point(74, 12);
            this.tbZoom.Maximum = 100;
            this.tbZoom.Minimum = 10;
            this.tbZoom.Name = "tbZoom";
            this.tbZoom.Size = new System.Drawing.Size(245, 45);
            this.tbZoom.TabIndex = 1;
            this.tbZoom.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbZoom.Value = 20;
            this.tbZoom.Scroll += new System.EventHandler(this.tbZoom_Scroll);
            // 
            // lblZoom
            // 
            this.lblZoom.AutoSize = true;
            this.lblZoom.Location = new System.Drawing.Point(325, 12);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(13, 13);
            this.lblZoom.TabIndex = 2;
            this.lblZoom.Text = "?";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Sharpen: ";
            // 
            // tbSharpen
            // 
            this.tbSharpen.Location = new System.Drawing.Point(75, 59);
            this.tbSharpen.Maximum = 1000;
            this.tbSharpen.Minimum = -1000;
            this.tbSharpen.Name = "tbSharpen";
            this.tbSharpen.Size = new System.Drawing.Size(244, 45);
            this.tbSharpen.TabIndex = 4;
            this.tbSharpen.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbSharpen.Scroll += new System.EventHandler(this.tbSharpen_Scroll);
            // 
            // lblSharpen
            // 
            this.lblSharpen.AutoSize = true;
            this.lblSharpen.Location = new System.Drawing.Point(325, 59);
            this.lblSharpen.Name = "lblSharpen";
            this.lblSharpen.Size = new System.Drawing.Size(13, 13);
            this.lblSharpen.TabIndex = 5;
            this.lblSharpen.Text = "?";
            // 
            // MagnifierSettings
            // 
            this.MagnifierSettings.Controls.Add(this.lbl_MW);
            this.MagnifierSettings.Controls.Add(this.lbl_MH);
            this.MagnifierSettings.Controls.Add(this.cb_Symmetry);
            this.MagnifierSettings.Controls.Add(this.lbl_Height);
            this.MagnifierSettings.Controls.Add(this.tb_Width);
            this.MagnifierSettings.Controls.Add(this.lbl_Width);
            this.MagnifierSettings.Controls.Add(this.tb_Height);
            this.MagnifierSettings.Location = new System.Drawing.Point(4, 105);
            this.MagnifierSettings.Name = "MagnifierSettings";
            this.MagnifierSettings.Size = new System.Drawing.Size(365, 141);
            this.MagnifierSettings.TabIndex = 6;
            this.MagnifierSettings.TabStop = false;
            this.MagnifierSettings.Text = "Lens Size";
            // 
            // lbl_MW
            // 
            this.lbl_MW.Location = new System.Drawing.Point(6, 28);
            this.lbl_MW.Name = "lbl_MW";
            this.lbl_MW.Size = new System.Drawing.Size(88, 16);
            this.lbl_MW.TabIndex = 0;
            this.lbl_MW.Text = "Lens Width";
            // 
            // lbl_MH
            // 
            this.lbl_MH.Location = new System.Drawing.Point(6, 72);
            this.lbl_MH.Name = "lbl_MH";
            this.lbl_MH.Size = new System.Drawing.Size(88, 16);
            this.lbl_MH.TabIndex = 3;
            this.lbl_MH.Text = "Lens Height";
            // 
            // cb_Symmetry
            // 
            this.cb_Symmetry.Checked = true;
            this.cb_Symmetry.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_Symmetry.Location = new System.Drawing.Point(9, 100);
            this.cb_Symmetry.Name = "cb_Symmetry";
            this.cb_Symmetry.Size = new System.Drawing.Size(332, 35);
            this.cb_Symmetry.TabIndex = 6;
            this.cb_Symmetry.Text = "Maintain Lens Width and Height Symmetry";
            this.cb_Symmetry.CheckedChanged += new System.EventHandler(this.cb_Symmetry_CheckedChanged);
            // 
            // lbl_Height
            // 
            this.lbl_Height.Location = new System.Drawing.Point(307, 67);
            this.lbl_Height.Name = "lbl_Height";
            this.lbl_Height.Size = new System.Drawing.Size(34, 22);
            this.lbl_Height.TabIndex = 5;
            this.lbl_Height.Text = "?";
            // 
            // tb_Width
            // 
            this.tb_Width.Location = new System.Drawing.Point(89, 19);
            this.tb_Width.Maximum = 1000;
            this.tb_Width.Minimum = 100;
            this.tb_Width.Name = "tb_Width";
            this.tb_Width.Size = new System.Drawing.Size(220, 45);
            this.tb_Width.TabIndex = 1;
            this.tb_Width.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tb_Width.Value = 250;
            this.tb_Width.Scroll += new System.EventHandler(this.tb_Width_Scroll);
            // 
            // lbl_Width
            // 
            this.lbl_Width.Location = new System.Drawing.Point(307, 19);
            this.lbl_Width.Name = "lbl_Width";
            this.lbl_Width.Size = new System.Drawing.Size(36, 25);
            this.lbl_Width.TabIndex = 2;
            this.lbl_Width.Text = "?";
            // 
            // tb_Height
            // 
            this.tb_Height.Enabled = false;
            this.tb_Height.Location = new System.Drawing.Point(89, 66);
            this.tb_Height.Maximum = 1000;
            this.tb_Height.Minimum = 100;
            this.tb_Height.Name = "tb_Height";
            this.tb_Height.Size = new System.Drawing.Size(220, 45);
            this.tb_Height.TabIndex = 4;
            this.tb_Height.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tb_Height.Value = 250;
            this.tb_Height.Scroll += new System.EventHandler(this.tb_Height_Scroll);
            // 
            // cbHideMouseCursor
            // 
            this.cbHideMouseCursor.AutoSize = true;
            this.cbHideMouseCursor.Location = new System.Drawing.Point(22, 255);
            this.cbHideMouseCursor.Name = "cbHideMouseCursor";
            this.cbHideMouseCursor.Size = new System.Drawing.Size(115, 17);
            this.cbHideMouseCursor.TabIndex = 7;
            this.cbHideMouseCursor.Text = "Hide Mouse Cursor";
            this.cbHideMouseCursor.UseVisualStyleBackColor = true;
            // 
            // cbRememberLastPoint
            // 
            this.cbRememberLastPoint.AutoSize = true;
            this.cbRememberLastPoint.Location = new System.Drawing.Point(22, 278);
            this.cbRememberLastPoint.Name = "cbRememberLastPoint";
            this.cbRememberLastPoint.Size = new System.Drawing.Size(126, 17);
            this.cbRememberLastPoint.TabIndex = 8;
            this.cbRememberLastPoint.Text = "Remember Last Point";
            this.cbRememberLastPoint.UseVisualStyleBackColor = true;
            // 
            // cbDoubleBuffered
            // 
            this.cbDoubleBuffered.AutoSize = true;
            this.cbDoubleBuffered.Location = new System.Drawing.Point(22, 301);
            this.cbDoubleBuffered.Name = "cbDoubleBuffered";
            this.cbDoubleBuffered.Size = new System.Drawing.Size(102, 17);
            this.cbDoubleBuffered.TabIndex = 9;
            this.cbDoubleBuffered.Text = "Double Buffered";
            this.cbDoubleBuffered.UseVisualStyleBackColor = true;
            // 
            // cbReflectiveLens
            // 
            this.cbReflectiveLens.AutoSize = true;
            this.cbReflectiveLens.Location = new System.Drawing.Point(22, 324);
            this.cbReflectiveLens.Name = "cbReflectiveLens";
            this.cbReflectiveLens.Size = new System.Drawing.Size(101, 17);
            this.cbReflectiveLens.TabIndex = 10;
            this.cbReflectiveLens.Text = "Reflective Lens";
            this.cbReflectiveLens.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(212, 355);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(293, 355);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // QuickZoomConfiguration
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 390);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbReflectiveLens);
            this.Controls.Add(this.cbDoubleBuffered);
            this.Controls.Add(this.cbRememberLastPoint);
            this.Controls.Add(this.cbHideMouseCursor);
            this.Controls.Add(this.MagnifierSettings);
            this.Controls.Add(this.lblSharpen);
            this.Controls.Add(this.tbSharpen);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblZoom);
            this.Controls.Add(this.tbZoom);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickZoomConfiguration";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Magnifier Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.tbZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSharpen)).EndInit();
            this.MagnifierSettings.ResumeLayout(false);
            this.MagnifierSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_Width)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb_Height)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar tbZoom;
        private System.Windows.Forms.Label lblZoom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TrackBar tbSharpen;
        private System.Windows.Forms.Label lblSharpen;
        private System.Windows.Forms.GroupBox MagnifierSettings;
        private System.Windows.Forms.Label lbl_MW;
        private System.Windows.Forms.Label lbl_MH;
        private System.Windows.Forms.CheckBox cb_Symmetry;
        private System.Windows.Forms.Label lbl_Height;
        private System.Windows.Forms.TrackBar tb_Width;
        private System.Windows.Forms.Label lbl_Width;
        private System.Windows.Forms.TrackBar tb_Height;
        private System.Windows.Forms.CheckBox cbHideMouseCursor;
        private System.Windows.Forms.CheckBox cbRememberLastPoint;
        private System.Windows.Forms.CheckBox cbDoubleBuffered;
        private System.Windows.Forms.CheckBox cbReflectiveLens;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
