namespace Zalvitec.CatalogManager.Consumable.Generated {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchResult", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.CoreLibrary.WCF")]
    internal class SearchResult : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid CatalogIDField;
        
        private long DataSizeField;
        
        private string EntityCabinetItemNameField;
        
        private string EntityCabinetNameField;
        
        private string FileFolderNameField;
        
        private string FileFolderPathField;
        
        private bool IsDirField;
        
        private System.DateTime LastWriteTimeField;
        
        public SearchResult() {
        }
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Guid CatalogID {
            get {
                return this.CatalogIDField;
            }
            set {
                this.CatalogIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long DataSize {
            get {
                return this.DataSizeField;
            }
            set {
                this.DataSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string EntityCabinetItemName {
            get {
                return this.EntityCabinetItemNameField;
            }
            set {
                this.EntityCabinetItemNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string EntityCabinetName {
            get {
                return this.EntityCabinetNameField;
            }
            set {
                this.EntityCabinetNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string FileFolderName {
            get {
                return this.FileFolderNameField;
            }
            set {
                this.FileFolderNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string FileFolderPath {
            get {
                return this.FileFolderPathField;
            }
            set {
                this.FileFolderPathField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsDir {
            get {
                return this.IsDirField;
            }
            set {
                this.IsDirField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime LastWriteTime {
            get {
                return this.LastWriteTimeField;
            }
            set {
                this.LastWriteTimeField = value;
            }
        }
    }
}
