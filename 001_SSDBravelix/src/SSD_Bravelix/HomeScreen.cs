using System;
using System.Drawing;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// HOME page — eight tiles in two rows, each with a background image, a small
    /// 28x28 icon and a white caption at the tile's bottom edge, plus a copyright
    /// footer at the bottom of the form.
    ///
    /// Raises Navigate(name) with the tile's screen name when a tile is tapped.
    /// </summary>
    internal sealed class HomeScreen : UserControl
    {
        /// <summary>Raised with the tile's cross-reference name when its tile is tapped.</summary>
        public event Action<string> Navigate;

        public HomeScreen()
        {
            DoubleBuffered = true;
            Font = Sc01Theme.UiFont;
            BackColor = Sc01Theme.Background;
            Size = new Size(480, 320);

            // Row 1: x=20/129/238/347, y=60.
            AddTile(20, 60, "btnhome-01.png", "settings.png",  "SETTINGS", "settings");
            AddTile(129, 60, "btnhome-02.png", "folder.png",   "SD Card",  "sdcard");
            AddTile(238, 60, "btnhome-03.png", "plot.png",     "TUNE",     "tune");
            AddTile(347, 60, "btnhome-04.png", "bratetec.png",      "BRATETEC",      "bratetec");

            // Row 2: x=20/129/238/347, y=162.
            AddTile(20, 162, "btnhome-05.png", "bluetooth.png", "BLE",    "ble");
            AddTile(129, 162, "btnhome-06.png", "wifi.png",     "WIFI",   "wifi");
            AddTile(238, 162, "btnhome-07.png", "secs.png",     "SECS",   "secs");
            AddTile(347, 162, "btnhome-08.png", "simple.png",   "SIMPLE", "simple");

            // Copyright footer sits at the bottom edge of the form.
            var footer = new Label
            {
                AutoSize = false,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.White,
                BackColor = Sc01Theme.Background,
                Font = Sc01Theme.HomeLabelFont,
                Text = "©2023, BRIROREN Systems. All rights reserved.",
                Dock = DockStyle.Bottom,
                Height = 36
            };
            Controls.Add(footer);
            // Keeps the docked footer at the front of the z-order over the tile panels.
            footer.BringToFront();
        }

        /// <summary>
        /// screenName is captured per tile, and each tile raises Navigate with its own name.
        /// </summary>
        private void AddTile(int x, int y, string backgroundFile, string iconFile, string caption, string screenName)
        {
            const int tileW = 99;
            const int tileH = 72;

            var tile = new Panel
            {
                Left = x,
                Top = y,
                Width = tileW,
                Height = tileH,
                BackgroundImageLayout = ImageLayout.Stretch,
                Cursor = Cursors.Hand
            };

            // Tile background image.
            var bg = Sc01Theme.LoadAsset(backgroundFile);
            // A missing asset leaves the tile without that image, but it is still added and still
            // clickable.
            if (bg != null) tile.BackgroundImage = bg;

            // Icon (28x28, SizeMode=Zoom) near the top-right corner, caption
            // (white, transparent) docked at the tile's bottom edge.
            var pic = new PictureBox
            {
                Size = new Size(28, 28),
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = Color.Transparent,
                Left = tileW - 36,
                Top = 10
            };
            var icon = Sc01Theme.LoadAsset(iconFile);
            if (icon != null) pic.Image = icon;
            tile.Controls.Add(pic);

            var label = new Label
            {
                AutoSize = false,
                Dock = DockStyle.Bottom,
                Height = 36,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.White,
                BackColor = Color.Transparent,
                Font = Sc01Theme.HomeLabelFont,
                Text = caption
            };
            tile.Controls.Add(label);

            EventHandler onClick = (_, _) => Navigate?.Invoke(screenName);
            tile.Click += onClick;
            pic.Click += onClick;     // picture boxes swallow the parent's clicks otherwise
            // The caption label also handles its own clicks, so it needs the same handler for the
            // whole tile area to react.
            label.Click += onClick;

            Controls.Add(tile);
        }
    }
}
