/*
 * Lets tests ask whether a control's rendered image contains a given colour anywhere.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    internal static class Pixels
    {
        /// <summary>
        /// Whether the control, drawn as on screen, shows the colour anywhere.
        /// </summary>
        public static bool Shows(Control control, Color color)
        {
            using (var bitmap = new Bitmap(control.Width, control.Height))
            {
                // The whole control is rendered with DrawToBitmap, the same drawing used on
                // screen, into a bitmap of its own size.
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                // Compares whole ARGB values, so a colour only matches with the same alpha. The
                // scan stops at the first match and otherwise reads all Width x Height pixels.
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                            return true;
                return false;
            }
        }
    }
}
