/*
 * Talks to a display device over a serial port, asks it for screen captures and shows each
 * received frame as a 480 x 320 bitmap, with a log pane below. A 1 ms timer polls the port on the
 * UI thread and hands each read to readSerialBuffer, which acts on a two-letter marker at the
 * start of the read. DS starts a capture, the DN line gives the compressed size and its trailing
 * bytes begin the data, and later reads fill captureBuffer until the announced size is reached or
 * DC arrives; decodeCompressedScreen then expands the runs into screenBuffer and copies that into
 * screenBitmap. Capturing, CaptureAddress, CaptureTotoalSize and captureBuffer are shared by the
 * reader, the decoder and the draw timer, and setCaptureStatus(true) must come before the data so
 * the write position starts at zero. A second path parses newline-ended text lines from RxBuffer
 * into individual pixels.
 */
using CameraControl;
using ObraLio;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Media;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SharpSerialDisplay
{
    public partial class SC01ScreenCtrl : UserControl
    {
        /// <summary>
        /// Shortest text line, in characters before the newline, that parseScreenData treats as
        /// pixel data.
        /// </summary>
        public const int MIN_SCREEN_DATA_LINE_LENGTH = 10;
        public const int MAX_BUFFER_SIZE = 4096;
        public const int SCREEN_WIDTH = 480;
        public const int SCREEN_HEIGHT = 320;
        public const int SCREEN_DUMP_SIZE = 480;
        /// <summary>
        /// Compressed frame bytes, allocated with exactly the size announced by the DN line, so its
        /// length always equals CaptureTotoalSize right after allocation.
        /// </summary>
        public byte[] captureBuffer;
        /// <summary>
        /// Format32bppRgb keeps each pixel in memory as blue, green, red, unused, the same layout
        /// as screenBuffer, which lets whole buffers be block-copied into it.
        /// </summary>
        public Bitmap screenBitmap;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetWindowRect(IntPtr hWnd, out Rectangle rect);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetForegroundWindow();

        public string selectedCOMPort { get; set; }
        /// <summary>
        /// Collects one text line from RxBuffer for parseCommand; recevied_pos is the count of
        /// bytes stored so far.
        /// </summary>
        public byte[] receivedBytes = new byte[MAX_BUFFER_SIZE];
        public int recevied_pos = 0;
        /// <summary>
        /// This default is replaced by the saved setting in the constructor.
        /// </summary>
        public int selectedBaudRate { get; set; } = 1000000;
        /// <summary>
        /// Holds one decoded frame, 480 x 320 pixels at 4 bytes each: blue, green, red, unused.
        /// </summary>
        public byte[] screenBuffer = new byte[SCREEN_HEIGHT * SCREEN_WIDTH * 4];

        /// <summary>
        /// Receives one serial read; its length caps a single read at 8192 bytes.
        /// </summary>
        public byte[] tempBuffer = new byte[8192];
        public byte[] cmdBuffer = new byte[256];
        public string cmdline = "";
        public int cmdHead = 0;
        public int cmdTail = 0;
        public ComBuffer RxBuffer = new ComBuffer();
        /// <summary>
        /// Switched only by setCaptureStatus, which reacts to markers from the device, not to the
        /// CAPTURE button itself.
        /// </summary>
        public bool Capturing = false;
        /// <summary>
        /// Next write position in captureBuffer; it also limits how many bytes timerDraw_Tick
        /// copies into the bitmap.
        /// </summary>
        public int CaptureAddress = 0;
        /// <summary>
        /// Byte count from the DN line, checked to lie between 0 and 614400, so CaptureAddress
        /// never passes screenBuffer's length either.
        /// </summary>
        public int CaptureTotoalSize = 0;
        public int AckCountDown = 0;

        /// <summary>
        /// Builds the baud menu, restores the saved port and baud, binds screenBitmap to the image
        /// pane and starts polling. The port is not opened here; that happens when a port, a baud
        /// or APPLY is chosen.
        /// </summary>
        public SC01ScreenCtrl()
        {
            InitializeComponent();
            int[] bauds = { 9600, 19200, 38400, 115200, 230400, 460800, 921600, 1000000 };
            foreach (var baud in bauds)
            {
                toolStripDropDownButtonBaud.DropDownItems.Add(baud.ToString());
                toolStripDropDownButtonBaud.DropDownItems[toolStripDropDownButtonBaud.DropDownItems.Count - 1].Click += itemBaudSelected_ToolStripMenuEvent;
            }
            selectedBaudRate = Properties.Settings.Default.SC01BAUD;
            selectedCOMPort = Properties.Settings.Default.SC01COM;
            toolStripDropDownButtonBaud.Text = Properties.Settings.Default.SC01BAUD.ToString();
            toolStripDropDownButtonCom.Text = selectedCOMPort;
            screenBitmap = new Bitmap(SCREEN_WIDTH, SCREEN_HEIGHT, PixelFormat.Format32bppRgb);
            imagePane.Image = screenBitmap;
            this.KeyDown += SC01ScreenCtrl_KeyDown;
            // Replaces the 256000 set in the designer with 10240 bytes.
            serialPort.ReadBufferSize = 1024*10;
            timer.Enabled = true;
        }
        private void SC01ScreenCtrl_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Each run in captureBuffer is 4 bytes: a colour word, low byte first, then a pixel count,
        /// low byte first. The colour bytes are swapped before conversion, so the first stream byte
        /// becomes the RGB565 high byte. Example: F8 00 05 00 gives colour 0x00F8, swapped to
        /// 0xF800, red 31 becomes 255, green and blue 0, so five red pixels fill 20 bytes of
        /// screenBuffer. Pixels past the last run keep the previous frame's values, and the fourth
        /// byte of each pixel is never written.
        /// </summary>
        public void decodeCompressedScreen()
        {
            // With nothing announced there is nothing to decode and the bitmap is left as it is.
            if(CaptureTotoalSize==0) return;
            int stream_pos = 0;
            int screen_pos = 0;
            int count = 0;
            UInt16 color = 0;
            int max_screen_size = SCREEN_HEIGHT * SCREEN_WIDTH * 4;
            // A trailing run of fewer than 4 bytes is ignored.
            while (stream_pos + 4 <= CaptureTotoalSize)
            {
                color = (UInt16)(captureBuffer[stream_pos] + (captureBuffer[stream_pos + 1] << 8));
                stream_pos += 2;
                count = captureBuffer[stream_pos] + (captureBuffer[stream_pos + 1] << 8);
                stream_pos += 2;
                // The pixel is the colour word high byte first, so the run above is RGB565 0x1F00.
                (byte red, byte green, byte blue) = RGB565ToRGB888((ushort)((color << 8) | (color >> 8)));
                for (int i = 0; i < count; i++)
                {
                    // Stops at 614400 bytes (480 x 320 x 4), so a run that overshoots the frame is
                    // cut off instead of overrunning screenBuffer.
                    if (screen_pos >= max_screen_size) break;
                    screenBuffer[screen_pos] = blue;
                    screenBuffer[screen_pos + 1] = green;
                    screenBuffer[screen_pos + 2] = red;
                    screen_pos += 4;
                }
                if (stream_pos >= captureBuffer.Length) break;
            }
            // Get the address of the first line.
            BitmapData bmpData = screenBitmap.LockBits(new Rectangle(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), ImageLockMode.ReadWrite, screenBitmap.PixelFormat);
            IntPtr ptr = bmpData.Scan0;
            // Copies the whole frame in one call. This works because a 480-pixel row is 1920 bytes,
            // already a multiple of 4, so the bitmap stride has no padding and rows sit back to
            // back.
            Marshal.Copy(screenBuffer, 0, ptr, max_screen_size);
            screenBitmap.UnlockBits(bmpData);
            // Makes the pane repaint with the new frame.
            imagePane.Invalidate();
        }

        /// <summary>
        /// Dispatches on the first two bytes of a read; marker reads other than DN end the method,
        /// while DN and plain reads go on to the capture or logging step at the end.
        /// </summary>
        private void readSerialBuffer()
        {
            int count = Math.Min(serialPort.BytesToRead, tempBuffer.Length);
            var bytesRead = serialPort.Read(tempBuffer, 0, count);
            // A lone 0x06 byte is taken as the answer to sendPing; a 0x06 sharing a read with
            // other bytes is handled like any other data.
            if (bytesRead==1 && tempBuffer[0]==0x06)
            {
                logBox?.addEventDataTD("Ping reply 0x6", Color.Lime);
                return;
            }
            string mark = string.Format("{0}{1}", (char)tempBuffer[0], (char)tempBuffer[1]);
            Console.WriteLine($"{DateTime.Now.ToString("hh:mm:ss")}: Mark" + mark+"      "+bytesRead);
            switch (mark)
            {
                case "DS":
                    setCaptureStatus(true);
                    return;
                case "DN":
                    string chunkText = Encoding.ASCII.GetString(tempBuffer);
                    // The whole 8192-byte buffer is searched, so the size text is taken up to the
                    // first newline; a missing newline gives -1 and is rejected.
                    int lineEnd = chunkText.IndexOf('\n');
                    int size;
                    // each run is 2 bytes of color and 2 bytes of count, covering at least one pixel
                    if (lineEnd < 3 || !int.TryParse(chunkText.Substring(3, lineEnd - 3), out size) || size < 0 || size > SCREEN_WIDTH * SCREEN_HEIGHT * 4)
                    {
                        logBox.addEventDataTD("Invalid screen buffer size", Color.Red);
                        return;
                    }
                    // The text between the third character and the newline must parse as a whole
                    // number, for example "123" gives a 123-byte capture.
                    CaptureTotoalSize = size; 
                    captureBuffer = null;
                    captureBuffer = new byte[CaptureTotoalSize];
                    logBox.addEventDataTD("Capturing screen buffer size: " + size + " bytes");
                    // Example: a size of 30720 prints "10.00 %".
                    logBox.addEventDataTD("Compressing reate: " + (CaptureTotoalSize / 307200.5 * 100.0).ToString("F2") + " %");
                    // The bytes after the DN line are the first capture data.
                    bytesRead -= lineEnd + 1;
                    // If the DN line filled the whole read there is no data yet; otherwise the
                    // leftover bytes are moved to the front of tempBuffer. Example: 20 bytes read
                    // with the newline at index 9 leaves 10 bytes moved to index 0.
                    if (bytesRead == 0) return;
                    Array.Copy(tempBuffer, lineEnd + 1, tempBuffer, 0, bytesRead);
                    break;
                case "DC":
                    setCaptureStatus(false);
                    decodeCompressedScreen();
                    return;
                case "DE":
                    logBox.addEventDataTD("Capturing screen error!", Color.Red);
                    logBox.addEventDataTD("Please see if SC01 is in BLE_MODERN mode.", Color.Red);
                    setCaptureStatus(false);
                    return;
                case "DU":
                    logBox.addEventDataTD("Stopped by user", Color.White);
                    setCaptureStatus(false);
                    return;
            }
            // Appends this read at CaptureAddress, clamping the last chunk to the announced size.
            // Example: total 1000, address 990, 20 bytes read, so only 10 are copied and extra
            // bytes are dropped.
            if (Capturing && CaptureTotoalSize >= 0)
            {
                int addSize = bytesRead;
                if (CaptureAddress + bytesRead > CaptureTotoalSize)
                {
                    addSize = CaptureTotoalSize - CaptureAddress;
                }
                Array.Copy(tempBuffer, 0, captureBuffer, CaptureAddress, addSize);
                CaptureAddress += addSize;
                logBox?.addEventDataTD($"Received {CaptureAddress} bytes", Color.Lime);
                // Once every announced byte is in, the capture finishes and the image is decoded,
                // so a DC marker in the same read or a later one is harmless.
                if (CaptureAddress == CaptureTotoalSize)
                {
                    setCaptureStatus(false);
                    decodeCompressedScreen();
                }
            }
            else if (!Capturing && bytesRead >= 1)
            {

                // Outside a capture, everything read is shown in the log as ASCII text.
                string text = Encoding.ASCII.GetString(tempBuffer, 0, bytesRead);
                logBox?.addEventDataTD(text, Color.Lime);
            }

        }

        /// <summary>
        /// Reopens the port at the new baud at once; the choice is saved to settings only by APPLY.
        /// </summary>
        private void itemBaudSelected_ToolStripMenuEvent(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            selectedBaudRate = int.Parse(item.Text);
            toolStripDropDownButtonBaud.Text = item.Text;
            initializePort();
        }

        /// <summary>
        /// The button text is updated even for DISABLE, so a later APPLY stores DISABLE as the port
        /// name, which initializePort then treats as "stay closed".
        /// </summary>
        public void itemComportSelected_ToolStripMenuEvent(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            toolStripDropDownButtonCom.Text = item.Text;
            if (item.Text == "DISABLE")
            {
                ClosePort();
            }
            else
            {
                selectedCOMPort = item.Text;
                initializePort();
            }
        }

        /// <summary>
        /// The list is rebuilt from the ports present each time it opens, with DISABLE added last.
        /// </summary>
        private void cOMToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // detect serial ports
            string[] port_names = SerialPort.GetPortNames();
            // clear exisitng menu items
            toolStripDropDownButtonCom.DropDownItems.Clear();
            foreach (var name in port_names)
            {
                // create dynamic menuitem for each com port
                toolStripDropDownButtonCom.DropDownItems.Add(name);
                toolStripDropDownButtonCom.DropDownItems[toolStripDropDownButtonCom.DropDownItems.Count - 1].Click += itemComportSelected_ToolStripMenuEvent;
            }
            toolStripDropDownButtonCom.DropDownItems.Add("DISABLE");
            toolStripDropDownButtonCom.DropDownItems[toolStripDropDownButtonCom.DropDownItems.Count - 1].Click += itemComportSelected_ToolStripMenuEvent;
        }

        public void ClosePort()
        {
            if (serialPort.IsOpen)
            {
                serialPort.Close();
                logBox?.addEventLogTD(serialPort.PortName + " Disabled\n");
            }
        }

        /// <summary>
        /// Closes any open port first, because SerialPort refuses a PortName change while open,
        /// then reopens with the selected name and baud. Returns true when the port opened or
        /// DISABLE is selected, and false with the error logged when opening throws, leaving the
        /// port closed.
        /// </summary>
        public bool initializePort()
        {
            if (serialPort.IsOpen)
            {
                serialPort.Close();
                logBox?.addEventLogTD(serialPort.PortName + " Disabled\n");
            }
            if (selectedCOMPort == "DISABLE") return true;

            try
            {
                serialPort.BaudRate = selectedBaudRate;
                serialPort.PortName = selectedCOMPort;
                serialPort.Handshake = Handshake.None;
                serialPort.Open();
                logBox?.addEventLog("Serial port " + serialPort.PortName + " opened at " + serialPort.BaudRate.ToString() + "\n");
                return true;
            }
            catch (Exception e)
            {
                logBox?.addEventDataTD("Printer Serial Port " + serialPort.PortName + " Failed to Open\n" + e.Message);
                return false;
            }

        }

        /// <summary>
        /// Sends the single byte 7; readSerialBuffer logs the 0x06 answer.
        /// </summary>
        public void sendPing()
        {
            logBox?.addEventDataTD("Sending PING command 0x7\n", Color.Lime);
            Write((byte)7);
        }
        private void pINGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            sendPing();
        }
        /// <summary>
        /// Sends R to start a capture or r while one is running. Capturing itself changes only when
        /// the device answers with a marker.
        /// </summary>
        private void cAPTUREToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string cmd = "";
            if (Capturing) cmd = "r\n";
            else cmd = "R\n";
            Write(cmd);
            logBox?.SendEventDataTD(cmd);
        }

        /// <summary>
        /// Runs at most one read of up to 8192 bytes per tick, and only when bytes are waiting.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // The port is read here, on the UI thread: Mono never raises SerialPort.DataReceived.
            if (serialPort.IsOpen && serialPort.BytesToRead > 0) readSerialBuffer();
        }

        /// <summary>
        /// Widens each channel with integer division, so 0 stays 0 and the top value becomes 255.
        /// Example: green 32 gives 32 * 255 / 63 = 129, red 16 gives 131.
        /// </summary>
        public static (byte, byte, byte) RGB565ToRGB888(ushort rgb565)
        {
            // Extract the 5-bit red value from bits 11-15
            int red = (rgb565 >> 11) & 0x1F;

            // Extract the 6-bit green value from bits 5-10
            int green = (rgb565 >> 5) & 0x3F;

            // Extract the 5-bit blue value from bits 0-4
            int blue = rgb565 & 0x1F;

            // Convert 5-bit red value to 8-bit RGB
            byte r = (byte)((red * 255) / 31);

            // Convert 6-bit green value to 8-bit RGB
            byte g = (byte)((green * 255) / 63);

            // Convert 5-bit blue value to 8-bit RGB
            byte b = (byte)((blue * 255) / 31);

            return (r, g, b);
        }

        /// <summary>
        /// Only lines starting with 'D' (0x44) are acted on; the rest are dropped.
        /// </summary>
        private void parseCommand()
        {
            var mark = receivedBytes[0];
            switch (mark)
            {
                case 0x44:
                    parseScreenData();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Handles a text line starting with D. DA starts capture and DZ stops it. Other lines need
        /// at least MIN_SCREEN_DATA_LINE_LENGTH characters and the form "D&lt;offset&gt;
        /// &lt;hex&gt;".
        /// </summary>
        private void parseScreenData()
        {
            byte b = receivedBytes[1];
            if (b == 65)
            {
                setCaptureStatus(true);
            }
            else if (b == 90)
            {
                setCaptureStatus(false);
            }
            else if (recevied_pos >= MIN_SCREEN_DATA_LINE_LENGTH)
            {
                string text = Encoding.ASCII.GetString(receivedBytes, 0, recevied_pos);
                logBox?.addEventDataTD(text);
                var splts = text.Split(' ');
                if (splts.Length != 2) return;
                if (splts[0][0] != 'D') return;

                // The number after D is halved to turn it into a pixel index, two bytes per pixel;
                // text that fails to parse leaves 0.
                int count = 0;
                int.TryParse(splts[0].Substring(1), out count);
                count = count / 2;
                var pixels = splts[1];
                // Each 4 hex digits form one RGB565 value, high byte first, drawn with SetPixel at
                // the running index. Example: "D960 F800..." starts at pixel 480, which is x 0, y
                // 1, drawn red.
                for (int i = 0; i < pixels.Length - 4; i += 4)
                {
                    var pixel_text = pixels.Substring(i, 2);
                    byte highbyte = Convert.ToByte(pixel_text, 16);
                    pixel_text = pixels.Substring(i + 2, 2);
                    byte lowbyte = Convert.ToByte(pixel_text, 16);
                    ushort pixel = (ushort)((highbyte << 8) + lowbyte);
                    (byte red, byte green, byte blue) = RGB565ToRGB888(pixel);

                    int posy = count / SCREEN_WIDTH;
                    int posx = count % SCREEN_WIDTH;
                    screenBitmap.SetPixel(posx, posy, Color.FromArgb(red, green, blue));
                    count++;
                }
                imagePane.Invalidate();  
            }
        }

        /// <summary>
        /// Takes every byte between Tail and Head: 6 is logged as a ping reply, a newline hands the
        /// collected line to parseCommand and clears it, and any other byte is appended to
        /// receivedBytes.
        /// </summary>
        private void timerReceive_Tick(object sender, EventArgs e)
        {
            if (RxBuffer.Tail == RxBuffer.Head) return;
            while (RxBuffer.Tail != RxBuffer.Head)
            {
                var data = RxBuffer.buffer[RxBuffer.Tail];
                RxBuffer.Tail++;
                RxBuffer.Tail &= 256000 - 1;
                if (data == 6)
                {
                    logBox?.addEventLogTD("Ping Reply recieved 0x7\n", Color.Lime);
                }
                else if (data == '\n')
                {
                    // Reset after parsing so the next line starts at index 0.
                    parseCommand();
                    AckCountDown = 0;
                    recevied_pos = 0;
                }
                else
                {
                    receivedBytes[recevied_pos] = data;
                    recevied_pos++;
                }
            }
        }

        /// <summary>
        /// Sends nothing and returns false when the port is closed; the other two overloads pass
        /// that result on.
        /// </summary>
        public bool Write(byte[] data, int offset, int length)
        {
            if (serialPort.IsOpen)
            {
                serialPort.Write(data, offset, length);
                return true;
            }
            else
                return false;
        }
        public bool Write(byte bt)
        {
            byte[] data = new byte[1];
            data[0] = bt;
            return Write(data, 0, 1);
        }

        /// <summary>
        /// Unlike the byte overloads, this one echoes the sent text to the log in red.
        /// </summary>
        public bool Write(string data)
        {
            if (serialPort.IsOpen)
            {
                serialPort.Write(data);
                logBox?.addEventDataTD(data, Color.Red);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Starting a capture resets CaptureAddress so the next frame fills captureBuffer from the
        /// start; the toolbar button shows STOP while capturing.
        /// </summary>
        private void setCaptureStatus(bool b)
        {
            Capturing = b;
            toolStripButtonCapture.Text = b ? "STOP" : "CAPTURE";
            if (b)
            {
                CaptureAddress = 0;
                logBox?.addEventDataTD("Capturing is started!", Color.Lime);
            }
            else
            {
                logBox?.addEventDataTD("Capturing is stopped!", Color.Lime);
            }
        }

        /// <summary>
        /// Every 10 ms during a capture, copies as many bytes of screenBuffer as CaptureAddress
        /// counts into the bitmap and repaints.
        /// </summary>
        private void timerDraw_Tick(object sender, EventArgs e)
        {
            if (Capturing)
            {
                BitmapData bmpData = screenBitmap.LockBits(new Rectangle(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
                IntPtr ptr = bmpData.Scan0;
                Marshal.Copy(screenBuffer, 0, ptr, CaptureAddress);
                screenBitmap.UnlockBits(bmpData);
                imagePane.Invalidate();
            }
        }

        /// <summary>
        /// Zeroes screenBuffer, so pixels not covered by a later decode stay black, then pushes it
        /// to the bitmap and beeps.
        /// </summary>
        public void ClearImage()
        {
            BitmapData bmpData = screenBitmap.LockBits(new Rectangle(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
            IntPtr ptr = bmpData.Scan0;
            // All-zero pixels are black.
            for (int i = 0; i < screenBuffer.Length; i++) screenBuffer[i] = 0;
            Marshal.Copy(screenBuffer, 0, ptr, screenBuffer.Length);
            screenBitmap.UnlockBits(bmpData);
            imagePane.Invalidate();
            SystemSounds.Beep.Play();

        }

        /// <summary>
        /// ClearImage beeps too, so this plays two beeps.
        /// </summary>
        private void cLEARToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearImage();
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Takes the port and baud shown on the buttons, saves both to settings so the constructor
        /// restores them next time, and reopens the port.
        /// </summary>
        private void toolStripButtonApply_Click(object sender, EventArgs e)
        {
            selectedCOMPort = toolStripDropDownButtonCom.Text;
            selectedBaudRate = int.Parse(toolStripDropDownButtonBaud.Text);
            Properties.Settings.Default.SC01BAUD = selectedBaudRate;
            Properties.Settings.Default.SC01COM = selectedCOMPort;
            Properties.Settings.Default.Save();
            initializePort();
        }

        /// <summary>
        /// Asks the image pane to fit the image again and repaints it at once.
        /// </summary>
        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            imagePane.AutoFit();
            imagePane.Refresh();
        }

        /// <summary>
        /// Copies screenBitmap itself, at 480 x 320.
        /// </summary>
        private void copyImagetoolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetImage(imagePane.Image);
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Copies the bitmap imagePane builds with GetMagnifiedBitmap.
        /// </summary>
        private void copyMagnifiedImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetImage(imagePane.GetMagnifiedBitmap());
            SystemSounds.Beep.Play();
        }

        private void copyDisplayImagetoolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetImage(imagePane.GetDisplayBitmap());
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// The three save handlers share one pattern: the dialog opens at the last saved file if it
        /// still exists, the image is written as JPEG, and the chosen path is stored in
        /// LastCaptureImage for next time. This one saves the magnified bitmap.
        /// </summary>
        private void saveMagnifiedImagetoolStripMenuItem_Click(object sender, EventArgs e)
        {
            Bitmap bitmap = imagePane.GetMagnifiedBitmap();
            string curname = Properties.Settings.Default.LastCaptureImage;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Jpeg file(*.jpg)| *.jpg";
            if (curname != null && System.IO.File.Exists(curname))
            {
                saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(curname);
                saveFileDialog.FileName = System.IO.Path.GetFileName(curname);
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                bitmap.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
                Properties.Settings.Default.LastCaptureImage = saveFileDialog.FileName;
                Properties.Settings.Default.Save();
            }

        }

        /// <summary>
        /// Saves screenBitmap at its native 480 x 320 size.
        /// </summary>
        private void saveToImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string curname = Properties.Settings.Default.LastCaptureImage;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Jpeg file(*.jpg)| *.jpg";
            if (curname != null && System.IO.File.Exists(curname))
            {
                saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(curname);
                saveFileDialog.FileName = System.IO.Path.GetFileName(curname);
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                imagePane.Image.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
                Properties.Settings.Default.LastCaptureImage = saveFileDialog.FileName;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Saves the bitmap imagePane returns from GetDisplayBitmap.
        /// </summary>
        private void saveDisplayImageToolStripMenuItem_Click(object sender, EventArgs e)

        {
            string curname = Properties.Settings.Default.LastCaptureImage;
            Bitmap bitmap = imagePane.GetDisplayBitmap();
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Jpeg file(*.jpg)| *.jpg";
            if (curname != null && System.IO.File.Exists(curname))
            {
                saveFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(curname);
                saveFileDialog.FileName = System.IO.Path.GetFileName(curname);
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                bitmap.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
                Properties.Settings.Default.LastCaptureImage = saveFileDialog.FileName;
                Properties.Settings.Default.Save();
            }

        }

        /// <summary>
        /// Sends the G-code text from the dialog plus a newline only when the dialog ends with OK;
        /// nothing is sent if the port is closed.
        /// </summary>
        private void toolStripButtonGcode_Click(object sender, EventArgs e)
        {
            GCodeForm wnd = new GCodeForm();
            if ( wnd.ShowDialog() == DialogResult.OK)
            {
                string cmd = wnd.gcode + "\n";
                Write(cmd);
            }
        }
    }
}
