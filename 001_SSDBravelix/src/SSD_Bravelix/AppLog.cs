/*
 * Appends one line per call to run.log in an SSD_Bravelix folder under the user's application
 * data, prefixed by local time in round-trip ("o") format; appends are serialized by a lock and
 * every exception is swallowed.
 */
using System;
using System.IO;

namespace SSD_Bravelix
{
    static class AppLog
    {
        static readonly object Gate = new object();
        static readonly string LogPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "SSD_Bravelix", "run.log");

        public static void Write(string message)
        {
            try
            {
                string folder = Path.GetDirectoryName(LogPath) ?? "";
                Directory.CreateDirectory(folder);
                string line = DateTime.Now.ToString("o") + " " + message + Environment.NewLine;
                lock (Gate) { File.AppendAllText(LogPath, line); }
            }
            catch (Exception) { /* logging must never become its own failure */ }
        }
    }
}
