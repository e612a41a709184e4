using VelleRex.Xml;

namespace VelleRex.Model
{
    /// <summary>
    /// Turns a measurement protocol read from an instrument into a customer holding its measurements.
    /// </summary>
    public interface IMeasurementsAdapter : IAdapter<ProtocolInfo, CustomerType>
    {
    }
}
