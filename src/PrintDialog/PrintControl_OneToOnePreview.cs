/*
 * Wraps two check boxes, "Print 1:1" and "Preview", in an Options group so a print dialog can read
 * and preset them. Each property maps straight to one check box's Checked or Enabled state, and
 * nothing is stored in the control itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.PrintDialog
{
    public class PrintControl_OneToOnePreview : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbPreview;
        private System.Windows.Forms.CheckBox cbOneToOne;

        /// <summary>
        /// The properties read the check boxes that InitializeComponent creates here, so none of
        /// them can be used before construction finishes.
        /// </summary>
        public PrintControl_OneToOnePreview()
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

        public bool PrintOneToOne
        {
            get
            {
                return cbOneToOne.Checked;
            }
            set
            {
                cbOneToOne.Checked = value;
            }
        }


        /// <summary>
        /// Disabling greys the box out but keeps its Checked value, so PrintOneToOne still returns
        /// whatever was last set.
        /// </summary>
        public bool PrintOneToOneEnabled
        {
            get
            {
                return cbOneToOne.Enabled;
            }
            set
            {
                cbOneToOne.Enabled = value;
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
            this.cbOneToOne = new System.Windows.Forms.CheckBox();
            this.cbPreview = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbPreview);
            this.groupBox1.Controls.Add(this.cbOneToOne);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(279, 49);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Options";
            // 
            // cbOneToOne
            // 
            this.cbOneToOne.AutoSize = true;
            this.cbOneToOne.Location = new System.Drawing.Point(63, 19);
            this.cbOneToOne.Name = "cbOneToOne";
            this.cbOneToOne.Size = new System.Drawing.Size(65, 17);
            this.cbOneToOne.TabIndex = 0;
            this.cbOneToOne.Text = "Print 1:1";
            this.cbOneToOne.UseVisualStyleBackColor = true;
            // 
            // cbPreview
            // 
            this.cbPreview.AutoSize = true;
            this.cbPreview.Location = new System.Drawing.Point(148, 19);
            this.cbPreview.Name = "cbPreview";
            this.cbPreview.Size = new System.Drawing.Size(64, 17);
            this.cbPreview.TabIndex = 1;
            this.cbPreview.Text = "Preview";
            this.cbPreview.UseVisualStyleBackColor = true;
            // 
            // PrintControl_OneToOnePreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PrintControl_OneToOnePreview";
            this.Size = new System.Drawing.Size(282, 52);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
