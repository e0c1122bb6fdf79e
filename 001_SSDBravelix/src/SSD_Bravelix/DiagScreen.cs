using System;
using System.Drawing;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// DIAG screen — the 20-line BRATETEC dump panel plus the display-line-count slider.
    ///
    /// Layout: the CLR / BACK / FORWARD / DIAG LCD buttons on the left, the line-count
    /// slider with its +/- nudge buttons and numeric readout in the middle, and the
    /// BRATETEC dump panel on the right.
    ///
    /// Raises events instead of sending anything itself — the shell wires them.
    /// </summary>
    internal sealed class DiagScreen : UserControl
    {
        /// <summary>
        /// Fixes the size of the dump line array, the slider maximum, and the highest index that
        /// SetLineText, SetLineColor and ApplyCsvBlock accept.
        /// </summary>
        public const int LineCount = 20;

        /// <summary>Raised for the LCD soft buttons: 12 (CLR), 15 (FORWORD), 16 (BACK), 11 (diag latch toggle).</summary>
        public event Action<byte> SendByte;

        /// <summary>Raised for slider-driven commands (M623 I) — the shell routes them out.</summary>
        public event Action<string> SendCommand;

        // These buttons follow the diag latch state
        private readonly Button _backLcd;
        private readonly Button _forwardLcd;
        private readonly Button _diagLcd;
        private bool _diagLatched;

        /// <summary>Raised when the user taps the home button.</summary>
        public event Action HomeClicked;

        /// <summary>Raised when the user taps SWAP — the shell switches to the COMM screen.</summary>
        public event Action SwapClicked;

        private readonly BratetecLineView[] _lines = new BratetecLineView[LineCount];
        private readonly Label _sliderValue = new Label();
        private readonly TrackBar _slider = new TrackBar();
        private readonly Panel _dumpPanel = new Panel();
        private DateTime _ignoreDumpLatchUntil = DateTime.MinValue;

        static readonly Color ActiveBg = Color.FromArgb(0x40, 0x6f, 0x03);
        static readonly Color ActiveFg = Color.White;

        public DiagScreen()
        {
            DoubleBuffered = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            Size = new Size(480, 320);

            // ---- home button (top-left) --------------------------------------
            var home = Sc01Theme.MakeHomeButton();
            home.Left = 1; home.Top = 5;
            home.Click += (_, _) => HomeClicked?.Invoke();
            Controls.Add(home);

            // ---- SWAP button -------------------------------------------------
            var swap = Sc01Theme.MakeButton("↻", 60, 50, Sc01Theme.ButtonNormalBg, Color.White, Sc01Theme.SymbolFont);
            swap.Left = 415; swap.Top = 2;
            swap.Click += (_, _) => SwapClicked?.Invoke();
            Controls.Add(swap);

            // ---- LCD CLEAR button --------------------
            var clear = Sc01Theme.MakeButton("CLR", 130, 50, Sc01Theme.ButtonNormalBg, Color.White, Sc01Theme.ButtonFont16);
            clear.Left = 5; clear.Top = 60;
            // Blanks the local lines at once instead of waiting for the device to resend them.
            clear.Click += (_, _) => { SendByte?.Invoke(12); ClearLines(); };
            Controls.Add(clear);

            // ---- LCD back ----------------------------------------------------
            _backLcd = Sc01Theme.MakeButton("<<BACK", 130, 50, Sc01Theme.ButtonDisableBg, Sc01Theme.ButtonDisableFg, Sc01Theme.ButtonFont16);
            _backLcd.Left = 5; _backLcd.Top = 115;
            _backLcd.Click += (_, _) =>
            {
                // BACK and FORWARD send nothing unless the diag state is latched. Their grey
                // colour shows this.
                if (!_diagLatched)
                    return;
                SendByte?.Invoke(16);   // BACK
            };
            Controls.Add(_backLcd);

            // ---- LCD forward -- above DIAG LCD -------------------------------
            _forwardLcd = Sc01Theme.MakeButton("FORWORD>>", 130, 50, Sc01Theme.ButtonDisableBg, Sc01Theme.ButtonDisableFg, Sc01Theme.ButtonFont16);
            _forwardLcd.Left = 5; _forwardLcd.Top = 170;
            _forwardLcd.Click += (_, _) =>
            {
                if (!_diagLatched)
                    return;
                SendByte?.Invoke(15);   // FORWARD
            };
            Controls.Add(_forwardLcd);

            // ---- DIAG LCD toggle ---------------------------------------------
            _diagLcd = Sc01Theme.MakeButton("DIAG LCD", 130, 50, Sc01Theme.ButtonDisableBg, Sc01Theme.ButtonDisableFg, Sc01Theme.ButtonFont16);
            _diagLcd.Left = 5; _diagLcd.Top = 225;
            _diagLcd.Click += (_, _) => ToggleDiagLcd();
            Controls.Add(_diagLcd);

            // ---- line-count slider -------------------------------------------
            _sliderValue.Left = 150; _sliderValue.Top = 10;
            _sliderValue.Width = 40; _sliderValue.Height = 20;
            _sliderValue.ForeColor = Color.White;
            _sliderValue.Font = Sc01Theme.UiFont;
            _sliderValue.Text = LineCount.ToString();
            _sliderValue.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(_sliderValue);

            var plus = Sc01Theme.MakeButton("+", 40, 40, Sc01Theme.ButtonNormalBg, Color.White,Sc01Theme.ButtonFont16);
            plus.Left = 150; plus.Top = 30;
            plus.Click += (_, _) => NudgeSlider(+1);
            Controls.Add(plus);

            _slider.Orientation = Orientation.Vertical;
            // The slider range is 4 to 20 lines. ValueChanged is hooked only after Value is set,
            // so building the screen sends no M623 command.
            _slider.Minimum = 4;
            _slider.Maximum = LineCount;
            _slider.Value = LineCount;
            _slider.TickStyle = TickStyle.None;
            _slider.Left = 148; _slider.Top = 80;
            _slider.Width = 45; _slider.Height = 190;
            _slider.ValueChanged += (_, _) =>
            {
                _sliderValue.Text = _slider.Value.ToString();
                // Every change, whether dragged or nudged, sends one command carrying the new line
                // count.
                SendLineCount();
            };
            Controls.Add(_slider);

            var minus = Sc01Theme.MakeButton("-", 40, 40, Sc01Theme.ButtonNormalBg, Color.White, Sc01Theme.ButtonFont16);
            minus.Left = 150; minus.Top = 280;
            minus.Click += (_, _) => NudgeSlider(-1);
            Controls.Add(minus);

            // ---- BRATETEC dump panel ----------------------------------------------
            _dumpPanel.Left = 210; _dumpPanel.Top = 10;
            _dumpPanel.Width = 265; _dumpPanel.Height = 300;
            _dumpPanel.BackColor = Color.Black;
            Controls.Add(_dumpPanel);

            for (int i = 0, dy = 0; i < LineCount; i++)
            {
                // Each line is 15 px high and stacked directly under the previous one, so line i
                // sits at Top = 15 * i and all 20 fill the 300 px panel.
                var line = new BratetecLineView
                {
                    Left = 0, Top = dy,
                    Width = _dumpPanel.Width, Height = 15,
                    DefaultInk = Color.White
                };
                _lines[i] = line;
                _dumpPanel.Controls.Add(line);
                dy += 15;
            }

            // Gives the latch buttons their unlatched colours from the start, matching
            // _diagLatched = false.
            PaintDiagButtons();
        }
        private void ToggleDiagLcd()//sets toggles to latch and un-latch
        {
            // Local state flips before the byte goes out. The one-second window is set only on
            // release, so dump blocks arriving just after the press do not latch again.
            SetDiagLatched(!_diagLatched);
            if (!_diagLatched)
                _ignoreDumpLatchUntil = DateTime.UtcNow.AddSeconds(1);    // don't let an in-flight M727 dump (lines already in flight when the user pressed) re-latch it
            SendByte?.Invoke(11);   // toggle diag LCD
        }

        /// <summary>Sets the diag-latched state and repaints the diag buttons.</summary>
        public void SetDiagLatched(bool on)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetDiagLatched(on)));
                return;
            }
            _diagLatched = on;
            PaintDiagButtons();
        }

        private void PaintDiagButtons()
        {
            Color bg = _diagLatched ? ActiveBg : Sc01Theme.ButtonDisableBg;
            Color fg = _diagLatched ? ActiveFg : Sc01Theme.ButtonDisableFg;
            _diagLcd.BackColor = bg; _diagLcd.ForeColor = fg;
            _backLcd.BackColor = bg; _backLcd.ForeColor = fg;
            _forwardLcd.BackColor = bg; _forwardLcd.ForeColor = fg;
        }

        private void NudgeSlider(int delta)
        {
            // Clamped by hand because TrackBar.Value throws outside Minimum..Maximum. The clamp
            // keeps + and - harmless at the ends.
            int v = _slider.Value + delta;
            if (v < _slider.Minimum) v = _slider.Minimum;
            if (v > _slider.Maximum) v = _slider.Maximum;
            _slider.Value = v;
        }

        // ------------------------------------------------------------------
        // Called by the shell; calls from other threads are marshalled to
        // the UI thread.
        // ------------------------------------------------------------------

        /// <summary>Sets the text of one dump line.</summary>
        public void SetLineText(int index, string text)
        {
            // Out-of-range indexes are dropped before marshalling, so no queued call is wasted on
            // them.
            if (index < 0 || index >= LineCount)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetLineText(index, text)));
                return;
            }
            _lines[index].RawLine = text.TrimEnd('\r', '\n');
        }

        /// <summary>Sets the ink of one dump line.</summary>
        public void SetLineColor(int index, Color color)
        {
            if (index < 0 || index >= LineCount)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetLineColor(index, color)));
                return;
            }
            _lines[index].DefaultInk = color;
        }

        /// <summary>
        /// M727 dump: writes the comma-separated entries of value into the dump lines
        /// from startIndex on, latching the diag state unless it was just released.
        /// </summary>
        public void ApplyCsvBlock(int startIndex, string value)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ApplyCsvBlock(startIndex, value)));
                return;
            }

            if (!_diagLatched && DateTime.UtcNow >= _ignoreDumpLatchUntil)
                SetDiagLatched(true);

            // Layout is held until every line is written, then a single Refresh repaints the
            // panel.
            _dumpPanel.SuspendLayout();

            int i = startIndex;
            string[] lines = value.Split(',');
            foreach (string raw in lines)
            {
                if (i >= LineCount) break;
                _lines[i].RawLine = raw.TrimEnd('\r', '\n');
                i++;
            }
            _dumpPanel.ResumeLayout(false);
            _dumpPanel.Refresh();
        }

        /// <summary>Sends the slider's line count (M623 I).</summary>
        public void SendLineCount() { SendCommand?.Invoke("M623 I" + _slider.Value.ToString()); }

        /// <summary>Blanks every dump line.</summary>
        public void ClearLines()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ClearLines));
                return;
            }
            // Local only. Unlike CLR, no byte is sent to the device.
            for (int i = 0; i < LineCount; i++)
                _lines[i].RawLine = "";
        }
    }
}
