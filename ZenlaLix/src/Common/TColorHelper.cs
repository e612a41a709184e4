using System;

namespace ZenlaLix.Common
{
    using System.Drawing;
    using ZenlaLix.Win32;

    /// <summary>
    /// Klasse, die Methoden zur Bearbeitung von Farben unterstützt.
    /// </summary>
    public class TColorHelper
    {
        /// <summary>
        /// Ermittelt eine Farbe für einen Bildschirm, der auf 8 oder 16 Bit Farbe eingestellt ist.
        /// </summary>
        /// <param name="originalColor">Originalfarbe.</param>
        public static Color NearestDeviceColor(Color originalColor)
        {
            int nColorBits;
            IntPtr pDC;
            IntPtr hwnd = new IntPtr(0);

            // Get the bit resolution of the current display adapter.
            pDC = User32.GetDC(hwnd);
            nColorBits = Gdi32.GetDeviceCaps(pDC, Gdi32.BITSPIXEL);
            User32.ReleaseDC(hwnd, pDC);

            // If the color depth is 8-bit or less, return the ControlLightLight system color.

            if (nColorBits <= 8)
            {
                if (originalColor.Equals(SystemColors.Control))
                    return originalColor;
                else
                    return SystemColors.ControlLightLight;
            }

            // If the color depth is 16-bit, modify the color to increase its chance
            // of being dithered.
            else if (nColorBits <= 16)
            {
                int r, g, b;

                r = 8 * (originalColor.R / 8);
                g = 8 * (originalColor.G / 8);
                b = 8 * (originalColor.B / 8);

                if (r >= 256) r = 255;
                if (g >= 256) g = 255;
                if (b >= 256) b = 255;

                return Color.FromArgb(originalColor.A, r, g, b);
            }

            return originalColor;
        }

        /// <summary>
        /// Ermittelt die Farbe für einen Registerreiter aus der Grundfarbe.
        /// </summary>
        /// <param name="backColor">Grundfarbe.</param>
        /// <returns>Farbe eines Registerreiters.</returns>
        public static Color TabBackgroundFromBaseColor(Color backColor)
        {
            if ((backColor.R == 212) && (backColor.G == 208) && (backColor.B == 200))
            {
                return NearestDeviceColor(Color.FromArgb(0xf7, 0xf3, 0xe9));
            }

            if ((backColor.R == 236) && (backColor.G == 233) && (backColor.B == 216))
            {
                return NearestDeviceColor(Color.FromArgb(0xff, 0xfb, 0xe9));
            }

            int red = 0xff - ((0xff - backColor.R) / 2);
            int green = 0xff - ((0xff - backColor.G) / 2);
            int blue = 0xff - ((0xff - backColor.B) / 2);
            return NearestDeviceColor(Color.FromArgb(red, green, blue));
        }
    }
}
