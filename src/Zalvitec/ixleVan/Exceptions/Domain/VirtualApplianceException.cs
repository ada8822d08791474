/*
 * Wraps virtual appliance failures, passing the caller's message, an optional inner exception or
 * serialized state straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class VirtualApplianceException : Exception
    {
        public VirtualApplianceException(string message) : base(message){}

        public VirtualApplianceException(string message, Exception inner) : base(message, inner){}

        public VirtualApplianceException(SerializationInfo info, StreamingContext context) : base(info, context){}
    }
}
