// HomeView: the start screen leading to the other views and Exit.
using System;
using System.Drawing;
using System.Windows.Forms;
using CALLANOR.Control;

namespace CALLANOR.View
{
    public class HomeView : UserControl
    {
        private HBoardPanel hPanel1;
        private HLabel lblHeader;
        private HButton btnQA;
        private HButton btnSettings;
        private HButton btnOPC;
        private HButton btnExit;

        public HomeView()
        {
            InitializeComponent();
        }

        private void btnQA_Click(object sender, EventArgs e)
        {
            MainForm.main.TransformPage(VIEW.QA);
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            MainForm.main.TransformPage(VIEW.SETTINGS);
        }

        private void btnOPC_Click(object sender, EventArgs e)
        {
            MainForm.main.TransformPage(VIEW.OPC);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            MainForm.main.Exit();
        }

        /// <summary>
        /// Every menu button is 240 wide at x = 280, which centres it in the 800-pixel panel (280 +
        /// 120 = 400). TabIndex takes y, so Tab walks the buttons top to bottom at 130, 200, 270
        /// and 370.
        /// </summary>
        private HButton NewButton(string name, string text, int y, EventHandler click)
        {
            HButton button = new HButton { Name = name, Text = text, Bounds = new Rectangle(280, y, 240, 50), Gap = 8, TabIndex = y,
                BackColor = Color.FromArgb(0, 36, 48), BorderColor = Color.FromArgb(0, 143, 188), ForeColor = Color.FromArgb(132, 225, 255),
                TextAlign = ContentAlignment.MiddleCenter, Padding = new Padding(0, 15, 0, 0), ToolTipText = text };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Buttons are 50 high on a 70-pixel step, leaving 20-pixel gaps between QA, SETTINGS and
        /// OPC, while EXIT at 370 starts 50 below OPC's bottom edge at 320. Layout of the panel and
        /// the view stays suspended until every control is added and placed.
        /// </summary>
        private void InitializeComponent()
        {
            hPanel1 = new HBoardPanel();
            lblHeader = new HLabel();
            btnQA = NewButton("btnQA", "QA", 130, btnQA_Click);
            btnSettings = NewButton("btnSettings", "SETTINGS", 200, btnSettings_Click);
            btnOPC = NewButton("btnOPC", "OPC", 270, btnOPC_Click);
            btnExit = NewButton("btnExit", "EXIT", 370, btnExit_Click);
            hPanel1.SuspendLayout();
            SuspendLayout();
            hPanel1.BackColor = Color.FromArgb(0, 22, 34);
            hPanel1.BoardWidth = 2;
            hPanel1.BorderColor = Color.FromArgb(37, 87, 103);
            hPanel1.Font = new Font("Arial", 12.75F, FontStyle.Bold);
            hPanel1.ForeColor = Color.FromArgb(15, 188, 242);
            hPanel1.Gap = 10F;
            hPanel1.HeaderText = "";
            hPanel1.Bounds = new Rectangle(0, 0, 800, 480);
            hPanel1.Controls.Add(lblHeader);
            hPanel1.Controls.Add(btnQA);
            hPanel1.Controls.Add(btnSettings);
            hPanel1.Controls.Add(btnOPC);
            hPanel1.Controls.Add(btnExit);
            lblHeader.Font = new Font("Arial", 12F, FontStyle.Bold);
            lblHeader.ForeColor = Color.FromArgb(132, 225, 255);
            lblHeader.Bounds = new Rectangle(47, 7, 600, 19);
            lblHeader.Text = "MEGASONIC HYPERCLEAN TEST AND EVALUATION SYSTEM";
            Controls.Add(hPanel1);
            BackColor = Color.FromArgb(0, 22, 34);
            Name = "HomeView";
            Size = new Size(800, 480);
            hPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
