/*
 * Options panel with "Include Tracing", a dependent "1:1" box and "Preview" check boxes.
 * Properties pass straight through to each box's Checked or Enabled state. The CheckedChanged
 * handler wired in InitializeComponent shows the 1:1 box only while tracing is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.PrintDialog
{
    public class PrintControl_TracingPreview : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbPreview;
        private System.Windows.Forms.CheckBox cbTracing;
        private System.Windows.Forms.CheckBox cbOnetoOne;

        public PrintControl_TracingPreview()
        {
            InitializeComponent();
        }

        public bool PrintPreview
        {
            get
            {
                return cbPreview.Checked;
            }
            set
            {
                cbPreview.Checked = value;
            }
        }

        

        public bool PrintPreviewEnabled
        {
            get
            {
                return cbPreview.Enabled;
            }
            set
            {
                cbPreview.Enabled = value;
            }
        }


       

        /// <summary>
        /// Setting this to a different value raises CheckedChanged, so the 1:1 box is shown or
        /// hidden as if the user had clicked.
        /// </summary>
        public bool ShowTracing
        {
            get
            {
                return cbTracing.Checked;
            }
            set
            {
                cbTracing.Checked = value;
            }
        }

        

        public bool ShowTracingEnabled
        {
            get
            {
                return cbTracing.Enabled;
            }
            set
            {
                cbTracing.Enabled = value;
            }
        }

        /// <summary>
        /// Returns the box's Checked state even while it is hidden, so a value set earlier survives
        /// hiding and comes back when tracing is checked again.
        /// </summary>
        public bool PrintTracingOneToOne
        {
            get
            {
                return cbOnetoOne.Checked;
            }
            set
            {
                cbOnetoOne.Checked = value;
            }
        }

      

        /// <summary>
        /// Only the visibility of the 1:1 box changes here; its Checked value is left alone.
        /// </summary>
        private void cbTracing_CheckedChanged(object sender, EventArgs e)
        {
            cbOnetoOne.Visible = cbTracing.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbOnetoOne = new System.Windows.Forms.CheckBox();
            this.cbPreview = new System.Windows.Forms.CheckBox();
            this.cbTracing = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbOnetoOne);
            this.groupBox1.Controls.Add(this.cbPreview);
            this.groupBox1.Controls.Add(this.cbTracing);
            this.groupBox1.Location = new System.Drawing.Point(3, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(216, 60);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Options";
            // 
            // cbOnetoOne
            // 
            this.cbOnetoOne.AutoSize = true;
            this.cbOnetoOne.Location = new System.Drawing.Point(34, 40);
            this.cbOnetoOne.Name = "cbOnetoOne";
            this.cbOnetoOne.Size = new System.Drawing.Size(41, 17);
            this.cbOnetoOne.TabIndex = 2;
            this.cbOnetoOne.Text = "1:1";
            this.cbOnetoOne.UseVisualStyleBackColor = true;
            // 
            // cbPreview
            // 
            this.cbPreview.AutoSize = true;
            this.cbPreview.Location = new System.Drawing.Point(144, 20);
            this.cbPreview.Name = "cbPreview";
            this.cbPreview.Size = new System.Drawing.Size(64, 17);
            this.cbPreview.TabIndex = 1;
            this.cbPreview.Text = "Preview";
            this.cbPreview.UseVisualStyleBackColor = true;
            // 
            // cbTracing
            // 
            this.cbTracing.AutoSize = true;
            this.cbTracing.Location = new System.Drawing.Point(19, 20);
            this.cbTracing.Name = "cbTracing";
            this.cbTracing.Size = new System.Drawing.Size(100, 17);
            this.cbTracing.TabIndex = 0;
            this.cbTracing.Text = "Include Tracing";
            this.cbTracing.UseVisualStyleBackColor = true;
            this.cbTracing.CheckedChanged += new System.EventHandler(this.cbTracing_CheckedChanged);
            // 
            // PrintControl_TracingPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PrintControl_TracingPreview";
            this.Size = new System.Drawing.Size(224, 64);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
