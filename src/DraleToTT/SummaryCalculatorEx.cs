/*
 * Shows a scratch pad and a grid of SummaryCalculatorUserControl calculators, keeping the grid as
 * large as the calculators group box allows. On load the grid size comes from saved settings and
 * the form is sized to fit it; after that, every resize of the group box recomputes rows and
 * columns and re-runs addControls. Each calculator raises TimeChanged, which adds up the minutes
 * of the visible calculators into the grand total and compares them with the working day. Disperse
 * moves blank-line-separated blocks from the scratch pad into empty calculators, and the date
 * picker and Week button fill the scratch pad from stored summaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraleTo.TT.Properties;
using DraleTo.TT.UserControls;
using System.Text.RegularExpressions;
using System.Drawing;

namespace DraleTo.TT
{
    public partial class SummaryCalculatorEx : Form
    {
        /// <summary>
        /// Offset of the first calculator inside the group box; a cell at row i and column j sits
        /// at start plus i or j times the control size.
        /// </summary>
        const int start_x = 15, 
                  start_y = 15;
        /// <summary>
        /// Holds every calculator created so far, hidden ones included. Nothing is removed, so a
        /// calculator hidden by shrinking the grid keeps its contents until it is shown again.
        /// </summary>
        List<SummaryCalculatorUserControl> scucList = new List<SummaryCalculatorUserControl> ();
        /// <summary>
        /// Grid size last passed to addControls; the resize handler compares against it to skip
        /// needless rebuilds.
        /// </summary>
        int rows, columns;
        
        public SummaryCalculatorEx()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the tooltips attach to the controls it
            // creates.
            setToolTips();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Resizing the form in setupSize also resizes the group box, which is anchored on all
            // sides, so the resize handler can replace these saved dimensions with what actually
            // fits.
            addControls (Settings.Default.SummaryCalculatorRows, Settings.Default.SummaryCalculatorColumns);
            setupSize ();
            
            base.OnLoad(e);
        }

        private void setToolTips()
        {
            HelpForm.setToolTip(this.textBoxSummaryWorkingOut, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorScratchPad);
            HelpForm.setToolTip(this.textBoxTotalWorkingOut, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorScratchPadTime);
            HelpForm.setToolTip(this.buttonDisperse, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorDisperse);
            HelpForm.setToolTip(this.buttonClearWorkingOut, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorClear);
            HelpForm.setToolTip(this.labelTimeLeft, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorTimeLeft);
            HelpForm.setToolTip(this.textBoxTimeLeft, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorTimeLeft);
            HelpForm.setToolTip(this.labelGrandTotal, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorGrandTotal);
            HelpForm.setToolTip(this.textBoxGrandTotal, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorGrandTotal);
            HelpForm.setToolTip(this.buttonClearAll, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorClearAll);
            HelpForm.setToolTip(this.buttonRoundAll, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorRoundAll);
            HelpForm.setToolTip(this.dateTimePickerViewDate, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorViewDate);
            HelpForm.setToolTip(this.labelViewDate, DraleTo.TT.Properties.Resources.ToolTipSummaryCalculatorViewDate);
        }

        private void setupSize()
        {
            // The minimum form size is taken to hold one calculator, and each extra row or column
            // adds one control size: with 3 columns the width is MinimumSize.Width plus 2 times
            // ctrlWidth.
            int w = start_x + SummaryCalculatorUserControl.ctrlWidth * Settings.Default.SummaryCalculatorColumns,
                h = start_y + SummaryCalculatorUserControl.ctrlHeight * Settings.Default.SummaryCalculatorRows;
            this.Width = w + this.MinimumSize.Width - start_x - SummaryCalculatorUserControl.ctrlWidth;
            this.Height = h + this.MinimumSize.Height - start_y - SummaryCalculatorUserControl.ctrlHeight;
        }

        /// <summary>
        /// Setting this raises TextChanged on the scratch pad, which refreshes its total.
        /// </summary>
        public String textBoxSummaryWorkingOutText 
        { 
            get { return textBoxSummaryWorkingOut.Text; }
            set { textBoxSummaryWorkingOut.Text = value; }
        } 

        private void addControls (int rows, int columns)
        {
            // Everything is hidden first; the loop below re-shows only the cells inside the new
            // grid.
            setVisible (scucList, false);
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < columns; j++)
                {
                    SummaryCalculatorUserControl tmpctrl = new SummaryCalculatorUserControl();
                    tmpctrl.Top = start_y + i * SummaryCalculatorUserControl.ctrlHeight;
                    tmpctrl.Left = start_x + j * SummaryCalculatorUserControl.ctrlWidth;
                    // The name is the key that finds an existing calculator for this cell; row 1,
                    // column 2 gives "X: 1 Y: 2".
                    tmpctrl.Name = "X: " + i.ToString() + " Y: " + j.ToString();
                    tmpctrl.TimeChanged += new EventHandler (TimeChangedEventHandler);

                    var q = from w in scucList
                            where w.Name == tmpctrl.Name
                            select w;

                    // A new cell gets the fresh control; a known cell shows its earlier control
                    // again with its contents kept.
                    if (!q.Any())
                    {
                        scucList.Add(tmpctrl);
                        this.groupBoxCalculate.Controls.Add(tmpctrl);
                    }
                    else
                    {
                        setVisible (q.ToList (), true);
                    }
                }

            // Visibility has changed, so the totals are recomputed; the handler ignores its
            // arguments, so nulls are accepted.
            TimeChangedEventHandler(null, null);
            this.rows = rows;
            this.columns = columns;
        }

        private void setVisible (List<SummaryCalculatorUserControl> uc, bool visibility)
        {
            foreach (var item in uc)
                item.Visible = visibility;
        }

        private void groupBoxCalculate_Resize(object sender, EventArgs e)
        {
            // Integer division drops partial cells: if ctrlWidth were 150, a width of 486 would
            // give 3 columns.
            int columns = this.groupBoxCalculate.Width / SummaryCalculatorUserControl.ctrlWidth,
                rows = this.groupBoxCalculate.Height / SummaryCalculatorUserControl.ctrlHeight;

            if (rows != this.rows || columns != this.columns)
            addControls(rows, columns);
        }

        public void TimeChangedEventHandler(object sender, EventArgs e)
        {
            updateTotalTime();
        }

        private void updateTotalTime()
        {
            // Hidden calculators keep their times but are left out of the total.
            var total_minutes = scucList.Where(x => x.Visible).Sum(y => y.TotalMinutes);

            this.textBoxGrandTotal.Text = TimeSummary.getTimeSummary("", total_minutes);
            // Reaching the limit exactly still counts as time left, showing zero.
            if (total_minutes > Settings.Default.WorkingMinutesPerDay)
            {
                this.labelTimeLeft.Text = "Time Over:";
                this.labelTimeLeft.ForeColor = Color.Red;
                this.textBoxTimeLeft.BackColor = Color.Red;
            }
            else
            {
                this.labelTimeLeft.Text = "Time Left:";
                this.labelTimeLeft.ForeColor = Color.Black;
                this.textBoxTimeLeft.BackColor = Color.White;
            }

            // The absolute value lets one box show either the remaining or the excess time: with a
            // 450-minute day and 480 minutes tracked it shows 30 minutes, marked as over.
            this.textBoxTimeLeft.Text = TimeSummary.getTimeSummary("", Math.Abs(total_minutes - Settings.Default.WorkingMinutesPerDay));
        }

        private void buttonClearAll_Click(object sender, EventArgs e)
        {
            // Clears hidden calculators too, unlike Round All, which touches only visible ones.
            this.scucList.ForEach(x => x.Clear ());
        }

        private void buttonDisperse_Click(object sender, EventArgs e)
        {
            string remaining_text = textBoxSummaryWorkingOut.Text;

            if (remaining_text.Trim () == "")
                return;
                    
            // Summaries are separated by one blank line written with the system's line endings.
            // Blocks that are empty or only whitespace are dropped below.
            string[] strs = Regex.Split(remaining_text, Environment.NewLine + Environment.NewLine);

            if (strs.Count () <= 0)
                return;

            // Whitespace-only blocks are removed so they don't use up a calculator.
            strs = strs.Where(x => x.Trim () != "").ToArray();
            var j = 0;
            foreach (var i in scucList)
            {
                // Only empty calculators take a block, so existing input is never overwritten;
                // blocks go out in list order and stop once every block is placed, and extra
                // blocks left after the last empty calculator are dropped.
                if (i.SummaryInput == "")
                {
                    i.SummaryInput = strs[j];
                    j++;
                    if (j == strs.Count ())
                        return;
                }
            }
        }

        private void buttonRoundAll_Click(object sender, EventArgs e)
        {
            this.scucList
                .Where(y => y.Visible)
                .ToList()
                .ForEach(x => x.RoundUp());           
        }

        private void textBoxSummaryWorkingOut_TextChanged(object sender, EventArgs e)
        {
            // Recomputed on every edit with the same parser the calculators use.
            this.textBoxTotalWorkingOut.Text = TimeSummary.getTimeSummary("", SummaryCalculatorUserControl.CalcTotal (textBoxSummaryWorkingOut.Text));
        }

        private void buttonClearWorkingOut_Click(object sender, EventArgs e)
        {
            this.textBoxSummaryWorkingOut.Text = "";
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the form whichever control has focus; returning true marks the key as
            // handled.
            if (keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void dateTimePickerViewDate_ValueChanged(object sender, EventArgs e)
        {
            // The offset is the picked date minus today in whole days, so yesterday gives -1.
            // Writing the scratch pad raises TextChanged, which refreshes its total.
            this.textBoxSummaryWorkingOut.Text = Summary.getFirstSummaryTextFromSummary(
                    Summary.doSummary(
                          (int)this.dateTimePickerViewDate.Value.Date.Subtract(DateTime.Now.Date).TotalDays
                          )
                );
        }

        private void getLast7Days()
        {
            // TimeTrackBL.thisLock is shared with the rest of the program that reads and writes the
            // tracked times.
            var tt = new TimeSummary(TimeTrackBL.thisLock);

            // Covers the 7 days that getTotalTimeForAllDays counts from the picked date, replacing
            // any scratch pad text.
            this.textBoxSummaryWorkingOut.Text =
                tt.getTotalTimeForAllDays(this.dateTimePickerViewDate.Value.Date, 7);
        }

        private void buttonWeek_Click(object sender, EventArgs e)
        {
            getLast7Days();
        }
    }
}
