using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Imaging.Reports
{
    /// <summary>
    /// Lists the report templates stored in the templates file of the archive folder and returns
    /// the chosen "Template" element with its name.
    /// </summary>
    public partial class OpenTemplateDialog : Form
    {
        /// <summary>
        /// Parallel to the items of lstTemplates.
        /// </summary>
        private List<XmlElement> _Templates = new List<XmlElement>();

        public OpenTemplateDialog()
        {
            InitializeComponent();

            foreach (XmlElement template in SaveTemplateDialog.ReadTemplates().Values)
            {
                _Templates.Add(template);
                lstTemplates.Items.Add(template.Attributes["Name"].Value);
            }
            btnOpen.Enabled = false;
        }

        /// <summary>
        /// The selected "Template" element, or null when nothing is selected.
        /// </summary>
        public XmlElement SelectedTemplate
        {
            get
            {
                if (lstTemplates.SelectedIndex < 0)
                    return null;
                return _Templates[lstTemplates.SelectedIndex];
            }
        }

        public string SelectedTemplateName
        {
            get
            {
                if (lstTemplates.SelectedItem == null)
                    return "";
                return lstTemplates.SelectedItem.ToString();
            }
        }

        private void lstTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOpen.Enabled = lstTemplates.SelectedIndex >= 0;
        }

        private void lstTemplates_DoubleClick(object sender, EventArgs e)
        {
            if (lstTemplates.SelectedIndex >= 0)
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
