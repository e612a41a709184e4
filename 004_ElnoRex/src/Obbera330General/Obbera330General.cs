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
