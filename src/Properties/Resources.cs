using System.Drawing;

namespace Rensato.Caldavio.Ui.Controls.Properties
{
    /// <summary>
    /// The library's images. The art is missing, so each one is a blank placeholder of its size.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap CameraBackground => new Bitmap(64, 64);

        internal static Bitmap MenuLeft => new Bitmap(8, 12);

        internal static Bitmap MenuRight => new Bitmap(8, 12);

        internal static Bitmap Play => new Bitmap(24, 24);

        internal static Bitmap Pause => new Bitmap(24, 24);

        internal static Bitmap Rewind => new Bitmap(24, 24);

        internal static Bitmap FastForward => new Bitmap(24, 24);

        internal static Bitmap BackToFiveSecond => new Bitmap(24, 24);

        internal static Bitmap BackToTenSecond => new Bitmap(24, 24);

        internal static Bitmap Speaker => new Bitmap(16, 16);
    }
}
