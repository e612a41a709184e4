using System.Globalization;

namespace Obbera.Base
{
    /// <summary>
    /// Where the program runs: the name of the current UI culture (e.g. "de-DE", "zh-CN").
    /// </summary>
    public static class Location
    {
        public static new string ToString()
        {
            return CultureInfo.CurrentUICulture.Name;
        }
    }
}
