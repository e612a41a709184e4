using ElnoRex;
using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Turns a location stored on an instrument back into a customer with one fireplace.
    /// </summary>
    public interface ILocationToCustomerAdapter : IAdapter<LocationDescr, CustomerType>
    {
    }
}
