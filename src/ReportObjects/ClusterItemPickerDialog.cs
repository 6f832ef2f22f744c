using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Lists the slices of an image cluster with a check for each one that is shown. OK writes
    /// the checks back to the slices; Cancel leaves them as they were.
    /// </summary>
    public partial class ClusterItemPickerDialog : Form
    {
        private List<ReportImageClusterItem> _Items = new List<ReportImageClusterItem>();

        public ClusterItemPickerDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// index is the slice's place in the cluster; the entry is numbered from 1, with the
        /// slice's own image number beside it when it has one.
        /// </summary>
        public void AddClusterItem(ReportImageClusterItem item, int index)
        {
            string text = "Slice " + (index + 1).ToString();
            if (item.ImageNumber >= 0)
                text += "  (#" + item.ImageNumber.ToString() + ")";
            _Items.Add(item);
            clbItems.Items.Add(text, item.IsIncluded);
        }

        private void clbItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (clbItems.SelectedIndex >= 0)
                picPreview.Image = _Items[clbItems.SelectedIndex].ShownImage;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < _Items.Count; i++)
                _Items[i].IsIncluded = clbItems.GetItemChecked(i);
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
