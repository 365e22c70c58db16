/*
 * Closes the form it sits on when the control or the image over it is clicked. The parent is cast
 * to Form, so the control has to be placed directly on a form.
 */
using System;
using System.Windows.Forms;
using DraleTo.TT.Properties;

namespace DraleTo.TT
{
    public partial class TinyCloseButton : UserControl
    {
        public TinyCloseButton()
        {
            InitializeComponent();
        }

        private void TinyCloseButton_Click  (object sender, EventArgs e)
        {
            ((Form)this.Parent).Close();
        }

        private void TinyCloseButton_MouseClick (object sender, MouseEventArgs e)
        {
            ((Form)this.Parent).Close();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            ((Form)this.Parent).Close();
        }
    }
}
