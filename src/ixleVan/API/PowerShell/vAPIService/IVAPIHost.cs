namespace ixleVan.API.PowerShell.vAPIService {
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
    using TemplateTransport = ixleVan.API.Services.VirtualApplianceService.TemplateTransport;
    using VMDisks = ixleVan.API.Services.Common.VMDisks;
    using VirtualAppliance = ixleVan.API.Services.VirtualApplianceService.VirtualAppliance;
    using VirtualApplianceConfig = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConfig;
    using VirtualApplianceDeployment = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeployment;
    using VirtualApplianceDeploymentStatus = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="vAPIService.IVAPIHost")]
    public interface IVAPIHost {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetCatalogStatus", ReplyAction="http://tempuri.org/IVAPIHost/GetCatalogStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetCatalogStatusVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        System.Collections.Generic.Dictionary<System.Guid, bool> GetCatalogStatus(System.Guid[] savepointIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/CatalogSearch", ReplyAction="http://tempuri.org/IVAPIHost/CatalogSearchResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/CatalogSearchVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        CatalogSearch[] CatalogSearch(string searchText, Repository[] repos, VMEntity[] VMs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetConfigOptions", ReplyAction="http://tempuri.org/IVAPIHost/GetConfigOptionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetConfigOptionsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        ConfigOptionsBase GetConfigOptions(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetAddressBook", ReplyAction="http://tempuri.org/IVAPIHost/GetAddressBookResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetAddressBookVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        ConfigOptionsAddressBook[] GetAddressBook();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetTaskTimeout", ReplyAction="http://tempuri.org/IVAPIHost/SetTaskTimeoutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetTaskTimeoutVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void SetTaskTimeout(int timeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetResources", ReplyAction="http://tempuri.org/IVAPIHost/SetResourcesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetResourcesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void SetResources(int maxtasksixleVan, int maxtasksLUN, int maxtaskHost, int maxtasksRepo, int maxtasksLocal, int maxTasksVA);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetCataloging", ReplyAction="http://tempuri.org/IVAPIHost/SetCatalogingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetCatalogingVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void SetCataloging(bool catalog);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetLinuxFLR", ReplyAction="http://tempuri.org/IVAPIHost/SetLinuxFLRResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetLinuxFLRVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void SetLinuxFLR(string virtualApplianceUUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetSpaceonHost", ReplyAction="http://tempuri.org/IVAPIHost/SetSpaceonHostResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetSpaceonHostVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void SetSpaceonHost(int minSpace);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetMailServer", ReplyAction="http://tempuri.org/IVAPIHost/SetMailServerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetMailServerVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void SetMailServer(string SMTPServer, int port, string fromEmail, bool limitEmailNotifications);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddEmail", ReplyAction="http://tempuri.org/IVAPIHost/AddEmailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddEmailVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddEmail(string name, string email);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetLinuxVirtualApplianceInfo", ReplyAction="http://tempuri.org/IVAPIHost/SetLinuxVirtualApplianceInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetLinuxVirtualApplianceInfoVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void SetLinuxVirtualApplianceInfo(LinuxFLRConfig config);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/InjectToolsToVirtualAppliance", ReplyAction="http://tempuri.org/IVAPIHost/InjectToolsToVirtualApplianceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/InjectToolsToVirtualApplianceVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void InjectToolsToVirtualAppliance(LinuxFLRConfig config);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetVirtualApplianceSharePath", ReplyAction="http://tempuri.org/IVAPIHost/GetVirtualApplianceSharePathResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetVirtualApplianceSharePathVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        string GetVirtualApplianceSharePath();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/Mount", ReplyAction="http://tempuri.org/IVAPIHost/MountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/MountVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void Mount(string[] varFileUuid, string[] varFilePath, Repository repo, string repoPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UnmountAll", ReplyAction="http://tempuri.org/IVAPIHost/UnmountAllResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UnmountAllVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void UnmountAll();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddVirtualAppliance", ReplyAction="http://tempuri.org/IVAPIHost/AddVirtualApplianceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddVirtualApplianceVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VirtualAppliance AddVirtualAppliance(Entity va, string password, string ipAddressOverride, bool clusterDefault);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/DeployVirtualAppliance", ReplyAction="http://tempuri.org/IVAPIHost/DeployVirtualApplianceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/DeployVirtualApplianceVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VirtualApplianceDeployment DeployVirtualAppliance(string vaName, HostEntity selectedHost, bool downloadOvf, string localOVFPath, string ipAddressOverride, int cpuAllocation, long memoryInMB, Datastore vaDatastore, Network selectedNetwork, Datastore scratchDiskDatastore, long scratchDiskSizeinKB, string newPassword, bool useVAForLFLR, bool powerOnVA, bool UseStaticDNS, string StaticIP, string NetMask, string GateWay, bool UseDHCP, string PrimaryDNS, string SecondaryDNS, string Domain, string Search, bool ClusterDefault);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetVirtualApplianceDeploymentStatus", ReplyAction="http://tempuri.org/IVAPIHost/GetVirtualApplianceDeploymentStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetVirtualApplianceDeploymentStatusVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VirtualApplianceDeploymentStatus GetVirtualApplianceDeploymentStatus(System.Guid deploymentDtoID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateVirtualApplianceAndOverrideIP", ReplyAction="http://tempuri.org/IVAPIHost/UpdateVirtualApplianceAndOverrideIPResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateVirtualApplianceAndOverrideIPVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VirtualAppliance[] UpdateVirtualApplianceAndOverrideIP(string[] vaID, string password, string ipAddressOverride);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateVirtualAppliance", ReplyAction="http://tempuri.org/IVAPIHost/UpdateVirtualApplianceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateVirtualApplianceVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VirtualAppliance[] UpdateVirtualAppliance(string[] vaID, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateVirtualApplianceConfiguration", ReplyAction="http://tempuri.org/IVAPIHost/UpdateVirtualApplianceConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateVirtualApplianceConfigurationVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VirtualApplianceDeployment UpdateVirtualApplianceConfiguration(VirtualApplianceConfig va, string ipAddressOverride, bool clusterDefault, int cpuAllocation, long memorySizeInMB, Datastore scratchDiskDatastore, long scratchDiskInKB, string password, bool useVAForLFLR, bool delteScratchDisk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveVirtualAppliance", ReplyAction="http://tempuri.org/IVAPIHost/RemoveVirtualApplianceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveVirtualApplianceVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RemoveVirtualAppliance(string[] vaID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveVirtualApplianceConfiguration", ReplyAction="http://tempuri.org/IVAPIHost/RemoveVirtualApplianceConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveVirtualApplianceConfigurationVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RemoveVirtualApplianceConfiguration(string[] vaID, bool deleteVM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetVirtualApplianceConfigs", ReplyAction="http://tempuri.org/IVAPIHost/GetVirtualApplianceConfigsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetVirtualApplianceConfigsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VirtualApplianceConfig[] GetVirtualApplianceConfigs(string vaName, string hostName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetGlobalTransportFailover", ReplyAction="http://tempuri.org/IVAPIHost/GetGlobalTransportFailoverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetGlobalTransportFailoverVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        TransportType[] GetGlobalTransportFailover();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetTemplateTransportByTemplateVersionId", ReplyAction="http://tempuri.org/IVAPIHost/GetTemplateTransportByTemplateVersionIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetTemplateTransportByTemplateVersionIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        TemplateTransport[] GetTemplateTransportByTemplateVersionId(string tempId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateGlobalTransportFailover", ReplyAction="http://tempuri.org/IVAPIHost/UpdateGlobalTransportFailoverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateGlobalTransportFailoverVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        TransportType[] UpdateGlobalTransportFailover(TransportType[] failoverType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetMonitoringEntriesByStartEndDateTime", ReplyAction="http://tempuri.org/IVAPIHost/GetMonitoringEntriesByStartEndDateTimeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetMonitoringEntriesByStartEndDateTimeVAPIFaultContractFault" +
            "", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        MonitoringLogEntry[] GetMonitoringEntriesByStartEndDateTime(System.DateTime startDateTime, System.DateTime endDataTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetMonitoringEntriesByEventId", ReplyAction="http://tempuri.org/IVAPIHost/GetMonitoringEntriesByEventIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetMonitoringEntriesByEventIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        MonitoringLogEntry[] GetMonitoringEntriesByEventId(int eventId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetMonitoringEntries", ReplyAction="http://tempuri.org/IVAPIHost/GetMonitoringEntriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetMonitoringEntriesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        MonitoringLogEntry[] GetMonitoringEntries(int eventLogId, System.DateTime startDateTime, System.DateTime endDataTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SaveJobTemplates", ReplyAction="http://tempuri.org/IVAPIHost/SaveJobTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SaveJobTemplatesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        System.Guid SaveJobTemplates(JobTemplate[] jobTemplates);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddBackupGroupBackupJob", ReplyAction="http://tempuri.org/IVAPIHost/AddBackupGroupBackupJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddBackupGroupBackupJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate AddBackupGroupBackupJob(string name, string description, Entity jobEntity, string BackupGroupID, string[] excludedVM, int[] includedDisks, Repository repository, Schedule schedule, BackupFlags flags, int retentionPolicySavePoints, SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, string[] notificationList, bool runJobNow, TransportConfiguration transportConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddBackupJob", ReplyAction="http://tempuri.org/IVAPIHost/AddBackupJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddBackupJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate AddBackupJob(string name, string description, Entity jobEntity, string[] excludedVM, int[] includedDisks, Repository repository, Schedule schedule, BackupFlags flags, int retentionPolicySavePoints, SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, string[] notificationList, bool runJobNow, TransportConfiguration transportConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddRestoreJob", ReplyAction="http://tempuri.org/IVAPIHost/AddRestoreJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddRestoreJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate AddRestoreJob(string name, string description, SavePoint savepoint, string VMName, string targetHost, string primaryDatastore, string[] diskDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, Schedule schedule, RestoreFlags flags, string[] notificationList, bool runJobNow, TransportConfiguration transportConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateRestoreJob", ReplyAction="http://tempuri.org/IVAPIHost/UpdateRestoreJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateRestoreJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void UpdateRestoreJob(RestoreJobTemplate jobTemplate, SavePoint sp, string VMName, string targetHost, string primaryDatastore, string[] targetDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, TransportConfiguration transportConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateReplicationJob", ReplyAction="http://tempuri.org/IVAPIHost/UpdateReplicationJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateReplicationJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void UpdateReplicationJob(ReplicationJobTemplate jobTemplate, HostEntity targetHost, string[] adapterMapping, string primaryDatastore, string[] targetDatastores, int[] includedDisks, TransportType[] transportFailover);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddRestorefromManifestJob", ReplyAction="http://tempuri.org/IVAPIHost/AddRestorefromManifestJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddRestorefromManifestJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate AddRestorefromManifestJob(string manifest, string username, string password, string encryptionpassword, string name, string description, string VMName, string targetHost, string primaryDatastore, string[] diskDatastores, string[] skipDisks, string[] adapterMapping, string[] skipAdapters, Schedule schedule, RestoreFlags flags, string[] notificationList, bool runJobNow, TransportConfiguration transportConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddReplicationJob", ReplyAction="http://tempuri.org/IVAPIHost/AddReplicationJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddReplicationJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate AddReplicationJob(string name, string description, VMEntity jobentity, ReplicationTypes type, string targetHostMoRefId, string targetHostConnectionName, string replicateName, string[] adapterMapping, string primaryDatastore, string[] targetDatastores, int[] includedDisks, TransportType[] transportFailover, Schedule schedule, string[] notificationList, ReplicationFlags flags, bool runJobNow);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/CancelJob", ReplyAction="http://tempuri.org/IVAPIHost/CancelJobResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/CancelJobVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        bool CancelJob(System.Guid jobIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/DisableJobs", ReplyAction="http://tempuri.org/IVAPIHost/DisableJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/DisableJobsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        bool DisableJobs(System.Guid[] jobIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/EnableJobs", ReplyAction="http://tempuri.org/IVAPIHost/EnableJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/EnableJobsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        bool EnableJobs(System.Guid[] jobIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/FillNextOccurrence", ReplyAction="http://tempuri.org/IVAPIHost/FillNextOccurrenceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/FillNextOccurrenceVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        System.DateTime FillNextOccurrence(Schedule recurrenceDto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetSavepointsByBackupJobTemplateId", ReplyAction="http://tempuri.org/IVAPIHost/GetSavepointsByBackupJobTemplateIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetSavepointsByBackupJobTemplateIdVAPIFaultContractFa" +
            "ult", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        SavePoint[] GetSavepointsByBackupJobTemplateId(System.Guid backupJobTemplateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositories", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositoriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositoriesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Repository[] GetRepositories(RepositoryType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddSftpRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddSftpRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddSftpRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddSftpRepository(string name, string description, string host, System.Nullable<int> port, string targetDirectory, string userName, string password, short timeout, bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddCifsRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddCifsRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddCifsRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddCifsRepository(string name, string description, string host, string shareName, string targetDirectory, string domain, string userName, string password, bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddFtpRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddFtpRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddFtpRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddFtpRepository(string name, string description, string host, System.Nullable<int> port, string targetDirectory, string userName, string password, short timeout, bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddNfsRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddNfsRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddNfsRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddNfsRepository(string name, string description, string host, string exportDirectory, string targetDirectory, bool overwrite, bool encryption, string encryptionPassword, ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddNVSDRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddNVSDRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddNVSDRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddNVSDRepository(string name, string description, string host, string targetDirectory, string userName, string password, bool overwrite, ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddDdbRepository", ReplyAction="http://tempuri.org/IVAPIHost/AddDdbRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddDdbRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddDdbRepository(string name, string description, string host, string storageunit, string userName, string password, bool overwrite, ImportOptions importoption);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetDDBStorageUnits", ReplyAction="http://tempuri.org/IVAPIHost/GetDDBStorageUnitsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetDDBStorageUnitsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        string GetDDBStorageUnits(Repository repo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/DeleteDDBStorageUnit", ReplyAction="http://tempuri.org/IVAPIHost/DeleteDDBStorageUnitResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/DeleteDDBStorageUnitVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void DeleteDDBStorageUnit(Repository repo, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositoryById", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositoryByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositoryByIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Repository GetRepositoryById(System.Guid repoId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveRepository", ReplyAction="http://tempuri.org/IVAPIHost/RemoveRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveRepositoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RemoveRepository(System.Guid repoID, bool removeSavePoints);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositoryJobs", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositoryJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositoryJobsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate[] GetRepositoryJobs(System.Guid repoId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositorySavePoints", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositorySavePointsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositorySavePointsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        SavePoint[] GetRepositorySavePoints(System.Guid repoId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetSavePointManifest", ReplyAction="http://tempuri.org/IVAPIHost/GetSavePointManifestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetSavePointManifestVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        ManifestFile GetSavePointManifest(System.Guid savepointId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositorySavePointsByTimeSpan", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositorySavePointsByTimeSpanResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositorySavePointsByTimeSpanVAPIFaultContractFa" +
            "ult", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        SavePoint[] GetRepositorySavePointsByTimeSpan(System.Guid repoId, System.DateTime startTime, System.DateTime endTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetSavePointFromManifestRepository", ReplyAction="http://tempuri.org/IVAPIHost/GetSavePointFromManifestRepositoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetSavePointFromManifestRepositoryVAPIFaultContractFa" +
            "ult", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Zalvitec.ixleVan.Facade.DTO.SavePointDTO GetSavePointFromManifestRepository(string manifest, string username, string password, string encryptionpassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/UpdateRepoCredentials", ReplyAction="http://tempuri.org/IVAPIHost/UpdateRepoCredentialsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/UpdateRepoCredentialsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void UpdateRepoCredentials(System.Guid repoId, string userName, string userPassword, string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/ManifestHasKey", ReplyAction="http://tempuri.org/IVAPIHost/ManifestHasKeyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/ManifestHasKeyVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        bool ManifestHasKey(Zalvitec.ixleVan.Facade.Repositories.ManifestFileDTO manifestFileDTO);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveSavePoints", ReplyAction="http://tempuri.org/IVAPIHost/RemoveSavePointsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveSavePointsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RemoveSavePoints(SavePoint[] savePoints);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/CheckSavePoint", ReplyAction="http://tempuri.org/IVAPIHost/CheckSavePointResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/CheckSavePointVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        bool CheckSavePoint(System.Guid repoId, System.Guid uuid, string relPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositoryEnvironmentVariables", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositoryEnvironmentVariablesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositoryEnvironmentVariablesVAPIFaultContr" +
            "actFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        string GetRepositoryEnvironmentVariables(Repository repository);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetRepositoryRelativePath", ReplyAction="http://tempuri.org/IVAPIHost/GetRepositoryRelativePathResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetRepositoryRelativePathVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        string GetRepositoryRelativePath(Repository repository);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/DeleteCatalog", ReplyAction="http://tempuri.org/IVAPIHost/DeleteCatalogResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/DeleteCatalogVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        bool DeleteCatalog(System.Guid[] savePointIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddEsxHost", ReplyAction="http://tempuri.org/IVAPIHost/AddEsxHostResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddEsxHostVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddEsxHost(string host, string user, string password, string rootPassword, int sshPort, int sdkPort, bool createUser, bool openPort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddVirtualCenter", ReplyAction="http://tempuri.org/IVAPIHost/AddVirtualCenterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddVirtualCenterVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddVirtualCenter(string host, string user, string password, int sdkPort, bool openPort);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddPhysicalMachine", ReplyAction="http://tempuri.org/IVAPIHost/AddPhysicalMachineResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddPhysicalMachineVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddPhysicalMachine(string host, string user, string password, int port, bool bInjectAgent, string agentLocation);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveConnection", ReplyAction="http://tempuri.org/IVAPIHost/RemoveConnectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveConnectionVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RemoveConnection(string host);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetConnections", ReplyAction="http://tempuri.org/IVAPIHost/GetConnectionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetConnectionsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Connection[] GetConnections(ConnectableType connectableType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetConnectionByName", ReplyAction="http://tempuri.org/IVAPIHost/GetConnectionByNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetConnectionByNameVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Connection GetConnectionByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetPhysicalMachineDiskMap", ReplyAction="http://tempuri.org/IVAPIHost/GetPhysicalMachineDiskMapResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetPhysicalMachineDiskMapVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        PhysicalDiskMap GetPhysicalMachineDiskMap(PhysicalMachineEntity pme);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetVirtualMachinesUnderInventoryEntity", ReplyAction="http://tempuri.org/IVAPIHost/GetVirtualMachinesUnderInventoryEntityResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetVirtualMachinesUnderInventoryEntityVAPIFaultCont" +
            "ractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VMEntity[] GetVirtualMachinesUnderInventoryEntity(string entityMoRefId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/IsInventoryRefreshing", ReplyAction="http://tempuri.org/IVAPIHost/IsInventoryRefreshingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/IsInventoryRefreshingVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        bool IsInventoryRefreshing();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetInventoryEntitiesByType", ReplyAction="http://tempuri.org/IVAPIHost/GetInventoryEntitiesByTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetInventoryEntitiesByTypeVAPIFaultContractFaul" +
            "t", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Entity[] GetInventoryEntitiesByType(EntityType entityType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetHostById", ReplyAction="http://tempuri.org/IVAPIHost/GetHostByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetHostByIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        HostEntity GetHostById(string virtualizationObjectRefId, string connectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RefreshInventory", ReplyAction="http://tempuri.org/IVAPIHost/RefreshInventoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RefreshInventoryVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RefreshInventory();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetVMDisksForVMList", ReplyAction="http://tempuri.org/IVAPIHost/GetVMDisksForVMListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetVMDisksForVMListVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        VMDisks[] GetVMDisksForVMList(VMEntity[] vmList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetNetworksForHost", ReplyAction="http://tempuri.org/IVAPIHost/GetNetworksForHostResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetNetworksForHostVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Network[] GetNetworksForHost(HostEntity host);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetDatastoresForHost", ReplyAction="http://tempuri.org/IVAPIHost/GetDatastoresForHostResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetDatastoresForHostVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Datastore[] GetDatastoresForHost(HostEntity host);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetDatastoresForHostById", ReplyAction="http://tempuri.org/IVAPIHost/GetDatastoresForHostByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetDatastoresForHostByIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Datastore[] GetDatastoresForHostById(string hostMoRefId, string hostConnectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetNetworksForHostById", ReplyAction="http://tempuri.org/IVAPIHost/GetNetworksForHostByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetNetworksForHostByIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Network[] GetNetworksForHostById(string hostMoRefId, string hostConnectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/SetCBTonVM", ReplyAction="http://tempuri.org/IVAPIHost/SetCBTonVMResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/SetCBTonVMVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void SetCBTonVM(VMEntity vm, bool enableCBT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobsByTemplateId", ReplyAction="http://tempuri.org/IVAPIHost/GetJobsByTemplateIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobsByTemplateIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Job[] GetJobsByTemplateId(System.Guid templateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetBackupGroups", ReplyAction="http://tempuri.org/IVAPIHost/GetBackupGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetBackupGroupsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        BackupGroupEntity[] GetBackupGroups();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddBackupGroup", ReplyAction="http://tempuri.org/IVAPIHost/AddBackupGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddBackupGroupVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddBackupGroup(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/AddBackupGroupMembers", ReplyAction="http://tempuri.org/IVAPIHost/AddBackupGroupMembersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/AddBackupGroupMembersVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void AddBackupGroupMembers(System.Guid backupGroupId, string name, string virtualizationObjectRefId, string connectionName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveBackupGroup", ReplyAction="http://tempuri.org/IVAPIHost/RemoveBackupGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveBackupGroupVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RemoveBackupGroup(System.Guid BackupGroupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveBackupGroupMembers", ReplyAction="http://tempuri.org/IVAPIHost/RemoveBackupGroupMembersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveBackupGroupMembersVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RemoveBackupGroupMembers(System.Guid BackupGroupId, Entity member);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RunJobNow", ReplyAction="http://tempuri.org/IVAPIHost/RunJobNowResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RunJobNowVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RunJobNow(System.Guid[] jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/TestReplicationFailover", ReplyAction="http://tempuri.org/IVAPIHost/TestReplicationFailoverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/TestReplicationFailoverVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        System.Guid TestReplicationFailover(System.Guid jobTemplateId, bool enableNetwork);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/ResumeTestReplicationFailover", ReplyAction="http://tempuri.org/IVAPIHost/ResumeTestReplicationFailoverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/ResumeTestReplicationFailoverVAPIFaultContractFault" +
            "", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void ResumeTestReplicationFailover(System.Guid taskId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/ReplicationFailover", ReplyAction="http://tempuri.org/IVAPIHost/ReplicationFailoverResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/ReplicationFailoverVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void ReplicationFailover(System.Guid jobTemplateId, bool sync);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobs", ReplyAction="http://tempuri.org/IVAPIHost/GetJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Job[] GetJobs(System.DateTime startTime, System.DateTime endTime, JobStateType jobState);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobsByTemplateIds", ReplyAction="http://tempuri.org/IVAPIHost/GetJobsByTemplateIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobsByTemplateIdsVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        Job[] GetJobsByTemplateIds(System.Guid[] jobTemplateIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/RemoveJobTemplate", ReplyAction="http://tempuri.org/IVAPIHost/RemoveJobTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/RemoveJobTemplateVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        void RemoveJobTemplate(System.Guid templateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobTemplates", ReplyAction="http://tempuri.org/IVAPIHost/GetJobTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobTemplatesVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate[] GetJobTemplates(JobType jobType, bool thin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobTemplateById", ReplyAction="http://tempuri.org/IVAPIHost/GetJobTemplateByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobTemplateByIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate GetJobTemplateById(string templateId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobTemplateByVersionId", ReplyAction="http://tempuri.org/IVAPIHost/GetJobTemplateByVersionIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobTemplateByVersionIdVAPIFaultContractFault", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate GetJobTemplateByVersionId(string templateId, JobType type);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetJobTemplatesByInventoryIds", ReplyAction="http://tempuri.org/IVAPIHost/GetJobTemplatesByInventoryIdsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetJobTemplatesByInventoryIdsVAPIFaultContractFault" +
            "", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        JobTemplate[] GetJobTemplatesByInventoryIds(string[] virtualizationObjectRefIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVAPIHost/GetCurrentTemplateVersionId", ReplyAction="http://tempuri.org/IVAPIHost/GetCurrentTemplateVersionIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(VAPIFaultContract), Action="http://tempuri.org/IVAPIHost/GetCurrentTemplateVersionIdVAPIFaultContractFaul" +
            "t", Name="VAPIFaultContract", Namespace="http://schemas.datacontract.org/2004/07/ixleVan.API")]
        System.Guid GetCurrentTemplateVersionId(System.Guid templateVersionId);
    }
}
