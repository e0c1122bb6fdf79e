/*
 * Checks QcReport's CSV round trip into a QcPanel, its verdict rules through ChannelFaults, and
 * the helpers that name amp folders, run folders and QC files. PassingReport builds a two-channel
 * report whose readings all sit inside the limits, and each test changes only what it means to
 * break; temporary files and folders are removed in finally.
 */
using System;
using System.IO;
using SharpSerialDisplay;
using Xunit;

namespace SharpSerialDisplay.Tests
{
    public class QcReportTests
    {
        private static QcReport PassingReport()
        {
            // EnsureChannelCount(2) gives Channels its two rows before the loop fills them.
            var report = new QcReport { Recorded = new DateTime(2026, 12, 1, 9, 30, 0), InstalledChannels = 2, EnabledChannels = 2 };
            report.EnsureChannelCount(2);
            report.AmpSerialNumber = "A1234";
            report.Module1Firmware = "2.40";
            report.AllChannelsFullPower.Current = 3.5f;
            foreach (QcChannelRow row in report.Channels)
            {
                row.Idle.Current = 1.0f;
                row.HalfPower.Current = 2.0f;
                row.FullPower.Current = 2.5f;
                row.BridgeDriveVoltage = 6f;
                row.MinFrequency = 400;
                row.MaxFrequency = 440;
            }
            return report;
        }

        [Fact]
        public void SavedReportLoadsBackIntoThePanel()
        {
            string path = Path.Combine(Path.GetTempPath(), "QC_A1234_" + Guid.NewGuid().ToString("N") + ".csv");
            try
            {
                PassingReport().SaveTo(path);
                QcReport loaded = QcReport.LoadFrom(path, out string error);
                Assert.NotNull(loaded);
                using (var panel = new QcPanel())
                {
                    // ApplyReport copies the loaded serial and channel count into the panel's own
                    // fields.
                    panel.ApplyReport(loaded);
                    Assert.Equal("A1234", panel.AmpSerial);
                    Assert.Equal(2, panel.InstalledChannels);
                }
                Assert.Equal(400, loaded.Channels[1].MinFrequency);
                Assert.Equal(2.5f, loaded.Channels[0].FullPower.Current);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void VerdictLimitsAreInclusiveAndEachRuleIsJudged()
        {
            QcReport report = PassingReport();
            report.Channels[0].Idle.Current = 0.5f;
            report.Channels[1].Idle.Current = 1.4f;
            report.Channels[1].FullPower.Current = 2.8f;
            // Idle readings of 0.5 and 1.4 and a full-power reading of 2.8 still give an empty
            // fault list, so values on these edges pass.
            Assert.Equal("", report.ChannelFaults());
            report.Channels[0].FullPower.Current = 0.9f;
            report.Channels[0].HalfPower.Current = 1.6f;
            report.Channels[1].MaxFrequency = 419;
            report.InstalledChannels = 3;
            report.Module1Firmware = "2.36";
            // One call lists every broken rule: firmware 2.36, module 2 firmware and a ch2 row
            // missing once three channels are installed, ch0's full-power reading of 0.9 below its
            // half-power 1.6, and ch1's span 419 − 400 = 19.
            string faults = report.ChannelFaults();
            Assert.Contains("module 1 firmware 2.36", faults);
            Assert.Contains("module 2 firmware missing", faults);
            Assert.Contains("ch0 200 I did not rise", faults);
            Assert.Contains("ch1 max frequency 419 span 19", faults);
            Assert.Contains("ch2 missing", faults);
            Assert.DoesNotContain("ch0 100 I", faults);
        }

        [Fact]
        public void QcFilesAndFoldersFollowTheNamingRules()
        {
            string parent = Path.Combine(Path.GetTempPath(), "qcnames" + Guid.NewGuid().ToString("N"));
            try
            {
                Assert.True(QcReport.TryAmpFolderName("AMP-0013x25", out string amp));
                // Only the digits are kept, behind a lower-case amp, so AMP-0013x25 gives
                // amp001325; a name with no digits is refused.
                Assert.Equal("amp001325", amp);
                Assert.False(QcReport.TryAmpFolderName("----", out _));
                Assert.EndsWith("QcRun001", QcReport.NextQcRunFolder(parent, amp, out int run));
                // Each call creates the next numbered run folder, QcRun001 and then QcRun002, and
                // reports its number.
                string folder = QcReport.NextQcRunFolder(parent, amp, out run);
                Assert.Equal(2, run);
                File.WriteAllText(QcReport.QcPathForSequence(folder, "AMP-1325", 1), "");
                File.WriteAllText(QcReport.QcPathForSequence(folder, "AMP-1325", 3), "");
                // Sequences 1 and 3 are taken, so searching from 1 finds the first gap, 002; the
                // file name keeps only the serial's digits, 1325.
                Assert.EndsWith("QC_1325_002.csv", QcReport.NextUnusedQcPath(folder, "AMP-1325", 1, out string error));
                Assert.True(QcReport.TryQcSequence("QC_1325_007.csv", "AMP-1325", out int sequence));
                Assert.Equal(7, sequence);
                // Only a three-digit sequence is read, so 07 is refused.
                Assert.False(QcReport.TryQcSequence("QC_1325_07.csv", "AMP-1325", out _));
                // An empty serial gives no path.
                Assert.Null(QcReport.NextUnusedQcPath(folder, "", 1, out error));
            }
            finally { Directory.Delete(parent, true); }
        }
    }
}
