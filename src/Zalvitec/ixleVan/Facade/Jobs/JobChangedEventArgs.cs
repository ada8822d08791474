/*
 * Event data for a change to a job: the kind of change and the JobDTO involved, both fixed at
 * construction. It also carries a manual-reset wait handle, created unsignaled, which once Set
 * stays signaled for every waiter until it is reset.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;
using System.Threading;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class JobChangedEventArgs : IdentifierEventArgs
    {
        private readonly NotificationTypes _changeType;
        private readonly JobDTO _job;
        /// <summary>
        /// Marked NonSerialized, so the handle is left out of serialized data and means something
        /// only in the process that created the instance.
        /// </summary>
        [NonSerialized]
        public EventWaitHandle EmailProcessingDone = new EventWaitHandle(false, EventResetMode.ManualReset);

        public JobChangedEventArgs(NotificationTypes changeType, JobDTO job)
        {
            _changeType = changeType;
            _job = job;
        }

        public JobDTO Job
        {
            get { return _job; }
        }

        public NotificationTypes NotificationType
        {
            get { return _changeType; }
        }
    }
}
