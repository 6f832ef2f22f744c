/*
 * Lets the user pick a layout from two tabs: the .drt files in the working directory's
 * Data\Layouts folder and the keys of the "Layouts" ini section. Loading is deferred to a one-shot
 * 100 ms timer after Load, so the form appears first with a loading title and a wait cursor.
 * Insert and Cancel set DialogResult and close. The caller then reads the choice through
 * GetSelectedLayout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace Imaging.Reports
{
    public partial class InsertLayoutDialog : Form
    {
        private Timer mOnLoadTimer = new Timer();

        public InsertLayoutDialog()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }


        private void InsertLayoutDialog_Load(object sender, EventArgs e)
        {
            mOnLoadTimer.Interval = 100;
            mOnLoadTimer.Tick += new EventHandler(mOnLoadTimer_Tick);
            mOnLoadTimer.Enabled = true;
        }

        void mOnLoadTimer_Tick(object sender, EventArgs e)
        {
            this.Text = "Loading Layout Lists...";
            // Disabled first so the tick runs only once.
            mOnLoadTimer.Enabled = false;
            Cursor = Cursors.WaitCursor;
            
            string workingDir = ZalneDor.GetIniString("Environment", "Working");
            workingDir += @"\Data\Layouts";
            // Both lists stay empty when this folder is missing, because the ini section is read
            // only inside this branch.
            if (Directory.Exists(workingDir))
            {
                string[] files = Directory.GetFiles(workingDir, "*.drt");
                ArrayList al = new ArrayList();
                foreach (string file in files)
                {
                    // Only the bare names are listed, without folder or extension, so the caller
                    // receives the name as well.
                    al.Add(Path.GetFileNameWithoutExtension(file));
                }
                // ArrayList.Sort uses the default comparer, which orders strings by the current
                // culture.
                al.Sort();

                foreach (string file in al)
                {
                    lstReportLayouts.Items.Add(file);
                }

                Dictionary<String, String> keys;
                List<String> lstKeys = ZalneDor.GetIniSection("Layouts", out keys);

                lstKeys.Sort();

                foreach (string key in lstKeys)
                {
                    lstVeltalorLayouts.Items.Add(key);
                }
            }
            Cursor = Cursors.Default;
            this.Text = "Select Layout";
        }

        /// <summary>
        /// Returns an empty string when nothing is selected on the active tab. isMisarioLayout
        /// always reflects the active tab, even then.
        /// </summary>
        public string GetSelectedLayout(out bool isMisarioLayout)
        {
            if (tabControl1.SelectedTab == tabMisario)
            {
                isMisarioLayout = true;
                if (lstVeltalorLayouts.SelectedItem != null)
                {
                    // The returned text is the list entry, either a file name without extension or
                    // an ini key.
                    return lstVeltalorLayouts.SelectedItem.ToString();
                }
            }
            else
            {
                isMisarioLayout = false;
                if (lstReportLayouts.SelectedItem != null)
                {
                    return lstReportLayouts.SelectedItem.ToString();
                }
            }
            return "";
        }
    }
}
