/*
 * Draws a flat button whose content is chosen by Style: small window-caption glyphs at fixed pixel
 * positions, a plus sign centred on the control, plain or rotated text, or a recoloured monochrome
 * image with optional text. Every content setter stores its value and calls Invalidate, and all
 * content is painted in OnPaintBackground after the base call. OnKeyDown and OnKeyUp share
 * isEnterKeyDown, so OnKeyUp calls PerformClick only when Enter or Space went down and came back
 * up while the button was focused, visible, a tab stop and showing focus effects. After the
 * content, a selected button with ShowSelectionArrow gets a right-edge triangle and a top stripe.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Rensato.Caldavio.Ui.Controls
{
    public class MetroButton : MetroBaseButton
    {
        #region field

        private Image monoImage;
        /// <summary>
        /// isEnterKeyDown is set by OnKeyDown and cleared by every OnKeyUp, whichever key is
        /// released.
        /// </summary>
        private bool showSelectionArrow, isEnterKeyDown;
        /// <summary>
        /// Backing store for the overridden Text; starts empty rather than null, and painting reads
        /// this field, not base.Text.
        /// </summary>
        private string text = string.Empty;
        private ButtonStyle style = ButtonStyle.Text;
        private ImageLocation imageLocation = ImageLocation.Top;
        private Padding imagePadding = new Padding(1);
        private Color selectionArrowColor = Color.White;

        #endregion field

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MetroButton()
        {
        }
        #endregion Constructor

        #region To accomplish Designer

        /// <summary>
        /// The override keeps the string only in the text field and never calls base, so painting
        /// shows what was assigned here; the setter repaints even when the value is unchanged.
        /// </summary>
        [Category("Additional Appearance"), Browsable(true)]
        public override string Text
        {
            get { return text; }
            set
            {
                text = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 내부 헤더, 위치 화살표(▶)의 색상값을 반환하거나 설정합니다.
        /// </summary>
        [Category("Additional Appearance"), Browsable(true),
        DefaultValue(typeof(Color), "White")]
        public Color SelectionArrowColor
        {
            get { return selectionArrowColor; }
            set
            {
                // Comparing first skips a repaint when the same colour is assigned again.
                if (selectionArrowColor != value)
                {
                    selectionArrowColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 내부 헤더, 위치 화살표(▶)가 출력되는지 여부
        /// </summary>
        [DefaultValue(false)]
        [Category("Additional Appearance"), Browsable(true)]
        public bool ShowSelectionArrow
        {
            get { return showSelectionArrow; }
            set
            {
                // Same guard as SelectionArrowColor: only a real change triggers a repaint.
                if (showSelectionArrow != value)
                {
                    showSelectionArrow = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Image
        /// </summary>
        [Category("Additional Appearance"), Browsable(true), DefaultValue(null)]
        public Image MonoImage
        {
            get { return monoImage; }
            set
            {
                // Always repaints, even when the same image is assigned again or the current Style
                // does not draw it.
                monoImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Button.Image.Style(Close, Maximize, Minimize, Restore, Add, Dock, Text)
        /// </summary>
        [Category("Additional Appearance"), Browsable(true), DefaultValue(typeof(ButtonStyle), "Text")]
        public ButtonStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(ImageLocation), "Top"), Browsable(true),
        Category("Additional Appearance")]
        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                // Only the MonoImageAndText case reads imageLocation, so a repaint is needed only
                // when that style is active with an image; other styles look the same either way.
                imageLocation = value;
                if (monoImage != null && style == ButtonStyle.MonoImageAndText)
                {
                    Invalidate();
                }
            }
        }

        [Browsable(true), Category("Additional Appearance"), DefaultValue(typeof(Padding), "1, 1, 1, 1")]
        public Padding ImagePadding
        {
            get { return imagePadding; }
            set
            {
                // As with ImageLocation, imagePadding is read only by the MonoImageAndText branch,
                // so other styles skip the repaint.
                imagePadding = value;
                if (monoImage != null && style == ButtonStyle.MonoImageAndText)
                {
                    Invalidate();
                }
            }
        }
        #endregion

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Any key combination that includes Alt is reported as handled, so it never reaches
            // base dialog-key processing.
            if ((keyData & Keys.Alt) == Keys.Alt)
            {
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // KeyData includes modifiers, so Shift+Enter or Ctrl+Space do not match and do not arm
            // the click.
            if (e.KeyData == Keys.Enter || e.KeyData == Keys.Space)
            {
                if (ShowFocusEffect && TabStop && Focused && this.Visible)
                {
                    isEnterKeyDown = true;
                }
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // A click needs both halves: a matching key-down that armed the flag, then a matching
            // key-up. If another key is released in between, the reset below disarms it and no
            // click happens.
            if (isEnterKeyDown)
            {
                if (e.KeyData == Keys.Enter || e.KeyData == Keys.Space)
                {
                    if (ShowFocusEffect && TabStop && Focused && this.Visible)
                    {
                        PerformClick();
                    }
                }
            }

            // Reset on every key-up so a stale flag never turns a later Enter or Space release
            // into a click.
            isEnterKeyDown = false;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Focus is taken after the click handlers run, so a mouse click also moves focus here.
            Focus();
        }

        /// <summary>
        /// Painting happens here after the base background, so content is drawn over it; the
        /// quality modes set next apply to every later drawing call in this method.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;

            //border focus
            if (ShowFocusEffect && TabStop && Focused && !IsMouseOver && !IsMouseDown)
            {
                // The focus border is drawn only while focused and neither hovered nor pressed, so
                // it disappears during mouse interaction.
                using (Pen p = new Pen(BackgroundColorSet.Selected, 2))
                {
                    // The 2-pixel pen is centred on the path, so insetting by 1 and shrinking by 3
                    // keeps the stroke inside the control: with Width 30 the left stroke covers x
                    // 0 to 2 and the right stroke x 27 to 29.
                    Rectangle rect = new Rectangle(1, 1, Width - 3, Height - 3);
                    e.Graphics.DrawRectangle(p, rect);
                }
            }

            // The glyph styles use fixed coordinates that do not scale with Width or Height; only
            // Add and the text and image styles use the control's size.
            switch (style)
            {
                case ButtonStyle.Close:
                    using (Pen p = new Pen(CurrentContentsColor, 2))
                    {
                        p.StartCap = LineCap.Flat;
                        p.EndCap = LineCap.Flat;

                        // Two diagonals crossing inside the square from (13,10) to (20,17) form an
                        // X.
                        e.Graphics.DrawLine(p, new Point(13, 10), new Point(20, 17));
                        e.Graphics.DrawLine(p, new Point(20, 10), new Point(13, 17));
                    }
                    break;

                case ButtonStyle.Maximize:
                    using (Pen p = new Pen(CurrentContentsColor, 1))
                    {
                        p.StartCap = LineCap.Flat;
                        p.EndCap = LineCap.Flat;

                        // The square's top edge is at y 9, so these two lines at y 10 and 11
                        // thicken it into a three-pixel title bar.
                        e.Graphics.DrawLine(p, new Point(13, 10), new Point(22, 10));
                        e.Graphics.DrawLine(p, new Point(13, 11), new Point(22, 11));
                        e.Graphics.DrawRectangle(p, 13, 9, 9, 9);
                    }
                    break;

                case ButtonStyle.Minimize:
                    using (Pen p = new Pen(CurrentContentsColor, 3))
                    {
                        p.StartCap = LineCap.Flat;
                        p.EndCap = LineCap.Flat;

                        // A single 3-pixel-thick horizontal bar near the lower middle of the glyph
                        // area.
                        e.Graphics.DrawLine(p, new Point(13, 16), new Point(22, 16));
                    }
                    break;

                case ButtonStyle.Restore:
                    using (Pen p = new Pen(CurrentContentsColor, 1))
                    {
                        p.StartCap = LineCap.Flat;
                        p.EndCap = LineCap.Flat;

                        // Back square at (15,9) and front square at (12,12), each 7 by 7 with a
                        // thickened top line.
                        e.Graphics.DrawLine(p, new Point(15, 10), new Point(22, 10));
                        e.Graphics.DrawRectangle(p, 15, 9, 7, 7);
                        e.Graphics.DrawLine(p, new Point(12, 13), new Point(19, 13));
                        e.Graphics.DrawRectangle(p, 12, 12, 7, 7);

                        using (Pen erasePen = new Pen(BackColor)) // for making erase effect(colloides with border)
                        {
                            // These small rectangles in BackColor paint over the part of the back
                            // square that crosses inside the front square, so the front square
                            // appears to overlap it.
                            e.Graphics.DrawRectangle(erasePen, 15, 14, 2, 2);
                            e.Graphics.DrawRectangle(erasePen, 16, 14, 2, 2);
                        }
                    }
                    break;

                case ButtonStyle.Add:
                    using (Pen p = new Pen(CurrentContentsColor, 3))
                    {
                        p.StartCap = LineCap.Flat;
                        p.EndCap = LineCap.Flat;

                        // Each arm is 10 pixels long and centred with integer division: for Width
                        // 30 and Height 24 the horizontal arm runs from (10,12) to (20,12) and the
                        // vertical arm from (15,7) to (15,17).
                        e.Graphics.DrawLine(p, new Point((Width - 10) / 2, Height / 2), new Point((Width + 10) / 2, Height / 2));
                        e.Graphics.DrawLine(p, new Point(Width / 2, (Height - 10) / 2), new Point(Width / 2, (Height + 10) / 2));
                    }
                    break;

                case ButtonStyle.Dock:
                    using (Pen p = new Pen(CurrentContentsColor, 2))
                    {
                        e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                        p.StartCap = LineCap.Flat;
                        p.EndCap = LineCap.Flat;

                        Rectangle rect = new Rectangle(13, 10, 7, 7);
                        e.Graphics.DrawLine(p, new Point(10, 14), new Point(13, 11));
                        e.Graphics.DrawLine(p, new Point(12, 10), new Point(16, 14));
                        // The arc starts at the top (270 degrees) and sweeps 300 degrees
                        // clockwise, ending at 210 and leaving a 60-degree gap at the upper left,
                        // where the two lines above are drawn.
                        e.Graphics.DrawArc(p, rect, 270, 300);
                    }
                    break;

                case ButtonStyle.Text:
                    if (!string.IsNullOrEmpty(text))
                    {
                        // With a border the text box shifts 1 pixel right; for Width 100,
                        // ShowBorder true and TextPadding 4 on all sides the rectangle is x 5, y
                        // 4, width 91, height Height minus 8, and overflowing text ends in an
                        // ellipsis.
                        int borderOffset = ShowBorder ? 1 : 0;
                        Rectangle rect = new Rectangle(borderOffset + TextPadding.Left, TextPadding.Top, Width - (borderOffset + TextPadding.Horizontal), Height - TextPadding.Vertical);

                        TextRenderer.DrawText(e.Graphics, text, Font, rect, CurrentContentsColor, DrawingHelper.GetTextFormatFlags(TextAlignment) | TextFormatFlags.EndEllipsis);
                    }
                    break;

                case ButtonStyle.RotateText:
                    if (!string.IsNullOrEmpty(text))
                    {
                        using (Brush b = new SolidBrush(CurrentContentsColor))
                        {
                            // The transforms are prepended, so a point (x,y) lands at (Width - y,
                            // x): the text runs top to bottom, starting 4 pixels from the top and
                            // 2 pixels in from the right edge.
                            e.Graphics.TranslateTransform(Width, 0);
                            e.Graphics.RotateTransform(90);
                            e.Graphics.DrawString(text, Font, b, 4, 2);
                            // The transform is reset before the bar so the bar uses normal control
                            // coordinates along the left edge.
                            e.Graphics.ResetTransform();
                            e.Graphics.FillRectangle(b, new Rectangle(0, 4, 3, Height - 8));
                        }
                        using (Pen p = new Pen(CurrentContentsColor))
                        {
                            p.StartCap = LineCap.Flat;
                            p.EndCap = LineCap.Flat;

                            Rectangle rect = new Rectangle(0, 4, 3, Height - 8);
                            e.Graphics.DrawRectangle(p, rect);
                        }
                    }
                    break;

                case ButtonStyle.MonoImage:
                    if (monoImage != null)
                    {
                        Color color = CurrentContentsColor;
                        // Centres the image but clamps negative offsets to 0: Height 24 with a
                        // 16-pixel image gives y 4, while Height 10 gives -3, clamped to 0, so an
                        // oversized image is pinned to the top-left and cropped.
                        int y = (Height - monoImage.Height) / 2 > 0 ? (Height - monoImage.Height) / 2 : 0;
                        int x = (Width - monoImage.Width) / 2 > 0 ? (Width - monoImage.Width) / 2 : 0;

                        // Recolouring a new Bitmap copy leaves monoImage itself unchanged between
                        // paints.
                        using (Bitmap target = new Bitmap(monoImage))
                        {
                            DrawingHelper.ChangePixelColors(target, color);
                            Rectangle imageRect = new Rectangle(x, y, target.Width, target.Height);
                            // The source rectangle matches the image size, so the image is drawn
                            // at its native pixel size without scaling.
                            e.Graphics.DrawImage(target, imageRect, 0, 0, imageRect.Width, imageRect.Height, GraphicsUnit.Pixel);
                        }
                    }
                    break;

                case ButtonStyle.MonoImageAndText:
                    if (monoImage != null)
                    {
                        Color color = CurrentContentsColor;
                        Size textSize = DrawingHelper.MeasureString(text, Font);

                        if (imageLocation == ImageLocation.Top || imageLocation == ImageLocation.Bottom)
                        {
                            // power flips the text height's sign, so the image plus text block is
                            // centred in both orders: Height 60, image 16 and text 14 give y 15
                            // for Top and y 29 for Bottom.
                            int power = imageLocation == ImageLocation.Top ? 1 : -1;
                            int y = (Height - monoImage.Height - textSize.Height * power) / 2 > 0 ? (Height - monoImage.Height - textSize.Height * power) / 2 : 0;
                            int x = (Width - monoImage.Width) / 2 > 0 ? (Width - monoImage.Width) / 2 : 0;

                            using (Bitmap target = new Bitmap(monoImage))
                            {
                                DrawingHelper.ChangePixelColors(target, color);

                                Rectangle imageRect = new Rectangle(x, y, target.Width, target.Height);
                                e.Graphics.DrawImage(target, imageRect, 0, 0, imageRect.Width, imageRect.Height, GraphicsUnit.Pixel);
                            }

                            if (!string.IsNullOrEmpty(text))
                            {
                                using (Brush b = new SolidBrush(color))
                                {
                                    int borderOffset = ShowBorder ? 1 : 0;
                                    // For Top the text starts right under the image (15 + 16 = 31
                                    // in the example above); for Bottom it sits above it at y
                                    // minus text height minus imagePadding.Top (29 - 15 = 14), so
                                    // imagePadding separates text and image only in the Bottom
                                    // layout.
                                    Rectangle rect = new Rectangle(borderOffset + TextPadding.Left, y + power * (imageLocation == ImageLocation.Top ? monoImage.Height : textSize.Height + imagePadding.Top), Width - (borderOffset + TextPadding.Right), textSize.Height + 1);

                                    TextRenderer.DrawText(e.Graphics, text, Font, rect, CurrentContentsColor, DrawingHelper.GetTextFormatFlags(TextAlignment) | TextFormatFlags.EndEllipsis);
                                }
                            }
                        }
                        else
                        {
                            // Any location other than Top or Bottom lands here: the image is
                            // centred vertically and placed at imagePadding.Left for Left,
                            // otherwise against the right edge. With Width 100, a 16-pixel image
                            // and padding 1, that gives x 1 or x 83, with no clamping.
                            int y = (Height - monoImage.Height) / 2 > 0 ? (Height - monoImage.Height) / 2 : 0;
                            int x = imageLocation == ImageLocation.Left ? imagePadding.Left : Width - monoImage.Width - imagePadding.Right;

                            using (Bitmap target = new Bitmap(monoImage))
                            {
                                DrawingHelper.ChangePixelColors(target, color);

                                Rectangle imageRect = new Rectangle(x, y, target.Width, target.Height);
                                e.Graphics.DrawImage(target, imageRect, 0, 0, imageRect.Width, imageRect.Height, GraphicsUnit.Pixel);
                            }

                            if (!string.IsNullOrEmpty(text))
                            {
                                using (Brush b = new SolidBrush(color))
                                {
                                    int borderOffset = ShowBorder ? 1 : 0;
                                    if (imageLocation == ImageLocation.Left)
                                    {
                                        // Text starts after the image: with a border, padding 1, a
                                        // 16-pixel image and TextPadding 4 the box is x 22 and
                                        // width 78, and it spans the full height so TextAlignment
                                        // controls vertical placement.
                                        Rectangle rect = new Rectangle(borderOffset + imagePadding.Left + monoImage.Width + TextPadding.Left, 0, Width - (borderOffset + TextPadding.Right + imagePadding.Left + monoImage.Width), Height);
                                        TextRenderer.DrawText(e.Graphics, text, Font, rect, CurrentContentsColor, DrawingHelper.GetTextFormatFlags(TextAlignment) | TextFormatFlags.EndEllipsis);
                                    }
                                    else
                                    {
                                        // With the same numbers the box is x 5 and width 78, so it
                                        // ends at x 83, where the right-placed image begins.
                                        Rectangle rect = new Rectangle(borderOffset + TextPadding.Left, 0, Width - (borderOffset + TextPadding.Right + imagePadding.Right + monoImage.Width), Height);
                                        TextRenderer.DrawText(e.Graphics, text, Font, rect, CurrentContentsColor, DrawingHelper.GetTextFormatFlags(TextAlignment) | TextFormatFlags.EndEllipsis);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }

            //selection
            if (IsSelected && showSelectionArrow)
            {
                // Drawn last so the arrow and stripe sit on top of any content; the triangle's tip
                // is 10 pixels in from the right edge, and it is 20 pixels tall, centred
                // vertically.
                e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (SolidBrush b = new SolidBrush(selectionArrowColor))
                {
                    Point[] points ={
									new Point(Width, Height/2 - 10),
									new Point(Width - 10, Height/2),
									new Point(Width, Height/2 + 10)
								};

                    e.Graphics.FillPolygon(b, points);
                }

                using (Brush b = new SolidBrush(ContentsColorSet.Selected))
                {
                    // A 2-pixel stripe across the top in the selected contents colour, drawn
                    // alongside the arrow.
                    e.Graphics.FillRectangle(b, new Rectangle(0, 0, Width, 2));
                }
            }
        }
    }
}
