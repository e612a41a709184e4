using VelleRex.Model;
using VelleRex.Xml;

namespace VelleRex.Commands
{
    /// <summary>
    /// `S &lt;input&gt; &lt;output&gt;`: sends the customers and fireplaces of a PcToInstrument file to the instrument as
    /// locations and writes the TransmissionResult.
    /// </summary>
    public class SendCommand : DriverCommand<PcToInstrumentType, TransmissionResultType>
    {
        public SendCommand()
            : base("S", true)
        {
        }

        protected override TransmissionResultType Execute(Driver driver, PcToInstrumentType input)
        {
            return driver.SendLocationsToInstrument(input);
        }
    }
}
