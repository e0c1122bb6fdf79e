/*
 * Runs CALLANOR's MainForm against Python peer scripts from the stubs folder (the board407
 * amplifier, a SECS-I host on a serial end, an HSMS host over TCP) and a TCP client for OPC, and
 * checks SECS-I block building, queueing, the serial ring buffer and the Q and U line parsers
 * directly. Every form test goes through WithForm, which always stops OPC and closes the form;
 * peers are disposed earlier by their using blocks, so they stop while the form still runs.
 * Buttons are fired through reflection so their page need not be shown, and PumpUntil runs the
 * message loop while replies arrive. It returns nothing, so the assertion after it is what fails
 * on a timeout. The shared collection name keeps these tests and Board407Tests from running in
 * parallel.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CALLANOR;
using CALLANOR.Control;
using CALLANOR.Model;
using Secs4Net;
using Xunit;

namespace SharpSerialDisplay.Tests
{
    /// <summary>
    /// CALLANOR's links, through its views as MainForm joins them, against the stand-ins in stubs/
    /// (each test starts its peers and stops them), and the SECS-I, SML and Q / U line rules.
    /// </summary>
    [Collection("CALLANOR.MainForm")]
    public class CallanorLinkTests
    {
        /// <summary>
        /// Found once for the class; if the folder is missing, the exception surfaces as a
        /// TypeInitializationException in every test.
        /// </summary>
        static readonly string Stubs = FindStubs();

        static string FindStubs()
        {
            // Walks up from the test binaries' folder to the first one whose stubs folder holds
            // secs1host.
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "stubs", "secs1host"))) return Path.Combine(d.FullName, "stubs");
            throw new DirectoryNotFoundException("stubs");
        }

        /// <summary>A stand-in program (python3 stubs/...), started in a folder of its own; its output is kept.</summary>
        sealed class Peer : IDisposable
        {
            readonly Process process;
            readonly StringBuilder output = new StringBuilder();
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "callanor-" + Guid.NewGuid().ToString("N"));

            public Peer(string script, Func<string, string[]> args)
            {
                // Unlike Board in Board407Tests, the folder is created here before the script
                // starts.
                Directory.CreateDirectory(Folder);
                // -u keeps Python's output unbuffered, so each printed line reaches the handlers
                // as it is written; args gets the folder so a peer can place its port inside it.
                ProcessStartInfo start = new ProcessStartInfo("python3", "-u " + Path.Combine(Stubs, script) + " " + string.Join(" ", args(Folder)))
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                process = Process.Start(start);
                // Both streams feed one builder under a lock, because the handlers run on pool
                // threads; a null Data at end of stream adds an empty line.
                process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // The first line of output is taken as the sign the script is ready; after ten
                // seconds the constructor goes on regardless.
                PumpUntil(() => Output.Length > 0, 10000);
            }

            public string Output { get { lock (output) return output.ToString(); } }

            /// <summary>SIGTERM first, so the stand-in removes its port links.</summary>
            public void Dispose()
            {
                if (!process.HasExited) Process.Start("kill", process.Id.ToString()).WaitForExit();
                // Three seconds are allowed for the script to exit on SIGTERM before Kill forces
                // it.
                if (!process.WaitForExit(3000)) process.Kill();
                process.WaitForExit();
                Directory.Delete(Folder, true);
            }
        }

        static void PumpUntil(Func<bool> done, int milliseconds)
        {
            for (DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds); !done() && DateTime.UtcNow < end; Thread.Sleep(20))
                Application.DoEvents();
        }

        static T Find<T>(System.Windows.Forms.Control root, string name) where T : System.Windows.Forms.Control
        {
            // Searches all descendants by Name; a missing name throws IndexOutOfRangeException
            // from [0].
            return (T)root.Controls.Find(name, true)[0];
        }

        static string Log(System.Windows.Forms.Control view)
        {
            // The panel's first child holds the log text; the test at 831 treats it as a
            // RichTextBox.
            return Find<HLogPanel>(view, "logPanel").Controls[0].Text;
        }

        /// <summary>A press on an HCheckBox (it toggles on mouse down).</summary>
        static void Press(HCheckBox box)
        {
            // A left press at (5, 5) with one click is enough, since the box toggles on mouse
            // down.
            typeof(HCheckBox).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }

        /// <summary>Picks a port the stand-in made after the view listed the machine's ports.</summary>
        static void Pick(HComboBox ports, string port)
        {
            ports.Add(port);
            ports.SelectedItem = port;
        }

        /// <summary>CALLANOR's window for one test, closed (OPC stopped, HSMS disposed) and cleaned up however the test ends.</summary>
        static void WithForm(Action<MainForm> test, Action cleanUp = null)
        {
            MainForm form = CallanorTests.Open();
            try { test(form); }
            finally
            {
                form.OPCObject.StopServer();
                CallanorTests.Close(form);
                cleanUp?.Invoke();
            }
        }

        /// <summary>A button's click, whether or not its page is the one shown.</summary>
        static void Click(System.Windows.Forms.Control view, string button)
        {
            typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<Button>(view, button), new object[] { EventArgs.Empty });
        }

        /// <summary>The amplifier (stubs/board407) on RSS02, connected; comName: under that name (a link in the working folder).</summary>
        static Peer Amplifier(MainForm form, string comName = null)
        {
            // With no name, Combine with "" gives the working folder itself, which is then unused,
            // since only the folder is passed.
            string link = Path.Combine(Environment.CurrentDirectory, comName ?? "");
            Peer amplifier = new Peer("board407/board407.py", folder => comName == null ? new[] { folder } : new[] { folder, link });
            // The view is pointed either at the named link or at the ttyBoard end inside the
            // peer's folder.
            Pick(Find<HComboBox>(form.SettingsView, "cmbPort02"), comName ?? Path.Combine(amplifier.Folder, "ttyBoard"));
            Click(form.SettingsView, "btnConnectRss02");
            // The connect is expected to open the port before the click returns.
            Assert.True(form.SimpleSerialObject.IsOpen);
            return amplifier;
        }

        [Fact]
        public void SecsIHostGetsTheRepliesAndTheRecipeReachesTheAmplifier()
        {
            WithForm(form =>
            {
                // Both SECS-I logs are switched on, or the lines checked at 715 and 716 would
                // never be written.
                form.settings.SecsSerialInLog = form.settings.SecsSerialOutLog = true;
                using (Peer amplifier = Amplifier(form))
                using (Peer host = new Peer("secs1host/secs1host.py", folder => new[] { Path.Combine(folder, "secs1") }))
                {
                    Click(form.SettingsView, "btnStartProcess");
                    Click(form.SettingsView, "btnQuery");
                    PumpUntil(() => form.liveVariables.Power1 > 0, 5000);
                    // Taken now, to compare with the values the host prints for its S1F5.
                    int power = form.liveVariables.Power1, temperature = form.liveVariables.TC1;
                    Pick(Find<HComboBox>(form.SettingsView, "cmbPort01"), Path.Combine(host.Folder, "secs1"));
                    Click(form.SettingsView, "btnConnectRss01");
                    // The host prints "done" after its nine exchanges; its output holds the count
                    // of good and failed ones.
                    PumpUntil(() => host.Output.Contains("done"), 30000);
                    Assert.Contains("done 9 ok 0 failed", host.Output);
                    Assert.Contains("S1F5 -> S1F6 ok power " + power + " temperature " + temperature, host.Output);
                    // S2F21 on and off reached the amplifier; S7F3's recipe (time 45, power 80) too: U1 reads it back
                    Click(form.SettingsView, "btnQuery");
                    // A fresh query is expected to find the amplifier stopped: flag 0 and no
                    // power.
                    PumpUntil(() => form.liveVariables.DisplayFlag == 0, 3000);
                    Assert.Equal(0, form.liveVariables.Power1);
                    Click(form.SettingsView, "btnUpdateRecipe");
                    PumpUntil(() => form.RecipeVaribes.ProcessTime == 45, 3000);
                    Assert.Equal(80, form.RecipeVaribes.DesiredPower);
                    // log, lights and the diagnostics page
                    Assert.Contains("<< 'S7F3' W", Log(form.SettingsView));
                    Assert.Contains(">> S9F7", Log(form.SettingsView));
                    // Waits for all nine passes to be counted before the counters are read.
                    PumpUntil(() => Find<HEditor>(form.SettingsView, "etXmtPass").Text == "9", 3000);
                    Assert.Equal("65545", Find<HEditor>(form.SettingsView, "etRcvSystemBytes").Text);
                    Assert.Equal("0", Find<HEditor>(form.SettingsView, "etXmtFail").Text);
                    Assert.Equal("9", Find<HEditor>(form.SettingsView, "etXmtPass").Text);
                    // The received checksum must equal the one computed from the block.
                    Assert.Equal(Find<HEditor>(form.SettingsView, "etRcv").Text, Find<HEditor>(form.SettingsView, "etRcvCalcuated").Text);
                    Assert.True(Find<HStatusPanel>(form.SettingsView, "statusPanelRss01").EnabledStatus);
                    // The connect button toggles, so this click closes SECS-I and turns its status
                    // light off.
                    Click(form.SettingsView, "btnConnectRss01");
                    Assert.False(form.Secs1Sever.IsOpen);
                    Assert.False(Find<HStatusPanel>(form.SettingsView, "statusPanelRss01").EnabledStatus);
                }
            });
        }

        [Fact]
        public void SimpleSerialButtonsQAndUFillThePagesAndThePortIsRemembered()
        {
            string remembered = SsdSettings.SimpleSerialPort;
            WithForm(form =>
            {
                form.settings.SimpleSerialInLog = form.settings.SimpleSerialOutLog = true;
                // Clicks a button and checks the line it is expected to send in the outgoing log.
                void Send(string button, string line)
                {
                    Click(form.SettingsView, button);
                    Assert.Contains(">> " + line, Log(form.SettingsView));
                }
                using (Peer amplifier = Amplifier(form, "COM96"))
                {
                    // Connecting under COM96 stores that name in SsdSettings; cleanUp restores the
                    // old value after the form closes.
                    Assert.Equal("COM96", SsdSettings.SimpleSerialPort);
                    Click(form.SettingsView, "btnSendPing");
                    PumpUntil(() => Log(form.SettingsView).Contains("ACK (0x06)"), 3000);
                    Send("btnStartProcess", "O1");
                    Send("btnQuery", "Q1");
                    // Q1 must fill the settings and OPC views with the same live values and add a
                    // status history entry with flag 1.
                    PumpUntil(() => form.liveVariables.DisplayFlag == 1, 3000);
                    Assert.Equal(form.liveVariables.Power1.ToString(), Find<HEditor>(form.SettingsView, "etVarPower1").Text);
                    Assert.Equal(form.liveVariables.Power1.ToString(), Find<HEditor>(form.OPCView, "etVarPower1").Text);
                    Assert.Equal(1, MainForm.StatusHistory[MainForm.StatusHistory.Count - 1].DisplayFlag);
                    Send("btnStopProcess", "o1");
                    Send("btnStartLogging", "L1");
                    // After the stop (o1) and L1, the flag is expected back at 0.
                    PumpUntil(() => form.liveVariables.DisplayFlag == 0, 3000);
                    Send("btnStopLogging", "l1");
                    Send("btnCancelProcess", "X1");
                    Find<HEditor>(form.SettingsView, "etProcessTime").Text = "12";
                    Find<HEditor>(form.SettingsView, "etDesiredPower").Text = "34";
                    Find<HEditor>(form.SettingsView, "etDesiredTemp").Text = "56";
                    // D1 carries the three editor values, then two zeros.
                    Send("btnDownloadRecipe", "D1,12,34,56,0,0");
                    PumpUntil(() => Log(form.SettingsView).Contains("<< D1"), 3000);
                    // Emptying the shown recipe first means the values after U1 can only come from
                    // the amplifier's reply.
                    form.SettingsView.UpdateDesiredVariable(new RecipeVariableStructures());
                    Send("btnUpdateRecipe", "U1");
                    PumpUntil(() => Find<HEditor>(form.SettingsView, "etDesiredTemp").Text == "56", 3000);
                    Assert.Equal("12", Find<HEditor>(form.SettingsView, "etProcessTime").Text);
                    Assert.Equal("34", Find<HEditor>(form.OPCView, "etDesiredPower").Text);
                    Click(form.SettingsView, "btnConnectRss02");
                    Assert.False(form.SimpleSerialObject.IsOpen);
                }
            }, () => SsdSettings.SimpleSerialPort = remembered);
        }

        [Fact]
        public void HsmsStartsTheHostConnectsAndManualSendsGetReplies()
        {
            WithForm(form =>
            {
                form.settings.HSMSInLog = form.settings.HSMSOutLog = true;
                form.settings.HSMSSelectedApdater = Utils_Loopback();
                form.SettingsView.UpdateControl();
                Assert.Equal("127.0.0.1", Find<Label>(form.SettingsView, "lblIPAddress").Text);
                Click(form.SettingsView, "btnConnect");
                // The button reads STOP once HSMS has started, before any host has connected.
                Assert.Equal("STOP", Find<Button>(form.SettingsView, "btnConnect").Text);
                // The host starts after the form has started HSMS, so it can connect at once; the
                // folder is not used.
                using (Peer host = new Peer("hsmshost/hsmshost.py", folder => new[] { "127.0.0.1", "5000", "20" }))
                {
                    PumpUntil(() => Log(form.SettingsView).Contains("hello from hsmshost"), 5000);
                    Assert.True(form.HsmsSecsObject.Connected);
                    Assert.Contains("Device [127.0.0.1] Connected.", Log(form.SettingsView));
                    // The radio chooses HSMS as the link the message buttons send on.
                    Find<HRadio>(form.SettingsView, "rdoFuncHsms").Checked = true;
                    foreach (string message in new[] { "S1F1", "S1F5", "S2F19", "S2F21", "S7F1", "S7F3", "S7F5" })
                        Click(form.SettingsView, "btn" + message);
                    // Waits first for the host to print its last reply, then for the form to log
                    // that reply.
                    PumpUntil(() => host.Output.Contains("out S7F6"), 5000);
                    PumpUntil(() => Log(form.SettingsView).Contains("'S7F6'"), 2000);
                    // The host must see the S7F3 body the form builds, with its system bytes.
                    Assert.Contains("in S7F3 W 00000006 <L <B 0x01> <L <U2 1> <U2 94> <U2 128> <U2 255>>>", host.Output);
                    Assert.Contains(">> Sent the HSMS SECS Message 'S1F1'", Log(form.SettingsView));
                    Assert.Contains("<< 'S1F2'", Log(form.SettingsView));
                    Click(form.SettingsView, "btnConnect");
                    // Stopping is expected to make the host see a separate; then the form reports
                    // no connection and the button reads START again.
                    PumpUntil(() => host.Output.Contains("separate"), 5000);
                    Assert.False(form.HsmsSecsObject.Connected);
                    Assert.Equal("START", Find<Button>(form.SettingsView, "btnConnect").Text);
                }
            });
        }

        /// <summary>The index of the loopback adapter in the views' adapter list.</summary>
        static int Utils_Loopback()
        {
            System.Collections.ArrayList names = CALLANOR.Utils.Global.GetNICNames();
            foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                if (nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback) return names.IndexOf(nic.Description);
            return 0;
        }

        [Fact]
        public void LogSwitchesAndSecsFiltersWork()
        {
            WithForm(form =>
            {
                // The starting states are kept because each switch toggles; the clicks at 842 and
                // 843 put them back.
                bool hex = form.settings.EnabledHexLog, time = Find<HLogPanel>(form.SettingsView, "logPanel").VisibleTime;
                Click(form.SettingsView, "chkHex");
                Click(form.SettingsView, "btTimer");
                Assert.Equal(!hex, form.settings.EnabledHexLog);
                Assert.Equal(!time, form.settings.EnabledTimerLog);
                Assert.Equal(!time, Find<HLogPanel>(form.SettingsView, "logPanel").VisibleTime);
                form.settings.EnabledHexLog = true;
                form.settings.SecsSerialOutLog = true;
                // With hex and outgoing logging on, the S7F2 block is logged as hex bytes.
                form.AddSecsMessageLog(SecsSerialModel.s7f2message, DIRECTION.GOOUT);
                Assert.Contains("21 01 00", Log(form.SettingsView));
                Click(form.SettingsView, "btFirstLog");
                // btFirstLog moves the caret to the start of the log.
                Assert.Equal(0, ((RichTextBox)Find<HLogPanel>(form.SettingsView, "logPanel").Controls[0]).SelectionStart);
                Click(form.SettingsView, "btLastLog");
                Click(form.SettingsView, "btClean");
                Assert.Equal("", Log(form.SettingsView));
                HCheckBox all = Find<HCheckBox>(form.SettingsView, "chkFilterAll"), s7f3 = Find<HCheckBox>(form.SettingsView, "chkFilterS7F3");
                // Makes sure "all" starts checked, whatever earlier tests left.
                if (!all.Checked) Press(all);
                Press(s7f3);
                // Unchecking one message clears "all" too and makes the filter reject S7F3;
                // checking "all" again checks every message back.
                Assert.False(form.IsPassedFilterSecsMessage("S7F3"));
                Assert.False(all.Checked);
                Press(all);
                Assert.True(form.IsPassedFilterSecsMessage("S7F3") && s7f3.Checked);
                Click(form.SettingsView, "chkHex");
                Click(form.SettingsView, "btTimer");
            });
        }

        [Fact]
        public void RecipeAndSecsIParametersEditedAndSettingsFilesReadBack()
        {
            WithForm(form =>
            {
                int t1 = form.settings.Secs1Timer1_ReLoadValue;
                Find<HEditor>(form.SettingsView, "etTimer1ReLoadValue").Text = "7";
                Find<HEditor>(form.SettingsView, "etMaxTemp").Text = "88";
                // Editors write through on each change of Text: the recipe and the OPC view show
                // 88 at once.
                Assert.Equal(88, form.RecipeVaribes.MaximumProcessTemperature);
                Assert.Equal("88", Find<HEditor>(form.OPCView, "etMaxTemp").Text);
                form.settings = new Settings();
                form.LoadConfig(form.BratetecPiSettingsFilePath());
                // A blank Settings reloaded from the settings file gives 7 back, so the edit was
                // also saved to that file.
                Assert.Equal(7, form.settings.Secs1Timer1_ReLoadValue);
                string file = Path.GetTempFileName();
                form.SaveConfig(file);
                form.settings.Secs1Timer1_ReLoadValue = t1;
                // The default file gets the old value, while the copy saved just before keeps 7;
                // loading the copy and refreshing the view must show 7 again.
                form.SaveDefaultConfig();
                form.LoadConfig(file);
                form.UpdateView();
                File.Delete(file);
                Assert.Equal("7", Find<HEditor>(form.SettingsView, "etTimer1ReLoadValue").Text);
                // Setting the editor back is what restores the old value, since the editor writes
                // through.
                Find<HEditor>(form.SettingsView, "etTimer1ReLoadValue").Text = t1.ToString();
                // emptied fields count as 0
                int id = form.settings.DeviceID;
                Find<HEditor>(form.SettingsView, "etProcessTime").Text = "12";
                Find<HEditor>(form.SettingsView, "etProcessTime").Text = "";
                Assert.Equal(0, form.RecipeVaribes.ProcessTime);
                Find<HEditor>(form.SettingsView, "etDeviceID").Text = "";
                Assert.Equal(0, form.settings.DeviceID);
                // Puts the device id back the same way.
                Find<HEditor>(form.SettingsView, "etDeviceID").Text = id.ToString();
            });
        }

        [Fact]
        public void StartsWithNoPortOrAddressChosenAreRefused()
        {
            WithForm(form =>
            {
                // With no port selected, the connect is expected to leave SECS-I closed.
                Find<HComboBox>(form.SettingsView, "cmbPort01").SelectedIndex = -1;
                Click(form.SettingsView, "btnConnectRss01");
                Assert.False(form.Secs1Sever.IsOpen);
                // An empty address label keeps HSMS from starting, so the button still reads
                // START.
                Find<Label>(form.SettingsView, "lblIPAddress").Text = "";
                Click(form.SettingsView, "btnConnect");
                Assert.Equal("START", Find<Button>(form.SettingsView, "btnConnect").Text);
                Find<HEditor>(form.OPCView, "etUserName").Text = "op1";
                Find<HEditor>(form.OPCView, "etUserPassword").Text = "pw12";
                // OPC needs a port even with a name and password set; the refusal is logged on the
                // OPC view.
                Find<HComboBox>(form.OPCView, "cmbPort").SelectedIndex = -1;
                Click(form.OPCView, "btnStart");
                Assert.Contains("Please choose the port number for OPC.", Log(form.OPCView));
                Assert.False(form.OPCObject.IsStarted);
            });
        }

        static string Ask(StreamReader reader, StreamWriter writer, string line)
        {
            writer.WriteLine(line);
            // ReadLine blocks with no timeout until the server sends its reply line.
            return reader.ReadLine();
        }

        [Fact]
        public void OpcStartsPublishesAndAClientWriteReachesTheRecipe()
        {
            WithForm(form =>
            {
                Find<HEditor>(form.OPCView, "etUserName").Text = "op1";
                Find<HEditor>(form.OPCView, "etUserPassword").Text = "pw12";
                // 4845 must be one of the listed ports; the TcpClient below connects to it.
                Find<HComboBox>(form.OPCView, "cmbPort").SelectedItem = "4845";
                // The user name editor writes straight into the settings.
                Assert.Equal("op1", form.settings.OpcUserName);
                Click(form.OPCView, "btnStart");
                Assert.True(form.OPCObject.IsStarted);
                // Values pushed through the views are what the server is expected to report for
                // READ.
                form.OPCView.UpdateWworkingVariableData(new WorkingVariableStructure { Power1 = 90, TC1 = 31 });
                form.SettingsView.UpdateDesiredVariable(new RecipeVariableStructures { ProcessTime = 20, DesiredPower = 70 });
                using (TcpClient client = new TcpClient("127.0.0.1", 4845))
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
                {
                    Assert.Equal("OK", Ask(reader, writer, "LOGIN op1 pw12"));
                    Assert.Equal("VALUE Power1 90", Ask(reader, writer, "READ Power1"));
                    Assert.Equal("VALUE ProcessTime 20", Ask(reader, writer, "READ ProcessTime"));
                    Assert.Equal("OK", Ask(reader, writer, "WRITE DesiredPower 66"));
                    // A value that is not a number is refused with a type mismatch, and the recipe
                    // keeps 66.
                    Assert.Equal("ERROR BadTypeMismatch", Ask(reader, writer, "WRITE MaxTemp hot"));
                }
                // The client's write must reach the recipe, the settings editor and the OPC log.
                PumpUntil(() => form.RecipeVaribes.DesiredPower == 66, 3000);
                Assert.Equal("66", Find<HEditor>(form.SettingsView, "etDesiredPower").Text);
                Assert.Contains("OPC changed DesiredPower to 66", Log(form.OPCView));
                Click(form.OPCView, "btnStart");
                Assert.False(form.OPCObject.IsStarted);
            });
        }

        [Fact]
        public void SecsIBlockRules()
        {
            WithForm(form =>
            {
                // a reply echoes the primary's system bytes and device id; the checksum sums bytes 1..length
                byte[] block = (byte[])SecsSerialModel.s1f2message.Clone();
                form.WorkingSecsData.SystemByte1 = 0; form.WorkingSecsData.SystemByte2 = 1; form.WorkingSecsData.SystemByte3 = 2; form.WorkingSecsData.SystemByte4 = 3;
                form.systemidyou(block);
                MainForm.checksummer(block);
                // Byte 0 is the length, 12, counting bytes 1 to 12; byte 2 holds the device id and
                // bytes 7 to 10 the system bytes 0, 1, 2, 3 set above.
                Assert.Equal(new byte[] { 12, 0x80, (byte)form.settings.DeviceID, 1, 2, 0x80, 1, 0, 1, 2, 3, 1, 0 }, block.AsSpan(0, 13).ToArray());
                int sum = 0;
                for (int i = 1; i <= 12; i++) sum += block[i];
                // The checksum is stored high byte first in bytes 13 and 14.
                Assert.Equal(sum, block[13] * 256 + block[14]);
                SecsSerialData data = new SecsSerialData();
                Assert.True(data.Parse(block));
                Assert.Equal("S1F2", data.ToString());
                Assert.Equal(sum, data.CheckSum);
                // The four system bytes read high byte first: 0×16777216 + 1×65536 + 2×256 + 3 =
                // 66051.
                Assert.Equal("66051", data.ToStringForSystemByte());
                // Data keeps the whole block, checksum bytes included.
                Assert.Equal(block[14], data.Data[14]);
                // a primary gets new system bytes
                byte[] first = (byte[])SecsSerialModel.s1f1message.Clone(), second = (byte[])SecsSerialModel.s1f1message.Clone();
                form.systemidme(first);
                form.systemidme(second);
                // Each primary gets the next number: byte 10, the last system byte, goes up by
                // one.
                Assert.Equal(first[10] + 1, second[10]);
            });
        }

        [Fact]
        public void SecsIQueuesKeepEveryBlock()
        {
            WithForm(form =>
            {
                using (SecsSerialComObject link = new SecsSerialComObject())
                {
                    // a full-size block (length byte 254, 257 bytes) goes to the transmit buffer whole
                    byte[] big = new byte[257];
                    // 257 = 1 length byte + 254 data bytes + 2 checksum bytes.
                    for (int i = 0; i < big.Length; i++) big[i] = (byte)(i == 0 ? 254 : i);
                    Assert.True(link.send_secs_message(big));
                    // The big block is moved to the transmit buffer, which frees its queue slot
                    // for the seven below.
                    link.TestForSecsMessageReadyToSend();
                    Assert.Equal(big, link.secs_transmit_buffer.AsSpan(0, big.Length).ToArray());
                    // seven blocks wait; an eighth is refused instead of making the queue look empty
                    for (int i = 0; i < 7; i++) Assert.True(link.send_secs_message(SecsSerialModel.s1f1message));
                    Assert.False(link.send_secs_message(SecsSerialModel.s1f1message));
                    Assert.NotEqual(link.SecsSendQuePointer1, link.SecsSendQuePointer2);
                    // a received block in the queue is taken while no message waits
                    byte[] block = SecsSerialModel.s1f2message;
                    link.secsRecieveQue[0] = (byte)block.Length;
                    Array.Copy(block, 0, link.secsRecieveQue, 1, block.Length);
                    link.secsRecieveQuePointer1 = 1;
                    link.TestForIncomingMessages();
                    Assert.Equal("S1F2", link.LastMessageReceived.ToString());
                }
            });
        }

        [Fact]
        public void ASlowSecsIHandlerRunsOncePerMessage()
        {
            using (SecsSerialComObject link = new SecsSerialComObject())
            {
                int runs = 0;
                // The handler counts its runs and takes 300 ms; setting SecsMessageWaiting alone
                // is expected to start it.
                link.ProcessReceivedMessage = () => { Interlocked.Increment(ref runs); Thread.Sleep(300); };
                link.SecsMessageWaiting = true;
                PumpUntil(() => runs > 0, 3000);
                // 600 ms more would fit two further runs, yet exactly one is expected, so a
                // waiting message must not start the handler again while it runs or after.
                Thread.Sleep(600);
                Assert.Equal(1, runs);
            }
        }

        [Fact]
        public void AByteBurstReachesTheRingBufferInOrder()
        {
            StringBuilder name = new StringBuilder(64);
            Assert.Equal(0, Board407Tests.openpty(out int master, out int slave, name, IntPtr.Zero, IntPtr.Zero));
            byte[] burst = new byte[4000];
            // With a period of 251, dropping or repeating a block of 256 or 1024 bytes changes the
            // values that follow, so a lost chunk cannot go unnoticed.
            for (int i = 0; i < burst.Length; i++) burst[i] = (byte)(i % 251);
            using (SerialComObject link = new SerialComObject())
            {
                // Open takes the baud rate as a string and gives the reason in message when it
                // fails.
                Assert.True(link.Open(name.ToString(), "115200", out string message), message);
                for (int round = 0; round < 5; round++)
                {
                    Assert.Equal(burst.Length, Board407Tests.write(master, burst, burst.Length));
                    byte[] got = new byte[burst.Length];
                    int n = 0;
                    // n is kept across polls, and each poll drains whatever is waiting; five
                    // rounds push 20000 bytes through the buffer in all.
                    PumpUntil(() => { while (n < got.Length && link.ReceivedCharactersWaiting()) got[n++] = link.GetLastChar(); return n == got.Length; }, 3000);
                    Assert.Equal(burst, got);
                }
            }
            Board407Tests.close(slave);
            Board407Tests.close(master);
        }

        [Fact]
        public void QAndULinesParse()
        {
            WorkingVariableStructure live = new WorkingVariableStructure();
            // The eleven fields map, in order, to unit, channel, frequency 1, TC6, frequency 2,
            // power 1, power 2, bath, TC1, TC2 and the display flag.
            Assert.True(live.Parse("1,6,9380,25,9450,120,0,37,37,25,1".Split(',')));
            Assert.Equal(new[] { 1, 6, 9380, 25, 9450, 120, 0, 37, 37, 25, 1 },
                new[] { live.AmpUnit, live.ChannelNumber, live.Frequency1, live.TC6, live.Frequency2, live.Power1, live.Power2, live.BathTemperature, live.TC1, live.TC2, live.DisplayFlag });
            Assert.False(live.Parse("1,6,x,25,9450,120,0,37,37,25,1".Split(',')));
            Assert.False(live.Parse("1,6".Split(',')));
            // A field that is not a number, or too few fields, fails; Power1 still reads 120 from
            // the last good parse.
            Assert.Equal(120, live.Clone().Power1);
            RecipeVariableStructures recipe = new RecipeVariableStructures();
            Assert.True(recipe.Parse("1,45,80,30,20,60".Split(',')));
            Assert.Equal(new[] { 1, 45, 80, 30, 20, 60 }, new[] { recipe.RecipeIndex, recipe.ProcessTime, recipe.DesiredPower, recipe.DesiredTemperature, recipe.MinimumProcessTemperature, recipe.MaximumProcessTemperature });
            // A recipe line needs all six fields; three are refused.
            Assert.False(recipe.Parse("1,45,80".Split(',')));
        }
    }
}
