using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Zalvitec.Common.Domain;
using Zalvitec.Common.DTO;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Domain.Scheduling;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Business logic common to the job templates (backup, restore, replication): the template's settings, its
    /// schedule (an entry in the scheduling cache that expires at the next occurrence and runs the job), and
    /// running a job from it.
    /// </summary>
    public abstract class JobTemplateBE<T> : BusinessEntity<T>, IJobTemplateBE<T> where T : JobTemplateDTO
    {
        private const string SchedulingCacheName = "//JobTemplateSchedulingManager";
        private readonly IRecurrenceBECollection _recurrenceList;

        protected JobTemplateBE(T template, IScheduleFactory scheduleFactory)
            : base(template)
        {
            _recurrenceList = scheduleFactory.CreateRecurrenceCollection(template == null ? null : template.RecurrenceSchedule);
        }

        #region Properties

        public Guid TemplateVersionId
        {
            get { return DTO.TemplateVersionId; }
            set
            {
                if (DTO.TemplateVersionId != value)
                    SetProperty("TemplateVersionId", value);
            }
        }

        public string Name
        {
            get { return DTO.Name; }
            set
            {
                if (DTO.Name != value)
                    SetProperty("Name", value);
            }
        }

        public string Description
        {
            get { return DTO.Description; }
            set
            {
                if (DTO.Description != value)
                    SetProperty("Description", value);
            }
        }

        public bool IsEnabled
        {
            get { return DTO.IsEnabled; }
            set
            {
                if (DTO.IsEnabled != value)
                    SetProperty("IsEnabled", value);
            }
        }

        public List<string> NotificationList
        {
            get { return DTO.NotificationList; }
            set
            {
                if (DTO.NotificationList != value)
                    SetProperty("NotificationList", value);
            }
        }

        public List<TransportTypeDTO> TransportFailoverList
        {
            get { return DTO.TransportFailoverList; }
            set
            {
                if (DTO.TransportFailoverList != value)
                    SetProperty("TransportFailoverList", value);
            }
        }

        public RecurrenceDTO RecurrenceSchedule
        {
            get { return DTO.RecurrenceSchedule; }
            set
            {
                if (DTO.RecurrenceSchedule != value)
                    SetProperty("RecurrenceSchedule", value);
            }
        }

        public IRecurrenceBECollection RecurrenceList
        {
            get { return _recurrenceList; }
        }

        public JobActionTypes JobAction
        {
            get { return DTO.JobAction; }
            set
            {
                if (DTO.JobAction != value)
                    SetProperty("JobAction", value);
            }
        }

        #endregion

        #region Notification list

        public void AddNotifyUsers(string emailAddress)
        {
            if (NotificationList.Contains(emailAddress))
                return;
            NotificationList.Add(emailAddress);
            MarkChanged();
        }

        public void RemoveNotifyUsers(string emailAddress)
        {
            if (NotificationList.Remove(emailAddress))
                MarkChanged();
        }

        #endregion

        #region Scheduling and running

        public abstract void RunNow();

        /// <summary>
        /// Creates the job of this template and starts it.
        /// </summary>
        protected abstract void CreateAndRunJob();

        /// <summary>
        /// Schedules the template's next run: the scheduling cache expires the entry at the next occurrence of the
        /// template's recurrence and calls <see cref="Refresh" />.
        /// </summary>
        public void Schedule()
        {
            RemoveSchedule();
            ScheduleNext(DateTime.Now);
        }

        public void RemoveSchedule()
        {
            CacheFactory.GetCacheManager(SchedulingCacheName).Remove(ID.ToString());
        }

        private void ScheduleNext(DateTime from)
        {
            foreach (IRecurrenceBE recurrence in RecurrenceList)
            {
                if (recurrence == null)
                    continue;
                DateTime next = recurrence.GetNextOccurrence(from);
                // a schedule without a pattern (one run at its start) gives its start, which may have passed
                if (next == DateTime.MinValue || next < from)
                    continue;
                Logger.Get().WriteDebug("Scheduling job template {0} ({1}) to run on {2}.", Name, ID, next);
                CacheFactory.GetCacheManager(SchedulingCacheName).Add(ID.ToString(), recurrence, CacheItemPriority.NotRemovable, this, new AbsoluteTime(next));
                return;
            }
        }

        /// <summary>
        /// Called by the scheduling cache when the template's entry expires (time to run) or is removed.
        /// </summary>
        public void Refresh(string removedKey, object expiredValue, CacheItemRemovedReason removalReason)
        {
            if (removalReason == CacheItemRemovedReason.Removed || expiredValue == null)
                return;
            ScheduleNext(DateTime.Now.AddMinutes(1));
            Logger.Get().WriteDebug("Running scheduled job template {0} ({1}).", Name, ID);
            try
            {
                CreateAndRunJob();
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Whether a job of this template is already in the job cache and not finished (the cache gives null when empty).
        /// </summary>
        protected bool CheckIfAlreadyInQueue(object[] jobs)
        {
            if (jobs == null)
                return false;
            foreach (object item in jobs)
            {
                IJobBE job = item as IJobBE;
                if (job != null && job.TemplateID == ID && job.FinishedOn == DateTime.MinValue)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the job on a pool thread; the job cache holds it meanwhile.
        /// </summary>
        protected void PollAsyncRunJobDelegate(IJobBE job)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    job.Run();
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(ex);
                }
            });
        }

        /// <summary>
        /// The change to report for the template's state.
        /// </summary>
        protected NotificationTypes GetNotificationType()
        {
            switch (ChangeState)
            {
                case DTOState.ToBeAdded:
                    return NotificationTypes.Add;
                case DTOState.ToBeDeleted:
                case DTOState.Deleted:
                    return NotificationTypes.Remove;
                default:
                    return NotificationTypes.Edit;
            }
        }

        #endregion

        #region IBusinessEntity overhead

        JobTemplateDTO IJobTemplateBE.GetDTOCopy()
        {
            return GetDTOCopy();
        }

        #endregion

        #region Disposable pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
