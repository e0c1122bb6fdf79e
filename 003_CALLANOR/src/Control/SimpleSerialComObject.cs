using System;

namespace CALLANOR.Control
{
    /// <summary>
    /// The ASCII command link to the device (RSS02). Each line the device sends, ended by CR or LF
    /// (the base class counts both as message ends), goes to ProcessReceivedMessage without its
    /// end (empty lines are dropped); the line's first byte is the command letter. An ACK (0x06,
    /// the device's answer to the 0x07 ping) is logged and kept out of the lines. Lines are handed
    /// over on the thread that created the object (a WinForms timer), so the handler may touch the UI.
    /// </summary>
    public class SimpleSerialComObject : SerialComObject
    {
        public DataReceivedDelegate ProcessReceivedMessage;
        public LogDelegate AppendLog;
        readonly System.Windows.Forms.Timer timerLines = new System.Windows.Forms.Timer { Interval = 20, Enabled = true };
        int lineLength = 0;

        public SimpleSerialComObject()
        {
            timerLines.Tick += (_, __) => ProcessReceiveData();
        }

        public override void ProcessReceiveData()
        {
            while (ReceivedCharactersWaiting())
            {
                byte ch = GetLastChar();
                if (ch == ACK)
                {
                    AppendLog?.Invoke(LOGTYPE.INFO, DIRECTION.COMEIN, "Simple Serial ACK (0x06)");
                    continue;
                }
                if (ch != EOL && ch != 0x0A)
                {
                    // A line longer than the buffer is reported once and skipped up to its end.
                    if (lineLength >= 0 && lineLength < ReceiveRawData.Length) ReceiveRawData[lineLength++] = ch;
                    else if (lineLength >= 0)
                    {
                        AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "Simple Serial line longer than " + ReceiveRawData.Length + " bytes dropped.");
                        lineLength = -1;
                    }
                    continue;
                }
                int length = lineLength;
                lineLength = 0;
                if (length <= 0) continue;
                ReceiveRawDataSize = length;
                ProcessReceivedMessage?.Invoke(ReceiveRawData, ReceiveRawDataSize);
            }
        }
    }
}
