using Leadtools;
using Leadtools.Drawing;
using Leadtools.ImageProcessing.Effects;

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Imaging.Reports.ImageUtil.SpotLightTool
{
    /// <summary>
    /// Borderless, top-most elliptical beam that follows the mouse and shows the screen capture
    /// under it, zoomed by the Configuration's ZoomFactor, with its contrast, brightness,
    /// saturation, hue, invert and sharpen applied. Its size is fixed when it is built, so a size
    /// change builds a new form (SpotLightMainForm.RefreshSpotLight).
    /// </summary>
    public partial class SpotLight : Form
    {
        /// <summary>
        /// Owns the modal beam and picks the screen that is captured.
        /// </summary>
        public static IntPtr mainHandle = IntPtr.Zero;
        /// <summary>
        /// While true, FormClosed is not the end of the tool: after Suspend ends the modal loop,
        /// the launcher shows the same form again without blocking.
        /// </summary>
        public static bool IsSpotLightRunning = false;
        /// <summary>
        /// Set by a new launch so the screen is copied again; cleared before a rebuild so the new
        /// beam reuses the last capture (which would otherwise show the old beam).
        /// </summary>
        public static bool IsRefreshScreenCapture = true;
        /// <summary>
        /// Raised by the settings form when an image setting is edited live; its Cancel reverts
        /// only then. Cleared when a beam is shown.
        /// </summary>
        public static bool IsSettingsChanged = false;

        /// <summary>
        /// The last screen capture, kept across rebuilds. Bitmap (0,0) is the working area's
        /// top-left corner.
        /// </summary>
        static Bitmap mScreenImage = null;
        static Rectangle mScreenArea;

        private Configuration mConfiguration;
        private bool _IsSuspended;
        private RasterPaintProperties props;

        public SpotLight(Configuration configuration)
        {
            InitializeComponent();

            mConfiguration = configuration;
            this.Width = mConfiguration.MagnifierWidth;
            this.Height = mConfiguration.MagnifierHeight;
            GraphicsPath beamPath = new GraphicsPath();
            beamPath.AddEllipse(ClientRectangle);
            Region = new Region(beamPath);

            // Suspend_Click addresses the items by index.
            cntMenu.Items.Add("Suspend", null, Suspend_Click);
            cntMenu.Items.Add("Settings", null, Settings_Click);
            cntMenu.Items.Add(new ToolStripSeparator());
            cntMenu.Items.Add("Close", null, Close_Click);

            props = RasterPaintProperties.Default;
            props.PaintDisplayMode = RasterPaintDisplayModeFlags.None;
        }

        public bool IsSuspended
        {
            get { return _IsSuspended; }
            set { _IsSuspended = value; }
        }

        /// <summary>
        /// Used after a modal ShowDialog has returned, to show the same form again without
        /// blocking.
        /// </summary>
        public void ShowAtLocation(Point location)
        {
            this.Show();
            this.Left = location.X;
            this.Top = location.Y;
        }

        /// <summary>
        /// Copies the screen before the beam is visible, so the beam is not in the capture, and
        /// centres the beam on the cursor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (IsRefreshScreenCapture || mScreenImage == null)
            {
                Screen applicationScreen = Screen.FromHandle(mainHandle);
                mScreenArea = applicationScreen.WorkingArea;
                if (mScreenImage != null)
                {
                    mScreenImage.Dispose();
                }
                mScreenImage = new Bitmap(mScreenArea.Width, mScreenArea.Height);
                using (Graphics graphics = Graphics.FromImage(mScreenImage))
                {
                    graphics.CopyFromScreen(mScreenArea.X, mScreenArea.Y, 0, 0, mScreenArea.Size);
                }
            }
            IsSettingsChanged = false;

            Point cursor = Cursor.Position;
            Location = new Point(cursor.X - Width / 2, cursor.Y - Height / 2);
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The beam takes every mouse move, also when the cursor outruns it.
            Capture = true;
        }

        /// <summary>
        /// Ends the tool: the capture is freed and the holder saves the settings.
        /// </summary>
        private void Cleanup()
        {
            IsSpotLightRunning = false;
            Close();
            if (mScreenImage != null)
            {
                mScreenImage.Dispose();
                mScreenImage = null;
            }
            SpotLightMainForm.DisposeSingleton();
        }

        private void Close_Click(object sender, EventArgs e)
        {
            Cleanup();
        }

        /// <summary>
        /// The settings form edits the shared Configuration and repaints this beam while it is
        /// open; the beam is rebuilt afterwards because its size may have changed.
        /// </summary>
        private void Settings_Click(object sender, EventArgs e)
        {
            SpotLightConfiguration configuration = new SpotLightConfiguration(mConfiguration);
            configuration.ShowDialog(this);
            IsRefreshScreenCapture = false;
            SpotLightMainForm.RefreshSpotLight();
        }

        /// <summary>
        /// Suspend leaves the beam where it is and ends the modal loop; with IsSpotLightRunning
        /// set the launcher shows it again without blocking. Release makes it follow the mouse
        /// again.
        /// </summary>
        private void Suspend_Click(object sender, EventArgs e)
        {
            if (!IsSuspended)
            {
                IsSpotLightRunning = true;
                IsSuspended = true;
                DialogResult = DialogResult.OK;
                cntMenu.Items[0].Text = "Release";
                cntMenu.Items[1].Enabled = false;
            }
            else
            {
                IsSuspended = false;
                cntMenu.Items[0].Text = "Suspend";
                cntMenu.Items[1].Enabled = true;
                Capture = true;
            }
        }

        /// <summary>
        /// A left click ends the tool; the right button opens the menu.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                Cleanup();
            }
        }

        /// <summary>
        /// Any key ends the tool.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Cleanup();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!this.IsSuspended)
            {
                // e is client-relative: adding Location gives screen coordinates, and subtracting
                // half the size centres the beam on the cursor. The centre is kept inside
                // displayRectangle.
                Rectangle display = SpotLightMainForm.displayRectangle;
                Point newLocation = new Point(e.X + Location.X - Width / 2, e.Y + Location.Y - Height / 2);
                if (newLocation.X < display.X - Width / 2)
                    newLocation.X = display.X - Width / 2;
                if (newLocation.X > display.X + display.Width - Width / 2)
                    newLocation.X = display.X + display.Width - Width / 2;
                if (newLocation.Y < display.Y - Height / 2)
                    newLocation.Y = display.Y - Height / 2;
                if (newLocation.Y > display.Y + display.Height - Height / 2)
                    newLocation.Y = display.Y + display.Height - Height / 2;
                Location = newLocation;
            }
            base.OnMouseMove(e);
            this.Refresh();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // OnPaint covers the whole client area.
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.Focused)
            {
                this.Focus();
            }
            if (mScreenImage == null)
            {
                return;
            }

            // The part of the capture under the beam's centre, ZoomFactor times smaller than the
            // beam, kept inside the capture.
            int widthContained = Math.Max(1, Math.Min(mScreenImage.Width, (int)(Width / mConfiguration.ZoomFactor)));
            int heightContained = Math.Max(1, Math.Min(mScreenImage.Height, (int)(Height / mConfiguration.ZoomFactor)));
            int xOffset = Left + Width / 2 - widthContained / 2 - mScreenArea.X;
            int yOffset = Top + Height / 2 - heightContained / 2 - mScreenArea.Y;
            xOffset = Math.Max(0, Math.Min(mScreenImage.Width - widthContained, xOffset));
            yOffset = Math.Max(0, Math.Min(mScreenImage.Height - heightContained, yOffset));

            using (Bitmap part = new Bitmap(widthContained, heightContained))
            {
                using (Graphics partGraphics = Graphics.FromImage(part))
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(GetColorMatrix(mConfiguration));
                    partGraphics.DrawImage(mScreenImage, new Rectangle(0, 0, widthContained, heightContained),
                                           xOffset, yOffset, widthContained, heightContained, GraphicsUnit.Pixel, attributes);
                }

                using (RasterImage rasterImage = RasterImageConverter.ConvertFromImage(part, ConvertFromImageOptions.None))
                {
                    SharpenCommand sharpen = new SharpenCommand(mConfiguration.SharpenFactor);
                    sharpen.Run(rasterImage);
                    RasterImagePainter.Paint(rasterImage, e.Graphics, new LeadRect(0, 0, widthContained, heightContained),
                                             new LeadRect(0, 0, Width, Height), props);
                }
            }

            // The ring follows the ellipse; its outer half is clipped by the form's region.
            using (Pen pen = new Pen(Color.DarkSlateGray, 5))
            using (GraphicsPath ring = new GraphicsPath())
            {
                ring.AddEllipse(ClientRectangle);
                e.Graphics.DrawPath(pen, ring);
            }
        }

        /// <summary>
        /// One GDI+ colour matrix for the image settings, applied in this order: contrast and
        /// brightness, saturation, hue, invert. Each setting runs from -1000 to 1000 and 0 leaves
        /// the colours unchanged.
        /// </summary>
        internal static ColorMatrix GetColorMatrix(Configuration configuration)
        {
            // Contrast scales around mid grey from 0 (flat grey) to 2; brightness adds -1 to 1.
            float contrast = 1 + configuration.Contrast / 1000f;
            float offset = 0.5f * (1 - contrast) + configuration.BrightnessFactor / 1000f;
            float[][] matrix = new float[][]
            {
                new float[] { contrast, 0, 0, 0, 0 },
                new float[] { 0, contrast, 0, 0, 0 },
                new float[] { 0, 0, contrast, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { offset, offset, offset, 0, 1 }
            };

            // Saturation from 0 (grey) to 2, mixing each channel with the luminance.
            float saturation = 1 + configuration.SaturationFactor / 1000f;
            float lr = 0.3086f * (1 - saturation);
            float lg = 0.6094f * (1 - saturation);
            float lb = 0.0820f * (1 - saturation);
            matrix = Multiply(matrix, new float[][]
            {
                new float[] { lr + saturation, lr, lr, 0, 0 },
                new float[] { lg, lg + saturation, lg, 0, 0 },
                new float[] { lb, lb, lb + saturation, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 }
            });

            // Hue rotation by -180 to 180 degrees about the grey axis, keeping the luminance.
            double angle = configuration.HueFactor / 1000.0 * Math.PI;
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            matrix = Multiply(matrix, new float[][]
            {
                new float[] { 0.213f + cos * 0.787f - sin * 0.213f, 0.213f - cos * 0.213f + sin * 0.143f, 0.213f - cos * 0.213f - sin * 0.787f, 0, 0 },
                new float[] { 0.715f - cos * 0.715f - sin * 0.715f, 0.715f + cos * 0.285f + sin * 0.140f, 0.715f - cos * 0.715f + sin * 0.715f, 0, 0 },
                new float[] { 0.072f - cos * 0.072f + sin * 0.928f, 0.072f - cos * 0.072f - sin * 0.283f, 0.072f + cos * 0.928f + sin * 0.072f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 }
            });

            if (configuration.IsInvert)
            {
                matrix = Multiply(matrix, new float[][]
                {
                    new float[] { -1, 0, 0, 0, 0 },
                    new float[] { 0, -1, 0, 0, 0 },
                    new float[] { 0, 0, -1, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 },
                    new float[] { 1, 1, 1, 0, 1 }
                });
            }
            return new ColorMatrix(matrix);
        }

        /// <summary>
        /// GDI+ multiplies a row of colour by the matrix, so first * second applies first, then
        /// second.
        /// </summary>
        private static float[][] Multiply(float[][] first, float[][] second)
        {
            float[][] result = new float[5][];
            for (int row = 0; row < 5; row++)
            {
                result[row] = new float[5];
                for (int column = 0; column < 5; column++)
                {
                    for (int k = 0; k < 5; k++)
                    {
                        result[row][column] += first[row][k] * second[k][column];
                    }
                }
            }
            return result;
        }
    }
}
