namespace Imaging.Reports
{
    partial class InsertLayoutDialog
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabReports = new System.Windows.Forms.TabPage();
            this.lstReportLayouts = new System.Windows.Forms.ListBox();
            this.tabMisario = new System.Windows.Forms.TabPage();
            this.lstVeltalorLayouts = new System.Windows.Forms.ListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnInsert = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabReports.SuspendLayout();
            this.tabMisario.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabReports);
            this.tabControl1.Controls.Add(this.tabMisario);
            this.tabControl1.Location = new System.Drawing.Point(5, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(220, 222);
            this.tabControl1.TabIndex = 0;
            // 
            // tabReports
            // 
            this.tabReports.Controls.Add(this.lstReportLayouts);
            this.tabReports.Location = new System.Drawing.Point(4, 22);
            this.tabReports.Name = "tabReports";
            this.tabReports.Padding = new System.Windows.Forms.Padding(3);
            this.tabReports.Size = new System.Drawing.Size(212, 196);
            this.tabReports.TabIndex = 0;
            this.tabReports.Text = "Report Layouts";
            this.tabReports.UseVisualStyleBackColor = true;
            // 
            // lstReportLayouts
            // 
            this.lstReportLayouts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstReportLayouts.FormattingEnabled = true;
            this.lstReportLayouts.Location = new System.Drawing.Point(3, 3);
            this.lstReportLayouts.Name = "lstReportLayouts";
            this.lstReportLayouts.Size = new System.Drawing.Size(206, 186);
            this.lstReportLayouts.TabIndex = 0;
            // 
            // tabMisario
            // 
            this.tabMisario.Controls.Add(this.lstVeltalorLayouts);
            this.tabMisario.Location = new System.Drawing.Point(4, 22);
            this.tabMisario.Name = "tabMisario";
            this.tabMisario.Padding = new System.Windows.Forms.Padding(3);
            this.tabMisario.Size = new System.Drawing.Size(212, 196);
            this.tabMisario.TabIndex = 1;
            this.tabMisario.Text = "Misario Layouts";
            this.tabMisario.UseVisualStyleBackColor = true;
            // 
            // lstVeltalorLayouts
            // 
            this.lstVeltalorLayouts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstVeltalorLayouts.FormattingEnabled = true;
            this.lstVeltalorLayouts.Location = new System.Drawing.Point(3, 3);
            this.lstVeltalorLayouts.Name = "lstVeltalorLayouts";
            this.lstVeltalorLayouts.Size = new System.Drawing.Size(206, 186);
            this.lstVeltalorLayouts.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(141, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnInsert
            // 
            this.btnInsert.Location = new System.Drawing.Point(60, 240);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(75, 23);
            this.btnInsert.TabIndex = 2;
            this.btnInsert.Text = "Insert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // InsertLayoutDialog
            // 
            this.ClientSize = new System.Drawing.Size(228, 275);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertLayoutDialog";
            this.ShowInTaskbar = false;
            this.Text = "Select Layout";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.InsertLayoutDialog_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabReports.ResumeLayout(false);
            this.tabMisario.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabReports;
        private System.Windows.Forms.TabPage tabMisario;
        private System.Windows.Forms.ListBox lstReportLayouts;
        private System.Windows.Forms.ListBox lstVeltalorLayouts;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnInsert;
    }
}
