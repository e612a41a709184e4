using System.Collections.Generic;
using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Turns a customer of the PC software, with its fireplaces, into the locations an instrument stores.
    /// </summary>
    public interface ICustomerToLocationAdapter : IAdapter<CustomerType, List<LocationInfo>>
    {
    }
}
