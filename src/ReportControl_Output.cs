/*
 * Handles the report control's toolbar events and its output paths: printing, exporting images and
 * rendering pages to bitmaps. The zoom handlers change _ViewMagnification, rewrite the zoom combo
 * text from it, then call OnSizeChanged(null) and Invalidate so that layout and painting use the
 * new value. The add-item handlers record a ReportCursorType in _AddItemMode and show the matching
 * custom cursor. PrintReport builds _PrintPageList in copy and collation order and resets Copies
 * to 1, and printDoc_PrintPage then walks that list through _PrintPageIndex. PrintReportToPreset
 * groups page numbers by each page's default printer in mPrintPresetPageMap, and its handler takes
 * entries from the front of each list. The SavePageToBitmap overloads render one page and either
 * write it with LEADTOOLS codecs or, when the path is empty, place it on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Leadtools;
using Leadtools.Codecs;
using Leadtools.Drawing;
using Imaging.Reports.ReportObjects;
using Imaging.SQL;
using System.Threading;
using System.IO;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing;

namespace Imaging.Reports
{
    public partial class ReportControl : UserControl
    {
        #region UI-Events

        /// <summary>
        /// Zoom combo Return key: the typed text becomes the magnification. The key is first passed
        /// to the control's own OnKeyDown, so a KeyDown subscriber that sets Handled stops the zoom
        /// logic. On Return, "%" signs are removed and the text is parsed. Values under 20 are
        /// raised to 20, and the result is divided by 100, so "150%" gives 1.5. The combo text is
        /// always rebuilt from _ViewMagnification, so unparseable text such as "abc" reverts to the
        /// previous zoom.
        /// </summary>
        private void toolStripZoomCombo_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);

            if (e.Handled)
                return;

            if (e.KeyCode == Keys.Return)
            {
                // Removing the percent sign lets "75%" and "75" parse to the same value.
                string temp = toolStripZoomCombo.Text.Replace("%","").Trim();
                double tempval = 1;
                
                if (Double.TryParse(temp, out tempval))
                {
                    // A typed "5" becomes 20, giving a magnification of 0.2.
                    if (tempval < 20)
                        tempval = 20;

                    // From here on, the combo text is derived from this field, not from the typed
                    // text.
                    _ViewMagnification = (float)(tempval / 100);

                    // need to reset the combo text in case the user typed in an Invalid Value
                    toolStripZoomCombo.Text = ((int)(_ViewMagnification * 100)).ToString() + "%";

                    // update the visual display
                    this.OnSizeChanged(null);
                    this.Invalidate();
                }
                else
                {
                    // typed in invalid value
                    toolStripZoomCombo.Text = ((int)(_ViewMagnification * 100)).ToString() + "%";
                }

                // update the visual display
                this.OnSizeChanged(null);
                // This refresh also runs after an invalid entry, redrawing at the unchanged
                // magnification.
                this.Invalidate();
            }
        }

        private void toolStripZoomCombo_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }
        /// <summary>
        /// Zoom in adds 0.25 (25 percentage points) with no upper limit, for example 1.0 becomes
        /// 1.25 and the combo shows "125%".
        /// </summary>
        private void toolBtnZoomIn_Click(object sender, EventArgs e)
        {
            _ViewMagnification += 0.25f;
            // The int cast truncates, so a magnification of 1.255 would display as "125%".
            toolStripZoomCombo.Text = ((int)(_ViewMagnification * 100)).ToString() + "%";
            // update the visual display
            this.OnSizeChanged(null);
            this.Invalidate();
        }

        /// <summary>
        /// Zoom out subtracts 0.25 and clamps at 0.02, so from 0.25 one click gives 0.0, which is
        /// raised to 0.02.
        /// </summary>
        private void toolBtnZoomOut_Click(object sender, EventArgs e)
        {
            _ViewMagnification -= 0.25f;
            if (_ViewMagnification < .02f)
                _ViewMagnification = .02f;
            toolStripZoomCombo.Text = ((int)(_ViewMagnification * 100)).ToString() + "%";
            
            // update the visual display
            this.OnSizeChanged(null);
            this.Invalidate();
        }

        /// <summary>
        /// Select a page and hit this button, and it will zoom the page to fit the screen
        /// </summary>
        private void toolBtnZoomToFit_Click(object sender, EventArgs e)
        {
            // Does nothing when there are no pages. Otherwise it fits the first selected page
            // found in list order, or page index 0 when none is selected.
            if (_ReportPages.Count > 0)
            {
                foreach (ReportPage p in _ReportPages)
                {
                    if (p.Selected)
                    {
                        // PageNumber is 1-based, so page 3 maps to list index 2.
                        ZoomToFitPage(p.PageNumber - 1);
                        return;
                    }
                }

                // if not page was selected, then ZoomToFitPage(0)
                ZoomToFitPage(0);
            }
        }

        /// <summary>
        /// Sets the add mode to draw a label
        /// </summary>
        private void toolBtnAddLabel_Click(object sender, EventArgs e)
        {
            // The mode and its cursor are set together so they always describe the same item type.
            // The control's Cursor changes right away to show that the control is waiting to place
            // a label.
            _AddItemMode = ReportCursorType.DrawLabel;
            _AddItemCursor = CursorManager.GetCustomCursor(ReportCursorType.DrawLabel);
            this.Cursor = _AddItemCursor;
        }

        /// <summary>
        /// Sets the add mode to draw an image
        /// </summary>
        private void toolBtnAddImage_Click(object sender, EventArgs e)
        {
            // Same pattern as the label button, but it selects the image item type.
            _AddItemMode = ReportCursorType.DrawImage;
            _AddItemCursor = CursorManager.GetCustomCursor(ReportCursorType.DrawImage);
            this.Cursor = _AddItemCursor;
        }

        /// <summary>
        /// Sets the add mode to draw a cluster
        /// </summary>
        private void toolBtnAddCluster_Click(object sender, EventArgs e)
        {
            // Same pattern, for an image cluster.
            _AddItemMode = ReportCursorType.DrawImageCluster;
            _AddItemCursor = CursorManager.GetCustomCursor(ReportCursorType.DrawImageCluster);
            this.Cursor = _AddItemCursor;
        }

        /// <summary>
        /// Sets the add mode to draw a measurements table
        /// </summary>
        private void mnuInsertMeasurements_Click(object sender, EventArgs e)
        {
            // Sets the same mode as toolBtnAddMeasurements_Click, so the menu item and the toolbar
            // button behave identically.
            _AddItemMode = ReportCursorType.DrawMeasurements;
            _AddItemCursor = CursorManager.GetCustomCursor(ReportCursorType.DrawMeasurements);
            this.Cursor = _AddItemCursor;
        }

        /// <summary>
        /// Add a blank page to the report
        /// </summary>
        private void toolBtnAddPage_Click(object sender, EventArgs e)
        {
            // With no pages yet, this defers to mnuFileNew_Click instead of creating a lone page.
            // Otherwise a new page is appended using the screen DPI and the next 1-based number,
            // and it is wired to the mismatch warning.
            if (_ReportPages.Count > 0)
            {
                ReportPage page = new ReportPage(this);
                page.DPI = this._ScreenDPI;
                // With three pages the new page gets number 4, which keeps PageNumber equal to
                // list index plus one.
                page.PageNumber = _ReportPages.Count + 1;
                if (_ReportPages.Count > 0)
                {
                    // The new page takes its setup from the last page, passed through MakeCopy, so
                    // pages added one after another keep the same layout.
                    page.SetPageSettings(_ReportPages[_ReportPages.Count - 1].GetPageSettings().MakeCopy(), false);
                }
                else
                {
                   page.SetPageSettings(OptionsContainer.GetPageSetup(), false); 
                }
                // Each page is subscribed so that a mismatch on any page can show the shared
                // warning label.
                page.OnImageSetIdMismatch += Image_OnImageSetIdMismatch;

                _ReportPages.Add(page);

                // The size refresh is needed because adding a page changes the total area that has
                // to be laid out.
                this.OnSizeChanged(null);
                this.Invalidate();

                // Marks the template as modified.
                TemplateChanged = true;
            }
            else
            {
                mnuFileNew_Click(null,null);
            }
        }

        /// <summary>
        /// Lock or Unlock an Report Object
        /// </summary>
        private void toolBtnLock_Click(object sender, EventArgs e)
        {
            // Applies the lock button's Checked state to every selected object. With an empty
            // selection nothing changes, and TemplateChanged is not set.
            if (_SelectedObjects.Count > 0)
            {
                foreach (ReportObjectBase obj in _SelectedObjects)
                {
                    if (toolBtnLock.Checked)
                    {
                        obj.Locked = true;
                    }
                    else
                    {
                        obj.Locked = false;
                    }
                }
                this.Invalidate();
                TemplateChanged = true;
            }
        }

        private void toolBtnRefresh_Click(object sender, EventArgs e)
        {
            // Reuses the menu refresh handler, passing null sender and args.
            mnuEditRefresh_Click(null, null);
        }

        private void toolLabelWarning_Click(object sender, EventArgs e)
        {
            // Clicking the warning hides it until the next mismatch event shows it again.
            toolLabelWarning.Visible = false;
        }

        private void Image_OnImageSetIdMismatch(Guid mismatchedImageID)
        {
            // Every mismatch event only makes the label visible; the mismatched ID does not affect
            // what is shown.
            toolLabelWarning.Visible = true;
        }

        /// <summary>
        /// Sets the add mode to draw a measurements table
        /// </summary>
        private void toolBtnAddMeasurements_Click(object sender, EventArgs e)
        {
            _AddItemMode = ReportCursorType.DrawMeasurements;
            _AddItemCursor = CursorManager.GetCustomCursor(ReportCursorType.DrawMeasurements);
            this.Cursor = _AddItemCursor;
        }

        #endregion

        #region External Methods

        #region Print Report to Printer or Preset Configurations

        /// <summary>
        /// Print the report to the specified printer
        /// </summary>
        public void PrintReport(PrinterSettings printerSettings)
        {
            // Prints all pages marked IncludeInPrintout through one PrintDocument. First, each
            // page is drawn to the printer's measurement graphics at the paper width in printer
            // pixels. Then _PrintPageList is filled in copy order. Copies is reset to 1 so the
            // driver does not repeat the job, the printer's device mode is applied, and the
            // orientation of the first page is used for the whole job.
            PrintDocument pd = new PrintDocument();
            pd.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);

            // draw each page to the printer's measurement graphics
            Graphics g;
            try
            {
                g = printerSettings.CreateMeasurementGraphics();
            }
            catch (NotImplementedException)
            {
                // Mono's System.Drawing has no printer measurement graphics; a bitmap's stands in.
                g = Graphics.FromImage(new Bitmap(1, 1));
            }
            ReportPage page;
            for (int i = 0; i < this._ReportPages.Count; i++)
            {
                page = this._ReportPages[i];
                // Paper width is in hundredths of an inch, so a width of 850 at 600 dpi gives 8.5
                // × 600 = 5100 pixels. The false flag differs from the true passed by the bitmap
                // renderers.
                page.Draw(g, new Point(), (int)((printerSettings.DefaultPageSettings.PaperSize.Width / 100d) * printerSettings.DefaultPageSettings.PrinterResolution.X), false);
            }

            // The list and index must be reset before Print, because printDoc_PrintPage starts
            // from _PrintPageIndex and reads _PrintPageList.
            _PrintPageList.Clear();
            _PrintPageIndex = 0;
            // For a single copy, the included pages are listed once in report order.
            if (printerSettings.Copies == 1)
            {
                // order the pages normally
                foreach (ReportPage p in _ReportPages)
                {
                    if (p.IncludeInPrintout)
                        _PrintPageList.Add(p);
                }
            }
           
            // Order the pages for collation
            else if (printerSettings.Collate)
            {
                // Collated copies repeat the whole sequence: pages A and B with 3 copies give A B
                // A B A B.
                for (int i = 0; i < printerSettings.Copies; i++)
                {
                    foreach (ReportPage p in _ReportPages)
                    {
                        if (p.IncludeInPrintout)
                            _PrintPageList.Add(p);
                    }
                }
            }
            // Order the pages for non-collation
            else
            {
                // Uncollated copies repeat each page in place: pages A and B with 3 copies give A
                // A A B B B.
                foreach (ReportPage p in _ReportPages)
                {
                    if (p.IncludeInPrintout)
                    {
                        for (int i = 0; i < printerSettings.Copies; i++)
                        {
                            _PrintPageList.Add(p);
                        }
                    }
                }
            }

            // since the pages were ordered for a specific copy count, specifying copies again will result in the the re-printing of all pages
            // eual to the number of the copies.  The number of copies should equals the number of times in was printed in the list index; 
            printerSettings.Copies = 1;

            // The list is empty when no page is included, and also when Copies is zero or less,
            // since the collated and uncollated loops then add nothing.
            if (_PrintPageList.Count == 0)
            {
                MessageBox.Show("There are no pages set to be included in the printout. This print operation will be cancelled."
                                , "No Pages To Print"
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Exclamation);
                return;
            }
            // Sets the target printer for the document.
            pd.DefaultPageSettings.PrinterSettings.PrinterName = printerSettings.PrinterName;

            try
            {
                // Copies was set to 1 before this call, so the device mode copied from
                // printerSettings requests a single copy.
                pd.PrinterSettings.SetHdevmode(printerSettings.GetHdevmode());
            }
            catch (NotImplementedException)
            {
                // Mono's System.Drawing has no DEVMODE; the document's own settings print one copy.
            }

            // _ReportPages[0] exists here, because a non-empty print list implies at least one
            // page. Pages with a different orientation still print under the first page's setting.
            PageSetupData page1Data = _ReportPages[0].GetPageSettings();
            if (page1Data.Orientation == PageOrientation.Landscape)
                pd.DefaultPageSettings.Landscape = true;
            else
                pd.DefaultPageSettings.Landscape = false;

            // Print raises PrintPage repeatedly until the handler sets HasMorePages to false.
            pd.Print();

        }

        /// <summary>
        /// Prints one entry of _PrintPageList per call and advances _PrintPageIndex. Scaling is
        /// turned on when the paper, measured in hundredths of an inch, does not match the page
        /// size × 100. For example, a portrait 8.5 × 11 page on 850 × 1100 paper is drawn unscaled,
        /// while on 827 × 1169 paper it is scaled. When the index is already past the end, nothing
        /// is drawn and HasMorePages keeps its default.
        /// </summary>
        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            if (_PrintPageIndex < _PrintPageList.Count)
            {
                PageSetupData psu = _PrintPageList[_PrintPageIndex].GetPageSettings();
                ReportPage page = _PrintPageList[_PrintPageIndex];
                bool scale = false;
                if (psu.Orientation == PageOrientation.Landscape)
                {
                    // For landscape pages the paper width is compared with the page height and the
                    // paper height with the page width, because the page is turned.
                    if (e.PageSettings.PaperSize.Width != (int)(page.PageHeight * 100f) || e.PageSettings.PaperSize.Height != (int)(page.PageWidth * 100f))
                        scale = true;
                }
                else
                {
                    if (e.PageSettings.PaperSize.Width != (int)(page.PageWidth * 100f) || e.PageSettings.PaperSize.Height != (int)(page.PageHeight * 100f))
                        scale = true;

                }
                page.DrawToPrinter(g, e, scale);

                // The index advances after drawing, so HasMorePages is true only while another
                // entry remains.
                _PrintPageIndex++;
                if (_PrintPageIndex < _PrintPageList.Count)
                {
                    e.HasMorePages = true;
                    return;
                }

                e.HasMorePages = false;
            }
        }


        /// <summary>
        /// Sends each included page to the default printer stored in its own page settings, with
        /// one print job per distinct printer. Pages with no default printer are skipped. Each
        /// printer's page numbers are collected in report order, and the paper size and orientation
        /// of each job come from the first page in its list.
        /// </summary>
        public void PrintReportToPreset()
        {
            // A new map replaces the one from any earlier call, so page lists left over from a
            // previous run are discarded.
            mPrintPresetPageMap = new Hashtable();
           
            foreach (ReportPage p in _ReportPages)
            {
                if (!p.IncludeInPrintout)
                    continue;

                string printer = p.GetPageSettings().DefaultPrinter;
                // An empty printer name means the page has no preset and is left out of every job.
                if (printer != "")
                {
                    // The Hashtable maps a printer name to an ArrayList of page numbers, so pages
                    // 1, 3 and 4 sharing a printer give one list [1, 3, 4].
                    if (mPrintPresetPageMap.ContainsKey(printer))
                    {
                        // add it to the page list
                        ((ArrayList)mPrintPresetPageMap[printer]).Add(p.PageNumber);
                    }
                    else
                    {
                        // start a new page list
                        ArrayList pageList = new ArrayList();
                        pageList.Add(p.PageNumber);
                        mPrintPresetPageMap.Add(printer, pageList);
                    }
                }
            }

            // init printer doc for each defined pring preset       
            foreach (string printer in mPrintPresetPageMap.Keys)
            {
                PrintDocument printDoc = new PrintDocument();
                printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPageToPreset);
                printDoc.DefaultPageSettings.PrinterSettings.PrinterName = printer;

                // setup the page size and orientation
                int pageNumber = (int)((ArrayList)mPrintPresetPageMap[printer])[0];
                // The lookup has no break, so if several pages had this number, the last one found
                // would be used.
                ReportPage page = null;
                foreach (ReportPage p in _ReportPages)
                {
                    if (p.PageNumber == pageNumber)
                        page = p;
                }

                // When no page matches, this printer's job is not started and its list stays in
                // the map.
                if (page != null)
                {
                    PageSetupData psu = page.GetPageSettings();
                    if (psu.Orientation == PageOrientation.Landscape)
                    {
                        printDoc.DefaultPageSettings.Landscape = true;
                        // Custom paper is given in hundredths of an inch. For landscape the height
                        // and width are swapped, so an 8.5 × 11 setup becomes 1100 wide by 850
                        // high.
                        printDoc.DefaultPageSettings.PaperSize = new PaperSize("Custom", (int)(psu.PaperHeight * 100), (int)(psu.PaperWidth * 100));
                    }
                    else
                    {
                        printDoc.DefaultPageSettings.Landscape = false;
                        printDoc.DefaultPageSettings.PaperSize = new PaperSize("Custom", (int)(psu.PaperWidth * 100), (int)(psu.PaperHeight * 100));
                    }

                    printDoc.Print();
                }
            }
        }

        /// <summary>
        /// Finds the page list for the printer named in the event's page settings, prints the page
        /// at the front and removes that entry. With list [2, 5], the first call prints page 2 and
        /// leaves [5] with more pages to come; the second call prints page 5, empties the list and
        /// ends the job. An entry whose page is not found is still removed.
        /// </summary>
        private void printDoc_PrintPageToPreset(object sender, PrintPageEventArgs e)
        {
            ArrayList pageList = (ArrayList)mPrintPresetPageMap[e.PageSettings.PrinterSettings.PrinterName];

            int pageNumber = (int)pageList[0];
            ReportPage page = null;
            foreach (ReportPage p in _ReportPages)
            {
                if (p.PageNumber == pageNumber)
                {
                    page = p;
                    break;
                }
            }
            if (page != null)
            {
                Graphics g = e.Graphics;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                // The false flag turns off scaling for this job, whose paper size was set from the
                // page setup.
                page.DrawToPrinter(g, e, false);
            }

            pageList.RemoveAt(0);
            if (pageList.Count > 0)
            {
                e.HasMorePages = true;
                return;
            }

            e.HasMorePages = false;
        }

        #endregion

        /// <summary>
        /// Gets or sets whether images are exported in high resolution
        /// </summary>
        public bool ExportHiRes
        {
            get { return _ExportHiRes; }
            set { _ExportHiRes = value; }
        }

        /// <summary>
        /// Saves the images in the report that were not loaded from a file to individual image files
        /// </summary>
        public void SaveImagesIndividually(int pageIndex, string path, Size imageSize)
        {
            // Exports each ReportImage that has a LoadedImage and was not loaded from a file. A
            // negative pageIndex means every page, an index in range means that page only, and an
            // index out of range exports nothing. The folder and extension come from path. Each
            // file name is the patient-based prefix plus the image title. An empty imageSize
            // exports at the high-resolution image's full size; otherwise each image is fitted
            // inside imageSize on white.
            string folderPath = Path.GetDirectoryName(path);
            string fileName = Path.GetFileNameWithoutExtension(path);
            string ext = Path.GetExtension(path);
            // A path with no extension gets ".jpg", which also chooses the JPEG format further
            // down.
            if (ext == "")
                ext = ".jpg";

            // get the patient for file naming...
            Patient pt = Patient.GetPatient(ReportSettings.Get().CurrentPatientID);

            // The prefix has the form "ID - First Last - Timepoint - ". Slashes and backslashes in
            // the timepoint become underscores, so "Week 1/2" turns into "Week 1_2".
            string filePrefix = String.Format("{0} - {1} {2} - {3} - ",
                    pt.MisarioID,
                    pt.FirstName, 
                    pt.LastName, 
                    pt.GetTimepointNameAtIndex(ReportSettings.Get().CurrentPatientTimepoint)
                      .Replace('/','_').Replace('\\','_'));
            // When the chosen file name is not just the patient ID, it goes in front: "summary"
            // gives "summary - ID - First Last - Timepoint - ".
            if (fileName != pt.MisarioID)
            {
                filePrefix = String.Format("{0} - {1}", fileName, filePrefix);
            }

            // Invalid file-name characters in the prefix become spaces. In the title below they
            // are removed instead.
            foreach (char c in Path.GetInvalidFileNameChars())
                filePrefix = filePrefix.Replace(c.ToString()," ");

            List<ReportImage> images = new List<ReportImage>();

            if (pageIndex < 0)
            {
                foreach (ReportPage page in _ReportPages)
                {
                    foreach (ReportImage img in page.GetImageObjects())
                    {
                        if (!img.ImageFromFile && img.LoadedImage != null)
                        {
                            images.Add(img);
                        }
                    }
                }
            }
            else if (pageIndex < _ReportPages.Count)
            {
                ReportPage page = _ReportPages[pageIndex];
                foreach (ReportImage img in page.GetImageObjects())
                {
                    if (!img.ImageFromFile && img.LoadedImage != null)
                    {
                        images.Add(img);
                    }
                }
            }

            foreach (ReportImage img in images)
            {
                string imgName = img.ImageTitle; 
                foreach (char c in Path.GetInvalidFileNameChars())
                    imgName = imgName.Replace(c.ToString(),"");

                string fullName = filePrefix + imgName + ext;
                // Characters invalid in paths are replaced by spaces before the name is combined
                // with the folder.
                foreach (char c in Path.GetInvalidPathChars())
                    fullName = fullName.Replace(c.ToString(), " ");
                string fullPath = Path.Combine(folderPath, fullName);

                // Name collisions are numbered from 2: if "x.jpg" exists the next try is "x
                // (2).jpg", then "x (3).jpg", until a free name is found.
                int i = 2;
                while (File.Exists(fullPath))
                {
                    fullName = filePrefix + imgName + " (" + i.ToString() + ")" + ext;
                    foreach (char c in Path.GetInvalidFileNameChars())
                        fullName = fullName.Replace(c.ToString()," ");
                    fullPath = Path.Combine(folderPath, fullName);
                    i++;
                }

                int imageSetID;

                // The high-resolution image supplies the output dimensions, while the pixels are
                // drawn by img.DrawToBitmap.
                Image globalImage = img.GetHiResImage(out imageSetID);

                Bitmap bitmap = null;
                // Fits the image by aspect ratio and centres it. A 4000 × 3000 image (ratio 1.333)
                // in 800 × 800 gives 800 × 600 at top 100. A 3000 × 4000 image (ratio 0.75) first
                // gives a height of 1066, which is too tall, so it becomes 600 × 800 at left 100.
                if (!imageSize.IsEmpty)
                {
                    bitmap = new Bitmap(imageSize.Width, imageSize.Height);

                    // now fit the globalImage (full size) to this smaller bitmap 
                    float imgScale = (float)globalImage.Width / (float)globalImage.Height;

                    int printWidth = bitmap.Width;
                    int printHeight = (int)(printWidth / imgScale);

                    if (printHeight > bitmap.Height)
                    {
                        printHeight = bitmap.Height;
                        printWidth = (int)(printHeight * imgScale);
                    }

                    int printLeft = (bitmap.Width - printWidth) / 2;
                    int printTop = (bitmap.Height - printHeight) / 2;

                    Graphics gr = Graphics.FromImage(bitmap);
                    // The white fill colours the margins left around a fitted image.
                    gr.FillRectangle(Brushes.White, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    Rectangle bitMapPrintRect = new Rectangle(printLeft, printTop, printWidth, printHeight);

                    img.DrawToBitmap(gr, bitMapPrintRect);
                    gr.Dispose();
                }
                else
                {
                    // full res capture
                    bitmap = new Bitmap(globalImage.Width, globalImage.Height);

                    Graphics gr = Graphics.FromImage(bitmap);
                    gr.FillRectangle(Brushes.White, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    Rectangle bitMapPrintRect = new Rectangle(0, 0, globalImage.Width, globalImage.Height);

                    img.DrawToBitmap(gr, bitMapPrintRect);
                    gr.Dispose();
                }

                if (bitmap != null)
                {
                    System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;

                    // The format is chosen from the lower-cased extension. Anything else,
                    // including ".tif" and ".jpeg", keeps the JPEG default.
                    switch (ext.ToLower())
                    {
                        case ".bmp":
                            imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                            break;
                        case ".jpg":
                            imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                            break;
                        case ".png":
                            imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                            break;
                        case ".gif":
                            imgFormat = System.Drawing.Imaging.ImageFormat.Gif;
                            break;
                        case ".tiff":
                            imgFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                            break;
                        case ".wmf":
                            imgFormat = System.Drawing.Imaging.ImageFormat.Wmf;
                            break;
                    }
                    // The file is written and the bitmap is disposed once per image.
                    bitmap.Save(fullPath, imgFormat);
                    bitmap.Dispose();
                }

            }
        }
        #region SavePageToBitmap...

        public void SavePageToClipboard()
        {
            // An empty path tells SavePageToBitmap to put the rendered page on the clipboard
            // instead of writing a file.
            SavePageToBitmap("");
        }

        public void SavePageToClipboard(int pageIndex)
        {
            SavePageToBitmap("", pageIndex);
        }

        public void SavePageToClipboard(int pageIndex, Size imageSize)
        {
            SavePageToBitmap("", pageIndex, imageSize);
        }

        /// <summary>
        /// Saves a bitmap of the selected report page to the selected filepath
        /// </summary>
        public void SavePageToBitmap()
        {
            // find the selected page index
            if (_ReportPages.Count > 0)
            {
                // The filter offers JPEG, BMP and PNG, but "All Files" allows any name; the last
                // three characters of the chosen name then decide the format. Nothing happens when
                // the report has no pages.
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp|PNG (*.png)|*.png|All Files (*.*)|*.*";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    SavePageToBitmap(sfd.FileName);
                }
            }
        }

        /// <summary>
        /// Chooses which page to render. A single page is always index 0; otherwise the first
        /// selected page is used, falling back to index 0. With no pages, the call with index 0
        /// finds Count not greater than 0 and does nothing.
        /// </summary>
        public void SavePageToBitmap(string filePath)
        {
            // find the first selected page and save it or the first page in the list
            if (_ReportPages.Count == 1)
            {
                SavePageToBitmap(filePath, 0);
                return;
            }

            int selectedIndex = -1;
            for (int i = 0; i < _ReportPages.Count; i++)
            {
                ReportPage page = _ReportPages[i];
                // The selectedIndex < 0 test keeps the first selected page even when later pages
                // are selected too.
                if(page.Selected && selectedIndex < 0)
                {
                    selectedIndex = i;
                }
            }

            if (selectedIndex >= 0)
            {
                SavePageToBitmap(filePath, selectedIndex);
                return;
            }
            
            SavePageToBitmap(filePath, 0);
        }


        /// <summary>
        /// Renders the page through CreateBitmapFromPage at 96 pixels per inch, then saves or
        /// copies it. The two try blocks report separately: the inner one covers encoding and
        /// writing, the outer one covers rendering. Only the upper bound of pageIndex is checked,
        /// so a negative index fails in _ReportPages and reaches the outer message.
        /// </summary>
        public void SavePageToBitmap(string filePath, int pageIndex)
        {
            try
            {
                if (_ReportPages.Count > pageIndex)
                {
                    Bitmap bitmap = CreateBitmapFromPage(pageIndex);

                    // if a filepath is selected then save it to the disk, otherwise put it on the clipboard
                    if (filePath != "")
                    {
                        try
                        {
                            RasterCodecs rc = new RasterCodecs();

                            RasterImage img = RasterImageConverter.ConvertFromImage(bitmap, ConvertFromImageOptions.None);
                            // Bits per pixel come from the "Export" section's ExportBitsPerPixel
                            // setting, defaulting to 24.
                            int bits = ZalneDor.GetIniInt("Export", "ExportBitsPerPixel", 24, false);
                            // Only the last three characters are compared, so "page.TIF" maps to
                            // TIFF while "page.jpeg" ends in "peg" and falls to the JPEG default.
                            switch (filePath.Substring(filePath.Length - 3).ToLower())
                            {
                                case "bmp":
                                    rc.Save(img, filePath, RasterImageFormat.Bmp, bits);
                                    break;
                                case "jpg":
                                    rc.Save(img, filePath, RasterImageFormat.Jpeg, bits);
                                    break;
                                case "png":
                                    rc.Save(img, filePath, RasterImageFormat.Png, bits);
                                    break;
                                case "tif":
                                    rc.Save(img, filePath, RasterImageFormat.Tif, bits);
                                    break;
                                case "gif":
                                    rc.Save(img, filePath, RasterImageFormat.Gif, bits);
                                    break;
                                default:
                                    rc.Save(img, filePath, RasterImageFormat.Jpeg, bits);
                                    break;

                            }
                        }
                        catch (Exception ex)
                        {
                            string err = String.Format("Error saving image file to disk\n\nReportControl::SavePageToBitmap 3662\n\n{0}\n\n{1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                            MessageBox.Show(err, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // The clipboard receives the GDI+ bitmap directly, without going through
                        // the raster conversion.
                        Clipboard.SetImage(bitmap);
                    }
                }
            }
            catch (Exception ex)
            {
                string err = String.Format("Error generating bitmap from layout\n\nReportControl::SavePageToBitmap 3675\n\n{0}\n\n{1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                MessageBox.Show(err, "Error Creating Bitmap", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same save flow, but the page is fitted inside imageSize by the Size overload of
        /// CreateBitmapFromPage.
        /// </summary>
        public void SavePageToBitmap(string filePath, int pageIndex, Size imageSize)
        {
            try
            {
                if (_ReportPages.Count > pageIndex)
                {
                    Bitmap bitmap = CreateBitmapFromPage(pageIndex, imageSize);

                    // if a filepath is selected then save it to the disk, otherwise put it on the clipboard
                    if (filePath != "")
                    {
                        try
                        {
                            RasterCodecs rc = new RasterCodecs();

                            RasterImage img = RasterImageConverter.ConvertFromImage(bitmap, ConvertFromImageOptions.None);
                            int bits = ZalneDor.GetIniInt("Export", "ExportBitsPerPixel", 24, false);
                            switch (filePath.Substring(filePath.Length - 3).ToLower())
                            {
                                case "bmp":
                                    rc.Save(img, filePath, RasterImageFormat.Bmp, bits);
                                    break;
                                case "jpg":
                                    rc.Save(img, filePath, RasterImageFormat.Jpeg, bits);
                                    break;
                                case "png":
                                    rc.Save(img, filePath, RasterImageFormat.Png, bits);
                                    break;
                                case "tif":
                                    rc.Save(img, filePath, RasterImageFormat.Tif, bits);
                                    break;
                                case "gif":
                                    rc.Save(img, filePath, RasterImageFormat.Gif, bits);
                                    break;
                                default:
                                    rc.Save(img, filePath, RasterImageFormat.Jpeg, bits);
                                    break;

                            }
                        }
                        catch (Exception ex)
                        {
                            string err = String.Format("Error saving image file to disk\n\nReportControl::SavePageToBitmap 3710\n\n{0}\n\n{1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                            MessageBox.Show(err, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        Clipboard.SetImage(bitmap);
                    }
                }
            }
            catch (Exception ex)
            {
                string err = String.Format("Error generating bitmap from layout\n\nReportControl::SavePageToBitmap 3723\n\n{0}\n\n{1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                MessageBox.Show(err, "Error Creating Bitmap", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same save flow, with the page rendered by the dpi overload of CreateBitmapFromPage.
        /// </summary>
        public void SavePageToBitmap(string filePath, int pageIndex, int dpi)
        {
            try
            {
                if (_ReportPages.Count > pageIndex)
                {
                    Bitmap bitmap = CreateBitmapFromPage(pageIndex, dpi);

                    // if a filepath is selected then save it to the disk, otherwise put it on the clipboard
                    if (filePath != "")
                    {
                        try
                        {
                            RasterCodecs rc = new RasterCodecs();

                            RasterImage img = RasterImageConverter.ConvertFromImage(bitmap, ConvertFromImageOptions.None);
                            int bits = ZalneDor.GetIniInt("Export", "ExportBitsPerPixel", 24, false);
                            switch (filePath.Substring(filePath.Length - 3).ToLower())
                            {
                                case "bmp":
                                    rc.Save(img, filePath, RasterImageFormat.Bmp, bits);
                                    break;
                                case "jpg":
                                    rc.Save(img, filePath, RasterImageFormat.Jpeg, bits);
                                    break;
                                case "png":
                                    rc.Save(img, filePath, RasterImageFormat.Png, bits);
                                    break;
                                case "tif":
                                    rc.Save(img, filePath, RasterImageFormat.Tif, bits);
                                    break;
                                case "gif":
                                    rc.Save(img, filePath, RasterImageFormat.Gif, bits);
                                    break;
                                default:
                                    rc.Save(img, filePath, RasterImageFormat.Jpeg, bits);
                                    break;

                            }
                        }
                        catch (Exception ex)
                        {
                            string err = String.Format("Error saving image file to disk\n\nReportControl::SavePageToBitmap 3758\n\n{0}\n\n{1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                            MessageBox.Show(err, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        Clipboard.SetImage(bitmap);
                    }
                }
            }
            catch (Exception ex)
            {
                string err = String.Format("Error generating bitmap from layout\n\nReportControl::SavePageToBitmap 3771\n\n{0}\n\n{1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                MessageBox.Show(err, "Error Creating Bitmap", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same save flow with a choice of rendering. Colour uses the dpi bitmap overload;
        /// otherwise a raster image is created with the false flag and converted to a
        /// System.Drawing image.
        /// </summary>
        public void SavePageToBitmap(string filePath, int pageIndex, int dpi, bool useColor)
        {
            try
            {
                if (_ReportPages.Count > pageIndex)
                {
                    // first create a BW or Color bitmap for the whole page
                    Image bitmap;
                    if (useColor)
                    {
                        bitmap = CreateBitmapFromPage(pageIndex, dpi);
                    }
                    else
                    {
                        RasterImage lrStylize = CreateRasterImageFromPage(pageIndex, dpi, false);
                        bitmap = RasterImageConverter.ConvertToImage(lrStylize, ConvertToImageOptions.None);
                        // The raster image is disposed only after ConvertToImage has produced the
                        // image that is used below.
                        lrStylize.Dispose();
                    }

                    // if a filepath is selected then save it to the disk, otherwise put it on the clipboard
                    if (filePath != "")
                    {
                        try
                        {
                            RasterCodecs rc = new RasterCodecs();

                            RasterImage img = RasterImageConverter.ConvertFromImage(bitmap, ConvertFromImageOptions.None);
                            int bits = ZalneDor.GetIniInt("Export", "ExportBitsPerPixel", 24, false);
                            switch (filePath.Substring(filePath.Length - 3).ToLower())
                            {
                                case "bmp":
                                    rc.Save(img, filePath, RasterImageFormat.Bmp, bits);
                                    break;
                                case "jpg":
                                    rc.Save(img, filePath, RasterImageFormat.Jpeg, bits);
                                    break;
                                case "png":
                                    rc.Save(img, filePath, RasterImageFormat.Png, bits);
                                    break;
                                case "tif":
                                    rc.Save(img, filePath, RasterImageFormat.Tif, bits);
                                    break;
                                case "gif":
                                    rc.Save(img, filePath, RasterImageFormat.Gif, bits);
                                    break;
                                default:
                                    rc.Save(img, filePath, RasterImageFormat.Jpeg, bits);
                                    break;

                            }
                        }
                        catch (Exception ex)
                        {
                            string err = String.Format("Error saving image file to disk\n\nReportControl::SavePageToBitmap 3814\n\n{0}\n\n{1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                            MessageBox.Show(err, "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        Clipboard.SetImage(bitmap);
                    }
                }
            }
            catch (Exception ex)
            {
                string err = String.Format("Error generating bitmap from layout\n\nReportControl::SavePageToBitmap 3827\n\n{0}\n\n{1}", ex.Message, ex.InnerException != null ? ex.InnerException.Message : "");
                MessageBox.Show(err, "Error Creating Bitmap", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates a color bitmap of the page at 96 dpi
        /// </summary>
        public Bitmap CreateBitmapFromPage(int pageIndex)
        {
            // Renders at 96 pixels per inch of page size, so an 8.5 × 11 page becomes 816 × 1056.
            // The page's selections are cleared first and stay cleared afterwards.
            ReportPage page = _ReportPages[pageIndex];

            page.ClearSelections();

            int width = (int)(96f * page.PageWidth);
            int height = (int)(96f * page.PageHeight);
            Bitmap bitmap = new Bitmap(width, height);
            Graphics gr = Graphics.FromImage(bitmap);

            // Passing the bitmap width lets Draw scale the page to fill it. The true flag is the
            // same value used by the Size overload.
            page.Draw(gr, new Point(0, 0), width, true);
            gr.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Fits the page inside imageSize while keeping its aspect ratio, and centres it over the
        /// page's background colour. An 8.5 × 11 page (ratio 0.773) in 800 × 800 gives 618 × 800 at
        /// left 91. An 11 × 8.5 page (ratio 1.294) first gives a width of 1035, which is too wide,
        /// so it becomes 800 × 618 at top 91.
        /// </summary>
        public Bitmap CreateBitmapFromPage(int pageIndex, Size imageSize)
        {
            ReportPage page = _ReportPages[pageIndex];

            page.ClearSelections();

            Bitmap bitmap = new Bitmap(imageSize.Width, imageSize.Height);


            float width = 0f, height = 0f;
            float scale = page.PageWidth / page.PageHeight;
            height = (float)imageSize.Height;
            width = (float)imageSize.Height * scale;
            if (width > imageSize.Width)
            {
                width = (float)imageSize.Width;
                height = width / scale;
            }

            Graphics gr = Graphics.FromImage(bitmap);
            // The whole bitmap is filled first, so the margins around the fitted page show the
            // page's background colour.
            gr.FillRectangle(new SolidBrush(page.GetPageSettings().BackgroundColor), new Rectangle(0, 0, imageSize.Width, imageSize.Height));
            page.Draw(gr, new Point((int)((imageSize.Width - width) / 2), (int)((imageSize.Height - height) / 2)), (int)width, true);
            gr.Dispose();

            return bitmap;
        }


        #endregion

        #endregion
    }
}
