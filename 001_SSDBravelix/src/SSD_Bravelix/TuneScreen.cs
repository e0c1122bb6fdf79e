/*
 * Collects (channel, frequency, power) samples, plots them on an off-screen bitmap and derives
 * peak frequencies for the RF channels. Points live in 24 storage channels of up to 1024 frequency
 * bins starting at _minX. Storage channel k uses the color of display group k % 6 and is shown or
 * hidden with that group. SetFrequencyRange clears the data, sets the span and enables capture;
 * AddPoint then stores samples while capture is on, and SetTuning switches capture. Every change
 * draws into _plotBitmap, and Canvas_Paint only copies that bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// TUNE interface: scan-start/stop control, live power plot, power-max zoom and
    /// per-channel filter for the BRATETEC's scan stream.
    ///
    /// Layout targets 480×320 only (overview + 6 RF frame + ANALYZE + APPLY + SAVE); no chart scroll
    /// — plot surface is fixed at (105,55)–(475,315).
    /// </summary>
    internal sealed class TuneScreen : UserControl
    {
        private const int RfChannelCount = 6;
        /// <summary>
        /// Four storage slots per display group: group r covers channels r, r+6, r+12 and r+18,
        /// which ToggleChannel and PlotDot rely on.
        /// </summary>
        private const int StorageChannels = RfChannelCount * 4;
        /// <summary>
        /// Bins per channel. For a range wider than this, only frequencies _minX to _minX+1023 are
        /// kept, and AddPoint drops the rest.
        /// </summary>
        private const int MaxPoints = 1024;

        private readonly Button _scanButton;
        private readonly Button _stopButton;
        private readonly Button _analyzeButton;
        /// <summary>
        /// Subtracted from each found peak before it is shown or applied, so a peak at 9512 yields
        /// 9502; results are clamped at 0.
        /// </summary>
        private const int PeakFreqNudge = 10;

        /// <summary>
        /// Gate for AddPoint, set by SetTuning and forced on by SetFrequencyRange.
        /// </summary>
        private bool _captureEnabled;

        private Bitmap? _plotBitmap;
        /// <summary>
        /// Left and bottom margins kept for axis labels; ValueToPixel maps values into the area
        /// that remains.
        /// </summary>
        private const int PlotPadLeft = 40;
        private const int PlotPadBottom = 22;

        public event Action? ScanClicked;
        public event Action? StopClicked;
        public event Action? HomeClicked;
        public event Action? ClearClicked;
        public event Action<int[]>? ApplyClicked;
        public event Action? SaveClicked;

        // ------------------------------------------------------------------
        // Components
        // ------------------------------------------------------------------
        private readonly PictureBox _canvas = new PictureBox();
        private readonly Label[] _peakLabels = new Label[RfChannelCount];
        private readonly Button[] _channelButtons = new Button[RfChannelCount];
        private readonly bool[] _channelVisible = new bool[StorageChannels];

        // Per-channel data (BRATETEC RF channels 0-23)
        private readonly ushort[,] _scanPoints = new ushort[StorageChannels, MaxPoints];
        /// <summary>
        /// AnalyzePeaks fills these for all 24 storage channels, but only indices 0–5 feed the
        /// labels, markers and applied frequencies. A power of 0 means no peak.
        /// </summary>
        private readonly int[] _peakFrequency = new int[StorageChannels];
        private readonly int[] _peakPower = new int[StorageChannels];

        // View range
        private int _minX = 9000, _maxX = 10000;
        /// <summary>
        /// The x range stays at 9000–10000 until SetFrequencyRange changes it. _maxY grows only
        /// through AnalyzePeaks and zoom-in, and shrinks only through zoom-out.
        /// </summary>
        private int _minY = 0, _maxY = 1000;

        // ============================= Construction =============================
        public TuneScreen()
        {
            DoubleBuffered = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            Size = new Size(480, 320);

            // All 24 channels start visible, matching the colored button backgrounds set below.
            for (int rf = 0; rf < StorageChannels; rf++) _channelVisible[rf] = true;

            // --- Action buttons (single 480×320 screen, no scroll) ---
            _scanButton = PlaceButton("SCAN", 5, 3, 95, 45, Sc01Theme.ButtonYellowBg, Sc01Theme.ButtonYellowFg);
            _scanButton.Click += (_, _) => ScanClicked?.Invoke();

            _analyzeButton = PlaceButton("ANALYZE", 102, 3, 100, 45, Sc01Theme.ButtonYellowBg, Sc01Theme.ButtonYellowFg);
            _analyzeButton.Click += (_, _) => AnalyzePeaks();

            Button applyButton = PlaceButton("Apply", 204, 3, 85, 45, Sc01Theme.ButtonYellowBg, Sc01Theme.ButtonYellowFg);
            applyButton.Click += (_, _) => {
                // Peaks are recomputed from the current points before they are read, so Apply
                // never sends values left over from an earlier ANALYZE.
                AnalyzePeaks();
                ApplyClicked?.Invoke(ReadApplyFrequencies());
            };
            Button saveButton = PlaceButton("SAVE", 291, 3, 85, 45, Sc01Theme.ButtonYellowBg, Sc01Theme.ButtonYellowFg);
            saveButton.Click += (_, _) => SaveClicked?.Invoke();

            Button backButton = Sc01Theme.MakeHomeButton();
            backButton.Left = 385; backButton.Top = 5;
            backButton.Click += (_, _) => HomeClicked?.Invoke();
            Controls.Add(backButton);

            _stopButton = PlaceButton("STOP", 5, 50, 95, 45, Sc01Theme.ButtonYellowBg, Sc01Theme.ButtonYellowFg);
            _stopButton.Click += (_, _) => StopClicked?.Invoke();

            Button clearButton = PlaceButton("CLEAR", 5, 270, 90, 45, Sc01Theme.ButtonYellowBg, Sc01Theme.ButtonYellowFg);
            clearButton.Click += (_, _) => {
                // Clears points and peaks but keeps the current range, _maxY and capture state.
                Array.Clear(_scanPoints, 0, _scanPoints.Length);
                ClearPeaks();
                RebuildBitmap();
                _canvas.Invalidate();
                ClearClicked?.Invoke();
            };

            // --- Peak labels + channel-select buttons ---
            int labelTop = 100;
            for (int r = 0; r < RfChannelCount; r++) {
                Label lb = new Label {
                    Left = 5, Top = labelTop, Width = 60, Height = 25,
                    TextAlign = ContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(42, 42, 42),
                    ForeColor = Color.White,
                    BorderStyle = BorderStyle.None,
                    Text = "0",
                    Font = Sc01Theme.UiFont
                };
                _peakLabels[r] = lb;
                Controls.Add(lb);

                Button cb = new Button {
                    Left = 67, Top = labelTop, Width = 30, Height = 26,
                    FlatStyle = FlatStyle.Flat,
                    BackColor = Sc01Theme.PlotChannel[r],
                    TabStop = false
                };
                cb.FlatAppearance.BorderSize = 0;
                // A fresh copy per iteration is needed because a for-loop variable is shared by
                // all closures. Without it, every button would see the final value 6, which is out
                // of range.
                int rf = r;
                cb.Click += (_, _) => ToggleChannel(rf);
                _channelButtons[r] = cb;
                Controls.Add(cb);
                labelTop += 27;
            }

            // --- Plot canvas ---
            _canvas.Left = 105; _canvas.Top = 55;
            _canvas.Width = 370; _canvas.Height = 260;
            _canvas.BackColor = Color.Black;
            _canvas.Paint += Canvas_Paint;
            _canvas.MouseClick += Canvas_MouseClick;
            Controls.Add(_canvas);

            // Built after the canvas has its final size, since the bitmap takes its dimensions
            // from the canvas.
            RebuildBitmap();
        }

        // ============================= Public API =============================

        /// <summary>Peak listening frequencies of the RF channels.</summary>
        public int[] ReadPeakFrequencies() => ReadApplyFrequencies();

        /// <summary>
        /// RF frame frequencies: peak − PeakFreqNudge, or 0 for empty RF slots.
        /// </summary>
        private int[] ReadApplyFrequencies()
        {
            int[] fr = new int[RfChannelCount];
            for (int r = 0; r < RfChannelCount; r++) {
                // Only storage channels 0–5 are read, so peaks on channels 6–23 are not sent. A
                // zero or not-yet-analyzed peak power sends 0 for that slot.
                if (_peakPower[r] <= 0) { fr[r] = 0; continue; }
                fr[r] = Math.Max(0, _peakFrequency[r] - PeakFreqNudge);
            }
            return fr;
        }

        private void ClearPeaks()
        {
            Array.Clear(_peakFrequency, 0, _peakFrequency.Length);
            Array.Clear(_peakPower, 0, _peakPower.Length);
            for (int r = 0; r < RfChannelCount; r++) _peakLabels[r].Text = "0";
        }

        private Button PlaceButton(string text, int left, int top, int width, int height,
            Color background, Color foreground)
        {
            Button b = Sc01Theme.MakeButton(text, width, height, background, foreground);
            b.Left = left; b.Top = top;
            Controls.Add(b);
            return b;
        }

        /// <summary>
        /// `tuning == true` lets new scan points into the plot and greys out SCAN.
        /// `tuning == false` stops taking incoming points.
        /// </summary>
        public void SetTuning(bool tuning)
        {
            _captureEnabled = tuning;
            _scanButton.BackColor = tuning ? Sc01Theme.ButtonDisableBg : Sc01Theme.ButtonYellowBg;
            _scanButton.ForeColor = tuning ? Sc01Theme.ButtonDisableFg : Sc01Theme.ButtonYellowFg;
            _stopButton.BackColor = Sc01Theme.ButtonYellowBg;
            _stopButton.ForeColor = Sc01Theme.ButtonYellowFg;
        }

        /// <summary>
        /// Clears any older scan points and rebuilds the bitmap for the new MHz range.
        /// </summary>
        public void SetFrequencyRange(int startFreq, int stopFreq)
        {
            // An empty or inverted range is widened to 500 above the start; for example (9500,
            // 9400) becomes 9500–10000.
            if (stopFreq <= startFreq) stopFreq = startFreq + 500;
            _minX = startFreq;
            _maxX = stopFreq;
            // Setting a range also turns capture on, even if SetTuning(false) was called before.
            _captureEnabled = true;
            Array.Clear(_scanPoints, 0, _scanPoints.Length);
            ClearPeaks();
            RebuildBitmap();
            _canvas.Invalidate();
        }

        /// <summary>
        /// Stores one trace point and plots it if its channel is visible. Ignored while capture is disabled.
        /// </summary>
        public void AddPoint(int channel, int frequency, int power)
        {
            if (!_captureEnabled) return;
            if (channel < 0 || channel >= StorageChannels) return;
            if (frequency < _minX || frequency > _maxX) return;
            if (power <= 0) return;

            // The bin index is the offset from _minX: with _minX 9000, frequency 9250 goes to bin
            // 250.
            int frequencyIndex = frequency - _minX;
            if (frequencyIndex < 0 || frequencyIndex >= MaxPoints) return;

            // Clamping before the cast stores values above 65535 as 65535 instead of letting them
            // wrap.
            if (power > ushort.MaxValue) power = ushort.MaxValue;
            ushort p = (ushort)power;
            // Only a stronger reading replaces the stored one, so each bin keeps its running
            // maximum, and weaker repeats cost no drawing.
            if (p <= _scanPoints[channel, frequencyIndex]) return;

            _scanPoints[channel, frequencyIndex] = p;
            // The dot is added to the existing bitmap without a full rebuild, so the older, lower
            // dot for the same bin stays visible until the next rebuild.
            DrawPoint(channel, frequency, power);
        }

        // ============================= Channel filters =============================
        private void ToggleChannel(int rfChannel)
        {
            bool visible = !_channelVisible[rfChannel];
            // The group's new state comes from its first channel and is written to all four
            // members, so the members never drift apart.
            for (int c = 0; c < 4; c++) {
                int rf = rfChannel + c * RfChannelCount;
                if (rf < StorageChannels) _channelVisible[rf] = visible;
            }
            _channelButtons[rfChannel].BackColor = visible
                ? Sc01Theme.PlotChannel[rfChannel] : Color.FromArgb(51, 51, 51);
            RebuildBitmap();
            _canvas.Invalidate();
        }

        // ============================= Peak analysis =============================
        /// <summary>Scan all RF 0–23 bins in [minX, maxX], update PEAK + FREQ per RF channel.</summary>
        private void AnalyzePeaks()
        {
            Array.Clear(_peakFrequency, 0, _peakFrequency.Length);
            Array.Clear(_peakPower, 0, _peakPower.Length);
            // The span is the inclusive range length capped at the bin count: 9000–10000 gives
            // 1001 bins, and 9000–12000 gives 1024.
            int frequencySpan = Math.Min(MaxPoints, Math.Max(1, _maxX - _minX + 1));
            int maxPeak = 0;
            for (int rf = 0; rf < StorageChannels; rf++) {
                int peak = 0;
                int freq = 0;
                for (int i = 0; i < frequencySpan; i++) {
                    int p = _scanPoints[rf, i];
                    // Using strictly greater keeps the lowest frequency among equal maxima.
                    if (p <= peak) continue;
                    peak = p;
                    freq = _minX + i;
                }
                _peakPower[rf] = peak;
                _peakFrequency[rf] = freq;
                if (peak > maxPeak) maxPeak = peak;
            }
            for (int r = 0; r < RfChannelCount; r++) {
                if (_peakPower[r] <= 0) { _peakLabels[r].Text = "0"; continue; }
                // Same offset Apply sends.
                _peakLabels[r].Text = Math.Max(0, _peakFrequency[r] - PeakFreqNudge).ToString();
            }

            // Only strong peaks grow the axis. A maxPeak of 1234 gives (1234 + 199) / 100 * 100 =
            // 1400, which leaves at least 100 of headroom, and this step never shrinks the axis.
            if (maxPeak >= 1000) {
                int rounded = (maxPeak + 199) / 100 * 100; // round up to a 100 above peak
                if (rounded > _maxY) _maxY = rounded;
            }
            RebuildBitmap();
            _canvas.Invalidate();
        }

        // ============================= Canvas / bitmap =============================
        private void RebuildBitmap()
        {
            // Everything is redrawn from _scanPoints, so discarding the old bitmap loses nothing.
            _plotBitmap?.Dispose();
            _plotBitmap = new Bitmap(Math.Max(1, _canvas.Width), Math.Max(1, _canvas.Height));
            using Graphics g = Graphics.FromImage(_plotBitmap);
            g.Clear(Color.Black);
            DrawAxes(g);

            // Bins are walked in frequency order and channels within each bin, so higher channel
            // numbers paint over lower ones at the same pixel.
            for (int i = 0; i < MaxPoints; i++) {
                for (int rf = 0; rf < StorageChannels; rf++) {
                    if (!_channelVisible[rf]) continue;
                    ushort p = _scanPoints[rf, i];
                    if (p == 0) continue;
                    int frequency = _minX + i;
                    PlotDot(g, rf, frequency, p);
                }
            }
            // Markers are drawn last so they sit on top of the dots.
            DrawPeakMarkers(g);
        }

        /// <summary>Peak marker on the overview plot: vertical guide line and a dot at the peak.</summary>
        private void DrawPeakMarkers(Graphics graphics)
        {
            int bottom = _canvas.Height - PlotPadBottom;
            for (int r = 0; r < RfChannelCount; r++) {
                if (_peakPower[r] <= 0) continue;
                // Markers cover only groups 0–5 and are drawn even when the group is hidden by its
                // toggle.
                Point top = ValueToPixel(_peakFrequency[r], _peakPower[r]);
                Color c = Sc01Theme.PlotChannel[r];
                using Pen guide = new Pen(Color.FromArgb(180, c), 1f);
                graphics.DrawLine(guide, top.X, 0, top.X, bottom);
                using Brush fill = new SolidBrush(c);
                graphics.FillEllipse(fill, top.X - 4, top.Y - 4, 8, 8);
            }
        }

        private void DrawPoint(int channel, int frequency, int power)
        {
            // Hidden channels still keep their stored point and appear on the first rebuild after
            // they are shown again.
            if (_plotBitmap == null) return;
            if (!_channelVisible[channel]) return;
            using Graphics g = Graphics.FromImage(_plotBitmap);
            PlotDot(g, channel, frequency, power);
            _canvas.Invalidate();
        }

        private void PlotDot(Graphics graphics, int channel, int frequency, int power)
        {
            Point p = ValueToPixel(frequency, power);
            // Color is chosen by display group, so channels 2, 8, 14 and 20 share one color.
            Color c = Sc01Theme.PlotChannel[channel % RfChannelCount];
            using Brush b = new SolidBrush(c);
            graphics.FillEllipse(b, p.X - 2, p.Y - 2, 4, 4);
        }

        /// <summary>Grid lines with frequency and power labels, plus the zoom hints.</summary>
        private void DrawAxes(Graphics graphics)
        {
            using Pen line = new Pen(Color.FromArgb(51, 51, 51));
            using Brush text = new SolidBrush(Color.White);
            using Font font = new Font("Segoe UI", 8);
            int bottomAxis = _canvas.Height - PlotPadBottom;
            for (int i = 0; i <= 5; i++) {
                // Six grid lines at fifths of the range. Integer division can stop the last line
                // short of _maxX: a span of 1003 steps by 200 and ends at _minX+1000.
                int xValue = _minX + i * Math.Max(1, (_maxX - _minX) / 5);
                Point p = ValueToPixel(xValue, _minY);
                graphics.DrawLine(line, p.X, 0, p.X, bottomAxis);
                graphics.DrawString(xValue.ToString(), font, text, p.X + 1, bottomAxis + 2);
            }
            for (int i = 0; i <= 5; i++) {
                int yValue = _minY + i * Math.Max(1, (_maxY - _minY) / 5);
                Point p = ValueToPixel(_minX, yValue);
                graphics.DrawLine(line, PlotPadLeft, p.Y, _canvas.Width, p.Y);
                graphics.DrawString(yValue.ToString(), font, text, 2, p.Y - 6);
            }
            // These marks label the click zones handled in Canvas_MouseClick: the top-right zone
            // lowers the power maximum and the bottom-right zone raises it.
            graphics.DrawString("−", font, text, _canvas.Width - 18, 8);
            graphics.DrawString("+", font, text, _canvas.Width - 18, bottomAxis - 18);
        }

        /// <summary>Maps a frequency/power value to a pixel on the overview canvas.</summary>
        private Point ValueToPixel(int frequency, int power)
        {
            float axisScaleX = Math.Max(1, _maxX - _minX);
            float axisScaleY = Math.Max(1, _maxY - _minY);
            int plotWidth = Math.Max(1, _canvas.Width - PlotPadLeft);
            int plotHeight = Math.Max(1, _canvas.Height - PlotPadBottom);
            // This is a linear map. With range 9000–10000 and a 330-pixel plot width, 9500 lands
            // at x = 40 + 0.5 × 330 = 205; y is flipped so higher power sits nearer the top.
            // Values outside the axes are not clamped.
            int x = PlotPadLeft + (int)((frequency - _minX) / axisScaleX * plotWidth);
            int y = plotHeight - (int)((power - _minY) / axisScaleY * plotHeight);
            return new Point(x, y);
        }

        private void Canvas_Paint(object? sender, PaintEventArgs eventArgs)
        {
            if (_plotBitmap == null) return;
            eventArgs.Graphics.DrawImage(_plotBitmap, 0, 0);
        }

        /// <summary>Right edge of the plot: top area lowers the power maximum, bottom area raises it.</summary>
        private void Canvas_MouseClick(object? sender, MouseEventArgs eventArgs)
        {
            // Only the rightmost 50 pixels react: the top 100 pixels zoom out, the bottom 50 zoom
            // in, and the band between does nothing.
            if (eventArgs.X < _canvas.Width - 50) return;
            if (eventArgs.Y < 100) Zoom(false);
            else if (eventArgs.Y > _canvas.Height - 50) Zoom(true);
        }

        private void Zoom(bool zoomIn)
        {
            // Raising adds 100 with no upper limit. Lowering stops once another step would reach
            // 500, so from the default of 1000 the floor is 600.
            if (zoomIn) _maxY += 100;
            else if (_maxY - 100 > 500) _maxY -= 100;
            RebuildBitmap();
            _canvas.Invalidate();
        }

        protected override void OnResize(EventArgs eventArgs)
        {
            // The bitmap is rebuilt to match the canvas size, and the whole plot is redrawn from
            // the stored points.
            base.OnResize(eventArgs);
            RebuildBitmap();
            _canvas.Invalidate();
        }
    }
}
