namespace ixleVan.API.PowerShell.vAPIService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SftpRepository", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Storage")]
    [System.SerializableAttribute()]
    public class SftpRepository : Repository {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short TimeoutField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Port {
            get {
                return this.PortField;
            }
            set {
                if ((this.PortField.Equals(value) != true)) {
                    this.PortField = value;
                    this.RaisePropertyChanged("Port");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short Timeout {
            get {
                return this.TimeoutField;
            }
            set {
                if ((this.TimeoutField.Equals(value) != true)) {
                    this.TimeoutField = value;
                    this.RaisePropertyChanged("Timeout");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CifsRepository", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Storage")]
    [System.SerializableAttribute()]
    public class CifsRepository : Repository {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DomainNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShareNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DomainName {
            get {
                return this.DomainNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DomainNameField, value) != true)) {
                    this.DomainNameField = value;
                    this.RaisePropertyChanged("DomainName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShareName {
            get {
                return this.ShareNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ShareNameField, value) != true)) {
                    this.ShareNameField = value;
                    this.RaisePropertyChanged("ShareName");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FtpRepository", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Storage")]
    [System.SerializableAttribute()]
    public class FtpRepository : Repository {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short TimeoutField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Port {
            get {
                return this.PortField;
            }
            set {
                if ((this.PortField.Equals(value) != true)) {
                    this.PortField = value;
                    this.RaisePropertyChanged("Port");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short Timeout {
            get {
                return this.TimeoutField;
            }
            set {
                if ((this.TimeoutField.Equals(value) != true)) {
                    this.TimeoutField = value;
                    this.RaisePropertyChanged("Timeout");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NfsRepository", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Storage")]
    [System.SerializableAttribute()]
    public class NfsRepository : Repository {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExportDirectoryField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExportDirectory {
            get {
                return this.ExportDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this.ExportDirectoryField, value) != true)) {
                    this.ExportDirectoryField = value;
                    this.RaisePropertyChanged("ExportDirectory");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NvsdRepository", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Storage")]
    [System.SerializableAttribute()]
    public class NvsdRepository : Repository {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short TimeoutField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Port {
            get {
                return this.PortField;
            }
            set {
                if ((this.PortField.Equals(value) != true)) {
                    this.PortField = value;
                    this.RaisePropertyChanged("Port");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short Timeout {
            get {
                return this.TimeoutField;
            }
            set {
                if ((this.TimeoutField.Equals(value) != true)) {
                    this.TimeoutField = value;
                    this.RaisePropertyChanged("Timeout");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DdbRepository", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Storage")]
    [System.SerializableAttribute()]
    public class DdbRepository : Repository {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibraryLocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StorageUnitField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LibraryLocation {
            get {
                return this.LibraryLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.LibraryLocationField, value) != true)) {
                    this.LibraryLocationField = value;
                    this.RaisePropertyChanged("LibraryLocation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StorageUnit {
            get {
                return this.StorageUnitField;
            }
            set {
                if ((object.ReferenceEquals(this.StorageUnitField, value) != true)) {
                    this.StorageUnitField = value;
                    this.RaisePropertyChanged("StorageUnit");
                }
            }
        }
    }
}
