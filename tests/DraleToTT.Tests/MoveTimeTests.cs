/*
 * Checks moving minutes between a task and Nothing on a day built by ticks, where Alpha has lines
 * of 3 and 4 minutes and Nothing 4, 11 in all.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DraleTo.TT.Tests
{
    public class MoveTimeTests
    {
        /// <summary>
        /// A day written by ticks: Alpha 3, Nothing 4, Alpha 4.
        /// </summary>
        static Tracker TrackedDay()
        {
            var t = new Tracker("Alpha");
            foreach (var task in "Alpha Alpha Alpha Nothing Nothing Nothing Nothing Alpha Alpha Alpha Alpha".Split(' '))
            {
                t.Form.selectItem(task);
                t.Tick();
            }
            return t;
        }

        static int[] Minutes(Tracker t, string task)
        {
            // Fields are split on commas: the second is the quoted task and the third its minutes.
            // The task names here hold no comma.
            return t.DayLines.Where(x => x.Split(',')[1] == "\"" + task + "\"").Select(x => int.Parse(x.Split(',')[2])).ToArray();
        }

        [Fact]
        public void CtrlShiftMinusMovesFiveMinutesEarliestLineFirstAndKeepsTheDaysTotal()
        {
            using (var t = TrackedDay())
            {
                t.Form.selectItem("Alpha");
                // Ctrl+Shift+Minus takes 5 minutes from Alpha, earliest line first: 3 becomes 0,
                // then 2 more from the 4 leaves 2. The 5 go to Nothing, giving 4 + 5 = 9.
                t.Press(Keys.Control | Keys.Shift | Keys.OemMinus);
                Assert.Equal(new[] { 0, 2 }, Minutes(t, "Alpha"));
                Assert.Equal(9, Minutes(t, "Nothing").Sum());
            }
        }

        [Fact]
        public void AddingTimeTakesFromNothingButOnlyWhatItHas()
        {
            using (var t = TrackedDay())
            {
                // Asking for 6 when Nothing holds 4 moves only 4, so Alpha has 7 + 4 = 11 and
                // Nothing 0.
                t.BL.AddSubtractTime("Alpha", 6);
                Assert.Equal(0, Minutes(t, "Nothing").Sum());
                Assert.Equal(11, Minutes(t, "Alpha").Sum());
            }
        }

        [Fact]
        public void AddingToNothingAndChangingOffChangeNothing()
        {
            using (var t = TrackedDay())
            {
                string[] before = t.DayLines;
                t.BL.AddSubtractTime("Nothing", 5);
                t.BL.AddSubtractTime("OFF", 5);
                t.BL.AddSubtractTime("OFF", -5);
                Assert.Equal(before, t.DayLines);
            }
        }
    }
}
