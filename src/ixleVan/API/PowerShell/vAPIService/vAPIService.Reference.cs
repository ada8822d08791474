#pragma warning disable 1591

namespace ixleVan.API.PowerShell.vAPIService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Runtime.Serialization;
    using PowerStates = ixleVan.API.Types.Inventory.PowerStates;
    using VMConnectionStates = ixleVan.API.Types.Common.VMConnectionStates;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMEntity", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Inventory")]
    public class VMEntity : Entity {
        
        [System.Runtime.Serialization.OptionalField()]
        private string[] ConfigFilesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private VMConnectionStates ConnectionStateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string[] DiskFilesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string GuestFullNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string GuestIDField;

        [System.Runtime.Serialization.OptionalField()]
        private bool IsVssEnabledField;

        [System.Runtime.Serialization.OptionalField()]
        private string LogDirectoryField;

        [System.Runtime.Serialization.OptionalField()]
        private HostEntity ParentHostSystemField;

        [System.Runtime.Serialization.OptionalField()]
        private PowerStates PowerStateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool QuiesceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private Snapshot RootSnapshotField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string SnapshotDirectoryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string SuspendDirectoryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string UUIDField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string VMConfigNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string VMConfigVersionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string VMPathNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ConfigFiles {
            get {
                return this.ConfigFilesField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigFilesField, value) != true)) {
                    this.ConfigFilesField = value;
                    this.RaisePropertyChanged("ConfigFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VMConnectionStates ConnectionState {
            get {
                return this.ConnectionStateField;
            }
            set {
                if ((this.ConnectionStateField.Equals(value) != true)) {
                    this.ConnectionStateField = value;
                    this.RaisePropertyChanged("ConnectionState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] DiskFiles {
            get {
                return this.DiskFilesField;
            }
            set {
                if ((object.ReferenceEquals(this.DiskFilesField, value) != true)) {
                    this.DiskFilesField = value;
                    this.RaisePropertyChanged("DiskFiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GuestFullName {
            get {
                return this.GuestFullNameField;
            }
            set {
                if ((object.ReferenceEquals(this.GuestFullNameField, value) != true)) {
                    this.GuestFullNameField = value;
                    this.RaisePropertyChanged("GuestFullName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GuestID {
            get {
                return this.GuestIDField;
            }
            set {
                if ((object.ReferenceEquals(this.GuestIDField, value) != true)) {
                    this.GuestIDField = value;
                    this.RaisePropertyChanged("GuestID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVssEnabled {
            get {
                return this.IsVssEnabledField;
            }
            set {
                if ((this.IsVssEnabledField.Equals(value) != true)) {
                    this.IsVssEnabledField = value;
                    this.RaisePropertyChanged("IsVssEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LogDirectory {
            get {
                return this.LogDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this.LogDirectoryField, value) != true)) {
                    this.LogDirectoryField = value;
                    this.RaisePropertyChanged("LogDirectory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HostEntity ParentHostSystem {
            get {
                return this.ParentHostSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentHostSystemField, value) != true)) {
                    this.ParentHostSystemField = value;
                    this.RaisePropertyChanged("ParentHostSystem");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PowerStates PowerState {
            get {
                return this.PowerStateField;
            }
            set {
                if ((this.PowerStateField.Equals(value) != true)) {
                    this.PowerStateField = value;
                    this.RaisePropertyChanged("PowerState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Quiesce {
            get {
                return this.QuiesceField;
            }
            set {
                if ((this.QuiesceField.Equals(value) != true)) {
                    this.QuiesceField = value;
                    this.RaisePropertyChanged("Quiesce");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Snapshot RootSnapshot {
            get {
                return this.RootSnapshotField;
            }
            set {
                if ((object.ReferenceEquals(this.RootSnapshotField, value) != true)) {
                    this.RootSnapshotField = value;
                    this.RaisePropertyChanged("RootSnapshot");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SnapshotDirectory {
            get {
                return this.SnapshotDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this.SnapshotDirectoryField, value) != true)) {
                    this.SnapshotDirectoryField = value;
                    this.RaisePropertyChanged("SnapshotDirectory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SuspendDirectory {
            get {
                return this.SuspendDirectoryField;
            }
            set {
                if ((object.ReferenceEquals(this.SuspendDirectoryField, value) != true)) {
                    this.SuspendDirectoryField = value;
                    this.RaisePropertyChanged("SuspendDirectory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UUID {
            get {
                return this.UUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.UUIDField, value) != true)) {
                    this.UUIDField = value;
                    this.RaisePropertyChanged("UUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VMConfigName {
            get {
                return this.VMConfigNameField;
            }
            set {
                if ((object.ReferenceEquals(this.VMConfigNameField, value) != true)) {
                    this.VMConfigNameField = value;
                    this.RaisePropertyChanged("VMConfigName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VMConfigVersion {
            get {
                return this.VMConfigVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VMConfigVersionField, value) != true)) {
                    this.VMConfigVersionField = value;
                    this.RaisePropertyChanged("VMConfigVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VMPathName {
            get {
                return this.VMPathNameField;
            }
            set {
                if ((object.ReferenceEquals(this.VMPathNameField, value) != true)) {
                    this.VMPathNameField = value;
                    this.RaisePropertyChanged("VMPathName");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupGroupEntity", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Inventory")]
    public class BackupGroupEntity : Entity {
        
        [System.Runtime.Serialization.OptionalField()]
        private BackupGroupMemberEntity[] MembersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BackupGroupMemberEntity[] Members {
            get {
                return this.MembersField;
            }
            set {
                if ((object.ReferenceEquals(this.MembersField, value) != true)) {
                    this.MembersField = value;
                    this.RaisePropertyChanged("Members");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PhysicalMachineEntity", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Inventory")]
    public class PhysicalMachineEntity : Entity {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostEntity", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Inventory")]
    public class HostEntity : Entity {
        
        [System.Runtime.Serialization.OptionalField()]
        private HostConnectionStates ConnectionStateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string DomainNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private HostConnectionStates HostConnectionStateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Net.IPAddress[] IPAddressesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool MaintenanceModeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumCPUCoresField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumCPUPackagesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ProductLineIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string VersionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string[] VirtualMachineVirtualizationObjectRefIDsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HostConnectionStates ConnectionState {
            get {
                return this.ConnectionStateField;
            }
            set {
                if ((this.ConnectionStateField.Equals(value) != true)) {
                    this.ConnectionStateField = value;
                    this.RaisePropertyChanged("ConnectionState");
                }
            }
        }
        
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
        public HostConnectionStates HostConnectionState {
            get {
                return this.HostConnectionStateField;
            }
            set {
                if ((this.HostConnectionStateField.Equals(value) != true)) {
                    this.HostConnectionStateField = value;
                    this.RaisePropertyChanged("HostConnectionState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Net.IPAddress[] IPAddresses {
            get {
                return this.IPAddressesField;
            }
            set {
                if ((object.ReferenceEquals(this.IPAddressesField, value) != true)) {
                    this.IPAddressesField = value;
                    this.RaisePropertyChanged("IPAddresses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MaintenanceMode {
            get {
                return this.MaintenanceModeField;
            }
            set {
                if ((this.MaintenanceModeField.Equals(value) != true)) {
                    this.MaintenanceModeField = value;
                    this.RaisePropertyChanged("MaintenanceMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumCPUCores {
            get {
                return this.NumCPUCoresField;
            }
            set {
                if ((this.NumCPUCoresField.Equals(value) != true)) {
                    this.NumCPUCoresField = value;
                    this.RaisePropertyChanged("NumCPUCores");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumCPUPackages {
            get {
                return this.NumCPUPackagesField;
            }
            set {
                if ((this.NumCPUPackagesField.Equals(value) != true)) {
                    this.NumCPUPackagesField = value;
                    this.RaisePropertyChanged("NumCPUPackages");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductLineId {
            get {
                return this.ProductLineIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductLineIdField, value) != true)) {
                    this.ProductLineIdField = value;
                    this.RaisePropertyChanged("ProductLineId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.VersionField;
            }
            set {
                if ((object.ReferenceEquals(this.VersionField, value) != true)) {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] VirtualMachineVirtualizationObjectRefIDs {
            get {
                return this.VirtualMachineVirtualizationObjectRefIDsField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualMachineVirtualizationObjectRefIDsField, value) != true)) {
                    this.VirtualMachineVirtualizationObjectRefIDsField = value;
                    this.RaisePropertyChanged("VirtualMachineVirtualizationObjectRefIDs");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsBase", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsTimeout))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsResources))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsCatalog))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsGeneral))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsLicense))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsLinuxFLR))]
    public class ConfigOptionsBase : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private ConfigOptionsTypes ConfigOptionsTypeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string IdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ConfigOptionsTypes ConfigOptionsType {
            get {
                return this.ConfigOptionsTypeField;
            }
            set {
                if ((this.ConfigOptionsTypeField.Equals(value) != true)) {
                    this.ConfigOptionsTypeField = value;
                    this.RaisePropertyChanged("ConfigOptionsType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsResources", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsResources : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberTasksHostField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberTasksLUNField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberTasksLocalField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberTasksRepositoryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberTasksVAField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberTasksIxleVanField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksHost {
            get {
                return this.NumberTasksHostField;
            }
            set {
                if ((this.NumberTasksHostField.Equals(value) != true)) {
                    this.NumberTasksHostField = value;
                    this.RaisePropertyChanged("NumberTasksHost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksLUN {
            get {
                return this.NumberTasksLUNField;
            }
            set {
                if ((this.NumberTasksLUNField.Equals(value) != true)) {
                    this.NumberTasksLUNField = value;
                    this.RaisePropertyChanged("NumberTasksLUN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksLocal {
            get {
                return this.NumberTasksLocalField;
            }
            set {
                if ((this.NumberTasksLocalField.Equals(value) != true)) {
                    this.NumberTasksLocalField = value;
                    this.RaisePropertyChanged("NumberTasksLocal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksRepository {
            get {
                return this.NumberTasksRepositoryField;
            }
            set {
                if ((this.NumberTasksRepositoryField.Equals(value) != true)) {
                    this.NumberTasksRepositoryField = value;
                    this.RaisePropertyChanged("NumberTasksRepository");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksVA {
            get {
                return this.NumberTasksVAField;
            }
            set {
                if ((this.NumberTasksVAField.Equals(value) != true)) {
                    this.NumberTasksVAField = value;
                    this.RaisePropertyChanged("NumberTasksVA");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberTasksIxleVan {
            get {
                return this.NumberTasksIxleVanField;
            }
            set {
                if ((this.NumberTasksIxleVanField.Equals(value) != true)) {
                    this.NumberTasksIxleVanField = value;
                    this.RaisePropertyChanged("NumberTasksIxleVan");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsAddressBook", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsAddressBook : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string EmailField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string NameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsCatalog", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsCatalog : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private bool CatalogEnabledField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CatalogEnabled {
            get {
                return this.CatalogEnabledField;
            }
            set {
                if ((this.CatalogEnabledField.Equals(value) != true)) {
                    this.CatalogEnabledField = value;
                    this.RaisePropertyChanged("CatalogEnabled");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsDatabase", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsDatabase : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private string ServerField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string UserField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Server {
            get {
                return this.ServerField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerField, value) != true)) {
                    this.ServerField = value;
                    this.RaisePropertyChanged("Server");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string User {
            get {
                return this.UserField;
            }
            set {
                if ((object.ReferenceEquals(this.UserField, value) != true)) {
                    this.UserField = value;
                    this.RaisePropertyChanged("User");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsEmail", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsEmail : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private string FromEmailField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool LimitEmailNotificationsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int PortField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string SMTPServerField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FromEmail {
            get {
                return this.FromEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.FromEmailField, value) != true)) {
                    this.FromEmailField = value;
                    this.RaisePropertyChanged("FromEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LimitEmailNotifications {
            get {
                return this.LimitEmailNotificationsField;
            }
            set {
                if ((this.LimitEmailNotificationsField.Equals(value) != true)) {
                    this.LimitEmailNotificationsField = value;
                    this.RaisePropertyChanged("LimitEmailNotifications");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Port {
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
        public string SMTPServer {
            get {
                return this.SMTPServerField;
            }
            set {
                if ((object.ReferenceEquals(this.SMTPServerField, value) != true)) {
                    this.SMTPServerField = value;
                    this.RaisePropertyChanged("SMTPServer");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsLinuxFLR", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsLinuxFLR : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private string VirtualApplianceUUIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VirtualApplianceUUID {
            get {
                return this.VirtualApplianceUUIDField;
            }
            set {
                if ((object.Equals(this.VirtualApplianceUUIDField, value) != true)) {
                    this.VirtualApplianceUUIDField = value;
                    this.RaisePropertyChanged("VirtualApplianceUUID");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsTimeout", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsTimeout : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private int TaskTimeoutField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TaskTimeout {
            get {
                return this.TaskTimeoutField;
            }
            set {
                if ((object.Equals(this.TaskTimeoutField, value) != true)) {
                    this.TaskTimeoutField = value;
                    this.RaisePropertyChanged("TaskTimeout");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsGeneral", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsGeneral : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private bool FirstTimeRunField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int MinimumSpaceHostField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FirstTimeRun {
            get {
                return this.FirstTimeRunField;
            }
            set {
                if ((this.FirstTimeRunField.Equals(value) != true)) {
                    this.FirstTimeRunField = value;
                    this.RaisePropertyChanged("FirstTimeRun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MinimumSpaceHost {
            get {
                return this.MinimumSpaceHostField;
            }
            set {
                if ((this.MinimumSpaceHostField.Equals(value) != true)) {
                    this.MinimumSpaceHostField = value;
                    this.RaisePropertyChanged("MinimumSpaceHost");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfigOptionsLicense", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.Common")]
    public class ConfigOptionsLicense : ConfigOptionsBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberCPUSocketsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberLicensesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int NumberLicensesAvailableField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberCPUSockets {
            get {
                return this.NumberCPUSocketsField;
            }
            set {
                if ((this.NumberCPUSocketsField.Equals(value) != true)) {
                    this.NumberCPUSocketsField = value;
                    this.RaisePropertyChanged("NumberCPUSockets");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberLicenses {
            get {
                return this.NumberLicensesField;
            }
            set {
                if ((this.NumberLicensesField.Equals(value) != true)) {
                    this.NumberLicensesField = value;
                    this.RaisePropertyChanged("NumberLicenses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberLicensesAvailable {
            get {
                return this.NumberLicensesAvailableField;
            }
            set {
                if ((this.NumberLicensesAvailableField.Equals(value) != true)) {
                    this.NumberLicensesAvailableField = value;
                    this.RaisePropertyChanged("NumberLicensesAvailable");
                }
            }
        }
    }
}

#pragma warning restore 1591
