using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Imaging.Reports;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// The report window's control, built as ReportDialog builds it (under Xvfb).
    /// </summary>
    public class ReportWindowTests
    {
        [Fact]
        public void ToolbarButtonsHaveTheirImages()
        {
            using (ReportControl ctrl = new ReportControl())
            {
                ToolStrip toolStrip = (ToolStrip)typeof(ReportControl)
                    .GetField("toolStrip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctrl);
                ToolStripItem[] buttons = toolStrip.Items.Cast<ToolStripItem>()
                    .Where(item => item is ToolStripButton || item is ToolStripDropDownButton).ToArray();

                Assert.Equal(22, buttons.Length);
                Assert.All(buttons, button => Assert.NotNull(button.Image));
            }
        }
    }
}
