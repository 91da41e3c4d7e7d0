/*
 * Keeps an ordered list of device tiles and mirrors it into the owning list view. It adds and
 * removes the tiles in the view's Body, wires their Click and KeyDown to the view, and updates the
 * view's selected item and selection list. Each change of membership or order ends with
 * ArrangeItems so the view can reposition the tiles. Sorting uses the nested comparer, which
 * groups tiles by registration and can then order them by address or name.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace Rensato.Caldavio.Ui.Controls
{
    public class DeviceItemCollection : CollectionBase, IDisposable
    {
        /// <summary>
        /// In every sort type, ascending places unregistered tiles before registered ones and
        /// descending reverses that. Objects that are not IDeviceItem compare as equal.
        /// </summary>
        internal class DeviceItemComparer : IComparer
        {
            private readonly SortType type;
            private readonly bool isDescending;

            public DeviceItemComparer(SortType type, bool isDescending)
            {
                this.type = type;
                this.isDescending = isDescending;
            }

            public int Compare(object first, object second)
            {
                IDeviceItem x = first as IDeviceItem;
                IDeviceItem y = second as IDeviceItem;

                if (x != null && y != null)
                {
                    if (type == SortType.Status)
                    {
                        // Ascending, a registered x against an unregistered y gives 1, so x sorts
                        // after y.
                        if (x.IsRegistered && !y.IsRegistered)
                        {
                            return isDescending ? -1 : 1;
                        }

                        if (y.IsRegistered && !x.IsRegistered)
                        {
                            return isDescending ? 1 : -1;
                        }

                        return 0;
                    }

                    if (type == SortType.Ip)
                    {
                        // Inside one registration group, the strings decide, and the sign is
                        // flipped for descending.
                        if (x.IsRegistered == y.IsRegistered)
                        {
                            // Null Ip values on the left side would throw.
                            return x.Ip.CompareTo(y.Ip) * (isDescending ? -1 : 1);
                        }

                        if (x.IsRegistered && !y.IsRegistered)
                        {
                            return isDescending ? -1 : 1;
                        }

                        if (y.IsRegistered && !x.IsRegistered)
                        {
                            return isDescending ? 1 : -1;
                        }

                        return 0;
                    }

                    if (type == SortType.Model)
                    {
                        if (x.IsRegistered == y.IsRegistered)
                        {
                            // Model sorting compares DeviceName strings.
                            return x.DeviceName.CompareTo(y.DeviceName) * (isDescending ? -1 : 1);
                        }

                        if (x.IsRegistered && !y.IsRegistered)
                        {
                            return isDescending ? -1 : 1;
                        }

                        if (y.IsRegistered && !x.IsRegistered)
                        {
                            return isDescending ? 1 : -1;
                        }

                        return 0;
                    }

                    return 0;
                }
                return 0;
            }
        }

        private readonly DeviceListView container;

        public DeviceItemCollection(DeviceListView container)
        {
            this.container = container;
        }

        /// <summary>
        /// Changes made through InnerList skip CollectionBase's On* hooks and leave the view's Body
        /// untouched.
        /// </summary>
        public ArrayList InternalList
        {
            get { return this.InnerList; }
        }

        public DeviceItem this[int index]
        {
            get { return (DeviceItem)this.List[index]; }
        }

        public bool Contain(DeviceItem item)
        {
            return this.List.Contains(item);
        }

        /// <summary>
        /// The first tile added becomes the selected item. Each tile takes the view's ViewMode and
        /// item width and gets the view's handlers. Its control is added to Body only after it
        /// joins the list, and ArrangeItems then lays the tiles out.
        /// </summary>
        public int Add(DeviceItem item)
        {
            int index = this.List.Add(item);

            if (index == 0)
            {
                item.IsSelected = true;
                container.SelectedItem = item;

                container.SelectedItems.Clear();
                container.SelectedItems.Add(item);
            }

            item.ViewMode = container.ViewMode;
            item.Width = container.BaseItemWidth;
            item.Click += container.OnItemClicked;

            item.KeyDown+=container.OnItemKeyDown;

            container.SuspendLayout();
            container.Body.Controls.Add(item);
            container.ResumeLayout();

            container.ArrangeItems();

            return index;
        }

        /// <summary>
        /// An item not in the list is ignored. Otherwise the first remaining tile becomes the
        /// selection, or the selection is cleared when the list is empty. The removed tile is
        /// unhooked and disposed, so it cannot be added again.
        /// </summary>
        public void Remove(DeviceItem item)
        {
            int index = this.List.IndexOf(item);
            if (index != -1)
            {
                this.List.Remove(item);

                if (this.List.Count > 0)
                {
                    (this.List[0] as IDeviceItem).IsSelected = true;
                    container.SelectedItem = this.List[0] as IDeviceItem;
                    container.SelectedItems.Clear();
                    container.SelectedItems.Add(this.List[0] as IDeviceItem);
                }
                else
                {
                    container.SelectedItem = null;
                    container.SelectedItems.Clear();
                }

                container.Body.Controls.Remove(item);
                item.Click -= container.OnItemClicked;

                item.KeyDown-= container.OnItemKeyDown;
                
                item.Dispose();

                container.ArrangeItems();
            }
        }

        /// <summary>
        /// Unlike Add, the inserted tile always becomes the only selected item, and its ViewMode
        /// and width are left as they are.
        /// </summary>
        public void Insert(int index, DeviceItem item)
        {
            this.List.Insert(index, item);
            item.IsSelected = true;
            container.SelectedItem = item;

            container.SelectedItems.Clear();
            container.SelectedItems.Add(item);

            item.Click += container.OnItemClicked;

            item.KeyDown += container.OnItemKeyDown;

            container.Body.Controls.Add(item);

            container.ArrangeItems();
        }

        public int IndexOf(DeviceItem item)
        {
            return this.List.IndexOf(item);
        }

        public void Sort(SortType type, bool isDescending)
        {
            // ArrayList.Sort is not stable, so tiles that compare equal may change places;
            // ArrangeItems then applies the new order on screen.
            this.InnerList.Sort(new DeviceItemComparer(type, isDescending));
            container.ArrangeItems();
        }

        /// <summary>
        /// A null or empty address never matches; otherwise the match is exact and case-sensitive.
        /// </summary>
        public bool IsExist(string macAddress)
        {
            if (!string.IsNullOrEmpty(macAddress) && this.Count > 0)
            {
                foreach (DeviceItem item in this)
                {
                    if (item.MacAddress.Equals(macAddress))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void Dispose()
        {
            // Clear goes through OnClear, which disposes the tiles in Body; after that, every
            // control directly inside the view is disposed.
            this.Clear();

            if (container.Controls != null && container.Controls.Count > 0)
            {
                // A disposed control leaves the collection, so a copy is walked.
                foreach (Control ctrl in new ArrayList(container.Controls))
                {
                    ctrl.Dispose();
                }
            }

            container.Controls.Clear();
            container.ArrangeItems();
        }

        /// <summary>
        /// CollectionBase calls this before emptying the inner list. Every control in Body is
        /// disposed, not only tiles, and the tiles are unhooked from the view first.
        /// </summary>
        protected override void OnClear()
        {
            if (container.Body.Controls != null && container.Body.Controls.Count > 0)
            {
                // A disposed tile leaves Body, so a copy is walked.
                foreach (Control control in new ArrayList(container.Body.Controls))
                {
                    DeviceItem item = control as DeviceItem;
                    if (item != null)
                    {
                        item.Click -= container.OnItemClicked;
                        item.KeyDown -= container.OnItemKeyDown;
                    }
                    control.Dispose();

                }
            }

            container.Body.Controls.Clear();
            container.SelectedItem = null;
            container.SelectedItems.Clear();
            base.OnClear();

            System.GC.Collect();
        }
    }
}
