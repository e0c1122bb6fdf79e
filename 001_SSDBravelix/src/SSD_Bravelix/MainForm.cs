/*
 * Main window of a WinForms tool. It hosts one 480x320 device-style screen at a time beside a
 * capture pane, and connects those screens to a serial link or to an outside line source. Lines
 * from the port or from FeedIncomingLine go to CmdProcessor on the UI thread. The processor's
 * events then update the screens and the status label. Screen buttons turn into text commands
 * through SendToBratetec. That method writes to the port, or, after EnableExternalSerial, raises
 * OutgoingLine. A splash screen shows first, and a one-shot timer replaces it with the home
 * screen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// Owns every screen instance for the life of the form and swaps them in and out of
    /// _screenHost. A placeholder screen is the only screen it creates on demand.
    /// </summary>
    public sealed class MainForm : Form
    {
        private readonly BratetecSerial _serial = new BratetecSerial();
        private readonly CmdProcessor _processor = new CmdProcessor();

        private readonly Panel _screenHost = new Panel();
        /// <summary>
        /// The screen now in _screenHost. ShowScreen uses it to skip redundant swaps and to dispose
        /// a placeholder that is being left, and the splash timer checks it.
        /// </summary>
        private Control _currentScreen;

        private readonly SplashScreen _splash = new SplashScreen();
        private readonly HomeScreen _home = new HomeScreen();
        private readonly TuneScreen _tune = new TuneScreen();
        private readonly BratetecScreen _bratetec = new BratetecScreen();
        private readonly DiagScreen _diag = new DiagScreen();
        private readonly CommScreen _comm = new CommScreen();
        private readonly SettingsScreen _settings = new SettingsScreen();
        private readonly BleScreen _ble = new BleScreen();
        private readonly BleSetupScreen _bleSetup = new BleSetupScreen();
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and can touch controls directly.
        /// </summary>
        private readonly Timer _splashTimer = new Timer();
        private readonly ComboBox _portCombo = new ComboBox();
        private readonly ComboBox _baudCombo = new ComboBox();
        private readonly Button _connectButton = new Button();
        private readonly Label _statusLabel = new Label();
        private readonly MenuStrip _menu = new MenuStrip();
        private readonly Panel _toolbar = new Panel();

        private readonly SplitContainer _split = new SplitContainer();
        /// <summary>
        /// Shows the latest frame from _bleSetup.CaptureReady. ShowCapturedFrame disposes the image
        /// it replaces.
        /// </summary>
        private readonly PictureBox _sc01CapturePane = new PictureBox();
        private readonly Label _captureHint = new Label();

        /// <summary>
        /// Does not change screens; the captured frame comes back through _bleSetup.CaptureReady.
        /// </summary>
        private async void BleCaptureMenu_Click(object _, EventArgs __)
        {
            await _bleSetup.CaptureAsync();
        }

        /// <summary>
        /// Switches to the BLE setup screen before awaiting, so the sequence runs on the visible
        /// screen.
        /// </summary>
        private async void BleSdCardFilesMenu_Click(object _, EventArgs __)
        {
            ShowScreen(_bleSetup);
            await _bleSetup.RunSdCardSequenceAsync();
        }

        private async void BlePingMenu_Click(object _, EventArgs __)
        {
            await _bleSetup.PingAsync();
        }

        public MainForm()
        {
            Text = RevisionHistory.TitleBar;
            Font = Sc01Theme.UiFont;
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            BackColor = Sc01Theme.ToolbarBg;
            MainMenuStrip = _menu;

            // If the executable's icon can't be read, the error is ignored and the form keeps its
            // default icon.
            try
            {
                Icon icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
                if (icon != null) Icon = icon;
            }
            catch (Exception) { }

            // Docking is applied from the last-added control backwards, so the menu takes the top
            // edge, the toolbar goes below it, and the split fills the rest.
            BuildMenu();
            BuildToolbar();
            BuildSplitPanels();
            Controls.Add(_split);
            Controls.Add(_toolbar);
            Controls.Add(_menu);
            // With a 24-pixel menu and a 36-pixel toolbar, panelY is 60 and the client size is
            // 968x380, which leaves exactly 320 rows for the screen. The width is 480 + 8
            // (splitter) + 480.
            int panelY = Math.Max(_menu.Height, 24) + Math.Max(_toolbar.Height, 36);
            ClientSize = new Size(968, panelY + 320);

            // Clamps the splitter so Panel2 keeps at least 50 pixels. When the split spans the
            // 968-pixel client width, maxWidth is 968 - 8 - 50 = 910, so 480 is kept. The minimum
            // sizes are set first so this distance is accepted.
            int maxWidth = _split.Width - _split.SplitterWidth - 50;
            if (maxWidth < 50) maxWidth = 50;
            int desired = 480;
            if (desired > maxWidth) desired = maxWidth;
            _split.Panel1MinSize = 50;
            _split.Panel2MinSize = 50;
            _split.SplitterDistance = desired;

            _home.Navigate += ShowNamedScreen;
            _tune.HomeClicked += () => ShowScreen(_home);
            _tune.ScanClicked += () => SendToBratetec("M801 I666 T0 C0");
            // Clears the tuning state locally before the stop command goes out, without waiting
            // for TuneFinished.
            _tune.StopClicked += () => { _tune.SetTuning(false); SendToBratetec("M801 I661 T255"); };
            _tune.SaveClicked += () => SendToBratetec("M801 I665 T0 C6");
            // Sends one command per usable peak, with the array index as the T value. A peak is
            // skipped if it is 0 or less, or if p + 10 falls outside the processor's start and
            // stop range. For example, with a range of 100 to 1000 and peaks {0, 500}, index 0 is
            // skipped, and index 1 gives 510, which is in range, so "M801 I0 T1 A500" is sent.
            _tune.ApplyClicked += peaks => {
                for (int i = 0; i < peaks.Length; i++) {
                    int p = peaks[i];
                    if (p <= 0) continue;
                    int minF = p + 10;
                    if (minF < _processor.StartFrequency || minF > _processor.StopFrequency) continue;
                    SendToBratetec($"M801 I0 T{i} A{p}");
                }
            };

            _bratetec.HomeClicked += () => ShowScreen(_home);
            _bratetec.CommClicked += () => ShowScreen(_comm);
            _bratetec.SwapClicked += () => ShowScreen(_diag);
            _bratetec.SendCommand += SendToBratetec;
            _diag.HomeClicked += () => ShowScreen(_home);
            _diag.SwapClicked += () => ShowScreen(_comm);
            // The byte is sent as a single character, and SendToBratetec adds the newline.
            _diag.SendByte += b => SendToBratetec(((char)b).ToString());
            _diag.SendCommand += SendToBratetec;
            _comm.HomeClicked += () => ShowScreen(_home);
            _comm.SwapClicked += () => ShowScreen(_bratetec);
            _settings.HomeClicked += () => ShowScreen(_home);
            // In external-serial mode the settings screen cannot open or close the local port.
            _settings.ConnectRequested += (port, baud) => { if (!UseExternalSerial) OpenPort(port, baud); };
            _ble.HomeClicked += () => ShowScreen(_home);
            _bleSetup.HomeClicked += () => ShowScreen(_home);
            _bleSetup.CaptureReady += frame => ShowCapturedFrame(frame);
            _settings.DisconnectRequested += () => {
                if (!UseExternalSerial) _serial.Close();
                _connectButton.Text = "Connect";
            };

            // These handlers touch screens directly. They depend on HandleLine running on the UI
            // thread, which the LineReceived handler and FeedIncomingLine both arrange.
            _processor.BratetecLineText += (i, text) => _bratetec.SetLineText(i, text);
            _processor.BratetecLineColor += (i, color) => _bratetec.SetLineColor(i, color);
            _processor.BratetecButtonText += (i, text) => _bratetec.SetKeyText(i, text);
            _processor.BratetecButtonColor += (i, color) => _bratetec.SetKeyColor(i, color);
            // BeginInvoke queues the update on the UI thread. The IsDisposed check keeps it from
            // being queued after the form is gone.
            _processor.TunePointReceived += (ch, f, pw) => {
                if (IsDisposed) return;
                BeginInvoke(new Action(() => _tune.AddPoint(ch, f, pw)));
            };
            // A range report starts a tuning run. It sets the axis, marks the run as active and
            // brings the tune screen forward, all in one queued call.
            _processor.TuneRangeReceived += (start, stop) => {
                if (IsDisposed) return;
                BeginInvoke(new Action(() => {
                    _tune.SetFrequencyRange(start, stop);
                    _tune.SetTuning(true);
                    ShowScreen(_tune);
                }));
            };
            _processor.TuneFinished += () => {
                if (IsDisposed) return;
                BeginInvoke(new Action(() => _tune.SetTuning(false)));
            };
            _processor.StatusText += text => {
                if (IsDisposed) return;
                // Func<string> is used because the assignment expression yields the text. The
                // effect is the same as an Action.
                BeginInvoke(new Func<string>(() => _statusLabel.Text = text));
            };
            _processor.ProcessStatus += text => {
                if (IsDisposed) return;
                BeginInvoke(new Func<string>(() => _statusLabel.Text = text));
            };
            _processor.DiagLineText += (i, text) => _diag.ApplyCsvBlock(i, text);
            _processor.DiagLineColor += (i, color) => _diag.SetLineColor(i, color);
            _serial.LineReceived += line => {
                if (IsDisposed) return;
                // Marshals only when the serial event arrives off the UI thread. Otherwise it
                // handles the line right away, so lines stay in order either way.
                if (InvokeRequired) BeginInvoke(new Action(() => _processor.HandleLine(line)));
                else _processor.HandleLine(line);
            };
            _serial.StatusChanged += text => {
                if (IsDisposed) return;
                BeginInvoke(new Func<string>(() => _statusLabel.Text = text));
            };
            _serial.LogLine += text => _comm.AppendLog(text);

            // splash first; home screen once the splash timer fires, if no other screen came first
            _currentScreen = _splash;
            // Added directly instead of through ShowScreen, because _currentScreen is already the
            // splash. ShowScreen would otherwise return early without hosting it.
            _screenHost.Controls.Add(_splash);
            // 5000 ms, so the splash stays about five seconds.
            _splashTimer.Interval = 5000;
            _splashTimer.Tick += (_, __) => {
                // Stopped on the first tick, so the timer fires once. If the user has already
                // opened another screen, that screen stays.
                _splashTimer.Stop();
                try { AppLog.Write("splash done, show home"); if (_currentScreen == _splash) ShowScreen(_home); }
                catch (Exception ex) { AppLog.Write("splash home failed " + ex); }
            };
            _splashTimer.Start();

            // The port list must be filled first, because LoadSavedPort only selects a saved port
            // that is present in the list.
            LoadPortList();
            LoadSavedPort();

            if (UseExternalSerial) _toolbar.Visible = false;

            Load += (_, __) => AppLog.Write("MainForm Load");
            Shown += (_, __) => AppLog.Write("MainForm Shown");
            FormClosing += (_, eventArgs) => AppLog.Write("MainForm FormClosing reason=" + eventArgs.CloseReason);
            FormClosed += (_, __) => AppLog.Write("MainForm FormClosed");
        }

        /// <summary>
        /// Lays out the toolbar with fixed pixel positions: a COM label, the port list, a refresh
        /// button, the baud list, the connect button and the status label.
        /// </summary>
        private void BuildToolbar()
        {
            _toolbar.Dock = DockStyle.Top;
            _toolbar.Height = 36;
            _toolbar.BackColor = Sc01Theme.ToolbarBg;

            Label comLabel = new Label {
                Text = "COM", ForeColor = Color.White, Left = 8, Top = 10, Width = 70, Height = 32,
                Font = Sc01Theme.UiFont
            };
            _toolbar.Controls.Add(comLabel);

            _portCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _portCombo.Font = Sc01Theme.UiFont;
            _portCombo.Left = 80; _portCombo.Top = 8; _portCombo.Width = 140;
            _toolbar.Controls.Add(_portCombo);

            Button refresh = Sc01Theme.MakeButton("↻", 48, 36, Sc01Theme.ButtonNormalBg, Color.White);
            refresh.Left = 226; refresh.Top = 8;
            refresh.Click += (_, __) => LoadPortList();
            _toolbar.Controls.Add(refresh);

            _baudCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _baudCombo.Font = Sc01Theme.UiFont;
            _baudCombo.Left = 280; _baudCombo.Top = 8; _baudCombo.Width = 130;
            // Items are stored as strings, so LoadSavedPort and OpenPort select them by matching
            // text such as "115200".
            int[] rates = { 9600, 19200, 38400, 115200, 230400, 460800, 921600, 1000000 };
            foreach (int r in rates) _baudCombo.Items.Add(r.ToString());
            _baudCombo.SelectedItem = "115200";
            _toolbar.Controls.Add(_baudCombo);

            _connectButton.Text = "Connect";
            _connectButton.Font = Sc01Theme.ButtonFont;
            _connectButton.Left = 420; _connectButton.Top = 2; _connectButton.Width = 90; _connectButton.Height = 30;
            _connectButton.FlatStyle = FlatStyle.Flat;
            _connectButton.BackColor = Sc01Theme.TitleBar;
            _connectButton.ForeColor = Color.White;
            _connectButton.Click += ConnectButton_Click;
            _toolbar.Controls.Add(_connectButton);

            _statusLabel.AutoSize = false;
            _statusLabel.Font = Sc01Theme.UiFont;
            _statusLabel.Left = 580; _statusLabel.Top = 10; _statusLabel.Width = 360; _statusLabel.Height = 32;
            _statusLabel.ForeColor = Color.Silver;
            _statusLabel.Text = "Disconnected";
            _toolbar.Controls.Add(_statusLabel);

            // These values replace the ones set above, so the label spans x 520 to 940 at a height
            // of 28.
            _statusLabel.Left = 520; _statusLabel.Top = 4; _statusLabel.Width = 420; _statusLabel.Height = 28;
        }

        /// <summary>
        /// The BLE drop-down order is SD card files, Ping, then BLE setup.
        /// </summary>
        private void BuildMenu()
        {
            _menu.Dock = DockStyle.Top;
            _menu.ImageScalingSize = new Size(16, 16);
            _menu.Font = new Font("Segoe UI", 11f, FontStyle.Regular);
            _menu.Padding = new Padding(6, 2, 0, 2);
            ToolStripMenuItem homeItem = new ToolStripMenuItem("Home");
            homeItem.Click += (_, __) => ShowScreen(_home);
            _menu.Items.Add(homeItem);
            ToolStripMenuItem bleCaptureItem = new ToolStripMenuItem("Capture over BLE");
            bleCaptureItem.Click += BleCaptureMenu_Click;
            _menu.Items.Add(bleCaptureItem);
            ToolStripMenuItem bleMenu = new ToolStripMenuItem("BLE");
            ToolStripMenuItem blePingItem = new ToolStripMenuItem("Ping");
            blePingItem.Click += BlePingMenu_Click;
            ToolStripMenuItem bleSetupItem = new ToolStripMenuItem("BLE setup...");
            bleSetupItem.Click += (_, __) => ShowScreen(_bleSetup);
            ToolStripMenuItem bleSdFilesItem = new ToolStripMenuItem("SD card files 666-670");
            bleSdFilesItem.Click += BleSdCardFilesMenu_Click;
            bleMenu.DropDownItems.Add(bleSdFilesItem);
            bleMenu.DropDownItems.Add(blePingItem);
            bleMenu.DropDownItems.Add(bleSetupItem);
            _menu.Items.Add(bleMenu);
        }

        /// <summary>
        /// Panel1 is fixed and the splitter can't be dragged. Both panes sit undocked at the origin
        /// at 480x320, the same size every screen is given.
        /// </summary>
        private void BuildSplitPanels()
        {
            _split.Dock = DockStyle.Fill;
            _split.SplitterWidth = 8;
            _split.IsSplitterFixed = true;
            _split.FixedPanel = FixedPanel.Panel1;
            _split.BackColor = Color.DimGray;
            _split.Panel1MinSize = 50;
            _split.Panel2MinSize = 50;

            _screenHost.Dock = DockStyle.None;
            _screenHost.Location = Point.Empty;
            _screenHost.Size = new Size(480, 320);
            _screenHost.BackColor = Sc01Theme.Background;
            _split.Panel1.Controls.Add(_screenHost);

            _sc01CapturePane.Dock = DockStyle.None;
            _sc01CapturePane.Location = Point.Empty;
            _sc01CapturePane.Size = new Size(480, 320);
            _sc01CapturePane.SizeMode = PictureBoxSizeMode.Normal;
            _sc01CapturePane.BackColor = Color.Black;
            _captureHint.AutoSize = false;
            _captureHint.Dock = DockStyle.Fill;
            _captureHint.TextAlign = ContentAlignment.MiddleCenter;
            _captureHint.ForeColor = Color.Silver;
            _captureHint.BackColor = Color.Black;
            _captureHint.Font = Sc01Theme.UiFont;
            _captureHint.Text = "No capture yet";
            _split.Panel2.Controls.Add(_sc01CapturePane);
            _split.Panel2.Controls.Add(_captureHint);
        }

        /// <summary>
        /// Takes ownership of frame. The old image is disposed only after the new one is assigned,
        /// so the picture box never holds a disposed image.
        /// </summary>
        private void ShowCapturedFrame(Bitmap frame)
        {
            Image old = _sc01CapturePane.Image;
            _sc01CapturePane.Image = frame;
            old?.Dispose();
            _captureHint.Visible = false;
            _sc01CapturePane.BringToFront();
            _statusLabel.Text = "SC01 capture updated";
        }

        /// <summary>
        /// Keeps the previous selection across a refresh if that port still exists, and falls back
        /// to the first port otherwise. With no ports found nothing is selected, and
        /// ConnectButton_Click returns without opening.
        /// </summary>
        private void LoadPortList()
        {
            string current = _portCombo.SelectedItem as string;
            _portCombo.Items.Clear();
            foreach (string port in BratetecSerial.ListPorts()) _portCombo.Items.Add(port);
            if (current != null && _portCombo.Items.Contains(current)) _portCombo.SelectedItem = current;
            else if (_portCombo.Items.Count > 0) _portCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads the "port|baud" text written by SavePort. Each part is applied only if it matches
        /// an item in its list, so a vanished port or an unknown rate leaves the current choice.
        /// </summary>
        private void LoadSavedPort()
        {
            string path = SettingsPath();
            if (!File.Exists(path)) return;
            string[] saved = File.ReadAllText(path).Split('|');
            if (saved.Length < 1) return;
            if (_portCombo.Items.Contains(saved[0])) _portCombo.SelectedItem = saved[0];
            if (saved.Length > 1 && _baudCombo.Items.Contains(saved[1])) _baudCombo.SelectedItem = saved[1];
        }

        /// <summary>
        /// Writes, for example, "COM3|115200", or "|115200" when no port is selected. Any I/O error
        /// is ignored, so the choice is simply not remembered.
        /// </summary>
        private void SavePort()
        {
            try {
                string dir = Path.GetDirectoryName(SettingsPath()); if (dir != null) Directory.CreateDirectory(dir);
                File.WriteAllText(SettingsPath(), (_portCombo.SelectedItem?.ToString() ?? "") + "|" + (_baudCombo.SelectedItem?.ToString() ?? "115200"));
            } catch (Exception) { }
        }

        /// <summary>
        /// The file lives in an SSD_Bravelix folder under the user's roaming application data.
        /// </summary>
        private static string SettingsPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SSD_Bravelix", "port.txt");
        }

        /// <summary>
        /// Acts as a toggle: an open port is closed. If the selected baud text doesn't parse,
        /// 115200 is used.
        /// </summary>
        private void ConnectButton_Click(object sender, EventArgs eventArgs)
        {
            if (_serial.IsOpen) { _serial.Close(); _connectButton.Text = "Connect"; return; }
            string port = _portCombo.SelectedItem as string;
            if (port == null) return;
            int baud;
            if (!int.TryParse(_baudCombo.SelectedItem as string, out baud)) baud = 115200;
            OpenPort(port, baud);
        }

        /// <summary>
        /// Shared by the toolbar and the settings screen. On success it syncs both places and saves
        /// the choice. On failure the error text is shown and the button keeps reading "Connect".
        /// </summary>
        private void OpenPort(string portName, int baud)
        {
            try {
                _serial.Open(portName, baud);
                _connectButton.Text = "Disconnect";
                if (_portCombo.Items.Contains(portName)) _portCombo.SelectedItem = portName;
                string baudText = baud.ToString();
                if (_baudCombo.Items.Contains(baudText)) _baudCombo.SelectedItem = baudText;
                _settings.SelectPort(portName, baud);
                SavePort();
            }
            catch (Exception exception) { MessageBox.Show(exception.Message, RevisionHistory.TitleBar); }
        }

        /// <summary>
        /// Shows the BLE setup screen now and queues the sequence to start after the current
        /// message has been handled. The async lambda runs as a fire-and-forget Action.
        /// </summary>
        public void StartBleSdCardTest()
        {
            ShowScreen(_bleSetup);
            BeginInvoke(new Action(async () => await _bleSetup.RunSdCardSequenceAsync()));
        }

        /// <summary>
        /// Maps the names raised by the home screen to screens, and any unknown name goes home.
        /// Settings reloads its port list before it appears.
        /// </summary>
        private void ShowNamedScreen(string name)
        {
            switch (name) {
                case "tune": ShowScreen(_tune); break;
                case "bratetec": ShowScreen(_bratetec); break;
                case "simple": ShowScreen(_comm); break;
                case "settings": _settings.ReloadPorts(); ShowScreen(_settings); break;
                case "ble": ShowScreen(_ble); break;
                case "sdcard": case "wifi": case "secs":
                    // placeholders for SC01 sub-apps
                    PlaceholderScreen ph = new PlaceholderScreen(name.ToUpperInvariant());
                    // Each placeholder is new, so ShowScreen disposes it when another screen
                    // replaces it.
                    ph.HomeClicked += () => ShowScreen(_home);
                    ShowScreen(ph);
                    break;
                default: ShowScreen(_home); break;
            }
        }

        /// <summary>
        /// Returns early only if the screen is both current and still hosted. Each screen is forced
        /// to 480x320 at the origin to fill the fixed host.
        /// </summary>
        private void ShowScreen(Control screen)
        {
            if (_currentScreen == screen && _screenHost.Controls.Contains(screen)) return;
            // Clear removes screens without disposing them, so the same instances are reused. The
            // host holds one screen at a time. A placeholder is built anew for each visit, so the
            // one left behind is disposed.
            _screenHost.Controls.Clear();
            if (_currentScreen is PlaceholderScreen && _currentScreen != screen) _currentScreen.Dispose();
            screen.Dock = DockStyle.None;
            screen.Location = Point.Empty;
            screen.Size = new Size(480, 320);
            _screenHost.Controls.Add(screen);
            _currentScreen = screen;
        }

        protected override void OnFormClosed(FormClosedEventArgs eventArgs)
        {
            // In external-serial mode the local port was never used, so it is not disposed here.
            if (!UseExternalSerial) _serial.Dispose();
            base.OnFormClosed(eventArgs);
        }

        /// <summary>
        /// After this, outgoing text goes to OutgoingLine instead of the port, and the toolbar keeps
        /// only its status line.
        /// </summary>
        public void EnableExternalSerial() { UseExternalSerial = true; foreach (Control c in _toolbar.Controls) c.Visible = c == _statusLabel; }

        /// <summary>Sends the DIAG screen's line count again, a display command that restarts the board's stream.</summary>
        public void ResumeDisplay() { _diag.SendLineCount(); }

        /// <summary>
        /// Entry point for lines from an outside source. Calls from another thread re-queue this
        /// same method on the UI thread. Each line is logged as RX and then passed to the
        /// processor.
        /// </summary>
        public void FeedIncomingLine(string line)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke(new Action<string>(FeedIncomingLine), line);
            else { _comm.AppendLog("RX " + line); _processor.HandleLine(line); }
        }

        /// <summary>
        /// Null or empty text is dropped, and a single newline is added only when missing, so "G28"
        /// becomes "G28\n" while "G28\n" stays as it is. In external mode the text is logged
        /// without its newline and raised on OutgoingLine. With no subscriber it is only logged.
        /// </summary>
        private void SendToBratetec(string text)
        {
            if (text == null || text.Length == 0) return;
            if (!text.EndsWith("\n")) text += "\n";
            if (UseExternalSerial) { _comm.AppendLog("TX " + text.TrimEnd('\n')); if (OutgoingLine != null) OutgoingLine(text); }
            else _serial.SendLine(text);
        }
        /// <summary>
        /// Set by EnableExternalSerial. SendToBratetec, the settings connect and disconnect
        /// handlers, and OnFormClosed read it to decide whether the local port is used.
        /// </summary>
        public bool UseExternalSerial;
        public event Action<string> OutgoingLine;
    }
}
