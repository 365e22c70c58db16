using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraleTo.TT.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DraleTo.TT.Tests
{
    /// <summary>
    /// The program as Program.Main joins it, with the settings pointed at a fresh temporary
    /// folder that holds the task list, the day files and the plug-ins.
    /// </summary>
    public class Tracker : IDisposable
    {
        public string Folder { get; private set; }
        public MainForm Form { get; private set; }
        public TimeTrackBL BL { get; private set; }

        public Tracker(params string[] tasks) : this(null, "", tasks)
        {
        }

        /// <summary>
        /// With a plug-in DLL copied into the plug-in folder and the custom actions set to bind it.
        /// </summary>
        public Tracker(string plugin, string customCodeSettings, string[] tasks)
        {
            Folder = Path.Combine(Path.GetTempPath(), "DraleToTT-" + Guid.NewGuid());
            Directory.CreateDirectory(Folder);
            if (plugin != null) File.Copy(plugin, Path.Combine(Folder, Path.GetFileName(plugin)));
            File.WriteAllLines(ListFile, tasks);
            Settings.Default["FilePathSetting"] = Folder;
            Settings.Default["ListFilePath"] = ListFile;
            Settings.Default["OffFilePath"] = Path.Combine(Folder, "off.txt");
            Settings.Default["CustomFunctionPathSetting"] = Folder;
            Settings.Default["CustomCodeSettings"] = customCodeSettings;
            Settings.Default["TimerInterval"] = 3600000;
            Form = new MainForm();
            BL = new TimeTrackBL(Form);
            // Form1_Load's start, without the modal message of the missing global hotkey.
            GC.KeepAlive(Form.Handle);
            Form.BL.StartBL();
        }

        /// <summary>
        /// The example plug-in, built beside the tests.
        /// </summary>
        public static string ExamplePlugin
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(Tracker).Assembly.Location), "TaskSwitch.dll"); }
        }

        public string ListFile { get { return Path.Combine(Folder, "tasks.txt"); } }
        public string DayFile { get { return TimeTrackBL.GetTimeTrackerFileNameAndFullPath(0); } }
        public string[] DayLines { get { return File.ReadAllLines(DayFile); } }

        public string[] ListedTasks
        {
            get { return Find<ListBox>(Form).Items.Cast<MainForm.ListItem>().Select(x => x.Item).ToArray(); }
        }

        public void Tick()
        {
            Call(BL, "Timer1_Callback", (object)null);
        }

        /// <summary>
        /// A key as the window gets it: ProcessCmdKey, then KeyDown.
        /// </summary>
        public void Press(Keys keys)
        {
            if ((bool)Call(Form, "ProcessCmdKey", new Message(), keys)) return;
            Call(Form, "OnKeyDown", new KeyEventArgs(keys));
        }

        public static object Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null) return m.Invoke(target, args);
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static T Find<T>(Control parent) where T : Control
        {
            return parent.Controls.OfType<T>().FirstOrDefault();
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
            Form.Dispose();
            Directory.Delete(Folder, true);
            // Puts back every setting a test changed.
            Settings.Default.Reload();
        }
    }
}
