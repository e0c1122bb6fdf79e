using CALLANOR.Control;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CALLANOR.View
{
    public partial class SettingsView : UserControl
    {   
        /// <summary>
        /// Variables and functions panels start hidden; the GUI timer ticks every 500 ms.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timerGuiUpdate = new Timer(components);
            hPanel1 = new HBoardPanel();
            hPanel2 = new HPanel();
            etDeviceID = new HEditor();
            pictureBox1 = new PictureBox();
            lblTemp = new HLabel();
            rdoVariables = new HRadio();
            rdoFunctions = new HRadio();
            rdoSettings = new HRadio();
            lblTime = new HLabel();
            lblRevision = new HLabel();
            lblHeader = new HLabel();
            hLabel19 = new HLabel();
            btnUpdate = new HImageButton();
            btnSaveToFile = new HImageButton();
            btnSaveToDefault = new HImageButton();
            btnLoadSettings = new HImageButton();
            btnHome = new HImageButton();
            btnExit = new HImageButton();
            hPanel6 = new HPanel();
            lblStatusLog = new HLabel();
            lblGeneralLog = new HLabel();
            chkHex = new HImageButton();
            btLastLog = new HImageButton();
            btFirstLog = new HImageButton();
            btTimer = new HImageButton();
            btClean = new HImageButton();
            logPanel = new HLogPanel();
            StatuslogPanel = new HLogPanel();
            panelRss02 = new HPanel();
            cmbBaudSpeed02 = new HComboBox();
            cmbPort02 = new HComboBox();
            chkRss02OutLog = new HCheckBox();
            hLabel7 = new HLabel();
            chkRss02InLog = new HCheckBox();
            hLabel8 = new HLabel();
            chkRss02AutoRun = new HCheckBox();
            btnConnectRss02 = new HButton();
            panelHSMS = new HPanel();
            cmbNetworkAdapters = new HComboBox();
            chkHsmsOutLog = new HCheckBox();
            chkHsmsInLog = new HCheckBox();
            chkAutoHSMS = new HCheckBox();
            btnConnect = new HButton();
            lblGateway = new HLabel();
            lblSubnet = new HLabel();
            lblIPAddress = new HLabel();
            hLabel5 = new HLabel();
            hLabel3 = new HLabel();
            hLabel1 = new HLabel();
            panelRss01 = new HPanel();
            cmbBaudSpeed01 = new HComboBox();
            cmbPort01 = new HComboBox();
            chkRss01OutLog = new HCheckBox();
            chkRss01InLog = new HCheckBox();
            chkRss01AutoRun = new HCheckBox();
            btnConnectRss01 = new HButton();
            hLabel10 = new HLabel();
            hLabel12 = new HLabel();
            hPanel7 = new HPanel();
            statusPanelRss02 = new HStatusPanel();
            statusPanelHsms = new HStatusPanel();
            statusPanelRss01 = new HStatusPanel();
            panelVariables = new HPanel();
            panelSecsParams = new HPanel();
            etLiveSecsRetrys = new HEditor();
            etLiveTimer2Load = new HEditor();
            etXmtSystemBytes = new HEditor();
            etLastSentFunc = new HEditor();
            etLastSentStream = new HEditor();
            etXmtFail = new HEditor();
            etXmtPass = new HEditor();
            etXmt = new HEditor();
            etXmtCalcuated = new HEditor();
            hEditor10 = new HEditor();
            etSecs1Flag = new HEditor();
            etLiveTimer1Load = new HEditor();
            etRcvSystemBytes = new HEditor();
            etLastRcvFunc = new HEditor();
            etLastRcvStream = new HEditor();
            etXmtLength = new HEditor();
            etRcvLength = new HEditor();
            etRcvFail = new HEditor();
            etRcvPass = new HEditor();
            etRcv = new HEditor();
            etRcvCalcuated = new HEditor();
            hEditor9 = new HEditor();
            hLabel35 = new HLabel();
            hLabel45 = new HLabel();
            etSecsRetrysReloadValue = new HEditor();
            hLabel44 = new HLabel();
            hLabel43 = new HLabel();
            etTimer2ReLoadValue = new HEditor();
            hLabel42 = new HLabel();
            etTimer1ReLoadValue = new HEditor();
            hLabel41 = new HLabel();
            hLabel34 = new HLabel();
            hLabel40 = new HLabel();
            hLabel33 = new HLabel();
            hLabel39 = new HLabel();
            hLabel36 = new HLabel();
            hLabel37 = new HLabel();
            panelDesiredVars = new HPanel();
            etMaxTemp = new HEditor();
            etMinTemp = new HEditor();
            etDesiredTemp = new HEditor();
            etDesiredPower = new HEditor();
            etProcessTime = new HEditor();
            hLabel20 = new HLabel();
            hLabel27 = new HLabel();
            hLabel28 = new HLabel();
            hLabel29 = new HLabel();
            hLabel30 = new HLabel();
            panelFrequency = new HPanel();
            etFrequency8 = new HEditor();
            etFrequency7 = new HEditor();
            etFrequency6 = new HEditor();
            etFrequency5 = new HEditor();
            etFrequency4 = new HEditor();
            etFrequency3 = new HEditor();
            hLabel32 = new HLabel();
            etFrequency2 = new HEditor();
            hLabel31 = new HLabel();
            hLabel26 = new HLabel();
            etFrequency1 = new HEditor();
            hLabel24 = new HLabel();
            hLabel22 = new HLabel();
            hLabel21 = new HLabel();
            hLabel23 = new HLabel();
            hLabel25 = new HLabel();
            panelLiveData = new HPanel();
            etVarDispFlag = new HEditor();
            etVarTC2 = new HEditor();
            etVarTC1 = new HEditor();
            etVarBathTemp = new HEditor();
            etVarPower2 = new HEditor();
            etVarPower1 = new HEditor();
            etVarFrequency2 = new HEditor();
            etVarTC6 = new HEditor();
            etVarFrequency1 = new HEditor();
            etVarChannelNumber = new HEditor();
            etVarAmpUnit = new HEditor();
            hLabel13 = new HLabel();
            hLabel18 = new HLabel();
            hLabel17 = new HLabel();
            hLabel16 = new HLabel();
            hLabel15 = new HLabel();
            hLabel14 = new HLabel();
            hLabel11 = new HLabel();
            hLabel6 = new HLabel();
            hLabel4 = new HLabel();
            hLabel9 = new HLabel();
            hLabel2 = new HLabel();
            btnGoforwardVariable = new HImageButton();
            btnGobackVariable = new HImageButton();
            lblVariableHeader = new HLabel();
            panelFunctions = new HPanel();
            panelSimpleFunctions = new HPanel();
            btnCancelProcess = new HButton();
            btnStopProcess = new HButton();
            btnStartProcess = new HButton();
            btnDownloadRecipe = new HButton();
            btnUpdateRecipe = new HButton();
            btnQuery = new HButton();
            btnStopLogging = new HButton();
            btnStartLogging = new HButton();
            btnSendPing = new HButton();
            rdoFuncSimple = new HRadio();
            rdoFuncHsms = new HRadio();
            rdoFuncSecsSerial = new HRadio();
            panelSecsFunctions = new HPanel();
            panelManualFilter = new HPanel();
            chkFilterS7F6 = new HCheckBox();
            chkFilterS7F4 = new HCheckBox();
            chkFilterS7F2 = new HCheckBox();
            chkFilterS2F22 = new HCheckBox();
            chkFilterS2F20 = new HCheckBox();
            chkFilterS1F6 = new HCheckBox();
            chkFilterS1F2 = new HCheckBox();
            chkFilterS7F5 = new HCheckBox();
            chkFilterS7F3 = new HCheckBox();
            chkFilterS7F1 = new HCheckBox();
            chkFilterS2F21 = new HCheckBox();
            chkFilterS2F19 = new HCheckBox();
            chkFilterS1F5 = new HCheckBox();
            chkFilterAll = new HCheckBox();
            chkFilterS1F1 = new HCheckBox();
            hLabel46 = new HLabel();
            hLabel38 = new HLabel();
            panelManualSend = new HPanel();
            btnS7F5 = new HButton();
            btnS7F3 = new HButton();
            btnS7F1 = new HButton();
            btnS2F21 = new HButton();
            btnS2F19 = new HButton();
            btnS1F5 = new HButton();
            btnS1F1 = new HButton();
            rdoManualFilter = new HRadio();
            rdoManualSend = new HRadio();
            hPanel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            hPanel6.SuspendLayout();
            logPanel.SuspendLayout();
            panelRss02.SuspendLayout();
            panelHSMS.SuspendLayout();
            panelRss01.SuspendLayout();
            hPanel7.SuspendLayout();
            panelVariables.SuspendLayout();
            panelSecsParams.SuspendLayout();
            panelDesiredVars.SuspendLayout();
            panelFrequency.SuspendLayout();
            panelLiveData.SuspendLayout();
            panelFunctions.SuspendLayout();
            panelSimpleFunctions.SuspendLayout();
            panelSecsFunctions.SuspendLayout();
            panelManualFilter.SuspendLayout();
            panelManualSend.SuspendLayout();
            SuspendLayout();
            // 
            // timerGuiUpdate
            // 
            timerGuiUpdate.Enabled = true;
            timerGuiUpdate.Interval = 500;
            timerGuiUpdate.Tick += timerGuiUpdate_Tick;
            // 
            // hPanel1
            // 
            hPanel1.BackColor = Color.FromArgb(0, 22, 34);
            hPanel1.BoardWidth = 2;
            hPanel1.BorderColor = Color.FromArgb(37, 87, 103);
            hPanel1.Controls.Add(hPanel2);
            hPanel1.Controls.Add(etDeviceID);
            hPanel1.Controls.Add(pictureBox1);
            hPanel1.Controls.Add(lblTemp);
            hPanel1.Controls.Add(rdoVariables);
            hPanel1.Controls.Add(rdoFunctions);
            hPanel1.Controls.Add(rdoSettings);
            hPanel1.Controls.Add(lblTime);
            hPanel1.Controls.Add(lblRevision);
            hPanel1.Controls.Add(lblHeader);
            hPanel1.Controls.Add(hLabel19);
            hPanel1.Controls.Add(btnUpdate);
            hPanel1.Controls.Add(btnSaveToFile);
            hPanel1.Controls.Add(btnSaveToDefault);
            hPanel1.Controls.Add(btnLoadSettings);
            hPanel1.Controls.Add(btnHome);
            hPanel1.Controls.Add(btnExit);
            hPanel1.Controls.Add(hPanel6);
            hPanel1.Controls.Add(panelRss02);
            hPanel1.Controls.Add(panelHSMS);
            hPanel1.Controls.Add(panelRss01);
            hPanel1.Controls.Add(hPanel7);
            hPanel1.Cursor = Cursors.Default;
            hPanel1.Font = new Font("Arial", 12.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            hPanel1.ForeColor = Color.FromArgb(15, 188, 242);
            hPanel1.Gap = 10F;
            hPanel1.HeaderText = "";
            hPanel1.Location = new Point(0, 0);
            hPanel1.Name = "hPanel1";
            hPanel1.Size = new Size(800, 480);
            hPanel1.TabIndex = 0;
            // 
            // hPanel2
            // 
            hPanel2.AutoScrollbar = false;
            hPanel2.BoardWidth = 0;
            hPanel2.BorderColor = Color.Empty;
            hPanel2.Cursor = Cursors.Default;
            hPanel2.Gap = 0F;
            hPanel2.HeaderText = null;
            hPanel2.Location = new Point(796, 478);
            hPanel2.Name = "hPanel2";
            hPanel2.Size = new Size(246, 272);
            hPanel2.TabIndex = 4;
            // 
            // etDeviceID
            // 
            etDeviceID.BackColor = Color.FromArgb(13, 49, 61);
            etDeviceID.BorderColor = Color.FromArgb(9, 64, 101);
            etDeviceID.Cursor = Cursors.IBeam;
            etDeviceID.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etDeviceID.ForeColor = Color.FromArgb(20, 162, 241);
            etDeviceID.Gap = 3F;
            etDeviceID.Location = new Point(90, 70);
            etDeviceID.MaxLength = 4;
            etDeviceID.Name = "etDeviceID";
            etDeviceID.NumberOnly = false;
            etDeviceID.Padding = new Padding(2, 2, 6, 2);
            etDeviceID.ReadOnly = false;
            etDeviceID.Size = new Size(75, 22);
            etDeviceID.TabIndex = 12;
            etDeviceID.Text = "0";
            etDeviceID.TextAlign = ContentAlignment.MiddleRight;
            etDeviceID.TextChanged += etSecs1Data_TextChanged;
            // 
            // pictureBox1
            // 
            pictureBox1.ErrorImage = Properties.Resources.pct;
            pictureBox1.Image = Properties.Resources.pct;
            pictureBox1.Location = new Point(7, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(40, 23);
            pictureBox1.TabIndex = 11;
            pictureBox1.TabStop = false;
            // 
            // lblTemp
            // 
            lblTemp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblTemp.FlatStyle = FlatStyle.Flat;
            lblTemp.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTemp.ForeColor = Color.LimeGreen;
            lblTemp.Location = new Point(306, 44);
            lblTemp.Name = "lblTemp";
            lblTemp.Size = new Size(143, 17);
            lblTemp.TabIndex = 10;
            lblTemp.Text = "88'C";
            lblTemp.TextAlign = ContentAlignment.MiddleRight;
            lblTemp.Click += lblTemp_Click;
            // 
            // rdoVariables
            // 
            rdoVariables.BackColor = Color.FromArgb(4, 38, 52);
            rdoVariables.BorderColor = Color.FromArgb(1, 103, 137);
            rdoVariables.CheckColor = Color.FromArgb(62, 209, 255);
            rdoVariables.Checked = false;
            rdoVariables.CheckTextColor = Color.FromArgb(2, 46, 61);
            rdoVariables.Cursor = Cursors.Hand;
            rdoVariables.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            rdoVariables.ForeColor = Color.FromArgb(132, 225, 255);
            rdoVariables.Gap = 0F;
            rdoVariables.Location = new Point(185, 40);
            rdoVariables.Name = "rdoVariables";
            rdoVariables.Size = new Size(95, 26);
            rdoVariables.TabIndex = 3;
            rdoVariables.Text = "Variables";
            rdoVariables.ToolTipText = null;
            rdoVariables.UnCheckColor = Color.FromArgb(4, 38, 52);
            rdoVariables.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            rdoVariables.UseVisualStyleBackColor = true;
            rdoVariables.OnChangeCheckStatus += rdoMainTab_OnChangeCheckStatus;
            // 
            // rdoFunctions
            // 
            rdoFunctions.BackColor = Color.FromArgb(4, 38, 52);
            rdoFunctions.BorderColor = Color.FromArgb(1, 103, 137);
            rdoFunctions.CheckColor = Color.FromArgb(62, 209, 255);
            rdoFunctions.Checked = false;
            rdoFunctions.CheckTextColor = Color.FromArgb(2, 46, 61);
            rdoFunctions.Cursor = Cursors.Hand;
            rdoFunctions.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            rdoFunctions.ForeColor = Color.FromArgb(132, 225, 255);
            rdoFunctions.Gap = 0F;
            rdoFunctions.Location = new Point(90, 40);
            rdoFunctions.Name = "rdoFunctions";
            rdoFunctions.Size = new Size(95, 26);
            rdoFunctions.TabIndex = 3;
            rdoFunctions.Text = "Functions";
            rdoFunctions.ToolTipText = null;
            rdoFunctions.UnCheckColor = Color.FromArgb(4, 38, 52);
            rdoFunctions.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            rdoFunctions.UseVisualStyleBackColor = true;
            rdoFunctions.OnChangeCheckStatus += rdoMainTab_OnChangeCheckStatus;
            // 
            // rdoSettings
            // 
            rdoSettings.BackColor = Color.FromArgb(4, 38, 52);
            rdoSettings.BorderColor = Color.FromArgb(1, 103, 137);
            rdoSettings.CheckColor = Color.FromArgb(62, 209, 255);
            rdoSettings.Checked = true;
            rdoSettings.CheckTextColor = Color.FromArgb(2, 46, 61);
            rdoSettings.Cursor = Cursors.Hand;
            rdoSettings.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            rdoSettings.ForeColor = Color.FromArgb(132, 225, 255);
            rdoSettings.Gap = 0F;
            rdoSettings.Location = new Point(11, 40);
            rdoSettings.Name = "rdoSettings";
            rdoSettings.Size = new Size(79, 26);
            rdoSettings.TabIndex = 3;
            rdoSettings.Text = "Connection";
            rdoSettings.ToolTipText = null;
            rdoSettings.UnCheckColor = Color.FromArgb(4, 38, 52);
            rdoSettings.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            rdoSettings.UseVisualStyleBackColor = true;
            rdoSettings.OnChangeCheckStatus += rdoMainTab_OnChangeCheckStatus;
            // 
            // lblTime
            // 
            lblTime.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblTime.FlatStyle = FlatStyle.Flat;
            lblTime.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTime.ForeColor = Color.Yellow;
            lblTime.Location = new Point(632, 6);
            lblTime.Name = "lblTime";
            lblTime.Size = new Size(165, 17);
            lblTime.TabIndex = 9;
            lblTime.Text = "2022-02-24 00:00:00";
            lblTime.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblRevision
            // 
            lblRevision.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblRevision.ForeColor = Color.LimeGreen;
            lblRevision.Location = new Point(541, 7);
            lblRevision.Name = "lblRevision";
            lblRevision.Size = new Size(85, 17);
            lblRevision.TabIndex = 8;
            lblRevision.Text = "1.000";
            lblRevision.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblHeader
            // 
            lblHeader.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblHeader.ForeColor = Color.FromArgb(132, 225, 255);
            lblHeader.Location = new Point(47, 7);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(495, 19);
            lblHeader.TabIndex = 7;
            lblHeader.Text = "MEGASONIC HYPERCLEAN TEST AND EVALUATION SYSTEM";
            lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // hLabel19
            // 
            hLabel19.AutoSize = true;
            hLabel19.BackColor = Color.FromArgb(0, 22, 34);
            hLabel19.Cursor = Cursors.Default;
            hLabel19.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hLabel19.ForeColor = Color.FromArgb(132, 225, 255);
            hLabel19.Location = new Point(22, 73);
            hLabel19.Name = "hLabel19";
            hLabel19.Size = new Size(62, 15);
            hLabel19.TabIndex = 0;
            hLabel19.Text = "Device ID:";
            // 
            // btnUpdate
            // 
            btnUpdate.Cursor = Cursors.Hand;
            btnUpdate.Image = Properties.Resources.update_25x25;
            btnUpdate.Location = new Point(721, 42);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new Size(25, 25);
            btnUpdate.TabIndex = 1;
            btnUpdate.ToolTipText = "Update version";
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += btnUpdate_Click;
            // 
            // btnSaveToFile
            // 
            btnSaveToFile.Cursor = Cursors.Hand;
            btnSaveToFile.Image = Properties.Resources.saveas_25x25;
            btnSaveToFile.Location = new Point(688, 42);
            btnSaveToFile.Margin = new Padding(0);
            btnSaveToFile.Name = "btnSaveToFile";
            btnSaveToFile.Size = new Size(25, 25);
            btnSaveToFile.TabIndex = 1;
            btnSaveToFile.ToolTipText = "Save as settings";
            btnSaveToFile.UseVisualStyleBackColor = true;
            btnSaveToFile.Click += btnSaveToFile_Click;
            // 
            // btnSaveToDefault
            // 
            btnSaveToDefault.Cursor = Cursors.Hand;
            btnSaveToDefault.Image = Properties.Resources.save_25x25;
            btnSaveToDefault.Location = new Point(655, 42);
            btnSaveToDefault.Margin = new Padding(0);
            btnSaveToDefault.Name = "btnSaveToDefault";
            btnSaveToDefault.Size = new Size(25, 25);
            btnSaveToDefault.TabIndex = 1;
            btnSaveToDefault.ToolTipText = "Save default settings";
            btnSaveToDefault.UseVisualStyleBackColor = true;
            btnSaveToDefault.Click += btnSaveToDefault_Click;
            // 
            // btnLoadSettings
            // 
            btnLoadSettings.Cursor = Cursors.Hand;
            btnLoadSettings.Image = Properties.Resources.open_25x25;
            btnLoadSettings.Location = new Point(622, 42);
            btnLoadSettings.Margin = new Padding(0);
            btnLoadSettings.Name = "btnLoadSettings";
            btnLoadSettings.Size = new Size(25, 25);
            btnLoadSettings.TabIndex = 1;
            btnLoadSettings.ToolTipText = "Open Settings file";
            btnLoadSettings.UseVisualStyleBackColor = true;
            btnLoadSettings.Click += btnLoadSettings_Click;
            // 
            // btnHome
            // 
            btnHome.Cursor = Cursors.Hand;
            btnHome.Image = Properties.Resources.home_25x25;
            btnHome.Location = new Point(589, 42);
            btnHome.Margin = new Padding(0);
            btnHome.Name = "btnHome";
            btnHome.Size = new Size(25, 25);
            btnHome.TabIndex = 1;
            btnHome.ToolTipText = "Go Home";
            btnHome.UseVisualStyleBackColor = true;
            btnHome.Click += btnHome_Click;
            // 
            // btnExit
            // 
            btnExit.Cursor = Cursors.Hand;
            btnExit.Image = Properties.Resources.exit_25x25;
            btnExit.Location = new Point(754, 42);
            btnExit.Name = "btnExit";
            btnExit.Size = new Size(25, 25);
            btnExit.TabIndex = 1;
            btnExit.ToolTipText = "Exit";
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += btnExit_Click;
            // 
            // hPanel6
            // 
            hPanel6.AutoScrollbar = false;
            hPanel6.BackColor = Color.FromArgb(0, 22, 34);
            hPanel6.BoardWidth = 2;
            hPanel6.BorderColor = Color.FromArgb(37, 87, 103);
            hPanel6.Controls.Add(lblStatusLog);
            hPanel6.Controls.Add(lblGeneralLog);
            hPanel6.Controls.Add(chkHex);
            hPanel6.Controls.Add(btLastLog);
            hPanel6.Controls.Add(btFirstLog);
            hPanel6.Controls.Add(btTimer);
            hPanel6.Controls.Add(btClean);
            hPanel6.Controls.Add(logPanel);
            hPanel6.Cursor = Cursors.Default;
            hPanel6.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            hPanel6.ForeColor = Color.FromArgb(132, 225, 255);
            hPanel6.Gap = 5F;
            hPanel6.HeaderText = "MESSAGE LOGS";
            hPanel6.Location = new Point(287, 73);
            hPanel6.Name = "hPanel6";
            hPanel6.Size = new Size(494, 267);
            hPanel6.TabIndex = 0;
            // 
            // lblStatusLog
            // 
            lblStatusLog.Cursor = Cursors.Default;
            lblStatusLog.ForeColor = Color.Gray;
            lblStatusLog.Location = new Point(136, 20);
            lblStatusLog.Name = "lblStatusLog";
            lblStatusLog.Size = new Size(100, 13);
            lblStatusLog.TabIndex = 2;
            lblStatusLog.Text = "STATUS LOG";
            lblStatusLog.Click += lblStatusLog_Click;
            // 
            // lblGeneralLog
            // 
            lblGeneralLog.Cursor = Cursors.Default;
            lblGeneralLog.Location = new Point(19, 20);
            lblGeneralLog.Name = "lblGeneralLog";
            lblGeneralLog.Size = new Size(111, 13);
            lblGeneralLog.TabIndex = 2;
            lblGeneralLog.Text = "GENEREL LOG";
            lblGeneralLog.Click += lblGeneralLog_Click;
            // 
            // chkHex
            // 
            chkHex.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            chkHex.Cursor = Cursors.Hand;
            chkHex.Image = Properties.Resources.hex_off;
            chkHex.Location = new Point(369, 14);
            chkHex.Name = "chkHex";
            chkHex.Size = new Size(15, 15);
            chkHex.TabIndex = 1;
            chkHex.ToolTipText = null;
            chkHex.UseVisualStyleBackColor = true;
            chkHex.Click += chkHex_Click;
            // 
            // btLastLog
            // 
            btLastLog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btLastLog.Cursor = Cursors.Hand;
            btLastLog.Image = Properties.Resources.last;
            btLastLog.Location = new Point(401, 14);
            btLastLog.Name = "btLastLog";
            btLastLog.Size = new Size(15, 15);
            btLastLog.TabIndex = 1;
            btLastLog.ToolTipText = null;
            btLastLog.UseVisualStyleBackColor = true;
            btLastLog.Click += btLastLog_Click;
            // 
            // btFirstLog
            // 
            btFirstLog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btFirstLog.Cursor = Cursors.Hand;
            btFirstLog.Image = Properties.Resources.first;
            btFirstLog.Location = new Point(431, 14);
            btFirstLog.Name = "btFirstLog";
            btFirstLog.Size = new Size(15, 15);
            btFirstLog.TabIndex = 1;
            btFirstLog.ToolTipText = null;
            btFirstLog.UseVisualStyleBackColor = true;
            btFirstLog.Click += btFirstLog_Click;
            // 
            // btTimer
            // 
            btTimer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btTimer.Cursor = Cursors.Hand;
            btTimer.Image = Properties.Resources.timer_off;
            btTimer.Location = new Point(341, 12);
            btTimer.Name = "btTimer";
            btTimer.Size = new Size(20, 20);
            btTimer.TabIndex = 1;
            btTimer.ToolTipText = null;
            btTimer.UseVisualStyleBackColor = true;
            btTimer.Click += btTimer_Click;
            // 
            // btClean
            // 
            btClean.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btClean.Cursor = Cursors.Hand;
            btClean.Image = Properties.Resources.clean;
            btClean.Location = new Point(460, 12);
            btClean.Name = "btClean";
            btClean.Size = new Size(20, 20);
            btClean.TabIndex = 1;
            btClean.ToolTipText = null;
            btClean.UseVisualStyleBackColor = true;
            btClean.Click += btClean_Click;
            // 
            // logPanel
            // 
            logPanel.ContentColor = Color.FromArgb(132, 225, 255);
            logPanel.Controls.Add(StatuslogPanel);
            logPanel.Cursor = Cursors.Default;
            logPanel.ErrorColor = Color.FromArgb(255, 119, 119);
            logPanel.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            logPanel.InfoColor = Color.FromArgb(159, 255, 203);
            logPanel.LimitRows = 100;
            logPanel.Location = new Point(7, 46);
            logPanel.Name = "logPanel";
            logPanel.Size = new Size(480, 215);
            logPanel.TabIndex = 0;
            logPanel.VisibleRowNum = true;
            logPanel.VisibleTime = false;
            logPanel.WarningColor = Color.FromArgb(255, 219, 176);
            // 
            // StatuslogPanel
            // 
            StatuslogPanel.ContentColor = Color.FromArgb(132, 225, 255);
            StatuslogPanel.Cursor = Cursors.Default;
            StatuslogPanel.ErrorColor = Color.FromArgb(255, 119, 119);
            StatuslogPanel.Font = new Font("Century Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            StatuslogPanel.InfoColor = Color.FromArgb(159, 255, 203);
            StatuslogPanel.LimitRows = 100;
            StatuslogPanel.Location = new Point(15, 2);
            StatuslogPanel.Name = "StatuslogPanel";
            StatuslogPanel.Size = new Size(470, 214);
            StatuslogPanel.TabIndex = 0;
            StatuslogPanel.VisibleRowNum = false;
            StatuslogPanel.VisibleTime = false;
            StatuslogPanel.WarningColor = Color.FromArgb(255, 219, 176);
            // 
            // panelRss02
            // 
            panelRss02.AutoScrollbar = false;
            panelRss02.BackColor = Color.FromArgb(0, 22, 34);
            panelRss02.BoardWidth = 2;
            panelRss02.BorderColor = Color.FromArgb(37, 87, 103);
            panelRss02.Controls.Add(cmbBaudSpeed02);
            panelRss02.Controls.Add(cmbPort02);
            panelRss02.Controls.Add(chkRss02OutLog);
            panelRss02.Controls.Add(hLabel7);
            panelRss02.Controls.Add(chkRss02InLog);
            panelRss02.Controls.Add(hLabel8);
            panelRss02.Controls.Add(chkRss02AutoRun);
            panelRss02.Controls.Add(btnConnectRss02);
            panelRss02.Cursor = Cursors.Default;
            panelRss02.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            panelRss02.ForeColor = Color.FromArgb(132, 225, 255);
            panelRss02.Gap = 5F;
            panelRss02.HeaderText = "Simple Serial";
            panelRss02.Location = new Point(11, 359);
            panelRss02.Name = "panelRss02";
            panelRss02.Size = new Size(270, 103);
            panelRss02.TabIndex = 0;
            // 
            // cmbBaudSpeed02
            // 
            cmbBaudSpeed02.BackColor = Color.FromArgb(0, 36, 48);
            cmbBaudSpeed02.BorderColor = Color.FromArgb(0, 143, 188);
            cmbBaudSpeed02.Cursor = Cursors.Hand;
            cmbBaudSpeed02.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbBaudSpeed02.Gap = 3F;
            cmbBaudSpeed02.Location = new Point(86, 44);
            cmbBaudSpeed02.Name = "cmbBaudSpeed02";
            cmbBaudSpeed02.Padding = new Padding(3, 2, 2, 2);
            cmbBaudSpeed02.SelectedIndex = -1;
            cmbBaudSpeed02.SelectedItem = "";
            cmbBaudSpeed02.Size = new Size(170, 21);
            cmbBaudSpeed02.TabIndex = 3;
            cmbBaudSpeed02.UseVisualStyleBackColor = false;
            // 
            // cmbPort02
            // 
            cmbPort02.BackColor = Color.FromArgb(0, 36, 48);
            cmbPort02.BorderColor = Color.FromArgb(0, 143, 188);
            cmbPort02.Cursor = Cursors.Hand;
            cmbPort02.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbPort02.Gap = 3F;
            cmbPort02.Location = new Point(86, 17);
            cmbPort02.Name = "cmbPort02";
            cmbPort02.Padding = new Padding(3, 2, 2, 2);
            cmbPort02.SelectedIndex = -1;
            cmbPort02.SelectedItem = "";
            cmbPort02.Size = new Size(170, 21);
            cmbPort02.TabIndex = 3;
            cmbPort02.UseVisualStyleBackColor = false;
            // 
            // chkRss02OutLog
            // 
            chkRss02OutLog.BackColor = Color.FromArgb(4, 38, 52);
            chkRss02OutLog.BorderColor = Color.FromArgb(1, 103, 137);
            chkRss02OutLog.CheckColor = Color.FromArgb(62, 209, 255);
            chkRss02OutLog.Checked = false;
            chkRss02OutLog.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkRss02OutLog.Cursor = Cursors.Hand;
            chkRss02OutLog.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkRss02OutLog.ForeColor = Color.FromArgb(132, 225, 255);
            chkRss02OutLog.Gap = 3F;
            chkRss02OutLog.Location = new Point(107, 71);
            chkRss02OutLog.Name = "chkRss02OutLog";
            chkRss02OutLog.Size = new Size(40, 23);
            chkRss02OutLog.TabIndex = 2;
            chkRss02OutLog.Text = "OUT";
            chkRss02OutLog.ToolTipText = "Go out logs";
            chkRss02OutLog.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkRss02OutLog.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkRss02OutLog.UseVisualStyleBackColor = false;
            // 
            // hLabel7
            // 
            hLabel7.AutoSize = true;
            hLabel7.BackColor = Color.FromArgb(0, 22, 34);
            hLabel7.Cursor = Cursors.Default;
            hLabel7.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hLabel7.Location = new Point(16, 47);
            hLabel7.Name = "hLabel7";
            hLabel7.Size = new Size(46, 15);
            hLabel7.TabIndex = 0;
            hLabel7.Text = "BAUD :";
            // 
            // chkRss02InLog
            // 
            chkRss02InLog.BackColor = Color.FromArgb(4, 38, 52);
            chkRss02InLog.BorderColor = Color.FromArgb(1, 103, 137);
            chkRss02InLog.CheckColor = Color.FromArgb(62, 209, 255);
            chkRss02InLog.Checked = false;
            chkRss02InLog.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkRss02InLog.Cursor = Cursors.Hand;
            chkRss02InLog.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkRss02InLog.ForeColor = Color.FromArgb(132, 225, 255);
            chkRss02InLog.Gap = 3F;
            chkRss02InLog.Location = new Point(65, 71);
            chkRss02InLog.Name = "chkRss02InLog";
            chkRss02InLog.Size = new Size(40, 23);
            chkRss02InLog.TabIndex = 2;
            chkRss02InLog.Text = "IN";
            chkRss02InLog.ToolTipText = "Incommaing logs";
            chkRss02InLog.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkRss02InLog.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkRss02InLog.UseVisualStyleBackColor = false;
            // 
            // hLabel8
            // 
            hLabel8.AutoSize = true;
            hLabel8.BackColor = Color.FromArgb(0, 22, 34);
            hLabel8.Cursor = Cursors.Default;
            hLabel8.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hLabel8.Location = new Point(16, 20);
            hLabel8.Name = "hLabel8";
            hLabel8.Size = new Size(42, 15);
            hLabel8.TabIndex = 0;
            hLabel8.Text = "PORT:";
            // 
            // chkRss02AutoRun
            // 
            chkRss02AutoRun.BackColor = Color.FromArgb(4, 38, 52);
            chkRss02AutoRun.BorderColor = Color.FromArgb(1, 103, 137);
            chkRss02AutoRun.CheckColor = Color.FromArgb(62, 209, 255);
            chkRss02AutoRun.Checked = false;
            chkRss02AutoRun.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkRss02AutoRun.Cursor = Cursors.Hand;
            chkRss02AutoRun.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkRss02AutoRun.ForeColor = Color.FromArgb(132, 225, 255);
            chkRss02AutoRun.Gap = 3F;
            chkRss02AutoRun.Location = new Point(20, 71);
            chkRss02AutoRun.Name = "chkRss02AutoRun";
            chkRss02AutoRun.Size = new Size(43, 23);
            chkRss02AutoRun.TabIndex = 2;
            chkRss02AutoRun.Text = "AUTO";
            chkRss02AutoRun.ToolTipText = "Start Automatically";
            chkRss02AutoRun.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkRss02AutoRun.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkRss02AutoRun.UseVisualStyleBackColor = false;
            // 
            // btnConnectRss02
            // 
            btnConnectRss02.BackColor = Color.FromArgb(4, 38, 52);
            btnConnectRss02.BorderColor = Color.FromArgb(1, 82, 110);
            btnConnectRss02.Cursor = Cursors.Hand;
            btnConnectRss02.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnConnectRss02.Gap = 3F;
            btnConnectRss02.Location = new Point(149, 71);
            btnConnectRss02.Name = "btnConnectRss02";
            btnConnectRss02.Padding = new Padding(3);
            btnConnectRss02.Size = new Size(108, 23);
            btnConnectRss02.TabIndex = 1;
            btnConnectRss02.Text = "CONNECT";
            btnConnectRss02.ToolTipText = "Connect";
            btnConnectRss02.UseVisualStyleBackColor = false;
            btnConnectRss02.Click += btnConnectRss02_Click;
            // 
            // panelHSMS
            // 
            panelHSMS.AutoScrollbar = false;
            panelHSMS.BackColor = Color.FromArgb(0, 22, 34);
            panelHSMS.BoardWidth = 2;
            panelHSMS.BorderColor = Color.FromArgb(37, 87, 103);
            panelHSMS.Controls.Add(cmbNetworkAdapters);
            panelHSMS.Controls.Add(chkHsmsOutLog);
            panelHSMS.Controls.Add(chkHsmsInLog);
            panelHSMS.Controls.Add(chkAutoHSMS);
            panelHSMS.Controls.Add(btnConnect);
            panelHSMS.Controls.Add(lblGateway);
            panelHSMS.Controls.Add(lblSubnet);
            panelHSMS.Controls.Add(lblIPAddress);
            panelHSMS.Controls.Add(hLabel5);
            panelHSMS.Controls.Add(hLabel3);
            panelHSMS.Controls.Add(hLabel1);
            panelHSMS.Cursor = Cursors.Default;
            panelHSMS.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            panelHSMS.ForeColor = Color.FromArgb(132, 225, 255);
            panelHSMS.Gap = 5F;
            panelHSMS.HeaderText = "Secs HSMS";
            panelHSMS.Location = new Point(11, 97);
            panelHSMS.Name = "panelHSMS";
            panelHSMS.Size = new Size(270, 147);
            panelHSMS.TabIndex = 0;
            // 
            // cmbNetworkAdapters
            // 
            cmbNetworkAdapters.BackColor = Color.FromArgb(0, 36, 48);
            cmbNetworkAdapters.BorderColor = Color.FromArgb(0, 143, 188);
            cmbNetworkAdapters.Cursor = Cursors.Hand;
            cmbNetworkAdapters.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbNetworkAdapters.Gap = 3F;
            cmbNetworkAdapters.Location = new Point(17, 87);
            cmbNetworkAdapters.Name = "cmbNetworkAdapters";
            cmbNetworkAdapters.Padding = new Padding(3, 2, 2, 2);
            cmbNetworkAdapters.SelectedIndex = -1;
            cmbNetworkAdapters.SelectedItem = "";
            cmbNetworkAdapters.Size = new Size(240, 21);
            cmbNetworkAdapters.TabIndex = 3;
            cmbNetworkAdapters.UseVisualStyleBackColor = false;
            // 
            // chkHsmsOutLog
            // 
            chkHsmsOutLog.BackColor = Color.FromArgb(4, 38, 52);
            chkHsmsOutLog.BorderColor = Color.FromArgb(1, 103, 137);
            chkHsmsOutLog.CheckColor = Color.FromArgb(62, 209, 255);
            chkHsmsOutLog.Checked = false;
            chkHsmsOutLog.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkHsmsOutLog.Cursor = Cursors.Hand;
            chkHsmsOutLog.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkHsmsOutLog.ForeColor = Color.FromArgb(132, 225, 255);
            chkHsmsOutLog.Gap = 3F;
            chkHsmsOutLog.Location = new Point(105, 114);
            chkHsmsOutLog.Name = "chkHsmsOutLog";
            chkHsmsOutLog.Size = new Size(40, 23);
            chkHsmsOutLog.TabIndex = 2;
            chkHsmsOutLog.Text = "OUT";
            chkHsmsOutLog.ToolTipText = "Go out logs";
            chkHsmsOutLog.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkHsmsOutLog.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkHsmsOutLog.UseVisualStyleBackColor = false;
            // 
            // chkHsmsInLog
            // 
            chkHsmsInLog.BackColor = Color.FromArgb(4, 38, 52);
            chkHsmsInLog.BorderColor = Color.FromArgb(1, 103, 137);
            chkHsmsInLog.CheckColor = Color.FromArgb(62, 209, 255);
            chkHsmsInLog.Checked = false;
            chkHsmsInLog.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkHsmsInLog.Cursor = Cursors.Hand;
            chkHsmsInLog.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkHsmsInLog.ForeColor = Color.FromArgb(132, 225, 255);
            chkHsmsInLog.Gap = 3F;
            chkHsmsInLog.Location = new Point(63, 114);
            chkHsmsInLog.Name = "chkHsmsInLog";
            chkHsmsInLog.Size = new Size(40, 23);
            chkHsmsInLog.TabIndex = 2;
            chkHsmsInLog.Tag = "";
            chkHsmsInLog.Text = "IN";
            chkHsmsInLog.ToolTipText = "Incommaing logs";
            chkHsmsInLog.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkHsmsInLog.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkHsmsInLog.UseVisualStyleBackColor = false;
            // 
            // chkAutoHSMS
            // 
            chkAutoHSMS.BackColor = Color.FromArgb(4, 38, 52);
            chkAutoHSMS.BorderColor = Color.FromArgb(1, 103, 137);
            chkAutoHSMS.CheckColor = Color.FromArgb(62, 209, 255);
            chkAutoHSMS.Checked = false;
            chkAutoHSMS.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkAutoHSMS.Cursor = Cursors.Hand;
            chkAutoHSMS.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkAutoHSMS.ForeColor = Color.FromArgb(132, 225, 255);
            chkAutoHSMS.Gap = 3F;
            chkAutoHSMS.Location = new Point(18, 114);
            chkAutoHSMS.Name = "chkAutoHSMS";
            chkAutoHSMS.Size = new Size(43, 23);
            chkAutoHSMS.TabIndex = 2;
            chkAutoHSMS.Tag = "Auto start";
            chkAutoHSMS.Text = "AUTO";
            chkAutoHSMS.ToolTipText = "Start Automatically";
            chkAutoHSMS.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkAutoHSMS.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkAutoHSMS.UseVisualStyleBackColor = false;
            // 
            // btnConnect
            // 
            btnConnect.BackColor = Color.FromArgb(4, 38, 52);
            btnConnect.BorderColor = Color.FromArgb(1, 82, 110);
            btnConnect.Cursor = Cursors.Hand;
            btnConnect.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnConnect.Gap = 3F;
            btnConnect.Location = new Point(147, 114);
            btnConnect.Name = "btnConnect";
            btnConnect.Padding = new Padding(3);
            btnConnect.Size = new Size(110, 23);
            btnConnect.TabIndex = 1;
            btnConnect.Text = "START";
            btnConnect.ToolTipText = "Start";
            btnConnect.UseVisualStyleBackColor = false;
            btnConnect.Click += btnHSMSConnect_Click;
            // 
            // lblGateway
            // 
            lblGateway.AutoSize = true;
            lblGateway.BackColor = Color.FromArgb(0, 22, 34);
            lblGateway.Cursor = Cursors.Default;
            lblGateway.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblGateway.Location = new Point(96, 64);
            lblGateway.Name = "lblGateway";
            lblGateway.Size = new Size(86, 15);
            lblGateway.TabIndex = 0;
            lblGateway.Text = "192.168.1.102";
            // 
            // lblSubnet
            // 
            lblSubnet.AutoSize = true;
            lblSubnet.BackColor = Color.FromArgb(0, 22, 34);
            lblSubnet.Cursor = Cursors.Default;
            lblSubnet.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblSubnet.Location = new Point(96, 42);
            lblSubnet.Name = "lblSubnet";
            lblSubnet.Size = new Size(86, 15);
            lblSubnet.TabIndex = 0;
            lblSubnet.Text = "192.168.1.102";
            // 
            // lblIPAddress
            // 
            lblIPAddress.AutoSize = true;
            lblIPAddress.BackColor = Color.FromArgb(0, 22, 34);
            lblIPAddress.Cursor = Cursors.Default;
            lblIPAddress.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblIPAddress.Location = new Point(96, 20);
            lblIPAddress.Name = "lblIPAddress";
            lblIPAddress.Size = new Size(86, 15);
            lblIPAddress.TabIndex = 0;
            lblIPAddress.Text = "192.168.1.102";
            // 
            // hLabel5
            // 
            hLabel5.AutoSize = true;
            hLabel5.BackColor = Color.FromArgb(0, 22, 34);
            hLabel5.Cursor = Cursors.Default;
            hLabel5.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hLabel5.Location = new Point(15, 64);
            hLabel5.Name = "hLabel5";
            hLabel5.Size = new Size(57, 15);
            hLabel5.TabIndex = 0;
            hLabel5.Text = "Gateway:";
            // 
            // hLabel3
            // 
            hLabel3.AutoSize = true;
            hLabel3.BackColor = Color.FromArgb(0, 22, 34);
            hLabel3.Cursor = Cursors.Default;
            hLabel3.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hLabel3.Location = new Point(15, 42);
            hLabel3.Name = "hLabel3";
            hLabel3.Size = new Size(49, 15);
            hLabel3.TabIndex = 0;
            hLabel3.Text = "Subnet:";
            // 
            // hLabel1
            // 
            hLabel1.AutoSize = true;
            hLabel1.BackColor = Color.FromArgb(0, 22, 34);
            hLabel1.Cursor = Cursors.Default;
            hLabel1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hLabel1.Location = new Point(15, 20);
            hLabel1.Name = "hLabel1";
            hLabel1.Size = new Size(69, 15);
            hLabel1.TabIndex = 0;
            hLabel1.Text = "IP Address:";
            // 
            // panelRss01
            // 
            panelRss01.AutoScrollbar = false;
            panelRss01.BackColor = Color.FromArgb(0, 22, 34);
            panelRss01.BoardWidth = 2;
            panelRss01.BorderColor = Color.FromArgb(37, 87, 103);
            panelRss01.Controls.Add(cmbBaudSpeed01);
            panelRss01.Controls.Add(cmbPort01);
            panelRss01.Controls.Add(chkRss01OutLog);
            panelRss01.Controls.Add(chkRss01InLog);
            panelRss01.Controls.Add(chkRss01AutoRun);
            panelRss01.Controls.Add(btnConnectRss01);
            panelRss01.Controls.Add(hLabel10);
            panelRss01.Controls.Add(hLabel12);
            panelRss01.Cursor = Cursors.Default;
            panelRss01.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            panelRss01.ForeColor = Color.FromArgb(132, 225, 255);
            panelRss01.Gap = 5F;
            panelRss01.HeaderText = "Secs Serial";
            panelRss01.Location = new Point(11, 250);
            panelRss01.Name = "panelRss01";
            panelRss01.Size = new Size(270, 103);
            panelRss01.TabIndex = 0;
            // 
            // cmbBaudSpeed01
            // 
            cmbBaudSpeed01.BackColor = Color.FromArgb(0, 36, 48);
            cmbBaudSpeed01.BorderColor = Color.FromArgb(0, 143, 188);
            cmbBaudSpeed01.Cursor = Cursors.Hand;
            cmbBaudSpeed01.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbBaudSpeed01.Gap = 3F;
            cmbBaudSpeed01.Location = new Point(87, 44);
            cmbBaudSpeed01.Name = "cmbBaudSpeed01";
            cmbBaudSpeed01.Padding = new Padding(3, 2, 2, 2);
            cmbBaudSpeed01.SelectedIndex = -1;
            cmbBaudSpeed01.SelectedItem = "";
            cmbBaudSpeed01.Size = new Size(170, 21);
            cmbBaudSpeed01.TabIndex = 3;
            cmbBaudSpeed01.UseVisualStyleBackColor = false;
            // 
            // cmbPort01
            // 
            cmbPort01.BackColor = Color.FromArgb(0, 36, 48);
            cmbPort01.BorderColor = Color.FromArgb(0, 143, 188);
            cmbPort01.Cursor = Cursors.Hand;
            cmbPort01.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmbPort01.Gap = 3F;
            cmbPort01.Location = new Point(87, 17);
            cmbPort01.Name = "cmbPort01";
            cmbPort01.Padding = new Padding(3, 2, 2, 2);
            cmbPort01.SelectedIndex = -1;
            cmbPort01.SelectedItem = "";
            cmbPort01.Size = new Size(170, 21);
            cmbPort01.TabIndex = 3;
            cmbPort01.UseVisualStyleBackColor = false;
            // 
            // chkRss01OutLog
            // 
            chkRss01OutLog.BackColor = Color.FromArgb(4, 38, 52);
            chkRss01OutLog.BorderColor = Color.FromArgb(1, 103, 137);
            chkRss01OutLog.CheckColor = Color.FromArgb(62, 209, 255);
            chkRss01OutLog.Checked = false;
            chkRss01OutLog.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkRss01OutLog.Cursor = Cursors.Hand;
            chkRss01OutLog.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkRss01OutLog.ForeColor = Color.FromArgb(132, 225, 255);
            chkRss01OutLog.Gap = 3F;
            chkRss01OutLog.Location = new Point(105, 71);
            chkRss01OutLog.Name = "chkRss01OutLog";
            chkRss01OutLog.Size = new Size(40, 23);
            chkRss01OutLog.TabIndex = 2;
            chkRss01OutLog.Text = "OUT";
            chkRss01OutLog.ToolTipText = "Go out logs";
            chkRss01OutLog.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkRss01OutLog.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkRss01OutLog.UseVisualStyleBackColor = false;
            // 
            // chkRss01InLog
            // 
            chkRss01InLog.BackColor = Color.FromArgb(4, 38, 52);
            chkRss01InLog.BorderColor = Color.FromArgb(1, 103, 137);
            chkRss01InLog.CheckColor = Color.FromArgb(62, 209, 255);
            chkRss01InLog.Checked = false;
            chkRss01InLog.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkRss01InLog.Cursor = Cursors.Hand;
            chkRss01InLog.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkRss01InLog.ForeColor = Color.FromArgb(132, 225, 255);
            chkRss01InLog.Gap = 3F;
            chkRss01InLog.Location = new Point(63, 71);
            chkRss01InLog.Name = "chkRss01InLog";
            chkRss01InLog.Size = new Size(40, 23);
            chkRss01InLog.TabIndex = 2;
            chkRss01InLog.Text = "IN";
            chkRss01InLog.ToolTipText = "Incommaing logs";
            chkRss01InLog.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkRss01InLog.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkRss01InLog.UseVisualStyleBackColor = false;
            // 
            // chkRss01AutoRun
            // 
            chkRss01AutoRun.BackColor = Color.FromArgb(4, 38, 52);
            chkRss01AutoRun.BorderColor = Color.FromArgb(1, 103, 137);
            chkRss01AutoRun.CheckColor = Color.FromArgb(62, 209, 255);
            chkRss01AutoRun.Checked = false;
            chkRss01AutoRun.CheckTextColor = Color.FromArgb(2, 46, 61);
            chkRss01AutoRun.Cursor = Cursors.Hand;
            chkRss01AutoRun.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkRss01AutoRun.ForeColor = Color.FromArgb(132, 225, 255);
            chkRss01AutoRun.Gap = 3F;
            chkRss01AutoRun.Location = new Point(18, 71);
            chkRss01AutoRun.Name = "chkRss01AutoRun";
            chkRss01AutoRun.Size = new Size(43, 23);
            chkRss01AutoRun.TabIndex = 2;
            chkRss01AutoRun.Text = "AUTO";
            chkRss01AutoRun.ToolTipText = "Start Automatically";
            chkRss01AutoRun.UnCheckColor = Color.FromArgb(4, 38, 52);
            chkRss01AutoRun.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            chkRss01AutoRun.UseVisualStyleBackColor = false;
            // 
            // btnConnectRss01
            // 
            btnConnectRss01.BackColor = Color.FromArgb(4, 38, 52);
            btnConnectRss01.BorderColor = Color.FromArgb(1, 82, 110);
            btnConnectRss01.Cursor = Cursors.Hand;
            btnConnectRss01.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnConnectRss01.Gap = 3F;
            btnConnectRss01.Location = new Point(147, 71);
            btnConnectRss01.Name = "btnConnectRss01";
            btnConnectRss01.Padding = new Padding(3);
            btnConnectRss01.Size = new Size(110, 23);
            btnConnectRss01.TabIndex = 1;
            btnConnectRss01.Text = "CONNECT";
            btnConnectRss01.ToolTipText = "Connect";
            btnConnectRss01.UseVisualStyleBackColor = false;
            btnConnectRss01.Click += btnConnectRss01_Click;
            // 
            // hLabel10
            // 
            hLabel10.AutoSize = true;
            hLabel10.BackColor = Color.FromArgb(0, 22, 34);
            hLabel10.Cursor = Cursors.Default;
            hLabel10.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hLabel10.Location = new Point(15, 47);
            hLabel10.Name = "hLabel10";
            hLabel10.Size = new Size(46, 15);
            hLabel10.TabIndex = 0;
            hLabel10.Text = "BAUD :";
            // 
            // hLabel12
            // 
            hLabel12.AutoSize = true;
            hLabel12.BackColor = Color.FromArgb(0, 22, 34);
            hLabel12.Cursor = Cursors.Default;
            hLabel12.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hLabel12.Location = new Point(15, 20);
            hLabel12.Name = "hLabel12";
            hLabel12.Size = new Size(42, 15);
            hLabel12.TabIndex = 0;
            hLabel12.Text = "PORT:";
            // 
            // hPanel7
            // 
            hPanel7.AutoScrollbar = false;
            hPanel7.BackColor = Color.FromArgb(0, 22, 34);
            hPanel7.BoardWidth = 2;
            hPanel7.BorderColor = Color.FromArgb(37, 87, 103);
            hPanel7.Controls.Add(statusPanelRss02);
            hPanel7.Controls.Add(statusPanelHsms);
            hPanel7.Controls.Add(statusPanelRss01);
            hPanel7.Cursor = Cursors.Default;
            hPanel7.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            hPanel7.ForeColor = Color.FromArgb(132, 225, 255);
            hPanel7.Gap = 5F;
            hPanel7.HeaderText = "DEVICE STATUS";
            hPanel7.Location = new Point(287, 350);
            hPanel7.Name = "hPanel7";
            hPanel7.Size = new Size(497, 114);
            hPanel7.TabIndex = 0;
            // 
            // statusPanelRss02
            // 
            statusPanelRss02.BoardWidth = 0;
            statusPanelRss02.BorderColor = Color.Empty;
            statusPanelRss02.Cursor = Cursors.Default;
            statusPanelRss02.EnabledStatus = false;
            statusPanelRss02.ForeColor = Color.LimeGreen;
            statusPanelRss02.Gap = 0F;
            statusPanelRss02.HeaderText = "SIMPLE SERIAL";
            statusPanelRss02.IncommingCount = -1;
            statusPanelRss02.Location = new Point(343, 19);
            statusPanelRss02.Name = "statusPanelRss02";
            statusPanelRss02.OutgoingCount = -1;
            statusPanelRss02.Size = new Size(144, 89);
            statusPanelRss02.TabIndex = 0;
            // 
            // statusPanelHsms
            // 
            statusPanelHsms.BoardWidth = 0;
            statusPanelHsms.BorderColor = Color.Empty;
            statusPanelHsms.Cursor = Cursors.Default;
            statusPanelHsms.EnabledStatus = false;
            statusPanelHsms.ForeColor = Color.LimeGreen;
            statusPanelHsms.Gap = 0F;
            statusPanelHsms.HeaderText = "SECS HSMS";
            statusPanelHsms.IncommingCount = -1;
            statusPanelHsms.Location = new Point(8, 20);
            statusPanelHsms.Name = "statusPanelHsms";
            statusPanelHsms.OutgoingCount = -1;
            statusPanelHsms.Size = new Size(144, 89);
            statusPanelHsms.TabIndex = 0;
            // 
            // statusPanelRss01
            // 
            statusPanelRss01.BoardWidth = 0;
            statusPanelRss01.BorderColor = Color.Empty;
            statusPanelRss01.Cursor = Cursors.Default;
            statusPanelRss01.EnabledStatus = false;
            statusPanelRss01.ForeColor = Color.LimeGreen;
            statusPanelRss01.Gap = 0F;
            statusPanelRss01.HeaderText = "SECS SERIAL";
            statusPanelRss01.IncommingCount = -1;
            statusPanelRss01.Location = new Point(183, 19);
            statusPanelRss01.Name = "statusPanelRss01";
            statusPanelRss01.OutgoingCount = -1;
            statusPanelRss01.Size = new Size(144, 89);
            statusPanelRss01.TabIndex = 0;
            // 
            // panelVariables
            // 
            panelVariables.AutoScrollbar = false;
            panelVariables.BackColor = Color.FromArgb(0, 22, 34);
            panelVariables.BoardWidth = 0;
            panelVariables.BorderColor = Color.FromArgb(37, 87, 103);
            panelVariables.Controls.Add(panelSecsParams);
            panelVariables.Controls.Add(panelDesiredVars);
            panelVariables.Controls.Add(panelFrequency);
            panelVariables.Controls.Add(panelLiveData);
            panelVariables.Controls.Add(btnGoforwardVariable);
            panelVariables.Controls.Add(btnGobackVariable);
            panelVariables.Controls.Add(lblVariableHeader);
            panelVariables.Cursor = Cursors.Default;
            panelVariables.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            panelVariables.ForeColor = Color.FromArgb(132, 225, 255);
            panelVariables.Gap = 5F;
            panelVariables.HeaderText = "";
            panelVariables.Location = new Point(809, 8);
            panelVariables.Name = "panelVariables";
            panelVariables.Size = new Size(1067, 372);
            panelVariables.TabIndex = 4;
            panelVariables.Visible = false;
            // 
            // panelSecsParams
            // 
            panelSecsParams.AutoScroll = true;
            panelSecsParams.AutoScrollbar = false;
            panelSecsParams.BoardWidth = 0;
            panelSecsParams.BorderColor = Color.Empty;
            panelSecsParams.Controls.Add(etLiveSecsRetrys);
            panelSecsParams.Controls.Add(etLiveTimer2Load);
            panelSecsParams.Controls.Add(etXmtSystemBytes);
            panelSecsParams.Controls.Add(etLastSentFunc);
            panelSecsParams.Controls.Add(etLastSentStream);
            panelSecsParams.Controls.Add(etXmtFail);
            panelSecsParams.Controls.Add(etXmtPass);
            panelSecsParams.Controls.Add(etXmt);
            panelSecsParams.Controls.Add(etXmtCalcuated);
            panelSecsParams.Controls.Add(hEditor10);
            panelSecsParams.Controls.Add(etSecs1Flag);
            panelSecsParams.Controls.Add(etLiveTimer1Load);
            panelSecsParams.Controls.Add(etRcvSystemBytes);
            panelSecsParams.Controls.Add(etLastRcvFunc);
            panelSecsParams.Controls.Add(etLastRcvStream);
            panelSecsParams.Controls.Add(etXmtLength);
            panelSecsParams.Controls.Add(etRcvLength);
            panelSecsParams.Controls.Add(etRcvFail);
            panelSecsParams.Controls.Add(etRcvPass);
            panelSecsParams.Controls.Add(etRcv);
            panelSecsParams.Controls.Add(etRcvCalcuated);
            panelSecsParams.Controls.Add(hEditor9);
            panelSecsParams.Controls.Add(hLabel35);
            panelSecsParams.Controls.Add(hLabel45);
            panelSecsParams.Controls.Add(etSecsRetrysReloadValue);
            panelSecsParams.Controls.Add(hLabel44);
            panelSecsParams.Controls.Add(hLabel43);
            panelSecsParams.Controls.Add(etTimer2ReLoadValue);
            panelSecsParams.Controls.Add(hLabel42);
            panelSecsParams.Controls.Add(etTimer1ReLoadValue);
            panelSecsParams.Controls.Add(hLabel41);
            panelSecsParams.Controls.Add(hLabel34);
            panelSecsParams.Controls.Add(hLabel40);
            panelSecsParams.Controls.Add(hLabel33);
            panelSecsParams.Controls.Add(hLabel39);
            panelSecsParams.Controls.Add(hLabel36);
            panelSecsParams.Controls.Add(hLabel37);
            panelSecsParams.Cursor = Cursors.Default;
            panelSecsParams.ForeColor = Color.FromArgb(132, 225, 255);
            panelSecsParams.Gap = 0F;
            panelSecsParams.HeaderText = null;
            panelSecsParams.Location = new Point(787, 39);
            panelSecsParams.Name = "panelSecsParams";
            panelSecsParams.Size = new Size(254, 328);
            panelSecsParams.TabIndex = 5;
            // 
            // etLiveSecsRetrys
            // 
            etLiveSecsRetrys.BackColor = Color.FromArgb(13, 49, 61);
            etLiveSecsRetrys.BorderColor = Color.FromArgb(9, 64, 101);
            etLiveSecsRetrys.Cursor = Cursors.IBeam;
            etLiveSecsRetrys.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etLiveSecsRetrys.ForeColor = Color.FromArgb(20, 162, 241);
            etLiveSecsRetrys.Gap = 3F;
            etLiveSecsRetrys.Location = new Point(179, 57);
            etLiveSecsRetrys.MaxLength = 4;
            etLiveSecsRetrys.Name = "etLiveSecsRetrys";
            etLiveSecsRetrys.NumberOnly = true;
            etLiveSecsRetrys.Padding = new Padding(2, 2, 6, 2);
            etLiveSecsRetrys.ReadOnly = false;
            etLiveSecsRetrys.Size = new Size(57, 22);
            etLiveSecsRetrys.TabIndex = 15;
            etLiveSecsRetrys.Text = "0";
            etLiveSecsRetrys.TextAlign = ContentAlignment.MiddleRight;
            etLiveSecsRetrys.TextChanged += etRecipeData_TextChanged;
            // 
            // etLiveTimer2Load
            // 
            etLiveTimer2Load.BackColor = Color.FromArgb(13, 49, 61);
            etLiveTimer2Load.BorderColor = Color.FromArgb(9, 64, 101);
            etLiveTimer2Load.Cursor = Cursors.IBeam;
            etLiveTimer2Load.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etLiveTimer2Load.ForeColor = Color.FromArgb(20, 162, 241);
            etLiveTimer2Load.Gap = 3F;
            etLiveTimer2Load.Location = new Point(179, 33);
            etLiveTimer2Load.MaxLength = 4;
            etLiveTimer2Load.Name = "etLiveTimer2Load";
            etLiveTimer2Load.NumberOnly = true;
            etLiveTimer2Load.Padding = new Padding(2, 2, 6, 2);
            etLiveTimer2Load.ReadOnly = false;
            etLiveTimer2Load.Size = new Size(57, 22);
            etLiveTimer2Load.TabIndex = 15;
            etLiveTimer2Load.Text = "0";
            etLiveTimer2Load.TextAlign = ContentAlignment.MiddleRight;
            etLiveTimer2Load.TextChanged += etRecipeData_TextChanged;
            // 
            // etXmtSystemBytes
            // 
            etXmtSystemBytes.BackColor = Color.FromArgb(13, 49, 61);
            etXmtSystemBytes.BorderColor = Color.FromArgb(9, 64, 101);
            etXmtSystemBytes.Cursor = Cursors.IBeam;
            etXmtSystemBytes.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etXmtSystemBytes.ForeColor = Color.FromArgb(20, 162, 241);
            etXmtSystemBytes.Gap = 3F;
            etXmtSystemBytes.Location = new Point(179, 296);
            etXmtSystemBytes.MaxLength = 4;
            etXmtSystemBytes.Name = "etXmtSystemBytes";
            etXmtSystemBytes.NumberOnly = true;
            etXmtSystemBytes.Padding = new Padding(2, 2, 6, 2);
            etXmtSystemBytes.ReadOnly = true;
            etXmtSystemBytes.Size = new Size(57, 22);
            etXmtSystemBytes.TabIndex = 15;
            etXmtSystemBytes.Text = "0";
            etXmtSystemBytes.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etLastSentFunc
            // 
            etLastSentFunc.BackColor = Color.FromArgb(13, 49, 61);
            etLastSentFunc.BorderColor = Color.FromArgb(9, 64, 101);
            etLastSentFunc.Cursor = Cursors.IBeam;
            etLastSentFunc.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etLastSentFunc.ForeColor = Color.FromArgb(20, 162, 241);
            etLastSentFunc.Gap = 3F;
            etLastSentFunc.Location = new Point(209, 272);
            etLastSentFunc.MaxLength = 4;
            etLastSentFunc.Name = "etLastSentFunc";
            etLastSentFunc.NumberOnly = true;
            etLastSentFunc.Padding = new Padding(2, 2, 6, 2);
            etLastSentFunc.ReadOnly = true;
            etLastSentFunc.Size = new Size(27, 22);
            etLastSentFunc.TabIndex = 15;
            etLastSentFunc.Text = "0";
            etLastSentFunc.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etLastSentStream
            // 
            etLastSentStream.BackColor = Color.FromArgb(13, 49, 61);
            etLastSentStream.BorderColor = Color.FromArgb(9, 64, 101);
            etLastSentStream.Cursor = Cursors.IBeam;
            etLastSentStream.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etLastSentStream.ForeColor = Color.FromArgb(20, 162, 241);
            etLastSentStream.Gap = 3F;
            etLastSentStream.Location = new Point(179, 272);
            etLastSentStream.MaxLength = 4;
            etLastSentStream.Name = "etLastSentStream";
            etLastSentStream.NumberOnly = true;
            etLastSentStream.Padding = new Padding(2, 2, 6, 2);
            etLastSentStream.ReadOnly = true;
            etLastSentStream.Size = new Size(28, 22);
            etLastSentStream.TabIndex = 15;
            etLastSentStream.Text = "0";
            etLastSentStream.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etXmtFail
            // 
            etXmtFail.BackColor = Color.FromArgb(13, 49, 61);
            etXmtFail.BorderColor = Color.FromArgb(9, 64, 101);
            etXmtFail.Cursor = Cursors.IBeam;
            etXmtFail.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etXmtFail.ForeColor = Color.FromArgb(20, 162, 241);
            etXmtFail.Gap = 3F;
            etXmtFail.Location = new Point(179, 224);
            etXmtFail.MaxLength = 4;
            etXmtFail.Name = "etXmtFail";
            etXmtFail.NumberOnly = true;
            etXmtFail.Padding = new Padding(2, 2, 6, 2);
            etXmtFail.ReadOnly = true;
            etXmtFail.Size = new Size(57, 22);
            etXmtFail.TabIndex = 15;
            etXmtFail.Text = "0";
            etXmtFail.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etXmtPass
            // 
            etXmtPass.BackColor = Color.FromArgb(13, 49, 61);
            etXmtPass.BorderColor = Color.FromArgb(9, 64, 101);
            etXmtPass.Cursor = Cursors.IBeam;
            etXmtPass.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etXmtPass.ForeColor = Color.FromArgb(20, 162, 241);
            etXmtPass.Gap = 3F;
            etXmtPass.Location = new Point(179, 200);
            etXmtPass.MaxLength = 4;
            etXmtPass.Name = "etXmtPass";
            etXmtPass.NumberOnly = true;
            etXmtPass.Padding = new Padding(2, 2, 6, 2);
            etXmtPass.ReadOnly = true;
            etXmtPass.Size = new Size(57, 22);
            etXmtPass.TabIndex = 15;
            etXmtPass.Text = "0";
            etXmtPass.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etXmt
            // 
            etXmt.BackColor = Color.FromArgb(13, 49, 61);
            etXmt.BorderColor = Color.FromArgb(9, 64, 101);
            etXmt.Cursor = Cursors.IBeam;
            etXmt.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etXmt.ForeColor = Color.FromArgb(20, 162, 241);
            etXmt.Gap = 3F;
            etXmt.Location = new Point(179, 176);
            etXmt.MaxLength = 4;
            etXmt.Name = "etXmt";
            etXmt.NumberOnly = true;
            etXmt.Padding = new Padding(2, 2, 6, 2);
            etXmt.ReadOnly = true;
            etXmt.Size = new Size(57, 22);
            etXmt.TabIndex = 15;
            etXmt.Text = "0";
            etXmt.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etXmtCalcuated
            // 
            etXmtCalcuated.BackColor = Color.FromArgb(13, 49, 61);
            etXmtCalcuated.BorderColor = Color.FromArgb(9, 64, 101);
            etXmtCalcuated.Cursor = Cursors.IBeam;
            etXmtCalcuated.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etXmtCalcuated.ForeColor = Color.FromArgb(20, 162, 241);
            etXmtCalcuated.Gap = 3F;
            etXmtCalcuated.Location = new Point(179, 152);
            etXmtCalcuated.MaxLength = 4;
            etXmtCalcuated.Name = "etXmtCalcuated";
            etXmtCalcuated.NumberOnly = true;
            etXmtCalcuated.Padding = new Padding(2, 2, 6, 2);
            etXmtCalcuated.ReadOnly = true;
            etXmtCalcuated.Size = new Size(57, 22);
            etXmtCalcuated.TabIndex = 15;
            etXmtCalcuated.Text = "0";
            etXmtCalcuated.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hEditor10
            // 
            hEditor10.BackColor = Color.FromArgb(13, 49, 61);
            hEditor10.BorderColor = Color.FromArgb(9, 64, 101);
            hEditor10.Cursor = Cursors.IBeam;
            hEditor10.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hEditor10.ForeColor = Color.FromArgb(20, 162, 241);
            hEditor10.Gap = 3F;
            hEditor10.Location = new Point(179, 128);
            hEditor10.MaxLength = 4;
            hEditor10.Name = "hEditor10";
            hEditor10.NumberOnly = true;
            hEditor10.Padding = new Padding(2, 2, 6, 2);
            hEditor10.ReadOnly = true;
            hEditor10.Size = new Size(57, 22);
            hEditor10.TabIndex = 15;
            hEditor10.Text = "0";
            hEditor10.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etSecs1Flag
            // 
            etSecs1Flag.BackColor = Color.FromArgb(13, 49, 61);
            etSecs1Flag.BorderColor = Color.FromArgb(9, 64, 101);
            etSecs1Flag.Cursor = Cursors.IBeam;
            etSecs1Flag.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etSecs1Flag.ForeColor = Color.FromArgb(20, 162, 241);
            etSecs1Flag.Gap = 3F;
            etSecs1Flag.Location = new Point(107, 102);
            etSecs1Flag.MaxLength = 4;
            etSecs1Flag.Name = "etSecs1Flag";
            etSecs1Flag.NumberOnly = true;
            etSecs1Flag.Padding = new Padding(2, 2, 6, 2);
            etSecs1Flag.ReadOnly = true;
            etSecs1Flag.Size = new Size(46, 22);
            etSecs1Flag.TabIndex = 15;
            etSecs1Flag.Text = "0";
            etSecs1Flag.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // etLiveTimer1Load
            // 
            etLiveTimer1Load.BackColor = Color.FromArgb(13, 49, 61);
            etLiveTimer1Load.BorderColor = Color.FromArgb(9, 64, 101);
            etLiveTimer1Load.Cursor = Cursors.IBeam;
            etLiveTimer1Load.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etLiveTimer1Load.ForeColor = Color.FromArgb(20, 162, 241);
            etLiveTimer1Load.Gap = 3F;
            etLiveTimer1Load.Location = new Point(179, 9);
            etLiveTimer1Load.MaxLength = 4;
            etLiveTimer1Load.Name = "etLiveTimer1Load";
            etLiveTimer1Load.NumberOnly = true;
            etLiveTimer1Load.Padding = new Padding(2, 2, 6, 2);
            etLiveTimer1Load.ReadOnly = false;
            etLiveTimer1Load.Size = new Size(57, 22);
            etLiveTimer1Load.TabIndex = 15;
            etLiveTimer1Load.Text = "0";
            etLiveTimer1Load.TextAlign = ContentAlignment.MiddleRight;
            etLiveTimer1Load.TextChanged += etRecipeData_TextChanged;
            // 
            // etRcvSystemBytes
            // 
            etRcvSystemBytes.BackColor = Color.FromArgb(13, 49, 61);
            etRcvSystemBytes.BorderColor = Color.FromArgb(9, 64, 101);
            etRcvSystemBytes.Cursor = Cursors.IBeam;
            etRcvSystemBytes.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etRcvSystemBytes.ForeColor = Color.FromArgb(20, 162, 241);
            etRcvSystemBytes.Gap = 3F;
            etRcvSystemBytes.Location = new Point(14, 294);
            etRcvSystemBytes.MaxLength = 4;
            etRcvSystemBytes.Name = "etRcvSystemBytes";
            etRcvSystemBytes.NumberOnly = true;
            etRcvSystemBytes.Padding = new Padding(2, 2, 6, 2);
            etRcvSystemBytes.ReadOnly = true;
            etRcvSystemBytes.Size = new Size(57, 22);
            etRcvSystemBytes.TabIndex = 15;
            etRcvSystemBytes.Text = "0";
            etRcvSystemBytes.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etLastRcvFunc
            // 
            etLastRcvFunc.BackColor = Color.FromArgb(13, 49, 61);
            etLastRcvFunc.BorderColor = Color.FromArgb(9, 64, 101);
            etLastRcvFunc.Cursor = Cursors.IBeam;
            etLastRcvFunc.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etLastRcvFunc.ForeColor = Color.FromArgb(20, 162, 241);
            etLastRcvFunc.Gap = 3F;
            etLastRcvFunc.Location = new Point(43, 270);
            etLastRcvFunc.MaxLength = 4;
            etLastRcvFunc.Name = "etLastRcvFunc";
            etLastRcvFunc.NumberOnly = true;
            etLastRcvFunc.Padding = new Padding(2, 2, 6, 2);
            etLastRcvFunc.ReadOnly = true;
            etLastRcvFunc.Size = new Size(27, 22);
            etLastRcvFunc.TabIndex = 15;
            etLastRcvFunc.Text = "0";
            etLastRcvFunc.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etLastRcvStream
            // 
            etLastRcvStream.BackColor = Color.FromArgb(13, 49, 61);
            etLastRcvStream.BorderColor = Color.FromArgb(9, 64, 101);
            etLastRcvStream.Cursor = Cursors.IBeam;
            etLastRcvStream.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etLastRcvStream.ForeColor = Color.FromArgb(20, 162, 241);
            etLastRcvStream.Gap = 3F;
            etLastRcvStream.Location = new Point(14, 270);
            etLastRcvStream.MaxLength = 4;
            etLastRcvStream.Name = "etLastRcvStream";
            etLastRcvStream.NumberOnly = true;
            etLastRcvStream.Padding = new Padding(2, 2, 6, 2);
            etLastRcvStream.ReadOnly = true;
            etLastRcvStream.Size = new Size(26, 22);
            etLastRcvStream.TabIndex = 15;
            etLastRcvStream.Text = "0";
            etLastRcvStream.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etXmtLength
            // 
            etXmtLength.BackColor = Color.FromArgb(13, 49, 61);
            etXmtLength.BorderColor = Color.FromArgb(9, 64, 101);
            etXmtLength.Cursor = Cursors.IBeam;
            etXmtLength.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etXmtLength.ForeColor = Color.FromArgb(20, 162, 241);
            etXmtLength.Gap = 3F;
            etXmtLength.Location = new Point(179, 248);
            etXmtLength.MaxLength = 4;
            etXmtLength.Name = "etXmtLength";
            etXmtLength.NumberOnly = true;
            etXmtLength.Padding = new Padding(2, 2, 6, 2);
            etXmtLength.ReadOnly = true;
            etXmtLength.Size = new Size(57, 22);
            etXmtLength.TabIndex = 15;
            etXmtLength.Text = "0";
            etXmtLength.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etRcvLength
            // 
            etRcvLength.BackColor = Color.FromArgb(13, 49, 61);
            etRcvLength.BorderColor = Color.FromArgb(9, 64, 101);
            etRcvLength.Cursor = Cursors.IBeam;
            etRcvLength.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etRcvLength.ForeColor = Color.FromArgb(20, 162, 241);
            etRcvLength.Gap = 3F;
            etRcvLength.Location = new Point(14, 246);
            etRcvLength.MaxLength = 4;
            etRcvLength.Name = "etRcvLength";
            etRcvLength.NumberOnly = true;
            etRcvLength.Padding = new Padding(2, 2, 6, 2);
            etRcvLength.ReadOnly = true;
            etRcvLength.Size = new Size(57, 22);
            etRcvLength.TabIndex = 15;
            etRcvLength.Text = "0";
            etRcvLength.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etRcvFail
            // 
            etRcvFail.BackColor = Color.FromArgb(13, 49, 61);
            etRcvFail.BorderColor = Color.FromArgb(9, 64, 101);
            etRcvFail.Cursor = Cursors.IBeam;
            etRcvFail.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etRcvFail.ForeColor = Color.FromArgb(20, 162, 241);
            etRcvFail.Gap = 3F;
            etRcvFail.Location = new Point(14, 222);
            etRcvFail.MaxLength = 4;
            etRcvFail.Name = "etRcvFail";
            etRcvFail.NumberOnly = true;
            etRcvFail.Padding = new Padding(2, 2, 6, 2);
            etRcvFail.ReadOnly = true;
            etRcvFail.Size = new Size(57, 22);
            etRcvFail.TabIndex = 15;
            etRcvFail.Text = "0";
            etRcvFail.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etRcvPass
            // 
            etRcvPass.BackColor = Color.FromArgb(13, 49, 61);
            etRcvPass.BorderColor = Color.FromArgb(9, 64, 101);
            etRcvPass.Cursor = Cursors.IBeam;
            etRcvPass.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etRcvPass.ForeColor = Color.FromArgb(20, 162, 241);
            etRcvPass.Gap = 3F;
            etRcvPass.Location = new Point(14, 198);
            etRcvPass.MaxLength = 4;
            etRcvPass.Name = "etRcvPass";
            etRcvPass.NumberOnly = true;
            etRcvPass.Padding = new Padding(2, 2, 6, 2);
            etRcvPass.ReadOnly = true;
            etRcvPass.Size = new Size(57, 22);
            etRcvPass.TabIndex = 15;
            etRcvPass.Text = "0";
            etRcvPass.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etRcv
            // 
            etRcv.BackColor = Color.FromArgb(13, 49, 61);
            etRcv.BorderColor = Color.FromArgb(9, 64, 101);
            etRcv.Cursor = Cursors.IBeam;
            etRcv.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etRcv.ForeColor = Color.FromArgb(20, 162, 241);
            etRcv.Gap = 3F;
            etRcv.Location = new Point(14, 174);
            etRcv.MaxLength = 4;
            etRcv.Name = "etRcv";
            etRcv.NumberOnly = true;
            etRcv.Padding = new Padding(2, 2, 6, 2);
            etRcv.ReadOnly = true;
            etRcv.Size = new Size(57, 22);
            etRcv.TabIndex = 15;
            etRcv.Text = "0";
            etRcv.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etRcvCalcuated
            // 
            etRcvCalcuated.BackColor = Color.FromArgb(13, 49, 61);
            etRcvCalcuated.BorderColor = Color.FromArgb(9, 64, 101);
            etRcvCalcuated.Cursor = Cursors.IBeam;
            etRcvCalcuated.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etRcvCalcuated.ForeColor = Color.FromArgb(20, 162, 241);
            etRcvCalcuated.Gap = 3F;
            etRcvCalcuated.Location = new Point(14, 150);
            etRcvCalcuated.MaxLength = 4;
            etRcvCalcuated.Name = "etRcvCalcuated";
            etRcvCalcuated.NumberOnly = true;
            etRcvCalcuated.Padding = new Padding(2, 2, 6, 2);
            etRcvCalcuated.ReadOnly = true;
            etRcvCalcuated.Size = new Size(57, 22);
            etRcvCalcuated.TabIndex = 15;
            etRcvCalcuated.Text = "0";
            etRcvCalcuated.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hEditor9
            // 
            hEditor9.BackColor = Color.FromArgb(13, 49, 61);
            hEditor9.BorderColor = Color.FromArgb(9, 64, 101);
            hEditor9.Cursor = Cursors.IBeam;
            hEditor9.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            hEditor9.ForeColor = Color.FromArgb(20, 162, 241);
            hEditor9.Gap = 3F;
            hEditor9.Location = new Point(14, 126);
            hEditor9.MaxLength = 4;
            hEditor9.Name = "hEditor9";
            hEditor9.NumberOnly = true;
            hEditor9.Padding = new Padding(2, 2, 6, 2);
            hEditor9.ReadOnly = true;
            hEditor9.Size = new Size(57, 22);
            hEditor9.TabIndex = 15;
            hEditor9.Text = "0";
            hEditor9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel35
            // 
            hLabel35.Location = new Point(83, 296);
            hLabel35.Name = "hLabel35";
            hLabel35.Size = new Size(79, 19);
            hLabel35.TabIndex = 4;
            hLabel35.Text = " Sys Bytes";
            hLabel35.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel45
            // 
            hLabel45.Location = new Point(83, 272);
            hLabel45.Name = "hLabel45";
            hLabel45.Size = new Size(79, 19);
            hLabel45.TabIndex = 4;
            hLabel45.Text = "Strm/Fnctn";
            hLabel45.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // etSecsRetrysReloadValue
            // 
            etSecsRetrysReloadValue.BackColor = Color.FromArgb(13, 49, 61);
            etSecsRetrysReloadValue.BorderColor = Color.FromArgb(9, 64, 101);
            etSecsRetrysReloadValue.Cursor = Cursors.IBeam;
            etSecsRetrysReloadValue.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etSecsRetrysReloadValue.ForeColor = Color.FromArgb(20, 162, 241);
            etSecsRetrysReloadValue.Gap = 3F;
            etSecsRetrysReloadValue.Location = new Point(14, 55);
            etSecsRetrysReloadValue.MaxLength = 4;
            etSecsRetrysReloadValue.Name = "etSecsRetrysReloadValue";
            etSecsRetrysReloadValue.NumberOnly = true;
            etSecsRetrysReloadValue.Padding = new Padding(2, 2, 6, 2);
            etSecsRetrysReloadValue.ReadOnly = false;
            etSecsRetrysReloadValue.Size = new Size(57, 22);
            etSecsRetrysReloadValue.TabIndex = 15;
            etSecsRetrysReloadValue.Text = "0";
            etSecsRetrysReloadValue.TextAlign = ContentAlignment.MiddleRight;
            etSecsRetrysReloadValue.TextChanged += etSecs1Data_TextChanged;
            // 
            // hLabel44
            // 
            hLabel44.Location = new Point(83, 248);
            hLabel44.Name = "hLabel44";
            hLabel44.Size = new Size(79, 19);
            hLabel44.TabIndex = 4;
            hLabel44.Text = "Length";
            hLabel44.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel43
            // 
            hLabel43.Location = new Point(83, 224);
            hLabel43.Name = "hLabel43";
            hLabel43.Size = new Size(79, 19);
            hLabel43.TabIndex = 4;
            hLabel43.Text = "# FAIL";
            hLabel43.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // etTimer2ReLoadValue
            // 
            etTimer2ReLoadValue.BackColor = Color.FromArgb(13, 49, 61);
            etTimer2ReLoadValue.BorderColor = Color.FromArgb(9, 64, 101);
            etTimer2ReLoadValue.Cursor = Cursors.IBeam;
            etTimer2ReLoadValue.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etTimer2ReLoadValue.ForeColor = Color.FromArgb(20, 162, 241);
            etTimer2ReLoadValue.Gap = 3F;
            etTimer2ReLoadValue.Location = new Point(14, 31);
            etTimer2ReLoadValue.MaxLength = 4;
            etTimer2ReLoadValue.Name = "etTimer2ReLoadValue";
            etTimer2ReLoadValue.NumberOnly = true;
            etTimer2ReLoadValue.Padding = new Padding(2, 2, 6, 2);
            etTimer2ReLoadValue.ReadOnly = false;
            etTimer2ReLoadValue.Size = new Size(57, 22);
            etTimer2ReLoadValue.TabIndex = 15;
            etTimer2ReLoadValue.Text = "5";
            etTimer2ReLoadValue.TextAlign = ContentAlignment.MiddleRight;
            etTimer2ReLoadValue.TextChanged += etSecs1Data_TextChanged;
            // 
            // hLabel42
            // 
            hLabel42.Location = new Point(83, 200);
            hLabel42.Name = "hLabel42";
            hLabel42.Size = new Size(79, 19);
            hLabel42.TabIndex = 4;
            hLabel42.Text = "# Pass";
            hLabel42.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // etTimer1ReLoadValue
            // 
            etTimer1ReLoadValue.BackColor = Color.FromArgb(13, 49, 61);
            etTimer1ReLoadValue.BorderColor = Color.FromArgb(9, 64, 101);
            etTimer1ReLoadValue.Cursor = Cursors.IBeam;
            etTimer1ReLoadValue.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etTimer1ReLoadValue.ForeColor = Color.FromArgb(20, 162, 241);
            etTimer1ReLoadValue.Gap = 3F;
            etTimer1ReLoadValue.Location = new Point(14, 7);
            etTimer1ReLoadValue.MaxLength = 4;
            etTimer1ReLoadValue.Name = "etTimer1ReLoadValue";
            etTimer1ReLoadValue.NumberOnly = true;
            etTimer1ReLoadValue.Padding = new Padding(2, 2, 6, 2);
            etTimer1ReLoadValue.ReadOnly = false;
            etTimer1ReLoadValue.Size = new Size(57, 22);
            etTimer1ReLoadValue.TabIndex = 15;
            etTimer1ReLoadValue.Text = "3";
            etTimer1ReLoadValue.TextAlign = ContentAlignment.MiddleRight;
            etTimer1ReLoadValue.TextChanged += etSecs1Data_TextChanged;
            // 
            // hLabel41
            // 
            hLabel41.Location = new Point(83, 176);
            hLabel41.Name = "hLabel41";
            hLabel41.Size = new Size(79, 19);
            hLabel41.TabIndex = 4;
            hLabel41.Text = "rcv/xmt";
            hLabel41.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel34
            // 
            hLabel34.Location = new Point(83, 58);
            hLabel34.Name = "hLabel34";
            hLabel34.Size = new Size(79, 19);
            hLabel34.TabIndex = 4;
            hLabel34.Text = "<Retries >";
            hLabel34.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel40
            // 
            hLabel40.Location = new Point(83, 152);
            hLabel40.Name = "hLabel40";
            hLabel40.Size = new Size(90, 19);
            hLabel40.TabIndex = 4;
            hLabel40.Text = "<Calculated";
            hLabel40.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel33
            // 
            hLabel33.Location = new Point(83, 33);
            hLabel33.Name = "hLabel33";
            hLabel33.Size = new Size(79, 19);
            hLabel33.TabIndex = 4;
            hLabel33.Text = "< Time 2 >";
            hLabel33.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel39
            // 
            hLabel39.Location = new Point(83, 128);
            hLabel39.Name = "hLabel39";
            hLabel39.Size = new Size(79, 19);
            hLabel39.TabIndex = 4;
            hLabel39.Text = " Recvd>";
            hLabel39.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel36
            // 
            hLabel36.Location = new Point(17, 81);
            hLabel36.Name = "hLabel36";
            hLabel36.Size = new Size(219, 16);
            hLabel36.TabIndex = 4;
            hLabel36.Text = " ▼ RCV            Flag            XMIT▼ ";
            hLabel36.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel37
            // 
            hLabel37.Location = new Point(83, 9);
            hLabel37.Name = "hLabel37";
            hLabel37.Size = new Size(79, 19);
            hLabel37.TabIndex = 4;
            hLabel37.Text = "< Time 1 >";
            hLabel37.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelDesiredVars
            // 
            panelDesiredVars.AutoScrollbar = false;
            panelDesiredVars.BoardWidth = 0;
            panelDesiredVars.BorderColor = Color.Empty;
            panelDesiredVars.Controls.Add(etMaxTemp);
            panelDesiredVars.Controls.Add(etMinTemp);
            panelDesiredVars.Controls.Add(etDesiredTemp);
            panelDesiredVars.Controls.Add(etDesiredPower);
            panelDesiredVars.Controls.Add(etProcessTime);
            panelDesiredVars.Controls.Add(hLabel20);
            panelDesiredVars.Controls.Add(hLabel27);
            panelDesiredVars.Controls.Add(hLabel28);
            panelDesiredVars.Controls.Add(hLabel29);
            panelDesiredVars.Controls.Add(hLabel30);
            panelDesiredVars.Cursor = Cursors.Default;
            panelDesiredVars.ForeColor = Color.FromArgb(132, 225, 255);
            panelDesiredVars.Gap = 0F;
            panelDesiredVars.HeaderText = null;
            panelDesiredVars.Location = new Point(527, 40);
            panelDesiredVars.Name = "panelDesiredVars";
            panelDesiredVars.Size = new Size(254, 159);
            panelDesiredVars.TabIndex = 5;
            // 
            // etMaxTemp
            // 
            etMaxTemp.BackColor = Color.FromArgb(13, 49, 61);
            etMaxTemp.BorderColor = Color.FromArgb(9, 64, 101);
            etMaxTemp.Cursor = Cursors.IBeam;
            etMaxTemp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etMaxTemp.ForeColor = Color.FromArgb(20, 162, 241);
            etMaxTemp.Gap = 3F;
            etMaxTemp.Location = new Point(168, 113);
            etMaxTemp.MaxLength = 4;
            etMaxTemp.Name = "etMaxTemp";
            etMaxTemp.NumberOnly = false;
            etMaxTemp.Padding = new Padding(2, 2, 6, 2);
            etMaxTemp.ReadOnly = false;
            etMaxTemp.Size = new Size(75, 22);
            etMaxTemp.TabIndex = 18;
            etMaxTemp.Text = "0";
            etMaxTemp.TextAlign = ContentAlignment.MiddleRight;
            etMaxTemp.TextChanged += etRecipeData_TextChanged;
            // 
            // etMinTemp
            // 
            etMinTemp.BackColor = Color.FromArgb(13, 49, 61);
            etMinTemp.BorderColor = Color.FromArgb(9, 64, 101);
            etMinTemp.Cursor = Cursors.IBeam;
            etMinTemp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etMinTemp.ForeColor = Color.FromArgb(20, 162, 241);
            etMinTemp.Gap = 3F;
            etMinTemp.Location = new Point(168, 86);
            etMinTemp.MaxLength = 4;
            etMinTemp.Name = "etMinTemp";
            etMinTemp.NumberOnly = false;
            etMinTemp.Padding = new Padding(2, 2, 6, 2);
            etMinTemp.ReadOnly = false;
            etMinTemp.Size = new Size(75, 22);
            etMinTemp.TabIndex = 17;
            etMinTemp.Text = "0";
            etMinTemp.TextAlign = ContentAlignment.MiddleRight;
            etMinTemp.TextChanged += etRecipeData_TextChanged;
            // 
            // etDesiredTemp
            // 
            etDesiredTemp.BackColor = Color.FromArgb(13, 49, 61);
            etDesiredTemp.BorderColor = Color.FromArgb(9, 64, 101);
            etDesiredTemp.Cursor = Cursors.IBeam;
            etDesiredTemp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etDesiredTemp.ForeColor = Color.FromArgb(20, 162, 241);
            etDesiredTemp.Gap = 3F;
            etDesiredTemp.Location = new Point(168, 59);
            etDesiredTemp.MaxLength = 4;
            etDesiredTemp.Name = "etDesiredTemp";
            etDesiredTemp.NumberOnly = false;
            etDesiredTemp.Padding = new Padding(2, 2, 6, 2);
            etDesiredTemp.ReadOnly = false;
            etDesiredTemp.Size = new Size(75, 22);
            etDesiredTemp.TabIndex = 16;
            etDesiredTemp.Text = "0";
            etDesiredTemp.TextAlign = ContentAlignment.MiddleRight;
            etDesiredTemp.TextChanged += etRecipeData_TextChanged;
            // 
            // etDesiredPower
            // 
            etDesiredPower.BackColor = Color.FromArgb(13, 49, 61);
            etDesiredPower.BorderColor = Color.FromArgb(9, 64, 101);
            etDesiredPower.Cursor = Cursors.IBeam;
            etDesiredPower.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etDesiredPower.ForeColor = Color.FromArgb(20, 162, 241);
            etDesiredPower.Gap = 3F;
            etDesiredPower.Location = new Point(168, 32);
            etDesiredPower.MaxLength = 4;
            etDesiredPower.Name = "etDesiredPower";
            etDesiredPower.NumberOnly = false;
            etDesiredPower.Padding = new Padding(2, 2, 6, 2);
            etDesiredPower.ReadOnly = false;
            etDesiredPower.Size = new Size(75, 22);
            etDesiredPower.TabIndex = 24;
            etDesiredPower.Text = "0";
            etDesiredPower.TextAlign = ContentAlignment.MiddleRight;
            etDesiredPower.TextChanged += etRecipeData_TextChanged;
            // 
            // etProcessTime
            // 
            etProcessTime.BackColor = Color.FromArgb(13, 49, 61);
            etProcessTime.BorderColor = Color.FromArgb(9, 64, 101);
            etProcessTime.Cursor = Cursors.IBeam;
            etProcessTime.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etProcessTime.ForeColor = Color.FromArgb(20, 162, 241);
            etProcessTime.Gap = 3F;
            etProcessTime.Location = new Point(168, 6);
            etProcessTime.MaxLength = 4;
            etProcessTime.Name = "etProcessTime";
            etProcessTime.NumberOnly = false;
            etProcessTime.Padding = new Padding(2, 2, 6, 2);
            etProcessTime.ReadOnly = false;
            etProcessTime.Size = new Size(75, 22);
            etProcessTime.TabIndex = 15;
            etProcessTime.Text = "0";
            etProcessTime.TextAlign = ContentAlignment.MiddleRight;
            etProcessTime.TextChanged += etRecipeData_TextChanged;
            // 
            // hLabel20
            // 
            hLabel20.Location = new Point(14, 119);
            hLabel20.Name = "hLabel20";
            hLabel20.Size = new Size(143, 13);
            hLabel20.TabIndex = 13;
            hLabel20.Text = "Max Temperature   <<";
            // 
            // hLabel27
            // 
            hLabel27.Location = new Point(14, 92);
            hLabel27.Name = "hLabel27";
            hLabel27.Size = new Size(148, 13);
            hLabel27.TabIndex = 6;
            hLabel27.Text = "Min Temperature   <<";
            // 
            // hLabel28
            // 
            hLabel28.Location = new Point(14, 37);
            hLabel28.Name = "hLabel28";
            hLabel28.Size = new Size(138, 13);
            hLabel28.TabIndex = 5;
            hLabel28.Text = "Desired Power      <<";
            // 
            // hLabel29
            // 
            hLabel29.Location = new Point(14, 65);
            hLabel29.Name = "hLabel29";
            hLabel29.Size = new Size(148, 23);
            hLabel29.TabIndex = 14;
            hLabel29.Text = "Desired Temp       <<";
            // 
            // hLabel30
            // 
            hLabel30.Location = new Point(14, 12);
            hLabel30.Name = "hLabel30";
            hLabel30.Size = new Size(143, 13);
            hLabel30.TabIndex = 4;
            hLabel30.Text = "Process Time       <<";
            // 
            // panelFrequency
            // 
            panelFrequency.AutoScrollbar = false;
            panelFrequency.BackColor = Color.FromArgb(0, 22, 34);
            panelFrequency.BoardWidth = 0;
            panelFrequency.BorderColor = Color.Empty;
            panelFrequency.Controls.Add(etFrequency8);
            panelFrequency.Controls.Add(etFrequency7);
            panelFrequency.Controls.Add(etFrequency6);
            panelFrequency.Controls.Add(etFrequency5);
            panelFrequency.Controls.Add(etFrequency4);
            panelFrequency.Controls.Add(etFrequency3);
            panelFrequency.Controls.Add(hLabel32);
            panelFrequency.Controls.Add(etFrequency2);
            panelFrequency.Controls.Add(hLabel31);
            panelFrequency.Controls.Add(hLabel26);
            panelFrequency.Controls.Add(etFrequency1);
            panelFrequency.Controls.Add(hLabel24);
            panelFrequency.Controls.Add(hLabel22);
            panelFrequency.Controls.Add(hLabel21);
            panelFrequency.Controls.Add(hLabel23);
            panelFrequency.Controls.Add(hLabel25);
            panelFrequency.Cursor = Cursors.Default;
            panelFrequency.ForeColor = Color.FromArgb(132, 225, 255);
            panelFrequency.Gap = 0F;
            panelFrequency.HeaderText = null;
            panelFrequency.Location = new Point(267, 40);
            panelFrequency.Name = "panelFrequency";
            panelFrequency.Size = new Size(254, 234);
            panelFrequency.TabIndex = 5;
            // 
            // etFrequency8
            // 
            etFrequency8.BackColor = Color.FromArgb(13, 49, 61);
            etFrequency8.BorderColor = Color.FromArgb(9, 64, 101);
            etFrequency8.Cursor = Cursors.IBeam;
            etFrequency8.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etFrequency8.ForeColor = Color.FromArgb(20, 162, 241);
            etFrequency8.Gap = 3F;
            etFrequency8.Location = new Point(168, 191);
            etFrequency8.MaxLength = 4;
            etFrequency8.Name = "etFrequency8";
            etFrequency8.NumberOnly = false;
            etFrequency8.Padding = new Padding(2, 2, 6, 2);
            etFrequency8.ReadOnly = true;
            etFrequency8.Size = new Size(75, 22);
            etFrequency8.TabIndex = 18;
            etFrequency8.Text = "0";
            etFrequency8.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency7
            // 
            etFrequency7.BackColor = Color.FromArgb(13, 49, 61);
            etFrequency7.BorderColor = Color.FromArgb(9, 64, 101);
            etFrequency7.Cursor = Cursors.IBeam;
            etFrequency7.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etFrequency7.ForeColor = Color.FromArgb(20, 162, 241);
            etFrequency7.Gap = 3F;
            etFrequency7.Location = new Point(168, 164);
            etFrequency7.MaxLength = 4;
            etFrequency7.Name = "etFrequency7";
            etFrequency7.NumberOnly = false;
            etFrequency7.Padding = new Padding(2, 2, 6, 2);
            etFrequency7.ReadOnly = true;
            etFrequency7.Size = new Size(75, 22);
            etFrequency7.TabIndex = 18;
            etFrequency7.Text = "0";
            etFrequency7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency6
            // 
            etFrequency6.BackColor = Color.FromArgb(13, 49, 61);
            etFrequency6.BorderColor = Color.FromArgb(9, 64, 101);
            etFrequency6.Cursor = Cursors.IBeam;
            etFrequency6.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etFrequency6.ForeColor = Color.FromArgb(20, 162, 241);
            etFrequency6.Gap = 3F;
            etFrequency6.Location = new Point(168, 138);
            etFrequency6.MaxLength = 4;
            etFrequency6.Name = "etFrequency6";
            etFrequency6.NumberOnly = false;
            etFrequency6.Padding = new Padding(2, 2, 6, 2);
            etFrequency6.ReadOnly = true;
            etFrequency6.Size = new Size(75, 22);
            etFrequency6.TabIndex = 18;
            etFrequency6.Text = "0";
            etFrequency6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency5
            // 
            etFrequency5.BackColor = Color.FromArgb(13, 49, 61);
            etFrequency5.BorderColor = Color.FromArgb(9, 64, 101);
            etFrequency5.Cursor = Cursors.IBeam;
            etFrequency5.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etFrequency5.ForeColor = Color.FromArgb(20, 162, 241);
            etFrequency5.Gap = 3F;
            etFrequency5.Location = new Point(168, 113);
            etFrequency5.MaxLength = 4;
            etFrequency5.Name = "etFrequency5";
            etFrequency5.NumberOnly = false;
            etFrequency5.Padding = new Padding(2, 2, 6, 2);
            etFrequency5.ReadOnly = true;
            etFrequency5.Size = new Size(75, 22);
            etFrequency5.TabIndex = 18;
            etFrequency5.Text = "0";
            etFrequency5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency4
            // 
            etFrequency4.BackColor = Color.FromArgb(13, 49, 61);
            etFrequency4.BorderColor = Color.FromArgb(9, 64, 101);
            etFrequency4.Cursor = Cursors.IBeam;
            etFrequency4.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etFrequency4.ForeColor = Color.FromArgb(20, 162, 241);
            etFrequency4.Gap = 3F;
            etFrequency4.Location = new Point(168, 86);
            etFrequency4.MaxLength = 4;
            etFrequency4.Name = "etFrequency4";
            etFrequency4.NumberOnly = false;
            etFrequency4.Padding = new Padding(2, 2, 6, 2);
            etFrequency4.ReadOnly = true;
            etFrequency4.Size = new Size(75, 22);
            etFrequency4.TabIndex = 17;
            etFrequency4.Text = "0";
            etFrequency4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etFrequency3
            // 
            etFrequency3.BackColor = Color.FromArgb(13, 49, 61);
            etFrequency3.BorderColor = Color.FromArgb(9, 64, 101);
            etFrequency3.Cursor = Cursors.IBeam;
            etFrequency3.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etFrequency3.ForeColor = Color.FromArgb(20, 162, 241);
            etFrequency3.Gap = 3F;
            etFrequency3.Location = new Point(168, 59);
            etFrequency3.MaxLength = 4;
            etFrequency3.Name = "etFrequency3";
            etFrequency3.NumberOnly = false;
            etFrequency3.Padding = new Padding(2, 2, 6, 2);
            etFrequency3.ReadOnly = true;
            etFrequency3.Size = new Size(75, 22);
            etFrequency3.TabIndex = 16;
            etFrequency3.Text = "0";
            etFrequency3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel32
            // 
            hLabel32.Location = new Point(14, 196);
            hLabel32.Name = "hLabel32";
            hLabel32.Size = new Size(127, 18);
            hLabel32.TabIndex = 5;
            hLabel32.Text = "Frequency  8     <<";
            // 
            // etFrequency2
            // 
            etFrequency2.BackColor = Color.FromArgb(13, 49, 61);
            etFrequency2.BorderColor = Color.FromArgb(9, 64, 101);
            etFrequency2.Cursor = Cursors.IBeam;
            etFrequency2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etFrequency2.ForeColor = Color.FromArgb(20, 162, 241);
            etFrequency2.Gap = 3F;
            etFrequency2.Location = new Point(168, 32);
            etFrequency2.MaxLength = 4;
            etFrequency2.Name = "etFrequency2";
            etFrequency2.NumberOnly = false;
            etFrequency2.Padding = new Padding(2, 2, 6, 2);
            etFrequency2.ReadOnly = true;
            etFrequency2.Size = new Size(75, 22);
            etFrequency2.TabIndex = 24;
            etFrequency2.Text = "0";
            etFrequency2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel31
            // 
            hLabel31.Location = new Point(14, 169);
            hLabel31.Name = "hLabel31";
            hLabel31.Size = new Size(127, 18);
            hLabel31.TabIndex = 5;
            hLabel31.Text = "Frequency  7     <<";
            // 
            // hLabel26
            // 
            hLabel26.Location = new Point(14, 143);
            hLabel26.Name = "hLabel26";
            hLabel26.Size = new Size(127, 18);
            hLabel26.TabIndex = 5;
            hLabel26.Text = "Frequency  6     <<";
            // 
            // etFrequency1
            // 
            etFrequency1.BackColor = Color.FromArgb(13, 49, 61);
            etFrequency1.BorderColor = Color.FromArgb(9, 64, 101);
            etFrequency1.Cursor = Cursors.IBeam;
            etFrequency1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etFrequency1.ForeColor = Color.FromArgb(20, 162, 241);
            etFrequency1.Gap = 3F;
            etFrequency1.Location = new Point(168, 6);
            etFrequency1.MaxLength = 4;
            etFrequency1.Name = "etFrequency1";
            etFrequency1.NumberOnly = false;
            etFrequency1.Padding = new Padding(2, 2, 6, 2);
            etFrequency1.ReadOnly = true;
            etFrequency1.Size = new Size(75, 22);
            etFrequency1.TabIndex = 15;
            etFrequency1.Text = "0";
            etFrequency1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel24
            // 
            hLabel24.Location = new Point(14, 118);
            hLabel24.Name = "hLabel24";
            hLabel24.Size = new Size(127, 18);
            hLabel24.TabIndex = 5;
            hLabel24.Text = "Frequency  5     <<";
            // 
            // hLabel22
            // 
            hLabel22.Location = new Point(14, 91);
            hLabel22.Name = "hLabel22";
            hLabel22.Size = new Size(127, 18);
            hLabel22.TabIndex = 5;
            hLabel22.Text = "Frequency  4     <<";
            // 
            // hLabel21
            // 
            hLabel21.Location = new Point(14, 64);
            hLabel21.Name = "hLabel21";
            hLabel21.Size = new Size(127, 18);
            hLabel21.TabIndex = 5;
            hLabel21.Text = "Frequency  3     <<";
            // 
            // hLabel23
            // 
            hLabel23.Location = new Point(14, 38);
            hLabel23.Name = "hLabel23";
            hLabel23.Size = new Size(127, 18);
            hLabel23.TabIndex = 5;
            hLabel23.Text = "Frequency  2     <<";
            // 
            // hLabel25
            // 
            hLabel25.Location = new Point(14, 12);
            hLabel25.Name = "hLabel25";
            hLabel25.Size = new Size(124, 17);
            hLabel25.TabIndex = 4;
            hLabel25.Text = "Frequency 1      <<";
            // 
            // panelLiveData
            // 
            panelLiveData.AutoScrollbar = false;
            panelLiveData.BackColor = Color.FromArgb(0, 22, 34);
            panelLiveData.BoardWidth = 0;
            panelLiveData.BorderColor = Color.Empty;
            panelLiveData.Controls.Add(etVarDispFlag);
            panelLiveData.Controls.Add(etVarTC2);
            panelLiveData.Controls.Add(etVarTC1);
            panelLiveData.Controls.Add(etVarBathTemp);
            panelLiveData.Controls.Add(etVarPower2);
            panelLiveData.Controls.Add(etVarPower1);
            panelLiveData.Controls.Add(etVarFrequency2);
            panelLiveData.Controls.Add(etVarTC6);
            panelLiveData.Controls.Add(etVarFrequency1);
            panelLiveData.Controls.Add(etVarChannelNumber);
            panelLiveData.Controls.Add(etVarAmpUnit);
            panelLiveData.Controls.Add(hLabel13);
            panelLiveData.Controls.Add(hLabel18);
            panelLiveData.Controls.Add(hLabel17);
            panelLiveData.Controls.Add(hLabel16);
            panelLiveData.Controls.Add(hLabel15);
            panelLiveData.Controls.Add(hLabel14);
            panelLiveData.Controls.Add(hLabel11);
            panelLiveData.Controls.Add(hLabel6);
            panelLiveData.Controls.Add(hLabel4);
            panelLiveData.Controls.Add(hLabel9);
            panelLiveData.Controls.Add(hLabel2);
            panelLiveData.Cursor = Cursors.Default;
            panelLiveData.ForeColor = Color.FromArgb(132, 225, 255);
            panelLiveData.Gap = 0F;
            panelLiveData.HeaderText = null;
            panelLiveData.Location = new Point(7, 40);
            panelLiveData.Name = "panelLiveData";
            panelLiveData.Size = new Size(254, 328);
            panelLiveData.TabIndex = 5;
            // 
            // etVarDispFlag
            // 
            etVarDispFlag.BackColor = Color.FromArgb(13, 49, 61);
            etVarDispFlag.BorderColor = Color.FromArgb(9, 64, 101);
            etVarDispFlag.Cursor = Cursors.IBeam;
            etVarDispFlag.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarDispFlag.ForeColor = Color.FromArgb(20, 162, 241);
            etVarDispFlag.Gap = 3F;
            etVarDispFlag.Location = new Point(168, 276);
            etVarDispFlag.MaxLength = 4;
            etVarDispFlag.Name = "etVarDispFlag";
            etVarDispFlag.NumberOnly = false;
            etVarDispFlag.Padding = new Padding(2, 2, 6, 2);
            etVarDispFlag.ReadOnly = true;
            etVarDispFlag.Size = new Size(75, 22);
            etVarDispFlag.TabIndex = 25;
            etVarDispFlag.Text = "0";
            etVarDispFlag.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarTC2
            // 
            etVarTC2.BackColor = Color.FromArgb(13, 49, 61);
            etVarTC2.BorderColor = Color.FromArgb(9, 64, 101);
            etVarTC2.Cursor = Cursors.IBeam;
            etVarTC2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarTC2.ForeColor = Color.FromArgb(20, 162, 241);
            etVarTC2.Gap = 3F;
            etVarTC2.Location = new Point(168, 249);
            etVarTC2.MaxLength = 4;
            etVarTC2.Name = "etVarTC2";
            etVarTC2.NumberOnly = false;
            etVarTC2.Padding = new Padding(2, 2, 6, 2);
            etVarTC2.ReadOnly = true;
            etVarTC2.Size = new Size(75, 22);
            etVarTC2.TabIndex = 23;
            etVarTC2.Text = "0";
            etVarTC2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarTC1
            // 
            etVarTC1.BackColor = Color.FromArgb(13, 49, 61);
            etVarTC1.BorderColor = Color.FromArgb(9, 64, 101);
            etVarTC1.Cursor = Cursors.IBeam;
            etVarTC1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarTC1.ForeColor = Color.FromArgb(20, 162, 241);
            etVarTC1.Gap = 3F;
            etVarTC1.Location = new Point(168, 221);
            etVarTC1.MaxLength = 4;
            etVarTC1.Name = "etVarTC1";
            etVarTC1.NumberOnly = false;
            etVarTC1.Padding = new Padding(2, 2, 6, 2);
            etVarTC1.ReadOnly = true;
            etVarTC1.Size = new Size(75, 22);
            etVarTC1.TabIndex = 22;
            etVarTC1.Text = "0";
            etVarTC1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarBathTemp
            // 
            etVarBathTemp.BackColor = Color.FromArgb(13, 49, 61);
            etVarBathTemp.BorderColor = Color.FromArgb(9, 64, 101);
            etVarBathTemp.Cursor = Cursors.IBeam;
            etVarBathTemp.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarBathTemp.ForeColor = Color.FromArgb(20, 162, 241);
            etVarBathTemp.Gap = 3F;
            etVarBathTemp.Location = new Point(168, 194);
            etVarBathTemp.MaxLength = 4;
            etVarBathTemp.Name = "etVarBathTemp";
            etVarBathTemp.NumberOnly = false;
            etVarBathTemp.Padding = new Padding(2, 2, 6, 2);
            etVarBathTemp.ReadOnly = true;
            etVarBathTemp.Size = new Size(75, 22);
            etVarBathTemp.TabIndex = 21;
            etVarBathTemp.Text = "0";
            etVarBathTemp.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarPower2
            // 
            etVarPower2.BackColor = Color.FromArgb(13, 49, 61);
            etVarPower2.BorderColor = Color.FromArgb(9, 64, 101);
            etVarPower2.Cursor = Cursors.IBeam;
            etVarPower2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarPower2.ForeColor = Color.FromArgb(20, 162, 241);
            etVarPower2.Gap = 3F;
            etVarPower2.Location = new Point(168, 167);
            etVarPower2.MaxLength = 4;
            etVarPower2.Name = "etVarPower2";
            etVarPower2.NumberOnly = false;
            etVarPower2.Padding = new Padding(2, 2, 6, 2);
            etVarPower2.ReadOnly = true;
            etVarPower2.Size = new Size(75, 22);
            etVarPower2.TabIndex = 20;
            etVarPower2.Text = "0";
            etVarPower2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarPower1
            // 
            etVarPower1.BackColor = Color.FromArgb(13, 49, 61);
            etVarPower1.BorderColor = Color.FromArgb(9, 64, 101);
            etVarPower1.Cursor = Cursors.IBeam;
            etVarPower1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarPower1.ForeColor = Color.FromArgb(20, 162, 241);
            etVarPower1.Gap = 3F;
            etVarPower1.Location = new Point(168, 140);
            etVarPower1.MaxLength = 4;
            etVarPower1.Name = "etVarPower1";
            etVarPower1.NumberOnly = false;
            etVarPower1.Padding = new Padding(2, 2, 6, 2);
            etVarPower1.ReadOnly = true;
            etVarPower1.Size = new Size(75, 22);
            etVarPower1.TabIndex = 19;
            etVarPower1.Text = "0";
            etVarPower1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarFrequency2
            // 
            etVarFrequency2.BackColor = Color.FromArgb(13, 49, 61);
            etVarFrequency2.BorderColor = Color.FromArgb(9, 64, 101);
            etVarFrequency2.Cursor = Cursors.IBeam;
            etVarFrequency2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarFrequency2.ForeColor = Color.FromArgb(20, 162, 241);
            etVarFrequency2.Gap = 3F;
            etVarFrequency2.Location = new Point(168, 113);
            etVarFrequency2.MaxLength = 4;
            etVarFrequency2.Name = "etVarFrequency2";
            etVarFrequency2.NumberOnly = false;
            etVarFrequency2.Padding = new Padding(2, 2, 6, 2);
            etVarFrequency2.ReadOnly = true;
            etVarFrequency2.Size = new Size(75, 22);
            etVarFrequency2.TabIndex = 18;
            etVarFrequency2.Text = "0";
            etVarFrequency2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarTC6
            // 
            etVarTC6.BackColor = Color.FromArgb(13, 49, 61);
            etVarTC6.BorderColor = Color.FromArgb(9, 64, 101);
            etVarTC6.Cursor = Cursors.IBeam;
            etVarTC6.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarTC6.ForeColor = Color.FromArgb(20, 162, 241);
            etVarTC6.Gap = 3F;
            etVarTC6.Location = new Point(168, 86);
            etVarTC6.MaxLength = 4;
            etVarTC6.Name = "etVarTC6";
            etVarTC6.NumberOnly = false;
            etVarTC6.Padding = new Padding(2, 2, 6, 2);
            etVarTC6.ReadOnly = true;
            etVarTC6.Size = new Size(75, 22);
            etVarTC6.TabIndex = 17;
            etVarTC6.Text = "0";
            etVarTC6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarFrequency1
            // 
            etVarFrequency1.BackColor = Color.FromArgb(13, 49, 61);
            etVarFrequency1.BorderColor = Color.FromArgb(9, 64, 101);
            etVarFrequency1.Cursor = Cursors.IBeam;
            etVarFrequency1.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarFrequency1.ForeColor = Color.FromArgb(20, 162, 241);
            etVarFrequency1.Gap = 3F;
            etVarFrequency1.Location = new Point(168, 59);
            etVarFrequency1.MaxLength = 4;
            etVarFrequency1.Name = "etVarFrequency1";
            etVarFrequency1.NumberOnly = false;
            etVarFrequency1.Padding = new Padding(2, 2, 6, 2);
            etVarFrequency1.ReadOnly = true;
            etVarFrequency1.Size = new Size(75, 22);
            etVarFrequency1.TabIndex = 16;
            etVarFrequency1.Text = "0";
            etVarFrequency1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarChannelNumber
            // 
            etVarChannelNumber.BackColor = Color.FromArgb(13, 49, 61);
            etVarChannelNumber.BorderColor = Color.FromArgb(9, 64, 101);
            etVarChannelNumber.Cursor = Cursors.IBeam;
            etVarChannelNumber.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarChannelNumber.ForeColor = Color.FromArgb(20, 162, 241);
            etVarChannelNumber.Gap = 3F;
            etVarChannelNumber.Location = new Point(168, 32);
            etVarChannelNumber.MaxLength = 4;
            etVarChannelNumber.Name = "etVarChannelNumber";
            etVarChannelNumber.NumberOnly = false;
            etVarChannelNumber.Padding = new Padding(2, 2, 6, 2);
            etVarChannelNumber.ReadOnly = true;
            etVarChannelNumber.Size = new Size(75, 22);
            etVarChannelNumber.TabIndex = 24;
            etVarChannelNumber.Text = "0";
            etVarChannelNumber.TextAlign = ContentAlignment.MiddleRight;
            // 
            // etVarAmpUnit
            // 
            etVarAmpUnit.BackColor = Color.FromArgb(13, 49, 61);
            etVarAmpUnit.BorderColor = Color.FromArgb(9, 64, 101);
            etVarAmpUnit.Cursor = Cursors.IBeam;
            etVarAmpUnit.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            etVarAmpUnit.ForeColor = Color.FromArgb(20, 162, 241);
            etVarAmpUnit.Gap = 3F;
            etVarAmpUnit.Location = new Point(168, 6);
            etVarAmpUnit.MaxLength = 4;
            etVarAmpUnit.Name = "etVarAmpUnit";
            etVarAmpUnit.NumberOnly = false;
            etVarAmpUnit.Padding = new Padding(2, 2, 6, 2);
            etVarAmpUnit.ReadOnly = true;
            etVarAmpUnit.Size = new Size(75, 22);
            etVarAmpUnit.TabIndex = 15;
            etVarAmpUnit.Text = "0";
            etVarAmpUnit.TextAlign = ContentAlignment.MiddleRight;
            // 
            // hLabel13
            // 
            hLabel13.Location = new Point(14, 119);
            hLabel13.Name = "hLabel13";
            hLabel13.Size = new Size(138, 16);
            hLabel13.TabIndex = 13;
            hLabel13.Text = "Frequency 2         <<";
            // 
            // hLabel18
            // 
            hLabel18.Location = new Point(14, 282);
            hLabel18.Name = "hLabel18";
            hLabel18.Size = new Size(138, 16);
            hLabel18.TabIndex = 12;
            hLabel18.Text = "Display Flag         <<";
            // 
            // hLabel17
            // 
            hLabel17.AutoSize = true;
            hLabel17.Location = new Point(14, 255);
            hLabel17.Name = "hLabel17";
            hLabel17.Size = new Size(140, 16);
            hLabel17.TabIndex = 11;
            hLabel17.Text = "TC2                       <<";
            // 
            // hLabel16
            // 
            hLabel16.AutoSize = true;
            hLabel16.Location = new Point(14, 227);
            hLabel16.Name = "hLabel16";
            hLabel16.Size = new Size(140, 16);
            hLabel16.TabIndex = 10;
            hLabel16.Text = "TC1                       <<";
            // 
            // hLabel15
            // 
            hLabel15.Location = new Point(14, 200);
            hLabel15.Name = "hLabel15";
            hLabel15.Size = new Size(142, 16);
            hLabel15.TabIndex = 9;
            hLabel15.Text = "Bath Temperature <<";
            // 
            // hLabel14
            // 
            hLabel14.Location = new Point(14, 174);
            hLabel14.Name = "hLabel14";
            hLabel14.Size = new Size(140, 16);
            hLabel14.TabIndex = 8;
            hLabel14.Text = "Power2                 <<";
            // 
            // hLabel11
            // 
            hLabel11.Location = new Point(14, 146);
            hLabel11.Name = "hLabel11";
            hLabel11.Size = new Size(140, 16);
            hLabel11.TabIndex = 7;
            hLabel11.Text = "Power1                 <<";
            // 
            // hLabel6
            // 
            hLabel6.Location = new Point(14, 92);
            hLabel6.Name = "hLabel6";
            hLabel6.Size = new Size(136, 16);
            hLabel6.TabIndex = 6;
            hLabel6.Text = "TC6                      <<";
            // 
            // hLabel4
            // 
            hLabel4.Location = new Point(14, 38);
            hLabel4.Name = "hLabel4";
            hLabel4.Size = new Size(142, 16);
            hLabel4.TabIndex = 5;
            hLabel4.Text = "Channel number   <<";
            // 
            // hLabel9
            // 
            hLabel9.Location = new Point(14, 65);
            hLabel9.Name = "hLabel9";
            hLabel9.Size = new Size(138, 16);
            hLabel9.TabIndex = 14;
            hLabel9.Text = "Frequency 1         <<";
            // 
            // hLabel2
            // 
            hLabel2.Location = new Point(14, 12);
            hLabel2.Name = "hLabel2";
            hLabel2.Size = new Size(138, 16);
            hLabel2.TabIndex = 4;
            hLabel2.Text = "Amplifier Unit#     <<";
            // 
            // btnGoforwardVariable
            // 
            btnGoforwardVariable.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnGoforwardVariable.Cursor = Cursors.Hand;
            btnGoforwardVariable.Image = Properties.Resources.forward;
            btnGoforwardVariable.Location = new Point(1034, 11);
            btnGoforwardVariable.Margin = new Padding(0);
            btnGoforwardVariable.Name = "btnGoforwardVariable";
            btnGoforwardVariable.Size = new Size(25, 25);
            btnGoforwardVariable.TabIndex = 1;
            btnGoforwardVariable.ToolTipText = null;
            btnGoforwardVariable.UseVisualStyleBackColor = true;
            btnGoforwardVariable.Click += btnGoforwardVariable_Click;
            // 
            // btnGobackVariable
            // 
            btnGobackVariable.Cursor = Cursors.Hand;
            btnGobackVariable.Image = Properties.Resources.backward;
            btnGobackVariable.Location = new Point(9, 11);
            btnGobackVariable.Margin = new Padding(0);
            btnGobackVariable.Name = "btnGobackVariable";
            btnGobackVariable.Size = new Size(25, 25);
            btnGobackVariable.TabIndex = 1;
            btnGobackVariable.ToolTipText = null;
            btnGobackVariable.UseVisualStyleBackColor = true;
            btnGobackVariable.Click += btnGobackVariable_Click;
            // 
            // lblVariableHeader
            // 
            lblVariableHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblVariableHeader.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblVariableHeader.Location = new Point(44, 12);
            lblVariableHeader.Name = "lblVariableHeader";
            lblVariableHeader.Size = new Size(979, 20);
            lblVariableHeader.TabIndex = 4;
            lblVariableHeader.Text = "LIVE DATA";
            lblVariableHeader.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelFunctions
            // 
            panelFunctions.AutoScrollbar = false;
            panelFunctions.BackColor = Color.FromArgb(0, 22, 34);
            panelFunctions.BoardWidth = 2;
            panelFunctions.BorderColor = Color.FromArgb(37, 87, 103);
            panelFunctions.Controls.Add(panelSimpleFunctions);
            panelFunctions.Controls.Add(rdoFuncSimple);
            panelFunctions.Controls.Add(rdoFuncHsms);
            panelFunctions.Controls.Add(rdoFuncSecsSerial);
            panelFunctions.Controls.Add(panelSecsFunctions);
            panelFunctions.Cursor = Cursors.Default;
            panelFunctions.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            panelFunctions.ForeColor = Color.FromArgb(132, 225, 255);
            panelFunctions.Gap = 5F;
            panelFunctions.HeaderText = "FUNCTIONS";
            panelFunctions.Location = new Point(806, 388);
            panelFunctions.Name = "panelFunctions";
            panelFunctions.Size = new Size(845, 362);
            panelFunctions.TabIndex = 1;
            panelFunctions.Visible = false;
            // 
            // panelSimpleFunctions
            // 
            panelSimpleFunctions.AutoScrollbar = false;
            panelSimpleFunctions.BoardWidth = 1;
            panelSimpleFunctions.BorderColor = Color.FromArgb(37, 87, 103);
            panelSimpleFunctions.Controls.Add(btnCancelProcess);
            panelSimpleFunctions.Controls.Add(btnStopProcess);
            panelSimpleFunctions.Controls.Add(btnStartProcess);
            panelSimpleFunctions.Controls.Add(btnDownloadRecipe);
            panelSimpleFunctions.Controls.Add(btnUpdateRecipe);
            panelSimpleFunctions.Controls.Add(btnQuery);
            panelSimpleFunctions.Controls.Add(btnStopLogging);
            panelSimpleFunctions.Controls.Add(btnStartLogging);
            panelSimpleFunctions.Controls.Add(btnSendPing);
            panelSimpleFunctions.Cursor = Cursors.Default;
            panelSimpleFunctions.Gap = 0F;
            panelSimpleFunctions.HeaderText = null;
            panelSimpleFunctions.Location = new Point(526, 48);
            panelSimpleFunctions.Name = "panelSimpleFunctions";
            panelSimpleFunctions.Size = new Size(246, 304);
            panelSimpleFunctions.TabIndex = 4;
            // 
            // btnCancelProcess
            // 
            btnCancelProcess.BackColor = Color.FromArgb(4, 38, 52);
            btnCancelProcess.BorderColor = Color.FromArgb(1, 82, 110);
            btnCancelProcess.Cursor = Cursors.Hand;
            btnCancelProcess.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancelProcess.ForeColor = Color.FromArgb(132, 225, 255);
            btnCancelProcess.Gap = 3F;
            btnCancelProcess.Location = new Point(7, 242);
            btnCancelProcess.Name = "btnCancelProcess";
            btnCancelProcess.Padding = new Padding(3);
            btnCancelProcess.Size = new Size(232, 23);
            btnCancelProcess.TabIndex = 2;
            btnCancelProcess.Tag = "8";
            btnCancelProcess.Text = "Cancel Process S1";
            btnCancelProcess.ToolTipText = "Connect";
            btnCancelProcess.UseVisualStyleBackColor = false;
            btnCancelProcess.Click += SimpleSerialSendFunction_Click;
            // 
            // btnStopProcess
            // 
            btnStopProcess.BackColor = Color.FromArgb(4, 38, 52);
            btnStopProcess.BorderColor = Color.FromArgb(1, 82, 110);
            btnStopProcess.Cursor = Cursors.Hand;
            btnStopProcess.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnStopProcess.ForeColor = Color.FromArgb(132, 225, 255);
            btnStopProcess.Gap = 3F;
            btnStopProcess.Location = new Point(7, 213);
            btnStopProcess.Name = "btnStopProcess";
            btnStopProcess.Padding = new Padding(3);
            btnStopProcess.Size = new Size(232, 23);
            btnStopProcess.TabIndex = 2;
            btnStopProcess.Tag = "7";
            btnStopProcess.Text = "Stop Process o1";
            btnStopProcess.ToolTipText = "Connect";
            btnStopProcess.UseVisualStyleBackColor = false;
            btnStopProcess.Click += SimpleSerialSendFunction_Click;
            // 
            // btnStartProcess
            // 
            btnStartProcess.BackColor = Color.FromArgb(4, 38, 52);
            btnStartProcess.BorderColor = Color.FromArgb(1, 82, 110);
            btnStartProcess.Cursor = Cursors.Hand;
            btnStartProcess.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnStartProcess.ForeColor = Color.FromArgb(132, 225, 255);
            btnStartProcess.Gap = 3F;
            btnStartProcess.Location = new Point(7, 185);
            btnStartProcess.Name = "btnStartProcess";
            btnStartProcess.Padding = new Padding(3);
            btnStartProcess.Size = new Size(232, 23);
            btnStartProcess.TabIndex = 2;
            btnStartProcess.Tag = "6";
            btnStartProcess.Text = "Start Process O1";
            btnStartProcess.ToolTipText = "Connect";
            btnStartProcess.UseVisualStyleBackColor = false;
            btnStartProcess.Click += SimpleSerialSendFunction_Click;
            // 
            // btnDownloadRecipe
            // 
            btnDownloadRecipe.BackColor = Color.FromArgb(4, 38, 52);
            btnDownloadRecipe.BorderColor = Color.FromArgb(1, 82, 110);
            btnDownloadRecipe.Cursor = Cursors.Hand;
            btnDownloadRecipe.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnDownloadRecipe.ForeColor = Color.FromArgb(132, 225, 255);
            btnDownloadRecipe.Gap = 3F;
            btnDownloadRecipe.Location = new Point(7, 156);
            btnDownloadRecipe.Name = "btnDownloadRecipe";
            btnDownloadRecipe.Padding = new Padding(3);
            btnDownloadRecipe.Size = new Size(232, 23);
            btnDownloadRecipe.TabIndex = 2;
            btnDownloadRecipe.Tag = "5";
            btnDownloadRecipe.Text = "Download Recipe To Amplifier D1";
            btnDownloadRecipe.ToolTipText = "Connect";
            btnDownloadRecipe.UseVisualStyleBackColor = false;
            btnDownloadRecipe.Click += SimpleSerialSendFunction_Click;
            // 
            // btnUpdateRecipe
            // 
            btnUpdateRecipe.BackColor = Color.FromArgb(4, 38, 52);
            btnUpdateRecipe.BorderColor = Color.FromArgb(1, 82, 110);
            btnUpdateRecipe.Cursor = Cursors.Hand;
            btnUpdateRecipe.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnUpdateRecipe.ForeColor = Color.FromArgb(132, 225, 255);
            btnUpdateRecipe.Gap = 3F;
            btnUpdateRecipe.Location = new Point(7, 127);
            btnUpdateRecipe.Name = "btnUpdateRecipe";
            btnUpdateRecipe.Padding = new Padding(3);
            btnUpdateRecipe.Size = new Size(232, 23);
            btnUpdateRecipe.TabIndex = 2;
            btnUpdateRecipe.Tag = "4";
            btnUpdateRecipe.Text = "Update Recipe To BratetecPI U1";
            btnUpdateRecipe.ToolTipText = "Connect";
            btnUpdateRecipe.UseVisualStyleBackColor = false;
            btnUpdateRecipe.Click += SimpleSerialSendFunction_Click;
            // 
            // btnQuery
            // 
            btnQuery.BackColor = Color.FromArgb(4, 38, 52);
            btnQuery.BorderColor = Color.FromArgb(1, 82, 110);
            btnQuery.Cursor = Cursors.Hand;
            btnQuery.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnQuery.ForeColor = Color.FromArgb(132, 225, 255);
            btnQuery.Gap = 3F;
            btnQuery.Location = new Point(7, 98);
            btnQuery.Name = "btnQuery";
            btnQuery.Padding = new Padding(3);
            btnQuery.Size = new Size(232, 23);
            btnQuery.TabIndex = 2;
            btnQuery.Tag = "3";
            btnQuery.Text = "Query";
            btnQuery.ToolTipText = "Connect";
            btnQuery.UseVisualStyleBackColor = false;
            btnQuery.Click += SimpleSerialSendFunction_Click;
            // 
            // btnStopLogging
            // 
            btnStopLogging.BackColor = Color.FromArgb(4, 38, 52);
            btnStopLogging.BorderColor = Color.FromArgb(1, 82, 110);
            btnStopLogging.Cursor = Cursors.Hand;
            btnStopLogging.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnStopLogging.ForeColor = Color.FromArgb(132, 225, 255);
            btnStopLogging.Gap = 3F;
            btnStopLogging.Location = new Point(7, 69);
            btnStopLogging.Name = "btnStopLogging";
            btnStopLogging.Padding = new Padding(3);
            btnStopLogging.Size = new Size(232, 23);
            btnStopLogging.TabIndex = 2;
            btnStopLogging.Tag = "2";
            btnStopLogging.Text = "Stop Logging";
            btnStopLogging.ToolTipText = "Connect";
            btnStopLogging.UseVisualStyleBackColor = false;
            btnStopLogging.Click += SimpleSerialSendFunction_Click;
            // 
            // btnStartLogging
            // 
            btnStartLogging.BackColor = Color.FromArgb(4, 38, 52);
            btnStartLogging.BorderColor = Color.FromArgb(1, 82, 110);
            btnStartLogging.Cursor = Cursors.Hand;
            btnStartLogging.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnStartLogging.ForeColor = Color.FromArgb(132, 225, 255);
            btnStartLogging.Gap = 3F;
            btnStartLogging.Location = new Point(7, 40);
            btnStartLogging.Name = "btnStartLogging";
            btnStartLogging.Padding = new Padding(3);
            btnStartLogging.Size = new Size(232, 23);
            btnStartLogging.TabIndex = 2;
            btnStartLogging.Tag = "1";
            btnStartLogging.Text = "Start Logging";
            btnStartLogging.ToolTipText = "Connect";
            btnStartLogging.UseVisualStyleBackColor = false;
            btnStartLogging.Click += SimpleSerialSendFunction_Click;
            // 
            // btnSendPing
            // 
            btnSendPing.BackColor = Color.FromArgb(4, 38, 52);
            btnSendPing.BorderColor = Color.FromArgb(1, 82, 110);
            btnSendPing.Cursor = Cursors.Hand;
            btnSendPing.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSendPing.ForeColor = Color.FromArgb(132, 225, 255);
            btnSendPing.Gap = 3F;
            btnSendPing.Location = new Point(7, 11);
            btnSendPing.Name = "btnSendPing";
            btnSendPing.Padding = new Padding(3);
            btnSendPing.Size = new Size(232, 23);
            btnSendPing.TabIndex = 2;
            btnSendPing.Tag = "0";
            btnSendPing.Text = "PING";
            btnSendPing.ToolTipText = "Connect";
            btnSendPing.UseVisualStyleBackColor = false;
            btnSendPing.Click += SimpleSerialSendFunction_Click;
            // 
            // rdoFuncSimple
            // 
            rdoFuncSimple.BackColor = Color.FromArgb(4, 38, 52);
            rdoFuncSimple.BorderColor = Color.FromArgb(1, 103, 137);
            rdoFuncSimple.CheckColor = Color.FromArgb(62, 209, 255);
            rdoFuncSimple.Checked = true;
            rdoFuncSimple.CheckTextColor = Color.FromArgb(2, 46, 61);
            rdoFuncSimple.Cursor = Cursors.Hand;
            rdoFuncSimple.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rdoFuncSimple.ForeColor = Color.FromArgb(132, 225, 255);
            rdoFuncSimple.Gap = 3F;
            rdoFuncSimple.Location = new Point(167, 19);
            rdoFuncSimple.Name = "rdoFuncSimple";
            rdoFuncSimple.Size = new Size(86, 23);
            rdoFuncSimple.TabIndex = 3;
            rdoFuncSimple.Text = "SIMPLE";
            rdoFuncSimple.ToolTipText = null;
            rdoFuncSimple.UnCheckColor = Color.FromArgb(4, 38, 52);
            rdoFuncSimple.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            rdoFuncSimple.UseVisualStyleBackColor = false;
            rdoFuncSimple.OnChangeCheckStatus += FuncutionTab_Chnaged;
            // 
            // rdoFuncHsms
            // 
            rdoFuncHsms.BackColor = Color.FromArgb(4, 38, 52);
            rdoFuncHsms.BorderColor = Color.FromArgb(1, 103, 137);
            rdoFuncHsms.CheckColor = Color.FromArgb(62, 209, 255);
            rdoFuncHsms.Checked = false;
            rdoFuncHsms.CheckTextColor = Color.FromArgb(2, 46, 61);
            rdoFuncHsms.Cursor = Cursors.Hand;
            rdoFuncHsms.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rdoFuncHsms.ForeColor = Color.FromArgb(132, 225, 255);
            rdoFuncHsms.Gap = 3F;
            rdoFuncHsms.Location = new Point(6, 19);
            rdoFuncHsms.Name = "rdoFuncHsms";
            rdoFuncHsms.Size = new Size(79, 23);
            rdoFuncHsms.TabIndex = 3;
            rdoFuncHsms.Text = "HSMS";
            rdoFuncHsms.ToolTipText = null;
            rdoFuncHsms.UnCheckColor = Color.FromArgb(4, 38, 52);
            rdoFuncHsms.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            rdoFuncHsms.UseVisualStyleBackColor = true;
            rdoFuncHsms.OnChangeCheckStatus += FuncutionTab_Chnaged;
            // 
            // rdoFuncSecsSerial
            // 
            rdoFuncSecsSerial.BackColor = Color.FromArgb(4, 38, 52);
            rdoFuncSecsSerial.BorderColor = Color.FromArgb(1, 103, 137);
            rdoFuncSecsSerial.CheckColor = Color.FromArgb(62, 209, 255);
            rdoFuncSecsSerial.Checked = false;
            rdoFuncSecsSerial.CheckTextColor = Color.FromArgb(2, 46, 61);
            rdoFuncSecsSerial.Cursor = Cursors.Hand;
            rdoFuncSecsSerial.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rdoFuncSecsSerial.ForeColor = Color.FromArgb(132, 225, 255);
            rdoFuncSecsSerial.Gap = 3F;
            rdoFuncSecsSerial.Location = new Point(87, 19);
            rdoFuncSecsSerial.Name = "rdoFuncSecsSerial";
            rdoFuncSecsSerial.Size = new Size(79, 23);
            rdoFuncSecsSerial.TabIndex = 3;
            rdoFuncSecsSerial.Text = "SECS";
            rdoFuncSecsSerial.ToolTipText = null;
            rdoFuncSecsSerial.UnCheckColor = Color.FromArgb(4, 38, 52);
            rdoFuncSecsSerial.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            rdoFuncSecsSerial.UseVisualStyleBackColor = false;
            rdoFuncSecsSerial.OnChangeCheckStatus += FuncutionTab_Chnaged;
            // 
            // panelSecsFunctions
            // 
            panelSecsFunctions.AutoScrollbar = false;
            panelSecsFunctions.BoardWidth = 0;
            panelSecsFunctions.BorderColor = Color.Empty;
            panelSecsFunctions.Controls.Add(panelManualFilter);
            panelSecsFunctions.Controls.Add(panelManualSend);
            panelSecsFunctions.Controls.Add(rdoManualFilter);
            panelSecsFunctions.Controls.Add(rdoManualSend);
            panelSecsFunctions.Cursor = Cursors.Default;
            panelSecsFunctions.Gap = 0F;
            panelSecsFunctions.HeaderText = null;
            panelSecsFunctions.Location = new Point(6, 48);
            panelSecsFunctions.Name = "panelSecsFunctions";
            panelSecsFunctions.Size = new Size(514, 349);
            panelSecsFunctions.TabIndex = 0;
            // 
            // panelManualFilter
            // 
            panelManualFilter.AutoScrollbar = false;
            panelManualFilter.BoardWidth = 1;
            panelManualFilter.BorderColor = Color.FromArgb(37, 87, 103);
            panelManualFilter.Controls.Add(chkFilterS7F6);
            panelManualFilter.Controls.Add(chkFilterS7F4);
            panelManualFilter.Controls.Add(chkFilterS7F2);
            panelManualFilter.Controls.Add(chkFilterS2F22);
            panelManualFilter.Controls.Add(chkFilterS2F20);
            panelManualFilter.Controls.Add(chkFilterS1F6);
            panelManualFilter.Controls.Add(chkFilterS1F2);
            panelManualFilter.Controls.Add(chkFilterS7F5);
            panelManualFilter.Controls.Add(chkFilterS7F3);
            panelManualFilter.Controls.Add(chkFilterS7F1);
            panelManualFilter.Controls.Add(chkFilterS2F21);
            panelManualFilter.Controls.Add(chkFilterS2F19);
            panelManualFilter.Controls.Add(chkFilterS1F5);
            panelManualFilter.Controls.Add(chkFilterAll);
            panelManualFilter.Controls.Add(chkFilterS1F1);
            panelManualFilter.Controls.Add(hLabel46);
            panelManualFilter.Controls.Add(hLabel38);
            panelManualFilter.Cursor = Cursors.Default;
            panelManualFilter.ForeColor = Color.FromArgb(132, 225, 255);
            panelManualFilter.Gap = 0F;
            panelManualFilter.HeaderText = null;
            panelManualFilter.Location = new Point(260, 30);
            panelManualFilter.Name = "panelManualFilter";
            panelManualFilter.Size = new Size(246, 274);
            panelManualFilter.TabIndex = 4;
            // 
            // chkFilterS7F6
            // 
            chkFilterS7F6.BackColor = Color.DimGray;
            chkFilterS7F6.BorderColor = Color.Gray;
            chkFilterS7F6.CheckColor = Color.Green;
            chkFilterS7F6.Checked = false;
            chkFilterS7F6.CheckTextColor = Color.White;
            chkFilterS7F6.Cursor = Cursors.Hand;
            chkFilterS7F6.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS7F6.ForeColor = Color.WhiteSmoke;
            chkFilterS7F6.Gap = 3F;
            chkFilterS7F6.Location = new Point(129, 235);
            chkFilterS7F6.Name = "chkFilterS7F6";
            chkFilterS7F6.Size = new Size(114, 23);
            chkFilterS7F6.TabIndex = 3;
            chkFilterS7F6.Text = "S7F6";
            chkFilterS7F6.ToolTipText = null;
            chkFilterS7F6.UnCheckColor = Color.DimGray;
            chkFilterS7F6.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS7F6.UseVisualStyleBackColor = false;
            chkFilterS7F6.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS7F4
            // 
            chkFilterS7F4.BackColor = Color.DimGray;
            chkFilterS7F4.BorderColor = Color.Gray;
            chkFilterS7F4.CheckColor = Color.Green;
            chkFilterS7F4.Checked = false;
            chkFilterS7F4.CheckTextColor = Color.White;
            chkFilterS7F4.Cursor = Cursors.Hand;
            chkFilterS7F4.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS7F4.ForeColor = Color.WhiteSmoke;
            chkFilterS7F4.Gap = 3F;
            chkFilterS7F4.Location = new Point(129, 206);
            chkFilterS7F4.Name = "chkFilterS7F4";
            chkFilterS7F4.Size = new Size(114, 23);
            chkFilterS7F4.TabIndex = 3;
            chkFilterS7F4.Text = "S7F4";
            chkFilterS7F4.ToolTipText = null;
            chkFilterS7F4.UnCheckColor = Color.DimGray;
            chkFilterS7F4.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS7F4.UseVisualStyleBackColor = false;
            chkFilterS7F4.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS7F2
            // 
            chkFilterS7F2.BackColor = Color.DimGray;
            chkFilterS7F2.BorderColor = Color.Gray;
            chkFilterS7F2.CheckColor = Color.Green;
            chkFilterS7F2.Checked = false;
            chkFilterS7F2.CheckTextColor = Color.White;
            chkFilterS7F2.Cursor = Cursors.Hand;
            chkFilterS7F2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS7F2.ForeColor = Color.WhiteSmoke;
            chkFilterS7F2.Gap = 3F;
            chkFilterS7F2.Location = new Point(129, 177);
            chkFilterS7F2.Name = "chkFilterS7F2";
            chkFilterS7F2.Size = new Size(114, 23);
            chkFilterS7F2.TabIndex = 3;
            chkFilterS7F2.Text = "S7F2";
            chkFilterS7F2.ToolTipText = null;
            chkFilterS7F2.UnCheckColor = Color.DimGray;
            chkFilterS7F2.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS7F2.UseVisualStyleBackColor = false;
            chkFilterS7F2.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS2F22
            // 
            chkFilterS2F22.BackColor = Color.DimGray;
            chkFilterS2F22.BorderColor = Color.Gray;
            chkFilterS2F22.CheckColor = Color.Green;
            chkFilterS2F22.Checked = false;
            chkFilterS2F22.CheckTextColor = Color.White;
            chkFilterS2F22.Cursor = Cursors.Hand;
            chkFilterS2F22.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS2F22.ForeColor = Color.WhiteSmoke;
            chkFilterS2F22.Gap = 3F;
            chkFilterS2F22.Location = new Point(129, 148);
            chkFilterS2F22.Name = "chkFilterS2F22";
            chkFilterS2F22.Size = new Size(114, 23);
            chkFilterS2F22.TabIndex = 3;
            chkFilterS2F22.Text = "S2F22";
            chkFilterS2F22.ToolTipText = null;
            chkFilterS2F22.UnCheckColor = Color.DimGray;
            chkFilterS2F22.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS2F22.UseVisualStyleBackColor = false;
            chkFilterS2F22.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS2F20
            // 
            chkFilterS2F20.BackColor = Color.DimGray;
            chkFilterS2F20.BorderColor = Color.Gray;
            chkFilterS2F20.CheckColor = Color.Green;
            chkFilterS2F20.Checked = false;
            chkFilterS2F20.CheckTextColor = Color.White;
            chkFilterS2F20.Cursor = Cursors.Hand;
            chkFilterS2F20.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS2F20.ForeColor = Color.WhiteSmoke;
            chkFilterS2F20.Gap = 3F;
            chkFilterS2F20.Location = new Point(129, 119);
            chkFilterS2F20.Name = "chkFilterS2F20";
            chkFilterS2F20.Size = new Size(114, 23);
            chkFilterS2F20.TabIndex = 3;
            chkFilterS2F20.Text = "S2F20";
            chkFilterS2F20.ToolTipText = null;
            chkFilterS2F20.UnCheckColor = Color.DimGray;
            chkFilterS2F20.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS2F20.UseVisualStyleBackColor = false;
            chkFilterS2F20.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS1F6
            // 
            chkFilterS1F6.BackColor = Color.DimGray;
            chkFilterS1F6.BorderColor = Color.Gray;
            chkFilterS1F6.CheckColor = Color.Green;
            chkFilterS1F6.Checked = false;
            chkFilterS1F6.CheckTextColor = Color.White;
            chkFilterS1F6.Cursor = Cursors.Hand;
            chkFilterS1F6.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS1F6.ForeColor = Color.WhiteSmoke;
            chkFilterS1F6.Gap = 3F;
            chkFilterS1F6.Location = new Point(129, 90);
            chkFilterS1F6.Name = "chkFilterS1F6";
            chkFilterS1F6.Size = new Size(114, 23);
            chkFilterS1F6.TabIndex = 3;
            chkFilterS1F6.Text = "S1F6";
            chkFilterS1F6.ToolTipText = null;
            chkFilterS1F6.UnCheckColor = Color.DimGray;
            chkFilterS1F6.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS1F6.UseVisualStyleBackColor = false;
            chkFilterS1F6.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS1F2
            // 
            chkFilterS1F2.BackColor = Color.DimGray;
            chkFilterS1F2.BorderColor = Color.Gray;
            chkFilterS1F2.CheckColor = Color.Green;
            chkFilterS1F2.Checked = false;
            chkFilterS1F2.CheckTextColor = Color.White;
            chkFilterS1F2.Cursor = Cursors.Hand;
            chkFilterS1F2.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS1F2.ForeColor = Color.WhiteSmoke;
            chkFilterS1F2.Gap = 3F;
            chkFilterS1F2.Location = new Point(129, 61);
            chkFilterS1F2.Name = "chkFilterS1F2";
            chkFilterS1F2.Size = new Size(114, 23);
            chkFilterS1F2.TabIndex = 3;
            chkFilterS1F2.Text = "S1F2";
            chkFilterS1F2.ToolTipText = null;
            chkFilterS1F2.UnCheckColor = Color.DimGray;
            chkFilterS1F2.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS1F2.UseVisualStyleBackColor = false;
            chkFilterS1F2.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS7F5
            // 
            chkFilterS7F5.BackColor = Color.DimGray;
            chkFilterS7F5.BorderColor = Color.Gray;
            chkFilterS7F5.CheckColor = Color.Green;
            chkFilterS7F5.Checked = false;
            chkFilterS7F5.CheckTextColor = Color.White;
            chkFilterS7F5.Cursor = Cursors.Hand;
            chkFilterS7F5.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS7F5.ForeColor = Color.WhiteSmoke;
            chkFilterS7F5.Gap = 3F;
            chkFilterS7F5.Location = new Point(9, 236);
            chkFilterS7F5.Name = "chkFilterS7F5";
            chkFilterS7F5.Size = new Size(114, 23);
            chkFilterS7F5.TabIndex = 3;
            chkFilterS7F5.Text = "S7F5 W";
            chkFilterS7F5.ToolTipText = null;
            chkFilterS7F5.UnCheckColor = Color.DimGray;
            chkFilterS7F5.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS7F5.UseVisualStyleBackColor = false;
            chkFilterS7F5.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS7F3
            // 
            chkFilterS7F3.BackColor = Color.DimGray;
            chkFilterS7F3.BorderColor = Color.Gray;
            chkFilterS7F3.CheckColor = Color.Green;
            chkFilterS7F3.Checked = false;
            chkFilterS7F3.CheckTextColor = Color.White;
            chkFilterS7F3.Cursor = Cursors.Hand;
            chkFilterS7F3.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS7F3.ForeColor = Color.WhiteSmoke;
            chkFilterS7F3.Gap = 3F;
            chkFilterS7F3.Location = new Point(9, 207);
            chkFilterS7F3.Name = "chkFilterS7F3";
            chkFilterS7F3.Size = new Size(114, 23);
            chkFilterS7F3.TabIndex = 3;
            chkFilterS7F3.Text = "S7F3 W";
            chkFilterS7F3.ToolTipText = null;
            chkFilterS7F3.UnCheckColor = Color.DimGray;
            chkFilterS7F3.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS7F3.UseVisualStyleBackColor = false;
            chkFilterS7F3.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS7F1
            // 
            chkFilterS7F1.BackColor = Color.DimGray;
            chkFilterS7F1.BorderColor = Color.Gray;
            chkFilterS7F1.CheckColor = Color.Green;
            chkFilterS7F1.Checked = false;
            chkFilterS7F1.CheckTextColor = Color.White;
            chkFilterS7F1.Cursor = Cursors.Hand;
            chkFilterS7F1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS7F1.ForeColor = Color.WhiteSmoke;
            chkFilterS7F1.Gap = 3F;
            chkFilterS7F1.Location = new Point(9, 178);
            chkFilterS7F1.Name = "chkFilterS7F1";
            chkFilterS7F1.Size = new Size(114, 23);
            chkFilterS7F1.TabIndex = 3;
            chkFilterS7F1.Text = "S7F1 W";
            chkFilterS7F1.ToolTipText = null;
            chkFilterS7F1.UnCheckColor = Color.DimGray;
            chkFilterS7F1.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS7F1.UseVisualStyleBackColor = false;
            chkFilterS7F1.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS2F21
            // 
            chkFilterS2F21.BackColor = Color.DimGray;
            chkFilterS2F21.BorderColor = Color.Gray;
            chkFilterS2F21.CheckColor = Color.Green;
            chkFilterS2F21.Checked = false;
            chkFilterS2F21.CheckTextColor = Color.White;
            chkFilterS2F21.Cursor = Cursors.Hand;
            chkFilterS2F21.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS2F21.ForeColor = Color.WhiteSmoke;
            chkFilterS2F21.Gap = 3F;
            chkFilterS2F21.Location = new Point(9, 149);
            chkFilterS2F21.Name = "chkFilterS2F21";
            chkFilterS2F21.Size = new Size(114, 23);
            chkFilterS2F21.TabIndex = 3;
            chkFilterS2F21.Text = "S2F21 W";
            chkFilterS2F21.ToolTipText = null;
            chkFilterS2F21.UnCheckColor = Color.DimGray;
            chkFilterS2F21.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS2F21.UseVisualStyleBackColor = false;
            chkFilterS2F21.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS2F19
            // 
            chkFilterS2F19.BackColor = Color.DimGray;
            chkFilterS2F19.BorderColor = Color.Gray;
            chkFilterS2F19.CheckColor = Color.Green;
            chkFilterS2F19.Checked = false;
            chkFilterS2F19.CheckTextColor = Color.White;
            chkFilterS2F19.Cursor = Cursors.Hand;
            chkFilterS2F19.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS2F19.ForeColor = Color.WhiteSmoke;
            chkFilterS2F19.Gap = 3F;
            chkFilterS2F19.Location = new Point(9, 120);
            chkFilterS2F19.Name = "chkFilterS2F19";
            chkFilterS2F19.Size = new Size(114, 23);
            chkFilterS2F19.TabIndex = 3;
            chkFilterS2F19.Text = "S2F19 W";
            chkFilterS2F19.ToolTipText = null;
            chkFilterS2F19.UnCheckColor = Color.DimGray;
            chkFilterS2F19.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS2F19.UseVisualStyleBackColor = false;
            chkFilterS2F19.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS1F5
            // 
            chkFilterS1F5.BackColor = Color.DimGray;
            chkFilterS1F5.BorderColor = Color.Gray;
            chkFilterS1F5.CheckColor = Color.Green;
            chkFilterS1F5.Checked = false;
            chkFilterS1F5.CheckTextColor = Color.White;
            chkFilterS1F5.Cursor = Cursors.Hand;
            chkFilterS1F5.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS1F5.ForeColor = Color.WhiteSmoke;
            chkFilterS1F5.Gap = 3F;
            chkFilterS1F5.Location = new Point(9, 91);
            chkFilterS1F5.Name = "chkFilterS1F5";
            chkFilterS1F5.Size = new Size(114, 23);
            chkFilterS1F5.TabIndex = 3;
            chkFilterS1F5.Text = "S1F5 W";
            chkFilterS1F5.ToolTipText = null;
            chkFilterS1F5.UnCheckColor = Color.DimGray;
            chkFilterS1F5.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS1F5.UseVisualStyleBackColor = false;
            chkFilterS1F5.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterAll
            // 
            chkFilterAll.BackColor = Color.DimGray;
            chkFilterAll.BorderColor = Color.Gray;
            chkFilterAll.CheckColor = Color.Green;
            chkFilterAll.Checked = false;
            chkFilterAll.CheckTextColor = Color.White;
            chkFilterAll.Cursor = Cursors.Hand;
            chkFilterAll.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterAll.ForeColor = Color.WhiteSmoke;
            chkFilterAll.Gap = 3F;
            chkFilterAll.Location = new Point(9, 32);
            chkFilterAll.Name = "chkFilterAll";
            chkFilterAll.Size = new Size(234, 23);
            chkFilterAll.TabIndex = 3;
            chkFilterAll.Text = "ALL";
            chkFilterAll.ToolTipText = null;
            chkFilterAll.UnCheckColor = Color.DimGray;
            chkFilterAll.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterAll.UseVisualStyleBackColor = false;
            chkFilterAll.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // chkFilterS1F1
            // 
            chkFilterS1F1.BackColor = Color.DimGray;
            chkFilterS1F1.BorderColor = Color.Gray;
            chkFilterS1F1.CheckColor = Color.Green;
            chkFilterS1F1.Checked = false;
            chkFilterS1F1.CheckTextColor = Color.White;
            chkFilterS1F1.Cursor = Cursors.Hand;
            chkFilterS1F1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkFilterS1F1.ForeColor = Color.WhiteSmoke;
            chkFilterS1F1.Gap = 3F;
            chkFilterS1F1.Location = new Point(9, 62);
            chkFilterS1F1.Name = "chkFilterS1F1";
            chkFilterS1F1.Size = new Size(114, 23);
            chkFilterS1F1.TabIndex = 3;
            chkFilterS1F1.Text = "S1F1 W";
            chkFilterS1F1.ToolTipText = null;
            chkFilterS1F1.UnCheckColor = Color.DimGray;
            chkFilterS1F1.UnCheckTextColor = Color.WhiteSmoke;
            chkFilterS1F1.UseVisualStyleBackColor = false;
            chkFilterS1F1.OnChangeCheckStatus += chkFilterSecsMessage_Changed;
            // 
            // hLabel46
            // 
            hLabel46.Location = new Point(156, 7);
            hLabel46.Name = "hLabel46";
            hLabel46.Size = new Size(70, 16);
            hLabel46.TabIndex = 12;
            hLabel46.Text = "RCV";
            hLabel46.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // hLabel38
            // 
            hLabel38.Location = new Point(24, 5);
            hLabel38.Name = "hLabel38";
            hLabel38.Size = new Size(70, 16);
            hLabel38.TabIndex = 12;
            hLabel38.Text = "XMT";
            hLabel38.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelManualSend
            // 
            panelManualSend.AutoScrollbar = false;
            panelManualSend.BoardWidth = 1;
            panelManualSend.BorderColor = Color.FromArgb(37, 87, 103);
            panelManualSend.Controls.Add(btnS7F5);
            panelManualSend.Controls.Add(btnS7F3);
            panelManualSend.Controls.Add(btnS7F1);
            panelManualSend.Controls.Add(btnS2F21);
            panelManualSend.Controls.Add(btnS2F19);
            panelManualSend.Controls.Add(btnS1F5);
            panelManualSend.Controls.Add(btnS1F1);
            panelManualSend.Cursor = Cursors.Default;
            panelManualSend.Gap = 0F;
            panelManualSend.HeaderText = null;
            panelManualSend.Location = new Point(6, 30);
            panelManualSend.Name = "panelManualSend";
            panelManualSend.Size = new Size(246, 274);
            panelManualSend.TabIndex = 4;
            // 
            // btnS7F5
            // 
            btnS7F5.BackColor = Color.FromArgb(4, 38, 52);
            btnS7F5.BorderColor = Color.FromArgb(1, 82, 110);
            btnS7F5.Cursor = Cursors.Hand;
            btnS7F5.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnS7F5.ForeColor = Color.FromArgb(132, 225, 255);
            btnS7F5.Gap = 3F;
            btnS7F5.Location = new Point(7, 185);
            btnS7F5.Name = "btnS7F5";
            btnS7F5.Padding = new Padding(3);
            btnS7F5.Size = new Size(232, 23);
            btnS7F5.TabIndex = 2;
            btnS7F5.Text = "S7F5 W";
            btnS7F5.ToolTipText = "Connect";
            btnS7F5.UseVisualStyleBackColor = false;
            btnS7F5.Click += ManualSendCommand_Click;
            // 
            // btnS7F3
            // 
            btnS7F3.BackColor = Color.FromArgb(4, 38, 52);
            btnS7F3.BorderColor = Color.FromArgb(1, 82, 110);
            btnS7F3.Cursor = Cursors.Hand;
            btnS7F3.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnS7F3.ForeColor = Color.FromArgb(132, 225, 255);
            btnS7F3.Gap = 3F;
            btnS7F3.Location = new Point(7, 156);
            btnS7F3.Name = "btnS7F3";
            btnS7F3.Padding = new Padding(3);
            btnS7F3.Size = new Size(232, 23);
            btnS7F3.TabIndex = 2;
            btnS7F3.Text = "S7F3 W";
            btnS7F3.ToolTipText = "Connect";
            btnS7F3.UseVisualStyleBackColor = false;
            btnS7F3.Click += ManualSendCommand_Click;
            // 
            // btnS7F1
            // 
            btnS7F1.BackColor = Color.FromArgb(4, 38, 52);
            btnS7F1.BorderColor = Color.FromArgb(1, 82, 110);
            btnS7F1.Cursor = Cursors.Hand;
            btnS7F1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnS7F1.ForeColor = Color.FromArgb(132, 225, 255);
            btnS7F1.Gap = 3F;
            btnS7F1.Location = new Point(7, 127);
            btnS7F1.Name = "btnS7F1";
            btnS7F1.Padding = new Padding(3);
            btnS7F1.Size = new Size(232, 23);
            btnS7F1.TabIndex = 2;
            btnS7F1.Text = "S7F1 W";
            btnS7F1.ToolTipText = "Connect";
            btnS7F1.UseVisualStyleBackColor = false;
            btnS7F1.Click += ManualSendCommand_Click;
            // 
            // btnS2F21
            // 
            btnS2F21.BackColor = Color.FromArgb(4, 38, 52);
            btnS2F21.BorderColor = Color.FromArgb(1, 82, 110);
            btnS2F21.Cursor = Cursors.Hand;
            btnS2F21.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnS2F21.ForeColor = Color.FromArgb(132, 225, 255);
            btnS2F21.Gap = 3F;
            btnS2F21.Location = new Point(7, 98);
            btnS2F21.Name = "btnS2F21";
            btnS2F21.Padding = new Padding(3);
            btnS2F21.Size = new Size(232, 23);
            btnS2F21.TabIndex = 2;
            btnS2F21.Text = "S2F21 W";
            btnS2F21.ToolTipText = "Connect";
            btnS2F21.UseVisualStyleBackColor = false;
            btnS2F21.Click += ManualSendCommand_Click;
            // 
            // btnS2F19
            // 
            btnS2F19.BackColor = Color.FromArgb(4, 38, 52);
            btnS2F19.BorderColor = Color.FromArgb(1, 82, 110);
            btnS2F19.Cursor = Cursors.Hand;
            btnS2F19.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnS2F19.ForeColor = Color.FromArgb(132, 225, 255);
            btnS2F19.Gap = 3F;
            btnS2F19.Location = new Point(7, 69);
            btnS2F19.Name = "btnS2F19";
            btnS2F19.Padding = new Padding(3);
            btnS2F19.Size = new Size(232, 23);
            btnS2F19.TabIndex = 2;
            btnS2F19.Text = "S2F19 W";
            btnS2F19.ToolTipText = "Connect";
            btnS2F19.UseVisualStyleBackColor = false;
            btnS2F19.Click += ManualSendCommand_Click;
            // 
            // btnS1F5
            // 
            btnS1F5.BackColor = Color.FromArgb(4, 38, 52);
            btnS1F5.BorderColor = Color.FromArgb(1, 82, 110);
            btnS1F5.Cursor = Cursors.Hand;
            btnS1F5.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnS1F5.ForeColor = Color.FromArgb(132, 225, 255);
            btnS1F5.Gap = 3F;
            btnS1F5.Location = new Point(7, 40);
            btnS1F5.Name = "btnS1F5";
            btnS1F5.Padding = new Padding(3);
            btnS1F5.Size = new Size(232, 23);
            btnS1F5.TabIndex = 2;
            btnS1F5.Text = "S1F5 W";
            btnS1F5.ToolTipText = "Connect";
            btnS1F5.UseVisualStyleBackColor = false;
            btnS1F5.Click += ManualSendCommand_Click;
            // 
            // btnS1F1
            // 
            btnS1F1.BackColor = Color.FromArgb(4, 38, 52);
            btnS1F1.BorderColor = Color.FromArgb(1, 82, 110);
            btnS1F1.Cursor = Cursors.Hand;
            btnS1F1.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnS1F1.ForeColor = Color.FromArgb(132, 225, 255);
            btnS1F1.Gap = 3F;
            btnS1F1.Location = new Point(7, 11);
            btnS1F1.Name = "btnS1F1";
            btnS1F1.Padding = new Padding(3);
            btnS1F1.Size = new Size(232, 23);
            btnS1F1.TabIndex = 2;
            btnS1F1.Text = "S1F1 W";
            btnS1F1.ToolTipText = "Connect";
            btnS1F1.UseVisualStyleBackColor = false;
            btnS1F1.Click += ManualSendCommand_Click;
            // 
            // rdoManualFilter
            // 
            rdoManualFilter.BackColor = Color.FromArgb(4, 38, 52);
            rdoManualFilter.BorderColor = Color.FromArgb(1, 103, 137);
            rdoManualFilter.CheckColor = Color.FromArgb(62, 209, 255);
            rdoManualFilter.Checked = true;
            rdoManualFilter.CheckTextColor = Color.FromArgb(2, 46, 61);
            rdoManualFilter.Cursor = Cursors.Hand;
            rdoManualFilter.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rdoManualFilter.ForeColor = Color.FromArgb(132, 225, 255);
            rdoManualFilter.Gap = 0F;
            rdoManualFilter.Location = new Point(130, 8);
            rdoManualFilter.Name = "rdoManualFilter";
            rdoManualFilter.Size = new Size(122, 23);
            rdoManualFilter.TabIndex = 3;
            rdoManualFilter.Text = "Manual Filter";
            rdoManualFilter.ToolTipText = null;
            rdoManualFilter.UnCheckColor = Color.FromArgb(4, 38, 52);
            rdoManualFilter.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            rdoManualFilter.UseVisualStyleBackColor = true;
            rdoManualFilter.OnChangeCheckStatus += ManualSecsTab_Changed;
            // 
            // rdoManualSend
            // 
            rdoManualSend.BackColor = Color.FromArgb(4, 38, 52);
            rdoManualSend.BorderColor = Color.FromArgb(1, 103, 137);
            rdoManualSend.CheckColor = Color.FromArgb(62, 209, 255);
            rdoManualSend.Checked = false;
            rdoManualSend.CheckTextColor = Color.FromArgb(2, 46, 61);
            rdoManualSend.Cursor = Cursors.Hand;
            rdoManualSend.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rdoManualSend.ForeColor = Color.FromArgb(132, 225, 255);
            rdoManualSend.Gap = 0F;
            rdoManualSend.Location = new Point(6, 8);
            rdoManualSend.Name = "rdoManualSend";
            rdoManualSend.Size = new Size(125, 23);
            rdoManualSend.TabIndex = 3;
            rdoManualSend.Text = "Manual Send";
            rdoManualSend.ToolTipText = null;
            rdoManualSend.UnCheckColor = Color.FromArgb(4, 38, 52);
            rdoManualSend.UnCheckTextColor = Color.FromArgb(132, 225, 255);
            rdoManualSend.UseVisualStyleBackColor = true;
            rdoManualSend.OnChangeCheckStatus += ManualSecsTab_Changed;
            // 
            // SettingsView
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(0, 22, 34);
            Controls.Add(hPanel1);
            Controls.Add(panelVariables);
            Controls.Add(panelFunctions);
            Name = "SettingsView";
            Size = new Size(1889, 764);
            hPanel1.ResumeLayout(false);
            hPanel1.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            hPanel6.ResumeLayout(false);
            logPanel.ResumeLayout(false);
            panelRss02.ResumeLayout(false);
            panelRss02.PerformLayout();
            panelHSMS.ResumeLayout(false);
            panelHSMS.PerformLayout();
            panelRss01.ResumeLayout(false);
            panelRss01.PerformLayout();
            hPanel7.ResumeLayout(false);
            panelVariables.ResumeLayout(false);
            panelSecsParams.ResumeLayout(false);
            panelDesiredVars.ResumeLayout(false);
            panelFrequency.ResumeLayout(false);
            panelLiveData.ResumeLayout(false);
            panelLiveData.PerformLayout();
            panelFunctions.ResumeLayout(false);
            panelSimpleFunctions.ResumeLayout(false);
            panelSecsFunctions.ResumeLayout(false);
            panelManualFilter.ResumeLayout(false);
            panelManualSend.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
