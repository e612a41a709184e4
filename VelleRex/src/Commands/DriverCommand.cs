/*
 * A command that hands one XML file to one Driver method and writes the method's answer to another:
 * `<symbol> <input> <output>`, or `<symbol> <output>` where the method takes no input. Progress runs from 0
 * (driver) over the Driver's own steps (10 to 80) to writing the output (90) and disconnecting (95); App reports
 * 100 when the command has ended.
 */
using System.IO;
using Obbera.Base;
using VelleRex.Model;
using VelleRex.Utils;

namespace VelleRex.Commands
{
    /// <typeparam name="TInput">the Xml type read from the input file</typeparam>
    /// <typeparam name="TOutput">the Xml type written to the output file</typeparam>
    public abstract class DriverCommand<TInput, TOutput> : Command
        where TInput : class
    {
        /// <param name="symbol">the command's name on the command line</param>
        /// <param name="readsInput">whether an input file precedes the output file</param>
        protected DriverCommand(string symbol, bool readsInput)
            : base(symbol, readsInput
                ? new[] { Text("Commands.File.Input"), Text("Commands.File.Output") }
                : new[] { Text("Commands.File.Output") })
        {
        }

        public override void Run(string[] arguments)
        {
            App.UpdateProgress(0, Text("Progress.InitializingDriver"));
            string outputFile = CommandFiles.CheckOutput(arguments[arguments.Length - 1]);
            TInput input = null;
            if (arguments.Length > 1)
            {
                string inputFile = CommandFiles.CheckInput(arguments[0]);
                App.UpdateProgress(3, Text("Progress.ReadingInput"));
                input = XmlSerializeHelper.Deserialize<TInput>(inputFile);
            }

            App.UpdateProgress(6, Text("Progress.ReadingConfiguration"));
            using (var driver = new Driver(new Configuration()))
            {
                TOutput result = this.Execute(driver, input);

                App.UpdateProgress(90, Text("Progress.WritingOutput"));
                try
                {
                    XmlSerializeHelper.Serialize(result, outputFile);
                }
                catch (IOException e)
                {
                    throw new CommandException(CommandDispatcher.Format("Commands.File.IOError", outputFile), e);
                }

                App.UpdateProgress(95, Text("Progress.Disconnecting"));
            }
        }

        /// <summary>
        /// Calls the Driver method of this command.
        /// </summary>
        /// <param name="driver">the driver, disposed when the command ends</param>
        /// <param name="input">the input file's contents; null for a command that reads no input</param>
        protected abstract TOutput Execute(Driver driver, TInput input);

        private static string Text(string key)
        {
            return Localize.GetText(VelleRexResources.ResourceManager, key);
        }
    }
}
