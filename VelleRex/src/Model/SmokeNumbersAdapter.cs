/*
 * Builds an oil/gas record holding the boiler temperature, up to three smoke numbers, their
 * average and the oil derivative, taking each only when it is present. A float counts as present
 * when it is not NaN; the derivative counts as present when its Specified flag is set. Types and
 * objects grow as parallel lists, one enum per item, so each item keeps its own element name.
 * Items appear in a fixed order after date and time: boiler temperature, soot 1 to 3, average,
 * then oil derivative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElnoRex;
using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Converts ProtocolData to OilGasMeasType
    /// </summary>
    public class SmokeNumbersAdapter : IAdapter<ProtocolData, OilGasMeasType>
    {
        /// <summary>
        /// Adapts the specified protocolData.
        /// </summary>
        /// <param name="protocolData">The protocolData.</param>
        /// <returns></returns>
        public OilGasMeasType Adapt(ProtocolData protocolData)
        {
            // check the smoke dafa 
            bool smokeNotEmpty = !float.IsNaN(protocolData.HCTemperature)
                              || !float.IsNaN(protocolData.SmokeNumber1)
                              || !float.IsNaN(protocolData.SmokeNumber2)
                              || !float.IsNaN(protocolData.SmokeNumber3)
                              || !float.IsNaN(protocolData.SmokeNumberAverage)
                              || protocolData.OilDerivateSpecified;
            // When there is nothing to report, null is returned instead of a record holding only a
            // date and time.
            if (!smokeNotEmpty)
                return null;
            OilGasMeasType oilGasMeas = new OilGasMeasType();

            // date, time and smoke numbers have to be treated in different way
            List<ItemsChoiceType> types = new List<ItemsChoiceType>();
            List<object> objects = new List<object>();

            // date and time
            types.Add(ItemsChoiceType.Date);
            objects.Add(protocolData.EndTime.Date);
            types.Add(ItemsChoiceType.Time);
            // Keeps only the time of day, placed on DateTime's minimum date.
            objects.Add(new CustomFormatTime(new DateTime(protocolData.EndTime.TimeOfDay.Ticks)));

            // HCTemperature
            if (!float.IsNaN(protocolData.HCTemperature))
            {
                types.Add(ItemsChoiceType.T_Boiler);
                // These values come with no error source of their own, so each is marked ERR_NONE.
                objects.Add(MeasuredValueAdapter.CreateMeasureValue(protocolData.HCTemperature, UnitType.UNIT_DEG_C, ErrorType.ERR_NONE));
            }
            // smoke values
            if (!float.IsNaN(protocolData.SmokeNumber1))
            {
                types.Add(ItemsChoiceType.Soot_1);
                // Smoke numbers carry no unit.
                objects.Add(MeasuredValueAdapter.CreateMeasureValue(protocolData.SmokeNumber1, UnitType.UNIT_NONE, ErrorType.ERR_NONE));
            }
            if (!float.IsNaN(protocolData.SmokeNumber2))
            {
                types.Add(ItemsChoiceType.Soot_2);
                objects.Add(MeasuredValueAdapter.CreateMeasureValue(protocolData.SmokeNumber2, UnitType.UNIT_NONE, ErrorType.ERR_NONE));
            }
            if (!float.IsNaN(protocolData.SmokeNumber3))
            {
                types.Add(ItemsChoiceType.Soot_3);
                objects.Add(MeasuredValueAdapter.CreateMeasureValue(protocolData.SmokeNumber3, UnitType.UNIT_NONE, ErrorType.ERR_NONE));
            }
            if (!float.IsNaN(protocolData.SmokeNumberAverage))
            {
                types.Add(ItemsChoiceType.SootAvg);
                objects.Add(MeasuredValueAdapter.CreateMeasureValue(protocolData.SmokeNumberAverage, UnitType.UNIT_NONE, ErrorType.ERR_NONE));
            }
            if (protocolData.OilDerivateSpecified)
            {
                types.Add(ItemsChoiceType.OilDeriv);
                // The raw OilDerivate value is stored directly rather than wrapped in a
                // measured-value object.
                objects.Add(protocolData.OilDerivate);
            }

            // store enum and value in oilGasMeas
            oilGasMeas.ItemsElementName = types.ToArray();
            oilGasMeas.Items = objects.ToArray();

            return oilGasMeas;
        }
    }
}
