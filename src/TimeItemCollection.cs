/*
 * A typed list of TimeItem entries tied to a TimeLine. It calls the timeline's Refresh after each
 * add, insert or successful remove, so the timeline redraws.
 */
using System;
using System.Collections;

namespace Rensato.Caldavio.Ui.Controls
{
    public class TimeItemCollection : CollectionBase, IDisposable
    {
        private readonly TimeLine timeLine;

        public TimeItemCollection(TimeLine timeLine)
        {
            this.timeLine = timeLine;
        }

        public TimeItem this[int index] => (TimeItem) List[index];

        public bool Contain(TimeItem itemInfo)
        {
            return List.Contains(itemInfo);
        }

        public int Add(TimeItem itemInfo)
        {
            var result = List.Add(itemInfo);
            timeLine.Refresh();
            return result;
        }

        public void Remove(TimeItem itemInfo)
        {
            var index = List.IndexOf(itemInfo);
            // An item not in the list is ignored, with no refresh.
            if (index != -1)
            {
                List.Remove(itemInfo);
                timeLine.Refresh();
            }
        }

        public void Insert(int index, TimeItem itemInfo)
        {
            List.Insert(index, itemInfo);
            timeLine.Refresh();
        }

        public int IndexOf(TimeItem itemInfo)
        {
            return List.IndexOf(itemInfo);
        }

        /// <summary>
        /// Clear bypasses these methods, so disposing does not refresh the timeline.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }
    }
}
