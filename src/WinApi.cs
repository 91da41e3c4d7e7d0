/*
 * Declares the user32 calls and message constants the controls use. Helpers split a 32-bit message
 * parameter into its 16-bit halves and stretch a window over its screen.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// user32 calls and the window message constants that the controls use.
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// Sent with wParam false to stop a window repainting and true to resume; the bool
        /// SendMessage overload fits it.
        /// </summary>
        public const int WM_SETREDRAW = 0x000B;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_HSCROLL = 0x0114;
        public const int WM_VSCROLL = 0x0115;

        /// <summary>
        /// Scroll request codes, carried in the low word of wParam of WM_HSCROLL and WM_VSCROLL.
        /// </summary>
        public const int SB_LINEUP = 0;
        public const int SB_LINEDOWN = 1;
        public const int SB_PAGEUP = 2;
        public const int SB_PAGEDOWN = 3;
        public const int SB_THUMBPOSITION = 4;
        public const int SB_THUMBTRACK = 5;
        public const int SB_TOP = 6;
        public const int SB_BOTTOM = 7;
        public const int SB_ENDSCROLL = 8;

        private const uint SwpShowWindow = 0x0040;

        [DllImport("user32.dll")]
        public static extern bool FlashWindowEx(ref FlashInfo info);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, bool wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int width, int height, uint flags);

        /// <summary>
        /// For example, 0x00050003 gives 3 here and 5 from HiWord.
        /// </summary>
        public static int LoWord(int value)
        {
            return value & 0xFFFF;
        }

        public static int HiWord(int value)
        {
            // The mask drops sign extension, so -1 gives 0xFFFF rather than -1.
            return (value >> 16) & 0xFFFF;
        }

        /// <summary>
        /// Places the window on top, over the whole bounds of the screen that holds it.
        /// </summary>
        public static void SetWinFullScreen(IntPtr hWnd)
        {
            Rectangle bounds = Screen.FromHandle(hWnd).Bounds;
            // A zero insert-after handle is HWND_TOP. With SWP_SHOWWINDOW and no NOMOVE or NOSIZE
            // flag, both position and size apply.
            SetWindowPos(hWnd, IntPtr.Zero, bounds.X, bounds.Y, bounds.Width, bounds.Height, SwpShowWindow);
        }
    }
}
