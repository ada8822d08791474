using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class HostUnreachableException : UnreachableException
    {
        public HostUnreachableException(string message) : base(message) { }

        public HostUnreachableException(string message, Exception inner) : base(message, inner) { }

        protected HostUnreachableException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
