/*
 * Parses protocol XML into ProtocolData. Header fields are read with document-wide XPath searches.
 * The children of the root element are then walked: ChannelInfoN elements become channels, and MN
 * elements become measurements whose ChN values are tied back to channels by index. Channel ids
 * are resolved by name against the enum for the protocol's measurement type, and channels that
 * fail keep their place with IgnoredChannelId. The SafeGetValue overloads return a default on bad
 * input, except the enum one, which logs and rethrows so callers can mark the channel ignored.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Globalization;
using ElnoRex;
using VelleRex.Xml;
using Obbera.Base;

namespace VelleRex.Model
{
	/// <summary>
	/// Converts a protocol in ZIV-Format to read-to-use data.
	/// </summary>
	public class ProtocolAdapter : IAdapter<ProtocolInfo, ProtocolData>
	{
		/// <summary>
		/// IsMatch is unanchored, so these match the pattern anywhere in an element name.
		/// </summary>
		private static Regex ChannelPattern = new Regex("ChannelInfo([0-9]+)");
		private static Regex MeasurementPattern = new Regex("M([0-9]+)");
		private static Regex MeasureChannelPattern = new Regex("Ch([0-9]+)");
		/// <summary>
		/// These are the value strings ExtractMeasuredValue treats as errors: this one as
		/// ERR_NOT_VALID, the four below as ERR_OVERFLOW. None of them parses as a number, so their
		/// value becomes NaN.
		/// </summary>
		private static string Error_Invalid = "-";
		private static string Error_UnderRange = "+----+";
		private static string Error_OverRange = "-++++-";
		private static string Error_OutOfRange = "+-+-+-";
		private static string Error_Overflow = "++++++";
		/// <summary>
		/// Keys are lower case because lookups lower the input with Culture. A hit gives 1 or 0 in
		/// ExtractMeasuredValue and true or false in the boolean SafeGetValue.
		/// </summary>
		private static Dictionary<string, bool> stringsEvaluatingToBoolean = new Dictionary<string, bool>(){
			{ "yes", true },
			{ "no", false },
			{ "y", true },
			{ "n", false },
			{ "ja", true },
			{ "nein", false },
			{ "j", true }
		};
		/// <summary>
		/// Marker id for channels whose name, unit or averaging could not be resolved.
		/// </summary>
		public static Int32 IgnoredChannelId = -1;

		private Device device;
		private CultureInfo culture;
		
		public ProtocolAdapter(Device device)
		{
			this.device = device;
			// Invariant by default; the Culture property can replace it for date parsing, number
			// parsing and lower-casing.
			this.culture = CultureInfo.InvariantCulture;
		}
		
		public ProtocolData Adapt(ProtocolInfo protocol)
		{
			XmlDocument document = new XmlDocument();
			// Malformed XML makes LoadXml throw, and nothing here catches it.
			document.LoadXml(protocol.ProtocolXml);

			App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.Protocol.ExtractProtocolHeader"));
			XPathNavigator navigator = document.CreateNavigator();
			// ExtractHeader uses // searches, so it works from any navigator position.
			ProtocolData protocolData = this.ExtractHeader(navigator);
			// Type is copied from the protocol record; the channel id lookup below uses the same
			// number.
			protocolData.Type = protocol.Protocol.Type;

			navigator.MoveToRoot();
			navigator.MoveToFirstChild();
			// Skips non-element nodes before the root element, such as comments or processing
			// instructions.
			while (navigator.NodeType != XPathNodeType.Element) {
				navigator.MoveToNext();
			}
			navigator.MoveToFirstChild();

			protocolData.Channels = new List<ChannelData>();
			protocolData.Measurements = new List<Measurement>();

			Dictionary<int, ChannelData> bufferedChannels = new Dictionary<int, ChannelData>();
			// When the root's first child is an element, MoveToNext runs before the first test, so
			// that element is never examined as a channel or measurement.
			while(navigator.MoveToNext(XPathNodeType.Element)) {
				// Handle ChannelInfo-Nodes
				if (ProtocolAdapter.ChannelPattern.IsMatch(navigator.Name)) {
					App.Logger.Info(string.Format(
						CultureInfo.CurrentCulture,
						Localize.GetText(App.GetResourceManager(), "Logger.Protocol.ExtractChannel"),
						navigator.Name
					));
					ChannelData channelData = this.ExtractChannel(navigator);
					if (ProtocolAdapter.IgnoredChannelId != channelData.Id) {
						// Only channels that ExtractChannel has not already marked ignored get a
						// name lookup, and that lookup may still return IgnoredChannelId.
						channelData.Id = this.GetChannelId((MeasurementType)protocol.Protocol.Type, channelData.Name);
					}
					// A later ChannelInfo with the same index replaces the map entry, while both
					// channels stay in Channels.
					bufferedChannels[channelData.Index] = channelData;

					protocolData.Channels.Add(channelData);
				}

				Dictionary<int, Tuple<float, ErrorType>> measuredValues = new Dictionary<int, Tuple<float, ErrorType>>();
				// Handle Measurement-Nodes
				if (ProtocolAdapter.MeasurementPattern.IsMatch(navigator.Name)) {
					Measurement measurement = new Measurement();
					// The // search runs over the whole document and returns the first Time below
					// any element of this name.
					XPathNavigator xnMeasurementTime = navigator.SelectSingleNode("//" + navigator.Name + "//Time");
					measurement.Time = (null != xnMeasurementTime) ?
						this.SafeGetValue(xnMeasurementTime.Value, DateTime.MinValue) :
						DateTime.MinValue;

					// Only direct child elements are scanned, and those not named like ChN are
					// skipped.
					XPathNodeIterator measuredValueIterator = navigator.SelectChildren(XPathNodeType.Element);
					while(measuredValueIterator.MoveNext()) {
						// Handle Ch-Nodes
						if (ProtocolAdapter.MeasureChannelPattern.IsMatch(measuredValueIterator.Current.Name)) {
							App.Logger.Info(string.Format(
								CultureInfo.CurrentCulture,
								Localize.GetText(App.GetResourceManager(), "Logger.Protocol.ExtractMeasuredValue"),
								navigator.Name, measuredValueIterator.Current.Name
							));
							// Strips the Ch prefix; for example, Ch12 gives 12, and a non-numeric
							// rest gives 0.
							Int32 channelIndex = this.SafeGetValue(
								measuredValueIterator.Current.Name.Substring(2),
								0
							);
							measuredValues[channelIndex] = this.ExtractMeasuredValue(
								measuredValueIterator.Current.Value
							);
						}
					}
					// Replace indices with references to created channel objects
					measurement.MeasuredValues = new Dictionary<ChannelData, Tuple<float, ErrorType>>();
					foreach(KeyValuePair<Int32, Tuple<float, ErrorType>> pair in measuredValues) {
						// Values whose channel index has not been seen yet are dropped, so
						// ChannelInfo elements must precede the measurements that use them.
						if (!bufferedChannels.ContainsKey(pair.Key)) continue;
						ChannelData channel = bufferedChannels[pair.Key];
						measurement.MeasuredValues[channel] = pair.Value;
					}

					protocolData.Measurements.Add(measurement);
				}
			}
			
			return protocolData;
		}
		
		public CultureInfo Culture
		{
			get { return this.culture; }
			set { this.culture = value; }
		}
		
		#region Converting helpers
		
		private ProtocolData ExtractHeader(XPathNavigator navigator)
        {
            var result = new ProtocolData();

            // Each header lookup takes the first match anywhere in the document; a missing or
            // unparseable node leaves the default shown.
            var xnStartTime = navigator.SelectSingleNode("//StartTime");
		    result.StartTime = null != xnStartTime ? this.SafeGetValue(xnStartTime.Value, DateTime.MinValue) : DateTime.MinValue;

            var xnEndTime = navigator.SelectSingleNode("//EndTime");
		    result.EndTime = null != xnEndTime ? this.SafeGetValue(xnEndTime.Value, DateTime.MinValue) : DateTime.MinValue;

            var xnChannels = navigator.SelectSingleNode("//Channels");
            result.ChannelCount = null != xnChannels ? this.SafeGetValue(xnChannels.Value, 0) : 0;

            var xnValues = navigator.SelectSingleNode("//Values");
		    result.ValueCount = null != xnValues ? this.SafeGetValue(xnValues.Value, 0) : 0;

            var xnFuel = navigator.SelectSingleNode("//Fuel");
		    result.Fuel = null != xnFuel ? xnFuel.Value : null;

            var xnCO2Max = navigator.SelectSingleNode("//CO2max");
		    result.CO2Max = null != xnCO2Max ? this.SafeGetValue(xnCO2Max.Value, float.NaN) : float.NaN;

            var xnO2Ref = navigator.SelectSingleNode("//O2Ref");
		    result.O2Ref = null != xnO2Ref ? this.SafeGetValue(xnO2Ref.Value, float.NaN) : float.NaN;

            var xnFuelHumidity = navigator.SelectSingleNode("//FuelHumidity");
		    result.FuelHumidity = null != xnFuelHumidity ? this.SafeGetValue(xnFuelHumidity.Value, float.NaN) : float.NaN;

            var xnHCT = navigator.SelectSingleNode("//HCT");
		    result.HCTemperature = null != xnHCT ? this.SafeGetValue(xnHCT.Value, float.NaN) : float.NaN;
            var xnHCTUnit = navigator.SelectSingleNode("//HCTUnit");
            // The temperature is kept only when its unit node reads exactly °C; any other unit, or
            // a missing one, gives NaN.
            if (null == xnHCTUnit || xnHCTUnit.Value != "°C")
            {
                result.HCTemperature = float.NaN;
            }

            var xnSmokeNumber1 = navigator.SelectSingleNode("//SmokeNumber1");
		    result.SmokeNumber1 = null != xnSmokeNumber1 ? this.SafeGetValue(xnSmokeNumber1.Value, float.NaN) : float.NaN;

            var xnSmokeNumber2 = navigator.SelectSingleNode("//SmokeNumber2");
		    result.SmokeNumber2 = null != xnSmokeNumber2 ? this.SafeGetValue(xnSmokeNumber2.Value, float.NaN) : float.NaN;

            var xnSmokeNumber3 = navigator.SelectSingleNode("//SmokeNumber3");
		    result.SmokeNumber3 = null != xnSmokeNumber3 ? this.SafeGetValue(xnSmokeNumber3.Value, float.NaN) : float.NaN;

            var xnSmokeNumberAverage = navigator.SelectSingleNode("//SmokeNumberMean");
		    result.SmokeNumberAverage = null != xnSmokeNumberAverage ? this.SafeGetValue(xnSmokeNumberAverage.Value, float.NaN) : float.NaN;

            var xnOilDerivate = navigator.SelectSingleNode("//OilDerivate");
		    if (null != xnOilDerivate) {
			    // A leading minus means no value, so OilDerivateSpecified stays false.
			    if (false == xnOilDerivate.Value.StartsWith("-")) {
				    result.OilDerivate = this.SafeGetValue(xnOilDerivate.Value, false);
				    result.OilDerivateSpecified = true;
			    }
		    }

            var xnLoadRange = navigator.SelectSingleNode("//LoadRange");
            if (null != xnLoadRange) {
                // Only the exact text Teillast gives part load; any other text gives full load.
                result.LoadRange = "Teillast" == xnLoadRange.Value ? LoadType.LOAD_PART : LoadType.LOAD_FULL;
                result.LoadRangeSpecified = true;
            }

            var xnMassUncertainty = navigator.SelectSingleNode("//MassUncertainty95");
		    result.MassUncertainty = null != xnMassUncertainty ?
			    this.SafeGetValue(xnMassUncertainty.Value, float.NaN) :
			    float.NaN;

            var xnDustCOUncertainty = navigator.SelectSingleNode("//COUncertainty95");
            result.DustCOUncertainty = null != xnDustCOUncertainty ?
                this.SafeGetValue(xnDustCOUncertainty.Value, float.NaN) :
                float.NaN;

            var xnNominalPower = navigator.SelectSingleNode("//NominalPower");
            result.NominalPower = null != xnNominalPower ?
                this.SafeGetValue(xnNominalPower.Value, float.NaN) :
                float.NaN;

            var xnTesterName = navigator.SelectSingleNode("//TesterName");
            // A missing tester name gives an empty string, not null as with Fuel above.
            result.TesterName = null != xnTesterName ? xnTesterName.Value : string.Empty;

            return result;
		}
		
		private ChannelData ExtractChannel(XPathNavigator navigator)
		{
			ChannelData channelData = new ChannelData();

			// Takes the digits after ChannelInfo; for example, ChannelInfo7 gives 7, and a
			// non-numeric rest gives 0.
			Int32 channelIndex = this.SafeGetValue(
				navigator.Name.Substring("ChannelInfo".Length),
				0
			);
			channelData.Index = channelIndex;
			
			XPathNavigator xnChannelName = navigator.SelectSingleNode("//" + navigator.Name + "//Name_ZIV");
			channelData.Name = (null != xnChannelName) ? xnChannelName.Value : string.Empty;
			// A missing Name_ZIV is only logged here. The empty name later fails the enum lookup
			// in GetChannelId, so the channel ends up ignored.
			if (null == xnChannelName)
			{
				App.Logger.Info(string.Format(
					CultureInfo.CurrentCulture,
					Localize.GetText(App.GetResourceManager(), "Logger.Protocol.IgnoreExtraChannel"),
					channelIndex
				));
			}

			XPathNavigator xnUnit = navigator.SelectSingleNode("//" + navigator.Name + "//Unit_ZIV");
			try {
			    if (null == xnUnit)
			    {
                    channelData.Unit = Xml.UnitType.UNIT_NONE;
				    channelData.Id = ProtocolAdapter.IgnoredChannelId;
			    }
			    else if (xnUnit.Value == "UNIT_G_M3")
			    {
                    // UNIT_G_M3 is not parsed as an enum name but stored as UNIT_NONE, and the
                    // channel stays valid.
                    channelData.Unit = Xml.UnitType.UNIT_NONE;
			    }
			    else
			    {
                    channelData.Unit = SafeGetValue<Xml.UnitType>(xnUnit.Value);
			    }
			} catch (Exception) {
				// SafeGetValue rethrows on an unknown unit name; the channel is kept with no unit
				// and marked ignored.
				channelData.Id = ProtocolAdapter.IgnoredChannelId;
                channelData.Unit = Xml.UnitType.UNIT_NONE;
			}

			XPathNavigator xnChannelPrecision = navigator.SelectSingleNode("//" + navigator.Name + "//Precision");
			// A missing or unparseable precision gives 0.
			channelData.Precision = (null != xnChannelPrecision) ?
				this.SafeGetValue(xnChannelPrecision.Value, 0.0f) :
				0.0f;

			XPathNavigator xnChannelAverage = navigator.SelectSingleNode("//" + navigator.Name + "//Average");
			try {
                channelData.Average = (null != xnChannelAverage) ? this.SafeGetValue<Xml.AvgType>(xnChannelAverage.Value) : AvgType.AVG_NONE;
			} catch (Exception) {
				channelData.Id = ProtocolAdapter.IgnoredChannelId;
                channelData.Average = AvgType.AVG_NONE;
			}
			
			return channelData;
		}
		
		protected Tuple<float, ErrorType> ExtractMeasuredValue(string stringValue)
		{
            ErrorType errorValue = ErrorType.ERR_NONE;
			// The two checks are independent ifs, but the sentinel strings differ, so at most one
			// applies.
			if (ProtocolAdapter.Error_Invalid == stringValue) {
				errorValue = Xml.ErrorType.ERR_NOT_VALID;
			} if (ProtocolAdapter.Error_UnderRange == stringValue ||
				ProtocolAdapter.Error_OverRange == stringValue ||
				ProtocolAdapter.Error_OutOfRange == stringValue ||
				ProtocolAdapter.Error_Overflow == stringValue) {
				errorValue = Xml.ErrorType.ERR_OVERFLOW;
			}
			
			// Boolean words are checked before number parsing; for example, Ja gives (1,
			// ERR_NONE).
			string key = stringValue.ToLower(this.Culture);
			if (stringsEvaluatingToBoolean.ContainsKey(key)) {
				return new Tuple<float, Xml.ErrorType>((float)(stringsEvaluatingToBoolean[key] ? 1 : 0), errorValue);
			}

			// Error strings and other non-numbers give NaN. For example, - gives (NaN,
			// ERR_NOT_VALID), and 12.5 under the invariant culture gives (12.5, ERR_NONE).
			float result = this.SafeGetValue(stringValue, float.NaN);
			return new Tuple<float, Xml.ErrorType>(result, errorValue);
		}
		
		protected Int32 GetChannelId(MeasurementType measurementType, string channelId)
		{
			Int32 result;
			try {
				// Each group of measurement types has its own enum, and the id is the member's
				// numeric value. Enum.Parse is case-sensitive and also accepts a numeric string,
				// even one matching no member.
				switch(measurementType) {
					case MeasurementType.SmokeNumbers:
					case MeasurementType.Draught:
					case MeasurementType.RingGap:
						result = (Int32)Enum.Parse(typeof(ItemsChoiceType), channelId);
						break;
					case MeasurementType.FlueGas:
					case MeasurementType.BImSchV:
						result = (Int32)Enum.Parse(typeof(ItemsChoiceType), channelId);
						break;
					case MeasurementType.SolidFuel:
					case MeasurementType.SolidFuelMs:
					case MeasurementType.DustParticles:
					case MeasurementType.DustParticlesTest:
                    case MeasurementType.DustParticlesAcceptance:
						result = (Int32)Enum.Parse(typeof(ItemsChoiceType1), channelId);
						break;
					case MeasurementType.FourPaMeasurement:
						result = (Int32)Enum.Parse(typeof(ItemsChoiceType2), channelId);
						break;
					case MeasurementType.HeatingCheckExhaustLoss:
					case MeasurementType.HeatingCheckSurfaceLoss:
					case MeasurementType.HeatingCheckVentilationLoss:
					case MeasurementType.HeatingCheckVentilationLossAirRatio:
						result = (Int32)Enum.Parse(typeof(ItemsChoiceType3), channelId);
						break;
					case MeasurementType.ItalianMedian:
					default:
						result = (Int32)Enum.Parse(typeof(ItemsChoiceType), channelId);
						break;
				}
			} catch (ArgumentException) {
				App.Logger.Info(string.Format(
					CultureInfo.CurrentCulture,
					Localize.GetText(App.GetResourceManager(), "Logger.Protocol.IgnoreInvalidChannel"),
					channelId
				));
				// Empty, null or unknown names raise ArgumentException or its null-argument
				// subclass, and the channel ends up here as ignored.
				result = ProtocolAdapter.IgnoredChannelId;
			}
			return result;
		}
		
		protected DateTime SafeGetValue(string stringValue, DateTime defaultValue)
		{
			if (String.IsNullOrEmpty(stringValue))
			{
				return defaultValue;
			}
			
			DateTime dateTimeValue;
		    // Parses with Culture and no styles; failure returns the default rather than throwing.
		    if (DateTime.TryParse(stringValue, Culture, DateTimeStyles.None, out dateTimeValue))
			{
				return dateTimeValue;
			}
			
			return defaultValue;
		}
		
		protected float SafeGetValue(string stringValue, float defaultValue)
		{
			if (String.IsNullOrEmpty(stringValue))
			{
				return defaultValue;
			}
			
			float floatValue;
			// NumberStyles.Any allows group separators, so under the invariant culture 1,5 parses
			// as 15, not 1.5.
			if (Single.TryParse(stringValue, NumberStyles.Any, Culture, out floatValue))
			{
				return floatValue;
			}
			
			return defaultValue;
		}

		protected Int32 SafeGetValue(string stringValue, Int32 defaultValue)
		{
			if (String.IsNullOrEmpty(stringValue))
			{
				return defaultValue;
			}
			
			Int32 numberValue;
			// This overload ignores Culture, because Int32.TryParse without a provider uses the
			// current culture.
			if (Int32.TryParse(stringValue, out numberValue))
			{
				return numberValue;
			}
			
			return defaultValue;
		}

		protected Boolean SafeGetValue(string stringValue, Boolean defaultValue)
		{
			if (String.IsNullOrEmpty(stringValue))
			{
				return defaultValue;
			}

			Boolean boolValue;
			// The order of checks matters. True or false in any case comes first, then integers,
			// where any non-zero value such as 2 is true, then the yes and no words; anything else
			// gives the default.
			if (Boolean.TryParse(stringValue, out boolValue))
			{
				return boolValue;
			}

			Int32 intValue;
			if (Int32.TryParse(stringValue, out intValue))
			{
				return (0 == intValue ? false : true);
			}

			string key = stringValue.ToLower(this.Culture);
			if (stringsEvaluatingToBoolean.ContainsKey(key)) {
				return stringsEvaluatingToBoolean[key];
			}
			
			return defaultValue;
		}
		
		protected TEnum SafeGetValue<TEnum>(string stringValue)
		{
			try
			{
				// Parsing is case-sensitive; on failure the value is logged and the exception
				// rethrown for the caller to handle.
				return (TEnum)Enum.Parse(typeof(TEnum), stringValue, false);
			}
			catch
			{
				App.Logger.Info(string.Format(
					CultureInfo.CurrentCulture,
					Localize.GetText(App.GetResourceManager(), "Logger.Protocol.InvalidEnumeratedValue"),
					stringValue, typeof(TEnum).Name
				));
				throw;
			}
		}
		
		#endregion
	}
}
