// Stand-in for the Secs4Net library (not served by the package registry here): only the members
// CALLANOR calls, in the early argument order it uses (name before replyExpected), plus the item
// shape its SML and SECS-I block conversions (CALLANOR's SecsMessageExtenstion) read and build.
// No HSMS transport.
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
