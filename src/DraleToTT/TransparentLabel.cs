/*
 * For one message code, returns -1 as the result instead of letting Label handle it; every other
 * message goes to the base class.
 */
using System;
using System.Windows.Forms;
using Res = DraleTo.TT.Properties.Resources;
using DraleTo.TT.Properties;

namespace DraleTo.TT
{
    public class TransparentLabel : Label
    {
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0084)
                m.Result = (IntPtr)(-1);
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}
