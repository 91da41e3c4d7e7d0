/*
 * Draws a bulb-and-tube thermometer. A red column rises from the bulb in proportion to where Value
 * sits between MinimumValue and MaximumValue, and a click on the tube sets Value. OnPaint and
 * OnMouseClick both work out the tube rectangle from the control width and padding, using the same
 * even-rounded half-width rule, so a layout change in one must be copied to the other. Switching
 * Unit rescales the range and the current value together. Every setter that changes state calls
 * Invalidate to request a repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls.Controls
{
    public class Thermometer : Control
    {
        private TemperatureUnit unit;
        private float value;
        private float minimumValue = 0;

        private readonly bool showUnit = true;
        private float maximumValue = 100;
        /// <summary>
        /// Fill colour for the bulb and the rising column; one brush is made from it on each paint.
        /// </summary>
        private Color contentColor = Color.FromArgb(237, 32, 39);
        private bool isEditable = true;

        public Thermometer()
        {
            // Double buffering keeps the full redraw that follows every Invalidate from
            // flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        [Browsable(true)]
        [DefaultValue(typeof(TemperatureUnit), "Celsius")]
        [Category("Additional Appearance")]
        public TemperatureUnit Unit
        {
            get => unit;
            set
            {
                // The change guard matters: without it, setting the same unit twice would convert
                // the numbers a second time.
                if (unit != value)
                {
                    unit = value;
                    // Fahrenheit converts the three figures up, and any other unit takes the
                    // Celsius conversion down. The fields are written directly, past Value's
                    // clamp. Both maps are increasing and linear, so value stays between the
                    // bounds: 0..100 with value 40 becomes 32..212 with 104.
                    if (value == TemperatureUnit.Fahrenheit)
                    {
                        maximumValue = ConvertToFahrenheit(maximumValue);
                        minimumValue = ConvertToFahrenheit(minimumValue);
                        this.value = ConvertToFahrenheit(this.value);
                    }
                    else
                    {
                        maximumValue = ConvertToCelsius(maximumValue);
                        minimumValue = ConvertToCelsius(minimumValue);
                        this.value = ConvertToCelsius(this.value);
                    }

                    Invalidate();
                }
            }
        }

        [Category("Additional Appearance")]
        [Browsable(true)]
        public float Value
        {
            get => value;
            set
            {
                // Out-of-range input is clamped, not rejected: with range 0..100, 150 stores 100
                // and -5 stores 0. The check compares the raw input, so setting 150 again
                // re-clamps and repaints.
                if (this.value != value)
                {
                    if (value > maximumValue)
                    {
                        this.value = maximumValue;
                    }
                    else if (value < minimumValue)
                    {
                        this.value = minimumValue;
                    }
                    else
                    {
                        this.value = value;
                    }

                    Invalidate();
                }
            }
        }

        [Category("Additional Appearance")]
        [Browsable(true)]
        public float MinimumValue
        {
            get => minimumValue;
            set
            {
                // The current value is left as it is; only the Value setter clamps.
                if (minimumValue != value)
                {
                    minimumValue = value;
                    Invalidate();
                }
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public float MaximumValue
        {
            get => maximumValue;
            set
            {
                if (maximumValue != value)
                {
                    maximumValue = value;
                    Invalidate();
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The whole layout is derived from the size, so any resize needs a full repaint.
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (isEditable)
            {
                // Rebuilds the tube rectangle exactly as OnPaint does before stretching it into
                // the bulb. Half the drawable width is bumped to the next even number when odd (90
                // gives 45, then 46). It is inset by half of itself from the left and top and ends
                // where the square bulb begins.
                var drawWidth = Width - Padding.Horizontal;
                var outlineCenterWidth = (drawWidth / 2 % 2) == 0 ? drawWidth / 2 : drawWidth / 2 + 1;
                var scaleRect = new Rectangle(Padding.Left + outlineCenterWidth / 2, Padding.Top + outlineCenterWidth / 2,
                    outlineCenterWidth, Height - drawWidth - Padding.Vertical - outlineCenterWidth / 2);
                if (scaleRect.Contains(e.Location))
                {
                    // Worked example with width 100, height 300, no padding and range 0..100. The
                    // tube spans y 25..200 (height 175), and a click at y 130 gives (200 - 130) /
                    // 175 = 0.4, so Value becomes 40.
                    var heightRatio = (float) (scaleRect.Bottom - e.Location.Y) / scaleRect.Height;
                    // Convert.ToInt32 rounds to the nearest whole number (halves to even), so
                    // clicks only give integral values.
                    Value = Convert.ToInt32((maximumValue - minimumValue) * heightRatio + minimumValue);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Ring thickness scales with width by integer division, so a 100-pixel-wide control
            // gives 5; each layer below is inset by twice this.
            var outlineWidth = Width / 20;

            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            var ctrlRect = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal,
                Height - Padding.Vertical);

            // Below 20 pixels in either direction nothing is drawn, not even the white background.
            if (ctrlRect.Width < 20 || ctrlRect.Height < 20) return;
            e.Graphics.FillRectangle(Brushes.White, ctrlRect);

            // The bulb is a square as wide as the drawable area, resting on the bottom padding;
            // the tube takes the height above it.
            var bulbRect = new Rectangle(Padding.Left, Height - Padding.Bottom - (Width - Padding.Horizontal),
                Width - Padding.Horizontal,
                Width - Padding.Horizontal);
            var outlineCenterWidth = (bulbRect.Width / 2 % 2) == 0 ? bulbRect.Width / 2 : bulbRect.Width / 2 + 1;
            var outlineCenterHeaderRect = new Rectangle(Padding.Left + outlineCenterWidth / 2, Padding.Top,
                outlineCenterWidth, outlineCenterWidth + 1);
            var outlineCenterBodyRect = new Rectangle(Padding.Left + outlineCenterWidth / 2, Padding.Top + outlineCenterWidth / 2,
                outlineCenterWidth, Height - bulbRect.Height - Padding.Vertical - outlineCenterWidth / 2);
            var minPoint = new Point(outlineCenterBodyRect.Right, outlineCenterBodyRect.Bottom);
            var maxPoint = new Point(outlineCenterBodyRect.Right, outlineCenterBodyRect.Top);
            var valueHeight = minPoint.Y - maxPoint.Y;
            // Filled length of the tube in pixels: range 0..100 with value 40 over a 175-pixel
            // scale gives 70. A zero-width range gives an empty column instead of a division by
            // zero.
            var valueBarHeight = maximumValue - minimumValue != 0
                ? (value - minimumValue) / (maximumValue - minimumValue) * valueHeight
                : 0;
            // The tube is lengthened by the bulb radius only after minPoint and maxPoint are
            // fixed. It then overlaps into the bulb so the shapes join, while the scale still ends
            // at the bulb's top edge.
            outlineCenterBodyRect.Height += bulbRect.Width / 2;

            // draw outline first
            e.Graphics.FillEllipse(Brushes.DimGray, bulbRect);
            e.Graphics.FillPie(Brushes.DimGray, outlineCenterHeaderRect, -180, 180);
            e.Graphics.FillRectangle(Brushes.DimGray, outlineCenterBodyRect);

            // Each layer is an inset copy of the one before: gray outline, then white interior,
            // then coloured content. Here the tube body is only narrowed, so its white still
            // reaches down into the bulb.
            bulbRect.Inflate(-outlineWidth * 2, -outlineWidth * 2);
            outlineCenterHeaderRect.Inflate(-outlineWidth * 2, -outlineWidth * 2);
            outlineCenterBodyRect.Inflate(-outlineWidth * 2, 0);

            e.Graphics.FillEllipse(Brushes.White, bulbRect);
            e.Graphics.FillPie(Brushes.White, outlineCenterHeaderRect, -180, 180);
            e.Graphics.FillRectangle(Brushes.White, outlineCenterBodyRect);

            bulbRect.Inflate(-outlineWidth * 2, -outlineWidth * 2);
            outlineCenterBodyRect.Inflate(-outlineWidth, -outlineWidth);

            var rectValue = new RectangleF(outlineCenterBodyRect.Left, minPoint.Y - valueBarHeight,
                outlineCenterBodyRect.Width, valueBarHeight);

            // draw content
            using (var b = new SolidBrush(contentColor))
            {
                e.Graphics.FillEllipse(b, bulbRect);
                // Bridges the bottom of the scale and the bulb with a couple of pixels of overlap,
                // so the column looks joined to the bulb even at the minimum value.
                e.Graphics.FillRectangle(b, outlineCenterBodyRect.Left, minPoint.Y - 1, outlineCenterBodyRect.Width,
                    outlineCenterBodyRect.Height - valueHeight + 2);
                e.Graphics.FillRectangle(b, rectValue);
            }

            // The range labels sit right of the tube: the minimum at the scale's bottom point, the
            // maximum at its top.
            TextRenderer.DrawText(e.Graphics, minimumValue.ToString(), Font, minPoint, ForeColor,
                TextFormatFlags.Bottom);
            TextRenderer.DrawText(e.Graphics, maximumValue.ToString(), Font, maxPoint, ForeColor,
                TextFormatFlags.Default);
            // The readout font size is a third of the inner bulb width; the font is created and
            // disposed on each paint.
            using (var valueFont = new Font(Font.FontFamily, bulbRect.Width / 3))
            {
                TextRenderer.DrawText(e.Graphics, value.ToString(), valueFont, bulbRect,
                    Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        private float ConvertToFahrenheit(float celsius)
        {
            // A linear conversion, e.g. 37 °C gives 98.6 °F; ConvertToCelsius is its inverse apart
            // from float rounding.
            return celsius * 1.8f + 32;
        }

        private float ConvertToCelsius(float fahrenheit)
        {
            return (fahrenheit - 32) / 1.8f;
        }
    }
}
