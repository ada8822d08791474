namespace ixleVan.API.PowerShell.vAPIService
{
    using System.Runtime.Serialization;
    using System;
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

    #region Types

    /// <summary>
    /// Represents a datastore
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="Datastore", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Types.Common")]
    [KnownTypeAttribute(typeof(ConfigOptionsBase))]
    [KnownTypeAttribute(typeof(ConfigOptionsResources))]
    [KnownTypeAttribute(typeof(ConfigOptionsAddressBook))]
    [KnownTypeAttribute(typeof(ConfigOptionsCatalog))]
    [KnownTypeAttribute(typeof(ConfigOptionsDatabase))]
    [KnownTypeAttribute(typeof(ConfigOptionsEmail))]
    [KnownTypeAttribute(typeof(ConfigOptionsGeneral))]
    [KnownTypeAttribute(typeof(ConfigOptionsLinuxFLR))]
    [KnownTypeAttribute(typeof(ConfigOptionsLicense))]
    [KnownTypeAttribute(typeof(ConfigOptionsTimeout))]
    [KnownTypeAttribute(typeof(ConfigOptionsAddressBook[]))]
    [KnownTypeAttribute(typeof(VMDisks[]))]
    [KnownTypeAttribute(typeof(VMDisks))]
    [KnownTypeAttribute(typeof(CatalogSearch[]))]
    [KnownTypeAttribute(typeof(CatalogSearch))]
    [KnownTypeAttribute(typeof(VMReplicationTask))]
    [KnownTypeAttribute(typeof(ReplicationJob))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes))]
    [KnownTypeAttribute(typeof(VirtualAppliance))]
    [KnownTypeAttribute(typeof(VirtualApplianceConnection[]))]
    [KnownTypeAttribute(typeof(VirtualApplianceConnection))]
    [KnownTypeAttribute(typeof(VirtualApplianceDeployment))]
    [KnownTypeAttribute(typeof(VirtualApplianceDeploymentStatus))]
    [KnownTypeAttribute(typeof(VirtualAppliance[]))]
    [KnownTypeAttribute(typeof(VirtualApplianceConfig))]
    [KnownTypeAttribute(typeof(VirtualApplianceConfig[]))]
    [KnownTypeAttribute(typeof(TemplateTransport[]))]
    [KnownTypeAttribute(typeof(TemplateTransport))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.ManifestFileDTO))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry[]))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry))]
    [KnownTypeAttribute(typeof(VMBackupTask))]
    [KnownTypeAttribute(typeof(BackupJob))]
    [KnownTypeAttribute(typeof(LinuxFLRConfig))]
    [KnownTypeAttribute(typeof(ManifestFile))]
    [KnownTypeAttribute(typeof(FileMapEntryLine[]))]
    [KnownTypeAttribute(typeof(FileMapEntryLine))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.InventorySourceTypes))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SavePointDTO))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SavePointDTO[]))]
    [KnownTypeAttribute(typeof(VMEntity[]))]
    [KnownTypeAttribute(typeof(VMEntity))]
    [KnownTypeAttribute(typeof(Entity))]
    [KnownTypeAttribute(typeof(Entity[]))]
    [KnownTypeAttribute(typeof(EntityType))]
    [KnownTypeAttribute(typeof(BackupGroupEntity))]
    [KnownTypeAttribute(typeof(BackupGroupMemberEntity[]))]
    [KnownTypeAttribute(typeof(BackupGroupMemberEntity))]
    [KnownTypeAttribute(typeof(PhysicalMachineEntity))]
    [KnownTypeAttribute(typeof(HostEntity))]
    [KnownTypeAttribute(typeof(PowerStates))]
    [KnownTypeAttribute(typeof(Snapshot))]
    [KnownTypeAttribute(typeof(Snapshot[]))]
    [KnownTypeAttribute(typeof(BackupGroupEntity[]))]
    [KnownTypeAttribute(typeof(TransportType[]))]
    [KnownTypeAttribute(typeof(TransportType))]
    [KnownTypeAttribute(typeof(JobTemplate[]))]
    [KnownTypeAttribute(typeof(JobTemplate))]
    [KnownTypeAttribute(typeof(JobActionType))]
    [KnownTypeAttribute(typeof(JobType))]
    [KnownTypeAttribute(typeof(Schedule))]
    [KnownTypeAttribute(typeof(DaysOfWeek))]
    [KnownTypeAttribute(typeof(FirstDayOfWeekSetting))]
    [KnownTypeAttribute(typeof(RecurrenceType))]
    [KnownTypeAttribute(typeof(DaysOfMonth))]
    [KnownTypeAttribute(typeof(ScheduleRangeLimitType))]
    [KnownTypeAttribute(typeof(ScheduleType))]
    [KnownTypeAttribute(typeof(BackupJobTemplate))]
    [KnownTypeAttribute(typeof(BackupFlags))]
    [KnownTypeAttribute(typeof(TransportConfiguration))]
    [KnownTypeAttribute(typeof(RestoreJobTemplate))]
    [KnownTypeAttribute(typeof(RestoreFlags))]
    [KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Restore.RestoreJob))]
    [KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Restore.VMRestoreTask))]
    [KnownTypeAttribute(typeof(RestoreSavePoint[]))]
    [KnownTypeAttribute(typeof(RestoreSavePoint))]
    [KnownTypeAttribute(typeof(NetworkAdapter[]))]
    [KnownTypeAttribute(typeof(NetworkAdapter))]
    [KnownTypeAttribute(typeof(ReplicationJobTemplate))]
    [KnownTypeAttribute(typeof(ReplicationFlags))]
    [KnownTypeAttribute(typeof(ReplicationTypes))]
    [KnownTypeAttribute(typeof(Repository[]))]
    [KnownTypeAttribute(typeof(Repository))]
    [KnownTypeAttribute(typeof(RepositoryType))]
    [KnownTypeAttribute(typeof(SftpRepository))]
    [KnownTypeAttribute(typeof(CifsRepository))]
    [KnownTypeAttribute(typeof(FtpRepository))]
    [KnownTypeAttribute(typeof(NfsRepository))]
    [KnownTypeAttribute(typeof(NvsdRepository))]
    [KnownTypeAttribute(typeof(DdbRepository))]
    [KnownTypeAttribute(typeof(SavePoint))]
    [KnownTypeAttribute(typeof(SavePoint[]))]
    [KnownTypeAttribute(typeof(SavePointType))]
    [KnownTypeAttribute(typeof(Zalvitec.Common.DTO.DTOBase))]
    [KnownTypeAttribute(typeof(Zalvitec.Common.DTO.DTOState))]
    [KnownTypeAttribute(typeof(System.Net.IPAddress[]))]
    [KnownTypeAttribute(typeof(System.Net.IPAddress))]
    [KnownTypeAttribute(typeof(HostConnectionStates))]
    [KnownTypeAttribute(typeof(VMConnectionStates))]
    [KnownTypeAttribute(typeof(Network))]
    [KnownTypeAttribute(typeof(MonitoringLogEntry[]))]
    [KnownTypeAttribute(typeof(MonitoringLogEntry))]
    [KnownTypeAttribute(typeof(SpaceSavingTechnologyType))]
    [KnownTypeAttribute(typeof(VMAdapter))]
    [KnownTypeAttribute(typeof(VMAdapter[]))]
    [KnownTypeAttribute(typeof(VMDisk[]))]
    [KnownTypeAttribute(typeof(VMDisk))]
    [KnownTypeAttribute(typeof(VMVirtualDiskMode))]
    [KnownTypeAttribute(typeof(VMDiskTypes))]
    [KnownTypeAttribute(typeof(Connection))]
    [KnownTypeAttribute(typeof(ConnectableType))]
    [KnownTypeAttribute(typeof(DiskMapping[]))]
    [KnownTypeAttribute(typeof(DiskMapping))]
    [KnownTypeAttribute(typeof(NetworkMapping[]))]
    [KnownTypeAttribute(typeof(NetworkMapping))]
    [KnownTypeAttribute(typeof(Connection[]))]
    [KnownTypeAttribute(typeof(Network[]))]
    [KnownTypeAttribute(typeof(Datastore[]))]
    [KnownTypeAttribute(typeof(CatalogMatchType))]
    [KnownTypeAttribute(typeof(ConfigOptionsTypes))]
    [KnownTypeAttribute(typeof(ImportOptions))]
    [KnownTypeAttribute(typeof(JobStateType))]
    [KnownTypeAttribute(typeof(JobStatusType))]
    [KnownTypeAttribute(typeof(TaskStateType))]
    [KnownTypeAttribute(typeof(TaskStatusType))]
    [KnownTypeAttribute(typeof(TaskType))]
    [KnownTypeAttribute(typeof(VAPIFaultContract))]
    [KnownTypeAttribute(typeof(Guid[]))]
    [KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<Guid, bool>))]
    [KnownTypeAttribute(typeof(ushort[]))]
    [KnownTypeAttribute(typeof(string[]))]
    [KnownTypeAttribute(typeof(int[]))]
    [KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Datastore>))]
    [KnownTypeAttribute(typeof(System.Net.Sockets.AddressFamily))]
    [KnownTypeAttribute(typeof(Job[]))]
    [KnownTypeAttribute(typeof(Job))]
    [KnownTypeAttribute(typeof(Task[]))]
    [KnownTypeAttribute(typeof(Task))]
    [KnownTypeAttribute(typeof(TaskStatus))]
    [KnownTypeAttribute(typeof(TaskStatus[]))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes))]
    [KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.SavePointTypes))]
    [KnownTypeAttribute(typeof(PhysicalDiskMap))]
    [KnownTypeAttribute(typeof(PhysicalDisk[]))]
    [KnownTypeAttribute(typeof(PhysicalDisk))]
    [KnownTypeAttribute(typeof(PhysicalDiskPartition[]))]
    [KnownTypeAttribute(typeof(PhysicalDiskPartition))]
    [Serializable()]
    public class Datastore : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long CapacityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FreeSpaceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsNasField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsVmfsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private object TagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string URLField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VirtualizationObjectRefIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid ZalvitecIDField;
        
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
        public long Capacity {
            get {
                return this.CapacityField;
            }
            set {
                if ((this.CapacityField.Equals(value) != true)) {
                    this.CapacityField = value;
                    this.RaisePropertyChanged("Capacity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FreeSpace {
            get {
                return this.FreeSpaceField;
            }
            set {
                if ((this.FreeSpaceField.Equals(value) != true)) {
                    this.FreeSpaceField = value;
                    this.RaisePropertyChanged("FreeSpace");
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
        public bool IsNas {
            get {
                return this.IsNasField;
            }
            set {
                if ((this.IsNasField.Equals(value) != true)) {
                    this.IsNasField = value;
                    this.RaisePropertyChanged("IsNas");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsVmfs {
            get {
                return this.IsVmfsField;
            }
            set {
                if ((this.IsVmfsField.Equals(value) != true)) {
                    this.IsVmfsField = value;
                    this.RaisePropertyChanged("IsVmfs");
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
        public string Path {
            get {
                return this.PathField;
            }
            set {
                if ((object.ReferenceEquals(this.PathField, value) != true)) {
                    this.PathField = value;
                    this.RaisePropertyChanged("Path");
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
        public string URL {
            get {
                return this.URLField;
            }
            set {
                if ((object.ReferenceEquals(this.URLField, value) != true)) {
                    this.URLField = value;
                    this.RaisePropertyChanged("URL");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ZalvitecID {
            get {
                return this.ZalvitecIDField;
            }
            set {
                if ((this.ZalvitecIDField.Equals(value) != true)) {
                    this.ZalvitecIDField = value;
                    this.RaisePropertyChanged("ZalvitecID");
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
    #endregion
}
