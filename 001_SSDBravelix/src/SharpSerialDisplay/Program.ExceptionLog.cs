// Program.cs
using System;
using System.Windows.Forms;
using System.IO;

namespace SharpSerialDisplay
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both hooks are attached before Application.Run, so exceptions from background
            // threads and from the UI message loop reach the same handler.
            AppDomain.CurrentDomain.UnhandledException += (sender, args2) => HandleUnhandledException(args2.ExceptionObject as Exception);
            Application.ThreadException += (sender, args2) => HandleUnhandledException(args2.Exception);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Mainform());
        }

        private static void HandleUnhandledException(Exception e)
        {

            Console.WriteLine(e.ToString());
            // The log goes in the folder above the executable's folder, so an exe in app\bin
            // appends to app\ExceptionLog.txt, with each entry a timestamp line followed by the
            // exception text.
            File.AppendAllLines(Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName + "\\ExceptionLog.txt", 
                new string[] { DateTime.Now.ToString() + "\n" + e.ToString() });
            // The message box is modal, so the handler returns only after the user clicks OK.
            MessageBox.Show("An exceptional error has occurred.\n" + e.ToString(), "Exception", MessageBoxButtons.OK);
        }

    }
}
