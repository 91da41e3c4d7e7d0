/*
 * Draws a horizontal row of arrow-shaped steps, one per Step in StepItems. The step at
 * CurrentIndex, the steps before it and the steps after it each get their own colour.
 * StepItemCollection holds a back-reference to the indicator and invalidates it on each add,
 * insert or remove, so those changes repaint without extra calls. All drawing happens in
 * OnPaintBackground. A single step fills the whole control as one block instead of an arrow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    public class StepIndicator : Control
    {
        private readonly StepItemCollection items;
        private int currentIndex;

        /// <summary>
        /// Gap in pixels between neighbouring arrows, taken out once per gap when the width is
        /// shared out.
        /// </summary>
        private readonly int stepMargin = 3;
        private Color completedColor = Color.FromArgb(240, 240, 240);
        private Color currentColor = Color.FromArgb(40, 40, 40);
        private Color uncompletedColor = Color.FromArgb(220, 220, 220);

        public StepIndicator()
        {
            items = new StepItemCollection(this);
            ForeColor = Color.White;
            currentIndex = 0;
        }

        [Browsable(false)]
        public int CurrentIndex
        {
            get => currentIndex;
            set
            {
                // Clamps into 0..Count-1; with an empty collection the index stays 0.
                if (value <= 0)
                {
                    currentIndex = 0;
                }
                else if (value >= items.Count)
                {
                    currentIndex = Math.Max(items.Count - 1, 0);
                }
                else
                {
                    currentIndex = value;
                }

                Invalidate();
            }
        }

        [Category("Additional Appearance")]
        [Browsable(true)]
        public Color CompletedColor
        {
            get => completedColor;
            set
            {
                completedColor = value;
                Invalidate();
            }
        }

        [Category("Additional Appearance")]
        [Browsable(true)]
        public Color CurrentColor
        {
            get => currentColor;
            set
            {
                currentColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public Color UncompletedColor
        {
            get => uncompletedColor;
            set
            {
                uncompletedColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Content serialization makes the designer save the individual steps into the read-only
        /// collection instead of replacing it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(true)]
        [Category("Additional Appearance")]
        public StepItemCollection StepItems => items;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            using (var b = new SolidBrush(BackColor))
            {
                pevent.Graphics.FillRectangle(b, ClientRectangle);
            }

            // With no steps, only the background colour is painted.
            if (items.Count <= 0)
            {
                return;
            }

            if (items.Count.Equals(1))
            {
                using (var b = new SolidBrush(currentColor))
                {
                    pevent.Graphics.FillRectangle(b, ClientRectangle);
                }

                TextRenderer.DrawText(pevent.Graphics, items[0].Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            else
            {
                var itemIndex = 0;
                // The width is shared equally after removing the gaps: 300 pixels and three steps
                // give (300 - 6) / 3 = 98 each, at x = 0, 101 and 202.
                var stepWidth = (float) (Width - stepMargin * (items.Count - 1)) / items.Count;
                pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (Step item in items)
                {
                    var rect = new RectangleF(itemIndex * (stepWidth + stepMargin), 0, stepWidth, Height);
                    // The type arrays give five points for the first step and six for the rest.
                    // They must match the count MakeStepArrowPoints returns, or the GraphicsPath
                    // constructor throws. Type 0 starts the figure and 1 draws a line.
                    using (var path = new GraphicsPath(GraphicPathes.MakeStepArrowPoints(rect, itemIndex == 0),
                        itemIndex == 0 ? new byte[] {0, 1, 1, 1, 1} : new byte[] {0, 1, 1, 1, 1, 1}))
                    using (var b = new SolidBrush(itemIndex == currentIndex
                        ? currentColor
                        : (itemIndex > currentIndex ? uncompletedColor : completedColor)))
                    {
                        pevent.Graphics.FillPath(b, path);
                    }

                    // The label box starts Height/2 pixels into the step and is narrowed by the
                    // same amount; long text ends in an ellipsis.
                    TextRenderer.DrawText(pevent.Graphics, item.Text, Font,
                        new Rectangle((int) rect.Left + Height / 2, 0, (int) rect.Width - Height / 2, Height),
                        ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                    itemIndex++;
                }
            }
        }
    }
}
