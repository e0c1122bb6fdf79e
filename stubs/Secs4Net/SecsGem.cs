// Stand-in for Secs4Net's HSMS link (SecsGem, ISecsGemLogger, ConnectionState): HSMS-SS over TCP as
// CALLANOR's HsmsSecsObject uses it. Select, linktest and separate are answered; data messages are
// decoded to SecsMessage (SECS-II) and handed to the logger and, for primaries, to the handler with
// a reply action; SendAsync waits T3 for a reply. No T5-T8 timers, no deselect, no reject.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Secs4Net
{
    public enum ConnectionState { Connecting, Connected, Selected }

    public interface ISecsGemLogger
    {
        void MessageIn(SecsMessage msg, int systembyte);
        void MessageOut(SecsMessage msg, int systembyte);
        void Info(string msg);
        void Error(string msg, Exception ex = null);
    }

    public sealed class SecsGem : IDisposable
    {
        public int T3 = 45000;
        public ushort DeviceId = 0;
        public ConnectionState State { get; private set; }
        /// <summary>The peer's IP address while connected.</summary>
        public string DeviceAddress { get; private set; } = "";
        public event EventHandler ConnectionChanged;

        readonly IPAddress ip;
        readonly int port;
        readonly bool isActive;
        readonly Action<SecsMessage, Action<SecsMessage>> primaryHandler;
        readonly ISecsGemLogger logger;
        readonly ConcurrentDictionary<int, TaskCompletionSource<SecsMessage>> replies = new ConcurrentDictionary<int, TaskCompletionSource<SecsMessage>>();
        readonly object writeLock = new object();
        TcpListener listener;
        Socket socket;
        int systemByte;
        volatile bool disposed;

        public SecsGem(IPAddress ip, int port, bool isActive, Action<SecsMessage, Action<SecsMessage>> primaryMsgHandler = null, ISecsGemLogger logger = null)
        {
            this.ip = ip; this.port = port; this.isActive = isActive; primaryHandler = primaryMsgHandler; this.logger = logger;
        }

        /// <summary>Passive: listens on ip:port (throws if it cannot), one peer at a time. Active: connects, retrying every 5 s.</summary>
        public void Start()
        {
            if (!isActive) { listener = new TcpListener(ip, port); listener.Start(); }
            new Thread(Run) { IsBackground = true, Name = "HSMS " + ip + ":" + port }.Start();
        }

        void Run()
        {
            while (!disposed)
            {
                try
                {
                    SetState(ConnectionState.Connecting);
                    if (isActive) { socket = new Socket(SocketType.Stream, ProtocolType.Tcp); socket.Connect(ip, port); }
                    else socket = listener.AcceptSocket();
                    DeviceAddress = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
                    SetState(ConnectionState.Connected);
                    if (isActive) SendFrame(Header(1, Interlocked.Increment(ref systemByte)), null);
                    Receive(new NetworkStream(socket));
                }
                catch (Exception ex) // no exception filter: under Mono it keeps the thread abort at exit from ending the thread
                {
                    if (!disposed) logger?.Error("HSMS " + ip + ":" + port + ": " + ex.Message, ex);
                    if (!disposed && isActive) Thread.Sleep(5000);
                }
                finally { socket?.Close(); }
            }
        }

        void SetState(ConnectionState state)
        {
            if (disposed || State == state) return;
            State = state;
            ConnectionChanged?.Invoke(this, EventArgs.Empty);
        }

        void Receive(NetworkStream stream)
        {
            byte[] length = new byte[4];
            while (ReadFull(stream, length))
            {
                byte[] frame = new byte[length[0] << 24 | length[1] << 16 | length[2] << 8 | length[3]];
                if (frame.Length < 10 || !ReadFull(stream, frame)) return;
                int sb = frame[6] << 24 | frame[7] << 16 | frame[8] << 8 | frame[9];
                switch (frame[5])
                {
                    // Data messages are handled in any state, even before select completes,
                    // whereas HSMS rejects them on a link that is not selected.
                    case 0: Data(frame, sb); break;
                    // The select.rsp always carries status 0, even on a link that is already
                    // selected, whereas HSMS answers a repeated select.req with a non-zero status.
                    case 1: SendFrame(Header(2, sb), null); SetState(ConnectionState.Selected); break; // select.req: accepted
                    case 2: SetState(frame[3] == 0 ? ConnectionState.Selected : ConnectionState.Connected); break;
                    case 5: SendFrame(Header(6, sb), null); break; // linktest
                    case 9: return; // separate
                }
            }
        }

        void Data(byte[] frame, int sb)
        {
            int pos = 10;
            Item item = frame.Length > 10 ? Item.Decode(frame, ref pos) : null;
            SecsMessage msg = new SecsMessage((byte)(frame[2] & 0x7F), frame[3], "", (frame[2] & 0x80) != 0, item);
            logger?.MessageIn(msg, sb);
            if (msg.F % 2 == 1) primaryHandler?.Invoke(msg, reply => Send(reply, sb));
            else if (replies.TryRemove(sb, out TaskCompletionSource<SecsMessage> waiting)) waiting.TrySetResult(msg);
        }

        /// <summary>Sends a primary; the task gives its reply (null when none is expected), or fails after T3.</summary>
        public Task<SecsMessage> SendAsync(SecsMessage msg)
        {
            if (State != ConnectionState.Selected) throw new InvalidOperationException("HSMS link not selected.");
            int sb = Interlocked.Increment(ref systemByte);
            TaskCompletionSource<SecsMessage> reply = new TaskCompletionSource<SecsMessage>();
            if (msg.ReplyExpected) replies[sb] = reply; else reply.SetResult(null);
            Send(msg, sb);
            Task.Delay(T3).ContinueWith(_ => { if (replies.TryRemove(sb, out TaskCompletionSource<SecsMessage> late)) late.TrySetException(new TimeoutException("T3 timeout: no reply to " + msg)); });
            return reply.Task;
        }

        void Send(SecsMessage msg, int sb)
        {
            byte[] header = Header(0, sb);
            header[0] = (byte)(DeviceId >> 8); header[1] = (byte)DeviceId;
            header[2] = (byte)(msg.S | (msg.ReplyExpected ? 0x80 : 0)); header[3] = msg.F;
            List<byte> body = new List<byte>();
            msg.SecsItem?.Encode(body);
            SendFrame(header, body.ToArray());
            logger?.MessageOut(msg, sb);
        }

        static byte[] Header(byte sType, int sb)
        {
            return new byte[] { 0xFF, 0xFF, 0, 0, 0, sType, (byte)(sb >> 24), (byte)(sb >> 16), (byte)(sb >> 8), (byte)sb };
        }

        void SendFrame(byte[] header, byte[] body)
        {
            int n = header.Length + (body?.Length ?? 0);
            MemoryStream frame = new MemoryStream();
            frame.Write(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }, 0, 4);
            frame.Write(header, 0, header.Length);
            if (body != null) frame.Write(body, 0, body.Length);
            lock (writeLock) socket.Send(frame.ToArray());
        }

        static bool ReadFull(Stream stream, byte[] buffer)
        {
            for (int got = 0, n; got < buffer.Length; got += n)
                if ((n = stream.Read(buffer, got, buffer.Length - got)) == 0) return false;
            return true;
        }

        /// <summary>Sends separate.req when selected, then closes the link and stops listening.</summary>
        public void Dispose()
        {
            if (disposed) return;
            try { if (State == ConnectionState.Selected) SendFrame(Header(9, Interlocked.Increment(ref systemByte)), null); } catch { }
            disposed = true;
            listener?.Stop();
            socket?.Close();
        }
    }
}
