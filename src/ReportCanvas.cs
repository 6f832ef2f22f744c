/*
 * Menu handlers for the report designer control that act on the current selection, the report
 * pages and the image cache. The Tools menu links labels or measurement lists to one selected
 * image and clears such links. It also imports every INI layout into the archive's template XML
 * file. The Image List menu fills the cache with a patient timepoint's files from the working
 * directory, and builds its timepoint submenu on a short timer tick. Group handlers merge selected
 * objects into one group, save it as a .drg file stamped with TemplateFileFormat.Version, and load
 * such files back onto a page. The small classes at the end hold image and label data read from
 * old layouts during conversion.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Leadtools;
using Leadtools.ImageProcessing;

using Imaging.Ceph;
using Imaging.SQL;
using Imaging.Utility;
using Imaging.Reports.ReportObjects;

namespace Imaging.Reports
{
   /// <summary>
   /// The Visual Studio ToolBox ReportControl displayed in the form builder
   /// </summary>
   public partial class ReportControl : UserControl
   {

      #region Fields

      /// <summary>
      /// Static, so a single undo/redo manager is shared by every ReportControl instance in the
      /// process.
      /// </summary>
      private static UndoRedoActionManager _UndoRedoManager = new UndoRedoActionManager();

      /// <summary>
      /// Static as well, so all ReportControl instances share this property dialog manager.
      /// </summary>
      private static PropDialogManager _PropDialogManager = new PropDialogManager();

      #endregion
      #region Private Event Handlers

      #endregion
      #region Control Event Handlers

      /// <summary>
      /// Attempt to link any selected ReportLabels to the selected image
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mnuToolsLinkLabels_Click(object sender, EventArgs e)
      {
         // Linking needs an image plus at least one label, so a selection of zero or one object
         // does nothing and skips the repaint.
         if (_SelectedObjects.Count > 1)
         {
            ReportImage linkedImage = null;
            List<ReportLabel> labels = new List<ReportLabel>();
            // Types are compared exactly, so subclasses of ReportImage or ReportLabel are not
            // picked up. If several images are selected, the last one in selection order becomes
            // the link target.
            foreach (ReportObjectBase ro in _SelectedObjects)
            {
               if (ro.GetType() == typeof(ReportImage))
                  linkedImage = (ReportImage)ro;
               if (ro.GetType() == typeof(ReportLabel))
                  labels.Add((ReportLabel)ro);
            }
            // With no image or no label in the selection nothing is changed, but the control still
            // repaints below.
            if (linkedImage != null && labels.Count > 0)
            {
               foreach (ReportLabel rl in labels)
               {
                  // Each label takes both the image's ID and its timepoint, so the label follows
                  // that image's timepoint.
                  rl.LinkedImageID = linkedImage.ID;
                  rl.LinkedImageTP = linkedImage.MisarioPatientTimepoint;
               }
            }
            Invalidate();
         }
      }

      /// <summary>
      /// Remove any report label to image links that may have been made
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mnuToolsUnlinkLabels_Click(object sender, EventArgs e)
      {
         // Unlike linking, a single selected label is enough here because there is no image to
         // find.
         if (_SelectedObjects.Count > 0)
         {
            foreach (ReportObjectBase ro in _SelectedObjects)
            {
               // Only the image ID is reset to Guid.Empty; other selected object types are left
               // alone.
               if (ro.GetType() == typeof(ReportLabel))
                  ((ReportLabel)ro).LinkedImageID = Guid.Empty;
            }
            Invalidate();
         }
      }

      /// <summary>
      /// Attempt to link a ReportCephMeasurementsList with an image object
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mnuToolsLinkMeasurements_Click(object sender, EventArgs e)
      {
         // Same pattern as label linking: the last selected ReportImage wins and only exact
         // ReportCephMeasurementsList instances are collected.
         if (_SelectedObjects.Count > 1)
         {
            ReportImage linkedImage = null;
            List<ReportCephMeasurementsList> mlists = new List<ReportCephMeasurementsList>();
            foreach (ReportObjectBase ro in _SelectedObjects)
            {
               if (ro.GetType() == typeof(ReportImage))
                  linkedImage = (ReportImage)ro;
               if (ro.GetType() == typeof(ReportCephMeasurementsList))
                  mlists.Add((ReportCephMeasurementsList)ro);
            }
            if (linkedImage != null && mlists.Count > 0)
            {
               foreach (ReportCephMeasurementsList rm in mlists)
                  rm.LinkedImageGuid = linkedImage.ID;
            }
            Invalidate();
         }
      }

      /// <summary>
      /// Unlink any selected ReportCephMeasurementsList from  image object
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mnuToolsUnlinkMeasurements_Click(object sender, EventArgs e)
      {
         if (_SelectedObjects.Count > 0)
         {
            foreach (ReportObjectBase ro in _SelectedObjects)
            {
               // Clears the link on every selected measurement list by setting Guid.Empty; nothing
               // else in the selection changes.
               if (ro.GetType() == typeof(ReportCephMeasurementsList))
                  ((ReportCephMeasurementsList)ro).LinkedImageGuid = Guid.Empty;
            }
            Invalidate();
         }
      }

      /// <summary>
      /// Enable items in the tools menu
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void toolsToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
      {
         // All four items are disabled on every opening so that state left from an earlier
         // selection never carries over; they are then re-enabled from the counts below.
         mnuToolsUnlinkLabels.Enabled = false;
         mnuToolsLinkLabels.Enabled = false;
         mnuToolsLinkMeasurements.Enabled = false;
         mnuToolsUnlinkMeasurements.Enabled = false;
         if (_SelectedObjects.Count > 0)
         {
            int imageCount = 0;
            int labelCount = 0;
            int measureCount = 0;
            foreach (ReportObjectBase ro in _SelectedObjects)
            {
               if (ro.GetType() == typeof(ReportImage))
                  imageCount++;
               if (ro.GetType() == typeof(ReportLabel))
                  labelCount++;
               if (ro.GetType() == typeof(ReportCephMeasurementsList))
                  measureCount++;
            }
            // Linking needs exactly one image. One image and two labels enables Link Labels and
            // Unlink Labels. Two images and one label enables only Unlink Labels.
            if (imageCount == 1 && labelCount > 0)
               mnuToolsLinkLabels.Enabled = true;
            if (imageCount == 1 && measureCount > 0)
               mnuToolsLinkMeasurements.Enabled = true;
            if (labelCount > 0)
               mnuToolsUnlinkLabels.Enabled = true;
            if (measureCount > 0)
               mnuToolsUnlinkMeasurements.Enabled = true;
         }
      }

      /// <summary>
      /// Imports each entry of the INI Layouts section as a Template element in the archive's
      /// template XML file. The current patient ID is blanked while loading and put back at the
      /// end, so layouts load with no patient set.
      /// </summary>
      private void mnuToolsImportINI_Click(object sender, EventArgs e)
      {
         // Get Current PatientID and reset it
         string pat = ReportSettings.Get().CurrentPatientID;
         ReportSettings.Get().CurrentPatientID = "";
         // Get list of reports already in report templates
         List<string> templateNames = new List<string>();
         string arch = ZalneDor.GetIniString("Environment", "archive");
         // The template file path is the INI archive folder plus a fixed file name.
         string template = arch + "\\VeltalorReportTemplates.xml";
         XmlDocument templateDoc = new XmlDocument();
         // An existing file supplies the Name of each Template under its root for the overwrite
         // check. Otherwise a new document with an empty Templates root is started, and it is
         // saved only if something is imported.
         if (File.Exists(template))
         {
            templateDoc = new XmlDocument();
            templateDoc.Load(template);
            XmlElement root = templateDoc.DocumentElement;
            XmlNodeList nodes = root.SelectNodes("Template");
            foreach (XmlNode node in nodes)
            {
               XmlAttribute nameA = node.Attributes["Name"];
               if (nameA != null)
                  templateNames.Add(nameA.Value);
            }
         }
         else
            templateDoc.AppendChild(templateDoc.CreateElement("Templates"));
         // ct counts imported layouts. If the user declines every overwrite and nothing is new,
         // the file is not written.
         int ct = 0;
         Dictionary<string, string> layouts = new Dictionary<string, string>();
         // Keys are the layout names; each value is handed to LoadOldLayout to build that layout's
         // pages.
         ZalneDor.GetIniSection("Layouts", out layouts);
         // The progress dialog advances one step per layout, whether it was imported or skipped.
         ProgressDialog pd = new ProgressDialog();
         pd.Min = 0;
         pd.Max = layouts.Keys.Count;
         pd.Value = 0;
         pd.Step = 1;
         pd.Text = "Importing Layouts...";
         pd.Show();
         foreach (string layout in layouts.Keys)
         {
            // The import runs on the UI thread, so DoEvents keeps the progress dialog painted and
            // input handled between layouts.
            Application.DoEvents();
            bool overwrite = false;
            foreach (string nm in templateNames)
            {
               // The name match ignores case: a layout "Ceph" counts as existing when the file
               // already holds "CEPH".
               if (nm.ToLower() == layout.ToLower())
               {
                  overwrite = true;
                  break;
               }
            }
            Application.DoEvents();
            // A new layout is imported without asking; an existing one only after the user answers
            // Yes. An overwritten name has its old Template element removed before the new one is
            // appended.
            if (!overwrite || MessageBox.Show("The layout " + layout + " already exists. Do you want to overwrite it?",
               "Overwrite existing layout?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
               List<ReportPage> pages = new List<ReportPage>();
               // Pages are rebuilt from the INI value; each page then writes its content into the
               // same new Template element.
               LoadOldLayout(layouts[layout], ref pages, "", "");
               // create new xml element 
               XmlElement n = templateDoc.CreateElement("Template");
               // write the pages to that element
               foreach (ReportPage page in pages)
               {
                  page.SaveToXml(ref n);
               }
               // Add the template name attribute
               XmlAttribute nameAttrib = templateDoc.CreateAttribute("Name");
               nameAttrib.Value = layout;
               n.Attributes.Append(nameAttrib);
               // Every old Template whose Name matches case-insensitively is removed, walking from
               // the last node to the first. Duplicates under one name all go, so only the new
               // element remains for it.
               if (overwrite)
               {
                  XmlNodeList olds = templateDoc.DocumentElement.SelectNodes("Template");
                  for (int i = olds.Count - 1; i >= 0; i--)
                  {
                     XmlAttribute oldName = olds[i].Attributes["Name"];
                     if (oldName != null && oldName.Value.ToLower() == layout.ToLower())
                        templateDoc.DocumentElement.RemoveChild(olds[i]);
                  }
               }
               // The new template is appended at the end of the root, after any remaining
               // templates.
               templateDoc.DocumentElement.AppendChild(n);
               Application.DoEvents();
               ct++;
            }
            pd.DoStep();
         }
         Application.DoEvents();
         if (ct > 0)
            templateDoc.Save(template);         
         pd.Close();
         // Puts back the patient ID that was blanked at the start of the import.
         ReportSettings.Get().CurrentPatientID = pat;
      }

      /// <summary>
      /// open necessary menus if needed
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void toolsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
      {
         //// Image List
         if (_ImageCache.Visible)
            mnuImageListShowHide.Text = "Hide";
         else
            mnuImageListShowHide.Text = "Show";
         // Hide option menus if viewing only
         if (LayoutMode.Mode != EditingMode.Layouts_2D)
         {
            // Outside Layouts_2D mode the Options item and its separator are hidden.
            optionsToolStripMenuItem.Visible = false;
            toolStripSeparator8.Visible = false;
         }
         mImgListMenuTimer = new Timer();
         mImgListMenuTimer.Interval = 100;
         mImgListMenuTimer.Tick += new EventHandler(mImgListMenuTimer_Tick);
      }

      /// <summary>
      /// Utilizes submenu generation "on demand to remove load before its needed (by delaying calculation)
      /// this is not really a preferred design, since it doesn't properly follow UI and OS specs, particularly
      /// as an ordinary user would expect better responsiveness
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mImgListMenuTimer_Tick(object sender, EventArgs e)
      {
         // Disabled first so the tick handler runs once per timer.
         mImgListMenuTimer.Enabled = false;
         // Once the fill submenu has items it is kept as it is on later openings and not rebuilt.
         if (mnuImagelistFill.DropDown.Items.Count != 0) return;
         mnuImagelistFill.DropDown = new ToolStripDropDown();
         // Timepoints come from the patient whose ID is the current report setting.
         Patient pat = Patient.GetPatient(ReportSettings.Get().CurrentPatientID);
         int ct = pat.Timepoints.Count;
         // One item per timepoint, labelled as name plus short date in brackets. Tag holds the
         // index i, which mnuFillImageListItem_Click turns into the file name pattern.
         for (int i = 0; i < ct; i++)
         {
            string nm = pat.GetTimepointNameAtIndex(i);
            DateTime dt = pat.GetTimepointDateAtIndex(i);
            string tpname = nm + " [" + dt.ToShortDateString() + "]";
            ToolStripMenuItem mnu = new ToolStripMenuItem(tpname);
            mnu.Tag = i;
            mnu.Click += new EventHandler(mnuFillImageListItem_Click);
            mnuImagelistFill.DropDown.Items.Add(mnu);
         }         
      }

      /// <summary>
      /// Returns the fill submenu's item collection; it stays empty until the timer tick has built
      /// the timepoint items.
      /// </summary>
      public ToolStripItemCollection GetTimepointFillMenuItems()
      {
         return this.mnuImagelistFill.DropDown.Items;
      }

      /// <summary>
      /// Show/hide the image list window
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mnuViewImageList_Click(object sender, EventArgs e)
      {
         // Toggles the cache, and if a holder dialog exists it is shown or hidden to match.
         _ImageCache.Visible = !_ImageCache.Visible;
         if (_ImageCacheHolderDialog != null)
         {
            if (_ImageCache.Visible)
               _ImageCacheHolderDialog.Show();
            else
               _ImageCacheHolderDialog.Hide();
         }
         Invalidate();
      }

      /// <summary>
      /// Show/hide the image list window
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mnuImageListShowHide_Click_1(object sender, EventArgs e)
      {
         // Toggles only the cache itself; the holder dialog, if any, is not touched.
         _ImageCache.Visible = !_ImageCache.Visible;         
         Invalidate();
      }

      private void mnuViewImgTitlesShowAll_Click(object sender, EventArgs e)
      {
         // Sets ShowTitle on every image object of every page.
         foreach (ReportPage pg in _ReportPages)
         {
            foreach (ReportImage img in pg.GetImageObjects())
            {
               img.ShowTitle = true;
            }
         }
         Invalidate();
      }

      private void mnuViewImgTitlesHideAll_Click(object sender, EventArgs e)
      {
         // Clears ShowTitle on every image object of every page.
         foreach (ReportPage pg in _ReportPages)
         {
            foreach (ReportImage img in pg.GetImageObjects())
            {
               img.ShowTitle = false;
            }
         }
         Invalidate();
      }

      private void mnuImgTitlesShowAll_Click(object sender, EventArgs e)
      {
         // This handler sets ShowBorder, not ShowTitle, on every image object of every page.
         foreach (ReportPage pg in _ReportPages)
         {
            foreach (ReportImage img in pg.GetImageObjects())
            {
               img.ShowBorder = true;
            }
         }
         Invalidate();
      }

      private void mnuImgTitlesHideAll_Click(object sender, EventArgs e)
      {
         // Clears ShowBorder on every image object of every page.
         foreach (ReportPage pg in _ReportPages)
         {
            foreach (ReportImage img in pg.GetImageObjects())
            {
               img.ShowBorder = false;
            }
         }
         Invalidate();
      }

      #region Image List

      /// <summary>
      /// open the imagelist menu if needed
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void imageListToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
      {
         if (_ImageCache.Visible)
            mnuImageListShowHide.Text = "Hide";
         else
            mnuImageListShowHide.Text = "Show";
         // A new 100 ms timer is started on each opening, so the timepoint submenu is built on the
         // first tick and opening the menu is not held up by the patient lookup.
         mImgListMenuTimer = new Timer();
         mImgListMenuTimer.Interval = 100;
         mImgListMenuTimer.Tick += new EventHandler(mImgListMenuTimer_Tick);
         mImgListMenuTimer.Enabled = true;
      }

      public void mnuFillImageListItem_Click(Object sender, EventArgs e)
      {
         // Only menu items carry the timepoint index in Tag, so any other sender is ignored.
         if (sender == null ||
             sender.GetType() != typeof(ToolStripMenuItem))
            return;
         // Image transfer is initialised before any file is added to the cache.
         InitImageTransfer();
         string dir = ZalneDor.GetIniString("Environment", "working");
         if (System.IO.Directory.Exists(dir))
         {
            ToolStripMenuItem mnu = (ToolStripMenuItem)sender;
            if (mnu.Tag != null)
            {
               int ct = (int)mnu.Tag;
               // Pattern is patient ID + two-digit timepoint index + ".I*". Patient "1234" with
               // index 3 gives "123403.I*", and index 12 gives "123412.I*".
               string fil = ReportSettings.Get().CurrentPatientID + (ct < 10 ? "0" : "") + ct.ToString() + ".I*";
               string[] files = System.IO.Directory.GetFiles(dir, fil, System.IO.SearchOption.TopDirectoryOnly);
               // The cache is made visible and painted before files are added, so images show up
               // one by one as they load.
               _ImageCache.Visible = true;
               Invalidate();
               Application.DoEvents();
               foreach (string f in files)
               {
                  // Verify its a good image file name
                  string fn = System.IO.Path.GetFileName(f);
                  string[] fp = fn.Split(".".ToCharArray());
                  // Keeps names with at most one dot and skips video files. "123403.I01" is added.
                  // "123403.I01.AVI" is skipped, and "123403.I01" is also skipped when
                  // "123403.I01.AVI" exists beside it.
                  if (fp.Length <= 2 &&
                      !System.IO.File.Exists(f + ".AVI")  &&
                      !f.ToUpper().EndsWith(".AVI"))
                  {
                     // Each file joins the current image set; only the cache's bounds are
                     // repainted after each add.
                     _ImageCache.AddImage(f, _ImageSetID);
                     _ImageCache.ScrollToBottom();
                     Invalidate(_ImageCache.GetBounds());
                     Application.DoEvents();
                  }
               }
            }
         }
         else
            MessageBox.Show("Unable to access working directory\n" + dir, "Folder Path Error");

      }

      private void mnuImageListFillTemplate_Click(object sender, EventArgs e)
      {
         // Hands the cached images to the report template fill.
         FillReportFromCache();
      }

      private void mnuImageListShowHide_Click(object sender, EventArgs e)
      {
         _ImageCache.Visible = !_ImageCache.Visible;
         Invalidate();
      }

      private void mnuImageListClear_Click(object sender, EventArgs e)
      {
         // Empties the image cache without a repaint here.
         _ImageCache.Clear();
      }

      /// <summary>
      /// Show/hide the page list window
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mnuViewPageList_Click(object sender, EventArgs e)
      {
         // Toggles the page list window and repaints.
         _PageListWindow.Visible = !_PageListWindow.Visible;
         Invalidate();
      }

      #endregion
      #region Design Menu
      #endregion
      #region Logo Menus

      private void logoObjectLayoutsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
      {

      }

      private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
      {
         // The options dialog gets this control as its parent and runs modally.
         OptionsDialog od = new OptionsDialog();
         od.SetParent(this);
         od.ShowDialog();
      }
      private void mnuGroups_DropDownOpening(object sender, EventArgs e)
      {
         // Group starts enabled only for two or more selected objects. Ungroup and Save As need
         // exactly one object whose Type string is "ReportLogoGroup".
         mnuGroupsGroup.Enabled = false;
         mnuGroupsUngroup.Enabled = false;
         mnuGroupsSaveAs.Enabled = false;
         if (_SelectedObjects.Count > 0)
         {
            if (_SelectedObjects.Count == 1)
            {
               if (_SelectedObjects[0].Type == "ReportLogoGroup")
               {
                  mnuGroupsUngroup.Enabled = true;
                  mnuGroupsSaveAs.Enabled = true;
                  return;
               }
            }
            else
               mnuGroupsGroup.Enabled = true;
         }
      }

      private void mnuGroupsGroup_Click(object sender, EventArgs e)
      {
         // All selected objects must share one page; the first object's page becomes the owner. A
         // mix of pages shows an error and changes nothing.
         if (_SelectedObjects.Count > 0)
         {
            int pgno = -1;
            ReportPage ownerPage = null;
            foreach (ReportObjectBase rb in _SelectedObjects)
            {
               if (pgno == -1)
               {
                  ownerPage = rb.Parent;
                  pgno = rb.Parent.PageNumber;
               }
               else if (rb.Parent.PageNumber != pgno)
               {
                  MessageBox.Show("Unable to group objects across multiple pages", "Objects not on same page",
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return;
               }
            }
            // group
            // determine total duimensions
            // X, Y, W, H
            float x = 999;
            float y = 999;
            float ym = -999;
            float xm = -999;
            // Bounding box of the selection. Objects at (10,20) size 30x40 and (50,5) size 10x10
            // give x=10, y=5, xm=60, ym=60, so the group sits at (10,5) with size 50x55.
            foreach (ReportObjectBase rb in _SelectedObjects)
            {
               x = Math.Min(rb.X, x);
               y = Math.Min(rb.Y, y);
               xm = Math.Max(rb.X + rb.Width, xm);
               ym = Math.Max(rb.Y + rb.Height, ym);
            }
            ReportObjectGroup rg = new ReportObjectGroup();
            // The group's page setup is sized to its own extent instead of the report page.
            PageSetupData psd = new PageSetupData();
            psd.PaperSizeIndex = -1;
            psd.PaperWidth = xm - x;
            psd.PaperHeight = ym - y;
            rg.PageSetup = psd;
            rg.X = x;
            rg.Y = y;
            rg.Width = xm - x;
            rg.Height = ym - y;
            // Each object is deselected, shifted to group-relative coordinates and moved from its
            // page into the group. In the example above, (50,5) becomes (40,0).
            foreach (ReportObjectBase rb in _SelectedObjects)
            {
               rb.Selected = false;
               rb.X -= x;
               rb.Y -= y;
               rg.AddChildObject(rb);
               rb.Parent.RemoveReportObject(rb);
            }
            // Determine page and add it to the current page
            ownerPage.AddReportObject(rg);
            // After grouping, the new group is the only selected object and the owner page is
            // marked dirty.
            _SelectedObjects.Clear();
            rg.Selected = true;
            _SelectedObjects.Add(rg);
            ownerPage.IsDirty = true;
         }
      }

      private void mnuGroupsUngroup_Click(object sender, EventArgs e)
      {
         // Ungroup runs only for a single selected object with Type "ReportLogoGroup", cast to
         // ReportObjectGroup.
         if (_SelectedObjects.Count == 1 && _SelectedObjects[0].Type == "ReportLogoGroup")
         {
            ((Imaging.Reports.ReportObjects.ReportObjectGroup)_SelectedObjects[0]).Ungroup();
         }
      }

      /// <summary>
      /// Saves a group to drawing format
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void mnuGroupsSaveAs_Click(object sender, EventArgs e)
      {
         // Save As requires the single selection to be exactly a ReportObjectGroup.
         if (_SelectedObjects.Count == 1 && _SelectedObjects[0].GetType() == typeof(ReportObjectGroup))
         {
            SaveLogoDialog sld = new SaveLogoDialog();
            if (sld.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
               string name = sld.GetSelectedName();
               // The layouts folder is created when missing; if that fails the message is shown
               // and nothing is saved.
               string foldr = ZalneDor.GetLayoutsFolder();
               try
               {
                  if (!Directory.Exists(foldr))
                     Directory.CreateDirectory(foldr);
               }
               catch (Exception ex)
               {
                  MessageBox.Show(ex.Message);
                  return;
               }
               // The file is the chosen name plus ".drg" in the layouts folder; XmlDocument.Save
               // replaces any file already there.
               string file = foldr + "\\" + name + ".drg";
               XmlDocument xd = new XmlDocument();
               // The root LogoTemplate carries the format Version written before the group's own
               // XML, then the Name. insertLogo_Click reads Version back to choose how to load.
               XmlElement rg = xd.CreateElement("LogoTemplate");
               XmlAttribute vers = xd.CreateAttribute("Version");
               vers.Value = TemplateFileFormat.Version.ToString();
               rg.Attributes.Append(vers);
               _SelectedObjects[0].SaveToXml(ref rg);
               XmlAttribute nm = xd.CreateAttribute("Name");
               nm.Value = name;
               rg.Attributes.Append(nm);
               xd.AppendChild(rg);
               xd.Save(file);
            }
         }
      }

      private void mnuGroupsInsert_DropDownOpening(object sender, EventArgs e)
      {
         // The Insert submenu is rebuilt on each opening from the .drg files, listed by file name
         // without extension in sorted order.
         string logos = ZalneDor.GetLayoutsFolder();
         if (Directory.Exists(logos))
         {
            string[] files = Directory.GetFiles(logos, "*.drg");
            List<string> groups = new List<string>();
            foreach (string s in files)
               groups.Add(Path.GetFileNameWithoutExtension(s));
            groups.Sort();
            mnuGroupsInsert.DropDown.Items.Clear();
            if (groups.Count > 0)
            {
               foreach (string s in groups)
               {
                  ToolStripMenuItem mnuSave = new ToolStripMenuItem(s);
                  mnuSave.Click += new EventHandler(insertLogo_Click);
                  mnuGroupsInsert.DropDown.Items.Add(mnuSave);
               }
            }
            else
               mnuGroupsInsert.DropDown.Items.Add("No Groups Defined");
         }

      }

      private void insertLogo_Click(object sender, EventArgs e)
      {
         // The target is the last selected page in page order, if any page is selected.
         ReportPage pg = null;
         foreach (ReportPage p in _ReportPages)
         {
            if (p.Selected)
               pg = p;
         }
         if (pg == null)
         {
            // determine current or first page on screen
            // because we allow mouse wheel scrolling we can just open the first page
            Rectangle rect = ClientRectangle;
            // With no selected page, the on-screen layout is rebuilt. wd is 9% of the width left
            // of the scrollbar and is used as the gap between pages. posy starts at the toolbar
            // bottom plus wd/6, less the vertical scroll offset.
            int wd = (int)((rect.Width - SCROLLBAR_WIDTH) * 0.09);
            // determine begining heights
            int posy = toolStrip.Bottom + wd / 6 - _VScrollOffset; // vertical scrollbar is visible only when needed(?), so this 
            // can be somewhat different; use empirical 20 unit offset (scrollbar size)
            // also layout may be offset because of scroll offset from top of screen
            int hh = (int)((this.ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification - wd * (float)2);
            foreach (ReportPage p in _ReportPages)
            {
               // if we're below half the mid point of the first page, break
               if (posy > toolStrip.Bottom)
               {
                  pg = p;
                  break;
               }
               // Advances posy past this page: its height in dots scaled by the ratio of hh to its
               // width in dots, plus the gap. The first page whose top lies below the toolbar is
               // chosen.
               posy += (int)(p.DPI * p.PageHeight * (hh / (p.DPI * p.PageWidth))) + wd;
            }
         }
         if (pg != null)
         {
            // The menu text is the file name without extension, so it maps straight back to the
            // .drg file.
            string nm = ((ToolStripMenuItem)sender).Text;
            string dir = ZalneDor.GetLayoutsFolder();
            string file = dir + "\\" + nm + ".drg";
            if (File.Exists(file))
            {
               XmlDocument xd = new XmlDocument();
               xd.Load(file);
               XmlElement root = xd.DocumentElement;
               // Version stays 0 when the attribute is missing or does not parse as an integer.
               int version = 0;
               XmlAttribute vers = root.Attributes["Version"];
               if (vers != null)
                  int.TryParse(vers.Value, out version);
               if (root != null)
               {
                  // A new group is loaded from the file's root element and added to the chosen
                  // page.
                  ReportObjectGroup rg = new ReportObjectGroup();
                  rg.LoadFromXml(root, version);
                  pg.AddReportObject(rg);
               }
            }
            else
            {
               string msg = "Unexpected Error, unable to locate " + file;
               MessageBox.Show(msg, "Error loading group",
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Error);
            }
            Invalidate();
            // Repaints and marks the template changed once a target page was found, even when the
            // file could not be found.
            TemplateChanged = true;
         }
      }

      #endregion
      #endregion
   }


   #region Legacy Support Code - used in layout conversion

   /// <summary>
   /// Holds one image slot from an old layout: the image name, an integer rectangle and the
   /// designated timepoint.
   /// </summary>
   class LoadLayoutImageInfo
   {
      public LoadLayoutImageInfo(string img, int x, int y, int w, int h)
      {
         Image = img;
         X = x;
         Y = y;
         W = w;
         H = h;
      }
      public LoadLayoutImageInfo(string img, int x, int y, int w, int h, string tp)
      {
         Image = img;
         X = x;
         Y = y;
         W = w;
         H = h;
         // Timepoint names match ignoring case; tp must not be null. "Initial" maps to Initial and
         // "$$$last" to Last. Any other text, such as "Mid", becomes Custom and is kept as given
         // in CustomTimepoint.
         switch (tp.ToLower())
         {
            case "initial":
               Timepoint = ReportObjectDesignatedTimepoint.Initial;
               break;
            case "progress":
               Timepoint = ReportObjectDesignatedTimepoint.Progress;
               break;
            case "final":
               Timepoint = ReportObjectDesignatedTimepoint.Final;
               break;
            case "$$$first":
               Timepoint = ReportObjectDesignatedTimepoint.First;
               break;
            case "$$$last":
               Timepoint = ReportObjectDesignatedTimepoint.Last;
               break;
            default:
               Timepoint = ReportObjectDesignatedTimepoint.Custom;
               CustomTimepoint = tp;
               break;
         }
      }
      public int X;
      public int Y;
      public int W;
      public int H;
      public string Image = "";
      public ReportObjectDesignatedTimepoint Timepoint;
      public string CustomTimepoint = "";
   }

   /// <summary>
   /// Holds one label from an old layout, with float position and size and the name, text, font,
   /// image and type strings as read.
   /// </summary>
   class LoadLayoutLabelInfo
   {
      public string Name { get; set; }
      public string Text { get; set; }
      public string Font { get; set; }
      public string Image { get; set; }
      public string Type { get; set; }
      public float X { get; set; }
      public float Y { get; set; }
      public float Width { get; set; }
      public float Height { get; set; }
   }

   /// <summary>
   /// Its Version (3) is written as the Version attribute of saved .drg files and read back when a
   /// group is inserted.
   /// </summary>
   public class TemplateFileFormat
   {
      static public int Version
      {
         get { return 3; }
      }
   }
   #endregion
}
