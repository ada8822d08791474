using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    /// <summary>
    /// The repository a task uses is no longer in the database (it was removed).
    /// </summary>
    [Serializable]
    public class RepositoryNotExistsException : RepositoryException
    {
        public RepositoryNotExistsException(Guid repositoryID)
            : base(repositoryID, string.Format("The repository {0} does not exist.", repositoryID))
        {
        }

        protected RepositoryNotExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
