using System;

namespace VelleRex.Commands
{
    /// <summary>
    /// The command line cannot be run as given: no or an unknown command, the wrong number of files, or a file
    /// that cannot be used. App shows its message in a message box.
    /// </summary>
    [Serializable]
    public class CommandException : Exception
    {
        public CommandException(string message)
            : base(message)
        {
        }

        public CommandException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected CommandException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
