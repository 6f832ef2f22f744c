using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Imaging.Reports.ImageUtil;
using Imaging.Reports.ImageUtil.Magnify;
using Imaging.Reports.ImageUtil.SpotLightTool;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// The magnifier's and spotlight's settings file, and how their windows follow the mouse
    /// inside the display rectangle the host gives them.
    /// </summary>
    public class ImageToolsTests
    {
        [Fact]
        public void SavedSettingsAreTheOnesLoaded()
        {
            Configuration saved = new Configuration();
            saved.MagnifierWidth = 300;
            saved.MagnifierHeight = 150;
            saved.ZoomFactor = 3.5f;
            saved.SharpenFactor = -40;
            saved.HideMouseCursor = !saved.HideMouseCursor;
            saved.RememberLastPoint = !saved.RememberLastPoint;
            saved.DoubleBuffered = !saved.DoubleBuffered;
            saved.RelectiveLens = !saved.RelectiveLens;
            saved.Contrast = 120;
            saved.BrightnessFactor = -300;
            saved.SaturationFactor = 450;
            saved.HueFactor = -600;
            saved.IsInvert = !saved.IsInvert;
            saved.SymmetryChecked = !saved.SymmetryChecked;
            string file = Path.Combine(Path.GetTempPath(), "configData-" + Guid.NewGuid().ToString("N") + ".xml");

            // As the main forms' SaveConfiguration and GetConfiguration do.
            XmlUtility.Serialize(saved, file);
            Configuration loaded = (Configuration)XmlUtility.Deserialize(new Configuration().GetType(), file);
            File.Delete(file);

            foreach (System.Reflection.PropertyInfo property in typeof(Configuration).GetProperties())
            {
                Assert.Equal(property.GetValue(saved), property.GetValue(loaded));
            }
        }

        [Fact]
        public void LensCentreStaysInsideDisplayRectangle()
        {
            QuickZoomMainForm.displayRectangle = new Rectangle(100, 50, 400, 300);
            using (LensProbe lens = new LensProbe(new Configuration()))
            {
                lens.MoveMouse(5000, 5000);
                Assert.Equal(new Point(500, 350), Centre(lens));
                lens.MoveMouse(-5000, -5000);
                Assert.Equal(new Point(100, 50), Centre(lens));
                // Inside the rectangle the lens centres on the cursor: client (200,200) of the
                // lens at (-25,-75) is screen (175,125).
                lens.MoveMouse(200, 200);
                Assert.Equal(new Point(175, 125), Centre(lens));
                lens.PressKey();
            }
        }

        [Fact]
        public void SpotLightCentreStaysInsideDisplayRectangle()
        {
            SpotLightMainForm.displayRectangle = new Rectangle(100, 50, 400, 300);
            using (SpotLightProbe spot = new SpotLightProbe(new Configuration()))
            {
                spot.MoveMouse(5000, 5000);
                Assert.Equal(new Point(500, 350), Centre(spot));
                spot.MoveMouse(-5000, -5000);
                Assert.Equal(new Point(100, 50), Centre(spot));
            }
        }

        private static Point Centre(Form form)
        {
            return new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
        }

        /// <summary>
        /// Raises the lens's own mouse and key handlers.
        /// </summary>
        private class LensProbe : QuickZoomForm
        {
            public LensProbe(Configuration configuration) : base(configuration)
            {
            }

            public void MoveMouse(int x, int y)
            {
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            }

            /// <summary>
            /// Any key ends the magnifier, which also takes its click handler off HookManager.
            /// </summary>
            public void PressKey()
            {
                OnKeyDown(new KeyEventArgs(Keys.Escape));
            }
        }

        private class SpotLightProbe : SpotLight
        {
            public SpotLightProbe(Configuration configuration) : base(configuration)
            {
            }

            public void MoveMouse(int x, int y)
            {
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            }
        }
    }
}
