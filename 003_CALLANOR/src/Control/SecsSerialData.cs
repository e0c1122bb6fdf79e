/*
 * Holds the decoded header of one SECS-I block together with a copy of its raw bytes. Parse fills
 * it in place from a buffer laid out as length byte, header, data and two checksum bytes.
 */
using System;
using CALLANOR.Utils;
using Secs4Net;

namespace CALLANOR.Control
{
    public class SecsSerialData
    {
        public int DataLength;
        public byte Id;
        public byte Stream;
        public byte ReceivedWbit;
        public byte Function;

        public byte Block0;
        public byte Block1;

        public byte SystemByte1;
        public byte SystemByte2;
        public byte SystemByte3;
        public byte SystemByte4;


        public int CheckSum;

        public byte[] Data = new byte[300];


        public string ToString()
        {
            return string.Format("S{0}F{1}", Stream, Function);
        }

        public string RawDataInHexToString()
        {
            return Global.RawDataInHexToString(Data, DataLength + 3);
        }

        public bool Parse(byte[] RawData)
        {
            int i = Convert.ToInt32(RawData[0]);

            // At least 11 bytes are needed, the length byte plus the 10-byte header; the 300-byte
            // buffers used by SecsSerialComObject always pass.
            if (RawData.Length < 11)
                return false;

            Parse(RawData, this);

            return true;
        }

        public SecsSerialData Parse(byte[] RawData, SecsSerialData resultData)
        {
            int length = RawData[0];

            // Raw bytes go into resultData.Data while the header fields are set on this instance;
            // the one-argument Parse passes this, so both land on the same object.
            Array.Copy(RawData, resultData.Data, length + 3);
            DataLength = length;

            Id = RawData[2];
            // The top bit of the stream byte is the W-bit: 0x83 gives Stream 3 and ReceivedWbit
            // 128, not 1.
            Stream = (byte)(RawData[3] % 128);
            ReceivedWbit = (byte)(RawData[3] & 128); // Wbit
            Function = RawData[4];

            SystemByte1 = RawData[7];
            SystemByte2 = RawData[8];
            SystemByte3 = RawData[9];
            SystemByte4 = RawData[10];

            CheckSum = RawData[length + 2] + RawData[length + 1] * 256;

            return resultData;
        }

        public SecsMessage ToSecsMessage()
        {
            return this.Data.ToSecsMessage();
        }

        public string ToStringForSystemByte()
        {
            // Joins the four system bytes big-endian: 0, 0, 1, 2 prints as 258.
            return string.Format("{0}", (uint)SystemByte1 << 24 | (uint)SystemByte2 << 16 | (uint)SystemByte3 << 8 | SystemByte4);
        }
    }
}
