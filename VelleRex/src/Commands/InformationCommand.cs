/*
 * Runs `I <output>`: asks the driver for the instrument's information and writes it to the output
 * file.
 */
using VelleRex.Model;
using VelleRex.Xml;

namespace VelleRex.Commands
{
    /// <summary>
    /// `I &lt;output&gt;`: writes the instrument's information (InstrumentInfo).
    /// </summary>
    public class InformationCommand : DriverCommand<object, InstrumentInfoType>
    {
        /// <summary>
        /// False makes the usage name only the output file, so the dispatcher accepts exactly one
        /// argument and input stays null.
        /// </summary>
        public InformationCommand()
            : base("I", false)
        {
        }

        protected override InstrumentInfoType Execute(Driver driver, object input)
        {
            return driver.GetInstrumentInformation();
        }
    }
}
