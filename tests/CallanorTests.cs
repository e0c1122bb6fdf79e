/*
 * Drives CALLANOR's main window through its own controls and checks what it shows, keeps and
 * saves. Most tests build a MainForm with Open and release it with Close. The ones that must write
 * the real settings file run inside InTheTab instead, which hosts the window in a tab and restores
 * that file afterwards. Protected handlers such as OnMouseDown and OnClick are reached through
 * reflection, so a press can be made without real mouse input. The update tests point
 * RevisionWebSiteUrl at a local HttpListener and put the old value back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using CALLANOR;
using CALLANOR.Control;
using CALLANOR.Model;
using CALLANOR.View;
using Xunit;

namespace SharpSerialDisplay.Tests
{
    /// <summary>
    /// CALLANOR.MainForm keeps itself in the static MainForm.main, so tests that build one must not
    /// run at the same time: they share this collection.
    /// </summary>
    [Collection("CALLANOR.MainForm")]
    public class CallanorTests
    {
        /// <summary>CALLANOR's main window as the serial display hosts it: ports left closed, shown.</summary>
        internal static MainForm Open()
        {
            // the update check at start asks this machine (nothing listens there), not the code's site
            CALLANOR.RevisionHistory.RevisionWebSiteUrl = "http://127.0.0.1:9/mececiser.txt";
            // This is a static flag, so it has to be set before the constructor runs.
            MainForm.LeaveSerialPortsClosed = true;
            MainForm form = new MainForm { HostedInParent = true };
            form.Show();
            // Lets the messages queued by Show run before the caller touches any control.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Calls Exit before Dispose so the window's own shutdown runs while its controls still
        /// exist.
        /// </summary>
        internal static void Close(MainForm form)
        {
            form.Exit();
            form.Dispose();
        }

        [Fact]
        public void TransformPageMovesBetweenTheFourViews()
        {
            MainForm form = Open();
            VIEW start = form.settings.ScreenIndex;
            // The array is indexed by (int)VIEW, so it relies on the enum values HOME, QA,
            // SETTINGS and OPC being 0 to 3 in this order.
            UserControl[] views = { form.HomeView, form.QAView, form.SettingsView, form.OPCView };
            UserControl shown = views[(int)start];
            foreach (VIEW page in new[] { VIEW.QA, VIEW.SETTINGS, VIEW.OPC, VIEW.HOME, VIEW.OPC })
            {
                form.TransformPage(page);
                Assert.True(views[(int)page].Visible);
                // The previous view must now be hidden, unless it is the page just chosen again.
                // HOME followed by OPC and then OPC again in the list exercises both cases.
                Assert.True(shown == views[(int)page] || !shown.Visible);
                Assert.Equal(page, form.settings.ScreenIndex);
                shown = views[(int)page];
            }
            // Goes back to the view that was showing at the start.
            form.TransformPage(start);
            Close(form);
        }

        [Fact]
        public void SettingsSavedBySaveConfigLoadBack()
        {
            MainForm form = Open();
            string file = Path.GetTempFileName();
            form.settings.ScreenIndex = VIEW.OPC;
            form.settings.OpcPort = "4843";
            form.settings.DeviceID = 7;
            form.settings.SimpleSerialPortName = "COM5";
            form.settings.FilterS7F3 = false;
            form.SaveConfig(file);
            // A fresh Settings replaces the old one, so the checks below can only pass if
            // LoadConfig really reads the file.
            form.settings = new Settings();
            form.LoadConfig(file);
            File.Delete(file);
            Assert.Equal(VIEW.OPC, form.settings.ScreenIndex);
            Assert.Equal("4843", form.settings.OpcPort);
            Assert.Equal(7, form.settings.DeviceID);
            Assert.Equal("COM5", form.settings.SimpleSerialPortName);
            Assert.False(form.settings.FilterS7F3);
            // FilterS7F1 is never set in this test, but the test still expects it to be true after
            // the round trip.
            Assert.True(form.settings.FilterS7F1);
            Close(form);
        }

        [Fact]
        public void AddLogShowsTheLineAndTheFiltersDecideWhatIsLogged()
        {
            MainForm form = Open();
            // The log box is taken to be the first child of the control named logPanel, searched
            // for through all nested controls.
            RichTextBox box = (RichTextBox)form.SettingsView.Controls.Find("logPanel", true)[0].Controls[0];
            form.SettingsView.AddLog(LOGTYPE.INFO, DIRECTION.NONE, "hello from the test");
            Assert.Contains("hello from the test", box.Text);
            // Sent messages are logged only when SecsSerialOutLog is on. After that, each
            // message's filter flag decides whether it is logged, so S1F1 should appear and S1F5
            // should not.
            form.settings.SecsSerialOutLog = true;
            form.settings.FilterS1F1 = true;
            form.settings.FilterS1F5 = false;
            form.SettingsView.SendSecsMessage("S1F1");
            form.SettingsView.SendSecsMessage("S1F5");
            Assert.Contains("'S1F1'", box.Text);
            Assert.DoesNotContain("'S1F5'", box.Text);
            Close(form);
        }

        [Fact]
        public void HEditorTakesEntryThroughHKeyboard()
        {
            MainForm form = Open();
            HEditor editor = (HEditor)form.OPCView.Controls.Find("etVarAmpUnit", true)[0];
            // A left press at (5,5) should open panelKeyboard for this editor.
            typeof(HEditor).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(editor, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Assert.True(form.panelKeyboard.Visible);
            foreach (string key in new[] { "1", "2", "a", "3" })
                ((Button)form.panelKeyboard.Controls["key" + key]).PerformClick();
            ((Button)form.panelKeyboard.Controls["keyOK"]).PerformClick();
            // "a" was pressed between "2" and "3", yet the expected text is "123", so this field
            // must drop the letter.
            Assert.Equal("123", editor.Text);
            Assert.False(form.panelKeyboard.Visible);
            Close(form);
        }

        [Fact]
        public void OpcUserNameAndPasswordTakeMoreThanFourLetters()
        {
            MainForm form = Open();
            string name = form.settings.OpcUserName, password = form.settings.OpcUserPassword;
            foreach (string field in new[] { "etUserName", "etUserPassword" })
            {
                typeof(HEditor).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form.OPCView.Controls.Find(field, true)[0], new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                // The OK key is in the list, so each field is confirmed before the next one is
                // opened. "operator" has eight letters, which is more than four.
                foreach (string key in new[] { "o", "p", "e", "r", "a", "t", "o", "r", "OK" })
                    ((Button)form.panelKeyboard.Controls["key" + key]).PerformClick();
            }
            Assert.Equal("operator", form.settings.OpcUserName);
            Assert.Equal("operator", form.settings.OpcUserPassword);
            // Puts the values read at the start back into the two editors.
            form.OPCView.Controls.Find("etUserName", true)[0].Text = name;
            form.OPCView.Controls.Find("etUserPassword", true)[0].Text = password;
            Close(form);
        }

        [Fact]
        public void APressOnAnHRadioRaisesMouseDownAndChecksIt()
        {
            using (HRadio radio = new HRadio())
            {
                int downs = 0, clicks = 0;
                radio.MouseDown += (_, __) => downs++;
                radio.MouseClick += (_, __) => clicks++;
                typeof(HRadio).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(radio, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                // Calling OnMouseDown alone must raise MouseDown once and MouseClick never.
                Assert.Equal(new[] { 1, 0 }, new[] { downs, clicks });
                Assert.True(radio.Checked);
            }
        }

        /// <summary>Runs test on CALLANOR in Mainform's sixth tab and puts the settings file back.</summary>
        static void InTheTab(Action<MainForm> test)
        {
            // This is the settings file the hosted window writes. Its bytes are kept, or null is
            // kept if it did not exist, so the finally block can restore or delete it.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "megpi settings", "mgasonic.xml");
            byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                using (var host = new Mainform())
                {
                    host.Show();
                    TabControl tabs = host.Controls.OfType<TabControl>().Single();
                    // Selects the sixth tab, index 5. The MainForm is the first control on that
                    // page.
                    tabs.SelectedIndex = 5;
                    Application.DoEvents();
                    test((MainForm)tabs.TabPages[5].Controls[0]);
                    host.Close();
                }
            }
            finally { if (kept != null) File.WriteAllBytes(file, kept); else File.Delete(file); }
        }

        [Fact]
        public void ADeviceIdTypedOnHKeyboardIsSaved()
        {
            InTheTab(form =>
            {
                form.TransformPage(VIEW.SETTINGS);
                HEditor editor = (HEditor)form.SettingsView.Controls.Find("etDeviceID", true)[0];
                typeof(HEditor).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(editor, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                // The "<-" key comes before the digits. The check expects exactly 42 to be saved,
                // so anything the field held must not be left in front of the typed digits.
                foreach (string key in new[] { "<-", "4", "2", "OK" })
                    ((Button)form.panelKeyboard.Controls["key" + key]).PerformClick();
                // Reads the saved file back from disk, so passing also proves the value was
                // written, not only shown.
                Assert.Contains("<DeviceID>42</DeviceID>", File.ReadAllText(form.BratetecPiSettingsFilePath()));
            });
        }

        [Fact]
        public void AnRss01BaudPickedIsSaved()
        {
            InTheTab(form =>
            {
                HComboBox baud = (HComboBox)form.SettingsView.Controls.Find("cmbBaudSpeed01", true)[0];
                // Setting SelectedItem alone is not counted on. The handler stored in the private
                // OnChangeSelectedItem field is called directly, with the combo box as sender.
                baud.SelectedItem = "38400";
                ((Delegate)typeof(HComboBox).GetField("OnChangeSelectedItem", BindingFlags.NonPublic | BindingFlags.Instance)
                    .GetValue(baud)).DynamicInvoke(baud, EventArgs.Empty);
                Assert.Contains("<SecsSerialBaudSpeed>38400</SecsSerialBaudSpeed>", File.ReadAllText(form.BratetecPiSettingsFilePath()));
            });
        }
    
        [Fact]
        public void UpdateIsOfferedOnlyForANewerVersion()
        {
            HttpListener site = new HttpListener();
            // Gives a port from 18000 to 18999 that depends on the process. For example, process
            // id 4321 gives 18321.
            int port = 18000 + Process.GetCurrentProcess().Id % 1000;
            site.Prefixes.Add("http://127.0.0.1:" + port + "/");
            site.Start();
            string page = "", saved = CALLANOR.RevisionHistory.RevisionWebSiteUrl;
            // This thread answers every request with whatever page holds at that moment. It blocks
            // in GetContext until site.Stop makes that call throw, and the empty catch then ends
            // the loop. IsBackground keeps the thread from holding the process open.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = site.GetContext();
                        byte[] body = Encoding.ASCII.GetBytes(page);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            CALLANOR.RevisionHistory.RevisionWebSiteUrl = "http://127.0.0.1:" + port + "/mececiser.txt";
            try
            {
                InTheTab(form =>
                {
                    // Each dialog is answered No, so the program keeps running.
                    var captions = new List<string>();
                    // A WinForms timer ticks on the UI thread, and that thread keeps ticking
                    // inside a modal dialog's message loop. Setting DialogResult on a modal form
                    // closes it, so each dialog is recorded by its caption and then closed.
                    var answer = new System.Windows.Forms.Timer { Interval = 100 };
                    answer.Tick += (sender, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) { captions.Add(box.Text); box.DialogResult = DialogResult.No; }
                    };
                    answer.Start();
                    form.TransformPage(VIEW.SETTINGS);
                    // "9.999" is served first and should be offered as an update. The current
                    // version is served second and should not be offered.
                    foreach (string version in new[] { "9.999", CALLANOR.RevisionHistory.GetCurrentVersion() })
                    {
                        // The lambda captures page itself, not a copy, so the listener thread
                        // serves this value on the next click.
                        page = version + "\n";
                        // OnClick is protected on Control, so it is invoked through reflection on
                        // the btnUpdate button.
                        typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(form.SettingsView.Controls.Find("btnUpdate", true)[0], new object[] { EventArgs.Empty });
                    }
                    answer.Stop();
                    // The offer ("INFO") for the newer version; "This version is up to date." for the same one.
                    Assert.Equal(new[] { "INFO", "" }, captions);
                });
            }
            finally
            {
                // Restored in finally so later tests in the collection do not query the listener
                // after it has stopped.
                CALLANOR.RevisionHistory.RevisionWebSiteUrl = saved;
                site.Stop();
            }
        }

        [Fact]
        public void UpdateCheckComparesVersionsAsNumbers()
        {
            // The numbers 10.000 and 9.999 order the other way as strings, where "9.999" comes
            // after "10.000". These two checks pass only if the first argument is compared with
            // the second as a number: true when it is larger, false when it is smaller.
            Assert.False(CALLANOR.RevisionHistory.CheckForUpdates("9.999", "10.000"));
            Assert.True(CALLANOR.RevisionHistory.CheckForUpdates("10.000", "9.999"));
            Assert.True(CALLANOR.RevisionHistory.CheckForUpdates("1.049", ""));
        }
    }
}
