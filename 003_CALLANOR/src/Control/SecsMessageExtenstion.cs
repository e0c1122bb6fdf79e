// SecsMessageExtenstion: the project's own SECS helper (not part of Secs4Net's API).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Secs4Net
{
    /// <summary>
    /// SECS-I block and SML text to SecsMessage, and SecsMessage to SML or a SECS-I block:
    /// <code>
    /// 'S7F1' W
    /// &lt;L [2]
    ///   &lt;B [1] 0x01&gt;
    ///   &lt;U2 [1] 0&gt;
    /// &gt;
    /// .
    /// </code>
    /// </summary>
    public static class SecsMessageExtenstion
    {
        static readonly Dictionary<SecsFormat, Type> Types = new Dictionary<SecsFormat, Type>
        {
            { SecsFormat.Binary, typeof(byte) }, { SecsFormat.Boolean, typeof(bool) }, { SecsFormat.ASCII, typeof(byte) },
            { SecsFormat.I8, typeof(long) }, { SecsFormat.I1, typeof(sbyte) }, { SecsFormat.I2, typeof(short) }, { SecsFormat.I4, typeof(int) },
            { SecsFormat.F8, typeof(double) }, { SecsFormat.F4, typeof(float) },
            { SecsFormat.U8, typeof(ulong) }, { SecsFormat.U1, typeof(byte) }, { SecsFormat.U2, typeof(ushort) }, { SecsFormat.U4, typeof(uint) }
        };

        static string Name(SecsFormat format)
        {
            switch (format)
            {
                case SecsFormat.List: return "L";
                case SecsFormat.Binary: return "B";
                case SecsFormat.ASCII: return "A";
                case SecsFormat.Boolean: return "BOOLEAN";
                default: return format.ToString();
            }
        }

        /// <summary>
        /// A whole SECS-I block (length byte, header, body, checksum; see SecsSerialModel). A body
        /// that does not decode gives a message without an item.
        /// </summary>
        public static SecsMessage ToSecsMessage(this byte[] secs1Block)
        {
            int pos = 11;
            Item item = Decode(secs1Block, ref pos, Math.Min(secs1Block[0] + 1, secs1Block.Length));
            return new SecsMessage((byte)(secs1Block[3] & 0x7F), secs1Block[4], "", (secs1Block[3] & 0x80) != 0, item);
        }

        static Item Decode(byte[] b, ref int pos, int end)
        {
            if (pos >= end) return null;
            int formatByte = b[pos++], lengthBytes = formatByte & 3, length = 0;
            if (lengthBytes == 0 || pos + lengthBytes > end) return null;
            for (int i = 0; i < lengthBytes; i++) length = length << 8 | b[pos++];
            SecsFormat format = (SecsFormat)(formatByte >> 2);
            if (format == SecsFormat.List)
            {
                Item[] items = new Item[length];
                for (int i = 0; i < length; i++)
                    if ((items[i] = Decode(b, ref pos, end)) == null) return null;
                return Item.L(items);
            }
            Type type;
            if (!Types.TryGetValue(format, out type) || pos + length > end) return null;
            int size = Buffer.ByteLength(Array.CreateInstance(type, 1));
            byte[] raw = new byte[length];
            Array.Copy(b, pos, raw, 0, length);
            pos += length;
            // SECS-II is big-endian
            if (BitConverter.IsLittleEndian)
                for (int i = 0; i + size <= length; i += size) Array.Reverse(raw, i, size);
            Array values = Array.CreateInstance(type, length / size);
            Buffer.BlockCopy(raw, 0, values, 0, values.Length * size);
            return new Item(format, values);
        }

        /// <summary>
        /// The message as one SECS-I block with device id, system bytes and checksum left 0, for
        /// MainForm's systemidme and checksummer to fill in (a body of at most 244 bytes).
        /// </summary>
        public static byte[] ToSecs1Block(this SecsMessage message)
        {
            List<byte> body = new List<byte>();
            if (message.SecsItem != null) Encode(message.SecsItem, body);
            byte[] block = new byte[body.Count + 13];
            block[0] = (byte)(body.Count + 10);
            block[3] = (byte)(message.S | (message.ReplyExpected ? 0x80 : 0));
            block[4] = message.F;
            block[5] = 0x80; // E-bit, block 1
            block[6] = 1;
            body.CopyTo(block, 11);
            return block;
        }

        static void Encode(Item item, List<byte> output)
        {
            byte[] raw = null;
            int length = item.Format == SecsFormat.List ? item.Items.Count : Buffer.ByteLength(item.Values);
            if (item.Format != SecsFormat.List)
            {
                raw = new byte[length];
                Buffer.BlockCopy(item.Values, 0, raw, 0, length);
                int size = Buffer.ByteLength(Array.CreateInstance(Types[item.Format], 1));
                if (BitConverter.IsLittleEndian)
                    for (int i = 0; i + size <= length; i += size) Array.Reverse(raw, i, size);
            }
            int lengthBytes = length > 0xFFFF ? 3 : length > 0xFF ? 2 : 1;
            output.Add((byte)((int)item.Format << 2 | lengthBytes));
            for (int i = lengthBytes - 1; i >= 0; i--) output.Add((byte)(length >> 8 * i));
            if (raw != null) output.AddRange(raw);
            else foreach (Item child in item.Items) Encode(child, output);
        }

        public static string ToSML(this SecsMessage message)
        {
            StringBuilder sb = new StringBuilder(message.ToString()).AppendLine();
            if (message.SecsItem != null) Write(sb, message.SecsItem, 0);
            return sb.Append('.').ToString();
        }

        static void Write(StringBuilder sb, Item item, int indent)
        {
            sb.Append(' ', indent).Append('<').Append(Name(item.Format));
            if (item.Format == SecsFormat.List)
            {
                sb.Append(" [").Append(item.Items.Count).AppendLine("]");
                foreach (Item child in item.Items) Write(sb, child, indent + 2);
                sb.Append(' ', indent).AppendLine(">");
                return;
            }
            sb.Append(" [").Append(item.Values.Length).Append(']');
            if (item.Format == SecsFormat.ASCII)
                sb.Append(" \"").Append(Encoding.ASCII.GetString((byte[])item.Values)).Append('"');
            else
                foreach (object v in item.Values)
                    sb.Append(' ').Append(item.Format == SecsFormat.Binary ? "0x" + ((byte)v).ToString("X2") : Convert.ToString(v, CultureInfo.InvariantCulture));
            sb.AppendLine(">");
        }

        /// <summary>SML text as ToSML writes it; FormatException when there is no 'SxFy' header.</summary>
        public static SecsMessage ToSecsMessage(this string sml)
        {
            Match header = Regex.Match(sml, @"'S(\d+)F(\d+)'( W)?");
            if (!header.Success) throw new FormatException("No 'SxFy' header in the SML text.");
            int pos = header.Index + header.Length;
            return new SecsMessage(byte.Parse(header.Groups[1].Value), byte.Parse(header.Groups[2].Value), "", header.Groups[3].Success, Parse(sml, ref pos));
        }

        static Item Parse(string s, ref int pos)
        {
            SkipSpace(s, ref pos);
            if (pos >= s.Length || s[pos] != '<') return null;
            pos++;
            string name = Token(s, ref pos);
            SecsFormat format = SecsFormat.List;
            while (Name(format) != name)
                if (++format > SecsFormat.U4) throw new FormatException("Unknown SML item <" + name);
            SkipSpace(s, ref pos);
            if (s[pos] == '[') pos = s.IndexOf(']', pos) + 1;
            Item item;
            if (format == SecsFormat.List)
            {
                List<Item> items = new List<Item>();
                for (Item child; (child = Parse(s, ref pos)) != null;) items.Add(child);
                item = Item.L(items.ToArray());
            }
            else if (format == SecsFormat.ASCII)
            {
                SkipSpace(s, ref pos);
                string text = "";
                if (s[pos] == '"')
                {
                    int close = s.IndexOf('"', pos + 1);
                    text = s.Substring(pos + 1, close - pos - 1);
                    pos = close + 1;
                }
                item = new Item(format, Encoding.ASCII.GetBytes(text));
            }
            else
            {
                List<string> tokens = new List<string>();
                for (SkipSpace(s, ref pos); s[pos] != '>'; SkipSpace(s, ref pos)) tokens.Add(Token(s, ref pos));
                Array values = Array.CreateInstance(Types[format], tokens.Count);
                for (int i = 0; i < tokens.Count; i++)
                    values.SetValue(format == SecsFormat.Binary ? Convert.ToByte(tokens[i], 16) : Convert.ChangeType(tokens[i], Types[format], CultureInfo.InvariantCulture), i);
                item = new Item(format, values);
            }
            SkipSpace(s, ref pos);
            if (s[pos++] != '>') throw new FormatException("Missing '>' in the SML text.");
            return item;
        }

        static void SkipSpace(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }

        static string Token(string s, ref int pos)
        {
            int start = pos;
            while (pos < s.Length && !char.IsWhiteSpace(s[pos]) && "<>[".IndexOf(s[pos]) < 0) pos++;
            return s.Substring(start, pos - start);
        }
    }
}
