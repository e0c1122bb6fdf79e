/*
 * Builds the list of serial ports shown to the user and can probe some of them for live traffic.
 * List takes port names from SerialPort.GetPortNames and attaches the device name from a WMI query
 * of Plug and Play entities. It flags ports whose device name contains either marker string and
 * sorts flagged ports first. ProbeCh340Traffic works on that returned list: it opens only the
 * flagged ports and sets HasBratetecTraffic from whatever arrives during a short wait.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;

namespace Bratetec407Flash
{
    internal sealed class ComPortItem
    {
        public string PortName { get; set; } = "";
        public string Friendly { get; set; } = "";
        public bool IsCh340 { get; set; }
        public bool HasBratetecTraffic { get; set; }

        public override string ToString()
        {
            // When no device name was found, List stores the port name itself in Friendly, so this
            // shows "COM3" rather than "COM3  COM3".
            if (string.IsNullOrEmpty(Friendly) || Friendly == PortName)
                return PortName;
            return PortName + "  " + Friendly;
        }
    }

    internal static class ComPorts
    {
        /// <summary>
        /// Captures the port token inside parentheses at the end of a device name, e.g. "USB Serial
        /// Device (COM5)" yields "COM5".
        /// </summary>
        private static readonly Regex ComInName = new Regex(@"\((COM\d+)\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public static List<ComPortItem> List()
        {
            var nameByPort = ReadFriendlyNames();
            var items = new List<ComPortItem>();

            foreach (string p in System.IO.Ports.SerialPort.GetPortNames().Distinct(StringComparer.OrdinalIgnoreCase))
            {
                nameByPort.TryGetValue(p, out string? f);
                if (f == null) f = "";
                bool isCh340 = f.IndexOf("CH340", StringComparison.OrdinalIgnoreCase) >= 0 ||
                               f.IndexOf("1A86", StringComparison.OrdinalIgnoreCase) >= 0;
                items.Add(new ComPortItem {
                    PortName = p,
                    Friendly = string.IsNullOrEmpty(f) ? p : f,
                    IsCh340 = isCh340
                });
            }

            items.Sort((a, b) =>
            {
                // The arguments are reversed for the flag so that true sorts before false. Ties
                // fall back to ordinal name order, which puts COM10 before COM2.
                int c = b.IsCh340.CompareTo(a.IsCh340);
                if (c != 0) return c;
                return string.Compare(a.PortName, b.PortName, StringComparison.OrdinalIgnoreCase);
            });
            return items;
        }

        /// <summary>Opens each CH340 port briefly and marks the ones that show BRATETEC traffic.</summary>
        public static void ProbeCh340Traffic(List<ComPortItem> items)
        {
            foreach (var it in items)
            {
                if (!it.IsCh340) continue;
                it.HasBratetecTraffic = PortLooksLikeBratetec407(it.PortName);
            }
        }

        private static bool PortLooksLikeBratetec407(string portName)
        {
            SerialPort? s = null;
            try
            {
                s = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One)
                {
                    ReadTimeout = 200,
                    WriteTimeout = 200,
                    DtrEnable = true,
                    RtsEnable = true
                };
                s.Open();
                // Nothing is written to the port; the wait only lets unprompted output from the
                // device collect in the receive buffer.
                Thread.Sleep(400);
                string data = s.ReadExisting();
                if (data.IndexOf(">RT", StringComparison.OrdinalIgnoreCase) >= 0) return true;
                if (data.IndexOf(">PO", StringComparison.OrdinalIgnoreCase) >= 0) return true;
                if (data.IndexOf("BRATETEC407", StringComparison.OrdinalIgnoreCase) >= 0) return true;
                if (data.IndexOf("MCODE", StringComparison.OrdinalIgnoreCase) >= 0) return true;
                // Any received bytes count as a match even without one of the tokens above. An
                // empty buffer, or an exception such as the port being in use, gives false.
                return data.Length > 0;
            }
            catch
            {
                return false;
            }
            finally
            {
                try
                {
                    s?.Close();
                }
                catch { }
                s?.Dispose();
            }
        }

        private static Dictionary<string, string> ReadFriendlyNames()
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (var searcher = new ManagementObjectSearcher(
                    "SELECT Name FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'"))
                {
                    foreach (ManagementObject o in searcher.Get())
                    {
                        string? name = o["Name"]?.ToString();
                        if (string.IsNullOrEmpty(name)) continue;
                        var m = ComInName.Match(name);
                        if (!m.Success) continue;
                        // Upper-casing plus the case-insensitive map lets GetPortNames entries
                        // match whatever their case. If the query throws, the map stays empty and
                        // every port shows its own name.
                        string port = m.Groups[1].Value.ToUpperInvariant();
                        map[port] = name;
                    }
                }
            }
            catch
            {
            }
            return map;
        }
    }
}
