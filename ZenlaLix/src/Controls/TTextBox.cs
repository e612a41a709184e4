using System.Globalization;
using System.Windows.Forms;

namespace ZenlaLix.Controls
{
    /// <summary>
    /// Text box with an input mask: DecimalNumber lets through digits, one decimal separator, a
    /// leading minus and control keys.
    /// </summary>
    public class TTextBox : TextBox
    {
        public enum Mask
        {
            None,
            DecimalNumber
        }

        private Mask m_masked = Mask.None;

        public TTextBox()
        {
            Font = UIDefaults.DialogFont;
        }

        public Mask Masked
        {
            get { return m_masked; }
            set { m_masked = value; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (Masked == Mask.DecimalNumber && !e.Handled)
                e.Handled = !IsDecimalInput(e.KeyChar);
        }

        private bool IsDecimalInput(char c)
        {
            if (char.IsControl(c) || char.IsDigit(c))
                return true;
            // The text as it will be once the typed character replaces the selection.
            string before = Text.Substring(0, SelectionStart);
            string after = Text.Substring(SelectionStart + SelectionLength);
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (c == '-')
                return before.Length == 0 && !after.StartsWith("-");
            if (separator.IndexOf(c) >= 0)
                return !(before + after).Contains(separator);
            return false;
        }
    }
}
