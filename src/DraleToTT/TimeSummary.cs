/*
 * Turns the per-day CSV time logs into readable text reports. ItemTimeAndSummary.Get reads one day
 * file, totalling minutes per task and merging consecutive lines of the same task. doSummary
 * formats that as an alphabetical per-task summary, a chronological breakdown and a total compared
 * with the configured working day. It can also add each day's per-task minutes into a caller's
 * dictionary. The multi-day methods walk day offsets through doSummary with one shared dictionary
 * and then print the accumulated totals, and the static formatters render minutes as decimal hours
 * plus h:mm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DraleTo.TT
{
    public class TimeSummary
    {

        /// <summary>
        /// Guards the file read in ItemTimeAndSummary.Get; only writers that lock this same object
        /// are kept out during the read.
        /// </summary>
        object lockObject;
        public TimeSummary(object lockObject)
        {
            this.lockObject = lockObject;
        }

        /// <summary>
        /// Uses a fresh private lock, so reads through this instance wait only on other calls made
        /// on the same instance.
        /// </summary>
        public TimeSummary()
        {
            this.lockObject = new object();
        }
        public TimeSpan span { get; set; }
        public string hours { get; set; }
        public string minutes { get; set; }
        public string timeAsDecimal { get; set; }

        /// <summary>
        /// Example: 135 minutes gives hours "2", minutes "15" and timeAsDecimal "2.25"; 1500
        /// minutes gives hours "25", because TotalHours does not wrap at a day, with minutes "00"
        /// and "25.00".
        /// </summary>
        public static TimeSummary getTimeSummaryValues(int minutes)
        {
            TimeSummary ts = new TimeSummary();
            ts.span = TimeSpan.FromMinutes(minutes);
            ts.hours = ((int)ts.span.TotalHours).ToString();
            ts.minutes = ts.span.Minutes.ToString("00");
            ts.timeAsDecimal = ((decimal)minutes / 60).ToString("0.00");

            return ts;
        }
        public static string getTimeSummary(string name, int minutes)
        {
            TimeSummary ts = getTimeSummaryValues(minutes);
            // An empty name drops the colon: ("Coding", 135) gives "Coding: 2.25 hours. (2:15)"
            // and ("", 135) gives "2.25 hours. (2:15)".
            return name + (name != "" ? ": " : "")
                + ts.timeAsDecimal + " hours. (" + ts.hours + ":" + ts.minutes + ")";
        }

        public static string getMinimisedTimeSummary(int minutes)
        {
            TimeSummary ts = getTimeSummaryValues(minutes);
            return "(" + ts.hours + ":" + ts.minutes + ")";
        }

        /// <summary>
        /// offset counts days from today, as in GetTimeTrackerFileNameAndFullPath, so 0 is today
        /// and -1 is yesterday. A missing or unreadable file yields only the banner and a note, and
        /// accumulatedTime is left untouched.
        /// </summary>
        public string doSummary(int offset, Dictionary<string, int> accumulatedTime)
        {

            StringBuilder sbOut = new StringBuilder();

            var fileName = TimeTrackBL.GetTimeTrackerFileNameAndFullPath(offset);            
            sbOut.Append(getBannerString(fileName));

            if (!File.Exists(fileName))
            {
                sbOut.AppendLine("Doesn't exist");
                return sbOut.ToString();
            }

            ItemTimeAndSummary x = null;
            try
            {
                x = ItemTimeAndSummary.Get(fileName, lockObject);
            } catch 
            {
                sbOut.AppendLine("Can't open file - is it open elsewhere?");
                return sbOut.ToString();
            }

                                
            if (x != null)
            {
                int totalTime = 0;
                sbOut.AppendLine("Summary:");
                sbOut.AppendLine("---------------------------------------------------------");
                // Tasks are ordered by name, and each task's minutes also go into accumulatedTime
                // when one is given, so repeated calls add up across days.
                foreach (var item in x.sum.OrderBy(y => y.Key))
                {
                    totalTime = totalTime + item.Value;
                    sbOut.AppendLine(getTimeSummary(item.Key, item.Value));

                    if (accumulatedTime != null)
                    {
                        if (accumulatedTime.ContainsKey(item.Key))
                        {
                            accumulatedTime[item.Key] = accumulatedTime[item.Key] + item.Value;

                        }
                        else
                        {
                            accumulatedTime.Add(item.Key, item.Value);
                        }

                    }
                }


                sbOut.AppendLine();

                sbOut.AppendLine("Time Breakdown:");
                sbOut.AppendLine("---------------------------------------------------------");
                // it holds runs of consecutive same-task lines in file order, each stamped with
                // its first line's start time and shown in the culture's short-time format.
                foreach (var item in x.it)
                {
                    var parsedDateTime = DateTime.Parse(item.startTime);


                    sbOut.AppendLine(parsedDateTime.ToString("t") + " " + getTimeSummary(item.item, item.time));
                }


                sbOut.AppendLine();

                // The target is working plus lunch minutes, and reaching it exactly still counts
                // as Time Left. Example: 450 + 30 = 480, so a total of 500 shows Time Over 20
                // minutes (0.33 hours), and 480 shows Time Left 0.
                var description = totalTime > (Properties.Settings.Default.WorkingMinutesPerDay + Properties.Settings.Default.LunchBreakMinutesPerDay) ? "Time Over" : "Time Left";

                var summaryLine = "=====" + getTimeSummary("TOTAL", totalTime) + " [" + getTimeSummary(description, Math.Abs(totalTime - Properties.Settings.Default.WorkingMinutesPerDay - Properties.Settings.Default.LunchBreakMinutesPerDay)) + "]=====";

                sbOut.AppendLine(summaryLine);
                sbOut.AppendLine();
            }

            return sbOut.ToString();

            
        }


        private string getBannerString(string fileName)
        {

            
            var sbOut = new StringBuilder();
            sbOut.AppendLine("---------------------------------------------------------");
            sbOut.AppendLine(Path.GetFileName(fileName));
            sbOut.AppendLine("---------------------------------------------------------");

            return sbOut.ToString();

        }

        public string getMultipleDaysTimeSummary(DateTime startDate, int days)
        {
            Dictionary<string, int> accumulatedTime = new Dictionary<string, int>();

            StringBuilder sbOut = new StringBuilder();
            // TotalDays is truncated toward zero, so a start date earlier today gives 0, and one 3
            // days and 2 hours back gives -3.
            int daysPrior = (int)(startDate.Subtract(DateTime.Now).TotalDays);
            // For a past start date the loop walks backwards from it over the given number of
            // days. Example: daysPrior -3 and days 2 give lastDay 1 - 5 = -4, so offsets -3 and -4
            // are summarised; days 0 puts lastDay above daysPrior and no day is read.
            int lastDay = 1 + (Math.Abs(daysPrior) + days)*-1;
            


            for (int i = daysPrior; i >= lastDay; i--)
            {
                // Passing the same dictionary to every day is what builds the combined totals
                // printed after the loop.
                sbOut.AppendLine(doSummary(i, accumulatedTime));
                sbOut.AppendLine("=================================================");
                sbOut.AppendLine("");
            }

            sbOut.AppendLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            sbOut.AppendLine("~~~~~~~~~~~~~~~~~~Total time for all days~~~~~~~~~~~~~~~~");
            sbOut.Append(getTotalTimeForAllDays(accumulatedTime));
            
            return sbOut.ToString();
        }

        public string getTotalTimeForAllDays( DateTime startDate,  int days)
        {
            StringBuilder sbOut = new StringBuilder();
            Dictionary<string, int> accumulatedTime = new Dictionary<string, int>();


            int daysPrior = (int)(startDate.Subtract(DateTime.Now).TotalDays);
            int lastDay = 1 + (Math.Abs(daysPrior) + days) * -1;

            
            for (int i = daysPrior; i >= lastDay; i--)
            {
                // The per-day text is discarded; only the minutes added to accumulatedTime are
                // kept.
                doSummary(i, accumulatedTime);
                
            }
            sbOut.Append(getTotalTimeForAllDays(accumulatedTime));

            return sbOut.ToString();

        }

        public string getTotalTimeForAllDays(Dictionary<string, int> accumulatedTime)
        {

            
            StringBuilder sbOut = new StringBuilder();
            // Prints each task's total across the walked days in name order; an empty dictionary
            // gives an empty string.
            foreach (var item in accumulatedTime.OrderBy(x => x.Key))
            {
                sbOut.AppendLine(getTimeSummary(item.Key, item.Value));
            }

            return sbOut.ToString();
        }

        public class ItemTime
        {
            public string startTime { get; set; }
            public string item { get; set; }
            public int time { get; set; }
        }

        public class ItemTimeAndSummary
        {
            public List<ItemTime> it { get; set; }
            public Dictionary<string, int> sum = new Dictionary<string, int>();

            /// <summary>
            /// Each line is expected as timestamp,"task",minutes with CRLF or LF endings. An empty
            /// line is skipped, and a line with fewer than three columns or a non-numeric minutes
            /// value throws.
            /// </summary>
            public static ItemTimeAndSummary Get(string fileName, object lockObject)
            {
                ItemTimeAndSummary itSum = new ItemTimeAndSummary();
                itSum.it = new List<ItemTime>();
                itSum.sum = new Dictionary<string, int>();
                
                string fileContents = "";
                lock(lockObject)
                {
                    fileContents = File.ReadAllText(fileName);
                }
                var lines = System.Text.RegularExpressions.Regex.Split(fileContents, "\r?\n");

                foreach (var line in lines)
                {
                    if (line == "") continue;
                    string[] itSplit = TimeTrackBL.splitDayFileLine(line);
                    // Quotes are stripped, so sum and it both key on the bare task name.
                    var item = itSplit[1].Replace("\"", "");
                    if (itSum.sum.ContainsKey(item))
                    {
                        itSum.sum[item] += int.Parse(itSplit[2]);
                    }
                    else
                    {
                        itSum.sum.Add(item, int.Parse(itSplit[2]));
                    }

                    // A line extends the previous entry only when its task matches the last one.
                    // Example: lines A 5, A 3, B 2, A 1 give it entries A 8, B 2, A 1, and sum A
                    // 9, B 2.
                    if (itSum.it.Count() == 0 || (itSum.it.Last().item != item))
                    {

                        itSum.it.Add(new ItemTime() { startTime = itSplit[0], item = item, time = int.Parse(itSplit[2]) });
                    }
                    else
                    {
                        itSum.it.Last().time = itSum.it.Last().time + int.Parse(itSplit[2]);
                    }
                }

                return itSum;
            }
        }

    }
}
