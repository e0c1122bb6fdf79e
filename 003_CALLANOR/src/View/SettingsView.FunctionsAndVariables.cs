/*
 * Event handlers and helpers for the settings view, all working through the shared `main` form
 * object. Two serial links are opened and closed here: SECS-I on main.Secs1Sever and the simple
 * device on main.SimpleSerialObject. For each one the button text, the status panel and the log
 * are kept in line with the port's IsOpen state. Button clicks switch between the pages and
 * sub-panels by showing one panel and hiding the rest. Other handlers build SECS-II messages or
 * short ASCII commands and send them, or copy text-box values into main.settings and
 * main.RecipeVaribes and usually save the default config straight away. A GUI timer copies SECS-I
 * counters into the view, but only after the serial object raises its dirty flags.
 */
using CALLANOR.Control;
using CALLANOR.Model;
using CALLANOR.Properties;
using CALLANOR.Utils;
using Secs4Net;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using static CALLANOR.MainForm;

namespace CALLANOR.View
{
    public partial class SettingsView : UserControl
    {
        /// <summary>
        /// When an item is selected, the port name is stored, remembered and saved. If port 2 is
        /// open, it is closed first and then ConnectSerialPortTwo is called. That method toggles on
        /// IsOpen, so the Close must come first, or the call would take its close branch and not
        /// reopen on the new name. A null selection only clears the name; nothing is saved.
        /// </summary>
        private void CmbPort02_OnChangeSelectedItem(object sender, EventArgs e)
        {
            if (this.cmbPort02.SelectedItem != null)
            {
                main.settings.SimpleSerialPortName = cmbPort02.SelectedItem.ToString();
                SsdSettings.RememberSimpleSerialPort(main.settings.SimpleSerialPortName);
                main.SaveDefaultConfig();
                // A closed port is left closed, and the new name is used at the next connect.
                if (main.SimpleSerialObject.IsOpen)
                {
                    /* Disconnect the current serial port connect for Simple device */
                    main.SimpleSerialObject.Close();
                    ConnectSerialPortTwo();
                }
            }
            else
                main.settings.SimpleSerialPortName = "";
        }

        /// <summary>
        /// Toggles port 1 on IsOpen. If it is closed, Open gets the selected port and baud and
        /// returns its status text through sMsg. If it is open, the port is disposed and a fixed
        /// message is logged. bResult stays true on the close branch, so a disconnect is always
        /// logged as INFO.
        /// </summary>
        public void ConnectSerialPortOne()
        {
            string sMsg = "";
            bool bResult = true;
            if (!main.Secs1Sever.IsOpen)
            {
                // Convert.ToString turns a missing port selection into an empty string. The baud
                // item is called with ToString directly, so a baud must be selected before this
                // line runs.
                bResult = main.Secs1Sever.Open(Convert.ToString(cmbPort01.SelectedItem), cmbBaudSpeed01.SelectedItem.ToString(), out sMsg);
                if (bResult)
                {
                    btnConnectRss01.Text = "DISCONNNECT";
                }
                else
                {
                    btnConnectRss01.Text = "CONNNECT";
                }
            }
            else
            {
                /* Close Port */
                main.Secs1Sever.Dispose();
                sMsg = "PORT 1 disconnected.";
                btnConnectRss01.Text = "CONNNECT";
            }
            // The status panel follows IsOpen after the action rather than bResult. It shows the
            // real port state even when Open reported failure.
            statusPanelRss01.EnabledStatus = main.Secs1Sever.IsOpen;
            statusPanelRss01.Refresh();
            // sMsg holds whatever Open wrote on the open branch, or the fixed disconnect text on
            // the close branch.
            logPanel.AddLog(bResult ? LOGTYPE.INFO : LOGTYPE.ERROR, DIRECTION.NONE, sMsg);
        }

        /// <summary>
        /// Same toggle as ConnectSerialPortOne, but for the simple device port. A successful open
        /// also records the port name through SsdSettings.RememberSimpleSerialPort, so a working
        /// port is remembered even without a combo change.
        /// </summary>
        public void ConnectSerialPortTwo()
        {
            string sMsg = "";
            bool bResult = true;
            if (!main.SimpleSerialObject.IsOpen)
            {
                bResult = main.SimpleSerialObject.Open(Convert.ToString(cmbPort02.SelectedItem), cmbBaudSpeed02.SelectedItem.ToString(), out sMsg);
                if (bResult)
                {
                    btnConnectRss02.Text = "DISCONNNECT";
                    // The port is remembered only after Open succeeds. A failed attempt leaves the
                    // stored choice unchanged.
                    SsdSettings.RememberSimpleSerialPort(cmbPort02.SelectedItem.ToString());
                }
                else
                {
                    btnConnectRss02.Text = "CONNNECT";
                }
            }
            else
            {
                /* Close Port */
                main.SimpleSerialObject.Dispose();
                sMsg = "PORT 2 disconnected.";
                btnConnectRss02.Text = "CONNNECT";
            }
            statusPanelRss02.EnabledStatus = main.SimpleSerialObject.IsOpen;
            statusPanelRss02.Refresh();
            logPanel.AddLog(bResult ? LOGTYPE.INFO : LOGTYPE.ERROR, DIRECTION.NONE, sMsg);
        }

        /// <summary>
        /// Event will be dispatched when user is tried to connect with Serial Port 1
        /// </summary>
        private void btnConnectRss01_Click(object sender, EventArgs e)
        {
            // Each click toggles, so a second click on an open port closes it.
            ConnectSerialPortOne();
        }

        /// <summary>
        /// Event will be dispatched when user is tried to connect with Serial Port 2
        /// </summary>
        private void btnConnectRss02_Click(object sender, EventArgs e)
        {
            // Each click toggles port 2 in the same way.
            ConnectSerialPortTwo();
        }

        /// <summary>
        /// Display selected sub page.
        /// </summary>
        public void ChangeSubPage(int index)
        {
            // Index 0 is the settings page, 1 the functions page and 2 the variables page. The
            // buttons for the other pages are unchecked, and the clicked one keeps its own state.
            // Any other index changes nothing.
            switch (index)
            {
                // The settings page shows all three connection panels together: HSMS, port 1 and
                // port 2.
                case 0:
                    rdoFunctions.Checked = false;
                    rdoVariables.Checked = false;
                    panelHSMS.Visible = true;
                    panelRss01.Visible = true;
                    panelRss02.Visible = true;
                    panelFunctions.Visible = false;
                    panelVariables.Visible = false;
                    break;

                case 1:
                    this.rdoSettings.Checked = false;
                    this.rdoVariables.Checked = false;
                    this.panelHSMS.Visible = false;
                    this.panelRss01.Visible = false;
                    this.panelRss02.Visible = false;
                    this.panelFunctions.Visible = true;
                    this.panelVariables.Visible = false;
                    // Moves the functions panel to the front of its parent's z-order after it is
                    // made visible. The settings case has no such step.
                    panelFunctions.BringToFront();
                    break;

                case 2:
                    this.rdoSettings.Checked = false;
                    this.rdoFunctions.Checked = false;
                    this.panelHSMS.Visible = false;
                    this.panelRss01.Visible = false;
                    this.panelRss02.Visible = false;
                    this.panelFunctions.Visible = false;
                    this.panelVariables.Visible = true;
                    // Moves the variables panel to the front of its parent's z-order, as the
                    // functions case does.
                    panelVariables.BringToFront();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Event will be dispatched when user is tried to load settings from file
        /// </summary>
        private void btnLoadSettings_Click(object sender, EventArgs e)
        {
            // Loading is done by the main form, which owns the settings object this view edits.
            main.LoadSettingFile();
        }

        /// <summary>
        /// Event will be dispatched when user is tried to save settings to default file
        /// </summary>
        private void btnSaveToDefault_Click(object sender, EventArgs e)
        {
            // Writes the current main.settings to the default config. Most handlers here also do
            // this on their own after a change.
            main.SaveDefaultConfig();
        }

        /// <summary>
        /// Event will be dispatched when user is tried to save settings into file
        /// </summary>
        private void btnSaveToFile_Click(object sender, EventArgs e)
        {
            // Unlike the default save, this saves to a separate settings file through the main
            // form.
            main.SaveSettingFile();
        }

        /// <summary>
        /// Enable hex log
        /// </summary>
        private void chkHex_Click(object sender, EventArgs e)
        {
            // The image is chosen from the value before the flip, so it matches the new state. If
            // hex logging is on, the box shows hex_off and the flag then becomes false. If it is
            // off, the box shows hex_on and the flag becomes true.
            if (main.settings.EnabledHexLog)
            {
                chkHex.Image = Resources.hex_off;
            }
            else
                chkHex.Image = Resources.hex_on;

            // The flag is read again by SendSimpleMessage to decide whether to add a hex line to
            // outgoing logs.
            main.settings.EnabledHexLog = !main.settings.EnabledHexLog;
            
            /* Save properties changes to default config file */
            main.SaveDefaultConfig();
        }

        /// <summary>
        /// Event will be dispatched when user is tried to goto general log panel
        /// </summary>
        private void lblGeneralLog_Click(object sender, EventArgs e)
        {
            // Highlights the chosen label, greys the other and shows only the general log. Only
            // one of the two log panels is visible at a time.
            lblGeneralLog.ForeColor = System.Drawing.Color.FromArgb(132, 225, 255);
            lblStatusLog.ForeColor = System.Drawing.Color.Gray;
            logPanel.Visible = true;
            StatuslogPanel.Visible = false;
        }

        /// <summary>
        /// Event will be dispatched when user is tried to goto status log panel
        /// </summary>
        private void lblStatusLog_Click(object sender, EventArgs e)
        {
            // The mirror of lblGeneralLog_Click: the status label is highlighted and only
            // StatuslogPanel is shown.
            lblGeneralLog.ForeColor = System.Drawing.Color.Gray;
            lblStatusLog.ForeColor = System.Drawing.Color.FromArgb(132, 225, 255);
            logPanel.Visible = false;
            StatuslogPanel.Visible = true;
        }

        /// <summary>
        /// Do update online.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Hands off to the main form. The true argument is passed as it stands.
            main.UpdateSoftware(true);
        }

        /// <summary>
        /// Active HSMS SECS functions tab.
        /// </summary>
        private void chkFuncHsms_Click(object sender, EventArgs e)
        {
            // Index 0 selects HSMS, 1 the SECS serial link and 2 the simple device, as in
            // ChangeFunctionSubPage.
            ChangeFunctionSubPage(0);
        }

        /// <summary>
        /// Active RSP SECS functions tab.
        /// </summary>
        private void chkFuncSecs_Click(object sender, EventArgs e)
        {
            // Index 1 shows the same SECS functions panel as HSMS. Only the checked button
            // differs.
            ChangeFunctionSubPage(1);
        }

        /// <summary>
        /// Active Simple Functions panel.
        /// </summary>
        private void chkFuncSimple_Click(object sender, EventArgs e)
        {
            // Index 2 is the only index that hides the SECS functions panel and shows the simple
            // device buttons.
            ChangeFunctionSubPage(2);
        }

        /// <summary>
        /// Update Working Variable Data
        /// </summary>
        /// <param name="data"></param>
        public void UpdateWworkingVariableData(WorkingVariableStructure data)
        {
            // May be called from a thread other than the UI thread. InvokeRequired is checked on
            // one text box, and since all these boxes belong to this control, the answer holds for
            // all of them. Both branches set the same eleven text boxes, so a field added to one
            // branch must be added to the other.
            if (this.etVarAmpUnit.InvokeRequired)
            {
                // Invoke runs the delegate on the UI thread and blocks the caller until it
                // finishes. The captured data is therefore not used after this method returns.
                this.Invoke(new MethodInvoker(delegate
                {
                    etVarAmpUnit.Text = data.AmpUnit.ToString();
                    etVarChannelNumber.Text = data.ChannelNumber.ToString();
                    etVarFrequency1.Text = data.Frequency1.ToString();
                    etVarTC6.Text = data.TC6.ToString();
                    etVarFrequency2.Text = data.Frequency2.ToString();
                    etVarPower1.Text = data.Power1.ToString();
                    etVarPower2.Text = data.Power2.ToString();
                    etVarBathTemp.Text = data.BathTemperature.ToString();
                    etVarTC1.Text = data.TC1.ToString();
                    etVarTC2.Text = data.TC2.ToString();
                    etVarDispFlag.Text = data.DisplayFlag.ToString();
                }));

            }
            else
            {
                etVarAmpUnit.Text = data.AmpUnit.ToString();
                etVarChannelNumber.Text = data.ChannelNumber.ToString();
                etVarFrequency1.Text = data.Frequency1.ToString();
                etVarTC6.Text = data.TC6.ToString();
                etVarFrequency2.Text = data.Frequency2.ToString();
                etVarPower1.Text = data.Power1.ToString();
                etVarPower2.Text = data.Power2.ToString();
                etVarBathTemp.Text = data.BathTemperature.ToString();
                etVarTC1.Text = data.TC1.ToString();
                etVarTC2.Text = data.TC2.ToString();
                etVarDispFlag.Text = data.DisplayFlag.ToString();
            }
        }

        /// <summary>
        /// Send SECS II Message via Serial or HSMS
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="isHsmsSecs"></param>
        public void SendSecsMessage(string cmd, bool isHsmsSecs = false)
        {
            // Maps a command name to a SECS-II message whose stream and function come from that
            // name. For example, "S2F19" gives stream 2, function 19 with a U2 item holding one 0.
            // Names not in the switch leave secsMsg null, so nothing is sent or logged.
            SecsMessage secsMsg = null;
            switch (cmd)
            {
                case "S1F1":
                    // S1F1 and S1F5 are sent with no body item.
                    secsMsg = new SecsMessage(1, 1, "", true, null);
                    break;

                case "S1F5":
                    secsMsg = new SecsMessage(1, 5, "", true, null);
                    break;
                    
                case "S2F19":
                    // The body is a single U2 value of 0.
                    secsMsg = new SecsMessage(2, 19, "", true, Item.U2(new ushort[] { 0 }));
                    break;

                case "S2F21":
                    secsMsg = new SecsMessage(2, 21, "", true, null);
                    break;

                case "S7F1":
                    // The body is a two-item list: a binary byte 0x01 followed by a U2 value of 0.
                    secsMsg = new SecsMessage(7, 1, "", true, Item.L(Item.B(0x01), Item.U2(new ushort[] { 0 })));
                    break;

                case "S7F3":
                    /*
                     * Format:
				                    <L  	2 
					                    <B 1>			Process Recipe ID
					                    <L 	4			Process Recipe Values
						                    <U2 1>		Process Time
						                    <U2 94>		Desired Power
						                    <U2 128>	Desired Temperature
						                    <U2 255>	Maximum Process Temperature (shut down maximum)
					                    >
				                    >
                     */

                    secsMsg = new SecsMessage(7, 3, "", true, Item.L(Item.B(0x01), Item.L(Item.U2(1), Item.U2(94), Item.U2(128), Item.U2(255))));
                    break;

                case "S7F5":
                    /*
                Format:
					<B 1>			Process Recipe ID
                     */
                    secsMsg = new SecsMessage(7, 5, "", true, Item.B(0x01));
                    break;

                default:
                    break;
            }
            // Null here means the command name matched no case.
            if(secsMsg != null)
            {
                // The caller chooses the transport. HSMS takes the SecsMessage object, while
                // SECS-I needs the message turned into a byte block first.
                if (isHsmsSecs)
                {
                    /* Send to HSMS/SECS */
                    main.HsmsSecsObject.SendSMLMessage(secsMsg);

                    /* Logging */
                    if (main.settings.HSMSOutLog && main.IsPassedFilterSecsMessage(cmd))
                    {
                        // This log needs both the HSMS out-log setting and the main form's filter
                        // for this command name. The message has already been sent whether or not
                        // a log line is written.
                        logPanel.AddLog(LOGTYPE.CONTENT, DIRECTION.GOOUT, $"Sent the HSMS SECS Message '{cmd}'");
                    }
                }
                else
                {
                    /* Send to SECS-I serial */
                    byte[] block = secsMsg.ToSecs1Block();
                    // The block goes through main.systemidme and then MainForm.checksummer before
                    // it is sent, so any change they make to the array goes out on the wire. The
                    // order must stay ahead of SendSecsMessage.
                    main.systemidme(block);
                    MainForm.checksummer(block);
                    // The SECS-I send takes the raw block, not the SecsMessage object.
                    main.Secs1Sever.SendSecsMessage(block);

                    /* Logging */
                    if (main.settings.SecsSerialOutLog && main.IsPassedFilterSecsMessage(cmd))
                    {
                        // Uses the serial out-log setting, not the HSMS one, together with the
                        // same filter.
                        logPanel.AddLog(LOGTYPE.CONTENT, DIRECTION.GOOUT, $"Sent the SECS Message '{cmd}'");
                    }
                }
            }
        }

        /// <summary>
        /// Change Variable panel
        /// </summary>
        /// <param name="index"></param>
        private void ChangeVariablePanel(int index)
        {
            // Four sub-panels share one area: 0 live data, 1 recipe data, 2 frequency data and 3
            // SECS1 parameters. Exactly one is shown and the header text matches it. An index
            // outside 0 to 3 changes nothing.
            switch (index)
            {
                case 0:
                    panelDesiredVars.Visible = false;
                    panelFrequency.Visible = false;
                    panelLiveData.Visible = true;
                    panelSecsParams.Visible = false;
                    lblVariableHeader.Text = "LIVE DATA";
                    break;
                case 1:
                    panelDesiredVars.Visible = true;
                    panelFrequency.Visible = false;
                    panelLiveData.Visible = false;
                    panelSecsParams.Visible = false;
                    lblVariableHeader.Text = "RECIPE DATA";
                    break;
                case 2:
                    panelDesiredVars.Visible = false;
                    panelFrequency.Visible = true;
                    panelLiveData.Visible = false;
                    panelSecsParams.Visible = false;
                    lblVariableHeader.Text = "FREQUENCY DATA";
                    break;
                case 3:
                    panelDesiredVars.Visible = false;
                    panelFrequency.Visible = false;
                    panelLiveData.Visible = false;
                    panelSecsParams.Visible = true;
                    lblVariableHeader.Text = "SECS1 PARAMETERS";
                    break;
            }
        }

        /// <summary>
        /// Event will be dispatched when user is tried to goback variable panel
        /// </summary>
        private void btnGobackVariable_Click(object sender, EventArgs e)
        {
            // Steps back with wrap-around: from 0 the index becomes -1, which is reset to 3, the
            // last panel.
            SelectedSubVariablePaneIndex -= 1;
            if (SelectedSubVariablePaneIndex < 0)
                SelectedSubVariablePaneIndex = 3;
            ChangeVariablePanel(SelectedSubVariablePaneIndex);
        }

        /// <summary>
        /// Event will be dispatched when user is tried to goforward variable panel
        /// </summary>
        private void btnGoforwardVariable_Click(object sender, EventArgs e)
        {
            // Steps forward with wrap-around: from 3 the index becomes 4, which is reset to 0.
            SelectedSubVariablePaneIndex += 1;
            if (SelectedSubVariablePaneIndex > 3)
                SelectedSubVariablePaneIndex = 0;
            ChangeVariablePanel(SelectedSubVariablePaneIndex);

        }

        /// <summary>
        /// Update Desired Variable value from Structure.
        /// </summary>
        public void UpdateDesiredVariable(RecipeVariableStructures value)
        {
            // Fills the five recipe boxes. Unlike UpdateWworkingVariableData, this method does not
            // marshal to the UI thread, so callers must already be on it.
            etProcessTime.Text = value.ProcessTime.ToString();
            etDesiredPower.Text = value.DesiredPower.ToString();
            etDesiredTemp.Text = value.DesiredTemperature.ToString();
            etMinTemp.Text = value.MinimumProcessTemperature.ToString();
            etMaxTemp.Text = value.MaximumProcessTemperature.ToString();
        }

        /// <summary>
        /// Event will be dispatched when data-update request from user about Recipe.
        /// </summary>
        private void etRecipeData_TextChanged(object sender, EventArgs e)
        {
            /* Update recipe data */
            int.TryParse(etProcessTime.Text, out main.RecipeVaribes.ProcessTime);
            // All five recipe fields are reparsed on any change, and empty or non-numeric text
            // gives 0. RecipeVaribes is then pushed to the OPC view so both pages show the same
            // values.
            int.TryParse(etDesiredPower.Text, out main.RecipeVaribes.DesiredPower);
            // Each out target is a field written in place, so a failed parse replaces the stored
            // value with 0 instead of keeping the previous one.
            int.TryParse(etDesiredTemp.Text, out main.RecipeVaribes.DesiredTemperature);
            int.TryParse(etMaxTemp.Text, out main.RecipeVaribes.MaximumProcessTemperature);
            int.TryParse(etMinTemp.Text, out main.RecipeVaribes.MinimumProcessTemperature);
            /* Update recipe data on OPC view */
            main.OPCView.UpdateDesiredVariable(main.RecipeVaribes);
        }

        /// <summary>
        /// Event will be dispatched when data-update request from secs 1 setting variable.
        /// </summary>
        private void etSecs1Data_TextChanged(object sender, EventArgs e)
        {
            // While IsUpdateRequest is set, nothing is parsed, stored or saved. Empty or
            // non-numeric text gives 0.
            if (IsUpdateRequest) return;
            // These settings fields are written at once through out. A bad entry in any box stores
            // 0 for that field before the save below.
            int.TryParse(etDeviceID.Text, out main.settings.DeviceID);
            int.TryParse(etTimer1ReLoadValue.Text, out main.settings.Secs1Timer1_ReLoadValue);
            int.TryParse(etTimer2ReLoadValue.Text, out main.settings.Secs1Timer2_ReLoadValue);
            int.TryParse(etSecsRetrysReloadValue.Text, out main.settings.SecsRetrys_ReloadValue);

            /*
                Update working secs 1 data
             */
            int.TryParse(etDeviceID.Text, out main.settings.DeviceID);
            // Keeps the DeviceId of main.WorkingSecsData equal to the setting. Without this copy,
            // only the saved settings would hold the new value.
            main.WorkingSecsData.DeviceId = main.settings.DeviceID;

            /* Save into config file */
            main.SaveDefaultConfig();
        }

        private void lblTemp_Click(object sender, EventArgs e)
        {
            // Switches the main form to its OPC view page.
            main.TransformPage(VIEW.OPC);
        }

        /// <summary>
        /// Event was dispatched when timerGuiUpdated tick.
        /// </summary>
        private void timerGuiUpdate_Tick(object sender, EventArgs e)
        {
            // The port is read from main each tick. When it is null or closed the tick returns
            // early, so the boxes keep their last values.
            SecsSerialComObject serialPort = main.Secs1Sever;
            if (serialPort == null) return;
            if (!serialPort.IsOpen) return;
            /* Secs 1 params */
            etSecs1Flag.Text = serialPort.secs1_flag.ToString();
            etLiveTimer1Load.Text = serialPort.secstimer1.ToString();
            etLiveTimer2Load.Text = serialPort.secstimer2.ToString();
            etLiveSecsRetrys.Text = serialPort.numberofretriesleft.ToString();
            
            /* Do update transfer data table */
            if (serialPort.SecsSendGuiDirty)
            {
                // The send table is copied only when the serial object has set SecsSendGuiDirty,
                // which avoids rewriting unchanged text on every tick.
                etXmt.Text = serialPort.LastMessageSent.CheckSum.ToString();
                etXmtLength.Text = serialPort.LastMessageSent.DataLength.ToString();
                etLastSentStream.Text = serialPort.LastMessageSent.Stream.ToString();
                etLastSentFunc.Text = serialPort.LastMessageSent.Function.ToString();
                etXmtSystemBytes.Text = serialPort.LastMessageSent.ToStringForSystemByte();
                etXmtPass.Text = serialPort.secssendpass.ToString();
                etXmtFail.Text = serialPort.secssendfail.ToString();
                // Clearing the flag after the copy means the next tick skips this block until the
                // serial object sets the flag again.
                serialPort.SecsSendGuiDirty = false;
            }

            /* Do update receive data Table */
            if (serialPort.SecsRcvGuiDirty)
            {
                // The receive table shows both the calculated checksum and the checksum that
                // arrived, next to the pass and fail counters.
                etRcvCalcuated.Text = serialPort.CHECKSUMCALCULATED.ToString();
                etRcv.Text = serialPort.LastMessageReceived.CheckSum.ToString();
                etRcvFail.Text = serialPort.checksumfailed.ToString();
                etRcvPass.Text = serialPort.checksum_passed.ToString();
                etRcvLength.Text = serialPort.LastMessageReceived.DataLength.ToString();
                etLastRcvStream.Text = serialPort.LastMessageReceived.Stream.ToString();
                etLastRcvFunc.Text = serialPort.LastMessageReceived.Function.ToString();
                etRcvSystemBytes.Text = serialPort.LastMessageReceived.ToStringForSystemByte();
                // Cleared after the copy, like the send flag, so the receive table is refreshed
                // once for each dirty signal.
                serialPort.SecsRcvGuiDirty = false;
            }
        }

        /// <summary>
        /// Event was dispatched when Simple serial function button was clicked.
        /// </summary>
        private void SimpleSerialSendFunction_Click(object sender, EventArgs e)
        {
            // The command is taken from the button's name by dropping its first three characters.
            // For example, a button named "btnSendPing" gives "SendPing". A suffix that does not
            // match a case in SendSimpleMessage sends nothing.
            Button btn = (Button)sender;
            string cmd = btn.Name.Substring(3);
            SendSimpleMessage(cmd);
        }

        /// <summary>
        /// Send Simple message via simple serial object
        /// </summary>
        /// <param name="simpleCmd"></param>
        public void SendSimpleMessage(string simpleCmd)
        {
            // Most commands are three bytes: a letter, '1' and SerialComObject.EOL. Upper and
            // lower case of the same letter select the paired actions, such as 'L' for start
            // logging and 'l' for stop logging. SendPing is a single byte.
            byte[] cmd = null;
            switch (simpleCmd)
            {
                case "SendPing":
                    cmd = new byte[] { SerialComObject.Ping };
                    break;
                case "StartLogging":
                    cmd = new byte[] { (byte)'L', (byte)'1', SerialComObject.EOL };
                    break;
                case "StopLogging":
                    cmd = new byte[] { (byte)'l', (byte)'1', SerialComObject.EOL };
                    break;
                case "Query":
                    cmd = new byte[] { (byte)'Q', (byte)'1', SerialComObject.EOL };
                    break;
                case "UpdateRecipe":
                    cmd = new byte[] { (byte)'U', (byte)'1', SerialComObject.EOL };
                    break;
                case "DownloadRecipe":
                    // The text fields go in as typed, in the order time, power, temperature, min,
                    // max. With 10, 94, 128, 20 and 255 this gives "D1,10,94,128,20,255\r", which
                    // is 20 bytes.
                    string sResult = $"D1,{this.etProcessTime.Text},{this.etDesiredPower.Text},{this.etDesiredTemp.Text},{this.etMinTemp.Text},{this.etMaxTemp.Text}\r";
                    // Encoding.ASCII replaces any character outside ASCII with '?', so unusual
                    // text in the recipe boxes is sent as '?' rather than rejected.
                    cmd = Encoding.ASCII.GetBytes(sResult);
                    break;
                case "StartProcess":
                    cmd = new byte[] { (byte)'O', (byte)'1', SerialComObject.EOL };
                    break;
                case "StopProcess":
                    cmd = new byte[] { (byte)'o', (byte)'1', SerialComObject.EOL };
                    break;
                case "CancelProcess":
                    cmd = new byte[] { (byte)'X', (byte)'1', SerialComObject.EOL };
                    break;
                default:
                    break;
            }
            // An unknown command leaves cmd null, so nothing is written and nothing is logged.
            if (cmd != null)
            {
                // The length in the log is the byte count actually passed to Write. For example,
                // "Query" logs 3 bytes.
                bool sendResult = main.SimpleSerialObject.Write(cmd);
                if (sendResult)
                {
                    AddLog(LOGTYPE.INFO, DIRECTION.NONE, $"Send the {cmd.Length}bytes to Simple Serial");
                    if (main.settings.SimpleSerialOutLog)
                    {
                        // The content log holds the command as ASCII text and, when hex logging is
                        // on, a second line of the same bytes in hex.
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(Encoding.ASCII.GetString(cmd));
                        if (main.settings.EnabledHexLog)
                        {
                            sb.AppendLine(Global.RawDataInHexToString(cmd, cmd.Length));
                        }
                        AddLog(LOGTYPE.CONTENT, DIRECTION.GOOUT, sb.ToString());
                    }
                }
                else
                {
                    // A failed write is logged as an error with the byte count. Nothing is
                    // retried.
                    AddLog(LOGTYPE.ERROR, DIRECTION.NONE, $"Can't Send the {cmd.Length}bytes to Simple Serial");
                }
            }
        }

        private void ManualSendCommand_Click(object sender, EventArgs e)
        {
            // Uses the same name trick as the simple device buttons, so a button named "btnS7F3"
            // sends "S7F3". The transport is HSMS only when rdoFuncHsms is checked at click time;
            // otherwise it is the SECS-I serial link.
            Button btn = (Button)sender;
            string cmd = btn.Name.Substring(3);
            SendSecsMessage(cmd, this.rdoFuncHsms.Checked);
        }

        private void rdoMainTab_OnChangeCheckStatus(object sender, EventArgs e)
        {
            // The sender is cast to Button, so a control of another type wired to this handler
            // throws InvalidCastException. An unknown name keeps index 0 and opens the settings
            // page.
            Button btn = (Button)sender;
            int index = 0;
            switch (btn.Name)
            {
                case "rdoSettings":
                    index = 0;
                    break;
                case "rdoFunctions":
                    index = 1;
                    break;
                case "rdoVariables":
                    index = 2;
                    break;
                default:
                    break;
            }
            ChangeSubPage(index);
        }

        public void ChangeFunctionSubPage(int index)
        {
            // Indexes 0 and 1 show the same SECS functions panel. Which transport it sends on
            // comes only from rdoFuncHsms.Checked, read in ManualSendCommand_Click.
            switch (index)
            {
                case 0:
                    this.rdoFuncSecsSerial.Checked = false;
                    this.rdoFuncSimple.Checked = false;
                    this.panelSecsFunctions.Visible = true;
                    this.panelSimpleFunctions.Visible = false;
                    break;

                case 1:
                    this.rdoFuncHsms.Checked = false;
                    this.rdoFuncSimple.Checked = false;
                    this.panelSecsFunctions.Visible = true;
                    this.panelSimpleFunctions.Visible = false;
                    break;

                case 2:
                    rdoFuncSecsSerial.Checked = false;
                    rdoFuncHsms.Checked = false;
                    this.panelSecsFunctions.Visible = false;
                    this.panelSimpleFunctions.Visible = true;
                    break;

                default:
                    break;
            }
        }

        private void FuncutionTab_Chnaged(object sender, EventArgs e)
        {
            // Maps button names to ChangeFunctionSubPage indexes. An unknown name falls back to 0,
            // the HSMS tab.
            Button btn = (Button)sender;
            int index = 0;
            switch (btn.Name)
            {
                case "rdoFuncHsms":
                    index = 0;
                    break;
                case "rdoFuncSecsSerial":
                    index = 1;
                    break;
                case "rdoFuncSimple":
                    index = 2;
                    break;
                default:
                    break;
            }
            ChangeFunctionSubPage(index);
        }

        private void ManualSecsTab_Changed(object sender, EventArgs e)
        {
            // Toggles between the manual send panel and the filter panel. Unlike the other tab
            // handlers, an unknown name changes nothing.
            Button btn = (Button)sender;
            switch (btn.Name)
            {
                case "rdoManualSend":
                    rdoManualFilter.Checked = false;
                    panelManualSend.Visible = true;
                    panelManualFilter.Visible = false;
                    break;
                case "rdoManualFilter":
                    rdoManualSend.Checked = false;
                    panelManualSend.Visible = false;
                    panelManualFilter.Visible = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Event was dispatched when user is changed the checked status on Secs Message filter checkbox
        /// </summary>
        private void chkFilterSecsMessage_Changed(object sender, EventArgs e)
        {
            // Substring(9) drops the nine characters of "chkFilter", so "chkFilterS7F3" gives
            // "S7F3". The box named chkFilterAll is handled by the name test before that suffix is
            // used.
            HCheckBox chkbox = (HCheckBox)sender;
            string checkedItem = chkbox.Name.Substring(9);
            // The All box writes its state to all fourteen filter settings and to their checkboxes
            // in one pass.
            if (chkbox.Name == "chkFilterAll")
            {
                /* Do update all variable related with all checkbox */
                main.settings.FilterS1F1 = chkFilterS1F1.Checked = chkbox.Checked;
                main.settings.FilterS1F2 = chkFilterS1F2.Checked = chkbox.Checked;
                main.settings.FilterS1F5 = chkFilterS1F5.Checked = chkbox.Checked;
                main.settings.FilterS1F6 = chkFilterS1F6.Checked = chkbox.Checked;
                main.settings.FilterS2F19 = chkFilterS2F19.Checked = chkbox.Checked;
                main.settings.FilterS2F20 = chkFilterS2F20.Checked = chkbox.Checked;
                main.settings.FilterS2F21 = chkFilterS2F21.Checked = chkbox.Checked;
                main.settings.FilterS2F22 = chkFilterS2F22.Checked = chkbox.Checked;
                main.settings.FilterS7F1 = chkFilterS7F1.Checked = chkbox.Checked;
                main.settings.FilterS7F2 = chkFilterS7F2.Checked = chkbox.Checked;
                main.settings.FilterS7F3 = chkFilterS7F3.Checked = chkbox.Checked;
                main.settings.FilterS7F4 = chkFilterS7F4.Checked = chkbox.Checked;
                main.settings.FilterS7F5 = chkFilterS7F5.Checked = chkbox.Checked;
                main.settings.FilterS7F6 = chkFilterS7F6.Checked = chkbox.Checked;

            }
            else
            {
                // After one filter changes, the All box is checked only if all fourteen settings
                // are true. For example, unchecking S7F2 makes the AND false, so All is unchecked,
                // and checking it again restores All once the rest are set.
                bool activeAll = true;

                switch (checkedItem)
                {
                    case "S1F1":
                        main.settings.FilterS1F1 = chkbox.Checked;
                        break;
                    case "S1F2":
                        main.settings.FilterS1F2 = chkbox.Checked;
                        break;
                    case "S1F5":
                        main.settings.FilterS1F5 = chkbox.Checked;
                        break;
                    case "S1F6":
                        main.settings.FilterS1F6 = chkbox.Checked;
                        break;
                    case "S2F19":
                        main.settings.FilterS2F19 = chkbox.Checked;
                        break;
                    case "S2F20":
                        main.settings.FilterS2F20 = chkbox.Checked;
                        break;
                    case "S2F21":
                        main.settings.FilterS2F21 = chkbox.Checked;
                        break;
                    case "S2F22":
                        main.settings.FilterS2F22 = chkbox.Checked;
                        break;
                    case "S7F1":
                        main.settings.FilterS7F1 = chkbox.Checked;
                        break;
                    case "S7F2":
                        main.settings.FilterS7F2 = chkbox.Checked;
                        break;
                    case "S7F3":
                        main.settings.FilterS7F3 = chkbox.Checked;
                        break;
                    case "S7F4":
                        main.settings.FilterS7F4 = chkbox.Checked;
                        break;
                    case "S7F5":
                        main.settings.FilterS7F5 = chkbox.Checked;
                        break;
                    case "S7F6":
                        main.settings.FilterS7F6 = chkbox.Checked;
                        break;
                }
                activeAll &= main.settings.FilterS1F1 && main.settings.FilterS1F2 && main.settings.FilterS1F5 && main.settings.FilterS1F6 && main.settings.FilterS2F19 && main.settings.FilterS2F20 && main.settings.FilterS2F21 && main.settings.FilterS2F22 && main.settings.FilterS7F1 && main.settings.FilterS7F2 && main.settings.FilterS7F3 && main.settings.FilterS7F4 && main.settings.FilterS7F5 && main.settings.FilterS7F6;
                chkFilterAll.Checked = activeAll;
            }
            // Every filter change, single or All, is saved to the default config at once.
            main.SaveDefaultConfig();
        }

        /// <summary>
        /// Disposes the designer's components container only on an explicit Dispose, when disposing
        /// is true, and then always lets the base class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
