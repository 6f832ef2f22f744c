/*
 * Runs the File menu of the report editor: new, open and save of layouts, the default layouts,
 * saving one page as a bitmap, exporting report data, and storing the rendered pages as image
 * files with a matching database row. Save, save-as and open branch on LayoutMode.Mode. In
 * Normal_1D the pages are serialized into a "Template" XML element that is handed to
 * SaveTemplateDialog or read back from OpenTemplateDialog. In the other modes the XML goes to a
 * file path from MisarioLayoutPath, and on request a comma-separated on-screen layout string is
 * also written through GlobalLayoutDataStorage and ZalneDor. The methods share _ReportPages,
 * _CurrentReportName and TemplateChanged, and an empty _CurrentReportName sends any save to the
 * save-as path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Imaging.Reports.ReportObjects;
using System.Drawing;
using Imaging.Utility;
using Imaging.Ceph;
using System.Xml;
using Leadtools;
using Leadtools.Codecs;
using System.Data;
using Imaging.SQL;
using Leadtools.Drawing;

namespace Imaging.Reports
{
    public partial class ReportControl : UserControl
    {
        /// <summary>
        /// Runs each time the File menu opens, so the state follows the current selection. For
        /// example, with 3 pages of which 2 are selected the item is disabled, while a single
        /// unselected page still enables it, because the Count check alone is enough.
        /// </summary>
        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Enable "Save Page to File" if only 1 page is available
            // or a single page is selected
            int selected = 0;
            foreach (ReportPage rp in _ReportPages)
            {
                if (rp.Selected)
                    selected++;
            }
            if (selected == 1 || _ReportPages.Count == 1)
                this.mnuFileSavePageToFile.Enabled = true;
            else
                this.mnuFileSavePageToFile.Enabled = false;

        }
        /// <summary>
        /// The save prompt appears only when TemplateChanged is set in Layouts_2D mode. Cancel
        /// returns before the page setup dialog opens, so the current pages are kept. Pages are
        /// cleared only after the page setup dialog returns OK; cancelling it leaves the old report
        /// in place, even if it was just saved.
        /// </summary>
        private void mnuFileNew_Click(object sender, EventArgs e)
        {
            string msg;
            DialogResult res;
            if (TemplateChanged && LayoutMode.Mode == EditingMode.Layouts_2D)
            {
                msg = "Do you want to save changes to the current layout?";
                res = MessageBox.Show(msg, "Save Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == System.Windows.Forms.DialogResult.Cancel) return;
                if (res == System.Windows.Forms.DialogResult.Yes)
                    SaveCurrentTemplate();
            }

            PageSetupDialog psd = new PageSetupDialog();
            psd.SetPageSetupData(OptionsContainer.GetPageSetup());
            if (psd.ShowDialog() == DialogResult.OK)
            {
                // Clearing the name means the next save of this new report goes through
                // SaveTemplateAs and asks for a name.
                _CurrentReportName = "";
                _ReportPages.Clear();
                PageSetupData psdata = psd.GetPageSetupData();
                // Only when the user ticks SetAsDefault are the chosen settings stored in
                // OptionsContainer and saved, so later New commands start from them.
                if (psd.SetAsDefault)
                {
                    OptionsContainer.SetPageSetup(psdata);
                    OptionsContainer.Save();
                }
                ReportPage newPage = new ReportPage(this);
                newPage.DPI = _ScreenDPI;
                // After Clear the count is 0, so the single new page is always page 1.
                newPage.PageNumber = _ReportPages.Count + 1;
                newPage.SetPageSettings(psdata, false);
                // Each page built here or in open gets this handler, so image set mismatches on
                // any page reach the same control method.
                newPage.OnImageSetIdMismatch += new ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                _ReportPages.Add(newPage);
                // The new page is already in _ReportPages when the sizing and zoom-to-fit handlers
                // run, so both work on the new page size.
                OnSizeChanged(null);
                toolBtnZoomToFit_Click(null, null);
                this.Invalidate();
                // Reset last, so the blank page made from page setup counts as unchanged and a
                // later New or Open does not prompt about it.
                TemplateChanged = false;
            }
        }
        private void mnuFileSave_Click(object sender, EventArgs e)
        {
            SaveTemplate(true);
        }

        /// <summary>
        /// Saves under _CurrentReportName without asking for a name. saveOnScreen2DLayout is read
        /// only in the non-1D branch. The menu passes true and SaveDefaultTemplate passes false.
        /// </summary>
        private void SaveTemplate(bool saveOnScreen2DLayout)
        {
            if (LayoutMode.Mode == EditingMode.Normal_1D)
            {
                // With no name, the 1D branch detours through the save-as menu handler. That
                // handler always calls SaveTemplateAs(true), whatever flag this call received.
                if (_CurrentReportName == "")
                {
                    mnuFileSaveastemplate_Click(null, null);
                    return;
                }
                XmlDocument doc = new XmlDocument();
                XmlElement parentElem = doc.CreateElement("Template");
                doc.AppendChild(parentElem);
                // The Version attribute is the one the open path parses and passes to
                // ReportPage.LoadFromXml, so every save path writes it.
                XmlAttribute attrib = doc.CreateAttribute("Version");
                attrib.Value = TemplateFileFormat.Version.ToString();
                parentElem.Attributes.Append(attrib);
                foreach (ReportPage rp in _ReportPages)
                {
                    // Each page appends its own XML under the shared Template element, in
                    // _ReportPages order. Open numbers the pages back in that same order.
                    rp.SaveToXml(ref parentElem);
                }
                SaveTemplateDialog std = new SaveTemplateDialog();
                std.TemplateElement = parentElem;
                std.TemplateName = _CurrentReportName;
                // The dialog is not shown here. Its properties are filled and its
                // SaveTemplate(false) call stores the element under the existing name, after which
                // the report counts as saved.
                std.SaveTemplate(false);
                TemplateChanged = false;
            }
            else
            {
                if (_CurrentReportName == "")
                {
                    SaveTemplateAs(saveOnScreen2DLayout);
                    return;
                }
                // Any failure while writing the file or the INI entries is shown to the user. In
                // that case TemplateChanged stays true and the on-screen layout is not written.
                try
                {
                    // Save as XML file
                    string path = MisarioLayoutPath.GetPathFromLayoutName(_CurrentReportName);
                    XmlDocument doc = new XmlDocument();
                    XmlElement parentElem = doc.CreateElement("Template");
                    doc.AppendChild(parentElem);
                    XmlAttribute attrib = doc.CreateAttribute("Version");
                    attrib.Value = TemplateFileFormat.Version.ToString();
                    parentElem.Attributes.Append(attrib);
                    // Only this save path adds LayoutName. The 2D branch of SaveTemplateAs writes
                    // Version alone.
                    attrib = doc.CreateAttribute("LayoutName");
                    attrib.Value = _CurrentReportName;
                    parentElem.Attributes.Append(attrib);
                    foreach (ReportPage rp in _ReportPages)
                    {
                        rp.SaveToXml(ref parentElem);

                        // Since nothing happens to the page background color in the old layout style,
                        // we need to store it in the INI file.  Reverse the blue-red color order.
                        string clr = "0x" + ColorTranslator.ToWin32(rp.PageSetup.BackgroundColor).ToString("X8");
                        // The section is keyed by layout name, not by page, so with several pages
                        // each iteration overwrites BgPrtColor and the last page's color is what
                        // remains. ToWin32 yields 0x00BBGGRR, so with X8 pure red (255,0,0)
                        // becomes "0x000000FF".
                        string sec = "Page Setup " + this._CurrentReportName + " Layout";
                        ZalneDor.SetIniString(sec, "BgPrtColor", clr);

                        // Get any Ceph data from images on the page
                        foreach (ReportImage ri in rp.GetImageObjects())
                        {
                            // Only images that report ceph data write settings, each into its own
                            // c.IniPrefSection. Other images add nothing to the INI file.
                            if (ri.HasCephData)
                            {
                                CephWrap c = ri.GetCephData();
                                // Save off INI settings
                                string ss;
                                // ShowImage is stored as "1" or "0". The four entries after it use
                                // the form "NORMAL,<color>" or "OFF,<color>".
                                if (c.ShowImage)
                                    ss = "1";
                                else
                                    ss = "0";
                                ZalneDor.SetIniString(c.IniPrefSection, "ShowImage", ss);

                                // Teeth
                                if (c.ShowTeeth)
                                    ss = "NORMAL,";
                                else
                                    ss = "OFF,";
                                // The color is appended as a decimal Win32 value. For example,
                                // shown teeth in pure red give "NORMAL,255" and hidden teeth in
                                // pure blue give "OFF,16711680".
                                ss += ColorTranslator.ToWin32(c.CephPreferences.TeethColor);
                                ZalneDor.SetIniString(c.IniPrefSection, "Teeth", ss);

                                // Tracing
                                if (c.ShowTracing)
                                    ss = "NORMAL,";
                                else
                                    ss = "OFF,";
                                ss += ColorTranslator.ToWin32(c.CephPreferences.TracingColor);
                                ZalneDor.SetIniString(c.IniPrefSection, "Tracing", ss);

                                // Streaming
                                if (c.ShowStreaming)
                                    ss = "NORMAL,";
                                else
                                    ss = "OFF,";
                                ss += ColorTranslator.ToWin32(c.CephPreferences.StructuresColor);
                                // After this entry the tracing line thickness goes to the shared
                                // Defaults section, not the per-image section. With several ceph
                                // images, the last one's width, formatted with two decimals, is
                                // what remains.
                                ZalneDor.SetIniString(c.IniPrefSection, "Streaming", ss);

                                // Tracing line thickness
                                ZalneDor.SetIniString("Defaults", "TracingLineThicknessMMForPrinting", ri.TracingLineWidth.ToString("N2"));

                                // Numbers
                                if (c.ShowNumbers)
                                    ss = "NORMAL,";
                                else
                                    ss = "OFF,";
                                // Numbers use the single NumbersSingleColor, in the same
                                // NORMAL/OFF form as teeth, tracing and streaming.
                                ss += ColorTranslator.ToWin32(c.CephPreferences.NumbersSingleColor);
                                ZalneDor.SetIniString(c.IniPrefSection, "Numbers", ss);

                                // Font
                                float f = c.MeasurementFont.SizeInPoints * rp.DPI / 72.0f * -1;
                                // Fields are height, weight (700 bold, 400 normal), italic flag (1
                                // or 0), a fixed 0, then the face name. A bold 12 pt Arial at 96
                                // DPI gives "-16, 700, 0, 0,Arial".
                                ss = f.ToString() + ", " + ((c.MeasurementFont.Bold) ? 700 : 400).ToString() + ", " + ((c.MeasurementFont.Italic) ? 1 : 0).ToString() + ", 0," + c.MeasurementFont.Name;
                                ZalneDor.SetIniString(c.IniPrefSection, "Font", ss);


                            }
                        }
                    }
                    // The XML file is written only after all INI entries for all pages, so an
                    // exception in the loop leaves the previous file on disk.
                    doc.Save(path);
                    TemplateChanged = false;

                    // The on-screen layout string is written only when the caller asks for it and
                    // the name is not on the protected list.
                    if (saveOnScreen2DLayout && !IsProtectedTemplateName(_CurrentReportName))
                        SaveMisarioOnScreenLayout();

                }
                catch (Exception excp)
                {
                    MessageBox.Show("Error while saving layout " + _CurrentReportName + ": " + excp.Message, "Save Layout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

        private void mnuFileSaveastemplate_Click(object sender, EventArgs e)
        {
            SaveTemplateAs(true);
        }
        /// <summary>
        /// Asks for a name, then saves. In Normal_1D, SaveTemplateDialog is shown and takes over
        /// storage; the name is adopted only on OK. In the other modes, Misario2DLayoutIODialog
        /// supplies a name, which is checked against the protected list and against an existing
        /// file before the XML is written to its path.
        /// </summary>
        private void SaveTemplateAs(bool saveOnScreen2DLayout)
        {

            if (LayoutMode.Mode == EditingMode.Normal_1D)
            {
                XmlDocument doc = new XmlDocument();
                XmlElement parentElem = doc.CreateElement("Template");
                doc.AppendChild(parentElem);
                XmlAttribute attrib = doc.CreateAttribute("Version");
                attrib.Value = TemplateFileFormat.Version.ToString();
                parentElem.Attributes.Append(attrib);
                foreach (ReportPage rp in _ReportPages)
                {
                    rp.SaveToXml(ref parentElem);
                }
                SaveTemplateDialog std = new SaveTemplateDialog();
                std.TemplateElement = parentElem;
                if (std.ShowDialog() == DialogResult.OK)
                {
                    // CurrentTemplateName, the property, is set here rather than the
                    // _CurrentReportName field, so later saves reuse the name chosen in the
                    // dialog.
                    CurrentTemplateName = std.TemplateName;
                    TemplateChanged = false;
                }
            }
            else
            {
                Misario2DLayoutIODialog d2Ddialog = new Misario2DLayoutIODialog(true);
                if (d2Ddialog.ShowDialog() == DialogResult.OK)
                {
                    string userSelectedName = d2Ddialog.SelectedLayoutName;
                    // A protected name is rejected case-insensitively and the method returns with
                    // nothing written; TemplateChanged stays as it was.
                    if (IsProtectedTemplateName(userSelectedName))
                    {
                        string warnMsg = userSelectedName + " is a protected name used for internal layout processing. Please save this layout under a different name.";

                        MessageBox.Show(warnMsg, "Invalid Template Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    string savePath = MisarioLayoutPath.GetPathFromLayoutName(userSelectedName);
                    // The overwrite question appears only for an existing file. Answering No
                    // returns before the XML is built.
                    if (File.Exists(savePath))
                    {
                        string overWriteMsg = "Do you want to overwrite the existing layout " + userSelectedName + "?";
                        if (MessageBox.Show(overWriteMsg, "Overwrite layout?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }

                    XmlDocument doc = new XmlDocument();
                    XmlElement parentElem = doc.CreateElement("Template");
                    doc.AppendChild(parentElem);
                    XmlAttribute attrib = doc.CreateAttribute("Version");
                    attrib.Value = TemplateFileFormat.Version.ToString();
                    parentElem.Attributes.Append(attrib);
                    foreach (ReportPage rp in _ReportPages)
                        rp.SaveToXml(ref parentElem);
                    doc.Save(savePath);
                    // The name is set before SaveMisarioOnScreenLayout runs, because that method
                    // keys its output on the current report name.
                    this.CurrentTemplateName = userSelectedName;

                    // The menu passes true, and SaveTemplate passes its own flag when it falls
                    // back to save-as.
                    if (saveOnScreen2DLayout)
                        SaveMisarioOnScreenLayout();

                    TemplateChanged = false;
                }
            }
        }
        /// <summary>
        /// Builds one line that describes the first page's images and stores it under the current
        /// name in two places. The line is the layout name, the image count, then one parenthesized
        /// tuple per image: type, view, X and Y offsets, width, height, and, for non-initial
        /// timepoints, a quoted timepoint name.
        /// </summary>
        private void SaveMisarioOnScreenLayout()
        {
            // Save this layout to be read by Misario on a 2D screen
            string veltalorLayout = this._CurrentReportName;
            List<ReportImage> images = new List<ReportImage>();
            // Only the first page is used, so this needs at least one page. Images loaded from a
            // file and images with no MisarioImageType are left out.
            ReportPage page = this._ReportPages[0];

            ReportImage[] iArr = page.GetImageObjects();
            foreach (ReportImage ri in iArr)
            {
                if (!ri.ImageFromFile && ri.MisarioImageType != null)
                    images.Add(ri);
            }

            // Images inside groups are taken from GetScaledObjects, with the same filters as
            // above. They follow all ungrouped images in the output, so tuple order is ungrouped
            // images first, then groups in GetGroupObjects order.
            ReportObjectGroup[] gArr = page.GetGroupObjects();
            foreach (ReportObjectGroup rog in gArr)
            {
                List<ReportObjectBase> rolist = rog.GetScaledObjects();
                foreach (ReportObjectBase rob in rolist)
                    if (rob is ReportImage && !(rob as ReportImage).ImageFromFile && (rob as ReportImage).MisarioImageType != null)
                        images.Add(rob as ReportImage);
            }
            // More than 64 qualifying images shows an error and returns before anything is stored.
            // The earlier layout XML has already been saved by the caller at this point.
            if (images.Count > 64)
            {
                MessageBox.Show("This layout contains " + images.Count + " images.\n The max number of (non-logo) images in a layout is 64. Please edit the layout and save again.", "Invalid Image Count", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // With no qualifying images the line ends here as "<name>,0": the loops below add
            // nothing and the 0 count is still stored.
            veltalorLayout = veltalorLayout + "," + images.Count.ToString();

            // Positions are taken relative to the smallest X and Y among the images, so the
            // top-left image sits at 0,0. The start value of 100 is the upper bound of that
            // minimum. For example, images at X 1.5 and 3.0 give minX 1.5 and offsets 0 and
            // (int)(1.5 * 25.4) = 38.
            float minX = 100.0f;
            float minY = 100.0f;
            foreach (ReportImage ri in images)
            {
                minX = Math.Min(minX, ri.X);
                minY = Math.Min(minY, ri.Y);
            }
            foreach (ReportImage ri in images)
            {
                // Every number is multiplied by 25.4 and truncated toward zero by the int cast. A
                // width of 2.0 gives 50.8, written as 50. Initial images end the tuple after
                // height, with no quoted field.
                if (ri.DesignatedTimepoint == ReportObjectDesignatedTimepoint.Initial)
                {
                    veltalorLayout += ",(" + ri.MisarioImageType.ImageType.ToString() + "," + ri.MisarioImageType.ImageView.ToString() + "," + ((int)((ri.X - minX) * 25.4)).ToString() + "," + ((int)((ri.Y - minY) * 25.4)).ToString() + "," + ((int)(ri.Width * 25.4)).ToString() + "," + ((int)(ri.Height * 25.4)).ToString() + ")";
                }
                else
                {
                    string imageType = "";
                    // Maps each other timepoint to the quoted seventh field. The fixed timepoints
                    // use literal names and Custom uses the image's own custom name. A timepoint
                    // value with no case leaves imageType empty.
                    switch (ri.DesignatedTimepoint)
                    {
                        case ReportObjectDesignatedTimepoint.Initial:
                            imageType = "initial";
                            break;
                        case ReportObjectDesignatedTimepoint.Progress:
                            imageType = "progress";
                            break;
                        case ReportObjectDesignatedTimepoint.Final:
                            imageType = "final";
                            break;
                        case ReportObjectDesignatedTimepoint.First:
                            imageType = "$$$FIRST";
                            break;
                        case ReportObjectDesignatedTimepoint.Last:
                            imageType = "$$$LAST";
                            break;
                        case ReportObjectDesignatedTimepoint.CurrentMinusOne:
                            imageType = "$$$CURRENT_MINUS_ONE";
                            break;
                        case ReportObjectDesignatedTimepoint.CurrentMinusTwo:
                            imageType = "$$$CURRENT_MINUS_TWO";
                            break;
                        case ReportObjectDesignatedTimepoint.CurrentMinusThree:
                            imageType = "$$$CURRENT_MINUS_THREE";
                            break;
                        case ReportObjectDesignatedTimepoint.Custom:
                            imageType = ri.DesignatedCustomTimpointName;
                            break;
                    }
                    // When imageType is empty, the tuple falls back to the six-number form used
                    // for Initial. For example, type 2, view 1 at offset 0,38 with size 50 by 76
                    // and timepoint Final gives (2,1,0,38,50,76,"final").
                    if (imageType != "")
                    {
                        veltalorLayout += ",(" + ri.MisarioImageType.ImageType.ToString() + "," + ri.MisarioImageType.ImageView.ToString() + "," + ((int)((ri.X - minX) * 25.4)).ToString() + "," + ((int)((ri.Y - minY) * 25.4)).ToString() + "," + ((int)(ri.Width * 25.4)).ToString() + "," + ((int)(ri.Height * 25.4)).ToString() + ",\"" + imageType + "\")";
                    }
                    else
                    {
                        veltalorLayout += ",(" + ri.MisarioImageType.ImageType.ToString() + "," + ri.MisarioImageType.ImageView.ToString() + "," + ((int)((ri.X - minX) * 25.4)).ToString() + "," + ((int)((ri.Y - minY) * 25.4)).ToString() + "," + ((int)(ri.Width * 25.4)).ToString() + "," + ((int)(ri.Height * 25.4)).ToString() + ")";
                    }
                }
            }

            // The same line is written through GlobalLayoutDataStorage and then to the Layouts
            // section of the INI file, both keyed by _CurrentReportName.
            GlobalLayoutDataStorage layoutStorage = new GlobalLayoutDataStorage();
            layoutStorage.SetLayoutEntry(this._CurrentReportName, veltalorLayout);
            layoutStorage.WriteLayoutData();

            //Write to ini file
            ZalneDor.SetIniString("Layouts", this._CurrentReportName, veltalorLayout);
        }
        /// <summary>
        /// Compares with both sides lower-cased, so a stored "Temp" also matches "TEMP" or "temp".
        /// templateName must not be null, since ToLower is called on it.
        /// </summary>
        private bool IsProtectedTemplateName(string templateName)
        {
            foreach (string s in this._ProtectedTemplateNames)
                if (s.ToLower() == templateName.ToLower())
                    return true;
            return false;
        }

        /// <summary>
        /// Picks the page to export. With one page it is page 0, selected or not. Otherwise it is
        /// the first selected page in list order, so pages [A, B*, C*] give index 1. If none is
        /// selected pgImage stays null and nothing is shown.
        /// </summary>
        private void mnuFileSavePageToFile_Click(object sender, EventArgs e)
        {
            Image pgImage = null;
            int index = -1;
            // Get selected page image
            if (_ReportPages.Count == 1)
            {
                index = 0;
                pgImage = this.CreateBitmapFromPage(0);
            }
            else
            {
                index = 0;
                foreach (ReportPage rpg in _ReportPages)
                {
                    if (rpg.Selected)
                    {
                        pgImage = CreateBitmapFromPage(index);
                        break;
                    }
                    index++;
                }
            }
            if (pgImage != null)
            {
                SavePageToBitmapDialog bmdlg = new SavePageToBitmapDialog();
                // The rendered bitmap serves only as the preview. The file itself is produced by
                // SavePageToBitmap from the page index with the DPI and color choice made in the
                // dialog.
                bmdlg.SetPreviewImage(pgImage);
                if (bmdlg.ShowDialog() == DialogResult.OK)
                {
                    SavePageToBitmap(bmdlg.FilePath, index, bmdlg.DPI, bmdlg.UseColor);
                }
            }
        }
        /// <summary>
        /// Same save prompt as New, and Cancel returns before any open dialog. In Normal_1D the
        /// pages are rebuilt from the chosen XML element. In the other modes loading is passed to
        /// LoadPageLayoutTemplate with the path and name picked in the dialog.
        /// </summary>
        private void mnuFileOpentemplate_Click(object sender, EventArgs e)
        {
            string msg;
            DialogResult res;
            if (TemplateChanged && LayoutMode.Mode == EditingMode.Layouts_2D)
            {
                msg = "Do you want to save changes to the current layout?";
                res = MessageBox.Show(msg, "Save Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == System.Windows.Forms.DialogResult.Cancel) return;
                if (res == System.Windows.Forms.DialogResult.Yes)
                    SaveCurrentTemplate();
            }

            if (LayoutMode.Mode == EditingMode.Normal_1D)
            {
                int index = 1;
                OpenTemplateDialog otd = new OpenTemplateDialog();
                if (otd.ShowDialog() == DialogResult.OK)
                {
                    XmlElement templateElem = otd.SelectedTemplate;
                    // A null element leaves the existing pages and name in place, but the sizing,
                    // repaint and TemplateChanged reset after this block still run on OK.
                    if (templateElem != null)
                    {
                        _CurrentReportName = otd.SelectedTemplateName;
                        _ReportPages.Clear();
                        // Version stays 0 when the attribute is missing. TryParse also sets it to
                        // 0 when the value is not an integer, so LoadFromXml then treats the file
                        // as version 0.
                        int version = 0;
                        // check version of the template for any conversion that needs to 
                        // be done
                        XmlAttribute verAttrib = templateElem.Attributes["Version"];
                        if (verAttrib != null)
                            int.TryParse(verAttrib.Value, out version);

                        // SelectNodes("Page") matches only direct child elements named Page, the
                        // ones each ReportPage.SaveToXml appended. Pages are numbered 1, 2, 3 and
                        // so on in document order.
                        XmlNodeList pages = templateElem.SelectNodes("Page");
                        foreach (XmlNode n in pages)
                        {
                            ReportPage newPage = new ReportPage(this);
                            newPage.PageNumber = index++;
                            newPage.TemplateName = otd.SelectedTemplateName;
                            newPage.LoadFromXml((XmlElement)n, version);
                            newPage.OnImageSetIdMismatch += new ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                            _ReportPages.Add(newPage);
                        }
                    }
                    OnSizeChanged(null);
                    this.Invalidate();
                    TemplateChanged = false;
                }
            }
            else
            {
                Misario2DLayoutIODialog d2Ddialog = new Misario2DLayoutIODialog();
                d2Ddialog.SetOpenLayoutMode();
                if (d2Ddialog.ShowDialog() == DialogResult.OK)
                {
                    string selectedLayoutName = d2Ddialog.SelectedLayoutName;
                    string layoutPath = d2Ddialog.SelectedLayoutPath;
                    this.LoadPageLayoutTemplate(layoutPath, selectedLayoutName);
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Each default-layout open handler first makes sure the layouts folder exists. It then
        /// loads the layout file under a fixed name if present, and otherwise builds that layout
        /// with a Create method instead of loading it.
        /// </summary>
        private void mnuFileOpenDefaultSingleImage_Click(object sender, EventArgs e)
        {
            //First, verify that the folder exists
            string layoutFolder = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(layoutFolder))
                Directory.CreateDirectory(layoutFolder);

            string path = MisarioLayoutPath.GetPathFromLayoutName("Default Single Image");
            if (!File.Exists(path))
            {
                //We need to create the default layout    
                CreateDefaultTemplate();
            }
            else
            {
                this.LoadPageLayoutTemplate(path, "Default Single Image");
            }
        }
        /// <summary>
        /// A missing horizontal layout is built with CreateDefaultSideBySideTemplate(false); the
        /// vertical handler below passes true.
        /// </summary>
        private void mnuFileOpenDefaultHorizontalSidebySide_Click(object sender, EventArgs e)
        {
            //First, verify that the folder exists
            string layoutFolder = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(layoutFolder))
                Directory.CreateDirectory(layoutFolder);

            string path = "";
            //If it doesn't exist, create it...

            path = MisarioLayoutPath.GetPathFromLayoutName("Default SideBySide");
            if (!File.Exists(path))
            {
                //We need to create the default layout    
                CreateDefaultSideBySideTemplate(false);
            }
            else
            {
                this.LoadPageLayoutTemplate(path, "Default SideBySide");
            }
        }
        private void mnuFileOpenDefaultVerticalSideBySide_Click(object sender, EventArgs e)
        {
            //First, verify that the folder exists
            string layoutFolder = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(layoutFolder))
                Directory.CreateDirectory(layoutFolder);

            string path = MisarioLayoutPath.GetPathFromLayoutName("Default SideBySide Vertical");
            //If it doesn't exist, create it...

            if (!File.Exists(path))
            {
                //We need to create the default layout    
                CreateDefaultSideBySideTemplate(true);
            }
            else
            {
                string name = "Default SideBySide Vertical";
                this.LoadPageLayoutTemplate(path, name);
            }
        }
        private void mnuFileOpenDefaultMeasurements_Click(object sender, EventArgs e)
        {
            //First, verify that the folder exists
            string layoutFolder = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(layoutFolder))
                Directory.CreateDirectory(layoutFolder);

            string path = "";
            //If it doesn't exist, create it...

            path = MisarioLayoutPath.GetPathFromLayoutName("Default Measurements");
            if (!File.Exists(path))
            {
                //We need to create the default layout    
                CreateDefaultMeasurementsTemplate();
            }
            else
            {
                this.LoadPageLayoutTemplate(path, "Default Measurements");
            }
        }
        /// <summary>
        /// Superimposition and Treatment Simulation use the named CreateDefaultTemplate overload.
        /// Single Image uses the overload with no name.
        /// </summary>
        private void mnuFileOpenDefaultSuperimposition_Click(object sender, EventArgs e)
        {
            //First, verify that the folder exists
            string layoutFolder = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(layoutFolder))
                Directory.CreateDirectory(layoutFolder);

            string path = MisarioLayoutPath.GetPathFromLayoutName("Default Superimposition");
            //If it doesn't exist, create it...

            if (!File.Exists(path))
            {
                //We need to create the default layout    
                CreateDefaultTemplate("Default Superimposition");
            }
            else
            {
                this.LoadPageLayoutTemplate(path, "Default Superimposition");
            }
        }
        private void mnuFileOpenDefaultTxSim_Click(object sender, EventArgs e)
        {
            //First, verify that the folder exists
            string layoutFolder = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(layoutFolder))
                Directory.CreateDirectory(layoutFolder);

            string path = MisarioLayoutPath.GetPathFromLayoutName("Default Treatment Simulation");
            //If it doesn't exist, create it...

            if (!File.Exists(path))
            {
                //We need to create the default layout    
                CreateDefaultTemplate("Default Treatment Simulation");
            }
            else
            {
                this.LoadPageLayoutTemplate(path, "Default Treatment Simulation");
            }
        }

        /// <summary>
        /// Each Save Default handler passes its fixed layout name, the same names the open handlers
        /// above look up.
        /// </summary>
        private void mnuFileSaveDefaultSingleImage_Click(object sender, EventArgs e)
        {
            SaveDefaultTemplate("Default Single Image");
        }
        private void mnuFileSaveDefaultHorizSideBySide_Click(object sender, EventArgs e)
        {
            SaveDefaultTemplate("Default SideBySide");
        }
        private void mnuFileSaveDefaultVertSideBySide_Click(object sender, EventArgs e)
        {
            SaveDefaultTemplate("Default SideBySide Vertical");
        }
        private void mnuFileSaveDefaultCephMeas_Click(object sender, EventArgs e)
        {
            SaveDefaultTemplate("Default Measurements");
        }
        private void mnuFileSaveDefaultSuperimpose_Click(object sender, EventArgs e)
        {
            SaveDefaultTemplate("Default Superimposition");
        }
        private void mnuFileSaveDefaultTxSim_Click(object sender, EventArgs e)
        {
            SaveDefaultTemplate("Default Treatment Simulation");
        }
        /// <summary>
        /// Creates the folder, asks before replacing an existing file, then adopts the default name
        /// as _CurrentReportName and calls SaveTemplate(false). The name is never empty, so no
        /// save-as dialog appears. False means the on-screen layout string is not written. The file
        /// check uses the MisarioLayoutPath path even in Normal_1D, where SaveTemplate stores
        /// through SaveTemplateDialog instead.
        /// </summary>
        private void SaveDefaultTemplate(string templateName)
        {
            //First, verify that the folder exists
            string layoutFolder = ZalneDor.GetLayoutsFolder();
            if (!Directory.Exists(layoutFolder))
                Directory.CreateDirectory(layoutFolder);

            string path = MisarioLayoutPath.GetPathFromLayoutName(templateName);
            if (File.Exists(path))
            {
                string overWriteMsg = "Do you want to permanently replace the existing " + templateName + " layout?";
                if (MessageBox.Show(overWriteMsg, "Replace Layout?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }
            _CurrentReportName = templateName;
            this.SaveTemplate(false);
        }

        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL literal, so "it's" becomes
        /// "it''s". Null is returned as null, which string concatenation treats as empty.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Needs at least one page. The dialog supplies image type, view, DPI and title. The report
        /// is stored as a main image file from page 0, optional per-page linked files, and a
        /// report-data file, and then optionally recorded in the TimepointImages table.
        /// </summary>
        private void mnuFileSaveToMisario_Click(object sender, EventArgs e)
        {
            if (_ReportPages.Count > 0)
            {
                MisarioImageSlotSelectionDialog imgType = new MisarioImageSlotSelectionDialog(
                    ReportSettings.Get().CurrentPatientID, ReportSettings.Get().CurrentPatientTimepoint);
                imgType.ShowTitleEntry(true);
                imgType.ShowDPIEntry(true);
                if (imgType.ShowDialog() == DialogResult.OK)
                {
                    // Processes pending window messages so the area under the closed dialog can
                    // repaint before the long save starts under the wait cursor.
                    Application.DoEvents();
                    Cursor = Cursors.WaitCursor;

                    int iImageType = imgType.GetSelectedType();
                    int iImageView = imgType.GetSelectedView();
                    int selectedDPI = imgType.GetSelectedDPI();
                    string title = imgType.GetSelectedTitle();

                    // We need to save the report page(s) as a Misario 5 image into the working folder
                    // so we can store it in the database or other folder.  
                    // First, get the working images folder
                    try
                    {
                        string wkfolder = ZalneDor.GetIniString("Environment", "Working");

                        string pid = ReportSettings.Get().CurrentPatientID;
                        // The timepoint is padded to two digits. For example, patient ID "1234" at
                        // timepoint 3 gives "123403", and timepoint 12 gives "123412".
                        string tp = ((ReportSettings.Get().CurrentPatientTimepoint < 10) ? "0" : "") + ReportSettings.Get().CurrentPatientTimepoint.ToString();
                        string filename = pid + tp;

                        // The slot joins type and view digits, so type 2 and view 1 give "21" and
                        // the extension "I21", producing "123403.I21".
                        string imageSlot = iImageType.ToString() + iImageView.ToString();
                        string fileExt = "I" + imageSlot;

                        // Always save the first page of the report for single image viewing
                        RasterCodecs codecs = new RasterCodecs();
                        // The resolution is set on the image before saving, so the 24-bit Cmp file
                        // carries the chosen DPI. The stamp is a second render of page 0 with 30
                        // in the same argument that takes selectedDPI.
                        RasterImage img = this.CreateRasterImageFromPage(0, selectedDPI);
                        img.XResolution = selectedDPI;
                        img.YResolution = selectedDPI;
                        codecs.Save(img, wkfolder + "\\" + filename + "." + fileExt, RasterImageFormat.Cmp, 24);
                        img.Dispose();
                        RasterImage stampImage = this.CreateRasterImageFromPage(0, 30);

                        // We need to tag the file with the IP's dpi
                        MisarioImageFooterInfo tagInfo = new MisarioImageFooterInfo(wkfolder + "\\" + filename + "." + fileExt);
                        tagInfo.AddDPICalibrationTag();
                        tagInfo.AddStampImageTag(stampImage);
                        if (title != "")
                            tagInfo.AddImageTitleTag(title);

                        // If there's more than one page in the report, save those off and 
                        // create a link from the main image.
                        if (_ReportPages.Count > 1)
                        {
                            // The links array holds pairs of file name and caption. With two pages
                            // and no title it is ["D0.I21", "Report page 1", "D1.I21", "Report
                            // page 2"]. Page 0 is saved here again as D0, besides the main file.
                            string[] imageLinks = new string[_ReportPages.Count * 2];
                            int linkIndex = 0;
                            for (int i = 0; i < _ReportPages.Count; i++)
                            {
                                img = this.CreateRasterImageFromPage(i, selectedDPI);
                                img.XResolution = selectedDPI;
                                img.YResolution = selectedDPI;
                                imageLinks[linkIndex] = "D" + i.ToString() + "." + fileExt;
                                if (title == "")
                                    imageLinks[linkIndex + 1] = "Report page " + (i + 1).ToString();
                                else
                                    imageLinks[linkIndex + 1] = title;
                                // Each page file gets its own DPI and stamp tags, written at once,
                                // while the main file's tags wait for the full link list.
                                codecs.Save(img, wkfolder + "\\" + filename + ".D" + i.ToString() + "." + fileExt, RasterImageFormat.Cmp, 24);
                                img.Dispose();
                                // need to create stamp image
                                RasterImage ri = this.CreateRasterImageFromPage(i, 30);
                                MisarioImageFooterInfo dii = new MisarioImageFooterInfo(wkfolder + "\\" + filename + ".D" + i.ToString() + "." + fileExt);
                                dii.AddDPICalibrationTag();
                                dii.AddStampImageTag(ri);
                                dii.WriteTagCache();
                                ri.Dispose();
                                linkIndex += 2;
                            }
                            tagInfo.AddImageLinksTag(imageLinks);
                        }
                        codecs.Dispose();

                        // Save report data (Report Format File)
                        ExportReportToFile(wkfolder + "\\" + filename + ".R1" + "." + fileExt);
                        // The report data goes to "<name>.R1.<ext>" in the same folder, and the
                        // main file is tagged with that path.
                        tagInfo.AddReportLinkTag(wkfolder + "\\" + filename + ".R1" + "." + fileExt);

                        // Write tag info for the first page
                        tagInfo.WriteTagCache();

                        // The database step runs only when Environment/UseDB reads 1, which is
                        // also the default passed for a missing key.
                        if (ZalneDor.GetIniInt("Environment", "UseDB", 1) == 1)
                        {
                            // use database storage
                            dbConnection db = new dbConnection();
                            dbPatient pat = new dbPatient(ReportSettings.Get().CurrentPatientID);
                            string patID = EscapeSqlText(pat.ID.ToString());
                            string sqlFile = EscapeSqlText(filename + "." + fileExt);
                            string sqlTitle = EscapeSqlText(title);

                            string tpID = "";
                            // Looks up the timepoint row by patient and timepoint code. If none is
                            // found tpID stays empty and no image row is written, though the files
                            // are already on disk.
                            string cmd = "select tpID from Timepoints where patID = '" + patID + "' and tpCode = '" +
                                ReportSettings.Get().CurrentPatientTimepoint.ToString() + "'";
                            DataTableReader rdr = db.OpenRecordset(cmd, true);
                            if (rdr.HasRows)
                            {
                                if (rdr.Read())
                                    tpID = rdr.GetValue(0).ToString();
                            }

                            if (tpID != "")
                            {
                                // An existing row for the same patient, timepoint and slot is
                                // updated; otherwise a new row is inserted with newid().
                                cmd = "select tpiID from TimepointImages where patID = '" + patID + "' and tpID = '" + EscapeSqlText(tpID) + "' and tpiImageType = '" + imageSlot + "'";
                                rdr = db.OpenRecordset(cmd, true);
                                if (rdr.HasRows)
                                {
                                    rdr.Read();
                                    string imageID = rdr.GetValue(0).ToString();
                                    // With an empty title the update leaves the stored tpiTitle
                                    // unchanged, and the insert leaves that column out.
                                    if (title.Length > 0)
                                        cmd = "update TimepointImages set tpiImageDate = getdate(), tpiImageFile = '" + sqlFile + "', tpiImageType = '" + imageSlot + "', tpiTitle = '" + sqlTitle + "' where tpiID = '" + EscapeSqlText(imageID) + "'";
                                    else
                                        cmd = "update TimepointImages set tpiImageDate = getdate(), tpiImageFile = '" + sqlFile + "', tpiImageType = '" + imageSlot + "' where tpiID = '" + EscapeSqlText(imageID) + "'";
                                    db.ExecuteCommand(cmd);
                                }
                                else
                                {
                                    if (title != "")
                                        cmd = "insert into TimepointImages (tpiID, patID, tpID, tpiImageFile, tpiImageDate, tpiImageType, tpiTitle)" +
                                        " values (newid(), '" + patID + "', '" + EscapeSqlText(tpID) + "', '" + sqlFile + "', getdate(), '" + imageSlot + "', '" + sqlTitle + "')";
                                    else
                                        cmd = "insert into TimepointImages (tpiID, patID, tpID, tpiImageFile, tpiImageDate, tpiImageType)" +
                                            " values (newid(), '" + patID + "', '" + EscapeSqlText(tpID) + "', '" + sqlFile + "', getdate(), '" + imageSlot + "')";
                                    db.ExecuteCommand(cmd);
                                }
                            }

                        }

                    }
                    catch (Exception excp)
                    {
                        // Any failure in rendering, tagging, export or the database shows one
                        // message. The catch does not rethrow, so the cursor is reset below in
                        // every case.
                        MessageBox.Show("Error while storing images in Misario database: " + excp.Message);
                    }

                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// On OK the report is exported to the chosen .drf path with ExportReportToFile; cancelling
        /// writes nothing.
        /// </summary>
        private void mnuFileExportReport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Misario Report (*.drf)|*.drf";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.ExportReportToFile(dlg.FileName);
            }
        }

    }
}
