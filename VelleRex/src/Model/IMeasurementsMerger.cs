using System.Collections.Generic;
using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Merges several measurements of one kind into a single measurement.
    /// </summary>
    /// <typeparam name="T">type of measurements</typeparam>
    /// <typeparam name="TChoice">choice enumeration naming the measured values</typeparam>
    public interface IMeasurementsMerger<T, TChoice> : IAdapter<List<T>, T>
        where T : IMeasurementType<TChoice>, new()
    {
    }
}
