using System;
using System.Runtime.InteropServices;
using System.Text;
using Obbera.Base.Log;

namespace ElnoRex.Obbera350_2010
{
    #region Class IdToString330
    /// <summary>
    /// Is used to call the functions, which convert the ids to strings into other DLL.
    /// </summary>
    internal class IdToString330
    {
        /// <summary>This function aquires fuel info</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Fuel code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetFuelString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires units for sensor info</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetUnitsString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires sensor model and type info.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetSensString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires view info for CO measurement.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetViewString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires calc. error meas. header info.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetMeasErrorHeader1(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires calc. error service header info.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetServErrorHeader1(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires measurement type strings in long form.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetMeasTypeStringLng(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires measurement type strings.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetMeasTypeString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires self diag. error header1 strings (2nd line).</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="tLogEntry">[in] Logentry structure.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetErrorHeader1(string strCulture, LOGENTRY tLogEntry, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires self diag. error header2 strings (3rd line).</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="tLogEntry">[in] Logentry structure.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetErrorHeader2(string strCulture, LOGENTRY tLogEntry, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires self diag. error body strings (4th-... line).</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="tLogEntry">[in] Logentry structure.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetErrorBody(string strCulture, LOGENTRY tLogEntry, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires log entries header1 strings (2nd line).</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="tLogEntrySet">[in] LogEntrySet structure.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetLogEntrySetHeader1(string strCulture, LOGENTRYSET tLogEntrySet, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires log entries header2 strings (3rd line).</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="tLogEntrySet">[in] LogEntrySet structure.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetLogEntrySetHeader2(string strCulture, LOGENTRYSET tLogEntrySet, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires log entries body strings (4th-... line).</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="tLogEntrySet">[in] LogEntrySet structure.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetLogEntrySetBody(string strCulture, LOGENTRYSET tLogEntrySet, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires associated slot string.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Associated slot code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetAssocString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        #region Added for locgeneric
        /// <summary>This function aquires associated print string.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Associated slot code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetAssocPrintString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);
        /// <summary>This function aquires country strings in long form..</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Country code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetCtryStringLng(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires country strings.</summary>
        /// <param name="strCulture">[in] Culture string.</param>
        /// <param name="dwCode">[in] Country code.</param>
        /// <param name="strTranslated">[in,out] Buffer for result string.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. string buff.</param>
        /// <param name="dwBuffSize">[in] Size of string buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetCtryString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function aquires language info for language value.</summary>
        /// <param name="strCulture">[in] System language.</param>
        /// <param name="dwCode">[in] Language code.</param>
        /// <param name="strTranslated">[in,out] Retrieved language info.</param>
        /// <param name="dwSizeResult">[in,out] Used size res. buffer.</param>
        /// <param name="dwBuffSize">[in] Size of result buffer.</param>
        /// <returns>Returns error code.</returns>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetLangString(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);

        /// <summary>This function gets the translated language string from an encoded language parameter.</summary>
        /// <param name="strCulture">[in] Desired language for translation</param>
        /// <param name="dwCode">[in] Encoded language value</param>
        /// <param name="strTranslated">[in,out] Buffer for translated result string</param>
        /// <param name="dwSizeResult">[in,out] Used size of result buffer</param>
        /// <param name="dwBuffSize">[in] Size of result buffer</param>
        [DllImport("IDTOSTRCONVERTER_t330.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int GetLangStringService(string strCulture, uint dwCode, StringBuilder strTranslated, ref uint dwSizeResult, uint dwBuffSize);
        #endregion
    }
    #endregion
}
