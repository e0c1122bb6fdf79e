// Stand-in for the Windows Runtime Bluetooth API (not served here): the Windows.Devices types
// the callers use, over the loopback radio and wire protocol described in Radio.cs.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothConnectionStatus { Disconnected, Connected }

    public sealed class BluetoothDeviceId
    {
        internal readonly BluetoothLEDevice Device;
        internal BluetoothDeviceId(BluetoothLEDevice device) { Device = device; }
    }

    public sealed class BluetoothLEDevice : IDisposable
    {
        internal readonly ulong Address;
        internal readonly RadioLink Link;
        private readonly object _gate = new object();
        private List<GattDeviceService> _services;
        private bool _disposed;

        private BluetoothLEDevice(ulong address, TcpClient tcp)
        {
            Address = address;
            DeviceInformation = new DeviceInformation(this);
            BluetoothDeviceId = new BluetoothDeviceId(this);
            Link = new RadioLink(tcp, Notified, () => SetStatus(BluetoothConnectionStatus.Disconnected));
        }

        public BluetoothConnectionStatus ConnectionStatus { get; private set; }
        public DeviceInformation DeviceInformation { get; }
        public BluetoothDeviceId BluetoothDeviceId { get; }
        public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged;

        /// <summary>
        /// Gives null when the loopback radio cannot be dialled or CONNECT is not answered OK, so
        /// unlike WinRT a device object exists only while a link to it is open.
        /// </summary>
        public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress) => Op.Of(OpenAsync(bluetoothAddress));

        private static async Task<BluetoothLEDevice> OpenAsync(ulong address)
        {
            TcpClient tcp = await Radio.DialAsync().ConfigureAwait(false);
            if (tcp == null) return null;
            var device = new BluetoothLEDevice(address, tcp);
            string reply = await device.Link.RequestAsync("CONNECT " + address.ToString("X12")).ConfigureAwait(false);
            if (reply == "OK") return device;
            device.Dispose();
            return null;
        }

        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesAsync() => Op.Of(ServicesAsync());

        /// <summary>
        /// The first parsed answer is kept for the device's life. A missing reply, or one not
        /// starting with SERVICES, yields an empty list and is retried on the next call, with no
        /// Status such as WinRT's result carries.
        /// </summary>
        private async Task<GattDeviceServicesResult> ServicesAsync()
        {
            if (_services == null)
            {
                string reply = await RequestAsync("SERVICES").ConfigureAwait(false);
                if (reply != null && reply.StartsWith("SERVICES", StringComparison.Ordinal)) _services = ParseServices(reply);
            }
            return new GattDeviceServicesResult { Services = _services ?? new List<GattDeviceService>() };
        }

        /// <summary>
        /// A token without a colon starts a service whose UUID is dropped, so services here have no
        /// Uuid, unlike WinRT. Tokens of the form uuid:properties join the latest service, and
        /// those before any service are ignored, so "SERVICES s1 c1:16 s2 c2:8" gives two services
        /// of one characteristic each.
        /// </summary>
        private List<GattDeviceService> ParseServices(string reply)
        {
            var services = new List<GattDeviceService>();
            foreach (string token in reply.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = token.IndexOf(':');
                if (token == "SERVICES") continue;
                if (colon < 0) services.Add(new GattDeviceService());
                else if (services.Count > 0)
                    services[services.Count - 1].Characteristics.Add(new GattCharacteristic(this, token.Substring(0, colon), int.Parse(token.Substring(colon + 1))));
            }
            return services;
        }

        private void Notified(string uuid, byte[] data)
        {
            Guid id = Radio.Uuid(uuid);
            foreach (GattDeviceService service in _services ?? new List<GattDeviceService>())
                foreach (GattCharacteristic characteristic in service.Characteristics)
                    if (characteristic.Uuid == id) characteristic.Raise(data);
        }

        // Any answer means the device is reachable, which is when WinRT reports it connected.
        internal async Task<string> RequestAsync(string line)
        {
            string reply = await Link.RequestAsync(line).ConfigureAwait(false);
            if (reply != null) SetStatus(BluetoothConnectionStatus.Connected);
            return reply;
        }

        internal async Task<GattCommunicationStatus> StatusAsync(string line)
        {
            string reply = await RequestAsync(line).ConfigureAwait(false);
            if (reply == null) return GattCommunicationStatus.Unreachable;
            return reply == "OK" ? GattCommunicationStatus.Success : GattCommunicationStatus.ProtocolError;
        }

        private void SetStatus(BluetoothConnectionStatus status)
        {
            lock (_gate)
            {
                if (ConnectionStatus == status || (status == BluetoothConnectionStatus.Connected && Link.Closed)) return;
                ConnectionStatus = status;
            }
            if (!_disposed) ConnectionStatusChanged?.Invoke(this, null);
        }

        public void Dispose()
        {
            _disposed = true;
            Link.Close();
        }
    }
}

namespace Windows.Devices.Bluetooth.Advertisement
{
    public enum BluetoothLEScanningMode { Passive, Active }

    public enum BluetoothLEAdvertisementWatcherStatus { Created, Started, Stopping, Stopped, Aborted }

    public enum BluetoothLEAdvertisementType { ConnectableUndirected = 0, ScanResponse = 4 }

    public sealed class BluetoothLEAdvertisement
    {
        public string LocalName { get; internal set; } = "";
        public IList<Guid> ServiceUuids { get; } = new List<Guid>();
    }

    public sealed class BluetoothLEAdvertisementReceivedEventArgs
    {
        public BluetoothLEAdvertisement Advertisement { get; internal set; }
        public BluetoothLEAdvertisementType AdvertisementType { get; internal set; }
        public ulong BluetoothAddress { get; internal set; }
    }

    public sealed class BluetoothLEAdvertisementWatcherStoppedEventArgs { }

    public sealed class BluetoothLEAdvertisementWatcher
    {
        private CancellationTokenSource _stop;

        public BluetoothLEScanningMode ScanningMode { get; set; }
        /// <summary>
        /// Stored but never read; in WinRT it lets the watcher receive extended advertisements.
        /// </summary>
        public bool AllowExtendedAdvertisements { get; set; }
        public BluetoothLEAdvertisementWatcherStatus Status { get; private set; }
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementWatcherStoppedEventArgs> Stopped;

        public void Start()
        {
            if (Status == BluetoothLEAdvertisementWatcherStatus.Started) return;
            Status = BluetoothLEAdvertisementWatcherStatus.Started;
            _stop = new CancellationTokenSource();
            CancellationToken stop = _stop.Token;
            Task.Run(() => ScanAsync(stop));
        }

        /// <summary>
        /// Status goes straight to Stopped, without WinRT's Stopping phase, and Stopped is raised
        /// on a pool thread.
        /// </summary>
        public void Stop()
        {
            if (Status != BluetoothLEAdvertisementWatcherStatus.Started) return;
            _stop.Cancel();
            Status = BluetoothLEAdvertisementWatcherStatus.Stopped;
            Task.Run(() => Stopped?.Invoke(this, new BluetoothLEAdvertisementWatcherStoppedEventArgs()));
        }

        /// <summary>
        /// Dial and read failures are swallowed and the scan is retried after a second, so Status
        /// never becomes Aborted, which WinRT reports when scanning fails.
        /// </summary>
        private async Task ScanAsync(CancellationToken stop)
        {
            while (!stop.IsCancellationRequested)
            {
                using (TcpClient tcp = await Radio.DialAsync().ConfigureAwait(false))
                {
                    try
                    {
                        if (tcp != null)
                        {
                            tcp.ReceiveTimeout = 2000;
                            tcp.GetStream().Write(new[] { (byte)'S', (byte)'C', (byte)'A', (byte)'N', (byte)'\n' }, 0, 5);
                            var reader = new System.IO.StreamReader(tcp.GetStream(), System.Text.Encoding.ASCII);
                            for (string line; (line = reader.ReadLine()) != null && !stop.IsCancellationRequested;)
                                Advertised(line);
                        }
                    }
                    catch (Exception) { }
                }
                try { await Task.Delay(1000, stop).ConfigureAwait(false); } catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// Every ADV line is reported as ConnectableUndirected whatever the device sent. In Active
        /// mode a ScanResponse event carrying only the name follows it.
        /// </summary>
        private void Advertised(string line)
        {
            string[] part = line.Split(' ');
            if (part.Length < 3 || part[0] != "ADV") return;
            ulong address = Convert.ToUInt64(part[1], 16);
            string name = part[2] == "-" ? "" : part[2];
            var advertisement = new BluetoothLEAdvertisement { LocalName = name };
            if (part.Length > 3)
                foreach (string uuid in part[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    advertisement.ServiceUuids.Add(Radio.Uuid(uuid));
            Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs
            {
                Advertisement = advertisement, AdvertisementType = BluetoothLEAdvertisementType.ConnectableUndirected, BluetoothAddress = address
            });
            if (ScanningMode == BluetoothLEScanningMode.Active)
                Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs
                {
                    Advertisement = new BluetoothLEAdvertisement { LocalName = name }, AdvertisementType = BluetoothLEAdvertisementType.ScanResponse, BluetoothAddress = address
                });
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    [Flags]
    public enum GattCharacteristicProperties { None = 0, WriteWithoutResponse = 4, Write = 8, Notify = 16, Indicate = 32 }

    public enum GattCommunicationStatus { Success, Unreachable, ProtocolError }

    public enum GattWriteOption { WriteWithResponse, WriteWithoutResponse }

    public enum GattClientCharacteristicConfigurationDescriptorValue { None, Notify, Indicate }

    public sealed class GattDeviceServicesResult
    {
        public IReadOnlyList<GattDeviceService> Services { get; internal set; }
    }

    public sealed class GattCharacteristicsResult
    {
        public IReadOnlyList<GattCharacteristic> Characteristics { get; internal set; }
    }

    public sealed class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; internal set; }
    }

    public sealed class GattDeviceService : IDisposable
    {
        internal readonly List<GattCharacteristic> Characteristics = new List<GattCharacteristic>();

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsAsync() => Op.Of(Task.FromResult(new GattCharacteristicsResult { Characteristics = Characteristics }));

        /// <summary>
        /// Does nothing here, while WinRT's Dispose closes the service object.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class GattCharacteristic
    {
        private readonly BluetoothLEDevice _device;
        private readonly string _wire;

        internal GattCharacteristic(BluetoothLEDevice device, string uuid, int properties)
        {
            _device = device;
            _wire = uuid;
            Uuid = Radio.Uuid(uuid);
            CharacteristicProperties = (GattCharacteristicProperties)properties;
        }

        public Guid Uuid { get; }
        public GattCharacteristicProperties CharacteristicProperties { get; }
        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        internal void Raise(byte[] data) => ValueChanged?.Invoke(this, new GattValueChangedEventArgs { CharacteristicValue = new ByteBuffer(data) });

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharConfigDescriptorValue)
            => Op.Of(_device.StatusAsync("CCCD " + _wire + " " + (int)clientCharConfigDescriptorValue));

        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value, GattWriteOption writeOption)
        {
            string hex = Radio.Hex(value.ToArray());
            if (writeOption == GattWriteOption.WriteWithResponse) return Op.Of(_device.StatusAsync("WR " + _wire + " " + hex));
            bool sent = _device.Link.Send("W " + _wire + " " + hex);
            return Op.Of(Task.FromResult(sent ? GattCommunicationStatus.Success : GattCommunicationStatus.Unreachable));
        }
    }

    public sealed class GattSession
    {
        public ushort MaxPduSize { get; private set; }

        public static IAsyncOperation<GattSession> FromDeviceIdAsync(BluetoothDeviceId deviceId) => Op.Of(OpenAsync(deviceId.Device));

        // Without an answer the BLE default ATT MTU of 23 stands.
        private static async Task<GattSession> OpenAsync(BluetoothLEDevice device)
        {
            string reply = await device.RequestAsync("MTU").ConfigureAwait(false);
            ushort size;
            if (reply == null || !reply.StartsWith("MTU ", StringComparison.Ordinal) || !ushort.TryParse(reply.Substring(4), out size)) size = 23;
            return new GattSession { MaxPduSize = size };
        }
    }
}

namespace Windows.Devices.Enumeration
{
    [Flags]
    public enum DevicePairingKinds { None = 0, ConfirmOnly = 1 }

    public enum DevicePairingProtectionLevel { Default, None }

    public enum DevicePairingResultStatus { Paired, AlreadyPaired, RejectedByHandler, Failed }

    public sealed class DevicePairingResult
    {
        public DevicePairingResultStatus Status { get; internal set; }
    }

    public sealed class DevicePairingRequestedEventArgs
    {
        internal bool Accepted;
        public void Accept() { Accepted = true; }
    }

    public sealed class DeviceInformation
    {
        internal DeviceInformation(BluetoothLEDevice device) { Pairing = new DeviceInformationPairing(device); }
        public DeviceInformationPairing Pairing { get; }
    }

    public sealed class DeviceInformationPairing
    {
        private readonly BluetoothLEDevice _device;

        internal DeviceInformationPairing(BluetoothLEDevice device)
        {
            _device = device;
            Custom = new DeviceInformationCustomPairing(device);
        }

        public bool IsPaired { get { lock (Radio.Bonded) return Radio.Bonded.Contains(_device.Address); } }
        public DeviceInformationCustomPairing Custom { get; }
    }

    public sealed class DeviceInformationCustomPairing
    {
        private readonly BluetoothLEDevice _device;

        internal DeviceInformationCustomPairing(BluetoothLEDevice device) { _device = device; }

        public event TypedEventHandler<DeviceInformationCustomPairing, DevicePairingRequestedEventArgs> PairingRequested;

        /// <summary>
        /// Both arguments are ignored here.
        /// </summary>
        public IAsyncOperation<DevicePairingResult> PairAsync(DevicePairingKinds pairingKindsSupported, DevicePairingProtectionLevel minProtectionLevel) => Op.Of(PairCoreAsync());

        private async Task<DevicePairingResult> PairCoreAsync()
        {
            lock (Radio.Bonded)
                if (Radio.Bonded.Contains(_device.Address)) return new DevicePairingResult { Status = DevicePairingResultStatus.AlreadyPaired };
            var request = new DevicePairingRequestedEventArgs();
            // The handler runs on a pool thread and must call Accept before it returns, since
            // these event args have no GetDeferral as WinRT's do.
            await Task.Run(() => PairingRequested?.Invoke(this, request)).ConfigureAwait(false);
            if (!request.Accepted) return new DevicePairingResult { Status = DevicePairingResultStatus.RejectedByHandler };
            if (await _device.RequestAsync("PAIR").ConfigureAwait(false) != "PAIRED") return new DevicePairingResult { Status = DevicePairingResultStatus.Failed };
            lock (Radio.Bonded) Radio.Bonded.Add(_device.Address);
            return new DevicePairingResult { Status = DevicePairingResultStatus.Paired };
        }
    }
}
