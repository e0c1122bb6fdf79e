/*
 * Gives a Windows Forms window one look. ApplyTo sets a form's title from
 * RevisionHistory.TitleBar, then walks the control tree depth-first, giving every control the
 * shared bold font and the colours and borders for its type. The palette pairs a light form theme
 * with a dark log theme and pass and fail colours for callers. Only controls that exist when it
 * runs are styled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Bratetec407Flash
{
    internal static class UiStyle
    {
        /// <summary>
        /// One Font instance is assigned to every control styled here.
        /// </summary>
        public static readonly Font Text = new Font(
            "Segoe UI",
            11F,
            FontStyle.Bold,
            GraphicsUnit.Point);

        /// <summary>
        /// Equals the point size of Text.
        /// </summary>
        public const float MinimumPointSize = 11F;

        public static readonly Color FormBack = Color.FromArgb(214, 220, 228);
        public static readonly Color Surface = Color.White;
        public static readonly Color Ink = Color.FromArgb(12, 16, 22);
        public static readonly Color ButtonFace = Color.FromArgb(248, 250, 252);
        public static readonly Color ButtonHot = Color.FromArgb(220, 228, 238);
        public static readonly Color Border = Color.FromArgb(28, 36, 48);
        public static readonly Color LogBack = Color.FromArgb(18, 22, 28);
        public static readonly Color LogInk = Color.FromArgb(220, 230, 220);
        public static readonly Color LogPass = Color.FromArgb(80, 220, 120);
        public static readonly Color LogFail = Color.FromArgb(255, 72, 72);

        public static void ApplyTo(Control root)
        {
            if (root is Form form)
                form.Text = RevisionHistory.TitleBar;
            ApplyTree(root);
        }

        private static void ApplyTree(Control control)
        {
            // Override WinForms' default 8 pt per control so every button/label/field
            // (including the ones in the Designer) gets the larger bold point size.
            control.Font = Text;

            // The first matching case wins; TextBox and RichTextBox derive separately from
            // TextBoxBase, so their order does not matter, and control types not listed keep only
            // the font.
            switch (control)
            {
                case Form form:
                    form.BackColor = FormBack;
                    form.ForeColor = Ink;
                    break;

                case TextBox box:
                    box.BackColor = Surface;
                    box.ForeColor = Ink;
                    box.BorderStyle = BorderStyle.FixedSingle;
                    break;

                case ComboBox combo:
                    combo.BackColor = Surface;
                    combo.ForeColor = Ink;
                    break;

                case RichTextBox rich:
                    rich.BackColor = LogBack;
                    rich.ForeColor = LogInk;
                    rich.BorderStyle = BorderStyle.FixedSingle;
                    break;

                case Button button:
                    // Visual styles must be off and the style flat for BackColor and the
                    // FlatAppearance border and hover colours to show.
                    button.UseVisualStyleBackColor = false;
                    button.FlatStyle = FlatStyle.Flat;
                    button.BackColor = ButtonFace;
                    button.ForeColor = Ink;
                    button.FlatAppearance.BorderColor = Border;
                    button.FlatAppearance.BorderSize = 2;
                    button.FlatAppearance.MouseOverBackColor = ButtonHot;
                    break;

                case Label label:
                    label.BackColor = Color.Transparent;
                    label.ForeColor = Ink;
                    break;
            }

            // Recursion reaches controls nested inside panels and other containers.
            foreach (Control child in control.Controls)
                ApplyTree(child);
        }
    }
}
