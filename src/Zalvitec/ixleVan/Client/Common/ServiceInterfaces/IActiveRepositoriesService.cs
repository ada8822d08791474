/*
 * A shared list of active repositories, with lookup and removal by Guid; implementations decide
 * what happens for an unknown ID.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Common.ServiceInterfaces
{
    public interface IActiveRepositoriesService
    {
        List<RepositoryDTO> ActiveRepositories { get; set; }
        RepositoryDTO Find(Guid id);
        void Remove(Guid id);
    }
}
