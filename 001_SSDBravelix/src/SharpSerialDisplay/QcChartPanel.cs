using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SharpSerialDisplay
{
    /// <summary>
    /// The bench chart: the order of the steps down the left side and a mark beside each one. Green is
    /// a step that passed, red one that did not. The current row shows its mark with a white border.
    /// Running is amber, Skip is grey, Needs-you is yellow.
    ///
    /// All steps go in this list in their fixed order, even on a run that only uses part of them.
    /// At the start everything sits at Waiting. A run that skips a step has to mark that step Skip,
    /// otherwise its mark stays at Waiting.
    /// </summary>
    public class QcChartPanel : UserControl
    {
        // Each step gets this much height, so the panel scrolls.
        private const int RowHeight = 32;

        private readonly QcChartMark[] marks = new QcChartMark[ChartSteps.Length];
        private int currentStepIndex = -1;
        private bool chartPaused = false;
        private bool fittingScroll = false;

        /// <summary>
        /// Rows follow this array order, and Mark finds a row by StepId, not by position. Ids 19
        /// and 20 are absent, so from 21 on the row index is two less than the id: StepId 21 is row
        /// 19.
        /// </summary>
        private static readonly ChartStep[] ChartSteps =
        {
            new ChartStep(0,  "0",               "Start"),
            new ChartStep(1,  "1",               "Ping the amplifier"),
            new ChartStep(2,  "2",               "Read firmware revision"),
            new ChartStep(3,  "3",               "SCAN"),
            new ChartStep(4,  "4",               "FOUND"),
            new ChartStep(5,  "5",               "PAIR"),
            new ChartStep(6,  "6",               "File List"),
            new ChartStep(7,  "7",               "UPLOAD if newer, SC01 then Bratetec407"),
            new ChartStep(8,  "8",               "Flash Query if newer"),
            new ChartStep(9,  "9",               "Save as the 20 mA value"),
            new ChartStep(10, "10",              "Serial logging test"),
            new ChartStep(11, "11",              "Fail"),
            new ChartStep(12, "12",              "Check the DAC frequency range"),
            new ChartStep(13, "13",              "Check gate drive voltage"),
            new ChartStep(14, "14",              "Gate drive 5.90 to 6.2"),
            new ChartStep(15, "15",              "Run process tuning"),
            new ChartStep(16, "16",              "Peak frequencies"),
            new ChartStep(17, "17",              "Five-minute power run at 100 W"),
            new ChartStep(18, "18",              "Thermal check at 4 minutes"),
            new ChartStep(21, "21",              "Full power run at 200 W"),
            new ChartStep(22, "22",              "Thermal check at 4 minutes, 200 W"),
            new ChartStep(23, "23",              "Power -10 / +40 on 100W and 200W"),
            new ChartStep(24, "24",              "QC file on the SC01 card"),
            new ChartStep(25, "25",              "Turn BLE off"),
            new ChartStep(26, "26",              "Save DGV to database"),
            new ChartStep(27, "27",              "Colored result"),
        };

        private struct ChartStep
        {
            public int StepId;
            public string StepText;
            public string StepName;

            public ChartStep(int stepId, string stepText, string stepName)
            {
                StepId = stepId;
                StepText = stepText;
                StepName = stepName;
            }
        }

        public QcChartPanel()
        {
            InitializeComponent();
            FitScroll();
        }

        public event Action StartClicked;
        public event Action PauseClicked;
        public event Action CancelClicked;
        public event Action SdTestClicked;

        /// <summary>Back to all Waiting, the start of a run.</summary>
        public void ResetChart()
        {
            RunOnUi(delegate
            {
                // -1 means no current row, so no border is drawn until the next Mark.
                currentStepIndex = -1;
                chartPaused = false;
                for (int i = 0; i < marks.Length; i++)
                {
                    marks[i] = QcChartMark.Waiting;
                }
                progressBarPanel.Invalidate();
            });
        }

        /// <summary>
        /// Mark one step and make it the current one, scrolling it into view. A number that is not
        /// in the chart is ignored.
        /// </summary>
        public void Mark(int stepId, QcChartMark mark, string detail)
        {
            RunOnUi(delegate
            {
                // A mark is for one of the steps on the chart, and it does nothing after that.
                for (int i = 0; i < ChartSteps.Length; i++)
                {
                    if (ChartSteps[i].StepId != stepId)
                    {
                        continue;
                    }

                    // Only the first row with this id is changed. An id that is not on the chart
                    // changes nothing and leaves the current row and the scroll as they were.
                    marks[i] = mark;
                    if (detail == null) { detail = ""; }
                    currentStepIndex = i;
                    // Setting AutoScrollPosition takes a positive offset, so StepId 21 (row 19)
                    // scrolls to 19 * 32 = 608 pixels.
                    progressBarPanel.AutoScrollPosition = new Point(0, i * RowHeight);
                    progressBarPanel.Invalidate();
                    return;
                }
            });
        }

        /// <summary>
        /// True if any shown step has come out red.
        /// </summary>
        public bool AnyStepFailed()
        {
            if (this.InvokeRequired)
            {
                // Invoke, not BeginInvoke, because the caller needs the answer. This blocks until
                // the form thread has scanned the marks.
                return (bool)Invoke(new Func<bool>(AnyStepFailed));
            }

            for (int i = 0; i < marks.Length; i++)
                if (marks[i] == QcChartMark.Fail) return true;
            return false;
        }

        /// <summary>Clears the paused state when the run ends.</summary>
        public void SetRunning(bool running)
        {
            // Passing true leaves the paused state as it is and repaints nothing.
            if (!running)
            {
                RunOnUi(delegate
                {
                    chartPaused = false;
                    progressBarPanel.Invalidate();
                });
            }
        }

        /// <summary>Show or clear the Paused word on the current step.</summary>
        public void SetPaused(bool paused)
        {
            RunOnUi(delegate
            {
                chartPaused = paused;
                progressBarPanel.Invalidate();
            });
        }

        // Make sure the panel has room for every step, so the scrollbar appears when it needs to.
        private void progressBarPanel_Resize(object sender, EventArgs e)
        {
            FitScroll();
        }

        private void FitScroll()
        {
            // A call that comes while the size is being set returns at once, so a Resize raised by
            // that setting cannot recurse. An unchanged size is not set again.
            if (fittingScroll || progressBarPanel == null) return;
            // 26 steps at 32 pixels ask for 832 pixels of height. The width of one pixel keeps
            // Mono's horizontal scroll bar from a negative maximum while the panel is narrow.
            Size wanted = new Size(1, RowHeight * ChartSteps.Length);
            if (progressBarPanel.AutoScrollMinSize == wanted) return;
            fittingScroll = true;
            try
            {
                progressBarPanel.AutoScrollMinSize = wanted;
            }
            finally
            {
                fittingScroll = false;
            }
        }

        // The coloured button at the left of each row, with the step mark and words beside it.
        // The panel scrolls, so the graphics are shifted by the scroll position.
        private void progressBarPanel_Paint(object sender, PaintEventArgs eventArgs)
        {
            if (marks == null || marks.Length == 0) return;

            // Reading AutoScrollPosition gives zero or a negative Y once scrolled, so translating
            // by it moves the rows up into view.
            Point scroll = progressBarPanel.AutoScrollPosition;
            eventArgs.Graphics.TranslateTransform(0, scroll.Y);
            using (Font rowFont = new Font("Segoe UI", 12F))
            {
                for (int i = 0; i < marks.Length; i++)
                {
                    int rowY = i * RowHeight;
                    // A 20 by 20 button sits 12 pixels in and 6 down in its 32-pixel row. The text
                    // starts at x 44, clear of it.
                    Rectangle button = new Rectangle(12, rowY + 6, RowHeight - 12, RowHeight - 12);
                    using (SolidBrush brush = new SolidBrush(ColorFor(marks[i])))
                    {
                        eventArgs.Graphics.FillRectangle(brush, button);
                    }
                    // A white border round the current step.
                    if (i == currentStepIndex)
                    {
                        using (Pen pen = new Pen(Color.White, 2F))
                        {
                            eventArgs.Graphics.DrawRectangle(pen, button);
                        }
                    }
                    string line = ChartSteps[i].StepText + "   " + ChartSteps[i].StepName;
                    // Paused shows only on the current row. With currentStepIndex at -1 no row
                    // shows it and no row gets a border.
                    string verdict = VerdictWord(marks[i], i == currentStepIndex && chartPaused);
                    if (verdict.Length > 0) line = line + "    " + verdict;
                    using (SolidBrush textBrush = new SolidBrush(TextColorFor(marks[i])))
                    {
                        eventArgs.Graphics.DrawString(line, rowFont, textBrush, 44, rowY + 4);
                    }
                }
            }
        }

        /// <summary>
        /// Words that say what each button means. A Waiting button gets no words.
        /// </summary>
        private static string VerdictWord(QcChartMark mark, bool paused)
        {
            // On the current row Paused replaces whatever the mark would say. The colour still
            // comes from the mark.
            if (paused) return "Paused";
            if (mark == QcChartMark.Pass) return "Pass";
            if (mark == QcChartMark.Fail) return "Fail";
            if (mark == QcChartMark.Running) return "Now";
            if (mark == QcChartMark.Ask) return "Needs you";
            if (mark == QcChartMark.Skip) return "Not in this run";
            return "";
        }

        private static Color ColorFor(QcChartMark mark)
        {
            if (mark == QcChartMark.Running) return Color.Goldenrod;
            if (mark == QcChartMark.Pass) return Color.Lime;
            if (mark == QcChartMark.Fail) return Color.Red;
            if (mark == QcChartMark.Skip) return Color.DimGray;
            if (mark == QcChartMark.Ask) return Color.Yellow;
            // Waiting and any other value draw dark grey.
            return Color.FromArgb(70, 70, 70);
        }

        // The line beside a step carries the colour of its mark. Waiting keeps the words white.
        private static Color TextColorFor(QcChartMark mark)
        {
            if (mark == QcChartMark.Pass) return Color.Lime;
            if (mark == QcChartMark.Fail) return Color.Red;
            if (mark == QcChartMark.Running) return Color.Goldenrod;
            if (mark == QcChartMark.Ask) return Color.Yellow;
            if (mark == QcChartMark.Skip) return Color.Gray;
            return Color.White;
        }

        // Runs on the form thread. BeginInvoke rather than Invoke, and in a try block for the odd
        // window where the form is going away.
        private void RunOnUi(Action action)
        {
            // Once the control is disposed, calls are dropped without running.
            if (this.IsDisposed)
            {
                return;
            }

            // With no handle yet there is no form thread to post to, so the action runs on the
            // caller's thread.
            if (!this.IsHandleCreated || !this.InvokeRequired)
            {
                action();
            }
            else
            {
                try
                {
                    // BeginInvoke does not wait, so a caller can return before the mark is drawn.
                    // Posted actions still run in the order they were posted.
                    this.BeginInvoke(action);
                }
                catch (Exception) { /* the form is going away */ }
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.progressBarPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.labelTitle.BackColor = System.Drawing.Color.Black;
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Font = new System.Drawing.Font("Segoe UI", 16F);
            this.labelTitle.ForeColor = System.Drawing.Color.Cyan;
            this.labelTitle.Location = new System.Drawing.Point(0, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Padding = new System.Windows.Forms.Padding(8, 6, 0, 0);
            this.labelTitle.Size = new System.Drawing.Size(640, 36);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Amplifier Checkout QC";
            this.progressBarPanel.AutoScroll = true;
            this.progressBarPanel.BackColor = System.Drawing.Color.Black;
            this.progressBarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarPanel.Location = new System.Drawing.Point(0, 36);
            this.progressBarPanel.Name = "progressBarPanel";
            this.progressBarPanel.Size = new System.Drawing.Size(640, 508);
            this.progressBarPanel.TabIndex = 2;
            this.progressBarPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.progressBarPanel_Paint);
            this.progressBarPanel.Resize += new System.EventHandler(this.progressBarPanel_Resize);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.progressBarPanel);
            this.Controls.Add(this.labelTitle);
            this.Name = "QcChartPanel";
            this.Size = new System.Drawing.Size(640, 600);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel progressBarPanel;
        private System.ComponentModel.IContainer components = null;
    }
}
