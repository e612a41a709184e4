using System.Collections.Generic;
using System.Linq;
using VelleRex.Xml;
using ElnoRex;

namespace VelleRex.Model
{
    /// <summary>
    /// Converts ProtocolData to HeatingCheckType
    /// </summary>
    public class HeatingCheckAdapter : IAdapter<ProtocolData, HeatingCheckType>
    {
        /// <summary>
        /// Adapts the specified protocolData.
        /// </summary>
        /// <param name="protocolData">The protocolData.</param>
        /// <returns></returns>
        public HeatingCheckType Adapt(ProtocolData protocolData)
        {
            HeatingCheckType heatingCheck = new HeatingCheckType();

            // date, time and measured values have to be treated in different way
            List<ItemsChoiceType3> types = new List<ItemsChoiceType3>();
            List<object> objects = new List<object>();

            // date and time
            types.Add(ItemsChoiceType3.Date);
            objects.Add(protocolData.EndTime.Date);
            types.Add(ItemsChoiceType3.Time);
            objects.Add(new CustomFormatTime(new System.DateTime(protocolData.EndTime.TimeOfDay.Ticks)));

            // measured values
            MeasuredValueAdapter adapter = new MeasuredValueAdapter();
            foreach (var value in protocolData.Measurements[0].MeasuredValues)
            {
                ChannelData channel = value.Key;

                if (ProtocolAdapter.IgnoredChannelId == value.Key.Id)
                    continue;

                types.Add((ItemsChoiceType3)channel.Id);
                objects.Add(adapter.Adapt(value));
            }

            // store enum and value in heatingCheck
            heatingCheck.ItemsElementName = types.ToArray();
            heatingCheck.Items = objects.ToArray();

            return heatingCheck;
        }
    }
}
