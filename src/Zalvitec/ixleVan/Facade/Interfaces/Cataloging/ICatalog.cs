using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Interfaces.Cataloging
{
    /// <summary>
    /// The two SaveCatalog overloads differ only in the type of their second argument, so passing a
    /// bare null for it is ambiguous and needs a cast.
    /// </summary>
    public interface ICatalog
    {
        /// <summary>
        /// Returns the results of saving the catalog. Many errors are done here, not as exceptions.
        /// </summary>
        List<CatalogSaveResultsDTO> SaveCatalog(List<CatalogDescriptorDTO> descriptorDTOs, CatalogDiskInfoDTO diskInfoDTO);

        /// <summary>
        /// Returns the results of saving the catalog. Many errors are done here, not as exceptions.
        /// </summary>
        List<CatalogSaveResultsDTO> SaveCatalog(List<CatalogDescriptorDTO> descriptorDTOs, CatalogSavePointInfoDTO diskInfoDTO);

        /// <summary>
        /// Returns a result containing info about catalogs that couldn't be activated.
        /// </summary>
        /// <param name="catalogIds">can by a singular or plural list, the returned result should have all the info you need to see what failed.</param>
        CatalogActivationResultDTO ActivateCatalog(Guid[] catalogIds);

        /// <summary>
        /// Retrieves an array of catalog id's for a given SavePoint id.
        /// </summary>
        List<CatalogDTO> GetCatalogIdsBySavePoint(Guid savePointId);

        /// <summary>
        /// Results are keyed by save point id, which fetches catalog data for several save points
        /// in one call instead of one GetCatalogIdsBySavePoint call per id.
        /// </summary>
        Dictionary<Guid, List<CatalogDTO>> GetCatalogDataForSavePoints(List<Guid> savePointIds);
        
        /// <summary>
        /// Cancel a catalog job that is running
        /// </summary>
        void CancelCatalog(CatalogDiskInfoDTO diskInfoDTO);
    }
}
