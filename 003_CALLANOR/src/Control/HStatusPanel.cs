using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CALLANOR.Control
{
    /// <summary>
    /// A link's lights under its HeaderText: LINK while EnabledStatus, and IN / OUT blinking while
    /// IncommingCount / OutgoingCount count down (a setter puts 10 there for each message; -1 is
    /// idle). The setters may be called from any thread: they only store the value, and a UI
    /// timer counts down and repaints.
    /// </summary>
    public class HStatusPanel : HBoardPanel
    {
        public bool EnabledStatus { get; set; }
        public int IncommingCount { get; set; }
        public int OutgoingCount { get; set; }
        readonly Timer timerBlink = new Timer { Interval = 100, Enabled = true };

        public HStatusPanel()
        {
            timerBlink.Tick += (_, __) =>
            {
                if (IncommingCount > 0) IncommingCount--;
                if (OutgoingCount > 0) OutgoingCount--;
                Invalidate();
            };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.FillRectangle(new SolidBrush(Parent.BackColor), 0, 0, Width, Height);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            g.DrawString(HeaderText, Font, new SolidBrush(ForeColor), new RectangleF(0, 0, Width, Height / 3f), center);
            string[] names = { "LINK", "IN", "OUT" };
            bool[] lit = { EnabledStatus, IncommingCount > 0 && IncommingCount % 2 == 0, OutgoingCount > 0 && OutgoingCount % 2 == 0 };
            float d = Height / 5f;
            for (int i = 0; i < 3; i++)
            {
                float x = Width * (2 * i + 1) / 6f;
                g.FillEllipse(new SolidBrush(lit[i] ? ForeColor : Color.FromArgb(40, 60, 70)), x - d / 2, Height / 3f, d, d);
                g.DrawString(names[i], Font, new SolidBrush(Color.Gray), new RectangleF(x - Width / 6f, Height / 3f + d, Width / 3f, Height / 3f), center);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timerBlink.Dispose();
            base.Dispose(disposing);
        }
    }
}
