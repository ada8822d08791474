/*
 * Event data naming which repository type to add; the type is fixed at construction and is
 * read-only.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    public class AddRepositoryEventArgs : EventArgs
    {
        private readonly RepositoryTypes _repoType;

        public RepositoryTypes RepositoryType
        {
            get { return _repoType; }
        }

        public AddRepositoryEventArgs(RepositoryTypes repoType)
        {
            this._repoType = repoType;
        }
    }
}
