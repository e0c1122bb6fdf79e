using System.Drawing;
using System.Windows.Forms;

namespace SharpSerialDisplay
{
    /// <summary>
    /// The main window: a tab page each for the QC bench, the SC01 viewers (serial and BLE), the
    /// Bravelix board screens, the 407 flash tool and CALLANOR. The three forms are hosted as child
    /// forms.
    /// </summary>
    public partial class Mainform : Form
    {
        private readonly CustomTools.GETabcontrol tabs = new CustomTools.GETabcontrol();
        public readonly QcPanel qcPanel;
        public readonly SC01ScreenCtrl sc01ScreenCtrl;
        public readonly BLEView bleView;
        public readonly SSD_Bravelix.MainForm bravelix;
        public readonly Bratetec407Flash.MainForm flashTool;
        public readonly CALLANOR.MainForm callanor;

        public Mainform()
        {
            Text = RevisionHistory.GetRevision();
            ClientSize = new Size(1500, 1000);
            StartPosition = FormStartPosition.CenterScreen;
            tabs.Dock = DockStyle.Fill;
            tabs.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabs.SizeMode = TabSizeMode.Fixed;
            tabs.ItemSize = new Size(160, 30);
            AddPage("QC", qcPanel = new QcPanel());
            AddPage("SC01 serial", sc01ScreenCtrl = new SC01ScreenCtrl());
            AddPage("SC01 BLE", bleView = new BLEView());
            AddPage("Bravelix", bravelix = new SSD_Bravelix.MainForm());
            AddPage("407 flash", flashTool = new Bratetec407Flash.MainForm());
            // The serial display holds the amplifier's ports, so CALLANOR leaves them closed.
            CALLANOR.MainForm.LeaveSerialPortsClosed = true;
            AddPage("CALLANOR", callanor = new CALLANOR.MainForm { HostedInParent = true });
            FormClosed += (sender, e) => callanor.Exit();
            Controls.Add(tabs);
            JoinQcPanel();
            JoinSerialDisplay();
        }

        private void AddPage(string title, Control view)
        {
            TabPage page = new TabPage(title);
            if (view is Form form)
            {
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Visible = true;
            }
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            tabs.TabPages.Add(page);
        }
    }
}
