/*
 * Common base for host-related exceptions; subclasses send their formatted messages through it,
 * and it forwards message, inner exception and serialized state to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    public class HostException : Exception
    {
        public HostException(string message) : base(message) { }

        public HostException(string message, Exception inner) : base(message, inner) { }
        public HostException(SerializationInfo info, StreamingContext context):base(info, context){}
    }
}
