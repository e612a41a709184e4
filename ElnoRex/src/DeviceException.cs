using System;

namespace ElnoRex
{
    /// <summary>
    /// An operation on the analyser failed; DeviceError tells why.
    /// </summary>
    public class DeviceException : Exception
    {
        public DeviceException(DeviceError deviceError, string message) : base(message)
        {
            DeviceError = deviceError;
        }

        public DeviceError DeviceError { get; private set; }
    }
}
