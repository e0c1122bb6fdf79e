/*
 * Draws every tab of a tab control itself, with a separate fill, border, text colour, border width
 * and font for the selected tab and for the others, plus a lime look for unselected tabs flagged
 * in tabpagesEnabled. The constructor hooks KGDrawItem to DrawItem, which TabControl raises when
 * its DrawMode is OwnerDrawFixed. Each colour property keeps a Color field and a matching Brush in
 * step. KGDrawItem reads only the brushes, pens, fonts, thickness fields and the vertical flag, so
 * a change made through these members shows on the next repaint of a tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace CustomTools
{
    public class GETabcontrol : TabControl
    {
        /// <summary>
        /// These are the backing values for the colour properties. Drawing reads the brushes
        /// further down, so assigning one of these fields directly does not change what is painted.
        /// </summary>
        public Color SelectedBorderColor = Color.Cyan;
        public Color SelectedTabColor = Color.Black;
        public Color SelectedTextColor = Color.Cyan;
        public Color UnSelectedBorderColor = Color.DimGray;
        public Color UnSelectedTabColor = Color.LightGray;
        public Color UnSelectedTextColor = Color.Black;
        /// <summary>
        /// Indexed by tab position; tabs beyond its length are drawn unmarked.
        /// </summary>
        public bool[] tabpagesEnabled = new bool[10];


        /// <summary>
        /// Both sizes are 14 pixels rather than points. The selected font is also used for
        /// unselected tabs that are marked in tabpagesEnabled.
        /// </summary>
        public Font SelectedFont = new Font("Tahoma", 14, FontStyle.Bold, GraphicsUnit.Pixel);
        public Font UnSelectedFont = new Font("Tahoma", 14, FontStyle.Regular, GraphicsUnit.Pixel);
        /// <summary>
        /// Reads and writes the same flag as FontDirectionVertical. When it is true, tab text is
        /// laid out with StringFormatFlags.DirectionVertical.
        /// </summary>
        public bool FontVertical
        {
            get { return FontDirectionVertical; }
            set { FontDirectionVertical = value; }
        }
        public Font SELECTEDFont
        {
            get { return SelectedFont; }
            set { SelectedFont = value; }
        }
        public Font UnSELECTEDFont
        {
            get { return UnSelectedFont; }
            set { UnSelectedFont = value; }
        }

        public bool FontDirectionVertical = false;
        /// <summary>
        /// The colour properties set the colour field and rebuild this control's brush from it.
        /// </summary>
        public Color SELECTEDBorderColor
        {
            get { return SelectedBorderColor; }
            set 
            {
                SelectedBorderColor = value;
                SelectedBorderBrush = new SolidBrush(SelectedBorderColor);
            }
        }
        public Color SELECTEDTabColor
        {
            get { return  SelectedTabColor; }
            set
            {
                SelectedTabColor = value;
                SelectedTabBrush = new SolidBrush(SelectedTabColor);
            }
        }
        public Color SELECTEDTextColor
        {
            get { return SelectedTextColor; }
            set
            {
                SelectedTextColor = value;
                SelectedTextBrush = new SolidBrush(SelectedTextColor);
            }
        }
        public Color UnSELECTEDBorderColor
        {
            get { return UnSelectedBorderColor; }
            set
            {
                UnSelectedBorderColor = value;
                UnSelectedBorderBrush = new SolidBrush(UnSelectedBorderColor);
            }
        }
        public Color UnSELECTEDTabColor
        {
            get { return UnSelectedTabColor; }
            set
            {
                UnSelectedTabColor = value;
                UnSelectedTabBrush = new SolidBrush(UnSelectedTabColor);
            }
        }
        public Color UnSELECTEDTextColor
        {
            get { return UnSelectedTextColor; }
            set
            {
                UnSelectedTextColor = value;
                UnSelectedTextBrush = new SolidBrush(UnSelectedTextColor);
            }
        }
        /// <summary>
        /// Sets the width of the selected tab's border. It also sets the inset of every tab's fill
        /// and border rectangle, whether the tab is selected or not.
        /// </summary>
        public int SELECTEDBorderWidth
        {
            get { return SelectedBorderThickness; }
            set { SelectedBorderThickness = value; }
        }
        /// <summary>
        /// Applies only to unselected tabs that are not marked. Marked tabs use EnabledBorderPen,
        /// whose width stays 3.
        /// </summary>
        public int UnSELECTEDBorderWidth
        {
            get { return UnSelectedBorderThickness; }
            set { UnSelectedBorderThickness = value; }
        }

        public int SelectedBorderThickness = 3;
        public int UnSelectedBorderThickness = 3;

        /// <summary>
        /// Both states share this pen. KGDrawItem resets its Width and Brush before each use, so
        /// the colour given here never shows.
        /// </summary>
        public Pen BorderPen = new Pen(Color.Cyan,3);
        /// <summary>
        /// Its width stays 3 whatever the border width properties hold.
        /// </summary>
        public Pen EnabledBorderPen = new Pen(EnabledBrush, 3);

        /// <summary>
        /// Per instance, so a colour property changes only its own control. The shared
        /// EnabledBrush is static, and static initializers run before instance ones, so the pen
        /// above can safely take it.
        /// </summary>
        public Brush SelectedBorderBrush = new SolidBrush(Color.Cyan);
        public Brush UnSelectedBorderBrush = new SolidBrush(Color.DimGray);
        public Brush SelectedTextBrush = new SolidBrush(Color.Cyan);
        public Brush UnSelectedTextBrush = new SolidBrush(Color.Black);
        public Brush SelectedTabBrush = new SolidBrush(Color.Black);
        public Brush UnSelectedTabBrush = new SolidBrush(Color.LightGray);
        public static Brush EnabledBrush = new SolidBrush(Color.Lime);

        public GETabcontrol() : base()
        {
            this.DrawItem += new DrawItemEventHandler(KGDrawItem);
        }
        public void KGDrawItem(Object sender, DrawItemEventArgs e)
        {
            // e.Index addresses TabPages directly, so it must be a valid tab index.
            TabPage tabPage = this.TabPages[e.Index];
            // Shrinks the tab bounds by the selected thickness on each side. For bounds of 100x30
            // and a thickness of 3, the fill and border cover 94x24, starting 3 pixels in from the
            // left and top. Text is still centred in the full e.Bounds.
            Rectangle myTabRect = new Rectangle(e.Bounds.Left + SelectedBorderThickness, e.Bounds.Top + SelectedBorderThickness, e.Bounds.Width - (2 * SelectedBorderThickness), e.Bounds.Height - (2 * SelectedBorderThickness));

            StringFormat stringFlags = new StringFormat();
            if (FontDirectionVertical)
            {
                stringFlags = new StringFormat(StringFormatFlags.DirectionVertical);
            }
            stringFlags.Alignment = StringAlignment.Center;
            stringFlags.LineAlignment = StringAlignment.Center;
            // Tests the Selected flag, so a state that combines it with others, such as Focus, is
            // still drawn as selected.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) // Draw a different background color, and don't paint a focus rectangle.
            {
                // The shared pen is set up again here because the previous tab drawn may have left
                // the other state's width and brush on it.
                BorderPen.Width = SelectedBorderThickness;
                BorderPen.Brush = SelectedBorderBrush;
                e.Graphics.FillRectangle(SelectedTabBrush, myTabRect);
                e.Graphics.DrawRectangle(BorderPen, myTabRect);
                e.Graphics.DrawString(tabPage.Text, SelectedFont, SelectedTextBrush, e.Bounds, new StringFormat(stringFlags));
            }
            else
            {
                BorderPen.Width = UnSelectedBorderThickness;
                BorderPen.Brush = UnSelectedBorderBrush;
                e.Graphics.FillRectangle(UnSelectedTabBrush, myTabRect);
                // Only unselected tabs check the flags, so a marked tab loses its lime look while
                // it is selected.
                if (e.Index < tabpagesEnabled.Length && tabpagesEnabled[e.Index])
                {
                    e.Graphics.DrawRectangle(EnabledBorderPen, myTabRect);
                    // Marked tabs pair the selected font with the lime brush, whatever the
                    // unselected text settings are.
                    e.Graphics.DrawString(tabPage.Text, SelectedFont, EnabledBrush, e.Bounds, new StringFormat(stringFlags));
                } else
                {
                    e.Graphics.DrawRectangle(BorderPen, myTabRect);
                    e.Graphics.DrawString(tabPage.Text, UnSelectedFont, UnSelectedTextBrush, e.Bounds, new StringFormat(stringFlags));
                }
            }
            stringFlags.Dispose();
        }

    }
}
