/*
 * Abstract base for job entities, wrapping a JobDTO whose name, template, timestamps, state,
 * status and error change through SetProperty only when the value differs. Derived classes supply
 * Run, Cancel, GetTaskIDs and DisposeTasks, and must assign _userLogger. The lifecycle goes
 * SetStarted, then SetCompleted, then OnJobCompleted. SetStarted stamps the start time, marks the
 * job running, raises a JobChanged event and logs. SetCompleted stamps the finish, records any
 * failure and evicts the job from the shared cache. OnJobCompleted signals waiters, disposes
 * tasks, evicts again and disposes the logger.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Localization.Properties;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public abstract class JobBE : BusinessEntity<JobDTO>, IJobBE
    {
        #region Fields
        /// <summary>
        /// Cache entries are keyed by the job ID as a string; both SetCompleted and OnJobCompleted
        /// remove that key.
        /// </summary>
        private readonly CacheManager _jobCacheManager = CacheFactory.GetCacheManager("//JobManagerCache");
        private string _validatedName;

        /// <summary>
        /// SetStarted and SetCompleted use this without a null check, unlike OnJobCompleted, so a
        /// derived class must assign it before either is called.
        /// </summary>
        protected IUserLogger _userLogger;

        protected readonly Object _cancelLock = new Object();

        protected bool _cancel;

        /// <summary>
        /// Starts unsignaled and is exposed through DoneEvent so callers can wait on it.
        /// </summary>
        protected readonly ManualResetEvent _doneEvent = new ManualResetEvent(false);

        public int NonDisposableTasks = 0;

        #endregion

        #region Ctor/Dispose

        internal JobBE(JobDTO job) : base(job)
        {
            // Computed once from the constructor's name, so later assignments to Name do not
            // update ValidatedName.
            ValidatedName = Logger.RemoveInvalidChars(job.Name);
        }
        #endregion

        #region Properties

        public abstract void Run();
        public abstract bool Cancel();
        public abstract List<Guid> GetTaskIDs();

        protected abstract void DisposeTasks();


        /// <summary>
        /// Optional; OnJobCompleted signals it only when it has been assigned.
        /// </summary>
        public EventWaitHandle JobCompletedWaitHandle { get; set; }

        #region Interface IJobBE

        public string Name
        {
            get { return DTO.Name; }
            set
            {
                if (DTO.Name != value)
                {
                    SetProperty("Name", value);
                }
            }
        }

        public string ValidatedName
        {
            get
            {
                return _validatedName;
            }
            set
            {
                _validatedName = value;
            }
        }


        public Guid TemplateID
        {
            // The public name differs from the stored one, and SetProperty receives the DTO field
            // name "TemplateVersionID".
            get { return DTO.TemplateVersionID; }
            set
            {
                if (DTO.TemplateVersionID != value)
                {
                    SetProperty("TemplateVersionID", value);
                }
            }
        }

        public DateTime StartedOn
        {
            get { return DTO.StartedOn; }
            set
            {
                if (DTO.StartedOn != value)
                {
                    SetProperty("StartedOn", value);
                }
            }
        }

        public DateTime FinishedOn
        {
            get { return DTO.FinishedOn; }
            set
            {
                if (DTO.FinishedOn != value)
                {
                    SetProperty("FinishedOn", value);
                }
            }
        }

        public JobStatusTypes Status
        {
            get { return DTO.Status; }
            set
            {
                if (DTO.Status != value)
                {
                    SetProperty("Status", value);
                }
            }
        }

        public JobStateTypes State
        {
            get { return DTO.State; }
            set
            {
                if (DTO.State != value)
                {
                    SetProperty("State", value);
                }
            }
        }

        public String Error
        {
            get { return DTO.Error; }
            set
            {
                if (DTO.Error != value)
                {
                    SetProperty("Error", value);
                }
            }
        }

        public ManualResetEvent DoneEvent
        {
            get { return _doneEvent; }
        }
        #endregion

        #endregion

        #region Methods

        #region Interface IJobBE

        public void SetStarted()
        {
            // StartedOn is set first so the system time logged below is the same value that was
            // stored.
            StartedOn = DateTime.Now;
            State =  JobStateTypes.Running;
            Status =  JobStatusTypes.Running;
            // Raised after all three fields are assigned, so handlers get a copy of the DTO that
            // already shows the running state.
            DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.Edit, GetDTOCopy()));
            _userLogger.WriteMessage(ixleVanCommonStrings.SystemTime + StartedOn);
            _userLogger.WriteMessage(ixleVanCommonStrings.Thejobhasstarted);
        }

        public void SetCompleted(JobStatusTypes status)
        {
            SetCompleted(status, string.Empty);
        }

        public void SetCompleted(JobStatusTypes status, String errorMessage)
        {
            FinishedOn =  DateTime.Now;
            State = JobStateTypes.Completed;
            Status = status;
            // Only a Failed status writes Error; any other status leaves a previous Error value as
            // it was.
            if (status == JobStatusTypes.Failed)
            {
                Error = errorMessage;
            }

            //if the job is completed remove it from the local cache
            if (_jobCacheManager.Contains(this.ID.ToString()))
            {
                _jobCacheManager.Remove(this.ID.ToString());
            }


            // The resource is looked up by the enum's name, for example "Failed". When no resource
            // exists the result is null, and the raw name is logged instead.
            string statusVal = ixleVanCommonStrings.ResourceManager.GetString(status.ToString());
            statusVal = statusVal ?? status.ToString();

            _userLogger.WriteMessage(ixleVanCommonStrings.Thejobhascompleted, Name, statusVal);
        }

        #endregion

        /// <summary>
        /// Completion order: release waiters, dispose tasks, evict the cache entry, dispose the
        /// logger.
        /// </summary>
        protected virtual void OnJobCompleted()
        {
            if (this.JobCompletedWaitHandle != null)
            {
                Logger.Get().WriteDebug("Calling set on waithandle for job: {0}", Name);
                this.JobCompletedWaitHandle.Set();
            }
            // Tasks are disposed only after the wait handle is set, so a waiting thread may wake
            // while task cleanup is still running.
            this.DisposeTasks();

            // If SetCompleted already removed the entry, Contains is false and nothing happens
            // here.
            if (_jobCacheManager.Contains(base.ID.ToString()))
            {
                _jobCacheManager.Remove(base.ID.ToString());
            }

            // The logger is disposed last, so this must come after SetCompleted, which still
            // writes to it.
            if (_userLogger != null) _userLogger.Dispose();

        }
        #endregion

        #region Events
        #endregion
    }
}
