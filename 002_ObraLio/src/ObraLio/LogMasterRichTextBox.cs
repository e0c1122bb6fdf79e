using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObraLio
{
    /// <summary>
    /// Coloured log panel built on SimpleLogBox. The add*/Send* methods may be called from any
    /// thread; text arriving before the control has a handle is dropped.
    /// "TD" entries get a date and time stamp when they start a new line, so text that arrives in
    /// pieces stays on one line. Events (addEventLog*) default to cyan, event data to white, and
    /// sent data (SendEventDataTD) to yellow. The LOG_* and file settings are kept for the
    /// designer only; nothing is written to disk.
    /// </summary>
    public class LogMasterRichTextBox : SimpleLogBox
    {
        readonly RichTextBox rtb;

        public LogMasterRichTextBox()
        {
            // SimpleLogBox's only child is its RichTextBox.
            rtb = (RichTextBox)Controls[0];
        }

        public string[] Csv_Column_NAMES { get; set; }
        public int CSV_Columns_Count { get; set; }
        public string DEFAULT_FILENAME { get; set; }
        public string DEFAULT_FILETYPE { get; set; }
        public string InstallPath { get; set; }
        public string LOG_Directory { get; set; }
        public bool LOG_ERRORS { get; set; }
        public bool LOG_EVENT_DATA { get; set; }
        public bool LOG_EVENTS { get; set; }
        public bool LOG_RAW_DATA { get; set; }
        public bool SHOW_ERRORS { get; set; } = true;
        public bool SHOW_EVENT_DATA { get; set; } = true;
        public bool SHOW_EVENTS { get; set; } = true;
        public bool SHOW_RAW_DATA { get; set; } = true;
        public bool SHOW_ToolStrip { get; set; }

        public bool WORD_WRAP
        {
            get { return rtb.WordWrap; }
            set { rtb.WordWrap = value; }
        }

        public Font VT100_Font
        {
            get { return rtb.Font; }
            set { rtb.Font = value; }
        }

        public void addEventDataTD(string text) { addEventDataTD(text, Color.White); }
        public void addEventDataTD(string text, Color color) { Add(text, color, SHOW_EVENT_DATA, Stamp()); }
        public void SendEventDataTD(string text) { addEventDataTD(text, Color.Yellow); }
        public void addEventLogTD(string text) { addEventLogTD(text, Color.Cyan); }
        public void addEventLogTD(string text, Color color) { Add(text, color, SHOW_EVENTS, Stamp()); }
        public void addEventLog(string text) { Add(text, Color.Cyan, SHOW_EVENTS, ""); }

        /// <summary>
        /// Returns all the text in the log.
        /// </summary>
        public string toString() { return rtb.Text; }

        static string Stamp() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss "); }

        void Add(string text, Color color, bool show, string stamp)
        {
            if (!show || !IsHandleCreated) return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Add(text, color, show, stamp)));
                return;
            }
            var all = rtb.Text;
            if (all.Length == 0 || all.EndsWith("\n")) text = stamp + text;
            AddColorText(text, color);
        }
    }
}
