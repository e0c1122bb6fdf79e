/*
 * A fixed-size help window that shows only the help image as its background, opens centred on
 * screen, and has no minimize or maximize button, icon or taskbar entry.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SharpSerialDisplay
{
    public class DatalogHelpForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        public DatalogHelpForm()
        {
            InitializeComponent();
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
            this.SuspendLayout();
            //
            // DatalogHelpForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::SharpSerialDisplay.Properties.Resources.help;
            this.ClientSize = new System.Drawing.Size(1197, 672);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatalogHelpForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Help";
            this.ResumeLayout(false);
        }
    }
}
