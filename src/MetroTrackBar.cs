/*
 * Draws a horizontal slider and keeps an integer value between Minimum and Maximum, which the user
 * changes by mouse drag, mouse wheel or keys. The Value, Minimum and Maximum setters keep the
 * minimum strictly below the maximum and the value inside that range, which the pixel-to-value and
 * value-to-pixel divisions rely on. Keyboard and wheel input go through SetProperValue and the
 * Value setter, which raise ValueChanged only on a real change. Mouse dragging writes trackerValue
 * directly and raises Scroll and ValueChanged on every move while the mouse is captured.
 */
namespace Rensato.Caldavio.Ui.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	[DefaultEvent("Scroll")]
	[ToolboxBitmap(typeof(TrackBar))]
	public class MetroTrackBar : MetroBaseControl
	{
		private int trackerValue = 50;
		private int minimumValue;
		private int maximumValue = 100;
		private int smallChange = 1;
		private int largeChange = 5;
		/// <summary>
		/// The number of wheel notches needed to cross the whole range; see OnMouseWheel.
		/// </summary>
		private int mouseWheelBarPartitions = 10;
		private Color trackColor = SystemColors.Control;

		public MetroTrackBar()
			: base(false)
		{
		}

		public event EventHandler ValueChanged;

		public event ScrollEventHandler Scroll;

		[Category("Additional Appearance")]
		[DefaultValue(typeof(Color), "Control")]
		public Color TrackColor
		{
			get { return trackColor; }
			set
			{
				if (trackColor != value)
				{
					trackColor = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(50)]
		[Category("Additional Appearance")]
		public int Value
		{
			get { return trackerValue; }
			set
			{
				// Clamps into the range: with 0..100, setting 150 stores 100 and setting -5 stores
				// 0. Events and a redraw happen only when the stored value changes.
				int clampedValue = value;
				if (value < minimumValue)
					clampedValue = minimumValue;
				else if (value > maximumValue)
					clampedValue = maximumValue;
				if (trackerValue != clampedValue)
				{
					trackerValue = clampedValue;
					OnValueChanged();
					Invalidate();
				}
			}
		}

		[DefaultValue(0)]
		[Category("Additional Appearance")]
		public int Minimum
		{
			get { return minimumValue; }
			set
			{
				var newMin = value;
				// Keeps the minimum strictly below the maximum: with Maximum at 100, setting 150
				// stores 99. The value is then raised to the new minimum if it now falls below it.
				if (value >= maximumValue)
					newMin = maximumValue - 1;
				minimumValue = newMin;
				if (Value < minimumValue)
					Value = newMin;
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
				int newMax = value;
				// Mirrors Minimum: with Minimum at 0, setting -10 stores 1.
				if (value <= minimumValue)
					newMax = minimumValue + 1;
				maximumValue = newMax;
				if (Value > maximumValue)
					Value = newMax;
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

		[Category("Additional Appearance")]
		[DefaultValue(5)]
		public int LargeChange
		{
			get { return largeChange; }
			set { largeChange = value; }
		}

		[DefaultValue(10)]
		[Category("Additional Appearance")]
		public int MouseWheelBarPartitions
		{
			get { return mouseWheelBarPartitions; }
			set
			{
				// Zero or a negative number is ignored, since OnMouseWheel divides by this count.
				if (value > 0)
					mouseWheelBarPartitions = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ColorSet BackgroundColorSet
		{
			// Hidden from the designer and from serialization; the value comes from the base.
			get { return base.BackgroundColorSet; }
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
			// The thumb and the filled part use the base class's current contents colour, and the
			// rest uses TrackColor.
			DrawTrackBar(pevent.Graphics, CurrentContentsColor, trackColor);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Tab, and any key pressed while Shift alone is held, keep normal dialog handling. Any
			// other key is sent to OnKeyDown and reported as handled, so the arrow and paging keys
			// do not move focus.
			if (keyData == Keys.Tab || ModifierKeys == Keys.Shift)
				return base.ProcessDialogKey(keyData);
			OnKeyDown(new KeyEventArgs(keyData));
			return true;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			// Values change on key release. Home and End raise no event of their own here; the
			// First and Last checks after the switch cover them.
			switch (e.KeyCode)
			{
				case Keys.Down:
				case Keys.Left:
					SetProperValue(Value - smallChange);
					OnScroll(ScrollEventType.SmallDecrement, Value);
					break;
				case Keys.Up:
				case Keys.Right:
					SetProperValue(Value + smallChange);
					OnScroll(ScrollEventType.SmallIncrement, Value);
					break;
				case Keys.Home:
					Value = minimumValue;
					break;
				case Keys.End:
					Value = maximumValue;
					break;
				case Keys.PageDown:
					SetProperValue(Value - largeChange);
					OnScroll(ScrollEventType.LargeDecrement, Value);
					break;
				case Keys.PageUp:
					SetProperValue(Value + largeChange);
					OnScroll(ScrollEventType.LargeIncrement, Value);
					break;
			}
			// These checks run after any key, so releasing an unrelated key while at either end
			// still raises First or Last.
			if (Value == minimumValue)
				OnScroll(ScrollEventType.First, Value);
			if (Value == maximumValue)
				OnScroll(ScrollEventType.Last, Value);
			var relativeLocation = PointToClient(Cursor.Position);
			// The made-up move carries no button, so OnMouseMove runs only its base and raises
			// MouseMove with the current pointer position.
			OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, relativeLocation.X, relativeLocation.Y, 0));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				// Capture lets OnMouseMove keep tracking outside the control; ValueChanged is
				// raised here before the value has moved.
				Capture = true;
				OnScroll(ScrollEventType.ThumbTrack, trackerValue);
				OnValueChanged();
				OnMouseMove(e);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!Capture || e.Button != MouseButtons.Left)
				return;
			var scrollEventType = ScrollEventType.ThumbPosition;
			var x = e.Location.X;
			// Maps pixel x to a value: with a client width of 103 and a range of 0..100, step is
			// 1, so x = 50 gives 50. The result is clamped, and it is tagged First or Last at the
			// ends.
			float step = (maximumValue - minimumValue)/(float) (ClientSize.Width - 3);
			trackerValue = (int) (x*step + minimumValue);
			if (trackerValue <= minimumValue)
			{
				trackerValue = minimumValue;
				scrollEventType = ScrollEventType.First;
			}
			else if (trackerValue >= maximumValue)
			{
				trackerValue = maximumValue;
				scrollEventType = ScrollEventType.Last;
			}
			OnScroll(scrollEventType, trackerValue);
			OnValueChanged();
			Invalidate();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// Integer division: a delta of 120 with a range of 0..100 and 10 partitions moves the
			// value by 10. Negative deltas move it down, and a delta smaller than 120 either way
			// moves nothing.
			var mouseScrollValue = e.Delta/120*(maximumValue - minimumValue)/mouseWheelBarPartitions;
			SetProperValue(Value + mouseScrollValue);
		}

		private void DrawTrackBar(Graphics g, Color thumbColor, Color barColor)
		{
			// Value to pixel: with a width of 106, a range of 0..100 and a value of 50, the thumb
			// starts at x = 50. The thumb is 6 pixels wide and 16 tall, centred vertically over a
			// track 4 pixels tall.
			int trackerX = (trackerValue - minimumValue)*(Width - 6)/(maximumValue - minimumValue);
			// thumb
			using (var trackerBrush = new SolidBrush(thumbColor))
			{
				var leftTrack = new Rectangle(0, Height/2 - 2, trackerX, 4);
				g.FillRectangle(trackerBrush, leftTrack);
				var tracker = new Rectangle(trackerX, Height/2 - 8, 6, 16);
				g.FillRectangle(trackerBrush, tracker);
			}
			// bar
			using (var barBrush = new SolidBrush(barColor))
			{
				var rightTrack = new Rectangle(trackerX + 7, Height/2 - 2, Width - trackerX + 7, 4);
				g.FillRectangle(barBrush, rightTrack);
			}
		}

		private void SetProperValue(int value)
		{
			// Clamps before assigning; the Value setter then decides whether to raise
			// ValueChanged.
			if (value < minimumValue)
			{
				Value = minimumValue;
				return;
			}
			if (value > maximumValue)
			{
				Value = maximumValue;
				return;
			}
			Value = value;
		}

		private void OnValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}

		private void OnScroll(ScrollEventType scrollType, int newValue)
		{
			if (Scroll != null)
				Scroll(this, new ScrollEventArgs(scrollType, newValue));
		}
	}
}
