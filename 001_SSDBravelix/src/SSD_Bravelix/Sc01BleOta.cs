/*
 * Drives an SC01 board over Bluetooth LE: it finds the board by advertisement, connects with
 * retries, streams an application image, lists two SD card firmware folders and stores files on
 * the card. Each public operation resolves an address (given or scanned), opens a Sc01BleDevice
 * through ConnectReady, wraps it in a Link and disconnects in a finally block. The Link turns
 * notify packets into text lines and matches replies. Commands go out as newline-ended ASCII text,
 * and Link.WaitToken turns any OTA FAIL, SDSTORE FAIL or SDLIST FAIL line into an exception. The
 * upload loops send data in 4096-byte windows and move on only when the board reports byte offsets
 * back; the static Trace field is shared across calls and is set only while WriteAppAsync runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.Advertisement;

namespace SSD_Bravelix
{
    /// <summary>
    /// Updates SC01 application flash and lists and stores SD card files over BLE.
    /// </summary>
    internal static class Sc01BleOta
    {
        // Set by WriteAppAsync while it runs so the silent BLE links here can show
        // their own RX/TX lines; null keeps them fully silent
        internal static Action<string> Trace;

        // Fixed card names and size make SD failures easy to match to a screen count.
        public const int SdCardTestBytes = 49152;
        /// <summary>
        /// First and last are both inclusive in RunSdCardFileTestAsync, which gives five files,
        /// AP_SC01_G3.666.bin through AP_SC01_G3.670.bin. Each is SdCardTestBytes long, which is
        /// twelve 4096-byte windows.
        /// </summary>
        public const int SdCardTestFirst = 666;
        public const int SdCardTestLast = 670;

        /// <summary>
        /// The whole image is read into memory, and one under 64 KiB is rejected. The sequence is:
        /// leave the loader (OTASTAYBL or a reconnect), send OTABEGIN, stream with an ack every
        /// 4096 bytes, wait for OTA FLASH, then reconnect until OTASLOT reports the application
        /// slot. Progress text goes to the caller, and Trace points at the same callback until the
        /// finally block clears it.
        /// </summary>
        public static async Task WriteAppAsync(string path, Action<string> progress, CancellationToken cancel)
        {
            byte[] image = File.ReadAllBytes(path);
            if (image.Length < 65536)
                throw new InvalidOperationException("SC01 image is smaller than 64K");
            uint crc = Bratetec407Flash.BratetecLink.Crc32Itu(image);
            // X8 gives eight upper-case hex digits, the form later sent after C in OTABEGIN.
            string crcText = crc.ToString("X8");
            progress("QC step 4 BLE scan for SC01");
            // FindSc01Address throws when the 20 s scan finds nothing, so address is never zero
            // past this point.
            ulong address = await FindSc01Address(cancel);
            progress("QC step 4 BLE address " + address.ToString("X12"));
            Sc01BleDevice device = await ConnectReady(address, cancel);
            Link link = new Link(device);
            // Trace is assigned only after the first connection, so packets received during this
            // first ConnectReady are not traced.
            Trace = progress;
            try
            {
                // Step 2 leaves the board staying in loader. Use a link-proven exit:
                // OTASTAYBL acknowledges before boot, or reconnect time boots app.
                progress("QC step 4 BLE OTASTAYBL");
                bool stayBlAck = false;
                try
                {
                    // PollsForLine returns false for OTA STAYBL, so no OTAPOLL is sent during this
                    // 8 s wait. Any exception, whether a timeout, OTA FAIL or send error, only
                    // leaves stayBlAck false and selects the reconnect path below.
                    await link.Command("OTASTAYBL", "OTA STAYBL", 8000, cancel);
                    stayBlAck = true;
                }
                catch (Exception) { /* proceed below with reconnect path */ }
                // After an acknowledged STAYBL on a live link, a half-second pause comes before
                // OTABEGIN, and the same device and Link are kept.
                if (stayBlAck && device.Connected) await Task.Delay(500, cancel);

                // Without an acknowledgement, or with a dropped link, the code does a full
                // reconnect: disconnect, wait 8 s, then up to six connect tries. A new Link is
                // needed because each Link listens only to the device it was built with.
                if (!stayBlAck || !device.Connected)
                {
                    // The board may already be rebooting; reconnect after it comes back.
                    device.Disconnect();
                    await Task.Delay(8000, cancel);
                    device = await ConnectReady(address, cancel);
                    link = new Link(device);
                }

                string fileName = Path.GetFileName(path);
                progress("QC step 4 BLE OTABEGIN " + fileName);
                // OTABEGIN carries N plus the file name, S plus the length and C plus the checksum
                // hex. The wait expects the exact line OTA READY for up to 60 s and sends OTAPOLL
                // every 250 ms because the token starts with OTA.
                await link.Command("OTABEGIN N" + fileName + " S" + image.Length + " C" + crcText, "OTA READY", 60000, cancel);

                // WriteChunk is read from the device actually in use after any reconnect, since a
                // new connection is a new object.
                int chunk = device.WriteChunk;
                int offset = 0;
                // The board acknowledges every 4096 bytes with an exact OTA count line. For a
                // 200000-byte file, the expected acks are 4096, 8192 and so on up to 196608, then
                // 200000 for the short last window.
                int nextAck = 4096;
                if (nextAck > image.Length) nextAck = image.Length;
                int lastTenth = -1;
                while (offset < image.Length)
                {
                    cancel.ThrowIfCancellationRequested();
                    int take = chunk;
                    // The last chunk is cut to what remains, so offset lands exactly on
                    // image.Length and the outer loop ends.
                    if (take > image.Length - offset) take = image.Length - offset;
                    byte[] piece = new byte[take];
                    Buffer.BlockCopy(image, offset, piece, 0, take);
                    await device.SendCheckedAsync(piece, 0);
                    // A 4 ms pause follows each write; a cancelled token also ends the transfer
                    // here.
                    await Task.Delay(4, cancel);
                    offset += take;
                    // A loop rather than an if lets one write use up every boundary that offset
                    // has reached or passed, each waited for in order before the next chunk is
                    // sent.
                    while (offset >= nextAck)
                    {
                        await link.WaitToken("OTA " + nextAck, 60000, cancel);
                        // Progress is logged only when the tens digit of the percentage changes.
                        // In the 200000-byte example, the ack at 4096 logs 2%, and nothing more is
                        // logged until the ack at 20480 logs 10%.
                        int percent = nextAck * 100 / image.Length;
                        int tenth = percent / 10;
                        if (tenth != lastTenth)
                        {
                            lastTenth = tenth;
                            progress("QC step 4 BLE SC01 write APP " + percent + "%");
                        }
                        // After the ack at image.Length there is no further boundary. Breaking
                        // here keeps nextAck from moving again, and the outer loop then ends
                        // because offset equals the length.
                        if (nextAck == image.Length)
                        {
                            break;
                        }
                        nextAck += 4096;
                        if (nextAck > image.Length) nextAck = image.Length;
                    }
                }

                progress("QC step 4 BLE SC01 flashing APP");
                try
                {
                    // OTA FLASH starts with OTA, so OTAPOLL is sent every 250 ms during the 20 s
                    // wait. Only a timeout is caught here; an OTA FAIL still ends the update with
                    // an exception.
                    await link.WaitToken("OTA FLASH", 20000, cancel);
                }
                catch (TimeoutException)
                {
                    // A missed flash notice is not fatal. One OTADIAG query is logged, and the
                    // flow goes on to the slot check, which alone decides success.
                    progress("QC step 4 BLE SC01 flash notify missed");
                    try
                    {
                        string diagLine = await link.Command("OTADIAG", "DIAG", 3000, cancel);
                        progress("QC step 4 BLE " + diagLine);
                    }
                    catch (Exception diagEx)
                    {
                        progress("QC step 4 BLE diag missed " + diagEx.Message);
                    }
                }
                // Disconnecting the link reboots the board straight into the fresh APP.
                // Reconnect until OTASLOT proves the new image is the running APP.
                bool slotIsApp = false;
                // Each of up to 18 rounds is an 8 s wait, a two-try connect and an 8 s OTASLOT
                // wait. Only the exact line OTA SLOT AP sets slotIsApp. Any exception, including a
                // failed connect, only logs a line and starts the next round.
                for (int slotTry = 0; slotTry < 18 && !slotIsApp; slotTry++)
                {
                    cancel.ThrowIfCancellationRequested();
                    device.Disconnect();
                    await Task.Delay(8000, cancel);
                    try
                    {
                        device = await ConnectReady(address, cancel, 2);
                        link = new Link(device);
                        await link.Command("OTASLOT", "OTA SLOT AP", 8000, cancel);
                        slotIsApp = true;
                    }
                    catch (Exception slotEx)
                    {
                        progress("QC step 4 BLE SC01 waiting for APP slot " + slotEx.Message);
                        // When ConnectReady threw, device still holds the previous object, which
                        // was disconnected above. The diagnostic query is tried only when device
                        // reports Connected.
                        if (device.Connected)
                        {
                            try
                            {
                                string diagLine = await link.Command("OTADIAG", "DIAG", 3000, cancel);
                                progress("QC step 4 BLE " + diagLine);
                            }
                            catch (Exception)
                            {
                                // The message logged here is the slot error, not the error from
                                // the diagnostic query.
                                progress("QC step 4 BLE diag missed " + slotEx.Message);
                            }
                        }
                    }
                }
                // Eighteen rounds without an OTA SLOT AP line end the update as a timeout, even if
                // every byte was acknowledged.
                if (!slotIsApp)
                    throw new TimeoutException("timeout waiting OTA SLOT AP");
                progress("QC step 4 pass: SC01 APP written " + Path.GetFileName(path));
            }
            finally
            {
                // Trace is cleared before the disconnect, so later operations run with silent
                // links again.
                Trace = null;
                device.Disconnect();
            }
        }

        /// <summary>
        /// Pairing is proved by ConnectReady itself, which throws when the device is not paired. On
        /// success the connect note is reported and the link is dropped at once.
        /// </summary>
        public static async Task PairAddressAsync(ulong address, Action<string> progress, CancellationToken cancel)
        {
            progress("QC step 5 BLE pair " + address.ToString("X12"));
            Sc01BleDevice device = await ConnectReady(address, cancel);
            try
            {
                progress("QC step 5 " + device.ConnectNote);
            }
            finally
            {
                device.Disconnect();
            }
        }

        /// <summary>
        /// Like PairAddressAsync, but the address is scanned first. Reaching the paired line means
        /// ConnectReady returned a paired device with write and notify on a live connection.
        /// </summary>
        public static async Task RequirePairedAsync(Action<string> progress, CancellationToken cancel)
        {
            progress("QC step 3 BLE scan for SC01");
            ulong address = await FindSc01Address(cancel);
            progress("QC step 3 BLE address " + address.ToString("X12"));
            Sc01BleDevice device = await ConnectReady(address, cancel);
            try
            {
                progress("QC step 3 BLE paired " + address.ToString("X12"));
            }
            finally
            {
                device.Disconnect();
            }
        }

        /// <summary>
        /// Address zero makes the overload below scan for the board by name or service.
        /// </summary>
        public static Task<string[]> ListFirmwareDirAsync(Action<string> progress, CancellationToken cancel)
        {
            return ListFirmwareDirAsync(0, progress, cancel);
        }

        // Lists the firmware folders one at a time and names every file in them.
        // Each folder must end with SDLIST END; a folder that cannot be opened is skipped.
        public static async Task<string[]> ListFirmwareDirAsync(ulong address, Action<string> progress, CancellationToken cancel)
        {
            if (address == 0)
                address = await FindSc01Address(cancel);
            progress("QC step 6 BLE address " + address.ToString("X12"));
            Sc01BleDevice device = await ConnectReady(address, cancel);
            Link link = new Link(device);
            try
            {
                // Drain discards lines left from earlier traffic, so an old SDLIST line cannot be
                // taken as part of this listing.
                link.Drain();
                string[] folders = { "/sd-card/Firmware/SC01", "/sd-card/Firmware/Bratetec407" };
                List<string> fileNames = new List<string>();
                for (int folderIndex = 0; folderIndex < folders.Length; folderIndex++)
                {
                    string folder = folders[folderIndex];
                    progress("QC step 6 BLE SDLIST " + folder);
                    // SDLIST is written straight to the device rather than through Link.Command
                    // because its many reply lines are collected one by one below.
                    await device.SendCheckedAsync(Encoding.ASCII.GetBytes("SDLIST N" + folder + "\n"), 0);
                    int lineGuard = 0;
                    bool sawEnd = false;
                    // lineGuard caps each folder at 400 reply lines; a folder with no end line by
                    // then makes the listing throw below.
                    while (lineGuard < 400)
                    {
                        lineGuard++;
                        string line;
                        try
                        {
                            // The needle SDLIST matches any line containing it, ignoring case, so
                            // file lines, the end line and other SDLIST lines all arrive here.
                            // SDLIST FAIL lines arrive instead as InvalidOperationException with
                            // the line as the message.
                            line = await link.WaitToken("SDLIST", 20000, cancel);
                        }
                        catch (InvalidOperationException ex)
                        {
                            // Only a failure to open the folder counts as an empty folder. Any
                            // other SDLIST FAIL ends the whole listing with the exception.
                            if (ex.Message.StartsWith("SDLIST FAIL OPEN", StringComparison.Ordinal))
                            {
                                progress("QC step 6 BLE " + folder + " is not on the card");
                                sawEnd = true;
                                break;
                            }
                            throw;
                        }
                        string fileName;
                        // Names from both folders go into one flat list without a folder prefix,
                        // so equal names in the two folders appear twice.
                        if (TryParseSdListFile(line, out fileName))
                            fileNames.Add(fileName);
                        if (line.StartsWith("SDLIST END", StringComparison.Ordinal))
                        {
                            sawEnd = true;
                            break;
                        }
                    }
                    if (!sawEnd)
                        throw new InvalidOperationException("SDLIST did not end");
                }
                progress("QC step 6 BLE card files " + fileNames.Count);
                return fileNames.ToArray();
            }
            finally
            {
                device.Disconnect();
            }
        }

        // Full card name decides the bin's own shelf.
        private static string FirmwareCardFolder(string cardName)
        {
            // Bratetec407 is checked first, so a name containing both Bratetec407 and SC01 maps to the
            // Bratetec407 folder. Names with neither fall back to /sd-card.
            if (cardName.IndexOf("Bratetec407", StringComparison.OrdinalIgnoreCase) >= 0)
                return "/sd-card/Firmware/Bratetec407";
            if (cardName.IndexOf("SC01", StringComparison.OrdinalIgnoreCase) >= 0)
                return "/sd-card/Firmware/SC01";
            // The folder chosen here appears only in the progress text of StoreOneCardFileAsync;
            // the SDSTORE command itself sends cardName alone.
            return "/sd-card";
        }

        // Firmware reports F NAME S SIZE. A name with an embedded spaced S stays intact.
        private static bool TryParseSdListFile(string line, out string fileName)
        {
            fileName = "";
            if (!line.StartsWith("SDLIST F", StringComparison.Ordinal))
                return false;
            // Example: SDLIST Fboot.bin S1234 leaves rest as boot.bin S1234; the last space-S is
            // at index 8, which gives boot.bin. For My Saves.bin S10 the last space-S is the size
            // mark, so the inner one stays in the name.
            string rest = line.Substring("SDLIST F".Length);
            int sizeMark = rest.LastIndexOf(" S", StringComparison.Ordinal);
            // When there is no size mark, or the mark is at index 0, the whole trimmed rest is the
            // name. An empty result returns false.
            if (sizeMark <= 0)
                fileName = rest.Trim();
            else
                fileName = rest.Substring(0, sizeMark).Trim();
            return fileName.Length > 0;
        }

        // QC step 7 stores one named file. cardName includes the extension BRATETEC wants.
        public static async Task StoreNamedFileAsync(ulong address, string cardName, byte[] image,
            Action<string> progress, CancellationToken cancel)
        {
            if (string.IsNullOrEmpty(cardName))
                throw new InvalidOperationException("Card file name is empty");
            if (image == null || image.Length == 0)
                throw new InvalidOperationException("QC file is empty");
            if (address == 0)
                address = await FindSc01Address(cancel);
            // StoreNamedFileAsync makes one store attempt over a connection with only two tries.
            // It has no reconnect or retry, so any store failure reaches the caller.
            Sc01BleDevice device = await ConnectReady(address, cancel, 2);
            Link link = new Link(device);
            try
            {
                await StoreOneCardFileAsync(link, device, cardName, image, progress, cancel);
            }
            finally
            {
                device.Disconnect();
            }
        }

        /// <summary>
        /// Address zero makes the overload below scan for the board.
        /// </summary>
        public static Task StoreFilesOnCardAsync(string[] paths, Action<string> progress, CancellationToken cancel)
        {
            return StoreFilesOnCardAsync(0, paths, progress, cancel);
        }

        // The optional address reconnects straight to the unit that was just written instead
        // of scanning by name and risking a second SC01_BRATETEC nearby. Zero still scans by name.
        public static async Task StoreFilesOnCardAsync(ulong address, string[] paths, Action<string> progress, CancellationToken cancel)
        {
            if (paths == null || paths.Length == 0)
                throw new InvalidOperationException("No firmware file to store");
            if (address == 0)
                address = await FindSc01Address(cancel);
            progress("QC step 7 BLE address " + address.ToString("X12"));
            Sc01BleDevice device = await ConnectReady(address, cancel);
            Link link = new Link(device);
            try
            {
                for (int pathIndex = 0; pathIndex < paths.Length; pathIndex++)
                {
                    string path = paths[pathIndex];
                    // Paths are checked and read one at a time, so a missing later file fails only
                    // after the earlier files are already on the card.
                    if (!File.Exists(path))
                        throw new FileNotFoundException(path);
                    string cardName = Path.GetFileName(path);
                    if (string.IsNullOrEmpty(cardName))
                        throw new InvalidOperationException("Firmware file name is empty");
                    byte[] image = File.ReadAllBytes(path);
                    // The ESP BLE stack wedges after repeated huge bidirectional traffic.
                    // FAIL COMMIT means nothing wrote this attempt, so reconnect and restart only this file.
                    // Transfer stall and CRC failures can be weak-link or card leftovers; retry the same file.
                    int attempt = 1;
                    // attempt and busyWaits are kept per file and counted separately. Busy replies
                    // get up to four 20 s waits without using an attempt, while other retryable
                    // errors allow three attempts in total: an error on attempt 1 or 2 retries,
                    // and one on attempt 3 throws.
                    int busyWaits = 0;
                    while (true)
                    {
                        try
                        {
                            await StoreOneCardFileAsync(link, device, cardName, image, progress, cancel);
                            break;
                        }
                        catch (Exception storeError)
                        {
                            // SDBUSY means another writer holds the card bus. Wait and retry up to four
                            // times. Ordinary store failures keep the 3-total-attempt rule.
                            bool writerBusy = storeError.Message.IndexOf("SDSTORE FAIL BUSY", StringComparison.Ordinal) >= 0;
                            if (writerBusy) busyWaits++;
                            if (writerBusy && busyWaits > 4)
                                throw;
                            // A non-busy error is retried only when CardStoreCanRetry accepts it.
                            // Others, such as a resend stuck at an offset, rethrow at once.
                            if (!writerBusy && (attempt >= 3 || !CardStoreCanRetry(storeError)))
                                throw;
                            progress("CARD STATUS " + cardName + (writerBusy ? " busy " + busyWaits : " retry " + attempt)
                                + " " + storeError.Message);
                            if (!writerBusy) attempt++;
                            // Each retry builds a new device and Link after the pause, and the
                            // whole file is sent again from byte 0.
                            try { device.Disconnect(); } catch (Exception) { }
                            await Task.Delay(writerBusy ? 20000 : 5000, cancel);
                            device = await ConnectReady(address, cancel);
                            link = new Link(device);
                        }
                    }
                    // A 5 s pause follows every file, including the last.
                    progress("QC step 7 " + cardName + " on card, waiting 5 s");
                    await Task.Delay(5000, cancel);
                }
            }
            finally
            {
                try { device.Disconnect(); } catch (Exception) { }
            }
        }

        // Reconnect + whole-file retry is the cure for a weak BLE link; names that are
        // structural on the SD side (full path, duplicate) must fail on the spot instead.
        private static bool CardStoreCanRetry(Exception storeError)
        {
            // TimeoutException covers WaitToken timeouts, including the one StoreOneCardFileAsync
            // rethrows with its byte counts. The message checks cover the stall and CRC failure
            // lines and any message containing BLE write, whatever the exception type.
            if (storeError is TimeoutException)
                return true;
            string message = storeError.Message ?? "";
            return message.IndexOf("timeout waiting", StringComparison.Ordinal) >= 0
                || message.IndexOf("SDSTORE FAIL STALL", StringComparison.Ordinal) >= 0
                || message.IndexOf("SDSTORE FAIL CRC", StringComparison.Ordinal) >= 0
                || message.IndexOf("BLE write", StringComparison.Ordinal) >= 0;
        }

        public static async Task ProveFirmwareCardStoresAsync(string bratetec407Path, string sc01Path, int passes, Action<string> progress, CancellationToken cancel)
        {
            if (passes < 1)
                throw new InvalidOperationException("Proof pass count is empty");
            if (string.IsNullOrEmpty(bratetec407Path) || !File.Exists(bratetec407Path))
                throw new FileNotFoundException(bratetec407Path ?? "Bratetec407 file");
            if (string.IsNullOrEmpty(sc01Path) || !File.Exists(sc01Path))
                throw new FileNotFoundException(sc01Path ?? "SC01 file");
            if (new FileInfo(sc01Path).Length < 100000L)
                throw new InvalidOperationException("SC01 file is the small loader");
            // The board is scanned once, and its address is reused for every pass, so all passes
            // go to the same unit.
            Sc01ScanHit hit = await ScanForSc01Async(cancel);
            if (hit.Address == 0)
                throw new InvalidOperationException("SC01_BRATETEC advertisement was not found. Saw " + hit.Seen);
            progress("PROOF address " + hit.Address.ToString("X12") + " " + hit.Name + " saw " + hit.Seen);
            // Each pass stores the Bratetec407 file, then the SC01 file, each through its own
            // StoreFilesOnCardAsync call with its own connection, retries and 5 s pause.
            for (int passIndex = 1; passIndex <= passes; passIndex++)
            {
                progress("PROOF " + passIndex + " Bratetec407 start");
                await StoreFilesOnCardAsync(hit.Address, new[] { bratetec407Path }, progress, cancel);
                progress("PROOF " + passIndex + " Bratetec407 stored");
                progress("PROOF " + passIndex + " SC01 start");
                await StoreFilesOnCardAsync(hit.Address, new[] { sc01Path }, progress, cancel);
                progress("PROOF " + passIndex + " SC01 stored");
            }
            progress("PROOF " + passes + " passes of Bratetec407 and SC01");
        }

        public static async Task RunShortSdTestAsync(Action<string> progress, CancellationToken cancel)
        {
            progress("SD_TEST scan for SC01_BRATETEC");
            Sc01ScanHit hit = await ScanForSc01Async(cancel);
            if (hit.Address == 0)
                throw new InvalidOperationException("SC01_BRATETEC advertisement was not found. Saw " + hit.Seen);
            progress("SD_TEST " + hit.Name + " " + hit.Address.ToString("X12"));
            Sc01BleDevice device = await ConnectReady(hit.Address, cancel);
            Link link = new Link(device);
            try
            {
                // A 4096-byte image is exactly one window, so the first ack waited for is already
                // the final one.
                byte[] image = MakeSdCardImage("SD_TEST.bin", 4096);
                // The wrapper rewrites the QC step 7 prefix of the status lines to SD_TEST; CARD
                // STATUS lines pass through unchanged.
                await StoreOneCardFileAsync(link, device, "SD_TEST.bin", image, statusLine => progress(statusLine.Replace("QC step 7", "SD_TEST")), cancel);
                progress("SD_TEST pass SD_TEST.bin " + 4096);
            }
            finally
            {
                device.Disconnect();
            }
        }

        public static async Task RunFirmwareTestAsync(string cardName, string firmwarePath, Action<string> progress, CancellationToken cancel)
        {
            if (string.IsNullOrEmpty(cardName))
                throw new InvalidOperationException("Card name is empty");
            if (string.IsNullOrEmpty(firmwarePath) || !File.Exists(firmwarePath))
                throw new FileNotFoundException(firmwarePath ?? "SC01 firmware file");
            // The file is read before any radio work, so a read error ends the test before
            // scanning.
            byte[] image = File.ReadAllBytes(firmwarePath);
            progress("CARD TEST scan for SC01_BRATETEC");
            Sc01ScanHit hit = await ScanForSc01Async(cancel);
            if (hit.Address == 0)
                throw new InvalidOperationException("SC01_BRATETEC advertisement was not found. Saw " + hit.Seen);
            progress("CARD TEST " + hit.Name + " " + hit.Address.ToString("X12"));
            progress("CARD TEST store " + cardName + " " + image.Length + " bytes from " + firmwarePath);
            Sc01BleDevice device = await ConnectReady(hit.Address, cancel);
            Link link = new Link(device);
            try
            {
                await StoreOneCardFileAsync(link, device, cardName, image, progress, cancel);
                progress("CARD TEST pass " + cardName + " " + image.Length);
            }
            finally
            {
                device.Disconnect();
            }
        }

        private static async Task StoreOneCardFileAsync(Link link, Sc01BleDevice device, string cardName, byte[] image, Action<string> progress, CancellationToken cancel)
        {
            // Stores one file with a windowed protocol. SDSTORE announces name, size and checksum;
            // data goes out in chunks up to the next 4096-byte boundary, and the board answers
            // each window with a bare SDSTORE offset line. An offset at the boundary advances the
            // window, and one below it, reported twice in a row, rewinds and resends from there.
            // The SDSTORE OK line must then carry the same checksum hex.
            uint crc = Bratetec407Flash.BratetecLink.Crc32Itu(image);
            string crcText = crc.ToString("X8");
            progress("QC step 7 BLE SDSTORE " + FirmwareCardFolder(cardName) + "/" + cardName + " " + image.Length + " C" + crcText);
            // The Drain before SDSTORE drops stale lines, so an old READY or offset from an
            // earlier store cannot answer this one. The Drain after READY clears whatever arrived
            // along with it.
            link.Drain();
            await link.Command("SDSTORE N" + cardName + " S" + image.Length + " C" + crcText,
                "SDSTORE READY", 40000, cancel);
            link.Drain();
            await Task.Delay(200, cancel);
            progress("CARD STATUS " + cardName + " chunk " + device.WriteChunk);
            progress("CARD STATUS " + cardName + " ready " + image.Length);

            int offset = 0;
            // The SC01 commits after each 4096-byte BLE window and sends the receiver byte offset.
            int nextAck = 4096;
            int confirmed = 0;
            // sameResend holds a low offset seen once and waiting for a repeat. lastResendFrom is
            // where the last actual resend started. staleAfterResend counts reports at or below
            // that point, and the fifth one throws.
            int sameResend = -1;
            int lastResendFrom = -1;
            int staleAfterResend = 0;
            int lastPercent = -1;
            string okLine = null;
            // A file shorter than 4096 bytes has a single window that ends at its length.
            if (nextAck > image.Length) nextAck = image.Length;
            progress("QC step 7 BLE " + cardName + " 0%");
            while (confirmed < image.Length)
            {
                cancel.ThrowIfCancellationRequested();
                // Each take is cut both to the bytes left and to the window boundary, so a window
                // never spills into the next one.
                while (offset < nextAck && offset < image.Length)
                {
                    int take = device.WriteChunk;
                    if (take > image.Length - offset) take = image.Length - offset;
                    if (take > nextAck - offset) take = nextAck - offset;
                    byte[] piece = new byte[take];
                    Buffer.BlockCopy(image, offset, piece, 0, take);
                    await device.SendCheckedAsync(piece, 0);
                    offset += take;
                    // A zero-delay window flood overruns the receiver's buffers and lost notifies
                    // look like stalls, so writes inside a window are paced by 20 ms.
                    if (offset < nextAck && offset < image.Length)
                        await Task.Delay(20, cancel);
                    // A queued SDSTORE FAIL line aborts between chunks rather than only when the
                    // next ack is awaited.
                    string failLine = link.TakePendingStoreLine();
                    if (failLine != null)
                        throw new InvalidOperationException(failLine);
                }
                // With confirmed at 8192, queued lines SDSTORE 4096 and SDSTORE 8192 are removed,
                // while SDSTORE 8193 or higher stays.
                link.DropOffsetsBelow(confirmed + 1);
                // The last window is answered by a final offset, SDSTORE OK or SDSTORE BRATETEC.
                // Earlier windows accept only a bare offset.
                bool finalWindow = offset >= image.Length && nextAck >= image.Length;
                string ackLine;
                try
                {
                    ackLine = await link.WaitToken(finalWindow ? "SDSTORE END" : "SDSTORE #", 90000, cancel);
                }
                catch (TimeoutException timeoutError)
                {
                    // The rethrown timeout adds the byte counts and link state and keeps the
                    // TimeoutException type, so CardStoreCanRetry still treats it as retryable.
                    throw new TimeoutException(cardName + " " + timeoutError.Message + " sent " + offset + " need " + nextAck + " have " + confirmed + " link " + device.Connected);
                }
                if (ackLine.StartsWith("SDSTORE OK", StringComparison.Ordinal))
                {
                    if (offset < image.Length)
                    {
                        // Never trust end-of-file to drain a stale banner; keep sending the next bytes.
                        continue;
                    }
                    okLine = ackLine;
                    confirmed = image.Length;
                    break;
                }
                // BRATETEC after the last byte ends the loop without an OK line, so OK is still awaited
                // below.
                if (ackLine.StartsWith("SDSTORE BRATETEC", StringComparison.Ordinal))
                {
                    if (offset < image.Length)
                    {
                        continue;
                    }
                    confirmed = image.Length;
                    break;
                }
                // The ack and all other queued bare offsets are merged into the highest one not
                // above offset, and every queued offset line is removed on the way. A result of -1
                // means each of them was ahead of what was sent.
                int reported = link.TakeLatestOffset(Link.ParseSdStoreCount(ackLine), offset);
                if (reported < 0)
                {
                    // Offsets ahead of the data sent are ignored; keep streaming
                    progress("CARD STATUS " + cardName + " ignore above " + offset);
                }
                else
                {
                    // A count past the file length is clamped to it.
                    if (reported > image.Length)
                        reported = image.Length;
                    // Anything short of nextAck is an exact file offset to retransmit from.
                    // Equal or ahead is progress; progress clears the same-offset stall count.
                    if (reported < nextAck)
                    {
                        // Reports at or below the last resend point are left over from before that
                        // resend. They are ignored until more than four have come since the last
                        // resend or progress.
                        if (reported <= lastResendFrom)
                        {
                            if (++staleAfterResend > 4)
                                throw new InvalidOperationException(cardName + " resend stuck at " + reported);
                            continue;
                        }
                        // Resend only once the same offset has been reported twice in a row
                        if (reported != sameResend)
                        { 
                            // Trace with nextAck 8192: the first SDSTORE 5000 only records 5000; a
                            // second 5000 resends bytes 5000 to 8192; a later 4096 is then at or
                            // below lastResendFrom and counts as stale.
                            sameResend = reported;
                            continue;
                        }
                        lastResendFrom = reported;
                        staleAfterResend = 0;
                        sameResend = -1;
                        progress("CARD STATUS " + cardName + " resend from " + reported);
                        // Rewinding offset makes the inner send loop resend from the reported byte
                        // up to the unchanged nextAck.
                        offset = reported;
                    }
                    else
                    {
                        sameResend = -1;
                        lastResendFrom = -1;
                        staleAfterResend = 0;
                        // reported 4096 with nextAck 4096 on a 10000-byte file sets confirmed to
                        // 4096 and nextAck to 8192. At the last window nextAck stays at the
                        // length, and the break stops the loop.
                        while (nextAck <= reported)
                        {
                            confirmed = nextAck;
                            if (nextAck >= image.Length)
                            {
                                break;
                            }
                            nextAck += 4096;
                            if (nextAck > image.Length) nextAck = image.Length;
                        }
                        // Progress shows confirmed bytes only and is logged whenever the
                        // whole-number percent changes.
                        int percent = confirmed * 100 / image.Length;
                        if (percent != lastPercent)
                        {
                            lastPercent = percent;
                            progress("QC step 7 BLE " + cardName + " " + percent + "% " + confirmed);
                        }
                    }
                }
            }
            // When BRATETEC or a final offset closed the loop, SDSTORE OK is still awaited for up
            // to 60 s, so the checksum is always compared.
            if (okLine == null)
                okLine = await link.WaitToken("SDSTORE OK", 60000, cancel);
            // The OK line must contain the same eight hex digits sent in SDSTORE, compared without
            // regard to case.
            if (okLine.IndexOf(crcText, StringComparison.OrdinalIgnoreCase) < 0)
                throw new InvalidOperationException(cardName + " CRC " + okLine);
            progress("CARD STATUS " + cardName + " OK");
            try
            {
                // The BRATETEC beacon is optional here. If it is absent after 3 s this is only logged,
                // and the store still counts as done.
                await link.WaitToken("SDSTORE BRATETEC", 3000, cancel);
                progress("CARD STATUS " + cardName + " BRATETEC");
            }
            catch (TimeoutException)
            {
                progress("CARD STATUS " + cardName + " no BRATETEC");
            }

            progress("QC step 7 BLE " + cardName + " stored");
        }

        private static int ResumeBoundary(int confirmed, int latest, int offset)
        {
            int boundary = latest - latest % 4096;
            if (boundary < confirmed)
                boundary = confirmed;
            if (boundary > offset)
                boundary = confirmed;
            return boundary;
        }

        private static async Task<int> SeekStoreAsync(Link link, int position, CancellationToken cancel)
        {
            link.DropOffsetsBelow(int.MaxValue);
            string answer = await link.Command("SDSTORE AT " + position, "SDSTORE AT ", 15000, cancel);
            string digits = answer.Substring("SDSTORE AT ".Length).Trim();
            return int.Parse(digits);
        }

        private static bool RewindOrAdvance(ref int offset, ref int nextAck, ref int confirmed, int imageLength, int latest)
        {
            if (latest < offset)
                return false;
            while (nextAck <= latest)
            {
                confirmed = nextAck;
                if (nextAck >= imageLength)
                {
                    break;
                }
                nextAck += 4096;
                if (nextAck > imageLength) nextAck = imageLength;
            }
            return true;
        }

        // Sends the user exit command so the board drops back to its startup screen.
        public static async Task ShowStartupBratetecScreenAsync(ulong address, CancellationToken cancel)
        {
            if (address == 0)
                address = await FindSc01Address(cancel);
            Sc01BleDevice device = await ConnectReady(address, cancel, 2);
            try
            {
                // The fixed command text is sent without waiting for a reply; 400 ms then pass
                // before the finally block disconnects.
                await device.SendCheckedAsync(Encoding.ASCII.GetBytes("X0*3\n"), 0);
                await Task.Delay(400, cancel);
            }
            finally
            {
                device.Disconnect();
            }
        }

        /// <summary>
        /// A failed scan becomes an exception that lists up to eight advertisers that were seen.
        /// </summary>
        private static async Task<ulong> FindSc01Address(CancellationToken cancel)
        {
            Sc01ScanHit hit = await ScanForSc01Async(cancel);
            if (hit.Address != 0)
                return hit.Address;
            throw new InvalidOperationException("SC01_BRATETEC advertisement was not found. Saw " + hit.Seen);
        }

        // Used for the name and for service ABF0 so a factory SC01_BRATETEC can still be found.
        private static bool AdvertisementIsSc01(BluetoothLEAdvertisement advertisement)
        {
            // A local name starting with SC01_BRATETEC matches without looking at the services.
            if (advertisement.LocalName.StartsWith("SC01_BRATETEC", StringComparison.OrdinalIgnoreCase))
                return true;
            foreach (Guid serviceId in advertisement.ServiceUuids)
            {
                // Guid.ToByteArray stores the first field little-endian, so bytes 0 and 1 are the
                // low 16 bits of that field. That is where a 16-bit Bluetooth UUID sits within the
                // base UUID.
                byte[] b = serviceId.ToByteArray();
                ushort shortForm = (ushort)(b[0] | (b[1] << 8));
                if (shortForm == 0xABF0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Address 0 means no SC01 was chosen. Name is the advertised name, or ABF0 for a match by
        /// service only. Seen lists what the scan noticed, or the word none.
        /// </summary>
        public sealed class Sc01ScanHit
        {
            public ulong Address;
            public string Name = "";
            public string Seen = "";
        }

        public static async Task<Sc01ScanHit> ScanForSc01Async(CancellationToken cancel)
        {
            // The Received handler records seen devices and picks a candidate, while this method
            // polls every 200 ms for up to 20 s and stops as soon as an address is chosen.
            // seenGate guards the list and the choice shared between the handler and this method.
            List<string> seenNames = new List<string>();
            object seenGate = new object();
            // Early exit on the first SC01 advertisement instead of always waiting out
            // the window.
            BluetoothLEAdvertisementWatcher watcher = new BluetoothLEAdvertisementWatcher();
            // Active mode asks devices for scan responses, which can carry the local name.
            watcher.ScanningMode = Windows.Devices.Bluetooth.Advertisement.BluetoothLEScanningMode.Active;
            ulong chosenAddress = 0;
            string chosenName = "";
            watcher.Received += (sender, args) =>
            {
                string name = args.Advertisement.LocalName ?? "";
                bool isNamed = name.StartsWith("SC01_BRATETEC", StringComparison.OrdinalIgnoreCase);
                bool isService = AdvertisementIsSc01(args.Advertisement);
                // Advertisements with neither a name nor the service are ignored and are not even
                // listed.
                if (name.Length == 0 && !isService)
                    return;
                lock (seenGate)
                {
                    string seenName = name.Length > 0 ? name + " " + args.BluetoothAddress.ToString("X12") :
                        args.BluetoothAddress.ToString("X12");
                    // Seen keeps at most eight distinct entries, in the order they first arrived.
                    if (seenNames.Count < 8 && !seenNames.Contains(seenName))
                        seenNames.Add(seenName);
                    if (!isNamed && !isService)
                        return;
                    // Once an SC01_BRATETEC name has been chosen it is never replaced.
                    if (chosenName.StartsWith("SC01_BRATETEC", StringComparison.OrdinalIgnoreCase))
                        return;
                    // A service-only match is taken only when nothing has been chosen yet. A later
                    // SC01_BRATETEC name replaces it.
                    if (chosenAddress != 0 && !isNamed)
                        return;
                    chosenAddress = args.BluetoothAddress;
                    chosenName = name.Length > 0 ? name : "ABF0";
                }
            };
            watcher.Start();
            try
            {
                int waitedMs = 0;
                // Once any address is chosen, the loop ends at the next 200 ms check, so a named
                // device can replace a service-only choice only within that gap.
                while (chosenAddress == 0 && waitedMs < 20000)
                {
                    cancel.ThrowIfCancellationRequested();
                    await Task.Delay(200, cancel);
                    waitedMs += 200;
                }
            }
            finally
            {
                try
                {
                    // Errors from Stop are swallowed so they cannot replace the scan result or a
                    // cancellation in flight.
                    watcher.Stop();
                }
                catch (Exception) { }
            }
            Sc01ScanHit hit = new Sc01ScanHit { Address = chosenAddress, Name = chosenName };
            lock (seenGate)
            {
                hit.Seen = seenNames.Count == 0 ? "none" : string.Join(", ", seenNames.ToArray());
            }
            return hit;
        }

        // Stores five generated test files under fixed names and checks each one's
        // checksum against the SD card, then waits for the BRATETEC screen before the next.
        public static async Task RunSdCardFileTestAsync(Action<string, bool, int, int> progress, CancellationToken cancel)
        {
            // progress takes the text, a flag that is false in every call here, the bytes done and
            // the total. It is called for each chunk as well as for each step.
            progress("BLE scan for SC01", false, 0, 1);
            ulong address = await FindSc01Address(cancel);
            progress("BLE address " + address.ToString("X12"), false, 0, 1);
            Sc01BleDevice device = await ConnectReady(address, cancel);
            progress("BLE connected chunk " + device.WriteChunk, false, 0, 1);
            Link link = new Link(device);
            try
            {
                for (int fileNumber = SdCardTestFirst; fileNumber <= SdCardTestLast; fileNumber++)
                {
                    // Each name carries its number, and MakeSdCardImage writes the name at the
                    // start, so the card files differ in content and checksum.
                    string cardName = "AP_SC01_G3." + fileNumber + ".bin";
                    byte[] image = MakeSdCardImage(cardName, SdCardTestBytes);
                    uint crc = Bratetec407Flash.BratetecLink.Crc32Itu(image);
                    string crcText = crc.ToString("X8");
                    progress(cardName + " SDSTORE " + image.Length + " C" + crcText, false, 0, image.Length);
                    link.Drain();
                    await link.Command("SDSTORE N" + cardName + " S" + image.Length + " C" + crcText,
                        "SDSTORE READY", 40000, cancel);
                    link.Drain();
                    await Task.Delay(200, cancel);

                    int offset = 0;
                    int nextAck = 4096;
                    int confirmed = 0;
                    int sameResend = -1;
                    int resendTries = 0;
                    string okLine = null;
                    bool bratetecSeen = false;
                    if (nextAck > image.Length)
                        nextAck = image.Length;
                    while (confirmed < image.Length)
                    {
                        cancel.ThrowIfCancellationRequested();
                        // One chunk goes out per pass with no pause, and a chunk is not cut at the
                        // window edge, so offset can run past nextAck before the ack wait.
                        if (offset < nextAck)
                        {
                            int take = device.WriteChunk;
                            if (take > image.Length - offset) take = image.Length - offset;
                            byte[] piece = new byte[take];
                            Buffer.BlockCopy(image, offset, piece, 0, take);
                            await device.SendCheckedAsync(piece, 0);
                            offset += take;
                            progress(cardName + " " + offset + "/" + image.Length, false, offset, image.Length);
                            continue;
                        }
                        link.DropOffsetsBelow(confirmed + 1);
                        // This uses the same window protocol as StoreOneCardFileAsync. With 49152
                        // bytes there are twelve windows, and only the twelfth waits with SDSTORE
                        // END.
                        bool finalWindow = offset >= image.Length && nextAck >= image.Length;
                        string ackLine = await link.WaitToken(finalWindow ? "SDSTORE END" : "SDSTORE #", 60000, cancel);
                        if (ackLine.StartsWith("SDSTORE OK", StringComparison.Ordinal))
                        {
                            if (offset < image.Length)
                                continue;
                            okLine = ackLine;
                            confirmed = image.Length;
                            break;
                        }
                        if (ackLine.StartsWith("SDSTORE BRATETEC", StringComparison.Ordinal))
                        {
                            if (offset < image.Length)
                                continue;
                            bratetecSeen = true;
                            confirmed = image.Length;
                            break;
                        }
                        // The ack is parsed directly, without merging other queued offsets.
                        int reported = Link.ParseSdStoreCount(ackLine);
                        // An offset above what was sent is skipped, as is one at or below
                        // confirmed.
                        if (reported > offset)
                            continue;
                        if (reported < nextAck)
                        {
                            if (reported <= confirmed)
                                continue;
                            // Each low offset resends at once. Five reports of the same offset in
                            // a row throw; the first four each start a resend.
                            if (reported == sameResend)
                                resendTries++;
                            else
                            {
                                sameResend = reported;
                                resendTries = 1;
                            }
                            if (resendTries > 4)
                                throw new InvalidOperationException(cardName + " resend stuck at " + reported);
                            progress(cardName + " resend from " + reported, false, reported, image.Length);
                            offset = reported;
                        }
                        else
                        {
                            sameResend = -1;
                            resendTries = 0;
                            // Advances confirmed and nextAck the same way as
                            // StoreOneCardFileAsync, stopping at the file length.
                            while (nextAck <= reported)
                            {
                                confirmed = nextAck;
                                if (nextAck >= image.Length)
                                {
                                    break;
                                }
                                nextAck += 4096;
                                if (nextAck > image.Length) nextAck = image.Length;
                            }
                        }
                    }
                    // OK is awaited whenever it did not close the last window, so its CRC is always
                    // checked.
                    if (okLine == null)
                        okLine = await link.WaitToken("SDSTORE OK", 60000, cancel);
                    if (okLine != null && okLine.IndexOf(crcText, StringComparison.OrdinalIgnoreCase) < 0)
                        throw new InvalidOperationException(cardName + " CRC " + okLine);
                    progress(cardName + " on card, waiting for BRATETEC", false, image.Length, image.Length);
                    // Firmware sends a named BRATETEC beacon as soon as the screen shows, while SDSTORE OK
                    // still waits for card bytes, syncfs, and CRC read-back.
                    if (!bratetecSeen)
                        await link.WaitToken("SDSTORE BRATETEC", 15000, cancel);
                    // Reaching this line means BRATETEC was seen, either in the last window or
                    // within the 15 s wait, which throws on timeout.
                    progress(cardName + " BRATETEC screen, waiting 5 s", false, image.Length, image.Length);
                    // Hold the BRATETEC screen visible before the next test file goes on top
                    await Task.Delay(5000, cancel);
                    progress(cardName + " success", false, image.Length, image.Length);
                }
                progress("All five files succeeded", false, 1, 1);
            }
            finally
            {
                device.Disconnect();
            }
        }

        private static byte[] MakeSdCardImage(string cardName, int size)
        {
            // The image is the ASCII name followed by the low byte of each index. For SD_TEST.bin,
            // which is 11 bytes, byte 11 is 11, byte 255 is 255 and byte 256 is 0. A name longer
            // than size makes BlockCopy throw.
            byte[] image = new byte[size];
            byte[] nameBytes = Encoding.ASCII.GetBytes(cardName);
            Buffer.BlockCopy(nameBytes, 0, image, 0, nameBytes.Length);
            for (int i = nameBytes.Length; i < image.Length; i++)
                image[i] = (byte)(i & 255);
            return image;
        }

        // A connect attempt may fail several times before the board answers, so retry.
        private static async Task<Sc01BleDevice> ConnectReady(ulong address, CancellationToken cancel, int tries = 6)
        {
            // Each try builds a fresh device object. Success needs pairing, write and notify
            // characteristics and a live connection. A failed try waits 3 s, including after the
            // last, and the final exception carries the last reason.
            string lastReason = "no write/notify char";
            for (int tryIndex = 0; tryIndex < tries; tryIndex++)
            {
                cancel.ThrowIfCancellationRequested();
                Sc01BleDevice device = new Sc01BleDevice { Address = address, Name = "BRATETEC" };
                try
                {
                    await device.ConnectAsync();
                    // An unpaired device throws with its connect note, or with NO Pairing when the
                    // note is empty. The catch below rethrows only messages starting with NO
                    // Pairing; other failures are stored in lastReason and tried again.
                    if (!device.Paired)
                    {
                        string pairNote = device.ConnectNote.Length > 0 ? device.ConnectNote : "NO Pairing";
                        device.Disconnect();
                        // Radio up, side answered: bonding will not clear itself on a retry
                        throw new InvalidOperationException(pairNote);
                    }
                    if (device.CanWrite && device.CanNotify && device.Connected)
                        return device;
                    lastReason = device.ConnectNote.Length > 0 ? device.ConnectNote : "no write/notify char";
                    device.Disconnect();
                }
                catch (Exception connectEx)
                {
                    if (connectEx.Message.StartsWith("NO Pairing", StringComparison.Ordinal))
                        throw;
                    lastReason = connectEx.GetType().Name + " " + connectEx.Message;
                    try { device.Disconnect(); } catch (Exception) { }
                }
                await Task.Delay(3000, cancel);
            }
            throw new InvalidOperationException("SC01 BLE did not connect " + lastReason);
        }

        // Text frames are SDSTORE, SDLIST and OTA responses; notifies may split a line
        private sealed class Link
        {
            /// <summary>
            /// _wait, _needle, _pending and _lines are all used under lock(_lines), shared between
            /// the notify callback and the waiting task. _wait and _needle describe the single
            /// outstanding WaitToken. Lines no one is waiting for are queued for later TakeMatch,
            /// offset and failure scans.
            /// </summary>
            private readonly Sc01BleDevice _device;
            private TaskCompletionSource<string> _wait;
            private readonly StringBuilder _pending = new StringBuilder();
            private readonly Queue<string> _lines = new Queue<string>();
            private string _needle = "";
            public Link(Sc01BleDevice device)
            {
                _device = device;
                // The subscription starts here, so anything the device sent before this Link
                // existed is not captured.
                _device.DataReceived += OnData;
            }

            // Clears queued lines and any partial line so a new command starts clean.
            public void Drain()
            {
                lock (_lines)
                {
                    _lines.Clear();
                    _pending.Length = 0;
                }
            }

            // Acks that can only name an already committed point are dropped so stale
            // offsets cannot send the resend loop back to old windows.
            public void DropOffsetsBelow(int minimum)
            {
                // Makes one full rotation of the queue: each line is dequeued once and re-enqueued
                // unless it is a bare offset below minimum, so the kept lines stay in order.
                lock (_lines)
                {
                    int total = _lines.Count;
                    for (int index = 0; index < total; index++)
                    {
                        string line = _lines.Dequeue();
                        int lineOffset;
                        if (TryParseOffset(line, out lineOffset) && lineOffset < minimum)
                            continue;
                        _lines.Enqueue(line);
                    }
                }
            }

            public int TakeLatestOffset(int reported, int ceiling)
            {
                // Example: reported 8192 with ceiling 8192 and queued SDSTORE 4096 and SDSTORE
                // 12288 returns 8192 and removes both queued offsets, including the one above the
                // ceiling. Lines that are not offsets stay queued in order.
                int best = reported <= ceiling ? reported : -1;
                lock (_lines)
                {
                    int total = _lines.Count;
                    for (int index = 0; index < total; index++)
                    {
                        string line = _lines.Dequeue();
                        if (IsSdStoreOffset(line))
                        {
                            int candidate = ParseSdStoreCount(line);
                            if (candidate <= ceiling && candidate > best)
                                best = candidate;
                        }
                        else _lines.Enqueue(line);
                    }
                }
                return best;
            }

            public string TakePendingStoreLine()
            {
                lock (_lines)
                {
                    // Only a line starting with SDSTORE FAIL, case-sensitive, is taken; it is
                    // removed from the queue and returned.
                    for (int total = _lines.Count, index = 0; index < total; index++)
                    {
                        string queued = _lines.Dequeue();
                        if (queued.StartsWith("SDSTORE FAIL", StringComparison.Ordinal))
                            return queued;
                        _lines.Enqueue(queued);
                    }
                }
                return null;
            }

            public async Task<string> Command(string line, string expectToken, int timeoutMs, CancellationToken cancel)
            {
                // A send failure propagates before any wait is set up, so no waiter is left
                // behind.
                await _device.SendCheckedAsync(Encoding.ASCII.GetBytes(line + "\n"), 0);
                return await WaitToken(expectToken, timeoutMs, cancel);
            }

            public async Task<string> WaitToken(string expectToken, int timeoutMs, CancellationToken cancel)
            {
                // The queue is checked, then the waiter is installed and the queue checked again
                // under the lock. A line that arrives between the first check and the install is
                // therefore not lost; after the install, OnData completes the waiter directly.
                string cached = TakeMatch(expectToken);
                if (cached != null)
                    return cached;
                TaskCompletionSource<string> wait = new TaskCompletionSource<string>();
                lock (_lines)
                {
                    _wait = wait;
                    _needle = expectToken;
                    cached = TakeMatch(expectToken);
                }
                if (cached != null)
                {
                    lock (_lines)
                    {
                        _wait = null;
                        _needle = "";
                    }
                    return cached;
                }
                int waitedMs = 0;
                // The timeout is split into 250 ms slices, and for OTA tokens each slice that
                // passes without a reply sends OTAPOLL, with only the first traced. A cancelled
                // token makes each Task.Delay finish at once, so the slices run out quickly and
                // the cancellation is raised after the loop.
                while (waitedMs < timeoutMs)
                {
                    int sliceMs = 250;
                    if (sliceMs > timeoutMs - waitedMs)
                        sliceMs = timeoutMs - waitedMs;
                    Task finished = await Task.WhenAny(wait.Task, Task.Delay(sliceMs, cancel));
                    if (finished == wait.Task)
                    {
                        lock (_lines)
                        {
                            _wait = null;
                            _needle = "";
                        }
                        // Awaiting the finished task returns the line, or rethrows the FAIL
                        // exception set by AcceptLine.
                        return await wait.Task;
                    }
                    waitedMs += sliceMs;
                    if (PollsForLine(expectToken))
                    {
                        try
                        {
                            await _device.SendCheckedAsync(Encoding.ASCII.GetBytes("OTAPOLL\n"), 0);
                            if (waitedMs <= 250) Sc01BleOta.Trace?.Invoke("TX OTAPOLL");
                        }
                        catch (Exception pollEx)
                        {
                            if (waitedMs <= 250) Sc01BleOta.Trace?.Invoke("TX OTAPOLL " + pollEx.GetType().Name + " " + pollEx.Message);
                        }
                    }
                }
                // The waiter is removed before the timeout is raised, so a matching line that
                // arrives later is queued instead.
                lock (_lines)
                {
                    _wait = null;
                    _needle = "";
                }
                cancel.ThrowIfCancellationRequested();
                string seen;
                lock (_lines)
                {
                    seen = string.Join(" | ", _lines.ToArray());
                }
                // The timeout message lists every line still queued, joined with a bar.
                if (seen.Length > 0)
                    throw new TimeoutException("timeout waiting " + expectToken + " saw " + seen);
                throw new TimeoutException("timeout waiting " + expectToken);
            }

            // OTA waits poll the board, except for the lines that answer a reboot or slot query.
            private static bool PollsForLine(string expectToken)
            {
                if (expectToken == "OTA STAYBL") return false;
                if (expectToken == "OTA SLOT AP") return false;
                if (expectToken == "OTA SLOT BL") return false;
                // OTA READY, OTA FLASH and OTA 4096 are polled; DIAG and SDSTORE tokens never are.
                return expectToken.StartsWith("OTA", StringComparison.Ordinal);
            }

            private string TakeMatch(string expectToken)
            {
                lock (_lines)
                {
                    // Scans the queue once in order. The first FAIL line found, whichever command
                    // it belongs to, is removed and thrown, even when a matching line sits behind
                    // it.
                    for (int total = _lines.Count, index = 0; index < total; index++)
                    {
                        string queued = _lines.Dequeue();
                        if (queued.StartsWith("OTA FAIL", StringComparison.OrdinalIgnoreCase))
                            throw new InvalidOperationException(queued);
                        if (queued.StartsWith("SDSTORE FAIL", StringComparison.OrdinalIgnoreCase))
                            throw new InvalidOperationException(queued);
                        if (queued.StartsWith("SDLIST FAIL", StringComparison.OrdinalIgnoreCase))
                            throw new InvalidOperationException(queued);
                        if (TokenMatches(queued, expectToken))
                            return queued;
                        _lines.Enqueue(queued);
                    }
                }
                return null;
            }

            // A notify can end inside a line, so partial text is kept until its newline.
            // Text before the first SDSTORE, OTA or SDLIST marker is dropped.
            private void OnData(byte[] packet)
            {
                // Trace shows each raw packet with carriage returns dropped and newlines written
                // as a backslash-n pair.
                Sc01BleOta.Trace?.Invoke("RX " + Encoding.ASCII.GetString(packet).Replace("\r", "").Replace("\n", "\\n"));
                lock (_lines)
                {
                    _pending.Append(Encoding.ASCII.GetString(packet));
                    // The marker search prefers SDSTORE anywhere in the buffer, then OTA with a
                    // space, then SDLIST. Only text before the marker found is removed, and
                    // nothing is removed when none is present.
                    int start = _pending.ToString().IndexOf("SDSTORE", StringComparison.Ordinal);
                    if (start < 0) start = _pending.ToString().IndexOf("OTA ", StringComparison.Ordinal);
                    if (start < 0) start = _pending.ToString().IndexOf("SDLIST", StringComparison.Ordinal);
                    if (start > 0)
                        _pending.Remove(0, start);
                    // Each complete line is trimmed and passed on, and an unfinished tail stays in
                    // _pending for the next packet. Example: the packets SDSTO and RE 4096 plus a
                    // newline give the single line SDSTORE 4096.
                    int newline = _pending.ToString().IndexOf('\n');
                    while (newline >= 0)
                    {
                        string line = _pending.ToString(0, newline).Trim();
                        _pending.Remove(0, newline + 1);
                        if (line.Length > 0)
                            AcceptLine(line);
                        newline = _pending.ToString().IndexOf('\n');
                    }
                }
            }

            private void AcceptLine(string line)
            {
                // Runs with the lock held, since OnData calls it inside lock(_lines). Lines that
                // do not start with SDSTORE, OTA or SDLIST are dropped.
                if (!line.StartsWith("SDSTORE", StringComparison.Ordinal)
                    && !line.StartsWith("OTA", StringComparison.Ordinal)
                    && !line.StartsWith("SDLIST", StringComparison.Ordinal))
                    return;
                // Board's own line while OTA is not ready yet; it is ignored
                if (line == "OTA WAIT")
                    return;
                // A FAIL line fails the pending wait whatever its token. When no one is waiting,
                // it is queued, where TakeMatch or TakePendingStoreLine will find it.
                if (line.StartsWith("OTA FAIL", StringComparison.OrdinalIgnoreCase))
                {
                    if (_wait != null)
                    {
                        _wait.TrySetException(new InvalidOperationException(line));
                        _wait = null;
                    }
                    else _lines.Enqueue(line);
                }
                else if (line.StartsWith("SDSTORE FAIL", StringComparison.OrdinalIgnoreCase)
                    || line.StartsWith("SDLIST FAIL", StringComparison.OrdinalIgnoreCase))
                {
                    if (_wait != null)
                    {
                        _wait.TrySetException(new InvalidOperationException(line));
                        _wait = null;
                    }
                    else _lines.Enqueue(line);
                }
                else if (_wait != null && TokenMatches(line, _needle))
                {
                    // A line that completes the waiter is not queued; every other accepted line
                    // is.
                    _wait.TrySetResult(line);
                    _wait = null;
                    _needle = "";
                }
                else _lines.Enqueue(line);
            }

            // Store windows end with a bare SDSTORE offset instead of OK. OTA tokens and
            // exact offsets must match the whole line.
            private static bool TokenMatches(string line, string needle)
            {
                // Needle OTA 4096 matches only the exact line, so OTA 40960 does not count.
                if (needle == "SDSTORE #")
                    return IsSdStoreOffset(line);
                if (needle == "SDSTORE END")
                    return IsSdStoreOffset(line) || line.StartsWith("SDSTORE OK", StringComparison.Ordinal)
                        || line.StartsWith("SDSTORE BRATETEC", StringComparison.Ordinal);
                if (needle.StartsWith("OTA ", StringComparison.Ordinal))
                    return line == needle;
                if (IsSdStoreOffset(needle))
                    return line == needle;
                // All other needles, such as DIAG, SDSTORE READY and SDLIST, match anywhere in the
                // line, ignoring case.
                return line.IndexOf(needle, StringComparison.OrdinalIgnoreCase) >= 0;
            }

            public static int ParseSdStoreCount(string line)
            {
                // int.Parse throws FormatException on anything but a plain number after the
                // prefix.
                return int.Parse(line.Substring("SDSTORE ".Length));
            }

            private static bool TryParseOffset(string line, out int reported)
            {
                reported = 0;
                if (!IsSdStoreOffset(line))
                    return false;
                reported = ParseSdStoreCount(line);
                return true;
            }

            private static bool IsSdStoreOffset(string text)
            {
                // Acks are "SDSTORE " followed by the received byte count only; lines
                // with text there must not match.
                if (!text.StartsWith("SDSTORE ", StringComparison.Ordinal))
                    return false;
                // SDSTORE followed by only the space is rejected. SDSTORE 4096 passes, while
                // SDSTORE OK 1A2B does not.
                if (text.Length == "SDSTORE ".Length)
                    return false;
                for (int i = "SDSTORE ".Length; i < text.Length; i++)
                {
                    if (text[i] < '0' || text[i] > '9')
                        return false;
                }
                return true;
            }
        }
    }
}
