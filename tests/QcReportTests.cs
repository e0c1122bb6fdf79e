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
        public void ChannelFaultsFlagsOnlyTheChannelOutsideItsLimits()
        {
            QcReport report = PassingReport();
            Assert.Equal("", report.ChannelFaults());
            report.Channels[1].Idle.Current = 1.6f;
            string faults = report.ChannelFaults();
            Assert.Contains("ch1", faults);
            Assert.DoesNotContain("ch0", faults);
        }
    }
}
