/*
 * Shows time summaries in a dialog and lets the user step through days, list a run of days, filter
 * lines by a wildcard search, and add up times from chosen lines. Every date move goes through the
 * date picker. Setting its value raises ValueChanged, which writes that single day's summary. The
 * X-day actions then overwrite it with a multi-day summary. Search filters a snapshot held in
 * noSearchTextBoxText while searchActive is set, and clearSearchBox drops that snapshot before new
 * text is written. Ctrl shortcuts in Summary_KeyDown call the same helpers as the buttons.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DraleTo.TT
{
    public partial class Summary : Form
    {
        /// <summary>
        /// The calculator window opened last from this form, or null until the first one. It is
        /// kept so that opening a new one can close the old one.
        /// </summary>
        private SummaryCalculatorEx currentSummaryCalculatorEx;
        /// <summary>
        /// The unfiltered summary text, captured when a search starts. All later search keystrokes
        /// filter this text, not the text already filtered.
        /// </summary>
        private string noSearchTextBoxText { get; set; }
        /// <summary>
        /// Running sum of the times from double-clicked lines. Reset sets it back to zero.
        /// </summary>
        private int totalTime;
        /// <summary>
        /// True from the first non-empty search text until the search box is emptied. While set,
        /// the snapshot in noSearchTextBoxText is not retaken.
        /// </summary>
        private bool searchActive = false;

        public Summary()
        {
            InitializeComponent();
            // Starts the X-days box from the saved setting, in place of the designer's default.
            textBoxLastXDays.Text = Properties.Settings.Default.SummaryDefaultIncrement.ToString();
            setToolTips();
        }

        /// <summary>
        /// Builds the summary for the day that is offset days from today, using the shared lock.
        /// For example, -1 gives yesterday. The result always ends with a line break.
        /// </summary>
        public static string doSummary(int offset)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(new TimeSummary(TimeTrackBL.thisLock).doSummary(offset, null));
            return sb.ToString();
        }

        private void setToolTips()
        {
            HelpForm.setToolTip(buttonPreviousDay, Properties.Resources.ToolTipSummaryPrevDay);
            HelpForm.setToolTip(buttonNextDay, Properties.Resources.ToolTipSummaryNextDay);
            HelpForm.setToolTip(buttonToday, Properties.Resources.ToolTipSummaryToday);
            HelpForm.setToolTip(labelSearch, Properties.Resources.ToolTipSummarySearch);
            HelpForm.setToolTip(textBoxSearch, Properties.Resources.ToolTipSummarySearch);
            HelpForm.setToolTip(buttonSummaryCalc, Properties.Resources.ToolTipSummaryCalc);
            HelpForm.setToolTip(labelFrom, Properties.Resources.ToolTipSummaryFrom);
            HelpForm.setToolTip(dateTimePickerStartDate, Properties.Resources.ToolTipSummaryFrom);
            HelpForm.setToolTip(labelLast, Properties.Resources.ToolTipSummaryLastXDays);
            HelpForm.setToolTip(textBoxLastXDays, Properties.Resources.ToolTipSummaryLastXDays);
            HelpForm.setToolTip(buttonLastXDays, Properties.Resources.ToolTipSummaryLastXDays);
            HelpForm.setToolTip(buttonBackXDays, Properties.Resources.ToolTipSummaryBackXDays);
            HelpForm.setToolTip(buttonForwardXDays, Properties.Resources.ToolTipSummaryForwardXDays);
            HelpForm.setToolTip(labelDoubleClickLinesAbove, Properties.Resources.ToolTipSummarySumTime);
            HelpForm.setToolTip(labelTotal, Properties.Resources.ToolTipSummarySumTime);
            HelpForm.setToolTip(textBoxTotal, Properties.Resources.ToolTipSummarySumTime);
            HelpForm.setToolTip(buttonReset, Properties.Resources.ToolTipSummarySumTime);
        }

        /// <summary>
        /// Returns only the lines between the "Summary:" line and the next "Time Breakdown:" line.
        /// If "Summary:" never occurs, it returns an empty string.
        /// </summary>
        public static string getFirstSummaryTextFromSummary(string summaryText)
        {
            StringBuilder sb = new StringBuilder();
            // Splitting on each newline character separately leaves empty pieces between CR and
            // LF. The next line drops them, along with any blank lines in the text.
            string[] tempLines = summaryText.Split(Environment.NewLine.ToCharArray());
            tempLines = tempLines.Where(x => x != "").ToArray();
                bool found = false;
                for (int i = 0; i < tempLines.Count(); i++)
                {
                    if (tempLines[i].StartsWith("Summary:"))
                    {
                        found = true;
                        // Together with the loop's own increment, this skips the line right after
                        // "Summary:" as well. For example, "Summary:", "----", "A 1:00", "Time
                        // Breakdown:" yields only "A 1:00".
                        i++;
                    }
                    else if (found && tempLines[i].StartsWith("Time Breakdown:"))
                    {
                        break;
                    }
                    else if (found)
                    {
                        sb.AppendLine(tempLines[i]);
                    }
                }
            return sb.ToString();

        }

        private void buttonLastXDays_Click(object sender, EventArgs e)
        {
            doLastXDays();
        }

        private void doLastXDays()
        {
            // The search must be cleared before new text is written. Clearing the box raises
            // TextChanged, which restores the old snapshot and would overwrite anything written
            // earlier.
            clearSearchBox();
            int days = 0;
            TimeSummary timeSummary = new TimeSummary(TimeTrackBL.thisLock);
            // If the day count is not a whole number, the current text stays as it is.
            if (int.TryParse(textBoxLastXDays.Text, out days))
            {
                textBoxSummary.Text = timeSummary.getMultipleDaysTimeSummary(dateTimePickerStartDate.Value, days);
            }
        }

        private void Summary_Shown(object sender, EventArgs e)
        {
            textBoxSummary.Text = doSummary(0);
        }

        private void buttonSummaryCalc_Click(object sender, EventArgs e)
        {
            showSummaryCalc();
        }

        private void showSummaryCalc()
        {
            // Only one calculator is kept open from this form; the previous one is closed before a
            // new one is made.
            if (currentSummaryCalculatorEx != null)
            {
                currentSummaryCalculatorEx.Close();
            }
            currentSummaryCalculatorEx = new SummaryCalculatorEx();

            // A non-blank selection is sent to the calculator as it stands. Otherwise only the
            // Summary section of the whole text is sent.
            if (textBoxSummary.SelectedText.Trim() != "")
            {
                currentSummaryCalculatorEx.textBoxSummaryWorkingOutText = textBoxSummary.SelectedText;
            }
            else
            {
                currentSummaryCalculatorEx.textBoxSummaryWorkingOutText = getFirstSummaryTextFromSummary(textBoxSummary.Text);
            }

            // The calculator is shown modeless, so this form stays usable while it is open.
            currentSummaryCalculatorEx.Show();
        }

        private void textBoxSummary_DoubleClick(object sender, EventArgs e)
        {
            // Takes the line under the caret after the double-click, counted by the line breaks
            // before it. Its time is added to a running total, which keeps growing until Reset is
            // used.
            int curLine = textBoxSummary.Text.Substring(0, textBoxSummary.SelectionStart).Count(c => c == '\n');
            // Guards against a caret position that counts more line breaks than Lines has entries.
            if (curLine >= textBoxSummary.Lines.Length) return;
            string currentLine = textBoxSummary.Lines[curLine];
            totalTime += UserControls.SummaryCalculatorUserControl.CalcTotal(currentLine);
            // Shows the running total, formatted with an empty label.
            textBoxTotal.Text = TimeSummary.getTimeSummary("", totalTime);
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            Reset();
        }

        private void Reset()
        {
            totalTime = 0;
            textBoxTotal.Text = "";
        }

        private void textBoxLastXDays_TextChanged(object sender, EventArgs e)
        {
            doLastXDays();
        }

        private void textBoxLastXDays_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                doLastXDays();
            }
        }
        
        /// <summary>
        /// Moves the start date back or forward by the X-days count, then shows that range. For
        /// example, a count of 10 with subtract set moves the date 10 days earlier. The picker
        /// change first writes a single-day summary, and doLastXDays then replaces it with the
        /// range.
        /// </summary>
        private void AddSubtractLastXDays(bool subtract)
        {
            int lastXDays = 0;
            if (int.TryParse(textBoxLastXDays.Text, out lastXDays))
            {
                lastXDays = subtract ? lastXDays * -1 : lastXDays;
                dateTimePickerStartDate.Value = dateTimePickerStartDate.Value.AddDays(lastXDays);
                doLastXDays();
            }
        }

        /// <summary>
        /// Only moves the picker by one day. The picker's ValueChanged handler writes that day's
        /// summary.
        /// </summary>
        private void AddSubtractDay(bool subtract)
        {
            clearSearchBox();
            dateTimePickerStartDate.Value = dateTimePickerStartDate.Value.AddDays(subtract ? -1 : 1);
        }

        private void buttonBackXDays_Click(object sender, EventArgs e)
        {
            AddSubtractLastXDays(true);
        }

        private void buttonForwardXDays_Click(object sender, EventArgs e)
        {
            AddSubtractLastXDays(false);
        }

        private void buttonPreviousDay_Click(object sender, EventArgs e)
        {
            AddSubtractDay(true);
        }

        private void buttonNextDay_Click(object sender, EventArgs e)
        {
            AddSubtractDay(false);
        }

        private void buttonToday_Click(object sender, EventArgs e)
        {
            today();
        }

        private void today()
        {
            clearSearchBox();
            // The explicit doSummary(0) that follows leaves today's summary in the box whether or
            // not the picker raises ValueChanged.
            dateTimePickerStartDate.Value = DateTime.Now;
            textBoxSummary.Text = doSummary(0);
        }

        private void clearSearchBox()
        {
            // If the box held text, this raises TextChanged. That handler restores the unfiltered
            // snapshot and clears searchActive before the snapshot itself is emptied on the next
            // lines.
            textBoxSearch.Text = "";
            noSearchTextBoxText = "";
            searchActive = false;
        }

        private void textBoxSearch_TextChanged(object sender, EventArgs e)
        {
            if (textBoxSearch.Text != "")
            {
                //first time user starts search work out what text has been summarised without any search
                if (!searchActive)
                {
                    noSearchTextBoxText = textBoxSummary.Text;
                    searchActive = true;
                }

                textBoxSummary.Text = "";
                string[] tempLines = noSearchTextBoxText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder sbOut = new StringBuilder();
                StringBuilder sbHeader = new StringBuilder();
                bool subHeadingWritten = false;
                // The search text is lower-cased and regex-escaped, so other regex characters
                // match literally. Only * and ? work as wildcards, for example "ab*c" becomes
                // "ab\*c" and then "ab.*c". The pattern matches anywhere in a line.
                string searchText = System.Text.RegularExpressions.Regex.Escape(textBoxSearch.Text.ToLower());
                //Put in * and ? wildcards
                searchText = searchText.Replace("\\*", ".*").Replace("\\?", ".");
                for (int i = 0; i < tempLines.Count(); i++)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(tempLines[i], searchText, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        // The pending section heading is written once, just before the first
                        // matching line that follows it. Sections with no matches get no heading.
                        if (!subHeadingWritten)
                        {
                            sbOut.Append(sbHeader.ToString());
                            subHeadingWritten = true;
                        }
                        sbOut.AppendLine(tempLines[i]);
                    }
                    else if (tempLines[i] == "---------------------------------------------------------" &&
                        tempLines[i+1].EndsWith(".csv") &&
                        tempLines[i+2] == "---------------------------------------------------------")
                    {
                        sbHeader.Length = 0;
                        sbHeader.AppendLine();
                        sbHeader.AppendLine(tempLines[i]);
                        sbHeader.AppendLine(tempLines[i + 1]);
                        sbHeader.AppendLine(tempLines[i + 2]);
                        i = i + 2;
                        subHeadingWritten = false;
                    }
                    else if (tempLines[i] == "Time Breakdown:" && tempLines[i+1] == "---------------------------------------------------------")
                    {
                        sbHeader.Length = 0;
                        sbHeader.AppendLine();
                        sbHeader.AppendLine(tempLines[i]);
                        sbHeader.AppendLine(tempLines[i + 1]);
                        i = i + 1;
                        subHeadingWritten = false;
                    }
                    else if (tempLines[i] == "~~~~~~~~~~~~~~~~~~Total time for all days~~~~~~~~~~~~~~~~")
                    {
                        sbHeader.Length = 0;
                        sbHeader.AppendLine();
                        sbHeader.AppendLine();
                        sbHeader.AppendLine(tempLines[i]);
                        subHeadingWritten = false;
                    }
                }
                textBoxSummary.Text = sbOut.ToString();
            }
            else
            {
                // An empty search box restores the snapshot and ends the search, so the next
                // search takes a fresh snapshot.
                textBoxSummary.Text = noSearchTextBoxText;
                searchActive = false;
            }            
        }

        private void dateTimePickerStartDate_ValueChanged(object sender, EventArgs e)
        {
            clearSearchBox();
            // Whole days between the picker's date and today, ignoring time of day. A picker set
            // three days back gives -3.
            int daysFromToday = (int)dateTimePickerStartDate.Value.Date.Subtract(DateTime.Now.Date).TotalDays;
            textBoxSummary.Text = doSummary(daysFromToday);
        }

        private void Summary_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees these keys before the focused control does.
            // Handled Ctrl shortcuts are suppressed, and the default case lets other Ctrl
            // combinations reach the control.
            if (e.Control)
            {
                e.SuppressKeyPress = true;
                switch (e.KeyCode)
                {
                    case Keys.P:
                        AddSubtractDay(true);
                        break;
                    case Keys.N:
                        AddSubtractDay(false);
                        break;
                    case Keys.T:
                        today();
                        break;
                    // Ctrl+comma and Ctrl+period move the start date back and forward by the
                    // X-days count, the same as the < and > buttons.
                    case Keys.Oemcomma:
                        AddSubtractLastXDays(true);
                        break;
                    case Keys.OemPeriod:
                        AddSubtractLastXDays(false);
                        break;
                    case Keys.D:
                        showSummaryCalc();
                        break;
                    case Keys.L:
                        doLastXDays();
                        break;
                    case Keys.F:
                        textBoxSearch.Focus();
                        break;
                    case Keys.R:
                        Reset();
                        break;
                    default:
                        e.SuppressKeyPress = false;
                        break;
                }
            }
        }
    }
}
