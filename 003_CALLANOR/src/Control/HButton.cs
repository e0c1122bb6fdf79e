/*
 * Paints a button as a rectangle with corners cut by Gap pixels, a one-pixel BorderColor outline,
 * and its text placed by TextAlign inside the Padding. The outline points are rebuilt from the
 * current size when the handle is created, when a child is added and when the client size changes.
 * OnPaint draws from that cached array. A tooltip is attached once, when the handle is created.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CALLANOR.Control
{
    public class HButton : Button
    {
        public Color BorderColor { get; set; }
        public float Gap { get; set; }
        PointF[] points = new PointF[9];
        ToolTip toolTip = new ToolTip();
        public string ToolTipText { get; set; }

        private void UpdateControl()
        {

            // The -1 keeps the right and bottom edges inside the client area; with Width 100 and
            // Gap 5 the top edge runs from x 5 to x 94.
            points[0] = new PointF(0, Gap);
            points[1] = new PointF(0, this.Height - Gap - 1);
            points[2] = new PointF(Gap, this.Height - 1);
            points[3] = new PointF(this.Width - Gap - 1, this.Height - 1);
            points[4] = new PointF(this.Width - 1, this.Height - Gap - 1);
            points[5] = new PointF(this.Width - 1, Gap);
            points[6] = new PointF(this.Width - Gap - 1, 0);
            points[7] = new PointF(Gap, 0);
            points[8] = new PointF(0, Gap);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateControl();
            this.Cursor = Cursors.Hand;

            toolTip.Active = true;
            toolTip.AutoPopDelay = 5000;
            toolTip.ShowAlways = true;
            toolTip.ReshowDelay = 500;
            // ToolTipText is read only here, so changing it after the handle exists leaves the old
            // tip in place.
            toolTip.SetToolTip(this, ToolTipText);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            UpdateControl();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(this.BackColor), 0, 0, this.Width, this.Height);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.FillPolygon(new SolidBrush(this.BackColor), points);
            e.Graphics.DrawPolygon(new Pen(BorderColor), points);

            StringFormat stringFormat = new StringFormat();

            // Only the horizontal part of TextAlign is used; LineAlignment stays at its default,
            // so the text starts at the top of the padded area.
            switch (this.TextAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    break;
            }

            // The text rectangle shrinks by Padding on each side; with Width 100 and Padding 5 it
            // is 90 wide and starts at x 5. Disabled buttons draw the text in DarkGray.
            if (this.Enabled)
                e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), new Rectangle(Padding.Left, Padding.Top, this.Width - Padding.Horizontal, this.Height - Padding.Vertical), stringFormat);
            else
                e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.DarkGray), new Rectangle(Padding.Left, Padding.Top, this.Width - Padding.Horizontal, this.Height - Padding.Vertical), stringFormat);
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            UpdateControl();
        }
    }
}
