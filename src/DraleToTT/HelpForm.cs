/*
 * Builds the help window's text from a fixed table of key bindings, followed by the loaded custom
 * actions. It also keeps one tooltip that setToolTip shares across every control it labels. Each
 * table line holds a key and its meaning split by a tab, so the read-only text box shows them as
 * columns.
 */
using System.Text;
using System.Windows.Forms;

namespace DraleTo.TT
{
    public partial class HelpForm : Form
    {
        private static ToolTip toolTip = new ToolTip();

        private static readonly string[] keys = {
            "Keys in the main window:",
            "Up / Down\tSelect the previous or next task",
            "Ctrl+0 .. Ctrl+9\tSelect the task at that position",
            "Letters and digits\tType into the text box",
            "Enter\tAdd the typed task, or select it if it exists",
            "Delete\tRemove the selected task (OFF and Nothing stay)",
            "Drag a task\tMove it in the list",
            "Escape\tShrink the window to a bar, or restore it",
            "Ctrl+= / Ctrl+-\tAdd or take a minute from the selected task (with Shift: 5)",
            "Ctrl+L\tWrite a label line, with the typed text, to the day file",
            "Ctrl+C / Ctrl+V\tCopy the task name / paste into the text box",
            "Ctrl+A\tGo to the text box",
            "Ctrl+S\tSummary",
            "Ctrl+D\tTime calculator",
            "Ctrl+N\tNew note (Escape ends editing, Ctrl+Q closes it)",
            "Ctrl+.\tOpen the folder of the day files",
            "F1\tThis help",
            "F2 .. F12\tCustom actions",
            GlobalHotkey.KeyName + "\tBring this window to the front, from anywhere",
        };

        /// <summary>
        /// The text runs in this order: the key table, a blank line, a heading, then one
        /// tab-separated line per cached custom action giving its shortcut, name and description.
        /// With no actions, the heading stands alone.
        /// </summary>
        public HelpForm(ITimeTrackBL BL)
        {
            InitializeComponent();
            StringBuilder sb = new StringBuilder();
            foreach (var line in keys)
            {
                sb.AppendLine(line);
            }
            sb.AppendLine();
            sb.AppendLine("Custom actions:");
            foreach (var item in BL.customCodeCache)
            {
                sb.AppendLine(item.Shortcut + "\t" + item.Name + "\t" + item.Description);
            }
            textBoxHelp.Text = sb.ToString();
            // Leaves the caret at the start with nothing selected.
            textBoxHelp.Select(0, 0);
        }

        /// <summary>
        /// Shows the text as the control's tooltip.
        /// </summary>
        public static void setToolTip(Control control, string text)
        {
            toolTip.SetToolTip(control, text);
        }
    }
}
