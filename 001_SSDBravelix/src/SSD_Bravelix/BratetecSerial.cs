/*
 * Wraps a SerialPort as a line-based text link. Received bytes are cut into lines at LF, each LF
 * is answered with a single 0x06 byte, and each non-empty line is raised through LineReceived.
 * Writes and port reads share _lock, while a whole receive pass also holds _receiveLock. The lock
 * order is therefore _receiveLock before _lock, and never the reverse. Reception runs through the
 * DataReceived handler, which a polling thread also calls on Mono.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace SSD_Bravelix
{
    /// <summary>
    /// Serial link, 115200 8N1 by default. Each received line is acknowledged
    /// with 0x06; incoming 0x06 bytes are dropped and 0x01..0x09 discard the
    /// partial line.
    /// </summary>
    internal sealed class BratetecSerial : IDisposable
    {
        public const byte AsciiAck = 0x06;

        /// <summary>
        /// Open replaces this rate with the caller's.
        /// </summary>
        private const int DefaultBaud = 115200;

        public event Action<string> LineReceived;
        public event Action<string> StatusChanged;
        public event Action<string> LogLine;

        /// <summary>
        /// Every access to _port goes through _lock, so no read, write or property getter runs
        /// while Open or Close is reconfiguring the port.
        /// </summary>
        private readonly SerialPort _port = new SerialPort();
        /// <summary>
        /// Touched only inside _receiveLock. A partial line survives from one receive pass to the
        /// next, but two passes never append to it at once.
        /// </summary>
        private readonly StringBuilder _lineBuffer = new StringBuilder();
        private readonly object _lock = new object();
        // Held for a whole receive pass, so two passes never read or parse at once.
        private readonly object _receiveLock = new object();
        private Thread _poller;
        /// <summary>
        /// Marked volatile so that the polling thread sees the write made by Dispose without taking
        /// a lock.
        /// </summary>
        private volatile bool _disposed;

        public bool IsOpen
        {
            get
            {
                lock (_lock)
                {
                    return _port.IsOpen;
                }
            }
        }

        public string PortName
        {
            get
            {
                lock (_lock)
                {
                    return _port.PortName;
                }
            }
        }

        public int BaudRate
        {
            get
            {
                lock (_lock)
                {
                    return _port.BaudRate;
                }
            }
        }

        public BratetecSerial()
        {
            _port.BaudRate = DefaultBaud;
            _port.DataBits = 8;
            _port.Parity = Parity.None;
            _port.StopBits = StopBits.One;
            _port.Handshake = Handshake.None;
            // A write blocked longer than 500 ms throws TimeoutException to the caller.
            _port.ReadTimeout = 50;
            _port.WriteTimeout = 500;
            _port.DataReceived += Port_DataReceived;
        }

        private void PollPort()
        {
            while (!_disposed)
            {
                // Null event args are acceptable here because the handler never reads them.
                Port_DataReceived(_port, null);
                // The 10 ms sleep limits idle polling. Bytes that arrive in between are read
                // together on the next pass.
                Thread.Sleep(10);
            }
        }

        public static string[] ListPorts()
        {
            return SerialPort.GetPortNames();
        }

        public void Open(string portName, int baudRate)
        {
            lock (_lock)
            {
                if (_port.IsOpen)
                {
                    // Reopening closes the old port first, so Open can also switch ports or baud
                    // rates.
                    _port.Close();
                }
                _port.PortName = portName;
                _port.BaudRate = baudRate;
                // If Open throws, no status or log event is raised.
                _port.Open();
                // Mono never raises DataReceived, so on Mono one background thread polls the port
                // from the first open until Dispose.
                if (_poller == null && Type.GetType("Mono.Runtime") != null)
                {
                    _poller = new Thread(PollPort) { IsBackground = true };
                    _poller.Start();
                }
            }
            // Events are raised after the lock is released, so handlers can call back into this
            // class.
            StatusChanged?.Invoke("Connected " + portName + " @ " + baudRate);
            LogLine?.Invoke("opened " + portName);
        }

        public void Close()
        {
            lock (_lock)
            {
                if (_port.IsOpen)
                {
                    _port.Close();
                }
            }
            // "Disconnected" is reported even when the port was already closed.
            StatusChanged?.Invoke("Disconnected");
            LogLine?.Invoke("closed");
        }

        public void SendLine(string text)
        {
            // For example, "G6 B3" is sent as "G6 B3\n", while "G6 B3\n" goes out unchanged.
            if (!text.EndsWith("\n", StringComparison.Ordinal))
            {
                text += "\n";
            }
            // ASCII encoding turns any non-ASCII char into '?'.
            byte[] data = Encoding.ASCII.GetBytes(text);
            lock (_lock)
            {
                if (!_port.IsOpen)
                {
                    // On a closed port the text is dropped and nothing is logged.
                    return;
                }
                _port.Write(data, 0, data.Length);
            }
            LogLine?.Invoke("TX " + text.TrimEnd('\r', '\n'));
        }

        public void SendByte(byte value)
        {
            lock (_lock)
            {
                if (!_port.IsOpen)
                {
                    return;
                }
                _port.Write(new[] { value }, 0, 1);
            }
            // The byte is logged in decimal, so an ACK shows as "TX byte 6".
            LogLine?.Invoke("TX byte " + value);
        }

        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs eventArgs)
        {
            lock (_receiveLock)
            {
                byte[] buffer;
                // Only the port read is held under _lock. Line parsing runs after it is released,
                // still under _receiveLock.
                lock (_lock)
                {
                    if (!_port.IsOpen)
                    {
                        return;
                    }
                    // All waiting bytes are taken at once, so the read has enough data and does
                    // not wait on ReadTimeout.
                    int count = _port.BytesToRead;
                    if (count <= 0)
                    {
                        return;
                    }
                    buffer = new byte[count];
                    _port.Read(buffer, 0, count);
                }

                foreach (byte b in buffer)
                {
                    // Incoming ACKs are removed before the 1..9 check, so an 0x06 byte never
                    // clears the partial line.
                    if (b == AsciiAck)
                    {
                        continue;
                    }
                    if (b > 0 && b < 10)
                    {
                        _lineBuffer.Clear();
                        continue;
                    }
                    if (b == 13)
                    {
                        continue;
                    }
                    if (b == 10)
                    {
                        string line = _lineBuffer.ToString();
                        _lineBuffer.Clear();
                        // An ACK goes out for every LF, including one that ends an empty line, and
                        // before any handler runs. SendAck takes _lock while _receiveLock is held,
                        // which is the permitted order.
                        SendAck();
                        if (line.Length == 0)
                        {
                            continue;
                        }
                        // A line such as "L12 ..." (L or l, then two digits, at least 4 chars) is
                        // kept out of the RX log but is still raised through LineReceived.
                        bool isBratetecStatusTrace = line.Length >= 4
                                                && (line[0] == 'L' || line[0] == 'l')
                                                && char.IsDigit(line[1])
                                                && char.IsDigit(line[2]);
                        if (!isBratetecStatusTrace)
                        {
                            LogLine?.Invoke("RX " + line);
                        }
                        // Handlers run on the receiving thread with _receiveLock held, so the next
                        // pass waits until they return.
                        LineReceived?.Invoke(line);
                        continue;
                    }
                    // Byte 0 and bytes from 11 up are appended, each as the char of the same
                    // value, so bytes 0x80 and above survive as chars 0x80 to 0xFF.
                    _lineBuffer.Append((char)b);
                }
            }
        }

        private void SendAck()
        {
            lock (_lock)
            {
                if (!_port.IsOpen)
                {
                    return;
                }
                _port.Write(new[] { AsciiAck }, 0, 1);
            }
        }

        /// <summary>
        /// Close runs first so its events still fire. Setting _disposed then ends the polling loop
        /// after its current pass.
        /// </summary>
        public void Dispose()
        {
            Close();
            _disposed = true;
            _port.Dispose();
        }
    }
}
