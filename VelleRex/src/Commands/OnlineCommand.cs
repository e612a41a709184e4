using VelleRex.Model;
using VelleRex.Xml;

namespace VelleRex.Commands
{
    /// <summary>
    /// `O &lt;input&gt; &lt;output&gt;`: reads the values the instrument measures now for a SingleStart file and writes
    /// them as SingleResult.
    /// </summary>
    public class OnlineCommand : DriverCommand<SingleStartType, SingleResultType>
    {
        public OnlineCommand()
            : base("O", true)
        {
        }

        protected override SingleResultType Execute(Driver driver, SingleStartType input)
        {
            return driver.ReadOnlineValues(input);
        }
    }
}
