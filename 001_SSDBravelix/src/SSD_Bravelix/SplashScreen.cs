/*
 * Static 480×320 splash panel with a centered picture and a footer line docked at the bottom. It
 * tries one image asset and falls back to a second; if neither loads, the picture stays empty and
 * only the footer shows.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// Hold-on screen: centered image with the copyright footer.
    /// </summary>
    internal sealed class SplashScreen : UserControl
    {
        public SplashScreen()
        {
            DoubleBuffered = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            Size = new Size(480, 320);

            PictureBox logo = new PictureBox {
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = Color.Transparent,
                Width = 360, Height = 280
            };
            Image? img = Sc01Theme.LoadAsset("fenlevan_splash.png") ?? Sc01Theme.LoadAsset("wk_home_mark.png");
            if (img != null) logo.Image = img;
            // Centering uses the fixed 480 design width, not the control's current width: (480 −
            // 360) / 2 = 60.
            logo.Left = (480 - logo.Width) / 2;
            logo.Top = 40;
            Controls.Add(logo);

            Label footer = new Label {
                AutoSize = false, Dock = DockStyle.Bottom, Height = 32,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.White, Font = Sc01Theme.HomeLabelFont,
                Text = "©2026, FenleVan. All rights reserved."
            };
            Controls.Add(footer);
        }
    }
}
