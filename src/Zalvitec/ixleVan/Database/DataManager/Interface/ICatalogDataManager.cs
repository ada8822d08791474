using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Database.DataFacade;
using CatalogDTO = Zalvitec.ixleVan.Facade.DTO.CatalogDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    public interface ICatalogDataManager
    {
        /// <summary>
        /// Save the catalog
        /// </summary>
        void Save(CatalogDTO bizDto);

	    /// <summary>
	    /// Deletes the catalogs.
	    /// </summary>
	    bool Delete(List<CatalogDTO> bizDTOs);

	    bool Undelete(List<CatalogDTO> bizDTOs);

        /// <summary>
        /// Get the CatalogDTO by the passed Id
        /// </summary>
        /// <param name="catalogId">The Guid of the catalog to load</param>
        CatalogDTO GetCatalogById(Guid catalogId);

		/// <summary>
		/// Loads a list of CatalogDTO's that map to one savepoint.
		/// </summary>
		/// <param name="savePointId">The Id of the savepoint to map to</param>
		List<CatalogDTO> GetCatalogIdBySavePoint(Guid savePointId);

        Dictionary<Guid, List<CatalogDTO>> GetCatalogDataForSavePoints(List<Guid> savePointIds);

        Dictionary<Guid, CatalogDTO> GetSavePointStartTime(Guid[] catalogIds);
    }
}
