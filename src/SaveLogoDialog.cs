using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Imaging.Reports
{
    /// <summary>
    /// Asks the name under which a group is stored; the caller writes it as NAME.drg in the
    /// layouts folder. The groups already stored there are listed.
    /// </summary>
    public partial class SaveLogoDialog : Form
    {
        /// <summary>
        /// Characters a Windows file name cannot hold.
        /// </summary>
        private static readonly char[] _InvalidNameChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        public SaveLogoDialog()
        {
            InitializeComponent();

            string folder = ZalneDor.GetLayoutsFolder();
            if (Directory.Exists(folder))
            {
                List<string> groups = new List<string>();
                foreach (string file in Directory.GetFiles(folder, "*.drg"))
                    groups.Add(Path.GetFileNameWithoutExtension(file));
                groups.Sort();
                foreach (string group in groups)
                    lstGroups.Items.Add(group);
            }
        }

        public string GetSelectedName()
        {
            return txtName.Text.Trim();
        }

        private void lstGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstGroups.SelectedItem != null)
                txtName.Text = lstGroups.SelectedItem.ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string name = GetSelectedName();
            // The name becomes a file name, so it must be neither empty nor hold path characters.
            if (name == "" || name.IndexOfAny(_InvalidNameChars) >= 0)
            {
                MessageBox.Show("Please enter a group name that does not contain any of these characters:\n\\ / : * ? \" < > |", "Save Group", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An existing group of that name is only replaced after the user agrees.
            foreach (object item in lstGroups.Items)
            {
                if (item.ToString().ToLower() == name.ToLower())
                {
                    string msg = "The group " + name + " already exists. Do you want to overwrite it?";
                    if (MessageBox.Show(msg, "Overwrite group?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                    break;
                }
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
