using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// 타임라인 컨트를 표시합니다.
    /// </summary>
    public class TimeLine : Control
    {
        /// <summary>
        /// WM_SETREDRAW 메시지 값
        /// </summary>
        private const int WmSetRedraw = 0x000B;
        /// <summary>
        /// 마우스 포인터가 타임라인 컨트롤 위에 위치했을 때 표시할 커서
        /// </summary>
        private readonly Cursor overCursor;
        /// <summary>
        /// 타임라인 컨트롤에 등록된 기간 항목 목록
        /// </summary>
        private TimeItemCollection timeItemList;
        /// <summary>
        /// 타임라인 컨트롤 줌 레벨 초기값
        /// </summary>
        private TimeZoom zoomLevel = TimeZoom.TwentyFourHours;
        /// <summary>
        /// <formula><c>zoomLevel</c></formula>를 1/n 구분자로 나눈 구간을 구분하는 선을 그리기 위한 n 구분자 값
        /// </summary>
        private readonly int separatorTimeSpan = 2;
        /// <summary>
        /// 타임라인 컨트롤 시간 구간 구분선 표시 색 기본값
        /// </summary>
        private Color separatorColor = Color.FromArgb(60, 60, 60);
        /// <summary>
        /// 타임라인 컨트롤 현재 시간 포인터 표시 색 기본값
        /// </summary>
        private Color barColor = Color.Black;
        private bool isSelected;
        /// <summary>
        /// 타임라인에 표시된 시간의 시작 분 값
        /// </summary>
        private int startMinute;
        /// <summary>
        /// 직전에 표시된 시간의 시작 분 값
        /// </summary>
        private int previousStartMinute;
        private readonly int backupAreaHeight = 7;
        private DateTime currentTime;
        private DateTime previousTime;
        /// <summary>
        /// <para>백업 시작 시각</para>
        /// <para>UI 내 값에 의한 프로퍼티 설정. 즉 백업 영역 드래그에 의한 백업 시작 시간 지정시 사용</para>
        /// </summary>
        private DateTime backupStartTime;
        /// <summary>
        /// <para>백업 완료 시각</para>
        /// <para>UI 내 값에 의한 프로퍼티 설정. 즉 백업 영역 드래그에 의한 백업 완료 시간 지정시 사용</para>
        /// </summary>
        private DateTime backupEndTime;
        /// <summary>
        /// 백업 영역 지정시 드래그 과정에서 지정되는 시작 시각 임시 저장
        /// </summary>
        private DateTime temporaryBackupStartTime;
        /// <summary>
        /// 백업 영역 지정시 드래그 과정에서 지정되는 완료 시각 임시 저장
        /// </summary>
        private DateTime temporaryBackupEndTime;
        private bool isClicked;
        private readonly Timer moveTimer = new Timer();
        private bool moveNext;
        /// <summary>
        /// 백업 메뉴 지정 여부. <c>true</c>인 경우 타임라인 내 백업 영역 선택 가능
        /// </summary>
        private bool backupMode;
        /// <summary>
        /// 백업 중 여부
        /// </summary>
        private bool nowBackup;
        /// <summary>
        /// 시작/완료 시각 지정을 위한 포인터 핸들 이동중 여부
        /// </summary>
        private bool nowDragging;
        private bool isStartHandle;
        private int progressValue;
        /// <summary>
        /// 백업 영역 지정 구간에 아무 항목이 없을 경우 백업 영역 취소 여부
        /// </summary>
        private readonly bool autoBackupAreaCancellation = true;
        private string backupMessage = string.Empty;
        /// <summary>
        /// 백업 영역을 등록된 항목의 범위로 자동 보정할지 여부
        /// </summary>
        private bool autoRevision;
        /// <summary>
        /// 마우스 휠을 이용하여 현재 줌 레벨을 변경할 수 있도록 허용할지 여부
        /// </summary>
        private bool canChangeZoomByMouseWheel;
        /// <summary>
        /// 이전 구간 이동 화살표 표시 여부
        /// </summary>
        private bool showMovePreviousArrow;
        /// <summary>
        /// 다음 구간 이동 화살표 표시 여부
        /// </summary>
        private bool showMoveNextArrow;
        private bool showTimeSeparator = true;
        /// <summary>
        /// 재생 상태
        /// </summary>
        private bool isPlaying;
        /// <summary>
        /// 줌 레벨 변경시 현재 시간을 중심으로 표시할지 여부
        /// </summary>
        private bool focusBaseOnCurrentTime;
        /// <summary>
        /// <c>focusBaseOnCurrentTime</c>가  <c>false</c>일 경우 중심점으로 표시할 시간
        /// </summary>
        private DateTime focusCriterion;

        public TimeLine()
        {
            this.currentTime = new DateTime(1970, 1, 1);
            this.focusCriterion = new DateTime(1970, 1, 1);
            this.timeItemList = new TimeItemCollection(this);
            this.zoomLevel = TimeZoom.TwentyFourHours;
            this.overCursor = Cursors.Hand;
            this.moveTimer.Interval = 50;
            this.moveTimer.Tick += new EventHandler(OnMoveTimerTick);
        }
        
        /// <summary>
        /// <para>사용자에 의해 현재 시간이 변경됨</para>
        /// </summary>
        public event TimeEventHandler CurrentTimeChangedByUser;
        public event TimeEventHandler CurrentTimeChanged;
        /// <summary>
        /// 사용자가 현재 시간을 변경하는 중에 발생
        /// </summary>
        public event TimeEventHandler CurrentTimeChanging;
        /// <summary>
        /// 타임라인 컨트롤에 표시되는 시간의 시작 구간이 변경됨
        /// </summary>
        public event TimeEventHandler StartTimeChanged;
        public event TimeEventHandler BackupTimeChanged;
        /// <summary>
        /// <para>타임라인에 표시되는 시간 범위.</para>
        /// <para>예시) <c>ZoomLevel == TimeZoom.TwentyFourHours</c> 일 경우 00:00:00~23:59:59 범위 표시</para>
        /// </summary>
        [Browsable(true)]
        [DefaultValue(TimeZoom.TwentyFourHours)]
        [Category("Additional Appearance")]
        public TimeZoom ZoomLevel
        {
            get
            {
                return zoomLevel;
            }
            set
            {
                zoomLevel = value;
                // Changing zoom also moves the view so the reference time sits in the middle. The
                // StartMinute setter then clamps and rounds that start.
                if (focusBaseOnCurrentTime)
                {
                    StartMinute = AutoFindStartMinute(value, currentTime, HorizontalAlignment.Center);
                }
                else
                {
                    StartMinute = AutoFindStartMinute(value, focusCriterion, HorizontalAlignment.Center);
                }
                this.Refresh();
            }
        }
        [Browsable(false)]
        public bool FocusBaseOnCurrentTime
        {
            get
            {
                return focusBaseOnCurrentTime;
            }
            set
            {
                focusBaseOnCurrentTime = value;
            }
        }
        [Browsable(false)]
        public DateTime FocusCriterion
        {
            get
            {
                return focusCriterion;
            }
            set
            {
                focusCriterion = value;
            }
        }
        /// <summary>
        /// 타임라인 컨트롤에 표시된 현재 시각
        /// </summary>
        [Browsable(false)]
        public DateTime CurrentTime
        {
            get
            {
                return this.currentTime;
            }
            set
            {
                // 값이 변경되면..
                if (this.currentTime != value)
                {
                    // The field also fixes the day used by TodayStart, TodayEnd and GetRatio.
                    // Moving to another date moves the whole day shown.
                    this.currentTime = value;

                    if (!this.IsHandleCreated)
                    {
                        if (!this.isClicked)
                        {
                            // 화면 새로고침
                            Refresh();
                        }
                    }
                    else
                    {
                        // Once a handle exists, the repaint is posted to the UI thread, so this
                        // setter can be called from a worker thread. The CurrentTimeChanged event
                        // below still runs on the caller's thread, before the repaint.
                        BeginInvoke((Action)(() =>
                        {
                            // No repaint while the user holds the mouse. The pointer then follows
                            // the mouse and is not pulled back by values pushed in from outside.
                            if (!this.isClicked)
                            {
                                // 화면 새로고침
                                Refresh();
                            }
                        }));
                    }

                    // 등록된 이벤트 핸들러가 있다면 호출
                    if (CurrentTimeChanged != null)
                    {
                        CurrentTimeChanged(this, new TimeEventArgs(this.currentTime));
                    }
                }
            }
        }
        /// <summary>
        /// 타임라인 컨트롤에 표시될 기간 항목 목록
        /// </summary>
        [Browsable(false)]
        public TimeItemCollection TimeItemList
        {
            get
            {
                return this.timeItemList;
            }
            set
            {
                // 값이 null이 아니고 항목이 있는 경우
                if (value != null && value.Count > 0)
                {
                    // 기존 목록 삭제
                    this.timeItemList.Clear();

                    // 새로 추가된 아이템으로 타임라인 바 표시
                    foreach (TimeItem timeItem in value)
                    {
                        this.timeItemList.Add(timeItem);
                    }

                    // 화면 새로고침
                    Refresh();
                }
            }
        }
        /// <summary>
        /// 타임라인 컨트롤에 표시된 시간의 시작 분
        /// </summary>
        /// <example>
        /// <code>
        /// this.timeLine1.StartMinute = 0;
        /// </code>
        /// </example>
        [Browsable(false)]
        [DefaultValue(0)]
        public int StartMinute
        {
            get
            {
                return this.startMinute;
            }
            set
            {
                // 시작분이 음수인 경우 0으로 설정
                if (value < 0)
                {
                    this.startMinute = 0;
                    Invalidate();
                    return;
                }
                // The upper limit keeps the view inside one day. Example: a zoom value of 6 allows
                // at most (24-6)*60 = 1080, that is a view of 18:00 to 24:00.
                if (value > (24 - ((int)this.zoomLevel)) * 60)
                {
                    value = (24 - ((int)this.zoomLevel)) * 60;
                }
                // The start is rounded down to a multiple of Increment, so scrolling steps land on
                // a fixed grid. Example: Increment 5 and value 1083 give 1080. A negative value
                // returns above, before this rounding.
                if (this.Increment != 0)
                {
                    value = value - value % this.Increment;
                }
                this.startMinute = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 타임라인 컨트롤에 표시된 시간의 시작 구간
        /// <para>예시) 00:00:00~23:59:59인 경우 00:00:00이 시작 구간임</para>
        /// </summary>
        [Browsable(false)]
        public DateTime CurrentViewStartTime
        {
            get
            {
                // The view start is always on the day of currentTime.
                return this.TodayStart.AddMinutes(this.startMinute);
            }
        }
        /// <summary>
        /// 타임라인 컨트롤에 표시된 시간의 끝 구간
        /// <para>예시) 00:00:00~23:59:59인 경우 23:59:59이 끝 구간임</para>
        /// </summary>
        [Browsable(false)]
        public DateTime CurrentViewEndTime
        {
            get
            {
                if (this.zoomLevel != TimeZoom.TwentyFourHours)
                {
                    // The view end is one second before the next span starts. Example: start 09:00
                    // with a span of 6 gives 14:59:59.
                    return TodayStart.AddMinutes(this.startMinute).AddMinutes((int)this.zoomLevel * 60).AddSeconds(-1);
                }
                else
                {
                    return TodayEnd;
                }
            }
        }
        /// <summary>
        /// 재생 상태. <c>true</c>이면 현재 시각 옆에 재생 기호가 표시됨
        /// </summary>
        [Browsable(false)]
        public bool IsPlaying
        {
            get
            {
                return this.isPlaying;
            }
            set
            {
                if (this.isPlaying != value)
                {
                    this.isPlaying = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 타임라인 컨트롤 선택 여부. 선택된 경우 밝은 색으로 표시됨
        /// </summary>
        [Browsable(false)]
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 타임라인 컨트롤을 백업 모드로 설정시 타임라인에 백업 구간을 표시함. 백업 모드가 아닌 경우 타임라인 컨트롤에 백업 구간을 표시하지 않음
        /// </summary>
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
                    if (value)
                    {
                        // Entering backup mode always starts from an empty range at midnight and
                        // clears any progress.
                        ResetBackup();
                    }
                    else
                    {
                        // The field is set directly, so leaving backup mode moves the pointer to
                        // the view start without raising CurrentTimeChanged.
                        this.currentTime = this.CurrentViewStartTime;
                        this.nowBackup = false;
                    }
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 지정된 백업 구간을 백업중인지 여부
        /// </summary>
        [Browsable(false)]
        public bool NowBackup
        {
            get
            {
                return this.nowBackup;
            }
            set
            {
                // Outside backup mode the flag is forced to false. The message is cleared on every
                // set, so an old message never shows on a new run.
                if (this.backupMode)
                {
                    this.nowBackup = value;
                }
                else
                {
                    this.nowBackup = false;
                }
                this.backupMessage = string.Empty;
                Invalidate();
            }
        }
        /// <summary>
        /// 백업 진행율
        /// </summary>
        [Browsable(false)]
        public int ProgressValue
        {
            get
            {
                return this.progressValue;
            }
            set
            {
                // Progress is ignored unless a backup is running. Values are clamped to 0..100
                // because OnPaint draws the bar as a percentage of the area.
                if (this.backupMode && this.nowBackup)
                {
                    int val = value;
                    // 0 이하인 경우 0 대입
                    if (value < 0)
                    {
                        val = 0;
                    }
                    // 100 이상인 경우 100 대입
                    else if (value > 100)
                    {
                        val = 100;
                    }

                    progressValue = val;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 백업 진행률 0% 또는 100%일 때 표시할 메시지
        /// </summary>
        [Browsable(false)]
        public string BackupMessage
        {
            get
            {
                return this.backupMessage;
            }
            set
            {
                this.backupMessage = value;
                // A message only shows during a backup, so a repaint is needed only then.
                if (this.nowBackup)
                {
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 현재 시각 포인터의 위치를 타임라인 폭의 비율로 반환
        /// </summary>
        [Browsable(false)]
        public float CurrentBarLocation
        {
            get
            {
                return this.GetRatio(this.currentTime);
            }
        }
        /// <summary>
        /// 사용자가 마우스로 현재 시각을 변경하는 중인지 여부
        /// </summary>
        [Browsable(false)]
        public bool NowChanging
        {
            get
            {
                return this.isClicked;
            }
        }
        /// <summary>
        /// 표시 구간 이동 단위(분)
        /// </summary>
        [Browsable(false)]
        public int Increment
        {
            get
            {
                if (this.zoomLevel != TimeZoom.TwentyFourHours)
                {
                    if ((int)this.zoomLevel < 5)
                    {
                        return (int)this.zoomLevel;
                    }
                    // Spans under 5 hours step by their own hour count. Longer spans step by the
                    // largest multiple of 5 at or below the count. Example: a value of 3 steps by
                    // 3 and a value of 12 steps by 10. The step is counted in minutes, because
                    // StartMinute holds minutes.
                    return (int)(Math.Floor((int)this.zoomLevel / 5d) * 5d);
                }
                // At the 24-hour level the view cannot scroll, so there is no step. Zero also
                // turns off the rounding in the StartMinute setter.
                return 0;
            }
        }
        /// <summary>
        /// 백업 시작 시각
        /// </summary>
        [Browsable(false)]
        public DateTime BackupStartTime
        {
            get
            {
                return backupStartTime;
            }
            set
            {
                // 백업 범위 수정 상태인 경우
                if (autoRevision)
                {
                    // 등록된 기간 항목이 있는 경우
                    if (timeItemList.Count > 0)
                    {
                        // The search starts at the end of the day, so any item start is earlier
                        // than it.
                        DateTime tmpStartTime = TodayEnd;
                        foreach (TimeItem item in timeItemList)
                        {
                            // Only the time of day is compared, so the date of the item is
                            // ignored.
                            if (item.StartTime.TimeOfDay.CompareTo(tmpStartTime.TimeOfDay) < 0)
                            {
                                tmpStartTime = item.StartTime;
                            }
                        }

                        if (value.TimeOfDay.CompareTo(tmpStartTime.TimeOfDay) < 0)
                        {
                            // The earliest item start is rebuilt on the current day, so items
                            // stored on other dates still clamp by their time of day.
                            backupStartTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, tmpStartTime.Hour, tmpStartTime.Minute, tmpStartTime.Second);
                        }
                        else
                        {
                            backupStartTime = value;
                        }
                    }
                    // 등록된 기간 항목이 없는 경우
                    else
                    {
                        backupStartTime = value;
                        // Without auto revision and without items, the range is checked right
                        // away. An empty range collapses both ends to midnight.
                        if (this.autoBackupAreaCancellation == true)
                        {
                            if (!this.IsBackupAreaContainsItems)
                            {
                                // 백업 시작, 완료 지점에 항목이 없으면 백업 시작은 0시0분0초, 백업 완료는 시작시간과 동일하게 할당
                                backupStartTime = backupEndTime = TodayStart;
                            }
                        }
                    }
                }
                else    // 그렇지 않은 경우
                {
                    backupStartTime = value;
                    if (this.autoBackupAreaCancellation == true)
                    {
                        if (!this.IsBackupAreaContainsItems)
                        {
                            //백업 시작, 완료 지점에 항목이 없으면 백업 강제 중지
                            backupStartTime = backupEndTime = TodayStart;
                        }
                    }
                }

                Invalidate();
            }
        }
        /// <summary>
        /// 백업 완료 시각
        /// </summary>
        [Browsable(false)]
        public DateTime BackupEndTime
        {
            get
            {
                return backupEndTime;
            }
            set
            {
                if (autoRevision)
                {
                    if (timeItemList.Count > 0)
                    {
                        // The search starts at midnight, so any item end is later than it.
                        DateTime tmpEndTime = TodayStart;
                        foreach (TimeItem item in timeItemList)
                        {
                            if (item.EndTime.TimeOfDay.CompareTo(tmpEndTime.TimeOfDay) > 0)
                            {
                                tmpEndTime = item.EndTime;
                            }
                        }

                        if (value.TimeOfDay.CompareTo(tmpEndTime.TimeOfDay) > 0)
                        {
                            // As with the start, the latest item end is rebuilt on the current
                            // day. A later value is pulled back to it.
                            backupEndTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, tmpEndTime.Hour, tmpEndTime.Minute, tmpEndTime.Second);
                        }
                        else
                        {
                            backupEndTime = value;
                        }
                    }
                    else
                    {
                        backupEndTime = value;
                        if (this.autoBackupAreaCancellation == true)
                        {
                            if (this.IsBackupAreaContainsItems == false)
                            {
                                // 백업 시작, 완료 지점에 항목이 없으면 백업 시작은 0시0분0초, 백업 완료는 시작시간과 동일하게 할당
                                backupStartTime = backupEndTime = TodayStart;
                            }
                        }
                    }
                }
                else
                {
                    backupEndTime = value;
                    if (this.autoBackupAreaCancellation == true)
                    {
                        if (this.IsBackupAreaContainsItems == false)
                        {
                            //백업 시작, 완료 지점에 항목이 없으면 백업 강제 중지
                            backupStartTime = backupEndTime = TodayStart;
                        }
                    }
                }

                Invalidate();
            }
        }
        /// <summary>
        /// 백업 총 대상 시간(단위: 초)
        /// <para>예시) 백업 시작 시각 10:10:10, 백업 완료 시각 20:20:20인 경우 36610을 반환함</para>
        /// <para>시작과 완료가 역전된 경우에도 양수로 반환함</para>
        /// </summary>
        [Browsable(false)]
        public double BackupSeconds
        {
            get
            {
                var duration = this.backupEndTime - this.backupStartTime;

                // The absolute value is taken, so a reversed range gives the same length. Example:
                // 20:20:20 to 10:10:10 is still 36610.
                return duration.TotalSeconds > 0 ? duration.TotalSeconds : duration.TotalSeconds * -1;
            }
        }
        /// <summary>
        /// <para>백업 구간에 등록된 항목이 있는지 여부</para>
        /// </summary>
        [Browsable(false)]
        public bool IsBackupAreaContainsItems
        {
            get
            {
                // An empty list always gives false.
                if (this.timeItemList.Count > 0)
                {
                    foreach (TimeItem item in this.timeItemList)
                    {
                        // 항목이 백업 시작시간(기간 시작) 이후면
                        if (item.StartTime.TimeOfDay.CompareTo(this.backupStartTime.TimeOfDay) >= 0)
                        {
                            // 항목이 백업 끝시간(기간 종료) 이전이면
                            if (item.StartTime.TimeOfDay.CompareTo(this.backupEndTime.TimeOfDay) <= 0)
                            {
                                return true;
                            }
                        }
                        // 항목이 백업 시작시간(기간 시작) 이후면
                        if (item.EndTime.TimeOfDay.CompareTo(this.backupStartTime.TimeOfDay) >= 0)
                        {
                            // 항목이 백업 끝시간(기간 종료) 이전이면
                            if (item.EndTime.TimeOfDay.CompareTo(this.backupEndTime.TimeOfDay) <= 0)
                            {
                                return true;
                            }
                        }

                        // 기간 항목의 종료 시간이 백업 설정 종료 시간 이후이고
                        if (item.EndTime.TimeOfDay.CompareTo(this.backupEndTime.TimeOfDay) >= 0)
                        {
                            // 기간 항목의 시작 시간이 백업 설정 시작 시간 이전이면
                            if (item.StartTime.TimeOfDay.CompareTo(this.backupStartTime.TimeOfDay) <= 0)
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
        }
        /// <summary>
        /// 현재 시각 기준 오늘의 시작 시각
        /// </summary>
        [Browsable(false)]
        protected DateTime TodayStart
        {
            get
            {
                return new DateTime(this.currentTime.Year, this.currentTime.Month, this.currentTime.Day);
            }
        }
        /// <summary>
        /// 현재 시각 기준 오늘의 끝 시각
        /// </summary>
        [Browsable(false)]
        protected DateTime TodayEnd
        {
            get
            {
                return new DateTime(this.currentTime.Year, this.currentTime.Month, this.currentTime.Day, 23, 59, 59);
            }
        }
        /// <summary>
        /// 백업 영역
        /// </summary>
        [Browsable(false)]
        protected RectangleF BackupArea
        {
            get
            {
                // The internal times are used, so the area follows a drag in progress.
                var duration = this.InternalBackupEndTime - this.InternalBackupStartTime;

                var startLocation = this.GetRatio(this.InternalBackupStartTime) * this.Width;
                var endLocation = this.GetRatio(this.InternalBackupEndTime) * this.Width;

                // 백업 완료 시각이 백업 시작 시각보다 이후이면...
                if (duration.TotalSeconds > 0)
                {
                    // A reversed range is drawn from the end position, so the rectangle width is
                    // never negative.
                    return new RectangleF(startLocation, 0, endLocation - startLocation, backupAreaHeight);
                }
                // 백업 완료 시각이 백업 시작 시각보다 이후이지 않으면...
                else
                {
                    return new RectangleF(endLocation, 0, startLocation - endLocation, backupAreaHeight);
                }
            }
        }
        /// <summary>
        /// 시작 지점 지시 표시 = 드래그 영역 시작
        /// </summary>
        [Browsable(false)]
        protected PointF[] DragStartIndicatorArea
        {
            get
            {
                // 백업 시작 시각의 위치를 타임라인 폭 비율에 컨트롤 폭을 곱해 구함
                var startLocation = this.GetRatio(this.InternalBackupStartTime) * this.Width;

                // The handle is a pentagon with its point at the top on the time position. It is 8
                // px wide and 14 px tall, and mouse down uses the same shape for hit testing.
                var points = new[] { new PointF(startLocation, 0f),
                                             new PointF(startLocation + 4, 5),
                                             new PointF(startLocation + 4, 14),
                                             new PointF(startLocation - 4, 14),
                                             new PointF(startLocation - 4, 5)
                                            };
                
                return points;
            }
        }
        /// <summary>
        /// 완료 지점 지시 표시 = 드래그 영역 종료
        /// </summary>
        [Browsable(false)]
        protected PointF[] DragEndIndicatorArea
        {
            get
            {
                // 백업 완료 시각의 위치를 타임라인 폭 비율에 컨트롤 폭을 곱해 구함
                var endLocation = this.GetRatio(this.InternalBackupEndTime) * this.Width;

                var points = new[] { new PointF(endLocation, 0f),
                                             new PointF(endLocation + 4, 5),
                                             new PointF(endLocation + 4, 14),
                                             new PointF(endLocation - 4, 14),
                                             new PointF(endLocation - 4, 5),
                                            };

                return points;
            }
        }
        /// <summary>
        /// WS_EX_COMPOSITED 스타일을 적용한 컨트롤 생성 매개변수
        /// </summary>
        [Browsable(false)]
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams baseParams = base.CreateParams;
                // WS_EX_COMPOSITED makes Windows paint the window and its children bottom to top
                // with double buffering, which cuts flicker during drags.
                baseParams.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return baseParams;
            }
        }
        /// <summary>
        /// 현재 줌 레벨에서 표시되는 기간(단위: 초)
        /// </summary>
        [Browsable(false)]
        protected float CurrentDuration
        {
            get
            {
                // The zoom value is taken as a number of hours. Example: 6 gives 21600 seconds.
                return ((int)this.zoomLevel) * 60 * 60;
            }
        }

        /// <summary>
        /// 왼쪽 이동 영역
        /// </summary>
        [Browsable(false)]
        protected Rectangle MoveLeftArea
        {
            get
            {
                // This 20 px strip only controls when the arrow shows. Clicks are tested against
                // the smaller arrow triangle.
                return new Rectangle(0, 0, 20, this.Height);
            }
        }
        /// <summary>
        /// 오른쪽 이동 영역
        /// </summary>
        [Browsable(false)]
        protected Rectangle MoveRightArea
        {
            get
            {
                return new Rectangle(this.Width - 20, 0, 20, this.Height);
            }
        }
        /// <summary>
        /// 좌측 화살표
        /// </summary>
        [Browsable(false)]
        protected Point[] LeftArrowPoints
        {
            get
            {
                int leftLocation = 3;
                int topLocation = 3;
                var points = new[]{
                                new Point(leftLocation + 7, topLocation)
                               ,new Point(leftLocation + 7, topLocation + 14)
                               ,new Point(leftLocation, topLocation + 7)
                              };

                return points;
            }
        }
        /// <summary>
        /// 우측 화살표
        /// </summary>
        [Browsable(false)]
        protected Point[] RightArrowPoints
        {
            get
            {
                int leftLocation = Width - 10;
                int topLocation = 3;
                var points = new[]{
                                new Point(leftLocation, topLocation)
                               ,new Point(leftLocation + 7, topLocation + 7)
                               ,new Point(leftLocation, topLocation + 14)
                              };

                return points;
            }
        }
        /// <summary>
        /// 드래그 중이면 임시 백업 시작 시각, 아니면 백업 시작 시각
        /// </summary>
        [Browsable(false)]
        protected DateTime InternalBackupStartTime
        {
            get
            {
                if (!this.nowDragging)
                {
                    return this.backupStartTime;
                }
                return this.temporaryBackupStartTime;
            }
        }
        /// <summary>
        /// 드래그 중이면 임시 백업 완료 시각, 아니면 백업 완료 시각
        /// </summary>
        [Browsable(false)]
        protected DateTime InternalBackupEndTime
        {
            get
            {
                if (!this.nowDragging)
                {
                    return this.backupEndTime;
                }
                return this.temporaryBackupEndTime;
            }
        }
        /// <summary>
        /// 항목, 구분선, 현재 시각 포인터, 백업 영역, 이동 화살표를 그림
        /// </summary>
        /// <param name="e">...</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // 타임라인 컨트롤에 등록된 항목이 한 개 이상이면...
            if (this.timeItemList != null && this.timeItemList.Count > 0)
            {
                foreach (TimeItem item in this.timeItemList)
                {
                    // 항목의 기간이 0보다 큰 경우
                    if (item.Duration > 0)
                    {
                        // 현재 표시되는 기간으로 항목 기간 값 나누기
                        float durationRatio = item.Duration / this.CurrentDuration;
                        // 항목의 시작 시간을 비율로 표현
                        float startRatio = GetRatio(item.StartTime);

                        // 사전 정의된 색상(Brushes)이 아닌 ARGB형식으로 직접 정의한 색상으로 채울 때 사용
                        using (SolidBrush sb = new SolidBrush(item.Color))
                        {
                            // 타임라인 바에 항목의 구간을 색칠
                            e.Graphics.FillRectangle(sb, startRatio * this.Width, 3, durationRatio * this.Width, this.Height - 2);
                        }
                    }
                }
            }
            
            // 시간 구간 구분선 그리기
            if (this.Width != 0 && showTimeSeparator)
            {
                // The day is cut into 24/2 = 12 equal parts, so 11 dotted lines are drawn at fixed
                // fractions of the width, whatever the zoom.
                float separatorCount = 24f / separatorTimeSpan;
                float separatorGap = this.Width / separatorCount;
                for (int index = 1; index < separatorCount; index++)
                {
                    // 구분선 위치
                    float x = index * separatorGap;
                    // 구분선이 가리키는 시각
                    float hour = this.startMinute / 60 + (index / separatorCount) * (int)this.zoomLevel;

                    if (hour < 24)
                    {
                        using (Pen pen = new Pen(this.separatorColor))
                        {
                            pen.DashStyle = DashStyle.Dot;
                            e.Graphics.DrawLine(pen, x, 0, x, this.Height);
                        }
                    }
                }
            }

            // 현재 위치 포인터(세로선) 그리기
            float location = this.CurrentBarLocation;
            using (Pen pen = new Pen(this.isSelected ? Color.FromArgb(240, 240, 240) : this.barColor, 2))
            {
                e.Graphics.DrawLine(pen, location * this.Width, 3, location * this.Width, this.Height);
            }
            // 현재 시각 표시 x 오프셋
            int previewOffset = 5;
            int locationX = (int)(location * this.Width) + previewOffset; // timespan string offset

            int previewIconOffset = this.isPlaying ? 80 : 60;
            int previewLabelOffset = 6;
            int backupLabelVerticalOffset = this.backupMode ? 1 : 3;
            
            // 오른쪽 끝에 가까우면 시각 표시를 포인터 왼쪽으로 이동
            if (this.Width - locationX < previewIconOffset)
            {
                locationX -= (previewIconOffset + previewOffset);
            }

            if (this.isPlaying)
            {
                // The play sign is 10 px wide, so the text moves 9 px further right to make room.
                previewOffset += 9;
                var previewPoints = new[]
                                { new Point(locationX, this.Height - backupLabelVerticalOffset - previewLabelOffset * 2 )
                                   ,new Point(locationX + 10, this.Height - backupLabelVerticalOffset - previewLabelOffset)
                                   ,new Point(locationX, this.Height - backupLabelVerticalOffset)
                                  };

                // The type array needs one entry per point, so it must change along with the point
                // lists.
                using (GraphicsPath playPath = new GraphicsPath(previewPoints, new[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                {
                    using (SolidBrush playBrush = new SolidBrush(this.isSelected ? Color.White : this.ForeColor))
                    {
                        // The smoothing mode is put back after each shape, so later lines and text
                        // are drawn without anti-aliasing.
                        var savedSmoothingMode = e.Graphics.SmoothingMode;
                        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        e.Graphics.FillPath(playBrush, playPath);
                        e.Graphics.SmoothingMode = savedSmoothingMode;
                    }
                }
            }

            int previewLocation = locationX + previewOffset;
            using (Font labelFont = new Font(this.Font.FontFamily, this.Font.Size - 1))
                TextRenderer.DrawText(e.Graphics
                                    ,this.currentTime.ToString("HH:mm:ss")
                                    ,labelFont
                                    ,new Rectangle(previewLocation, this.Height - 15 - backupLabelVerticalOffset, 100, 15 + backupLabelVerticalOffset)
                                    ,this.isSelected ? Color.White : this.ForeColor
                                    ,TextFormatFlags.VerticalCenter);

            // Equal start and end mean there is no range, so nothing is drawn. ResetBackup and a
            // cancelled range both leave it that way.
            if (this.backupMode && this.InternalBackupStartTime != this.InternalBackupEndTime)
            {
                var area = this.BackupArea;
                var brushColor = this.isSelected ? Color.FromArgb(220, 255, 255, 255) : Color.FromArgb(220, 0, 122, 204);

                using (SolidBrush b = new SolidBrush(brushColor))
                {
                    e.Graphics.FillRectangle(b, area);
                }

                // 실행 중이 아닌 경우 시간 표시
                if (!this.nowBackup)
                {
                    // 백업 시작, 완료 핸들 그리기
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(30, 30, 30)))
                    {
                        var savedSmoothingMode = e.Graphics.SmoothingMode;
                        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        using (GraphicsPath g = new GraphicsPath(this.DragStartIndicatorArea, new[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                        {
                            e.Graphics.FillPath(b, g);
                        }

                        using (GraphicsPath g = new GraphicsPath(this.DragEndIndicatorArea, new[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                        {
                            e.Graphics.FillPath(b, g);
                        }

                        e.Graphics.SmoothingMode = savedSmoothingMode;
                    }

                    // The labels are swapped for a reversed drag, so the left label always shows
                    // the earlier time.
                    var timespan = this.InternalBackupEndTime - this.InternalBackupStartTime;

                    using (Font labelFont = new Font(this.Font.FontFamily, this.Font.Size - 1))
                    {
                        // 백업 영역의 시작이 끝보다 이전이면...
                        if (timespan.TotalSeconds > 0)
                        {
                            // 백업 시작 시간 표시
                            TextRenderer.DrawText(e.Graphics, this.InternalBackupStartTime.ToString("HH:mm:ss"), labelFont, new Rectangle((int)area.Left - 100, 0, 95, this.Height), isSelected ? Color.White : this.ForeColor, TextFormatFlags.Right | TextFormatFlags.WordEllipsis);
                            // 백업 종료 시간 표시
                            TextRenderer.DrawText(e.Graphics, this.InternalBackupEndTime.ToString("HH:mm:ss"), labelFont, new Rectangle((int)area.Right + 5, 0, 100, this.Height), isSelected ? Color.White : this.ForeColor, TextFormatFlags.WordEllipsis);
                        }
                        else
                        // 백업 영역의 시작이 끝보다 이전이 아니면...
                        {
                            // 왼쪽에 종료 시간 표시
                            TextRenderer.DrawText(e.Graphics, this.InternalBackupEndTime.ToString("HH:mm:ss"), labelFont, new Rectangle((int)area.Left - 100, 0, 95, this.Height), isSelected ? Color.White : this.ForeColor, TextFormatFlags.Right | TextFormatFlags.WordEllipsis);
                            // 오른쪽에 시작 시간 표시
                            TextRenderer.DrawText(e.Graphics, this.InternalBackupStartTime.ToString("HH:mm:ss"), labelFont, new Rectangle((int)area.Right + 5, 0, 100, this.Height), isSelected ? Color.White : this.ForeColor, TextFormatFlags.WordEllipsis);
                        }
                    }
                }

                // 백업중일 때 백업 진행 상황 표시
                if (this.nowBackup)
                {
                    // 백업 진행률을 붉은색으로 표시
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(175, Color.Red)))
                    {
                        // Example: an area 200 px wide at 50% fills 100 px from the left.
                        var progressArea = new RectangleF(area.Left, area.Top, area.Width * this.progressValue / 100, area.Height);
                        e.Graphics.FillRectangle(b, progressArea);
                    }

                    using (Font progressFont = new Font(this.Font.FontFamily, this.Font.Size - 1, FontStyle.Bold))
                    {
                        // 진행률이 0% 이거나 100% 이면
                        if (progressValue == 0 || progressValue == 100)
                        {
                            // 백업 메시지를 입력한 경우
                            if (!string.IsNullOrEmpty(this.backupMessage))
                            {
                                TextRenderer.DrawText(
                                    e.Graphics,
                                    backupMessage,
                                    progressFont,
                                    new Rectangle((int)area.Right + 2, 0, 100, this.Height),
                                    isSelected ? Color.White : this.ForeColor,
                                    TextFormatFlags.WordEllipsis);
                            }
                            // 백업 메시지를 입력하지 않은 경우
                            else
                            {
                                TextRenderer.DrawText(
                                    e.Graphics,
                                    string.Format("{0}%", this.progressValue),
                                    progressFont,
                                    new Rectangle((int)area.Right + 2, 0, 100, this.Height),
                                    isSelected ? Color.White : this.ForeColor,
                                    TextFormatFlags.WordEllipsis);
                            }
                        }
                        // 진행률이 0% 이거나 100%가 아니면
                        else
                        {
                            TextRenderer.DrawText(
                                e.Graphics,
                                string.Format("{0}%", this.progressValue),
                                progressFont,
                                new Rectangle((int)area.Right + 2, 0, 100, this.Height),
                                isSelected ? Color.White : this.ForeColor,
                                TextFormatFlags.WordEllipsis);
                        }
                    }
                }
            }
         
            // 이전 버튼 영역 표시
            if (showMovePreviousArrow)
            {
                using (GraphicsPath arrowPath = new GraphicsPath(this.LeftArrowPoints, new[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                {
                    using (SolidBrush arrowBrush = new SolidBrush(Color.FromArgb(200, 0, 0, 0)))
                    {
                        e.Graphics.FillPath(arrowBrush, arrowPath);
                    }
                }
            }

            // 다음 버튼 영역 표시
            if (showMoveNextArrow)
            {
                using (GraphicsPath arrowPath = new GraphicsPath(this.RightArrowPoints, new[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                {
                    using (SolidBrush arrowBrush = new SolidBrush(Color.FromArgb(200, 0, 0, 0)))
                    {
                        e.Graphics.FillPath(arrowBrush, arrowPath);
                    }
                }
            }
        }
        /// <summary>
        /// 컨트롤 크기가 변경되면 다시 그림
        /// </summary>
        /// <param name="e">...</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // 사용자 정의 컨트롤에 변경 내용을 반영하기 위해 그림을 다시 그림
            Invalidate();
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// 사용자가 타임라인 컨트롤을 클릭할 때 호출(Call)
        /// <param name="e">마우스 이벤트 정보</param>
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Focus is taken on click, so wheel messages reach this control.
            Focus();
        }
        /// <summary>
        /// 사용자가 타임라인 컨트롤을 마우스로 누를 때 호출
        /// </summary>
        /// <param name="e">마우스 이벤트 정보</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            
            // 타임라인 바 클릭 2번이 아니고...
            if (e.Clicks != 2)
            {
                // 선택된 상태에서 마우스를 누른 경우
                if (this.isSelected)
                {
                    // These saved values are written here but never read.
                    this.previousTime = this.currentTime;
                    this.previousStartMinute = this.startMinute;

                    this.isClicked = true;
                    // 백업 모드 상태이고 백업중이 아니면...
                    if (this.backupMode && !this.nowBackup)
                    {
                        // 현재 백업 구간을 임시로 복사
                        this.temporaryBackupStartTime = this.backupStartTime;
                        this.temporaryBackupEndTime = this.backupEndTime;

                        // Both handles are tested, and the end handle is tested second, so where
                        // they overlap the end handle wins.
                        var isValid = false;
                        using (GraphicsPath startHandlePath = new GraphicsPath(this.DragStartIndicatorArea, new[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                        {
                            if (startHandlePath.IsVisible(e.Location))
                            {
                                isStartHandle = true;
                                isValid = true;
                            }
                        }

                        using (GraphicsPath endHandlePath = new GraphicsPath(this.DragEndIndicatorArea, new[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                        {
                            if (endHandlePath.IsVisible(e.Location))
                            {
                                isStartHandle = false;
                                isValid = true;
                            }
                        }

                        // A press off both handles starts a new range at the press point. The old
                        // range stays only in the stored fields until mouse up.
                        if (!isValid)
                        {
                            this.isStartHandle = false;

                            this.temporaryBackupStartTime = this.GetDateTime(e.Location.X);
                            this.temporaryBackupEndTime = this.GetDateTime(e.Location.X);
                        }

                        // From here on OnPaint and the indicator areas use the temporary times
                        // through InternalBackupStartTime and InternalBackupEndTime.
                        this.nowDragging = true;
                    }
                }
            }
        }
        /// <summary>
        /// 사용자가 타임라인 컨트롤 위에서 마우스 커서를 이동할 때마다 호출
        /// </summary>
        /// <param name="e">마우스 이벤트 정보</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // 마우스를 클릭된 상태로 이동 중인 경우
            if (this.isClicked)
            {
                // 백업 모드 상태인 경우
                if (this.backupMode)
                {
                    // 백업 중이 아니고 백업 영역을 드래그 중일 때
                    if (!this.nowBackup && this.nowDragging)
                    {
                        // 마우스 포인터가 컨트롤 오른쪽 밖에 있는 경우
                        if (e.Location.X > this.Width)
                        {
                            this.moveNext = true;
                            // 지정된 간격으로 Tick 이벤트를 발생시킵니다.
                            this.moveTimer.Start();
                        }
                        // 마우스 포인터가 컨트롤 왼쪽 밖에 있는 경우
                        else if (e.Location.X < 0)
                        {
                            this.moveNext = false;
                            // 지정된 간격으로 Tick 이벤트를 발생시킵니다.
                            this.moveTimer.Start();
                        }
                        else
                        {
                            this.moveTimer.Stop();
                        }

                        // Only the handle picked on mouse down follows the mouse. A new range made
                        // from a click moves its end, because isStartHandle is false then.
                        if (this.isStartHandle)
                        {
                            this.temporaryBackupStartTime = this.GetDateTime(e.Location.X);
                        }
                        else
                        {
                            this.temporaryBackupEndTime = this.GetDateTime(e.Location.X);
                        }

                        Invalidate();
                    }
                }
                else
                {
                    // 마우스 포인터가 컨트롤 오른쪽 밖에 있는 경우
                    if (e.Location.X > this.Width)
                    {
                        this.moveNext = true;
                        // 지정된 간격으로 Tick 이벤트를 발생시킵니다.
                        this.moveTimer.Start();
                    }
                    // 마우스 포인터가 컨트롤 왼쪽 밖에 있는 경우
                    else if (e.Location.X < 0)
                    {
                        this.moveNext = false;
                        // 지정된 간격으로 Tick 이벤트를 발생시킵니다.
                        this.moveTimer.Start();
                    }
                    else
                    {
                        this.moveTimer.Stop();
                    }

                    // This is a live update. CurrentTimeChanging is raised, and
                    // CurrentTimeChangedByUser waits for mouse up.
                    this.SetCurrentTime(e.Location.X, true);
                }
            }
            else if (this.zoomLevel != TimeZoom.TwentyFourHours)
            {
                var leftArea = this.MoveLeftArea;

                // The hover arrows appear only where scrolling is possible: left when not at
                // midnight, right when below the last start.
                if (leftArea.Contains(e.Location) && this.startMinute != 0)
                {
                    this.showMovePreviousArrow = true;
                    this.showMoveNextArrow = false;
                }
                else if (this.MoveRightArea.Contains(e.Location) && this.startMinute < (24 - ((int)this.zoomLevel)) * 60)
                {
                    this.showMovePreviousArrow = false;
                    this.showMoveNextArrow = true;
                }
                else
                {
                    this.showMovePreviousArrow = false;
                    this.showMoveNextArrow = false;
                }

                Invalidate();
            }
        }
        /// <summary>
        /// 사용자가 타임라인을 마우스로 선택해 누른 상태를 해제할 때 호출
        /// </summary>
        /// <param name="e">...</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // 타이머 간격이 경과할 때 발생하는 이벤트를 중지합니다.
            this.moveTimer.Stop();

            // 선택된 상태이면
            if (this.isSelected)
            {
                if (this.isClicked)
                {
                    // 백업 모드 상태인 경우
                    if (this.backupMode)
                    {
                        // 백업 중 상태가 아니면
                        if (!this.nowBackup && this.nowDragging)
                        {
                            // 시작·끝 시간이 변경 없는 상황이면
                            if (this.temporaryBackupStartTime.Equals(this.temporaryBackupEndTime))
                            {
                                this.SetCurrentTime(e.Location.X, false);
                                if (this.CurrentTimeChangedByUser != null)
                                {
                                    this.CurrentTimeChangedByUser(this, new TimeEventArgs(this.currentTime));
                                }
                            }
                            else
                            {
                                if (this.isStartHandle)
                                {
                                    this.temporaryBackupStartTime = this.GetDateTime(e.Location.X);
                                }
                                else
                                {
                                    this.temporaryBackupEndTime = this.GetDateTime(e.Location.X);
                                }

                                // 백업의 총 대상 시간의 크기에 따라 실제 저장되는 시작·끝 시각이 다르다.
                                var duration = this.temporaryBackupEndTime - this.temporaryBackupStartTime;
                                // 백업 총 대상 시간이 0초 초과인 경우 백업 시작 시각, 백업 완료 시각이 바뀌고
                                if (duration.TotalSeconds > 0)
                                {
                                    // Both ends are stored before the range is checked below. A
                                    // setter would check one new end against the old other end
                                    // and cancel a range that does hold recordings.
                                    this.backupStartTime = this.temporaryBackupStartTime;
                                    this.backupEndTime = this.temporaryBackupEndTime;
                                }
                                // 그렇지 않으면
                                else
                                {
                                    this.backupStartTime = this.temporaryBackupEndTime;
                                    this.backupEndTime = this.temporaryBackupStartTime;
                                }

                                // 백업 구간에 항목이 없는 경우
                                if (!this.IsBackupAreaContainsItems)
                                {
                                    // If no item falls inside the stored range, it is collapsed to
                                    // midnight. Equal start and end hide the backup area in
                                    // OnPaint.
                                    this.backupStartTime = this.backupEndTime = this.TodayStart;
                                    Invalidate();
                                }

                                // 백업 시간이 변경됨 이벤트
                                if (this.isStartHandle)
                                {
                                    // The event carries the dragged handle's time as released,
                                    // before any swap or clamp by the setters.
                                    this.FireTimeEvent(this.BackupTimeChanged, new TimeEventArgs(this.temporaryBackupStartTime));
                                }
                                else
                                {
                                    this.FireTimeEvent(this.BackupTimeChanged, new TimeEventArgs(this.temporaryBackupEndTime));
                                }
                            }
                        }

                        // In backup mode the arrows are still checked after a drag. A click on an
                        // arrow scrolls by a whole view span, and StartMinute clamps it at the
                        // day's edges.
                        using (GraphicsPath moveLeftPath = new GraphicsPath())
                        {
                            moveLeftPath.AddPolygon(this.LeftArrowPoints);
                            // 클라이언트 좌표의 지정된 점이 경로에 있으면 true 반환
                            if (moveLeftPath.IsVisible(e.Location))
                            {
                                // ZoomLevel * 60 = 표시 구간의 분
                                this.StartMinute -= (int)this.zoomLevel * 60;
                                this.FireTimeEvent(this.StartTimeChanged, new TimeEventArgs(this.CurrentViewStartTime));
                                // isClicked is cleared by hand because the return skips the reset
                                // at the end of the method.
                                this.isClicked = false;

                                return;
                            }
                        }

                        using (GraphicsPath moveRightPath = new GraphicsPath())
                        {
                            moveRightPath.AddPolygon(this.RightArrowPoints);
                            if (moveRightPath.IsVisible(e.Location))
                            {
                                this.StartMinute += (int)this.zoomLevel * 60;
                                this.FireTimeEvent(this.StartTimeChanged, new TimeEventArgs(this.CurrentViewStartTime));
                                this.isClicked = false;

                                return;
                            }
                        }

                        Invalidate();
                    }
                    else
                    {
                        // Releasing outside the control snaps the pointer to the edge of the
                        // visible span. This needs the mouse capture Windows Forms takes on button
                        // down, which keeps delivering mouse-up outside the bounds.
                        if ((e.Location.X) < 0)
                        {
                            this.CurrentTime = this.CurrentViewStartTime;
                            if (this.CurrentTimeChangedByUser != null)
                            {
                                this.CurrentTimeChangedByUser(this, new TimeEventArgs(this.currentTime));
                            }
                        }
                        else if ((e.Location.X) > this.Width)
                        {
                            this.CurrentTime = this.CurrentViewEndTime;
                            if (this.CurrentTimeChangedByUser != null)
                            {
                                this.CurrentTimeChangedByUser(this, new TimeEventArgs(this.currentTime));
                            }
                        }
                        else
                        {
                            using (GraphicsPath moveLeftPath = new GraphicsPath())
                            {
                                moveLeftPath.AddPolygon(this.LeftArrowPoints);
                                // 클라이언트 좌표의 지정된 점이 경로에 있으면 true 반환
                                if (moveLeftPath.IsVisible(e.Location))
                                {
                                    // ZoomLevel * 60 = 표시 구간의 분
                                    this.StartMinute -= (int)this.zoomLevel * 60;
                                    this.FireTimeEvent(this.StartTimeChanged, new TimeEventArgs(this.CurrentViewStartTime));
                                    this.isClicked = false;

                                    return;
                                }
                            }

                            using (GraphicsPath moveRightPath = new GraphicsPath())
                            {
                                moveRightPath.AddPolygon(this.RightArrowPoints);
                                if (moveRightPath.IsVisible(e.Location))
                                {
                                    this.StartMinute += (int)this.zoomLevel * 60;
                                    this.FireTimeEvent(this.StartTimeChanged, new TimeEventArgs(this.CurrentViewStartTime));
                                    this.isClicked = false;

                                    return;
                                }
                            }

                            this.SetCurrentTime(e.Location.X, false);
                            if (this.CurrentTimeChangedByUser != null)
                            {
                                this.CurrentTimeChangedByUser(this, new TimeEventArgs(this.currentTime));
                            }
                        }
                    }
                }
            }

            // This handle and drag state is always cleared, whether or not the control was
            // selected.
            this.isStartHandle = false;
            this.nowDragging = false;
            this.isClicked = false;
        }
        /// <summary>
        /// 마우스 포인터가 사용자 컨트롤 영역을 벗어날 때 발생
        /// </summary>
        /// <param name="e">...</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Leaving the control ends any press or drag. The mouse-up logic then does nothing,
            // and the temporary range is dropped.
            this.isClicked = false;
            // 타이머 간격이 경과할 때 발생하는 이벤트를 중지합니다.
            this.moveTimer.Stop();

            this.nowDragging = false;

            this.showMovePreviousArrow = false;
            this.showMoveNextArrow = false;

            Invalidate();
            // 기본 커서로 복원
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// 마우스 포인터가 사용자 컨트롤 영역에 들어올 때 발생
        /// </summary>
        /// <param name="e">...</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // 타이머 간격이 경과할 때 발생하는 이벤트를 중지합니다.
            this.moveTimer.Stop();
            // The timer is stopped here too, so scrolling does not keep going once the mouse is
            // back inside.
            this.Cursor = this.overCursor;
        }
        /// <summary>
        /// 사용자가 타임라인 컨트롤 영역에서 마우스 스크롤 휠을 돌렸을 때 발생
        /// </summary>
        /// <param name="e">...</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // 마우스 휠을 이용하여 줌 레벨을 변경할 수 있도록 허용한 경우
            if (this.canChangeZoomByMouseWheel)
            {
                // 마우스 스크롤이 위로 간 경우...
                if (e.Delta > 0)
                {
                    this.ChangeZoom(false);
                }
                // 마우스 스크롤이 아래로 간 경우...
                else
                {
                    this.ChangeZoom(true);
                }
                this.Refresh();
            }
        }
        /// <summary>
        /// 시각을 표시 구간 내 타임라인 폭의 비율로 표현
        /// </summary>
        private float GetRatio(DateTime time)
        {
            // Only the time of day of the argument counts. It is moved onto the current day, so an
            // item from another date still lands on the same spot. The result is a fraction of the
            // view width measured from the view start. It is below 0 or above 1 for times outside
            // the view. Example: view start 06:00 and a 6-hour zoom value give 09:00 = 10800 s /
            // 21600 s = 0.5.
            DateTime tmpTime = new DateTime(this.currentTime.Year, this.currentTime.Month, this.currentTime.Day, time.Hour, time.Minute, time.Second);
            var timespan = tmpTime - this.TodayStart.AddMinutes(this.startMinute);
            return (float)timespan.TotalSeconds / this.CurrentDuration;
        }
        /// <summary>
        /// 현재 시각 위치 포인터의 x좌표를 타임라인 폭의 비율로 반환
        /// </summary>
        private float GetPointerRatio(float currentLocation)
        {
            // Positions outside the control are held to 0 or 1, and a width of 0 gives 0, so no
            // division by zero can happen.
            if (this.Width != 0 && currentLocation < this.Width && currentLocation > 0)
            {
                return currentLocation / this.Width;
            }
            else if (currentLocation >= Width)
            {
                return 1;
            }

            return 0;
        }
        /// <summary>
        /// 포인터 위치로부터 시각 값 반환
        /// </summary>
        private DateTime GetDateTime(int currentLocation)
        {
            if (this.Width != 0 && currentLocation < this.Width && currentLocation > 0)
            {
                float ratio = this.GetPointerRatio(currentLocation);
                // The fraction of the width is turned into minutes from midnight. Example: Width
                // 600, x 300, zoom value 6, startMinute 360 gives 360 + 6*60*0.5 = 540 minutes,
                // which is 09:00. AddMinutes takes a double, so seconds come from the fraction.
                return this.TodayStart.AddMinutes((int)this.zoomLevel * 60 * ratio + this.startMinute);
            }
            else if (currentLocation >= this.Width)
            {
                // At or past the right edge the result is the end of the day, not the end of the
                // view. The same goes for the left edge and the start of the day.
                return this.TodayEnd;
            }
            else if (currentLocation <= 0)
            {
                return this.TodayStart;
            }

            return this.TodayStart;
        }
        /// <summary>
        /// 백업 시작·완료 시각, 백업 중 여부, 진행률, 백업 메시지를 초기화
        /// </summary>
        private void ResetBackup()
        {
            // Equal start and end at midnight hide the backup area in OnPaint.
            this.backupStartTime = this.backupEndTime = this.TodayStart;
            this.nowBackup = false;
            this.progressValue = 0;
            this.backupMessage = string.Empty;
        }
        /// <summary>
        /// 기준 시각과 정렬 방식에 따라 표시 구간의 시작 분을 계산
        /// </summary>
        private int AutoFindStartMinute(TimeZoom zoom, DateTime criterion, HorizontalAlignment alignment = HorizontalAlignment.Center)
        {
            if (zoom == TimeZoom.TwentyFourHours)
            {
                return 0;
            }

            // 기준 시각이 표시 구간의 중앙에 오도록 표시 구간의 절반만큼 앞에서 시작
            if (alignment == HorizontalAlignment.Center)
            {
                // The view begins half the zoom span before the criterion, which puts the
                // criterion in the middle. Example: criterion 12:00 and zoom value 6 give 12:00 -
                // 180 min = 09:00, so the result is 540. The result may be negative or past the
                // last start. The StartMinute setter clamps it.
                var target = criterion.AddMinutes((int)zoom * -30);
                var timeSpan = target - this.TodayStart;

                // Convert.ToInt32 rounds to the nearest minute instead of cutting off the
                // fraction. A criterion on another date gives a value far outside 0..1440, which
                // the setter then clamps.
                return Convert.ToInt32(timeSpan.TotalMinutes);
            }
            else if (alignment == HorizontalAlignment.Left)
            {
                var target = criterion.AddMinutes(-1);
                var timeSpan = target - this.TodayStart;

                return Convert.ToInt32(timeSpan.TotalMinutes);
            }
            else if (alignment == HorizontalAlignment.Right)
            {
                var target = criterion.AddMinutes((int)zoom * 30);
                var timeSpan = target - this.TodayStart;

                return Convert.ToInt32(timeSpan.TotalMinutes);
            }

            return 0;
        }
        /// <summary>
        /// Fires the time event.
        /// </summary>
        /// <param name="eventHandler">The event handler.</param>
        /// <param name="e">...</param>
        private void FireTimeEvent(TimeEventHandler eventHandler, TimeEventArgs e)
        {
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }
        /// <summary>
        /// 드래그 중 마우스가 컨트롤 밖으로 벗어난 경우 표시 구간을 이동
        /// </summary>
        /// <param name="sender">...</param>
        /// <param name="e">...</param>
        private void OnMoveTimerTick(object sender, EventArgs e)
        {
            // The timer only runs while a mouse button is held past an edge. Mouse up, mouse leave
            // and mouse enter all stop it.
            var oldStartMinute = this.startMinute;
            if (this.moveNext)
            {
                if (this.zoomLevel != TimeZoom.TwentyFourHours)
                {
                    this.StartMinute += this.Increment;
                    // StartMinute clamps, so an unchanged value means the view is already at the
                    // day's edge. The pointer is then pinned to the end of the day, outside backup
                    // mode.
                    if (oldStartMinute != this.startMinute)
                    {
                        this.FireTimeEvent(this.StartTimeChanged, new TimeEventArgs(this.CurrentViewStartTime));
                    }
                    else if (!this.backupMode)
                    {
                        // The field is set directly, so only CurrentTimeChanging is raised and
                        // CurrentTimeChanged is not.
                        this.currentTime = this.TodayEnd;
                        this.FireTimeEvent(this.CurrentTimeChanging, new TimeEventArgs(this.currentTime));
                    }
                }
                else if (!this.backupMode)
                {
                    this.currentTime = this.TodayEnd;
                    this.FireTimeEvent(this.CurrentTimeChanging, new TimeEventArgs(this.currentTime));
                }
            }
            else
            {
                if (this.zoomLevel != TimeZoom.TwentyFourHours)
                {
                    this.StartMinute -= this.Increment;
                    if (oldStartMinute != this.startMinute)
                    {
                        this.FireTimeEvent(this.StartTimeChanged, new TimeEventArgs(this.CurrentViewStartTime));
                    }
                    else if (!this.backupMode)
                    {
                        this.currentTime = this.TodayStart;
                        this.FireTimeEvent(this.CurrentTimeChanging, new TimeEventArgs(this.currentTime));
                    }
                }
                else if (!this.backupMode)
                {
                    this.currentTime = this.TodayStart;
                    this.FireTimeEvent(this.CurrentTimeChanging, new TimeEventArgs(this.currentTime));
                }
            }

            Invalidate();
        }
        /// <summary>
        /// 포인터 위치에 해당하는 시각을 현재 시각으로 설정
        /// </summary>
        /// <param name="currentLocation">포인터의 x좌표</param>
        /// <param name="nowChanging">변경 중 여부. <c>true</c>이면 <c>CurrentTimeChanging</c> 이벤트를 발생</param>
        public void SetCurrentTime(float currentLocation, bool nowChanging)
        {
            // Positions at exactly 0 or at Width or beyond are ignored here. Mouse-up outside the
            // control is handled by the caller with the view start or end instead.
            if (this.Width != 0 && currentLocation < this.Width && currentLocation > 0)
            {
                // 포인터 위치의 비율
                float ratio = this.GetPointerRatio(currentLocation);

                if (!nowChanging)
                {
                    // This goes through the property, so CurrentTimeChanged is raised.
                    this.CurrentTime = this.TodayStart.AddMinutes((int)this.zoomLevel * 60 * ratio + this.startMinute);
                }
                else
                {
                    // While the user is still dragging, the field is written directly.
                    // CurrentTimeChanged stays silent and only CurrentTimeChanging is raised, so
                    // listeners can tell a live drag from a final choice.
                    this.currentTime = this.TodayStart.AddMinutes((int)this.zoomLevel * 60 * ratio + this.startMinute);
                    if (this.CurrentTimeChanging != null)
                    {
                        this.CurrentTimeChanging(this, new TimeEventArgs(this.currentTime));
                    }
                }

                Invalidate();
            }
        }
        /// <summary>
        /// 타임라인 컨트롤에 표시되는 구간 시간(ZoomLevel)을 변경
        /// </summary>
        /// <param name="zoomIn">..</param>
        public void ChangeZoom(bool zoomIn)
        {
            if (!zoomIn)
            {
                if (this.zoomLevel != TimeZoom.TwentyFourHours)
                {
                    // The next larger enum value is picked, so the enum values must rise with the
                    // span. First throws when nothing is larger, which is why TwentyFourHours is
                    // excluded above and must be the largest value.
                    var next = (from item in Enum.GetValues(typeof(TimeZoom)).Cast<TimeZoom>()
                                where item > this.zoomLevel
                                orderby item
                                select item).First();

                    this.ZoomLevel = next;
                }
            }
            else
            {
                if (this.zoomLevel != TimeZoom.OneHour)
                {
                    // Likewise the next smaller value is picked. OneHour must be the smallest
                    // value, or First throws.
                    var next = (from item in Enum.GetValues(typeof(TimeZoom)).Cast<TimeZoom>()
                                where item < this.zoomLevel
                                orderby item descending
                                select item).First();

                    this.ZoomLevel = next;
                }
            }

            Refresh();
        }
        /// <summary>
        /// 이동 타이머를 중지하고 해제
        /// </summary>
        /// <param name="disposing">...</param>
        protected override void Dispose(bool disposing)
        {
            // The timer is stopped and disposed even when disposing is false.
            this.moveTimer.Stop();
            this.moveTimer.Dispose();

            base.Dispose(disposing);
        }
        /// <summary>
        /// 컨트롤 다시 그리기를 중지
        /// </summary>
        [SecuritySafeCritical]
        public void BeginUpdate()
        {
            // WM_SETREDRAW로 다시 그리기 중지
            WinApi.SendMessage(Handle, WmSetRedraw, false, 0);
        }
        /// <summary>
        /// 컨트롤 다시 그리기를 재개
        /// </summary>
        [SecuritySafeCritical]
        public void EndUpdate()
        {
            // WM_SETREDRAW로 다시 그리기 재개
            WinApi.SendMessage(Handle, WmSetRedraw, true, 0);
            // Drawing was switched off during the update, so a repaint is needed to show what
            // changed.
            Invalidate(); // 사용자 정의 컨트롤에 변경 내용을 반영하기 위해 그림을 다시 그림
        }
        /// <summary>
        /// 타임라인 바 비우기
        /// </summary>
        public void Clear()
        {
            this.timeItemList.Clear();
            Invalidate();
        }
    }
}
