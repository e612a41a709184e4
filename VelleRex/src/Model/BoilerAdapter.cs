using System.Globalization;
using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Converts ProtocolData to BoilerType
    /// </summary>
    public class BoilerAdapter : IAdapter<ProtocolData, BoilerType>
    {
        /// <summary>
        /// Adapts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public BoilerType Adapt(ProtocolData data)
        {
            if (!float.IsNaN(data.NominalPower))
                return new BoilerType() { BoilerPower = data.NominalPower.ToString("F0", CultureInfo.InvariantCulture) };
            return null;
        }
    }
}
