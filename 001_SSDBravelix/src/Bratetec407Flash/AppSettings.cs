/*
 * Stores a few string settings as key=value lines in a text file under the user's local
 * application data folder. Every property get re-reads the whole file through ReadAll. Every set
 * goes through WriteKey, which reads all pairs, replaces one and rewrites the file. Nothing is
 * cached between calls, and I/O failures are swallowed: a read gives empty values and a write
 * leaves the file as it was.
 */
using System.IO;

namespace Bratetec407Flash
{
    internal static class AppSettings
    {
        private static string FilePath()
        {
            string dir = Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
                "Bratetec407Flash");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "settings.txt");
        }

        private static System.Collections.Generic.Dictionary<string, string> ReadAll()
        {
            var d = new System.Collections.Generic.Dictionary<string, string>(
                System.StringComparer.OrdinalIgnoreCase);
            try
            {
                string p = FilePath();
                if (!File.Exists(p)) return d;
                foreach (string line in File.ReadAllLines(p))
                {
                    int i = line.IndexOf('=');
                    // Lines with no '=' or a leading '=' (i <= 0) are skipped. For
                    // "LastPort=COM3", i is 8, giving key "LastPort" and value "COM3". A later
                    // line with the same key, in any case, overwrites an earlier one.
                    if (i <= 0) continue;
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
                var d = ReadAll();
                d[key] = value;
                var lines = new System.Collections.Generic.List<string>();
                foreach (var kv in d)
                    lines.Add(kv.Key + "=" + kv.Value);
                File.WriteAllLines(FilePath(), lines);
            }
            catch { }
        }

        public static string LastPort
        {
            get { ReadAll().TryGetValue("LastPort", out string? v); return v ?? ""; }
            set => WriteKey("LastPort", value);
        }

        public static string LastAppPath
        {
            get
            {
                ReadAll().TryGetValue("LastAppPath", out string? v);
                return v ?? "";
            }
            set => WriteKey("LastAppPath", value);
        }
    }
}
