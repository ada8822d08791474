/*
 * A serializable Exception subtype with the standard four constructors and no added state. It
 * reports that a requested embedded resource was not found.
 */
using System;

namespace Zalvitec.Common.Exceptions
{
    [Serializable]
    public class EmbeddedResourceNotFoundException : Exception
    {
        #region Constructors

        public EmbeddedResourceNotFoundException() : base() { }
        public EmbeddedResourceNotFoundException(string message) : base(message) { }
        public EmbeddedResourceNotFoundException(string message, Exception inner) : base(message, inner) { }
        public EmbeddedResourceNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        #endregion
    }
}
