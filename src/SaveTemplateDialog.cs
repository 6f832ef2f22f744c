using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Imaging.Reports
{
    /// <summary>
    /// Asks the name under which the report template is stored and writes TemplateElement into the
    /// templates file of the archive folder (one "Template" element per name, "Name" attribute).
    /// </summary>
    public partial class SaveTemplateDialog : Form
    {
        private XmlElement _TemplateElement = null;

        public SaveTemplateDialog()
        {
            InitializeComponent();

            // The names already stored are listed so that one can be picked to overwrite it.
            foreach (XmlElement template in ReadTemplates().Values)
                lstTemplates.Items.Add(template.Attributes["Name"].Value);
        }

        /// <summary>
        /// The templates file that the report tools read: VeltalorReportTemplates.xml in the
        /// archive folder of the INI file.
        /// </summary>
        internal static string GetTemplatesFilePath()
        {
            string arch = ZalneDor.GetIniString("Environment", "archive");
            return arch + "\\VeltalorReportTemplates.xml";
        }

        /// <summary>
        /// The templates file, or null when there is none.
        /// </summary>
        private static XmlDocument LoadTemplatesFile()
        {
            string path = GetTemplatesFilePath();
            if (!File.Exists(path))
                return null;
            XmlDocument doc = new XmlDocument();
            // Read through a stream: a path string given to XmlDocument.Load is taken as a
            // URI, which would not name the same file as File.Exists where the separator differs.
            using (FileStream stream = File.OpenRead(path))
                doc.Load(stream);
            return doc;
        }

        /// <summary>
        /// The stored "Template" elements by name, sorted. A name stored twice (the INI import
        /// appends instead of replacing) is given once, with the element stored last. Names are
        /// compared case-insensitively, as the import and SaveTemplate do.
        /// </summary>
        internal static SortedDictionary<string, XmlElement> ReadTemplates()
        {
            SortedDictionary<string, XmlElement> byName = new SortedDictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
            XmlDocument doc = LoadTemplatesFile();
            if (doc != null)
            {
                foreach (XmlNode node in doc.DocumentElement.SelectNodes("Template"))
                {
                    XmlAttribute nameAttrib = node.Attributes["Name"];
                    if (nameAttrib != null)
                        byName[nameAttrib.Value] = (XmlElement)node;
                }
            }
            return byName;
        }

        /// <summary>
        /// The "Template" element holding the pages; a copy of it is stored.
        /// </summary>
        public XmlElement TemplateElement
        {
            get { return _TemplateElement; }
            set { _TemplateElement = value; }
        }

        public string TemplateName
        {
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        /// <summary>
        /// Stores TemplateElement under TemplateName, replacing a template of the same name
        /// (compared case-insensitively). An empty name stores nothing. With askUser the user is
        /// told about an empty name and asked before a stored template is overwritten; without it
        /// the template is written silently, as when the current template is saved again. On
        /// success DialogResult becomes OK, which closes the dialog when it is shown.
        /// </summary>
        public void SaveTemplate(bool askUser)
        {
            string name = TemplateName;
            if (name == "")
            {
                if (askUser)
                    MessageBox.Show("Please enter a name for the template.", "Save Template", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string path = GetTemplatesFilePath();
            try
            {
                XmlDocument doc = LoadTemplatesFile();
                XmlElement root;
                if (doc != null)
                {
                    root = doc.DocumentElement;
                }
                else
                {
                    doc = new XmlDocument();
                    root = doc.CreateElement("Templates");
                    doc.AppendChild(root);
                }

                List<XmlNode> existing = new List<XmlNode>();
                foreach (XmlNode node in root.SelectNodes("Template"))
                {
                    XmlAttribute nameAttrib = node.Attributes["Name"];
                    if (nameAttrib != null && nameAttrib.Value.ToLower() == name.ToLower())
                        existing.Add(node);
                }
                if (existing.Count > 0 && askUser)
                {
                    string msg = "The template " + name + " already exists. Do you want to overwrite it?";
                    if (MessageBox.Show(msg, "Overwrite template?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
                foreach (XmlNode node in existing)
                    root.RemoveChild(node);

                XmlElement template = (XmlElement)doc.ImportNode(_TemplateElement, true);
                XmlAttribute nameAttr = doc.CreateAttribute("Name");
                nameAttr.Value = name;
                template.Attributes.Append(nameAttr);
                root.AppendChild(template);
                doc.Save(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to save the template to " + path + "\n\n" + ex.Message, "Error Saving Template", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void lstTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstTemplates.SelectedItem != null)
                txtName.Text = lstTemplates.SelectedItem.ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveTemplate(true);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
