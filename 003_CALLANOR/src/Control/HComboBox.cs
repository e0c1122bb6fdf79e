using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CALLANOR.Control
{
    /// <summary>
    /// An HButton showing the selected item; a press raises OnDownList and drops the list down,
    /// and picking an entry raises OnChangeSelectedItem. Selecting in code raises no event (as in
    /// HRadio). SelectedItem matches an entry by its text, so 9600 selects "9600"; an index or item
    /// that is not in the list leaves the selection as it is.
    /// </summary>
    public class HComboBox : HButton
    {
        public delegate void SimpleEvent(object sender, EventArgs e);
        public event SimpleEvent OnChangeSelectedItem;
        public event SimpleEvent OnDownList;
        readonly List<string> items = new List<string>();
        int selectedIndex = -1;

        public void Add(string item)
        {
            items.Add(item);
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= items.Count) return;
                selectedIndex = value;
                Text = value < 0 ? "" : items[value];
            }
        }

        public object SelectedItem
        {
            get { return selectedIndex < 0 ? null : items[selectedIndex]; }
            set
            {
                int index = items.IndexOf(value?.ToString());
                if (index >= 0) SelectedIndex = index;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            OnDownList?.Invoke(this, EventArgs.Empty);
            ContextMenuStrip list = new ContextMenuStrip { BackColor = BackColor, ForeColor = ForeColor, Font = Font };
            for (int i = 0; i < items.Count; i++)
            {
                int index = i;
                list.Items.Add(items[i], null, (_, __) =>
                {
                    SelectedIndex = index;
                    OnChangeSelectedItem?.Invoke(this, EventArgs.Empty);
                });
            }
            list.Show(this, 0, Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // the drop-down mark
            float x = Width - Height * 0.6f, y = Height * 0.4f, s = Height * 0.2f;
            e.Graphics.FillPolygon(new SolidBrush(ForeColor), new[] { new PointF(x - s, y), new PointF(x + s, y), new PointF(x, y + s) });
        }
    }
}
