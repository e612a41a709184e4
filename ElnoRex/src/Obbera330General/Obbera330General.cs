using System;
using System.Globalization;
using System.Linq;

namespace ElnoRex.Obbera330General
{
    /// <summary>
    /// What the 330 family's drivers (330 2004, 330 2010, 320) have in common.
    /// </summary>
    public abstract class Obbera330General : Device
    {
        /// <summary>Order number of the analyser, e.g. "0632 3301".</summary>
        public abstract string OrderNumber { get; }

        /// <summary>COM port used for a serial connection.</summary>
        public int SerialPort { get; set; }

        /// <summary>The fuels the analyser knows.</summary>
        public abstract FuelData[] FuelList { get; }

        /// <summary>The fuel currently selected on the analyser.</summary>
        public abstract FuelData GetActualFuelData();

        /// <summary>The values the analyser measures now.</summary>
        public abstract ActualMeasurementValue[] GetActualMeasurement();

        /// <summary>An online value of the analyser with its ZIV channel, unit and error names.</summary>
        protected static ActualMeasurementValue ToActualMeasurementValue(string name, string unit, string value)
        {
            Channel channel = ProtocolXml.ToChannel(new[] { name, unit });
            return new ActualMeasurementValue
            {
                Name = name, NameZIV = channel.NameZIV2013, Unit = unit, UnitZIV = channel.UnitZIV2013,
                ValueAsString = value, Error = ProtocolXml.ErrorZIV(value)
            };
        }

        /// <summary>The PRT XML of a stored protocol (header: type | start | end | folder | location | fuel | CO2max | O2ref).</summary>
        protected static string WriteProtocolXml(string[] header, string[][] channels, string[][] rows)
        {
            return ProtocolXml.Write(header, channels, rows);
        }

        /// <summary>A protocol's entry in the list (header: type | start | end | folder | location ...) with its stored location.</summary>
        protected static Protocol ToProtocol(string[] header, LocationDescr[] locations)
        {
            LocationDescr location = locations.FirstOrDefault(l => l.strFolder == header[3] && l.strLocation == header[4])
                ?? new LocationDescr { strFolder = header[3], strLocation = header[4] };
            return new Protocol
            {
                Type = int.Parse(header[0], CultureInfo.InvariantCulture),
                EndTime = DateTime.Parse(header[2], CultureInfo.InvariantCulture),
                Location = location
            };
        }

        /// <summary>Position of a protocol in the list last read from the analyser.</summary>
        protected static int IndexOfProtocol(Protocols listed, Protocol protocol)
        {
            int index = listed == null ? -1 : listed.IndexOf(protocol);
            if (index < 0 && listed != null) index = listed.FindIndex(p => p.Type == protocol.Type && p.EndTime == protocol.EndTime);
            if (index < 0) throw new DeviceException(DeviceError.InvalidValue, "Protocol not found on the analyser");
            return index;
        }
    }

    public enum Obbera330Connection : int
    {
        Usb = 0,
        LegacyUsb,
        Bluetooth,
        Serial
    }

    public enum Obbera320Connection : int
    {
        Usb = 0,
        Bluetooth,
        Serial
    }

    /// <summary>
    /// A fuel with its CO2 maximum and O2 reference.
    /// </summary>
    public struct FuelData
    {
        public string Name;
        public float fCO2max;
        public float fO2Bezug;
    }

    /// <summary>
    /// One online value. NameZIV, UnitZIV and Error hold the names of the ZIV interface's channel, unit and error values.
    /// </summary>
    public class ActualMeasurementValue
    {
        public string Name;
        public string NameZIV;
        public string Unit;
        public string UnitZIV;
        public string ValueAsString;
        public string Error;
    }
}
