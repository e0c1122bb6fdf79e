// SimpleSerialComObject: a class the first commit uses but did not hold, written from its callers.
using System;

namespace CALLANOR.Control
{
    /// <summary>
    /// The ASCII command link to the device (RSS02). Each CR-ended line the device sends goes to
    /// ProcessReceivedMessage without its CR (LFs and empty lines are dropped); the line's first
    /// byte is the command letter. Lines are handed over on the thread that created the object
    /// (a WinForms timer), so the handler may touch the UI.
    /// </summary>
    public class SimpleSerialComObject : SerialComObject
    {
        public SecsMessageReceivedDelegate ProcessReceivedMessage;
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
                if (ch == 0x0A) continue;
                if (ch != EOL)
                {
                    // A line longer than the buffer is reported once and skipped up to its CR.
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
