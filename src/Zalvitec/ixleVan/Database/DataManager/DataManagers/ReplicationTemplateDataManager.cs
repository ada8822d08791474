/*
 * Saves replication job templates to the database and reads them back. Save first rejects a
 * persisted template that is not current, then turns the business DTO into database DTOs:
 * template, version, notifications, recurrence, replicate template, one task, device mappings and
 * transports. In one transaction it demotes the earlier current version and writes each row, then
 * copies the saved rows back into the business DTO. The four Get methods build a
 * JobSearchTemplateDTO, pass it to the ITemplateDataManager supplied through
 * ResolveCircularDependencies, and cast the results, so that call must come before any read.
 */
using System;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.Logging;
using Zalvitec.Cryptography;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using TemplateTransportDTO = Zalvitec.ixleVan.Database.DataFacade.TemplateTransportDTO;
using TransportTypeDTO = Zalvitec.ixleVan.Facade.DTO.TransportTypeDTO;
using JobSearchTemplateDTO = Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    /// Adds the replication rows (replicate template, task, device mappings and their links,
    /// transports) on top of the shared template, version, notification and recurrence handling
    /// that TemplateDataManagerBase provides.
    /// </summary>
    internal class ReplicationTemplateDataManager : TemplateDataManagerBase, IReplicationTemplateDataManager
    {
        #region Private Variables

        /// <summary>
        /// Stays null until ResolveCircularDependencies runs; every Get method dereferences it, so
        /// a read made before that call throws NullReferenceException.
        /// </summary>
        private ITemplateDataManager _templateData;

        #endregion Private Variables

        #region Constructors

        /// <summary>
        /// The base class keeps the database and exposes it as MainDatabase, which Save uses to
        /// begin, commit and roll back its transaction.
        /// </summary>
        public ReplicationTemplateDataManager(SqlDatabase ixleVanMainDatabase)
            : base(ixleVanMainDatabase)
        {
        }
        #endregion Constructors

        #region IReplicationTemplateDataManager Members

        /// <summary>
        /// Supplies the template manager after construction; nothing here checks for null, so
        /// passing null leaves every Get method failing.
        /// </summary>
        public void ResolveCircularDependencies(ITemplateDataManager templateData)
        {
            _templateData = templateData;
        }

        /// <summary>
        /// Writes the whole template graph as a new version under a single transaction and, on
        /// success, updates bizDTO in place from the rows that were written.
        /// </summary>
        public void Save(ReplicationJobTemplateDTO bizDTO)
        {
            // The only case rejected is persisted and not current; a template that was never
            // persisted passes even when it is not current.
            if (!bizDTO.IsCurrent && bizDTO.IsPersisted)
            {
                throw new ArgumentException("Already persisted Replication Job Templates can never be saved if they are not the current template.");
            }
            // The DAOs are nested using blocks, so all of them are disposed in reverse order when
            // Save returns or throws.
            using (TemplateSqlDAO templateSqlDAO = new TemplateSqlDAO())
            {
                using (TemplateVersionSqlDAO templateVersionSqlDAO = new TemplateVersionSqlDAO())
                {
                    using (NotificationSqlDAO notificationSqlDAO = new NotificationSqlDAO())
                    {
                        using (TemplateTransportSqlDAO templateTransportSqlDAO = new TemplateTransportSqlDAO())
                        {
                            using (RecurrenceSqlDAO recurrenceSqlDAO = new RecurrenceSqlDAO())
                            {
                                using (ReplicateTemplateSqlDAO replicationTemplateSqlDAO = new ReplicateTemplateSqlDAO())
                                {
                                    using (ReplicateTemplateTaskSqlDAO replicationTemplateTaskSqlDAO = new ReplicateTemplateTaskSqlDAO())
                                    {
                                        using (DeviceMappingSqlDAO deviceMappingSqlDAO = new DeviceMappingSqlDAO())
                                        {
                                            using (ReplicateTemplateTaskDeviceMappingSqlDAO replicationTemplateTaskDeviceMappingSqlDAO = new ReplicateTemplateTaskDeviceMappingSqlDAO())
                                            {
                                                TemplateDTO toDbTemplateDTO;
                                                TemplateVersionDTO toDbTemplateVersionDTO;
                                                List<NotificationDTO> toDbNotificationDTOs;
                                                RecurrenceDTO toDbRecurrenceDTO;
                                                ReplicateTemplateDTO toDbReplicationTemplateDTO;
                                                List<ReplicateTemplateTaskDTO> toDbReplicationTemplateTaskDTOs;
                                                List<DeviceMappingDTO> toDbDeviceMappingDTOs;
                                                List<TemplateTransportDTO> toDbTemplateTransportDTOs;

                                                // Translation runs before any transaction is opened,
                                                // so an error here throws without touching the
                                                // database. It also creates new GUIDs for the task
                                                // and the mapping rows.
                                                TranslateFromBizToDb(bizDTO, out toDbTemplateDTO,
                                                    out toDbTemplateVersionDTO,
                                                    out toDbNotificationDTOs,
                                                    out toDbRecurrenceDTO,
                                                    out toDbReplicationTemplateDTO,
                                                    out toDbReplicationTemplateTaskDTOs,
                                                    out toDbDeviceMappingDTOs,
                                                    out toDbTemplateTransportDTOs);

                                                try
                                                {
                                                    // From here to the commit, any exception other than
                                                    // RollbackTransactionException leads to
                                                    // RollbackTransaction in the catch below.
                                                    MainDatabase.BeginTransaction();

                                                    // bizDTO.ID is used as the template id to find
                                                    // whichever version is currently flagged as current.
                                                    List<TemplateVersionDTO> toDbTemplateVersionDTOs = templateVersionSqlDAO.SelectByTemplateIdAndIsCurrent(bizDTO.ID, true);
                                                    // With exactly one current version, that row is set
                                                    // non-current and saved before the new version is
                                                    // written, so the two do not both stay current.
                                                    // Example: version A current, saving B leaves A with
                                                    // IsCurrent false.
                                                    if (toDbTemplateVersionDTOs.Count == 1)
                                                    {
                                                        toDbTemplateVersionDTOs[0].IsCurrent = false;
                                                        toDbTemplateVersionDTOs[0].MarkDirty();
                                                        templateVersionSqlDAO.Save(toDbTemplateVersionDTOs[0]);
                                                    }
                                                    else if (toDbTemplateVersionDTOs.Count != 0) // There should only ever be one or zero current template. Not 2, not 16, one or zero.
                                                    {
                                                        throw new ArgumentException("Cannot save because there was not one current template.");
                                                    }

                                                    // The template row is written first, then its
                                                    // version. The version id from the translator is
                                                    // carried by the replicate template, task and
                                                    // transport rows written after them.
                                                    templateSqlDAO.Save(toDbTemplateDTO);
                                                    templateVersionSqlDAO.Save(toDbTemplateVersionDTO);
                                                    notificationSqlDAO.Save(toDbNotificationDTOs);
                                                    // A template without recurrence has a null DTO,
                                                    // which is skipped rather than saved.
                                                    if (toDbRecurrenceDTO != null)
                                                    {
                                                        recurrenceSqlDAO.Save(toDbRecurrenceDTO);
                                                    }
                                                    replicationTemplateSqlDAO.Save(toDbReplicationTemplateDTO);
                                                    replicationTemplateTaskSqlDAO.Save(toDbReplicationTemplateTaskDTOs);
                                                    templateTransportSqlDAO.Save(toDbTemplateTransportDTOs);
                                                    // Mapping rows and their link rows are written only
                                                    // when there is at least one disk or network
                                                    // mapping.
                                                    if (toDbDeviceMappingDTOs.Count > 0)
                                                    {
                                                        deviceMappingSqlDAO.Save(toDbDeviceMappingDTOs);
                                                        foreach (DeviceMappingDTO dto in toDbDeviceMappingDTOs)
                                                        {
                                                            // The translator always builds exactly one task, so
                                                            // index 0 is that task, and every mapping gets a
                                                            // link row to it.
                                                            ReplicateTemplateTaskDeviceMappingDTO mapping = new ReplicateTemplateTaskDeviceMappingDTO(toDbReplicationTemplateTaskDTOs[0].ReplicateTemplateTaskId, dto.DeviceMappingId);
                                                            replicationTemplateTaskDeviceMappingSqlDAO.Save(mapping);
                                                        }
                                                    }

                                                    // Reached only when every write above succeeded; the
                                                    // translate-back below runs only after this commit.
                                                    MainDatabase.CommitTransaction();
                                                }
                                                catch (Zalvitec.Common.Exceptions.RollbackTransactionException)
                                                {
                                                    // Rethrown as is; no RollbackTransaction call is
                                                    // made for this exception type in this method.
                                                    throw;
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Any other failure, including the duplicate-current
                                                    // check above, rolls the transaction back and then
                                                    // propagates.
                                                    MainDatabase.RollbackTransaction();
                                                    throw ex;
                                                }

                                                // Copies the saved database DTOs, with their new ids
                                                // and persistence state, back into bizDTO, so the
                                                // caller's object reflects what was stored.
                                                TranslateFromDbToBiz(toDbTemplateDTO,
                                                    toDbTemplateVersionDTO,
                                                    toDbNotificationDTOs,
                                                    toDbRecurrenceDTO,
                                                    toDbReplicationTemplateDTO,
                                                    toDbReplicationTemplateTaskDTOs,
                                                    toDbDeviceMappingDTOs,
                                                    bizDTO,
                                                    toDbTemplateTransportDTOs);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the replication template for one exact version, whether or not it is current, or
        /// null when the search finds nothing.
        /// </summary>
        public ReplicationJobTemplateDTO GetReplicationJobTemplateByTemplateVersionId(Guid templateVersionId)
        {
            JobSearchTemplateDTO searchDTO = new JobSearchTemplateDTO(Guid.NewGuid());
            searchDTO.TemplateVersionId = templateVersionId;
            searchDTO.JobType = JobTypes.Replication;
            searchDTO.MarkChanged();
            // Throws NullReferenceException if ResolveCircularDependencies has not been called
            // yet.
            List<JobTemplateDTO> templates = this._templateData.Search(searchDTO);
            if (templates.Count != 0)
            {
                // Only the first result is used; if the search returns a non-replication template,
                // the cast throws InvalidCastException.
                return (ReplicationJobTemplateDTO)templates[0];
            }
            return null;
        }

        /// <summary>
        /// Same lookup as by version id, but keyed on the template id with IsCurrent set, so it
        /// returns the live version or null.
        /// </summary>
        public ReplicationJobTemplateDTO GetCurrentReplicationJobTemplateByTemplateId(Guid templateId)
        {
            JobSearchTemplateDTO searchDTO = new JobSearchTemplateDTO(Guid.NewGuid());
            searchDTO.TemplateId = templateId;
            searchDTO.JobType = JobTypes.Replication;
            searchDTO.IsCurrent = true;
            searchDTO.MarkChanged();
            List<JobTemplateDTO> templates = this._templateData.Search(searchDTO);
            if (templates.Count != 0)
            {
                return (ReplicationJobTemplateDTO)templates[0];
            }
            return null;
        }

        /// <summary>
        /// No IsCurrent or IsDeleted criterion is set, so every version the search returns for this
        /// template is included. An empty search result gives an empty list, not null.
        /// </summary>
        public List<ReplicationJobTemplateDTO> GetAllReplicationTemplatesByTemplateId(Guid templateId)
        {
            JobSearchTemplateDTO searchDTO = new JobSearchTemplateDTO(Guid.NewGuid());
            searchDTO.TemplateId = templateId;
            searchDTO.JobType = JobTypes.Replication;
            searchDTO.MarkChanged();
            List<JobTemplateDTO> replicationTemplates = this._templateData.Search(searchDTO);
            // Each element is cast; any element that is not a ReplicationJobTemplateDTO makes the
            // whole conversion throw.
            return replicationTemplates.ConvertAll<ReplicationJobTemplateDTO>(
                delegate(JobTemplateDTO x)
                {
                    return (ReplicationJobTemplateDTO)x;
                });
        }

        /// <summary>
        /// Returns the current version of every replication template, optionally including deleted
        /// ones.
        /// </summary>
        public List<ReplicationJobTemplateDTO> GetAllCurrentReplicationTemplates(bool includeDeleted)
        {
            JobSearchTemplateDTO searchDTO = new JobSearchTemplateDTO(Guid.NewGuid());
            searchDTO.JobType = JobTypes.Replication;
            // includeDeleted true leaves IsDeleted null, so no deleted criterion is set; false
            // asks only for templates with IsDeleted false.
            searchDTO.IsDeleted = (includeDeleted == true ? (bool?)null : false);
            searchDTO.IsCurrent = true;
            searchDTO.MarkChanged();
            List<JobTemplateDTO> replicationTemplates = this._templateData.Search(searchDTO);
            return replicationTemplates.ConvertAll<ReplicationJobTemplateDTO>(
                delegate(JobTemplateDTO x)
                {
                    return (ReplicationJobTemplateDTO)x;
                });
        }


        #endregion IReplicationTemplateDataManager Members

        #region Custom Translators

        /// <summary>
        /// Fills the shared template fields through the base translator, then the replication
        /// fields, mappings, transports and persistence state on toBiz. Save calls it after commit.
        /// </summary>
        internal static void TranslateFromDbToBiz(TemplateDTO fromDbTemplateDTO,
            TemplateVersionDTO fromDbTemplateVersionDTO,
            List<NotificationDTO> fromDbNotificationDTOs,
            RecurrenceDTO fromDbRecurrenceDTO,
            ReplicateTemplateDTO fromDbReplicationTemplateDTO,
            List<ReplicateTemplateTaskDTO> fromDbReplicationTemplateTaskDTOs,
            List<DeviceMappingDTO> fromDbDeviceMappingDTOs,
            ReplicationJobTemplateDTO toBiz,
            List<TemplateTransportDTO> fromDbTemplateTransportDTOs)
        {
            TemplateDataManagerBase.TranslateFromDbToBiz(fromDbTemplateDTO,
                fromDbTemplateVersionDTO,
                fromDbNotificationDTOs,
                fromDbRecurrenceDTO,
                toBiz);
            // The stored byte id goes through int into the enum, so the stored numbers must match
            // ReplicationTechnologyTypes values. The write side casts back to byte.
            toBiz.ReplicationTechnologyType = (ReplicationTechnologyTypes)((int)fromDbReplicationTemplateDTO.ReplicationTechnologyTypeId);
            // Rebuilds the flags bitmask from the boolean columns, where only a true value sets
            // its bit. Example: ReplicatePoweredOnOnly and UseCompression true, the rest false,
            // gives 1 | 4 = 5. These fixed numbers must match the enum members that
            // TranslateFromBizToDb tests.
            toBiz.Flags = (ReplicationFlagTypes)(
                (fromDbReplicationTemplateDTO.ReplicatePoweredOnOnly == true ? 1 : 0) |
                (fromDbReplicationTemplateDTO.CheckDestinationFreeSpace == true ? 2 : 0) |
                (fromDbReplicationTemplateDTO.UseCompression == true ? 4 : 0) |
                (fromDbReplicationTemplateDTO.UpdateNotes == true ? 8 : 0) |
                (fromDbReplicationTemplateDTO.EnableGuestQuiescing == true ? 16 : 0) |
                (fromDbReplicationTemplateDTO.EnableABM == true ? (int)ReplicationFlagTypes.EnableABM : 0));

            // Only the first task is read; an empty task list throws ArgumentOutOfRangeException
            // here.
            ReplicateTemplateTaskDTO fromDbReplicationTemplateTaskDTO = fromDbReplicationTemplateTaskDTOs[0];
            toBiz.SourceConnectionId = fromDbReplicationTemplateTaskDTO.SourceConnectionId;
            // A null target vCenter connection becomes Guid.Empty, the reverse of the write side,
            // which stores Guid.Empty as null.
            toBiz.TargetVcConnectionId = fromDbReplicationTemplateTaskDTO.TargetVcConnectionId ?? Guid.Empty;
            toBiz.TargetHostConnectionId = fromDbReplicationTemplateTaskDTO.TargetHostConnectionId;
            toBiz.InventoryNodeVirtualizationObjectId = fromDbReplicationTemplateTaskDTO.InventoryNodeVirtualizationObjectId;
            toBiz.InventoryNodeName = fromDbReplicationTemplateTaskDTO.InventoryNodeName;
            toBiz.ReplicaTemplateName = fromDbReplicationTemplateTaskDTO.ReplicaName;
            toBiz.PrimaryTargetDatastoreUuid = fromDbReplicationTemplateTaskDTO.PrimaryTargetDatastoreUuid;
            toBiz.SourceVirtualMachineUuid = fromDbReplicationTemplateTaskDTO.SourceVirtualMachineUuid;
            toBiz.SeededVirtualMachineUuid = fromDbReplicationTemplateTaskDTO.SeededVirtualMachineUuid;
            toBiz.IsFailedOver = fromDbReplicationTemplateTaskDTO.IsFailedOver;
            toBiz.TargetHostMoRefId = fromDbReplicationTemplateTaskDTO.TargetHostMoRefId;

            toBiz.DiskMappings = new List<ReplicationDiskMapping>();
            toBiz.NetworkMappings = new List<ReplicationNetworkMapping>();
            // Mapping type 0 becomes a disk mapping and type 1 a network mapping; any other type
            // id is ignored. SourceDevice is parsed back to the int key, so a non-numeric value
            // throws FormatException.
            foreach (DeviceMappingDTO mapping in fromDbDeviceMappingDTOs)
            {
                if (mapping.DeviceMappingTypeId == (byte)0)
                {
                    //Disk Mapping
                    toBiz.DiskMappings.Add(new ReplicationDiskMapping(Convert.ToInt32(mapping.SourceDevice), mapping.TargetDevice));
                }
                if (mapping.DeviceMappingTypeId == (byte)1)
                {
                    //Network Mapping
                    toBiz.NetworkMappings.Add(new ReplicationNetworkMapping(Convert.ToInt32(mapping.SourceDevice), mapping.TargetDevice));
                }
            }

            // Transports are copied in stored order with their rank; no sort is applied here.
            toBiz.TransportFailoverList = new List<TransportTypeDTO>();
            foreach (TemplateTransportDTO dto in fromDbTemplateTransportDTOs)
            {
                toBiz.TransportFailoverList.Add(new TransportTypeDTO()
                    {
                        Rank = dto.Rank,
                        TransportTypeId = dto.TransportTypeId
                    });
            }

            // The deleted flag of the template row decides the persistence state set on toBiz.
            TranslatePersistenceStateFromDbToBiz(fromDbTemplateDTO.IsDeleted, toBiz);
        }

        /// <summary>
        /// Builds all database DTOs for a new version. The version id returned by the base
        /// translator ties the replicate template, task and transport rows to that version.
        /// </summary>
        private static void TranslateFromBizToDb(ReplicationJobTemplateDTO fromBizReplicationJobTemplateDTO,
            out TemplateDTO toDbTemplateDTO,
            out TemplateVersionDTO toDbTemplateVersionDTO,
            out List<NotificationDTO> toDbNotificationDTOs,
            out RecurrenceDTO toDbRecurrenceDTO,
            out ReplicateTemplateDTO toDbReplicationTemplateDTO,
            out List<ReplicateTemplateTaskDTO> toDbReplicationTemplateTaskDTOs,
            out List<DeviceMappingDTO> toDbDeviceMappingDTOs,
            out List<TemplateTransportDTO> toDbTemplateTransportDTOs)
        {
            Guid toDbTemplateVersionId = TemplateDataManagerBase.TranslateFromBizToDb(fromBizReplicationJobTemplateDTO,
                out toDbTemplateDTO,
                out toDbTemplateVersionDTO,
                out toDbNotificationDTOs,
                out toDbRecurrenceDTO);

            // Each flag becomes a bool by ANDing Flags with one enum member; Convert.ToBoolean
            // gives true for any nonzero result. Example: with the UseCompression bit set in
            // Flags, the AND is nonzero and UseCompression is true.
            toDbReplicationTemplateDTO = new ReplicateTemplateDTO()
            {
                TemplateVersionId = toDbTemplateVersionId,
                ReplicationTechnologyTypeId = (byte)fromBizReplicationJobTemplateDTO.ReplicationTechnologyType,
                ReplicatePoweredOnOnly = Convert.ToBoolean(fromBizReplicationJobTemplateDTO.Flags & ReplicationFlagTypes.ReplicatePoweredOnOnly),
                CheckDestinationFreeSpace = Convert.ToBoolean(fromBizReplicationJobTemplateDTO.Flags & ReplicationFlagTypes.CheckDestinationFreeSpace),
                UseCompression = Convert.ToBoolean(fromBizReplicationJobTemplateDTO.Flags & ReplicationFlagTypes.UseCompression),
                UpdateNotes = Convert.ToBoolean(fromBizReplicationJobTemplateDTO.Flags & ReplicationFlagTypes.UpdateNotes),
                EnableGuestQuiescing = Convert.ToBoolean(fromBizReplicationJobTemplateDTO.Flags & ReplicationFlagTypes.EnableGuestQuiescing),
                EnableABM = Convert.ToBoolean(fromBizReplicationJobTemplateDTO.Flags & ReplicationFlagTypes.EnableABM),
            };

            toDbReplicationTemplateTaskDTOs = new List<ReplicateTemplateTaskDTO>();
            // Each save creates a new task id, so task and mapping rows are new rows for the new
            // version and are never updated in place.
            ReplicateTemplateTaskDTO toDbReplicationTemplateTaskDTO = new ReplicateTemplateTaskDTO()
            {
                ReplicateTemplateTaskId = Guid.NewGuid(),
                TemplateVersionId = toDbTemplateVersionId,
                SourceConnectionId = fromBizReplicationJobTemplateDTO.SourceConnectionId,
                TargetVcConnectionId = fromBizReplicationJobTemplateDTO.TargetVcConnectionId,
                TargetHostConnectionId = fromBizReplicationJobTemplateDTO.TargetHostConnectionId,
                InventoryNodeVirtualizationObjectId = fromBizReplicationJobTemplateDTO.InventoryNodeVirtualizationObjectId,
                InventoryNodeName = fromBizReplicationJobTemplateDTO.InventoryNodeName,
                ReplicaName = fromBizReplicationJobTemplateDTO.ReplicaTemplateName,
                PrimaryTargetDatastoreUuid = fromBizReplicationJobTemplateDTO.PrimaryTargetDatastoreUuid,
                SourceVirtualMachineUuid = fromBizReplicationJobTemplateDTO.SourceVirtualMachineUuid,
                SeededVirtualMachineUuid = fromBizReplicationJobTemplateDTO.SeededVirtualMachineUuid,
                IsFailedOver = fromBizReplicationJobTemplateDTO.IsFailedOver,
                TargetHostMoRefId = fromBizReplicationJobTemplateDTO.TargetHostMoRefId,
            };
            if (toDbReplicationTemplateTaskDTO.TargetVcConnectionId == Guid.Empty) toDbReplicationTemplateTaskDTO.TargetVcConnectionId = null;
            // The null check keeps Trim from being called on null. An empty-GUID string or a blank
            // value such as "   " is stored as null.
            if (fromBizReplicationJobTemplateDTO.SeededVirtualMachineUuid != null)
            {
                if (toDbReplicationTemplateTaskDTO.SeededVirtualMachineUuid == Guid.Empty.ToString())
                {
                    toDbReplicationTemplateTaskDTO.SeededVirtualMachineUuid = null;
                }
                if (string.IsNullOrEmpty(fromBizReplicationJobTemplateDTO.SeededVirtualMachineUuid.Trim()))
                {
                    toDbReplicationTemplateTaskDTO.SeededVirtualMachineUuid = null;
                }
            }
            // The list always holds exactly this one task, which Save and TranslateFromDbToBiz
            // both read at index 0.
            toDbReplicationTemplateTaskDTOs.Add(toDbReplicationTemplateTaskDTO);

            toDbDeviceMappingDTOs = new List<DeviceMappingDTO>();
            // Disk mappings are stored with type 0; the int key becomes the SourceDevice string
            // and the target datastore UUID the TargetDevice.
            foreach (ReplicationDiskMapping mapping in fromBizReplicationJobTemplateDTO.DiskMappings)
            {
                DeviceMappingDTO deviceMappingDTO = new DeviceMappingDTO()
                {
                    DeviceMappingId = Guid.NewGuid(),
                    DeviceMappingTypeId = (byte)0,
                    SourceDevice = mapping.Key.ToString(),
                    TargetDevice = mapping.TargetDatastoreUuid,
                };
                toDbDeviceMappingDTOs.Add(deviceMappingDTO);
            }
            // Network mappings are stored with type 1 and the target network name as TargetDevice;
            // reading splits the two kinds apart by this type id.
            foreach (ReplicationNetworkMapping mapping in fromBizReplicationJobTemplateDTO.NetworkMappings)
            {
                DeviceMappingDTO deviceMappingDTO = new DeviceMappingDTO()
                {
                    DeviceMappingId = Guid.NewGuid(),
                    DeviceMappingTypeId = (byte)1,
                    SourceDevice = mapping.Key.ToString(),
                    TargetDevice = mapping.TargetNetworkName
                };
                toDbDeviceMappingDTOs.Add(deviceMappingDTO);
            }

            toDbTemplateTransportDTOs = new List<TemplateTransportDTO>();
            // Transports without a Rank are dropped, so the ?? -1 fallback below is never reached.
            foreach (TransportTypeDTO transport in fromBizReplicationJobTemplateDTO.TransportFailoverList)
            {
                if (transport.Rank.HasValue)
                {
                    TemplateTransportDTO toDbTransport = new TemplateTransportDTO()
                    {
                        TemplateVersionId = toDbTemplateVersionId,
                        TransportTypeId = transport.TransportTypeId,
                        Rank = transport.Rank ?? -1
                    };
                    toDbTemplateTransportDTOs.Add(toDbTransport);
                }
            }

            // Marks the new rows for saving. The single-item task list is always marked, while
            // mapping and transport lists are marked only when they hold rows.
            TranslatePersistenceStateFromBizToDbNew(toDbReplicationTemplateDTO);
            TranslatePersistenceStateFromBizToDbNew(toDbReplicationTemplateTaskDTOs);
            if (toDbDeviceMappingDTOs.Count > 0)
            {
                TranslatePersistenceStateFromBizToDbNew(toDbDeviceMappingDTOs);
            }
            if (toDbTemplateTransportDTOs.Count > 0)
            {
                TranslatePersistenceStateFromBizToDbNew(toDbTemplateTransportDTOs);
            }
        }

    }
    #endregion Custom Translators
}
