/*
 * Exercises the ObraLio and CustomTools controls on real, shown forms: the graph view's CSV save
 * and load, its panning, zooming, fitting and drawing, the colour, toggle and channel buttons, the
 * log box, the CSV grid helper, the owner-drawn tab control and the image panel. Helpers put
 * controls on a 900 × 500 form, feed mouse messages straight into their window procedure, press
 * toolbar buttons by name and read pixels back through DrawToBitmap. Ctrl is forced through Mono's
 * X11 keyboard table, so those tests need that backend. Graph files go to a PowerAndFreq folder
 * under Personal, with a random letters-only prefix whose files are deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Alteridem.WinTouch;
using CustomTools;
using ObraLio;
using Xunit;

namespace SharpSerialDisplay.Tests
{
    public class ObraLioTests
    {
        /// <summary>
        /// Window message numbers for mouse move, left press, left release, right press and wheel,
        /// in the form Mouse hands to a control.
        /// </summary>
        const int MouseMove = 0x200, LeftDown = 0x201, LeftUp = 0x202, RightDown = 0x204, Wheel = 0x20A;

        /// <summary>
        /// The save tests read their CSV files from here, so it has to be the folder SaveToFile
        /// writes to.
        /// </summary>
        static readonly string SaveDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PowerAndFreq");

        /// <summary>Shows the controls on a form, so they have handles and have painted once.</summary>
        static Form Show(params Control[] controls)
        {
            Form form = new Form { ClientSize = new Size(900, 500) };
            form.Controls.AddRange(controls);
            form.Show();
            // Refresh makes each control paint now, and DoEvents runs the queued messages, so
            // pixels and state are settled before the test reads them.
            foreach (Control c in controls) c.Refresh();
            Application.DoEvents();
            return form;
        }

        /// <summary>Hands the control a mouse message as the window system would.</summary>
        static void Mouse(Control c, int msg, int wParam, int x, int y)
        {
            // lParam carries y in the high word and x in the low word: for x 400 and y 200 that is
            // (200 << 16) | 400. OnMessage on WindowTarget runs the control's WndProc at once, so
            // the effect is visible when Mouse returns, with no message loop in between.
            Message m = Message.Create(c.Handle, msg, (IntPtr)wParam, (IntPtr)((y << 16) | (x & 0xFFFF)));
            c.WindowTarget.OnMessage(ref m);
        }

        /// <summary>Holds Ctrl down or lets it go in Mono's keyboard state, which Control.ModifierKeys reads.</summary>
        static void Ctrl(bool down)
        {
            // Only the X11 driver type is looked up by reflection, so this helper works under
            // Mono's X11 backend.
            object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            byte[] state = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            // The high bit 0x80 marks a key as down, so ModifierKeys reports Ctrl until the entry
            // is set back to 0; callers reset it in finally so later tests never see Ctrl held.
            state[(int)Keys.ControlKey] = (byte)(down ? 0x80 : 0);
        }

        /// <summary>Runs the message loop for a while, so the graph's refresh timer ticks.</summary>
        static void Pump(int ms)
        {
            // Sleeps 10 ms between passes so timers have time to come due; with ms at zero or
            // below the loop may not run at all.
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; System.Threading.Thread.Sleep(10)) Application.DoEvents();
        }

        static Bitmap Draw(Control c)
        {
            // The bitmap has the control's own size and the whole control is drawn into it, so
            // pixel coordinates match the control's; the caller disposes it.
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(Point.Empty, c.Size));
            return bmp;
        }

        /// <summary>32 yellow channels, with samples (100, 10) on channel 0 and (400, 40) on channel 3.</summary>
        static GraphViewControl Graph()
        {
            // YAxisStep 5 is the amount the move up and move down buttons shift the Y window by in
            // the pan test.
            GraphViewControl graph = new GraphViewControl { GraphType = GRAPHDATATYPE.PowerAndFreq, Size = new Size(800, 400), YAxisStep = 5 };
            StringCollection selected = new StringCollection(), colors = new StringCollection();
            for (int i = 0; i < 32; i++)
            {
                // InitializeChannels takes one string per channel: "True" selects it, and the
                // colour is its ARGB integer written as text.
                selected.Add("True");
                colors.Add(Color.Yellow.ToArgb().ToString());
            }
            graph.InitializeChannels(selected, colors);
            // These two samples give the data an X span of 100..400 and a power span of 10..40,
            // which the move and fit tests below work from.
            graph.AddSampleData(0, new GraphSampleData { freq = 100, power = 10 });
            graph.AddSampleData(3, new GraphSampleData { freq = 400, power = 40, deltaTime = 0.25 });
            return graph;
        }

        /// <summary>
        /// Looks the item up by its Name in the graph's only ToolStrip; PerformClick runs the same
        /// handler a real click would.
        /// </summary>
        static void Press(GraphViewControl graph, string button) =>
            graph.Controls.OfType<ToolStrip>().Single().Items[button].PerformClick();

        /// <summary>
        /// Turns every channel's samples into "index freq power deltaTime"; the R format
        /// round-trips floats and doubles, so a save and load that drops any digit shows up as a
        /// difference.
        /// </summary>
        static string[] Samples(GraphViewControl graph) =>
            graph.channelData.SelectMany(c => c.sampleData.Select(s => $"{c.Index} {s.freq:R} {s.power:R} {s.deltaTime:R}")).ToArray();

        /// <summary>
        /// Keeps only the letters of a new GUID, so the four digits SaveToFile appends are the only
        /// digits after the prefix.
        /// </summary>
        static string Prefix() => "obraliotest" + new string(Guid.NewGuid().ToString("N").Where(char.IsLetter).ToArray());

        static void Clean(string prefix)
        {
            // Removes every file starting with the prefix, including any numbered file a failing
            // test left behind.
            foreach (string file in Directory.GetFiles(SaveDir, prefix + "*")) File.Delete(file);
        }

        [Fact]
        public void GraphSavesItsSamplesAndOpensThemBack()
        {
            // back already holds the same two samples as graph; Samples(back) can only equal
            // Samples(graph) if LoadFromFile replaces what back held instead of adding to it.
            GraphViewControl graph = Graph(), back = Graph();
            // A fractional frequency and a negative power check that the round trip keeps exact
            // float values.
            graph.AddSampleData(5, new GraphSampleData { freq = 123.456f, power = -47.3f, deltaTime = 0.1 });
            string prefix = Prefix();
            try
            {
                graph.AutoSaveFilePrefix = prefix;
                graph.SaveToFile();
                // With a fresh prefix the first save is numbered 0001.
                string file = Path.Combine(SaveDir, prefix + "0001.csv");
                Assert.Equal("channel,freq,power,deltaTime", File.ReadLines(file).First());
                string[] lines = File.ReadAllLines(file);   // bad lines among the good ones are skipped
                // Keeps the header and the first data row, then adds a row with the wrong
                // separator, an empty line, a row of only three fields and a row for channel 32,
                // one past the last index 31 of the 32 channels; all four have to be dropped on
                // load for the samples to match.
                File.WriteAllLines(file, lines.Take(2).Concat(new[] { "4,1510;-31;0", "", "1,2,3", "32,1,2,3" }).Concat(lines.Skip(2)));
                back.LoadFromFile(file);
                Assert.Equal(Samples(graph), Samples(back));
            }
            finally { Clean(prefix); }
        }

        [Fact]
        public void GraphSaveNumbersOnePastTheHighestFileInFourDigits()
        {
            string prefix = Prefix();
            try
            {
                // The files below are written before any save, so the folder has to exist first.
                Directory.CreateDirectory(SaveDir);
                File.WriteAllText(Path.Combine(SaveDir, prefix + "0007.csv"), "");
                File.WriteAllText(Path.Combine(SaveDir, prefix + "0002.csv"), "");
                GraphViewControl graph = Graph();
                graph.AutoSaveFilePrefix = prefix;
                // With 0007 and 0002 present the next file is 0008: one past the highest number,
                // not one past the count of files or the first gap.
                graph.SaveToFile();
                Assert.True(File.Exists(Path.Combine(SaveDir, prefix + "0008.csv")));
            }
            finally { Clean(prefix); }
        }

        [Fact]
        public void GraphPansWithTheMouseAndTheMoveButtons()
        {
            GraphViewControl graph = Graph();
            using (Show(graph))
            {
                // XRange starts at 500, so the view spans 500..1000 before the drag.
                graph.LeftXValue = 500;
                Mouse(graph, LeftDown, 1, 400, 200);
                Mouse(graph, MouseMove, 1, 300, 200);   // 100 px of 720 px for 500 units
                // 100 px × 500 / 720 ≈ 69.4 units, kept as 69; dragging left moves the view right,
                // 500 + 69 = 569.
                Assert.Equal(569, graph.LeftXValue);
                Press(graph, "toolStripButtonMoveNext");
                // Next and previous step by a tenth of the 500 range, 50 units each way.
                Assert.Equal(619, graph.LeftXValue);
                Press(graph, "toolStripButtonMovePrevious");
                Assert.Equal(569, graph.LeftXValue);
                // First puts the left edge on the lowest sample frequency, 100.
                Press(graph, "toolStripButtonMoveFirst");
                Assert.Equal(100, graph.LeftXValue);
                graph.XRange = 200;
                // Last puts the right edge on the highest sample frequency, 400, so with a 200
                // range the left edge is 400 − 200 = 200.
                Press(graph, "toolStripButtonMoveLast");
                Assert.Equal(200, graph.LeftXValue);
                graph.XRange = 500;
                Press(graph, "toolStripButtonMoveLast");   // would start below 0
                // 400 − 500 = −100, and LeftXValue is held at 0.
                Assert.Equal(0, graph.LeftXValue);

                graph.MaxValue = 100;
                Press(graph, "toolStripButtonMoveUp");
                // With MinValue 0 and YAxisStep 5, up shifts both limits down by one step to 95
                // and −5, and down shifts them back.
                Assert.Equal((95f, -5f), (graph.MaxValue, graph.MinValue));
                Press(graph, "toolStripButtonMoveDown");
                Assert.Equal((100f, 0f), (graph.MaxValue, graph.MinValue));
            }
        }

        [Fact]
        public void GraphCtrlDragWithLimitLinesShiftsYByTheDraggedDistance()
        {
            GraphViewControl graph = Graph();
            graph.MetricsLine = true;
            using (Show(graph))
            {
                graph.MaxValue = 67;   // 0.2 units a pixel over 335 px
                Mouse(graph, MouseMove, 0, 400, 100);
                // Ctrl is held only around the press and the drag, and released in finally so it
                // never stays down for the tests that follow.
                Ctrl(true);
                try
                {
                    Mouse(graph, LeftDown, 1, 400, 100);
                    // The three 20 px moves from y 100 to 160 add up to 60 px; 60 × 0.2 = 12
                    // units, and dragging down raises the Y window, so 67 + 12 = 79.
                    for (int y = 120; y <= 160; y += 20) Mouse(graph, MouseMove, 1, 400, y);
                }
                finally { Ctrl(false); }
                Assert.Equal(79f, graph.MaxValue, 3);   // 60 px dragged down: 12 units
            }
        }

        [Fact]
        public void GraphTouchPanMovesYAsFarAsTheFingerAndXFromZero()
        {
            GraphViewControl graph = Graph();
            using (Show(graph))
            {
                graph.MaxValue = 67;   // 0.2 units a pixel over 335 px
                graph.LeftXValue = 50;
                // OnTouchPan is private and takes a sender and a PanEventArgs, so it is called by
                // reflection; Begin marks the first contact, and each later call carries the
                // finger's new position, measured from the one before.
                Action<bool, int, int> pan = (begin, x, y) => typeof(GraphViewControl).GetMethod("OnTouchPan", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(graph, new object[] { graph, new PanEventArgs { Begin = begin, Location = new Point(x, y) } });
                pan(true, 400, 100);
                pan(false, 400, 160);   // 60 px down: 12 units
                Assert.Equal(79f, graph.MaxValue, 3);
                pan(false, 300, 160);   // 100 px left: 69 units on
                // X uses the same 720 px for 500 units as the mouse drag, so 50 + 69 = 119.
                Assert.Equal(119, graph.LeftXValue);
                pan(false, 500, 160);   // 200 px right: would start below 0
                // 200 px is about 139 units, and 119 − 139 is below zero, so LeftXValue is held at
                // 0.
                Assert.Equal(0, graph.LeftXValue);
            }
        }

        [Fact]
        public void GraphZoomsEachAxisWithTheToolbarAndTheWheel()
        {
            GraphViewControl graph = Graph();
            using (Show(graph))
            {
                graph.MaxValue = 100;
                Press(graph, "toolStripButtonZoominV");
                // Zoom in shrinks the 0..100 span to 90, zoom out widens that by a tenth to 99, so
                // one step in and one step out do not cancel.
                Assert.Equal(90f, graph.MaxValue - graph.MinValue, 3);
                Press(graph, "toolStripButtonZoomoutV");
                Assert.Equal(99f, graph.MaxValue - graph.MinValue, 3);

                Press(graph, "toolStripButtonZoominH");
                Assert.Equal(475, graph.XRange);
                Press(graph, "toolStripButtonZoomoutH");
                // X zoom keeps whole units: 500 × 0.95 = 475, then 475 × 1.05 = 498.75, kept as
                // 498.
                Assert.Equal(498, graph.XRange);
                Mouse(graph, Wheel, 120 << 16, 400, 200);   // wheel up widens X
                // One notch of 120 is one step out: 498 × 1.05 = 522.9, kept as 522.
                Assert.Equal(522, graph.XRange);
            }
        }

        [Fact]
        public void GraphFitsXYAndBoth()
        {
            GraphViewControl graph = Graph();
            using (Show(graph))
            {
                graph.LeftXValue = 900;
                // Whatever LeftXValue was, fitting the samples at 100..400 and 10..40 gives X
                // 0..500 and Y 0..50, one grid step wider on each side (100 in X, 10 in Y).
                Press(graph, "toolStripButtonMoveCenter");
                Press(graph, "toolStripButtonFitRanage");
                Assert.Equal((0L, 500L, 0f, 50f), (graph.LeftXValue, graph.XRange, graph.MinValue, graph.MaxValue));

                graph.LeftXValue = 900;
                graph.MaxValue = 1;
                // FitXYAxis gives the same window from a Y window of 0..1 and a left edge of 900,
                // so its result does not depend on the current view.
                Press(graph, "toolStripButtonFitXYAxis");
                Assert.Equal((0L, 500L, 0f, 50f), (graph.LeftXValue, graph.XRange, graph.MinValue, graph.MaxValue));

                graph.AddSampleData(1, new GraphSampleData { freq = 250, power = -40 });   // -40..40 adds to 0
                Press(graph, "toolStripButtonFitXYAxis");
                // The limit lines land on the data's own lowest and highest power, with no padding
                // added.
                Assert.Equal((-40f, 40f), (graph.BottomLimitLine, graph.TopLimitLine));
            }
        }

        [Fact]
        public void GraphFitsASingleValueWithAGridStepEachSide()
        {
            GraphViewControl graph = Graph();
            // After ClearSampleData only one sample is left, so the data has no width in either
            // axis.
            graph.ClearSampleData();
            graph.AddSampleData(2, new GraphSampleData { freq = 100, power = -30 });
            using (Show(graph))
            {
                Press(graph, "toolStripButtonMoveCenter");
                Press(graph, "toolStripButtonFitRanage");
                // With no spread, the fit pads each axis by a grid step of 50: X 50..150 gives
                // range 100, and Y runs from −80 to 20.
                Assert.Equal((50L, 100L, -80f, 20f), (graph.LeftXValue, graph.XRange, graph.MinValue, graph.MaxValue));
                Press(graph, "toolStripButtonFitXYAxis");   // the steps are 10 now
                // The second fit pads by 10: X 90..110 gives range 20, and Y runs from −40 to −20.
                Assert.Equal((90L, 20L, -40f, -20f), (graph.LeftXValue, graph.XRange, graph.MinValue, graph.MaxValue));
            }
        }

        [Fact]
        public void GraphResetAndNewDataSetClearTheSamples()
        {
            GraphViewControl graph = Graph();
            using (Show(graph))
            {
                int painted = 0;
                graph.Paint += (_, __) => painted++;
                // Pumping first lets the paints from showing the graph happen before painted is
                // reset, so the next pump counts only repaints that follow Reset.
                Pump(300);
                painted = 0;
                Press(graph, "toolStripButtonReset");
                Assert.Empty(Samples(graph));
                Pump(300);   // the old dots are painted over without the mouse
                Assert.NotEqual(0, painted);
                graph.AddSampleData(1, new GraphSampleData { freq = 1 });
                // The context menu's New data set item clears the samples as Reset does.
                graph.ContextMenuStrip.Items["newDataSetToolStripMenuItem"].PerformClick();
                Assert.Empty(Samples(graph));
            }
        }

        [Fact]
        public void GraphDrawsTheCursorTheLimitLinesAndThePeaks()
        {
            GraphViewControl graph = Graph();
            // These limits put the cursor, both limit lines and the peak inside the drawn area,
            // which spans X 0..500 and Y 0..100.
            graph.LeftXValue = 0;
            graph.MaxValue = 100;
            graph.MetricsLine = true;
            graph.TopLimitLine = 75;
            graph.BottomLimitLine = 25;
            graph.VisiablePeak = true;
            graph.channelData[5].Color = Color.Orange;
            // Channel 5 has no samples and is the only orange channel, so orange pixels can only
            // come from its peak marker at (250, 60).
            graph.PeakValue[5] = new PointF(250, 60);
            using (Show(graph))
            {
                // Moving the mouse over the plot places the cursor at (200, 100), so it is drawn.
                Mouse(graph, MouseMove, 0, 200, 100);
                HashSet<int> drawn = new HashSet<int>();
                using (Bitmap bmp = Draw(graph))
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++) drawn.Add(bmp.GetPixel(x, y).ToArgb());
                // Only checks that each colour appears somewhere in the bitmap, not which element
                // drew it.
                Assert.Superset(new HashSet<int> { Color.Red.ToArgb(), Color.DarkGreen.ToArgb(), Color.Blue.ToArgb(), Color.Orange.ToArgb() }, drawn);
            }
        }

        [Fact]
        public void ColorButtonIsDarkerWhilePressed()
        {
            ColorButton button = new ColorButton { CurrentColor = Color.FromArgb(30, 100, 200), Size = new Size(100, 40) };
            using (Show(button))
            {
                using (Bitmap bmp = Draw(button)) Assert.Equal(Color.FromArgb(30, 100, 200).ToArgb(), bmp.GetPixel(50, 20).ToArgb());
                Mouse(button, LeftDown, 1, 10, 10);
                // While pressed, each colour channel drops by 40 and stops at 0: 30 → 0, 100 → 60,
                // 200 → 160.
                using (Bitmap bmp = Draw(button)) Assert.Equal(Color.FromArgb(0, 60, 160).ToArgb(), bmp.GetPixel(50, 20).ToArgb());
                // The release lets the button leave its pressed state before the form closes.
                Mouse(button, LeftUp, 0, 10, 10);
            }
        }

        [Fact]
        public void ToggleButtonFlipsOnEachClickBeforeItsHandlers()
        {
            ToggleButton toggle = new ToggleButton { CheckedText = "On", UncheckedText = "Off" };
            toggle.STATE = false;
            using (Show(toggle))
            {
                bool seen = false;
                // The handler reads STATE during Click, so seen is true only if the flip happens
                // before Click handlers run.
                toggle.Click += (_, __) => seen = toggle.STATE;
                toggle.PerformClick();
                Assert.Equal((true, "On", Color.Red), (seen, toggle.Text, toggle.BackColor));
                toggle.PerformClick();
                // The second click flips back, with the unchecked text and Lime against the
                // checked text and Red.
                Assert.Equal((false, "Off", Color.Lime), (toggle.STATE, toggle.Text, toggle.BackColor));
            }
        }

        [Fact]
        public void CheckColorButtonTogglesOnPressOnlyWhileLive()
        {
            CheckColorButton channel = new CheckColorButton { Color = Color.Orange };
            using (Show(channel))
            {
                Button inner = channel.Controls.OfType<Button>().Single();
                // Live is false here, so a press on the inner button leaves the channel unchecked
                // and raises nothing.
                Mouse(inner, LeftDown, 1, 5, 5);
                Assert.False(channel.Checked);

                channel.Live = true;
                int changed = 0, clicked = 0;
                channel.CheckedHandler += (_, __) => changed++;
                channel.ClickedHandler += (_, __) => clicked++;
                // Once live, a left press checks the channel, shows its colour on the inner button
                // and raises CheckedHandler once.
                Mouse(inner, LeftDown, 1, 5, 5);
                Assert.Equal((true, Color.Orange, 1), (channel.Checked, inner.BackColor, changed));

                // A right press while checked opens the colour dialog; closing it keeps the colour.
                Timer close = new Timer { Interval = 300 };
                // The colour dialog is modal and opens inside the right-press message, so this
                // timer on the same UI thread fires from the dialog's own loop and closes the
                // newest open form.
                close.Tick += (_, __) => { close.Stop(); Application.OpenForms.Cast<Form>().Last().Close(); };
                close.Start();
                Mouse(inner, RightDown, 2, 5, 5);
                Assert.Equal((Color.Orange, 1), (channel.Color, clicked));

                // Another left press unchecks the channel, greys the inner button and raises
                // CheckedHandler a second time.
                Mouse(inner, LeftDown, 1, 5, 5);
                Assert.Equal((false, Color.Gray, 2), (channel.Checked, inner.BackColor, changed));
            }
        }

        [Fact]
        public void SimpleLogBoxColoursEachLevelAfterTheCaret()
        {
            SimpleLogBox log = new SimpleLogBox();
            using (Show(log))
            {
                // The log box wraps a single RichTextBox, which the test reads directly for text
                // and colours.
                RichTextBox rtb = log.Controls.OfType<RichTextBox>().Single();
                log.AddError("e");
                rtb.Select(0, 0);   // the caret moved away from the end, as a click in the log does
                log.AddInfo("i");
                log.AddEvent("v");
                log.AddWarning("w");
                // Substring(9) drops the nine characters each line starts with; AddEvent writes
                // the same INFO tag as AddInfo, so only the colour tells the two apart.
                Assert.Equal(new[] { "ERROR: e", "INFO: i", "INFO: v", "WARNING: w" }, rtb.Lines.Take(4).Select(l => l.Substring(9)));
                Color[] colours = Enumerable.Range(0, 4).Select(k =>
                {
                    // Selecting the first character of each line reads back the colour that line
                    // was written in.
                    rtb.Select(rtb.GetFirstCharIndexFromLine(k), 1);
                    return rtb.SelectionColor;
                }).ToArray();
                Assert.Equal(new[] { Color.Red, Color.Cyan, Color.Lime, Color.Yellow }, colours);
            }
        }

        [Fact]
        public void SimpleLogBoxKeepsMaxLinesToDisplay()
        {
            SimpleLogBox log = new SimpleLogBox { MaxLinesToDisplay = 3 };
            using (Show(log))
            {
                // Ten lines go in; with MaxLinesToDisplay 3 only the last three stay.
                for (int i = 0; i < 10; i++) log.AddInfo(i.ToString());
                string[] lines = log.Controls.OfType<RichTextBox>().Single().Text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // Substring(15) drops the nine leading characters plus the six of "INFO: ".
                Assert.Equal(new[] { "7", "8", "9" }, lines.Select(l => l.Substring(15)));
            }
        }

        [Fact]
        public void SimpleLogBoxHexDumpsEightBytesALine()
        {
            SimpleLogBox log = new SimpleLogBox();
            using (Show(log))
            {
                // The count 11 covers all the bytes. Eight bytes fill a row: hex in lower case,
                // two spaces, then the text, with byte 0x01 shown as '.'; the short row "01 49 4a"
                // is 8 characters, so a space and 14 dashes pad it to the 23 characters of a full
                // row.
                log.AddHexData(Encoding.ASCII.GetBytes("ABCDEFGH\u0001IJ"), Color.White, 11);
                // Without a count the whole array is dumped, and it starts a row of its own.
                log.AddHexData(Encoding.ASCII.GetBytes("ABCDEFGH"), Color.White);
                Assert.Equal("41 42 43 44 45 46 47 48  ABCDEFGH\n01 49 4a --------------  .IJ\n41 42 43 44 45 46 47 48  ABCDEFGH\n",
                    log.Controls.OfType<RichTextBox>().Single().Text);
            }
        }

        static DataGridView Grid()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Value", typeof(int));
            table.Rows.Add("a", 1);
            table.Rows.Add("b", 2);
            return new DataGridView { DataSource = table };
        }

        [Fact]
        public void CsvWriteThenReadRestoresTheGrid()
        {
            DataGridView grid = Grid();
            string path = Path.GetTempFileName();
            using (Show(grid))
            {
                // Write returns true when it succeeds; the values are then changed, so only a real
                // read can bring back 1 and 2.
                Assert.True(CSV.Write(path, grid));
                grid.Rows[0].Cells[1].Value = 10;
                grid.Rows[1].Cells[1].Value = 20;
                CSV.Read(path, grid);
                Assert.Equal(new[] { "1", "2" }, grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => Convert.ToString(r.Cells[1].Value)));
            }
            File.Delete(path);
        }

        [Fact]
        public void CsvKeepsCommasQuotesAndLineBreaksInTheirCells()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name, first");
            table.Columns.Add("Note");
            table.Rows.Add("a, \"b\"", "two\nlines");
            table.Rows.Add("c", "d");
            DataGridView grid = new DataGridView { DataSource = table };
            string path = Path.GetTempFileName();
            using (Show(grid))
            {
                // The header holds a comma and the first cell holds a comma and quotes, so both
                // have to be quoted and escaped on write; the two-line note has to come back as
                // one cell, or row 1 would no longer read "d".
                Assert.True(CSV.Write(path, grid));
                grid.Rows[0].Cells[1].Value = grid.Rows[1].Cells[1].Value = "x";
                CSV.Read(path, grid);
                Assert.Equal(new[] { "two\nlines", "d" }, grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => Convert.ToString(r.Cells[1].Value)));
            }
            File.Delete(path);
        }

        [Fact]
        public void GETabcontrolDrawsItsOwnTabs()
        {
            // OwnerDrawFixed with fixed 100 × 30 tabs makes the control draw its own tabs at known
            // rectangles.
            GETabcontrol tabs = new GETabcontrol { DrawMode = TabDrawMode.OwnerDrawFixed, SizeMode = TabSizeMode.Fixed, ItemSize = new Size(100, 30), Size = new Size(300, 100) };
            tabs.TabPages.Add("Alpha");
            tabs.TabPages.Add("Beta");
            using (Show(tabs))
            using (Bitmap bmp = Draw(tabs))
            {
                Rectangle selected = tabs.GetTabRect(0), other = tabs.GetTabRect(1);
                // Six pixels in from a tab's corner lies inside its fill, clear of border and
                // text: black for the selected tab, light grey for the other.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(selected.Left + 6, selected.Top + 6).ToArgb());
                Assert.Equal(Color.LightGray.ToArgb(), bmp.GetPixel(other.Left + 6, other.Top + 6).ToArgb());
                // the unselected tab's text stands out from its fill
                Assert.Contains(Enumerable.Range(other.Left + 6, other.Width - 12), x => bmp.GetPixel(x, other.Top + other.Height / 2).GetBrightness() < 0.4);
            }
        }

        [Fact]
        public void GETabcontrolDrawsByTheSelectedFlagPastTenTabsInItsOwnColours()
        {
            GETabcontrol tabs = new GETabcontrol(), other = new GETabcontrol();
            // Eleven pages make index 10 a real tab, past the first ten.
            for (int i = 0; i < 11; i++) tabs.TabPages.Add("T" + i);
            other.SELECTEDTabColor = Color.Red;   // leaves the first control's colours alone
            Func<int, DrawItemState, int> fill = (index, state) =>
            {
                using (Bitmap bmp = new Bitmap(100, 30))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // KGDrawItem is called directly with a chosen index and state, so the fill
                    // follows the Selected flag in the state rather than the control's
                    // SelectedIndex.
                    tabs.KGDrawItem(tabs, new DrawItemEventArgs(g, tabs.Font, new Rectangle(0, 0, 100, 30), index, state));
                    return bmp.GetPixel(6, 6).ToArgb();
                }
            };
            Assert.Equal(Color.Black.ToArgb(), fill(0, DrawItemState.Selected | DrawItemState.Focus));
            Assert.Equal(Color.LightGray.ToArgb(), fill(10, DrawItemState.None));
        }

        [Fact]
        public void ScrollableImagePanelZoomsRotatesAndScrolls()
        {
            Bitmap image = new Bitmap(100, 100);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.Red);
                g.FillRectangle(Brushes.Blue, 50, 0, 50, 100);
            }
            ScrollableImagePanel panel = new ScrollableImagePanel { Size = new Size(200, 200) };
            using (Show(panel))
            {
                panel.Image = image;   // fits: drawn whole in the middle
                Func<int, int, Color> at = (x, y) => { using (Bitmap bmp = Draw(panel)) return bmp.GetPixel(x, y); };
                // The 100 px image sits at 50..150 in the 200 px panel, so x 70 falls in its red
                // left half and x 130 in its blue right half.
                Assert.Equal((Color.Red.ToArgb(), Color.Blue.ToArgb()), (at(70, 100).ToArgb(), at(130, 100).ToArgb()));
                panel.ROTATION = 180;
                // Turned through 180°, the blue half is now on the left.
                Assert.Equal(Color.Blue.ToArgb(), at(70, 100).ToArgb());
                using (Bitmap visible = panel.GetVisibleBitmap()) Assert.Equal(Color.Blue.ToArgb(), visible.GetPixel(75, 75).ToArgb());
                panel.ROTATION = 0;

                VScrollBar bar = panel.Controls.OfType<VScrollBar>().Single();
                // Two presses in a row with no move between them have to leave the scroll range
                // unchanged.
                int maximum = bar.Maximum;
                Mouse(panel, LeftDown, 1, 100, 100);
                Mouse(panel, LeftDown, 1, 100, 100);
                Assert.Equal(maximum, bar.Maximum);

                Mouse(panel, Wheel, 120 << 16, 100, 100);
                // One wheel notch up multiplies the zoom of 1 by 1.12.
                Assert.Equal(1.12f, panel.Zoom, 3);
                panel.Zoom = 4;   // shows the top left of the red half
                // At zoom 4 the image is 400 px wide and the view starts at its top left, so panel
                // x 90 is image x 22.5, inside the red half.
                Assert.Equal(Color.Red.ToArgb(), at(90, 90).ToArgb());
                Mouse(panel, LeftDown, 1, 190, 100);
                Mouse(panel, MouseMove, 1, 10, 100);   // drag 180 px left: the blue half comes into view
                // A 180 px drag scrolls 180 px: (90 + 180) / 4 = 67.5, past the split at 50, so
                // the point is blue.
                Assert.Equal(Color.Blue.ToArgb(), at(90, 90).ToArgb());
            }
        }
    }
}
