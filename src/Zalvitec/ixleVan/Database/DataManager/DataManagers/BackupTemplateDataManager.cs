/*
 * Saves and loads backup job templates by splitting a business BackupJobTemplateDTO into database
 * DTOs (template, version, notifications, recurrence, backup settings, one task, included disks,
 * VM exclusions) and rebuilding it from them. Save translates to database form first, then in one
 * transaction demotes the existing current version and writes each piece, then translates the
 * saved DTOs back into the caller's object. The lookup methods fill in a JobSearchTemplateDTO and
 * hand it to the ITemplateDataManager supplied through ResolveCircularDependencies, so that call
 * must come before any lookup. Backup options travel as a BackupFlagTypes bitmask on the business
 * side and as separate boolean columns on the database side.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Common.Exceptions;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;
using JobSearchTemplateDTO = Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
	/// <summary>
	/// Uses MainDatabase and the static translation helpers from TemplateDataManagerBase; only the
	/// backup-specific columns, task, disks and exclusions are handled here.
	/// </summary>
	class BackupTemplateDataManager : TemplateDataManagerBase, IBackupTemplateDataManager
	{
		/// <summary>
		/// Stays null until ResolveCircularDependencies runs, so every Get method throws
		/// NullReferenceException if called first.
		/// </summary>
		private ITemplateDataManager _templateData;

		/// <summary>
		/// The database goes to the base class, which exposes it as MainDatabase for the
		/// transaction calls in Save.
		/// </summary>
		public BackupTemplateDataManager(SqlDatabase ixleVanMainDatabase)
			:base(ixleVanMainDatabase)
		{
		}

		/// <summary>
		/// Sets the search collaborator after construction instead of through the constructor; it
		/// must be called before any Get method.
		/// </summary>
		public void ResolveCircularDependencies(ITemplateDataManager templateData)
		{
			_templateData = templateData;
		}

		#region IBackupTemplateDataManager Members

		/// <summary>
		/// A persisted version that is no longer current is rejected before any database work,
		/// while an unsaved non-current template is allowed through. IncludedRepositories must hold
		/// at least one entry, because index 0 is read both during translation and after the
		/// commit. On success bizDTO is rewritten in place from what was saved.
		/// </summary>
		public void Save(BackupJobTemplateDTO bizDTO)
		{
			if (!bizDTO.IsCurrent && bizDTO.IsPersisted)
			{
				throw new ArgumentException("Already persisted Backup Job Templates can never be saved if they are not the current template.");
			}

			// The nested using blocks dispose all eight DAOs, in reverse order, whether the save
			// succeeds or throws.
			using (TemplateSqlDAO templateSqlDAO = new TemplateSqlDAO())
			{
				using (TemplateVersionSqlDAO templateVersionSqlDAO = new TemplateVersionSqlDAO())
				{
					using (NotificationSqlDAO notificationSqlDAO = new NotificationSqlDAO())
					{
						using (RecurrenceSqlDAO recurrenceSqlDAO = new RecurrenceSqlDAO())
						{
							using (BackupTemplateSqlDAO backupTemplateSqlDAO = new BackupTemplateSqlDAO())
							{
								using (BackupTemplateTaskSqlDAO backupTemplateTaskSqlDAO = new BackupTemplateTaskSqlDAO())
								{
									using (VmIncludedDiskSqlDAO vmIncludedDiskSqlDAO = new VmIncludedDiskSqlDAO())
									{
										using (VmExclusionSqlDAO vmExclusionSqlDAO = new VmExclusionSqlDAO())
										{
											TemplateDTO templateDTO;
											TemplateVersionDTO templateVersionDTO;
											List<NotificationDTO> notificationDTOs;
											RecurrenceDTO recurrenceDTO;
											BackupTemplateDTO backupTemplateDTO;
											List<BackupTemplateTaskDTO> backupTemplateTaskDTOs;
											List<VmIncludedDiskDTO> vmIncludedDiskDTOs;
											List<VmExclusionDTO> vmExclusionDTOs;

											// Translation runs before the transaction begins, so a
											// failure here (for example an empty repository list)
											// leaves the database untouched.
											this.TranslateFromBizToDb(bizDTO, out templateDTO, out templateVersionDTO, out notificationDTOs, out recurrenceDTO, out backupTemplateDTO, out backupTemplateTaskDTOs, out vmIncludedDiskDTOs, out vmExclusionDTOs);

											try
											{
												// Begin Transaction
												MainDatabase.BeginTransaction();

												// Fix for SQL 2000 which doesn't have the ability to have a non-clustered index with a where clause.
												// So we have to do the work here to make sure that no more than one current template record exists.
												List<TemplateVersionDTO> currentTemplateDTOs =
													templateVersionSqlDAO.SelectByTemplateIdAndIsCurrent(bizDTO.ID, true);
												// With zero current versions, as on the first save
												// of a template, nothing is demoted and the new
												// version simply becomes current.
												if (currentTemplateDTOs.Count == 1) // If there's one current template
												{
													currentTemplateDTOs[0].IsCurrent = false; // Mark it as no longer current
													currentTemplateDTOs[0].MarkDirty();
													templateVersionSqlDAO.Save(currentTemplateDTOs[0]); // Save it
												}
												else if (currentTemplateDTOs.Count > 0)
												{
													// Thrown inside the try, so the general catch below
													// rolls the transaction back before rethrowing.
													throw new ArgumentException("Cannot save because there was not one current template.");
												}

												// Save the data to the database
												templateSqlDAO.Save(templateDTO);
												// Each backup-specific DTO written after this line
												// carries the version id assigned during
												// translation, so the version row is written before
												// them.
												templateVersionSqlDAO.Save(templateVersionDTO);
												notificationSqlDAO.Save(notificationDTOs);
												// The base translation can produce no recurrence; in
												// that case no recurrence row is written.
												if (recurrenceDTO != null)
												{
													recurrenceSqlDAO.Save(recurrenceDTO);
												}
												backupTemplateSqlDAO.Save(backupTemplateDTO);
												backupTemplateTaskSqlDAO.Save(backupTemplateTaskDTOs);
												vmIncludedDiskSqlDAO.Save(vmIncludedDiskDTOs);
												// An empty exclusion list is skipped, matching
												// TranslateFromBizToDb, which also leaves an empty
												// list unmarked; included disks are passed to Save
												// even when empty.
												if (vmExclusionDTOs.Count > 0)
												{
													vmExclusionSqlDAO.Save(vmExclusionDTOs);
												}

												// Commit Transaction
												MainDatabase.CommitTransaction();
											}
											catch (RollbackTransactionException)
											{
												// Allow this exception to propagate up the chain
												throw;
											}
											catch
											{
												// Reached for any failure other than
												// RollbackTransactionException; that exception type
												// is rethrown without this rollback call.
												MainDatabase.RollbackTransaction();
												throw;
											}

											// Runs only after a successful commit. No repository
											// row is saved here, so the first repository from the
											// input is passed back in unchanged.
											this.TranslateFromDbToBiz(templateDTO, templateVersionDTO, notificationDTOs, recurrenceDTO, backupTemplateDTO, backupTemplateTaskDTOs
												, bizDTO.IncludedRepositories[0]
												, vmIncludedDiskDTOs, vmExclusionDTOs, bizDTO);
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
		/// Updates one column keyed by version id, with no transaction and without the
		/// current-version check that Save applies.
		/// </summary>
		public void SaveOnlyForceFullOnNextRun(BackupJobTemplateDTO bizDTO)
		{
			using (BackupTemplateSqlDAO dao = new BackupTemplateSqlDAO())
			{
				dao.UpdateForceFullOnNextRun(bizDTO.TemplateVersionId, bizDTO.ForceFullOnNextRun);
			}
		}

		/// <summary>
		/// Matches on version id alone; IsCurrent and IsDeleted are left null, so older and deleted
		/// versions are found too. Returns the first match, or null when there is none.
		/// </summary>
		public BackupJobTemplateDTO GetBackupJobTemplateByTemplateVersionId(Guid templateVersionId)
		{
			// Each search gets a new id. A null criterion leaves that field unfiltered, as the
			// includeDeleted handling in GetAllCurrentBackupTemplates relies on.
			JobSearchTemplateDTO bizSearchDTO = new JobSearchTemplateDTO(Guid.NewGuid());
			bizSearchDTO.TemplateId = null;
			bizSearchDTO.TemplateVersionId = templateVersionId;
			bizSearchDTO.JobType = JobTypes.Backup;
            bizSearchDTO.JobStatusType = null;
			bizSearchDTO.TaskStatusType = null;
            bizSearchDTO.FromDate = null;
			bizSearchDTO.ToDate = null;
			bizSearchDTO.InventorySourceConnectionId = null;
			bizSearchDTO.VirtualMachineName = null;
			bizSearchDTO.RepositoryId = null;
			bizSearchDTO.IsEnabled = null;
			bizSearchDTO.HasRecurrence = null;
			bizSearchDTO.IsDeleted = null;
			bizSearchDTO.IsCurrent = null;
			bizSearchDTO.MarkChanged(); 

			List<JobTemplateDTO> bizDTOs = _templateData.Search(bizSearchDTO);
			if (bizDTOs.Count > 0)
			{
				// Search returns the base JobTemplateDTO type; the cast throws
				// InvalidCastException if the entry is not a BackupJobTemplateDTO.
				return (BackupJobTemplateDTO)bizDTOs[0];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Filters on template id and IsCurrent = true without excluding deleted versions. Save
		/// keeps at most one current version per template, so the first result is taken.
		/// </summary>
		public BackupJobTemplateDTO GetCurrentBackupJobTemplateByTemplateId(Guid templateId)
		{
			JobSearchTemplateDTO bizSearchDTO = new JobSearchTemplateDTO(Guid.NewGuid());
			bizSearchDTO.TemplateId = templateId;
			bizSearchDTO.TemplateVersionId = null;
			bizSearchDTO.JobType = JobTypes.Backup;
			bizSearchDTO.JobStatusType = null;
			bizSearchDTO.TaskStatusType = null;
			bizSearchDTO.FromDate = null;
			bizSearchDTO.ToDate = null;
			bizSearchDTO.InventorySourceConnectionId = null;
			bizSearchDTO.VirtualMachineName = null;
			bizSearchDTO.RepositoryId = null;
			bizSearchDTO.IsEnabled = null;
			bizSearchDTO.HasRecurrence = null;
			bizSearchDTO.IsDeleted = null;
			bizSearchDTO.IsCurrent = true;
			bizSearchDTO.MarkChanged(); 

			List<JobTemplateDTO> bizDTOs = _templateData.Search(bizSearchDTO);
			if (bizDTOs.Count > 0)
			{
				return (BackupJobTemplateDTO)bizDTOs[0];
			}
			else
			{
				return null;
			}
		}

        /// <summary>
        /// Returns every version of the template, current or not and deleted or not.
        /// </summary>
        public List<BackupJobTemplateDTO> GetAllBackupTemplatesByTemplateId(Guid templateId)
        {
            JobSearchTemplateDTO bizSearchDTO = new JobSearchTemplateDTO(Guid.NewGuid());
            bizSearchDTO.TemplateId = templateId;
            bizSearchDTO.TemplateVersionId = null;
            bizSearchDTO.JobType = JobTypes.Backup;
            bizSearchDTO.JobStatusType = null;
            bizSearchDTO.TaskStatusType = null;
            bizSearchDTO.FromDate = null;
            bizSearchDTO.ToDate = null;
            bizSearchDTO.InventorySourceConnectionId = null;
            bizSearchDTO.VirtualMachineName = null;
            bizSearchDTO.RepositoryId = null;
            bizSearchDTO.IsEnabled = null;
            bizSearchDTO.HasRecurrence = null;
            bizSearchDTO.IsDeleted = null;
            bizSearchDTO.IsCurrent = null;
            bizSearchDTO.MarkChanged(); 
            List<JobTemplateDTO> bizDTOs = _templateData.Search(bizSearchDTO);
            // Each result is cast; an empty search gives an empty list, not null.
            return bizDTOs.ConvertAll<BackupJobTemplateDTO>(delegate(JobTemplateDTO x) { return (BackupJobTemplateDTO)x; });
        }//method  GetAllBackupTemplatesByTemplateId ends

        /// <summary>
        /// Returns the current version of every backup template across all template ids.
        /// </summary>
        public List<BackupJobTemplateDTO> GetAllCurrentBackupTemplates(bool includeDeleted)
        {
            JobSearchTemplateDTO bizSearchDTO = new JobSearchTemplateDTO(Guid.NewGuid());
            bizSearchDTO.TemplateId = null;
            bizSearchDTO.TemplateVersionId = null;
            bizSearchDTO.JobType = JobTypes.Backup;
            bizSearchDTO.JobStatusType = null;
            bizSearchDTO.TaskStatusType = null;
            bizSearchDTO.FromDate = null;
            bizSearchDTO.ToDate = null;
            bizSearchDTO.InventorySourceConnectionId = null;
            bizSearchDTO.VirtualMachineName = null;
            bizSearchDTO.RepositoryId = null;
            bizSearchDTO.IsEnabled = null;
            bizSearchDTO.HasRecurrence = null;
            // When includeDeleted is true the deleted filter is dropped (null); when false, only
            // non-deleted templates match.
            bizSearchDTO.IsDeleted = includeDeleted ? (bool?)null : false;
            bizSearchDTO.IsCurrent = true;
            bizSearchDTO.MarkChanged(); 
            List<JobTemplateDTO> bizDTOs = _templateData.Search(bizSearchDTO);
            return bizDTOs.ConvertAll<BackupJobTemplateDTO>(delegate(JobTemplateDTO x) { return (BackupJobTemplateDTO)x; });
        }

		/// <summary>
		/// Gets the last run backup template version.
		/// </summary>
		/// <param name="templateId">The template id.</param>
		/// <returns>The last run template version for a given template (or null if none)</returns>
		public BackupJobTemplateDTO GetLastRunBackupTemplateVersion(Guid templateId)
		{
			TemplateVersionSqlDAO templateVersionDAO = new TemplateVersionSqlDAO();
			Guid templateVersionId = templateVersionDAO.SelectLastRunBackupTemplateVersion(templateId);
			// Guid.Empty from the DAO means no run was found. Otherwise the full template for that
			// version is loaded, which may no longer be the current one.
			if (templateVersionId != Guid.Empty)
			{
				return this.GetBackupJobTemplateByTemplateVersionId(templateVersionId);
			}
			else
			{
				return null;
			}
		}
		#endregion


		/// <summary>
		/// The base helper fills the common template fields and the backup fields are copied on
		/// top. The task list must hold at least one entry, because only index 0 is read. The
		/// repository comes from the caller, not from the database.
		/// </summary>
		public void TranslateFromDbToBiz(TemplateDTO fromDbTemplateDTO, TemplateVersionDTO fromDbTemplateVersionDTO, List<NotificationDTO> fromDbNotificationDTOs, RecurrenceDTO fromDbRecurrenceDTO, BackupTemplateDTO fromDbBackupTemplateDTO, List<BackupTemplateTaskDTO> fromDbBackupTemplateTaskDTOs, RepositoryDTO fromBizRepositoryDTO, List<VmIncludedDiskDTO> fromDbVmIncludedDiskDTOs, List<VmExclusionDTO> fromDbVmExclusionDTOs, BackupJobTemplateDTO toBizBackupJobTemplateDTO)
		{
			TemplateDataManagerBase.TranslateFromDbToBiz(fromDbTemplateDTO, fromDbTemplateVersionDTO, fromDbNotificationDTOs, fromDbRecurrenceDTO, toBizBackupJobTemplateDTO);

			toBizBackupJobTemplateDTO.SpaceSavingTechnologyTypes = (SpaceSavingTechnologyTypes)fromDbBackupTemplateDTO.SpaceSavingTypeId;
			toBizBackupJobTemplateDTO.RetentionPolicySavePoints = fromDbBackupTemplateDTO.RetentionPolicyNumberOfSavePoints;
			toBizBackupJobTemplateDTO.SpaceSavingCountThreshold = fromDbBackupTemplateDTO.SpaceSavingCountThreshold;
			toBizBackupJobTemplateDTO.SpaceSavingPercentSizeThreshold = fromDbBackupTemplateDTO.SpaceSavingPercentSizeThreshold;
			// Each true column sets one bit. For example, UseCompressionFlag and UseCatalogFlag
			// true with the rest false gives Compression | Catalog. TranslateFromBizToDb performs
			// the reverse split.
			toBizBackupJobTemplateDTO.Flags = (fromDbBackupTemplateDTO.BackupOnlyIfPoweredOnFlag ? BackupFlagTypes.VmMustBePoweredOn : 0) |
				(fromDbBackupTemplateDTO.CheckFreeSpaceOnDestinationFlag ? BackupFlagTypes.CheckFreeSpaceOnDestination : 0) |
				(fromDbBackupTemplateDTO.UseCompressionFlag ? BackupFlagTypes.Compression : 0) |
				(fromDbBackupTemplateDTO.UpdateVMNotesFlag ? BackupFlagTypes.UpdateVMXAfterBackup : 0) |
				(fromDbBackupTemplateDTO.EnableGuestQuiescingFlag ? BackupFlagTypes.EnableGuestQuiesce : 0) |
				(fromDbBackupTemplateDTO.EnableActiveBlockTracking ? BackupFlagTypes.EnableActiveBlockTracking : 0) |
				(fromDbBackupTemplateDTO.UseCatalogFlag ? BackupFlagTypes.Catalog : 0) |
				(fromDbBackupTemplateDTO.VSSLogTruncate ? BackupFlagTypes.VSSLogTruncation : 0) |
				(fromDbBackupTemplateDTO.VSSAppQuiescing ? BackupFlagTypes.VSSAppQuiescing : (BackupFlagTypes)0);

			// The fifth argument is PerformNetworkBackupOnFailureFlag, which TranslateFromBizToDb
			// fills from TransportConfiguration.UseLANTransport, so the two are paired across the
			// round trip.
			toBizBackupJobTemplateDTO.TransportConfiguration = new TransportConfigurationDTO(
				fromDbBackupTemplateDTO.RunLocal,
				fromDbBackupTemplateDTO.UseSSLforLAN,
				fromDbBackupTemplateDTO.AutoSelectTransport,
				fromDbBackupTemplateDTO.UseAdvancedTransport,
				fromDbBackupTemplateDTO.PerformNetworkBackupOnFailureFlag);

			toBizBackupJobTemplateDTO.ForceFullOnNextRun = fromDbBackupTemplateDTO.ForceFullOnNextRun;

			// Assume there is only one tasks allowed for now
			toBizBackupJobTemplateDTO.InventorySourceId = fromDbBackupTemplateTaskDTOs[0].InventorySourceConnectionId;
			toBizBackupJobTemplateDTO.InventoryNodeVirtualizationObjectId = fromDbBackupTemplateTaskDTOs[0].InventoryNodeVirtualizationObjectId;
			toBizBackupJobTemplateDTO.InventoryNodeName = fromDbBackupTemplateTaskDTOs[0].InventoryNodeName;
			// Wraps the caller-supplied repository as the only entry; it is not read from the task
			// row.
			toBizBackupJobTemplateDTO.IncludedRepositories = new List<RepositoryDTO>(new RepositoryDTO[] { fromBizRepositoryDTO });
			toBizBackupJobTemplateDTO.BackupGroupId = fromDbBackupTemplateTaskDTOs[0].BackupGroupId;

			toBizBackupJobTemplateDTO.IncludedDisks = new List<int>();
			foreach (VmIncludedDiskDTO fromDbVmIncludedDiskDTO in fromDbVmIncludedDiskDTOs)
			{
				// Disk addresses are stored as text (see TranslateFromBizToDb) and parsed back, so
				// "3" becomes 3; non-numeric text throws FormatException.
				toBizBackupJobTemplateDTO.IncludedDisks.Add(Convert.ToInt32(fromDbVmIncludedDiskDTO.DiskAddress));
			}

			toBizBackupJobTemplateDTO.ExcludedVms = new List<string>();
			foreach (VmExclusionDTO fromDbVmExclusionDTO in fromDbVmExclusionDTOs)
			{
				toBizBackupJobTemplateDTO.ExcludedVms.Add(fromDbVmExclusionDTO.VmUuid);
			}

			// The persistence state of the business object comes from the template row's IsDeleted
			// flag.
			TranslatePersistenceStateFromDbToBiz(fromDbTemplateDTO.IsDeleted,
				toBizBackupJobTemplateDTO);
		}


		/// <summary>
		/// Every DTO built here is keyed to the version id returned by the base translation. The
		/// task, disks and exclusions all get fresh Guids, so each save produces new rows rather
		/// than updating old ones.
		/// </summary>
		private void TranslateFromBizToDb(BackupJobTemplateDTO fromBizBackupJobTemplateDTO, out TemplateDTO toDbTemplateDTO, out TemplateVersionDTO toDbTemplateVersionDTO, out List<NotificationDTO> toDbNotificationDTOs, out RecurrenceDTO toDbRecurrenceDTO, out BackupTemplateDTO toDbBackupTemplateDTO, out List<BackupTemplateTaskDTO> toDbBackupTemplateTaskDTOs, out List<VmIncludedDiskDTO> toDbVmIncludedDiskDTOs, out List<VmExclusionDTO> toDbVmExclusionDTOs)
		{
			Guid templateVersionId = TemplateDataManagerBase.TranslateFromBizToDb(fromBizBackupJobTemplateDTO, out toDbTemplateDTO, out toDbTemplateVersionDTO, out toDbNotificationDTOs, out toDbRecurrenceDTO);

			toDbBackupTemplateDTO = new BackupTemplateDTO();
			toDbBackupTemplateDTO.TemplateVersionId = templateVersionId;
			// The enum is narrowed to a byte, and TranslateFromDbToBiz casts it back, so it must
			// fit in a byte.
			toDbBackupTemplateDTO.SpaceSavingTypeId = (byte)fromBizBackupJobTemplateDTO.SpaceSavingTechnologyTypes;
			toDbBackupTemplateDTO.RetentionPolicyNumberOfSavePoints = fromBizBackupJobTemplateDTO.RetentionPolicySavePoints;
			toDbBackupTemplateDTO.SpaceSavingCountThreshold = fromBizBackupJobTemplateDTO.SpaceSavingCountThreshold;
			toDbBackupTemplateDTO.SpaceSavingPercentSizeThreshold = fromBizBackupJobTemplateDTO.SpaceSavingPercentSizeThreshold;
			// Convert.ToBoolean on a masked enum is true when the bit is set. With Flags =
			// Compression | Catalog, this line gives false and the compression line gives true.
			toDbBackupTemplateDTO.BackupOnlyIfPoweredOnFlag = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.VmMustBePoweredOn);
			toDbBackupTemplateDTO.CheckFreeSpaceOnDestinationFlag = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.CheckFreeSpaceOnDestination);
			toDbBackupTemplateDTO.UseCompressionFlag = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.Compression);
			toDbBackupTemplateDTO.UpdateVMNotesFlag = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.UpdateVMXAfterBackup);
			toDbBackupTemplateDTO.EnableGuestQuiescingFlag = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.EnableGuestQuiesce);
			// UseLANTransport is stored in PerformNetworkBackupOnFailureFlag and comes back as the
			// fifth TransportConfigurationDTO argument on load.
			toDbBackupTemplateDTO.PerformNetworkBackupOnFailureFlag = fromBizBackupJobTemplateDTO.TransportConfiguration.UseLANTransport;
			toDbBackupTemplateDTO.UseAdvancedTransport = fromBizBackupJobTemplateDTO.TransportConfiguration.UseAdvancedTransport;
			toDbBackupTemplateDTO.ForceFullOnNextRun = fromBizBackupJobTemplateDTO.ForceFullOnNextRun;

			toDbBackupTemplateDTO.EnableActiveBlockTracking = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.EnableActiveBlockTracking);
			toDbBackupTemplateDTO.UseCatalogFlag = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.Catalog);
			toDbBackupTemplateDTO.VSSLogTruncate = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.VSSLogTruncation);
			toDbBackupTemplateDTO.VSSAppQuiescing = Convert.ToBoolean(fromBizBackupJobTemplateDTO.Flags & BackupFlagTypes.VSSAppQuiescing);
			toDbBackupTemplateDTO.AutoSelectTransport = fromBizBackupJobTemplateDTO.TransportConfiguration.AutoSelectTransport;
			toDbBackupTemplateDTO.UseSSLforLAN = fromBizBackupJobTemplateDTO.TransportConfiguration.UseSSLforLAN;
			toDbBackupTemplateDTO.RunLocal = fromBizBackupJobTemplateDTO.TransportConfiguration.RunLocal;

			toDbBackupTemplateTaskDTOs = new List<BackupTemplateTaskDTO>();
			// Exactly one task is built per version, which is why the load path reads only task
			// index 0.
			BackupTemplateTaskDTO toDbBackupTemplateTaskDTO = new BackupTemplateTaskDTO();
			toDbBackupTemplateTaskDTOs.Add(toDbBackupTemplateTaskDTO);
			toDbBackupTemplateTaskDTO.BackupTemplateTaskId = Guid.NewGuid();
			toDbBackupTemplateTaskDTO.TemplateVersionId = templateVersionId;
			toDbBackupTemplateTaskDTO.InventorySourceConnectionId = fromBizBackupJobTemplateDTO.InventorySourceId;
			toDbBackupTemplateTaskDTO.InventoryNodeVirtualizationObjectId = fromBizBackupJobTemplateDTO.InventoryNodeVirtualizationObjectId;
			toDbBackupTemplateTaskDTO.InventoryNodeName = fromBizBackupJobTemplateDTO.InventoryNodeName;
			// Throws if IncludedRepositories is empty, which Save relies on before its transaction
			// begins.
			toDbBackupTemplateTaskDTO.RepositoryId = fromBizBackupJobTemplateDTO.IncludedRepositories[0].ID;
			toDbBackupTemplateTaskDTO.BackupGroupId = fromBizBackupJobTemplateDTO.BackupGroupId;

			toDbVmIncludedDiskDTOs = new List<VmIncludedDiskDTO>();
			foreach (int includedDiskAddress in fromBizBackupJobTemplateDTO.IncludedDisks)
			{
				// The integer address is stored as its decimal text, so 3 becomes "3" and is
				// parsed back on load.
				toDbVmIncludedDiskDTOs.Add(new VmIncludedDiskDTO(Guid.NewGuid(), templateVersionId, includedDiskAddress.ToString()));
			}

			toDbVmExclusionDTOs = new List<VmExclusionDTO>();
			// Each excluded VM UUID becomes its own row with a new id and the current version id.
			foreach (string vmExclusion in fromBizBackupJobTemplateDTO.ExcludedVms)
			{
				toDbVmExclusionDTOs.Add(new VmExclusionDTO(Guid.NewGuid(), templateVersionId, vmExclusion, "DB_LAYER_TODO"));
			}

			// The backup settings, task and disk DTOs go through the same helper, while the
			// exclusions are skipped when empty, mirroring the empty check in Save.
			TranslatePersistenceStateFromBizToDbNew(toDbBackupTemplateDTO);
			TranslatePersistenceStateFromBizToDbNew(toDbBackupTemplateTaskDTOs);
			TranslatePersistenceStateFromBizToDbNew(toDbVmIncludedDiskDTOs);
			if (toDbVmExclusionDTOs.Count > 0)
			{
				TranslatePersistenceStateFromBizToDbNew(toDbVmExclusionDTOs);
			}
		}
	}
}
