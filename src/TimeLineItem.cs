/*
 * A panel row that pairs a name label with a TimeLine control, can draw a round check mark to the
 * left of the name, and tracks selection and check state. Selecting a row passes the state to the
 * inner TimeLine and recolors the label and base panel from two ColorSets built from the initial
 * BackColor and ForeColor. Clicks and double-clicks on the label or the timeline are re-raised as
 * the row's own Click and DoubleClick. When ShowCheck is on, a click on the bare base panel
 * toggles the check instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    public partial class TimeLineItem : Panel, IStylistable
    {
        /// <summary>
        /// Built once in the constructor, after InitializeComponent, from BackColor and ForeColor
        /// as they stand then.
        /// </summary>
        private readonly ColorSet backgroundColorSet;
        private readonly ColorSet contentsColorSet;
        /// <summary>
        /// Fill and outline of the check circle when unchecked; selectedColor is used when checked.
        /// </summary>
        private Color unregisteredColor = Color.FromArgb(150, 150, 150);
        private Color selectedColor = Color.FromArgb(0, 195, 255);
        private bool isSelected;
        private bool isChecked;
        private bool showCheck;

        public TimeLineItem()
        {
            InitializeComponent();

            // Owner painting with double buffering for the border drawn in OnPaintBackground.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            backgroundColorSet = new ColorSet(BackColor);
            contentsColorSet = new ColorSet(ForeColor);

            timeLine.FocusBaseOnCurrentTime = false;
        }

        public TimeLine TimeLine
        {
            get { return timeLine; }
        }

        /// <summary>
        /// Turning the check on widens the label's left margin from 3 to 19 pixels. This leaves
        /// room for the 13-pixel circle drawn at x = 2, which ends at x = 15.
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        [DefaultValue(false)]
        public bool ShowCheck
        {
            get { return showCheck; }

            set
            {
                if (showCheck != value)
                {
                    showCheck = value;

                    if (value == true)
                    {
                        lblName.Margin = new Padding(19, 0, 0, 0);
                    }
                    else
                    {
                        lblName.Margin = new Padding(3, 0, 0, 0);
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Width in pixels of the absolute first column holding the name; the percent column with
        /// the timeline takes the rest. The getter rounds the float width to an int.
        /// </summary>
        [Browsable(true)]
        [Category("Additional Appearance")]
        public int DeviceNameWidth
        {
            get { return Convert.ToInt32(tblPnlBase.ColumnStyles[0].Width); }
            set { tblPnlBase.ColumnStyles[0].Width = value; }
        }

        [Browsable(true)]
        [Category("Additional Appearance")]
        public string DeviceName
        {
            get { return lblName.Text; }
            set { lblName.Text = value; }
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
        /// The setter only acts on a change. It passes the state to the timeline, recolors label
        /// and panel, raises the row in z-order, and invalidates so the border is redrawn in the
        /// matching color.
        /// </summary>
        [Browsable(false)]
        public bool IsSelected
        {
            get { return isSelected; }

            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    timeLine.IsSelected = value;
                    UpdateLabelColor();
                    BringToFront();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Raises no event. The base panel is repainted at once only while the check is shown.
        /// </summary>
        [Browsable(false)]
        public bool IsChecked
        {
            get { return isChecked; }

            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    if (showCheck) tblPnlBase.Refresh();
                }
            }
        }

        public virtual void LoadDefaultStyle()
        {
            Stylist.SetDefaultStyles(this);
        }

        /// <summary>
        /// Reapplies the label and panel colors, for use after the ColorSet values change.
        /// </summary>
        public void UpdateColors()
        {
            UpdateLabelColor();
        }

        /// <summary>
        /// Types not listed in the switch keep the green default color.
        /// </summary>
        public Color GetTimeLineColor(RecordingType type)
        {
            Color color = Color.FromArgb(108, 176, 0);

            switch (type)
            {
                case RecordingType.Manual:
                    color = Color.FromArgb(0, 0, 0);
                    break;
                case RecordingType.Sensor:
                    color = Color.FromArgb(243, 136, 0);
                    break;
                case RecordingType.Motion:
                    color = Color.FromArgb(0, 209, 255);
                    break;
                case RecordingType.VideoLoss:
                    color = Color.FromArgb(223, 70, 135);
                    break;
                case RecordingType.VideoAnalysis:
                    color = Color.FromArgb(177, 0, 234);
                    break;
                case RecordingType.Audio:
                    color = Color.FromArgb(0, 255, 255);
                    break;

                default:
                    break;
            }
            return color;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            // The rectangle is shrunk by one pixel because DrawRectangle with a one-pixel pen
            // covers width + 1 pixels, and this keeps the right and bottom edges inside the client
            // area. The row's Padding of 1 leaves this border visible around the base panel.
            var rect = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            using (var pen = new Pen(isSelected ? contentsColorSet.Selected : contentsColorSet.Normal))
                e.Graphics.DrawRectangle(pen, rect);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        /// <summary>
        /// When selected, the colors are inverted: the label text takes the background's normal
        /// color and the panel takes the background's selected color.
        /// </summary>
        private void UpdateLabelColor()
        {
            if (isSelected) // 선택됨...
            {
                SuspendLayout();
                lblName.ForeColor = backgroundColorSet.Normal;
                tblPnlBase.BackColor = backgroundColorSet.Selected;
                ResumeLayout();
            }
            else // 선택되지 않음....
            {
                SuspendLayout();
                lblName.ForeColor = contentsColorSet.Normal;
                tblPnlBase.BackColor = backgroundColorSet.Normal;
                ResumeLayout();
            }
        }

        private void OnContentsClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void OnContentsDoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        /// <summary>
        /// Draws a vertical line at the label's right edge as a separator between the name column
        /// and the timeline.
        /// </summary>
        private void OnNamePaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(Pens.Black,
                 lblName.Width - 1, 0, lblName.Width - 1, lblName.Height);
        }

        /// <summary>
        /// Paints the strip left of the label, margin + 1 pixels wide, with the label's back color:
        /// 4 pixels with the check hidden, 20 with it shown.
        /// </summary>
        private void OnBasePanelPaint(object sender, PaintEventArgs e)
        {
            //
            // Check Box
            //
            var rectMargin = new Rectangle(0, 0, lblName.Margin.Left + 1, ClientRectangle.Height);
            using (var br = new SolidBrush(lblName.BackColor)) e.Graphics.FillRectangle(br, rectMargin);

            if (showCheck)
            {
                // Uses the row's client height, not the panel's. At the designer height of 17, (17
                // - 13) / 2 = 2, so the circle spans y 2 to 15.
                int paddingY = (ClientRectangle.Height - 13) / 2 ;

                var rect = new Rectangle(2, paddingY, 13, 13);

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                if (isChecked)
                {
                    using (var brush = new SolidBrush(selectedColor)) e.Graphics.FillEllipse(brush, rect);
                    using (var pen = new Pen(selectedColor)) e.Graphics.DrawEllipse(pen, rect);
                }
                else
                {
                    using (var brush = new SolidBrush(unregisteredColor)) e.Graphics.FillEllipse(brush, rect);
                    using (var pen = new Pen(unregisteredColor)) e.Graphics.DrawEllipse(pen, rect);
                }

                // 체크 그림을 그려 준다.
                using (var penCheck = new Pen(Color.White, 3))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    penCheck.StartCap = LineCap.Round;
                    penCheck.EndCap = LineCap.Round;

                    // The path needs exactly three points to match the three type bytes: one start
                    // point (0) followed by two line points (1), which give a two-segment check
                    // stroke.
                    var points = GraphicPathes.MakeCheckPoints(rect.Y - 1, rect.X + 1);
                    using (var path = new GraphicsPath(points, new byte[] { 0, 1, 1 }))
                        e.Graphics.DrawPath(penCheck, path);
                }
            }
        }

        /// <summary>
        /// Writes the field directly, so the IsChecked setter is skipped, and it does not re-raise
        /// the row's Click.
        /// </summary>
        private void OnBasePanelClick(object sender, EventArgs e)
        {
            if (showCheck)
            {
                isChecked = !isChecked; // 반전
                tblPnlBase.Refresh();
            }
        }
    }
}
