/*
 * Checks a single TimeLine bar: dragging the time pointer, zooming and scrolling the view, and
 * selecting a backup range. Every test starts from CreateTimeLine, a 600-pixel bar at the 24-hour
 * zoom, so each pixel position maps straight to a time. For example, x 200 is 8:00 and x 300 is
 * 12:00. Input is raised with Ui.Raise, and event handlers record the times each action reports.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class TimeLineTests
    {
        /// <summary>
        /// A fixed midnight keeps every expected time independent of the day the tests run.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 12, 1);

        /// <summary>
        /// A selected 600-pixel day bar, so 25 pixels are one hour at the 24-hour zoom.
        /// </summary>
        private static TimeLine CreateTimeLine()
        {
            var timeLine = new TimeLine { Width = 600, Height = 20, CurrentTime = Day, IsSelected = true };
            // The one recording runs from 10:00 to 11:00. The backup test relies on it lying
            // inside its first drag and outside its second.
            timeLine.TimeItemList.Add(new TimeItem(Day.AddHours(10), Day.AddHours(11)));
            return timeLine;
        }

        [Fact]
        public void DraggingThePointerReportsTheTimeUnderTheMouse()
        {
            var timeLine = CreateTimeLine();
            var changing = new List<DateTime>();
            DateTime? byUser = null;
            timeLine.CurrentTimeChanging += (s, e) => changing.Add(e.Time);
            timeLine.CurrentTimeChangedByUser += (s, e) => byUser = e.Time;
            using (Ui.Show(timeLine))
            {
                timeLine.BeginUpdate();
                timeLine.EndUpdate();
                // Pressing at x 150 (6:00) reports nothing. The move to 200 reports 8:00 through
                // CurrentTimeChanging only. The by-user event waits for release.
                Ui.Raise(timeLine, "OnMouseDown", Ui.Left(150, 10));
                Ui.Raise(timeLine, "OnMouseMove", Ui.Left(200, 10));
                Assert.Equal(new[] { Day.AddHours(8) }, changing);
                Assert.Null(byUser);
                // Releasing at x 300 sets the current time to 12:00 and reports it as a user
                // change.
                Ui.Raise(timeLine, "OnMouseUp", Ui.Left(300, 10));
                Assert.Equal(Day.AddHours(12), byUser);
                Assert.Equal(Day.AddHours(12), timeLine.CurrentTime);

                Ui.Raise(timeLine, "OnMouseDown", Ui.Left(300, 10));
                // Releasing at x 700 lies past the 600-pixel width, so the time is held at the
                // last second of the day.
                Ui.Raise(timeLine, "OnMouseUp", Ui.Left(700, 10));
                Assert.Equal(Day.AddHours(23).AddMinutes(59).AddSeconds(59), byUser);
            }
        }

        [Fact]
        public void ZoomCentresTheCriterionAndArrowsScrollByAWholeSpan()
        {
            var timeLine = CreateTimeLine();
            DateTime? start = null;
            timeLine.StartTimeChanged += (s, e) => start = e.Time;
            using (Ui.Show(timeLine))
            {
                timeLine.FocusCriterion = Day.AddHours(12);
                // A six-hour view centred on 12:00 runs from 9:00 to one second before 15:00.
                timeLine.ZoomLevel = TimeZoom.SixHours;
                Assert.Equal(Day.AddHours(9), timeLine.CurrentViewStartTime);
                Assert.Equal(Day.AddHours(15).AddSeconds(-1), timeLine.CurrentViewEndTime);

                // Clicking at the right end scrolls forward one whole span, from 9:00 to 15:00.
                Ui.Raise(timeLine, "OnMouseDown", Ui.Left(595, 10));
                Ui.Raise(timeLine, "OnMouseUp", Ui.Left(595, 10));
                Assert.Equal(Day.AddHours(15), start);
                // Another span would start at 21:00, but a six-hour view can start no later than
                // 18:00 (minute 1080).
                Ui.Raise(timeLine, "OnMouseDown", Ui.Left(595, 10));
                Ui.Raise(timeLine, "OnMouseUp", Ui.Left(595, 10));
                Assert.Equal(18 * 60, timeLine.StartMinute);
                // Clicking at the left end scrolls back one span, from 18:00 to 12:00.
                Ui.Raise(timeLine, "OnMouseDown", Ui.Left(5, 10));
                Ui.Raise(timeLine, "OnMouseUp", Ui.Left(5, 10));
                Assert.Equal(Day.AddHours(12), start);

                // 1083 is held at the 1080 maximum. 601 becoming 600 shows values are also snapped
                // down below that limit. -5 is raised to 0.
                timeLine.StartMinute = 1083;
                Assert.Equal(1080, timeLine.StartMinute);
                timeLine.StartMinute = 601;
                Assert.Equal(600, timeLine.StartMinute);
                timeLine.StartMinute = -5;
                Assert.Equal(0, timeLine.StartMinute);

                // True zooms in: SixHours goes to ThreeHours, and two more steps reach OneHour.
                timeLine.ChangeZoom(true);
                Assert.Equal(TimeZoom.ThreeHours, timeLine.ZoomLevel);
                timeLine.ChangeZoom(true);
                timeLine.ChangeZoom(true);
                Assert.Equal(TimeZoom.OneHour, timeLine.ZoomLevel);
                timeLine.ZoomLevel = TimeZoom.TwentyFourHours;
                // Zooming out at the full-day level changes nothing, and the view start stays at
                // 0.
                timeLine.ChangeZoom(false);
                Assert.Equal(TimeZoom.TwentyFourHours, timeLine.ZoomLevel);
                Assert.Equal(0, timeLine.StartMinute);
            }
        }

        [Fact]
        public void BackupRangeIsDraggedKeptOverRecordingsAndShowsProgress()
        {
            var timeLine = CreateTimeLine();
            DateTime? backupTime = null;
            timeLine.BackupTimeChanged += (s, e) => backupTime = e.Time;
            using (Ui.Show(timeLine))
            {
                timeLine.BackupMode = true;
                // Dragging leftward from 300 (12:00) to 200 (8:00) still gives an ordered range
                // from 8:00 to 12:00, which covers the recording. The range is 4 × 3600 = 14400
                // seconds.
                Ui.Raise(timeLine, "OnMouseDown", Ui.Left(300, 10));
                Ui.Raise(timeLine, "OnMouseMove", Ui.Left(200, 10));
                Ui.Raise(timeLine, "OnMouseUp", Ui.Left(200, 10));
                Assert.Equal(Day.AddHours(8), backupTime);
                Assert.Equal(Day.AddHours(8), timeLine.BackupStartTime);
                Assert.Equal(Day.AddHours(12), timeLine.BackupEndTime);
                Assert.Equal(4 * 3600, timeLine.BackupSeconds);

                // The range from 350 (14:00) to 400 (16:00) holds no recording, so both ends fall
                // back to the day's midnight.
                Ui.Raise(timeLine, "OnMouseDown", Ui.Left(350, 10));
                Ui.Raise(timeLine, "OnMouseMove", Ui.Left(400, 10));
                Ui.Raise(timeLine, "OnMouseUp", Ui.Left(400, 10));
                Assert.Equal(Day, timeLine.BackupStartTime);
                Assert.Equal(Day, timeLine.BackupEndTime);

                // ProgressValue ignores values while NowBackup is off. Once it is on, 150 is
                // capped at 100.
                timeLine.ProgressValue = 40;
                Assert.Equal(0, timeLine.ProgressValue);
                timeLine.NowBackup = true;
                timeLine.ProgressValue = 150;
                Assert.Equal(100, timeLine.ProgressValue);
                // Leaving backup mode also clears NowBackup.
                timeLine.BackupMode = false;
                Assert.False(timeLine.NowBackup);
            }
        }
    }
}
