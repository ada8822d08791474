/*
 * A repository exception for too little free space: one constructor formats capicity and free
 * amounts into a localized message sent with the repository ID, the other forwards an underlying
 * exception.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    public class RepositoryFreeSpaceException : RepositoryException
    {
        public RepositoryFreeSpaceException(Guid repositoryID, long capicity, long free)
            : base(repositoryID, 
                string.Format(ixleVanCommonStrings.Repositorydoesnotcontainenough,
                capicity, free)) { }

        public RepositoryFreeSpaceException(Guid repositoryID, Exception e)
            : base(repositoryID, e) { }

        public RepositoryFreeSpaceException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
