/*
 * Finds Bluetooth LE peripherals and talks to each through one write and one notify GATT
 * characteristic. Sc01BleScanner runs an active advertisement watcher and keeps one Sc01BleDevice
 * per radio address, raising DeviceFound for each named scan response. A caller then runs
 * ConnectAsync on a device. It opens the link, tries pairing if Windows does not already report
 * it, picks the write and notify characteristics and sizes write chunks from the session PDU. It
 * leaves a ConnectNote naming the first failed check. After that, SendCheckedAsync or SendAsync
 * write bytes, notifications arrive through DataReceived, and Disconnect releases the link.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Storage.Streams;

namespace SSD_Bravelix
{
    internal sealed partial class Sc01BleScanner : IDisposable
    {
        /// <summary>
        /// Null when the watcher could not be created or after Dispose; Start and Stop then do
        /// nothing.
        /// </summary>
        private BluetoothLEAdvertisementWatcher _watcher;
        /// <summary>
        /// Keyed by Bluetooth address, so repeated advertisements from one radio reuse the same
        /// Sc01BleDevice object and any connection state it holds.
        /// </summary>
        private readonly ConcurrentDictionary<ulong, Sc01BleDevice> _devices;

        /// <summary>
        /// Raised for every accepted scan response, not only the first from an address, so handlers
        /// may see the same device many times.
        /// </summary>
        public event Action<Sc01BleDevice> DeviceFound;

        public Sc01BleScanner()
        {
            _devices = new ConcurrentDictionary<ulong, Sc01BleDevice>();
            try
            {
                // Active scanning makes the radio request scan responses, which are the only
                // advertisements Watcher_Received accepts.
                _watcher = new BluetoothLEAdvertisementWatcher
                {
                    ScanningMode = BluetoothLEScanningMode.Active
                };
                _watcher.Received += Watcher_Received;
            }
            catch (Exception) { _watcher = null; }
        }

        public System.Collections.Generic.IReadOnlyCollection<Sc01BleDevice> Devices
        {
            // Returns a snapshot copy, so callers can enumerate it while the watcher keeps adding
            // devices.
            get { return new System.Collections.Generic.List<Sc01BleDevice>(_devices.Values); }
        }

        public void Start()
        {
            if (_watcher == null) return;
            // Start and Stop swallow any exception, so a caller cannot tell from them whether
            // scanning is running.
            try { _watcher.Start(); } catch (Exception) { }
        }

        public void Stop()
        {
            if (_watcher == null) return;
            try { _watcher.Stop(); } catch (Exception) { }
        }

        /// <summary>
        /// Stops scanning and lets go of the watcher and the listeners. A second call does nothing.
        /// </summary>
        public void Dispose()
        {
            Stop();
            if (_watcher != null) _watcher.Received -= Watcher_Received;
            _watcher = null;
            // Clearing the event drops every subscriber, so none of them is called after disposal.
            DeviceFound = null;
        }

        private void Watcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            // Only scan responses that carry a local name are kept; for example an advertising
            // packet with a name, or a scan response without one, is ignored.
            if (args.Advertisement.LocalName.Length == 0) return;
            if (args.AdvertisementType != BluetoothLEAdvertisementType.ScanResponse) return;

            // The factory runs only for a new address; for a known one the stored device is kept
            // and the next line refreshes its name in case it changed.
            var device = _devices.GetOrAdd(args.BluetoothAddress, address => new Sc01BleDevice
            {
                Address = address,
                Name = args.Advertisement.LocalName
            });
            device.Name = args.Advertisement.LocalName;
            DeviceFound?.Invoke(device);
        }
    }

    /// <summary>
    /// Holds one remote device's link, its chosen write and notify characteristics and its write
    /// chunk size, and reports link changes and incoming notification bytes through events.
    /// </summary>
    internal sealed class Sc01BleDevice
    {
        private BluetoothLEDevice _device;
        private GattCharacteristic _writeCharacteristic;
        private GattCharacteristic _notifyCharacteristic;
        private readonly System.Collections.Generic.List<GattDeviceService> _services = new System.Collections.Generic.List<GattDeviceService>();

        public ulong Address { get; set; }
        public override string ToString() { return Name; }
        public string Name { get; set; } = "";
        /// <summary>
        /// Set by ConnectAsync: empty after a connect where every check passed, otherwise a message
        /// for the user.
        /// </summary>
        public string ConnectNote = "";

        public bool Connected { get; private set; }
        public bool Paired { get; private set; }
        /// <summary>
        /// Bytes per write in SendCheckedAsync; starts at 20 and is set from the GATT session once
        /// a write characteristic is found.
        /// </summary>
        public int WriteChunk { get; private set; } = 20;

        public bool CanWrite { get { return _writeCharacteristic != null; } }
        public bool CanNotify { get { return _notifyCharacteristic != null; } }

        public event Action<Sc01BleDevice> ConnectedChanged;
        public event Action<byte[]> DataReceived;

        public async Task ConnectAsync()
        {
            // Repeat calls while both points are found and the link is connected do nothing.
            // Otherwise the old link and its points are dropped, so the new link's are found.
            if (LinkIsUp()) return;
            Disconnect();
            AppLog.Write("ble-connect begin address=" + Address);
            _device = await BluetoothLEDevice.FromBluetoothAddressAsync(Address);
            // The caller gets an exception here, and the fields stay as Disconnect left them.
            if (_device == null) throw new InvalidOperationException("device disappeared");
            _device.ConnectionStatusChanged += Device_ConnectionStatusChanged;

            // First ask nicely: pairing is what makes the radio wait long enough.
            bool claimedPaired = WindowsSaysPaired(_device);
            string pairResult = "claimed";
            // pairResult ends as "claimed", "timeout", a pairing status name or an exception
            // message, and is used only in the log line.
            if (!claimedPaired) pairResult = await TryPairWithCapAsync(_device);

            // Open the GATT session now, while the pipe is still the camera's only
            // user, so the connection interval it negotiates is one it likes.
            await OpenGattAsync();

            // Pairing sometimes resets the pipe.  Open again; usually nothing to do.
            if (!LinkIsUp()) await OpenGattAsync();
            // Paired is read again after the pairing attempt, while claimedPaired in the log keeps
            // the value from before it.
            Paired = WindowsSaysPaired(_device);
            Connected = _device.ConnectionStatus == BluetoothConnectionStatus.Connected;
            // Raised here as well as from Device_ConnectionStatusChanged, so handlers can be
            // called more than once per connect.
            if (ConnectedChanged != null) ConnectedChanged(this);

            AppLog.Write("ble-connect address=" + Address + " paired=" + claimedPaired
                + " pair=" + pairResult + " link=" + LinkIsUp());

            // Empty means every check passed. Otherwise only the first failing check is reported,
            // in the order below.
            ConnectNote = "";
            // For example a connected link with both points found but no pairing gets only the
            // last message.
            if (_device.ConnectionStatus != BluetoothConnectionStatus.Connected)
                ConnectNote = "the pipe is not up - unplug the camera cable, plug it back in, then press Connect again";
            else if (_writeCharacteristic == null)
                ConnectNote = "the pipe is up but carries no 0xABF1 write point - unplug the cable and try again";
            else if (_notifyCharacteristic == null)
                ConnectNote = "the pipe is up but carries no 0xABF2 notify point - unplug the cable and try again";
            else if (!Paired)
                ConnectNote = "the link is up and answering - but Windows could not pair, so the radio may drop the pipe between samples";
        }

        /// <summary>
        /// Drops the link and forgets both points, so a later ConnectAsync finds them again. Never
        /// throws, and a second call does nothing.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (_notifyCharacteristic != null) _notifyCharacteristic.ValueChanged -= Characteristic_ValueChanged;
                if (_device != null)
                {
                    _device.ConnectionStatusChanged -= Device_ConnectionStatusChanged;
                    _device.Dispose();
                }
            }
            catch (Exception) { }
            // The fields are cleared outside the try, so they are reset even when unsubscribing or
            // disposing throws.
            _writeCharacteristic = null;
            _notifyCharacteristic = null;
            _device = null;
            Connected = false;
        }

        private bool LinkIsUp()
        {
            // All four must hold; ConnectAsync uses this both to skip a repeat connect and to
            // decide on the second OpenGattAsync.
            return _writeCharacteristic != null
                && _notifyCharacteristic != null
                && _device != null
                && _device.ConnectionStatus == BluetoothConnectionStatus.Connected;
        }

        private static bool WindowsSaysPaired(BluetoothLEDevice device)
        {
            // Missing device information or a missing pairing object counts as not paired.
            return device.DeviceInformation != null
                && device.DeviceInformation.Pairing != null
                && device.DeviceInformation.Pairing.IsPaired;
        }

        private static async Task<string> TryPairWithCapAsync(BluetoothLEDevice device)
        {
            // Windows can sit in a pairing request and do nothing about it,
            // so the wait is bounded.
            Task<string> pairTask = TryPairAsync(device);
            // When the 8000 ms delay finishes first, the pairing task is not awaited further and
            // "timeout" is returned.
            Task finished = await Task.WhenAny(pairTask, Task.Delay(8000));
            if (finished != pairTask) return "timeout";
            return await pairTask;
        }

        public async Task SendCheckedAsync(byte[] payload, int gapMs = 0)
        {
            if (_writeCharacteristic == null) throw new InvalidOperationException("BLE write characteristic 0xABF1 is missing");
            // A null or empty payload sends nothing, but the write characteristic is checked first
            // and its absence throws even then.
            if (payload == null || payload.Length == 0) return;

            int chunk = WriteChunk;
            // Chunk is at least 20; for example a 50-byte payload with chunk 20 goes as pieces of
            // 20, 20 and 10, with gapMs waited after the first two but not after the last.
            if (chunk < 20) chunk = 20;

            int sent = 0;
            while (sent < payload.Length)
            {
                int take = Math.Min(chunk, payload.Length - sent);
                byte[] piece = new byte[take];
                Array.Copy(payload, sent, piece, 0, take);

                using (DataWriter writer = new DataWriter())
                {
                    writer.WriteBytes(piece);
                    IBuffer buffer = writer.DetachBuffer();
                    // Each piece is a write without response. The 8000 ms race bounds how long one
                    // piece may hang, and a stall or any status other than Success throws, with
                    // earlier pieces already sent.
                    Task<GattCommunicationStatus> writeTask = _writeCharacteristic.WriteValueAsync(buffer, GattWriteOption.WriteWithoutResponse).AsTask();
                    Task finished = await Task.WhenAny(writeTask, Task.Delay(8000));
                    if (finished != writeTask) throw new InvalidOperationException("BLE write stalled");
                    GattCommunicationStatus status = await writeTask;
                    if (status != GattCommunicationStatus.Success) throw new InvalidOperationException("BLE write failed");
                }

                sent += take;
                if (gapMs > 0 && sent < payload.Length) await Task.Delay(gapMs);
            }
        }

        /// <summary>
        /// Sends the whole payload as one write, ignoring WriteChunk, and neither bounds the wait
        /// nor checks the returned status; a missing write characteristic or empty payload sends
        /// nothing.
        /// </summary>
        public async Task SendAsync(byte[] payload)
        {
            if (_writeCharacteristic == null) return;
            if (payload.Length == 0) return;

            using (DataWriter writer = new DataWriter())
            {
                writer.WriteBytes(payload);
                IBuffer buffer = writer.DetachBuffer();
                await _writeCharacteristic.WriteValueAsync(buffer, GattWriteOption.WriteWithoutResponse);
            }
        }

        /// <summary>
        /// The PDU a GATT write may fill, minus the three bytes ATT keeps for its
        /// own header.
        /// </summary>
        private static async Task<int> BleWriteChunk(BluetoothLEDevice device)
        {
            try
            {
                GattSession session = await GattSession.FromDeviceIdAsync(device.BluetoothDeviceId);
                // For example a MaxPduSize of 247 gives 244 and one of 23 gives 20; results are
                // clamped to 20..244, and any failure opening the session falls back to 20.
                int chunk = session.MaxPduSize - 3;
                if (chunk > 244) chunk = 244;
                if (chunk < 20) chunk = 20;
                return chunk;
            }
            catch (Exception)
            {
                return 20;
            }
        }

        /// <summary>
        /// Matches a 16-bit UUID in two ways: the low two bytes of the Guid's first field, which
        /// ToByteArray puts first in little-endian order, or the four hex digits appearing anywhere
        /// in the Guid's 32-digit text.
        /// </summary>
        private static bool BleUuidIs(Guid guid, ushort ble16)
        {
            byte[] b = guid.ToByteArray();
            // For 0000abf1-0000-1000-8000-00805f9b34fb the bytes start F1 AB, so got is 0xABF1.
            ushort got = (ushort)(b[0] | (b[1] << 8));
            if (got == ble16) return true;
            return guid.ToString("N").ToLowerInvariant().IndexOf(ble16.ToString("x4")) >= 0;
        }

        /// <summary>
        /// The first characteristic matching by UUID or by property wins, except that a 0xABF1 or
        /// 0xABF2 UUID match replaces a property-only match; later matches are ignored. Because
        /// fields are only filled when null or property-matched, a second call just fills what the
        /// first left empty.
        /// </summary>
        private async Task OpenGattAsync()
        {
            GattDeviceServicesResult services = await _device.GetGattServicesAsync();
            foreach (GattDeviceService service in services.Services)
            {
                GattCharacteristicsResult characteristics = await service.GetCharacteristicsAsync();
                foreach (GattCharacteristic characteristic in characteristics.Characteristics)
                {
                    GattCharacteristicProperties p = characteristic.CharacteristicProperties;
                    bool abf1 = BleUuidIs(characteristic.Uuid, 0xABF1);
                    bool abf2 = BleUuidIs(characteristic.Uuid, 0xABF2);
                    bool write = abf1
                              || p.HasFlag(GattCharacteristicProperties.Write)
                              || p.HasFlag(GattCharacteristicProperties.WriteWithoutResponse);
                    bool notify = abf2
                               || p.HasFlag(GattCharacteristicProperties.Notify)
                               || p.HasFlag(GattCharacteristicProperties.Indicate);
                    // A property-only write match is taken when nothing is held and is later
                    // replaced by a characteristic with UUID 0xABF1; once an 0xABF1 one is held it
                    // stays.
                    if (write && (_writeCharacteristic == null || abf1 && !BleUuidIs(_writeCharacteristic.Uuid, 0xABF1))) _writeCharacteristic = characteristic;
                    if (notify && (_notifyCharacteristic == null || abf2 && !BleUuidIs(_notifyCharacteristic.Uuid, 0xABF2)))
                    {
                        // Unhooking the previous notify characteristic keeps DataReceived fed only
                        // by the one now held.
                        if (_notifyCharacteristic != null) _notifyCharacteristic.ValueChanged -= Characteristic_ValueChanged;
                        _notifyCharacteristic = characteristic;
                        characteristic.ValueChanged += Characteristic_ValueChanged;
                        // A failed status when enabling notifications is only logged, and the
                        // characteristic is still kept, so CanNotify and LinkIsUp can be true
                        // without notifications arriving.
                        GattCommunicationStatus notifyStatus = await characteristic.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);
                        if (notifyStatus != GattCommunicationStatus.Success) AppLog.Write("ble-notify-enable status=" + notifyStatus);
                    }
                }
            }

            // The chunk size is refreshed only when a write characteristic is held, including one
            // kept from an earlier pass.
            if (_writeCharacteristic != null)
            {
                WriteChunk = await BleWriteChunk(_device);
                AppLog.Write("ble-mtu chunk=" + WriteChunk);
            }
        }


        private void Device_ConnectionStatusChanged(BluetoothLEDevice sender, object args)
        {
            // Connected follows each status change Windows reports, and ConnectedChanged is raised
            // whatever the new status is.
            Connected = sender.ConnectionStatus == BluetoothConnectionStatus.Connected;
            if (ConnectedChanged != null) ConnectedChanged(this);
        }

        private void Characteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            // Empty notifications are dropped; each non-empty one is copied into a new array
            // before DataReceived is raised.
            if (args.CharacteristicValue.Length == 0) return;
            byte[] data = args.CharacteristicValue.ToArray();
            if (DataReceived != null) DataReceived(data);
        }

        private static async Task<string> TryPairAsync(BluetoothLEDevice device)
        {
            try
            {
                if (device.DeviceInformation == null || device.DeviceInformation.Pairing == null)
                    return "no pairing object";
                // Every pairing request is accepted with no prompt, which fits the ConfirmOnly
                // kind and the None protection level asked for below.
                device.DeviceInformation.Pairing.Custom.PairingRequested += (sender, args) => args.Accept();
                Windows.Devices.Enumeration.DevicePairingResult result = await device.DeviceInformation.Pairing
                    .Custom.PairAsync(Windows.Devices.Enumeration.DevicePairingKinds.ConfirmOnly,
                                      Windows.Devices.Enumeration.DevicePairingProtectionLevel.None);
                // The status name, or the exception message below, becomes the pairResult text in
                // the connect log line.
                return result.Status.ToString();
            }
            catch (Exception ex) { return ex.Message; }
        }
    }
}
