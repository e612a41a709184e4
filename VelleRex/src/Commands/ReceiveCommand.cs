using VelleRex.Model;
using VelleRex.Xml;

namespace VelleRex.Commands
{
    /// <summary>
    /// `R &lt;input&gt; &lt;output&gt;`: reads the measurements stored on the instrument for a TransmissionInfo file and
    /// writes them as InstrumentToPc.
    /// </summary>
    public class ReceiveCommand : DriverCommand<TransmissionInfoType, InstrumentToPcType>
    {
        public ReceiveCommand()
            : base("R", true)
        {
        }

        protected override InstrumentToPcType Execute(Driver driver, TransmissionInfoType input)
        {
            return driver.ReceiveMeasurementsFromInstrument(input);
        }
    }
}
