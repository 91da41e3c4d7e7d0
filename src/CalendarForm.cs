/*
 * Shows a borderless, topmost popup holding one single-date MonthCalendar, and both choosing a
 * date and pressing Escape close it. The caller places the popup (manual start position), may set
 * BoldedDates to mark days, and reads SelectedDate once it has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
	public class CalendarForm : Form
	{
		private IContainer components;
        private MonthCalendar monthCalendar;
        private DateTime initialDate;

        public CalendarForm(DateTime initialDate)
        {
			InitializeComponent();
            monthCalendar.SelectionStart = initialDate;
            // Kept so Escape can put back the date the popup opened with.
            this.initialDate = initialDate;
		}

        [Browsable(false)]
        public DateTime SelectedDate
        {
            get { return monthCalendar.SelectionStart; }
        }

        [Browsable(false)]
        public DateTime[] BoldedDates
        {
            get { return monthCalendar.BoldedDates; }
            set { monthCalendar.BoldedDates = value; }
        }

		/// <summary>
		/// Closes on any pick, so SelectedDate then returns the SelectionStart that the pick has
		/// just set.
		/// </summary>
		private void OnMonthCalendarDateSelected(object sender, DateRangeEventArgs e)
		{
            Close();
        }

		/// <summary>
		/// Wired to both the calendar's and the form's KeyDown, so Escape works whichever of them
		/// holds focus.
		/// </summary>
		private void OnFormKeyDown(object sender, KeyEventArgs e)
		{
			// Escape also closes without a pick, and puts back the initial date, so SelectedDate
			// then holds it even after browsing.
			if(e.KeyCode == Keys.Escape)
			{
				monthCalendar.SelectionStart = initialDate;
				Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.monthCalendar = new MonthCalendar();
			this.SuspendLayout();
			this.monthCalendar.Dock = DockStyle.Fill;
			this.monthCalendar.Location = new Point(0, 0);
			this.monthCalendar.MaxSelectionCount = 1;
			this.monthCalendar.Name = "monthCalendar";
			this.monthCalendar.ShowTodayCircle = false;
			this.monthCalendar.TabIndex = 0;
			this.monthCalendar.TitleBackColor = SystemColors.ActiveCaptionText;
			this.monthCalendar.TrailingForeColor = SystemColors.Highlight;
			this.monthCalendar.DateSelected += new DateRangeEventHandler(this.OnMonthCalendarDateSelected);
			this.monthCalendar.KeyDown += new KeyEventHandler(this.OnFormKeyDown);
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size(199, 162);
			this.ControlBox = false;
			this.Controls.Add(this.monthCalendar);
			this.Font = new Font("Segoe UI", 9F);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "CalendarForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "CalendarForm";
			this.TopMost = true;
			this.KeyDown += new KeyEventHandler(this.OnFormKeyDown);
			this.ResumeLayout(false);
		}
	}
}
