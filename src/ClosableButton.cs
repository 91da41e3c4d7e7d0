/*
 * Draws a text button that can show a small cross near its right edge and raises closing events
 * when that cross is clicked. The text is painted in the current contents color, and the cross
 * appears only while the mouse is over or pressed. A left click inside a slightly padded box
 * around the cross runs Close, which raises ButtonClosing so handlers can cancel and otherwise
 * raises ButtonClosed. With AutoSize on, the width follows the measured text plus room for the
 * cross and margins, and is recomputed when the text, size or font changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    ///     Represents closable button
    /// </summary>
    public class ClosableButton : MetroBaseButton
    {
        /// <summary>
        /// Layout sizes in pixels: the gap after the text, the margin between the cross and the
        /// right edge, and the cross's width and height.
        /// </summary>
        private readonly int contentMargin = 3;
        private readonly int sideMargin = 5;
        private readonly int buttonWidth = 8;
        private readonly int buttonHeight = 8;
        private string text = string.Empty;
        private bool autoSize = true;
        private bool isClosable = true;

        public ClosableButton()
        {
        }

        [Category("Additional Appearance")]
        [Browsable(true)]
        public bool IsClosable
        {
            get { return isClosable; }
            set
            {
                if (isClosable != value)
                {
                    isClosable = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        ///     Sets or gets a value that indicates whether to auto adjust size or not.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Additional Appearance")]
        public override bool AutoSize
        {
            get { return autoSize; }
            set
            {
                if (autoSize != value)
                {
                    autoSize = value;
                    if (value)
                    {
                        // Example: text measuring 50 pixels with IsClosable on gives 50 + 8 + 10 +
                        // 3 = 71; with it off the 8 is left out.
                        Width = DrawingHelper.MeasureString(text, Font).Width
                                + (IsClosable ? buttonWidth : 0) + (sideMargin * 2) + contentMargin;
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        ///     Gets or sets the text associated with this control.
        /// </summary>
        [Category("Additional Appearance")]
        [Browsable(true)]
        public override string Text
        {
            get { return text; }
            set
            {
                text = value;
                AdjustWidth();
                Invalidate();
            }
        }

        public event CancelEventHandler ButtonClosing;

        public event EventHandler ButtonClosed;

        public void DoMouseDown(Point mouseLocation)
        {
            // Synthesises a single left-button press at the given point, so the base control
            // enters its pressed state as if the mouse went down there.
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, mouseLocation.X, mouseLocation.Y, 0));
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

            if (!string.IsNullOrEmpty(text))
            {
                // With a border the text box starts one pixel in; for example Width 71, Height 20
                // and zero padding give the rectangle (1, 0, 70, 20).
                var space = ShowBorder ? 1 : 0;
                var textRect = new Rectangle(space + TextPadding.Left, TextPadding.Top, Width - (space + TextPadding.Right),
                                             Height - TextPadding.Vertical);

                TextRenderer.DrawText(e.Graphics, text, Font, textRect, CurrentContentsColor,
                                      DrawingHelper.GetTextFormatFlags(TextAlignment) | TextFormatFlags.EndEllipsis);
            }

            if (IsClosable)
            {
                // The cross is drawn only on hover or press, so an idle closable button shows just
                // its text.
                if (IsMouseDown || IsMouseOver)
                {
                    using (var pen = new Pen(CurrentContentsColor, 2f))
                    {
                        pen.StartCap = LineCap.Flat;
                        pen.EndCap = LineCap.Flat;
                        // Centres the 8-pixel cross vertically: Height 20 gives top 6, so the
                        // diagonals run between (Width-13, 6) and (Width-5, 14).
                        var closeButtonTop = Height / 2 - buttonHeight / 2;
                        e.Graphics.DrawLine(pen,
                                            new Point(Width - sideMargin - buttonWidth, closeButtonTop),
                                            new Point(Width - sideMargin, closeButtonTop + buttonHeight));
                        e.Graphics.DrawLine(pen,
                                            new Point(Width - sideMargin, closeButtonTop),
                                            new Point(Width - sideMargin - buttonWidth, closeButtonTop + buttonHeight));
                    }
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button == MouseButtons.Left)
            {
                // The hit box reaches two pixels above the drawn cross and one pixel to its left;
                // Height 20 gives a 10 by 10 rectangle at x Width-14, y 4.
                var closeButtonTop = Height / 2 - buttonHeight / 2 - 2;
                var closeButtonArea = new Rectangle(Width - sideMargin - buttonWidth - 1, closeButtonTop, buttonWidth + 2,
                                           buttonHeight + 2);
                if (closeButtonArea.Contains(e.Location))
                {
                    if (IsClosable)
                    {
                        Close();
                    }
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Re-applies the auto width after any resize, so with AutoSize on, a width set from
            // outside is replaced by the measured width.
            AdjustWidth();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AdjustWidth();
        }

        protected void OnButtonClosing(CancelEventArgs eventArgs)
        {
            if (ButtonClosing != null)
            {
                ButtonClosing(this, eventArgs);
            }
        }

        private void AdjustWidth()
        {
            if (autoSize)
            {
                Width = DrawingHelper.MeasureString(text, Font).Width + buttonWidth + sideMargin * 2 + contentMargin;
            }
        }

        private void Close()
        {
            var eventArgs = new CancelEventArgs(false);
            OnButtonClosing(eventArgs);
            // If a handler sets Cancel, the method returns here and ButtonClosed is not raised;
            // the control itself is never hidden or removed by this method.
            if (eventArgs.Cancel == true)
            {
                return;
            }
            
            if (ButtonClosed != null)
            {
                ButtonClosed(this, new EventArgs());
            }
        }
    }
}
