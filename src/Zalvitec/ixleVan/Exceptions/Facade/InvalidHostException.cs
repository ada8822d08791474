/*
 * Signals an invalid host, with the four standard constructors that forward an optional message,
 * inner exception or serialized state to Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class InvalidHostException : System.Exception
    {
        public InvalidHostException(){}

        public InvalidHostException(string message) : base(message){}

        public InvalidHostException(string message, Exception innerException) : base(message, innerException){}

        protected InvalidHostException(SerializationInfo info, StreamingContext context) : base(info, context){}
    }
}
