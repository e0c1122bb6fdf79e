/*
 * Drives a serial-connected device from a borderless Windows Forms window. It picks and opens a
 * COM port and targets a CAN module number. From there it runs identify, jumps to BL or APP,
 * flashes or erases the APP image, writes a SOAP file, sends typed commands, and uploads an SC01
 * file to an SD card as hex lines. Every device operation goes through RunWork, which allows one
 * job at a time, runs it on a thread-pool task, and hands its string result to FinishWork on the
 * UI thread. Worker code reports through ReportProgress and AppendLog, which marshal to the UI
 * with BeginInvoke. BeginSc01SdSend and BeginEraseAmplifierApp open the port themselves and set a
 * release flag so FinishWork closes it afterwards and raises the matching event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Bratetec407Flash
{
    /// <summary>
    /// Utility: jump BL_APP, identify, flash APP.bin
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Raised with the status label text on each progress update that passes the throttle and
        /// once when a job finishes, for any job, not only SC01 SD sends.
        /// </summary>
        public event Action<string> Sc01SdStatus;
        /// <summary>
        /// Raised only after ReleasePortAfterSc01Sd has closed the port, which happens only when
        /// the job was started through BeginSc01SdSend.
        /// </summary>
        public event Action Sc01SdFinished;
        /// <summary>
        /// Raised only after ReleasePortAfterErase has closed the port, which happens only for a
        /// job started through BeginEraseAmplifierApp.
        /// </summary>
        public event Action EraseAppFinished;

        /// <summary>
        /// Non-null exactly while a job runs; RunWork refuses new work while it is set, and
        /// FinishWork disposes and clears it.
        /// </summary>
        CancellationTokenSource _workCancel;
        /// <summary>
        /// Set by BeginSc01SdSend and cleared by the button path, so FinishWork knows whether to
        /// close the port and raise Sc01SdFinished.
        /// </summary>
        bool _releasePortWhenSdDone;
        bool _releasePortWhenEraseDone;
        /// <summary>
        /// Byte offset of the last SD progress log entry, so SendSc01FileToSd logs roughly every
        /// 100000 bytes instead of every chunk.
        /// </summary>
        int _sdLogMark;

        public const string DefaultSc01SdImage = @"C:\Users\garvinia\Documents\GitHub\Sco1_Display_Plot_Bravelix\build\VisualGDB\Debug\SC01_SerialDisplay_Plot.bin";
        /// <summary>
        /// Each SDHEX line carries this many bytes, which is 200 hex characters. A 250-byte file
        /// goes as chunks of 100, 100 and 50.
        /// </summary>
        public const int Sc01SdBytesPerLine = 100;

        IContainer components;

        /// <summary>
        /// The form owns the link: it subscribes in the constructor, then unsubscribes and disposes
        /// it in MainForm_FormClosed.
        /// </summary>
        readonly BratetecLink _link = new BratetecLink();
        string _lastAppPath = "";
        string _lastSoapPath = "";
        /// <summary>
        /// Time of the last progress update that passed ReportProgress; written from the worker
        /// thread and used for the 50 ms throttle.
        /// </summary>
        DateTime _lastProgressUi = DateTime.MinValue;
        /// <summary>
        /// Start of the current job; DateTime.MinValue means no job has started, and the elapsed
        /// timer then does nothing.
        /// </summary>
        DateTime _workStartedUtc = DateTime.MinValue;
        /// <summary>
        /// Prefix for the progress text; non-empty only during an SC01 SD job, which is also how
        /// FinishWork decides to copy a failure into the SD log file.
        /// </summary>
        string _progressCaption = "";

        ComboBox cmbPort;
        ComboBox cmbBaud;
        Button btnRefresh;
        Button btnConnect;
        Button btnIdentify;
        TextBox txtAppPath;
        Button btnBrowseApp;
        Button btnFlashApp;
        Button btnEraseApp;
        TextBox txtSoapPath;
        Button btnBrowseSoap;
        Button btnWriteSoap;
        StatusStrip statusStrip;
        ToolStripProgressBar barProgress;
        ToolStripStatusLabel lblStatus;
        ToolStripStatusLabel lblElapsed;
        System.Windows.Forms.Timer elapsedTimer;
        RichTextBox txtLog;
        TextBox txtCommand;
        Button btnSend;
        ComboBox cmbModule;
        Button btnJumpBl;
        Button btnJumpApp;
        TextBox txtSc01Path;
        Button btnBrowseSc01;
        Button btnSendSc01Sd;

        public MainForm()
        {
            // Controls must exist before UiStyle styles them and before the handlers below can
            // touch them.
            InitializeComponent();
            UiStyle.ApplyTo( this );
            FormBorderStyle = FormBorderStyle.None;
            ControlBox = false;
            TopLevel = true;

            // Lines arrive from the link on whatever thread it raises them; OnLineReceived filters
            // them and posts them to the UI.
            _link.LineReceived += OnLineReceived;
            Load += MainForm_Load;
            FormClosed += MainForm_FormClosed;
        }

        void MainForm_Load( object sender, EventArgs e )
        {
            cmbBaud.Items.AddRange( new object[] { 9600, 19200, 38400, 57600, 115200, 250000 } );
            cmbBaud.SelectedItem = 115200;
            AppendLog( RevisionHistory.TitleBar + " — UART6 on 407#1; Module T0=#1 T2=#2 T4=#3 (even only)" );
            // Adds the even numbers 0 through 10 as T0 module 1 up to T10 module 6, followed by
            // the T255 broadcast entry; index 0 is T0.
            for( int module = 0; module <= 10; module += 2 )
                cmbModule.Items.Add( "T" + module + "  module " + ( module / 2 + 1 ) );
            cmbModule.Items.Add( "T255  all CAN modules" );
            cmbModule.SelectedIndex = 0;
            // Falls back from the saved path to a bin folder four levels above the executable,
            // then five levels; the box stays empty if none of the three exists.
            string savedApp = AppSettings.LastAppPath;
            if( string.IsNullOrWhiteSpace( savedApp ) || !File.Exists( savedApp ) )
            {
                savedApp = Path.GetFullPath( Path.Combine( AppContext.BaseDirectory, "..", "..", "..", "..", "bin", "Bratetec407_APP.bin" ) );
            }
            if( !File.Exists( savedApp ) )
            {
                savedApp = Path.GetFullPath( Path.Combine( AppContext.BaseDirectory, "..", "..", "..", "..", "..", "bin", "Bratetec407_APP.bin" ) );
            }
            if( File.Exists( savedApp ) )
            {
                txtAppPath.Text = savedApp;
                _lastAppPath = savedApp;
            }
            if( File.Exists( DefaultSc01SdImage ) )
                txtSc01Path.Text = DefaultSc01SdImage;
            RefreshPorts( true, true );
        }

        void MainForm_FormClosed( object sender, FormClosedEventArgs e )
        {
            // Only an existing file is saved, so a half-typed path doesn't replace the last good
            // one.
            string p = txtAppPath.Text.Trim();
            if( File.Exists( p ) )
                AppSettings.LastAppPath = p;
            elapsedTimer.Stop();
            // Cancels a running job so its token stops loops that check it, such as the SD chunk
            // loop. The link is then unsubscribed so no further lines are posted to the closing
            // form.
            if( _workCancel != null )
                _workCancel.Cancel();
            _link.LineReceived -= OnLineReceived;
            _link.Dispose();
        }

        void OnLineReceived( string line )
        {
            // Lines can still arrive while the form is being torn down; BeginInvoke on a disposed
            // form would throw.
            if( IsDisposed )
                return;
            if( IsDisplayFloodLine( line ) )
                return;
            BeginInvoke( new Action( () => AppendLog( line ) ) );
        }

        /// <summary>
        /// Returns true for chatter that should stay out of the log. The order matters: "&gt;SDHEX
        /// OK" is dropped before the "&gt;SD" rule keeps other SD replies, and only then is any
        /// other '&gt;' line dropped. So "&gt;SDNEW OK" is shown, "&gt;SDHEX OK" is hidden and
        /// "&gt;FOO" is hidden. Blank lines, "APPFLASH WRITE OK", "s*" and "r*" prefixes in either
        /// case, and an L or B followed by a digit are also hidden.
        /// </summary>
        static bool IsDisplayFloodLine( string line )
        {
            string s = line.TrimStart();
            if( s.Length == 0 )
                return true;
            if( s.StartsWith( "APPFLASH WRITE OK", StringComparison.OrdinalIgnoreCase ) )
                return true;
            if( s.StartsWith( ">SDHEX OK", StringComparison.OrdinalIgnoreCase ) )
                return true;
            if( s.StartsWith( ">SD", StringComparison.OrdinalIgnoreCase ) )
                return false;
            if( s[0] == '>' )
                return true;
            if( s.StartsWith( "s*", StringComparison.OrdinalIgnoreCase ) )
                return true;
            if( s.Length >= 2 && ( s[0] == 'r' || s[0] == 'R' ) && s[1] == '*' )
                return true;
            if( s.Length >= 2 && ( s[0] == 'L' || s[0] == 'l' ) && char.IsDigit( s[1] ) )
                return true;
            if( s.Length >= 2 && ( s[0] == 'B' || s[0] == 'b' ) && char.IsDigit( s[1] ) )
                return true;
            return false;
        }

        void RefreshPorts( bool probeTraffic, bool logPorts )
        {
            // The current selection or typed text wins over the saved setting, so a refresh
            // doesn't jump away from the port the user chose.
            string preferred = SelectedPortName();
            if( string.IsNullOrEmpty( preferred ) )
                preferred = AppSettings.LastPort;

            List<ComPortItem> ports = ComPorts.List();

            // Probing is skipped on drop-down (cmbPort_DropDown passes false) so opening the list
            // stays quick.
            if( probeTraffic )
                ComPorts.ProbeCh340Traffic( ports );

            cmbPort.BeginUpdate();
            cmbPort.Items.Clear();
            foreach( ComPortItem item in ports )
                cmbPort.Items.Add( item );
            cmbPort.EndUpdate();

            // Selection priority: first the last-used or typed port name, then the first port with
            // Bratetec407 traffic (only when probing), then the first CH340, then the first port. If
            // two names match ignoring case, the later one wins.
            int select = -1;
            for( int i = 0; i < ports.Count; i++ )
            {
                if( string.Equals( ports[i].PortName, preferred, StringComparison.OrdinalIgnoreCase ) )
                    select = i;
            }
            if( select < 0 && probeTraffic )
            {
                for( int i = 0; i < ports.Count; i++ )
                {
                    if( ports[i].HasBratetecTraffic )
                    {
                        select = i;
                        break;
                    }
                }
            }
            if( select < 0 )
            {
                for( int i = 0; i < ports.Count; i++ )
                {
                    if( ports[i].IsCh340 )
                    {
                        select = i;
                        break;
                    }
                }
            }
            if( select < 0 && ports.Count > 0 )
                select = 0;
            if( select >= 0 )
                cmbPort.SelectedIndex = select;

            // Only CH340 ports are logged, each marked when traffic was detected on it.
            if( !logPorts )
                return;
            foreach( ComPortItem item in ports )
            {
                if( item.IsCh340 )
                    AppendLog( item + ( item.HasBratetecTraffic ? "  (Bratetec407 traffic)" : "" ) );
            }
            if( ports.Count == 0 )
                AppendLog( "No COM ports found." );
        }

        void cmbPort_DropDown( object sender, EventArgs e )
        {
            RefreshPorts( false, false );
        }

        /// <summary>Master T0/T2/T4 or T255 for all CAN modules (APP UART6 only).</summary>
        bool ApplySelectedModule()
        {
            // The module number is the run of digits after 'T'. For "T10  module 6" the scan stops
            // at the space with digits = 3, so Substring(1, 2) gives "10". For "T255  all CAN
            // modules" it gives 255. A bare "T" yields an empty string and fails TryParse.
            string sel = cmbModule.Text;
            if( string.IsNullOrEmpty( sel ) || sel[0] != 'T' )
            {
                MessageBox.Show( this, "Select a module T (even, or T255=all).", RevisionHistory.Title );
                return false;
            }
            int digits = 1;
            while( digits < sel.Length && char.IsDigit( sel[digits] ) )
                digits++;
            int module;
            if( !int.TryParse( sel.Substring( 1, digits - 1 ), out module ) )
            {
                MessageBox.Show( this, "Select a module T (even, or T255=all).", RevisionHistory.Title );
                return false;
            }
            try
            {
                // Any rejection from the link is shown to the user, and the caller is told to stop
                // before starting work.
                _link.SetCanDevice( module );
                return true;
            }
            catch( Exception ex )
            {
                MessageBox.Show( this, ex.Message, RevisionHistory.Title );
                return false;
            }
        }

        string SelectedPortName()
        {
            // With a listed item the port name comes from it. Otherwise typed text is cut at the
            // first space, so "COM7  CH340" becomes "COM7".
            ComPortItem item = cmbPort.SelectedItem as ComPortItem;
            if( item != null )
                return item.PortName;
            string text = cmbPort.Text.Trim();
            int space = text.IndexOf( ' ' );
            if( space > 0 )
                text = text.Substring( 0, space );
            return text;
        }

        /// <summary>
        /// Toggles the link: if it is open, this closes it; otherwise it opens the selected port at
        /// the chosen baud.
        /// </summary>
        void Connect()
        {
            if( _link.IsOpen )
            {
                _link.Close();
                btnConnect.Text = "Connect";
                AppendLog( "Disconnected" );
                SetConnected( false );
                return;
            }

            string port = SelectedPortName();
            if( string.IsNullOrWhiteSpace( port ) )
            {
                MessageBox.Show( this, "Select the CH340 COM port (UART6).", RevisionHistory.Title );
                return;
            }
            // Falls back to 115200 when no integer baud item is selected.
            int baud = 115200;
            if( cmbBaud.SelectedItem is int )
                baud = (int)cmbBaud.SelectedItem;

            try
            {
                _link.Open( port, baud );
                AppSettings.LastPort = port;
                btnConnect.Text = "Disconnect";
                SetConnected( true );
                AppendLog( "Opened " + port + " at " + baud + " (UART6 CH340)" );
                // After opening, the serial display is stopped before the background identify so
                // its output doesn't mix with the replies. The identify uses whatever module the
                // link already holds, because ApplySelectedModule is not called here.
                _link.StopSerialDisplay();
                AppendLog( "Serial display off (0x04)" );
                RunWork( "Identify", ( cancel ) => _link.Identify( 8000 ) );
            }
            catch( Exception ex )
            {
                AppendLog( "Connect failed: " + ex.Message );
                MessageBox.Show( this, ex.Message, RevisionHistory.Title );
            }
        }

        /// <summary>
        /// Enables device actions only; Connect and the Browse buttons are handled by SetBusy.
        /// </summary>
        void SetConnected( bool connected )
        {
            btnIdentify.Enabled = connected;
            btnJumpBl.Enabled = connected;
            btnJumpApp.Enabled = connected;
            btnEraseApp.Enabled = connected;
            btnFlashApp.Enabled = connected;
            btnWriteSoap.Enabled = connected;
            btnSendSc01Sd.Enabled = connected;
            btnSend.Enabled = connected;
            txtCommand.Enabled = connected;
        }

        void btnBrowseApp_Click( object sender, EventArgs e )
        {
            using( var dlg = new OpenFileDialog() )
            {
                dlg.Filter = "APP binary (*.bin)|*.bin|All files (*.*)|*.*";
                dlg.Title = "APP image (linked at 0x08040000)";
                if( !string.IsNullOrEmpty( _lastAppPath ) )
                    dlg.FileName = _lastAppPath;
                if( dlg.ShowDialog( this ) != DialogResult.OK )
                    return;
                txtAppPath.Text = dlg.FileName;
                _lastAppPath = dlg.FileName;
                AppSettings.LastAppPath = dlg.FileName;
            }
        }

        void btnBrowseSoap_Click( object sender, EventArgs e )
        {
            using( var dlg = new OpenFileDialog() )
            {
                dlg.Filter = "SOAP text (*.txt;*.soap)|*.txt;*.soap|All files (*.*)|*.*";
                dlg.Title = "SOAP settings file";
                if( !string.IsNullOrEmpty( _lastSoapPath ) )
                    dlg.FileName = _lastSoapPath;
                if( dlg.ShowDialog( this ) != DialogResult.OK )
                    return;
                txtSoapPath.Text = dlg.FileName;
                _lastSoapPath = dlg.FileName;
            }
        }

        void btnIdentify_Click( object sender, EventArgs e )
        {
            if( !ApplySelectedModule() )
                return;
            RunWork( "Identify", ( cancel ) => _link.Identify( 8000 ) );
        }

        void btnJumpBl_Click( object sender, EventArgs e )
        {
            if( !ApplySelectedModule() )
                return;
            RunWork( "Jump to BL_APP", ( cancel ) => _link.JumpToBl( 8000 ) );
        }

        void btnJumpApp_Click( object sender, EventArgs e )
        {
            if( !ApplySelectedModule() )
                return;
            RunWork( "Jump To APP", ( cancel ) => _link.JumpToApp( 8000 ) );
        }

        void btnSend_Click( object sender, EventArgs e )
        {
            SendTypedCommand();
        }

        void txtCommand_KeyDown( object sender, KeyEventArgs e )
        {
            if( e.KeyCode != Keys.Enter )
                return;
            // Marks Enter as handled and suppresses the key press so the text box doesn't beep or
            // insert a newline.
            e.Handled = true;
            e.SuppressKeyPress = true;
            SendTypedCommand();
        }

        void SendTypedCommand()
        {
            string cmd = txtCommand.Text.Trim();
            if( cmd.Length == 0 )
                return;
            // No module is applied here; the line goes to whatever CAN device the link was last
            // set to.
            RunWork( "Send " + cmd, ( cancel ) => _link.SendLine( cmd, null, 3000 ) );
        }

        void btnEraseApp_Click( object sender, EventArgs e )
        {
            if( !ApplySelectedModule() )
                return;
            if( MessageBox.Show( this,
                "Jump to BL then erase APP flash (sectors 6-7)? Bratetec407 BootApp and SOAP stay.",
                RevisionHistory.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation ) != DialogResult.OK )
                return;

            // The JumpToBl reply is discarded; only the EraseApp reply, with its 30 s limit,
            // becomes the logged result.
            RunWork( "Erase APP", ( cancel ) =>
            {
                _link.JumpToBl( 8000 );
                return _link.EraseApp( 30000 );
            } );
        }

        void btnFlashApp_Click( object sender, EventArgs e )
        {
            // The module is applied before the file check, so the link's CAN device changes even
            // when the file is then rejected.
            string path = txtAppPath.Text.Trim();
            if( !ApplySelectedModule() )
                return;
            if( !File.Exists( path ) )
            {
                MessageBox.Show( this, "Choose an APP .bin file.", RevisionHistory.Title );
                return;
            }
            AppSettings.LastAppPath = path;
            _lastAppPath = path;
            barProgress.Value = 0;
            barProgress.Maximum = 100;
            lblStatus.Text = "Starting flash...";
            // The caption reads _link.CanDevice after ApplySelectedModule has set it.
            // _progressCaption stays empty, so the status shows plain byte counts.
            RunWork( "Flash APP T" + _link.CanDevice, ( cancel ) =>
            {
                byte[] image = File.ReadAllBytes( path );
                return _link.WriteAppBinary( image, ReportProgress, cancel );
            } );
        }

        void btnWriteSoap_Click( object sender, EventArgs e )
        {
            string path = txtSoapPath.Text.Trim();
            if( !File.Exists( path ) )
            {
                MessageBox.Show( this, "Choose a SOAP text file.", RevisionHistory.Title );
                return;
            }
            // No module is applied; the SOAP write uses the link's current CAN device.
            RunWork( "Write SOAP", ( cancel ) => _link.WriteSoapFile( path, ReportProgress, cancel ) );
        }

        void btnBrowseSc01_Click( object sender, EventArgs e )
        {
            using( var dlg = new OpenFileDialog() )
            {
                dlg.Filter = "SC01 binary (*.bin)|*.bin|All files (*.*)|*.*";
                dlg.Title = "SC01 file for the SD card (SDNEW / SDHEX, no SDUPD)";
                if( !string.IsNullOrEmpty( txtSc01Path.Text ) )
                    dlg.FileName = txtSc01Path.Text;
                if( dlg.ShowDialog( this ) != DialogResult.OK )
                    return;
                txtSc01Path.Text = dlg.FileName;
            }
        }

        void btnSendSc01Sd_Click( object sender, EventArgs e )
        {
            if( !ApplySelectedModule() )
                return;
            // The combo can select other modules or T255, and ApplySelectedModule will have
            // already set them on the link before this check refuses to continue.
            if( _link.CanDevice != 0 )
            {
                MessageBox.Show( this, "SC01 SD relay runs on master T0 only.", RevisionHistory.Title );
                return;
            }
            _releasePortWhenSdDone = false;
            StartSc01SdSend();
        }

        /// <summary>
        /// Entry point for other code: it throws if the file is missing and forces module T0. The
        /// port is reopened only when it is closed or the name differs. The port is set for release
        /// when the job ends, and the result arrives through Sc01SdStatus and Sc01SdFinished.
        /// </summary>
        public void BeginSc01SdSend( string portName, int baudRate, string filePath )
        {
            if( !File.Exists( filePath ) )
                throw new FileNotFoundException( filePath );

            txtSc01Path.Text = filePath;
            cmbPort.Text = portName;
            if( cmbBaud.Items.Contains( baudRate ) )
                cmbBaud.SelectedItem = baudRate;
            cmbModule.SelectedIndex = 0;
            _link.SetCanDevice( 0 );

            // Reuses an already-open link on the same port without changing its baud rate.
            if( !_link.IsOpen || _link.PortName != portName )
            {
                _link.Open( portName, baudRate );
                btnConnect.Text = "Disconnect";
                SetConnected( true );
                AppendLog( "Opened " + portName + " at " + baudRate + " (UART6 CH340)" );
            }

            _releasePortWhenSdDone = true;
            StartSc01SdSend();
        }

        /// <summary>
        /// Resets the caption, log mark and progress bar, and truncates the temp SD log before the
        /// worker starts. Failure to truncate is ignored.
        /// </summary>
        void StartSc01SdSend()
        {
            string path = txtSc01Path.Text.Trim();
            if( !File.Exists( path ) )
            {
                MessageBox.Show( this, "Choose the SC01 .bin to write on the card.", RevisionHistory.Title );
                return;
            }

            _progressCaption = "SC01 SD ";
            _sdLogMark = 0;
            barProgress.Value = 0;
            barProgress.Maximum = 100;
            lblStatus.Text = "SC01 SD starting";
            string sdLog = Path.Combine( Path.GetTempPath(), "ssd-sd.log" );
            try
            {
                File.WriteAllText( sdLog, "" );
            }
            catch { }
            RunWork( "SC01 SD", ( cancel ) => SendSc01FileToSd( path, cancel ) );
        }

        string SendSc01FileToSd( string path, CancellationToken cancel )
        {
            _link.StopSerialDisplay();
            string name = Path.GetFileName( path );
            if( string.IsNullOrEmpty( name ) )
                return "ERROR: SC01 file name is empty";

            // Passes ">SDNEW OK" with a 15000 ms limit to SendLine. The reply is logged on one
            // line via OneSdLine.
            string sdNewReply = _link.SendLine( "SDNEW " + name, ">SDNEW OK", 15000 );
            AppendLog( "SDNEW " + OneSdLine( sdNewReply ) );
            NoteSdFile( "SDNEW " + OneSdLine( sdNewReply ) );

            byte[] data = File.ReadAllBytes( path );
            NoteSdFile( "SD file " + data.Length + " bytes" );
            ReportProgress( 0, data.Length );

            int offset = 0;
            int lineNumber = 0;
            while( offset < data.Length )
            {
                // Checked before each chunk, so a cancel stops between lines and surfaces as an
                // ERROR result from RunWork's catch.
                cancel.ThrowIfCancellationRequested();
                int take = data.Length - offset;
                if( take > Sc01SdBytesPerLine )
                    take = Sc01SdBytesPerLine;

                // BitConverter gives "0A-1B-..." and removing the dashes packs two hex digits per
                // byte, so a full 100-byte chunk becomes 200 characters.
                string hex = BitConverter.ToString( data, offset, take ).Replace( "-", "" );
                _link.SendLine( "SDHEX " + hex, ">SDHEX OK", 15000 );
                offset += take;
                lineNumber++;
                ReportProgress( offset, data.Length );
                // Logs when 100000 or more bytes have passed since the last entry, and always for
                // the final chunk. For a 250000-byte file that is at 100000, 200000 and 250000,
                // with line counts of 1000, 2000 and 2500.
                if( offset - _sdLogMark >= 100000 || offset == data.Length )
                {
                    _sdLogMark = offset;
                    string line = "SD " + offset + "/" + data.Length + " lines " + lineNumber;
                    AppendLog( line );
                    NoteSdFile( line );
                }
            }

            string doneLine = "SD DONE " + offset + "/" + data.Length + " lines " + lineNumber;
            NoteSdFile( doneLine );
            return doneLine;
        }

        /// <summary>
        /// Appends a timestamped line to ssd-sd.log in the temp folder. Every error is swallowed so
        /// a logging failure never aborts a transfer.
        /// </summary>
        static void NoteSdFile( string line )
        {
            try
            {
                string tempPath = Path.GetTempPath();
                string logPath = Path.Combine( tempPath, "ssd-sd.log" );
                string stamp = DateTime.Now.ToString( "HH:mm:ss" ) + " " + line + Environment.NewLine;
                File.AppendAllText( logPath, stamp );
            }
            catch { }
        }

        /// <summary>
        /// Collapses CR and LF to spaces and caps the text at 180 characters so a multi-line reply
        /// fits on one log line; null or blank input gives "".
        /// </summary>
        static string OneSdLine( string text )
        {
            if( string.IsNullOrWhiteSpace( text ) )
                return "";
            string joined = text.Replace( "\r", " " ).Replace( "\n", " " ).Trim();
            if( joined.Length > 180 )
                return joined.Substring( 0, 180 );
            return joined;
        }

        /// <summary>Throttle UI updates without starving BL ACKs (20 Hz).</summary>
        void ReportProgress( int bytesDone, int bytesTotal )
        {
            // Called from the worker thread. The throttle check runs there, and only the label and
            // bar updates are posted to the UI.
            if( IsDisposed )
                return;
            DateTime now = DateTime.UtcNow;
            // Intermediate updates within 50 ms of the last one are dropped, but the first (0) and
            // final (bytesDone == bytesTotal) updates always pass.
            if( bytesDone != 0 && bytesDone != bytesTotal
                && ( now - _lastProgressUi ).TotalMilliseconds < 50 )
                return;
            _lastProgressUi = now;
            BeginInvoke( new Action( () =>
            {
                // The bar's maximum becomes the byte total (at least 1) and the value is clamped
                // to 0..total.
                int total = Math.Max( bytesTotal, 1 );
                barProgress.Maximum = total;
                int value = Math.Min( Math.Max( bytesDone, 0 ), total );
                // Setting one above the target and then back makes the bar draw the new value at
                // once instead of animating toward it; this is skipped at the maximum, where value
                // + 1 would be out of range.
                if( value < barProgress.Maximum )
                    barProgress.Value = value + 1;
                barProgress.Value = value;
                if( barProgress.ProgressBar != null )
                    barProgress.ProgressBar.Refresh();
                // Multiplies as long so large byte counts can't overflow; 250000 of 1000000 gives
                // 25%.
                int pct = (int)(value * 100L / total);
                lblStatus.Text = _progressCaption + value + " / " + total + "  (" + pct + "%)";
                lblElapsed.Text = FormatElapsed( DateTime.UtcNow - _workStartedUtc );
                if( Sc01SdStatus != null )
                    Sc01SdStatus( lblStatus.Text );
            } ) );
        }

        void elapsedTimer_Tick( object sender, EventArgs e )
        {
            if( _workStartedUtc == DateTime.MinValue )
                return;
            lblElapsed.Text = FormatElapsed( DateTime.UtcNow - _workStartedUtc );
        }

        /// <summary>
        /// Negative spans show as zero. Minutes are not capped at 59: 125.7 s gives "Elapsed 02:05"
        /// and 3700 s gives "Elapsed 61:40".
        /// </summary>
        static string FormatElapsed( TimeSpan elapsed )
        {
            if( elapsed.TotalSeconds < 0 )
                elapsed = TimeSpan.Zero;
            int totalSeconds = (int)elapsed.TotalSeconds;
            int minutes = totalSeconds / 60;
            int seconds = totalSeconds % 60;
            return "Elapsed " + minutes.ToString( "00" ) + ":" + seconds.ToString( "00" );
        }

        /// <summary>
        /// The only path to the device for jobs. It requires an open link and no running job. It
        /// disables the UI, starts the elapsed timer, and runs the work delegate on the thread
        /// pool. The delegate returns a result string.
        /// </summary>
        void RunWork( string title, Func<CancellationToken, string> work )
        {
            if( !_link.IsOpen )
            {
                MessageBox.Show( this, "Connect first.", RevisionHistory.Title );
                return;
            }
            if( _workCancel != null )
            {
                MessageBox.Show( this, "A transfer is already running.", RevisionHistory.Title );
                return;
            }
            _workCancel = new CancellationTokenSource();
            CancellationToken cancel = _workCancel.Token;
            SetBusy( true );
            _workStartedUtc = DateTime.UtcNow;
            lblElapsed.Text = "Elapsed 00:00";
            elapsedTimer.Start();
            lblStatus.Text = title + "...";
            AppendLog( title + " started" );

            // Exceptions, including cancellation, become an "ERROR: " string, with the exception
            // type name when the message is blank, so FinishWork sees only strings.
            Task.Run( () =>
            {
                try
                {
                    return work( cancel );
                }
                catch( Exception ex )
                {
                    string msg = ex.Message;
                    if( string.IsNullOrWhiteSpace( msg ) )
                        msg = ex.GetType().Name;
                    return "ERROR: " + msg;
                }
            } ).ContinueWith( task =>
            {
                if( IsDisposed )
                    return;
                if( InvokeRequired )
                    BeginInvoke( new Action( () => FinishWork( task ) ) );
                else
                    FinishWork( task );
            } );
        }

        /// <summary>
        /// Runs on the UI thread. A result starting with "ERROR" (any case) is logged in the fail
        /// colour and cut to its first line and 120 characters for the status bar. "SD DONE" is
        /// shown as is, and anything else shows "Done".
        /// </summary>
        void FinishWork( Task<string> task )
        {
            elapsedTimer.Stop();
            lblElapsed.Text = FormatElapsed( DateTime.UtcNow - _workStartedUtc );
            string result = "ERROR: (no result)";
            try
            {
                // A null result from the work keeps the "ERROR: (no result)" default.
                result = task.Result ?? result;
            }
            catch( Exception ex )
            {
                result = "ERROR: " + ( ex.InnerException ?? ex ).Message;
            }
            bool failed = result.StartsWith( "ERROR", StringComparison.OrdinalIgnoreCase );
            AppendLog( result, failed ? UiStyle.LogFail : UiStyle.LogPass );
            if( failed )
            {
                string summary = result;
                int cut = result.IndexOfAny( new char[] { '\r', '\n' } );
                if( cut > 0 )
                    summary = result.Substring( 0, cut );
                if( summary.Length > 120 )
                    summary = summary.Substring( 0, 120 );
                lblStatus.Text = summary;
                if( _progressCaption.Length > 0 )
                    NoteSdFile( summary );
            }
            else if( result.StartsWith( "SD DONE", StringComparison.OrdinalIgnoreCase ) )
                lblStatus.Text = result;
            else
                lblStatus.Text = "Done";
            if( Sc01SdStatus != null )
                Sc01SdStatus( lblStatus.Text );
            // The caption is cleared before the release steps so the next job starts without the
            // SD prefix.
            _progressCaption = "";
            if( _releasePortWhenSdDone )
                ReleasePortAfterSc01Sd();
            if( _releasePortWhenEraseDone )
                ReleasePortAfterErase();
            SetBusy( false );
            // Clearing _workCancel last is what allows RunWork to accept the next job.
            if( _workCancel != null )
                _workCancel.Dispose();
            _workCancel = null;
        }

        /// <summary>
        /// Device actions need both an idle state and an open link. Connect and the three Browse
        /// buttons only need idle.
        /// </summary>
        void SetBusy( bool busy )
        {
            btnIdentify.Enabled = !busy && _link.IsOpen;
            btnJumpBl.Enabled = !busy && _link.IsOpen;
            btnJumpApp.Enabled = !busy && _link.IsOpen;
            btnEraseApp.Enabled = !busy && _link.IsOpen;
            btnFlashApp.Enabled = !busy && _link.IsOpen;
            btnWriteSoap.Enabled = !busy && _link.IsOpen;
            btnSendSc01Sd.Enabled = !busy && _link.IsOpen;
            btnBrowseSc01.Enabled = !busy;
            btnSend.Enabled = !busy && _link.IsOpen;
            txtCommand.Enabled = !busy && _link.IsOpen;
            btnConnect.Enabled = !busy;
            btnBrowseApp.Enabled = !busy;
            btnBrowseSoap.Enabled = !busy;
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// The flag is cleared first so a later job started from the buttons does not close the
        /// port.
        /// </summary>
        void ReleasePortAfterSc01Sd()
        {
            _releasePortWhenSdDone = false;
            _link.Close();
            btnConnect.Text = "Connect";
            SetConnected( false );
            AppendLog( "COM returned to the serial display" );
            if( Sc01SdFinished != null )
                Sc01SdFinished();
        }

        /// <summary>
        /// Erase APP flash on T2, T4 and T0, putting master T0 back into BL before each other module.
        /// </summary>
        string EraseAmplifierApp()
        {
            int[] modules = new int[] { 2, 4, 0 };
            string log = "";
            foreach( int module in modules )
            {
                if( module != 0 )
                {
                    _link.SetCanDevice( 0 );
                    log += "T0 stay BL\n" + _link.JumpToBl( 8000 ) + "\n";
                }
                _link.SetCanDevice( module );
                log += "T" + module + " jump BL\n" + _link.JumpToBl( 8000 ) + "\n";
                string result = _link.EraseApp( 30000 );
                if( result.IndexOf( "APPFLASH ERASE OK", StringComparison.OrdinalIgnoreCase ) < 0 )
                    throw new InvalidOperationException( "T" + module + " erase did not report APPFLASH ERASE OK\n" + result );
                log += "T" + module + " " + result.Trim() + "\n";
            }
            return log;
        }

        void btnRefresh_Click( object sender, EventArgs e )
        {
            RefreshPorts( true, true );
        }

        void btnConnect_Click( object sender, EventArgs e )
        {
            Connect();
        }

        /// <summary>
        /// Entry point for other code: it throws if a job is running, then always closes and
        /// reopens the port at the given baud. It stops the serial display and runs
        /// EraseAmplifierApp with the port set for release afterwards.
        /// </summary>
        public void BeginEraseAmplifierApp( string portName, int baudRate )
        {
            if( _workCancel != null )
                throw new InvalidOperationException( "A transfer is already running." );
            if( _link.IsOpen )
                _link.Close();
            cmbPort.Text = portName;
            if( cmbBaud.Items.Contains( baudRate ) )
                cmbBaud.SelectedItem = baudRate;
            _link.Open( portName, baudRate );
            btnConnect.Text = "Disconnect";
            SetConnected( true );
            AppendLog( "Opened " + portName + " at " + baudRate + " for APP erase" );
            _link.StopSerialDisplay();
            _releasePortWhenEraseDone = true;
            RunWork( "Erase 407 AP", ( cancel ) => EraseAmplifierApp() );
        }

        void ReleasePortAfterErase()
        {
            _releasePortWhenEraseDone = false;
            _link.Close();
            btnConnect.Text = "Connect";
            SetConnected( false );
            AppendLog( "COM returned to the serial display" );
            if( EraseAppFinished != null )
                EraseAppFinished();
        }

        /// <summary>
        /// Safe to call from any thread: off the UI thread it re-posts itself, and empty text or a
        /// disposed log box is ignored.
        /// </summary>
        void AppendLog( string text, Color? color = null )
        {
            if( string.IsNullOrEmpty( text ) || txtLog.IsDisposed )
                return;
            if( txtLog.InvokeRequired )
            {
                txtLog.BeginInvoke( (Action)( () => AppendLog( text, color ) ) );
                return;
            }
            // Each entry gets a local HH:mm:ss stamp, trailing whitespace trimmed and exactly one
            // newline.
            string stamped = DateTime.Now.ToString( "HH:mm:ss" ) + "  " + text.TrimEnd() + Environment.NewLine;
            bool wasReadOnly = txtLog.ReadOnly;
            try
            {
                // ReadOnly is lifted so SelectedText can insert at the end with its own colour. If
                // that throws, plain AppendText is used without colour.
                txtLog.ReadOnly = false;
                txtLog.SelectionStart = txtLog.TextLength;
                txtLog.SelectionLength = 0;
                txtLog.SelectionColor = color ?? UiStyle.LogInk;
                txtLog.SelectedText = stamped;
            }
            catch
            {
                txtLog.AppendText( stamped );
            }
            finally
            {
                // Restores ReadOnly, resets the colour so later text isn't tinted, and scrolls to
                // the new entry.
                txtLog.ReadOnly = wasReadOnly;
                txtLog.SelectionColor = UiStyle.LogInk;
                txtLog.ScrollToCaret();
            }
        }

        protected override void Dispose( bool disposing )
        {
            // components holds the elapsed timer, so disposing it stops and releases the timer.
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the controls and a nine-row layout. The first eight rows size to their content
        /// and the last row, the log, takes the remaining height. The status strip holds the
        /// progress bar, status label and elapsed label, and the elapsed timer ticks every 250 ms.
        /// Only the port combo, Refresh, Connect and Browse buttons start enabled; SetConnected
        /// enables the rest.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
            var lblPort = new Label { Text = "Port", AutoSize = true };
            var lblBaud = new Label { Text = "Baud", AutoSize = true };
            var lblApp = new Label { Text = "APP .bin", AutoSize = true };
            var lblSoap = new Label { Text = "SOAP", AutoSize = true };
            cmbPort = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, Dock = DockStyle.Fill };
            cmbBaud = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
            btnRefresh = new Button { Text = "Refresh", Width = 90, Height = 32 };
            btnConnect = new Button { Text = "Connect", Width = 100, Height = 32 };
            btnIdentify = new Button { Text = "Identify", Width = 100, Height = 32, Enabled = false };
            var lblModule = new Label { Text = "Module T", AutoSize = true };
            cmbModule = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            btnJumpBl = new Button { Text = "Jump BL", Width = 100, Height = 32, Enabled = false };
            btnJumpApp = new Button { Text = "Jump APP", Width = 100, Height = 32, Enabled = false };
            txtAppPath = new TextBox { Dock = DockStyle.Fill };
            btnBrowseApp = new Button { Text = "Browse", Width = 80, Height = 32 };
            btnFlashApp = new Button { Text = "Flash APP", Width = 110, Height = 32, Enabled = false };
            btnEraseApp = new Button { Text = "Erase APP", Width = 110, Height = 32, Enabled = false };
            txtSoapPath = new TextBox { Dock = DockStyle.Fill };
            btnBrowseSoap = new Button { Text = "Browse", Width = 80, Height = 32 };
            btnWriteSoap = new Button { Text = "Write SOAP", Width = 110, Height = 32, Enabled = false };
            statusStrip = new StatusStrip { Dock = DockStyle.Bottom, SizingGrip = false, Height = 32, Padding = new Padding( 4, 2, 4, 2 ) };
            barProgress = new ToolStripProgressBar
            {
                AutoSize = false,
                Width = 140,
                Height = 18,
                Style = ProgressBarStyle.Continuous,
                Minimum = 0,
                Maximum = 100,
                Alignment = ToolStripItemAlignment.Left
            };
            lblStatus = new ToolStripStatusLabel { Text = "Idle", Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            lblElapsed = new ToolStripStatusLabel { Text = "Elapsed 00:00", AutoSize = true, TextAlign = ContentAlignment.MiddleRight };
            elapsedTimer = new System.Windows.Forms.Timer( components ) { Interval = 250 };
            elapsedTimer.Tick += elapsedTimer_Tick;
            statusStrip.Items.Add( barProgress );
            statusStrip.Items.Add( lblStatus );
            statusStrip.Items.Add( lblElapsed );
            txtSc01Path = new TextBox { Dock = DockStyle.Fill };
            btnBrowseSc01 = new Button { Text = "Browse", Width = 80, Height = 32 };
            btnSendSc01Sd = new Button { Text = "Send SD", Width = 110, Height = 32, Enabled = false };
            txtCommand = new TextBox { Dock = DockStyle.Fill, Enabled = false };
            btnSend = new Button { Text = "Send", Width = 80, Height = 32, Enabled = false };
            txtLog = new RichTextBox
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                WordWrap = false,
                HideSelection = false,
                DetectUrls = false,
                Font = new Font( "Consolas", 12f, FontStyle.Regular, GraphicsUnit.Point )
            };

            cmbPort.DropDown += cmbPort_DropDown;
            btnRefresh.Click += btnRefresh_Click;
            btnConnect.Click += btnConnect_Click;
            btnIdentify.Click += btnIdentify_Click;
            btnJumpBl.Click += btnJumpBl_Click;
            btnJumpApp.Click += btnJumpApp_Click;
            btnBrowseApp.Click += btnBrowseApp_Click;
            btnFlashApp.Click += btnFlashApp_Click;
            btnEraseApp.Click += btnEraseApp_Click;
            btnBrowseSoap.Click += btnBrowseSoap_Click;
            btnWriteSoap.Click += btnWriteSoap_Click;
            btnBrowseSc01.Click += btnBrowseSc01_Click;
            btnSendSc01Sd.Click += btnSendSc01Sd_Click;
            btnSend.Click += btnSend_Click;
            txtCommand.KeyDown += txtCommand_KeyDown;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 9, Padding = new Padding( 6 ) };
            for( int row = 0; row < 8; row++ )
                layout.RowStyles.Add( new RowStyle( SizeType.AutoSize ) );
            layout.RowStyles.Add( new RowStyle( SizeType.Percent, 100f ) );

            TableLayoutPanel portRow = FillRow( lblPort, cmbPort, btnRefresh );
            TableLayoutPanel baudRow = FillRow( lblBaud, cmbBaud, btnConnect, btnIdentify );
            TableLayoutPanel moduleRow = FillRow( lblModule, cmbModule, btnJumpBl, btnJumpApp );
            TableLayoutPanel appRow = FillRow( lblApp, txtAppPath, btnBrowseApp );
            TableLayoutPanel flashRow = FillRow( btnFlashApp, btnEraseApp );
            TableLayoutPanel soapRow = FillRow( lblSoap, txtSoapPath, btnBrowseSoap, btnWriteSoap );
            var lblSc01 = new Label { Text = "SC01 SD", AutoSize = true };
            TableLayoutPanel sc01Row = FillRow( lblSc01, txtSc01Path, btnBrowseSc01, btnSendSc01Sd );
            var lblCommand = new Label { Text = "M-code", AutoSize = true };
            TableLayoutPanel commandRow = FillRow( lblCommand, txtCommand, btnSend );

            layout.Controls.Add( portRow, 0, 0 );
            layout.Controls.Add( baudRow, 0, 1 );
            layout.Controls.Add( moduleRow, 0, 2 );
            layout.Controls.Add( appRow, 0, 3 );
            layout.Controls.Add( flashRow, 0, 4 );
            layout.Controls.Add( soapRow, 0, 5 );
            layout.Controls.Add( sc01Row, 0, 6 );
            layout.Controls.Add( commandRow, 0, 7 );
            layout.Controls.Add( txtLog, 0, 8 );

            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size( 580, 720 );
            MinimumSize = new Size( 0, 0 );
            StartPosition = FormStartPosition.Manual;
            Text = RevisionHistory.TitleBar;
            Controls.Add( layout );
            Controls.Add( statusStrip );
            ResumeLayout( false );
        }

        /// <summary>
        /// Builds a one-row table with one column per control. A control docked Fill gets a 100%
        /// column and stretches left to right, while the others get auto-size columns anchored
        /// left. A row of a label, text box and button therefore sizes the label and button to fit
        /// and gives the text box the rest.
        /// </summary>
        static TableLayoutPanel FillRow( params Control[] cells )
        {
            var row = new TableLayoutPanel
            {
                AutoSize = true,
                ColumnCount = cells.Length,
                Dock = DockStyle.Fill,
                Margin = new Padding( 0, 2, 0, 2 )
            };
            for( int i = 0; i < cells.Length; i++ )
            {
                Control cell = cells[i];
                bool fill = cell.Dock == DockStyle.Fill;
                row.ColumnStyles.Add( fill
                    ? new ColumnStyle( SizeType.Percent, 100f )
                    : new ColumnStyle( SizeType.AutoSize ) );
                cell.Anchor = fill
                    ? AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
                    : AnchorStyles.Left;
                row.Controls.Add( cell, i, 0 );
            }
            return row;
        }
    }
}
