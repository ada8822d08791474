/*
 * Exposes SOAP operations that create backup jobs, read savepoints from archived manifests, change
 * repository credentials, cancel running jobs, enable or disable job templates, and create restore
 * jobs from a manifest. AddBackupJob builds a BackupJobTemplateDTO through
 * GetNewBackupJobTemplateDto, fills its inventory fields through a delegate, saves it, and then
 * reloads it. AddRestorefromManifestJob calls GetSavePointFromManifestRepository, which keeps
 * repositories in the shared _repoList cache and saves them through repositoryService. Most public
 * methods follow one pattern: EnterMethod, do the work, log any exception and turn it into a SOAP
 * fault, then LeaveMethod in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using ixleVan.API.Services.Common;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Storage;
using ixleVan.API.Types.Common;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;
using Repository = ixleVan.API.Types.Storage.Repository;

namespace ixleVan.API.Services
{
    public partial class VAPIHost : IVAPIHost
    {
        /// <summary>
        /// Creates a backup job rooted at jobEntity. The shared settings go to
        /// AddBackupJobTemplate, and the delegate passed to it sets only the inventory-specific
        /// fields on the DTO that was already built.
        /// </summary>
        public JobTemplate AddBackupJob(string name, string description, Entity jobEntity,
        List<string> excludedVMs, List<int> includedDisks, Repository repository, Schedule schedule,
        BackupFlags flags, int retentionPolicySavePoints, SpaceSavingTechnologyType spaceSavingTechnologyType,
        int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold, List<string> notificationList, bool runJobNow, TransportConfiguration transportConfiguration)
        {
            return AddBackupJobTemplate(name, description, excludedVMs, includedDisks, repository, schedule,
                flags, retentionPolicySavePoints, spaceSavingTechnologyType, spaceSavingCountThreshold,
                spaceSavingPercentSizeThreshold, notificationList, runJobNow, delegate(BackupJobTemplateDTO job)
            {
                // The entity type picks the DTO class for the inventory node. Types not listed
                // fall back to the plain InventoryNodeDTO.
                IInventoryNode inv;
                switch (jobEntity.EntityType)
                {
                    case EntityType.DataCenter: inv = jobEntity.ToDTO<DatacenterNodeDTO>(); break;
                    case EntityType.ClusterComputeResource: inv = jobEntity.ToDTO<ClusterComputeResourceNodeDTO>(); break;
                    case EntityType.ComputeResource: inv = jobEntity.ToDTO<ComputeResourceNodeDTO>(); ; break;
                    case EntityType.Folder: inv = jobEntity.ToDTO<FolderNodeDTO>(); ; break;
                    case EntityType.ResourcePool: inv = jobEntity.ToDTO<ResourcePoolNodeDTO>(); ; break;
                    case EntityType.VirtualCenter: inv = jobEntity.ToDTO<VirtualCenterRootNodeDTO>(); ; break;
                    case EntityType.VirtualApp: inv = jobEntity.ToDTO<VirtualAppNodeDTO>(); ; break;
                    case EntityType.Physical: inv = jobEntity.ToDTO<PhysicalMachineInventoryNodeDTO>(); ; break;
                    default: inv = jobEntity.ToDTO<InventoryNodeDTO>(); ; break;
                }
                // Physical machines take their source ID from the physical credential store.
                // InventorySourceName keeps the string.Empty set in GetNewBackupJobTemplateDto,
                // because only the virtual branch below assigns it.
                if (inv is PhysicalMachineInventoryNodeDTO)
                {
                    var physical = connectionService.SearchForPhysicalCredentials(inv.ConnectionName);
                    job.InventoryNodeVirtualizationObjectId = inv.VirtualizationObjectRefID;
                    job.InventoryNodeName = inv.Name;
                    job.InventorySourceId = physical.ID;
                }
                else
                {
                    // For virtual inventory, the connection found by the node's ConnectionName
                    // supplies both the source ID and the host, which is stored as the source
                    // name.
                    var conn = connectionService.SearchForCredentials(inv.ConnectionName);
                    job.InventoryNodeVirtualizationObjectId = inv.VirtualizationObjectRefID;
                    job.InventoryNodeName = inv.Name;

                    job.InventorySourceId = conn.ID;
                    job.InventorySourceName = conn.Host;
                }
            }, transportConfiguration);
        }

        /// <summary>
        /// Common path for creating a backup job. It builds the DTO, lets setupJobTemplate fill the
        /// inventory fields, marks it changed, saves it, and can start it at once. It then returns
        /// the template as read back from the store by ID, not the local DTO.
        /// </summary>
        private BackupJobTemplate AddBackupJobTemplate(string name, string description, List<string> excludedVMs,
            List<int> includedDisks, Repository repository, Schedule schedule, BackupFlags flags, int retentionPolicySavePoints,
            SpaceSavingTechnologyType spaceSavingTechnologyType, int spaceSavingCountThreshold, int spaceSavingPercentSizeThreshold,
            List<string> notificationList, bool runJobNow, Action<BackupJobTemplateDTO> setupJobTemplate, TransportConfiguration transportConfig)
        {
            BackupJobTemplate returnJob = null;
            try
            {
                EnterMethod("AddBackupJob");
                var job = GetNewBackupJobTemplateDto(name, description, excludedVMs,
                    flags, spaceSavingTechnologyType, includedDisks,
                    retentionPolicySavePoints, spaceSavingCountThreshold, spaceSavingPercentSizeThreshold, schedule, JobActionTypes.None, notificationList, repository, transportConfig);
                // The delegate runs after the DTO is built, so the inventory fields it sets
                // replace the empty defaults from GetNewBackupJobTemplateDto.
                setupJobTemplate(job);

                WriteDebug("JobTemplateDTO created");
                // The DTO is marked changed before SaveJobTemplate, so the save sees it as
                // modified.
                job.MarkChanged();
                jobService.SaveJobTemplate(job);
                WriteDebug("Saved");
                if (runJobNow)
                {
                    // The run is requested only after the save, because RunJobTemplateNow is given
                    // only the ID of the stored template.
                    jobService.RunJobTemplateNow(job.ID);
                }
                WriteDebug("OK");

                // The result is fetched again by ID, so the caller gets the template as it was
                // persisted.
                returnJob = (BackupJobTemplate)GetJobTemplateById(job.ID.ToString());
            }
            catch (Exception ex)
            {
                LogException(ex);
                // Every failure, including the ArgumentException for a read-only repository, is
                // logged and reported as a SOAP fault that carries the exception message.
                SoapErrorHandler.ThrowSoap("Unable to AddBackupJob:" + ex.Message);
            }
            finally
            {
                LeaveMethod("AddBackupJob");
            }

            return returnJob;
        }

        /// <summary>
        /// Maps API arguments onto a new BackupJobTemplateDTO with a fresh Guid and empty inventory
        /// fields. It throws ArgumentException if the chosen repository is read-only.
        /// </summary>
        private BackupJobTemplateDTO GetNewBackupJobTemplateDto(string name, string description,
            List<string> excludedVMs, BackupFlags flags, Types.Common.SpaceSavingTechnologyType spaceSavingTechnologyType,
            List<int> includedDisks, int retentionPolicySavePoints, int spaceSavingCountThreshold,
            int spaceSavingPercentSizeThreshold, Schedule schedule, JobActionTypes action, List<string> notificationList, Repository repository, TransportConfiguration transportConfig)
        {
            // The API flag value is converted to the facade enum by name. Enum.Parse accepts the
            // comma-separated form that ToString gives for combined flags, and it throws if a name
            // has no match in BackupFlagTypes.
            var jobflags = (BackupFlagTypes)Enum.Parse(typeof(BackupFlagTypes), flags.ToString());
            // For NVSD and DDB repositories, the Verify flag is dropped from the job while all
            // other flags are kept.
            if (repository.RepositoryType == RepositoryType.NVSD || repository.RepositoryType == RepositoryType.DDB)
            {
                if (jobflags.Contains(BackupFlagTypes.Verify))
                {
                    jobflags = jobflags & (~BackupFlagTypes.Verify);    //Remove Verify flag
                }
            }

            var job = new BackupJobTemplateDTO(Guid.NewGuid())
            {
                CreatedDate = DateTime.Now,
                Name = name,
                Description = description,
                ExcludedVms = excludedVMs,
                Flags = jobflags,
                SpaceSavingTechnologyTypes = (Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes)Enum.Parse(typeof(Types.Common.SpaceSavingTechnologyType), spaceSavingTechnologyType.ToString()),
                IncludedDisks = includedDisks,
                InventoryNodeVirtualizationObjectId = string.Empty,
                InventoryNodeName = string.Empty,
                BackupGroupId = Guid.Empty,
                InventorySourceId = Guid.Empty,
                InventorySourceName = string.Empty,
                IncludedRepositories = new List<RepositoryDTO>(),
                RetentionPolicySavePoints = retentionPolicySavePoints,
                SpaceSavingCountThreshold = spaceSavingCountThreshold == 0 ? 6 : spaceSavingCountThreshold,
                SpaceSavingPercentSizeThreshold = spaceSavingPercentSizeThreshold == 0 ? 50 : spaceSavingPercentSizeThreshold,
                RecurrenceSchedule = schedule.ToDTO<RecurrenceDTO>(),
                JobAction = action,
                NotificationList = notificationList,
                TransportConfiguration = TransportConfigurationDTOMapper.ToDTO(transportConfig)
            };

            // The repository sent by the caller is mapped to a DTO, but its password is replaced
            // by the UserPassword stored for the same ID in repositoryService.
            var repoDTO = repository.ToDTO<RepositoryDTO>();
            string hashedPassword = repositoryService.GetByID(repoDTO.ID).UserPassword;

            repoDTO.UserPassword = hashedPassword;

            // Only a writable repository is added as the job's one included repository.
            // Repositories opened from a manifest are set to IsReadOnly in
            // GetSavePointFromManifestRepository, so they are rejected here.
            if (repoDTO.IsReadOnly == false)
            {
                job.IncludedRepositories.Add(repoDTO);
            }
            else
            {
                throw new ArgumentException("Selected repository is ReadOnly.");
            }

            return job;
        }

        #region Repository

        /// <summary>
        /// Looks in _repoList for a CIFS repository whose name, user, password, host, share and
        /// target directory all match. It returns null when none matches.
        /// </summary>
        private CIFSRepositoryDTO FindExistingRepository(CIFSRepositoryDTO repo)
        {
            var result = _repoList.Find(r => r.Name == repo.Name
                            && r.UserName == repo.UserName
                            && r.UserPassword == repo.UserPassword
                            && r.HostName == repo.HostName
                            && r.ShareName == repo.ShareName
                            && r.TargetDirectory == repo.TargetDirectory);

            return result;
        }

        //Clears the manifest's relative path and strips the directory part from every file map's
        //relative path, recursively for the whole tree of child savepoints.
        private void SetFixedRelativeFilePath(SavePointDTO sp)
        {
            // Children are handled before their parent, so the whole savepoint tree is processed.
            // Each node is expected to have a ManifestFileDTO with FileMaps.
            if (sp.Children != null && sp.Children.Count > 0)
            {
                foreach (var child in sp.Children)
                {
                    SetFixedRelativeFilePath(child);
                }
            }

            var mfDTO = sp.ManifestFileDTO;
            mfDTO.RelativePath = string.Empty;
            foreach (FileMapEntry fe in mfDTO.FileMaps)
            {
                var original = fe.RelativeFilePath;
                // Keeps only the text after the last '/'. For "a/b/disk.vmdk", LastIndexOf gives
                // 3, so index is 4 and the result is "disk.vmdk". With no slash, index is 0 and
                // the path is kept unchanged.
                var index = original.LastIndexOf('/') + 1;
                fe.RelativeFilePath = original.Substring(index, original.Length - index);
            }
        }

        /// <summary>
        /// Opens a repository from a manifest path and reads its savepoint. It returns null if the
        /// savepoint is missing or if the manifest has a key that encryptionpassword does not
        /// match. It throws NotSupportedException for ".info" files.
        /// </summary>
        public SavePointDTO GetSavePointFromManifestRepository(string manifest, string username, string password, string encryptionpassword)
        {
            string fcmdFileName;
            // CreateRepository also returns, through fcmdFileName, the file name that decides
            // which branch runs below.
            CIFSRepositoryDTO repositoryDTO = repositoryService.CreateRepository(manifest, username, password, out fcmdFileName);

            if (_repoList.Count > 0)
            {
                // If an equal repository is already cached, that instance replaces the new one.
                // The Contains check further down then finds it, so it is not added or saved
                // again.
                var repo = FindExistingRepository(repositoryDTO);

                if (repo != null)
                {
                    repositoryDTO = repo;
                }
            }
            // The repository is set read-only whether it is new or cached, so
            // GetNewBackupJobTemplateDto will not accept it as a backup target.
            repositoryDTO.IsReadOnly = true;
            
            // IndexOf(...) > 0 requires the text to appear after the first character. A name that
            // starts with "Manifest.metadata" falls through to the final return null.
            if (fcmdFileName.IndexOf("Manifest.metadata") > 0)
            {
                SavePointDTO savepoint = repositoryService.GetSavePointFromManifestRepository(fcmdFileName, repositoryDTO);

                if (savepoint == null)
                {
                    return null;
                }
                else if (ManifestHasKey(savepoint.ManifestFileDTO) && !repositoryService.VerifyEncryptionKeyForSavepoint(savepoint.ManifestFileDTO, encryptionpassword))
                {
                    return null;
                }

                // File map paths are cut down to bare file names and the manifest's relative path
                // is cleared before the savepoint is returned.
                SetFixedRelativeFilePath(savepoint);

                savepoint.SavePointTypeID = SavePointTypes.ArchivedManifest;

                //Save repository for dynamic savepoints
                if (!_repoList.Contains(repositoryDTO))
                {
                    _repoList.Add(repositoryDTO);
                    repositoryService.Save(repositoryDTO);
                    repositoryDTO.MarkSaved();                                       
                }

                // Stores the caller's credentials and encryption password on the repository that
                // the savepoint points to, which can be a different record from repositoryDTO.
                UpdateRepoCredentials(savepoint.RepositoryID, username, password, encryptionpassword);
                return savepoint;
            }
            else if (fcmdFileName.IndexOf(".info") > 0 )
            {
                throw new NotSupportedException();
            }

            return null;
        }

        /// <summary>
        /// A manifest counts as encrypted only when it is non-null and its Key is non-empty. A null
        /// manifest gives false.
        /// </summary>
        public bool ManifestHasKey(ManifestFileDTO manifestFileDTO)
        {
            bool isEncrypted = false;
            if (manifestFileDTO != null)
            {
                isEncrypted = !String.IsNullOrEmpty(manifestFileDTO.Key);
            }
            return isEncrypted;
        }

        /// <summary>
        /// Changes credentials only for CIFS repositories. Any other type, or an unknown ID, leaves
        /// the store unchanged.
        /// </summary>
        public void UpdateRepoCredentials(Guid repoId, string userName, string userPassword, string key)
        {
            RepositoryDTO repo = repositoryService.GetByID(repoId);
            if ((repo != null) && (repo is CIFSRepositoryDTO))
            {
                var domainPrefix = ((CIFSRepositoryDTO)repo).DomainName + "\\";
                if (userName.StartsWith(domainPrefix))
                {
                    userName = userName.Substring(domainPrefix.Length);
                }
                repo.UserName = userName;
                repo.UserPassword = userPassword;
                repo.EncryptionKey = key;
                repositoryService.Save(repo);
            }
        }

        #endregion

        #region Backup Job
        /// <summary>
        /// Cancels a job only if it is among the jobs in the Working state. A job that is not
        /// running is only logged, and the method still returns true.
        /// </summary>
        public bool CancelJob(System.Guid jobId)
        {
            bool success = true;
            try
            {
                EnterMethod("CancelJob");

                var jobs = jobService.GetJobListingsByTaskState(TaskStateTypes.Working);
                var job = jobs.Find(x => x.ID == jobId);

                if (job == null)
                {
                    WriteDebug("Job " + jobId + " is not running currently.");
                }
                else
                {
                    // The return value is false only when the job service reports that the cancel
                    // failed.
                    success = jobService.CancelJob(jobId);
                    if (!success)
                        WriteDebug("Job "+ jobId + " could not be stopped.");
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to CancelJobs: {0}" + ex.Message);
            }
            finally
            {
                LeaveMethod("CancelJob");
            }
            return success;
        }
        #endregion

        #region HybridReplicationSnapshot removal

        /// <summary>
        /// Returns the replication templates whose DTO is a ReplicationJobTemplateDTO using
        /// HybridReplication. Templates of any other kind are dropped.
        /// </summary>
        public List<ReplicationJobTemplateDTO> GetHybridReplicationTemplates(params JobTemplate[] jobTemplates)
        {
            return (
                from job in jobTemplates
                where job.JobType == JobType.Replication                        /* Filter job templates to only replication templates.*/
                let replJob = job.ToDTO<JobTemplateDTO>() as ReplicationJobTemplateDTO
                where replJob != null && replJob.ReplicationTechnologyType == ReplicationTechnologyTypes.HybridReplication /* Filter replication list to Hybrid only */
                select replJob
            ).ToList();
        }

        /// <summary>
        /// Maps the schedule to a RecurrenceDTO and asks the job service for the next run time.
        /// retVal starts as DateTime.MinValue.
        /// </summary>
        public DateTime FillNextOccurrence(Schedule schedule)
        {
            DateTime retVal = new DateTime();
            try
            {
                EnterMethod("FillNextOccurrence");
                ScheduleDTOMapper mapper = new ScheduleDTOMapper();
                RecurrenceDTO recurrence = mapper.ToDTO<RecurrenceDTO>(schedule);

                retVal = jobService.FillNextOccurrence(recurrence);
                WriteDebug(String.Format("done"));
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to fill next occurrence." + ex.Message);
            }
            finally
            {
                LeaveMethod("FillNextOccurrence");
            }

            return retVal;
        }

        /// <summary>
        /// Sets IsEnabled on each template and saves it. All templates are looked up before any is
        /// saved, so if a lookup throws, nothing has been changed. An empty list returns false.
        /// </summary>
        public bool EnableJobs(List<Guid> jobtemplateIds)
        {
            bool retVal = false;

            try
            {
                EnterMethod("EnableJobs");

                List<JobTemplate> jobTemplates = new List<JobTemplate>();

                foreach (Guid jobtemplateId in jobtemplateIds)
                {
                    jobTemplates.Add(GetJobTemplateById(jobtemplateId.ToString()));
                }

                // Both branches end the same way: every fetched template is enabled and saved, and
                // the result is true.
                if (jobTemplates.Count > 1)
                {
                    foreach (var jobTemplate in jobTemplates)
                    {
                        var existingTemplateDTO = jobTemplate.ToDTO<JobTemplateDTO>();

                        existingTemplateDTO.IsEnabled = true;
                        jobService.SaveJobTemplate(existingTemplateDTO);
                    }
                    retVal = true;
                }
                else if (jobTemplates.Count == 1)
                {
                    var existingTemplateDTO = jobTemplates[0].ToDTO<JobTemplateDTO>();

                    existingTemplateDTO.IsEnabled = true;
                    jobService.SaveJobTemplate(existingTemplateDTO);

                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to EnableJobs: {0}" + ex.Message);
            }
            finally
            {
                LeaveMethod("EnableJobs");
            }
            return retVal;
        }

        /// <summary>
        /// Disables each template and saves it. For hybrid replication templates, it first removes
        /// the snapshot on the replicated inventory node. An empty list returns false.
        /// </summary>
        public bool DisableJobs(List<Guid> jobtemplateIds)
        {
            bool retVal = false;

            try
            {
                EnterMethod("DisableJobs");

                List<JobTemplate> jobTemplates = new List<JobTemplate>();

                foreach (Guid jobtemplateId in jobtemplateIds)
                {
                    jobTemplates.Add(GetJobTemplateById(jobtemplateId.ToString()));
                }

                if (jobTemplates.Count > 1)
                {
                    //Remove Hybrid ReplicationSnapshot.
                    List<ReplicationJobTemplateDTO> hybridReplTemplates = GetHybridReplicationTemplates(jobTemplates.ToArray());
                    // In the multi-template case, all hybrid snapshots are removed before any
                    // template is disabled.
                    if (hybridReplTemplates.Count > 0)
                    {
                        foreach (var hybridReplTemplate in hybridReplTemplates)
                        {
                            // Unreserve old node
                            InventoryNodeDTO oldNode = inventoryService.FindNodeByIdentifierAndConnectionId(hybridReplTemplate.InventoryNodeVirtualizationObjectId, hybridReplTemplate.SourceConnectionId, true);
                            inventoryService.RemoveHybridReplicationSnapshot(oldNode);
                        }
                    }

                    //Update jobTemplate enabled or not.
                    foreach (var jobTemplate in jobTemplates)
                    {
                        var existingTemplateDTO = jobTemplate.ToDTO<JobTemplateDTO>();

                        existingTemplateDTO.IsEnabled = false;
                        jobService.SaveJobTemplate(existingTemplateDTO);
                    }
                    retVal = true;
                }
                else if (jobTemplates.Count == 1)
                {
                    JobTemplateDTO jobTemplateDto = jobTemplates[0].ToDTO<JobTemplateDTO>();

                    //Remove Hybrid ReplicationSnapshot.
                    if (jobTemplateDto.Type == JobTypes.Replication)
                    {
                        var replJob = jobTemplateDto as ReplicationJobTemplateDTO;
                        if (replJob != null && replJob.ReplicationTechnologyType == ReplicationTechnologyTypes.HybridReplication)
                        {
                            InventoryNodeDTO oldNode = inventoryService.FindNodeByIdentifierAndConnectionId(replJob.InventoryNodeVirtualizationObjectId, replJob.SourceConnectionId, true);
                            inventoryService.RemoveHybridReplicationSnapshot(oldNode);
                        }
                    }

                    jobTemplateDto.IsEnabled = false;
                    jobService.SaveJobTemplate(jobTemplateDto);

                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to DisableJobs: {0}" + ex.Message);
            }
            finally
            {
                LeaveMethod("DisableJobs");
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// Creates a restore job from a manifest by loading its savepoint through
        /// GetSavePointFromManifestRepository. The savepoint and the restore options are then
        /// passed to AddRestoreJob.
        /// </summary>
        public JobTemplate AddRestorefromManifestJob(string manifest, string username, string password, string encryptionpassword,
            string name, string description, string VMName, string targetHost, string primaryDatastore, List<string> targetDatastores,
            List<string> skipDisks, List<string> adapterMapping, List<string> skipAdapters, Schedule schedule, RestoreFlags flags,
            List<string> notificationList, bool runJobNow, TransportConfiguration transportConfig)
        {
            RestoreJobTemplate job = new RestoreJobTemplate();   //return job template

            try
            {
                EnterMethod("AddRestorefromManifestJob");

                SavePointDTO savepoint = GetSavePointFromManifestRepository(manifest, username, password, encryptionpassword);
                // A null savepoint, returned for a missing savepoint or a wrong key, makes this
                // line throw, and the catch below reports that as a SOAP fault.
                savepoint.FileName = manifest;

                // For an encrypted archived manifest, an empty encryptionpassword raises
                // ArgumentNullException, and a key that does not verify raises a SOAP fault.
                if (savepoint.SavePointTypeID == SavePointTypes.ArchivedManifest && ManifestHasKey(savepoint.ManifestFileDTO))
                {
                    if (String.IsNullOrEmpty(encryptionpassword))
                    {
                        throw new ArgumentNullException("encryptionpassword");
                    }
                    else if (!repositoryService.VerifyEncryptionKeyForSavepoint(savepoint.ManifestFileDTO, encryptionpassword))
                    {
                        SoapErrorHandler.ThrowSoap("Encryption Password is not valid.");
                    }
                }

                ixleVan.API.Types.Storage.SavePoint sp = DescriptorMapper.FromDTO<ixleVan.API.Types.Storage.SavePoint>(savepoint, false);
                rsp.SavePoint = (VirtualSavePointDTO)savepoint;
                // The API savepoint mapped from the DTO is what AddRestoreJob receives. Its result
                // is cast to RestoreJobTemplate.
                job = (RestoreJobTemplate)AddRestoreJob(name, description, sp, VMName, targetHost, primaryDatastore,
                    targetDatastores, skipDisks, adapterMapping, skipAdapters, schedule, flags, notificationList, runJobNow, transportConfig);
            }
            catch (Exception ex)
            {
                LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to AddRestorefromManifestJob: {0}" + ex.Message);
            }
            finally
            {
                LeaveMethod("AddRestorefromManifestJob");
            }

            return job;
        }
    }
}
