/*
 * Shows a small modal window with the text and closes it when its timer fires, so the call blocks
 * until then. The form sizes itself to the label plus 12 pixels of padding.
 */
using System.Windows.Forms;

namespace DraleTo.TT
{
    /// <summary>
    /// A message that closes by itself after the given time.
    /// </summary>
    public class AutoClosingMessageBox
    {
        public static void Show(string text, string caption, int milliseconds)
        {
            using (Form form = new Form())
            using (Timer timer = new Timer())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.TopMost = true;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                form.Padding = new Padding(12);
                form.Controls.Add(new Label() { Text = text, AutoSize = true });
                // Timer.Interval rejects values below 1, so milliseconds must be positive. The
                // timer starts before ShowDialog because that call blocks until the Tick handler
                // closes the form; both are then disposed.
                timer.Interval = milliseconds;
                timer.Tick += delegate { form.Close(); };
                timer.Start();
                form.ShowDialog();
            }
        }
    }
}
