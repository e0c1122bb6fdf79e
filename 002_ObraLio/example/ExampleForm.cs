using System;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CustomTools;
using ObraLio;

namespace ObraLioExample
{
    /// <summary>
    /// One window holding each ObraLio and CustomTools control once, set up as a caller would.
    /// </summary>
    public class ExampleForm : Form
    {
        readonly GraphViewControl graph = new GraphViewControl();
        readonly SimpleLogBox log = new SimpleLogBox();
        readonly DataGridView grid = new DataGridView();
        readonly ScrollableImagePanel picture = new ScrollableImagePanel();
        readonly string csvPath = Path.Combine(Path.GetTempPath(), "ObraLioExample.csv");

        public ExampleForm()
        {
            Text = "ObraLio example";
            ClientSize = new Size(1500, 920);

            // Graph: 32 channels, the first three fed with a power-over-frequency sweep.
            graph.SetBounds(10, 10, 960, 480);
            graph.BackColor = Color.Black;   // its axis text is drawn in white
            graph.GraphType = GRAPHDATATYPE.PowerAndFreq;
            StringCollection selected = new StringCollection(), colors = new StringCollection();
            Color[] palette = { Color.Yellow, Color.Cyan, Color.Magenta };
            for (int i = 0; i < 32; i++)
            {
                selected.Add("True");
                colors.Add(palette[i % 3].ToArgb().ToString());
            }
            graph.InitializeChannels(selected, colors);
            for (int ch = 0; ch < 3; ch++)
            {
                for (int f = 100; f <= 1000; f += 5)
                {
                    double bump = 25 * Math.Exp(-Math.Pow((f - 300 - 250 * ch) / 40.0, 2));
                    graph.AddSampleData(ch, new GraphSampleData { freq = f, power = (float)(-60 + bump + 3 * Math.Sin(f * 0.37 + ch)) });
                }
                GraphSampleData peak = graph.channelData[ch].sampleData.OrderBy(s => s.power).Last();
                graph.PeakValue[ch] = new PointF(peak.freq, peak.power);
            }
            graph.VisiablePeak = true;
            graph.MetricsLine = true;
            graph.YAxisStep = 5;
            graph.fitXYRangeGraph();

            // Log: every control below reports to it. Colours take once the window exists.
            log.SetBounds(10, 500, 960, 410);
            log.MaxLinesToDisplay = 40;
            Shown += (_, __) =>
            {
                log.AddInfo("Graph: 32 channels, 3 fed; right-click it for Save to file / New data set");
                log.AddEvent("Wheel zooms X, Alt+wheel Y; drag pans; Ctrl/Shift+drag sets the limit lines");
                log.AddWarning("Limit lines follow the data after a fit");
                log.AddError("This is how an error looks");
                log.AddData("Hex dump of \"ObraLio example\\r\\n\":\n", Color.White);
                log.AddHexData(Encoding.ASCII.GetBytes("ObraLio example\r\n"), Color.Orange, 17);
            };

            ColorButton colorButton = new ColorButton { Text = "ColorButton", CurrentColor = Color.SteelBlue, ForeColor = Color.White };
            colorButton.SetBounds(990, 10, 150, 44);
            colorButton.Click += (_, __) => log.AddInfo("ColorButton clicked");

            ToggleButton toggle = new ToggleButton { CheckedText = "Running", UncheckedText = "Stopped" };
            toggle.STATE = false;
            toggle.SetBounds(1150, 10, 150, 44);
            toggle.Click += (_, __) => log.AddInfo("ToggleButton: " + toggle.Text);

            // Channel 0's on/off and colour; right press while on picks the colour.
            CheckColorButton channel = new CheckColorButton { Text = "Channel 01", Color = Color.Yellow, Live = true, Checked = true };
            channel.SetBounds(1310, 10, 180, 44);
            channel.CheckedHandler += (_, __) =>
            {
                graph.channelData[0].Visible = channel.Checked;
                graph.RequestRefresh();
                log.AddEvent("Channel 01 " + (channel.Checked ? "on" : "off"));
            };
            channel.ClickedHandler += (_, __) =>
            {
                graph.channelData[0].Color = channel.Color;
                graph.RequestRefresh();
                log.AddEvent("Channel 01 colour " + channel.Color.Name);
            };

            // Table: a DataGridView bound to a DataTable, written to and read from a CSV file.
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Value", typeof(int));
            table.Columns.Add("Unit");
            for (int i = 0; i < 5; i++) table.Rows.Add("Point " + (i + 1), 10 * (i + 1), "mV");
            grid.DataSource = table;
            grid.SetBounds(990, 70, 500, 230);
            Button write = new Button { Text = "Write CSV", Bounds = new Rectangle(990, 305, 110, 30) };
            write.Click += (_, __) => log.AddInfo("CSV.Write " + csvPath + ": " + CSV.Write(csvPath, grid));
            Button read = new Button { Text = "Read CSV", Bounds = new Rectangle(1110, 305, 110, 30) };
            read.Click += (_, __) => { CSV.Read(csvPath, grid); log.AddInfo("CSV.Read " + csvPath); };

            // Tabs: owner-drawn, the third one marked.
            GETabcontrol tabs = new GETabcontrol { DrawMode = TabDrawMode.OwnerDrawFixed, SizeMode = TabSizeMode.Fixed, ItemSize = new Size(120, 30) };
            tabs.SetBounds(990, 345, 500, 150);
            foreach (string name in new[] { "Alpha", "Beta", "Gamma" })
            {
                TabPage page = new TabPage(name);
                page.Controls.Add(new Label { Text = "Page " + name, AutoSize = true, Location = new Point(10, 10) });
                tabs.TabPages.Add(page);
            }
            tabs.tabpagesEnabled[2] = true;

            // Picture: the wheel zooms, dragging scrolls, the button rotates.
            picture.SetBounds(990, 545, 500, 365);
            picture.Image = MakePicture();
            Button rotate = new Button { Text = "Rotate 90°", Bounds = new Rectangle(990, 505, 110, 30) };
            rotate.Click += (_, __) => picture.ROTATION = (picture.ROTATION + 90) % 360;

            Controls.AddRange(new Control[] { graph, log, colorButton, toggle, channel, grid, write, read, tabs, rotate, picture });
        }

        static Bitmap MakePicture()
        {
            Bitmap bmp = new Bitmap(1000, 320);
            using (Graphics g = Graphics.FromImage(bmp))
            using (LinearGradientBrush back = new LinearGradientBrush(new Rectangle(0, 0, 1000, 320), Color.Navy, Color.DarkOrange, 45f))
            {
                g.FillRectangle(back, 0, 0, 1000, 320);
                for (int i = 0; i < 8; i++) g.FillEllipse(new SolidBrush(Color.FromArgb(160, 30 * i, 255 - 30 * i, 120)), 100 + 110 * i, 90 + 20 * (i % 4), 120, 120);
                g.DrawString("ObraLio  ↑ top", new Font("Arial", 48, FontStyle.Bold), Brushes.White, 20, 10);
            }
            return bmp;
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}
