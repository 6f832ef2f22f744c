using System;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Edits the raw text of a label, patient-info fields included. Text is the edited text, not
    /// the window caption.
    /// </summary>
    public partial class LabelEditDialog : Form
    {
        public LabelEditDialog()
        {
            InitializeComponent();
        }

        public new string Text
        {
            get { return txtText.Text; }
            set { txtText.Text = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
