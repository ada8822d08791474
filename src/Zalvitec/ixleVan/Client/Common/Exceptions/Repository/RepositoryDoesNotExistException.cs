/*
 * Serializable, sealed exception type with the three usual constructors, each passing its
 * arguments to the matching System.Exception constructor.
 */
using System;

namespace Zalvitec.ixleVan.Client.Common.Exceptions.Repository
{
    [Serializable]
    public sealed class RepositoryDoesNotExistException : System.Exception
    {
//Constructors
        public RepositoryDoesNotExistException() { }
        public RepositoryDoesNotExistException(string message) : base(message) { }
        public RepositoryDoesNotExistException(string message, Exception innerException) : base(message, innerException){ }
    }
}
