/*
 * Static drawing utilities: outlined text drawn as a path, in-place recoloring of a bitmap, text
 * measurement that treats '&' literally, and mapping of alignment enums to TextRenderer flags.
 * Each method works only on its arguments and keeps no state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Rensato.Caldavio.Ui.Controls
{
    public static class DrawingHelper
    {
        public static bool IsDesignMode
        {
            // True when Assembly.GetEntryAssembly returns null, which happens when no managed
            // executable started the process.
            get { return System.Reflection.Assembly.GetEntryAssembly() == null; }
        }

        #region public methods

        public static void DrawOutlineText(Graphics graphics, Color fillColor, Color outLineColor,Font font, float fontSize, string text, Rectangle drawingArea,StringAlignment alignment = StringAlignment.Center)
        {
            // These quality settings stay on the caller's Graphics after the call returns.
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            graphics.CompositingQuality = CompositingQuality.HighQuality;

            using (StringFormat format = new StringFormat() { Alignment = alignment })
            using (GraphicsPath path = new GraphicsPath())
            {
                // Always uses the bold style and takes fontSize as the em size; only the font's
                // family is used, not its own size or style.
                path.AddString(text, font.FontFamily, (int)FontStyle.Bold, fontSize, drawingArea, format);

                // Integer division sets the pen width: fontSize 20 gives 20 / 7 = 2, plus 1, for a
                // 3-unit outline. Bevel joins keep sharp glyph corners from spiking.
                using (Pen pen = new Pen(outLineColor, (int)fontSize / 7 + 1) { LineJoin = LineJoin.Bevel })
                {
                    graphics.DrawPath(pen, path);
                }

                // Filling after stroking covers the inner half of the outline, so only the outer
                // half stays visible around the glyphs.
                using (SolidBrush brush = new SolidBrush(fillColor))
                {
                    graphics.FillPath(brush, path);
                }
            }
        }

        public static void ChangePixelColors(Bitmap bitmap, Color contentsColor)
        {
            // A null or empty bitmap is left untouched. Otherwise every pixel is read and
            // rewritten in place with GetPixel and SetPixel.
            if (bitmap != null && bitmap.Height > 0 && bitmap.Width > 0)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        Color pixelColor = bitmap.GetPixel(x, y);

                        // Fully transparent pixels are skipped, and opaque white is made
                        // transparent by the last branch.
                        if (pixelColor != Color.FromArgb(255, 255, 255, 255) && pixelColor.A != 0)
                        {
                            if (pixelColor.R == 0 && pixelColor.G == 0 && pixelColor.B == 0)
                            {
                                // Pure black keeps its own alpha but takes contentsColor's RGB.
                                bitmap.SetPixel(x, y, Color.FromArgb(pixelColor.A, contentsColor));
                            }
                            else
                            {
                                // Other colors become contentsColor with alpha set to 255 minus
                                // their luminance, ignoring their original alpha. For example,
                                // gray (128, 128, 128) has luminance 128 and gets alpha 127, so
                                // darker pixels end up more opaque.
                                double colorGray = 0.2126 * pixelColor.R + 0.7152 * pixelColor.G + 0.0722 * pixelColor.B;

                                bitmap.SetPixel(x, y, Color.FromArgb(255 - (int)colorGray, contentsColor));
                            }
                        }
                        else if (pixelColor == Color.FromArgb(255, 255, 255, 255))
                        {
                            bitmap.SetPixel(x, y, Color.Transparent);
                        }
                    }
                }
            }
        }

        public static Size MeasureString(this string text, Font font)
        {
            if (!string.IsNullOrEmpty(text))
            {
                //TextRenderer.MeasureText bug~
                string finalText = text;
                // TextRenderer reads a single '&' as a mnemonic prefix and drops it. Doubling it,
                // so "A&B" becomes "A&&B", makes the ampersand count as visible text.
                if (finalText.Contains("&")) finalText = finalText.Replace("&", "&&");
                return TextRenderer.MeasureText(finalText, font);
            }
            else
            {
                // Null or empty text measures as zero by zero, without calling TextRenderer.
                return new Size(0, 0);
            }
        }

        public static TextFormatFlags GetTextFormatFlags(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.BottomLeft:
                    // Left and Top are the zero flags in TextFormatFlags, so only the axis that is
                    // not at its default needs a flag.
                    return TextFormatFlags.Bottom;
                case ContentAlignment.BottomCenter:
                    return TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                case ContentAlignment.BottomRight:
                    return TextFormatFlags.Bottom | TextFormatFlags.Right;
                case ContentAlignment.MiddleLeft:
                    return TextFormatFlags.VerticalCenter;
                case ContentAlignment.MiddleCenter:
                    return TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                case ContentAlignment.MiddleRight:
                    return TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                case ContentAlignment.TopLeft:
                    return TextFormatFlags.Default;
                case ContentAlignment.TopCenter:
                    return TextFormatFlags.HorizontalCenter;
                case ContentAlignment.TopRight:
                    return TextFormatFlags.Right;
                default:
                    // Any value outside the nine named alignments falls back to middle-left.
                    return TextFormatFlags.VerticalCenter;
            }

        }

        public static TextFormatFlags GetTextFormatFlags(HorizontalAlignment alignment)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    return TextFormatFlags.Default;
                case HorizontalAlignment.Center:
                    return TextFormatFlags.HorizontalCenter;
                case HorizontalAlignment.Right:
                    return TextFormatFlags.Right;
                default:
                    return TextFormatFlags.Default;
            }

        }
        
        #endregion
    }
}
