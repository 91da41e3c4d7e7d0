/*
 * A borderless WinForms form that draws its own border and header strip and handles resizing,
 * moving, maximizing and a fade-in itself. Appearance properties pass their values on to the
 * header controls created by the designer (title label, icon and control buttons), then lay out
 * again or repaint. FormStyle decides which of the dock, minimize and maximize buttons show and
 * how wide the button strip is. Resizing works through shared fields: with no button held,
 * OnMouseMove picks a windowMoveMode from the cursor's place in a 3-pixel edge band; OnMouseDown
 * records the start point; later moves apply SetBounds for that mode, clamped to MinimumSize;
 * OnMouseUp ends it. Header presses go to a native message instead, and maximizing goes through
 * the WindowState property so maximized bounds can be taken from the screen's working area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Text;

namespace Rensato.Caldavio.Ui.Controls {
    public partial class MetroForm : Form {
        /// <summary>
        /// ダイアログの境界の太さ
        /// </summary>
        private readonly int grabThickness = 3;

        /// <summary>
        /// Width of one header control button. It matches the 34-pixel columns the designer gives
        /// the button strip, and layouts use it once, three times or four times for FixedSingle,
        /// Sizable and Dockable.
        /// </summary>
        private readonly int controlButtonWidth = 34;

        /// <summary>
        /// Window style bits OR-ed into CreateParams; WS_MAXIMIZEBOX is added or cleared there
        /// depending on formStyle.
        /// </summary>
        private const int WS_CLIPCHILDREN = 0x02000000;
        private const int WS_SYSMENU = 0x00080000;
        private const int WS_MINIMIZEBOX = 0x00020000;
        private const int WS_MAXIMIZEBOX = 0x00010000;
        /// <summary>
        /// Codes checked in WndProc: the maximize system command is handled before base processing,
        /// and the size message updates the maximize button after it.
        /// </summary>
        private const int WM_SIZE = 0x0005;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_MAXIMIZE = 0xF030;

        //	フィールド
        private FormStyle formStyle;
        /// <summary>
        /// Colour of the rectangle drawn in OnPaintBackground; assigning it through BorderColor
        /// repaints.
        /// </summary>
        private Color borderColor = Color.Black;
        /// <summary>
        /// Colour of the 2-pixel line across the top drawn in OnPaintBackground, above the header,
        /// which starts at y 2.
        /// </summary>
        private Color headerHighlightColor = Color.Black;
        private int borderThickness = 1;
        private bool showHeader = true;
        /// <summary>
        /// Header height kept while the header is hidden, so ShowHeader can restore it and
        /// HeaderHeight can report or change it without showing the header.
        /// </summary>
        private int previousHeaderHeight = 30;
        /// <summary>
        /// True from a left press on the form surface until any button is released; while true,
        /// OnMouseMove resizes instead of choosing a resize mode.
        /// </summary>
        private bool isMouseDown;
        /// <summary>
        /// Last cursor point in client coordinates during a drag. OnMouseMove subtracts it from the
        /// new point to get the step, then shifts it when the left or top edge moves, so the next
        /// step is measured from the same screen spot.
        /// </summary>
        private Point mouseDownPoint = Point.Empty;
        /// <summary>
        /// Resize mode chosen on hover in OnMouseMove: 0 none, 1 top-left, 2 bottom-left, 3
        /// bottom-right, 4 top-right, 5 left, 6 bottom, 7 right, 8 top; the switch also handles 9
        /// as a plain move. It stays fixed while the mouse is down.
        /// </summary>
        private int windowMoveMode;
        private bool showHeaderIcon;
        private bool useAnimation = true;
        /// <summary>
        /// Held by OnMouseMove and ChangeWindowState around their reads and writes of the drag
        /// fields.
        /// </summary>
        private object locker = new object();

        public MetroForm() {
            // InitializeComponent must run first because the property setters below work on the
            // header controls it creates.
            InitializeComponent();
            // Own painting with ResizeRedraw, so the border and highlight line are redrawn on
            // every size change; UpdateStyles applies the flags to the existing window.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
            // Reassigning the default thickness runs the setter, which puts the header at (1, 2),
            // makes it the form width minus 2 and lays out Body.
            BorderThickness = borderThickness;
            // Hides the icon and moves the title to x 11.
            ShowHeaderIcon = false;
            // Writes the base property directly; the AutoScaleMode property declared below always
            // reports None.
            base.AutoScaleMode = AutoScaleMode.None;
        }

        //	プロパティ
        /// <summary>
        /// フォントの色を変更する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        public override Color ForeColor {
            get {
                return base.ForeColor;
            }
            set {
                base.ForeColor = value;
                // The header title takes the same colour, so the caption follows the form's text
                // colour.
                lblHeaderTitle.ForeColor = value;
            }
        }
        /// <summary>
        /// タイトルバーのテキストを変更する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        public override string Text {
            get {
                return base.Text;
            }
            set {
                base.Text = value;
                // Mirrors the caption into the header label, since the form has no native caption
                // bar.
                lblHeaderTitle.Text = value;
            }
        }

        /// <summary>
        /// フォントを変更する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        public override Font Font {
            get {
                return base.Font;
            }
            set {
                base.Font = value;
                // InitializeComponent assigns the form font through this setter, so the title's
                // 11-pixel font from the designer is replaced by the form's 9-point Segoe UI.
                lblHeaderTitle.Font = value;
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(null)]
        public Image HeaderIcon {
            get {
                return picIcon.Image;
            }
            set {
                // Only stores the image; the picture box is visible only while ShowHeaderIcon is
                // true.
                picIcon.Image = value;
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(true)]
        public bool UseAnimation {
            get {
                return useAnimation;
            }
            set {
                // Read only in OnLoad and OnShown, so a change after the form has loaded does not
                // affect that showing.
                useAnimation = value;
            }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(false)]
        public bool ShowHeaderIcon {
            get {
                return showHeaderIcon;
            }
            set {
                showHeaderIcon = value;
                picIcon.Visible = value;
                // The title starts at x 11 without the icon and at x 33 with it (the icon sits at
                // x 12 and is 20 wide); BringToFront keeps the label on top of the header's other
                // children.
                if(!value) {
                    //	アイコンを隠す場合
                    lblHeaderTitle.Left = 11;
                    lblHeaderTitle.BringToFront();
                } else {
                    lblHeaderTitle.Left = 33;
                    lblHeaderTitle.BringToFront();
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// ヘッダーの色を設定する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(typeof(Color), "DarkGray")]
        public Color HeaderColor {
            get {
                return pnlHeader.BackColor;
            }
            set {
                pnlHeader.BackColor = value;
                // Besides the panel colour, Stylist.SetFormStyle receives a ColorSet built from
                // the new colour and the close button's current hot-tracked and pressed
                // backgrounds, together with the close button's content colours.
                Stylist.SetFormStyle(this, new ColorSet(value, btnClose.BackgroundColorSet.HotTracked, btnClose.BackgroundColorSet.Pressed), btnClose.ContentsColorSet);
                this.Invalidate();
            }
        }

        /// <summary>
        /// ヘッダーの上の線を強調する際の色を設定する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        public Color HeaderHighlightColor {
            get {
                return headerHighlightColor;
            }
            set {
                headerHighlightColor = value;
                this.Invalidate();
            }
        }


        /// <summary>
        /// ヘッダーの高さを取得、設定する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(30)]
        public int HeaderHeight {
            get {
                // While hidden the panel height is 0, so the stored height is reported instead.
                if(showHeader) {
                    return pnlHeader.Height;
                } else {
                    return previousHeaderHeight;
                }
            }
            set {
                // With the header visible the panel is resized and Body moved under it; with it
                // hidden the value is only stored for the next ShowHeader = true.
                if(showHeader) {
                    pnlHeader.Height = value;
                    AdjustBodyHeight();
                    this.Invalidate();
                } else {
                    previousHeaderHeight = value;
                }
            }
        }
        /// <summary>
        /// 境界線の色を設定する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(typeof(Color), "Black")]
        public Color BorderColor {
            get {
                return borderColor;
            }
            set {
                borderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 境界線の幅を設定する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(1)]
        public int BorderThickness {
            get {
                return borderThickness;
            }
            set {
                //	1～10の範囲のみ
                if(value > 0 && value <= 10) {
                    // Values outside 1 to 10 leave thickness and layout unchanged and raise no
                    // error.
                    borderThickness = value;
                    // The header keeps a fixed top of 2 under the highlight line; only its left
                    // offset and width follow the thickness, e.g. thickness 4 on a 300-wide form
                    // gives a header at (4, 2), 292 wide.
                    pnlHeader.Location = new Point(value, 2);
                    pnlHeader.Width = this.Width - value * 2;
                    AdjustBodyHeight();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// フォームの種類を取得、設定するプロパティ
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(typeof(FormStyle), "Sizable")]
        public FormStyle FormStyle {
            get {
                return formStyle;
            }
            set {
                // Column 3, the close button, keeps its designer width of 34 in every style;
                // columns 0 to 2 are set to 0 or 34 with their buttons hidden or shown to match.
                this.formStyle = value;
                //	フォームの種類によって表示される最小化等のボタン数が変わるため
                // その分、ButtonMarginColumnの幅を変更している
                if(value == FormStyle.FixedSingle) {
                    // Only the close button stays: a 34-wide strip at the header's right end.
                    this.buttonContainer.ColumnStyles[0].Width = 0f;
                    this.buttonContainer.ColumnStyles[1].Width = 0f;
                    this.buttonContainer.ColumnStyles[2].Width = 0f;
                    this.btnDock.Visible = false;
                    this.btnMinimize.Visible = false;
                    this.btnMaximize.Visible = false;
                    this.buttonContainer.Location = new Point(this.pnlHeader.Width - this.controlButtonWidth, 0);
                    this.buttonContainer.Width = this.controlButtonWidth;
                } else if(value == FormStyle.Sizable) {
                    // Minimize, maximize and close take 102 pixels; a 298-wide header puts the
                    // strip at x 196, as in the designer.
                    this.buttonContainer.ColumnStyles[0].Width = 0f;
                    this.btnDock.Visible = false;
                    this.buttonContainer.ColumnStyles[1].Width = this.controlButtonWidth;
                    this.btnMinimize.Visible = true;
                    this.buttonContainer.ColumnStyles[2].Width = this.controlButtonWidth;
                    this.btnMaximize.Visible = true;
                    this.buttonContainer.Location = new Point(this.pnlHeader.Width - this.controlButtonWidth * 3, 0);
                    this.buttonContainer.Width = this.controlButtonWidth * 3;
                } else if(value == FormStyle.Dockable) {
                    // All four buttons take 136 pixels, starting 136 from the header's right edge.
                    this.buttonContainer.ColumnStyles[0].Width = this.controlButtonWidth;
                    this.btnDock.Visible = true;
                    this.buttonContainer.ColumnStyles[1].Width = this.controlButtonWidth;
                    this.btnMinimize.Visible = true;
                    this.buttonContainer.ColumnStyles[2].Width = this.controlButtonWidth;
                    this.btnMaximize.Visible = true;
                    this.buttonContainer.Location = new Point(this.pnlHeader.Width - this.controlButtonWidth * 4, 0);
                    this.buttonContainer.Width = this.controlButtonWidth * 4;
                }
                // The title fills the space from its left edge to the button strip, less 5 pixels;
                // header 298, title at 11 and a Sizable strip of 102 give 180.
                this.lblHeaderTitle.Width = this.pnlHeader.Width - this.lblHeaderTitle.Left - this.buttonContainer.Width - 5;
                this.Invalidate();
            }
        }

        /// <summary>
        /// ヘッダーの表の表示の有無をセットする
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(true)]
        public bool ShowHeader {
            get {
                return showHeader;
            }
            set {
                showHeader = value;
                pnlHeader.Visible = value;
                if(value) {
                    // Showing restores the stored height, which is 30 unless HeaderHeight was set
                    // or the header was hidden at another height.
                    pnlHeader.Height = previousHeaderHeight;
                } else {
                    // Hiding stores the current height, and showing restores it. A header that
                    // is already hidden keeps the height stored before.
                    if (pnlHeader.Height != 0)
                        previousHeaderHeight = pnlHeader.Height;
                    pnlHeader.Height = 0;
                }
                // With the header hidden its height is 0, so Body moves up to start at the
                // header's top, y 2.
                AdjustBodyHeight();
                this.Invalidate();
            }
        }

        /// <summary>
        /// ユーザーがタイトルをドラッグしたときの、ダウンイベントを取得する
        /// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point MouseDownPoint {
            get {
                // Point.Empty after mouse up; during a drag, the last client point used by
                // OnMouseMove; after DoReleaseCapture, the given point less the form location.
                return mouseDownPoint;
            }
        }

        /// <summary>
        /// 画面の状態を取得、設定する
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        public new FormWindowState WindowState {
            get {
                return base.WindowState;
            }
            set {
                // Only a real change does anything. The property hides Form.WindowState with new,
                // so setting the state through a Form reference skips the maximized-bounds step.
                if(base.WindowState != value) {
                    //	Screenの大きさに対して多分にアイの内の境界線が大きいと、全画面の状態にした場合にずれるので、
                    //	そこの調整を行っている
                    if(value == FormWindowState.Maximized) {
                        // Bounds are set only when the form's screen has the primary screen's
                        // size: the working area is made relative to the screen origin, e.g.
                        // screen (0, 0, 1920, 1080) with working area (0, 0, 1920, 1040) gives (0,
                        // 0, 1920, 1040). Other screens get an empty rectangle.
                        Rectangle bounds = Screen.GetBounds(this);
                        Rectangle workingArea = Screen.GetWorkingArea(this);
                        Screen primaryScreen = Screen.PrimaryScreen;
                        if(primaryScreen != null && bounds.Size == primaryScreen.Bounds.Size) {
                            base.MaximizedBounds = new Rectangle(
                                    workingArea.X - bounds.X,
                                    workingArea.Y - bounds.Y,
                                    workingArea.Width,
                                    workingArea.Height);
                        } else {
                            base.MaximizedBounds = new Rectangle(0, 0, 0, 0);
                        }

                        // The button takes the restore glyph before the state changes; WndProc's
                        // size handling sets it again afterwards.
                        btnMaximize.Style = ButtonStyle.Restore;
                    }
                    base.WindowState = value;
                }
            }
        }

        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public new FormBorderStyle FormBorderStyle {
            get {
                return base.FormBorderStyle;
            }
            set {
                // Any assigned value is replaced by None, since the form draws its own frame and
                // header.
                base.FormBorderStyle = FormBorderStyle.None;
            }
        }


        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new AutoScaleMode AutoScaleMode {
            get {
                // Reported as None and stored as None, whatever is assigned.
                return AutoScaleMode.None;
            }
            set {
                base.AutoScaleMode = AutoScaleMode.None;
            }
        }

        protected override CreateParams CreateParams {
            get {
                // WinForms reads this when the window handle is created, so the formStyle value at
                // that moment decides the maximize bit. WS_CLIPCHILDREN keeps the form's own
                // painting out of the child controls' areas.
                CreateParams cp = base.CreateParams;
                //	最小化のボタンを利用可能にする
                cp.Style |= WS_CLIPCHILDREN | WS_SYSMENU | WS_MINIMIZEBOX;
                if(formStyle == FormStyle.Sizable || formStyle == FormStyle.Dockable) {
                    //	最大化ボタンを利用可能（できるだけ使わないように）
                    cp.Style |= WS_MAXIMIZEBOX;
                } else {
                    cp.Style &= ~WS_MAXIMIZEBOX;
                }
                return cp;
            }
        }

        //	メソッド
        public void SetButtonBackColor(Color normal, Color hotTracked, Color pressed) {
            //	Minimize
            btnMinimize.BackColor = normal;
            // The same three background colours go to all four buttons, including the dock button
            // while it is hidden; the Disabled and Selected entries keep their designer value,
            // SystemColors.Control.
            btnMinimize.BackgroundColorSet.Normal = normal;
            btnMinimize.BackgroundColorSet.HotTracked = hotTracked;
            btnMinimize.BackgroundColorSet.Pressed = pressed;
            //	Maximize
            btnMaximize.BackColor = normal;
            btnMaximize.BackgroundColorSet.Normal = normal;
            btnMaximize.BackgroundColorSet.HotTracked = hotTracked;
            btnMaximize.BackgroundColorSet.Pressed = pressed;
            //	Close
            btnClose.BackColor = normal;
            btnClose.BackgroundColorSet.Normal = normal;
            btnClose.BackgroundColorSet.HotTracked = hotTracked;
            btnClose.BackgroundColorSet.Pressed = pressed;
            //	Dock
            btnDock.BackColor = normal;
            btnDock.BackgroundColorSet.Normal = normal;
            btnDock.BackgroundColorSet.HotTracked = hotTracked;
            btnDock.BackgroundColorSet.Pressed = pressed;
        }

        /// <summary>
        /// Same pattern for the glyph colours; Disabled and Selected keep Color.Black from the
        /// designer.
        /// </summary>
        public void SetButtonContentsColor(Color normal, Color hotTracked, Color pressed) {
            //	Minimize
            btnMinimize.ContentsColorSet.Normal = normal;
            btnMinimize.ContentsColorSet.HotTracked = hotTracked;
            btnMinimize.ContentsColorSet.Pressed = pressed;
            //	Maximize
            btnMaximize.ContentsColorSet.Normal = normal;
            btnMaximize.ContentsColorSet.HotTracked = hotTracked;
            btnMaximize.ContentsColorSet.Pressed = pressed;
            //	Close
            btnClose.ContentsColorSet.Normal = normal;
            btnClose.ContentsColorSet.HotTracked = hotTracked;
            btnClose.ContentsColorSet.Pressed = pressed;
            //	Dock
            btnDock.ContentsColorSet.Normal = normal;
            btnDock.ContentsColorSet.HotTracked = hotTracked;
            btnDock.ContentsColorSet.Pressed = pressed;
        }

        public void DoReleaseCapture(int x, int y, int delta) {
            // Stores the point relative to the form location, e.g. (500, 320) with the form at
            // (400, 300) gives (100, 20), then runs the header press handler with a single left
            // click, so it takes the same path as a press on the header. The delta only goes into
            // the event args.
            mouseDownPoint = new Point(x - this.Location.X, y - this.Location.Y);
            this.OnHeaderMouseDown(this,
                new MouseEventArgs(MouseButtons.Left, 1, x, y, delta)
            );
        }

        public void BackToMain() {
            // Raises BackToMainButtonClick with false, and only for Dockable forms; the dock
            // button raises it with true.
            if(this.formStyle == FormStyle.Dockable) {
                if(this.BackToMainButtonClick != null) {
                    BackToMainButtonClick(this, new DockEventArgs(false));
                }
            }
        }

        /// <summary>
        /// Raised by BackToMain and by the dock button; with no handler attached nothing happens.
        /// </summary>
        public event DockEventHandler BackToMainButtonClick;

        /// <summary>
        /// Empty hook called at the end of OnLoad, after the base Load processing, so subclasses
        /// can recolour their controls.
        /// </summary>
        public virtual void UpdateControlsColor() {
        }

        protected override void WndProc(ref Message m) {
            // The maximize system command is not passed to the base handler; it goes through the
            // WindowState property so MaximizedBounds is set first.
            if(m.Msg == WM_SYSCOMMAND) {
                int wParam = (int)m.WParam;
                if(wParam == SC_MAXIMIZE) {
                    this.WindowState = FormWindowState.Maximized;
                    return;
                }
            }
            base.WndProc(ref m);

            // Once the base has applied a size change, the maximize button glyph is matched to the
            // resulting state, also for changes not made through the buttons.
            if(m.Msg == WM_SIZE) {
                if(this.WindowState == FormWindowState.Maximized) {
                    this.btnMaximize.Style = ButtonStyle.Restore;
                } else {
                    this.btnMaximize.Style = ButtonStyle.Maximize;
                }
            }
        }

		protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
			lock(locker) {
                // Pressed: resize by the movement since the last point. Not pressed: only choose
                // the resize mode and cursor.
                if(isMouseDown) {
                    //	フォームの大きさを変更する
                    int diffX = e.X - mouseDownPoint.X;
                    int diffY = e.Y - mouseDownPoint.Y;

                    //	別のイベントで使用するため、毎回代入しておく
                    mouseDownPoint = e.Location;
                    //	最大化されていないならサイズを調整する
                    if(this.WindowState == FormWindowState.Normal) {
                        //	Widthの最小値に達しているかどうか（不正にならないように）
                        if((windowMoveMode == 3 || windowMoveMode == 4 || windowMoveMode == 7) &&
                            this.Width + diffX < this.MinimumSize.Width) {
                            // Width clamp for the right-edge modes: the step is cut so the width
                            // lands on MinimumSize, and the stored point moves by the cut step.
                            // Width 210, minimum 200, last x 207 and cursor 190 give a step of
                            // -17, cut to -10, with the stored x at 197.
                            mouseDownPoint.X -= diffX;
                            diffX = this.MinimumSize.Width - this.Width;
                            mouseDownPoint.X += diffX;
                        } else if((windowMoveMode == 1 || windowMoveMode == 2 || windowMoveMode == 5) &&
                            this.Width - diffX < this.MinimumSize.Width) {
                            // Left-edge modes grow by -diffX, so the step is capped at Width -
                            // MinimumSize.Width; width 205, minimum 200 and step 10 give 5.
                            mouseDownPoint.X -= diffX;
                            diffX = this.Width - this.MinimumSize.Width;
                            mouseDownPoint.X += diffX;
                        }

                        //	Heightの最小値に達しているかどうか（不正にならないように）
                        if((windowMoveMode == 2 || windowMoveMode == 3 || windowMoveMode == 6) &&
                            this.Height + diffY < this.MinimumSize.Height) {
                            // Same clamps for height: bottom-edge modes 2, 3 and 6 here, top-edge
                            // modes 1, 4 and 8 below.
                            mouseDownPoint.Y -= diffY;
                            diffY = this.MinimumSize.Height - this.Height;
                            mouseDownPoint.Y += diffY;
                        } else if((windowMoveMode == 1 || windowMoveMode == 4 || windowMoveMode == 8) &&
                            this.Height - diffY < this.MinimumSize.Height) {
                            mouseDownPoint.Y -= diffY;
                            diffY = this.Height - this.MinimumSize.Height;
                            mouseDownPoint.Y += diffY;
                        }

                        // Modes that move the left or top edge subtract the step from the stored
                        // point, because the client origin moves with that edge. Dragging the left
                        // edge from x 1 to x -4 gives a step of -5: the form moves 5 left, grows
                        // by 5, and the stored x returns to 1, where the cursor now is.
                        switch(windowMoveMode) {
                            case 0:
                                break;
                            //	左上
                            case 1:
                                if(diffX != 0 || diffY != 0) {
                                    mouseDownPoint.X -= diffX;
                                    mouseDownPoint.Y -= diffY;
                                    this.SetBounds(
                                        this.Left + diffX, this.Top + diffY,
                                        this.Width - diffX, this.Height - diffY);
                                }
                                break;
                            //	左下
                            case 2:
                                if(diffX != 0 || diffY != 0) {
                                    mouseDownPoint.X -= diffX;
                                    this.SetBounds(
                                        this.Left + diffX, this.Top,
                                        this.Width - diffX, this.Height + diffY);
                                }
                                break;
                            //	右下
                            case 3:
                                // Right and bottom edges leave the client origin in place, so the
                                // stored point stays at the cursor.
                                if(diffX != 0 || diffY != 0) {
                                    this.SetBounds(
                                        this.Left, this.Top,
                                        this.Width + diffX, this.Height + diffY);
                                }
                                break;
                            //	右上
                            case 4:
                                if(diffX != 0 || diffY != 0) {
                                    mouseDownPoint.Y -= diffY;
                                    this.SetBounds(
                                        this.Left, this.Top + diffY,
                                        this.Width + diffX, this.Height - diffY);
                                }
                                break;
                            //	左
                            case 5:
                                if(diffX != 0) {
                                    mouseDownPoint.X -= diffX;
                                    this.SetBounds(
                                        this.Left + diffX, this.Top,
                                        this.Width - diffX, this.Height);
                                }
                                break;
                            //	下
                            case 6:
                                if(diffY != 0) {
                                    this.SetBounds(
                                        this.Left, this.Top,
                                        this.Width, this.Height + diffY);
                                }
                                break;
                            //	右
                            case 7:
                                if(diffX != 0) {
                                    this.SetBounds(
                                        this.Left, this.Top,
                                        this.Width + diffX, this.Height);
                                }
                                break;
                            //	上
                            case 8:
                                if(diffY != 0) {
                                    mouseDownPoint.Y -= diffY;
                                    this.SetBounds(
                                        this.Left, this.Top + diffY,
                                        this.Width, this.Height - diffY);
                                }
                                break;
                            //	フォーム移動
                            case 9:
                                if(diffX != 0 || diffY != 0) {
                                    mouseDownPoint.X -= diffX;
                                    mouseDownPoint.Y -= diffY;
                                    this.SetBounds(
                                        this.Left + diffX, this.Top + diffY,
                                        this.Width, this.Height);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // Repaints on every move while pressed, whatever the mode or window state.
                    this.Invalidate();
                //	フォームのサイズ変更モードでなく、かつ最大化されていないならば、
                //	カーソルを変更するのみで、長さは変更しない
                } else if(this.WindowState == FormWindowState.Normal) {
                    //	ウィンドウの種類がサイズ変更可能であるか、または移動のみ可能かによって処理を変える
                    if(this.formStyle.Equals(FormStyle.Sizable) || this.formStyle.Equals(FormStyle.Dockable)) {
                        // The grab band is grabThickness pixels wide (3) inside the client
                        // rectangle. With a 300x200 client, x >= 297 counts as the right edge.
                        if(e.X < this.grabThickness && e.Y < this.grabThickness) {
                            this.windowMoveMode = 1;
                            this.Cursor = Cursors.SizeNWSE;
                        } else if(e.X < this.grabThickness && e.Y >= this.ClientRectangle.Height - this.grabThickness) {
                            this.windowMoveMode = 2;
                            this.Cursor = Cursors.SizeNESW;
                        } else if(e.X >= this.ClientRectangle.Width - this.grabThickness && e.Y >= this.ClientRectangle.Height - this.grabThickness) {
                            this.windowMoveMode = 3;
                            this.Cursor = Cursors.SizeNWSE;
                        } else if(e.X >= this.ClientRectangle.Width - this.grabThickness && e.Y < this.grabThickness) {
                            this.windowMoveMode = 4;
                            this.Cursor = Cursors.SizeNESW;
                        } else if(e.X < this.grabThickness) {
                            this.windowMoveMode = 5;
                            this.Cursor = Cursors.SizeWE;
                        } else if(e.Y >= this.ClientRectangle.Height - this.grabThickness) {
                            this.windowMoveMode = 6;
                            this.Cursor = Cursors.SizeNS;
                        } else if(e.X >= this.ClientRectangle.Width - this.grabThickness) {
                            this.windowMoveMode = 7;
                            this.Cursor = Cursors.SizeWE;
                        } else if(e.Y < this.grabThickness) {
                            this.windowMoveMode = 8;
                            this.Cursor = Cursors.SizeNS;
                        } else {
                            // Away from the band the mode drops to 0, so a press there resizes
                            // nothing. FixedSingle forms skip this whole block, so their mode and
                            // cursor are not changed here.
                            this.windowMoveMode = 0;
                            this.Cursor = Cursors.Default;
                        }
                    }
                }
            }
        }

        protected override void OnLoad(EventArgs e) {
            if(this.useAnimation) {
                // Opacity drops to 0 before the base Load runs, so the form is transparent until
                // OnShown fades it in.
                this.Opacity = 0;
            }
            base.OnLoad(e);

            UpdateControlsColor();
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);
            // The pen is centred on the outline, so the rectangle is offset by half the thickness
            // and shrunk by the whole thickness. Thickness 1 on a 300x200 client gives (0, 0, 299,
            // 199), putting the right and bottom lines on the last pixel column and row.
            int penLocation = 0;
            if(this.borderThickness > 0) {
                penLocation = this.borderThickness / 2;
            }
            Rectangle borderRect = new Rectangle(penLocation, penLocation, this.ClientRectangle.Width - this.borderThickness, this.ClientRectangle.Height - this.borderThickness);
            using (Pen pen = new Pen(BorderColor, this.borderThickness))
                e.Graphics.DrawRectangle(pen, borderRect);

            // Drawn after the border, so it paints over the top border line across the full width.
            using(Pen p = new Pen(this.headerHighlightColor, 2f)) {
                e.Graphics.DrawLine(p, 0, 1, this.Width, 1);
            }
        }

        protected override void OnSizeChanged(EventArgs e) {
            // Lays out the header, Body and button strip again on every size change; the header's
            // new width triggers OnHeaderSizeChanged, which refits the title. Sizable with
            // thickness 1 and width 400 gives a 398-wide header and the strip at x 296.
            base.OnSizeChanged(e);
            this.pnlHeader.Location = new Point(this.borderThickness, 2);
            this.pnlHeader.Width = this.Width - this.borderThickness * 2;
            AdjustBody();
            if(formStyle == FormStyle.Sizable) {
                this.buttonContainer.Location = new Point(this.pnlHeader.Width - this.controlButtonWidth * 3, 0);
            } else if(formStyle == FormStyle.Dockable) {
                this.buttonContainer.Location = new Point(this.pnlHeader.Width - this.controlButtonWidth * 4, 0);
            } else {
                // FixedSingle takes this branch: only the close button's width is reserved.
                this.buttonContainer.Location = new Point(this.pnlHeader.Width - this.controlButtonWidth, 0);
            }
        }

        protected override void OnShown(EventArgs e) {
            // If UseAnimation was switched on after OnLoad, Opacity is already 1 and the loop does
            // nothing; with it off, the base Shown runs at once and opacity is left alone.
            if((this.useAnimation)) {
                try {
                    // Opacity rises by 0.02 about every 2 ms, roughly 50 steps. DoEvents keeps
                    // painting alive during the loop. The base Shown event fires once, only after
                    // the fade, and still with full opacity if the fade throws.
                    while(this.Opacity < 1) {
                        this.Opacity += .02f;
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(2);
                    }
                    this.Opacity = 1;
                } catch {
                    this.Opacity = 1;
                }
                base.OnShown(e);
            } else {
                base.OnShown(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            // Leaving the form resets the resize cursor; windowMoveMode keeps its last value until
            // the next hover.
            this.Cursor = Cursors.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // Only the left button starts a resize, and the press point becomes the origin of the
            // first step in OnMouseMove. Presses on the header or Body go to those controls, so
            // only the uncovered edge margin reaches this handler.
            if(e.Button == MouseButtons.Left) {
                this.isMouseDown = true;
                this.mouseDownPoint = e.Location;
            }
		}

		protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            // Releasing any button ends the resize and clears the point.
            this.isMouseDown = false;
            this.mouseDownPoint = Point.Empty;
        }
        
		/// <summary>
		/// The body starts directly under the header and stops grabThickness above the bottom,
		/// leaving room for the resize band.
		/// </summary>
		private void AdjustBodyHeight() {
            this.Body.Top = this.pnlHeader.Top + this.pnlHeader.Height;
            // Setting Top and Height raises Body's change events, whose handler runs AdjustBody,
            // so the full bounds are worked out again too.
            this.Body.Height = this.Height - this.Body.Top - grabThickness;
        }

        /// <summary>
        /// Side insets use the larger of the border thickness and grabThickness, so the body never
        /// covers the edge grab band.
        /// </summary>
        private void AdjustBody() {
            // A 300x200 form with thickness 1 and a 30-high header at y 2 puts Body at (3, 32)
            // with size 294x165. The form width is used because, with no border style, it equals
            // the client width.
            this.Body.Location = new Point(
                this.borderThickness > this.grabThickness ? this.borderThickness : this.grabThickness,
                this.pnlHeader.Top + this.pnlHeader.Height);
            this.Body.Size = new Size(
                this.Width - (this.borderThickness > this.grabThickness ? this.borderThickness : this.grabThickness) * 2,
                this.Height - this.Body.Top - this.grabThickness);
        }

        private void ChangeWindowState() {
			lock(locker) {
                // Clears the resize mode so the next mouse move does not carry on a resize begun
                // before the state change; a minimized form is left as it is.
                this.windowMoveMode = 0;
                if(this.WindowState == FormWindowState.Normal) {
                    this.WindowState = FormWindowState.Maximized;
                    this.btnMaximize.Style = ButtonStyle.Restore;
                } else if(this.WindowState == FormWindowState.Maximized) {
                    this.WindowState = FormWindowState.Normal;
                    this.btnMaximize.Style = ButtonStyle.Maximize;
                }
            }
        }


        void OnHeaderMouseDown(object sender, MouseEventArgs e) {
            // The header panel, title and icon all use this handler, so their presses never reach
            // OnMouseDown. Only a single left press acts: capture is released, then message 0xA1
            // with wParam 2 is sent to the form's handle; double clicks go to
            // OnHeaderMouseDoubleClick.
            if(e.Button == MouseButtons.Left && e.Clicks == 1) {
                WinApi.ReleaseCapture();
                WinApi.SendMessage(this.Handle, 0xA1, 2, 0);
            }
        }

        void OnCloseButtonClick(object sender, EventArgs e) {
            this.Close();
        }

        void OnMaximizeButtonClick(object sender, EventArgs e) {
            this.ChangeWindowState();
        }

        void OnMinimizeButtonClick(object sender, EventArgs e) {
            // Assigns through the WindowState property, which does extra work only for Maximized.
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Wired to the header, title and icon, and does nothing.
        /// </summary>
        void OnHeaderMouseClick(object sender, MouseEventArgs e) {
        }

        void OnHeaderMouseDoubleClick(object sender, MouseEventArgs e) {
            // Only the left button switches between normal and maximized.
            if(e.Button == MouseButtons.Left) {
                this.ChangeWindowState();
            }
        }

        void OnBodyChanged(object sender, EventArgs e) {
            // Body is public, so any change to its location or size is replaced here by the bounds
            // computed from the form, border and header.
            AdjustBody();
        }

        void OnBackToMainClick(object sender, EventArgs e) {
            // Dock button press: raises the event with true, where BackToMain uses false.
            if(this.BackToMainButtonClick != null) {
                this.BackToMainButtonClick(this, new DockEventArgs(true));
            }
        }

        void OnHeaderSizeChanged(object sender, EventArgs e) {
            // Refits the title when the header width changes, using the same formula as the
            // FormStyle setter; header 398, title at 11 and a 102-wide strip give 280.
            this.lblHeaderTitle.Width = this.pnlHeader.Width - this.lblHeaderTitle.Left - this.buttonContainer.Width - 5;
            this.Invalidate();
        }
    }

}
