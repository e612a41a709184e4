/*
 * Builds readable text for a log entry by asking IdToString330 for two headers and a body in the
 * current UI culture, then joining them with commas.
 */
using System.Globalization;
using System.Text;

namespace ElnoRex.Obbera350_2010
{
    internal static class IdToString
    {
        private const uint BUFFER_SIZE = 256;

        /// <summary>The text of a log entry: its headers and body from the ID converter, joined.</summary>
        public static string GetLogEntryText(InstrumentModels model, LOGENTRYSET logEntrySet)
        {
            string culture = CultureInfo.CurrentUICulture.Name;
            // Each buffer is allocated with the same capacity that is passed to the converter as
            // its maximum, 256.
            StringBuilder header1 = new StringBuilder((int)BUFFER_SIZE);
            StringBuilder header2 = new StringBuilder((int)BUFFER_SIZE);
            StringBuilder body = new StringBuilder((int)BUFFER_SIZE);
            uint used = 0;
            IdToString330.GetLogEntrySetHeader1(culture, logEntrySet, header1, ref used, BUFFER_SIZE);
            IdToString330.GetLogEntrySetHeader2(culture, logEntrySet, header2, ref used, BUFFER_SIZE);
            IdToString330.GetLogEntrySetBody(culture, logEntrySet, body, ref used, BUFFER_SIZE);
            // Both headers always appear, and the body is added only when it is non-empty, as in
            // "H1, H2" or "H1, H2, B".
            string text = header1 + ", " + header2;
            return body.Length > 0 ? text + ", " + body : text;
        }
    }
}
