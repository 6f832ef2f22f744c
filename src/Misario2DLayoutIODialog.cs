/*
 * Lets the user pick a saved layout to open, or enter a name to save under. The list is built from
 * the .dlt files in the working folder's Data\Layouts directory plus the names in the Layouts ini
 * section. The mode comes from the constructor, and callers read SelectedLayoutName and
 * SelectedLayoutPath once the dialog closes with OK. Delete removes the ini key, marks the name in
 * GlobalLayoutDataStorage and renames the file aside. Control positions are computed by hand in
 * the SizeChanged handler, which Load also calls once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xaml;
using System.Drawing;
using System.IO;
using Imaging.Utility;

namespace Imaging.Reports
{
    public class Misario2DLayoutIODialog : Form
    {
        private System.ComponentModel.IContainer components;
        private ListBox lstLayouts;
        private Button btnCancel;
        private Button btnOK;
        private Button btnDelete;
        private TextBox txtName;
        private Label lblName;
        /// <summary>
        /// Chooses which value the two Selected properties return and how SizeChanged arranges the
        /// controls; only the two Set methods change it.
        /// </summary>
        bool _OpenLayoutMode = true;
        /// <summary>
        /// Holds the path of the last list selection. Typing in the name box does not change it.
        /// </summary>
        string _SelectedPath = "";
        /// <summary>
        /// With no argument the dialog opens in open mode.
        /// </summary>
        public Misario2DLayoutIODialog()
        {
            this.InitializeComponent();
            this.SetOpenLayoutMode();
        }

        public Misario2DLayoutIODialog(bool saveLayoutMode)
        {
            this.InitializeComponent();
            if (saveLayoutMode)
            {
                this.SetSaveLayoutMode();
            }
            else
            {
                this.SetOpenLayoutMode();
            }
        }

        /// <summary>
        /// Lowercased names key the dictionary, so names that differ only in case appear once.
        /// Files found on disk are added first, so they win over ini entries of the same name. Rows
        /// reach the ListBox only after everything is gathered and sorted, so any exception leaves
        /// the list empty and shows a message instead.
        /// </summary>
        private void Misario2DLayoutIODialog_Load(object sender, EventArgs e)
        {
            try
            {
                Dictionary<string, LayoutEntry> list = new Dictionary<string, LayoutEntry>();
                string folder = ZalneDor.GetIniString("Environment", "Working") + "\\Data\\Layouts\\";

                string[] files = Directory.GetFiles(folder, "*.dlt");
                foreach (string file in files)
                {
                    // Drops matches that the *.dlt pattern lets through with a longer extension
                    // such as .dltx. The comparison ignores case and uses the current culture.
                    if (file.EndsWith(".dlt", true, null))
                    {
                        LayoutEntry file_entry = new LayoutEntry();
                        file_entry.Name = MisarioLayoutPath.GetLayoutNameFromPath(file);
                        file_entry.Path = file;
                        // Add throws if two files give the same lowercase name, and that lands in
                        // the catch below.
                        list.Add(file_entry.Name.ToLower(), file_entry);
                    }
                }

                Dictionary<string, string> tmpsection;
                List<string> items = ZalneDor.GetIniSection("Layouts", out tmpsection);
                foreach (string layoutname in items)
                {
                    if (!list.ContainsKey(layoutname.ToLower()))
                    {
                        LayoutEntry entry = new LayoutEntry();
                        entry.Name = layoutname;
                        // Names listed only in the ini file get a path built from the folder and
                        // name, whether or not that file exists.
                        entry.Path = folder + layoutname + ".dlt";
                        list.Add(entry.Name.ToLower(), entry);
                    }
                }

                List<LayoutEntry> entries = list.Values.ToList<LayoutEntry>();
                // Sorted with LayoutEntry.CompareTo, which compares names.
                entries.Sort();
                foreach (LayoutEntry ent in entries)
                {
                    lstLayouts.Items.Add(ent);
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("Unexpected error loading list of layouts: \n{0}", ex.Message), "Error loading layout list");
            }

            // Both buttons start disabled. Delete is enabled by a list selection and OK by
            // non-empty text in the name box.
            btnDelete.Enabled = false;
            btnOK.Enabled = false;

            // Passing nulls is fine because the handler ignores its arguments.
            this.Misario2DLayoutIODialog_SizeChanged(null, null);
        }

        public void SetOpenLayoutMode()
        {
            this.Text = "Open Layout";
            _OpenLayoutMode = true;
            txtName.Visible = false;
            lblName.Visible = false;
        }

        public void SetSaveLayoutMode()
        {
            this.Text = "Save Layout";
            _OpenLayoutMode = false;
            txtName.Visible = true;
            lblName.Visible = true;
        }

        /// <summary>
        /// In open mode this reads the list's current selection and throws if there is none. In
        /// save mode it returns the typed text.
        /// </summary>
        public string SelectedLayoutName
        {
            get
            {
                if (_OpenLayoutMode)
                {
                    return lstLayouts.SelectedItem.ToString();
                }
                else
                {
                    return txtName.Text;
                }
            }
        }

        public string SelectedLayoutPath
        {
            get
            {
                if (_OpenLayoutMode)
                {
                    return ((LayoutEntry)lstLayouts.SelectedItem).Path;
                }
                else
                {
                    return _SelectedPath;
                }
            }
        }


        /// <summary>
        /// Uses lstLayouts.Left as the margin everywhere. With the default 334x362 client area and
        /// a margin of 12, Cancel sits at left 247 and top 327, and OK at left 160. In open mode
        /// Delete sits at top 258, so the list is 246 tall. In save mode the name box sits at 287,
        /// the label at 274 and Delete at 251, so the list is 239 tall.
        /// </summary>
        private void Misario2DLayoutIODialog_SizeChanged(object sender, EventArgs e)
        {
            lstLayouts.Width = this.ClientRectangle.Width - (lstLayouts.Left * 2);
            btnCancel.Left = this.ClientRectangle.Width - btnCancel.Width - lstLayouts.Left;
            btnOK.Left = btnCancel.Left - btnOK.Width - lstLayouts.Left;
            btnCancel.Top = this.ClientRectangle.Height - btnCancel.Height - lstLayouts.Left;
            btnOK.Top = btnCancel.Top;
            if (_OpenLayoutMode)
            {
                btnDelete.Left = btnCancel.Left;
                btnDelete.Top = btnCancel.Top - (btnDelete.Height * 3);
            }
            else
            {
                txtName.Top = btnCancel.Top - txtName.Height * 2;
                txtName.Width = btnCancel.Left - txtName.Left;

                lblName.Top = txtName.Top - lblName.Height;

                btnDelete.Left = btnCancel.Left;
                btnDelete.Top = lblName.Top - btnDelete.Height;
            }
            // Runs last because the list height depends on where Delete ended up in either branch.
            lstLayouts.Height = btnDelete.Top - lstLayouts.Top;
        }

        private void lstLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the change to -1 that Delete sets. A selection copies the name into the box,
            // which also enables OK through txtName_TextChanged, even in open mode where the box
            // is hidden.
            if (lstLayouts.SelectedIndex >= 0)
            {
                btnDelete.Enabled = true;
                txtName.Text = lstLayouts.SelectedItem.ToString();
                _SelectedPath = ((LayoutEntry)lstLayouts.SelectedItem).Path;
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            if (txtName.Text != "")
            {
                btnOK.Enabled = true;
            }
            else
            {
                btnOK.Enabled = false;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string message = "Do you want to permanently remove the layout: " + lstLayouts.SelectedItem.ToString() + "?";
            if (MessageBox.Show(message, "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The name is read before the row is removed, because SelectedItem is gone
                // afterwards.
                string removedLayoutName = lstLayouts.SelectedItem.ToString();
                lstLayouts.Items.Remove(lstLayouts.SelectedItem);
                lstLayouts.SelectedIndex = -1;
                txtName.Text = "";

                btnOK.Enabled = false;
                btnDelete.Enabled = false;

                // Passes null as the value for this name's key in the Layouts section.
                ZalneDor.SetIniString("Layouts", removedLayoutName, null);

                //notify the GlobalLayoutDataStorage of deletion
                GlobalLayoutDataStorage storage = new GlobalLayoutDataStorage();
                storage.SetLayoutEntry(removedLayoutName, "[DELETED]");
                storage.WriteLayoutData();

                // The file path is rebuilt from the name instead of taken from the entry's Path.
                string removedLayoutPath = MisarioLayoutPath.GetPathFromLayoutName(removedLayoutName);
                try
                {
                    if (File.Exists(removedLayoutPath))
                    {
                        try
                        {
                            // The file is renamed, not removed, and the first free suffix is used.
                            // If a.dlt.deleted exists, a.dlt.deleted1 is tried, then
                            // a.dlt.deleted2, and so on.
                            string newPath = removedLayoutPath + ".deleted";
                            int i = 1;
                            while (File.Exists(newPath))
                            {
                                newPath = removedLayoutPath + ".deleted" + i.ToString();
                                ++i;
                            }
                            File.Move(removedLayoutPath, newPath);
                        }
                        catch (Exception exx)
                        {
                            MessageBox.Show(exx.Message, "Error deleting template");
                        }
                    }
                }
                catch (Exception ex)
                {
                    string message2 = "Error deleting template file: " + ex.Message;
                    MessageBox.Show(message2, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Open mode closes straight away. In save mode the name is first checked against the
        /// characters Windows forbids in file names.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //check the name if there is a name, make sure there are no strange characters
            if (!_OpenLayoutMode)
            {
                string n = txtName.Text;
                char[] invalids = Path.GetInvalidFileNameChars();
                List<char> bad = new List<char>();
                foreach (char c in invalids)
                {
                    if (n.Contains(c.ToString()))
                    {
                        bad.Add(c);
                    }
                }
                // Every forbidden character found is listed. For example, a/b reports /. Returning
                // here leaves the dialog open with the text unchanged.
                if (bad.Count > 0)
                {
                    string message = "The following characters are not allowed in the layout name, please enter a valid name to save the layout\n\n";
                    foreach (char c in bad)
                    {
                        message += c + " ";
                    }
                    MessageBox.Show(message, "Invalid Layout Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Setting DialogResult before Close is what makes ShowDialog return OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The caller sees Cancel and should ignore the Selected properties.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer's component container; controls are disposed by the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstLayouts = new System.Windows.Forms.ListBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lstLayouts
            // 
            this.lstLayouts.FormattingEnabled = true;
            this.lstLayouts.Location = new System.Drawing.Point(12, 12);
            this.lstLayouts.Name = "lstLayouts";
            this.lstLayouts.Size = new System.Drawing.Size(309, 212);
            this.lstLayouts.TabIndex = 0;
            this.lstLayouts.SelectedIndexChanged += new System.EventHandler(this.lstLayouts_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(246, 325);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(165, 325);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(246, 230);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(12, 280);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(237, 20);
            this.txtName.TabIndex = 4;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 264);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(68, 13);
            this.lblName.TabIndex = 5;
            this.lblName.Text = "Layout name";
            // 
            // Misario2DLayoutIODialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 362);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lstLayouts);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(350, 400);
            this.Name = "Misario2DLayoutIODialog";
            this.Text = "Open Layout";
            this.Load += new System.EventHandler(this.Misario2DLayoutIODialog_Load);
            this.SizeChanged += new System.EventHandler(this.Misario2DLayoutIODialog_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    /// <summary>
    /// One row in the list. ToString supplies the text the ListBox shows, and SelectedLayoutName
    /// returns it.
    /// </summary>
    class LayoutEntry : IComparable
    {
        public string Name = "";
        public string Path = "";

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            // Orders rows by name with culture-aware string comparison. A null or non-LayoutEntry
            // argument throws.
            return this.Name.CompareTo(((LayoutEntry)obj).Name);
        }
    }
}
