/*
 * Shows a dialog that lists one thumbnail for each image of a patient whose type and view match a
 * chosen entry, and reports which timepoint's code the user picked. On load, each matching image
 * file is read from the working directory and shrunk to a thumbnail. The thumbnail is stored with
 * the timepoint's description and date in a TimepointSelectionItem. The owner-drawn list box then
 * sizes and paints each row from that item. PatientID and ImageType must be set before the form
 * loads, and SelectedTimepointCode is read after OK closes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Imaging.SQL;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.Drawing;
using Leadtools.ImageProcessing;

namespace Imaging.Reports.ReportObjects
{
    /// <summary>
    /// Displays a list of possible images to use in a report item.
    /// </summary>
    public partial class ReportImageTimepointSelectionDialog : Form
    {
        /// <summary>
        /// Gets or sets the patient ID of the patient these images are from
        /// </summary>
        public string PatientID { get; set; }
        /// <summary>
        /// Gets or sets the type of images to display
        /// </summary>
        public RalraRixTypeEntry ImageType { get; set; }
        /// <summary>
        /// Gets the selected TPCode
        /// </summary>
        public string SelectedTimepointCode
        {
            get
            {
                // Every item added to the list is a TimepointSelectionItem, so this cast holds for
                // any selected row.
                if (lstImages.SelectedIndex >= 0) return ((TimepointSelectionItem)lstImages.SelectedItem).TimepointIndex;
                
                // "-1" is the result when no row is selected, including after Cancel with nothing
                // chosen.
                return "-1";
            }
        }

        /// <summary>
        /// Basic form constructor
        /// </summary>
        public ReportImageTimepointSelectionDialog()
        {
            InitializeComponent();
        }

        private void ReportImageTimepointSelectionDialog_Load(object sender, EventArgs e)
        {
            // An empty PatientID or a missing ImageType skips loading entirely, but the layout
            // call at the end still runs.
            if (PatientID != "" && ImageType != null)
            {
                string basePath = ZalneDor.GetIniString("Environment", "Working");
                // The match key joins the type and the view as strings, and each image's ImageType
                // string is compared to it exactly.
                string currentImageType = ImageType.ImageType.ToString() + ImageType.ImageView.ToString();

                Patient patient = Patient.GetPatient(PatientID);

                Timepoints tps = patient.Timepoints;
                foreach (Timepoint tp in tps)
                {
                    TimepointImages images = tp.Images;
                    foreach (TimepointImage image in images)
                    {
                        if (image.ImageType == currentImageType)
                        {
                            TimepointSelectionItem item = new TimepointSelectionItem();
                            // Image file names are relative to the working directory read from the
                            // settings above.
                            string imagePath = basePath + "\\" + image.ImageFile;

                            RasterCodecs codec = new RasterCodecs();
                            RasterImage big = codec.Load(imagePath);
                            int shortSizeInPixels;
                            int longSizeInPixels;
                            // Width becomes 100 px when the image is wider, and height becomes 100
                            // px otherwise, so the larger side is 100. For example, 400x300 gives
                            // 100x75, and 300x400 gives 75x100.
                            if (big.Width > big.Height)
                            {
                                longSizeInPixels = 100;
                                shortSizeInPixels = (int)(100f * ((float)big.Height / (float)big.Width));
                            }
                            else
                            {
                                shortSizeInPixels = 100;
                                longSizeInPixels = (int)(100f * ((float)big.Width / (float)big.Height));
                            }
                            RasterImage small = new RasterImage(RasterMemoryFlags.Conventional,
                                longSizeInPixels, shortSizeInPixels, big.BitsPerPixel, big.Order, big.ViewPerspective, null, IntPtr.Zero, 0);
                            // The resize writes the scaled pixels of big into the preallocated
                            // small image.
                            ResizeCommand resizer = new ResizeCommand(small, RasterSizeFlags.None);
                            resizer.Run(big);
                            big.Dispose();
                            item.Thumbnail = RasterImageConverter.ConvertToImage(small, ConvertToImageOptions.None);
                            // small is disposed only after it has been converted, so the
                            // conversion must stay before this line.
                            small.Dispose();
                            item.TimepointIndex = tp.TPCode;
                            item.TimepointText = tp.Description + " " + tp.Date.ToShortDateString();
                            lstImages.Items.Add(item);
                        }
                    }
                }
            }
            // This lays out the controls for the initial size and re-adds the loaded items so
            // their row heights are measured.
            ReportImageTimepointSelectionDialog_Resize(null, null);
        }

        private void lstImages_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Row height is a third of the list width, capped at 255. For example, a 255 px wide
            // list gives 85 px rows.
            e.ItemHeight = Math.Min(255, lstImages.ClientRectangle.Width / 3);
        }

        private void lstImages_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (e.Index < 0 || e.Index >= lstImages.Items.Count) return;
            TimepointSelectionItem item = (TimepointSelectionItem)lstImages.Items[e.Index];
            int xOffset = 1;
            int yOffset = 1;
            // The thumbnail is fitted into a square the height of the row, keeping its aspect
            // ratio and centring it. For a row of 85 and a 75x100 thumbnail, width =
            // (int)(85*0.75) = 63 and xOffset = 1 + (85-63)/2 = 12.
            int width = e.Bounds.Height;
            int height = e.Bounds.Height;
            if(item.Thumbnail.Width < item.Thumbnail.Height)
            {
                width = (int)( height * ((float)item.Thumbnail.Width / (float)item.Thumbnail.Height));
                xOffset += (height - width) / 2;
            }
            else
            {
                height = (int)(width * ((float)item.Thumbnail.Height / (float)item.Thumbnail.Width));
                yOffset += (width - height) / 2;
            }
            e.Graphics.DrawImage(item.Thumbnail,
                new Rectangle(e.Bounds.Left + xOffset, e.Bounds.Top + yOffset, width, height));
            SizeF TextSize = e.Graphics.MeasureString(item.TimepointText, lstImages.Font);
            // The text starts at the row's left edge plus the drawn image height, and it is
            // centred vertically on that height.
            e.Graphics.DrawString(item.TimepointText, lstImages.Font, Brushes.Black,
                new PointF(e.Bounds.Left + height, e.Bounds.Top + height / 2 - TextSize.Height / 2));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void ReportImageTimepointSelectionDialog_Resize(object sender, EventArgs e)
        {
            // Cancel sits 5 px from the bottom-right corner, and OK sits 5 px to its left on the
            // same row.
            btnCancel.Top = this.ClientRectangle.Bottom - btnCancel.Height - 5;
            btnCancel.Left = this.ClientRectangle.Right - btnCancel.Width - 5;
            btnOK.Top = btnCancel.Top;
            btnOK.Left = btnCancel.Left - btnOK.Width - 5;
            // The list keeps a right margin equal to its left offset.
            lstImages.Width = this.ClientRectangle.Width - lstImages.Left * 2;
            lstImages.Height = btnCancel.Top - 20;
            // With variable-height owner draw, row heights are measured when items are added. The
            // items are therefore removed and re-added so heights follow the new width, and
            // BeginUpdate holds off repainting meanwhile.
            object[] items = new object[lstImages.Items.Count];
            lstImages.Items.CopyTo(items, 0);
            lstImages.BeginUpdate();
            lstImages.Items.Clear();
            lstImages.Items.AddRange(items);
            lstImages.EndUpdate();
        }
    }

    /// <summary>
    /// Holds one list row: its thumbnail, its label text and the timepoint code that
    /// SelectedTimepointCode returns.
    /// </summary>
    internal class TimepointSelectionItem
    {
        /// <summary>
        /// Gets thumbnail image
        /// </summary>
        public Image Thumbnail { get; set; }
        /// <summary>
        /// Gets timepoint description
        /// </summary>
        public string TimepointText { get; set; }
        /// <summary>
        /// Gets TPCode for the timepoint
        /// </summary>
        public string TimepointIndex { get; set; }
    }
}
