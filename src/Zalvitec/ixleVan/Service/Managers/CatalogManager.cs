/*
 * Exposes catalog operations, including searching, saving, activating, deleting and status
 * lookups, by handing every call straight to the injected catalog service and returning its result
 * unchanged. The generic Manager base stores that service. On Start, the base publishes this
 * object for remoting under the URI built from the catalog provider interface, and on Stop it
 * withdraws it.
 */
using System.Collections.Generic;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Service.Managers
{
	internal class CatalogManager :
		Manager<ICatalogService, ICatalogProvider>, ICatalogManager
	{
		/// <summary>
		/// The service must not be null: the base Start and Stop skip a null service, but every
		/// method here dereferences it.
		/// </summary>
		internal CatalogManager( ICatalogService service )
			: base( service )
		{
		}
		#region ICatalogProvider Members

		/// <summary>
		/// The message out value is whatever the service assigns; this layer neither sets nor
		/// checks it.
		/// </summary>
		public IList<CatalogSearchDTO> CatalogSearch( SearchCriteriaDTO searchCriteria, out string message )
		{
			return Service.CatalogSearch(searchCriteria, out message);
		}

		public CatalogDTO GetCatalogInfoById(System.Guid catalogId)
		{
			return Service.GetCatalogInfoById(catalogId);
		}

		public List<CatalogDTO> GetCatalogIdsBySavepointIds(System.Guid[] savepointIds)
		{
			return Service.GetCatalogIdsBySavepointIds(savepointIds);
		}
		public IEnumerable<string> GetServiceQueueContent()
		{
			return Service.GetServiceQueueContent();
		}


		public bool ServiceAvailable()
		{
			return Service.ServiceAvailable();
		}
		
		#endregion

		#region ICatalog Members

		public List<CatalogSaveResultsDTO> SaveCatalog(List<CatalogDescriptorDTO> descriptorDTOs, CatalogDiskInfoDTO diskInfoDTO)
		{
			return Service.SaveCatalog(descriptorDTOs, diskInfoDTO);
		}

		/// <summary>
		/// This overload is chosen by the second argument's type, a save point record instead of
		/// disk details; both overloads return the service's per-save results.
		/// </summary>
		public List<CatalogSaveResultsDTO> SaveCatalog(List<CatalogDescriptorDTO> descriptorDTOs, CatalogSavePointInfoDTO savePointInfoDTO)
		{
			return Service.SaveCatalog(descriptorDTOs, savePointInfoDTO);
		}

		public void CancelCatalog(CatalogDiskInfoDTO diskInfoDTO)
		{
			Service.CancelCatalog(diskInfoDTO);
		}

		public CatalogActivationResultDTO ActivateCatalog(System.Guid[] catalogIds)
		{
			return Service.ActivateCatalog(catalogIds);
		}

		public bool DeleteCatalog(System.Guid[] catalogIds)

		{
		  return Service.DeleteCatalog(catalogIds);
		}

		public bool DeleteCatalogManagerDataByCatalogIds(System.Guid[] catalogIds)
		{
			return Service.DeleteCatalogManagerDataByCatalogIds(catalogIds);
		}

		public IDictionary<System.Guid, bool> GetCatalogStatus(System.Guid[] catalogIds)
		{
			return Service.GetCatalogStatus(catalogIds);
		}

		public List<CatalogDTO> GetCatalogIdsBySavePoint(System.Guid savePointId)
		{
			return Service.GetCatalogIdsBySavePoint(savePointId);
		}

		public Dictionary<System.Guid, List<CatalogDTO>> GetCatalogDataForSavePoints(List<System.Guid> savePointIds)
		{
			return Service.GetCatalogDataForSavePoints(savePointIds);
		}
		#endregion
	}
}
