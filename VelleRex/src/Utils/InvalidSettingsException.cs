/*
 * Exception with only the standard message and inner-exception constructors, plus serialization
 * support.
 */
using System;
using System.Runtime.Serialization;

namespace VelleRex.Utils
{
    [Serializable]
    public class InvalidSettingsException : Exception
    {
        public InvalidSettingsException()
        {
        }

        public InvalidSettingsException(string message) : base(message)
        {
        }

        public InvalidSettingsException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The Serializable attribute together with this constructor lets the runtime rebuild the
        /// exception when it is deserialized.
        /// </summary>
        protected InvalidSettingsException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
