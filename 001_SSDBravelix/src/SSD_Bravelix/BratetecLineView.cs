/*
 * Paints one line of bytes, carried one per char, into a 16-pixel-high strip on a fixed character
 * grid. OnPaint walks the string left to right, keeping a running x position and a current ink
 * color. Printable bytes draw a glyph and advance one cell, and box bytes draw a vector square and
 * advance one cell. The tab byte jumps to an absolute column, and color bytes change the ink
 * without moving. Setting RawLine or DefaultInk invalidates the control, so every change is a full
 * repaint that starts again from DefaultInk.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SSD_Bravelix
{
    /// <summary>
    /// Owner-draws one logical line of raw display bytes: printable ASCII glyphs,
    /// a graphics tab (0x89) that moves to column 26, filled (0x81) and hollow
    /// (0x82) box glyphs drawn as vector shapes, and set-glyph-color bytes
    /// (0xE0..0xFF = SetColor01..32) that pick one of 32 RGB565 ink colors.
    /// Other control bytes are skipped.
    /// </summary>
    internal sealed class BratetecLineView : Control
    {
        public const int GraphicsTab = 0x89;
        public const int GraphicsTabColumn = 26;
        public const int SetColorBase = 0xE0;
        public const int SetColorCount = 32;
        public const int GraphicBoxFill = 0x81;
        public const int GraphicBoxHollow = 0x82;

        private readonly Font _glyphFont;
        private string _rawLine = string.Empty;

        // Ink used until a set-glyph-color byte appears on the line.
        private Color _defaultInk = Color.White;

        public BratetecLineView()
        {
            // AllPaintingInWmPaint skips the separate background erase, which is why OnPaint
            // clears to BackColor itself before drawing.
            DoubleBuffered = true;
            SetStyle(
                ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
                true);
            BackColor = Color.Black;
            Height = 16;
            // The font is kept in a field so that measuring and drawing glyphs use the same
            // instance that is assigned to Control.Font.
            _glyphFont = new Font("Consolas", 9f, FontStyle.Regular);
            Font = _glyphFont;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RawLine
        {
            get => _rawLine;
            set
            {
                // Null is stored as an empty line, which paints only the background.
                _rawLine = value ?? string.Empty;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color DefaultInk
        {
            get => _defaultInk;
            set
            {
                _defaultInk = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs eventArgs)
        {
            Graphics g = eventArgs.Graphics;
            g.Clear(BackColor);

            // The cell width is the width of "0" measured without typographic padding. The
            // fallback of 7 covers a font that measures narrower than 5 pixels.
            float cellW = g.MeasureString("0", _glyphFont, 1000, StringFormat.GenericTypographic).Width;
            if (cellW < 5f)
            {
                cellW = 7f;
            }

            float curX = 0f;
            // Ink restarts from DefaultInk on each paint, so a color byte affects only the glyphs
            // after it on this line.
            Color ink = _defaultInk;

            foreach (char ch in _rawLine)
            {
                // Only the low byte of each char counts, so char 0x0189 is handled exactly like
                // 0x89.
                int b = ch & 0xFF;
                if (b == GraphicsTab)
                {
                    // The tab is absolute, not relative. With cellW 7 the pen jumps to x = 182,
                    // and it moves back left if it was already further right.
                    curX = GraphicsTabColumn * cellW;
                    continue;
                }
                if (b >= SetColorBase)
                {
                    int idx = b - SetColorBase;
                    if (idx >= 0 && idx < SetColorCount)
                    {
                        ink = Rgb565ToColor(SetColorRgb565[idx]);
                    }
                    continue;
                }
                if (b == GraphicBoxFill || b == GraphicBoxHollow)
                {
                    // The box side is one pixel less than the cell but never under 8. With cellW 7
                    // that gives 6, which is raised to 8. At the default 16-pixel height normTop =
                    // (16 - 8) / 2 = 4, which centers the box vertically.
                    int side = (int)cellW - 1;
                    if (side < 8)
                    {
                        side = 8;
                    }
                    int normTop = Math.Max(1, (Height - side) / 2);
                    var box = new Rectangle((int)curX + 1, normTop, side, side);
                    using (var pen = new Pen(ink, 2f))
                    {
                        // The 2-pixel pen straddles the rectangle edge, and the fill starts one
                        // pixel inside it, so filled and hollow boxes share the same outline.
                        g.DrawRectangle(pen, box);
                        if (b == GraphicBoxFill)
                        {
                            using (var brush = new SolidBrush(ink))
                            {
                                g.FillRectangle(
                                    brush,
                                    box.X + 1,
                                    box.Y + 1,
                                    box.Width - 1,
                                    box.Height - 1);
                            }
                        }
                        curX += cellW;
                    }
                    continue;
                }
                // The remaining high bytes have no glyph and take no cell, so they shift nothing
                // after them.
                if (b >= 128)
                {
                    continue;
                }
                // Control bytes below 32 are skipped the same way, without advancing.
                if (b < 32)
                {
                    continue;
                }
                using (var brush = new SolidBrush(ink))
                {
                    // Each glyph is drawn at the top of the strip with the same typographic format
                    // used for measuring, so it starts at its cell's left edge.
                    g.DrawString(((char)b).ToString(), _glyphFont, brush, curX, 0f, StringFormat.GenericTypographic);
                }
                curX += cellW;
            }
        }

        // Set-glyph-color map as RGB565 words.
        private static readonly ushort[] SetColorRgb565 = new ushort[]
        {
            0x0000, 0xFFFF, 0xF800, 0x07E0, 0x001F, 0xFFE0, 0x07FF, 0xF81F,
            0xC618, 0x8410, 0x8000, 0x8400, 0x0400, 0x8010, 0x0410, 0x0010,
            0x8800, 0xFB08, 0xFEA0, 0x9E66, 0x2444, 0x07EF, 0x0451, 0xAF7D,
            0xB71C, 0x05FF, 0x867F, 0x0011, 0x7B5D, 0x901A, 0xDD1B, 0xF7BB,
        };

        /// <summary>
        /// Widens RGB565 to 8 bits per channel by copying each field's top bits into the new low
        /// bits, so 0 stays 0 and full scale reaches 255. For example, a 5-bit 31 gives 248 | 7 =
        /// 255, and 16 gives 128 | 4 = 132.
        /// </summary>
        private static Color Rgb565ToColor(ushort rgb565)
        {
            int r5 = (rgb565 >> 11) & 0x1F;
            int g6 = (rgb565 >> 5) & 0x3F;
            int b5 = rgb565 & 0x1F;
            int r8 = (r5 << 3) | (r5 >> 2);
            // Green has 6 bits, so it shifts by 2 and refills from its top 2 bits: 63 gives 252 |
            // 3 = 255.
            int g8 = (g6 << 2) | (g6 >> 4);
            int b8 = (b5 << 3) | (b5 >> 2);
            return Color.FromArgb(r8, g8, b8);
        }
    }
}
