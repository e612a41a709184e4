using System;
using System.IO;
using System.Linq;
using Xunit;

// OBBERA_DEVICE is one variable for the whole process: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Drivers.Tests
{
    /// <summary>Connects a fresh copy of a sample analyser (stubs/ObberaDevice/samples) for one test, and disconnects it after.</summary>
    public abstract class SimulatedAnalyser : IDisposable
    {
        private static string copy;

        protected static void Connect(string model, params string[] extraLines)
        {
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "samples", model + ".txt");
            copy = Path.Combine(Path.GetTempPath(), "obbera-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(copy, File.ReadAllLines(sample).Concat(extraLines));
            Environment.SetEnvironmentVariable("OBBERA_DEVICE", copy);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("OBBERA_DEVICE", null);
            if (copy != null) File.Delete(copy);
            copy = null;
        }
    }
}
