/*
 * Event data carrying a single read-only point in time.
 */
using System;

namespace Rensato.Caldavio.Ui.Controls
{
    public class TimeEventArgs : EventArgs
    {
        private readonly DateTime time;

        public TimeEventArgs(DateTime time)
        {
            this.time = time;
        }

        public DateTime Time => time;
    }
}
