/*
 * Read-only event data for a visible time window: the minute it starts at and the TimeZoom level
 * it is shown with.
 */
using System;

namespace Rensato.Caldavio.Ui.Controls
{
    public class ViewTimeEventArgs : EventArgs
    {
        private readonly int startMinute;
        private readonly TimeZoom expandLevel;

        public ViewTimeEventArgs(int startMinute, TimeZoom expandLevel)
        {
            this.startMinute = startMinute;
            this.expandLevel = expandLevel;
        }

        public int StartMinute => startMinute;

        public TimeZoom ExpandLevel => expandLevel;
    }
}
