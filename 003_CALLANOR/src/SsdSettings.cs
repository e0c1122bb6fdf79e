/*
 * Keeps one remembered serial port name in a key=value text file under the user's local
 * application data folder, rereading the whole file on every get and rewriting it on every set.
 * NormalizeComPort turns input into a "COM" name or "", and RememberSimpleSerialPort saves only
 * non-empty results. File errors are swallowed, so reads fall back to "" and writes are lost
 * without notice.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CALLANOR
{
    public static class SsdSettings
    {
        private static string FilePath()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SharpSerialDisplay");
            // Creating the folder here lets each read or write assume it exists; CreateDirectory
            // does nothing when it already does.
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "settings.txt");
        }

        private static Dictionary<string, string> ReadAll()
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                string path = FilePath();
                if (!File.Exists(path)) return d;
                foreach (string line in File.ReadAllLines(path))
                {
                    int i = line.IndexOf('=');
                    // Lines with no '=' or with nothing before it are skipped; a later duplicate
                    // key overwrites an earlier one.
                    if (i <= 0) { continue; }
                    d[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
            catch { }
            return d;
        }

        private static void WriteKey(string key, string value)
        {
            try
            {
                // Reloading before writing keeps the file's other keys; keys differing only in
                // case merge into one.
                var d = ReadAll();
                d[key] = value;
                var lines = new List<string>();
                foreach (var kv in d)
                    lines.Add(kv.Key + "=" + kv.Value);
                File.WriteAllLines(FilePath(), lines);
            }
            catch { }
        }

        public static string SimpleSerialPort
        {
            get
            {
                string v;
                return ReadAll().TryGetValue("SimpleSerialPort", out v) ? (v ?? "") : "";
            }
            set { WriteKey("SimpleSerialPort", value ?? ""); }
        }

        public static string NormalizeComPort(string portName)
        {
            if (string.IsNullOrWhiteSpace(portName)) return "";
            string s = portName.Trim();
            if (s.StartsWith("/dev/", StringComparison.OrdinalIgnoreCase)) return "";
            bool digits = s.Length > 0;
            foreach (char c in s) { if (!char.IsDigit(c)) digits = false; }
            // Example: " 3 " trims to "3", which is all digits, giving "COM3".
            if (digits) return "COM" + s;
            // The rest is kept as written, so "com7" becomes "COM7" and "COMX" stays "COMX".
            if (s.StartsWith("COM", StringComparison.OrdinalIgnoreCase)) return "COM" + s.Substring(3);
            return "";
        }

        public static void RememberSimpleSerialPort(string portName)
        {
            string n = NormalizeComPort(portName);
            if (n.Length == 0) return;
            SimpleSerialPort = n;
        }
    }
}
