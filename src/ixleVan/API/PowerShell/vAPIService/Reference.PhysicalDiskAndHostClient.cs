namespace ixleVan.API.PowerShell.vAPIService
{
    using System.Runtime.Serialization;
    using System;
    using CatalogSearch = ixleVan.API.Services.CatalogService.CatalogSearch;
    using Connection = ixleVan.API.Types.Common.Connection;
    using ImportOptions = ixleVan.API.Services.Common.Enumerations.ImportOptions;
    using Job = ixleVan.API.Services.JobService.Job;
    using JobStateType = ixleVan.API.Services.Common.Enumerations.JobStateType;
    using JobType = ixleVan.API.Types.Job.JobType;
    using LinuxFLRConfig = ixleVan.API.Services.RepositoryService.LinuxFLRConfig;
    using ManifestFile = ixleVan.API.Services.RepositoryService.ManifestFile;
    using PhysicalDiskMap = ixleVan.API.Types.Common.PhysicalDiskMap;
    using ReplicationFlags = ixleVan.API.Types.Job.ReplicationFlags;
    using ReplicationTypes = ixleVan.API.Types.Job.ReplicationTypes;
    using RepositoryType = ixleVan.API.Types.Storage.RepositoryType;
    using RestoreFlags = ixleVan.API.Types.Job.RestoreFlags;
    using SpaceSavingTechnologyType = ixleVan.API.Types.Common.SpaceSavingTechnologyType;
    using Task = ixleVan.API.Services.JobService.Task;
    using TemplateTransport = ixleVan.API.Services.VirtualApplianceService.TemplateTransport;
    using VMDisks = ixleVan.API.Services.Common.VMDisks;
    using VirtualAppliance = ixleVan.API.Services.VirtualApplianceService.VirtualAppliance;
    using VirtualApplianceConfig = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConfig;
    using VirtualApplianceDeployment = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeployment;
    using VirtualApplianceDeploymentStatus = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PhysicalDisk", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.ixleVan.API.T" +
        "ypes.Common")]
    [System.SerializableAttribute()]
    public class PhysicalDisk : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DeviceFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PhysicalDiskPartition[] PartitionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ulong SizeInKBField;
                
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
        public string DeviceFile {
            get {
                return this.DeviceFileField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceFileField, value) != true)) {
                    this.DeviceFileField = value;
                    this.RaisePropertyChanged("DeviceFile");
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
        public PhysicalDiskPartition[] Partitions {
            get {
                return this.PartitionsField;
            }
            set {
                if ((object.ReferenceEquals(this.PartitionsField, value) != true)) {
                    this.PartitionsField = value;
                    this.RaisePropertyChanged("Partitions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ulong SizeInKB {
            get {
                return this.SizeInKBField;
            }
            set {
                if ((this.SizeInKBField.Equals(value) != true)) {
                    this.SizeInKBField = value;
                    this.RaisePropertyChanged("SizeInKB");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="PhysicalDiskPartition", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.ixleVan.API.T" +
        "ypes.Common")]
    [System.SerializableAttribute()]
    public class PhysicalDiskPartition : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PartitionIndexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double SizeInBytesField;
                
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
        public int PartitionIndex {
            get {
                return this.PartitionIndexField;
            }
            set {
                if ((this.PartitionIndexField.Equals(value) != true)) {
                    this.PartitionIndexField = value;
                    this.RaisePropertyChanged("PartitionIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double SizeInBytes {
            get {
                return this.SizeInBytesField;
            }
            set {
                if ((this.SizeInBytesField.Equals(value) != true)) {
                    this.SizeInBytesField = value;
                    this.RaisePropertyChanged("SizeInBytes");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="VMRestoreTask", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.JobService.Restor" +
        "e")]
    [System.SerializableAttribute()]
    public class VMRestoreTask : Task {
        
        private void RaisePropertyChanged(string propertyName) { } // its base, the service's Task, raises no property changes
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid InventorySourceConnectionIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventorySourceNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid RepositoryIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid SavePointIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid InventorySourceConnectionId {
            get {
                return this.InventorySourceConnectionIdField;
            }
            set {
                if ((this.InventorySourceConnectionIdField.Equals(value) != true)) {
                    this.InventorySourceConnectionIdField = value;
                    this.RaisePropertyChanged("InventorySourceConnectionId");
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
        public System.Guid RepositoryId {
            get {
                return this.RepositoryIdField;
            }
            set {
                if ((this.RepositoryIdField.Equals(value) != true)) {
                    this.RepositoryIdField = value;
                    this.RaisePropertyChanged("RepositoryId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SavePointId {
            get {
                return this.SavePointIdField;
            }
            set {
                if ((this.SavePointIdField.Equals(value) != true)) {
                    this.SavePointIdField = value;
                    this.RaisePropertyChanged("SavePointId");
                }
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreJob", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API.Services.JobService.Restor" +
        "e")]
    [System.SerializableAttribute()]
    public class RestoreJob : Job {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class VAPIHostClient : System.ServiceModel.ClientBase<IVAPIHost>, IVAPIHost {
        
        public VAPIHostClient() {
        }
        
        public VAPIHostClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public VAPIHostClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public VAPIHostClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public VAPIHostClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.Dictionary<System.Guid, bool> GetCatalogStatus(System.Guid[] savepointIds) {
            return base.Channel.GetCatalogStatus(savepointIds);
        }
        
        public CatalogSearch[] CatalogSearch(string searchText, Repository[] repos, VMEntity[] VMs) {
            return base.Channel.CatalogSearch(searchText, repos, VMs);
        }
        
        public ConfigOptionsBase GetConfigOptions(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes type) {
            return base.Channel.GetConfigOptions(type);
        }
        
        public ConfigOptionsAddressBook[] GetAddressBook() {
            return base.Channel.GetAddressBook();
        }
        
        public void SetTaskTimeout(int timeout) {
            base.Channel.SetTaskTimeout(timeout);
        }
        
        public void SetResources(int maxtasksixleVan, int maxtasksLUN, int maxtaskHost, int maxtasksRepo, int maxtasksLocal, int maxTasksVA) {
            base.Channel.SetResources(maxtasksixleVan, maxtasksLUN, maxtaskHost, maxtasksRepo, maxtasksLocal, maxTasksVA);
        }
        
        public void SetCataloging(bool catalog) {
            base.Channel.SetCataloging(catalog);
        }
        
        public void SetLinuxFLR(string virtualApplianceUUID) {
            base.Channel.SetLinuxFLR(virtualApplianceUUID);
        }
        
        public void SetSpaceonHost(int minSpace) {
            base.Channel.SetSpaceonHost(minSpace);
        }
        
        public void SetMailServer(string SMTPServer, int port, string fromEmail, bool limitEmailNotifications) {
            base.Channel.SetMailServer(SMTPServer, port, fromEmail, limitEmailNotifications);
        }
        
        public void AddEmail(string name, string email) {
            base.Channel.AddEmail(name, email);
        }
        
        public void SetLinuxVirtualApplianceInfo(LinuxFLRConfig config) {
            base.Channel.SetLinuxVirtualApplianceInfo(config);
        }
        
        public void InjectToolsToVirtualAppliance(LinuxFLRConfig config) {
            base.Channel.InjectToolsToVirtualAppliance(config);
        }
        
        public string GetVirtualApplianceSharePath() {
            return base.Channel.GetVirtualApplianceSharePath();
        }
        
        public void Mount(string[] varFileUuid, string[] varFilePath, Repository repo, string repoPassword) {
            base.Channel.Mount(varFileUuid, varFilePath, repo, repoPassword);
        }
        
        public void UnmountAll() {
            base.Channel.UnmountAll();
        }
        
        public VirtualAppliance AddVirtualAppliance(Entity va, string password, string ipAddressOverride, bool clusterDefault) {
            return base.Channel.AddVirtualAppliance(va, password, ipAddressOverride, clusterDefault);
        }
        
        public VirtualApplianceDeployment DeployVirtualAppliance(string vaName, HostEntity selectedHost, bool downloadOvf, string localOVFPath, string ipAddressOverride, int cpuAllocation, long memoryInMB, Datastore vaDatastore, Network selectedNetwork, Datastore scratchDiskDatastore, long scratchDiskSizeinKB, string newPassword, bool useVAForLFLR, bool powerOnVA, bool UseStaticDNS, string StaticIP, string NetMask, string GateWay, bool UseDHCP, string PrimaryDNS, string SecondaryDNS, string Domain, string Search, bool ClusterDefault) {
            return base.Channel.DeployVirtualAppliance(vaName, selectedHost, downloadOvf, localOVFPath, ipAddressOverride, cpuAllocation, memoryInMB, vaDatastore, selectedNetwork, scratchDiskDatastore, scratchDiskSizeinKB, newPassword, useVAForLFLR, powerOnVA, UseStaticDNS, StaticIP, NetMask, GateWay, UseDHCP, PrimaryDNS, SecondaryDNS, Domain, Search, ClusterDefault);
        }
        
        public VirtualApplianceDeploymentStatus GetVirtualApplianceDeploymentStatus(System.Guid deploymentDtoID) {
            return base.Channel.GetVirtualApplianceDeploymentStatus(deploymentDtoID);
        }
        
        public VirtualAppliance[] UpdateVirtualApplianceAndOverrideIP(string[] vaID, string password, string ipAddressOverride) {
            return base.Channel.UpdateVirtualApplianceAndOverrideIP(vaID, password, ipAddressOverride);
        }
        
        public VirtualAppliance[] UpdateVirtualAppliance(string[] vaID, string password) {
            return base.Channel.UpdateVirtualAppliance(vaID, password);
        }
        
        public VirtualApplianceDeployment UpdateVirtualApplianceConfiguration(VirtualApplianceConfig va, string ipAddressOverride, bool clusterDefault, int cpuAllocation, long memorySizeInMB, Datastore scratchDiskDatastore, long scratchDiskInKB, string password, bool useVAForLFLR, bool delteScratchDisk) {
            return base.Channel.UpdateVirtualApplianceConfiguration(va, ipAddressOverride, clusterDefault, cpuAllocation, memorySizeInMB, scratchDiskDatastore, scratchDiskInKB, password, useVAForLFLR, delteScratchDisk);
        }
        
        public void RemoveVirtualAppliance(string[] vaID) {
            base.Channel.RemoveVirtualAppliance(vaID);
        }
        
        public void RemoveVirtualApplianceConfiguration(string[] vaID, bool deleteVM) {
            base.Channel.RemoveVirtualApplianceConfiguration(vaID, deleteVM);
        }
        
        public VirtualApplianceConfig[] GetVirtualApplianceConfigs(string vaName, string hostName) {
            return base.Channel.GetVirtualApplianceConfigs(vaName, hostName);
        }
        
        public TransportType[] GetGlobalTransportFailover() {
            return base.Channel.GetGlobalTransportFailover();
        }
        
        public TemplateTransport[] GetTemplateTransportByTemplateVersionId(string tempId) {
            return base.Channel.GetTemplateTransportByTemplateVersionId(tempId);
        }
        
        public TransportType[] UpdateGlobalTransportFailover(TransportType[] failoverType) {
            return base.Channel.UpdateGlobalTransportFailover(failoverType);
        }
        
        public MonitoringLogEntry[] GetMonitoringEntriesByStartEndDateTime(System.DateTime startDateTime, System.DateTime endDataTime) {
            return base.Channel.GetMonitoringEntriesByStartEndDateTime(startDateTime, endDataTime);
        }
        
        public MonitoringLogEntry[] GetMonitoringEntriesByEventId(int eventId) {
            return base.Channel.GetMonitoringEntriesByEventId(eventId);
        }
        
        public MonitoringLogEntry[] GetMonitoringEntries(int eventLogId, System.DateTime startDateTime, System.DateTime endDataTime) {
            return base.Channel.GetMonitoringEntries(eventLogId, startDateTime, endDataTime);
        }
        
        public System.Guid SaveJobTemplates(JobTemplate[] jobTemplates) {
            return base.Channel.SaveJobTemplates(jobTemplates);
        }
        
        public JobTemplate AddBackupGroupBackupJob(string name, string description, Entity jobEntity, string BackupGroupID, string[] excludedVM, int[] includedDisks, Repository repository, Schedule schedule, BackupFlags flags, int retentionPolicySavePoints, SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, string[] notificationList, bool runJobNow, TransportConfiguration transportConfiguration) {
            return base.Channel.AddBackupGroupBackupJob(name, description, jobEntity, BackupGroupID, excludedVM, includedDisks, repository, schedule, flags, retentionPolicySavePoints, spaceSavingTechnologyType, spaceSavingCountThreshold, spaceSavingPercentSizeThreshold, notificationList, runJobNow, transportConfiguration);
        }
        
        public JobTemplate AddBackupJob(string name, string description, Entity jobEntity, string[] excludedVM, int[] includedDisks, Repository repository, Schedule schedule, BackupFlags flags, int retentionPolicySavePoints, SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, string[] notificationList, bool runJobNow, TransportConfiguration transportConfiguration) {
            return base.Channel.AddBackupJob(name, description, jobEntity, excludedVM, includedDisks, repository, schedule, flags, retentionPolicySavePoints, spaceSavingTechnologyType, spaceSavingCountThreshold, spaceSavingPercentSizeThreshold, notificationList, runJobNow, transportConfiguration);
        }
        
        public JobTemplate AddRestoreJob(string name, string description, SavePoint savepoint, string VMName, string targetHost, string primaryDatastore, string[] diskDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, Schedule schedule, RestoreFlags flags, string[] notificationList, bool runJobNow, TransportConfiguration transportConfiguration) {
            return base.Channel.AddRestoreJob(name, description, savepoint, VMName, targetHost, primaryDatastore, diskDatastores, skipDisks, adapterMapping, skipAdapters, schedule, flags, notificationList, runJobNow, transportConfiguration);
        }
        
        public void UpdateRestoreJob(RestoreJobTemplate jobTemplate, SavePoint sp, string VMName, string targetHost, string primaryDatastore, string[] targetDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, TransportConfiguration transportConfiguration) {
            base.Channel.UpdateRestoreJob(jobTemplate, sp, VMName, targetHost, primaryDatastore, targetDatastores, skipDisks, adapterMapping, skipAdapters, transportConfiguration);
        }
        
        public void UpdateReplicationJob(ReplicationJobTemplate jobTemplate, HostEntity targetHost, string[] adapterMapping, string primaryDatastore, string[] targetDatastores, int[] includedDisks, TransportType[] transportFailover) {
            base.Channel.UpdateReplicationJob(jobTemplate, targetHost, adapterMapping, primaryDatastore, targetDatastores, includedDisks, transportFailover);
        }
        
        public JobTemplate AddRestorefromManifestJob(string manifest, string username, string password, string encryptionpassword, string name, string description, string VMName, string targetHost, string primaryDatastore, string[] diskDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, Schedule schedule, RestoreFlags flags, string[] notificationList, bool runJobNow, TransportConfiguration transportConfiguration) {
            return base.Channel.AddRestorefromManifestJob(manifest, username, password, encryptionpassword, name, description, VMName, targetHost, primaryDatastore, diskDatastores, skipDisks, adapterMapping, skipAdapters, schedule, flags, notificationList, runJobNow, transportConfiguration);
        }
        
        public JobTemplate AddReplicationJob(string name, string description, VMEntity jobentity, ReplicationTypes type, string targetHostMoRefId, string targetHostConnectionName, string replicateName, string[] adapterMapping, string primaryDatastore, string[] targetDatastores, int[] includedDisks, TransportType[] transportFailover, Schedule schedule, string[] notificationList, ReplicationFlags flags, bool runJobNow) {
            return base.Channel.AddReplicationJob(name, description, jobentity, type, targetHostMoRefId, targetHostConnectionName, replicateName, adapterMapping, primaryDatastore, targetDatastores, includedDisks, transportFailover, schedule, notificationList, flags, runJobNow);
        }
        
        public bool CancelJob(System.Guid jobIds) {
            return base.Channel.CancelJob(jobIds);
        }
        
        public bool DisableJobs(System.Guid[] jobIds) {
            return base.Channel.DisableJobs(jobIds);
        }
        
        public bool EnableJobs(System.Guid[] jobIds) {
            return base.Channel.EnableJobs(jobIds);
        }
        
        public System.DateTime FillNextOccurrence(Schedule recurrenceDto) {
            return base.Channel.FillNextOccurrence(recurrenceDto);
        }
        
        public SavePoint[] GetSavepointsByBackupJobTemplateId(System.Guid backupJobTemplateId) {
            return base.Channel.GetSavepointsByBackupJobTemplateId(backupJobTemplateId);
        }
        
        public Repository[] GetRepositories(RepositoryType type) {
            return base.Channel.GetRepositories(type);
        }
        
        public void AddSftpRepository(string name, string description, string host, System.Nullable<int> port, string targetDirectory, string userName, string password, short timeout, bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption) {
            base.Channel.AddSftpRepository(name, description, host, port, targetDirectory, userName, password, timeout, overwrite, encryption, encryptionpassword, importoption);
        }
        
        public void AddCifsRepository(string name, string description, string host, string shareName, string targetDirectory, string domain, string userName, string password, bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption) {
            base.Channel.AddCifsRepository(name, description, host, shareName, targetDirectory, domain, userName, password, overwrite, encryption, encryptionpassword, importoption);
        }
        
        public void AddFtpRepository(string name, string description, string host, System.Nullable<int> port, string targetDirectory, string userName, string password, short timeout, bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption) {
            base.Channel.AddFtpRepository(name, description, host, port, targetDirectory, userName, password, timeout, overwrite, encryption, encryptionpassword, importoption);
        }
        
        public void AddNfsRepository(string name, string description, string host, string exportDirectory, string targetDirectory, bool overwrite, bool encryption, string encryptionPassword, ImportOptions importoption) {
            base.Channel.AddNfsRepository(name, description, host, exportDirectory, targetDirectory, overwrite, encryption, encryptionPassword, importoption);
        }
        
        public void AddNVSDRepository(string name, string description, string host, string targetDirectory, string userName, string password, bool overwrite, ImportOptions importoption) {
            base.Channel.AddNVSDRepository(name, description, host, targetDirectory, userName, password, overwrite, importoption);
        }
        
        public void AddDdbRepository(string name, string description, string host, string storageunit, string userName, string password, bool overwrite, ImportOptions importoption) {
            base.Channel.AddDdbRepository(name, description, host, storageunit, userName, password, overwrite, importoption);
        }
        
        public string GetDDBStorageUnits(Repository repo) {
            return base.Channel.GetDDBStorageUnits(repo);
        }
        
        public void DeleteDDBStorageUnit(Repository repo, string password) {
            base.Channel.DeleteDDBStorageUnit(repo, password);
        }
        
        public Repository GetRepositoryById(System.Guid repoId) {
            return base.Channel.GetRepositoryById(repoId);
        }
        
        public void RemoveRepository(System.Guid repoID, bool removeSavePoints) {
            base.Channel.RemoveRepository(repoID, removeSavePoints);
        }
        
        public JobTemplate[] GetRepositoryJobs(System.Guid repoId) {
            return base.Channel.GetRepositoryJobs(repoId);
        }
        
        public SavePoint[] GetRepositorySavePoints(System.Guid repoId) {
            return base.Channel.GetRepositorySavePoints(repoId);
        }
        
        public ManifestFile GetSavePointManifest(System.Guid savepointId) {
            return base.Channel.GetSavePointManifest(savepointId);
        }
        
        public SavePoint[] GetRepositorySavePointsByTimeSpan(System.Guid repoId, System.DateTime startTime, System.DateTime endTime) {
            return base.Channel.GetRepositorySavePointsByTimeSpan(repoId, startTime, endTime);
        }
        
        public Zalvitec.ixleVan.Facade.DTO.SavePointDTO GetSavePointFromManifestRepository(string manifest, string username, string password, string encryptionpassword) {
            return base.Channel.GetSavePointFromManifestRepository(manifest, username, password, encryptionpassword);
        }
        
        public void UpdateRepoCredentials(System.Guid repoId, string userName, string userPassword, string key) {
            base.Channel.UpdateRepoCredentials(repoId, userName, userPassword, key);
        }
        
        public bool ManifestHasKey(Zalvitec.ixleVan.Facade.Repositories.ManifestFileDTO manifestFileDTO) {
            return base.Channel.ManifestHasKey(manifestFileDTO);
        }
        
        public void RemoveSavePoints(SavePoint[] savePoints) {
            base.Channel.RemoveSavePoints(savePoints);
        }
        
        public bool CheckSavePoint(System.Guid repoId, System.Guid uuid, string relPath) {
            return base.Channel.CheckSavePoint(repoId, uuid, relPath);
        }
        
        public string GetRepositoryEnvironmentVariables(Repository repository) {
            return base.Channel.GetRepositoryEnvironmentVariables(repository);
        }
        
        public string GetRepositoryRelativePath(Repository repository) {
            return base.Channel.GetRepositoryRelativePath(repository);
        }
        
        public bool DeleteCatalog(System.Guid[] savePointIds) {
            return base.Channel.DeleteCatalog(savePointIds);
        }
        
        public void AddEsxHost(string host, string user, string password, string rootPassword, int sshPort, int sdkPort, bool createUser, bool openPort) {
            base.Channel.AddEsxHost(host, user, password, rootPassword, sshPort, sdkPort, createUser, openPort);
        }
        
        public void AddVirtualCenter(string host, string user, string password, int sdkPort, bool openPort) {
            base.Channel.AddVirtualCenter(host, user, password, sdkPort, openPort);
        }
        
        public void AddPhysicalMachine(string host, string user, string password, int port, bool bInjectAgent, string agentLocation) {
            base.Channel.AddPhysicalMachine(host, user, password, port, bInjectAgent, agentLocation);
        }
        
        public void RemoveConnection(string host) {
            base.Channel.RemoveConnection(host);
        }
        
        public Connection[] GetConnections(ConnectableType connectableType) {
            return base.Channel.GetConnections(connectableType);
        }
        
        public Connection GetConnectionByName(string name) {
            return base.Channel.GetConnectionByName(name);
        }
        
        public PhysicalDiskMap GetPhysicalMachineDiskMap(PhysicalMachineEntity pme) {
            return base.Channel.GetPhysicalMachineDiskMap(pme);
        }
        
        public VMEntity[] GetVirtualMachinesUnderInventoryEntity(string entityMoRefId) {
            return base.Channel.GetVirtualMachinesUnderInventoryEntity(entityMoRefId);
        }
        
        public bool IsInventoryRefreshing() {
            return base.Channel.IsInventoryRefreshing();
        }
        
        public Entity[] GetInventoryEntitiesByType(EntityType entityType) {
            return base.Channel.GetInventoryEntitiesByType(entityType);
        }
        
        public HostEntity GetHostById(string virtualizationObjectRefId, string connectionName) {
            return base.Channel.GetHostById(virtualizationObjectRefId, connectionName);
        }
        
        public void RefreshInventory() {
            base.Channel.RefreshInventory();
        }
        
        public VMDisks[] GetVMDisksForVMList(VMEntity[] vmList) {
            return base.Channel.GetVMDisksForVMList(vmList);
        }
        
        public Network[] GetNetworksForHost(HostEntity host) {
            return base.Channel.GetNetworksForHost(host);
        }
        
        public Datastore[] GetDatastoresForHost(HostEntity host) {
            return base.Channel.GetDatastoresForHost(host);
        }
        
        public Datastore[] GetDatastoresForHostById(string hostMoRefId, string hostConnectionName) {
            return base.Channel.GetDatastoresForHostById(hostMoRefId, hostConnectionName);
        }
        
        public Network[] GetNetworksForHostById(string hostMoRefId, string hostConnectionName) {
            return base.Channel.GetNetworksForHostById(hostMoRefId, hostConnectionName);
        }
        
        public void SetCBTonVM(VMEntity vm, bool enableCBT) {
            base.Channel.SetCBTonVM(vm, enableCBT);
        }
        
        public Job[] GetJobsByTemplateId(System.Guid templateId) {
            return base.Channel.GetJobsByTemplateId(templateId);
        }
        
        public BackupGroupEntity[] GetBackupGroups() {
            return base.Channel.GetBackupGroups();
        }
        
        public void AddBackupGroup(string name) {
            base.Channel.AddBackupGroup(name);
        }
        
        public void AddBackupGroupMembers(System.Guid backupGroupId, string name, string virtualizationObjectRefId, string connectionName) {
            base.Channel.AddBackupGroupMembers(backupGroupId, name, virtualizationObjectRefId, connectionName);
        }
        
        public void RemoveBackupGroup(System.Guid BackupGroupId) {
            base.Channel.RemoveBackupGroup(BackupGroupId);
        }
        
        public void RemoveBackupGroupMembers(System.Guid BackupGroupId, Entity member) {
            base.Channel.RemoveBackupGroupMembers(BackupGroupId, member);
        }
        
        public void RunJobNow(System.Guid[] jobId) {
            base.Channel.RunJobNow(jobId);
        }
        
        public System.Guid TestReplicationFailover(System.Guid jobTemplateId, bool enableNetwork) {
            return base.Channel.TestReplicationFailover(jobTemplateId, enableNetwork);
        }
        
        public void ResumeTestReplicationFailover(System.Guid taskId) {
            base.Channel.ResumeTestReplicationFailover(taskId);
        }
        
        public void ReplicationFailover(System.Guid jobTemplateId, bool sync) {
            base.Channel.ReplicationFailover(jobTemplateId, sync);
        }
        
        public Job[] GetJobs(System.DateTime startTime, System.DateTime endTime, JobStateType jobState) {
            return base.Channel.GetJobs(startTime, endTime, jobState);
        }
        
        public Job[] GetJobsByTemplateIds(System.Guid[] jobTemplateIDs) {
            return base.Channel.GetJobsByTemplateIds(jobTemplateIDs);
        }
        
        public void RemoveJobTemplate(System.Guid templateId) {
            base.Channel.RemoveJobTemplate(templateId);
        }
        
        public JobTemplate[] GetJobTemplates(JobType jobType, bool thin) {
            return base.Channel.GetJobTemplates(jobType, thin);
        }
        
        public JobTemplate GetJobTemplateById(string templateId) {
            return base.Channel.GetJobTemplateById(templateId);
        }
        
        public JobTemplate GetJobTemplateByVersionId(string templateId, JobType type) {
            return base.Channel.GetJobTemplateByVersionId(templateId, type);
        }
        
        public JobTemplate[] GetJobTemplatesByInventoryIds(string[] virtualizationObjectRefIDs) {
            return base.Channel.GetJobTemplatesByInventoryIds(virtualizationObjectRefIDs);
        }
        
        public System.Guid GetCurrentTemplateVersionId(System.Guid templateVersionId) {
            return base.Channel.GetCurrentTemplateVersionId(templateVersionId);
        }
    }
}
