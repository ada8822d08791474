using System;
using System.Collections.Generic;
using System.ServiceModel;
using Zalvitec.CatalogManager.CoreLibrary.WCF;

namespace Zalvitec.CatalogManager.WCF.Library
{
    using Properties = Zalvitec.CatalogManager.CoreLibrary.WCF.Properties;
	/// <summary>
	/// This is the WCF catalog manager interface.  It implements all of the service methods to be called
	/// from a client application, and relies on the supporting data access layer to implement the data contracts.
	/// </summary>
	[ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF")]
	public interface ICatalogManager
	{
		/// <summary>
		/// This method saves the Catalog to the Catalog Cabinet with parameters: 
		/// CatalogDescriptor.cs 
		/// filePath : path of exported file
		/// </summary>
		[OperationContract]
		bool SaveCatalog(CatalogDescriptor descriptor, string filePath);

		/// <summary>
		/// This method Aactivates the Catalogs in the Catalog Cabinet with parameters: 
		/// catalogCabinetIDs: ID's of catalogs to be Activated.
		/// </summary>
		[OperationContract]
		bool ActivateCatalog(List<Guid> catalogCabinetIDs);

		/// <summary>
		/// This method deletes the catalog from Catalog cabinet
		/// Returns true if the operation is successful else false.
		/// the catalog can be deleted by calling this service once the Catalog is deactivated,which is done by calling the ActivateCatalog service.
		/// </summary>
		[OperationContract]
		bool DeleteCatalog(List<Guid> catalogCabinetIDs);

        /// <summary>
        /// This method searches for the catalog in the catalog Cabinet.
        /// The search criteria is provided in a search criteria object and a search result object is returned.
        /// </summary>
        [OperationContract]
        List<SearchResult> Search(SearchCriteria criteria);

        /// <summary>
        /// This method returns the dictionary with boolean value telling us weather the passed catalog IDs are Activated or Not
        /// </summary>
        [OperationContract]
        Dictionary<Guid, bool> GetCatlogStatus(List<Guid> catalogCabinetIDs);
      
        /// <summary>
        /// This method returns the CatalogCabinetID given the CatalogID from the CatalogDB
        /// </summary>
        [OperationContract]
        Guid? GetCatalogCabinetIdentifiers(int CatalogID);

        [OperationContract]
        Properties GetProperties(int CatalogID, int ItemID);

        /// <summary>
        /// This method is the additional service which we can use to get the data which is in Queue
        /// </summary>
        [OperationContract]
        string[] GetServiceQueueContent();
	}
}
