// Stand-in for Updater.exe, the maker's updater that CALLANOR's MainForm.UpdateSoftware starts
// (mono <StartupPath>/Updater.exe on Unix) when the user accepts a newer version, just before it
// ends its own process. It installs nothing: it notes the start, with the time and its arguments,
// in Updater.log beside itself and on its output, and exits 0.
using System;
using System.IO;

static class Program
{
    static int Main(string[] args)
    {
        string note = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " Updater started" + (args.Length > 0 ? ": " + string.Join(" ", args) : "");
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater.log"), note + Environment.NewLine);
        Console.WriteLine(note);
        return 0;
    }
}
