/*
 * Gives a tab control keyboard shortcuts while the filter is installed. On a key-down with only
 * Ctrl held, PageDown and PageUp move between menus, Tab selects the previous tab, W closes the
 * current tab and N clicks the add button. The filter never consumes a message.
 */
using System;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    public class TabControlMessageFilter : IMessageFilter
    {
        private Control control;

        public TabControlMessageFilter(Control control)
        {
            this.control = control;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // A control that is not an ITabControl makes the filter pass every message through
            // untouched.
            if(control is ITabControl)
            { 
                // The equality means Ctrl alone, so Ctrl+Shift combinations are ignored.
                if (m.Msg == WinApi.WM_KEYDOWN && Control.ModifierKeys == Keys.Control)
                {
                    ITabControl tabControl = control as ITabControl;

                    if (m.WParam == (IntPtr)Keys.PageDown)
                    {
                        // select next menu        
                        tabControl.SelectNextMenu(true);        
                    }
                    else
                    if (m.WParam == (IntPtr)Keys.PageUp)
                    {
                        // select previous menu
                        tabControl.SelectNextMenu(false);
                    }
                    else
                    if (m.WParam == (IntPtr)Keys.Tab)
                    {                        
                        tabControl.SelectPreviousTab();                        
                    }
                    else
                    if (m.WParam == (IntPtr)Keys.W)
                    {
                        tabControl.CloseCurrentTab();
                    }
                    else
                    if(m.WParam == (IntPtr)Keys.N)
                    {
                        tabControl.PerformClickAddButton();
                    }
                }
            }
            // Returning false lets the key-down continue to the focused window as well.
            return false;
        }
    }
}
