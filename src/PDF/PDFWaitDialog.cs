using System;
using System.Windows.Forms;

namespace Imaging.Reports.PDF
{
    /// <summary>
    /// A modeless notice shown while the report is written to a PDF file: names the file, the
    /// number of pages and the image quality and compression used.
    /// </summary>
    public partial class PDFWaitDialog : Form
    {
        private string _Filename = "";
        private int _PageCount = 0;
        private int _Quality = 100;
        private PDFCompression _Compression = PDFCompression.Medium;

        public PDFWaitDialog()
        {
            InitializeComponent();
            UpdateText();
        }

        public string Filename
        {
            get { return _Filename; }
            set { _Filename = value; UpdateText(); }
        }

        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; UpdateText(); }
        }

        /// <summary>
        /// Image quality in percent.
        /// </summary>
        public int Quality
        {
            get { return _Quality; }
            set { _Quality = value; UpdateText(); }
        }

        public PDFCompression Compression
        {
            get { return _Compression; }
            set { _Compression = value; UpdateText(); }
        }

        private void UpdateText()
        {
            lblFile.Text = "Writing " + _Filename;
            lblPages.Text = _PageCount == 1 ? "1 page" : _PageCount.ToString() + " pages";
            lblSettings.Text = "Image quality " + _Quality.ToString() + "%, compression " + _Compression.ToString();
        }
    }
}
