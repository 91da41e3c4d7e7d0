/*
 * Message filter that lets the Up and Down keys move the selection of a focused TimeLineList. It
 * always returns false, so every message still goes on to its normal target as well.
 */
using System;
using System.Windows.Forms;
namespace Rensato.Caldavio.Ui.Controls
{
    public class KeyboardMessageFilter : IMessageFilter
    {
        private Control control;
        
        public KeyboardMessageFilter(Control control)
        {
            this.control = control;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // For any other control type the filter does nothing.
            if (control is TimeLineList)
            {
                switch (m.Msg)
                {
                    case WinApi.WM_KEYDOWN:
                        TimeLineList list = control as TimeLineList;
                        if (list.Focused||list.ContainsFocus)
                        {
                            // For WM_KEYDOWN the WParam is the virtual-key code, whose values
                            // match the Keys enum. Up passes false and Down passes true to
                            // SelectNextItem.
                            if (m.WParam == (IntPtr)Keys.Up)
                            {
                                list.SelectNextItem(false);
                                break;
                            }

                            if (m.WParam == (IntPtr)Keys.Down)
                            {
                                list.SelectNextItem(true);
                                break;
                            }
                        }
                        break;
                }
            }
            return false;
        }
    }
}
