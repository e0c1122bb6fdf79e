using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ObraLio;

namespace CALLANOR.Control
{
    /// <summary>
    /// A SimpleLogBox of the last LimitRows log entries, coloured by LOGTYPE, each marked ">>"
    /// (GOOUT) or "<<" (COMEIN) and, when switched on, numbered and timed. AddLog may be called
    /// from any thread.
    /// </summary>
    public class HLogPanel : SimpleLogBox
    {
        public Color ContentColor { get; set; }
        public Color InfoColor { get; set; }
        public Color WarningColor { get; set; }
        public Color ErrorColor { get; set; }
        public int LimitRows { get; set; } = 100;
        public bool VisibleTime { get { return visibleTime; } set { visibleTime = value; Redraw(); } }
        public bool VisibleRowNum { get { return visibleRowNum; } set { visibleRowNum = value; Redraw(); } }
        bool visibleTime, visibleRowNum;
        readonly RichTextBox rtb;
        readonly List<Row> rows = new List<Row>();
        int rowCount = 0;
        // The thread that made the panel; a box whose page was never shown has no handle, so
        // InvokeRequired alone cannot tell another thread's call.
        readonly System.Threading.Thread uiThread = System.Threading.Thread.CurrentThread;
        readonly System.Threading.SynchronizationContext ui = System.Threading.SynchronizationContext.Current;

        class Row
        {
            public LOGTYPE Type;
            public DIRECTION Dir;
            public string Text;
            public DateTime Time;
            public int Number;
            public int Length;
        }

        public HLogPanel()
        {
            // SimpleLogBox's only child is its RichTextBox; the rows are trimmed here, not by it.
            rtb = (RichTextBox)Controls[0];
            MaxLinesToDisplay = int.MaxValue;
            // colours given before the box has a window do not stay under Mono
            rtb.HandleCreated += (_, __) => BeginInvoke(new Action(Redraw));
        }

        public void AddLog(LOGTYPE type, DIRECTION dir, string log)
        {
            if (System.Threading.Thread.CurrentThread != uiThread)
            {
                ui.Post(_ => AddLog(type, dir, log), null);
                return;
            }
            Row row = new Row { Type = type, Dir = dir, Text = log, Time = DateTime.Now, Number = ++rowCount };
            rows.Add(row);
            Write(row);
            if (rows.Count > LimitRows)
            {
                rtb.Select(0, rows[0].Length);
                rtb.SelectedText = "";
                rows.RemoveAt(0);
                rtb.SelectionStart = rtb.TextLength;
            }
        }

        void Write(Row row)
        {
            Color[] colors = { InfoColor, WarningColor, ErrorColor, ContentColor };
            string text = (visibleRowNum ? row.Number + ": " : "") + (visibleTime ? row.Time.ToString("HH:mm:ss ") : "")
                + (row.Dir == DIRECTION.GOOUT ? ">> " : row.Dir == DIRECTION.COMEIN ? "<< " : "") + (row.Text ?? "").TrimEnd('\r', '\n');
            int start = rtb.TextLength;
            AddColorText(text + "\n", colors[(int)row.Type]);
            row.Length = rtb.TextLength - start;
        }

        void Redraw()
        {
            Clear();
            foreach (Row row in rows) Write(row);
        }

        public void RemoveAll()
        {
            rows.Clear();
            rowCount = 0;
            Clear();
        }

        public void GotoFirst()
        {
            rtb.SelectionStart = 0;
            rtb.ScrollToCaret();
        }

        public void GotoLast()
        {
            rtb.SelectionStart = rtb.TextLength;
            rtb.ScrollToCaret();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            rtb.Font = Font;
        }
    }
}
