/*
 * Runs the main window of an 800x480 controller screen. It builds four page views and an on-screen
 * keyboard, loads and saves a SOAP-serialized Settings object, and connects two device links.
 * SECS-I serial messages are logged and then answered from byte templates, after the device ID,
 * system bytes and checksum are written into them; some of them also become ASCII commands on the
 * simple serial port. Replies on that port are dispatched by their first character and parsed into
 * shared variable structures that the views show. Two one-second timers update the clock and CPU
 * temperature and count down pending requests.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using CALLANOR.Control;
using CALLANOR.Model;
using CALLANOR.View;
using CALLANOR.Utils;
using CALLANOR.UiCtrl;
using System.Collections.Generic;

namespace CALLANOR
{
    public class MainForm : Form
    {
        /// <summary>
        /// Default file name for the configuration. The methods shown here use the path from
        /// BratetecPiSettingsFilePath instead.
        /// </summary>
        public static string ConfigFilePath="mgasonic.xml";
        public static bool LeaveSerialPortsClosed = false;
        public bool HostedInParent = false;
        /// <summary>
        /// Extra pixels added to the form size: 0 on Windows and 12 elsewhere, set in the
        /// constructor before the form is sized.
        /// </summary>
        public static int GAP = 0;
        /// <summary>
        /// The single instance, set in the constructor. IsPassedFilterSecsMessage and
        /// SendFixedSecsMessage reach settings and logging through it, so they depend on the
        /// constructor having run.
        /// </summary>
        public static MainForm main = null;

        private int ScreenWidth = 800;
        private int ScreenHeight = 480;
        public Settings settings = new Settings();
        /// <summary>
        /// Area of 800x480 that every page view is placed in. It is centred in the form, or in the
        /// client area when hosted.
        /// </summary>
        public Rectangle SubWindowsRect = default(Rectangle);
        /// <summary>
        /// The page that is visible now. TransformPage hides it before it switches, and the
        /// keyboard handlers disable and enable it.
        /// </summary>
        private UserControl currentView = null;
        private VIEW ViewIndex = VIEW.HOME;
        // views
        public HomeView HomeView = null;
        public QAView QAView = null;
        public HKeyboard panelKeyboard = new HKeyboard();
        public SettingsView SettingsView = null;
        public OPCView OPCView = null;
        // communication objects
        private Secs4Loger SecsTracker = new Secs4Loger();
        public HsmsSecsObject HsmsSecsObject = null;
        public SecsSerialComObject Secs1Sever = new SecsSerialComObject();
        public SimpleSerialComObject SimpleSerialObject = new SimpleSerialComObject();
        public OPCObject OPCObject = new OPCObject();
        public SecsSerialModel WorkingSecsData = new SecsSerialModel();
        public SecsSerialData secsSerialData = new SecsSerialData();
        /// <summary>
        /// Stays false for the whole constructor, so SaveDefaultConfig ignores the TransformPage
        /// call made during startup and does not rewrite the file before setup is finished.
        /// </summary>
        private bool IsLoadCompleted = false;
        // data
        public WorkingVariableStructure liveVariables = new WorkingVariableStructure();
        /// <summary>
        /// Holds recipe values parsed from U replies. It is reset before each parse and also when a
        /// pending U request times out.
        /// </summary>
        public RecipeVariableStructures RecipeVaribes = new RecipeVariableStructures();
        public FrequencyVariableStructure FreqVariables = new FrequencyVariableStructure();

        /// <summary>
        /// Makes sure the settings folder and file exist and never overwrites a file already there.
        /// A missing file is copied from the packaged default under the Receipe folder next to the
        /// executable. If that is also missing, the current settings object is written out, and at
        /// construction time that is the field-initialised default.
        /// </summary>
        public void EnsureBratetecPiSettingsFile()
        {
            string dir = BratetecPiSettingsFolder();
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            string cfg = BratetecPiSettingsFilePath();
            if (File.Exists(cfg)) return;
            string packaged = Path.Combine(Application.StartupPath, "Receipe", Global.DefaultSettingFile);
            if (File.Exists(packaged)) { File.Copy(packaged, cfg); }
            else SaveConfig(cfg);
        }
        /// <summary>
        /// The folder sits under the user's Personal special folder, so each user gets their own
        /// settings.
        /// </summary>
        public static string BratetecPiSettingsFolder()
        { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "megpi settings"); }
        public string BratetecPiSettingsFilePath() { return Path.Combine(BratetecPiSettingsFolder(), Global.DefaultSettingFile); }
        /// <summary>
        /// Order matters. The settings file must exist before LoadConfig reads it, and settings
        /// must be loaded before settings.ScreenIndex picks the first page. IsLoadCompleted is set
        /// only after the views, links and OPC setup are done.
        /// </summary>
        public MainForm()
        {
            EnsureBratetecPiSettingsFile();
            // init setting information
            LoadConfig(BratetecPiSettingsFilePath());
            InitializeComponent();
            main = this;
            // Example: on a non-Windows system GAP is 12, so the form becomes 812x492 and the
            // sub-window rectangle starts at X = (812-800)/2 = 6, Y = (492-480)/2 = 6.
            GAP = Global.IsWIndows() ? 0 : 12;
            // view
            HomeView = new HomeView();
            QAView = new QAView();
            OPCView = new OPCView();
            SettingsView = new SettingsView();

            //Size  
            this.Width = ScreenWidth + GAP;
            this.Height = ScreenHeight + GAP;

            SubWindowsRect.Y = (this.Height - 480) / 2;
            SubWindowsRect.Height = 480;
            SubWindowsRect.X = (this.Width - 800) / 2;
            SubWindowsRect.Width = 800;
            WorkingSecsData.SerialType = 0;
            this.Controls.Add(HomeView);
            HomeView.SetBounds(SubWindowsRect.X, SubWindowsRect.Y, SubWindowsRect.Width, SubWindowsRect.Height);
            this.Controls.Add(QAView);
            QAView.SetBounds(SubWindowsRect.X, SubWindowsRect.Y, SubWindowsRect.Width, SubWindowsRect.Height);
            this.Controls.Add(SettingsView);
            OPCView.SetBounds(SubWindowsRect.X, SubWindowsRect.Y, SubWindowsRect.Width, SubWindowsRect.Height);
            this.Controls.Add(OPCView);
            SettingsView.SetBounds(SubWindowsRect.X, SubWindowsRect.Y, SubWindowsRect.Width, SubWindowsRect.Height);
            
            // Reopens the page that was last shown, as stored in settings by TransformPage.
            ViewIndex = settings.ScreenIndex;
            HomeView.Visible = false;
            SettingsView.Visible = false;
            QAView.Visible = false;
            // All pages are hidden first, so only the page chosen by TransformPage stays visible.
            // Its SaveDefaultConfig call does nothing here because IsLoadCompleted is still false.
            TransformPage(ViewIndex);

            this.Controls.Add(panelKeyboard);
            // Centres the keyboard horizontally and places it 10 pixels above the bottom edge.
            // BringToFront keeps it drawn above the page views it overlaps.
            panelKeyboard.Location = new Point((this.Width - panelKeyboard.Width) / 2, this.Height - panelKeyboard.Height - 10);
            panelKeyboard.Visible = false;
            panelKeyboard.BringToFront();

            // initialize the control field
            HsmsSecsObject = new HsmsSecsObject(SecsTracker);

            HsmsSecsObject.AppendLog = AppendLogSimpleData;
            SecsTracker.MessageInEvent += SecsTracker_MessageInEvent;
            SecsTracker.MessageOutEvent += SecsTracker_MessageOutEvent;
            HsmsSecsObject.OnConnectEvent += SecsObject_OnConnectEvent;
            HsmsSecsObject.AppendLog = AppendLogHsmsData;

            // Received SECS-I messages enter PrcessSecsReceivedMessage, which logs them and sends
            // the reply.
            Secs1Sever.ProcessReceivedMessage = PrcessSecsReceivedMessage;
            Secs1Sever.AppendLog = AppendLogSecsData;

            // Each received simple-serial frame enters PrcessSimpleReceivedMessage as a byte
            // buffer and a length.
            SimpleSerialObject.ProcessReceivedMessage = PrcessSimpleReceivedMessage;
            SimpleSerialObject.AppendLog = AppendLogSimpleData;

            // If InitOPC fails, only an error line is logged and startup continues. OPCView still
            // gets the object.
            if (OPCObject.InitOPC())
                OPCView.logPanel.AddLog(LOGTYPE.INFO, DIRECTION.NONE, string.Format("OPC Version {0}", OPCObject.Version));
            else
                OPCView.logPanel.AddLog(LOGTYPE.ERROR, DIRECTION.NONE, "OPC Disabled");
            OPCView.OPCObject = OPCObject;
            IsLoadCompleted = true;

            SettingsView.AutoRunProgress();
            // Show the Revision Information
            SettingsView.lblTemp.Text = "CPU TEMP:--'C";
            SettingsView.lblRevision.Text = "v"+RevisionHistory.GetCurrentVersion();
            OPCView.lblTemp.Text = "CPU TEMP:++'C";
            OPCView.lblRevision.Text = "v" + RevisionHistory.GetCurrentVersion();
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
            }
            else
            {
            }
            // add event handler
            panelKeyboard.OnShow += PanelKeyboard_OnShow;
            panelKeyboard.OnClose += PanelKeyboard_OnClose;

            timerGatherSysterInfo.Start();
            // Checks for updates quietly at startup. The up-to-date box appears only on a manual
            // call, where IsVisibleMessage defaults to true.
            UpdateSoftware(false);
            timerSecs.Start();
            // embed mode: layout the views inside the parent's client area
            if (HostedInParent) LayoutHostedViews();
        }
        /// <summary>
        /// Recalculates the view layout on every resize, but only when the form is embedded in a
        /// parent.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (HostedInParent) LayoutHostedViews();
        }
        /// <summary>
        /// Centres the 800x480 page area in the client area. Math.Max stops offsets from going
        /// negative: with a client width of 700, (700-800)/2 = -50 becomes 0, so the pages are
        /// clipped on the right instead of shifted off the left. The null check covers resizes that
        /// happen before the constructor has created the views.
        /// </summary>
        private void LayoutHostedViews()
        {
            if (HomeView == null) return;
            int winW = 800, winH = 480;
            SubWindowsRect.X = Math.Max(0, (ClientSize.Width - winW) / 2);
            SubWindowsRect.Y = Math.Max(0, (ClientSize.Height - winH) / 2);
            SubWindowsRect.Width = winW; SubWindowsRect.Height = winH;
            HomeView.SetBounds(SubWindowsRect.X, SubWindowsRect.Y, SubWindowsRect.Width, SubWindowsRect.Height);
            QAView.SetBounds(SubWindowsRect.X, SubWindowsRect.Y, SubWindowsRect.Width, SubWindowsRect.Height);
            SettingsView.SetBounds(SubWindowsRect.X, SubWindowsRect.Y, SubWindowsRect.Width, SubWindowsRect.Height);
            OPCView.SetBounds(SubWindowsRect.X, SubWindowsRect.Y, SubWindowsRect.Width, SubWindowsRect.Height);
            panelKeyboard.Location = new Point(Math.Max(0, (ClientSize.Width - panelKeyboard.Width) / 2),
                Math.Max(0, ClientSize.Height - panelKeyboard.Height - 10));
        }
        /// <summary>
        /// Enables the current page again when the keyboard closes.
        /// </summary>
        private void PanelKeyboard_OnClose()
        {
            if(currentView!=null)
                currentView.Enabled = true;
        }

        /// <summary>
        /// Disables the current page while the keyboard is shown, so touches only reach the
        /// keyboard.
        /// </summary>
        private void PanelKeyboard_OnShow()
        {
            if(currentView!=null)
                currentView.Enabled = false;
        }
        /// <summary>
        /// Log sink for a link. Non-content entries (info, warnings, errors) are always logged.
        /// Content is logged only if the direction's flag is on: outgoing content needs
        /// SecsSerialOutLog and incoming content needs SecsSerialInLog.
        /// </summary>
        private void AppendLogSimpleData(LOGTYPE type, DIRECTION dir, string log)
        {
            if (type != LOGTYPE.CONTENT) SettingsView.AddLog(type, dir, log);
            else
            {
                if (settings.SecsSerialOutLog && dir == DIRECTION.GOOUT) SettingsView.AddLog(type, dir, log);
                if (settings.SecsSerialInLog && dir == DIRECTION.COMEIN) SettingsView.AddLog(type, dir, log);
            }
        }
        /// <summary>
        /// Same filtering as AppendLogSimpleData, used by the SECS-I serial object.
        /// </summary>
        private void AppendLogSecsData(LOGTYPE type, DIRECTION dir, string log)
        {
            if (type != LOGTYPE.CONTENT) SettingsView.AddLog(type, dir, log);
            else
            {
                if (settings.SecsSerialOutLog && dir == DIRECTION.GOOUT) SettingsView.AddLog(type, dir, log);
                if (settings.SecsSerialInLog && dir == DIRECTION.COMEIN) SettingsView.AddLog(type, dir, log);
            }
        }
        /// <summary>
        /// Same filtering as AppendLogSimpleData, used by the HSMS object.
        /// </summary>
        private void AppendLogHsmsData(LOGTYPE type, DIRECTION dir, string log)
        {
            if (type != LOGTYPE.CONTENT) SettingsView.AddLog(type, dir, log);
            else
            {
                if (settings.SecsSerialOutLog && dir == DIRECTION.GOOUT) SettingsView.AddLog(type, dir, log);
                if (settings.SecsSerialInLog && dir == DIRECTION.COMEIN) SettingsView.AddLog(type, dir, log);
            }
        }
        /// <summary>
        /// A false result from CheckForUpdates is treated as "a newer version exists". If the user
        /// agrees, the updater is started and then this process is killed at once. Exit, disposal
        /// and settings saving do not run on that path.
        /// </summary>
        public void UpdateSoftware(Boolean IsVisibleMessage=true)
        {
            string curver = RevisionHistory.GetCurrentVersion();
            string lastver = RevisionHistory.GetLatestVersion();
            if (!RevisionHistory.CheckForUpdates(curver, lastver))
            {
                if (MessageBox.Show(this, "Last version is " + lastver + ".\nAre you going to update now?", "INFO", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        // On Unix the updater is started through mono, with its full path built
                        // from the startup folder. On Windows it is started directly by file name.
                        process.StartInfo.FileName = "mono";
                        process.StartInfo.Arguments = Application.StartupPath+"/Updater.exe";
                    }
                    else
                    {
                        process.StartInfo.FileName = "Updater.exe";
                    }
                    process.Start();
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
            else
            {
                if(IsVisibleMessage)
                MessageBox.Show("This version is up to date.");
            }
        }
        /// <summary>
        /// Logs every change in HSMS connection state, with a warning when the device disconnects.
        /// </summary>
        private void SecsObject_OnConnectEvent(object sender, EventArgs e)
        {
            if (HsmsSecsObject.Connected) { SettingsView.AddLog(LOGTYPE.INFO, DIRECTION.NONE, "Device [" + HsmsSecsObject.DeviceAddress + "] Connected."); }
            else { SettingsView.AddLog(LOGTYPE.WARNING, DIRECTION.NONE, "Device [" + HsmsSecsObject.DeviceAddress + "] disonnected."); }
        }
        /// <summary>
        /// The incoming flag is set before the logging check, so the activity indicator updates
        /// even when HSMS input logging is off. The content entry holds the message header from
        /// ToString followed by its SML text.
        /// </summary>
        private void SecsTracker_MessageInEvent(object sender, MessageEventArgs e)//hsms receive
        {
            SettingsView.IsHsmsIncomming = true;
            if (!settings.HSMSInLog) { return; }
            SettingsView.AddLog(LOGTYPE.INFO, DIRECTION.NONE, "Receved the SECS Message.");
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.AppendLine(e.secsmsg.ToString());
            string t=Secs4Net.SecsMessageExtenstion.ToSML(e.secsmsg);
            Secs4Net.SecsMessage sm = Secs4Net.SecsMessageExtenstion.ToSecsMessage(t);
            strBuilder.AppendLine(Secs4Net.SecsMessageExtenstion.ToSML(e.secsmsg));
            SettingsView.AddLog(LOGTYPE.CONTENT, DIRECTION.COMEIN, strBuilder.ToString());
        }
        /// <summary>
        /// Outgoing version of the handler above: the flag is always set, and the SML content is
        /// logged only when HSMSOutLog is on.
        /// </summary>
        private void SecsTracker_MessageOutEvent(object sender, MessageEventArgs e)//hsms sent
        {
            SettingsView.IsHsmsOutgoing = true;
            if (!settings.HSMSOutLog) { return; }
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            SettingsView.AddLog(LOGTYPE.INFO, DIRECTION.NONE, "Send the SECS Message.");
            strBuilder.AppendLine(e.secsmsg.ToString());
            strBuilder.AppendLine(Secs4Net.SecsMessageExtenstion.ToSML(e.secsmsg));
            SettingsView.AddLog(LOGTYPE.CONTENT, DIRECTION.GOOUT, strBuilder.ToString());
        }
        /// <summary>
        /// Maps a message name such as "S7F3" to its per-message filter flag in settings. Any name
        /// not listed returns false, so those messages are never logged by the two callers that
        /// check this filter.
        /// </summary>
        public bool IsPassedFilterSecsMessage(string secsMsg)
        {
            bool result = false;
            switch (secsMsg)
            {
                case "S1F1":
                    result = main.settings.FilterS1F1;
                    break;
                case "S1F2":
                    result = main.settings.FilterS1F2;
                    break;
                case "S1F5":
                    result = main.settings.FilterS1F5;
                    break;
                case "S1F6":
                    result = main.settings.FilterS1F6;
                    break;
                case "S2F19":
                    result = main.settings.FilterS2F19;
                    break;
                case "S2F20":
                    result = main.settings.FilterS2F20;
                    break;
                case "S2F21":
                    result = main.settings.FilterS2F21;
                    break;
                case "S2F22":
                    result = main.settings.FilterS2F22;
                    break;
                case "S7F1":
                    result = main.settings.FilterS7F1;
                    break;
                case "S7F2":
                    result = main.settings.FilterS7F2;
                    break;
                case "S7F3":
                    result = main.settings.FilterS7F3;
                    break;
                case "S7F4":
                    result = main.settings.FilterS7F4;
                    break;
                case "S7F5":
                    result = main.settings.FilterS7F5;
                    break;
                case "S7F6":
                    result = main.settings.FilterS7F6;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Handles one received SECS-I message. It first copies the message's four system bytes
        /// into WorkingSecsData, because systemidyou puts those bytes into every reply built below.
        /// Without that step a reply would carry the system bytes of an earlier message. The
        /// message is logged next, and then the reply matching its stream and function is sent.
        /// </summary>
        private void PrcessSecsReceivedMessage()//SECS/GEM receive
        {
            SettingsView.IsSecsSerialIncomming = true;
            WorkingSecsData.SystemByte1 = Secs1Sever.LastMessageReceived.SystemByte1;
            WorkingSecsData.SystemByte2 = Secs1Sever.LastMessageReceived.SystemByte2;
            WorkingSecsData.SystemByte3 = Secs1Sever.LastMessageReceived.SystemByte3;
            WorkingSecsData.SystemByte4 = Secs1Sever.LastMessageReceived.SystemByte4;

            if (settings.SecsSerialInLog && IsPassedFilterSecsMessage(Secs1Sever.LastMessageReceived.ToString()))
            {
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                strBuilder.AppendLine(Secs4Net.SecsMessageExtenstion.ToSML(Secs1Sever.LastMessageReceived.ToSecsMessage()));
                if (settings.EnabledHexLog) strBuilder.AppendLine(Secs1Sever.LastMessageReceived.RawDataInHexToString());
                SettingsView.AddLog(LOGTYPE.CONTENT, DIRECTION.COMEIN, strBuilder.ToString());
            }
            switch (Secs1Sever.LastMessageReceived.ToString())
            {
                case "S1F1":
                    SendS1F2();
                    break;
                case "S1F5":
                    SendS1F6();
                    break;
                case "S2F19":
                    SendS2F20();
                    break;
                case "S2F21":
                    // The on/off or cancel command is sent to the simple serial port before the
                    // S2F22 acknowledgement goes back.
                    turnOnOffMegasonic();
                    SendS2F22();//a working recipe seloect or megasonic on/off
                    break;
                case "S7F1":
                    SelcectRecipe();
                    SendS7F2();
                    break;
                case "S7F3":
                    // Reads the recipe straight from fixed offsets in the raw frame. The two-byte
                    // values are big-endian: bytes 24 and 25 holding 0x01 and 0xF4 give
                    // DesiredPower 1*256+244 = 500. The minimum and maximum temperatures are not
                    // read here, so DownloadRecipe sends the defaults of this new object for them.
                    RecipeVariableStructures re = new RecipeVariableStructures();
                    re.RecipeIndex = Secs1Sever.ReceiveRawData[15];
                    re.DesiredPower = Secs1Sever.ReceiveRawData[24]*256+Secs1Sever.ReceiveRawData[25];
                    re.ProcessTime = Secs1Sever.ReceiveRawData[20]*256 + Secs1Sever.ReceiveRawData[21];
                    DownloadRecipe(re);           
                    SendS7F4();
                    break;
                case "S7F5":
                    SendS7F6();
                    break;
                default:
                    SendS9F7(); //All other messages initiate a (9f7) reposnse - that will always be the case.. No matter what the message that is sent to the ASA the response will always be the same    
                    break;
            }
        }
        /// <summary>
        /// Byte 13 of the raw frame selects the action: 0 stops, 1 starts and 10 sends the cancel
        /// command. Any other value, or a frame shorter than 14 bytes, sends nothing, although the
        /// caller still replies with S2F22.
        /// </summary>
        public void turnOnOffMegasonic()
        {
            if(Secs1Sever.ReceiveRawData.Length < 14 ) return;
            int onoff = Secs1Sever.ReceiveRawData[13];
            switch (onoff)
            { 
                case 0: StopMegasonic();
                    break;
                case 1: StartMegasonic();
                    break;
                case 10:Cancel_Clear();
                    break;
            }
        }
        public void SelcectRecipe()
        {
            if (Secs1Sever.ReceiveRawData.Length < 16) return;
            int recipeNo = Secs1Sever.ReceiveRawData[15];
        }
        /// <summary>
        /// Builds a comma-separated D command ended by a carriage return. For example, index 3,
        /// time 60 and power 500 give "D3,60,500," followed by the two temperatures and "\r".
        /// </summary>
        public void DownloadRecipe(RecipeVariableStructures value)
        {
            SendSerialMessage(string.Format("D{0},{1},{2},{3},{4}\r", value.RecipeIndex,value.ProcessTime,value.DesiredPower,value.MinimumProcessTemperature,value.MaximumProcessTemperature));
        }
        /// <summary>
        /// Parses a raw SECS-I frame into a new SecsSerialData and logs its header, SML text and,
        /// if enabled, a hex dump. A frame that fails to parse is logged as an error instead.
        /// </summary>
        public void AddSecsMessageLog(byte[] bytes, DIRECTION direction)
        {
            SecsSerialData data= new SecsSerialData();
            if (data.Parse(bytes))
            {
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                strBuilder.AppendLine(data.ToString());
                strBuilder.AppendLine(Secs4Net.SecsMessageExtenstion.ToSML(data.ToSecsMessage()));
                if (settings.EnabledHexLog) strBuilder.AppendLine(data.RawDataInHexToString());
                SettingsView.AddLog(LOGTYPE.CONTENT, DIRECTION.GOOUT, strBuilder.ToString());
            }
            else
                SettingsView.AddLog(LOGTYPE.ERROR, DIRECTION.NONE, "Secs message parsing error");
        }
        /// <summary>
        /// The first byte is the ASCII command letter, and the rest of the string after it is
        /// passed to the handler. Bytes that match no case are ignored. Logging happens after
        /// dispatch and only when SimpleSerialInLog is on.
        /// </summary>
        private void PrcessSimpleReceivedMessage(byte[] data, int dataSize)
        {
            SettingsView.IsSimpleSerialIncomming = true;
            string incomingdatastring = System.Text.Encoding.ASCII.GetString(data, 0, dataSize);
            byte CmdCode = data[0];

            switch (CmdCode)
            {
                case 65: // A
                    ProcessArrayAOn(incomingdatastring.Substring(1));
                    break;
                case 66: // B
                    ProcessArrayBOn(incomingdatastring.Substring(1));
                    break;
                case 73: // I
                    ProcessIdentifier(incomingdatastring.Substring(1));
                    break;
                case 76: // L
                    ProcessTurnOnDataLogging(incomingdatastring.Substring(1));
                    break;
                case 108: // l 
                    ProcessTurnOffDataLogging(incomingdatastring.Substring(1));
                    break;
                case 79: // O
                    ProcessRemoteSystemOn(incomingdatastring.Substring(1));
                    break;
                case 111: // o 
                    ProcessRemoteSystemOff(incomingdatastring.Substring(1));
                    break;
                case 80: // P
                    ProcessQuickSystemStart(incomingdatastring.Substring(1));
                    break;
                case 112: // p
                    ProcessQuickSystemStop(incomingdatastring.Substring(1));
                    break;
                case 82: // R
                    ProcessRemoteTuneArray1(incomingdatastring.Substring(1));
                    break;
                case 83: // S
                    ProcessRemoteTuneArray2(incomingdatastring.Substring(1));
                    break;
                case 84: // T
                    ProcessRemoteTuneStart(incomingdatastring.Substring(1));
                    break;
                case 85: // U
                    ProcessUploadParameters1(incomingdatastring.Substring(1));
                    break;
                case 117: // u
                    ProcessShortUpload(incomingdatastring.Substring(1));
                    break;
                case 86: // V
                    ProcessUploadParameters2(incomingdatastring.Substring(1));
                    break;
                case 87: // W
                    ProcessUploadParameters3(incomingdatastring.Substring(1));
                    break;
                case 68: // D
                    ProcessDownloadParameters1(incomingdatastring.Substring(1));
                    break;
                case 100: // d
                    ProcessShortDownload(incomingdatastring.Substring(1));
                    break;
                case 69: // E
                    ProcessDownloadParameters2(incomingdatastring.Substring(1));
                    break;
                case 70: // F
                    ProcessDownloadParameters3(incomingdatastring.Substring(1));
                    break;
                case 81: // Q
                    ProcessQueryStatus(incomingdatastring.Substring(1));
                    break;
                case 113:// q
                    ProcessQueryDisplay(incomingdatastring.Substring(1));
                    break;
                case 88: // X
                    ProcessCancelButton(incomingdatastring.Substring(1));
                    break;
                case 120: // x
                    ProcessShortCancelButton(incomingdatastring.Substring(1));
                    break;
                case 90: // Z
                    ProcessShortQuery(incomingdatastring.Substring(1));
                    break;
            }

            if (!settings.SimpleSerialInLog) return;
            SettingsView.AddLog(LOGTYPE.INFO, DIRECTION.NONE, string.Format("Receved the {0}bytes from Simple Serial", SimpleSerialObject.ReceiveRawDataSize));
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.AppendLine(incomingdatastring);
            if (settings.EnabledHexLog) strBuilder.AppendLine(Global.RawDataInHexToString(data, dataSize));
            SettingsView.AddLog(LOGTYPE.CONTENT, DIRECTION.COMEIN, strBuilder.ToString());
        }
        //screen index
        public void TransformPage(VIEW page)
        {
            if (currentView != null)
            {
                currentView.Visible = false;
            }
            switch (page)
            {
                case VIEW.HOME:
                    currentView = HomeView;
                    break;
                case VIEW.QA:
                    currentView = QAView;
                    break;
                case VIEW.SETTINGS:
                    currentView = SettingsView;
                    break;
                case VIEW.OPC:
                    currentView = OPCView;
                    break;
            }
            currentView.Visible = true;
            ViewIndex = page;
            settings.ScreenIndex = page;
            SaveDefaultConfig();
        }

        /// <summary>
        /// Skipped during construction, while IsLoadCompleted is false. After that it recreates the
        /// folder if needed and overwrites the default settings file.
        /// </summary>
        public void SaveDefaultConfig()
        {
            if(!IsLoadCompleted)
                return;

            EnsureBratetecPiSettingsFile();
            SaveConfig(BratetecPiSettingsFilePath());
        }
        /// <summary>
        /// FileMode.Create empties an existing file before writing. A SerializationException is
        /// only written to the console, and the file is left with whatever was written before the
        /// failure. Other I/O exceptions reach the caller.
        /// </summary>
        public void SaveConfig(string filePath)
        {
            FileStream fs = new FileStream(filePath, FileMode.Create);
            // Construct a SoapFormatter and use it 
            // to serialize the data to the stream.
            SoapFormatter formatter = new SoapFormatter();
            try
            {
                formatter.Serialize(fs, settings);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to serialize. Reason: " + e.Message);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// A missing file leaves the current settings unchanged. If deserialization fails, the
        /// assignment never happens, so the previous settings object stays in use.
        /// </summary>
        public void LoadConfig(string filePath)
        {
            if(!System.IO.File.Exists(filePath)) return;
            FileStream fs = new FileStream(filePath, FileMode.Open);
            try
            {
                // Construct a SoapFormatter and use it to deserialize the data from the stream.
                SoapFormatter formatter = new SoapFormatter();
                settings = (Settings)formatter.Deserialize(fs);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
            }
            finally
            {
                fs.Close();
            }
        }
        /// <summary>
        /// Refreshes the controls of the settings and OPC pages after settings change, for example
        /// after a file is loaded.
        /// </summary>
        public void UpdateView()
        {
            SettingsView.UpdateControl();
            OPCView.UpdateControl();
        }
        /// <summary>
        /// Disposes the links and the views. When embedded in a parent, it returns without
        /// Application.Exit, so the host application keeps running.
        /// </summary>
        public void Exit()
        {
            HsmsSecsObject.Dispose();
            Secs1Sever.Dispose();
            SimpleSerialObject.Dispose();
            HomeView.Dispose();
            QAView.Dispose();
            SettingsView.Dispose();
            OPCView.Dispose();
            if (HostedInParent) return;
            Application.Exit();
        }

        /// <summary>
        /// Runs every second. On Unix it starts an external command to read the CPU temperature and
        /// waits for it to exit, which blocks the UI thread meanwhile. The "hh" format is the
        /// 12-hour clock with no AM/PM marker.
        /// </summary>
        private void timerGatherSysterInfo_Tick(object sender, EventArgs e)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                /*vcgencmd commond is only supported by raspberry pi.
                 * vcgencmd commond provide the CPU temperature.
                 */
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = "vcgencmd";
                process.StartInfo.Arguments = "measure_temp";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.OutputDataReceived += OutputHandler;
                process.Start();
                process.BeginOutputReadLine();
                process.WaitForExit();
                process.Dispose();
            }
            SettingsView.lblTime.Text = DateTime.Now.ToString("yyyy:MM:dd hh:mm:ss");
            OPCView.lblTime.Text = SettingsView.lblTime.Text;
        }
        /// <summary>
        /// Accepts only lines of the form name=value and shows the value part. Lines with no '=' or
        /// with more than one are ignored.
        /// </summary>
        private void OutputHandler(object sendingProcess,
    System.Diagnostics.DataReceivedEventArgs outLine)
        {
            // Parse the temperature output.
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                string[] results = outLine.Data.Split('=');
                if (results.Length == 2)
                {
                    // This runs on the process's reader thread, so the labels are set on the UI thread.
                    MethodInvoker show = delegate
                    {
                        SettingsView.lblTemp.Text = "CPU Temp: " + results[1];
                        OPCView.lblTemp.Text = SettingsView.lblTemp.Text;
                    };
                    if (InvokeRequired) BeginInvoke(show); else show();
                }
            }
        }
        /// <summary>
        /// Rolling history of status snapshots, shared across instances. See ProcessQueryStatus for
        /// the size limit.
        /// </summary>
        public static List<WorkingVariableStructure> StatusHistory=new List<WorkingVariableStructure>();
        public void Cancel_Clear()
        {
            SendSerialMessage("X1\r");
        }
        private void StartMegasonic()
        {
            SendSerialMessage("O1\r");//turn on megasonic
        }
        private void StopMegasonic()
        {
            SendSerialMessage("o1\r");//turn off megasonic
        }
        /// <summary>
        /// The outgoing flag is set whether or not Write succeeded. Success or failure is logged
        /// only when SimpleSerialOutLog is on.
        /// </summary>
        private void SendSerialMessage(string msg)
        {
            bool result = SimpleSerialObject.Write(msg);
            SettingsView.IsSimpleSerialOutgoing = true;
            if (!settings.SimpleSerialOutLog) return;
            if (result)
            {
                SettingsView.AddLog(LOGTYPE.INFO, DIRECTION.NONE, string.Format("Send the {0}bytes to Simple Serial", msg.Length));
                SettingsView.AddLog(LOGTYPE.CONTENT, DIRECTION.GOOUT, msg);
            }
            else
            {
                SettingsView.AddLog(LOGTYPE.ERROR, DIRECTION.NONE, string.Format("Can't Send the {0}bytes to Simple Serial", msg.Length));
            }
        }
        //signature of messages reaveived from the robot reads 1 
        //signature of messages originating from the ASA is 2, however will be reversed if set to not running in control mode
        //SYSTEMID YOU= 2 
        public byte[] systemidyou(byte[] secssendbuffer)
        {
            if (settings.DeviceID > 255) settings.DeviceID = 1;
            byte id = Convert.ToByte(settings.DeviceID);
            
            secssendbuffer[2] = id;

            if(WorkingSecsData.SerialType==0)
                secssendbuffer[1] = 0x80; 
            WorkingSecsData.systembytes++;
            secssendbuffer[7] = WorkingSecsData.SystemByte1;      
            secssendbuffer[8] = WorkingSecsData.SystemByte2;         
            secssendbuffer[9] = WorkingSecsData.SystemByte3;          
            secssendbuffer[10] = WorkingSecsData.SystemByte4;  
            return secssendbuffer;
        }
        //checksum code 
        public static void checksummer(byte[] secssendbuffer)
        {
            int totalvalue = 0;
            int length = secssendbuffer[0];
            for (int counter = 1; counter < length + 1; counter++)
            {
                totalvalue = totalvalue + secssendbuffer[counter];
            }
            byte lsb = (byte)(totalvalue & 0xff);
            secssendbuffer[length + 2] = lsb;
            byte msb = (byte)((totalvalue & 0xff00) / 256);
            secssendbuffer[length + 1] = msb;
        }

        //SYSTEM ID ME
        public void systemidme(byte[] secssendbuffer) 
        {
            if (settings.DeviceID > 255) settings.DeviceID = 1;
            byte id = Convert.ToByte(settings.DeviceID);
            secssendbuffer[2] = id;
            secssendbuffer[1] = 0x8A; //FF for non-HSPD activated systasmspdembedded     
            WorkingSecsData.systembytes++;
            if (WorkingSecsData.systembytes == 0)
                WorkingSecsData.systembyte34++;
            byte lsb = (byte)(WorkingSecsData.systembyte34 / 256);
            secssendbuffer[7] = lsb;
            lsb = (byte)(WorkingSecsData.systembyte34 % 256);
            secssendbuffer[8] = lsb;
            lsb = (byte)(WorkingSecsData.systembytes / 256);
            secssendbuffer[9] = lsb;
            lsb = (byte)(WorkingSecsData.systembytes % 256);
            secssendbuffer[10] = lsb;
        }
        #region------------SECS/GEM function----------------
        /// <summary>
        /// Works on a clone, so the shared template is never changed. An odd value at index 4 is
        /// treated as a request and gets a new system ID; an even value copies the received one.
        /// The checksum must be computed last, because it covers the header bytes just written.
        /// </summary>
        public void SendFixedSecsMessage(byte[] messageToSend)
        {
            byte[] tmp = (byte[])messageToSend.Clone();
            if (tmp[4] % 2 == 1)        //we are sending an odd message (a request of some kind) so the source is me
            {
                systemidme(tmp);
            }
            else
            {
                systemidyou(tmp);
            }
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
            if (settings.SecsSerialOutLog)
                main.AddSecsMessageLog(tmp, DIRECTION.GOOUT);
        }
        /// <summary>
        /// Logs the last sent message only when output logging is on and its filter flag passes.
        /// The outgoing flag is set either way.
        /// </summary>
        public void AddSentMessageToUserViewLog()
        {
            SettingsView.IsSecsSerialOutgoing = true;
            if (!settings.SecsSerialOutLog) return;
            if (!IsPassedFilterSecsMessage(Secs1Sever.LastMessageSent.ToString())) return;
            AddSecsMessageLog(Secs1Sever.LastMessageSent.Data, DIRECTION.GOOUT);
        }
        //send the "ready for action"
        public void SendS1F1()
        {
            // The template is cloned before stamping, so each call starts from clean bytes.
            byte[] tmp = (byte[])SecsSerialModel.s1f1message.Clone();
            systemidme(tmp);
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
        }
        //reply with "ready for action"
        public void SendS1F2() // "you" format is being used
        {
            byte[] tmp = (byte[])SecsSerialModel.s1f2message.Clone();
            systemidyou(tmp);
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
        }
        //reply with live variables
        public void SendS1F6()
        {
            byte[] tmp = new byte[SecsSerialModel.s1f6message.Length];
            System.Array.Copy(SecsSerialModel.s1f6message, tmp, SecsSerialModel.s1f6message.Length);
            //power variable
            tmp[20] = Convert.ToByte((liveVariables.Power1 & 0xff00)/256);
            tmp[21] = Convert.ToByte(liveVariables.Power1 & 0xff);
            //TC1 variable
            tmp[22] = Convert.ToByte((liveVariables.TC1 & 0xff00)/256);
            tmp[23] = Convert.ToByte(liveVariables.TC1 & 0xff);
            systemidyou(tmp);
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
        }
        //reply with the recipe contents as in the well known format
        public void SendS2F20()
        {
            byte[] tmp = new byte[SecsSerialModel.s2f20message.Length];
            System.Array.Copy(SecsSerialModel.s2f20message, tmp, SecsSerialModel.s2f20message.Length);
            systemidyou(tmp);
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
        }
        //eWarn can send two effects "megasonic on(1)/off(0)
        //or "recipe selected" 
        public void SendS2F22()
        {
            // Copying into a fresh array keeps the static template intact for the next reply.
            byte[] tmp = new byte[SecsSerialModel.s2f22message.Length];
            System.Array.Copy(SecsSerialModel.s2f22message, tmp, SecsSerialModel.s2f22message.Length);
            systemidyou(tmp);
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
        }
        //acknowledgement that the requested recipe was selected
        public void SendS7F2()
        {
            byte[] tmp = new byte[SecsSerialModel.s7f2message.Length];
            System.Array.Copy(SecsSerialModel.s7f2message, tmp, SecsSerialModel.s7f2message.Length);
            systemidyou(tmp);
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
        }
        //acknowledgement that the recipe was send be eWarn (actually unsure if this is being used at present
        public void SendS7F4()
        {
            byte[] tmp = new byte[SecsSerialModel.s7f4message.Length];
            System.Array.Copy(SecsSerialModel.s7f4message, tmp, SecsSerialModel.s7f4message.Length);
            systemidyou(tmp);
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
        }
        //reply with the status changed for the recipe that was sent to eWarn (actually unsure if this is being used at present
        public void SendS7F6()
        {
            byte[] tmp = new byte[SecsSerialModel.s7f6message.Length];
            System.Array.Copy(SecsSerialModel.s7f6message, tmp, SecsSerialModel.s7f6message.Length);
            systemidyou(tmp);
            checksummer(tmp);
            Secs1Sever.SendSecsMessage(tmp);
        }
        //send a status of all well in cooperation bay and running correctly
        public void SendS9F7()
        {
            SendFixedSecsMessage(SecsSerialModel.s9f7message);
        }
        #endregion
        #region-------------Simple Serial Funciton----------------
        // Command reply functions
        //Parse arrayAOn
        private void ProcessArrayAOn(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse arrayBOn
        private void ProcessArrayBOn(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse Indentifier
        private void ProcessIdentifier(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse TurnOnDataLogging
        private void ProcessTurnOnDataLogging(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse TurnOffDataLogging
        private void ProcessTurnOffDataLogging(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse Remote System On
        private void ProcessRemoteSystemOn(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse RemoteSystemOff
        private void ProcessRemoteSystemOff(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse QuickSystemStart
        private void ProcessQuickSystemStart(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse QuickSystemStop
        private void ProcessQuickSystemStop(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse RemoteTuneArray1
        private void ProcessRemoteTuneArray1(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse RemoteTuneArray2
        private void ProcessRemoteTuneArray2(string incomingdatastring)
        {
        }
        //Parse RemoteTuneStart
        private void ProcessRemoteTuneStart(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');

        }
        //Parse UploadParameters1
        private void ProcessUploadParameters1(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
            RecipeVaribes.Reset();
            if (RecipeVaribes.Parse(incomingdatastringarray))
            {
                SettingsView.UpdateDesiredVariable(RecipeVaribes);
                OPCView.UpdateDesiredVariable(RecipeVaribes);
            }
        }
        //Parse Short Upload
        private void ProcessShortUpload(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse UploadParameters2
        private void ProcessUploadParameters2(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse UploadParameters3
        private void ProcessUploadParameters3(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse DownloadParameters1
        private void ProcessDownloadParameters1(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse Short Download
        private void ProcessShortDownload(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse DownloadParameters2
        private void ProcessDownloadParameters2(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse DownloadParameters3
        private void ProcessDownloadParameters3(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse QueryStatus
        private void ProcessQueryStatus(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');

            if (liveVariables.Parse(incomingdatastringarray))
            {
                if (StatusHistory.Count > 100)
                    StatusHistory.RemoveAt(0);
                StatusHistory.Add(liveVariables.Clone());
                SettingsView.UpdateWworkingVariableData(liveVariables);
                OPCView.UpdateWworkingVariableData(liveVariables);
            }
        }
        //Parse QueryDisplay
        private void ProcessQueryDisplay(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse CancelButton
        private void ProcessCancelButton(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse Short Cancel Button
        private void ProcessShortCancelButton(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        //Parse Short Query
        private void ProcessShortQuery(string incomingdatastring)
        {
            string[] incomingdatastringarray = incomingdatastring.Split(',');
        }
        #endregion
        /// <summary>
        /// request timer
        /// </summary>
        public byte RequestCommandRecipeIndex = 0;
        /// <summary>
        /// Seconds left for a reply to RequestCommand. Zero means no request is pending. timerSecs
        /// counts it down once per one-second tick.
        /// </summary>
        public int RequestCommandTimeout = 0;
        public String RequestCommand="";
        /// <summary>
        /// At the tick where the count reaches zero, a pending "U" request clears the recipe values
        /// and a warning is logged. For example, a timeout of 3 produces the warning on the third
        /// tick after it was set.
        /// </summary>
        private void timerSecs_Tick(object sender, EventArgs e)
        {
            if(RequestCommandTimeout==0)
                return;
            RequestCommandTimeout--;
            if (RequestCommandTimeout == 0)
            {
                switch (RequestCommand)
                { 
                    case "U": RecipeVaribes.Reset();
                        break;
                }
                SettingsView.AddLog(LOGTYPE.WARNING, DIRECTION.NONE, "THere is no the response for Request (" + RequestCommand + "x).");
            }
        }
        // File
        public void LoadSettingFile()
        {
            string dir = BratetecPiSettingsFolder();
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            OpenFileDialog d = new OpenFileDialog();
            d.InitialDirectory = dir;
            d.Filter = "Setting file (*.xml) |*.xml";
            if (d.ShowDialog() == DialogResult.OK)
            {
                LoadConfig(d.FileName);
                UpdateView();
                HMessageBox messageBox = new HMessageBox(MESSAGETYPE.INFO, "Load configuration Successfully.");
                messageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Writes the current settings to a file the user picks. The default settings file is not
        /// changed.
        /// </summary>
        public void SaveSettingFile()
        {
            string dir = BratetecPiSettingsFolder();
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            SaveFileDialog d = new SaveFileDialog();
            d.InitialDirectory = dir;
            d.Filter = "Setting file (*.xml) |*.xml";
            if (d.ShowDialog() == DialogResult.OK)
            {
                SaveConfig(d.FileName);
                HMessageBox messageBox = new HMessageBox(MESSAGETYPE.INFO, "Save configuration Successfully.");
                messageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Disposes the designer container, which owns the two timers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timerGatherSysterInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Timer timerSecs;

        /// <summary>
        /// Both timers tick every 1000 ms and are started by the constructor. The 983x600 client
        /// size set here is replaced by the Width and Height assignments in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerGatherSysterInfo = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.timerSecs = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerGatherSysterInfo
            // 
            this.timerGatherSysterInfo.Interval = 1000;
            this.timerGatherSysterInfo.Tick += new System.EventHandler(this.timerGatherSysterInfo_Tick);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(200, 100);
            this.panel2.TabIndex = 0;
            // 
            // timerSecs
            // 
            this.timerSecs.Interval = 1000;
            this.timerSecs.Tick += new System.EventHandler(this.timerSecs_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(19)))), ((int)(((byte)(19)))));
            this.ClientSize = new System.Drawing.Size(983, 600);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
