/*
 * Starts the app by upgrading settings, then building the main form, then its business logic, then
 * running the form.
 */
using System;
using System.Windows.Forms;
using DraleTo.TT.Properties;

namespace DraleTo.TT
{
    static class Program
    {
        public static Object thisLock = new Object();

        /// <summary>
        /// The main application loop
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Settings.Default.CheckUpgrade();
            MainForm m = new MainForm();
            // Built before Application.Run, since the form's Load handler calls StartBL on its BL
            // property.
            ITimeTrackBL t = new TimeTrackBL(m);
            Application.Run(m);
        }
    }
}
