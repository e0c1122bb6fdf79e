using System;
using CALLANOR;
using SSD_Bravelix;

namespace SharpSerialDisplay
{
    /// <summary>
    /// The 407 board's serial display port. Mainform holds it with BratetecSerial on the amplifier
    /// port the program remembers and feeds the Bravelix form in external mode. The flash tool
    /// borrows the port for the SC01 SD send and the amplifier APP erase and hands it back when done.
    /// </summary>
    public partial class Mainform
    {
        private readonly BratetecSerial boardSerial = new BratetecSerial();

        private void JoinSerialDisplay()
        {
            bravelix.EnableExternalSerial();
            bravelix.OutgoingLine += boardSerial.SendLine;
            boardSerial.LineReceived += bravelix.FeedIncomingLine;
            flashTool.Sc01SdStatus += qcPanel.SetStatus;
            flashTool.Sc01SdFinished += OpenBoardPort;
            flashTool.EraseAppFinished += OpenBoardPort;
            // The hosted forms post the lines through this window, so the port opens once it is shown.
            Shown += (sender, e) => OpenBoardPort();
            FormClosed += (sender, e) => boardSerial.Dispose();
        }

        /// <summary>The amplifier port the program remembers, or "" when none is set.</summary>
        public string BoardPort => SsdSettings.SimpleSerialPort;

        public bool BoardPortOpen => boardSerial.IsOpen;

        private void OpenBoardPort()
        {
            string port = BoardPort;
            if (port.Length == 0) { qcPanel.SetStatus("No serial display port set (SimpleSerialPort)"); return; }
            try { boardSerial.Open(port, boardSerial.BaudRate); qcPanel.SetStatus("Serial display on " + port); }
            catch (Exception ex) { qcPanel.SetStatus("Serial display port " + port + ": " + ex.Message); }
        }

        /// <summary>Lends the port to the flash tool to write a file to the SC01 card.</summary>
        public void SendFileToSc01Card(string filePath)
        {
            LendBoardPort(() => flashTool.BeginSc01SdSend(BoardPort, boardSerial.BaudRate, filePath));
        }

        /// <summary>Lends the port to the flash tool to erase the APP of modules T2, T4 and T0.</summary>
        public void EraseAmplifierApp()
        {
            LendBoardPort(() => flashTool.BeginEraseAmplifierApp(BoardPort, boardSerial.BaudRate));
        }

        private void LendBoardPort(Action begin)
        {
            // Showing the flash tool gives it its window and runs its Load, which fills the lists
            // its Begin methods use; the port is taken back if the tool refuses the job.
            tabs.SelectedTab = (System.Windows.Forms.TabPage)flashTool.Parent;
            boardSerial.Close();
            try { begin(); }
            catch { OpenBoardPort(); throw; }
        }
    }
}
