/*
 * Registers Ctrl+Alt+H system-wide on the form's window and, by hooking into that window's
 * messages, shows and activates the form whenever the key is pressed. Go registers the key and
 * starts the hook; Stop ends both.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DraleTo.TT
{
    /// <summary>
    /// One system-wide key, Ctrl+Alt+H, that brings the form to the front with focus.
    /// </summary>
    public class GlobalHotkey : NativeWindow
    {
        public const string KeyName = "Ctrl+Alt+H";
        const int WM_HOTKEY = 0x0312;
        const int MOD_ALT = 0x1;
        const int MOD_CONTROL = 0x2;
        const int HOTKEY_ID = 1;
        Form form;

        [DllImport("user32.dll")]
        static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);
        [DllImport("user32.dll")]
        static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public GlobalHotkey(Form form)
        {
            this.form = form;
        }

        /// <summary>
        /// Registers the key for the form's window; false when that fails.
        /// </summary>
        public bool Go()
        {
            // This fails when another program already holds Ctrl+Alt+H; the handle is then not
            // hooked, so WndProc below never runs.
            if (!RegisterHotKey(form.Handle, HOTKEY_ID, MOD_CONTROL | MOD_ALT, (int)Keys.H))
                return false;
            // From here the form's messages also pass through WndProc below.
            AssignHandle(form.Handle);
            return true;
        }

        public void Stop()
        {
            UnregisterHotKey(form.Handle, HOTKEY_ID);
            ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY && (int)m.WParam == HOTKEY_ID)
            {
                form.Show();
                form.Activate();
            }
            // Every message, the hotkey's included, still goes on to the form's normal handling.
            base.WndProc(ref m);
        }
    }
}
