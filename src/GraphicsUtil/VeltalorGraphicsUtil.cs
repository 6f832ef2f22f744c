/*
 * Holds drawing helpers for images and a custom scroll bar. VeltalorColorMatrix builds a 5x5 GDI+
 * color matrix by multiplying brightness, contrast and saturation steps into one matrix, which
 * GetColorMatrix hands to drawing code. VeltalorScrollBarRenderer checks once whether visual
 * styles are active. It paints the scroll bar track, arrow buttons and thumb by stretching images
 * taken from ScrollBarGraphics, which loads the embedded JPEG pieces on first use and keeps them
 * for the life of the process.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;                      
using System.Runtime.InteropServices;   // DllVersionInfo

using System.Windows.Forms.VisualStyles;           // visual styles
using System.Drawing.Drawing2D;                    // resize

namespace Imaging.Reports.GraphicsUtil
{
    /// <summary>
    /// Rows and columns follow the GDI+ ColorMatrix layout. A color is the row vector (R, G, B, A,
    /// 1) multiplied by the matrix, so row 4 holds per-channel offsets and the diagonal holds
    /// per-channel scales, with channels on a 0 to 1 scale.
    /// </summary>
    public class VeltalorColorMatrix
    {
        /// <summary>
        /// Per-channel luminance weights used by SetSaturation. They sum to exactly 1.0, so a gray
        /// pixel keeps its value at any saturation.
        /// </summary>
        const float LUM_R = 0.3086f;
        const float LUM_G = 0.6094f;
        const float LUM_B = 0.0820f;
        /// <summary>
        /// A jagged 5x5 array indexed [row][column]. SetIdentity and Multiply swap in a new array
        /// instead of editing this one, while the MatrixNN setters edit it in place.
        /// </summary>
        private float[][] mMatrix = new float[5][];

        public VeltalorColorMatrix()
        {
            SetIdentity();
        }

        /// <summary>
        /// Builds a new ColorMatrix from the current values on each call, so it reflects every step
        /// applied so far.
        /// </summary>
        public System.Drawing.Imaging.ColorMatrix GetColorMatrix()
        {
            return new ColorMatrix(mMatrix);
        }

        /// <summary>
        /// The only way to undo earlier steps; the Set methods below do not reset the matrix but
        /// multiply a new step into it.
        /// </summary>
        public void SetIdentity()
        {
            mMatrix = CreateIdentyMatrix();
        }

        /// <summary>
        /// Adds brightness to red, green and blue through the offset row. For example, 0.1 lifts a
        /// 0.5 channel to 0.6.
        /// </summary>
        public void SetBrightness(float brightness)
        {
            float[][] matrix = CreateIdentyMatrix();
            matrix[4][0] = brightness;
            matrix[4][1] = brightness;
            matrix[4][2] = brightness;
            Multiply(matrix);
        }

        /// <summary>
        /// Scales each color channel by contrast about zero, then adds 0.001 to each. For example,
        /// contrast 2 turns a 0.3 channel into 0.601.
        /// </summary>
        public void SetContrast(float contrast)
        {
            float[][] matrix = CreateIdentyMatrix();
            matrix[0][0] = contrast;
            matrix[1][1] = contrast;
            matrix[2][2] = contrast;
            matrix[4][0] = 0.001f;
            matrix[4][1] = 0.001f;
            matrix[4][2] = 0.001f;
            Multiply(matrix);
        }


        /// <summary>
        /// Blends each channel with a luminance-weighted gray. Saturation 1 gives the identity, 0
        /// makes every channel 0.3086R + 0.6094G + 0.0820B, and values above 1 push colors away
        /// from gray because the complement turns negative.
        /// </summary>
        public void SetSaturation(float saturation)
        {
            float SaturationComplement = 1.0f - saturation;
            float SaturationComplementR = LUM_R * SaturationComplement;
            float SaturationComplementG = LUM_G * SaturationComplement;
            float SaturationComplementB = LUM_B * SaturationComplement;


            float[][] matrix = CreateIdentyMatrix();

            // Row i holds the weight of input channel i, so row 0 is red's contribution to each
            // output channel. The extra saturation term on the diagonal keeps part of each
            // channel's own value.
            matrix[0][0] = SaturationComplementR + saturation;
            matrix[0][1] = SaturationComplementR;
            matrix[0][2] = SaturationComplementR;
            matrix[1][0] = SaturationComplementG;
            matrix[1][1] = SaturationComplementG + saturation;
            matrix[1][2] = SaturationComplementG;
            matrix[2][0] = SaturationComplementB;
            matrix[2][1] = SaturationComplementB;
            matrix[2][2] = SaturationComplementB + saturation;

            Multiply(matrix);

        }
        /// <summary>
        /// Computes mx times the current matrix and stores the product as the new matrix. Colors
        /// are row vectors multiplied from the left, so the step passed in acts on a color first
        /// and steps applied earlier act after it. For example, SetBrightness followed by
        /// SetContrast scales by contrast before adding brightness.
        /// </summary>
        private void Multiply(float[][] mx)
        {
            float[][] temp = new float[5][];
            for (int i = 0; i < 5; i++)
            {
                temp[i] = new float[5];
            }

            int size = 5;
            // One column of the current matrix is copied out per output column. Results go to
            // temp, so no input cell is overwritten while the product is still being formed.
            float[] column = new float[5];
            for (int j = 0; j < 5; j++)
            {
                for (int k = 0; k < 5; k++)
                {
                    column[k] = mMatrix[k][j];
                }
                for (int i = 0; i < 5; i++)
                {
                    float[] row = mx[i];
                    float s = 0;
                    for (int k = 0; k < size; k++)
                    {
                        s += row[k] * column[k];
                    }
                    temp[i][j] = s;
                }
            }
            mMatrix = temp;
        }

        /// <summary>
        /// Matrix00 through Matrix44 expose each cell as MatrixRowColumn. The setters write
        /// straight into the current array; a later Set call multiplies on top of the edited
        /// values, while SetIdentity discards them.
        /// </summary>
        public float Matrix00
        {
            get
            {
                return mMatrix[0][0];
            }
            set
            {
                mMatrix[0][0] = value;
            }
        }
        public float Matrix01
        {
            get
            {
                return mMatrix[0][1];
            }
            set
            {
                mMatrix[0][1] = value;
            }
        }
        public float Matrix02
        {
            get
            {
                return mMatrix[0][2];
            }
            set
            {
                mMatrix[0][2] = value;
            }
        }
        public float Matrix03
        {
            get
            {
                return mMatrix[0][3];
            }
            set
            {
                mMatrix[0][3] = value;
            }
        }
        public float Matrix04
        {
            get
            {
                return mMatrix[0][4];
            }
            set
            {
                mMatrix[0][4] = value;
            }
        }
        public float Matrix10
        {
            get
            {
                return mMatrix[1][0];
            }
            set
            {
                mMatrix[1][0] = value;
            }
        }
        public float Matrix11
        {
            get
            {
                return mMatrix[1][1];
            }
            set
            {
                mMatrix[1][1] = value;
            }
        }
        public float Matrix12
        {
            get
            {
                return mMatrix[1][2];
            }
            set
            {
                mMatrix[1][2] = value;
            }
        }
        public float Matrix13
        {
            get
            {
                return mMatrix[1][3];
            }
            set
            {
                mMatrix[1][3] = value;
            }
        }
        public float Matrix14
        {
            get
            {
                return mMatrix[1][4];
            }
            set
            {
                mMatrix[1][4] = value;
            }
        }

        public float Matrix20
        {
            get
            {
                return mMatrix[2][0];
            }
            set
            {
                mMatrix[2][0] = value;
            }
        }
        public float Matrix21
        {
            get
            {
                return mMatrix[2][1];
            }
            set
            {
                mMatrix[2][1] = value;
            }
        }
        public float Matrix22
        {
            get
            {
                return mMatrix[2][2];
            }
            set
            {
                mMatrix[2][2] = value;
            }
        }
        public float Matrix23
        {
            get
            {
                return mMatrix[2][3];
            }
            set
            {
                mMatrix[2][3] = value;
            }
        }
        public float Matrix24
        {
            get
            {
                return mMatrix[2][4];
            }
            set
            {
                mMatrix[2][4] = value;
            }
        }

        public float Matrix30
        {
            get
            {
                return mMatrix[3][0];
            }
            set
            {
                mMatrix[3][0] = value;
            }
        }
        public float Matrix31
        {
            get
            {
                return mMatrix[3][1];
            }
            set
            {
                mMatrix[3][1] = value;
            }
        }
        public float Matrix32
        {
            get
            {
                return mMatrix[3][2];
            }
            set
            {
                mMatrix[3][2] = value;
            }
        }
        public float Matrix33
        {
            get
            {
                return mMatrix[3][3];
            }
            set
            {
                mMatrix[3][3] = value;
            }
        }
        public float Matrix34
        {
            get
            {
                return mMatrix[3][4];
            }
            set
            {
                mMatrix[3][4] = value;
            }
        }

        /// <summary>
        /// Row 4 is the offset row that SetBrightness and SetContrast fill. Values set here are
        /// added to red, green, blue and alpha in that order.
        /// </summary>
        public float Matrix40
        {
            get
            {
                return mMatrix[4][0];
            }
            set
            {
                mMatrix[4][0] = value;
            }
        }
        public float Matrix41
        {
            get
            {
                return mMatrix[4][1];
            }
            set
            {
                mMatrix[4][1] = value;
            }
        }
        public float Matrix42
        {
            get
            {
                return mMatrix[4][2];
            }
            set
            {
                mMatrix[4][2] = value;
            }
        }
        public float Matrix43
        {
            get
            {
                return mMatrix[4][3];
            }
            set
            {
                mMatrix[4][3] = value;
            }
        }
        public float Matrix44
        {
            get
            {
                return mMatrix[4][4];
            }
            set
            {
                mMatrix[4][4] = value;
            }
        }

        /// <summary>
        /// Returns a fresh 5x5 identity on each call, so callers can edit it without touching any
        /// other matrix.
        /// </summary>
        private float[][] CreateIdentyMatrix()
        {
            float[][] res = new float[5][];
            for (int i = 0; i < 5; i++)
            {
                res[i] = new float[5];
            }
            res[0][0] = 1.0f;
            res[1][1] = 1.0f;
            res[2][2] = 1.0f;
            res[3][3] = 1.0f;
            res[4][4] = 1.0f;

            return res;
        }
    }



    /// <summary>
    /// Paints scroll bar parts from bitmaps rather than from the system theme. The state argument
    /// picks among normal, hot, pressed and disabled images where ScrollBarGraphics has them.
    /// </summary>
    public class VeltalorScrollBarRenderer
    {
        /// <summary>
        /// Cache for VisualStylesEnabled, shared by all callers. The check runs once per process,
        /// and later calls return the stored answer.
        /// </summary>
        static bool mVisualStylesChecked = false;
        static bool mVisualStylesEnabled = false;

        [DllImport("comctl32.dll", CallingConvention = CallingConvention.StdCall)]
        extern static int DllGetVersion (ref DLLVERSIONINFO version);

        [DllImport("kernel32.dll")]
        static extern IntPtr LoadLibrary(string path);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        static extern UIntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool FreeLibrary(IntPtr hModule);
        
        [DllImport("uxtheme.dll")]
        private extern static bool IsThemeActive();

        [DllImport("uxtheme.dll")]
        private extern static bool IsAppThemed();

        /// <summary>
        /// Reports visual styles as enabled only on NT-family Windows 5.1 or later, when comctl32
        /// reports major version 6 or higher and uxtheme says a theme is active and applied to this
        /// application.
        /// </summary>
        public static bool VisualStylesEnabled()
        {
            if (mVisualStylesChecked == true)  
                 return mVisualStylesEnabled;

            // Set before the check so that any failing branch below leaves the cached answer at
            // false. For example, Windows 5.0 returns false now and on every later call.
            mVisualStylesChecked = true;

            OperatingSystem os = Environment.OSVersion;

            if (os.Platform == PlatformID.Win32NT)
            {
                if ((os.Version.Major == 5 && os.Version.Minor >= 1) || os.Version.Major > 5)
                {
                    // comctl dll version is 6 minimum
                    DLLVERSIONINFO dllVer = new DLLVERSIONINFO();
                    // DllGetVersion needs cbSize to hold the structure size before the call.
                    dllVer.cbSize = Marshal.SizeOf(typeof(DLLVERSIONINFO));
                    
                    if (DllGetVersion(ref dllVer) == 0)   // this returns 0 if successful
                    {
                        mVisualStylesEnabled = dllVer.dwMajorVersion > 5 && VeltalorScrollBarRenderer.IsThemeActive() && VeltalorScrollBarRenderer.IsAppThemed();
                        return mVisualStylesEnabled;        
                    }
                }
            }
            
            // Reached when the platform, OS version or DllGetVersion check fails.
            return false;
        }

        /// <summary>
        /// Fills the whole track area with one light gray, whatever the state.
        /// </summary>
        public static void DrawTrack(Graphics g, Rectangle bounds, VeltalorScrollbarState state)
        {
            g.FillRectangle(new SolidBrush(Color.FromArgb(245, 245, 245)), bounds);
        }

        public static void DrawArrowUpButton(Graphics g, Rectangle bounds, VeltalorScrollbarState state)
        {
            Image img = ScrollBarGraphics.Get().GetButtonUp(state);
            // The full button image is stretched into bounds, so the button scales with the scroll
            // bar's size.
            g.DrawImage(img, bounds, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
        }

        public static void DrawArrowDownButton(Graphics g, Rectangle bounds, VeltalorScrollbarState state)
        {
            Image img = ScrollBarGraphics.Get().GetButtonDown(state);
            g.DrawImage(img, bounds, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Draws the thumb as three slices: fixed-height top and bottom caps, a stretched middle
        /// and a centered grip. When bounds are too short for both caps, the two caps are squeezed
        /// into halves instead.
        /// </summary>
        public static void DrawVerticalThumb(Graphics g, Rectangle bounds, VeltalorScrollbarState state)
        {
            Image topImg = ScrollBarGraphics.Get().GetThumbTop(state);
            Image middleImg = ScrollBarGraphics.Get().GetThumbMiddle(state);
            Image bottomImg = ScrollBarGraphics.Get().GetThumbBottom(state);

            if (bounds.Height > topImg.Height + bottomImg.Height)
            {
                // draw top
                g.DrawImage(topImg, new Rectangle(bounds.Left, bounds.Top, bounds.Width, topImg.Height), new Rectangle(0, 0, topImg.Width, topImg.Height), GraphicsUnit.Pixel);

                // draw middle
                int middleHeight = bounds.Height - topImg.Height - bottomImg.Height;
                // The middle fills whatever the caps leave; a 40-pixel thumb with 5-pixel caps
                // gets a 30-pixel middle. Its source rectangle leaves out the image's last row.
                g.DrawImage(middleImg, new Rectangle(bounds.Left, bounds.Top + topImg.Height, bounds.Width, middleHeight), new Rectangle(0, 0, middleImg.Width, middleImg.Height - 1 ), GraphicsUnit.Pixel);
                // draw bottom
                g.DrawImage(bottomImg, new Rectangle(bounds.Left, bounds.Top + topImg.Height + middleHeight, bounds.Width, bottomImg.Height), new Rectangle(0, 0, bottomImg.Width, bottomImg.Height), GraphicsUnit.Pixel);

                // draw thumb grip
                Image thumbgrip = ScrollBarGraphics.Get().GetThumbGrip();
                // The grip is drawn at its natural size, centered in the whole thumb with integer
                // division, so an odd leftover pixel falls below and to the right.
                g.DrawImage(thumbgrip, new Rectangle(bounds.Left + (bounds.Width - thumbgrip.Width) / 2,
                                                     bounds.Top + (bounds.Height - thumbgrip.Height) / 2,
                                                     thumbgrip.Width, thumbgrip.Height), new Rectangle(0, 0, thumbgrip.Width, thumbgrip.Height), GraphicsUnit.Pixel);
            }
            else
            {
                // Each cap gets bounds.Height / 2 rows. For example, a height of 9 gives two 4-row
                // halves at offsets 0 and 4.
                g.DrawImage(topImg, new Rectangle(bounds.Left, bounds.Top, bounds.Width, bounds.Height / 2), new Rectangle(0, 0, topImg.Width, topImg.Height), GraphicsUnit.Pixel);
                g.DrawImage(bottomImg, new Rectangle(bounds.Left, bounds.Top + bounds.Height / 2, bounds.Width, bounds.Height / 2), new Rectangle(0, 0, bottomImg.Width, bottomImg.Height), GraphicsUnit.Pixel);
            }

        }
    }


    /// <summary>
    /// Holds the scroll bar bitmaps. All thirteen images are decoded from embedded resources in the
    /// first Get call and shared by every caller after that.
    /// </summary>
    class ScrollBarGraphics
    {
        private static ScrollBarGraphics mSingleton;

        private Image mButtonUp;
        private Image mButtonUpOver;
        private Image mButtonUpDisabled;
        private Image mButtonDown;
        private Image mButtonDownOver;
        private Image mButtonDownDisabled;
        
        private Image mThumbTop;
        private Image mThumbMiddle;
        private Image mThumbBottom;
        private Image mThumbTopOver;
        private Image mThumbMiddleOver;
        private Image mThumbBottomOver;

        private Image mThumbgrip;

        protected ScrollBarGraphics()
        {
            // Resource names have to match the embedded files exactly, including the
            // Imaging.Reports.Resources prefix. A missing name makes GetManifestResourceStream
            // return null and Image.FromStream throw.
            mButtonUp = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarUp.jpg"));
            mButtonUpOver = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarUpOver.jpg"));
            mButtonUpDisabled = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarUpDisabled.jpg"));

            mButtonDown = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarDown.jpg"));
            mButtonDownOver = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarDownOver.jpg"));
            mButtonDownDisabled = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarDownDisabled.jpg"));

            mThumbTop = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarThumbTop.jpg"));
            mThumbMiddle = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarThumbMiddle.jpg"));
            mThumbBottom = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarThumbBottom.jpg"));

            mThumbTopOver = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarThumbTopOver.jpg"));
            mThumbMiddleOver = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarThumbMiddleOver.jpg"));
            mThumbBottomOver = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarThumbBottomOver.jpg"));

            mThumbgrip = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.ScrollbarThumbMiddleGrip.jpg"));
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards. The
        /// protected constructor leaves construction to this method and to subclasses.
        /// </summary>
        public static ScrollBarGraphics Get()
        {
            if (mSingleton == null)
            {
                mSingleton = new ScrollBarGraphics();
            }
            return mSingleton;
        }

        /// <summary>
        /// Hot and Pressed share the Over image and Disabled has its own; any other state returns
        /// null.
        /// </summary>
        public Image GetButtonUp(VeltalorScrollbarState state)
        {
            if(state == VeltalorScrollbarState.Normal)
            {
                return mButtonUp;
            }
            else if(state == VeltalorScrollbarState.Hot || state == VeltalorScrollbarState.Pressed)
            {
                return mButtonUpOver;
            }
            else if(state == VeltalorScrollbarState.Disabled)
            {
                return mButtonUpDisabled;
            }

            return null;
        }

        public Image GetButtonDown(VeltalorScrollbarState state)
        {
            if (state == VeltalorScrollbarState.Normal)
            {
                return mButtonDown;
            }
            else if (state == VeltalorScrollbarState.Hot || state == VeltalorScrollbarState.Pressed)
            {
                return mButtonDownOver;
            }
            else if (state == VeltalorScrollbarState.Disabled)
            {
                return mButtonDownDisabled;
            }

            return null;
        }

        /// <summary>
        /// The thumb has no disabled images: only Normal, Hot and Pressed return an image, and
        /// every other state returns null. The middle and bottom getters follow the same rule.
        /// </summary>
        public Image GetThumbTop(VeltalorScrollbarState state)
        {
            if (state == VeltalorScrollbarState.Normal)
            {
                return mThumbTop;
            }
            else if (state == VeltalorScrollbarState.Hot || state == VeltalorScrollbarState.Pressed)
            {
                return mThumbTopOver;
            }

            return null;
        }

        public Image GetThumbMiddle(VeltalorScrollbarState state)
        {
            if (state == VeltalorScrollbarState.Normal)
            {
                return mThumbMiddle;
            }
            else if (state == VeltalorScrollbarState.Hot || state == VeltalorScrollbarState.Pressed)
            {
                return mThumbMiddleOver;
            }

            return null;
        }

        public Image GetThumbBottom(VeltalorScrollbarState state)
        {
            if (state == VeltalorScrollbarState.Normal)
            {
                return mThumbBottom;
            }
            else if (state == VeltalorScrollbarState.Hot || state == VeltalorScrollbarState.Pressed)
            {
                return mThumbBottomOver;
            }

            return null;
        }

        /// <summary>
        /// The grip has a single image, used for every state.
        /// </summary>
        public Image GetThumbGrip()
        {
            return mThumbgrip;
        }
    }


    
}
