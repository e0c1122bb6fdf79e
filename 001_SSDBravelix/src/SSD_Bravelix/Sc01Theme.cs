/*
 * Holds the shared look of the SC01 panels: logical 480 by 320 geometry with a Scale factor, named
 * colors, fonts created once, and factories for flat buttons and the Home button. Px converts
 * logical pixels, and every font size here is multiplied by Scale, so raising Scale enlarges the
 * layout and text that go through them. Buttons receive the shared static fonts, so those fonts
 * live for the whole program and must not be disposed by a control.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    internal static class Sc01Theme
    {
        // Logical SC01 screen size and the scale applied to geometry and fonts.
        public const int LogicalWidth = 480;
        public const int LogicalHeight = 320;
        public const int Scale = 1;
        public const int ScreenWidth = LogicalWidth * Scale;
        public const int ScreenHeight = LogicalHeight * Scale;

        /// <summary>
        /// With Scale 1 this returns its input, so Px(60) = 60; at Scale 2 it would be 120.
        /// </summary>
        public static int Px(int logical)
        {
            return logical * Scale;
        }

        public static Image LoadAsset(string fileName)
        {
            Assembly assembly = typeof(Sc01Theme).Assembly;
            string suffix = ".Assets." + fileName;
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (!name.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                using (Stream stream = assembly.GetManifestResourceStream(name))
                {
                    // A null stream ends the search and returns null rather than trying later
                    // names.
                    if (stream == null)
                    {
                        return null;
                    }
                    // GDI+ needs the source stream for an image's whole life. The image is
                    // therefore copied into a new Bitmap that stays valid after the stream is
                    // disposed, and the caller owns that copy.
                    using (Image tmp = Image.FromStream(stream))
                    {
                        return new Bitmap(tmp);
                    }
                }
            }
            return null;
        }

        public static Button MakeButton(string text, int width, int height, Color background, Color foreground)
        {
            var button = new Button
            {
                Text = text,
                Width = width,
                Height = height,
                FlatStyle = FlatStyle.Flat,
                BackColor = background,
                ForeColor = foreground,
                Font = ButtonFont,
                TabStop = false,
            };
            // Flat style with a zero border leaves only the fill color and the caption.
            button.FlatAppearance.BorderSize = 0;
            return button;
        }

        /// <summary>Same as the plain overload, with a custom font.</summary>
        public static Button MakeButton(string text, int width, int height, Color background, Color foreground, Font font)
        {
            // Builds the plain button, then replaces only its font.
            Button button = MakeButton(text, width, height, background, foreground);
            button.Font = font;
            return button;
        }

        /// <summary>Home plate: logo-only face, black fill, no border/highlight.</summary>
        public static Button MakeHomeButton()
        {
            // The home plate is a fixed 100 by 55 and is not passed through Px.
            Button btn = MakeButton("", 100, 55, Color.Black, Color.White);
            btn.FlatAppearance.BorderSize = 0;
            btn.Padding = new Padding(10, 8, 10, 8);
            // Zoom scales the logo to fit the button while keeping its aspect ratio.
            btn.BackgroundImageLayout = ImageLayout.Zoom;
            // The first logo is tried, then the second. If neither resource exists, the button
            // shows the text fallback instead.
            Image logo = LoadAsset("wk_home_mark.png") ?? LoadAsset("nornenor_mark.png");
            if (logo != null)
            {
                btn.BackgroundImage = logo;
            }
            else
            {
                btn.Text = "ELDETEC";
            }
            return btn;
        }

        public static readonly Color Background = Color.FromArgb(0, 0, 0);
        public static readonly Color TitleBar = Color.FromArgb(11, 114, 171);
        public static readonly Color TitleFore = Color.White;

        public static readonly Color ButtonNormalBg = Color.FromArgb(10, 31, 0);
        public static readonly Color ButtonNormalFg = Color.White;
        public static readonly Color ButtonDisableBg = Color.FromArgb(56, 56, 56);
        public static readonly Color ButtonDisableFg = Color.FromArgb(136, 136, 136);
        public static readonly Color ButtonYellowBg = Color.FromArgb(255, 255, 0);
        public static readonly Color ButtonYellowFg = Color.Black;

        /// <summary>
        /// The default keypad caption color, paired with ButtonNormalBg in BratetecScreen.AddKey.
        /// </summary>
        public static readonly Color PctFg = Color.FromArgb(109, 255, 19);
        public static readonly Color ToolbarBg = Color.FromArgb(26, 26, 26);

        // Plot channel colors 0..5.
        public static readonly Color[] PlotChannel = new[]
        {
            Color.FromArgb(255, 0, 0),
            Color.FromArgb(0, 255, 0),
            Color.FromArgb(0, 0, 255),
            Color.FromArgb(255, 255, 0),
            Color.FromArgb(0, 255, 255),
            Color.FromArgb(255, 0, 255),
        };

        public static Font UiFont { get; } = new Font("Segoe UI", 9f * Scale, FontStyle.Regular);

        public static Font MonoLine { get; } = new Font("Consolas", 9f * Scale, FontStyle.Regular);

        public static Font ButtonFont { get; } = new Font("Segoe UI", 9f * Scale, FontStyle.Bold);
        public static Font ButtonFont16 { get; } = new Font("Segoe UI", 12f * Scale, FontStyle.Bold);
        public static Font SymbolFont { get; } = new Font("Segoe UI Symbol", 22f * Scale, FontStyle.Regular);
        public static Font HomeLabelFont { get; } = new Font("Segoe UI", 9f * Scale, FontStyle.Bold);
        public static Font TitleFont { get; } = new Font("Segoe UI", 9f * Scale, FontStyle.Bold);
    }
}
