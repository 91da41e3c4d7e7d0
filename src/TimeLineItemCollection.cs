/*
 * Holds the rows of a TimeLineList and keeps the list, the container's Body controls, the event
 * wiring and the container's SelectedItem in step. Each add, insert or remove ends with
 * ArrangeItems on the container. Adding a row copies the container's ZoomLevel and attaches the
 * row's and its timeline's events to container handlers. Removing a row detaches those handlers
 * and disposes the row. Clearing disposes the rows in Body, and Dispose then also disposes the
 * container's own controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    public class TimeLineItemCollection : CollectionBase, IDisposable
    {
        private readonly TimeLineList container;

        public TimeLineItemCollection(TimeLineList container)
        {
            this.container = container;
        }

        public ArrayList InternalList
        {
            get { return InnerList; }
        }

        public TimeLineItem this[int index]
        {
            get { return (TimeLineItem)List[index]; }
        }

        public bool Contain(TimeLineItem item)
        {
            return List.Contains(item);
        }

        /// <summary>
        /// Only the first row added, at index 0, is selected automatically. Add does not check
        /// Contain, so adding the same row twice lists it twice and attaches its handlers twice.
        /// </summary>
        public int Add(TimeLineItem item)
        {
            int result = List.Add(item);

            if (result == 0)
            {
                //
                // 첫 번째 항목 추가 시....
                //
                item.IsSelected = true;

                container.SelectedItem = item;
            }

            item.TimeLine.ZoomLevel = container.ZoomLevel;

            AttachEvents(item);
            container.SuspendLayout();
            container.Body.Controls.Add(item);
            container.ResumeLayout();

            container.ArrangeItems();

            return result;
        }

        /// <summary>
        /// A row that is not in the list is ignored. After a removal, the row now at index 0
        /// becomes selected.
        /// </summary>
        public void Remove(TimeLineItem item)
        {
            int index = List.IndexOf(item);

            if (index != -1)
            {
                List.Remove(item);
                container.Body.Controls.Remove(item);

                // After a removal the first remaining row is selected.
                if (List.Count > 0)
                {
                    (List[0] as TimeLineItem).IsSelected = true;
                    container.SelectedItem = (List[0] as TimeLineItem);
                }
                else
                {
                    container.SelectedItem = null;
                }

                DetachEvents(item);
                item.Dispose();

                container.ArrangeItems();
            }
        }

        /// <summary>
        /// Unlike Add, the inserted row is always selected. An out-of-range index makes ArrayList
        /// throw before any wiring is done.
        /// </summary>
        public void Insert(int index, TimeLineItem item)
        {
            List.Insert(index, item);
            item.IsSelected = true;
            item.TimeLine.ZoomLevel = container.ZoomLevel;
            container.SelectedItem = item;

            AttachEvents(item);
            container.Body.Controls.Add(item);

            container.ArrangeItems();
        }

        public int IndexOf(TimeLineItem item)
        {
            return List.IndexOf(item);
        }

        /// <summary>
        /// Clear runs OnClear first, which disposes and detaches the rows. The container's
        /// remaining child controls are then disposed.
        /// </summary>
        public void Dispose()
        {
            Clear();

            // Timeline 내에 Contorl이 src, label이 있고...
            // 이것도 Dispose() 에 의해 개체가 해제되야 한다.
            if (container.Controls != null && container.Controls.Count > 0)
            {
                // A disposed control leaves the collection, so a copy is walked.
                foreach (Control control in new ArrayList(container.Controls))
                {
                    control.Dispose();
                }
            }
            // body
            container.Body.Controls.Clear();

            container.ArrangeItems();
        }

        protected override void OnClear()
        {
            if (container.Controls != null && container.Controls.Count > 0)
            {
                // A disposed row leaves Body, so a copy is walked.
                foreach (Control control in new ArrayList(container.Body.Controls))
                {
                    var item = control as TimeLineItem;
                    if (item != null) DetachEvents(item);
                    control.Dispose();
                }
            }

            container.Body.Controls.Clear();
            container.SelectedItem = null;

            base.OnClear();
            GC.Collect();
        }

        /// <summary>
        /// Must mirror DetachEvents handler for handler, so that removed rows keep no subscriptions
        /// to the container.
        /// </summary>
        private void AttachEvents(TimeLineItem item)
        {
            item.Click += container.OnItemClicked;
            item.DoubleClick += container.OnItemDoubleClicked;

            item.TimeLine.CurrentTimeChangedByUser += container.OnItemCurrentTimeChangedByUser;
            item.TimeLine.StartTimeChanged += container.OnItemStartTimeChanged;
            item.TimeLine.BackupTimeChanged += container.OnItemBackupTimeChanged;
        }

        private void DetachEvents(TimeLineItem item)
        {
            item.Click -= container.OnItemClicked;
            item.DoubleClick -= container.OnItemDoubleClicked;

            item.TimeLine.CurrentTimeChangedByUser -= container.OnItemCurrentTimeChangedByUser;
            item.TimeLine.StartTimeChanged -= container.OnItemStartTimeChanged;
            item.TimeLine.BackupTimeChanged -= container.OnItemBackupTimeChanged;
        }
    }
}
