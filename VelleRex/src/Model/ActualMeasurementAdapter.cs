/*
 * Turns one snapshot of live device readings into ProtocolData holding a single Measurement
 * stamped with the device's current time, with one channel per reading. It reuses the parsing
 * helpers it inherits from ProtocolAdapter. MeasurementType must be set before Adapt, because
 * GetChannelId uses it to choose which enum the reading names are looked up in.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Globalization;
using ElnoRex.Obbera330General;
using ElnoRex;
using VelleRex.Xml;

namespace VelleRex.Model
{
	/// <summary>
	/// Converts an array of ActualMeasurementValues to read-to-use data.
	/// </summary>
	public class ActualMeasurementAdapter : ProtocolAdapter, IAdapter<ActualMeasurementValue[], ProtocolData>
	{
		private ElnoRex.Device Device;
		
		private MeasurementType measurementType;
		
		public ActualMeasurementAdapter(Device device, CultureInfo culture) : base(device)
		{
			this.Device = device;
			// Replaces the invariant culture that the base constructor sets, so value strings are
			// parsed with the given culture.
			this.Culture = culture;
		}
		
		public ProtocolData Adapt(ActualMeasurementValue[] measurements)
		{
			ProtocolData result = new ProtocolData();
			result.StartTime = this.Device.DateTime;
			// A snapshot has no duration, so the start and end times are equal.
			result.EndTime = result.StartTime;

			result.Channels = new List<ChannelData>();
			result.Measurements = new List<Measurement>();
			Measurement measurement = new Measurement();
			measurement.Time = result.StartTime;
			measurement.MeasuredValues = new Dictionary<ChannelData, Tuple<float, ErrorType>>();
			result.Measurements.Add(measurement);
			
			for(Int32 measurementIndex = 0; measurementIndex < measurements.Length; ++measurementIndex)
			{
				ActualMeasurementValue measurementValue = measurements[measurementIndex];
				// build channel
				ChannelData channelData = new ChannelData();
				#region Constructing the channel
				channelData.Id = this.GetChannelId(measurementType, measurementValue.NameZIV);
				channelData.Name = measurementValue.NameZIV;
				
				try {
					if (measurementValue.UnitZIV == "UNIT_G_M3")
					{
						channelData.Unit = Xml.UnitType.UNIT_NONE;
					}
					else
					{
						channelData.Unit = SafeGetValue<Xml.UnitType>(measurementValue.UnitZIV);
					}
				} catch (Exception) {
					// An unknown unit makes SafeGetValue rethrow; the channel is then kept but
					// marked ignored.
					channelData.Id = ProtocolAdapter.IgnoredChannelId;
					channelData.Unit = Xml.UnitType.UNIT_NONE;
				}
				
				#endregion
				result.Channels.Add(channelData);
				
				// build value
				Tuple<float, Xml.ErrorType> measuredValue = this.ExtractMeasuredValue(measurementValue.ValueAsString);
				Xml.ErrorType errorValue = Xml.ErrorType.ERR_NONE;
				try {
					errorValue = SafeGetValue<Xml.ErrorType>(measurementValue.Error);
				} catch (Exception) {
					channelData.Id = ProtocolAdapter.IgnoredChannelId;
				}
				
				// A device error other than ERR_NONE wins; otherwise the error comes from the
				// value string. For example, ValueAsString "-" with Error "ERR_NONE" gives (NaN,
				// ERR_NOT_VALID).
				result.Measurements[0].MeasuredValues[channelData] = new Tuple<float, ErrorType>(measuredValue.Item1, Xml.ErrorType.ERR_NONE == errorValue ? measuredValue.Item2 : errorValue);
			}
			
			return result;
		}
		
		public MeasurementType MeasurementType
		{
			get { return this.measurementType; }
			set { this.measurementType = value; }
		}
	}
}
