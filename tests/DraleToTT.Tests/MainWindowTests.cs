/*
 * Drives the main window through key presses, ticks and event handlers, and after each step checks
 * the task list, the list file, the day file and the window state. Every test builds a Tracker
 * with the given tasks and disposes it at the end. Handlers that no key reaches are invoked by
 * name through Tracker.Call. The fixed entries OFF and Nothing sit at indexes 0 and 1, ahead of
 * the list file's tasks, and the index-based steps below rely on that.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DraleTo.TT.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Enter clicks the window's AcceptButton, buttonAdd.
        /// </summary>
        static void Enter(Tracker t)
        {
            // The handler is called with a null sender; the tests below show it still acts on the
            // text box contents.
            Tracker.Call(t.Form, "buttonAdd_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void StartListsOffNothingAndTheListFileWithNothingSelected()
        {
            using (var t = new Tracker("Alpha", "Beta"))
            {
                Assert.Equal(new[] { "OFF", "Nothing", "Alpha", "Beta" }, t.ListedTasks);
                // Nothing, not OFF, is the selection at start.
                Assert.Equal("Nothing", t.Form.selectedItem);
            }
        }

        [Fact]
        public void TickLogsAMinuteAgainstTheSelectionAndMergesWithTheLastLineOfTheSameTask()
        {
            using (var t = new Tracker("Alpha", "Beta"))
            {
                t.Form.selectItem("Alpha");
                t.Tick();
                t.Tick();
                t.Form.selectItem("Beta");
                t.Tick();
                // Each day line holds a first field before the first comma, then the quoted task
                // and its minutes. Two ticks on Alpha merge into one line of 2, and the switch to
                // Beta starts a new line.
                Assert.Equal(new[] { "\"Alpha\",2", "\"Beta\",1" }, t.DayLines.Select(x => x.Substring(x.IndexOf(',') + 1)));

                // A name with a comma is quoted in the day file, so the checks below use EndsWith
                // rather than splitting on commas.
                t.Form.TextBoxText = "Acme, Inc";
                Enter(t);
                t.Tick();
                // The list item shows the task with its time so far as h:mm, here one minute.
                Assert.Equal("Acme, Inc(0:01)", ((MainForm.ListItem)Tracker.Find<ListBox>(t.Form).SelectedItem).DisplayText);
                t.Tick();
                Assert.EndsWith(",\"Acme, Inc\",2", t.DayLines.Last());
                // Two minutes are 2/60 = 0.033 hours, shown to two places as 0.03.
                Assert.Contains("Acme, Inc: 0.03 hours. (0:02)", Summary.doSummary(0));
            }
        }

        [Fact]
        public void AddingAddsTheTypedTaskSelectsAnExistingOneInOtherCaseAndIgnoresAnEmptyBox()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Form.TextBoxText = "Gamma";
                Enter(t);
                Assert.Equal(new[] { "Alpha", "Gamma" }, File.ReadAllLines(t.ListFile));
                Assert.Equal("Gamma", t.Form.selectedItem);
                Assert.Equal("", t.Form.TextBoxText);

                // Lower-case alpha matches the existing Alpha, so Alpha is selected rather than
                // added. The box is then cleared, so the second Enter meets an empty box and
                // changes nothing.
                t.Form.TextBoxText = "alpha";
                Enter(t);
                Enter(t);
                Assert.Equal(new[] { "OFF", "Nothing", "Alpha", "Gamma" }, t.ListedTasks);
                Assert.Equal("Alpha", t.Form.selectedItem);
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedTaskButOffAndNothingStay()
        {
            using (var t = new Tracker("Alpha", "Beta"))
            {
                t.Form.selectItem("Beta");
                t.Press(Keys.Delete);
                // Index 0 is OFF and index 1 is Nothing; Delete on either leaves the list as it
                // was.
                t.Form.selectedIndex = 0;
                t.Press(Keys.Delete);
                t.Form.selectedIndex = 1;
                t.Press(Keys.Delete);
                Assert.Equal(new[] { "OFF", "Nothing", "Alpha" }, t.ListedTasks);
                Assert.Equal(new[] { "Alpha" }, File.ReadAllLines(t.ListFile));
            }
        }

        [Fact]
        public void MovingATaskReordersTheListButNothingGoesAboveTheFixedEntries()
        {
            using (var t = new Tracker("Alpha", "Beta", "Gamma"))
            {
                // Indexes count the fixed entries. With OFF, Nothing, Alpha, Beta and Gamma,
                // moving index 4 to 2 puts Gamma first among the tasks, and the list file, which
                // holds only the tasks, follows.
                t.BL.MoveItem(4, 2);
                Assert.Equal(new[] { "Gamma", "Alpha", "Beta" }, File.ReadAllLines(t.ListFile));
                // Moving Beta toward index 0 and Nothing to index 4 end with OFF and Nothing still
                // on top and Beta right below them, selected.
                t.BL.MoveItem(4, 0);
                t.BL.MoveItem(1, 4);
                Assert.Equal(new[] { "OFF", "Nothing", "Beta", "Gamma", "Alpha" }, t.ListedTasks);
                Assert.Equal("Beta", t.Form.selectedItem);

                // Text dragged in from another window moves nothing.
                Tracker.Call(t.Form, "listBoxItems_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.Text, "notes"), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                // The drop carries only text, and the file keeps the order it had before.
                Assert.Equal(new[] { "Beta", "Gamma", "Alpha" }, File.ReadAllLines(t.ListFile));
            }
        }

        [Fact]
        public void CtrlLWritesALabelLineWithTheTypedText()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Form.TextBoxText = "standup";
                t.Press(Keys.Control | Keys.L);
                // The label line is logged with the typed text after "label: " and 0 minutes, and
                // the box is emptied.
                Assert.EndsWith(",\"label: standup\",0", t.DayLines.Last());
                Assert.Equal("", t.Form.TextBoxText);
            }
        }

        [Fact]
        public void AnOffRequestSelectsNothingMinimisesAndDeletesTheFile()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Form.selectItem("Alpha");
                // An empty off.txt in the tracker folder is the request; the next tick handles it.
                File.WriteAllText(Path.Combine(t.Folder, "off.txt"), "");
                t.Tick();
                Assert.Equal("Nothing", t.Form.selectedItem);
                Assert.True(t.Form.minimised);
                Assert.False(File.Exists(Path.Combine(t.Folder, "off.txt")));
                // The only day line is Nothing with 1 minute, so the tick that handled the request
                // logged against Nothing and not Alpha.
                Assert.EndsWith(",\"Nothing\",1", t.DayLines.Single());
            }
        }

        [Fact]
        public void TypingALetterWithTheListFocusedPutsItIntoTheTextBox()
        {
            using (var t = new Tracker("Alpha"))
            {
                // G lands in the box as lower-case g and D7 as the digit 7.
                t.Press(Keys.G);
                t.Press(Keys.D7);
                Assert.Equal("g7", t.Form.TextBoxText);
            }
        }

        [Fact]
        public void EscapeShrinksToTheBarShowingTheTaskAndItsTimeAndRestoresTheWholeWindow()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Form.selectItem("Alpha");
                t.Tick();
                // Two rounds check that shrinking and restoring still work after one full cycle.
                for (int i = 0; i < 2; i++)
                {
                    t.Press(Keys.Escape);
                    Assert.True(t.Form.minimised);
                    // The bar shows the selected task and its time as h:mm after one tick.
                    Assert.Equal("Alpha (0:01)", Tracker.Find<TransparentLabel>(t.Form).Text);
                    t.Press(Keys.Escape);
                    Assert.False(t.Form.minimised);
                    foreach (Control c in new Control[] { Tracker.Find<TextBox>(t.Form), Tracker.Get<Button>(t.Form, "buttonBrowse"), Tracker.Get<Button>(t.Form, "buttonSummary") })
                    {
                        // After a restore, the text box and both buttons must lie wholly inside
                        // the client area; the failure message names the control and its bounds.
                        Assert.True(t.Form.ClientRectangle.Contains(c.Bounds), c.Name + " at " + c.Bounds);
                    }
                }
            }
        }

        [Fact]
        public void UpDownAndCtrlDigitsSelectTasksWithinTheList()
        {
            using (var t = new Tracker("Alpha", "Beta"))
            {
                // The start is Nothing at index 1, so Down gives Alpha. Ctrl+3 picks index 3,
                // Beta, and Down at the last entry stays there. Ctrl+0 picks OFF, Up at the top
                // stays put, and Ctrl+9 points past the four entries and leaves OFF selected.
                t.Press(Keys.Down);
                Assert.Equal("Alpha", t.Form.selectedItem);
                t.Press(Keys.Control | Keys.D3);
                t.Press(Keys.Down);
                Assert.Equal("Beta", t.Form.selectedItem);
                t.Press(Keys.Control | Keys.D0);
                t.Press(Keys.Up);
                t.Press(Keys.Control | Keys.D9);
                Assert.Equal("OFF", t.Form.selectedItem);
            }
        }

        [Fact]
        public void CtrlCCopiesTheTaskNameCtrlVPastesItAndADoubleClickCopiesATaskIntoTheBox()
        {
            using (var t = new Tracker("Alpha", "Beta"))
            {
                t.Form.selectItem("Alpha");
                t.Tick();
                // Escape shrinks the window to the bar first, so Ctrl+C and Ctrl+V are checked
                // from the bar; Ctrl+V also restores the whole window.
                t.Press(Keys.Escape);
                t.Press(Keys.Control | Keys.C);
                Assert.Equal("Alpha", Clipboard.GetText());
                t.Press(Keys.Control | Keys.V);
                Assert.False(t.Form.minimised);
                Assert.Equal("Alpha", t.Form.TextBoxText);

                t.Form.selectItem("Beta");
                // A left-button double-click with a click count of 2 is raised on the list box
                // itself through its protected handler.
                Tracker.Call(Tracker.Find<ListBox>(t.Form), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.Equal("Beta", t.Form.TextBoxText);

                // With no task selected, a double-click and Ctrl+C on the bar leave both as they are.
                t.Press(Keys.Escape);
                // SelectedIndex -1 clears the list's selection before the double-click and the
                // Ctrl+C.
                Tracker.Find<ListBox>(t.Form).SelectedIndex = -1;
                Tracker.Call(Tracker.Find<ListBox>(t.Form), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                t.Press(Keys.Control | Keys.C);
                Assert.Equal("Beta", t.Form.TextBoxText);
                Assert.Equal("Alpha", Clipboard.GetText());
            }
        }

        [Fact]
        public void CtrlPeriodOpensTheFolderOfTheDayFilesInExplorer()
        {
            using (var t = new Tracker("Alpha"))
            {
                // explorer.exe on PATH runs the stand-in in stubs/ and keeps what it prints.
                string stubs = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Tracker.ExamplePlugin), "../../../../../stubs"));
                string bin = Directory.CreateDirectory(Path.Combine(t.Folder, "bin")).FullName;
                string output = Path.Combine(bin, "output.txt");
                // The script passes its arguments on with "$@" and overwrites output.txt on each
                // run; chmod makes it executable.
                File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\nexec '" + stubs + "/explorer.exe' \"$@\" > '" + output + "'\n");
                Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
                string path = Environment.GetEnvironmentVariable("PATH");
                // The colon separator and the shebang script assume a Unix-like host. Putting bin
                // first makes the launch find this script before any other explorer.exe, and PATH
                // is restored right after the key press.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                t.Press(Keys.Control | Keys.OemPeriod);
                Environment.SetEnvironmentVariable("PATH", path);
                // The output comes from another process, so this polls up to 50 times at 100 ms,
                // five seconds in all, until the file contains tasks.txt, then checks that the
                // tracker folder was the argument.
                for (int i = 0; i < 50 && !(File.Exists(output) && File.ReadAllText(output).Contains("tasks.txt")); i++) Thread.Sleep(100);
                Assert.Contains("explorer.exe stand-in: " + t.Folder + "\n", File.ReadAllText(output));
            }
        }

        [Fact]
        public void WhileTheSessionIsLockedTicksLogTheTaskAsLocked()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Form.selectItem("Alpha");
                // The private session switch handler is invoked by name with a null sender, once
                // for lock and once for unlock.
                Tracker.Call(t.BL, "SystemEvents_SessionSwitch", null, new SessionSwitchEventArgs(SessionSwitchReason.SessionLock));
                t.Tick();
                Tracker.Call(t.BL, "SystemEvents_SessionSwitch", null, new SessionSwitchEventArgs(SessionSwitchReason.SessionUnlock));
                t.Tick();
                // The locked minute is logged under "Alpha (Locked)", a different name, so the
                // minute after unlock starts a new Alpha line instead of merging.
                Assert.Equal(new[] { "\"Alpha (Locked)\",1", "\"Alpha\",1" }, t.DayLines.Select(x => x.Substring(x.IndexOf(',') + 1)));
            }
        }

        [Fact]
        public void CtrlNOpensANoteAboveTheWindowThatTakesTypingAndEditsAgainOnDoubleClick()
        {
            using (var t = new Tracker("Alpha"))
            {
                // Shown as the program shows it, without Form1_Load's modal message of the missing
                // global hotkey, so that the window manager activates the note as it does in use.
                t.Form.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), t.Form, typeof(MainForm).GetMethod("Form1_Load", BindingFlags.Instance | BindingFlags.NonPublic));
                // Delegates built from the same instance and method compare equal, so the removal
                // above takes Form1_Load off Load before Show raises it.
                t.Form.Show();
                t.Press(Keys.Control | Keys.N);
                Note note = Application.OpenForms.OfType<Note>().Single();
                Assert.Same(t.Form, note.Owner);
                // Twenty rounds of DoEvents with 20 ms sleeps, about 0.4 seconds, let the note's
                // window messages run so it is activated and its box shown.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                TextBox box = Tracker.Find<TextBox>(note);
                Assert.True(box.Visible);
                box.Text = "call back";
                // Escape goes through ProcessCmdKey with an empty Message; it ends editing, hides
                // the box and moves the text to the label.
                Tracker.Call(note, "ProcessCmdKey", new Message(), Keys.Escape);
                TransparentLabel label = Tracker.Find<TransparentLabel>(note);
                Assert.False(box.Visible);
                Assert.Equal("call back", label.Text);

                Tracker.Call(label, "OnDoubleClick", EventArgs.Empty);
                Assert.True(box.Visible);
                // Losing activation also ends editing, and Ctrl+Q then closes and disposes the
                // note.
                Tracker.Call(note, "OnDeactivate", EventArgs.Empty);
                Assert.False(box.Visible);
                Tracker.Call(note, "ProcessCmdKey", new Message(), Keys.Control | Keys.Q);
                Assert.True(note.IsDisposed);
            }
        }

        [Fact]
        public void HelpListsALoadedCustomAction()
        {
            string settings = "[{\"Label\":\"Support\",\"Shortcut\":\"F4\",\"ClassName\":\"DraleTo.TT.Examples.TaskSwitch\",\"Arguments\":\"Support\"}]";
            using (var t = new Tracker(Tracker.ExamplePlugin, settings, new[] { "Alpha" }))
            {
                // The help form is built from the form's cache without being shown, and is
                // disposed by hand because the using block covers only the tracker.
                var help = new HelpForm(t.Form.BL);
                Assert.Contains("F4\tSupport\tSelects the task \"Support\"", Tracker.Find<TextBox>(help).Text);
                help.Dispose();
            }
        }
    }
}
