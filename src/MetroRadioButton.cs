/*
 * A radio button drawn entirely by its own OnPaint. It draws a 12 px ring on the left edge, and
 * when the control is checked it adds a filled dot. The dot colour comes from the contents colour
 * set, chosen by mouse-down and hover flags that the mouse overrides keep. The text is laid out to
 * the right of the ring.
 */
namespace Rensato.Caldavio.Ui.Controls
{
	#region

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	#endregion

	public class MetroRadioButton : RadioButton, IStylistable
	{
		#region Fields

		private ColorSet backgroundColorSet;

		private ColorSet contentsColorSet;

		private bool isMouseOver;

		private bool isMouseDown;

		private Color borderColor = Color.Black;

		#endregion

		#region Constructors and Destructors

		public MetroRadioButton()
		{
			// UserPaint hands all drawing to OnPaint. Double buffering avoids flicker from the
			// full background fill.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
			// Built from the BackColor at construction time, so later BackColor changes do not
			// update this set.
			this.backgroundColorSet = new ColorSet(this.BackColor);
			this.contentsColorSet = new ColorSet(Color.Black);
		}

		#endregion

		#region Public Properties

		public Color BorderColor
		{
			get
			{
				return this.borderColor;
			}
			set
			{
				this.borderColor = value;
				this.Invalidate();
			}
		}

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

		#endregion

		#region Public Methods and Operators

		public virtual void LoadDefaultStyle()
		{
			Stylist.SetDefaultStyles(this);
		}

		public void UpdateColors()
		{
		}

		#endregion

		#region Methods

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);

			pevent.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			pevent.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			pevent.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

			using (var brush = new SolidBrush(this.BackColor))
			{
				pevent.Graphics.FillRectangle(brush, this.ClientRectangle);
			}

            using (var pen = new Pen(this.borderColor))
            {
                // The ring is 12x12 and vertically centred, with its centre at (6, Height/2).
                var circleRectangle = new Rectangle(0, this.Height / 2 - 6, 12, 12);

                pevent.Graphics.DrawEllipse(pen, circleRectangle);
            }

			if (this.Checked)
			{
				// Press takes priority over hover, since the mouse is over the control while it is
				// down.
				var fillColor = this.isMouseDown ? this.contentsColorSet.Pressed : this.isMouseOver
									? this.contentsColorSet.HotTracked
									: this.contentsColorSet.Normal;
				using (var brush = new SolidBrush(fillColor))
				{
					// The 6x6 dot spans 3 to 9 horizontally and has the same centre as the ring.
					var circleRectangle = new Rectangle(3, this.Height / 2 - 3, 6, 6);

					pevent.Graphics.FillEllipse(brush, circleRectangle);
				}
			}

			// Smoothing is reset before the text is drawn with TextRenderer. The text starts at
			// x=16, past the 12 px ring plus a gap, and ends in an ellipsis if it is too long.
			pevent.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
			var textRectangle = new Rectangle(16, 0, this.Width - 16, this.Height);
			TextRenderer.DrawText(pevent.Graphics, this.Text, this.Font, textRectangle, this.ForeColor, DrawingHelper.GetTextFormatFlags(this.TextAlign) | TextFormatFlags.EndEllipsis);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.isMouseOver = true;
			// Entering or leaving the control clears the pressed state, so a press that ended
			// outside the control does not stay shown.
			this.isMouseDown = false;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.isMouseOver = false;
			this.isMouseDown = false;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.isMouseDown = false;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.isMouseDown = true;
		}

		#endregion
	}
}
