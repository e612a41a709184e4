/*
 * Builds a 4 Pa measurement record holding the date, the time, the total duration and the full
 * series of readings from the channel named P_Delta4Pa. Series with fewer than 2 or more than 1800
 * readings are refused with an exception before anything is built. That check also guarantees the
 * two readings that the duration step indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelleRex.Xml;
using ElnoRex;

namespace VelleRex.Model
{
    /// <summary>
    /// Converts ProtocolData to FourPaMeasType
    /// </summary>
    public class FourPaMeasurementAdapter : IAdapter<ProtocolData, FourPaMeasType>
    {
        static string Channel4PaValue = "P_Delta4Pa";
        static int Max4PaMeasurements = 1800;
        public FourPaMeasType Adapt(ProtocolData protocolData)
        {
            // Check that protocolData contains at least 2 and at most 1800 measured values
            int valueCount = protocolData.Measurements.Count;
            // With fewer than two readings there would be no last interval to add. The count is
            // reported in the localized message.
            if (valueCount > Max4PaMeasurements || valueCount < 2)
                throw new Exception(string.Format(System.Globalization.CultureInfo.CurrentCulture, Obbera.Base.Localize.GetText(
                   App.GetResourceManager(), "Instrument.R.Exceeding4PaValues"), valueCount));

            FourPaMeasType fourPaMeas = new FourPaMeasType();

            // date, time and measured values have to be treated in different way
            List<ItemsChoiceType2> types = new List<ItemsChoiceType2>();
            List<object> objects = new List<object>();

            // date and time of protocolData end
            types.Add(ItemsChoiceType2.Date);
            objects.Add(protocolData.EndTime.Date);
            types.Add(ItemsChoiceType2.Time);
            objects.Add(new CustomFormatTime(new DateTime(protocolData.EndTime.TimeOfDay.Ticks)));


            // Meas_duration ... span of all measurements plus the last period
            TimeSpan duration = protocolData.Measurements[valueCount - 1].Time.Subtract(protocolData.Measurements[0].Time);
            TimeSpan lastPeriod = protocolData.Measurements[valueCount - 1].Time.Subtract(protocolData.Measurements[valueCount - 2].Time);
            duration = duration.Add(lastPeriod);
            types.Add(ItemsChoiceType2.Duration);
            objects.Add(((int)duration.TotalSeconds).ToString(System.Globalization.CultureInfo.InvariantCulture));

            List<float> values = new List<float>();
            foreach (var measurement in protocolData.Measurements)
            {
                foreach (var entry in measurement.MeasuredValues)
                {
                    // Readings are matched by channel name, not id, and collected in measurement
                    // order. A measurement without that channel adds nothing, so the list can be
                    // shorter than the reading count. Error flags are not checked, so every
                    // matched value is included as is.
                    if (Channel4PaValue == entry.Key.Name)
                    {
                        values.Add(entry.Value.Item1);
                    }
                }
            }
            types.Add(ItemsChoiceType2.Values);
            objects.Add(new CustomFormatFloatList(values));

            fourPaMeas.ItemsElementName = types.ToArray();
            fourPaMeas.Items = objects.ToArray();

            return fourPaMeas;
        }
    }
}
