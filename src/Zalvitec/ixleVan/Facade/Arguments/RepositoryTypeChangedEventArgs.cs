using System;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    /// <summary>
    /// Event args used when the repository type has changed
    /// </summary>
    [Serializable]
    public class RepositoryTypeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly and set only in the constructor, so every handler of one raised event sees the
        /// same repository type.
        /// </summary>
        private readonly RepositoryTypes _repositoryType;

        /// <summary>
        /// Gets the repository type.
        /// </summary>
        /// <value>The repository type.</value>
        public RepositoryTypes RepositoryType
        {
            get { return _repositoryType; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryTypeChangedEventArgs"/> class.
        /// </summary>
        public RepositoryTypeChangedEventArgs(RepositoryTypes repositoryType)
        {
            _repositoryType = repositoryType;
        }
    }
}
