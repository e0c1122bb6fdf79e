/*
 * Starts the desktop app, or runs a headless SD-card proof when asked to on the command line, with
 * crash and exit logging around both paths. Main hooks every unhandled-exception and exit event
 * before anything else runs, so failures during startup are still recorded. SessionLog appends
 * timestamped lines to two files under one lock. ExitDiagnostics logs process details at start and
 * every 15 seconds from a timer thread, copying each line into SessionLog, so both the UI thread
 * and the timer thread write to the same files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SharpSerialDisplay
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // CatchException sends UI-thread exceptions to Application.ThreadException instead of
            // the default dialog; WinForms requires this call before any control is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // ExceptionObject can be a non-Exception object, in which case the as-cast yields null
            // and the handler logs "(null exception)".
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => HandleUnhandledException(e.ExceptionObject as Exception, e.IsTerminating);
            Application.ThreadException += (sender, e) => HandleUnhandledException(e.Exception, false);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => SessionLog.Write("ProcessExit");

            // Started before the mode is chosen, so the first diagnostic line records parent and
            // job state for both proof and UI runs.
            ExitDiagnostics.Start();
            SessionLog.Write("Main start " + RevisionHistory.GetRevision());
            // Only an exact, case-sensitive first argument selects proof mode; any other arguments
            // fall through to the normal UI.
            if (args != null && args.Length > 0 && args[0] == "sdcard-proof")
            {
                RunSdCardProof();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Mainform());
            SessionLog.Write("Main Application.Run returned");
        }

        /// <summary>
        /// Installs a WinForms synchronization context on this thread and pumps it with DoEvents
        /// every 50 ms, because there is no Application.Run here; without pumping, continuations
        /// that resume on this context would never run and the wait loop would not end.
        /// </summary>
        private static void RunSdCardProof()
        {
            const string bratetec407Image = @"C:\Users\devuser\Documents\UploadFiles\zalsatra\BRATETEC_407\AP_Bratetec407_V2.064.Bin";
            const string sc01Image = @"C:\Users\devuser\Documents\UploadFiles\zalsatra\BRATETEC_SC01\AP_SC01_G3.054.Bin";
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            SessionLog.Write("PROOF start");
            ProofLine("PROOF start");
            // ProofLine serves as the progress callback, and the proof runs without cancellation.
            var task = SSD_Bravelix.Sc01BleOta.ProveFirmwareCardStoresAsync(bratetec407Image, sc01Image, 10, ProofLine, System.Threading.CancellationToken.None);
            while (!task.IsCompleted)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            try
            {
                // GetResult rethrows the task's original exception rather than an
                // AggregateException, so the catch reports the real message.
                task.GetAwaiter().GetResult();
                ProofLine("PROOF done");
                // The process exit code tells success (0) from failure (1).
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                ProofLine("PROOF FAIL " + ex.Message);
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Each line goes to the session log and to a separate proof log in the temp folder; a
        /// failed write to the proof log is ignored so logging cannot stop the proof.
        /// </summary>
        private static void ProofLine(string line)
        {
            SessionLog.Write(line);
            try
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ssd-sdcard-proof.log"),
                    DateTime.Now.ToString("o") + " " + line + Environment.NewLine);
            }
            catch (Exception) { }
        }

        private static void HandleUnhandledException(Exception e, bool isTerminating)
        {
            string text = e == null ? "(null exception)" : e.ToString();
            SessionLog.Write("UNHANDLED terminating=" + isTerminating + " " + text);
            // This is the same file SessionLog writes to, so the exception text lands there twice,
            // the second time without the prefix; this direct write does not create the folder,
            // and any failure is swallowed.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SSD", "session.log");
            try
            {
                File.AppendAllText(path, DateTime.Now.ToString("o") + " " + text + Environment.NewLine);
            }
            catch (Exception) { }

            // A terminating exception ends the process anyway, so it is only logged and no dialog
            // is shown.
            if (!isTerminating)
            {
                MessageBox.Show("An exceptional error has occurred.\n" + text, "Exception", MessageBoxButtons.OK);
            }
        }
    }

    /// <summary>Session log written to %APPDATA%\SSD\session.log and %TEMP%\SharpSerialDisplay.session.log.</summary>
    internal static class SessionLog
    {
        /// <summary>
        /// Serializes appends from the UI thread and the diagnostics timer thread, so both files
        /// receive lines in the same order.
        /// </summary>
        private static readonly object Gate = new object();
        private static readonly string AppDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SSD", "session.log");
        private static readonly string TempPath = Path.Combine(Path.GetTempPath(), "SharpSerialDisplay.session.log");

        public static void Write(string message)
        {
            try
            {
                string dir = Path.GetDirectoryName(AppDataPath);
                // Creating the folder on every call is harmless when it already exists; the temp
                // folder is assumed to exist.
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                string line = DateTime.Now.ToString("o") + " " + message + Environment.NewLine;
                lock (Gate)
                {
                    File.AppendAllText(AppDataPath, line);
                    File.AppendAllText(TempPath, line);
                }
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Periodically logs process details (parent process, job membership, related processes)
    /// to help trace unexpected process exits.
    /// </summary>
    internal static class ExitDiagnostics
    {
        private static readonly object Gate = new object();
        /// <summary>
        /// Kept in a static field so the timer stays referenced and keeps firing.
        /// </summary>
        private static System.Threading.Timer pulseTimer;
        private static readonly DateTime StartedLocal = DateTime.Now;

        /// <summary>
        /// Sequential layout of IntPtr fields mirrors the basic-information record returned for
        /// class 0, sized to pointer width on both 32- and 64-bit processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ProcessBasicInformation
        {
            public IntPtr Reserved1;
            public IntPtr PebBaseAddress;
            public IntPtr Reserved2_0;
            public IntPtr Reserved2_1;
            public IntPtr UniqueProcessId;
            public IntPtr InheritedFromUniqueProcessId;
        }

        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(
            IntPtr processHandle,
            int processInformationClass,
            ref ProcessBasicInformation processInformation,
            int processInformationLength,
            out int returnLength);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool IsProcessInJob(IntPtr processHandle, IntPtr jobHandle, out bool result);

        public static void Start()
        {
            // This handler adds to the one in Main, so a normal exit writes both a plain
            // "ProcessExit" line and an "exitdiag ProcessExit event" line to the session log.
            AppDomain.CurrentDomain.ProcessExit += (sender, args) => Write("ProcessExit event");
            Write("start " + Describe());
            // 15s tick.
            pulseTimer = new System.Threading.Timer(OnPulse, null, 15000, 15000);
        }

        private static void OnPulse(object state)
        {
            // Uptime is truncated to whole seconds, for example 47.9 s logs as 47.
            Write("pulse uptimeSec=" + ((int)(DateTime.Now - StartedLocal).TotalSeconds) + " " + Describe());
        }

        public static void Write(string message)
        {
            try
            {
                string line = DateTime.Now.ToString("o") + " " + message + Environment.NewLine;
                lock (Gate)
                {
                    File.AppendAllText(Path.Combine(Path.GetTempPath(), "SharpSerialDisplay.exitdiag.log"), line);
                }
                // Also mirror to the main session log.
                SessionLog.Write("exitdiag " + message);
            }
            catch (Exception) { }
        }

        private static string Describe()
        {
            int parent = ParentProcessId();
            return "pid=" + Process.GetCurrentProcess().Id
                + " parent=" + parent + ":" + ParentName(parent)
                + " inJob=" + InJob()
                + " related=" + RelatedProcesses();
        }

        private static int ParentProcessId()
        {
            ProcessBasicInformation info = new ProcessBasicInformation();
            int returnLength;
            int status = NtQueryInformationProcess(Process.GetCurrentProcess().Handle, 0, ref info, Marshal.SizeOf(info), out returnLength);
            // Any nonzero NTSTATUS yields -1, which ParentName then reports as "unknown".
            if (status != 0) return -1;
            return info.InheritedFromUniqueProcessId.ToInt32();
        }

        private static string ParentName(int parentId)
        {
            if (parentId <= 0) return "unknown";
            try
            {
                // GetProcessById throws ArgumentException when no such process runs, and
                // ProcessName throws InvalidOperationException once it has exited; both cases
                // report "gone".
                using (Process parent = Process.GetProcessById(parentId))
                {
                    return parent.ProcessName;
                }
            }
            catch (ArgumentException) { return "gone"; }
            catch (InvalidOperationException) { return "gone"; }
        }

        private static bool InJob()
        {
            bool result;
            // A zero job handle asks about membership in any job; if the call itself fails, the
            // result is false, the same as not being in a job.
            if (!IsProcessInJob(Process.GetCurrentProcess().Handle, IntPtr.Zero, out result)) return false;
            return result;
        }

        /// <summary>
        /// Builds "name:id" pairs joined by commas for processes whose name contains any of three
        /// substrings, ignoring case, or returns "none" when nothing matches.
        /// </summary>
        private static string RelatedProcesses()
        {
            StringBuilder relatedProcesses = new StringBuilder();
            Process[] processes = Process.GetProcesses();
            foreach (Process process in processes)
            {
                try
                {
                    string name = process.ProcessName;
                    bool interesting = name.IndexOf("TB03", StringComparison.OrdinalIgnoreCase) >= 0
                        || name.IndexOf("Thermal", StringComparison.OrdinalIgnoreCase) >= 0
                        || name.IndexOf("SharpSerial", StringComparison.OrdinalIgnoreCase) >= 0;
                    if (!interesting) continue;

                    if (relatedProcesses.Length > 0) relatedProcesses.Append(',');
                    relatedProcesses.Append(name).Append(':').Append(process.Id);
                }
                catch (Exception) { }
                finally
                {
                    // The finally also runs after continue, so every Process from GetProcesses is
                    // disposed, matched or not.
                    process.Dispose();
                }
            }
            if (relatedProcesses.Length == 0) return "none";
            return relatedProcesses.ToString();
        }
    }
}
