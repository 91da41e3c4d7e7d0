using System.Windows.Forms;
using System.Security.Permissions;
namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Message filter that gives a TimeLineList arrow-key navigation; for any other control it does
    /// nothing.
    /// </summary>
    public class KeyboardMessageFilter : IMessageFilter
    {
        private Control control;
        
        public KeyboardMessageFilter(Control control)
        {
            this.control = control;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (control is TimeLineList)
            {
                switch (m.Msg)
                {
                    // 0x100 is WM_KEYDOWN; WParam 38 and 40 are the Up and Down virtual-key codes.
                    case 0x100:
                        TimeLineList list = control as TimeLineList;
                        // Acts only while focus is on the list or inside it.
                        if (list.Focused||list.ContainsFocus)
                        {
                            if ((int)m.WParam == 38)
                            {
                                list.SelectNextItem(false);
                                break;
                            }

                            if ((int)m.WParam == 40)
                            {
                                list.SelectNextItem(true);
                                break;
                            }
                        }
                        break;
                }
            }
            // Always returns false, so the key still reaches the focused control after the
            // selection moves.
            return false;
        }
    }
}
