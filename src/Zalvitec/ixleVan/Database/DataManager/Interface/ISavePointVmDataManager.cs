using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    /// <summary>
    /// Reads save point VM records for one repository id.
    /// </summary>
    public interface ISavePointVmDataManager
    {
        /// <summary>
        /// Gets the savepoints VM by repositpory id.
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        List<SavePointVMDTO> GetSavePointsVMByRepositoryId(Guid repositoryId);
    }
}
