/*
 * Checks the summary window and the summary calculator against day files written by ticks. Most
 * tests start from TrackedDays, which copies today's file to the offset -1 name so two days hold
 * the same lines. It also sets WorkingMinutesPerDay and LunchBreakMinutesPerDay on the shared
 * Settings.Default. Private controls and click handlers are reached by name through Tracker.Get
 * and Tracker.Call, and each window is shown and pumped with DoEvents before it is read.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraleTo.TT.Properties;
using DraleTo.TT.UserControls;
using Xunit;

namespace DraleTo.TT.Tests
{
    public class SummaryTests
    {
        static readonly string NL = Environment.NewLine;

        /// <summary>
        /// Today's day file from ticks: Alpha 2 (merged), Beta 1, Alpha 1; yesterday's a copy.
        /// </summary>
        static Tracker TrackedDays()
        {
            var t = new Tracker("Alpha", "Beta");
            // Ticks on Alpha, Alpha, Beta, Alpha merge the first two into one line, giving lines
            // of 2, 1 and 1 minutes.
            foreach (var task in new[] { "Alpha", "Alpha", "Beta", "Alpha" })
            {
                t.Form.selectItem(task);
                t.Tick();
            }
            // Offset -1 names the previous day's file, so both days hold identical lines.
            File.Copy(t.DayFile, TimeTrackBL.GetTimeTrackerFileNameAndFullPath(-1));
            Settings.Default["WorkingMinutesPerDay"] = 450;
            Settings.Default["LunchBreakMinutesPerDay"] = 30;
            return t;
        }

        static string FileName(int offset)
        {
            return Path.GetFileName(TimeTrackBL.GetTimeTrackerFileNameAndFullPath(offset));
        }

        static Summary OpenSummary()
        {
            // Show, then DoEvents, lets the new form's pending messages run before the test reads
            // its controls.
            var s = new Summary();
            s.Show();
            Application.DoEvents();
            return s;
        }

        static string Shown(Summary s)
        {
            return Tracker.Get<TextBox>(s, "textBoxSummary").Text;
        }

        static SummaryCalculatorEx OpenCalculator(string scratchPad)
        {
            var c = new SummaryCalculatorEx();
            // The scratch pad text is set before Show.
            c.textBoxSummaryWorkingOutText = scratchPad;
            c.Show();
            Application.DoEvents();
            return c;
        }

        static SummaryCalculatorUserControl[] Calculators(SummaryCalculatorEx c)
        {
            // Only the visible calculators are returned, read from the private scucList.
            return Tracker.Get<System.Collections.Generic.List<SummaryCalculatorUserControl>>(c, "scucList").Where(x => x.Visible).ToArray();
        }

        [Fact]
        public void DaySummaryShowsTaskTotalsTheBreakdownInRunsAndTheTotalAgainstTheWorkingDay()
        {
            using (var t = TrackedDays())
            {
                string text = Shown(OpenSummary());
                // Alpha's 3 minutes are 3/60 = 0.05 hours, and Beta's 1 minute is 0.0167, shown as
                // 0.02.
                Assert.Contains("Alpha: 0.05 hours. (0:03)" + NL + "Beta: 0.02 hours. (0:01)" + NL, text);
                string[] runs = text.Substring(text.IndexOf("Time Breakdown:")).Split(new[] { NL }, StringSplitOptions.None);
                // After the heading, entries 2 to 4 are the runs in day order (Alpha 2, Beta 1,
                // Alpha 1), and entry 5 is the empty end.
                Assert.EndsWith(" Alpha: 0.03 hours. (0:02)", runs[2]);
                Assert.EndsWith(" Beta: 0.02 hours. (0:01)", runs[3]);
                Assert.EndsWith(" Alpha: 0.02 hours. (0:01)", runs[4]);
                Assert.Equal("", runs[5]);
                // The 4 minutes total 0.07 hours. The time left of 476 minutes (7:56, or 7.93
                // hours) fits 450 working plus 30 lunch minus 4.
                Assert.Contains("=====TOTAL: 0.07 hours. (0:04) [Time Left: 7.93 hours. (7:56)]=====", text);

                Settings.Default["WorkingMinutesPerDay"] = 1;
                Settings.Default["LunchBreakMinutesPerDay"] = 1;
                // With 1 working and 1 lunch minute, the 4 minutes run 2 over, 0.03 hours; offset
                // -2 has no file.
                Assert.Contains("[Time Over: 0.03 hours. (0:02)]", Summary.doSummary(0));
                Assert.Contains("Doesn't exist", Summary.doSummary(-2));
            }
        }

        [Fact]
        public void PreviousNextAndTodayMoveTheShownDay()
        {
            using (var t = TrackedDays())
            {
                // Removing today's file makes the opening view report it missing.
                File.Delete(t.DayFile);
                var s = OpenSummary();
                Assert.Contains("Doesn't exist", Shown(s));
                Tracker.Call(s, "buttonPreviousDay_Click", null, EventArgs.Empty);
                Assert.Contains(FileName(-1) + NL, Shown(s));
                Assert.Contains("Alpha: 0.05 hours. (0:03)", Shown(s));
                // Previous moves to -2 and Next back to -1, so the header again names the -1 file.
                Tracker.Call(s, "buttonPreviousDay_Click", null, EventArgs.Empty);
                Tracker.Call(s, "buttonNextDay_Click", null, EventArgs.Empty);
                Assert.Contains(FileName(-1) + NL, Shown(s));
                Tracker.Call(s, "buttonToday_Click", null, EventArgs.Empty);
                // Today returns to offset 0, shown as the file name, a dashed rule and the missing
                // notice.
                Assert.Contains(FileName(0) + NL + "---------------------------------------------------------" + NL + "Doesn't exist", Shown(s));
            }
        }

        [Fact]
        public void LastXDaysShowsEachDayAndTheTotalsForAllDaysAndBackAndForwardMoveByX()
        {
            using (var t = TrackedDays())
            {
                var s = OpenSummary();
                Tracker.Get<TextBox>(s, "textBoxLastXDays").Text = "2";
                // Two days give Alpha 3 + 3 = 6 minutes, 0.10 hours, and Beta 1 + 1 = 2 minutes,
                // 0.033 shown as 0.03, in the closing totals.
                Tracker.Call(s, "buttonLastXDays_Click", null, EventArgs.Empty);
                string text = Shown(s);
                Assert.Contains(FileName(0), text);
                Assert.Contains(FileName(-1), text);
                Assert.EndsWith("~~~~~~~~~~~~~~~~~~Total time for all days~~~~~~~~~~~~~~~~" + NL + "Alpha: 0.10 hours. (0:06)" + NL + "Beta: 0.03 hours. (0:02)" + NL, text);

                Tracker.Get<TextBox>(s, "textBoxLastXDays").Text = "1";
                // With X at 1, Back shows only the -1 day and Forward only today.
                Tracker.Call(s, "buttonBackXDays_Click", null, EventArgs.Empty);
                Assert.Contains(FileName(-1), Shown(s));
                Assert.DoesNotContain(FileName(0), Shown(s));
                Tracker.Call(s, "buttonForwardXDays_Click", null, EventArgs.Empty);
                Assert.Contains(FileName(0), Shown(s));
                Assert.DoesNotContain(FileName(-1), Shown(s));
            }
        }

        [Fact]
        public void SearchKeepsTheMatchingLinesUnderTheirHeadingsAndAnEmptyBoxRestoresTheText()
        {
            using (var t = TrackedDays())
            {
                var s = OpenSummary();
                string full = Shown(s);
                TextBox search = Tracker.Get<TextBox>(s, "textBoxSearch");
                // The star matches any text between bet and hours. Lower-case bet still matches
                // Beta, so the match ignores case.
                search.Text = "bet*hours";
                // Empty lines are dropped; the rule, the file name, the Beta total, the breakdown
                // heading and the Beta run sit at the asserted places, seven lines in all.
                string[] lines = Shown(s).Split(new[] { NL }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal("---------------------------------------------------------", lines[0]);
                Assert.Equal(FileName(0), lines[1]);
                Assert.Equal("Beta: 0.02 hours. (0:01)", lines[3]);
                Assert.Equal("Time Breakdown:", lines[4]);
                Assert.EndsWith(" Beta: 0.02 hours. (0:01)", lines[6]);
                Assert.Equal(7, lines.Length);
                // Clearing the search puts back exactly the text shown before it.
                search.Text = "";
                Assert.Equal(full, Shown(s));
            }
        }

        [Fact]
        public void DoubleClickedSummaryLinesAddUpInTotalAndResetClearsIt()
        {
            using (var t = TrackedDays())
            {
                var s = OpenSummary();
                TextBox summary = Tracker.Get<TextBox>(s, "textBoxSummary");
                foreach (var line in new[] { "Alpha: 0.05", "Beta: 0.02" })
                {
                    // Placing the caret on a line picks it for the double-click handler, which
                    // adds its time: 3 + 1 = 4 minutes, 0.07 hours.
                    summary.SelectionStart = summary.Text.IndexOf(line);
                    Tracker.Call(s, "textBoxSummary_DoubleClick", null, EventArgs.Empty);
                }
                Assert.Equal("0.07 hours. (0:04)", Tracker.Get<TextBox>(s, "textBoxTotal").Text);
                // A search with no match leaves the box empty; a double-click there adds nothing.
                Tracker.Get<TextBox>(s, "textBoxSearch").Text = "zzz";
                Tracker.Call(s, "textBoxSummary_DoubleClick", null, EventArgs.Empty);
                Assert.Equal("0.07 hours. (0:04)", Tracker.Get<TextBox>(s, "textBoxTotal").Text);
                // Reset empties the total box.
                Tracker.Call(s, "buttonReset_Click", null, EventArgs.Empty);
                Assert.Equal("", Tracker.Get<TextBox>(s, "textBoxTotal").Text);
            }
        }

        [Fact]
        public void CalcFromTheSummaryTotalsTheScratchPadAndDisperseFillsOneEmptyCalculatorPerBlock()
        {
            using (var t = TrackedDays())
            {
                var s = OpenSummary();
                // The calculator opens with the day's task totals in its pad, and its working-out
                // total reads 0.07 hours from them.
                Tracker.Call(s, "buttonSummaryCalc_Click", null, EventArgs.Empty);
                var c = Application.OpenForms.OfType<SummaryCalculatorEx>().Single();
                Application.DoEvents();
                Assert.Equal("Alpha: 0.05 hours. (0:03)" + NL + "Beta: 0.02 hours. (0:01)" + NL, c.textBoxSummaryWorkingOutText);
                Assert.Equal("0.07 hours. (0:04)", Tracker.Get<TextBox>(c, "textBoxTotalWorkingOut").Text);

                // The added newline leaves a blank line between the old totals and Gamma,
                // splitting the pad into two blocks. Disperse gives each block to one calculator
                // (4 and 60 minutes), and the third stays empty.
                c.textBoxSummaryWorkingOutText += NL + "Gamma (1:00)" + NL;
                Tracker.Call(c, "buttonDisperse_Click", null, EventArgs.Empty);
                var calculators = Calculators(c);
                Assert.Equal(4, calculators[0].TotalMinutes);
                Assert.Equal(60, calculators[1].TotalMinutes);
                Assert.Equal("", calculators[2].SummaryInput);
            }
        }

        [Fact]
        public void ACalculatorAddsRoundsAndClearsAndTheGrandTotalShowsTimeLeftOrOver()
        {
            using (var t = new Tracker("Alpha"))
            {
                var c = OpenCalculator("");
                var calculator = Calculators(c)[0];
                // With the setting as it stands, Add gives 15 minutes; at -10 it takes away, so 15
                // - 10 = 5.
                Tracker.Call(calculator, "buttonAdd_Click", null, EventArgs.Empty);
                Assert.Equal(15, calculator.TotalMinutes);
                Settings.Default["SummaryCalculatorAddTaskMinutes"] = -10;
                Tracker.Call(calculator, "buttonAdd_Click", null, EventArgs.Empty);
                Assert.Equal(5, calculator.TotalMinutes);
                calculator.SummaryInput = "fix (0:50)";
                // Round up takes the input's 50 minutes to 60, and the grand total follows.
                Tracker.Call(calculator, "buttonRoundUp_Click", null, EventArgs.Empty);
                Assert.Equal(60, calculator.TotalMinutes);
                Assert.Equal("1.00 hours. (1:00)", Tracker.Get<TextBox>(c, "textBoxGrandTotal").Text);
                Assert.Equal("Time Left:", Tracker.Get<Label>(c, "labelTimeLeft").Text);
                Assert.Equal("6.50 hours. (6:30)", Tracker.Get<TextBox>(c, "textBoxTimeLeft").Text);

                // With 60 minutes counted, 6:30 left, and then 0:30 over once 7:00 is added, both
                // point to a 7:30 limit here.
                Calculators(c)[1].SummaryInput = "long (7:00)";
                Assert.Equal("Time Over:", Tracker.Get<Label>(c, "labelTimeLeft").Text);
                Assert.Equal("0.50 hours. (0:30)", Tracker.Get<TextBox>(c, "textBoxTimeLeft").Text);
                // Clear sets only this calculator back to 0.
                Tracker.Call(calculator, "buttonClear_Click", null, EventArgs.Empty);
                Assert.Equal(0, calculator.TotalMinutes);
            }
        }

        [Fact]
        public void RoundAllRoundsEveryCalculatorAndClearAllEmptiesThem()
        {
            using (var t = new Tracker("Alpha"))
            {
                var c = OpenCalculator("");
                var calculators = Calculators(c);
                calculators[0].SummaryInput = "a (0:10)";
                calculators[1].SummaryInput = "b (0:20)";
                Tracker.Call(c, "buttonRoundAll_Click", null, EventArgs.Empty);
                // Round All lifts 10 to 15 and 20 to 30, the next multiples of 15.
                Assert.Equal(new[] { 15, 30 }, calculators.Take(2).Select(x => x.TotalMinutes));
                Tracker.Call(c, "buttonClearAll_Click", null, EventArgs.Empty);
                // Clear All empties the input of every visible calculator.
                Assert.All(calculators, x => Assert.Equal("", x.SummaryInput));
            }
        }

        [Fact]
        public void ViewDateFillsThePadWithThatDaysSummaryAndWeekWithSevenDaysTotals()
        {
            using (var t = TrackedDays())
            {
                var c = OpenCalculator("");
                DateTimePicker date = Tracker.Get<DateTimePicker>(c, "dateTimePickerViewDate");
                // Picking the previous day in the date picker refills the pad with that day's
                // totals at once, with no button.
                date.Value = DateTime.Now.AddDays(-1);
                Assert.Equal("Alpha: 0.05 hours. (0:03)" + NL + "Beta: 0.02 hours. (0:01)" + NL, c.textBoxSummaryWorkingOutText);
                date.Value = DateTime.Now;
                // Week sums seven days; the 6 and 2 minutes match the two tracked days added
                // together.
                Tracker.Call(c, "buttonWeek_Click", null, EventArgs.Empty);
                Assert.Equal("Alpha: 0.10 hours. (0:06)" + NL + "Beta: 0.03 hours. (0:02)" + NL, c.textBoxSummaryWorkingOutText);
            }
        }
    }
}
