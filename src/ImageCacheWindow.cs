/*
 * Draws a scrollable vertical gallery of image thumbnails, dividers and image groups inside a
 * rectangle of a parent ReportControl. It turns mouse events passed on by that control into
 * scrolling, hover tooltips, dragging an image out, an enlarged preview and a context menu. Draw,
 * the hit tests and the scrollbar geometry helpers all share the item list, the pixel scroll
 * offset and the last pointer position, and they lay items out with the same rule: a 100-pixel
 * thumbnail followed by a 25-pixel gap. Each Add method appends an item and repaints the parent
 * and any holder dialog, so Parent must be set before the list is changed. The list can be written
 * to XML and rebuilt from it in index order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Imaging.Reports.ReportObjects;
using Imaging.Reports.GraphicsUtil;
using VisualStyles = System.Windows.Forms.VisualStyles;

namespace Imaging.Reports
{
    /// <summary>
    /// The host passes pointer positions in its own client coordinates to OnMouseMove, OnMouseDown
    /// and OnMouseUp, and calls Draw with its Graphics. A true result from a handler means the
    /// gallery consumed the event.
    /// </summary>
    public class ImageCacheWindow
    {
        /// <summary>
        /// Only the mouse handlers and the context-menu hide command read or write this flag. Draw
        /// paints whatever the flag says, so the host decides whether to call Draw at all.
        /// </summary>
        private bool _Visible = false;
        /// <summary>
        /// Items in display order, top to bottom. Dividers, single images and image groups all live
        /// in this one list. GetListHeight keys its cached height on the list's count.
        /// </summary>
        private List<ListImageContainer> _ImageList = new List<ListImageContainer>();
        /// <summary>
        /// Location and size are in the parent's client coordinates, because Draw paints with the
        /// parent's Graphics and invalidation passes GetBounds straight to _Parent.
        /// </summary>
        private Point _Location = new Point(0, 0);//top left
        private Size _Size = new Size(0, 0);
        private ReportControl _Parent;
        /// <summary>
        /// Set to the item under the pointer on a left press, and passed to DoDragDrop. Cleared on
        /// every OnMouseUp.
        /// </summary>
        private ListImageContainer _DraggedImage;
        /// <summary>
        /// Item shown in the large preview to the right of the gallery while the right button is
        /// held. OnMouseUp clears it and repaints the whole parent to remove the preview.
        /// </summary>
        private ListImageContainer _EnlargedImage;
        /// <summary>
        /// Optional floating dialog that hosts the gallery. When it is set, every change also
        /// invalidates it, and GetPinButtonRect picks the pin icon by whether it is present.
        /// </summary>
        private FloatingListHolderDialog _HolderDialog;
        private ToolTip _ToolTip = new ToolTip();
        private Image _PinIcon;
        private Image _PinDownIcon;

        /// <summary>
        /// Number of pixels the list is scrolled up. The scrolling code clamps it to the range 0 to
        /// GetListHeight() minus Height.
        /// </summary>
        private int _ScrollOffset = 0;
        private bool _MouseOverScrollThumb = false;
        private bool _MouseOverScrollUp = false;
        private bool _MouseOverScrollDown = false;
        private bool _MousePressedScrollUp = false;
        private bool _MousePressedScrollDown = false;
        /// <summary>
        /// One timer drives held-down scrolling. OnMouseDown creates it and mScrollTimer_Tick
        /// disables it when the left button is released or an end is reached.
        /// </summary>
        private Timer _ScrollTimer;
        /// <summary>
        /// 0 and 1 step 10 pixels up or down (arrow buttons); 2 and 3 step 80 pixels up or down
        /// (track clicks above or below the thumb).
        /// </summary>
        private int _ScrollDirection;

        /// <summary>
        /// Resolution handed to every ListImageContainer created here. It is replaced by the
        /// configured value in the constructor.
        /// </summary>
        private int _LoResDPI = 96;

        /// <summary>
        /// While true, OnMouseMove turns vertical pointer movement into scrolling even when the
        /// pointer is outside the gallery or the gallery is hidden. Only OnMouseUp clears it.
        /// </summary>
        private bool _DraggingThumb = false;

        /// <summary>
        /// Last pointer position, in parent coordinates. It is the anchor for thumb dragging, the
        /// point Draw uses for hover highlighting, and the point GetClickedImage tests.
        /// </summary>
        private Point _MouseOverPt = new Point();

        public ImageCacheWindow()
        {
            // Reads the integer setting LoResDpi from the Reports section, with 96 as the
            // fallback.
            _LoResDPI = ZalneDor.GetIniInt("Reports", "LoResDpi", 96);

            // Both pin icons are read once from resources embedded in this assembly.
            // GetPinButtonRect uses their sizes.
            _PinIcon = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.pin.png"));
            _PinDownIcon = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.pin_down.png"));
        }

        public ReportControl Parent
        {
            get { return _Parent; }
            set { _Parent = value; }
        }

        public FloatingListHolderDialog HolderDialog
        {
            get { return _HolderDialog; }
            set { _HolderDialog = value; }
        }

        /// <summary>
        /// Point and Size are value types, so each of these setters builds a new struct instead of
        /// assigning one member of the stored copy.
        /// </summary>
        public int X
        {
            get { return _Location.X; }
            set { _Location = new Point(value, _Location.Y); }
        }

        public int Y
        {
            get { return _Location.Y; }
            set { _Location = new Point(_Location.X, value); }
        }

        public int Width
        {
            get { return _Size.Width; }
            set { _Size = new Size(value, _Size.Height); }
        }

        public int Height
        {
            get { return _Size.Height; }
            set { _Size = new Size(_Size.Width, value); }
        }

        /// <summary>
        /// Top, Bottom, Left and Right are computed from the location and size on each read.
        /// Nothing caches them.
        /// </summary>
        public int Top
        {
            get { return Y; }
        }

        public int Bottom
        {
            get { return Y + Height; }
        }

        public int Left
        {
            get { return X; }
        }

        public int Right
        {
            get { return X + Width; }
        }

        public bool Visible
        {
            get { return _Visible; }
            set             { _Visible = value; }
        }

        /// <summary>
        /// Holds a value only from a left press on an image until the next OnMouseUp. It exposes
        /// the same item that was passed to DoDragDrop.
        /// </summary>
        public ListImageContainer DraggedImage
        {
            get { return _DraggedImage; }
        }

        public int LoResDpi
        {
            get { return _LoResDPI; }
        }

        /// <summary>
        /// Counts every entry, including dividers and groups.
        /// </summary>
        public int ItemCount
        {
            get { return _ImageList.Count; }
        }

        /// <summary>
        /// Item the current tooltip delay was started for. It is compared with the item under the
        /// pointer, so the delay restarts only when the pointer moves to a different item.
        /// </summary>
        private ListImageContainer _OverImage;

        /// <summary>
        /// Pending one-shot delay before a tooltip is shown. It is null when no delay is pending.
        /// </summary>
        private Timer _ToolTipTimer;
        private DateTime _ToolTipTime = DateTime.Now;
        /// <summary>
        /// Returns true when it consumed the move: during a thumb drag, or when the visible gallery
        /// contains the point. In both cases it repaints the gallery and any holder dialog so hover
        /// states and the thumb position stay current.
        /// </summary>
        public bool OnMouseMove(Point pt)
        {
            if (_DraggingThumb)
            {
                //find out how much to move the thumb based on mouse position
                int totHeight = this.GetListHeight() - this.Height;
                // Ratio of thumb travel to scrollable content. Example: Height 400 and list height
                // 1000 give totHeight 600 and a 160-pixel thumb, so the scale is (400 - 34 - 160)
                // / 600 ≈ 0.343.
                float thumbScale = (float)(this.Height - 34 - GetScrollThumbBounds().Height) / totHeight;
                int pixelMoved = (pt.Y - _MouseOverPt.Y);

                // Dividing by the scale turns pointer pixels into content pixels. With the scale
                // above, a 10-pixel mouse move scrolls the list by (int)(10 / 0.343) = 29 pixels.
                _ScrollOffset += (int)(pixelMoved / thumbScale);

                // Clamp so the first item cannot move below its resting place and the last cannot
                // rise above the bottom edge.
                if (_ScrollOffset < 0)
                    _ScrollOffset = 0;
                if (_ScrollOffset > totHeight)
                    _ScrollOffset = totHeight;
                // Move the anchor to the current point so the next move is measured from here
                // rather than from where the drag began.
                _MouseOverPt = pt;
                if (_HolderDialog != null)
                {
                    _HolderDialog.Invalidate();
                }

                _Parent.Invalidate(this.GetBounds());

                return true;
            }
            else if (this.Visible)
            {
                Rectangle rect = GetBounds();
                if (rect.Contains(pt))
                {
                    _MouseOverPt = pt;
                    // These three flags only choose the hot look of the thumb and arrows in Draw;
                    // they do not scroll anything.
                    Rectangle thumb = GetScrollThumbBounds();
                    if (thumb.Contains(pt))
                        _MouseOverScrollThumb = true;
                    else
                        _MouseOverScrollThumb = false;
                    Rectangle rectup = GetScrollArrowUpBounds();
                    if (rectup.Contains(pt))
                        _MouseOverScrollUp = true;
                    else
                        _MouseOverScrollUp = false;
                    Rectangle rectdown = GetScrollArrowDownBounds();
                    if (rectdown.Contains(pt))
                        _MouseOverScrollDown = true;
                    else
                        _MouseOverScrollDown = false;

                    // The tooltip logic. Leaving every image cancels a pending delay. Moving onto
                    // a different item cancels the old delay and starts a fresh 1.5-second one for
                    // the new item.
                    ListImageContainer cont = GetClickedImage(pt);
                    if (cont == null && _ToolTipTimer != null)
                    {
                        //mouse is not over an image
                        //if tooltip is active, disable
                        _ToolTipTimer.Enabled = false;
                        // Dropping the reference marks that no tooltip is pending. _OverImage
                        // keeps its old item until the pointer reaches another one.
                        _ToolTipTimer = null;
                        
                    }
                    else if (cont != _OverImage)
                    {
                        //disable current tooltip
                        if (_ToolTipTimer != null)
                        {
                            _ToolTipTimer.Enabled = false;
                        }
                        // A new timer is made for each change of item. The old one is only
                        // disabled, so its Tick can no longer fire.
                        _ToolTipTimer = new Timer();
                        _ToolTipTimer.Interval = 1500; //1.5 seconds
                        _ToolTipTimer.Tick += new EventHandler(mToolTipTimer_Tick);
                        _ToolTipTimer.Enabled = true;
                        _OverImage = cont;
                    }

                    if (_HolderDialog != null)
                    {
                        _HolderDialog.Invalidate();
                    }

                    _Parent.Invalidate(this.GetBounds());

                    return true;
                }
            }
            // Reached when the gallery is hidden or the point lies outside it, so the host handles
            // the move itself.
            return false;
        }

        /// <summary>
        /// One-shot handler. It disables and forgets its timer first, then shows the hovered item's
        /// title for two seconds, 10 pixels above the pointer. Any exception is swallowed, so a
        /// failed tooltip never reaches the message loop.
        /// </summary>
        private void mToolTipTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                _ToolTipTimer.Enabled = false;
                _ToolTipTimer = null;

                if (_OverImage != null)
                {
                    _ToolTipTime = _ToolTipTime.AddDays(1);
                    // Control.MousePosition is in screen coordinates. It is converted to the
                    // parent's client coordinates because the ToolTip is shown relative to
                    // _Parent.
                    Point pos = _Parent.PointToClient(Control.MousePosition);
                    pos.Offset(0, -10);
                    _ToolTip.Show(_OverImage.ImageTitle, _Parent, pos, 2000);
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles presses inside the visible gallery. A left press returns true after any
        /// scrollbar action and drag. A right press returns true only when it opens the enlarged
        /// preview. The context menu path, other buttons, and presses outside return false.
        /// </summary>
        public bool OnMouseDown(Point pt)
        {
            if (this.Visible)
            {
                Rectangle rect = this.GetBounds();
                if (rect.Contains(pt))
                {
                    // Control.MouseButtons reads the current button state rather than an event
                    // argument, so the button must still be down when the host forwards the press.
                    if (Control.MouseButtons == MouseButtons.Left)
                    {
                        int h = GetListHeight();
                        // The scrollbar parts only react when the list is taller than the window.
                        // Otherwise the thumb geometry would divide by a zero or negative range.
                        if (h > Height)
                        {
                            //see if mouse is over scroll arrows or down scrollbar
                            Rectangle r = this.GetScrollArrowUpBounds();
                            if (r.Contains(pt))
                            {
                                // The first step comes after 10 ms. mScrollTimer_Tick keeps
                                // stepping until the left button is released or the top is
                                // reached.
                                _ScrollTimer = new Timer();
                                _ScrollTimer.Interval = 10;
                                _ScrollTimer.Tick += new EventHandler(mScrollTimer_Tick);
                                _ScrollDirection = 0; //up
                                _ScrollTimer.Enabled = true;
                            }
                            else
                            {
                                r = GetScrollArrowDownBounds();
                                if (r.Contains(pt))
                                {
                                    _ScrollTimer = new Timer();
                                    _ScrollTimer.Interval = 10;
                                    _ScrollTimer.Tick += new EventHandler(mScrollTimer_Tick);
                                    _ScrollDirection = 1; //down
                                    _ScrollTimer.Enabled = true;
                                }
                                else
                                {
                                    r = GetScrollThumbBounds();
                                    if (r.Contains(pt))
                                    {
                                        // Store the press point as the drag anchor. OnMouseMove
                                        // then scrolls by the distance moved from it.
                                        _MouseOverPt = pt;
                                        _DraggingThumb = true;
                                    }
                                    else
                                    {
                                        // Track areas between the arrows and the thumb page by 80
                                        // pixels per tick in the matching direction.
                                        r = GetScrollOutOfThumbPageUP();
                                        if (r.Contains(pt))
                                        {
                                            _ScrollTimer = new Timer();
                                            _ScrollTimer.Interval = 10;
                                            _ScrollTimer.Tick += new EventHandler(mScrollTimer_Tick);
                                            _ScrollDirection = 2; //up
                                            _ScrollTimer.Enabled = true;
                                        }
                                        else
                                        {
                                            r = GetScrollOutOfThumbPageDOWN();
                                            if (r.Contains(pt))
                                            {
                                                _ScrollTimer = new Timer();
                                                _ScrollTimer.Interval = 10;
                                                _ScrollTimer.Tick += new EventHandler(mScrollTimer_Tick);
                                                _ScrollDirection = 3; //down
                                                _ScrollTimer.Enabled = true;
                                            }
                                        }
                                    }
                                }
                            }
                             
                        }

                        // This runs after any scrollbar hit as well. A press on an image starts a
                        // copy drag, and DoDragDrop does not return until the drag ends, so the
                        // repaint below happens after the drop.
                        _DraggedImage = this.GetClickedImage(pt);
                        if (_DraggedImage != null)
                        {
                            _Parent.DoDragDrop(_DraggedImage, DragDropEffects.Copy);
                        }

                        if (_HolderDialog != null)
                        {
                            _HolderDialog.Invalidate();
                        }

                        _Parent.Invalidate(this.GetBounds());

                        // Any left press inside the gallery counts as handled, even one that hit
                        // nothing.
                        return true;
                    }
                    else if (Control.MouseButtons == MouseButtons.Right)
                    {
                        // Right-pressing an image opens the preview. The whole parent is
                        // invalidated because Draw paints the preview outside the gallery's own
                        // bounds.
                        _EnlargedImage = this.GetClickedImage(pt);
                        if (_EnlargedImage != null)
                        {
                            if (_HolderDialog != null)
                            {
                                _HolderDialog.Invalidate();
                            }

                            _Parent.Invalidate();
                            return true;
                        }
                        else
                        {
                            // Built fresh on each right click on empty space. Each timepoint entry
                            // copies the text and Tag of the parent's menu items, and tpItem_Click
                            // unboxes that Tag as an int.
                            ContextMenu ctx = new ContextMenu();
                            
                            MenuItem tp = new MenuItem("Fill from Timepoint");
                            
                            foreach (ToolStripMenuItem mnu in _Parent.GetTimepointFillMenuItems())
                            {
                                MenuItem item = new MenuItem(mnu.Text);
                                item.Tag = mnu.Tag;
                                item.Click += new EventHandler(tpItem_Click);
                                tp.MenuItems.Add(item);
                            }
                            ctx.MenuItems.Add(tp);
                            ctx.MenuItems.Add("-");

                            MenuItem hide = new MenuItem("Hide Image Gallery");
                            hide.Click += new EventHandler(mnuHide_Click);
                            ctx.MenuItems.Add(hide);

                            // Shown at the press point in parent coordinates. This path still
                            // returns false.
                            ctx.Show(_Parent, pt);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Imports every image file of the current patient for the chosen timepoint from the
        /// configured working directory. The files are appended one by one, scrolling to the bottom
        /// after each so the newest thumbnail is visible.
        /// </summary>
        private void tpItem_Click(object sender, EventArgs e)
        {
            // One set id is shared by every image imported by this click.
            Guid setID = Guid.NewGuid();

            string dir = ZalneDor.GetIniString("Environment", "working");

            if (System.IO.Directory.Exists(dir))
            {
                MenuItem mnu = (MenuItem)sender;
                int tp = (int)mnu.Tag;
                // The timepoint is zero-padded to two digits. For patient ID ABC, timepoint 7
                // gives the pattern ABC07.I* and timepoint 12 gives ABC12.I*.
                string pat = ReportSettings.Get().CurrentPatientID + (tp < 10 ? "0" : "") + tp.ToString() + ".I*";
                string[] files = System.IO.Directory.GetFiles(dir, pat, System.IO.SearchOption.TopDirectoryOnly);
                //import image
                foreach (string file in files)
                {
                    string fileName = System.IO.Path.GetFileName(file);
                    string[] parts = fileName.Split(".".ToCharArray());
                    // Only names with at most one dot pass. ABC07.I01 is accepted; ABC07.I01.AVI
                    // has three parts and is skipped.
                    if (parts.Length <= 2)
                    {
                        // Skip an image that has a companion movie named with .AVI appended, and
                        // skip movie files themselves.
                        if (!System.IO.File.Exists(file + ".AVI") && !file.ToUpper().EndsWith(".AVI"))
                        {
                            AddImage(file, setID);
                            this.ScrollToBottom();
                            _Parent.Invalidate(GetBounds());
                            // Pumps pending messages so each new thumbnail is painted before the
                            // next file loads.
                            Application.DoEvents();
                        }
                    }
                }
            }
            else
            {
                // Nothing is imported when the working directory is missing, but the repaint below
                // still runs.
                System.Windows.Forms.MessageBox.Show("Unable to access working directory\n" + dir, "Folder Path Error");
            }

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
            
        }

        /// <summary>
        /// Hides the gallery through the context menu. Only the Visible flag changes; the items
        /// stay.
        /// </summary>
        private void mnuHide_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }
            _Parent.Invalidate(this.GetBounds());
        }

        /// <summary>
        /// Always clears the drag item and the preview, and ends a thumb drag, even when the
        /// pointer is outside or the gallery is hidden. Returns true only when the visible gallery
        /// contains the point.
        /// </summary>
        public bool OnMouseUp(Point pt)
        {
            _DraggedImage = null;
            if (_EnlargedImage != null)
            {
                _EnlargedImage = null;
                _Parent.Invalidate();
            }

            if (_DraggingThumb)
            {
                _DraggingThumb = false;

                if (_HolderDialog != null)
                {
                    _HolderDialog.Invalidate();
                }
                _Parent.Invalidate(this.GetBounds());
            }
            if (this.Visible)
            {
                Rectangle r = GetBounds();
                if (r.Contains(pt))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Runs every 10 ms while a scroll arrow or track area is held. Each tick moves the offset
        /// one step, clamps it at the top or at GetListHeight() minus Height, and stops the timer
        /// at an end or once the left button is up.
        /// </summary>
        private void mScrollTimer_Tick(object sender, EventArgs e)
        {
            if (Control.MouseButtons == MouseButtons.Left)
            {
                if (_ScrollDirection == 0)//up
                {
                    // Arrow step: 10 pixels per tick.
                    _ScrollOffset -= 10;
                    if (_ScrollOffset < 0)
                    {
                        _ScrollOffset = 0;
                        _ScrollTimer.Enabled = false;
                    }
                }
                else if (_ScrollDirection == 1)//down
                {
                    _ScrollOffset += 10;
                    int totHeight = this.GetListHeight() - this.Height;
                    if (_ScrollOffset > totHeight)
                    {
                        _ScrollOffset = totHeight;
                        _ScrollTimer.Enabled = false;
                    }
                }
                else if (_ScrollDirection == 2)//up full windowful
                {
                    // Page step: 80 pixels per tick.
                    _ScrollOffset -= 80;
                    int totHeight = this.GetListHeight() - this.Height;
                    if (_ScrollOffset < 0)
                    {
                        _ScrollOffset = 0;
                        _ScrollTimer.Enabled = false;
                    }
                }
                else if (_ScrollDirection == 3)//down full windowful
                {
                    _ScrollOffset += 80;
                    int totHeight = this.GetListHeight() - this.Height;
                    if (_ScrollOffset > totHeight)
                    {
                        _ScrollOffset = totHeight;
                        _ScrollTimer.Enabled = false;
                    }
                }

                if (_HolderDialog != null)
                {
                    _HolderDialog.Invalidate();
                }

                // The whole parent is repainted on each tick, not just the gallery rectangle.
                _Parent.Invalidate();
            }
            else
            {
                _ScrollTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Empties the list and resets both cache fields to -1, so the next GetListHeight
        /// recomputes. The view returns to the top.
        /// </summary>
        public void Clear()
        {
            _ImageList.Clear();
            mCachedListHeight = -1;
            mCachedImageCount = -1;
            _ScrollOffset = 0;

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds()); 
        }

        /// <summary>
        /// Returns the live list. Changes made through it skip the repaint the Add methods do, and
        /// the height cache only notices a change in count.
        /// </summary>
        public List<ListImageContainer> Images
        {
            get { return _ImageList; }
        }

        /// <summary>
        /// Dividers have no image. Draw shows them as a 3D bar, and they take 30 pixels of list
        /// height.
        /// </summary>
        public void AddDivider()
        {
            _ImageList.Add(ListImageContainer.CreateDivider());
            
            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
        }

        /// <summary>
        /// Loads the file at DPI 0. If loading throws, the error is swallowed: nothing is added and
        /// nothing is repainted.
        /// </summary>
        public void AddImage(string filePath, Guid setID)
        {
            ListImageContainer cont = new ListImageContainer(_LoResDPI, setID);
            try
            {
                cont.LoadImageAsTempFile(filePath, 0);
                _ImageList.Add(cont);

                if (_HolderDialog != null)
                {
                    _HolderDialog.Invalidate();
                }

                _Parent.Invalidate(this.GetBounds());
            }
            catch (Exception)
            {
                //image could not be loaded. maybe it is a ccd or PAN movie
            }
        }

        /// <summary>
        /// Unlike the overload above, a load failure here propagates. The container is only added
        /// after the load, so a failed call leaves the list unchanged.
        /// </summary>
        public void AddImage(string filePath, int DPI, Veltalor3DImageType type, Guid setID, SlicePositionRuler sliceRuler)
        {
            ListImageContainer cont = new ListImageContainer(_LoResDPI, setID);
            cont.DPI = DPI;
            cont.Type = type;
            cont.LoadImageAsTempFile(filePath, DPI);
            cont.SliceMarkRuler = sliceRuler;
            _ImageList.Add(cont);

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
        }

        /// <summary>
        /// The whole array of files becomes one group container, shown as a single thumbnail with a
        /// plus mark.
        /// </summary>
        public void AddImageGroup(string[] filePaths, Guid setID)
        {
            ListImageContainer group = new ListImageContainer(_LoResDPI, setID);
            group.LoadImageGroup(filePaths);
            _ImageList.Add(group);

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
        }

        /// <summary>
        /// Builds one group from in-memory bitmaps. Type and DPI are set before LoadImageGroup
        /// runs.
        /// </summary>
        public void AddImageGroup(Bitmap[] images, int firstSliceIndex, int DPI, Veltalor3DImageType type, 
            string[] leftAnnotations, string[] rightAnnotations, string[] centerAnnotations, Guid setID)
        {
            ListImageContainer group = new ListImageContainer(_LoResDPI, setID);
            group.Type = type;
            group.DPI = DPI;
            group.LoadImageGroup(images, firstSliceIndex, DPI, leftAnnotations, rightAnnotations, centerAnnotations);
            _ImageList.Add(group);

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
        }

        /// <summary>
        /// Splits the slices into several group containers when the center annotations carry a
        /// group number in brackets. Otherwise it adds a single group. All three annotation arrays
        /// must be at least as long as filePaths, because they are indexed with the same counter.
        /// </summary>
        public void AddImageGroupAsTempFiles(string[] filePaths, int firstSliceIndex, int DPI, Veltalor3DImageType type,
            string[] leftAnnotations, string[] rightAnnotations, string[] centerAnnotations, Guid setID)
        {
            if (centerAnnotations.Length > 0)
            {
                // The split is chosen only by the first annotation. Once chosen, every annotation
                // must contain "(" followed by at least two characters, or the indexing below
                // throws.
                if (centerAnnotations[0].Contains("(")) //assume it is the PIN index
                {
                    //separate into more than one image group
                    int i = 0;
                    while (i < filePaths.Length)
                    {
                        int group;
                        // The group number is one or two digits after the first "(". "Slice (3)"
                        // gives "3)", whose second character is ")", so group 3. "Slice (12)"
                        // gives "12)", so group 12. An unparsable number leaves the group at 0.
                        string[] temp = centerAnnotations[i].Split("(".ToCharArray());
                        if (temp[1][1] == ')')
                        {
                            int.TryParse(temp[1].Substring(0, 1), out group);
                        }
                        else
                        {
                            int.TryParse(temp[1].Substring(0, 2), out group);
                        }

                        int curGroup = group;
                        List<string> filePathList = new List<string>();
                        List<string> leftAnnotationList = new List<string>();
                        List<string> rightAnnotationList = new List<string>();
                        List<string> centerAnnotationList = new List<string>();
                        ListImageContainer imgGroup = new ListImageContainer(_LoResDPI, setID);
                        imgGroup.Type = type;
                        imgGroup.DPI = DPI;
                        imgGroup.GroupNumber = group;

                        // Collects the run of consecutive entries that share this group number.
                        // After each entry it reads the next entry's number, and a change ends the
                        // run.
                        while (i < filePaths.Length && curGroup == group)
                        {
                            filePathList.Add(filePaths[i]);
                            leftAnnotationList.Add(leftAnnotations[i]);
                            rightAnnotationList.Add(rightAnnotations[i]);
                            centerAnnotationList.Add(centerAnnotations[i]);
                            i++;
                            if (i < filePaths.Length)
                            {
                                //check i+1 to see if it is another group
                                temp = centerAnnotations[i].Split("(".ToCharArray());
                                if (temp[1][1] == ')')
                                {
                                    int.TryParse(temp[1].Substring(0, 1), out group);
                                }
                                else
                                {
                                    int.TryParse(temp[1].Substring(0, 2), out group);
                                }
                            }
                        }
                        // Each run becomes its own container tagged with GroupNumber. Numbers are
                        // not merged across runs: annotations numbered 1, 1, 2, 2, 1 give three
                        // containers numbered 1, 2 and 1.
                        imgGroup.LoadImageGroupAsTempFiles(filePathList.ToArray(), firstSliceIndex, DPI, leftAnnotationList.ToArray(), rightAnnotationList.ToArray(), centerAnnotationList.ToArray());
                        _ImageList.Add(imgGroup);
                    }
                }
                else //single image group
                {
                    ListImageContainer imgGroup = new ListImageContainer(_LoResDPI, setID);
                    imgGroup.Type = type;
                    imgGroup.DPI = DPI;
                    imgGroup.LoadImageGroupAsTempFiles(filePaths, firstSliceIndex, DPI, leftAnnotations, rightAnnotations, centerAnnotations);
                    _ImageList.Add(imgGroup);
                }
            }
            else //single image group
            {
                ListImageContainer imgGroup = new ListImageContainer(_LoResDPI, setID);
                imgGroup.Type = type;
                imgGroup.DPI = DPI;
                imgGroup.LoadImageGroupAsTempFiles(filePaths, firstSliceIndex, DPI, leftAnnotations, rightAnnotations, centerAnnotations);
                _ImageList.Add(imgGroup);
            }

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
        }

        /// <summary>
        /// Adds an in-memory bitmap with only its DPI set; no type or slice ruler.
        /// </summary>
        public void AddImage(Bitmap bmp, int DPI, Guid setID)
        {
            ListImageContainer cont = new ListImageContainer(_LoResDPI, setID);
            cont.Image = bmp;
            cont.DPI = DPI;
            _ImageList.Add(cont);

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
        }

        public void AddImage(Bitmap bmp, int DPI, Veltalor3DImageType type, Guid setID, SlicePositionRuler sliceRuler)
        {
            ListImageContainer cont = new ListImageContainer(_LoResDPI, setID);
            cont.Image = bmp;
            cont.DPI = DPI;
            cont.Type = type;
            cont.SliceMarkRuler = sliceRuler;
            _ImageList.Add(cont);

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
        }

        /// <summary>
        /// Sets the offset so the list's bottom padding lines up with the window's bottom edge.
        /// Example: list height 1000 and Height 400 give offset 600.
        /// </summary>
        public void ScrollToBottom()
        {
            int totHeight = this.GetListHeight();
            float thumbScale;
            if (totHeight > Height)
            {
                thumbScale = (float)Height / totHeight;
            }
            else
            {
                thumbScale = 1;
            }

            int thumbHeight = (int)(Height * thumbScale);

            int moveHeight = Height - thumbHeight - 34;

            int range = totHeight - Height;

            int offset = range;

            _ScrollOffset = offset;

            if (_HolderDialog != null)
            {
                _HolderDialog.Invalidate();
            }

            _Parent.Invalidate(this.GetBounds());
        }

        /// <summary>
        /// Paints the background and border, the scrollbar, the visible thumbnails with their
        /// captions and marks, and finally the enlarged preview. It uses the same layout steps as
        /// GetListHeight and GetClickedImage, so those three must change together.
        /// </summary>
        public void Draw(Graphics g)
        {
            //draw border
            Color bgColor = Color.FromArgb(220, Color.LightGray);
            // Alpha 220 makes the light gray background slightly see-through. The 3-pixel border
            // is centered on the edge of the bounds.
            g.FillRectangle(new SolidBrush(bgColor), new Rectangle(_Location, _Size));
            Color borderColor = SystemColors.ActiveCaption;
            g.DrawRectangle(new Pen(borderColor, 3), new Rectangle(_Location, _Size));

            Rectangle inner = new Rectangle(this.Left, this.Top, this.Width, this.Height);
            // Clipping to the bounds keeps the scrollbar and thumbnails inside the gallery.
            g.Clip = new Region(inner);

            //draw scrollbar
            int rangeTotal = this.GetListHeight();
            float thumbScale;
            if (rangeTotal > Height)
            {
                thumbScale = (float)Height / rangeTotal;
            }
            else
            {
                thumbScale = 1;
            }

            // Two renderers draw the same parts: the system visual-style renderer when styles are
            // enabled, otherwise the custom renderer with the equivalent states.
            if (VeltalorScrollBarRenderer.VisualStylesEnabled())
            {
                // A scale of exactly 1 means the whole list fits, so the arrows are drawn disabled
                // and no thumb is drawn.
                if (thumbScale == 1)
                {
                    //scrollbar should be disabled
                    //draw the overall scrollbar track
                    ScrollBarRenderer.DrawUpperVerticalTrack(g, new Rectangle(this.Right - 17, this.Top + 2, 15, this.Height - 4), VisualStyles.ScrollBarState.Disabled);

                    //draw the up scroll arrow
                    ScrollBarRenderer.DrawArrowButton(g, this.GetScrollArrowUpBounds(), VisualStyles.ScrollBarArrowButtonState.UpDisabled);
                    //draw the down scroll arrow
                    ScrollBarRenderer.DrawArrowButton(g, this.GetScrollArrowDownBounds(), VisualStyles.ScrollBarArrowButtonState.DownDisabled);
                }
                else
                {
                    //draw the overall scrollbar track
                    ScrollBarRenderer.DrawUpperVerticalTrack(g, new Rectangle(this.Right - 17, this.Top + 2, 15, this.Height - 4), VisualStyles.ScrollBarState.Normal);

                    //draw the up scroll arrow
                    ScrollBarRenderer.DrawArrowButton(g, this.GetScrollArrowUpBounds(), this.GetScrollUpState());
                    //draw the down scroll arrow
                    ScrollBarRenderer.DrawArrowButton(g, this.GetScrollArrowDownBounds(), this.GetScrollDownState());

                    if (_DraggingThumb)
                    {
                        ScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VisualStyles.ScrollBarState.Pressed);
                    }
                    else if (_MouseOverScrollThumb)
                    {
                        ScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VisualStyles.ScrollBarState.Hot);
                    }
                    else
                    {
                        ScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VisualStyles.ScrollBarState.Normal);
                    }
                }
            }
            else
            {
                if (thumbScale == 1)
                {
                    VeltalorScrollBarRenderer.DrawTrack(g, new Rectangle(this.Right - 17, this.Top + 2, 15, this.Height - 4), VeltalorScrollbarState.Normal);
                    VeltalorScrollBarRenderer.DrawArrowUpButton(g, this.GetScrollArrowUpBounds(), VeltalorScrollbarState.Disabled);
                    VeltalorScrollBarRenderer.DrawArrowDownButton(g, this.GetScrollArrowDownBounds(), VeltalorScrollbarState.Disabled);
                }
                else
                {
                    VeltalorScrollBarRenderer.DrawTrack(g, new Rectangle(this.Right - 17, this.Top + 2, 15, this.Height - 4), VeltalorScrollbarState.Normal);
                    VeltalorScrollBarRenderer.DrawArrowUpButton(g, this.GetScrollArrowUpBounds(), this.GetVeltalorScrollUpState());
                    VeltalorScrollBarRenderer.DrawArrowDownButton(g, this.GetScrollArrowDownBounds(), this.GetVeltalorScrollDownState());

                    if (_DraggingThumb)
                    {
                        VeltalorScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VeltalorScrollbarState.Pressed);
                    }
                    else if (_MouseOverScrollThumb)
                    {
                        VeltalorScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VeltalorScrollbarState.Hot);
                    }
                    else
                    {
                        VeltalorScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VeltalorScrollbarState.Normal);
                    }
                }
            }

            // Shrinking the clip by 2 pixels keeps thumbnails off the border.
            inner.Inflate(-2, -2);
            g.Clip = new Region(inner);

            //draw list items
            int ypos = this.Top + 25 - _ScrollOffset;
            Rectangle destRect = new Rectangle();
            for (int i = 0; i < _ImageList.Count; i++)
            {
                //find size of drawn image
                destRect = new Rectangle();

                if (_ImageList[i].IsDivivider)
                {
                    // A divider's rectangle is 5 pixels tall, so the step below advances 30
                    // pixels. The bar itself is drawn 13 pixels lower.
                    destRect = new Rectangle(15, ypos, 100, 5);
                    ControlPaint.DrawBorder3D(g, new Rectangle(15, ypos + 13, 100, 5));
                }
                else
                {
                    System.Drawing.Image img = _ImageList[i].Image;
                    // Containers without an image are skipped without moving ypos down.
                    if (img == null) //image groups will have no image
                        continue;

                    Rectangle srcRect = new Rectangle(0, 0, img.Width, img.Height);

                    // The longer side is fitted to 100 pixels and the shorter side is centered in
                    // the 100-pixel cell. A 200×100 image gets a 100×50 rectangle 25 pixels down;
                    // a 100×200 image gets a 50×100 rectangle 25 pixels right of x 15.
                    if (img.Width > img.Height)
                    {
                        float factor = (float)img.Height / (float)img.Width;
                        int h = (int)(100 * factor);
                        destRect = new Rectangle(15, ypos + (100 - h) / 2, 100, h);
                    }
                    else
                    {
                        float factor = (float)img.Width / (float)img.Height;
                        int w = (int)(100 * factor);
                        destRect = new Rectangle(15 + (100 - w) / 2, ypos, w, 100);
                    }

                    // Thumbnails wholly outside the visible area are not drawn. Their layout still
                    // advances ypos.
                    if (inner.Contains(destRect) || inner.IntersectsWith(destRect))
                    {

                        // A failing DrawImage is ignored so one bad image does not stop the rest
                        // of the list.
                        try
                        {
                            g.DrawImage(img, destRect, srcRect, GraphicsUnit.Pixel);
                        }
                        catch
                        {
                            //ignore error
                        }

                        // The caption starts at 8 points and shrinks by half a point until its
                        // measured width fits within Width minus 15. It is then centered
                        // horizontally and drawn just under the thumbnail.
                        if (_ImageList[i].ImageTypeDescriptor != "")
                        {
                            float fontSize = 8;
                            Font f = new Font("Arial", fontSize);
                            SizeF sizeStr = g.MeasureString(_ImageList[i].ImageTypeDescriptor, f);
                            while (sizeStr.Width > Width - 15)
                            {
                                //make font smaller
                                fontSize -= 0.5F;
                                f = new Font("Arial", fontSize);
                                sizeStr = g.MeasureString(_ImageList[i].ImageTypeDescriptor, f);
                            }

                            float xpos = (float)(Width - sizeStr.Width) / 2;
                            PointF pt = new PointF(xpos, destRect.Bottom);
                            g.DrawString(_ImageList[i].ImageTypeDescriptor, f, new SolidBrush(Color.Black), pt);
                        }

                        // A blue plus sign in the thumbnail's top-right corner marks an image
                        // group.
                        if (_ImageList[i].IsImageGroup)
                        {
                            Pen bluePen = new Pen(Color.Blue, 2);
                            g.DrawLine(bluePen, destRect.Right - 2, destRect.Top + 10, destRect.Right - 18, destRect.Top + 10);
                            g.DrawLine(bluePen, destRect.Right - 10, destRect.Top + 2, destRect.Right - 10, destRect.Top + 18);
                        }

                        // The item under the last pointer position gets a light blue outline.
                        if (destRect.Contains(_MouseOverPt))
                        {
                            Pen p = new Pen(Color.LightBlue, 2);
                            g.DrawRectangle(p, destRect);
                        }
                    }
                }
                // The next item starts 25 pixels below this one's bottom. For a 200×100 image that
                // is ypos + 100; for a portrait image, ypos + 125.
                ypos = destRect.Bottom + 25;
            }

            // The clip is reset because the preview is drawn to the right of the gallery, outside
            // its bounds.
            g.ResetClip();

            //draw enlarged image
            if (_EnlargedImage != null)
            {
                // The panel is three quarters of the parent's width left of the gallery's right
                // edge, and three quarters of the gallery's height, centered beside it. Example:
                // parent 1200 wide and gallery 200×400 give a 750×300 panel starting 50 pixels
                // below Top.
                int width = (int)((_Parent.ClientRectangle.Width - this.Width) * 0.75);
                int height = (int)(this.Height * 0.75);
                int top = this.Top + (this.Height - height) / 2;
                int left = this.Right;

                Rectangle backRect = new Rectangle(left, top, width, height);

                Brush br = new SolidBrush(Color.FromArgb(220, Color.LightGray));
                g.FillRectangle(br, backRect);

                //find size of draw rect
                backRect.Inflate((int)(backRect.Width * -0.1), (int)(backRect.Height * -0.1));//shrink
                if (!_EnlargedImage.IsImageGroup)
                {
                    // Fits the image's width to the area and centers it vertically. A 400×100
                    // image in 600×240 gives h 150; inflating by -45 leaves a rectangle 150 tall
                    // and 45 lower, so the offset after it is 0.
                    if (_EnlargedImage.Image.Width > _EnlargedImage.Image.Height)
                    {
                        //find out where to draw rect
                        float factor = (float)_EnlargedImage.Image.Height / (float)_EnlargedImage.Image.Width;
                        int h = (int)(backRect.Width * factor);
                        backRect.Inflate(0, (int)(((backRect.Height - h) * -0.5)));
                        backRect.Offset(0, (backRect.Height - h) / 2);
                    }
                    else
                    {
                        //find out where to draw rect
                        float factor = (float)_EnlargedImage.Image.Width / (float)_EnlargedImage.Image.Height;
                        int h = (int)(backRect.Height * factor);
                        backRect.Inflate((int)(((backRect.Width - h) * -0.5)), 0);
                        backRect.Offset((backRect.Width - h) / 2, 0);
                    }
                    g.DrawImage(_EnlargedImage.Image, backRect);
                }
                else //draw group
                {
                    // The grid is floor(sqrt(n)) + 1 tiles per side, filled row by row. Four
                    // images give a 3×3 grid and nine give 4×4, so there is always a free tile.
                    int tileCount = (int)Math.Sqrt((double)(_EnlargedImage.ImageGroupCount)) + 1;
                    int tileWidth = backRect.Width / tileCount;
                    int tileHeight = backRect.Height / tileCount;
                    int count = 0;
                    int tileLeft = backRect.Left;
                    int tileTop = backRect.Top;
                    for (int i = 0; i < _EnlargedImage.ImageGroupCount; i++)
                    {
                        //get image from group
                        Image img = _EnlargedImage.GetGroupImage(i);

                        //find out where to draw image
                        Rectangle drawRect = new Rectangle(tileLeft, tileTop, tileWidth, tileHeight);
                        // Each image keeps its aspect ratio inside its tile and is centered on the
                        // short axis. The tile outline is drawn at the full tile size.
                        if (img.Width > img.Height)
                        {
                            //find out where to draw rect
                            float factor = (float)img.Height / (float)img.Width;
                            int h = (int)(drawRect.Width * factor);
                            drawRect.Offset(0, (drawRect.Height - h) / 2);
                            drawRect.Height = h;
                        }
                        else
                        {
                            //find out where to draw rect
                            float factor = (float)img.Width / (float)img.Height;
                            int w = (int)(drawRect.Height * factor);
                            drawRect.Offset((drawRect.Width - w) / 2, 0);
                            drawRect.Width = w;
                        }
                        //draw image
                        g.DrawImage(img, drawRect);

                        //draw border
                        g.DrawRectangle(Pens.LightGray, new Rectangle(tileLeft, tileTop, tileWidth, tileHeight));

                        //move next column
                        tileLeft += tileWidth;
                        count++;

                        //wrap column
                        if (count == tileCount)
                        {
                            count = 0;
                            tileLeft = backRect.Left;
                            tileTop += tileHeight;
                        }
                    }
                }

                //draw group title
                Font f = new Font("Arial", 12);
                SizeF sizeStr = g.MeasureString(_EnlargedImage.ImageTypeDescriptor, f);

                PointF pt = new PointF(backRect.Left + (backRect.Width - sizeStr.Width) / 2, backRect.Top - sizeStr.Height);
                g.DrawString(_EnlargedImage.ImageTypeDescriptor, f, new SolidBrush(Color.Black), pt);
            }
        }

        /// <summary>
        /// Cached total list height, and the item count it was computed for. -1 means not yet
        /// computed.
        /// </summary>
        private int mCachedListHeight = -1;
        private int mCachedImageCount = -1;
        /// <summary>
        /// Returns the total height of the laid-out list. It adds the same steps Draw uses: 30 per
        /// divider, 125 per portrait image, and h + (100 - h)/2 + 25 per landscape image. Any
        /// exception, such as a non-divider item whose Image is null, gives -1, which is not
        /// cached.
        /// </summary>
        private int GetListHeight()
        {
            try
            {
                if (mCachedListHeight >= 0 && mCachedImageCount == _ImageList.Count)
                {
                    return mCachedListHeight;
                }

                // The 25 matches the gap Draw leaves above the first item.
                int h = 25;
                for (int i = 0; i < _ImageList.Count; i++)
                {
                    if (_ImageList[i].IsDivivider)
                    {
                        h += 30;
                    }
                    else
                    {
                        System.Drawing.Image img = _ImageList[i].Image;
                        if (img.Width > img.Height)
                        {
                            float factor = (float)img.Height / (float)img.Width;
                            int height = (int)(100 * factor);
                            h += (height + (100 - height) / 2 + 25);
                        }
                        else
                        {
                            h += 125;
                        }
                    }
                }

                // 50 more pixels of bottom margin. Example: two portrait images give 25 + 250 + 50
                // = 325.
                mCachedListHeight = h + 50;
                mCachedImageCount = _ImageList.Count;
                return h + 50;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Places the pin icon 20 pixels left of the right edge and 3 pixels below the top. The
        /// icon used for sizing depends on whether a holder dialog is set.
        /// </summary>
        private Rectangle GetPinButtonRect()
        {
            if (_HolderDialog != null) //full dialog
            {
                return new Rectangle(this.Right - _PinIcon.Width - 20, _Location.Y + 3, _PinIcon.Width, _PinIcon.Height);
            }
            else
            {
                return new Rectangle(this.Right - _PinDownIcon.Width - 20, _Location.Y + 3, _PinDownIcon.Width, _PinDownIcon.Height);
            }
        }

        public Rectangle GetBounds()
        {
            return new Rectangle(this.Left, this.Top, this.Width, this.Height);
        }

        /// <summary>
        /// Thumb length is Height times the visible fraction of the list. It travels over Height
        /// minus its length minus 34, the two 17-pixel arrow areas. Example: list 1000, Height 400
        /// and offset 300 give a 160-pixel thumb, 206 pixels of travel and a top at Top + 17 + 103.
        /// </summary>
        private Rectangle GetScrollThumbBounds()
        {
            int rangeTotal = this.GetListHeight();
            float thumbScale;
            if (rangeTotal > Height)
            {
                thumbScale = (float)Height / rangeTotal;
            }
            else
            {
                thumbScale = 1;
            }

            int thumbHeight = (int)(Height * thumbScale);

            int moveHeight = Height - thumbHeight - 34;

            // Callers must check that the list is taller than Height. Otherwise the range is zero
            // or negative and the ratio below is meaningless.
            int range = rangeTotal - Height;

            float offPercent = (float)_ScrollOffset / (float)range;

            int offsetPx = (int)(moveHeight * offPercent);

            return new Rectangle(Right - 17, Top + 17 + offsetPx, 13, thumbHeight);
        }

        /// <summary>
        /// The track area that pages down starts directly below the thumb, in the same column and
        /// with the same width as the thumb.
        /// </summary>
        private Rectangle GetScrollOutOfThumbPageDOWN()
        {
            int rangeTotal = this.GetListHeight();
            float thumbScale;
            if (rangeTotal > Height)
            {
                thumbScale = (float)Height / rangeTotal;
            }
            else
            {
                thumbScale = 1;
            }

            int thumbHeight = (int)(Height * thumbScale);

            int moveHeight = Height - thumbHeight - 34;

            int range = rangeTotal - Height;

            float offPercent = (float)_ScrollOffset / (float)range;

            int offsetPx = (int)(moveHeight * offPercent);

            int offTop = Top + 17 + offsetPx + thumbHeight;
            int offHeight = rangeTotal - offTop - 17;
            return new Rectangle(Right - 17, offTop, 13, offHeight);
        }

        /// <summary>
        /// The track area that pages up runs from just below the up arrow to the top of the thumb.
        /// It is empty when the offset is 0.
        /// </summary>
        private Rectangle GetScrollOutOfThumbPageUP()
        {
            int rangeTotal = this.GetListHeight();
            float thumbScale;
            if (rangeTotal > Height)
            {
                thumbScale = (float)Height / rangeTotal;
            }
            else
            {
                thumbScale = 1;
            }

            int thumbHeight = (int)(Height * thumbScale);

            int moveHeight = Height - thumbHeight - 34;

            int range = rangeTotal - Height;

            float offPercent = (float)_ScrollOffset / (float)range;

            int offsetPx = (int)(moveHeight * offPercent);

            return new Rectangle(Right - 17, Top + 17, 13, offsetPx);
        }

        /// <summary>
        /// The arrows are 15-pixel squares at the top and bottom of the 15-pixel-wide track on the
        /// right edge.
        /// </summary>
        private Rectangle GetScrollArrowUpBounds()
        {
            return new Rectangle(Right - 17, Top + 2, 15, 15);
        }

        private Rectangle GetScrollArrowDownBounds()
        {
            return new Rectangle(Right - 17, Bottom - 17, 15, 15);
        }

        /// <summary>
        /// Hit-tests _MouseOverPt, the position OnMouseMove stores while the pointer is inside the
        /// gallery, against each thumbnail rectangle, using Draw's layout. Returns the first match,
        /// or null when nothing matches or the layout throws.
        /// </summary>
        private ListImageContainer GetClickedImage(Point mousePt)
        {
            try
            {
                int ypos = this.Top + 25 - _ScrollOffset;
                Rectangle rect;
                for (int i = 0; i < _ImageList.Count; i++)
                {
                    //find size of drawn image
                    if (_ImageList[i].IsDivivider)
                    {
                        // Dividers cannot be hit and take the same 30 pixels as in Draw.
                        ypos += 30;
                    }
                    else
                    {
                        Image img = _ImageList[i].Image;
                        if (img.Width > img.Height)
                        {
                            float factor = (float)img.Height / (float)img.Width;
                            int h = (int)(100 * factor);
                            rect = new Rectangle(15, ypos + (100 - h) / 2, 100, h);
                        }
                        else
                        {
                            float factor = (float)img.Width / (float)img.Height;
                            int w = (int)(100 * factor);
                            rect = new Rectangle(15 + (100 - w) / 2, ypos, w, 100);
                        }
                        if (rect.Contains(_MouseOverPt))
                        {
                            return _ImageList[i];
                        }
                        ypos = rect.Bottom + 25;
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Arrow state precedence: pressed over hot over normal. The two custom-renderer variants
        /// below map the same flags to that renderer's states.
        /// </summary>
        private VisualStyles.ScrollBarArrowButtonState GetScrollUpState()
        {
            if (_MousePressedScrollUp)
            {
                return VisualStyles.ScrollBarArrowButtonState.UpPressed;
            }
            else if (_MouseOverScrollUp)
            {
                return VisualStyles.ScrollBarArrowButtonState.UpHot;
            }
            else
            {
                return VisualStyles.ScrollBarArrowButtonState.UpNormal;
            }
        }

        private VeltalorScrollbarState GetVeltalorScrollUpState()
        {
            if (_MousePressedScrollUp)
            {
                return VeltalorScrollbarState.Pressed;
            }
            else if (_MouseOverScrollUp)
            {
                return VeltalorScrollbarState.Hot;
            }
            else
            {
                return VeltalorScrollbarState.Normal;
            }
        }

        private VisualStyles.ScrollBarArrowButtonState GetScrollDownState()
        {
            if (_MousePressedScrollDown)
            {
                return VisualStyles.ScrollBarArrowButtonState.DownPressed;
            }
            else if (_MouseOverScrollDown)
            {
                return VisualStyles.ScrollBarArrowButtonState.DownHot;
            }
            else
            {
                return VisualStyles.ScrollBarArrowButtonState.DownNormal;
            }
        }

        private VeltalorScrollbarState GetVeltalorScrollDownState()
        {
            if (_MousePressedScrollDown)
            {
                return VeltalorScrollbarState.Pressed;
            }
            else if (_MouseOverScrollDown)
            {
                return VeltalorScrollbarState.Hot;
            }
            else
            {
                return VeltalorScrollbarState.Normal;
            }
        }

        /// <summary>
        /// Writes the item count as an attribute, then one child per item carrying its list index.
        /// An item is appended only when its own ExportToXml returns true. The count includes
        /// skipped items, and ImportFromXml leaves their slots empty.
        /// </summary>
        public void ExportToXml(ref XmlElement cacheElem)
        {
            XmlAttribute attrib = cacheElem.OwnerDocument.CreateAttribute("ImageEntryCount");
            attrib.Value = _ImageList.Count.ToString();
            cacheElem.Attributes.Append(attrib);

            for (int i = 0; i < _ImageList.Count; i++)
            {
                XmlElement elem = cacheElem.OwnerDocument.CreateElement("ListImageContainer");
                XmlAttribute idAttrib = cacheElem.OwnerDocument.CreateAttribute("Index");
                idAttrib.Value = i.ToString();
                elem.Attributes.Append(idAttrib);

                ListImageContainer cont = _ImageList[i];

                if (cont.ExportToXml(ref elem))
                {
                    cacheElem.AppendChild(elem);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from XML under a new set id. Each child goes into the slot named by
        /// its Index, and the filled slots are then added in index order. The list is cleared even
        /// when the XML has no count or no children.
        /// </summary>
        public void ImportFromXml(XmlElement cacheElem)
        {
            Guid setID = Guid.NewGuid();
            int imgCount = 0;
            XmlAttribute attrib = cacheElem.Attributes["ImageEntryCount"];
            if (attrib != null)
            {
                // A missing or unparsable count leaves imgCount at 0, so no slots exist and every
                // child is dropped.
                int.TryParse(attrib.Value, out imgCount);
            }

            ListImageContainer[] images = new ListImageContainer[imgCount];
            for (int i = 0; i < imgCount; i++)
            {
                images[i] = null;
            }

            XmlNodeList list = cacheElem.SelectNodes("ListImageContainer");

            foreach (XmlNode node in list)
            {
                int id = 0;
                XmlAttribute idAttrib = node.Attributes["Index"];
                if (idAttrib != null)
                {
                    // A missing or unparsable Index defaults to 0. With duplicate indices, the
                    // later child replaces the earlier one.
                    int.TryParse(idAttrib.Value, out id);
                }

                ListImageContainer cont = new ListImageContainer(_LoResDPI, setID);
                if (cont.ImportFromXml((XmlElement)node))
                {
                    // A container that imports with no image is treated as a divider.
                    if (cont.Image == null)
                    {
                        cont.IsDivivider = true;
                    }
                    // Children whose index is not below the declared count are discarded.
                    if (id < imgCount)
                    {
                        images[id] = cont;
                    }
                }
            }

            //place images into cache in order
            this.Clear();
            for (int i = 0; i < imgCount; i++)
            {
                if (images[i] != null)
                    _ImageList.Add(images[i]);
            }
        }

        /// <summary>
        /// Fills the gallery from a fixed local folder. Files whose names begin with slice form one
        /// group and those beginning with section form another; the rest become single images at
        /// the low-res DPI. Files ending in db are ignored. Nothing is repainted here.
        /// </summary>
        public void LoadTestImages()
        {
            Guid setID = Guid.NewGuid();
            if (System.IO.Directory.Exists(@"C:\testImages"))
            {
                string[] files = System.IO.Directory.GetFiles(@"C:\testImages");
                List<string> slices = new List<string>();
                List<string> sections = new List<string>();
                foreach (string s in files)
                {
                    if (!s.EndsWith("db"))
                    {
                        if (System.IO.Path.GetFileName(s).ToLower().StartsWith("slice"))
                        {
                            slices.Add(s);
                        }
                        else if (System.IO.Path.GetFileName(s).ToLower().StartsWith("section"))
                        {
                            sections.Add(s);
                        }
                        else
                        {
                            System.Drawing.Image img = System.Drawing.Image.FromFile(s);
                            ListImageContainer cont = new ListImageContainer(_LoResDPI, setID);
                            cont.Image = img;
                            cont.DPI = _LoResDPI;
                            _ImageList.Add(cont);
                        }
                    }
                }

                string[] slicesArray = new string[slices.Count];
                string[] leftAnnArray = new string[slices.Count];
                string[] rightAnnArray = new string[slices.Count];
                string[] centerAnnArray = new string[slices.Count];

                for (int i = 0; i < slices.Count; i++)
                {
                    // Every slice gets the left annotation L and the right annotation B. The
                    // center annotations stay null.
                    leftAnnArray[i] = "L";
                    rightAnnArray[i] = "B";
                }

                for (int i = 0; i < slices.Count; i++)
                {
                    slicesArray[i] = slices[i];
                }

                ListImageContainer imgGroup = new ListImageContainer(_LoResDPI, setID);
                imgGroup.LoadImageGroupAsTempFiles(slicesArray, 1, _LoResDPI, leftAnnArray, rightAnnArray, centerAnnArray);
                // Both groups are inserted at index 0. The section group, inserted second, ends up
                // first, followed by the slice group and then the single images.
                _ImageList.Insert(0, imgGroup);

                string[] sectionsArray = new string[sections.Count];
                leftAnnArray = new string[sections.Count];
                rightAnnArray = new string[sections.Count];
                centerAnnArray = new string[sections.Count];

                for (int i = 0; i < sections.Count; i++)
                {
                    sectionsArray[i] = sections[i];
                }

                for (int i = 0; i < sections.Count; i++)
                {
                    leftAnnArray[i] = "L";
                    rightAnnArray[i] = "B";
                }

                imgGroup = new ListImageContainer(_LoResDPI, setID);
                imgGroup.LoadImageGroupAsTempFiles(sectionsArray, 1, _LoResDPI, leftAnnArray, rightAnnArray, centerAnnArray);
                _ImageList.Insert(0, imgGroup);
            }
        }
    }
}
