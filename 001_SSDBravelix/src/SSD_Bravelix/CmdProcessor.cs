/*
 * Turns single text lines from the device into .NET events: HandleLine looks at the first
 * character and passes the line, or the text after its '*', to one parser per record type. Tuning
 * and the three frequencies are state shared between parsers. "A T254" sets them and "A T255"
 * clears Tuning, and tune reports only raise points while that state says a tune is running. A
 * T254 carrying all three numbers must therefore arrive before any "r" line can produce a point.
 * Colour records carry one decimal integer that is split into red, green and blue bytes.
 */
using System;
using System.Drawing;

namespace SSD_Bravelix
{
    /// <summary>
    /// Decodes the device's reports/commands into events:
    ///   A T{n} ...  action (255 = stop, 254 = tune start)
    ///   R ...       process report
    ///   P ...       process info
    ///   r ...       tune report: T{offset} freq pow freq pow ...  (up to 6 pairs)
    ///   L{n}*text   LCD / diag-panel text    l{n}*rgb   LCD / diag ink
    ///   B{n}*text   BRATETEC button text          b{n}*rgb   BRATETEC button ink
    ///   s &lt;text&gt;     status text
    /// </summary>
    internal sealed class CmdProcessor
    {
        public event Action<int, string> BratetecLineText;
        public event Action<int, Color> BratetecLineColor;
        public event Action<int, string> BratetecButtonText;
        public event Action<int, Color> BratetecButtonColor;
        public event Action<int, string> DiagLineText;
        public event Action<int, Color> DiagLineColor;
        /// <summary>
        /// The first argument is the tone number (the report's T offset plus the pair's position),
        /// which is at most 23.
        /// </summary>
        public event Action<int, int, int> TunePointReceived;   // (plotChannel, freq, power)
        public event Action<int, int> TuneRangeReceived;
        public event Action TuneFinished;
        public event Action<string> StatusText;
        public event Action<string> ProcessStatus;

        /// <summary>
        /// Becomes true only when a T254 action carries all three numbers, and false on T255.
        /// </summary>
        public bool Tuning
        {
            get;
            private set;
        } = false;
        /// <summary>
        /// These defaults apply until a T254 action supplies new values.
        /// </summary>
        public int TargetFrequency
        {
            get;
            private set;
        } = 9500;
        public int StartFrequency
        {
            get;
            private set;
        } = 9300;
        public int StopFrequency
        {
            get;
            private set;
        } = 9800;

        public void HandleLine(string line)
        {
            if (line.Length < 1)
                return;

            // Any other leading character is ignored. The L, l, B and b parsers get the whole line
            // because their index sits between the letter and the '*'.
            switch (line[0])
            {
                case 'A': ParseAction(SkipStar(line)); break;
                case 'R': ParseProcessReport(SkipStar(line)); break;
                case 'P': ParseProcessInfo(SkipStar(line)); break;
                case 'r': ParseTuneReport(SkipStar(line)); break;
                case 'L': ParseLineText(line); break;
                case 'l': ParseLineColor(line); break;
                case 'B': ParseIndexedText(line, BratetecButtonText); break;
                case 'b': ParseIndexedColor(line, BratetecButtonColor); break;
                case 's': StatusText?.Invoke(SkipStar(line)); break;
            }
        }

        private static string SkipStar(string line)
        {
            int q = line.IndexOf('*');
            // Without a '*', the first two characters (letter and separator) are dropped, so "s
            // ready" gives "ready". A line of two or fewer characters is returned unchanged.
            return (q >= 0) ? line.Substring(q + 1) : (line.Length > 2 ? line.Substring(2) : line);
        }

        private void ParseAction(string payload)
        {
            string[] t = payload.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length == 0)
                return;
            // The first token must be 'T' followed by a number, for example "T254".
            if (t[0].Length < 2 || t[0][0] != 'T')
                return;
            int tn;
            if (!int.TryParse(t[0].Substring(1), out tn))
                return;
            if (tn == 255) // stop
            {
                Tuning = false;
                TuneFinished?.Invoke();
                return;
            }
            if (tn == 254) // start tune — "A T254 target start stop"
            {
                int v;
                if (t.Length > 1 && int.TryParse(t[1], out v))
                    TargetFrequency = v;
                if (t.Length > 2 && int.TryParse(t[2], out v))
                    StartFrequency = v;
                if (t.Length > 3 && int.TryParse(t[3], out v))
                {
                    StopFrequency = v;
                    Tuning = true;
                    TuneRangeReceived?.Invoke(StartFrequency, StopFrequency);
                }
            }
        }

        private void ParseTuneReport(string payload)
        {
            string[] t = payload.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Needs the tone token plus at least one frequency/power pair.
            if (t.Length < 3)
                return;
            if (t[0].Length < 2 || t[0][0] != 'T')
                return;
            int tn;
            if (!int.TryParse(t[0].Substring(1), out tn))
                return;
            if (tn > 23)
                return;
            // "T20 9400 5 9450 7" gives tones 20 and 21. A trailing unpaired token is ignored, and
            // at most six pairs are read.
            for (int i = 1, p = 0; i + 1 < t.Length && p < 6; i += 2, p++)
            {
                int freq, pow;
                // A bad number stops the rest of the line, but points already raised stay raised.
                if (!int.TryParse(t[i], out freq))
                    return;
                if (!int.TryParse(t[i + 1], out pow))
                    return;
                int toneNo = tn + p;
                // Points are dropped silently when not tuning, out of range, or with power of zero
                // or less. T22 with three pairs raises only tones 22 and 23.
                if (toneNo < 24 && Tuning && freq >= StartFrequency && freq <= StopFrequency && pow > 0)
                    TunePointReceived?.Invoke(toneNo, freq, pow);
            }
        }

        private void ParseProcessReport(string payload)
        {
            string[] t = payload.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length >= 3)
                ProcessStatus?.Invoke($"R {payload}");
        }

        private void ParseProcessInfo(string payload)
        {
            string[] t = payload.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // t[0] is not used.
            if (t.Length >= 6)
                ProcessStatus?.Invoke($"Pwr={t[1]} Time={t[2]} Duty={t[3]} Left={t[4]} Mode={t[5]}");
        }

        private void ParseLineText(string line)
        {
            int q = line.IndexOf('*');
            // At least one character must sit between the letter and the '*', so "L3*text" gives
            // index 3.
            if (q < 2)
                return;
            if (!int.TryParse(line.Substring(1, q - 1), out int n))
                return;
            var text = line.Substring(q + 1);
            if (n < 10)
                BratetecLineText?.Invoke(n, text);
            else
                DiagLineText?.Invoke(n - 10, text);
        }

        private void ParseLineColor(string line)
        {
            int q = line.IndexOf('*');
            if (q < 2)
                return;
            if (!int.TryParse(line.Substring(1, q - 1), out int n))
                return;
            if (!int.TryParse(line.Substring(q + 1), out int rgb))
                return;
            // The value is a decimal integer, so 16711680 gives (255, 0, 0). Bits above the low 24
            // are discarded.
            var color = Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
            if (n < 10)
                BratetecLineColor?.Invoke(n, color);
            else
                DiagLineColor?.Invoke(n - 10, color);
        }

        /// <summary>
        /// Same format as the L line, but without the BRATETEC/diag split. The handler is the event's
        /// delegate as it was when HandleLine read it, and null means nobody listens.
        /// </summary>
        private static void ParseIndexedText(string line, Action<int, string> handler)
        {
            int q = line.IndexOf('*');
            if (q < 2)
                return;
            if (!int.TryParse(line.Substring(1, q - 1), out int n))
                return;
            handler?.Invoke(n, line.Substring(q + 1));
        }

        /// <summary>
        /// Same format as the l line, but without the BRATETEC/diag split.
        /// </summary>
        private static void ParseIndexedColor(string line, Action<int, Color> handler)
        {
            int q = line.IndexOf('*');
            if (q < 2)
                return;
            if (!int.TryParse(line.Substring(1, q - 1), out int n))
                return;
            if (!int.TryParse(line.Substring(q + 1), out int rgb))
                return;
            var color = Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
            handler?.Invoke(n, color);
        }
    }
}
