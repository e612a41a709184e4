/*
 * Holds one protocol's properties, channels and measurements from the instrument as public fields,
 * with sentinel defaults for unset values: MinValue for times, NaN for floats and null for strings
 * and lists.
 */
namespace VelleRex.Model
{
    using System;
    using System.Collections.Generic;
    using VelleRex.Xml;

    public class ProtocolData
    {
        /// <summary>
        /// protocol properties provided by instrument
        /// </summary>
        public int Type;
        public DateTime StartTime = DateTime.MinValue;
        public DateTime EndTime = DateTime.MinValue;
        public string Fuel = null;
        /// <summary>
        /// NaN marks a value not delivered; test it with float.IsNaN, since NaN never equals
        /// anything, itself included.
        /// </summary>
        public float FuelHumidity = float.NaN;
        public float CO2Max = float.NaN;
        public float O2Ref = float.NaN;
        public float HCTemperature = float.NaN;
        public float SmokeNumber1 = float.NaN;
        public float SmokeNumber2 = float.NaN;
        public float SmokeNumber3 = float.NaN;
        public float SmokeNumberAverage = float.NaN;
        /// <summary>
        /// OilDerivateSpecified tells whether OilDerivate was delivered, because false alone can't
        /// show that.
        /// </summary>
        public bool OilDerivate = false;
        public bool OilDerivateSpecified = false;
        public float NominalPower = float.NaN;
        public string TesterName = null;
        /// <summary>
        /// LoadRange defaults to LOAD_FULL, so only LoadRangeSpecified separates a delivered full
        /// load from none.
        /// </summary>
        public LoadType LoadRange = LoadType.LOAD_FULL;
        public bool LoadRangeSpecified = false;
        public float MassUncertainty = float.NaN;
        public float DustCOUncertainty = float.NaN;
        public int ChannelCount = 0;
        public int ValueCount = 0;

        /// <summary>
        /// channel measurements
        /// </summary>
        public List<ChannelData> Channels = null;

        /// <summary>
        /// get all recorded measurements
        /// </summary>
        public List<Measurement> Measurements = null;
    }
}
