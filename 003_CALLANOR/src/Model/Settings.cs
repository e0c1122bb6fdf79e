using System;
using CALLANOR.View;

namespace CALLANOR.Model
{
    /// <summary>
    /// Everything MainForm saves with the SoapFormatter (Documents\megpi settings). Member names
    /// are the file's element names, so they stay as the views spell them.
    /// </summary>
    [Serializable]
    public class Settings
    {
        public VIEW ScreenIndex = VIEW.HOME;
        // HSMS
        public int HSMSSelectedApdater = 0;
        public bool HSMSAutoRun = false;
        public bool HSMSInLog = false;
        public bool HSMSOutLog = false;
        // SECS-I serial (RSS01); T1 and T2 in seconds, device id 0..255
        public string SecsSerialPortName = "";
        public int SecsSerialBaudSpeed = 9600;
        public bool SecsSerialAutoRun = false;
        public bool SecsSerialInLog = false;
        public bool SecsSerialOutLog = false;
        public int DeviceID = 1;
        public int Secs1Timer1_ReLoadValue = 3;
        public int Secs1Timer2_ReLoadValue = 5;
        public int SecsRetrys_ReloadValue = 3;
        // simple serial (RSS02)
        public string SimpleSerialPortName = "";
        public int SimpleSerialBaudSpeed = 9600;
        public bool SimpleSerialAutoRun = false;
        public bool SimpleSerialInLog = false;
        public bool SimpleSerialOutLog = false;
        // log panel
        public bool EnabledTimerLog = false;
        public bool EnabledHexLog = false;
        // OPC
        public int OpcSelectedApdater = 0;
        public string OpcPort = "4840";
        public string OpcUserName = "";
        public string OpcUserPassword = "";
        public bool OpcIsAutoStartServer = false;
        // SECS message log filters: true shows the message
        public bool FilterS1F1 = true;
        public bool FilterS1F2 = true;
        public bool FilterS1F5 = true;
        public bool FilterS1F6 = true;
        public bool FilterS2F19 = true;
        public bool FilterS2F20 = true;
        public bool FilterS2F21 = true;
        public bool FilterS2F22 = true;
        public bool FilterS7F1 = true;
        public bool FilterS7F2 = true;
        public bool FilterS7F3 = true;
        public bool FilterS7F4 = true;
        public bool FilterS7F5 = true;
        public bool FilterS7F6 = true;
    }
}
