using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class InventoryException : Exception
    {
        public InventoryException(string message) : base(message) { }

        public InventoryException(string message, Exception inner) : base(message, inner) { }

        protected InventoryException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
