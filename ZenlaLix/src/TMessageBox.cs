using System.Windows.Forms;

namespace ZenlaLix
{
    /// <summary>
    /// Message box of the suite, titled with the program's name.
    /// </summary>
    public static class TMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, Application.ProductName, buttons, icon);
        }
    }
}
