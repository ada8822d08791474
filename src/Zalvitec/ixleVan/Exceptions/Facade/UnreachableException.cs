using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    [Serializable]
    public class UnreachableException : Exception
    {
        public UnreachableException(string message) : base(message) { }

        public UnreachableException(string message, Exception inner) : base(message, inner) { }

        protected UnreachableException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
