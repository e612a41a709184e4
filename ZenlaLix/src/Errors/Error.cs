using System.Resources;
using System.Windows.Forms;
using Obbera.Base;

namespace ZenlaLix.Errors
{
    /// <summary>
    /// Shows the message that a resource holds for a number: the key is the number itself, e.g.
    /// "27016"; a number without a text shows "Error 27016".
    /// </summary>
    public static class Error
    {
        public static void showInfo(ResourceManager rm, int number)
        {
            TMessageBox.Show(GetText(rm, number), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void showError(ResourceManager rm, int number)
        {
            TMessageBox.Show(GetText(rm, number), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The message with <paramref name="text"/> in place of its "#", or after it where it has none.
        /// </summary>
        public static void showErrorText(ResourceManager rm, int number, string text)
        {
            string message = GetText(rm, number);
            message = message.Contains("#") ? message.Replace("#", text) : message + "\n" + text;
            TMessageBox.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>True when the user answers Yes.</summary>
        public static bool showQuestion(ResourceManager rm, int number)
        {
            return TMessageBox.Show(GetText(rm, number), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        private static string GetText(ResourceManager rm, int number)
        {
            string key = number.ToString();
            string text = Localize.GetText(rm, key);
            return text == key ? "Error " + key : text;
        }
    }
}
