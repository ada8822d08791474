namespace Zalvitec.CatalogManager.Consumable.Generated {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF", ConfigurationName="Zalvitec.CatalogManager.Consumable.Generated.ICatalogManager")]
    internal interface ICatalogManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/SaveCatalog", ReplyAction="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/SaveCatalogResponse")]
        bool SaveCatalog(CatalogDescriptor descriptor, string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/ActivateCatalog", ReplyAction="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/ActivateCatalogResponse")]
        bool ActivateCatalog(System.Guid[] catalogCabinetIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/DeleteCatalog", ReplyAction="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/DeleteCatalogResponse")]
        bool DeleteCatalog(System.Guid[] catalogCabinetIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/Search", ReplyAction="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/SearchResponse")]
        SearchResult[] Search(SearchCriteria criteria);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/GetCatlogStatus", ReplyAction="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/GetCatlogStatusResponse")]
        System.Collections.Generic.Dictionary<System.Guid, bool> GetCatlogStatus(System.Guid[] catalogCabinetIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/GetProperties", ReplyAction="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/GetPropertiesResponse")]
        Properties GetProperties(int CatalogID, int ItemID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/GetCatalogCabinetIdentifiers", ReplyAction="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/GetCatalogCabinetIdentifiersResponse")]
        System.Nullable<System.Guid> GetCatalogCabinetIdentifiers(int CatalogID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/GetServiceQueueContent", ReplyAction="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF/ICatalogManager/GetServiceQueueContentResponse")]
        string[] GetServiceQueueContent();
    }
}
