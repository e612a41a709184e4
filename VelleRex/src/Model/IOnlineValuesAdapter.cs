using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Turns the values an instrument measures right now into a fireplace with one measurement.
    /// </summary>
    public interface IOnlineValuesAdapter : IAdapter<object, FireplaceType>
    {
    }
}
