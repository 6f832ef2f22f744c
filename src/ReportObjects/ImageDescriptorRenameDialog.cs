using System;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Asks for a new name of an image type; the caller stores it.
    /// </summary>
    public partial class ImageDescriptorRenameDialog : Form
    {
        public ImageDescriptorRenameDialog()
        {
            InitializeComponent();
        }

        public string ImageDescriptor
        {
            get { return txtDescriptor.Text.Trim(); }
            set { txtDescriptor.Text = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty name would leave the image type without a title, so it is not accepted.
            if (this.ImageDescriptor == "")
            {
                MessageBox.Show(this, "Please enter a name.", "Rename Image Descriptor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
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
