using System.Globalization;
using System.Resources;

namespace Obbera.Base
{
    /// <summary>
    /// Looks up the texts of a program's resources in the current UI culture.
    /// </summary>
    public static class Localize
    {
        /// <summary>
        /// The text stored under <paramref name="key"/>, or the key itself where the resource has none.
        /// </summary>
        public static string GetText(ResourceManager rm, string key)
        {
            return rm.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }
    }
}
