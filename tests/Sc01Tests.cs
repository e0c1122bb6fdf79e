/*
 * Drives the SC01 screen viewers, the Bravelix BLE setup, the card store and the sdcard-proof
 * command against a local sc01.py process, which each test starts, and checks what they show, log
 * or store. The nested Sc01 class starts that process and tells BLE code where to find it through
 * an environment variable. Its Frame method reads the last captured screen, and Shows compares
 * that frame with a bitmap pixel by pixel. Because awaited code resumes on the UI thread,
 * PumpUntil and Run keep pumping Windows messages while they wait. Get and Call reach private
 * members by reflection, and All finds controls at any depth.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SSD_Bravelix;
using Windows.Devices.Bluetooth.Advertisement;
using Xunit;

namespace SharpSerialDisplay.Tests
{
    /// <summary>
    /// The SC01 viewers (serial and BLE), the Bravelix BLE setup, the card jobs and sdcard-proof
    /// against the SC01 stand-in (stubs/sc01, started per test), and the rules they rest on.
    /// </summary>
    [Collection("CALLANOR.MainForm")]
    public class Sc01Tests : IDisposable
    {
        /// <summary>
        /// The peripheral address these tests expect from the sc01.py process. BLE calls pass it
        /// in, and BLEView shows it in decimal, as ulong.ToString gives it.
        /// </summary>
        const ulong Address = 0x24A1607BC3D2;
        /// <summary>
        /// Read when xUnit builds the instance, before the constructor installs the WinForms
        /// context, so Dispose can put back whatever context was there before.
        /// </summary>
        readonly SynchronizationContext savedContext = SynchronizationContext.Current;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with a fresh WinForms
        /// synchronization context.
        /// </summary>
        public Sc01Tests()
        {
            // The program's awaits come back on its UI thread, as under Application.Run.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(savedContext);
        }

        /// <summary>The stand-in: a pty at Tty, the BLE peripheral the radio finds through
        /// SC01_BLE_PERIPHERAL, and the last captured screen in Folder/capture.ppm.</summary>
        internal sealed class Sc01 : IDisposable
        {
            /// <summary>
            /// Each instance gets its own folder under a new GUID. The pty and capture.ppm live
            /// there, so processes from different tests never share files.
            /// </summary>
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "sc01-" + Guid.NewGuid().ToString("N"));
            readonly Process process;
            public string Tty => Path.Combine(Folder, "tty");

            public Sc01(string options = "")
            {
                Directory.CreateDirectory(Folder);
                // The script is found by walking up from the test binaries (Root). Arguments are
                // joined with spaces, so Folder and options must not contain spaces.
                process = Process.Start(new ProcessStartInfo("python3", string.Join(" ", Path.Combine(Root, "stubs/sc01/sc01.py"),
                    "--tty", Tty, "--ble 0 --frames", Folder, options)) { UseShellExecute = false, RedirectStandardOutput = true });
                // The first line the script prints carries the peripheral identifier as its second
                // space-separated word. BLE code in this process reads it from
                // SC01_BLE_PERIPHERAL.
                Environment.SetEnvironmentVariable("SC01_BLE_PERIPHERAL", process.StandardOutput.ReadLine().Split(' ')[1]);
                // The second line is read only to wait for it, so the constructor does not return
                // before the script prints it.
                process.StandardOutput.ReadLine();
            }

            /// <summary>The screen the stand-in sent last, as R, G, B bytes.</summary>
            public byte[] Frame()
            {
                byte[] ppm = File.ReadAllBytes(Path.Combine(Folder, "capture.ppm"));
                // The pixels are the last 480 × 320 × 3 = 460800 bytes of the PPM. Skipping
                // everything before them drops the header whatever its length.
                return ppm.Skip(ppm.Length - 480 * 320 * 3).ToArray();
            }

            public void Dispose()
            {
                // Clearing the variable first means later code in this process no longer finds a
                // peripheral that is being killed.
                Environment.SetEnvironmentVariable("SC01_BLE_PERIPHERAL", null);
                process.Kill();
                process.WaitForExit();
                // Deleting recursively also removes the pty entry and any captures the script left
                // behind.
                Directory.Delete(Folder, true);
            }
        }

        static string Root
        {
            get
            {
                // Climbs from the binaries folder one parent at a time until stubs/sc01/sc01.py is
                // found. TrimEnd('/') makes GetDirectoryName go up a level instead of just
                // stripping a trailing slash.
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "stubs/sc01/sc01.py"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
                return root;
            }
        }

        static bool PumpUntil(Func<bool> done, int milliseconds = 15000)
        {
            // Pumps messages every 20 ms so that UI-thread continuations and timers can run. It
            // returns the final value of done(), so a condition that turns true just at the
            // deadline still counts.
            for (DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds); !done() && DateTime.UtcNow < end; Thread.Sleep(20))
                Application.DoEvents();
            return done();
        }

        static T Run<T>(Task<T> task, int milliseconds = 60000)
        {
            // Waits through the non-generic overload, which also rethrows any fault, and only then
            // reads Result, so Result never blocks the UI thread.
            Run((Task)task, milliseconds);
            return task.Result;
        }

        static void Run(Task task, int milliseconds = 60000)
        {
            PumpUntil(() => task.IsCompleted, milliseconds);
            // GetResult rethrows the task's own exception rather than an AggregateException, which
            // lets tests assert on the exact exception type and message.
            task.GetAwaiter().GetResult();
        }

        /// <summary>Mainform, shown on the tab that holds the view.</summary>
        static Mainform Open<T>(Func<Mainform, T> pick, out T view) where T : Control
        {
            var form = new Mainform();
            form.Show();
            view = pick(form);
            // The view must sit directly on a TabPage, or the cast throws. Selecting that page
            // lays the view out before the test touches it.
            Get<TabControl>(form, "tabs").SelectedTab = (TabPage)view.Parent;
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// GetField with NonPublic|Instance looks only at fields declared on the runtime type, so
        /// the named field must be declared there and not on a base class.
        /// </summary>
        static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        static object Call(object owner, string method, params object[] args) =>
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);

        /// <summary>
        /// Depth first, with each control listed before its children, so First() returns the
        /// outermost match.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(All(k)));

        static ToolStripItem Item(ToolStrip strip, string text) => strip.Items.Cast<ToolStripItem>().First(i => i.Text == text);

        /// <summary>Answers the next file dialog with the given name, as a user would type it.</summary>
        static void AnswerFileDialog(string fileName)
        {
            // A WinForms timer ticks on the UI thread. It keeps firing while the modal file dialog
            // runs its own message loop, which is how it can answer the dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dialog == null) return;
                // The timer is disposed before the dialog is filled in, so it answers exactly one
                // dialog.
                timer.Dispose();
                // Among ComboBoxes of exactly that type, the one whose text holds no "(*." is
                // taken as the file-name box. The filter box shows patterns such as "(*.jpg)".
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*.")).Text = fileName;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            };
            timer.Start();
        }

        /// <summary>True when the bitmap holds the R, G, B picture.</summary>
        static bool Shows(Image image, byte[] rgb)
        {
            var bitmap = (Bitmap)image;
            // Locking as Format32bppRgb gives 4 bytes per pixel in B, G, R, X order, whatever
            // format the bitmap is stored in.
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, 480, 320), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
            var bgrx = new byte[480 * 320 * 4];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bgrx, 0, bgrx.Length);
            bitmap.UnlockBits(data);
            for (int i = 0; i < 480 * 320; i++)
                if (bgrx[i * 4] != rgb[i * 3 + 2] || bgrx[i * 4 + 1] != rgb[i * 3 + 1] || bgrx[i * 4 + 2] != rgb[i * 3]) return false;
            return true;
        }

        /// <summary>
        /// Runs the serial viewer end to end: it applies and persists the port, pings, answers the
        /// GCODE prompt, captures a screen, then exercises the pane's copy, save, home and clear
        /// menu items.
        /// </summary>
        [Fact]
        public void SerialViewerAppliesPingsSendsCapturesAndKeepsTheImages()
        {
            // The test overwrites user settings that persist between runs, so the old values are
            // kept here and written back in finally, even if the test fails.
            var settings = Properties.Settings.Default;
            string savedCom = settings.SC01COM;
            int savedBaud = settings.SC01BAUD;
            string savedImage = settings.LastCaptureImage;
            string folder = Path.Combine(Path.GetTempPath(), "sc01-images-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var sc01 = new Sc01())
                using (Mainform form = Open(f => f.sc01ScreenCtrl, out SC01ScreenCtrl view))
                {
                    ToolStrip bar = All(view).OfType<ToolStrip>().First();
                    RichTextBox log = All(view).OfType<RichTextBox>().First();
                    bar.Items[0].Text = sc01.Tty;
                    bar.Items[1].Text = "115200";
                    Item(bar, "APPLY").PerformClick();
                    // A fresh control must read the port and baud that APPLY stored, which proves
                    // APPLY persisted them rather than only keeping them in the open view.
                    using (var again = new SC01ScreenCtrl())
                        Assert.Equal(new object[] { sc01.Tty, 115200 }, new object[] { again.selectedCOMPort, again.selectedBaudRate });

                    Item(bar, "PING").PerformClick();
                    Assert.True(PumpUntil(() => log.Text.Contains("Ping reply 0x6")));

                    // The GCODE button opens a modal form. This timer polls every 200 ms, types
                    // the line and clicks OK, then disposes itself so it fires only once.
                    var gcode = new System.Windows.Forms.Timer { Interval = 200 };
                    gcode.Tick += (s, e) =>
                    {
                        CameraControl.GCodeForm entry = Application.OpenForms.OfType<CameraControl.GCodeForm>().FirstOrDefault();
                        if (entry == null) return;
                        gcode.Dispose();
                        entry.Controls.OfType<TextBox>().First().Text = "M860 HELLO SC01";
                        entry.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    };
                    gcode.Start();
                    Item(bar, "GCODE").PerformClick();

                    Item(bar, "CAPTURE").PerformClick();
                    // Waits for the end-of-capture log line and for the script's own capture.ppm,
                    // so that Frame below has a file to read.
                    Assert.True(PumpUntil(() => log.Text.Contains("Capturing is stopped!") && File.Exists(Path.Combine(sc01.Folder, "capture.ppm"))));
                    Assert.True(PumpUntil(() => Shows(view.screenBitmap, sc01.Frame())));
                    // The gcode line typed into the prompt is expected in the log only after this
                    // write returns true.
                    Assert.True(view.Write("D0*\n"));
                    Assert.True(PumpUntil(() => log.Text.Contains("M860 HELLO SC01")));

                    ImagePane pane = All(view).OfType<ImagePane>().First();
                    ToolStripItemCollection menu = pane.ContextMenuStrip.Items;
                    // The menu texts must match exactly, including the trailing space after "COPY
                    // MAGNIFIED IMAGE ".
                    foreach (string copy in new[] { "COPY IMAGE", "COPY DISPLAY IMAGE", "COPY MAGNIFIED IMAGE " })
                    {
                        // Clearing first ensures ContainsImage reports the image from this click
                        // and not from an earlier one.
                        Clipboard.Clear();
                        menu.Cast<ToolStripItem>().First(i => i.Text == copy).PerformClick();
                        Assert.True(Clipboard.ContainsImage(), copy);
                    }
                    foreach (string save in new[] { "SAVE IMAGE", "SAVE DISPLAY IMAGE", "SAVE MAGNIFIED IMAGE" })
                    {
                        string path = Path.Combine(folder, save.Replace(' ', '_') + ".jpg");
                        AnswerFileDialog(path);
                        menu.Cast<ToolStripItem>().First(i => i.Text == save).PerformClick();
                        using (var saved = new Bitmap(path))
                            Assert.Equal(new Size(480, 320), saved.Size);
                        // Each save must also record its path as LastCaptureImage, which the
                        // finally block then restores.
                        Assert.Equal(path, settings.LastCaptureImage);
                    }

                    // Panning and zooming first gives HOME VIEW something to undo: it must bring
                    // Offset back to (0, 0) and Zoom back to 1.
                    pane.Offset = new PointF(40, 30);
                    pane.Zoom = 2;
                    menu.Cast<ToolStripItem>().First(i => i.Text == "HOME VIEW").PerformClick();
                    Assert.Equal(new object[] { PointF.Empty, 1f }, new object[] { pane.Offset, pane.Zoom });
                    menu.Cast<ToolStripItem>().First(i => i.Text == "CLEAR").PerformClick();
                    // An all-zero RGB array is an all-black screen, which is what CLEAR must leave
                    // in screenBitmap.
                    Assert.True(Shows(view.screenBitmap, new byte[480 * 320 * 3]));
                    view.ClosePort();
                }
            }
            finally
            {
                settings.SC01COM = savedCom;
                settings.SC01BAUD = savedBaud;
                settings.LastCaptureImage = savedImage;
                settings.Save();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Runs BLEView end to end: it finds and connects to the peripheral, pings and captures,
        /// then fetches, clears and saves the device log.
        /// </summary>
        [Fact]
        public void BleViewerConnectsPingsCapturesAndKeepsTheLog()
        {
            string saved = Path.Combine(Path.GetTempPath(), "sc01-log-" + Guid.NewGuid().ToString("N") + ".txt");
            using (var sc01 = new Sc01())
            using (Mainform form = Open(f => f.bleView, out BLEView view))
            {
                ToolStrip bar = All(view).OfType<ToolStrip>().First();
                RichTextBox log = All(view).OfType<RichTextBox>().First();
                var ble = (ToolStripDropDownButton)bar.Items[0];
                // Each pass calls the drop-down's opening handler directly to refresh the list.
                // The loop ends once the list holds two items, the first of which must be the
                // SC01.
                Assert.True(PumpUntil(() =>
                {
                    Call(view, "toolStripDropDownButtonBLE_DropDownOpening", ble, EventArgs.Empty);
                    return ble.DropDownItems.Count == 2;
                }));
                Assert.Equal("SC01_BRATETEC", ble.DropDownItems[0].Text);
                ble.DropDownItems[0].PerformClick();
                Assert.True(PumpUntil(() => Get<TextBox>(view, "txtStatus").Text == "CONNECTED, write OK, notify OK"));
                Assert.Equal(Address.ToString(), Get<TextBox>(view, "txtAddress").Text);

                Item(bar, "PING").PerformClick();
                Assert.True(PumpUntil(() => log.Text.Contains("Ping reply 0x6")));
                Item(bar, "CAPTURE").PerformClick();
                Assert.True(PumpUntil(() => log.Text.Contains("Capture complete")));
                Assert.True(Shows(Get<Bitmap>(view, "screenBitmap"), sc01.Frame()));

                Item(bar, "GET LOG").PerformClick();
                // The device log must include both its boot line and a line recording the capture
                // just made.
                Assert.True(PumpUntil(() => log.Text.Contains("boot SC01_BRATETEC") && log.Text.Contains("capture DN ")));
                Item(bar, "CLEAR").PerformClick();
                Assert.True(PumpUntil(() => log.Text.Contains("LOG CLEARED")));
                AnswerFileDialog(saved);
                // The SAVE click blocks in the modal dialog, which AnswerFileDialog fills in, so
                // the file exists once the click returns.
                Item(bar, "SAVE").PerformClick();
                Assert.Contains("LOG CLEARED", File.ReadAllText(saved));
                File.Delete(saved);
            }
        }

        /// <summary>
        /// Runs the Bravelix window's BLE setup screen, its menu shortcuts for ping and capture,
        /// and the five-file card store, then reads the card's directory to confirm the files are
        /// there.
        /// </summary>
        [Fact]
        public void BravelixBleSetupConnectsPingsCapturesAndStoresTheCardFiles()
        {
            using (var sc01 = new Sc01())
            using (var form = new SSD_Bravelix.MainForm())
            {
                form.Show();
                // The splash timer is stopped so it cannot fire during the test.
                Get<System.Windows.Forms.Timer>(form, "_splashTimer").Stop();
                // Flattens the menu bar to its top items plus one level of sub-items. The
                // shortcuts used below sit no deeper than that.
                ToolStripItem[] menu = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                    .SelectMany(m => new[] { m }.Concat(m.DropDownItems.Cast<ToolStripItem>())).ToArray();
                menu.First(i => i.Text == "BLE setup...").PerformClick();
                BleSetupScreen setup = Get<BleSetupScreen>(form, "_bleSetup");
                Label status = Get<Label>(setup, "_status");
                TextBox log = Get<TextBox>(setup, "_logBox");
                PictureBox rightPane = Get<PictureBox>(form, "_sc01CapturePane");
                Button Key(string text) => setup.Controls.OfType<Button>().First(b => b.Text == text);

                Assert.True(PumpUntil(() => Get<ComboBox>(setup, "_deviceCombo").Items.Count == 1));
                Key("Connect").PerformClick();
                Assert.True(PumpUntil(() => status.Text == "Connected. write OK, notify OK"));
                Key("PING").PerformClick();
                Assert.True(PumpUntil(() => log.Text.Contains("Ping reply 0x06")));
                Key("CAPTURE").PerformClick();
                Assert.True(PumpUntil(() => rightPane.Image != null));
                Assert.True(Shows(Get<PictureBox>(setup, "_preview").Image, sc01.Frame()));
                Assert.True(Shows(rightPane.Image, sc01.Frame()));
                // Exactly one frame line in the log shows the capture was decoded once, not once
                // for the preview and again for the right pane.
                Assert.Single(log.Lines, line => line.StartsWith("Frame 480x320"));

                log.Clear();
                menu.First(i => i.Text == "Ping").PerformClick();
                Assert.True(PumpUntil(() => log.Text.Contains("Ping reply 0x06")));
                Image before = rightPane.Image;
                menu.First(i => i.Text == "Capture over BLE").PerformClick();
                // Compares by reference: the menu capture must put a new Image object in the pane,
                // not redraw the old one.
                Assert.True(PumpUntil(() => rightPane.Image != before));
                Assert.True(Shows(rightPane.Image, sc01.Frame()));

                menu.First(i => i.Text == "SD card files 666-670").PerformClick();
                // Waits up to 180 s for a success or a FAIL status. The assert message carries the
                // status text, so a failure shows its reason.
                Assert.True(PumpUntil(() => status.Text == "All five files succeeded" || status.Text.StartsWith("FAIL"), 180000), status.Text);
                Assert.Equal("All five files succeeded", status.Text);
                // Lists the card again over BLE. The names must be exactly AP_SC01_G3.666.bin to
                // .670.bin, in that order.
                string[] files = Run(Sc01BleOta.ListFirmwareDirAsync(Address, _ => { }, CancellationToken.None));
                Assert.Equal(Enumerable.Range(666, 5).Select(n => "AP_SC01_G3." + n + ".bin"), files);
            }
        }

        [Fact]
        public void SdCardProofStoresBothImagesOnTheCard()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sc01-proof-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string bratetec407 = Path.Combine(folder, "AP_Bratetec407_V2.064.Bin"), sc01Image = Path.Combine(folder, "AP_SC01_G3.054.Bin");
            // Byte i of the files is (byte)(i * 7) and (byte)(i * 13). For example i = 40 gives
            // 280, which wraps to 24. The contents are therefore not constant, and a misplaced
            // chunk changes the data.
            File.WriteAllBytes(bratetec407, Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray());
            File.WriteAllBytes(sc01Image, Enumerable.Range(0, 120000).Select(i => (byte)(i * 13)).ToArray());
            var lines = new List<string>();
            using (var sc01 = new Sc01())
            {
                // One pass, with up to 120 s to finish. Progress lines go into lines, and the
                // PROOF summary is checked among them.
                Run(Sc01BleOta.ProveFirmwareCardStoresAsync(bratetec407, sc01Image, 1, lines.Add, CancellationToken.None), 120000);
                Assert.Contains("PROOF 1 passes of Bratetec407 and SC01", lines);
                string[] files = Run(Sc01BleOta.ListFirmwareDirAsync(Address, lines.Add, CancellationToken.None));
                // The card's listing must hold exactly these two names, in the order the listing
                // returns them.
                Assert.Equal(new[] { "AP_SC01_G3.054.Bin", "AP_Bratetec407_V2.064.Bin" }, files);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SdCardProofFailsWithoutAnSc01()
        {
            // The two images sit where the fixed Windows paths land under MONO_IOMAP=all: under the
            // working folder, by their literal names (File.Exists) and as a C: tree (File.ReadAllBytes).
            string folder = Path.Combine(Path.GetTempPath(), "sc01-noproof-" + Guid.NewGuid().ToString("N"));
            // Each tuple holds a Windows-style relative path and a file size. The backslashes
            // become real directories below.
            foreach (var image in new[] { ("BRATETEC_407\\AP_Bratetec407_V2.064.Bin", 70000), ("BRATETEC_SC01\\AP_SC01_G3.054.Bin", 120000) })
            {
                string name = Path.Combine(folder, "C:\\Users\\devuser\\Documents\\UploadFiles\\zalsatra\\" + image.Item1);
                Directory.CreateDirectory(Path.GetDirectoryName(name.Replace('\\', '/')));
                File.WriteAllBytes(name.Replace('\\', '/'), new byte[image.Item2]);
                // MONO_IOMAP would map the literal name to the tree, so cp makes it.
                Process.Start("cp", name.Replace('\\', '/') + " '" + name + "'").WaitForExit();
            }
            var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SharpSerialDisplay.exe") + " sdcard-proof")
            { UseShellExecute = false, WorkingDirectory = folder };
            // With the variable removed, the child process finds no peripheral, so the proof has
            // to fail at the advertisement search.
            start.EnvironmentVariables.Remove("SC01_BLE_PERIPHERAL");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Pointing TMPDIR at the folder makes the child write ssd-sdcard-proof.log there,
            // where the test reads it.
            start.EnvironmentVariables["TMPDIR"] = folder;
            using (Process proof = Process.Start(start))
            {
                Assert.True(proof.WaitForExit(60000));
                // The command must report failure through exit code 1, and write the reason to its
                // log.
                Assert.Equal(1, proof.ExitCode);
            }
            string log = File.ReadAllText(Path.Combine(folder, "ssd-sdcard-proof.log"));
            Assert.Contains("PROOF FAIL SC01_BRATETEC advertisement was not found", log);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CardStoreRefusesAnOkWithAnotherCrc()
        {
            var lines = new List<string>();
            // "--damage 5000" is passed straight to the script. The store is then expected to
            // throw even though every byte was reported sent.
            using (var sc01 = new Sc01("--damage 5000"))
            {
                Task store = Sc01BleOta.StoreNamedFileAsync(Address, "AP_SC01_TEST.bin", new byte[10000], lines.Add, CancellationToken.None);
                var error = Assert.Throws<InvalidOperationException>(() => Run(store));
                // The message names the file and begins with the device's SDSTORE OK reply for
                // that name and size. The CRC that follows is not checked.
                Assert.StartsWith("AP_SC01_TEST.bin CRC SDSTORE OK NAP_SC01_TEST.bin S10000 C", error.Message);
                Assert.Contains("CARD STATUS AP_SC01_TEST.bin chunk 244", lines);
                Assert.Contains("QC step 7 BLE AP_SC01_TEST.bin 100% 10000", lines);
            }
        }

        /// <summary>True when the device's ping (0x07) is answered by 0x06.</summary>
        static bool Pings(Sc01BleDevice device)
        {
            bool replied = false;
            // |= keeps the flag true once a one-byte 0x06 arrives, even if other packets follow.
            // The handler is never unsubscribed.
            device.DataReceived += data => replied |= data.Length == 1 && data[0] == 6;
            Run(device.SendCheckedAsync(new byte[] { 7 }));
            return PumpUntil(() => replied, 5000);
        }

        [Fact]
        public void BleDeviceConnectedAgainAfterALostLinkUsesTheNewLink()
        {
            // One device object is used across two links, to show that ConnectAsync rebuilds its
            // state after a lost link.
            var device = new Sc01BleDevice { Address = Address };
            using (var sc01 = new Sc01())
                Run(device.ConnectAsync());
            // Connected must turn false on its own before the second process starts.
            Assert.True(PumpUntil(() => !device.Connected));
            using (var sc01 = new Sc01())
            {
                Run(device.ConnectAsync());
                Assert.True(Pings(device));
                device.Disconnect();
            }
        }

        [Fact]
        public void BleDeviceTakesTheSc01PointsAfterTheStandardServices()
        {
            // "--gap" is passed straight to the script. Connecting and pinging must still work
            // under it.
            using (var sc01 = new Sc01("--gap"))
            {
                var device = new Sc01BleDevice { Address = Address };
                Run(device.ConnectAsync());
                Assert.True(Pings(device));
                device.Disconnect();
            }
        }

        [Fact]
        public void ScansKeepOnlyTheSc01()
        {
            using (var sc01 = new Sc01())
            {
                // A single scan must return the SC01's address and its advertised name.
                Sc01BleOta.Sc01ScanHit hit = Run(Sc01BleOta.ScanForSc01Async(CancellationToken.None));
                Assert.Equal(new object[] { Address, "SC01_BRATETEC" }, new object[] { hit.Address, hit.Name });

                var found = new List<ulong>();
                var alva = new AlvaVik.BluetoochScanner();
                using (var scanner = new Sc01BleScanner())
                {
                    // The DeviceFound handler is locked because it may run off the UI thread, and
                    // the pump loop reads the same list.
                    scanner.DeviceFound += device => { lock (found) found.Add(device.Address); };
                    scanner.Start();
                    alva.Start();
                    // Waits for two hits because, as the note below says, each advertisement also
                    // brings a scan response.
                    Assert.True(PumpUntil(() => { lock (found) return found.Count >= 2; }));
                    alva.Stop();
                }
                // Each advertisement comes twice (advert and scan response); only scan responses count.
                Assert.Equal(new[] { Address }, found.Distinct());
                Assert.Single(alva.deviceList, d => d.address == Address && d.name == "SC01_BRATETEC");
            }
        }

        /// <summary>A known picture: red, green and blue bands and a last run of 5 white pixels.</summary>
        static byte[] KnownRuns()
        {
            var runs = new List<byte>();
            // Each run is 4 bytes: the pixel value high byte first, then the count low byte first.
            // The counts add up to 48000 + 48000 + 57595 + 5 = 153600 = 480 × 320, which fills the
            // screen exactly.
            foreach (var (pixel, count) in new[] { (0xF800, 48000), (0x07E0, 48000), (0x001F, 57595), (0xFFFF, 5) })
                runs.AddRange(new[] { (byte)(pixel >> 8), (byte)pixel, (byte)count, (byte)(count >> 8) });
            return runs.ToArray();
        }

        static void ShowsKnownPicture(Image image)
        {
            var bitmap = (Bitmap)image;
            // 48000 pixels are 100 rows of 480. So rows 0–99 are red and rows 100–199 are green,
            // ending at (479, 199). Blue starts at (0, 200) and runs to (474, 319), and the last
            // five pixels, from (475, 319), are white.
            Assert.Equal(new[] { Color.Red, Color.Lime, Color.Blue, Color.Blue, Color.White }.Select(c => c.ToArgb()),
                new[] { bitmap.GetPixel(0, 0), bitmap.GetPixel(479, 199), bitmap.GetPixel(0, 200), bitmap.GetPixel(474, 319), bitmap.GetPixel(475, 319) }
                    .Select(c => c.ToArgb()));
        }

        [Fact]
        public void DecodersShowAKnownPicture()
        {
            byte[] runs = KnownRuns();
            // The 16 run bytes are split after byte 10, so that a run straddles two packets. The
            // decoders must join packets using the length announced in the "DN 16" header.
            byte[][] packets = { Encoding.ASCII.GetBytes("DS\n"), Encoding.ASCII.GetBytes("DN " + runs.Length + "\n").Concat(runs.Take(10)).ToArray(),
                runs.Skip(10).ToArray(), Encoding.ASCII.GetBytes("DC\n") };

            using (var serial = new SC01ScreenCtrl())
            {
                // The serial control is fed its buffer and total size directly, so
                // decodeCompressedScreen runs without a port.
                serial.captureBuffer = runs;
                serial.CaptureTotoalSize = runs.Length;
                serial.decodeCompressedScreen();
                ShowsKnownPicture(serial.screenBitmap);
            }
            using (Mainform form = Open(f => f.bleView, out BLEView ble))
            {
                foreach (byte[] packet in packets) Call(ble, "ProcessBlePacket", packet);
                ShowsKnownPicture(Get<Bitmap>(ble, "screenBitmap"));
            }
            var frames = new List<Bitmap>();
            var decoder = new Sc01ScreenDecoder();
            decoder.FrameReady += frames.Add;
            foreach (byte[] packet in packets) decoder.ProcessPacket(packet);
            // The packet decoder must raise FrameReady exactly once, after DC, for the whole
            // sequence.
            Assert.Single(frames);
            ShowsKnownPicture(frames[0]);
        }

        [Fact]
        public void MainformSerialTabCapturesALargeScreen()
        {
            using (var sc01 = new Sc01())
            using (Mainform form = Open(f => f.sc01ScreenCtrl, out SC01ScreenCtrl view))
            {
                view.selectedCOMPort = sc01.Tty;
                Assert.True(view.initializePort());
                // The fourteen text lines go to the device screen before the capture, so the
                // captured frame is larger than a blank one.
                for (int i = 0; i < 14; i++) view.Write("TEXT LINE " + i + " OF THE SC01 SCREEN\n");
                // A slow log: the last 11 KB and the DC after them wait in the port, so one read holds both.
                bool slow = false;
                // Sleeps once, on the first log change after CaptureAddress passes 40000, so the
                // rest of the data and the DC pile up in the port and are read together.
                All(view).OfType<RichTextBox>().First().TextChanged += (s, e) => { if (view.CaptureAddress > 40000 && !slow) { slow = true; Thread.Sleep(1000); } };
                Item(All(view).OfType<ToolStrip>().First(), "CAPTURE").PerformClick();
                // The capture must still finish and match the script's frame, which shows the
                // decoder handles data and DC arriving in one read.
                Assert.True(PumpUntil(() => slow && !view.Capturing && Shows(view.screenBitmap, sc01.Frame())));
                view.ClosePort();
            }
        }

        [Fact]
        public void MainformSerialTabWheelZoomsTheClickedPaneDownToAFloor()
        {
            using (Mainform form = Open(f => f.sc01ScreenCtrl, out SC01ScreenCtrl view))
            {
                ImagePane pane = All(view).OfType<ImagePane>().First();
                // The left click gives the pane focus, and the Wheel helper below sends to
                // whichever control has it.
                Call(pane, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                // The wheel goes to the focused control.
                void Wheel(int delta) { foreach (Control c in All(form).Where(c => c.Focused)) Call(c, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, delta)); }
                Wheel(120);
                // One notch up (+120) must take Zoom from 1 to 1.1, to three decimals.
                Assert.Equal(1.1f, pane.Zoom, 3);
                for (int i = 0; i < 20; i++) Wheel(-120);
                // Twenty notches down must stop at a floor inside 0.05–0.15 rather than reach
                // zero.
                Assert.InRange(pane.Zoom, 0.05f, 0.15f);
            }
        }

        [Fact]
        public void MainformSerialTabHomeViewFitsTheScreenUnderARaisedSplitter()
        {
            using (Mainform form = Open(f => f.sc01ScreenCtrl, out SC01ScreenCtrl view))
            {
                // The splitter dragged up leaves the pane lower than the 320-pixel screen.
                All(view).OfType<SplitContainer>().First().SplitterDistance = 250;
                Application.DoEvents();
                ImagePane pane = All(view).OfType<ImagePane>().First();
                Item(pane.ContextMenuStrip, "HOME VIEW").PerformClick();
                // After HOME VIEW, the drawn rectangle must start and end within the pane's
                // height, so the scaled screen fits.
                Assert.InRange(pane.drawRect.Y, 0, pane.Height);
                Assert.InRange(pane.drawRect.Bottom, 1, pane.Height);
            }
        }

        [Fact]
        public void MainformSerialTabRightDragTurnsTheScreen()
        {
            using (Mainform form = Open(f => f.sc01ScreenCtrl, out SC01ScreenCtrl view))
            {
                ImagePane pane = All(view).OfType<ImagePane>().First();
                // Samples the visible bitmap at the pane's middle row, dx pixels right of the
                // client area's horizontal centre.
                int Shade(int dx) { using (Bitmap shown = pane.GetVisibleBitmap()) return shown.GetPixel((int)(pane.clientRect.X + pane.clientRect.Width / 2) + dx, pane.Height / 2).ToArgb(); }
                // 200 pixels right of the middle lies inside the black 480-wide screen, and outside it once turned upright.
                Assert.Equal(Color.Black.ToArgb(), Shade(200));
                // A right-button drag of 90 pixels to the right is what turns the screen.
                Call(pane, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 100, 100, 0));
                Call(pane, "OnMouseMove", new MouseEventArgs(MouseButtons.Right, 0, 190, 100, 0));
                Call(pane, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 190, 100, 0));
                Assert.Equal(Color.White.ToArgb(), Shade(200));
            }
        }

        [Fact]
        public void MainformSerialTabCopiesTheDisplayOfAScreenDraggedPastThePane()
        {
            using (Mainform form = Open(f => f.sc01ScreenCtrl, out SC01ScreenCtrl view))
            {
                ImagePane pane = All(view).OfType<ImagePane>().First();
                // A left drag from x = 0 to the pane's full width pushes the screen past the
                // pane's right edge.
                Call(pane, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 100, 0));
                Call(pane, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, pane.Width, 100, 0));
                Clipboard.Clear();
                Item(pane.ContextMenuStrip, "COPY DISPLAY IMAGE").PerformClick();
                // Even with the screen pushed out of view, COPY DISPLAY IMAGE must still place an
                // image on the clipboard.
                Assert.True(Clipboard.ContainsImage());
            }
        }

        [Fact]
        public void DisposingMainformReleasesTheImagePanes()
        {
            ImagePane[] panes;
            // The panes are collected while the form is alive, so they can be checked after using
            // disposes it.
            using (Mainform form = Open(f => f.sc01ScreenCtrl, out SC01ScreenCtrl view))
                panes = All(form).OfType<ImagePane>().ToArray();
            Assert.Equal(2, panes.Length);
            // Disposing the form must dispose both panes and also release their window handles.
            Assert.All(panes, pane => Assert.True(pane.IsDisposed && !pane.IsHandleCreated));
        }
    }
}
