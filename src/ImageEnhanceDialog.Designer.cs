namespace Imaging.Reports
{
    partial class ImageEnhanceDialog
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.trkBrightness = new System.Windows.Forms.TrackBar();
            this.btnDone = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.trkContrast = new System.Windows.Forms.TrackBar();
            this.trkSaturation = new System.Windows.Forms.TrackBar();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.trkGamma = new System.Windows.Forms.TrackBar();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.lblSharpen = new System.Windows.Forms.Label();
            this.btnSharpnessReduce = new System.Windows.Forms.Button();
            this.btnSharpnessIncrease = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrightness)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkSaturation)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkGamma)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.trkBrightness);
            this.groupBox1.Location = new System.Drawing.Point(10, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(190, 76);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Brightness";
            // 
            // trkBrightness
            // 
            this.trkBrightness.Location = new System.Drawing.Point(6, 19);
            this.trkBrightness.Maximum = 200;
            this.trkBrightness.Name = "trkBrightness";
            this.trkBrightness.Size = new System.Drawing.Size(178, 45);
            this.trkBrightness.SmallChange = 2;
            this.trkBrightness.TabIndex = 0;
            this.trkBrightness.TickFrequency = 10;
            this.trkBrightness.Value = 100;
            this.trkBrightness.Scroll += new System.EventHandler(this.trkBrightness_Scroll);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(69, 454);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 2;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnReset
            // 
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.Location = new System.Drawing.Point(39, 411);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(135, 19);
            this.btnReset.TabIndex = 3;
            this.btnReset.Text = "Reset to Original";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.trkContrast);
            this.groupBox2.Location = new System.Drawing.Point(10, 85);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(190, 76);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Contrast";
            // 
            // trkContrast
            // 
            this.trkContrast.Location = new System.Drawing.Point(6, 19);
            this.trkContrast.Maximum = 200;
            this.trkContrast.Name = "trkContrast";
            this.trkContrast.Size = new System.Drawing.Size(178, 45);
            this.trkContrast.SmallChange = 2;
            this.trkContrast.TabIndex = 1;
            this.trkContrast.TickFrequency = 10;
            this.trkContrast.Value = 100;
            this.trkContrast.Scroll += new System.EventHandler(this.trkContrast_Scroll);
            // 
            // trkSaturation
            // 
            this.trkSaturation.Location = new System.Drawing.Point(6, 19);
            this.trkSaturation.Maximum = 200;
            this.trkSaturation.Name = "trkSaturation";
            this.trkSaturation.Size = new System.Drawing.Size(178, 45);
            this.trkSaturation.SmallChange = 2;
            this.trkSaturation.TabIndex = 1;
            this.trkSaturation.TickFrequency = 10;
            this.trkSaturation.Value = 100;
            this.trkSaturation.Scroll += new System.EventHandler(this.trkSaturation_Scroll);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.trkSaturation);
            this.groupBox3.Location = new System.Drawing.Point(10, 165);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(190, 76);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Saturation";
            // 
            // trkGamma
            // 
            this.trkGamma.Location = new System.Drawing.Point(6, 19);
            this.trkGamma.Maximum = 300;
            this.trkGamma.Name = "trkGamma";
            this.trkGamma.Size = new System.Drawing.Size(178, 45);
            this.trkGamma.SmallChange = 2;
            this.trkGamma.TabIndex = 1;
            this.trkGamma.TickFrequency = 10;
            this.trkGamma.Value = 200;
            this.trkGamma.Scroll += new System.EventHandler(this.trkGamma_Scroll);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.trkGamma);
            this.groupBox4.Location = new System.Drawing.Point(11, 245);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(190, 76);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Gamma";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnSharpnessIncrease);
            this.groupBox6.Controls.Add(this.btnSharpnessReduce);
            this.groupBox6.Controls.Add(this.lblSharpen);
            this.groupBox6.Location = new System.Drawing.Point(11, 325);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(190, 76);
            this.groupBox6.TabIndex = 8;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Sharpen";
            // 
            // lblSharpen
            // 
            this.lblSharpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSharpen.Location = new System.Drawing.Point(66, 30);
            this.lblSharpen.Name = "lblSharpen";
            this.lblSharpen.Size = new System.Drawing.Size(60, 23);
            this.lblSharpen.TabIndex = 0;
            this.lblSharpen.Text = "100%";
            this.lblSharpen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSharpnessReduce
            // 
            this.btnSharpnessReduce.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSharpnessReduce.Location = new System.Drawing.Point(31, 27);
            this.btnSharpnessReduce.Name = "btnSharpnessReduce";
            this.btnSharpnessReduce.Size = new System.Drawing.Size(32, 32);
            this.btnSharpnessReduce.TabIndex = 1;
            this.btnSharpnessReduce.Text = "-";
            this.btnSharpnessReduce.UseVisualStyleBackColor = true;
            this.btnSharpnessReduce.Click += new System.EventHandler(this.btnSharpnessReduce_Click);
            // 
            // btnSharpnessIncrease
            // 
            this.btnSharpnessIncrease.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSharpnessIncrease.Location = new System.Drawing.Point(127, 27);
            this.btnSharpnessIncrease.Name = "btnSharpnessIncrease";
            this.btnSharpnessIncrease.Size = new System.Drawing.Size(32, 32);
            this.btnSharpnessIncrease.TabIndex = 2;
            this.btnSharpnessIncrease.Text = "+";
            this.btnSharpnessIncrease.UseVisualStyleBackColor = true;
            this.btnSharpnessIncrease.Click += new System.EventHandler(this.btnSharpnessIncrease_Click);
            // 
            // ImageEnhanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(212, 482);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageEnhanceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Enhance Image";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ImageEnhanceDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrightness)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkSaturation)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkGamma)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TrackBar trkBrightness;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TrackBar trkContrast;
        private System.Windows.Forms.TrackBar trkSaturation;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TrackBar trkGamma;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnSharpnessReduce;
        private System.Windows.Forms.Label lblSharpen;
        private System.Windows.Forms.Button btnSharpnessIncrease;
    }
}
