using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SSD_Bravelix;

namespace SharpSerialDisplay
{
    /// <summary>
    /// The QC work QcPanel leaves to its window: loading a picked report, the QC run on the chart,
    /// pause, cancel and the live channel lamps.
    /// </summary>
    public partial class Mainform
    {
        // The chart's step ids in their fixed order; 19 and 20 are not in the chart.
        private static readonly int[] QcStepIds = Enumerable.Range(0, 19).Concat(Enumerable.Range(21, 7)).ToArray();

        private readonly System.Windows.Forms.Timer liveChannelTimer = new System.Windows.Forms.Timer { Interval = 150 };
        // Reads the serial display's lines a second time for the tune points of each channel.
        private readonly CmdProcessor liveChannelLines = new CmdProcessor();
        private CancellationTokenSource qcCancel;
        private bool qcPaused;
        private DateTime qcPausedAtUtc;

        private void JoinQcPanel()
        {
            qcPanel.QcFileSelected += LoadQcFile;
            qcPanel.RunClicked += RunQc;
            qcPanel.PauseClicked += PauseQc;
            qcPanel.CancelClicked += () => qcCancel?.Cancel();
            boardSerial.LineReceived += liveChannelLines.HandleLine;
            liveChannelLines.TunePointReceived += (tone, frequency, power) => BeginInvoke(new Action(() => qcPanel.NoteLiveFrequency(tone % 6, frequency)));
            liveChannelTimer.Tick += (sender, e) => qcPanel.TickLiveChannels();
            liveChannelTimer.Start();
        }

        private void LoadQcFile(string path)
        {
            QcReport report = QcReport.LoadFrom(path, out string error);
            if (report == null) { qcPanel.SetStatus("Loading " + path + " failed: " + error); return; }
            qcPanel.ApplyReport(report);
        }

        private void PauseQc()
        {
            qcPaused = !qcPaused;
            qcPanel.SetPaused(qcPaused);
            qcPanel.Chart.SetPaused(qcPaused);
            if (qcPaused) qcPausedAtUtc = DateTime.UtcNow;
            else qcPanel.HoldQcWait((int)(DateTime.UtcNow - qcPausedAtUtc).TotalMilliseconds);
        }

        private async void RunQc()
        {
            qcCancel = new CancellationTokenSource();
            CancellationToken cancel = qcCancel.Token;
            QcChartPanel chart = qcPanel.Chart;
            QcReport report = new QcReport { Recorded = DateTime.Now };
            Action<string> progress = qcPanel.SetStatus;
            ulong address = 0;
            string reportPath = null;
            int step = 0;
            qcPanel.SetBusy(true);
            qcPanel.StartQcClock();
            chart.ResetChart();
            chart.SetRunning(true);
            progress("QC run started");
            try
            {
                foreach (int id in QcStepIds)
                {
                    step = id;
                    while (qcPaused) await Task.Delay(100, cancel);
                    cancel.ThrowIfCancellationRequested();
                    Func<Task> work = null;
                    switch (id)
                    {
                        case 0:
                            work = () =>
                            {
                                // CALLANOR lets go of the amplifier's serial ports for the run.
                                progress("QC step 0 CALLANOR ports: " + callanor.SettingsView.DisconnectBothSerialPorts());
                                qcPanel.CaptureInto(report);
                                report.EnsureChannelCount(qcPanel.InstalledChannels);
                                return Task.CompletedTask;
                            };
                            break;
                        case 2:
                            work = () => ReadModuleFirmware(report, progress);
                            break;
                        case 3:
                            work = async () =>
                            {
                                qcPanel.BeginQcWait(20000);
                                Sc01BleOta.Sc01ScanHit hit;
                                try { hit = await Sc01BleOta.ScanForSc01Async(cancel); }
                                finally { qcPanel.EndQcWait(); }
                                address = hit.Address;
                                progress("QC step 3 BLE scan saw " + hit.Seen);
                            };
                            break;
                        case 4:
                            work = () =>
                            {
                                if (address == 0) throw new InvalidOperationException("no SC01 found");
                                progress("QC step 4 found " + address.ToString("X12"));
                                return Task.CompletedTask;
                            };
                            break;
                        case 5:
                            work = () => Sc01BleOta.PairAddressAsync(address, progress, cancel);
                            break;
                        case 6:
                            work = async () => progress("QC step 6 files: " + string.Join(", ", await Sc01BleOta.ListFirmwareDirAsync(address, progress, cancel)));
                            break;
                        case 24:
                            work = () =>
                            {
                                reportPath = NextQcReportPath(report);
                                byte[] csv = Encoding.UTF8.GetBytes(report.ToCsv());
                                return Sc01BleOta.StoreNamedFileAsync(address, System.IO.Path.GetFileName(reportPath), csv, progress, cancel);
                            };
                            break;
                        case 26:
                            work = () =>
                            {
                                qcPanel.CaptureInto(report);
                                if (reportPath == null) reportPath = NextQcReportPath(report);
                                report.SaveTo(reportPath);
                                qcPanel.NoteLoadedQcFile(reportPath);
                                progress("QC report saved " + reportPath);
                                return Task.CompletedTask;
                            };
                            break;
                        case 27:
                            work = () =>
                            {
                                string faults = report.ChannelFaults();
                                if (chart.AnyStepFailed() && faults.Length == 0) faults = "a QC step failed";
                                report.QcResult = faults.Length == 0 ? "PASS" : "FAIL " + faults;
                                if (reportPath != null) report.SaveTo(reportPath);
                                if (faults.Length > 0) throw new InvalidOperationException(faults);
                                progress("QC pass");
                                return Task.CompletedTask;
                            };
                            break;
                    }
                    if (work == null)
                    {
                        chart.Mark(id, QcChartMark.Skip, "");
                        progress("QC step " + id + " skipped");
                        continue;
                    }
                    chart.Mark(id, QcChartMark.Running, "");
                    try
                    {
                        await work();
                        chart.Mark(id, QcChartMark.Pass, "");
                    }
                    catch (Exception ex) when (!(ex is OperationCanceledException))
                    {
                        chart.Mark(id, QcChartMark.Fail, ex.Message);
                        progress("QC fail at step " + id + ": " + ex.Message);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                chart.Mark(step, QcChartMark.Fail, "cancelled");
                progress("QC run cancelled at step " + step + ", QC failed");
            }
            finally
            {
                qcPaused = false;
                chart.SetPaused(false);
                chart.SetRunning(false);
                qcPanel.StopQcClock();
                qcPanel.SetBusy(false);
            }
        }

        // The amplifier's folder, its next QcRunNNN folder and the next free QC_<serial>_NNN.csv.
        private string NextQcReportPath(QcReport report)
        {
            string safe = QcReport.SanitizeSerialForFile(report.AmpSerialNumber);
            if (!QcReport.TryAmpFolderName(safe, out string ampFolder))
                throw new InvalidOperationException("the serial number names no amplifier folder");
            string runFolder = QcReport.NextQcRunFolder(qcPanel.ParentFolder, ampFolder, out int run);
            if (runFolder == null) throw new InvalidOperationException(ampFolder + " already has 999 QC runs");
            string path = QcReport.NextUnusedQcPath(runFolder, safe, 1, out string error);
            if (path == null) throw new InvalidOperationException(error);
            return path;
        }
    }
}
