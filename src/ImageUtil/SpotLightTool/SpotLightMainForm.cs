/*
 * Hosts one borderless form that owns the SpotLight window and holds the Configuration every
 * SpotLight is built from. The constructor loads that configuration from XML, and DisposeSingleton
 * saves it back. Get creates the single instance lazily, and the static helpers act on it through
 * _Singleton, doing nothing until Get has run. LaunchSpotLight and RefreshSpotLight close any
 * current SpotLight, build a new one from the shared configuration and show it modally, owned by
 * the window behind SpotLight.mainHandle. When that modal call returns with
 * SpotLight.IsSpotLightRunning still set, they show the window again without a modal loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.ImageUtil.SpotLightTool
{
    public class SpotLightMainForm : Form
    {
        /// <summary>
        /// Passed unchanged to XmlUtility for both loading and saving. It carries no directory.
        /// </summary>
        private string mConfigFileName = "SpotLightconfigData.xml";

        /// <summary>
        /// One instance is shared by every SpotLight this form creates. GetConfiguration replaces
        /// it wholesale.
        /// </summary>
        Configuration mConfiguration = new Configuration();

        /// <summary>
        /// Only repaints the SpotLight that already exists, leaving it open. RefreshSpotLight, by
        /// contrast, replaces the window with a new one.
        /// </summary>
        public static void ApplyOrRevertChangesToSpotLight()
        {
            if (_Singleton != null)
            {
                _Singleton.Focus();
                if (_Singleton.globalSpotLight != null)
                {
                    _Singleton.globalSpotLight.Refresh();
                }
            }
        }

        public static void RefreshSpotLight()
        {
            if (_Singleton != null)
            {
                _Singleton.Focus();
                // Kept here so the old window can be disposed after the new window's modal loop
                // has ended.
                SpotLight oldSpotLight = _Singleton.globalSpotLight;
                if (_Singleton.globalSpotLight != null)
                {
                    _Singleton.globalSpotLight.Close();
                }
                // The new window is built from the current mConfiguration, so settings changed
                // since the last launch take effect here.
                _Singleton.globalSpotLight = new SpotLight(_Singleton.mConfiguration);                
                _Singleton.globalSpotLight.ShowDialog(new WindowWrapper(SpotLight.mainHandle));
                // ShowDialog has returned by now. If the running flag is still set, the window is
                // shown again at the location it last had.
                if (SpotLight.IsSpotLightRunning)
                {
                    _Singleton.globalSpotLight.ShowAtLocation(_Singleton.globalSpotLight.Location);
                }                
                // Disposed only now: under Mono, disposing the old window before the new one's modal
                // loop fails.
                if (oldSpotLight != null)
                {
                    oldSpotLight.Dispose();
                }
            }
        }

        /// <summary>
        /// The current SpotLight window. It is null until the first launch.
        /// </summary>
        private SpotLight globalSpotLight ;

        /// <summary>
        /// Static, so it is shared by all instances. SetLocation copies a rectangle into it one
        /// field at a time.
        /// </summary>
        public static Rectangle displayRectangle;

        public SpotLightMainForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent. A missing or unreadable file leaves a default
            // Configuration.
            GetConfiguration();
            this.FormBorderStyle = FormBorderStyle.None;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        /// <summary>
        /// Any exception during reading or parsing falls back to a new Configuration, so the form
        /// can always be constructed.
        /// </summary>
        private void GetConfiguration()
        {
            try
            {
                mConfiguration = (Configuration)XmlUtility.Deserialize(mConfiguration.GetType(), mConfigFileName);
            }
            catch
            {
                mConfiguration = new Configuration();
            }
        }

        /// <summary>
        /// Failures are only written to the console. The caller is not told whether the save
        /// worked.
        /// </summary>
        private void SaveConfiguration()
        {
            try
            {
                XmlUtility.Serialize(mConfiguration, mConfigFileName);
            }
            catch (Exception e)
            {
                Console.WriteLine("Serialization problem: " + e.Message);
            }
        }


        public void LaunchSpotLight()
        {
            if (globalSpotLight != null)
            {
                globalSpotLight.Close();
            }
            // Every launch sets the zoom in the shared configuration to 1.5, whatever value was
            // loaded. DisposeSingleton later saves that value.
            mConfiguration.ZoomFactor = 1.5f;

            globalSpotLight = new SpotLight(mConfiguration);
            
           
            // Set on each launch. RefreshSpotLight does not set it.
            SpotLight.IsRefreshScreenCapture = true;
            globalSpotLight.ShowDialog(new WindowWrapper(SpotLight.mainHandle));
            if (SpotLight.IsSpotLightRunning)
            {
                globalSpotLight.Show();
            }
        }

        public void SetLocation(Rectangle rect)
        {

            displayRectangle.X = rect.X;
            displayRectangle.Y = rect.Y;
            displayRectangle.Height = rect.Height;
            displayRectangle.Width = rect.Width;
        }

        private static SpotLightMainForm _Singleton = null;

        /// <summary>
        /// The first call runs the constructor, so it also loads the configuration file.
        /// </summary>
        public static SpotLightMainForm Get()
        {
            if (_Singleton == null)
            {
                _Singleton = new SpotLightMainForm();
            }
            return _Singleton;
        }

        /// <summary>
        /// Can be called when no instance exists. In that case the running flag is still cleared
        /// and the cursor shown, but nothing is saved.
        /// </summary>
        public static void DisposeSingleton()
        {
            if (_Singleton != null)
            {
                _Singleton.SaveConfiguration();
                _Singleton.Dispose();
            }
            _Singleton = null;

            SpotLight.IsSpotLightRunning = false;
            GC.Collect();

            Cursor.Show();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpotLightMainForm));
            // 
            // SpotLightMainForm
            // 

            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 269);
            this.Cursor = Cursors.Default;            
            this.Name = "SpotLightMainForm";            
            this.Text = "SpotLight";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
    }

    /// <summary>
    /// Wraps a raw window handle as an IWin32Window so ShowDialog can take SpotLight.mainHandle as
    /// its owner.
    /// </summary>
    public class WindowWrapper : IWin32Window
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
}
