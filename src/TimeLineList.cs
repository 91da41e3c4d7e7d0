/*
 * Hosts a vertical list of timeline rows under a shared header that holds day navigation, a time
 * ruler and zoom controls, and keeps every row's view window, zoom, selection and backup flags in
 * step. Header input flows through property setters (CurrentDate, ZoomLevel, DeviceNameWidth),
 * which push the change to each item's TimeLine and raise the control's TimeLine events. Item
 * events enter through the public On… handlers, which re-raise them with the owning item as sender
 * or spread a start-minute change to all rows. The body panel's native scrollbar is pushed outside
 * the visible area and mirrored by a custom scrollbar, so ArrangeControls,
 * UpdateVerticalScrollStatus and the scroll handlers must keep both in sync.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    public class TimeLineList : UserControl, IStylistable
    {
        #region constructor

        /// <summary>
        /// Builds the child controls first, so the color sets can be seeded from the designer's
        /// BackColor and ForeColor. Each button and track-bar color set is wired to a handler that
        /// forwards whole-set changes to the matching child controls. currentDate is set on the
        /// field directly, so no CurrentDateChanged is raised and the day button keeps its designer
        /// text "Today".
        /// </summary>
        public TimeLineList()
        {
            this.InitializeComponent();

            // User painting with double buffering, applied by UpdateStyles, keeps the custom-drawn
            // surface from flickering on repaint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();

            this.itemCollection = new TimeLineItemCollection(this);
            this.backgroundColorSet = new ColorSet(this.BackColor);
            this.contentsColorSet = new ColorSet(this.ForeColor);
            this.calendarButtonBackgroundColorSet = new ColorSet(this.BackColor);
            this.calendarButtonContentsColorSet = new ColorSet(this.ForeColor);
            this.zoomButtonBackgroundColorSet = new ColorSet(this.BackColor);
            this.zoomButtonContentsColorSet = new ColorSet(this.ForeColor);
            this.trackBarContentsColorSet = new ColorSet(this.ForeColor);

            calendarButtonBackgroundColorSet.AllColorChanged += this.OnCalendarButtonColorSetAllColorChanged;
            calendarButtonContentsColorSet.AllColorChanged += this.OnCalendarButtonColorSetAllColorChanged;
            zoomButtonBackgroundColorSet.AllColorChanged += this.OnZoomButtonColorSetAllColorChanged;
            zoomButtonContentsColorSet.AllColorChanged += this.OnZoomButtonColorSetAllColorChanged;
            trackBarContentsColorSet.AllColorChanged += this.OnTrackBarContentsColorSetAllColorChanged;
            // The body panel scrolls itself on the wheel, so this hook only copies its new
            // position onto the custom scrollbar.
            this.pnlBody.MouseWheel += this.OnBodyMouseWheel;

            currentDate = DateTime.Now.Date;
        }

        #endregion constructor

        #region event

        [Category("TimeLine")]
        public event EventHandler ItemDoubleClicked;

        [Category("TimeLine")]
        public event EventHandler SelectedItemChanged;

        [Category("TimeLine")]
        public event TimeEventHandler ItemsBackupTimeChanged;

        [Category("TimeLine")]
        public event TimeEventHandler CurrentDateChanged;

        [Category("TimeLine")]
        public event TimeEventHandler CurrentTimeChangedByUser;

        #endregion event

        #region properties
        #region -------------------- Additional Appearances --------------------

        [Browsable(true)]
        [Category("Additional Appearance")]
        public int DeviceNameWidth
        {
            get
            {
                return this.deviceNameWidth;
            }
            set
            {
                // The equality check stops the loop with OnHeaderSplitterMoved, which writes the
                // splitter distance back into this property.
                if (this.deviceNameWidth != value)
                {
                    this.deviceNameWidth = value;
                    this.SetItemsDeviceNameWidth(value);
                    if (splitContainerHeader.SplitterDistance != value)
                    {
                        splitContainerHeader.SplitterDistance = value;
                    }
                }
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(50)]
        public int HeaderHeight
        {
            get
            {
                return this.headerHeight;
            }
            set
            {
                // Reflows the header, zoom button margins, body position and scrollbar position
                // together, then resizes the body to the height that remains.
                if (this.headerHeight != value)
                {
                    this.headerHeight = value;
                    this.splitContainerHeader.Height = this.headerHeight;
                    this.ArrangeZoomButton(this.headerHeight);
                    this.pnlBody.Location = new Point(0, this.headerHeight);
                    this.verticalScrollBar.Location = new Point(this.Width - this.verticalScrollBar.Width, this.headerHeight);
                    this.ArrangeControls();
                }
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public DateTime CurrentDate
        {
            get
            {
                return this.currentDate;
            }
            set
            {
                // Only the date part is stored and compared, so setting 14:00 on the day already
                // shown changes nothing and raises no event.
                if (this.currentDate != value.Date)
                {
                    this.currentDate = value.Date;
                    this.SetDateTimeString(value.Date);
                    if (this.CurrentDateChanged != null)
                    {
                        this.CurrentDateChanged(this, new TimeEventArgs(this.currentDate));
                    }
                }
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public bool EnableToChangeDate
        {
            get
            {
                // Reports only the day button's state, although the setter changes all three day
                // buttons.
                return this.btnCurrentDay.Enabled;
            }
            set
            {
                this.btnCurrentDay.Enabled = value;
                this.btnNextDay.Enabled = value;
                this.btnPreviousDay.Enabled = value;
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public DateTime[] RecordedDates
        {
            // Handed to the calendar dialog as its bolded dates each time the day button opens it;
            // the array is stored as given.
            get { return this.boldedDates; }
            set { this.boldedDates = value; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public bool NowBackup
        {
            get
            {
                return this.nowBackup;
            }
            set
            {
                if (this.nowBackup != value)
                {
                    this.nowBackup = value;
                    // Pushes the flag to every row's TimeLine; rows added later are not updated by
                    // this setter.
                    if (this.itemCollection.Count > 0)
                    {
                        foreach (TimeLineItem item in this.itemCollection)
                        {
                            item.TimeLine.NowBackup = value;
                        }
                    }
                }
            }
        }

        #endregion -------------------- Additional Appearances --------------------
        #region -------------------- Behavior --------------------

        [Browsable(false)]
        public Control Body
        {
            get { return this.pnlBody; }
        }

        [Browsable(false)]
        public TimeLineItemCollection ItemCollection
        {
            get { return this.itemCollection; }
        }

        [Browsable(false)]
        public TimeLineItem SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // Clears the flag on every item before marking the new one, so at most one item
                // shows as selected through this path. The event sender is the newly selected
                // item, which is null when the selection is cleared.
                if (this.selectedItem != value)
                {
                    this.selectedItem = value;
                    this.SuspendLayout();
                    if (this.itemCollection != null && this.itemCollection.Count > 0)
                    {
                        foreach (TimeLineItem item in this.itemCollection)
                        {
                            item.IsSelected = false;
                        }
                    }
                    if (value != null)
                    {
                        value.IsSelected = true;
                    }
                    this.ResumeLayout(false);
                    if (this.SelectedItemChanged != null)
                    {
                        this.SelectedItemChanged(value, new EventArgs());
                    }
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        public bool BackupMode
        {
            get
            {
                return this.backupMode;
            }
            set
            {
                if (this.backupMode != value)
                {
                    this.backupMode = value;
                    // Turning backup off also resets each row's progress to 0. Afterwards the
                    // first item is always selected, which raises SelectedItemChanged only if it
                    // was not already selected.
                    if (this.itemCollection.Count > 0)
                    {
                        foreach (TimeLineItem item in this.itemCollection)
                        {
                            item.TimeLine.BackupMode = value;
                            if (value == false) item.TimeLine.ProgressValue = 0;
                        }
                        this.SelectedItem = this.itemCollection[0];
                    }
                }
            }
        }

        [Browsable(false)]
        public TimeZoom ZoomLevel
        {
            get
            {
                return this.zoomLevel;
            }
            set
            {
                // ChangeZoomLevel moves the track bar as well and works from both levels passed
                // in; the field is updated only after every row has been stepped.
                if (this.zoomLevel != value)
                {
                    this.ChangeZoomLevel(this.zoomLevel, value, true);
                    this.zoomLevel = value;
                }
            }
        }

        [Browsable(false)]
        public bool NowChangingAll
        {
            // True only while ChangeAllCurrentTime is raising CurrentTimeChangedByUser, so
            // subscribers can tell a header click that moves all rows from a change on a single
            // row.
            get { return this.nowChangingAll; }
        }

        #endregion
        #region -------------------- Appearance --------------------

        [Browsable(false)]
        public ColorSet BackgroundColorSet
        {
            get
            {
                return this.backgroundColorSet;
            }
        }

        [Browsable(false)]
        public ColorSet ContentsColorSet
        {
            get
            {
                return this.contentsColorSet;
            }
        }

        [Browsable(false)]
        public Color ScrollBarBackColor
        {
            get
            {
                return this.verticalScrollBar.BackColor;
            }
            set
            {
                this.verticalScrollBar.BackColor = value;
            }
        }

        [Browsable(false)]
        public ColorSet ScrollBarContentsColorSet
        {
            get
            {
                return this.verticalScrollBar.ContentsColorSet;
            }
        }

        [Browsable(false)]
        public ColorSet CalendarButtonBackgroundColorSet
        {
            get
            {
                return this.calendarButtonBackgroundColorSet;
            }
        }

        [Browsable(false)]
        public ColorSet CalendarButtonContentsColorSet
        {
            get
            {
                return this.calendarButtonContentsColorSet;
            }
        }

        [Browsable(false)]
        public ColorSet ZoomButtonBackgroundColorSet
        {
            get
            {
                return this.zoomButtonBackgroundColorSet;
            }
        }

        [Browsable(false)]
        public ColorSet ZoomButtonContentsColorSet
        {
            get
            {
                return this.zoomButtonContentsColorSet;
            }
        }

        [Browsable(false)]
        public ColorSet TrackBarContentsColorSet
        {
            get
            {
                return this.trackBarContentsColorSet;
            }
        }
        #endregion
        #region -------------------- etc --------------------

        [Browsable(false)]
        protected int StartMinute
        {
            get
            {
                // All rows share one start minute when synchronized, so the first row stands for
                // the whole list; an empty list reports minute 0.
                if (this.itemCollection != null && this.itemCollection.Count > 0)
                {
                    return this.itemCollection[0].TimeLine.StartMinute;
                }
                return 0;
            }
        }

        #endregion

        #endregion properties

        #region method

        public virtual void LoadDefaultStyle()
        {
            Stylist.SetDefaultStyles(this);
        }

        public void UpdateColors()
        {
        }

        public void ArrangeItems()
        {
            // Children of an auto-scrolling panel are placed relative to the scrolled view, so the
            // scroll is reset to 0 while items get absolute positions and restored afterwards.
            if (this.itemCollection != null && this.itemCollection.Count > 0)
            {
                int currentVerticalScrollValue = this.pnlBody.VerticalScroll.Value;
                this.pnlBody.VerticalScroll.Value = 0;
                this.pnlBody.SuspendLayout();
                int index = 0;
                // Item width is the control width minus 2 for a FixedSingle border, minus the
                // custom scrollbar when the body can scroll, minus 1. For example 400 − 0 − 17 − 1
                // = 382.
                int borderWidth = BorderStyle == BorderStyle.FixedSingle ? 2 : 0;
                int verticalScrollWidth = this.pnlBody.VerticalScroll.Visible ? this.verticalScrollBar.Width : 0;
                int itemWidth = this.Width - borderWidth - verticalScrollWidth - 1;
                foreach (TimeLineItem item in this.itemCollection)
                {
                    item.TabIndex = index;
                    item.Width = itemWidth;
                    // Rows step by itemHeight − 1 so neighbours share one border pixel: with
                    // height 22 the tops fall at 0, 21, 42 and so on.
                    item.Location = new Point(0, (index++) * (this.itemHeight - 1));
                }
                this.pnlBody.VerticalScroll.Value = currentVerticalScrollValue;
                if (verticalScrollWidth > 0) this.UpdateVerticalScrollStatus();
                // Raising and lowering the custom scrollbar by one leaves its value unchanged but
                // sends it through the setter twice while the horizontal scrollbar is shown.
                if (this.pnlBody.HorizontalScroll.Visible == true)
                {
                    this.verticalScrollBar.Value += 1;
                    this.verticalScrollBar.Value -= 1;
                }
                this.pnlBody.ResumeLayout(false);
            }
            this.Refresh();
        }

        /// <summary>
        /// Returns a styled, sized item but does not add it to ItemCollection; the caller decides
        /// where it goes. The width here uses the system scrollbar width and has no −1 adjustment,
        /// so ArrangeItems resizes the item once it is laid out.
        /// </summary>
        public TimeLineItem CreateItem(string deviceName)
        {
            TimeLineItem item = new TimeLineItem();

            Stylist.SetStyle<IStylistable>(item, this.backgroundColorSet, this.contentsColorSet);

            int borderWidth = BorderStyle == BorderStyle.FixedSingle ? 2 : 0;
            int verticalScrollWidth = this.VScroll ? SystemInformation.VerticalScrollBarWidth : 0;
            int itemWidth = this.Width - borderWidth - verticalScrollWidth;
            item.Size = new Size(itemWidth, this.itemHeight);
            item.Text = deviceName;
            item.DeviceName = deviceName;
            item.Height = this.itemHeight;
            item.DeviceNameWidth = this.deviceNameWidth;

            return item;
        }

        public void SelectNextItem(bool isNext)
        {
            // Moving one step up or down without wrapping; it does nothing at either end of the
            // list or when no item is selected.
            if (this.itemCollection.Count > 0 && selectedItem != null)
            {
                int selectedIndex = this.itemCollection.IndexOf(this.selectedItem);
                if (isNext == true)
                {
                    if (selectedIndex < this.itemCollection.Count - 1)
                    {
                        this.SelectedItem = this.itemCollection[selectedIndex + 1];
                    }
                }
                else
                {
                    if (selectedIndex < this.itemCollection.Count && selectedIndex > 0)
                    {
                        this.SelectedItem = this.itemCollection[selectedIndex - 1];
                    }
                }
            }
        }

        /// <summary>
        /// Moves the shared view window so the criterion falls at the chosen edge or the centre.
        /// The integer value of the zoom is used as the window length in hours. With a value of 2
        /// and a criterion of 10:00, Center gives 09:00 (540), Left gives 09:59 (599) and Right
        /// gives 08:00 (480).
        /// </summary>
        public void AutoFindStartMinute(DateTime criterion, HorizontalAlignment alignment = HorizontalAlignment.Center)
        {
            if (this.itemCollection.Count > 0)
            {
                int startMinute = -1;
                // At the 24-hour zoom the window already spans the whole day, so startMinute stays
                // at the −1 sentinel and nothing is moved.
                if (this.zoomLevel != TimeZoom.TwentyFourHours)
                {
                    if (alignment == HorizontalAlignment.Center)
                    {
                        DateTime temp = criterion.AddMinutes(((int)this.zoomLevel) * -30);
                        // TimeOfDay wraps past midnight: a 00:30 criterion centred at zoom value 2
                        // gives 23:30, which is minute 1410. Convert.ToInt32 rounds any fractional
                        // minutes to the nearest whole minute.
                        startMinute = Convert.ToInt32(temp.TimeOfDay.TotalMinutes);
                    }
                    else if (alignment == HorizontalAlignment.Left)
                    {
                        DateTime temp = criterion.AddMinutes(-1);
                        startMinute = Convert.ToInt32(temp.TimeOfDay.TotalMinutes);
                    }
                    else if (alignment == HorizontalAlignment.Right)
                    {
                        // The window ends at the criterion, one whole span after its start.
                        DateTime temp = criterion.AddMinutes(((int)this.zoomLevel) * -60);
                        startMinute = Convert.ToInt32(temp.TimeOfDay.TotalMinutes);
                    }
                }

                if (startMinute != -1)
                {
                    foreach (TimeLineItem item in this.itemCollection)
                    {
                        item.TimeLine.StartMinute = startMinute;
                    }
                    this.flowPnlTime.Refresh();
                }
            }
        }

        /// <summary>
        /// item의 타임라인바의 StartMinute가 변경되었을 때 모든 item의 타임라인을 동기화한다.
        /// </summary>
        /// <param name="sender">TimeLine의 StartMinute가 변경된 item</param>
        /// <param name="e"></param>
        public void OnItemStartTimeChanged(object sender, TimeEventArgs e)
        {
            if (this.isSynchronized == true && this.itemCollection != null)
            {
                if (this.itemCollection.Count > 0)
                {
                    foreach (TimeLineItem item in this.itemCollection)
                    {
                        // The start is taken from the event time's minutes since midnight and is
                        // written to every row, including the row that sent the event.
                        item.TimeLine.StartMinute = Convert.ToInt32((e.Time - e.Time.Date).TotalMinutes);
                    }
                    this.flowPnlTime.Refresh();
                }
            }
        }

        /// <summary>
        /// Passes item backup-time changes through unchanged, keeping the original sender.
        /// </summary>
        public void OnItemBackupTimeChanged(object sender, TimeEventArgs e)
        {
            if (this.ItemsBackupTimeChanged != null)
            {
                this.ItemsBackupTimeChanged(sender, e);
            }
        }

        /// <summary>
        /// Turns a TimeLine sender into the TimeLineItem that owns it, so subscribers of
        /// CurrentTimeChangedByUser get the row. Only the first matching row is reported, and a
        /// sender that matches no row raises nothing.
        /// </summary>
        public void OnItemCurrentTimeChangedByUser(object sender, TimeEventArgs e)
        {
            TimeLine timeline = sender as TimeLine;

            if (timeline != null)
            {
                if (this.itemCollection != null && this.itemCollection.Count > 0)
                {
                    foreach (TimeLineItem item in this.itemCollection)
                    {
                        if (item.TimeLine.Equals(timeline) == true)
                        {
                            if (this.CurrentTimeChangedByUser != null)
                            {
                                this.CurrentTimeChangedByUser(item, e);
                            }
                            break;
                        }
                    }
                }
            }
        }

        public void OnItemDoubleClicked(object sender, EventArgs e)
        {
            if (this.ItemDoubleClicked != null)
            {
                this.ItemDoubleClicked(sender, e);
            }
        }

        /// <summary>
        /// A click on a row goes through the SelectedItem setter, which also clears the other rows'
        /// selection and raises the change event.
        /// </summary>
        public void OnItemClicked(object sender, EventArgs e)
        {
            TimeLineItem item = sender as TimeLineItem;

            if (item != null)
            {
                this.SelectedItem = item;
            }
        }

        #endregion method

        #region override method

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The body and row widths depend on the control's size, so every resize lays them out
            // again.
            this.ArrangeControls();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The keyboard filter is installed for the whole application and stays active until
            // Dispose removes it.
            this.messageFilter = new KeyboardMessageFilter(this);
            Application.AddMessageFilter(this.messageFilter);
        }

        #endregion override method

        #region private method

        private void SetDateTimeString(DateTime date)
        {
            // Today's date shows as "Today"; any other date uses the current culture's short date
            // format.
            DateTime temp = date.Date;
            if (temp.Equals(DateTime.Now.Date) == true)
            {
                this.btnCurrentDay.Text = "Today";
            }
            else
            {
                this.btnCurrentDay.Text = date.ToShortDateString();
            }
        }

        private void ArrangeZoomButton(int parentHeight)
        {
            // Centers the 16-pixel zoom buttons vertically: a 50-pixel header gives (50 − 16) / 2
            // = 17 above and below. A header shorter than the button gives a margin of 0 rather
            // than a negative one.
            int verticalMargin = (parentHeight - this.btnZoomIn.Height) / 2;
            verticalMargin = (verticalMargin > 0) ? verticalMargin : 0;
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(1, verticalMargin, 1, verticalMargin);
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(1, verticalMargin, 1, verticalMargin);
        }

        private void ArrangeControls()
        {
            // The body is made wider than the control by the system scrollbar width, so its native
            // vertical scrollbar sits outside the visible area. The custom scrollbar, brought to
            // the front in UpdateVerticalScrollStatus, is what the user sees instead.
            this.pnlBody.Size = new Size(this.Width + SystemInformation.VerticalScrollBarWidth, this.Height - this.headerHeight);
            this.pnlBody.Invalidate();
            this.UpdateVerticalScrollStatus();
            this.ArrangeItems();
        }

        /// <summary>
        /// Copies the body panel's scroll range and step sizes to the custom scrollbar so that
        /// equal values mean equal positions in both scrollbars.
        /// </summary>
        private void UpdateVerticalScrollStatus()
        {
            if (this.pnlBody.VerticalScroll.Visible == true)
            {
                this.verticalScrollBar.Minimum = this.pnlBody.VerticalScroll.Minimum;
                this.verticalScrollBar.Maximum = this.pnlBody.VerticalScroll.Maximum;
                this.verticalScrollBar.SmallChange = this.pnlBody.VerticalScroll.SmallChange;
                this.verticalScrollBar.LargeChange = this.pnlBody.VerticalScroll.LargeChange;
                this.verticalScrollBar.Visible = true;
                this.verticalScrollBar.BringToFront();
            }
            else
            {
                this.verticalScrollBar.Visible = false;
            }
        }

        private void SetItemsDeviceNameWidth(int width)
        {
            if (this.itemCollection.Count > 0)
            {
                foreach (TimeLineItem item in this.itemCollection)
                {
                    item.DeviceNameWidth = width;
                }
            }
        }

        /// <summary>
        /// Finds both levels' positions in the order Enum.GetValues returns them, which is
        /// ascending by value. It then takes one ChangeZoom step per position, inward when the new
        /// level comes earlier. Going from position 4 to position 2, for example, makes two zoom-in
        /// steps.
        /// </summary>
        private void ChangeZoomLevel(TimeZoom previousZoom, TimeZoom newZoom, bool affectTrackBar)
        {
            if (previousZoom != newZoom)
            {
                int presentIndex = 0, newIndex = 0;
                int count = 0;

                foreach (TimeZoom zoom in Enum.GetValues(typeof(TimeZoom)))
                {
                    if (previousZoom == zoom)
                    {
                        presentIndex = count;
                    }
                    if (newZoom == zoom)
                    {
                        newIndex = count;
                    }
                    count++;
                }

                int gap = presentIndex - newIndex;
                if (gap > 0)
                {
                    for (int i = 0; i < gap; i++)
                    {
                        this.ChangeZoom(true, affectTrackBar);
                    }
                }
                else if (gap < 0)
                {
                    for (int i = 0; i < -gap; i++)
                    {
                        this.ChangeZoom(false, affectTrackBar);
                    }
                }
            }
        }

        private void ChangeZoom(bool zoomIn, bool affectTrackBar)
        {
            if (this.itemCollection != null && this.itemCollection.Count > 0)
            {
                // Every row zooms around the same moment: the selected row's current time, or the
                // first row's if nothing is selected. FocusCriterion has to be set before each
                // row's ChangeZoom is called.
                DateTime criterion = this.selectedItem != null ? this.selectedItem.TimeLine.CurrentTime : this.itemCollection[0].TimeLine.CurrentTime;
                foreach (TimeLineItem item in itemCollection)
                {
                    item.TimeLine.FocusCriterion = criterion;
                    item.TimeLine.ChangeZoom(zoomIn);
                }
            }

            if (affectTrackBar == true)
            {
                // The value-changed handler is detached while the track bar moves by one, so the
                // move is not read back as a new zoom request and applied a second time.
                this.trackBarZoom.ValueChanged -= this.OnZoomTrackBarValueChanged;
                if (zoomIn == true)
                {
                    this.trackBarZoom.Value += 1;
                }
                else
                {
                    this.trackBarZoom.Value -= 1;
                }
                this.trackBarZoom.ValueChanged += this.OnZoomTrackBarValueChanged;
            }

            this.flowPnlTime.Invalidate();
        }

        /// <summary>
        /// Turns an x position in the time ruler into a time on currentDate. For example, with a
        /// zoom value of 2, a start minute of 540 and x at half the usable width, the result is 60
        /// + 540 = minute 600, which is 10:00. Positions at or past the right edge give 23:59:59 of
        /// the day, and positions at or left of 0 give midnight.
        /// </summary>
        private DateTime GetDateTime(int currentLocation)
        {
            int verticalScrollWidth = this.verticalScrollBar.Visible ? this.verticalScrollBar.Width : 0;
            // The usable width leaves out 2 pixels and the custom scrollbar when it is shown,
            // matching the width the ruler is drawn with.
            int flowWidth = this.flowPnlTime.Width - 2 - verticalScrollWidth;
            if (flowWidth != 0 && currentLocation < flowWidth && currentLocation > 0)
            {
                float pointerRatio = this.GetPointerRatio(currentLocation);
                return this.currentDate.AddMinutes(((int)this.ZoomLevel) * 60 * pointerRatio + this.StartMinute);
            }
            else if (currentLocation >= flowWidth)
            {
                return this.currentDate.AddDays(1).AddSeconds(-1);
            }
            else if (currentLocation <= 0)
            {
                return this.currentDate;
            }
            return this.currentDate;
        }

        /// <summary>
        /// Limits the result to the range 0 to 1 for positions outside the ruler, and returns 0
        /// when the usable width is 0.
        /// </summary>
        private float GetPointerRatio(float currentLocation)
        {
            int verticalScrollWidth = this.verticalScrollBar.Visible ? this.verticalScrollBar.Width : 0;
            int flowWidth = this.flowPnlTime.Width - 2 - verticalScrollWidth;
            if (flowWidth != 0 && currentLocation < flowWidth && currentLocation > 0f)
            {
                return currentLocation / flowWidth;
            }
            else if (currentLocation >= flowWidth)
            {
                return 1f;
            }
            return 0f;
        }

        private void ChangeAllCurrentTime(DateTime time)
        {
            // The flag stays set for the whole loop so that NowChangingAll is true inside every
            // handler call. CurrentTimeChangedByUser is raised once per row, each time with the
            // same time and that row as sender.
            this.nowChangingAll = true;
            if (this.itemCollection.Count > 0)
            {
                foreach (TimeLineItem item in this.itemCollection)
                {
                    if (this.CurrentTimeChangedByUser != null)
                    {
                        this.CurrentTimeChangedByUser(item, new TimeEventArgs(time));
                    }
                }
            }
            this.nowChangingAll = false;
        }
        #endregion private method

        #region event handler

        private void OnVerticalScrollBarScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // A value outside the body panel's range is ignored rather than written to it.
            if (this.pnlBody.VerticalScroll.Minimum <= this.verticalScrollBar.Value && this.verticalScrollBar.Value <= this.pnlBody.VerticalScroll.Maximum)
            {
                this.pnlBody.VerticalScroll.Value = this.verticalScrollBar.Value;
            }
        }

        private void OnBodyMouseWheel(object sender, MouseEventArgs e)
        {
            this.verticalScrollBar.Value = this.pnlBody.VerticalScroll.Value;
        }

        private void OnHeaderSplitterMoved(object sender, SplitterEventArgs e)
        {
            SplitContainer container = sender as SplitContainer;
            if (container != null)
            {
                if (container.CanFocus == true)
                {
                    if (container.Panel1.Controls.Count > 0)
                    {
                        container.ActiveControl = container.Panel1.Controls[0];
                    }
                }
                this.DeviceNameWidth = container.SplitterDistance;
            }
        }

        private void OnHeaderSplitterMouseUp(object sender, MouseEventArgs e)
        {
            SplitContainer container = sender as SplitContainer;
            if (container != null)
            {
                if (container.Panel1.Controls.Count > 0)
                {
                    container.Panel1.Controls[0].Focus();
                }
            }
        }

        private void OnHeaderSplitterPaint(object sender, PaintEventArgs e)
        {
            SplitContainer container = sender as SplitContainer;
            if (container != null)
            {
                Rectangle splitterRect = container.SplitterRectangle;
                // The splitter bar is painted gray while the mouse is over it, and otherwise in
                // the control's background color, so it blends in.
                using (Brush brush = new SolidBrush(this.isMouseOnSplitter == true ? Color.Gray : this.BackColor))
                {
                    e.Graphics.FillRectangle(brush, splitterRect);
                }
            }
        }

        private void OnHeaderSplitterMouseEnter(object sender, EventArgs e)
        {
            // The hover flag is read by OnHeaderSplitterPaint, and Invalidate makes the splitter
            // repaint with the new color.
            this.isMouseOnSplitter = true;
            SplitContainer container = sender as SplitContainer;
            if (container != null)
            {
                container.Invalidate();
            }
        }

        private void OnHeaderSplitterMouseLeave(object sender, EventArgs e)
        {
            this.isMouseOnSplitter = false;
            SplitContainer container = sender as SplitContainer;
            if (container != null)
            {
                container.Invalidate();
            }
        }

        private void OnChangeDayButtonClick(object sender, EventArgs e)
        {
            MetroButton button = sender as MetroButton;
            if (button != null)
            {
                // The arrow buttons go through the CurrentDate property, so the button text
                // updates and CurrentDateChanged is raised.
                if (button.Equals(this.btnPreviousDay) == true)
                {
                    this.CurrentDate = this.currentDate.AddDays(-1);
                }
                else if (button.Equals(this.btnNextDay) == true)
                {
                    this.CurrentDate = this.currentDate.AddDays(1);
                }
            }
        }

        private void OnCalendarButtonColorSetAllColorChanged(object sender, EventArgs e)
        {
            ColorSet set = sender as ColorSet;
            if (set != null)
            {
                // A set is matched by Equals against the two fields and handed to Stylist.SetStyle
                // with each of the three day buttons' matching color sets.
                if (set.Equals(this.calendarButtonBackgroundColorSet) == true)
                {
                    Stylist.SetStyle(this.btnCurrentDay.BackgroundColorSet, this.calendarButtonBackgroundColorSet);
                    Stylist.SetStyle(this.btnNextDay.BackgroundColorSet, this.calendarButtonBackgroundColorSet);
                    Stylist.SetStyle(this.btnPreviousDay.BackgroundColorSet, this.calendarButtonBackgroundColorSet);
                }
                else if (set.Equals(this.calendarButtonContentsColorSet) == true)
                {
                    Stylist.SetStyle(this.btnCurrentDay.ContentsColorSet, this.calendarButtonContentsColorSet);
                    Stylist.SetStyle(this.btnNextDay.ContentsColorSet, this.calendarButtonContentsColorSet);
                    Stylist.SetStyle(this.btnPreviousDay.ContentsColorSet, this.calendarButtonContentsColorSet);
                }
            }
        }

        private void OnZoomButtonColorSetAllColorChanged(object sender, EventArgs e)
        {
            ColorSet set = sender as ColorSet;
            if (set != null)
            {
                // Handles the zoom buttons in the same way, matching the set against the
                // background and contents fields.
                if (set.Equals(this.zoomButtonBackgroundColorSet) == true)
                {
                    Stylist.SetStyle(this.btnZoomIn.BackgroundColorSet, this.zoomButtonBackgroundColorSet);
                    Stylist.SetStyle(this.btnZoomOut.BackgroundColorSet, this.zoomButtonBackgroundColorSet);
                }
                else if (set.Equals(this.zoomButtonContentsColorSet) == true)
                {
                    Stylist.SetStyle(this.btnZoomIn.ContentsColorSet, this.zoomButtonContentsColorSet);
                    Stylist.SetStyle(this.btnZoomOut.ContentsColorSet, this.zoomButtonContentsColorSet);
                }
            }
        }

        private void OnTrackBarContentsColorSetAllColorChanged(object sender, EventArgs e)
        {
            ColorSet set = sender as ColorSet;
            if (set != null)
            {
                // Only the track bar's contents set is forwarded, because the track bar has no
                // background color set here.
                if (set.Equals(this.trackBarContentsColorSet) == true)
                {
                    Stylist.SetStyle(this.trackBarZoom.ContentsColorSet, this.trackBarContentsColorSet);
                }
            }
        }

        private void OnCurrentDayButtonClick(object sender, EventArgs e)
        {
            using (CalendarForm dlg = new CalendarForm(this.currentDate))
            {
                Form form = this.FindForm();
                // The control's screen position is converted into the form's client coordinates.
                // Adding the form's Left and Top then gives the screen point under the day button
                // where the dialog opens.
                Point mainLocation = form.PointToClient(this.Parent.PointToScreen(this.Location));
                Screen screen = Screen.FromControl(this);
                int dialogY = mainLocation.Y + form.Top + this.btnCurrentDay.Location.Y + this.btnCurrentDay.Height + 1;
                // If the dialog would pass the bottom of the screen's working area, it is moved up
                // above the button by its own height plus the button height plus 2 pixels.
                if (dialogY + dlg.Height > screen.WorkingArea.Height) dialogY -= dlg.Height + this.btnCurrentDay.Height + 2;
                dlg.Location = new Point(mainLocation.X + form.Left + this.btnCurrentDay.Location.X + 20, dialogY);
                dlg.BoldedDates = this.boldedDates;
                dlg.ShowDialog(this);
                // The dialog's selected date is assigned however the dialog closed. If it equals
                // the day already shown, the CurrentDate setter does nothing.
                this.CurrentDate = dlg.SelectedDate;
            }
        }

        private void OnZoomButtonClick(object sender, EventArgs e)
        {
            MetroButton button = sender as MetroButton;
            if (button != null)
            {
                if (button.Equals(this.btnZoomIn) == true)
                {
                    // First() throws InvalidOperationException when no enum value qualifies, so
                    // these guards stop zooming in at OneHour and zooming out at TwentyFourHours.
                    // Zooming in takes the largest value below the current one, and zooming out
                    // the smallest value above it.
                    if (zoomLevel != TimeZoom.OneHour)
                    {
                        TimeZoom zoom = Enum.GetValues(typeof(TimeZoom))
                                            .Cast<TimeZoom>()
                                            .Where(item => item < zoomLevel)
                                            .OrderByDescending(item => item)
                                            .First();
                        this.ZoomLevel = zoom;
                    }
                }
                else if (button.Equals(this.btnZoomOut) == true)
                {
                    if (zoomLevel != TimeZoom.TwentyFourHours)
                    {
                        TimeZoom zoom = Enum.GetValues(typeof(TimeZoom))
                                            .Cast<TimeZoom>()
                                            .Where(item => item > zoomLevel)
                                            .OrderBy(item => item)
                                            .First();
                        this.ZoomLevel = zoom;
                    }
                }
            }
        }

        private void OnTimeFlowPanelPaint(object sender, PaintEventArgs e)
        {
            if (this.flowPnlTime.Width > 0)
            {
                float verticalScrollWidth = this.verticalScrollBar.Visible ? this.verticalScrollBar.Width : 0;
                // With a 2-hour separator the ruler has 24 / 2 = 12 equal segments. Each label
                // shows the start hour plus the segment's fraction of the zoom span in hours. For
                // example, a start minute of 540 with zoom value 2 gives segment 3 the label 9 +
                // (3 / 12) × 2 = 9.5, shown as "09:30".
                float divideCount = 24f / this.separatorTimeSpan;
                float distance = (this.flowPnlTime.Width - 2 - verticalScrollWidth) / divideCount;
                using (Pen pen = new Pen(this.backgroundColorSet.Selected))
                {
                    for (int i = 0; i < divideCount; i++)
                    {
                        float pos = i * distance;
                        float textValue = this.StartMinute / 60f + ((i / divideCount) * (int)this.ZoomLevel);
                        float decimalPoint = textValue - (int)textValue;
                        // Labels at hour 24 or later are skipped, so a window that reaches the end
                        // of the day draws no ticks past midnight.
                        if (textValue < 24)
                        {
                            using (Font labelFont = new Font(this.Font.FontFamily, this.Font.Size - 1f))
                                TextRenderer.DrawText(e.Graphics,
                                       string.Format("{0}:{1}", ((int)textValue).ToString("00"), (decimalPoint * 60f).ToString("00")),
                                           labelFont,
                                               new Rectangle(Convert.ToInt32(Math.Round(pos)), this.headerHeight - 20, Convert.ToInt32(distance), 15),
                                                   this.backgroundColorSet.Selected,
                                                       TextFormatFlags.Default);
                            // Each segment has a tall tick at its start and four short ticks at
                            // fifths of its width, all rising from the baseline drawn 2 pixels
                            // above the header bottom.
                            for (int j = 0; j < 5; j++)
                            {
                                if (j != 0)
                                {
                                    e.Graphics.DrawLine(pen, new PointF(pos + (distance / 5) * (j), this.headerHeight - 5), new PointF(pos + (distance / 5) * (j), this.headerHeight - 2));
                                }
                                else
                                {
                                    e.Graphics.DrawLine(pen, new PointF(pos, this.headerHeight - 8), new PointF(pos, this.headerHeight - 2));
                                }
                            }
                        }
                    }
                    e.Graphics.DrawLine(pen, new Point(0, this.headerHeight - 2), new Point(this.flowPnlTime.Width - 2, this.headerHeight - 2));
                }
                if (this.isMouseOnTimePanel == true)
                {
                    // While hovering, a small downward-pointing marker is drawn at the mouse x,
                    // with the time under the pointer centred above it as HH:mm:ss.
                    DateTime pointerTime = this.GetDateTime(this.mouseLocation.X);
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(45, 45, 45)))
                    {
                        Point[] pointerPoints = new Point[] { 
                            new Point(mouseLocation.X - 4, flowPnlTime.Height - 14),
                            new Point(mouseLocation.X + 4, flowPnlTime.Height - 14),
                            new Point(mouseLocation.X + 4, flowPnlTime.Height - 14 + 9),
                            new Point(mouseLocation.X, this.flowPnlTime.Height),
                            new Point(mouseLocation.X - 4, flowPnlTime.Height - 14 + 9)
                        };
                        using (GraphicsPath gp = new GraphicsPath(pointerPoints,
                                                                    new byte[]{(byte)PathPointType.Start,
                                                                        (byte)PathPointType.Line,
                                                                        (byte)PathPointType.Line,
                                                                        (byte)PathPointType.Line,
                                                                        (byte)PathPointType.Line}))
                        {
                            // Antialiasing is turned on only for the marker, and the previous
                            // smoothing mode is restored so the ruler lines and text are drawn as
                            // before.
                            SmoothingMode mode = e.Graphics.SmoothingMode;
                            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                            e.Graphics.FillPath(brush, gp);
                            e.Graphics.SmoothingMode = mode;
                        }
                    }
                    using (Font labelFont = new Font(this.Font.FontFamily, this.Font.Size - 1f))
                        TextRenderer.DrawText(e.Graphics,
                                               pointerTime.ToString("HH:mm:ss"),
                                                   labelFont,
                                                       new Rectangle(mouseLocation.X - 50, 0, 100, flowPnlTime.Height),
                                                           Color.FromArgb(45, 45, 45),
                                                               TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
        }

        private void OnTimeFlowPanelMouseEnter(object sender, EventArgs e)
        {
            this.flowPnlTime.Invalidate();
            this.isMouseOnTimePanel = true;
        }

        private void OnTimeFlowPanelMouseMove(object sender, MouseEventArgs e)
        {
            if (this.isMouseOnTimePanel == true)
            {
                // Only the x position feeds the marker and its time; y is stored but not read in
                // the paint handler.
                this.mouseLocation.X = e.Location.X;
                this.mouseLocation.Y = e.Location.Y;
                this.flowPnlTime.Invalidate();
            }
        }

        private void OnTimeFlowPanelMouseLeave(object sender, EventArgs e)
        {
            this.isMouseOnTimePanel = false;
            this.flowPnlTime.Invalidate();
        }

        private void OnTimeFlowPanelMouseClick(object sender, MouseEventArgs e)
        {
            // A click on the ruler sets the clicked time on every row through ChangeAllCurrentTime
            // rather than on a single row.
            DateTime time = this.GetDateTime(e.X);
            this.ChangeAllCurrentTime(time);
        }

        /// <summary>
        /// Maps the track-bar position back to a zoom level in reverse order of Enum.GetValues:
        /// position 0 gives the largest value and the highest position gives the smallest. A
        /// position that matches no value leaves TwentyFourHours. The track bar already shows the
        /// new level, so ChangeZoomLevel is told not to move it.
        /// </summary>
        private void OnZoomTrackBarValueChanged(object sender, EventArgs e)
        {
            TimeZoom zoom = TimeZoom.TwentyFourHours;
            int maxValue = Enum.GetNames(typeof(TimeZoom)).Length - 1;
            foreach (TimeZoom tempZoom in Enum.GetValues(typeof(TimeZoom)))
            {
                if (this.trackBarZoom.Value == maxValue)
                {
                    zoom = tempZoom;
                }
                maxValue--;
            }
            this.ChangeZoomLevel(this.zoomLevel, zoom, false);
            this.zoomLevel = zoom;
        }

        #endregion event handler

        #region designer generated code

        protected override void Dispose(bool disposing)
        {
            // The application-wide filter is removed on both dispose paths, so no filter stays
            // registered after this control is gone.
            if (this.messageFilter != null)
            {
                Application.RemoveMessageFilter(this.messageFilter);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the track bar spans 0–4 and starts at 0, the position
        /// OnZoomTrackBarValueChanged maps to the largest zoom value, which lines up with the
        /// field's TwentyFourHours default. The custom scrollbar starts hidden, and its Scroll
        /// event drives the body panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBody = new System.Windows.Forms.Panel();
            this.splitContainerHeader = new System.Windows.Forms.SplitContainer();
            this.btnCurrentDay = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.btnNextDay = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.btnPreviousDay = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.flowPnlTime = new Rensato.Caldavio.Ui.Controls.DoubleBufferedFlowPanel();
            this.btnZoomIn = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.trackBarZoom = new Rensato.Caldavio.Ui.Controls.MetroTrackBar();
            this.btnZoomOut = new Rensato.Caldavio.Ui.Controls.MetroButton();
            this.verticalScrollBar = new Rensato.Caldavio.Ui.Controls.MetroScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerHeader)).BeginInit();
            this.splitContainerHeader.Panel1.SuspendLayout();
            this.splitContainerHeader.Panel2.SuspendLayout();
            this.splitContainerHeader.SuspendLayout();
            this.flowPnlTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBody
            // 
            this.pnlBody.AutoScroll = true;
            this.pnlBody.Location = new System.Drawing.Point(0, 50);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(417, 70);
            this.pnlBody.TabIndex = 2;
            // 
            // splitContainerHeader
            // 
            this.splitContainerHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainerHeader.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerHeader.Location = new System.Drawing.Point(0, 0);
            this.splitContainerHeader.Name = "splitContainerHeader";
            // 
            // splitContainerHeader.Panel1
            // 
            this.splitContainerHeader.Panel1.Controls.Add(this.btnCurrentDay);
            this.splitContainerHeader.Panel1.Controls.Add(this.btnNextDay);
            this.splitContainerHeader.Panel1.Controls.Add(this.btnPreviousDay);
            this.splitContainerHeader.Panel1MinSize = 100;
            // 
            // splitContainerHeader.Panel2
            // 
            this.splitContainerHeader.Panel2.Controls.Add(this.flowPnlTime);
            this.splitContainerHeader.Size = new System.Drawing.Size(400, 50);
            this.splitContainerHeader.SplitterDistance = 100;
            this.splitContainerHeader.SplitterWidth = 2;
            this.splitContainerHeader.TabIndex = 4;
            this.splitContainerHeader.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnHeaderSplitterMoved);
            this.splitContainerHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.OnHeaderSplitterPaint);
            this.splitContainerHeader.MouseEnter += new System.EventHandler(this.OnHeaderSplitterMouseEnter);
            this.splitContainerHeader.MouseLeave += new System.EventHandler(this.OnHeaderSplitterMouseLeave);
            this.splitContainerHeader.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnHeaderSplitterMouseUp);
            // 
            // btnCurrentDay
            // 
            this.btnCurrentDay.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnCurrentDay.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnCurrentDay.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnCurrentDay.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnCurrentDay.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnCurrentDay.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnCurrentDay.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnCurrentDay.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnCurrentDay.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnCurrentDay.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnCurrentDay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCurrentDay.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnCurrentDay.Location = new System.Drawing.Point(20, 0);
            this.btnCurrentDay.Name = "btnCurrentDay";
            this.btnCurrentDay.Size = new System.Drawing.Size(60, 50);
            this.btnCurrentDay.TabIndex = 2;
            this.btnCurrentDay.Text = "Today";
            this.btnCurrentDay.TextAlignment = System.Drawing.ContentAlignment.BottomCenter;
            this.btnCurrentDay.TextPadding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.btnCurrentDay.Click += new System.EventHandler(this.OnCurrentDayButtonClick);
            // 
            // btnNextDay
            // 
            this.btnNextDay.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnNextDay.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnNextDay.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnNextDay.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnNextDay.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnNextDay.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnNextDay.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnNextDay.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnNextDay.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnNextDay.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnNextDay.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnNextDay.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnNextDay.Location = new System.Drawing.Point(80, 0);
            this.btnNextDay.Name = "btnNextDay";
            this.btnNextDay.Size = new System.Drawing.Size(20, 50);
            this.btnNextDay.TabIndex = 1;
            this.btnNextDay.Text = ">";
            this.btnNextDay.TextAlignment = System.Drawing.ContentAlignment.BottomCenter;
            this.btnNextDay.TextPadding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.btnNextDay.Click += new System.EventHandler(this.OnChangeDayButtonClick);
            // 
            // btnPreviousDay
            // 
            this.btnPreviousDay.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnPreviousDay.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnPreviousDay.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnPreviousDay.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnPreviousDay.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnPreviousDay.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnPreviousDay.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnPreviousDay.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnPreviousDay.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnPreviousDay.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnPreviousDay.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnPreviousDay.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.btnPreviousDay.Location = new System.Drawing.Point(0, 0);
            this.btnPreviousDay.Name = "btnPreviousDay";
            this.btnPreviousDay.Size = new System.Drawing.Size(20, 50);
            this.btnPreviousDay.TabIndex = 0;
            this.btnPreviousDay.Text = "<";
            this.btnPreviousDay.TextAlignment = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPreviousDay.TextPadding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.btnPreviousDay.Click += new System.EventHandler(this.OnChangeDayButtonClick);
            // 
            // flowPnlTime
            // 
            this.flowPnlTime.Controls.Add(this.btnZoomIn);
            this.flowPnlTime.Controls.Add(this.trackBarZoom);
            this.flowPnlTime.Controls.Add(this.btnZoomOut);
            this.flowPnlTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowPnlTime.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowPnlTime.Location = new System.Drawing.Point(0, 0);
            this.flowPnlTime.Margin = new System.Windows.Forms.Padding(0);
            this.flowPnlTime.Name = "flowPnlTime";
            this.flowPnlTime.Size = new System.Drawing.Size(298, 50);
            this.flowPnlTime.TabIndex = 0;
            this.flowPnlTime.Paint += new System.Windows.Forms.PaintEventHandler(this.OnTimeFlowPanelPaint);
            this.flowPnlTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnTimeFlowPanelMouseClick);
            this.flowPnlTime.MouseEnter += new System.EventHandler(this.OnTimeFlowPanelMouseEnter);
            this.flowPnlTime.MouseLeave += new System.EventHandler(this.OnTimeFlowPanelMouseLeave);
            this.flowPnlTime.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnTimeFlowPanelMouseMove);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnZoomIn.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnZoomIn.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnZoomIn.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnZoomIn.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnZoomIn.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnZoomIn.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnZoomIn.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnZoomIn.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnZoomIn.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnZoomIn.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnZoomIn.Location = new System.Drawing.Point(273, 5);
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(1, 5, 5, 5);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(20, 16);
            this.btnZoomIn.TabIndex = 0;
            this.btnZoomIn.Text = "+";
            this.btnZoomIn.TextPadding = new System.Windows.Forms.Padding(0, -4, 0, 0);
            this.btnZoomIn.Click += new System.EventHandler(this.OnZoomButtonClick);
            // 
            // trackBarZoom
            // 
            this.trackBarZoom.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.trackBarZoom.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.trackBarZoom.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.trackBarZoom.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.trackBarZoom.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.trackBarZoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.trackBarZoom.LargeChange = 1;
            this.trackBarZoom.Location = new System.Drawing.Point(194, 3);
            this.trackBarZoom.Maximum = 4;
            this.trackBarZoom.Name = "trackBarZoom";
            this.trackBarZoom.Size = new System.Drawing.Size(75, 20);
            this.trackBarZoom.TabIndex = 2;
            this.trackBarZoom.TrackColor = System.Drawing.Color.White;
            this.trackBarZoom.Value = 0;
            this.trackBarZoom.ValueChanged += new System.EventHandler(this.OnZoomTrackBarValueChanged);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.BackgroundColorSet.Disabled = System.Drawing.SystemColors.Control;
            this.btnZoomOut.BackgroundColorSet.HotTracked = System.Drawing.SystemColors.Control;
            this.btnZoomOut.BackgroundColorSet.Normal = System.Drawing.SystemColors.Control;
            this.btnZoomOut.BackgroundColorSet.Pressed = System.Drawing.SystemColors.Control;
            this.btnZoomOut.BackgroundColorSet.Selected = System.Drawing.SystemColors.Control;
            this.btnZoomOut.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.btnZoomOut.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.btnZoomOut.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.btnZoomOut.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.btnZoomOut.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.btnZoomOut.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnZoomOut.Location = new System.Drawing.Point(170, 5);
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(1, 5, 1, 5);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(20, 16);
            this.btnZoomOut.TabIndex = 1;
            this.btnZoomOut.Text = "-";
            this.btnZoomOut.TextPadding = new System.Windows.Forms.Padding(0, -4, 0, 0);
            this.btnZoomOut.Click += new System.EventHandler(this.OnZoomButtonClick);
            // 
            // verticalScrollBar
            // 
            this.verticalScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.verticalScrollBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(236)))));
            this.verticalScrollBar.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.verticalScrollBar.Location = new System.Drawing.Point(383, 30);
            this.verticalScrollBar.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.verticalScrollBar.Name = "verticalScrollBar";
            this.verticalScrollBar.ScrollbarSize = 17;
            this.verticalScrollBar.Size = new System.Drawing.Size(17, 90);
            this.verticalScrollBar.TabIndex = 3;
            this.verticalScrollBar.Visible = false;
            this.verticalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnVerticalScrollBarScroll);
            // 
            // TimeLineList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.splitContainerHeader);
            this.Controls.Add(this.verticalScrollBar);
            this.Controls.Add(this.pnlBody);
            this.MinimumSize = new System.Drawing.Size(300, 120);
            this.Name = "TimeLineList";
            this.Size = new System.Drawing.Size(400, 120);
            this.splitContainerHeader.Panel1.ResumeLayout(false);
            this.splitContainerHeader.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerHeader)).EndInit();
            this.splitContainerHeader.ResumeLayout(false);
            this.flowPnlTime.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion designer generated code

        #region field

        /// <summary>
        /// Hours per ruler label; 24 divided by this gives the number of ruler segments drawn.
        /// </summary>
        private readonly int separatorTimeSpan = 2;
        /// <summary>
        /// Row height in pixels; rows are stacked one pixel closer than this so their borders
        /// overlap.
        /// </summary>
        private int itemHeight = 22;
        private int headerHeight = 50;
        private int deviceNameWidth = 100;
        /// <summary>
        /// Controls whether OnItemStartTimeChanged spreads one row's start minute to all rows; it
        /// starts out true.
        /// </summary>
        private bool isSynchronized = true;
        private Point mouseLocation = new Point();
        /// <summary>
        /// Default zoom, which matches the track bar's starting position of 0.
        /// </summary>
        private TimeZoom zoomLevel = TimeZoom.TwentyFourHours;

        private readonly ColorSet backgroundColorSet;
        private readonly ColorSet contentsColorSet;
        private readonly ColorSet calendarButtonBackgroundColorSet;
        private readonly ColorSet calendarButtonContentsColorSet;
        private readonly ColorSet zoomButtonBackgroundColorSet;
        private readonly ColorSet zoomButtonContentsColorSet;
        private readonly ColorSet trackBarContentsColorSet;

        private TimeLineItemCollection itemCollection;
        private TimeLineItem selectedItem;

        private bool isMouseOnSplitter;
        private DateTime currentDate;
        private bool backupMode;
        private bool nowBackup;

        private bool isMouseOnTimePanel;

        private bool nowChangingAll;

        /// <summary>
        /// Created in OnCreateControl and removed in Dispose; it is null until the control's handle
        /// has been created.
        /// </summary>
        private KeyboardMessageFilter messageFilter;
        private DateTime[] boldedDates;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBody;
        private MetroScrollBar verticalScrollBar;
        private System.Windows.Forms.SplitContainer splitContainerHeader;
        private DoubleBufferedFlowPanel flowPnlTime;
        private MetroButton btnCurrentDay;
        private MetroButton btnNextDay;
        private MetroButton btnPreviousDay;
        private MetroButton btnZoomIn;
        private MetroButton btnZoomOut;
        private MetroTrackBar trackBarZoom;

        #endregion field
    }
}
