/*
 * Builds a fixed 480x320 Bluetooth screen with a title, a home button that raises HomeClicked, and
 * two tab buttons that switch between two panels placed on the same spot. The constructor sets up
 * both panels first and then fills them through BuildServerPanel and BuildClientPanel. ShowServer
 * is the only place that changes which panel shows and which tab is highlighted. The server panel
 * keeps its transmit and receive totals in fields, so they can be changed after construction. The
 * client panel holds a scan button, a pairing button and a hint label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    internal sealed class BleScreen : UserControl
    {
        /// <summary>
        /// Both panels get the same bounds, so only one may be visible at a time; ShowServer keeps
        /// them opposite.
        /// </summary>
        private readonly Panel _serverPanel = new Panel();
        private readonly Panel _clientPanel = new Panel();
        private readonly Button _serverButton;
        private readonly Button _clientButton;
        /// <summary>
        /// These two labels are fields, unlike the other labels, so their text can be changed after
        /// construction; both start at "0".
        /// </summary>
        private readonly Label _xmitTotal = new Label();
        private readonly Label _rcvTotal = new Label();

        /// <summary>
        /// The home button raises this; with no subscriber the null-conditional call does nothing.
        /// </summary>
        public event Action HomeClicked;

        public BleScreen()
        {
            DoubleBuffered = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            Size = new Size(480, 320);

            Label title = new Label
            {
                Left = 250,
                Top = 7,
                Width = 130,
                Height = 36,
                Text = "BLUETOOTH",
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 16f, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleLeft
            };
            Controls.Add(title);

            Button home = Sc01Theme.MakeHomeButton();
            home.Left = 380;
            home.Top = 5;
            home.Click += (_, __) => HomeClicked?.Invoke();
            Controls.Add(home);

            // The same red is used again in ShowServer, so the starting look matches what clicking
            // SERVER produces.
            Color selected = Color.FromArgb(243, 5, 5);
            _serverButton = Sc01Theme.MakeButton("SERVER", 239, 45, selected, Color.White);
            _serverButton.Left = 0;
            _serverButton.Top = 60;
            _serverButton.Click += (_, __) => ShowServer(true);
            Controls.Add(_serverButton);

            // CLIENT starts in the disabled colour because the client panel starts hidden.
            _clientButton = Sc01Theme.MakeButton("CLIENT", 239, 45, Sc01Theme.ButtonDisableBg, Color.White);
            _clientButton.Left = 240;
            _clientButton.Top = 60;
            _clientButton.Click += (_, __) => ShowServer(false);
            Controls.Add(_clientButton);

            // 110 puts the panels just below the tab buttons, which span y 60 to 105.
            int panelTop = 110;
            _serverPanel.Left = 1;
            _serverPanel.Top = panelTop;
            _serverPanel.Width = 478;
            _serverPanel.Height = 255;
            _serverPanel.BackColor = Color.FromArgb(42, 42, 42);
            Controls.Add(_serverPanel);

            _clientPanel.Left = 1;
            _clientPanel.Top = panelTop;
            _clientPanel.Width = 478;
            _clientPanel.Height = 255;
            _clientPanel.BackColor = Color.FromArgb(42, 42, 42);
            // Hiding the client panel makes SERVER the default tab, which matches the starting
            // button colours.
            _clientPanel.Visible = false;
            Controls.Add(_clientPanel);

            // The panels must already exist and be positioned here, because these methods add
            // child controls to them.
            BuildServerPanel();
            BuildClientPanel();
        }

        private void BuildServerPanel()
        {
            Label userName = new Label
            {
                Left = 10,
                Top = 8,
                Width = 260,
                Height = 36,
                Text = "SC01_BRATETEC_000_00",
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 16f, FontStyle.Regular)
            };
            _serverPanel.Controls.Add(userName);

            const int sideButtonW = 100;
            const int sideButtonH = 45;
            const int gap = 5;
            // 480 - 100 - 5 - 8 = 367, so the side buttons span x 367 to 467 inside the 478-wide
            // panel.
            int rightX = 480 - sideButtonW - gap - 8;

            Button request = Sc01Theme.MakeButton("REQUEST", sideButtonW, sideButtonH, Sc01Theme.ButtonNormalBg, Color.White);
            request.Left = rightX;
            request.Top = 5;
            _serverPanel.Controls.Add(request);

            Button send = Sc01Theme.MakeButton("SEND", sideButtonW, sideButtonH, Sc01Theme.ButtonNormalBg, Color.White);
            send.Left = rightX;
            // The side buttons sit at y 5, 55 and 105, each 45 high with a 5 gap.
            send.Top = 5 + sideButtonH + gap;
            _serverPanel.Controls.Add(send);

            Button address = Sc01Theme.MakeButton("ADDRESS", sideButtonW, sideButtonH, Sc01Theme.ButtonNormalBg, Color.White);
            address.Left = rightX;
            address.Top = 5 + (sideButtonH + gap) * 2;
            _serverPanel.Controls.Add(address);

            // The text box lines up with the SEND row (y 55), left of the side buttons.
            TextBox txt = new TextBox
            {
                Left = 10,
                Top = 5 + sideButtonH + gap,
                Width = 250,
                Height = sideButtonH,
                BackColor = Color.FromArgb(26, 26, 26),
                ForeColor = Color.White,
                BorderStyle = BorderStyle.FixedSingle
            };
            _serverPanel.Controls.Add(txt);

            // row = 5 + 50 * 2 = 105, the same line as the ADDRESS button.
            int row = 5 + (sideButtonH + gap) * 2;
            Label xmitLbl = new Label
            {
                Left = 10,
                Top = row,
                Width = 60,
                Height = 28,
                Text = "XMIT:",
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 12f, FontStyle.Regular)
            };
            _serverPanel.Controls.Add(xmitLbl);

            Label xmitUp = new Label
            {
                Left = 70,
                Top = row,
                Width = 22,
                Height = 28,
                Text = "▲",
                ForeColor = Sc01Theme.ButtonDisableBg,
                Font = new Font("Segoe UI", 12f, FontStyle.Bold)
            };
            _serverPanel.Controls.Add(xmitUp);

            // x 94 is just past the up arrow, which spans 70 to 92.
            _xmitTotal.Left = 94;
            _xmitTotal.Top = row;
            _xmitTotal.Width = 80;
            _xmitTotal.Height = 28;
            _xmitTotal.Text = "0";
            _xmitTotal.ForeColor = Color.White;
            _xmitTotal.Font = new Font("Segoe UI", 12f, FontStyle.Regular);
            _serverPanel.Controls.Add(_xmitTotal);

            Label rcvLbl = new Label
            {
                Left = 200,
                Top = row,
                Width = 50,
                Height = 28,
                Text = "RCV:",
                ForeColor = Color.White,
                Font = new Font("Segoe UI", 12f, FontStyle.Regular)
            };
            _serverPanel.Controls.Add(rcvLbl);

            Label rcvDown = new Label
            {
                Left = 250,
                Top = row,
                Width = 22,
                Height = 28,
                Text = "▼",
                ForeColor = Sc01Theme.ButtonDisableBg,
                Font = new Font("Segoe UI", 12f, FontStyle.Bold)
            };
            _serverPanel.Controls.Add(rcvDown);

            // 250 + 22 + 2 = 274, just past the down arrow.
            _rcvTotal.Left = 274;
            _rcvTotal.Top = row;
            _rcvTotal.Width = 60;
            _rcvTotal.Height = 28;
            _rcvTotal.Text = "0";
            _rcvTotal.ForeColor = Color.White;
            _rcvTotal.Font = new Font("Segoe UI", 12f, FontStyle.Regular);
            _serverPanel.Controls.Add(_rcvTotal);

            Button disconnect = Sc01Theme.MakeButton("DICONNECT", 200, sideButtonH, Sc01Theme.ButtonNormalBg, Color.White);
            disconnect.Left = 5;
            // Placed one button height below the counter row, at y 150.
            disconnect.Top = row + sideButtonH;
            _serverPanel.Controls.Add(disconnect);
        }

        private void BuildClientPanel()
        {
            Button scan = Sc01Theme.MakeButton("SCAN", 100, 45, Sc01Theme.ButtonNormalBg, Color.White);
            scan.Left = 0;
            scan.Top = 0;
            _clientPanel.Controls.Add(scan);

            Button pairing = Sc01Theme.MakeButton("PARING DEVICE", 240, 45, Sc01Theme.ButtonDisableBg, Color.White);
            pairing.Left = 220;
            pairing.Top = 0;
            _clientPanel.Controls.Add(pairing);

            Label hint = new Label
            {
                Left = 8,
                Top = 60,
                Width = 450,
                Height = 40,
                Text = "Client scan list (SC01 layout)",
                ForeColor = Color.Silver
            };
            _clientPanel.Controls.Add(hint);
        }

        /// <summary>
        /// true shows the server panel and highlights SERVER; false does the reverse. Clicking the
        /// tab that is already active just sets the same state again.
        /// </summary>
        private void ShowServer(bool server)
        {
            _serverPanel.Visible = server;
            _clientPanel.Visible = !server;
            Color selected = Color.FromArgb(243, 5, 5);
            _serverButton.BackColor = server ? selected : Sc01Theme.ButtonDisableBg;
            _clientButton.BackColor = server ? Sc01Theme.ButtonDisableBg : selected;
        }
    }
}
