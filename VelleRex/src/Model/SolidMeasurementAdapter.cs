/*
 * Builds a solid-fuel record from the first measurement only, with one item per channel except the
 * ignored one, plus the load range and fuel moisture when they are given. Types and objects are
 * parallel lists that become ItemsElementName and Items.
 */
using System.Collections.Generic;
using System.Linq;
using VelleRex.Xml;
using ElnoRex;
using System;

namespace VelleRex.Model
{
    /// <summary>
    /// Converts ProtocolData to SolidMeasType
    /// </summary>
    public class SolidMeasurementAdapter : IAdapter<ProtocolData, SolidMeasType>
    {
        public SolidMeasType Adapt(ProtocolData protocolData)
        {
            SolidMeasType soliMeas = new SolidMeasType();

            // date, time and measured values have to be treated in different way
            List<ItemsChoiceType1> types = new List<ItemsChoiceType1>();
            List<object> objects = new List<object>();

            // date and time
            types.Add(ItemsChoiceType1.Date);
            objects.Add(protocolData.EndTime.Date);
            types.Add(ItemsChoiceType1.Time);
            objects.Add(new CustomFormatTime(new DateTime(protocolData.EndTime.TimeOfDay.Ticks)));

            // measured values
            MeasuredValueAdapter adapter = new MeasuredValueAdapter();
            // Only Measurements[0] is read, so at least one measurement is required and any later
            // readings are not used.
            foreach (var value in protocolData.Measurements[0].MeasuredValues)
            {
                ChannelData channel = value.Key;

                if (ProtocolAdapter.IgnoredChannelId == value.Key.Id)
                    continue;

                types.Add((ItemsChoiceType1)channel.Id);
                objects.Add(adapter.Adapt(value));
            }

            // load range
            if (protocolData.LoadRangeSpecified)
            {
                types.Add(ItemsChoiceType1.Load);
                // Added only when LoadRangeSpecified is set.
                objects.Add(protocolData.LoadRange);
            }

            // humidity of input fuel
            if (!float.IsNaN(protocolData.FuelHumidity))
            {
                types.Add(ItemsChoiceType1.Moisture);
                // Moisture is stored here as a plain float, whereas the dust adapter wraps it in a
                // MeasValueType.
                objects.Add(protocolData.FuelHumidity);
            }

            // store enum and value in soliMeas
            soliMeas.ItemsElementName = types.ToArray();
            soliMeas.Items = objects.ToArray();

            return soliMeas;
        }
    }
}
