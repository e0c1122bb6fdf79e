// Stand-in for the Windows Runtime Bluetooth API (not served here). Real WinRT cannot run on this
// machine, so the types in Bluetooth.cs talk to a radio whose only reachable peer is a BLE
// peripheral stand-in on TCP, at the address in the environment variable SC01_BLE_PERIPHERAL
// ("host:port", e.g. 127.0.0.1:47001). Unset, or nothing listening there: no device is in range
// (a watcher starts and never raises Received, FromBluetoothAddressAsync returns null).
//
// Wire protocol: ASCII lines ending in \n. <address> is 12 hex digits (the ulong BluetoothAddress),
// <hex> is binary data as two hex digits per byte, a <uuid> is 8-4-4-4-12 hex or the 4-hex-digit
// short form of the Bluetooth base UUID (abf1 = 0000abf1-0000-1000-8000-00805f9b34fb).
// Names carry no spaces; "-" means no name.
//
// Scanning: while a watcher is started it connects about once a second, sends
//   SCAN
// and reads lines until the peer closes. Each line
//   ADV <address> <local name> [<service uuid>[,<service uuid>...]]
// raises Received twice: AdvertisementType ConnectableUndirected (LocalName and ServiceUuids), then,
// in Active scanning mode, ScanResponse (LocalName only).
//
// Device link: FromBluetoothAddressAsync opens one connection per device object and keeps it open
// until Dispose (the peer then sees the link drop). Requests, each answered by one line, in order:
//   CONNECT <address>          -> OK | NO   (NO: FromBluetoothAddressAsync returns null)
//   PAIR                       -> PAIRED | NO   (sent by PairAsync once a PairingRequested handler called Accept)
//   SERVICES                   -> SERVICES <service uuid> <char uuid>:<props> ... [<service uuid> <char uuid>:<props> ...]
//   CCCD <char uuid> <n>       -> OK | NO   (n: 0 none, 1 notify, 2 indicate)
//   WR <char uuid> <hex>       -> OK | NO   (write with response)
//   MTU                        -> MTU <max PDU size>
// Sent without a reply:
//   W <char uuid> <hex>        (write without response)
// From the peer at any time, between replies:
//   N <char uuid> <hex>        (notification/indication: raises ValueChanged, in order, off the reader thread)
// <props> is the GattCharacteristicProperties sum: 4 WriteWithoutResponse, 8 Write, 16 Notify, 32 Indicate.
// Characteristic uuids are sent back spelled as the peer gave them in SERVICES. A request left
// without a reply for 10 s drops the link. ConnectionStatus turns Connected at the first answered
// request after CONNECT (WinRT connects on first GATT use) and Disconnected when the link closes.
// Pairing is remembered per address for the life of the process, like the Windows bond store.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.Devices.Bluetooth
{
    internal static class Radio
    {
        internal static readonly HashSet<ulong> Bonded = new HashSet<ulong>();

        // Null when no peer is configured or none answers within 2 s.
        internal static async Task<TcpClient> DialAsync()
        {
            string peer = Environment.GetEnvironmentVariable("SC01_BLE_PERIPHERAL");
            int colon = peer == null ? -1 : peer.LastIndexOf(':');
            if (colon <= 0) return null;
            var tcp = new TcpClient();
            try
            {
                Task connect = tcp.ConnectAsync(peer.Substring(0, colon), int.Parse(peer.Substring(colon + 1)));
                if (await Task.WhenAny(connect, Task.Delay(2000)).ConfigureAwait(false) == connect)
                {
                    await connect.ConfigureAwait(false);
                    tcp.NoDelay = true;
                    return tcp;
                }
            }
            catch (Exception) { }
            tcp.Close();
            return null;
        }

        internal static Guid Uuid(string text) => new Guid(text.Length == 4 ? "0000" + text + "-0000-1000-8000-00805f9b34fb" : text);

        internal static string Hex(byte[] data) => BitConverter.ToString(data).Replace("-", "");

        internal static byte[] Bytes(string hex)
        {
            var data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++) data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return data;
        }
    }

    // One TCP connection to the peer. A single reader thread hands replies to the oldest request
    // and queues notifications and the close callback on a chain of thread-pool tasks.
    internal sealed class RadioLink
    {
        private readonly TcpClient _tcp;
        private readonly Action<string, byte[]> _notified;
        private readonly Action _closed;
        private readonly Queue<TaskCompletionSource<string>> _waiting = new Queue<TaskCompletionSource<string>>();
        private Task _events = Task.CompletedTask;

        public bool Closed { get; private set; }

        public RadioLink(TcpClient tcp, Action<string, byte[]> notified, Action closed)
        {
            _tcp = tcp;
            _notified = notified;
            _closed = closed;
            new Thread(Read) { IsBackground = true, Name = "BLE link" }.Start();
        }

        public bool Send(string line)
        {
            lock (_waiting) return Write(line);
        }

        // Null when the link is closed or the peer does not answer within 10 s.
        public async Task<string> RequestAsync(string line)
        {
            var reply = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (_waiting)
            {
                if (!Write(line)) return null;
                _waiting.Enqueue(reply);
            }
            if (await Task.WhenAny(reply.Task, Task.Delay(10000)).ConfigureAwait(false) != reply.Task) Close();
            return await reply.Task.ConfigureAwait(false);
        }

        public void Close()
        {
            lock (_waiting)
            {
                if (Closed) return;
                Closed = true;
                foreach (TaskCompletionSource<string> waiting in _waiting) waiting.TrySetResult(null);
                _waiting.Clear();
            }
            try { _tcp.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { }
            _tcp.Close();
            Post(_closed);
        }

        private bool Write(string line)
        {
            if (Closed) return false;
            try
            {
                byte[] bytes = Encoding.ASCII.GetBytes(line + "\n");
                _tcp.GetStream().Write(bytes, 0, bytes.Length);
                return true;
            }
            catch (Exception) { return false; }
        }

        private void Read()
        {
            try
            {
                var reader = new System.IO.StreamReader(_tcp.GetStream(), Encoding.ASCII);
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    string[] part = line.Split(' ');
                    if (part[0] == "N" && part.Length > 1)
                        Post(() => _notified(part[1], Radio.Bytes(part.Length > 2 ? part[2] : "")));
                    else
                        lock (_waiting) if (_waiting.Count > 0) _waiting.Dequeue().TrySetResult(line);
                }
            }
            catch (Exception) { }
            Close();
        }

        private void Post(Action action)
        {
            lock (_waiting) _events = _events.ContinueWith(_ => { try { action(); } catch (Exception) { } }, TaskScheduler.Default);
        }
    }
}
