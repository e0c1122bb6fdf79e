/*
 * A Windows Forms control that talks to a chosen Bluetooth LE device, sends ping and capture
 * commands, and rebuilds a 480 by 320 screen image from the bytes the device sends back. The
 * scanner runs from construction until Dispose and fills the device drop-down each time it opens.
 * Choosing an entry moves the connect, disconnect and data handlers to that device. Incoming data
 * is copied and handed to the UI thread, where ProcessBlePacket splits it into text lines and raw
 * capture bytes. Text lines beginning DS, DN, DC, DE and DU drive the capture fields, and a filled
 * buffer is run-length decoded into the bitmap shown in the image pane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using GroupBox = System.Windows.Forms.GroupBox;

namespace SharpSerialDisplay
{
    public class BLEView : UserControl
    {

        /// <summary>
        /// Screen size in pixels; it sizes screenBuffer and the bitmap, and it bounds how many
        /// pixels one decode may write.
        /// </summary>
        public const int SCREEN_WIDTH  = 480;
        public const int SCREEN_HEIGHT = 320;

        /// <summary>
        /// Started in the constructor and stopped in Dispose; its deviceList is read each time the
        /// BLE drop-down opens.
        /// </summary>
        AlvaVik.BluetoochScanner bleScanner = new AlvaVik.BluetoochScanner();
        /// <summary>
        /// Device whose events this view listens to, or null when none is chosen; commands are
        /// refused while it is null.
        /// </summary>
        AlvaVik.BleDevice
        SelectedbleDevice;

        /// <summary>
        /// Receives the raw capture bytes; it is null until a DN line gives the size, and then it
        /// is exactly CaptureTotalSize bytes long.
        /// </summary>
        byte[] captureBuffer;
        /// <summary>
        /// Decoded pixels in bitmap order, four bytes each, copied into screenBitmap after every
        /// decode.
        /// </summary>
        byte[] screenBuffer;
        Bitmap screenBitmap;
        /// <summary>
        /// Collects non-capture bytes until a CR or LF ends the line.
        /// </summary>
        StringBuilder asciiLine = new StringBuilder();

        /// <summary>
        /// Set by DS and cleared by DC, DE, DU or a full buffer. Bytes go to captureBuffer only
        /// while it is set and CaptureAddress is below CaptureTotalSize.
        /// </summary>
        bool Capturing = false;
        int CaptureAddress = 0;
        int CaptureTotalSize = 0;

        ToolStrip toolStrip;
        ToolStripButton toolStripButton3;
        ToolStripButton toolStripButton2;
        GroupBox groupBox1;
        ToolStripButton toolStripButton4;
        TextBox txtAddress;
        TextBox txtName;
        Label label2;
        Label label1;
        Label label3;
        TextBox txtStatus;
        ToolStripDropDownButton toolStripDropDownButtonBLE;
        ToolStripButton toolStripButtonPing;
        ToolStripButton toolStripButtonCapture;
        SplitContainer splitContainerScreen;
        ImagePane imagePaneScreen;
        ToolStripProgressBar toolStripProgressBarXfer;
        ToolStripLabel toolStripLabelXfer;
        ObraLio.LogMasterRichTextBox logbox;

        private System.ComponentModel.IContainer components = null;

        public BLEView()
        {
            InitializeComponent();

            // Four bytes per pixel to match Format32bppRgb: 480 * 320 * 4 = 614400 bytes.
            screenBuffer  = new byte[SCREEN_WIDTH * SCREEN_HEIGHT * 4];
            screenBitmap  = new Bitmap(SCREEN_WIDTH, SCREEN_HEIGHT, PixelFormat.Format32bppRgb);
            imagePaneScreen.Image = screenBitmap;

            bleScanner.Start();
        }

        private void toolStripDropDownButtonBLE_DropDownOpening(object sender, EventArgs e)
        {
            // The list is rebuilt on every open, so devices found since the last open appear, and
            // each item carries its device in Tag.
            toolStripDropDownButtonBLE.DropDownItems.Clear();

            foreach (AlvaVik.BleDevice device in bleScanner.deviceList)
            {
                ToolStripItem new_item = toolStripDropDownButtonBLE.DropDownItems.Add(device.name);
                new_item.Tag = device;
                new_item.Click += new EventHandler(itemBleDeviceSelected_ToolStripMenuEvent);
            }

            // The last item deselects. Its Tag is null, which the handler never reads because it
            // matches this item by its text.
            toolStripDropDownButtonBLE.DropDownItems.Add("NOT SELECTED");
            toolStripDropDownButtonBLE.DropDownItems[toolStripDropDownButtonBLE.DropDownItems.Count - 1].Click += new EventHandler(itemBleDeviceSelected_ToolStripMenuEvent);
        }

        public void itemBleDeviceSelected_ToolStripMenuEvent(object sender, EventArgs e)
        {
            ToolStripMenuItem selectedMenuItem = (ToolStripMenuItem)sender;

            /* Change Dropdown Button Text to the selected port */
            toolStripDropDownButtonBLE.Text = selectedMenuItem.Text;

            // Handlers come off the old device first, so its later events no longer reach this
            // view.
            if (SelectedbleDevice != null)
            {
                SelectedbleDevice.OnDeviceConnected    -= SelectedbleDevice_OnDeviceConnected;
                SelectedbleDevice.OnDeviceDisconnected -= SelectedbleDevice_OnDeviceDisconnected;
                SelectedbleDevice.OnReceivedData       -= SelectedbleDevice_OnReceivedData;
            }

            /* Connect Selected Port */
            if (selectedMenuItem.Text == "NOT SELECTED")
            {
                SelectedbleDevice = null;
                txtAddress.Text = "";
                txtName.Text = "";
                txtStatus.Text = "";
            }
            else {
                // Handlers are attached before Connect, so any connect event that Connect raises
                // already reaches this view.
                SelectedbleDevice = (AlvaVik.BleDevice)selectedMenuItem.Tag;
                SelectedbleDevice.OnDeviceConnected    += SelectedbleDevice_OnDeviceConnected;
                SelectedbleDevice.OnDeviceDisconnected += SelectedbleDevice_OnDeviceDisconnected;
                SelectedbleDevice.OnReceivedData       += SelectedbleDevice_OnReceivedData;
                SelectedbleDevice.Connect();
                txtAddress.Text = SelectedbleDevice.address.ToString();
                txtName.Text = SelectedbleDevice.name;
                // The status stays CONNECTING... until the connected or disconnected handler calls
                // UpdateDeviceStatus.
                txtStatus.Text = "CONNECTING...";
            }

        }

        private void SelectedbleDevice_OnReceivedData(object sender, byte[] data, int datasize)
        {
            // Only the first datasize bytes are used. They are copied into a new array, so the
            // queued call reads its own copy and not the data argument.
            byte[] packet = new byte[datasize];
            Array.Copy(data, 0, packet, 0, datasize);

            // BeginInvoke queues the packet for the UI thread without blocking the caller, so all
            // parsing and control updates happen on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ProcessBlePacket(packet)));
            }
            else
            {
                ProcessBlePacket(packet);
            }
        }

        private void ProcessBlePacket(byte[] packet)
        {
            // A one-byte packet holding 0x06 is treated as the reply to the 0x07 ping, even during
            // a capture, so it is never stored as capture data.
            if (packet.Length == 1 && packet[0] == 0x06)
            {
                log("Ping reply 0x6", Color.Lime);
                return;
            }

            int index = 0;
            while (index < packet.Length)
            {
                // Raw mode needs a DN size first. After DS alone, captureBuffer is null and bytes
                // still go to the text line.
                if (Capturing && captureBuffer != null && CaptureTotalSize > 0 && CaptureAddress < CaptureTotalSize)
                {
                    // Copies the smaller of what the capture still needs and what the packet has
                    // left. Example: with a total of 1000, an address of 990 and a 20-byte packet,
                    // 10 bytes fill the buffer and the other 10 go through the text branch below,
                    // where a trailing DC line can be read.
                    int copyCount = CaptureTotalSize - CaptureAddress;
                    if (copyCount > packet.Length - index)
                    {
                        copyCount = packet.Length - index;
                    }

                    Array.Copy(packet, index, captureBuffer, CaptureAddress, copyCount);
                    CaptureAddress += copyCount;
                    index += copyCount;
                    UpdateTransferActivity(copyCount);

                    // Decoding here clears Capturing, so a DC line that follows skips its own
                    // decode.
                    if (CaptureAddress >= CaptureTotalSize)
                    {
                        log("Transfer complete, decoding", Color.Lime);
                        DecodeCompressedScreen();
                        setCaptureStatus(false);
                        toolStripLabelXfer.Text = "done " + CaptureAddress + " bytes";
                        if (toolStripProgressBarXfer.Maximum > 0)
                        {
                            toolStripProgressBarXfer.Value = toolStripProgressBarXfer.Maximum;
                        }
                    }
                }
                else
                {
                    byte asciiByte = packet[index];
                    index++;

                    // CR and LF both end a line and empty lines are dropped, so CR LF yields one
                    // line.
                    if (asciiByte == 10 || asciiByte == 13)
                    {
                        if (asciiLine.Length > 0)
                        {
                            HandleAsciiLine(asciiLine.ToString());
                            asciiLine.Clear();
                        }
                    }
                    else
                    {
                        // Each byte becomes one char, so only single-byte text survives intact.
                        asciiLine.Append((char)asciiByte);
                    }
                }
            }
        }

        private void HandleAsciiLine(string line)
        {
            // DS resets the capture fields, but raw bytes are not accepted until a DN line sets
            // the size; setCaptureStatus also clears any partial text line.
            if (line.StartsWith("DS"))
            {
                captureBuffer    = null;
                CaptureTotalSize = 0;
                CaptureAddress   = 0;
                setCaptureStatus(true);
                log("Capturing started", Color.Lime);
            }
            else if (line.StartsWith("DN"))
            {
                // The size is read from the fourth character on, so "DN 5000" gives 5000. A bad or
                // non-positive size is logged and the capture fields keep their values.
                string sizeText = line.Length > 3 ? line.Substring(3).Trim() : "";
                int parsedSize = 0;
                if (!Int32.TryParse(sizeText, out parsedSize) || parsedSize <= 0)
                {
                    log("DN size parse failed: " + line, Color.Red);
                    return;
                }

                CaptureTotalSize = parsedSize;
                CaptureAddress = 0;
                // The buffer holds exactly the announced size; any bytes past it in a packet fall
                // back to the text path.
                captureBuffer = new byte[CaptureTotalSize];
                toolStripProgressBarXfer.Value = 0;
                toolStripProgressBarXfer.Maximum = CaptureTotalSize;
                toolStripLabelXfer.Text = "0 / " + CaptureTotalSize;
                log("Compressed size: " + CaptureTotalSize + " bytes", Color.Lime);
            }
            else if (line.StartsWith("DC"))
            {
                log("Capture complete", Color.Lime);
                // Both branches decode: either a full buffer, or a partial one whose unreceived
                // bytes are still zero and decode as records with repeat 0, which write no pixels.
                if (Capturing && captureBuffer != null && CaptureAddress >= CaptureTotalSize && CaptureTotalSize > 0)
                {
                    DecodeCompressedScreen();
                }
                else if (Capturing && captureBuffer != null && CaptureAddress > 0)
                {
                    DecodeCompressedScreen();
                }
                setCaptureStatus(false);
                toolStripLabelXfer.Text = "done " + CaptureAddress + " bytes";
                if (toolStripProgressBarXfer.Maximum > 0)
                {
                    toolStripProgressBarXfer.Value = toolStripProgressBarXfer.Maximum;
                }
                if (SelectedbleDevice != null)
                    UpdateDeviceStatus(SelectedbleDevice);
            }
            else if (line.StartsWith("DE"))
            {
                log("Capture error from SC01", Color.Red);
                setCaptureStatus(false);
            }
            else if (line.StartsWith("DU"))
            {
                log("Capture stopped", Color.White);
                setCaptureStatus(false);
            }
            else
            {
                // Any other line is shown in red as plain device text.
                log(line, Color.Red);
            }
        }

        /// <summary>
        /// Decodes captureBuffer as 4-byte records: a colour, then a repeat count, both 16-bit
        /// little-endian. Each record fills that many pixels in scan order. Example: bytes 00 F8 10
        /// 00 write colour 0xF800 into 16 pixels, which is 64 bytes. Each pixel is the colour word
        /// high byte first (RGB565 0x00F8 here), stored as blue, green, red, unused.
        /// </summary>
        private void DecodeCompressedScreen()
        {
            // Fewer than four bytes hold no full record, so the bitmap keeps its last image.
            if (captureBuffer == null || CaptureTotalSize < 4)
            {
                return;
            }

            int srcOffset = 0;
            int dstOffset = 0;
            int dstLimit  = SCREEN_WIDTH * SCREEN_HEIGHT * 4;

            // Clearing first leaves pixels past the last run black and the fourth byte of every
            // pixel zero, since the loop writes only three bytes.
            Array.Clear(screenBuffer, 0, screenBuffer.Length);

            // Stops at the last whole record or once the screen is full, and any trailing one to
            // three bytes are ignored. The 614400 screen bytes hold 153600 pixels.
            while (srcOffset + 4 <= CaptureTotalSize && dstOffset < dstLimit)
            {
                ushort colour = (ushort)(captureBuffer[srcOffset + 0] +
                                         (captureBuffer[srcOffset + 1] << 8));
                srcOffset += 2;

                int repeat = captureBuffer[srcOffset + 0] +
                            (captureBuffer[srcOffset + 1] << 8);
                srcOffset += 2;

                (byte red, byte green, byte blue) = SC01ScreenCtrl.RGB565ToRGB888((ushort)((colour << 8) | (colour >> 8)));
                // A repeat of 0 writes nothing, and a run that passes the screen end is cut at the
                // last pixel.
                for (int i = 0; i < repeat; i++)
                {
                    if (dstOffset + 1 >= dstLimit)
                    {
                        break;
                    }

                    screenBuffer[dstOffset + 0] = blue;
                    screenBuffer[dstOffset + 1] = green;
                    screenBuffer[dstOffset + 2] = red;
                    dstOffset += 4;
                }
            }

            // One block copy works because a row is 480 * 4 = 1920 bytes, already a multiple of 4,
            // so the rows carry no padding.
            BitmapData data = screenBitmap.LockBits(new Rectangle(0, 0, SCREEN_WIDTH, SCREEN_HEIGHT), ImageLockMode.WriteOnly, screenBitmap.PixelFormat);
            Marshal.Copy(screenBuffer, 0, data.Scan0, dstLimit);
            screenBitmap.UnlockBits(data);

            // Invalidate makes the pane repaint with the new bitmap contents.
            imagePaneScreen.Invalidate();
            imagePaneScreen.AutoFit();
        }

        private void SelectedbleDevice_OnDeviceDisconnected(object sender, EventArgs e)
        {
            AlvaVik.BleDevice device = (AlvaVik.BleDevice)sender;
            // Invoke blocks the raising thread until the UI thread has updated the status text.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    UpdateDeviceStatus(device);
                }));
            }
            else
            {
                UpdateDeviceStatus(device);
            }
        }

        private void SelectedbleDevice_OnDeviceConnected(object sender, EventArgs e)
        {
            AlvaVik.BleDevice device = (AlvaVik.BleDevice)sender;
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => {
                     UpdateDeviceStatus(device);
                 }));
            }
            else
            {
                UpdateDeviceStatus(device);
            }
        }

        void UpdateDeviceStatus(AlvaVik.BleDevice device)
        {
            if (SelectedbleDevice == null) return;
            // An event from any device other than the selected one, compared by address, leaves
            // the status untouched.
            if (device.address != SelectedbleDevice.address) return;

            if (!device.status)
            {
                txtStatus.Text = "DISCONNECTED";
            }
            else
            {
                // A connected device is reported with whether it has a write and a notify
                // characteristic; BleReadyToSend needs CanWrite.
                string wrStatus = device.CanWrite  ? "write OK"  : "NO WRITE CHAR";
                string ntStatus = device.CanNotify ? "notify OK" : "NO NOTIFY CHAR";
                txtStatus.Text = "CONNECTED, " + wrStatus + ", " + ntStatus;
            }
        }

        /// <summary>
        /// Adds a newline when the text lacks one, so each call starts a new line in the log pane.
        /// </summary>
        public void log(string text, Color color)
        {
            logbox.addEventDataTD(text, color);
            if (!text.EndsWith("\n"))
            {
                logbox.addEventDataTD("\n", color);
            }
        }

        void UpdateTransferActivity(int packetBytes)
        {
            if (CaptureTotalSize > 0)
            {
                // The value is clamped to the current Maximum before Maximum is set, so Value is
                // never assigned above the bar's range. Example: 3072 of 12288 bytes shows 25%.
                int value = CaptureAddress;
                if (value > toolStripProgressBarXfer.Maximum)
                {
                    value = toolStripProgressBarXfer.Maximum;
                }
                toolStripProgressBarXfer.Maximum = CaptureTotalSize;
                toolStripProgressBarXfer.Value = value;
                int pct = (CaptureAddress * 100) / CaptureTotalSize;
                toolStripLabelXfer.Text = CaptureAddress + " / " + CaptureTotalSize
                                        + "  " + pct + "%  +" + packetBytes;
                txtStatus.Text = "RECEIVING " + pct + "%";
            }
            else
            {
                toolStripLabelXfer.Text = "got " + packetBytes + " bytes";
            }
        }

        void setCaptureStatus(bool capturing)
        {
            Capturing = capturing;
            toolStripButtonCapture.Text = capturing ? "STOP" : "CAPTURE";
            // Starting resets the counters, the buffer and the partial text line. Stopping puts
            // the connection status back in place of RECEIVING n%.
            if (capturing)
            {
                CaptureAddress   = 0;
                CaptureTotalSize = 0;
                captureBuffer    = null;
                asciiLine.Clear();
                toolStripProgressBarXfer.Value = 0;
                toolStripLabelXfer.Text = "waiting...";
            }
            else if (SelectedbleDevice != null)
            {
                UpdateDeviceStatus(SelectedbleDevice);
            }
        }

        /* Check the BLE is the interface used and active */
        private bool BleReadyToSend()
        {
             /* Test if BLE selected */
            if (SelectedbleDevice == null)
            {
                log("Please select a BLE device.", Color.Red);
                return false;
            }
            // status false means not connected; the message repeats the status text as last set by
            // UpdateDeviceStatus.
            if (!SelectedbleDevice.status)
            {
                log("BLE is not connected. Status: " + txtStatus.Text, Color.Red);
                return false;
            }
            if (!SelectedbleDevice.CanWrite)
            {
                log("BLE connected but write characteristic is missing. Re-select the device.", Color.Red);
                return false;
            }
            return true;
        }

        /* The user has clicked the PING button */
        private void toolStripButtonPing_Click(object sender, EventArgs e)
        {
            if (!BleReadyToSend()) return;
            log("Sending PING 0x7", Color.Lime);
            // A one-byte 0x06 packet sent back is logged by ProcessBlePacket as the ping answer.
            SelectedbleDevice.SendDataBufferAsync(new byte[] { 0x07 });
        }

        /* The user has clicked the CAPTURE button */
        private void toolStripButtonCapture_Click(object sender, EventArgs e)
        {
            if (!BleReadyToSend()) return;
            // The button only sends r or R. Capturing changes when the device answers with DS, DC,
            // DE or DU, not here.
            if (Capturing)
                SelectedbleDevice.SendDataBufferAsync(Encoding.ASCII.GetBytes("r\n"));
            else
                SelectedbleDevice.SendDataBufferAsync(Encoding.ASCII.GetBytes("R\n"));
        }

        /* The user has clicked the GET LOG button */
        private void toolStripButtonGetLog_Click(object sender, EventArgs e)
        {
            /* Test if BLE selected */
            if (SelectedbleDevice == null)
            {
                logbox.AppendText("Please select device.\n");
            }
            else
            {
                // Only a selected device is required here; unlike PING and CAPTURE, connection and
                // write support are not checked first.
                SelectedbleDevice.SendDataBufferAsync(Encoding.ASCII.GetBytes("D0*\n"));
            }
        }

        /* The user has clicked the CLEAR LOG button */
        private void toolStripButtonClearLog_Click(object sender, EventArgs e)
        {
           /* Test if BLE selected */
            if (SelectedbleDevice == null)
            {
                logbox.AppendText("Please select device.\n");
            }
            else
            {
                SelectedbleDevice.SendDataBufferAsync(Encoding.ASCII.GetBytes("D1*\n"));
            }
        }

        private void toolStripButtonSaveLog_Click(object sender, EventArgs e)
        {
            using SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "Log files (*.txt)|*.txt|All files (*.*)|*.*";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                System.IO.File.WriteAllText(saveFileDialog1.FileName, logbox.toString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The scanner started in the constructor stops with the view.
            if (disposing)
            {
                bleScanner.Stop();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tool strip, device fields, image pane and log pane, and wires the drop-down
        /// and every button to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            toolStrip = new ToolStrip();
            toolStripDropDownButtonBLE = new ToolStripDropDownButton();
            toolStripButtonPing = new ToolStripButton();
            toolStripButtonCapture = new ToolStripButton();
            toolStripButton3 = new ToolStripButton();
            toolStripButton2 = new ToolStripButton();
            toolStripButton4 = new ToolStripButton();
            toolStripProgressBarXfer = new ToolStripProgressBar();
            toolStripLabelXfer = new ToolStripLabel();
            groupBox1 = new GroupBox();
            txtStatus = new TextBox();
            txtAddress = new TextBox();
            txtName = new TextBox();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            splitContainerScreen = new SplitContainer();
            imagePaneScreen = new ImagePane();
            logbox = new ObraLio.LogMasterRichTextBox();
            toolStrip.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerScreen).BeginInit();
            splitContainerScreen.Panel1.SuspendLayout();
            splitContainerScreen.Panel2.SuspendLayout();
            splitContainerScreen.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip
            // 
            toolStrip.Font = new Font("Segoe UI", 14F);
            toolStrip.ImageScalingSize = new Size(24, 24);
            toolStrip.Items.AddRange(new ToolStripItem[] { toolStripDropDownButtonBLE, toolStripButtonPing, toolStripButtonCapture, toolStripButton3, toolStripButton2, toolStripButton4, toolStripProgressBarXfer, toolStripLabelXfer });
            toolStrip.Location = new System.Drawing.Point(0, 0);
            toolStrip.Name = "toolStrip";
            toolStrip.Size = new Size(588, 71);
            toolStrip.TabIndex = 1;
            toolStrip.Text = "toolStrip1";
            // 
            // toolStripDropDownButtonBLE
            // 
            toolStripDropDownButtonBLE.Image = (Image)SharpSerialDisplay.Properties.Resources.ble;
            toolStripDropDownButtonBLE.ImageScaling = ToolStripItemImageScaling.None;
            toolStripDropDownButtonBLE.ImageTransparentColor = Color.Magenta;
            toolStripDropDownButtonBLE.Name = "toolStripDropDownButtonBLE";
            toolStripDropDownButtonBLE.Size = new Size(66, 68);
            toolStripDropDownButtonBLE.Text = "BLE";
            toolStripDropDownButtonBLE.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripDropDownButtonBLE.DropDownOpening += toolStripDropDownButtonBLE_DropDownOpening;
            // 
            // toolStripButtonPing
            // 
            toolStripButtonPing.Image = (Image)SharpSerialDisplay.Properties.Resources.ping_32x32;
            toolStripButtonPing.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonPing.ImageTransparentColor = Color.Magenta;
            toolStripButtonPing.Name = "toolStripButtonPing";
            toolStripButtonPing.Size = new Size(80, 68);
            toolStripButtonPing.Text = "PING";
            toolStripButtonPing.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonPing.Click += toolStripButtonPing_Click;
            // 
            // toolStripButtonCapture
            // 
            toolStripButtonCapture.Image = (Image)SharpSerialDisplay.Properties.Resources.capture;
            toolStripButtonCapture.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonCapture.ImageTransparentColor = Color.Magenta;
            toolStripButtonCapture.Name = "toolStripButtonCapture";
            toolStripButtonCapture.Size = new Size(111, 68);
            toolStripButtonCapture.Text = "CAPTURE";
            toolStripButtonCapture.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButtonCapture.Click += toolStripButtonCapture_Click;
            // 
            // toolStripButton3
            // 
            toolStripButton3.Image = (Image)SharpSerialDisplay.Properties.Resources.clipboard_32x32;
            toolStripButton3.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButton3.ImageTransparentColor = Color.Magenta;
            toolStripButton3.Name = "toolStripButton3";
            toolStripButton3.Size = new Size(111, 68);
            toolStripButton3.Text = "GET LOG";
            toolStripButton3.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButton3.Click += toolStripButtonGetLog_Click;
            // 
            // toolStripButton2
            // 
            toolStripButton2.Image = (Image)SharpSerialDisplay.Properties.Resources.clear;
            toolStripButton2.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButton2.ImageTransparentColor = Color.Magenta;
            toolStripButton2.Name = "toolStripButton2";
            toolStripButton2.Size = new Size(86, 68);
            toolStripButton2.Text = "CLEAR";
            toolStripButton2.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButton2.Click += toolStripButtonClearLog_Click;
            // 
            // toolStripButton4
            // 
            toolStripButton4.Image = (Image)SharpSerialDisplay.Properties.Resources.save_32x32;
            toolStripButton4.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButton4.ImageTransparentColor = Color.Magenta;
            toolStripButton4.Name = "toolStripButton4";
            toolStripButton4.Size = new Size(72, 68);
            toolStripButton4.Text = "SAVE";
            toolStripButton4.TextImageRelation = TextImageRelation.ImageAboveText;
            toolStripButton4.Click += toolStripButtonSaveLog_Click;
            // 
            // toolStripProgressBarXfer
            // 
            toolStripProgressBarXfer.Name = "toolStripProgressBarXfer";
            toolStripProgressBarXfer.Size = new Size(160, 64);
            toolStripProgressBarXfer.Style = ProgressBarStyle.Continuous;
            // 
            // toolStripLabelXfer
            // 
            toolStripLabelXfer.Name = "toolStripLabelXfer";
            toolStripLabelXfer.Size = new Size(80, 68);
            toolStripLabelXfer.Text = "idle";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(txtStatus);
            groupBox1.Controls.Add(txtAddress);
            groupBox1.Controls.Add(txtName);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Location = new System.Drawing.Point(10, 79);
            groupBox1.Margin = new Padding(2);
            groupBox1.Name = "groupBox1";
            groupBox1.Padding = new Padding(2);
            groupBox1.Size = new Size(572, 120);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "BLE DEVICE";
            // 
            // txtStatus
            // 
            txtStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtStatus.Location = new System.Drawing.Point(126, 80);
            txtStatus.Margin = new Padding(2);
            txtStatus.Name = "txtStatus";
            txtStatus.ReadOnly = true;
            txtStatus.Size = new Size(431, 34);
            txtStatus.TabIndex = 1;
            // 
            // txtAddress
            // 
            txtAddress.AcceptsReturn = true;
            txtAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtAddress.Location = new System.Drawing.Point(126, 52);
            txtAddress.Margin = new Padding(2);
            txtAddress.Name = "txtAddress";
            txtAddress.ReadOnly = true;
            txtAddress.Size = new Size(431, 34);
            txtAddress.TabIndex = 1;
            // 
            // txtName
            // 
            txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtName.Location = new System.Drawing.Point(126, 32);
            txtName.Margin = new Padding(2);
            txtName.Name = "txtName";
            txtName.ReadOnly = true;
            txtName.Size = new Size(431, 34);
            txtName.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(17, 83);
            label3.Margin = new Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new Size(69, 28);
            label3.TabIndex = 0;
            label3.Text = "Status:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(17, 55);
            label2.Margin = new Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new Size(86, 28);
            label2.TabIndex = 0;
            label2.Text = "Address:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(17, 38);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(68, 28);
            label1.TabIndex = 0;
            label1.Text = "Name:";
            // 
            // splitContainerScreen
            // 
            splitContainerScreen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainerScreen.Location = new System.Drawing.Point(10, 204);
            splitContainerScreen.Name = "splitContainerScreen";
            splitContainerScreen.Orientation = Orientation.Horizontal;
            // 
            // splitContainerScreen.Panel1
            // 
            splitContainerScreen.Panel1.Controls.Add(imagePaneScreen);
            // 
            // splitContainerScreen.Panel2
            // 
            splitContainerScreen.Panel2.Controls.Add(logbox);
            splitContainerScreen.Size = new Size(572, 530);
            splitContainerScreen.SplitterDistance = 280;
            splitContainerScreen.TabIndex = 4;
            // 
            // imagePaneScreen
            // 
            imagePaneScreen.BackColor = Color.Black;
            imagePaneScreen.Dock = DockStyle.Fill;
            imagePaneScreen.Image = null;
            imagePaneScreen.Location = new System.Drawing.Point(0, 0);
            imagePaneScreen.Name = "imagePaneScreen";
            imagePaneScreen.Rotate = 0F;
            imagePaneScreen.Size = new Size(572, 280);
            imagePaneScreen.TabIndex = 0;
            imagePaneScreen.WaterMarkBackColor = Color.Gray;
            imagePaneScreen.WaterMarkFont = new Font("Arial", 16F);
            imagePaneScreen.WaterMarkForeColor = Color.Black;
            imagePaneScreen.WaterMarkText = "";
            imagePaneScreen.WaterMarkWallpaper = false;
            // 
            // logbox
            // 
            logbox.Csv_Column_NAMES = new string[] { "Column1", "Column2", "Column3", "Column4", "Column5", "Column6", "Column7", "Column8", "Column9", "Column10" };
            logbox.CSV_Columns_Count = 0;
            logbox.DEFAULT_FILENAME = "";
            logbox.DEFAULT_FILETYPE = "Html Files|*.htm;*.html|Rich Text Files|*.rtf|Plain Text File|*.txt|All Files|*.*";
            logbox.Dock = DockStyle.Fill;
            logbox.InstallPath = "c:\\repetrel";
            logbox.Location = new System.Drawing.Point(0, 0);
            logbox.LOG_Directory = "C:\\Program Files (x86)\\Microsoft Visual Studio\\2019\\Professional\\Common7\\Log Files";
            logbox.LOG_ERRORS = false;
            logbox.LOG_EVENT_DATA = false;
            logbox.LOG_EVENTS = false;
            logbox.LOG_RAW_DATA = false;
            logbox.Margin = new Padding(3, 4, 3, 4);
            logbox.Name = "logbox";
            logbox.SHOW_ERRORS = true;
            logbox.SHOW_EVENT_DATA = true;
            logbox.SHOW_EVENTS = true;
            logbox.SHOW_RAW_DATA = true;
            logbox.SHOW_ToolStrip = false;
            logbox.Size = new Size(572, 246);
            logbox.TabIndex = 3;
            logbox.VT100_Font = new Font("Courier New", 14F, FontStyle.Bold);
            logbox.WORD_WRAP = false;
            // 
            // BLEView
            // 
            AutoScaleDimensions = new SizeF(120F, 120F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(splitContainerScreen);
            Controls.Add(groupBox1);
            Controls.Add(toolStrip);
            Font = new Font("Segoe UI", 12F);
            Margin = new Padding(2);
            Name = "BLEView";
            Size = new Size(588, 738);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            splitContainerScreen.Panel1.ResumeLayout(false);
            splitContainerScreen.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerScreen).EndInit();
            splitContainerScreen.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
