using System.Windows.Forms;

namespace ZenlaLix.Balloon
{
    /// <summary>
    /// A balloon tip with a text, shown below a control for a few seconds.
    /// </summary>
    public class BalloonHelp
    {
        private readonly ToolTip m_toolTip = new ToolTip();

        public BalloonHelp()
        {
            m_toolTip.IsBalloon = true;
        }

        public string Text { get; set; } = string.Empty;

        public void ShowBalloon(Control control)
        {
            m_toolTip.Show(Text, control, control.Width / 2, control.Height, 5000);
        }
    }
}
