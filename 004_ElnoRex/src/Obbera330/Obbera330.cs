using System;
using ElnoRex.Obbera330General;

namespace ElnoRex.Obbera330
{
    /// <summary>
    /// Driver of the 330 (2004 model).
    /// </summary>
    public class Obbera330 : Obbera330General.Obbera330General
    {
        private readonly int connection;
        private readonly int usbDllOption;

        public Obbera330(int connection, bool bLogCommunication, int usbDllOption)
        {
            this.connection = connection;
            this.LogCommunication = bLogCommunication;
            this.usbDllOption = usbDllOption;
        }

        public override void Connect() { throw new DeviceException(DeviceError.NoConnection, "No analyser connected"); }
        public override void Disconnect() { }
        public override DeviceType DeviceType { get { return DeviceType.T330; } }
        public override string SerialNumber { get { throw NotConnected(); } }
        public override DateTime DateTime { get { throw NotConnected(); } }
        public override int MaxAllowedLocations { get { throw NotConnected(); } }
        public override string OrderNumber { get { throw NotConnected(); } }
        public override FuelData[] FuelList { get { throw NotConnected(); } }
        public override Protocols Protocols { get { throw NotConnected(); } }
        public override LocationDescr[] GetAllLocations() { throw NotConnected(); }
        public override void LoadLocations(LocationDescr[] locations) { throw NotConnected(); }
        public override void ChangeLocation(LocationDescr location) { throw NotConnected(); }
        public override string ReadProtocol(Protocol protocol) { throw NotConnected(); }
        public override ErrorState[] GetErrorState() { throw NotConnected(); }
        public override FuelData GetActualFuelData() { throw NotConnected(); }
        public override ActualMeasurementValue[] GetActualMeasurement() { throw NotConnected(); }

        private static DeviceException NotConnected() { return new DeviceException(DeviceError.NoConnection, "Not connected"); }
    }
}
