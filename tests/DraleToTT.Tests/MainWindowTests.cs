using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
            Tracker.Call(t.Form, "buttonAdd_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void StartListsOffNothingAndTheListFileWithNothingSelected()
        {
            using (var t = new Tracker("Alpha", "Beta"))
            {
                Assert.Equal(new[] { "OFF", "Nothing", "Alpha", "Beta" }, t.ListedTasks);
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
                Assert.Equal(new[] { "\"Alpha\",2", "\"Beta\",1" }, t.DayLines.Select(x => x.Substring(x.IndexOf(',') + 1)));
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
                t.BL.MoveItem(4, 2);
                Assert.Equal(new[] { "Gamma", "Alpha", "Beta" }, File.ReadAllLines(t.ListFile));
                t.BL.MoveItem(4, 0);
                t.BL.MoveItem(1, 4);
                Assert.Equal(new[] { "OFF", "Nothing", "Beta", "Gamma", "Alpha" }, t.ListedTasks);
                Assert.Equal("Beta", t.Form.selectedItem);
            }
        }

        [Fact]
        public void CtrlLWritesALabelLineWithTheTypedText()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Form.TextBoxText = "standup";
                t.Press(Keys.Control | Keys.L);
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
                File.WriteAllText(Path.Combine(t.Folder, "off.txt"), "");
                t.Tick();
                Assert.Equal("Nothing", t.Form.selectedItem);
                Assert.True(t.Form.minimised);
                Assert.False(File.Exists(Path.Combine(t.Folder, "off.txt")));
                Assert.EndsWith(",\"Nothing\",1", t.DayLines.Single());
            }
        }

        [Fact]
        public void TypingALetterWithTheListFocusedPutsItIntoTheTextBox()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Press(Keys.G);
                t.Press(Keys.D7);
                Assert.Equal("g7", t.Form.TextBoxText);
            }
        }

        [Fact]
        public void EscapeShrinksToTheBarShowingTheTaskAndItsTime()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Form.selectItem("Alpha");
                t.Tick();
                t.Press(Keys.Escape);
                Assert.True(t.Form.minimised);
                Assert.Equal("Alpha (0:01)", Tracker.Find<TransparentLabel>(t.Form).Text);
            }
        }

        [Fact]
        public void CtrlNOpensANoteInEditModeThatShowsItsText()
        {
            using (var t = new Tracker("Alpha"))
            {
                t.Press(Keys.Control | Keys.N);
                Note note = Application.OpenForms.OfType<Note>().Single();
                TextBox box = Tracker.Find<TextBox>(note);
                Assert.True(box.Visible);
                box.Text = "call back";
                Tracker.Call(note, "ProcessCmdKey", new Message(), Keys.Escape);
                Assert.False(box.Visible);
                Assert.Equal("call back", Tracker.Find<TransparentLabel>(note).Text);
            }
        }

        [Fact]
        public void HelpListsALoadedCustomAction()
        {
            string settings = "[{\"Label\":\"Support\",\"Shortcut\":\"F4\",\"ClassName\":\"DraleTo.TT.Examples.TaskSwitch\",\"Arguments\":\"Support\"}]";
            using (var t = new Tracker(Tracker.ExamplePlugin, settings, new[] { "Alpha" }))
            {
                var help = new HelpForm(t.Form.BL);
                Assert.Contains("F4\tSupport\tSelects the task \"Support\"", Tracker.Find<TextBox>(help).Text);
                help.Dispose();
            }
        }
    }
}
