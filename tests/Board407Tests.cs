/*
 * Runs the Bravelix form, its screens, the BratetecSerial and BratetecLink classes and the 407
 * flash tool against board407.py, a Python script started per test by Board, which makes the
 * serial end at Board.Port. Two tests instead talk to a raw openpty pair and answer the code
 * themselves. Each test opens the port, fires private click handlers through reflection, then
 * calls PumpUntil, which runs the WinForms message loop until an expected label, log or status
 * appears. Private fields and methods are reached by name through Get and Call, so renaming them
 * breaks these tests only at run time. The port file the Bravelix form remembers is restored after
 * every test by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Bratetec407Flash;
using CALLANOR;
using SSD_Bravelix;
using Xunit;

namespace SharpSerialDisplay.Tests
{
    /// <summary>
    /// The Bravelix screens, the serial display and the 407 flash tool against the 407 board
    /// stand-in (stubs/board407, started per test on a pty pair), and the rules they rest on.
    /// </summary>
    [Collection("CALLANOR.MainForm")]
    public class Board407Tests : IDisposable
    {
        /// <summary>
        /// The Bravelix form writes "device|baud" to this file when it connects (checked at 426),
        /// and a new form reads it back (437).
        /// </summary>
        static readonly string PortFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SSD_Bravelix", "port.txt");
        /// <summary>
        /// xUnit builds a new instance for every test, so this holds the file as it was before each
        /// test; null means there was no file.
        /// </summary>
        readonly string savedPortFile = File.Exists(PortFile) ? File.ReadAllText(PortFile) : null;

        /// <summary>
        /// Puts the previous port file back, or deletes one the test created, so a port remembered
        /// by one test does not reach the next test or the user's own settings.
        /// </summary>
        public void Dispose()
        {
            if (savedPortFile != null) File.WriteAllText(PortFile, savedPortFile);
            else if (File.Exists(PortFile)) File.Delete(PortFile);
        }

        /// <summary>The stand-in in a folder of its own; Port is the end the program opens.</summary>
        internal sealed class Board : IDisposable
        {
            /// <summary>
            /// A fresh random folder per Board keeps runs apart; Board never creates it, the script
            /// must, since Port lies inside it, and Dispose deletes it with its contents.
            /// </summary>
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "board407-" + Guid.NewGuid().ToString("N"));
            readonly string[] links;
            readonly Process process;
            public string Port => Path.Combine(Folder, "ttyBoard");

            /// <summary>
            /// links are extra paths the script is asked to create for the port (a COM name or a
            /// /dev path below); they lie outside Folder, so Dispose deletes them one by one.
            /// </summary>
            public Board(string options = "", params string[] links)
            {
                this.links = links;
                string script = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(script, "stubs/board407/board407.py"))) script = Path.GetDirectoryName(script.TrimEnd('/'));
                // The script gets its options first, then the folder, then the links, so
                // "--bad-cell 100" at 273 comes before the positional arguments.
                process = Process.Start(new ProcessStartInfo("python3", string.Join(" ", Path.Combine(script, "stubs/board407/board407.py"), options, Folder, string.Join(" ", links))) { UseShellExecute = false });
                // Waits up to five seconds for the port and every link to exist; the result is
                // ignored, so a slow start shows up later as a failed open.
                PumpUntil(() => File.Exists(Port) && links.All(File.Exists));
            }

            public void Dispose()
            {
                // Kill ends the script at once, so it cannot remove its own links; that is why
                // they are deleted here before the folder.
                process.Kill();
                process.WaitForExit();
                foreach (string link in links) File.Delete(link);
                Directory.Delete(Folder, true);
            }
        }

        /// <summary>
        /// Polls every 20 ms and runs Application.DoEvents each time, so timers and invokes posted
        /// to this thread's forms are handled while the test waits; the last done() call gives the
        /// result at the deadline.
        /// </summary>
        static bool PumpUntil(Func<bool> done, int milliseconds = 5000)
        {
            for (DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds); !done() && DateTime.UtcNow < end; Thread.Sleep(20))
                Application.DoEvents();
            return done();
        }

        internal static T Get<T>(object owner, string field)
        {
            // GetField looks only at the runtime type, so a private field declared on a base class
            // is not found; a wrong name gives a NullReferenceException and a wrong T an
            // InvalidCastException.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static void Call(object owner, string method, params object[] args)
        {
            // An exception thrown inside the private method reaches the test wrapped in
            // TargetInvocationException.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        internal static void Click(Control control)
        {
            // Calling the protected OnClick raises Click even when the control is hidden, disabled
            // or on a tab that is not shown, unlike PerformClick, which checks that the button can
            // be selected.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        internal static Button Key(Control screen, string text)
        {
            // Only direct children are searched and the text must match exactly; First throws
            // InvalidOperationException when no button has it.
            return screen.Controls.OfType<Button>().First(b => b.Text == text);
        }

        static string Status(SSD_Bravelix.MainForm form) => Get<Label>(form, "_statusLabel").Text;

        /// <summary>The Bravelix form on its own, connected to the stand-in.</summary>
        static SSD_Bravelix.MainForm Bravelix(Board board)
        {
            var form = new SSD_Bravelix.MainForm();
            form.Show();
            Call(form, "OpenPort", board.Port, 115200);
            return form;
        }

        static BratetecLink Link(Board board, int module = 0)
        {
            var link = new BratetecLink();
            link.Open(board.Port, 115200);
            // Picks the module later commands address; tests pass 2, 4 and 6 to reach modules
            // other than T0.
            link.SetCanDevice(module);
            return link;
        }

        [Fact]
        public void CmdProcessorReadsTheBoardsLineForms()
        {
            // Every event is recorded as a tagged string in one list, so a single comparison
            // checks both the order of the events and their arguments.
            var seen = new List<string>();
            var processor = new CmdProcessor();
            processor.BratetecLineText += (i, text) => seen.Add("L" + i + " " + text);
            // ToArgb adds full alpha, so the value 65280 (0x00FF00) is recorded as FF00FF00 and
            // 40960 (0xA000) as FF00A000.
            processor.BratetecLineColor += (i, color) => seen.Add("l" + i + " " + color.ToArgb().ToString("X"));
            processor.BratetecButtonText += (i, text) => seen.Add("B" + i + " " + text);
            processor.BratetecButtonColor += (i, color) => seen.Add("b" + i + " " + color.ToArgb().ToString("X"));
            processor.DiagLineText += (i, text) => seen.Add("diag" + i + " " + text);
            processor.StatusText += text => seen.Add("s " + text);
            processor.ProcessStatus += text => seen.Add("status " + text);
            processor.TuneRangeReceived += (start, stop) => seen.Add("range " + start + " " + stop);
            processor.TunePointReceived += (tone, f, p) => seen.Add("point " + tone + " " + f + " " + p);
            processor.TuneFinished += () => seen.Add("finished");
            // "r T0 9400 5" without the '*', "X1" and "L*x" with no index are expected to raise
            // nothing at all.
            foreach (string line in new[] { "L0*READY", "l3*65280", "B13*PROG", "b15*40960", "L10*a,b", "s*Saved", "R*1 2 3",
                "P*1 150 30 50 28 1", "r T0 9400 5", "A T254 9500 9300 9800", "r*T0 9400 5 9999 7 9401 0 9402 3", "A T255", "X1", "L*x" })
                processor.HandleLine(line);
            // "P*1 150 30 50 28 1" loses its first field and names the other five; "A T254 9500
            // 9300 9800" reports its last two numbers as the range; of the four pairs after
            // "r*T0", 9999 (outside 9300 to 9800) and 9401 with 0 are dropped, and the fourth
            // comes out as point 3; "A T255" ends the tune.
            Assert.Equal(new[] { "L0 READY", "l3 FF00FF00", "B13 PROG", "b15 FF00A000", "diag0 a,b", "s Saved", "status R 1 2 3",
                "status Pwr=150 Time=30 Duty=50 Left=28 Mode=1", "range 9300 9800", "point 0 9400 5", "point 3 9402 3", "finished" }, seen);
        }

        /// <summary>
        /// openpty writes the slave device path into name, which the code under test opens by path,
        /// while the test reads and writes the master descriptor directly; zero termios and window
        /// size leave the defaults.
        /// </summary>
        [DllImport("libc")] internal static extern int openpty(out int master, out int slave, StringBuilder name, IntPtr termios, IntPtr size);
        [DllImport("libc")] static extern int read(int fd, byte[] buffer, int count);
        [DllImport("libc")] internal static extern int write(int fd, byte[] buffer, int count);
        [DllImport("libc")] internal static extern int close(int fd);

        [Fact]
        public void BratetecSerialAcksEachLfAndFramesTheLines()
        {
            var name = new StringBuilder(64);
            Assert.Equal(0, openpty(out int master, out int slave, name, IntPtr.Zero, IntPtr.Zero));
            var lines = new List<string>();
            using (var serial = new BratetecSerial())
            {
                serial.LineReceived += line => { lock (lines) lines.Add(line); };
                serial.Open(name.ToString(), 115200);
                // Code page 28591 (Latin-1) maps each char to the byte of the same value, so 0xE0
                // and 0x89 go out as single bytes. The string is split because C#'s \x escape
                // takes up to four hex digits: "\x03CD" would be one char.
                byte[] data = Encoding.GetEncoding(28591).GetBytes("\x06" + "AB\x03" + "CD\r\n\nE\xE0\x89" + "F\n");
                write(master, data, data.Length);
                // Three LFs arrive but two lines are expected: "AB" before the 0x03 and the empty
                // line between two LFs are not raised, the CR is stripped, and the two high bytes
                // come back as U+00E0 and U+0089.
                Assert.True(PumpUntil(() => { lock (lines) return lines.Count == 2; }));
                Assert.Equal(new[] { "CD", "E\u00E0\u0089F" }, lines);
                var got = new byte[16];
                // One ACK (6) goes back per LF, three in all, the LF ending the empty line
                // included.
                Assert.Equal(new byte[] { 6, 6, 6 }, got.Take(read(master, got, got.Length)));
                serial.SendLine("M623 I8");
                // SendLine adds a single LF and no CR.
                Assert.Equal("M623 I8\n", Encoding.ASCII.GetString(got, 0, read(master, got, got.Length)));
            }
            close(slave);
            close(master);
        }

        [Fact]
        public void Crc32ItuIsTheStandardCrc32()
        {
            // 0xCBF43926 is the standard CRC-32 check value for the ASCII digits 1 to 9; an empty
            // input gives 0 because the all-ones start value is inverted again at the end.
            Assert.Equal(0xCBF43926u, BratetecLink.Crc32Itu(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(0u, BratetecLink.Crc32Itu(new byte[0]));
        }

        [Fact]
        public void FlashTabConnectsIdentifiesAndWritesAnImageThatVerifies()
        {
            string image = Path.GetTempFileName();
            // 1001 bytes of a repeating pattern (i*13 cut to a byte), deliberately not a multiple
            // of four.
            File.WriteAllBytes(image, Enumerable.Range(0, 1001).Select(i => (byte)(i * 13)).ToArray());
            // The expected CRC covers the image padded with three 0xFF bytes to 1004, a multiple
            // of four and the size the log reports at 263.
            uint crc = BratetecLink.Crc32Itu(File.ReadAllBytes(image).Concat(new byte[] { 0xFF, 0xFF, 0xFF }).ToArray());
            using (var board = new Board())
            using (var form = new Mainform())
            {
                form.Show();
                Bratetec407Flash.MainForm tool = form.flashTool;
                Get<TabControl>(form, "tabs").SelectedTab = (TabPage)tool.Parent;
                RichTextBox log = Get<RichTextBox>(tool, "txtLog");
                ToolStripStatusLabel status = Get<ToolStripStatusLabel>(tool, "lblStatus");
                ComboBox port = Get<ComboBox>(tool, "cmbPort");
                // Clearing the selection makes the typed Text the port that is used, not an item
                // of the listed ports.
                port.SelectedIndex = -1;
                port.Text = board.Port;
                Click(Get<Button>(tool, "btnConnect"));
                // The connect ends with status "Done", and its identify output must show the
                // 2048-byte app flash the script reports.
                Assert.True(PumpUntil(() => status.Text == "Done", 10000));
                Assert.Contains("APPFLASH SIZE 2048", log.Text);
                Get<TextBox>(tool, "txtAppPath").Text = image;
                Click(Get<Button>(tool, "btnFlashApp"));
                Assert.True(PumpUntil(() => status.Text == "Done", 30000));
                // Only the log from the last write report onward is searched, so the VALID printed
                // by the earlier connect cannot pass the check.
                Assert.Contains("VALID", log.Text.Substring(log.Text.LastIndexOf("APP WRITE OK T0 size 1004 CRC 0x" + crc.ToString("X8"))));
                form.Close();
            }
            File.Delete(image);
        }

        [Fact]
        public void FlashOfABoardWithABadCellFailsTheVerify()
        {
            byte[] image = Enumerable.Range(0, 1001).Select(i => (byte)(i * 13)).ToArray();
            using (var board = new Board("--bad-cell 100"))
            using (BratetecLink link = Link(board))
            {
                // With a bad cell at 100 the written image cannot verify, so WriteAppBinary is
                // expected to throw with a message holding the script's COMPUTED value; the token
                // is never cancelled.
                var error = Assert.Throws<InvalidOperationException>(() => link.WriteAppBinary(image, null, CancellationToken.None));
                Assert.Contains("not VALID", error.Message);
                Assert.Contains("COMPUTED", error.Message);
            }
        }

        [Fact]
        public void FlashLinkConnectsAndIdentifiesTheModules()
        {
            using (var board = new Board())
            using (BratetecLink link = Link(board))
            {
                // The pattern wants the app banner, then on a later line the 2048 size, a CRC and
                // VALID.
                Assert.Matches("AP_Bratetec407.*\nAPPFLASH SIZE 2048 CRC .* VALID", link.Identify(3000));
                link.SetCanDevice(4);
                Assert.Contains("T4 APPFLASH SIZE 2048", link.Identify(3000));
                link.SetCanDevice(6);
                // Module 6 is expected never to answer, so Identify gives up after 500 ms with
                // TimeoutException.
                Assert.Throws<TimeoutException>(() => link.Identify(500));
            }
        }

        [Fact]
        public void FlashLinkKeepsTheRemoteTargetWhenT0RefusesTheHold()
        {
            var name = new StringBuilder(64);
            Assert.Equal(0, openpty(out int master, out int slave, name, IntPtr.Zero, IntPtr.Zero));
            // Plays the board by hand: reads the master end until the link has sent "M859 T0",
            // then answers with a refusal line and an ACK byte.
            var board = new Thread(() =>
            {
                var got = new StringBuilder();
                var buffer = new byte[256];
                // The text check runs before each read, so the loop stops once the collected text
                // holds the command, or when read returns 0 or -1.
                for (int n; !got.ToString().Contains("M859 T0") && (n = read(master, buffer, buffer.Length)) > 0;)
                    got.Append(Encoding.ASCII.GetString(buffer, 0, n));
                byte[] refusal = Encoding.ASCII.GetBytes("APPFLASH FAIL T0 busy\n\x06");
                write(master, refusal, refusal.Length);
            }) { IsBackground = true };
            board.Start();
            using (var link = new BratetecLink())
            {
                link.Open(name.ToString(), 115200);
                link.SetCanDevice(2);
                // With module 2 selected the write still addresses T0 first, and the refusal text
                // must reach the exception message.
                Assert.Contains("FAIL T0 busy", Assert.Throws<InvalidOperationException>(() => link.WriteAppBinary(new byte[32], null, CancellationToken.None)).Message);
                // The refused hold must not leave the link switched to T0: the selected module is
                // still 2.
                Assert.Equal(2, link.CanDevice);
            }
            close(slave);
            close(master);
        }

        [Fact]
        public void FlashLinkJumpsToBlAndBackToApp()
        {
            using (var board = new Board())
            using (BratetecLink link = Link(board))
            {
                // JumpToBl answers with a stay-in-bootloader line; Identify then shows the
                // bootloader banner, and JumpToApp both confirms the jump and returns the app
                // banner.
                Assert.Contains("APPFLASH STAY BL T0 local", link.JumpToBl(3000));
                Assert.Contains("BL_Bratetec407", link.Identify(3000));
                string app = link.JumpToApp(3000);
                Assert.Contains("APPFLASH JUMP APP T0", app);
                Assert.Contains("AP_Bratetec407", app);
            }
        }

        [Fact]
        public void FlashLinkErasesTheApp()
        {
            using (var board = new Board())
            using (BratetecLink link = Link(board, 2))
            {
                // Erase is refused while T2 still runs its app; after JumpToBl it succeeds,
                // leaving size 0 and an INVALID image, which JumpToApp then refuses to start.
                Assert.Contains("FAIL T2 not in BL", Assert.Throws<InvalidOperationException>(() => link.EraseApp(3000)).Message);
                link.JumpToBl(3000);
                Assert.Contains("APPFLASH ERASE OK T2", link.EraseApp(3000));
                Assert.Contains("T2 APPFLASH SIZE 0 CRC FFFFFFFF COMPUTED 00000000 INVALID", link.Identify(3000));
                Assert.Contains("no valid APP", Assert.Throws<InvalidOperationException>(() => link.JumpToApp(3000)).Message);
            }
        }

        [Fact]
        public void FlashLinkWritesTheSoapSettingsAndSendsATypedCommand()
        {
            string soap = Path.GetTempFileName();
            // The blank middle line is dropped, so two lines are sent and the board's soap.txt
            // holds them with LF endings.
            File.WriteAllLines(soap, new[] { "POWER=150", "", "TIME=30" });
            using (var board = new Board())
            using (BratetecLink link = Link(board))
            {
                Assert.Equal("SOAP WRITE OK lines 2", link.WriteSoapFile(soap, null, CancellationToken.None));
                Assert.Equal("POWER=150\nTIME=30\n", File.ReadAllText(Path.Combine(board.Folder, "soap.txt")));
                Assert.Contains("T2 APPFLASH SIZE", link.SendLine("M860 T2", null, 3000));
                // An unknown command comes back as the board's error text in the reply, not as an
                // exception.
                Assert.Contains("Unknown command: HELLO", link.SendLine("HELLO", null, 3000));
            }
            File.Delete(soap);
        }

        [Fact]
        public void MainformHoldsTheBoardPortAndLendsItToTheFlashTool()
        {
            // A random name from COM100 to COM999 avoids a real port or a leftover link; the
            // previous SimpleSerialPort is put back in finally.
            string com = "COM" + new System.Random().Next(100, 1000), remembered = SsdSettings.SimpleSerialPort;
            string card = Path.Combine(Path.GetTempPath(), "sc01-" + Guid.NewGuid().ToString("N") + ".bin");
            File.WriteAllBytes(card, Enumerable.Range(0, 1234).Select(i => (byte)(i * 7)).ToArray());
            SsdSettings.SimpleSerialPort = com;
            try
            {
                using (var board = new Board("", Path.Combine(Environment.CurrentDirectory, com)))
                using (var form = new Mainform())
                {
                    bool sdDone = false, eraseDone = false;
                    string toolStatus = "";
                    form.flashTool.Sc01SdFinished += () => sdDone = true;
                    form.flashTool.EraseAppFinished += () => eraseDone = true;
                    form.flashTool.Sc01SdStatus += text => toolStatus = text;
                    form.Show();
                    Get<TabControl>(form, "tabs").SelectedTab = (TabPage)form.bravelix.Parent;
                    Label[] rows = Get<Label[]>(Get<BratetecScreen>(form.bravelix, "_bratetec"), "_lines");
                    // Nothing here opens the port: the banner in row 0 shows that Mainform opened
                    // the remembered port, through the link named com in the working folder.
                    Assert.True(PumpUntil(() => rows[0].Text.StartsWith("BRATETEC 407")));
                    Call(form.bravelix, "ShowNamedScreen", "simple");
                    // Key 5 is expected to go out as "G6 B5" and come back as row 4 showing 5,
                    // both visible in the comm screen's log.
                    Click(Get<Button[]>(Get<BratetecScreen>(form.bravelix, "_bratetec"), "_keys")[5]);
                    Assert.True(PumpUntil(() => rows[4].Text == "5"));
                    string comm = Get<TextBox>(Get<CommScreen>(form.bravelix, "_comm"), "_logBox").Text;
                    Assert.Contains("TX G6 B5", comm);
                    Assert.Contains("RX L4*5", comm);

                    form.SendFileToSc01Card(card);
                    Assert.True(PumpUntil(() => sdDone, 10000));
                    Assert.Equal("SD DONE 1234/1234 lines 13", toolStatus);
                    // The display stream the lend stopped runs again.
                    rows[0].Text = "";
                    Assert.True(PumpUntil(() => rows[0].Text.StartsWith("BRATETEC 407")));
                    // The file the board stored under its sd folder must equal the card image byte
                    // for byte.
                    Assert.Equal(File.ReadAllBytes(card), File.ReadAllBytes(Path.Combine(board.Folder, "sd", Path.GetFileName(card))));
                    form.EraseAmplifierApp();
                    // The erase counts as done only when the tool reports it and Mainform's
                    // boardSerial is open again, the port having been handed back.
                    Assert.True(PumpUntil(() => eraseDone && Get<BratetecSerial>(form, "boardSerial").IsOpen, 20000));
                    Assert.Equal("Done", toolStatus);
                    form.Close();
                }
            }
            finally
            {
                SsdSettings.SimpleSerialPort = remembered;
                File.Delete(card);
            }
        }

        [Fact]
        public void BravelixConnectsFromToolbarAndSettingsAndRemembersThePort()
        {
            string device = "/dev/ttyUSB" + new System.Random().Next(100, 1000);
            using (var board = new Board("", device))
            {
                using (var form = new SSD_Bravelix.MainForm())
                {
                    form.Show();
                    Get<ComboBox>(form, "_portCombo").SelectedItem = device;
                    Click(Get<Button>(form, "_connectButton"));
                    Assert.True(Get<BratetecSerial>(form, "_serial").IsOpen);
                    // The connect writes the device and baud rate, joined by '|', to the port
                    // file.
                    Assert.Equal(device + "|115200", File.ReadAllText(PortFile));
                    Assert.True(PumpUntil(() => Status(form).StartsWith("R ")));
                    // The same button toggles, so a second click closes the port.
                    Click(Get<Button>(form, "_connectButton"));
                    Assert.False(Get<BratetecSerial>(form, "_serial").IsOpen);
                    SettingsScreen settings = Get<SettingsScreen>(form, "_settings");
                    Get<ComboBox>(settings, "_portCombo").SelectedItem = device;
                    Click(Key(settings, "Connect"));
                    Assert.True(Get<BratetecSerial>(form, "_serial").IsOpen);
                    form.Close();
                }
                using (var again = new SSD_Bravelix.MainForm())
                    Assert.Equal(device, Get<ComboBox>(again, "_portCombo").SelectedItem);
            }
        }

        [Fact]
        public void BravelixSplashGoesHomeAndTheTilesRouteTheScreens()
        {
            using (var form = new SSD_Bravelix.MainForm())
            {
                form.Show();
                Control.ControlCollection screen = Get<Panel>(form, "_screenHost").Controls;
                Assert.IsType<SplashScreen>(screen[0]);
                // The splash screen gives way to the home screen by itself, within eight seconds.
                Assert.True(PumpUntil(() => screen[0] is HomeScreen, 8000));
                foreach (var tile in new Dictionary<string, Type> { { "TUNE", typeof(TuneScreen) }, { "BRATETEC", typeof(BratetecScreen) },
                    { "SIMPLE", typeof(CommScreen) }, { "SETTINGS", typeof(SettingsScreen) }, { "BLE", typeof(BleScreen) }, { "WIFI", typeof(PlaceholderScreen) } })
                {
                    // Tiles are found by their exact text as Labels inside the home screen's
                    // Panels; after each route, menu item 0 must bring the home screen back.
                    Click(screen[0].Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Label>()).First(l => l.Text == tile.Key));
                    Assert.IsType(tile.Value, screen[0]);
                    Get<MenuStrip>(form, "_menu").Items[0].PerformClick();
                    Assert.IsType<HomeScreen>(screen[0]);
                }
                form.Close();
            }
        }

        [Fact]
        public void TuneScanPlotsThePointsAnalyzeApplySaveToggleClearAndStop()
        {
            using (var board = new Board())
            using (SSD_Bravelix.MainForm form = Bravelix(board))
            {
                TuneScreen tune = Get<TuneScreen>(form, "_tune");
                // The array is read once, so CLEAR and a new SCAN are expected to reuse and clear
                // this same array in place; Plotted counts its nonzero cells.
                ushort[,] points = Get<ushort[,]>(tune, "_scanPoints");
                int Plotted() => points.Cast<ushort>().Count(p => p > 0);
                Click(Key(tune, "SCAN"));
                Assert.True(PumpUntil(() => Get<bool>(tune, "_captureEnabled")));
                Assert.True(PumpUntil(() => !Get<bool>(tune, "_captureEnabled")));
                // 6 × 101 = 606: every cell of a full scan is nonzero.
                Assert.Equal(6 * 101, Plotted());
                Click(Key(tune, "ANALYZE"));
                // Six peaks 70 apart, from 9370 to 9720; Apply is expected to set RF5, the sixth,
                // to 9720.
                Assert.Equal(new[] { "9370", "9440", "9510", "9580", "9650", "9720" }, Get<Label[]>(tune, "_peakLabels").Select(l => l.Text));
                Click(Key(tune, "Apply"));
                Assert.True(PumpUntil(() => Status(form) == "RF5 set to 9720"));
                Click(Key(tune, "SAVE"));
                Assert.True(PumpUntil(() => Status(form) == "Saved RF 9370 9440 9510 9580 9650 9720"));
                Click(Get<Button[]>(tune, "_channelButtons")[0]);
                bool[] visible = Get<bool[]>(tune, "_channelVisible");
                // Channel button 0 hides channel 0; of the first seven flags only 1 to 5 stay set.
                Assert.Equal(new[] { false, true, true, true, true, true, false }, visible.Take(7));
                Click(Key(tune, "CLEAR"));
                Assert.Equal(0, Plotted());
                Click(Key(tune, "SCAN"));
                Assert.True(PumpUntil(() => Plotted() > 0));
                Click(Key(tune, "STOP"));
                Assert.False(Get<bool>(tune, "_captureEnabled"));
                Thread.Sleep(300);
                Application.DoEvents();
                // STOP turns capture off at once; 300 ms later the count lies between 1 and 600,
                // below the 606 of a full scan, so the stop cut the scan short.
                Assert.InRange(Plotted(), 1, 6 * 100);
                form.Close();
            }
        }

        [Fact]
        public void BratetecKeypadSetsTheRowsKeyColoursAndStatusLine()
        {
            using (var board = new Board())
            using (SSD_Bravelix.MainForm form = Bravelix(board))
            {
                BratetecScreen keypad = Get<BratetecScreen>(form, "_bratetec");
                Label[] rows = Get<Label[]>(keypad, "_lines");
                Button[] keys = Get<Button[]>(keypad, "_keys");
                // Key 13 then keys 1, 5 and 0 are expected to make row 4 show 150 and key 13 read
                // POWER.
                foreach (int key in new[] { 13, 1, 5, 0 }) Click(keys[key]);
                Assert.True(PumpUntil(() => rows[4].Text == "150" && keys[13].Text == "POWER"));
                Assert.Equal("SET POWER", rows[3].Text);
                Click(keys[14]);
                Click(keys[15]);
                // Keys 14 and 15 start the run: row 3 turns green, key 16 red, and the status
                // follows the Pwr= form.
                Assert.True(PumpUntil(() => rows[3].Text == "RUNNING"));
                Assert.Equal("POWER 150 W   TIME 30 s", rows[1].Text);
                Assert.Equal(Color.FromArgb(0, 255, 0), rows[3].ForeColor);
                Assert.Equal(Color.FromArgb(0xC0, 0, 0), keys[16].BackColor);
                Assert.True(PumpUntil(() => Status(form).StartsWith("Pwr=150 Time=30 Duty=50 Left=")));
                Click(keys[16]);
                // Key 16 stops the run: it goes back to dark grey and the status returns to the "R
                // " form.
                Assert.True(PumpUntil(() => keys[16].BackColor == Color.FromArgb(0x40, 0x40, 0x40) && Status(form).StartsWith("R ")));
                form.Close();
            }
        }

        [Fact]
        public void DiagLatchBackForwardClearAndSliderShowTheCsvLines()
        {
            using (var board = new Board())
            using (SSD_Bravelix.MainForm form = Bravelix(board))
            {
                DiagScreen diag = Get<DiagScreen>(form, "_diag");
                BratetecLineView[] lines = Get<BratetecLineView[]>(diag, "_lines");
                Click(Key(diag, "DIAG LCD"));
                // DIAG LCD latches the view, after which the first line is expected to end with
                // "RX byte 11".
                Assert.True(PumpUntil(() => lines[0].RawLine.EndsWith("RX byte 11")));
                Assert.True(Get<bool>(diag, "_diagLatched"));
                // The last of the LineCount lines must lie inside the parent's client area, so
                // every line fits.
                Assert.InRange(lines[DiagScreen.LineCount - 1].Bottom, 0, lines[0].Parent.ClientSize.Height);
                // Sixteen presses of '-' move the view back until row 3 holds "RX M623 I4" and row
                // 4 is empty.
                for (int i = 0; i < 16; i++) Click(Key(diag, "-"));
                Assert.True(PumpUntil(() => lines[3].RawLine.EndsWith("RX M623 I4") && lines[4].RawLine == ""));
                // BACK and FORWORD step the view, moving row 3 to "RX M623 I7" and then to "RX
                // byte 15".
                Click(Key(diag, "<<BACK"));
                Assert.True(PumpUntil(() => lines[3].RawLine.EndsWith("RX M623 I7")));
                Click(Key(diag, "FORWORD>>"));
                Assert.True(PumpUntil(() => lines[3].RawLine.EndsWith("RX byte 15")));
                Click(Key(diag, "CLR"));
                // CLR empties every line at once, so no wait is needed.
                Assert.True(lines.All(l => l.RawLine == ""));
                form.Close();
            }
        }

        [Fact]
        public void CommLogShowsTheWireWhileShown()
        {
            using (var board = new Board())
            using (SSD_Bravelix.MainForm form = Bravelix(board))
            {
                Call(form, "ShowNamedScreen", "simple");
                // The key is pressed on the keypad while the comm screen is shown, which is when
                // its log records the wire: "G6 B7" out and "L4*7" back.
                Click(Get<Button[]>(Get<BratetecScreen>(form, "_bratetec"), "_keys")[7]);
                TextBox log = Get<TextBox>(Get<CommScreen>(form, "_comm"), "_logBox");
                Assert.True(PumpUntil(() => log.Text.Contains("RX L4*7")));
                Assert.Contains("TX G6 B7", log.Text);
                form.Close();
            }
        }
    }
}
