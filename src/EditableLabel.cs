/*
 * Shows text as a label that becomes an inline editor. A borderless TextBox hosted inside the
 * control does the editing, and most text properties and input events are forwarded between the
 * two. When the box gains focus, its text is recorded as a baseline. While the box is focused and
 * the text differs from that baseline, a blue check mark is painted near the right edge. Clicking
 * the mark or pressing Enter raises ApplyTextChange and makes the edited text the new baseline,
 * while any other loss of focus, including through Escape, puts the baseline text back. With
 * CanEdit off the box is hidden and the control paints the text itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;

namespace Rensato.Caldavio.Ui.Controls
{
    public class EditableLabel : Control
    {

        #region Constructors
        public EditableLabel()
        {
            // The text box must exist first, since nearly every property here reads or writes it.
            // UpdateBaseTextBox then copies the control's colors and font onto it and places it.
            this.CreateBaseTextBox();
            this.UpdateBaseTextBox();
            this.AddEventHandler();
        }
        #endregion

        #region Events
        public event EventHandler AcceptsTabChanged;
        /// <summary>
        /// Handlers run with Text already holding the edited value; the baseline is replaced right
        /// after they return.
        /// </summary>
        public event EventHandler ApplyTextChange;
        #endregion

        #region Properties
        [DefaultValue(true)]
        [Category("Additional Appearance")]
        public bool CanEdit
        {
            get
            {
                return canEdit;
            }
            // Turning editing off hides the box and drops the hover and focus flags, so no outline
            // or check mark is drawn and the paint code draws the text instead. Turning it on only
            // shows the box again.
            set
            {
                canEdit = value;
                if (value == false)
                {
                    if (this.baseTextBox != null)
                        this.baseTextBox.Visible = false;

                    this.isMouseOver = false;
                    this.isFocused = false;
                    this.Invalidate();
                }
                else
                {
                    if (this.baseTextBox != null)
                        this.baseTextBox.Visible = true;
                }

            }
        }
        [Category("Additional Appearance")]
        [DefaultValue(false)]
        public bool Multiline
        {
            get
            {
                return this.baseTextBox.Multiline;
            }
            set
            {
                this.baseTextBox.Multiline = value;
                // Switching modes re-places the box, since single-line boxes are centered
                // vertically and multiline ones fill the height.
                this.SetTextBoxLocation();
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string SelectedText
        {
            get
            {
                return this.baseTextBox.SelectedText;
            }
            set
            {
                this.baseTextBox.SelectedText = value;
            }
        }
        [Category("Additional Appearance")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return this.baseTextBox.ReadOnly;
            }
            set
            {
                this.baseTextBox.ReadOnly = value;
            }
        }
        [Category("Additional Appearance")]
        [DefaultValue('\0')]
        public char PasswordChar
        {
            get
            {
                return this.baseTextBox.PasswordChar;
            }
            set
            {
                this.baseTextBox.PasswordChar = value;
            }
        }
        [DefaultValue(false)]
        [Category("Additional Appearance")]
        public bool UseSystemPasswordChar
        {
            get
            {
                return this.baseTextBox.UseSystemPasswordChar;
            }
            set
            {
                this.baseTextBox.UseSystemPasswordChar = value;
            }
        }
        [DefaultValue(HorizontalAlignment.Left)]
        [Category("Additional Appearance")]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return this.baseTextBox.TextAlign;
            }
            set
            {
                this.baseTextBox.TextAlign = value;
            }
        }
        /// <summary>
        /// Routes to the box, which is created with TabStop false. Because Control.TabStop is not
        /// virtual, this member hides it, so code holding a Control reference still reads and
        /// writes the control's own tab stop.
        /// </summary>
        [DefaultValue(true)]
        [Category("Additional Appearance")]
        public bool TabStop
        {
            get
            {
                return this.baseTextBox.TabStop;
            }
            set
            {
                this.baseTextBox.TabStop = value;
            }
        }
        [Category("Additional Appearance")]
        [DefaultValue(0x7fff)]
        public int MaxLength
        {
            get
            {
                return this.baseTextBox.MaxLength;
            }
            set
            {
                this.baseTextBox.MaxLength = value;
            }
        }
        [Category("Additional Appearance")]
        [DefaultValue(ScrollBars.None)]
        public ScrollBars ScrollBars
        {
            get
            {
                return this.baseTextBox.ScrollBars;
            }
            set
            {
                this.baseTextBox.ScrollBars = value;
            }
        }
        /// <summary>
        /// Reads come from the box while writes go to both, so the menu is set whether a
        /// right-click lands on the box or on the surrounding border area. ContextMenuStrip below
        /// follows the same pattern.
        /// </summary>
        public override ContextMenu ContextMenu
        {
            get
            {
                return this.baseTextBox.ContextMenu;
            }
            set
            {
                base.ContextMenu = value;
                this.baseTextBox.ContextMenu = value;
            }
        }
        public override System.Windows.Forms.ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return this.baseTextBox.ContextMenuStrip;
            }
            set
            {
                base.ContextMenuStrip = value;
                this.baseTextBox.ContextMenuStrip = value;
            }
        }
        /// <summary>
        /// The control keeps no text of its own. Text reads and writes the box, and the box's
        /// TextChanged is passed on as the control's TextChanged by the forwarding handler.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.baseTextBox.Text;
            }
            set
            {
                this.baseTextBox.Text = value;
            }
        }
        /// <summary>
        /// Color setters write both the control and the box so the box blends into the painted
        /// background.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                this.baseTextBox.BackColor = value;
            }
        }
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                this.baseTextBox.ForeColor = value;
            }
        }
        /// <summary>
        /// Font also re-places the box, because a single-line box's height follows its font.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.baseTextBox.Font = value;
                this.SetTextBoxLocation();
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// After the base repaint, the box is resynced with the control's colors and font and
        /// repositioned.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            this.UpdateBaseTextBox();
        }
        public void Select(int start, int length)
        {
            this.baseTextBox.Select(start, length);
        }
        public void SelectAll()
        {
            this.baseTextBox.SelectAll();
        }
        public void Clear()
        {
            this.baseTextBox.Clear();
        }
        public void AppendText(string text)
        {
            this.baseTextBox.AppendText(text);
        }
        #endregion

        #region Override
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            pevent.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            pevent.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

            // The one-pixel outline shows on hover or focus. Width and height are reduced by one
            // so the right and bottom edges fall inside the client area.
            if (this.isMouseOver || this.isFocused)
            {
                using (Pen pen = new Pen(Color.Black))
                {
                    Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                    pevent.Graphics.DrawRectangle(pen, rect);
                }

                // The mark appears only while the box has focus and its text differs from the
                // GotFocus baseline. For Width 100 and Height 24, right is 100 - 9 - 8 = 83 and
                // top is (24 - 8) / 2 - 2 = 6, clamped at 0 for short controls.
                if (this.isFocused && this.baseTextBox.Text != this.originalText)
                {
                    int right = this.Width - this.innerPadding * 3 - this.acceptImageWidth;
                    int top = (this.Height - this.acceptImageWidth) / 2 - 2;
                    top = top < 0 ? 0 : top;
                    Point[] points = GraphicPathes.MakeCheckPoints(top, right);

                    // The type array has three entries (one start and two lines), so
                    // MakeCheckPoints must return three points to match.
                    using (GraphicsPath path = new GraphicsPath(points, new byte[] { (byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line }))
                    using (Pen pen = new Pen(Color.DodgerBlue, 3))
                    {
                        pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        pen.StartCap = LineCap.Round;
                        pen.EndCap = LineCap.Round;
                        pevent.Graphics.DrawPath(pen, path);
                    }
                }
            }

            if (this.canEdit == false)
            {
                // With editing off, the hidden box's bounds still give the text area. Text is
                // vertically centered and cut with an ellipsis when too long.
                Rectangle rectangle = new Rectangle(0, this.baseTextBox.Top, this.baseTextBox.Width, this.baseTextBox.Height);
                TextRenderer.DrawText(pevent.Graphics, this.baseTextBox.Text, this.Font, rectangle, this.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            this.SetTextBoxLocation();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // The hit box uses the same left edge as the drawing but a top without the -2 shift,
            // then grows 2 pixels on each side. For Width 100 and Height 24 it is (83, 8, 8, 8)
            // inflated to (81, 6, 12, 12).
            if (e.Button == MouseButtons.Left && this.isFocused && this.baseTextBox.Text != this.originalText)
            {
                int left = this.Width - this.innerPadding * 3 - this.acceptImageWidth;
                int top = (this.Height - this.acceptImageWidth) / 2;
                top = top < 0 ? 0 : top;
                Rectangle rectangle = new Rectangle(left, top, this.acceptImageWidth, this.acceptImageWidth);
                rectangle.Inflate(2, 2);

                if (rectangle.Contains(e.Location))
                {
                    this.ChangeText();
                }
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // Hover state is tracked only while the control is editable.
            if (this.canEdit)
            {
                this.isMouseOver = true;
                this.Invalidate();
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.canEdit)
            {
                this.isMouseOver = false;
                // Leaving with no pending edit and no selected text moves focus to the control,
                // taking it off the box. A pending edit or a selection keeps the box focused,
                // since losing focus would revert the text.
                if (this.originalText == this.baseTextBox.Text && string.IsNullOrEmpty(this.baseTextBox.SelectedText))
                {
                    this.Focus();
                }
                this.Invalidate();
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Order matters: the baseline must take the edited text before Focus pulls focus off the
        /// box, because the lost-focus handler restores the baseline. Reversed, the edit would be
        /// undone.
        /// </summary>
        private void ChangeText()
        {
            if (this.ApplyTextChange != null)
                this.ApplyTextChange(this, new EventArgs());

            this.originalText = this.baseTextBox.Text;
            this.Focus();
        }
        #endregion

        #region Temporaries
        private void CreateBaseTextBox()
        {
            // The null check means a second call creates nothing.
            if (this.baseTextBox == null)
            {
                this.baseTextBox = new TextBox()
                {
                    BorderStyle = BorderStyle.None,
                    Font = this.Font,
                    Location = new System.Drawing.Point(this.innerPadding, this.innerPadding),
                    Size = new Size(this.Width - this.innerPadding * 3 - this.acceptImageWidth, this.Height - this.innerPadding * 2),
                    TabStop = false,
                    BackColor = this.BackColor
                };
                // The control is then sized from the box plus padding on each side; the box sits
                // at (3, 3), leaving room on the right for the 8-pixel check mark.
                this.Size = new Size(this.baseTextBox.Width + this.innerPadding * 2, this.baseTextBox.Height + this.innerPadding * 2);
                this.Controls.Add(this.baseTextBox);
            }
        }
        /// <summary>
        /// Forwarded events reach the control's own subscribers with the control, not the box, as
        /// sender. GotFocus and LostFocus drive the baseline and revert logic.
        /// </summary>
        private void AddEventHandler()
        {
            this.baseTextBox.AcceptsTabChanged += new System.EventHandler(this.OnBaseTextBoxAcceptsTabChanged);
            this.baseTextBox.CausesValidationChanged += new System.EventHandler(this.OnBaseTextBoxCausesValidationChanged);
            this.baseTextBox.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.OnBaseTextBoxChangeUiCues);
            this.baseTextBox.Click += new System.EventHandler(this.OnBaseTextBoxClick);
            this.baseTextBox.ClientSizeChanged += new System.EventHandler(this.OnBaseTextBoxClientSizeChanged);
            this.baseTextBox.ContextMenuChanged += new System.EventHandler(this.OnBaseTextBoxContextMenuChanged);
            this.baseTextBox.ContextMenuStripChanged += new System.EventHandler(this.OnBaseTextBoxContextMenuStripChanged);
            this.baseTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnBaseTextBoxKeyDown);
            this.baseTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnBaseTextBoxKeyPress);
            this.baseTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseTextBoxKeyUp);
            this.baseTextBox.SizeChanged += new System.EventHandler(this.OnBaseTextBoxSizeChanged);
            this.baseTextBox.TextChanged += new System.EventHandler(this.OnBaseTextBoxTextChanged);
            this.baseTextBox.MouseEnter += new System.EventHandler(this.OnBaseTextBoxMouseEnter);
            this.baseTextBox.MouseLeave += new System.EventHandler(this.OnBaseTextBoxMouseLeave);
            this.baseTextBox.GotFocus += new System.EventHandler(this.OnBaseTextBoxGotFocus);
            this.baseTextBox.LostFocus += new System.EventHandler(this.OnBaseTextBoxLostFocus);
        }
        private void UpdateBaseTextBox()
        {
            if (this.baseTextBox != null)
            {
                this.baseTextBox.BackColor = this.BackColor;
                this.baseTextBox.ForeColor = this.ForeColor;
                this.baseTextBox.Font = this.Font;
                this.SetTextBoxLocation();
            }
        }
        private void SetTextBoxLocation()
        {
            // Multiline fills the height minus padding at top and bottom. Box width in both
            // branches is Width - 12 - 8, for example 80 in a 100-wide control, leaving a strip on
            // the right for the check mark.
            if (this.Multiline == true)
            {
                this.baseTextBox.Location = new Point(this.innerPadding, this.innerPadding);
                this.baseTextBox.Size = new Size(this.Width - this.innerPadding * 4 - this.acceptImageWidth, this.Height - this.innerPadding * 2);
            }
            else
            {
                // Single-line boxes keep their own height and are centered: an 18-high box in a
                // 24-high control gets top 3, and a box taller than the control is clamped to 0.
                int top = (this.Height - this.baseTextBox.Height) / 2;
                top = top < 0 ? 0 : top;
                this.baseTextBox.Location = new Point(this.innerPadding, top);
                this.baseTextBox.Width = this.Width - this.innerPadding * 4 - this.acceptImageWidth;
            }
        }
        private void OnBaseTextBoxAcceptsTabChanged(object sender, EventArgs e)
        {
            if (this.AcceptsTabChanged != null)
            {
                this.AcceptsTabChanged(this, e);
            }
        }
        private void OnBaseTextBoxSizeChanged(object sender, EventArgs e)
        {
            this.OnSizeChanged(e);
        }
        private void OnBaseTextBoxContextMenuStripChanged(object sender, EventArgs e)
        {
            this.OnContextMenuStripChanged(e);
        }
        private void OnBaseTextBoxContextMenuChanged(object sender, EventArgs e)
        {
            this.OnContextMenuChanged(e);
        }
        private void OnBaseTextBoxClientSizeChanged(object sender, EventArgs e)
        {
            this.OnClientSizeChanged(e);
        }
        private void OnBaseTextBoxClick(object sender, EventArgs e)
        {
            this.OnClick(e);
        }
        private void OnBaseTextBoxChangeUiCues(object sender, UICuesEventArgs e)
        {
            this.OnChangeUICues(e);
        }
        private void OnBaseTextBoxCausesValidationChanged(object sender, EventArgs e)
        {
            this.OnCausesValidationChanged(e);
        }
        private void OnBaseTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            this.OnKeyUp(e);
        }
        private void OnBaseTextBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            this.OnKeyPress(e);
        }
        private void OnBaseTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // The key is forwarded first, so the control's subscribers see it before Escape or
            // Enter is acted on.
            this.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
            {
                // Escape moves focus to the control itself; the box's lost-focus handler then
                // restores the baseline, discarding the edit.
                this.Focus();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter commits the edit the same way a click on the check mark does.
                this.ChangeText();
            }
        }
        private void OnBaseTextBoxTextChanged(object sender, EventArgs e)
        {
            this.OnTextChanged(e);
            // Repaints on every change so the check mark appears or disappears as the text moves
            // away from or back to the baseline.
            this.Invalidate();
        }
        private void OnBaseTextBoxLostFocus(object sender, EventArgs e)
        {
            this.isFocused = false;
            // Any focus loss reverts the text to the baseline. ChangeText updates the baseline
            // before moving focus, so a committed edit survives this.
            this.baseTextBox.Text = this.originalText;
            this.Invalidate();
        }
        private void OnBaseTextBoxGotFocus(object sender, EventArgs e)
        {
            this.isFocused = true;
            // The text at focus time becomes the baseline that edits are compared to and reverted
            // to.
            this.originalText = this.baseTextBox.Text;
            this.Invalidate();
        }
        private void OnBaseTextBoxMouseLeave(object sender, EventArgs e)
        {
            // Leaving the box is treated as leaving the control, so the focus handoff in
            // OnMouseLeave can also run from here.
            this.OnMouseLeave(e);
        }
        private void OnBaseTextBoxMouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }
        #endregion

        #region Variables
        private TextBox baseTextBox;
        private bool isMouseOver;
        private bool isFocused;
        /// <summary>
        /// Baseline text; starts empty and is replaced on each GotFocus and each commit.
        /// </summary>
        private string originalText = string.Empty;
        private bool canEdit = true;
        /// <summary>
        /// Side of the check mark square in pixels; together with innerPadding it sets the box
        /// width and the mark's position.
        /// </summary>
        private readonly int acceptImageWidth = 8;
        private readonly int innerPadding = 3;
        #endregion
    }
}
