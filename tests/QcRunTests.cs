/*
 * Drives the whole Mainform through its QC panel: picking a saved report from the panel's list,
 * running, pausing, resuming and cancelling a run, saving settings from a QC field, and full runs
 * with the Board407Tests board and Sc01Tests.Sc01 objects. Helpers walk the control tree to find
 * buttons and lists, read the chart's private marks array, and pump the message loop until a
 * condition holds or time runs out. AmpInfoParent is changed per test and put back in Dispose, and
 * the shared collection keeps these tests from running alongside the other Mainform tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SharpSerialDisplay;
using Xunit;

namespace SharpSerialDisplay.Tests
{
    /// <summary>The QC bench as Mainform drives it, through QcPanel's own buttons and list.</summary>
    [Collection("CALLANOR.MainForm")]
    public class QcRunTests : IDisposable
    {
        /// <summary>
        /// Read when xUnit builds the class, which it does for each test, so Dispose restores the
        /// value from before that test.
        /// </summary>
        readonly string savedParent = Properties.Settings.Default.AmpInfoParent;

        public void Dispose()
        {
            Properties.Settings.Default.AmpInfoParent = savedParent;
            Properties.Settings.Default.Save();
        }

        internal static IEnumerable<Control> All(Control root)
        {
            // Walks depth first, yielding each parent before its children, and only as far as the
            // caller enumerates.
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (Control inner in All(child)) yield return inner;
            }
        }

        internal static Button ButtonOf(Control root, string text)
        {
            // The first button with a matching caption wins; with none, First throws.
            return All(root).OfType<Button>().First(b => b.Text == text);
        }

        internal static QcChartMark MarkOf(QcChartPanel chart, int stepId)
        {
            var marks = (QcChartMark[])typeof(QcChartPanel).GetField("marks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            // Step ids below 19 index marks directly, and from 19 on they sit two slots lower, so
            // id 27 reads marks[25].
            return marks[stepId < 19 ? stepId : stepId - 2];
        }

        internal static void PumpUntil(Func<bool> done, int milliseconds)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            // done is checked before each pass and the loop ends at the deadline either way, so
            // callers assert afterwards to catch a timeout.
            while (!done() && DateTime.UtcNow < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static Mainform StartIn(string parentFolder)
        {
            // Set before the form is built, so the new Mainform takes this parent folder; tests
            // that need no saved reports pass an empty string.
            Properties.Settings.Default.AmpInfoParent = parentFolder;
            var form = new Mainform();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void AQcFilePickedInTheListLoadsIntoThePanel()
        {
            string parent = Path.Combine(Path.GetTempPath(), "qcpick" + Guid.NewGuid().ToString("N"));
            string path = Path.Combine(parent, "amp7", "QcRun001", "QC_7_001.csv");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new QcReport { Recorded = DateTime.Now, AmpSerialNumber = "AMP-7", InstalledChannels = 4 }.SaveTo(path);
            using (Mainform form = StartIn(parent))
            {
                // The list holding the one saved report is told apart by its item count; selecting
                // its entry loads that file into the panel.
                ListBox list = All(form.qcPanel).OfType<ListBox>().Single(l => l.Items.Count == 1);
                list.SelectedIndex = 0;
                Assert.Equal("AMP-7", form.qcPanel.AmpSerial);
                Assert.Equal(4, form.qcPanel.InstalledChannels);
            }
            Directory.Delete(parent, true);
        }

        [Fact]
        public void CancelEndsTheRunWithTheCurrentStepFailed()
        {
            using (Mainform form = StartIn(""))
            {
                QcChartPanel chart = form.qcPanel.Chart;
                ButtonOf(form.qcPanel, "Run QC").PerformClick();
                // Within 5 s step 3 is Running, while step 1 has already been marked Skip.
                PumpUntil(() => MarkOf(chart, 3) == QcChartMark.Running, 5000);
                Assert.Equal(QcChartMark.Running, MarkOf(chart, 3));
                Assert.Equal(QcChartMark.Skip, MarkOf(chart, 1));
                ButtonOf(form.qcPanel, "CANCEL").PerformClick();
                PumpUntil(() => MarkOf(chart, 3) != QcChartMark.Running, 3000);
                // Cancel fails the step that was running, leaves the next step Waiting and enables
                // Run QC again.
                Assert.Equal(QcChartMark.Fail, MarkOf(chart, 3));
                Assert.Equal(QcChartMark.Waiting, MarkOf(chart, 4));
                Assert.True(ButtonOf(form.qcPanel, "Run QC").Enabled);
            }
        }

        [Fact]
        public void SavingThe20MaWindowKeepsTheSettingsStillAtTheirDefault()
        {
            // Mono keeps user.config under LocalApplicationData/<company>/<program>_<evidence>/.
            Properties.Settings.Default.Save();
            // Searches the folders one level below LocalApplicationData for one named after the
            // test assembly, and takes the first that holds a user.config.
            string file = Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData))
                .SelectMany(d => Directory.GetDirectories(d, "SharpSerialDisplay.Tests*")).Select(d => Path.Combine(d, "user.config")).First(File.Exists);
            string kept = File.ReadAllText(file);
            try
            {
                // With the file gone, Reload puts every setting back to its default, which is COM1
                // for SC01COM.
                File.Delete(file);
                Properties.Settings.Default.Reload();
                using (Mainform form = StartIn(""))
                {
                    Control box = (Control)typeof(QcPanel).GetField("ma20MaxBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form.qcPanel);
                    // Leaving the 20 mA box saves the settings; the reload after the form closes
                    // shows what that save wrote.
                    typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                }
                Properties.Settings.Default.Reload();
                Assert.Equal("COM1", Properties.Settings.Default.SC01COM);
            }
            finally
            {
                // The original user.config is written back even when an assertion fails.
                File.WriteAllText(file, kept);
                Properties.Settings.Default.Reload();
            }
        }

        private static string Log(QcPanel panel)
        {
            // Joins the text of every RichTextBox under the panel, so a log entry is found
            // whichever box holds it.
            return string.Join("\n", All(panel).OfType<RichTextBox>().Select(box => box.Text));
        }

        /// <summary>Mainform with the serial display on the 407 board stand-in, as a COMn link.</summary>
        static void OnTheBoard(string parentFolder, Action<Mainform> test)
        {
            // A random name from COM100 to COM999 also names the board's path in the current
            // directory, so separate runs do not share a port; the old setting is restored in
            // finally.
            string com = "COM" + new Random().Next(100, 1000), remembered = CALLANOR.SsdSettings.SimpleSerialPort;
            CALLANOR.SsdSettings.SimpleSerialPort = com;
            try
            {
                // The board is made before the form and disposed after it, so it exists for the
                // form's whole life.
                using (var board = new Board407Tests.Board("", Path.Combine(Environment.CurrentDirectory, com)))
                using (Mainform form = StartIn(parentFolder))
                    test(form);
            }
            finally { CALLANOR.SsdSettings.SimpleSerialPort = remembered; }
        }

        /// <summary>Starts a run paused: once SCAN has passed, the run holds at step 4 until Resume.</summary>
        static void RunPausedUntilItHoldsAtStep4(Mainform form)
        {
            QcChartPanel chart = form.qcPanel.Chart;
            ButtonOf(form.qcPanel, "Run QC").PerformClick();
            ButtonOf(form.qcPanel, "Pause").PerformClick();
            PumpUntil(() => MarkOf(chart, 3) == QcChartMark.Pass, 20000);
            // The extra 1.5 s shows that step 4 stays Waiting, not merely that it had not started
            // yet.
            PumpUntil(() => false, 1500);
            Assert.Equal(QcChartMark.Waiting, MarkOf(chart, 4));
        }

        [Fact]
        public void ARunAgainstTheBoardAndTheSc01MarksItsStepsSavesTheReportAndStoresItOnTheCard()
        {
            string parent = Path.Combine(Path.GetTempPath(), "qcrun" + Guid.NewGuid().ToString("N"));
            using (var sc01 = new Sc01Tests.Sc01())
                OnTheBoard(parent, form =>
                {
                    QcChartPanel chart = form.qcPanel.Chart;
                    // The serial AMP-001325 gives the folder amp001325 and, under QcRun001, the
                    // file QC_001325_001.csv read below.
                    form.qcPanel.LoadAmpSerial("AMP-001325");
                    RunPausedUntilItHoldsAtStep4(form);
                    ButtonOf(form.qcPanel, "Resume").PerformClick();
                    // Waits up to 120 s for Run QC to come back on, which marks the end of the
                    // run.
                    PumpUntil(() => ButtonOf(form.qcPanel, "Run QC").Enabled, 120000);
                    foreach (int id in new[] { 0, 2, 3, 4, 5, 6, 24, 26 }) Assert.Equal(QcChartMark.Pass, MarkOf(chart, id));
                    foreach (int id in new[] { 1, 7, 18, 21, 23, 25 }) Assert.Equal(QcChartMark.Skip, MarkOf(chart, id));
                    // Nothing was measured, so the verdict fails on the channel limits.
                    Assert.Equal(QcChartMark.Fail, MarkOf(chart, 27));
                    QcReport saved = QcReport.LoadFrom(Path.Combine(parent, "amp001325", "QcRun001", "QC_001325_001.csv"), out string error);
                    Assert.StartsWith("FAIL all-on I1", saved.QcResult);
                    // All three module firmware fields hold the version the board reports.
                    Assert.Equal(new[] { "V2.064", "V2.064", "V2.064" }, new[] { saved.Module1Firmware, saved.Module2Firmware, saved.Module3Firmware });
                    // The card's answer about the stored report is logged after the run ends, so
                    // the log is read after a further 300 ms.
                    PumpUntil(() => false, 300);
                    Assert.Contains("CARD STATUS QC_001325_001.csv OK", Log(form.qcPanel));
                });
            Directory.Delete(parent, true);
        }

        [Fact]
        public void CancelWhilePausedMarksTheStepTheRunHeldAt()
        {
            using (var sc01 = new Sc01Tests.Sc01())
            using (Mainform form = StartIn(""))
            {
                QcChartPanel chart = form.qcPanel.Chart;
                RunPausedUntilItHoldsAtStep4(form);
                ButtonOf(form.qcPanel, "CANCEL").PerformClick();
                PumpUntil(() => ButtonOf(form.qcPanel, "Run QC").Enabled, 20000);
                Assert.Equal(QcChartMark.Pass, MarkOf(chart, 3));
                // Cancelling while held fails step 4, where the run was waiting, and leaves step 3
                // as Pass.
                Assert.Equal(QcChartMark.Fail, MarkOf(chart, 4));
            }
        }

        [Fact]
        public void TheSerialDisplaysTuneSweepLightsTheLiveLampsAndTheyDimAfterIt()
        {
            OnTheBoard("", form =>
            {
                // Channel 2's live lamp is the button captioned 2, which starts out not Lime.
                Button lamp = ButtonOf(form.qcPanel, "2");
                Assert.NotEqual(System.Drawing.Color.Lime, lamp.BackColor);
                // Presses the SCAN key on the private _tune screen of the form's bravelix control,
                // so the sweep runs over the serial link to the board.
                Board407Tests.Click(Board407Tests.Key(Board407Tests.Get<SSD_Bravelix.TuneScreen>(form.bravelix, "_tune"), "SCAN"));
                PumpUntil(() => lamp.BackColor == System.Drawing.Color.Lime, 5000);
                Assert.Equal(System.Drawing.Color.Lime, lamp.BackColor);
                // Ten 150 ms ticks after the sweep's last point.
                PumpUntil(() => lamp.BackColor == System.Drawing.Color.Gray, 10000);
                Assert.Equal(System.Drawing.Color.Gray, lamp.BackColor);
            });
        }
    }
}
