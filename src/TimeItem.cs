/*
 * A mutable span between two DateTimes, with a display colour and a daylight-saving flag; Duration
 * gives its length in whole seconds.
 */
using System;
using System.Drawing;

namespace Rensato.Caldavio.Ui.Controls
{
    public class TimeItem
    {
        private Color color;
        private DateTime startTime;
        private DateTime endTime;
        private bool isDst;

        /// <summary>
        /// Uses a fixed default colour and sets IsDst to false.
        /// </summary>
        public TimeItem(DateTime startTime, DateTime endTime)
            : this(Color.FromArgb(108, 176, 0), startTime, endTime, false)
        { }

        public TimeItem(Color color, DateTime startTime, DateTime endTime, bool isDst)
        {
            this.color = color;
            this.startTime = startTime;
            this.endTime = endTime;
            this.isDst = isDst;
        }

        public Color Color
        {
            get => color;
            set => color = value;
        }

        public DateTime StartTime
        {
            get => startTime;
            set => startTime = value;
        }

        public DateTime EndTime
        {
            get => endTime;
            set => endTime = value;
        }

        public bool IsDst
        {
            get => isDst;
            set => isDst = value;
        }

        /// <summary>
        /// Zero when the end is not after the start; otherwise seconds rounded to an int, so 09:00
        /// to 09:01:30 gives 90. Spans longer than about 68 years overflow Convert.ToInt32.
        /// </summary>
        public int Duration => startTime < endTime ? Convert.ToInt32(endTime.Subtract(startTime).TotalSeconds) : 0;
    }
}
