/*
 * Builds a solid-fuel measurement record from a dust measurement series, reducing the many
 * readings of each channel to one value. Items and ItemsElementName are built as parallel lists,
 * so every Add to types is paired with an Add to objects in the same order, and both arrays are
 * assigned only at the end. Channel 6 takes its last reading and the other channels take the mean
 * of their error-free readings. Channels 6 and 0 also get an uncertainty and an evaluation value
 * when a percentage is given. Each value passes through MeasuredValueAdapter before the 900
 * averaging tag and the unit change are applied.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElnoRex;
using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Converts ProtocolData to SolidMeasType
    /// </summary>
    public class DustParticleMeasurementAdapter : IAdapter<ProtocolData, SolidMeasType>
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
            // Keeps only the time of day, placed on DateTime's minimum date.
            objects.Add(new CustomFormatTime(new DateTime(protocolData.EndTime.TimeOfDay.Ticks)));

            // measurement duration, only with at least two measurements
            if (protocolData.ValueCount >= 2)
            {
                // Duration runs from the first reading to the last plus one more interval, so the
                // last reading's own period is counted: readings at 0 s, 10 s and 20 s give 20 +
                // 10 = 30 s.
                TimeSpan duration = protocolData.Measurements[protocolData.ValueCount - 1].Time.Subtract(protocolData.Measurements[0].Time);
                TimeSpan lastPeriod = protocolData.Measurements[protocolData.ValueCount - 1].Time.Subtract(protocolData.Measurements[protocolData.ValueCount - 2].Time);
                duration = duration.Add(lastPeriod);
                types.Add(ItemsChoiceType1.Duration);
                // The cast drops fractional seconds.
                objects.Add(((int)duration.TotalSeconds).ToString(CultureInfo.InvariantCulture));
            }
            Dictionary<ChannelData, Tuple<float, ErrorType>> values = new Dictionary<ChannelData, Tuple<float, ErrorType>>();
            foreach (var channel in protocolData.Channels)
            {
                if (ProtocolAdapter.IgnoredChannelId == channel.Id)
                    continue;

                if (6 == channel.Id) // special case for total mass
                {
                    // For total mass, the last reading is used unchanged, including its error
                    // flag, instead of an average.
                    values[channel] = protocolData.Measurements[protocolData.ValueCount - 1].MeasuredValues[channel];
                }
                else
                {
                    bool noError = false;
                    int validCount = 0;
                    float sum = 0.0f;
                    foreach (var measurement in protocolData.Measurements)
                    {
                        if (ErrorType.ERR_NONE == measurement.MeasuredValues[channel].Item2)
                        {
                            validCount++;
                            sum = sum + measurement.MeasuredValues[channel].Item1;
                            noError = true;
                        }
                    }
                    // Averages only the error-free readings: 2.0, one errored reading and 4.0 give
                    // 3.0. If no reading is error-free, validCount is 0, the result is NaN and the
                    // error becomes ERR_TEMPORARY, so MeasuredValueAdapter writes 0 instead.
                    sum = sum / validCount;
                    values[channel] = new Tuple<float, ErrorType>(sum, noError ? ErrorType.ERR_NONE : ErrorType.ERR_TEMPORARY);
                }
            }

            MeasuredValueAdapter adapter = new MeasuredValueAdapter();
            foreach (var value in values)
            {
                ChannelData channel = value.Key;
                MeasValueType measValue = adapter.Adapt(value);
                // Every channel here is tagged as a 900 average, replacing the channel's own
                // average that the adapter set.
                measValue.Average = AvgType.AVG_900;
                measValue.AverageSpecified = true;

                if (6 == channel.Id && UnitType.UNIT_MG == channel.Unit) // special case for total mass
                {
                    measValue.Unit = UnitType.UNIT_MG_M3;
                    // Converts mg to mg/m3 by multiplying by 1000, so 0.04 becomes 40. This runs
                    // before the uncertainty step, which therefore uses the scaled value.
                    measValue.Value = 1000 * measValue.Value;
                }
                if (6 == channel.Id && ErrorType.ERR_NONE == measValue.Error && !float.IsNaN(protocolData.MassUncertainty))
                {
                    // The uncertainty is the given percentage of the value: 10 % of 40 gives 4.
                    // The evaluation value, 36 here, is set only for positive values.
                    measValue.Uncertainty = Math.Abs(0.01f * protocolData.MassUncertainty * measValue.Value);
                    measValue.UncertaintySpecified = true;
                    if (measValue.Value > 0)
                    {
                        measValue.EvaluationValue = measValue.Value - measValue.Uncertainty;
                        measValue.EvaluationValueSpecified = true;
                    }
                }
                // Channel 0 gets the same treatment with the dust CO percentage, but without a
                // unit conversion.
                if (0 == channel.Id && ErrorType.ERR_NONE == measValue.Error && !float.IsNaN(protocolData.DustCOUncertainty))
                {
                    measValue.Uncertainty = Math.Abs(0.01f * protocolData.DustCOUncertainty * measValue.Value);
                    measValue.UncertaintySpecified = true;
                    if (measValue.Value > 0)
                    {
                        measValue.EvaluationValue = measValue.Value - measValue.Uncertainty;
                        measValue.EvaluationValueSpecified = true;
                    }
                }
                // The channel id is cast straight to the element enum value.
                types.Add((ItemsChoiceType1)channel.Id);
                objects.Add(measValue);
            }

            // load range
            if (protocolData.LoadRangeSpecified)
            {
                types.Add(ItemsChoiceType1.Load);
                objects.Add(protocolData.LoadRange);
            }

            // humidity of input fuel
            if (!float.IsNaN(protocolData.FuelHumidity))
            {
                types.Add(ItemsChoiceType1.Moisture);
                objects.Add(MeasuredValueAdapter.CreateMeasureValue(protocolData.FuelHumidity, UnitType.UNIT_PERCENT, ErrorType.ERR_NONE));
            }

            if (!float.IsNaN(protocolData.HCTemperature))
            {
                types.Add(ItemsChoiceType1.T_Boiler);
                objects.Add(MeasuredValueAdapter.CreateMeasureValue(protocolData.HCTemperature, UnitType.UNIT_DEG_C, ErrorType.ERR_NONE));
            }

            // store enum and value in soliMeas
            soliMeas.ItemsElementName = types.ToArray();
            soliMeas.Items = objects.ToArray();

            return soliMeas;
        }
    }
}
