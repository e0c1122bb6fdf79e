// QAView: a table of MainForm.StatusHistory (the device's last status replies) and Home.
using System;
using System.Drawing;
using System.Windows.Forms;
using CALLANOR.Control;
using CALLANOR.Model;

namespace CALLANOR.View
{
    public class QAView : UserControl
    {
        private HBoardPanel hPanel1;
        private HLabel lblHeader;
        private ListView lstHistory;
        private HButton btnHome;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and may touch the list directly. It
        /// fires every second from construction on, whether the view is shown or not.
        /// </summary>
        private Timer timerRefresh;
        private WorkingVariableStructure shownLast;

        public QAView()
        {
            InitializeComponent();
        }

        /// <summary>Refills the table while it shows, whenever a new status has come in.</summary>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            if (!Visible) return;
            WorkingVariableStructure last = MainForm.StatusHistory.Count > 0 ? MainForm.StatusHistory[MainForm.StatusHistory.Count - 1] : null;
            // Entries are compared by reference, so the table is rebuilt only when the newest
            // entry is another object or the history has emptied to null. A hidden view catches up
            // on its first visible tick.
            if (last == shownLast) return;
            shownLast = last;
            lstHistory.BeginUpdate();
            lstHistory.Items.Clear();
            // The values follow the column order set in InitializeComponent.
            foreach (WorkingVariableStructure v in MainForm.StatusHistory)
                lstHistory.Items.Add(new ListViewItem(Array.ConvertAll(new[] { v.AmpUnit, v.ChannelNumber, v.Frequency1, v.TC6, v.Frequency2,
                    v.Power1, v.Power2, v.BathTemperature, v.TC1, v.TC2, v.DisplayFlag }, n => n.ToString())));
            lstHistory.EndUpdate();
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            MainForm.main.TransformPage(VIEW.HOME);
        }

        private void InitializeComponent()
        {
            hPanel1 = new HBoardPanel();
            lblHeader = new HLabel();
            lstHistory = new ListView();
            btnHome = new HButton();
            timerRefresh = new Timer();
            hPanel1.SuspendLayout();
            SuspendLayout();
            timerRefresh.Interval = 1000;
            timerRefresh.Enabled = true;
            timerRefresh.Tick += timerRefresh_Tick;
            hPanel1.BackColor = Color.FromArgb(0, 22, 34);
            hPanel1.BoardWidth = 2;
            hPanel1.BorderColor = Color.FromArgb(37, 87, 103);
            hPanel1.Font = new Font("Arial", 12.75F, FontStyle.Bold);
            hPanel1.ForeColor = Color.FromArgb(15, 188, 242);
            hPanel1.Gap = 10F;
            hPanel1.HeaderText = "";
            hPanel1.Bounds = new Rectangle(0, 0, 800, 480);
            hPanel1.Controls.Add(lblHeader);
            hPanel1.Controls.Add(btnHome);
            hPanel1.Controls.Add(lstHistory);
            lblHeader.Font = new Font("Arial", 12F, FontStyle.Bold);
            lblHeader.ForeColor = Color.FromArgb(132, 225, 255);
            lblHeader.Bounds = new Rectangle(47, 7, 600, 19);
            lblHeader.Text = "QA - STATUS HISTORY";
            btnHome.Name = "btnHome";
            btnHome.Text = "HOME";
            btnHome.Bounds = new Rectangle(680, 40, 100, 30);
            btnHome.Gap = 5;
            btnHome.BackColor = Color.FromArgb(0, 36, 48);
            btnHome.BorderColor = Color.FromArgb(0, 143, 188);
            btnHome.ForeColor = Color.FromArgb(132, 225, 255);
            btnHome.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            btnHome.TextAlign = ContentAlignment.MiddleCenter;
            btnHome.Padding = new Padding(0, 7, 0, 0);
            btnHome.ToolTipText = "Go Home";
            btnHome.Click += btnHome_Click;
            lstHistory.Bounds = new Rectangle(16, 80, 768, 384);
            lstHistory.View = System.Windows.Forms.View.Details;
            lstHistory.FullRowSelect = true;
            lstHistory.BackColor = Color.FromArgb(13, 49, 61);
            lstHistory.ForeColor = Color.FromArgb(20, 162, 241);
            lstHistory.Font = new Font("Arial", 9.75F);
            foreach (string column in new[] { "Amp", "Channel", "Freq 1", "TC6", "Freq 2", "Power 1", "Power 2", "Bath", "TC1", "TC2", "Flag" })
                lstHistory.Columns.Add(column, 68);
            Controls.Add(hPanel1);
            BackColor = Color.FromArgb(0, 22, 34);
            Name = "QAView";
            Size = new Size(800, 480);
            hPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
