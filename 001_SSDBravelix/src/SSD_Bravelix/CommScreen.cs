using System;
using System.Drawing;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// COMM screen — header + raw wire log.
    /// </summary>
    internal sealed class CommScreen : UserControl
    {
        private readonly TextBox _logBox = new TextBox();

        /// <summary>Raised when the user taps the home button.</summary>
        public event Action HomeClicked;

        /// <summary>Raised when the user taps SWAP — the shell switches to the Diag screen.</summary>
        public event Action SwapClicked;

        public CommScreen()
        {
            DoubleBuffered = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            // Fixed 480x320 layout. The controls below are placed by absolute pixels.
            Size = new Size(480, 320);

            // Home button sits in the top-left corner.
            var home = Sc01Theme.MakeHomeButton();
            home.Left = 1; home.Top = 5;
            home.Click += (_, _) => HomeClicked?.Invoke();
            Controls.Add(home);

            var swap = Sc01Theme.MakeButton("SWAP", 120, 40, Sc01Theme.ButtonNormalBg, Color.White);
            // Spans x 108 to 228, clear of the home button and of the title at x 240.
            swap.Left = 108; swap.Top = 8;
            swap.Click += (_, _) => SwapClicked?.Invoke();
            Controls.Add(swap);

            var title = new Label { Left = 120*2, Top = 14, Width = 400, Height = 28,
                                    ForeColor = Color.White, Font = Sc01Theme.TitleFont, Text = "COMM" };
            Controls.Add(title);

            _logBox.Multiline = true;
            _logBox.ReadOnly = true;
            _logBox.BackColor = Color.Black;
            _logBox.ForeColor = Color.White;
            _logBox.Font = Sc01Theme.MonoLine;
            _logBox.Left = 10; _logBox.Top = 56; _logBox.Width = 460; _logBox.Height = 250;
            _logBox.ScrollBars = ScrollBars.Vertical;
            _logBox.BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(_logBox);
        }

        /// <summary>Append a line to the wire log (safe to call from any thread; skips when hidden).</summary>
        public void AppendLog(string text)
        {
            if (IsDisposed || !Visible)
                return;
            if (InvokeRequired)
            {
                // BeginInvoke queues the call without waiting, so the serial reader is never
                // blocked by the UI.
                BeginInvoke(new Action(() => AppendLog(text)));
                return;
            }
            _logBox.AppendText(text + Environment.NewLine);
        }
    }
}
