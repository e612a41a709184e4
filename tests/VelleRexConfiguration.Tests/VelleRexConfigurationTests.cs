using System;
using System.IO;
using System.Linq;
using System.Reflection;
using VelleRex.Commands;
using VelleRexCommon.ExceptionDialog;
using Xunit;

namespace VelleRexConfiguration.Tests
{
    // WPF does not run here: the tab models and App derive from or hold WPF types (ProgramUpdate keeps a
    // DownloadView, so even its version check cannot be reached). What runs is tested.
    public class CrashDumpTests
    {
        [Fact]
        public void WritesADumpOfTheProcessAndReturnsItsPath()
        {
            string dump;
            try
            {
                throw new InvalidOperationException("startup failed");
            }
            catch (InvalidOperationException)
            {
                dump = CrashDump.DumpToFile();
            }

            try
            {
                Assert.True(File.Exists(dump));
                Assert.Equal(Path.GetFullPath(Path.GetTempPath()), Path.GetFullPath(Path.GetDirectoryName(dump) + Path.DirectorySeparatorChar));
                Assert.True(new FileInfo(dump).Length > 0);
            }
            finally
            {
                File.Delete(dump);
            }
        }
    }

    public class NonTranslatableResourcesTests
    {
        private static string Value(string name)
        {
            Type resources = Assembly.Load("VelleRexConfiguration").GetType("VelleRexConfiguration.NonTranslatableResources", true);
            return (string)resources.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void TestTabsCommandLinesAreTheOnesVelleRexAccepts()
        {
            // The Test tab passes symbol "output" for Information (index 0) and symbol "input" "output" for the others;
            // VelleRex's dispatcher picks the command by its symbol and wants exactly its ArgumentNames.
            Command[] velleRexCommands = { new InformationCommand(), new SendCommand(), new ReceiveCommand(), new OnlineCommand() };
            var testTab = new[]
            {
                Tuple.Create("Command_Information_Symbol", typeof(InformationCommand), 1),
                Tuple.Create("Command_Send_Symbol", typeof(SendCommand), 2),
                Tuple.Create("Command_Receive_Symbol", typeof(ReceiveCommand), 2),
                Tuple.Create("Command_Online_Symbol", typeof(OnlineCommand), 2),
            };
            foreach (var entry in testTab)
            {
                Command command = velleRexCommands.Single(c => string.Equals(c.Symbol, Value(entry.Item1), StringComparison.OrdinalIgnoreCase));
                Assert.IsType(entry.Item2, command);
                Assert.Equal(entry.Item3, command.ArgumentNames.Length);
            }
        }
    }
}
