using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Imaging.Reports
{
    /// <summary>
    /// Lists the older layouts, the entries of the INI "Layouts" section, and returns the chosen
    /// name with the section's map of layout names to layout data ("Name,count,(type,view,x,y,w,h)
    /// ..."), which the caller passes to LoadOldLayout.
    /// </summary>
    public partial class OpenLayoutDialog : Form
    {
        private Dictionary<string, string> _FileMap;

        public OpenLayoutDialog()
        {
            InitializeComponent();

            List<string> names = ZalneDor.GetIniSection("Layouts", out _FileMap);
            names.Sort();
            foreach (string name in names)
                lstLayouts.Items.Add(name);
            btnOpen.Enabled = false;
        }

        /// <summary>
        /// Returns the selected layout name, or an empty string when nothing is selected.
        /// </summary>
        public string GetSelectedLayout(out Dictionary<string, string> fileMap)
        {
            fileMap = _FileMap;
            if (lstLayouts.SelectedItem == null)
                return "";
            return lstLayouts.SelectedItem.ToString();
        }

        private void lstLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOpen.Enabled = lstLayouts.SelectedIndex >= 0;
        }

        private void lstLayouts_DoubleClick(object sender, EventArgs e)
        {
            if (lstLayouts.SelectedIndex >= 0)
                btnOpen_Click(sender, e);
        }

        private void btnOpen_Click(object sender, EventArgs e)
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
