/*
 * Shows the OPC server settings page and mirrors process variables between editors on screen and
 * an OPC server object. The constructor fills the adapter and port lists, then UpdateControl loads
 * everything from MainForm.main.settings; most edits on the page write straight back to those
 * settings and call SaveDefaultConfig. START validates user name, password and port and starts
 * OPCObject; after a successful start, writes from OPC clients return through
 * ChangedValueCallback. Device data enters through UpdateWworkingVariableData and
 * UpdateDesiredVariable, which update an editor and forward it to OPC only when its text differs.
 * The isChangedFromOPC flag is shared between the callback and the editor TextChanged handler so
 * that OPC-sourced values are not written back to OPC.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using CALLANOR.Model;
using CALLANOR.Utils;
using CALLANOR.Control;
using System.IO;
using Secs4Net;

namespace CALLANOR.View
{
    public partial class OPCView : UserControl
    {


        private HBoardPanel hPanel1;
        private HPanel panelHSMS;
        private HLabel hLabel1;
        private HButton btnStart;
        private HLabel lblGateway;
        private HLabel lblSubnet;
        private HLabel lblIPAddress;
        private HLabel hLabel5;
        private HLabel hLabel3;
        private HImageButton btnHome;
        private HImageButton btnExit;
        private HComboBox cmbNetworkAdapters;
        private HPanel hPanel6;
        private HImageButton btLastLog;
        private HImageButton btFirstLog;
        private HImageButton btTimer;
        private HImageButton btClean;
        private HCheckBox chkAutoOPC;
        private HImageButton btnUpdate;
        private HLabel lblHeader;
        public HLabel lblTime;
        public HLabel lblTemp;
        public HLabel lblRevision;
        private HImageButton btnSaveToFile;
        private HImageButton btnSaveToDefault;
        private HImageButton btnLoadSettings;
        private PictureBox pictureBox1;
        private HLabel hLabel19;
        private HEditor etUserName;
        private HEditor etUserPassword;
        private HLabel hLabel2;
        private HPanel panelVariable;
        private HComboBox cmbPort;
        private HLabel hLabel6;
        private HLabel hLabel4;
        public HLogPanel logPanel;
        private HLabel lblVariableHeader;
        private HImageButton btnGobackVariable;
        private HImageButton btnGoforwardVariable;
        private HPanel panelLiveData;
        private HEditor etVarTC6;
        private HEditor etVarDisplayFlag;
        private HEditor etVarBathTemperature;
        private HEditor etVarTC2;
        private HEditor etVarTC1;
        private HEditor etVarPower2;
        private HLabel hLabel17;
        private HEditor etVarPower1;
        private HLabel hLabel14;
        private HLabel hLabel16;
        private HEditor etVarFrequency2;
        private HLabel hLabel13;
        private HLabel hLabel15;
        private HEditor etVarFrequency1;
        private HLabel hLabel12;
        private HLabel hLabel11;
        private HLabel hLabel10;
        private HLabel hLabel9;
        private HEditor etVarChannel;
        private HLabel hLabel8;
        private HEditor etVarAmpUnit;
        private HLabel hLabel7;
        private HPanel panelFrequency;
        private HEditor etFrequency8;
        private HEditor etFrequency7;
        private HEditor etFrequency6;
        private HEditor etFrequency5;
        private HEditor etFrequency4;
        private HEditor etFrequency3;
        private HLabel hLabel32;
        private HEditor hEditor1;
        private HLabel hLabel31;
        private HLabel hLabel26;
        private HEditor hEditor2;
        private HLabel hLabel24;
        private HLabel hLabel22;
        private HLabel hLabel21;
        private HLabel hLabel23;
        private HLabel hLabel25;
        private HPanel panelDesiredVars;
        private HEditor etMaxTemp;
        private HEditor etMinTemp;
        private HEditor etDesiredTemp;
        private HEditor etDesiredPower;
        private HEditor etProcessTime;
        private HLabel hLabel20;
        private HLabel hLabel27;
        private HLabel hLabel28;
        private HLabel hLabel29;
        private HLabel hLabel30;
        /// <summary>
        /// Server object used by the start/stop, write and update methods here; it starts as null
        /// and has to be assigned before any of those methods run, or they throw.
        /// </summary>
        public OPCObject OPCObject = null;


        /// <summary>
        /// True only while ChangedValueCallback is assigning editor text; etVariables_TextChanged
        /// checks it and returns early.
        /// </summary>
        private bool isChangedFromOPC = false;
        /// <summary>
        /// Which variable sub-panel is showing: 0 live data, 1 recipe, 2 frequency; the arrow
        /// buttons keep it within 0..2.
        /// </summary>
        public int SelectedSubVariablePaneIndex = 0;
        private IContainer components = null;
        public OPCView()
        {
            // Double-buffered user painting keeps the custom-drawn controls from flickering while
            // many labels and editors refresh.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();

            chkAutoOPC.OnChangeCheckStatus += ChkAutoOPC_OnChangeCheckStatus;
            cmbPort.OnChangeSelectedItem += CmbPort_OnChangeSelectedItem;
            cmbPort.OnDownList += CmbPort_OnDownList;

            // Get network adapters
            ArrayList adapters = Global.GetNICNames();
            // Each adapter name from Global.GetNICNames becomes one combo entry;
            // CmbNetworkAdapters_OnChangeSelectedItem later matches these strings against
            // NetworkInterface.Description.
            foreach (object item in adapters)
            {
                cmbNetworkAdapters.Add(item.ToString());
            }
            // Index 0 is chosen before the change handler is attached on the next line, so this
            // first selection does not run the adapter lookup or save the config.
            cmbNetworkAdapters.SelectedIndex = 0;
            cmbNetworkAdapters.OnChangeSelectedItem += CmbNetworkAdapters_OnChangeSelectedItem;

            // Ports offered in the port list; the user can only choose from these six, and
            // StartServer parses the chosen text back to an int.
            int[] defPorts = { 4840, 4841, 4842, 4843, 4844, 4845 };

            foreach (int port in defPorts)
            {
                cmbPort.Add(port.ToString());
            }

            // Only the live-data panel is visible at first, matching SelectedSubVariablePaneIndex
            // = 0.
            panelDesiredVars.Visible = false;
            panelFrequency.Visible = false;
            lblVariableHeader.Text = "Live Data";

            // Runs last so the saved settings override the defaults chosen above.
            UpdateControl();
        }

        private void ChkAutoOPC_OnChangeCheckStatus(object sender, EventArgs e)
        {
            // Every toggle is saved at once, so the auto-start choice survives a restart without a
            // separate save.
            MainForm.main.settings.OpcIsAutoStartServer = chkAutoOPC.Checked;
            MainForm.main.SaveDefaultConfig();
        }
        private void CmbPort_OnChangeSelectedItem(object sender, EventArgs e)
        {
            // A cleared selection empties the port setting in memory but does not call
            // SaveDefaultConfig, so the file keeps the previous port until something else saves.
            if (cmbPort.SelectedItem == null)
                MainForm.main.settings.OpcPort = "";
            else
            {
                MainForm.main.settings.OpcPort = cmbPort.SelectedItem.ToString();
                MainForm.main.SaveDefaultConfig();
            }
        }

        private void CmbPort_OnDownList(object sender, EventArgs e)
        {
            // When the list drops down, the selection snaps back to the saved port, so the
            // highlighted entry matches the settings.
            cmbPort.SelectedItem = MainForm.main.settings.OpcPort;
        }

        public void UpdateControl()
        {
            // The saved adapter index is used directly, so it must still be within the adapter
            // list built in the constructor.
            cmbNetworkAdapters.SelectedIndex = MainForm.main.settings.OpcSelectedApdater;
            chkAutoOPC.Checked = MainForm.main.settings.OpcIsAutoStartServer;
            cmbPort.SelectedItem = MainForm.main.settings.OpcPort;
            // Called directly because setting SelectedIndex above may not raise the event; this
            // refreshes the IP, subnet and gateway labels and saves the config again.
            CmbNetworkAdapters_OnChangeSelectedItem(this, EventArgs.Empty);


            etUserName.Text = MainForm.main.settings.OpcUserName;
            etUserPassword.Text = MainForm.main.settings.OpcUserPassword;

            // The frequency and recipe panels belong to the UserControl, not to panelVariable, so
            // their position is the sum of the two nested offsets: (11+3, 185+39) = (14, 224),
            // which places them exactly over panelLiveData.
            panelFrequency.Location = new Point(panelVariable.Location.X + panelLiveData.Location.X, panelVariable.Location.Y + panelLiveData.Location.Y);
            panelDesiredVars.Location = panelFrequency.Location;
        }

        private void btnHome_Click(object sender, EventArgs e)
        {
            MainForm.main.TransformPage(VIEW.HOME);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            MainForm.main.Exit();
        }

        private void CmbNetworkAdapters_OnChangeSelectedItem(object sender, EventArgs e)
        {
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
            // With no interfaces, the labels keep their old text and the adapter index is neither
            // stored nor saved.
            if (adapters == null || adapters.Length < 1)
            {
                Console.WriteLine("  No network interfaces found.");
            }
            else
            {
                // Cleared first so an adapter without a usable IPv4 entry or gateway shows blanks,
                // not the values of the previous adapter.
                lblIPAddress.Text = "";
                lblSubnet.Text = "";
                lblGateway.Text = "";

                foreach (NetworkInterface adapter in adapters)
                {
                    IPInterfaceProperties properties = adapter.GetIPProperties();
                    // Adapters are matched by description text against the combo entry; no other
                    // field is compared.
                    if (adapter.Description != cmbNetworkAdapters.SelectedItem.ToString())
                    {
                        continue;
                    }

                    // The unicast addresses property might include both IPv4 and IPv6 addresses. 
                    // Display the properties for each IPv4 address.
                    foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                    {
                        string mask = ip.IPv4Mask.ToString();
                        if (mask == "0.0.0.0")
                        {
                            continue;
                        }
                        lblIPAddress.Text = ip.Address.ToString();
                        lblSubnet.Text = ip.IPv4Mask.ToString();
                    }

                    // The gateway addresses property might include both IPv4 and IPv6 addresses. 
                    // Display the properties for each IPv4 address.
                    foreach (GatewayIPAddressInformation gw in properties.GatewayAddresses)
                    {
                        // Each gateway overwrites the label, so the last one listed is shown
                        // whatever its address family.
                        lblGateway.Text = gw.Address.ToString();
                    }

                    // Stops after the first adapter whose description matches.
                    break;
                    
                }

                // The index is stored and saved even when no adapter matched, so a later
                // UpdateControl restores this same selection.
                MainForm.main.settings.OpcSelectedApdater = cmbNetworkAdapters.SelectedIndex;
                MainForm.main.SaveDefaultConfig();
            }
        }

        private void btClean_Click(object sender, EventArgs e)
        {
            logPanel.RemoveAll();
        }

        private void btTimer_Click(object sender, EventArgs e)
        {
            // The image shows the state after the toggle: if times are visible now, the button
            // switches to timer_off and the times are hidden.
            if (logPanel.VisibleTime)
            {
                btTimer.Image = Properties.Resources.timer_off;
            }
            else
                btTimer.Image = Properties.Resources.timer_on;
            logPanel.VisibleTime = !logPanel.VisibleTime;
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
        public void AddLog(LOGTYPE Type, DIRECTION Dir, string Log)
        {
            logPanel.AddLog(Type, Dir, Log);
        }

        public void SetHsmsConnectStatus(bool Connected)
        {
            // Invoke runs the block on the UI thread and blocks the caller until it finishes, so a
            // connection thread can call this safely.
            this.Invoke(new MethodInvoker(delegate ()
            {
                if(Connected)
                {
                    btnStart.Text = "STOP";
                    // While connected, the adapter cannot be changed, because changing it would
                    // rewrite the shown address and the saved adapter index.
                    cmbNetworkAdapters.Enabled = false;
                }
                else
                {
                    btnStart.Text = "START";
                    cmbNetworkAdapters.Enabled = true;
                }
            }));
        }


        private void btnLoadSettings_Click(object sender, EventArgs e)
        {
            // The folder is created first so the dialog can open inside it even on a fresh
            // install.
            string defaultPath = Application.StartupPath + "/Receipe";
            if (!Directory.Exists(defaultPath))
            {
                Directory.CreateDirectory(defaultPath);
            }

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = defaultPath; 
            fileDialog.Filter = "Setting file (*.xml) |*.xml";
            if (fileDialog.ShowDialog() == DialogResult.OK){
                    // Loads the chosen file into MainForm's settings, then UpdateView refreshes
                    // the views from them; the message appears once both calls return.
                    MainForm.main.LoadConfig(fileDialog.FileName);
                    MainForm.main.UpdateView();
                    HMessageBox msg = new HMessageBox(MESSAGETYPE.INFO, "Load configuration Successfully.");
                    msg.ShowDialog();
            }
        }

        private void btnSaveToDefault_Click(object sender, EventArgs e)
        {
            string defaultPath = Application.StartupPath + "/Receipe/";
            if (!Directory.Exists(defaultPath))
            {
                Directory.CreateDirectory(defaultPath);
            }
            // Writes the current in-memory settings to the default config location; the folder
            // check above only ensures the recipe folder exists.
            MainForm.main.SaveDefaultConfig();
            HMessageBox msg = new HMessageBox(MESSAGETYPE.INFO, "Save configuration Successfully.");
            msg.ShowDialog();
        }

        private void btnSaveToFile_Click(object sender, EventArgs e)
        {
            string defaultPath = Application.StartupPath + "/Receipe/";
            if (!Directory.Exists(defaultPath))
            {
                Directory.CreateDirectory(defaultPath);
            }
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.InitialDirectory = defaultPath;
            fileDialog.Filter = "Setting file (*.xml) |*.xml";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // Saves a copy to the chosen path; the default config file is written only by
                // SaveDefaultConfig.
                MainForm.main.SaveConfig(fileDialog.FileName);
                HMessageBox msg = new HMessageBox(MESSAGETYPE.INFO, "Save configuration Successfully.");
                msg.ShowDialog();
            }                
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            MainForm.main.UpdateSoftware(true);
        }

        /// <summary>
        /// Shared handler for variable editors; the first two characters of the control name are
        /// removed to get the OPC variable name, so "etMaxTemp" is written as "MaxTemp".
        /// </summary>
        private void etVariables_TextChanged(object sender, EventArgs e)
        {
            // Skips values that ChangedValueCallback is writing in from OPC, so a client's change
            // is not sent back to the server.
            if (isChangedFromOPC)
                return;

            HEditor hEditor = (HEditor)sender;
            // The result of writeVariable picks the log line: success logs the new value, failure
            // logs an error and leaves the editor text as typed.
            if(OPCObject.writeVariable(hEditor.Name.Substring(2), hEditor.Text))
            {
                AddLog(LOGTYPE.INFO, DIRECTION.NONE, "You changed " + hEditor.Name.Substring(2) + " to " + hEditor.Text);
            }
            else
            {
                AddLog(LOGTYPE.ERROR, DIRECTION.NONE, "You can't changed " + hEditor.Name.Substring(2) + ".");
            }
        }

        /// <summary>
        /// Three outcomes: OPC marked unusable only logs an error; a running server is stopped;
        /// otherwise StartServer runs and the button text follows its result.
        /// </summary>
        private void btnOPCConnect_Click(object sender, EventArgs e)
        {
            if (!MainForm.main.OPCObject.IsEnableUse)
            {
                logPanel.AddLog(LOGTYPE.ERROR, DIRECTION.NONE, "Can't use OPC.");
            }
            else if (OPCObject.IsStarted)
            {
                OPCObject.StopServer();
                logPanel.AddLog(LOGTYPE.INFO, DIRECTION.NONE, "OPC stopped.");

                btnStart.Text = "START";
            }
            else
            {
                if(StartServer())
                {
                    btnStart.Text = "STOP";
                }
                else
                    btnStart.Text = "START";
            }

        }

        private void etUserName_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, so each character typed rewrites the default config.
            MainForm.main.settings.OpcUserName = etUserName.Text;
            MainForm.main.SaveDefaultConfig();
        }

        private void etUserPassword_TextChanged(object sender, EventArgs e)
        {
            MainForm.main.settings.OpcUserPassword = etUserPassword.Text;
            MainForm.main.SaveDefaultConfig();
        }

        /// <summary>
        /// Checks run in order (user name, password, port selected, port parses), and the first
        /// failure logs a warning and returns false before the server is touched.
        /// </summary>
        public bool StartServer()
        {
            string userName = etUserName.Text;
            string userPassword = etUserPassword.Text;
            if (userName.Length == 0)
            {
                logPanel.AddLog(LOGTYPE.WARNING, DIRECTION.NONE, "Please input username.");
                return false;
            }
            if (userPassword.Length == 0)
            {
                logPanel.AddLog(LOGTYPE.WARNING, DIRECTION.NONE, "Please input password.");
                return false;
            }
            if (cmbPort.SelectedItem == null || cmbPort.SelectedItem.ToString().Length == 0)
            {
                logPanel.AddLog(LOGTYPE.WARNING, DIRECTION.NONE, "Please choose the port number for OPC.");
                return false;
            }

            // This starting value never reaches the server, because a failed parse returns early;
            // it is only a definite-assignment default.
            int port = 4840;


            try
            {
                // Any parse failure, for example a non-numeric entry, goes to the catch below and
                // is reported like a missing port.
                port = int.Parse(cmbPort.SelectedItem.ToString());
            }
            catch
            {
                logPanel.AddLog(LOGTYPE.WARNING, DIRECTION.NONE, "Please choose the port number for OPC.");
                return false;
            }

            // A running server is stopped first, so Start always begins from a stopped state.
            if(OPCObject.IsStarted)
            {
                OPCObject.StopServer();
            }

            if(OPCObject.Start(userName, userPassword, port))
            {
                logPanel.AddLog(LOGTYPE.INFO, DIRECTION.NONE, string.Format("(opc.tcp://{0}:{1}) started.", lblIPAddress.Text, port));
                // The callback is attached only after a successful start, so client writes arrive
                // here only while the server is running.
                OPCObject.ChangedValueCallback = ChangedValueCallback;
                return true;
            }
            else
            {
                logPanel.AddLog(LOGTYPE.ERROR, DIRECTION.NONE, "Can't start OPC.");
                return false;
            }
        }




        private delegate void WrittenCallbackDelegate(int nodeId, string nodeValue);

        /// <summary>
        /// OPCObject calls this (on its own thread) when a client writes a variable: the value goes
        /// into the editor named "et" + name, marked as coming from OPC, and is logged. A recipe
        /// value also goes into the settings view's editor of that name, whose handler puts it into
        /// MainForm's recipe.
        /// </summary>
        public void ChangedValueCallback(string name, string value)
        {
            // BeginInvoke queues the same call on the UI thread and returns at once, so the
            // server's thread does not wait for the UI.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => ChangedValueCallback(name, value)));
                return;
            }
            // The search is recursive, so editors inside the nested panels are found; a name with
            // no editor is ignored, and nothing is logged.
            System.Windows.Forms.Control[] editors = Controls.Find("et" + name, true);
            if (editors.Length == 0) return;
            // The flag is held across both assignments, because either one can raise TextChanged
            // handlers while it is set.
            isChangedFromOPC = true;
            editors[0].Text = value;
            foreach (System.Windows.Forms.Control editor in MainForm.main.SettingsView.Controls.Find("et" + name, true))
                editor.Text = value;
            isChangedFromOPC = false;
            AddLog(LOGTYPE.INFO, DIRECTION.COMEIN, "OPC changed " + name + " to " + value);
        }

        private void btnGobackVariable_Click(object sender, EventArgs e)
        {
            // Moving back from 0 wraps to 2, so the panels cycle live → frequency → recipe → live.
            SelectedSubVariablePaneIndex--;
            if (SelectedSubVariablePaneIndex < 0)
                SelectedSubVariablePaneIndex = 2;
            ChangeVariablePanel(SelectedSubVariablePaneIndex);
        }

        private void btnGoforwardVariable_Click(object sender, EventArgs e)
        {
            // Moving forward from 2 wraps to 0, the reverse of the back button.
            SelectedSubVariablePaneIndex++;
            if (SelectedSubVariablePaneIndex > 2)
                SelectedSubVariablePaneIndex = 0;
            ChangeVariablePanel(SelectedSubVariablePaneIndex);
        }

        /// <summary>
        /// Exactly one of the three overlaid panels is shown for indices 0–2; any other index
        /// leaves visibility and the header unchanged.
        /// </summary>
        private void ChangeVariablePanel(int index)
        {
            switch (index)
            {
                case 0:
                    panelDesiredVars.Visible = false;
                    panelFrequency.Visible = false;
                    panelLiveData.Visible = true;
                    lblVariableHeader.Text = "LIVE DATA";
                    break;
                case 1:
                    panelDesiredVars.Visible = true;
                    panelFrequency.Visible = false;
                    panelLiveData.Visible = false;
                    lblVariableHeader.Text = "RECIPE DATA";
                    break;
                case 2:
                    panelDesiredVars.Visible = false;
                    panelFrequency.Visible = true;
                    panelLiveData.Visible = false;
                    lblVariableHeader.Text = "FREQUENCY DATA";
                    break;
            }
        }


        /// <summary>
        /// Each field is compared as text before being written, so unchanged values neither repaint
        /// the editor nor send an OPC write. Example: TC1 stays 25 while Power1 goes from 100 to
        /// 120, so only "Power1" = "120" is sent. This method touches controls, so it must run on
        /// the UI thread.
        /// </summary>
        public void UpdateLiveData(WorkingVariableStructure data)
        {
            if(etVarAmpUnit.Text != data.AmpUnit.ToString())
            {
                etVarAmpUnit.Text = data.AmpUnit.ToString();
                // OPC names here are fixed strings, not derived from editor names, so renaming a
                // control does not change what the server receives.
                OPCObject.writeVariable("AmpUnit", etVarAmpUnit.Text);
            }
            if(etVarChannel.Text != data.ChannelNumber.ToString())
            {
                etVarChannel.Text = data.ChannelNumber.ToString();
                OPCObject.writeVariable("Channel", etVarChannel.Text);
            }
            if(etVarFrequency1.Text != data.Frequency1.ToString())
            {
                etVarFrequency1.Text = data.Frequency1.ToString();
                OPCObject.writeVariable("Frequency1", etVarFrequency1.Text);
            }
            if(etVarTC6.Text != data.TC6.ToString())
            {
                etVarTC6.Text = data.TC6.ToString();
                OPCObject.writeVariable("TC6", etVarTC6.Text);
            }
            if(etVarFrequency2.Text != data.Frequency2.ToString())
            {
                etVarFrequency2.Text = data.Frequency2.ToString();
                OPCObject.writeVariable("Frequency2", etVarFrequency2.Text);
            }
            if(etVarPower1.Text != data.Power1.ToString())
            {
                etVarPower1.Text = data.Power1.ToString();
                OPCObject.writeVariable("Power1", etVarPower1.Text);
            }
            if(etVarPower2.Text != data.Power2.ToString())
            {
                etVarPower2.Text = data.Power2.ToString();
                OPCObject.writeVariable("Power2", etVarPower2.Text);
            }
            if(etVarBathTemperature.Text != data.BathTemperature.ToString())
            {
                etVarBathTemperature.Text = data.BathTemperature.ToString();
                OPCObject.writeVariable("BathTemperature", etVarBathTemperature.Text);
            }
            if(etVarTC1.Text != data.TC1.ToString())
            {
                etVarTC1.Text = data.TC1.ToString();
                OPCObject.writeVariable("TC1", etVarTC1.Text);
            }
            if(etVarTC2.Text != data.TC2.ToString())
            {
                etVarTC2.Text = data.TC2.ToString();
                OPCObject.writeVariable("TC2", etVarTC2.Text);
            }
            if(etVarDisplayFlag.Text != data.DisplayFlag.ToString())
            {
                etVarDisplayFlag.Text = data.DisplayFlag.ToString();
                OPCObject.writeVariable("DisplayFlag", etVarDisplayFlag.Text);
            }
        }
        /// <summary>
        /// Callers on other threads are marshalled through Invoke, which blocks them until
        /// UpdateLiveData has finished on the UI thread.
        /// </summary>
        public void UpdateWworkingVariableData(WorkingVariableStructure data)
        {
            if(etVarAmpUnit.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    UpdateLiveData(data);
                }));
            }
            else
            {
                UpdateLiveData(data);
            }
        }

        /// <summary>
        /// Same change-only rule as UpdateLiveData for the five recipe values, but without thread
        /// marshalling, so the caller must already be on the UI thread.
        /// </summary>
        public void UpdateDesiredVariable(RecipeVariableStructures value)
        {
            if(etProcessTime.Text !=  value.ProcessTime.ToString())
            {
                etProcessTime.Text = value.ProcessTime.ToString();
                OPCObject.writeVariable("ProcessTime", etProcessTime.Text);
            }
            if(etDesiredPower.Text != value.DesiredPower.ToString())
            {
                etDesiredPower.Text = value.DesiredPower.ToString();
                OPCObject.writeVariable("DesiredPower", etDesiredPower.Text);
            }
            if(etDesiredTemp.Text != value.DesiredTemperature.ToString())
            {
                etDesiredTemp.Text = value.DesiredTemperature.ToString();
                // The OPC name "DesiredTemp" is used for DesiredTemperature, matching the editor
                // name etDesiredTemp.
                OPCObject.writeVariable("DesiredTemp", etDesiredTemp.Text);
            }
            if(etMinTemp.Text != value.MinimumProcessTemperature.ToString())
            {
                etMinTemp.Text = value.MinimumProcessTemperature.ToString();
                OPCObject.writeVariable("MinTemp", etMinTemp.Text);
            }
            if(etMaxTemp.Text != value.MaximumProcessTemperature.ToString())
            {
                etMaxTemp.Text = value.MaximumProcessTemperature.ToString();
                OPCObject.writeVariable("MaxTemp", etMaxTemp.Text);
            }
        }

        private void lblTemp_Click(object sender, EventArgs e)
        {
            MainForm.main.TransformPage(VIEW.SETTINGS);
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base control
        /// releases its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: hPanel1 fills the top 800×480 area with the settings, variable and
        /// log panels, while panelFrequency and panelDesiredVars are added to the control below it,
        /// at y 495 and 595, until UpdateControl moves them over the live-data area.
        /// </summary>
        private void InitializeComponent()
        {
            this.hPanel1 = new HBoardPanel();
            this.pictureBox1 = new PictureBox();
            this.lblTemp = new HLabel();
            this.lblTime = new HLabel();
            this.lblRevision = new HLabel();
            this.lblHeader = new HLabel();
            this.btnUpdate = new HImageButton();
            this.btnSaveToFile = new HImageButton();
            this.btnSaveToDefault = new HImageButton();
            this.btnLoadSettings = new HImageButton();
            this.btnHome = new HImageButton();
            this.btnExit = new HImageButton();
            this.panelVariable = new HPanel();
            this.btnGoforwardVariable = new HImageButton();
            this.btnGobackVariable = new HImageButton();
            this.panelLiveData = new HPanel();
            this.etVarTC6 = new HEditor();
            this.etVarDisplayFlag = new HEditor();
            this.etVarBathTemperature = new HEditor();
            this.etVarTC2 = new HEditor();
            this.etVarTC1 = new HEditor();
            this.etVarPower2 = new HEditor();
            this.hLabel17 = new HLabel();
            this.etVarPower1 = new HEditor();
            this.hLabel14 = new HLabel();
            this.hLabel16 = new HLabel();
            this.etVarFrequency2 = new HEditor();
            this.hLabel13 = new HLabel();
            this.hLabel15 = new HLabel();
            this.etVarFrequency1 = new HEditor();
            this.hLabel12 = new HLabel();
            this.hLabel11 = new HLabel();
            this.hLabel10 = new HLabel();
            this.hLabel9 = new HLabel();
            this.etVarChannel = new HEditor();
            this.hLabel8 = new HLabel();
            this.etVarAmpUnit = new HEditor();
            this.hLabel7 = new HLabel();
            this.lblVariableHeader = new HLabel();
            this.hPanel6 = new HPanel();
            this.btLastLog = new HImageButton();
            this.btFirstLog = new HImageButton();
            this.btTimer = new HImageButton();
            this.btClean = new HImageButton();
            this.logPanel = new HLogPanel();
            this.panelHSMS = new HPanel();
            this.etUserPassword = new HEditor();
            this.etUserName = new HEditor();
            this.cmbPort = new HComboBox();
            this.cmbNetworkAdapters = new HComboBox();
            this.chkAutoOPC = new HCheckBox();
            this.btnStart = new HButton();
            this.lblGateway = new HLabel();
            this.lblSubnet = new HLabel();
            this.lblIPAddress = new HLabel();
            this.hLabel5 = new HLabel();
            this.hLabel2 = new HLabel();
            this.hLabel3 = new HLabel();
            this.hLabel19 = new HLabel();
            this.hLabel6 = new HLabel();
            this.hLabel4 = new HLabel();
            this.hLabel1 = new HLabel();
            this.panelFrequency = new HPanel();
            this.etFrequency8 = new HEditor();
            this.etFrequency7 = new HEditor();
            this.etFrequency6 = new HEditor();
            this.etFrequency5 = new HEditor();
            this.etFrequency4 = new HEditor();
            this.etFrequency3 = new HEditor();
            this.hLabel32 = new HLabel();
            this.hEditor1 = new HEditor();
            this.hLabel31 = new HLabel();
            this.hLabel26 = new HLabel();
            this.hEditor2 = new HEditor();
            this.hLabel24 = new HLabel();
            this.hLabel22 = new HLabel();
            this.hLabel21 = new HLabel();
            this.hLabel23 = new HLabel();
            this.hLabel25 = new HLabel();
            this.panelDesiredVars = new HPanel();
            this.etMaxTemp = new HEditor();
            this.etMinTemp = new HEditor();
            this.etDesiredTemp = new HEditor();
            this.etDesiredPower = new HEditor();
            this.etProcessTime = new HEditor();
            this.hLabel20 = new HLabel();
            this.hLabel27 = new HLabel();
            this.hLabel28 = new HLabel();
            this.hLabel29 = new HLabel();
            this.hLabel30 = new HLabel();
            this.hPanel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelVariable.SuspendLayout();
            this.panelLiveData.SuspendLayout();
            this.hPanel6.SuspendLayout();
            this.panelHSMS.SuspendLayout();
            this.panelFrequency.SuspendLayout();
            this.panelDesiredVars.SuspendLayout();
            this.SuspendLayout();
            // 
            // hPanel1
            // 
            this.hPanel1.BackColor = Color.FromArgb(0, 22, 34);
            this.hPanel1.BoardWidth = 2;
            this.hPanel1.BorderColor = Color.FromArgb(37, 87, 103);
            this.hPanel1.Controls.Add(this.pictureBox1);
            this.hPanel1.Controls.Add(this.lblTemp);
            this.hPanel1.Controls.Add(this.lblTime);
            this.hPanel1.Controls.Add(this.lblRevision);
            this.hPanel1.Controls.Add(this.lblHeader);
            this.hPanel1.Controls.Add(this.btnUpdate);
            this.hPanel1.Controls.Add(this.btnSaveToFile);
            this.hPanel1.Controls.Add(this.btnSaveToDefault);
            this.hPanel1.Controls.Add(this.btnLoadSettings);
            this.hPanel1.Controls.Add(this.btnHome);
            this.hPanel1.Controls.Add(this.btnExit);
            this.hPanel1.Controls.Add(this.panelVariable);
            this.hPanel1.Controls.Add(this.hPanel6);
            this.hPanel1.Controls.Add(this.panelHSMS);
            this.hPanel1.Cursor = Cursors.Default;
            this.hPanel1.Font = new Font("Arial", 12.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.hPanel1.ForeColor = Color.FromArgb(15, 188, 242);
            this.hPanel1.Gap = 10F;
            this.hPanel1.HeaderText = "";
            this.hPanel1.Location = new Point(0, 0);
            this.hPanel1.Name = "hPanel1";
            this.hPanel1.Size = new Size(800, 480);
            this.hPanel1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = Properties.Resources.pct;
            this.pictureBox1.Image = Properties.Resources.pct;
            this.pictureBox1.Location = new Point(7, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(40, 23);
            this.pictureBox1.TabIndex = 11;
            this.pictureBox1.TabStop = false;
            // 
            // lblTemp
            // 
            this.lblTemp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblTemp.FlatStyle = FlatStyle.Flat;
            this.lblTemp.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTemp.ForeColor = Color.LimeGreen;
            this.lblTemp.Location = new Point(306, 44);
            this.lblTemp.Name = "lblTemp";
            this.lblTemp.Size = new Size(143, 17);
            this.lblTemp.TabIndex = 10;
            this.lblTemp.Text = "88'C";
            this.lblTemp.TextAlign = ContentAlignment.MiddleRight;
            this.lblTemp.Click += new EventHandler(this.lblTemp_Click);
            // 
            // lblTime
            // 
            this.lblTime.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblTime.FlatStyle = FlatStyle.Flat;
            this.lblTime.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTime.ForeColor = Color.Yellow;
            this.lblTime.Location = new Point(632, 6);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(165, 17);
            this.lblTime.TabIndex = 9;
            this.lblTime.Text = "2022-02-24 00:00:00";
            this.lblTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblRevision
            // 
            this.lblRevision.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblRevision.ForeColor = Color.LimeGreen;
            this.lblRevision.Location = new Point(541, 7);
            this.lblRevision.Name = "lblRevision";
            this.lblRevision.Size = new Size(85, 17);
            this.lblRevision.TabIndex = 8;
            this.lblRevision.Text = "1.000";
            this.lblRevision.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = Color.FromArgb(132, 225, 255);
            this.lblHeader.Location = new Point(47, 7);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(495, 19);
            this.lblHeader.TabIndex = 7;
            this.lblHeader.Text = "MEGASONIC HYPERCLEAN TEST AND EVALUATION SYSTEM";
            this.lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Cursor = Cursors.Hand;
            this.btnUpdate.Image = Properties.Resources.update_25x25;
            this.btnUpdate.Location = new Point(721, 42);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new Size(25, 25);
            this.btnUpdate.TabIndex = 1;
            this.btnUpdate.ToolTipText = null;
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            // 
            // btnSaveToFile
            // 
            this.btnSaveToFile.Cursor = Cursors.Hand;
            this.btnSaveToFile.Image = Properties.Resources.saveas_25x25;
            this.btnSaveToFile.Location = new Point(688, 42);
            this.btnSaveToFile.Margin = new Padding(0);
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.Size = new Size(25, 25);
            this.btnSaveToFile.TabIndex = 1;
            this.btnSaveToFile.ToolTipText = null;
            this.btnSaveToFile.UseVisualStyleBackColor = true;
            this.btnSaveToFile.Click += new EventHandler(this.btnSaveToFile_Click);
            // 
            // btnSaveToDefault
            // 
            this.btnSaveToDefault.Cursor = Cursors.Hand;
            this.btnSaveToDefault.Image = Properties.Resources.save_25x25;
            this.btnSaveToDefault.Location = new Point(655, 42);
            this.btnSaveToDefault.Margin = new Padding(0);
            this.btnSaveToDefault.Name = "btnSaveToDefault";
            this.btnSaveToDefault.Size = new Size(25, 25);
            this.btnSaveToDefault.TabIndex = 1;
            this.btnSaveToDefault.ToolTipText = null;
            this.btnSaveToDefault.UseVisualStyleBackColor = true;
            this.btnSaveToDefault.Click += new EventHandler(this.btnSaveToDefault_Click);
            // 
            // btnLoadSettings
            // 
            this.btnLoadSettings.Cursor = Cursors.Hand;
            this.btnLoadSettings.Image = Properties.Resources.open_25x25;
            this.btnLoadSettings.Location = new Point(622, 42);
            this.btnLoadSettings.Margin = new Padding(0);
            this.btnLoadSettings.Name = "btnLoadSettings";
            this.btnLoadSettings.Size = new Size(25, 25);
            this.btnLoadSettings.TabIndex = 1;
            this.btnLoadSettings.ToolTipText = null;
            this.btnLoadSettings.UseVisualStyleBackColor = true;
            this.btnLoadSettings.Click += new EventHandler(this.btnLoadSettings_Click);
            // 
            // btnHome
            // 
            this.btnHome.Cursor = Cursors.Hand;
            this.btnHome.Image = Properties.Resources.home_25x25;
            this.btnHome.Location = new Point(589, 42);
            this.btnHome.Margin = new Padding(0);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new Size(25, 25);
            this.btnHome.TabIndex = 1;
            this.btnHome.ToolTipText = null;
            this.btnHome.UseVisualStyleBackColor = true;
            this.btnHome.Click += new EventHandler(this.btnHome_Click);
            // 
            // btnExit
            // 
            this.btnExit.Cursor = Cursors.Hand;
            this.btnExit.Image = Properties.Resources.exit_25x25;
            this.btnExit.Location = new Point(754, 42);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(25, 25);
            this.btnExit.TabIndex = 1;
            this.btnExit.ToolTipText = null;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // panelVariable
            // 
            this.panelVariable.AutoScrollbar = false;
            this.panelVariable.BackColor = Color.FromArgb(0, 22, 34);
            this.panelVariable.BoardWidth = 2;
            this.panelVariable.BorderColor = Color.FromArgb(37, 87, 103);
            this.panelVariable.Controls.Add(this.btnGoforwardVariable);
            this.panelVariable.Controls.Add(this.btnGobackVariable);
            this.panelVariable.Controls.Add(this.panelLiveData);
            this.panelVariable.Controls.Add(this.lblVariableHeader);
            this.panelVariable.Cursor = Cursors.Default;
            this.panelVariable.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.panelVariable.ForeColor = Color.FromArgb(132, 225, 255);
            this.panelVariable.Gap = 5F;
            this.panelVariable.HeaderText = "";
            this.panelVariable.Location = new Point(11, 185);
            this.panelVariable.Name = "panelVariable";
            this.panelVariable.Size = new Size(770, 146);
            this.panelVariable.TabIndex = 0;
            // 
            // btnGoforwardVariable
            // 
            this.btnGoforwardVariable.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnGoforwardVariable.Cursor = Cursors.Hand;
            this.btnGoforwardVariable.Image = Properties.Resources.forward;
            this.btnGoforwardVariable.Location = new Point(723, 15);
            this.btnGoforwardVariable.Margin = new Padding(0);
            this.btnGoforwardVariable.Name = "btnGoforwardVariable";
            this.btnGoforwardVariable.Size = new Size(25, 25);
            this.btnGoforwardVariable.TabIndex = 15;
            this.btnGoforwardVariable.ToolTipText = null;
            this.btnGoforwardVariable.UseVisualStyleBackColor = true;
            this.btnGoforwardVariable.Click += new EventHandler(this.btnGoforwardVariable_Click);
            // 
            // btnGobackVariable
            // 
            this.btnGobackVariable.Cursor = Cursors.Hand;
            this.btnGobackVariable.Image = Properties.Resources.backward;
            this.btnGobackVariable.Location = new Point(18, 15);
            this.btnGobackVariable.Margin = new Padding(0);
            this.btnGobackVariable.Name = "btnGobackVariable";
            this.btnGobackVariable.Size = new Size(25, 25);
            this.btnGobackVariable.TabIndex = 14;
            this.btnGobackVariable.ToolTipText = null;
            this.btnGobackVariable.UseVisualStyleBackColor = true;
            this.btnGobackVariable.Click += new EventHandler(this.btnGobackVariable_Click);
            // 
            // panelLiveData
            // 
            this.panelLiveData.AutoScrollbar = false;
            this.panelLiveData.BackColor = Color.FromArgb(0, 22, 34);
            this.panelLiveData.BoardWidth = 0;
            this.panelLiveData.BorderColor = Color.Empty;
            this.panelLiveData.Controls.Add(this.etVarTC6);
            this.panelLiveData.Controls.Add(this.etVarDisplayFlag);
            this.panelLiveData.Controls.Add(this.etVarBathTemperature);
            this.panelLiveData.Controls.Add(this.etVarTC2);
            this.panelLiveData.Controls.Add(this.etVarTC1);
            this.panelLiveData.Controls.Add(this.etVarPower2);
            this.panelLiveData.Controls.Add(this.hLabel17);
            this.panelLiveData.Controls.Add(this.etVarPower1);
            this.panelLiveData.Controls.Add(this.hLabel14);
            this.panelLiveData.Controls.Add(this.hLabel16);
            this.panelLiveData.Controls.Add(this.etVarFrequency2);
            this.panelLiveData.Controls.Add(this.hLabel13);
            this.panelLiveData.Controls.Add(this.hLabel15);
            this.panelLiveData.Controls.Add(this.etVarFrequency1);
            this.panelLiveData.Controls.Add(this.hLabel12);
            this.panelLiveData.Controls.Add(this.hLabel11);
            this.panelLiveData.Controls.Add(this.hLabel10);
            this.panelLiveData.Controls.Add(this.hLabel9);
            this.panelLiveData.Controls.Add(this.etVarChannel);
            this.panelLiveData.Controls.Add(this.hLabel8);
            this.panelLiveData.Controls.Add(this.etVarAmpUnit);
            this.panelLiveData.Controls.Add(this.hLabel7);
            this.panelLiveData.Cursor = Cursors.Default;
            this.panelLiveData.ForeColor = Color.FromArgb(132, 225, 255);
            this.panelLiveData.Gap = 0F;
            this.panelLiveData.HeaderText = null;
            this.panelLiveData.Location = new Point(3, 39);
            this.panelLiveData.Name = "panelLiveData";
            this.panelLiveData.Size = new Size(764, 100);
            this.panelLiveData.TabIndex = 1;
            // 
            // etVarTC6
            // 
            this.etVarTC6.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarTC6.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarTC6.Cursor = Cursors.IBeam;
            this.etVarTC6.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarTC6.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarTC6.Gap = 3F;
            this.etVarTC6.Location = new Point(272, 41);
            this.etVarTC6.MaxLength = 4;
            this.etVarTC6.Name = "etVarTC6";
            this.etVarTC6.NumberOnly = true;
            this.etVarTC6.Padding = new Padding(2, 2, 6, 2);
            this.etVarTC6.ReadOnly = false;
            this.etVarTC6.Size = new Size(75, 22);
            this.etVarTC6.TabIndex = 35;
            this.etVarTC6.Text = "0";
            this.etVarTC6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarDisplayFlag
            // 
            this.etVarDisplayFlag.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarDisplayFlag.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarDisplayFlag.Cursor = Cursors.IBeam;
            this.etVarDisplayFlag.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarDisplayFlag.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarDisplayFlag.Gap = 3F;
            this.etVarDisplayFlag.Location = new Point(675, 68);
            this.etVarDisplayFlag.MaxLength = 4;
            this.etVarDisplayFlag.Name = "etVarDisplayFlag";
            this.etVarDisplayFlag.NumberOnly = true;
            this.etVarDisplayFlag.Padding = new Padding(2, 2, 6, 2);
            this.etVarDisplayFlag.ReadOnly = false;
            this.etVarDisplayFlag.Size = new Size(75, 22);
            this.etVarDisplayFlag.TabIndex = 33;
            this.etVarDisplayFlag.Text = "0";
            this.etVarDisplayFlag.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarBathTemperature
            // 
            this.etVarBathTemperature.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarBathTemperature.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarBathTemperature.Cursor = Cursors.IBeam;
            this.etVarBathTemperature.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarBathTemperature.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarBathTemperature.Gap = 3F;
            this.etVarBathTemperature.Location = new Point(487, 68);
            this.etVarBathTemperature.MaxLength = 4;
            this.etVarBathTemperature.Name = "etVarBathTemperature";
            this.etVarBathTemperature.NumberOnly = true;
            this.etVarBathTemperature.Padding = new Padding(2, 2, 6, 2);
            this.etVarBathTemperature.ReadOnly = false;
            this.etVarBathTemperature.Size = new Size(75, 22);
            this.etVarBathTemperature.TabIndex = 32;
            this.etVarBathTemperature.Text = "0";
            this.etVarBathTemperature.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarTC2
            // 
            this.etVarTC2.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarTC2.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarTC2.Cursor = Cursors.IBeam;
            this.etVarTC2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarTC2.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarTC2.Gap = 3F;
            this.etVarTC2.Location = new Point(675, 41);
            this.etVarTC2.MaxLength = 4;
            this.etVarTC2.Name = "etVarTC2";
            this.etVarTC2.NumberOnly = true;
            this.etVarTC2.Padding = new Padding(2, 2, 6, 2);
            this.etVarTC2.ReadOnly = false;
            this.etVarTC2.Size = new Size(75, 22);
            this.etVarTC2.TabIndex = 31;
            this.etVarTC2.Text = "0";
            this.etVarTC2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarTC1
            // 
            this.etVarTC1.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarTC1.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarTC1.Cursor = Cursors.IBeam;
            this.etVarTC1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarTC1.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarTC1.Gap = 3F;
            this.etVarTC1.Location = new Point(675, 14);
            this.etVarTC1.MaxLength = 4;
            this.etVarTC1.Name = "etVarTC1";
            this.etVarTC1.NumberOnly = true;
            this.etVarTC1.Padding = new Padding(2, 2, 6, 2);
            this.etVarTC1.ReadOnly = false;
            this.etVarTC1.Size = new Size(75, 22);
            this.etVarTC1.TabIndex = 30;
            this.etVarTC1.Text = "0";
            this.etVarTC1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarPower2
            // 
            this.etVarPower2.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarPower2.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarPower2.Cursor = Cursors.IBeam;
            this.etVarPower2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarPower2.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarPower2.Gap = 3F;
            this.etVarPower2.Location = new Point(487, 41);
            this.etVarPower2.MaxLength = 4;
            this.etVarPower2.Name = "etVarPower2";
            this.etVarPower2.NumberOnly = true;
            this.etVarPower2.Padding = new Padding(2, 2, 6, 2);
            this.etVarPower2.ReadOnly = false;
            this.etVarPower2.Size = new Size(75, 22);
            this.etVarPower2.TabIndex = 29;
            this.etVarPower2.Text = "0";
            this.etVarPower2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel17
            // 
            this.hLabel17.AutoSize = true;
            this.hLabel17.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel17.Cursor = Cursors.Default;
            this.hLabel17.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel17.Location = new Point(577, 75);
            this.hLabel17.Name = "hLabel17";
            this.hLabel17.Size = new Size(92, 15);
            this.hLabel17.TabIndex = 19;
            this.hLabel17.Text = "DisplayFlag <<:";
            // 
            // etVarPower1
            // 
            this.etVarPower1.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarPower1.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarPower1.Cursor = Cursors.IBeam;
            this.etVarPower1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarPower1.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarPower1.Gap = 3F;
            this.etVarPower1.Location = new Point(487, 14);
            this.etVarPower1.MaxLength = 4;
            this.etVarPower1.Name = "etVarPower1";
            this.etVarPower1.NumberOnly = true;
            this.etVarPower1.Padding = new Padding(2, 2, 6, 2);
            this.etVarPower1.ReadOnly = false;
            this.etVarPower1.Size = new Size(75, 22);
            this.etVarPower1.TabIndex = 28;
            this.etVarPower1.Text = "0";
            this.etVarPower1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel14
            // 
            this.hLabel14.AutoSize = true;
            this.hLabel14.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel14.Cursor = Cursors.Default;
            this.hLabel14.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel14.Location = new Point(359, 75);
            this.hLabel14.Name = "hLabel14";
            this.hLabel14.Size = new Size(122, 15);
            this.hLabel14.TabIndex = 21;
            this.hLabel14.Text = "BathTemperature <<:";
            // 
            // hLabel16
            // 
            this.hLabel16.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel16.Cursor = Cursors.Default;
            this.hLabel16.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel16.Location = new Point(577, 45);
            this.hLabel16.Name = "hLabel16";
            this.hLabel16.Size = new Size(93, 15);
            this.hLabel16.TabIndex = 22;
            this.hLabel16.Text = "TC 2            <<:";
            // 
            // etVarFrequency2
            // 
            this.etVarFrequency2.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarFrequency2.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarFrequency2.Cursor = Cursors.IBeam;
            this.etVarFrequency2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarFrequency2.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarFrequency2.Gap = 3F;
            this.etVarFrequency2.Location = new Point(272, 68);
            this.etVarFrequency2.MaxLength = 4;
            this.etVarFrequency2.Name = "etVarFrequency2";
            this.etVarFrequency2.NumberOnly = true;
            this.etVarFrequency2.Padding = new Padding(2, 2, 6, 2);
            this.etVarFrequency2.ReadOnly = false;
            this.etVarFrequency2.Size = new Size(75, 22);
            this.etVarFrequency2.TabIndex = 27;
            this.etVarFrequency2.Text = "0";
            this.etVarFrequency2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel13
            // 
            this.hLabel13.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel13.Cursor = Cursors.Default;
            this.hLabel13.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel13.Location = new Point(359, 48);
            this.hLabel13.Name = "hLabel13";
            this.hLabel13.Size = new Size(122, 15);
            this.hLabel13.TabIndex = 23;
            this.hLabel13.Text = "Power 2                <<:";
            // 
            // hLabel15
            // 
            this.hLabel15.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel15.Cursor = Cursors.Default;
            this.hLabel15.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel15.Location = new Point(577, 18);
            this.hLabel15.Name = "hLabel15";
            this.hLabel15.Size = new Size(95, 15);
            this.hLabel15.TabIndex = 24;
            this.hLabel15.Text = "TC 1             <<:";
            // 
            // etVarFrequency1
            // 
            this.etVarFrequency1.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarFrequency1.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarFrequency1.Cursor = Cursors.IBeam;
            this.etVarFrequency1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarFrequency1.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarFrequency1.Gap = 3F;
            this.etVarFrequency1.Location = new Point(272, 14);
            this.etVarFrequency1.MaxLength = 4;
            this.etVarFrequency1.Name = "etVarFrequency1";
            this.etVarFrequency1.NumberOnly = true;
            this.etVarFrequency1.Padding = new Padding(2, 2, 6, 2);
            this.etVarFrequency1.ReadOnly = false;
            this.etVarFrequency1.Size = new Size(75, 22);
            this.etVarFrequency1.TabIndex = 26;
            this.etVarFrequency1.Text = "0";
            this.etVarFrequency1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel12
            // 
            this.hLabel12.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel12.Cursor = Cursors.Default;
            this.hLabel12.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel12.Location = new Point(359, 21);
            this.hLabel12.Name = "hLabel12";
            this.hLabel12.Size = new Size(122, 15);
            this.hLabel12.TabIndex = 20;
            this.hLabel12.Text = "Power 1                <<:";
            // 
            // hLabel11
            // 
            this.hLabel11.AutoSize = true;
            this.hLabel11.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel11.Cursor = Cursors.Default;
            this.hLabel11.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel11.Location = new Point(177, 75);
            this.hLabel11.Name = "hLabel11";
            this.hLabel11.Size = new Size(94, 15);
            this.hLabel11.TabIndex = 18;
            this.hLabel11.Text = "Frequency 2 <<:";
            // 
            // hLabel10
            // 
            this.hLabel10.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel10.Cursor = Cursors.Default;
            this.hLabel10.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel10.Location = new Point(180, 48);
            this.hLabel10.Name = "hLabel10";
            this.hLabel10.Size = new Size(91, 15);
            this.hLabel10.TabIndex = 17;
            this.hLabel10.Text = "TC6              <<:";
            // 
            // hLabel9
            // 
            this.hLabel9.AutoSize = true;
            this.hLabel9.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel9.Cursor = Cursors.Default;
            this.hLabel9.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel9.Location = new Point(177, 21);
            this.hLabel9.Name = "hLabel9";
            this.hLabel9.Size = new Size(94, 15);
            this.hLabel9.TabIndex = 16;
            this.hLabel9.Text = "Frequency 1 <<:";
            // 
            // etVarChannel
            // 
            this.etVarChannel.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarChannel.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarChannel.Cursor = Cursors.IBeam;
            this.etVarChannel.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarChannel.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarChannel.Gap = 3F;
            this.etVarChannel.Location = new Point(88, 68);
            this.etVarChannel.MaxLength = 4;
            this.etVarChannel.Name = "etVarChannel";
            this.etVarChannel.NumberOnly = true;
            this.etVarChannel.Padding = new Padding(2, 2, 6, 2);
            this.etVarChannel.ReadOnly = false;
            this.etVarChannel.Size = new Size(75, 22);
            this.etVarChannel.TabIndex = 25;
            this.etVarChannel.Text = "0";
            this.etVarChannel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel8
            // 
            this.hLabel8.AutoSize = true;
            this.hLabel8.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel8.Cursor = Cursors.Default;
            this.hLabel8.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel8.Location = new Point(6, 75);
            this.hLabel8.Name = "hLabel8";
            this.hLabel8.Size = new Size(84, 15);
            this.hLabel8.TabIndex = 15;
            this.hLabel8.Text = "Channel # <<:";
            // 
            // etVarAmpUnit
            // 
            this.etVarAmpUnit.BackColor = Color.FromArgb(13, 49, 61);
            this.etVarAmpUnit.BorderColor = Color.FromArgb(9, 64, 101);
            this.etVarAmpUnit.Cursor = Cursors.IBeam;
            this.etVarAmpUnit.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etVarAmpUnit.ForeColor = Color.FromArgb(20, 162, 241);
            this.etVarAmpUnit.Gap = 3F;
            this.etVarAmpUnit.Location = new Point(88, 41);
            this.etVarAmpUnit.MaxLength = 4;
            this.etVarAmpUnit.Name = "etVarAmpUnit";
            this.etVarAmpUnit.NumberOnly = true;
            this.etVarAmpUnit.Padding = new Padding(2, 2, 6, 2);
            this.etVarAmpUnit.ReadOnly = false;
            this.etVarAmpUnit.Size = new Size(75, 22);
            this.etVarAmpUnit.TabIndex = 34;
            this.etVarAmpUnit.Text = "0";
            this.etVarAmpUnit.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel7
            // 
            this.hLabel7.AutoSize = true;
            this.hLabel7.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel7.Cursor = Cursors.Default;
            this.hLabel7.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel7.Location = new Point(6, 48);
            this.hLabel7.Name = "hLabel7";
            this.hLabel7.Size = new Size(84, 15);
            this.hLabel7.TabIndex = 14;
            this.hLabel7.Text = "AmpUnit # <<:";
            // 
            // lblVariableHeader
            // 
            this.lblVariableHeader.AutoSize = true;
            this.lblVariableHeader.BackColor = Color.FromArgb(0, 22, 34);
            this.lblVariableHeader.Cursor = Cursors.Default;
            this.lblVariableHeader.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblVariableHeader.Location = new Point(326, 15);
            this.lblVariableHeader.Name = "lblVariableHeader";
            this.lblVariableHeader.Size = new Size(80, 19);
            this.lblVariableHeader.TabIndex = 0;
            this.lblVariableHeader.Text = "Live Data";
            // 
            // hPanel6
            // 
            this.hPanel6.AutoScrollbar = false;
            this.hPanel6.BackColor = Color.FromArgb(0, 22, 34);
            this.hPanel6.BoardWidth = 2;
            this.hPanel6.BorderColor = Color.FromArgb(37, 87, 103);
            this.hPanel6.Controls.Add(this.btLastLog);
            this.hPanel6.Controls.Add(this.btFirstLog);
            this.hPanel6.Controls.Add(this.btTimer);
            this.hPanel6.Controls.Add(this.btClean);
            this.hPanel6.Controls.Add(this.logPanel);
            this.hPanel6.Cursor = Cursors.Default;
            this.hPanel6.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.hPanel6.ForeColor = Color.FromArgb(132, 225, 255);
            this.hPanel6.Gap = 5F;
            this.hPanel6.HeaderText = "MESSAGE LOGS";
            this.hPanel6.Location = new Point(11, 337);
            this.hPanel6.Name = "hPanel6";
            this.hPanel6.Size = new Size(770, 123);
            this.hPanel6.TabIndex = 0;
            // 
            // btLastLog
            // 
            this.btLastLog.Cursor = Cursors.Hand;
            this.btLastLog.Image = Properties.Resources.last;
            this.btLastLog.Location = new Point(679, 16);
            this.btLastLog.Name = "btLastLog";
            this.btLastLog.Size = new Size(15, 15);
            this.btLastLog.TabIndex = 1;
            this.btLastLog.ToolTipText = null;
            this.btLastLog.UseVisualStyleBackColor = true;
            this.btLastLog.Click += new EventHandler(this.btLastLog_Click);
            // 
            // btFirstLog
            // 
            this.btFirstLog.Cursor = Cursors.Hand;
            this.btFirstLog.Image = Properties.Resources.first;
            this.btFirstLog.Location = new Point(706, 16);
            this.btFirstLog.Name = "btFirstLog";
            this.btFirstLog.Size = new Size(15, 15);
            this.btFirstLog.TabIndex = 1;
            this.btFirstLog.ToolTipText = null;
            this.btFirstLog.UseVisualStyleBackColor = true;
            this.btFirstLog.Click += new EventHandler(this.btFirstLog_Click);
            // 
            // btTimer
            // 
            this.btTimer.Cursor = Cursors.Hand;
            this.btTimer.Image = Properties.Resources.timer_off;
            this.btTimer.Location = new Point(645, 14);
            this.btTimer.Name = "btTimer";
            this.btTimer.Size = new Size(20, 20);
            this.btTimer.TabIndex = 1;
            this.btTimer.ToolTipText = null;
            this.btTimer.UseVisualStyleBackColor = true;
            this.btTimer.Click += new EventHandler(this.btTimer_Click);
            // 
            // btClean
            // 
            this.btClean.Cursor = Cursors.Hand;
            this.btClean.Image = Properties.Resources.clean;
            this.btClean.Location = new Point(735, 14);
            this.btClean.Name = "btClean";
            this.btClean.Size = new Size(20, 20);
            this.btClean.TabIndex = 1;
            this.btClean.ToolTipText = null;
            this.btClean.UseVisualStyleBackColor = true;
            this.btClean.Click += new EventHandler(this.btClean_Click);
            // 
            // logPanel
            // 
            this.logPanel.ContentColor = Color.FromArgb(132, 225, 255);
            this.logPanel.Cursor = Cursors.Default;
            this.logPanel.ErrorColor = Color.FromArgb(255, 119, 119);
            this.logPanel.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.logPanel.InfoColor = Color.FromArgb(159, 255, 203);
            this.logPanel.LimitRows = 100;
            this.logPanel.Location = new Point(6, 40);
            this.logPanel.Name = "logPanel";
            this.logPanel.Size = new Size(752, 80);
            this.logPanel.TabIndex = 0;
            this.logPanel.VisibleRowNum = true;
            this.logPanel.VisibleTime = false;
            this.logPanel.WarningColor = Color.FromArgb(255, 219, 176);
            // 
            // panelHSMS
            // 
            this.panelHSMS.AutoScrollbar = false;
            this.panelHSMS.BackColor = Color.FromArgb(0, 22, 34);
            this.panelHSMS.BoardWidth = 2;
            this.panelHSMS.BorderColor = Color.FromArgb(37, 87, 103);
            this.panelHSMS.Controls.Add(this.etUserPassword);
            this.panelHSMS.Controls.Add(this.etUserName);
            this.panelHSMS.Controls.Add(this.cmbPort);
            this.panelHSMS.Controls.Add(this.cmbNetworkAdapters);
            this.panelHSMS.Controls.Add(this.chkAutoOPC);
            this.panelHSMS.Controls.Add(this.btnStart);
            this.panelHSMS.Controls.Add(this.lblGateway);
            this.panelHSMS.Controls.Add(this.lblSubnet);
            this.panelHSMS.Controls.Add(this.lblIPAddress);
            this.panelHSMS.Controls.Add(this.hLabel5);
            this.panelHSMS.Controls.Add(this.hLabel2);
            this.panelHSMS.Controls.Add(this.hLabel3);
            this.panelHSMS.Controls.Add(this.hLabel19);
            this.panelHSMS.Controls.Add(this.hLabel6);
            this.panelHSMS.Controls.Add(this.hLabel4);
            this.panelHSMS.Controls.Add(this.hLabel1);
            this.panelHSMS.Cursor = Cursors.Default;
            this.panelHSMS.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.panelHSMS.ForeColor = Color.FromArgb(132, 225, 255);
            this.panelHSMS.Gap = 5F;
            this.panelHSMS.HeaderText = "OPC SETTINGS";
            this.panelHSMS.Location = new Point(11, 70);
            this.panelHSMS.Name = "panelHSMS";
            this.panelHSMS.Size = new Size(768, 109);
            this.panelHSMS.TabIndex = 0;
            // 
            // etUserPassword
            // 
            this.etUserPassword.BackColor = Color.FromArgb(13, 49, 61);
            this.etUserPassword.BorderColor = Color.FromArgb(9, 64, 101);
            this.etUserPassword.Cursor = Cursors.IBeam;
            this.etUserPassword.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etUserPassword.ForeColor = Color.FromArgb(20, 162, 241);
            this.etUserPassword.Gap = 3F;
            this.etUserPassword.Location = new Point(368, 76);
            this.etUserPassword.MaxLength = 32;
            this.etUserPassword.Name = "etUserPassword";
            this.etUserPassword.NumberOnly = false;
            this.etUserPassword.Padding = new Padding(2, 2, 6, 2);
            this.etUserPassword.ReadOnly = false;
            this.etUserPassword.Size = new Size(163, 22);
            this.etUserPassword.TabIndex = 12;
            this.etUserPassword.TextAlign = ContentAlignment.MiddleCenter;
            this.etUserPassword.TextChanged += new EventHandler(this.etUserPassword_TextChanged);
            // 
            // etUserName
            // 
            this.etUserName.BackColor = Color.FromArgb(13, 49, 61);
            this.etUserName.BorderColor = Color.FromArgb(9, 64, 101);
            this.etUserName.Cursor = Cursors.IBeam;
            this.etUserName.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etUserName.ForeColor = Color.FromArgb(20, 162, 241);
            this.etUserName.Gap = 3F;
            this.etUserName.Location = new Point(120, 76);
            this.etUserName.MaxLength = 32;
            this.etUserName.Name = "etUserName";
            this.etUserName.NumberOnly = false;
            this.etUserName.Padding = new Padding(2, 2, 6, 2);
            this.etUserName.ReadOnly = false;
            this.etUserName.Size = new Size(158, 22);
            this.etUserName.TabIndex = 12;
            this.etUserName.TextAlign = ContentAlignment.MiddleCenter;
            this.etUserName.TextChanged += new EventHandler(this.etUserName_TextChanged);
            // 
            // cmbPort
            // 
            this.cmbPort.BackColor = Color.FromArgb(0, 36, 48);
            this.cmbPort.BorderColor = Color.FromArgb(0, 143, 188);
            this.cmbPort.Cursor = Cursors.Hand;
            this.cmbPort.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbPort.Gap = 3F;
            this.cmbPort.Location = new Point(578, 45);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Padding = new Padding(3, 2, 2, 2);
            this.cmbPort.SelectedIndex = -1;
            this.cmbPort.SelectedItem = "";
            this.cmbPort.Size = new Size(126, 21);
            this.cmbPort.TabIndex = 3;
            this.cmbPort.UseVisualStyleBackColor = false;
            // 
            // cmbNetworkAdapters
            // 
            this.cmbNetworkAdapters.BackColor = Color.FromArgb(0, 36, 48);
            this.cmbNetworkAdapters.BorderColor = Color.FromArgb(0, 143, 188);
            this.cmbNetworkAdapters.Cursor = Cursors.Hand;
            this.cmbNetworkAdapters.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cmbNetworkAdapters.Gap = 3F;
            this.cmbNetworkAdapters.Location = new Point(120, 45);
            this.cmbNetworkAdapters.Name = "cmbNetworkAdapters";
            this.cmbNetworkAdapters.Padding = new Padding(3, 2, 2, 2);
            this.cmbNetworkAdapters.SelectedIndex = -1;
            this.cmbNetworkAdapters.SelectedItem = "";
            this.cmbNetworkAdapters.Size = new Size(294, 21);
            this.cmbNetworkAdapters.TabIndex = 3;
            this.cmbNetworkAdapters.UseVisualStyleBackColor = false;
            // 
            // chkAutoOPC
            // 
            this.chkAutoOPC.BackColor = Color.FromArgb(4, 38, 52);
            this.chkAutoOPC.BorderColor = Color.FromArgb(1, 103, 137);
            this.chkAutoOPC.CheckColor = Color.FromArgb(62, 209, 255);
            this.chkAutoOPC.Checked = false;
            this.chkAutoOPC.CheckTextColor = Color.FromArgb(2, 46, 61);
            this.chkAutoOPC.Cursor = Cursors.Hand;
            this.chkAutoOPC.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoOPC.ForeColor = Color.FromArgb(132, 225, 255);
            this.chkAutoOPC.Gap = 3F;
            this.chkAutoOPC.Location = new Point(578, 76);
            this.chkAutoOPC.Name = "chkAutoOPC";
            this.chkAutoOPC.Size = new Size(74, 23);
            this.chkAutoOPC.TabIndex = 2;
            this.chkAutoOPC.Text = "AUTO";
            this.chkAutoOPC.ToolTipText = null;
            this.chkAutoOPC.UnCheckColor = Color.FromArgb(4, 38, 52);
            this.chkAutoOPC.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            this.chkAutoOPC.UseVisualStyleBackColor = false;
            // 
            // btnStart
            // 
            this.btnStart.BackColor = Color.FromArgb(4, 38, 52);
            this.btnStart.BorderColor = Color.FromArgb(1, 82, 110);
            this.btnStart.Cursor = Cursors.Hand;
            this.btnStart.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnStart.Gap = 3F;
            this.btnStart.Location = new Point(666, 76);
            this.btnStart.Name = "btnStart";
            this.btnStart.Padding = new Padding(3);
            this.btnStart.Size = new Size(89, 23);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "START";
            this.btnStart.ToolTipText = null;
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new EventHandler(this.btnOPCConnect_Click);
            // 
            // lblGateway
            // 
            this.lblGateway.AutoSize = true;
            this.lblGateway.BackColor = Color.FromArgb(0, 22, 34);
            this.lblGateway.Cursor = Cursors.Default;
            this.lblGateway.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblGateway.Location = new Point(575, 20);
            this.lblGateway.Name = "lblGateway";
            this.lblGateway.Size = new Size(86, 15);
            this.lblGateway.TabIndex = 0;
            this.lblGateway.Text = "192.168.1.102";
            // 
            // lblSubnet
            // 
            this.lblSubnet.AutoSize = true;
            this.lblSubnet.BackColor = Color.FromArgb(0, 22, 34);
            this.lblSubnet.Cursor = Cursors.Default;
            this.lblSubnet.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSubnet.Location = new Point(328, 20);
            this.lblSubnet.Name = "lblSubnet";
            this.lblSubnet.Size = new Size(86, 15);
            this.lblSubnet.TabIndex = 0;
            this.lblSubnet.Text = "192.168.1.102";
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.BackColor = Color.FromArgb(0, 22, 34);
            this.lblIPAddress.Cursor = Cursors.Default;
            this.lblIPAddress.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblIPAddress.Location = new Point(120, 20);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new Size(86, 15);
            this.lblIPAddress.TabIndex = 0;
            this.lblIPAddress.Text = "192.168.1.102";
            // 
            // hLabel5
            // 
            this.hLabel5.AutoSize = true;
            this.hLabel5.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel5.Cursor = Cursors.Default;
            this.hLabel5.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel5.Location = new Point(494, 20);
            this.hLabel5.Name = "hLabel5";
            this.hLabel5.Size = new Size(57, 15);
            this.hLabel5.TabIndex = 0;
            this.hLabel5.Text = "Gateway:";
            // 
            // hLabel2
            // 
            this.hLabel2.AutoSize = true;
            this.hLabel2.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel2.Cursor = Cursors.Default;
            this.hLabel2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel2.ForeColor = Color.FromArgb(132, 225, 255);
            this.hLabel2.Location = new Point(295, 80);
            this.hLabel2.Name = "hLabel2";
            this.hLabel2.Size = new Size(66, 15);
            this.hLabel2.TabIndex = 0;
            this.hLabel2.Text = "Password:";
            // 
            // hLabel3
            // 
            this.hLabel3.AutoSize = true;
            this.hLabel3.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel3.Cursor = Cursors.Default;
            this.hLabel3.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel3.Location = new Point(273, 20);
            this.hLabel3.Name = "hLabel3";
            this.hLabel3.Size = new Size(49, 15);
            this.hLabel3.TabIndex = 0;
            this.hLabel3.Text = "Subnet:";
            // 
            // hLabel19
            // 
            this.hLabel19.AutoSize = true;
            this.hLabel19.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel19.Cursor = Cursors.Default;
            this.hLabel19.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel19.ForeColor = Color.FromArgb(132, 225, 255);
            this.hLabel19.Location = new Point(19, 80);
            this.hLabel19.Name = "hLabel19";
            this.hLabel19.Size = new Size(74, 15);
            this.hLabel19.TabIndex = 0;
            this.hLabel19.Text = "User Name:";
            // 
            // hLabel6
            // 
            this.hLabel6.AutoSize = true;
            this.hLabel6.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel6.Cursor = Cursors.Default;
            this.hLabel6.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel6.Location = new Point(496, 48);
            this.hLabel6.Name = "hLabel6";
            this.hLabel6.Size = new Size(42, 15);
            this.hLabel6.TabIndex = 0;
            this.hLabel6.Text = "Port #:";
            // 
            // hLabel4
            // 
            this.hLabel4.AutoSize = true;
            this.hLabel4.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel4.Cursor = Cursors.Default;
            this.hLabel4.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel4.Location = new Point(15, 48);
            this.hLabel4.Name = "hLabel4";
            this.hLabel4.Size = new Size(99, 15);
            this.hLabel4.TabIndex = 0;
            this.hLabel4.Text = "Netwrok Adpater:";
            // 
            // hLabel1
            // 
            this.hLabel1.AutoSize = true;
            this.hLabel1.BackColor = Color.FromArgb(0, 22, 34);
            this.hLabel1.Cursor = Cursors.Default;
            this.hLabel1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hLabel1.Location = new Point(15, 20);
            this.hLabel1.Name = "hLabel1";
            this.hLabel1.Size = new Size(69, 15);
            this.hLabel1.TabIndex = 0;
            this.hLabel1.Text = "IP Address:";
            // 
            // panelFrequency
            // 
            this.panelFrequency.AutoScrollbar = false;
            this.panelFrequency.BackColor = Color.FromArgb(0, 22, 34);
            this.panelFrequency.BoardWidth = 0;
            this.panelFrequency.BorderColor = Color.Empty;
            this.panelFrequency.Controls.Add(this.etFrequency8);
            this.panelFrequency.Controls.Add(this.etFrequency7);
            this.panelFrequency.Controls.Add(this.etFrequency6);
            this.panelFrequency.Controls.Add(this.etFrequency5);
            this.panelFrequency.Controls.Add(this.etFrequency4);
            this.panelFrequency.Controls.Add(this.etFrequency3);
            this.panelFrequency.Controls.Add(this.hLabel32);
            this.panelFrequency.Controls.Add(this.hEditor1);
            this.panelFrequency.Controls.Add(this.hLabel31);
            this.panelFrequency.Controls.Add(this.hLabel26);
            this.panelFrequency.Controls.Add(this.hEditor2);
            this.panelFrequency.Controls.Add(this.hLabel24);
            this.panelFrequency.Controls.Add(this.hLabel22);
            this.panelFrequency.Controls.Add(this.hLabel21);
            this.panelFrequency.Controls.Add(this.hLabel23);
            this.panelFrequency.Controls.Add(this.hLabel25);
            this.panelFrequency.Cursor = Cursors.Default;
            this.panelFrequency.ForeColor = Color.FromArgb(132, 225, 255);
            this.panelFrequency.Gap = 0F;
            this.panelFrequency.HeaderText = null;
            this.panelFrequency.Location = new Point(14, 495);
            this.panelFrequency.Name = "panelFrequency";
            this.panelFrequency.Size = new Size(764, 94);
            this.panelFrequency.TabIndex = 6;
            // 
            // etFrequency8
            // 
            this.etFrequency8.BackColor = Color.FromArgb(13, 49, 61);
            this.etFrequency8.BorderColor = Color.FromArgb(9, 64, 101);
            this.etFrequency8.Cursor = Cursors.IBeam;
            this.etFrequency8.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etFrequency8.ForeColor = Color.FromArgb(20, 162, 241);
            this.etFrequency8.Gap = 3F;
            this.etFrequency8.Location = new Point(673, 34);
            this.etFrequency8.MaxLength = 4;
            this.etFrequency8.Name = "etFrequency8";
            this.etFrequency8.NumberOnly = false;
            this.etFrequency8.Padding = new Padding(2, 2, 6, 2);
            this.etFrequency8.ReadOnly = true;
            this.etFrequency8.Size = new Size(75, 22);
            this.etFrequency8.TabIndex = 18;
            this.etFrequency8.Text = "0";
            this.etFrequency8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency7
            // 
            this.etFrequency7.BackColor = Color.FromArgb(13, 49, 61);
            this.etFrequency7.BorderColor = Color.FromArgb(9, 64, 101);
            this.etFrequency7.Cursor = Cursors.IBeam;
            this.etFrequency7.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etFrequency7.ForeColor = Color.FromArgb(20, 162, 241);
            this.etFrequency7.Gap = 3F;
            this.etFrequency7.Location = new Point(673, 7);
            this.etFrequency7.MaxLength = 4;
            this.etFrequency7.Name = "etFrequency7";
            this.etFrequency7.NumberOnly = false;
            this.etFrequency7.Padding = new Padding(2, 2, 6, 2);
            this.etFrequency7.ReadOnly = true;
            this.etFrequency7.Size = new Size(75, 22);
            this.etFrequency7.TabIndex = 18;
            this.etFrequency7.Text = "0";
            this.etFrequency7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency6
            // 
            this.etFrequency6.BackColor = Color.FromArgb(13, 49, 61);
            this.etFrequency6.BorderColor = Color.FromArgb(9, 64, 101);
            this.etFrequency6.Cursor = Cursors.IBeam;
            this.etFrequency6.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etFrequency6.ForeColor = Color.FromArgb(20, 162, 241);
            this.etFrequency6.Gap = 3F;
            this.etFrequency6.Location = new Point(423, 57);
            this.etFrequency6.MaxLength = 4;
            this.etFrequency6.Name = "etFrequency6";
            this.etFrequency6.NumberOnly = false;
            this.etFrequency6.Padding = new Padding(2, 2, 6, 2);
            this.etFrequency6.ReadOnly = true;
            this.etFrequency6.Size = new Size(75, 22);
            this.etFrequency6.TabIndex = 18;
            this.etFrequency6.Text = "0";
            this.etFrequency6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency5
            // 
            this.etFrequency5.BackColor = Color.FromArgb(13, 49, 61);
            this.etFrequency5.BorderColor = Color.FromArgb(9, 64, 101);
            this.etFrequency5.Cursor = Cursors.IBeam;
            this.etFrequency5.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etFrequency5.ForeColor = Color.FromArgb(20, 162, 241);
            this.etFrequency5.Gap = 3F;
            this.etFrequency5.Location = new Point(423, 32);
            this.etFrequency5.MaxLength = 4;
            this.etFrequency5.Name = "etFrequency5";
            this.etFrequency5.NumberOnly = false;
            this.etFrequency5.Padding = new Padding(2, 2, 6, 2);
            this.etFrequency5.ReadOnly = true;
            this.etFrequency5.Size = new Size(75, 22);
            this.etFrequency5.TabIndex = 18;
            this.etFrequency5.Text = "0";
            this.etFrequency5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency4
            // 
            this.etFrequency4.BackColor = Color.FromArgb(13, 49, 61);
            this.etFrequency4.BorderColor = Color.FromArgb(9, 64, 101);
            this.etFrequency4.Cursor = Cursors.IBeam;
            this.etFrequency4.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etFrequency4.ForeColor = Color.FromArgb(20, 162, 241);
            this.etFrequency4.Gap = 3F;
            this.etFrequency4.Location = new Point(423, 5);
            this.etFrequency4.MaxLength = 4;
            this.etFrequency4.Name = "etFrequency4";
            this.etFrequency4.NumberOnly = false;
            this.etFrequency4.Padding = new Padding(2, 2, 6, 2);
            this.etFrequency4.ReadOnly = true;
            this.etFrequency4.Size = new Size(75, 22);
            this.etFrequency4.TabIndex = 17;
            this.etFrequency4.Text = "0";
            this.etFrequency4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency3
            // 
            this.etFrequency3.BackColor = Color.FromArgb(13, 49, 61);
            this.etFrequency3.BorderColor = Color.FromArgb(9, 64, 101);
            this.etFrequency3.Cursor = Cursors.IBeam;
            this.etFrequency3.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etFrequency3.ForeColor = Color.FromArgb(20, 162, 241);
            this.etFrequency3.Gap = 3F;
            this.etFrequency3.Location = new Point(155, 59);
            this.etFrequency3.MaxLength = 4;
            this.etFrequency3.Name = "etFrequency3";
            this.etFrequency3.NumberOnly = false;
            this.etFrequency3.Padding = new Padding(2, 2, 6, 2);
            this.etFrequency3.ReadOnly = true;
            this.etFrequency3.Size = new Size(75, 22);
            this.etFrequency3.TabIndex = 16;
            this.etFrequency3.Text = "0";
            this.etFrequency3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel32
            // 
            this.hLabel32.Location = new Point(529, 39);
            this.hLabel32.Name = "hLabel32";
            this.hLabel32.Size = new Size(127, 18);
            this.hLabel32.TabIndex = 5;
            this.hLabel32.Text = "Frequency  8     <<";
            // 
            // hEditor1
            // 
            this.hEditor1.BackColor = Color.FromArgb(13, 49, 61);
            this.hEditor1.BorderColor = Color.FromArgb(9, 64, 101);
            this.hEditor1.Cursor = Cursors.IBeam;
            this.hEditor1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hEditor1.ForeColor = Color.FromArgb(20, 162, 241);
            this.hEditor1.Gap = 3F;
            this.hEditor1.Location = new Point(155, 32);
            this.hEditor1.MaxLength = 4;
            this.hEditor1.Name = "hEditor1";
            this.hEditor1.NumberOnly = false;
            this.hEditor1.Padding = new Padding(2, 2, 6, 2);
            this.hEditor1.ReadOnly = true;
            this.hEditor1.Size = new Size(75, 22);
            this.hEditor1.TabIndex = 24;
            this.hEditor1.Text = "0";
            this.hEditor1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel31
            // 
            this.hLabel31.Location = new Point(529, 12);
            this.hLabel31.Name = "hLabel31";
            this.hLabel31.Size = new Size(127, 18);
            this.hLabel31.TabIndex = 5;
            this.hLabel31.Text = "Frequency  7     <<";
            // 
            // hLabel26
            // 
            this.hLabel26.Location = new Point(287, 62);
            this.hLabel26.Name = "hLabel26";
            this.hLabel26.Size = new Size(127, 18);
            this.hLabel26.TabIndex = 5;
            this.hLabel26.Text = "Frequency  6     <<";
            // 
            // hEditor2
            // 
            this.hEditor2.BackColor = Color.FromArgb(13, 49, 61);
            this.hEditor2.BorderColor = Color.FromArgb(9, 64, 101);
            this.hEditor2.Cursor = Cursors.IBeam;
            this.hEditor2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hEditor2.ForeColor = Color.FromArgb(20, 162, 241);
            this.hEditor2.Gap = 3F;
            this.hEditor2.Location = new Point(155, 6);
            this.hEditor2.MaxLength = 4;
            this.hEditor2.Name = "hEditor2";
            this.hEditor2.NumberOnly = false;
            this.hEditor2.Padding = new Padding(2, 2, 6, 2);
            this.hEditor2.ReadOnly = true;
            this.hEditor2.Size = new Size(75, 22);
            this.hEditor2.TabIndex = 15;
            this.hEditor2.Text = "0";
            this.hEditor2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel24
            // 
            this.hLabel24.Location = new Point(287, 37);
            this.hLabel24.Name = "hLabel24";
            this.hLabel24.Size = new Size(127, 18);
            this.hLabel24.TabIndex = 5;
            this.hLabel24.Text = "Frequency  5     <<";
            // 
            // hLabel22
            // 
            this.hLabel22.Location = new Point(287, 10);
            this.hLabel22.Name = "hLabel22";
            this.hLabel22.Size = new Size(127, 18);
            this.hLabel22.TabIndex = 5;
            this.hLabel22.Text = "Frequency  4     <<";
            // 
            // hLabel21
            // 
            this.hLabel21.Location = new Point(14, 64);
            this.hLabel21.Name = "hLabel21";
            this.hLabel21.Size = new Size(127, 18);
            this.hLabel21.TabIndex = 5;
            this.hLabel21.Text = "Frequency  3     <<";
            // 
            // hLabel23
            // 
            this.hLabel23.Location = new Point(14, 38);
            this.hLabel23.Name = "hLabel23";
            this.hLabel23.Size = new Size(127, 18);
            this.hLabel23.TabIndex = 5;
            this.hLabel23.Text = "Frequency  2     <<";
            // 
            // hLabel25
            // 
            this.hLabel25.Location = new Point(14, 12);
            this.hLabel25.Name = "hLabel25";
            this.hLabel25.Size = new Size(124, 17);
            this.hLabel25.TabIndex = 4;
            this.hLabel25.Text = "Frequency 1      <<";
            // 
            // panelDesiredVars
            // 
            this.panelDesiredVars.AutoScrollbar = false;
            this.panelDesiredVars.BackColor = Color.FromArgb(0, 22, 34);
            this.panelDesiredVars.BoardWidth = 0;
            this.panelDesiredVars.BorderColor = Color.Empty;
            this.panelDesiredVars.Controls.Add(this.etMaxTemp);
            this.panelDesiredVars.Controls.Add(this.etMinTemp);
            this.panelDesiredVars.Controls.Add(this.etDesiredTemp);
            this.panelDesiredVars.Controls.Add(this.etDesiredPower);
            this.panelDesiredVars.Controls.Add(this.etProcessTime);
            this.panelDesiredVars.Controls.Add(this.hLabel20);
            this.panelDesiredVars.Controls.Add(this.hLabel27);
            this.panelDesiredVars.Controls.Add(this.hLabel28);
            this.panelDesiredVars.Controls.Add(this.hLabel29);
            this.panelDesiredVars.Controls.Add(this.hLabel30);
            this.panelDesiredVars.Cursor = Cursors.Default;
            this.panelDesiredVars.ForeColor = Color.FromArgb(132, 225, 255);
            this.panelDesiredVars.Gap = 0F;
            this.panelDesiredVars.HeaderText = null;
            this.panelDesiredVars.Location = new Point(14, 595);
            this.panelDesiredVars.Name = "panelDesiredVars";
            this.panelDesiredVars.Size = new Size(764, 99);
            this.panelDesiredVars.TabIndex = 7;
            // 
            // etMaxTemp
            // 
            this.etMaxTemp.BackColor = Color.FromArgb(13, 49, 61);
            this.etMaxTemp.BorderColor = Color.FromArgb(9, 64, 101);
            this.etMaxTemp.Cursor = Cursors.IBeam;
            this.etMaxTemp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etMaxTemp.ForeColor = Color.FromArgb(20, 162, 241);
            this.etMaxTemp.Gap = 3F;
            this.etMaxTemp.Location = new Point(424, 62);
            this.etMaxTemp.MaxLength = 4;
            this.etMaxTemp.Name = "etMaxTemp";
            this.etMaxTemp.NumberOnly = false;
            this.etMaxTemp.Padding = new Padding(2, 2, 6, 2);
            this.etMaxTemp.ReadOnly = false;
            this.etMaxTemp.Size = new Size(75, 22);
            this.etMaxTemp.TabIndex = 18;
            this.etMaxTemp.Text = "0";
            this.etMaxTemp.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etMinTemp
            // 
            this.etMinTemp.BackColor = Color.FromArgb(13, 49, 61);
            this.etMinTemp.BorderColor = Color.FromArgb(9, 64, 101);
            this.etMinTemp.Cursor = Cursors.IBeam;
            this.etMinTemp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etMinTemp.ForeColor = Color.FromArgb(20, 162, 241);
            this.etMinTemp.Gap = 3F;
            this.etMinTemp.Location = new Point(424, 33);
            this.etMinTemp.MaxLength = 4;
            this.etMinTemp.Name = "etMinTemp";
            this.etMinTemp.NumberOnly = false;
            this.etMinTemp.Padding = new Padding(2, 2, 6, 2);
            this.etMinTemp.ReadOnly = false;
            this.etMinTemp.Size = new Size(75, 22);
            this.etMinTemp.TabIndex = 17;
            this.etMinTemp.Text = "0";
            this.etMinTemp.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etDesiredTemp
            // 
            this.etDesiredTemp.BackColor = Color.FromArgb(13, 49, 61);
            this.etDesiredTemp.BorderColor = Color.FromArgb(9, 64, 101);
            this.etDesiredTemp.Cursor = Cursors.IBeam;
            this.etDesiredTemp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etDesiredTemp.ForeColor = Color.FromArgb(20, 162, 241);
            this.etDesiredTemp.Gap = 3F;
            this.etDesiredTemp.Location = new Point(424, 6);
            this.etDesiredTemp.MaxLength = 4;
            this.etDesiredTemp.Name = "etDesiredTemp";
            this.etDesiredTemp.NumberOnly = false;
            this.etDesiredTemp.Padding = new Padding(2, 2, 6, 2);
            this.etDesiredTemp.ReadOnly = false;
            this.etDesiredTemp.Size = new Size(75, 22);
            this.etDesiredTemp.TabIndex = 16;
            this.etDesiredTemp.Text = "0";
            this.etDesiredTemp.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etDesiredPower
            // 
            this.etDesiredPower.BackColor = Color.FromArgb(13, 49, 61);
            this.etDesiredPower.BorderColor = Color.FromArgb(9, 64, 101);
            this.etDesiredPower.Cursor = Cursors.IBeam;
            this.etDesiredPower.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etDesiredPower.ForeColor = Color.FromArgb(20, 162, 241);
            this.etDesiredPower.Gap = 3F;
            this.etDesiredPower.Location = new Point(168, 58);
            this.etDesiredPower.MaxLength = 4;
            this.etDesiredPower.Name = "etDesiredPower";
            this.etDesiredPower.NumberOnly = false;
            this.etDesiredPower.Padding = new Padding(2, 2, 6, 2);
            this.etDesiredPower.ReadOnly = false;
            this.etDesiredPower.Size = new Size(75, 22);
            this.etDesiredPower.TabIndex = 24;
            this.etDesiredPower.Text = "0";
            this.etDesiredPower.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etProcessTime
            // 
            this.etProcessTime.BackColor = Color.FromArgb(13, 49, 61);
            this.etProcessTime.BorderColor = Color.FromArgb(9, 64, 101);
            this.etProcessTime.Cursor = Cursors.IBeam;
            this.etProcessTime.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.etProcessTime.ForeColor = Color.FromArgb(20, 162, 241);
            this.etProcessTime.Gap = 3F;
            this.etProcessTime.Location = new Point(168, 32);
            this.etProcessTime.MaxLength = 4;
            this.etProcessTime.Name = "etProcessTime";
            this.etProcessTime.NumberOnly = false;
            this.etProcessTime.Padding = new Padding(2, 2, 6, 2);
            this.etProcessTime.ReadOnly = false;
            this.etProcessTime.Size = new Size(75, 22);
            this.etProcessTime.TabIndex = 15;
            this.etProcessTime.Text = "0";
            this.etProcessTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel20
            // 
            this.hLabel20.Location = new Point(270, 68);
            this.hLabel20.Name = "hLabel20";
            this.hLabel20.Size = new Size(143, 13);
            this.hLabel20.TabIndex = 13;
            this.hLabel20.Text = "Max Temperature   <<";
            // 
            // hLabel27
            // 
            this.hLabel27.Location = new Point(270, 39);
            this.hLabel27.Name = "hLabel27";
            this.hLabel27.Size = new Size(148, 13);
            this.hLabel27.TabIndex = 6;
            this.hLabel27.Text = "Min Temperature   <<";
            // 
            // hLabel28
            // 
            this.hLabel28.Location = new Point(14, 63);
            this.hLabel28.Name = "hLabel28";
            this.hLabel28.Size = new Size(138, 13);
            this.hLabel28.TabIndex = 5;
            this.hLabel28.Text = "Desired Power      <<";
            // 
            // hLabel29
            // 
            this.hLabel29.Location = new Point(270, 12);
            this.hLabel29.Name = "hLabel29";
            this.hLabel29.Size = new Size(148, 23);
            this.hLabel29.TabIndex = 14;
            this.hLabel29.Text = "Desired Temp       <<";
            // 
            // hLabel30
            // 
            this.hLabel30.Location = new Point(14, 38);
            this.hLabel30.Name = "hLabel30";
            this.hLabel30.Size = new Size(143, 13);
            this.hLabel30.TabIndex = 4;
            this.hLabel30.Text = "Process Time       <<";
            // 
            // OPCView
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(0, 22, 34);
            this.Controls.Add(this.panelDesiredVars);
            this.Controls.Add(this.panelFrequency);
            this.Controls.Add(this.hPanel1);
            this.Name = "OPCView";
            this.Size = new Size(800, 698);
            this.hPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelVariable.ResumeLayout(false);
            this.panelVariable.PerformLayout();
            this.panelLiveData.ResumeLayout(false);
            this.panelLiveData.PerformLayout();
            this.hPanel6.ResumeLayout(false);
            this.panelHSMS.ResumeLayout(false);
            this.panelHSMS.PerformLayout();
            this.panelFrequency.ResumeLayout(false);
            this.panelDesiredVars.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
