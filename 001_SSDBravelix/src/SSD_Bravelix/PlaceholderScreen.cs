/*
 * Shows a title, a centered fixed notice and a Home button on a 480 by 320 panel. Its only
 * interaction is raising HomeClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>Placeholder for the SC01 sub-apps that have no screen here; Home button only.</summary>
    internal sealed class PlaceholderScreen : UserControl
    {
        public event Action HomeClicked;

        public PlaceholderScreen(string title)
        {
            DoubleBuffered = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            Size = new Size(480, 320);

            var label = new Label
            {
                AutoSize = false,
                Dock = DockStyle.Top,
                Height = 60,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.White,
                Font = Sc01Theme.TitleFont,
                Text = title,
            };
            Controls.Add(label);

            var sub = new Label
            {
                AutoSize = false,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.Silver,
                Font = Sc01Theme.HomeLabelFont,
                Text = "Not in this session. Home, BRATETEC, and TUNE are live.",
            };
            Controls.Add(sub);
            // The fill-docked label must be in front of the top-docked title, so that docking lays
            // out the title first and the notice fills the space left below it.
            sub.BringToFront();

            Button home = Sc01Theme.MakeHomeButton();
            home.Left = Sc01Theme.Px(1);
            home.Top = Sc01Theme.Px(5);
            home.Click += (_, _) => HomeClicked?.Invoke();
            Controls.Add(home);
            // The home button is not docked and is raised last, so it overlays the left end of the
            // title.
            home.BringToFront();
        }
    }
}
