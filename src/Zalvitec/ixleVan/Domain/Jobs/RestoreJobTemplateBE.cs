/*
 * Turns a restore job template into the business object that persists it, keeps its save points
 * and repositories, and starts restore jobs. The constructor reads the save point set from
 * whichever restore DTO subtype it receives and builds repository objects from that set. Save
 * stores the template, then any new repositories and save points, then the template data, and then
 * raises a change event. RunNow and scheduled runs both make a restore job from a clone of the
 * DTO, put it in a named job cache, and hand it to the polling runner. Interval schedules skip a
 * run while a job is still queued.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.Domain;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;

using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Utilities;
using Zalvitec.ixleVan.Domain.Scheduling;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class RestoreJobTemplateBE : JobTemplateBE<RestoreJobTemplateBaseDTO>, IRestoreJobTemplateBE
    {
        /// <summary>
        /// Mirrors the SavePointSet of the DTO; stays null when the DTO is neither restore subtype.
        /// </summary>
        private RestoreSavePointSetDTO _savePoints;
        /// <summary>
        /// Built from the save points' repositories in the constructor; the IncludedRepositories
        /// setter can replace it without touching the DTO.
        /// </summary>
        private IRepositoryBECollection _repositoryBEs;

        private readonly IRepositoryFactory _repositoryFactory;
        private readonly ISavePointFactory _savePointFactory;
        private readonly IJobFactory _jobFactory;
        private readonly ITemplateDataManager _templateData;
        /// <summary>
        /// Named cache of queued jobs; CreateAndRunJob adds to it and checks its entries for an
        /// existing queued run.
        /// </summary>
        private readonly CacheManager _jobCacheManager = CacheFactory.GetCacheManager("//JobManagerCache");

        #region constructors | IE
        protected internal RestoreJobTemplateBE(
            RestoreJobTemplateBaseDTO dto,
            IScheduleFactory scheduleFactory,
            IRepositoryFactory repositoryFactory,
            ISavePointFactory savePointFactory,
            IJobFactory jobFactory,
            ITemplateDataManager templateData)
            : base(dto, scheduleFactory)
        {
            _repositoryFactory = repositoryFactory;
            _savePointFactory = savePointFactory;
            _jobFactory = jobFactory;
            _templateData = templateData;
            
            // A null DTO leaves _savePoints null, and SetRepositories then yields an empty
            // collection.
            if (DTO != null)
            {
                if (DTO is RestoreJobTemplateDTO)
                    _savePoints = ((RestoreJobTemplateDTO)DTO).SavePointSet;

                if (DTO is PhysicalRestoreJobTemplateDTO)
                    _savePoints = ((PhysicalRestoreJobTemplateDTO)DTO).SavePointSet;
            }
            
            // Must run after the DTO checks above because it reads the same save point set.
            SetRepositories();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only done on an explicit dispose, so a finalizer pass never touches the
                // schedule.
                RemoveSchedule();
            }
        }

        #endregion

        #region public methods, properties

        public RestoreSavePointSetDTO SavePoints
        {
            get { return _savePoints; }
            set 
            { 
                // Writes both the field and the DTO so that Save and _templateData.Save persist
                // the same set.
                _savePoints = value;
                
                if (DTO is RestoreJobTemplateDTO)
                    ((RestoreJobTemplateDTO)DTO).SavePointSet = value;

                if (DTO is PhysicalRestoreJobTemplateDTO)
                    ((PhysicalRestoreJobTemplateDTO)DTO).SavePointSet = value;
            }
        }

        public TransportConfigurationDTO TransportConfiguration
        {
            get
            {
                // Only the non-physical subtype has a transport configuration: physical templates
                // read null and setting it on them is ignored.
                if (DTO is RestoreJobTemplateDTO)
                    return ((RestoreJobTemplateDTO)DTO).TransportConfiguration;

                return null;
            }
            set
            {
                if (DTO is RestoreJobTemplateDTO)
                    ((RestoreJobTemplateDTO)DTO).TransportConfiguration = value;
            }
        }

        public RestoreFlagTypes Flags
        {
            get
            {
                return DTO.Flags;
            }

            set
            {
                DTO.Flags = value;
            }
        }

        public IRepositoryBECollection IncludedRepositories
        {
            get { return _repositoryBEs; }
            set { _repositoryBEs = value; }
        }
        #endregion

        #region overridden methods

        public override void RunNow()
        {
            CreateAndRunJob(RestoreRecurrenceTypes.Now);
        }

        public override void Save()
        {
            base.Save();

            IRepositoryBE repository;
            ISavePointBE savePoint;
            // Each save point becomes a repository and a save point business object. Both are
            // saved, if not yet persisted, only when the repository's ChangeState shows a change.
            // This happens before the template data is saved.
            foreach (RestoreSavePointBaseDTO restoreSavePointDTO in SavePoints)
            {
                repository = _repositoryFactory.CreateRepository(restoreSavePointDTO.Repository);

                // Any save point that is not a RestoreSavePointDTO is cast as physical, so a third
                // subtype would throw here.
                if (restoreSavePointDTO is RestoreSavePointDTO)
                    savePoint = GetSavePointBE(((RestoreSavePointDTO)restoreSavePointDTO).SavePoint);
                else
                    savePoint = GetSavePointBE(((PhysicalRestoreSavePointDTO)restoreSavePointDTO).SavePoint);

                if (repository.ChangeState != DTOState.UnChanged)
                {
                    if (!repository.IsPersisted)
                        repository.Save();

                    if (!savePoint.IsPersisted)
                        savePoint.Save();
                }
            }

            // The template record is written after its dependent repositories and save points.
            _templateData.Save(DTO);

            //raise event
            DomainEvents.OnJobTemplateChanged(new JobTemplateEventArgs(GetNotificationType(), GetDTOCopy()));
        }

        public override RestoreJobTemplateBaseDTO GetDTOCopy()
        {
            RestoreJobTemplateBaseDTO templateDTO = base.GetDTOCopy();

            if (templateDTO == null)
                return null;

            // Copies the first non-null recurrence into RecurrenceSchedule. For a list of [null,
            // r2, r3] it uses r2's copy. If every entry is null, the default new RecurrenceDTO is
            // assigned.
            if (RecurrenceList != null && RecurrenceList.Count > 0)
            {
                RecurrenceDTO recurrence = new RecurrenceDTO();

                foreach (RecurrenceBE recurrenceBE in RecurrenceList)
                {
                    if (recurrenceBE != null)
                    {
                        recurrence = recurrenceBE.GetDTOCopy();
                        break;
                    }
                }

                // This is false only when the chosen recurrence's GetDTOCopy returned null; the
                // template then keeps its RecurrenceSchedule unchanged.
                if (recurrence != null)
                    templateDTO.RecurrenceSchedule = recurrence;
            }

            return templateDTO;
        }
        #endregion

        #region private methods
        private ISavePointBE GetSavePointBE(SavePointDTO savepoint)
        {
            return _savePointFactory.CreateSavePoint(savepoint);
        }

        private void SetRepositories()
        {
            // Save points without a repository are skipped, so the collection can hold fewer items
            // than there are save points.
            List<RepositoryDTO> repositoryDTOs = new List<RepositoryDTO>();

            if (DTO is RestoreJobTemplateDTO)
            {
                foreach (RestoreSavePointBaseDTO restoreSavePointDTO in ((RestoreJobTemplateDTO)DTO).SavePointSet.SavePoints)
                {
                    if (restoreSavePointDTO.Repository != null)
                        repositoryDTOs.Add(restoreSavePointDTO.Repository);
                }
            }

            if (DTO is PhysicalRestoreJobTemplateDTO)
            {
                foreach (RestoreSavePointBaseDTO restoreSavePointDTO in ((PhysicalRestoreJobTemplateDTO)DTO).SavePointSet.SavePoints)
                {
                    if (restoreSavePointDTO.Repository != null)
                        repositoryDTOs.Add(restoreSavePointDTO.Repository);
                }
            }

            _repositoryBEs = _repositoryFactory.CreateRepositoryCollection(repositoryDTOs);
        }

        protected override void CreateAndRunJob()
        {
            // Scheduled runs pass None, while RunNow passes Now, so the created job records how it
            // was triggered.
            CreateAndRunJob(RestoreRecurrenceTypes.None);
        }

        private void CreateAndRunJob(RestoreRecurrenceTypes jobRestoreRecurrenceType)
        {
            // For an interval schedule, a new run is refused while a job for this template is
            // still in the cache. Other frequencies and RunNow calls queue another job regardless.
            if (RecurrenceSchedule != null && RecurrenceSchedule.Frequency == ScheduleFrequencyTypes.Interval && CheckIfAlreadyInQueue(_jobCacheManager.GetAllData()))
            {
                //Job needs to stay queued for interval based scheduling to work correctly.
                Logger.Get().WriteDebug("Restore job {0} already in queue and using an interval schedule.  Skipping this run attempt at: {1}", TemplateVersionId, DateTime.Now);
                return;
            }
            
            //create in view layer, add to cache, do run in cache poll event
            IRestoreJobBE bjob = _jobFactory.CreateRestoreJob((RestoreJobTemplateBaseDTO)DTO.Clone(), jobRestoreRecurrenceType);

            Logger.Get().WriteDebug("Created RestoreJobBE {0}, adding it to the cache manager.", bjob.ID);

            // Keyed by the job ID string, and set not removable with no expiry, so the entry stays
            // until something removes it explicitly.
            _jobCacheManager.Add(bjob.ID.ToString(), bjob, CacheItemPriority.NotRemovable, null, new Microsoft.Practices.EnterpriseLibrary.Caching.Expirations.NeverExpired());

            PollAsyncRunJobDelegate(bjob);
        }
        #endregion

        #region Interface Sync members

        /// <summary>
        /// The explicit interface members forward to the base class members.
        /// </summary>
        Type IJobTemplateBE.DTOType
        {
            get { return this.DTOType; }
        }

        bool IJobTemplateBE.IsEmpty
        {
            get { return this.IsEmpty; }
        }

        object IJobTemplateBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        #endregion
    }
}
