using System;
using System.Drawing;
using System.Windows.Forms;
using Imaging.Reports.ImageUtil;
using Imaging.Reports.ImageUtil.Magnify;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// How the magnifier's lens follows the mouse inside the display rectangle the host gives it.
    /// </summary>
    public class ImageToolsTests
    {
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
    }
}
