/*
 * Builds the domain objects for backup, restore and replication work from DTOs: job templates,
 * jobs made from a template, and per-machine job tasks, and maps edited template DTOs onto
 * existing template entities. Templates are read through TemplateData and wrapped in BEs; a job
 * copies a template DTO into a new job DTO; a task gets a NotRun task DTO plus many resolved
 * services. Replication tasks reuse data from the template's last good task and locate the target
 * VM through cached connections, which can rewrite the task's host, datastore and disk mappings.
 * Template updates copy shared fields first, then type-specific fields and the single recurrence
 * schedule.
 */
using System;
using System.Collections.Generic;
using Autofac;
using AutoMapper;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Localization.Properties;




namespace Zalvitec.ixleVan.Domain.Jobs
{
	/// <summary>
	/// Implements IJobFactory on top of Factory; the data managers, factories, services and Resolve
	/// used throughout are not declared here, so they come from Factory and the component context
	/// given to the constructor. Template and job BEs built here receive this instance, so they can
	/// call back into the same factory.
	/// </summary>
	internal class JobFactory : Factory, IJobFactory
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ctx"></param>
		public JobFactory(IComponentContext ctx)
			: base(ctx)
		{

		}
		#endregion Constructors

		#region IJobFactory Members

		/// <summary>
		/// Method to manufacture any job from the corresponding DTO
		/// </summary>
		/// <param name="dto"></param>
		/// <returns></returns>
		public IJobTemplateBE CreateJobTemplate(JobTemplateDTO dto)
		{
			// Dispatches on the runtime DTO type; the checks run in this order and the first match
			// wins. A null dto fails every is test and falls through to the null return, as does
			// any JobTemplateDTO subtype other than the three handled.
			if (dto is BackupJobTemplateDTO)
			{
				return this.CreateBackupJobTemplate(dto as BackupJobTemplateDTO);
			}
			else if (dto is RestoreJobTemplateBaseDTO)
			{
				return this.CreateRestoreJobTemplate(dto as RestoreJobTemplateBaseDTO);
			}
			else if (dto is ReplicationJobTemplateDTO)
			{
				return this.CreateReplicationJobTemplate(dto as ReplicationJobTemplateDTO);
			}
			return null;
		}

		/// <summary>
		/// Create Backup job template BE
		/// </summary>
		/// <param name="dto"></param>
		/// <returns></returns>
		public IBackupJobTemplateBE CreateBackupJobTemplate(BackupJobTemplateDTO dto)
		{
			// The backup template BE gets the repository and schedule factories, the backup
			// policy, this factory and TemplateData; the restore and replication variants below
			// take different subsets, so the argument lists are not interchangeable.
			IBackupJobTemplateBE retVal =
                new BackupJobTemplateBE(dto,
                                        this.RepositoryFactory,
                                        this.ScheduleFactory,
                                        this.BackupPolicy,
                                        this,
                                        this.TemplateData);
			return retVal;
		}

		/// <summary>
		/// Create restore job template BE
		/// </summary>
		/// <param name="dto"></param>
		/// <returns></returns>
		public IRestoreJobTemplateBE CreateRestoreJobTemplate(RestoreJobTemplateBaseDTO dto)
		{
			// The argument order differs from the backup template: schedule factory first, then
			// repository factory, plus SavePointFactory, which backup templates do not receive.
			IRestoreJobTemplateBE retVal = new RestoreJobTemplateBE(dto,
                                                                    this.ScheduleFactory,
                                                                    this.RepositoryFactory,
                                                                    this.SavePointFactory,
			                                                        this,
                                                                    this.TemplateData);
			return retVal;
		}

		/// <summary>
		/// Create Replication job template BE
		/// </summary>
		/// <param name="dto"></param>
		/// <returns></returns>
		public IReplicationJobTemplateBE CreateReplicationJobTemplate(ReplicationJobTemplateDTO dto)
		{
			// Replication templates take neither the repository factory nor save points, only the
			// schedule factory, this factory and TemplateData.
			IReplicationJobTemplateBE retVal = new ReplicationJobTemplateBE(dto, this.ScheduleFactory, this, this.TemplateData);
			return retVal;
		}

		/// <summary>
		/// Method to update a backup job template entity by taking the changes in a gived DTO
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="entity"></param>
		/// <returns></returns>
		public bool UpdateBackupJobTemplate(BackupJobTemplateDTO dto, IBackupJobTemplateBE entity)
		{
			// The result only distinguishes the null-entity path (true, after building a template
			// from dto) from the mapping path (false), whatever fields the mapping altered on the
			// existing entity.
			if (entity == null)
			{
				// If we are passing along an empty entity, then we need to create a new one, and return true
				this.CreateBackupJobTemplate(dto);
				return true;
			}

			// Map all fields that have changed
			this.MapBackupJobTemplateFromDTOToEntity(dto, entity);

			// No collections changed, so return no change
			return false;
		}

		/// <summary>
		/// Method to update a restore job template entity by taking the changes in a gived DTO
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="entity"></param>
		/// <returns></returns>
		public bool UpdateRestoreJobTemplate(RestoreJobTemplateBaseDTO dto, IRestoreJobTemplateBE entity)
		{
			// Same contract as UpdateBackupJobTemplate: true only when entity is null, false after
			// mapping onto an existing entity.
			if (entity == null)
			{
				// If we are passing along an empty entity, then we need to create a new one, and return true
				this.CreateRestoreJobTemplate(dto);
				return true;
			}

			// Map all fields that have changed
			this.MapRestoreJobTemplateFromDTOToEntity(dto, entity);

			// No collections changed, so return no change
			return false;
		}

		/// <summary>
		/// Method to update a replication job template entity by taking the changes in a gived DTO
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="entity"></param>
		/// <returns></returns>
		public bool UpdateReplicationJobTemplate(ReplicationJobTemplateDTO dto, IReplicationJobTemplateBE entity)
		{
			// Same contract as the backup and restore update methods: true for a null entity,
			// false once an existing entity has been mapped.
			if (entity == null)
			{
				// If we are passing along an empty entity, then we need to create a new one, and return true
                this.CreateReplicationJobTemplate(dto);
				return true;
			}

			// Map all fields that have changed
			this.MapReplicationJobTemplateFromDTOToEntity(dto, entity);

			// No collections changed, so return no change
			return false;
		}

		/// <summary>
		/// Method to fetch a list of all current replication job templates from db
		/// </summary>
		/// <returns></returns>
		public List<IReplicationJobTemplateBE> LoadAllCurrentReplicationTemplates()
        {
            // The Tracer is disposed when the using block exits, both on the normal return and
            // when an uncaught exception leaves the method.
            using (Tracer tracer = new Tracer())
            {
                List<ReplicationJobTemplateDTO> replicationJobTemplateDTOList =
                    this.TemplateData.GetAllCurrentReplicationTemplates(false);
                List<IReplicationJobTemplateBE> replicationTemplateCol = new List<IReplicationJobTemplateBE>();

                // Create a list of replication BEs from DTOs
                foreach (ReplicationJobTemplateDTO dto in replicationJobTemplateDTOList)
                {
                    // Each template is wrapped on its own: an InventoryException from one BE
                    // constructor is logged and that template is left out, so the result can be
                    // shorter than the DTO list. Other exception types are not caught and end the
                    // whole load.
                    try
                    {
                        // Built directly with the constructor, using the same dependencies that
                        // CreateReplicationJobTemplate passes.
                        replicationTemplateCol.Add(new ReplicationJobTemplateBE(dto, this.ScheduleFactory, this, this.TemplateData));
                    }
                    catch (InventoryException ex)
                    {
                        Logger.Get().WriteError("JF load replication templates exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        // Ignore bad inventory nodes
                    }
                }

                return replicationTemplateCol;
            }
        }

		/// <summary>
		/// Method to fetch a list of all current backup job templates from db
		/// </summary>
		/// <returns></returns>
		public List<IBackupJobTemplateBE> LoadAllCurrentBackupTemplates()
		{
            using (Tracer tracer = new Tracer())
            {
                List<BackupJobTemplateDTO> backupJobTemplateDTOList = this.TemplateData.GetAllCurrentBackupTemplates(false);

                // Sorts every template's IncludedDisks in place before any BE is built, so each
                // backup template BE sees its disk numbers in ascending order, e.g. {3, 0, 1}
                // becomes {0, 1, 3}. This runs outside the per-template try, so a null
                // IncludedDisks on any DTO stops the whole load.
                backupJobTemplateDTOList.ForEach(job => job.IncludedDisks.Sort());

                List<IBackupJobTemplateBE> backupTemplateCol = new List<IBackupJobTemplateBE>();

                // Create a list of backup BEs from DTOs
                foreach (BackupJobTemplateDTO dto in backupJobTemplateDTOList)
                {
                    // As with replication templates, an InventoryException drops just this
                    // template after it is logged; the remaining templates are still loaded.
                    try
                    {
                        backupTemplateCol.Add(new BackupJobTemplateBE(dto, this.RepositoryFactory, this.ScheduleFactory, this.BackupPolicy, this, this.TemplateData));
                    }
                    catch (InventoryException ex)
                    {
                        Logger.Get().WriteError("JF load backup templates exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        // Ignore bad inventory nodes
                    }
                }

                return backupTemplateCol;
            }
        }

		/// <summary>
		/// Method to fetch a list of all current restore job templates from db
		/// </summary>
		/// <returns></returns>
		public List<IRestoreJobTemplateBE> LoadAllCurrentRestoreTemplates()
		{
            using (Tracer tracer = new Tracer())
            {
                List<RestoreJobTemplateBaseDTO> restoreJobTemplateDTOList = this.TemplateData.GetAllCurrentRestoreTemplates(false);
                // Create a list of restore BEs from DTOs
                List<IRestoreJobTemplateBE> restoreTemplateCol = new List<IRestoreJobTemplateBE>();

                // Before a restore template BE is built, each of its save points gets its
                // Repository filled in by looking up the save point's RepositoryID, so the BE
                // starts with repository details attached.
                foreach (RestoreJobTemplateBaseDTO dto in restoreJobTemplateDTOList)
                {
                    try
                    {
                        // Any template that is not a RestoreJobTemplateDTO is treated as physical;
                        // another subtype, or a save point of an unexpected DTO type, raises
                        // InvalidCastException, which the InventoryException handler below does
                        // not catch.
                        if (dto is RestoreJobTemplateDTO)
                        {
                            foreach (RestoreSavePointBaseDTO restoreSavePointBaseDTO in ((RestoreJobTemplateDTO) dto).SavePointSet)
                            {
                                
                                restoreSavePointBaseDTO.Repository = RepositoryData.GetRepository(((RestoreSavePointDTO) restoreSavePointBaseDTO).SavePoint.RepositoryID);
                            }
                            // The BE is built through CreateRestoreJobTemplate, so loaded
                            // templates get the same dependencies as newly created ones.
                            restoreTemplateCol.Add(CreateRestoreJobTemplate((RestoreJobTemplateDTO) dto));
                        }
                        else
                        {
                            foreach (RestoreSavePointBaseDTO physicalSavePointBaseDTO in ((PhysicalRestoreJobTemplateDTO) dto).SavePointSet)
                            {
                                physicalSavePointBaseDTO.Repository = RepositoryData.GetRepository(((PhysicalRestoreSavePointDTO) physicalSavePointBaseDTO).SavePoint.RepositoryID);
                            }
                            restoreTemplateCol.Add(CreateRestoreJobTemplate((PhysicalRestoreJobTemplateDTO) dto));

                        }
                    }
                    catch (InventoryException ex)
                    {
                        Logger.Get().WriteError("JF load restore templates exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                        // Ignore bad inventory nodes
                        
                    }
                    
                }
                return restoreTemplateCol;
            }
		}

		/// <summary>
		/// Method to fetch a backup job template given a version GUID
		/// </summary>
		/// <param name="versionID"></param>
		/// <returns></returns>
		public IBackupJobTemplateBE GetBackupJobTemplateByVersionID(Guid versionID)
		{
			// Returns the template exactly as stored for this version, unlike
			// LoadCurrentBackupJobTemplateByVersionID, which follows the version to its template's
			// current version.
			BackupJobTemplateDTO backupJobTemplateDTO = this.TemplateData.GetBackupJobTemplateByVersionID(versionID);
			// Create a backup job templateBE from the DTO
            IBackupJobTemplateBE backupTemplateBE = new BackupJobTemplateBE(backupJobTemplateDTO,
                                                                            this.RepositoryFactory,
                                                                            this.ScheduleFactory,
                                                                            this.BackupPolicy,
                                                                            this,
                                                                            this.TemplateData);
			return backupTemplateBE;
		}

        /// <summary>
        /// Method to load current of backup job template by version guid
        /// </summary>
        /// <param name="versionID"></param>
        /// <returns></returns>
        public IBackupJobTemplateBE LoadCurrentBackupJobTemplateByVersionID(Guid versionID)
        {
            Logger.Get().WriteDebug("Retrieving from db via GetBackupJobTemplateByVersionID");
            // Two lookups: the given version yields the template's ID, and that ID yields the
            // template's current version, so a caller holding an older versionID gets the newest
            // template. The version lookup must find a template, because its ID is read directly.
            BackupJobTemplateDTO templateByVersionDto = this.TemplateData.GetBackupJobTemplateByVersionID(versionID);
            Logger.Get().WriteDebug("Retrieving from db via GetCurrentBackupJobTemplate");
            BackupJobTemplateDTO currentTemplate = this.TemplateData.GetCurrentBackupJobTemplate(templateByVersionDto.ID);
            // Both branches only log; the BE is constructed from currentTemplate in either case.
            if (currentTemplate != null)
            {
                Logger.Get().WriteObject("Building BackupJobTemplateBE from the current template", currentTemplate, true);
            }
            else
            {
                Logger.Get().WriteDebug("Cannot build BackupJobTemplateBE as the BackupJobTemplateDTO(currentTemplate) was not successfully retrieved and is null");
            }
            return new BackupJobTemplateBE(currentTemplate, this.RepositoryFactory, this.ScheduleFactory, this.BackupPolicy, this, this.TemplateData);
        }

        /// <summary>
        /// Method to load the current replication job template by version guid
        /// </summary>
        /// <param name="versionID"></param>
        /// <returns></returns>
        public IReplicationJobTemplateBE LoadCurrentReplicationJobTemplateByVersionID(Guid versionID)
        {
            Logger.Get().WriteDebug("Retrieving from db via GetReplicationJobTemplateByVersionID");
            ReplicationJobTemplateDTO templateByVersionDto = this.TemplateData.GetReplicationJobTemplateByVersionID(versionID);
            Logger.Get().WriteDebug("Retrieving from db via GetCurrentReplicationJobTemplate");
            // Same two-step lookup as for backup templates: version to template ID, then template
            // ID to current version, with the version lookup required to succeed.
            ReplicationJobTemplateDTO currentTemplate = this.TemplateData.GetCurrentReplicationJobTemplate(templateByVersionDto.ID);
            if (currentTemplate != null)
            {
                Logger.Get().WriteObject("Building ReplicationJobTemplateBE from the current template", currentTemplate, true);
            }
            else
            {
                Logger.Get().WriteDebug("Cannot build ReplicationJobTemplateBE as the ReplicationJobTemplateDTO(currentTemplate) was not successfully retrieved and is null");
            }
            return new ReplicationJobTemplateBE(currentTemplate, this.ScheduleFactory, this, this.TemplateData);
        }

		/// <summary>
		/// Method to create a backup job task object from given values
		/// </summary>
		/// <param name="jobName"></param>
		/// <param name="sourceVM"></param>
		/// <param name="inventoryNodeDto"></param>
		/// <param name="targetRepositoryID"></param>
		/// <param name="backupJobDTO"></param>
		/// <param name="licenseValidationType"></param>
		/// <returns></returns>
		public IBackupJobTaskBE CreateBackupJobTask(string jobName, VirtualMachineNodeDTO sourceVM, InventoryNodeDTO inventoryNodeDto,
                                                    Guid targetRepositoryID, BackupJobDTO backupJobDTO, LicenseValidationType licenseValidationType, List<VirtualMachineNodeDTO> vms)
		{
			// The task name is derived from the job name and the source VM name by
			// JobTaskBE.CreateTaskName; every new task starts in the NotRun state.
			string taskName = JobTaskBE<BackupJobTaskDTO>.CreateTaskName(jobName, sourceVM.Name);
			JobTaskStatusDTO jobTaskStatus = new JobTaskStatusDTO(TaskStateTypes.NotRun);
			RepositoryDTO repositoryDTO = this.RepositoryData.GetRepository(targetRepositoryID);
			// A repository that cannot be found does not stop task creation; the task records the
			// localized unknown-repository text as its repository name instead.
			string repositoryName = repositoryDTO == null ? ixleVanCommonStrings.RepositoryUnknown : repositoryDTO.Name;

			BackupJobTaskDTO backupJobTaskDTO = new BackupJobTaskDTO(backupJobDTO.ID, taskName, jobTaskStatus, targetRepositoryID, repositoryName);

			// The DTO is marked changed before it reaches the BE, as every task creator in this
			// class does.
			backupJobTaskDTO.MarkChanged();
            
			// Job-level settings come from backupJobDTO (space saving, flags, transport, included
			// disks); the rest are shared services. The cache is resolved under the key
			// //JobManagerCache, the same key every task creator here uses, and the Logger and
			// PvSupportFactoryMethod are resolved from the container on each call.
			BackupJobTaskBE retVal =
                new BackupJobTaskBE(this.Resolve<Logger>(),
                                    backupJobTaskDTO, sourceVM, inventoryNodeDto,
				                    backupJobDTO.SpaceSavingTechnologyType,
				                    backupJobDTO.BackupFlagType,
				                    backupJobDTO.TransportConfiguration,
				                    backupJobDTO.IncludedDisks,
				                    licenseValidationType,
			                        targetRepositoryID,
			                        this.BackupPolicy,
			                        this, SavePointFactory, RepositoryFactory,
                                    LicenseService, TaskData, LockDescriptorFactory,
                                    EngineFactory, RepositoryData, AdapterFactory,
                                    ConfigurationOptionsService, RepositoryService,
                                    CatalogDataManager,
                                    DBTransactionManager,
                                    vms,
                                    DiskMountData,
                                    DiskMountWatcher,
                                    this.Resolve<CacheManager>("//JobManagerCache"),
                                    TargetDeviceFactory,
                                    Resolve<Zalvitec.ixleVan.Domain.VirtualMachines.ParavirtualizationSupport.PvSupportFactoryMethod>(),
                                    VirtualApplianceService,
                                    InventoryService,
									DependencyManagers);
			return retVal;
		}

		/// <summary>
		/// Method to create a physical backup job task object from given values
		/// </summary>
		/// <param name="jobName"></param>
		/// <param name="inventoryNode"></param>
		/// <param name="targetRepositoryID"></param>
		/// <param name="backupJobDTO"></param>
		/// <param name="licenseValidationType"></param>
		/// <returns></returns>
		public IPhysicalBackupJobTaskBE CreatePhysicalBackupJobTask(string jobName, IInventoryNode inventoryNode, Guid targetRepositoryID, BackupJobDTO backupJobDTO, LicenseValidationType licenseValidationType)
		{
			// Create  a DTO to create the BE
			string taskName = JobTaskBE<BackupJobTaskDTO>.CreateTaskName(jobName, inventoryNode.Name);
			JobTaskStatusDTO jobTaskStatus = new JobTaskStatusDTO(TaskStateTypes.NotRun);
			RepositoryDTO repositoryDTO = this.RepositoryData.GetRepository(targetRepositoryID);
			// The DTO is built as for a VM backup task: NotRun status, with the repository name
			// falling back to the localized unknown text when the lookup returns null.
			string repositoryName = repositoryDTO == null ? ixleVanCommonStrings.RepositoryUnknown : repositoryDTO.Name;

			BackupJobTaskDTO backupJobTaskDTO = new BackupJobTaskDTO(backupJobDTO.ID, taskName, jobTaskStatus, targetRepositoryID, repositoryName);
			// Unlike the VM task, the physical task records the job's inventory node name as its
			// inventory source name.
			backupJobTaskDTO.InventorySourceName = backupJobDTO.InventoryNodeName;
			// The physical BE below takes the inventory node in place of a VM DTO, no VM list, and
			// PhysicalDataService as its last argument.
			backupJobTaskDTO.MarkChanged();
			 
			// BE creation
            PhysicalBackupJobTaskBE retVal = new PhysicalBackupJobTaskBE(this.Resolve<Logger>(),
                backupJobTaskDTO, inventoryNode,
				                                                         backupJobDTO.SpaceSavingTechnologyType,
				                                                         backupJobDTO.BackupFlagType,
				                                                         backupJobDTO.TransportConfiguration,
				                                                         backupJobDTO.IncludedDisks,
				                                                         licenseValidationType,
			                                                             targetRepositoryID,
			                                                             this.BackupPolicy,
			                                                             this, SavePointFactory, RepositoryFactory,
			                                                             LicenseService, TaskData, LockDescriptorFactory,
			                                                             EngineFactory, RepositoryData, AdapterFactory,
			                                                             ConfigurationOptionsService, RepositoryService,
			                                                             CatalogDataManager,
			                                                             DBTransactionManager,
			                                                             DiskMountData,
			                                                             DiskMountWatcher,
			                                                             this.Resolve<CacheManager>("//JobManagerCache"),
			                                                             TargetDeviceFactory,
			                                                             Resolve<Zalvitec.ixleVan.Domain.VirtualMachines.ParavirtualizationSupport.PvSupportFactoryMethod>(),
			                                                             VirtualApplianceService,
			                                                             InventoryService,
																		 DependencyManagers,
			                                                             PhysicalDataService);
			return retVal;
		}

		/// <summary>
		/// Method to create a job task object from given values
		/// </summary>
		/// <param name="jobName"></param>
		/// <param name="targetSavePoint"></param>
		/// <param name="restoreJobDTO"></param>
		/// <returns></returns>
		public IJobTaskBE<RestoreJobTaskBaseDTO> CreateRestoreJobTask(string jobName,
                                                                      RestoreSavePointBaseDTO targetSavePoint,
                                                                      RestoreJobBaseDTO restoreJobDTO)
		{
			// The task type follows the save point's runtime type: a VM save point gives a
			// RestoreJobTaskBE named after its restore target host, a physical save point gives a
			// PhysicalRestoreJobTaskBE named after its connection's IP address, and any other
			// type, or null, gives null.
			JobTaskStatusDTO jobTaskStatus = new JobTaskStatusDTO(TaskStateTypes.NotRun);

			if (targetSavePoint is RestoreSavePointDTO)
			{
				string taskName =
                    JobTaskBE<RestoreJobTaskBaseDTO>.CreateTaskName(jobName, ((RestoreSavePointDTO) targetSavePoint).RestoreTargetHost.Name);

				RestoreJobTaskDTO restoreJobTaskDTO = new RestoreJobTaskDTO(restoreJobDTO.ID, taskName, jobTaskStatus, (RestoreSavePointDTO) targetSavePoint);

			    restoreJobTaskDTO.MarkChanged();

				// The VM restore task is given save point and repository access plus the
				// disk-mount, license and appliance services; the physical variant below takes a
				// much smaller set and an IRestoreOSManager resolved from the container.
				RestoreJobTaskBE retVal =
                    new RestoreJobTaskBE(restoreJobTaskDTO,
                        RepositoryFactory, SavePointFactory,
				                         TaskData, SavePointData, LockDescriptorFactory,
				                         EngineFactory, RepositoryData, AdapterFactory,
				                         DiskMountData,
				                         DiskMountWatcher,
				                         this.Resolve<CacheManager>("//JobManagerCache"),
				                         TargetDeviceFactory, LicenseService,
				                         VirtualApplianceService,
				                         InventoryService,
										 DependencyManagers);
				return retVal;
			}

			if (targetSavePoint is PhysicalRestoreSavePointDTO)
			{
				string taskName =
                    JobTaskBE<RestoreJobTaskBaseDTO>.CreateTaskName(jobName, ((PhysicalRestoreSavePointDTO) targetSavePoint).Connection.IpAddress);

				PhysicalRestoreJobTaskDTO restoreJobTaskDTO = new PhysicalRestoreJobTaskDTO(restoreJobDTO.ID,
				                                                                            taskName, jobTaskStatus,
				                                                                            (PhysicalRestoreSavePointDTO) targetSavePoint);
				restoreJobTaskDTO.MarkChanged();

				PhysicalRestoreJobTaskBE retVal = new PhysicalRestoreJobTaskBE(restoreJobTaskDTO, 
                        EngineFactory, RepositoryFactory, SavePointFactory, LockDescriptorFactory,
				                                                               this.Resolve<CacheManager>("//JobManagerCache"),
				                                                               this.Resolve<Zalvitec.RestoreOS.Interfaces.IRestoreOSManager>(), TaskData);

				return retVal;
			}
			return null;
		}

		/// <summary>
		/// Method to create a job task object from given values
		/// </summary>
		/// <param name="replicationJobDTO"></param>
		/// <param name="jobName"></param>
		/// <param name="sourceVmName"></param>
		/// <returns></returns>
		public IReplicationJobTaskBE CreateReplicationJobTask(ReplicationJobDTO replicationJobDTO,
			string jobName, string sourceVmName)
		{
			// This overload builds a replication task from a source VM name alone; its BE receives
			// null for the source VM and LicenseValidationType.NotYetDetermined, while the other
			// overload takes a live source VM BE and a caller-supplied license type.
			string taskName = JobTaskBE<ReplicationJobTaskDTO>.CreateTaskName(jobName, sourceVmName);
			JobTaskStatusDTO jobTaskStatus = new JobTaskStatusDTO(TaskStateTypes.NotRun);

			// Settings are copied from the job; the initial target UUID is the seeded VM UUID when
			// one is set, otherwise the job's target VM UUID. MachineUUID is the job's source VM
			// UUID because no source VM object is available here.
			ReplicationJobTaskDTO newTaskDto = new ReplicationJobTaskDTO(replicationJobDTO.ID, taskName, jobTaskStatus)
			                                   	{
			                                   		SourceVirtualMachineUuid = replicationJobDTO.SourceVirtualMachineUuid,
			                                   		TargetVirtualMachineUuid =
			                                   			string.IsNullOrEmpty(replicationJobDTO.SeededVirtualMachineUuid)
			                                   				? replicationJobDTO.TargetVirtualMachineUuid
			                                   				: replicationJobDTO.SeededVirtualMachineUuid,
			                                   		ReplicaTemplateName = replicationJobDTO.ReplicaTemplateName,
			                                   		ReplicationFlagType = replicationJobDTO.ReplicationFlagType,
			                                   		ReplicationTechnologyType = replicationJobDTO.ReplicationTechnologyType,
			                                   		SourceConnectionId = replicationJobDTO.SourceConnectionId,
			                                   		TargetVcConnectionId = replicationJobDTO.TargetVcConnectionId,
			                                   		TargetHostConnectionId = replicationJobDTO.TargetHostConnectionId,
			                                   		NetworkMappings = replicationJobDTO.NetworkMappings,
			                                   		PrimaryTargetDatastoreUuid = replicationJobDTO.PrimaryTargetDatastoreUuid,
			                                   		DiskMappings = replicationJobDTO.DiskMappings,
			                                   		CIDXml = replicationJobDTO.CIDXml,
			                                   		TemplateVersionID = replicationJobDTO.TemplateVersionID,
			                                   		MachineUUID = replicationJobDTO.SourceVirtualMachineUuid,
			                                   		MachineName = sourceVmName,
			                                   		TransportFailoverList = replicationJobDTO.TransportFailoverList,
			                                   		TargetHostMoRefId = replicationJobDTO.TargetHostMoRefId
			                                   	};

			// With a seeded UUID present, the task is a preseed only if that UUID is not blank: a
			// seed of "  " passes this test, sets IsPreseed to false and still becomes the target
			// UUID.
			if (!string.IsNullOrEmpty(replicationJobDTO.SeededVirtualMachineUuid))
			{
				newTaskDto.IsPreseed = !string.IsNullOrEmpty(replicationJobDTO.SeededVirtualMachineUuid.Trim());
				newTaskDto.TargetVirtualMachineUuid = replicationJobDTO.SeededVirtualMachineUuid;
			}

			// An empty target UUID is replaced with the text of Guid.Empty. This check does not
			// trim, so a whitespace-only UUID is kept as is, unlike in the other overload.
			if (string.IsNullOrEmpty(newTaskDto.TargetVirtualMachineUuid))
			{
				newTaskDto.TargetVirtualMachineUuid = Guid.Empty.ToString();
			}

			// The job's TemplateVersionID leads to the template, whose ID finds the last good task
			// for that template; the version lookup must return a template, since its ID is read
			// directly.
			ReplicationJobTemplateDTO replicationTemplate = TemplateData.GetReplicationJobTemplateByVersionID(replicationJobDTO.TemplateVersionID);
			ReplicationJobTaskDTO lastGoodTaskData = TaskData.GetReplicationLastGoodTaskDataByTemplateId(replicationTemplate.ID);

			// In this overload a last good task wins whenever one exists: its target VM UUID,
			// CIDXml and CBTXml replace what was set above, including a seeded target. The other
			// overload does this only when the targets agree or no target is known.
			if (lastGoodTaskData != null)
			{
				newTaskDto.TargetVirtualMachineUuid = lastGoodTaskData.TargetVirtualMachineUuid;
				newTaskDto.CIDXml = lastGoodTaskData.CIDXml;
				newTaskDto.CBTXml = lastGoodTaskData.CBTXml;
			}

			// GetTargetVM runs after the target UUID is final because it looks the VM up by that
			// UUID; it may rewrite the target host connection, host MoRef, datastore and disk
			// mappings, and MarkChanged is called once those fields are settled. A VM that cannot
			// be found gives null, which is passed on to the task BE.
			IVirtualMachineNodeBE targetVM = GetTargetVM(newTaskDto);
			
			newTaskDto.MarkChanged();

			ReplicationJobTaskBE retVal =
                new ReplicationJobTaskBE(newTaskDto,
                                         null, //sourceVM
                                         targetVM,
                                         TaskData,
                                         this.VirtualApplianceDataManager,
                                         this.VirtualApplianceService,
                                         this.LockDescriptorFactory,
                                         this.AdapterFactory,
                                         DependencyManagers,
                                         LicenseValidationType.NotYetDetermined,
                                         LicenseService,
                                         ConfigurationOptionsService,
										 DiskMountData,
										 DiskMountWatcher,
										 this.Resolve<CacheManager>("//JobManagerCache"),
										 Resolve<Zalvitec.ixleVan.Domain.VirtualMachines.ParavirtualizationSupport.PvSupportFactoryMethod>(),
										 InventoryService);

			return retVal;
		}

		/// <summary>
		/// Method to create a job task object from given values
		/// </summary>
		/// <param name="replicationJobDTO"></param>
		/// <param name="jobName"></param>
		/// <param name="sourceVM"></param>
		/// <param name="licenseValidationType"></param>
		/// <returns></returns>
		public IReplicationJobTaskBE CreateReplicationJobTask(ReplicationJobDTO replicationJobDTO, 
			string jobName, IVirtualMachineNodeBE sourceVM, LicenseValidationType licenseValidationType)
		{
			// Here the source VM BE is available, so the task also records its virtualization
			// object ref ID, and MachineUUID and MachineName come from the VM itself rather than
			// from the job.
			string taskName = JobTaskBE<ReplicationJobTaskDTO>.CreateTaskName(jobName, sourceVM.Name);
			JobTaskStatusDTO jobTaskStatus = new JobTaskStatusDTO(TaskStateTypes.NotRun);

			ReplicationJobTaskDTO newTaskDto = new ReplicationJobTaskDTO(replicationJobDTO.ID, taskName, jobTaskStatus)
			                                   	{
			                                   		InventoryNodeVirtualizationObjectId = sourceVM.VirtualizationObjectRefID,
			                                   		SourceVirtualMachineUuid = replicationJobDTO.SourceVirtualMachineUuid,
			                                   		TargetVirtualMachineUuid =
			                                   			string.IsNullOrEmpty(replicationJobDTO.SeededVirtualMachineUuid)
			                                   				? replicationJobDTO.TargetVirtualMachineUuid
			                                   				: replicationJobDTO.SeededVirtualMachineUuid,
			                                   		ReplicaTemplateName = replicationJobDTO.ReplicaTemplateName,
			                                   		ReplicationFlagType = replicationJobDTO.ReplicationFlagType,
			                                   		ReplicationTechnologyType = replicationJobDTO.ReplicationTechnologyType,
			                                   		SourceConnectionId = replicationJobDTO.SourceConnectionId,
			                                   		TargetVcConnectionId = replicationJobDTO.TargetVcConnectionId,
			                                   		TargetHostConnectionId = replicationJobDTO.TargetHostConnectionId,
			                                   		NetworkMappings = replicationJobDTO.NetworkMappings,
			                                   		PrimaryTargetDatastoreUuid = replicationJobDTO.PrimaryTargetDatastoreUuid,
			                                   		DiskMappings = replicationJobDTO.DiskMappings,
			                                   		CIDXml = replicationJobDTO.CIDXml,
			                                   		TemplateVersionID = replicationJobDTO.TemplateVersionID,
			                                   		MachineUUID = sourceVM.UUID,
			                                   		MachineName = sourceVM.Name,
			                                   		TargetHostMoRefId = replicationJobDTO.TargetHostMoRefId,
			                                   		TransportFailoverList = replicationJobDTO.TransportFailoverList
			                                   	};

			// Preseed handling matches the other overload: the seeded UUID becomes the target, and
			// IsPreseed is true only when it is not blank.
			if (!string.IsNullOrEmpty(replicationJobDTO.SeededVirtualMachineUuid))
			{
				newTaskDto.IsPreseed = !string.IsNullOrEmpty(replicationJobDTO.SeededVirtualMachineUuid.Trim());
				newTaskDto.TargetVirtualMachineUuid = replicationJobDTO.SeededVirtualMachineUuid;
			}

			// Unlike the other overload this check trims, so a whitespace-only target, such as a
			// seed of "  ", is also replaced by the text of Guid.Empty.
			if (newTaskDto.TargetVirtualMachineUuid == null || newTaskDto.TargetVirtualMachineUuid.Trim() == string.Empty)
			{
				newTaskDto.TargetVirtualMachineUuid = Guid.Empty.ToString();
			}

			ReplicationJobTemplateDTO replicationTemplate =
				TemplateData.GetReplicationJobTemplateByVersionID(replicationJobDTO.TemplateVersionID);
			ReplicationJobTaskDTO lastGoodTaskData = TaskData.GetReplicationLastGoodTaskDataByTemplateId(replicationTemplate.ID);

			// The last good task's target UUID, CIDXml and CBTXml are reused only when it
			// replicated to the same target VM, or when no target is known yet (the Guid.Empty
			// text set above). Example: job target A and last good target A gives reuse; job
			// target B and last good target A keeps B and the CIDXml copied from the job.
			if (lastGoodTaskData != null
			    && (newTaskDto.TargetVirtualMachineUuid == lastGoodTaskData.TargetVirtualMachineUuid
			        || newTaskDto.TargetVirtualMachineUuid == Guid.Empty.ToString()))
			{
				newTaskDto.TargetVirtualMachineUuid = lastGoodTaskData.TargetVirtualMachineUuid;
				newTaskDto.CIDXml = lastGoodTaskData.CIDXml;
				newTaskDto.CBTXml = lastGoodTaskData.CBTXml;
			}

			// As in the other overload, the lookup may rewrite host, datastore and disk-mapping
			// fields before the DTO is marked changed.
			IVirtualMachineNodeBE targetVM = GetTargetVM(newTaskDto);
			
			newTaskDto.MarkChanged();

			ReplicationJobTaskBE retVal = new ReplicationJobTaskBE(newTaskDto,
			                                                       sourceVM,
			                                                       targetVM,
			                                                       this.TaskData,
			                                                       this.VirtualApplianceDataManager,
			                                                       this.VirtualApplianceService,
			                                                       this.LockDescriptorFactory,
			                                                       this.AdapterFactory,
			                                                       DependencyManagers,
			                                                       licenseValidationType,
			                                                       LicenseService,
			                                                       ConfigurationOptionsService,
			                                                       DiskMountData,
			                                                       DiskMountWatcher,
			                                                       this.Resolve<CacheManager>("//JobManagerCache"),
			                                                       Resolve<Zalvitec.ixleVan.Domain.VirtualMachines.ParavirtualizationSupport.PvSupportFactoryMethod>(),
			                                                       InventoryService);
			return retVal;
		}

		/// <summary>
		/// Method to create a Backup job BE from given backup job template
		/// </summary>
		/// <param name="dto"></param>
		/// <returns></returns>
		public IBackupJobBE CreateBackupJob(BackupJobTemplateDTO dto)
		{
			BackupJobDTO jobDTO;
			// The template is copied into a fresh job DTO first; the inventory source type then
			// decides between the physical and the virtual backup job BE.
			this.MapBackupJobTemplateDTOToBackupJobDTO(dto, out jobDTO);
			jobDTO.SpaceSavingTechnologyType = dto.SpaceSavingTechnologyTypes;

            InventorySourceTypes? inventorySourceType = this.InventorySourceData.GetInventorySourceType(dto.InventorySourceId);
			// A null type from the lookup fails this test, so it builds the virtual BackupJobBE
			// like any non-physical type.
			if (inventorySourceType != null && (inventorySourceType == InventorySourceTypes.Physical))
			{
                return new PhysicalBackupJobBE(jobDTO,
                    RepositoryFactory, this,
				                               this.BackgroundScheduler, BackupGroupData, LicenseService, JobData, AdapterFactory,
				                               PhysicalDataService);
			}

            // The virtual BE gets the same dependencies as the physical one except
            // PhysicalDataService.
            return new BackupJobBE(jobDTO,
                RepositoryFactory, this,
                                              this.BackgroundScheduler,
				                               BackupGroupData, LicenseService, JobData, AdapterFactory);
		}

		/// <summary>
		/// Method to create a Replication job BE from given replication job template
		/// </summary>
		/// <param name="dto"></param>
		/// <returns></returns>
		public IReplicationJobBE CreateReplicationJob(ReplicationJobTemplateDTO dto)
		{
			ReplicationJobDTO jobDTO;
			// IsFailedOver is taken from the template through the initializer below; the mapper
			// does not copy it.
			this.MapReplicationJobTemplateDTOToReplicationJobDTO(dto, out jobDTO);
            ReplicationJobBE retVal = new ReplicationJobBE(jobDTO,
                                                           LicenseService,
                                                           this.BackgroundScheduler, this, JobData) { IsFailedOver = dto.IsFailedOver };
			return retVal;
		}

		/// <summary>
		/// Method to create a Restore job BE from given Restore job template
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="recType"></param>
		/// <returns></returns>
		public IRestoreJobBE CreateRestoreJob(RestoreJobTemplateBaseDTO dto, RestoreRecurrenceTypes recType)
		{
			RestoreJobBaseDTO job;
			// The mapper leaves the recurrence type untouched, so the caller's value is set on the
			// mapped job afterwards.
			MapRestoreJobTemplateDTOToRestoreJobDTO(dto, out job);
			job.RestoreRecurrenceType = recType;
			RestoreJobBE retVal = new RestoreJobBE(job, this, this.BackgroundScheduler, this.JobData);
			return retVal;
		}

		/// <summary>
		/// Method to get be from connection
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="vmUuid"></param>
		/// <returns></returns>
		private static IVirtualMachineNodeBE GetVirtualMachineBE(Guid connectionId, string vmUuid)
		{
			// Each step returns null as soon as something is missing: the connection in
			// ConnectionCache, a non-blank UUID, the VM by UUID, its source host, or a host BE of
			// the expected type. The connection is checked first, so vmUuid is trimmed only when a
			// connection exists; any exception, including one from Trim on a null vmUuid, is
			// logged as a warning and yields null.
			try
			{
				WebServiceConnectionDTO connection = Zalvitec.ixleVan.Domain.Connection.ConnectionCache.Get().GetConnectionById(connectionId);
				if (connection == null || string.IsNullOrEmpty(vmUuid.Trim()))
				{
					return null;
				}

				VirtualMachineNodeDTO virtualMachineNodeDTO =
					Zalvitec.ixleVan.VirtualizationService.VirtualizationAccess.VirtualMachineManager(connection).GetVirtualMachineByUUID(
						vmUuid);
				if (virtualMachineNodeDTO == null)
				{
					return null;
				}

				// The host is fetched by the ref ID of the VM DTO's parent host, through the
				// replication process manager for the same connection.
				HostSystemNodeDTO hostSystemNodeDTO =
					Zalvitec.ixleVan.VirtualizationService.VirtualizationAccess.ReplicationProcessManager(connection).
						GetSourceHost(virtualMachineNodeDTO.ParentHostSystemNodeDTO.VirtualizationObjectRefID);
				if (hostSystemNodeDTO == null)
				{
					return null;
				}

				// The as cast turns an inventory object of another type into null, which ends the
				// lookup.
				Zalvitec.ixleVan.Domain.Inventory.HostSystemNodeBE hostSystemNodeBE =
						Zalvitec.ixleVan.Domain.Inventory.InventoryFactory.CreateNewInventory(hostSystemNodeDTO, false) as Zalvitec.ixleVan.Domain.Inventory.HostSystemNodeBE;
				if (hostSystemNodeBE == null)
				{
					return null;
				}

				// The VM BE is created under the host BE and bound to the connection it was found
				// through; if the cast fails, vmNode is null and null is returned.
				Zalvitec.ixleVan.Domain.Inventory.VirtualMachineNodeBE vmNode = Zalvitec.ixleVan.Domain.Inventory.InventoryFactory.CreateNewInventory(
					hostSystemNodeBE, virtualMachineNodeDTO, connection, false) as Zalvitec.ixleVan.Domain.Inventory.VirtualMachineNodeBE;

				return vmNode;
			}
			catch (Exception ex)
			{
				Logger.Get().WriteWarning("Exception when trying to load vm {0}", vmUuid);
				Logger.Get().WriteWarning(ex);
			}
			return null;
		}

		/// <summary>
		/// Looks for the replication target VM first through the task's target host connection,
		/// then, if that fails and a vCenter connection is set, through the vCenter connection. A
		/// VM found via vCenter pins the DTO's target host connection to the cached host connection
		/// matching its parent host's name, or, when there is none, records the host's MoRef ID
		/// instead.
		/// </summary>
		private static IVirtualMachineNodeBE GetTargetVM(ReplicationJobTaskDTO dto)
		{
			IVirtualMachineNodeBE virtualMachineBE = GetVirtualMachineBE(dto.TargetHostConnectionId, dto.TargetVirtualMachineUuid);
			if (virtualMachineBE == null && dto.TargetVcConnectionId != Guid.Empty)
			{
				virtualMachineBE = GetVirtualMachineBE(dto.TargetVcConnectionId, dto.TargetVirtualMachineUuid);

				if (virtualMachineBE != null)
				{
					string hostName = virtualMachineBE.ParentHostSystemNodeBE.Name;
					Zalvitec.Common.DTO.Authorization.Vmware.HostConnectionDTO hostConnection =
						Zalvitec.ixleVan.Domain.Connection.ConnectionCache.Get().FindHostConnectionByHostName(hostName);

					if (hostConnection != null)
					{
						dto.TargetHostConnectionId = hostConnection.ID;
					}
					else
					{
						dto.TargetHostMoRefId = virtualMachineBE.ParentHostSystemNodeBE.VirtualizationObjectRefID;
					}
				}
			}
			// When the VM now lives on a datastore other than the recorded primary one, the
			// primary datastore and each disk mapping's target datastore are refreshed from the
			// VM's disks, matched by device key. A mapped key the VM no longer has raises
			// StorageVmotionedException, which propagates to the task creator. Example: a mapping
			// with key 7 and a VM disk 7 on datastore D sets that mapping's target to D.
			if (virtualMachineBE != null)
			{
				if (dto.PrimaryTargetDatastoreUuid != virtualMachineBE.Path.UUID)
				{
					dto.PrimaryTargetDatastoreUuid = virtualMachineBE.Path.UUID;
					foreach (ReplicationDiskMapping diskMapping in dto.DiskMappings)
					{
						ReplicationDiskMapping itemCopyToAvoidAccessToModifiedClosure = diskMapping;
						VirtualMachineDisk vmDisk =
                            virtualMachineBE.Disks.Find(x => x.DeviceKey == itemCopyToAvoidAccessToModifiedClosure.Key);

						if (vmDisk == null)
						{
							throw new StorageVmotionedException();
						}

						// The mapping objects in dto.DiskMappings are modified in place, so the
						// DTO carries the refreshed datastores without the list being replaced.
						itemCopyToAvoidAccessToModifiedClosure.TargetDatastoreUuid = vmDisk.DatastoreID;
					}
				}
			}


			return virtualMachineBE;
		}

		/// <summary>
		/// Method to map a restore job template to a job object
		/// </summary>
		/// <param name="template"></param>
		/// <param name="job"></param>
		private static void MapRestoreJobTemplateDTOToRestoreJobDTO(RestoreJobTemplateBaseDTO template, out RestoreJobBaseDTO job)
		{
            // A template that is not a RestoreJobTemplateDTO is cast as physical, so any other
            // subtype raises InvalidCastException; only the VM restore job carries a transport
            // configuration.
            if (template is RestoreJobTemplateDTO)
            {
                var jobDTO = new RestoreJobDTO
                    {
                        Name = template.Name,
                        TemplateVersionID = template.TemplateVersionId,
                        RestoreFlagType = template.Flags,
                        SavePoints = ((RestoreJobTemplateDTO) template).SavePointSet,
                        TransportConfiguration = ((RestoreJobTemplateDTO) template).TransportConfiguration
                    };

                job = jobDTO;
            }
            else
            {
                var jobDTO = new PhysicalRestoreJobDTO
                    {
                        Name = template.Name,
                        TemplateVersionID = template.TemplateVersionId,
                        RestoreFlagType = template.Flags,
                        SavePoints = ((PhysicalRestoreJobTemplateDTO) template).SavePointSet
                    };

                job = jobDTO;
            }
		}

		/// <summary>
		/// Method to map a backup job template to a job object
		/// </summary>
		/// <param name="template"></param>
		/// <param name="job"></param>
		private void MapBackupJobTemplateDTOToBackupJobDTO(BackupJobTemplateDTO template, out BackupJobDTO job)
		{
			// Copies the template's scalar settings into a new BackupJobDTO; the space saving
			// count and percent thresholds become the job's retention policy thresholds.
			BackupJobDTO jobDTO = new BackupJobDTO();

			jobDTO.Name = template.Name;
			jobDTO.TemplateVersionID = template.TemplateVersionId;
			jobDTO.BackupFlagType = template.Flags;
			jobDTO.TransportConfiguration = template.TransportConfiguration;
			jobDTO.InventorySourceId = template.InventorySourceId;
			jobDTO.InventorySourceName = template.InventorySourceName;
			jobDTO.InventoryNodeVirtualizationObjectId = template.InventoryNodeVirtualizationObjectId;
			jobDTO.InventoryNodeName = template.InventoryNodeName;
			jobDTO.RetentionPolicySavePoints = template.RetentionPolicySavePoints;

            jobDTO.RetentionPolicyThresholdCount = template.SpaceSavingCountThreshold;
            jobDTO.RetentionPolicyThresholdPercentage = template.SpaceSavingPercentSizeThreshold;
            jobDTO.SpaceSavingTechnologyType = template.SpaceSavingTechnologyTypes;

			jobDTO.Priority = template.Priority;
			jobDTO.RunImmediateIgnoreLocks = template.RunImmediateIgnoreLocks;

			jobDTO.BackupGroupID = template.BackupGroupId;
			job = jobDTO;

			// A missing inventory source name is filled from the inventory source's connection
			// host when that connection can be found; otherwise it stays null.
			if (job.InventorySourceName == null)
			{
				ConnectionDTO connection = InventorySourceData.GetInventorySource(job.InventorySourceId);
				if (connection != null)
				{
					job.InventorySourceName = connection.Host;
				}
			}

			// Each included repository is cloned, and a clone that is not a RepositoryDTO is
			// skipped; disks and excluded VMs are then added element by element to the job's own
			// collections.
			foreach (RepositoryDTO dto in template.IncludedRepositories)
			{
				RepositoryDTO copy = dto.Clone() as RepositoryDTO;
				if (copy != null)
				{
					job.Repositories.Add(copy);
				}
			}
			foreach (int diskNumber in template.IncludedDisks)
			{
				job.IncludedDisks.Add(diskNumber);
			}
			foreach (string excludedVm in template.ExcludedVms)
			{
				job.ExcludedVMs.Add(excludedVm);
			}
		}

		/// <summary>
		/// Method to map a replication job template to a job object
		/// </summary>
		/// <param name="template"></param>
		/// <param name="job"></param>
		private void MapReplicationJobTemplateDTOToReplicationJobDTO(ReplicationJobTemplateDTO template, out ReplicationJobDTO job)
		{
			// Copies the replication settings field by field; IsFailedOver is not among them and
			// is set by CreateReplicationJob.
			ReplicationJobDTO jobDTO = new ReplicationJobDTO();
			jobDTO.Name = template.Name;
			jobDTO.TemplateVersionID = template.TemplateVersionId;
			jobDTO.ReplicaTemplateName = template.ReplicaTemplateName;
			jobDTO.SourceConnectionId = template.SourceConnectionId;
			jobDTO.TargetHostConnectionId = template.TargetHostConnectionId;
			jobDTO.TargetVcConnectionId = template.TargetVcConnectionId;
			jobDTO.InventoryNodeVirtualizationObjectId = template.InventoryNodeVirtualizationObjectId;
			jobDTO.InventoryNodeName = template.InventoryNodeName;
			jobDTO.SourceVirtualMachineUuid = template.SourceVirtualMachineUuid;
			jobDTO.NetworkMappings = template.NetworkMappings;
			jobDTO.DiskMappings = template.DiskMappings;
			jobDTO.PrimaryTargetDatastoreUuid = template.PrimaryTargetDatastoreUuid;
			jobDTO.ReplicationTechnologyType = template.ReplicationTechnologyType;
			jobDTO.ReplicationFlagType = template.Flags;
			jobDTO.Priority = template.Priority;
			jobDTO.RunImmediateIgnoreLocks = template.RunImmediateIgnoreLocks;
			jobDTO.SeededVirtualMachineUuid = template.SeededVirtualMachineUuid;
			jobDTO.TransportFailoverList = template.TransportFailoverList;
			jobDTO.TargetHostMoRefId = template.TargetHostMoRefId;
			
			job = jobDTO;
		}

		/// <summary>
		/// Maps a backup job template DTO to a template BE
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="entity"></param>
		private void MapBackupJobTemplateFromDTOToEntity(BackupJobTemplateDTO dto, IBackupJobTemplateBE entity)
		{
			// Shared fields first, then backup-specific ones. Included disks and excluded VMs are
			// replaced wholesale by clearing and refilling the entity's lists rather than merged.
			this.MapJobTemplateFromDTOToEntity(dto, entity);

			// Set the basic properties
			entity.RetentionPolicySavePoints = dto.RetentionPolicySavePoints;
            entity.SpaceSavingTechnologyTypes = dto.SpaceSavingTechnologyTypes;
            entity.SpaceSavingCountThreshold = dto.SpaceSavingCountThreshold;
            entity.SpaceSavingPercentSizeThreshold = dto.SpaceSavingPercentSizeThreshold;

			// Refresh the list of included disks and excluded vms
			entity.IncludedDisks.Clear();
			entity.IncludedDisks.AddRange(dto.IncludedDisks);
			entity.ExcludedVms.Clear();
			entity.ExcludedVms.AddRange(dto.ExcludedVms);

			entity.BackupFlagType = dto.Flags;
			entity.TransportConfiguration = dto.TransportConfiguration;


			// Each DTO repository is looked up in the entity by ID. If absent, it is loaded from
			// RepositoryFactory and, when found, the entity's collection is replaced by a new one
			// holding only that repository. UpdateRepositoryEntity then applies the DTO to the BE,
			// and when it reports a change the BE is added to the entity's collection.
			foreach (RepositoryDTO repoDTO in dto.IncludedRepositories)
			{
				IRepositoryBE repoBE = (entity.IncludedRepositories.GetEntityByGuid(repoDTO.ID) as Zalvitec.ixleVan.Domain.Repositories.RepositoryBE);
				if (repoBE == null)
				{
					repoBE = RepositoryFactory.GetRepository(repoDTO.ID);
					if (repoBE != null)
					{
						entity.IncludedRepositories =
							new Zalvitec.ixleVan.Domain.Repositories.RepositoryBECollection(new List<IRepositoryBE> { repoBE });
					}
				}

				bool change = RepositoryFactory.UpdateRepositoryEntity(repoDTO, repoBE);
				if (change)
				{
					entity.IncludedRepositories.Add(repoBE);
				}
			}

			// Look at the force full on next run flag
			entity.ForceFullOnNextRun = dto.ForceFullOnNextRun;

			// look at the schedule
			entity.RecurrenceSchedule = dto.RecurrenceSchedule;
			// One recurrence schedule per template: a null schedule empties the recurrence list;
			// otherwise the first entry, if any, is passed by ref to UpdateRecurrenceEntity, which
			// can assign a new one, and when a change is reported the resulting schedule is
			// appended to the list.
			if (dto.RecurrenceSchedule == null)
			{
				entity.RecurrenceList.Clear();
			}
			else
			{
				IRecurrenceBE schedule = null;
				if (entity.RecurrenceList.Count > 0)
				{
					schedule = entity.RecurrenceList[0];
				}

				bool change = ScheduleFactory.UpdateRecurrenceEntity(dto.RecurrenceSchedule, ref schedule);

				if (change)
				{
					entity.RecurrenceList.Add(schedule);
				}
			}
		}

		/// <summary>
		/// Maps a restore job template DTO to a template BE
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="entity"></param>
		private void MapRestoreJobTemplateFromDTOToEntity(RestoreJobTemplateBaseDTO dto,
                                                                  IRestoreJobTemplateBE entity)
		{
			this.MapJobTemplateFromDTOToEntity(dto, entity);

			// Save points come from whichever concrete DTO type is given, and a physical template
			// clears the transport configuration. A DTO of neither type leaves both save points
			// and transport unchanged.
			if (dto is RestoreJobTemplateDTO)
			{
				entity.SavePoints = ((RestoreJobTemplateDTO) dto).SavePointSet;
				entity.TransportConfiguration = ((RestoreJobTemplateDTO) dto).TransportConfiguration;
			}

            if (dto is PhysicalRestoreJobTemplateDTO)
            {
                entity.SavePoints = ((PhysicalRestoreJobTemplateDTO) dto).SavePointSet;
                entity.TransportConfiguration = null;
            }

			entity.Flags = dto.Flags;

			// look at the schedule
			entity.RecurrenceSchedule = dto.RecurrenceSchedule;
			// Same single-schedule reconciliation as for backup templates: null clears the list,
			// otherwise entry 0 is updated and appended on change.
			if (dto.RecurrenceSchedule == null)
			{
				entity.RecurrenceList.Clear();
			}
			else
			{
				// The presentation layer only has one schedule per job it must be at position [0]
				IRecurrenceBE schedule = null;
				if (entity.RecurrenceList.Count > 0)
				{
					schedule = entity.RecurrenceList[0];
				}
				bool change = ScheduleFactory.UpdateRecurrenceEntity(dto.RecurrenceSchedule, ref schedule);

				if (change)
				{
					entity.RecurrenceList.Add(schedule);
				}
			}
		}

		/// <summary>
		/// Maps a replication job template DTO to a template BE
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="entity"></param>
		private void MapReplicationJobTemplateFromDTOToEntity(ReplicationJobTemplateDTO dto,
			IReplicationJobTemplateBE entity)
		{
			this.MapJobTemplateFromDTOToEntity(dto, entity);

			// Scalar replication settings are overwritten unconditionally, but network and disk
			// mappings only when the DTO supplies them, so a null mapping in the DTO keeps the
			// entity's current mappings.
			entity.TargetHostConnectionId = dto.TargetHostConnectionId;
			entity.TargetVcConnectionId = dto.TargetVcConnectionId;
			entity.ReplicaTemplateName = dto.ReplicaTemplateName;
			entity.ReplicationTechnologyType = dto.ReplicationTechnologyType;
			entity.SeededVirtualMachineUuid = dto.SeededVirtualMachineUuid;
			entity.PrimaryTargetDatastoreUuid = dto.PrimaryTargetDatastoreUuid;
			entity.TransportFailoverList = dto.TransportFailoverList;
			entity.TargetHostMoRefId = dto.TargetHostMoRefId;

			if (dto.NetworkMappings != null)
			{
				entity.NetworkMappings = dto.NetworkMappings;
			}
			if (dto.DiskMappings != null)
			{
				entity.DiskMappings = dto.DiskMappings;
			}

			entity.ReplicationFlagType = dto.Flags;

			// look at the schedule
			entity.RecurrenceSchedule = dto.RecurrenceSchedule;
			// Same single-schedule reconciliation as the backup and restore mappers.
			if (dto.RecurrenceSchedule == null)
			{
				entity.RecurrenceList.Clear();
			}
			else
			{
				// The presentation layer only has one schedule per job it must be at position [0]
				IRecurrenceBE schedule = null;
				if (entity.RecurrenceList.Count > 0)
				{
					schedule = entity.RecurrenceList[0];
				}

				bool change = ScheduleFactory.UpdateRecurrenceEntity(dto.RecurrenceSchedule, ref schedule);

				if (change)
				{
					entity.RecurrenceList.Add(schedule);
				}
			}
		}

		/// <summary>
		/// Map a job template DTO to a template BE without bothering with the setting of the internal collection types.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="dto"></param>
		/// <param name="entity"></param>
		private void MapJobTemplateFromDTOToEntity<T>(JobTemplateDTO dto, IJobTemplateBE<T> entity) where T : JobTemplateDTO
		{
			// Copies the fields common to every template type; each type-specific mapper calls
			// this first and then handles its own fields, collections and schedule.
			entity.Name = dto.Name;
			entity.Description = dto.Description;
			entity.IsEnabled = dto.IsEnabled;
			entity.NotificationList = dto.NotificationList;
            entity.JobAction = dto.JobAction;
		}

		#endregion IJobFactory Members
	}
}
