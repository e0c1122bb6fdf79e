using System.Drawing;
using System.Windows.Forms;

namespace CALLANOR.Control
{
    public enum MESSAGETYPE { INFO }

    /// <summary>A small borderless dialog in the views' colours with the message and an OK button.</summary>
    public class HMessageBox : Form
    {
        public HMessageBox(MESSAGETYPE type, string message)
        {
            Text = type.ToString();
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 140);
            BackColor = Color.FromArgb(0, 22, 34);
            ForeColor = Color.FromArgb(132, 225, 255);
            Font = new Font("Arial", 11F);
            HButton ok = new HButton { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(130, 95, 100, 30), Gap = 5,
                BackColor = Color.FromArgb(0, 36, 48), BorderColor = Color.FromArgb(0, 143, 188), TextAlign = ContentAlignment.MiddleCenter, Padding = new Padding(0, 6, 0, 0) };
            Controls.Add(new HLabel { Text = message, Bounds = new Rectangle(10, 10, 340, 80), TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
