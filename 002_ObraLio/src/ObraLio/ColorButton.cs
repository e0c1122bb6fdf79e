/*
 * A flat Button subclass that paints itself: a filled shape with corners rounded by BorderRadius,
 * a lighter shade while hovered and a darker one while pressed, and its text placed by TextAlign.
 * The mouse overrides only keep the hover and press flags that OnPaint reads. Each paint rebuilds
 * the shape with GetRoundPath, clips the control's Region to it, fills and outlines it, then hands
 * off to DrawText for the label.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ObraLio
{
    public class ColorButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Setting this changes BackColor and requests a repaint, and reading it returns BackColor.
        /// </summary>
        public Color CurrentColor
        {
            set { this.BackColor = value;  this.Invalidate(); }
            get { return BackColor; }
        }

        /// <summary>
        /// Passed to GetRoundPath as the width and height of each corner arc, so the visible corner
        /// curve has half this radius; 0 gives a plain rectangle.
        /// </summary>
        public float BorderRadius
        {
            set;get;
        } = 0;

        public Font ForeFont
        {
            set;get;
        } = new Font("Arial",10);

        bool IsMouseDown = false;
        bool IsHovered = false;

        public ColorButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            Invalidate();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The shape covers the whole control, from (0, 0) to Width by Height.
            RectangleF Rect = new RectangleF(0, 0, this.Width, this.Height);
            Color c = BackColor;
            // Pressed takes priority over hovered. Each RGB channel moves by 40 and is clamped to
            // 0..255 while alpha is kept: for BackColor (200, 100, 20), pressed gives (160, 60, 0)
            // and hovered gives (240, 140, 60).
            if (IsMouseDown)
            {
                int delta = 40;
                int r = (this.BackColor.R - delta < 0) ? 0 : (this.BackColor.R - delta);
                int g = (this.BackColor.G - delta < 0) ? 0 : (this.BackColor.G - delta);
                int b = (this.BackColor.B - delta < 0) ? 0 : (this.BackColor.B - delta);
                c = Color.FromArgb(c.A, r, g, b);
            }
            else if (IsHovered)
            {
                int delta = 40;
                int r = (this.BackColor.R + delta > 255) ? 255 : (this.BackColor.R + delta);
                int g = (this.BackColor.G + delta > 255) ? 255 : (this.BackColor.G + delta);
                int b = (this.BackColor.B + delta > 255) ? 255 : (this.BackColor.B + delta);
                c = Color.FromArgb(c.A, r, g, b);
            }

            Brush brush = new SolidBrush(c);
            GraphicsPath gp = GetRoundPath(Rect, BorderRadius);
            // Clip the control to the rounded path so the cut-off corners show what lies behind
            // it; the region it replaces is released.
            Region old = this.Region;
            this.Region = new Region(gp);
            old?.Dispose();

            // For a partly transparent back color only, the transparent_back resource image is
            // drawn first so the fill blends over it.
            if(BackColor.A< 255)
            {
                e.Graphics.DrawImageUnscaled(ObraLio.Properties.Resources.transparent_back,0,0, this.Width,this.Height);
            }

            e.Graphics.FillPath(brush, gp);

            // The outline uses the same shade as the fill and is drawn centered on the path edge
            // with antialiasing.
            using (Pen p = new Pen(c, 1.75f))
            {
                p.Alignment = PenAlignment.Center;
                e.Graphics.DrawPath(p, gp);
            }

            brush.Dispose();
            gp.Dispose();
            DrawText(e.Graphics, Rect);
        }

        private void DrawText(Graphics g, RectangleF Rect)
        {
            // With borderSize at 0, delta is 0, and the inset from an edge is BorderRadius / 8
            // plus the padding on that side: for BorderRadius 20 and Padding.Left 4, TopLeft text
            // starts at x = 2.5 + 4 = 6.5, truncated to 6.
            float borderSize = 0;
            float diameter = BorderRadius;
            float radius = diameter / 4;
            float delta = borderSize/2;
            Point point = new Point();
            StringFormat sf = new StringFormat();

            // Each case sets an anchor point and the StringFormat. LineAlignment is Center in
            // every case, so the text is centered vertically on point.Y even in the top and bottom
            // rows. Alignment Center or Far makes point.X the middle or right end of the text
            // instead of its left end.
            switch (TextAlign)
            {
                case ContentAlignment.TopLeft:
                    point.X = (int)(Rect.X+ radius/2+delta + Padding.Left);
                    point.Y = (int)(Rect.Y+ radius / 2 + delta + Padding.Top);
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopCenter:
                    point.X = (int)(Rect.X + Rect.Width / 2);
                    point.Y = (int)(Rect.Y + radius / 2 + delta + Padding.Top);
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                    point.X = (int)(Rect.X + Rect.Width - radius/2-delta - Padding.Right);
                    point.Y = (int)(Rect.Y + radius / 2 + delta + Padding.Top);
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.MiddleLeft:
                    point.X = (int)(Rect.X + radius / 2 + delta + Padding.Left);
                    point.Y = (int)(Rect.Y + Rect.Height / 2);
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleCenter:
                    point.X = (int)(Rect.X + Rect.Width / 2);
                    point.Y = (int)(Rect.Y + Rect.Height / 2);
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    point.X = (int)(Rect.X + Rect.Width - radius / 2 - delta - Padding.Right);
                    point.Y = (int)(Rect.Y + Rect.Height / 2);
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    point.X = (int)(Rect.X + radius / 2 + delta + Padding.Left);
                    point.Y = (int)(Rect.Y + Rect.Height - radius / 2-delta - Padding.Bottom);
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomCenter:
                    point.X = (int)(Rect.X + Rect.Width / 2);
                    point.Y = (int)(Rect.Y + Rect.Height - radius / 2 - delta - Padding.Bottom);
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomRight:
                    point.X = (int)(Rect.X + Rect.Width - radius / 2 - delta - Padding.Right);
                    point.Y = (int)(Rect.Y + Rect.Height - radius / 2 - delta - Padding.Bottom);
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Alignment = StringAlignment.Far;
                    break;
            }

            using (Brush brush = new SolidBrush(this.ForeColor))
            {
                g.DrawString(this.Text, this.Font, brush, point, sf);
            }
            sf.Dispose();


        }

        private GraphicsPath GetRoundPath(RectangleF Rect, float radius)
        {
            // The four arcs run clockwise from the top-left corner. GraphicsPath joins consecutive
            // arcs with straight lines, and filling treats the open figure as closed.
            GraphicsPath gp = new GraphicsPath();

            if (radius == 0) {
                gp.AddRectangle(Rect);
            }
            else
            {
                gp.AddArc(Rect.X, Rect.Y, radius, radius, 180, 90);
                gp.AddArc(Rect.X + Rect.Width - radius, Rect.Y, radius, radius, 270, 90);
                gp.AddArc(Rect.X + Rect.Width - radius, Rect.Y + Rect.Height - radius, radius, radius, 0, 90);
                gp.AddArc(Rect.X, Rect.Y + Rect.Height - radius, radius, radius, 90, 90);
            }
            return gp;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            IsHovered = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            IsHovered = false;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// IsMouseDown stays true until OnMouseUp reaches this control, and OnPaint draws the
        /// darker shade meanwhile.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            IsMouseDown = true;
            base.OnMouseDown(mevent);
        }
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            IsMouseDown = false;
            base.OnMouseUp(mevent);
        }
    }
}
