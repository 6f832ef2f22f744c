/*
 * Handles drops and key presses for the report editor. OnDragDrop maps the drop point into the
 * control, walks the pages in display order with the same layout arithmetic used to draw them, and
 * then takes one of two paths. If an object lies under the cursor, the topmost one gets new
 * content. Otherwise a new image, image cluster or label is built on the page under the cursor
 * from the image cache, a bitmap, files, a DIB or text. OnKeyDown nudges the selection, steps
 * slices in a single selected cluster, routes Ctrl shortcuts to the menu handlers and, with
 * OnKeyUp, shows a highlight only while Ctrl and Shift are held. Both paths work on the shared
 * _SelectedObjects, _ReportPages and TemplateChanged state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Imaging.Utility;

namespace Imaging.Reports
{
    public partial class ReportControl : UserControl
    {

        #region ************************   Drag and Drop functions     ***********************

        /// <summary>
        /// Both page loops below repeat the same y, wd and x0 arithmetic. A change to one must be
        /// made in the other too, or the hit test and the drop position will disagree.
        /// </summary>
        protected override void  OnDragDrop(DragEventArgs drgevent)
        {
            // DragEventArgs carries screen coordinates, so the point is converted to client
            // coordinates before it is compared with page offsets.
            Point pt = this.PointToClient(new Point(drgevent.X, drgevent.Y));
            // A 1x1 rectangle at the drop point serves as the hit area for SelectObjects, so only
            // objects covering that exact pixel count as hits.
            Rectangle r = new Rectangle(pt.X, pt.Y, 1, 1);
            List<ReportObjects.ReportObjectBase> oList;
            Size s;
            ReportObjects.ReportObjectBase obj = null;

            // The first page starts just under the toolbar and moves up as the view scrolls down.
            // DispMargin / 6 is integer division, so with a margin of 30 and a toolbar bottom of
            // 25 the page starts at 30 minus the scroll offset.
            int y = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;
            int x = DispMargin - _HScrollOffset;
            int wd;
            
            

            Rectangle cr = ClientRectangle;
            // Page width in pixels is the client width minus the scroll bar, scaled by
            // magnification, less a margin on each side. For example, a 1000 px client, a 17 px
            // scroll bar, magnification 1.0 and a margin of 20 give wd = 983 - 40 = 943.
            wd = (int)((cr.Width - SCROLLBAR_WIDTH) * _ViewMagnification - (DispMargin * 2));

            foreach (ReportObjects.ReportPage page in _ReportPages)
            {
                // Draw is called here only for the Size it returns, which the centering step
                // needs.
                s = page.Draw(null, new Point(DispMargin - _HScrollOffset, y), wd, false);

                // A page narrower than the viewport is shifted right by half the spare width. With
                // a 983 px viewport, an 800 px page and a margin of 20, x0 moves right by (983 -
                // 800 - 40) / 2 = 71.
                int x0 = x;
                // shift page to the center:
                if (s.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
                    x0 += ((this.ClientRectangle.Width - SCROLLBAR_WIDTH) - s.Width - (DispMargin * 2)) / 2;

                // Hit-tests the page at its drawn origin, so the result matches what the user
                // sees.
                oList = page.SelectObjects(r, new Point(x0, y), wd);
                foreach (ReportObjects.ReportObjectBase o in oList)
                {
                    // Keeps the object with the highest Z across all pages. Because the comparison
                    // is strict, on equal Z the first object found wins.
                    if (obj == null) obj = o;
                    else if (o.Z > obj.Z) 
                        obj = o;
                }
                // Moves y to the next page's top. The DPI factors cancel, so the step is wd scaled
                // by PageHeight / PageWidth, plus a margin: a page 8.5 wide and 11 high at wd 850
                // moves y by about 1100 + DispMargin.
                y += (int)(page.DPI * page.PageHeight * (wd / (page.DPI * page.PageWidth))) + DispMargin;
            }

            // An existing object keeps its position and size and only has its content replaced.
            if (obj != null)
            {// Selected an exsisting object, DnD has to work with it

                // The object is matched by its runtime type name, so a subclass with a different
                // name takes none of these branches.
                if (obj.GetType().Name == "ReportImage")
                {
                    // Cache data is used only for a single image: a divider or any image group
                    // falls through to the data-object formats.
                    if (_ImageCache.DraggedImage != null && !_ImageCache.DraggedImage.IsDivivider && _ImageCache.DraggedImage.ImageGroupCount == 0)
                    {
                        // The type entry is cleared before the new image and its slice marks, set
                        // id, size and DPI are copied from the cache.
                        Image clImg = _ImageCache.DraggedImage.Image;
                        ((ReportObjects.ReportImage)obj).MisarioImageType = null; // removes the lable
                        ((ReportObjects.ReportImage)obj).LoadedImage = clImg;
                        ((ReportObjects.ReportImage)obj).SliceMarks = _ImageCache.DraggedImage.SliceMarkRuler;
                        ((ReportObjects.ReportImage)obj).ImageSetID = _ImageCache.DraggedImage.ImageSetID;
                        ((ReportObjects.ReportImage)obj).OriginalImageSize = _ImageCache.DraggedImage.OriginalImageSize;
                        ((ReportObjects.ReportImage)obj).DpiX = _ImageCache.DraggedImage.DPI;
                        ((ReportObjects.ReportImage)obj).DpiY = _ImageCache.DraggedImage.DPI;
                        // When stamp images exist, the high-resolution path and DPI come from
                        // group entry 0.
                        if (_ImageCache.DraggedImage.HasStampImages)
                        {
                            ((ReportObjects.ReportImage)obj).HiResImagePath = _ImageCache.DraggedImage.GetGroupFullImagePath(0);
                            ((ReportObjects.ReportImage)obj).HiResImageDPI = _ImageCache.DraggedImage.GetGroupImageDPI(0);
                        }
                    }
                    else if (drgevent.Data.GetDataPresent(DataFormats.Bitmap))
                    {

                        // A plain bitmap replaces the image and clears the type entry and Draw11.
                        // The set id and DPI are left as they were.
                        Image _DraggedImage = (Bitmap)drgevent.Data.GetData(DataFormats.Bitmap);
                        ((ReportObjects.ReportImage)obj).MisarioImageType = null;
                        ((ReportObjects.ReportImage)obj).Draw11 = false;
                        ((ReportObjects.ReportImage)obj).LoadedImage = _DraggedImage;

                    }
                    else if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        // Only the first dropped file is used on this path, and only if it exists
                        // on disk.
                        string[] files = ((string[])drgevent.Data.GetData(DataFormats.FileDrop));
                        if (files.Length > 0 && System.IO.File.Exists(files[0]))
                            try
                            {
                                Image _DraggedImage = Image.FromFile(files[0]);
                                ((ReportObjects.ReportImage)obj).MisarioImageType = null;
                                ((ReportObjects.ReportImage)obj).Draw11 = false;
                                ((ReportObjects.ReportImage)obj).LoadedImage = _DraggedImage;
                            }
                            catch (OutOfMemoryException)
                            {
                                // Image.FromFile throws OutOfMemoryException for a file it cannot
                                // read as an image, so that case gets a message. Any other
                                // exception leaves the object unchanged without a message.
                                MessageBox.Show("Dragged object is not a valid image", "Bad Image Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            catch (Exception) { }
                    }
                }
                else if (obj.GetType().Name == "ReportImageCluster")
                {
                    // A cluster is refilled only from a grouped cache drag. Any other drop on a
                    // cluster changes nothing but still repaints.
                    if (_ImageCache.DraggedImage != null && _ImageCache.DraggedImage.ImageGroupCount > 0)
                    {
                        ((ReportObjects.ReportImageCluster)obj).ClearImageList();
                        ((ReportObjects.ReportImageCluster)obj).ImageSetID = _ImageCache.DraggedImage.ImageSetID;

                        // Each group entry z becomes one image numbered GroupFirstImageNumber + z,
                        // with its left, right and center annotations. With three entries starting
                        // at 40, the images are numbered 40, 41 and 42.
                        for (int z = 0; z < _ImageCache.DraggedImage.ImageGroupCount; z++)
                        {
                            ReportObjects.SliceAnnotationSet anno = new ReportObjects.SliceAnnotationSet(_ImageCache.DraggedImage.GetGroupImageLeftAnnotation(z), _ImageCache.DraggedImage.GetGroupImageRightAnnotation(z), _ImageCache.DraggedImage.GetGroupImageCenterAnnotation(z));
                            // With stamp images, each entry also records its full image path.
                            if (_ImageCache.DraggedImage.HasStampImages)
                            {
                                ((ReportObjects.ReportImageCluster)obj).AddImage(_ImageCache.DraggedImage.GetGroupImage(z), _ImageCache.DraggedImage.GetGroupFullImagePath(z),
                                                                                 _ImageCache.DraggedImage.GroupFirstImageNumber + z, anno);
                            }
                            else
                            {
                                ((ReportObjects.ReportImageCluster)obj).AddImage(_ImageCache.DraggedImage.GetGroupImage(z), _ImageCache.DraggedImage.GroupFirstImageNumber + z, anno);
                            }
                        }

                        ((ReportObjects.ReportImageCluster)obj).GroupNumber = _ImageCache.DraggedImage.GroupNumber;
                        // With stamp images the cluster takes the cache's LoResDpi. Otherwise it
                        // takes the dragged image's own DPI.
                        if (_ImageCache.DraggedImage.HasStampImages)
                        {
                            ((ReportObjects.ReportImageCluster)obj).DPI = _ImageCache.LoResDpi;
                        }
                        else
                        {
                            ((ReportObjects.ReportImageCluster)obj).DPI = _ImageCache.DraggedImage.DPI;
                        }
                    }
                }
                else if (obj.GetType().Name == "ReportLabel" && drgevent.Data.GetDataPresent(DataFormats.StringFormat))
                {
                    ((ReportObjects.ReportLabel)obj).Text = (string)drgevent.Data.GetData(DataFormats.StringFormat);
                }
                // Repaints so the replaced content is shown.
                Invalidate();
            }
            else
            {// nothing selected, bulid new object on the current page

                // Restarts at the first page's top so this pass reproduces the layout of the first
                // pass.
                y = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;

                foreach (ReportObjects.ReportPage page in _ReportPages)
                {
                    s = page.Draw(null, new Point(DispMargin - _HScrollOffset, y), wd, false);

                    int x0 = x;
                    // shift page to the center:
                    if (s.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
                        x0 += ((this.ClientRectangle.Width - SCROLLBAR_WIDTH) - s.Width - (DispMargin * 2)) / 2;

                    PointF dropPosOnPage;
                    // PointOnPage tells whether the client point falls on this page and gives the
                    // position in page coordinates. Only the first page that contains the point is
                    // used.
                    if (page.PointOnPage(pt, new Point(x0, y), wd, out dropPosOnPage))
                    {
                        // img gathers a plain image from a bitmap, a single file or a DIB. It is
                        // turned into a ReportImage after the format checks.
                        Image img = null;

                        // A drag from the image cache takes precedence over every data-object
                        // format.
                        if (_ImageCache.DraggedImage != null)
                        {
                            if (_ImageCache.DraggedImage.IsImageGroup)
                            {
                                // A new cluster starts at the drop point with a fixed 3 by 3 size,
                                // in the same units as the page position.
                                ReportObjects.ReportImageCluster cl = new ReportObjects.ReportImageCluster(_ImageCache.DraggedImage.ImageSetID);
                                cl.X = dropPosOnPage.X;
                                cl.Y = dropPosOnPage.Y;
                                cl.Width = 3.0f;
                                cl.Height = 3.0f;
                                for (int z = 0; z < _ImageCache.DraggedImage.ImageGroupCount; z++)
                                {
                                    ReportObjects.SliceAnnotationSet anno = new ReportObjects.SliceAnnotationSet(_ImageCache.DraggedImage.GetGroupImageLeftAnnotation(z), _ImageCache.DraggedImage.GetGroupImageRightAnnotation(z), _ImageCache.DraggedImage.GetGroupImageCenterAnnotation(z));
                                    if (_ImageCache.DraggedImage.HasStampImages)
                                    {
                                        cl.AddImage(_ImageCache.DraggedImage.GetGroupImage(z), _ImageCache.DraggedImage.GetGroupFullImagePath(z),
                                                    _ImageCache.DraggedImage.GroupFirstImageNumber + z, anno);
                                    }
                                    else
                                    {
                                        cl.AddImage(_ImageCache.DraggedImage.GetGroupImage(z), _ImageCache.DraggedImage.GroupFirstImageNumber + z, anno);
                                    }
                                }
                                if (_ImageCache.DraggedImage.HasStampImages)
                                {
                                    cl.DPI = _ImageCache.LoResDpi;
                                }
                                else
                                {
                                    cl.DPI = _ImageCache.DraggedImage.DPI;
                                }
                                cl.GroupNumber = _ImageCache.DraggedImage.GroupNumber;
                                page.AddReportObject(cl);
                                TemplateChanged = true;
                            }
                            else
                            {
                                ReportObjects.ReportImage img2 = new ReportObjects.ReportImage(_ImageCache.DraggedImage.ImageSetID);
                                img2.OriginalImageSize = _ImageCache.DraggedImage.OriginalImageSize;

                                // Looks for the descriptor entry matching the dragged image. If
                                // none matches, MisarioImageType stays unset.
                                ReportObjects.RalraRixTypeEntry veltalorType = new ReportObjects.RalraRixTypeEntry();
                                List<ImageDescriptorItem> descList = ImageDescriptors.GetDescriptorList();
                                for (int z = 0; z < descList.Count; z++)
                                {
                                    ImageDescriptorItem descItem = descList[z];
                                    if (descItem.Descriptor == _ImageCache.DraggedImage.ImageTypeDescriptor)
                                    {
                                        veltalorType.ImageDescriptor = descItem.Descriptor;
                                        veltalorType.ImageType = descItem.Type;
                                        veltalorType.ImageView = descItem.View;
                                        img2.MisarioImageType = veltalorType;
                                        break;
                                    }
                                }
                                // The new image gets the same fixed 3 by 3 size, plus the content,
                                // set id and DPI copied from the cache.
                                img2.X = dropPosOnPage.X;
                                img2.Y = dropPosOnPage.Y;
                                img2.Width = 3.0f;
                                img2.Height = 3.0f;
                                img2.LoadedImage = _ImageCache.DraggedImage.Image;
                                img2.SliceMarks = _ImageCache.DraggedImage.SliceMarkRuler;
                                img2.ImageSetID = _ImageCache.DraggedImage.ImageSetID;
                                img2.DpiX = _ImageCache.DraggedImage.DPI;
                                img2.DpiY = _ImageCache.DraggedImage.DPI;
                                // As in the replace path, stamp images supply the high-resolution
                                // path and DPI from group entry 0.
                                if (_ImageCache.DraggedImage.HasStampImages)
                                {
                                    img2.HiResImagePath = _ImageCache.DraggedImage.GetGroupFullImagePath(0);
                                    img2.HiResImageDPI = _ImageCache.DraggedImage.GetGroupImageDPI(0);
                                }
                                // A 3D type entry is attached only when the cache reports a type
                                // other than NO_TYPE.
                                if (_ImageCache.DraggedImage.Type != ReportObjects.Veltalor3DImageType.NO_TYPE)
                                {
                                    img2.Misario3DType = new ReportObjects.Veltalor3DImageTypeEntry(_ImageCache.DraggedImage.Type);
                                }
                                // Title and scale-label visibility start from the option defaults.
                                img2.ShowTitle = OptionsContainer.GetDefaultImageTitles();
                                img2.ShowScaleLabel = OptionsContainer.GetDefaultScaleLabels();
                                // Subscribes this control to the image's set-id mismatch event
                                // before the image joins the page.
                                img2.OnImageSetIdMismatch += new ReportObjects.ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                                page.AddReportObject(img2);
                                TemplateChanged = true;
                            }
                        }
                        else
                            if (drgevent.Data.GetDataPresent(DataFormats.Bitmap))
                        {

                            // A bitmap from the data object is held in img and placed after the
                            // format checks.
                            img = (Bitmap)drgevent.Data.GetData(DataFormats.Bitmap);

                        }
                        else
                                if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                        {
                            string[] files = ((string[])drgevent.Data.GetData(DataFormats.FileDrop));
                            // A single file becomes one ReportImage through img. Two or more files
                            // are handled as a cluster below.
                            if (files.Length == 1 && System.IO.File.Exists(files[0]))
                                try
                                {
                                    img = Image.FromFile(files[0]);
                                }
                                catch (OutOfMemoryException)
                                {
                                    MessageBox.Show("Dragged object is not a valid image", "Bad Image Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                catch (Exception) { }

                            // Every file must end in .bmp, .jpg, .png or .gif (case-insensitive),
                            // or no cluster is made. "a.PNG" with "b.jpg" passes, but "c.jpeg"
                            // ends in "jpeg" and rejects the whole drop.
                            if(files.Length > 1)
                            {
                                // check for extansions
                                bool img_exists = true;
                                foreach (string file in files)
                                {
                                    var ext = file.Substring(file.Length - 4, 4);
                                    switch (ext.ToLower())
                                    {
                                        case ".bmp":
                                            break;
                                        case ".jpg":
                                            break;
                                        case ".png":
                                            break;
                                        case ".gif":
                                            break;
                                        default:
                                            img_exists = false;
                                            break;
                                    }
                                }
                                if(img_exists)
                                {
                                    // The cluster has no set id and fills half of the page area
                                    // right of and below the drop point. Dropping at X 2.5 on a
                                    // page 8.5 wide gives a width of 3.
                                    ReportObjects.ReportImageCluster cluster = new ReportObjects.ReportImageCluster(Guid.Empty);
                                    cluster.X = dropPosOnPage.X;
                                    cluster.Y = dropPosOnPage.Y;
                                    cluster.Width = (page.PageWidth - dropPosOnPage.X) / 2;
                                    cluster.Height = (page.PageHeight - dropPosOnPage.Y) / 2;
                                    foreach (string file in files)
                                    {
                                        try
                                        {
                                            // A file that fails to load is reported and skipped.
                                            // The rest still join the cluster.
                                            var bitmap = (Bitmap)Image.FromFile(file);
                                            cluster.AddImage(bitmap, new ReportObjects.SliceAnnotationSet());
                                        }
                                        catch (Exception)
                                        {
                                            MessageBox.Show("Invalid image file: " + file, "Error Loading Image", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }
                                    page.AddReportObject(cluster);
                                    TemplateChanged = true;
                                }
                            }
                        }
                        else
                            if (drgevent.Data.GetDataPresent(DataFormats.Dib))
                        {
                            //
                            // Ok, check of getting the Dib was slich and I could not find any simple way to do this using the 
                            // the .NET 2.0 Framework methods.  So I wrote my own class to do all the ataching to unmanged memory
                            // and freeing it.
                            // 
                            object obj2 = drgevent.Data.GetData(DataFormats.Dib);
                            // DIB data arrives as a MemoryStream. Its bytes are copied into a
                            // CoTaskMem block because DibToBitmap.FromStream reads from a pointer.
                            System.IO.MemoryStream memStream = (System.IO.MemoryStream)obj2;
                            byte[] bArray = memStream.ToArray();
                            // Marshal.SizeOf of a byte is 1, so the block is exactly the array's
                            // length.
                            IntPtr unmanagedInfo = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(bArray[0]) * bArray.Length);
                            System.Runtime.InteropServices.Marshal.Copy(bArray, 0, unmanagedInfo, bArray.Length);
                            try
                            {
                                img = DibToBitmap.FromStream(unmanagedInfo);
                            }
                            finally
                            {
                                // The block is freed in finally, so it is released even when the
                                // conversion throws.
                                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(unmanagedInfo);
                            }

                        }
                        else
                            if (drgevent.Data.GetDataPresent(DataFormats.StringFormat))
                        {
                            // Text becomes a new label at the drop point, 3 wide and 0.5 high.
                            ReportObjects.ReportLabel l = new ReportObjects.ReportLabel((string)drgevent.Data.GetData(DataFormats.StringFormat), 14);

                            l.X = dropPosOnPage.X;
                            l.Y = dropPosOnPage.Y;
                            l.Width = 3.0f;
                            l.Height = 0.5f;
                            page.AddReportObject(l);
                            TemplateChanged = true;
                        }

                        // An image from a bitmap, a single file or a DIB becomes a ReportImage
                        // with an empty set id and no type entry, at the same fixed 3 by 3 size.
                        if (img != null)
                        {
                            ReportObjects.ReportImage img2 = new ReportObjects.ReportImage(Guid.Empty);
                            img2.X = dropPosOnPage.X;
                            img2.Y = dropPosOnPage.Y;
                            img2.Width = 3.0f;
                            img2.Height = 3.0f;
                            img2.LoadedImage = img;
                            img2.ShowTitle = OptionsContainer.GetDefaultImageTitles();
                            img2.ShowScaleLabel = OptionsContainer.GetDefaultScaleLabels();
                            img2.OnImageSetIdMismatch += new ReportObjects.ImageSetIdMismatch(Image_OnImageSetIdMismatch);
                            page.AddReportObject(img2);
                            TemplateChanged = true;

                        }
                        // Repaints and stops after the first page that contains the point. A drop
                        // outside every page adds nothing.
                        Invalidate();
                        break;
                    }
                    // Same page step as in the first pass, keeping the two layouts in step.
                    y += (int)(page.DPI * page.PageHeight * (wd / (page.DPI * page.PageWidth))) + DispMargin;
                }
            }
        }


        #endregion

        #region ************************  Keyboard functions     ***********************

        public void HandleKeyDown(KeyEventArgs e)
        {
        }

        // Hadling the _vScroll OnKeyDown event:

        private void _vScroll_KeyDown(object sender, KeyEventArgs e)
        {
            // Forwards key presses from the vertical scroll bar, so the shortcuts below still work
            // while the scroll bar has focus.
            OnKeyDown(e);
        }

        // No need to handle  PageUp and PageDown.  Done by _vScroll control on focus and handing the events to _vScroll_KeyDown

        protected override void OnKeyDown(KeyEventArgs e)
        {
            
            // Left or comma on a single cluster that holds images steps its first slice back
            // instead of moving it. This test must stay ahead of the move branch below, which
            // would otherwise catch the key.
            if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Oemcomma) && 
                _SelectedObjects.Count == 1 && _SelectedObjects[0].GetType() == typeof(ReportObjects.ReportImageCluster) &&  
                ((ReportObjects.ReportImageCluster)_SelectedObjects[0]).ImageList.Count > 0)
            {
                ((ReportObjects.ReportImageCluster)_SelectedObjects[0]).DecrementFirstSliceIndex();
                Invalidate();
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Oemcomma) && _SelectedObjects.Count > 0)
            {
                // Locked objects stay put. The others move 0.10 in page units per key press, and
                // auto-repeat moves them further.
                foreach (ReportObjects.ReportObjectBase o in _SelectedObjects)
                    if (!o.Locked)
                        o.X -= 0.10f;
                Invalidate();
                // TemplateChanged is set even when every selected object is locked.
                TemplateChanged = true;
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.Right || e.KeyCode == Keys.OemPeriod) && 
                    _SelectedObjects.Count == 1 && _SelectedObjects[0].GetType() == typeof(ReportObjects.ReportImageCluster) &&  
                    ((ReportObjects.ReportImageCluster)_SelectedObjects[0]).ImageList.Count > 0)
            {
                ((ReportObjects.ReportImageCluster)_SelectedObjects[0]).IncrementFirstSliceIndex();
                Invalidate();
                e.Handled = true;
            }
            else if ((e.KeyCode == Keys.Right || e.KeyCode == Keys.OemPeriod) && _SelectedObjects.Count > 0)
            {
                foreach (ReportObjects.ReportObjectBase o in _SelectedObjects)
                    if (!o.Locked)
                        o.X += 0.10f;
                Invalidate();
                TemplateChanged = true;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up && _SelectedObjects.Count > 0)
            {
                // Up and Down have no slice meaning, so they always move the unlocked selection by
                // 0.10.
                foreach (ReportObjects.ReportObjectBase o in _SelectedObjects)
                    if (!o.Locked)
                        o.Y -= 0.10f;
                Invalidate();
                TemplateChanged = true;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Down && _SelectedObjects.Count > 0)
            {
                foreach (ReportObjects.ReportObjectBase o in _SelectedObjects)
                    if (!o.Locked)
                        o.Y += 0.10f;
                Invalidate();
                TemplateChanged = true;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.C && e.Modifiers == (Keys.Control)) // Ctrl + C
            {
                if (_SelectedObjects.Count > 0)
                    mnuEditCopy_Click(null, null);

            }
            else if (e.KeyCode == Keys.X && e.Modifiers == (Keys.Control))  // Ctrl + X
            {
                if (_SelectedObjects.Count > 0)
                    mnuEditCut_Click(null, null);

            }
            else if (e.KeyCode == Keys.V && e.Modifiers == (Keys.Control))
            {

                // Ctrl+V pastes at most once per second, and only when the clipboard holds the
                // "MisarioReportObjects" format.
                DateTime dt = DateTime.Now;
                TimeSpan ts = dt - _LastPasteCommand;
                if (ts.TotalSeconds >= 1 && Clipboard.ContainsData("MisarioReportObjects"))  // Ctrl + V
                    mnuEditPaste_Click(null, null);
                // The time is stored on every Ctrl+V, including ignored ones, so a held key keeps
                // blocking itself. With presses at 0.0 s, 0.6 s and 1.8 s, the 0.6 press is
                // ignored and restarts the wait, and the 1.8 press pastes.
                _LastPasteCommand = DateTime.Now;

            }
            else if (e.KeyCode == Keys.G && e.Modifiers == (Keys.Control)) // Ctrl + G
            {
                mnuViewPageList_Click(null, null);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.I && e.Modifiers == (Keys.Control)) // Ctrl + I
            {
                mnuViewImageList_Click(null, null);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Delete) // Delete
            {
                // Delete is passed on even with an empty selection, and the menu handler deals
                // with that case.
                mnuEditDelete_Click(null, null);
                e.Handled = true;
            }
            else if (((e.KeyCode == Keys.ShiftKey && (ModifierKeys & Keys.Control) != 0) ||
                      (e.KeyCode == Keys.ControlKey && (ModifierKeys & Keys.Shift) != 0)) && 
                    _SelectedObjects.Count == 1 && _SelectedObjects[0].GetType() == typeof(ReportObjects.ReportImage) &&
                    ((ReportObjects.ReportImage)_SelectedObjects[0]).HasCephData)
            {

                ((ReportObjects.ReportImage)_SelectedObjects[0]).HilightCephMeasurements = true;
                Invalidate();

            }
            else if (e.KeyCode == Keys.Z && e.Modifiers == (Keys.Control)) // Ctrl + Z
            {
                mnuEditUndo_Click(null, null);

            }
            else if (e.KeyCode == Keys.Y && e.Modifiers == (Keys.Control)) // Ctrl + Y
            {
                mnuEditRedo_Click(null, null);

            }           
            // The base call always runs, so KeyDown subscribers see every key, handled or not.
            base.OnKeyDown(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData); 
             
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Releasing either key clears the highlight on the same single-image selection that
            // set it.
            if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey)
                if (_SelectedObjects.Count == 1 && _SelectedObjects[0].GetType() == typeof(ReportObjects.ReportImage) &&
                    ((ReportObjects.ReportImage)_SelectedObjects[0]).HasCephData)
                {

                    ((ReportObjects.ReportImage)_SelectedObjects[0]).HilightCephMeasurements = false;
                    Invalidate();

                }
            base.OnKeyUp(e);
        }

        #endregion

        #region ************************   Window Message Processing  ***********************


        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        #endregion

        private void LoadOldLayout(string layoutData, string specificLayoutSection, string layoutName)
        {
            // Passes the control's own page list by ref, so the overload can replace _ReportPages.
            LoadOldLayout(layoutData, ref _ReportPages, specificLayoutSection, layoutName);
        }
    }
}
