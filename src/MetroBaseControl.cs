/*
 * Provides a double-buffered, user-painted control base that tracks hover, press and selection and
 * colours itself from two colour sets. Mouse enter, down, up and leave handlers update the shared
 * flags. When a background set exists, they also pick BackColor from its hot-tracked, pressed,
 * selected or normal entry. CurrentContentsColor derives the foreground from the same flags for
 * derived classes to draw with. The background set exists only when the constructor asks for it,
 * and only its changes trigger UpdateColors. Background painting adds optional one-pixel border
 * lines chosen by flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    ///     Represents the base custom control class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class MetroBaseControl : Control, ISelectable, IStylistable
    {
        /// <summary>
        /// Null when the control is built without background colours; the colour-switching code
        /// checks it before touching BackColor, leaving BackColor to the caller.
        /// </summary>
        private readonly ColorSet backgroundColorSet;
        /// <summary>
        /// Created in the constructor from black; no handler is attached to its changes, unlike the
        /// background set.
        /// </summary>
        private readonly ColorSet contentsColorSet;
        private Color borderColor = Color.Black;
        private BorderLine borderLine = BorderLine.Left | BorderLine.Right | BorderLine.Top | BorderLine.Bottom;
        private bool isMouseOver;
        private bool isMouseDown;
        private bool isSelected;
        private bool showBorder;
        /// <summary>
        /// Location of the last press in client coordinates; reset to (0, 0) when the press ends or
        /// the mouse enters or leaves.
        /// </summary>
        private Point mouseDownPoint;
        protected MetroBaseControl() : this(true)
        {
        }

        protected MetroBaseControl(bool useBackgroundColor)
        {
            // UserPaint with AllPaintingInWmPaint and double buffering routes all drawing through
            // the paint handlers and draws off screen to avoid flicker; UpdateStyles applies these
            // bits at once.
            SetStyle(ControlStyles.UserPaint
                     | ControlStyles.AllPaintingInWmPaint
                     | ControlStyles.DoubleBuffer,
                true);
            UpdateStyles();
            contentsColorSet = new ColorSet(Color.Black);

            if (useBackgroundColor)
            {
                // Built from BackColor as it is at construction, then subscribed so any change in
                // the set reapplies colours through OnColorSetChanged.
                backgroundColorSet = new ColorSet(BackColor);
                backgroundColorSet.ColorChanged += OnColorSetChanged;
            }
        }

        /// <summary>
        ///     Sets or gets the color of the border when it's showing.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof (Color), "Black")]
        [Category("Additional Appearance")]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        ///     Sets or gets a value that indicates whether to show border.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("Additional Appearance")]
        public virtual bool ShowBorder
        {
            get { return showBorder; }
            set
            {
                if (showBorder != value)
                {
                    showBorder = value;
                    Invalidate();
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Additional Appearance")]
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // fix background color
                if (backgroundColorSet != null)
                {
                    // Hover takes precedence over selection: while the pointer is over the control
                    // the hot-tracked colour stays, and OnMouseLeave applies the selected or
                    // normal colour later.
                    if (isMouseOver)
                    {
                        BackColor = backgroundColorSet.HotTracked;
                    }
                    else
                    {
                        if (!value)
                        {
                            BackColor = backgroundColorSet.Normal;
                        }
                        else
                        {
                            BackColor = backgroundColorSet.Selected;
                        }
                    }
                }
                // Repaints even without a background set, because CurrentContentsColor also
                // depends on the selection flag.
                Invalidate();
            }
        }

        [Category("Additional Appearance")]
        [Browsable(true)]
        [DefaultValue(false)]
        public BorderLine BorderLine
        {
            get { return borderLine; }
            set
            {
                if (borderLine != value)
                {
                    borderLine = value;
                    Invalidate();
                }
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Additional Appearance")]
        public virtual ColorSet BackgroundColorSet
        {
            get { return backgroundColorSet; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Additional Appearance")]
        public virtual ColorSet ContentsColorSet
        {
            get { return contentsColorSet; }
        }

        /// <summary>
        ///     Gets a value that indicates whether the mouse button is down or not.
        /// </summary>
        [Browsable(false)]
        public bool IsMouseDown
        {
            get { return isMouseDown; }
        }

        /// <summary>
        ///     Gets a value that indicates the Point where the mouse down occurred.
        /// </summary>
        [Browsable(false)]
        public Point MouseDownPoint
        {
            get { return mouseDownPoint; }
        }

        [Browsable(false)]
        public virtual Color CurrentContentsColor
        {
            get
            {
                // Priority order: disabled, then pressed, then hot-tracked, then selected, then
                // normal; an enabled, selected control under a pressed mouse returns Pressed.
                if (contentsColorSet != null)
                {
                    if (Enabled)
                    {
                        if (!isMouseDown)
                        {
                            if (!isMouseOver)
                            {
                                return isSelected ? contentsColorSet.Selected : contentsColorSet.Normal;
                            }
                            return contentsColorSet.HotTracked;
                        }
                        return contentsColorSet.Pressed;
                    }
                    return contentsColorSet.Disabled;
                }
                return Color.Black;
            }
        }

        /// <summary>
        ///     Gets a value that indicates whether the mouse is over or not.
        /// </summary>
        [Browsable(false)]
        protected bool IsMouseOver
        {
            get { return isMouseOver; }
        }

        /// <summary>
        /// Uses only the enabled and selected state, ignoring hover and press, so a colour-set
        /// change during hover replaces the hot-tracked colour until the next mouse event.
        /// </summary>
        public virtual void UpdateColors()
        {
            if (backgroundColorSet != null)
            {
                if (!Enabled)
                {
                    BackColor = backgroundColorSet.Disabled;
                }
                else
                {
                    if (!isSelected)
                    {
                        if (BackColor != backgroundColorSet.Normal)
                        {
                            BackColor = backgroundColorSet.Normal;
                        }
                    }
                    else
                    {
                        BackColor = backgroundColorSet.Selected;
                    }
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // Entering always starts in the hover state, with any earlier press flag and point
            // cleared.
            isMouseOver = true;
            isMouseDown = false;
            mouseDownPoint = new Point(0, 0);

            if (backgroundColorSet != null)
            {
                BackColor = backgroundColorSet.HotTracked;
            }
            Invalidate();
            // The base event is raised after the flags and colour change, so MouseEnter handlers
            // already see the new state.
            base.OnMouseEnter(e);
        }


        protected override void OnMouseLeave(EventArgs e)
        {
            // Here the base event runs before the flags are cleared, so MouseLeave and MouseUp
            // handlers still see the old hover and press state.
            base.OnMouseLeave(e);
            isMouseOver = false;
            isMouseDown = false;
            mouseDownPoint = new Point(0, 0);

            if (backgroundColorSet != null)
            {
                if (isSelected)
                {
                    BackColor = backgroundColorSet.Selected;
                }
                else
                {
                    BackColor = backgroundColorSet.Normal;
                }
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isMouseDown = false;
            mouseDownPoint = new Point(0, 0);

            if (backgroundColorSet != null)
            {
                // After release the colour falls back by priority: hot-tracked if the pointer is
                // still over, else selected, else normal.
                if (isMouseOver)
                {
                    BackColor = backgroundColorSet.HotTracked;
                }
                else if (isSelected)
                {
                    BackColor = backgroundColorSet.Selected;
                }
                else
                {
                    BackColor = backgroundColorSet.Normal;
                }
            }
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The press location is stored before MouseDown is raised, so handlers can read
            // MouseDownPoint; ClosableButton.DoMouseDown's synthetic press also takes this path.
            isMouseDown = true;
            mouseDownPoint = e.Location;

            if (backgroundColorSet != null)
            {
                BackColor = backgroundColorSet.Pressed;
            }
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Enabling sets the normal colour even for a selected control; the selected colour
            // returns with the next selection change or mouse event.
            if (backgroundColorSet != null)
            {
                if (Enabled)
                {
                    BackColor = backgroundColorSet.Normal;
                }
                else
                {
                    BackColor = backgroundColorSet.Disabled;
                }
                Invalidate();
            }
            if (contentsColorSet != null)
            {
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);

            // Right and bottom lines use Width-1 and Height-1, because a line drawn at Width or
            // Height would fall outside the client area.
            if (showBorder)
            {
                using (var pen = new Pen(BorderColor))
                {
                    // Each side is tested on its own, so any combination of BorderLine flags draws
                    // exactly those sides; the field starts with all four.
                    if (borderLine.HasFlag(BorderLine.Left))
                    {
                        pevent.Graphics.DrawLine(pen, 0, 0, 0, Height);
                    }
                    if (borderLine.HasFlag(BorderLine.Right))
                    {
                        pevent.Graphics.DrawLine(pen, Width - 1, 0, Width - 1, Height);
                    }
                    if (borderLine.HasFlag(BorderLine.Top))
                    {
                        pevent.Graphics.DrawLine(pen, 0, 0, Width, 0);
                    }
                    if (borderLine.HasFlag(BorderLine.Bottom))
                    {
                        pevent.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
                    }
                }
            }
        }

        private void OnColorSetChanged(object sender, EventArgs e)
        {
            // Reapplies the enabled and selected colour and repaints, so edits to the background
            // set show immediately.
            UpdateColors();
            Invalidate();
        }

        #region ISelectable Members

        /// <summary>
        /// Explicit ISelectable member that forwards to Control.Tag, so both names read and write
        /// the same object.
        /// </summary>
        object ISelectable.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        #endregion
    }
}
