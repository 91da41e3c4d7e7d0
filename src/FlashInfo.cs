using System;
using System.Runtime.InteropServices;

namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// FLASHWINFO, the argument of FlashWindowEx, field for field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FlashInfo
    {
        public uint Size;
        public IntPtr Handle;
        public uint Flags;
        public uint Count;
        public uint TimeOut;
    }
}
