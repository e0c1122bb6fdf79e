/*
 * Drives a line-based ASCII command protocol over a serial port to a local board and, through it,
 * to even-numbered CAN targets. Each command is written as one line. A background reader thread
 * collects the reply lines and counts 0x06 ACK bytes, and callers poll that shared state under a
 * lock until an ACK and an expected token arrive or a deadline passes. The flash path pads the
 * image to whole words and computes a reflected CRC-32, moves the target into its base stage,
 * erases, and sends 32-byte hex chunks that each wait for an ACK. It then stamps the size and CRC
 * and re-identifies to check for a VALID reply. CanDevice chooses the T suffix for most commands;
 * several methods change it temporarily and restore it in finally blocks, so one instance must not
 * be driven from two threads at once, and Open must come before any send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Bratetec407Flash
{
    // CRC + append-write APP flash (Bratetec407). T255 = all CAN modules; single local unit = prefer T0 when not broadcasting.
    internal sealed class BratetecLink : IDisposable
    {
        /// <summary>
        /// Byte the reader counts as an acknowledgement; the reader also writes it back to the
        /// device after every complete line it receives.
        /// </summary>
        private const byte AsciiAck = 6;
        /// <summary>
        /// Sent as the P argument of the erase, jump, stay, write-size and SOAP commands.
        /// </summary>
        private const int VelvovanPassword = 666;
        /// <summary>
        /// A multiple of 4, so every full chunk stays word aligned and only the last chunk of a
        /// padded image can be shorter, still as a whole number of words.
        /// </summary>
        private const int ChunkBytes = 32;
        /// <summary>
        /// Upper bound that WriteAppBinary checks against the padded length, so one to three
        /// padding bytes can push an image over it.
        /// </summary>
        private const uint AppFlashMaxSize = 262136u; // 0x3FFF8
        /// <summary>
        /// TargetIsBroadcast compares against this value, and the broadcast branches of Identify,
        /// JumpToBl, EraseApp and the write path depend on it.
        /// </summary>
        public const int CanBroadcastT = 255;

        /// <summary>
        /// Guards both builders, which the reader thread writes and the calling thread clears and
        /// reads.
        /// </summary>
        private readonly object _gate = new object();
        /// <summary>
        /// Holds the partial line the reader has not yet ended with '\n'.
        /// </summary>
        private readonly StringBuilder _lineBuilder = new StringBuilder();
        /// <summary>
        /// Holds all complete lines since SendWait last cleared it; SendAckOnly does not clear it,
        /// so chunk-write replies pile up here until the next SendWait.
        /// </summary>
        private readonly StringBuilder _receivedText = new StringBuilder();
        private SerialPort _port;
        private int _baudRate = 115200;
        private Thread _reader;
        private volatile bool _runReader;
        /// <summary>
        /// A latch that SendWait resets before each command; the reader sets it on any ACK.
        /// </summary>
        private volatile bool _ackSeen;
        /// <summary>
        /// Only the reader increments it and nothing resets it, so SendAckOnly detects a new ACK by
        /// comparing against the value it read before writing.
        /// </summary>
        private volatile int _ackCount;
        /// <summary>
        /// Set by the reader on a 0x08 byte; each send clears it first, so only an abort after that
        /// point counts.
        /// </summary>
        private volatile bool _abortSeen;

        public bool IsOpen => _port != null && _port.IsOpen;
        public string PortName { get; private set; } = "";
        /// <summary>
        /// Null adds no T suffix; TargetIsLocalModule1 treats null the same as 0.
        /// </summary>
        public int? CanDevice { get; set; }

        public event Action<string> LineReceived;

        /// <summary>
        /// Accepts 255 or an even value from 0 to 30. For example 3 fails the parity check, and 32
        /// or -2 pass parity but fail the range check. Assigning CanDevice directly, as several
        /// methods here do, bypasses these checks.
        /// </summary>
        public void SetCanDevice(int device)
        {
            if (device == CanBroadcastT)
            {
                CanDevice = device;
                return;
            }

            if ((device & 1) != 0)
                throw new InvalidOperationException("T must be even: T0=module1, T2=module2, T4=module3, ... or T255=all");
            if (device < 0 || device > 30)
                throw new InvalidOperationException("T out of range (0..30 even, or 255=all).");
            CanDevice = device;
        }

        private string TArg()
        {
            // For example CanDevice 4 gives " T4", so the identify command becomes "M860 T4".
            return CanDevice.HasValue ? " T" + CanDevice.Value : "";
        }

        private bool TargetIsLocalModule1() => CanDevice == null || CanDevice.Value == 0;

        /// <summary>
        /// A null CanDevice counts as 0, so only an explicit 255 selects broadcast.
        /// </summary>
        private bool TargetIsBroadcast() => CanDevice.GetValueOrDefault() == CanBroadcastT;

        /// <summary>
        /// Closes any previous port first, so calling Open again replaces the connection instead of
        /// adding a second reader.
        /// </summary>
        public void Open(string portName, int baudRate)
        {
            Close();
            var p = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One)
            {
                Handshake = Handshake.None,
                DtrEnable = true,
                RtsEnable = true,
                NewLine = "\n",
                ReadTimeout = 200,
                WriteTimeout = 2000,
                Encoding = Encoding.ASCII,
            };
            p.Open();
            _port = p;
            PortName = portName;
            _baudRate = baudRate;
            _runReader = true;
            // The reader captures _port once when it starts, so each new port needs the new thread
            // started here.
            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "Bratetec407Flash-RX" };
            _reader.Start();
            // The reader is already running, so any stray output that follows is collected rather
            // than left in the driver buffer.
            StopSerialDisplay();
        }

        /// Stop the 407's SERIAL / PCAP forwarder so it can't inject its banner
        /// into our flash-command replies on the shared port. Send 0x04,0x04; harmless no-op
        /// if already stopped. Only at safe points (connect, between commands, WRITE pre-flight).
        public void StopSerialDisplay()
        {
            var p = _port;
            if (p == null || !p.IsOpen) return;
            p.Write(new byte[] { 0x04, 0x04 }, 0, 2);
        }

        public void Close()
        {
            // Clearing the flag and closing the port makes the reader's ReadByte fail or time out
            // so its loop ends; the join is skipped when Close runs on the reader thread itself,
            // because a thread cannot wait for itself.
            _runReader = false;
            var p = _port;
            _port = null;
            try { p?.Close(); } catch { }
            p?.Dispose();
            if (_reader != null && !ReferenceEquals(_reader, Thread.CurrentThread))
                _reader.Join(500);
            _reader = null;
            PortName = "";
        }

        public void Dispose() => Close();

        public string SendLine(string command, string expectToken, int timeoutMs)
        {
            return SendWait(command, expectToken, timeoutMs);
        }

        /// <summary>
        /// Sends M860 and then keeps polling the text collected since that send. For T2 and higher
        /// it wants "T&lt;n&gt; APPFLASH". For T0 or null it wants COMPUTED, or the base banner
        /// together with APPFLASH SIZE, but in either case only if "T2 APPFLASH" is absent, so a
        /// forwarded module-2 reply is not taken for the local one. The deadline starts after the
        /// ACK, so the whole call can take up to twice timeoutMs.
        /// </summary>
        public string Identify(int timeoutMs = 8000)
        {
            if (TargetIsBroadcast())
                return IdentifyAllEven(timeoutMs);

            SendWait("M860" + TArg(), null, timeoutMs);

            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            string text = "";
            string want = CanDevice.GetValueOrDefault() >= 2 ? "T" + CanDevice.Value + " APPFLASH" : "COMPUTED";
            while (DateTime.UtcNow < deadline)
            {
                text = SnapshotText();
                if (CanDevice.GetValueOrDefault() >= 2)
                {
                    if (text.IndexOf(want, StringComparison.OrdinalIgnoreCase) >= 0)
                        return text.Trim();
                }
                else
                {
                    if (text.IndexOf("COMPUTED", StringComparison.OrdinalIgnoreCase) >= 0
                        && text.IndexOf("T2 APPFLASH", StringComparison.OrdinalIgnoreCase) < 0)
                        return text.Trim();
                    if (text.IndexOf("BL_Bratetec407", StringComparison.OrdinalIgnoreCase) >= 0
                        && text.IndexOf("APPFLASH SIZE", StringComparison.OrdinalIgnoreCase) >= 0
                        && text.IndexOf("T2 APPFLASH", StringComparison.OrdinalIgnoreCase) < 0)
                        return text.Trim();
                }

                // An old-style reply is returned as a hint string rather than thrown, so callers
                // see it as ordinary text.
                if (text.IndexOf("MCODE 860", StringComparison.OrdinalIgnoreCase) >= 0)
                    return "UART6 CH340 OK. This image still has old M860 (wants T). Flash bin/Bratetec407.bin at 0x08000000 for APP flash.\n" + text.Trim();
                Thread.Sleep(50);
            }

            // On timeout any partial text is still returned; it throws only when nothing at all
            // arrived.
            text = SnapshotText();
            if (text.Length > 0)
                return "UART6 RX (no M860 banner yet):\n" + text.Trim();
            throw new TimeoutException("UART6 opened but Bratetec407 did not answer M860 (waited " + timeoutMs + " ms after ACK).");
        }

        /// <summary>
        /// True if the text contains either base-stage banner; the match is case-insensitive and
        /// may occur anywhere in the text.
        /// </summary>
        public bool LooksLikeBaseFirmware(string text)
        {
            if (text.IndexOf("BL_Bratetec407", StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (text.IndexOf("BL_BratetecMux", StringComparison.OrdinalIgnoreCase) >= 0) return true;
            return false;
        }

        /// BL_Bratetec407 / BL_BratetecMux: T0 = local only (expect "APPFLASH STAY BL Tn local").
        /// T2/T4: every hop re-forwards to lower T — stay_in_bl stops the hop but can drop the reply.
        /// T255: every even T stay-BL + CAN broadcast reset.
        public string JumpToBl(int timeoutMs = 8000)
        {
            if (TargetIsBroadcast())
                return StayBlAllThenBroadcast();

            StopSerialDisplay();
            Thread.Sleep(200);
            string text;
            try
            {
                text = SendWait("M859" + TArg() + " P" + VelvovanPassword, "APPFLASH STAY BL", timeoutMs);
            }
            catch (TimeoutException)
            {
                text = SnapshotText();
                if (string.IsNullOrWhiteSpace(text))
                    text = "M859 sent; APPFLASH STAY BL not seen (UART often drops it on reset)";
            }

            // For remote targets the local port stays open: it waits 2.5 s and then identifies
            // through the hop.
            if (!TargetIsLocalModule1())
            {
                Thread.Sleep(2500);
                return text + "\n" + Identify(8000);
            }

            // If the local reply already shows the base stage or the stay token, it returns
            // without reopening the port.
            if (LooksLikeBaseFirmware(text) || text.IndexOf("APPFLASH STAY BL", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                StopSerialDisplay();
                return text;
            }

            // Port name and baud are captured first because Close blanks PortName.
            string port = PortName;
            int baud = _baudRate;
            // Otherwise it closes, waits 2 s, reopens with the same settings and identifies again.
            Close();
            Thread.Sleep(2000);
            Open(port, baud);
            Thread.Sleep(600);
            StopSerialDisplay();
            return text + "\n" + Identify(8000);
        }

        /// <summary>
        /// Works like JumpToBl but throws on any FAIL text, including text salvaged after a
        /// timeout. It reopens the port for both the local and the broadcast target, and only
        /// remote even targets take the wait-and-identify path.
        /// </summary>
        public string JumpToApp(int timeoutMs = 8000)
        {
            StopSerialDisplay();
            Thread.Sleep(200);
            string text;
            try
            {
                text = SendWait("M868" + TArg() + " P" + VelvovanPassword, "APPFLASH JUMP APP", timeoutMs);
            }
            catch (TimeoutException)
            {
                text = SnapshotText();
                if (string.IsNullOrWhiteSpace(text))
                    text = "M868 sent; APPFLASH JUMP APP not seen (UART may drop it on jump)";
            }

            if (text.IndexOf("FAIL", StringComparison.OrdinalIgnoreCase) >= 0)
                throw new InvalidOperationException(text.Trim());

            if (!TargetIsLocalModule1() && !TargetIsBroadcast())
            {
                Thread.Sleep(2500);
                return text + "\n" + Identify(8000);
            }

            string port = PortName;
            int baud = _baudRate;
            Close();
            Thread.Sleep(2000);
            Open(port, baud);
            Thread.Sleep(600);
            StopSerialDisplay();
            return text + "\n" + Identify(8000);
        }

        public string EraseApp(int timeoutMs = 30000)
        {
            if (TargetIsBroadcast())
            {
                // The explicit T255 equals what TArg yields here; the extra 2.5 s gives listeners
                // on the CAN bus time after the reply.
                string text = SendWait("M858 T" + CanBroadcastT + " P" + VelvovanPassword, "APPFLASH ERASE OK", timeoutMs);
                Thread.Sleep(2500);
                return text;
            }
            return SendWait("M858" + TArg() + " P" + VelvovanPassword, "APPFLASH ERASE OK", timeoutMs);
        }

        public string WriteImageSize(uint imageSize, int timeoutMs = 8000)
        {
            // The size goes out in decimal, for example S1004.
            return SendWait("M867" + TArg() + " S" + imageSize, "APPFLASH SIZE", timeoutMs);
        }

        public string WriteCrc(uint crc, int timeoutMs = 8000)
        {
            // "X8" gives eight upper-case hex digits, for example 0x1A2B is sent as ";00001A2B".
            return SendWait("M865" + TArg() + " ;" + crc.ToString("X8"), "APPFLASH CRC", timeoutMs);
        }

        /// <summary>
        /// Validates the whole file before sending anything: '\r' is trimmed, empty lines are
        /// dropped, and any line over 200 characters aborts. It then sends S42, S40 A0, and one S40
        /// A1 line per entry, reporting progress after each. These commands carry no T suffix.
        /// </summary>
        public string WriteSoapFile(string soapPath, Action<int, int> progress, CancellationToken cancel)
        {
            string[] lines = File.ReadAllLines(soapPath);
            var soapLines = new List<string>();
            foreach (var raw in lines)
            {
                string t = raw.TrimEnd('\r');
                if (t.Length == 0)
                    continue;
                if (t.Length > 200)
                    throw new InvalidOperationException("SOAP line longer than 200 characters: " + t);
                soapLines.Add(t);
            }

            SendWait("M762 S42 P" + VelvovanPassword, null, 15000);
            cancel.ThrowIfCancellationRequested();

            SendWait("M762 S40 P" + VelvovanPassword + " A0", null, 3000);
            for (int i = 0; i < soapLines.Count; i++)
            {
                cancel.ThrowIfCancellationRequested();
                SendWait("M762 S40 P" + VelvovanPassword + " A1 ;" + soapLines[i], null, 3000);
                progress?.Invoke(i + 1, soapLines.Count);
            }

            return "SOAP WRITE OK lines " + soapLines.Count;
        }

        /// <summary>
        /// For example a 1001-byte image pads to 1004 bytes and needs (1004+31)/32 = 32 chunks: 31
        /// of 32 bytes and a last one of 12 bytes. The size limit and the CRC both apply to the
        /// padded bytes.
        /// </summary>
        public string WriteAppBinary(byte[] image, Action<int, int> progress, CancellationToken cancel)
        {
            if (image.Length == 0)
                throw new InvalidOperationException("APP file is empty.");

            byte[] padded = PadToWord(image);
            if (padded.Length > AppFlashMaxSize)
                throw new InvalidOperationException("APP image is larger than 262136 bytes.");

            uint crc = Crc32Itu(padded);
            int chunkCount = (padded.Length + ChunkBytes - 1) / ChunkBytes;

            _abortSeen = false;

            if (TargetIsBroadcast())
            {
                // JumpToBl here runs StayBlAllThenBroadcast, so the later write skips its own
                // identify and jump.
                string jumpNote = JumpToBl(8000);
                string writeNote = WriteAppBinaryCurrent(padded, crc, chunkCount, progress, cancel, skipJump: true);
                return "T255 one UART pass + CAN broadcast (T0 local and all listeners)\n" + jumpNote + "\n" + writeNote;
            }

            // For a remote target the local module is first put into its base stage with T0, and
            // the target is restored before the write does its own identify and jump.
            if (!TargetIsLocalModule1())
            {
                int? saved = CanDevice;
                try
                {
                    SetCanDevice(0);
                    JumpToBl(8000);
                }
                finally
                {
                    CanDevice = saved;
                }
            }

            return WriteAppBinaryCurrent(padded, crc, chunkCount, progress, cancel, skipJump: false);
        }

        /// <summary>
        /// Fixed order: optional identify and jump, erase, data chunks, size, CRC, then verify.
        /// Size and CRC are stamped only after every chunk has been ACKed.
        /// </summary>
        private string WriteAppBinaryCurrent(byte[] padded, uint crc, int chunkCount, Action<int, int> progress, CancellationToken cancel, bool skipJump)
        {
            progress?.Invoke(0, chunkCount);
            StopSerialDisplay();

            string jumpNote = "";
            if (!skipJump)
            {
                string ident = Identify(8000);
                // The jump is skipped only when the local module already shows a base-stage
                // banner.
                if (TargetIsLocalModule1() && LooksLikeBaseFirmware(ident))
                    jumpNote = "Already Bratetec407 base; skip Jump to BL\n" + ident;
                else
                    jumpNote = JumpToBl(8000);
            }
            StopSerialDisplay();
            progress?.Invoke(0, chunkCount);

            EraseApp(30000);
            progress?.Invoke(0, chunkCount);

            for (int i = 0; i < chunkCount; i++)
            {
                cancel.ThrowIfCancellationRequested();
                // Re-sends the stop bytes on chunks 0, 256, 512 and so on.
                if ((i & 255) == 0)
                    StopSerialDisplay();
                int offset = i * ChunkBytes;
                int len = Math.Min(ChunkBytes, padded.Length - offset);
                var chunk = new byte[len];
                Buffer.BlockCopy(padded, offset, chunk, 0, len);
                if ((len & 3) != 0)
                    throw new InvalidOperationException("APP chunk is not word aligned.");
                // For example bytes 01 AB give "01AB"; the offset is decimal, so the second chunk
                // to T0 starts "M862 T0 A32 ;".
                string hex = BitConverter.ToString(chunk).Replace("-", "");
                try
                {
                    // Waits only for an ACK byte, not for a text token, and any exception is
                    // rewrapped with the offset and chunk number.
                    SendAckOnly("M862" + TArg() + " A" + offset + " ;" + hex, 4000);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(
                        "APP write failed at offset " + offset + " chunk " + (i + 1) + "/" + chunkCount + ": " + ex.Message);
                }
                progress?.Invoke(i + 1, chunkCount);
            }

            try
            {
                WriteImageSize((uint)padded.Length, 8000);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Failed writing APP size " + padded.Length + ": " + ex.Message);
            }
            try
            {
                WriteCrc(crc, 8000);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Failed writing APP CRC 0x" + crc.ToString("X8") + ": " + ex.Message);
            }

            string verify;
            try
            {
                if (TargetIsBroadcast())
                {
                    // Broadcast verification checks only T0 and T2; a T2 identify failure is kept
                    // as text and then fails SaysValid.
                    int? saved = CanDevice;
                    string v0, v2;
                    try
                    {
                        CanDevice = 0;
                        v0 = Identify(15000);
                        CanDevice = 2;
                        try { v2 = Identify(15000); }
                        catch (Exception ex2) { v2 = "T2: " + ex2.Message; }
                    }
                    finally
                    {
                        CanDevice = saved;
                    }
                    verify = v0 + "\n" + v2;
                    bool ok0 = SaysValid(v0);
                    bool ok2 = SaysValid(v2);
                    if (!ok0 || !ok2)
                    {
                        throw new InvalidOperationException(
                            "APP size/CRC stamp is not VALID after write.\nwrote size " + padded.Length + " (0x" + padded.Length.ToString("X") + ") CRC 0x" + crc.ToString("X8") +
                            "\nT0: " + v0.Trim() + "\nT2: " + v2.Trim());
                    }
                }
                else
                {
                    verify = Identify(15000);
                    if (!SaysValid(verify))
                    {
                        throw new InvalidOperationException(
                            "APP size/CRC stamp is not VALID after write.\nwrote size " + padded.Length + " (0x" + padded.Length.ToString("X") + ") CRC 0x" + crc.ToString("X8") +
                            "\n407 reply: " + verify.Trim());
                    }
                }
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Wrote size and CRC but M860 did not reply (APP may still be valid). " + ex.Message);
            }

            // For broadcast the report shows T255, because CanDevice was restored above.
            return jumpNote + "\nAPP WRITE OK T" + CanDevice.GetValueOrDefault() + " size " + padded.Length + " CRC 0x" + crc.ToString("X8")
                + "\n" + verify;
        }

        /// <summary>
        /// Identifies each module found by ProbeEvenModules in turn, recording per-module errors as
        /// text instead of stopping.
        /// </summary>
        private string IdentifyAllEven(int timeoutMs)
        {
            var sb = new StringBuilder();
            int? saved = CanDevice;
            try
            {
                foreach (int t in ProbeEvenModules())
                {
                    CanDevice = t;
                    try { sb.AppendLine(Identify(timeoutMs)); }
                    catch (Exception ex) { sb.AppendLine("T" + t + ": " + ex.Message); }
                }
            }
            finally
            {
                CanDevice = saved;
            }
            if (sb.Length == 0) return "T255: no modules answered";
            return sb.ToString();
        }

        /// <summary>
        /// T0 is listed without a probe. T2 to T14 are each identified with a 2.5 s budget and
        /// listed only if the reply contains one of three markers; all errors are swallowed.
        /// </summary>
        private List<int> ProbeEvenModules()
        {
            var list = new List<int>();
            int? saved = CanDevice;
            try
            {
                CanDevice = 0;
                list.Add(0);
                for (int t = 2; t <= 14; t += 2)
                {
                    CanDevice = t;
                    StopSerialDisplay();
                    try
                    {
                        string reply = Identify(2500);
                        if (reply.IndexOf("APPFLASH SIZE", StringComparison.OrdinalIgnoreCase) >= 0
                            || reply.IndexOf("BL_Bratetec407", StringComparison.OrdinalIgnoreCase) >= 0
                            || reply.IndexOf("AP_Bratetec407", StringComparison.OrdinalIgnoreCase) >= 0)
                            list.Add(t);
                    }
                    catch { }
                }
            }
            finally
            {
                CanDevice = saved;
            }
            return list;
        }

        /// <summary>
        /// Runs the local JumpToBl with T0 first, which may reopen the port, then sends M859 to T2
        /// through T14 with 1.5 s each, recording failures. A final 2.5 s pause follows, and the
        /// finally block restores CanDevice and stops the display.
        /// </summary>
        private string StayBlAllThenBroadcast()
        {
            int? saved = CanDevice;
            var sb = new StringBuilder();
            sb.AppendLine("T255: stay-BL every even T then write all CAN");
            try
            {
                SetCanDevice(0);
                sb.AppendLine(JumpToBl(8000));
                for (int t = 2; t <= 14; t += 2)
                {
                    CanDevice = t;
                    StopSerialDisplay();
                    try
                    {
                        sb.AppendLine(SendWait("M859 T" + t + " P" + VelvovanPassword, "APPFLASH STAY BL", 1500));
                    }
                    catch (Exception ex) { sb.AppendLine("T" + t + " stay-BL: " + ex.Message); }
                }
                Thread.Sleep(2500);
            }
            finally
            {
                CanDevice = saved;
                StopSerialDisplay();
            }
            return sb.ToString();
        }

        // An identify reply that stamps the APP VALID; INVALID holds the word too and is refused.
        static bool SaysValid(string reply)
        {
            // An identify reply counts as valid only if it has VALID but not INVALID.
            return reply.IndexOf("VALID", StringComparison.OrdinalIgnoreCase) >= 0
                && reply.IndexOf("INVALID", StringComparison.OrdinalIgnoreCase) < 0;
        }

        /// <summary>
        /// Bitwise reflected CRC-32 with polynomial 0xEDB88320, initial value and final XOR all
        /// ones; over "123456789" it gives 0xCBF43926. It runs eight shift steps per byte and uses
        /// no lookup table.
        /// </summary>
        public static uint Crc32Itu(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    if ((crc & 1u) != 0u)
                        crc = (crc >> 1) ^ 0xEDB88320u;
                    else
                        crc >>= 1;
                }
            }
            return crc ^ 0xFFFFFFFFu;
        }

        private static byte[] PadToWord(byte[] image)
        {
            // For example a length of 10 gives 10&3 = 2 and (4-2)&3 = 2 bytes of padding, while 12
            // gives (4-0)&3 = 0 and returns the same array.
            int pad = (4 - (image.Length & 3)) & 3;
            if (pad == 0)
                return image;
            var padded = new byte[image.Length + pad];
            Buffer.BlockCopy(image, 0, padded, 0, image.Length);
            for (int i = image.Length; i < padded.Length; i++)
                padded[i] = 0xFF;
            return padded;
        }

        /// <summary>
        /// Reads the ACK counter before writing and then polls it with no sleep until it changes;
        /// the abort flag is checked again after a short pause because the reader may still be
        /// handling bytes after the ACK.
        /// </summary>
        private void SendAckOnly(string command, int timeoutMs)
        {
            SerialPort p = _port ?? throw new InvalidOperationException("Not connected.");
            _abortSeen = false;
            int before = _ackCount;
            p.Write(command + "\n");
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (_ackCount == before)
            {
                if (_abortSeen)
                    throw new InvalidOperationException("407 aborted flash (0x08) after: " + command);
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("No 0x06 ACK after: " + command);
            }
            // Let the reader finish this ACK before the next chunk (needed on CAN hops).
            Thread.Sleep(2);
            if (_abortSeen)
                throw new InvalidOperationException("407 aborted flash (0x08) after: " + command);
        }

        /// <summary>
        /// Clears the text and flags under the lock, writes the command, and waits for an ACK in 5
        /// ms steps. With a null token it waits 150 ms and returns whatever arrived. Otherwise it
        /// checks for error words before the token, so a reply holding both FAIL and the token
        /// throws. One deadline covers both phases.
        /// </summary>
        private string SendWait(string command, string expectToken, int timeoutMs)
        {
            SerialPort p = _port ?? throw new InvalidOperationException("Not connected.");
            lock (_gate)
            {
                _receivedText.Clear();
                _ackSeen = false;
                _abortSeen = false;
            }

            p.Write(command + "\n");

            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!_ackSeen)
            {
                if (_abortSeen)
                    throw new InvalidOperationException("407 aborted (0x08) after: " + command);
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("No 0x06 ACK after: " + command);
                Thread.Sleep(5);
            }

            if (expectToken == null)
            {
                Thread.Sleep(150);
                return SnapshotText();
            }

            while (true)
            {
                string text = SnapshotText();
                if (text.IndexOf("FAIL", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new InvalidOperationException(text.Trim());
                // Matching is case-insensitive, so any reply that contains "INVALID" also throws
                // here.
                if (text.IndexOf("Invalid", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new InvalidOperationException(text.Trim());
                if (text.IndexOf("Missing", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new InvalidOperationException(text.Trim());

                if (text.IndexOf(expectToken, StringComparison.OrdinalIgnoreCase) >= 0)
                    return text;

                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("Timed out waiting for \"" + expectToken + "\" after: " + command);
                Thread.Sleep(10);
            }
        }

        private string SnapshotText()
        {
            lock (_gate)
                return _receivedText.ToString();
        }

        /// <summary>
        /// Reads one byte at a time. ACK and 0x08 bytes only set flags and never enter the text,
        /// and '\r' is dropped. On '\n' the line is moved into _receivedText and an ACK byte is
        /// written back. LineReceived handlers run on this reader thread.
        /// </summary>
        private void ReadLoop()
        {
            SerialPort p = _port;
            byte[] one = new byte[1];
            while (_runReader && p != null && p.IsOpen)
            {
                int b;
                try
                {
                    b = p.ReadByte();
                }
                catch (TimeoutException)
                {
                    // The 200 ms ReadTimeout brings control back here so the loop can recheck
                    // _runReader; any other read error ends the thread silently.
                    continue;
                }
                catch
                {
                    return;
                }

                if (b < 0)
                    continue;

                if (b == AsciiAck)
                {
                    _ackCount++;
                    _ackSeen = true;
                    continue;
                }

                if (b == 0x08)
                {
                    _abortSeen = true;
                    continue;
                }

                // Each byte maps directly to the char of the same value.
                char ch = (char)b;
                if (ch == '\r')
                    continue;

                if (ch == '\n')
                {
                    string line;
                    lock (_gate)
                    {
                        line = _lineBuilder.ToString();
                        _lineBuilder.Clear();
                        _receivedText.Append(line);
                        _receivedText.Append('\n');
                    }
                    try
                    {
                        one[0] = AsciiAck;
                        p.Write(one, 0, 1);
                    }
                    catch { }
                    // Empty lines are still added to the text and acknowledged, but raise no
                    // event.
                    if (line.Length > 0)
                        LineReceived?.Invoke(line);
                    continue;
                }

                lock (_gate)
                    _lineBuilder.Append(ch);
            }
        }
    }
}
