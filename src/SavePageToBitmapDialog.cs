using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports
{
    /// <summary>
    /// Shows a preview of the page to export and asks the image file, its resolution and whether
    /// it is saved in colour or in grey.
    /// </summary>
    public partial class SavePageToBitmapDialog : Form
    {
        public SavePageToBitmapDialog()
        {
            InitializeComponent();
        }

        public void SetPreviewImage(Image image)
        {
            picPreview.Image = image;
        }

        public string FilePath
        {
            get { return txtFilePath.Text.Trim(); }
        }

        public int DPI
        {
            get { return (int)nudDPI.Value; }
        }

        public bool UseColor
        {
            get { return rbColor.Checked; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // The page is saved in the format its file extension names (3 letters), JPEG otherwise.
            sfd.Filter = "JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp|PNG (*.png)|*.png|TIFF (*.tif)|*.tif|GIF (*.gif)|*.gif";
            sfd.FileName = FilePath;
            if (sfd.ShowDialog() == DialogResult.OK)
                txtFilePath.Text = sfd.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (FilePath == "")
            {
                MessageBox.Show("Please choose the file to save the page to.", "Export Page to Image", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
