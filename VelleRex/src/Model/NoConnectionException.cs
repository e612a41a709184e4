/*
 * Exception subclass that adds no members and offers the empty, message, message-plus-inner and
 * serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace VelleRex.Model
{
    [Serializable]
    public class NoConnectionException : Exception
    {
        public NoConnectionException()
        { }

        public NoConnectionException(string message) : base(message)
        { }

        public NoConnectionException(string message, Exception inner) : base(message, inner)
        { }

        /// <summary>
        /// Used together with [Serializable] to rebuild instances during deserialization.
        /// </summary>
        protected NoConnectionException(SerializationInfo info, StreamingContext context) : base (info, context)
        { }
    }
}
