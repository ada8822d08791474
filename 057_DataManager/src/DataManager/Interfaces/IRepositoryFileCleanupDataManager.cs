using System;
using System.Collections.Generic;
using Zalvitec.Common.Interface.Service;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IRepositoryFileCleanupDataManager
    {
        void Save(RepositoryFileCleanupDTO bizDto);

        void Save(List<RepositoryFileCleanupDTO> bizDto);

        RepositoryFileCleanupDTO Get(Guid repositoryFileCleanupId);

        List<RepositoryFileCleanupDTO> GetAll();

        List<RepositoryFileCleanupDTO> GetByRepositoryId(Guid repositoryId);
    }
}
