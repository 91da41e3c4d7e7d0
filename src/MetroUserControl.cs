/*
 * Runs a panel that handles its own vertical and horizontal scroll messages, working out, clamping
 * and applying each new scroll position itself. It also lays two MetroScrollBar children over its
 * right and bottom edges. On each resize it places those bars along the edges. For each axis it
 * shows a bar only when some other child reaches past the client area, copying the panel's
 * SmallChange, LargeChange, Minimum and Maximum onto it. Dragging an overlay bar writes its value
 * back into VerticalScroll or HorizontalScroll, so both bar fields must exist before the first
 * resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Rensato.Caldavio.Ui.Controls {

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class MetroUserControl : Panel {

        /// <summary>
        /// Designer container that Dispose releases only when it is not null.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Overlay bar on the right edge; its Scroll event feeds VerticalScroll, and OnResize sets
        /// its bounds and visibility.
        /// </summary>
        private MetroScrollBar verticalScrollBar;
        /// <summary>
        /// Overlay bar on the bottom edge; its Scroll event feeds HorizontalScroll, and OnResize
        /// sets its bounds and visibility.
        /// </summary>
        private MetroScrollBar horizontalScrollBar;

        public MetroUserControl() {
            // Must run first: setting Size inside it raises OnResize, which dereferences both bar
            // fields, so they are created before that.
            InitializeComponent();

            this.VScroll = true;
            this.HScroll = true;
        }
  
        protected override void WndProc(ref Message msg) {
            // Messages addressed to any other window handle go to the base handler untouched.
            if (msg.HWnd != this.Handle) {
                base.WndProc(ref msg);
                return;
            }

            switch (msg.Msg) {
                case WinApi.WM_VSCROLL:
                    // A nonzero LParam names the scroll bar control window that sent the message,
                    // so only the panel's own standard bar is handled here; the break hands all
                    // other cases to base.WndProc.
                    if (msg.LParam != IntPtr.Zero) { break; }
                    try {
                        int oldPos = this.VerticalScroll.Value;
                        int newPos = oldPos;
                        // The low word of WParam gives the request code; EndScroll and unknown
                        // codes match no case below, so newPos stays equal to oldPos.
                        ScrollEventType eventType = GetScrollEventType(msg.WParam);

                        switch (eventType) {
                            case ScrollEventType.SmallDecrement:
                                newPos = oldPos - this.VerticalScroll.SmallChange;
                                break;
                            case ScrollEventType.SmallIncrement:
                                newPos = oldPos + this.VerticalScroll.SmallChange;
                                break;
                            case ScrollEventType.LargeDecrement:
                                newPos = oldPos - this.VerticalScroll.LargeChange;
                                break;
                            case ScrollEventType.LargeIncrement:
                                newPos = oldPos + this.VerticalScroll.LargeChange;
                                break;
                            case ScrollEventType.First:
                                newPos = this.VerticalScroll.Minimum;
                                break;
                            case ScrollEventType.Last:
                                newPos = this.VerticalScroll.Maximum;
                                break;
                            case ScrollEventType.ThumbTrack:
                                // For thumb requests the target position is carried in the high
                                // word of WParam rather than derived from the current value.
                                newPos = WinApi.HiWord((int)msg.WParam);
                                break;
                            case ScrollEventType.ThumbPosition:
                                newPos = WinApi.HiWord((int)msg.WParam);
                                break;
                        }

                        // Clamps to the range, e.g. Value 5 with SmallChange 10 and Minimum 0
                        // gives -5, stored as 0.
                        if (newPos < this.VerticalScroll.Minimum) {
                            newPos = this.VerticalScroll.Minimum;
                        }
                        if (newPos > this.VerticalScroll.Maximum) {
                            newPos = this.VerticalScroll.Maximum;
                        }

                        // Only a real change updates Value, raises Scroll and repaints, so
                        // repeated presses at an end produce no events.
                        if (oldPos != newPos) {
                            this.VerticalScroll.Value = newPos;

                            if (eventType != ScrollEventType.EndScroll) {
                                this.OnScroll(new ScrollEventArgs(eventType, oldPos, newPos, ScrollOrientation.VerticalScroll));
                                this.Invalidate();
                            }
                        }
                    }
                    catch (Exception) { }
                    // Returning skips base.WndProc, so the default scroll handling never runs for
                    // these messages, even when the empty catch above swallowed an exception.
                    return;
                case WinApi.WM_HSCROLL:
                    // Same steps as the vertical case, applied to HorizontalScroll with
                    // ScrollOrientation.HorizontalScroll.
                    if (msg.LParam != IntPtr.Zero) { break; }
                    try {
                        int oldPos = this.HorizontalScroll.Value;
                        int newPos = oldPos;
                        ScrollEventType eventType = GetScrollEventType(msg.WParam);

                        switch (eventType) {
                            case ScrollEventType.SmallDecrement:
                                newPos = oldPos - this.HorizontalScroll.SmallChange;
                                break;
                            case ScrollEventType.SmallIncrement:
                                newPos = oldPos + this.HorizontalScroll.SmallChange;
                                break;
                            case ScrollEventType.LargeDecrement:
                                newPos = oldPos - this.HorizontalScroll.LargeChange;
                                break;
                            case ScrollEventType.LargeIncrement:
                                newPos = oldPos + this.HorizontalScroll.LargeChange;
                                break;
                            case ScrollEventType.First:
                                newPos = this.HorizontalScroll.Minimum;
                                break;
                            case ScrollEventType.Last:
                                newPos = this.HorizontalScroll.Maximum;
                                break;
                            case ScrollEventType.ThumbTrack:
                                newPos = WinApi.HiWord((int)msg.WParam);
                                break;
                            case ScrollEventType.ThumbPosition:
                                newPos = WinApi.HiWord((int)msg.WParam);
                                break;
                        }

                        if (newPos < this.HorizontalScroll.Minimum) {
                            newPos = this.HorizontalScroll.Minimum;
                        }
                        if (newPos > this.HorizontalScroll.Maximum) {
                            newPos = this.HorizontalScroll.Maximum;
                        }

                        if (oldPos != newPos) {
                            this.HorizontalScroll.Value = newPos;

                            if (eventType != ScrollEventType.EndScroll) {
                                this.OnScroll(new ScrollEventArgs(eventType, oldPos, newPos, ScrollOrientation.HorizontalScroll));
                                this.Invalidate();
                            }
                        }
                    }
                    catch (Exception) { }
                    return;
            }
            // Reached for every other message, and for scroll messages sent by a scroll bar
            // control.
            base.WndProc(ref msg);
        }
       
        protected override void OnResize(EventArgs e) {
            // Each bar is inset by the other bar's thickness so they don't overlap, e.g. a 150×150
            // panel with 10-pixel bars gives (140,0,10,140) and (0,140,140,10).
            verticalScrollBar.SetBounds(this.Width - verticalScrollBar.Width, 0, verticalScrollBar.Width, this.Height - horizontalScrollBar.Height);
            horizontalScrollBar.SetBounds(0, this.Height - horizontalScrollBar.Height, this.Width - verticalScrollBar.Width, horizontalScrollBar.Height);

            // Visibility is re-checked on each resize because shrinking the panel can push
            // children out of view.
            ChangeScrollStatus(this.VerticalScroll);
            ChangeScrollStatus(this.HorizontalScroll);

            this.Invalidate();
            base.OnResize(e);
        }

        /// <summary>
        /// Returns true as soon as one child other than the two bars has its bottom row (vertical)
        /// or right column (horizontal) outside the client rectangle. For example, with client
        /// height 150, a child at Top 100 with Height 60 has its bottom row at 159, which gives
        /// true. It also returns true if that edge lies above or left of 0.
        /// </summary>
        private bool CheckInvisibleControl(bool vertical) {
            if (this.Controls.Count > 0) {
                foreach (Control item in this.Controls) {
                    if (item.Equals(verticalScrollBar) || item.Equals(horizontalScrollBar)) { continue; }

                    if (vertical) {
                        // The x coordinate is fixed at 0, so only the child's bottom row is
                        // tested.
                        if (this.ClientRectangle.Contains(new Point(0, item.Top + item.Height - 1))) { continue; }
                        else { return true; }
                    }
                    else {
                        // The y coordinate is fixed at 0, so only the child's rightmost column is
                        // tested.
                        if (this.ClientRectangle.Contains(new Point(item.Left + item.Width - 1, 0))) { continue; }
                        else { return true; }
                    }
                }
            }
            // No children, or only the bars, or every child fits, means no bar is needed.
            return false;
        }

        private void ChangeScrollStatus(ScrollProperties properties) {
            // The property type picks the axis; any instance that isn't VScrollProperties is
            // treated as horizontal.
            if (properties is VScrollProperties) {
                if (CheckInvisibleControl(true)) {
                    verticalScrollBar.SmallChange = properties.SmallChange;
                    verticalScrollBar.LargeChange = properties.LargeChange;
                    verticalScrollBar.Minimum = properties.Minimum;
                    verticalScrollBar.Maximum = properties.Maximum;
                    verticalScrollBar.Visible = true;
                    // Brought to the front so it draws over any child that lies under the edge
                    // strip.
                    verticalScrollBar.BringToFront();
                }
                else {
                    verticalScrollBar.Visible = false;
                }
            }
            else {
                if (CheckInvisibleControl(false)) {
                    horizontalScrollBar.SmallChange = properties.SmallChange;
                    horizontalScrollBar.LargeChange = properties.LargeChange;
                    horizontalScrollBar.Minimum = properties.Minimum;
                    horizontalScrollBar.Maximum = properties.Maximum;
                    horizontalScrollBar.Visible = true;
                    horizontalScrollBar.BringToFront();
                }
                else {
                    horizontalScrollBar.Visible = false;
                }
            }
        }

        private ScrollEventType GetScrollEventType(IntPtr param) {
            // This start value is overwritten on every path through the switch, including the
            // default.
            ScrollEventType eventType = ScrollEventType.SmallDecrement;

            switch (WinApi.LoWord((int)param)) {
                case WinApi.SB_LINEUP:
                    eventType = ScrollEventType.SmallDecrement;
                    break;
                case WinApi.SB_LINEDOWN:
                    eventType = ScrollEventType.SmallIncrement;
                    break;
                case WinApi.SB_PAGEUP:
                    eventType = ScrollEventType.LargeDecrement;
                    break;
                case WinApi.SB_PAGEDOWN:
                    eventType = ScrollEventType.LargeIncrement;
                    break;
                case WinApi.SB_THUMBTRACK:
                    eventType = ScrollEventType.ThumbTrack;
                    break;
                case WinApi.SB_TOP:
                    eventType = ScrollEventType.First;
                    break;
                case WinApi.SB_BOTTOM:
                    eventType = ScrollEventType.Last;
                    break;
                case WinApi.SB_THUMBPOSITION:
                    eventType = ScrollEventType.ThumbPosition;
                    break;
                case WinApi.SB_ENDSCROLL:
                    eventType = ScrollEventType.EndScroll;
                    break;
                // Codes not listed map to EndScroll, which WndProc treats as no movement.
                default:
                    eventType = ScrollEventType.EndScroll;
                    break;
            }
            return eventType;
        }

        private void OnVerticalScrollBarScroll(object sender, ScrollEventArgs e) {
            // Values outside the panel's current range are ignored, since setting
            // ScrollProperties.Value outside Minimum..Maximum throws.
            if (this.VerticalScroll.Minimum > verticalScrollBar.Value || verticalScrollBar.Value > this.VerticalScroll.Maximum) { return; }
            this.VerticalScroll.Value = verticalScrollBar.Value;
        }

        private void OnHorizontalScrollBarScroll(object sender, ScrollEventArgs e) {
            if (this.HorizontalScroll.Minimum > horizontalScrollBar.Value || horizontalScrollBar.Value > this.HorizontalScroll.Maximum) { return; }
            this.HorizontalScroll.Value = horizontalScrollBar.Value;
        }
   
        protected override void Dispose(bool disposing) {
            // The container is disposed only during an explicit dispose, not from the finalizer
            // path.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }
  
        #region Component Designer generated code.
        /// <summary>
        /// Creates both bars at a thickness of 10 pixels for a 150×150 panel and wires their Scroll
        /// events; the later Size assignment triggers the first layout.
        /// </summary>
        private void InitializeComponent() {
            this.horizontalScrollBar = new Rensato.Caldavio.Ui.Controls.MetroScrollBar();
            this.verticalScrollBar = new Rensato.Caldavio.Ui.Controls.MetroScrollBar();
            this.SuspendLayout();
            // 
            // horizontalScrollBar
            // 
            this.horizontalScrollBar.BackColor = System.Drawing.SystemColors.Control;
            this.horizontalScrollBar.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.horizontalScrollBar.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.horizontalScrollBar.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.horizontalScrollBar.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.horizontalScrollBar.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.horizontalScrollBar.Location = new System.Drawing.Point(0, 140);
            this.horizontalScrollBar.Name = "horizontalScrollBar";
            this.horizontalScrollBar.Orientation = System.Windows.Forms.ScrollOrientation.HorizontalScroll;
            this.horizontalScrollBar.Size = new System.Drawing.Size(140, 10);
            this.horizontalScrollBar.TabIndex = 4;
            this.horizontalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnHorizontalScrollBarScroll);
            // 
            // verticalScrollBar
            // 
            this.verticalScrollBar.BackColor = System.Drawing.SystemColors.Control;
            this.verticalScrollBar.ContentsColorSet.Disabled = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.HotTracked = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Normal = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Pressed = System.Drawing.Color.Black;
            this.verticalScrollBar.ContentsColorSet.Selected = System.Drawing.Color.Black;
            this.verticalScrollBar.Location = new System.Drawing.Point(140, 0);
            this.verticalScrollBar.Name = "verticalScrollBar";
            this.verticalScrollBar.Size = new System.Drawing.Size(10, 140);
            this.verticalScrollBar.TabIndex = 3;
            this.verticalScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnVerticalScrollBarScroll);
            // 
            // MetroUserControl
            // 
            this.Controls.Add(this.horizontalScrollBar);
            this.Controls.Add(this.verticalScrollBar);
            this.Size = new System.Drawing.Size(150, 150);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
