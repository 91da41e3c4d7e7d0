/*
 * Lays out a scrollable grid of device items inside a body panel and tracks single and multiple
 * selection over them. Items live in a DeviceItemCollection created with this control.
 * CreateDeviceItem builds items from CameraData using the control's fixed width and current view
 * mode, and ArrangeItems places them in rows whose column count follows the control width. On
 * resize the body panel is made wider than the control so its own scroll bar falls outside the
 * visible area; a MetroScrollBar docked on the right copies the panel's vertical range and drives
 * its value. Clicks routed to OnItemClicked update each item's IsSelected flag, the selectedItems
 * list and SelectedItem, raising SelectedItemsChanged and SelectedItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace Rensato.Caldavio.Ui.Controls
{
    public class DeviceListView : UserControl, IStylistable
    {
        #region Constructors
        public DeviceListView()
        {
            // InitializeComponent runs first so pnlBody and verticalScrollBar exist before any
            // resize reaches OnResize. The readonly margin and width fields already hold 10 and
            // 182 here, because field initializers run before the constructor body.
            InitializeComponent();

            this.itemCollection = new DeviceItemCollection(this);
            this.selectedItems = new List<IDeviceItem>();
        }
        #endregion

        #region Events
        /// <summary>
        /// SelectedItemChanged is raised with the newly selected item as sender, while
        /// SelectedItemsChanged is raised with this control as sender.
        /// </summary>
        public event EventHandler SelectedItemChanged;        
        public event EventHandler SelectedItemsChanged;
        #endregion

        #region Properties
        [Browsable(true)]
        [Category("Additional Appearance")]
        [System.ComponentModel.DefaultValue(ViewMode.Wizard)]
        public ViewMode ViewMode
        {
            get
            {
                return this.viewMode;
            }
            set
            {
                // Only a real change is pushed down. Each existing item gets the new mode, and
                // CreateDeviceItem stamps the same mode on items made later, so all items share
                // one mode.
                if (this.viewMode != value)
                {
                    this.viewMode = value;

                    if (this.itemCollection.Count > 0)
                    {
                        foreach (DeviceItem item in this.itemCollection)
                        {
                            item.ViewMode = value;
                        }
                    }                  
                }      
            }
        }
        [Browsable(false)]
        public System.Windows.Forms.Control Body
        {
            get
            {
                return this.pnlBody;
            }
        }
        [Browsable(false)]
        public IDeviceItem SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // Reference comparison suppresses the event when the same item is set again.
                // Setting null clears the single selection and still raises the event if something
                // was selected.
                if (this.selectedItem != value)
                {
                    this.selectedItem = value;

                    if ( this.SelectedItemChanged != null )
                    {
                        this.SelectedItemChanged( value, new EventArgs());
                    }
                }
            }
        }
        [Browsable(false)]
        public List<IDeviceItem> SelectedItems
        {
            get
            {
                // Returns the live list, not a copy, so callers see and can alter the same list
                // that OnItemClicked maintains.
                return this.selectedItems;
            }
        }
        [Browsable(false)]
        public DeviceItemCollection ItemCollection
        {
            get
            {
                return this.itemCollection;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int BaseItemWidth
        {
            get
            {
                return baseItemWidth;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContextMenuStrip OwnContextMenuStrip
        {
            get
            {
                return this.contextMenuStrip;
            }
            set
            {
                this.contextMenuStrip = value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorSet BackgroundColorSet
        {
            get
            {
                return null;
            }
        }
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColorSet ContentsColorSet
        {
            get
            {
                return this.verticalScrollBar.ContentsColorSet;
            }
        }        
        #endregion

        #region Public Method
        public virtual void LoadDefaultStyle()
        {
            Stylist.SetDefaultStyles(this);
        }
        public void UpdateColors()
        {            
        }
        public void SortItems(SortType type, bool isDescending)
        {
            this.itemCollection.Sort(type, isDescending);
        }
        /// <summary>
        /// The MAC address doubles as the control Name, and Width is the fixed base width. The item
        /// is neither added to ItemCollection nor positioned here; adding it and calling
        /// ArrangeItems are separate steps.
        /// </summary>
        public DeviceItem CreateDeviceItem(CameraData item)
        {
            return new DeviceItem()
            {
                Name = item.MacAddress,
                Width = this.baseItemWidth,                
                Port = item.Port,
                Ip = item.Ip,
                DeviceName = item.DeviceName,
                MacAddress = item.MacAddress,
                IsRegistered = item.IsRegistered,
                ViewMode = this.viewMode
            };
        }        
        /// <summary>
        /// 전체 카메라를 선택 상태로 만듦
        /// </summary>
        public void CheckAllDevices()
        {
            // Nothing is checked in View mode. Otherwise every item whose IsRegistered is false
            // gets IsChecked, and registered items keep their current state. The repaint happens
            // in either case.
            if (this.viewMode != ViewMode.View && itemCollection.Count > 0)
            {
                foreach (DeviceItem item in this.itemCollection)
                {
                    if (item.IsRegistered == false)
                    {
                        item.IsChecked = true;
                    }
                }
            }

            this.Refresh();
        }
        /// <summary>
        /// 카메라를 출력
        /// </summary>
        public void ArrangeItems()
        {
            // The custom scroll bar is synced first because its visibility decides whether a
            // margin-wide strip is reserved for it in the column count below.
            this.ChangeVerticalScrollStatus();
            if (this.itemCollection != null && this.itemCollection.Count > 0)
            {
                // The custom bar's value is parked at 0 while positions are set and put back
                // afterwards.
                int previousValue = this.verticalScrollBar.Value;
                this.verticalScrollBar.Value = 0;
                this.SuspendLayout();
                int currentRow = 0, currentCol = 0;                
                int scrollWidth = this.verticalScrollBar.Visible ? this.minimumAreaMargin : 0;            
                // Each column takes the item width plus one margin, after a leading margin and the
                // scroll strip. Example: Width 600 with the bar shown gives (600 - 10 - 10) / 192
                // = 3 columns. At the 220 minimum width with the bar shown it gives 200 / 192 = 1,
                // so the count does not fall to 0 at or above MinimumSize.
                int columnCnt = (this.Width - this.minimumAreaMargin - scrollWidth) / (this.baseItemWidth + this.minimumAreaMargin);
                
                foreach (DeviceItem item in this.itemCollection)
                {
                    // Tab order follows reading order: row 1, column 2 in a 3-column grid gets
                    // index 1 * 3 + 2 = 5.
                    item.TabIndex = currentRow * columnCnt + currentCol;
                    // x is 10 + col * 192 and y is 10 + row * (10 + h), where h is the integer
                    // value of the item's own ItemType, so the row step is computed per item.
                    item.Location = new Point(this.minimumAreaMargin + currentCol++ * (this.minimumAreaMargin + this.baseItemWidth),
                        this.minimumAreaMargin + currentRow * (this.minimumAreaMargin + (int)item.ItemType));                    
                    // The wrap test comes after the increment, so each full row holds exactly
                    // columnCnt items.
                    if (currentCol == columnCnt)
                    {
                        currentCol = 0;
                        ++currentRow;
                    }
                }
                this.verticalScrollBar.Value = previousValue;
                // ResumeLayout(false) skips an immediate layout pass. The Invalidate below
                // repaints whether or not any items exist.
                this.ResumeLayout(false);
            }
            this.Invalidate();        
        }
        /// <summary>
        /// Works as a click handler whose sender is the clicked item; any other sender only
        /// refocuses and repaints. A plain click replaces the selection, Ctrl-click toggles one
        /// item, and Shift-click selects the range from SelectedItem to the clicked item.
        /// </summary>
        public void OnItemClicked(object sender, EventArgs e)
        {
            // Exceptions inside are caught, so the Focus and Refresh after the block still run.
            try
            {
                this.SuspendLayout();

                IDeviceItem selected = sender as IDeviceItem;
                if ( selected != null )
                {
                    // Plain click: every selected item is unflagged and the list emptied, then the
                    // shared tail below adds the clicked item.
                    if ((Control.ModifierKeys & Keys.Control) != Keys.Control && (Control.ModifierKeys & Keys.Shift) != Keys.Shift)
                    {
                        if ( this.selectedItems != null && this.selectedItems.Count > 0 )
                        {                            
                            foreach( DeviceItem item in this.selectedItems )
                            {
                                item.IsSelected = false;
                            }
                        }

                        if ( this.selectedItems != null )
                        {
                            this.selectedItems.Clear();
                        }
                    }
                    else if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        // Ctrl-click on an already selected item removes it and returns early.
                        // Ctrl-click on an unselected item falls through to the shared add path
                        // and keeps the rest of the selection.
                        if (selected.IsSelected == true)
                        {
                            selected.IsSelected = false;
                            this.selectedItems.Remove(selected);

                            if (this.SelectedItemsChanged != null)
                                this.SelectedItemsChanged(this, new EventArgs());                            

                            // The single selection moves to the oldest remaining entry, or to null
                            // when the list is now empty.
                            if (this.selectedItems.Count > 0)
                                this.SelectedItem = this.selectedItems[0];                                
                            else
                                this.SelectedItem = null;

                            // The early return skips the trailing ResumeLayout, Focus and Refresh,
                            // so layout is resumed and the control repainted here instead.
                            this.ResumeLayout(false);
                            this.Refresh();
                            return;
                        }
                    }
                    else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                        if ( this.itemCollection != null && this.itemCollection.Count > 0 && this.selectedItem != null )
                        {
                            //현재 선택된 아이템을 보관                            
                            IDeviceItem saveSelectedItem = this.selectedItem;
                            // The anchor is the current SelectedItem. The list is rebuilt from
                            // scratch, so earlier Ctrl-picked items outside the range drop out.
                            this.selectedItems.Clear();
                                                       
                            // end is always the larger index. Example: anchor at index 6 and
                            // clicked item at index 2 give start 2 and end 2 + 4 = 6, so indexes 2
                            // through 6 are selected in collection order.
                            int startIndex = this.itemCollection.IndexOf(this.selectedItem as DeviceItem)
                                , endIndex = this.itemCollection.IndexOf(selected as DeviceItem)
                                , start = Math.Min(startIndex, endIndex)
                                , end = start + Math.Abs(startIndex - endIndex)
                                , count = 0;                          
                            // Walking the whole collection also clears IsSelected on every item
                            // outside the range.
                            foreach( DeviceItem item in this.itemCollection)
                            {                                
                                if (count >= start && count <= end)
                                {
                                    item.IsSelected = true;
                                    this.selectedItems.Add(item);
                                }
                                else
                                {
                                    item.IsSelected = false;
                                }
                                ++count;
                            }

                            if (this.SelectedItemsChanged != null)
                                this.SelectedItemsChanged(this, new EventArgs());                            
                            
                            // The anchor is unchanged, so no SelectedItemChanged fires, and later
                            // Shift-clicks extend from the same anchor.
                            this.SelectedItem = saveSelectedItem;

                            this.ResumeLayout(false);
                            this.Refresh();
                            return;
                        }


                    // Shared tail for plain clicks, Ctrl-clicks on an unselected item and
                    // Shift-clicks with no anchor: the clicked item is flagged, appended and made
                    // the single selection.
                    selected.IsSelected = true;
                    this.selectedItems.Add(selected);

                    if (this.SelectedItemsChanged != null)
                        this.SelectedItemsChanged(this, new EventArgs());                    

                    this.SelectedItem = selected;                    
                }
                this.ResumeLayout(false);

            }
            catch
            {                
            }

            this.Focus();
            this.Refresh();
        }
        public void OnItemKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A pressed while an item has focus selects every item, the same as OnKeyDown on
            // the control. Modifiers must equal Control exactly, so Ctrl+Shift+A does nothing.
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                this.SelectAllCamera();
            }
        }
        #endregion

        #region Override
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                this.SelectAllCamera();
            }
        }
        protected override void OnResize(EventArgs e)
        {
            // The body is wider than the control by the system scroll bar width, which pushes the
            // panel's own bar outside the visible area so the right-docked MetroScrollBar stands
            // in for it. The height leaves one margin free at the bottom.
            this.pnlBody.Size = new Size(this.Width + System.Windows.Forms.SystemInformation.VerticalScrollBarWidth, this.Height - this.minimumAreaMargin);
            this.pnlBody.Invalidate();
            this.ChangeVerticalScrollStatus();
            this.ArrangeItems();
            base.OnResize(e);
        }
        #endregion

        #region Private Method
        private void ChangeVerticalScrollStatus()
        {
            // The panel's own scroll state, though out of view, decides whether the custom bar
            // shows. Its step sizes and range are copied so the two values match one to one.
            if (this.pnlBody.VerticalScroll.Visible)
            {
                bool isVisible = this.verticalScrollBar.Visible;
                this.verticalScrollBar.SmallChange = this.pnlBody.VerticalScroll.SmallChange;
                this.verticalScrollBar.LargeChange = this.pnlBody.VerticalScroll.LargeChange;
                this.verticalScrollBar.Minimum = this.pnlBody.VerticalScroll.Minimum;
                this.verticalScrollBar.Maximum = this.pnlBody.VerticalScroll.Maximum;
                this.verticalScrollBar.Visible = true;

                // Only on the change from hidden to shown is the bar raised above the body and
                // focused.
                if (!isVisible)
                {
                    this.verticalScrollBar.BringToFront();
                    this.verticalScrollBar.Focus();
                }
            }
            else
            {
                // Reset before hiding so a later reappearance starts at the top.
                this.verticalScrollBar.Value = 0;
                this.verticalScrollBar.Visible = false;
            }
        }
        private void SelectAllCamera()
        {
            if (this.itemCollection != null && this.itemCollection.Count > 0)
            {
                this.selectedItems.Clear();
                foreach (DeviceItem item in this.itemCollection)
                {
                    item.IsSelected = true;
                    this.selectedItems.Add(item);
                }
                if (this.SelectedItemsChanged != null)
                    this.SelectedItemsChanged(this, new EventArgs());
                // The collection is non-empty here, so index 0 exists. Making it SelectedItem
                // raises SelectedItemChanged only if it was not already the selection.
                this.SelectedItem = this.selectedItems[0];
                this.Refresh();
            }
        }
        private void OnVerticalScrollBarScroll(object sender, ScrollEventArgs e)
        {
            // ScrollProperties.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
            // so such values are ignored instead of forwarded.
            if (this.pnlBody.VerticalScroll.Minimum > this.verticalScrollBar.Value || this.verticalScrollBar.Value > this.pnlBody.VerticalScroll.Maximum)
            {
                return;
            }
            this.pnlBody.VerticalScroll.Value = this.verticalScrollBar.Value;
        }
        private void OnBodyMouseClick(object sender, MouseEventArgs e)
        {
            // Only a right-click opens the menu, and only when one is assigned; focus returns to
            // the control on any button.
            if (e.Button == MouseButtons.Right && this.contextMenuStrip != null)
            {
                // The click offset is relative to the body, so the body turns it into the screen
                // point for the menu.
                System.Drawing.Point screenLocation = this.pnlBody.PointToScreen(e.Location);
                this.contextMenuStrip.Show(screenLocation);
            }
            this.Focus();
        }
        #endregion

        #region Temporaries
        /// <summary>
        /// These steps run whether disposing is true or false; only components depends on the flag.
        /// Because the context menu is disposed here, a menu handed to OwnContextMenuStrip belongs
        /// to this control afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.selectedItems.Clear();
            this.itemCollection.Clear();
            this.itemCollection.Dispose();
            if (this.contextMenuStrip != null)
            {
                this.contextMenuStrip.Dispose();
                this.contextMenuStrip = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the AutoScroll body panel and the hidden right-docked MetroScrollBar, whose
        /// Scroll event drives the panel. The panel's Margin can use minimumAreaMargin because that
        /// field is already initialized.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBody = new System.Windows.Forms.Panel();
            this.verticalScrollBar = new MetroScrollBar();
            this.SuspendLayout();
            // pnlBody
            this.pnlBody.AutoScroll = true;
            this.pnlBody.Location = new System.Drawing.Point(0, 0);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(3, 3, 3, this.minimumAreaMargin);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(240, 210);
            this.pnlBody.TabIndex = 1;
            this.pnlBody.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnBodyMouseClick);
            // verticalScrollBar 
            this.verticalScrollBar.BackColor = System.Drawing.SystemColors.Control;
            this.verticalScrollBar.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.verticalScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.verticalScrollBar.Location = new System.Drawing.Point(210, 0);
            this.verticalScrollBar.Name = "verticalScrollBar";
            this.verticalScrollBar.Size = new System.Drawing.Size(10, 220);
            this.verticalScrollBar.TabIndex = 0;
            this.verticalScrollBar.Visible = false;
            this.verticalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnVerticalScrollBarScroll);
            // DeviceListView
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.verticalScrollBar);
            this.Controls.Add(this.pnlBody);
            this.MinimumSize = new System.Drawing.Size(220, 220);
            this.Name = "DeviceListView";
            this.Size = new System.Drawing.Size(220, 220);
            this.ResumeLayout(false);
        }
        #endregion

        #region Variables
        private DeviceItemCollection itemCollection;        
        /// <summary>
        /// Single current selection, which also serves as the Shift-click anchor.
        /// </summary>
        private IDeviceItem selectedItem;

        /// <summary>
        /// Multi-selection, held in the order items were added to it.
        /// </summary>
        private List<IDeviceItem> selectedItems;        
        private MetroScrollBar verticalScrollBar;
        private System.Windows.Forms.Panel pnlBody;        
        private ViewMode viewMode;
        /// <summary>
        /// Used both as the gap around and between items and as the width reserved for the custom
        /// scroll bar in the column count.
        /// </summary>
        private readonly int minimumAreaMargin = 10;
        /// <summary>
        /// Fixed width of every item from CreateDeviceItem; plus one margin, it is the column
        /// stride.
        /// </summary>
        private readonly int baseItemWidth = 182;       
        private ContextMenuStrip contextMenuStrip;
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
