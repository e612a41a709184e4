/*
 * Finds the commands of an assembly and runs the one that the command line names. A command line that names
 * none, an unknown one, or gives it the wrong number of arguments is refused with a CommandException; whatever
 * the command itself throws escapes to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Obbera.Base;

namespace VelleRex.Commands
{
    public static class CommandDispatcher
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(CommandDispatcher));

        /// <summary>
        /// One instance of each concrete command with a public parameterless constructor in the assembly of
        /// <paramref name="type"/>.
        /// </summary>
        public static IEnumerable<Command> FindCommandsInSameAssemblyAs(Type type)
        {
            return type.Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(Command)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (Command)Activator.CreateInstance(t))
                .OrderBy(c => c.Symbol, StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Runs the command that <paramref name="args"/>[0] names with the remaining arguments.
        /// </summary>
        /// <exception cref="CommandException">no command, an unknown command or the wrong number of arguments</exception>
        public static void DispatchCommand(IEnumerable<Command> commands, string[] args)
        {
            if (args == null || args.Length == 0)
            {
                throw new CommandException(Format("Commands.NoArgs", Environment.NewLine, ListCommands(commands)));
            }

            Command command = commands.FirstOrDefault(c => string.Equals(c.Symbol, args[0], StringComparison.OrdinalIgnoreCase));
            if (command == null)
            {
                throw new CommandException(Format("Commands.NotFound", args[0]) + Environment.NewLine + ListCommands(commands));
            }

            string[] arguments = args.Skip(1).ToArray();
            if (arguments.Length != command.ArgumentNames.Length)
            {
                throw new CommandException(Format("Commands.ExtraParameters", command.ArgumentNames.Length, Environment.NewLine, command.Usage));
            }

            Logger.Info(command.Usage + ": " + Localize.GetText(VelleRexResources.ResourceManager, "Commands.Executing"));
            command.Run(arguments);
        }

        /// <summary>
        /// "AVAILABLE COMMANDS" and the usage of each command, one a line.
        /// </summary>
        private static string ListCommands(IEnumerable<Command> commands)
        {
            var text = new StringBuilder();
            text.AppendLine(Localize.GetText(VelleRexResources.ResourceManager, "Commands.AvailableCommands"));
            foreach (Command command in commands)
            {
                text.AppendLine("  " + command.Usage);
            }
            return text.ToString();
        }

        internal static string Format(string key, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, Localize.GetText(VelleRexResources.ResourceManager, key), args);
        }
    }
}
