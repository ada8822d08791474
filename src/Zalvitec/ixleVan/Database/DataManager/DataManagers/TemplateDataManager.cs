/*
 * Turns stored job templates into business DTOs and passes save and lookup calls on to separate
 * backup, restore and replication template managers. Search does the real work: it turns the
 * search criteria into database form, loads every related row in one DAO call as flat lists, and
 * translates repositories and save points once. It then walks each template row, groups the rows
 * tied to its template version and sends them to the translator for the template's type. The three
 * type-specific managers are not given to the constructor, so ResolveCircularDependencies must run
 * before any method that uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using Zalvitec.DataAccess;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using TemplateTransportDTO = Zalvitec.ixleVan.Database.DataFacade.TemplateTransportDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    /// Facade over the type-specific template managers. Its only logic of its own is the multi-list
    /// join in Search; every other public method passes straight through to one manager or DAO.
    /// </summary>
    class TemplateDataManager : DataManager, ITemplateDataManager
    {
        /// <summary>
        /// This property and the next two are set only by ResolveCircularDependencies. They stay
        /// null until that call, so Save, the getters and the backup and restore branches of Search
        /// depend on it having run.
        /// </summary>
        public IBackupTemplateDataManager BackupTemplateData { get; private set; }
        public IRestoreTemplateDataManager RestoreTemplateData { get; private set; }
        public IReplicationTemplateDataManager ReplicationTemplateData { get; private set; }
        /// <summary>
        /// Supplied at construction, unlike the other three managers. Search uses it to translate
        /// save point rows before it matches them to restore tasks.
        /// </summary>
        public ISavePointDataManager SavePointData { get; private set; }


        /// <summary>
        /// Wires the database through the base class and stores the save point manager. The backup,
        /// restore and replication managers come later through ResolveCircularDependencies.
        /// </summary>
        public TemplateDataManager(SqlDatabase ixleVanMainDatabase, ISavePointDataManager savePointDataManager)
            : base(ixleVanMainDatabase)
        {
            this.SavePointData = savePointDataManager;
        }

        /// <summary>
        /// Second stage of construction, for managers that cannot be built before this one. It has
        /// no guard: a second call replaces all three references, and passing null brings back the
        /// unset state that the delegating methods depend on.
        /// </summary>
        public void ResolveCircularDependencies(IBackupTemplateDataManager backupTemplateData, IRestoreTemplateDataManager restoreTemplateData, IReplicationTemplateDataManager replicationTemplateData)
        {
            BackupTemplateData = backupTemplateData;
            RestoreTemplateData = restoreTemplateData;
            ReplicationTemplateData = replicationTemplateData;
        }

        /// <summary>
        /// Passes the call to the backup manager. The overloads below do the same for restore and
        /// replication templates, chosen at compile time by the DTO type.
        /// </summary>
        public void Save(BackupJobTemplateDTO bizDTO)
        {
            BackupTemplateData.Save(bizDTO);
        }

        /// <summary>
        /// Passes straight to the backup manager's method of the same name. This class adds no
        /// logic of its own.
        /// </summary>
        public void SaveOnlyForceFullOnNextRun(BackupJobTemplateDTO bizDTO)
        {
            BackupTemplateData.SaveOnlyForceFullOnNextRun(bizDTO);
        }

        public void Save(RestoreJobTemplateBaseDTO bizDTO)
        {
            RestoreTemplateData.Save(bizDTO);
        }

        public void Save(ReplicationJobTemplateDTO bizDTO)
        {
            ReplicationTemplateData.Save(bizDTO);
        }

        /// <summary>
        /// Reassembles full templates from normalized rows. Child rows are linked to a template
        /// only through TemplateVersionId, and task-level rows through RestoreTemplateTaskId or
        /// SavePointId. Templates are returned in the order the DAO lists them.
        /// </summary>
        public List<JobTemplateDTO> Search(Facade.DTO.JobSearchTemplateDTO bizJobSearchTemplateDTO)
        {
            // Returned empty when the DAO finds no template rows, because the loop below then
            // never runs.
            List<JobTemplateDTO> bizJobTemplateDTOs = new List<JobTemplateDTO>();

            try
            {
                // The DAO is disposed when the using block ends, even if a translator or the type
                // check throws partway through the loop.
                using (TemplateSqlDAO tDAO = new TemplateSqlDAO())
                {
                    List<TemplateDTO> dbTemplateDTOs;
                    List<TemplateVersionDTO> dbTemplateVersionDTOs;
                    List<NotificationDTO> dbNotificationDTOs;
                    List<RecurrenceDTO> dbRecurrenceDTOs;
                    List<RestoreTemplateDTO> dbRestoreTemplateDTOs;
                    List<BackupTemplateDTO> dbBackupTemplateDTOs;
                    List<ReplicateTemplateDTO> dbReplicateTemplateDTOs;
                    List<RestoreTemplateTaskDTO> dbRestoreTemplateTaskDTOs;
                    List<BackupTemplateTaskDTO> dbBackupTemplateTaskDTOs;
                    List<ReplicateTemplateTaskDTO> dbReplicateTemplateTaskDTOs;
                    List<DataFacade.RepositoryDTO> dbRepositoryDTOs;
                    List<RepositorySFTPDTO> dbSftpDTOs;
                    List<RepositoryFTPDTO> dbFtpDTOs;
                    List<RepositoryCIFSDTO> dbCifsDTOs;
                    List<RepositoryNFSDTO> dbNfsDTOs;
                    List<RepositoryNVSDDTO> dbNvsdDTOs;
                    List<RepositoryDDBoostDTO> dbDDBoostDTOs;
                    List<VmExclusionDTO> dbVmExclusionDTOs;
                    List<VmIncludedDiskDTO> dbVmIncludedDiskDTOs;
                    List<DataFacade.SavePointDTO> dbSavePointDTOs;
                    List<SavePointXmlDTO> dbSavePointXmlDTOs;
                    List<DeviceMappingDTO> dbDeviceMappingDTOs;
                    List<VmDeviceMappingDTO> dbVmDeviceMappingDTOs;
                    List<TemplateTransportDTO> dbTransportDTOs;

                    DataFacade.JobSearchTemplateDTO dbJobSearchTemplateDTO;
                    // The criteria DTO is converted before the DAO sees it; the DAO works only
                    // with the database-side type.
                    JobSearchTemplateDataManager.TranslateFromBizToDb(bizJobSearchTemplateDTO, out dbJobSearchTemplateDTO);

                    // One call fills every out list. Each list covers all matching templates at
                    // once, so the loop below has to split the rows per template version.
                    tDAO.Search(
                        dbJobSearchTemplateDTO,
                        out dbTemplateDTOs,
                        out dbTemplateVersionDTOs,
                        out dbNotificationDTOs,
                        out dbRecurrenceDTOs,
                        out dbRestoreTemplateDTOs,
                        out dbBackupTemplateDTOs,
                        out dbReplicateTemplateDTOs,
                        out dbRestoreTemplateTaskDTOs,
                        out dbBackupTemplateTaskDTOs,
                        out dbReplicateTemplateTaskDTOs,
                        out dbRepositoryDTOs,
                        out dbSftpDTOs,
                        out dbFtpDTOs,
                        out dbCifsDTOs,
                        out dbNfsDTOs,
                        out dbNvsdDTOs,
                        out dbDDBoostDTOs,
                        out dbVmDeviceMappingDTOs,
                        out dbVmExclusionDTOs,
                        out dbVmIncludedDiskDTOs,
                        out dbSavePointDTOs,
                        out dbSavePointXmlDTOs,
                        out dbDeviceMappingDTOs,
                        out dbTransportDTOs);

                    // Repositories are translated once, before the loop. Each backup template then
                    // finds its repository by ID in this shared list instead of translating the
                    // rows again.
                    List<Facade.DTO.RepositoryDTO> bizRepositoryDTOs = new List<Facade.DTO.RepositoryDTO>();

                    RepositoryDataManager.TranslateFromDbToBiz(
                        dbRepositoryDTOs,
                        dbSftpDTOs,
                        dbCifsDTOs,
                        dbNfsDTOs,
                        dbFtpDTOs,
                        dbNvsdDTOs,
                        dbDDBoostDTOs,
                        bizRepositoryDTOs);

                    List<Facade.DTO.SavePointDTO> bizSavePointDTOs = new List<Facade.DTO.SavePointDTO>();

                    // Save points are translated up front for the same reason. The restore branch
                    // matches them by ID against its tasks' SavePointId values.
                    this.SavePointData.TranslateFromDbToBiz(dbSavePointDTOs, dbSavePointXmlDTOs, bizSavePointDTOs);

                    // map template -> templateVersion -> notifications, recurrence, restorejobtemplate, replicatejobtemplate
                    foreach (TemplateDTO dbTemplateDTO1 in dbTemplateDTOs) 
                    { 
                        // Only the first version row whose TemplateId matches is used. Indexing
                        // [0] expects the DAO to return at least one version row for every
                        // template row.
                        TemplateVersionDTO foundDbTemplateVersionDTO = dbTemplateVersionDTOs.FindAll(x => x.TemplateId.Equals(dbTemplateDTO1.TemplateId))[0];

                        // Each FindAll picks the rows for this one version. For example,
                        // notifications N1 (version V1) and N2 (version V2) give [N1] when V1 is
                        // the version being built.
                        var foundDbNotificationDTOs = dbNotificationDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbTemplateTransportDTOs = dbTransportDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbRecurrenceDTOs = dbRecurrenceDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbRestoreTemplateDTOs = dbRestoreTemplateDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbBackupTemplateDTOs = dbBackupTemplateDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbReplicateTemplateDTOs = dbReplicateTemplateDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));

                        var foundDbRestoreTemplateTaskDTOs = dbRestoreTemplateTaskDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbBackupTemplateTaskDTOs = dbBackupTemplateTaskDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbReplicateTemplateTaskDTOs = dbReplicateTemplateTaskDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));

                        var foundDbVMExclusionDTOs = dbVmExclusionDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbVMIncludedDisksDTOs = dbVmIncludedDiskDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));
                        var foundDbDeviceMappingDTOs = dbDeviceMappingDTOs.FindAll(x => x.TemplateVersionId.Equals(foundDbTemplateVersionDTO.TemplateVersionId));

                        // Cross product of this version's restore tasks and all VM device
                        // mappings, filtered down to pairs whose task IDs match, which is an inner
                        // join. Tasks T1 and T2 with mappings M1 (T1) and M2 (T3) give [M1].
                        var foundDbVmDeviceMappingDTOs = foundDbRestoreTemplateTaskDTOs
                            .SelectMany(foundDbRestoreTemplateTaskDTO => dbVmDeviceMappingDTOs, (foundDbRestoreTemplateTaskDTO, dbVmDeviceMappingDTO) => new { foundDbRestoreTemplateTaskDTO, dbVmDeviceMappingDTO })
                            .Where(a => a.dbVmDeviceMappingDTO.RestoreTemplateTaskId.Equals(a.foundDbRestoreTemplateTaskDTO.RestoreTemplateTaskId))
                            .Select(a => a.dbVmDeviceMappingDTO).ToList();

                        // Same join pattern, on save point ID. Only save points referenced by this
                        // version's restore tasks reach the restore translator.
                        var foundBizSavePointDTOs = foundDbRestoreTemplateTaskDTOs
                            .SelectMany(foundDbRestoreTemplateTaskDTO => bizSavePointDTOs, (foundDbRestoreTemplateTaskDTO, bizSavePointDTO) => new { foundDbRestoreTemplateTaskDTO, bizSavePointDTO })
                            .Where(a => a.bizSavePointDTO.ID.Equals(a.foundDbRestoreTemplateTaskDTO.SavePointId))
                            .Select(a => a.bizSavePointDTO).ToList();
                        
                        // The flags are tested in the order backup, restore, replicate, and the
                        // first true one decides which DTO is built.
                        if (dbTemplateDTO1.IsBackup)
                        {
                            BackupJobTemplateDTO backupJobTemplateDTO = new BackupJobTemplateDTO(dbTemplateDTO1.TemplateId);

                            // When there are no recurrence rows the translator gets null;
                            // otherwise it gets the first one. The repository is found through the
                            // first backup task's RepositoryId, and List.Find returns null if no
                            // translated repository has that ID.
                            this.BackupTemplateData.TranslateFromDbToBiz(
                                dbTemplateDTO1, 
                                foundDbTemplateVersionDTO, 
                                foundDbNotificationDTOs, 
                                foundDbRecurrenceDTOs.Count == 0 ? null : foundDbRecurrenceDTOs[0], 
                                foundDbBackupTemplateDTOs[0], 
                                foundDbBackupTemplateTaskDTOs, 
                                bizRepositoryDTOs.Find(x => x.ID.Equals(foundDbBackupTemplateTaskDTOs[0].RepositoryId)), 
                                foundDbVMIncludedDisksDTOs,
                                foundDbVMExclusionDTOs, 
                                backupJobTemplateDTO);

                            bizJobTemplateDTOs.Add(backupJobTemplateDTO);
                        }
                        else if (dbTemplateDTO1.IsRestore)
                        {
                            List<PhysicalSavePointDTO> bizPhysicalSavePointDTOs = new List<PhysicalSavePointDTO>();
                            List<VirtualSavePointDTO> bizVirtualSavePointDTOs = new List<VirtualSavePointDTO>();

                            // Splits the joined save points by source type. PhysicalMachine goes
                            // to the physical list and every other source type is cast to the
                            // virtual type. Each restore variant below receives only its own list.
                            foreach (Facade.DTO.SavePointDTO bizSavePointDTO in foundBizSavePointDTOs)
                            {
                                if(bizSavePointDTO.InventorySourceType == InventorySourceTypes.PhysicalMachine) {
                                    //physical
                                    bizPhysicalSavePointDTOs.Add((PhysicalSavePointDTO)bizSavePointDTO);
                                }
                                else
                                {
                                    //virtual
                                    bizVirtualSavePointDTOs.Add((VirtualSavePointDTO)bizSavePointDTO);
                                }
                            }

                            // The stored restore type decides which DTO class is built. A value
                            // that is neither Virtual nor Physical adds nothing to the result and
                            // raises no error.
                            if (foundDbRestoreTemplateDTOs[0].RestoreType == (int)RestoreTemplateDataManager.RestoreType.Virtual)
                            {
                                RestoreJobTemplateDTO restoreJobTemplateDTO = new RestoreJobTemplateDTO(dbTemplateDTO1.TemplateId);
                                RestoreTemplateData.TranslateFromDbToBiz(dbTemplateDTO1, foundDbTemplateVersionDTO, foundDbNotificationDTOs, foundDbRecurrenceDTOs.Count == 0 ? null : foundDbRecurrenceDTOs[0], foundDbRestoreTemplateDTOs[0], foundDbRestoreTemplateTaskDTOs, bizVirtualSavePointDTOs, foundDbVmDeviceMappingDTOs, restoreJobTemplateDTO);
                                bizJobTemplateDTOs.Add(restoreJobTemplateDTO);
                            }
                            else if (foundDbRestoreTemplateDTOs[0].RestoreType == (int)RestoreTemplateDataManager.RestoreType.Physical)
                            {
                                PhysicalRestoreJobTemplateDTO physicalRestoreJobTemplateDTO = new PhysicalRestoreJobTemplateDTO(dbTemplateDTO1.TemplateId);
                                RestoreTemplateData.TranslateFromDbToBiz(dbTemplateDTO1, foundDbTemplateVersionDTO, foundDbNotificationDTOs, foundDbRecurrenceDTOs.Count == 0 ? null : foundDbRecurrenceDTOs[0], foundDbRestoreTemplateDTOs[0], foundDbRestoreTemplateTaskDTOs, bizPhysicalSavePointDTOs, foundDbVmDeviceMappingDTOs, physicalRestoreJobTemplateDTO);
                                bizJobTemplateDTOs.Add(physicalRestoreJobTemplateDTO);
                            }
                        }
                        else if (dbTemplateDTO1.IsReplicate)
                        {
                            ReplicationJobTemplateDTO replicationJobTemplateDTO = new ReplicationJobTemplateDTO(dbTemplateDTO1.TemplateId);
                            // Called as a static method on the replication manager class, so this
                            // branch works even before ResolveCircularDependencies runs. It alone
                            // receives transport rows and device mappings.
                            ReplicationTemplateDataManager.TranslateFromDbToBiz(dbTemplateDTO1, foundDbTemplateVersionDTO, foundDbNotificationDTOs, foundDbRecurrenceDTOs.Count == 0 ? null : foundDbRecurrenceDTOs[0], foundDbReplicateTemplateDTOs[0], foundDbReplicateTemplateTaskDTOs, foundDbDeviceMappingDTOs, replicationJobTemplateDTO, foundDbTemplateTransportDTOs);
                            bizJobTemplateDTOs.Add(replicationJobTemplateDTO);
                        }
                        else
                        {
                            // This is a plain Exception, not a SqlException, so the catch below
                            // does not log it. It propagates straight to the caller, and any
                            // results built so far are lost.
                            throw new Exception("Unexpected template type");
                        }

                        // Removes the rows this template consumed, so later iterations search
                        // shorter lists. RemoveAll tests each row with Contains against the found
                        // lists.
                        dbTemplateVersionDTOs.Remove(foundDbTemplateVersionDTO);
                        dbNotificationDTOs.RemoveAll(foundDbNotificationDTOs.Contains);
                        dbRecurrenceDTOs.RemoveAll(foundDbRecurrenceDTOs.Contains);
                        dbRestoreTemplateDTOs.RemoveAll(foundDbRestoreTemplateDTOs.Contains);
                        dbBackupTemplateDTOs.RemoveAll(foundDbBackupTemplateDTOs.Contains);
                        dbReplicateTemplateDTOs.RemoveAll(foundDbReplicateTemplateDTOs.Contains);

                        dbRestoreTemplateTaskDTOs.RemoveAll(foundDbRestoreTemplateTaskDTOs.Contains);
                        dbBackupTemplateTaskDTOs.RemoveAll(foundDbBackupTemplateTaskDTOs.Contains);
                        dbReplicateTemplateTaskDTOs.RemoveAll(foundDbReplicateTemplateTaskDTOs.Contains);

                        dbVmDeviceMappingDTOs.RemoveAll(foundDbVmDeviceMappingDTOs.Contains);
                        dbVmExclusionDTOs.RemoveAll(foundDbVMExclusionDTOs.Contains);
                        dbVmIncludedDiskDTOs.RemoveAll(foundDbVMIncludedDisksDTOs.Contains);
                        dbDeviceMappingDTOs.RemoveAll(foundDbDeviceMappingDTOs.Contains);
                    }
                }
            }
            catch (SqlException e)
            {
                // Logs the message and then the full exception. The bare throw rethrows with the
                // original stack trace, so callers still see the SqlException.
                Logger.Get().WriteError("TDM search exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                throw;
            }

            return bizJobTemplateDTOs;
        }

        public BackupJobTemplateDTO GetBackupJobTemplateByVersionID(Guid versionID)
        {
            return BackupTemplateData.GetBackupJobTemplateByTemplateVersionId(versionID);
        }

        public BackupJobTemplateDTO GetCurrentBackupJobTemplate(Guid key)
        {
            return BackupTemplateData.GetCurrentBackupJobTemplateByTemplateId(key);
        }

        public RestoreJobTemplateBaseDTO GetCurrentRestoreJobTemplate(Guid key)
        {
            return RestoreTemplateData.GetCurrentRestoreJobTemplateByTemplateId(key);
        }

        public List<BackupJobTemplateDTO> GetAllBackupTemplatesForId(Guid key)
        {
            return BackupTemplateData.GetAllBackupTemplatesByTemplateId(key);
        }

        public List<RestoreJobTemplateBaseDTO> GetAllRestoreTemplatesForId(Guid key)
        {
            return RestoreTemplateData.GetAllRestoreTemplatesByTemplateId(key);
        }

        public List<BackupJobTemplateDTO> GetAllCurrentBackupTemplates(bool includeDeleted)
        {
            return BackupTemplateData.GetAllCurrentBackupTemplates(includeDeleted);
        }

        public List<RestoreJobTemplateBaseDTO> GetAllCurrentRestoreTemplates(bool includeDeleted)
        {
            return RestoreTemplateData.GetAllCurrentRestoreTemplates(includeDeleted);
        }

        /// <summary>
        /// Picks the manager's lookup by version ID according to the job type. Any job type other
        /// than Backup, Restore or Replication returns null instead of throwing.
        /// </summary>
        public JobTemplateDTO GetHistoricTemplateByTemplateVersionId(Guid key, JobTypes jobType)
        {
            switch (jobType)
            {
                case JobTypes.Backup:
                    return BackupTemplateData.GetBackupJobTemplateByTemplateVersionId(key);
                case JobTypes.Restore:
                    return RestoreTemplateData.GetRestoreJobTemplateByTemplateVersionId(key);
                case JobTypes.Replication:
                    return ReplicationTemplateData.GetReplicationJobTemplateByTemplateVersionId(key);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Passes the template ID to the backup manager unchanged; this class adds no checks or
        /// caching.
        /// </summary>
        public BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId)
        {
            return BackupTemplateData.GetLastRunBackupTemplateVersion(templateId);
        }

        public List<ReplicationJobTemplateDTO> GetAllCurrentReplicationTemplates(bool includeDeleted)
        {
            return ReplicationTemplateData.GetAllCurrentReplicationTemplates(includeDeleted);
        }

        public List<ReplicationJobTemplateDTO> GetAllReplicationTemplatesForId(Guid key)
        {
            return ReplicationTemplateData.GetAllReplicationTemplatesByTemplateId(key);
        }

        public ReplicationJobTemplateDTO GetCurrentReplicationJobTemplate(Guid key)
        {
            return ReplicationTemplateData.GetCurrentReplicationJobTemplateByTemplateId(key);
        }

        public ReplicationJobTemplateDTO GetReplicationJobTemplateByVersionID(Guid versionID)
        {
            return ReplicationTemplateData.GetReplicationJobTemplateByTemplateVersionId(versionID);
        }

        /// <summary>
        /// Opens a fresh version DAO for this single lookup and disposes it when the using block
        /// ends, even if the query throws. The given version ID goes to the DAO's current-version
        /// query, and its result is returned as is.
        /// </summary>
        public Guid GetCurrentTemplateVersionId(Guid templateVersionId)
        {
            using (TemplateVersionSqlDAO templateVersionDao = new TemplateVersionSqlDAO())
            {
                return templateVersionDao.SelectCurrentTemplateVersionId(templateVersionId);
            }
        }
    }
}
