using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Facade
{
    /// <summary>
    /// The client could not reach (or register with) the ixleVan service.
    /// </summary>
    [Serializable]
    public class ServiceNotStartedException : Exception
    {
        public ServiceNotStartedException(string message) : base(message) { }

        public ServiceNotStartedException(string message, Exception inner) : base(message, inner) { }

        protected ServiceNotStartedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
