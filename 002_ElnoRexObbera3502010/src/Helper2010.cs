using System.Globalization;
using System.Text;
using Obbera.Base.Log;

namespace ElnoRex.Obbera350_2010
{
    internal static class Helper2010
    {
        /// <summary>A driver DLL result other than OK is logged and thrown as DeviceException.</summary>
        public static void HandleError(int ret, string function, Device device)
        {
            if (ret == DriverObbera350_2010.OBBERA350SPI_OK) return;
            string message = string.Format(CultureInfo.InvariantCulture, "OBBERA350SPI_{0} failed with error {1}", function, ret);
            device.OnLogMessage(LogType.Error, ret, message);
            DeviceError error;
            switch (ret)
            {
                case DriverObbera350_2010.OBBERA350SPI_ERR_NO_DEVICE:
                case DriverObbera350_2010.OBBERA350SPI_ERR_NOT_OPEN: error = DeviceError.NoConnection; break;
                case DriverObbera350_2010.OBBERA350SPI_ERR_MEMORY_FULL: error = DeviceError.OutOfMemory; break;
                case DriverObbera350_2010.OBBERA350SPI_ERR_INDEX: error = DeviceError.InvalidValue; break;
                default: error = DeviceError.CommandFailed; break;
            }
            throw new DeviceException(error, message);
        }
    }

    internal static class IdToString
    {
        private const uint BUFFER_SIZE = 256;

        /// <summary>The text of a log entry: its headers and body from the ID converter, joined.</summary>
        public static string GetLogEntryText(InstrumentModels model, LOGENTRYSET logEntrySet)
        {
            string culture = CultureInfo.CurrentUICulture.Name;
            StringBuilder header1 = new StringBuilder((int)BUFFER_SIZE);
            StringBuilder header2 = new StringBuilder((int)BUFFER_SIZE);
            StringBuilder body = new StringBuilder((int)BUFFER_SIZE);
            uint used = 0;
            IdToString330.GetLogEntrySetHeader1(culture, logEntrySet, header1, ref used, BUFFER_SIZE);
            IdToString330.GetLogEntrySetHeader2(culture, logEntrySet, header2, ref used, BUFFER_SIZE);
            IdToString330.GetLogEntrySetBody(culture, logEntrySet, body, ref used, BUFFER_SIZE);
            string text = header1 + ", " + header2;
            return body.Length > 0 ? text + ", " + body : text;
        }
    }
}
