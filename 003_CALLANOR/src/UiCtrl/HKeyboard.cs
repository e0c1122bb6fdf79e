using System.Drawing;
using System.Windows.Forms;
using CALLANOR.Control;

namespace CALLANOR.UiCtrl
{
    /// <summary>
    /// The on-screen keyboard an HEditor opens for touch entry. It types into its top line, which
    /// starts with the editor's text: the first key replaces the text (as if it were selected),
    /// "<-" deletes the last character and "OK" puts the line into the editor and closes the
    /// keyboard. OnShow and OnClose tell MainForm to disable and enable the view behind it.
    /// </summary>
    public class HKeyboard : Panel
    {
        public delegate void SimpleEvent();
        public event SimpleEvent OnShow;
        public event SimpleEvent OnClose;
        static readonly string[][] rows =
        {
            new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "<-" },
            new[] { "q", "w", "e", "r", "t", "y", "u", "i", "o", "p", "-" },
            new[] { "a", "s", "d", "f", "g", "h", "j", "k", "l", ".", "_" },
            new[] { "SHIFT", "z", "x", "c", "v", "b", "n", "m", "SPACE", "OK" }
        };
        readonly HLabel preview = new HLabel { Bounds = new Rectangle(8, 6, 564, 30), TextAlign = ContentAlignment.MiddleLeft };
        HEditor target;
        bool replace, shift;

        public HKeyboard()
        {
            Size = new Size(580, 230);
            BackColor = Color.FromArgb(0, 22, 34);
            ForeColor = Color.FromArgb(132, 225, 255);
            Font = new Font("Arial", 12F, FontStyle.Bold);
            BorderStyle = BorderStyle.FixedSingle;
            preview.BackColor = Color.FromArgb(13, 49, 61);
            Controls.Add(preview);
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0, x = 8; c < rows[r].Length; c++)
                {
                    string key = rows[r][c];
                    int width = key.Length > 2 ? 72 : 46;
                    HButton button = new HButton { Text = key, Name = "key" + key, Bounds = new Rectangle(x, 44 + r * 46, width, 40), Gap = 5,
                        BackColor = Color.FromArgb(0, 36, 48), BorderColor = Color.FromArgb(0, 143, 188), TextAlign = ContentAlignment.MiddleCenter, Padding = new Padding(0, 10, 0, 0) };
                    button.Click += (_, __) => Press(key);
                    Controls.Add(button);
                    x += width + 5;
                }
        }

        public void Open(HEditor editor)
        {
            target = editor;
            replace = true;
            preview.Text = editor.Text;
            Visible = true;
            BringToFront();
            OnShow?.Invoke();
        }

        public void Close()
        {
            target = null;
            Visible = false;
            OnClose?.Invoke();
        }

        void Press(string key)
        {
            if (target == null) return;
            if (key == "OK") { target.Text = preview.Text; Close(); return; }
            if (key == "SHIFT")
            {
                shift = !shift;
                foreach (System.Windows.Forms.Control button in Controls)
                    if (button is HButton && button.Text.Length == 1) button.Text = shift ? button.Text.ToUpper() : button.Text.ToLower();
                return;
            }
            string text = replace ? "" : preview.Text;
            if (key == "<-") text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
            else
            {
                char c = key == "SPACE" ? ' ' : shift ? char.ToUpper(key[0]) : key[0];
                if (text.Length >= target.MaxLength || target.NumberOnly && !char.IsDigit(c)) return;
                text += c;
            }
            replace = false;
            preview.Text = text;
        }
    }
}
