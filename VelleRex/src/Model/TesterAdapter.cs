using VelleRex.Xml;

namespace VelleRex.Model
{
    #region Class

    /// <summary>
    /// Converts ProtocolData to TesterType
    /// </summary>
    public class TesterAdapter : IAdapter<ProtocolData, TesterType>
    {
        /// <summary>
        /// Adapts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public TesterType Adapt(ProtocolData data)
        {
            if (!string.IsNullOrEmpty(data.TesterName))
            {
                TesterType tester = new TesterType();
                tester.TesterNumber = "0";
                tester.Address = new AddressType();
                tester.Address.Name = data.TesterName;
                return tester;
            }
            return null;
        }
    }

    #endregion
}
