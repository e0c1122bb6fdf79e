/*
 * Keeps MainForm.main.settings and the controls of this settings page in step, and lets the user
 * start and stop one HSMS link and two serial links. The constructor fills the adapter, port and
 * baud lists and attaches their handlers. It stacks panels that share a location and then calls
 * UpdateControl, which copies every stored setting into the controls. From then on, each checkbox
 * or list handler writes one value back into the shared settings object and saves it with
 * SaveDefaultConfig. A serial link that is open is closed and reopened so that a new port or baud
 * takes effect. Other code drives the page through ConnectHSMS, AutoRunProgress,
 * DisconnectBothSerialPorts, SetHsmsConnectStatus, AddLog and the activity properties.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.IO.Ports;

namespace CALLANOR.View
{
    public partial class SettingsView : UserControl
    {
        /// <summary>
        /// Controls that the designer part creates; only the ones that code in this file reads or
        /// writes are described where they are used.
        /// </summary>
        private Control.HBoardPanel hPanel1;
        private Control.HPanel panelHSMS;
        private Control.HLabel hLabel1;
        private Control.HButton btnConnect;
        private Control.HLabel lblGateway;
        private Control.HLabel lblSubnet;
        private Control.HLabel lblIPAddress;
        private Control.HLabel hLabel5;
        private Control.HLabel hLabel3;
        private Control.HImageButton btnHome;
        private Control.HImageButton btnExit;
        private Control.HComboBox cmbNetworkAdapters;
        private Control.HPanel panelRss02;
        private Control.HComboBox cmbBaudSpeed02;
        private Control.HComboBox cmbPort02;
        private Control.HLabel hLabel7;
        private Control.HLabel hLabel8;
        private Control.HPanel panelRss01;
        private Control.HComboBox cmbBaudSpeed01;
        private Control.HComboBox cmbPort01;
        private Control.HCheckBox chkRss01AutoRun;
        private Control.HButton btnConnectRss01;
        private Control.HLabel hLabel10;
        private Control.HLabel hLabel12;
        private Control.HPanel hPanel6;
        private Control.HPanel hPanel7;
        private Control.HStatusPanel statusPanelHsms;
        private Control.HStatusPanel statusPanelRss02;
        private Control.HStatusPanel statusPanelRss01;
        private Control.HLogPanel logPanel;
        private Control.HImageButton btLastLog;
        private Control.HImageButton btFirstLog;
        private Control.HImageButton btTimer;
        private Control.HImageButton btClean;
        private Control.HCheckBox chkHsmsInLog;
        private Control.HCheckBox chkRss02OutLog;
        private Control.HCheckBox chkRss02InLog;
        private Control.HCheckBox chkRss02AutoRun;
        private Control.HButton btnConnectRss02;
        private Control.HCheckBox chkHsmsOutLog;
        private Control.HCheckBox chkRss01OutLog;
        private Control.HCheckBox chkRss01InLog;
        private Control.HCheckBox chkAutoHSMS;
        private Control.HPanel panelFunctions;
        private Control.HPanel panelSecsFunctions;
        private Control.HImageButton chkHex;
        private Control.HLabel lblStatusLog;
        private Control.HLabel lblGeneralLog;
        private Control.HLogPanel StatuslogPanel;
        private Control.HImageButton btnUpdate;
        private Control.HRadio rdoFuncSimple;
        private Control.HRadio rdoFuncSecsSerial;
        private Control.HPanel panelVariables;
        private Control.HRadio rdoFuncHsms;
        private Control.HLabel lblHeader;
        public Control.HLabel lblTime;
        public Control.HLabel lblTemp;
        public Control.HLabel lblRevision;
        private Control.HImageButton btnSaveToFile;
        private Control.HImageButton btnSaveToDefault;
        private Control.HImageButton btnLoadSettings;
        private Control.HRadio rdoVariables;
        private Control.HRadio rdoFunctions;
        private Control.HRadio rdoSettings;
        private PictureBox pictureBox1;
        private Control.HLabel hLabel19;
        private Control.HEditor etDeviceID;
        private Control.HPanel panelLiveData;
        private Control.HEditor etVarDispFlag;
        private Control.HEditor etVarTC2;
        private Control.HEditor etVarTC1;
        private Control.HEditor etVarBathTemp;
        private Control.HEditor etVarPower2;
        private Control.HEditor etVarPower1;
        private Control.HEditor etVarFrequency2;
        private Control.HEditor etVarTC6;
        private Control.HEditor etVarFrequency1;
        private Control.HEditor etVarChannelNumber;
        private Control.HEditor etVarAmpUnit;
        private Control.HLabel hLabel13;
        private Control.HLabel hLabel18;
        private Control.HLabel hLabel17;
        private Control.HLabel hLabel16;
        private Control.HLabel hLabel15;
        private Control.HLabel hLabel14;
        private Control.HLabel hLabel11;
        private Control.HLabel hLabel6;
        private Control.HLabel hLabel4;
        private Control.HLabel hLabel9;
        private Control.HLabel hLabel2;
        private Control.HPanel panelDesiredVars;
        private Control.HEditor etMaxTemp;
        private Control.HEditor etMinTemp;
        private Control.HEditor etDesiredTemp;
        private Control.HEditor etDesiredPower;
        private Control.HEditor etProcessTime;
        private Control.HLabel hLabel20;
        private Control.HLabel hLabel27;
        private Control.HLabel hLabel28;
        private Control.HLabel hLabel29;
        private Control.HLabel hLabel30;
        private Control.HPanel panelFrequency;
        private Control.HEditor etFrequency5;
        private Control.HEditor etFrequency4;
        private Control.HEditor etFrequency3;
        private Control.HEditor etFrequency2;
        private Control.HEditor etFrequency1;
        private Control.HLabel hLabel23;
        private Control.HLabel hLabel25;
        private Control.HEditor etFrequency8;
        private Control.HEditor etFrequency7;
        private Control.HEditor etFrequency6;
        private Control.HLabel hLabel32;
        private Control.HLabel hLabel31;
        private Control.HLabel hLabel26;
        private Control.HLabel hLabel24;
        private Control.HLabel hLabel22;
        private Control.HLabel hLabel21;
        private Control.HImageButton btnGoforwardVariable;
        private Control.HImageButton btnGobackVariable;
        private Control.HLabel lblVariableHeader;
        private Control.HPanel panelSecsParams;
        private Control.HEditor etLiveSecsRetrys;
        private Control.HEditor etLiveTimer2Load;
        private Control.HEditor etLiveTimer1Load;
        private Control.HEditor etSecsRetrysReloadValue;
        private Control.HEditor etTimer2ReLoadValue;
        private Control.HEditor etTimer1ReLoadValue;
        private Control.HLabel hLabel34;
        private Control.HLabel hLabel33;
        private Control.HLabel hLabel37;
        private Control.HLabel hLabel36;
        private Control.HEditor etLastSentStream;
        private Control.HEditor etXmtFail;
        private Control.HEditor etXmtPass;
        private Control.HEditor etXmt;
        private Control.HEditor etXmtCalcuated;
        private Control.HEditor hEditor10;
        private Control.HEditor etLastRcvStream;
        private Control.HEditor etRcvLength;
        private Control.HEditor etRcvFail;
        private Control.HEditor etRcvPass;
        private Control.HEditor etRcv;
        private Control.HEditor etRcvCalcuated;
        private Control.HEditor hEditor9;
        private Control.HLabel hLabel45;
        private Control.HLabel hLabel44;
        private Control.HLabel hLabel43;
        private Control.HLabel hLabel42;
        private Control.HLabel hLabel41;
        private Control.HLabel hLabel40;
        private Control.HLabel hLabel39;
        private Control.HEditor etXmtSystemBytes;
        private Control.HEditor etRcvSystemBytes;
        private Control.HLabel hLabel35;
        private Control.HEditor etSecs1Flag;
        private Control.HEditor etLastSentFunc;
        private Control.HEditor etLastRcvFunc;
        /// <summary>
        /// WinForms timer of this page; no code in this file starts it or handles its ticks.
        /// </summary>
        private System.Windows.Forms.Timer timerGuiUpdate;
        private Control.HEditor etXmtLength;
        private Control.HRadio rdoManualFilter;
        private Control.HRadio rdoManualSend;
        private Control.HPanel hPanel2;
        private Control.HPanel panelManualSend;
        private Control.HButton btnS7F1;
        private Control.HButton btnS2F21;
        private Control.HButton btnS2F19;
        private Control.HButton btnS1F5;
        private Control.HButton btnS1F1;
        private Control.HButton btnS7F5;
        private Control.HButton btnS7F3;
        private Control.HPanel panelManualFilter;
        private Control.HCheckBox chkFilterS1F1;
        private Control.HLabel hLabel38;
        private Control.HCheckBox chkFilterS1F2;
        private Control.HLabel hLabel46;
        private Control.HCheckBox chkFilterS7F6;
        private Control.HCheckBox chkFilterS7F4;
        private Control.HCheckBox chkFilterS7F2;
        private Control.HCheckBox chkFilterS2F22;
        private Control.HCheckBox chkFilterS2F20;
        private Control.HCheckBox chkFilterS1F6;
        private Control.HCheckBox chkFilterS7F5;
        private Control.HCheckBox chkFilterS7F3;
        private Control.HCheckBox chkFilterS7F1;
        private Control.HCheckBox chkFilterS2F21;
        private Control.HCheckBox chkFilterS2F19;
        private Control.HCheckBox chkFilterS1F5;
        private Control.HPanel panelSimpleFunctions;
        private Control.HButton btnStartProcess;
        private Control.HButton btnDownloadRecipe;
        private Control.HButton btnUpdateRecipe;
        private Control.HButton btnQuery;
        private Control.HButton btnStopLogging;
        private Control.HButton btnStartLogging;
        private Control.HButton btnSendPing;
        private Control.HButton btnCancelProcess;
        private Control.HButton btnStopProcess;
        /// <summary>
        /// Master filter box; UpdateControl checks it only when all fourteen per-message filter
        /// boxes come out checked.
        /// </summary>
        private Control.HCheckBox chkFilterAll;

        /// <summary>
        /// Each activity property below ignores the assigned value: any assignment, true or false,
        /// sets the matching status panel's incoming or outgoing count to 10.
        /// </summary>
        public bool IsHsmsIncomming
        {
            set { this.statusPanelHsms.IncommingCount = 10; }
        }
        public bool IsHsmsOutgoing
        {
            set { this.statusPanelHsms.OutgoingCount = 10; }
        }
        /// <summary>
        /// The Rss01 status panel serves the SECS serial link, which is the port that
        /// ConnectSerialPortOne and Secs1Sever use.
        /// </summary>
        public bool IsSecsSerialIncomming
        {
            set { this.statusPanelRss01.IncommingCount = 10; }
        }
        public bool IsSecsSerialOutgoing
        {
            set { this.statusPanelRss01.OutgoingCount = 10; }
        }
        /// <summary>
        /// The Rss02 status panel serves the simple serial link, which is SimpleSerialObject.
        /// </summary>
        public bool IsSimpleSerialIncomming
        {
            set { this.statusPanelRss02.IncommingCount = 10; }
        }
        public bool IsSimpleSerialOutgoing
        {
            set { this.statusPanelRss02.OutgoingCount = 10; }
        }

        /// <summary>
        /// Public index that starts at 0; the constructor also calls ChangeSubPage(0).
        /// </summary>
        public int SelectedSubVariablePaneIndex = 0;

        /// <summary>
        /// Set to true while UpdateControl copies settings into the controls and cleared when it
        /// ends, so it is false once the constructor returns.
        /// </summary>
        private bool IsUpdateRequest = true;

        private System.ComponentModel.IContainer components = null;

        public SettingsView()
        {
            // User painting with double buffering lets the control draw each frame off-screen
            // before showing it, which reduces flicker.
            this.SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            // All nine checkboxes share one handler, which tells them apart by their Name
            // property.
            chkAutoHSMS.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);
            chkHsmsInLog.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);
            chkHsmsOutLog.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);
            chkRss01AutoRun.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);
            chkRss02AutoRun.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);
            chkRss01InLog.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);
            chkRss02InLog.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);
            chkRss01OutLog.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);
            chkRss02OutLog.OnChangeCheckStatus += new Control.HCheckBox.SimpleEvent(OnChangeCheckBoxEvent);

            // The adapter handler later compares the selected text with
            // NetworkInterface.Description, so an adapter's IP details are found only when its
            // listed name equals that description.
            ArrayList names = Utils.Global.GetNICNames();
            foreach (object name in names)
            {
                cmbNetworkAdapters.Add(name.ToString());
            }
            // The index is set before the change handler is attached on the next line, so this
            // first selection does not go through the handler that saves config.
            cmbNetworkAdapters.SelectedIndex = 0;
            cmbNetworkAdapters.OnChangeSelectedItem += new Control.HComboBox.SimpleEvent(CmbNetworkAdapters_OnChangeSelectedItem);

            // The port and baud handlers are attached before their indexes are set below, so any
            // change event the combos raise for those assignments reaches the handlers. Those
            // handlers save config and may reopen an open port.
            cmbPort01.OnChangeSelectedItem += new Control.HComboBox.SimpleEvent(CmbPort01_OnChangeSelectedItem);
            cmbPort01.OnDownList += new Control.HComboBox.SimpleEvent(CmbPort01_OnDownList);
            cmbPort02.OnChangeSelectedItem += new Control.HComboBox.SimpleEvent(CmbPort02_OnChangeSelectedItem);
            cmbPort02.OnDownList += new Control.HComboBox.SimpleEvent(CmbPort02_OnDownList);
            cmbBaudSpeed01.OnChangeSelectedItem += new Control.HComboBox.SimpleEvent(CmbBaudSpeed01_OnChangeSelectedItem);
            cmbBaudSpeed02.OnChangeSelectedItem += new Control.HComboBox.SimpleEvent(CmbBaudSpeed02_OnChangeSelectedItem);

            // The same list of system port names feeds both serial links, so either link can pick
            // any port.
            string[] ports = SerialPort.GetPortNames();
            foreach (string port in ports)
            {
                cmbPort01.Add(port);
                cmbPort02.Add(port);
            }
            cmbPort01.SelectedIndex = 0;
            cmbPort02.SelectedIndex = 0;

            // Index 0 makes 9600 the starting selection; UpdateControl then replaces it with the
            // stored baud.
            string[] speed = new string[] { "9600", "19200", "38400", "57600", "115200" };
            foreach (string baud in speed)
            {
                cmbBaudSpeed01.Add(baud);
                cmbBaudSpeed02.Add(baud);
            }
            cmbBaudSpeed01.SelectedIndex = 0;
            cmbBaudSpeed02.SelectedIndex = 0;

            panelFunctions.Visible = false;

            // The status log sits exactly on top of the general log and starts hidden. The grey
            // status label and the hand cursors on both labels present the two labels as tabs for
            // switching between the logs.
            StatuslogPanel.Location = logPanel.Location;
            StatuslogPanel.Visible = false;
            lblStatusLog.ForeColor = System.Drawing.Color.Gray;
            lblStatusLog.Cursor = Cursors.Hand;
            lblGeneralLog.Cursor = Cursors.Hand;

            // The functions and variables pages share the HSMS panel's spot. SetBounds right after
            // fixes their position and size at 13,96 with 270 by 370, and this overrides the
            // location just copied.
            panelFunctions.Location = panelHSMS.Location;
            panelVariables.Location = panelHSMS.Location;

            panelFunctions.SetBounds(13, 96, 270, 370);
            panelVariables.SetBounds(13, 96, 270, 370);

            // The four variable sub-panels are stacked at the live-data location, and only live
            // data starts visible.
            panelFrequency.Visible = false;
            panelLiveData.Visible = true;
            panelDesiredVars.Visible = false;
            panelSecsParams.Visible = false;
            panelFrequency.Location = panelLiveData.Location;
            panelDesiredVars.Location = panelLiveData.Location;
            panelSecsParams.Location = panelLiveData.Location;

            ChangeSubPage(0);

            // Runs only after every list has been filled, because it selects stored items and
            // adapter indexes in those lists.
            UpdateControl();

            // Simple functions are shown in place of the SECS functions. The manual filter panel
            // is stacked on the manual send panel, and the send panel starts hidden.
            panelSecsFunctions.Visible = false;
            panelSimpleFunctions.Visible = true;
            panelSimpleFunctions.Location = panelSecsFunctions.Location;
            panelManualFilter.Location = panelManualSend.Location;
            panelManualSend.Visible = false;
            
        }


        
        private void CmbPort01_OnDownList(object sender, EventArgs e)
        {

        }

        private void CmbPort02_OnDownList(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies every stored setting into the controls, and the constructor calls it at start-up.
        /// Besides the controls it updates two other things. It copies DeviceID into
        /// MainForm.main.WorkingSecsData. Through the direct adapter-handler call at the end, it
        /// writes the adapter index back and saves config.
        /// </summary>
        public void UpdateControl()
        {
            IsUpdateRequest = true;

            // This index is applied to the adapter list as it stands, so it must still point
            // inside that list.
            cmbNetworkAdapters.SelectedIndex = MainForm.main.settings.HSMSSelectedApdater;
            chkAutoHSMS.Checked = MainForm.main.settings.HSMSAutoRun;
            chkHsmsInLog.Checked = MainForm.main.settings.HSMSInLog;
            chkHsmsOutLog.Checked = MainForm.main.settings.HSMSOutLog;
            chkRss01AutoRun.Checked = MainForm.main.settings.SecsSerialAutoRun;
            chkRss02AutoRun.Checked = MainForm.main.settings.SimpleSerialAutoRun;
            chkRss01InLog.Checked = MainForm.main.settings.SecsSerialInLog;
            chkRss02InLog.Checked = MainForm.main.settings.SimpleSerialInLog;
            chkRss01OutLog.Checked = MainForm.main.settings.SecsSerialOutLog;
            chkRss02OutLog.Checked = MainForm.main.settings.SimpleSerialOutLog;
            cmbPort01.SelectedItem = MainForm.main.settings.SecsSerialPortName;
            cmbPort02.SelectedItem = MainForm.main.settings.SimpleSerialPortName;
            cmbBaudSpeed01.SelectedItem = MainForm.main.settings.SecsSerialBaudSpeed;
            cmbBaudSpeed02.SelectedItem = MainForm.main.settings.SimpleSerialBaudSpeed;
            // The timer and hex buttons show their state only through on and off images. The timer
            // flag also sets whether logPanel shows times.
            if (MainForm.main.settings.EnabledTimerLog)
                btTimer.Image = CALLANOR.Properties.Resources.timer_on;
            else
                btTimer.Image = CALLANOR.Properties.Resources.timer_off;
            logPanel.VisibleTime = MainForm.main.settings.EnabledTimerLog;
            if (MainForm.main.settings.EnabledHexLog)
                chkHex.Image = CALLANOR.Properties.Resources.hex_on;
            else
                chkHex.Image = CALLANOR.Properties.Resources.hex_off;

            etDeviceID.Text = MainForm.main.settings.DeviceID.ToString();
            etTimer1ReLoadValue.Text = MainForm.main.settings.Secs1Timer1_ReLoadValue.ToString();
            etTimer2ReLoadValue.Text = MainForm.main.settings.Secs1Timer2_ReLoadValue.ToString();
            etSecsRetrysReloadValue.Text = MainForm.main.settings.SecsRetrys_ReloadValue.ToString();

            MainForm.main.WorkingSecsData.DeviceId = MainForm.main.settings.DeviceID;

            // Each filter box ANDs into allOnFilter. For example, if all fourteen are stored true
            // the master box is checked; if only S7F6 is false the result becomes false and the
            // master box is cleared.
            bool allOnFilter = true;
            chkFilterS1F1.Checked = MainForm.main.settings.FilterS1F1;
            allOnFilter &= chkFilterS1F1.Checked;
            chkFilterS1F2.Checked = MainForm.main.settings.FilterS1F2;
            allOnFilter &= chkFilterS1F2.Checked;
            chkFilterS1F5.Checked = MainForm.main.settings.FilterS1F5;
            allOnFilter &= chkFilterS1F5.Checked;
            chkFilterS1F6.Checked = MainForm.main.settings.FilterS1F6;
            allOnFilter &= chkFilterS1F6.Checked;
            chkFilterS2F19.Checked = MainForm.main.settings.FilterS2F19;
            allOnFilter &= chkFilterS2F19.Checked;
            chkFilterS2F20.Checked = MainForm.main.settings.FilterS2F20;
            allOnFilter &= chkFilterS2F20.Checked;
            chkFilterS2F21.Checked = MainForm.main.settings.FilterS2F21;
            allOnFilter &= chkFilterS2F21.Checked;
            chkFilterS2F22.Checked = MainForm.main.settings.FilterS2F22;
            allOnFilter &= chkFilterS2F22.Checked;
            chkFilterS7F1.Checked = MainForm.main.settings.FilterS7F1;
            allOnFilter &= chkFilterS7F1.Checked;
            chkFilterS7F2.Checked = MainForm.main.settings.FilterS7F2;
            allOnFilter &= chkFilterS7F2.Checked;
            chkFilterS7F3.Checked = MainForm.main.settings.FilterS7F3;
            allOnFilter &= chkFilterS7F3.Checked;
            chkFilterS7F4.Checked = MainForm.main.settings.FilterS7F4;
            allOnFilter &= chkFilterS7F4.Checked;
            chkFilterS7F5.Checked = MainForm.main.settings.FilterS7F5;
            allOnFilter &= chkFilterS7F5.Checked;
            chkFilterS7F6.Checked = MainForm.main.settings.FilterS7F6;
            allOnFilter &= chkFilterS7F6.Checked;

            chkFilterAll.Checked = allOnFilter;

            // Called directly so the IP, subnet and gateway labels match the restored adapter.
            // This also rewrites HSMSSelectedApdater and calls SaveDefaultConfig.
            CmbNetworkAdapters_OnChangeSelectedItem(this, EventArgs.Empty);

            IsUpdateRequest = false;
        }

        /// <summary>
        /// Starts the links whose auto-run boxes are checked. The serial links are skipped when
        /// MainForm.LeaveSerialPortsClosed is true. ConnectHSMS toggles, so calling this while HSMS
        /// already shows STOP would disconnect it rather than connect it.
        /// </summary>
        public void AutoRunProgress()
        {
            if (chkAutoHSMS.Checked)
            {
                ConnectHSMS();
            }
            if (chkRss01AutoRun.Checked && MainForm.LeaveSerialPortsClosed == false)
            {
                ConnectSerialPortOne();
            }
            if (chkRss02AutoRun.Checked && MainForm.LeaveSerialPortsClosed == false)
            {
                ConnectSerialPortTwo();
            }
        }

        /// <summary>
        /// Closes both serial links and returns their two outcomes joined by a space, for example
        /// "RSS01 closed RSS02 already closed". If MainForm.main is null it returns "CallaNor not
        /// ready" and touches neither port.
        /// </summary>
        public string DisconnectBothSerialPorts()
        {
            if (MainForm.main == null)
                return "CallaNor not ready";

            string out1 = CloseOneSerialPort(MainForm.main.Secs1Sever, btnConnectRss01, statusPanelRss01, "RSS01");
            string out2 = CloseOneSerialPort(MainForm.main.SimpleSerialObject, btnConnectRss02, statusPanelRss02, "RSS02");
            // Forces a full garbage collection and waits for pending finalizers before returning
            // the result.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return out1 + " " + out2;
        }

        /// <summary>
        /// Releases one port's handle and reports what happened. A null port gives "&lt;label&gt;
        /// missing" and changes no control.
        /// </summary>
        private string CloseOneSerialPort(Control.SerialComObject port, Control.HButton connectButton, Control.HStatusPanel statusPanel, string portLabel)
        {
            if (port == null)
                return portLabel + " missing";

            // Captured before the release so that a port that was never open can be told apart
            // from one this call closed.
            bool wasOpen = port.IsOpen;
            try
            {
                // An exception here is logged by its type name only. The method then goes on, so
                // the button and status panel are still reset.
                port.ReleaseHandle();
            }
            catch (Exception exception)
            {
                logPanel.AddLog(CALLANOR.Control.LOGTYPE.ERROR, CALLANOR.Control.DIRECTION.NONE, portLabel + " close " + exception.GetType().Name);
            }

            // The button and status panel are updated on every path after the release. The status
            // panel follows the port's real IsOpen value, not whether the release succeeded.
            connectButton.Text = "CONNNECT";
            statusPanel.EnabledStatus = port.IsOpen;
            statusPanel.Refresh();

            // Outcomes are checked in this order: still open, then already closed. Only a port
            // that was open and is now closed writes an info line and returns "closed".
            if (port.IsOpen)
                return portLabel + " still open";
            if (!wasOpen)
                return portLabel + " already closed";

            logPanel.AddLog(CALLANOR.Control.LOGTYPE.INFO, CALLANOR.Control.DIRECTION.NONE, portLabel + " disconnected for QC");
            return portLabel + " closed";
        }



        private void btnHome_Click(object sender, EventArgs e)
        {
            MainForm.main.TransformPage(VIEW.HOME);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            MainForm.main.Exit();
        }

        /// <summary>
        /// Refills the IP, subnet and gateway labels from the adapter whose Description equals the
        /// selected text. It also stores the selected index and saves config. When the system
        /// reports no interfaces it only writes to the console: the labels keep their old text and
        /// nothing is saved.
        /// </summary>
        private void CmbNetworkAdapters_OnChangeSelectedItem(object sender, EventArgs e)
        {
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            if (adapters == null || adapters.Length < 1)
            {
                Console.WriteLine("  No network interfaces found.");
            }
            else
            {
                // Cleared first, so a selected name that matches no adapter leaves the labels
                // blank. ConnectHSMS then fails to parse an address and refuses to start.
                lblIPAddress.Text = "";
                lblSubnet.Text = "";
                lblGateway.Text = "";
                foreach (NetworkInterface adapter in adapters)
                {

                    IPInterfaceProperties properties = adapter.GetIPProperties();

                    if (adapter.Description != cmbNetworkAdapters.SelectedItem.ToString())
                    {
                        continue;
                    }
                    foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                    {
                        string snet = ip.IPv4Mask.ToString();
                        if (snet == "0.0.0.0")
                        {
                            continue;
                        }

                        lblIPAddress.Text = ip.Address.ToString();
                        lblSubnet.Text = ip.IPv4Mask.ToString();
                        Console.WriteLine(ip.Address.ToString());


                    }
                    // If there are several gateways, the last one listed ends up in the label.
                    foreach (GatewayIPAddressInformation gip in properties.GatewayAddresses)
                    {
                        lblGateway.Text = gip.Address.ToString();
                    }
                    // Stops at the first adapter whose description matches; later adapters with
                    // the same description are ignored.
                    break;
                }

                MainForm.main.settings.HSMSSelectedApdater = cmbNetworkAdapters.SelectedIndex;
                MainForm.main.SaveDefaultConfig();
            }
        }

        private void btClean_Click(object sender, EventArgs e)
        {
            logPanel.RemoveAll();
        }

        /// <summary>
        /// The image is picked from the state before the toggle, so when times are visible now the
        /// button switches to the off image and times are hidden. The new state is stored in
        /// EnabledTimerLog and saved.
        /// </summary>
        private void btTimer_Click(object sender, EventArgs e)
        {
            if (logPanel.VisibleTime)
            {
                btTimer.Image = CALLANOR.Properties.Resources.timer_off;
            }
            else
                btTimer.Image = CALLANOR.Properties.Resources.timer_on;
            logPanel.VisibleTime = !(logPanel.VisibleTime);
            MainForm.main.settings.EnabledTimerLog = logPanel.VisibleTime;
            MainForm.main.SaveDefaultConfig();
            logPanel.Refresh();
        }

        private void btFirstLog_Click(object sender, EventArgs e)
        {
            logPanel.GotoFirst();
        }

        private void btLastLog_Click(object sender, EventArgs e)
        {
            logPanel.GotoLast();
        }

        /// <summary>
        /// Writes a changed checkbox into the setting of the same meaning, chosen by the control's
        /// Name. The names in the cases must match the designer names exactly. Any other name
        /// writes nothing, but the config is still saved.
        /// </summary>
        private void OnChangeCheckBoxEvent(object sender, EventArgs e)
        {
            Control.HCheckBox chk = (Control.HCheckBox)sender;

            switch (chk.Name)
            {
                case "chkAutoHSMS":
                    MainForm.main.settings.HSMSAutoRun = chk.Checked;
                    break;
                case "chkHsmsInLog":
                    MainForm.main.settings.HSMSInLog = chk.Checked;
                    break;
                case "chkHsmsOutLog":
                    MainForm.main.settings.HSMSOutLog = chk.Checked;
                    break;
                case "chkRss01AutoRun":
                    MainForm.main.settings.SecsSerialAutoRun = chk.Checked;
                    break;
                case "chkRss02AutoRun":
                    MainForm.main.settings.SimpleSerialAutoRun = chk.Checked;
                    break;
                case "chkRss01InLog":
                    MainForm.main.settings.SecsSerialInLog = chk.Checked;
                    break;
                case "chkRss02InLog":
                    MainForm.main.settings.SimpleSerialInLog = chk.Checked;
                    break;
                case "chkRss01OutLog":
                    MainForm.main.settings.SecsSerialOutLog = chk.Checked;
                    break;
                case "chkRss02OutLog":
                    MainForm.main.settings.SimpleSerialOutLog = chk.Checked;
                    break;
            }
            MainForm.main.SaveDefaultConfig();
        }

        /// <summary>
        /// Lets other code add lines to the general log panel of this page.
        /// </summary>
        public void AddLog(Control.LOGTYPE Type, Control.DIRECTION Dir, string Log)
        {
            logPanel.AddLog(Type, Dir, Log);
        }

        /// <summary>
        /// Marshals to the UI thread with Invoke, which blocks the calling thread until the update
        /// has run. Only the button label and the adapter list lock change; the HSMS status panel
        /// is left as it is.
        /// </summary>
        public void SetHsmsConnectStatus(bool Connected)
        {
            this.Invoke(new MethodInvoker(
              delegate ()
              {
                  if (Connected)
                  {
                      btnConnect.Text = "STOP";
                      cmbNetworkAdapters.Enabled = false;
                  }
                  else
                  {
                      btnConnect.Text = "START";
                      cmbNetworkAdapters.Enabled = true;
                  }
              }));
        }

        private void btnHSMSConnect_Click(object sender, EventArgs e)
        {
            ConnectHSMS();
        }

        /// <summary>
        /// Uses the button text as the link state: "START" connects on the shown IP address and
        /// "STOP" disconnects. Each call therefore flips the state, and the text must keep exactly
        /// these two values.
        /// </summary>
        public void ConnectHSMS()
        {
            if (btnConnect.Text == "START")
            {
                // An adapter with a matched IPv4 address must be selected first; an empty or
                // malformed label only logs a warning.
                IPAddress address;
                if (!IPAddress.TryParse(lblIPAddress.Text, out address))
                {
                    logPanel.AddLog(CALLANOR.Control.LOGTYPE.WARNING, CALLANOR.Control.DIRECTION.NONE, "Please choose an adapter with an IPv4 address.");
                    return;
                }
                // The adapter list is locked while running, so the address cannot change under an
                // active link; a disconnect unlocks it again.
                MainForm.main.HsmsSecsObject.Connect(address, 5000, false);
                btnConnect.Text = "STOP";
                cmbNetworkAdapters.Enabled = false;
                statusPanelHsms.EnabledStatus = true;
                logPanel.AddLog(CALLANOR.Control.LOGTYPE.INFO, CALLANOR.Control.DIRECTION.NONE, "Server started.");
            }
            else
            {
                MainForm.main.HsmsSecsObject.Disconnect();
                btnConnect.Text = "START";
                cmbNetworkAdapters.Enabled = true;
                statusPanelHsms.EnabledStatus = false;
                statusPanelHsms.Refresh();
                logPanel.AddLog(CALLANOR.Control.LOGTYPE.INFO, CALLANOR.Control.DIRECTION.NONE, "Server stopped.");
            }
        }

        /// <summary>
        /// Stores the chosen baud, for example "19200" becomes 19200. Text that does not parse
        /// stores 0, because TryParse leaves v at 0. With no selection the stored value is set to 0
        /// but not saved.
        /// </summary>
        private void CmbBaudSpeed01_OnChangeSelectedItem(object sender, EventArgs e)
        {
            int v = 0;
            if (cmbBaudSpeed01.SelectedItem == null)
                MainForm.main.settings.SecsSerialBaudSpeed = 0;
            else
            {
                Int32.TryParse(cmbBaudSpeed01.SelectedItem.ToString(), out v);
                MainForm.main.settings.SecsSerialBaudSpeed = v;
                MainForm.main.SaveDefaultConfig();
                // An open port is closed and reconnected so the new baud applies at once; a closed
                // port only takes it at its next connect.
                if (MainForm.main.Secs1Sever.IsOpen)
                {
                    MainForm.main.Secs1Sever.Close();
                    ConnectSerialPortOne();
                }

            }

        }

        /// <summary>
        /// Same flow as the first baud handler, but for the simple serial link through
        /// SimpleSerialObject and ConnectSerialPortTwo.
        /// </summary>
        private void CmbBaudSpeed02_OnChangeSelectedItem(object sender, EventArgs e)
        {
            int v = 0;
            if (cmbBaudSpeed02.SelectedItem == null)
                MainForm.main.settings.SimpleSerialBaudSpeed = 0;
            else
            {
                Int32.TryParse(cmbBaudSpeed02.SelectedItem.ToString(), out v);
                MainForm.main.settings.SimpleSerialBaudSpeed = v;
                MainForm.main.SaveDefaultConfig();
                if (MainForm.main.SimpleSerialObject.IsOpen)
                {
                    MainForm.main.SimpleSerialObject.Close();
                    ConnectSerialPortTwo();
                }
            }
        }

        /// <summary>
        /// Stores the selected port name for the SECS serial link. With no selection the name
        /// becomes an empty string, which is not saved. An open link is closed and reconnected so
        /// the new port takes effect.
        /// </summary>
        private void CmbPort01_OnChangeSelectedItem(object sender, EventArgs e)
        {
            if (cmbPort01.SelectedItem == null)
                MainForm.main.settings.SecsSerialPortName = "";
            else
            {
                MainForm.main.settings.SecsSerialPortName = cmbPort01.SelectedItem.ToString();
                MainForm.main.SaveDefaultConfig();
                if (MainForm.main.Secs1Sever.IsOpen)
                {
                    MainForm.main.Secs1Sever.Close();
                    ConnectSerialPortOne();
                }

            }

        }
    }
}
