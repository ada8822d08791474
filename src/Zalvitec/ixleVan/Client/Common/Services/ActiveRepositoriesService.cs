using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    /// <summary>
    /// Holds the repositories selected in the repository views.
    /// </summary>
    public class ActiveRepositoriesService : IActiveRepositoriesService
    {
        private List<RepositoryDTO> _activeRepositories = new List<RepositoryDTO>();

        public List<RepositoryDTO> ActiveRepositories
        {
            get { return _activeRepositories; }
            set { _activeRepositories = value ?? new List<RepositoryDTO>(); }
        }

        public RepositoryDTO Find(Guid id)
        {
            return _activeRepositories.Find(repository => repository.ID == id);
        }

        public void Remove(Guid id)
        {
            _activeRepositories.RemoveAll(repository => repository.ID == id);
        }
    }
}
