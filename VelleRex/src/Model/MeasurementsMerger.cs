using System;
using System.Collections.Generic;
using System.Linq;
using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Merges all measurement values delivered by the instrument.
    /// This is necessary since the Obbera is only able to deliver
    /// up to 4 values per measurement type at a given point in time.
    /// The instruments sends the O2, T1 and T2 value with one so all
    /// measurements have to be merged together in the driver in order
    /// to meet the CYMEMEX requirements.
    /// </summary>
    /// <typeparam name="T">type of measurements</typeparam>
    public class MeasurementsMerger<T, TChoice>
        : IMeasurementsMerger<T, TChoice>
        where T : IMeasurementType<TChoice>, new()
    {
        /// <summary>
        /// Merges a list of measurements into one single measurement.
        /// <br></br>
        /// Precondition:
        /// The measurements must be of the same type. For example, only
        /// the value contained in the items element are merged together.
        /// </summary>
        /// <param name="measurements">measurements to be merged</param>
        /// <returns>single measurement containing all values</returns>
        public T Adapt(List<T> measurements)
        {
            if (measurements == null || measurements.Count == 0) {
                return default(T);
            }

            if (1 == measurements.Count) {
                return measurements[0];
            }

            // sort by time
            measurements.Sort(Compare);

            // merge all measurements into a single
            // measurement type object.
            T measurement = new T();

            // unique values in the list below
            List<ChoiceUnit<TChoice>> resultTypes
                = new List<ChoiceUnit<TChoice>>();

            // list of values corresponding to the result types
            List<object> resultValues = new List<object>();

            foreach (T m in measurements)
            {
                TChoice[] items = m.ItemsElementName;
                object[] values = m.Items;

                for (int i = 0; i < items.Length; i++)
                {
                    UnitType unit = UnitType.UNIT_NONE;
                    MeasValueType measValue = values[i] as MeasValueType;
                    if (null != measValue)
                    {
                        unit = measValue.Unit;
                    }

                    ChoiceUnit<TChoice> cu
                        = new ChoiceUnit<TChoice>(items[i], unit);

                    int index = resultTypes.FindIndex(
                        choice => choice.ChoiceType.Equals(cu.ChoiceType)
                        && choice.UnitType.Equals(cu.UnitType)
                        );

                    if (-1 == index)
                    {
                        // not found, new type to be added
                        resultTypes.Add(cu);

                        // new value to be added
                        resultValues.Add(values[i]);
                    }
                    else
                    {
                        // update values
                        resultTypes[index] = cu;
                        resultValues[index] = values[i];
                    }
                }
            }

            List<TChoice> choices = new List<TChoice>();
            foreach (ChoiceUnit<TChoice> choice in resultTypes)
            {
                choices.Add(choice.ChoiceType);
            }

            measurement.ItemsElementName = choices.ToArray();

            measurement.Items = resultValues.ToArray();

            return measurement;
        }

        /// <summary>
        /// Predicate for sorting the individual measurements by
        /// their recording time.
        /// </summary>
        /// <param name="x">first measurement</param>
        /// <param name="y">second measurement</param>
        /// <returns>result oft the comparison</returns>
        private int Compare(T x, T y)
        {
            object[] e1 = x.Items;
            object[] e2 = y.Items;

            int result;

            // Compare the date first
            DateTime date1 = (DateTime) e1[0];
            result = date1.CompareTo((DateTime) e2[0]);
            if (0 != result)
            {
                return result;
            }
            
            // Fall back to sorting by custom time
            DateTime time1 = (DateTime) (CustomFormatTime) e1[1];
            return time1.CompareTo((DateTime) (CustomFormatTime) e2[1]);
        }
        
    }
}
