namespace ixleVan.API.PowerShell.vAPIService {
    using System.Runtime.Serialization;
    using BackupJob = ixleVan.API.Services.JobService.Backup.BackupJob;
    using CatalogSearch = ixleVan.API.Services.CatalogService.CatalogSearch;
    using Connection = ixleVan.API.Types.Common.Connection;
    using DiskMapping = ixleVan.API.Types.Common.DiskMapping;
    using FileMapEntryLine = ixleVan.API.Services.RepositoryService.FileMapEntryLine;
    using ImportOptions = ixleVan.API.Services.Common.Enumerations.ImportOptions;
    using Job = ixleVan.API.Services.JobService.Job;
    using JobActionType = ixleVan.API.Types.Job.JobActionType;
    using JobStateType = ixleVan.API.Services.Common.Enumerations.JobStateType;
    using JobStatusType = ixleVan.API.Services.Common.Enumerations.JobStatusType;
    using JobType = ixleVan.API.Types.Job.JobType;
    using LinuxFLRConfig = ixleVan.API.Services.RepositoryService.LinuxFLRConfig;
    using ManifestFile = ixleVan.API.Services.RepositoryService.ManifestFile;
    using NetworkMapping = ixleVan.API.Types.Common.NetworkMapping;
    using PhysicalDiskMap = ixleVan.API.Types.Common.PhysicalDiskMap;
    using PowerStates = ixleVan.API.Types.Inventory.PowerStates;
    using RecurrenceType = ixleVan.API.Types.Job.RecurrenceType;
    using ReplicationFlags = ixleVan.API.Types.Job.ReplicationFlags;
    using ReplicationJob = ixleVan.API.Services.JobService.Replication.ReplicationJob;
    using ReplicationTypes = ixleVan.API.Types.Job.ReplicationTypes;
    using RepositoryType = ixleVan.API.Types.Storage.RepositoryType;
    using RestoreFlags = ixleVan.API.Types.Job.RestoreFlags;
    using SavePointType = ixleVan.API.Types.Storage.SavePointType;
    using ScheduleRangeLimitType = ixleVan.API.Types.Job.ScheduleRangeLimitType;
    using ScheduleType = ixleVan.API.Types.Job.ScheduleType;
    using SpaceSavingTechnologyType = ixleVan.API.Types.Common.SpaceSavingTechnologyType;
    using Task = ixleVan.API.Services.JobService.Task;
    using TaskStateType = ixleVan.API.Services.Common.Enumerations.TaskStateType;
    using TaskStatus = ixleVan.API.Services.JobService.TaskStatus;
    using TaskStatusType = ixleVan.API.Services.Common.Enumerations.TaskStatusType;
    using TaskType = ixleVan.API.Services.Common.Enumerations.TaskType;
    using TemplateTransport = ixleVan.API.Services.VirtualApplianceService.TemplateTransport;
    using VMBackupTask = ixleVan.API.Services.JobService.Backup.VMBackupTask;
    using VMConnectionStates = ixleVan.API.Types.Common.VMConnectionStates;
    using VMDisk = ixleVan.API.Types.Common.VMDisk;
    using VMDiskTypes = ixleVan.API.Types.Common.VMDiskTypes;
    using VMDisks = ixleVan.API.Services.Common.VMDisks;
    using VMReplicationTask = ixleVan.API.Services.JobService.Replication.VMReplicationTask;
    using VMVirtualDiskMode = ixleVan.API.Types.Common.VMVirtualDiskMode;
    using VirtualAppliance = ixleVan.API.Services.VirtualApplianceService.VirtualAppliance;
    using VirtualApplianceConfig = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConfig;
    using VirtualApplianceConnection = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConnection;
    using VirtualApplianceDeployment = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeployment;
    using VirtualApplianceDeploymentStatus = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Entity", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Inventory")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupGroupEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhysicalMachineEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HostEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsResources))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsAddressBook))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsCatalog))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsGeneral))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsLicense))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsLinuxFLR))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsTimeout))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsAddressBook[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMDisks[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMDisks))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Restore.RestoreJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CatalogSearch[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CatalogSearch))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMReplicationTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualAppliance))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualApplianceConnection[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualApplianceConnection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualApplianceDeployment))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualApplianceDeploymentStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualAppliance[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualApplianceConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualApplianceConfig[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TemplateTransport[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TemplateTransport))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.ManifestFileDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMBackupTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LinuxFLRConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManifestFile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FileMapEntryLine[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FileMapEntryLine))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.InventorySourceTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SavePointDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SavePointDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Entity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupGroupMemberEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupGroupMemberEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PowerStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Snapshot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Snapshot[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupGroupEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TransportType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TransportType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobTemplate[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Schedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DaysOfWeek))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FirstDayOfWeekSetting))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RecurrenceType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DaysOfMonth))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleRangeLimitType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TransportConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreSavePoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreSavePoint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NetworkAdapter[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NetworkAdapter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Repository[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Repository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RepositoryType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SftpRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CifsRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FtpRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NfsRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NvsdRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DdbRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavePoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavePoint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavePointType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.Common.DTO.DTOBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.Common.DTO.DTOState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.IPAddress[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.IPAddress))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HostConnectionStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMConnectionStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Datastore))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Network))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MonitoringLogEntry[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MonitoringLogEntry))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SpaceSavingTechnologyType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMAdapter[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMAdapter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMDisk[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMDisk))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMVirtualDiskMode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMDiskTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Connection))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConnectableType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DiskMapping[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DiskMapping))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NetworkMapping[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NetworkMapping))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Connection[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Network[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Datastore[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CatalogMatchType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ImportOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobStateType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobStatusType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStateType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStatusType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VAPIFaultContract))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, bool>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ushort[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Datastore>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.Sockets.AddressFamily))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Job[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Job))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Task[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Task))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStatus[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.SavePointTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhysicalDiskMap))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhysicalDisk[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhysicalDisk))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhysicalDiskPartition[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PhysicalDiskPartition))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Restore.VMRestoreTask))]
    [System.SerializableAttribute()]
    public class Entity : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Entity[] ChildEntitiesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EntityIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EntityType EntityTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OriginatingConnectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParentVirtualizationObjectRefIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object TagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UserVisibleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VirtualizationObjectRefIDField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Entity[] ChildEntities {
            get {
                return this.ChildEntitiesField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildEntitiesField, value) != true)) {
                    this.ChildEntitiesField = value;
                    this.RaisePropertyChanged("ChildEntities");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityId {
            get {
                return this.EntityIdField;
            }
            set {
                if ((object.ReferenceEquals(this.EntityIdField, value) != true)) {
                    this.EntityIdField = value;
                    this.RaisePropertyChanged("EntityId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityType EntityType {
            get {
                return this.EntityTypeField;
            }
            set {
                if ((this.EntityTypeField.Equals(value) != true)) {
                    this.EntityTypeField = value;
                    this.RaisePropertyChanged("EntityType");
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
        public string OriginatingConnection {
            get {
                return this.OriginatingConnectionField;
            }
            set {
                if ((object.ReferenceEquals(this.OriginatingConnectionField, value) != true)) {
                    this.OriginatingConnectionField = value;
                    this.RaisePropertyChanged("OriginatingConnection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentVirtualizationObjectRefID {
            get {
                return this.ParentVirtualizationObjectRefIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentVirtualizationObjectRefIDField, value) != true)) {
                    this.ParentVirtualizationObjectRefIDField = value;
                    this.RaisePropertyChanged("ParentVirtualizationObjectRefID");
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
        public bool UserVisible {
            get {
                return this.UserVisibleField;
            }
            set {
                if ((this.UserVisibleField.Equals(value) != true)) {
                    this.UserVisibleField = value;
                    this.RaisePropertyChanged("UserVisible");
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
}
