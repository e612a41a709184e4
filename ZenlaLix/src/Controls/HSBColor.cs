/*
 * Shifts a colour's saturation in the HSB (HSV) model: it splits the colour into hue, saturation
 * and brightness, clamps the moved saturation and rebuilds RGB through FromHSB, keeping alpha.
 */
using System;
using System.Drawing;

namespace ZenlaLix.Controls
{
    /// <summary>
    /// Colour arithmetic in hue, saturation and brightness, each 0 to 255.
    /// </summary>
    public static class HSBColor
    {
        /// <summary>The colour with its saturation moved by delta, kept within 0 to 255.</summary>
        public static Color ShiftSaturation(Color color, int delta)
        {
            float hue = color.GetHue();
            float brightness = Math.Max(color.R, Math.Max(color.G, color.B)) / 255f;
            float max = Math.Max(color.R, Math.Max(color.G, color.B));
            float min = Math.Min(color.R, Math.Min(color.G, color.B));
            // Saturation is the channels' spread relative to the largest; black has max 0 and gets
            // 0 instead of a division by zero.
            int saturation = max == 0 ? 0 : (int)Math.Round((max - min) / max * 255f);
            // Pure red (255,0,0) has saturation 255; a delta of -255 gives 0, and with brightness
            // 1 FromHSB returns white.
            saturation = Math.Max(0, Math.Min(255, saturation + delta));
            return FromHSB(color.A, hue, saturation / 255f, brightness);
        }

        private static Color FromHSB(int alpha, float hue, float saturation, float brightness)
        {
            float chroma = brightness * saturation;
            float h = hue / 60f;
            float x = chroma * (1 - Math.Abs(h % 2 - 1));
            float r = 0, g = 0, b = 0;
            // The truncated hue picks one of six 60-degree sectors; hues from 300 upward reach
            // default.
            switch ((int)h % 6)
            {
                case 0: r = chroma; g = x; break;
                case 1: r = x; g = chroma; break;
                case 2: g = chroma; b = x; break;
                case 3: g = x; b = chroma; break;
                case 4: r = x; b = chroma; break;
                default: r = chroma; b = x; break;
            }
            // Adding m lifts every channel so the largest equals brightness.
            float m = brightness - chroma;
            return Color.FromArgb(alpha, ToByte(r + m), ToByte(g + m), ToByte(b + m));
        }

        private static int ToByte(float value)
        {
            return Math.Max(0, Math.Min(255, (int)Math.Round(value * 255f)));
        }
    }
}
