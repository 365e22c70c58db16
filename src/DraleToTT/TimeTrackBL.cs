/*
 * Drives the tracker: a timer adds minutes for the form's selected task to today's CSV day file,
 * and the list file supplies the task names shown in the form. Day-file lines take the form
 * timestamp,"task",minutes. Writes and reallocations go through thisLock, read and rewrite the
 * file, and run the custom-code hooks around them. The list always starts with the fixed entries
 * OFF and Nothing, which the editing methods keep at indexes 0 and 1 and writeToListFile strips
 * before saving. The class also implements IMainForm by forwarding to the wrapped form. StartBL
 * must run after construction to start the timer and fill the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace DraleTo.TT
{

    public class TimeTrackBL : ITimeTrackBL, IMainForm
    {
        /// <summary>
        /// Static, so every instance and every write, reallocation and read of the day file in this
        /// class share one lock.
        /// </summary>
        public static object thisLock = new object();
        private Timer _timer;
        /// <summary>
        /// Set by session lock and unlock events and read on the timer thread; while true, ticks
        /// are logged under the task name with the locked suffix.
        /// </summary>
        private bool PCIsLocked = false;
        /// <summary>
        /// Multiplied with the TimerInterval setting to give the timer's due time and period.
        /// </summary>
        public static int timerIntervalInMinutes = 1;
        /// <summary>
        /// Only read here; the daily update check is skipped while it has no value.
        /// </summary>
        public static DateTime? lastTimeUpdateWasChecked { get;set; }
        public List<string> workItemList { get; set; }

        private IMainForm mainForm { get; set; }
        private CustomCodeFunctionality cCode { get; set; }
        /// <summary>
        /// The form gets this object as its BL, and mf and mainForm both hold that same form;
        /// plugins receive the form itself.
        /// </summary>
        public TimeTrackBL(IMainForm mainForm)
        {
            this.mf = mainForm;
            mainForm.BL = this;
            this.mainForm = mainForm;
            cCode = new CustomCodeFunctionality(mainForm);

        }

        public void reloadCustomCode()
        {
            if (cCode == null)
            {
                cCode = new CustomCodeFunctionality(this.mainForm);
            }
            else
            {
                // An existing cCode rebuilds its instances from the types it already found,
                // without rescanning DLLs.
                cCode.reloadCodeInstances();
            }
        }

        public IMainForm mf { get; set; }

        public List<ITTCustomCode> customCodeCache
        {
            get
            {
                return cCode.customCodeCache;
            }
        }

        public void runCustom(string shortcutString)
        {
            cCode.Execute(shortcutString);
        }

        public void WriteToListFileFromWorkItemList()
        {
            writeToListFile(Properties.Settings.Default.ListFilePath, workItemList);
        }
        public void LoadListFileIntoWorkItemList()
        {
            this.workItemList = loadListFile(Properties.Settings.Default.ListFilePath);
        }


        public void StartBL()
        {


            // System.Threading.Timer takes milliseconds for both due time and period, so the first
            // tick comes one period after start and runs on a thread-pool thread.
            _timer = new Timer(Timer1_Callback, null, timerIntervalInMinutes * Properties.Settings.Default.TimerInterval, timerIntervalInMinutes * Properties.Settings.Default.TimerInterval);
            SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;



            LoadListFileIntoWorkItemList();
            mainForm.setWorkItemList(this.workItemList);

            // Selecting Nothing at start means ticks log Nothing until the user picks a task.
            mainForm.selectItem(nonTask.nothing);
        }

        private void Timer1_Callback(object State)
        {
            try
            {



                if (!Properties.Settings.Default.NewVersionAvailable)
                {
                    if (lastTimeUpdateWasChecked.HasValue)
                    {

                        DateTime now = DateTime.Now;
                        // Because TotalDays is truncated, the check runs only once at least one
                        // whole day has passed since the last check.
                        if ((int)(now.Subtract(lastTimeUpdateWasChecked.Value).TotalDays) > 0)
                        {
                            mainForm.updateSoftwareCheck();
                        }
                    }
                }

                // The off file works as a one-shot request: turnOffRequestReceived deletes it, so
                // only the next tick switches to Nothing and minimises.
                if (turnOffRequestReceived())
                {
                    mainForm.selectItem(nonTask.nothing);
                    if (!mainForm.minimised)
                    {
                        mainForm.MinimiseForm();
                    }
                }


                // selectedItem is read after any switch above, so a turn-off request already logs
                // this minute as Nothing; each tick adds 1 minute.
                writeLineToFile(mainForm.selectedItem, 1, PCIsLocked, cCode, this.mf);
                mainForm.update();
            }
            catch (Exception e)
            {
                // Any failure in the tick, including the wrapped file-open error, is shown to the
                // user, and the timer keeps running.
                mainForm.showMessageBox(e.Message, "Error");
            }

        }

        public void RefreshDisplay()
        {

            // The selection is restored by index, not by name, so it can land on a different task
            // if the reloaded list changed order or length.
            int idx = mainForm.selectedIndex;
            LoadListFileIntoWorkItemList();
            mainForm.setWorkItemList(this.workItemList);
            mainForm.selectedIndex = idx;
            if (mainForm.minimised)
            {
                mainForm.SetMinimisedFormTextToTaskName();
            }

        }


        private void SystemEvents_SessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
        {
            if (e.Reason == SessionSwitchReason.SessionLock)
            {
                PCIsLocked = true;

                //I left my desk


            }
            else if (e.Reason == SessionSwitchReason.SessionUnlock)
            {
                PCIsLocked = false;
                //I returned to my desk

            }
        }



        public void AddItem(string item)
        {
            if (item != "")
            {
                // Duplicates are found case-insensitively; an existing task is selected instead of
                // being added again.
                if (workItemList.Where(x => x.ToLower() == item.ToLower()).Count() == 0)
                {
                    // The new task is saved, reloaded and selected at the last index, and the text
                    // box is cleared in both branches.
                    workItemList.Add(item);
                    WriteToListFileFromWorkItemList();
                    LoadListFileIntoWorkItemList();
                    mainForm.setWorkItemList(this.workItemList);
                    mainForm.selectedIndex = workItemList.Count() - 1;

                }
                else
                {
                    mainForm.selectItem(item);
                }
                mainForm.TextBoxText = "";
            }
        }

        public void MoveItem(int originatingIndex, int newIndex)
        {


            // Indexes 0 and 1 hold OFF and Nothing, so they can't be moved and nothing can be
            // placed before them. Example: moving index 5 to 0 inserts it at 2.
            if (originatingIndex <= 1) return;
            if (newIndex <= 1) newIndex = 2;
            if (originatingIndex == newIndex) return;
            string item = workItemList[originatingIndex];
            workItemList.RemoveAt(originatingIndex);
            // newIndex is applied to the list after removal, so it counts positions without the
            // moved item.
            workItemList.Insert(newIndex, item);
            WriteToListFileFromWorkItemList();
            LoadListFileIntoWorkItemList();
            mainForm.setWorkItemList(this.workItemList);
            mainForm.selectedIndex = newIndex;
        }

        public void AddSubtractTime(string item, int time)
        {
            addSubtractTime(item, time, cCode, this.mf);
        }

        public void RemoveItem(int index)
        {
            if (index > 1)
            {
                workItemList.RemoveAt(index);
                WriteToListFileFromWorkItemList();
                this.LoadListFileIntoWorkItemList();
                mainForm.setWorkItemList(this.workItemList);

                // Removing the last entry moves the selection up one. Example: with five entries,
                // removing index 4 leaves four and selects index 3.
                if (index >= workItemList.Count()) index--;

                mainForm.selectedIndex = index;
            }
        }
        public static string GetTimeTrackerFileNameAndFullPath(int dayOffset)
        {
            var path = Properties.Settings.Default.FilePathSetting;
            // dayOffset counts days from now, so -1 names yesterday's file; the yyyy-MM-dd prefix
            // makes the names sort by date.
            DateTime timeToTag = DateTime.Now;
            timeToTag = timeToTag.AddDays(dayOffset);
            var fileName = timeToTag.ToString("yyyy-MM-dd") + "-tinytracker.csv";
            return Path.Combine(path, fileName);

        }
        public static bool turnOffRequestReceived()
        {
            // The file's existence is the request; deleting it here keeps later ticks from seeing
            // it again.
            if (File.Exists(Properties.Settings.Default.OffFilePath))
            {
                File.Delete(Properties.Settings.Default.OffFilePath);
                return true;
            }
            return false;
        }
        public void writeLabelToFile(string labelName)
        {
            // Writes a zero-minute line, which merges into the last line only when that line has
            // the same label and otherwise starts a new line stamped now.
            writeLineToFile(labelName, 0, false,cCode, this.mf );

        }
        public static bool isTask(string item, string lineitem)
        {
            // The comparison ignores case, surrounding spaces and quotes, and also accepts the
            // locked form, so "Nothing" matches a line for "Nothing (Locked)".
            var itErased = lineitem.Trim().Trim(new Char[] { '"' }).ToLower();
            var itemErased = item.Trim().ToLower();
            if (itErased == itemErased)
            {
                return true;
            }
            if (itErased == LockedTask(itemErased).ToLower())
            {
                return true;
            }
            return false;

        }

        private static void adjustExistingLine(int time, string[] line, string[] f, int fLocation)
        {
            var fileName = GetTimeTrackerFileNameAndFullPath(0);

            // Only the minutes column changes. f is written back whole to today's file on every
            // call, so it must hold the full current content.
            line[2] = time.ToString();
            f[fLocation] = String.Join(",", line);

            File.WriteAllLines(fileName, f);
        }

        private static void addSubtractTime(string item, int time, CustomCodeFunctionality cCode, IMainForm mf)
        {
            // OFF never gives or receives time here.
            if (item == null || item.ToLower() == "off") return;
            // OnBeforeWritingToFile fires before the zero and Nothing checks, so those early
            // returns skip OnAfterWritingToFile and the refresh.
            cCode.OnBeforeWritingToFile();
            if (time == 0) return;
            // Negative time moves minutes from the task to Nothing, and positive time takes them
            // from Nothing. Example: -15 on Coding takes up to 15 minutes from Coding lines and
            // logs them as Nothing.
            if (time < 0)
            {
                reallocateTime(item, "Nothing", Math.Abs(time), cCode, mf);
            }
            else if (time > 0)
            {
                if (item == null || item.ToLower() == "nothing" || item.ToLower() == LockedTask("nothing"))
                {
                    return;
                }
                reallocateTime("Nothing", item, Math.Abs(time), cCode, mf);
            }
            cCode.OnAfterWritingToFile();
             mf.BL.RefreshDisplay();
        }
        /// <summary>
        /// Takes minutes from the earliest source lines first, zeroes or reduces each one, and
        /// writes all the moved minutes as one destination line. For example, moving 5 from lines
        /// of 3 and 4 leaves 0 and 2, and the destination gains 5.
        /// </summary>
        private static void reallocateTime(string sourceTask, string destinationTask, int time, CustomCodeFunctionality cCode, IMainForm mf)
        {
            var fileName = GetTimeTrackerFileNameAndFullPath(0);
            if (File.Exists(fileName))
            {

                try
                {
                    // writeLineToFile takes this same lock inside, which works because Monitor
                    // locks can be re-entered on one thread. It runs once, after every source line
                    // is adjusted, since adjustExistingLine writes f back over the whole file.
                    lock (thisLock)
                    {
                        var f = File.ReadAllLines(fileName);
                        var amountToAllocate = time;
                        var fileLine = 0;
                        foreach (var line in f)
                        {
                            // Stops once the whole amount is found; the lines after that are left
                            // as read.
                            if (amountToAllocate <= 0) break;
                            var dataArr = splitDayFileLine(line);
                            if (isTask(sourceTask, dataArr[1]))
                            {
                                var lineTime = int.Parse(dataArr[2]);
                                // Zero-minute lines, such as labels or lines already emptied, give
                                // nothing.
                                if (lineTime > 0)
                                {
                                    if (amountToAllocate > lineTime)
                                    {
                                        amountToAllocate = amountToAllocate - lineTime;
                                        adjustExistingLine(0, dataArr, f, fileLine);
                                    }
                                    else
                                    {
                                        adjustExistingLine(lineTime - amountToAllocate, dataArr, f, fileLine);
                                        amountToAllocate = 0;
                                    }
                                }
                            }
                            fileLine++;
                        }
                        // Only the minutes actually taken are written. Example: asking for 10 when
                        // the source lines hold 4 moves 4; if the source has none, no line is
                        // written.
                        if (amountToAllocate < time)
                            writeLineToFile(destinationTask, time - amountToAllocate, false, cCode, mf);
                    }


                }
                catch (Exception e)
                {
                    // Any failure inside, including one from writeLineToFile, reaches the caller
                    // with the same file-open message.
                    throw new Exception(FileOpenErrorMessage(fileName), e);
                }
            }
        }

        /// <summary>
        /// Splits a day-file line on the commas outside quotes, so a task name that holds a comma
        /// stays in its one column.
        /// </summary>
        public static string[] splitDayFileLine(string line)
        {
            return System.Text.RegularExpressions.Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");
        }

        public static string FileOpenErrorMessage(string filename)
        {
            return "Failed to write to " + filename + " as it is open in another application or is corrupt.  If you suspect the file is corrupt, close TinyTracker and open the file in a text editor to fix the formatting.";
        }

        private static string LockedTask(string item)
        {
            // This suffix is added to task names logged while the session is locked and is matched
            // by isTask.
            return item + " (Locked)";
        }
        private static bool writeLineToFile(string item, int time, bool PCIsLocked, CustomCodeFunctionality cCode, IMainForm mf)
        {
            var fileName = GetTimeTrackerFileNameAndFullPath(0);
            if (!File.Exists(fileName))
            {
                // When today's file doesn't exist yet, the form's list is refreshed before the
                // first line creates the file.
                mf.BL.RefreshDisplay();

            }

            // OFF is never written, and the method returns false in that case.
            if (item == null || item.ToLower() == "off") return false;
            if (PCIsLocked)
            {
                // Locked ticks are logged under the suffixed name, which keeps them apart from the
                // unlocked task's lines.
                item = "\"" + LockedTask(item) + "\"";
            }
            else
            {
                item = "\"" + (item == "" ? "Nothing" : item) + "\"";
            }
            DateTime timeToTag = DateTime.Now;
            // The sortable "s" format gives a culture-independent local timestamp, which
            // DateTime.Parse in TimeSummary reads back.
            string stringtimeToTag = timeToTag.ToString("s");
            string lineToWrite = stringtimeToTag + "," + item + "," + time.ToString() + "\r\n";
            cCode.OnBeforeWritingToFile();
            lock (thisLock)
            {
                if (!File.Exists(fileName))
                {
                    // Creating the file returns true straight away, so the first line of a day
                    // skips OnAfterWritingToFile.
                    File.AppendAllText(fileName, lineToWrite);
                    return true;
                }
                else
                {
                    try
                    {

                        var lines = File.ReadAllLines(fileName);

                        var lastLine = splitDayFileLine(lines[lines.Length - 1]);
                        var timeTotal = int.Parse(lastLine[2]) + time;
                        // Both sides carry quotes, so this is a case-sensitive match on the quoted
                        // name. The last line grows while its task matches and, when
                        // MaxMinutesBeforeCreatingNewLineSetting has a value, while the new total
                        // stays at or below MaxMinutesBeforeCreatingNewLine. Example: with a limit
                        // of 30, a line at 30 plus 1 gives 31, so a new line is appended.
                        if (lastLine[1] == item
                            && (!Properties.Settings.Default.MaxMinutesBeforeCreatingNewLineSetting.HasValue
                            || (Properties.Settings.Default.MaxMinutesBeforeCreatingNewLineSetting.HasValue
                                && timeTotal <= Properties.Settings.Default.MaxMinutesBeforeCreatingNewLine)))
                        {
                            lastLine[2] = timeTotal.ToString();
                            lines[lines.Length - 1] = String.Join(",", lastLine);
                            File.WriteAllLines(fileName, lines);
                        }
                        else
                        {
                            File.AppendAllText(fileName, lineToWrite);
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception(FileOpenErrorMessage(fileName), e);
                    }
                }

                

            }

            cCode.OnAfterWritingToFile();


            // Every write to an existing file returns false; only the new-file path returns true.
            return false;
        }


        public static List<string> loadListFile(string filename)
        {
            var input = "";
            List<String> output = new List<String>();
            // OFF and Nothing are always the first two entries, whatever the file holds.
            output.Add("OFF");
            output.Add("Nothing");
            if (File.Exists(filename))
            {
                input = File.ReadAllText(filename);
            }
            else
            {
                // A missing list file is created empty, and the list is then just the two fixed
                // entries.
                File.Create(filename).Close();
            }

            if (input != "")
            {
                // Splitting on both \n and \r and dropping empty pieces handles LF and CRLF files
                // and skips blank lines.
                foreach (var line in input.Split(new Char[] { '\n', '\r' }))
                {
                    if (line != "")
                    {
                        output.Add(line);
                    }
                }
            }

            return output;
        }
        public static void writeToListFile(string filename, List<string> items)
        {
            var toWrite = items.ToList();
            // Drops the first two entries, which must be OFF and Nothing, so they are never saved
            // to the file.
            toWrite.RemoveRange(0, 2);
            File.WriteAllLines(filename, toWrite.ToArray());
        }
        public static void OpenFolder()
        {
            var process = new Process();
            process.StartInfo.FileName = "explorer.exe";
            process.StartInfo.WorkingDirectory = Properties.Settings.Default.FilePathSetting;
            // Opening "." from that working directory shows the day-file folder in Explorer.
            process.StartInfo.Arguments = ".";
            process.Start();
        }




        #region IMainForm Interface



        /// <summary>
        /// Returns this object itself, and assignments are ignored.
        /// </summary>
        public ITimeTrackBL BL { get { return this; } set { } }

        public void update()
        {
            // This and the IMainForm members below only forward to the wrapped form.
            this.mainForm.update();
        }

        public void MinimiseForm()
        {
            this.mainForm.MinimiseForm();
        }

        public bool minimised
        {
            get
            {
                return this.mainForm.minimised;
            }
        }

        public void selectItem(nonTask task)
        {
            this.mainForm.selectItem(task);
        }

        public void selectItem(string task)
        {
            this.mainForm.selectItem(task);
        }

        public int selectedIndex
        {
            get
            {
                return this.mainForm.selectedIndex;
            }
            set
            {
                this.mainForm.selectedIndex = value;
            }
        }

        public string TextBoxText
        {
            get
            {
                return this.mainForm.TextBoxText;
            }
            set
            {
                this.mainForm.TextBoxText = value;
            }
        }

        public string selectedItem
        {
            get
            {
                return this.mainForm.selectedItem;
            }
        }

        public void setWorkItemList(List<string> list)
        {
            this.mainForm.setWorkItemList(list);
        }

        public void SetMinimisedFormTextToTaskName()
        {
            this.mainForm.SetMinimisedFormTextToTaskName();
        }

        public void updateSoftwareCheck()
        {
            this.mainForm.updateSoftwareCheck();
        }

        public void showMessageBox(string text, string caption)
        {
            this.mainForm.showMessageBox(text, caption);
        }


        #endregion

        public string[] GetCurrentTimeTrackerFileContents()
        {
            // Returns null when today's file is missing or can't be read; the read holds thisLock,
            // so it doesn't overlap a write made under that lock.
            string[] contents = null;
            try {
                lock(thisLock)
                { 
                    var filename = GetTimeTrackerFileNameAndFullPath(0);
                    if (File.Exists(filename))
                    {
                        contents = File.ReadAllLines(filename);
                    }
                }
            } catch { }
            return contents;
        }

        public string GetElapsedTime(params string[] tasks)
        {

            
            var contents = GetCurrentTimeTrackerFileContents();
            return GetElapsedTime(contents, tasks);
        }

        public string GetElapsedTime(string[] fileContents, params string[] tasks)
        {
            string output = null;
            try
            {

                if (fileContents != null)
                {
                    var total = 0;
                    foreach (var line in fileContents)
                    {
                        var cols = splitDayFileLine(line);
                        // Quotes are stripped but case is kept, so only exact task names count;
                        // locked minutes count only if their suffixed name is also passed.
                        var task = cols[1].Trim(new Char[] { '"' });
                        if (tasks.Contains(task))
                        {
                            int time = 0;
                            // Lines whose minutes don't parse are skipped. Example: lines of 30
                            // and 45 for a task total 75, returned as "(1:15)".
                            if (int.TryParse(cols[2], out time))
                            {
                                total += time;
                            }
                        }
                    }
                    output = TimeSummary.getMinimisedTimeSummary(total);
                }
            } catch {
                
            }

            // null means there were no file contents or something failed while totalling.
            return output;
        }
    }
}
