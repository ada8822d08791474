namespace ixleVan.API.PowerShell.vAPIService {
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
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CifsRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStatus[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.Sockets.AddressFamily))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Entity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Entity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupGroupEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupGroupMemberEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupGroupMemberEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HostEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMEntity))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PowerStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Snapshot))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Snapshot[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupGroupEntity[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMReplicationTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineAdapter[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineAdapter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk.VirtualMachineVirtualDiskModes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk.VirtualMachineDiskTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TransportType[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TransportType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Schedule))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DaysOfWeek))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FirstDayOfWeekSetting))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RecurrenceType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DaysOfMonth))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleRangeLimitType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TransportConfiguration))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobActionType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreSavePoint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RestoreSavePoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NetworkAdapter[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NetworkAdapter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ReplicationTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupJobTemplate))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobTemplate[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Restore.VMRestoreTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ixleVan.API.Services.JobService.Restore.RestoreJob))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.Common.DTO.DTOBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.Common.DTO.DTOState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMBackupTask))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BackupJob))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VAPIFaultContract))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SavePointDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SavePointDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.VirtualizationDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.DatastoreDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.FolderNodeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.HostSystemNodeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.DatastoreDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.HostFirewallRulesetDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.HostFirewallRulesetDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.NetworkDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.NetworkDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.ResourcePoolNodeDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SnapshotDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.SnapshotDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ImportOptions))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CatalogMatchType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobStateType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobStatusType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStateType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStatusType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.ManifestFileDTO))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ushort[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Datastore>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Guid[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, Zalvitec.ixleVan.Facade.DTO.DatastoreDTO>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<System.Guid, bool>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LinuxFLRConfig))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ManifestFile))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FileMapEntryLine[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FileMapEntryLine))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HostConnectionStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMConnectionStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Datastore))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Network))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MonitoringLogEntry[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MonitoringLogEntry))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SpaceSavingTechnologyType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMAdapter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMAdapter[]))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsAddressBook))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsCatalog))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsDatabase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsResources))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsEmail))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsGeneral))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsLicense))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsLinuxFLR))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsTimeout))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ConfigOptionsAddressBook[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMDisks[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VMDisks))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.SavePointTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.CBTStates))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.VirtualMachineConnectionStateTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.ClientConnectionState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.HostConnectionStateTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.PowerStateTypes))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Enumerations.SnapshotType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Repository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RepositoryType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NvsdRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FtpRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SftpRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DdbRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(NfsRepository))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavePoint))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavePoint[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SavePointType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Repository[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CatalogSearch[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CatalogSearch))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.IPAddress[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Net.IPAddress))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DynamicData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DynamicProperty[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineConsolePreferences))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineAffinityInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ResourceAllocationInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SharesInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SharesLevel))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HostCpuIdInfo[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HostCpuIdInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineConfigInfoDatastoreUrlPair[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineConfigInfoDatastoreUrlPair))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineDefaultPowerOpInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OptionValue[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(OptionValue))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineFileInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineFlagInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualHardware))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualDevice[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualDevice))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualDeviceBackingInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualDeviceConnectInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Description))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VirtualMachineNetworkShaperInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ToolsConfigInfo))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Job[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Job))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Task[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Task))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStatus))]
    [System.Runtime.Serialization.DataContractAttribute(Name="DynamicProperty", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class DynamicProperty : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameFieldField;
        
        private object valFieldField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string nameField {
            get {
                return this.nameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.nameFieldField, value) != true)) {
                    this.nameFieldField = value;
                    this.RaisePropertyChanged("nameField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public object valField {
            get {
                return this.valFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.valFieldField, value) != true)) {
                    this.valFieldField = value;
                    this.RaisePropertyChanged("valField");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConsolePreferences", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineConsolePreferences : DynamicData {
        
        private bool closeOnPowerOffOrSuspendFieldField;
        
        private bool closeOnPowerOffOrSuspendFieldSpecifiedField;
        
        private bool enterFullScreenOnPowerOnFieldField;
        
        private bool enterFullScreenOnPowerOnFieldSpecifiedField;
        
        private bool powerOnWhenOpenedFieldField;
        
        private bool powerOnWhenOpenedFieldSpecifiedField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool closeOnPowerOffOrSuspendField {
            get {
                return this.closeOnPowerOffOrSuspendFieldField;
            }
            set {
                if ((this.closeOnPowerOffOrSuspendFieldField.Equals(value) != true)) {
                    this.closeOnPowerOffOrSuspendFieldField = value;
                    this.RaisePropertyChanged("closeOnPowerOffOrSuspendField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool closeOnPowerOffOrSuspendFieldSpecified {
            get {
                return this.closeOnPowerOffOrSuspendFieldSpecifiedField;
            }
            set {
                if ((this.closeOnPowerOffOrSuspendFieldSpecifiedField.Equals(value) != true)) {
                    this.closeOnPowerOffOrSuspendFieldSpecifiedField = value;
                    this.RaisePropertyChanged("closeOnPowerOffOrSuspendFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enterFullScreenOnPowerOnField {
            get {
                return this.enterFullScreenOnPowerOnFieldField;
            }
            set {
                if ((this.enterFullScreenOnPowerOnFieldField.Equals(value) != true)) {
                    this.enterFullScreenOnPowerOnFieldField = value;
                    this.RaisePropertyChanged("enterFullScreenOnPowerOnField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enterFullScreenOnPowerOnFieldSpecified {
            get {
                return this.enterFullScreenOnPowerOnFieldSpecifiedField;
            }
            set {
                if ((this.enterFullScreenOnPowerOnFieldSpecifiedField.Equals(value) != true)) {
                    this.enterFullScreenOnPowerOnFieldSpecifiedField = value;
                    this.RaisePropertyChanged("enterFullScreenOnPowerOnFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool powerOnWhenOpenedField {
            get {
                return this.powerOnWhenOpenedFieldField;
            }
            set {
                if ((this.powerOnWhenOpenedFieldField.Equals(value) != true)) {
                    this.powerOnWhenOpenedFieldField = value;
                    this.RaisePropertyChanged("powerOnWhenOpenedField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool powerOnWhenOpenedFieldSpecified {
            get {
                return this.powerOnWhenOpenedFieldSpecifiedField;
            }
            set {
                if ((this.powerOnWhenOpenedFieldSpecifiedField.Equals(value) != true)) {
                    this.powerOnWhenOpenedFieldSpecifiedField = value;
                    this.RaisePropertyChanged("powerOnWhenOpenedFieldSpecified");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineAffinityInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineAffinityInfo : DynamicData {
        
        private int[] affinitySetFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int[] affinitySetField {
            get {
                return this.affinitySetFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.affinitySetFieldField, value) != true)) {
                    this.affinitySetFieldField = value;
                    this.RaisePropertyChanged("affinitySetField");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResourceAllocationInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class ResourceAllocationInfo : DynamicData {
        
        private bool expandableReservationFieldField;
        
        private bool expandableReservationFieldSpecifiedField;
        
        private long limitFieldField;
        
        private bool limitFieldSpecifiedField;
        
        private long reservationFieldField;
        
        private bool reservationFieldSpecifiedField;
        
        private SharesInfo sharesFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool expandableReservationField {
            get {
                return this.expandableReservationFieldField;
            }
            set {
                if ((this.expandableReservationFieldField.Equals(value) != true)) {
                    this.expandableReservationFieldField = value;
                    this.RaisePropertyChanged("expandableReservationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool expandableReservationFieldSpecified {
            get {
                return this.expandableReservationFieldSpecifiedField;
            }
            set {
                if ((this.expandableReservationFieldSpecifiedField.Equals(value) != true)) {
                    this.expandableReservationFieldSpecifiedField = value;
                    this.RaisePropertyChanged("expandableReservationFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long limitField {
            get {
                return this.limitFieldField;
            }
            set {
                if ((this.limitFieldField.Equals(value) != true)) {
                    this.limitFieldField = value;
                    this.RaisePropertyChanged("limitField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool limitFieldSpecified {
            get {
                return this.limitFieldSpecifiedField;
            }
            set {
                if ((this.limitFieldSpecifiedField.Equals(value) != true)) {
                    this.limitFieldSpecifiedField = value;
                    this.RaisePropertyChanged("limitFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public long reservationField {
            get {
                return this.reservationFieldField;
            }
            set {
                if ((this.reservationFieldField.Equals(value) != true)) {
                    this.reservationFieldField = value;
                    this.RaisePropertyChanged("reservationField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool reservationFieldSpecified {
            get {
                return this.reservationFieldSpecifiedField;
            }
            set {
                if ((this.reservationFieldSpecifiedField.Equals(value) != true)) {
                    this.reservationFieldSpecifiedField = value;
                    this.RaisePropertyChanged("reservationFieldSpecified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public SharesInfo sharesField {
            get {
                return this.sharesFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.sharesFieldField, value) != true)) {
                    this.sharesFieldField = value;
                    this.RaisePropertyChanged("sharesField");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SharesInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class SharesInfo : DynamicData {
        
        private SharesLevel levelFieldField;
        
        private int sharesFieldField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public SharesLevel levelField {
            get {
                return this.levelFieldField;
            }
            set {
                if ((this.levelFieldField.Equals(value) != true)) {
                    this.levelFieldField = value;
                    this.RaisePropertyChanged("levelField");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int sharesField {
            get {
                return this.sharesFieldField;
            }
            set {
                if ((this.sharesFieldField.Equals(value) != true)) {
                    this.sharesFieldField = value;
                    this.RaisePropertyChanged("sharesField");
                }
            }
        }
    }
}
