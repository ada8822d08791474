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
namespace ixleVan.API.PowerShell.vAPIService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostCpuIdInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class HostCpuIdInfo : DynamicData {
        private string eaxFieldField;
        private string ebxFieldField;
        private string ecxFieldField;
        private string edxFieldField;
        private int levelFieldField;
        private string vendorFieldField;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string eaxField {
            get {
                return this.eaxFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.eaxFieldField, value) != true)) {
                    this.eaxFieldField = value;
                    this.RaisePropertyChanged("eaxField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ebxField {
            get {
                return this.ebxFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ebxFieldField, value) != true)) {
                    this.ebxFieldField = value;
                    this.RaisePropertyChanged("ebxField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ecxField {
            get {
                return this.ecxFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.ecxFieldField, value) != true)) {
                    this.ecxFieldField = value;
                    this.RaisePropertyChanged("ecxField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string edxField {
            get {
                return this.edxFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.edxFieldField, value) != true)) {
                    this.edxFieldField = value;
                    this.RaisePropertyChanged("edxField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int levelField {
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
        public string vendorField {
            get {
                return this.vendorFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.vendorFieldField, value) != true)) {
                    this.vendorFieldField = value;
                    this.RaisePropertyChanged("vendorField");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineConfigInfoDatastoreUrlPair", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineConfigInfoDatastoreUrlPair : DynamicData {
        private string nameFieldField;
        private string urlFieldField;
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
        public string urlField {
            get {
                return this.urlFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.urlFieldField, value) != true)) {
                    this.urlFieldField = value;
                    this.RaisePropertyChanged("urlField");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineDefaultPowerOpInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineDefaultPowerOpInfo : DynamicData {
        private string defaultPowerOffTypeFieldField;
        private string defaultResetTypeFieldField;
        private string defaultSuspendTypeFieldField;
        private string powerOffTypeFieldField;
        private string resetTypeFieldField;
        private string standbyActionFieldField;
        private string suspendTypeFieldField;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string defaultPowerOffTypeField {
            get {
                return this.defaultPowerOffTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.defaultPowerOffTypeFieldField, value) != true)) {
                    this.defaultPowerOffTypeFieldField = value;
                    this.RaisePropertyChanged("defaultPowerOffTypeField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string defaultResetTypeField {
            get {
                return this.defaultResetTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.defaultResetTypeFieldField, value) != true)) {
                    this.defaultResetTypeFieldField = value;
                    this.RaisePropertyChanged("defaultResetTypeField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string defaultSuspendTypeField {
            get {
                return this.defaultSuspendTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.defaultSuspendTypeFieldField, value) != true)) {
                    this.defaultSuspendTypeFieldField = value;
                    this.RaisePropertyChanged("defaultSuspendTypeField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string powerOffTypeField {
            get {
                return this.powerOffTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.powerOffTypeFieldField, value) != true)) {
                    this.powerOffTypeFieldField = value;
                    this.RaisePropertyChanged("powerOffTypeField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string resetTypeField {
            get {
                return this.resetTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.resetTypeFieldField, value) != true)) {
                    this.resetTypeFieldField = value;
                    this.RaisePropertyChanged("resetTypeField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string standbyActionField {
            get {
                return this.standbyActionFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.standbyActionFieldField, value) != true)) {
                    this.standbyActionFieldField = value;
                    this.RaisePropertyChanged("standbyActionField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string suspendTypeField {
            get {
                return this.suspendTypeFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.suspendTypeFieldField, value) != true)) {
                    this.suspendTypeFieldField = value;
                    this.RaisePropertyChanged("suspendTypeField");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="OptionValue", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.DTO.VirtualMachineNodeDTO[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(int[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ushort[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStatus[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TaskStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Task))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Zalvitec.ixleVan.Facade.Repositories.FileMapEntry))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CifsRepository))]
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
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DynamicProperty))]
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
    public class OptionValue : DynamicData {
        private string keyFieldField;
        private object valueFieldField;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string keyField {
            get {
                return this.keyFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.keyFieldField, value) != true)) {
                    this.keyFieldField = value;
                    this.RaisePropertyChanged("keyField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public object valueField {
            get {
                return this.valueFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.valueFieldField, value) != true)) {
                    this.valueFieldField = value;
                    this.RaisePropertyChanged("valueField");
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VirtualMachineFileInfo", Namespace="http://schemas.datacontract.org/2004/07/Zalvitec.Vmware.Vim20")]
    public class VirtualMachineFileInfo : DynamicData {
        private string logDirectoryFieldField;
        private string snapshotDirectoryFieldField;
        private string suspendDirectoryFieldField;
        private string vmPathNameFieldField;
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string logDirectoryField {
            get {
                return this.logDirectoryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.logDirectoryFieldField, value) != true)) {
                    this.logDirectoryFieldField = value;
                    this.RaisePropertyChanged("logDirectoryField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string snapshotDirectoryField {
            get {
                return this.snapshotDirectoryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.snapshotDirectoryFieldField, value) != true)) {
                    this.snapshotDirectoryFieldField = value;
                    this.RaisePropertyChanged("snapshotDirectoryField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string suspendDirectoryField {
            get {
                return this.suspendDirectoryFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.suspendDirectoryFieldField, value) != true)) {
                    this.suspendDirectoryFieldField = value;
                    this.RaisePropertyChanged("suspendDirectoryField");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vmPathNameField {
            get {
                return this.vmPathNameFieldField;
            }
            set {
                if ((object.ReferenceEquals(this.vmPathNameFieldField, value) != true)) {
                    this.vmPathNameFieldField = value;
                    this.RaisePropertyChanged("vmPathNameField");
                }
            }
        }
    }
}
