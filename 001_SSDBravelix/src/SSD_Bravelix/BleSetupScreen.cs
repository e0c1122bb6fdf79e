/*
 * Finds SC01 Bluetooth LE devices, connects to one, sends it commands, and turns the packets it
 * sends back into a screen image shown in a preview. The scanner starts in the constructor, and
 * each DeviceFound result is passed to the UI thread and added to a combo box. Connect hooks
 * DataReceived and ConnectedChanged on the chosen device, which is kept in _selected. Each packet
 * is queued to the UI thread and passed to _decoder, whose Progress, FrameReady and Log events
 * update the progress bar, preview and log box. Every send goes through ReadyToSend first. An SD
 * card test runs through Sc01BleOta and reports into the same status, progress and log controls.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    internal sealed class BleSetupScreen : UserControl
    {
        /// <summary>
        /// Started at the end of the constructor and disposed in Dispose.
        /// </summary>
        private readonly Sc01BleScanner _scanner = new Sc01BleScanner();
        private readonly Sc01ScreenDecoder _decoder = new Sc01ScreenDecoder();
        private readonly ComboBox _deviceCombo = new ComboBox();
        private readonly Label _status = new Label();
        private readonly Label _xfer = new Label();
        private readonly ProgressBar _progress = new ProgressBar();
        private readonly PictureBox _preview = new PictureBox();
        private readonly TextBox _logBox = new TextBox();
        private readonly Button _captureButton = new Button();
        /// <summary>
        /// This is the only device whose events are hooked. It is replaced on each Connect and
        /// cleared on Dispose.
        /// </summary>
        private Sc01BleDevice _selected;
        /// <summary>
        /// This control owns this bitmap. It is disposed when a new frame replaces it and when the
        /// control is disposed.
        /// </summary>
        private Bitmap _lastFrame;
        /// <summary>
        /// Set while an SD test runs, so repeated clicks do not start a second run at the same
        /// time.
        /// </summary>
        private bool _sdCardTestRunning;

        public event Action HomeClicked;
        /// <summary>
        /// Subscribers get a clone, so the bitmap passed out is separate from the one this control
        /// later disposes.
        /// </summary>
        public event Action<Bitmap> CaptureReady;

        public BleSetupScreen()
        {
            DoubleBuffered = true;
            AutoScroll = false;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            Size = new Size(480, 320);

            Button home = Sc01Theme.MakeHomeButton();
            home.Left = 1;
            home.Top = 2;
            home.Click += (_, __) => HomeClicked?.Invoke();
            Controls.Add(home);

            Label title = new Label
            {
                Left = 108,
                Top = 14,
                Width = 200,
                Height = 28,
                ForeColor = Color.White,
                Font = Sc01Theme.ButtonFont16,
                Text = "BLE setup"
            };
            Controls.Add(title);

            _deviceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _deviceCombo.Font = Sc01Theme.UiFont;
            _deviceCombo.Left = 8;
            _deviceCombo.Top = 58;
            _deviceCombo.Width = 300;
            Controls.Add(_deviceCombo);

            Button connect = Sc01Theme.MakeButton("Connect", 90, 32, Sc01Theme.TitleBar, Color.White, Sc01Theme.UiFont);
            connect.Left = 314;
            connect.Top = 56;
            connect.Click += async (_, __) => await ConnectSelectedAsync();
            Controls.Add(connect);

            Button ping = Sc01Theme.MakeButton("PING", 70, 32, Sc01Theme.ButtonNormalBg, Color.White, Sc01Theme.UiFont);
            ping.Left = 8;
            ping.Top = 96;
            // Does the same as PingAsync: it checks readiness, logs, then writes the single byte
            // 0x07.
            ping.Click += async (_, __) =>
            {
                if (!ReadyToSend()) return;
                AppendLog("Sending PING 0x07");
                await _selected.SendAsync(new byte[] { 0x07 });
            };
            Controls.Add(ping);

            _captureButton.Text = "CAPTURE";
            _captureButton.Font = Sc01Theme.ButtonFont16;
            _captureButton.FlatStyle = FlatStyle.Flat;
            _captureButton.BackColor = Sc01Theme.ButtonYellowBg;
            _captureButton.ForeColor = Sc01Theme.ButtonYellowFg;
            _captureButton.Left = 84;
            _captureButton.Top = 96;
            _captureButton.Width = 110;
            _captureButton.Height = 32;
            _captureButton.Click += async (_, __) => await CaptureOrStopAsync();
            Controls.Add(_captureButton);

            Button sdFiles = Sc01Theme.MakeButton("SD files", 90, 32, Sc01Theme.ButtonNormalBg, Color.White, Sc01Theme.UiFont);
            sdFiles.Left = 200;
            sdFiles.Top = 96;
            sdFiles.Click += async (_, __) => await RunSdCardSequenceAsync();
            Controls.Add(sdFiles);

            _status.Left = 8;
            _status.Top = 134;
            _status.Width = 464;
            _status.Height = 36;
            _status.ForeColor = Color.Silver;
            _status.Text = "Select an SC01 (advertises BRATETEC), then Connect.";
            Controls.Add(_status);

            _xfer.Left = 296;
            _xfer.Top = 100;
            _xfer.Width = 176;
            _xfer.Height = 24;
            _xfer.ForeColor = Color.White;
            _xfer.TextAlign = ContentAlignment.MiddleRight;
            _xfer.Text = "";
            Controls.Add(_xfer);

            _progress.Left = 8;
            _progress.Top = 172;
            _progress.Width = 464;
            _progress.Height = 16;
            Controls.Add(_progress);

            _preview.Left = 8;
            _preview.Top = 194;
            _preview.Width = 160;
            _preview.Height = 107;
            _preview.BackColor = Color.Black;
            _preview.SizeMode = PictureBoxSizeMode.Zoom;
            _preview.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(_preview);

            _logBox.Multiline = true;
            _logBox.ReadOnly = true;
            _logBox.BackColor = Color.Black;
            _logBox.ForeColor = Color.Lime;
            _logBox.Font = new Font("Consolas", 8f);
            _logBox.Left = 176;
            _logBox.Top = 194;
            _logBox.Width = 296;
            _logBox.Height = 118;
            _logBox.ScrollBars = ScrollBars.Vertical;
            Controls.Add(_logBox);

            // Each handler checks InvokeRequired, so it works whether the decoder raises its event
            // on the UI thread or another thread.
            _decoder.Log += AppendLog;
            _decoder.Progress += (got, total) =>
            {
                if (InvokeRequired)
                    BeginInvoke(new Action(() => UpdateProgress(got, total)));
                else
                    UpdateProgress(got, total);
            };
            _decoder.FrameReady += bitmap =>
            {
                if (InvokeRequired)
                    BeginInvoke(new Action(() => ShowFrame(bitmap)));
                else
                    ShowFrame(bitmap);
            };
            // BeginInvoke needs a window handle, so results are dropped while the handle is
            // missing or after disposal.
            _scanner.DeviceFound += device =>
            {
                if (IsDisposed || !IsHandleCreated) return;
                BeginInvoke(new Action(() => AddDevice(device)));
            };
            // Scanning starts before the handle exists, so devices reported before the handle is
            // created are dropped by the check above.
            _scanner.Start();
        }

        /// <summary>
        /// Devices are matched by Address. A repeat result only refreshes the stored Name and
        /// returns early, so the combo never lists the same address twice and nothing is logged.
        /// </summary>
        private void AddDevice(Sc01BleDevice device)
        {
            foreach (object item in _deviceCombo.Items)
            {
                Sc01BleDevice existing = item as Sc01BleDevice;
                if (existing != null && existing.Address == device.Address)
                {
                    existing.Name = device.Name;
                    return;
                }
            }

            _deviceCombo.Items.Add(device);
            _deviceCombo.DisplayMember = "Name";
            // The first device found is selected automatically; later ones leave the user's choice
            // alone.
            if (_deviceCombo.SelectedItem == null) _deviceCombo.SelectedItem = device;
            AppendLog("Found " + device.Name);
        }

        private async Task ConnectSelectedAsync()
        {
            Sc01BleDevice device = _deviceCombo.SelectedItem as Sc01BleDevice;
            if (device == null)
            {
                AppendLog("Select a BLE device.");
                return;
            }

            // The old device's handlers are removed before Disconnect, so its disconnect notice
            // cannot replace the status for the new connection. Choosing the same device again
            // disconnects it and then reconnects it.
            if (_selected != null)
            {
                _selected.DataReceived -= Selected_DataReceived;
                _selected.ConnectedChanged -= Selected_ConnectedChanged;
                _selected.Disconnect();
            }

            _selected = device;
            _selected.DataReceived += Selected_DataReceived;
            _selected.ConnectedChanged += Selected_ConnectedChanged;
            _status.Text = "CONNECTING...";
            AppendLog("Connecting " + device.Name);
            // The status shows CONNECTING until ConnectedChanged reports the result.
            await _selected.ConnectAsync();
        }

        private void Selected_DataReceived(byte[] packet)
        {
            if (IsDisposed || !IsHandleCreated) return;
            // Packets are queued to the UI thread in arrival order, so the decoder is only called
            // there.
            BeginInvoke(new Action(() => _decoder.ProcessPacket(packet)));
        }

        private void Selected_ConnectedChanged(Sc01BleDevice device)
        {
            if (IsDisposed || !IsHandleCreated) return;
            BeginInvoke(new Action(() =>
            {
                string writeInfo = device.CanWrite ? "write OK" : "NO WRITE CHAR";
                string notifyInfo = device.CanNotify ? "notify OK" : "NO NOTIFY CHAR";
                _status.Text = device.Connected ? "Connected. " + writeInfo + ", " + notifyInfo : "Disconnected";
                AppendLog(_status.Text);
            }));
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is logged. Only a selected, connected
        /// device with a write characteristic passes.
        /// </summary>
        private bool ReadyToSend()
        {
            if (_selected == null)
            {
                AppendLog("Please select a BLE device.");
                return false;
            }
            if (!_selected.Connected)
            {
                AppendLog("BLE is not connected.");
                return false;
            }
            if (!_selected.CanWrite)
            {
                AppendLog("No write characteristic. Re-select the device.");
                return false;
            }
            return true;
        }

        public async Task PingAsync()
        {
            if (!ReadyToSend()) return;
            AppendLog("Sending PING 0x07");
            await _selected.SendAsync(new byte[] { 0x07 });
        }

        /// <summary>
        /// The flag is cleared in finally, so a failed run does not block later runs. An exception
        /// is reported as a failure with done 0 of total 1.
        /// </summary>
        public async Task RunSdCardSequenceAsync()
        {
            if (_sdCardTestRunning) return;
            _sdCardTestRunning = true;
            _progress.Value = 0;
            _logBox.ForeColor = System.Drawing.Color.Lime;
            _status.ForeColor = System.Drawing.Color.Lime;
            try
            {
                // CancellationToken.None means the run cannot be cancelled from this screen.
                await Sc01BleOta.RunSdCardFileTestAsync(ShowSdCardProgress, System.Threading.CancellationToken.None);
            }
            catch (Exception ex)
            {
                ShowSdCardProgress("FAIL " + ex.Message, true, 0, 1);
            }
            finally
            {
                _sdCardTestRunning = false;
            }
        }

        /// <summary>
        /// Calls itself again on the UI thread when needed. Progress changes only when total is
        /// above zero; text is always logged.
        /// </summary>
        private void ShowSdCardProgress(string text, bool failed, int done, int total)
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowSdCardProgress(text, failed, done, total)));
                return;
            }

            _status.Text = text;
            _status.ForeColor = failed ? System.Drawing.Color.Red : System.Drawing.Color.Lime;
            _xfer.ForeColor = _status.ForeColor;
            if (failed) _logBox.ForeColor = System.Drawing.Color.Red;
            if (total > 0)
            {
                // ProgressBar.Value throws if it falls outside the current Minimum..Maximum, so
                // each assignment stays in range. Example: Value 80, Maximum 100, then done 10 of
                // total 20. Value first drops to 10, and only then does Maximum become 20. With
                // done 150 of total 200 and Maximum 100, Maximum first rises to 150.
                int value = done;
                if (value < 0) value = 0;
                if (value > total) value = total;
                if (_progress.Value > value) _progress.Value = value;
                if (_progress.Maximum < value) _progress.Maximum = value;
                _progress.Value = value;
                _progress.Maximum = total;
                _xfer.Text = done + " / " + total;
            }

            AppendLog(text);
            try
            {
                // Also appends a time-stamped line to ssd-ble-sd.log in the temp folder. Any file
                // error is ignored so logging cannot break the sequence.
                System.IO.File.AppendAllText(
                    System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ssd-ble-sd.log"),
                    DateTime.Now.ToString("HH:mm:ss") + " " + text + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        public async Task CaptureAsync()
        {
            await CaptureOrStopAsync();
        }

        /// <summary>
        /// One button both starts and stops a capture, depending on _decoder.Capturing. Stopping
        /// sends "r\n". Starting resets the decoder before sending "R\n", so data from an earlier
        /// partial dump is not mixed in.
        /// </summary>
        private async Task CaptureOrStopAsync()
        {
            if (!ReadyToSend()) return;
            if (_decoder.Capturing)
            {
                await _selected.SendAsync(System.Text.Encoding.ASCII.GetBytes("r\n"));
                _captureButton.Text = "CAPTURE";
                return;
            }

            _decoder.Reset();
            _progress.Value = 0;
            _xfer.Text = "waiting...";
            _captureButton.Text = "STOP";
            AppendLog("Sending R (screen dump)");
            await _selected.SendAsync(System.Text.Encoding.ASCII.GetBytes("R\n"));
        }

        private void UpdateProgress(int got, int total)
        {
            // A total of zero or less is ignored, which also avoids dividing by zero. Example: got
            // 150 of total 600 gives 25%.
            if (total <= 0) return;
            _progress.Maximum = total;
            _progress.Value = Math.Min(got, total);
            int pct = got * 100 / total;
            _xfer.Text = got + " / " + total + "  " + pct + "%";
            _status.Text = "RECEIVING " + pct + "%";
            // Once every expected unit has arrived, the button shows CAPTURE again even before the
            // frame is ready.
            if (got >= total) _captureButton.Text = "CAPTURE";
        }

        private void ShowFrame(System.Drawing.Bitmap bitmap)
        {
            // The previous frame is disposed and the new bitmap becomes both _lastFrame and the
            // preview image.
            _lastFrame?.Dispose();
            _lastFrame = bitmap;
            _preview.Image = bitmap;
            _captureButton.Text = "CAPTURE";
            CaptureReady?.Invoke((System.Drawing.Bitmap)bitmap.Clone());
            AppendLog("Frame " + bitmap.Width + "x" + bitmap.Height);
        }

        private void AppendLog(string text)
        {
            // Messages are dropped before the handle exists or after disposal. Other threads are
            // queued onto the UI thread.
            if (IsDisposed || !IsHandleCreated) return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => AppendLog(text)));
                return;
            }
            _logBox.AppendText(text + Environment.NewLine);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // On dispose, stop scanning, free the last frame, unhook the device events first,
                // then disconnect.
                _scanner.Dispose();
                _lastFrame?.Dispose();
                if (_selected != null)
                {
                    _selected.DataReceived -= Selected_DataReceived;
                    _selected.ConnectedChanged -= Selected_ConnectedChanged;
                    _selected.Disconnect();
                    // Clearing the field makes any later ReadyToSend call report that no device is
                    // selected.
                    _selected = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
