using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class RepositoryException : Exception
    {
        public RepositoryException(string message) : base(message) { }

        public RepositoryException(string message, Exception inner) : base(message, inner) { }

        public RepositoryException(Guid repositoryID, string message) : base(message) { RepositoryID = repositoryID; }

        public RepositoryException(Guid repositoryID, Exception inner) : base(inner.Message, inner) { RepositoryID = repositoryID; }

        protected RepositoryException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public Guid RepositoryID { get; private set; }
    }
}
