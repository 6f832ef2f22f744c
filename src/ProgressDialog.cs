using System;
using System.Windows.Forms;

namespace Imaging.Reports
{
    /// <summary>
    /// A modeless window with a progress bar for long operations; the caller sets the range and
    /// steps it as the work goes on. The caption is the window's Text.
    /// </summary>
    public partial class ProgressDialog : Form
    {
        public ProgressDialog()
        {
            InitializeComponent();
        }

        public int Min
        {
            get { return progressBar.Minimum; }
            set { progressBar.Minimum = value; }
        }

        public int Max
        {
            get { return progressBar.Maximum; }
            set { progressBar.Maximum = value; }
        }

        public int Value
        {
            get { return progressBar.Value; }
            set { progressBar.Value = value; }
        }

        public int Step
        {
            get { return progressBar.Step; }
            set { progressBar.Step = value; }
        }

        /// <summary>
        /// Advances the bar by Step; the bar stops at Max.
        /// </summary>
        public void DoStep()
        {
            progressBar.PerformStep();
            progressBar.Update();
        }
    }
}
