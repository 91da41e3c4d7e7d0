/*
 * A typed list of Step items behind StepIndicator.StepItems. Each add, insert or successful remove
 * invalidates the owning indicator, so the row repaints.
 */
using System;
using System.Collections;

namespace Rensato.Caldavio.Ui.Controls
{
    public class StepItemCollection : CollectionBase, IDisposable
    {
        private readonly StepIndicator indicator;

        public StepItemCollection(StepIndicator indicator)
        {
            this.indicator = indicator;
        }

        public Step this[int index] => (Step) List[index];

        public bool Contain(Step itemInfo)
        {
            return List.Contains(itemInfo);
        }

        public int Add(Step itemInfo)
        {
            // CollectionBase validation rejects a null step with an exception before anything is
            // added or repainted.
            var result = List.Add(itemInfo);
            indicator.Invalidate();
            return result;
        }

        public void Remove(Step itemInfo)
        {
            var index = List.IndexOf(itemInfo);
            // Removing a step that is not in the list does nothing and asks for no repaint.
            if (index != -1)
            {
                List.Remove(itemInfo);
                indicator.Invalidate();
            }
        }

        public void Insert(int index, Step itemInfo)
        {
            List.Insert(index, itemInfo);
            indicator.Invalidate();
        }

        public int IndexOf(Step itemInfo)
        {
            return List.IndexOf(itemInfo);
        }

        /// <summary>
        /// Clear empties the list without going through these methods, so disposing does not
        /// invalidate the indicator.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }
    }
}
