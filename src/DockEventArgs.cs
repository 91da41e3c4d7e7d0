/*
 * Event data with one read-only flag, DockByButton, fixed when the arguments are created.
 */
using System;

namespace Rensato.Caldavio.Ui.Controls
{
	public class DockEventArgs : EventArgs
	{
        private readonly bool dockByButton;

        public DockEventArgs(bool dockByButton)
		{
            this.dockByButton = dockByButton;
        }

        public bool DockByButton
        {
            get { return dockByButton; }
        }
	}
}
