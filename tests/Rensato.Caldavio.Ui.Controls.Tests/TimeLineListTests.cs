/*
 * Checks TimeLineList, a scrolling list of timeline rows that share one date, zoom level and
 * ruler. The list's inner controls are reached by their designer names with Ui.Part, which
 * searches recursively and takes the first match. They are driven with PerformClick or Ui.Raise.
 * Row events report the row as sender, so handlers capture s rather than the list. The calendar
 * test uses a Forms timer to act on a modal calendar while the button click that opened it is
 * still blocked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class TimeLineListTests
    {
        [Fact]
        public void RowsAreSelectedByClickKeysAndRulerMovesEveryRow()
        {
            var list = new TimeLineList { Size = new Size(500, 150) };
            using (Ui.Show(list))
            {
                // CreateItem only builds a row; nothing shows until the row is added to
                // ItemCollection.
                var first = list.CreateItem("Gate");
                var second = list.CreateItem("Lobby");
                list.ItemCollection.Add(first);
                list.ItemCollection.Add(second);
                object selected = null, doubleClicked = null;
                var byUser = new List<object>();
                list.SelectedItemChanged += (s, e) => selected = s;
                list.ItemDoubleClicked += (s, e) => doubleClicked = s;
                list.CurrentTimeChangedByUser += (s, e) => byUser.Add(s);
                // The first row added is selected at once, with no click.
                Assert.Same(first, list.SelectedItem);
                Assert.True(first.IsSelected);

                // Clicking a row selects it, reports it through SelectedItemChanged and clears the
                // previous row's selection.
                Ui.Raise(second, "OnClick", EventArgs.Empty);
                Assert.Same(second, selected);
                Assert.False(first.IsSelected);
                Ui.Raise(first, "OnDoubleClick", EventArgs.Empty);
                Assert.Same(first, doubleClicked);

                list.Focus();
                Application.DoEvents();
                // A WM_KEYDOWN message for Up is built and passed straight to a
                // KeyboardMessageFilter instead of through the message loop. Up from the second
                // row moves the selection to the first.
                var up = Message.Create(list.Handle, WinApi.WM_KEYDOWN, (IntPtr)Keys.Up, IntPtr.Zero);
                new KeyboardMessageFilter(list).PreFilterMessage(ref up);
                Assert.Same(first, list.SelectedItem);
                list.SelectNextItem(false);
                Assert.Same(first, list.SelectedItem);

                // One click on the ruler panel raises CurrentTimeChangedByUser once per row, in
                // row order, with each row as sender. That is how the ruler moves every row.
                Ui.Raise(Ui.Part<Control>(list, "flowPnlTime"), "OnMouseClick", Ui.Left(100, 30));
                Assert.Equal(new object[] { first, second }, byUser);

                // Once the last row is removed, nothing stays selected.
                list.ItemCollection.Remove(second);
                list.ItemCollection.Remove(first);
                Assert.Null(list.SelectedItem);
            }
        }

        [Fact]
        public void DayButtonsChangeTheDateAndZoomFollowsButtonsAndTrackBar()
        {
            var list = new TimeLineList { Size = new Size(500, 150) };
            using (Ui.Show(list))
            {
                var row = list.CreateItem("Gate");
                list.ItemCollection.Add(row);
                DateTime? date = null;
                list.CurrentDateChanged += (s, e) => date = e.Time;
                Ui.Part<MetroButton>(list, "btnNextDay").PerformClick();
                Assert.Equal(DateTime.Today.AddDays(1), date);
                // The centre button shows a short date for any day but today, and "Today" again
                // after stepping back.
                Assert.Equal(DateTime.Today.AddDays(1).ToShortDateString(), Ui.Part<MetroButton>(list, "btnCurrentDay").Text);
                Ui.Part<MetroButton>(list, "btnPreviousDay").PerformClick();
                Assert.Equal("Today", Ui.Part<MetroButton>(list, "btnCurrentDay").Text);

                // The track bar position follows the zoom level. Position 1 is TwelveHours, 3 is
                // ThreeHours and 4 is OneHour, as the assertions below pin down.
                var trackBar = Ui.Part<MetroTrackBar>(list, "trackBarZoom");
                Ui.Part<MetroButton>(list, "btnZoomIn").PerformClick();
                Assert.Equal(TimeZoom.TwelveHours, list.ZoomLevel);
                Assert.Equal(TimeZoom.TwelveHours, row.TimeLine.ZoomLevel);
                Assert.Equal(1, trackBar.Value);
                // Setting the track bar alone must update both the list and every row's TimeLine
                // zoom.
                trackBar.Value = 4;
                Assert.Equal(TimeZoom.OneHour, list.ZoomLevel);
                Assert.Equal(TimeZoom.OneHour, row.TimeLine.ZoomLevel);
                Ui.Part<MetroButton>(list, "btnZoomOut").PerformClick();
                Assert.Equal(TimeZoom.ThreeHours, list.ZoomLevel);
                Assert.Equal(3, trackBar.Value);

                var inserted = list.CreateItem("Lobby");
                // A row inserted later takes on the list's current zoom, ThreeHours, rather than a
                // default.
                list.ItemCollection.Insert(0, inserted);
                Assert.Equal(TimeZoom.ThreeHours, inserted.TimeLine.ZoomLevel);
                list.AutoFindStartMinute(DateTime.Today.AddHours(10), HorizontalAlignment.Right);
                // At ThreeHours the view spans 180 minutes. Right alignment on 10:00 (minute 600)
                // puts the view start at 600 - 180 = 420.
                Assert.Equal(420, row.TimeLine.StartMinute);
            }
        }

        /// <summary>
        /// Clicks the date button and, once its modal calendar is open, acts on the calendar. A
        /// calendar the action leaves open is closed, so the test cannot hang, and reported.
        /// </summary>
        private static bool ActOnCalendar(TimeLineList list, Action<MonthCalendar> act)
        {
            // The first tick that finds the calendar sets opened and runs the action. A later tick
            // that still finds it sets leftOpen and closes it.
            bool opened = false, leftOpen = false;
            // A Forms timer ticks through whatever message loop is running, including the modal
            // one, so its ticks arrive while PerformClick is still blocked.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var calendar = Application.OpenForms.OfType<CalendarForm>().FirstOrDefault();
                    if (calendar != null && opened)
                    {
                        leftOpen = true;
                        calendar.Close();
                    }
                    else if (calendar != null)
                    {
                        opened = true;
                        act(Ui.Part<MonthCalendar>(calendar, "monthCalendar"));
                    }
                };
                timer.Start();
                // Blocks while the calendar is open. If the calendar never opens, this returns at
                // once and opened stays false.
                Ui.Part<MetroButton>(list, "btnCurrentDay").PerformClick();
            }
            // True only when the calendar appeared and the action itself closed it.
            return opened && !leftOpen;
        }

        [Fact]
        public void DateButtonOpensTheCalendarWhosePickSetsTheDateAndEscapeKeepsIt()
        {
            // RecordedDates must become the calendar's bolded dates.
            var list = new TimeLineList { Size = new Size(500, 150), RecordedDates = new[] { DateTime.Today } };
            using (Ui.Show(list))
            {
                var dates = new List<DateTime>();
                list.CurrentDateChanged += (s, e) => dates.Add(e.Time);
                DateTime picked = DateTime.Today.AddDays(-3);
                Assert.True(ActOnCalendar(list, calendar =>
                {
                    Assert.Equal(new[] { DateTime.Today }, calendar.BoldedDates);
                    calendar.SelectionStart = picked;
                    // Raising OnDateSelected must close the calendar, set CurrentDate and raise
                    // CurrentDateChanged once.
                    Ui.Raise(calendar, "OnDateSelected", new DateRangeEventArgs(picked, picked));
                }));
                Assert.Equal(picked, list.CurrentDate);
                Assert.Equal(new[] { picked }, dates);
                Assert.Equal(picked.ToShortDateString(), Ui.Part<MetroButton>(list, "btnCurrentDay").Text);

                Assert.True(ActOnCalendar(list, calendar =>
                {
                    calendar.SelectionStart = picked.AddDays(-1);
                    // Escape closes the calendar without applying the changed selection. The date
                    // stays at picked and no second change is reported.
                    Ui.Raise(calendar, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                }));
                Assert.Equal(picked, list.CurrentDate);
                Assert.Single(dates);
            }
        }

        [Fact]
        public void ManyRowsScrollThroughTheVerticalBar()
        {
            var list = new TimeLineList { Size = new Size(500, 150) };
            using (Ui.Show(list))
            {
                // Ten rows cannot fit in 150 pixels, so the vertical bar must appear.
                for (int i = 0; i < 10; i++)
                    list.ItemCollection.Add(list.CreateItem("Camera " + i));
                Application.DoEvents();
                var bar = list.Controls.OfType<MetroScrollBar>().Single();
                Assert.True(bar.Visible);
                // Moving the bar to 60 must scroll the body panel by the same amount, which puts
                // the first row's Top at -60.
                bar.Value = 60;
                Application.DoEvents();
                Assert.Equal(-60, list.ItemCollection[0].Top);
                Assert.Equal(60, ((Panel)list.Body).VerticalScroll.Value);

                // Removing the selected first row passes the selection to the new first row.
                list.ItemCollection.Remove(list.ItemCollection[0]);
                Assert.Equal(9, list.ItemCollection.Count);
                Assert.Same(list.ItemCollection[0], list.SelectedItem);
                Assert.True(list.ItemCollection[0].IsSelected);

                var rows = list.ItemCollection.Cast<TimeLineItem>().ToList();
                // Clear disposes every row and leaves nothing selected.
                list.ItemCollection.Clear();
                Assert.All(rows, row => Assert.True(row.IsDisposed));
                Assert.Null(list.SelectedItem);
            }
        }
    }
}
