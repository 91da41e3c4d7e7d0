/*
 * A checkbox that paints itself: OnPaint fills the client area with BackColor and outlines a small
 * box centred vertically. When checked, it draws a tick or a filled square inside the box, then
 * draws the text to the right of it. The mouse overrides record hover and press state, and OnPaint
 * reads that state to pick the mark's colour from contentsColorSet. BorderColor and UseNormalShape
 * both repaint when set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    [ToolboxBitmap(typeof(CheckBox))]
    public class MetroCheckbox : CheckBox, IStylistable
    {
        private readonly ColorSet backgroundColorSet;
        private readonly ColorSet contentsColorSet;

        private Color borderColor = Color.Black;
        private bool useNormalShape = true;

        public MetroCheckbox()
        {
            // UserPaint hands all drawing to OnPaint, and AllPaintingInWmPaint with DoubleBuffer
            // paints in one buffered pass to avoid flicker; UpdateStyles applies the new flags.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            // The background set is seeded with the BackColor the control has at construction
            // time.
            this.backgroundColorSet = new ColorSet(this.BackColor);
            this.contentsColorSet = new ColorSet(Color.Black);
        }

        [Category("Additional Appearance")]
        [Browsable(true)]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                // Unlike UseNormalShape, this setter repaints even when the value is unchanged.
                borderColor = value;
                Invalidate();
            }
        }

        [Category("Additional Appearance")]
        [Browsable(true)]
        public bool UseNormalShape
        {
            get { return useNormalShape; }
            set
            {
                if (useNormalShape != value)
                {
                    useNormalShape = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public ColorSet BackgroundColorSet
        {
            get { return backgroundColorSet; }
        }

        [Browsable(false)]
        public ColorSet ContentsColorSet
        {
            get { return contentsColorSet; }
        }

        /// <summary>
        /// Virtual so subclasses can replace the defaults; this version passes the control itself
        /// to Stylist.SetDefaultStyles.
        /// </summary>
        public virtual void LoadDefaultStyle()
        {
            Stylist.SetDefaultStyles(this);
        }


        public void UpdateColors()
        {
        }

        #region drawing

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                // Filling the whole client area paints over whatever base.OnPaint drew.
                pevent.Graphics.FillRectangle(brush, ClientRectangle);
            }

            using (Pen pen = new Pen(borderColor))
            {
                // The 12 by 12 box is centred vertically: at Height 20 its top is y 4.
                // DrawRectangle covers width plus one pixel, so the outline spans x 0 to 12.
                Rectangle rectangle = new Rectangle(0, Height / 2 - 6, 12, 12);
                pevent.Graphics.DrawRectangle(pen, rectangle);
            }

            if (Checked)
            {
                // The first matching state wins: indeterminate always uses the border colour, and
                // pressed outranks hover, since isMouseOver stays true during a press.
                Color checkColor = CheckState == CheckState.Indeterminate ? borderColor : isMouseDown ? contentsColorSet.Pressed : isMouseOver ? contentsColorSet.HotTracked : contentsColorSet.Normal;

                if (useNormalShape)
                {
                    using (new UseAntiAlias(pevent.Graphics))
                    {
                        using (Pen pen = new Pen(checkColor, 2f))
                        {
                            pen.StartCap = LineCap.Round;
                            pen.EndCap = LineCap.Round;
                            // The tick sits one pixel below the box's top, so it moves with the box
                            // as the control's height changes: y 5 at Height 20.
                            Rectangle rect = new Rectangle(0, Height / 2 - 5, 9, 9);
                            // The type array lists a start point and two line points, so the
                            // points returned for the tick must number exactly three.
                            using (GraphicsPath path = new GraphicsPath(GraphicPathes.MakeCheckPoints(rect.Top, rect.Left), new byte[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                            {
                                pevent.Graphics.DrawPath(pen, path);
                            }
                        }
                    }
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(checkColor))
                    {
                        // The square is inset inside the outline: at Height 20 it spans x 2 to 11
                        // and y 6 to 15, within the box's 0 to 12 by 4 to 16.
                        Rectangle rect = new Rectangle(2, Height / 2 - 4, 9, 9);
                        pevent.Graphics.FillRectangle(brush, rect);
                    }
                }
            }

            {
                // Text starts at x 16, clear of the box, and the width shrinks by the same 16.
                // EndEllipsis trims text that does not fit.
                Rectangle textRect = new Rectangle(16, 0, Width - 16, Height);
                TextRenderer.DrawText(pevent.Graphics, Text, Font, textRect, ForeColor, DrawingHelper.GetTextFormatFlags(TextAlign) | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// These flags are read only in OnPaint, where they choose the colour of the check mark.
        /// </summary>
        private bool isMouseOver;
        private bool isMouseDown;

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseOver = true;
            // Entering clears the pressed flag, so a press begun outside the control does not show
            // as pressed here.
            isMouseDown = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseOver = false;
            isMouseDown = false;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isMouseDown = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            isMouseDown = true;
        }

        #endregion
    }
}
