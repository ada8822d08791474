/*
 * A repository exception for a failed repository connection, formatting the identifier or name
 * into a localized message; both public constructors go through one static builder, so their text
 * stays identical.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class RepositoryConnectionFailedException : RepositoryException
    {
        private static string __BuildMessage(string identifier)
        {
            return string.Format(ixleVanCommonStrings.ErrorRepositoryConnectionFailed, identifier);
        }
        public RepositoryConnectionFailedException(string identifier) : base(__BuildMessage(identifier))
        {

        }

        public RepositoryConnectionFailedException(string name, Exception inner) : base(__BuildMessage(name), inner)
        {
        }

        protected RepositoryConnectionFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
