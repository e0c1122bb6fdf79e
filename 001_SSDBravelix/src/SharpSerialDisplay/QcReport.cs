/*
 * Holds one amplifier's QC results and stores them as a sectioned CSV file. ToCsv writes key/value
 * header rows, a module table, a channel setup table and a measurement table, and SaveTo writes
 * that text to disk. LoadFrom reads such a file back with a small section state machine: "Module"
 * and "Channel" title rows switch the section, and row parsers fill a fresh report. Static helpers
 * build the AmpInfo, amp and QcRun folders and the QC_token_nnn.csv and picture names.
 * ChannelFaults checks the loaded or measured values against fixed limits and returns a one-line
 * summary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SharpSerialDisplay
{
    /// <summary>One amp go through the QC stage - kept for the csv it leaves behind.</summary>
    public class QcReport
    {
        /// <summary>
        /// The default DateTime has year 1, and ToCsv treats any year below 2000 as unset, so it
        /// writes empty Date and Datetime cells.
        /// </summary>
        public DateTime Recorded;
        public string Sc01Firmware = "";
        public string Module1Firmware = "";
        public string Module2Firmware = "";
        public string Module3Firmware = "";
        /// <summary>
        /// Defaults to 6; EnsureChannelCount keeps it in 1..6, but LoadFrom can set it below
        /// Channels.Length.
        /// </summary>
        public int InstalledChannels = 6;
        /// <summary>
        /// Written to and read from the CSV only; ChannelFaults does not look at it, and LoadFrom
        /// stores it without clamping.
        /// </summary>
        public int EnabledChannels = 6;
        public string AmpSerialNumber = "";
        public string AmpModelNumber = "";
        public string Pcb300367Comm = "";
        /// <summary>
        /// Three fixed slots, written as rows "1".."3"; ApplyModuleRow maps file index 1..Length
        /// onto slot 0..Length-1.
        /// </summary>
        public QcModulePcb[] Modules = new QcModulePcb[3]
        {
            new QcModulePcb(),
            new QcModulePcb(),
            new QcModulePcb()
        };
        /// <summary>
        /// Rows are 0-based, and each row's ChannelIndex is the number written in the first CSV
        /// column.
        /// </summary>
        public QcChannelRow[] Channels = CreateChannels(6);
        public QcAcSample AllChannelsHalfPower = new QcAcSample();
        /// <summary>
        /// NaN means no reading; FormatMeter writes it as "----" and ParseMeter reads "----" back
        /// as NaN.
        /// </summary>
        public float ThermalMinC = float.NaN;
        public float ThermalMaxC = float.NaN;
        /// <summary>Thermal block at the 200W row; NaN when blank (older files).</summary>
        public float ThermalMinC200 = float.NaN;
        public float ThermalMaxC200 = float.NaN;
        public QcAcSample AllChannelsFullPower = new QcAcSample();
        /// <summary>
        /// Left empty, it produces no QcResult row in the CSV.
        /// </summary>
        public string QcResult = "";

        /// <summary>
        /// Sets each row's ChannelIndex to its array position, so row 3 writes and reads back as
        /// channel "3".
        /// </summary>
        private static QcChannelRow[] CreateChannels(int count)
        {
            var channels = new QcChannelRow[count];
            for (int i = 0; i < count; i++)
            {
                channels[i] = new QcChannelRow();
                channels[i].ChannelIndex = i;
            }
            return channels;
        }

        /// <summary>Make the channel list match the installed row count and keep old rows.</summary>
        public void EnsureChannelCount(int count)
        {
            // Clamps the count to 1..6, so 9 becomes 6 and 0 becomes 1, matching the six rows
            // RowFor can address.
            if (count < 1) count = 1;
            if (count > 6) count = 6;
            InstalledChannels = count;
            // When the length already matches, the same array and rows are kept, but
            // InstalledChannels has still been updated above.
            if (Channels != null && Channels.Length == count) return;
            var fresh = CreateChannels(count);
            if (Channels != null)
            {
                int n = Channels.Length;
                if (n > count) n = count;
                // Copies surviving rows by position. Shrinking from 6 to 4 drops rows 4 and 5;
                // growing from 2 to 4 keeps rows 0-1 and adds fresh rows with ChannelIndex 2 and
                // 3.
                for (int i = 0; i < n; i++) fresh[i] = Channels[i];
            }
            Channels = fresh;
        }

        public static string FormatMeter(float value)
        {
            // NaN and infinities share the "----" marker that ParseMeter turns back into NaN.
            if (float.IsNaN(value) || float.IsInfinity(value)) return "----";
            // Invariant culture with two decimals, so 3.456 becomes "3.46" whatever the machine's
            // decimal separator.
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        public static string SanitizeSerialForFile(string serial)
        {
            // Null or blank input gives "", which TryAmpFolderName and NextUnusedQcPath treat as
            // having no serial.
            if (string.IsNullOrWhiteSpace(serial)) return "";
            string trimmed = serial.Trim();
            char[] bad = Path.GetInvalidFileNameChars();
            var sb = new StringBuilder(trimmed.Length);
            for (int i = 0; i < trimmed.Length; i++)
            {
                char c = trimmed[i];
                // Each character that is invalid in a file name becomes one underscore, so the
                // length is kept.
                if (Array.IndexOf(bad, c) >= 0) sb.Append('_');
                else sb.Append(c);
            }
            while (sb.Length > 0 && (sb[sb.Length - 1] == '.' || sb[sb.Length - 1] == ' ')) sb.Length--;
            return sb.ToString();
        }

        /// <summary>
        /// Uses the AmpInfoParent setting, or the user's Personal folder plus "AmpInfo" when the
        /// setting is blank or cannot be read.
        /// </summary>
        public static string AmpInfoRoot()
        {
            string configured = "";
            try
            {
                // Any exception from reading the settings is treated as an unset value, so the
                // fallback folder is used.
                configured = SharpSerialDisplay.Properties.Settings.Default.AmpInfoParent;
            }
            catch (Exception)
            {
                configured = "";
            }
            if (string.IsNullOrWhiteSpace(configured))
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "AmpInfo");
            return configured.Trim();
        }

        /// <summary>Folder name for an amp - "amp" plus the digits of its serial token, so amp001325 for AMP-001325.</summary>
        public static bool TryAmpFolderName(string serial, out string ampFolderName)
        {
            // Trace: "AMP-001325" stays the same after sanitising, its token is "001325", and the
            // result is "amp001325". Leading zeros are kept, and only the token's digits count, so
            // "AB-X1Y2" gives "amp12".
            ampFolderName = "";
            string safe = SanitizeSerialForFile(serial);
            if (safe.Length == 0) return false;
            // The "----" marker is rejected as a serial even though it is not empty.
            if (string.Equals(safe, "----", StringComparison.Ordinal)) return false;
            string token = QcFileToken(safe);
            var digits = new StringBuilder();
            for (int i = 0; i < token.Length; i++)
            {
                if (char.IsDigit(token[i])) digits.Append(token[i]);
            }
            // A token with no digits gives no folder name and false.
            if (digits.Length == 0) return false;
            ampFolderName = "amp" + digits.ToString();
            return true;
        }

        /// <summary>Create the next QcRunnnn folder under the amp folder; null once 999 is used.</summary>
        public static string NextQcRunFolder(string parentFolder, string ampFolderName, out int runNumber)
        {
            // Scans existing QcRun folders and takes the highest numeric suffix plus one, so gaps
            // are not reused: with QcRun001 and QcRun004 present, the next folder is QcRun005.
            // Both the amp folder and the new run folder are created.
            runNumber = 1;
            string ampFolder = Path.Combine(parentFolder, ampFolderName);
            Directory.CreateDirectory(ampFolder);
            int highest = 0;
            string[] runs = Directory.GetDirectories(ampFolder, "QcRun*");
            for (int i = 0; i < runs.Length; i++)
            {
                string name = Path.GetFileName(runs[i]);
                // The prefix check is ordinal, and NumberStyles.None accepts only plain digits, so
                // names like "QcRun12b" or "QcRun -3" are skipped.
                if (name.Length < 6) continue;
                if (!name.StartsWith("QcRun", StringComparison.Ordinal)) continue;
                int run;
                if (!int.TryParse(name.Substring(5), NumberStyles.None, CultureInfo.InvariantCulture, out run)) continue;
                if (run > highest) highest = run;
            }
            runNumber = highest + 1;
            // Past 999 no folder is created; the method returns null and sets runNumber to 0.
            if (runNumber > 999)
            {
                runNumber = 0;
                return null;
            }
            // The number is padded to three digits, so run 7 is named QcRun007.
            string runFolder = Path.Combine(ampFolder, "QcRun" + runNumber.ToString("000", CultureInfo.InvariantCulture));
            Directory.CreateDirectory(runFolder);
            return runFolder;
        }

        /// <summary>Folder for one serial under the AmpInfo root.</summary>
        public static string AmpInfoFolder(string safeSerial)
        {
            // An empty serial resolves to the root folder itself.
            if (string.IsNullOrEmpty(safeSerial)) return AmpInfoRoot();
            return Path.Combine(AmpInfoRoot(), safeSerial);
        }

        /// <summary>Text used in QC filenames - the serial part after the last dash, so 001325 for AMP-001325.</summary>
        public static string QcFileToken(string safeSerial)
        {
            // Returns the text after the last dash. A dash at the end or no dash returns the whole
            // string, so "AMP-" stays "AMP-".
            if (string.IsNullOrEmpty(safeSerial)) return "";
            int dash = safeSerial.LastIndexOf('-');
            if (dash >= 0 && dash + 1 < safeSerial.Length)
                return safeSerial.Substring(dash + 1);
            return safeSerial;
        }

        /// <summary>Read QC_&lt;token&gt;_nnn.csv - token as given by QcFileToken.</summary>
        public static bool TryQcSequence(string path, string safeSerial, out int sequence)
        {
            sequence = 0;
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(safeSerial)) return false;
            string name = Path.GetFileName(path);
            string prefix = "QC_" + QcFileToken(safeSerial) + "_";
            // The name must be the prefix plus exactly "nnn.csv", seven characters. For AMP-001325
            // the prefix "QC_001325_" has 10 characters, so only 17-character names pass, and
            // longer picture names are excluded.
            if (name.Length != prefix.Length + 7) return false;
            if (!name.StartsWith(prefix, StringComparison.Ordinal)) return false;
            // The extension is matched case-insensitively, while the prefix is matched ordinally
            // and with case.
            if (!name.EndsWith(".csv", StringComparison.OrdinalIgnoreCase)) return false;
            // NumberStyles.None requires exactly three plain digits, and the range check rejects
            // "000".
            return int.TryParse(name.Substring(prefix.Length, 3),
                NumberStyles.None,
                CultureInfo.InvariantCulture,
                out sequence)
                && sequence >= 1
                && sequence <= 999;
        }

        /// <summary>
        /// There is no range check here; the "000" format only pads, so 1000 would give four
        /// digits, which TryQcSequence does not accept.
        /// </summary>
        public static string QcPathForSequence(string folder, string safeSerial, int sequence)
        {
            string seq = sequence.ToString("000", CultureInfo.InvariantCulture);
            string token = QcFileToken(safeSerial);
            return Path.Combine(folder, "QC_" + token + "_" + seq + ".csv");
        }

        /// <summary>Picture beside the csv - QC_1325_001_channel_5.png</summary>
        public static string QcPicturePath(string folder, string safeSerial, int sequence, string stepName)
        {
            string seq = sequence.ToString("000", CultureInfo.InvariantCulture);
            string name = SanitizeSerialForFile((stepName ?? "").Replace(' ', '_'));
            string token = QcFileToken(safeSerial);
            return Path.Combine(folder, "QC_" + token + "_" + seq + "_" + name + ".png");
        }

        /// <summary>Highest sequence already in this serial folder.</summary>
        public static string NewestSerialQcPath(string folder, string safeSerial)
        {
            // Finds the highest valid sequence, rebuilds its standard name and returns it only if
            // that file exists; otherwise it returns null.
            int top = HighestQcSequence(folder, safeSerial);
            if (top < 1) return null;
            string path = QcPathForSequence(folder, safeSerial, top);
            if (!File.Exists(path)) return null;
            return path;
        }

        /// <summary>Skip any number already used for this serial.</summary>
        public static string NextUnusedQcPath(string folder, string safeSerial,
            int startSequence, out string error)
        {
            error = "";
            if (string.IsNullOrEmpty(safeSerial))
            {
                error = "Enter the serial number before saving a QC file";
                return null;
            }
            if (string.IsNullOrEmpty(folder))
            {
                error = "QC folder is missing";
                return null;
            }
            // The folder is created here, so the returned path can be written at once.
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            int at = startSequence;
            // Values below 1 start at 001, and at most 999 names are checked.
            if (at < 1) at = 1;
            while (at <= 999)
            {
                string path = QcPathForSequence(folder, safeSerial, at);
                if (!File.Exists(path)) return path;
                at++;
            }
            error = safeSerial + " already has QC999";
            return null;
        }

        /// <summary>
        /// Returns 0 when the folder or serial is missing or no file matches. CSV files for other
        /// serials fail TryQcSequence's prefix check and are ignored.
        /// </summary>
        private static int HighestQcSequence(string folder, string safeSerial)
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(safeSerial) ||
                !Directory.Exists(folder))
                return 0;
            int best = 0;
            string[] files = Directory.GetFiles(folder, "*.csv");
            for (int i = 0; i < files.Length; i++)
            {
                int n;
                if (!TryQcSequence(files[i], safeSerial, out n)) continue;
                if (n > best) best = n;
            }
            return best;
        }

        /// <summary>
        /// The row order is: title, key/value header rows, module table, channel counts, setup
        /// table, then measurement rows. Each channel gets Idle, 100W and 200W rows, followed by
        /// the ALL rows, the AllFpwr rows and an optional QcResult. LoadFrom switches sections on
        /// the "Module" and "Channel" first cells and tells the two Channel tables apart by their
        /// column names, so those titles must stay as they are.
        /// </summary>
        public string ToCsv()
        {
            var csv = new StringBuilder();
            // A Recorded year below 2000 is written as empty cells; LoadFrom then leaves Recorded
            // at its default value.
            string datetime = Recorded.Year >= 2000
                ? Recorded.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                : "";
            string dateOnly = Recorded.Year >= 2000
                ? Recorded.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)
                : "";
            csv.AppendLine("SSD QC Report");
            csv.AppendLine("Serial number," + Csv(AmpSerialNumber));
            csv.AppendLine("Date," + dateOnly);
            csv.AppendLine("Datetime," + datetime);
            csv.AppendLine("Model number," + Csv(AmpModelNumber));
            csv.AppendLine("300367 rear com interface," + Csv(Pcb300367Comm));
            csv.AppendLine("SC01 firmware," + Csv(Sc01Firmware));
            csv.AppendLine("407 module 1 firmware," + Csv(Module1Firmware));
            csv.AppendLine("407 module 2 firmware," + Csv(Module2Firmware));
            csv.AppendLine("407 module 3 firmware," + Csv(Module3Firmware));
            csv.AppendLine("Thermal min C," + FormatMeter(ThermalMinC));
            csv.AppendLine("Thermal max C," + FormatMeter(ThermalMaxC));
            csv.AppendLine("Thermal min C 200W," + FormatMeter(ThermalMinC200));
            csv.AppendLine("Thermal max C 200W," + FormatMeter(ThermalMaxC200));
            csv.AppendLine("Module,102956 controller,100046 bridge,104067 RF output");
            for (int i = 0; i < Modules.Length; i++)
            {
                // A null module slot is written as a numbered row with empty cells.
                QcModulePcb module = Modules[i] ?? new QcModulePcb();
                csv.AppendLine((i + 1).ToString(CultureInfo.InvariantCulture) + "," +
                    Csv(module.Controller102956) + "," +
                    Csv(module.Bridge100046) + "," +
                    Csv(module.RfOutput104067));
            }
            csv.AppendLine("Installed channels," + InstalledChannels.ToString(CultureInfo.InvariantCulture));
            csv.AppendLine("Enabled channels," + EnabledChannels.ToString(CultureInfo.InvariantCulture));
            csv.AppendLine("Channel,BridgeDriveVoltage,ProgrammedFrequency,PeakTunePower,MinFrequency,MaxFrequency");
            if (Channels != null)
            {
                for (int i = 0; i < Channels.Length; i++)
                {
                    QcChannelRow row = Channels[i];
                    // The frequency and power columns are plain integers, while the bridge voltage
                    // uses FormatMeter, so a missing voltage appears as "----".
                    csv.AppendLine(row.ChannelIndex.ToString(CultureInfo.InvariantCulture) + "," +
                        FormatMeter(row.BridgeDriveVoltage) + "," +
                        row.ProgrammedFrequency.ToString(CultureInfo.InvariantCulture) + "," +
                        row.PeakTunePower.ToString(CultureInfo.InvariantCulture) + "," +
                        row.MinFrequency.ToString(CultureInfo.InvariantCulture) + "," +
                        row.MaxFrequency.ToString(CultureInfo.InvariantCulture));
                }
            }
            csv.AppendLine("Channel,State,Voltage,Current,ForwardPower");
            if (Channels != null)
            {
                for (int i = 0; i < Channels.Length; i++)
                {
                    QcChannelRow row = Channels[i];
                    // Each channel writes three rows; channel 2 gives "2,Idle,...", "2,100W,..."
                    // and "2,200W,..." with voltage, current and forward power.
                    AppendSample(csv, row.ChannelIndex.ToString(CultureInfo.InvariantCulture), "Idle", row.Idle);
                    AppendSample(csv, row.ChannelIndex.ToString(CultureInfo.InvariantCulture), "100W", row.HalfPower);
                    AppendSample(csv, row.ChannelIndex.ToString(CultureInfo.InvariantCulture), "200W", row.FullPower);
                }
            }
            // LoadFrom maps an ALL row with state 100W to the half-power sample and any other
            // state to the full-power sample.
            AppendSample(csv, "ALL", "100W", AllChannelsHalfPower);
            AppendSample(csv, "ALL", "200W", AllChannelsFullPower);
            if (Channels != null)
            {
                for (int i = 0; i < Channels.Length; i++)
                {
                    QcChannelRow row = Channels[i];
                    // The "----" placeholders keep forward power in the fifth column, which is the
                    // column ApplyMeasurement reads for AllFpwr.
                    csv.AppendLine(row.ChannelIndex.ToString(CultureInfo.InvariantCulture) +
                        ",AllFpwr,----,----," + FormatMeter(row.AllChannelsForwardPower));
                }
            }
            if (!string.IsNullOrEmpty(QcResult))
                csv.AppendLine("QcResult," + Csv(QcResult));
            return csv.ToString();
        }

        /// <summary>Short line for fail boxes and NG - all-on current, 407 firmware, then each channel. Empty when nothing failed.</summary>
        public string ChannelFaults()
        {
            // Builds a "; "-joined list. Channel messages name the 0-based slot, such as "ch3 idle
            // I 1.52". An empty string means every check passed.
            var faults = new List<string>();
            int installed = InstalledChannels;
            // Clamped on a local copy, so the report's own InstalledChannels is not changed.
            if (installed < 1) installed = 1;
            if (installed > 6) installed = 6;
            float probe = AllChannelsFullPower == null ? float.NaN : AllChannelsFullPower.Current;
            // The all-channels full-power current must be between 2.8 and 4.5; a missing or NaN
            // reading is also reported, for example "all-on I1 ----".
            if (float.IsNaN(probe) || probe < 2.8f || probe > 4.5f)
                faults.Add("all-on I1 " + FormatMeter(probe));
            // Module firmware is checked only up to the installed channel count: a 4-channel amp
            // checks modules 1 and 2, and 5 or 6 channels add module 3.
            if (installed >= 1) NoteFirmware(faults, 1, Module1Firmware);
            if (installed >= 3) NoteFirmware(faults, 2, Module2Firmware);
            if (installed >= 5) NoteFirmware(faults, 3, Module3Firmware);
            for (int slot = 0; slot < installed; slot++)
            {
                QcChannelRow row = (Channels != null && slot < Channels.Length) ? Channels[slot] : null;
                // A slot below the installed count with no row is reported as missing, and its
                // other checks are skipped.
                if (row == null) { faults.Add("ch" + slot.ToString(CultureInfo.InvariantCulture) + " missing"); continue; }
                // Idle current must be between 0.5 and 1.4, and both loaded currents must be
                // between 1.6 and 2.8.
                NoteCurrent(faults, slot, "idle I", row.Idle, 0.5f, 1.4f);
                NoteCurrent(faults, slot, "100 I", row.HalfPower, 1.6f, 2.8f);
                NoteCurrent(faults, slot, "200 I", row.FullPower, 1.6f, 2.8f);
                float idle = row.Idle == null ? float.NaN : row.Idle.Current;
                float full = row.FullPower == null ? float.NaN : row.FullPower.Current;
                // This applies only when both readings exist. Idle 1.0 and full 1.4 differ by 0.4,
                // which is below 0.5 and adds "did not rise"; NoteCurrent has already flagged 1.4
                // separately.
                if (!float.IsNaN(idle) && !float.IsNaN(full) && full - idle < 0.5f)
                    faults.Add("ch" + slot.ToString(CultureInfo.InvariantCulture) + " 200 I did not rise");
                // A bridge drive below 4 or no reading fails.
                if (float.IsNaN(row.BridgeDriveVoltage) || row.BridgeDriveVoltage < 4f)
                    faults.Add("ch" + slot.ToString(CultureInfo.InvariantCulture) + " bridge " + FormatMeter(row.BridgeDriveVoltage));
                if (row.MinFrequency <= 0)
                    faults.Add("ch" + slot.ToString(CultureInfo.InvariantCulture) + " min frequency " + row.MinFrequency.ToString(CultureInfo.InvariantCulture));
                int span = row.MaxFrequency - row.MinFrequency;
                // The span is checked only when the minimum frequency is positive, so a zero
                // minimum produces a single fault. With min 100 and max 115 the span is 15, which
                // is below 20 and fails.
                if (row.MinFrequency > 0 && span < 20)
                    faults.Add("ch" + slot.ToString(CultureInfo.InvariantCulture) + " max frequency " +
                        row.MaxFrequency.ToString(CultureInfo.InvariantCulture) + " span " + span.ToString(CultureInfo.InvariantCulture));
            }
            if (faults.Count == 0) return "";
            return string.Join("; ", faults.ToArray());
        }

        /// <summary>
        /// An unreadable or missing revision gives "firmware missing". Otherwise ranks below 2.37
        /// (2037) fail, so "V2.36" (2036) is flagged and "2.40" (2040) passes.
        /// </summary>
        private static void NoteFirmware(List<string> faults, int moduleNumber, string revision)
        {
            int rank = RevisionRank(revision);
            if (rank < 0)
                faults.Add("module " + moduleNumber.ToString(CultureInfo.InvariantCulture) + " firmware missing");
            else if (rank < RevisionRank("2.37"))
                faults.Add("module " + moduleNumber.ToString(CultureInfo.InvariantCulture) + " firmware " + revision.Trim());
        }

        /// <summary>
        /// The sample fails when it is null, NaN or outside low..high inclusive; the message
        /// carries the formatted value.
        /// </summary>
        private static void NoteCurrent(List<string> faults, int channelIndex, string name,
            QcAcSample sample, float low, float high)
        {
            float curr = sample == null ? float.NaN : sample.Current;
            if (float.IsNaN(curr) || curr < low || curr > high)
                faults.Add("ch" + channelIndex.ToString(CultureInfo.InvariantCulture) + " " + name + " " + FormatMeter(curr));
        }

        /// <summary>
        /// Returns major * 1000 + minor after an optional leading V, or -1 when fewer than two
        /// dot-separated parts are present or either part does not parse. "V2.37.1" gives 2037,
        /// with later parts ignored. The minor part is compared as a number, so "2.4" gives 2004.
        /// </summary>
        public static int RevisionRank(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return -1;
            string clean = text.Trim();
            if (clean.StartsWith("V") || clean.StartsWith("v")) clean = clean.Substring(1);
            string[] bits = clean.Split('.');
            if (bits.Length < 2) return -1;
            int major, minor;
            if (!int.TryParse(bits[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out major)) return -1;
            if (!int.TryParse(bits[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out minor)) return -1;
            return major * 1000 + minor;
        }

        /// <summary>
        /// A null sample is written as three "----" cells, so every measurement row keeps five
        /// columns.
        /// </summary>
        private static void AppendSample(StringBuilder csv, string channelName, string state, QcAcSample sample)
        {
            if (sample == null) sample = new QcAcSample();
            csv.AppendLine(
                channelName + "," +
                state + "," +
                FormatMeter(sample.Voltage) + "," +
                FormatMeter(sample.Current) + "," +
                FormatMeter(sample.ForwardPower));
        }

        /// <summary>
        /// Returns null with the exception message when the file cannot be read, and with "Not a QC
        /// csv" when no known row or section title is found. The channel array is then sized to the
        /// larger of the "Installed channels" value and the highest channel index seen plus one.
        /// </summary>
        public static QcReport LoadFrom(string filename, out string error)
        {
            error = "";
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filename);
            }
            catch (Exception exception)
            {
                error = exception.Message;
                return null;
            }
            var report = new QcReport();
            report.Channels = CreateChannels(6);
            // Unknown lines before the first section title, such as the "SSD QC Report" title row,
            // are skipped.
            CsvSection section = CsvSection.Header;
            bool matched = false;
            int installedFromFile = -1;
            int enabledFromFile = -1;
            int greatestChannelSeen = -1;
            for (int i = 0; i < lines.Length; i++)
            {
                string raw = lines[i];
                if (string.IsNullOrWhiteSpace(raw)) continue;
                string[] fields = SplitCsv(raw);
                if (fields.Length == 0) continue;
                // KeyIs trims and ignores case, so " module " also starts the module table.
                string key = fields[0].Trim();
                if (KeyIs(key, "Module"))
                {
                    section = CsvSection.Modules;
                    matched = true;
                    continue;
                }
                if (KeyIs(key, "Channel"))
                {
                    // The setup table is chosen when the title row names BridgeDriveVoltage or
                    // ProgrammedFrequency; any other Channel title starts the measurement table.
                    section = HeaderHas(fields, "BridgeDriveVoltage") || HeaderHas(fields, "ProgrammedFrequency")
                        ? CsvSection.ChannelSetup
                        : CsvSection.Measurements;
                    matched = true;
                    continue;
                }
                // A row whose first cell is neither an integer nor "ALL" is tried as a header
                // field even inside a table, which lets "Installed channels" be read after the
                // module table.
                if (section == CsvSection.Header || !RowStartsWithIndex(fields))
                {
                    if (ApplyHeaderField(report, fields, ref installedFromFile, ref enabledFromFile))
                    {
                        matched = true;
                        continue;
                    }
                    if (section == CsvSection.Header) continue;
                }
                if (section == CsvSection.Modules)
                {
                    if (ApplyModuleRow(report, fields)) matched = true;
                    continue;
                }
                if (section == CsvSection.ChannelSetup)
                {
                    int row = ApplyChannelSetup(report, fields);
                    if (row > greatestChannelSeen) greatestChannelSeen = row;
                    if (row >= 0) matched = true;
                    continue;
                }
                // ApplyMeasurement returns a channel index, -1 for ALL rows, or -2 for rows it
                // cannot use.
                int measurement = ApplyMeasurement(report, fields);
                if (measurement > greatestChannelSeen) greatestChannelSeen = measurement;
                // ALL rows (-1) and channel rows count as recognised; -2 does not.
                if (measurement >= -1 && fields.Length >= 2) matched = true;
            }
            if (!matched)
            {
                error = "Not a QC csv";
                return null;
            }
            // With Installed channels 4 and rows up to channel 5 seen, six rows are kept. With
            // neither present, rows stays -1, and the current length of six is used.
            int rows = installedFromFile;
            if (greatestChannelSeen + 1 > rows) rows = greatestChannelSeen + 1;
            if (rows < 1) rows = report.Channels == null ? 1 : report.Channels.Length;
            report.EnsureChannelCount(rows);
            // EnsureChannelCount has already set InstalledChannels to the row count. The file's
            // value, capped at 6, replaces it, so a file saying 2 with rows up to channel 3 keeps
            // four rows but reports 2 installed.
            if (installedFromFile >= 1) report.InstalledChannels = installedFromFile > 6 ? 6 : installedFromFile;
            if (enabledFromFile >= 0) report.EnabledChannels = enabledFromFile;
            return report;
        }

        /// <summary>
        /// Accepts both the current key names and older alternatives. It returns true for any known
        /// key, even when its value does not parse, so that row is counted as recognised.
        /// </summary>
        private static bool ApplyHeaderField(QcReport report, string[] fields,
            ref int installedFromFile, ref int enabledFromFile)
        {
            string key = fields[0].Trim();
            // Rest joins the remaining fields, so an unquoted model such as "AB,12" is read back
            // whole.
            string value = Rest(fields);
            if (KeyIs(key, "Serial number") || KeyIs(key, "Amplifier serial"))
            {
                report.AmpSerialNumber = value;
                return true;
            }
            if (KeyIs(key, "Date"))
            {
                DateTime parsedDate;
                // The Date row fills Recorded only while it is still unset, and Datetime
                // overwrites it unconditionally, so Datetime wins in either row order.
                if (report.Recorded.Year < 2000 &&
                    DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out parsedDate))
                    report.Recorded = parsedDate;
                return true;
            }
            if (KeyIs(key, "Datetime"))
            {
                DateTime parsedDate;
                // Tries the exact format ToCsv writes first, then a general invariant parse.
                if (DateTime.TryParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
                    DateTimeStyles.None, out parsedDate) ||
                    DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                    report.Recorded = parsedDate;
                return true;
            }
            if (KeyIs(key, "Model number") || KeyIs(key, "Amplifier model"))
            {
                report.AmpModelNumber = value;
                return true;
            }
            if (KeyIs(key, "300367 rear com interface") || KeyIs(key, "300367 pcb 4-24ma/comm"))
            {
                report.Pcb300367Comm = value;
                return true;
            }
            if (KeyIs(key, "SC01 firmware"))
            {
                report.Sc01Firmware = value;
                return true;
            }
            if (KeyIs(key, "407 module 1 firmware") || KeyIs(key, "Module1 firmware"))
            {
                report.Module1Firmware = value;
                return true;
            }
            if (KeyIs(key, "407 module 2 firmware") || KeyIs(key, "Module2 firmware"))
            {
                report.Module2Firmware = value;
                return true;
            }
            if (KeyIs(key, "407 module 3 firmware") || KeyIs(key, "Module3 firmware"))
            {
                report.Module3Firmware = value;
                return true;
            }
            // KeyIs matches whole keys, so "Thermal min C" never captures the 200W row, whatever
            // the order of these checks.
            if (KeyIs(key, "Thermal min C 200W"))
            {
                report.ThermalMinC200 = ParseMeter(value);
                return true;
            }
            if (KeyIs(key, "Thermal max C 200W"))
            {
                report.ThermalMaxC200 = ParseMeter(value);
                return true;
            }
            if (KeyIs(key, "Thermal min C"))
            {
                report.ThermalMinC = ParseMeter(value);
                return true;
            }
            if (KeyIs(key, "Thermal max C"))
            {
                report.ThermalMaxC = ParseMeter(value);
                return true;
            }
            if (KeyIs(key, "Installed channels"))
            {
                int installed;
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out installed))
                    installedFromFile = installed;
                return true;
            }
            if (KeyIs(key, "Enabled channels"))
            {
                int enabled;
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out enabled))
                    enabledFromFile = enabled;
                return true;
            }
            if (KeyIs(key, "QcResult"))
            {
                report.QcResult = value;
                return true;
            }
            return false;
        }

        private static bool ApplyModuleRow(QcReport report, string[] fields)
        {
            int index;
            // The module number in the file is 1-based; a row "2" fills slot 1. Unparsable or
            // out-of-range numbers are ignored.
            if (!int.TryParse(FieldAt(fields, 0), NumberStyles.Integer, CultureInfo.InvariantCulture, out index)) return false;
            int slot = index - 1;
            if (report.Modules == null || slot < 0 || slot >= report.Modules.Length) return false;
            if (report.Modules[slot] == null) report.Modules[slot] = new QcModulePcb();
            report.Modules[slot].Controller102956 = FieldAt(fields, 1);
            report.Modules[slot].Bridge100046 = FieldAt(fields, 2);
            report.Modules[slot].RfOutput104067 = FieldAt(fields, 3);
            return true;
        }

        /// <summary>
        /// Returns the channel index on success or -1. BridgeDriveVoltage is always overwritten
        /// (NaN when blank), while each integer column keeps its old value when it does not parse.
        /// </summary>
        private static int ApplyChannelSetup(QcReport report, string[] fields)
        {
            int channelIndex;
            if (!int.TryParse(FieldAt(fields, 0), NumberStyles.Integer, CultureInfo.InvariantCulture, out channelIndex)) return -1;
            QcChannelRow row = RowFor(report, channelIndex);
            if (row == null) return -1;
            row.BridgeDriveVoltage = ParseMeter(FieldAt(fields, 1));
            int number;
            if (int.TryParse(FieldAt(fields, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) row.ProgrammedFrequency = number;
            if (int.TryParse(FieldAt(fields, 3), NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) row.PeakTunePower = number;
            if (int.TryParse(FieldAt(fields, 4), NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) row.MinFrequency = number;
            if (int.TryParse(FieldAt(fields, 5), NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) row.MaxFrequency = number;
            return channelIndex;
        }

        private static int ApplyMeasurement(QcReport report, string[] fields)
        {
            if (fields.Length < 2) return -2;
            string key = fields[0].Trim();
            string state = FieldAt(fields, 1);
            if (KeyIs(key, "ALL"))
            {
                // Any ALL state other than 100W or Half100W goes to the full-power sample.
                if (KeyIs(state, "100W") || KeyIs(state, "Half100W"))
                {
                    if (report.AllChannelsHalfPower == null) report.AllChannelsHalfPower = new QcAcSample();
                    ReadSample(report.AllChannelsHalfPower, fields);
                }
                else
                {
                    if (report.AllChannelsFullPower == null) report.AllChannelsFullPower = new QcAcSample();
                    ReadSample(report.AllChannelsFullPower, fields);
                }
                return -1;
            }
            int channelIndex;
            if (!int.TryParse(FieldAt(fields, 0), NumberStyles.Integer, CultureInfo.InvariantCulture, out channelIndex)) return -2;
            QcChannelRow row = RowFor(report, channelIndex);
            if (row == null) return -2;
            if (KeyIs(state, "AllFpwr"))
            {
                // AllFpwr rows carry only forward power, in the fifth column.
                row.AllChannelsForwardPower = ParseMeter(FieldAt(fields, 4));
                return channelIndex;
            }
            QcAcSample sample = SampleForState(row, state);
            if (sample == null) return -2;
            ReadSample(sample, fields);
            return channelIndex;
        }

        /// <summary>
        /// Maps a state name, current or older, to the row's sample and creates it if null; an
        /// unknown state returns null.
        /// </summary>
        private static QcAcSample SampleForState(QcChannelRow row, string state)
        {
            if (KeyIs(state, "Idle"))
            {
                if (row.Idle == null) row.Idle = new QcAcSample();
                return row.Idle;
            }
            if (KeyIs(state, "100W") || KeyIs(state, "Half100W"))
            {
                if (row.HalfPower == null) row.HalfPower = new QcAcSample();
                return row.HalfPower;
            }
            if (KeyIs(state, "200W") || KeyIs(state, "Full200W"))
            {
                if (row.FullPower == null) row.FullPower = new QcAcSample();
                return row.FullPower;
            }
            return null;
        }

        private static void ReadSample(QcAcSample sample, string[] fields)
        {
            // Columns three to five hold voltage, current and forward power; missing columns
            // become NaN through FieldAt and ParseMeter.
            sample.Voltage = ParseMeter(FieldAt(fields, 2));
            sample.Current = ParseMeter(FieldAt(fields, 3));
            sample.ForwardPower = ParseMeter(FieldAt(fields, 4));
        }

        /// <summary>
        /// Only channels 0..5 are accepted. A shorter array is grown to index plus one, so channel
        /// 4 with two rows grows to five; this also sets InstalledChannels, which LoadFrom settles
        /// at the end.
        /// </summary>
        private static QcChannelRow RowFor(QcReport report, int channelIndex)
        {
            if (channelIndex < 0 || channelIndex > 5) return null;
            int wanted = channelIndex + 1;
            if (report.Channels == null || report.Channels.Length < wanted) report.EnsureChannelCount(wanted);
            return report.Channels[channelIndex];
        }

        private static bool RowStartsWithIndex(string[] fields)
        {
            int number;
            if (int.TryParse(FieldAt(fields, 0), NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) return true;
            // fields always has at least one entry because SplitCsv adds the final field after its
            // loop.
            return KeyIs(fields[0], "ALL");
        }

        private static bool HeaderHas(string[] fields, string name)
        {
            for (int i = 0; i < fields.Length; i++) if (KeyIs(fields[i], name)) return true;
            return false;
        }

        private static bool KeyIs(string field, string key)
        {
            // Only the field is trimmed; the key is expected to have no surrounding spaces.
            return string.Equals(field.Trim(), key, StringComparison.OrdinalIgnoreCase);
        }

        private static string FieldAt(string[] fields, int index)
        {
            if (fields == null || index < 0 || index >= fields.Length) return "";
            return fields[index].Trim();
        }

        private static string Rest(string[] fields)
        {
            // Fields after the first are joined with commas and the result trimmed, so "Model
            // number,AB,12" gives "AB,12". The quote marks are already gone after SplitCsv.
            if (fields == null || fields.Length < 2) return "";
            if (fields.Length == 2) return fields[1].Trim();
            var builder = new StringBuilder();
            for (int i = 1; i < fields.Length; i++)
            {
                if (i > 1) builder.Append(',');
                builder.Append(fields[i]);
            }
            return builder.ToString().Trim();
        }

        private static float ParseMeter(string text)
        {
            // Blank text and the "----" marker both mean no reading.
            if (string.IsNullOrWhiteSpace(text) || text == "----") return float.NaN;
            float value;
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return value;
            // The invariant culture is tried first, and the machine's culture second.
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value)) return value;
            return float.NaN;
        }

        /// <summary>
        /// Splits on commas outside double quotes. A doubled quote inside quotes gives one quote,
        /// so a,"b,""c""",d splits into a / b,"c" / d. The quote characters themselves are dropped.
        /// </summary>
        private static string[] SplitCsv(string line)
        {
            var fields = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            current.Append('"');
                            i++;
                        }
                        else quoted = false;
                    }
                    else current.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',')
                {
                    fields.Add(current.ToString());
                    current.Length = 0;
                }
                else current.Append(c);
            }
            // The last field is always added, so a line with no commas gives one field and "a,"
            // gives two.
            fields.Add(current.ToString());
            return fields.ToArray();
        }

        private static string Csv(string value)
        {
            if (string.IsNullOrEmpty(value)) return "";
            // Quoting is applied only when the value contains a comma, quote or line break; inner
            // quotes are doubled, so He said "hi" becomes "He said ""hi""".
            if (value.IndexOfAny(new char[] { ',', '"', '\n', '\r' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Creates the target folder if needed, and any existing file of that name is replaced.
        /// </summary>
        public void SaveTo(string filename)
        {
            string folder = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            File.WriteAllText(filename, ToCsv());
        }

        /// <summary>
        /// The table LoadFrom is reading; it starts at Header and changes only on "Module" and
        /// "Channel" title rows.
        /// </summary>
        private enum CsvSection
        {
            Header,
            Modules,
            ChannelSetup,
            Measurements
        }
    }

}
