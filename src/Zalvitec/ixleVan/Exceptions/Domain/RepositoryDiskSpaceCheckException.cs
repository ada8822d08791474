/*
 * A repository exception for a failed disk space check, passing the repository ID and the
 * underlying exception to its base unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class RepositoryDiskSpaceCheckException : RepositoryException
    {
         public RepositoryDiskSpaceCheckException(Guid repositoryID, Exception e)
            : base(repositoryID, e)
        { }

        public RepositoryDiskSpaceCheckException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
