/*
 * A WinForms user control for the QC screen that shows a report's identity and firmware fields in
 * text boxes, its channels in a read-only grid, and a coloured progress log, a chart panel, a QC
 * file list and a clock. The hosting window subscribes to the button events and QcFileSelected. It
 * calls CaptureInto before a save or run and ApplyReport after a load, and feeds
 * NoteLiveFrequency, TickLiveChannels, SetStatus, SetBusy and the clock methods during a run. The
 * constructor builds the designer controls, then DockQcLayout moves them into two split containers
 * that LayoutAboveGrid places above the grid on every resize. The parent folder and the 20 mA
 * window persist in the application settings, and SetStatus and the clock methods post their work
 * to the UI thread.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace SharpSerialDisplay
{
    // The QC editor: a form and file list beside the progress log and chart,
    // with the channel grid along the bottom.
    //
    //   Run QC / Pause / CANCEL   raise the events below
    //   Serial #, Model #         typed by hand or filled from a loaded report
    //   controller bridge rf      header over three boxes per module
    //   FW                        firmware revision per module and the SC01
    //   #Channels                 installed / enabled
    //   20 mA                     count window, kept in the settings
    //   channel grid              one row per channel, read-only
    public class QcPanel : UserControl
    {
        /// <summary>
        /// Each event is raised with no arguments by its button's click handler, and nothing
        /// happens when no handler is attached.
        /// </summary>
        public event Action RunClicked;
        public event Action SaveClicked;
        public event Action LoadClicked;
        public event Action QueryFirmwareClicked;
        public event Action CancelClicked;
        public event Action PauseClicked;

        // six channels index 0-5; a channel lights for 10 ticks after a new frequency is noted.
        private TableLayoutPanel layoutRoot;
        /// <summary>
        /// Ticks left before a lamp greys out; 0 means the lamp is already dim and TickLiveChannels
        /// skips it.
        /// </summary>
        private readonly int[] liveChannelCountDown = new int[6];
        /// <summary>
        /// The last frequency noted per channel. The constructor starts every slot at int.MinValue,
        /// so the first positive frequency always counts as new.
        /// </summary>
        private readonly int[] liveChannelLastFrequency = new int[6];
        private Button[] liveChannelButtons;
        /// <summary>
        /// Kept parallel to the list box items: list row i shows path i, which SelectedQcFilePath
        /// and the selection handler rely on.
        /// </summary>
        private string[] qcFilePaths = new string[0];
        /// <summary>
        /// The row the panel last selected or reported, or -1 for none. It lets a refresh keep the
        /// selection and stops the same row from raising QcFileSelected twice.
        /// </summary>
        private int qcFileIndex = -1;
        private Panel nowBar;
        private Label labelQcClock;
        private Label labelQcDate;
        /// <summary>
        /// Exposes the chart so the hosting window can draw into it directly.
        /// </summary>
        public QcChartPanel Chart { get { return this.qcChartPanel; } }

        private SplitContainer splitQcBody;
        private SplitContainer splitLogChart;
        /// <summary>
        /// Set by SetBusy. While it is true, picking a file in the list raises no QcFileSelected.
        /// </summary>
        private bool qcBusy;

        /// <summary>
        /// True while RefreshQcFileList rebuilds the list, so the selection changes it causes are
        /// not reported as operator picks.
        /// </summary>
        private bool fillingQcFileList;
        private System.Windows.Forms.Timer qcClockTimer;
        /// <summary>
        /// Clock state shared by the Start/Stop/Wait methods and ShowQcClock. A qcWaitEndsUtc of
        /// MinValue means no wait is running, and StopQcClock stores the elapsed run time in
        /// qcClockShown.
        /// </summary>
        private bool qcClockRunning;
        private DateTime qcClockStartUtc = DateTime.MinValue;
        private DateTime qcWaitEndsUtc = DateTime.MinValue;
        private TimeSpan qcClockShown = TimeSpan.Zero;

        /// <summary>
        /// The order matters: the controls must exist before the lamp array and the styling, and
        /// the folder box must be filled before DockQcLayout and RefreshQcFileList read it.
        /// </summary>
        public QcPanel()
        {
            this.InitializeComponent();
            // Lamp i is the button for channel i; NoteLiveFrequency and TickLiveChannels index
            // this array with the same 0-5 channel numbers.
            this.liveChannelButtons = new Button[] { this.liveChannel0, this.liveChannel1, this.liveChannel2, this.liveChannel3, this.liveChannel4, this.liveChannel5 };
            for (int index = 0; index < this.liveChannelLastFrequency.Length; index = index + 1)
            {
                this.liveChannelLastFrequency[index] = int.MinValue;
            }
            // Runs before the layout is docked, so the form table has its computed width when it
            // moves onto the form host.
            this.FitTableToColumns();
            this.StyleChannelGrid();
            this.EnsureChannelColumns();
            // Starts from QcReport.AmpInfoRoot(); SaveParentFolder later writes whatever the
            // operator enters into the settings.
            this.parentFolderBox.Text = QcReport.AmpInfoRoot();
            this.LoadMa20CountWindow();
            // The pause click and the list selection are hooked up here, not in
            // InitializeComponent.
            this.buttonPause.Click += new EventHandler(this.buttonPause_Click);
            this.qcFileListBox.SelectedIndexChanged += new EventHandler(this.QcFileList_SelectedIndexChanged);
            // DockQcLayout also creates and starts the clock timer, so the clock ticks from
            // construction on.
            this.DockQcLayout();
            // Last, because it reads ParentFolder and fills the list box, which by now sits on the
            // form host.
            this.RefreshQcFileList();
        }

        private void buttonPause_Click(object sender, EventArgs e)
        {
            if (this.PauseClicked != null) { this.PauseClicked(); }
        }

        // Channel grid in QC colours; the default theme draws light grey cells.
        private void StyleChannelGrid()
        {
            // One style object is shared by the default, row and both header styles, so a change
            // to it affects them all.
            DataGridViewCellStyle grey = new DataGridViewCellStyle();
            grey.BackColor = Color.Black;
            grey.ForeColor = Color.White;
            grey.SelectionBackColor = Color.FromArgb(48, 48, 48);
            grey.SelectionForeColor = Color.White;
            // Mono does not fill a style's missing font from the grid, and its header cells need one.
            grey.Font = this.channelGrid.Font;
            // Without this the column and row headers ignore the style's colours and draw with the
            // visual theme.
            this.channelGrid.EnableHeadersVisualStyles = false;
            this.channelGrid.BackgroundColor = Color.Black;
            this.channelGrid.GridColor = Color.FromArgb(64, 64, 64);
            this.channelGrid.DefaultCellStyle = grey;
            this.channelGrid.RowsDefaultCellStyle = grey;
            this.channelGrid.ColumnHeadersDefaultCellStyle = grey;
            this.channelGrid.RowHeadersDefaultCellStyle = grey;
        }

        // double-click the folder box to browse for it
        private void parentFolderBox_DoubleClick(object sender, EventArgs e)
        {
            // The dialog is disposed when the block ends. It opens on the current folder when that
            // folder exists, and Cancel returns without saving anything.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Amplifier database parent folder";
                dialog.ShowNewFolderButton = true;
                string current = this.parentFolderBox.Text.Trim();
                if (Directory.Exists(current)) { dialog.SelectedPath = current; }
                if (dialog.ShowDialog(this.FindForm()) != DialogResult.OK) { return; }
                this.parentFolderBox.Text = dialog.SelectedPath;
            }
            // Saving also refreshes the file list, so the list follows the newly chosen folder at
            // once.
            this.SaveParentFolder();
        }

        /// <summary>
        /// Leaving the box after typing a path has the same effect as picking one in the dialog.
        /// </summary>
        private void parentFolderBox_Leave(object sender, EventArgs e)
        {
            this.SaveParentFolder();
        }

        private void SaveParentFolder()
        {
            // The trimmed text is stored even when it is empty; the ParentFolder getter falls back
            // to AmpInfoRoot in that case.
            Properties.Settings.Default.AmpInfoParent = this.parentFolderBox.Text.Trim();
            Properties.Settings.Default.Save();
            this.RefreshQcFileList();
        }


        // ---------- driven by the window ----------
        public void NoteLiveFrequency(int channelIndex, int frequency)
        {
            // Indices outside 0-5 are ignored, which matches the six lamps.
            if (channelIndex < 0 || channelIndex > 5) { return; }

            // A zero or negative frequency leaves the lamp and its countdown as they were.
            if (frequency <= 0) { return; }
            if (frequency == this.liveChannelLastFrequency[channelIndex]) { return; }   // same value again
            // Example: noting 1000, 1000, then 1010 on channel 2 lights the lamp on the first
            // call, ignores the second without restarting the count, and restarts the count at 10
            // on the third.
            this.liveChannelLastFrequency[channelIndex] = frequency;
            this.liveChannelCountDown[channelIndex] = 10;
            this.liveChannelButtons[channelIndex].BackColor = Color.Lime;
        }

        // dims a channel whose count has run out
        public void TickLiveChannels()
        {
            // Each call takes one tick off every lit channel. The lamp turns grey on the call that
            // brings its count to 0, which is the tenth tick after the last new frequency.
            for (int index = 0; index < this.liveChannelCountDown.Length; index = index + 1)
            {
                if (this.liveChannelCountDown[index] <= 0) { continue; }
                this.liveChannelCountDown[index] = this.liveChannelCountDown[index] - 1;
                if (this.liveChannelCountDown[index] == 0) { this.liveChannelButtons[index].BackColor = Color.Gray; }
            }
        }

        // ---------- layout ----------
        protected override void OnResize(EventArgs eventArgs)
        {
            base.OnResize(eventArgs);
            // Skips the re-entry that SetBounds in LayoutAboveGrid causes while the layout is
            // being placed.
            if (this.layingOutQc) { return; }
            this.FitTableToColumns();
            this.LayoutAboveGrid();
        }

        private bool layingOutQc;                       // SetBounds re-enters OnResize; refuse the re-entry

        // the column widths, summed, plus the padding: what the table should be.
        // A regenerated designer may leave the table a different size than that.
        private void FitTableToColumns()
        {
            // Returns while another layout step holds the flag, and also while the table does not
            // exist yet.
            if (this.layingOutQc || this.layoutRoot == null) { return; }
            int width = 0;
            // Example with the designer columns: 150+80+70+70+70 = 440, plus 8 padding on each
            // side gives 456, so the 450-wide designer table widens by 6.
            foreach (ColumnStyle style in this.layoutRoot.ColumnStyles) { width = width + (int)style.Width; }
            int wanted = width + this.layoutRoot.Padding.Horizontal;
            if (this.layoutRoot.Width == wanted) { return; }
            // The flag is held while the width changes, so any layout pass that this triggers in
            // this control returns early.
            this.layingOutQc = true;
            try { this.layoutRoot.Width = wanted; }
            finally { this.layingOutQc = false; }
        }

        // sixteen columns; rebuilt whenever the grid holds a different set
        private void EnsureChannelColumns()
        {
            // Only the count is checked: any grid that already has 16 columns is kept as it is.
            if (this.channelGrid.Columns.Count == 16) { return; }
            this.channelGrid.Columns.Clear();
            // The column order must match the order of the cell array built in RefreshChannelGrid,
            // because rows are added by position, not by column name.
            this.channelGrid.Columns.Add("ch", "Ch");
            this.channelGrid.Columns.Add("gd", "BridgeV");
            this.channelGrid.Columns.Add("freq", "Freq");
            this.channelGrid.Columns.Add("peak", "Peak");
            this.channelGrid.Columns.Add("minFreq", "MinFreq");
            this.channelGrid.Columns.Add("maxFreq", "MaxFreq");
            this.channelGrid.Columns.Add("halfW", "FPwr_100");
            this.channelGrid.Columns.Add("halfV", "Vin");
            this.channelGrid.Columns.Add("halfI", "Iin");
            this.channelGrid.Columns.Add("tmin", "100 Tmin");
            this.channelGrid.Columns.Add("tmax", "100 Tmax");
            this.channelGrid.Columns.Add("fullW", "FPwr_200");
            this.channelGrid.Columns.Add("fullV", "Vin");
            this.channelGrid.Columns.Add("fullI", "Iin");
            this.channelGrid.Columns.Add("tmin200", "200 Tmin");
            this.channelGrid.Columns.Add("tmax200", "200 Tmax");
        }

        // ---------- designer buttons ----------
        private void buttonRunQc_Click(object sender, EventArgs e)
        {
            if (this.RunClicked != null) { this.RunClicked(); }
        }

        private void buttonSaveQc_Click(object sender, EventArgs e)
        {
            if (this.SaveClicked != null) { this.SaveClicked(); }
        }

        private void buttonLoadQc_Click(object sender, EventArgs e)
        {
            if (this.LoadClicked != null) { this.LoadClicked(); }
        }

        private void buttonQueryFw_Click(object sender, EventArgs e)
        {
            if (this.QueryFirmwareClicked != null) { this.QueryFirmwareClicked(); }
        }

        private void buttonCancelQc_Click(object sender, EventArgs e)
        {
            if (this.CancelClicked != null) { this.CancelClicked(); }
        }

        // ---------- window setup (kept out of the designer) ----------
        public int InstalledChannels
        {
            // The getter truncates the box's decimal to an int.
            get { return (int)this.installedChannelsBox.Value; }
            set
            {
                // Clamps to the box's designer range of 1-6 so that an out-of-range report value
                // cannot throw from NumericUpDown.Value. For example, 9 becomes 6 and 0 becomes 1.
                decimal limited = value;
                if (limited < this.installedChannelsBox.Minimum) { limited = this.installedChannelsBox.Minimum; }
                if (limited > this.installedChannelsBox.Maximum) { limited = this.installedChannelsBox.Maximum; }
                this.installedChannelsBox.Value = limited;
            }
        }

        public int EnabledChannels
        {
            get { return (int)this.enabledChannelsBox.Value; }
            set
            {
                // The enabled box sets no Minimum, so it keeps the NumericUpDown default of 0 and
                // the range is 0-6. For example, -1 becomes 0.
                decimal limited = value;
                if (limited < this.enabledChannelsBox.Minimum) { limited = this.enabledChannelsBox.Minimum; }
                if (limited > this.enabledChannelsBox.Maximum) { limited = this.enabledChannelsBox.Maximum; }
                this.enabledChannelsBox.Value = limited;
            }
        }

        // 20 mA count window, restored from the last session
        public int Ma20CountMin { get { return (int)this.ma20MinBox.Value; } }
        public int Ma20CountMax { get { return (int)this.ma20MaxBox.Value; } }

        private void LoadMa20CountWindow()
        {
            // Each saved bound is clamped to its box's range, which is 0-20000 from the designer
            // and default minimum.
            int lo = Properties.Settings.Default.Ma20CountMin;
            int hi = Properties.Settings.Default.Ma20CountMax;
            if (lo < (int)this.ma20MinBox.Minimum) { lo = (int)this.ma20MinBox.Minimum; }
            if (lo > (int)this.ma20MinBox.Maximum) { lo = (int)this.ma20MinBox.Maximum; }
            if (hi < (int)this.ma20MaxBox.Minimum) { hi = (int)this.ma20MaxBox.Minimum; }
            if (hi > (int)this.ma20MaxBox.Maximum) { hi = (int)this.ma20MaxBox.Maximum; }
            // Keeps min ≤ max. For example, saved values of 5000 and 4800 load as 5000 and 5000.
            if (lo > hi) { hi = lo; }
            this.ma20MinBox.Value = lo;
            this.ma20MaxBox.Value = hi;
        }

        private void ma20MinBox_Leave(object sender, EventArgs e)
        {
            // Leaving the min box with a value above max drags max up to it. For example, min 5000
            // and max 4800 become 5000 and 5000, and both are saved.
            if (this.ma20MinBox.Value > this.ma20MaxBox.Value) { this.ma20MaxBox.Value = this.ma20MinBox.Value; }
            this.SaveMa20CountWindow();
        }

        private void ma20MaxBox_Leave(object sender, EventArgs e)
        {
            // The mirror rule: a max below min drags min down to it.
            if (this.ma20MaxBox.Value < this.ma20MinBox.Value) { this.ma20MinBox.Value = this.ma20MaxBox.Value; }
            this.SaveMa20CountWindow();
        }

        private void SaveMa20CountWindow()
        {
            // Both bounds are written on every save, even when only one of them changed.
            Properties.Settings.Default.Ma20CountMin = (int)this.ma20MinBox.Value;
            Properties.Settings.Default.Ma20CountMax = (int)this.ma20MaxBox.Value;
            Properties.Settings.Default.Save();
        }

        public string AmpSerial { get { return this.ampSerialBox.Text.Trim(); } }

        public string ParentFolder
        {
            get
            {
                string value = this.parentFolderBox.Text.Trim();
                // An empty or all-space box falls back to the default root, so callers never get
                // an empty folder.
                if (value.Length == 0) { return QcReport.AmpInfoRoot(); }
                return value;
            }
        }

        // Presets the serial box; the operator can still correct it.
        public void LoadAmpSerial(string serial)
        {
            // A null serial clears the box.
            this.ampSerialBox.Text = serial == null ? "" : serial.Trim();
        }

        // box -> report, before a save or a run. A firmware box showing ----
        // counts as blank; a version typed there is taken as it stands.
        public void CaptureInto(QcReport report)
        {
            // The report and its Modules array, with at least three entries, must already exist;
            // this method does not check them, unlike ApplyReport.
            report.AmpSerialNumber = this.ampSerialBox.Text.Trim();
            report.AmpModelNumber = this.ampModelBox.Text.Trim();
            report.Pcb300367Comm = this.pcb300367Box.Text.Trim();
            // The firmware boxes go through RevisionFromBox, so the "----" placeholder is stored
            // as an empty string.
            report.Sc01Firmware = RevisionFromBox(this.sc01VersionBox.Text);
            report.Module1Firmware = RevisionFromBox(this.module1VersionBox.Text);
            report.Module2Firmware = RevisionFromBox(this.module2VersionBox.Text);
            report.Module3Firmware = RevisionFromBox(this.module3VersionBox.Text);
            // These read the clamped box values, not what the report last held.
            report.InstalledChannels = this.InstalledChannels;
            report.EnabledChannels = this.EnabledChannels;

            report.Modules[0].Controller102956 = this.controllerBox1.Text.Trim();
            report.Modules[0].Bridge100046 = this.bridgeBox1.Text.Trim();
            report.Modules[0].RfOutput104067 = this.rfOutBox1.Text.Trim();
            report.Modules[1].Controller102956 = this.controllerBox2.Text.Trim();
            report.Modules[1].Bridge100046 = this.bridgeBox2.Text.Trim();
            report.Modules[1].RfOutput104067 = this.rfOutBox2.Text.Trim();
            report.Modules[2].Controller102956 = this.controllerBox3.Text.Trim();
            report.Modules[2].Bridge100046 = this.bridgeBox3.Text.Trim();
            report.Modules[2].RfOutput104067 = this.rfOutBox3.Text.Trim();
        }

        // report -> box, after a load or a query. A blank version is shown as
        // ---- rather than left empty, so an unknown module is obvious.
        public void ApplyReport(QcReport report)
        {
            // A null report leaves every box as it was.
            if (report == null) { return; }
            // Null strings in the report show as empty boxes.
            this.ampSerialBox.Text = report.AmpSerialNumber == null ? "" : report.AmpSerialNumber;
            this.ampModelBox.Text = report.AmpModelNumber == null ? "" : report.AmpModelNumber;
            this.pcb300367Box.Text = report.Pcb300367Comm == null ? "" : report.Pcb300367Comm;
            // These go through the clamping setters, so a stored channel count outside the box
            // range is shown clamped.
            this.InstalledChannels = report.InstalledChannels;
            this.EnabledChannels = report.EnabledChannels;

            // ModuleAt gives a fresh module for a missing or null entry, so a short or null
            // Modules array does not throw.
            QcModulePcb module1 = ModuleAt(report, 0);
            QcModulePcb module2 = ModuleAt(report, 1);
            QcModulePcb module3 = ModuleAt(report, 2);
            this.controllerBox1.Text = module1.Controller102956 == null ? "" : module1.Controller102956;
            this.bridgeBox1.Text = module1.Bridge100046 == null ? "" : module1.Bridge100046;
            this.rfOutBox1.Text = module1.RfOutput104067 == null ? "" : module1.RfOutput104067;
            this.controllerBox2.Text = module2.Controller102956 == null ? "" : module2.Controller102956;
            this.bridgeBox2.Text = module2.Bridge100046 == null ? "" : module2.Bridge100046;
            this.rfOutBox2.Text = module2.RfOutput104067 == null ? "" : module2.RfOutput104067;
            this.controllerBox3.Text = module3.Controller102956 == null ? "" : module3.Controller102956;
            this.bridgeBox3.Text = module3.Bridge100046 == null ? "" : module3.Bridge100046;
            this.rfOutBox3.Text = module3.RfOutput104067 == null ? "" : module3.RfOutput104067;

            // ShowFirmware also rebuilds the channel grid from the report.
            this.ShowFirmware(report);
            this.ShowLoadedQcTime(report.Recorded);
        }

        // The time written into the loaded file; blank when it predates 2000.
        public void ShowLoadedQcTime(DateTime recorded)
        {
            // Example: DateTime.MinValue, year 1, leaves the box blank. Other times show in
            // invariant 24-hour form, such as 2024-03-05 14:07:09.
            if (recorded.Year >= 2000)
            {
                this.loadedQcTimeBox.Text = recorded.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            else
            {
                this.loadedQcTimeBox.Text = "";
            }
        }

        // A saved or loaded QC file belongs in the pick list and is selected.
        public void NoteLoadedQcFile(string path)
        {
            // The list is refilled first so a newly saved file is present. SelectQcFile sets
            // qcFileIndex before it moves the selection, so the selection handler raises no
            // QcFileSelected for it.
            this.RefreshQcFileList();
            this.SelectQcFile(path);
        }

        private static QcModulePcb ModuleAt(QcReport report, int moduleIndex)
        {
            // Returns a new empty module for a null array, an index out of range, or a null entry.
            if (report.Modules == null || moduleIndex < 0 || moduleIndex >= report.Modules.Length) { return new QcModulePcb(); }
            if (report.Modules[moduleIndex] == null) { return new QcModulePcb(); }
            return report.Modules[moduleIndex];
        }

        public void ShowFirmware(QcReport report)
        {
            // A blank or all-space version shows "----"; RevisionFromBox turns that back into an
            // empty string on capture.
            this.sc01VersionBox.Text = BlankToDash(report.Sc01Firmware);
            this.module1VersionBox.Text = BlankToDash(report.Module1Firmware);
            this.module2VersionBox.Text = BlankToDash(report.Module2Firmware);
            this.module3VersionBox.Text = BlankToDash(report.Module3Firmware);
            // The report must be non-null, because RefreshChannelGrid reads report.Channels.
            this.RefreshChannelGrid(report);
        }

        // Double-click empties the progress log.
        private void QcLog_DoubleClick(object sender, EventArgs e)
        {
            this.statusBox.Clear();
        }

        // ---------- the progress log ----------
        public void SetStatus(string text)
        {
            // Lines sent before the control has a window handle are dropped, not queued.
            if (!this.IsHandleCreated || this.IsDisposed) { return; }
            if (text == null) { text = ""; }
            // The timestamp is taken on the calling thread at call time, not when the line is
            // drawn.
            string line = DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + "  " + text + "\r\n";
            Color lineColor = StatusLineColor(text);
            try
            {
                // BeginInvoke posts the append to the UI thread without waiting, so worker threads
                // can log. An exception from posting, such as one raised when the handle goes away
                // between the check and the call, is swallowed.
                this.BeginInvoke((Action)(() =>
                {
                    // This is checked again on the UI thread, because the panel may be disposed by
                    // the time the posted work runs.
                    if (this.IsDisposed || this.statusBox.IsDisposed) { return; }
                    // An empty selection at the end makes SelectionColor apply to the text
                    // appended next.
                    this.statusBox.SelectionStart = this.statusBox.TextLength;
                    this.statusBox.SelectionLength = 0;
                    this.statusBox.SelectionColor = lineColor;
                    this.statusBox.AppendText(line);
                    // Resets the colour so later typing or appends do not inherit this line's
                    // colour.
                    this.statusBox.SelectionColor = this.statusBox.ForeColor;
                    this.statusBox.ScrollToCaret();
                    // failures and warnings also beep; the colour alone is easy to miss in the shop.
                    PlayStatusBeep(lineColor);
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// TUNE retune warnings.
        /// </summary>
        private static bool TuneRetuneWarning(string text)
        {
            // A case-insensitive substring match on four fixed phrases; any one of them is enough.
            if (string.IsNullOrEmpty(text)) { return false; }
            if (text.IndexOf("Retune Y/N", StringComparison.OrdinalIgnoreCase) >= 0) { return true; }
            if (text.IndexOf("center frequency", StringComparison.OrdinalIgnoreCase) >= 0) { return true; }
            if (text.IndexOf("Average frequency", StringComparison.OrdinalIgnoreCase) >= 0) { return true; }
            if (text.IndexOf("Low Peak Power", StringComparison.OrdinalIgnoreCase) >= 0) { return true; }
            return false;
        }

        /// <summary>Log-box line color: failures in red, warnings in yellow, the rest in lime.</summary>
        private static Color StatusLineColor(string text)
        {
            // The order decides ties. Retune phrases win first, so "Retune Y/N ... failed" is
            // yellow. "QC fail" and "failed" are tested before the other yellow phrases, so
            // "Overtemp check failed" is red.
            if (TuneRetuneWarning(text)) { return Color.Yellow; }
            if (text.IndexOf("QC fail", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Red; }
            if (text.IndexOf("failed", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Red; }
            if (text.IndexOf("out of date", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Yellow; }
            if (text.IndexOf("older than", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Yellow; }
            if (text.IndexOf("skipped", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Yellow; }
            if (text.IndexOf("is newer than", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Yellow; }
            if (text.IndexOf("Thermal miss", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Yellow; }
            if (text.IndexOf("Overtemp", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Yellow; }
            if (text.IndexOf("no reply", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Yellow; }
            if (text.IndexOf("not saved", StringComparison.OrdinalIgnoreCase) >= 0) { return Color.Yellow; }
            return Color.Lime;
        }

        private static void PlayStatusBeep(Color lineColor)
        {
            try
            {
                // Red gives a low, longer tone and yellow a higher, shorter one, and lime gives
                // none. Console.Beep blocks the UI thread for its duration, and any exception it
                // throws, for example where beeping is not supported, is swallowed.
                if (lineColor == Color.Red) { Console.Beep(400, 400); }
                else if (lineColor == Color.Yellow) { Console.Beep(700, 250); }
            }
            catch (Exception) { }
        }

        // ---------- run state ----------
        public void SetBusy(bool busy)
        {
            // While busy, Run and the file list are disabled and Pause is enabled; the Cancel
            // button is not touched.
            this.qcBusy = busy;
            this.buttonRunQc.Enabled = !busy;
            this.buttonPause.Enabled = busy;
            this.qcFileListBox.Enabled = !busy;
            // The Pause caption goes back to "Pause" when a run ends, in case it was left as
            // "Resume".
            if (!busy) { this.buttonPause.Text = "Pause"; }
        }

        public void SetPaused(bool paused)
        {
            this.buttonPause.Text = paused ? "Resume" : "Pause";
        }

        // One row per channel. A channel without its own AC voltage or current
        // shows the reading taken with all channels on.
        public void RefreshChannelGrid(QcReport report)
        {
            // The rows are cleared before the columns are checked, so a column rebuild never meets
            // stale rows.
            this.channelGrid.Rows.Clear();
            this.EnsureChannelColumns();
            // A null Channels array leaves the grid empty with its headers.
            if (report.Channels == null) { return; }
            for (int index = 0; index < report.Channels.Length; index = index + 1)
            {
                QcChannelRow channel = report.Channels[index];
                // Null entries are skipped, so the grid can have fewer rows than the array has
                // entries.
                if (channel == null) { continue; }

                // Each NaN reading falls back to the all-channels sample. The half-power fallback
                // happens only when that sample exists. Example: a channel half voltage of NaN
                // with an all-channels half voltage of 230 shows 230 in the Vin column.
                QcAcSample half = channel.HalfPower ?? new QcAcSample();
                QcAcSample halfAll = report.AllChannelsHalfPower;
                float halfVolts = half.Voltage;
                float halfAmps = half.Current;
                if (float.IsNaN(halfVolts) && halfAll != null) { halfVolts = halfAll.Voltage; }
                if (float.IsNaN(halfAmps) && halfAll != null) { halfAmps = halfAll.Current; }

                QcAcSample full = channel.FullPower ?? new QcAcSample();
                // A missing all-channels full-power sample is replaced by a fresh one, so the
                // full-power fallback always runs for NaN readings.
                QcAcSample fullAll = report.AllChannelsFullPower ?? new QcAcSample();
                float fullVolts = full.Voltage;
                float fullAmps = full.Current;
                if (float.IsNaN(fullVolts)) { fullVolts = fullAll.Voltage; }
                if (float.IsNaN(fullAmps)) { fullAmps = fullAll.Current; }

                // The cells follow the column order in EnsureChannelColumns. The thermal columns
                // come from the report as a whole, so every row shows the same four thermal
                // values.
                this.channelGrid.Rows.Add(new object[]
                {
                    channel.ChannelIndex.ToString(CultureInfo.InvariantCulture),
                    QcReport.FormatMeter(channel.BridgeDriveVoltage),
                    channel.ProgrammedFrequency.ToString(CultureInfo.InvariantCulture),
                    channel.PeakTunePower.ToString(CultureInfo.InvariantCulture),
                    channel.MinFrequency.ToString(CultureInfo.InvariantCulture),
                    channel.MaxFrequency.ToString(CultureInfo.InvariantCulture),
                    QcReport.FormatMeter(half.ForwardPower),
                    QcReport.FormatMeter(halfVolts),
                    QcReport.FormatMeter(halfAmps),
                    QcReport.FormatMeter(report.ThermalMinC),
                    QcReport.FormatMeter(report.ThermalMaxC),
                    QcReport.FormatMeter(full.ForwardPower),
                    QcReport.FormatMeter(fullVolts),
                    QcReport.FormatMeter(fullAmps),
                    QcReport.FormatMeter(report.ThermalMinC200),
                    QcReport.FormatMeter(report.ThermalMaxC200)
                });
            }
        }

        private static string BlankToDash(string value)
        {
            // Null, empty and all-space values all show as "----".
            if (string.IsNullOrWhiteSpace(value)) { return "----"; }
            return value;
        }

        private static string RevisionFromBox(string value)
        {
            // Examples: " ---- " gives "", " 1.2 " gives "1.2", and null gives "".
            if (string.IsNullOrWhiteSpace(value)) { return ""; }
            if (value.Trim() == "----") { return ""; }
            return value.Trim();
        }

        private void labelHeaderController_Click(object sender, EventArgs e)
        {

        }

        // Left: the run buttons, the form table, the loaded time, the parent
        // folder and the QC file list.
        // Right of that: the progress log and the chart, side by side.
        // Below both: the channel grid.
        private void DockQcLayout()
        {
            // formHost becomes the left pane of splitQcBody. The controls moved onto it keep their
            // designer Location values, now measured from the host.
            Panel formHost = new Panel();
            formHost.Name = "QcFormHost";
            formHost.Dock = DockStyle.Fill;
            formHost.BackColor = Color.Black;

            // MoveOnto takes each control off its current parent first.
            MoveOnto(formHost, this.buttonRunQc);
            MoveOnto(formHost, this.buttonPause);
            MoveOnto(formHost, this.btnCancelQC);
            MoveOnto(formHost, this.layoutRoot);
            MoveOnto(formHost, this.labelLoadedQcTime);
            MoveOnto(formHost, this.loadedQcTimeBox);
            MoveOnto(formHost, this.labelParentFolder);
            MoveOnto(formHost, this.parentFolderBox);
            MoveOnto(formHost, this.qcFileListBox);
            // The six lamps move with the form, keeping their designer positions.
            for (int index = 0; index < this.liveChannelButtons.Length; index = index + 1) { MoveOnto(formHost, this.liveChannelButtons[index]); }

            // Clock and date on a strip above the log: the time of day, or the
            // run time and waits while a QC runs.
            this.labelQcClock = new Label();
            this.labelQcClock.Name = "labelQcClock";
            this.labelQcClock.Dock = DockStyle.Right;
            // The clock and the date both dock to the right edge of the 40-pixel strip, side by
            // side.
            this.labelQcClock.Width = 140;
            this.labelQcClock.TextAlign = ContentAlignment.MiddleRight;
            this.labelQcClock.Font = new Font("Segoe UI", 14.0F);
            this.labelQcClock.ForeColor = Color.Lime;
            this.labelQcClock.BackColor = Color.Black;
            this.labelQcClock.Text = DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            this.labelQcClock.Padding = new Padding(0, 0, 8, 0);
            this.labelQcDate = new Label();
            this.labelQcDate.Name = "labelQcDate";
            this.labelQcDate.Dock = DockStyle.Right;
            this.labelQcDate.Width = 160;
            this.labelQcDate.TextAlign = ContentAlignment.MiddleRight;
            this.labelQcDate.Font = new Font("Segoe UI", 14.0F);
            this.labelQcDate.ForeColor = Color.Lime;
            this.labelQcDate.BackColor = Color.Black;
            this.labelQcDate.Padding = new Padding(0, 0, 8, 0);
            // Fills the date at once instead of waiting for the first timer tick.
            this.ShowQcDate();
            this.nowBar = new Panel();
            this.nowBar.Name = "QcNowBar";
            this.nowBar.Dock = DockStyle.Top;
            this.nowBar.Height = 40;
            this.nowBar.BackColor = Color.Black;
            this.nowBar.Controls.Add(this.labelQcDate);
            this.nowBar.Controls.Add(this.labelQcClock);
            Panel logHost = new Panel();
            logHost.Name = "QcLogHost";
            logHost.Dock = DockStyle.Fill;
            logHost.BackColor = Color.Black;
            // The log fills logHost below the nowBar strip that docks to its top.
            this.statusBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.statusBox.Dock = DockStyle.Fill;
            MoveOnto(logHost, this.statusBox);
            // Hooked up here because the log box is created in the designer without this handler.
            this.statusBox.DoubleClick += new EventHandler(this.QcLog_DoubleClick);
            logHost.Controls.Add(this.nowBar);

            // The chart fills the right pane of splitLogChart.
            this.qcChartPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.qcChartPanel.Dock = DockStyle.Fill;
            this.splitLogChart = new SplitContainer();
            this.splitLogChart.Name = "splitLogChart";
            this.splitLogChart.Dock = DockStyle.Fill;
            // Orientation.Vertical puts the two panels side by side with a vertical splitter.
            this.splitLogChart.Orientation = Orientation.Vertical;
            this.splitLogChart.BackColor = Color.Black;
            this.splitLogChart.SplitterWidth = 8;
            this.splitLogChart.Panel1.BackColor = Color.Black;
            this.splitLogChart.Panel2.BackColor = Color.Black;
            this.splitLogChart.Panel1.Controls.Add(logHost);
            this.splitLogChart.Panel2.Controls.Add(this.qcChartPanel);
            // The outer split holds the form on the left and the log and chart split on the right.
            this.splitQcBody = new SplitContainer();
            this.splitQcBody.Name = "splitQcBody";
            this.splitQcBody.Dock = DockStyle.Fill;
            this.splitQcBody.Orientation = Orientation.Vertical;
            this.splitQcBody.BackColor = Color.Black;
            this.splitQcBody.SplitterWidth = 8;
            this.splitQcBody.Panel1.BackColor = Color.Black;
            this.splitQcBody.Panel2.BackColor = Color.Black;
            this.splitQcBody.Panel1.Controls.Add(formHost);
            this.splitQcBody.Panel2.Controls.Add(this.splitLogChart);

            // The grid is taken off the panel and added again after the split, so both are direct
            // children placed by LayoutAboveGrid.
            this.Controls.Remove(this.channelGrid);
            this.channelGrid.Dock = DockStyle.None;
            this.splitQcBody.Dock = DockStyle.None;
            // both are placed by hand in LayoutAboveGrid
            this.Controls.Add(this.splitQcBody);
            this.Controls.Add(this.channelGrid);
            // Places the grid and split for the current size. PlaceSplitters waits until the split
            // is at least 900 wide.
            this.LayoutAboveGrid();

            // refreshes the clock five times a second
            this.qcClockTimer = new System.Windows.Forms.Timer();
            this.qcClockTimer.Interval = 200;
            this.qcClockTimer.Tick += new EventHandler(this.QcClockTimer_Tick);
            // The timer runs for the control's lifetime and is disposed in Dispose.
            this.qcClockTimer.Start();
        }

        private static void MoveOnto(Control parent, Control child)
        {
            // A control can have only one parent; removing it first leaves the old parent's
            // collection without it.
            if (child.Parent != null) { child.Parent.Controls.Remove(child); }
            parent.Controls.Add(child);
        }

        // the channel grid along the bottom, the split body above it
        private void LayoutAboveGrid()
        {
            // The null checks cover resize events that fire during InitializeComponent, before
            // DockQcLayout has built the split.
            if (this.layingOutQc || this.splitQcBody == null || this.channelGrid == null) { return; }
            int width = this.ClientSize.Width;
            int height = this.ClientSize.Height;
            // Client areas under 80 pixels in either direction are left alone.
            if (width < 80 || height < 80) { return; }

            this.layingOutQc = true;
            try
            {
                // Example: a 1500x945 client with a 180-high grid puts the grid at y=765 and the
                // split at 1500x765. A grid under 80 high is reset to 180.
                int gridHeight = this.channelGrid.Height;
                if (gridHeight < 80) { gridHeight = 180; }
                int paneHeight = height - gridHeight;
                // The pane is never under 120 high. For a 200-high client this gives 120 even
                // though the grid starts at y=20, and the split then covers the top of the grid.
                if (paneHeight < 120) { paneHeight = 120; }

                this.channelGrid.SetBounds(0, height - gridHeight, width, gridHeight);
                // Sending the grid back lets the split, brought to the front next, draw over it
                // where they overlap.
                this.channelGrid.SendToBack();
                // on top, so the splitter between the form and the log is grabbable
                this.splitQcBody.SetBounds(0, 0, width, paneHeight);
                this.splitQcBody.BringToFront();

                // Both helpers need the split's final size, so they run after SetBounds.
                this.PlaceQcFileList();
                this.PlaceSplitters();
            }
            finally
            {
                this.layingOutQc = false;
            }
        }

        // the file list fills the left pane below the parent folder box
        private void PlaceQcFileList()
        {
            // After DockQcLayout the parent is formHost; before that there may be none.
            Control left = this.qcFileListBox.Parent;
            if (left == null) { return; }
            // Example: with the folder box's bottom at 546 and a 765-high host, top is 552 and
            // height is 765-552-4 = 209. Width is the host width minus 42, starting at x=34.
            int top = this.parentFolderBox.Bottom + 6;
            int height = left.ClientSize.Height - top - 4;
            if (height < 40) { height = 40; }
            int width = left.ClientSize.Width - 42;
            if (width < 80) { width = 80; }
            // The bounds are set with top-left anchoring only. All four anchors are then restored,
            // so the list stretches with formHost until the next layout, for example while the
            // splitter is dragged.
            this.qcFileListBox.Dock = DockStyle.None;
            this.qcFileListBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.qcFileListBox.SetBounds(34, top, width, height);
            this.qcFileListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Keeps the list above the other host controls where their designer positions overlap.
            this.qcFileListBox.BringToFront();
        }

        // Defaults for the two splitters: form | log+chart, and log | chart.
        private void PlaceSplitters()
        {
            // The defaults are applied once; splitPlaced stays false until they succeed, so later
            // resizes keep trying.
            if (this.splitPlaced || this.splitQcBody == null || this.splitLogChart == null) { return; }
            if (this.splitQcBody.Width < 900) { return; }           // still 0 at load
            // Setting MinSize or SplitterDistance on SplitContainer throws when the value does not
            // fit the current width; the catch below covers that.
            try
            {
                int leftWidth = 480;                                // form + QC file list stay at the default size
                // The left pane can never shrink below 480, so the form table keeps its width.
                this.splitQcBody.Panel1MinSize = leftWidth;
                this.splitQcBody.Panel2MinSize = 25;
                // The result is 520 capped at width-400, but never below 480. Since width is at
                // least 900, the distance falls between 500 and 520. Example: width 1500 gives
                // 520, and width 900 gives 500.
                int wanted = 520;
                if (wanted < leftWidth) { wanted = leftWidth; }
                if (wanted > this.splitQcBody.Width - 400) { wanted = this.splitQcBody.Width - 400; }
                if (wanted < leftWidth) { wanted = leftWidth; }
                this.splitQcBody.SplitterDistance = wanted;

                // The progress log on the left, the chart on the right.
                this.splitLogChart.Panel1MinSize = 25;
                this.splitLogChart.Panel2MinSize = 25;
                // The log gets 360 unless the inner split is narrower than 580, when it gets half.
                // Example: a 972-wide inner split gives 360, and a 500-wide one gives 250.
                int logWidth = 360;
                if (logWidth > this.splitLogChart.Width - 220) { logWidth = this.splitLogChart.Width / 2; }
                this.splitLogChart.SplitterDistance = logWidth;
                // Set only after both splitters accepted their values.
                this.splitPlaced = true;
            }
            catch (Exception)
            {
                // stays in the designer positions; the next resize tries again
            }
        }

        /// <summary>
        /// True once PlaceSplitters has applied its defaults; it is never reset.
        /// </summary>
        private bool splitPlaced;

        // ---------- the QC file list ----------
        // every QC.csv and QC_*.csv under the parent folder, sorted by path
        public void RefreshQcFileList()
        {
            // The path under the current selection is remembered by text, so the selection
            // survives the refill when that file still exists.
            string ampInfo = this.ParentFolder;
            string keep = (this.qcFileIndex >= 0 && this.qcFileIndex < this.qcFilePaths.Length) ? this.qcFilePaths[this.qcFileIndex] : "";
            System.Collections.Generic.List<string> found = new System.Collections.Generic.List<string>();
            // A missing folder gives an empty list.
            if (Directory.Exists(ampInfo))
            {
                // An error while enumerating, such as a subfolder that cannot be read, is
                // swallowed. The paths found before it stay in the list.
                try
                {
                    foreach (string path in Directory.EnumerateFiles(ampInfo, "QC.csv", SearchOption.AllDirectories))
                    {
                        found.Add(path);
                    }
                    foreach (string path in Directory.EnumerateFiles(ampInfo, "QC_*.csv", SearchOption.AllDirectories))
                    {
                        found.Add(path);
                    }
                }
                catch (Exception)
                {
                }
            }
            // An ordinal, case-insensitive sort, so files in the same folder sit together and
            // QC.csv and QC_*.csv interleave by path.
            found.Sort(StringComparer.OrdinalIgnoreCase);
            this.qcFilePaths = found.ToArray();

            // The flag and BeginUpdate cover the clear and the reselect, so the resulting
            // selection changes raise no QcFileSelected.
            this.fillingQcFileList = true;
            this.qcFileListBox.BeginUpdate();
            try
            {
                this.qcFileListBox.Items.Clear();
                for (int index = 0; index < this.qcFilePaths.Length; index = index + 1)
                {
                    this.qcFileListBox.Items.Add(QcFileDisplay(ampInfo, this.qcFilePaths[index]));
                }
                // The index is reset, then set again only if the remembered path is still listed;
                // otherwise nothing is selected.
                this.qcFileIndex = -1;
                if (keep.Length > 0) { this.SelectQcFile(keep); }
            }
            finally
            {
                this.qcFileListBox.EndUpdate();
                this.fillingQcFileList = false;
            }
        }

        private static string QcFileDisplay(string root, string path)
        {
            // Example: with root C:\Amp, C:\Amp\X\QC.csv shows as X\QC.csv. A path with nothing
            // after the root, or not under it, shows in full.
            if (path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                string rest = path.Substring(root.Length).TrimStart('\\');
                if (rest.Length > 0) { return rest; }
            }
            return path;
        }

        public string SelectedQcFilePath
        {
            get
            {
                // Returns an empty string, not null, when nothing is selected.
                if (this.qcFilePaths == null || this.qcFileListBox == null) { return ""; }
                int index = this.qcFileListBox.SelectedIndex;
                if (index < 0 || index >= this.qcFilePaths.Length) { return ""; }
                return this.qcFilePaths[index];
            }
        }

        private void SelectQcFile(string path)
        {
            for (int index = 0; index < this.qcFilePaths.Length; index = index + 1)
            {
                // Matches case-insensitively. An unknown path leaves the selection and qcFileIndex
                // unchanged.
                if (!string.Equals(this.qcFilePaths[index], path, StringComparison.OrdinalIgnoreCase)) { continue; }
                // The index is recorded before the list moves, so the SelectedIndexChanged handler
                // sees the same index and stays quiet.
                this.qcFileIndex = index;
                this.qcFileListBox.SelectedIndex = index;
                return;
            }
        }

        private void QcFileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Refills and running QC both suppress the event; a pick made while busy is not
            // reported later.
            if (this.fillingQcFileList || this.qcBusy) { return; }
            int index = this.qcFileListBox.SelectedIndex;
            if (index < 0 || index >= this.qcFilePaths.Length) { return; }
            // Selecting the row that is already current raises nothing.
            if (index == this.qcFileIndex) { return; }
            this.qcFileIndex = index;
            if (this.QcFileSelected != null) { this.QcFileSelected(this.qcFilePaths[index]); }
        }

        // Fires with the path when the operator picks a different file.
        public event Action<string> QcFileSelected;

        public void StartQcClock()
        {
            // From another thread the call is posted and returns at once, before the clock has
            // started.
            if (this.InvokeRequired) { this.BeginInvoke((Action)(this.StartQcClock)); return; }
            // Starting a run also cancels any wait still pending.
            this.qcClockStartUtc = DateTime.UtcNow;
            this.qcWaitEndsUtc = DateTime.MinValue;
            this.qcClockRunning = true;
            this.qcClockTimer.Start();
            this.ShowQcClock();
        }

        public void StopQcClock()
        {
            if (this.InvokeRequired) { this.BeginInvoke((Action)(this.StopQcClock)); return; }
            // Records the elapsed time only if a run was actually timing.
            if (this.qcClockRunning && this.qcClockStartUtc > DateTime.MinValue) { this.qcClockShown = DateTime.UtcNow - this.qcClockStartUtc; }
            this.qcClockRunning = false;
            this.qcWaitEndsUtc = DateTime.MinValue;
            this.ShowQcClock();
        }

        public void BeginQcWait(int milliseconds)
        {
            if (this.InvokeRequired) { this.BeginInvoke((Action)(() => this.BeginQcWait(milliseconds))); return; }
            // Negative waits count as 0, and a zero wait ends at once, so the clock shows no
            // countdown. Example: 30000 counts down from 00:30.
            if (milliseconds < 0) { milliseconds = 0; }
            this.qcWaitEndsUtc = DateTime.UtcNow.AddMilliseconds(milliseconds);
            this.ShowQcClock();
        }

        public void EndQcWait()
        {
            if (this.InvokeRequired) { this.BeginInvoke((Action)(this.EndQcWait)); return; }
            // Clears the wait so the clock goes back to run time or the time of day.
            this.qcWaitEndsUtc = DateTime.MinValue;
            this.ShowQcClock();
        }

        public void HoldQcWait(int milliseconds)
        {
            if (this.InvokeRequired) { this.BeginInvoke((Action)(() => this.HoldQcWait(milliseconds))); return; }
            // no wait running: nothing to hold
            if (this.qcWaitEndsUtc == DateTime.MinValue) { return; }
            // Pushes the end of the wait later by the given amount, for example to cover a pause;
            // a negative amount brings it sooner.
            this.qcWaitEndsUtc = this.qcWaitEndsUtc.AddMilliseconds(milliseconds);
        }

        private void QcClockTimer_Tick(object sender, EventArgs eventArgs)
        {
            this.ShowQcClock();
        }

        private void ShowQcClock()
        {
            if (this.labelQcClock == null) { return; }
            // A running wait takes precedence and shows the time left in gold. Otherwise a running
            // QC shows the elapsed time in lime, and an idle clock shows the time of day.
            bool waiting = this.qcWaitEndsUtc > DateTime.UtcNow;
            TimeSpan shown = this.qcClockShown;
            if (waiting) { shown = this.qcWaitEndsUtc - DateTime.UtcNow; }
            else if (this.qcClockRunning && this.qcClockStartUtc > DateTime.MinValue) { shown = DateTime.UtcNow - this.qcClockStartUtc; }
            Color wantedColor = waiting ? Color.Gold : Color.Lime;
            // The colour and text are assigned only when they change, so the five ticks a second
            // do not repaint an unchanged label.
            if (this.labelQcClock.ForeColor != wantedColor) { this.labelQcClock.ForeColor = wantedColor; }
            string wanted = waiting || this.qcClockRunning ? FormatQcClock(shown) : DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            if (this.labelQcClock.Text != wanted) { this.labelQcClock.Text = wanted; }
            // The date is refreshed on every clock update, so it rolls over at midnight without
            // its own timer.
            this.ShowQcDate();
        }

        private void ShowQcDate()
        {
            if (this.labelQcDate == null) { return; }
            string wanted = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (this.labelQcDate.Text == wanted) { return; }
            this.labelQcDate.Text = wanted;
        }

        private static string FormatQcClock(TimeSpan span)
        {
            // Negative spans show 00:00. Minutes do not wrap at 60: 3725 seconds shows as 62:05,
            // and more than 99 minutes shows three digits.
            if (span.TotalSeconds < 0) { span = TimeSpan.Zero; }
            int minutes = (int)span.TotalSeconds;
            minutes = minutes / 60;
            int seconds = (int)span.TotalSeconds;
            seconds = seconds % 60;
            return minutes.ToString("00", CultureInfo.InvariantCulture) + ":" + seconds.ToString("00", CultureInfo.InvariantCulture);
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        // ---------- designer ----------
        private System.ComponentModel.IContainer components = null;
        private Label labelParentFolder;
        private TextBox parentFolderBox;
        private Label labelSerial;
        private TextBox ampSerialBox;
        private Label labelModel;
        private TextBox ampModelBox;
        private Label labelPcb;
        private TextBox pcb300367Box;
        private Label labelHeaderController;
        private Label labelHeaderBridge;
        private Label labelHeaderRf;
        private Label labelModule1;
        private TextBox controllerBox1;
        private TextBox bridgeBox1;
        private TextBox rfOutBox1;
        private Label labelModule2;
        private TextBox controllerBox2;
        private TextBox bridgeBox2;
        private TextBox rfOutBox2;
        private Label labelModule3;
        private TextBox controllerBox3;
        private TextBox bridgeBox3;
        private TextBox rfOutBox3;
        private Label labelFirmware;
        private Label labelSc01;
        private TextBox sc01VersionBox;
        private Label labelFirmwareModule1;
        private TextBox module1VersionBox;
        private Label labelFirmwareModule2;
        private TextBox module2VersionBox;
        private Label labelFirmwareModule3;
        private TextBox module3VersionBox;
        private Label labelInstalled;
        private NumericUpDown installedChannelsBox;
        private Label labelFullOnCurrent;
        private TextBox fullOnCurrentBox;
        private NumericUpDown enabledChannelsBox;
        private Button buttonRunQc;
        private Button liveChannel0;
        private Button liveChannel1;
        private Button liveChannel2;
        private Button liveChannel3;
        private Button liveChannel4;
        private Button liveChannel5;
        private DataGridView channelGrid;
        private RichTextBox statusBox;
        private QcChartPanel qcChartPanel;
        private Button btnCancelQC;
        private Label label1;
        private Label label2;
        private Label labelMa20;
        private Label labelMa20Min;
        private NumericUpDown ma20MinBox;
        private Label labelMa20Max;
        private NumericUpDown ma20MaxBox;
        private ListBox qcFileListBox;
        private Button buttonPause;
        private Label labelLoadedQcTime;
        private TextBox loadedQcTimeBox;

        /// <summary>
        /// The clock timer is not in components, so it is disposed separately here, which stops its
        /// ticks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing && (this.qcClockTimer != null))
            {
                this.qcClockTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls at fixed designer positions. DockQcLayout later moves most of them
        /// into the split layout, and FitTableToColumns corrects the table width.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutRoot = new TableLayoutPanel();
            this.labelParentFolder = new Label();
            this.parentFolderBox = new TextBox();
            this.labelSerial = new Label();
            this.ampSerialBox = new TextBox();
            this.labelModel = new Label();
            this.ampModelBox = new TextBox();
            this.labelPcb = new Label();
            this.pcb300367Box = new TextBox();
            this.labelFirmware = new Label();
            this.labelHeaderController = new Label();
            this.labelHeaderBridge = new Label();
            this.labelHeaderRf = new Label();
            this.labelModule1 = new Label();
            this.module1VersionBox = new TextBox();
            this.controllerBox1 = new TextBox();
            this.bridgeBox1 = new TextBox();
            this.rfOutBox1 = new TextBox();
            this.labelModule2 = new Label();
            this.module2VersionBox = new TextBox();
            this.controllerBox2 = new TextBox();
            this.bridgeBox2 = new TextBox();
            this.rfOutBox2 = new TextBox();
            this.labelModule3 = new Label();
            this.module3VersionBox = new TextBox();
            this.controllerBox3 = new TextBox();
            this.bridgeBox3 = new TextBox();
            this.rfOutBox3 = new TextBox();
            this.labelSc01 = new Label();
            this.sc01VersionBox = new TextBox();
            this.labelInstalled = new Label();
            this.installedChannelsBox = new NumericUpDown();
            this.enabledChannelsBox = new NumericUpDown();
            this.labelFirmwareModule1 = new Label();
            this.labelFirmwareModule2 = new Label();
            this.labelFirmwareModule3 = new Label();
            this.labelFullOnCurrent = new Label();
            this.fullOnCurrentBox = new TextBox();
            this.buttonRunQc = new Button();
            this.liveChannel0 = new Button();
            this.liveChannel1 = new Button();
            this.liveChannel2 = new Button();
            this.liveChannel3 = new Button();
            this.liveChannel4 = new Button();
            this.liveChannel5 = new Button();
            this.channelGrid = new DataGridView();
            this.statusBox = new RichTextBox();
            this.qcChartPanel = new QcChartPanel();
            this.btnCancelQC = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.labelMa20 = new Label();
            this.labelMa20Min = new Label();
            this.ma20MinBox = new NumericUpDown();
            this.labelMa20Max = new Label();
            this.ma20MaxBox = new NumericUpDown();
            this.qcFileListBox = new ListBox();
            this.buttonPause = new Button();
            this.labelLoadedQcTime = new Label();
            this.loadedQcTimeBox = new TextBox();
            this.layoutRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.installedChannelsBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enabledChannelsBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ma20MinBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ma20MaxBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelGrid)).BeginInit();
            this.SuspendLayout();
            //
            // layoutRoot
            //
            this.layoutRoot.BackColor = Color.Black;
            this.layoutRoot.ColumnCount = 5;
            this.layoutRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            this.layoutRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.layoutRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.layoutRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.layoutRoot.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            this.layoutRoot.Controls.Add(this.label1, 1, 16);
            this.layoutRoot.Controls.Add(this.labelSerial, 0, 1);
            this.layoutRoot.Controls.Add(this.labelModel, 0, 2);
            this.layoutRoot.Controls.Add(this.ampModelBox, 1, 2);
            this.layoutRoot.Controls.Add(this.pcb300367Box, 4, 9);
            this.layoutRoot.Controls.Add(this.labelFirmware, 1, 5);
            this.layoutRoot.Controls.Add(this.labelPcb, 3, 9);
            this.layoutRoot.Controls.Add(this.labelHeaderController, 2, 5);
            this.layoutRoot.Controls.Add(this.labelHeaderBridge, 3, 5);
            this.layoutRoot.Controls.Add(this.labelHeaderRf, 4, 5);
            this.layoutRoot.Controls.Add(this.labelModule1, 0, 6);
            this.layoutRoot.Controls.Add(this.module1VersionBox, 1, 6);
            this.layoutRoot.Controls.Add(this.controllerBox1, 2, 6);
            this.layoutRoot.Controls.Add(this.bridgeBox1, 3, 6);
            this.layoutRoot.Controls.Add(this.rfOutBox1, 4, 6);
            this.layoutRoot.Controls.Add(this.labelModule2, 0, 7);
            this.layoutRoot.Controls.Add(this.module2VersionBox, 1, 7);
            this.layoutRoot.Controls.Add(this.controllerBox2, 2, 7);
            this.layoutRoot.Controls.Add(this.bridgeBox2, 3, 7);
            this.layoutRoot.Controls.Add(this.rfOutBox2, 4, 7);
            this.layoutRoot.Controls.Add(this.labelModule3, 0, 8);
            this.layoutRoot.Controls.Add(this.module3VersionBox, 1, 8);
            this.layoutRoot.Controls.Add(this.controllerBox3, 2, 8);
            this.layoutRoot.Controls.Add(this.bridgeBox3, 3, 8);
            this.layoutRoot.Controls.Add(this.rfOutBox3, 4, 8);
            this.layoutRoot.Controls.Add(this.labelSc01, 0, 9);
            this.layoutRoot.Controls.Add(this.sc01VersionBox, 1, 9);
            this.layoutRoot.Controls.Add(this.ampSerialBox, 1, 1);
            this.layoutRoot.Controls.Add(this.labelInstalled, 0, 16);
            this.layoutRoot.Controls.Add(this.enabledChannelsBox, 4, 16);
            this.layoutRoot.Controls.Add(this.installedChannelsBox, 2, 16);
            this.layoutRoot.Controls.Add(this.label2, 3, 16);
            this.layoutRoot.Controls.Add(this.labelMa20, 0, 17);
            this.layoutRoot.Controls.Add(this.labelMa20Min, 1, 17);
            this.layoutRoot.Controls.Add(this.ma20MinBox, 2, 17);
            this.layoutRoot.Controls.Add(this.labelMa20Max, 3, 17);
            this.layoutRoot.Controls.Add(this.ma20MaxBox, 4, 17);
            this.layoutRoot.Location = new Point(18, 56);
            this.layoutRoot.Name = "layoutRoot";
            this.layoutRoot.Padding = new Padding(8);
            this.layoutRoot.RowCount = 18;
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.RowStyles.Add(new RowStyle());
            this.layoutRoot.Size = new Size(450, 392);
            this.layoutRoot.TabIndex = 0;
            //
            // labelParentFolder
            //
            this.labelParentFolder.AutoSize = true;
            this.labelParentFolder.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelParentFolder.ForeColor = Color.Cyan;
            this.labelParentFolder.Location = new Point(29, 516);
            this.labelParentFolder.Name = "labelParentFolder";
            this.labelParentFolder.Size = new Size(132, 30);
            this.labelParentFolder.TabIndex = 39;
            this.labelParentFolder.Text = "Parent folder";
            //
            // parentFolderBox
            //
            this.parentFolderBox.BackColor = Color.FromArgb(30, 30, 30);
            this.parentFolderBox.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.parentFolderBox.ForeColor = Color.White;
            this.parentFolderBox.Location = new Point(179, 517);
            this.parentFolderBox.Name = "parentFolderBox";
            this.parentFolderBox.Size = new Size(284, 29);
            this.parentFolderBox.TabIndex = 40;
            this.parentFolderBox.DoubleClick += new EventHandler(this.parentFolderBox_DoubleClick);
            this.parentFolderBox.Leave += new EventHandler(this.parentFolderBox_Leave);
            //
            // labelSerial
            //
            this.labelSerial.AutoSize = true;
            this.labelSerial.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelSerial.ForeColor = Color.Cyan;
            this.labelSerial.Location = new Point(11, 8);
            this.labelSerial.Name = "labelSerial";
            this.labelSerial.Size = new Size(81, 30);
            this.labelSerial.TabIndex = 1;
            this.labelSerial.Text = "Serial #";
            //
            // ampSerialBox
            //
            this.ampSerialBox.BackColor = Color.FromArgb(30, 30, 30);
            this.layoutRoot.SetColumnSpan(this.ampSerialBox, 4);
            this.ampSerialBox.Dock = DockStyle.Fill;
            this.ampSerialBox.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ampSerialBox.ForeColor = Color.White;
            this.ampSerialBox.Location = new Point(161, 11);
            this.ampSerialBox.Name = "ampSerialBox";
            this.ampSerialBox.Size = new Size(284, 35);
            this.ampSerialBox.TabIndex = 2;
            //
            // labelModel
            //
            this.labelModel.AutoSize = true;
            this.labelModel.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelModel.ForeColor = Color.Cyan;
            this.labelModel.Location = new Point(11, 49);
            this.labelModel.Name = "labelModel";
            this.labelModel.Size = new Size(90, 30);
            this.labelModel.TabIndex = 3;
            this.labelModel.Text = "Model #";
            //
            // ampModelBox
            //
            this.ampModelBox.BackColor = Color.FromArgb(30, 30, 30);
            this.layoutRoot.SetColumnSpan(this.ampModelBox, 4);
            this.ampModelBox.Dock = DockStyle.Fill;
            this.ampModelBox.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ampModelBox.ForeColor = Color.White;
            this.ampModelBox.Location = new Point(161, 52);
            this.ampModelBox.Name = "ampModelBox";
            this.ampModelBox.Size = new Size(284, 35);
            this.ampModelBox.TabIndex = 4;
            //
            // labelPcb
            //
            this.labelPcb.AutoSize = true;
            this.labelPcb.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelPcb.ForeColor = Color.Cyan;
            this.labelPcb.Location = new Point(311, 249);
            this.labelPcb.Name = "labelPcb";
            this.labelPcb.Size = new Size(64, 42);
            this.labelPcb.TabIndex = 5;
            this.labelPcb.Text = "300367\r\nI/O";
            //
            // pcb300367Box
            //
            this.pcb300367Box.BackColor = Color.FromArgb(30, 30, 30);
            this.pcb300367Box.Dock = DockStyle.Fill;
            this.pcb300367Box.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.pcb300367Box.ForeColor = Color.White;
            this.pcb300367Box.Location = new Point(381, 252);
            this.pcb300367Box.Name = "pcb300367Box";
            this.pcb300367Box.Size = new Size(64, 35);
            this.pcb300367Box.TabIndex = 6;
            //
            // labelFirmware
            //
            this.labelFirmware.Dock = DockStyle.Fill;
            this.labelFirmware.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelFirmware.ForeColor = Color.Cyan;
            this.labelFirmware.Location = new Point(161, 90);
            this.labelFirmware.Name = "labelFirmware";
            this.labelFirmware.Size = new Size(74, 36);
            this.labelFirmware.TabIndex = 23;
            this.labelFirmware.Text = "FW";
            this.labelFirmware.TextAlign = ContentAlignment.BottomLeft;
            //
            // labelHeaderController
            //
            this.labelHeaderController.Dock = DockStyle.Fill;
            this.labelHeaderController.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderController.ForeColor = Color.Cyan;
            this.labelHeaderController.Location = new Point(241, 90);
            this.labelHeaderController.Name = "labelHeaderController";
            this.labelHeaderController.Size = new Size(64, 36);
            this.labelHeaderController.TabIndex = 8;
            this.labelHeaderController.Text = "102956\r\nMain";
            this.labelHeaderController.TextAlign = ContentAlignment.BottomLeft;
            this.labelHeaderController.Click += new EventHandler(this.labelHeaderController_Click);
            //
            // labelHeaderBridge
            //
            this.labelHeaderBridge.Dock = DockStyle.Fill;
            this.labelHeaderBridge.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderBridge.ForeColor = Color.Cyan;
            this.labelHeaderBridge.Location = new Point(311, 90);
            this.labelHeaderBridge.Name = "labelHeaderBridge";
            this.labelHeaderBridge.Size = new Size(64, 36);
            this.labelHeaderBridge.TabIndex = 9;
            this.labelHeaderBridge.Text = "100046\r\nbridge";
            this.labelHeaderBridge.TextAlign = ContentAlignment.BottomLeft;
            //
            // labelHeaderRf
            //
            this.labelHeaderRf.Dock = DockStyle.Fill;
            this.labelHeaderRf.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelHeaderRf.ForeColor = Color.Cyan;
            this.labelHeaderRf.Location = new Point(381, 90);
            this.labelHeaderRf.Name = "labelHeaderRf";
            this.labelHeaderRf.Size = new Size(64, 36);
            this.labelHeaderRf.TabIndex = 10;
            this.labelHeaderRf.Text = "104067\r\nRF output";
            this.labelHeaderRf.TextAlign = ContentAlignment.BottomLeft;
            //
            // labelModule1
            //
            this.labelModule1.AutoSize = true;
            this.labelModule1.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelModule1.ForeColor = Color.Cyan;
            this.labelModule1.Location = new Point(11, 126);
            this.labelModule1.Name = "labelModule1";
            this.labelModule1.Size = new Size(101, 30);
            this.labelModule1.TabIndex = 11;
            this.labelModule1.Text = "Module 1";
            //
            // module1VersionBox
            //
            this.module1VersionBox.BackColor = Color.FromArgb(30, 30, 30);
            this.module1VersionBox.Dock = DockStyle.Fill;
            this.module1VersionBox.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.module1VersionBox.ForeColor = Color.White;
            this.module1VersionBox.Location = new Point(161, 129);
            this.module1VersionBox.Name = "module1VersionBox";
            this.module1VersionBox.Size = new Size(74, 33);
            this.module1VersionBox.TabIndex = 27;
            this.module1VersionBox.Text = "----";
            //
            // controllerBox1
            //
            this.controllerBox1.BackColor = Color.FromArgb(30, 30, 30);
            this.controllerBox1.Dock = DockStyle.Fill;
            this.controllerBox1.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.controllerBox1.ForeColor = Color.White;
            this.controllerBox1.Location = new Point(241, 129);
            this.controllerBox1.Name = "controllerBox1";
            this.controllerBox1.Size = new Size(64, 35);
            this.controllerBox1.TabIndex = 12;
            //
            // bridgeBox1
            //
            this.bridgeBox1.BackColor = Color.FromArgb(30, 30, 30);
            this.bridgeBox1.Dock = DockStyle.Fill;
            this.bridgeBox1.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bridgeBox1.ForeColor = Color.White;
            this.bridgeBox1.Location = new Point(311, 129);
            this.bridgeBox1.Name = "bridgeBox1";
            this.bridgeBox1.Size = new Size(64, 35);
            this.bridgeBox1.TabIndex = 13;
            //
            // rfOutBox1
            //
            this.rfOutBox1.BackColor = Color.FromArgb(30, 30, 30);
            this.rfOutBox1.Dock = DockStyle.Fill;
            this.rfOutBox1.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rfOutBox1.ForeColor = Color.White;
            this.rfOutBox1.Location = new Point(381, 129);
            this.rfOutBox1.Name = "rfOutBox1";
            this.rfOutBox1.Size = new Size(64, 35);
            this.rfOutBox1.TabIndex = 14;
            //
            // labelModule2
            //
            this.labelModule2.AutoSize = true;
            this.labelModule2.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelModule2.ForeColor = Color.Cyan;
            this.labelModule2.Location = new Point(11, 167);
            this.labelModule2.Name = "labelModule2";
            this.labelModule2.Size = new Size(101, 30);
            this.labelModule2.TabIndex = 15;
            this.labelModule2.Text = "Module 2";
            //
            // module2VersionBox
            //
            this.module2VersionBox.BackColor = Color.FromArgb(30, 30, 30);
            this.module2VersionBox.Dock = DockStyle.Fill;
            this.module2VersionBox.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.module2VersionBox.ForeColor = Color.White;
            this.module2VersionBox.Location = new Point(161, 170);
            this.module2VersionBox.Name = "module2VersionBox";
            this.module2VersionBox.Size = new Size(74, 33);
            this.module2VersionBox.TabIndex = 29;
            this.module2VersionBox.Text = "----";
            //
            // controllerBox2
            //
            this.controllerBox2.BackColor = Color.FromArgb(30, 30, 30);
            this.controllerBox2.Dock = DockStyle.Fill;
            this.controllerBox2.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.controllerBox2.ForeColor = Color.White;
            this.controllerBox2.Location = new Point(241, 170);
            this.controllerBox2.Name = "controllerBox2";
            this.controllerBox2.Size = new Size(64, 35);
            this.controllerBox2.TabIndex = 16;
            //
            // bridgeBox2
            //
            this.bridgeBox2.BackColor = Color.FromArgb(30, 30, 30);
            this.bridgeBox2.Dock = DockStyle.Fill;
            this.bridgeBox2.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bridgeBox2.ForeColor = Color.White;
            this.bridgeBox2.Location = new Point(311, 170);
            this.bridgeBox2.Name = "bridgeBox2";
            this.bridgeBox2.Size = new Size(64, 35);
            this.bridgeBox2.TabIndex = 17;
            //
            // rfOutBox2
            //
            this.rfOutBox2.BackColor = Color.FromArgb(30, 30, 30);
            this.rfOutBox2.Dock = DockStyle.Fill;
            this.rfOutBox2.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rfOutBox2.ForeColor = Color.White;
            this.rfOutBox2.Location = new Point(381, 170);
            this.rfOutBox2.Name = "rfOutBox2";
            this.rfOutBox2.Size = new Size(64, 35);
            this.rfOutBox2.TabIndex = 18;
            //
            // labelModule3
            //
            this.labelModule3.AutoSize = true;
            this.labelModule3.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelModule3.ForeColor = Color.Cyan;
            this.labelModule3.Location = new Point(11, 208);
            this.labelModule3.Name = "labelModule3";
            this.labelModule3.Size = new Size(101, 30);
            this.labelModule3.TabIndex = 19;
            this.labelModule3.Text = "Module 3";
            //
            // module3VersionBox
            //
            this.module3VersionBox.BackColor = Color.FromArgb(30, 30, 30);
            this.module3VersionBox.Dock = DockStyle.Fill;
            this.module3VersionBox.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.module3VersionBox.ForeColor = Color.White;
            this.module3VersionBox.Location = new Point(161, 211);
            this.module3VersionBox.Name = "module3VersionBox";
            this.module3VersionBox.Size = new Size(74, 33);
            this.module3VersionBox.TabIndex = 31;
            this.module3VersionBox.Text = "----";
            //
            // controllerBox3
            //
            this.controllerBox3.BackColor = Color.FromArgb(30, 30, 30);
            this.controllerBox3.Dock = DockStyle.Fill;
            this.controllerBox3.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.controllerBox3.ForeColor = Color.White;
            this.controllerBox3.Location = new Point(241, 211);
            this.controllerBox3.Name = "controllerBox3";
            this.controllerBox3.Size = new Size(64, 35);
            this.controllerBox3.TabIndex = 20;
            //
            // bridgeBox3
            //
            this.bridgeBox3.BackColor = Color.FromArgb(30, 30, 30);
            this.bridgeBox3.Dock = DockStyle.Fill;
            this.bridgeBox3.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.bridgeBox3.ForeColor = Color.White;
            this.bridgeBox3.Location = new Point(311, 211);
            this.bridgeBox3.Name = "bridgeBox3";
            this.bridgeBox3.Size = new Size(64, 35);
            this.bridgeBox3.TabIndex = 21;
            //
            // rfOutBox3
            //
            this.rfOutBox3.BackColor = Color.FromArgb(30, 30, 30);
            this.rfOutBox3.Dock = DockStyle.Fill;
            this.rfOutBox3.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rfOutBox3.ForeColor = Color.White;
            this.rfOutBox3.Location = new Point(381, 211);
            this.rfOutBox3.Name = "rfOutBox3";
            this.rfOutBox3.Size = new Size(64, 35);
            this.rfOutBox3.TabIndex = 22;
            //
            // labelSc01
            //
            this.labelSc01.AutoSize = true;
            this.labelSc01.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelSc01.ForeColor = Color.Cyan;
            this.labelSc01.Location = new Point(11, 249);
            this.labelSc01.Name = "labelSc01";
            this.labelSc01.Size = new Size(59, 30);
            this.labelSc01.TabIndex = 24;
            this.labelSc01.Text = "SC01";
            //
            // sc01VersionBox
            //
            this.sc01VersionBox.BackColor = Color.FromArgb(30, 30, 30);
            this.sc01VersionBox.Dock = DockStyle.Fill;
            this.sc01VersionBox.Font = new Font("Segoe UI", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.sc01VersionBox.ForeColor = Color.White;
            this.sc01VersionBox.Location = new Point(161, 252);
            this.sc01VersionBox.Name = "sc01VersionBox";
            this.sc01VersionBox.Size = new Size(74, 33);
            this.sc01VersionBox.TabIndex = 25;
            this.sc01VersionBox.Text = "----";
            //
            // labelInstalled
            //
            this.labelInstalled.AutoSize = true;
            this.labelInstalled.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelInstalled.ForeColor = Color.Cyan;
            this.labelInstalled.Location = new Point(11, 291);
            this.labelInstalled.Name = "labelInstalled";
            this.labelInstalled.Size = new Size(110, 30);
            this.labelInstalled.TabIndex = 32;
            this.labelInstalled.Text = "#Channels";
            //
            // installedChannelsBox
            //
            this.installedChannelsBox.BackColor = Color.FromArgb(30, 30, 30);
            this.installedChannelsBox.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.installedChannelsBox.ForeColor = Color.White;
            this.installedChannelsBox.Location = new Point(241, 294);
            this.installedChannelsBox.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            this.installedChannelsBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.installedChannelsBox.Name = "installedChannelsBox";
            this.installedChannelsBox.Size = new Size(64, 35);
            this.installedChannelsBox.TabIndex = 33;
            this.installedChannelsBox.Value = new decimal(new int[] { 6, 0, 0, 0 });
            //
            // enabledChannelsBox
            //
            this.enabledChannelsBox.BackColor = Color.FromArgb(30, 30, 30);
            this.enabledChannelsBox.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.enabledChannelsBox.ForeColor = Color.White;
            this.enabledChannelsBox.Location = new Point(381, 294);
            this.enabledChannelsBox.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            this.enabledChannelsBox.Name = "enabledChannelsBox";
            this.enabledChannelsBox.Size = new Size(64, 35);
            this.enabledChannelsBox.TabIndex = 35;
            this.enabledChannelsBox.Value = new decimal(new int[] { 6, 0, 0, 0 });
            //
            // labelMa20
            //
            this.labelMa20.AutoSize = true;
            this.labelMa20.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelMa20.ForeColor = Color.Cyan;
            this.labelMa20.Location = new Point(11, 332);
            this.labelMa20.Name = "labelMa20";
            this.labelMa20.Size = new Size(72, 30);
            this.labelMa20.TabIndex = 52;
            this.labelMa20.Text = "20 mA";
            //
            // labelMa20Min
            //
            this.labelMa20Min.AutoSize = true;
            this.labelMa20Min.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelMa20Min.ForeColor = Color.Cyan;
            this.labelMa20Min.Location = new Point(161, 336);
            this.labelMa20Min.Name = "labelMa20Min";
            this.labelMa20Min.Size = new Size(36, 21);
            this.labelMa20Min.TabIndex = 53;
            this.labelMa20Min.Text = "Min";
            //
            // ma20MinBox
            //
            this.ma20MinBox.BackColor = Color.FromArgb(30, 30, 30);
            this.ma20MinBox.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ma20MinBox.ForeColor = Color.White;
            this.ma20MinBox.Location = new Point(241, 332);
            this.ma20MinBox.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.ma20MinBox.Name = "ma20MinBox";
            this.ma20MinBox.Size = new Size(64, 29);
            this.ma20MinBox.TabIndex = 54;
            this.ma20MinBox.Value = new decimal(new int[] { 4100, 0, 0, 0 });
            this.ma20MinBox.Leave += new EventHandler(this.ma20MinBox_Leave);
            //
            // labelMa20Max
            //
            this.labelMa20Max.AutoSize = true;
            this.labelMa20Max.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelMa20Max.ForeColor = Color.Cyan;
            this.labelMa20Max.Location = new Point(311, 336);
            this.labelMa20Max.Name = "labelMa20Max";
            this.labelMa20Max.Size = new Size(39, 21);
            this.labelMa20Max.TabIndex = 55;
            this.labelMa20Max.Text = "Max";
            //
            // ma20MaxBox
            //
            this.ma20MaxBox.BackColor = Color.FromArgb(30, 30, 30);
            this.ma20MaxBox.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ma20MaxBox.ForeColor = Color.White;
            this.ma20MaxBox.Location = new Point(381, 332);
            this.ma20MaxBox.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.ma20MaxBox.Name = "ma20MaxBox";
            this.ma20MaxBox.Size = new Size(64, 29);
            this.ma20MaxBox.TabIndex = 56;
            this.ma20MaxBox.Value = new decimal(new int[] { 4800, 0, 0, 0 });
            this.ma20MaxBox.Leave += new EventHandler(this.ma20MaxBox_Leave);
            //
            // labelFirmwareModule1
            //
            this.labelFirmwareModule1.AutoSize = true;
            this.labelFirmwareModule1.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelFirmwareModule1.ForeColor = Color.Cyan;
            this.labelFirmwareModule1.Location = new Point(11, 356);
            this.labelFirmwareModule1.Name = "labelFirmwareModule1";
            this.labelFirmwareModule1.Size = new Size(101, 30);
            this.labelFirmwareModule1.TabIndex = 26;
            this.labelFirmwareModule1.Text = "Module 1";
            //
            // labelFirmwareModule2
            //
            this.labelFirmwareModule2.AutoSize = true;
            this.labelFirmwareModule2.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelFirmwareModule2.ForeColor = Color.Cyan;
            this.labelFirmwareModule2.Location = new Point(11, 386);
            this.labelFirmwareModule2.Name = "labelFirmwareModule2";
            this.labelFirmwareModule2.Size = new Size(101, 30);
            this.labelFirmwareModule2.TabIndex = 28;
            this.labelFirmwareModule2.Text = "Module 2";
            //
            // labelFirmwareModule3
            //
            this.labelFirmwareModule3.AutoSize = true;
            this.labelFirmwareModule3.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelFirmwareModule3.ForeColor = Color.Cyan;
            this.labelFirmwareModule3.Location = new Point(11, 416);
            this.labelFirmwareModule3.Name = "labelFirmwareModule3";
            this.labelFirmwareModule3.Size = new Size(101, 30);
            this.labelFirmwareModule3.TabIndex = 30;
            this.labelFirmwareModule3.Text = "Module 3";
            //
            // labelFullOnCurrent
            //
            this.labelFullOnCurrent.AutoSize = true;
            this.labelFullOnCurrent.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelFullOnCurrent.ForeColor = Color.Cyan;
            this.labelFullOnCurrent.Location = new Point(11, 528);
            this.labelFullOnCurrent.Name = "labelFullOnCurrent";
            this.labelFullOnCurrent.Size = new Size(168, 30);
            this.labelFullOnCurrent.TabIndex = 48;
            this.labelFullOnCurrent.Text = "Full on current";
            //
            // fullOnCurrentBox
            //
            this.fullOnCurrentBox.BackColor = Color.FromArgb(30, 30, 30);
            this.fullOnCurrentBox.Dock = DockStyle.Fill;
            this.fullOnCurrentBox.Font = new Font("Segoe UI", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.fullOnCurrentBox.ForeColor = Color.Lime;
            this.fullOnCurrentBox.Location = new Point(231, 528);
            this.fullOnCurrentBox.Name = "fullOnCurrentBox";
            this.fullOnCurrentBox.Size = new Size(247, 35);
            this.fullOnCurrentBox.TabIndex = 49;
            this.fullOnCurrentBox.Text = "----";
            //
            // buttonRunQc
            //
            this.buttonRunQc.BackColor = Color.LimeGreen;
            this.buttonRunQc.Font = new Font("Segoe UI", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonRunQc.ForeColor = Color.Black;
            this.buttonRunQc.Location = new Point(18, 3);
            this.buttonRunQc.Name = "buttonRunQc";
            this.buttonRunQc.Size = new Size(130, 47);
            this.buttonRunQc.TabIndex = 36;
            this.buttonRunQc.Text = "Run QC";
            this.buttonRunQc.UseVisualStyleBackColor = false;
            this.buttonRunQc.Click += new EventHandler(this.buttonRunQc_Click);
            //
            // liveChannel0
            //
            this.liveChannel0.BackColor = Color.LightGray;
            this.liveChannel0.FlatStyle = FlatStyle.Flat;
            this.liveChannel0.Font = new Font("Segoe UI", 8F);
            this.liveChannel0.ForeColor = Color.Black;
            this.liveChannel0.Location = new Point(20, 454);
            this.liveChannel0.Name = "liveChannel0";
            this.liveChannel0.Size = new Size(20, 20);
            this.liveChannel0.TabIndex = 42;
            this.liveChannel0.Text = "0";
            this.liveChannel0.UseVisualStyleBackColor = false;
            //
            // liveChannel1
            //
            this.liveChannel1.BackColor = Color.LightGray;
            this.liveChannel1.FlatStyle = FlatStyle.Flat;
            this.liveChannel1.Font = new Font("Segoe UI", 8F);
            this.liveChannel1.ForeColor = Color.Black;
            this.liveChannel1.Location = new Point(44, 454);
            this.liveChannel1.Name = "liveChannel1";
            this.liveChannel1.Size = new Size(20, 20);
            this.liveChannel1.TabIndex = 43;
            this.liveChannel1.Text = "1";
            this.liveChannel1.UseVisualStyleBackColor = false;
            //
            // liveChannel2
            //
            this.liveChannel2.BackColor = Color.LightGray;
            this.liveChannel2.FlatStyle = FlatStyle.Flat;
            this.liveChannel2.Font = new Font("Segoe UI", 8F);
            this.liveChannel2.ForeColor = Color.Black;
            this.liveChannel2.Location = new Point(68, 454);
            this.liveChannel2.Name = "liveChannel2";
            this.liveChannel2.Size = new Size(20, 20);
            this.liveChannel2.TabIndex = 44;
            this.liveChannel2.Text = "2";
            this.liveChannel2.UseVisualStyleBackColor = false;
            //
            // liveChannel3
            //
            this.liveChannel3.BackColor = Color.LightGray;
            this.liveChannel3.FlatStyle = FlatStyle.Flat;
            this.liveChannel3.Font = new Font("Segoe UI", 8F);
            this.liveChannel3.ForeColor = Color.Black;
            this.liveChannel3.Location = new Point(94, 454);
            this.liveChannel3.Name = "liveChannel3";
            this.liveChannel3.Size = new Size(20, 20);
            this.liveChannel3.TabIndex = 45;
            this.liveChannel3.Text = "3";
            this.liveChannel3.UseVisualStyleBackColor = false;
            //
            // liveChannel4
            //
            this.liveChannel4.BackColor = Color.LightGray;
            this.liveChannel4.FlatStyle = FlatStyle.Flat;
            this.liveChannel4.Font = new Font("Segoe UI", 8F);
            this.liveChannel4.ForeColor = Color.Black;
            this.liveChannel4.Location = new Point(119, 454);
            this.liveChannel4.Name = "liveChannel4";
            this.liveChannel4.Size = new Size(20, 20);
            this.liveChannel4.TabIndex = 46;
            this.liveChannel4.Text = "4";
            this.liveChannel4.UseVisualStyleBackColor = false;
            //
            // liveChannel5
            //
            this.liveChannel5.BackColor = Color.LightGray;
            this.liveChannel5.FlatStyle = FlatStyle.Flat;
            this.liveChannel5.Font = new Font("Segoe UI", 8F);
            this.liveChannel5.ForeColor = Color.Black;
            this.liveChannel5.Location = new Point(145, 454);
            this.liveChannel5.Name = "liveChannel5";
            this.liveChannel5.Size = new Size(20, 20);
            this.liveChannel5.TabIndex = 47;
            this.liveChannel5.Text = "5";
            this.liveChannel5.UseVisualStyleBackColor = false;
            //
            // channelGrid
            //
            this.channelGrid.AllowUserToAddRows = false;
            this.channelGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.channelGrid.BackgroundColor = Color.Black;
            this.channelGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.channelGrid.Dock = DockStyle.Bottom;
            this.channelGrid.Location = new Point(0, 765);
            this.channelGrid.Name = "channelGrid";
            this.channelGrid.ReadOnly = true;
            this.channelGrid.RowHeadersWidth = 51;
            this.channelGrid.Size = new Size(1500, 180);
            this.channelGrid.TabIndex = 1;
            //
            // statusBox
            //
            this.statusBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.statusBox.BackColor = Color.FromArgb(20, 20, 20);
            this.statusBox.ForeColor = Color.Lime;
            this.statusBox.Location = new Point(678, 3);
            this.statusBox.Name = "statusBox";
            this.statusBox.ReadOnly = true;
            this.statusBox.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.statusBox.Size = new Size(282, 754);
            this.statusBox.TabIndex = 2;
            this.statusBox.Text = "";
            //
            // qcChartPanel
            //
            this.qcChartPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.qcChartPanel.BackColor = Color.Black;
            this.qcChartPanel.Location = new Point(973, 5);
            this.qcChartPanel.Name = "qcChartPanel";
            this.qcChartPanel.Size = new Size(524, 754);
            this.qcChartPanel.TabIndex = 43;
            //
            // btnCancelQC
            //
            this.btnCancelQC.BackColor = Color.Red;
            this.btnCancelQC.Font = new Font("Segoe UI", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancelQC.ForeColor = Color.Black;
            this.btnCancelQC.Location = new Point(335, 6);
            this.btnCancelQC.Name = "btnCancelQC";
            this.btnCancelQC.Size = new Size(128, 47);
            this.btnCancelQC.TabIndex = 38;
            this.btnCancelQC.Text = "CANCEL";
            this.btnCancelQC.UseVisualStyleBackColor = false;
            this.btnCancelQC.Click += new EventHandler(this.buttonCancelQc_Click);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.Cyan;
            this.label1.Location = new Point(161, 291);
            this.label1.Name = "label1";
            this.label1.Size = new Size(68, 21);
            this.label1.TabIndex = 48;
            this.label1.Text = "Installed";
            this.label1.Click += new EventHandler(this.label1_Click);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.Cyan;
            this.label2.Location = new Point(311, 291);
            this.label2.Name = "label2";
            this.label2.Size = new Size(55, 17);
            this.label2.TabIndex = 49;
            this.label2.Text = "Enabled";
            //
            // qcFileListBox
            //
            this.qcFileListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.qcFileListBox.BackColor = Color.FromArgb(20, 20, 20);
            this.qcFileListBox.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.qcFileListBox.ForeColor = Color.Lime;
            this.qcFileListBox.IntegralHeight = false;
            this.qcFileListBox.Location = new Point(34, 508);
            this.qcFileListBox.Name = "qcFileListBox";
            this.qcFileListBox.Size = new Size(429, 249);
            this.qcFileListBox.TabIndex = 48;
            //
            // buttonPause
            //
            this.buttonPause.BackColor = Color.Gold;
            this.buttonPause.Enabled = false;
            this.buttonPause.Font = new Font("Segoe UI", 16F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonPause.ForeColor = Color.Black;
            this.buttonPause.Location = new Point(154, 6);
            this.buttonPause.Name = "buttonPause";
            this.buttonPause.Size = new Size(140, 44);
            this.buttonPause.TabIndex = 49;
            this.buttonPause.Text = "Pause";
            this.buttonPause.UseVisualStyleBackColor = false;
            //
            // labelLoadedQcTime
            //
            this.labelLoadedQcTime.AutoSize = true;
            this.labelLoadedQcTime.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelLoadedQcTime.ForeColor = Color.Cyan;
            this.labelLoadedQcTime.Location = new Point(29, 481);
            this.labelLoadedQcTime.Name = "labelLoadedQcTime";
            this.labelLoadedQcTime.Size = new Size(72, 21);
            this.labelLoadedQcTime.TabIndex = 50;
            this.labelLoadedQcTime.Text = "QC time";
            //
            // loadedQcTimeBox
            //
            this.loadedQcTimeBox.BackColor = Color.FromArgb(30, 30, 30);
            this.loadedQcTimeBox.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.loadedQcTimeBox.ForeColor = Color.Lime;
            this.loadedQcTimeBox.Location = new Point(179, 477);
            this.loadedQcTimeBox.Name = "loadedQcTimeBox";
            this.loadedQcTimeBox.ReadOnly = true;
            this.loadedQcTimeBox.Size = new Size(284, 32);
            this.loadedQcTimeBox.TabIndex = 51;
            //
            // QcPanel
            //
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.buttonPause);
            this.Controls.Add(this.loadedQcTimeBox);
            this.Controls.Add(this.labelLoadedQcTime);
            this.Controls.Add(this.qcFileListBox);
            this.Controls.Add(this.parentFolderBox);
            this.Controls.Add(this.labelParentFolder);
            this.Controls.Add(this.liveChannel0);
            this.Controls.Add(this.liveChannel1);
            this.Controls.Add(this.liveChannel2);
            this.Controls.Add(this.liveChannel3);
            this.Controls.Add(this.liveChannel4);
            this.Controls.Add(this.liveChannel5);
            this.Controls.Add(this.btnCancelQC);
            this.Controls.Add(this.layoutRoot);
            this.Controls.Add(this.qcChartPanel);
            this.Controls.Add(this.statusBox);
            this.Controls.Add(this.channelGrid);
            this.Controls.Add(this.buttonRunQc);
            this.Font = new Font("Segoe UI", 10F);
            this.ForeColor = Color.Cyan;
            this.Name = "QcPanel";
            this.Size = new Size(1500, 945);
            this.layoutRoot.ResumeLayout(false);
            this.layoutRoot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.installedChannelsBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enabledChannelsBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ma20MinBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ma20MaxBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.channelGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
