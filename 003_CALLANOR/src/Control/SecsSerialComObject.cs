/*
 * Runs the SECS-I block handshake over the serial link inherited from SerialComObject. A 50 ms
 * timer drives SecsProcessor, which hands a completed received message to ProcessReceivedMessage,
 * counts down the two block timers, then runs one step of the state held in secs1_flag. Receiving
 * goes: ENQ answered with EOT, length byte, body and two checksum bytes, then ACK or NAK. Sending
 * goes: ENQ, wait for EOT, write the block, wait for ACK, restarting from ENQ on a timeout or any
 * other reply. Bytes come from the base class's receive ring, which is filled on a separate timer
 * thread.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace CALLANOR.Control
{
    public class SecsSerialComObject : SerialComObject
    {
        public SimpleDelegate ProcessReceivedMessage;
        public LogDelegate AppendLog;
        public bool ReceivedSecsMessageUpdateReadyFlag { get; set; }
        public bool SentSecsMessageUpdateReadyFlag { get; set; }
        /// <summary>
        /// Holds one received block: the length byte, that many header and data bytes, then the two
        /// checksum bytes; a length of 255 needs 258 bytes.
        /// </summary>
        public byte[] secs1receivebuffer = new byte[300];
        public byte[] secs_transmit_buffer = new byte[300];
        public int SecsRetrys { get; set; } = 3;
        public int secs1_flag = 0;
        public int receivedWbit = 0;
        public byte eot = EOT;
        public byte ack = ACK;
        public byte nak = NAK;
        public byte enq = ENQ;
        /// <summary>
        /// Block timers count 50 ms ticks down to zero in SecsProcessor; only secstimer1 and
        /// secstimer2 are decremented there.
        /// </summary>
        public int secstimer1 = 15;
        public int secstimer2 = 15;
        public int secstimer3 = 15;
        public int secstimer5 = 10;
        public int secstimer6 = 20;
        public int secstimer7 = 20;
        public int secstimer1default = 50;
        public int secstimer2default = 50;
        public int secs1bytesleft = 0;
        public int secsRecieveQuePointer1 = 0;
        public int secsRecieveQuePointer2 = 0;
        /// <summary>
        /// Eight slots of 1000 bytes; the first byte of each slot is the number of following bytes
        /// to copy into secs1receivebuffer.
        /// </summary>
        public byte[] secsRecieveQue = new byte[8000];
        public int secs1receivepointer = 0;
        public int checksumfailed = 0;
        public int secs1charactersreceived = 0;
        public int CHECKSUMreceiveD = 0;
        public bool SecsRcvGuiDirty = true;
        public bool SecsSendGuiDirty = true;
        public bool SecsGuiDirty = true;
        public int CHECKSUMCALCULATED = 0;
        public int secsmessagelength = 0;
        public int checksum_passed = 0;
        /// <summary>
        /// Retries still allowed for the current send; each timeout or non-ACK reply spends one and
        /// restarts at ENQ.
        /// </summary>
        public int numberofretriesleft = 0;
        public int defaultnumberofretriesleft = 5;
        public int secssendfail = 0;
        public int secssendpass = 0;
        public short systembytes = 0;
        public short systembyte34 = 0;
        public int receiveid = 0;
        public int my_device_id = 1;
        public SecsSerialData LastMessageReceived = new SecsSerialData();
        public SecsSerialData LastMessageSent = new SecsSerialData();
        public int lastrcvd_length = 0;
        public int lastrcvd_stream = 0;
        public int lastrcvd_function = 0;
        public int lastrcvd_id = 0;
        public byte lastrcvd_systembyte1 = 0;
        public byte lastrcvd_systembyte2 = 0;
        public byte lastrcvd_systembyte3 = 0;
        public byte lastrcvd_systembyte4 = 0;
        public int lastrcvd_checksum = 0;
        public int tempsystemRcv = 0;
        public int tempsystemXmt = 0;
        public int lastsent_length = 0;
        public int lastsent_stream = 0;
        public int lastsent_function = 0;
        public int lastsent_id = 0;
        public byte lastsent_systembyte1 = 0;
        public byte lastsent_systembyte2 = 0;
        public byte lastsent_systembyte3 = 0;
        public byte lastsent_systembyte4 = 0;
        public int lastsent_checksum = 0;
        public bool SecsMessageWaiting = false;
        public bool SendS1F1Flag = false;
        public int lastPacketCounter = 0;
        public int packetcounter = 0;
        public int SecsMessagewaitingTosend = 0;
        /// <summary>
        /// Eight outgoing slots of 1000 bytes, written by send_secs_message and drained by
        /// TestForSecsMessageReadyToSend.
        /// </summary>
        public byte[,] SecsSendQue = new byte[8, 1000];
        public int SecsSendQuePointer1 = 0;
        public int SecsSendQuePointer2 = 0;
        public byte[] EventData = new byte[512];
        public int rBit;
        public int deviceId;
        public int wBit;
        public int stream;
        public int function;
        public int eBit;
        public int blockNumber;
        public string transitString1;
        public string transitString2;
        public long systemBytes;

        public System.Threading.Timer timerProcessSecsMessage = null;
        /// <summary>
        /// Keeps SecsProcessor from running on two timer threads at once. It is separate from the
        /// base class's receive lock, so the receive ring keeps filling while processing runs.
        /// </summary>
        readonly object processorLock = new object();

        public void reportEvent(string EventMessage)
        {
            AppendLog?.Invoke(LOGTYPE.INFO, DIRECTION.NONE, EventMessage);
        }

        public void reportError(string Errorcode)
        {
            AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, Errorcode);
        }

        public SecsSerialComObject()
        {
            // A due time of 0 starts ticking during construction, before callers assign
            // ProcessReceivedMessage or AppendLog; both are invoked through ?. so a null delegate
            // is skipped.
            timerProcessSecsMessage = new System.Threading.Timer(timerMessageProcessorCallback, null, 0, 50);
        }

        public void timerMessageProcessorCallback(object state)
        {
            // A tick that fires while the previous one still runs is skipped.
            if (!Monitor.TryEnter(processorLock))
                return;
            try
            {
                SecsProcessor();
            }
            finally
            {
                Monitor.Exit(processorLock);
            }
        }

        public void SecsProcessor()
        {
            // A message flagged by have_secs_message is handed on at the start of the next tick,
            // and the flag is cleared only after the handler returns.
            if (SecsMessageWaiting == true)
            {
                ProcessReceivedMessage?.Invoke();

                SecsMessageWaiting = false;
            }

            if (secstimer1 > 0) secstimer1--;
            if (secstimer2 > 0) secstimer2--;

            // One state step runs per tick, so each handshake stage takes at least one 50 ms tick;
            // an unknown value resets to idle.
            switch(secs1_flag)
            {
                case (int)SecsProcessorStates.SECS_STATEIDLE:
                    secs1_idle();
                    break;
                case (int)SecsProcessorStates.WAITING_FOR_LENGTH:
                    waiting_for_length();
                    break;
                case (int)SecsProcessorStates.READ_ME__A_CHARACTER:
                    read_me_a_character();
                    break;
                case (int)SecsProcessorStates.HAVE_SECS_MESSAGE:
                    have_secs_message();
                    break;
                case (int)SecsProcessorStates.INITIATE_BLOCK_TRANSMIT:
                    initiate_block_transmit();
                    break;
                case (int)SecsProcessorStates.WAITING_FOR_EOT:
                    waiting_for_eot();
                    break;
                case (int)SecsProcessorStates.WAITING_FOR_ACK:
                    waiting_for_ack();
                    break;
                default:
                    secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;
                    break;
            }
        }

        void secs1_idle()
        {
            // Consumes one byte per tick and ignores every byte other than ENQ, so stray
            // characters are dropped here.
            if (LastCharacterRecieved == LastCharacterRead) 
            {
                return;
            }

            byte cc = GetLastChar();

            if (cc == ENQ)
            {
                sendToSecsSerialPort(Eot);
                secs1_flag = (int)SecsProcessorStates.WAITING_FOR_LENGTH;
                // Each unit of the reload value becomes 20 ticks of 50 ms, one second; a value of
                // 2 gives 40 ticks for the length byte to arrive.
                secstimer2 = MainForm.main.settings.Secs1Timer2_ReLoadValue * 20;
            }
        }

        void waiting_for_length()
        {
            if (secstimer2 == 0)
            {
                secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;
                sendToSecsSerialPort(Nak);
                reportError("Waiting for Length byte TimeOut");
                return;
            }

            if (LastCharacterRecieved == LastCharacterRead) 
            {
                return;
            }

            byte cc = GetLastChar();

            // The length byte counts header plus data only; with length 10 the bytes still to read
            // are 10 plus the checksum pair, stored from index 1.
            secs1receivebuffer[0] = cc;
            secs1bytesleft = cc;
            secs1bytesleft += 2;            // add 2 for checksum bytes
            secs1receivepointer = 1;
            // secstimer1 is loaded once here, not per character, so it limits the time for the
            // whole rest of the block.
            secstimer1 = MainForm.main.settings.Secs1Timer1_ReLoadValue * 20;
            secs1charactersreceived = 1;
            secs1_flag = (int)SecsProcessorStates.READ_ME__A_CHARACTER;
        }

        void read_me_a_character()
        {
            if (secstimer1 == 0)
            {
                secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;
                sendToSecsSerialPort(Nak);
                reportError("TimeOut waiting for characters in message");

                return;
            }

            // Reads as many bytes as the ring holds; when the ring runs dry the method returns and
            // resumes on the next tick with its counters kept.
            while (secs1bytesleft != 0)
            {
                if (LastCharacterRecieved == LastCharacterRead) 
                {
                    return;
                }

                byte cc = GetLastChar();
                secs1receivebuffer[secs1receivepointer] = cc;
                secs1receivepointer++;
                secs1charactersreceived++;
                secs1bytesleft--;
            }

            if (checksumreceivecheck() == false)
            {
                checksumfailed++;
                secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;
                sendToSecsSerialPort(Nak);
                reportError("Rcv Cksum Err");
            }
            else
            {
                secs1_flag = (int)SecsProcessorStates.HAVE_SECS_MESSAGE;
                checksum_passed++;
                sendToSecsSerialPort(Ack);
            }
        }

        void have_secs_message()
        {
            // The state returns to idle first, so every exit leaves the receiver ready. Blocks
            // shorter than the 10-byte header were already ACKed but are dropped here.
            secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;

            if (secs1receivebuffer[0] < 10) return;
            // Length + 3 covers the length byte and both checksum bytes; with length 10 that is 13
            // bytes.
            Array.Copy(secs1receivebuffer, ReceiveRawData, secs1receivebuffer[0] + 3);

            if (LastMessageReceived.Parse(secs1receivebuffer))
                SecsMessageWaiting = true;

            SecsRcvGuiDirty = true;
        }

        void initiate_block_transmit()
        {
            sendToSecsSerialPort(Enq);
            // This load of secstimer2 covers both the wait for EOT and the later wait for ACK,
            // since it is not reloaded when the block is written.
            secstimer2 = MainForm.main.settings.Secs1Timer2_ReLoadValue * 20;
            secs1_flag = (int)SecsProcessorStates.WAITING_FOR_EOT;
        }

        void waiting_for_eot()
        {
            if (secstimer2 == 0)
            {
                // With a reload value of 3 the block is offered up to four times (the first ENQ
                // plus three retries) before secssendfail is counted.
                if (numberofretriesleft < 1)
                {
                    secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;
                    secssendfail++;
                    AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "SECSII Send TIMEOUT");
                }
                else
                {
                    numberofretriesleft--;
                    secs1_flag = (int)SecsProcessorStates.INITIATE_BLOCK_TRANSMIT;
                }

                return;
            }

            if (LastCharacterRecieved == LastCharacterRead) return;

            // Any byte other than EOT, including an ENQ from the other side, is consumed and
            // ignored while secstimer2 keeps running.
            byte  cc = GetLastChar();

            if (cc != EOT)
            {
                return;
            }

            // Writes the length byte, header, data and both checksum bytes exactly as stored; no
            // checksum is computed on the send side.
            int length = secs_transmit_buffer[0];
            length += 3;
            
            if (serialPort == null)
                return;

            if (serialPort.IsOpen == false)
                return;
            try
            {
                serialPort.Write(secs_transmit_buffer, 0, length);
            }
            catch (Exception)
            {
            }

            // The state moves to WAITING_FOR_ACK even when the write threw, so the ACK timeout
            // then drives a retry.
            secs1_flag = (int)SecsProcessorStates.WAITING_FOR_ACK;
        }

        void waiting_for_ack()
        {
            if (secstimer2 == 0)
            {
                if (numberofretriesleft < 1)
                {
                    secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;
                    secssendfail++;
                    SecsSendGuiDirty = true;
                }
                else
                {
                    numberofretriesleft--;
                    secs1_flag = (int)SecsProcessorStates.INITIATE_BLOCK_TRANSMIT;
                }

                return;
            }

            if (LastCharacterRecieved == LastCharacterRead)
                return;

            byte cc = GetLastChar();

            // Any reply other than ACK, such as NAK, counts as a failed attempt just like a
            // timeout.
            if(cc == ACK)
            {
                secssendpass++;
                SecsSendGuiDirty = true;
                secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;
            }

            else if(numberofretriesleft < 1)
            {
                secs1_flag = (int)SecsProcessorStates.SECS_STATEIDLE;
                secssendfail++;
                AppendLog?.Invoke(LOGTYPE.ERROR, DIRECTION.NONE, "SECSII Send TimeOut");
            }
            else
            {
                numberofretriesleft--;
                secs1_flag = (int)SecsProcessorStates.INITIATE_BLOCK_TRANSMIT;
            }
        }

    /// <summary>
    /// Sums bytes 1..length as plain ints and compares the total with the big-endian pair that
    /// follows. With length 10 the sum covers bytes 1 to 10 and the checksum is byte 11 * 256 +
    /// byte 12. The largest sum, 255 * 255 = 65025, fits in 16 bits.
    /// </summary>
    bool  checksumreceivecheck()
    {
        int length = secs1receivebuffer[0];
        secsmessagelength = length;

        int sum = 0;

        for (int i = 1; i < (length + 1); i++)
        {
            sum += secs1receivebuffer[i];
        }

        int k;
        k = secs1receivebuffer[length + 2];
        k += (secs1receivebuffer[length+1] * 256);
        CHECKSUMreceiveD = k;
        CHECKSUMCALCULATED = sum;

        // The update flag is raised whether or not the checksum matched.
        ReceivedSecsMessageUpdateReadyFlag = true;
        return (sum == k);
     }

        void parse_send_message()
    {
        if (LastMessageSent.Parse(secs_transmit_buffer) == false)
            return;

        SentSecsMessageUpdateReadyFlag = true;
    }

    /// <summary>
    /// Bypasses the send queue: the block is copied straight into secs_transmit_buffer and the
    /// handshake restarts from ENQ whatever state the processor is in, cutting off any send or
    /// receive in progress. Data longer than 300 bytes makes Array.Copy throw.
    /// </summary>
    public void SendSecsMessage(byte[] data)
    {
            if (serialPort.IsOpen == false)
                return;

            Array.Copy(data, secs_transmit_buffer, data.Length);
            LastMessageSent.Parse(secs_transmit_buffer);

            SecsSendGuiDirty = true;
            numberofretriesleft = MainForm.main.settings.SecsRetrys_ReloadValue;
            secs1_flag = (int)SecsProcessorStates.INITIATE_BLOCK_TRANSMIT;
            MainForm.main.AddSentMessageToUserViewLog();
    }

    /// <summary>
    /// Writes straight to the port rather than through Write(string), so input waiting in the port
    /// buffer is not discarded; a missing or closed port and any write exception are ignored.
    /// </summary>
    public void sendToSecsSerialPort(string s)
    {
        if (serialPort == null)
            return;

        if (serialPort.IsOpen == false)
            return;
        try
        {
            serialPort.Write(s);
        }
        catch (Exception)
        {
        }
    }

        /// <summary>
        /// Only queues the message; the result is false when it was not queued.
        /// </summary>
        public bool send_secs_message(byte[] message)
        {
            return send_secs_message(message, 0);
        }

        /// <summary>
        /// Slot layout: [0] the block's length byte (the block is 3 bytes longer), [1] stype,
        /// [2..] message bytes. Eight slots, and the write index wraps with &amp; 7; one slot stays
        /// free, so a full queue (7 waiting) refuses the message rather than looking empty.
        /// </summary>
        public bool send_secs_message(byte[] message, byte stype)
        {
            if (message.Length < 1)
                return false;

            if (((SecsSendQuePointer1 + 1) & 7) == SecsSendQuePointer2)
                return false;

            SecsSendQue[SecsSendQuePointer1, 0] = message[0];
            SecsSendQue[SecsSendQuePointer1, 1] = stype;

            // Copies the whole message from slot index 2, so its own length byte appears again
            // there; a message longer than 998 bytes overruns the 1000-byte slot and throws.
            int i = 0;
            while (i < message.Length)
            {
                SecsSendQue[SecsSendQuePointer1, i + 2] = message[i];
                i++;
            }
            SecsSendQuePointer1++;
            SecsSendQuePointer1 &= 7;
            return true;
        }

        /// <summary>
        /// Moves one queued block into secs1receivebuffer and parses it through have_secs_message,
        /// which also sets the state to idle; it waits while an earlier message is still
        /// undelivered.
        /// </summary>
        public void TestForIncomingMessages()
        {
            if (secsRecieveQuePointer1 == secsRecieveQuePointer2) return;

            if (SecsMessageWaiting == true)
            return;

            // With read slot 2, the copy starts at offset 2001 and takes the byte count stored at
            // offset 2000.
            Array.Copy(secsRecieveQue, (secsRecieveQuePointer2 * 1000) + 1, secs1receivebuffer, 0, secsRecieveQue[(secsRecieveQuePointer2 * 1000)]);

            secsRecieveQuePointer2++;
            secsRecieveQuePointer2 &= 7;

            have_secs_message();
        }

        public void TestForSecsMessageReadyToSend()
        {
            // The next queued send starts only when secs1_flag is zero or below and the queue is
            // not empty.
            if (secs1_flag > 0)
                return;

            if (SecsSendQuePointer1 == SecsSendQuePointer2)
                return;

            int length;

            // Slot byte 0 is the block's length byte; with 10 the copy takes 13 bytes from slot
            // offset 2 onward.
            length = SecsSendQue[SecsSendQuePointer2, 0] + 3;

            byte[] buffer = new byte[length];

            // A block is at most 258 bytes, so it always fits the transmit buffer; the slot is
            // consumed either way.
            if ((length > 0) && (length <= secs_transmit_buffer.Length))
            {
                for (int i = 0; i < length; i++)
                {
                    buffer[i] = SecsSendQue[SecsSendQuePointer2, i + 2];
                }
            }
            SecsSendQuePointer2++;
            SecsSendQuePointer2 &= 7;

            Array.Copy(buffer, secs_transmit_buffer, buffer.Length);
            parse_send_message();

            // Loads the retry count and the block timer, then leaves the handshake to the
            // following processor ticks.
            numberofretriesleft = MainForm.main.settings.SecsRetrys_ReloadValue;
            secs1_flag = (int)SecsProcessorStates.INITIATE_BLOCK_TRANSMIT;
            secstimer1 = MainForm.main.settings.Secs1Timer1_ReLoadValue * 20;
        }
    }
}
