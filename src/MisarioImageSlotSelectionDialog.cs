/*
 * Shows a picker over one patient's image slots for one timepoint and reports the slot the user
 * chooses. On load it restores the window placement, tab, Show Images flag and DPI from the
 * current user's registry. LoadImageObjects then reads which slots are filled, and their titles,
 * from the Timepoints and TimepointImages tables into a table of ImageSlotItem objects keyed by
 * slot code. Each tab paints its own subset of that table as a grid of square cells, and
 * ClickedItem repeats the same grid math to map a mouse point back to an item. When Show Images is
 * on, LoadMisarioImages fills thumbnails for the current tab from files in the working directory.
 * Callers read the choice through the GetSelected methods once the dialog has closed, and the
 * placement settings are written back on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using Microsoft.Win32;

using Imaging.SQL;
using Imaging.Utility;
using Leadtools.Codecs;
using Leadtools.Drawing;


namespace Imaging.Reports
{
    /// <summary>
    /// Form for picking one slot code, with the selection kept in mSelectedItem and the per-slot
    /// state kept in mImageObjects.
    /// </summary>
    public class MisarioImageSlotSelectionDialog : Form
    {
        /// <summary>
        /// Shared instance managed by InitializeSingleton, GetSingleton and DisposeSingleton; it is
        /// null until InitializeSingleton runs.
        /// </summary>
        private static MisarioImageSlotSelectionDialog mSingletonInstance = null;
        private string mPatientID = "";
        private int mTimepoint = 1;
        /// <summary>
        /// Maps each two-character slot code from mImageTypeViews to its ImageSlotItem. It is empty
        /// until LoadImageObjects runs from OnLoad, and the paint handlers and ClickedItem cast its
        /// entries directly.
        /// </summary>
        private Hashtable mImageObjects = new Hashtable();
        /// <summary>
        /// The 64 slot codes that LoadImageObjects creates items for; mImageDescriptors is read at
        /// the same index to give each slot its default title.
        /// </summary>
        internal static readonly string[] mImageTypeViews = { "00", "01", "02", "03", "04", "10", "12", "13", "23", "24", "21", "22", "20", "33", "34", "31", "32", "30", "50", "51", "52", "53", "54", "55", "56", "57", "05", "06", "07", "14", "15", "16", "17", "25", "26", "27", "35", "36", "37", "60", "61", "62", "63", "64", "65", "66", "67", "70", "71", "72", "73", "74", "75", "76", "77", "11", "40", "41", "42", "43", "44", "45", "46", "47"};
        internal static readonly string[] mImageDescriptors = { "Intraoral Overjet L", "Digitized Lateral Ceph", "Intraoral Misc", "Digitized Frontal Ceph", "Digitized Arch", "Facial Profile", "Facial Front", "Facial Front Smiling", "Occlusal Upper", "Occlusal Lower", "Intraoral Left", "Intraoral Center", 
        "Intraoral Right", "Model Upper", "Model Lower", "Model Left", "Model Center", "Model Right", "X-ray Lateral", "X-ray Panoramic", "X-ray Frontal", "X-ray Occlusal Upper", "X-ray Occlusal Lower", "X-ray Periapical Set R", "X-ray Periapical Set Center", "X-ray Periapical Set L", "X-ray TMJ L", "X-ray TMJ R", "X-ray TMJ Tomogram 1", "X-ray Bite Wings", 
        "Facial Profile Smiling", "Facial Profile L", "Facial 3/4 L", "Intraoral Overjet R", "X-ray TMJ Tomogram 2", "X-ray Wrist Film", "X-ray Submento Vertex", "X-ray Lateral L", "Facial 3/4 R", "Misc 1", "Misc 2", "Misc 3", "Misc 4", "Misc 5", "Misc 6", "Misc 7", "Misc 8", "Misc 9", "Misc 10", "Misc 11", 
        "Misc 12", "Misc 13", "Misc 14", "Management Tooth Chart", "Facial Profile L Smiling", "Undigitized Arch", "Cut/Paste 1", "Cut/Paste 2", "Cut/Paste 3", "Cut/Paste 4", "Cut/Paste 5", "Cut/Paste 6", "Cut/Paste 7", "Cut/Paste 8"};
        /// <summary>
        /// The 64 codes of the Everything tab in row-major order for its 8 by 8 grid, so a cell at
        /// row i and column j uses index i * 8 + j; for example row 5, column 0 is index 40, code
        /// "60".
        /// </summary>
        private string[] mEverythingView = { "77", "10", "17", "12", "13", "37", "16", "15", "20", "22", "21", "23", "24", "25", "00", "02", "50", "51", "52", "53", "54", "55", "56", "57", "36", "05", "06", "07", "26", "27", "14", "35", "01", "03", "04", "30", "32", "31", "33", "34", "60", "61", "62", "63", "64", "65", "66", "67", "70", "71", "72", "73", "74", "75", "76", "11", "40", "41", "42", "43", "44", "45", "46", "47" };
        /// <summary>
        /// Sixteen codes laid out row by row on the 4 by 4 XRays grid.
        /// </summary>
        private string[] mXRayView = { "50", "51", "52", "53", "54", "55", "56", "57", "36", "05", "06", "07", "26", "27", "14", "35" };
        /// <summary>
        /// Eight codes laid out row by row on the 2 by 4 Facials grid.
        /// </summary>
        private string[] mFacials = { "10", "12", "13", "37", "17", "15", "16", "77" };
        /// <summary>
        /// Five codes laid out left to right in the single row of the Intraorals tab.
        /// </summary>
        private string[] mIntraorals = { "23", "24", "21", "22", "20" };
        /// <summary>
        /// Sixteen codes laid out row by row on the 2 by 8 Misc grid.
        /// </summary>
        private string[] mMisc = { "60", "61", "62", "63", "64", "65", "66", "67", "70", "71", "72", "73", "74", "75", "76", "11" };


        /// <summary>
        /// While true, the Everything tab neither draws nor accepts clicks on the cells that
        /// okToSave rejects.
        /// </summary>
        bool _disableSlotsToSave = true;
        /// <summary>
        /// Lets the first Everything paint preselect a slot once; the paint handler clears it after
        /// doing so.
        /// </summary>
        bool _FirstTime = true;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabEverything;
        private System.Windows.Forms.TabPage tabXrays;
        private System.Windows.Forms.TabPage tabFacials;
        private System.Windows.Forms.TabPage tabIntraorals;
        private System.Windows.Forms.TabPage tabMisc;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.CheckBox cbShowImages;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Button btnNotes;
        private System.Windows.Forms.Label lblDPI;
        private System.Windows.Forms.ComboBox cbDPI;

        /// <summary>
        /// The codecs are started once per dialog, before LoadMisarioImages creates any
        /// RasterCodecs.
        /// </summary>
        public MisarioImageSlotSelectionDialog(string patID, int tp)
        {
            // The patient ID and timepoint are stored before the form is built, because
            // LoadImageObjects and LoadMisarioImages use them to query the database and to build
            // file names.
            mPatientID = patID;
            mTimepoint = tp;
            InitializeComponent();
            RasterCodecs.Startup();
        }

        /// <summary>
        /// Replaces any earlier shared instance with a new dialog for the given patient and
        /// timepoint.
        /// </summary>
        static public void InitializeSingleton(string patID, int tp)
        {
            mSingletonInstance = new MisarioImageSlotSelectionDialog(patID, tp);
        }

        /// <summary>
        /// Returns the instance from the last InitializeSingleton call, or null if none has been
        /// made or DisposeSingleton has cleared it.
        /// </summary>
        static public MisarioImageSlotSelectionDialog GetSingleton()
        {
            return mSingletonInstance;
        }

        /// <summary>
        /// Only clears the shared reference; the form itself is not disposed here.
        /// </summary>
        static public void DisposeSingleton()
        {
            mSingletonInstance = null;
        }

        /// <summary>
        /// Returns -1 when no slot has been selected by a click, a double-click or the first-paint
        /// preselection.
        /// </summary>
        public int GetSelectedType()
        {
            if (mSelectedItem != null)
            {
                return mSelectedItem.Type;
            }
            return -1;
        }

        /// <summary>
        /// Returns -1 when no slot is selected, in the same way as GetSelectedType.
        /// </summary>
        public int GetSelectedView()
        {
            if (mSelectedItem != null)
            {
                return mSelectedItem.View;
            }
            return -1;
        }


        /// <summary>
        /// Parses the chosen combo entry; with nothing selected the result is 120. All designer
        /// entries are numeric strings, so a selected entry such as "300" yields 300.
        /// </summary>
        public int GetSelectedDPI()
        {
            if (cbDPI.SelectedIndex >= 0)
            {
                int dpi = 120;
                // TryParse writes its out value even when it fails, so the 120 set above is not
                // kept on a failed parse.
                Int32.TryParse(cbDPI.SelectedItem.ToString(), out dpi);
                return dpi;
            }
            return 120;
        }

        /// <summary>
        /// Gives the text box contents only while a slot is selected, and an empty string
        /// otherwise, whether or not the title field is shown.
        /// </summary>
        public string GetSelectedTitle()
        {
            if (mSelectedItem != null)
            {
                return txtTitle.Text;
            }
            return "";
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string GetSelectedNotes()
        {
            return "";
        }

        /// <summary>
        /// The title label and box start hidden in the designer, so callers opt in before showing
        /// the dialog.
        /// </summary>
        public void ShowTitleEntry(bool val)
        {
            lblTitle.Visible = val;
            txtTitle.Visible = val;
        }

        public void ShowNotesEntry(bool val)
        {
            btnNotes.Visible = val;
        }

        /// <summary>
        /// The DPI label and combo start hidden in the designer; GetSelectedDPI reads the combo
        /// whether or not it is visible.
        /// </summary>
        public void ShowDPIEntry(bool val)
        {
            lblDPI.Visible = val;
            cbDPI.Visible = val;
        }

        /// <summary>
        /// The slot reported by the GetSelected methods; set by the first Everything paint, a
        /// single click or a double-click.
        /// </summary>
        private ImageSlotItem mSelectedItem;


        /// <summary>
        /// Writes two footer entries into filePath through MisarioImageFooterInfo and returns the
        /// result of WriteFooterTags. The first is a calibration entry, and the second packs the
        /// link file names into fixed-width slots.
        /// </summary>
        public bool SetLinkFooterForImage(string filePath, string[] linkFiles, int dpi)
        {
            MisarioImageFooterInfo info = new MisarioImageFooterInfo(filePath);
            DevDataEntry[] linkFooter = new DevDataEntry[2];
            linkFooter[0] = new DevDataEntry();
            linkFooter[0].tag = VeltalorFooterTag.IMAGE_CALIBRATION_TAG;
            // The calibration block is 24 bytes; only its first four bytes are set here, to the
            // float -1 in the machine's byte order, and the remaining bytes stay zero.
            byte[] calData = new byte[24];
            byte[] dpis = BitConverter.GetBytes((float)-1);
            dpis.CopyTo(calData, 0);
            linkFooter[0].Data = calData;
            linkFooter[1] = new DevDataEntry();
            linkFooter[1].tag = VeltalorFooterTag.IMAGE_MULTI_IMAGE_LINKS;
            // Forty fixed slots of 260 bytes each. Names are copied as ASCII into consecutive
            // slots, and the zero bytes after each name fill out the slot. Each name must fit in
            // 260 bytes and there can be at most 40 names, because CopyTo throws when it runs past
            // the buffer.
            linkFooter[1].Data = new byte[40 * 260];
            ASCIIEncoding encoding = new ASCIIEncoding();
            int offset = 0;
            for (int file = 0; file < linkFiles.Length; file++)
            {
                byte[] linkStr = encoding.GetBytes(linkFiles[file]);
                linkStr.CopyTo(linkFooter[1].Data, offset);
                // Each name starts on a 260-byte boundary whatever its length, so the third file
                // lands at offset 520.
                offset += 260;
            }
            return info.WriteFooterTags(linkFooter);

        }
        #region Event Handlers
        /// <summary>
        /// Lays the form out by hand on every resize. Cancel sits 10 pixels from the bottom-right
        /// corner, and the other bottom controls chain from the left in a row. With an 832 by 520
        /// client area and a 75 by 23 Cancel button, Cancel's left edge is 747 and its top is 487,
        /// OK's left edge is 662, and the tab control is 467 high.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            btnCancel.Left = this.ClientRectangle.Width - btnCancel.Width - 10;
            btnCancel.Top = this.ClientRectangle.Height - btnCancel.Height - 10;
            btnOK.Left = btnCancel.Left - btnOK.Width - 10;
            btnOK.Top = btnCancel.Top;

            cbShowImages.Left = 10;
            cbShowImages.Top = btnCancel.Top;

            // The label and button offsets of +2 and -2 line their text up with the check box,
            // whose top sets the baseline of the bottom row.
            lblTitle.Top = cbShowImages.Top + 2;
            lblTitle.Left = cbShowImages.Right + 15;

            txtTitle.Top = cbShowImages.Top;
            txtTitle.Left = lblTitle.Right + 5;

            btnNotes.Top = cbShowImages.Top - 2;
            btnNotes.Left = txtTitle.Right + 10;

            lblDPI.Left = btnNotes.Right + 15;
            lblDPI.Top = lblTitle.Top;

            cbDPI.Left = lblDPI.Right + 2;
            cbDPI.Top = cbShowImages.Top;

            tabControl.Location = new Point(10, 10);
            tabControl.Width = this.ClientRectangle.Width - 20;
            // The tab control fills the space above the button row, keeping a 10-pixel margin on
            // every side.
            tabControl.Height = btnCancel.Top - 20;
        }

        /// <summary>
        /// Restores the saved settings and then builds the slot table; LoadImageObjects has to run
        /// here, before the first paint, because every paint handler reads mImageObjects.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Examplesoft Labs\ImageSlotPicker");
            if (rk != null)
            {
                int X = (int)rk.GetValue("X", 0);
                int Y = (int)rk.GetValue("Y", 0);
                // Position and size are applied only when both saved values are positive, so a
                // zero default or a missing value keeps the designer's values.
                if (X > 0 && Y > 0)
                {
                    this.Location = new Point(X, Y);
                }
                int W = (int)rk.GetValue("W", 0);
                int H = (int)rk.GetValue("H", 0);
                if (W > 0 && H > 0)
                {
                    this.Width = W;
                    this.Height = H;
                }
                int Tab = (int)rk.GetValue("Tab", 0);
                // Setting SelectedIndex and Checked here raises their change events before
                // LoadImageObjects has run. LoadMisarioImages then finds no items and skips them,
                // which is why it checks for null.
                if (Tab < tabControl.TabCount)
                {
                    tabControl.SelectedIndex = Tab;
                }
                int showImages = (int)rk.GetValue("ShowImages", 0);
                if (showImages == 1)
                {
                    cbShowImages.Checked = true;
                }
                else
                {
                    cbShowImages.Checked = false;
                }
                // The DPI is saved as text, and IndexOf compares it with the combo's string items,
                // so a saved value that is not in the list leaves the combo unselected.
                string dpiValue = (string)rk.GetValue("DPI", "120");
                int dpiIndex = cbDPI.Items.IndexOf(dpiValue);
                if (dpiIndex >= 0)
                {
                    cbDPI.SelectedIndex = dpiIndex;
                }

            }
            // If Show Images was restored as checked, this call loads thumbnails once the table
            // exists.
            LoadImageObjects();

        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        /// <summary>
        /// Saves placement, tab, the Show Images flag and the DPI under the current user's key,
        /// creating the key the first time; OnLoad reads the same names.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Examplesoft Labs\ImageSlotPicker", true);
            if (rk == null)
            {
                rk = Registry.CurrentUser.CreateSubKey(@"Software\Examplesoft Labs\ImageSlotPicker", RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            if (rk != null)
            {
                rk.SetValue("X", this.Location.X, RegistryValueKind.DWord);
                rk.SetValue("Y", this.Location.Y, RegistryValueKind.DWord);
                rk.SetValue("W", this.Width, RegistryValueKind.DWord);
                rk.SetValue("H", this.Height, RegistryValueKind.DWord);
                rk.SetValue("Tab", this.tabControl.SelectedIndex, RegistryValueKind.DWord);
                if (cbShowImages.Checked)
                {
                    rk.SetValue("ShowImages", 1, RegistryValueKind.DWord);
                }
                else
                {
                    rk.SetValue("ShowImages", 0, RegistryValueKind.DWord);
                }
                // The DPI is written only when an entry is selected, so an earlier saved value
                // stays in place otherwise.
                if (cbDPI.SelectedIndex >= 0)
                {
                    rk.SetValue("DPI", cbDPI.SelectedItem.ToString(), RegistryValueKind.String);
                }
                rk.Close();
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Builds or refreshes one ImageSlotItem for every code in mImageTypeViews. It first looks
        /// up the timepoint row for the patient and mTimepoint, then lists the image types stored
        /// for that timepoint to mark slots as filled and to pick up their titles.
        /// </summary>
        private void LoadImageObjects()
        {
            dbConnection myConn = new dbConnection();
            dbPatient pat = new dbPatient(mPatientID);
            ArrayList filledItems = new ArrayList();
            string s, tpID = "";


            // Single quotes in the patient ID are doubled so that they stay inside the SQL string
            // literal.
            s = "select tpID from Timepoints where patID = '" + pat.ID.ToString().Replace("'", "''") + "' and tpCode = '" + (mTimepoint).ToString() + "'";

            DataTableReader retval = myConn.OpenRecordset(s, false);
            // Only the first matching row is read; when no row matches, tpID stays empty and every
            // slot comes out unfilled with its default title.
            if (retval.HasRows)
            {
                if (retval.Read())
                {
                    tpID = retval.GetValue(0).ToString();

                }
            }
            Hashtable titles = new Hashtable();

            if (tpID != "")
            {
                s = "select tpiImageType, tpiTitle from TimepointImages where patID = '" + pat.ID.ToString().Replace("'", "''") + "' and tpID = '" + tpID.Replace("'", "''") + "'";
                retval = myConn.OpenRecordset(s, false);
                while (retval.Read())
                {
                    string imType = retval.GetValue(0).ToString();
                    // A null title leaves the slot out of titles, so it falls back to its
                    // descriptor below; the type is still counted as filled. A type that appears
                    // twice with non-null titles makes Hashtable.Add throw.
                    if (!(retval.IsDBNull(1)))
                    {
                        titles.Add(imType, retval.GetValue(1).ToString());
                    }
                    filledItems.Add(imType);
                }
            }

            for (int i = 0; i < mImageTypeViews.Length; i++)
            {
                string type = mImageTypeViews[i];
                ImageSlotItem item;
                // Existing items are reused on repeat calls so that their loaded thumbnails and
                // Selected flags survive; only Filled and Title are refreshed.
                if (mImageObjects.ContainsKey(type))
                {
                    item = (ImageSlotItem)mImageObjects[type];
                    item.Filled = filledItems.Contains(type);
                }
                else
                {
                    item = new ImageSlotItem(type, filledItems.Contains(type));
                    mImageObjects.Add(type, item);
                }
                // A stored title wins over the default descriptor, which is taken from
                // mImageDescriptors at the same index as the code.
                if (titles.ContainsKey(type))
                {
                    item.Title = titles[type].ToString();
                }
                else
                {
                    item.Title = mImageDescriptors[i];
                }
            }

            if (cbShowImages.Checked)
            {
                LoadMisarioImages();
            }
        }

        /// <summary>
        /// Loads thumbnails only for the codes on the current tab, and only for items that are
        /// filled and have no image yet, so each file is read at most once while its item holds an
        /// image. Tab indexes 0 to 4 follow the order in which InitializeComponent adds the pages,
        /// and any other index falls back to the Everything list.
        /// </summary>
        private void LoadMisarioImages()
        {
            string[] view;
            int idx = tabControl.SelectedIndex;
            switch (idx)
            {
                case 0:
                    view = mEverythingView;
                    break;
                case 1:
                    view = mXRayView;
                    break;
                case 2:
                    view = mFacials;
                    break;
                case 3:
                    view = mIntraorals;
                    break;
                case 4:
                    view = mMisc;
                    break;
                default:
                    view = mEverythingView;
                    break;
            }

            string workingDir = ZalneDor.GetIniString("Environment", "Working", "");

            foreach (string vtype in view)
            {
                ImageSlotItem item = (ImageSlotItem)mImageObjects[vtype];
                if (item != null)
                {
                    if (item.Filled)
                    {
                        if (item.MisarioImage == null)
                        {
                            // The file name joins the working folder, the patient ID, a two-digit
                            // timepoint and ".I" plus the slot code; patient "P1" at timepoint 3
                            // and slot "50" gives "P103.I50", and timepoint 12 gives "P112.I50".
                            string fileName = workingDir + "\\" + mPatientID + (mTimepoint < 10 ? "0" : "") + mTimepoint.ToString() + ".I" + vtype;
                            // A filled slot whose file is missing is skipped and drawn without an
                            // image.
                            if (File.Exists(fileName))
                            {
                                Leadtools.Codecs.RasterCodecs codec = new RasterCodecs();
                                MisarioImageFooterInfo info = new MisarioImageFooterInfo(fileName);

                                byte[] stampData;
                                // The small stamp bitmap stored in the file's footer is preferred;
                                // the whole file is decoded only when the footer has no stamp
                                // entry.
                                if (info.GetDevData(VeltalorFooterTag.STAMP_BITMAP_TAG, out stampData))
                                {
                                    MemoryStream inStream = new MemoryStream(stampData);
                                    Leadtools.RasterImage lImage = codec.Load(inStream);
                                    // The LEADTOOLS image is converted to a System.Drawing image
                                    // for ImageSlotItem to draw, and the source raster image is
                                    // then disposed.
                                    item.MisarioImage = Leadtools.Drawing.RasterImageConverter.ConvertToImage(lImage, ConvertToImageOptions.None);
                                    lImage.Dispose();

                                }
                                else
                                {
                                    Leadtools.RasterImage image = codec.Load(fileName);
                                    item.MisarioImage = Leadtools.Drawing.RasterImageConverter.ConvertToImage(image, ConvertToImageOptions.None);
                                    image.Dispose();
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        /// <summary>
        /// Rejects row 4, columns 0 to 2, and all of row 7 of the Everything grid; both callers
        /// pass the grid row and column. On that grid these are the codes "01", "03", "04" and "40"
        /// to "47".
        /// </summary>
        bool okToSave(int type, int view)
        {
            bool okToSave = true;
            if (type == 4 && view == 0)
            {
                okToSave = false;
            }
            if (type == 4 && view == 1)
            {
                okToSave = false;
            }
            if (type == 4 && view == 2)
            {
                okToSave = false;
            }
            if (type == 7)
            {
                okToSave = false;
            }
            return okToSave;
        }

        

        /// <summary>
        /// Draws the 8 by 8 Everything grid as square cells centred in the page. With an 800 by 345
        /// page, size is min(100, 43) - 1 = 42, so x starts at (800 - 336) / 2 + 2 = 234 and y
        /// starts at (345 - 336) / 2 + 2 = 6.
        /// </summary>
        private void tabEverything_Paint(object sender, PaintEventArgs e)
        {
            int r = 8;
            int c = 8;
            int size = Math.Min(tabEverything.Width / c, tabEverything.Height / r) - 1;
            int index = 0;

            int x = (tabEverything.Width - size * c) / 2 + 2;
            int y = (tabEverything.Height - size * r) / 2 + 2;
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    // Cells that are skipped still advance index and x, so the index keeps
                    // matching row * 8 + column in mEverythingView.
                    if (_disableSlotsToSave == false || okToSave(i, j))
                    {
                        // Row 5, column 0 is slot "60". It becomes the preselected item on the
                        // first paint if nothing is selected yet.
                        if ((i == 5 && j ==0) && _FirstTime && mSelectedItem == null)
                        {
                            ImageSlotItem kk = (ImageSlotItem)mImageObjects[mEverythingView[index]];
                            kk.Selected = true;
                            mSelectedItem = (ImageSlotItem)mImageObjects[mEverythingView[index]];
                            _FirstTime = false;
                        }
                        Rectangle rect = new Rectangle(x, y, size, size);
                        ((ImageSlotItem)mImageObjects[mEverythingView[index]]).Draw(e.Graphics, rect, cbShowImages.Checked);
                    }
                    // ClickedItem repeats this geometry, so a change to the sizes or offsets here
                    // must be made there as well.
                    index++;
                    x += size;
                }
                y += size;
                x = (tabEverything.Width - size * c) / 2 + 2;
            }
        }

        /// <summary>
        /// Draws the 2 by 4 Facials grid; with an 800 by 345 page, size is min(200, 172) - 1 = 171,
        /// and the grid starts at x 60, y 3.
        /// </summary>
        private void tabFacials_Paint(object sender, PaintEventArgs e)
        {
            int r = 2;
            int c = 4;
            int size = Math.Min(tabFacials.Width / c, tabFacials.Height / r) - 1;
            int index = 0;

            int y = (tabFacials.Height - size * r) / 2 + 2;
            int x = (tabFacials.Width - size * c) / 2 + 2;
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    Rectangle rect = new Rectangle(x, y, size, size);
                    ((ImageSlotItem)mImageObjects[mFacials[index]]).Draw(e.Graphics, rect, cbShowImages.Checked);
                    index++;
                    x += size;
                }
                y += size;
                x = (tabFacials.Width - size * c) / 2 + 2;
            }
        }
        /// <summary>
        /// Draws the 4 by 4 XRays grid; with an 800 by 345 page, size is min(200, 86) - 1 = 85, and
        /// the grid starts at x 232, y 4.
        /// </summary>
        private void tabXrays_Paint(object sender, PaintEventArgs e)
        {
            int r = 4;
            int c = 4;
            int size = Math.Min(tabXrays.Width / c, tabXrays.Height / r) - 1;
            int index = 0;

            int x = (tabXrays.Width - size * c) / 2 + 2;
            int y = (tabXrays.Height - size * r) / 2 + 2;
            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    Rectangle rect = new Rectangle(x,y, size, size);
                    ((ImageSlotItem)mImageObjects[mXRayView[index]]).Draw(e.Graphics, rect, cbShowImages.Checked);
                    index++;
                    x += size;
                }
                y += size;
                x = (tabXrays.Width - size * c) / 2 + 2;
            }

        }

        /// <summary>
        /// Draws the five Intraoral cells in a single centred row; with an 800 by 345 page, size is
        /// min(160, 345) - 4 = 156, so x starts at 12 and y is (345 - 156) / 2 = 94.
        /// </summary>
        private void tabIntraorals_Paint(object sender, PaintEventArgs e)
        {
            int c = 5;
            int size = Math.Min((tabIntraorals.Width / c), tabIntraorals.Height) - 4;
            int x = (tabIntraorals.Width - size * c) / 2 + 2;
            int y = (tabIntraorals.Height - size) / 2;
            for (int i = 0; i < c; i++)
            {
                Rectangle rect = new Rectangle(x, y, size, size);
                ((ImageSlotItem)mImageObjects[mIntraorals[i]]).Draw(e.Graphics, rect, cbShowImages.Checked);
                x += size;
            }

        }
        /// <summary>
        /// Draws the 2 by 8 Misc grid; with an 800 by 345 page, size is min(100, 172) - 1 = 99, and
        /// the grid starts at x 6, y 73. Unlike the other grids, y has no +2 offset, and
        /// ClickedItem matches that.
        /// </summary>
        private void tabMisc_Paint(object sender, PaintEventArgs e)
        {
            int r = 2;
            int c = 8;
            int size = Math.Min(tabMisc.Width / c, tabMisc.Height / r) - 1;
            int index = 0;

            int x = (tabMisc.Width - size * c) / 2 + 2;
            int y = (tabMisc.Height - size * r) / 2;
            
            // The text settings are set on this Graphics before any cell is drawn, so they apply
            // to the Draw calls on this tab only.
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            e.Graphics.TextContrast = 8;

            for (int i = 0; i < r; i++)
            {
                for (int j = 0; j < c; j++)
                {
                    Rectangle rect = new Rectangle(x, y, size, size);
                    ((ImageSlotItem)mImageObjects[mMisc[index]]).Draw(e.Graphics, rect, cbShowImages.Checked);
                    x += size;
                    index++;
                }
                x = (tabMisc.Width - size * c) / 2 + 2;
                y += size;

            }

        }


        /// <summary>
        /// Turning images on loads any thumbnails the current tab is missing; turning them off
        /// keeps the loaded images and only redraws, with Draw passed false. Invalidate(true)
        /// repaints the tab pages as well as the form.
        /// </summary>
        private void cbShowImages_CheckedChanged(object sender, EventArgs e)
        {
            if (cbShowImages.Checked)
            {
                LoadMisarioImages();
            }
            this.Invalidate(true);

        }

        /// <summary>
        /// Thumbnails are loaded per tab, so switching tabs while Show Images is on loads the new
        /// tab's slots before the repaint.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbShowImages.Checked)
            {
                LoadMisarioImages();
            }
            this.Invalidate(true);
        }

        /// <summary>
        /// Shared by all five tab pages. A double-click on a cell selects it and closes with OK; a
        /// double-click between cells does nothing.
        /// </summary>
        private void tabEverything_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ImageSlotItem item = ClickedItem(e.Location);
            if (item != null)
            {
                mSelectedItem = item;
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Shared by all five tab pages. It clears Selected on every item so that only one cell is
        /// highlighted, and it repaints only the visible page. A click between cells leaves the
        /// selection as it was.
        /// </summary>
        private void tabEverything_MouseClick(object sender, MouseEventArgs e)
        {
            ImageSlotItem item = ClickedItem(e.Location);
            if (item != null)
            {
                foreach (ImageSlotItem others in mImageObjects.Values)
                {
                    others.Selected = false;
                }
                item.Selected = true;
                mSelectedItem = item;
            }
            this.tabControl.SelectedTab.Invalidate();
        }

        /// <summary>
        /// Mirrors the geometry of each tab's paint handler and returns the slot under the point.
        /// Returns null between cells, on a hidden cell or for an unknown tab.
        /// </summary>
        private ImageSlotItem ClickedItem(Point clickLocation)
        {
            int r, c, size, x, y;
            int index;
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    r = 8;
                    c = 8;
                    size = Math.Min(tabEverything.Width / c, tabEverything.Height / r) - 1;
                    index = 0;

                    x = (tabEverything.Width - size * c) / 2 + 2;
                    y = (tabEverything.Height - size * r) / 2 + 2;
                    for (int i = 0; i < r; i++)
                    {
                        for (int j = 0; j < c; j++)
                        {
                            Rectangle rect = new Rectangle(x, y, size, size);
                            // On the Everything tab, a cell that okToSave rejects is not drawn, so
                            // it is not clickable either.
                            if (rect.Contains(clickLocation) && (_disableSlotsToSave == false || okToSave(i, j)))
                            {
                                return (ImageSlotItem)mImageObjects[mEverythingView[index]];
                            }
                            index++;
                            x += size;
                        }
                        y += size;
                        x = (tabEverything.Width - size * c) / 2 + 2;
                    }
                    break;
                case 1:
                    r = 4;
                    c = 4;
                    size = Math.Min(tabXrays.Width / c, tabXrays.Height / r) - 1;

                    x = (tabXrays.Width - size * c) / 2 + 2;
                    y = (tabXrays.Height - size * r) / 2 + 2;
                    index = 0;
                    for (int i = 0; i < r; i++)
                    {
                        for (int j = 0; j < c; j++)
                        {
                            Rectangle rect = new Rectangle(x, y, size, size);
                            if (rect.Contains(clickLocation))
                            {
                                return (ImageSlotItem)mImageObjects[mXRayView[index]];
                            }
                            index++;
                            x += size;
                        }
                        y += size;
                        x = (tabXrays.Width - size * c) / 2 + 2;
                    }
                    break;
                case 2:
                    r = 2;
                    c = 4;
                    size = Math.Min(tabFacials.Width / c, tabFacials.Height / r) - 1;
                    y = (tabFacials.Height - size * r) / 2 + 2;
                    x = (tabFacials.Width - size * c) / 2 + 2;
                    index = 0;
                    for (int i = 0; i < r; i++)
                    {
                        for (int j = 0; j < c; j++)
                        {
                            Rectangle rect = new Rectangle(x, y, size, size);
                            if (rect.Contains(clickLocation))
                            {
                                return (ImageSlotItem)mImageObjects[mFacials[index]];
                            }
                            index++;
                            x += size;
                        }
                        y += size;
                        x = (tabFacials.Width - size * c) / 2 + 2;
                    }

                    break;
                case 3:
                    c = 5;
                    size = Math.Min((tabIntraorals.Width / c), tabIntraorals.Height) - 4;
                    x = (tabIntraorals.Width - size * c) / 2 + 2;
                    y = (tabIntraorals.Height - size) / 2;
                    for (int i = 0; i < c; i++)
                    {
                        Rectangle rect = new Rectangle(x, y, size, size);
                        if (rect.Contains(clickLocation))
                        {
                            return (ImageSlotItem)mImageObjects[mIntraorals[i]];
                        }
                        x += size;
                    }

                    break;
                case 4:
                    r = 2;
                    c = 8;
                    size = Math.Min(tabMisc.Width / c, tabMisc.Height / r) - 1;

                    x = (tabMisc.Width - size * c) / 2 + 2;
                    y = (tabMisc.Height - size * r) / 2;
                    index = 0;
                    for (int i = 0; i < r; i++)
                    {
                        for (int j = 0; j < c; j++)
                        {
                            Rectangle rect = new Rectangle(x, y, size, size);
                            if (rect.Contains(clickLocation))
                            {
                                return (ImageSlotItem)mImageObjects[mMisc[index]];
                            }
                            x += size;
                            index++;
                        }
                        x = (tabMisc.Width - size * c) / 2 + 2;
                        y += size;

                    }

                    break;
            }
            return null;
        }

        /// <summary>
        /// Closes with Cancel; mSelectedItem is not cleared, so the GetSelected methods still
        /// return whatever was selected before.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Closes with OK even when nothing was clicked; the first Everything paint may already
        /// have preselected slot "60", and otherwise the GetSelected methods return -1 and an empty
        /// title.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls and wires events. All five pages share the same click and
        /// double-click handlers, which branch on the selected tab through ClickedItem. The order
        /// in which the pages are added gives the indexes 0 to 4 that LoadMisarioImages,
        /// ClickedItem and the saved Tab value depend on. The DPI entries are strings, which is
        /// what OnLoad's IndexOf and GetSelectedDPI expect.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabEverything = new System.Windows.Forms.TabPage();
            this.tabXrays = new System.Windows.Forms.TabPage();
            this.tabFacials = new System.Windows.Forms.TabPage();
            this.tabIntraorals = new System.Windows.Forms.TabPage();
            this.tabMisc = new System.Windows.Forms.TabPage();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.cbShowImages = new System.Windows.Forms.CheckBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.btnNotes = new System.Windows.Forms.Button();
            this.lblDPI = new System.Windows.Forms.Label();
            this.cbDPI = new System.Windows.Forms.ComboBox();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabEverything);
            this.tabControl.Controls.Add(this.tabXrays);
            this.tabControl.Controls.Add(this.tabFacials);
            this.tabControl.Controls.Add(this.tabIntraorals);
            this.tabControl.Controls.Add(this.tabMisc);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(808, 371);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabEverything
            // 
            this.tabEverything.BackColor = System.Drawing.Color.Silver;
            this.tabEverything.Location = new System.Drawing.Point(4, 22);
            this.tabEverything.Name = "tabEverything";
            this.tabEverything.Padding = new System.Windows.Forms.Padding(3);
            this.tabEverything.Size = new System.Drawing.Size(800, 345);
            this.tabEverything.TabIndex = 0;
            this.tabEverything.Text = "Everything";
            this.tabEverything.Paint += new System.Windows.Forms.PaintEventHandler(this.tabEverything_Paint);
            this.tabEverything.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseDoubleClick);
            this.tabEverything.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseClick);
            // 
            // tabXrays
            // 
            this.tabXrays.BackColor = System.Drawing.Color.Silver;
            this.tabXrays.Location = new System.Drawing.Point(4, 22);
            this.tabXrays.Name = "tabXrays";
            this.tabXrays.Size = new System.Drawing.Size(800, 345);
            this.tabXrays.TabIndex = 4;
            this.tabXrays.Text = "XRays";
            this.tabXrays.Paint += new System.Windows.Forms.PaintEventHandler(this.tabXrays_Paint);
            this.tabXrays.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseDoubleClick);
            this.tabXrays.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseClick);
            // 
            // tabFacials
            // 
            this.tabFacials.BackColor = System.Drawing.Color.Silver;
            this.tabFacials.Location = new System.Drawing.Point(4, 22);
            this.tabFacials.Name = "tabFacials";
            this.tabFacials.Padding = new System.Windows.Forms.Padding(3);
            this.tabFacials.Size = new System.Drawing.Size(800, 345);
            this.tabFacials.TabIndex = 1;
            this.tabFacials.Text = "Facials";
            this.tabFacials.Paint += new System.Windows.Forms.PaintEventHandler(this.tabFacials_Paint);
            this.tabFacials.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseDoubleClick);
            this.tabFacials.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseClick);
            // 
            // tabIntraorals
            // 
            this.tabIntraorals.BackColor = System.Drawing.Color.Silver;
            this.tabIntraorals.Location = new System.Drawing.Point(4, 22);
            this.tabIntraorals.Name = "tabIntraorals";
            this.tabIntraorals.Size = new System.Drawing.Size(800, 345);
            this.tabIntraorals.TabIndex = 2;
            this.tabIntraorals.Text = "Intraorals";
            this.tabIntraorals.Paint += new System.Windows.Forms.PaintEventHandler(this.tabIntraorals_Paint);
            this.tabIntraorals.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseDoubleClick);
            this.tabIntraorals.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseClick);
            // 
            // tabMisc
            // 
            this.tabMisc.BackColor = System.Drawing.Color.Silver;
            this.tabMisc.Location = new System.Drawing.Point(4, 22);
            this.tabMisc.Name = "tabMisc";
            this.tabMisc.Size = new System.Drawing.Size(800, 345);
            this.tabMisc.TabIndex = 3;
            this.tabMisc.Text = "Misc.";
            this.tabMisc.Paint += new System.Windows.Forms.PaintEventHandler(this.tabMisc_Paint);
            this.tabMisc.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseDoubleClick);
            this.tabMisc.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabEverything_MouseClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(741, 389);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(660, 389);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbShowImages
            // 
            this.cbShowImages.AutoSize = true;
            this.cbShowImages.Location = new System.Drawing.Point(16, 395);
            this.cbShowImages.Name = "cbShowImages";
            this.cbShowImages.Size = new System.Drawing.Size(90, 17);
            this.cbShowImages.TabIndex = 3;
            this.cbShowImages.Text = "Show Images";
            this.cbShowImages.UseVisualStyleBackColor = true;
            this.cbShowImages.CheckedChanged += new System.EventHandler(this.cbShowImages_CheckedChanged);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(130, 394);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(65, 13);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "Report Title:";
            this.lblTitle.Visible = false;
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(201, 393);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(159, 20);
            this.txtTitle.TabIndex = 5;
            this.txtTitle.Visible = false;
            // 
            // btnNotes
            // 
            this.btnNotes.Location = new System.Drawing.Point(366, 393);
            this.btnNotes.Name = "btnNotes";
            this.btnNotes.Size = new System.Drawing.Size(55, 23);
            this.btnNotes.TabIndex = 6;
            this.btnNotes.Text = "Notes...";
            this.btnNotes.UseVisualStyleBackColor = true;
            this.btnNotes.Visible = false;
            // 
            // lblDPI
            // 
            this.lblDPI.AutoSize = true;
            this.lblDPI.Location = new System.Drawing.Point(454, 394);
            this.lblDPI.Name = "lblDPI";
            this.lblDPI.Size = new System.Drawing.Size(28, 13);
            this.lblDPI.TabIndex = 7;
            this.lblDPI.Text = "DPI:";
            this.lblDPI.Visible = false;
            // 
            // cbDPI
            // 
            this.cbDPI.FormattingEnabled = true;
            this.cbDPI.Items.AddRange(new object[] {
            "72",
            "96",
            "120",
            "200",
            "300",
            "600"});
            this.cbDPI.Location = new System.Drawing.Point(488, 389);
            this.cbDPI.Name = "cbDPI";
            this.cbDPI.Size = new System.Drawing.Size(59, 21);
            this.cbDPI.TabIndex = 8;
            this.cbDPI.Visible = false;
            // 
            // MisarioImageSlotSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(832, 520);
            this.Controls.Add(this.cbDPI);
            this.Controls.Add(this.lblDPI);
            this.Controls.Add(this.btnNotes);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.cbShowImages);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabControl);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(750, 200);
            this.Name = "MisarioImageSlotSelectionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MisarioImageSlotSelectionDialog";
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
