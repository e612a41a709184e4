using System;
using System.Collections.Generic;
using System.Linq;
using VelleRex.Xml;
using ElnoRex;

namespace VelleRex.Model
{
    /// <summary>
    /// Converts ProtocolData to OilGasMeasType
    /// </summary>
    public class OilGasMeasurementAdapter : IAdapter<ProtocolData, OilGasMeasType>
    {
        /// <summary>
        /// Adapts the specified protocolData.
        /// </summary>
        /// <param name="protocolData">The protocolData.</param>
        /// <returns></returns>
        public OilGasMeasType Adapt(ProtocolData protocolData)
        {
            OilGasMeasType oilGasMeas = new OilGasMeasType();

            // date, time and measured values have to be treated in different way
            List<ItemsChoiceType> types = new List<ItemsChoiceType>();
            List<object> objects = new List<object>();

            // date and time
            types.Add(ItemsChoiceType.Date);
            objects.Add(protocolData.EndTime.Date);
            types.Add(ItemsChoiceType.Time);
            objects.Add(new CustomFormatTime(new DateTime(protocolData.EndTime.TimeOfDay.Ticks)));

            // reference measured values
            int measOffset = objects.Count; // measured objects will be added after this offset

            // measured values
            if (protocolData.Measurements.Count > 0)
            {
                MeasuredValueAdapter adapter = new MeasuredValueAdapter();
                foreach (var value in protocolData.Measurements[0].MeasuredValues)
                {
                    ChannelData channel = value.Key;

                    if (ProtocolAdapter.IgnoredChannelId == value.Key.Id)
                        continue;
                    if ((int)MeasurementType.Draught == protocolData.Type && 33 == channel.Id)
                        continue;
                    types.Add((ItemsChoiceType)channel.Id);
                    objects.Add(adapter.Adapt(value));
                }

                // check if there have been any measured values, return null if not
                if (measOffset == objects.Count) return null;
                oilGasMeas.ItemsElementName = types.ToArray();
                oilGasMeas.Items = objects.ToArray();
            }
            else
            {
                return null;
            }
            return oilGasMeas;
        }

    }
}
