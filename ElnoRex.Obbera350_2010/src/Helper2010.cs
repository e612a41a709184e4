/*
 * Turns a return code from the driver DLL into a logged error plus a DeviceException, so a native
 * call can be checked in one line.
 */
using System.Globalization;
using Obbera.Base.Log;

namespace ElnoRex.Obbera350_2010
{
    internal static class Helper2010
    {
        /// <summary>A driver DLL result other than OK is logged and thrown as DeviceException.</summary>
        public static void HandleError(int ret, string function, Device device)
        {
            if (ret == DriverObbera350_2010.OBBERA350SPI_OK) return;
            // The message names the function with its driver prefix, as in "OBBERA350SPI_GetFuel
            // failed with error" followed by the code in invariant digits.
            string message = string.Format(CultureInfo.InvariantCulture, "OBBERA350SPI_{0} failed with error {1}", function, ret);
            device.OnLogMessage(LogType.Error, ret, message);
            DeviceError error;
            // No device and a session that is not open both become NoConnection; any code not
            // listed becomes CommandFailed.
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
}
