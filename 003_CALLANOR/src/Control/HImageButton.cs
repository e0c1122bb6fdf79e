using System.Drawing;
using System.Windows.Forms;

namespace CALLANOR.Control
{
    /// <summary>An HButton that shows only its Image, centred on the parent's colour, with its tooltip.</summary>
    public class HImageButton : HButton
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(Parent.BackColor), 0, 0, Width, Height);
            if (Image != null)
                e.Graphics.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
        }
    }
}
