/*
 * Shows one device as a selectable tile, with a picture area on top and a name and address strip
 * below. The strip appears only once the device is registered. The property setters store state
 * and then invalidate or re-lay out the child controls. OnPicBackgroundPaint reads that state to
 * draw, over the picture, either a check circle with name, address and status, a close circle on
 * hover, or a waiting caption. Clicks on the picture raise the control's own Click first. After
 * that, a left click in Registration mode either toggles the check or, on the close circle,
 * unregisters the tile.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

using Rensato.Caldavio.Ui.Controls.Properties;


namespace Rensato.Caldavio.Ui.Controls
{
    using Image = System.Drawing.Image;

    public class DeviceItem : UserControl, IDeviceItem
    {

        #region Class-level Declaration(Predefine)
        /// <summary>
        /// Height of the picture row while registered, so that the bottom strip with name and
        /// address gets the rest of the tile.
        /// </summary>
        private readonly int thumbnailHeight = 131;

        /// <summary>
        /// Read only inside the Ip setter, so Port must be set before Ip for the label to show it;
        /// Port 80 then Ip "cam" gives "cam:80", while the reverse order leaves "cam".
        /// </summary>
        private int port;

        /// <summary>
        /// The paint code draws the waiting caption in textColor and the name and address in
        /// deviceTextColor. It uses unregisteredColor for "Not Registered" and the unchecked
        /// circle, and selectedColor for the Setup border and the checked circle.
        /// </summary>
        private Color textColor = Color.FromArgb(80, 80, 80);
        private Color deviceTextColor = Color.FromArgb(30, 30, 30);
        private Color unregisteredColor = Color.FromArgb(150, 150, 150);
        private Color registeredColor = Color.FromArgb(0, 138, 0);
        private Color selectedColor = Color.FromArgb(242, 116, 33);
        private Color borderColor = Color.FromArgb(0, 0, 0);
        private Color successColor = Color.FromArgb(0, 138, 0);
        /// <summary>
        /// Colour of a non-empty StatusMessage, drawn in place of "Not Registered".
        /// </summary>
        private Color failureColor = Color.FromArgb(229, 20, 0);
        private Color circleColor = Color.FromArgb(128, 128, 128);

        private bool nowLoading;
        private bool isRegistered;
        private bool isSelected;
        private bool isChecked;
        /// <summary>
        /// Set while the mouse is over the picture; a registered tile in Registration mode draws
        /// its close circle only then.
        /// </summary>
        private bool isHovered;

        /// <summary>
        /// While either deviceName or ip is empty, the paint handler draws nothing over the
        /// picture.
        /// </summary>
        private string deviceName = string.Empty;
        private string ip = string.Empty;
        private string macAddress = string.Empty;
        private string statusMessage = string.Empty;

        private ItemType itemType = ItemType.Normal;
        private ViewMode viewMode = ViewMode.Registration;

        private IContainer components;
        private TableLayoutPanel tblPnlBase;
        private PictureBox picBackground;
        private Panel pnlBottom;
        private EditableLabel lblDeviceName;
        private Label lblIp;

        #endregion
        public DeviceItem()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// The setter pushes the name to the label; edits made in the label come back through
        /// OnDeviceNameApplyTextChange without touching the label again.
        /// </summary>
        public string DeviceName
        {
            get { return deviceName; }
            set
            {
                deviceName = value;
                lblDeviceName.Text = value;
            }
        }

        /// <summary>
        /// The label text combines the value with the port as it is at this moment; a port of 0
        /// means no ":port" suffix.
        /// </summary>
        public string Ip
        {
            get { return ip; }
            set
            {
                ip = value;
                if (port != 0)
                {
                    lblIp.Text = string.Format("{0}:{1}", value, port);
                }
                else
                {
                    lblIp.Text = value;
                }
            }
        }

        /// <summary>
        /// Refresh repaints at once, so the message shows without waiting for the message loop; it
        /// replaces "Not Registered" only on unregistered tiles.
        /// </summary>
        public string StatusMessage
        {
            get { return statusMessage; }
            set
            {
                statusMessage = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Changing the port alone leaves the address label as it was until Ip is set again.
        /// </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// The collection's IsExist matches tiles by this value.
        /// </summary>
        public string MacAddress
        {
            get { return macAddress; }
            set { macAddress = value; }
        }

        /// <summary>
        /// Null restores the placeholder image, centred on light grey. Any other image is shown,
        /// but it is zoomed on a dark background only while registered; otherwise the current size
        /// mode stays. Once the handle exists, the change is queued with BeginInvoke, so it runs on
        /// the UI thread later and reads isRegistered at that time. The same steps run inline
        /// before the handle exists.
        /// </summary>
        public Image Thumbnail
        {
            get { return picBackground.Image; }
            set
            {
                Action action = () =>
                {
                    if (value != null)
                    {
                        picBackground.Image = value;

                        if (isRegistered)
                        {
                            picBackground.SizeMode = PictureBoxSizeMode.Zoom;
                            picBackground.BackColor = Color.FromArgb(30, 30, 30);
                        }
                    }
                    else
                    {
                        picBackground.SizeMode = PictureBoxSizeMode.CenterImage;
                        picBackground.Image = Resources.CameraBackground;
                        picBackground.BackColor = Color.FromArgb(242, 242, 242);
                    }
                    this.Invalidate();
                };

                if (this.IsHandleCreated)
                    this.BeginInvoke(action);
                else
                {
                    if (value != null)
                    {
                        picBackground.Image = value;

                        if (isRegistered)
                        {
                            picBackground.SizeMode = PictureBoxSizeMode.Zoom;
                            picBackground.BackColor = Color.FromArgb(30, 30, 30);
                        }
                    }
                    else
                    {
                        picBackground.SizeMode = PictureBoxSizeMode.CenterImage;
                        picBackground.Image = Resources.CameraBackground;
                        picBackground.BackColor = Color.FromArgb(242, 242, 242);
                    }
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The orange border for a selected tile is drawn by OnPaintBackground, and only in Setup
        /// mode.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Only the picture is repainted, since the waiting caption is drawn there.
        /// </summary>
        public bool NowLoading
        {
            get { return nowLoading; }
            set
            {
                nowLoading = value;
                picBackground.Invalidate();
            }
        }

        /// <summary>
        /// Toggled by a left click on an unregistered tile in Registration mode.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    // The tick is drawn on the picture box.
                    picBackground.Invalidate();
                }
            }
        }

        /// <summary>
        /// Registered shrinks the picture row to thumbnailHeight and shows the bottom strip.
        /// Unregistered gives the picture row the whole control height and hides the strip. The
        /// image is left as it is.
        /// </summary>
        public bool IsRegistered
        {
            get { return isRegistered; }
            set
            {
                if (isRegistered != value)
                {
                    isRegistered = value;

                    if (value)
                    {
                        tblPnlBase.RowStyles[0].Height = thumbnailHeight;
                        pnlBottom.Visible = true;
                    }
                    else
                    {
                        tblPnlBase.RowStyles[0].Height = this.Height;
                        pnlBottom.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// The enum value is used directly as the control height in pixels; only ItemType.Normal
        /// keeps the address label visible.
        /// </summary>
        public ItemType ItemType
        {
            get { return itemType; }
            set
            {
                if (itemType != value)
                {
                    itemType = value;
                    this.Height = (int)value;

                    if (value == ItemType.Normal)
                    {
                        lblIp.Visible = true;
                    }
                    else
                    {
                        lblIp.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only Setup changes CanEdit, turning name editing off; other modes leave it as it is.
        /// Both this control and the picture are repainted, because the border and the overlays
        /// depend on the mode.
        /// </summary>
        public ViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                if (viewMode != value)
                {
                    viewMode = value;
                    if (value == ViewMode.Setup)
                    {
                        lblDeviceName.CanEdit = false;
                    }

                    this.Invalidate();
                    picBackground.Invalidate();
                }
            }
        }

        /// <summary>
        /// Stored in the control's Tag.
        /// </summary>
        public object Data
        {
            get { return this.Tag; }
            set { this.Tag = value; }
        }

        #endregion

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // One pixel is taken off the width and height so that the right and bottom edges of
            // the border fall inside the control. The 1-pixel Padding keeps the docked table from
            // covering that ring.
            Rectangle rectBorder = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            if (isSelected && viewMode == ViewMode.Setup)
            {
                using (Pen penBorder = new Pen(selectedColor))
                {
                    e.Graphics.DrawRectangle(penBorder, rectBorder); // 선택시 주황색 사각형으로 보임
                }
            }
        }

        private void OnPicBackgroundPaint(object sender, PaintEventArgs e)
        {
            //sampling의 품질을 결정함
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;

            // Both texts are needed before anything is drawn, so a tile without a name or address
            // shows only its image.
            if (deviceName == string.Empty || Ip == string.Empty)
            {
                return;
            }

            if (NowLoading == false)
            {
                if (IsRegistered == false)
                {
                    // Lines are placed around the vertical middle; for a height of 182, ptY is 71,
                    // so the name is at 71, the address at 91 and the status line at 116, each 20
                    // pixels tall.
                    int ptY = this.Height / 2 - 20;
                    Rectangle rect = new Rectangle(1, ptY, this.Width - 2, 20);

                    using (Font font = new Font(Font.FontFamily, 10f, FontStyle.Regular))
                    {
                        TextRenderer.DrawText(
                            e.Graphics, deviceName, font, rect, deviceTextColor,
                            DrawingHelper.GetTextFormatFlags(HorizontalAlignment.Center) | TextFormatFlags.EndEllipsis);

                        rect.Location = new Point(1, ptY + 20);

                        TextRenderer.DrawText(
                            e.Graphics, ip, font, rect, deviceTextColor,
                            DrawingHelper.GetTextFormatFlags(HorizontalAlignment.Center) | TextFormatFlags.EndEllipsis);
                    }

                    rect.Location = new Point(1, ptY + 45);

                    if (!string.IsNullOrEmpty(statusMessage))
                    {
                        using (Font font = new Font(Font.FontFamily, 10f, FontStyle.Italic))
                            TextRenderer.DrawText(
                            e.Graphics, statusMessage, font, rect, failureColor,
                            DrawingHelper.GetTextFormatFlags(HorizontalAlignment.Center) | TextFormatFlags.EndEllipsis);
                    }
                    else
                    {

                        using (Font font = new Font(Font.FontFamily, 10f, FontStyle.Italic))
                            TextRenderer.DrawText(
                                e.Graphics, "Not Registered", font, rect, unregisteredColor,
                                DrawingHelper.GetTextFormatFlags(HorizontalAlignment.Center) | TextFormatFlags.EndEllipsis);
                    }


                    // The check circle is drawn only in Registration mode. It is a 13-pixel circle
                    // at the top left, orange when checked and grey when not, with a white tick
                    // drawn in both cases.
                    if (viewMode == ViewMode.Registration)
                    {
                        //Rect of circle
                        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                        Rectangle circleRect = new Rectangle(5, 5, 13, 13);
                        if (isChecked)
                        {
                            using (SolidBrush sbCircle = new SolidBrush(selectedColor))
                                e.Graphics.FillEllipse(sbCircle, circleRect);

                            using (Pen penCircle = new Pen(selectedColor))
                                e.Graphics.DrawEllipse(penCircle, circleRect);
                        }
                        else
                        {
                            using (SolidBrush sbCircle = new SolidBrush(unregisteredColor))
                                e.Graphics.FillEllipse(sbCircle, circleRect);

                            using (Pen penCircle = new Pen(unregisteredColor))
                                e.Graphics.DrawEllipse(penCircle, circleRect);
                        }

                        //DrawCheckMark
                        using (Pen penCheck = new Pen(Color.White, 3))
                        {
                            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                            penCheck.StartCap = LineCap.Round;
                            penCheck.EndCap = LineCap.Round;
                            // The point types {0, 1, 1} make one start point followed by two line
                            // points, so the tick is a single bent stroke.
                            using (GraphicsPath pathCheck = new GraphicsPath(GraphicPathes.MakeCheckPoints(4, 6),
                                                                               new byte[3] {0, 1, 1}))
                                e.Graphics.DrawPath(penCheck, pathCheck);
                        }
                    }
                }
                else if (viewMode == ViewMode.Registration && isHovered == true)
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    Rectangle circleRect = new Rectangle(this.Width - 23, 5, 12, 12);
                    using (SolidBrush sbCircle = new SolidBrush(Color.FromArgb(233, 68, 50)))
                        e.Graphics.FillEllipse(sbCircle, circleRect);

                    using (Pen penCircle = new Pen(Color.FromArgb(233, 68, 50)))
                        e.Graphics.DrawEllipse(penCircle, circleRect);

                    using (Pen penCheck = new Pen(Color.White, 2))
                    {
                        penCheck.StartCap = LineCap.Round;
                        penCheck.EndCap = LineCap.Round;
                        // The point types {0, 1, 0, 1} start a new figure at the third point, so
                        // the path draws two separate strokes.
                        using (GraphicsPath pathCheck = new GraphicsPath(
                            GraphicPathes.MakeClosePoints(9, this.Width - 19, 4), new byte[4] {0, 1, 0, 1}))
                        {
                            penCheck.StartCap = LineCap.Round;
                            penCheck.EndCap = LineCap.Round;
                            e.Graphics.DrawPath(penCheck, pathCheck);
                        }
                    }
                }
            }
            else
            {
                // While loading, all other overlays are skipped and only an outlined caption is
                // drawn in a 15-pixel band just below the middle.
                DrawingHelper.DrawOutlineText(e.Graphics,
                                              Color.White, textColor, Font, 12f, "Waiting...",
                                              new Rectangle(0, this.Height / 2 + 6, picBackground.Width, 15),
                                              StringAlignment.Center);
            }
        }

        /// <summary>
        /// Each hover change repaints the picture so the close circle appears or disappears.
        /// </summary>
        private void OnPicBackgroundMouseEnter(object sender, EventArgs e)
        {
            isHovered = true;
            picBackground.Invalidate();
        }

        private void OnPicBackgroundMouseLeave(object sender, EventArgs e)
        {
            isHovered = false;
            picBackground.Invalidate();
        }

        private void OnPicBackgroundMouseClick(object sender, MouseEventArgs e)
        {
            // Raising Click first lets the list's click handler run for every button before any
            // tile-specific handling.
            OnClick(e);

            if (e.Button == MouseButtons.Left && viewMode == ViewMode.Registration)
            {
                // On an unregistered tile, any left click on the picture toggles the check.
                if (isRegistered == false)
                {
                    IsChecked = !IsChecked;
                    picBackground.Invalidate();
                }
                else
                {
                    Rectangle around = new Rectangle(this.Width - 23, 5, 12, 12);
                    // The hit area grows by 2 on each side; with a width of 182 it becomes x 157
                    // to 172 and y 3 to 18.
                    around.Inflate(2, 2);
                    if (around.Contains(e.Location))
                    {
                        // Unregistering comes first, so the null image restores the placeholder
                        // layout on a full-height picture.
                        IsRegistered = false;
                        Thumbnail = null;
                    }
                }
            }
        }

        /// <summary>
        /// Clicks on the name or address labels are forwarded as the tile's own Click.
        /// </summary>
        private void OnItemClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        /// <summary>
        /// A name edited in place on the label becomes the tile's DeviceName.
        /// </summary>
        private void OnDeviceNameApplyTextChange(object sender, EventArgs e)
        {
            deviceName = lblDeviceName.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tile is 182 by 182 with a 1-pixel padding, leaving 180 by 180 for a two-row table.
        /// At first the picture row takes all 180 pixels and the bottom strip, in a zero-height
        /// row, is hidden; IsRegistered changes both later.
        /// </summary>
        private void InitializeComponent()
        {
            this.tblPnlBase = new TableLayoutPanel();
            this.picBackground = new PictureBox();
            this.pnlBottom = new Panel();
            this.lblIp = new Label();
            this.lblDeviceName = new EditableLabel();
            this.tblPnlBase.SuspendLayout();
            ((ISupportInitialize)(this.picBackground)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblPnlBase
            // 
            this.tblPnlBase.BackColor = Color.White;
            this.tblPnlBase.ColumnCount = 1;
            this.tblPnlBase.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblPnlBase.Controls.Add(this.picBackground, 0, 0);
            this.tblPnlBase.Controls.Add(this.pnlBottom, 0, 1);
            this.tblPnlBase.Dock = DockStyle.Fill;
            this.tblPnlBase.Location = new Point(1, 1);
            this.tblPnlBase.Margin = new Padding(0);
            this.tblPnlBase.Name = "tblPnlBase";
            this.tblPnlBase.RowCount = 2;
            this.tblPnlBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 180F));
            this.tblPnlBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this.tblPnlBase.Size = new Size(180, 180);
            this.tblPnlBase.TabIndex = 0;
            // 
            // picBackground
            // 
            this.picBackground.BackColor = Color.FromArgb(242, 242, 242);
            this.picBackground.Dock = DockStyle.Fill;
            this.picBackground.Image = Resources.CameraBackground;
            this.picBackground.Location = new Point(0, 0);
            this.picBackground.Margin = new Padding(0);
            this.picBackground.Name = "picBackground";
            this.picBackground.Size = new Size(180, 180);
            this.picBackground.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picBackground.TabIndex = 0;
            this.picBackground.TabStop = false;
            this.picBackground.Paint += new PaintEventHandler(this.OnPicBackgroundPaint);
            this.picBackground.MouseClick += new MouseEventHandler(this.OnPicBackgroundMouseClick);
            this.picBackground.MouseEnter += new EventHandler(this.OnPicBackgroundMouseEnter);
            this.picBackground.MouseLeave += new EventHandler(this.OnPicBackgroundMouseLeave);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.FromArgb(250, 250, 250);
            this.pnlBottom.Controls.Add(this.lblIp);
            this.pnlBottom.Controls.Add(this.lblDeviceName);
            this.pnlBottom.Dock = DockStyle.Fill;
            this.pnlBottom.Location = new Point(0, 180);
            this.pnlBottom.Margin = new Padding(0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(180, 1);
            this.pnlBottom.TabIndex = 1;
            this.pnlBottom.Visible = false;
            // 
            // lblIp
            // 
            this.lblIp.AutoEllipsis = true;
            this.lblIp.Font = new Font("Segoe UI", 10F);
            this.lblIp.ForeColor = Color.Black;
            this.lblIp.Location = new Point(3, 26);
            this.lblIp.Name = "lblIp";
            this.lblIp.Size = new Size(174, 20);
            this.lblIp.TabIndex = 1;
            this.lblIp.Click += new EventHandler(this.OnItemClick);
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.BackColor = Color.FromArgb(250, 250, 250);
            this.lblDeviceName.Font = new Font("Segoe UI", 10.5F);
            this.lblDeviceName.ForeColor = Color.Black;
            this.lblDeviceName.Location = new Point(3, 3);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Size = new Size(174, 23);
            this.lblDeviceName.TabIndex = 0;
            this.lblDeviceName.TabStop = false;
            this.lblDeviceName.Click += new EventHandler(this.OnItemClick);
            this.lblDeviceName.ApplyTextChange += new EventHandler(this.OnDeviceNameApplyTextChange);
            // 
            // DeviceItem
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.Controls.Add(this.tblPnlBase);
            this.Font = new Font("Segoe UI", 9F);
            this.Name = "DeviceItem";
            this.Padding = new Padding(1);
            this.Size = new Size(182, 182);
            this.tblPnlBase.ResumeLayout(false);
            ((ISupportInitialize)(this.picBackground)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
