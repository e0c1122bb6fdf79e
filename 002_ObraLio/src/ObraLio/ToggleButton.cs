/*
 * Button that flips a boolean state on each click and shows a separate text, back color, text
 * color and optional image for each state. A click inverts the state, applies the matching set
 * through setButtonColorText, then raises Click. Assigning STATE applies the set the same way. The
 * text and color setters only store values, so they show after the next state change or an
 * explicit setButtonColorText call. When a corner radius is set, painting clips the control to a
 * rounded outline.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ObraLio
{
    public class ToggleButton : Button
    {
        /// <summary>
        /// Current state; true selects the checked text, colors and image, false the unchecked
        /// ones.
        /// </summary>
        bool On = false;
        string checkedText = "";
        string uncheckedText = "";
        Color checkedColor = Color.Red;
        Color uncheckedColor = Color.Lime;
        Color checkedTextColor = Color.Black;
        Color uncheckedTextColor = Color.Black;
        Image OffImage = null;
        Image OnImage = null;

        /// <summary>
        /// Applies the unchecked set at once, so a new button starts unchecked with empty text and
        /// a lime back color.
        /// </summary>
        public ToggleButton() : base()
        {
            setButtonColorText();
        }


        public string CheckedText
        {
            get
            {
                return checkedText;
            }
            set
            {
                checkedText = value;
            }
        }

        public string UncheckedText
        {
            get
            {
                return uncheckedText;
            }
            set
            {
                uncheckedText = value;
            }
        }

        public Color CheckedColor
        {
            get
            {
                return checkedColor;
            }
            set
            {
                checkedColor = value;
            }
        }

        public Color UncheckedColor
        {
            get
            {
                return uncheckedColor;
            }
            set
            {
                uncheckedColor = value;
            }
        }

        public Color CheckedTextColor
        {
            get
            {
                return checkedTextColor;
            }
            set
            {
                checkedTextColor = value;
            }
        }

        public Color UncheckedTextColor
        {
            get
            {
                return uncheckedTextColor;
            }
            set
            {
                uncheckedTextColor = value;
            }
        }
        public bool STATE
        {
            get
            { return On; }

            // Unlike OnClick, this setter changes the state and its visuals without raising Click.
            set
            { On = value; setButtonColorText(); }
        }
        public Image ONIMAGE
        {
            get
            { return OnImage; }

            set
            { OnImage = value; }
        }
        public Image OFFIMAGE
        {
            get
            { return OffImage; }

            set
            { OffImage = value; }
        }

        float CornerRadius = 0f;
        /// <summary>
        /// DisplayName sets the label shown for this property in the designer's property grid.
        /// </summary>
        [DisplayName("Rounded Corner Radius")]
        public float Rounded_Corner_Radius
        {
            get { return CornerRadius; }
            set
            {
                CornerRadius = value;
                // Forces a repaint so OnPaint rebuilds the rounded clip with the new value.
                this.Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // The state flips before base.OnClick, so Click handlers already read the new STATE.
            On = !On;
            setButtonColorText();
            base.OnClick(e);
        }

        public void setButtonColorText()
        {
            if (On)
            {
                Text = checkedText;
                BackColor = checkedColor;
                ForeColor = checkedTextColor;
                // A null image for this state leaves the current Image in place.
                if (OnImage != null) Image = OnImage;
            }
            else
            {
                Text = uncheckedText;
                BackColor = uncheckedColor;
                ForeColor = uncheckedTextColor;
                if (OffImage != null) Image = OffImage;
            }

        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            // A value of zero or less skips rounding and leaves Region unchanged.
            if (CornerRadius > 0)
            {
                Rectangle bounds = new Rectangle(0, 0, this.Width, this.Height);
                GraphicsPath path = new GraphicsPath();
                // Each arc fills a CornerRadius-sized square in one corner, added clockwise from
                // top-left, and the path joins them with straight edges; e.g. 10 on a 100x40
                // button puts the squares at (0,0), (90,0), (90,30) and (0,30).
                path.AddArc(bounds.X, bounds.Y, CornerRadius, CornerRadius, 180, 90);
                path.AddArc(bounds.X + bounds.Width - CornerRadius, bounds.Y, CornerRadius, CornerRadius, 270, 90);
                path.AddArc(bounds.X + bounds.Width - CornerRadius, bounds.Y + bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                path.AddArc(bounds.X, bounds.Y + bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);

                // Clipping to the path cuts off the square corners that base.OnPaint drew; the
                // region it replaces is released.
                Region old = this.Region;
                this.Region = new Region(path);
                old?.Dispose();
                // Draws a 1.75-pixel outline along the same rounded path.
                using (Pen pen = new Pen(Color.CadetBlue, 1.75f))
                {
                    pen.Alignment = PenAlignment.Center;
                    pevent.Graphics.DrawPath(pen, path);
                }
                path.Dispose();
            }
        }
    }
}
