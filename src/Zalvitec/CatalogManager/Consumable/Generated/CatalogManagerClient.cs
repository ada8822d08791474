namespace Zalvitec.CatalogManager.Consumable.Generated {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    internal class CatalogManagerClient : System.ServiceModel.ClientBase<ICatalogManager>, ICatalogManager {
        
        public CatalogManagerClient() {
        }
        
        public CatalogManagerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CatalogManagerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CatalogManagerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CatalogManagerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool SaveCatalog(CatalogDescriptor descriptor, string filePath) {
            return base.Channel.SaveCatalog(descriptor, filePath);
        }
        
        public bool ActivateCatalog(System.Guid[] catalogCabinetIDs) {
            return base.Channel.ActivateCatalog(catalogCabinetIDs);
        }
        
        public bool DeleteCatalog(System.Guid[] catalogCabinetIDs) {
            return base.Channel.DeleteCatalog(catalogCabinetIDs);
        }
        
        public SearchResult[] Search(SearchCriteria criteria) {
            return base.Channel.Search(criteria);
        }
        
        public System.Collections.Generic.Dictionary<System.Guid, bool> GetCatlogStatus(System.Guid[] catalogCabinetIDs) {
            return base.Channel.GetCatlogStatus(catalogCabinetIDs);
        }
        
        public Properties GetProperties(int CatalogID, int ItemID) {
            return base.Channel.GetProperties(CatalogID, ItemID);
        }
        
        public System.Nullable<System.Guid> GetCatalogCabinetIdentifiers(int CatalogID) {
            return base.Channel.GetCatalogCabinetIdentifiers(CatalogID);
        }
        
        public string[] GetServiceQueueContent() {
            return base.Channel.GetServiceQueueContent();
        }
    }
}
