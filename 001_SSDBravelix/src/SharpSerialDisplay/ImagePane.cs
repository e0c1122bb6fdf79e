/*
 * A WinForms panel that shows one image. The user pans it with a left-button drag, turns it with a
 * right-button drag and zooms it with the wheel. A text watermark can be drawn once at the top
 * left or tiled across the whole panel. Setting Image runs Center, which gives drawRect the
 * image's own size and moves Offset to centre it; AutoFit instead does all the placing through
 * drawRect. OnPaint works out clientRect from drawRect, Zoom and Offset, and the capture methods
 * read clientRect, so they follow the last paint. Disposing the panel also disposes the image it
 * holds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SharpSerialDisplay
{
    public class ImagePane : Panel
    {
        /// <summary>
        /// The last pointer position seen by down, move and up, so each move can measure how far
        /// the pointer went since the previous event.
        /// </summary>
        PointF MousePrePoint = new PointF();
        Image _image = null;
       
        /// <summary>
        /// Center, AutoFit and the wheel write Zoom and Offset. Because they are public fields,
        /// outside code that writes them has to call Invalidate itself.
        /// </summary>
        public float Zoom = 1; //图像缩放比例 
        public PointF Offset = new PointF(0, 0); //图像偏移   
        float rotate = 0;     //图像旋转角度
        /// <summary>
        /// Each paint that has an image overwrites clientRect, so a value written from outside
        /// lasts only until the next paint.
        /// </summary>
        public RectangleF clientRect = new RectangleF();//外部矩形
        public RectangleF drawRect = new RectangleF();//绘图矩形
        string waterMarkText = "";
        Color waterMarkBackColor = Color.White;
        Color waterMarkForeColor = Color.Black;
        Font waterMarkFont =  new Font("Arial", 16);
        bool waterMarkWallpaper = false;
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                // Center runs before Invalidate so the repaint already uses the new image's size,
                // with Zoom back at 1 and Offset recomputed.
                Center();
                Invalidate();
            }
        }
        public float Rotate
        {
            get
            {
                return rotate;
            }
            set
            {
                // The angle is in degrees, as passed to Matrix.RotateAt. It is not wrapped here;
                // OnMouseMove applies % 360 itself.
                rotate = value;
                Invalidate();
            }
        }
        public string WaterMarkText
        {
            get
            {
                return waterMarkText;
            }
            set
            {
                waterMarkText = value;
                Invalidate();
            }
        }
        public Color WaterMarkBackColor
        {
            get
            {
                return waterMarkBackColor;
            }
            set
            {
                waterMarkBackColor = value;
                Invalidate();
            }
        }
        public Color WaterMarkForeColor
        {
            get
            {
                return waterMarkForeColor;
            }
            set
            {
                waterMarkForeColor = value;
                Invalidate();
            }
        }
        public Font WaterMarkFont {
            get
            {
                return waterMarkFont;
            }
            set
            {
                waterMarkFont = value; 
                Invalidate();
            }
        }
        public bool WaterMarkWallpaper
        {
            get
            {
                return waterMarkWallpaper;
            }
            set
            {
                waterMarkWallpaper = value;
                Invalidate();
            }
        }
        public bool IsInitialized { get; private set; }

        public ImagePane()
        {
            // With these three styles OnPaint does all the drawing into an off-screen buffer,
            // which avoids flicker on the frequent redraws during a drag.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);           
        }
  
  

        protected override void Dispose(bool disposing)
        {
            // The held image is disposed with the panel, so callers must not keep using an image
            // after giving it to a pane that has been disposed.
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }           
            base.Dispose(disposing);
        }
        
        public void Center()
        {
            // Offset is cleared before the null check, so an empty pane has no offset, while its
            // Zoom and drawRect stay as they were.
            Offset.X = 0;
            Offset.Y = 0;
            if (_image == null) return;
            Zoom = 1;
            // The integer division truncates, and the offset is negative when the image is larger
            // than the panel. Example: a 400x300 image in an 800x600 panel gives Offset (200,150);
            // a 1000-wide image in an 800-wide panel gives X -100, so it overhangs both sides
            // equally.
            Offset.X = (Width - _image.Width) / 2;
            Offset.Y = (Height - _image.Height) / 2;           
            drawRect.X = 0;
            drawRect.Width = _image.Width;
            drawRect.Height = _image.Height;
            drawRect.Y = 0;
        }
        /// <summary>
        /// This resets Zoom and Offset so that drawRect alone places the picture. It shrinks the
        /// picture to the panel only when it does not fit.
        /// </summary>
        public void AutoFit()
        {
            Offset.X = 0;
            Offset.Y = 0;
            if (_image == null) return;
            Zoom = 1;
            // The +0.5 keeps the divisor above zero. A picture wider than the panel's shape is fitted
            // by its width, else by its height, and fitSide is that side of the picture.
            // Example: a 1000x500 picture in an 800x600 panel gives ratio about 2.0, so drawRect
            // is 800 wide, about 400 high and starts near Y 100.
            float ratio = _image.Width / (_image.Height + 0.5f);
            bool byWidth = ratio > (float)Width / Height;
            float fitSide = byWidth ? _image.Width : _image.Height;         
            if (byWidth)
            {
                if (fitSide > Width)
                {
                    drawRect.X = 0;
                    drawRect.Width = Width;
                    // Dividing by ratio keeps the picture's shape once its width is forced to the
                    // panel's width.
                    drawRect.Height = Width / ratio;
                    drawRect.Y = (Height - drawRect.Height) / 2;
                }
                else
                {
                    // The picture already fits, so it stays at its natural size and is only
                    // centred, with integer division.
                    drawRect.Y = (Height - _image.Height)/2;
                    drawRect.Height = _image.Height;
                    drawRect.Width = _image.Width;
                    drawRect.X =  (Width - _image.Width)/2;                   
                }
            }
            else
            {              
                if(fitSide > Height)
                {
                    drawRect.Y = 0;
                    drawRect.Height = Height;
                    drawRect.Width = Height * ratio;
                    drawRect.X = (Width - drawRect.Width) / 2;
                }
                else
                {
                    drawRect.Y = (Height - _image.Height) / 2;
                    drawRect.Height = _image.Height;
                    drawRect.Width = _image.Width;
                    drawRect.X = (Width - _image.Width) / 2;
                }
            }
        }

        bool IsRotating = false;
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // This fill runs before any transform is set, so it clears the whole panel each paint.
            e.Graphics.FillRectangle(Brushes.White, 0,0,Width, Height);
            if (Image != null)
            {
                
                Matrix transformMatrix = new System.Drawing.Drawing2D.Matrix();
                // Example: drawRect 400x300 at (200,150), Zoom 1.5 and Offset zero give centre
                // (400,300) and clientRect (150,75,600,450), so zooming leaves the picture's
                // midpoint where it was.
                PointF center = new PointF(drawRect.Width /2 + drawRect.X, drawRect.Height / 2 + drawRect.Y);
                // Zoom scales the picture about the centre of drawRect, Offset then shifts it, and
                // Rotate turns it about its own centre. clientRect, unturned, is kept so that
                // GetDisplayBitmap and GetMagnifiedBitmap use the area drawn by the last paint.
                clientRect = new RectangleF(center.X - drawRect.Width* Zoom * 0.5f + Offset.X,
                    center.Y - drawRect.Height * Zoom * 0.5f + Offset.Y,
                    drawRect.Width * Zoom,
                    drawRect.Height * Zoom);
                // The pivot is centre plus Offset, which is also the midpoint of clientRect,
                // because the zoom grows the picture equally on both sides.
                transformMatrix.RotateAt(rotate, new PointF(center.X + Offset.X, center.Y + Offset.Y));
                e.Graphics.Transform = transformMatrix;
                e.Graphics.DrawImage(Image, clientRect.X, clientRect.Y, clientRect.Width, clientRect.Height);
            }

            if (WaterMarkText != "")
            {

                // Resetting to identity draws the watermark upright in panel coordinates even when
                // the image is turned. It is painted after the image, so it covers it.
                e.Graphics.Transform = new Matrix();
                string str = WaterMarkText;
                Font font = WaterMarkFont; 
                float startX = 0;
                float startY = 0;
                StringFormat format = new StringFormat();
                SolidBrush bgBrush = new SolidBrush(WaterMarkBackColor);
                SolidBrush fgBrush = new SolidBrush(WaterMarkForeColor);
            
                // Tiles are placed left to right. A tile is drawn even if it runs past the right
                // edge, and a new row starts only once startX passes Width. Example: 100-wide text
                // in a 250-wide panel gives tiles at 0, 100 and 200, then startX is 300 and the
                // next row begins. When WaterMarkWallpaper is false, the loop stops after the
                // first tile.
                while (true)
                {                    
                    SizeF size = e.Graphics.MeasureString(str, font);
                    RectangleF rect = new RectangleF(startX, startY, size.Width, size.Height);                 
                    e.Graphics.FillRectangle(bgBrush, rect);
                    e.Graphics.DrawString(str, font, fgBrush, startX, startY, format);
                    startX += size.Width;
                    if(startX > Width)
                    {
                        startX = 0;
                        startY += size.Height;
                    }
                    if (!WaterMarkWallpaper || startY >= Height)
                        break;

                }              
            }
        }                
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The difference is worked out whatever the button, and MousePrePoint is updated at
            // the end of every move, so it keeps following the pointer even when no button is
            // down.
            float movedx = e.X - MousePrePoint.X;
            float movedy = e.Y - MousePrePoint.Y;
            if (e.Button == MouseButtons.Left)
            {
                // The pixel difference is added to Offset directly, so the picture follows the
                // pointer one to one whatever the Zoom.
                Offset.X += movedx;
                Offset.Y += movedy;
                IsRotating = false;
                Invalidate();
            }
            else if (e.Button == MouseButtons.Right)
            {           
                // Each horizontal pixel turns the picture one degree, and every assignment to the
                // property repaints. C# remainder keeps the sign, so the angle stays between -360
                // and 360; for example 355 plus 10 gives 5.
                Rotate += movedx;
                Rotate = Rotate % 360;
                IsRotating = true;
            }

            MousePrePoint.X = e.X;
            MousePrePoint.Y = e.Y;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The wheel goes to the focused control, so a click gives the pane the focus.
            Focus();
            // Resetting the point on press makes the first move of a drag measure from the press,
            // not from wherever the pointer was last seen.
            MousePrePoint.X = e.X;
            MousePrePoint.Y = e.Y;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MousePrePoint.X = e.X;
            MousePrePoint.Y = e.Y;
            // After a right-button drag, the parent's context menu strip, if it has one, is
            // hidden, so the turning drag does not leave that menu open.
            if(IsRotating)
            {               
                Parent.ContextMenuStrip?.Hide();              
            }
            IsRotating = false;
            Invalidate();
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // A Delta of zero leaves Zoom alone but still repaints, and there is no upper limit on
            // zooming in.
            if(e.Delta > 0)
            {
                // Each wheel event changes Zoom by 0.1, whatever the size of Delta, down to 0.1.
                Zoom += 0.1f;
            }else if(e.Delta < 0)
            {               
                    Zoom = Math.Max(Zoom - 0.1f, 0.1f);                
            }
            Invalidate();
        }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }
        public Bitmap GetVisibleBitmap()
        {
            // DrawToBitmap renders the panel at its full size, watermark included, into a new
            // bitmap that the caller owns.
            Bitmap vb = new Bitmap(Width, Height);
            Rectangle rect = new Rectangle(0, 0, vb.Width, vb.Height);
            DrawToBitmap(vb, rect);
            return vb;
        }
        public Bitmap GetMagnifiedBitmap()
        {

            // The source image is scaled to the size it had at the last paint, without rotation,
            // offset or watermark.
            return ResizeImage(_image, (int)clientRect.Width, (int)clientRect.Height);            
        }
        public Bitmap GetDisplayBitmap()
        {
            Bitmap vb = GetVisibleBitmap();
            Rectangle rect = new Rectangle();
            // The crop starts one pixel inside clientRect and is clamped to the panel. Rotation is
            // ignored, so the unturned rectangle is used. Example: clientRect X -50.5 and width
            // 300 in a 200-wide panel give r.X -49, rect.X 0 and width 200.
            Point r = new Point((int)clientRect.X + 1, (int)clientRect.Y + 1);
            if (r.X < 0)
            {
                rect.X = 0;
                if (clientRect.Width + r.X < 1)
                    rect.Width = 1;
                else if (clientRect.Width + r.X > Width)
                {
                    rect.Width = Width;
                }
                else
                {
                    rect.Width = (int)clientRect.Width + r.X;
                }
            }
            else
            {
                // Math.Min keeps the start at least one column inside the panel. Example: r.X 500
                // in a 200-wide panel gives rect.X 199 and a crop one pixel wide.
                rect.X = Math.Min(r.X, Width - 1);
                if (clientRect.Width + r.X > Width)
                    rect.Width = Width - rect.X;
                else
                    rect.Width = (int)clientRect.Width;
            }

            // Rows follow the same rules as columns.
            if (r.Y < 0)
            {
                rect.Y = 0;
                if (clientRect.Height + r.Y < 1)
                    rect.Height = 1;
                else if (clientRect.Height + r.Y > Height)
                {
                    rect.Height = Height;
                }
                else
                {
                    rect.Height = (int)clientRect.Height + r.Y;
                }
            }
            else
            {
                rect.Y = Math.Min(r.Y, Height - 1);
                if (clientRect.Height + r.Y > Height)
                    rect.Height = Height - rect.Y;
                else
                    rect.Height = (int)clientRect.Height;
            }
            // Clone copies the chosen rectangle in the same pixel format into a new bitmap.
            return vb.Clone(rect, vb.PixelFormat);
        }
        bool Showed = false;
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Only the first visibility change centres the image, using the panel's size at that
            // moment; later hiding or showing keeps the user's pan and zoom.
            if (!Showed) Center();
            Showed = true;
        }
        public void clear()
        {
            // Going through the property runs Center and repaints, so the empty pane has its
            // offset cleared. A system beep follows.
            Image = null;
            Invalidate();
            System.Media.SystemSounds.Beep.Play();
        }
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            // The picture is stretched to exactly width by height, without keeping its shape, into
            // a new bitmap the caller owns.
            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            // libgdiplus gives a bitmap made in memory no resolution (0), which SetResolution refuses.
            if (image.HorizontalResolution > 0) destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy replaces the destination pixels, alpha included, instead of blending
                // with them.
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // Mirroring the source beyond its edges stops bicubic filtering from mixing
                    // the empty surround into the border pixels.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }

    }
}
