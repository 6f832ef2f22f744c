/*
 * Shows a borderless, always-on-top circular lens that magnifies a still capture of the screen
 * under the main application window and follows the mouse. When the form is first shown, it
 * captures the screen's working area, or reuses the last capture, and places the lens. Each mouse
 * move recentres the lens and repaints it, and each paint scales a sharpened part of the capture
 * up to the whole lens. The context menu rebuilds the lens through
 * QuickZoomMainForm.RefreshMagnify, suspends or releases it, or closes it. Closing goes through
 * Cleanup, which also disposes the owning singleton.
 */
using Imaging.Reports.Properties;
using Leadtools;
using Leadtools.Drawing;
using Leadtools.ImageProcessing.Effects;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.ImageUtil.Magnify
{
    public class QuickZoomForm : System.Windows.Forms.Form
    {
        #region Private Data Members

        static Image mRefreshScreenImage = null; // holds the instance of screen capture needed to refresh screen 
        /// <summary>
        /// The bitmap that OnPaint samples from. It is static, so a lens rebuilt after a menu
        /// choice keeps sampling the same capture.
        /// </summary>
        static Image mScreenPaintImage = null;
        /// <summary>
        /// Read only when RememberLastPoint is set. It is taken from the cursor when the type is
        /// first used, then follows the lens centre as the lens moves.
        /// </summary>
        static Point mLastMagnifierPosition = Cursor.Position;
        /// <summary>
        /// Shared with QuickZoomMainForm, which owns it and saves it. The size handlers and the
        /// settings dialog change it in place before the lens is rebuilt.
        /// </summary>
        private Configuration mConfiguration;
        private Image mImageMagnifier = null;
        /// <summary>
        /// Created once, at the first paint, at the form's size. A size change builds a new form,
        /// so the buffer never needs resizing.
        /// </summary>
        private Image mBufferImage = null;
        private Image mScreenImage;
        /// <summary>
        /// Set from the remembered point or the cursor in RepositionAndShow. Later placement comes
        /// from the form's Location.
        /// </summary>
        private PointF mCurrentPoint;
        public static bool IsMagnifyRunning = false; // bool to check if the magnify is running 
        public static IntPtr mainHandle = IntPtr.Zero; // holds the mainhandle of the application 
        System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes();
        static bool bRefreshScreenCapture = true; // bool to decide if you want to refresh or not  
        static bool bIsSettingsChanged = false; // bool to monitor if user has changed the settings .
        private bool _IsSuspended;
        /// <summary>
        /// Set by the first right click seen by the mouse hook. After that, other clicks no longer
        /// end the lens until Suspend_Click clears it. A rebuilt lens starts with it false.
        /// </summary>
        bool IsContextMenuClicked;
        /// <summary>
        /// Assigned in RepositionAndShow and read by OnPaint to shift the capture offset, so
        /// painting depends on RepositionAndShow having run first.
        /// </summary>
        Screen ApplicationScreen;
        RasterPaintProperties props;
        /// <summary>
        /// Rebuilt from the capture on every paint and disposed before each rebuild, and again when
        /// the capture changes.
        /// </summary>
        RasterImage RastImg;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip cntMenu;
        #endregion

        #region Static Information
        /// <summary>
        /// Set the Main Application Handle
        /// </summary>
        /// <param name="handle"></param>
        public static void SetMainAppHandle(IntPtr handle)
        {
            // Used both to choose the screen to capture and, through WindowWrapper, as the owner
            // of the modal lens.
            QuickZoomForm.mainHandle = handle;
        }

        /// <summary>
        /// Will help to decide if to capture the screen first 
        /// </summary>
        public static bool IsRefreshScreenCapture
        {
            // True makes the next RepositionAndShow take a new screen capture, and lets FormClosed
            // dispose the images. Launching and Cleanup set it true. The menu handlers set it
            // false, so the rebuilt lens reuses the capture that is already held.
            get
            {
                return bRefreshScreenCapture;
            }
            set
            {
                bRefreshScreenCapture = value;
            }
        }
        
        /// <summary>
        /// Indicates whether the settings have changed
        /// </summary>
        public static bool IsSettingsChanged
        {
            // When true, the next RepositionAndShow points the paint image at the capture, drops
            // RastImg and resets this flag to false.
            get
            {
                return bIsSettingsChanged;
            }
            set
            {
                bIsSettingsChanged = value;
            }
        }

        #endregion
        /// <summary>
        /// While true, OnMouseMove stops moving the lens, so it stays where it was suspended.
        /// </summary>
        public bool IsSuspended
        {
            get { return _IsSuspended; }
            set { _IsSuspended = value; }
        }
        /// <summary>
        /// Called after the modal loop has ended for a suspended lens. It shows the form without a
        /// modal loop, then puts it back at the given point.
        /// </summary>
        public void ShowAtLocation(Point location)
        {
            this.Show();
            this.Left = location.X;
            this.Top = location.Y;
        }

        #region Create a QuickZoomForm instance
        /// <summary>
        /// Builds one lens at the configured size. A new size means a new instance.
        /// </summary>
        public QuickZoomForm(Configuration configuration)
        {
            InitializeComponent();

            mConfiguration = configuration;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            TopMost = true;

            this.Width = mConfiguration.MagnifierWidth;
            this.Height = mConfiguration.MagnifierHeight;
            System.Drawing.Drawing2D.GraphicsPath loGraphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            // The form has no border, so the client rectangle is the whole form. The elliptical
            // region clips both drawing and mouse hits to a circle.
            loGraphicsPath.AddEllipse(ClientRectangle);
            Region = new System.Drawing.Region(loGraphicsPath);

            mImageMagnifier = Properties.Resources.MagControl;

            // intialize the context menu
            ShowInTaskbar = false;
            IsContextMenuClicked = false;
            // Order matters: Suspend_Click addresses items by index. 0 to 3 are the sizes, 4 is a
            // separator, 5 is Suspend/Release, 6 is Settings and 8 is Close.
            cntMenu.Items.Add("Small ( 150 x 150 )", null, beamSmall_Click);
            cntMenu.Items.Add("Medium ( 250 x 250 )", null, beamMedium_Click);
            cntMenu.Items.Add("Large ( 300 x 300 )", null, beamLarge_Click);
            cntMenu.Items.Add("Extra Large ( 350 x 350 )", null, beamExtraLarge_Click);
            cntMenu.Items.Add(new ToolStripSeparator());
            cntMenu.Items.Add("Suspend", null, Suspend_Click);
            cntMenu.Items.Add("Settings", null, configuration_Click);
            cntMenu.Items.Add(new ToolStripSeparator());
            cntMenu.Items.Add("Close", null, beamClose_Click);

            // The display mode is cleared, so the paint properties carry no extra display-mode
            // options into RasterImagePainter.Paint.
            props = RasterPaintProperties.Default;
            props.PaintDisplayMode = RasterPaintDisplayModeFlags.None;

            // With HideMouseCursor set, a cross cursor is shown over the lens. Otherwise the
            // system cursor is made visible.
            if (mConfiguration.HideMouseCursor)
            {
                Cursor = System.Windows.Forms.Cursors.Cross;
            }
            else
            {
                System.Windows.Forms.Cursor.Show();
            }

            // Every path that ends or replaces this lens removes this handler before moving on.
            HookManager.MouseClick += new MouseEventHandler(HookManager_MouseClick);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Ends the magnifier. It clears the running flag and requests a fresh capture before
        /// Close, so FormClosed disposes the images. DisposeSingleton then saves the configuration
        /// and drops the owner.
        /// </summary>
        private void Cleanup()
        {
            IsMagnifyRunning = false;
            IsRefreshScreenCapture = true;
            // A new delegate instance still removes the earlier one, because delegates compare
            // equal by target and method.
            HookManager.MouseClick -= new MouseEventHandler(HookManager_MouseClick);
            Close();

            // dispose off the object and create a new object again 
            // because we might reuse it later and we want the old object to be removed to an extent to free some resources or lock on resources
            QuickZoomMainForm.DisposeSingleton();
        }

        private delegate void RepositionAndShowDelegate();
        /// <summary>
        /// Reposition the window of Magnify
        /// </summary>
        private void RepositionAndShow()
        {

            // When called off the UI thread, it runs itself again on the UI thread through Invoke
            // and returns.
            if (InvokeRequired)
            {
                // sometimes when you are switching a lot, we get exception
                Invoke(new RepositionAndShowDelegate(RepositionAndShow));
                return;
            }

            // Uses the screen that holds the main application window, not the screen under the
            // cursor.
            ApplicationScreen = Screen.FromHandle(mainHandle);
            if (IsRefreshScreenCapture)
            {
                // Sized to the working area, not the full screen bounds, so the capture starts at
                // WorkingArea.X/Y. OnPaint relies on that offset.
                mScreenImage = new Bitmap(ApplicationScreen.WorkingArea.Width, ApplicationScreen.WorkingArea.Height);
                mRefreshScreenImage = mScreenImage;
                // copy the whole screen
                Graphics graphics = Graphics.FromImage(mScreenImage);
                graphics.CopyFromScreen(ApplicationScreen.WorkingArea.X, ApplicationScreen.WorkingArea.Y,0,0,new Size(mScreenImage.Width, mScreenImage.Height));
                graphics.Dispose();
            }
            else
            {
                // reassign the the Refresh bitmap
                mScreenImage = mRefreshScreenImage;
            }

            // Force the app to capture the mouse and drive it completely
            Capture = true;

            if (mConfiguration.HideMouseCursor)
            {
                Cursor = System.Windows.Forms.Cursors.Cross;
            }
            else
            {
                System.Windows.Forms.Cursor.Show();
            }

            // Moves both the cursor and the lens back to the last lens centre. For a 250 x 250
            // lens at (800, 600), Left = 675 and Top = 475.
            if (mConfiguration.RememberLastPoint)
            {

                mCurrentPoint = mLastMagnifierPosition;
                Cursor.Position = mLastMagnifierPosition;
                this.Left = (int)mCurrentPoint.X - Width / 2;
                this.Top = (int)mCurrentPoint.Y - Height / 2;
            }
            else
            {
                // get the point of mouse cursor
                mCurrentPoint = Cursor.Position;
            }

            // After a new capture or a settings change, the paint image is pointed at the capture.
            // RastImg is dropped so the next paint converts from it again.
            if (IsRefreshScreenCapture || IsSettingsChanged)

            {
                mScreenPaintImage = mScreenImage;
                if(RastImg!=null)
                {
                    RastImg.Dispose();
                    RastImg = null;
                }
                mScreenImage = mRefreshScreenImage;
                IsSettingsChanged = false;
            }
            // show the window now
            Show();
        }

        /// <summary>
        /// Runs when the form is first displayed, inside the ShowDialog modal loop, so the capture
        /// and placement happen before any paint that samples from them.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            RepositionAndShow();
        }


        private void beamClose_Click(object sender, EventArgs e)
        {
            Cleanup();
        }

        /// <summary>
        /// Any key release ends the magnifier. OnPaint keeps focus on the form so that keys reach
        /// it.
        /// </summary>
        private void QuickZoomForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Cursor.Show();

            Cleanup();
        }

        /// <summary>
        /// A key press ends the magnifier just as a release does. Whichever fires first runs
        /// Cleanup.
        /// </summary>
        private void QuickZoomForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Cursor.Show();

            Cleanup();
        }

        /// <summary>
        /// Each size handler follows the same steps: store the new size, hide the menu and keep the
        /// current capture. It then unhooks this lens and asks the owner to rebuild.
        /// </summary>
        private void beamSmall_Click(object sender, System.EventArgs e)
        {
            mConfiguration.MagnifierHeight = 150;
            mConfiguration.MagnifierWidth = 150;
            this.ContextMenuStrip.Visible = false;
            // The lens is being rebuilt, not ended. Leaving this false keeps the capture and stops
            // FormClosed from disposing it.
            IsRefreshScreenCapture = false;



            HookManager.MouseClick -= new MouseEventHandler(HookManager_MouseClick);
            // RefreshMagnify closes this form and opens the new lens with ShowDialog. It does not
            // return until that lens's modal loop ends.
            QuickZoomMainForm.RefreshMagnify();
        }

        private void beamMedium_Click(object sender, System.EventArgs e)
        {
            mConfiguration.MagnifierHeight = 250;
            mConfiguration.MagnifierWidth = 250;
            this.ContextMenuStrip.Visible = false;
            IsRefreshScreenCapture = false;


            HookManager.MouseClick -= new MouseEventHandler(HookManager_MouseClick);

            QuickZoomMainForm.RefreshMagnify();
        }

        private void beamLarge_Click(object sender, System.EventArgs e)
        {
            mConfiguration.MagnifierHeight = 300;
            mConfiguration.MagnifierWidth = 300;
            this.ContextMenuStrip.Visible = false;

            IsRefreshScreenCapture = false;


            HookManager.MouseClick -= new MouseEventHandler(HookManager_MouseClick);

            QuickZoomMainForm.RefreshMagnify();
        }

        private void beamExtraLarge_Click(object sender, System.EventArgs e)
        {
            mConfiguration.MagnifierHeight = 350;
            mConfiguration.MagnifierWidth = 350;
            this.ContextMenuStrip.Visible = false;

            IsRefreshScreenCapture = false;


            HookManager.MouseClick -= new MouseEventHandler(HookManager_MouseClick);

            QuickZoomMainForm.RefreshMagnify();
        }

        /// <summary>
        /// Opens the settings dialog modally over the lens with the shared configuration. It then
        /// rebuilds the lens so that size and other changes take effect.
        /// </summary>
        private void configuration_Click(object sender, System.EventArgs e)
        {

            // create the configuration form 
            QuickZoomConfiguration configuration = new QuickZoomConfiguration(mConfiguration);
            configuration.ShowDialog(this);
            this.ContextMenuStrip.Visible = false;
            IsRefreshScreenCapture = false;

            HookManager.MouseClick -= new MouseEventHandler(HookManager_MouseClick);

            QuickZoomMainForm.RefreshMagnify();
        }

        private void HookManager_MouseClick(object sender, MouseEventArgs e)
        {
            // Any click other than a right click ends the magnifier, unless a right click has
            // already been seen.
            if (e.Button != MouseButtons.Right && !IsContextMenuClicked)
            {
                Cursor.Show();

                Cleanup();
                return;
            }
            IsContextMenuClicked = true;
        }

        /// <summary>
        /// Toggles between suspended and released by reading the text of item 5. Suspending
        /// disables every item except Release and Close.
        /// </summary>
        private void Suspend_Click(object sender, EventArgs e)
        {

            if (cntMenu.Items[5].Text == "Suspend")
            {
                // Setting DialogResult ends the ShowDialog modal loop. With IsMagnifyRunning true,
                // the caller then reshows the form without a modal loop through ShowAtLocation,
                // and FormClosed keeps the images.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                IsMagnifyRunning = true;
                cntMenu.Items[0].Enabled = false;
                cntMenu.Items[1].Enabled = false;
                cntMenu.Items[2].Enabled = false;
                cntMenu.Items[3].Enabled = false;
                cntMenu.Items[4].Enabled = false;
                cntMenu.Items[6].Enabled = false;
                cntMenu.Items[5].Text = "Release";
                this.IsSuspended = true;
                this.ContextMenuStrip.Visible = false;

            }
            else
            {
                // Release only lets the lens follow the mouse again. The form stays shown without
                // a modal loop, with no rebuild.
                this.IsSuspended = false;
                IsMagnifyRunning = true;
                cntMenu.Items[0].Enabled = true;
                cntMenu.Items[1].Enabled = true;
                cntMenu.Items[2].Enabled = true;
                cntMenu.Items[3].Enabled = true;
                cntMenu.Items[4].Enabled = true;
                cntMenu.Items[6].Enabled = true;
                cntMenu.Items[5].Text = "Suspend";
                this.ContextMenuStrip.Visible = false;


            }
            // Clears the right-click flag, so a later non-right click ends the magnifier again.
            IsContextMenuClicked = false;

        }

        /// <summary>
        /// Capture is set in RepositionAndShow, so this form receives the mouse moves and drags
        /// itself under the cursor.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // suspend the mouse driven magnification 
            if (!this.IsSuspended)
            {
                Point newLocation = new Point();
                // e.X is relative to the form, so e.X + Location.X is the cursor's screen X.
                // Subtracting half the width centres the lens on it. For example, a 250-wide lens
                // at Left 500 with e.X 200 moves to 575.
                newLocation.X = e.X + Location.X - Width / 2;
                newLocation.Y = e.Y + Location.Y - Height / 2;
                // Clamps the lens centre to displayRectangle. For a rectangle (0, 0, 1920, 1080)
                // and a 250-pixel lens, Top stays between -125 and 955.
                if (newLocation.Y < QuickZoomMainForm.displayRectangle.Y - this.Height / 2)
                    newLocation.Y = QuickZoomMainForm.displayRectangle.Y - this.Height / 2;
                if (newLocation.Y > QuickZoomMainForm.displayRectangle.Y + QuickZoomMainForm.displayRectangle.Height - this.Height / 2)
                    newLocation.Y = QuickZoomMainForm.displayRectangle.Y + QuickZoomMainForm.displayRectangle.Height - this.Height / 2;
                if (newLocation.X < QuickZoomMainForm.displayRectangle.X - this.Width / 2)
                    newLocation.X = QuickZoomMainForm.displayRectangle.X - this.Width / 2;
                if (newLocation.X > QuickZoomMainForm.displayRectangle.X + QuickZoomMainForm.displayRectangle.Width - this.Width / 2)
                    newLocation.X = QuickZoomMainForm.displayRectangle.X + QuickZoomMainForm.displayRectangle.Width - this.Width / 2;
                Location = newLocation;
                // Records the centre, not the corner, so RememberLastPoint can recentre a lens of
                // any size.
                mLastMagnifierPosition = new Point(Location.X + Width / 2, Location.Y + Height / 2);
                Console.WriteLine("Location: X:" + Location.X.ToString() + " Y:" + Location.Y.ToString() + " E.X: " + e.X.ToString() + " E.Y: " + e.Y.ToString());
            }
            base.OnMouseMove(e);
            // Forces an immediate repaint, so the magnified view tracks the lens as it moves.
            this.Refresh();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // When double buffered, the background is not erased, because the buffer image
            // repaints the whole client area.
            if (mConfiguration.DoubleBuffered)
            {
                return;
            }

            base.OnPaintBackground(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Keeps keyboard focus on the lens, so the KeyDown and KeyUp handlers can end it.
            if (!this.Focused)
            {
                this.Focus();
            }

            if (mBufferImage == null)
            {
                mBufferImage = new Bitmap(this.Width, this.Height);
            }

            Graphics bufferGraphics = Graphics.FromImage(mBufferImage);
            Graphics displayGraphics;

            // With double buffering, everything is drawn into mBufferImage and copied to the
            // screen in one step at the end. Otherwise it is drawn straight to the form.
            if (mConfiguration.DoubleBuffered)
            {
                displayGraphics = bufferGraphics;
            }
            else
            {
                displayGraphics = e.Graphics;
            }

            try
            {
                if (mScreenPaintImage != null) // original screen capture
                {
                    Rectangle drawingArea = new Rectangle(0, 0, this.Width, this.Height);

                    // Calculate the boundary to copy from  
                    int widthContained = (int)(this.Width / mConfiguration.ZoomFactor);
                    int heightContained = (int)(this.Height / mConfiguration.ZoomFactor);
                    // The source rectangle is centred on the lens. With Width 250 and ZoomFactor
                    // 2, widthContained is 125. Left 500 gives xOffset 500 - 62 + 125 = 563, which
                    // is the centre 625 less 62.
                    int xOffset = Left - (widthContained / 2) + (Width / 2);
                    int yOffset = Top - (heightContained / 2) + (Height / 2);
                    // The offset is in screen coordinates; the capture starts at the working
                    // area's origin, so shift by it.
                    xOffset -= ApplicationScreen.WorkingArea.X;
                    yOffset -= ApplicationScreen.WorkingArea.Y;


                    // Fill the magnified area with the corresponding part of the image

                    LeadRect tempRect = new LeadRect(xOffset, yOffset, widthContained, heightContained); // take a subpart of the image
                    // Marks the source rectangle as the image region, so the sharpen below works
                    // on that part rather than the whole capture.
                    Leadtools.RasterRegion RastRegion = new Leadtools.RasterRegion(tempRect);

                    if (RastImg != null)
                    {
                        RastImg.Dispose();
                        RastImg = null;
                    }
                    // Converts the full capture on every paint, so each sharpen starts from the
                    // unsharpened pixels.
                    RastImg = RasterImageConverter.ConvertFromImage(mScreenPaintImage, ConvertFromImageOptions.None);
                    RastImg.SetRegion(null, RastRegion, RasterRegionCombineMode.Set);
                    SharpenCommand Sharpen = new Leadtools.ImageProcessing.Effects.SharpenCommand(mConfiguration.SharpenFactor);
                    Sharpen.Run(RastImg);
                    // Paint only the region
                    RasterImagePainter.Paint(RastImg, displayGraphics, new LeadRect(xOffset, yOffset, widthContained, heightContained),
                                            new LeadRect(drawingArea.X, drawingArea.Y, drawingArea.Width, drawingArea.Height), props);


                    // Draws a 5-pixel ring along the elliptical edge, framing the circular region.
                    Pen pen = new Pen(Brushes.DarkSlateGray);
                    pen.Width = 5;
                    System.Drawing.Drawing2D.GraphicsPath mRound = new System.Drawing.Drawing2D.GraphicsPath();
                    mRound.AddEllipse(this.ClientRectangle);
                    displayGraphics.DrawPath(pen, mRound);
                      RastRegion.MakeEmpty();

                }

                // Draws the lens overlay image, stretched over the whole form, on top of the
                // magnified view.
                if (mImageMagnifier != null && mConfiguration.RelectiveLens)
                {
                    displayGraphics.DrawImage(mImageMagnifier, 0, 0, this.Width, this.Height);
                }

                if (mConfiguration.DoubleBuffered)
                {
                    e.Graphics.DrawImage(mBufferImage, 0, 0, Width, Height);
                }
            }
            catch(RasterException)
            {
                // Any failure while painting rebuilds the whole lens through the owner rather than
                // leaving a half-drawn view.
                QuickZoomMainForm.RefreshMagnify();
            }
            catch
            {
                QuickZoomMainForm.RefreshMagnify();
            }
        }

        private void QuickZoomForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Images are kept while a suspended lens is being reshown, and while a rebuild (which
            // clears IsRefreshScreenCapture until Cleanup) closes the old lens for a new one that
            // reuses the capture. The statics are cleared too, so the next launch does not reuse a
            // disposed bitmap.
            if (!IsMagnifyRunning && IsRefreshScreenCapture)
            {
                if (mImageMagnifier != null)
                {
                    mImageMagnifier.Dispose();
                    mImageMagnifier = null;
                }
                if (mBufferImage != null)
                {
                    mBufferImage.Dispose();
                    mBufferImage = null;
                }
                if (mScreenImage != null)
                {
                    mScreenImage.Dispose();
                    mScreenImage = null;
                    mRefreshScreenImage = null;
                }

                if (mScreenPaintImage != null)
                {
                    mScreenPaintImage.Dispose();
                    mScreenPaintImage = null;
                }
                if (RastImg != null)
                {
                    RastImg.Dispose();
                    RastImg = null;
                }
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // Builds the help file path from a directory read by ZalneDor.GetIniString. F1 then
            // opens a fixed topic in that file, and the event is marked handled.
            string helpPath = ZalneDor.GetIniString("Environment", "SYS") + "\\misario.chm";

            System.Windows.Forms.Help.ShowHelp(this, helpPath, HelpNavigator.Topic, "Misario_Imaging_Help/MainScreen/Using_Instant_Zoom.htm");
            hevent.Handled = true;
            base.OnHelpRequested(hevent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Assigns the context menu to the form so that a right click opens it, and wires the close
        /// and key handlers. The constructor later overrides ClientSize with the configured lens
        /// size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cntMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // cntMenu
            // 
            this.cntMenu.Name = "cntMenu";
            this.cntMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // QuickZoomForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 269);
            this.ContextMenuStrip = this.cntMenu;
            this.Name = "QuickZoomForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MagnifierUI";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.QuickZoomForm_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QuickZoomForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.QuickZoomForm_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion Private Methods
    }
}
