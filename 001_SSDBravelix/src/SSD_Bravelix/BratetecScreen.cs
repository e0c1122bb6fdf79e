/*
 * Builds a 480 by 320 device-style panel. At the back is a stretched picture of the latest decoded
 * frame, with four clickable text rows and one centered value row on top and a keypad in four
 * rows. Each key carries a numeric code. A click raises HomeClicked, CommClicked or SwapClicked,
 * or, for any other code from 0 to 20, raises SendCommand with the matching "G6 Bn\n" string. The
 * row and key setters check their index first, and every setter reposts itself to the UI thread
 * with BeginInvoke when called from another thread.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// Live data view (four text rows plus a centered value row) over a keypad.
    /// Keys send "G6 Bn\n" commands; Home, FN and the text rows raise events.
    /// </summary>
    internal sealed class BratetecScreen : UserControl
    {
        // Keypad Bn codes and their wire commands.
        private static readonly string[] KeyCommands =
        {
            "G6 B0\n", "G6 B1\n", "G6 B2\n", "G6 B3\n", "G6 B4\n", "G6 B5\n", "G6 B6\n",
            "G6 B7\n", "G6 B8\n", "G6 B9\n", "G6 B10\n", "G6 B11\n", "G6 B12\n",
            "G6 B13\n", "G6 B14\n", "G6 B15\n", "G6 B16\n", "G6 B17\n", "G6 B18\n",
            "G6 B19\n", "G6 B20\n",
        };

        /// <summary>
        /// Carries the wire command text, newline included, as taken from KeyCommands by key code.
        /// </summary>
        public event Action<string> SendCommand;
        public event Action HomeClicked;
        /// <summary>
        /// Raised by a key whose code is KEYBOARD_COMM (18).
        /// </summary>
        public event Action CommClicked;
        /// <summary>
        /// Raised by the FN key and by a click on any of the four text rows.
        /// </summary>
        public event Action SwapClicked;

        /// <summary>
        /// Indexes 0 to 3 are the text rows, and index 4 is the centered value row.
        /// </summary>
        private readonly Label[] _lines = new Label[5];
        /// <summary>
        /// Indexed by key code. Slots with no key stay null and are skipped by SetKeyText and
        /// SetKeyColor.
        /// </summary>
        private readonly Button[] _keys = new Button[ 23];

        /// <summary>
        /// Key codes double as indexes into KeyCommands, so code n sends "G6 Bn\n". Codes 18, 19
        /// and 21 raise events instead, while 20 (&lt;&lt;) sends "G6 B20\n".
        /// </summary>
        private const int KEYBOARD_0 = 0;
        private const int KEYBOARD_1 = 1;
        private const int KEYBOARD_2 = 2;
        private const int KEYBOARD_3 = 3;
        private const int KEYBOARD_4 = 4;
        private const int KEYBOARD_5 = 5;
        private const int KEYBOARD_6 = 6;
        private const int KEYBOARD_7 = 7;
        private const int KEYBOARD_8 = 8;
        private const int KEYBOARD_9 = 9;
        private const int KEYBOARD_CLEAR = 10;
        private const int KEYBOARD_BACKSPACE = 11;
        private const int KEYBOARD_POINT = 12;
        private const int KEYBOARD_PROG = 13;
        private const int KEYBOARD_ENTER = 14;
        private const int KEYBOARD_START = 15;
        private const int KEYBOARD_STOP = 16;
        private const int KEYBOARD_DIAG = 17;
        private const int KEYBOARD_COMM = 18;
        private const int KEYBOARD_HOME = 19;
        private const int KEYBOARD_BACK = 20;
        private const int KEYBOARD_FN = 21;

        // Decoded SC01 screen frame, shown behind the text rows and keypad.
        private readonly PictureBox _sc01Overlay = new PictureBox();

        public BratetecScreen()
        {
            DoubleBuffered = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            // Fixed at 480 by 320, the same logical screen size that Sc01Theme uses.
            Size = new Size(480, 320);

            _sc01Overlay.Dock = DockStyle.Fill;
            _sc01Overlay.SizeMode = PictureBoxSizeMode.StretchImage;
            _sc01Overlay.BackColor = Color.Black;
            Controls.Add(_sc01Overlay);
            // The overlay is sent to the back so that the rows and keypad added later draw over
            // the frame.
            _sc01Overlay.SendToBack();

            // Rows start 2 px down and step 25 px, giving tops of 2, 27, 52 and 77, each 24 px
            // high.
            int top = Sc01Theme.Px(2);
            for (int i = 0; i < 4; i++)
            {
                var row = new Label
                {
                    Left = Sc01Theme.Px(5),
                    Top = top,
                    Width = 480 - Sc01Theme.Px(10),
                    Height = Sc01Theme.Px(24),
                    Font = new Font("Consolas", 14f, FontStyle.Regular),
                    ForeColor = Color.White,
                    BackColor = Color.Transparent,
                    Text = "",
                    AutoEllipsis = true,
                };
                // Any row click raises SwapClicked, the same event as the FN key.
                row.Click += (_, _) => SwapClicked?.Invoke();
                _lines[i] = row;
                Controls.Add(row);
                top += Sc01Theme.Px(25);
            }

            // The value row sits between FN and CLR, level with the top key row: y 115 lies inside
            // that row's 100 to 150 band.
            _lines[4] = new Label
            {
                Left = Sc01Theme.Px(230),
                Top = Sc01Theme.Px(115),
                Width = Sc01Theme.Px(80),
                Height = Sc01Theme.Px(24),
                Font = new Font("Consolas", 14f, FontStyle.Regular),
                ForeColor = Color.White,
                BackColor = Color.Transparent,
                Text = "",
                TextAlign = ContentAlignment.MiddleCenter,
            };
            Controls.Add(_lines[4]);

            // Keypad rows: FN, CLR,
            // PROG DIAG 1 2 3 BS, STOP << 4 5 6 ., START ENTER 7 8 9 0.
            int cellW = Sc01Theme.Px(60);
            // There are two key widths: 90 for word keys and 60 for digits and symbols. Keys are
            // 50 high with 5 px gaps.
            int cellWide = Sc01Theme.Px(90);
            int cellH = Sc01Theme.Px(50);
            int cellGap = Sc01Theme.Px(5);
            int yRow1 = Sc01Theme.Px(100);
            int yRow2 = Sc01Theme.Px(152);
            // yRow3 = 152 + 50 + 5 = 207 and yRow4 = 207 + 55 = 262, so the last row ends at 312,
            // inside the 320 height.
            int yRow3 = yRow2 + cellH + cellGap;

            AddKey(KEYBOARD_FN, "FN", Sc01Theme.Px(95), yRow1, cellWide, cellH);
            AddKey(KEYBOARD_CLEAR, "CLR", Sc01Theme.Px(410), yRow1, Sc01Theme.Px(60), cellH);

            // Home sits at the left edge of the screen, beside FN.
            Button homeButton = Sc01Theme.MakeHomeButton();
            // The 100 by 55 home button spans x 1 to 101 and y 103 to 158, overlapping the left
            // end of FN and the top of PROG. It is brought to front again at the end of the
            // constructor so that it stays on top.
            homeButton.Left = Sc01Theme.Px(1);
            homeButton.Top = Sc01Theme.Px(103);
            homeButton.Click += (_, _) => HomeClicked?.Invoke();
            Controls.Add(homeButton);
            homeButton.BringToFront();

            // PROG and DIAG are shown gray.
            int left = Sc01Theme.Px(5);
            int gap = Sc01Theme.Px(5);
            // The gray colors are only styling: PROG and DIAG still send "G6 B13\n" and "G6 B17\n"
            // when clicked.
            AddKey(KEYBOARD_PROG, "PROG", left, yRow2, cellWide, cellH, Sc01Theme.ButtonDisableBg, Sc01Theme.ButtonDisableFg);
            left += cellWide + gap;
            AddKey(KEYBOARD_DIAG, "DIAG", left, yRow2, cellWide, cellH, Sc01Theme.ButtonDisableBg, Sc01Theme.ButtonDisableFg);
            left += cellWide + gap;
            AddKey(KEYBOARD_1, "1", left, yRow2, cellW, cellH);
            left += cellW + gap;
            AddKey(KEYBOARD_2, "2", left, yRow2, cellW, cellH);
            left += cellW + gap;
            AddKey(KEYBOARD_3, "3", left, yRow2, cellW, cellH);
            left += cellW + gap;
            // Second-row x positions are PROG 5, DIAG 100, 1 at 195, 2 at 260, 3 at 325 and BS at
            // 390, ending at 450.
            AddKey(KEYBOARD_BACKSPACE, "BS", left, yRow2, cellW, cellH);

            left = Sc01Theme.Px(5);
            AddKey(KEYBOARD_STOP, "STOP", left, yRow3, cellWide, cellH);
            left += cellWide + gap;
            AddKey(KEYBOARD_BACK, "<<", left, yRow3, cellWide, cellH);
            // Five gaps (25 px) after << put 4 at x 215, so the digit columns of rows three and
            // four line up: 4 and 7 at 215, 5 and 8 at 280, 6 and 9 at 345, and . and 0 at 410.
            left += cellWide + gap * 5;
            AddKey(KEYBOARD_4, "4", left, yRow3, cellW, cellH);
            left += cellW + gap;
            AddKey(KEYBOARD_5, "5", left, yRow3, cellW, cellH);
            left += cellW + gap;
            AddKey(KEYBOARD_6, "6", left, yRow3, cellW, cellH);
            left += cellW + gap;
            AddKey(KEYBOARD_POINT, ".", left, yRow3, cellW, cellH);

            left = Sc01Theme.Px(5);
            int yRow4 = yRow3 + cellH + gap;
            AddKey(KEYBOARD_START, "START", left, yRow4, cellWide, cellH);
            left += cellWide + gap;
            AddKey(KEYBOARD_ENTER, "ENTER", left, yRow4, cellWide, cellH);
            left += cellWide + gap * 5;
            AddKey(KEYBOARD_7, "7", left, yRow4, cellW, cellH);
            left += cellW + gap;
            AddKey(KEYBOARD_8, "8", left, yRow4, cellW, cellH);
            left += cellW + gap;
            AddKey(KEYBOARD_9, "9", left, yRow4, cellW, cellH);
            left += cellW + gap;
            AddKey(KEYBOARD_0, "0", left, yRow4, cellW, cellH);

            // Each AddKey call brings its key to front, so the labels are raised afterwards to sit
            // above the keys, and the home button is raised last of all.
            foreach (Label lab in _lines)
            {
                lab?.BringToFront();
            }
            homeButton.BringToFront();
        }

        /// <summary>Shows a decoded SC01 screen frame.</summary>
        public void SetSc01Overlay(Bitmap frame)
        {
            // Frames may arrive from a non-UI thread. BeginInvoke queues the call and returns at
            // once, so the frame is shown later on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetSc01Overlay(frame)));
                return;
            }
            // The control takes ownership of frame, so the caller must not dispose or reuse it
            // once it is passed in. The previous image is disposed only after it is replaced, so
            // the picture box never holds a disposed image.
            Image old = _sc01Overlay.Image;
            _sc01Overlay.Image = frame;
            old?.Dispose();
        }

        private void AddKey(int code, string text, int left, int top, int width, int height)
        {
            // Default keys use the ButtonNormalBg fill with PctFg captions.
            AddKey(code, text, left, top, width, height, Sc01Theme.ButtonNormalBg, Sc01Theme.PctFg);
        }

        private void AddKey(
            int code,
            string text,
            int left,
            int top,
            int width,
            int height,
            Color background,
            Color foreground)
        {
            // The click lambda captures code, so each button dispatches on its own key code.
            Button btn = Sc01Theme.MakeButton(text, width, height, background, foreground);
            btn.Left = left;
            btn.Top = top;
            btn.Click += (_, _) =>
            {
                // Event keys are dispatched first. Any other code with a KeyCommands entry then
                // sends its command, and a code outside both does nothing.
                if (code == KEYBOARD_HOME)
                {
                    HomeClicked?.Invoke();
                    return;
                }
                if (code == KEYBOARD_COMM)
                {
                    CommClicked?.Invoke();
                    return;
                }
                if (code == KEYBOARD_FN)
                {
                    SwapClicked?.Invoke();
                    return;
                }
                if (code >= 0 && code < KeyCommands.Length)
                {
                    SendCommand?.Invoke(KeyCommands[code]);
                }
            };
            // A code at or beyond the array length still gets a working button, but SetKeyText and
            // SetKeyColor cannot reach it.
            if (code < _keys.Length)
            {
                _keys[code] = btn;
            }
            Controls.Add(btn);
            // Each new key goes to front, so a key added later covers an earlier one wherever they
            // overlap.
            btn.BringToFront();
        }

        /// <summary>
        /// Writes a text row; index 0..4 selects the row.
        /// </summary>
        public void SetLineText(int index, string text)
        {
            // The range is checked before marshaling, so an out-of-range index is dropped on any
            // thread without posting anything.
            if (index < 0 || index > 4)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetLineText(index, text)));
                return;
            }
            // text must be non-null. Trailing CR and LF are cut, so a line passed with its
            // terminator shows without it.
            _lines[index].Text = text.TrimEnd('\r', '\n');
        }

        /// <summary>Sets a text row's color.</summary>
        public void SetLineColor(int index, Color color)
        {
            if (index < 0 || index > 4)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetLineColor(index, color)));
                return;
            }
            _lines[index].ForeColor = color;
        }

        /// <summary>Sets a keypad button caption.</summary>
        public void SetKeyText(int index, string text)
        {
            // The index is a key code. Codes with no button in this layout, such as 18, 19 and 22,
            // are ignored.
            if (index < 0 || index >= _keys.Length || _keys[index] == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetKeyText(index, text)));
                return;
            }
            _keys[index].Text = text.TrimEnd('\r', '\n');
        }

        public void SetKeyColor(int index, Color color)
        {
            if (index < 0 || index >= _keys.Length || _keys[index] == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => SetKeyColor(index, color)));
                return;
            }
            // Only the background changes; the caption color stays as it was set at creation.
            _keys[index].BackColor = color;
        }
    }
}
