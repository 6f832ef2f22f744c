namespace Imaging.Reports
{
    partial class OpenLayoutDialog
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
            this.lblLayouts = new System.Windows.Forms.Label();
            this.lstLayouts = new System.Windows.Forms.ListBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLayouts
            // 
            this.lblLayouts.AutoSize = true;
            this.lblLayouts.Location = new System.Drawing.Point(9, 9);
            this.lblLayouts.Name = "lblLayouts";
            this.lblLayouts.Size = new System.Drawing.Size(47, 13);
            this.lblLayouts.TabIndex = 0;
            this.lblLayouts.Text = "Layouts:";
            // 
            // lstLayouts
            // 
            this.lstLayouts.FormattingEnabled = true;
            this.lstLayouts.Location = new System.Drawing.Point(12, 25);
            this.lstLayouts.Name = "lstLayouts";
            this.lstLayouts.Size = new System.Drawing.Size(260, 199);
            this.lstLayouts.TabIndex = 1;
            this.lstLayouts.SelectedIndexChanged += new System.EventHandler(this.lstLayouts_SelectedIndexChanged);
            this.lstLayouts.DoubleClick += new System.EventHandler(this.lstLayouts_DoubleClick);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(116, 240);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(197, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // OpenLayoutDialog
            // 
            this.AcceptButton = this.btnOpen;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 275);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.lstLayouts);
            this.Controls.Add(this.lblLayouts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenLayoutDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Open Layout";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblLayouts;
        private System.Windows.Forms.ListBox lstLayouts;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnCancel;
    }
}
