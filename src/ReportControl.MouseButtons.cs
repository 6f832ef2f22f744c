/*
 * Turns left and right mouse clicks and double-clicks on the report surface into editing actions:
 * placing new items, selecting objects, starting resizes and drags, rubber-band selection,
 * dragging measurements inside an image, and context menus. Each handler rebuilds the page layout
 * from the toolbar downward, using the same top, left, width and centering arithmetic, so that a
 * screen point maps to the same page that was drawn. Among the objects under the pointer, the one
 * with the highest Z wins. OnMouseDown sets shared state (_DragPoint, _Resizing,
 * _DraggingSelected, _DraggedMeasurementID, _Shifting11Image, the _DragRect markup and
 * _SelectedObjects), and OnMouseUp clears or completes it, so the two must stay paired.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Leadtools;
using Leadtools.Drawing;
using Imaging.Ceph;

using DWPoint = System.Windows.Point;
using DWRect = System.Windows.Rect;
using Imaging.Reports.ReportObjects;
using Imaging.Utility;

namespace Imaging.Reports
{
    public partial class ReportControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// On a left press this chooses one of several actions. It continues a resize whose target
        /// is already set, places a pending new item, starts a rubber-band selection over empty
        /// space, starts a shift move of a single selected image, starts dragging the selection, or
        /// records a measurement hit inside a selected image.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // While the enhance dialog is visible, presses on the report are ignored completely
            // and no state changes.
            if (_EnhanceDlg != null && _EnhanceDlg.Visible)
                return;

            // The overlay windows get the press first. When one reports that it handled the point,
            // the report does nothing more.
            if (_ImageCache.Visible && _ImageCache.OnMouseDown(e.Location))
                return;

            if (_PageListWindow.Visible && _PageListWindow.OnMouseDown(e.Location))
                return;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The layout origin sits just below the toolbar and moves with the scroll offsets.
                // For example, with toolStrip.Bottom 30, DispMargin 36 and _VScrollOffset 100, top
                // = 30 + 6 - 100 = -64.
                int top = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;
                int left = DispMargin - _HScrollOffset;

                // The page width in pixels is the usable client width scaled by magnification,
                // minus a margin on each side. For example, (1000 - 20) * 1.5 - 2 * 40 = 1390.
                // Every handler repeats this formula so that hit tests match the painted layout.
                int maxWidth = (int)((this.ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification - DispMargin * 2);

                // Cleared first so that a flag left over from an earlier press cannot carry into
                // this one. The branches below set it again only when a drag really starts.
                _DraggingSelected = false;

                // A non-null _ResizeTarget means a resize handle was already chosen before the
                // press. An undo snapshot of the target is taken before any change to it.
                if (_ResizeTarget != null)
                {
                    _DragPoint = new System.Drawing.Point(e.Location.X, e.Location.Y);
                    _Resizing = true;
                    _UndoRedoManager.TakeSnapshot(_ResizeTarget);
                }
                else
                {
                    // In add-item mode the press only places the pending item. The mode is cleared
                    // whether or not a page was hit, so each placement needs a new request.
                    if (_AddItemMode != ReportCursorType.None)
                    {
                        ReportPage found = null;
                        System.Drawing.PointF pt = System.Drawing.PointF.Empty;

                        // Get the current page of the object(s).
                        foreach (ReportPage rp in _ReportPages)
                        {
                            // Draw is called with a null first argument and false only to get the
                            // page's size at this position and width. The size decides the 2D
                            // centering below.
                            System.Drawing.Size sz = rp.Draw(null, new System.Drawing.Point(DispMargin - _HScrollOffset, top), maxWidth, false);

                            int curLeft = left;
                            if (LayoutMode.Mode == EditingMode.Layouts_2D)
                            {
                                // In 2D layout mode, as in OnPaint, a page narrower than the usable
                                // client width is centered. For example, with client width 1000, SCROLLBAR_WIDTH
                                // 20, sz.Width 600 and DispMargin 40, left moves right by (980 -
                                // 600 - 80) / 2 = 150. The same offset must be applied everywhere
                                // a point is mapped to a page, or clicks miss what is drawn.
                                if (sz.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
                                { curLeft += (this.ClientRectangle.Width - SCROLLBAR_WIDTH - sz.Width - DispMargin * 2) / 2; }
                            }

                            // The first page that contains the pointer wins. pt then holds the
                            // point in that page's coordinates, which is where the item is
                            // inserted.
                            if (rp.PointOnPage(e.Location, new System.Drawing.Point(curLeft, top), maxWidth, out pt))
                            {
                                found = rp;
                                break;
                            }

                            // The next page starts one scaled page height lower. DPI cancels out,
                            // so the height is PageHeight / PageWidth * maxWidth; for example, an
                            // 8.5 by 11 page at maxWidth 850 adds 1100 plus DispMargin.
                            top += (int)(rp.DPI * rp.PageHeight * ((float)maxWidth / (rp.DPI * rp.PageWidth))) + DispMargin;
                        }

                        if (found != null)
                        {
                            // After insertion the control enters the same resizing state that a
                            // resize handle gives, anchored at the press point. OnMouseUp clears
                            // it and resets the cursor.
                            InsertObjectOnPage(found, pt);

                            _DragPoint = new System.Drawing.Point(e.Location.X, e.Location.Y);
                            _Resizing = true;
                        }
                        else
                        {
                            // A press outside every page cancels the pending item and restores the
                            // normal cursor.
                            this.Cursor = System.Windows.Forms.Cursors.Default;
                            _AddItemCursor = null;
                        }

                        _AddItemMode = ReportCursorType.None;
                        return;
                    }

                    // al gathers the objects under a 1x1 rectangle at the pointer from every page,
                    // in page order and then in the order SelectObjects returns them.
                    ArrayList al = new ArrayList();
                    Rectangle ptr = new Rectangle(e.X, e.Y, 1, 1);

                    // pageLoc keeps the page-relative point for the last page that contains the
                    // pointer. It stays Empty when the pointer is on no page.
                    System.Drawing.PointF pageLoc = PointF.Empty;
                    foreach (ReportPage rp in _ReportPages)
                    {
                        System.Drawing.Size sz = rp.Draw(null, new System.Drawing.Point(DispMargin - _HScrollOffset, top), maxWidth, false);

                        int curLeft = left;
                        if (LayoutMode.Mode == EditingMode.Layouts_2D)
                        {
                             if (sz.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
                            { curLeft += (this.ClientRectangle.Width - SCROLLBAR_WIDTH - sz.Width - DispMargin * 2) / 2; }
                        }

                        List<ReportObjectBase> objList = rp.SelectObjects(ptr, new System.Drawing.Point(curLeft, top), maxWidth);
                        foreach (ReportObjectBase obj in objList)
                            al.Add(obj);

                        System.Drawing.PointF ptOnPage;
                        if (rp.PointOnPage(e.Location, new System.Drawing.Point(curLeft, top), maxWidth, out ptOnPage))
                        {
                            pageLoc = ptOnPage;
                        }

                        // The next page starts below this page's measured height plus one margin,
                        // mirroring the layout used for painting.
                        top += sz.Height + DispMargin;
                    }

                    // A press on empty space clears the selection and opens a rubber-band
                    // rectangle. OnMouseUp closes it with StopMarkup when the selection is still
                    // empty.
                    if (al.Count == 0)
                    {
                        foreach (ReportObjectBase rb in _SelectedObjects)
                            rb.Selected = false;

                        _SelectedObjects.Clear();
                        _DragRect.StartMarkup(e.X, e.Y);
                    }
                    else
                    {
                        // The test needs Shift alone with exactly one selected object. For an
                        // image or image cluster this enters shift mode with a hand cursor and
                        // returns before the selection changes or a repaint is requested.
                        if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift && _SelectedObjects.Count == 1)
                        {
                            if (_SelectedObjects[0].GetType().Name == "ReportImage" || _SelectedObjects[0].GetType().Name == "ReportImageCluster")
                            {
                                _DragPoint = new System.Drawing.Point(e.Location.X, e.Location.Y);
                                _Shifting11Image = true;
                                this.Cursor = System.Windows.Forms.Cursors.Hand;
                                return;
                            }
                        }

                        // For a single selected ReportImage under the pointer, _DraggingSelected
                        // briefly means "a measurement was hit". The page point offset by the
                        // image's X and Y is asked for a measurement id, and -1 means none. That
                        // routes control to the measurement branch below.
                        if (_SelectedObjects.Count == 1 && al.Contains(_SelectedObjects[0]) && _SelectedObjects[0].GetType() == typeof(ReportImage))
                            _DraggingSelected = ((ReportImage)_SelectedObjects[0]).GetCephMeasurementIdAtPoint(new PointF(pageLoc.X + _SelectedObjects[0].X, pageLoc.Y + _SelectedObjects[0].Y)) != -1;

                        // No measurement was hit, so this is a normal selection press. It ends
                        // with the selection being dragged.
                        if (!_DraggingSelected)
                        {
                            // Only Control held alone adds to the selection. Any other modifier
                            // combination replaces it.
                            bool appendToSelection = (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control);

                            if (!appendToSelection)
                            {
                                foreach (ReportObjectBase rb in _SelectedObjects)
                                    rb.Selected = false;

                                _SelectedObjects.Clear();
                            }

                            // The topmost object is the one with the highest Z. Ties keep the
                            // earlier entry in al; for example, Z values 2, 5 and 5 pick the first
                            // object with Z 5.
                            ReportObjectBase maxObj = (ReportObjectBase)(al[0]);
                            for (int loop = 1; loop < al.Count; loop++)
                            {
                                if (((ReportObjectBase)(al[loop])).Z > maxObj.Z)
                                    maxObj = (ReportObjectBase)(al[loop]);
                            }

                            // Prevents a duplicate entry when Control-clicking an object that is
                            // already selected.
                            if (!_SelectedObjects.Contains(maxObj))
                            {
                                _SelectedObjects.Add(maxObj);
                                maxObj.Selected = true;
                            }

                            // A plain click sets the lock button from the clicked object alone.
                            // When appending, the button is checked if any selected object is
                            // locked.
                            if (!appendToSelection)
                            {
                                if (maxObj.Locked)
                                    toolBtnLock.Checked = true;
                                else
                                    toolBtnLock.Checked = false;
                            }
                            else
                            {
                                bool locked = false;
                                foreach (ReportObjectBase ob in _SelectedObjects)
                                {
                                    if (ob.Locked)
                                    {
                                        locked = true;
                                        break;
                                    }
                                }

                                if (locked)
                                    toolBtnLock.Checked = true;
                                else
                                    toolBtnLock.Checked = false;
                            }

                            _DraggingSelected = true;
                            _DragPoint = new System.Drawing.Point(e.Location.X, e.Location.Y);

                            // An undo snapshot of the selection is taken only when the lock button
                            // is unchecked.
                            if (!toolBtnLock.Checked)
                                _UndoRedoManager.TakeSnapshot(_SelectedObjects);
                        }
                        else if (_SelectedObjects.Count == 1 && _SelectedObjects[0].GetType() == typeof(ReportImage))
                        {
                            // check if hit any measurement
                            System.Drawing.PointF ptLoc = new PointF(pageLoc.X + _SelectedObjects[0].X, pageLoc.Y + _SelectedObjects[0].Y);

                            // Stores which measurement is being dragged. The value goes back to -1
                            // on every release. _DraggingSelected is cleared so that the image
                            // itself is not treated as dragged.
                            _DraggedMeasurementID = ((ReportImage)_SelectedObjects[0]).GetCephMeasurementIdAtPoint(ptLoc);
                            _DraggingSelected = false;

                            _DragPoint = new System.Drawing.Point(e.Location.X, e.Location.Y);
                        }
                    }
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// On a left double-click, the topmost object under the pointer becomes the only selection
        /// and its properties are opened. A double-click on empty space leaves the selection as it
        /// was.
        /// </summary>
        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if (_EnhanceDlg != null && _EnhanceDlg.Visible)
                return;

            // The image cache gets the point through its OnMouseDown handler and the page list
            // through MouseDoubleClicked. A true result from either ends handling here.
            if (_ImageCache.Visible && _ImageCache.OnMouseDown(e.Location))
                return;

            if (_PageListWindow.Visible && _PageListWindow.MouseDoubleClicked(e.Location))
                return;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                ArrayList al = new ArrayList();
                Rectangle ptr = new Rectangle(e.X, e.Y, 1, 1);

                int top = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;
                int left = DispMargin - _HScrollOffset;

                int maxWidth = (int)((this.ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification - DispMargin * 2);

                foreach (ReportPage rp in _ReportPages)
                {
                    System.Drawing.Size sz = rp.Draw(null, new System.Drawing.Point(DispMargin - _HScrollOffset, top), maxWidth, false);

                    int curLeft = left;
                    if (LayoutMode.Mode == EditingMode.Layouts_2D)
                    {
                        if (sz.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
                        { curLeft += (this.ClientRectangle.Width - SCROLLBAR_WIDTH - sz.Width - DispMargin * 2) / 2; }
                    }

                    List<ReportObjectBase> objList = rp.SelectObjects(ptr, new System.Drawing.Point(curLeft, top), maxWidth);

                    foreach (ReportObjectBase obj in objList)
                        al.Add(obj);

                    top += sz.Height + DispMargin;
                }

                // Nothing happens when no object is under the pointer. Selection and repaint occur
                // only when at least one object is hit.
                if (al.Count > 0)
                {
                    foreach (ReportObjectBase rb in _SelectedObjects)
                        rb.Selected = false;

                    _SelectedObjects.Clear();

                    ReportObjectBase maxObj = (ReportObjectBase)(al[0]);
                    for (int loop = 1; loop < al.Count; loop++)
                    {
                        if (((ReportObjectBase)(al[loop])).Z > maxObj.Z)
                            maxObj = (ReportObjectBase)(al[loop]);
                    }

                    _SelectedObjects.Add(maxObj);
                    maxObj.Selected = true;

                    this.Invalidate();

                    // The casts to object make this a reference comparison. Properties are not
                    // reopened for an object the property dialog already targets.
                    if ((object)PropDialogManager.TargetObject != (object)maxObj)
                        maxObj.ShowProperties();
                }
            }
        }

        /// <summary>
        /// Ends whatever the matching press started. It completes a rubber-band selection, selects
        /// a page when the band caught nothing, and on a right click shows an object or page
        /// context menu.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // These fields are reset before the early returns below. A release handled by an
            // overlay therefore still ends the offset fetch and any measurement drag.
            mFetchedOffset = false;
            _DraggedMeasurementID = -1; // clear flag for dragging measurement

            if (_EnhanceDlg != null && _EnhanceDlg.Visible)
                return;

            if (_ImageCache.Visible && _ImageCache.OnMouseUp(e.Location))
                return;

            if (_PageListWindow.Visible && _PageListWindow.OnMouseUp(e.Location))
                return;

            // Page selection is cleared on every release that reaches this point. Only the empty
            // rubber-band case below sets it again.
            foreach (ReportPage rp in _ReportPages)
                rp.Selected = false;

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (_Shifting11Image)
                {
                    _Shifting11Image = false;
                    this.Cursor = System.Windows.Forms.Cursors.Arrow;
                }

                _DraggingSelected = false;

                // Ends a resize, including one started by placing a new item. The cursor and
                // add-item cursor go back to their defaults.
                if (_Resizing)
                {
                    _Resizing = false;
                    _ResizeTarget = null;
                    _ResizeDirection = DragDirection.None;
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    _AddItemCursor = null;
                }
                else if (_SelectedObjects.Count == 0)
                {
                    _DragRect.StopMarkup(e.X, e.Y);
                    Rectangle selectedRect = _DragRect.MarkupRect;

                    int top = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;
                    int left = DispMargin - _HScrollOffset;

                    int maxWidth = (int)((this.ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification - DispMargin * 2);

                    foreach (ReportPage rp in _ReportPages)
                    {
                        System.Drawing.Size sz = rp.Draw(null, new System.Drawing.Point(DispMargin - _HScrollOffset, top), maxWidth, false);

                        int curLeft = left;
                        if (LayoutMode.Mode == EditingMode.Layouts_2D)
                        {
                            if (sz.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
                            { curLeft += (this.ClientRectangle.Width - SCROLLBAR_WIDTH - sz.Width - DispMargin * 2) / 2; }
                        }

                        List<ReportObjectBase> objList = rp.SelectObjects(selectedRect, new System.Drawing.Point(curLeft, top), maxWidth);

                        foreach (ReportObjectBase obj in objList)
                        {
                            obj.Selected = true;
                            _SelectedObjects.Add(obj);
                        }

                        top += sz.Height + DispMargin;
                    }

                    // When the band selected nothing, the layout walk starts again from the top,
                    // and the page under the release point is marked as selected.
                    if (_SelectedObjects.Count == 0)
                    {
                        top = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;

                        foreach (ReportPage rp in _ReportPages)
                        {
                            System.Drawing.Size sz = rp.Draw(null, new System.Drawing.Point(DispMargin - _HScrollOffset, top), maxWidth, false);

                            int curLeft = left;
                            if (LayoutMode.Mode == EditingMode.Layouts_2D)
                            {
                                if (sz.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
                                { curLeft += (this.ClientRectangle.Width - SCROLLBAR_WIDTH - sz.Width - DispMargin * 2) / 2; }
                            }

                            rp.Selected = false;

                            if (rp.PointOnPage(e.Location, new System.Drawing.Point(curLeft, top), maxWidth))
                                rp.Selected = true;

                            top += (int)(rp.DPI * rp.PageHeight * ((float)maxWidth / (rp.DPI * rp.PageWidth))) + DispMargin;
                        }
                    }
                    else
                    {
                        // After a band selection, the lock button is checked if any newly selected
                        // object is locked.
                        bool locked = false;
                        foreach (ReportObjectBase obj in _SelectedObjects)
                        {
                            if (obj.Locked)
                            {
                                locked = true;
                                break;
                            }
                        }

                        if (locked)
                            toolBtnLock.Checked = true;
                        else
                            toolBtnLock.Checked = false;
                    }
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // On a right click, the topmost object under the pointer becomes the only
                // selection and shows its own menu. Failing that, a click on a page shows the page
                // menu.
                ArrayList al = new ArrayList();
                ReportPage found = null;
                Rectangle ptr = new Rectangle(e.X, e.Y, 1, 1);

                int top = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;
                int left = DispMargin - _HScrollOffset;

                int maxWidth = (int)((this.ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification - DispMargin * 2);

                foreach (ReportPage rp in _ReportPages)
                {
                    System.Drawing.Size sz = rp.Draw(null, new System.Drawing.Point(DispMargin - _HScrollOffset, top), maxWidth, false);

                    int curLeft = left;
                    if (LayoutMode.Mode == EditingMode.Layouts_2D)
                    {
                        if (sz.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
                        { curLeft += (this.ClientRectangle.Width - SCROLLBAR_WIDTH - sz.Width - DispMargin * 2) / 2; }
                    }

                    // The loop does not break, so found ends up as the last page in order that
                    // contains the point.
                    if (rp.PointOnPage(e.Location, new System.Drawing.Point(curLeft, top), maxWidth))
                        found = rp;

                    List<ReportObjectBase> objList = rp.SelectObjects(ptr, new System.Drawing.Point(curLeft, top), maxWidth);
                    foreach (ReportObjectBase obj in objList)
                        al.Add(obj);

                    top += sz.Height + DispMargin;
                }

                if (al.Count > 0)
                {
                    foreach (ReportObjectBase rb in _SelectedObjects)
                        rb.Selected = false;

                    _SelectedObjects.Clear();

                    ReportObjectBase maxObj = (ReportObjectBase)(al[0]);
                    for (int loop = 1; loop < al.Count; loop++)
                    {
                        if (((ReportObjectBase)(al[loop])).Z > maxObj.Z)
                            maxObj = (ReportObjectBase)(al[loop]);
                    }

                    _SelectedObjects.Add(maxObj);
                    maxObj.Selected = true;

                    this.Invalidate();

                    // The object builds its menu using the unit setting of its parent page. A null
                    // result means no menu is shown.
                    System.Windows.Forms.ContextMenu cm = maxObj.GetContextMenu(maxObj.Parent.GetPageSettings().Units);

                    if (cm != null)
                        cm.Show(this, e.Location);
                }
                else if (found != null)
                {
                    // The page menu is rebuilt on each right click. Each item carries a Tag that
                    // PageContextMenuItem_Click uses to route the command.
                    System.Windows.Forms.ContextMenu cm = new System.Windows.Forms.ContextMenu();

                    System.Windows.Forms.MenuItem cmi = new System.Windows.Forms.MenuItem("Background Color...");
                    cmi.Tag = "BGColor";
                    cmi.Click += new EventHandler(PageContextMenuItem_Click);
                    cm.MenuItems.Add(cmi);
                    cm.MenuItems.Add("-");

                    cmi = new System.Windows.Forms.MenuItem("Paste");
                    cmi.Tag = "Paste";
                    cmi.Click += new EventHandler(PageContextMenuItem_Click);
                    // Paste is enabled only when the clipboard holds data in this named format.
                    if (System.Windows.Forms.Clipboard.ContainsData("BradeFen"))
                        cmi.Enabled = true;
                    else
                        cmi.Enabled = false;
                    cm.MenuItems.Add(cmi);

                    cm.MenuItems.Add("-");

                    cmi = new System.Windows.Forms.MenuItem("Add Label");
                    cmi.Tag = "AddLabel";
                    cmi.Click += new EventHandler(PageContextMenuItem_Click);
                    cm.MenuItems.Add(cmi);

                    cmi = new System.Windows.Forms.MenuItem("Add Image");
                    cmi.Tag = "AddImage";
                    cmi.Click += new EventHandler(PageContextMenuItem_Click);
                    cm.MenuItems.Add(cmi);

                    cmi = new System.Windows.Forms.MenuItem("Add Image Group");
                    cmi.Tag = "AddImageGroup";
                    cmi.Click += new EventHandler(PageContextMenuItem_Click);
                    cm.MenuItems.Add(cmi);

                    cm.MenuItems.Add("-");

                    cmi = new System.Windows.Forms.MenuItem("Page Setup...");
                    cmi.Tag = "PageSetup";
                    cmi.Click += new EventHandler(PageContextMenuItem_Click);
                    cm.MenuItems.Add(cmi);

                    cm.Show(this, e.Location);
                }
            }

            // Every release repaints the control, including right and middle button releases.
            this.Invalidate();
        }

        /// <summary>
        /// Routes a page menu command to the matching toolbar or menu handler by its Tag string,
        /// passing null for the sender and arguments. Unknown tags do nothing. The sender must be a
        /// MenuItem with a non-null Tag, or the cast or ToString call throws.
        /// </summary>
        void PageContextMenuItem_Click(object sender, EventArgs e)
        {
            switch (((MenuItem)sender).Tag.ToString())
            {
                case "BGColor":
                    this.mnuFormatBGColor_Click(null,null);
                    break;
                case "AddLabel":
                    this.toolBtnAddLabel_Click(null, null);
                    break;
                case "AddImage":
                    this.toolBtnAddImage_Click(null, null);
                    break;
                case "AddImageGroup":
                    this.toolBtnAddCluster_Click(null, null);
                    break;
                case "PageSetup":
                    this.mnuFilePageSetup_Click(null, null);
                    break;
                case "Paste":
                    this.mnuEditPaste_Click(null, null);
                    break;
                default:
                    break;
            }
        }
    }
}
