/*
 * Fixed-layout 480×320 panel where the user picks a serial port and a baud rate. It never opens a
 * port itself; it raises ConnectRequested with the chosen pair, or DisconnectRequested or
 * HomeClicked, for its owner to act on. The port list comes from BratetecSerial.ListPorts, loaded
 * once at construction and again on Refresh, and keeps the current choice when that port still
 * exists. SelectPort lets the owner push a known port and baud back into the combos, but only
 * picks values already listed.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// Settings screen. Lets the user pick the COM port and baud rate SSD Bravelix will use
    /// as its command/data serial channel.
    /// </summary>
    internal sealed class SettingsScreen : UserControl
    {
        public event Action HomeClicked;
        public event Action<string, int> ConnectRequested;
        public event Action DisconnectRequested;

        private readonly ComboBox _portCombo = new ComboBox();
        private readonly ComboBox _baudCombo = new ComboBox();
        private readonly Label _hint = new Label();

        public SettingsScreen()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            Size = new Size(480, 320);

            // Home button (top-left, icon)
            Button homeButton = Sc01Theme.MakeHomeButton();
            homeButton.Left = 1; homeButton.Top = 5;
            homeButton.Click += (_, _) => HomeClicked?.Invoke();
            Controls.Add(homeButton);

            Label title = new Label {
                Left = 150, Top = 16, Width = 400, Height = 28,
                ForeColor = Color.White, Font = Sc01Theme.TitleFont,
                Text = "SETTINGS  —  BRATETEC serial"
            };
            Controls.Add(title);

            // Row: COM label + combo + refresh
            AddCaption("COM port", 40, 90);
            _portCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _portCombo.Left = 200; _portCombo.Top = 88; _portCombo.Width = 200;
            Controls.Add(_portCombo);

            Button refresh = Sc01Theme.MakeButton("Refresh", 120, 32, Sc01Theme.ButtonNormalBg, Color.White);
            refresh.Left = 420; refresh.Top = 86;
            refresh.Click += (_, _) => ReloadPorts();
            Controls.Add(refresh);

            // Row: baud
            AddCaption("Baud", 40, 140);
            _baudCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _baudCombo.Left = 200; _baudCombo.Top = 138; _baudCombo.Width = 200;
            // Baud values are stored as strings, so the string comparisons in the Connect handler
            // and SelectPort match them. 115200 is selected as the default.
            int[] bauds = { 9600, 14400, 19200, 38400, 57600, 115200, 230400, 460800, 921600, 1_000_000 };
            foreach (int b in bauds) _baudCombo.Items.Add(b.ToString());
            _baudCombo.SelectedItem = "115200";
            Controls.Add(_baudCombo);

            // Connect / Disconnect
            Button connectBtn = Sc01Theme.MakeButton("Connect", 180, 50, Sc01Theme.TitleBar, Color.White);
            connectBtn.Left = 200; connectBtn.Top = 200;
            connectBtn.Click += (_, _) => {
                // With an empty port list nothing is selected, so the click does nothing.
                string? port = _portCombo.SelectedItem as string;
                if (port == null) return;
                // The fallback covers a missing selection; every listed entry parses as an int.
                int baud = int.TryParse(_baudCombo.SelectedItem as string, out int b) ? b : 115200;
                ConnectRequested?.Invoke(port, baud);
            };
            Controls.Add(connectBtn);

            Button disconnectBtn = Sc01Theme.MakeButton("Disconnect", 180, 50, Sc01Theme.ButtonDisableBg, Color.White);
            disconnectBtn.Left = 400; disconnectBtn.Top = 200;
            disconnectBtn.Click += (_, _) => DisconnectRequested?.Invoke();
            Controls.Add(disconnectBtn);

            // Hint
            _hint.Left = 40; _hint.Top = 280; _hint.Width = 800; _hint.Height = 80;
            _hint.ForeColor = Color.Silver;
            _hint.Font = Sc01Theme.HomeLabelFont;
            _hint.Text = "Same UART BRATETEC uses with the WT32-SC01. Default 115200 8N1. SSD Bravelix ACKs every BRATETEC line with 0x06.";
            Controls.Add(_hint);

            // Filling the list here means the screen starts with the first port selected whenever
            // any port exists.
            ReloadPorts();
        }

        /// <summary>
        /// Adds a fixed 150×28 white caption label at the given position.
        /// </summary>
        private void AddCaption(string text, int left, int top)
        {
            Label l = new Label {
                Left = left, Top = top, Width = 150, Height = 28,
                ForeColor = Color.White, Font = Sc01Theme.HomeLabelFont,
                Text = text
            };
            Controls.Add(l);
        }

        public void ReloadPorts()
        {
            // The selection is read before clearing because clearing the items drops it. With COM4
            // selected and COM3 and COM4 listed again, COM4 stays selected; if COM4 is gone, the
            // first entry is chosen.
            string? selected = _portCombo.SelectedItem as string;
            _portCombo.Items.Clear();
            foreach (string p in BratetecSerial.ListPorts()) _portCombo.Items.Add(p);
            if (selected != null && _portCombo.Items.Contains(selected)) _portCombo.SelectedItem = selected;
            else if (_portCombo.Items.Count > 0) _portCombo.SelectedIndex = 0;
        }

        public void SelectPort(string portName, int baud)
        {
            // Values not in the lists are ignored and leave the current selection; a baud of
            // 250000, for example, keeps whatever was selected before.
            if (_portCombo.Items.Contains(portName)) _portCombo.SelectedItem = portName;
            string bs = baud.ToString();
            if (_baudCombo.Items.Contains(bs)) _baudCombo.SelectedItem = bs;
        }
    }
}
