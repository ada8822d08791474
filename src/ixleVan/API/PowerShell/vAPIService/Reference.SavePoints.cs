namespace ixleVan.API.PowerShell.vAPIService {
    using System.Runtime.Serialization;
    using System;
    using DiskMapping = ixleVan.API.Types.Common.DiskMapping;
    using NetworkMapping = ixleVan.API.Types.Common.NetworkMapping;
    using VMDisks = ixleVan.API.Services.Common.VMDisks;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreSavePoint", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    [System.SerializableAttribute()]
    public partial class RestoreSavePoint : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, ixleVan.API.PowerShell.vAPIService.Datastore> DiskMappingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.NetworkAdapter[] NetworkMappingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.Repository RepositoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.SavePoint SavePointField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.Datastore TargetDatastoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.HostEntity TargetHostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Common.Connection TargetHostConnectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TargetHostConnectionPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TargetHostConnectionRootPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TargetVirtualMachineNameField;
        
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
        public System.Collections.Generic.Dictionary<string, ixleVan.API.PowerShell.vAPIService.Datastore> DiskMapping {
            get {
                return this.DiskMappingField;
            }
            set {
                if ((object.ReferenceEquals(this.DiskMappingField, value) != true)) {
                    this.DiskMappingField = value;
                    this.RaisePropertyChanged("DiskMapping");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.NetworkAdapter[] NetworkMapping {
            get {
                return this.NetworkMappingField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkMappingField, value) != true)) {
                    this.NetworkMappingField = value;
                    this.RaisePropertyChanged("NetworkMapping");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.Repository Repository {
            get {
                return this.RepositoryField;
            }
            set {
                if ((object.ReferenceEquals(this.RepositoryField, value) != true)) {
                    this.RepositoryField = value;
                    this.RaisePropertyChanged("Repository");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.SavePoint SavePoint {
            get {
                return this.SavePointField;
            }
            set {
                if ((object.ReferenceEquals(this.SavePointField, value) != true)) {
                    this.SavePointField = value;
                    this.RaisePropertyChanged("SavePoint");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.Datastore TargetDatastore {
            get {
                return this.TargetDatastoreField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetDatastoreField, value) != true)) {
                    this.TargetDatastoreField = value;
                    this.RaisePropertyChanged("TargetDatastore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.HostEntity TargetHost {
            get {
                return this.TargetHostField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetHostField, value) != true)) {
                    this.TargetHostField = value;
                    this.RaisePropertyChanged("TargetHost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Common.Connection TargetHostConnection {
            get {
                return this.TargetHostConnectionField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetHostConnectionField, value) != true)) {
                    this.TargetHostConnectionField = value;
                    this.RaisePropertyChanged("TargetHostConnection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetHostConnectionPassword {
            get {
                return this.TargetHostConnectionPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetHostConnectionPasswordField, value) != true)) {
                    this.TargetHostConnectionPasswordField = value;
                    this.RaisePropertyChanged("TargetHostConnectionPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetHostConnectionRootPassword {
            get {
                return this.TargetHostConnectionRootPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetHostConnectionRootPasswordField, value) != true)) {
                    this.TargetHostConnectionRootPasswordField = value;
                    this.RaisePropertyChanged("TargetHostConnectionRootPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetVirtualMachineName {
            get {
                return this.TargetVirtualMachineNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetVirtualMachineNameField, value) != true)) {
                    this.TargetVirtualMachineNameField = value;
                    this.RaisePropertyChanged("TargetVirtualMachineName");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="NetworkAdapter", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    [System.SerializableAttribute()]
    public partial class NetworkAdapter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.Network NetworkField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.VMAdapter VmAdapterField;
        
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
        public ixleVan.API.PowerShell.vAPIService.Network Network {
            get {
                return this.NetworkField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkField, value) != true)) {
                    this.NetworkField = value;
                    this.RaisePropertyChanged("Network");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.VMAdapter VmAdapter {
            get {
                return this.VmAdapterField;
            }
            set {
                if ((object.ReferenceEquals(this.VmAdapterField, value) != true)) {
                    this.VmAdapterField = value;
                    this.RaisePropertyChanged("VmAdapter");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReplicationJobTemplate", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Job")]
    [System.SerializableAttribute()]
    public partial class ReplicationJobTemplate : ixleVan.API.PowerShell.vAPIService.JobTemplate {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Common.DiskMapping[] DiskMappingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Job.ReplicationFlags FlagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryNodeNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryNodeVirtualizationObjectIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastSnapshotUuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Common.NetworkMapping[] NetworkMappingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PrimaryTargetDatastoreUuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReplicaTemplateNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Job.ReplicationTypes ReplicationTechnologyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SeededVirtualMachineUuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid SourceConnectionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SourceVirtualMachineUuidField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid TargetHostConnectionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid TargetVcConnectionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.TransportType[] TransportFailoverField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Common.DiskMapping[] DiskMappings {
            get {
                return this.DiskMappingsField;
            }
            set {
                if ((object.ReferenceEquals(this.DiskMappingsField, value) != true)) {
                    this.DiskMappingsField = value;
                    this.RaisePropertyChanged("DiskMappings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Job.ReplicationFlags Flags {
            get {
                return this.FlagsField;
            }
            set {
                if ((this.FlagsField.Equals(value) != true)) {
                    this.FlagsField = value;
                    this.RaisePropertyChanged("Flags");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryNodeName {
            get {
                return this.InventoryNodeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryNodeNameField, value) != true)) {
                    this.InventoryNodeNameField = value;
                    this.RaisePropertyChanged("InventoryNodeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryNodeVirtualizationObjectId {
            get {
                return this.InventoryNodeVirtualizationObjectIdField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryNodeVirtualizationObjectIdField, value) != true)) {
                    this.InventoryNodeVirtualizationObjectIdField = value;
                    this.RaisePropertyChanged("InventoryNodeVirtualizationObjectId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastSnapshotUuid {
            get {
                return this.LastSnapshotUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.LastSnapshotUuidField, value) != true)) {
                    this.LastSnapshotUuidField = value;
                    this.RaisePropertyChanged("LastSnapshotUuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Common.NetworkMapping[] NetworkMappings {
            get {
                return this.NetworkMappingsField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkMappingsField, value) != true)) {
                    this.NetworkMappingsField = value;
                    this.RaisePropertyChanged("NetworkMappings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrimaryTargetDatastoreUuid {
            get {
                return this.PrimaryTargetDatastoreUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.PrimaryTargetDatastoreUuidField, value) != true)) {
                    this.PrimaryTargetDatastoreUuidField = value;
                    this.RaisePropertyChanged("PrimaryTargetDatastoreUuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReplicaTemplateName {
            get {
                return this.ReplicaTemplateNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ReplicaTemplateNameField, value) != true)) {
                    this.ReplicaTemplateNameField = value;
                    this.RaisePropertyChanged("ReplicaTemplateName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Job.ReplicationTypes ReplicationTechnologyType {
            get {
                return this.ReplicationTechnologyTypeField;
            }
            set {
                if ((this.ReplicationTechnologyTypeField.Equals(value) != true)) {
                    this.ReplicationTechnologyTypeField = value;
                    this.RaisePropertyChanged("ReplicationTechnologyType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SeededVirtualMachineUuid {
            get {
                return this.SeededVirtualMachineUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.SeededVirtualMachineUuidField, value) != true)) {
                    this.SeededVirtualMachineUuidField = value;
                    this.RaisePropertyChanged("SeededVirtualMachineUuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SourceConnectionId {
            get {
                return this.SourceConnectionIdField;
            }
            set {
                if ((this.SourceConnectionIdField.Equals(value) != true)) {
                    this.SourceConnectionIdField = value;
                    this.RaisePropertyChanged("SourceConnectionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SourceVirtualMachineUuid {
            get {
                return this.SourceVirtualMachineUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceVirtualMachineUuidField, value) != true)) {
                    this.SourceVirtualMachineUuidField = value;
                    this.RaisePropertyChanged("SourceVirtualMachineUuid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TargetHostConnectionId {
            get {
                return this.TargetHostConnectionIdField;
            }
            set {
                if ((this.TargetHostConnectionIdField.Equals(value) != true)) {
                    this.TargetHostConnectionIdField = value;
                    this.RaisePropertyChanged("TargetHostConnectionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TargetVcConnectionId {
            get {
                return this.TargetVcConnectionIdField;
            }
            set {
                if ((this.TargetVcConnectionIdField.Equals(value) != true)) {
                    this.TargetVcConnectionIdField = value;
                    this.RaisePropertyChanged("TargetVcConnectionId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.TransportType[] TransportFailover {
            get {
                return this.TransportFailoverField;
            }
            set {
                if ((object.ReferenceEquals(this.TransportFailoverField, value) != true)) {
                    this.TransportFailoverField = value;
                    this.RaisePropertyChanged("TransportFailover");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SavePoint", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Storage")]
    [System.SerializableAttribute()]
    public partial class SavePoint : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.SavePoint[] ChildrenField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime EndTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasCatalogDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.Guid> InventorySourceIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventorySourceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDeletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid RepositoryIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.Guid> RootSavePointIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Storage.SavePointType SavePointTypeIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SizeInMbOriginalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SizeInMbStoredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Common.SpaceSavingTechnologyType SpaceSavingTechTypeIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.PowerShell.vAPIService.VMAdapter[] VMAdaptersField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ixleVan.API.Types.Common.VMDisk[] VMDisksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VMPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VmNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VmUuidField;
        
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
        public ixleVan.API.PowerShell.vAPIService.SavePoint[] Children {
            get {
                return this.ChildrenField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildrenField, value) != true)) {
                    this.ChildrenField = value;
                    this.RaisePropertyChanged("Children");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndTime {
            get {
                return this.EndTimeField;
            }
            set {
                if ((this.EndTimeField.Equals(value) != true)) {
                    this.EndTimeField = value;
                    this.RaisePropertyChanged("EndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FileNameField, value) != true)) {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasCatalogData {
            get {
                return this.HasCatalogDataField;
            }
            set {
                if ((this.HasCatalogDataField.Equals(value) != true)) {
                    this.HasCatalogDataField = value;
                    this.RaisePropertyChanged("HasCatalogData");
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
        public System.Nullable<System.Guid> InventorySourceID {
            get {
                return this.InventorySourceIDField;
            }
            set {
                if ((this.InventorySourceIDField.Equals(value) != true)) {
                    this.InventorySourceIDField = value;
                    this.RaisePropertyChanged("InventorySourceID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventorySourceName {
            get {
                return this.InventorySourceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.InventorySourceNameField, value) != true)) {
                    this.InventorySourceNameField = value;
                    this.RaisePropertyChanged("InventorySourceName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeleted {
            get {
                return this.IsDeletedField;
            }
            set {
                if ((this.IsDeletedField.Equals(value) != true)) {
                    this.IsDeletedField = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid RepositoryID {
            get {
                return this.RepositoryIDField;
            }
            set {
                if ((this.RepositoryIDField.Equals(value) != true)) {
                    this.RepositoryIDField = value;
                    this.RaisePropertyChanged("RepositoryID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> RootSavePointID {
            get {
                return this.RootSavePointIDField;
            }
            set {
                if ((this.RootSavePointIDField.Equals(value) != true)) {
                    this.RootSavePointIDField = value;
                    this.RaisePropertyChanged("RootSavePointID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Storage.SavePointType SavePointTypeID {
            get {
                return this.SavePointTypeIDField;
            }
            set {
                if ((this.SavePointTypeIDField.Equals(value) != true)) {
                    this.SavePointTypeIDField = value;
                    this.RaisePropertyChanged("SavePointTypeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SizeInMbOriginal {
            get {
                return this.SizeInMbOriginalField;
            }
            set {
                if ((this.SizeInMbOriginalField.Equals(value) != true)) {
                    this.SizeInMbOriginalField = value;
                    this.RaisePropertyChanged("SizeInMbOriginal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SizeInMbStored {
            get {
                return this.SizeInMbStoredField;
            }
            set {
                if ((this.SizeInMbStoredField.Equals(value) != true)) {
                    this.SizeInMbStoredField = value;
                    this.RaisePropertyChanged("SizeInMbStored");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Common.SpaceSavingTechnologyType SpaceSavingTechTypeID {
            get {
                return this.SpaceSavingTechTypeIDField;
            }
            set {
                if ((this.SpaceSavingTechTypeIDField.Equals(value) != true)) {
                    this.SpaceSavingTechTypeIDField = value;
                    this.RaisePropertyChanged("SpaceSavingTechTypeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartTime {
            get {
                return this.StartTimeField;
            }
            set {
                if ((this.StartTimeField.Equals(value) != true)) {
                    this.StartTimeField = value;
                    this.RaisePropertyChanged("StartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.PowerShell.vAPIService.VMAdapter[] VMAdapters {
            get {
                return this.VMAdaptersField;
            }
            set {
                if ((object.ReferenceEquals(this.VMAdaptersField, value) != true)) {
                    this.VMAdaptersField = value;
                    this.RaisePropertyChanged("VMAdapters");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ixleVan.API.Types.Common.VMDisk[] VMDisks {
            get {
                return this.VMDisksField;
            }
            set {
                if ((object.ReferenceEquals(this.VMDisksField, value) != true)) {
                    this.VMDisksField = value;
                    this.RaisePropertyChanged("VMDisks");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VMPath {
            get {
                return this.VMPathField;
            }
            set {
                if ((object.ReferenceEquals(this.VMPathField, value) != true)) {
                    this.VMPathField = value;
                    this.RaisePropertyChanged("VMPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VmName {
            get {
                return this.VmNameField;
            }
            set {
                if ((object.ReferenceEquals(this.VmNameField, value) != true)) {
                    this.VmNameField = value;
                    this.RaisePropertyChanged("VmName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VmUuid {
            get {
                return this.VmUuidField;
            }
            set {
                if ((object.ReferenceEquals(this.VmUuidField, value) != true)) {
                    this.VmUuidField = value;
                    this.RaisePropertyChanged("VmUuid");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
