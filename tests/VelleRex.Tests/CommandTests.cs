using System;
using System.IO;
using VelleRex.Commands;
using Xunit;

namespace VelleRex.Tests
{
    // The dispatcher refuses a command line before any command runs (Run itself reports progress through App, WPF).
    // App finds the commands with FindCommandsInSameAssemblyAs(typeof(App)); that reflects over App's own WPF type,
    // which Mono cannot load, so the four commands are listed here.
    public class CommandTests
    {
        private static readonly Command[] Commands = { new InformationCommand(), new SendCommand(), new ReceiveCommand(), new OnlineCommand() };

        [Theory]
        [InlineData(new string[0], "No command provided! You must specify a command.")]
        [InlineData(new[] { "X", "out.xml" }, "The command provided is invalid! Invalid command: X")]
        [InlineData(new[] { "S", "out.xml" }, "The command expects exactly 2 argument.")]
        public void DispatcherRefusesCommandLinesItCannotRun(string[] args, string message)
        {
            var e = Assert.Throws<CommandException>(() => CommandDispatcher.DispatchCommand(Commands, args));
            Assert.StartsWith(message, e.Message);
            if (args.Length == 0)
            {
                // the refusal lists the commands and their files
                Assert.Contains("AVAILABLE COMMANDS", e.Message);
                foreach (string usage in new[] { "I <output>", "S <input> <output>", "R <input> <output>", "O <input> <output>" })
                {
                    Assert.Contains(usage, e.Message);
                }
            }
        }

        [Fact]
        public void CommandFilesAreCheckedBeforeUse()
        {
            string folder = Path.Combine(Path.GetTempPath(), "VelleRexTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string missing = Path.Combine(folder, "missing.xml");
                Assert.StartsWith("The file specified in the command was not found", Assert.Throws<CommandException>(() => CommandFiles.CheckInput(missing)).Message);
                Assert.StartsWith("The file specified cannot be accessed", Assert.Throws<CommandException>(() => CommandFiles.CheckOutput(folder)).Message);
                Assert.StartsWith("The file location specified in the command is not valid", Assert.Throws<CommandException>(() => CommandFiles.CheckInput("in\0put.xml")).Message);

                // A new output file in a folder still to be made is fine: the serializer creates the folder.
                string output = Path.Combine(folder, "new", "out.xml");
                Assert.Equal(output, CommandFiles.CheckOutput(output));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
