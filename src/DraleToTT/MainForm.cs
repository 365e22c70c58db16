using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraleTo.TT.Properties;
using System.Runtime.InteropServices;
using System.Reflection; //Assembly

namespace DraleTo.TT
{
    public partial class MainForm : Form, IMainForm
    {
        Size rememberTheSize;
        const int WM_NCLBUTTONDBLCLK = 0xA3;	//double click on caption bar
        const int WM_NCHITTEST = 0x84;
        const int HT_CLIENT = 0x1;
        const int HT_CAPTION = 0x2;
        TransparentLabel minimisedLabel;

        public ITimeTrackBL BL { get; set; }
        public bool minimised { get; private set; }
        GlobalHotkey hotKey { get; set; }

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern unsafe int ToAscii(int VirtualKey, int ScanCode, byte* lpKeyState, ref uint lpChar, int uFlags);
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern unsafe int GetKeyboardState(byte* lpKeyState);

        /// <summary>
        /// There's a bit of trickery going on with a textbox's minimum height and font size.
        /// 
        /// When minimised the form is resized to fit the task text, which changes the minimum
        /// and maximum size limits of the form.
        /// 
        /// And so we have to remember the original limits and switch them in and out as needed.
        /// </summary>
        Size originalFormMaximumSize { get; set; }
        Size originalFormMinimumSize { get; set; }

        public MainForm()
        {
            InitializeComponent();
            minimised = false;
            this.Text = Title;
            setToolTips();
            updateSoftwareCheck();
            originalFormMaximumSize = MaximumSize;
            originalFormMinimumSize = MinimumSize;
            minimiseAfterEnter = false;
        }

        public void updateSoftwareCheck()
        {
            UpdateSoftwareCheck.CheckForUpdate(false);
        }

        /// <summary>
        /// Add help text tooltips to certain controls
        /// </summary>
        private void setToolTips()
        {
            HelpForm.setToolTip(listBoxItems, Resources.ToolTipMainListBox);
            HelpForm.setToolTip(textBoxAdd, Resources.ToolTipMainEditBox);
            HelpForm.setToolTip(buttonBrowse, Resources.ToolTipMainOpenFolder);
            HelpForm.setToolTip(buttonSummary, Resources.ToolTipMainSummary);
        }

        public static string Title { get { return Resources.ProductName + "   "; } }

        /// <summary>
        /// When the main form has loaded, start up the business logic and the global hotkey
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            BL.StartBL();
            hotKey = new GlobalHotkey(this);
            // A failed hotkey registration is reported but the window keeps running without it.
            if (hotKey.Go() == false)
	        {
                MessageBox.Show("Global hotkey failed to initialise, so it won't be available","Global hotkey");
	        }
        }

        /// <summary>
        /// Select a standard item in the main forms listbox
        /// </summary>
        /// <param name="task"></param>
        public void selectItem(nonTask task)
        {
            switch (task)
            {
                // off and nothing rely on sitting at positions 0 and 1 of the list.
                case nonTask.off:
                {
                    this.Invoke((MethodInvoker)delegate { listBoxItems.SelectedIndex = 0; });
                    break;
                }
                case nonTask.nothing:
                {
                    this.Invoke((MethodInvoker)delegate { listBoxItems.SelectedIndex = 1; });
                    break;
                }
            }
        }

        /// <summary>
        /// Change the selected item (before a change check is done), and the list box gets
        /// highlighted and the forms minimised task name changed.
        /// </summary>
        /// <param name="task">Must match one item in the listbox</param>
        public void selectItem(string task)
        {
            for (int i = 0; i < listBoxItems.Items.Count; i++)
            {
                // Matching ignores case; when nothing matches the selection is left as it was.
                if (((ListItem)listBoxItems.Items[i]).Item.ToLower() == task.ToLower())
                {
                    listBoxItems.SelectedIndex = i;
                    break;
                }
            }
        }

        public int selectedIndex
        {
            // Reads go through Invoke so this can be called from threads other than the UI thread.
            get { return (int)Invoke((System.Func<int>)(() => listBoxItems.SelectedIndex)); }
            set { this.Invoke((MethodInvoker)delegate {   
                // An index at or past the end falls back to the first item instead of throwing.
                if (value < listBoxItems.Items.Count) listBoxItems.SelectedIndex = value;
                else listBoxItems.SelectedIndex = 0;
            }); }
        }

        public string TextBoxText
        {
            get
            {
                return textBoxAdd.Text;
            }
            set
            {
                textBoxAdd.Text = value;
            }
        }

        public string selectedItem
        {
            get
            {
                string item = "";
                try
                {
                    // Returns an empty string when there is no selection, since the cast of a null
                    // item throws and is caught below.
                    item = (string)Invoke((Func<string>)(() => ((ListItem)listBoxItems.SelectedItem).Item));
                }
                catch { } //this.listBoxItems.SelectedItem is null sometimes...?  i.e. if you delete all items from the listbox.  That will happen once.
                return item;
            }
            // The setter appends a raw string to the list, not a ListItem like the other entries.
            set { this.Invoke((MethodInvoker)delegate { listBoxItems.Items.Add(value); }); }
        }

        /// <summary>
        /// Add the current textbox text to a new item
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            BL.AddItem(textBoxAdd.Text);
            minimiseFormIfWasOriginallyMinimised();
        }

        private void minimiseFormIfWasOriginallyMinimised()
        {
            if (minimiseAfterEnter && !minimised)
            {
                minimiseAfterEnter = false;
                MinimiseForm();

            }
        }

        public void showMessageBox(string text, string caption)
        {
            System.Windows.Forms.MessageBox.Show(text, caption);
        }

		public class ListItem
		{
			public string Item { get; set; }
			public string DisplayText { get; set; }
		}

        /// <summary>
        /// Refresh the items in the list box using the supplied contents
        /// </summary>
        public void setWorkItemList(List<string> list)
        {
            this.Invoke((MethodInvoker)delegate
            {
                listBoxItems.Items.Clear();
                List<ListItem> lt = new List<ListItem>();
                // The file is read once and shared by every item's elapsed-time lookup, not
                // re-read per item.
                string[] fileContents = BL.GetCurrentTimeTrackerFileContents();
                if (Settings.Default.ShowTimeInMainForm)
                    lt.AddRange(list.Select(x => new ListItem() { DisplayText = x + BL.GetElapsedTime(fileContents, x, x + " (Locked)"), Item = x }));
                else
                    lt.AddRange(list.Select(x => new ListItem() { DisplayText = x, Item = x }));
                listBoxItems.DisplayMember = "DisplayText";
                listBoxItems.Items.AddRange(lt.Cast<object>().ToArray());
            });
        }

        /// <summary>
        /// Change the elapsed time for the selected listbox item
        /// (if the setting allows)
        /// </summary>
        public void refreshSelectedListboxItem()
        {
            this.Invoke((MethodInvoker)delegate
            {
                ListItem li = (ListItem)listBoxItems.SelectedItem;
                if (li != null)
                {
                    li.DisplayText = li.Item + (Settings.Default.ShowTimeInMainForm ? BL.GetElapsedTime(li.Item, li.Item + " (Locked)") : "");
                    // Reassigning the same object into its slot makes the list box redraw the
                    // changed display text.
                    listBoxItems.Items[listBoxItems.SelectedIndex] = li;
                }
            });
        }

        /// <summary>
        /// Remove the selected items from the ListBox
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            BL.RemoveItem(listBoxItems.SelectedIndex);
        }

        /// <summary>
        /// This means the user will be able to double click on the caption of the quick menu to minimise it (or to show a text box when minimised)
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Handled before the base call and not passed on, so a caption double click toggles
            // the bar instead of doing the default maximise.
            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {
                MinimiseMaximiseForm();
                return;
            }
            base.WndProc(ref m);
            // Runs after the base handler so its hit-test answer can be overridden; reporting
            // every point as caption lets the borderless minimised bar be dragged from anywhere.
            if (minimised && m.Msg == WM_NCHITTEST)
            {
                m.Result = (IntPtr)HT_CAPTION;
            }
        }

        /// <summary>
        /// Show or hide the controls on the forms
        /// </summary>
        private void setControlsVisible(Control.ControlCollection cc, bool visible)
        {
            foreach (Control c in cc)
            {
                // Recurses into nested controls before hiding or showing the parent.
                if (c.Controls != null)
                    setControlsVisible(c.Controls, visible);
                this.Invoke((MethodInvoker)delegate { c.Visible = visible; });
            }
        }

        /// <summary>
        /// From double clicking on the caption, minimise the form to a small bar with a label or
        /// maximise it to a resizeable toolbar with buttons
        /// </summary>
        private void MinimiseMaximiseForm()
        {
            if (minimised)
                MaximiseForm();
            else
                MinimiseForm();
        }

        /// <summary>
        /// Return the form to it's normal display with toolbar with buttons and caption
        /// </summary>
        private void MaximiseForm()
        {
            // Clearing this here stops a later Enter or F-key from shrinking the window again
            // after the user has restored it on purpose.
            minimiseAfterEnter = false;
            BackColor = SystemColors.Control;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            minimised = false;
            setControlsVisible(Controls, true);
            if (minimisedLabel != null)
                minimisedLabel.Visible = false;
            Invoke((MethodInvoker)delegate
            {
                // The original limits go back before Size, since the remembered size would
                // otherwise be clamped by the limits left from the minimised bar.
                MinimumSize = originalFormMinimumSize;
                MaximumSize = originalFormMaximumSize; 
                Size = rememberTheSize;
                this.Text = Title;
                ControlBox = true;
                ResumeLayout();
            });
            //update the main form listbox items to reflect any change to timestamps
            refreshSelectedListboxItem();
        }

        /// <summary>
        /// Usually activated by caption bar double click, the form is reduced in size to essentially look like a single
        /// line weread statmennt with a coloured background.  This is so it can sit on top of other windows without
        /// getting in the way much.
        /// </summary>
        public void MinimiseForm()
        {
            // Layout waits until MaximiseForm, so the anchored controls are not laid out for the
            // bar's size; a second call while shrunk does not suspend it again.
            if (!minimised) SuspendLayout();
            minimised = true;
            // Must be captured before the controls are hidden and the size is shrunk, because
            // MaximiseForm restores exactly this size.
            rememberTheSize = Size;
            setControlsVisible(Controls, false);
            SetMinimisedFormTextToTaskName();
        }

        /// <summary>
        /// Show updates to the minimised bar - such as the selected task.
        /// </summary>
        public void update()
        {
            if (minimised)
                SetMinimisedFormTextToTaskName();
            else
                refreshSelectedListboxItem();
        }

        /// <summary>
        /// Copies the selected listbox item to the label when in minimised mode - resets the size of the form as well.
        /// </summary>
        public void SetMinimisedFormTextToTaskName()
        {
            string fontFamilyName = Font.FontFamily.Name;
            float fontSize = Font.Size;
            Font f = new Font(fontFamilyName, fontSize);
            this.Invoke((MethodInvoker)delegate
            {
                // With no selection nothing changes, so the window stays at its previous size.
                if (listBoxItems.SelectedItem != null)
                {
                    string extraText = "";
                    if (Settings.Default.ShowTimeWhenMinimised)
                        extraText = " " + BL.GetElapsedTime(((ListItem)listBoxItems.SelectedItem).Item, ((ListItem)listBoxItems.SelectedItem).Item + " (Locked)");
                    string t = ((ListItem)listBoxItems.SelectedItem).Item + extraText;
                    BackColor = Settings.Default.ColourWhenMinimised;

                    FormBorderStyle = FormBorderStyle.None;
                    // The form is sized exactly to the measured text so the bar is one line tall;
                    // minimum and maximum are pinned to the same size first, otherwise the
                    // designer limits would clamp it.
                    Size s = TextRenderer.MeasureText(t, f);

                    MinimumSize = s;
                    MaximumSize = s;
                    Size = s;
                    // Setting ClientSize as well as Size matters because the border style was just
                    // removed above, so both now describe the same area.
                    ClientSize = s;
                    // The label is created once and reused on every later minimise; it is only
                    // hidden again by MaximiseForm.
                    if (minimisedLabel == null)
                    {
                        // Create a new instance of the TransparentLabel class.
                        minimisedLabel = new TransparentLabel();
                        minimisedLabel.AutoSize = true;
                        minimisedLabel.Location = new Point(0, 0);
                        minimisedLabel.Name = "Current task when minimised";
                        minimisedLabel.Size = s;
                        minimisedLabel.TabIndex = 2;
                        minimisedLabel.SendToBack();
                    }
                    minimisedLabel.ForeColor = Settings.Default.TextColourWhenMinimised;
                    minimisedLabel.Visible = true;
                    minimisedLabel.Text = t;
                    Controls.Add(minimisedLabel);


                }

            });
            f.Dispose();

        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            TimeTrackBL.OpenFolder();
        }

        private void buttonSummary_Click(object sender, EventArgs e)
        {
            showSummary();
        }

        /// <summary>
        /// Toggle the topmost value of this form - this is so when a window, such as the summary window, is shown, it gets shown
        /// over the top of the TinyTracker form.
        /// </summary>
        private void showSummary()
        {
            // TopMost is dropped while the modal dialog is open so the dialog is not hidden behind
            // this window, then restored after it closes.
            TopMost = false;
            Summary summary = new Summary();
            summary.ShowDialog();
            summary.Dispose();
            TopMost = true;
        }

        private void showSummaryCalc()
        {
            SummaryCalculatorEx summaryCalc = new SummaryCalculatorEx();
            summaryCalc.textBoxSummaryWorkingOutText = Summary.getFirstSummaryTextFromSummary(Summary.doSummary(0));
            TopMost = false;
            summaryCalc.ShowDialog();
            summaryCalc.Dispose();
            TopMost = true;
        }

        /// <summary>
        /// Copy the double clicked item's text into the text box.
        /// </summary>
        private void listBoxItems_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listBoxItems.SelectedItem != null)
                textBoxAdd.Text = ((ListItem)listBoxItems.SelectedItem).Item;
        }

        /// <summary>
        /// Handle key presses that are not captured on textboxes - e.g. main form resizing when minimised, or up/down 
        /// arrowed to listitems.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While minimised, navigation keys first restore the window and hand focus to the
            // list.
            if (minimised)
                switch (keyData)
                {
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.PageUp:
                    case Keys.PageDown:
                    case Keys.Home:
                    case Keys.End:
                    {
                        MaximiseForm();
                        listBoxItems.Focus();
                        return true;
                    }
                }
            switch (keyData)
            {
                case Keys.Up:
                    {
                        if (listBoxItems.SelectedIndex > 0)
                        {
                            listBoxItems.SelectedIndex -= 1;
                            listBoxItems.Focus();
                        }
                        // Up and Down are always consumed, even at the ends of the list.
                        return true;
                    }
                case Keys.Down:
                    {
                        if (listBoxItems.SelectedIndex < listBoxItems.Items.Count - 1)
                        {
                            listBoxItems.SelectedIndex += 1;
                            listBoxItems.Focus();
                        }
                        return true;
                    }
                default:
                    {
                        if (!keyData.HasFlag(Keys.Control) && !keyData.HasFlag(Keys.Alt) && !keyData.HasFlag(Keys.LWin) && !keyData.HasFlag(Keys.RWin) && keyData != Keys.Escape)
                        {
                            // F1 to F12 are excluded so that they fall through to
                            // MainForm_KeyDown, where F1 opens help and F2 to F12 run custom
                            // actions.
                            bool notValidKeycode = (keyData >= Keys.F1 && keyData <= Keys.F12);
                            // Casting the key code to char only works for letters, digits and
                            // space because their virtual key codes equal their upper-case ASCII
                            // codes.
                            if (!notValidKeycode && (char.IsLetterOrDigit((char)keyData) || keyData == Keys.Space))
                            {
                                if (minimised)
                                {
                                    MaximiseForm();
                                    // Remembers that the window was shrunk before typing began, so
                                    // adding the item, or a custom action, returns it to the bar.
                                    minimiseAfterEnter = true;
                                }
                                if (!textBoxAdd.Focused)
                                {
                                    // The virtual key is translated with the live keyboard state
                                    // so Shift and layout give the character actually typed, then
                                    // inserted at the caret because the keystroke is consumed
                                    // here.
                                    string s = getAsciiCharacter((int)keyData, 0).ToString();
                                    int selectionStart = textBoxAdd.SelectionStart;
                                    textBoxAdd.Text = textBoxAdd.Text.Insert(selectionStart, s);
                                    textBoxAdd.SelectionStart = selectionStart + s.Length;
                                    textBoxAdd.Focus();
                                    return true;
                                }
                            }
                        }
                        if (keyData == (Keys.V | Keys.Control))
                        {
                            if (minimised)
                            {
                                MaximiseForm();
                                minimiseAfterEnter = true;
                            }
                            if (!textBoxAdd.Focused)
                            {
                                // Paste replaces the whole text box content, not just the
                                // selection.
                                textBoxAdd.Text = Clipboard.GetText();
                                textBoxAdd.SelectionStart = textBoxAdd.Text.Length;
                                textBoxAdd.Focus();
                                return true;
                            }
                        }
                        else if (keyData == (Keys.C | Keys.Control))
                        {
                            if (minimised || listBoxItems.Focused)
                            {
                                // Copies the task name only, without any elapsed time shown beside
                                // it; with no task selected nothing is copied.
                                if (listBoxItems.SelectedItem != null)
                                    Clipboard.SetText(((ListItem)listBoxItems.SelectedItem).Item);
                                return true;
                            }
                        }
                        else if (keyData >= (Keys.D0 | Keys.Control) && keyData <= (Keys.D9 | Keys.Control))
                        {
                            // Subtracting the combined code of Ctrl plus the D0 key maps
                            // Ctrl+0..Ctrl+9 to list indexes 0..9.
                            int c = (int)keyData - (int)(Keys.Control | Keys.D0);
                            if (c < listBoxItems.Items.Count)
                            {
                                selectedIndex = c;
                                if (!minimised && !listBoxItems.Focused) //I wanted this to avoid pressing selecting the list box by mistake...
                                    listBoxItems.Focus();
                            }
                            return true;
                        }
                        else if (keyData == (Keys.N | Keys.Control))
                        {
                            Note n = new Note("");
                            n.Show(this);
                            return true;
                        }
                        break;
                    }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Translate a virtual key code into its character using the current keyboard state.
        /// </summary>
        /// <param name="iKeyCode"></param>
        /// <param name="iFlags"></param>
        /// <returns></returns>
        protected unsafe char getAsciiCharacter(int iKeyCode, int iFlags)
        {
            uint chAscii = 0;
            // ToAscii needs the full 256-entry key state array; the buffer is pinned only while
            // the two native calls run.
            fixed (byte* pbKeyboardStates = new byte[256])
            {
                GetKeyboardState(pbKeyboardStates);
                ToAscii(iKeyCode, iFlags, pbKeyboardStates, ref chAscii, 0);
            }
            return (char)chAscii;
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (!textBoxAdd.Focused)
                    BL.RemoveItem(listBoxItems.SelectedIndex);
            }
            else if (e.KeyCode == Keys.Return)
            {
                if (minimised)
                    MaximiseForm();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                MinimiseMaximiseForm();
            }
            else if (e.Control)
            {
                bool setAsHandled = true;
                switch (e.KeyCode)
                {
                    case Keys.S: showSummary();
                        break;

                    case Keys.D: showSummaryCalc();
                        break;

                    case Keys.Oemplus:
                        {
                            // Any pending text is added as an item first, so the time change then
                            // applies to the selection.
                            if (textBoxAdd.Text != "")
                                BL.AddItem(textBoxAdd.Text);
                            // Shift changes the step from 1 to 5 in either direction.
                            if (e.Shift)
                                BL.AddSubtractTime(selectedItem, 5);
                            else
                                BL.AddSubtractTime(selectedItem, 1);
                            break;
                        }
                    case Keys.OemMinus:
                        {
                            if (e.Shift)
                                BL.AddSubtractTime(selectedItem, -5);
                            else
                                BL.AddSubtractTime(selectedItem, -1);
                            break;
                        }
                    case Keys.OemPeriod: TimeTrackBL.OpenFolder();
                        break;

                    case Keys.A:
                        // When the text box already has focus, Ctrl+A is left unhandled so the
                        // text box keeps the key.
                        if (!textBoxAdd.Focused)
                            textBoxAdd.Focus();
                        else
                            setAsHandled = false;
                        break;

                    case Keys.L:
                        {
                            // Written as "label" alone when the box is empty, or "label: text"
                            // otherwise.
                            string s = "label" + (textBoxAdd.Text != "" ? ": " + textBoxAdd.Text : "");
                            BL.writeLabelToFile(s);
                            TextBoxText = "";
                            break;
                        }

                    default:
                        setAsHandled = false;
                        break;
                }
                e.SuppressKeyPress = setAsHandled;
            }
            else if (e.KeyCode == Keys.F1)
            {
                //help form appears, while we are showing it, do not keep the main form topmost
                TopMost = false;
                HelpForm h = new HelpForm(BL);
                h.ShowDialog();
                h.Dispose();
                TopMost = true;
            }
            else if (!e.Alt)
            {
                if (e.KeyCode >= Keys.F2 && e.KeyCode <= Keys.F12)
                {
                    minimiseFormIfWasOriginallyMinimised();
                    BL.runCustom(e.KeyCode.ToString());
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void listBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (minimised)
                SetMinimisedFormTextToTaskName();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The hotkey created in Form1_Load is stopped here when the window closes.
            hotKey.Stop();
        }

        //dragging items around the list
        private void listBoxItems_MouseDown(object sender, MouseEventArgs e)
        {
            // Only single clicks start a drag, so double clicks still reach the double click
            // handler.
            if (e.Clicks == 1)
                if (listBoxItems.SelectedItem != null)
                        listBoxItems.DoDragDrop(listBoxItems.SelectedIndex, DragDropEffects.Move);
        }

        private void listBoxItems_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void listBoxItems_DragDrop(object sender, DragEventArgs e)
        {
            Point p = listBoxItems.PointToClient(new Point(e.X, e.Y));
            int index = listBoxItems.IndexFromPoint(p);
            // Dropping below the last item moves the dragged item to the end.
            if (index < 0) index = listBoxItems.Items.Count - 1;
            // The payload is the source index passed to DoDragDrop in the mouse-down handler;
            // anything dragged in from another window carries none and is ignored.
            object data = e.Data.GetData(typeof(int));
            if (data != null)
                BL.MoveItem((int)data, index);
        }

        public bool minimiseAfterEnter { get; set; }

        // Stop garaunteed beeping when pressing a 'letter' key with a listbox having focus.
        private void listBoxItems_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key press in the list is marked handled, so typed characters never reach it.
            e.Handled = true;
        }

    }

}
