using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.CatalogModule.Items
{
    /// <summary>
    /// A repository holding save points with catalog data (advanced search: the repositories to search in).
    /// </summary>
    public class AdvancedRepoListItem
    {
        private readonly RepositoryDTO _repository;

        public AdvancedRepoListItem(RepositoryDTO repository)
        {
            _repository = repository;
        }

        [ColumnHeader("Repository", 1, 200)]
        public string Name
        {
            get { return _repository.Name; }
        }

        public Guid ID
        {
            get { return _repository.ID; }
        }

        public override bool Equals(object obj)
        {
            AdvancedRepoListItem other = obj as AdvancedRepoListItem;
            return other != null && other.ID == ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }
}
