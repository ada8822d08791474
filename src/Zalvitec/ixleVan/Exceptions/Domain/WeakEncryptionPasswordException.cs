/*
 * A repository exception carrying the caller's message about a weak encryption password.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class WeakEncryptionPasswordException : RepositoryException
    {
        public WeakEncryptionPasswordException(string message) : base(message){}
    }
}
