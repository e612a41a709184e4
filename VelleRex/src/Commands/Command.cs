/*
 * One command of VelleRex's command line: `VelleRex <symbol> <argument>...`. The dispatcher picks it by its symbol
 * and hands it exactly the number of arguments its usage names.
 */
using System.Linq;

namespace VelleRex.Commands
{
    /// <summary>
    /// A command that the dispatcher finds in this assembly and runs.
    /// </summary>
    public abstract class Command
    {
        /// <param name="symbol">the command's name on the command line</param>
        /// <param name="argumentNames">the names of the arguments that follow it, in their order</param>
        protected Command(string symbol, params string[] argumentNames)
        {
            this.Symbol = symbol;
            this.ArgumentNames = argumentNames;
        }

        /// <summary>The command's name on the command line.</summary>
        public string Symbol { get; private set; }

        /// <summary>The names of the arguments that follow the symbol.</summary>
        public string[] ArgumentNames { get; private set; }

        /// <summary>The command line this command expects, e.g. "S &lt;input&gt; &lt;output&gt;".</summary>
        public string Usage
        {
            get
            {
                return string.Join(" ", new[] { this.Symbol }.Concat(this.ArgumentNames.Select(n => "<" + n + ">")));
            }
        }

        /// <summary>
        /// Runs the command.
        /// </summary>
        /// <param name="arguments">the arguments after the symbol: one for each of <see cref="ArgumentNames"/></param>
        public abstract void Run(string[] arguments);
    }
}
