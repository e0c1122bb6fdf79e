/*
 * Draws per-channel samples as dots on a plot rectangle inset from the control edges. X is mapped
 * from a whole-number window (LeftXValue, XRange) and Y from a float window (MinValue, MaxValue).
 * Mouse drags, the wheel, touch gestures and toolbar buttons all change those values and then call
 * RequestRefresh, which only sets a flag; the timer's Tick repaints when the flag is set and the
 * control is visible. Paint recomputes the plot size before any value/pixel conversion, so the
 * conversions rely on a paint having happened. Samples arrive through AddSampleData or
 * LoadFromFile after InitializeChannels has built the channel list, and SaveToFile writes them to
 * numbered CSV files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Drawing.Drawing2D;
using Alteridem.WinTouch;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Globalization;

namespace ObraLio
{
    public partial class GraphViewControl : UserControl
    {
        #region Constant

        /// <summary>
        /// ZoomXAxis uses this as the smallest amount it adds to or removes from XRange, so a small
        /// range still changes by 10 per step.
        /// </summary>
        const long minUnit = 10;      //Minimun range for the horizontal axis

        #endregion

        /// <summary>
        /// Plot size in pixels, recomputed at each Paint from the control size minus the gaps;
        /// every value/pixel conversion divides by these, so they are 0 until the first paint.
        /// </summary>
        float CoordWidth;
        float CoordHeight;

        /// <summary>
        /// Assigned only when IsTouchEnabled reports touch support, so it stays null otherwise.
        /// </summary>
        private readonly GestureListener touchGesture;

        [DllImport("USER32.DLL", CharSet = CharSet.Unicode)]
        public static extern int GetSystemMetrics(int nIndex);

        /// <summary>
        /// Width of the visible X window in data units; RightXValue is LeftXValue plus this.
        /// </summary>
        public long XRange
        {
            get { return xRange; }
            set { xRange = value; }
        }

        /// <summary>
        /// X gridline spacing; drawAxis starts at the first multiple of it at or after LeftXValue.
        /// </summary>
        public long XUnit
        {
            get { return xUnit; }
            set { xUnit = value; }
        }

        /// <summary>
        /// Y gridline spacing, which drawAxis rounds down to a multiple of 5 before use.
        /// </summary>
        public long YUnit
        {
            get { return yUnit; }
            set { yUnit = value; }
        }

        /// <summary>
        /// Smallest visible X; pans and fits clamp it at 0, but the setter itself does not.
        /// </summary>
        public long LeftXValue
        {
            get { return leftxValue; }
            set { leftxValue = value; }
        }

        long RightXValue
        {
            get { return leftxValue + xRange; }
        }
        /// <summary>
        /// Chooses which two sample fields become X and Y in drawGraphData and ScanPoltData; any
        /// other value leaves both at 0 for every sample.
        /// </summary>
        public GRAPHDATATYPE GraphType { get; set; }
        /// <summary>
        /// Stored with alpha 30 so gridlines draw faint, while the getter reports the same colour
        /// fully opaque. Writing back a value read from the getter therefore keeps the drawn
        /// colour.
        /// </summary>
        public Color AxisLineColor
        {
            get { return Color.FromArgb(255, _axisLineColor.R, _axisLineColor.G, _axisLineColor.B); }
            set { _axisLineColor = Color.FromArgb(30, value.R, value.G, value.B); }
        }

        /// <summary>
        /// Amount the Down and Up buttons add to or subtract from both Y bounds; it is 0 unless
        /// set, so those buttons leave the view as it is.
        /// </summary>
        public float YAxisStep { get; set; }
        public float XAxisStep { get; set; }
        /// <summary>
        /// Visible Y window; value2pos and pos2value divide by MaxValue minus MinValue, so equal
        /// bounds make the Y mapping divide by zero.
        /// </summary>
        public float MaxValue { get; set; }
        public float MinValue { get; set; }
        public int MaxChannels { get; set; }
        /// <summary>
        /// Turns on the two limit lines and makes Ctrl or Shift mouse input place them instead of
        /// moving the cursor; setting it queues a repaint.
        /// </summary>
        public bool MetricsLine
        {
            get { return metricsLine; }
            set
            {
                metricsLine = value;
                RequestRefresh();
            }
        }

        /// <summary>
        /// Live mode hides the open and save toolbar buttons; turning it off shows them again.
        /// </summary>
        public bool IsLiveType
        {
            get { return isLive; }
            set
            {
                if(value)
                {
                    toolStripButtonOpen.Visible = false;
                    toolStripButtonSave.Visible = false;

                }
                else
                {
                    toolStripButtonOpen.Visible = true;
                    toolStripButtonSave.Visible = true;
                }
                isLive = value;
            }
        }
        /// <summary>
        /// Peak lines are drawn only when this is set and GraphType is PowerAndFreq.
        /// </summary>
        public bool VisiablePeak { get; set; }
        /// <summary>
        /// Limit line positions in Y data units, placed by mouse input or by the fit methods.
        /// </summary>
        public float TopLimitLine { get; set; } = 0;
        public float BottomLimitLine { get; set; } = 0;

        /// <summary>
        /// Any positive result from the system metric counts as touch support; the constructor
        /// calls this once.
        /// </summary>
        public bool IsTouchEnabled()
        {
            int val = GetSystemMetrics(95);
            return val > 0;
        }

        
        #region Internal Variables

        /// <summary>
        /// Defaults give a 500-unit window from 700 to 1200 with a gridline every 50.
        /// </summary>
        long xRange = 500;       //range of X axis      
        long xUnit = 50;        //Unit steps in horizontal axis
        long yUnit = 50;        //Unit steps in vertical axis

        /// <summary>
        /// Pixel margins around the plot; both sides use hAxisGap, so CoordWidth is Width minus 80
        /// and CoordHeight is Height minus 65.
        /// </summary>
        int hAxisGap = 40;     //distancee(hor) between rectangle boundary and axis     
        int vTopAxisGap = 40;     //distance(ver) between rectangle boundary and axis
        int vBottomAxisGap = 25;

        /// <summary>
        /// Used for every label drawn in this class; drawAxisValue centres text vertically by
        /// subtracting half its Size.
        /// </summary>
        Font font = new Font("Arial", 12.25f);
        long leftxValue = 700; //start value whitch show the graph
        /// <summary>
        /// Last pointer position in control pixels; drags measure movement from it and
        /// drawCurrentValue turns it into the red crosshair.
        /// </summary>
        PointF CurrentMousePoint = new PointF(0, 0);
        public long PeakXValue { get; set; } = 0;
        public bool Initialized = false;
        #endregion

        List<Pen> ChannelPen = new List<Pen>(6);
        #region ExternalProperty
        public Color AxisTextColor { get; set; } = Color.FromArgb(255, 180, 180, 180);        //color for the axis text
        /// <summary>
        /// Pen colour of the dashed cursor and limit lines drawn by DrawLineX and DrawLineY.
        /// </summary>
        public Color AxisSelectTextColor { get; set; } = Color.White;        //color for the axis text
        public Color AxisSelectTextBackgroundColor { get; set; } = Color.FromArgb(255, 189, 52, 0);        //color for the axis text
        
        /// <summary>
        /// Starts with alpha 90, while the AxisLineColor setter stores alpha 30.
        /// </summary>
        Color _axisLineColor = Color.FromArgb(90, 180, 180, 180);        //Axis line color 
        public Font AxisFont { get; set; } = new Font("Arial", 8.25f);          //font for the axis text

        /// <summary>
        /// Set by RequestRefresh and cleared by timer_Tick when it repaints, so many changes
        /// between ticks cost one repaint.
        /// </summary>
        public bool bRrefresh = false;           //screen refresh flag

        /// <summary>
        /// Once non-empty, SaveToFile skips its dialog and writes the next numbered file under this
        /// prefix.
        /// </summary>
        public string AutoSaveFilePrefix = "";
        #endregion

        //axis
        bool metricsLine = false;
        /// <summary>
        /// Last gesture location; the pan and zoom handlers both measure from it and update it
        /// after each event.
        /// </summary>
        Point TouchPrevPoint = new Point(0, 0);
        
        bool isLive = true;
        
        /// <summary>
        /// Filled by InitializeChannels; the list index is the channel number used by
        /// AddSampleData, the CSV files and PeakValue.
        /// </summary>
        public List<GraphChannelData> channelData = new List<GraphChannelData>();
        /// <summary>
        /// One entry per channel; drawCurrentValue reads only X, as an X value, and draws a peak
        /// line when it is above 0.
        /// </summary>
        public PointF[] PeakValue = new PointF[32];     // 0=>power, 1=>freq.

        /// <summary>
        /// Double-buffered user painting keeps the timer's repaints from flickering. Touch handlers
        /// are hooked only when touch is reported. The RealData bounds start as the default view so
        /// the move and fit methods have values before any scan.
        /// </summary>
        public GraphViewControl()
        {
            // ResizeRedraw makes a size change repaint straight away, outside the timer.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            InitializeComponent();
            // The wheel handler is attached here rather than with the other mouse events.
            MouseWheel += GraphViewControl_MouseWheel;

            if (IsTouchEnabled())
            {
                touchGesture = new GestureListener(this);
                touchGesture.Pan += OnTouchPan;
                touchGesture.Zoom += OnTouchZoom;
            }

            RealDataMinX = LeftXValue;
            RealDataMinY = MinValue;
            RealDataMaxX = RightXValue;
            RealDataMaxY = MaxValue;

            ResetPeakPoint();
            // With no Interval set, the WinForms default of 100 ms applies, so a queued refresh
            // shows within about a tenth of a second.
            timer.Start();
        }

        /// <summary>
        /// Both collections need at least 32 entries: colours as integer ARGB text and selections
        /// as the exact text True, anything else hiding the channel. Convert.ToInt32 throws on text
        /// that is not a whole number. Each call appends 32 more channels; other methods read
        /// indices 0 to 31.
        /// </summary>
        public void InitializeChannels(StringCollection channelSelecteds, StringCollection channelColors)
        {
            for (int i = 0; i < 32; i++)     //default max 32 channels
            {
                GraphChannelData channel = new GraphChannelData();
                channel.Color = Color.FromArgb(Convert.ToInt32(channelColors[i]));
                channel.Index = i;
                channel.Visible = (channelSelecteds[i] == "True" ? true : false);

                channelData.Add(channel);
            }

        }

        /// <summary>
        /// X of 0 means no peak, so drawCurrentValue draws no peak lines after this.
        /// </summary>
        public void ResetPeakPoint()
        {
            for (int i = 0; i < 32; i++)     //default max 32 channels
            {
                PeakValue[i] = new PointF(0, 0);
            }
        }
        /// <summary>
        /// Order matters: samples first, with drawGraphData blanking the side margins, then
        /// gridlines and labels on top, then cursor, limit and peak lines last so nothing covers
        /// them. CoordWidth and CoordHeight are set first because every conversion below uses them.
        /// </summary>
        private void GraphViewControl_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush scrBrush = new SolidBrush(BackColor);

            e.Graphics.FillRectangle(scrBrush, 0, 0, Width, Height);

            CoordWidth = Width - 2 * hAxisGap;
            CoordHeight = Height - (vTopAxisGap + vBottomAxisGap);
            
            drawGraphData(e.Graphics);
            drawAxis(e.Graphics);
            drawCurrentValue(e.Graphics);
        }

        /// <summary>
        /// Left drag pans X, Ctrl with left drag pans Y, and middle drag pans Y. A pixel delta
        /// becomes a data delta through the current scale: with Y 0..100 over 200 pixels, dragging
        /// up 20 pixels gives a change of 10 and a window of -10..90, so the data follows the
        /// pointer.
        /// </summary>
        private void GraphViewControl_MouseMove(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left)
            {
                if (ModifierKeys == Keys.Control)
                {
                    float diff_Y = CurrentMousePoint.Y - e.Y;
                    // Returning here also skips the cursor update and the refresh below.
                    if (diff_Y == 0) return;

                    float axis_Change_value_prepos = (MaxValue - MinValue) / CoordHeight;
                    float axis_Change_value = (diff_Y) * axis_Change_value_prepos;
                    MaxValue -= axis_Change_value;
                    MinValue -= axis_Change_value;
                    CurrentMousePoint.Y = e.Y;
                }
                else
                {
                    // The delta is previous minus current, so dragging left moves the window to
                    // larger X. pos2xvalue truncates: with 500 units over 712 pixels a 10-pixel
                    // drag moves 7 units, and a 1-pixel drag moves 0 while CurrentMousePoint.X
                    // still advances.
                    float diff_X = CurrentMousePoint.X - e.X;
                    if (diff_X == 0) return;

                    long x_Change_value = pos2xvalue(diff_X);
                    if (LeftXValue + x_Change_value < 0) LeftXValue = 0;
                    else LeftXValue += x_Change_value;
                    CurrentMousePoint.X = e.X;
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // No zero check here; the drag origin is updated by the else branch below only
                // when no limit modifier is held.
                float diff_Y = CurrentMousePoint.Y - e.Y;
                float axis_Change_value_prepos = (MaxValue - MinValue) / CoordHeight;
                float axis_Change_value = (diff_Y) * axis_Change_value_prepos;
                MaxValue -= axis_Change_value;
                MinValue -= axis_Change_value;
            }
            // With limit lines shown, Ctrl places the top line and Shift the bottom line at the
            // pointer. In that case only the drag above updates the cursor position.
            if (MetricsLine && ModifierKeys == Keys.Control)
            {
                TopLimitLine = pos2value(e.Y);
            }
            else if (MetricsLine && ModifierKeys == Keys.Shift)
            {
                BottomLimitLine = pos2value(e.Y);
            }
            else
            {
                CurrentMousePoint.X = e.X;
                CurrentMousePoint.Y = e.Y;
            }
            RequestRefresh();
        }

        /// <summary>
        /// Records the press point so the first MouseMove measures from it; with limit lines on,
        /// Ctrl or Shift clicks place a line instead. The modifier tests compare for equality, so
        /// Ctrl together with Shift matches neither branch.
        /// </summary>
        private void GraphViewControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (MetricsLine && ModifierKeys == Keys.Control)
            {
                TopLimitLine = pos2value(e.Y);
            }
            else if (MetricsLine && ModifierKeys == Keys.Shift)
            {
                BottomLimitLine = pos2value(e.Y);
            }
            else
            {
                CurrentMousePoint.X = e.X;
                CurrentMousePoint.Y = e.Y;
            }
        }
        /// <summary>
        /// Same placement as MouseDown, so releasing over a new spot with Ctrl or Shift held moves
        /// that limit line there.
        /// </summary>
        private void GraphViewControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (MetricsLine && ModifierKeys == Keys.Control)
            {
                TopLimitLine = pos2value(e.Y);
            }
            else if (MetricsLine && ModifierKeys == Keys.Shift)
            {
                BottomLimitLine = pos2value(e.Y);
            }
            else
            {
                CurrentMousePoint.X = e.X;
                CurrentMousePoint.Y = e.Y;
            }
        }
        /// <summary>
        /// Rejects only a span that is infinite or NaN; a zero or inverted span, where max is not
        /// above min, is accepted and stored.
        /// </summary>
        bool TrySetYRange(float max, float min)
        {
            float gap = max - min;
            if (float.IsInfinity(gap) || float.IsNaN(gap)) return false;
            else
            {
                MaxValue = max;
                MinValue = min;
                return true;
            }
        }
        /// <summary>
        /// ZoomIn true narrows the Y range by 10 %, false widens it by 10 %. The change is split
        /// by the cursor's fraction down the plot, so the value under YPos stays put. For 0..100
        /// with the cursor halfway, zooming in gives 5..95.
        /// </summary>
        private void ZoomYAxis(bool ZoomIn, float YPos)
        {
            // 0 at the top edge of the plot and 1 at the bottom; anchors outside the plot give
            // values outside that range.
            float ratio = (YPos - vTopAxisGap) / CoordHeight;
            float range = MaxValue - MinValue;
            float step = range * 0.1f;
            float max = MaxValue;
            float min = MinValue;

            if (ZoomIn)
            {
                // 90% of a positive range is always positive, so the guard only leaves max and min
                // unchanged when the range is zero, negative or NaN.
                float newRange = (range - step) / 10;
                if (newRange > 0)
                {
                    // max moves by step times ratio and min by step times (1 - ratio), which holds
                    // the anchored value in place.
                    max -= step * ratio;
                    min = max - (range - step);

                }
            }
            else
            {
                float newRange = (range + step) / 10;

                if (newRange > 0)
                {
                    
                    max += step * ratio;
                    min = max - (range + step);

                }
            }

            if (TrySetYRange(max, min))
            {
                // The gridline step follows the new span: 90 gives 10 and 1100 gives 200.
                yUnit = UnitForRange(max - min);

                RequestRefresh();
            }
        }
        /// <summary>
        /// Thresholds are exclusive, so exactly 500 gives 20 and 501 gives 100; negative or NaN
        /// spans fail every test and get 10.
        /// </summary>
        int UnitForRange(float range)
        {
            int unit = 10;
            if (range > 10000)
            {
                unit = 2000;  //range over 10,000
            }
            else if (range > 5000)
            {
                unit = 1000;  //range over 5000
            }
            else if (range > 3000)
            {
                unit = 500;  //range over 3000
            }
            else if (range > 1000)
            {
                unit = 200;  //range over 1000
            }
            else if (range > 500)
            {
                unit = 100;  //range over 500
            }
            else if (range > 100)
            {
                unit = 20;  //range over 100
            }
            else
                unit = 10;      //range up to 100                    
            return unit;
        }

        /// <summary>
        /// Changes XRange by a twentieth of itself, at least minUnit, and moves LeftXValue by that
        /// change times the pointer's fraction across the plot. Example: XRange 500 with the
        /// pointer mid-plot gives a step of 25, so zooming out makes XRange 525 and LeftXValue 700
        /// - 12 = 688 after truncation.
        /// </summary>
        private void ZoomXAxis(bool ZoomOut, float XPos)
        {
            float ratio = (XPos - hAxisGap) / CoordWidth;
            long range = XRange / 20;
            if (range < minUnit) range = minUnit;

            if (ZoomOut)
            {
                XRange += range;
                LeftXValue -= (long)(range * ratio);
            }
            else
            {
                // Zooming in stops once the range would reach 50 or less: 60 has a step of 10,
                // since 60 / 20 = 3 is raised to minUnit, and 60 - 10 is not above 50, so it stays
                // 60.
                if (XRange - range > 50)
                {
                    XRange -= range;
                    LeftXValue += (long)(range * ratio);
                }
            }

            // Near 0 this clamp shifts the whole window right, so the value under the pointer
            // moves in that case.
            if (LeftXValue < 0) LeftXValue = 0;
            RequestRefresh();
        }

        /// <summary>
        /// Alt with the wheel zooms Y, a forward turn narrowing it. Without Alt a forward turn
        /// widens the X range, because ZoomXAxis treats true as zoom out.
        /// </summary>
        private void GraphViewControl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Alt)
            {
                ZoomYAxis((e.Delta > 0), e.Y);
            }
            else
            {
                ZoomXAxis((e.Delta > 0), e.X);
            }


            RequestRefresh();
        }

        /// <summary>
        /// Draws the plot border, vertical gridlines with X labels under the plot, then horizontal
        /// gridlines through drawAxisValue.
        /// </summary>
        public void drawAxis(Graphics g)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;

            Pen linePen = new Pen(_axisLineColor, 0.1f);
            g.DrawRectangle(linePen, hAxisGap, vTopAxisGap, CoordWidth, CoordHeight);
            linePen.Color = _axisLineColor;


            //X Axis
            long n = LeftXValue;
            // Distance from LeftXValue to the next multiple of XUnit: with 703 and 50, 703 % 50 =
            // 3 gives 47 and a first line at 750. An exact multiple would give XUnit, so it is
            // reset to 0 and the left edge gets a line.
            long stepI = XUnit - (n % XUnit);
            if (stepI == XUnit) stepI = 0;
            
            long setvalue = LeftXValue + stepI;
            
            float xPixel;
            float yPixel;
            int cy = vTopAxisGap;
            string first = "";
            string second = "";

            // The bound is inclusive, so a gridline exactly at the right edge is drawn and
            // labelled.
            for (long i = setvalue; i <= LeftXValue + XRange; i += XUnit)
            {
                second = i.ToString();
                if (first == second) continue;

                xPixel = xvalue2pos(i) + hAxisGap;
                g.DrawLine(linePen, xPixel, cy, xPixel, cy + CoordHeight);
                g.DrawString(second, font, Brushes.White, xPixel, vTopAxisGap + CoordHeight + 5, strFormat);
                first = second;
            }

            // yUnit is rounded down to a multiple of 5: 47 becomes 45, and 3 becomes 0 and then 1.
            // Labels start one step below the truncated multiple of MinValue, for example MinValue
            // -12 with step 10 starts at -20, and the pixel test below drops lines outside the
            // plot.
            float axis_Unit = yUnit;
            axis_Unit -= axis_Unit % 5;

            if (axis_Unit == 0) axis_Unit = 1;
            float minvalue = (int)(MinValue / axis_Unit) * axis_Unit - (axis_Unit);

            for (float val = minvalue; val < MaxValue; val += axis_Unit)
            {
                yPixel = value2pos(val);
                if (yPixel < vTopAxisGap + CoordHeight && yPixel > vTopAxisGap)
                    drawAxisValue(g, yPixel, val.ToString(), (val == 0 ? true : false));
            }
        }

        /// <summary>
        /// Draws a full-width horizontal gridline and writes the label twice: left-aligned past the
        /// right edge and right-aligned before the left edge. The line at value 0 is red.
        /// </summary>
        private void drawAxisValue(Graphics g, float pos, string strValue, bool zeroline = false)
        {
            Pen lnP = new Pen(_axisLineColor, 0.1f);
            if (zeroline)
            {
                lnP.Color = Color.Red;
            }
            

            g.DrawLine(lnP, hAxisGap, pos, hAxisGap + CoordWidth, pos);

            StringFormat strF = new StringFormat();
            strF.Alignment = StringAlignment.Near;
            g.DrawString(strValue, font, Brushes.White, hAxisGap + CoordWidth + 5, pos - font.Size / 2, strF);
            strF.Alignment = StringAlignment.Far;
            g.DrawString(strValue, font, Brushes.White, hAxisGap - 5, pos - font.Size / 2, strF);
        }

        /// <summary>
        /// Limit lines first, then peak lines, then the crosshair at CurrentMousePoint converted
        /// back to data values. The peak loop reads channels 0 to 31, so it needs
        /// InitializeChannels to have run whenever peaks are shown.
        /// </summary>
        void drawCurrentValue(Graphics g)
        {
            if (MetricsLine)
            {
                DrawLineX(g, TopLimitLine, Color.DarkGreen);
                DrawLineX(g, BottomLimitLine, Color.Blue);
            }

            //peak 

            if(VisiablePeak && GraphType == GRAPHDATATYPE.PowerAndFreq)
            {
                for (int i = 0; i < 32; i++)     //default max 32 channels
                {
                    GraphChannelData channel = channelData[i];
                    if (!channel.Visible) continue;
                    if (PeakValue[i].X > 0) DrawPeakLine(g, PeakValue[i].X, channel.Color);
                }
            }  

            float Y = pos2value(CurrentMousePoint.Y);
            DrawLineX(g, Y, Color.Red);

            // pos2xvalue takes a pixel offset from the plot's left edge, so hAxisGap is removed
            // before and LeftXValue added after; the result is a whole X value.
            float X = pos2xvalue(CurrentMousePoint.X - hAxisGap) + LeftXValue;
            DrawLineY(g, X, Color.Red);
        }

        /// <summary>
        /// Draws a dashed horizontal line at a Y value, with the value rounded to a whole number in
        /// a coloured box at both ends; nothing is drawn when the value falls outside the plot.
        /// </summary>
        private void DrawLineX(Graphics g, float value, Color color)
        {
            float Y = value2pos(value);
            if (Y >= vTopAxisGap && Y <= vTopAxisGap + CoordHeight)
            {
                SolidBrush brushs = new SolidBrush(color);
                Pen lnP = new Pen(AxisSelectTextColor, 0.1f);
                lnP.DashStyle = DashStyle.DashDotDot;

                g.DrawLine(lnP, hAxisGap, Y, hAxisGap + CoordWidth, Y);

                RectangleF rectangle = new Rectangle();
                rectangle.X = hAxisGap - 40;
                rectangle.Y = Y - 10;
                rectangle.Width = 43;
                rectangle.Height = 18;

                StringFormat strF = new StringFormat();
                strF.Alignment = StringAlignment.Center;
                g.FillRectangle(brushs, rectangle.X, rectangle.Y - 2, rectangle.Width, rectangle.Height);
                rectangle.X -= 2;
                g.DrawString(value.ToString("0"), font, Brushes.White, rectangle, strF);

                rectangle.X = hAxisGap + CoordWidth;
                rectangle.Width += 5;
                g.FillRectangle(brushs, rectangle.X, rectangle.Y - 2, rectangle.Width, rectangle.Height);
                rectangle.X -= 2;
                g.DrawString(value.ToString("0"), font, Brushes.White, rectangle, strF);
            }

        }

        /// <summary>
        /// Dashed vertical line in the channel colour with the X value, printed in full, in a box
        /// at the top of the plot; skipped when outside the plot.
        /// </summary>
        private void DrawPeakLine(Graphics g, float value, Color color)
        {
            float X = xvalue2pos(value) + hAxisGap;
            if (X >= hAxisGap && X <= hAxisGap + CoordWidth)
            {
                SolidBrush brushs = new SolidBrush(color);

                Pen lnP = new Pen(color, 0.1f);
                lnP.DashStyle = DashStyle.DashDotDot;

                g.DrawLine(lnP, X, vTopAxisGap, X, vTopAxisGap + CoordHeight);

                RectangleF rectangle = new Rectangle();
                rectangle.Y = vTopAxisGap;
                rectangle.X = X - 10;
                rectangle.Width = 56;
                rectangle.Height = 15;

                StringFormat strF = new StringFormat();
                strF.Alignment = StringAlignment.Center;
                g.FillRectangle(brushs, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                rectangle.X -= 0;
                g.DrawString(value.ToString(), font, Brushes.White, rectangle, strF);
            }
        }

        /// <summary>
        /// Same shape as DrawPeakLine, but the line uses AxisSelectTextColor and only the label box
        /// uses the given colour.
        /// </summary>
        private void DrawLineY(Graphics g, float value, Color color)
        {
            float X = xvalue2pos(value) + hAxisGap;
            if (X >= hAxisGap && X <= hAxisGap + CoordWidth)
            {
                SolidBrush brushs = new SolidBrush(color);
                
                Pen lnP = new Pen(AxisSelectTextColor, 0.1f);
                lnP.DashStyle = DashStyle.DashDotDot;

                g.DrawLine(lnP, X, vTopAxisGap, X, vTopAxisGap + CoordHeight);

                RectangleF rectangle = new Rectangle();
                rectangle.Y = vTopAxisGap;
                rectangle.X = X - 10;
                rectangle.Width = 56;
                rectangle.Height = 15;

                StringFormat strF = new StringFormat();
                strF.Alignment = StringAlignment.Center;
                g.FillRectangle(brushs, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                rectangle.X -= 0;
                g.DrawString(value.ToString(), font, Brushes.White, rectangle, strF);
            }
        }
        /// <summary>
        /// type picks the marker shape and values outside 0 to 4 draw nothing; drawGraphData uses
        /// only 0. ptSize is the half-size in pixels.
        /// </summary>
        void drawPoint(Graphics g, int type, PointF pt, Color c)
        {
            int ptSize = 2;
            SolidBrush brushs = new SolidBrush(c);

            switch (type)
            {
                case 0:        //Circle
                    g.FillEllipse(brushs, pt.X - ptSize, pt.Y - ptSize, ptSize * 2, ptSize * 2);
                    break;
                case 1:        //Square
                    g.FillRectangle(brushs, pt.X - ptSize * .75f, pt.Y - ptSize * .75f, ptSize * 1.5f, ptSize * 1.5f);
                    break;
                case 2:         //Diamond
                    PointF[] diaPoint = new PointF[4];
                    diaPoint[0].X = pt.X; diaPoint[0].Y = pt.Y - ptSize * 1;
                    diaPoint[1].X = pt.X - ptSize * 1; diaPoint[1].Y = pt.Y;
                    diaPoint[2].X = pt.X; diaPoint[2].Y = pt.Y + ptSize * 1;
                    diaPoint[3].X = pt.X + ptSize * 1; diaPoint[3].Y = pt.Y;
                    g.FillPolygon(brushs, diaPoint);
                    break;
                case 3:        //Triangle
                    PointF[] trPoint = new PointF[3];
                    trPoint[0].X = pt.X; trPoint[0].Y = pt.Y - ptSize * 1;
                    trPoint[1].X = pt.X - ptSize * 1; trPoint[1].Y = pt.Y + ptSize * 1;
                    trPoint[2].X = pt.X + ptSize * 1; trPoint[2].Y = pt.Y + ptSize * 1;
                    g.FillPolygon(brushs, trPoint);
                    break;
                case 4:        //Reverse Triangle
                    PointF[] rtPoint = new PointF[3];
                    rtPoint[0].X = pt.X; rtPoint[0].Y = pt.Y + ptSize * 1;
                    rtPoint[1].X = pt.X - ptSize * 1; rtPoint[1].Y = pt.Y - ptSize * 1;
                    rtPoint[2].X = pt.X + ptSize * 1; rtPoint[2].Y = pt.Y - ptSize * 1;
                    g.FillPolygon(brushs, rtPoint);
                    break;
            }

        }

        /// <summary>
        /// Keeps samples within one XUnit outside the window, so dots partly past the edges still
        /// draw, then paints the side margins with the background to hide the spill. Y is not
        /// filtered, so out-of-range points still draw into the top and bottom margins.
        /// </summary>
        void drawGraphData(Graphics g)
        {
            //draw stock data     

            Pen lnP = new Pen(Color.White, 0.1f);

            PointF screenPoint;
            screenPoint = new PointF();
            foreach (GraphChannelData channel in channelData)
            {
                if (!channel.Visible) continue;

                foreach (GraphSampleData data in channel.sampleData)
                {
                    float xvalue = 0;
                    float yvalue = 0;
                    switch (GraphType)
                    {
                        case GRAPHDATATYPE.PowerAndFreq:
                            {
                                xvalue = data.freq;
                                yvalue = data.power;
                            }
                            break;
                        case GRAPHDATATYPE.FreqAndDeltaTime:
                            {
                                xvalue = (float)data.deltaTime;
                                yvalue = data.freq;
                            }
                            break;
                    }

                    if (xvalue >= LeftXValue - XUnit && xvalue < RightXValue + XUnit)
                    {
                        screenPoint.X = xvalue2pos(xvalue) + hAxisGap;
                        screenPoint.Y = value2pos(yvalue);
                        drawPoint(g, 0, screenPoint, channel.Color);
                    }
                }
            }

            SolidBrush brushs = new SolidBrush(BackColor);
            g.FillRectangle(brushs, 0, 0, hAxisGap - 1, Height);
            g.FillRectangle(brushs, Width - hAxisGap + 1, 0, hAxisGap, Height);

        }

        /// <summary>
        /// Returns pixels from the plot's left edge, not from the control, so callers add hAxisGap.
        /// With 500 units over 712 pixels, LeftXValue + 250 maps to 356.
        /// </summary>
        float xvalue2pos(float x)
        {
            float rate = XRange / CoordWidth;
            return (x - LeftXValue) / rate;

        }
        /// <summary>
        /// Scale only: turns a pixel distance into data units, truncated toward zero, without
        /// adding LeftXValue; drags use it for deltas, and drawCurrentValue adds the offset itself.
        /// </summary>
        long pos2xvalue(float pos)
        {
            float rate = XRange / CoordWidth;
            return (long)(pos * rate);

        }
        /// <summary>
        /// Returns a control-pixel Y including the top gap, with larger values higher. For 0..100
        /// on a 261-pixel control, CoordHeight is 196 and 50 maps to 98 + 40 = 138.
        /// </summary>
        float value2pos(float val)
        {
            float rate = (MaxValue - MinValue) / CoordHeight;
            return CoordHeight - (val - MinValue) / rate + vTopAxisGap;

        }
        /// <summary>
        /// Inverse of value2pos; the argument is a pixel Y, so 138 maps back to 50 in the same
        /// setup.
        /// </summary>
        float pos2value(float val)
        {
            float rate = (MaxValue - MinValue) / CoordHeight;
            return (CoordHeight - (val - vTopAxisGap)) * rate + MinValue;

        }

        /// <summary>
        /// Extremes from the last ScanPoltData or SetMinMaxXY; the move and fit methods read them
        /// right after a scan.
        /// </summary>
        public float RealDataMinX;
        public float RealDataMinY;
        public float RealDataMaxX;
        public float RealDataMaxY;

        /// <summary>
        /// Min and max of the plotted X and Y over visible channels only, using the same axis
        /// mapping as drawGraphData. With no visible samples it falls back to the current view and
        /// returns false, so fits leave the view unchanged.
        /// </summary>
        public bool ScanPoltData()
        {
            // Opposite extremes, so the first sample replaces both bounds.
            RealDataMinX = float.MaxValue;
            RealDataMaxX = float.MinValue;

            RealDataMinY = float.MaxValue;
            RealDataMaxY = float.MinValue;

            bool isFound = false;
            foreach (GraphChannelData channel in channelData)
            {
                if (!channel.Visible) continue;

                foreach (GraphSampleData data in channel.sampleData)
                {
                    float xvalue = 0;
                    float yvalue = 0;
                    switch (GraphType)
                    {
                        case GRAPHDATATYPE.PowerAndFreq:
                            {
                                xvalue = data.freq;
                                yvalue = data.power;
                            }
                            break;
                        case GRAPHDATATYPE.FreqAndDeltaTime:
                            {
                                xvalue = (float)data.deltaTime;
                                yvalue = data.freq;
                            }
                            break;
                    }

                    RealDataMinX = xvalue < RealDataMinX ? xvalue : RealDataMinX;
                    RealDataMaxX = xvalue > RealDataMaxX ? xvalue : RealDataMaxX;

                    RealDataMinY = yvalue < RealDataMinY ? yvalue : RealDataMinY;
                    RealDataMaxY = yvalue > RealDataMaxY ? yvalue : RealDataMaxY;
                    isFound = true;
                }
            }

            if (!isFound)
            {
                RealDataMinX = LeftXValue;
                RealDataMaxX = RightXValue;

                RealDataMinY = MinValue;
                RealDataMaxY = MaxValue;
            }
            return isFound;
        }

        /// <summary>
        /// Sets the view straight to the given bounds with no padding or gridline change. X is
        /// truncated: 10.7..99.2 gives LeftXValue 10 and XRange 88.
        /// </summary>
        public void SetMinMaxXY(float minx, float maxx, float miny, float maxy)
        {
            RealDataMinX = minx;
            RealDataMaxX = maxx;
            RealDataMinY = miny;
            RealDataMaxY = maxy;

            LeftXValue = (long)minx;
            XRange = (long)(RealDataMaxX - RealDataMinX);
            MaxValue = maxy;
            MinValue = miny;


            RequestRefresh();
        }
        void GraphViewControl_Load(object sender, EventArgs e)
        {

        }



        #region external function
        /// <summary>
        /// Only marks the control dirty; repeated calls between ticks still give one repaint in
        /// timer_Tick.
        /// </summary>
        public void RequestRefresh()
        {
            if (!bRrefresh) bRrefresh = true;
        }

        #endregion

        #region timer

        /// <summary>
        /// While the control is hidden the flag stays set, so the pending repaint happens on the
        /// first tick after it is visible again.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (bRrefresh)
            {
                if (this.Visible)
                {
                    bRrefresh = false;
                    this.Refresh();
                }
            }
        }


        #endregion

        #region Button Action

        /// <summary>
        /// Cancel or a missing file does nothing. Loading replaces the samples but keeps the view,
        /// so data outside the window needs a move or fit to be seen.
        /// </summary>
        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.RestoreDirectory = true;

            DialogResult dr = openFileDialog.ShowDialog();
            if (dr != System.Windows.Forms.DialogResult.OK) return;
            string fileName = openFileDialog.FileName;
            if (!File.Exists(fileName)) return;
            LoadFromFile(fileName);
        }

        /// <summary>
        /// Reads a file written by SaveToFile (header, then channel,freq,power,deltaTime per line)
        /// into the channels in place of their samples.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            // Samples are cleared before the file is read, so a read that throws leaves the graph
            // empty.
            ClearSampleData();
            // Skip(1) drops the first line whatever it holds.
            foreach (string line in File.ReadAllLines(fileName).Skip(1))
            {
                string[] v = line.Split(',');
                // Lines with too few fields, unparsable numbers or a channel outside the list are
                // skipped silently; numbers use the invariant culture to match SaveToFile.
                if (v.Length < 4 || !int.TryParse(v[0], out int ch) || ch < 0 || ch >= channelData.Count
                    || !float.TryParse(v[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float freq)
                    || !float.TryParse(v[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float power)
                    || !double.TryParse(v[3], NumberStyles.Float, CultureInfo.InvariantCulture, out double deltaTime)) continue;
                AddSampleData(ch, new GraphSampleData { freq = freq, power = power, deltaTime = deltaTime });
            }
        }
       
         
        /// <summary>
        /// With no visible data the scan falls back to the current view, so LeftXValue stays as it
        /// was.
        /// </summary>
        private void toolStripButtonMoveFirst_Click(object sender, EventArgs e)
        {
            ScanPoltData();
            LeftXValue = (int)RealDataMinX;
            RequestRefresh();
        }

        /// <summary>
        /// Fixed steps of 120 for FreqAndDeltaTime and 50 otherwise, independent of XRange, clamped
        /// at 0.
        /// </summary>
        private void toolStripButtonMovePrevious_Click(object sender, EventArgs e)
        {
            long step = GraphType == GRAPHDATATYPE.FreqAndDeltaTime ? 120 : 50;
            if (LeftXValue - step < 0) LeftXValue = 0;
            else LeftXValue -= step;
            RequestRefresh();
        }

        /// <summary>
        /// Same step size as MovePrevious, with no upper limit.
        /// </summary>
        private void toolStripButtonMoveNext_Click(object sender, EventArgs e)
        {
            long step = GraphType == GRAPHDATATYPE.FreqAndDeltaTime ? 120 : 50;
            LeftXValue += step;
            RequestRefresh();
        }

        /// <summary>
        /// Puts the largest X at the right edge: a maximum of 1800 with XRange 500 gives LeftXValue
        /// 1300. Data ending before XRange clamps to 0.
        /// </summary>
        private void toolStripButtonMoveLast_Click(object sender, EventArgs e)
        {
            ScanPoltData();

            long lastvalue = (int)RealDataMaxX;
            LeftXValue = lastvalue - XRange;
            if (LeftXValue < 0) LeftXValue = 0;
            RequestRefresh();
        }

        /// <summary>
        /// Adding to both bounds raises the window, so the data appears to move down.
        /// </summary>
        private void toolStripButtonMoveDown_Click(object sender, EventArgs e)
        {
            if(TrySetYRange(MaxValue + YAxisStep, MinValue + YAxisStep))
                RequestRefresh();
        }

        /// <summary>
        /// Subtracting from both bounds lowers the window, so the data appears to move up.
        /// </summary>
        private void toolStripButtonMoveUp_Click(object sender, EventArgs e)
        {
            if (TrySetYRange(MaxValue - YAxisStep, MinValue - YAxisStep))
                RequestRefresh();
        }

        /// <summary>
        /// Width / 2 minus hAxisGap, divided by Width minus twice hAxisGap, is a ratio of 0.5, so
        /// the middle X value stays in place.
        /// </summary>
        private void toolStripButtonZoominH_Click(object sender, EventArgs e)
        {
            ZoomXAxis(false, Width / 2);
        }

        private void toolStripButtonZoomoutH_Click(object sender, EventArgs e)
        {
            ZoomXAxis(true, Width / 2);
        }

        /// <summary>
        /// Anchors on the pixel of value 0, so 0 keeps its screen position even when it lies
        /// outside the plot, with the ratio then outside 0..1.
        /// </summary>
        private void toolStripButtonZoominV_Click(object sender, EventArgs e)
        {
            float pos = value2pos(0);
            ZoomYAxis(true, pos);
        }

        private void toolStripButtonZoomoutV_Click(object sender, EventArgs e)
        {
            float pos = value2pos(0);
            ZoomYAxis(false, pos);
        }


        #endregion


        /// <summary>
        /// Removes every sample but keeps the channels and the view.
        /// </summary>
        private void toolStripButtonReset_Click(object sender, EventArgs e)
        {
            ClearSampleData();
        }

        /// <summary>
        /// Writes to a folder named after GraphType under the user's documents folder. The first
        /// save asks for a name and keeps only its letters as the prefix: run_A2 becomes runA. The
        /// new number is one more than the largest found among existing files whose names start
        /// with the prefix: with runA0003.csv present, the next file is runA0004.csv.
        /// </summary>
        public void SaveToFile()
        {
            string FullfileName = "";

            string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + GraphType.ToString();
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            if (AutoSaveFilePrefix.Length == 0)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "text files (*.csv)|*.CSV|All files (*.*)|*.*";
                saveFileDialog.InitialDirectory = path;
                DialogResult dr = saveFileDialog.ShowDialog();
                if (dr != DialogResult.OK) return;

                AutoSaveFilePrefix = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);

                // If the chosen name has no letters the prefix stays empty, so the next save shows
                // the dialog again.
                AutoSaveFilePrefix = new string(AutoSaveFilePrefix.Where(c => Char.IsLetter(c)).ToArray());
                if (AutoSaveFilePrefix.Length == 0)
                {
                    MessageBox.Show("It should be the alphabetic characters, please try again.");
                    return;
                }
            }

            string[] filePaths = Directory.GetFiles(path, AutoSaveFilePrefix + "*.*", SearchOption.TopDirectoryOnly);
            int maxfile = 0;
            int index = 0;
            foreach (string file in filePaths)
            {
                string filname = Path.GetFileNameWithoutExtension(file);
                // All digits in a name are joined, so runA12x3 counts as 123; a name with no
                // digits parses to 0.
                string num = new string(filname.Where(c => Char.IsNumber(c)).ToArray());
                int.TryParse(num, out index);
                if (maxfile < index) maxfile = index;
            }

            maxfile++;

            // PadLeft keeps four digits up to 9999; larger numbers print in full.
            FullfileName = path + "\\" + AutoSaveFilePrefix + maxfile.ToString().PadLeft(4, '0') + ".csv";

            // One line per sample: channel,freq,power,deltaTime, after a header line.
            List<string> lines = new List<string> { "channel,freq,power,deltaTime" };
            // Every channel is written, visible or not, with its list index as the channel number;
            // the R format keeps the floats exact so LoadFromFile reads back the same values.
            for (int ch = 0; ch < channelData.Count; ch++)
                foreach (GraphSampleData data in channelData[ch].sampleData)
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1:R},{2:R},{3:R}", ch, data.freq, data.power, data.deltaTime));
            File.WriteAllLines(FullfileName, lines);
        }
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            // The toolbar button, the context menu item and external callers share this one save
            // path.
            SaveToFile();
        }

        private void saveToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveToFile();
        }

        /// <summary>
        /// Same effect as the reset button.
        /// </summary>
        private void newDataSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearSampleData();
        }

        /// <summary>
        /// Sets the limit lines to the data extremes and pads the Y range by a third of the span on
        /// each side. Data 10..40 gives 0..50; a single value is padded by one gridline step.
        /// </summary>
        private void fitYRangeGraph()
        {
            // Exits with nothing changed when no channel has visible samples.
            if (!ScanPoltData()) return;

            BottomLimitLine = RealDataMinY;
            TopLimitLine = RealDataMaxY;

            float gap = TopLimitLine - BottomLimitLine;
            gap = gap / 3;
            // A single value has zero spread, so the current gridline step is used as the pad
            // instead.
            if (gap == 0) gap = yUnit;

            MaxValue = TopLimitLine + gap;
            MinValue = BottomLimitLine - gap;
            yUnit = UnitForRange(MaxValue - MinValue);

            RequestRefresh();
        }

        /// <summary>
        /// Pads by a third of the span on each side. When that would start below 0, the start is
        /// clamped and only one pad is added to the range. 100..400 gives 0..500, and 30..330 gives
        /// 0..400. A single value is padded by one gridline step.
        /// </summary>
        private void fitXRangeGraph()
        {
            // Exits with nothing changed when no channel has visible samples.
            if (!ScanPoltData()) return;

            float gap = RealDataMaxX - RealDataMinX;
            gap = gap / 3;
            if (gap == 0) gap = xUnit;



            // The cast truncates toward zero: 33.3 becomes 33.
            LeftXValue = (int)(RealDataMinX - gap);
            if (LeftXValue < 0)
            {
                LeftXValue = 0;
            }
            else gap *= 2;
            // xUnit uses the Y thresholds of UnitForRange, so an X span over 500 gets 100-unit ticks.
            xRange = (int)(RealDataMaxX - RealDataMinX + gap);
            xUnit = UnitForRange(xRange);

            RequestRefresh();
        }

        /// <summary>
        /// Same fitting as fitXRangeGraph and fitYRangeGraph, done only when there is visible data.
        /// </summary>
        public void fitXYRangeGraph()
        {
            // Same arithmetic as the two fits, but the Y bounds go through TrySetYRange, so an
            // infinite or NaN span leaves them unchanged while the limit lines and yUnit are still
            // updated.
            bool isFound = ScanPoltData();

            if (isFound)
            { 
                float gap2 = RealDataMaxX - RealDataMinX;
                gap2 = gap2 / 3;
                if (gap2 == 0) gap2 = xUnit;

                LeftXValue = (int)(RealDataMinX - gap2);
                if (LeftXValue < 0)
                {
                    LeftXValue = 0;
                }
                else gap2 *= 2;
                xRange = (int)(RealDataMaxX - RealDataMinX + gap2);
                xUnit = UnitForRange(xRange);
            }

            if (isFound)
            { 
                BottomLimitLine = RealDataMinY;
                TopLimitLine = RealDataMaxY;

                float gap = TopLimitLine - BottomLimitLine;
                gap = gap / 3;
                if (gap == 0) gap = yUnit;

                if ((TrySetYRange(TopLimitLine + gap, BottomLimitLine - gap)))
                {
                    MaxValue = TopLimitLine + gap;
                    MinValue = BottomLimitLine - gap;
                    RequestRefresh();
                }
                yUnit = UnitForRange(MaxValue - MinValue);
            }
            RequestRefresh();
        }

        private void toolStripButtonYFitRanage_Click(object sender, EventArgs e)
        {
            fitYRangeGraph();
        }

        private void toolStripButtonXFitRange_Click(object sender, EventArgs e)
        {
            fitXRangeGraph();
        }

        private void toolStripButtonFitXYAxis_Click(object sender, EventArgs e)
        {
            fitXYRangeGraph();
        }


        /// <summary>
        /// Divides the total by 10 and then by 6 for a raw count, maps counts 0 to 4 to 1, 1, 3, 3
        /// and 5, rounds larger counts down to a multiple of 5, then multiplies by 10 again.
        /// Examples: 200 gives 20, then 3, then 30; 900 gives 90, then 15, then 150.
        /// </summary>
        long getTimeShiftUit(long entiredTime)
        {
            long ONE_USEC = 10;
            long unit = entiredTime / ONE_USEC;
            int step = (int)(unit / 6);
            if (step < 5)
            {
                int val = 5;
                switch (step)
                {
                    case 4: val = 5; break;
                    case 3: val = 3; break;
                    case 2: val = 3; break;
                    case 1: val = 1; break;
                    case 0: val = 1; break;
                }
                step = val;
            }
            else
            {
                step = step / 5 * 5;
            }
            if (step < 1)
            {
                step = 1;
            }


            return step * ONE_USEC;
        }
        // Touch event handler
        private void OnTouchPan(object sender, PanEventArgs e)
        {
            // A begin event only stores the start point. Later events pan both axes by the
            // movement since the previous event, Y through TrySetYRange and X clamped at 0, in the
            // same directions as a mouse drag.
            if (e.Begin)
            {
                TouchPrevPoint = e.Location;
            }
            else
            {
                float diff_X = TouchPrevPoint.X - e.Location.X;
                float axis_Change_value_prepos = (MaxValue - MinValue) / CoordHeight;
                float axis_Change_value = (TouchPrevPoint.Y - e.Location.Y) * axis_Change_value_prepos;

                if (axis_Change_value != 0)
                {
                    TrySetYRange(MaxValue - axis_Change_value, MinValue - axis_Change_value);
                }
                if (diff_X != 0)
                {
                    long x_Change_value = pos2xvalue(diff_X);
                    if (LeftXValue + x_Change_value < 0) LeftXValue = 0;
                    else LeftXValue += x_Change_value;
                }
            }
            TouchPrevPoint = e.Location;
            RequestRefresh();
        }
      
        /// <summary>
        /// Splits PercentChange by the direction of movement since the last event, and the larger
        /// share picks the axis. With sx 3, sy 4 and PercentChange 2, the shares are 1.2 and 1.6,
        /// so Y zooms in because 1.6 is above 1; equal shares do nothing. Height / 2 is not the
        /// exact plot centre because the top and bottom gaps differ.
        /// </summary>
        private void OnTouchZoom(object sender, ZoomEventArgs e)
        {
            if (e.Begin)
            {
                TouchPrevPoint = e.Location;
            }
            else
            {
                int sx = Math.Abs(e.Location.X - TouchPrevPoint.X);
                int sy = Math.Abs(e.Location.Y - TouchPrevPoint.Y);

                double distance = Math.Sqrt(sx * sx + sy * sy);

                //Division by 0
                if (distance == 0) return;

                double exMove = e.PercentChange * (1 * sx / distance);
                double eyMove = e.PercentChange * (1 * sy / distance);

                // Vertical move greater, Y zoom in/out 
                if ((eyMove > exMove))
                    ZoomYAxis((eyMove > 1), Height/2);
                else
                    if (eyMove < exMove)
                    ZoomXAxis(!(exMove > 1), Width/2);

                TouchPrevPoint = e.Location;
                RequestRefresh();
            }
        }

        /// <summary>
        /// channel indexes channelData, so an index outside the list throws
        /// ArgumentOutOfRangeException. Each add queues a refresh, which the timer merges into one
        /// repaint.
        /// </summary>
        public void AddSampleData(int channel, GraphSampleData sample)
        {
            channelData[channel].sampleData.Add(sample);
            RequestRefresh();
        }

        /// <summary>
        /// Keeps channel colours, visibility and the view, so new samples appear in the same
        /// window.
        /// </summary>
        public void ClearSampleData()
        {
            foreach(GraphChannelData channel in channelData)
            {
                channel.sampleData.Clear();
            }
            RequestRefresh();
        }
    }
}
