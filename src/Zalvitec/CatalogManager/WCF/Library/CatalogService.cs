using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Zalvitec.CatalogManager.CoreLibrary.WCF;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.Workflow;
using Zalvitec.CatalogManager.Workflow.Manifest;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.WCF.Library
{
    using Properties = Zalvitec.CatalogManager.CoreLibrary.WCF.Properties;
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    internal class CatalogService : ICatalogManager
    {
        /// <summary>
		/// Catalog Manager Service constructor
		/// </summary>
		public CatalogService(IWorkflowManager workflowManager, IManifestFactory factory, IReadCatalogData catalogData)
		{
		    WorkflowManager = workflowManager;
            CatalogData = catalogData;
		    ManifestFactory = factory;
		}

		protected IWorkflowManager WorkflowManager
		{
			get;
			private set;
		}

		protected IReadCatalogData CatalogData
        {
            get;
            private set;
        }

		protected IManifestFactory ManifestFactory
		{
			get;
			private set;
		}

		/// <summary>
		/// This method saves the Catalog to the Catalog Cabinet 
		/// with parameters: 
		/// CatalogDescriptor.cs 
		/// filePath : path of exported file
		/// </summary>
		public bool SaveCatalog(CatalogDescriptor descriptor, string filePath)
		{
			Logger.Get().WriteDebug("Catalog Service: SaveCatalog Request Received.");
			var result = WorkflowManager.Manage(ManifestFactory.CreateSaveManifest(descriptor, filePath));
            Logger.Get().WriteDebug(string.Format("Catalog Service: SaveCatalog {0} Response Sent.", result ? "Success" : "Failure"));
			return result;
		}

		/// <summary>
		/// This method Aactivates the Catalogs in the Catalog Cabinet with parameters: 
		/// catalogCabinetIDs: ID's of catalogs to be Activated.
		/// </summary>
		public bool ActivateCatalog(List<Guid> catalogCabinetIDs)
		{
			Logger.Get().WriteDebug("Catalog Service: ActivateCatalog Request Received.");
			var result = WorkflowManager.Manage(ManifestFactory.CreateActivateManifest(catalogCabinetIDs));
            Logger.Get().WriteDebug(string.Format("Catalog Service: ActivateCatalog {0} Response Sent.", result ? "Success" : "Failure"));
			return result;
		}

		/// <summary>
		/// This method deletes the catalog from Catalog cabinet
		/// Returns true if the operation is successful else false.
		/// the catalog can be deleted by calling this service once the Catalog is deactivated,which is done by calling the ActivateCatalog service.
		/// </summary>
		public bool DeleteCatalog(List<Guid> catalogCabinetIDs)
		{
            Logger.Get().WriteDebug("Catalog Service: DeleteCatalog Request Received.");
			var result = WorkflowManager.Manage(ManifestFactory.CreateDeleteManifest(catalogCabinetIDs));
            Logger.Get().WriteDebug(string.Format("Catalog Service: DeleteCatalog {0} Response Sent.", result ? "Success" : "Failure"));
            return result;
		}

        /// <summary>
        /// This method searches for the catalog in the catalog Cabinet.
        /// The search criteria is provided in a search criteria object and a search result object is returned.
        /// </summary>
        public List<SearchResult> Search(SearchCriteria criteria)
        {
            Logger.Get().WriteDebug("Catalog Service: Search Request Received.");
            var returnList = CatalogData.Search(criteria);
            Logger.Get().WriteDebug("Catalog Service: Search Response Sent");
            return returnList;
        }

        /// <summary>
        /// This method returns the dictionary with boolean value telling us weather the passed catalog IDs are Activated or Not
        /// </summary>
        public Dictionary<Guid, bool> GetCatlogStatus(List<Guid> catalogCabinetIDs)
        {
            Logger.Get().WriteDebug("Catalog Service: Catalog Status Request Received.");
            var returndict = CatalogData.GetCatalogStatus(catalogCabinetIDs);
            Logger.Get().WriteDebug("Catalog Service: Catalog Status Response Sent");
            return returndict;
        }

        /// <summary>
        /// This method returns the CatalogCabinetID given the CatalogID from the CatalogDB
        /// </summary>
        public Guid? GetCatalogCabinetIdentifiers(int CatalogID)
        {
            Logger.Get().WriteDebug("Catalog Service: Cabinet Identifier Request Received.");
            var returnval = CatalogData.GetCabinetForCatalog(CatalogID);
            Logger.Get().WriteDebug("Catalog Service: Cabinet Identifier Response Sent");
            return returnval;
        }

        public Properties GetProperties(int CatalogID, int ItemID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This method is the additional service which we can use to get the data which is in Queue
        /// </summary>
        public string[] GetServiceQueueContent()
        {
            return WorkflowManager.QueueContent().ToArray();
        }
	}
}
