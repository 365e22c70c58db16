/*
 * Checks that custom actions listed in the settings JSON are loaded from the example plug-in and
 * run from their function key. The shared settings bind F3 to a class name the assembly lacks and
 * F2 to TaskSwitch with Arguments "Support", so exactly one action loads.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DraleTo.TT.Tests
{
    public class CustomActionTests
    {
        const string Settings = "[{\"Label\":\"Lost\",\"Shortcut\":\"F3\",\"ClassName\":\"DraleTo.TT.Examples.Missing\",\"Arguments\":\"\"},"
            + "{\"Label\":\"Support desk\",\"Shortcut\":\"F2\",\"ClassName\":\"DraleTo.TT.Examples.TaskSwitch\",\"Arguments\":\"Support\"}]";

        [Fact]
        public void ABoundExampleIsLoadedWithItsSettingsAndItsKeyRunsIt()
        {
            using (var t = new Tracker(Tracker.ExamplePlugin, Settings, new[] { "Alpha" }))
            {
                ITTCustomCode action = t.BL.customCodeCache.Single();
                Assert.Equal(new[] { "Support desk", "F2", "Support" }, new[] { action.Name, action.Shortcut, action.Arguments });
                // F2 runs TaskSwitch, which appends Support to the list file after Alpha and
                // selects it.
                t.Press(Keys.F2);
                Assert.Equal(new[] { "Alpha", "Support" }, File.ReadAllLines(t.ListFile));
                Assert.Equal("Support", t.Form.selectedItem);

                // A file in the plug-in folder that is no assembly is passed over.
                File.WriteAllText(Path.Combine(t.Folder, "native.dll"), "not an assembly");
                // A fresh TimeTrackBL reads the folder again, so this shows that the bad file
                // leaves the one action in place.
                Assert.Equal("Support desk", new TimeTrackBL(t.Form).customCodeCache.Single().Name);
            }
        }

        [Fact]
        public void AShortcutWithNoEntryDoesNothing()
        {
            using (var t = new Tracker(Tracker.ExamplePlugin, Settings, new[] { "Alpha" }))
            {
                // F3 is bound to the class that failed to load and F5 to nothing. Neither touches
                // the list file or moves the selection from Nothing.
                t.Press(Keys.F3);
                t.Press(Keys.F5);
                Assert.Equal(new[] { "Alpha" }, File.ReadAllLines(t.ListFile));
                Assert.Equal("Nothing", t.Form.selectedItem);
            }
        }
    }
}
