/*
 * Draws a panel as a box with cut corners whose top edge sits 3*Gap below the fixed margin Space,
 * with HeaderText centred in a strip above that edge. UpdateControl rebuilds a cached ten-point
 * outline from Width, Height, Gap and Space. It runs when the handle is created, when a child is
 * added and when the client size changes. OnPaint then fills and strokes that outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CALLANOR.Control
{
    public class HBoardPanel : Panel
    {
        public Color BorderColor { get; set; }
        public string HeaderText { get; set; }
        public int BoardWidth { get; set; }
        public float Gap { get; set; }
        /// <summary>
        /// Outline in drawing order; the last point repeats the first, so DrawLines closes the
        /// frame.
        /// </summary>
        PointF[] points = new PointF[10];
        float Space = 4;

        private void UpdateControl()
        {
            // With Gap 4 and Space 4 the top edge lies at y 16 and each corner is cut by 2 pixels;
            // the outline starts and ends at x 60 (15*Gap) on that edge.
            points[0] = new PointF(Gap * 15, Space + Gap * 3);
            points[1] = new PointF(Space + Gap * 0.5f, Space + Gap * 3);
            points[2] = new PointF(Space, Space + Gap * 3.5f);

            points[3] = new PointF(Space, this.Height - Space - Gap * 0.5f);
            points[4] = new PointF(Space + Gap * 0.5f, this.Height - Space);

            points[5] = new PointF(this.Width - Space - 0.5f * Gap - 1, this.Height - Space);
            points[6] = new PointF(this.Width - Space - 1, this.Height - 1 - 0.5f * Gap - Space);
            points[7] = new PointF(this.Width - Space - 1, Space + Gap * 3.5f);

            points[8] = new PointF(this.Width - 1 - Space - Gap * 0.5f, Space + Gap * 3);
            points[9] = new PointF(Gap * 15, Space + Gap * 3);
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateControl();
            this.Cursor = Cursors.Default;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            UpdateControl();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Parent must be set, since its BackColor paints everything outside the outline,
            // including the header strip.
            using (SolidBrush parentBrush = new SolidBrush(this.Parent.BackColor), backBrush = new SolidBrush(this.BackColor), textBrush = new SolidBrush(this.ForeColor))
            using (Pen borderPen = new Pen(BorderColor, BoardWidth))
            using (StringFormat stringFormat = new StringFormat())
            {
                e.Graphics.FillRectangle(parentBrush, 0, 0, this.Width, this.Height);

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.FillPolygon(backBrush, points);
                e.Graphics.DrawLines(borderPen, points);

                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;

                // The header rectangle is 2*Gap tall from the top, so with Gap 4 the text is
                // centred in the top 8 pixels.
                e.Graphics.DrawString(HeaderText, this.Font, textBrush, new RectangleF(0, 0, this.Width, 2 * Gap), stringFormat);
            }
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            UpdateControl();
        }
    }
}
