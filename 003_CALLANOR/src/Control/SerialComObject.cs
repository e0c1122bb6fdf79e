/*
 * Wraps a SerialPort and, on a 1 ms timer, drains every waiting byte into a 4096-byte ring buffer
 * that subclasses read one byte at a time through GetLastChar. The ring is empty when
 * LastCharacterRecieved equals LastCharacterRead; the timer thread advances the first index and
 * the reader advances the second. Open configures the port, opens it and restarts the timer, while
 * ReleaseHandle and Dispose take the port down.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;

namespace CALLANOR.Control
{
    public class SerialComObject : IDisposable
    {
        public SerialPort serialPort;

        public string ReceivedString { get; private set; }

        public bool IsOpen { get { return serialPort.IsOpen; } }

        public const byte EOL = 0x0D;

        public const byte ACK = 0x06;
        public const byte Ping = 0x07;
        public const byte NAK = 0x15;
        public const byte EOT = 0x04;
        public const byte ENQ = 0x05;

        public string Eot = Convert.ToChar(EOT).ToString();
        public string Enq = Convert.ToChar(ENQ).ToString();
        public string Nak = Convert.ToChar(NAK).ToString();
        public string Ack = Convert.ToChar(ACK).ToString();

        /// <summary>
        /// Counts CR and LF bytes received; a CR LF pair adds two.
        /// </summary>
        public int SimpleMessageWaiting = 0;
        private bool IsDisposed = false;

        public byte[] ReceiveRawData = new byte[Utils.Global.MAX_BUFFER_SIZE];
        public int ReceiveRawDataSize = 0;

        public System.Threading.Timer timerRecieveMsg = null;
        public System.Threading.Timer timerProcessMsg = null;

        public delegate void LogDelegate(LOGTYPE type, DIRECTION dir, string log);
        public delegate void DataReceivedDelegate(byte[] data, int dataSize);
        public delegate void SimpleDelegate();

        /// <summary>
        /// Both ring indices wrap with &amp; 4095. Nothing stops the write index from passing the
        /// read index, so 4096 unread bytes make the ring look empty again.
        /// </summary>
        public byte[] Receivebuffer = new byte[0x1000];
        public int LastCharacterRecieved = 0;
        public int LastCharacterRead = 0;
        BackgroundWorker backWorker = new BackgroundWorker();
        readonly object receiveLock = new object();

        public SerialComObject()
        {
            serialPort = CreateClosedPort();

            // Polling starts immediately; while the port is closed each tick returns at once.
            timerRecieveMsg = new System.Threading.Timer(timerRawDataRecieveCallback, null, 0, 1);
        }

        public bool ReceivedCharactersWaiting()
        {
            if (LastCharacterRecieved == LastCharacterRead)
                return false;

            return true;
        }

        /// <summary>
        /// Returns 0 when the ring is empty, which looks the same as a received zero byte, so
        /// callers compare the indices first.
        /// </summary>
        public Byte GetLastChar()
        {
            Byte ch = 0;

            if (LastCharacterRecieved == LastCharacterRead)
                return ch;

            ch = Receivebuffer[LastCharacterRead];
            LastCharacterRead++;
            LastCharacterRead &= 4095;
            return ch;
        }

        public virtual void ProcessReceiveData()
        {

        }

        public void timerRawDataRecieveCallback(object state)
        {
            // A tick that fires while the previous one still reads is skipped; that one reads on
            // until the port is empty.
            if (!Monitor.TryEnter(receiveLock))
                return;
            try
            {
                if (serialPort.IsOpen == false)
                    return;

                while (serialPort.BytesToRead > 0)
                {
                    if (serialPort.BytesToRead == 0)
                        return;

                    Byte ch;
                    // ReadByte is called only while BytesToRead is positive, so the infinite
                    // ReadTimeout never blocks here; any exception ends this tick's draining and
                    // the next tick carries on.
                    ch = (Byte)serialPort.ReadByte();
                    Receivebuffer[LastCharacterRecieved] = ch;
                    LastCharacterRecieved++;
                    LastCharacterRecieved &= 4095;

                    if (ch == EOL)
                        SimpleMessageWaiting++;
                    if (ch == 0x0A)
                        SimpleMessageWaiting++;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(receiveLock);
            }
        }

        /// <summary>
        /// Stops the receive timer; Open starts it again, since a disposed link is opened again.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
            timerRecieveMsg.Change(Timeout.Infinite, Timeout.Infinite);

            if (serialPort.IsOpen)
                serialPort.Close();

            serialPort.Dispose();
        }

        /// <summary>
        /// Closes without disposing, so the same port object can be opened again by Open.
        /// </summary>
        public void Close()
        {
            serialPort.Close();
        }

        public void ReleaseHandle()
        {
            // The field is replaced before the old port is closed, so later users, including the
            // receive timer, see a fresh closed port that needs Open; close and dispose errors are
            // swallowed.
            SerialPort currentPort = serialPort;
            serialPort = CreateClosedPort();
            try
            {
                if (currentPort.IsOpen)
                    currentPort.Close();
            }
            catch (Exception)
            {
            }
            try
            {
                currentPort.Dispose();
            }
            catch (Exception)
            {
            }
        }

        private static SerialPort CreateClosedPort()
        {
            SerialPort serialPort = new SerialPort();
            serialPort.DataBits = 8;
            serialPort.Parity = Parity.None;
            serialPort.StopBits = StopBits.One;
            serialPort.Handshake = Handshake.None;
            serialPort.RtsEnable = false;
            // Ports are set to 8 data bits, no parity, one stop bit and no handshaking; PortName
            // and BaudRate are set only by Open.
            serialPort.ReadTimeout = -1;
            serialPort.WriteTimeout = -1;
            serialPort.WriteBufferSize = 4096;
            serialPort.ReadBufferSize = 4096;
            return serialPort;
        }

        public bool Open(string port, string baud, out string errormsg)
        {
            errormsg = "";
            bool Ret = false;
            try
            {
                // Reopening closes the current port first; a baud string that is not a number
                // makes int.Parse throw, which is reported as a Uart exception.
                if (serialPort.IsOpen)
                {
                    serialPort.Close();
                }
                serialPort.PortName = port;
                serialPort.BaudRate = int.Parse(baud);

                serialPort.Open();

                IsDisposed = false;
                timerRecieveMsg.Change(0, 1);
                Ret = true;

                errormsg = "Connected to Port " + port + " with  Baud speed " + baud + " .";
            }
            catch (UnauthorizedAccessException)
            {
                errormsg = "Error: Port " + port + " is in use";
                Ret = false;
            }
            catch (Exception e)
            {
                errormsg = "Uart exception: " + e.ToString();
                Ret = false;
            }

            return Ret;
        }

        public bool Write(byte[] data)
        {
            // Returns false on a closed port; exceptions from the write itself reach the caller.
            if (serialPort.IsOpen)
            {
                serialPort.Write(data, 0, data.Length);
                return true;
            }
            else
                return false;
        }

        public bool Write(byte bt)
        {
            byte[] bts = new byte[1];

            bts[0] = bt;

            return Write(bts);

        }

        public bool Write(string data)
        {
            if (serialPort.IsOpen)
            {
                serialPort.Write(data);

                // Pending input is dropped after every string write.
                serialPort.DiscardInBuffer();

                return true;
            }
            else
                return false;
        }
    }
}
