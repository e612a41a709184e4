/*
 * Plain serializable exception carrying a message and an optional inner exception; it adds no data
 * of its own.
 */
using System;

namespace VelleRex.Model
{
    [Serializable]
    public class InvalidLocationsException : Exception
    {
        public InvalidLocationsException() { }
        public InvalidLocationsException( string message ) : base(message) { }
        public InvalidLocationsException( string message, Exception inner ) : base(message, inner) { }
        /// <summary>
        /// Lets the runtime rebuild the exception on deserialization.
        /// </summary>
        protected InvalidLocationsException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
    }
}
