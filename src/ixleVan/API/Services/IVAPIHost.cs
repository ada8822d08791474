/*
 * Defines the WCF service contract through which clients manage the product: register ESX hosts,
 * vCenters and physical machines, browse inventory, create and run backup, restore and replication
 * jobs, manage repositories, save points and catalogs, change configuration, deploy virtual
 * appliances and read monitoring logs. Every member carries OperationContract without IsOneWay, so
 * even void operations are request/reply and the client waits for completion. Every member also
 * declares FaultContract(typeof(VAPIFaultContract)), so a failure reaches the client as
 * FaultException<VAPIFaultContract> carrying typed detail. Arguments and results travel by data
 * contract serialization, so the client always works on copies.
 */
#region

using System;
using System.Collections.Generic;
using System.ServiceModel;
using ixleVan.API.Types.Common;
using ixleVan.API.Services.Common;
using ixleVan.API.Services.Common.Enumerations;
using ixleVan.API.Services.RepositoryService;
using ixleVan.API.Services.VirtualApplianceService;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Storage;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;

#endregion
namespace ixleVan.API.Services
{
    /// <summary>
    /// ServiceContract sets no Name or Namespace, so WCF takes the contract name from the interface
    /// name; renaming the interface, any operation or any parameter changes the messages that
    /// existing clients send.
    /// </summary>
    [ServiceContract]
    public interface IVAPIHost
    {
        #region Connection Methods
        /// <summary>
        /// Takes a root password besides the login password, and separate SSH and SDK ports. Being
        /// request/reply, the call returns only after the server has finished, and any failure
        /// comes back as a VAPIFaultContract fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddEsxHost(string host, string user, string password, string rootPassword, int sshPort, int sdkPort, bool createUser, bool openPort);
        /// <summary>
        /// Unlike AddEsxHost there is no root password, SSH port or createUser flag; only the SDK
        /// port and openPort are taken.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddVirtualCenter(string host, string user, string password, int sdkPort, bool openPort);
        /// <summary>
        /// agentLocation is sent even when bInjectAgent is false, and the contract does not tie the
        /// two together.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddPhysicalMachine(string host, string user, string password, int port, bool bInjectAgent, string agentLocation);
        /// <summary>
        /// The connection is chosen by its host string, not by an id or a Connection object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveConnection(string host);
        /// <summary>
        /// Filtered by ConnectableType, while GetConnectionByName returns a single Connection.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<Connection> GetConnections(ConnectableType connectableType);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Connection GetConnectionByName(string name);
        #endregion
        #region Inventory Methods
        /// <summary>
        /// The return type is written with its full namespace, while PhysicalMachineEntity is
        /// resolved through the using directives.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
      ixleVan.API.Types.Common.PhysicalDiskMap GetPhysicalMachineDiskMap(PhysicalMachineEntity pme);
        /// <summary>
        /// Returns an array where most inventory calls return a List; the data contract serializer
        /// gives both the same wire shape, so the choice only affects the .NET types on each side.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VMEntity[] GetVirtualMachinesUnderInventoryEntity(string entityMoRefId);
        /// <summary>
        /// The contract has no callback contract, so polling this is the only way a client can
        /// learn whether a refresh started by RefreshInventory is still running.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        bool IsInventoryRefreshing();
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<Entity> GetInventoryEntitiesByType(EntityType entityType);
        /// <summary>
        /// A host is identified by a pair of object ref id and connection name;
        /// GetDatastoresForHostById, GetNetworksForHostById and AddBackupGroupMembers take the same
        /// kind of pair.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        global::ixleVan.API.Types.Inventory.HostEntity GetHostById(string virtualizationObjectRefId, string connectionName);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RefreshInventory();
        /// <summary>
        /// Common here resolves from the enclosing ixleVan.API.Services namespace to
        /// ixleVan.API.Services.Common. One request covers the whole VM list instead of one round
        /// trip per VM.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<Common.VMDisks> GetVMDisksForVMList(List<VMEntity> vmList);
      
        /// <summary>
        /// Takes a whole HostEntity and returns a List; the ById forms below take the id and
        /// connection pair instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<global::ixleVan.API.Types.Common.Network> GetNetworksForHost(global::ixleVan.API.Types.Inventory.HostEntity host);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<global::ixleVan.API.Types.Common.Datastore> GetDatastoresForHost(global::ixleVan.API.Types.Inventory.HostEntity host);
        /// <summary>
        /// Returns an array, whereas GetDatastoresForHost, given a HostEntity, returns a List.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]      
        Datastore[] GetDatastoresForHostById(string hostMoRefId, string hostConnectionName);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Network[] GetNetworksForHostById(string hostMoRefId, string hostConnectionName);
        /// <summary>
        /// Acts on the single VM passed; enableCBT set to false asks for the opposite of true
        /// through the same operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void SetCBTonVM(VMEntity vm, bool enableCBT);

        #endregion        
        #region Job Methods
        /// <summary>
        /// Takes one Guid; GetJobsByTemplateIds accepts several in one call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<JobService.Job> GetJobsByTemplateId(Guid templateId);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<BackupGroupEntity> GetBackupGroups();
        /// <summary>
        /// Returns nothing, so the Guid that AddBackupGroupMembers and RemoveBackupGroup need has
        /// to come from another call such as GetBackupGroups.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddBackupGroup(string name);
        /// <summary>
        /// A member is added as a name plus an object ref id and connection pair.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddBackupGroupMembers(Guid backupGroupId, string name, string virtualizationObjectRefId, string connectionName);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveBackupGroup(Guid BackupGroupId);
        /// <summary>
        /// A member is removed by passing an Entity rather than the name and id pair that
        /// AddBackupGroupMembers takes.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveBackupGroupMembers(Guid BackupGroupId, Entity member);
        /// <summary>
        /// Despite the singular parameter name this is a Guid array, so one request can start
        /// several jobs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RunJobNow(Guid[] jobId);
        /// <summary>
        /// Returns a Guid, and enableNetwork is the only option beside the job template id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Guid TestReplicationFailover(Guid jobTemplateId, bool enableNetwork);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void ResumeTestReplicationFailover(Guid taskId);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void ReplicationFailover(Guid jobTemplateId, bool sync);
        /// <summary>
        /// Common.Enumerations resolves to ixleVan.API.Services.Common.Enumerations; the jobs
        /// wanted are chosen by a start and end time and a job state.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<JobService.Job> GetJobs(DateTime startTime, DateTime endTime, Common.Enumerations.JobStateType jobState);
        /// <summary>
        /// params only helps C# code calling an implementation directly; over WCF the parameter is
        /// a plain Guid array, and generated proxies expose it as such.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<JobService.Job> GetJobsByTemplateIds(params Guid[] jobTemplateIDs);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveJobTemplate(Guid templateId);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<JobTemplate> GetJobTemplates(JobType jobType, bool thin);
        /// <summary>
        /// Takes the template id as a string, although RemoveJobTemplate and GetJobsByTemplateId
        /// take a Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate GetJobTemplateById(string templateId);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate GetJobTemplateByVersionId(string templateId, JobType type);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<JobTemplate> GetJobTemplatesByInventoryIds(params string[] virtualizationObjectRefIDs);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Guid GetCurrentTemplateVersionId(Guid templateVersionId);
        /// <summary>
        /// Any number of templates can be saved in one request, yet only one Guid comes back for
        /// all of them.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Guid SaveJobTemplates(params JobTemplate[] jobTemplates);
        /// <summary>
        /// The parameter list matches AddBackupJob with BackupGroupID inserted after jobEntity;
        /// that id is a string here, while the backup group operations take a Guid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate AddBackupGroupBackupJob(string name, string description, Entity jobEntity, string BackupGroupID,
            List<string> excludedVM, List<int> includedDisks, Repository repository, Schedule schedule, BackupFlags flags, int retentionPolicySavePoints,
             SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold,
            List<string> notificationList, bool runJobNow, TransportConfiguration transportConfiguration);       
        /// <summary>
        /// Types are written with global:: full names, so they resolve the same way whatever the
        /// using directives bring in.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate AddBackupJob(string name, string description, global::ixleVan.API.Types.Inventory.Entity jobEntity, List<string> excludedVM, List<int> includedDisks, global::ixleVan.API.Types.Storage.Repository repository, global::ixleVan.API.Types.Job.Schedule schedule,
         global::ixleVan.API.Types.Job.BackupFlags flags, int retentionPolicySavePoints, global::ixleVan.API.Types.Common.SpaceSavingTechnologyType spaceSavingTechnologyType,
          int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, List<string> notificationList, bool runJobNow, TransportConfiguration transportConfiguration);
        /// <summary>
        /// The source is a SavePoint object, and the target placement comes as string lists for
        /// disk datastores, skipped disks, adapter mapping and skipped adapters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate AddRestoreJob(string name, string description,
                                                                   SavePoint savepoint, string VMName,
                                                                   string targetHost, string primaryDatastore,
                                        List<string> diskDatastores, List<string> skipDisks, List<string> adapterMapping,
                                        List<string> skipAdapters, Schedule schedule, RestoreFlags flags,
                                        List<string> notificationList, bool runJobNow, TransportConfiguration transportConfiguration
            );
        /// <summary>
        /// The blank line before the method does not detach the attributes; they still apply. The
        /// lists match AddRestoreJob except that diskDatastores is named targetDatastores, and
        /// there is no schedule, flags, notification list or runJobNow.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]

        void UpdateRestoreJob(RestoreJobTemplate jobTemplate, SavePoint sp, string VMName,
                                                                   string targetHost, string primaryDatastore,
                                        List<string> targetDatastores, List<string> skipDisks, List<string> adapterMapping,
                                        List<string> skipAdapters, TransportConfiguration transportConfiguration);
        /// <summary>
        /// The target host comes as a HostEntity here, while AddReplicationJob takes it as an id
        /// and connection name pair.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void UpdateReplicationJob(ReplicationJobTemplate jobTemplate, global::ixleVan.API.Types.Inventory.HostEntity targetHost, List<string> adapterMapping,
            string primaryDatastore, List<string> targetDatastores,
                                  List<int> includedDisks, List<TransportType> transportFailover);
        /// <summary>
        /// Instead of a SavePoint this takes a manifest string with user name, password and
        /// encryption password, the same four values GetSavePointFromManifestRepository takes
        /// first.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate AddRestorefromManifestJob(string manifest, string username, string password, string encryptionpassword,
            string name, string description, string VMName, string targetHost, string primaryDatastore, List<string> diskDatastores, List<string> skipDisks,
                                        List<string> adapterMapping, List<string> skipAdapters, Schedule schedule, RestoreFlags flags,
                                        List<string> notificationList, bool runJobNow, TransportConfiguration transportConfiguration
            );
        /// <summary>
        /// Unlike the backup and restore Add operations there is no TransportConfiguration;
        /// transport is chosen by a List&lt;TransportType&gt;, the same type
        /// GetGlobalTransportFailover returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        JobTemplate AddReplicationJob(
                                        string name,
                                        string description,
                                        VMEntity jobentity,
                                        ReplicationTypes type,
                                        string targetHostMoRefId,
                                        string targetHostConnectionName,
                                        string replicateName,
                                        List<string> adapterMapping,
                                        string primaryDatastore,
                                        List<string> targetDatastores,
                                        List<int> includedDisks,
                                        List<TransportType> transportFailover,
                                        Schedule schedule,
                                        List<string> notificationList,
                                        ReplicationFlags flags,
                                        bool runJobNow
            );       
        /// <summary>
        /// Takes a single Guid despite the plural name, while DisableJobs and EnableJobs take
        /// lists; all three report their result as a bool.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        bool CancelJob(Guid jobIds);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        bool DisableJobs(List<Guid> jobIds);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        bool EnableJobs(List<Guid> jobIds);
        /// <summary>
        /// Only the returned DateTime reaches the client: the Schedule is serialized to the server,
        /// so any change made to recurrenceDto there is not seen by the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        DateTime FillNextOccurrence(Schedule recurrenceDto);
        #endregion

        #region Repository Methods
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        SavePoint[] GetSavepointsByBackupJobTemplateId(Guid backupJobTemplateId);
        /// <summary>
        /// Returns only the repositories of the given RepositoryType.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<global::ixleVan.API.Types.Storage.Repository> GetRepositories(RepositoryType type);
        /// <summary>
        /// port is int?, so a client may send null, which is serialized as nil; timeout is a short.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddSftpRepository(string name, string description, string host, int? port,
                            string targetDirectory, string userName, string password,
                            short timeout, bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption);
        /// <summary>
        /// CIFS takes a share name and domain, but no port or timeout.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddCifsRepository(string name, string description,
                    string host, string shareName, string targetDirectory, string domain,
                    string userName, string password, bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddFtpRepository(string name, string description,
                    string host, int? port, string targetDirectory, string userName, string password, short timeout,
                    bool overwrite, bool encryption, string encryptionpassword, ImportOptions importoption
            );
        /// <summary>
        /// NFS takes an export directory and no user name or password.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddNfsRepository(string name, string description,
                    string host, string exportDirectory, string targetDirectory,
                    bool overwrite, bool encryption, string encryptionPassword, ImportOptions importoption);
        /// <summary>
        /// NVSD takes credentials but no encryption flag or password.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddNVSDRepository(string name, string description, string host, string targetDirectory, string userName, string password,
                    bool overwrite, ImportOptions importoption
            );
        /// <summary>
        /// Takes a storage unit instead of a target directory, and no encryption settings.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddDdbRepository(string name, string description, string host, string storageunit, string userName,
                    string password, bool overwrite, ImportOptions importoption);
        /// <summary>
        /// Storage units come back as one string, not as a list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        string GetDDBStorageUnits(Repository repo);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void DeleteDDBStorageUnit(Repository repo, string password);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        Repository GetRepositoryById(Guid repoId);
        /// <summary>
        /// removeSavePoints lets the caller choose, in the same request, whether save points go
        /// along with the repository.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveRepository(Guid repoID, bool removeSavePoints);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<JobTemplate> GetRepositoryJobs(Guid repoId);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<SavePoint> GetRepositorySavePoints(Guid repoId);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        ManifestFile GetSavePointManifest(Guid savepointId);
        /// <summary>
        /// Same query as GetRepositorySavePoints narrowed to a start and end time.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<SavePoint> GetRepositorySavePointsByTimeSpan(Guid repoId, DateTime startTime, DateTime endTime);
        /// <summary>
        /// Returns SavePointDTO from the Zalvitec.ixleVan.Facade.DTO namespace, not the SavePoint
        /// type used by the other save point operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        SavePointDTO GetSavePointFromManifestRepository(string manifest, string username, string password, string encryptionpassword);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void UpdateRepoCredentials(Guid repoId, string userName, string userPassword, string key);
        /// <summary>
        /// Takes a ManifestFileDTO, while GetSavePointManifest returns a ManifestFile.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        bool ManifestHasKey(ManifestFileDTO manifestFileDTO);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveSavePoints(List<SavePoint> savePoints);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        bool CheckSavePoint(Guid repoId, Guid uuid, string relPath);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        string GetRepositoryEnvironmentVariables(global::ixleVan.API.Types.Storage.Repository repository);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        string GetRepositoryRelativePath(global::ixleVan.API.Types.Storage.Repository repository);
        /// <summary>
        /// One bool answers for the whole set of save point ids.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        bool DeleteCatalog(Guid[] savePointIds);
        /// <summary>
        /// IDictionary is serialized as a collection of key and value entries keyed by save point
        /// id, and generated proxies may expose it as a Dictionary.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        IDictionary<Guid, bool> GetCatalogStatus(Guid[] savepointIds);
        /// <summary>
        /// The result type shares its name with the operation, so it is qualified as
        /// CatalogService.CatalogSearch.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<CatalogService.CatalogSearch> CatalogSearch(string searchText, List<Repository> repos, List<VMEntity> VMs);
        #endregion

        #region Configuration Methods
        /// <summary>
        /// The parameter uses ConfigOptionsTypes from Zalvitec.ixleVan.Facade.Enumerations, not the
        /// enum of the same name in ixleVan.API.Services.Common.Enumerations that the using
        /// directive brings in; only the full name selects it. The result is the base type
        /// ConfigOptionsBase.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        global::ixleVan.API.Services.Common.ConfigOptionsBase GetConfigOptions(Zalvitec.ixleVan.Facade.Enumerations.ConfigOptionsTypes type);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<ConfigOptionsAddressBook> GetAddressBook();
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void SetTaskTimeout(int timeout);
        /// <summary>
        /// Six int limits in one call; they all share one type, so passing them in the wrong order
        /// still compiles.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void SetResources(int maxtasksixleVan, int maxtasksLUN, int maxtaskHost, int maxtasksRepo, int maxtasksLocal, int maxTasksVA);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void SetCataloging(bool catalog);
        /// <summary>
        /// Takes a virtual appliance UUID as a string, while SetLinuxVirtualApplianceInfo takes a
        /// whole LinuxFLRConfig.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void SetLinuxFLR(string virtualApplianceUUID);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void SetSpaceonHost(int minSpace);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void SetMailServer(string SMTPServer, int port, string fromEmail, bool limitEmailNotifications);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void AddEmail(string name, string email);
        /// <summary>
        /// LinuxFLRConfig comes from ixleVan.API.Services.RepositoryService, written out in full
        /// here and in InjectToolsToVirtualAppliance.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]        
        void SetLinuxVirtualApplianceInfo(global::ixleVan.API.Services.RepositoryService.LinuxFLRConfig config);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void InjectToolsToVirtualAppliance(global::ixleVan.API.Services.RepositoryService.LinuxFLRConfig config);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        string GetVirtualApplianceSharePath();
        /// <summary>
        /// The repository password travels as a separate argument beside the Repository object;
        /// UnmountAll takes no arguments.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void Mount(string[] varFileUuid, string[] varFilePath, Repository repo, string repoPassword);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void UnmountAll();

        #endregion

        #region VirtualAppliance Methods
        /// <summary>
        /// Registers an existing Entity as an appliance, whereas DeployVirtualAppliance creates a
        /// new one.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VirtualAppliance AddVirtualAppliance(global::ixleVan.API.Types.Inventory.Entity va, string password, string ipAddressOverride, bool clusterDefault);
        /// <summary>
        /// Twenty-four positional parameters, with long runs of strings and bools for the network
        /// settings, so swapped arguments compile. Sizes use mixed units: memoryInMB is in
        /// megabytes and scratchDiskSizeinKB in kilobytes, so 4 GB of memory is 4096 but a 20 GB
        /// scratch disk is 20 × 1024 × 1024 = 20971520.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VirtualApplianceDeployment DeployVirtualAppliance(string vaName, global::ixleVan.API.Types.Inventory.HostEntity selectedHost, bool downloadOvf, string localOVFPath, string ipAddressOverride, int cpuAllocation,long memoryInMB, global::ixleVan.API.Types.Common.Datastore vaDatastore, global::ixleVan.API.Types.Common.Network selectedNetwork, global::ixleVan.API.Types.Common.Datastore scratchDiskDatastore, long scratchDiskSizeinKB, string newPassword, bool useVAForLFLR, bool powerOnVA, bool UseStaticDNS, string StaticIP, string NetMask, string GateWay, bool UseDHCP, string PrimaryDNS, string SecondaryDNS, string Domain, string Search, bool ClusterDefault);
        /// <summary>
        /// Takes a deployment id Guid and returns a status object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VirtualApplianceDeploymentStatus GetVirtualApplianceDeploymentStatus(Guid deploymentDtoID);
        /// <summary>
        /// Same as UpdateVirtualAppliance with an added IP override; both take appliance ids as
        /// strings and return the updated appliances.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<VirtualAppliance> UpdateVirtualApplianceAndOverrideIP(List<string> vaID, string password, string ipAddressOverride);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<VirtualAppliance> UpdateVirtualAppliance(List<string> vaID, string password);
        /// <summary>
        /// memorySizeInMB and scratchDiskInKB use the same units as DeployVirtualAppliance.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        VirtualApplianceDeployment UpdateVirtualApplianceConfiguration(VirtualApplianceConfig va, string ipAddressOverride, bool clusterDefault, int cpuAllocation, long memorySizeInMB, global::ixleVan.API.Types.Common.Datastore scratchDiskDatastore, long scratchDiskInKB, string password, bool useVAForLFLR, bool delteScratchDisk);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveVirtualAppliance(List<string> vaID);      
        /// <summary>
        /// Unlike RemoveVirtualAppliance, this adds a deleteVM flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        void RemoveVirtualApplianceConfiguration(List<string> vaID, bool deleteVM);
        /// <summary>
        /// Appliance configurations are filtered by appliance name and host name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<VirtualApplianceConfig> GetVirtualApplianceConfigs(string vaName, string hostName);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<TransportType> GetGlobalTransportFailover();
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<TemplateTransport> GetTemplateTransportByTemplateVersionId(string tempId);
        /// <summary>
        /// Returns a List&lt;TransportType&gt;, the same type that it takes and that
        /// GetGlobalTransportFailover returns.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<TransportType> UpdateGlobalTransportFailover(List<TransportType> failoverType);
        #endregion

        #region Monitoring
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<MonitoringLogEntry> GetMonitoringEntriesByStartEndDateTime(DateTime startDateTime, DateTime endDataTime);
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<MonitoringLogEntry> GetMonitoringEntriesByEventId(int eventId);
        /// <summary>
        /// Combines the two lookups above: one event log id together with a start and end time.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(VAPIFaultContract))]
        List<MonitoringLogEntry> GetMonitoringEntries(int eventLogId, DateTime startDateTime, DateTime endDataTime);
        #endregion
    }
}
