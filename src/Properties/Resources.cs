using System.Drawing;

namespace Rensato.Caldavio.Ui.Controls.Properties
{
    /// <summary>
    /// The library's images. The art is missing, so each one is a blank placeholder of its size.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap CameraBackground
        {
            get { return new Bitmap(64, 64); }
        }

        internal static Bitmap MenuLeft
        {
            get { return new Bitmap(8, 12); }
        }

        internal static Bitmap MenuRight
        {
            get { return new Bitmap(8, 12); }
        }

        internal static Bitmap Play
        {
            get { return new Bitmap(24, 24); }
        }

        internal static Bitmap Pause
        {
            get { return new Bitmap(24, 24); }
        }

        internal static Bitmap Rewind
        {
            get { return new Bitmap(24, 24); }
        }

        internal static Bitmap FastForward
        {
            get { return new Bitmap(24, 24); }
        }

        internal static Bitmap BackToFiveSecond
        {
            get { return new Bitmap(24, 24); }
        }

        internal static Bitmap BackToTenSecond
        {
            get { return new Bitmap(24, 24); }
        }

        internal static Bitmap Speaker
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
