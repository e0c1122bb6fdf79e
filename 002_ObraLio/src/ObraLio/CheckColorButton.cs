/*
 * A user control filled by one flat button that acts as a toggle with a chosen color. The button
 * shows the stored color only while both Live and Checked are true, and gray otherwise. Each
 * setter of Checked, Color and Live repaints through RefreshControl. A left press toggles the
 * check and raises CheckedHandler, and a right press on a checked control opens a color picker and
 * then raises ClickedHandler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObraLio
{
    public class CheckColorButton : UserControl
    {

        private bool _checked = false;
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
                RefreshControl();
            }
        }

        public bool live = false;
        public bool EnabledColor { set; get; } = true;

        public Color _color;
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                RefreshControl();
            }
        }

        public bool Live { 
            get {
                return live;
            }
            set {
                live = value;
                RefreshControl();
            }
        }

        public string Text
        {
            get
            {
                return button.Text;
            }
            set
            {
                button.Text = value;
            }
        }

        public event EventHandler CheckedHandler;
        public event EventHandler ClickedHandler;

        private System.Windows.Forms.Button button;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Until Checked, Color or Live is first set, the button keeps the red back color given in
        /// InitializeComponent, because RefreshControl is not called here.
        /// </summary>
        public CheckColorButton()
        {
            InitializeComponent();
        }

        public void RefreshControl()
        {
            Color bg = (Live && _checked) ? _color : Color.Gray;
            button.BackColor = bg;

            // Hover and press colors are set to the same value so the flat button keeps one color
            // under the mouse.
            button.FlatAppearance.MouseOverBackColor = bg;
            button.FlatAppearance.MouseDownBackColor = bg;

        }

        private void button_MouseDown(object sender, MouseEventArgs e)
        {
            // While not Live, presses of any mouse button are ignored, so neither event is raised.
            if (!Live) return;

            if (e.Button == MouseButtons.Right)
            {
                if (!Checked) return;
                ColorDialog colorDiag = new ColorDialog();
                colorDiag.Color = Color;
                if (colorDiag.ShowDialog() == DialogResult.OK)
                {
                    this.Color = colorDiag.Color;
                }
                colorDiag.Dispose();
                // This is raised after the dialog closes whether or not OK was chosen.
                ClickedHandler?.Invoke(this, e);
            }
            else if (e.Button == MouseButtons.Left)
            {
                Checked = !Checked;
                CheckedHandler?.Invoke(this, e);
            }
        }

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
            this.button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button
            // 
            this.button.BackColor = System.Drawing.Color.Red;
            this.button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button.FlatAppearance.BorderSize = 0;
            this.button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button.ForeColor = System.Drawing.Color.White;
            this.button.Location = new System.Drawing.Point(0, 0);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(180, 43);
            this.button.TabIndex = 1;
            this.button.Text = "Channel 01";
            this.button.UseVisualStyleBackColor = false;
            this.button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
            // 
            // CheckColorButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 30F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button);
            this.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CheckColorButton";
            this.Size = new System.Drawing.Size(180, 43);
            this.ResumeLayout(false);
        }
    }
}
