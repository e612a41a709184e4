using System;
using System.Text.RegularExpressions;

namespace Obbera.Base
{
    /// <summary>
    /// The program that hosts the instrument code; it decides which instruments are looked for.
    /// </summary>
    public enum ProgramType
    {
        Standalone,
        Obbera330
    }

    public static class FlagExtensions
    {
        /// <summary>
        /// True when every bit of <paramref name="flag"/> is set in <paramref name="value"/>.
        /// </summary>
        public static bool IsFlagSet(this uint value, uint flag)
        {
            return (value & flag) == flag;
        }
    }

    public static class Replication
    {
        /// <summary>
        /// A new, unique replication ID for a database record.
        /// </summary>
        public static string NextReplikID()
        {
            return Guid.NewGuid().ToString("B").ToUpperInvariant();
        }
    }

    public enum Obbera350ConnectionType
    {
        RS232,
        USBSerialAdapter,
        PCMCIA,
        CANCaseXL,
        CANCaseXLFast,
        VN1610,
        VN1610Fast
    }

    /// <summary>
    /// How the 350 instrument is connected: interface, port and bus address.
    /// </summary>
    public class Obbera350Connection
    {
        public Obbera350ConnectionType Type;
        public int Port;
        public int Address;
    }

    public static class EmailSyntax
    {
        private static readonly Regex s_address = new Regex(@"^[^@\s<>()\[\],;:""]+@[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?(?:\.[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?)+$");

        /// <summary>
        /// True when <paramref name="address"/> is a syntactically valid e-mail address; with
        /// <paramref name="allowEmpty"/> an empty address counts as valid.
        /// </summary>
        public static bool Valid(string address, bool allowEmpty)
        {
            if (string.IsNullOrEmpty(address))
                return allowEmpty;
            return s_address.IsMatch(address.Trim());
        }
    }
}

namespace Obbera.Base.Interfaces
{
    /// <summary>
    /// Makes the namespace exist that ZenlaLix imports (DisplayOrderPanel's alias TSI); nothing uses the type.
    /// </summary>
    public interface IChannelDisplay
    {
    }
}
