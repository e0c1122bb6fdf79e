/*
 * Opens the main window, lets it handle its queued messages, then checks the six tab captions in
 * order, that the fourth page's first child is the form's bravelix control, and the title's
 * version prefix.
 */
using System.Linq;
using System.Windows.Forms;
using SharpSerialDisplay;
using Xunit;

namespace SharpSerialDisplay.Tests
{
    /// <summary>
    /// Shares its collection with the QC run tests, so xUnit never runs these Mainform tests side
    /// by side.
    /// </summary>
    [Collection("CALLANOR.MainForm")]
    public class MainformTests
    {
        [Fact]
        public void StartsWithItsSixTabs()
        {
            using (var form = new Mainform())
            {
                form.Show();
                Application.DoEvents();
                TabControl tabs = form.Controls.OfType<TabControl>().Single();
                Assert.Equal(new[] { "QC", "SC01 serial", "SC01 BLE", "Bravelix", "407 flash", "CALLANOR" },
                    tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
                Assert.Same(form.bravelix, tabs.TabPages[3].Controls[0]);
                Assert.StartsWith("SharpSerialDisplay Ver. ", form.Text);
                form.Close();
            }
        }
    }
}
