using System.Diagnostics;

namespace Obbera.Base.Mapi
{
    public static class Mapi
    {
        /// <summary>
        /// Opens the system's mail program with a new message to <paramref name="address"/>.
        /// </summary>
        public static bool mailto(string address)
        {
            try
            {
                Process.Start("mailto:" + address);
                return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return false;
            }
        }
    }
}
