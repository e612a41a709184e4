/*
 * Exception with only the standard message and inner-exception constructors, plus serialization
 * support.
 */
using System;
using System.Runtime.Serialization;

namespace VelleRex.Utils
{
    [Serializable]
    public class SettingNotFoundException : Exception
    {
        public SettingNotFoundException()
        {
        }

        public SettingNotFoundException(string message) : base(message)
        {
        }

        public SettingNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The Serializable attribute together with this constructor lets the runtime rebuild the
        /// exception when it is deserialized.
        /// </summary>
        protected SettingNotFoundException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
