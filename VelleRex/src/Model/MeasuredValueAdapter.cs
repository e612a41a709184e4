/*
 * Builds the MeasValueType objects used by the measurement adapters, either from a channel and its
 * reading or from a bare value with a given unit and error.
 */
using System;
using System.Collections.Generic;
using VelleRex.Xml;

namespace VelleRex.Model
{
    #region Class
    /// <summary>
    /// Measured value adapter
    /// </summary>
    public class MeasuredValueAdapter : IAdapter<KeyValuePair<ChannelData, Tuple<float, ErrorType>>, MeasValueType>
    {
        /// <summary>
        /// Adapts the specified entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns></returns>
        public MeasValueType Adapt(KeyValuePair<ChannelData, Tuple<float, ErrorType>> entry)
        {
            MeasValueType value = new MeasValueType();
            ChannelData channel = entry.Key;

            value.Unit = channel.Unit;
            value.Average = channel.Average;
            value.AverageSpecified = true;

            value.Error = entry.Value.Item2;
            value.ErrorSpecified = true;

            // A reading with any error is stored as 0, so only the error flag carries the outcome.
            value.Value = (value.Error == ErrorType.ERR_NONE) ? entry.Value.Item1 : 0.0f;

            return value;
        }

        /// <summary>
        /// Serves single values that have no channel. They are marked as not averaged, and any
        /// error other than none likewise forces the value to 0.
        /// </summary>
        public static MeasValueType CreateMeasureValue(float value, UnitType unit, ErrorType error)
        {
            MeasValueType measValue = new MeasValueType();
            measValue.Unit = unit;
            measValue.Average = AvgType.AVG_NONE;
            measValue.AverageSpecified = true;
            measValue.Error = error;
            measValue.ErrorSpecified = true;
            measValue.Value = (measValue.Error == ErrorType.ERR_NONE) ? value : 0.0f;
            return measValue;
        }
    }
    #endregion
}
