/*
 * Owns the magnifier settings and the one current lens. It keeps a single lazily created instance
 * that loads the settings from an XML file when created and saves them when disposed.
 * LaunchMagnifyGlass starts a lens with a fresh capture. RefreshMagnify replaces the current lens
 * using the capture flag its caller has set. Both block inside the lens's ShowDialog and, if the
 * lens was suspended, reshow it without a modal loop. DisposeSingleton, called when a lens ends,
 * saves the settings and resets the shared state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Imaging.Reports.ImageUtil;


namespace Imaging.Reports.ImageUtil.Magnify
{
    /// <summary>
    /// Wraps a raw window handle as an IWin32Window, so the main application window can own the
    /// modal lens.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }

    public class QuickZoomMainForm : Form
    {
        /// <summary>
        /// A relative name, so the settings file is resolved against the process's current
        /// directory.
        /// </summary>
        private string mConfigFileName = "configData.xml";

        private QuickZoomForm globalZoom;

        private Configuration mConfiguration = new Configuration(); // settings for zoom 
        /// <summary>
        /// The area the lens centre is clamped to in QuickZoomForm.OnMouseMove. SetLocation fills
        /// it. While it stays all zero, the lens is held at one point.
        /// </summary>
        public static System.Drawing.Rectangle displayRectangle = new System.Drawing.Rectangle(0, 0, 0, 0); // to which display the magnify belongs

        private System.ComponentModel.IContainer components;

        #region Smart Singleton
        private static QuickZoomMainForm _Singleton = null;
        /// <summary>
        /// This allow the clean ioc to work
        /// </summary>
        public static void ApplyOrRevertChangesToMagnify()
        {
            // Repaints the current lens, so settings read at paint time, such as zoom and sharpen
            // factors, take effect without a rebuild.
            if (_Singleton != null)
            {
                _Singleton.Focus();
                if (_Singleton.globalZoom != null)
                {
                    _Singleton.globalZoom.Refresh();
                }
            }
        }
        /// <summary>
        /// This allow the clean ioc to work
        /// </summary>
        public static void RefreshMagnify()
        {
            // Closes the current lens and opens a new one with the current settings. It keeps
            // whatever IsRefreshScreenCapture the caller set, so the menu handlers reuse the
            // existing capture.
            if (_Singleton != null)
            {
                // bring focus back to the app
                _Singleton.Focus();

                bool bIsSuspended = _Singleton.globalZoom != null && _Singleton.globalZoom.IsSuspended;
                QuickZoomForm oldZoom = _Singleton.globalZoom;
                // empty the zoom box to free the resources
                if (_Singleton.globalZoom != null)
                {
                    _Singleton.globalZoom.Close();
                }

                _Singleton.globalZoom = new QuickZoomForm(_Singleton.mConfiguration);
                // Blocks until the new lens ends or is suspended.
                _Singleton.globalZoom.ShowDialog(new WindowWrapper(QuickZoomForm.mainHandle));
                // Set when the lens was suspended. The form is then reshown at its current
                // location without a modal loop.
                if (QuickZoomForm.IsMagnifyRunning)
                {
                    _Singleton.globalZoom.ShowAtLocation(_Singleton.globalZoom.Location);
                }
                // Disposed only now: under Mono, disposing the old lens before the new one's modal
                // loop fails.
                if (oldZoom != null)
                {
                    oldZoom.Dispose();
                }
            }
        }

        /// <summary>
        /// Ensures that only one Quick Zoom is present
        /// This allows dllonentry and dllmain clean handle 
        /// </summary>
        /// <returns></returns>
        public static QuickZoomMainForm Get()
        {
            // Creates the instance on first use, which loads the settings. After DisposeSingleton,
            // the next call builds a new instance and loads them again.
            if (_Singleton == null)
            {
                _Singleton = new QuickZoomMainForm();
            }
            return _Singleton;
        }

        /// <summary>
        /// This allows dllonentry and dllmain clean handle
        /// </summary>
        public static void DisposeSingleton()
        {
            // Saving happens here, so settings changed through the lens menu persist only when the
            // magnifier ends.
            if (_Singleton != null)
            {
                _Singleton.SaveConfiguration();
                _Singleton.Dispose();
            }
            _Singleton = null;
            QuickZoomForm.IsMagnifyRunning = false;
            GC.Collect();
            System.Windows.Forms.Cursor.Show();
        }
        #endregion


        /// <summary>
        /// Loads the settings before any lens can be created from them.
        /// </summary>
        public QuickZoomMainForm()
        {
            InitializeComponent();
            GetConfiguration();
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

        }

        /// <summary>
        /// keeping this as an abstraction
        /// by which we can spawn new magnifies which could be customized from the views
        /// </summary>
        public void LaunchMagnifyGlass()
        {
            // Unlike RefreshMagnify, this always asks for a new capture, so each launch shows the
            // screen as it is now.
            if (globalZoom != null)
            {
                globalZoom.Close();
            }
            globalZoom = new QuickZoomForm(mConfiguration);
            QuickZoomForm.IsRefreshScreenCapture = true;
            globalZoom.ShowDialog(new WindowWrapper(QuickZoomForm.mainHandle));
            if (QuickZoomForm.IsMagnifyRunning)
            {
                globalZoom.ShowAtLocation(globalZoom.Location);
            }
        }


        // functions that writes to and reads from xml.

        #region Configuration Data
        private void GetConfiguration()
        {
            try
            {
                // Any failure, such as a missing or malformed file, falls back to default
                // settings.
                mConfiguration = (Configuration)XmlUtility.Deserialize(mConfiguration.GetType(), mConfigFileName);
            }
            catch
            {
                mConfiguration = new Configuration();
            }
        }

        private void SaveConfiguration()
        {
            try
            {
                // Write failures are only logged to the console, and the settings in memory stay
                // unchanged.
                XmlUtility.Serialize(mConfiguration, mConfigFileName);
            }
            catch (Exception e)
            {
                Console.WriteLine("Serialization problem: " + e.Message);
            }
        }
        #endregion

        /// <summary>
        /// Copies each field into the shared static rectangle that bounds lens movement.
        /// </summary>
        public void SetLocation(System.Drawing.Rectangle rect)
        {
            QuickZoomMainForm.displayRectangle.X = rect.X;
            QuickZoomMainForm.displayRectangle.Y = rect.Y;
            QuickZoomMainForm.displayRectangle.Height = rect.Height;
            QuickZoomMainForm.displayRectangle.Width = rect.Width;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickZoomMainForm));
            this.SuspendLayout();
            // 
            // QuickZoomMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 269);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "QuickZoomMainForm";
            this.Text = "SimpleMagnifier";
            this.ResumeLayout(false);

        }
    }

}
