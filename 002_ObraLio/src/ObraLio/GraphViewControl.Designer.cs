namespace ObraLio
{
    partial class GraphViewControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.timer = new System.Windows.Forms.Timer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newDataSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveFirst = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMovePrevious = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFitRanage = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoominH = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomoutH = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoominV = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomoutV = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFitXYAxis = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.toolStrip1.BackColor = System.Drawing.Color.LightGray;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripSeparator1,
            this.toolStripButtonMoveFirst,
            this.toolStripButtonMovePrevious,
            this.toolStripButtonMoveNext,
            this.toolStripButtonMoveLast,
            this.toolStripSeparator2,
            this.toolStripButtonMoveDown,
            this.toolStripButtonMoveUp,
            this.toolStripSeparator3,
            this.toolStripButtonFitXYAxis,
            this.toolStripButtonMoveCenter,
            this.toolStripButtonFitRanage,
            this.toolStripButtonZoominH,
            this.toolStripButtonZoomoutH,
            this.toolStripButtonZoominV,
            this.toolStripButtonZoomoutV,
            this.toolStripSeparator4,
            this.toolStripButtonReset});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(792, 32);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 32);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 32);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 32);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 32);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToFileToolStripMenuItem,
            this.newDataSetToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(212, 72);
            // 
            // saveToFileToolStripMenuItem
            // 
            this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
            this.saveToFileToolStripMenuItem.Size = new System.Drawing.Size(211, 34);
            this.saveToFileToolStripMenuItem.Text = "Save to file";
            this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.saveToFileToolStripMenuItem_Click);
            // 
            // newDataSetToolStripMenuItem
            // 
            this.newDataSetToolStripMenuItem.Name = "newDataSetToolStripMenuItem";
            this.newDataSetToolStripMenuItem.Size = new System.Drawing.Size(211, 34);
            this.newDataSetToolStripMenuItem.Text = "New Data set";
            this.newDataSetToolStripMenuItem.Click += new System.EventHandler(this.newDataSetToolStripMenuItem_Click);
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpen.Image = global::ObraLio.Properties.Resources.open_24x24;
            this.toolStripButtonOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonOpen.Text = "Open Data";
            this.toolStripButtonOpen.Click += new System.EventHandler(this.toolStripButtonOpen_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Image = global::ObraLio.Properties.Resources.save_24x24;
            this.toolStripButtonSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonSave.Text = "Save Data";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripButtonMoveFirst
            // 
            this.toolStripButtonMoveFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveFirst.Image = global::ObraLio.Properties.Resources.first_24x24;
            this.toolStripButtonMoveFirst.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMoveFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveFirst.Name = "toolStripButtonMoveFirst";
            this.toolStripButtonMoveFirst.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonMoveFirst.ToolTipText = "Move First ";
            this.toolStripButtonMoveFirst.Click += new System.EventHandler(this.toolStripButtonMoveFirst_Click);
            // 
            // toolStripButtonMovePrevious
            // 
            this.toolStripButtonMovePrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMovePrevious.Image = global::ObraLio.Properties.Resources.moveleft_24x24;
            this.toolStripButtonMovePrevious.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMovePrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMovePrevious.Name = "toolStripButtonMovePrevious";
            this.toolStripButtonMovePrevious.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonMovePrevious.Text = "Move Previous";
            this.toolStripButtonMovePrevious.ToolTipText = "Move Backward ";
            this.toolStripButtonMovePrevious.Click += new System.EventHandler(this.toolStripButtonMovePrevious_Click);
            // 
            // toolStripButtonMoveNext
            // 
            this.toolStripButtonMoveNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveNext.Image = global::ObraLio.Properties.Resources.moveright_24x24;
            this.toolStripButtonMoveNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMoveNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveNext.Name = "toolStripButtonMoveNext";
            this.toolStripButtonMoveNext.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonMoveNext.ToolTipText = "Move Forward";
            this.toolStripButtonMoveNext.Click += new System.EventHandler(this.toolStripButtonMoveNext_Click);
            // 
            // toolStripButtonMoveLast
            // 
            this.toolStripButtonMoveLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveLast.Image = global::ObraLio.Properties.Resources.last_24x24;
            this.toolStripButtonMoveLast.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMoveLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveLast.Name = "toolStripButtonMoveLast";
            this.toolStripButtonMoveLast.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonMoveLast.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.toolStripButtonMoveLast.ToolTipText = "Move Last";
            this.toolStripButtonMoveLast.Click += new System.EventHandler(this.toolStripButtonMoveLast_Click);
            // 
            // toolStripButtonMoveDown
            // 
            this.toolStripButtonMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveDown.Image = global::ObraLio.Properties.Resources.movedown_24x24;
            this.toolStripButtonMoveDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveDown.Name = "toolStripButtonMoveDown";
            this.toolStripButtonMoveDown.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonMoveDown.Text = "toolStripButtonYAsixDown";
            this.toolStripButtonMoveDown.ToolTipText = "Down Y Axis";
            this.toolStripButtonMoveDown.Click += new System.EventHandler(this.toolStripButtonMoveDown_Click);
            // 
            // toolStripButtonMoveUp
            // 
            this.toolStripButtonMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveUp.Image = global::ObraLio.Properties.Resources.moveup_24x24;
            this.toolStripButtonMoveUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveUp.Name = "toolStripButtonMoveUp";
            this.toolStripButtonMoveUp.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonMoveUp.Text = "Up Y Axis";
            this.toolStripButtonMoveUp.Click += new System.EventHandler(this.toolStripButtonMoveUp_Click);
            // 
            // toolStripButtonMoveCenter
            // 
            this.toolStripButtonMoveCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveCenter.Image = global::ObraLio.Properties.Resources.xfit_24x24;
            this.toolStripButtonMoveCenter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonMoveCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMoveCenter.Name = "toolStripButtonMoveCenter";
            this.toolStripButtonMoveCenter.Size = new System.Drawing.Size(29, 29);
            this.toolStripButtonMoveCenter.ToolTipText = "Fit Range on X Asis";
            this.toolStripButtonMoveCenter.Click += new System.EventHandler(this.toolStripButtonXFitRange_Click);
            // 
            // toolStripButtonFitRanage
            // 
            this.toolStripButtonFitRanage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFitRanage.Image = global::ObraLio.Properties.Resources.fit_24x24;
            this.toolStripButtonFitRanage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFitRanage.Name = "toolStripButtonFitRanage";
            this.toolStripButtonFitRanage.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonFitRanage.Text = "Fit Range on Y Axis";
            this.toolStripButtonFitRanage.Click += new System.EventHandler(this.toolStripButtonYFitRanage_Click);
            // 
            // toolStripButtonZoominH
            // 
            this.toolStripButtonZoominH.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoominH.Image = global::ObraLio.Properties.Resources.zoominh_24x24;
            this.toolStripButtonZoominH.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoominH.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoominH.Name = "toolStripButtonZoominH";
            this.toolStripButtonZoominH.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonZoominH.Text = "toolStripButtonZoominH";
            this.toolStripButtonZoominH.ToolTipText = "Zoom in X Axis";
            this.toolStripButtonZoominH.Click += new System.EventHandler(this.toolStripButtonZoominH_Click);
            // 
            // toolStripButtonZoomoutH
            // 
            this.toolStripButtonZoomoutH.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomoutH.Image = global::ObraLio.Properties.Resources.zoomouth_24x24;
            this.toolStripButtonZoomoutH.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomoutH.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoomoutH.Name = "toolStripButtonZoomoutH";
            this.toolStripButtonZoomoutH.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonZoomoutH.Text = "toolStripButtonZoomoutH";
            this.toolStripButtonZoomoutH.ToolTipText = "Zoom out X Axis";
            this.toolStripButtonZoomoutH.Click += new System.EventHandler(this.toolStripButtonZoomoutH_Click);
            // 
            // toolStripButtonZoominV
            // 
            this.toolStripButtonZoominV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoominV.Image = global::ObraLio.Properties.Resources.zoominv_24x24;
            this.toolStripButtonZoominV.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoominV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoominV.Name = "toolStripButtonZoominV";
            this.toolStripButtonZoominV.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonZoominV.Text = "toolStripButtonZoominV";
            this.toolStripButtonZoominV.ToolTipText = "Zoom in Y Axis";
            this.toolStripButtonZoominV.Click += new System.EventHandler(this.toolStripButtonZoominV_Click);
            // 
            // toolStripButtonZoomoutV
            // 
            this.toolStripButtonZoomoutV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomoutV.Image = global::ObraLio.Properties.Resources.zoomoutv_24x24;
            this.toolStripButtonZoomoutV.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomoutV.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonZoomoutV.Name = "toolStripButtonZoomoutV";
            this.toolStripButtonZoomoutV.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonZoomoutV.Text = "toolStripButtonZoomoutV";
            this.toolStripButtonZoomoutV.ToolTipText = "Zoom out Y Axis";
            this.toolStripButtonZoomoutV.Click += new System.EventHandler(this.toolStripButtonZoomoutV_Click);
            // 
            // toolStripButtonReset
            // 
            this.toolStripButtonReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReset.Image = global::ObraLio.Properties.Resources.reset_24x24;
            this.toolStripButtonReset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReset.Name = "toolStripButtonReset";
            this.toolStripButtonReset.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonReset.Text = "toolStripButtonReset";
            this.toolStripButtonReset.ToolTipText = "Clear graph data";
            this.toolStripButtonReset.Click += new System.EventHandler(this.toolStripButtonReset_Click);
            // 
            // toolStripButtonFitXYAxis
            // 
            this.toolStripButtonFitXYAxis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFitXYAxis.Image = global::ObraLio.Properties.Resources.fit_vh_24x24;
            this.toolStripButtonFitXYAxis.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFitXYAxis.Name = "toolStripButtonFitXYAxis";
            this.toolStripButtonFitXYAxis.Size = new System.Drawing.Size(28, 29);
            this.toolStripButtonFitXYAxis.Text = "toolStripButton1";
            this.toolStripButtonFitXYAxis.ToolTipText = "Fit Range on both X and Y Asis";
            this.toolStripButtonFitXYAxis.Click += new System.EventHandler(this.toolStripButtonFitXYAxis_Click);
            // 
            // GraphViewControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ContextMenuStrip = this.contextMenuStrip;
            this.Controls.Add(this.toolStrip1);
            this.Name = "GraphViewControl";
            this.Size = new System.Drawing.Size(792, 261);
            this.Load += new System.EventHandler(this.GraphViewControl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GraphViewControl_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GraphViewControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphViewControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GraphViewControl_MouseUp);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveFirst;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveCenter;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveLast;
        private System.Windows.Forms.ToolStripButton toolStripButtonMovePrevious;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveNext;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveDown;
        private System.Windows.Forms.ToolStripButton toolStripButtonMoveUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoominH;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoominV;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomoutH;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomoutV;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonReset;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem saveToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newDataSetToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripButton toolStripButtonFitRanage;
        private System.Windows.Forms.ToolStripButton toolStripButtonFitXYAxis;
    }
}
