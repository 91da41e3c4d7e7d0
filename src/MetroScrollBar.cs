/*
 * Thumb size and position are recomputed on each paint from Minimum, Maximum, LargeChange and the
 * track's pixel length, so changing any of them only needs a repaint. A left press on the thumb
 * starts a captured drag that maps pixels back to values, and a press beside it pages by
 * LargeChange. All value changes pass through SetValue, which clamps and raises Scroll only for a
 * real change.
 */
namespace Rensato.Caldavio.Ui.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Flat scroll bar: BackColor is the track and ContentsColorSet colours the thumb by state.
	/// Value stays within [Minimum, Maximum]; dragging and track clicks stop where the thumb
	/// reaches the end, at Maximum - LargeChange + 1.
	/// </summary>
	[DefaultEvent("Scroll")]
	[ToolboxBitmap(typeof(VScrollBar))]
	public class MetroScrollBar : MetroBaseControl
	{
		private const int MinimumThumbLength = 10;

		private int trackerValue;
		private int minimumValue;
		private int maximumValue = 100;
		private int smallChange = 1;
		private int largeChange = 10;
		private int scrollbarSize = 10;
		private ScrollOrientation orientation = ScrollOrientation.VerticalScroll;
		/// <summary>
		/// Set only by a left press on the thumb and cleared by any button release.
		/// </summary>
		private bool isDragging;
		/// <summary>
		/// Pixels from the thumb's start to the press point, so the thumb does not jump under the
		/// cursor while dragged.
		/// </summary>
		private int dragOffset;

		public MetroScrollBar()
			: base(false)
		{
		}

		public event ScrollEventHandler Scroll;

		[DefaultValue(0)]
		[Category("Additional Appearance")]
		public int Value
		{
			get { return trackerValue; }
			set { SetValue(value, ScrollEventType.ThumbPosition); }
		}

		[DefaultValue(0)]
		[Category("Additional Appearance")]
		public int Minimum
		{
			get { return minimumValue; }
			set
			{
				minimumValue = value;
				if (trackerValue < value)
					Value = value;
				Invalidate();
			}
		}

		[DefaultValue(100)]
		[Category("Additional Appearance")]
		public int Maximum
		{
			get { return maximumValue; }
			set
			{
				maximumValue = value;
				if (trackerValue > value)
					Value = value;
				Invalidate();
			}
		}

		[DefaultValue(1)]
		[Category("Additional Appearance")]
		public int SmallChange
		{
			get { return smallChange; }
			set { smallChange = value; }
		}

		[DefaultValue(10)]
		[Category("Additional Appearance")]
		public int LargeChange
		{
			get { return largeChange; }
			set
			{
				largeChange = value;
				Invalidate();
			}
		}

		[DefaultValue(typeof(ScrollOrientation), "VerticalScroll")]
		[Category("Additional Appearance")]
		public ScrollOrientation Orientation
		{
			get { return orientation; }
			set
			{
				orientation = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The thickness: the width of a vertical bar, the height of a horizontal one.
		/// </summary>
		[DefaultValue(10)]
		[Category("Additional Appearance")]
		public int ScrollbarSize
		{
			get { return scrollbarSize; }
			set
			{
				scrollbarSize = value;
				if (orientation == ScrollOrientation.VerticalScroll)
					Width = value;
				else
					Height = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ColorSet BackgroundColorSet
		{
			get { return base.BackgroundColorSet; }
		}

		private int TrackLength
		{
			get { return orientation == ScrollOrientation.VerticalScroll ? Height : Width; }
		}

		/// <summary>
		/// The largest value the user can reach, where the thumb's end meets the track's end.
		/// </summary>
		private int UserMaximum
		{
			// For example, Maximum 199 and LargeChange 50 give 150. A LargeChange of zero or less
			// counts as 1, which gives Maximum, and the result never falls below Minimum.
			get { return Math.Max(minimumValue, maximumValue - Math.Max(largeChange, 1) + 1); }
		}

		private int ThumbLength
		{
			get
			{
				// The thumb shows the visible share of the range. For example, LargeChange 50 of a
				// range 0..199 on a 100-pixel track gives 25 pixels.
				int total = maximumValue - minimumValue + 1;
				// An empty or inverted range fills the whole track, and so does a LargeChange at
				// least as large as the range.
				int length = total > 0 ? TrackLength * Math.Min(Math.Max(largeChange, 1), total) / total : TrackLength;
				// At least 10 pixels but never longer than the track; on a track under 10 pixels
				// the thumb is the whole track.
				return Math.Min(TrackLength, Math.Max(length, MinimumThumbLength));
			}
		}

		private int ThumbStart
		{
			get
			{
				int range = UserMaximum - minimumValue;
				int value = Math.Min(trackerValue, UserMaximum) - minimumValue;
				// Continuing the 0..199 example, value 75 gives (100 - 25) * 75 / 150 = 37 pixels.
				// Values past UserMaximum pin the thumb to the end, and a zero range keeps it at
				// 0.
				return range > 0 ? (TrackLength - ThumbLength) * value / range : 0;
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
			if (maximumValue <= minimumValue)
				return;
			using (var thumbBrush = new SolidBrush(CurrentContentsColor))
			{
				pevent.Graphics.FillRectangle(thumbBrush, orientation == ScrollOrientation.VerticalScroll
					? new Rectangle(0, ThumbStart, Width, ThumbLength)
					: new Rectangle(ThumbStart, 0, ThumbLength, Height));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			int position = PositionOf(e);
			if (position >= ThumbStart && position < ThumbStart + ThumbLength)
			{
				isDragging = true;
				dragOffset = position - ThumbStart;
				// Capture keeps mouse moves arriving after the cursor leaves the control.
				Capture = true;
			}
			else if (position < ThumbStart)
			{
				// Pages back from the capped value, and SetValue stops it at Minimum; with
				// UserMaximum 150, value 150 goes to 100.
				SetValue(Math.Min(trackerValue, UserMaximum) - largeChange, ScrollEventType.LargeDecrement);
			}
			else
			{
				// Capped at UserMaximum: value 120 plus 50 gives 150, not 170.
				SetValue(Math.Min(trackerValue + largeChange, UserMaximum), ScrollEventType.LargeIncrement);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!isDragging)
				return;
			int travel = TrackLength - ThumbLength;
			int start = Math.Min(Math.Max(PositionOf(e) - dragOffset, 0), travel);
			// Maps the thumb start back linearly: with travel 75 and UserMaximum 150, a start at
			// pixel 30 gives 0 + 150 * 30 / 75 = 60. No travel gives Minimum.
			int value = travel > 0 ? minimumValue + (UserMaximum - minimumValue) * start / travel : minimumValue;
			SetValue(value, ScrollEventType.ThumbTrack);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			isDragging = false;
			Capture = false;
		}

		private int PositionOf(MouseEventArgs e)
		{
			return orientation == ScrollOrientation.VerticalScroll ? e.Y : e.X;
		}

		/// <summary>
		/// Clamps to [Minimum, Maximum]; a changed value repaints and raises Scroll with it.
		/// </summary>
		private void SetValue(int value, ScrollEventType type)
		{
			// If Maximum is below Minimum, the outer Max wins and the value is Minimum.
			int newValue = Math.Max(minimumValue, Math.Min(value, maximumValue));
			// An unchanged value neither repaints nor raises Scroll.
			if (newValue != trackerValue)
			{
				int oldValue = trackerValue;
				trackerValue = newValue;
				Invalidate();
				if (Scroll != null)
					Scroll(this, new ScrollEventArgs(type, oldValue, newValue, orientation));
			}
		}
	}
}
