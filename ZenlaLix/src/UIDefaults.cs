using System.Drawing;

namespace ZenlaLix
{
    /// <summary>
    /// Font, background and scale shared by the controls and dialogs; the background and the scale
    /// follow ColorScheme.Instance.
    /// </summary>
    public static class UIDefaults
    {
        public static Font DialogFont
        {
            get { return SystemFonts.DialogFont; }
        }

        public static Color BackColor
        {
            get { return ColorScheme.Instance.MenuBackColor; }
        }

        public static float ScaleFactor
        {
            get { return ColorScheme.Instance.ScaleFactor; }
        }
    }
}
