using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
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
            flashTool.Sc01SdFinished += ReturnBoardPort;
            flashTool.EraseAppFinished += ReturnBoardPort;
            // The hosted forms post the lines through this window, so the port opens once it is shown.
            Shown += (sender, e) => OpenBoardPort();
            FormClosed += (sender, e) => boardSerial.Dispose();
        }

        /// <summary>The amplifier port the program remembers, or "" when none is set.</summary>
        public string BoardPort => SsdSettings.SimpleSerialPort;

        private void OpenBoardPort()
        {
            string port = BoardPort;
            if (port.Length == 0) { qcPanel.SetStatus("No serial display port set (SimpleSerialPort)"); return; }
            try { boardSerial.Open(port, boardSerial.BaudRate); qcPanel.SetStatus("Serial display on " + port); }
            catch (Exception ex) { qcPanel.SetStatus("Serial display port " + port + ": " + ex.Message); }
        }

        // The link that borrowed the port stopped the board's display stream (0x04 0x04); the
        // Bravelix form's next display command starts it again.
        private void ReturnBoardPort()
        {
            OpenBoardPort();
            if (boardSerial.IsOpen) bravelix.ResumeDisplay();
        }

        /// <summary>
        /// Takes the port for M860 on T0, T2 and T4 (modules 1 to 3), puts each module's version
        /// into the report and gives the port back.
        /// </summary>
        private async Task ReadModuleFirmware(QcReport report, Action<string> progress)
        {
            string port = BoardPort;
            if (port.Length == 0) throw new InvalidOperationException("no serial display port set (SimpleSerialPort)");
            int baud = boardSerial.BaudRate;
            boardSerial.Close();
            string[] versions = new string[3];
            try
            {
                await Task.Run(() =>
                {
                    using (var link = new Bratetec407Flash.BratetecLink())
                    {
                        link.Open(port, baud);
                        for (int n = 0; n < 3; n++)
                        {
                            link.SetCanDevice(2 * n);
                            // Module 1 is the board on the port, so its silence fails the step;
                            // modules 2 and 3 may be absent.
                            try { versions[n] = Regex.Match(link.Identify(), @"_Bratetec407 (V\S+)").Groups[1].Value; }
                            catch (Exception) when (n > 0) { versions[n] = ""; }
                        }
                    }
                });
            }
            finally { ReturnBoardPort(); }
            report.Module1Firmware = versions[0];
            report.Module2Firmware = versions[1];
            report.Module3Firmware = versions[2];
            qcPanel.ShowFirmware(report);
            progress("QC step 2 firmware " + string.Join(" ", versions));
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
