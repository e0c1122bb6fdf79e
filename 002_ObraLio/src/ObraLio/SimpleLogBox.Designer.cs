namespace ObraLio
{
    partial class SimpleLogBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Rtb = new System.Windows.Forms.RichTextBox();
            SuspendLayout();
            // 
            // Rtb
            // 
            Rtb.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            Rtb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            Rtb.Dock = System.Windows.Forms.DockStyle.Fill;
            Rtb.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Rtb.Location = new System.Drawing.Point(0, 0);
            Rtb.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            Rtb.Name = "Rtb";
            Rtb.Size = new System.Drawing.Size(812, 537);
            Rtb.TabIndex = 1;
            Rtb.Text = "";
            // 
            // SimpleLogBox
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(Rtb);
            Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            Name = "SimpleLogBox";
            Size = new System.Drawing.Size(812, 537);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RichTextBox Rtb;
    }
}
