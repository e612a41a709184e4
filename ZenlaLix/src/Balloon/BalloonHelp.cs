using System.Windows.Forms;

namespace ZenlaLix.Balloon
{
    /// <summary>
    /// A balloon tip with a text, shown below a control for a few seconds.
    /// </summary>
    public class BalloonHelp
    {
        private readonly ToolTip m_toolTip = new ToolTip();
        private string m_strText = string.Empty;

        public BalloonHelp()
        {
            m_toolTip.IsBalloon = true;
        }

        public string Text
        {
            get { return m_strText; }
            set { m_strText = value; }
        }

        public void ShowBalloon(Control control)
        {
            m_toolTip.Show(Text, control, control.Width / 2, control.Height, 5000);
        }
    }
}
