/*
 * Stores restore job templates and reads them back, for both virtual and physical restores. Save
 * converts a business template into database rows and writes them in one transaction, after first
 * marking the existing current version as no longer current. The rows are the template, its
 * version, notifications, recurrence, restore settings, one task per save point and the disk and
 * network mappings of each task. The lookup methods build a restore-only search and hand it to the
 * template data manager set through ResolveCircularDependencies, so that call must come first. The
 * public TranslateFromDbToBiz overloads rebuild a business template from those rows plus save
 * points the caller has already loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zalvitec.Common.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Exceptions;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using SavePointDTO = Zalvitec.ixleVan.Facade.DTO.SavePointDTO;
using JobSearchTemplateDTO = Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
	/// <summary>
	/// Adds restore-specific columns, tasks and device mappings on top of the template and version
	/// handling in TemplateDataManagerBase.
	/// </summary>
	class RestoreTemplateDataManager : TemplateDataManagerBase, IRestoreTemplateDataManager
	{
		/// <summary>
		/// Stored as a byte in RestoreTemplateDTO.RestoreType, so Virtual is 0 and Physical is 1 by
		/// declaration order; reordering the members would change what existing rows mean.
		/// </summary>
		public enum RestoreType
		{
			Virtual,
			Physical
		}

		#region Members
		/// <summary>
		/// Used to load the repository of each save point while translating tasks from the
		/// database.
		/// </summary>
		private readonly IRepositoryDataManager _repositoryDataManager;
		/// <summary>
		/// Not readonly and not set by the constructor; it stays null until
		/// ResolveCircularDependencies runs, and every lookup method dereferences it.
		/// </summary>
		private ITemplateDataManager _templateData;
		/// <summary>
		/// Used to resolve the connection stored on each virtual restore task.
		/// </summary>
		private readonly IInventorySourceDataManager _inventoryData; 
		#endregion

		#region Constructors
		public RestoreTemplateDataManager(SqlDatabase ixleVanMainDatabase, IInventorySourceDataManager inventoryData, IRepositoryDataManager repositoryDataManager)
			: base (ixleVanMainDatabase)
		{
			_inventoryData = inventoryData;
			_repositoryDataManager = repositoryDataManager;
		} 
		#endregion

		#region Private Interface
		/// <summary>
		/// Chooses the save-point type from the template type: a RestoreJobTemplateDTO gets a
		/// RestoreSavePointDTO, and any other template gets a PhysicalRestoreSavePointDTO.
		/// </summary>
		RestoreSavePointBaseDTO NewRestoreSavepoint(RestoreJobTemplateBaseDTO jobtemplate)
		{
			return jobtemplate is RestoreJobTemplateDTO ? new RestoreSavePointDTO() as RestoreSavePointBaseDTO : new PhysicalRestoreSavePointDTO() as RestoreSavePointBaseDTO;
		}
		#endregion

		#region IRestoreTemplateDataManager Interface

		/// <summary>
		/// Supplies the template data manager after construction, because the two managers depend
		/// on each other; call this before any Get method.
		/// </summary>
		public void ResolveCircularDependencies(ITemplateDataManager templateData)
		{
			_templateData = templateData;
		}

		public void Save(RestoreJobTemplateBaseDTO bizDTO)
		{
			SaveTemplateDTO(bizDTO);
		}

		private void SaveTemplateDTO(RestoreJobTemplateBaseDTO bizDTO)
		{

			// Ensure setting not current on previously persisted job
			if (!bizDTO.IsCurrent && bizDTO.IsPersisted)
				throw new ArgumentException("Already persisted Restore Job Templates can never be saved if they are not the current template.");

			// The translation to database DTOs runs before the transaction starts, so a failure
			// there (for example a virtual task without a connection) throws without opening a
			// transaction. The DAOs are disposed when the block exits, on success and on failure.
			using (var templateSqlDAO = new TemplateSqlDAO())
			using (var templateVersionSqlDAO = new TemplateVersionSqlDAO())
			using (var notificationSqlDAO = new NotificationSqlDAO())
			using (var recurrenceSqlDAO = new RecurrenceSqlDAO())
			using (var restoreTemplateSqlDAO = new RestoreTemplateSqlDAO())
			using (var restoreTemplateTaskSqlDAO = new RestoreTemplateTaskSqlDAO())
			using (var vmDeviceMappingSqlDAO = new VmDeviceMappingSqlDAO())
			{

				TemplateDTO toDbTemplateDTO;
				TemplateVersionDTO toDbTemplateVersionDTO;
				List<NotificationDTO> toDbNotificationDTOs;
				RecurrenceDTO toDbRecurrenceDTO;
				RestoreTemplateDTO toDbRestoreTemplateDTO;
				List<RestoreTemplateTaskDTO> toDbRestoreTemplateTaskDTOs;
				List<VmDeviceMappingDTO> toDbVmDeviceMappingDTOs;
				TranslateFromBizToDb(bizDTO, out toDbTemplateDTO, out toDbTemplateVersionDTO, out toDbNotificationDTOs,
									 out toDbRecurrenceDTO, out toDbRestoreTemplateDTO, out toDbRestoreTemplateTaskDTOs,
									 out toDbVmDeviceMappingDTOs);


				try
				{
					MainDatabase.BeginTransaction();

					//If job template allready exist and is current, set it to oldversion before saving a new current
					var oldList = templateVersionSqlDAO.SelectByTemplateIdAndIsCurrent(bizDTO.ID, true);
					// Exactly one current version is demoted before the new one is written. Zero
					// matches is the first save of this template. More than one is rejected, and
					// that exception is thrown inside the try, so the generic catch rolls the
					// transaction back.
					if (oldList.Count == 1)
					{
						oldList[0].IsCurrent = false;
						oldList[0].MarkDirty();
						templateVersionSqlDAO.Save(oldList[0]);
					}
					else if (oldList.Count != 0)
					{
						// only save where some previous entries may exist
						throw new ArgumentException("Cannot save because there was not one current template.");
					}

					// should always do inserts because there is a new templateversionid


					templateSqlDAO.Save(toDbTemplateDTO);
					// The version row is written right after the template row, and the rows linked
					// to the version are written after both.
					templateVersionSqlDAO.Save(toDbTemplateVersionDTO);
					notificationSqlDAO.Save(toDbNotificationDTOs);
					// A template without recurrence has no recurrence row.
					if (toDbRecurrenceDTO != null)
						recurrenceSqlDAO.Save(toDbRecurrenceDTO);
					restoreTemplateSqlDAO.Save(toDbRestoreTemplateDTO);
					restoreTemplateTaskSqlDAO.Save(toDbRestoreTemplateTaskDTOs);
					// Device mappings are saved last, after the tasks whose RestoreTemplateTaskId
					// they reference.
					vmDeviceMappingSqlDAO.Save(toDbVmDeviceMappingDTOs);

					MainDatabase.CommitTransaction();
				}
				catch (RollbackTransactionException) // Fix M3328445 throw the rollback.
				{
					// Important: Propagate rollback exception because it is handled and this will be interpreted as ok
					throw;
				}
				catch
				{
					// Any exception other than RollbackTransactionException rolls back here, and
					// the original exception is then rethrown to the caller.
					MainDatabase.RollbackTransaction();
					throw;
				}

				//update biz DTO's id after save
				if (bizDTO is RestoreJobTemplateDTO)
					TranslateFromDbToBiz(toDbTemplateDTO, toDbTemplateVersionDTO, toDbNotificationDTOs, toDbRecurrenceDTO, toDbRestoreTemplateDTO, toDbRestoreTemplateTaskDTOs, new List<VirtualSavePointDTO>(),
					                     toDbVmDeviceMappingDTOs, bizDTO as RestoreJobTemplateDTO);
				// The type check is independent of the one above rather than an else branch. Both
				// calls pass an empty save-point list, so Find matches no task and no save points
				// are appended to the template's set. They only refresh identifiers, flags,
				// transport settings for virtual templates, and persistence state.
				if (bizDTO is PhysicalRestoreJobTemplateDTO)
					TranslateFromDbToBiz(toDbTemplateDTO, toDbTemplateVersionDTO, toDbNotificationDTOs, toDbRecurrenceDTO, toDbRestoreTemplateDTO, toDbRestoreTemplateTaskDTOs, new List<PhysicalSavePointDTO>(),
					                     toDbVmDeviceMappingDTOs, bizDTO as PhysicalRestoreJobTemplateDTO);
			}
		}

		/// <summary>
		/// The search keeps only restore jobs whose version is current for this template id. It
		/// returns the first result, or null when none is found, and throws InvalidCastException if
		/// that result is not a restore template.
		/// </summary>
		public RestoreJobTemplateBaseDTO GetCurrentRestoreJobTemplateByTemplateId(Guid templateId)
		{
			var searchTemplate = new JobSearchTemplateDTO(Guid.NewGuid())
									{
										TemplateId = templateId,
										TemplateVersionId = null,
										JobType = JobTypes.Restore,
										JobStatusType = null,
										TaskStatusType = null,
										FromDate = null,
										ToDate = null,
										InventorySourceConnectionId = null,
										VirtualMachineName = null,
										RepositoryId = null,
										IsEnabled = null,
										HasRecurrence = null,
										IsDeleted = null,
										IsCurrent = true
									};
			searchTemplate.MarkChanged();

			//Fetch template
			var retrievedTemplateDTO = _templateData.Search(searchTemplate);

			return retrievedTemplateDTO.Count == 0 ? null : (RestoreJobTemplateBaseDTO)retrievedTemplateDTO[0];
		}

		/// <summary>
		/// The version id names a single version, so this returns the first match whether or not
		/// that version is current or deleted, and null when none is found.
		/// </summary>
		public RestoreJobTemplateBaseDTO GetRestoreJobTemplateByTemplateVersionId(Guid templateVersionId)
		{
			var searchTemplate = new JobSearchTemplateDTO(Guid.NewGuid())
									{
										TemplateId = null,
										TemplateVersionId = templateVersionId,
										JobType = JobTypes.Restore,
										JobStatusType = null,
										TaskStatusType = null,
										FromDate = null,
										ToDate = null,
										InventorySourceConnectionId = null,
										VirtualMachineName = null,
										RepositoryId = null,
										IsDeleted = null,
										IsCurrent = null
									};
			searchTemplate.MarkChanged();

			//Fetch template
			var retrievedTemplateDTO = _templateData.Search(searchTemplate);

			return retrievedTemplateDTO.Count == 0 ? null : (RestoreJobTemplateBaseDTO)retrievedTemplateDTO[0];

		}

		/// <summary>
		/// Returns every non-deleted restore version of the template, current or not, each cast to
		/// the restore base type.
		/// </summary>
		public List<RestoreJobTemplateBaseDTO> GetAllRestoreTemplatesByTemplateId(Guid templateId)
		{
			var searchTemplate = new JobSearchTemplateDTO(Guid.NewGuid())
									{
										TemplateId = templateId,
										TemplateVersionId = null,
										JobType = JobTypes.Restore,
										JobStatusType = null,
										TaskStatusType = null,
										FromDate = null,
										ToDate = null,
										InventorySourceConnectionId = null,
										VirtualMachineName = null,
										RepositoryId = null,
										IsDeleted = false,
										IsCurrent = null
									};
			searchTemplate.MarkChanged();

			List<JobTemplateDTO> retrievedTemplateDTOs = _templateData.Search(searchTemplate);

			return retrievedTemplateDTOs.ConvertAll(x => (RestoreJobTemplateBaseDTO)x);
		}

		/// <summary>
		/// For example, includeDeleted true sets the IsDeleted criterion to null, and false sets it
		/// to false so that only non-deleted current templates come back.
		/// </summary>
		public List<RestoreJobTemplateBaseDTO> GetAllCurrentRestoreTemplates(bool includeDeleted)
		{
			var searchTemplate = new JobSearchTemplateDTO(Guid.NewGuid())
									{
										TemplateId = null,
										TemplateVersionId = null,
										JobType = JobTypes.Restore,
										JobStatusType = null,
										TaskStatusType = null,
										FromDate = null,
										ToDate = null,
										InventorySourceConnectionId = null,
										VirtualMachineName = null,
										RepositoryId = null,
										IsEnabled = null,
										HasRecurrence = null,
										IsDeleted = includeDeleted ? (bool?) null : false,
										IsCurrent = true
									};
			searchTemplate.MarkChanged();

			List<JobTemplateDTO> retrievedTemplateDTOs = _templateData.Search(searchTemplate);

			return retrievedTemplateDTOs.ConvertAll(x => (RestoreJobTemplateBaseDTO)x);
		}


		/// <summary>
		/// Rebuilds a physical restore template. Flags are always NoFlags here, and no transport
		/// configuration is set from the restore row.
		/// </summary>
		public void TranslateFromDbToBiz(TemplateDTO fromDbTemplateDTO, TemplateVersionDTO fromDbTemplateVersionDTO, List<NotificationDTO> fromDbNotificationDTOs, RecurrenceDTO fromDbRecurrenceDTO, RestoreTemplateDTO fromDbRestoreTemplateDTO, List<RestoreTemplateTaskDTO> fromDbRestoreTemplateTaskDTOs, List<PhysicalSavePointDTO> fromBizSavePointDTOs, List<VmDeviceMappingDTO> fromDbVmDeviceMappingDTOs, PhysicalRestoreJobTemplateDTO toBizRestoreJobTemplateDTO)
		{
			TranslateFromDbToBiz(fromDbTemplateDTO, fromDbTemplateVersionDTO, fromDbNotificationDTOs, fromDbRecurrenceDTO, toBizRestoreJobTemplateDTO);

			//Updates
			toBizRestoreJobTemplateDTO.Flags = RestoreFlagTypes.NoFlags;

			// Collects the distinct subtypes of the matched save points. The values are boxed
			// enums, and IndexOf compares them with Equals, so a repeated subtype is found by
			// value and not added twice.
			var templateSubTypesList = new ArrayList();
			RestoreSavePointBaseDTO toBizSavePointDTO;
			PhysicalSavePointDTO fromBizSavePointDTO;
			// Tasks whose SavePointId matches no save point in the supplied list are skipped
			// completely, so they add no save point and no subtype.
			foreach (var fromDbTaskDTO in fromDbRestoreTemplateTaskDTOs)
			{
				toBizSavePointDTO = NewRestoreSavepoint(toBizRestoreJobTemplateDTO);

				var fromDbTaskDTO1 = fromDbTaskDTO;
				fromBizSavePointDTO = fromBizSavePointDTOs.Find(x => x.ID.Equals(fromDbTaskDTO1.SavePointId));

				if (fromBizSavePointDTO != null)
				{
					TranslateFromDbToBiz(fromDbTaskDTO, fromBizSavePointDTO, fromDbVmDeviceMappingDTOs, toBizSavePointDTO);

					// Snapshot save points map to Physical, Combo to Both, and every other type to
					// Virtual.
					var restoreType = fromBizSavePointDTO.SavePointTypeID.Equals(SavePointTypes.Snapshot) ? RestoreTemplateSubTypes.Physical : fromBizSavePointDTO.SavePointTypeID.Equals(SavePointTypes.Combo) ? RestoreTemplateSubTypes.Both : RestoreTemplateSubTypes.Virtual;

					int index = templateSubTypesList.IndexOf(restoreType);

					if (index.Equals(-1))
						templateSubTypesList.Add(restoreType);

					toBizRestoreJobTemplateDTO.SavePointSet.SavePoints.Add((PhysicalRestoreSavePointDTO)toBizSavePointDTO);
				}
			}

			// TemplateSubType is set only when all matched save points share one subtype. For
			// example, two Snapshot save points give [Physical], so the subtype is Physical, while
			// Snapshot plus Combo gives [Physical, Both] and the existing value is kept.
			if (templateSubTypesList.Count.Equals(1))
				toBizRestoreJobTemplateDTO.TemplateSubType = templateSubTypesList[0] is RestoreTemplateSubTypes
																? (RestoreTemplateSubTypes)templateSubTypesList[0]
																: RestoreTemplateSubTypes.Virtual;

			TranslatePersistenceStateFromDbToBiz(fromDbTemplateDTO.IsDeleted, toBizRestoreJobTemplateDTO);
		}

		/// <summary>
		/// Rebuilds a virtual restore template, including flags and transport settings from the
		/// restore row, and one save point with its mappings for each matched task.
		/// </summary>
		public void TranslateFromDbToBiz(TemplateDTO fromDbTemplateDTO, TemplateVersionDTO fromDbTemplateVersionDTO, List<NotificationDTO> fromDbNotificationDTOs, RecurrenceDTO fromDbRecurrenceDTO, RestoreTemplateDTO fromDbRestoreTemplateDTO, List<RestoreTemplateTaskDTO> fromDbRestoreTemplateTaskDTOs, List<VirtualSavePointDTO> fromBizSavePointDTOs, List<VmDeviceMappingDTO> fromDbVmDeviceMappingDTOs, RestoreJobTemplateDTO toBizRestoreJobTemplateDTO)
		{
			TranslateFromDbToBiz(fromDbTemplateDTO, fromDbTemplateVersionDTO, fromDbNotificationDTOs, fromDbRecurrenceDTO, toBizRestoreJobTemplateDTO);

			//Updates
			toBizRestoreJobTemplateDTO.Flags =
				(fromDbRestoreTemplateDTO.PowerOnAfterRestoreFlag ? RestoreFlagTypes.ForcePowerOn : RestoreFlagTypes.NoFlags) | (fromDbRestoreTemplateDTO.OverwriteVMFlag ? RestoreFlagTypes.ForceOverwrite : RestoreFlagTypes.NoFlags);

			// The arguments are positional and must stay in this order. The fifth argument is the
			// column that Save fills from TransportConfiguration.UseLANTransport.
			toBizRestoreJobTemplateDTO.TransportConfiguration = new TransportConfigurationDTO(fromDbRestoreTemplateDTO.RunLocal,
																							  fromDbRestoreTemplateDTO.UseSSLforLAN,
																							  fromDbRestoreTemplateDTO.AutoSelectTransport,
																							  fromDbRestoreTemplateDTO.UseAdvancedTransport,
																							  fromDbRestoreTemplateDTO.PerformNetworkRestoreOnFailureFlag);

			var templateSubTypesList = new ArrayList();
			RestoreSavePointBaseDTO toBizSavePointDTO;
			VirtualSavePointDTO fromBizSavePointDTO;
			foreach (var fromDbTaskDTO in fromDbRestoreTemplateTaskDTOs)
			{
				toBizSavePointDTO = NewRestoreSavepoint(toBizRestoreJobTemplateDTO);

				var fromDbTaskDTO1 = fromDbTaskDTO;
				fromBizSavePointDTO = fromBizSavePointDTOs.Find(x => x.ID.Equals(fromDbTaskDTO1.SavePointId));

				if (fromBizSavePointDTO != null)
				{
					TranslateFromDbToBiz(fromDbTaskDTO, fromBizSavePointDTO, fromDbVmDeviceMappingDTOs, toBizSavePointDTO);
					var restoreType = fromBizSavePointDTO.SavePointTypeID.Equals(SavePointTypes.Snapshot) ? RestoreTemplateSubTypes.Physical : fromBizSavePointDTO.SavePointTypeID.Equals(SavePointTypes.Combo) ? RestoreTemplateSubTypes.Both : RestoreTemplateSubTypes.Virtual;

					int index = templateSubTypesList.IndexOf(restoreType);

					if (index.Equals(-1))
						templateSubTypesList.Add(restoreType);

					toBizRestoreJobTemplateDTO.SavePointSet.SavePoints.Add((RestoreSavePointDTO)toBizSavePointDTO);
				}
			}

			// Same rule as the physical overload: TemplateSubType is assigned only when exactly
			// one distinct subtype was found.
			if (templateSubTypesList.Count.Equals(1))
				toBizRestoreJobTemplateDTO.TemplateSubType = templateSubTypesList[0] is RestoreTemplateSubTypes
																? (RestoreTemplateSubTypes)templateSubTypesList[0]
																: RestoreTemplateSubTypes.Virtual;

			TranslatePersistenceStateFromDbToBiz(fromDbTemplateDTO.IsDeleted, toBizRestoreJobTemplateDTO);
		}

		/// <summary>
		/// Fills one business save point from a task row. The two type checks are separate if
		/// statements, and each one loads the repository for the save point.
		/// </summary>
		private void TranslateFromDbToBiz(RestoreTemplateTaskDTO fromDbRestoreTemplateTaskDTO, SavePointDTO fromDbSavePointDTO, IEnumerable<VmDeviceMappingDTO> fromDbVmDeviceMappingDTOs, RestoreSavePointBaseDTO toBizRestoreSavePointDTO)
		{
			if (toBizRestoreSavePointDTO is RestoreSavePointDTO)
			{
				var task = (RestoreSavePointDTO)toBizRestoreSavePointDTO;

				task.MachineName = fromDbRestoreTemplateTaskDTO.RestoreAsVmName;
				task.PrimaryDatastore = new DatastoreDTO
											{
												VirtualizationObjectRefID = fromDbRestoreTemplateTaskDTO.DestinationPrimaryDatastoreVirtualizationObjectId,
												Name = fromDbRestoreTemplateTaskDTO.DestinationPrimaryDatastoreName
											};
				task.SavePoint = (VirtualSavePointDTO)fromDbSavePointDTO; // UUID in repository

				// Fill network mappings
				IEnumerable<VmDeviceMappingDTO> netMappings =
					fromDbVmDeviceMappingDTOs.Where(
						mapping => mapping.DeviceMappingTypeId == 1 && mapping.RestoreTemplateTaskId == fromDbRestoreTemplateTaskDTO.RestoreTemplateTaskId);
				IEnumerable<VmDeviceMappingDTO> diskMappings =
					fromDbVmDeviceMappingDTOs.Where(
						mapping => mapping.DeviceMappingTypeId == 0 && mapping.RestoreTemplateTaskId == fromDbRestoreTemplateTaskDTO.RestoreTemplateTaskId);

				// each task has a set of disk mappings
				task.NetworkMapping = new List<RestoreAdapter>();
				task.RestoreDisks = new List<RestoreDisk>();
				task.RestoreTargetHost = new HostSystemNodeDTO();

				toBizRestoreSavePointDTO.Repository = _repositoryDataManager.GetRepository(fromDbSavePointDTO.RepositoryID);

				// GetInventorySource returns null when the stored source is not a
				// WebServiceConnectionDTO. In that case Connection is null and the host name falls
				// back to the stored TargetHostName.
				var inventorySource = GetInventorySource(fromDbRestoreTemplateTaskDTO.InventorySourceConnectionId);
				task.Connection = inventorySource;
				// A direct host connection supplies its own host name. Any other connection uses
				// the name saved with the task.
				task.RestoreTargetHost.Name = inventorySource is HostConnectionDTO ? inventorySource.Host : fromDbRestoreTemplateTaskDTO.TargetHostName;

				foreach (var mapping in netMappings)
				{
					// Only the adapter label is restored. The target network is rebuilt from the
					// stored object id and name.
					VirtualMachineAdapter vmAdapter = new VirtualMachineAdapter
														{
															Label = mapping.FromDevice
														};

					RestoreAdapter restoreAdapter = new RestoreAdapter(vmAdapter)
														{
															AdapterNetwork = new NetworkDTO
																				{
																					VirtualizationObjectRefID = mapping.ToDevice,
																					Name = mapping.ToDeviceName
																				}
														};


					task.NetworkMapping.Add(restoreAdapter);
				}

				foreach (var mapping in diskMappings)
				{
					// The stored FromDevice value becomes the disk entry, and the stored target
					// datastore is rebuilt from ToDevice and ToDeviceName.
					RestoreDisk disk = new RestoreDisk(mapping.FromDevice)
										{
											DiskDatastore = new DatastoreDTO
																{
																	VirtualizationObjectRefID = mapping.ToDevice,
																	Name = mapping.ToDeviceName
																}
										};

					task.RestoreDisks.Add(disk);
				}
			}
			// For physical save points, the machine name comes from the save point and not from
			// the task row.
			if (toBizRestoreSavePointDTO is PhysicalRestoreSavePointDTO)
			{
				var physicalTask = (PhysicalRestoreSavePointDTO) toBizRestoreSavePointDTO;
				physicalTask.SavePoint = (PhysicalSavePointDTO) fromDbSavePointDTO;
				toBizRestoreSavePointDTO.Repository = _repositoryDataManager.GetRepository(fromDbSavePointDTO.RepositoryID);
				physicalTask.MachineName = fromDbSavePointDTO.MachineName;
				IPhysicalMachineConfig machineconfig = ((PhysicalSavePointDTO)fromDbSavePointDTO).PhysicalMachineConfig;
				// MachineUUID is set only when the save point has a machine configuration. new
				// Guid throws FormatException if the stored Uuid string is not a valid GUID.
				if (machineconfig != null)
				{
					physicalTask.MachineUUID = new Guid(((PhysConfig)machineconfig).Uuid);
				}

				// Save writes the target IP address into TargetHostName, so it is read back from
				// that column here.
				physicalTask.Connection = new RestoreDiskConnectionDTO
											{
												IpAddress = fromDbRestoreTemplateTaskDTO.TargetHostName
											};

				var diskMappings =
					fromDbVmDeviceMappingDTOs.Where(mapping => mapping.DeviceMappingTypeId == 0 && mapping.RestoreTemplateTaskId == fromDbRestoreTemplateTaskDTO.RestoreTemplateTaskId);

				physicalTask.RestoreDiskMap = new Dictionary<FileMapEntry, PhysicalDiskDTO>();
				// Each disk mapping becomes one entry in the map: FromDevice gives the destination
				// file id in the key, and ToDeviceName gives the device file in the value.
				foreach (VmDeviceMappingDTO diskMapping in diskMappings)
				{
					var virtualDisk =
						new PhysicalDiskDTO
							{
								DeviceFile = diskMapping.ToDeviceName,
							};
					var fileMapping = new FileMapEntry
										{
											DestinationFileUUID = diskMapping.FromDevice,
										};
					physicalTask.RestoreDiskMap.Add(fileMapping, virtualDisk);
				}
			}
		}

		/// <summary>
		/// The as cast returns null instead of throwing when the source has another connection
		/// type.
		/// </summary>
		private WebServiceConnectionDTO GetInventorySource(Guid inventorySourceId)
		{
			return _inventoryData.GetInventorySource(inventorySourceId) as WebServiceConnectionDTO;
		}

		private static void TranslateFromBizToDb(RestoreJobTemplateBaseDTO fromBizRestoreJobTemplateDTO, out TemplateDTO toDbTemplateDTO, out TemplateVersionDTO toDbTemplateVersionDTO, out List<NotificationDTO> toDbNotificationDTOs, out RecurrenceDTO toDbRecurrenceDTO, out RestoreTemplateDTO toDbRestoreTemplateDTO, out List<RestoreTemplateTaskDTO> toDbRestoreTemplateTaskDTOs, out List<VmDeviceMappingDTO> toDbVmDeviceMappingDTOs)
		{
			// The base translation fills the shared rows and returns the new version id, which the
			// restore row and every task below are linked to.
			Guid templateVersionId = TemplateDataManagerBase.TranslateFromBizToDb(fromBizRestoreJobTemplateDTO, out toDbTemplateDTO, out toDbTemplateVersionDTO, out toDbNotificationDTOs, out toDbRecurrenceDTO);

			// This default row is kept only if the template is neither virtual nor physical.
			toDbRestoreTemplateDTO = new RestoreTemplateDTO();

			var virtualTemplate = fromBizRestoreJobTemplateDTO as RestoreJobTemplateDTO;
			var physicalTemplate = fromBizRestoreJobTemplateDTO as PhysicalRestoreJobTemplateDTO;

			if (virtualTemplate != null)
			{
				// Each flag is tested by masking. For example, Flags = ForcePowerOn |
				// ForceOverwrite sets both PowerOnAfterRestoreFlag and OverwriteVMFlag to true.
				// TransportConfiguration must not be null here.
				toDbRestoreTemplateDTO = new RestoreTemplateDTO
											{
												TemplateVersionId = templateVersionId,
												PowerOnAfterRestoreFlag = (fromBizRestoreJobTemplateDTO.Flags & RestoreFlagTypes.ForcePowerOn) != RestoreFlagTypes.NoFlags,
												UseAdvancedTransport = virtualTemplate.TransportConfiguration.UseAdvancedTransport,
												PerformNetworkRestoreOnFailureFlag = virtualTemplate.TransportConfiguration.UseLANTransport,
												OverwriteVMFlag = (fromBizRestoreJobTemplateDTO.Flags & RestoreFlagTypes.ForceOverwrite) != RestoreFlagTypes.NoFlags,
												AutoSelectTransport = virtualTemplate.TransportConfiguration.AutoSelectTransport,
												UseSSLforLAN = virtualTemplate.TransportConfiguration.UseSSLforLAN,
												RunLocal = virtualTemplate.TransportConfiguration.RunLocal,
												RestoreType = (byte)RestoreType.Virtual
											};
			}

			if (physicalTemplate != null)
			{
				// Physical restores store every option as false, and only the RestoreType byte
				// tells the two row kinds apart.
				toDbRestoreTemplateDTO = new RestoreTemplateDTO
											{
												TemplateVersionId = templateVersionId,
												PowerOnAfterRestoreFlag = false,
												UseAdvancedTransport = false,
												PerformNetworkRestoreOnFailureFlag = false,
												OverwriteVMFlag = false,
												AutoSelectTransport = false,
												UseSSLforLAN = false,
												RunLocal = false,
												RestoreType = (byte)RestoreType.Physical
											};
			}

			toDbRestoreTemplateTaskDTOs = new List<RestoreTemplateTaskDTO>();
			toDbVmDeviceMappingDTOs = new List<VmDeviceMappingDTO>();

			if (virtualTemplate != null)
			{
				// Every save point gets a fresh task id, so each save writes new task rows under
				// the new version instead of updating earlier ones.
				foreach (RestoreSavePointBaseDTO savePoint in virtualTemplate.SavePointSet)
				{
					var task = (RestoreSavePointDTO)savePoint;

					var toDbTaskDTO = new RestoreTemplateTaskDTO
										{
											RestoreTemplateTaskId = Guid.NewGuid(),
											TemplateVersionId = toDbRestoreTemplateDTO.TemplateVersionId,
											SavePointId = task.SavePoint.ID,
											InventorySourceConnectionId = task.Connection.ID,
											DestinationPrimaryDatastoreVirtualizationObjectId = task.PrimaryDatastore.VirtualizationObjectRefID,
											DestinationPrimaryDatastoreName = task.PrimaryDatastore.Name,
											RestoreAsVmName = task.MachineName,
											TargetHostVirtualizationObjectId = task.RestoreTargetHost.VirtualizationObjectRefID,
											TargetHostName = task.RestoreTargetHost.Name
										};
					toDbRestoreTemplateTaskDTOs.Add(toDbTaskDTO);

					// Disk mappings are written with type 0 and network mappings with type 1, the
					// values the load side filters on.
					foreach (RestoreDisk disk in task.RestoreDisks)
					{
						var diskMapping = new VmDeviceMappingDTO
											{
												VmDeviceMappingId = Guid.NewGuid(),
												RestoreTemplateTaskId = toDbTaskDTO.RestoreTemplateTaskId,
												DeviceMappingTypeId = 0,
												FromDevice = disk.DiskEntry,
												ToDevice = disk.DiskDatastore.VirtualizationObjectRefID,
												ToDeviceName = disk.DiskDatastore.Name
											};
						toDbVmDeviceMappingDTOs.Add(diskMapping);
					}

					foreach (RestoreAdapter adapter in task.NetworkMapping)
					{
						var netMapping = new VmDeviceMappingDTO
											{
												VmDeviceMappingId = Guid.NewGuid(),
												RestoreTemplateTaskId = toDbTaskDTO.RestoreTemplateTaskId,
												DeviceMappingTypeId = 1,
												FromDevice = adapter.VMAdapter.Label,
												ToDevice = adapter.AdapterNetwork.VirtualizationObjectRefID,
												ToDeviceName = adapter.AdapterNetwork.Name
											};
						toDbVmDeviceMappingDTOs.Add(netMapping);
					}
				}
			}

			if (physicalTemplate != null)
			{
				foreach (RestoreSavePointBaseDTO savePoint in physicalTemplate.SavePointSet)
				{
					var physicalTask = (PhysicalRestoreSavePointDTO)savePoint;

					// For physical tasks the machine UUID is stored as text in the host object id
					// column and the IP address in TargetHostName. Connection and SavePoint must
					// not be null here.
					var toDbTaskDTO = new RestoreTemplateTaskDTO
										{
											RestoreTemplateTaskId = Guid.NewGuid(),
											TemplateVersionId = toDbRestoreTemplateDTO.TemplateVersionId,
											SavePointId = physicalTask.SavePoint.ID,
											TargetHostVirtualizationObjectId = physicalTask.MachineUUID.ToString(),
											TargetHostName = physicalTask.Connection.IpAddress
										};
					toDbRestoreTemplateTaskDTOs.Add(toDbTaskDTO);

					// Each map entry becomes one type 0 mapping row. The key supplies FromDevice,
					// and the value supplies the device file and its id as text.
					foreach (KeyValuePair<FileMapEntry, PhysicalDiskDTO> diskEntry in physicalTask.RestoreDiskMap)
					{
						var diskMapping = new VmDeviceMappingDTO
											{
												VmDeviceMappingId = Guid.NewGuid(),
												RestoreTemplateTaskId = toDbTaskDTO.RestoreTemplateTaskId,
												DeviceMappingTypeId = 0,
												FromDevice = diskEntry.Key.DestinationFileUUID,
												ToDeviceName = diskEntry.Value.DeviceFile,
												ToDevice = diskEntry.Value.ID.ToString()
											};
						toDbVmDeviceMappingDTOs.Add(diskMapping);
					}
				}
			}

			// Persistence state is set on the restore row and the task list, the restore-specific
			// rows Save inserts along with the mappings.
			TranslatePersistenceStateFromBizToDbNew(toDbRestoreTemplateDTO);
			TranslatePersistenceStateFromBizToDbNew((IEnumerable)toDbRestoreTemplateTaskDTOs);
		}
		#endregion
	}
}
