/*
 * Stores repository file cleanup records singly or as a list. Reads them back by their own id, by
 * repository id, or all together.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using RepositoryFileCleanupDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryFileCleanupDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface IRepositoryFileCleanupDataManager
    {
        void Save(RepositoryFileCleanupDTO bizDto);

        void Save(List<RepositoryFileCleanupDTO> bizDto);

        RepositoryFileCleanupDTO Get(Guid repositoryFileCleanupId);

        List<RepositoryFileCleanupDTO> GetAll();

        /// <summary>
        /// Filters by the owning repository's Guid rather than the record's own id.
        /// </summary>
        List<RepositoryFileCleanupDTO> GetByRepositoryId(Guid repositoryId);
    }
}
