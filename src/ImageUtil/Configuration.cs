using System;

namespace Imaging.Reports.ImageUtil
{
    /// <summary>
    /// Settings kept by the magnifier (configData.xml) and the spotlight (SpotLightconfigData.xml).
    /// Both tools share the class; each reads only the members it uses. Written and read with
    /// XmlUtility, so every member is a public read/write property and the ctor takes no
    /// arguments. The defaults are the ones a missing or unreadable file gives.
    /// </summary>
    public class Configuration
    {
        private int mMagnifierWidth = 250;
        private int mMagnifierHeight = 250;
        private float mZoomFactor = 2.0f;
        private int mSharpenFactor = 0;
        private bool mHideMouseCursor = true;
        private bool mRememberLastPoint = false;
        private bool mDoubleBuffered = true;
        private bool mRelectiveLens = true;
        private int mContrast = 0;
        private int mBrightnessFactor = 0;
        private int mSaturationFactor = 0;
        private int mHueFactor = 0;
        private bool mIsInvert = false;
        private bool mSymmetryChecked = true;

        public Configuration()
        {
        }

        /// <summary>
        /// Lens or beam width in pixels. The spotlight's settings form takes 100 to 1000.
        /// </summary>
        public int MagnifierWidth
        {
            get { return mMagnifierWidth; }
            set { mMagnifierWidth = value; }
        }

        public int MagnifierHeight
        {
            get { return mMagnifierHeight; }
            set { mMagnifierHeight = value; }
        }

        /// <summary>
        /// The painted part of the capture is the form's size divided by this.
        /// </summary>
        public float ZoomFactor
        {
            get { return mZoomFactor; }
            set { mZoomFactor = value; }
        }

        /// <summary>
        /// Passed to SharpenCommand; 0 leaves the image as it is, -1000 to 1000.
        /// </summary>
        public int SharpenFactor
        {
            get { return mSharpenFactor; }
            set { mSharpenFactor = value; }
        }

        /// <summary>
        /// Shows a cross instead of the arrow over the lens.
        /// </summary>
        public bool HideMouseCursor
        {
            get { return mHideMouseCursor; }
            set { mHideMouseCursor = value; }
        }

        /// <summary>
        /// Reopens the lens where the last one was instead of under the cursor.
        /// </summary>
        public bool RememberLastPoint
        {
            get { return mRememberLastPoint; }
            set { mRememberLastPoint = value; }
        }

        /// <summary>
        /// Paints the lens into a bitmap first and copies it to the screen in one step.
        /// </summary>
        public bool DoubleBuffered
        {
            get { return mDoubleBuffered; }
            set { mDoubleBuffered = value; }
        }

        /// <summary>
        /// Draws the glass overlay (Resources.MagControl) over the lens. Spelled as the callers
        /// spell it; the name is also the element name in the saved file.
        /// </summary>
        public bool RelectiveLens
        {
            get { return mRelectiveLens; }
            set { mRelectiveLens = value; }
        }

        /// <summary>
        /// Spotlight contrast, -1000 to 1000, 0 unchanged.
        /// </summary>
        public int Contrast
        {
            get { return mContrast; }
            set { mContrast = value; }
        }

        /// <summary>
        /// Spotlight brightness, -1000 to 1000, 0 unchanged.
        /// </summary>
        public int BrightnessFactor
        {
            get { return mBrightnessFactor; }
            set { mBrightnessFactor = value; }
        }

        /// <summary>
        /// Spotlight saturation, -1000 (grey) to 1000, 0 unchanged.
        /// </summary>
        public int SaturationFactor
        {
            get { return mSaturationFactor; }
            set { mSaturationFactor = value; }
        }

        /// <summary>
        /// Spotlight hue rotation, -1000 to 1000 for -180 to 180 degrees, 0 unchanged.
        /// </summary>
        public int HueFactor
        {
            get { return mHueFactor; }
            set { mHueFactor = value; }
        }

        public bool IsInvert
        {
            get { return mIsInvert; }
            set { mIsInvert = value; }
        }

        /// <summary>
        /// Keeps height equal to width in the settings forms.
        /// </summary>
        public bool SymmetryChecked
        {
            get { return mSymmetryChecked; }
            set { mSymmetryChecked = value; }
        }
    }
}
