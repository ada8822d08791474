namespace Zalvitec.CatalogManager.Consumable.Generated {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CatalogDescriptor", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.Core" +
        "Library.WCF")]
    internal class CatalogDescriptor : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Guid[] CatalogCabinetIDsField;
        
        private string CatalogFileNameField;
        
        private System.Guid CatalogIDField;
        
        private char VolumeLetterField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Guid[] CatalogCabinetIDs {
            get {
                return this.CatalogCabinetIDsField;
            }
            set {
                this.CatalogCabinetIDsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string CatalogFileName {
            get {
                return this.CatalogFileNameField;
            }
            set {
                this.CatalogFileNameField = value;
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
        internal char VolumeLetter {
            get {
                return this.VolumeLetterField;
            }
            set {
                this.VolumeLetterField = value;
            }
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="SearchCriteria", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.CatalogManager.Core" +
        "Library.WCF")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class SearchCriteria : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private System.Guid[] CatalogCabinetIdsField;
        
        private string[] EntityCabinetItemNamesField;
        
        private string[] EntityCabinetNamesField;
        
        private string SearchTextField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Guid[] CatalogCabinetIds {
            get {
                return this.CatalogCabinetIdsField;
            }
            set {
                this.CatalogCabinetIdsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] EntityCabinetItemNames {
            get {
                return this.EntityCabinetItemNamesField;
            }
            set {
                this.EntityCabinetItemNamesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string[] EntityCabinetNames {
            get {
                return this.EntityCabinetNamesField;
            }
            set {
                this.EntityCabinetNamesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string SearchText {
            get {
                return this.SearchTextField;
            }
            set {
                this.SearchTextField = value;
            }
        }
    }
}
