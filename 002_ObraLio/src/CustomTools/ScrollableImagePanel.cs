/*
 * Shows a bitmap that can be zoomed, rotated about the centre of the view and scrolled, both with
 * scrollbars and by dragging with the left button, with the mouse wheel changing the zoom.
 * displayScrollbar works out the visible area and which scrollbars show. setScrollbarValues then
 * sizes the scroll ranges from that result, so every caller runs the two in that order. Scrollbar
 * values are in zoomed pixels, and OnPaint divides them by the zoom to find the source window in
 * image pixels. GetVisibleBitmap renders the same view into a new bitmap instead of onto the
 * screen.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace CustomTools
{
    public partial class ScrollableImagePanel : UserControl
    {
        public ScrollableImagePanel()
        {
            InitializeComponent();
            
            // Double buffering and painting only in WM_PAINT stop flicker while dragging.
            // ResizeRedraw repaints the whole control after a resize, because the image is centred
            // on the view.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer |
            ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint,
            true);
        }
        private int viewRectWidth;
        private int viewRectHeight;
        private System.Drawing.Bitmap image;
        /// <summary>
        /// These record the mouse position and both scroll values at MouseDown. MouseMove measures
        /// the drag against them.
        /// </summary>
        private Point MouseStartPoint = new Point(0, 0);
        private int vscrollbarStartPoint = 0;
        private int hscrollbarStartPoint = 0;
        /// <summary>
        /// Given in degrees, as Matrix.Rotate expects.
        /// </summary>
        private float Rotation = 0;
        private float zoom = 1.0f;
        private Size canvasSize = new Size(60, 40);
        public float ROTATION
        {
            get
            {
                return Rotation;
            }
            set
            {
                Rotation = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Values below 0.001 are raised to 0.001, which keeps the divisions by the zoom in OnPaint
        /// away from zero.
        /// </summary>
        public float Zoom
        {
            get { return zoom; }
            set
            {
                if (value < 0.001f) value = 0.001f;
                zoom = value;
                displayScrollbar();
                setScrollbarValues();
                Invalidate();
            }
        }

        public Size CanvasSize
        {
            get { return canvasSize; }
            set 
            { 
                canvasSize = value;
                displayScrollbar();
                setScrollbarValues();
                Invalidate();
            }
        }

        public System.Drawing.Bitmap Image
        {
            get { return image; }
            set 
            { 
                image = value;
                displayScrollbar();
                setScrollbarValues();
                this.Invalidate();
            }
        }
				
        /// <summary>
        /// Changing this takes effect only at the next repaint, because the setter does not
        /// invalidate the control.
        /// </summary>
        private InterpolationMode interMode = InterpolationMode.HighQualityBilinear;

        public InterpolationMode InterpolationMode
        {
            get { return interMode; }
            set { interMode = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            displayScrollbar();
            setScrollbarValues();
            base.OnLoad(e);
        }
        protected override void OnResize(EventArgs e)
        {
            displayScrollbar();
            setScrollbarValues();
            base.OnResize(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null)
            {
                Rectangle viewRect;
                Rectangle paintOnRect;
                // Converts scroll positions from zoomed pixels to image pixels. At zoom 2, a
                // horizontal value of 100 starts the source window at x 50.
                Point scrollLocation = new Point((int)(hScrollBar1.Value / zoom), (int)(vScrollBar1.Value / zoom));

                // When the zoomed canvas fits in the view both ways, the whole canvas is drawn.
                // Otherwise the source window is the view size divided by the zoom.
                if (canvasSize.Width * zoom < viewRectWidth && canvasSize.Height * zoom < viewRectHeight)
                    viewRect = new Rectangle(0, 0, canvasSize.Width, canvasSize.Height);
                else
                    viewRect = new Rectangle(scrollLocation, new Size((int)(viewRectWidth / zoom), (int)(viewRectHeight / zoom)));

                // Placing the source rectangle around the origin lets the transform centre it in
                // the view. With a view width of 400 and zoom 2, the rectangle spans -100 to 100,
                // then scales to -200 to 200, then shifts to 0 to 400.
                paintOnRect = new Rectangle(-viewRect.Width / 2, -viewRect.Height / 2, viewRect.Width, viewRect.Height);
                Matrix transform = new Matrix();
                transform.Scale(zoom, zoom);
                // Scale first, then rotate about the origin, then shift to the view centre, all in
                // that order; changing the order moves the pivot of the rotation.
                transform.Rotate(Rotation, MatrixOrder.Append);
                transform.Translate(viewRectWidth / 2f, viewRectHeight / 2f, MatrixOrder.Append);

                Graphics g = e.Graphics;
                g.InterpolationMode = interMode;
                g.Transform = transform;
                transform.Dispose();
                g.DrawImage(image, paintOnRect, viewRect, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Uses the same view and transform as OnPaint, but draws into a bitmap of canvas size.
        /// Only the part of the centred view that falls within those dimensions is kept. The caller
        /// owns the returned bitmap.
        /// </summary>
        public Bitmap GetVisibleBitmap()
        {
            Rectangle viewRect;
            Rectangle paintOnRect;
            Point scrollLocation = new Point((int)(hScrollBar1.Value / zoom), (int)(vScrollBar1.Value / zoom));

            if (canvasSize.Width * zoom < viewRectWidth && canvasSize.Height * zoom < viewRectHeight)
                viewRect = new Rectangle(0, 0, canvasSize.Width, canvasSize.Height);
            else
                viewRect = new Rectangle(scrollLocation, new Size((int)(viewRectWidth / zoom), (int)(viewRectHeight / zoom)));

            paintOnRect = new Rectangle(-viewRect.Width / 2, -viewRect.Height / 2, viewRect.Width, viewRect.Height);
            Matrix transform = new Matrix();
            transform.Scale(zoom, zoom);
            transform.Rotate(Rotation, MatrixOrder.Append);
            transform.Translate(viewRectWidth / 2f, viewRectHeight / 2f, MatrixOrder.Append);
            Bitmap b = new Bitmap(canvasSize.Width, canvasSize.Height);
            Graphics g = Graphics.FromImage(b);

            g.InterpolationMode = interMode;
            g.Transform = transform;
            transform.Dispose();
            g.DrawImage(image, paintOnRect, viewRect, GraphicsUnit.Pixel);
            g.Dispose();
            return b;
        }
        /// <summary>
        /// Computes the visible area and the scrollbars from the control's size. While an image is
        /// set, its size replaces any CanvasSize value.
        /// </summary>
        private void displayScrollbar()
        {
            viewRectWidth = this.Width;
            viewRectHeight = this.Height;
            if (image != null) canvasSize = image.Size;
            // The horizontal test uses the full width. The vertical test below uses the height
            // already reduced by the horizontal bar. For a 400x300 panel and an 800x200 image at
            // zoom 1, the horizontal bar shows, the height drops to 283, and 283 is more than 200,
            // so the vertical bar hides.
            if (viewRectWidth > canvasSize.Width*zoom)
            {
                hScrollBar1.Visible = false;
                viewRectHeight = this.Height;
            }
            else
            {
                hScrollBar1.Visible = true;

                viewRectHeight = this.Height - hScrollBar1.Height;
            }

            if (viewRectHeight > canvasSize.Height * zoom)
            {
                vScrollBar1.Visible = false;

                viewRectWidth = this.Width;
            }
            else
            {
                vScrollBar1.Visible = true;

                viewRectWidth = this.Width - vScrollBar1.Width;

            }
            hScrollBar1.Location = new Point(0, this.Height - hScrollBar1.Height);
            hScrollBar1.Width = viewRectWidth;

            vScrollBar1.Location = new Point(this.Width - vScrollBar1.Width, 0);
            vScrollBar1.Height = viewRectHeight;
        }

        /// <summary>
        /// This must run after displayScrollbar, because it reads viewRectWidth, viewRectHeight and
        /// the visibility of both bars.
        /// </summary>
        private  void setScrollbarValues()
        {
            vScrollBar1.Minimum = 0;
            hScrollBar1.Minimum = 0;

            // Maximum is the overflow of the zoomed image, 0 when it fits.
            hScrollBar1.Maximum = Math.Max(0, (int)(canvasSize.Width * zoom) - viewRectWidth);
            if (this.vScrollBar1.Visible)
            {
                // The other bar's thickness is added, since that bar covers the edge of the view.
                hScrollBar1.Maximum += vScrollBar1.Width;
            }
            hScrollBar1.LargeChange = hScrollBar1.Maximum / 10;
            hScrollBar1.SmallChange = hScrollBar1.Maximum / 20;


            // Adding LargeChange back means the highest value a user can reach, which is Maximum
            // minus LargeChange plus 1, still covers the full overflow. For a 1000-pixel width, a
            // 600-pixel view and a 17-pixel vertical bar, Maximum goes from 417 to 458 with a
            // LargeChange of 41.
            hScrollBar1.Maximum += hScrollBar1.LargeChange;
            vScrollBar1.Maximum = Math.Max(0, (int)(canvasSize.Height * zoom) - viewRectHeight);
            if (this.hScrollBar1.Visible)
            {
                vScrollBar1.Maximum += hScrollBar1.Height;
            }

            vScrollBar1.LargeChange = vScrollBar1.Maximum / 10;
            vScrollBar1.SmallChange = vScrollBar1.Maximum / 20;
            vScrollBar1.Maximum += vScrollBar1.LargeChange;

        }
        

        private void ScrollableImagePanel_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta == 0) return;
                
            // Scales the zoom by 1 plus one thousandth of the delta. A notch of 120 multiplies it
            // by 1.12, and a notch of -120 multiplies it by 0.88. The Zoom setter clamps the
            // result and updates the scrollbars.
            float f = 1000 + e.Delta;
            f *= 0.001f;
            Zoom *= (f);

            Invalidate();
        }

        private void ScrollableImagePanel_MouseDown(object sender, MouseEventArgs e)
        {
            MouseStartPoint = new Point(e.X, e.Y);
            vscrollbarStartPoint = vScrollBar1.Value;
            hscrollbarStartPoint = hScrollBar1.Value;
            setScrollbarValues();
            this.Invalidate();
        }

        private void ScrollableImagePanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Subtracting the current position from the start makes the image follow the mouse.
            // Starting at x 200 with a value of 50 and moving to x 180 gives 70.
            int xvalue = MouseStartPoint.X - e.X;
            int yvalue = MouseStartPoint.Y - e.Y;
            int newvscrollvalue = yvalue + vscrollbarStartPoint;
            int newhscrollvalue = xvalue + hscrollbarStartPoint;

            // The results are clamped to 0 and Maximum before they are assigned to the scrollbars.
            if (newvscrollvalue < 0) newvscrollvalue = 0;
            if (newhscrollvalue < 0) newhscrollvalue = 0 ;
            if(newvscrollvalue > vScrollBar1.Maximum) newvscrollvalue = vScrollBar1.Maximum;
            if(newhscrollvalue > hScrollBar1.Maximum) newhscrollvalue = hScrollBar1.Maximum;

            hScrollBar1.Value = newhscrollvalue;
            vScrollBar1.Value = newvscrollvalue;            
            setScrollbarValues();
            this.Invalidate();
        }

        /// <summary>
        /// Both scrollbars share this handler. OnPaint reads their values, so a repaint is all that
        /// scrolling needs.
        /// </summary>
        private void scrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            this.Invalidate();
        }
    }
}
