using System;
using System.Collections.Generic;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Scheduling;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Domain.Repositories;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Action=System.Action;

namespace Zalvitec.ixleVan.Domain.Jobs
{
	/// <summary>
	/// Business logic for configured backup jobs.
	/// </summary>
	public class BackupJobTemplateBE : JobTemplateBE<BackupJobTemplateDTO>,
	                                   IBackupJobTemplateBE,
	                                   ICacheItemRefreshAction
	{
		private readonly IBackupPolicy _backupPolicy;
		protected readonly IJobFactory _jobFactory;
		private readonly ITemplateDataManager _templateData;
		protected readonly CacheManager _jobCacheManager = CacheFactory.GetCacheManager("//JobManagerCache");
		private readonly IRepositoryBECollection _repositoryBEs = new RepositoryBECollection();

		/// <summary>
		/// Create a <see cref="BackupJobTemplateBE" />
		/// </summary>
		/// <param name="template"></param>
		/// <param name="repositoryFactory"></param>
		/// <param name="scheduleFactory"></param>
		/// <param name="backupPolicy"></param>
		/// <param name="jobFactory"></param>
		/// <param name="templateData"></param>
		protected internal BackupJobTemplateBE(BackupJobTemplateDTO template,
		                                       IRepositoryFactory repositoryFactory,
		                                       IScheduleFactory scheduleFactory,
		                                       IBackupPolicy backupPolicy,
		                                       IJobFactory jobFactory, ITemplateDataManager templateData):
				base(template, scheduleFactory)
		{
			_backupPolicy = backupPolicy;
			_jobFactory = jobFactory;
			_templateData = templateData;

			if (DTO != null && DTO.IncludedRepositories != null)
			{
				_repositoryBEs = repositoryFactory.CreateRepositoryCollection(DTO.IncludedRepositories);
			}
			
		}

		/// <summary>
		/// Ensures that the schedule is removed automatically.
		/// </summary>
		/// <param name="disposing"><code>true</code> if called directly by the application, <code>false</code> if called indirectly by the finalizer.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				RemoveSchedule();
		}

		#region Properties

		/// <summary>
		/// Id of the <see cref="VirtualInventorySourceBE" /> to backup
		/// </summary>
		public Guid InventorySourceId
		{
			get { return DTO.InventorySourceId; }
			set
			{
				if (DTO.InventorySourceId != value)
					SetProperty("InventorySourceId", value);
			}
		}

		/// <summary>
		/// Name of the source being backed up.
		/// </summary>
		public string InventorySourceName
		{
			get { return DTO.InventorySourceName; }
			set
			{
				if (DTO.InventorySourceName != value)
					SetProperty("InventorySourceName", value);
			}
		}

		/// <summary>
		/// The virtualization object id (i.e. VMware Managed Object Id) of the specific node under the source to back up. 
		/// This could be the actual source or any node under it to back up.  Use the Inventory Source Id if backing up the
		/// top level source.
		/// </summary>
		public string InventoryNodeVirtualizationObjectId
		{
			get { return DTO.InventoryNodeVirtualizationObjectId; }
			set
			{
				if (DTO.InventoryNodeVirtualizationObjectId != value)
					SetProperty("InventoryNodeVirtualizationObjectId", value);
			}
		}

		/// <summary>
		/// The node name being backed up.
		/// </summary>
		public string InventoryNodeName
		{
			get { return DTO.InventoryNodeName; }
			set
			{
				if (DTO.InventoryNodeName != value)
					SetProperty("InventoryNodeName", value);
			}
		}

		/// <summary>
		/// The amount of save points (backups) to keep around.  Save points are nothing more
		/// than backup sets with more intelligence built on top to control retention.
		/// </summary>
		public int? RetentionPolicySavePoints
		{
			get { return DTO.RetentionPolicySavePoints; }
			set
			{
				if (DTO.RetentionPolicySavePoints != value)
					SetProperty("RetentionPolicySavePoints", value);
			}
		}

		/// <summary>
		/// The Space Saving count threshold.  Work in conjuction with the SpaceSavingPercentSizeThreshold and requires at least
		/// one of them are above zero to take affect.
		/// </summary>
		public int SpaceSavingCountThreshold
		{
			get { return DTO.SpaceSavingCountThreshold; }
			set
			{
				if (DTO.SpaceSavingCountThreshold != value)
					SetProperty("SpaceSavingCountThreshold", value);
			}
		}

		/// <summary>
		/// The Space Saving percent size threshold.  Work in conjuction with the SpaceSavingCountThreshold and requires at least
		/// one of them are above zero to take affect.
		/// </summary>
		public int SpaceSavingPercentSizeThreshold
		{
			get { return DTO.SpaceSavingPercentSizeThreshold; }
			set
			{
				if (DTO.SpaceSavingPercentSizeThreshold != value)
					SetProperty("SpaceSavingPercentSizeThreshold", value);
			}
		}

		/// <summary>
		/// Repository selected for backup (can only have one).
		/// </summary>
		public IRepositoryBECollection IncludedRepositories
		{
			get { return _repositoryBEs; }
			set
			{
				if (value != null && value.Count > 0 && value[0] != null)
				{
					var first = value[0];
					_repositoryBEs.Clear();
					_repositoryBEs.Add(first);
					SetProperty("IncludedRepositories", _repositoryBEs.ToDTOs());
				}
			}
		}

		/// <summary>
		/// List of VM object reference ids, of Virtual machines being excluded from backup.
		/// </summary>
		public List<string> ExcludedVms
		{
			get  { return DTO.ExcludedVms;}
		}

		/// <summary>
		/// List of Disks Excluded
		/// </summary>
		public List<int> IncludedDisks
		{
			get { return DTO.IncludedDisks; }
		}

		/// <summary>
		/// Configuration settings for backup modes (Network/ HotAdd/ SAN)
		/// </summary>
		public TransportConfigurationDTO TransportConfiguration
		{
			get { return DTO.TransportConfiguration; }
			set
			{
				if (DTO.TransportConfiguration != value)
					SetProperty("TransportConfiguration", value);
			}
		}

		/// <summary>
		/// Options for behavior during backup (VSS, preferred backup method, compression, etc).
		/// See the <see cref="BackupFlagTypes"/> for available options.
		/// </summary>
		public BackupFlagTypes BackupFlagType
		{
			get { return DTO.Flags; }
			set
			{
				if (DTO.Flags != value)
					SetProperty("Flags", value);
			}
		}

		/// <summary>
		/// Options for utilizing backup technologies that intelligently evaluate and utilize already existing data
		/// to speed up backups and save storage space.  This is NOT compression.
		/// </summary>
		public SpaceSavingTechnologyTypes SpaceSavingTechnologyTypes
		{
			get { return DTO.SpaceSavingTechnologyTypes; }
			set
			{
				if (DTO.SpaceSavingTechnologyTypes != value)
					SetProperty("SpaceSavingTechnologyTypes", value);
			}
		}

		/// <summary>
		/// The date and time this template was created.
		/// </summary>
		public DateTime CreatedDateTime
		{
			get { return DTO.CreatedDate; }
		}

		/// <summary>
		/// Will this backup be forced to a full on the very next run?
		/// </summary>
		public bool ForceFullOnNextRun
		{
			get { return DTO.ForceFullOnNextRun; }
			set
			{
				if (DTO.ForceFullOnNextRun != value)
					SetProperty("ForceFullOnNextRun", value);
			}
		}

		/// <summary>
		/// The current ABM mode state of the template
		/// </summary>
		public ABMStates ABMState
		{
			get { return DTO.ABTState;  }
		}

		/// <summary>
		/// True if the backup is configured to use compression.
		/// </summary>
		public bool UseCompression
		{
			get { return ((BackupFlagType & BackupFlagTypes.UseCompression) != 0); }
		}

		/// <summary>
		/// True if quiescing is enabled (application aware backup).
		/// </summary>
		public bool EnableQuiescing
		{
			get { return ((BackupFlagType & BackupFlagTypes.EnableQuiescing) != 0); }
		}

		/// <summary>
		/// True if the backup template is part of a backup group; false otherwise.
		/// </summary>
		public bool IsBackupGroup
		{
			get { return (DTO.BackupGroupId != Guid.Empty); }
		}

		#endregion

		/// <summary>
		/// Calculate if this template will force a backup because of setting changes between the prior template.
		/// </summary>
		/// <param name="priorTemplate">The <see cref="BackupJobTemplateBE"/> to compare settings.</param>
		/// <returns>The <see cref="ForceBackupCases"/> determined by the backup policy for the change in settings.</returns>
		public ForceBackupCases ForceFullBackupCases(IBackupJobTemplateBE priorTemplate)
		{
			return _backupPolicy.GetForceBackupCases(this, priorTemplate);
		}

		/// <summary>
		/// Gets a copy of the data object.  Allows the BE to set itself from the internal DTO variables.
		/// This won't copy the repositories over.
		/// </summary>
		/// <returns>The DTO for this <see cref="BackupJobTemplateBE"/></returns>
		public override BackupJobTemplateDTO GetDTOCopy()
		{
			var copy = base.GetDTOCopy();

			if (copy == null)
			{
				return null;
			}

			copy.InventorySourceId = DTO.InventorySourceId;
			copy.InventorySourceName = DTO.InventorySourceName;
			copy.InventoryNodeVirtualizationObjectId = DTO.InventoryNodeVirtualizationObjectId;
			copy.InventoryNodeName = DTO.InventoryNodeName;
			copy.TransportConfiguration = DTO.TransportConfiguration;

			if (RecurrenceSchedule != null)
			{
				copy.RecurrenceSchedule = RecurrenceSchedule;
			}
			else if (RecurrenceList != null && RecurrenceList.Count > 0)
			{
				RecurrenceDTO dto = new RecurrenceDTO();

				foreach(RecurrenceBE be in RecurrenceList)
					if (be != null)
					{
						dto = be.GetDTOCopy();
						break;
					}

				if (dto != null)
					copy.RecurrenceSchedule = dto;
			}

			return copy;
		}

		/// <summary>
		/// Runs the job
		/// </summary>
		public override void RunNow()
		{
			CreateAndRunJob();
		}

		/// <summary>
		/// Saves the Backup Template
		/// </summary>
		public override void Save()
		{
			base.Save();
			_templateData.Save(DTO);

			DomainEvents.OnJobTemplateChanged(new JobTemplateEventArgs(GetNotificationType(), GetDTOCopy()));
		}

		/// <summary>
		/// Tells the DB to only save the force full flag, a quick way to avoid having
		/// the socket connection to Service lock the DB for no reason.
		/// </summary>
		public void SaveOnlyForceFullOnNextRun()
		{
			_templateData.SaveOnlyForceFullOnNextRun(DTO);
		}

		protected override void CreateAndRunJob()
		{
			//check in case the service reference is in here to ensure this doesn't get created over and over if another job is already
			//running/queued.
			if (RecurrenceSchedule != null && RecurrenceSchedule.Frequency == ScheduleFrequencyTypes.Interval &&
			    CheckIfAlreadyInQueue(_jobCacheManager.GetAllData()))
			{
				Logger.Get().WriteDebug("Backup job {0} already in queue and using an interval schedule.  Skipping this run attempt at: {1}", TemplateVersionId, DateTime.Now);
				return;
			}

			var job = _jobFactory.CreateBackupJob(GetDTOCopy());
                        Logger.Get().WriteDebug("Created BackupJobBE {0}, adding it to the cache manager.",job.ID);
			_jobCacheManager.Add(job.ID.ToString(), job, CacheItemPriority.NotRemovable, this, new NeverExpired());
			PollAsyncRunJobDelegate(job);
		}
	}
}
