/*
 * Drives a 330 analyser of the 2004 model by turning the base driver calls into calls on one
 * Obbera330Access instance and mapping its string and byte arrays to locations, protocols, fuels,
 * online values and error entries. Connect opens that access and Disconnect closes it; every other
 * member goes through the Access property, which throws NoConnection while it is closed. The
 * Protocols getter keeps the list it builds, and ReadProtocol finds the requested protocol's index
 * in that list, so Protocols must be read before ReadProtocol.
 */
using System;
using System.Globalization;
using System.Linq;
using ElnoRex.Obbera330General;
using Obbera.Base.Log;

namespace ElnoRex.Obbera330
{
    /// <summary>
    /// Driver of the 330 (2004 model) over its device access.
    /// </summary>
    public class Obbera330 : Obbera330General.Obbera330General
    {
        private readonly int connection;
        private readonly int usbDllOption;
        private readonly Obbera330Access access = new Obbera330Access();
        private Protocols protocols;

        public Obbera330(int connection, bool bLogCommunication, int usbDllOption)
        {
            this.connection = connection;
            this.LogCommunication = bLogCommunication;
            this.usbDllOption = usbDllOption;
        }

        public override void Connect()
        {
            OnLogMessage(LogType.Info, connection, "Connecting to obbera 330, option " + usbDllOption);
            // SerialPort comes from the base class and has to be set before Connect; any result
            // other than OK is reported as NoConnection.
            if (access.Open(connection, SerialPort, usbDllOption) != Obbera330Access.OK)
            {
                throw new DeviceException(DeviceError.NoConnection, "No obbera 330 connected");
            }
        }

        public override void Disconnect()
        {
            // Uses the field, not the Access property, so no connection check is made here.
            access.Close();
        }

        public override DeviceType DeviceType { get { return DeviceType.T330; } }
        public override string SerialNumber { get { return Access.SerialNumber; } }
        public override string OrderNumber { get { return Access.OrderNumber; } }
        public override DateTime DateTime { get { return Access.Clock; } }
        public override int MaxAllowedLocations { get { return Access.MaxLocations; } }

        public override LocationDescr[] GetAllLocations()
        {
            // Each location arrives as seven strings in the same order ToFields writes them.
            return Access.ReadLocations().Select(l => new LocationDescr
            {
                strFolder = l[0], strLocation = l[1], strName = l[2], strRoad = l[3], strZIP = l[4], strCity = l[5], Fuel = l[6]
            }).ToArray();
        }

        public override void LoadLocations(LocationDescr[] locations)
        {
            // Only the memory-full result is turned into an exception, as OutOfMemory.
            if (Access.WriteLocations(locations.Select(ToFields).ToArray()) == Obbera330Access.ERR_MEMORY_FULL)
            {
                throw new DeviceException(DeviceError.OutOfMemory, "Location memory of the obbera 330 is full");
            }
        }

        public override void ChangeLocation(LocationDescr location)
        {
            if (Access.ReplaceLocation(ToFields(location)) != Obbera330Access.OK)
            {
                throw new DeviceException(DeviceError.InvalidIdentifier, "Location " + location.strFolder + "/" + location.strLocation + " is not stored");
            }
        }

        public override Protocols Protocols
        {
            get
            {
                LocationDescr[] locations = GetAllLocations();
                // A new list on each read replaces the kept one, so indexes found in ReadProtocol
                // refer to the latest read.
                protocols = new Protocols();
                protocols.AddRange(Access.ReadProtocolHeaders().Select(h => ToProtocol(h, locations)));
                return protocols;
            }
        }

        public override string ReadProtocol(Protocol protocol)
        {
            // With no list read yet nothing is found and InvalidValue is thrown; the one index
            // serves the header, channel and row reads alike.
            int index = IndexOfProtocol(protocols, protocol);
            return WriteProtocolXml(Access.ReadProtocolHeaders()[index], Access.ReadProtocolChannels(index), Access.ReadProtocolRows(index));
        }

        public override FuelData[] FuelList
        {
            get
            {
                return Access.ReadFuels().Select(f => new FuelData
                {
                    Name = f[0],
                    fCO2max = float.Parse(f[1], CultureInfo.InvariantCulture),
                    fO2Bezug = float.Parse(f[2], CultureInfo.InvariantCulture)
                }).ToArray();
            }
        }

        public override FuelData GetActualFuelData()
        {
            string actual = Access.ActualFuel;
            // Reads the whole fuel list again; with no exact name match FirstOrDefault gives a
            // default FuelData, with a null name and zero values.
            return FuelList.FirstOrDefault(f => f.Name == actual);
        }

        public override ActualMeasurementValue[] GetActualMeasurement()
        {
            return Access.ReadOnlineValues().Select(v => ToActualMeasurementValue(v[0], v[1], v[2])).ToArray();
        }

        /// <summary>The open entries of the error log; null when there are none.</summary>
        public override ErrorState[] GetErrorState()
        {
            byte[][] log = Access.ReadErrorLog();
            if (log.Length == 0) return null;
            // Number is section times 100 plus category, e.g. bytes 2, 5 give 205; a category with
            // neither bit 0x08 nor 0x10 set, such as 5, is a warning, 8 or 16 an error, and byte 3
            // equal to 1 makes byte 4 the sensor slot.
            return log.Select(e => new ErrorState
            {
                Number = e[0] * 100 + e[1],
                ErrorLevel = (e[1] & 0x18) == 0 ? DeviceErrorLevel.Warning : DeviceErrorLevel.Error,
                SensorSlotNumber = e[3] == 1 ? e[4] : (int?)null,
                Text = string.Format(CultureInfo.InvariantCulture, "Section {0}, category {1}, number {2}", e[0], e[1], e[2])
            }).ToArray();
        }

        private Obbera330Access Access
        {
            get
            {
                if (!access.IsOpen) throw new DeviceException(DeviceError.NoConnection, "Not connected to the obbera 330");
                return access;
            }
        }

        private static string[] ToFields(LocationDescr l)
        {
            return new[] { l.strFolder, l.strLocation, l.strName, l.strRoad, l.strZIP, l.strCity, l.Fuel };
        }
    }
}
