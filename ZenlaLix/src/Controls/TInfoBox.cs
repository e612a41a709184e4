using System.Drawing;

namespace ZenlaLix.Controls
{
    /// <summary>
    /// Framed box with the information icon and wrapped text; it takes no focus, so a dialog's
    /// first focus goes to its entry.
    /// </summary>
    public class TInfoBox : TAnimateBox
    {
        public TInfoBox()
        {
            Image = SystemIcons.Information.ToBitmap();
            SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
        }
    }
}
