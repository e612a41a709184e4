using System.Drawing;

namespace ZenlaLix.Controls
{
    /// <summary>
    /// Framed box with the information icon and wrapped text.
    /// </summary>
    public class TInfoBox : TAnimateBox
    {
        public TInfoBox()
        {
            Image = SystemIcons.Information.ToBitmap();
        }
    }
}
