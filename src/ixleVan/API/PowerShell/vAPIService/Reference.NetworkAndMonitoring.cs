namespace ixleVan.API.PowerShell.vAPIService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Network", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Common")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.BackupFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.RestoreJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Restore.RestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsResources))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsAddressBook))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsCatalog))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsGeneral))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsLicense))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsLinuxFLR))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsTimeout))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsAddressBook[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.Common.VMDisks[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.Common.VMDisks))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.CatalogService.CatalogSearch[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.CatalogService.CatalogSearch))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Replication.VMReplicationTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Replication.ReplicationJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.VirtualAppliance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConnection[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConnection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeployment))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.VirtualAppliance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConfig[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.TemplateTransport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.VirtualApplianceService.TemplateTransport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.ManifestFileDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Backup.VMBackupTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Backup.BackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.RepositoryService.LinuxFLRConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.RepositoryService.ManifestFile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.RepositoryService.FileMapEntryLine[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.RepositoryService.FileMapEntryLine))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.InventorySourceTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SavePointDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SavePointDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.VMEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.VMEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Entity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Entity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.EntityType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.BackupGroupEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.BackupGroupMemberEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.BackupGroupMemberEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.PhysicalMachineEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.HostEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Inventory.PowerStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Snapshot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Snapshot[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.BackupGroupEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.TransportType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.TransportType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.JobTemplate[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.JobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Job.JobActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Job.JobType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Schedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.DaysOfWeek))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.FirstDayOfWeekSetting))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Job.RecurrenceType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.DaysOfMonth))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Job.ScheduleRangeLimitType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Job.ScheduleType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.BackupJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.TransportConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.Connection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Job.RestoreFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.RestoreSavePoint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.RestoreSavePoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.NetworkAdapter[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.NetworkAdapter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ReplicationJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Job.ReplicationFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Job.ReplicationTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Repository[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Repository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Storage.RepositoryType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.SftpRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.CifsRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.FtpRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.NfsRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.NvsdRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.DdbRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.SavePoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.SavePoint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Storage.SavePointType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.Common.DTO.DTOBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.Common.DTO.DTOState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.IPAddress[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.IPAddress))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.HostConnectionStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.VMConnectionStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Datastore))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.MonitoringLogEntry[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.MonitoringLogEntry))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.SpaceSavingTechnologyType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.VMAdapter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.VMAdapter[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.VMDisk[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.VMDisk))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.VMVirtualDiskMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.VMDiskTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, bool>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Restore.VMRestoreTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.DiskMapping[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.DiskMapping))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.NetworkMapping[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.NetworkMapping))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.Connection[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Network[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.Datastore[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.CatalogMatchType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConfigOptionsTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.Common.Enumerations.ImportOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.Common.Enumerations.JobStateType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.Common.Enumerations.JobStatusType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.Common.Enumerations.TaskStateType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.Common.Enumerations.TaskStatusType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.Common.Enumerations.TaskType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.VAPIFaultContract))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.ConnectableType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ushort[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, ixleVan.API.PowerShell.vAPIService.Datastore>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.Sockets.AddressFamily))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Job[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Job))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Task[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Task))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.TaskStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.TaskStatus[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.SavePointTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Types.Common.PhysicalDiskMap))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.PhysicalDisk[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.PhysicalDisk))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.PhysicalDiskPartition[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.PowerShell.vAPIService.PhysicalDiskPartition))]
    public partial class Network : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool AccessibleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object TagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VirtualizationObjectRefIDField;
        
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
        public bool Accessible {
            get {
                return this.AccessibleField;
            }
            set {
                if ((this.AccessibleField.Equals(value) != true)) {
                    this.AccessibleField = value;
                    this.RaisePropertyChanged("Accessible");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Tag {
            get {
                return this.TagField;
            }
            set {
                if ((object.ReferenceEquals(this.TagField, value) != true)) {
                    this.TagField = value;
                    this.RaisePropertyChanged("Tag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VirtualizationObjectRefID {
            get {
                return this.VirtualizationObjectRefIDField;
            }
            set {
                if ((object.ReferenceEquals(this.VirtualizationObjectRefIDField, value) != true)) {
                    this.VirtualizationObjectRefIDField = value;
                    this.RaisePropertyChanged("VirtualizationObjectRefID");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonitoringLogEntry", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Common")]
    [System.SerializableAttribute()]
    public partial class MonitoringLogEntry : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long EventIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MachineNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SourceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TimeCreatedField;
        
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
        public long EventId {
            get {
                return this.EventIdField;
            }
            set {
                if ((this.EventIdField.Equals(value) != true)) {
                    this.EventIdField = value;
                    this.RaisePropertyChanged("EventId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MachineName {
            get {
                return this.MachineNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MachineNameField, value) != true)) {
                    this.MachineNameField = value;
                    this.RaisePropertyChanged("MachineName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeCreated {
            get {
                return this.TimeCreatedField;
            }
            set {
                if ((this.TimeCreatedField.Equals(value) != true)) {
                    this.TimeCreatedField = value;
                    this.RaisePropertyChanged("TimeCreated");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VMAdapter", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Common")]
    [System.SerializableAttribute()]
    public partial class VMAdapter : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DeviceKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LabelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string addressTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string macAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool wakeOnLanEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool wakeOnLanEnabledSpecifiedField;
        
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
        public int DeviceKey {
            get {
                return this.DeviceKeyField;
            }
            set {
                if ((this.DeviceKeyField.Equals(value) != true)) {
                    this.DeviceKeyField = value;
                    this.RaisePropertyChanged("DeviceKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Label {
            get {
                return this.LabelField;
            }
            set {
                if ((object.ReferenceEquals(this.LabelField, value) != true)) {
                    this.LabelField = value;
                    this.RaisePropertyChanged("Label");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string addressType {
            get {
                return this.addressTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.addressTypeField, value) != true)) {
                    this.addressTypeField = value;
                    this.RaisePropertyChanged("addressType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string macAddress {
            get {
                return this.macAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.macAddressField, value) != true)) {
                    this.macAddressField = value;
                    this.RaisePropertyChanged("macAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool wakeOnLanEnabled {
            get {
                return this.wakeOnLanEnabledField;
            }
            set {
                if ((this.wakeOnLanEnabledField.Equals(value) != true)) {
                    this.wakeOnLanEnabledField = value;
                    this.RaisePropertyChanged("wakeOnLanEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool wakeOnLanEnabledSpecified {
            get {
                return this.wakeOnLanEnabledSpecifiedField;
            }
            set {
                if ((this.wakeOnLanEnabledSpecifiedField.Equals(value) != true)) {
                    this.wakeOnLanEnabledSpecifiedField = value;
                    this.RaisePropertyChanged("wakeOnLanEnabledSpecified");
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
}
