// Stand-in for the Secs4Net library (not served by the package registry here): only the members
// CALLANOR calls, in the early argument order it uses (name before replyExpected), plus the item
// shape its SML and SECS-I block conversions (CALLANOR's SecsMessageExtenstion) read and build,
// and the SECS-II item coding the HSMS link (SecsGem.cs) puts on the wire.
using System;
using System.Collections.Generic;

namespace Secs4Net
{
    /// <summary>SECS-II format codes (the upper six bits of an item's format byte).</summary>
    public enum SecsFormat
    {
        List = 0x00, Binary = 0x08, Boolean = 0x09, ASCII = 0x10,
        I8 = 0x18, I1 = 0x19, I2 = 0x1A, I4 = 0x1C, F8 = 0x20, F4 = 0x24,
        U8 = 0x28, U1 = 0x29, U2 = 0x2A, U4 = 0x2C
    }

    public sealed class Item
    {
        public SecsFormat Format { get; }
        /// <summary>The children of a List item; null otherwise.</summary>
        public IReadOnlyList<Item> Items { get; }
        /// <summary>The values of any other item: byte[] for Binary and ASCII, bool[], sbyte[] ... double[].</summary>
        public Array Values { get; }

        public Item(SecsFormat format, Array values) { Format = format; Values = values; }
        Item(Item[] items) { Format = SecsFormat.List; Items = items; }

        public static Item L(params Item[] items) { return new Item(items); }
        public static Item B(params byte[] value) { return new Item(SecsFormat.Binary, value); }
        public static Item U2(params ushort[] value) { return new Item(SecsFormat.U2, value); }

        static readonly Dictionary<SecsFormat, Type> Types = new Dictionary<SecsFormat, Type>
        {
            { SecsFormat.Binary, typeof(byte) }, { SecsFormat.Boolean, typeof(bool) }, { SecsFormat.ASCII, typeof(byte) },
            { SecsFormat.I8, typeof(long) }, { SecsFormat.I1, typeof(sbyte) }, { SecsFormat.I2, typeof(short) }, { SecsFormat.I4, typeof(int) },
            { SecsFormat.F8, typeof(double) }, { SecsFormat.F4, typeof(float) },
            { SecsFormat.U8, typeof(ulong) }, { SecsFormat.U1, typeof(byte) }, { SecsFormat.U2, typeof(ushort) }, { SecsFormat.U4, typeof(uint) }
        };

        /// <summary>SECS-II: format byte (format code, count of length bytes), length, then the big-endian values or the children.</summary>
        internal void Encode(List<byte> output)
        {
            byte[] raw = null;
            int length = Format == SecsFormat.List ? Items.Count : Buffer.ByteLength(Values);
            if (Format != SecsFormat.List)
            {
                raw = new byte[length];
                Buffer.BlockCopy(Values, 0, raw, 0, length);
                Swap(raw, Values.GetType().GetElementType());
            }
            int lengthBytes = length > 0xFFFF ? 3 : length > 0xFF ? 2 : 1;
            output.Add((byte)((int)Format << 2 | lengthBytes));
            for (int i = lengthBytes - 1; i >= 0; i--) output.Add((byte)(length >> 8 * i));
            if (raw != null) output.AddRange(raw);
            else foreach (Item child in Items) child.Encode(output);
        }

        internal static Item Decode(byte[] data, ref int pos)
        {
            int formatByte = data[pos++], length = 0;
            for (int i = 0; i < (formatByte & 3); i++) length = length << 8 | data[pos++];
            SecsFormat format = (SecsFormat)(formatByte >> 2);
            if (format == SecsFormat.List)
            {
                Item[] items = new Item[length];
                for (int i = 0; i < length; i++) items[i] = Decode(data, ref pos);
                return L(items);
            }
            Type type = Types[format];
            byte[] raw = new byte[length];
            Array.Copy(data, pos, raw, 0, length);
            pos += length;
            Swap(raw, type);
            Array values = Array.CreateInstance(type, length / Buffer.ByteLength(Array.CreateInstance(type, 1)));
            Buffer.BlockCopy(raw, 0, values, 0, Buffer.ByteLength(values));
            return new Item(format, values);
        }

        /// <summary>Big-endian (the wire) to and from this machine's order.</summary>
        static void Swap(byte[] raw, Type type)
        {
            int size = Buffer.ByteLength(Array.CreateInstance(type, 1));
            if (BitConverter.IsLittleEndian)
                for (int i = 0; i + size <= raw.Length; i += size) Array.Reverse(raw, i, size);
        }
    }

    public sealed class SecsMessage
    {
        public byte S { get; }
        public byte F { get; }
        public string Name { get; }
        public bool ReplyExpected { get; }
        public Item SecsItem { get; }

        public SecsMessage(byte s, byte f, string name, bool replyExpected, Item item)
        {
            S = s; F = f; Name = name; ReplyExpected = replyExpected; SecsItem = item;
        }

        /// <summary>e.g. 'S1F1' W</summary>
        public override string ToString()
        {
            return $"'S{S}F{F}'" + (ReplyExpected ? " W" : "") + (string.IsNullOrEmpty(Name) ? "" : " " + Name);
        }
    }
}
