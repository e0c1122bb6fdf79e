/*
 * Paints a toggle button with cut corners. While Checked it shows CheckColor and CheckTextColor;
 * otherwise it shows its own BackColor and ForeColor. A mouse press only ever sets Checked to
 * true, raising OnChangeCheckStatus on that change; clearing Checked is left to code that assigns
 * it. Outline points are rebuilt from the current size on handle creation, child addition and
 * client resize, and every Checked assignment repaints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CALLANOR.Control
{
    public class HRadio : Button
    {
        bool _checked = false;
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                // The setter repaints even when the value does not change, and assigning Checked
                // in code does not raise OnChangeCheckStatus.
                _checked = value;
                this.Invalidate();
            }
        }
        public Color BorderColor { get; set; }
        public Color CheckColor { get; set; }
        public Color CheckTextColor { get; set; }
        /// <summary>
        /// UnCheckColor and UnCheckTextColor are aliases of BackColor and ForeColor, so setting
        /// either one changes the base button colours too.
        /// </summary>
        public Color UnCheckColor { get { return this.BackColor; } set { this.BackColor = value; } }
        public Color UnCheckTextColor { get { return this.ForeColor; } set { this.ForeColor = value; } }
        public float Gap { get; set; }
        public delegate void SimpleEvent(object sender, EventArgs e);
        public event SimpleEvent OnChangeCheckStatus;

        PointF[] points = new PointF[9];
        ToolTip toolTip = new ToolTip();
        public string ToolTipText { get; set; }

        private void UpdateControl()
        {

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
            UpdateControl();
            this.Cursor = Cursors.Hand;

            toolTip.Active = true;
            toolTip.AutoPopDelay = 5000;
            toolTip.ShowAlways = true;
            toolTip.ReshowDelay = 500;
            // ToolTipText is read once here; later changes do not reach the tip.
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
            // Parent must be set: its BackColor fills the cut corners outside the outline.
            e.Graphics.FillRectangle(new SolidBrush(this.Parent.BackColor), 0, 0, this.Width, this.Height);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.FillPolygon(new SolidBrush(_checked ? CheckColor : UnCheckColor), points);
            e.Graphics.DrawPolygon(new Pen(BorderColor), points);

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            // Text is centred in the whole control, ignoring TextAlign and Padding; a disabled
            // control uses DarkGray whatever its check state.
            if (this.Enabled)
                e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(_checked ? CheckTextColor : UnCheckTextColor), new Rectangle(0, 0, this.Width, this.Height), stringFormat);
            else
                e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.DarkGray), new Rectangle(0, 0, this.Width, this.Height), stringFormat);
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            UpdateControl();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Pressing an already checked control changes nothing and raises no event, so the
            // event fires once for each change from unchecked to checked.
            if (!Checked)
            {
                Checked = true;
                OnChangeCheckStatus?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
