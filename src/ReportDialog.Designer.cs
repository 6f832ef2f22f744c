namespace Imaging.Reports
{
    partial class ReportDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NotifyIcon notifyReports;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportDialog));
            this.notifyReports = new System.Windows.Forms.NotifyIcon(this.components);
            this.SuspendLayout();
            // 
            // notifyReports
            // 
            this.notifyReports.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyReports.Icon")));
            this.notifyReports.Text = "Click to show Contoso Report window";
            this.notifyReports.Click += new System.EventHandler(this.notifyReports_Click);
            // 
            // ReportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "RalraRixReportDialog";
            this.Text = "Contoso Report";
            this.VisibleChanged += new System.EventHandler(this.RalraRixReportDialog_VisibleChanged);
            this.Resize += new System.EventHandler(this.RalraRixReportDialog_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RalraRixReportDialog_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
