namespace SharpSerialDisplay
{
    partial class SC01ScreenCtrl
    {
        private ObraLio.LogMasterRichTextBox logBox;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Timer timerReceive;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Timer timerDraw;
        private ImagePane imagePane;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonCom;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonBaud;
        private System.Windows.Forms.ToolStripButton toolStripButtonPING;
        private System.Windows.Forms.ToolStripButton toolStripButtonCapture;
        private System.Windows.Forms.ToolStripButton toolStripButtonApply;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToImageToolStripMenuItem;
        private System.IO.Ports.SerialPort serialPort;
        private System.Windows.Forms.ToolStripMenuItem cOPYMagnifiedIMAGEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sAVEIMAGEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScaledImageSave;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopyImage;
        private System.Windows.Forms.ToolStripButton toolStripButtonGcode;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.logBox = new ObraLio.LogMasterRichTextBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.timerReceive = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.imagePane = new ImagePane();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.timerDraw = new System.Windows.Forms.Timer(this.components);
            this.serialPort = new System.IO.Ports.SerialPort(this.components);
            this.toolStripMenuItemCopyImage = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cOPYMagnifiedIMAGEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sAVEIMAGEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemScaledImageSave = new System.Windows.Forms.ToolStripMenuItem();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonCom = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButtonBaud = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripButtonPING = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCapture = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonApply = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGcode = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // logBox
            // 
            this.logBox.Csv_Column_NAMES = new string[] {
        "Column1",
        "Column2",
        "Column3",
        "Column4",
        "Column5",
        "Column6",
        "Column7",
        "Column8",
        "Column9",
        "Column10"};
            this.logBox.CSV_Columns_Count = 0;
            this.logBox.DEFAULT_FILENAME = "";
            this.logBox.DEFAULT_FILETYPE = "Html Files|*.htm;*.html|Rich Text Files|*.rtf|Plain Text File|*.txt|All Files|*.*";
            this.logBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logBox.InstallPath = "c:\\repetrel";
            this.logBox.Location = new System.Drawing.Point(0, 0);
            this.logBox.LOG_Directory = "C:\\Program Files (x86)\\Microsoft Visual Studio\\2019\\Professional\\Common7\\Log Files";
            this.logBox.LOG_ERRORS = false;
            this.logBox.LOG_EVENT_DATA = false;
            this.logBox.LOG_EVENTS = false;
            this.logBox.LOG_RAW_DATA = false;
            this.logBox.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.logBox.Name = "logBox";
            this.logBox.SHOW_ERRORS = true;
            this.logBox.SHOW_EVENT_DATA = true;
            this.logBox.SHOW_EVENTS = true;
            this.logBox.SHOW_RAW_DATA = true;
            this.logBox.SHOW_ToolStrip = false;
            this.logBox.Size = new System.Drawing.Size(745, 378);
            this.logBox.TabIndex = 1;
            this.logBox.VT100_Font = new System.Drawing.Font("Courier New", 14F, System.Drawing.FontStyle.Bold);
            this.logBox.WORD_WRAP = false;
            // 
            // timer
            // 
            this.timer.Interval = 1;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // timerReceive
            // 
            this.timerReceive.Interval = 1;
            this.timerReceive.Tick += new System.EventHandler(this.timerReceive_Tick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.imagePane);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.logBox);
            this.splitContainer1.Size = new System.Drawing.Size(745, 762);
            this.splitContainer1.SplitterDistance = 380;
            this.splitContainer1.TabIndex = 574;
            // 
            // imagePane
            // 
            this.imagePane.BackColor = System.Drawing.Color.Black;
            this.imagePane.ContextMenuStrip = this.contextMenuStrip1;
            this.imagePane.Cursor = System.Windows.Forms.Cursors.Default;
            this.imagePane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imagePane.Image = null;
            this.imagePane.Location = new System.Drawing.Point(0, 86);
            this.imagePane.Name = "imagePane";
            this.imagePane.Rotate = 0F;
            this.imagePane.Size = new System.Drawing.Size(745, 294);
            this.imagePane.TabIndex = 3;
            this.imagePane.WaterMarkBackColor = System.Drawing.Color.Gray;
            this.imagePane.WaterMarkFont = new System.Drawing.Font("Arial", 16F);
            this.imagePane.WaterMarkForeColor = System.Drawing.Color.Black;
            this.imagePane.WaterMarkText = "";
            this.imagePane.WaterMarkWallpaper = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopyImage,
            this.copyToolStripMenuItem,
            this.cOPYMagnifiedIMAGEToolStripMenuItem,
            this.sAVEIMAGEToolStripMenuItem,
            this.saveToImageToolStripMenuItem,
            this.toolStripMenuItemScaledImageSave,
            this.resetToolStripMenuItem,
            this.clearToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(489, 420);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonCom,
            this.toolStripDropDownButtonBaud,
            this.toolStripButtonPING,
            this.toolStripButtonCapture,
            this.toolStripButtonApply,
            this.toolStripButtonGcode});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(745, 86);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // timerDraw
            // 
            this.timerDraw.Enabled = true;
            this.timerDraw.Interval = 10;
            this.timerDraw.Tick += new System.EventHandler(this.timerDraw_Tick);
            // 
            // serialPort
            // 
            this.serialPort.BaudRate = 115200;
            this.serialPort.ReadBufferSize = 256000;
            // 
            // toolStripMenuItemCopyImage
            // 
            this.toolStripMenuItemCopyImage.Image = global::SharpSerialDisplay.Properties.Resources.copy_32x32;
            this.toolStripMenuItemCopyImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemCopyImage.Name = "toolStripMenuItemCopyImage";
            this.toolStripMenuItemCopyImage.Size = new System.Drawing.Size(488, 52);
            this.toolStripMenuItemCopyImage.Text = "COPY IMAGE";
            this.toolStripMenuItemCopyImage.Click += new System.EventHandler(this.copyImagetoolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::SharpSerialDisplay.Properties.Resources.copy_32x32;
            this.copyToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(488, 52);
            this.copyToolStripMenuItem.Text = "COPY DISPLAY IMAGE";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyDisplayImagetoolStripMenuItem_Click);
            // 
            // cOPYMagnifiedIMAGEToolStripMenuItem
            // 
            this.cOPYMagnifiedIMAGEToolStripMenuItem.Image = global::SharpSerialDisplay.Properties.Resources.copy_32x32;
            this.cOPYMagnifiedIMAGEToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cOPYMagnifiedIMAGEToolStripMenuItem.Name = "cOPYMagnifiedIMAGEToolStripMenuItem";
            this.cOPYMagnifiedIMAGEToolStripMenuItem.Size = new System.Drawing.Size(488, 52);
            this.cOPYMagnifiedIMAGEToolStripMenuItem.Text = "COPY MAGNIFIED IMAGE ";
            this.cOPYMagnifiedIMAGEToolStripMenuItem.Click += new System.EventHandler(this.copyMagnifiedImageToolStripMenuItem_Click);
            // 
            // sAVEIMAGEToolStripMenuItem
            // 
            this.sAVEIMAGEToolStripMenuItem.Image = global::SharpSerialDisplay.Properties.Resources.save_32x32;
            this.sAVEIMAGEToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.sAVEIMAGEToolStripMenuItem.Name = "sAVEIMAGEToolStripMenuItem";
            this.sAVEIMAGEToolStripMenuItem.Size = new System.Drawing.Size(488, 52);
            this.sAVEIMAGEToolStripMenuItem.Text = "SAVE IMAGE";
            this.sAVEIMAGEToolStripMenuItem.Click += new System.EventHandler(this.saveToImageToolStripMenuItem_Click);
            // 
            // saveToImageToolStripMenuItem
            // 
            this.saveToImageToolStripMenuItem.Image = global::SharpSerialDisplay.Properties.Resources.save_32x32;
            this.saveToImageToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToImageToolStripMenuItem.Name = "saveToImageToolStripMenuItem";
            this.saveToImageToolStripMenuItem.Size = new System.Drawing.Size(488, 52);
            this.saveToImageToolStripMenuItem.Text = "SAVE DISPLAY IMAGE";
            this.saveToImageToolStripMenuItem.Click += new System.EventHandler(this.saveDisplayImageToolStripMenuItem_Click);
            // 
            // toolStripMenuItemScaledImageSave
            // 
            this.toolStripMenuItemScaledImageSave.Image = global::SharpSerialDisplay.Properties.Resources.save_32x32;
            this.toolStripMenuItemScaledImageSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItemScaledImageSave.Name = "toolStripMenuItemScaledImageSave";
            this.toolStripMenuItemScaledImageSave.Size = new System.Drawing.Size(488, 52);
            this.toolStripMenuItemScaledImageSave.Text = "SAVE MAGNIFIED IMAGE";
            this.toolStripMenuItemScaledImageSave.Click += new System.EventHandler(this.saveMagnifiedImagetoolStripMenuItem_Click);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Image = global::SharpSerialDisplay.Properties.Resources.reset;
            this.resetToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(488, 52);
            this.resetToolStripMenuItem.Text = "HOME VIEW";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Image = global::SharpSerialDisplay.Properties.Resources.clear;
            this.clearToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(488, 52);
            this.clearToolStripMenuItem.Text = "CLEAR";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.cLEARToolStripMenuItem_Click);
            // 
            // toolStripDropDownButtonCom
            // 
            this.toolStripDropDownButtonCom.Image = global::SharpSerialDisplay.Properties.Resources.connector_32x32;
            this.toolStripDropDownButtonCom.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButtonCom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonCom.Name = "toolStripDropDownButtonCom";
            this.toolStripDropDownButtonCom.Size = new System.Drawing.Size(127, 81);
            this.toolStripDropDownButtonCom.Text = "COM1";
            this.toolStripDropDownButtonCom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDropDownButtonCom.DropDownOpening += new System.EventHandler(this.cOMToolStripMenuItem_DropDownOpening);
            // 
            // toolStripDropDownButtonBaud
            // 
            this.toolStripDropDownButtonBaud.Image = global::SharpSerialDisplay.Properties.Resources.band_32x32;
            this.toolStripDropDownButtonBaud.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButtonBaud.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonBaud.Name = "toolStripDropDownButtonBaud";
            this.toolStripDropDownButtonBaud.Size = new System.Drawing.Size(140, 81);
            this.toolStripDropDownButtonBaud.Text = "115200";
            this.toolStripDropDownButtonBaud.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripButtonPING
            // 
            this.toolStripButtonPING.Image = global::SharpSerialDisplay.Properties.Resources.ping_32x32;
            this.toolStripButtonPING.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPING.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPING.Name = "toolStripButtonPING";
            this.toolStripButtonPING.Size = new System.Drawing.Size(97, 81);
            this.toolStripButtonPING.Text = "PING";
            this.toolStripButtonPING.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPING.Click += new System.EventHandler(this.pINGToolStripMenuItem_Click);
            // 
            // toolStripButtonCapture
            // 
            this.toolStripButtonCapture.Image = global::SharpSerialDisplay.Properties.Resources.capture;
            this.toolStripButtonCapture.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCapture.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCapture.Name = "toolStripButtonCapture";
            this.toolStripButtonCapture.Size = new System.Drawing.Size(157, 81);
            this.toolStripButtonCapture.Text = "CAPTURE";
            this.toolStripButtonCapture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonCapture.Click += new System.EventHandler(this.cAPTUREToolStripMenuItem_Click);
            // 
            // toolStripButtonApply
            // 
            this.toolStripButtonApply.Image = global::SharpSerialDisplay.Properties.Resources.save_32x32;
            this.toolStripButtonApply.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonApply.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonApply.Name = "toolStripButtonApply";
            this.toolStripButtonApply.Size = new System.Drawing.Size(112, 81);
            this.toolStripButtonApply.Text = "APPLY";
            this.toolStripButtonApply.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonApply.Click += new System.EventHandler(this.toolStripButtonApply_Click);
            // 
            // toolStripButtonGcode
            // 
            this.toolStripButtonGcode.Image = global::SharpSerialDisplay.Properties.Resources.file_gcode;
            this.toolStripButtonGcode.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonGcode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonGcode.Name = "toolStripButtonGcode";
            this.toolStripButtonGcode.Size = new System.Drawing.Size(127, 81);
            this.toolStripButtonGcode.Text = "GCODE";
            this.toolStripButtonGcode.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonGcode.Click += new System.EventHandler(this.toolStripButtonGcode_Click);
            // 
            // SC01ScreenCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SC01ScreenCtrl";
            this.Size = new System.Drawing.Size(745, 762);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
