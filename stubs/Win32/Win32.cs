// Stand-in for the Windows user32/gdi32 calls that ZenlaLix makes (compiled into ZenlaLix): Mono
// maps gdi32 to libgdiplus, which has none of them, so the colour depth is answered from the
// screen that Windows Forms reports.
using System;
using System.Windows.Forms;

namespace ZenlaLix.Win32
{
    public static class User32
    {
        /// <summary>The screen's device context; the stand-in needs none, so it is zero.</summary>
        public static IntPtr GetDC(IntPtr hwnd)
        {
            return IntPtr.Zero;
        }

        public static int ReleaseDC(IntPtr hwnd, IntPtr hdc)
        {
            return 1;
        }
    }

    public static class Gdi32
    {
        public const int BITSPIXEL = 12;

        /// <summary>Answers BITSPIXEL (bits per pixel of the screen); other indexes give 0.</summary>
        public static int GetDeviceCaps(IntPtr hdc, int index)
        {
            return index == BITSPIXEL ? Screen.PrimaryScreen.BitsPerPixel : 0;
        }
    }
}
