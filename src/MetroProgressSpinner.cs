/*
 * A circular progress indicator and a custom-drawn radio button for the same control set, each
 * painting itself with GDI+. The spinner keeps a value, a range and a rotation angle. A Windows
 * Forms timer advances the angle and invalidates the control, and the background paint redraws the
 * arc from that shared state. A value of -1 selects an indeterminate look: a fading tail of short
 * arc segments instead of a single arc.
 */
namespace Rensato.Caldavio.Ui.Controls
{
	#region

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	#endregion

	public class MetroProgressSpinner : MetroBaseControl
	{

		#region Fields

		/// <summary>
		/// Drives the rotation at a 20 ms interval. It starts disabled, and the Spinning property
		/// turns it on and off.
		/// </summary>
		private readonly Timer timer;

		/// <summary>
		/// Either -1, which means indeterminate, or a value between minimum and maximum.
		/// </summary>
		private int progress;

		private int minimum;

		/// <summary>
		/// Current start angle of the arc in degrees. The tick handler grows it and Reset puts it
		/// back to 270.
		/// </summary>
		private float angle = 270f;

		private int maximum = 100;

		private float speed = 1f;

		#endregion

		#region Constructors and Destructors

		public MetroProgressSpinner() : base(false)
		{
			this.Size = new Size(16, 16);
			this.timer = new Timer
			{
				Interval = 20,
				Enabled = false
			};
		}

		#endregion

		#region Properties

		[Browsable(true)]
		[DefaultValue(0)]
		[Category("Additional Appearance")]
		public int Value
		{
			get
			{
				return this.progress;
			}

			set
			{
				// Any value outside the range, other than -1 itself, switches the control to
				// indeterminate mode rather than clamping.
				if ((value != -1 && (value < this.minimum || value > this.maximum)))
				{
					this.progress = -1;
				}
				else
				{
					this.progress = value;
				}

				this.Refresh();
			}
		}

		[Category("Additional Appearance")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool Spinning
		{
			get
			{
				return this.timer.Enabled;
			}

			set
			{
				this.timer.Enabled = value;
			}
		}

		[Browsable(true)]
		[DefaultValue(1f)]
		[Category("Additional Appearance")]
		public float Speed
		{
			get
			{
				return this.speed;
			}
			set
			{
				// Clamps to 0.1 through 10. At 1 the angle gains 6 degrees per 20 ms tick.
				if (value <= 0f)
				{
					this.speed = 0.1f;
				}
				else if (value > 10f)
				{
					this.speed = 10f;
				}
				else
				{
					this.speed = value;
				}
			}
		}

		[Category("Additional Appearance")]
		[DefaultValue(0)]
		[Browsable(true)]
		public int Minimum
		{
			get
			{
				return this.minimum;
			}

			set
			{
				// Keeps the minimum at least 0 and at least one below the maximum, so the
				// percentage in the paint code never divides by zero.
				if (value < 0)
				{
					this.minimum = 0;
				}
				else if (value >= this.maximum)
				{
					this.minimum = this.maximum - 1;
				}
				else
				{
					this.minimum = value;
				}

				if (this.progress != -1 && this.progress < this.minimum)
				{
					this.progress = this.minimum;
				}

				this.Refresh();
			}
		}

		[DefaultValue(100)]
		[Category("Additional Appearance")]
		[Browsable(true)]
		public int Maximum
		{
			get
			{
				return this.maximum;
			}

			set
			{
				// A maximum at or below the minimum becomes minimum + 1, which keeps the range
				// non-empty.
				if (value <= this.minimum)
				{
					this.maximum = this.minimum+1;
				}
				else
				{
					this.maximum = value;
				}

				if (this.progress > this.maximum)
				{
					this.progress = this.maximum;
				}
				this.Refresh();
			}
		}

		#endregion

		#region Public Methods and Operators

		public void Reset()
		{
			// Also leaves indeterminate mode, because progress becomes a real value.
			this.progress = this.minimum;
			this.angle = 270f;
			this.Refresh();
		}

		#endregion

		#region Methods

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!this.DesignMode)
			{
				// Attached only at run time, so the designer shows a still ring.
				this.timer.Tick += (s, a) =>
				{
					this.angle += this.speed * 6f;
					this.Invalidate();
				};
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
			// Stroke width and padding scale with the control width. For the default 16 px, the
			// pen is 3.2 px wide and the padding is 2, so the arc fits a box at (2,2) sized 11x11.
			using (var ringPen = new Pen(this.ContentsColorSet.Normal, this.Width / 5f))
			{
				var padding = (int) Math.Ceiling(this.Width / 10f);
				pevent.Graphics.SmoothingMode = SmoothingMode.HighQuality;
				if (this.progress != -1)
				{
					var progressPercentage = (float) (this.progress - this.minimum) / (this.maximum - this.minimum);
					// The sweep grows from 30 degrees at the minimum to 330 at the maximum. At 50%
					// it is 30 + 150 = 180 degrees.
					var dynamicSweepAngle = 30f + 300f * progressPercentage;
					pevent.Graphics.DrawArc(ringPen, padding, padding, this.Width - 2 * padding - 1, this.Height - 2 * padding - 1, this.angle, dynamicSweepAngle);
				}
				else
				{
					// Draws 13 segments of 15 degrees each, trailing backward from the current
					// angle. Alpha falls with integer math from 290, clamped to 255, down to 0.
					// For example, i=30 gives 290 - 48 = 242.
					for (var i = 0; i <= 180; i += 15)
					{
						var fadeOut = 290 - i * 290 / 180;
						if (fadeOut > 255)
						{
							fadeOut = 255;
						}
						else if (fadeOut < 0)
						{
							fadeOut = 0;
						}

						var shadedColor = Color.FromArgb(fadeOut, ringPen.Color);
						using (var segmentPen = new Pen(shadedColor, ringPen.Width))
						{
							var startAngle = this.angle - (i - 30);
							var sweepAngle = -15f;
							pevent.Graphics.DrawArc(segmentPen, padding, padding, this.Width - 2 * padding - 1, this.Height - 2 * padding - 1, startAngle, sweepAngle);
						}
					}
				}
			}
		}

		#endregion

	}
}
