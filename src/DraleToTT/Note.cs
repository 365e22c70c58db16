/*
 * A small borderless, always-on-top note that shows its text on a transparent label and swaps in a
 * multiline text box for editing. Double-clicking the label or the caption enters edit mode, and
 * leaving the form or pressing Escape ends it. Each switch, and each edit, resizes the form to fit
 * the measured label text. The form's own surface answers hit tests as caption, so it can be
 * dragged anywhere.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraleTo.TT.Properties;

namespace DraleTo.TT
{
    public partial class Note : Form
    {
        TransparentLabel label;
        TextBox textBox;
        TinyCloseButton ButtonClose;
        const int WM_NCLBUTTONDBLCLK = 0xA3;	//double click on caption bar
        const int WM_NCHITTEST = 0x84;
        const int HT_CLIENT = 0x1;
        const int HT_CAPTION = 0x2;
        bool editModeOn;

        private Note()
        {
            InitializeComponent();
            CreateForm(null);
        }

        public Note(string text)
        {
            InitializeComponent();
            CreateForm(text);
        }

        private void Note_Load(object sender, EventArgs e)
        {
            setControlSize();
        }

        private void CreateForm(string text)
        {
            ButtonClose = new TinyCloseButton();
            // Placed 8 pixels in from the form's right edge and anchored top-right, so it stays in
            // the corner as setControlSize resizes the form.
            ButtonClose.Location = new Point(this.Width-8, 0);
            ButtonClose.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            ButtonClose.BringToFront();
            Controls.Add(ButtonClose);

            label = new TransparentLabel();
            label.DoubleClick += (sender, e) => EditMode(true);
            setControlDimensions(label);
            Controls.Add(label);

            textBox = new TextBox();
            textBox.Visible = false;
            textBox.Multiline = true;
            textBox.TextChanged += textBox_TextChanged;
            Deactivate += Note_Deactivate;
            setControlDimensions(textBox);
            Controls.Add(textBox);

            // Text is assigned only after setControlDimensions, because that method blanks each
            // control's text; empty or null text opens the note straight in edit mode.
            if (text == null || text == "")
            {
                EditMode(true);
            }
            else
            {
                label.Text = text;
                textBox.Text = text;
            }
        }
        private void Note_Deactivate(object sender, EventArgs e)
        {
            EditMode(false);
        }
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // The label mirrors the box, so setControlSize, which always measures label.Text, fits
            // the form to the text being typed.
            label.Text = textBox.Text;
            setControlSize();
        }
        private void setControlDimensions(Control c)
        {
            c.Location = new Point(0, 0);
            // Each control covers the whole form and is anchored on all sides, so it stretches
            // with every later resize.
            c.Size = Size;

            BackColor = Settings.Default.ColourWhenMinimised;
            // The label colour is set on label even when c is the text box, so label must be
            // created first.
            label.ForeColor = Settings.Default.TextColourWhenMinimised;

            c.Text = "";
            c.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        }


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+Q closes the note only outside edit mode. In every case the key is still passed
            // on to the base handler.
            if (!editModeOn && keyData == (Keys.Q | Keys.Control))
            {
                Close();
            }
            else if (keyData == Keys.Escape) EditMode(false);
            return base.ProcessCmdKey(ref msg, keyData);

        }
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {
                EditMode(true);
                return;
            }
            base.WndProc(ref m);
            // Set after base processing, so a hit test on the form's own surface reports the
            // caption and dragging there moves the window.
            if (m.Msg == WM_NCHITTEST)
            {
                m.Result = (IntPtr)HT_CAPTION;
            }
        }

        private void EditMode(bool enable)
        {
            // Returns early when already in the requested mode, so repeated Deactivate or Escape
            // calls don't refocus or resize.
            if (enable && editModeOn || !enable && !editModeOn) return;
            editModeOn = enable;
            if (enable)
            {
                label.Visible = false;
                textBox.Visible = true;
                textBox.Select();
            }
            else
            {
                label.Visible = true;
                textBox.Visible = false;
                label.Focus();
            }
            setControlSize();
        }

        private void setControlSize()
        {
            string fontFamilyName = Font.FontFamily.Name;
            float fontSize = Font.Size;
            Font f = new Font(fontFamilyName, fontSize);
            Size s = TextRenderer.MeasureText(label.Text, f);
            f.Dispose();
            // With a measured size of 30×13, the width is raised to 55, giving a 60×23 form in
            // edit mode or 60×17 otherwise.
            if (s.Width < 55) s.Width = 55;
            if (s.Height < 13) s.Height = 13;
            int heightSpace = editModeOn ? 10 : 4;
            int widthSpace = 5;

            Size = new Size(s.Width + widthSpace, s.Height + heightSpace);
        }
    }
}
