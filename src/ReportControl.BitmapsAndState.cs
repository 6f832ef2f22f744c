/*
 * Renders report pages to GDI+ bitmaps or LEADTOOLS raster images, keeps the toolbar, progress
 * dialog and the two side panels in step with the control's state, and saves and restores the
 * report state. The page list _ReportPages is the shared state: the render methods read it,
 * UpdateToolbarButtons checks its selections, and LoadReportState rebuilds it. SaveReportState and
 * LoadReportState build the same per-patient file name and use the same XML layout: a ReportState
 * root holding a Report element with a Version attribute and its pages, plus an optional Cache
 * element. That file is Deflate-compressed.
 */
using System;
using System.Drawing;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Imaging.Reports.ReportObjects;
using Leadtools;
using Leadtools.Drawing;
using Leadtools.ImageProcessing;

namespace Imaging.Reports
{
    public partial class ReportControl : UserControl
    {
        #region "Methods"

        // Returns the Bitmap of the specified page index at the specified dpi
        public Bitmap CreateBitmapFromPage(int pageIndex, int dpi)
        {
            // The page is looked up by position in _ReportPages, not by its PageNumber; selections
            // are cleared before drawing so the rendered image shows the page with nothing
            // selected.
            ReportPage rpage = _ReportPages[pageIndex];
            rpage.ClearSelections();

            // Pixel size is page size times dpi, truncated: a PageWidth of 8.5 at 100 dpi gives
            // 850 pixels.
            int wd = (int)(dpi * rpage.PageWidth);
            int ht = (int)(dpi * rpage.PageHeight);

            // The caller owns the returned Bitmap and must dispose it; only the Graphics is
            // released here.
            Bitmap b = new Bitmap(wd, ht);
            Graphics gr = Graphics.FromImage(b);

            rpage.Draw(gr, new Point(0, 0), wd, true);
            gr.Dispose();
            return b;
        }

        // Returns the RasterImage of the specified page index at the specified dpi
        public RasterImage CreateRasterImageFromPage(int pageIndex, int dpi, bool useColor)
        {
            // The intermediate bitmap is disposed once it has been converted, so only the returned
            // RasterImage stays alive.
            Bitmap bitmap = CreateBitmapFromPage(pageIndex, dpi);
            RasterImage rimage = RasterImageConverter.ConvertFromImage(bitmap, ConvertFromImageOptions.None);
            bitmap.Dispose();
            if (!useColor)
            {
                // When color is not wanted, the converted image is changed in place to 8 bits per
                // pixel grayscale before it is returned.
                GrayscaleCommand gscmd = new GrayscaleCommand(8);
                gscmd.Run(rimage);
            }

            return rimage;
        }

        // Returns the RasterImage of the specified page index at the specified dpi
        public RasterImage CreateRasterImageFromPage(int pageIndex, int dpi)
        {
            Bitmap bitmap = CreateBitmapFromPage(pageIndex, dpi);
            RasterImage rimage = RasterImageConverter.ConvertFromImage(bitmap, ConvertFromImageOptions.None);
            bitmap.Dispose();
            return rimage;
        }

        /// <summary>
        /// Returns true only when each of the R, G and B channel differences, as a whole percentage
        /// of 255, is at most diffPercent; alpha is ignored. Example: R values 200 and 100 differ
        /// by 100, 100/255*100 = 39.2, truncated to 39, so with diffPercent 40 that channel passes
        /// and with 38 the method returns false.
        /// </summary>
        private bool ColorDiffIWithinRange(System.Drawing.Color clr1, System.Drawing.Color clr2, int diffPercent)
        {
            int diffR = (int)((Math.Abs(clr1.R - clr2.R) / 255.0F) * 100);
            int diffG = (int)((Math.Abs(clr1.G - clr2.G) / 255.0F) * 100);
            int diffB = (int)((Math.Abs(clr1.B - clr2.B) / 255.0F) * 100);

            if (diffR > diffPercent || diffG > diffPercent || diffB > diffPercent)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        // This function returns the Point (screen point) where we are going to position the top left corner
        // of the dialid Notes ect dialongs.
        public Point DialogPlacementUpperLeft()
        {
            // The point is 15 pixels in from the control's left edge and 5 pixels below the
            // toolbar, converted to screen coordinates so a separate top-level window can use it.
            return this.PointToScreen(new Point(15, toolStrip.Bottom + 5));
        }

        // Updates the state the tool bar buttons based on which objects are selected.
        // Some buttons only work in the context of a group selection.
        // Some objects can be locked but remain selectable.
        private void UpdateToolbarButtons()
        {
            // Adding objects and zooming need at least one page.
            bool HaveReport = (_ReportPages.Count > 0);

            toolBtnAddLabel.Enabled = HaveReport;
            toolBtnAddImage.Enabled = HaveReport;
            toolBtnAddCluster.Enabled = HaveReport;
            toolBtnZoomIn.Enabled = HaveReport;
            toolBtnZoomOut.Enabled = HaveReport;

            bool haveObjectSelection = (_SelectedObjects.Count > 0);

            toolBtnLock.Enabled = haveObjectSelection;
            toolBtnDelete.Enabled = haveObjectSelection;

            // With no objects selected, Delete is still enabled when any page is selected, so a
            // selected page itself can be deleted.
            if (!haveObjectSelection)
            {
                foreach (ReportPage rpage in _ReportPages)
                {
                    if (rpage.Selected)
                    {
                        toolBtnDelete.Enabled = true;
                    }
                }
            }

            // A disabled Lock button is also unchecked, so it never shows a checked state with
            // nothing selected.
            if (!toolBtnLock.Enabled)
            {
                toolBtnLock.Checked = false;
            }

            // Align and make-same-size commands act relative to other objects, so they need at
            // least two selected objects.
            bool haveGroupSeletedObjects = (_SelectedObjects.Count > 1);

            toolBtnAlignBottom.Enabled = haveGroupSeletedObjects;
            toolBtnAlignLeft.Enabled = haveGroupSeletedObjects;
            toolBtnAlignRight.Enabled = haveGroupSeletedObjects;
            toolBtnAlignTop.Enabled = haveGroupSeletedObjects;
            toolBtnMakeSameHeight.Enabled = haveGroupSeletedObjects;
            toolBtnMakeSameWidth.Enabled = haveGroupSeletedObjects;
            toolBtnMakeSameWidthHeight.Enabled = haveGroupSeletedObjects;
        }

        // This function will return a reference to the user control that can be 
        // shown to the user during report processing.  I does not actually show the
        // user control; this task is handled by the function the actually draws
        // the report to the device.
        public ProgressDialog GetProgressDialog()
        {
            // Created on first request and then reused, so every caller gets the same instance
            // until CloseProgressDialog runs.
            if (_ProgDlg == null)
            {
                _ProgDlg = new ProgressDialog();
            }

            return _ProgDlg;
        }

        // This function will close the progress dialog (if it is opened) an 
        // destroy the class instance.
        public void CloseProgressDialog()
        {
            if (_ProgDlg != null)
            {
                _ProgDlg.Close();
            }

            // Clearing the field even when it was already null makes the next GetProgressDialog
            // create a fresh dialog.
            _ProgDlg = null;
        }

        // This function either puts the image cache window in the report in regular edit mode or in
        // Popup mode.
        public void SetImageCacheWindowMode(bool floating)
        {
            if (floating)
            {
                // The dialog is created only once; calling again with floating true while it
                // already exists does nothing. The cache and the dialog hold references to each
                // other.
                if (_ImageCacheHolderDialog == null)
                {
                    _ImageCacheHolderDialog = new FloatingListHolderDialog();
                    _ImageCacheHolderDialog.ImageCache = _ImageCache;
                    _ImageCache.HolderDialog = _ImageCacheHolderDialog;
                    _ImageCacheHolderDialog.Show();
                }
            }
            else
            {
                if (_ImageCacheHolderDialog != null)
                {
                    // Docking back places the cache 150 pixels wide on the left, from the
                    // toolbar's bottom down to the top of the horizontal scrollbar: a client
                    // height of 600, toolbar bottom 25 and scrollbar height 17 give a height of
                    // 558.
                    _ImageCacheHolderDialog.Close();

                    _ImageCacheHolderDialog = null;
                    _ImageCache.HolderDialog = null;
                    _ImageCache.X = 0;
                    _ImageCache.Y = toolStrip.Bottom;
                    _ImageCache.Width = 150;
                    _ImageCache.Height = ClientRectangle.Height - toolStrip.Bottom - _hScroll.Height;

                    this.Invalidate();
                }
            }
        }

        public void SetPageListWindowMode(bool floating)
        {
            if (floating)
            {
                if (_PageListHolderDialog == null)
                {
                    _PageListHolderDialog = new FloatingListHolderDialog();
                    _PageListHolderDialog.PageList = _PageListWindow;
                    _PageListWindow.HolderDialog = _PageListHolderDialog;
                    _PageListHolderDialog.Show();
                }
            }
            else
            {
                if (_PageListHolderDialog != null)
                {
                    _PageListHolderDialog.Close();

                    _PageListHolderDialog = null;
                    // The docked page list is 200 pixels wide and starts 220 pixels from the right
                    // edge, leaving a 20 pixel margin on its right.
                    _PageListWindow.X = ClientRectangle.Width - 220;
                    _PageListWindow.Y = toolStrip.Bottom;
                    _PageListWindow.Width = 200;
                    _PageListWindow.Height = ClientRectangle.Height - toolStrip.Bottom - _hScroll.Height;

                    this.Invalidate();
                }
            }
        }

        // Serializes the re-creatable report items to an XML doc, compresses the doc
        // and writes it to the working folder.
        public void SaveReportState()
        {
            string path = ZalneDor.GetIniString("Environment", "Working");

            if (!path.EndsWith("\\"))
                path = path + "\\";

            // The file name is the working folder, the patient ID and a two-digit TP padded with a
            // leading zero below 10, so TP 3 gives "03" and TP 12 gives "12", followed by ".R99";
            // LoadReportState builds the same name.
            string pid = VeltalorPatientInfoStrings.Get().PatientID;
            int tp = VeltalorPatientInfoStrings.Get().TP;
            string fullfilename = path + pid + (tp > 9 ? "" : "0") + tp.ToString() + ".R99";

            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement rootElem = doc.CreateElement("ReportState");
                doc.AppendChild(rootElem);

                XmlElement reportElem = doc.CreateElement("Report");
                rootElem.AppendChild(reportElem);

                XmlAttribute attrib = doc.CreateAttribute("Version");
                // The template format version is stored with the report so that LoadReportState
                // can pass it to each page's import.
                attrib.Value = TemplateFileFormat.Version.ToString();
                reportElem.Attributes.Append(attrib);

                foreach (ReportPage rpage in _ReportPages)
                {
                    rpage.ExportToXml(ref reportElem);
                }

                // The image cache is written only when the option is set; LoadReportState checks
                // the same option before it touches the cache.
                if (OptionsContainer.IsSaveStateIncludeImageCache)
                {
                    XmlElement imageCacheElem = doc.CreateElement("Cache");
                    _ImageCache.ExportToXml(ref imageCacheElem);
                    rootElem.AppendChild(imageCacheElem);
                }

                // An existing file is deleted first because FileMode.CreateNew throws if the file
                // is already there.
                if (File.Exists(fullfilename))
                {
                    File.Delete(fullfilename);
                }

                FileStream f = new FileStream(fullfilename, FileMode.CreateNew);
                DeflateStream ds = new DeflateStream(f, CompressionMode.Compress);
                // The XML is written through the DeflateStream; closing it before the FileStream
                // flushes the last compressed block.
                doc.Save(ds);
                ds.Close();
                ds.Dispose();
                f.Close();
                f.Dispose();
            }
            catch (Exception e)
            {
                // Failures are shown to the user in a message box and not rethrown, so callers
                // cannot tell whether the save succeeded.
                string mesg = string.Format("Error storing report state. The following error was returned when attemting " +
                    "to persist report window:\n\n{0}\n\nPlease contact Contoso support for assistance.", e.Message);
                MessageBox.Show(mesg, "Error Saving Report State", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Extracts the saved report state and then pumps the [serialized] state informtion to the report.
        public bool LoadReportState()
        {
            string path = ZalneDor.GetIniString("Environment", "Working");

            if (!path.EndsWith("\\"))
                path = path + "\\";

            string pid = VeltalorPatientInfoStrings.Get().PatientID;
            int tp = VeltalorPatientInfoStrings.Get().TP;
            string fullfilename = path + pid + (tp > 9 ? "" : "0") + tp.ToString() + ".R99";

            bool restored = false;

            if (File.Exists(fullfilename))
            {
                try
                {
                    FileStream f = new FileStream(fullfilename, FileMode.Open);
                    DeflateStream ds = new DeflateStream(f, CompressionMode.Decompress);

                    XmlDocument doc = new XmlDocument();
                    // A null XmlResolver stops the document from loading external DTDs or entities
                    // while parsing.
                    doc.XmlResolver = null;
                    doc.Load(ds);
                    ds.Close();
                    ds.Dispose();
                    f.Close();
                    f.Dispose();

                    XmlElement rootElem = doc.DocumentElement;
                    if (rootElem != null)
                    {
                        if (OptionsContainer.IsSaveStateIncludeImageCache)
                        {
                            // With the option on, the cache is cleared even when the file has no
                            // Cache element, so it ends up empty in that case.
                            _ImageCache.Clear();

                            XmlElement imageCacheElem = rootElem["Cache"];
                            if (imageCacheElem != null)
                            {
                                _ImageCache.ImportFromXml(imageCacheElem);
                            }
                        }

                        XmlElement reportElem = rootElem["Report"];
                        if (reportElem != null)
                        {
                            _ReportPages.Clear();

                            // Version stays 0 when the attribute is missing or not an integer, and
                            // each page import gets that value.
                            int version = 0;
                            XmlAttribute attrib = reportElem.Attributes["Version"];
                            if (attrib != null)
                            {
                                int.TryParse(attrib.Value, out version);
                            }

                            // Pages are numbered from 1 in document order, not from any number
                            // stored in the XML.
                            int pageNumber = 1;
                            XmlNodeList pageNodes = reportElem.SelectNodes("Page");
                            foreach (XmlNode page in pageNodes)
                            {
                                ReportPage rpage = new ReportPage(this);
                                rpage.PageNumber = pageNumber++;

                                rpage.ImportFromXml((XmlElement)page, version);

                                // Each restored page needs the same mismatch handler that other
                                // pages get before it is added to the list.
                                rpage.OnImageSetIdMismatch += new ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                                _ReportPages.Add(rpage);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    string mesg = string.Format("Error restoring report state. The following error was returned when attemting" +
                        " to restore report window:\n\n{0}\n\nPlease contact Contoso support for assistance.", e.Message);
                    MessageBox.Show(mesg, "Error Loading Report State", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                restored = true;
            }
            // Layout is recalculated, zoomed to fit and repainted every time, even when no state
            // file exists.
            OnSizeChanged(null);
            toolBtnZoomToFit_Click(null, null);
            this.Invalidate();

            return restored;
        }
        #endregion

        #region "Event Handlers"
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // The help file is expected in the folder named by the SYS entry; the topic shown
            // depends on whether the control is in 3D reporting mode or layout mode.
            string chmFilePath = ZalneDor.GetIniString("Environment", "SYS") + "\\misario.chm";

            if (LayoutMode.Mode == EditingMode.Reporting_3D)
            {
                Help.ShowHelp(this, chmFilePath, HelpNavigator.Topic, @"Misario_Imaging_Help/3DReports/Reports.htm");
            }
            else
            {
                // Layout Mode
                Help.ShowHelp(this, chmFilePath, HelpNavigator.Topic, @"Misario_Imaging_Help/LayoutEditor2/Editing_Layouts.htm");
            }

            // Marking the event handled stops parent controls from showing their own help for the
            // same request.
            hevent.Handled = true;
            base.OnHelpRequested(hevent);
        }
        #endregion
    }
}
