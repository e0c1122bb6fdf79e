using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;

namespace SSD_Bravelix
{
    /// <summary>
    /// SC01 screen capture: ASCII control lines ("DS" start, "DN n" compressed
    /// byte count, "DC" complete, "DE" error, "DU" stopped), followed after DN
    /// by n bytes of run-length data. Each run is a little-endian RGB565 color
    /// word followed by a little-endian pixel count.
    /// </summary>
    internal sealed class Sc01ScreenDecoder
    {
        public const int ScreenWidth = 480;
        public const int ScreenHeight = 320;
        /// <summary>
        /// 480 × 320 pixels × 4 bytes (blue, green, red, unused) = 614400 bytes per frame.
        /// </summary>
        public const int ScreenBytes = ScreenWidth * ScreenHeight * 4;

        public event Action<string> Log;
        public event Action<int, int> Progress;
        public event Action<Bitmap> FrameReady;

        private byte[] _captureBuffer;
        private int _captureTotal;
        private int _captureAddress;
        private bool _capturing;
        private readonly byte[] _framePixels = new byte[ScreenBytes];
        private readonly StringBuilder _asciiLine = new StringBuilder();

        public bool Capturing => _capturing;

        public void Reset()
        {
            _capturing = false;
            _captureBuffer = null;
            _captureTotal = 0;
            _captureAddress = 0;
            _asciiLine.Clear();
        }

        /// <summary>
        /// Called for each received packet; the run-length data of one capture
        /// may be split across several packets.
        /// </summary>
        public void ProcessPacket(byte[] packet)
        {
            // A packet holding only 0x06 is treated as a ping reply, not as text or capture data.
            if (packet.Length == 1 && packet[0] == 0x06)
            {
                Log?.Invoke("Ping reply 0x06");
                return;
            }

            int i = 0;
            while (i < packet.Length)
            {
                // While a DN count is outstanding, bytes are copied raw without line parsing, so
                // CR/LF inside run data does not end a line. Bytes after the last needed one in
                // the same packet fall through to line parsing.
                if (_capturing && _captureBuffer != null && _captureTotal > 0 && _captureAddress < _captureTotal)
                {
                    int need = _captureTotal - _captureAddress;
                    int copy = need < packet.Length - i ? need : packet.Length - i;
                    Array.Copy(packet, i, _captureBuffer, _captureAddress, copy);
                    _captureAddress += copy;
                    i += copy;
                    Progress?.Invoke(_captureAddress, _captureTotal);
                    if (_captureAddress >= _captureTotal)
                    {
                        Log?.Invoke("Transfer complete, decoding");
                        DecodeAndPublish();
                        _capturing = false;
                    }
                    continue;
                }

                byte b = packet[i++];
                if (b == 0x0A || b == 0x0D)
                {
                    if (_asciiLine.Length == 0)
                    {
                        continue;
                    }
                    HandleAsciiLine(_asciiLine.ToString());
                    _asciiLine.Clear();
                    continue;
                }
                _asciiLine.Append((char)b);
            }
        }

        private void HandleAsciiLine(string line)
        {
            if (line.StartsWith("DS", StringComparison.Ordinal))
            {
                // DS clears any earlier buffer and partial text line before the capture begins.
                Reset();
                _capturing = true;
                Log?.Invoke("Capturing started");
                return;
            }
            if (line.StartsWith("DN", StringComparison.Ordinal))
            {
                // The count is read from index 3, after "DN" and one separator, so "DN 2048" gives
                // 2048. An unparsable, zero or negative size is logged and the state left
                // unchanged.
                string tail = line.Length > 3 ? line.Substring(3).Trim() : string.Empty;
                int size;
                if (!int.TryParse(tail, out size) || size <= 0)
                {
                    Log?.Invoke("DN size parse failed: " + line);
                    return;
                }
                _captureTotal = size;
                _captureAddress = 0;
                _captureBuffer = new byte[_captureTotal];
                _capturing = true;
                Progress?.Invoke(0, _captureTotal);
                Log?.Invoke("Compressed size: " + _captureTotal + " bytes");
                return;
            }
            if (line.StartsWith("DC", StringComparison.Ordinal))
            {
                Log?.Invoke("Capture complete");
                // DC decodes whatever has arrived, even if short of the DN count; a capture that
                // reached its count was decoded then.
                if (_capturing && _captureBuffer != null && _captureAddress > 0)
                {
                    DecodeAndPublish();
                }
                _capturing = false;
                return;
            }
            if (line.StartsWith("DE", StringComparison.Ordinal))
            {
                Log?.Invoke("Capture error from SC01");
                _capturing = false;
                return;
            }
            if (line.StartsWith("DU", StringComparison.Ordinal))
            {
                Log?.Invoke("Capture stopped");
                _capturing = false;
                return;
            }
            Log?.Invoke(line);
        }

        private void DecodeAndPublish()
        {
            if (_captureBuffer == null || _captureTotal < 4)
            {
                return;
            }

            // The frame is cleared first, so pixels no run reaches stay zero.
            int address = 0;
            int fb = 0;
            Array.Clear(_framePixels, 0, _framePixels.Length);

            // Each run takes 4 bytes, and a trailing fragment under 4 bytes is ignored. For
            // example, bytes 1F 00 10 00 give color word 0x001F repeated over 16 pixels, which is
            // 64 bytes.
            while (address + 4 <= _captureTotal && fb < ScreenBytes)
            {
                ushort fill = (ushort)(_captureBuffer[address] + (_captureBuffer[address + 1] << 8));
                address += 2;
                int count = _captureBuffer[address] + (_captureBuffer[address + 1] << 8);
                address += 2;
                // The pixel is the color word high byte first, so the run above is RGB565 0x1F00.
                (byte red, byte green, byte blue) = SharpSerialDisplay.SC01ScreenCtrl.RGB565ToRGB888((ushort)((fill << 8) | (fill >> 8)));
                // A count that would run past the frame is cut off at the last pixel.
                for (int i = 0; i < count && fb + 1 < ScreenBytes; i++)
                {
                    _framePixels[fb] = blue;
                    _framePixels[fb + 1] = green;
                    _framePixels[fb + 2] = red;
                    fb += 4;
                }
            }

            // A new Bitmap is made for every frame, and ownership passes to the FrameReady
            // handler. This class keeps no reference to it.
            var bmp = new Bitmap(ScreenWidth, ScreenHeight, PixelFormat.Format32bppRgb);
            BitmapData data = bmp.LockBits(
                new Rectangle(0, 0, ScreenWidth, ScreenHeight),
                ImageLockMode.WriteOnly,
                bmp.PixelFormat);
            // A single copy is enough because each row is 480 × 4 = 1920 bytes, a multiple of 4, so
            // GDI+ adds no row padding.
            Marshal.Copy(_framePixels, 0, data.Scan0, ScreenBytes);
            bmp.UnlockBits(data);

            FrameReady?.Invoke(bmp);
        }
    }
}
