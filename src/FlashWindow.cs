/*
 * Static wrappers around the Win32 FlashWindowEx call. Each method builds a FlashInfo for the
 * form's window handle with a flag combination and a count, then returns the API's result. All of
 * them return false when the OS major version is below 5.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Rensato.Caldavio.Ui.Controls
{
    public class FlashWindow
    {
        /// <summary>
        /// The flag values follow the FLASHW constants: stop, caption, taskbar button, both,
        /// continuous until stopped, and until the window comes to the foreground.
        /// </summary>
        public const uint FlashStop = 0;
        public const uint FlashCaption = 1;
        public const uint FlashTray = 2;
        public const uint FalshAll = 3;
        public const uint FlashTimer = 4;
        public const uint FlashTimerNoForeground = 12;

        private static bool Win2000OrLater
        {
            get { return Environment.OSVersion.Version.Major >= 5; }
        }

        // for Flashing and unlimited number of times 
        public static bool Flash(Form form)
        {
            if (Win2000OrLater)
            {
                // FlashTimerNoForeground | FalshAll is 15: the caption and taskbar button flash
                // until the window comes to the foreground.
                FlashInfo fi = CreateFlashInfo(form.Handle,
                               FlashTimerNoForeground | FalshAll, uint.MaxValue, 0);
                return WinApi.FlashWindowEx(ref fi);
            }
            return false;
        }

        // flash for the given number of time 
        public static bool Flash(Form form, uint count)
        {
            if (Win2000OrLater)
            {
                // Only this overload checks IsDisposed; it returns false rather than reading
                // Handle from a disposed form.
                if(!form.IsDisposed)
                {
                    FlashInfo fi = CreateFlashInfo(form.Handle,
                                   FalshAll, count, 0);
                    return WinApi.FlashWindowEx(ref fi);
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        // Flashing the form at the default rate, and an unlimited number of times until Stop method is called 
        public static bool Start(Form form)
        {
            if (Win2000OrLater)
            {
                // With no timer flag, it is the uint.MaxValue count that keeps the flashing going
                // until Stop is called.
                FlashInfo fi = CreateFlashInfo(form.Handle,
                               FalshAll, uint.MaxValue, 0);
                return WinApi.FlashWindowEx(ref fi);
            }
            return false;
        }

        // stop flashing 
        public static bool Stop(Form form)
        {
            if (Win2000OrLater)
            {
                // Flag 0 stops the flashing and restores the window; the count is ignored.
                FlashInfo fi = CreateFlashInfo(form.Handle,
                               FlashStop, uint.MaxValue, 0);
                return WinApi.FlashWindowEx(ref fi);
            }
            return false;
        }

        private static FlashInfo CreateFlashInfo(IntPtr handle, uint flags,
                                 uint count, uint timeout)
        {
            FlashInfo fi = new FlashInfo();
            // Size must hold the structure's byte size, as FlashWindowEx requires; a zero timeout
            // selects the default cursor blink rate.
            fi.Size = Convert.ToUInt32(Marshal.SizeOf(fi));
            fi.Handle = handle;
            fi.Flags = flags;
            fi.Count = count;
            fi.TimeOut = timeout;
            return fi;
        }
    }
}
